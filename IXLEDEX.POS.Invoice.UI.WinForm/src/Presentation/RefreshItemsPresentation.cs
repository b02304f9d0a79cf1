/*
 * Tracks one item-refresh run for display. SetStartTime stamps the start time from
 * AppContext.CurrentDate and hides the end time. SetCachingCompleted stamps the end time, marks
 * the run done and tells bound views to re-read. RefreshComplete raises ItemRefreshed. The
 * constructor registers that event with the application event broker under the name
 * "ItemRefreshed" and OnDispose unregisters it, so an instance publishes only while it is alive.
 * CloseEnabled and CachingCompleted both read the same completion flag.
 */
using System;
using VeldeBex.EventBroker;

using VeldeBex.Core;
using VeldeBex;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;

namespace IXLEDEX.POS.Invoice.UI.WinForm.Presentation
{
    public class RefreshItemsPresentation : PresentationModelBase
    {
        #region Public Event(s)

        #region ItemRefreshed
        public event EventHandler<GlobalEventArgs> ItemRefreshed;

        private void OnItemRefreshed(Object sender, GlobalEventArgs e)
        {
            // Skips raising when there are no subscribers, because invoking the null delegate
            // would throw a NullReferenceException.
            if (ItemRefreshed != null)
                ItemRefreshed(sender, e);
        }
        #endregion ItemRefreshed

        #endregion Public Event(s)

        #region Private Variables
        IInvoice _invoice;
        ITask _task;
        ICurrentTerminal _terminal;
        /// <summary>
        /// Both times start at construction time, so CachingStartTime and CachingEndTime are equal
        /// until SetStartTime or SetCachingCompleted runs.
        /// </summary>
        DateTime _startTime = AppContext.CurrentDate;
        DateTime _endTime = AppContext.CurrentDate;
        /// <summary>
        /// Only SetCachingCompleted sets this, and nothing here clears it, so once it is true it
        /// stays true for this instance, even if SetStartTime is called again.
        /// </summary>
        bool _cachingCompleted = false;
        bool _endTimeVisible = false;
        #endregion Private Variables

        #region Constructors

        public RefreshItemsPresentation()
        {
            _invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();
            ApplicationEventBroker.Instance.RegisterPublisher("ItemRefreshed", this, "ItemRefreshed");
            DisplayName = "Refresh Items";
            BindToDomainModels();
        }

        //overridden by inherited class to perform additional tasks for display purpose
        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterPublisher("ItemRefreshed", this, "ItemRefreshed");
            UnbindFromDomainModels();
            base.OnDispose();
        }
        #endregion Constructors

        #region Public Properties

        public DateTime CachingStartTime
        {
            get
            {
              return _startTime;
            }
        }
        public DateTime CachingEndTime
        {
            get
            {
              return _endTime;
            }
        }
        public bool CachingCompleted
        {
            get
            {
                return _cachingCompleted;
            }
        }

        #endregion Public Properties

        #region Public Method(s)

        public void SetStartTime()
        {
            _startTime = AppContext.CurrentDate;
            // Unlike SetCachingCompleted, this raises no binding change notification, so the new
            // start time and the hidden end time are not pushed to views by this call.
            _endTimeVisible = false;

        }
        public void SetCachingCompleted()
        {
            _endTime = AppContext.CurrentDate;
            _endTimeVisible = true;
            _cachingCompleted = true;
            // Notifies bound views only after all three fields are updated, so they read the end
            // time, its visibility and the Close state together.
            OnDataBindingChanged();
        }
        public void RefreshComplete()
        {
            // The arguments wrap EventArgs.Empty, so handlers learn only that a refresh finished
            // and who sent it.
            OnItemRefreshed(this, new GlobalEventArgs(EventArgs.Empty));
        }
        #endregion Public Method(s)

        #region Properties
        public bool SetEndTimeVisible
        {
            get
            {
               return _endTimeVisible;
            }
            set
            {
                _endTimeVisible = true;
            }
        }
        public bool CloseEnabled
        {
            get
            {
                // Close is allowed only after SetCachingCompleted has run.
                return _cachingCompleted;
            }
        }
        #endregion Properties

        #region Domain Model Event Handlers
        protected override void BindToDomainModels()
        {
        }

        protected override void UnbindFromDomainModels()
        {
        }
        #endregion Domain Model Event Handlers
    }

}
