/*
 * Presentation model for reloading the item master caches. StartCaching drops the division,
 * section, department and item cache entries if present, reloads each through the ICacheLoader
 * registered in Unity under the same name, records the start and end times and elapsed text,
 * enables closing and raises ItemRefreshed. The constructor registers that event with the
 * application event broker, and OnDispose unregisters it. Time and state properties announce
 * changes through their private setters.
 */
using System;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using Microsoft.Practices.Unity;
using NPOS.Types.ItemMaster;

namespace IXLEDEX.ItemMaster.UI.Presentation
{
    public class ItemMasterRefreshPresentation : PresentationModelBase
    {
        #region Private
        private DateTime _startTime = VeldeBex.AppContext.CurrentDate;
        private DateTime _endTime = VeldeBex.AppContext.CurrentDate;

        private string _timeTakenDisplay;
        private bool _closeEnabled;
        private TimeSpan _timeTaken;
        #endregion

        /// <summary>
        /// Published through the application event broker under "ItemRefreshed", so subscribers
        /// elsewhere learn when a reload has finished.
        /// </summary>
        public event EventHandler<GlobalEventArgs> ItemRefreshed;

        #region Event Handler
        private void OnItemRefreshed(object sender, GlobalEventArgs e)
        {
            if (ItemRefreshed != null)
                ItemRefreshed(sender, e);
        }

        #endregion
        #region Constructor
        public ItemMasterRefreshPresentation()
            : base()
        {
            // Must be matched by the UnregisterPublisher call in OnDispose.
            ApplicationEventBroker.Instance.RegisterPublisher("ItemRefreshed", this, "ItemRefreshed");
            DisplayName = "Refresh Items";
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterPublisher(
                "ItemRefreshed", this, "ItemRefreshed");

            UnbindFromDomainModels();
            base.OnDispose();
        }
        #endregion

        #region Public Interface
        public DateTime CachingStartTime
        {
            get
            {
                return _startTime;
            }
            private set
            {
                _startTime = value;
                OnPropertyChanged("CachingStartTime");
            }
        }

        public DateTime CachingEndTime
        {
            get
            {
                return _endTime;
            }
            private set
            {
                _endTime = value;
                OnPropertyChanged("CachingEndTime");
            }
        }
        public string TimeTaken
        {
            get
            {
                return _timeTakenDisplay;
            }
            private set
            {
                _timeTakenDisplay = value;
                OnPropertyChanged("TimeTaken");
            }
        }
        /// <summary>
        /// Runs synchronously on the caller's thread. The caches are reloaded in the order
        /// division, section, department, item, and an exception from any loader stops the sequence
        /// before the end time, close flag and event are set.
        /// </summary>
        public void StartCaching()
        {
            CachingStartTime = DateTime.Now;

            if (CacheManager.Instance.IsInCache("DivisionCache"))
                CacheManager.Instance.RemoveFromCache("DivisionCache");

            if (CacheManager.Instance.IsInCache("SectionCache"))
                CacheManager.Instance.RemoveFromCache("SectionCache");

            if (CacheManager.Instance.IsInCache("DepartmentCache"))
                CacheManager.Instance.RemoveFromCache("DepartmentCache");

            if (CacheManager.Instance.IsInCache("ItemCache"))
                CacheManager.Instance.RemoveFromCache("ItemCache");

            // Forces a collection after the old cache entries are removed, so their objects can be
            // reclaimed before the new ones are loaded.
            GC.Collect();

            ICacheLoader itemMasterLoader = VeldeBex.Unity.Instance.Resolve<ICacheLoader>("DivisionCache");
            object cachedObject = itemMasterLoader.GetData();
            CacheManager.Instance.AddToCache("DivisionCache", cachedObject);

            itemMasterLoader = VeldeBex.Unity.Instance.Resolve<ICacheLoader>("SectionCache");
            cachedObject = itemMasterLoader.GetData();
            CacheManager.Instance.AddToCache("SectionCache", cachedObject);

            itemMasterLoader = VeldeBex.Unity.Instance.Resolve<ICacheLoader>("DepartmentCache");
            cachedObject = itemMasterLoader.GetData();
            CacheManager.Instance.AddToCache("DepartmentCache", cachedObject);

            itemMasterLoader = VeldeBex.Unity.Instance.Resolve<ICacheLoader>("ItemCache");
            cachedObject = itemMasterLoader.GetData();
            CacheManager.Instance.AddToCache("ItemCache", cachedObject);

            // The start time is set when caching starts, so the time shown is the reload itself.
            CachingEndTime = DateTime.Now;
            _timeTaken = _endTime - _startTime;


            // Only non-zero parts are shown, e.g. 1h 0m 5s gives "1 hours 5 seconds ". A run under
            // one second gives an empty string, and whole days are not included, since Hours only
            // covers 0 to 23.
            string displayTime = "";
            if (_timeTaken.Hours > 0)
                displayTime += _timeTaken.Hours + " hours ";
            if (_timeTaken.Minutes > 0)
                displayTime += _timeTaken.Minutes + " minutes ";
            if (_timeTaken.Seconds > 0)
                displayTime += _timeTaken.Seconds + " seconds ";

            TimeTaken = displayTime;
            // Closing becomes possible only after all four caches have loaded.
            IsCloseEnabled = true;

            this.OnItemRefreshed(this, new GlobalEventArgs(EventArgs.Empty));
        }
        #endregion
        #region Presentation Properties
        public bool IsCloseEnabled
        {
            get { return _closeEnabled; }
            private set
            {
                _closeEnabled = value;
                OnPropertyChanged("IsCloseEnabled");
            }
        }

        #endregion

        #region Protected Overrides

        /// <summary>
        /// Resets the times to the application's current date, clears the elapsed text and disables
        /// closing; the constructor calls it once.
        /// </summary>
        protected override void BindToDomainModels()
        {
            _startTime = VeldeBex.AppContext.CurrentDate;
            _endTime = VeldeBex.AppContext.CurrentDate;
            _timeTakenDisplay = "";
            _closeEnabled = false;
        }

        protected override void UnbindFromDomainModels()
        {
        }

        #endregion
    }
}
