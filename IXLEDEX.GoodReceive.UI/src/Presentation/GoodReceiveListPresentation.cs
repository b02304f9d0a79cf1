/*
 * Presentation model for a goods-receive list screen. It loads a filtered, sorted DataSet from the
 * goods-receive model according to a configured list definition and adds display metadata to its
 * columns. It exposes the table through a BindingSource, and the current row of that source sets
 * the selected document id. Edit, Delete, report preview and design-data export act on that id,
 * while Add opens an empty document view. The list is kept current through the application event
 * broker: added or updated documents are fetched again and merged in, deleted ones are removed,
 * and a filter change rebuilds the list. The constructor registers the subscriptions and reads the
 * configuration, and OnDispose undoes them and disposes the model.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Lists.Business;
using VeldeBex.Lists.UI.WinForm.Presenter;
using VeldeBex.Reporting;
using VeldeBex.Security;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;

using Microsoft.Practices.Unity;

using IXLEDEX.GoodReceive.Business;
using IXLEDEX.Report.UI;
using NPOS.Types.Reporting.BackOffice.GRC;
using NPOS.Types.Terminal;

namespace IXLEDEX.GoodReceive.UI.Presentation
{
    public class GoodReceiveListPresentation : PresentationModelBase
    {
        #region Fields

        private NPOS.Types.GoodReceive.IGoodReceive _goodReceiveModel;
        /// <summary>
        /// Stays null until List is first read. The broker handlers index Tables[0] of this DataSet
        /// directly, so they expect the list to have been loaded first.
        /// </summary>
        private DataSet _goodReceiveList;
        private BindingSource _goodreceiveListBindingSource;
        /// <summary>
        /// Set from the current row's GRCDocId, with 0 passed as the converter's fallback. Every
        /// action method treats a value of 0 or less as no selection.
        /// </summary>
        private int _selectedGoodReceiveId;

        #endregion

        #region Constructors

        public GoodReceiveListPresentation(NPOS.Types.GoodReceive.IGoodReceive goodReceiveModel)
        {
            _goodReceiveModel = goodReceiveModel;
            DisplayName = "Goods Receive";

            // The binding source exists before any data is loaded. Its CurrentChanged handler
            // keeps _selectedGoodReceiveId in step with the row under the cursor.
            _goodreceiveListBindingSource = new BindingSource();
            _goodreceiveListBindingSource.CurrentChanged += _goodreceiveListBindingSource_CurrentChanged;

            ApplicationEventBroker.Instance.RegisterSubscriber("GoodReceiveAdded", HandleGoodReceiveAdded);
            ApplicationEventBroker.Instance.RegisterSubscriber("GoodReceiveUpdated", HandleGoodReceiveUpdated);
            ApplicationEventBroker.Instance.RegisterSubscriber("GoodReceiveDeleted", HandleGoodReceiveDeleted);
            ApplicationEventBroker.Instance.RegisterSubscriber("FilterCriteriaChanged", HandleFilterCriteriaChanged);
            // Uses the same short code, "GoodsReceiveList", that HandleFilterCriteriaChanged
            // compares against, so only this list's filter changes rebuild it.
            _listFilterCriteriaBuilderManagerPresenter = new FilterCriteriaBuilderManagerPresenter("GoodsReceiveList");
            // Registers this object's GoodReceiveDeleted event under the same topic this class
            // also subscribes to, which ties Delete to the broker.
            ApplicationEventBroker.Instance.RegisterPublisher("GoodReceiveDeleted", this, "GoodReceiveDeleted");

            // Must run before List is read, because List passes listConfig.Criteria to
            // PrepareList.
            BindToDomainModels();
        }

        #endregion

        #region Dispose

        /// <summary>
        /// The filter builder UI and presenter are disposed first. The broker subscriptions and
        /// publisher are then removed, and finally UnbindFromDomainModels disposes the model.
        /// </summary>
        protected override void OnDispose()
        {
            _listFilterCriteriaBuilderManagerPresenter.UI.Dispose();
            _listFilterCriteriaBuilderManagerPresenter.Dispose();

            _goodreceiveListBindingSource.CurrentChanged -= _goodreceiveListBindingSource_CurrentChanged;
            _goodreceiveListBindingSource = null;

            ApplicationEventBroker.Instance.UnregisterSubscriber("GoodReceiveAdded", HandleGoodReceiveAdded);
            ApplicationEventBroker.Instance.UnregisterSubscriber("GoodReceiveUpdated", HandleGoodReceiveUpdated);
            ApplicationEventBroker.Instance.UnregisterSubscriber("GoodReceiveDeleted", HandleGoodReceiveDeleted);
            ApplicationEventBroker.Instance.UnregisterSubscriber("FilterCriteriaChanged", HandleFilterCriteriaChanged);
            ApplicationEventBroker.Instance.UnregisterPublisher("GoodReceiveDeleted", this, "GoodReceiveDeleted");

            UnbindFromDomainModels();
            base.OnDispose();
        }
        #endregion Dispose

        #region Properties

        public BindingSource List
        {
            get
            {
                // Lazy load. The first read fetches with the configured criteria and raises
                // OnDataBindingChanged. Later filter rebuilds go through PrepareList directly and
                // replace the DataSource without this notification.
                if (_goodReceiveList == null)
                {
                    PrepareList(listConfig.Criteria);
                    OnDataBindingChanged();
                }

                return _goodreceiveListBindingSource;
            }
        }

        public int SelectedGoodReceiveId
        {
            get { return _selectedGoodReceiveId; }
        }

        #endregion

        #region Methods

        public void Add()
        {
            var userAction = new UserAction(UserActions.CreateObject, null);
            // The view is resolved from Unity with the user action as the "action" constructor
            // argument. It is then added and shown under the key "GRCView" in the root window
            // region.
            var grcView = Unity.Instance.Resolve<GoodReceiveUI>(new ParameterOverride("action", userAction));
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(grcView, "GRCView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("GRCView");
        }

        public void Edit()
        {
            if (_selectedGoodReceiveId <= 0)
                return;

            // The criteria string is built by concatenating the id. For example, id 42 gives
            // "GRCDocId = 42".
            var criteria = new FilterCriteria("GRCDocId = " + _selectedGoodReceiveId);
            var userAction = new UserAction(UserActions.EditObject, criteria);
            var grcView = Unity.Instance.Resolve<GoodReceiveUI>(new ParameterOverride("action", userAction));
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(grcView, "GRCView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("GRCView");
        }

        public void Delete()
        {
            if (_selectedGoodReceiveId <= 0)
                return;

            string lockedByUser = string.Empty;
            // The lock key is the document-type prefix joined to the id with an underscore.
            string objectId = LockedDocumentTypes.GoodReceive + "_" + _selectedGoodReceiveId;
            // If the document is locked, the text returned through lockedByUser is shown and
            // nothing is deleted. Only unlocked documents reach the confirmation prompt.
            if (_goodReceiveModel.IsLocked(objectId, out lockedByUser))
            {
                WindowsHelper.ShowMessage(lockedByUser, MessageBoxIcon.Stop, MessageBoxButtons.OK);
                return;
            }

            if (!WindowsHelper.ConfirmDelete())
                return;

            var criteria = new FilterCriteria("GRCDocId = " + _selectedGoodReceiveId);
            _goodReceiveModel.Delete(criteria);
            // Raises the event with the deleted id. The row is not removed here; removal from the
            // table happens in HandleGoodReceiveDeleted.
            OnGoodReceiveDeleted(this, new GlobalEventArgs(_selectedGoodReceiveId));
        }

        public void ShowGRCReport()
        {
            if (_selectedGoodReceiveId <= 0)
                return;

            TerminalPrintManager.Preview(ReportType.GoodsReceive, _selectedGoodReceiveId);
        }

        public void NewFilterCriteria(Panel panel)
        {
            _listFilterCriteriaBuilderManagerPresenter.Load();
            _listFilterCriteriaBuilderManagerPresenter.UI.Dock = DockStyle.Left;
            panel.Controls.Add(_listFilterCriteriaBuilderManagerPresenter.UI);
        }

        public void ExportReportDesignData()
        {
            // Unlike the other actions, a missing selection here shows a message instead of
            // returning silently.
            if (_selectedGoodReceiveId <= 0)
            {
                WindowsHelper.ShowMessage("Please select a record to proceed.", MessageBoxIcon.Stop);
                return;
            }

            var reportCode = "GoodsReceiveReport";
            // The report data service is resolved by the registration name "GoodsReceiveReport",
            // and that same code names the export folder.
            IReportDataService reportData = Unity.Instance.Resolve<IReportDataService>(reportCode);
            IReportParameter reportParameter = new GRCDocumentParamId(_selectedGoodReceiveId);
            DataSet rptSource = reportData.GetReportData(reportParameter);

            string layoutPath;
            TerminalInfo objTerminalInfo = TerminalInfo.Get(System.Environment.MachineName);
            // A layout set for this machine's terminal takes precedence; otherwise the system
            // default GRC layout is used. The file name is LayoutName and ReportType joined
            // directly.
            if (objTerminalInfo.GRCReportSettings.ReportLayout.HasValue)
                layoutPath = Path.Combine(VeldeBex.AppContext.ReportLayoutPath, objTerminalInfo.GRCReportSettings.ReportLayout.LayoutName + objTerminalInfo.GRCReportSettings.ReportLayout.ReportType);
            else
                layoutPath = Path.Combine(VeldeBex.AppContext.SystemReportPath, "GRCDefaultDocument.rpt");

            string desktopFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            string exportFolder = desktopFolder + "\\" + reportCode + "DesignData";
            if (!Directory.Exists(exportFolder))
                Directory.CreateDirectory(exportFolder);

            // The file name without extension plus the extension equals the layout's file name, so
            // the copy keeps the original name.
            string exportRptFile = exportFolder + "\\" + Path.GetFileNameWithoutExtension(layoutPath) + Path.GetExtension(layoutPath);
            // The third argument overwrites an existing copy from an earlier export.
            File.Copy(layoutPath, exportRptFile, true);

            var exportXmldataFile = Path.Combine(exportFolder, rptSource.DataSetName + ".xml");
            if (File.Exists(exportXmldataFile))
                File.Delete(exportXmldataFile);

            // Written with its schema so the XML carries table and column definitions along with
            // the rows.
            rptSource.WriteXml(exportXmldataFile, XmlWriteMode.WriteSchema);

            WindowsHelper.ShowMessage("Data exported successfully to Desktop\\GoodsReceiveReportDesignData folder.", MessageBoxIcon.Information);
        }

        #region Permissions

        public bool AddEnabled
        {
            // The permission is checked against the model type each time the property is read.
            get { return AuthorizationRules.CanCreateObject(typeof(GoodReceiveModel)); }
        }

        public string EditButtonText
        {
            // The label switches to View when the user lacks edit rights. Edit() itself opens the
            // EditObject action in either case.
            get { return AuthorizationRules.CanEditObject(typeof(GoodReceiveModel)) ? "&Edit" : "&View"; }
        }

        public bool DeleteEnabled
        {
            get { return AuthorizationRules.CanDeleteObject(typeof(GoodReceiveModel)); }
        }

        public bool PrintEnabled
        {
            // Asks the model whether the "Print" operation is allowed.
            get { return _goodReceiveModel.IsExecuteAllowed("Print"); }
        }
        #endregion

        #endregion

        #region Protected Methods

        protected override void BindToDomainModels()
        {
            if (_goodReceiveModel == null)
                return;

            // Only runs when a model exists; with no model, listConfig stays null.
            listConfig = BusinessListConfigReader.GetListConfiguration("GoodsReceiveList");
        }

        protected override void UnbindFromDomainModels()
        {
            if (_goodReceiveModel == null)
                return;

            // The model is disposed and cleared, so a second call returns at the null check.
            _goodReceiveModel.Dispose();
            _goodReceiveModel = null;
        }
        #endregion

        #region Events

        public event EventHandler<GlobalEventArgs> GoodReceiveDeleted;

        private void OnGoodReceiveDeleted(object sender, GlobalEventArgs e)
        {
            // The event is raised only when there are handlers.
            if (GoodReceiveDeleted != null)
                GoodReceiveDeleted(sender, e);
        }

        private void _goodreceiveListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // When Current is null, for example on an empty list, the previous selected id is
            // kept. The cast holds because the DataSource is a DataTable, whose rows are
            // DataRowViews.
            if (_goodreceiveListBindingSource.Current != null)
            {
                var rowView = (DataRowView)_goodreceiveListBindingSource.Current;
                var dataRow = rowView.Row;

                _selectedGoodReceiveId = DBValueToCLRConverter.ToInt(dataRow["GRCDocId"], 0);
                OnPropertyChanged("SelectedGoodReceiveId");
            }
        }

        private void HandleGoodReceiveAdded(object sender, GlobalEventArgs e)
        {
            int grcId = 0;
            // A non-numeric payload is ignored. Otherwise only that one document is fetched, using
            // the configured columns and no sort order.
            if (Int32.TryParse(e.EventData.ToString(), out grcId))
            {
                var criteria = new FilterCriteria("GRCDocId = " + grcId);
                DataSet grcDetailList = _goodReceiveModel.GetList(listConfig.Columns, criteria, null);
                // Merge matches rows on the GRCDocId primary key set in PrepareList. An id already
                // in the table updates its row, and a new id appends one.
                _goodReceiveList.Tables[0].Merge(grcDetailList.Tables[0]);
            }
        }

        private void HandleGoodReceiveUpdated(object sender, GlobalEventArgs e)
        {
            int grcId = 0;
            if (Int32.TryParse(e.EventData.ToString(), out grcId))
            {
                var criteria = new FilterCriteria("GRCDocId = " + grcId);
                DataSet grcDetailList = _goodReceiveModel.GetList(listConfig.Columns, criteria, null);
                // Same fetch-and-merge as for added documents. Through the primary key, the
                // updated row replaces the existing one instead of duplicating it.
                _goodReceiveList.Tables[0].Merge(grcDetailList.Tables[0]);
            }
        }

        private void HandleGoodReceiveDeleted(object sender, GlobalEventArgs e)
        {
            int grcId = 0;
            if (Int32.TryParse(e.EventData.ToString(), out grcId))
            {
                // Only the first matching row is removed. If no row matches, the table is left
                // unchanged.
                var rows = _goodReceiveList.Tables[0].Select("GRCDocId= " + grcId);
                if (rows.Length > 0)
                    _goodReceiveList.Tables[0].Rows.Remove(rows[0]);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A null criteria falls back to the configured criteria. Both paths use the configured
        /// column list and sort order.
        /// </summary>
        private void PrepareList(FilterCriteria criteria)
        {
            if (criteria == null)
            {
                criteria = listConfig.Criteria;
                _goodReceiveList = _goodReceiveModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);
            }
            else
                _goodReceiveList = _goodReceiveModel.GetList(listConfig.Columns, criteria, listConfig.SortOrder);

            foreach (DataColumn column in _goodReceiveList.Tables[0].Columns)
            {
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Caption, listConfig.GetCaption(column.ColumnName));
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Format, listConfig.GetFormat(column.ColumnName));

                if (listConfig.IsCheckboxFormat(column.ColumnName))
                    Utilities.AddColumnProperty(column, ExtendedColumnProperties.ForceBoolean, true);

                Utilities.AddColumnProperty(column, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(column.ColumnName));

                // The three amount columns are matched case-insensitively and are visible only
                // when the model's CanReadPrice is true.
                if (column.ColumnName.ToUpper() == "RECEIVEAMT" || column.ColumnName.ToUpper() == "DAMAGEAMT" ||
                    column.ColumnName.ToUpper() == "SHORTEXCESSAMT")
                    Utilities.AddColumnProperty(column, ExtendedColumnProperties.Visible, _goodReceiveModel.CanReadPrice);
            }

            // The table is marked read-only with filter style 'D'. The GRCDocId primary key is
            // what the merge in the event handlers relies on. Binding the new table replaces the
            // previous one in the shared binding source.
            Utilities.AddTableProperty(_goodReceiveList.Tables[0], ExtendedTableProperties.ReadOnly, true);
            Utilities.AddTableProperty(_goodReceiveList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');
            Utilities.SetPrimaryKey(_goodReceiveList.Tables[0], "GRCDocId");
            _goodreceiveListBindingSource.DataSource = _goodReceiveList.Tables[0];
        }

        private void HandleFilterCriteriaChanged(object sender, GlobalEventArgs e)
        {
            // The payload is cast directly to ListFilterInfo. Events for other lists are ignored.
            // After the rebuild, the resulting row count is written back onto that same shared
            // object.
            var listFilterInfo = (VeldeBex.Types.Lists.ListFilterInfo)e.EventData;
            if (listFilterInfo.ListShortCode == "GoodsReceiveList")
            {
                PrepareList(new FilterCriteria(listFilterInfo.FilterCriteria));
                listFilterInfo.RecordCount = _goodReceiveList.Tables[0].Rows.Count;
            }
        }

        /// <summary>
        /// Filled by BindToDomainModels. It supplies the columns, criteria, sort order and
        /// per-column captions, formats and widths used throughout the class.
        /// </summary>
        private VeldeBex.Types.Lists.ConfiguredList listConfig;
        private FilterCriteriaBuilderManagerPresenter _listFilterCriteriaBuilderManagerPresenter;
        #endregion
    }
}
