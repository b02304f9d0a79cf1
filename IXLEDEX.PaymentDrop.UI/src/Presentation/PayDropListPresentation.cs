/*
 * Backs the back-office payment drop list screen: it loads list rows through the
 * IPaymentDropBackOffice service using the "PayDropList" configuration, decorates the columns for
 * the grid, and exposes them through a BindingSource filtered to the current POS session.
 * Application-broker events either reload the whole list with new filter criteria or merge one
 * refreshed row by id. The BindingSource's CurrentChanged handler tracks the selected drop and its
 * session, and that selection gates Edit, report preview and design-data export. The list config
 * is loaded in the constructor, and the DataSet is built lazily on the first read of List. Merges
 * and selection handling then depend on that DataSet.
 */
using System;
using NPOS.Types.PaymentDrop;
using IXLEDEX.PaymentDrop.UI.Presenter;
using VeldeBex.Core;
using NPOS.Types;
using VeldeBex.Security;
using IXLEDEX.PaymentDrop.Business;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using VeldeBex.Windows.Forms;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using DevExpress.XtraGrid.Views.Grid;
using VeldeBex.Lists.UI.WinForm.Presenter;
using VeldeBex.Types.Lists;
using VeldeBex.EventBroker;
using IXLEDEX.Report.UI;
using System.IO;
using VeldeBex.Reporting;
using Microsoft.Practices.Unity;
using NPOS.Types.Reporting.BackOffice;
using NPOS.Types.Terminal;
using IXLEDEX.POS.Terminal.Business;
using TerminalInfo = NPOS.Types.Terminal.TerminalInfo;

namespace IXLEDEX.PaymentDrop.UI.Presentation
{
    /// <summary>
    /// PayDropListPresentation class.
    /// </summary>
    public class PayDropListPresentation : PresentationModelBase
	{
		#region Member Variables
		
		/// <summary>
		/// Service used for list queries and the reprint rights check; UnbindFromDomainModels
		/// disposes it and sets it to null.
		/// </summary>
		private IPaymentDropBackOffice _PaymentDrop;
		private DataSet _PaymentDropList;
		private BindingSource _PaymentDropListBindingSource;
		/// <summary>
		/// Id of the selected drop, or 0 when nothing usable is selected; Edit and
		/// ShowPaymentDropReport return early on 0.
		/// </summary>
		private int _selectedPaymentDropId;
        private int _selectedPaymentDropSessionId;
        private ConfiguredList listConfig;
        private bool _hasReprintRights;
        private FilterCriteriaBuilderManagerPresenter _listFilterCriteriaBuilderManagerPresenter;
        /// <summary>
        /// POS session id last read from the "SessionInfo" setting; when that setting is absent it
        /// keeps its previous value (initially 0) except in Edit and ShowPaymentDropReport, which
        /// reset it to 0.
        /// </summary>
        private ICurrentTerminal _currentTerminal;
        private int _sessionId;
		#endregion


        #region Constructors
        /// <summary>
        /// PayDropListPresentation class constructor.
        /// </summary>
        public PayDropListPresentation()
        {
            // Resolved before BindToDomainModels runs, because that method returns without loading
            // the list config when the service is null.
            _PaymentDrop = VeldeBex.Unity.Instance.Resolve<IPaymentDropBackOffice>();
            DisplayName = "Payment Drop";
            _PaymentDropListBindingSource = new BindingSource();
            _PaymentDropListBindingSource.CurrentChanged += new EventHandler(_PaymentDropListBindingSource_CurrentChanged);
            VeldeBex.ApplicationEventBroker.Instance.RegisterSubscriber("ResetPaymentDropList", HandleResetPaymentDropList);
            VeldeBex.ApplicationEventBroker.Instance.RegisterSubscriber("FilterCriteriaChanged", HandleFilterCriteriaChanged);
            _listFilterCriteriaBuilderManagerPresenter = new FilterCriteriaBuilderManagerPresenter("PayDropList");
            // Reprint rights are read once here, so PrintEnabled and ShowPaymentDropReport do not
            // see later changes in rights.
            _hasReprintRights = _PaymentDrop.CanExecuteOperation("Reprint");

            BindToDomainModels();
			
		}
		
		#endregion
		

		#region Protected Methods

        /// <summary>
        /// Tears down in reverse of the constructor: filter UI, event handler and broker
        /// subscriptions go first, and the service is disposed last through UnbindFromDomainModels.
        /// </summary>
        protected override void OnDispose()
        {
            _listFilterCriteriaBuilderManagerPresenter.UI.Dispose();
            _listFilterCriteriaBuilderManagerPresenter.Dispose();
            _PaymentDropListBindingSource.CurrentChanged -= new EventHandler(_PaymentDropListBindingSource_CurrentChanged);
            _PaymentDropListBindingSource = null;
            VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("ResetPaymentDropList", HandleResetPaymentDropList);
            VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("FilterCriteriaChanged", HandleFilterCriteriaChanged);
            UnbindFromDomainModels();
            base.OnDispose();
        }
		protected override void BindToDomainModels()
		{
			if (_PaymentDrop == null)
                return;
            // "PayDropList" is the same short code given to the filter presenter and checked in
            // HandleFilterCriteriaChanged, so all three must change together.
            listConfig = VeldeBex.Lists.Business.BusinessListConfigReader.GetListConfiguration("PayDropList");
			
		}
		protected override void UnbindFromDomainModels()
		{
			if (_PaymentDrop == null)
                return;
            _PaymentDrop.Dispose();
            _PaymentDrop = null;
		}
	
		#endregion

        #region Private Methods
        /// <summary>
        /// Runs whenever the grid's current row moves. With a session setting, the session id
        /// starts as the current session. The id becomes 0 when no table row has POSSessionId equal
        /// to _sessionId. Otherwise both values come from the row, with 0 as the fallback for DB
        /// nulls. Without the setting, both are 0. Listeners are notified only when there is a
        /// current row.
        /// </summary>
        private void _PaymentDropListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (_PaymentDropListBindingSource.Current != null)
            {
                if (VeldeBex.AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
                {
                    _selectedPaymentDropSessionId = VeldeBex.AppContext.GetSetting<POSSessionInfo>("SessionInfo").POSSessionId;
                    // DataTable.Select scans the whole table, not the filtered view; e.g. with
                    // _sessionId 42 and no row of session 42 the selection is cleared.
                    if (_PaymentDropList.Tables[0].Select("POSSessionId = " + _sessionId).Length == 0)
                    {
                        _selectedPaymentDropId = 0;
                    }
                    else
                    {
                        DataRow view = ((DataRowView)_PaymentDropListBindingSource.Current).Row;
                        _selectedPaymentDropId = VeldeBex.DBValueToCLRConverter.ToInt(view["BelroZaDropId"], 0);
                        _selectedPaymentDropSessionId = VeldeBex.DBValueToCLRConverter.ToInt(view["POSSessionId"], 0);
                    }
                }
                else
                {
                    _selectedPaymentDropSessionId = 0;
                    _selectedPaymentDropId = 0;
                }
                OnPropertyChanged("SelectedPaymentDropId");
            }
        }

        /// <summary>
        /// Event data carries a drop id as text; a value that does not parse is ignored. The method
        /// refetches that single row and merges it into the existing table, which relies on List
        /// having been read so _PaymentDropList exists.
        /// </summary>
        private void HandleResetPaymentDropList(object sender, GlobalEventArgs e)
        {
            int PaymentDropId;
            if (int.TryParse(e.EventData.ToString(), out PaymentDropId))
            {
                FilterCriteria criteria = new FilterCriteria("BelroZaDropId = " + PaymentDropId);
                DataSet tempResults = _PaymentDrop.GetList(listConfig.Columns, criteria);
                // Thanks to the primary key set in PrepareList, a returned row with an existing id
                // replaces that row, and a new id is added.
                _PaymentDropList.Tables[0].Merge(tempResults.Tables[0]);
                if (VeldeBex.AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
                {
                    _sessionId = VeldeBex.AppContext.GetSetting<POSSessionInfo>("SessionInfo").POSSessionId;
                }
                // Reapplying the filter keeps the view on the current session; e.g. session 42
                // gives "POSSessionId = 42".
                _PaymentDropListBindingSource.Filter = "POSSessionId = " + _sessionId;
            }
        }
        /// <summary>
        /// Builds a fresh DataSet for the given criteria, falling back to listConfig.Criteria when
        /// criteria is null. It rebinds the BindingSource to it, which replaces any earlier table
        /// and its selection.
        /// </summary>
        private void PrepareList(FilterCriteria criteria)
        {
            if (criteria == null)
            {
                criteria = listConfig.Criteria;
                _PaymentDropList = _PaymentDrop.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);
            }
            else
                _PaymentDropList = _PaymentDrop.GetList(listConfig.Columns, criteria, listConfig.SortOrder);
            // Each column gets caption, format, width and visibility from the list config, and
            // ForceBoolean only when the config marks it as a checkbox column.
            foreach (DataColumn col in _PaymentDropList.Tables[0].Columns)
            {
                VeldeBex.Utilities.AddColumnProperty(col, VeldeBex.ExtendedColumnProperties.Caption, listConfig.GetCaption(col.ColumnName));
                VeldeBex.Utilities.AddColumnProperty(col, VeldeBex.ExtendedColumnProperties.Format, listConfig.GetFormat(col.ColumnName));
                if (listConfig.IsCheckboxFormat(col.ColumnName))
                    VeldeBex.Utilities.AddColumnProperty(col, VeldeBex.ExtendedColumnProperties.ForceBoolean, true);
                VeldeBex.Utilities.AddColumnProperty(col, VeldeBex.ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(col.ColumnName));
                VeldeBex.Utilities.AddColumnProperty(col, VeldeBex.ExtendedColumnProperties.Visible, listConfig.IsColumnVisible(col.ColumnName));
            }
            VeldeBex.Utilities.AddTableProperty(_PaymentDropList.Tables[0], VeldeBex.ExtendedTableProperties.FilterStyle, 'D');
            VeldeBex.Utilities.AddTableProperty(_PaymentDropList.Tables[0], VeldeBex.ExtendedTableProperties.ReadOnly, true);
            // The primary key on BelroZaDropId is what lets the later Merge calls replace rows by
            // id.
            VeldeBex.Utilities.SetPrimaryKey(_PaymentDropList.Tables[0], "BelroZaDropId");
            _PaymentDropListBindingSource.DataSource = _PaymentDropList.Tables[0];
            if (VeldeBex.AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
            {
                _sessionId = VeldeBex.AppContext.GetSetting<POSSessionInfo>("SessionInfo").POSSessionId;
            }
            // If no session setting exists, the filter uses whatever _sessionId already holds,
            // which is 0 before any session has been read.
            _PaymentDropListBindingSource.Filter = "POSSessionId = " + _sessionId;
        }
        /// <summary>
        /// Only events for "PayDropList" are handled, since other lists broadcast the same event
        /// name.
        /// </summary>
        private void HandleFilterCriteriaChanged(object sender, GlobalEventArgs e)
        {
            ListFilterInfo filterInfo = (ListFilterInfo)e.EventData;
            if (filterInfo.ListShortCode == "PayDropList")
            {
                PrepareList(new FilterCriteria(filterInfo.FilterCriteria));
                // RecordCount is the table's full row count, before the BindingSource's session
                // filter is applied.
                filterInfo.RecordCount = _PaymentDropList.Tables[0].Rows.Count;
            }
        }
		#endregion

        #region Public Methods

        public void Add()
        {
            IXLEDEX.PaymentDrop.UI.Presenter.PaymentDropPresenter _PaymentDropPresenter = new PaymentDropPresenter(CallerModuleType.BackOffice);
            // Returns without opening anything when CanOpenPaymentDrop reports false.
            if (!_PaymentDropPresenter.CanOpenPaymentDrop())
                return;

            _PaymentDropPresenter.AddNew();
            Form editForm = WindowsHelper.LoadControlInForm(_PaymentDropPresenter.UI, "Payment Drop",true);
            editForm.MaximizeBox = false;
            editForm.MinimizeBox = false;
            editForm.FormBorderStyle = FormBorderStyle.FixedSingle;
            // ShowDialog blocks until the user closes the form. The control is then unloaded
            // before the form is disposed.
            editForm.ShowDialog();
            WindowsHelper.UnloadControlFromForm(editForm, _PaymentDropPresenter.UI);
            editForm.Dispose();

            // The refetch uses the id selected in the list, not an id taken from the presenter.
            FilterCriteria criteria = new FilterCriteria("BelroZaDropId = " + _selectedPaymentDropId);
            DataSet tempResults = _PaymentDrop.GetList(listConfig.Columns, criteria);
            _PaymentDropList.Tables[0].Merge(tempResults.Tables[0]);
            _PaymentDropPresenter.Dispose();
            GC.Collect();
        }

        public void Edit()
        {
            // Editing is allowed only for a selected drop that belongs to the live session. E.g.
            // current session 42 and a row from session 41 gives the "session closed" warning.
            // With no session setting, _sessionId is 0 and only a selection session of 0 passes.
            if (_selectedPaymentDropId == 0)
                return;
            if (VeldeBex.AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
            {
                _sessionId = VeldeBex.AppContext.GetSetting<POSSessionInfo>("SessionInfo").POSSessionId;
            }
            else
                _sessionId = 0;
            if (_sessionId != _selectedPaymentDropSessionId)
            {
                WindowsHelper.ShowMessage("Last Session is already closed. Data cannot be modified.", MessageBoxIcon.Warning);
                return;
            }
            IXLEDEX.PaymentDrop.UI.Presenter.PaymentDropPresenter _PaymentDropPresenter = new PaymentDropPresenter(CallerModuleType.BackOffice);
            _PaymentDropPresenter.Edit(_selectedPaymentDropId);
            Form editForm = WindowsHelper.LoadControlInForm(_PaymentDropPresenter.UI, "Payment Drop", true);
            editForm.MaximizeBox = false;
            editForm.MinimizeBox = false;
            editForm.FormBorderStyle = FormBorderStyle.FixedSingle;
            editForm.ShowDialog();
            WindowsHelper.UnloadControlFromForm(editForm, _PaymentDropPresenter.UI);
            editForm.Dispose();
            // After the dialog closes, the edited row is reloaded by id and merged, so changes
            // show without a full reload.
            FilterCriteria criteria = new FilterCriteria("BelroZaDropId = " + _selectedPaymentDropId);
            DataSet tempResults = _PaymentDrop.GetList(listConfig.Columns, criteria);
            _PaymentDropList.Tables[0].Merge(tempResults.Tables[0]);
        }

        public void ShowPaymentDropReport()
        {
            // Uses the same session gate as Edit, then also requires reprint rights before
            // previewing the report for the selected drop.
            if (_selectedPaymentDropId == 0)
                return;
            if (VeldeBex.AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
            {
                _sessionId = VeldeBex.AppContext.GetSetting<POSSessionInfo>("SessionInfo").POSSessionId;
            }
            else
                _sessionId = 0;
            if (_sessionId != _selectedPaymentDropSessionId)
            {
                WindowsHelper.ShowMessage("Last Session is already closed. Operation cannot be done.", MessageBoxIcon.Warning);
                return;
            }
            else if (!_hasReprintRights)
            {
                 WindowsHelper.ShowMessage("You do not have enough rights to do the operation.", MessageBoxIcon.Error);
                return;
            }

            TerminalPrintManager.Preview(IXLEDEX.Report.UI.ReportType.BelroZaDrop, _selectedPaymentDropId);
           
        }

        /// <summary>
        /// Creates a new filter criteria panel with an empty filter
        /// </summary>
        /// <param name="panel">Panel in which the filter criteria panel should be created</param>
        public void NewFilterCriteria(Panel panel)
        {
            // The presenter's UI is created once in the constructor and added docked left. Calling
            // this again adds the same control to the given panel.
            _listFilterCriteriaBuilderManagerPresenter.Load();
            _listFilterCriteriaBuilderManagerPresenter.UI.Dock = DockStyle.Left;
            panel.Controls.Add(_listFilterCriteriaBuilderManagerPresenter.UI);
        }

        public void ExportReportDesignData()
        {
            // A non-positive id means nothing usable is selected, so a message is shown and
            // nothing is exported.
            if (_selectedPaymentDropId <= 0)
            {
                WindowsHelper.ShowMessage("Please select a record to proceed.", MessageBoxIcon.Error);
                return;
	        }
            string reportCode = "BelroZaDropReport";
            // The report code doubles as the named Unity registration for the data service and as
            // the prefix of the export folder name.
            IReportDataService reportDataService = VeldeBex.Unity.Instance.Resolve<IReportDataService>(reportCode);
            BelroZaDropDocumentParamId reportParam = new BelroZaDropDocumentParamId(_selectedPaymentDropId);
            DataSet reportData = reportDataService.GetReportData(reportParam);
            string reportLocation;
            TerminalInfo terminalInfo = TerminalInfo.Get(System.Environment.MachineName);
            // Without a configured layout for this machine's terminal, the system default
            // "PayDropDefault.rpt" is used. Otherwise the file name is LayoutName followed by
            // ReportType under the layout path.
            if (!terminalInfo.BelroZaDropReportSettings.ReportLayout.HasValue)
                reportLocation = Path.Combine(VeldeBex.AppContext.SystemReportPath, "PayDropDefault.rpt");
            else
                reportLocation = Path.Combine(VeldeBex.AppContext.ReportLayoutPath, terminalInfo.BelroZaDropReportSettings.ReportLayout.LayoutName + terminalInfo.BelroZaDropReportSettings.ReportLayout.ReportType);

            string Desktoppath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
            // The folder is Desktop\BelroZaDropReportDesignData, which is the path given in the
            // success message; changing reportCode changes both the folder and the service lookup.
            string poReportDesignPath = Desktoppath + @"\" + reportCode + "DesignData";
            if (!Directory.Exists(poReportDesignPath))
                Directory.CreateDirectory(poReportDesignPath);

            // The name without extension plus the extension gives the source file name, so the
            // layout keeps its name in the export folder. The overwrite flag replaces an earlier
            // copy.
            string destPath = poReportDesignPath + @"\" + Path.GetFileNameWithoutExtension(reportLocation) + Path.GetExtension(reportLocation);
            File.Copy(reportLocation, destPath, true);

            string path = Path.Combine(poReportDesignPath, reportData.DataSetName + ".xml");
            if (File.Exists(path))
                File.Delete(path);
            // WriteSchema stores the table schema with the data, so the XML can be read back with
            // its structure. The earlier delete makes sure no old file is left in place.
            reportData.WriteXml(path, XmlWriteMode.WriteSchema);
            WindowsHelper.ShowMessage(@"Data exported successfully to Desktop\BelroZaDropReportDesignData folder.", MessageBoxIcon.Information);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets data binding source to bind to a list control.
        /// </summary>
        public BindingSource List
        {
            // The first read builds the list and raises OnDataBindingChanged. Later reads return
            // the same BindingSource, whose DataSource PrepareList swaps when filters change.
            get
            {
                if (_PaymentDropList == null)
                {
                    PrepareList(listConfig.Criteria);
                    OnDataBindingChanged();
                }
                return _PaymentDropListBindingSource;
            }
        }
        public int SelectedPaymentDropId
        {
            get { return _selectedPaymentDropId; }
        }
        /// <summary>
        /// Returns the session id of the selected drop, the same value Edit compares with the
        /// current session.
        /// </summary>
        public int SelectedPayInPayOutSessionId
        {
            get { return _selectedPaymentDropSessionId; }
        }
        public bool AddEnabled
        {
            get { return AuthorizationRules.CanCreateObject(typeof(PaymentDropBackOffice)); }
        }

        public string EditButtonText
        {
            // When edit rights are missing the button reads "&View"; the ampersand sets the
            // Alt-key mnemonic.
            get { return AuthorizationRules.CanEditObject(typeof(PaymentDropBackOffice)) == true ? "&Edit" : "&View"; }
        }
        public bool PrintEnabled
        {
            get
            {
                return _hasReprintRights;
            }
        }
        #endregion
    }
}
