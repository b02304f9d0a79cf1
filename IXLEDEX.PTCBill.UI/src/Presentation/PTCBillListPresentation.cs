/*
 * Backs a screen that lists petty cash bills. Rows come from the bill model, shaped by a named
 * list configuration, and are exposed through a BindingSource that also tracks the PTCBillId of
 * the current row. Commands open the bill view to create or update a bill, void a bill, print or
 * preview it, and export its report layout and data to the desktop. The screen stays in step with
 * others through the application event broker: it subscribes to bill-added, bill-void and
 * filter-changed topics, publishes its own void topic, and undoes every registration in OnDispose.
 * The table is loaded on the first read of List, and the row handlers work on that loaded table.
 */
using System;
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
using VeldeBex.Types.Lists;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.CompositeUI;
using Common.Types.ReportLayout;
using Microsoft.Practices.Unity;
using NPOS.LicenseHelper;
using IXLEDEX.PTCBill.Business;
using IXLEDEX.Report.UI;
using NPOS.Types.PettyCash;
using NPOS.Types.Reporting.BackOffice;
using NPOS.Types.Terminal;

namespace IXLEDEX.PTCBill.UI.Presentation
{
    public class PTCBillListPresentation : PresentationModelBase
    {
        /// <summary>
        /// The constructor registers this event with the broker as publisher of the "PTCBillVoid"
        /// topic, which HandlePTCBillVoid also subscribes to. VoidPTCBill does not remove the row
        /// itself; the row is removed when that topic is delivered.
        /// </summary>
        public event EventHandler<GlobalEventArgs> PTCBillVoid;
        private void OnPTCBillVoid(object sender, GlobalEventArgs e)
        {
            // The delegate is null when nothing has subscribed, so raising it unguarded would
            // throw.
            if (PTCBillVoid != null)
                PTCBillVoid(sender, e);
        }

        #region Constructor
        /// <summary>
        /// CurrentChanged is wired before any data exists, so the first row bound later already
        /// updates the selected id. BindToDomainModels runs last and loads listConfig, which the
        /// List getter and the event handlers read.
        /// </summary>
        public PTCBillListPresentation(IPTCBillModel ptcBillModel)
        {
            _ptcBillModel = ptcBillModel;
            DisplayName = "Petty Cash Bills";
            _ptcBillListBindingSource = new BindingSource();
            _ptcBillListBindingSource.CurrentChanged += new EventHandler(_ptcBillListBindingSource_CurrentChanged);
            ApplicationEventBroker.Instance.RegisterSubscriber("PTCBillAdded", new EventHandler<GlobalEventArgs>(HandlePTCBillAdded));
            ApplicationEventBroker.Instance.RegisterSubscriber("PTCBillVoid", new EventHandler<GlobalEventArgs>(HandlePTCBillVoid));
            ApplicationEventBroker.Instance.RegisterPublisher("PTCBillVoid", this, "PTCBillVoid");
            ApplicationEventBroker.Instance.RegisterSubscriber("FilterCriteriaChanged", new EventHandler<GlobalEventArgs>(HandleFilterCriteriaChanged));
            _listFilterCriteriaBuilderManagerPresenter = new FilterCriteriaBuilderManagerPresenter("PTCBillList");
            _currentTerminal = TerminalInfo.Get(Environment.MachineName);
            // Check whether a petty cash report design is assigned to HO.
            IReportLayoutDataAccess reportLayoutDataAccess = Unity.Instance.Resolve<IReportLayoutDataAccess>();
            // The query counts layouts in the bill category that are not marked extinct, and the
            // count only sets a flag.
            DataSet layoutList = reportLayoutDataAccess.GetLayout(null, new FilterCriteria("UPPER(Category) = 'PTCBill' AND Extinct = 0"), null);
            _HOAssignedDepositLayoutAvailable = layoutList.Tables[0].Rows.Count > 0;
            BindToDomainModels();
        }
        #endregion Constructor

        /// <summary>
        /// UnbindFromDomainModels disposes the bill model here, so no command on this object should
        /// run after disposal.
        /// </summary>
        protected override void OnDispose()
        {
            _listFilterCriteriaBuilderManagerPresenter.UI.Dispose();
            _listFilterCriteriaBuilderManagerPresenter.Dispose();
            // A new delegate with the same target and method equals the one added in the
            // constructor, so this removes the original subscription.
            _ptcBillListBindingSource.CurrentChanged -= new EventHandler(_ptcBillListBindingSource_CurrentChanged);
            _ptcBillListBindingSource = null;
            ApplicationEventBroker.Instance.UnregisterSubscriber("PTCBillAdded", new EventHandler<GlobalEventArgs>(HandlePTCBillAdded));
            ApplicationEventBroker.Instance.UnregisterSubscriber("PTCBillVoid", new EventHandler<GlobalEventArgs>(HandlePTCBillVoid));
            ApplicationEventBroker.Instance.UnregisterSubscriber("FilterCriteriaChanged", new EventHandler<GlobalEventArgs>(HandleFilterCriteriaChanged));
            ApplicationEventBroker.Instance.UnregisterPublisher("PTCBillVoid", this, "PTCBillVoid");
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #region Public properties
        /// <summary>
        /// The first read loads the table with the configured criteria and raises
        /// OnDataBindingChanged. Later reads return the same BindingSource, and a filter change
        /// swaps its DataSource in place.
        /// </summary>
        public BindingSource List
        {
            get
            {
                if (_ptcBillList == null)
                {
                    PrepareList(listConfig.Criteria);
                    OnDataBindingChanged();
                }
                return _ptcBillListBindingSource;
            }
        }

        /// <summary>
        /// Stays 0 until a row becomes current, and keeps its last value when Current turns null.
        /// </summary>
        public int SelectedPTCBillId
        {
            get { return _selectedPTCBillId; }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Two gates run in order: the model's create permission with its own message, then an
        /// active session. A "PTCBillView" already in the root region is shown as it is, so the
        /// newly resolved view is then left unused.
        /// </summary>
        public void Add()
        {
            string msg = string.Empty;

            if (_ptcBillModel.CanCreatePTCBill(out msg) == false)
            {
                WindowsHelper.ShowMessage(msg, MessageBoxIcon.Error);
                return;
            }

            if (_ptcBillModel.IsSessionActive() == false)
            {
                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Generic_Invoice_SessionClosed")), MessageBoxIcon.Warning);
                return;
            }

            UserAction action = new UserAction(UserActions.CreateObject, null);

            ViewPart ptcBillUI = Unity.Instance.Resolve<PTCBillUI>(new ParameterOverride("action", action));
            if (!RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ContainsView("PTCBillView"))
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(ptcBillUI, "PTCBillView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("PTCBillView");
        }

        /// <summary>
        /// The key comes from the cached _selectedPTCBillId rather than the row, so id 42 yields
        /// the criteria "PTCBillId= 42".
        /// </summary>
        public void Edit()
        {
            if (_ptcBillListBindingSource.Current == null)
            {
                WindowsHelper.ShowMessage("No petty cash bill found for modification.", MessageBoxIcon.Error);
                return;
            }

            FilterCriteria principalKey = new FilterCriteria("PTCBillId= " + _selectedPTCBillId);

            UserAction action = new UserAction(UserActions.UpdateObject, principalKey);
            ViewPart ptcBillUI = Unity.Instance.Resolve<PTCBillUI>(new ParameterOverride("action", action));
            if (!RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ContainsView("PTCBillView"))
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(ptcBillUI, "PTCBillView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("PTCBillView");
        }

        /// <summary>
        /// Order matters: the bill is voided in the model first, then the event is raised to update
        /// listeners, then the user is told. A null PTCBillId converts to 0.
        /// </summary>
        public void VoidPTCBill()
        {
            if (_ptcBillListBindingSource.Current == null)
            {
                WindowsHelper.ShowMessage("Please select a petty cash bill to make it void. Cannot proceed.", MessageBoxIcon.Error);
                return;
            }

            if (WindowsHelper.ShowMessage("Do you really want to void the selected bill?", MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.No)
                return;

            DataRow dr = ((DataRowView)_ptcBillListBindingSource.Current).Row;
            int idPTCBill = DBValueToCLRConverter.ToInt(dr["PTCBillId"], 0);

            _ptcBillModel.VoidBill(idPTCBill);
            OnPTCBillVoid(this, new GlobalEventArgs(idPTCBill));
            WindowsHelper.ShowMessage("Selected bill is made void successfully.", MessageBoxIcon.Information);
        }

        /// <summary>
        /// Printing mode "G" opens a preview; any other mode prints one copy directly. The print
        /// count goes up by 1 on either path.
        /// </summary>
        public void ViewReport()
        {
            if (_ptcBillList.Tables[0].Rows.Count == 0)
            {
                WindowsHelper.ShowMessage("No Petty Cash bill selected.", MessageBoxIcon.Error);
                return;
            }
            if (_currentTerminal.PTCBillReportSettings.PrintingMode == "G")
                TerminalPrintManager.Preview(ReportType.PettyCashBill, SelectedPTCBillId);
            else
                TerminalPrintManager.Print(ReportType.PettyCashBill, SelectedPTCBillId, true, 1);
            _ptcBillModel.IncrementPrintCount(SelectedPTCBillId, 1);
        }
        /// <summary>
        /// The presenter's UI is added to the caller's panel but disposed in OnDispose, not by the
        /// panel.
        /// </summary>
        public void NewFilterCriteria(Panel panel)
        {
            _listFilterCriteriaBuilderManagerPresenter.Load();
            _listFilterCriteriaBuilderManagerPresenter.UI.Dock = DockStyle.Left;
            panel.Controls.Add(_listFilterCriteriaBuilderManagerPresenter.UI);
        }

        /// <summary>
        /// Reads the terminal settings afresh rather than using _currentTerminal. The terminal's
        /// layout file is used if one is assigned, otherwise the default layout from the system
        /// report path. The export goes to a "PTCBillReportDesignData" folder on the desktop and
        /// holds a copy of that layout and the report DataSet written as XML with its schema.
        /// </summary>
        public void ExportReportDesignData()
        {
            if (_selectedPTCBillId <= 0)
            {
                WindowsHelper.ShowMessage("Please select a record to proceed.", MessageBoxIcon.Error);
                return;
            }
            string reportShortCode = "PTCBillReport";
            IReportDataService service = Unity.Instance.Resolve<IReportDataService>(reportShortCode);
            PTCBillDocumentParamId param = new PTCBillDocumentParamId(_selectedPTCBillId);
            DataSet reportData = service.GetReportData(param);
            string reportLayoutPath;
            TerminalInfo terminal = TerminalInfo.Get(Environment.MachineName);

            if (!terminal.PTCBillReportSettings.ReportLayout.HasValue)
                reportLayoutPath = Path.Combine(AppContext.SystemReportPath, "PettyCashBillDefault.rpt");
            else
                reportLayoutPath = Path.Combine(AppContext.ReportLayoutPath, terminal.PTCBillReportSettings.ReportLayout.LayoutName + terminal.PTCBillReportSettings.ReportLayout.ReportType);

            string desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            string outputFilePath = desktopPath + "\\" + reportShortCode + "DesignData";
            if (!Directory.Exists(outputFilePath))
                Directory.CreateDirectory(outputFilePath);
            // Joining the name without its extension to the extension gives back the layout's file
            // name.
            string fileName = outputFilePath + "\\" + Path.GetFileNameWithoutExtension(reportLayoutPath) + Path.GetExtension(reportLayoutPath);
            // The last argument allows an earlier export of the same layout to be overwritten.
            File.Copy(reportLayoutPath, fileName, true);
            string xmlFilePath = Path.Combine(outputFilePath, reportData.DataSetName + ".xml");
            // An existing XML file of the same name is removed first so the new data replaces it
            // whole.
            if (File.Exists(xmlFilePath))
                File.Delete(xmlFilePath);
            reportData.WriteXml(xmlFilePath, XmlWriteMode.WriteSchema);
            WindowsHelper.ShowMessage("Data exported successfully to Desktop\\PTCBillReportDesignData folder.", MessageBoxIcon.Information);
        }

        #endregion Public methods

        #region Public properties for command states
        /// <summary>
        /// Always false, so the list stays read-only in the grid.
        /// </summary>
        public bool PTCBillListEditingAllowed
        {
            get { return false; }
        }

        public bool AddEnabled
        {
            get { return AuthorizationRules.CanCreateObject(typeof(PTCBillModel)); }
        }

        /// <summary>
        /// The ampersand marks the access-key letter. Users without edit rights see "View" but run
        /// the same Edit command.
        /// </summary>
        public string EditButtonText
        {
            get { return AuthorizationRules.CanEditObject(typeof(PTCBillModel)) ? "&Edit" : "&View"; }
        }

        public bool VoidEnabled
        {
            get { return _ptcBillModel.CanExecuteOperation("Void"); }
        }

        public bool ReprintEnabled
        {
            get { return _ptcBillModel.CanExecuteOperation("Reprint"); }
        }

        #endregion

        #region Protected and private members
        /// <summary>
        /// A null model leaves listConfig unset.
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (_ptcBillModel == null)
                return;
            listConfig = BusinessListConfigReader.GetListConfiguration("PTCBillList");
        }
        /// <summary>
        /// Disposes and clears the model, so a second call returns at once.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            if (_ptcBillModel == null)
                return;
            _ptcBillModel.Dispose();
            _ptcBillModel = null;
        }
        #endregion Protected and private members

        #region Events

        /// <summary>
        /// No id is taken when Current is null. A null PTCBillId becomes 0, which
        /// ExportReportDesignData treats as no selection.
        /// </summary>
        private void _ptcBillListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (_ptcBillListBindingSource.Current != null)
            {
                DataRow dr = ((DataRowView)_ptcBillListBindingSource.Current).Row;
                _selectedPTCBillId = DBValueToCLRConverter.ToInt(dr["PTCBillId"], 0);
                OnPropertyChanged("SelectedPTCBillId");
            }
        }

        /// <summary>
        /// Event data is parsed from its string form, and anything non-numeric is ignored. The
        /// single fetched row is merged into the list table. Because PrepareList sets PTCBillId as
        /// primary key, a row already present is updated rather than duplicated.
        /// </summary>
        private void HandlePTCBillAdded(object sender, GlobalEventArgs e)
        {
            int ptcBillId;

            if (int.TryParse(e.EventData.ToString(), out ptcBillId))
            {
                FilterCriteria filter = new FilterCriteria("PTCBillId = " + ptcBillId);
                DataSet newPTCBillDs = _ptcBillModel.GetList(listConfig.Columns, filter, null);
                _ptcBillList.Tables[0].Merge(newPTCBillDs.Tables[0]);
            }
        }

        /// <summary>
        /// With PTCBillId as primary key, Select finds at most one row. An id that is not listed
        /// leaves the table unchanged.
        /// </summary>
        private void HandlePTCBillVoid(object sender, GlobalEventArgs e)
        {
            int ptcBillId;

            if (int.TryParse(e.EventData.ToString(), out ptcBillId))
            {
                DataRow[] dr = _ptcBillList.Tables[0].Select("PTCBillId = " + ptcBillId);
                if (dr.Length > 0)
                    _ptcBillList.Tables[0].Rows.Remove(dr[0]);
            }
        }
        #endregion Events
        #region Private
        /// <summary>
        /// A null criteria falls back to the configured criteria. Each reload builds a new DataSet
        /// and tags every column with caption, format, width, visibility and, for checkbox columns,
        /// a forced boolean display. It then sets the primary key the merge and select handlers
        /// depend on, and points the BindingSource at the new table.
        /// </summary>
        private void PrepareList(FilterCriteria criteria)
        {
            if (criteria == null)
            {
                criteria = listConfig.Criteria;
                _ptcBillList = _ptcBillModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);
            }
            else
                _ptcBillList = _ptcBillModel.GetList(listConfig.Columns, criteria, listConfig.SortOrder);
            foreach (DataColumn column in _ptcBillList.Tables[0].Columns)
            {
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Caption, listConfig.GetCaption(column.ColumnName));
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Format, listConfig.GetFormat(column.ColumnName));
                if (listConfig.IsCheckboxFormat(column.ColumnName))
                    Utilities.AddColumnProperty(column, ExtendedColumnProperties.ForceBoolean, true);
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(column.ColumnName));
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Visible, listConfig.IsColumnVisible(column.ColumnName));
            }
            Utilities.AddTableProperty(_ptcBillList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');
            Utilities.SetPrimaryKey(_ptcBillList.Tables[0], "PTCBillId");
            _ptcBillListBindingSource.DataSource = _ptcBillList.Tables[0];
        }

        /// <summary>
        /// The topic is shared by all lists, so only events for "PTCBillList" reload this one.
        /// After the reload, the row count is written back onto the event data object.
        /// </summary>
        private void HandleFilterCriteriaChanged(object sender, GlobalEventArgs e)
        {
            ListFilterInfo filterInfo = (ListFilterInfo)e.EventData;
            if (filterInfo.ListShortCode == "PTCBillList")
            {
                PrepareList(new FilterCriteria(filterInfo.FilterCriteria));
                filterInfo.RecordCount = _ptcBillList.Tables[0].Rows.Count;
            }
        }
        #endregion Private
        #region Data members
        /// <summary>
        /// Set in the constructor, then disposed and cleared by UnbindFromDomainModels.
        /// </summary>
        private NPOS.Types.PettyCash.IPTCBillModel _ptcBillModel;
        /// <summary>
        /// Null until List is first read, then replaced on every filter change.
        /// </summary>
        private DataSet _ptcBillList;
        private BindingSource _ptcBillListBindingSource;
        private FilterCriteriaBuilderManagerPresenter _listFilterCriteriaBuilderManagerPresenter;
        private int _selectedPTCBillId;
        /// <summary>
        /// Named list configuration giving columns, criteria, sort order and display settings,
        /// loaded by BindToDomainModels.
        /// </summary>
        private ConfiguredList listConfig;

        /// <summary>
        /// Captured once for this machine at construction, and read by ViewReport for its printing
        /// mode.
        /// </summary>
        private TerminalInfo _currentTerminal;
        /// <summary>
        /// True when the layout query in the constructor returned at least one row.
        /// </summary>
        private bool _HOAssignedDepositLayoutAvailable;
        private bool _HOAssignedRefundLayoutAvailable;

        #endregion Data members
    }
}
