/*
 * Keeps a read-only list of stock points that can be bound to the UI, and opens the stock point
 * view for adding or editing. The constructor subscribes to the "StockPointAdded",
 * "StockPointUpdated" and "StockPointDeleted" broker events and reads the "StockPointList" list
 * configuration. The list data is fetched the first time List is read. Moving the binding source's
 * current row sets SelectedStockPointId, which Edit and Delete read. Delete removes the record
 * through the model and raises StockPointDeleted. The handler subscribed under that same name
 * removes the matching row from the loaded table.
 */
namespace IXLEDEX.StockPoint.UI.WinForm.Presentation
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using VeldeBex;
    using VeldeBex.Core;
    using VeldeBex.EventBroker;
    using VeldeBex.Lists;
    using VeldeBex.Lists.Business;
    using VeldeBex.Security;
    using VeldeBex.Types.Lists;
    using VeldeBex.Windows.Forms;
    using VeldeBex.Windows.Forms.Composite;
    using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
    using Microsoft.Practices.Unity;
    using IXLEDEX.StockPoint.Business;
    using IXLEDEX.StockPoint.UI.WinForm;
    using NPOS.Types.StockPoint;
    /// <summary>
    /// Presentation model for the StockPoint
    /// </summary>
    public class StockPointListPresentation : PresentationModelBase
    {
        // Add global events here
        public event EventHandler<GlobalEventArgs> StockPointDeleted;
        /// <summary>
        /// The null check stops a NullReferenceException when nothing is attached to the event.
        /// </summary>
        private void OnStockPointDeleted(object sender, GlobalEventArgs e)
        {
            if (StockPointDeleted != null)
                StockPointDeleted(sender, e);
        }

        // Add instance variables here
        private IStockPointModel _stockPointModel;
        /// <summary>
        /// Stays null until List is first read. The broker handlers below use its first table, so
        /// they need the list to be loaded first.
        /// </summary>
        private DataSet _stockPointList;
        private BindingSource _stockPointListBindingSource;

        /// <summary>
        /// A value of 0 means no row is selected. Edit and Delete return at once while it is 0 or
        /// less.
        /// </summary>
        private int _selectedStockPointId = 0;
        /// <summary>
        /// Gives the columns, criteria and sort order for the fetch, plus the caption, format,
        /// checkbox flag and width for each column.
        /// </summary>
        private ConfiguredList listConfig;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="stockPointModel">StockPointModel object</param>
        public StockPointListPresentation(IStockPointModel stockPointModel)
        {
            _stockPointModel = stockPointModel;
            DisplayName = "Stock Points";
            _stockPointListBindingSource = new BindingSource();
            // This is attached before any DataSource is set, so the first current row also updates
            // the selection.
            _stockPointListBindingSource.CurrentChanged += new EventHandler(_stockPointListBindingSource_CurrentChanged);
            // Subscribe for events of interest..
            ApplicationEventBroker.Instance.RegisterSubscriber
                ("StockPointAdded", HandleStockPointAdded);
            ApplicationEventBroker.Instance.RegisterSubscriber
                ("StockPointUpdated", HandleStockPointUpdated);
            ApplicationEventBroker.Instance.RegisterSubscriber
                ("StockPointDeleted", HandleStockPointDeleted);
            // Publish your global events
            ApplicationEventBroker.Instance.RegisterPublisher("StockPointDeleted", this, "StockPointDeleted");
            // Must run before List is read, because PrepareList and the handlers use listConfig.
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            // A new delegate still detaches the handler, because delegate equality compares the
            // target and the method.
            _stockPointListBindingSource.CurrentChanged -= new EventHandler(_stockPointListBindingSource_CurrentChanged);
            _stockPointListBindingSource = null;
            // Unsubscribe for events.
            ApplicationEventBroker.Instance.UnregisterSubscriber
                ("StockPointAdded", HandleStockPointAdded);
            ApplicationEventBroker.Instance.UnregisterSubscriber
                ("StockPointUpdated", HandleStockPointUpdated);
            ApplicationEventBroker.Instance.UnregisterSubscriber
                ("StockPointDeleted", HandleStockPointDeleted);
            // UnRegister your global events
            ApplicationEventBroker.Instance.UnregisterPublisher("StockPointDeleted", this, "StockPointDeleted");
            // Disposes and clears the model after the subscriptions are removed.
            UnbindFromDomainModels();
            base.OnDispose();
        }

        /// <summary>
        /// Loads the data lazily. The first read calls PrepareList and then notifies bound
        /// elements, and every read returns the same BindingSource.
        /// </summary>
        public BindingSource List
        {
            get
            {
                if (_stockPointList == null)
                {
                    PrepareList();
                    OnDataBindingChanged(); // Notify all UI elements 
                }
                return _stockPointListBindingSource;
            }
        }

        /// <summary>
        /// The private setter raises PropertyChanged, so bound controls follow the selection.
        /// </summary>
        public int SelectedStockPointId
        {
            get { return _selectedStockPointId; }
            private set
            {
                _selectedStockPointId = value;
                OnPropertyChanged("SelectedStockPointId");
            }
        }

        public void Add()
        {
            Form form = new Form();
            // A Create action has no criteria. It is passed to StockPointUI by overriding its
            // "action" constructor parameter.
            UserAction action = new UserAction(UserActions.Create, null);
            ViewPart stockpointUI =
                VeldeBex.Unity.Instance.Resolve<StockPointUI>(
                new ParameterOverride("action", action));
            // The view is added under the name "StockPointView" and then shown by that same name.
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(
                stockpointUI, "StockPointView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("StockPointView");
        }

        public void Edit()
        {
            if (_selectedStockPointId <= 0) return;
            // The criteria is a filter string. For example, Id 42 gives "StockPointId = 42".
            FilterCriteria criteria =
                new FilterCriteria("StockPointId = " + _selectedStockPointId);
            UserAction action = new UserAction(UserActions.Edit, criteria);
            // Use a dummy form object
            Form form = new Form();
            ViewPart stockpointUI =
                VeldeBex.Unity.Instance.Resolve<StockPointUI>(
                new ParameterOverride("action", action));
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(
                stockpointUI, "StockPointView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("StockPointView");
        }

        public void Delete()
        {
            if (_selectedStockPointId <= 0) return;
            // Nothing is deleted unless the user confirms.
            if (!WindowsHelper.ConfirmDelete()) return;
            FilterCriteria criteria =
                new FilterCriteria("StockPointId = " + _selectedStockPointId);
            _stockPointModel.Delete(criteria);
            // The event data is the deleted Id, which the handlers below parse back to an int.
            OnStockPointDeleted(this, new GlobalEventArgs(_selectedStockPointId));
        }

        public bool AddEnabled
        {
            get
            {
                // Authorization is checked against the StockPointModel type, not against one
                // record.
                return AuthorizationRules.CanCreateObject(typeof(StockPointModel));
            }
        }

        public string EditButtonText
        {
            get
            {
                // The '&' marks the access key. Users without edit rights get "&View", but Edit()
                // still opens the view with an Edit action.
                if (AuthorizationRules.CanEditObject(typeof(StockPointModel)))
                    return "&Edit";
                else
                    return "&View";
            }
        }

        public bool DeleteEnabled
        {
            get
            {
                return AuthorizationRules.CanDeleteObject(typeof(StockPointModel));
            }
        }

        // Responsible for binding with domain models
        protected override void BindToDomainModels()
        {
            // With no model, listConfig stays unset.
            if (_stockPointModel == null) return;
            listConfig = BusinessListConfigReader.GetListConfiguration("StockPointList");
        }

        // Responsible for unbinding with domain models
        protected override void UnbindFromDomainModels()
        {
            if (_stockPointModel == null) return;
            // This class owns the model, so it disposes the model and drops the reference.
            _stockPointModel.Dispose();
            _stockPointModel = null;
        }

        private void _stockPointListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // With no current row, the selection resets to 0, which disables Edit and Delete.
            if (_stockPointListBindingSource.Current == null)
            {
                SelectedStockPointId = 0;
                return;
            }
            DataRow row = ((DataRowView)_stockPointListBindingSource.Current).Row;
            // A DBNull or unconvertible Id falls back to 0.
            SelectedStockPointId = DBValueToCLRConverter.ToInt(row["StockPointId"], 0);
        }

        void HandleStockPointAdded(object sender, GlobalEventArgs e)
        {
            int stockpointId;
            // Event data that does not parse as an int is ignored.
            if (int.TryParse(e.EventData.ToString(), out stockpointId))
            {
                FilterCriteria criteria = new FilterCriteria("StockPointId = " + stockpointId);
                DataSet newEntry = _stockPointModel.GetList(listConfig.Columns,
                    criteria, null);
                // The table has StockPointId as its primary key, so Merge replaces a row with the
                // same key and appends a new key as a new row.
                _stockPointList.Tables[0].Merge(newEntry.Tables[0]);
            }
        }

        void HandleStockPointUpdated(object sender, GlobalEventArgs e)
        {
            int stockpointId;
            if (int.TryParse(e.EventData.ToString(), out stockpointId))
            {
                FilterCriteria criteria = new FilterCriteria("StockPointId = " + stockpointId);
                DataSet updatedEntry = _stockPointModel.GetList(listConfig.Columns,
                    criteria, null);
                // Merge uses the primary key here too, so the changed columns overwrite the
                // existing row in place.
                _stockPointList.Tables[0].Merge(updatedEntry.Tables[0]);
            }
        }

        void HandleStockPointDeleted(object sender, GlobalEventArgs e)
        {
            int deptId;
            if (int.TryParse(e.EventData.ToString(), out deptId))
            {
                // Removes only the first match; an Id that is not in the table leaves the table
                // unchanged.
                DataRow[] rows =
                    _stockPointList.Tables[0].Select("StockPointId = " + deptId);
                if (rows.Length > 0)
                    _stockPointList.Tables[0].Rows.Remove(rows[0]);
            }
        }

        private void PrepareList()
        {
            // Replaces the whole DataSet with the configured columns, criteria and sort order.
            this._stockPointList = _stockPointModel.GetList(listConfig.Columns,
                listConfig.Criteria, listConfig.SortOrder);

            foreach (DataColumn column in _stockPointList.Tables[0].Columns)
            {
                // Column display settings come from the list configuration. ForceBoolean is only
                // added for columns configured in checkbox format.
                Utilities.AddColumnProperty(column,
                    ExtendedColumnProperties.Caption, listConfig.GetCaption(column.ColumnName));
                Utilities.AddColumnProperty(column,
                    ExtendedColumnProperties.Format, listConfig.GetFormat(column.ColumnName));
                if (listConfig.IsCheckboxFormat(column.ColumnName))
                    Utilities.AddColumnProperty(column,
                        ExtendedColumnProperties.ForceBoolean, true);
                Utilities.AddColumnProperty(column,
                    ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(column.ColumnName));
            }

            // The table is marked read-only for the UI and given filter style 'D'.
            Utilities.AddTableProperty(_stockPointList.Tables[0],
                ExtendedTableProperties.ReadOnly, true);
            Utilities.AddTableProperty(_stockPointList.Tables[0],
                ExtendedTableProperties.FilterStyle, 'D');

            // The key is needed so that the Merge calls in the handlers match rows by Id.
            Utilities.SetPrimaryKey(_stockPointList.Tables[0], "StockPointId");
            // Setting DataSource raises CurrentChanged, which selects the first row's Id when the
            // table has rows.
            _stockPointListBindingSource.DataSource = _stockPointList.Tables[0];
        }
    }
}
