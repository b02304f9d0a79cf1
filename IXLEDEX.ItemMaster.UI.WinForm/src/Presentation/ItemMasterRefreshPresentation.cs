/*
 * Rebuilds the application cache of divisions, sections, departments and items, and reports how
 * long that took. StartCaching removes the four cache entries and reloads each one through the
 * ICacheLoader registered in Unity under the same name. It then records the start and end times
 * and a readable duration, enables closing, and raises ItemRefreshed. ItemRefreshed is registered
 * with the application event broker under that name for the life of this object. The properties
 * raise PropertyChanged so a bound view can show the results.
 */
using System;
using System.Data;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;

using Microsoft.Practices.Unity;

using NPOS.Types.ItemMaster;
using AppContext = VeldeBex.AppContext;


namespace IXLEDEX.ItemMaster.UI.WinForm.Presentation
{
    public class ItemMasterRefreshPresentation : PresentationModelBase
    {
        /// <summary>
        /// Published through ApplicationEventBroker under the name "ItemRefreshed". OnItemRefreshed
        /// invokes it only when it has a subscriber.
        /// </summary>
        public event EventHandler<GlobalEventArgs> ItemRefreshed;
        private void OnItemRefreshed(object sender, GlobalEventArgs e)
        {
            if (ItemRefreshed != null) ItemRefreshed(sender, e);
        }

        private DateTime _startTime = AppContext.CurrentDate;
        private DateTime _endTime = AppContext.CurrentDate;
        private string _timeTakenDisplay;
        private bool _closeEnabled;
        private TimeSpan _timeTaken;

        public ItemMasterRefreshPresentation()
        {
            ApplicationEventBroker.Instance.RegisterPublisher("ItemRefreshed", this, "ItemRefreshed");
            this.DisplayName = "Refresh Items";
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterPublisher("ItemRefreshed", this, "ItemRefreshed");
            UnbindFromDomainModels();
            base.OnDispose();
        }

        public DateTime CachingStartTime
        {
            get { return _startTime; }

            private set
            {
                _startTime = value;
                OnPropertyChanged("CachingStartTime");
            }
        }

        public DateTime CachingEndTime
        {
            get { return _endTime; }

            private set
            {
                _endTime = value;
                OnPropertyChanged("CachingEndTime");
            }
        }

        public string TimeTaken
        {
            get { return _timeTakenDisplay; }

            private set
            {
                _timeTakenDisplay = value;
                OnPropertyChanged("TimeTaken");
            }
        }

        /// <summary>
        /// Runs on the caller's thread and returns only after all four loads finish. The entries
        /// are all removed before any of them is reloaded.
        /// </summary>
        public void StartCaching()
        {
            CachingStartTime = DateTime.Now;

            // clear cache
            if (CacheManager.Instance.IsInCache("DivisionCache")) CacheManager.Instance.RemoveFromCache("DivisionCache");
            if (CacheManager.Instance.IsInCache("SectionCache")) CacheManager.Instance.RemoveFromCache("SectionCache");
            if (CacheManager.Instance.IsInCache("DepartmentCache")) CacheManager.Instance.RemoveFromCache("DepartmentCache");
            if (CacheManager.Instance.IsInCache("ItemCache")) CacheManager.Instance.RemoveFromCache("ItemCache");
            GC.Collect();

            ICacheLoader loader;
            object obj;

            // Each loader is resolved by the same name that serves as its cache key, and the
            // entries are reloaded in the order they were removed.
            loader = Unity.Instance.Resolve<ICacheLoader>("DivisionCache");
            obj = loader.GetData();
            CacheManager.Instance.AddToCache("DivisionCache", obj);

            loader = Unity.Instance.Resolve<ICacheLoader>("SectionCache");
            obj = loader.GetData();
            CacheManager.Instance.AddToCache("SectionCache", obj);

            loader = Unity.Instance.Resolve<ICacheLoader>("DepartmentCache");
            obj = loader.GetData();
            CacheManager.Instance.AddToCache("DepartmentCache", obj);

            loader = Unity.Instance.Resolve<ICacheLoader>("ItemCache");
            obj = loader.GetData();
            CacheManager.Instance.AddToCache("ItemCache", obj);

            // record the time taken
            CachingEndTime = DateTime.Now;

            // The start time is set when caching starts, so this measures the reload itself.
            _timeTaken = _endTime - _startTime;
            // Builds the duration from the whole hours, minutes and seconds, leaving out any part
            // that is zero. For example, 65 seconds gives "1 minutes 5 seconds " with a trailing
            // space, and anything under one second gives an empty string.
            string timeTakenStr = "";

            if (_timeTaken.Hours > 0) timeTakenStr += _timeTaken.Hours + " hours ";
            if (_timeTaken.Minutes > 0) timeTakenStr += _timeTaken.Minutes + " minutes ";
            if (_timeTaken.Seconds > 0) timeTakenStr += _timeTaken.Seconds + " seconds ";

            this.TimeTaken = timeTakenStr;
            // Close becomes enabled only after every reload has finished; if a loader throws
            // before this point, it stays false.
            this.IsCloseEnabled = true;

            OnItemRefreshed(this, new GlobalEventArgs(EventArgs.Empty));
        }

        public bool IsCloseEnabled
        {
            get { return _closeEnabled; }

            private set
            {
                _closeEnabled = value;
                OnPropertyChanged("IsCloseEnabled");
            }
        }

        /// <summary>
        /// Resets the fields directly rather than through the setters, so no PropertyChanged is
        /// raised. It runs from the constructor, before anything can bind.
        /// </summary>
        protected override void BindToDomainModels()
        {
            _startTime = AppContext.CurrentDate;
            _endTime = AppContext.CurrentDate;
            _timeTakenDisplay = "";
            _closeEnabled = false;
        }

        protected override void UnbindFromDomainModels()
        {
        }
    }
}
