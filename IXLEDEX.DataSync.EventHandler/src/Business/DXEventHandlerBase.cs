namespace IXLEDEX.DataSync.EventHandler.Business
{
    /// <summary>
    /// Base of this part's data-exchange event handlers: the data-sync framework's
    /// DXEventHandlerBase, under the handlers' own namespace.
    /// </summary>
    public abstract class DXEventHandlerBase : Common.DataSync.Business.DXEventHandlerBase
    {
    }
}
