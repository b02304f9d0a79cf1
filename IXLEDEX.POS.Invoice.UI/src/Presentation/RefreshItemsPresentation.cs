/*
 * Tracks a refresh of cached items so a progress form can show start and end times and enable
 * Close when done. SetStartTime stamps the start and hides the end time. SetCachingCompleted
 * stamps the end, shows it, marks completion and asks bindings to refresh. RefreshComplete raises
 * ItemRefreshed, which the constructor registers with the application event broker and OnDispose
 * unregisters.
 */
using System;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Windows.Forms;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.UI.Presentation;

using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using VeldeBex.EventBroker;

namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public class RefreshItemsPresentation : VeldeBex.Core.PresentationModelBase
    {
        #region Private field

        private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;

        /// <summary>
        /// Set only by SetCachingCompleted and never cleared, so once true it stays true for the
        /// life of this instance.
        /// </summary>
        private bool _cachingCompleted;


        #endregion Private field


        #region Events

        public event EventHandler<GlobalEventArgs> ItemRefreshed;
        private void OnItemRefreshed(object sender, GlobalEventArgs e)
        {
            if (ItemRefreshed != null)
                ItemRefreshed(sender, e);
        }

        #endregion Events

        #region Constructor

        public RefreshItemsPresentation()
        {
            _invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();

            VeldeBex.ApplicationEventBroker.Instance.RegisterPublisher("ItemRefreshed", this, "ItemRefreshed");

            DisplayName = "Refresh Items";

            BindToDomainModels();
        }

        #endregion Constructor

        #region DisposeManaged

        protected override void OnDispose()
        {
            VeldeBex.ApplicationEventBroker.Instance.UnregisterPublisher("ItemRefreshed", this, "ItemRefreshed");
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion DisposeManaged

        #region Properties

        #region Properties

        /// <summary>
        /// Gets CachingStartTime.
        /// </summary>
        private DateTime _startTime = VeldeBex.AppContext.CurrentDate;
        /// <summary>
        /// Both times start as the application's current date at construction, so they show a value
        /// before SetStartTime or SetCachingCompleted runs.
        /// </summary>
        public DateTime CachingStartTime
        {
            get { return _startTime; }
        }

        private bool _endTimeVisible;

        /// <summary>
        /// Gets CachingEndTime.
        /// </summary>
        private DateTime _endTime = VeldeBex.AppContext.CurrentDate;
        public DateTime CachingEndTime
        {
            get { return _endTime; }
        }

        /// <summary>
        /// Gets CachingCompleted.
        /// </summary>
        public bool CachingCompleted
        {
            get { return _cachingCompleted; }
        }

        /// <summary>
        /// Raises no binding change, so bound controls show the new start time only when they next
        /// refresh.
        /// </summary>
        public void SetStartTime()
        {
            _startTime = VeldeBex.AppContext.CurrentDate;
            _endTimeVisible = false;
        }

        public void SetCachingCompleted()
        {
            _endTime = VeldeBex.AppContext.CurrentDate;
            _endTimeVisible = true;
            _cachingCompleted = true;
            // Raised after all three fields change, so bound controls read a consistent end time,
            // visibility and Close state.
            OnDataBindingChanged();
        }

        public void RefreshComplete()
        {
            // Carries EventArgs.Empty as its data, so handlers learn only that the refresh
            // finished.
            OnItemRefreshed(this, new GlobalEventArgs(EventArgs.Empty));
        }
        #endregion Properties
        
        /// <summary>
        /// Gets/Sets SetEndTimeVisible.
        /// </summary>
        public bool SetEndTimeVisible
        {
            // Cleared by SetStartTime and set by SetCachingCompleted.
            get { return _endTimeVisible; }
            set { _endTimeVisible = true; }
        }

        /// <summary>
        /// Close stays disabled until SetCachingCompleted has run.
        /// </summary>
        public bool CloseEnabled
        {
            get
            {
                return _cachingCompleted;
            }
        }

        #endregion Properties
        #region Domain Model Dependent Properties

        #endregion Domain Model Dependent Properties

        #region Methods External Events Handler

        /// <summary>
        /// No domain events are bound; state changes come only through the public methods above.
        /// </summary>
        protected override void BindToDomainModels()
        {

        }

        protected override void UnbindFromDomainModels()
        {
        }

        #endregion Methods External Events Handler

    }
}
