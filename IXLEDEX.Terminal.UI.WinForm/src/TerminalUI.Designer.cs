namespace IXLEDEX.Terminal.UI.WinForm {
    
    
    partial class TerminalUI {
        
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
        
        #region Component Designer generated code
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.btnOK = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.validationProvider1 = new Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider();
            this.txtGVDocScheme = new System.Windows.Forms.TextBox();
            this.txtPOSDocSchemeName = new System.Windows.Forms.TextBox();
            this.txtStockPointName = new System.Windows.Forms.TextBox();
            this.txtID = new System.Windows.Forms.TextBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.txtInitial = new System.Windows.Forms.TextBox();
            this.txtPOSPaperSize = new System.Windows.Forms.TextBox();
            this.txtPOSPrinter = new System.Windows.Forms.TextBox();
            this.txtPOSPrintingVersion = new System.Windows.Forms.TextBox();
            this.txtRefundBillDocScheme = new System.Windows.Forms.TextBox();
            this.txtDepositeBillDocScheme = new System.Windows.Forms.TextBox();
            this.txtPOSReportLayoutName = new System.Windows.Forms.TextBox();
            this.txtPettyCashDocScheme = new System.Windows.Forms.TextBox();
            this.txtRFIDPort = new System.Windows.Forms.TextBox();
            this.txtSeparator = new System.Windows.Forms.TextBox();
            this.c1DockingTab1 = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPage1 = new C1.Win.C1Command.C1DockingTabPage();
            this.label18 = new System.Windows.Forms.Label();
            this.chkIsWeighingMechineIntegrated = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label16 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.btnPettyCashDocScheme = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.label3 = new System.Windows.Forms.Label();
            this.btnRefundBillDocScheme = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnDepositeBillDocScheme = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.label11 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmbPlutusVersion = new System.Windows.Forms.ComboBox();
            this.chkPlutusIntegratedYes = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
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
            this.c1DockingTabPage2 = new C1.Win.C1Command.C1DockingTabPage();
            this.btnPOSReportLayoutRemove = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnPOSReportLayoutLookup = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.label7 = new System.Windows.Forms.Label();
            this.lstReportCategory = new System.Windows.Forms.ListBox();
            this.label28 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label21 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.radPOSOrientationLandscape = new System.Windows.Forms.RadioButton();
            this.radPOSOrientationPortrait = new System.Windows.Forms.RadioButton();
            this.label17 = new System.Windows.Forms.Label();
            this.btnPOSPaperSizeRemove = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnPOSPrinterRemove = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.label9 = new System.Windows.Forms.Label();
            this.btnPOSPaperSizeLookup = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnPOSPrinterLookup = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.label8 = new System.Windows.Forms.Label();
            this.pnlPrintingMode = new System.Windows.Forms.Panel();
            this.radPOSTextMode = new System.Windows.Forms.RadioButton();
            this.radPOSGraphicsMode = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).BeginInit();
            this.c1DockingTab1.SuspendLayout();
            this.c1DockingTabPage1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.c1DockingTabPage2.SuspendLayout();
            this.panel5.SuspendLayout();
            this.pnlPrintingMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(491, 462);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 30);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(597, 462);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // validationProvider1
            // 
            this.validationProvider1.ErrorProvider = this.errorProvider1;
            this.validationProvider1.RulesetName = "";
            this.validationProvider1.SourceTypeName = "NPOS.Terminal.UI.WinForm.Presentation.TerminalPresentation,NPOS.Terminal.UI.WinFo" +
                "rm";
            // 
            // txtGVDocScheme
            // 
            this.txtGVDocScheme.BackColor = System.Drawing.Color.White;
            this.txtGVDocScheme.Enabled = false;
            this.txtGVDocScheme.Location = new System.Drawing.Point(182, 180);
            this.txtGVDocScheme.MaxLength = 5;
            this.txtGVDocScheme.Name = "txtGVDocScheme";
            this.validationProvider1.SetPerformValidation(this.txtGVDocScheme, true);
            this.txtGVDocScheme.ReadOnly = true;
            this.txtGVDocScheme.Size = new System.Drawing.Size(200, 20);
            this.validationProvider1.SetSourcePropertyName(this.txtGVDocScheme, "Initial");
            this.txtGVDocScheme.TabIndex = 9;
            // 
            // txtPOSDocSchemeName
            // 
            this.txtPOSDocSchemeName.BackColor = System.Drawing.Color.White;
            this.txtPOSDocSchemeName.Enabled = false;
            this.txtPOSDocSchemeName.Location = new System.Drawing.Point(182, 154);
            this.txtPOSDocSchemeName.MaxLength = 5;
            this.txtPOSDocSchemeName.Name = "txtPOSDocSchemeName";
            this.validationProvider1.SetPerformValidation(this.txtPOSDocSchemeName, true);
            this.txtPOSDocSchemeName.ReadOnly = true;
            this.txtPOSDocSchemeName.Size = new System.Drawing.Size(200, 20);
            this.validationProvider1.SetSourcePropertyName(this.txtPOSDocSchemeName, "Initial");
            this.txtPOSDocSchemeName.TabIndex = 7;
            // 
            // txtStockPointName
            // 
            this.txtStockPointName.BackColor = System.Drawing.Color.White;
            this.txtStockPointName.Enabled = false;
            this.txtStockPointName.Location = new System.Drawing.Point(182, 96);
            this.txtStockPointName.MaxLength = 5;
            this.txtStockPointName.Name = "txtStockPointName";
            this.validationProvider1.SetPerformValidation(this.txtStockPointName, true);
            this.txtStockPointName.ReadOnly = true;
            this.txtStockPointName.Size = new System.Drawing.Size(200, 20);
            this.validationProvider1.SetSourcePropertyName(this.txtStockPointName, "Initial");
            this.txtStockPointName.TabIndex = 100000;
            // 
            // txtID
            // 
            this.txtID.BackColor = System.Drawing.Color.White;
            this.txtID.Enabled = false;
            this.txtID.Location = new System.Drawing.Point(182, 18);
            this.txtID.Name = "txtID";
            this.txtID.ReadOnly = true;
            this.txtID.Size = new System.Drawing.Size(72, 20);
            this.validationProvider1.SetSourcePropertyName(this.txtID, "");
            this.txtID.TabIndex = 0;
            // 
            // txtName
            // 
            this.txtName.BackColor = System.Drawing.Color.White;
            this.txtName.Location = new System.Drawing.Point(182, 44);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(200, 20);
            this.validationProvider1.SetSourcePropertyName(this.txtName, "Name");
            this.txtName.TabIndex = 1;
            // 
            // txtInitial
            // 
            this.txtInitial.BackColor = System.Drawing.Color.White;
            this.txtInitial.Location = new System.Drawing.Point(182, 70);
            this.txtInitial.Name = "txtInitial";
            this.validationProvider1.SetPerformValidation(this.txtInitial, true);
            this.txtInitial.Size = new System.Drawing.Size(200, 20);
            this.validationProvider1.SetSourcePropertyName(this.txtInitial, "Initial");
            this.txtInitial.TabIndex = 2;
            // 
            // txtPOSPaperSize
            // 
            this.txtPOSPaperSize.BackColor = System.Drawing.Color.White;
            this.txtPOSPaperSize.Enabled = false;
            this.txtPOSPaperSize.Location = new System.Drawing.Point(369, 195);
            this.txtPOSPaperSize.MaxLength = 5;
            this.txtPOSPaperSize.Name = "txtPOSPaperSize";
            this.validationProvider1.SetPerformValidation(this.txtPOSPaperSize, true);
            this.txtPOSPaperSize.ReadOnly = true;
            this.txtPOSPaperSize.Size = new System.Drawing.Size(239, 20);
            this.validationProvider1.SetSourcePropertyName(this.txtPOSPaperSize, "Initial");
            this.txtPOSPaperSize.TabIndex = 9;
            // 
            // txtPOSPrinter
            // 
            this.txtPOSPrinter.BackColor = System.Drawing.Color.White;
            this.txtPOSPrinter.Enabled = false;
            this.txtPOSPrinter.Location = new System.Drawing.Point(369, 165);
            this.txtPOSPrinter.MaxLength = 5;
            this.txtPOSPrinter.Name = "txtPOSPrinter";
            this.validationProvider1.SetPerformValidation(this.txtPOSPrinter, true);
            this.txtPOSPrinter.ReadOnly = true;
            this.txtPOSPrinter.Size = new System.Drawing.Size(239, 20);
            this.validationProvider1.SetSourcePropertyName(this.txtPOSPrinter, "Initial");
            this.txtPOSPrinter.TabIndex = 6;
            // 
            // txtPOSPrintingVersion
            // 
            this.txtPOSPrintingVersion.BackColor = System.Drawing.Color.White;
            this.txtPOSPrintingVersion.Enabled = false;
            this.txtPOSPrintingVersion.Location = new System.Drawing.Point(369, 135);
            this.txtPOSPrintingVersion.MaxLength = 5;
            this.txtPOSPrintingVersion.Name = "txtPOSPrintingVersion";
            this.validationProvider1.SetPerformValidation(this.txtPOSPrintingVersion, true);
            this.txtPOSPrintingVersion.ReadOnly = true;
            this.txtPOSPrintingVersion.Size = new System.Drawing.Size(239, 20);
            this.validationProvider1.SetSourcePropertyName(this.txtPOSPrintingVersion, "Initial");
            this.txtPOSPrintingVersion.TabIndex = 0;
            // 
            // txtRefundBillDocScheme
            // 
            this.txtRefundBillDocScheme.BackColor = System.Drawing.Color.White;
            this.txtRefundBillDocScheme.Enabled = false;
            this.txtRefundBillDocScheme.Location = new System.Drawing.Point(182, 232);
            this.txtRefundBillDocScheme.MaxLength = 5;
            this.txtRefundBillDocScheme.Name = "txtRefundBillDocScheme";
            this.validationProvider1.SetPerformValidation(this.txtRefundBillDocScheme, true);
            this.txtRefundBillDocScheme.ReadOnly = true;
            this.txtRefundBillDocScheme.Size = new System.Drawing.Size(200, 20);
            this.validationProvider1.SetSourcePropertyName(this.txtRefundBillDocScheme, "Initial");
            this.txtRefundBillDocScheme.TabIndex = 13;
            // 
            // txtDepositeBillDocScheme
            // 
            this.txtDepositeBillDocScheme.BackColor = System.Drawing.Color.White;
            this.txtDepositeBillDocScheme.Enabled = false;
            this.txtDepositeBillDocScheme.Location = new System.Drawing.Point(182, 206);
            this.txtDepositeBillDocScheme.MaxLength = 5;
            this.txtDepositeBillDocScheme.Name = "txtDepositeBillDocScheme";
            this.validationProvider1.SetPerformValidation(this.txtDepositeBillDocScheme, true);
            this.txtDepositeBillDocScheme.ReadOnly = true;
            this.txtDepositeBillDocScheme.Size = new System.Drawing.Size(200, 20);
            this.validationProvider1.SetSourcePropertyName(this.txtDepositeBillDocScheme, "Initial");
            this.txtDepositeBillDocScheme.TabIndex = 11;
            // 
            // txtPOSReportLayoutName
            // 
            this.txtPOSReportLayoutName.BackColor = System.Drawing.Color.White;
            this.txtPOSReportLayoutName.Enabled = false;
            this.txtPOSReportLayoutName.Location = new System.Drawing.Point(369, 73);
            this.txtPOSReportLayoutName.MaxLength = 5;
            this.txtPOSReportLayoutName.Name = "txtPOSReportLayoutName";
            this.validationProvider1.SetPerformValidation(this.txtPOSReportLayoutName, true);
            this.txtPOSReportLayoutName.ReadOnly = true;
            this.txtPOSReportLayoutName.Size = new System.Drawing.Size(239, 20);
            this.validationProvider1.SetSourcePropertyName(this.txtPOSReportLayoutName, "Initial");
            this.txtPOSReportLayoutName.TabIndex = 1;
            // 
            // txtPettyCashDocScheme
            // 
            this.txtPettyCashDocScheme.BackColor = System.Drawing.Color.White;
            this.txtPettyCashDocScheme.Enabled = false;
            this.txtPettyCashDocScheme.Location = new System.Drawing.Point(183, 258);
            this.txtPettyCashDocScheme.MaxLength = 5;
            this.txtPettyCashDocScheme.Name = "txtPettyCashDocScheme";
            this.validationProvider1.SetPerformValidation(this.txtPettyCashDocScheme, true);
            this.txtPettyCashDocScheme.ReadOnly = true;
            this.txtPettyCashDocScheme.Size = new System.Drawing.Size(200, 20);
            this.validationProvider1.SetSourcePropertyName(this.txtPettyCashDocScheme, "Initial");
            this.txtPettyCashDocScheme.TabIndex = 223;
            // 
            // txtRFIDPort
            // 
            this.txtRFIDPort.BackColor = System.Drawing.Color.White;
            this.txtRFIDPort.Location = new System.Drawing.Point(529, 316);
            this.txtRFIDPort.MaxLength = 5;
            this.txtRFIDPort.Name = "txtRFIDPort";
            this.txtRFIDPort.Size = new System.Drawing.Size(110, 20);
            this.validationProvider1.SetSourcePropertyName(this.txtRFIDPort, "");
            this.txtRFIDPort.TabIndex = 12;
            // 
            // txtSeparator
            // 
            this.txtSeparator.BackColor = System.Drawing.Color.White;
            this.txtSeparator.Enabled = false;
            this.txtSeparator.Location = new System.Drawing.Point(301, 383);
            this.txtSeparator.MaxLength = 1;
            this.txtSeparator.Name = "txtSeparator";
            this.validationProvider1.SetPerformValidation(this.txtSeparator, true);
            this.txtSeparator.Size = new System.Drawing.Size(21, 20);
            this.validationProvider1.SetSourcePropertyName(this.txtSeparator, "BarcodeSeparator");
            this.txtSeparator.TabIndex = 14;
            // 
            // c1DockingTab1
            // 
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage1);
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage2);
            this.c1DockingTab1.Location = new System.Drawing.Point(8, 8);
            this.c1DockingTab1.Name = "c1DockingTab1";
            this.c1DockingTab1.Size = new System.Drawing.Size(690, 445);
            this.c1DockingTab1.TabIndex = 0;
            this.c1DockingTab1.TabsSpacing = 0;
            this.c1DockingTab1.TabStyle = C1.Win.C1Command.TabStyleEnum.VisualStudio2005;
            this.c1DockingTab1.VisualStyle = C1.Win.C1Command.VisualStyle.Office2010Blue;
            this.c1DockingTab1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
            // 
            // c1DockingTabPage1
            // 
            this.c1DockingTabPage1.BackColor = System.Drawing.Color.Linen;
            this.c1DockingTabPage1.Controls.Add(this.label18);
            this.c1DockingTabPage1.Controls.Add(this.txtSeparator);
            this.c1DockingTabPage1.Controls.Add(this.chkIsWeighingMechineIntegrated);
            this.c1DockingTabPage1.Controls.Add(this.groupBox4);
            this.c1DockingTabPage1.Controls.Add(this.label16);
            this.c1DockingTabPage1.Controls.Add(this.groupBox2);
            this.c1DockingTabPage1.Controls.Add(this.label15);
            this.c1DockingTabPage1.Controls.Add(this.label14);
            this.c1DockingTabPage1.Controls.Add(this.txtRFIDPort);
            this.c1DockingTabPage1.Controls.Add(this.label13);
            this.c1DockingTabPage1.Controls.Add(this.btnPettyCashDocScheme);
            this.c1DockingTabPage1.Controls.Add(this.txtPettyCashDocScheme);
            this.c1DockingTabPage1.Controls.Add(this.label3);
            this.c1DockingTabPage1.Controls.Add(this.btnRefundBillDocScheme);
            this.c1DockingTabPage1.Controls.Add(this.txtRefundBillDocScheme);
            this.c1DockingTabPage1.Controls.Add(this.txtDepositeBillDocScheme);
            this.c1DockingTabPage1.Controls.Add(this.btnDepositeBillDocScheme);
            this.c1DockingTabPage1.Controls.Add(this.label11);
            this.c1DockingTabPage1.Controls.Add(this.groupBox1);
            this.c1DockingTabPage1.Controls.Add(this.cmbPlutusVersion);
            this.c1DockingTabPage1.Controls.Add(this.chkPlutusIntegratedYes);
            this.c1DockingTabPage1.Controls.Add(this.label10);
            this.c1DockingTabPage1.Controls.Add(this.label19);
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
            this.c1DockingTabPage1.Size = new System.Drawing.Size(684, 416);
            this.c1DockingTabPage1.TabIndex = 0;
            this.c1DockingTabPage1.Text = "Terminal";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(239, 386);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(56, 13);
            this.label18.TabIndex = 233;
            this.label18.Text = "Separator:";
            // 
            // chkIsWeighingMechineIntegrated
            // 
            this.chkIsWeighingMechineIntegrated.AutoSize = true;
            this.chkIsWeighingMechineIntegrated.Location = new System.Drawing.Point(186, 385);
            this.chkIsWeighingMechineIntegrated.Name = "chkIsWeighingMechineIntegrated";
            this.chkIsWeighingMechineIntegrated.Size = new System.Drawing.Size(44, 17);
            this.chkIsWeighingMechineIntegrated.TabIndex = 13;
            this.chkIsWeighingMechineIntegrated.Text = "Yes";
            this.chkIsWeighingMechineIntegrated.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.BackColor = System.Drawing.Color.Linen;
            this.groupBox4.Location = new System.Drawing.Point(185, 373);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(199, 4);
            this.groupBox4.TabIndex = 229;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = " ";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.ForeColor = System.Drawing.Color.Black;
            this.label16.Location = new System.Drawing.Point(16, 369);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(150, 13);
            this.label16.TabIndex = 230;
            this.label16.Text = "Weighing machine integration:";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.BackColor = System.Drawing.Color.Linen;
            this.groupBox2.Location = new System.Drawing.Point(529, 302);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(121, 5);
            this.groupBox2.TabIndex = 227;
            this.groupBox2.TabStop = false;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.ForeColor = System.Drawing.Color.Black;
            this.label15.Location = new System.Drawing.Point(430, 298);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(99, 13);
            this.label15.TabIndex = 228;
            this.label15.Text = "RFID configuration:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(431, 319);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(57, 13);
            this.label14.TabIndex = 226;
            this.label14.Text = "RFID Port:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(18, 261);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(153, 13);
            this.label13.TabIndex = 224;
            this.label13.Text = "Petty Cash Document scheme:";
            // 
            // btnPettyCashDocScheme
            // 
            this.btnPettyCashDocScheme.Location = new System.Drawing.Point(387, 256);
            this.btnPettyCashDocScheme.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnPettyCashDocScheme.Name = "btnPettyCashDocScheme";
            this.btnPettyCashDocScheme.Size = new System.Drawing.Size(23, 23);
            this.btnPettyCashDocScheme.TabIndex = 9;
            this.btnPettyCashDocScheme.Text = "...";
            this.btnPettyCashDocScheme.UseVisualStyleBackColor = true;
            this.btnPettyCashDocScheme.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnPettyCashDocScheme.Click += new System.EventHandler(this.btnPettyCashDocScheme_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(17, 235);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(153, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Refund Bill Document scheme:";
            // 
            // btnRefundBillDocScheme
            // 
            this.btnRefundBillDocScheme.Location = new System.Drawing.Point(386, 230);
            this.btnRefundBillDocScheme.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnRefundBillDocScheme.Name = "btnRefundBillDocScheme";
            this.btnRefundBillDocScheme.Size = new System.Drawing.Size(23, 23);
            this.btnRefundBillDocScheme.TabIndex = 8;
            this.btnRefundBillDocScheme.Text = "...";
            this.btnRefundBillDocScheme.UseVisualStyleBackColor = true;
            this.btnRefundBillDocScheme.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnRefundBillDocScheme.Click += new System.EventHandler(this.btnRefundBillDocScheme_Click);
            // 
            // btnDepositeBillDocScheme
            // 
            this.btnDepositeBillDocScheme.Location = new System.Drawing.Point(386, 204);
            this.btnDepositeBillDocScheme.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnDepositeBillDocScheme.Name = "btnDepositeBillDocScheme";
            this.btnDepositeBillDocScheme.Size = new System.Drawing.Size(23, 23);
            this.btnDepositeBillDocScheme.TabIndex = 7;
            this.btnDepositeBillDocScheme.Text = "...";
            this.btnDepositeBillDocScheme.UseVisualStyleBackColor = true;
            this.btnDepositeBillDocScheme.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnDepositeBillDocScheme.Click += new System.EventHandler(this.btnDepositeBillDocScheme_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(17, 209);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(154, 13);
            this.label11.TabIndex = 7;
            this.label11.Text = "Deposit Bill Document scheme:";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.BackColor = System.Drawing.Color.Linen;
            this.groupBox1.Location = new System.Drawing.Point(185, 298);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 5);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            // 
            // cmbPlutusVersion
            // 
            this.cmbPlutusVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPlutusVersion.FormattingEnabled = true;
            this.cmbPlutusVersion.Items.AddRange(new object[] {
            "1.3.7"});
            this.cmbPlutusVersion.Location = new System.Drawing.Point(185, 332);
            this.cmbPlutusVersion.Name = "cmbPlutusVersion";
            this.cmbPlutusVersion.Size = new System.Drawing.Size(200, 21);
            this.cmbPlutusVersion.TabIndex = 11;
            // 
            // chkPlutusIntegratedYes
            // 
            this.chkPlutusIntegratedYes.AutoSize = true;
            this.chkPlutusIntegratedYes.Location = new System.Drawing.Point(185, 309);
            this.chkPlutusIntegratedYes.Name = "chkPlutusIntegratedYes";
            this.chkPlutusIntegratedYes.Size = new System.Drawing.Size(44, 17);
            this.chkPlutusIntegratedYes.TabIndex = 10;
            this.chkPlutusIntegratedYes.Text = "Yes";
            this.chkPlutusIntegratedYes.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Location = new System.Drawing.Point(17, 294);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(91, 13);
            this.label10.TabIndex = 27;
            this.label10.Text = "Plutus integration:";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(185, 335);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(45, 13);
            this.label19.TabIndex = 10;
            this.label19.Text = "Version:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(18, 183);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(117, 13);
            this.label12.TabIndex = 6;
            this.label12.Text = "GV Document scheme:";
            // 
            // btnGVDocScheme
            // 
            this.btnGVDocScheme.Location = new System.Drawing.Point(386, 178);
            this.btnGVDocScheme.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnGVDocScheme.Name = "btnGVDocScheme";
            this.btnGVDocScheme.Size = new System.Drawing.Size(23, 23);
            this.btnGVDocScheme.TabIndex = 6;
            this.btnGVDocScheme.Text = "...";
            this.btnGVDocScheme.UseVisualStyleBackColor = true;
            this.btnGVDocScheme.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnGVDocScheme.Click += new System.EventHandler(this.btnGVDocSheme_Click);
            // 
            // btnDocSchemeLookUp
            // 
            this.btnDocSchemeLookUp.Location = new System.Drawing.Point(386, 152);
            this.btnDocSchemeLookUp.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnDocSchemeLookUp.Name = "btnDocSchemeLookUp";
            this.btnDocSchemeLookUp.Size = new System.Drawing.Size(23, 23);
            this.btnDocSchemeLookUp.TabIndex = 5;
            this.btnDocSchemeLookUp.Text = "...";
            this.btnDocSchemeLookUp.UseVisualStyleBackColor = true;
            this.btnDocSchemeLookUp.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnDocSchemeLookUp.Click += new System.EventHandler(this.btnDocSchemeLookUp_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(18, 157);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(124, 13);
            this.label6.TabIndex = 5;
            this.label6.Text = "POS Document scheme:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radTerminalBlocked);
            this.panel1.Controls.Add(this.radTerminalActive);
            this.panel1.Location = new System.Drawing.Point(182, 122);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(150, 22);
            this.panel1.TabIndex = 4;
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
            this.label1.Location = new System.Drawing.Point(17, 127);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(87, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Terminal access:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(16, 21);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(21, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "ID:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(17, 99);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(82, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Out stock point:";
            // 
            // lblFirstName
            // 
            this.lblFirstName.AutoSize = true;
            this.lblFirstName.Location = new System.Drawing.Point(17, 47);
            this.lblFirstName.Name = "lblFirstName";
            this.lblFirstName.Size = new System.Drawing.Size(84, 13);
            this.lblFirstName.TabIndex = 1;
            this.lblFirstName.Text = "Computer name:";
            // 
            // btnStockPointLookUp
            // 
            this.btnStockPointLookUp.Location = new System.Drawing.Point(386, 94);
            this.btnStockPointLookUp.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnStockPointLookUp.Name = "btnStockPointLookUp";
            this.btnStockPointLookUp.Size = new System.Drawing.Size(23, 23);
            this.btnStockPointLookUp.TabIndex = 3;
            this.btnStockPointLookUp.Text = "...";
            this.btnStockPointLookUp.UseVisualStyleBackColor = true;
            this.btnStockPointLookUp.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnStockPointLookUp.Click += new System.EventHandler(this.btnStockPointLookUp_Click);
            // 
            // lblInitial
            // 
            this.lblInitial.AutoSize = true;
            this.lblInitial.Location = new System.Drawing.Point(17, 73);
            this.lblInitial.Name = "lblInitial";
            this.lblInitial.Size = new System.Drawing.Size(34, 13);
            this.lblInitial.TabIndex = 2;
            this.lblInitial.Text = "Initial:";
            // 
            // c1DockingTabPage2
            // 
            this.c1DockingTabPage2.BackColor = System.Drawing.Color.Linen;
            this.c1DockingTabPage2.Controls.Add(this.btnPOSReportLayoutRemove);
            this.c1DockingTabPage2.Controls.Add(this.txtPOSReportLayoutName);
            this.c1DockingTabPage2.Controls.Add(this.btnPOSReportLayoutLookup);
            this.c1DockingTabPage2.Controls.Add(this.label7);
            this.c1DockingTabPage2.Controls.Add(this.lstReportCategory);
            this.c1DockingTabPage2.Controls.Add(this.txtPOSPrintingVersion);
            this.c1DockingTabPage2.Controls.Add(this.label28);
            this.c1DockingTabPage2.Controls.Add(this.groupBox3);
            this.c1DockingTabPage2.Controls.Add(this.label21);
            this.c1DockingTabPage2.Controls.Add(this.panel5);
            this.c1DockingTabPage2.Controls.Add(this.label17);
            this.c1DockingTabPage2.Controls.Add(this.btnPOSPaperSizeRemove);
            this.c1DockingTabPage2.Controls.Add(this.btnPOSPrinterRemove);
            this.c1DockingTabPage2.Controls.Add(this.label9);
            this.c1DockingTabPage2.Controls.Add(this.txtPOSPaperSize);
            this.c1DockingTabPage2.Controls.Add(this.btnPOSPaperSizeLookup);
            this.c1DockingTabPage2.Controls.Add(this.txtPOSPrinter);
            this.c1DockingTabPage2.Controls.Add(this.btnPOSPrinterLookup);
            this.c1DockingTabPage2.Controls.Add(this.label8);
            this.c1DockingTabPage2.Controls.Add(this.pnlPrintingMode);
            this.c1DockingTabPage2.Controls.Add(this.label2);
            this.c1DockingTabPage2.Location = new System.Drawing.Point(2, 25);
            this.c1DockingTabPage2.Name = "c1DockingTabPage2";
            this.c1DockingTabPage2.Padding = new System.Windows.Forms.Padding(15);
            this.c1DockingTabPage2.Size = new System.Drawing.Size(684, 416);
            this.c1DockingTabPage2.TabIndex = 0;
            this.c1DockingTabPage2.Text = "Report";
            // 
            // btnPOSReportLayoutRemove
            // 
            this.btnPOSReportLayoutRemove.Location = new System.Drawing.Point(642, 71);
            this.btnPOSReportLayoutRemove.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnPOSReportLayoutRemove.Name = "btnPOSReportLayoutRemove";
            this.btnPOSReportLayoutRemove.Size = new System.Drawing.Size(23, 23);
            this.btnPOSReportLayoutRemove.TabIndex = 3;
            this.btnPOSReportLayoutRemove.Text = "x";
            this.btnPOSReportLayoutRemove.UseVisualStyleBackColor = true;
            this.btnPOSReportLayoutRemove.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnPOSReportLayoutRemove.Click += new System.EventHandler(this.btnPOSReportLayoutRemove_Click);
            // 
            // btnPOSReportLayoutLookup
            // 
            this.btnPOSReportLayoutLookup.Location = new System.Drawing.Point(613, 71);
            this.btnPOSReportLayoutLookup.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnPOSReportLayoutLookup.Name = "btnPOSReportLayoutLookup";
            this.btnPOSReportLayoutLookup.Size = new System.Drawing.Size(23, 23);
            this.btnPOSReportLayoutLookup.TabIndex = 2;
            this.btnPOSReportLayoutLookup.Text = "...";
            this.btnPOSReportLayoutLookup.UseVisualStyleBackColor = true;
            this.btnPOSReportLayoutLookup.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnPOSReportLayoutLookup.Click += new System.EventHandler(this.btnPOSReportLayoutLookup_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(242, 76);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(74, 13);
            this.label7.TabIndex = 220;
            this.label7.Text = "Report format:";
            // 
            // lstReportCategory
            // 
            this.lstReportCategory.FormattingEnabled = true;
            this.lstReportCategory.Location = new System.Drawing.Point(18, 18);
            this.lstReportCategory.MultiColumn = true;
            this.lstReportCategory.Name = "lstReportCategory";
            this.lstReportCategory.Size = new System.Drawing.Size(203, 342);
            this.lstReportCategory.TabIndex = 0;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(242, 138);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(119, 13);
            this.label28.TabIndex = 214;
            this.label28.Text = "Printing Engine Version:";
            // 
            // groupBox3
            // 
            this.groupBox3.Location = new System.Drawing.Point(330, 40);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(335, 7);
            this.groupBox3.TabIndex = 161;
            this.groupBox3.TabStop = false;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.ForeColor = System.Drawing.Color.Maroon;
            this.label21.Location = new System.Drawing.Point(242, 38);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(81, 13);
            this.label21.TabIndex = 160;
            this.label21.Text = "Report settings:";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.radPOSOrientationLandscape);
            this.panel5.Controls.Add(this.radPOSOrientationPortrait);
            this.panel5.Location = new System.Drawing.Point(369, 225);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(235, 22);
            this.panel5.TabIndex = 12;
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
            this.label17.Location = new System.Drawing.Point(242, 229);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(90, 13);
            this.label17.TabIndex = 158;
            this.label17.Text = "Paper orientation:";
            // 
            // btnPOSPaperSizeRemove
            // 
            this.btnPOSPaperSizeRemove.Location = new System.Drawing.Point(643, 193);
            this.btnPOSPaperSizeRemove.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnPOSPaperSizeRemove.Name = "btnPOSPaperSizeRemove";
            this.btnPOSPaperSizeRemove.Size = new System.Drawing.Size(23, 23);
            this.btnPOSPaperSizeRemove.TabIndex = 11;
            this.btnPOSPaperSizeRemove.Text = "x";
            this.btnPOSPaperSizeRemove.UseVisualStyleBackColor = true;
            this.btnPOSPaperSizeRemove.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnPOSPaperSizeRemove.Click += new System.EventHandler(this.btnPOSGraphicsPaperSizeRemove_Click);
            // 
            // btnPOSPrinterRemove
            // 
            this.btnPOSPrinterRemove.Location = new System.Drawing.Point(642, 163);
            this.btnPOSPrinterRemove.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnPOSPrinterRemove.Name = "btnPOSPrinterRemove";
            this.btnPOSPrinterRemove.Size = new System.Drawing.Size(23, 23);
            this.btnPOSPrinterRemove.TabIndex = 8;
            this.btnPOSPrinterRemove.Text = "x";
            this.btnPOSPrinterRemove.UseVisualStyleBackColor = true;
            this.btnPOSPrinterRemove.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnPOSPrinterRemove.Click += new System.EventHandler(this.btnPOSGraphicsPrinterRemove_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(242, 198);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(59, 13);
            this.label9.TabIndex = 157;
            this.label9.Text = "Paper size:";
            // 
            // btnPOSPaperSizeLookup
            // 
            this.btnPOSPaperSizeLookup.Location = new System.Drawing.Point(614, 193);
            this.btnPOSPaperSizeLookup.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnPOSPaperSizeLookup.Name = "btnPOSPaperSizeLookup";
            this.btnPOSPaperSizeLookup.Size = new System.Drawing.Size(23, 23);
            this.btnPOSPaperSizeLookup.TabIndex = 10;
            this.btnPOSPaperSizeLookup.Text = "...";
            this.btnPOSPaperSizeLookup.UseVisualStyleBackColor = true;
            this.btnPOSPaperSizeLookup.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnPOSPaperSizeLookup.Click += new System.EventHandler(this.btnPOSGraphicspaperSizeLookup_Click);
            // 
            // btnPOSPrinterLookup
            // 
            this.btnPOSPrinterLookup.Location = new System.Drawing.Point(613, 163);
            this.btnPOSPrinterLookup.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnPOSPrinterLookup.Name = "btnPOSPrinterLookup";
            this.btnPOSPrinterLookup.Size = new System.Drawing.Size(23, 23);
            this.btnPOSPrinterLookup.TabIndex = 7;
            this.btnPOSPrinterLookup.Text = "...";
            this.btnPOSPrinterLookup.UseVisualStyleBackColor = true;
            this.btnPOSPrinterLookup.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnPOSPrinterLookup.Click += new System.EventHandler(this.btnPOSGraphicsPrinterLookup_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(242, 168);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(40, 13);
            this.label8.TabIndex = 156;
            this.label8.Text = "Printer:";
            // 
            // pnlPrintingMode
            // 
            this.pnlPrintingMode.Controls.Add(this.radPOSTextMode);
            this.pnlPrintingMode.Controls.Add(this.radPOSGraphicsMode);
            this.pnlPrintingMode.Location = new System.Drawing.Point(369, 103);
            this.pnlPrintingMode.Name = "pnlPrintingMode";
            this.pnlPrintingMode.Size = new System.Drawing.Size(235, 22);
            this.pnlPrintingMode.TabIndex = 4;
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
            this.label2.Location = new System.Drawing.Point(242, 107);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 13);
            this.label2.TabIndex = 153;
            this.label2.Text = "Printing mode:";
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
            this.Size = new System.Drawing.Size(710, 507);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).EndInit();
            this.c1DockingTab1.ResumeLayout(false);
            this.c1DockingTabPage1.ResumeLayout(false);
            this.c1DockingTabPage1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.c1DockingTabPage2.ResumeLayout(false);
            this.c1DockingTabPage2.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.pnlPrintingMode.ResumeLayout(false);
            this.pnlPrintingMode.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnOK;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCancel;
        private Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider validationProvider1;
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
        private System.Windows.Forms.CheckBox chkPlutusIntegratedYes;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.ComboBox cmbPlutusVersion;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label21;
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
        private System.Windows.Forms.TextBox txtPOSPrintingVersion;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListBox lstReportCategory;
        private System.Windows.Forms.Label label3;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnRefundBillDocScheme;
        private System.Windows.Forms.TextBox txtRefundBillDocScheme;
        private System.Windows.Forms.TextBox txtDepositeBillDocScheme;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnDepositeBillDocScheme;
        private System.Windows.Forms.Label label11;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPOSReportLayoutRemove;
        private System.Windows.Forms.TextBox txtPOSReportLayoutName;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPOSReportLayoutLookup;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label13;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPettyCashDocScheme;
        private System.Windows.Forms.TextBox txtPettyCashDocScheme;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox txtRFIDPort;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox txtSeparator;
        private System.Windows.Forms.CheckBox chkIsWeighingMechineIntegrated;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label16;
    }
}
