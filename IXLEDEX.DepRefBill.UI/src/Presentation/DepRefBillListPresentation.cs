/*
 * Backs a list screen of deposit and refund bills: it loads the rows, tracks the selected bill and
 * runs the add, edit, void, print and export commands on it. The constructor resolves the
 * back-office models, subscribes to broker topics, checks for report layouts and loads the list
 * configuration. The first read of List calls PrepareList, which fills a BindingSource; its
 * current-row changes keep the selected id and type up to date for the commands and button-state
 * properties. Broker handlers then merge, remove or reload rows in the table already loaded, so
 * they expect List or a filter change to have built it first.
 */
namespace IXLEDEX.DepRefBill.UI.Presentation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Data;
    using System.IO;
    using System.Windows.Forms;

    using Microsoft.Practices.Unity;
    using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
    using C1.Win.C1Input;

    using VeldeBex;
    using VeldeBex.Core;
    using VeldeBex.Lists.UI.WinForm.Presenter;
    using VeldeBex.Lists;
    using VeldeBex.Security;
    using VeldeBex.Security.Business;
    using VeldeBex.EventBroker;
    using VeldeBex.Types.Lists;
    using VeldeBex.Windows.Forms;
    using VeldeBex.Windows.Forms.Composite;
    using VeldeBex.Lists.UI.WinForm;
    using VeldeBex.Lists.Business;
    using VeldeBex.Reporting;

    using IXLEDEX.SharedUI.Presenter;
    using IXLEDEX.Report.UI;
    using IXLEDEX.SharedUI;
    using NPOS.Types.Terminal;
    using NPOS.Types.Reporting.POS;
    using NPOS.Types.DepRefBill;
    using IXLEDEX.DepRefBill.Business;

    using IRefundBillBase = NPOS.Types.DepRefBill.IRefundBillBase;
    using IRefundBillInfo = NPOS.Types.DepRefBill.IRefundBillInfo;
    using IRefundBillBackOffice = NPOS.Types.DepRefBill.IRefundBillBackOffice;
    using IRefundBillAllOperations = NPOS.Types.DepRefBill.IRefundBillAllOperations;

    using IDepositBillInfo = NPOS.Types.DepRefBill.IDepositBillInfo;
    using IDepositBillBase = NPOS.Types.DepRefBill.IDepositBillBase;
    using IDepositBillBackOffice = NPOS.Types.DepRefBill.IDepositBillBackOffice;
    using IDepositBillAllOperations = NPOS.Types.DepRefBill.IDepositBillAllOperations;

    using global::Common.Types.ReportLayout;

    using AppContext = VeldeBex.AppContext;
    using ReportType = IXLEDEX.Report.UI.ReportType;

    /// <summary>
    /// Presentation model for the "DepRefBillList" list; the view binds to List and calls the
    /// command methods below.
    /// </summary>
    public class DepRefBillListPresentation : PresentationModelBase
    {
        /// <summary>
        /// Resolved as IDepositBillBackOffice and used for nearly every operation here, including
        /// the refund create and edit checks, voiding, print counts and list loading.
        /// </summary>
        IDepRefBillBase _depBillModel;
        /// <summary>
        /// Refund model; in this class only VoidButtonEnabled reads it, for rows whose type is
        /// "Refund".
        /// </summary>
        IDepRefBillBase _refBillModel;
        /// <summary>
        /// Stays null until PrepareList runs; every handler and command that reads rows works on
        /// its first table.
        /// </summary>
        DataSet _depRefBillList;
        BindingSource _depRefListBindingSource;
        /// <summary>
        /// Copied from the current row's POSDepRefBillId by the CurrentChanged handler; it is 0
        /// when the column value is missing.
        /// </summary>
        int _selectedDepRefBillId;
        /// <summary>
        /// Copied from the current row's DepRefTypeDisplay; Edit, VoidBill and ViewReport compare
        /// it exactly to "Deposit", while the button properties compare it in upper case.
        /// </summary>
        string _selectedBillType;
        /// <summary>
        /// Filled by BindToDomainModels; it supplies the columns, default criteria, sort order and
        /// per-column captions, formats and widths.
        /// </summary>
        ConfiguredList listConfig = null;
        TerminalInfo _currentTerminal = null;
        /// <summary>
        /// These two flags are set once in the constructor, each true when its layout query returns
        /// at least one row.
        /// </summary>
        bool _HOAssignedDepositLayoutAvailable = false;
        bool _HOAssignedRefundLayoutAvailable = false;
        /// <summary>
        /// Filter presenter keyed to "DepRefBillList"; NewFilterCriteria docks its UI into a panel,
        /// and OnDispose disposes that UI and then the presenter.
        /// </summary>
        private FilterCriteriaBuilderManagerPresenter _listFilterCriteriaBuilderManagerPresenter;

        /// <summary>
        /// Registered with the broker as the publisher of the "VoidDepRefBill" topic, which
        /// HandleDepRefBillVoid also subscribes to.
        /// </summary>
        public event EventHandler<GlobalEventArgs> VoidDepRefBill;
        private void OnVoidDepRefBill(object sender, GlobalEventArgs e)
        {
            if (VoidDepRefBill != null) VoidDepRefBill(sender, e);
        }

        /// <summary>
        /// Both models are resolved before BindToDomainModels runs, because that method returns
        /// without loading listConfig when the deposit model is null.
        /// </summary>
        public DepRefBillListPresentation() : base()
        {
            _depBillModel = Unity.Instance.Resolve<IDepositBillBackOffice>();
            _refBillModel = Unity.Instance.Resolve<IRefundBillBackOffice>();

            DisplayName = "Deposit/ Adjustment/ Refund";

            // set up list widget
            _depRefListBindingSource = new BindingSource();
            // Keeps _selectedDepRefBillId and _selectedBillType in step with the grid's current
            // row.
            _depRefListBindingSource.CurrentChanged += new EventHandler(_depRefListBindingSource_CurrentChanged);

            // All four add and update topics share one handler, which reloads only the bill whose
            // id is carried in the event data.
            ApplicationEventBroker.Instance.RegisterSubscriber("DepositBillAdded", new EventHandler<GlobalEventArgs>(HandleDepRefBillListModification));
            ApplicationEventBroker.Instance.RegisterSubscriber("DepositBillUpdated", new EventHandler<GlobalEventArgs>(HandleDepRefBillListModification));
            ApplicationEventBroker.Instance.RegisterSubscriber("RefundBillAdded", new EventHandler<GlobalEventArgs>(HandleDepRefBillListModification));
            ApplicationEventBroker.Instance.RegisterSubscriber("RefundBillUpdated", new EventHandler<GlobalEventArgs>(HandleDepRefBillListModification));
            ApplicationEventBroker.Instance.RegisterSubscriber("VoidDepRefBill", new EventHandler<GlobalEventArgs>(HandleDepRefBillVoid));
            ApplicationEventBroker.Instance.RegisterPublisher("VoidDepRefBill", this, "VoidDepRefBill");

            ApplicationEventBroker.Instance.RegisterSubscriber("FilterCriteriaChanged", new EventHandler<GlobalEventArgs>(HandleFilterCriteriaChanged));
            _listFilterCriteriaBuilderManagerPresenter = new FilterCriteriaBuilderManagerPresenter("DepRefBillList");

            // Looked up by machine name; ViewReport reads its per-type printing mode.
            _currentTerminal = TerminalInfo.Get(System.Environment.MachineName);

            // Check if report layout is assigned in PMS or not
            IReportLayoutDataAccess layoutService = Unity.Instance.Resolve<IReportLayoutDataAccess>();

            // Each query asks for non-extinct layouts in one category; only the row count of the
            // first returned table is used.
            DataSet retDS_DepBill = layoutService.GetLayout(null, new FilterCriteria("UPPER(Category) = 'DepositBill' AND Extinct = 0"), null);

            DataSet retDS_RefBill = layoutService.GetLayout(null, new FilterCriteria("UPPER(Category) = 'RefundBill' AND Extinct = 0"), null);

            _HOAssignedDepositLayoutAvailable = retDS_DepBill.Tables[0].Rows.Count > 0;
            _HOAssignedRefundLayoutAvailable = retDS_RefBill.Tables[0].Rows.Count > 0;

            // Loads listConfig, which the List getter and PrepareList need.
            BindToDomainModels();
        }

        /// <summary>
        /// Undoes the constructor's subscriptions topic by topic. The freshly created delegates
        /// still match, because C# delegates compare equal when their target and method are the
        /// same.
        /// </summary>
        protected override void OnDispose()
        {
            _listFilterCriteriaBuilderManagerPresenter.UI.Dispose();
            _listFilterCriteriaBuilderManagerPresenter.Dispose();
            _depRefListBindingSource.CurrentChanged -= new EventHandler(_depRefListBindingSource_CurrentChanged);
            _depRefListBindingSource = null;

            ApplicationEventBroker.Instance.UnregisterSubscriber("DepositBillAdded", new EventHandler<GlobalEventArgs>(HandleDepRefBillListModification));
            ApplicationEventBroker.Instance.UnregisterSubscriber("DepositBillUpdated", new EventHandler<GlobalEventArgs>(HandleDepRefBillListModification));
            ApplicationEventBroker.Instance.UnregisterSubscriber("RefundBillAdded", new EventHandler<GlobalEventArgs>(HandleDepRefBillListModification));
            ApplicationEventBroker.Instance.UnregisterSubscriber("RefundBillUpdated", new EventHandler<GlobalEventArgs>(HandleDepRefBillListModification));
            ApplicationEventBroker.Instance.UnregisterSubscriber("VoidDepRefBill", new EventHandler<GlobalEventArgs>(HandleDepRefBillVoid));
            ApplicationEventBroker.Instance.UnregisterPublisher("VoidDepRefBill", this, "VoidDepRefBill");
            ApplicationEventBroker.Instance.UnregisterSubscriber("FilterCriteriaChanged", new EventHandler<GlobalEventArgs>(HandleFilterCriteriaChanged));
            // Disposes the deposit model and sets it to null.
            UnbindFromDomainModels();

            base.OnDispose();
        }

        /// <summary>
        /// Loads the data lazily. On the first read, while the data set is still null, it loads the
        /// rows with the configured default criteria and raises the data-binding notification.
        /// Later reads return the same BindingSource, whose DataSource PrepareList may replace when
        /// the filter changes.
        /// </summary>
        public BindingSource List
        {
            get
            {
                if (_depRefBillList == null)
                {
                    PrepareList(listConfig.Criteria);
                    OnDataBindingChanged();
                }
                return _depRefListBindingSource;
            }
        }

        public int SelectedDepRefBillId
        {
            get { return _selectedDepRefBillId; }
        }

        public string SelectedDepRefBillType
        {
            get { return _selectedBillType; }
        }

        /// <summary>
        /// Checks in order whether a deposit may be created (showing the model's message if not)
        /// and whether the session is active. Only when both pass does it open the deposit view in
        /// add mode with no criteria.
        /// </summary>
        public void AddDepositBill()
        {
            string message = string.Empty;
            if (!_depBillModel.CanCreateDepositBill(out message))
                WindowsHelper.ShowMessage(message, MessageBoxIcon.Stop);

            else if (!_depBillModel.IsSessionActive())
                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Generic_Invoice_SessionClosed")), MessageBoxIcon.Warning);
            else
            {
                UserAction action = new UserAction(UserActions.Add, null);
                ShowDepositRefundUI("D", action);
            }
        }

        /// <summary>
        /// Follows the same checks as AddDepositBill, asking the deposit model for refund
        /// permission, and opens the refund view with code "R".
        /// </summary>
        public void AddRefundBill()
        {
            string message = string.Empty;
            if (!_depBillModel.CanCreateRefundBill(out message))
                WindowsHelper.ShowMessage(message, MessageBoxIcon.Stop);

            else if (!_depBillModel.IsSessionActive())
                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Generic_Invoice_SessionClosed")), MessageBoxIcon.Warning);
            else
            {
                UserAction action = new UserAction(UserActions.Add, null);
                ShowDepositRefundUI("R", action);
            }

        }
        /// <summary>
        /// Opens the selected bill in edit mode. Without a current row it shows a message; an id of
        /// 0 or less returns silently.
        /// </summary>
        public void Edit()
        {
            if (_depRefListBindingSource.Current == null)
            {
                WindowsHelper.ShowMessage("No bill selected.", MessageBoxIcon.Hand);
                return;
            }

            if (_selectedDepRefBillId <= 0) return;

            // Any type other than exactly "Deposit" is treated as a refund ("R").
            string billType;
            if (this.SelectedDepRefBillType == "Deposit")
                billType = "D";
            else
                billType = "R";
            string message = string.Empty;
            if (billType == "D")
                if (!_depBillModel.CanEditDepositBill(out message))
                {
                    WindowsHelper.ShowMessage(message, MessageBoxIcon.Hand);
                    return;
                }
            if (billType == "R")
                if (!_depBillModel.CanEditRefundBill(out message))
                {
                    WindowsHelper.ShowMessage(message, MessageBoxIcon.Hand);
                    return;
                }

            // The id is quoted in the criteria text; for id 42 this gives "POSDepRefBillId =
            // '42'".
            FilterCriteria criteria = new FilterCriteria("POSDepRefBillId = '" + _selectedDepRefBillId + "'");
            UserAction action = new UserAction(UserActions.Edit, criteria);
            ShowDepositRefundUI(billType, action);
        }

        /// <summary>
        /// Accepts "D" or "R"; any other code shows nothing. A new view is resolved on each call,
        /// but it is added to the root window only when no view with that name exists yet, so an
        /// existing view is shown in its place.
        /// </summary>
        public void ShowDepositRefundUI(string billType, UserAction userAction)
        {
            ViewPart ui = null;
            if (billType == "D")
            {
                // The deposit view also receives the result of POSOrderInfo.Get(-1) as its
                // posOrder argument.
                ui = Unity.Instance.Resolve<DepositBillBackOfficeUI>("DepBillBackOfficeUI"
                    , new ParameterOverride("action", userAction)
                    , new ParameterOverride("posOrder", NPOS.Types.POSOrder.POSOrderInfo.Get(-1)));
                if (!RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ContainsView("DepositBillPOSUI"))
                    RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(ui, "DepositBillPOSUI");
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("DepositBillPOSUI");
            }
            if (billType == "R")
            {
                ui = Unity.Instance.Resolve<RefundBillBackOfficeUI>("RefundBillBackOfficeUI"
                    , new ParameterOverride("action", userAction)
                    );
                if (!RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ContainsView("RefundBillView"))
                    RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(ui, "RefundBillView");
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("RefundBillView");
            }
        }

        /// <summary>
        /// Voids the current bill. The steps run in this order: selection check, an optional reason
        /// dialog, a yes/no confirmation, the model's void permission check, a wallet-payment
        /// warning, the void itself, the broker event and a success message. Returning at any
        /// earlier step leaves the bill unchanged.
        /// </summary>
        public void VoidBill()
        {
            if (_depRefListBindingSource.Current == null)
            {
                WindowsHelper.ShowMessage("No bill selected.", MessageBoxIcon.Hand);
                return;
            }
            bool isReasonRequired = false;
            string voidReasonId = string.Empty;
            string remarks = string.Empty;
            // This code, not the display type, selects the category of reasons that
            // VoidBillReasonPresenter offers.
            string billType = SelectedDepRefBillType == "Deposit" ? "VOIDDEP" : "VOIDREF";


            // A policy setting for each bill type decides whether a reason must be chosen before
            // voiding.
            if (SelectedDepRefBillType == "Deposit")
                isReasonRequired = DBValueToCLRConverter.ToBoolean(PolicySettingReader.Read("VoidDepositBillReasonRequired"));
            else
                isReasonRequired = DBValueToCLRConverter.ToBoolean(PolicySettingReader.Read("VoidRefundBillReasonRequired"));

            if (isReasonRequired)
            {
                VoidBillReasonPresenter pres = new VoidBillReasonPresenter(billType);
                Form voidReasonForm = WindowsHelper.LoadControlInForm(pres.UI, "Select Reason", true);
                voidReasonForm.MaximizeBox = false;
                voidReasonForm.MinimizeBox = false;
                voidReasonForm.FormBorderStyle = FormBorderStyle.FixedSingle;
                DialogResult result = voidReasonForm.ShowDialog();
                // The reason and remarks are read from the presenter, so the form can be unloaded
                // and disposed before they are used.
                WindowsHelper.UnloadControlFromForm(voidReasonForm, pres.UI);
                voidReasonForm.Dispose();
                if (result == DialogResult.OK)
                {
                    voidReasonId = pres.SelectedReasonId;
                    remarks = pres.Remarks;
                }
                // Cancelling the reason dialog stops the void whenever a reason is required.
                if (result == DialogResult.Cancel)
                {
                    WindowsHelper.ShowMessage("Reason entry is mandatory to void a bill as per policy. Void operation was not performed.", MessageBoxIcon.Warning);
                    return;
                }

            }
            if (WindowsHelper.ShowMessage("Are you sure?", MessageBoxIcon.Question,
                MessageBoxButtons.YesNo) == DialogResult.No)
                return;

            // The id and bill number are read again from the current row; the id is the same
            // column the selection handler copies into _selectedDepRefBillId.
            DataRow row = ((DataRowView)_depRefListBindingSource.Current).Row;
            int billId = DBValueToCLRConverter.ToInt(row["POSDepRefBillId"], 0);
            string billNo = DBValueToCLRConverter.ToString(row["BillNo"], "");

            string message = string.Empty;
            if (!_depBillModel.canPerformVoid(billId, out message))
            {
                WindowsHelper.ShowMessage(message, MessageBoxIcon.Stop, MessageBoxButtons.OK);
                return;
            }

            // If the model reports a wallet payment for this bill under the fixed code, the user
            // must confirm, because the wallet refund is not reversed automatically.
            if (_depBillModel.IsWalletPaymentDone("00230", billId))
            {
                if (WindowsHelper.ShowMessage("Wallet refund will not be done automatically, for wallet refund you have to make contact with 'JIO MONEY team." + Environment.NewLine +
                    "Do you want to proceed?"
                    , MessageBoxIcon.Warning, MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;
                }
            }

            _depBillModel.VoidBill(billId, voidReasonId, remarks);

            // Publishes the bill id; HandleDepRefBillVoid uses it to remove the voided row from
            // the list.
            OnVoidDepRefBill(this, new GlobalEventArgs(_selectedDepRefBillId));

            WindowsHelper.ShowMessage(string.Format("Bill no. '{0}' has been made void successfully.", billNo), MessageBoxIcon.Information);
        }

        /// <summary>
        /// The terminal's printing mode "G" opens a preview; any other mode prints one copy
        /// directly. Either way the print count is raised by 1, so a preview also counts.
        /// </summary>
        public void ViewReport()
        {
            if (_depRefListBindingSource.Current == null)
            {
                WindowsHelper.ShowMessage("No bill selected.", MessageBoxIcon.Hand);
                return;
            }
            if (SelectedDepRefBillType == "Deposit")
            {
                int copies = 1;
                if (_currentTerminal.DepositBillReportSettings.PrintingMode == "G")
                    TerminalPrintManager.Preview(ReportType.DepositBill, SelectedDepRefBillId);
                else
                    TerminalPrintManager.Print(ReportType.DepositBill, SelectedDepRefBillId, true, copies);
                _depBillModel.IncrementPrintCount(SelectedDepRefBillId, copies);
            }

            else
            {
                int copies = 1;
                if (_currentTerminal.RefundBillReportSettings.PrintingMode == "G")
                    TerminalPrintManager.Preview(ReportType.RefundBill, SelectedDepRefBillId);
                else
                    TerminalPrintManager.Print(ReportType.RefundBill, SelectedDepRefBillId, true, copies);
                _depBillModel.IncrementPrintCount(SelectedDepRefBillId, copies);
            }
        }

        /// <summary>
        /// Loads the filter builder and docks its UI on the left of the given panel.
        /// </summary>
        public void NewFilterCriteria(Panel panel)
        {
            _listFilterCriteriaBuilderManagerPresenter.Load();
            _listFilterCriteriaBuilderManagerPresenter.UI.Dock = DockStyle.Left;
            panel.Controls.Add(_listFilterCriteriaBuilderManagerPresenter.UI);
        }

        /// <summary>
        /// Exports what is needed to design the selected bill's report. It resolves the report data
        /// service by name, fetches that bill's data and finds the layout file. It then copies the
        /// layout and writes the data set as XML with schema into a folder on the desktop.
        /// </summary>
        public void ExportReportDesignData()
        {

            string reportName = "";
            if (_selectedDepRefBillId <= 0)
            {
                WindowsHelper.ShowMessage("Please select a record to proceed.", MessageBoxIcon.Hand);
                return;
            }

            if (SelectedDepRefBillType == "Deposit")
            {
                reportName = "DepositBillReport";
            }
            else
            {
                reportName = "RefundBillReport";
            }
            // The service is resolved by name, "DepositBillReport" or "RefundBillReport", so each
            // bill type gets its own data provider.
            IReportDataService rds = Unity.Instance.Resolve<IReportDataService>(reportName);
            POSDepRefBillDocumentParamId documentParam = new POSDepRefBillDocumentParamId(_selectedDepRefBillId);
            DataSet ds = rds.GetReportData(documentParam);
            string reportPath;
            // Fetched again here rather than using _currentTerminal, so the export uses the
            // terminal's layout settings as they are at that moment.
            TerminalInfo terminal = TerminalInfo.Get(System.Environment.MachineName);
            if (SelectedDepRefBillType == "Deposit")
            {
                // With no assigned layout, the default .rpt under the system report path is used.
                // Otherwise the layout's name and report type are joined with no separator and
                // looked up under the layout path.
                if (terminal.DepositBillReportSettings.ReportLayout.HasValue == false)
                    reportPath = Path.Combine(AppContext.SystemReportPath, "DepositBillDefault.rpt");
                else
                {
                    reportPath = Path.Combine(AppContext.ReportLayoutPath,
                        terminal.DepositBillReportSettings.ReportLayout.LayoutName +
                        terminal.DepositBillReportSettings.ReportLayout.ReportType);
                }
            }
            else
            {
                if (terminal.RefundBillReportSettings.ReportLayout.HasValue == false)
                    reportPath = Path.Combine(AppContext.SystemReportPath, "RefundBillDefault.rpt");
                else
                {
                    reportPath = Path.Combine(AppContext.ReportLayoutPath,
                        terminal.RefundBillReportSettings.ReportLayout.LayoutName +
                        terminal.RefundBillReportSettings.ReportLayout.ReportType);
                }
            }

            string desktopFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            // For a deposit this gives "<Desktop>\DepositBillReportDesignData".
            var exportFolder = desktopFolder + "\\" + reportName + "DesignData";

            if (!Directory.Exists(exportFolder))
                Directory.CreateDirectory(exportFolder);

            if (SelectedDepRefBillType == "Deposit")
            {
                // Joining the name without extension and the extension rebuilds the original file
                // name, so the copy keeps the layout's file name; an existing copy is overwritten.
                var depRepPath = exportFolder + "\\" + Path.GetFileNameWithoutExtension(reportPath) +
                                    Path.GetExtension(reportPath);
                File.Copy(reportPath, depRepPath, true);
            }
            else
            {
                var refRepPath = exportFolder + "\\" + Path.GetFileNameWithoutExtension(reportPath) +
                                    Path.GetExtension(reportPath);
                File.Copy(reportPath, refRepPath, true);
            }

            // The XML is named after the data set and any earlier export of it is deleted first,
            // so only the current data is written.
            var xmlPath = Path.Combine(exportFolder, ds.DataSetName + ".xml");
            if (File.Exists(xmlPath))
                File.Delete(xmlPath);

            ds.WriteXml(xmlPath, XmlWriteMode.WriteSchema);

            WindowsHelper.ShowMessage("Data exported successfully to Desktop\\" + reportName + "DesignData folder.", MessageBoxIcon.Information);
        }

        /// <summary>
        /// The "&amp;" marks the button's keyboard mnemonic. With no selection or an unknown type
        /// the text is "&amp;View". Deposit and refund rows show "&amp;Edit" only when the user may
        /// edit that bill class.
        /// </summary>
        public string EditButtonText
        {
            get
            {
                if (string.IsNullOrEmpty(_selectedBillType))
                    return "&View";
                else if (_selectedBillType.ToUpper() == "DEPOSIT")
                    return AuthorizationRules.CanEditObject(typeof(DepositBillBackOffice)) ? "&Edit" : "&View";
                else if (_selectedBillType.ToUpper() == "REFUND")
                    return AuthorizationRules.CanEditObject(typeof(RefundBillBackOffice)) ? "&Edit" : "&View";
                else
                    return "&View";
            }
        }
        /// <summary>
        /// Enabled only when the user may create a deposit bill.
        /// </summary>
        public bool TakeDepositButtonEnabled
        {
            get
            {
                return AuthorizationRules.CanCreateObject(typeof(DepositBillBackOffice));
            }
        }

        /// <summary>
        /// Enabled only when the user may create a refund bill.
        /// </summary>
        public bool GiveRefundButtonEnabled
        {
            get
            {
                return AuthorizationRules.CanCreateObject(typeof(RefundBillBackOffice));
            }
        }

        /// <summary>
        /// With no selection this returns true, and VoidBill then reports that no bill is selected.
        /// Deposit and refund rows ask their own model about the "Void" operation, and any other
        /// type returns false.
        /// </summary>
        public bool VoidButtonEnabled
        {
            get
            {
                if (string.IsNullOrEmpty(_selectedBillType))
                    return true;
                else if (_selectedBillType.ToUpper() == "DEPOSIT")
                    return _depBillModel.CanExecuteOperation("Void");
                else if (_selectedBillType.ToUpper() == "REFUND")
                    return _refBillModel.CanExecuteOperation("Void");
                else
                    return false;
            }
        }

        /// <summary>
        /// Asks only the deposit model, whatever the selected bill type.
        /// </summary>
        public bool ReprintEnabled
        {
            get
            {
                return _depBillModel.CanExecuteOperation("Reprint");
            }
        }

        /// <summary>
        /// Loads the "DepRefBillList" configuration only while the deposit model exists.
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (_depBillModel == null) return;
            listConfig = BusinessListConfigReader.GetListConfiguration("DepRefBillList");
        }

        /// <summary>
        /// Does nothing once the model has been released.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            if (_depBillModel == null) return;

            _depBillModel.Dispose(); ;

            _depBillModel = null;
        }


        /// <summary>
        /// A null current row, for example in an empty list, leaves the previous selection and its
        /// property notifications unchanged.
        /// </summary>
        void _depRefListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (_depRefListBindingSource.Current != null)
            {
                DataRow row = ((DataRowView)_depRefListBindingSource.Current).Row;

                _selectedDepRefBillId = DBValueToCLRConverter.ToInt(row["POSDepRefBillId"], 0);
                _selectedBillType = DBValueToCLRConverter.ToString(row["DepRefTypeDisplay"], "");
                OnPropertyChanged("SelectedDepRefBillId");
                OnPropertyChanged("SelectedDepRefBillType");
            }
        }

        /// <summary>
        /// Event data that does not parse as an integer is ignored. Otherwise the single matching
        /// row is fetched with the list's columns and merged in. Because PrepareList set
        /// POSDepRefBillId as the primary key, the merge updates the row of an updated bill and
        /// appends the row of a new one.
        /// </summary>
        void HandleDepRefBillListModification(object sender, GlobalEventArgs e)
        {
            int depBillId = 0;
            if (int.TryParse(e.EventData.ToString(), out depBillId))
            {
                FilterCriteria fc = new FilterCriteria("POSDepRefBillId = " + depBillId);
                var rds = _depBillModel.GetList(listConfig.Columns, fc, null);
                _depRefBillList.Tables[0].Merge(rds.Tables[0]);
            }
        }

        /// <summary>
        /// Removes the first row matching the id; with the primary key there is at most one, and an
        /// id that is not in the list changes nothing.
        /// </summary>
        void HandleDepRefBillVoid(object sender, GlobalEventArgs e)
        {
            int depBillId = 0;
            if (int.TryParse(e.EventData.ToString(), out depBillId))
            {
                var rows = _depRefBillList.Tables[0].Select("POSDepRefBillId = " + depBillId);
                if (rows.Length > 0)
                    _depRefBillList.Tables[0].Rows.Remove(rows[0]);
            }
        }
        /// <summary>
        /// A null criteria falls back to the configured default criteria. Every loaded column then
        /// gets its caption, format, checkbox flag and width from the configuration.
        /// </summary>
        private void PrepareList(FilterCriteria criteria)
        {
            if (criteria == null)
            {
                criteria = listConfig.Criteria;
                _depRefBillList = _depBillModel.GetList(listConfig.Columns, listConfig.Criteria,
                                                         listConfig.SortOrder);
            }
            else
                _depRefBillList = _depBillModel.GetList(listConfig.Columns, criteria, listConfig.SortOrder);

            foreach (DataColumn c in _depRefBillList.Tables[0].Columns)
            {
                Utilities.AddColumnProperty(c, ExtendedColumnProperties.Caption,
                                            listConfig.GetCaption(c.ColumnName));
                Utilities.AddColumnProperty(c, ExtendedColumnProperties.Format,
                                            listConfig.GetFormat(c.ColumnName));
                if (listConfig.IsCheckboxFormat(c.ColumnName))
                    Utilities.AddColumnProperty(c, ExtendedColumnProperties.ForceBoolean, true);
                Utilities.AddColumnProperty(c, ExtendedColumnProperties.WidthInPercentage,
                                    listConfig.GetWidth(c.ColumnName));
            }
            // Sets the table-level filter style and, below, hides the id column and makes the
            // table read-only.
            Utilities.AddTableProperty(_depRefBillList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');

            Utilities.AddColumnProperty(_depRefBillList.Tables[0].Columns["POSDepRefBillId"], ExtendedColumnProperties.Visible, false);
            Utilities.AddTableProperty(_depRefBillList.Tables[0], ExtendedTableProperties.ReadOnly, true);
            // The primary key is what lets the modification handler's Merge replace existing rows
            // instead of duplicating them.
            Utilities.SetPrimaryKey(_depRefBillList.Tables[0], "POSDepRefBillId");

            // Rebinding replaces the grid's data with the new table, including on every filter
            // change.
            _depRefListBindingSource.DataSource = _depRefBillList.Tables[0];
        }

        /// <summary>
        /// Reacts only to filter events for this list's short code. It reloads the rows with the
        /// new criteria and writes the row count back into the event's info object.
        /// </summary>
        private void HandleFilterCriteriaChanged(object sender, GlobalEventArgs e)
        {
            ListFilterInfo info = (ListFilterInfo)e.EventData;
            if (info.ListShortCode == "DepRefBillList")
            {
                PrepareList(new FilterCriteria(info.FilterCriteria));
                info.RecordCount = _depRefBillList.Tables[0].Rows.Count;
            }
        }
    }
}
