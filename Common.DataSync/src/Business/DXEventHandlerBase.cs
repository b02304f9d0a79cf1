/*
 * Base for data exchange event handlers. Handle passes each event to the overridable HandleEvent,
 * which does nothing unless a subclass overrides it. Subclasses log through a logger resolved from
 * the container.
 */
namespace Common.DataSync.Business
{
    using Microsoft.Practices.Unity;
    using VeldeBex;
    using Common.Types.DataSync;

    public abstract class DXEventHandlerBase : IDXEventHandler
    {
        private ILogger _logger;

        public DXEventHandlerBase()
        {
            _logger = VeldeBex.Unity.Instance.Resolve<ILogger>();
        }

        public void Handle(IDataExchangeEvent dxEvent)
        {
            HandleEvent(dxEvent);
        }

        protected ILogger Logger
        {
            get { return _logger; }
        }

        protected virtual void HandleEvent(IDataExchangeEvent dxEvent)
        {
        }

    }
}
