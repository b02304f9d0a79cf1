/*
 * Supplies the list of pivot report layouts for one category to a list view, through a
 * BindingSource over a DataTable that is loaded the first time List is read. The row at the
 * binding source's current position sets SelectedPivotLayoutId, and Preview, Delete and
 * ExtractLayout act on that id only when it is positive. Broker events named PivotLayoutImported,
 * PivotLayoutUpdated and PivotLayoutDeleted keep the loaded table in step by re-querying or
 * removing single rows. Delete raises PivotLayoutDeleted through the same broker. Disposal
 * unregisters all of this and disposes the layout model.
 */
using System;
using System.Data;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.EventBroker;
using Common.Types.Analytics;
using Microsoft.Practices.Unity;
using VeldeBex.Core;
using VeldeBex.Lists.Business;
using VeldeBex.Types.Lists;
using VeldeBex.Types;
using VeldeBex.Security;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;

namespace Common.PivotLayoutManager.UI.WinForm.Presentation
{
    public class PivotLayoutListPresentation : PresentationModelBase
    {
        #region Private Members
        /// <summary>
        /// Layout domain model that is queried, deleted from and, on disposal, disposed by this
        /// class. It is set to null once unbound.
        /// </summary>
        private IPivotLayout _pivotLayout;

        private DataSet _pivotLayoutList;
        private BindingSource _pivotLayoutListBindingSource;
        private int _selectedPivotLayoutId;
        /// <summary>
        /// List configuration read in BindToDomainModels. It supplies the columns, criteria, sort
        /// order and the per-column display settings used by PrepareList and the event handlers.
        /// </summary>
        private ConfiguredList listConfig;
        private Form layoutImporter;
        private Form reportViewer;
        private string _category;
        private string _subCategory;
        /// <summary>
        /// Set once in the constructor. It stays false when no IParentChildDetectionService is
        /// registered.
        /// </summary>
        private bool _isRunningParent;
        #endregion
        #region Events
        public event EventHandler<GlobalEventArgs> PivotLayoutDeleted;

        private void OnPivotLayoutDeleted(object sender, GlobalEventArgs e)
        {
            if (PivotLayoutDeleted != null) PivotLayoutDeleted(sender, e);
        }
        #endregion
        #region Constructor / Destructor
        public PivotLayoutListPresentation(IPivotLayout pivotLayoutModel, string category)
        {
            _pivotLayout = pivotLayoutModel;
            DisplayName = "Analytics Report Layouts";
            _category = category;
            
            _pivotLayoutListBindingSource = new BindingSource();
            _pivotLayoutListBindingSource.CurrentChanged += new EventHandler(_pivotLayoutListBindingSource_CurrentChanged);

            // The class subscribes to PivotLayoutDeleted and is also registered as its publisher,
            // under the event name of its own PivotLayoutDeleted event.
            ApplicationEventBroker.Instance.RegisterSubscriber("PivotLayoutImported", new EventHandler<GlobalEventArgs>(HandlePivotLayoutImported));
            ApplicationEventBroker.Instance.RegisterSubscriber("PivotLayoutUpdated", new EventHandler<GlobalEventArgs>(HandlePivotLayoutUpdated));
            ApplicationEventBroker.Instance.RegisterSubscriber("PivotLayoutDeleted", new EventHandler<GlobalEventArgs>(HandlePivotLayoutDeleted));
            ApplicationEventBroker.Instance.RegisterPublisher("PivotLayoutDeleted", this, "PivotLayoutDeleted");
            
            // This must run before List is first read, because PrepareList and the handlers depend
            // on listConfig.
            BindToDomainModels();

            if (Unity.Instance.IsRegistered<IParentChildDetectionService>())
            {
                IParentChildDetectionService parentChildDetectionService = Unity.Instance.Resolve<IParentChildDetectionService>();
                _isRunningParent = parentChildDetectionService.IsRunningAtParent();
            }
        }

        protected override void OnDispose()
        {
            // Removing a new delegate with the same target and method detaches the handler that
            // was added in the constructor.
            _pivotLayoutListBindingSource.CurrentChanged -= new EventHandler(_pivotLayoutListBindingSource_CurrentChanged);
            _pivotLayoutListBindingSource = null;
            ApplicationEventBroker.Instance.UnregisterSubscriber("PivotLayoutImported", new EventHandler<GlobalEventArgs>(HandlePivotLayoutImported));
            ApplicationEventBroker.Instance.UnregisterSubscriber("PivotLayoutUpdated", new EventHandler<GlobalEventArgs>(HandlePivotLayoutUpdated));
            ApplicationEventBroker.Instance.UnregisterSubscriber("PivotLayoutDeleted", new EventHandler<GlobalEventArgs>(HandlePivotLayoutDeleted));
            ApplicationEventBroker.Instance.UnregisterPublisher("PivotLayoutDeleted", this, "PivotLayoutDeleted");
            UnbindFromDomainModels();
            base.OnDispose();
        }
        #endregion

        #region Properties

        public BindingSource List
        {
            get
            {
                // The list is loaded lazily. A null table means it has not been loaded, so the
                // first read queries the model and raises DataBindingChanged. Later reads return
                // the same binding source without querying again.
                if (_pivotLayoutList == null)
                {
                    PrepareList();
                    OnDataBindingChanged();
                }
                return _pivotLayoutListBindingSource;
            }
        }

        public int SelectedPivotLayoutId
        {
            get { return _selectedPivotLayoutId; }
            set
            {
                _selectedPivotLayoutId = value;
                OnPropertyChanged("SelectedPivotLayoutId");
            }
        }
        #endregion

        #region Actions
        public void Preview()
        {
            // A zero id, which the CurrentChanged handler sets when no row is current, turns this
            // and the other actions into no-ops.
            if(_selectedPivotLayoutId > 0)
            {
                // This reads the layout's own row to find its SubCategory. A null value becomes an
                // empty string. The code expects at least one row for the selected id.
                DataSet dsPivotReportLayout = _pivotLayout.GetList(null, new FilterCriteria("PivotReportLayoutId = " + _selectedPivotLayoutId), null);
                _subCategory = DBValueToCLRConverter.ToString(dsPivotReportLayout.Tables[0].Rows[0]["SubCategory"], "");

                // These Unity overrides are matched by constructor parameter name when
                // PivotReportParameter is resolved, so the names must match that constructor.
                var paramOverride = new ParameterOverrides();
                paramOverride.Add("reportCategory", _category);
                paramOverride.Add("reportSubCategory", _subCategory);
                paramOverride.Add("layoutId", _selectedPivotLayoutId);
                var pivotReportParameter = VeldeBex.Unity.Instance.Resolve<PivotReportParameter>(paramOverride);
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(pivotReportParameter, "PivotLayoutParameter");
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("PivotLayoutParameter");
            }
        }

        public void Delete()
        {
            if (_selectedPivotLayoutId > 0)
            {
                // Nothing is deleted and no event is raised unless the user confirms. The event
                // carries the deleted id as its data, which HandlePivotLayoutDeleted parses back
                // to an int.
                if (WindowsHelper.ConfirmDelete())
                {
                    FilterCriteria criteria = new FilterCriteria("PivotReportLayoutId = " + this.SelectedPivotLayoutId);
                    _pivotLayout.Delete(criteria);
                    OnPivotLayoutDeleted(this, new GlobalEventArgs(_selectedPivotLayoutId));
                }
            }
        }

        public void ExtractLayout()
        {
            if (_selectedPivotLayoutId > 0)
            {
                var extractLayout = VeldeBex.Unity.Instance.Resolve<ExtractLayout>(new ParameterOverride("layoutId", _selectedPivotLayoutId));
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(extractLayout, "ExtractLayout");
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("ExtractLayout");
            }
        }

        public bool ExtractEnabled
        {
            get
            {
                // Extraction is offered only when the detection service reports running at the
                // parent.
                if (_isRunningParent) return true;
                else return false;
            }
        }

        #endregion

        #region Private Methods

        protected override void BindToDomainModels()
        {
            if(_pivotLayout == null) return;
            // Any criteria in the configuration are replaced by a single category filter. For
            // example, a category of O'Brien becomes Category = 'O''Brien'.
            listConfig = BusinessListConfigReader.GetListConfiguration("PivotLayoutList");
            listConfig.Criteria.Clear();
            listConfig.Criteria.Add(String.Format("Category = '{0}'", EscapeLiteral(_category)));
        }

        protected override void UnbindFromDomainModels()
        {
            if(_pivotLayout == null) return;
            _pivotLayout.Dispose();
            _pivotLayout = null;
        }

        private static string EscapeLiteral(string value)
        {
            // Each single quote is doubled so that the value stays inside a quoted filter literal.
            // A null value becomes an empty string, which gives Category = ''.
            return (value ?? String.Empty).Replace("'", "''");
        }

        #endregion

        #region Event Handlers

        private void _pivotLayoutListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if(_pivotLayoutListBindingSource.Current != null)
            {
                // The current item is taken to be a DataRowView, because the data source is a
                // DataTable. A DBNull id converts to 0.
                DataRow rowCurrent = ((DataRowView)_pivotLayoutListBindingSource.Current).Row;
                _selectedPivotLayoutId = DBValueToCLRConverter.ToInt(rowCurrent["PivotReportLayoutId"], 0);
                // The field is already set by the line above, so this assignment exists to raise
                // the SelectedPivotLayoutId change notification.
                SelectedPivotLayoutId = _selectedPivotLayoutId;
            }
            else
            {
                SelectedPivotLayoutId = 0;
            }
        }

        private void HandlePivotLayoutImported(object sender, GlobalEventArgs e)
        {
            int identity;
            // Event data that does not parse as an int is ignored.
            if (int.TryParse(e.EventData.ToString(), out identity))
            {
                // The category filter means a layout imported into another category returns no
                // rows, so nothing is merged.
                FilterCriteria criteria = new FilterCriteria(String.Format("PivotReportLayoutId = {0} AND Category = '{1}'", identity, EscapeLiteral(_category)));
                DataSet dsTemp = _pivotLayout.GetList(listConfig.Columns, criteria, null);
                // Merge relies on the primary key set in PrepareList. A row whose
                // PivotReportLayoutId is already present is updated in place, and any other row is
                // added.
                _pivotLayoutList.Tables[0].Merge(dsTemp.Tables[0]);
            }
        }

        private void HandlePivotLayoutUpdated(object sender, GlobalEventArgs e)
        {
            int identity;
            if (int.TryParse(e.EventData.ToString(), out identity))
            {
                FilterCriteria criteria = new FilterCriteria(String.Format("PivotReportLayoutId = {0} AND Category = '{1}'", identity, EscapeLiteral(_category)));
                DataSet dsTemp = _pivotLayout.GetList(listConfig.Columns, criteria, null);
                // The same query and merge are used as for imports. An updated row replaces the
                // values of the existing row with the same key, and a layout that has moved out of
                // this category returns nothing, so its old row stays.
                _pivotLayoutList.Tables[0].Merge(dsTemp.Tables[0]);
            }
        }

        private void HandlePivotLayoutDeleted(object sender, GlobalEventArgs e)
        {
            int identity;
            if (int.TryParse(e.EventData.ToString(), out identity))
            {
                // PivotReportLayoutId is the primary key, so at most one row matches. When no row
                // matches, nothing is removed.
                DataRow[] rowArray = _pivotLayoutList.Tables[0].Select("PivotReportLayoutId = " + identity);
                if(rowArray.Length > 0) _pivotLayoutList.Tables[0].Rows.Remove(rowArray[0]);
            }
        }
        #endregion

        #region List functions
        private void PrepareList()
        {
            // The column, criteria and sort settings from the configuration decide what the grid
            // receives.
            _pivotLayoutList = _pivotLayout.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);
            
            foreach (DataColumn dc in _pivotLayoutList.Tables[0].Columns)
            {
                // Caption, format, checkbox handling and percentage width are attached to each
                // column as extended properties, taken from the list configuration by column name.
                Utilities.AddColumnProperty(dc, ExtendedColumnProperties.Caption, listConfig.GetCaption(dc.ColumnName));
                Utilities.AddColumnProperty(dc, ExtendedColumnProperties.Format, listConfig.GetFormat(dc.ColumnName));
                if (listConfig.IsCheckboxFormat(dc.ColumnName)) Utilities.AddColumnProperty(dc, ExtendedColumnProperties.ForceBoolean, true);
                Utilities.AddColumnProperty(dc, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(dc.ColumnName));
            }
            Utilities.AddTableProperty(_pivotLayoutList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');
            // The primary key is what lets the import and update handlers merge rows by id instead
            // of appending duplicates.
            Utilities.SetPrimaryKey(_pivotLayoutList.Tables[0], "PivotReportLayoutId");
            _pivotLayoutListBindingSource.DataSource = _pivotLayoutList.Tables[0];
        }
        #endregion
    }

}
