namespace IXLEDEX.Terminal.UI
{
    public partial class TerminalUI
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///  Constructor
        /// </summary>
        /// <param name="pmodel"></param>
        /// <param name="action"></param>
        public TerminalUI(IXLEDEX.Terminal.UI.Presentation.TerminalPresentation pmodel, VeldeBex.Core.UserAction action,bool isBackoffice)
        {
            InitializeComponent();

            _pmodel = pmodel;
            _action = action;

            this.BindToPresentationModel();
            this.PopulatePlutusCombo();
            this.PopulateCRMlist();
        }

        /// <summary>
        /// MIM Interface
        /// </summary>
        private void BindToPresentationModel()
        {
            if (_pmodel == null) return;

            this.Name = _pmodel.DisplayName;

            //attach event to monitor data binding changes
            this._pmodel.DataBindingChanged += new System.EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        /// <summary>
        /// MIM Interface
        /// </summary>
        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;

            //Dettach event to monitor data binding changes
            this._pmodel.DataBindingChanged -= new System.EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

            //Clear data binding
            VeldeBex.Windows.Forms.WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose(); _pmodel = null;
        }

        /// <summary>
        /// Set data binding
        /// </summary>
        private void SetDataBinding()
        {
            VeldeBex.Windows.Forms.WindowsHelper.ClearDataBinding(this);

            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtID, this._pmodel, "Text", "Id");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtName, this._pmodel, "Text", "Name");
             VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtName, this._pmodel, "Enabled", "TerminalNameEnabled");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtInitial, this._pmodel, "Text", "Initial");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtStockPointName, this._pmodel, "Text", "OutStockPoint.StockPointName");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtPOSDocSchemeName, this._pmodel, "Text", "POSDocScheme.SchemeName");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtGVDocScheme, this._pmodel, "Text", "GVDocScheme.SchemeName");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtDeliverySlipDocScheme, this._pmodel, "Text", "DeliverySlipDocScheme.SchemeName");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtDepositeBillDocScheme, this._pmodel, "Text", "DepositBillDocScheme.SchemeName");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtRefundBillDocScheme, this._pmodel, "Text", "RefundBillDocScheme.SchemeName");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtPettyCashDocScheme, this._pmodel, "Text", "PTCBillDocScheme.SchemeName");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtPOSOrderDocScheme, this._pmodel, "Text", "POSOrderDocScheme.SchemeName");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtPayInPayOutDocScheme, this._pmodel, "Text", "BelroZaInOutDocScheme.SchemeName");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtPaymentDropDocScheme, this._pmodel, "Text", "PaymentDropDocScheme.SchemeName");
            
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.radTerminalActive, this._pmodel, "Checked", "TerminalAccessAllowedChecked", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.radTerminalBlocked, this._pmodel, "Checked", "TerminalAccessBlockedChecked", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.radPOSGraphicsMode, this._pmodel, "Checked", "GraphicsChecked", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.radPOSTextMode, this._pmodel, "Checked", "TextChecked", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.radPOSOrientationPortrait, this._pmodel, "Checked", "PortraitChecked", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.radPOSOrientationLandscape, this._pmodel, "Checked", "LandscapeChecked", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.radPOSOrientationPortrait, this._pmodel, "Enabled", "GraphicsChecked", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.radPOSOrientationLandscape, this._pmodel, "Enabled", "GraphicsChecked", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.pnlPrintingMode, this._pmodel, "Enabled", "PrintModeSelectionEnabled", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.radPOSGraphicsMode, this._pmodel, "Enabled", "PrintModeSelectionEnabled", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.radPOSTextMode, this._pmodel, "Enabled", "PrintModeSelectionEnabled", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

            //Report Settings 
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtPOSPrinter, this._pmodel, "Text", "TerminalReportSettings.PrinterName");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtPOSPaperSize, this._pmodel, "Text", "TerminalReportSettings.PaperSize");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtPOSReportLayoutName, this._pmodel, "Text", "TerminalReportSettings.ReportLayout.LayoutName");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtPOSPrintingVersion, this._pmodel, "Text", "TerminalReportSettings.ReportLayout.PrintingVersion");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtPageBreakAt, this._pmodel, "Text", "TerminalReportSettings.ReportLayout.TextReportPagebreakAt");

            this.lstReportCategory.DataSource = this._pmodel.ReportCategoryList;
            this.lstReportCategory.DisplayMember = "CategoryDisplay";

            // plutus Control
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.chkPlutusIntegratedYes, this._pmodel, "Checked", "PlutusIntegratedYesChecked", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.cmbPlutusVersion, this._pmodel, "EditValue", "PlutusVersion", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.cmbPlutusVersion, this._pmodel, "Enabled", "PlutusVersionEnabled");
            // CRM Control
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.chkIsCRM, this._pmodel, "Checked", "CRMIntegratedYesChecked", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.cmbCRMList, this._pmodel, "EditValue", "CRMShortCode", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.cmbCRMList, this._pmodel, "Enabled", "CRMEnabled");
            
            this.cmbPOSMode.DataSource = this._pmodel.POSModes;
            this.cmbPOSMode.DisplayMember = "modeDisplay";
            this.cmbPOSMode.ValueMember = "mode";
            this.cmbPOSMode.DataBindings.Add("SelectedValue", this._pmodel, "POSMode");

            this.cmbVFDSettings.DataSource = this._pmodel.VFDSettings;
            this.cmbVFDSettings.DisplayMember = "VFDName";
            this.cmbVFDSettings.ValueMember = "VFDMasterId";
            this.cmbVFDSettings.DataBindings.Add("SelectedValue", this._pmodel, "VFDMasterId");

            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.chkIsWeighingMechineIntegrated, this._pmodel, "Checked", "WeighingMachineYesChecked", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtSeparator, this._pmodel, "Text", "BarcodeSeparator");
            
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtSeparator, this._pmodel, "Enabled" ,"BarcodeSeparatorEnabled");

            //Enable/disable save button
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.btnOK, this._pmodel, "Enabled", "SaveEnabled");

            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.radDocSchemeYes, this._pmodel, "Checked", "PopupDocSchemeYesChecked", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.radDocSchemeNo, this._pmodel, "Checked", "PopupDocSchemeNoChecked", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.radRptTemplateYes, this._pmodel, "Checked", "PopupRptTemplateYesChecked", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.radRptTemplateNo, this._pmodel, "Checked", "PopupRptTemplateNoChecked", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.radPOSOrderDocSchemeYes, this._pmodel, "Checked", "PopupPOSOrderDocSchemeYesChecked", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.radPOSOrderDocSchemeNo, this._pmodel, "Checked", "PopupPOSOrderDocSchemeNoChecked", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.radPOSOrderRptYes, this._pmodel, "Checked", "PopupPOSOrderRptTemplateYesChecked", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.radPOSOrderRptNo, this._pmodel, "Checked", "PopupPOSOrderRptTemplateNoChecked", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.chkPrintClosingPoints, this._pmodel, "Checked", "PrintLPPointsClosingBalanceInBill", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.chkPrintClosingPoints, this._pmodel, "Visible", "PrintClosingBalanceVisible", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            //Cash Drawer Control 
            this.cmbCashDrawerList.DataSource = _pmodel.CashDrawers;

            this.cmbCashDrawerList.DisplayMember = "CashDrawerName";
            this.cmbCashDrawerList.ValueMember = "CashDrawerName";
            this.cmbCashDrawerList.DataBindings.Add("SelectedValue", this._pmodel, "CashDrawerIntegration");

            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.c1DockingTabPage1, this._pmodel, "TabVisible", "IsBackoffice");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.c1DockingTabPage3, this._pmodel, "TabVisible", "IsBackoffice");

            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.btnPOSReportLayoutLookup, this._pmodel, "Enabled", "IsBackoffice");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.chkPrintClosingPoints, this._pmodel, "Enabled", "IsBackoffice");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.txtPageBreakAt, this._pmodel, "Enabled", "IsBackoffice");
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(this.btnPOSReportLayoutRemove, this._pmodel, "Enabled", "IsBackoffice");

            this.DataBindings.Add("DisplayName", this._pmodel, "DisplayName", true);
        }

        private void PopulatePlutusCombo()
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            dt.Columns.Add("Code");
            dt.Columns.Add("Version");
            System.Data.DataRow dr = dt.NewRow();
            
            dr["Code"] = "1.3.7"; dr["Version"] = "1.3.7"; dt.Rows.Add(dr);
            
            System.Windows.Forms.BindingSource bs = new System.Windows.Forms.BindingSource();
            bs.DataSource = dt;
            this.cmbPlutusVersion.Properties.DataSource = bs;
            this.cmbPlutusVersion.Properties.ValueMember = "Code";
            this.cmbPlutusVersion.Properties.DisplayMember = "Version";

            this.cmbPlutusVersion.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Code"));
            this.cmbPlutusVersion.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Version"));

            this.cmbPlutusVersion.Properties.Columns["Code"].Visible = false;
        }
        
        private void PopulateCRMlist()
        {

            //For Terminal Window
            System.Windows.Forms.BindingSource bs = new System.Windows.Forms.BindingSource();
            bs.DataSource = this._pmodel.GetCRMList(); ;
            this.cmbCRMList.Properties.DataSource = bs;
            this.cmbCRMList.Properties.ValueMember = "ShortCode";
            this.cmbCRMList.Properties.DisplayMember = "SoftwareName";

            this.cmbCRMList.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ShortCode"));
            this.cmbCRMList.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("SoftwareName"));
            this.cmbCRMList.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("CompanyName"));
            this.cmbCRMList.Properties.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("SoftwareVersion"));


            this.cmbCRMList.Properties.Columns["ShortCode"].Visible = false;
            
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnOK = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.txtGVDocScheme = new System.Windows.Forms.TextBox();
            this.txtPOSDocSchemeName = new System.Windows.Forms.TextBox();
            this.txtStockPointName = new System.Windows.Forms.TextBox();
            this.txtID = new System.Windows.Forms.TextBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.txtInitial = new System.Windows.Forms.TextBox();
            this.txtRefundBillDocScheme = new System.Windows.Forms.TextBox();
            this.txtDepositeBillDocScheme = new System.Windows.Forms.TextBox();
            this.txtPettyCashDocScheme = new System.Windows.Forms.TextBox();
            this.c1DockingTab1 = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPage1 = new C1.Win.C1Command.C1DockingTabPage();
            this.btnRemovePaymentDrop = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.label35 = new System.Windows.Forms.Label();
            this.btnPaymentDrop = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.txtPaymentDropDocScheme = new System.Windows.Forms.TextBox();
            this.btnRemovePayInOut = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.label34 = new System.Windows.Forms.Label();
            this.btnPayInOut = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.txtPayInPayOutDocScheme = new System.Windows.Forms.TextBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radPOSOrderRptNo = new System.Windows.Forms.RadioButton();
            this.radPOSOrderRptYes = new System.Windows.Forms.RadioButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.radPOSOrderDocSchemeNo = new System.Windows.Forms.RadioButton();
            this.radPOSOrderDocSchemeYes = new System.Windows.Forms.RadioButton();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.btnRemovePOSOrder = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.label31 = new System.Windows.Forms.Label();
            this.btnPOSOrder = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.txtPOSOrderDocScheme = new System.Windows.Forms.TextBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.pnlRptTemplate = new System.Windows.Forms.Panel();
            this.radRptTemplateNo = new System.Windows.Forms.RadioButton();
            this.radRptTemplateYes = new System.Windows.Forms.RadioButton();
            this.pnlDocNumber = new System.Windows.Forms.Panel();
            this.radDocSchemeNo = new System.Windows.Forms.RadioButton();
            this.radDocSchemeYes = new System.Windows.Forms.RadioButton();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btnPOSDocSchemeRemove = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnGVDocSchemeRemove = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnDepoditBillDocSchemeRemove = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnRefundBillDocSchemeRemove = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnPettyCashBillDocSchemeRemove = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnDeliverySlipDocSchemeRemove = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnOutStockPointRemove = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.label23 = new System.Windows.Forms.Label();
            this.btnDeliverySlip = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.txtDeliverySlipDocScheme = new System.Windows.Forms.TextBox();
            this.cmbPOSMode = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.btnPettyCashDocScheme = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.label3 = new System.Windows.Forms.Label();
            this.btnRefundBillDocScheme = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnDepositeBillDocScheme = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.btnGVDocScheme = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnDocSchemeLookUp = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.label6 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radTerminalBlocked = new System.Windows.Forms.RadioButton();
            this.radTerminalActive = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblFirstName = new System.Windows.Forms.Label();
            this.btnStockPointLookUp = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.lblInitial = new System.Windows.Forms.Label();
            this.c1DockingTabPage3 = new C1.Win.C1Command.C1DockingTabPage();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.label33 = new System.Windows.Forms.Label();
            this.cmbCashDrawerList = new System.Windows.Forms.ComboBox();
            this.label32 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label24 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cmbCRMList = new DevExpress.XtraEditors.LookUpEdit();
            this.chkIsCRM = new System.Windows.Forms.CheckBox();
            this.label15 = new System.Windows.Forms.Label();
            this.cmbVFDSettings = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.cmbPlutusVersion = new DevExpress.XtraEditors.LookUpEdit();
            this.txtSeparator = new DevExpress.XtraEditors.TextEdit();
            this.chkPlutusIntegratedYes = new System.Windows.Forms.CheckBox();
            this.chkIsWeighingMechineIntegrated = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label18 = new System.Windows.Forms.Label();
            this.c1DockingTabPage2 = new C1.Win.C1Command.C1DockingTabPage();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.chkPrintClosingPoints = new DevExpress.XtraEditors.CheckEdit();
            this.txtPageBreakAt = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.btnPOSReportLayoutRemove = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.txtPOSReportLayoutName = new System.Windows.Forms.TextBox();
            this.btnPOSReportLayoutLookup = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.label7 = new System.Windows.Forms.Label();
            this.txtPOSPrintingVersion = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.radPOSOrientationLandscape = new System.Windows.Forms.RadioButton();
            this.radPOSOrientationPortrait = new System.Windows.Forms.RadioButton();
            this.label17 = new System.Windows.Forms.Label();
            this.btnPOSPaperSizeRemove = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnPOSPrinterRemove = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.label9 = new System.Windows.Forms.Label();
            this.txtPOSPaperSize = new System.Windows.Forms.TextBox();
            this.btnPOSPaperSizeLookup = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.txtPOSPrinter = new System.Windows.Forms.TextBox();
            this.btnPOSPrinterLookup = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.label8 = new System.Windows.Forms.Label();
            this.pnlPrintingMode = new System.Windows.Forms.Panel();
            this.radPOSTextMode = new System.Windows.Forms.RadioButton();
            this.radPOSGraphicsMode = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.pnlReportSettings = new System.Windows.Forms.Panel();
            this.lstReportCategory = new System.Windows.Forms.ListBox();
            this.validationProvider1 = new Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).BeginInit();
            this.c1DockingTab1.SuspendLayout();
            this.c1DockingTabPage1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.pnlRptTemplate.SuspendLayout();
            this.pnlDocNumber.SuspendLayout();
            this.panel1.SuspendLayout();
            this.c1DockingTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCRMList.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPlutusVersion.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSeparator.Properties)).BeginInit();
            this.c1DockingTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrintClosingPoints.Properties)).BeginInit();
            this.panel5.SuspendLayout();
            this.pnlPrintingMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(526, 532);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 30);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(637, 532);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // txtGVDocScheme
            // 
            this.txtGVDocScheme.BackColor = System.Drawing.Color.White;
            this.txtGVDocScheme.Enabled = false;
            this.txtGVDocScheme.Location = new System.Drawing.Point(192, 183);
            this.txtGVDocScheme.MaxLength = 5;
            this.txtGVDocScheme.Name = "txtGVDocScheme";
            this.txtGVDocScheme.ReadOnly = true;
            this.txtGVDocScheme.Size = new System.Drawing.Size(200, 20);
            this.txtGVDocScheme.TabIndex = 12;
            // 
            // txtPOSDocSchemeName
            // 
            this.txtPOSDocSchemeName.BackColor = System.Drawing.Color.White;
            this.txtPOSDocSchemeName.Enabled = false;
            this.txtPOSDocSchemeName.Location = new System.Drawing.Point(192, 157);
            this.txtPOSDocSchemeName.MaxLength = 5;
            this.txtPOSDocSchemeName.Name = "txtPOSDocSchemeName";
            this.txtPOSDocSchemeName.ReadOnly = true;
            this.txtPOSDocSchemeName.Size = new System.Drawing.Size(200, 20);
            this.txtPOSDocSchemeName.TabIndex = 9;
            // 
            // txtStockPointName
            // 
            this.txtStockPointName.BackColor = System.Drawing.Color.White;
            this.txtStockPointName.Enabled = false;
            this.txtStockPointName.Location = new System.Drawing.Point(108, 70);
            this.txtStockPointName.MaxLength = 5;
            this.txtStockPointName.Name = "txtStockPointName";
            this.txtStockPointName.ReadOnly = true;
            this.txtStockPointName.Size = new System.Drawing.Size(200, 20);
            this.txtStockPointName.TabIndex = 4;
            // 
            // txtID
            // 
            this.txtID.BackColor = System.Drawing.Color.White;
            this.txtID.Enabled = false;
            this.txtID.Location = new System.Drawing.Point(108, 21);
            this.txtID.Name = "txtID";
            this.txtID.ReadOnly = true;
            this.txtID.Size = new System.Drawing.Size(72, 20);
            this.txtID.TabIndex = 0;
            // 
            // txtName
            // 
            this.txtName.BackColor = System.Drawing.Color.White;
            this.txtName.Location = new System.Drawing.Point(108, 44);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(150, 20);
            this.txtName.TabIndex = 2;
            // 
            // txtInitial
            // 
            this.txtInitial.BackColor = System.Drawing.Color.White;
            this.txtInitial.Location = new System.Drawing.Point(313, 44);
            this.txtInitial.Name = "txtInitial";
            this.txtInitial.Size = new System.Drawing.Size(53, 20);
            this.txtInitial.TabIndex = 0;
            // 
            // txtRefundBillDocScheme
            // 
            this.txtRefundBillDocScheme.BackColor = System.Drawing.Color.White;
            this.txtRefundBillDocScheme.Enabled = false;
            this.txtRefundBillDocScheme.Location = new System.Drawing.Point(192, 235);
            this.txtRefundBillDocScheme.MaxLength = 5;
            this.txtRefundBillDocScheme.Name = "txtRefundBillDocScheme";
            this.txtRefundBillDocScheme.ReadOnly = true;
            this.txtRefundBillDocScheme.Size = new System.Drawing.Size(200, 20);
            this.txtRefundBillDocScheme.TabIndex = 18;
            // 
            // txtDepositeBillDocScheme
            // 
            this.txtDepositeBillDocScheme.BackColor = System.Drawing.Color.White;
            this.txtDepositeBillDocScheme.Enabled = false;
            this.txtDepositeBillDocScheme.Location = new System.Drawing.Point(192, 209);
            this.txtDepositeBillDocScheme.MaxLength = 5;
            this.txtDepositeBillDocScheme.Name = "txtDepositeBillDocScheme";
            this.txtDepositeBillDocScheme.ReadOnly = true;
            this.txtDepositeBillDocScheme.Size = new System.Drawing.Size(200, 20);
            this.txtDepositeBillDocScheme.TabIndex = 15;
            // 
            // txtPettyCashDocScheme
            // 
            this.txtPettyCashDocScheme.BackColor = System.Drawing.Color.White;
            this.txtPettyCashDocScheme.Enabled = false;
            this.txtPettyCashDocScheme.Location = new System.Drawing.Point(192, 261);
            this.txtPettyCashDocScheme.MaxLength = 5;
            this.txtPettyCashDocScheme.Name = "txtPettyCashDocScheme";
            this.txtPettyCashDocScheme.ReadOnly = true;
            this.txtPettyCashDocScheme.Size = new System.Drawing.Size(200, 20);
            this.txtPettyCashDocScheme.TabIndex = 21;
            // 
            // c1DockingTab1
            // 
            this.c1DockingTab1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage1);
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage3);
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage2);
            this.c1DockingTab1.Location = new System.Drawing.Point(8, 8);
            this.c1DockingTab1.Name = "c1DockingTab1";
            this.c1DockingTab1.Size = new System.Drawing.Size(729, 511);
            this.c1DockingTab1.TabIndex = 0;
            this.c1DockingTab1.TabsSpacing = 0;
            this.c1DockingTab1.TabStyle = C1.Win.C1Command.TabStyleEnum.Sloping;
            this.c1DockingTab1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2003Silver;
            this.c1DockingTab1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2003Silver;
            // 
            // c1DockingTabPage1
            // 
            this.c1DockingTabPage1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.c1DockingTabPage1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.c1DockingTabPage1.Controls.Add(this.btnRemovePaymentDrop);
            this.c1DockingTabPage1.Controls.Add(this.label35);
            this.c1DockingTabPage1.Controls.Add(this.btnPaymentDrop);
            this.c1DockingTabPage1.Controls.Add(this.txtPaymentDropDocScheme);
            this.c1DockingTabPage1.Controls.Add(this.btnRemovePayInOut);
            this.c1DockingTabPage1.Controls.Add(this.label34);
            this.c1DockingTabPage1.Controls.Add(this.btnPayInOut);
            this.c1DockingTabPage1.Controls.Add(this.txtPayInPayOutDocScheme);
            this.c1DockingTabPage1.Controls.Add(this.groupBox7);
            this.c1DockingTabPage1.Controls.Add(this.panel2);
            this.c1DockingTabPage1.Controls.Add(this.panel3);
            this.c1DockingTabPage1.Controls.Add(this.labelControl4);
            this.c1DockingTabPage1.Controls.Add(this.labelControl5);
            this.c1DockingTabPage1.Controls.Add(this.labelControl6);
            this.c1DockingTabPage1.Controls.Add(this.btnRemovePOSOrder);
            this.c1DockingTabPage1.Controls.Add(this.label31);
            this.c1DockingTabPage1.Controls.Add(this.btnPOSOrder);
            this.c1DockingTabPage1.Controls.Add(this.txtPOSOrderDocScheme);
            this.c1DockingTabPage1.Controls.Add(this.groupBox6);
            this.c1DockingTabPage1.Controls.Add(this.pnlRptTemplate);
            this.c1DockingTabPage1.Controls.Add(this.pnlDocNumber);
            this.c1DockingTabPage1.Controls.Add(this.labelControl3);
            this.c1DockingTabPage1.Controls.Add(this.labelControl2);
            this.c1DockingTabPage1.Controls.Add(this.labelControl1);
            this.c1DockingTabPage1.Controls.Add(this.btnPOSDocSchemeRemove);
            this.c1DockingTabPage1.Controls.Add(this.btnGVDocSchemeRemove);
            this.c1DockingTabPage1.Controls.Add(this.btnDepoditBillDocSchemeRemove);
            this.c1DockingTabPage1.Controls.Add(this.btnRefundBillDocSchemeRemove);
            this.c1DockingTabPage1.Controls.Add(this.btnPettyCashBillDocSchemeRemove);
            this.c1DockingTabPage1.Controls.Add(this.btnDeliverySlipDocSchemeRemove);
            this.c1DockingTabPage1.Controls.Add(this.btnOutStockPointRemove);
            this.c1DockingTabPage1.Controls.Add(this.label23);
            this.c1DockingTabPage1.Controls.Add(this.btnDeliverySlip);
            this.c1DockingTabPage1.Controls.Add(this.txtDeliverySlipDocScheme);
            this.c1DockingTabPage1.Controls.Add(this.cmbPOSMode);
            this.c1DockingTabPage1.Controls.Add(this.label22);
            this.c1DockingTabPage1.Controls.Add(this.label13);
            this.c1DockingTabPage1.Controls.Add(this.btnPettyCashDocScheme);
            this.c1DockingTabPage1.Controls.Add(this.txtPettyCashDocScheme);
            this.c1DockingTabPage1.Controls.Add(this.label3);
            this.c1DockingTabPage1.Controls.Add(this.btnRefundBillDocScheme);
            this.c1DockingTabPage1.Controls.Add(this.txtRefundBillDocScheme);
            this.c1DockingTabPage1.Controls.Add(this.txtDepositeBillDocScheme);
            this.c1DockingTabPage1.Controls.Add(this.btnDepositeBillDocScheme);
            this.c1DockingTabPage1.Controls.Add(this.label11);
            this.c1DockingTabPage1.Controls.Add(this.label12);
            this.c1DockingTabPage1.Controls.Add(this.btnGVDocScheme);
            this.c1DockingTabPage1.Controls.Add(this.txtGVDocScheme);
            this.c1DockingTabPage1.Controls.Add(this.txtPOSDocSchemeName);
            this.c1DockingTabPage1.Controls.Add(this.btnDocSchemeLookUp);
            this.c1DockingTabPage1.Controls.Add(this.label6);
            this.c1DockingTabPage1.Controls.Add(this.panel1);
            this.c1DockingTabPage1.Controls.Add(this.label1);
            this.c1DockingTabPage1.Controls.Add(this.label5);
            this.c1DockingTabPage1.Controls.Add(this.label4);
            this.c1DockingTabPage1.Controls.Add(this.txtStockPointName);
            this.c1DockingTabPage1.Controls.Add(this.lblFirstName);
            this.c1DockingTabPage1.Controls.Add(this.txtID);
            this.c1DockingTabPage1.Controls.Add(this.btnStockPointLookUp);
            this.c1DockingTabPage1.Controls.Add(this.txtName);
            this.c1DockingTabPage1.Controls.Add(this.txtInitial);
            this.c1DockingTabPage1.Controls.Add(this.lblInitial);
            this.c1DockingTabPage1.Location = new System.Drawing.Point(2, 25);
            this.c1DockingTabPage1.Name = "c1DockingTabPage1";
            this.c1DockingTabPage1.Padding = new System.Windows.Forms.Padding(15);
            this.c1DockingTabPage1.Size = new System.Drawing.Size(723, 482);
            this.c1DockingTabPage1.TabIndex = 0;
            this.c1DockingTabPage1.Text = "Terminal";
            // 
            // btnRemovePaymentDrop
            // 
            this.btnRemovePaymentDrop.Location = new System.Drawing.Point(426, 367);
            this.btnRemovePaymentDrop.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnRemovePaymentDrop.Name = "btnRemovePaymentDrop";
            this.btnRemovePaymentDrop.Size = new System.Drawing.Size(23, 20);
            this.btnRemovePaymentDrop.TabIndex = 100029;
            this.btnRemovePaymentDrop.Text = "x";
            this.btnRemovePaymentDrop.UseVisualStyleBackColor = true;
            this.btnRemovePaymentDrop.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnRemovePaymentDrop.Click += new System.EventHandler(this.btnRemovePaymentDrop_Click);
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(20, 370);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(169, 13);
            this.label35.TabIndex = 100031;
            this.label35.Text = "Payment Drop Document scheme:";
            // 
            // btnPaymentDrop
            // 
            this.btnPaymentDrop.Location = new System.Drawing.Point(397, 367);
            this.btnPaymentDrop.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnPaymentDrop.Name = "btnPaymentDrop";
            this.btnPaymentDrop.Size = new System.Drawing.Size(23, 20);
            this.btnPaymentDrop.TabIndex = 100028;
            this.btnPaymentDrop.Text = "...";
            this.btnPaymentDrop.UseVisualStyleBackColor = true;
            this.btnPaymentDrop.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnPaymentDrop.Click += new System.EventHandler(this.btnPaymentDrop_Click);
            // 
            // txtPaymentDropDocScheme
            // 
            this.txtPaymentDropDocScheme.BackColor = System.Drawing.Color.White;
            this.txtPaymentDropDocScheme.Enabled = false;
            this.txtPaymentDropDocScheme.Location = new System.Drawing.Point(192, 367);
            this.txtPaymentDropDocScheme.MaxLength = 5;
            this.txtPaymentDropDocScheme.Name = "txtPaymentDropDocScheme";
            this.txtPaymentDropDocScheme.ReadOnly = true;
            this.txtPaymentDropDocScheme.Size = new System.Drawing.Size(200, 20);
            this.txtPaymentDropDocScheme.TabIndex = 100030;
            // 
            // btnRemovePayInOut
            // 
            this.btnRemovePayInOut.Location = new System.Drawing.Point(426, 341);
            this.btnRemovePayInOut.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnRemovePayInOut.Name = "btnRemovePayInOut";
            this.btnRemovePayInOut.Size = new System.Drawing.Size(23, 20);
            this.btnRemovePayInOut.TabIndex = 19;
            this.btnRemovePayInOut.Text = "x";
            this.btnRemovePayInOut.UseVisualStyleBackColor = true;
            this.btnRemovePayInOut.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnRemovePayInOut.Click += new System.EventHandler(this.btnRemovePayInOut_Click);
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(19, 344);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(160, 13);
            this.label34.TabIndex = 100027;
            this.label34.Text = "Pay In / Out Document scheme:";
            // 
            // btnPayInOut
            // 
            this.btnPayInOut.Location = new System.Drawing.Point(397, 341);
            this.btnPayInOut.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnPayInOut.Name = "btnPayInOut";
            this.btnPayInOut.Size = new System.Drawing.Size(23, 20);
            this.btnPayInOut.TabIndex = 18;
            this.btnPayInOut.Text = "...";
            this.btnPayInOut.UseVisualStyleBackColor = true;
            this.btnPayInOut.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnPayInOut.Click += new System.EventHandler(this.btnPayInOut_Click);
            // 
            // txtPayInPayOutDocScheme
            // 
            this.txtPayInPayOutDocScheme.BackColor = System.Drawing.Color.White;
            this.txtPayInPayOutDocScheme.Enabled = false;
            this.txtPayInPayOutDocScheme.Location = new System.Drawing.Point(192, 341);
            this.txtPayInPayOutDocScheme.MaxLength = 5;
            this.txtPayInPayOutDocScheme.Name = "txtPayInPayOutDocScheme";
            this.txtPayInPayOutDocScheme.ReadOnly = true;
            this.txtPayInPayOutDocScheme.Size = new System.Drawing.Size(200, 20);
            this.txtPayInPayOutDocScheme.TabIndex = 100026;
            // 
            // groupBox7
            // 
            this.groupBox7.Location = new System.Drawing.Point(370, 419);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(338, 4);
            this.groupBox7.TabIndex = 100023;
            this.groupBox7.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.radPOSOrderRptNo);
            this.panel2.Controls.Add(this.radPOSOrderRptYes);
            this.panel2.Location = new System.Drawing.Point(611, 451);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(96, 22);
            this.panel2.TabIndex = 100022;
            // 
            // radPOSOrderRptNo
            // 
            this.radPOSOrderRptNo.AutoSize = true;
            this.radPOSOrderRptNo.Location = new System.Drawing.Point(53, 2);
            this.radPOSOrderRptNo.Name = "radPOSOrderRptNo";
            this.radPOSOrderRptNo.Size = new System.Drawing.Size(39, 17);
            this.radPOSOrderRptNo.TabIndex = 1;
            this.radPOSOrderRptNo.TabStop = true;
            this.radPOSOrderRptNo.Text = "No";
            this.radPOSOrderRptNo.UseVisualStyleBackColor = true;
            // 
            // radPOSOrderRptYes
            // 
            this.radPOSOrderRptYes.AutoSize = true;
            this.radPOSOrderRptYes.Location = new System.Drawing.Point(4, 2);
            this.radPOSOrderRptYes.Name = "radPOSOrderRptYes";
            this.radPOSOrderRptYes.Size = new System.Drawing.Size(43, 17);
            this.radPOSOrderRptYes.TabIndex = 0;
            this.radPOSOrderRptYes.TabStop = true;
            this.radPOSOrderRptYes.Text = "Yes";
            this.radPOSOrderRptYes.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.radPOSOrderDocSchemeNo);
            this.panel3.Controls.Add(this.radPOSOrderDocSchemeYes);
            this.panel3.Location = new System.Drawing.Point(612, 426);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(96, 22);
            this.panel3.TabIndex = 100021;
            // 
            // radPOSOrderDocSchemeNo
            // 
            this.radPOSOrderDocSchemeNo.AutoSize = true;
            this.radPOSOrderDocSchemeNo.Location = new System.Drawing.Point(52, 3);
            this.radPOSOrderDocSchemeNo.Name = "radPOSOrderDocSchemeNo";
            this.radPOSOrderDocSchemeNo.Size = new System.Drawing.Size(39, 17);
            this.radPOSOrderDocSchemeNo.TabIndex = 1;
            this.radPOSOrderDocSchemeNo.TabStop = true;
            this.radPOSOrderDocSchemeNo.Text = "No";
            this.radPOSOrderDocSchemeNo.UseVisualStyleBackColor = true;
            // 
            // radPOSOrderDocSchemeYes
            // 
            this.radPOSOrderDocSchemeYes.AutoSize = true;
            this.radPOSOrderDocSchemeYes.Location = new System.Drawing.Point(3, 3);
            this.radPOSOrderDocSchemeYes.Name = "radPOSOrderDocSchemeYes";
            this.radPOSOrderDocSchemeYes.Size = new System.Drawing.Size(43, 17);
            this.radPOSOrderDocSchemeYes.TabIndex = 0;
            this.radPOSOrderDocSchemeYes.TabStop = true;
            this.radPOSOrderDocSchemeYes.Text = "Yes";
            this.radPOSOrderDocSchemeYes.UseVisualStyleBackColor = true;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(370, 455);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(160, 13);
            this.labelControl4.TabIndex = 100020;
            this.labelControl4.Text = "Popup  report template selection:";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(370, 432);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(182, 13);
            this.labelControl5.TabIndex = 100019;
            this.labelControl5.Text = "Popup document numbering selection:";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(370, 404);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(106, 13);
            this.labelControl6.TabIndex = 100018;
            this.labelControl6.Text = "On saving POS Order:";
            // 
            // btnRemovePOSOrder
            // 
            this.btnRemovePOSOrder.Location = new System.Drawing.Point(426, 314);
            this.btnRemovePOSOrder.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnRemovePOSOrder.Name = "btnRemovePOSOrder";
            this.btnRemovePOSOrder.Size = new System.Drawing.Size(23, 20);
            this.btnRemovePOSOrder.TabIndex = 17;
            this.btnRemovePOSOrder.Text = "x";
            this.btnRemovePOSOrder.UseVisualStyleBackColor = true;
            this.btnRemovePOSOrder.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnRemovePOSOrder.Click += new System.EventHandler(this.btnRemovePOSOrder_Click);
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(18, 317);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(153, 13);
            this.label31.TabIndex = 100017;
            this.label31.Text = "POS Order Document scheme:";
            // 
            // btnPOSOrder
            // 
            this.btnPOSOrder.Location = new System.Drawing.Point(397, 314);
            this.btnPOSOrder.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnPOSOrder.Name = "btnPOSOrder";
            this.btnPOSOrder.Size = new System.Drawing.Size(23, 20);
            this.btnPOSOrder.TabIndex = 16;
            this.btnPOSOrder.Text = "...";
            this.btnPOSOrder.UseVisualStyleBackColor = true;
            this.btnPOSOrder.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnPOSOrder.Click += new System.EventHandler(this.btnPOSOrder_Click);
            // 
            // txtPOSOrderDocScheme
            // 
            this.txtPOSOrderDocScheme.BackColor = System.Drawing.Color.White;
            this.txtPOSOrderDocScheme.Enabled = false;
            this.txtPOSOrderDocScheme.Location = new System.Drawing.Point(192, 314);
            this.txtPOSOrderDocScheme.MaxLength = 5;
            this.txtPOSOrderDocScheme.Name = "txtPOSOrderDocScheme";
            this.txtPOSOrderDocScheme.ReadOnly = true;
            this.txtPOSOrderDocScheme.Size = new System.Drawing.Size(200, 20);
            this.txtPOSOrderDocScheme.TabIndex = 100014;
            // 
            // groupBox6
            // 
            this.groupBox6.Location = new System.Drawing.Point(25, 419);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(287, 4);
            this.groupBox6.TabIndex = 100013;
            this.groupBox6.TabStop = false;
            // 
            // pnlRptTemplate
            // 
            this.pnlRptTemplate.Controls.Add(this.radRptTemplateNo);
            this.pnlRptTemplate.Controls.Add(this.radRptTemplateYes);
            this.pnlRptTemplate.Location = new System.Drawing.Point(215, 451);
            this.pnlRptTemplate.Name = "pnlRptTemplate";
            this.pnlRptTemplate.Size = new System.Drawing.Size(97, 22);
            this.pnlRptTemplate.TabIndex = 100012;
            // 
            // radRptTemplateNo
            // 
            this.radRptTemplateNo.AutoSize = true;
            this.radRptTemplateNo.Location = new System.Drawing.Point(53, 3);
            this.radRptTemplateNo.Name = "radRptTemplateNo";
            this.radRptTemplateNo.Size = new System.Drawing.Size(39, 17);
            this.radRptTemplateNo.TabIndex = 1;
            this.radRptTemplateNo.TabStop = true;
            this.radRptTemplateNo.Text = "No";
            this.radRptTemplateNo.UseVisualStyleBackColor = true;
            // 
            // radRptTemplateYes
            // 
            this.radRptTemplateYes.AutoSize = true;
            this.radRptTemplateYes.Location = new System.Drawing.Point(3, 3);
            this.radRptTemplateYes.Name = "radRptTemplateYes";
            this.radRptTemplateYes.Size = new System.Drawing.Size(43, 17);
            this.radRptTemplateYes.TabIndex = 0;
            this.radRptTemplateYes.TabStop = true;
            this.radRptTemplateYes.Text = "Yes";
            this.radRptTemplateYes.UseVisualStyleBackColor = true;
            // 
            // pnlDocNumber
            // 
            this.pnlDocNumber.Controls.Add(this.radDocSchemeNo);
            this.pnlDocNumber.Controls.Add(this.radDocSchemeYes);
            this.pnlDocNumber.Location = new System.Drawing.Point(216, 427);
            this.pnlDocNumber.Name = "pnlDocNumber";
            this.pnlDocNumber.Size = new System.Drawing.Size(96, 22);
            this.pnlDocNumber.TabIndex = 100011;
            // 
            // radDocSchemeNo
            // 
            this.radDocSchemeNo.AutoSize = true;
            this.radDocSchemeNo.Location = new System.Drawing.Point(52, 3);
            this.radDocSchemeNo.Name = "radDocSchemeNo";
            this.radDocSchemeNo.Size = new System.Drawing.Size(39, 17);
            this.radDocSchemeNo.TabIndex = 1;
            this.radDocSchemeNo.TabStop = true;
            this.radDocSchemeNo.Text = "No";
            this.radDocSchemeNo.UseVisualStyleBackColor = true;
            // 
            // radDocSchemeYes
            // 
            this.radDocSchemeYes.AutoSize = true;
            this.radDocSchemeYes.Location = new System.Drawing.Point(3, 3);
            this.radDocSchemeYes.Name = "radDocSchemeYes";
            this.radDocSchemeYes.Size = new System.Drawing.Size(43, 17);
            this.radDocSchemeYes.TabIndex = 0;
            this.radDocSchemeYes.TabStop = true;
            this.radDocSchemeYes.Text = "Yes";
            this.radDocSchemeYes.UseVisualStyleBackColor = true;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(25, 455);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(157, 13);
            this.labelControl3.TabIndex = 100010;
            this.labelControl3.Text = "Popup report template selection:";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(25, 432);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(182, 13);
            this.labelControl2.TabIndex = 100009;
            this.labelControl2.Text = "Popup document numbering selection:";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(25, 404);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(161, 13);
            this.labelControl1.TabIndex = 100008;
            this.labelControl1.Text = "On saving POS Bill / Collection Bill:";
            // 
            // btnPOSDocSchemeRemove
            // 
            this.btnPOSDocSchemeRemove.Location = new System.Drawing.Point(426, 157);
            this.btnPOSDocSchemeRemove.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnPOSDocSchemeRemove.Name = "btnPOSDocSchemeRemove";
            this.btnPOSDocSchemeRemove.Size = new System.Drawing.Size(23, 20);
            this.btnPOSDocSchemeRemove.TabIndex = 5;
            this.btnPOSDocSchemeRemove.Text = "x";
            this.btnPOSDocSchemeRemove.UseVisualStyleBackColor = true;
            this.btnPOSDocSchemeRemove.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnPOSDocSchemeRemove.Click += new System.EventHandler(this.btnPOSDocSchemeRemove_Click);
            // 
            // btnGVDocSchemeRemove
            // 
            this.btnGVDocSchemeRemove.Location = new System.Drawing.Point(426, 183);
            this.btnGVDocSchemeRemove.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnGVDocSchemeRemove.Name = "btnGVDocSchemeRemove";
            this.btnGVDocSchemeRemove.Size = new System.Drawing.Size(23, 20);
            this.btnGVDocSchemeRemove.TabIndex = 7;
            this.btnGVDocSchemeRemove.Text = "x";
            this.btnGVDocSchemeRemove.UseVisualStyleBackColor = true;
            this.btnGVDocSchemeRemove.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnGVDocSchemeRemove.Click += new System.EventHandler(this.btnGVDocSchemeRemove_Click);
            // 
            // btnDepoditBillDocSchemeRemove
            // 
            this.btnDepoditBillDocSchemeRemove.Location = new System.Drawing.Point(426, 209);
            this.btnDepoditBillDocSchemeRemove.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnDepoditBillDocSchemeRemove.Name = "btnDepoditBillDocSchemeRemove";
            this.btnDepoditBillDocSchemeRemove.Size = new System.Drawing.Size(23, 20);
            this.btnDepoditBillDocSchemeRemove.TabIndex = 9;
            this.btnDepoditBillDocSchemeRemove.Text = "x";
            this.btnDepoditBillDocSchemeRemove.UseVisualStyleBackColor = true;
            this.btnDepoditBillDocSchemeRemove.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnDepoditBillDocSchemeRemove.Click += new System.EventHandler(this.btnDepoditBillDocSchemeRemove_Click);
            // 
            // btnRefundBillDocSchemeRemove
            // 
            this.btnRefundBillDocSchemeRemove.Location = new System.Drawing.Point(426, 235);
            this.btnRefundBillDocSchemeRemove.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnRefundBillDocSchemeRemove.Name = "btnRefundBillDocSchemeRemove";
            this.btnRefundBillDocSchemeRemove.Size = new System.Drawing.Size(23, 20);
            this.btnRefundBillDocSchemeRemove.TabIndex = 11;
            this.btnRefundBillDocSchemeRemove.Text = "x";
            this.btnRefundBillDocSchemeRemove.UseVisualStyleBackColor = true;
            this.btnRefundBillDocSchemeRemove.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnRefundBillDocSchemeRemove.Click += new System.EventHandler(this.btnRefundBillDocSchemeRemove_Click);
            // 
            // btnPettyCashBillDocSchemeRemove
            // 
            this.btnPettyCashBillDocSchemeRemove.Location = new System.Drawing.Point(426, 261);
            this.btnPettyCashBillDocSchemeRemove.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnPettyCashBillDocSchemeRemove.Name = "btnPettyCashBillDocSchemeRemove";
            this.btnPettyCashBillDocSchemeRemove.Size = new System.Drawing.Size(23, 20);
            this.btnPettyCashBillDocSchemeRemove.TabIndex = 13;
            this.btnPettyCashBillDocSchemeRemove.Text = "x";
            this.btnPettyCashBillDocSchemeRemove.UseVisualStyleBackColor = true;
            this.btnPettyCashBillDocSchemeRemove.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnPettyCashBillDocSchemeRemove.Click += new System.EventHandler(this.btnPettyCashBillDocSchemeRemove_Click);
            // 
            // btnDeliverySlipDocSchemeRemove
            // 
            this.btnDeliverySlipDocSchemeRemove.Location = new System.Drawing.Point(426, 287);
            this.btnDeliverySlipDocSchemeRemove.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnDeliverySlipDocSchemeRemove.Name = "btnDeliverySlipDocSchemeRemove";
            this.btnDeliverySlipDocSchemeRemove.Size = new System.Drawing.Size(23, 20);
            this.btnDeliverySlipDocSchemeRemove.TabIndex = 15;
            this.btnDeliverySlipDocSchemeRemove.Text = "x";
            this.btnDeliverySlipDocSchemeRemove.UseVisualStyleBackColor = true;
            this.btnDeliverySlipDocSchemeRemove.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnDeliverySlipDocSchemeRemove.Click += new System.EventHandler(this.btnDeliverySlipDocSchemeRemove_Click);
            // 
            // btnOutStockPointRemove
            // 
            this.btnOutStockPointRemove.Location = new System.Drawing.Point(343, 67);
            this.btnOutStockPointRemove.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnOutStockPointRemove.Name = "btnOutStockPointRemove";
            this.btnOutStockPointRemove.Size = new System.Drawing.Size(23, 23);
            this.btnOutStockPointRemove.TabIndex = 2;
            this.btnOutStockPointRemove.Text = "x";
            this.btnOutStockPointRemove.UseVisualStyleBackColor = true;
            this.btnOutStockPointRemove.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnOutStockPointRemove.Click += new System.EventHandler(this.btnOutStockPointRemove_Click);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(19, 290);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(160, 13);
            this.label23.TabIndex = 100007;
            this.label23.Text = "Delivery Slip Document scheme:";
            // 
            // btnDeliverySlip
            // 
            this.btnDeliverySlip.Location = new System.Drawing.Point(397, 287);
            this.btnDeliverySlip.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnDeliverySlip.Name = "btnDeliverySlip";
            this.btnDeliverySlip.Size = new System.Drawing.Size(23, 20);
            this.btnDeliverySlip.TabIndex = 14;
            this.btnDeliverySlip.Text = "...";
            this.btnDeliverySlip.UseVisualStyleBackColor = true;
            this.btnDeliverySlip.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnDeliverySlip.Click += new System.EventHandler(this.btnDeliverySlip_Click);
            // 
            // txtDeliverySlipDocScheme
            // 
            this.txtDeliverySlipDocScheme.BackColor = System.Drawing.Color.White;
            this.txtDeliverySlipDocScheme.Enabled = false;
            this.txtDeliverySlipDocScheme.Location = new System.Drawing.Point(192, 287);
            this.txtDeliverySlipDocScheme.MaxLength = 5;
            this.txtDeliverySlipDocScheme.Name = "txtDeliverySlipDocScheme";
            this.txtDeliverySlipDocScheme.ReadOnly = true;
            this.txtDeliverySlipDocScheme.Size = new System.Drawing.Size(200, 20);
            this.txtDeliverySlipDocScheme.TabIndex = 24;
            // 
            // cmbPOSMode
            // 
            this.cmbPOSMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPOSMode.FormattingEnabled = true;
            this.cmbPOSMode.Location = new System.Drawing.Point(108, 123);
            this.cmbPOSMode.Name = "cmbPOSMode";
            this.cmbPOSMode.Size = new System.Drawing.Size(199, 21);
            this.cmbPOSMode.TabIndex = 3;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(18, 126);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(62, 13);
            this.label22.TabIndex = 100002;
            this.label22.Text = "POS Mode:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(19, 264);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(153, 13);
            this.label13.TabIndex = 224;
            this.label13.Text = "Petty Cash Document scheme:";
            // 
            // btnPettyCashDocScheme
            // 
            this.btnPettyCashDocScheme.Location = new System.Drawing.Point(397, 261);
            this.btnPettyCashDocScheme.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnPettyCashDocScheme.Name = "btnPettyCashDocScheme";
            this.btnPettyCashDocScheme.Size = new System.Drawing.Size(23, 20);
            this.btnPettyCashDocScheme.TabIndex = 12;
            this.btnPettyCashDocScheme.Text = "...";
            this.btnPettyCashDocScheme.UseVisualStyleBackColor = true;
            this.btnPettyCashDocScheme.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnPettyCashDocScheme.Click += new System.EventHandler(this.btnPettyCashDocScheme_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(19, 238);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(153, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Refund Bill Document scheme:";
            // 
            // btnRefundBillDocScheme
            // 
            this.btnRefundBillDocScheme.Location = new System.Drawing.Point(397, 235);
            this.btnRefundBillDocScheme.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnRefundBillDocScheme.Name = "btnRefundBillDocScheme";
            this.btnRefundBillDocScheme.Size = new System.Drawing.Size(23, 20);
            this.btnRefundBillDocScheme.TabIndex = 10;
            this.btnRefundBillDocScheme.Text = "...";
            this.btnRefundBillDocScheme.UseVisualStyleBackColor = true;
            this.btnRefundBillDocScheme.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnRefundBillDocScheme.Click += new System.EventHandler(this.btnRefundBillDocScheme_Click);
            // 
            // btnDepositeBillDocScheme
            // 
            this.btnDepositeBillDocScheme.Location = new System.Drawing.Point(397, 209);
            this.btnDepositeBillDocScheme.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnDepositeBillDocScheme.Name = "btnDepositeBillDocScheme";
            this.btnDepositeBillDocScheme.Size = new System.Drawing.Size(23, 20);
            this.btnDepositeBillDocScheme.TabIndex = 8;
            this.btnDepositeBillDocScheme.Text = "...";
            this.btnDepositeBillDocScheme.UseVisualStyleBackColor = true;
            this.btnDepositeBillDocScheme.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnDepositeBillDocScheme.Click += new System.EventHandler(this.btnDepositeBillDocScheme_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(19, 212);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(154, 13);
            this.label11.TabIndex = 7;
            this.label11.Text = "Deposit Bill Document scheme:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(19, 186);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(117, 13);
            this.label12.TabIndex = 6;
            this.label12.Text = "GV Document scheme:";
            // 
            // btnGVDocScheme
            // 
            this.btnGVDocScheme.Location = new System.Drawing.Point(397, 183);
            this.btnGVDocScheme.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnGVDocScheme.Name = "btnGVDocScheme";
            this.btnGVDocScheme.Size = new System.Drawing.Size(23, 20);
            this.btnGVDocScheme.TabIndex = 6;
            this.btnGVDocScheme.Text = "...";
            this.btnGVDocScheme.UseVisualStyleBackColor = true;
            this.btnGVDocScheme.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnGVDocScheme.Click += new System.EventHandler(this.btnGVDocSheme_Click);
            // 
            // btnDocSchemeLookUp
            // 
            this.btnDocSchemeLookUp.Location = new System.Drawing.Point(397, 157);
            this.btnDocSchemeLookUp.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnDocSchemeLookUp.Name = "btnDocSchemeLookUp";
            this.btnDocSchemeLookUp.Size = new System.Drawing.Size(23, 20);
            this.btnDocSchemeLookUp.TabIndex = 4;
            this.btnDocSchemeLookUp.Text = "...";
            this.btnDocSchemeLookUp.UseVisualStyleBackColor = true;
            this.btnDocSchemeLookUp.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnDocSchemeLookUp.Click += new System.EventHandler(this.btnDocSchemeLookUp_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(19, 160);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(124, 13);
            this.label6.TabIndex = 5;
            this.label6.Text = "POS Document scheme:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radTerminalBlocked);
            this.panel1.Controls.Add(this.radTerminalActive);
            this.panel1.Location = new System.Drawing.Point(108, 95);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(150, 22);
            this.panel1.TabIndex = 7;
            // 
            // radTerminalBlocked
            // 
            this.radTerminalBlocked.AutoSize = true;
            this.radTerminalBlocked.Location = new System.Drawing.Point(73, 2);
            this.radTerminalBlocked.Name = "radTerminalBlocked";
            this.radTerminalBlocked.Size = new System.Drawing.Size(64, 17);
            this.radTerminalBlocked.TabIndex = 1;
            this.radTerminalBlocked.TabStop = true;
            this.radTerminalBlocked.Text = "Blocked";
            this.radTerminalBlocked.UseVisualStyleBackColor = true;
            // 
            // radTerminalActive
            // 
            this.radTerminalActive.AutoSize = true;
            this.radTerminalActive.Location = new System.Drawing.Point(3, 3);
            this.radTerminalActive.Name = "radTerminalActive";
            this.radTerminalActive.Size = new System.Drawing.Size(62, 17);
            this.radTerminalActive.TabIndex = 0;
            this.radTerminalActive.TabStop = true;
            this.radTerminalActive.Text = "Allowed";
            this.radTerminalActive.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 100);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(87, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Terminal access:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(18, 21);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(21, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "ID:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(18, 73);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(82, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Out stock point:";
            // 
            // lblFirstName
            // 
            this.lblFirstName.AutoSize = true;
            this.lblFirstName.Location = new System.Drawing.Point(18, 47);
            this.lblFirstName.Name = "lblFirstName";
            this.lblFirstName.Size = new System.Drawing.Size(84, 13);
            this.lblFirstName.TabIndex = 1;
            this.lblFirstName.Text = "Computer name:";
            // 
            // btnStockPointLookUp
            // 
            this.btnStockPointLookUp.Location = new System.Drawing.Point(314, 67);
            this.btnStockPointLookUp.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnStockPointLookUp.Name = "btnStockPointLookUp";
            this.btnStockPointLookUp.Size = new System.Drawing.Size(23, 23);
            this.btnStockPointLookUp.TabIndex = 1;
            this.btnStockPointLookUp.Text = "...";
            this.btnStockPointLookUp.UseVisualStyleBackColor = true;
            this.btnStockPointLookUp.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnStockPointLookUp.Click += new System.EventHandler(this.btnStockPointLookUp_Click);
            // 
            // lblInitial
            // 
            this.lblInitial.AutoSize = true;
            this.lblInitial.Location = new System.Drawing.Point(274, 47);
            this.lblInitial.Name = "lblInitial";
            this.lblInitial.Size = new System.Drawing.Size(34, 13);
            this.lblInitial.TabIndex = 2;
            this.lblInitial.Text = "Initial:";
            // 
            // c1DockingTabPage3
            // 
            this.c1DockingTabPage3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.c1DockingTabPage3.Controls.Add(this.groupBox8);
            this.c1DockingTabPage3.Controls.Add(this.label33);
            this.c1DockingTabPage3.Controls.Add(this.cmbCashDrawerList);
            this.c1DockingTabPage3.Controls.Add(this.label32);
            this.c1DockingTabPage3.Controls.Add(this.label30);
            this.c1DockingTabPage3.Controls.Add(this.label29);
            this.c1DockingTabPage3.Controls.Add(this.label27);
            this.c1DockingTabPage3.Controls.Add(this.label26);
            this.c1DockingTabPage3.Controls.Add(this.label25);
            this.c1DockingTabPage3.Controls.Add(this.groupBox5);
            this.c1DockingTabPage3.Controls.Add(this.groupBox4);
            this.c1DockingTabPage3.Controls.Add(this.label24);
            this.c1DockingTabPage3.Controls.Add(this.label21);
            this.c1DockingTabPage3.Controls.Add(this.groupBox2);
            this.c1DockingTabPage3.Controls.Add(this.cmbCRMList);
            this.c1DockingTabPage3.Controls.Add(this.chkIsCRM);
            this.c1DockingTabPage3.Controls.Add(this.label15);
            this.c1DockingTabPage3.Controls.Add(this.cmbVFDSettings);
            this.c1DockingTabPage3.Controls.Add(this.label14);
            this.c1DockingTabPage3.Controls.Add(this.label19);
            this.c1DockingTabPage3.Controls.Add(this.groupBox3);
            this.c1DockingTabPage3.Controls.Add(this.label16);
            this.c1DockingTabPage3.Controls.Add(this.label10);
            this.c1DockingTabPage3.Controls.Add(this.cmbPlutusVersion);
            this.c1DockingTabPage3.Controls.Add(this.txtSeparator);
            this.c1DockingTabPage3.Controls.Add(this.chkPlutusIntegratedYes);
            this.c1DockingTabPage3.Controls.Add(this.chkIsWeighingMechineIntegrated);
            this.c1DockingTabPage3.Controls.Add(this.groupBox1);
            this.c1DockingTabPage3.Controls.Add(this.label18);
            this.c1DockingTabPage3.Location = new System.Drawing.Point(2, 25);
            this.c1DockingTabPage3.Name = "c1DockingTabPage3";
            this.c1DockingTabPage3.Padding = new System.Windows.Forms.Padding(15);
            this.c1DockingTabPage3.Size = new System.Drawing.Size(723, 482);
            this.c1DockingTabPage3.TabBackColor = System.Drawing.Color.Linen;
            this.c1DockingTabPage3.TabBackColorSelected = System.Drawing.Color.Linen;
            this.c1DockingTabPage3.TabIndex = 0;
            this.c1DockingTabPage3.Text = "Integration";
            // 
            // groupBox8
            // 
            this.groupBox8.Location = new System.Drawing.Point(521, 215);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(189, 4);
            this.groupBox8.TabIndex = 301;
            this.groupBox8.TabStop = false;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(379, 209);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(139, 13);
            this.label33.TabIndex = 302;
            this.label33.Text = "Cash Drawer Configuration :";
            // 
            // cmbCashDrawerList
            // 
            this.cmbCashDrawerList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCashDrawerList.FormattingEnabled = true;
            this.cmbCashDrawerList.Items.AddRange(new object[] {
            "",
            "Posiflex"});
            this.cmbCashDrawerList.Location = new System.Drawing.Point(539, 234);
            this.cmbCashDrawerList.Name = "cmbCashDrawerList";
            this.cmbCashDrawerList.Size = new System.Drawing.Size(169, 21);
            this.cmbCashDrawerList.TabIndex = 300;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(380, 238);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(113, 13);
            this.label32.TabIndex = 299;
            this.label32.Text = "Cash Drawer settings :";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(18, 162);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(92, 13);
            this.label30.TabIndex = 297;
            this.label30.Text = "Enable integration";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(379, 72);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(92, 13);
            this.label29.TabIndex = 296;
            this.label29.Text = "Enable integration";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(17, 67);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(92, 13);
            this.label27.TabIndex = 295;
            this.label27.Text = "Enable integration";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label26.Location = new System.Drawing.Point(379, 15);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(54, 13);
            this.label26.TabIndex = 294;
            this.label26.Text = "Devices:";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label25.Location = new System.Drawing.Point(18, 15);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(127, 13);
            this.label25.TabIndex = 293;
            this.label25.Text = "Third Party Software:";
            // 
            // groupBox5
            // 
            this.groupBox5.Location = new System.Drawing.Point(363, 18);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(2, 354);
            this.groupBox5.TabIndex = 282;
            this.groupBox5.TabStop = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Location = new System.Drawing.Point(476, 139);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(233, 4);
            this.groupBox4.TabIndex = 291;
            this.groupBox4.TabStop = false;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(379, 133);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(99, 13);
            this.label24.TabIndex = 292;
            this.label24.Text = "VFD Configuration :";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(17, 130);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(37, 13);
            this.label21.TabIndex = 289;
            this.label21.Text = "CRM :";
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(17, 136);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(330, 4);
            this.groupBox2.TabIndex = 290;
            this.groupBox2.TabStop = false;
            // 
            // cmbCRMList
            // 
            this.cmbCRMList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmbCRMList.Location = new System.Drawing.Point(153, 184);
            this.cmbCRMList.Name = "cmbCRMList";
            this.cmbCRMList.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbCRMList.Properties.NullText = "Select Software";
            this.cmbCRMList.Size = new System.Drawing.Size(169, 20);
            this.validationProvider1.SetSourcePropertyName(this.cmbCRMList, "");
            this.cmbCRMList.TabIndex = 3;
            // 
            // chkIsCRM
            // 
            this.chkIsCRM.AutoSize = true;
            this.chkIsCRM.Location = new System.Drawing.Point(153, 164);
            this.chkIsCRM.Name = "chkIsCRM";
            this.chkIsCRM.Size = new System.Drawing.Size(15, 14);
            this.chkIsCRM.TabIndex = 1;
            this.chkIsCRM.UseVisualStyleBackColor = true;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.ForeColor = System.Drawing.Color.Black;
            this.label15.Location = new System.Drawing.Point(379, 161);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(134, 13);
            this.label15.TabIndex = 288;
            this.label15.Text = "VFD configuration settings:";
            // 
            // cmbVFDSettings
            // 
            this.cmbVFDSettings.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVFDSettings.FormattingEnabled = true;
            this.cmbVFDSettings.Location = new System.Drawing.Point(540, 158);
            this.cmbVFDSettings.Name = "cmbVFDSettings";
            this.cmbVFDSettings.Size = new System.Drawing.Size(169, 21);
            this.cmbVFDSettings.TabIndex = 6;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(18, 187);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(85, 13);
            this.label14.TabIndex = 286;
            this.label14.Text = "Select Software:";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(379, 43);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(101, 13);
            this.label19.TabIndex = 282;
            this.label19.Text = "Weighing machine :";
            // 
            // groupBox3
            // 
            this.groupBox3.Location = new System.Drawing.Point(482, 49);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(226, 4);
            this.groupBox3.TabIndex = 283;
            this.groupBox3.TabStop = false;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(17, 43);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(42, 13);
            this.label16.TabIndex = 280;
            this.label16.Text = "Plutus :";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(17, 90);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(77, 13);
            this.label10.TabIndex = 279;
            this.label10.Text = "Plutus Version:";
            // 
            // cmbPlutusVersion
            // 
            this.cmbPlutusVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmbPlutusVersion.Location = new System.Drawing.Point(153, 87);
            this.cmbPlutusVersion.Name = "cmbPlutusVersion";
            this.cmbPlutusVersion.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbPlutusVersion.Properties.NullText = "Select Version";
            this.cmbPlutusVersion.Size = new System.Drawing.Size(141, 20);
            this.validationProvider1.SetSourcePropertyName(this.cmbPlutusVersion, "");
            this.cmbPlutusVersion.TabIndex = 2;
            // 
            // txtSeparator
            // 
            this.txtSeparator.Location = new System.Drawing.Point(540, 92);
            this.txtSeparator.Name = "txtSeparator";
            this.txtSeparator.Properties.AppearanceDisabled.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.txtSeparator.Properties.AppearanceDisabled.BackColor2 = System.Drawing.SystemColors.ButtonFace;
            this.txtSeparator.Properties.AppearanceDisabled.Options.UseBackColor = true;
            this.txtSeparator.Size = new System.Drawing.Size(141, 20);
            this.txtSeparator.TabIndex = 5;
            // 
            // chkPlutusIntegratedYes
            // 
            this.chkPlutusIntegratedYes.AutoSize = true;
            this.chkPlutusIntegratedYes.Location = new System.Drawing.Point(153, 67);
            this.chkPlutusIntegratedYes.Name = "chkPlutusIntegratedYes";
            this.chkPlutusIntegratedYes.Size = new System.Drawing.Size(15, 14);
            this.chkPlutusIntegratedYes.TabIndex = 0;
            this.chkPlutusIntegratedYes.UseVisualStyleBackColor = true;
            // 
            // chkIsWeighingMechineIntegrated
            // 
            this.chkIsWeighingMechineIntegrated.AutoSize = true;
            this.chkIsWeighingMechineIntegrated.Location = new System.Drawing.Point(540, 72);
            this.chkIsWeighingMechineIntegrated.Name = "chkIsWeighingMechineIntegrated";
            this.chkIsWeighingMechineIntegrated.Size = new System.Drawing.Size(15, 14);
            this.chkIsWeighingMechineIntegrated.TabIndex = 4;
            this.chkIsWeighingMechineIntegrated.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(59, 49);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(286, 4);
            this.groupBox1.TabIndex = 281;
            this.groupBox1.TabStop = false;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(379, 95);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(84, 13);
            this.label18.TabIndex = 278;
            this.label18.Text = "Enter Separator:";
            // 
            // c1DockingTabPage2
            // 
            this.c1DockingTabPage2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.c1DockingTabPage2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.c1DockingTabPage2.Controls.Add(this.groupControl2);
            this.c1DockingTabPage2.Controls.Add(this.lstReportCategory);
            this.c1DockingTabPage2.Location = new System.Drawing.Point(2, 25);
            this.c1DockingTabPage2.Name = "c1DockingTabPage2";
            this.c1DockingTabPage2.Padding = new System.Windows.Forms.Padding(15);
            this.c1DockingTabPage2.Size = new System.Drawing.Size(723, 482);
            this.c1DockingTabPage2.TabIndex = 2;
            this.c1DockingTabPage2.Text = "Report";
            // 
            // groupControl2
            // 
            this.groupControl2.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.groupControl2.Appearance.BorderColor = System.Drawing.Color.Gray;
            this.groupControl2.Appearance.ForeColor = System.Drawing.Color.Black;
            this.groupControl2.Appearance.Options.UseBackColor = true;
            this.groupControl2.Appearance.Options.UseBorderColor = true;
            this.groupControl2.Appearance.Options.UseFont = true;
            this.groupControl2.Appearance.Options.UseForeColor = true;
            this.groupControl2.AppearanceCaption.BackColor = System.Drawing.Color.Transparent;
            this.groupControl2.AppearanceCaption.BackColor2 = System.Drawing.Color.Transparent;
            this.groupControl2.AppearanceCaption.BorderColor = System.Drawing.Color.Transparent;
            this.groupControl2.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupControl2.AppearanceCaption.ForeColor = System.Drawing.Color.Black;
            this.groupControl2.AppearanceCaption.Options.UseBackColor = true;
            this.groupControl2.AppearanceCaption.Options.UseBorderColor = true;
            this.groupControl2.AppearanceCaption.Options.UseFont = true;
            this.groupControl2.AppearanceCaption.Options.UseForeColor = true;
            this.groupControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.groupControl2.Controls.Add(this.chkPrintClosingPoints);
            this.groupControl2.Controls.Add(this.txtPageBreakAt);
            this.groupControl2.Controls.Add(this.label20);
            this.groupControl2.Controls.Add(this.btnPOSReportLayoutRemove);
            this.groupControl2.Controls.Add(this.txtPOSReportLayoutName);
            this.groupControl2.Controls.Add(this.btnPOSReportLayoutLookup);
            this.groupControl2.Controls.Add(this.label7);
            this.groupControl2.Controls.Add(this.txtPOSPrintingVersion);
            this.groupControl2.Controls.Add(this.label28);
            this.groupControl2.Controls.Add(this.panel5);
            this.groupControl2.Controls.Add(this.label17);
            this.groupControl2.Controls.Add(this.btnPOSPaperSizeRemove);
            this.groupControl2.Controls.Add(this.btnPOSPrinterRemove);
            this.groupControl2.Controls.Add(this.label9);
            this.groupControl2.Controls.Add(this.txtPOSPaperSize);
            this.groupControl2.Controls.Add(this.btnPOSPaperSizeLookup);
            this.groupControl2.Controls.Add(this.txtPOSPrinter);
            this.groupControl2.Controls.Add(this.btnPOSPrinterLookup);
            this.groupControl2.Controls.Add(this.label8);
            this.groupControl2.Controls.Add(this.pnlPrintingMode);
            this.groupControl2.Controls.Add(this.label2);
            this.groupControl2.Controls.Add(this.pnlReportSettings);
            this.groupControl2.Location = new System.Drawing.Point(220, 21);
            this.groupControl2.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            this.groupControl2.LookAndFeel.UseDefaultLookAndFeel = false;
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(485, 354);
            this.groupControl2.TabIndex = 223;
            this.groupControl2.Text = "Report settings";
            this.groupControl2.Paint += new System.Windows.Forms.PaintEventHandler(this.groupControl2_Paint);
            // 
            // chkPrintClosingPoints
            // 
            this.chkPrintClosingPoints.Location = new System.Drawing.Point(14, 259);
            this.chkPrintClosingPoints.Name = "chkPrintClosingPoints";
            this.chkPrintClosingPoints.Properties.Caption = "Print Closing Loyalty Points from web";
            this.chkPrintClosingPoints.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkPrintClosingPoints.Size = new System.Drawing.Size(203, 19);
            this.chkPrintClosingPoints.TabIndex = 243;
            // 
            // txtPageBreakAt
            // 
            this.txtPageBreakAt.BackColor = System.Drawing.Color.White;
            this.txtPageBreakAt.Enabled = false;
            this.txtPageBreakAt.Location = new System.Drawing.Point(139, 224);
            this.txtPageBreakAt.MaxLength = 5;
            this.txtPageBreakAt.Name = "txtPageBreakAt";
            this.txtPageBreakAt.ReadOnly = true;
            this.txtPageBreakAt.Size = new System.Drawing.Size(129, 20);
            this.txtPageBreakAt.TabIndex = 234;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(12, 227);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(77, 13);
            this.label20.TabIndex = 242;
            this.label20.Text = "Page break at:";
            // 
            // btnPOSReportLayoutRemove
            // 
            this.btnPOSReportLayoutRemove.Location = new System.Drawing.Point(408, 36);
            this.btnPOSReportLayoutRemove.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnPOSReportLayoutRemove.Name = "btnPOSReportLayoutRemove";
            this.btnPOSReportLayoutRemove.Size = new System.Drawing.Size(23, 23);
            this.btnPOSReportLayoutRemove.TabIndex = 0;
            this.btnPOSReportLayoutRemove.Text = "x";
            this.btnPOSReportLayoutRemove.UseVisualStyleBackColor = true;
            this.btnPOSReportLayoutRemove.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnPOSReportLayoutRemove.Click += new System.EventHandler(this.btnPOSReportLayoutRemove_Click);
            // 
            // txtPOSReportLayoutName
            // 
            this.txtPOSReportLayoutName.BackColor = System.Drawing.Color.White;
            this.txtPOSReportLayoutName.Enabled = false;
            this.txtPOSReportLayoutName.Location = new System.Drawing.Point(138, 38);
            this.txtPOSReportLayoutName.MaxLength = 5;
            this.txtPOSReportLayoutName.Name = "txtPOSReportLayoutName";
            this.txtPOSReportLayoutName.ReadOnly = true;
            this.txtPOSReportLayoutName.Size = new System.Drawing.Size(239, 20);
            this.txtPOSReportLayoutName.TabIndex = 223;
            // 
            // btnPOSReportLayoutLookup
            // 
            this.btnPOSReportLayoutLookup.Location = new System.Drawing.Point(383, 36);
            this.btnPOSReportLayoutLookup.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnPOSReportLayoutLookup.Name = "btnPOSReportLayoutLookup";
            this.btnPOSReportLayoutLookup.Size = new System.Drawing.Size(23, 23);
            this.btnPOSReportLayoutLookup.TabIndex = 224;
            this.btnPOSReportLayoutLookup.Text = "...";
            this.btnPOSReportLayoutLookup.UseVisualStyleBackColor = true;
            this.btnPOSReportLayoutLookup.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnPOSReportLayoutLookup.Click += new System.EventHandler(this.btnPOSReportLayoutLookup_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 41);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(74, 13);
            this.label7.TabIndex = 241;
            this.label7.Text = "Report format:";
            // 
            // txtPOSPrintingVersion
            // 
            this.txtPOSPrintingVersion.BackColor = System.Drawing.Color.White;
            this.txtPOSPrintingVersion.Enabled = false;
            this.txtPOSPrintingVersion.Location = new System.Drawing.Point(138, 100);
            this.txtPOSPrintingVersion.MaxLength = 5;
            this.txtPOSPrintingVersion.Name = "txtPOSPrintingVersion";
            this.txtPOSPrintingVersion.ReadOnly = true;
            this.txtPOSPrintingVersion.Size = new System.Drawing.Size(239, 20);
            this.txtPOSPrintingVersion.TabIndex = 226;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(12, 103);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(119, 13);
            this.label28.TabIndex = 240;
            this.label28.Text = "Printing Engine Version:";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.radPOSOrientationLandscape);
            this.panel5.Controls.Add(this.radPOSOrientationPortrait);
            this.panel5.Location = new System.Drawing.Point(139, 190);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(235, 22);
            this.panel5.TabIndex = 235;
            // 
            // radPOSOrientationLandscape
            // 
            this.radPOSOrientationLandscape.AutoSize = true;
            this.radPOSOrientationLandscape.Location = new System.Drawing.Point(73, 2);
            this.radPOSOrientationLandscape.Name = "radPOSOrientationLandscape";
            this.radPOSOrientationLandscape.Size = new System.Drawing.Size(78, 17);
            this.radPOSOrientationLandscape.TabIndex = 1;
            this.radPOSOrientationLandscape.TabStop = true;
            this.radPOSOrientationLandscape.Text = "Landscape";
            this.radPOSOrientationLandscape.UseVisualStyleBackColor = true;
            // 
            // radPOSOrientationPortrait
            // 
            this.radPOSOrientationPortrait.AutoSize = true;
            this.radPOSOrientationPortrait.Location = new System.Drawing.Point(0, 2);
            this.radPOSOrientationPortrait.Name = "radPOSOrientationPortrait";
            this.radPOSOrientationPortrait.Size = new System.Drawing.Size(58, 17);
            this.radPOSOrientationPortrait.TabIndex = 0;
            this.radPOSOrientationPortrait.TabStop = true;
            this.radPOSOrientationPortrait.Text = "Portrait";
            this.radPOSOrientationPortrait.UseVisualStyleBackColor = true;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(12, 194);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(90, 13);
            this.label17.TabIndex = 239;
            this.label17.Text = "Paper orientation:";
            // 
            // btnPOSPaperSizeRemove
            // 
            this.btnPOSPaperSizeRemove.Location = new System.Drawing.Point(408, 158);
            this.btnPOSPaperSizeRemove.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnPOSPaperSizeRemove.Name = "btnPOSPaperSizeRemove";
            this.btnPOSPaperSizeRemove.Size = new System.Drawing.Size(23, 23);
            this.btnPOSPaperSizeRemove.TabIndex = 4;
            this.btnPOSPaperSizeRemove.Text = "x";
            this.btnPOSPaperSizeRemove.UseVisualStyleBackColor = true;
            this.btnPOSPaperSizeRemove.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnPOSPaperSizeRemove.Click += new System.EventHandler(this.btnPOSGraphicsPaperSizeRemove_Click);
            // 
            // btnPOSPrinterRemove
            // 
            this.btnPOSPrinterRemove.Location = new System.Drawing.Point(408, 128);
            this.btnPOSPrinterRemove.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnPOSPrinterRemove.Name = "btnPOSPrinterRemove";
            this.btnPOSPrinterRemove.Size = new System.Drawing.Size(23, 23);
            this.btnPOSPrinterRemove.TabIndex = 2;
            this.btnPOSPrinterRemove.Text = "x";
            this.btnPOSPrinterRemove.UseVisualStyleBackColor = true;
            this.btnPOSPrinterRemove.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnPOSPrinterRemove.Click += new System.EventHandler(this.btnPOSGraphicsPrinterRemove_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 163);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(59, 13);
            this.label9.TabIndex = 238;
            this.label9.Text = "Paper size:";
            // 
            // txtPOSPaperSize
            // 
            this.txtPOSPaperSize.BackColor = System.Drawing.Color.White;
            this.txtPOSPaperSize.Enabled = false;
            this.txtPOSPaperSize.Location = new System.Drawing.Point(139, 160);
            this.txtPOSPaperSize.MaxLength = 5;
            this.txtPOSPaperSize.Name = "txtPOSPaperSize";
            this.txtPOSPaperSize.ReadOnly = true;
            this.txtPOSPaperSize.Size = new System.Drawing.Size(239, 20);
            this.txtPOSPaperSize.TabIndex = 231;
            // 
            // btnPOSPaperSizeLookup
            // 
            this.btnPOSPaperSizeLookup.Location = new System.Drawing.Point(384, 158);
            this.btnPOSPaperSizeLookup.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnPOSPaperSizeLookup.Name = "btnPOSPaperSizeLookup";
            this.btnPOSPaperSizeLookup.Size = new System.Drawing.Size(23, 23);
            this.btnPOSPaperSizeLookup.TabIndex = 3;
            this.btnPOSPaperSizeLookup.Text = "...";
            this.btnPOSPaperSizeLookup.UseVisualStyleBackColor = true;
            this.btnPOSPaperSizeLookup.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnPOSPaperSizeLookup.Click += new System.EventHandler(this.btnPOSGraphicspaperSizeLookup_Click);
            // 
            // txtPOSPrinter
            // 
            this.txtPOSPrinter.BackColor = System.Drawing.Color.White;
            this.txtPOSPrinter.Enabled = false;
            this.txtPOSPrinter.Location = new System.Drawing.Point(139, 130);
            this.txtPOSPrinter.MaxLength = 5;
            this.txtPOSPrinter.Name = "txtPOSPrinter";
            this.txtPOSPrinter.ReadOnly = true;
            this.txtPOSPrinter.Size = new System.Drawing.Size(239, 20);
            this.txtPOSPrinter.TabIndex = 228;
            // 
            // btnPOSPrinterLookup
            // 
            this.btnPOSPrinterLookup.Location = new System.Drawing.Point(383, 128);
            this.btnPOSPrinterLookup.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnPOSPrinterLookup.Name = "btnPOSPrinterLookup";
            this.btnPOSPrinterLookup.Size = new System.Drawing.Size(23, 23);
            this.btnPOSPrinterLookup.TabIndex = 1;
            this.btnPOSPrinterLookup.Text = "...";
            this.btnPOSPrinterLookup.UseVisualStyleBackColor = true;
            this.btnPOSPrinterLookup.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnPOSPrinterLookup.Click += new System.EventHandler(this.btnPOSGraphicsPrinterLookup_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 133);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(40, 13);
            this.label8.TabIndex = 237;
            this.label8.Text = "Printer:";
            // 
            // pnlPrintingMode
            // 
            this.pnlPrintingMode.Controls.Add(this.radPOSTextMode);
            this.pnlPrintingMode.Controls.Add(this.radPOSGraphicsMode);
            this.pnlPrintingMode.Location = new System.Drawing.Point(139, 68);
            this.pnlPrintingMode.Name = "pnlPrintingMode";
            this.pnlPrintingMode.Size = new System.Drawing.Size(235, 22);
            this.pnlPrintingMode.TabIndex = 227;
            // 
            // radPOSTextMode
            // 
            this.radPOSTextMode.AutoSize = true;
            this.radPOSTextMode.Location = new System.Drawing.Point(73, 2);
            this.radPOSTextMode.Name = "radPOSTextMode";
            this.radPOSTextMode.Size = new System.Drawing.Size(46, 17);
            this.radPOSTextMode.TabIndex = 1;
            this.radPOSTextMode.Text = "Text";
            this.radPOSTextMode.UseVisualStyleBackColor = true;
            // 
            // radPOSGraphicsMode
            // 
            this.radPOSGraphicsMode.AutoSize = true;
            this.radPOSGraphicsMode.Checked = true;
            this.radPOSGraphicsMode.Location = new System.Drawing.Point(0, 2);
            this.radPOSGraphicsMode.Name = "radPOSGraphicsMode";
            this.radPOSGraphicsMode.Size = new System.Drawing.Size(67, 17);
            this.radPOSGraphicsMode.TabIndex = 0;
            this.radPOSGraphicsMode.TabStop = true;
            this.radPOSGraphicsMode.Text = "Graphics";
            this.radPOSGraphicsMode.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 72);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 13);
            this.label2.TabIndex = 236;
            this.label2.Text = "Printing mode:";
            // 
            // pnlReportSettings
            // 
            this.pnlReportSettings.Enabled = false;
            this.pnlReportSettings.Location = new System.Drawing.Point(6, 21);
            this.pnlReportSettings.Name = "pnlReportSettings";
            this.pnlReportSettings.Size = new System.Drawing.Size(474, 289);
            this.pnlReportSettings.TabIndex = 244;
            // 
            // lstReportCategory
            // 
            this.lstReportCategory.FormattingEnabled = true;
            this.lstReportCategory.Location = new System.Drawing.Point(18, 21);
            this.lstReportCategory.MultiColumn = true;
            this.lstReportCategory.Name = "lstReportCategory";
            this.lstReportCategory.Size = new System.Drawing.Size(196, 355);
            this.lstReportCategory.TabIndex = 0;
            // 
            // validationProvider1
            // 
            this.validationProvider1.DXErrorProvider = null;
            this.validationProvider1.ErrorProvider = null;
            this.validationProvider1.RulesetName = "";
            this.validationProvider1.SourceTypeName = null;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // TerminalUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.c1DockingTab1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Name = "TerminalUI";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(745, 577);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).EndInit();
            this.c1DockingTab1.ResumeLayout(false);
            this.c1DockingTabPage1.ResumeLayout(false);
            this.c1DockingTabPage1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.pnlRptTemplate.ResumeLayout(false);
            this.pnlRptTemplate.PerformLayout();
            this.pnlDocNumber.ResumeLayout(false);
            this.pnlDocNumber.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.c1DockingTabPage3.ResumeLayout(false);
            this.c1DockingTabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCRMList.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPlutusVersion.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSeparator.Properties)).EndInit();
            this.c1DockingTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrintClosingPoints.Properties)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.pnlPrintingMode.ResumeLayout(false);
            this.pnlPrintingMode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Interface Implementation
        public override bool IsDirty
        {
            get
            {
                return _pmodel.IsDirty;
            }
        }

        #region MViewPart Interface
        /// <summary>
        /// Interface to unbind the UI controls from the presentattion model
        /// </summary>
        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        /// <summary>
        /// NIF implementation
        /// </summary>
        protected override void Register_Regions()
        {
        }

        /// <summary>
        /// NIF implementation
        /// </summary>
        protected override void Unregister_Regions()
        {
        }

        /// <summary>
        /// Register activities on view creation
        /// </summary>
        protected override void Register_Actions()
        {
        }

        /// <summary>
        /// Realize the requested user action
        /// </summary>
        protected override void ViewPart_Showing()
        {
            if (_action!=null)
            {
                switch (_action.Action)
                {
                    case VeldeBex.UserActions.New:
                        _pmodel.New();
                        break;

                    case VeldeBex.UserActions.Update:
                        _pmodel.Get((VeldeBex.Core.FilterCriteria)_action.ActionData);
                        break;
                    case VeldeBex.UserActions.View:
                        _pmodel.Get((VeldeBex.Core.FilterCriteria)_action.ActionData);
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion
        #endregion

        #region Keyboard Event handling

        /// <summary>
        /// Process parent keyboard event
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event data</param>
        public override void ProcessParentKeyDownEvent(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                btnCancel.PerformClick();
        }

        #endregion

        #region Button Click Events
        /// <summary>
        /// Cancel button click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
                base.HostRegion.RemoveView(base.RegisteredName,true);
        }

        /// <summary>
        /// OK button click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.Save();

                if (_action.Action == VeldeBex.UserActions.Update)
                    //Only call Remove View for update
                    base.HostRegion.RemoveView(base.RegisteredName);
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        #endregion

        #region Events
        void _pmodel_DataBindingChanged(object sender, System.EventArgs e)
        {
            SetDataBinding();
        }

        private void btnStockPointLookUp_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.LookupStockPoint();
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnDocSchemeLookUp_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.LookupPOSDocScheme();
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnGVDocSheme_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.LookupGVDocScheme();
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }
        
        private void btnPOSGraphicsPrinterLookup_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.LookupPrinters();
                
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnPOSGraphicsPrinterRemove_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.RemoveGraphicsPrinter();
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnPOSGraphicspaperSizeLookup_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.LookupPrinterPaperSizes();

            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnPOSGraphicsPaperSizeRemove_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.RemoveGraphicsPaperSize(NPOS.Types.Terminal.ReportCategory.POS);
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnPOSReportLayoutLookup_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.LookupReportLayouts();

            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }
        
        private void btnPOSReportLayoutRemove_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.RemoveReportLayout();
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnGRTPrinterAdd_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.LookupPrinters();
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnGRTPrinterRemove_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.RemoveGraphicsPrinter();
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnGRTPaperSize_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.LookupPrinterPaperSizes();
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnGRTPaperRemove_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.RemoveGraphicsPaperSize(NPOS.Types.Terminal.ReportCategory.Graphics);
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnGVAddPrinter_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.LookupPrinters();
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnGVPrinterRemove_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.RemoveGraphicsPrinter();
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnGvAddPaperSize_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.LookupPrinterPaperSizes();
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnGVRemovePaper_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.RemoveGraphicsPrinter();
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void radio_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.SendKeys.Send("+{TAB}");
            System.Windows.Forms.SendKeys.Send("{TAB}");
        }

        #region Document Scheme
        private void btnDepositeBillDocScheme_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.LookupDepositBillDocScheme();
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnRefundBillDocScheme_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.LookupRefundBillDocScheme();
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnPettyCashDocScheme_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.LookupPettyCashBillDocScheme();
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnDeliverySlip_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.LookupDeliverySlipDocScheme();
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }
        #endregion

        private void btnOutStockPointRemove_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.RemoveOutStockPoint();
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnPOSDocSchemeRemove_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.RemovePOSDocScheme();
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnGVDocSchemeRemove_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.RemoveGVDocScheme();
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnDepoditBillDocSchemeRemove_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.RemoveDepositBillDocScheme();
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnRefundBillDocSchemeRemove_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.RemoveRefundBillDocScheme();
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnPettyCashBillDocSchemeRemove_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.RemovePettyCashDocScheme();
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnDeliverySlipDocSchemeRemove_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.RemoveDeliverySlipDocScheme();
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void groupControl2_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {

        }
        #endregion

        private void btnPOSOrder_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.LookupPOSOrderDocScheme();
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnRemovePOSOrder_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.RemovePOSOrderDocScheme();
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnPayInOut_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.LookupPayInPayOutDocScheme();
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnRemovePayInOut_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.RemovePayInPayOutDocScheme();
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnPaymentDrop_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.LookupPaymentDropDocScheme();
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnRemovePaymentDrop_Click(object sender, System.EventArgs e)
        {
            try
            {
                _pmodel.RemovePaymentDropDocScheme();
            }
            catch (System.Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnOK;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCancel;
        private C1.Win.C1Command.C1DockingTab c1DockingTab1;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage1;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage2;
        private System.Windows.Forms.Label label12;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnGVDocScheme;
        private System.Windows.Forms.TextBox txtGVDocScheme;
        private System.Windows.Forms.TextBox txtPOSDocSchemeName;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnDocSchemeLookUp;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton radTerminalBlocked;
        private System.Windows.Forms.RadioButton radTerminalActive;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtStockPointName;
        private System.Windows.Forms.Label lblFirstName;
        private System.Windows.Forms.TextBox txtID;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnStockPointLookUp;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.TextBox txtInitial;
        private System.Windows.Forms.Label lblInitial;
        private System.Windows.Forms.ListBox lstReportCategory;
        private System.Windows.Forms.Label label3;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnRefundBillDocScheme;
        private System.Windows.Forms.TextBox txtRefundBillDocScheme;
        private System.Windows.Forms.TextBox txtDepositeBillDocScheme;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnDepositeBillDocScheme;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label13;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPettyCashDocScheme;
        private System.Windows.Forms.TextBox txtPettyCashDocScheme;
        private Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider validationProvider1;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.ComboBox cmbPOSMode;
        private System.Windows.Forms.Label label23;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnDeliverySlip;
        private System.Windows.Forms.TextBox txtDeliverySlipDocScheme;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPOSDocSchemeRemove;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnGVDocSchemeRemove;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnDepoditBillDocSchemeRemove;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnRefundBillDocSchemeRemove;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPettyCashBillDocSchemeRemove;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnDeliverySlipDocSchemeRemove;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnOutStockPointRemove;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage3;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private System.Windows.Forms.TextBox txtPageBreakAt;
        private System.Windows.Forms.Label label20;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPOSReportLayoutRemove;
        private System.Windows.Forms.TextBox txtPOSReportLayoutName;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPOSReportLayoutLookup;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtPOSPrintingVersion;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.RadioButton radPOSOrientationLandscape;
        private System.Windows.Forms.RadioButton radPOSOrientationPortrait;
        private System.Windows.Forms.Label label17;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPOSPaperSizeRemove;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPOSPrinterRemove;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtPOSPaperSize;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPOSPaperSizeLookup;
        private System.Windows.Forms.TextBox txtPOSPrinter;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPOSPrinterLookup;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel pnlPrintingMode;
        private System.Windows.Forms.RadioButton radPOSTextMode;
        private System.Windows.Forms.RadioButton radPOSGraphicsMode;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.GroupBox groupBox2;
        internal DevExpress.XtraEditors.LookUpEdit cmbCRMList;
        private System.Windows.Forms.CheckBox chkIsCRM;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox cmbVFDSettings;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label10;
        internal DevExpress.XtraEditors.LookUpEdit cmbPlutusVersion;
        private DevExpress.XtraEditors.TextEdit txtSeparator;
        private System.Windows.Forms.CheckBox chkPlutusIntegratedYes;
        private System.Windows.Forms.CheckBox chkIsWeighingMechineIntegrated;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Panel pnlRptTemplate;
        private System.Windows.Forms.RadioButton radRptTemplateNo;
        private System.Windows.Forms.RadioButton radRptTemplateYes;
        private System.Windows.Forms.Panel pnlDocNumber;
        private System.Windows.Forms.RadioButton radDocSchemeNo;
        private System.Windows.Forms.RadioButton radDocSchemeYes;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnRemovePOSOrder;
        private System.Windows.Forms.Label label31;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPOSOrder;
        private System.Windows.Forms.TextBox txtPOSOrderDocScheme;
        private DevExpress.XtraEditors.CheckEdit chkPrintClosingPoints;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Panel panel2;
        internal System.Windows.Forms.RadioButton radPOSOrderRptNo;
        internal System.Windows.Forms.RadioButton radPOSOrderRptYes;
        private System.Windows.Forms.Panel panel3;
        internal System.Windows.Forms.RadioButton radPOSOrderDocSchemeNo;
        internal System.Windows.Forms.RadioButton radPOSOrderDocSchemeYes;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private System.Windows.Forms.ComboBox cmbCashDrawerList;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.Label label33;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnRemovePayInOut;
        private System.Windows.Forms.Label label34;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPayInOut;
        private System.Windows.Forms.TextBox txtPayInPayOutDocScheme;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnRemovePaymentDrop;
        private System.Windows.Forms.Label label35;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPaymentDrop;
        private System.Windows.Forms.TextBox txtPaymentDropDocScheme;
        private System.Windows.Forms.Panel pnlReportSettings;
    }
}
