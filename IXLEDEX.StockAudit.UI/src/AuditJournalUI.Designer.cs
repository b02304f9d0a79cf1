namespace IXLEDEX.StockAudit.UI
{
    partial class AuditJournalUI
    {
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
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label15 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtSchedule = new System.Windows.Forms.TextBox();
            this.dtpAuditEndDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.lblAuditEndDate = new System.Windows.Forms.Label();
            this.dtpAuditStrdate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.dtpBookStkDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.lblAuditStDate = new System.Windows.Forms.Label();
            this.btnSelectAuditPlan = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.lblSchedule = new System.Windows.Forms.Label();
            this.txtID = new System.Windows.Forms.TextBox();
            this.lblId = new System.Windows.Forms.Label();
            this.lbAuditPlan = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.btnClose = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnOk = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnSelectNumberingScheme = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.dtpDocDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.btnTransferTo = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.label17 = new System.Windows.Forms.Label();
            this.txtTransferTo = new System.Windows.Forms.TextBox();
            this.btnTransferFrom = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.lblTransferFrom = new System.Windows.Forms.Label();
            this.txtTranferFrom = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtDocNo = new System.Windows.Forms.TextBox();
            this.txtStatus = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tabctlSTF = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPage1 = new C1.Win.C1Command.C1DockingTabPage();
            this.lblBookStockDate = new DevExpress.XtraEditors.LabelControl();
            this.label8 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.btnRemoveStockPoint = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.label9 = new System.Windows.Forms.Label();
            this.btnStockPoint = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.txtStockPoint = new System.Windows.Forms.TextBox();
            this.chkPostStock = new System.Windows.Forms.CheckBox();
            this.lblstockPostingStatus = new DevExpress.XtraEditors.LabelControl();
            this.lblStockPostingStatusStatement = new DevExpress.XtraEditors.LabelControl();
            this.lnkConstructJournalName = new System.Windows.Forms.LinkLabel();
            this.label7 = new System.Windows.Forms.Label();
            this.txtJournalName = new System.Windows.Forms.TextBox();
            this.txtRemarks = new System.Windows.Forms.TextBox();
            this.c1DockingTabPage3 = new C1.Win.C1Command.C1DockingTabPage();
            this.txtAssortmentCriteria = new System.Windows.Forms.TextBox();
            this.flexAssortments = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.c1DockingTabPage2 = new C1.Win.C1Command.C1DockingTabPage();
            this.pvcAuditJournalItem = new DevExpress.XtraPivotGrid.PivotGridControl();
            this.auditJournalItemDataTableBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.fieldStockPointName1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldDivision1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldSection1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldDepartment1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldBarCode = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldItemName1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldBookQty1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldPhyQty1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldDiffQty1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldMRP1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldBookMRPAmt1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldPhyMRPAmt1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldDiffMRPAmt1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.veldeBexDateTimeEdit1 = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.validationProvider1 = new Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.btnPrintPreview = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnPrev = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnNext = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.lblComplete = new System.Windows.Forms.Label();
            this.lblClose = new System.Windows.Forms.Label();
            this.lblLock = new System.Windows.Forms.Label();
            this.lblActive = new System.Windows.Forms.Label();
            this.lblOpen = new System.Windows.Forms.Label();
            this.btnRefresh = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            ((System.ComponentModel.ISupportInitialize)(this.dtpAuditEndDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpAuditStrdate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpBookStkDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpDocDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabctlSTF)).BeginInit();
            this.tabctlSTF.SuspendLayout();
            this.c1DockingTabPage1.SuspendLayout();
            this.c1DockingTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexAssortments)).BeginInit();
            this.c1DockingTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pvcAuditJournalItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.auditJournalItemDataTableBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.veldeBexDateTimeEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(18, 215);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(63, 13);
            this.label15.TabIndex = 112;
            this.label15.Text = "Audit dates:";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.BackColor = System.Drawing.Color.Linen;
            this.groupBox1.Location = new System.Drawing.Point(84, 219);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(488, 5);
            this.groupBox1.TabIndex = 113;
            this.groupBox1.TabStop = false;
            // 
            // txtSchedule
            // 
            this.txtSchedule.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSchedule.BackColor = System.Drawing.Color.White;
            this.txtSchedule.Enabled = false;
            this.txtSchedule.Location = new System.Drawing.Point(99, 116);
            this.txtSchedule.Name = "txtSchedule";
            this.txtSchedule.ReadOnly = true;
            this.txtSchedule.Size = new System.Drawing.Size(170, 20);
            this.txtSchedule.TabIndex = 4;
            // 
            // dtpAuditEndDate
            // 
            this.dtpAuditEndDate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpAuditEndDate.Calendar.DayNameLength = 1;
            this.dtpAuditEndDate.ErrorInfo.ShowErrorMessage = false;
            this.dtpAuditEndDate.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.dtpAuditEndDate.Location = new System.Drawing.Point(141, 289);
            this.dtpAuditEndDate.Name = "dtpAuditEndDate";
            this.validationProvider1.SetPerformValidation(this.dtpAuditEndDate, true);
            this.dtpAuditEndDate.Size = new System.Drawing.Size(170, 20);
            this.validationProvider1.SetSourcePropertyName(this.dtpAuditEndDate, "AuditEndDate");
            this.dtpAuditEndDate.TabIndex = 10;
            this.dtpAuditEndDate.Tag = null;
            this.dtpAuditEndDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.validationProvider1.SetValidatedProperty(this.dtpAuditEndDate, "Value");
            this.dtpAuditEndDate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.dtpAuditEndDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            // 
            // lblAuditEndDate
            // 
            this.lblAuditEndDate.AutoSize = true;
            this.lblAuditEndDate.Location = new System.Drawing.Point(18, 293);
            this.lblAuditEndDate.Name = "lblAuditEndDate";
            this.lblAuditEndDate.Size = new System.Drawing.Size(79, 13);
            this.lblAuditEndDate.TabIndex = 37;
            this.lblAuditEndDate.Text = "Audit end date:";
            // 
            // dtpAuditStrdate
            // 
            this.dtpAuditStrdate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpAuditStrdate.Calendar.DayNameLength = 1;
            this.dtpAuditStrdate.ErrorInfo.ShowErrorMessage = false;
            this.dtpAuditStrdate.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.dtpAuditStrdate.Location = new System.Drawing.Point(141, 262);
            this.dtpAuditStrdate.Name = "dtpAuditStrdate";
            this.validationProvider1.SetPerformValidation(this.dtpAuditStrdate, true);
            this.dtpAuditStrdate.Size = new System.Drawing.Size(170, 20);
            this.validationProvider1.SetSourcePropertyName(this.dtpAuditStrdate, "AuditStartDate");
            this.dtpAuditStrdate.TabIndex = 9;
            this.dtpAuditStrdate.Tag = null;
            this.dtpAuditStrdate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.validationProvider1.SetValidatedProperty(this.dtpAuditStrdate, "Value");
            this.dtpAuditStrdate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.dtpAuditStrdate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 239);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 13);
            this.label1.TabIndex = 36;
            this.label1.Text = "Stock will be posted on:";
            // 
            // dtpBookStkDate
            // 
            this.dtpBookStkDate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpBookStkDate.Calendar.DayNameLength = 1;
            this.dtpBookStkDate.ErrorInfo.ShowErrorMessage = false;
            this.dtpBookStkDate.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.dtpBookStkDate.Location = new System.Drawing.Point(141, 235);
            this.dtpBookStkDate.Name = "dtpBookStkDate";
            this.dtpBookStkDate.Size = new System.Drawing.Size(170, 20);
            this.validationProvider1.SetSourcePropertyName(this.dtpBookStkDate, "");
            this.dtpBookStkDate.TabIndex = 8;
            this.dtpBookStkDate.Tag = null;
            this.dtpBookStkDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.validationProvider1.SetValidatedProperty(this.dtpBookStkDate, "");
            this.dtpBookStkDate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.dtpBookStkDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            // 
            // lblAuditStDate
            // 
            this.lblAuditStDate.AutoSize = true;
            this.lblAuditStDate.Location = new System.Drawing.Point(18, 266);
            this.lblAuditStDate.Name = "lblAuditStDate";
            this.lblAuditStDate.Size = new System.Drawing.Size(81, 13);
            this.lblAuditStDate.TabIndex = 34;
            this.lblAuditStDate.Text = "Audit start date:";
            // 
            // btnSelectAuditPlan
            // 
            this.btnSelectAuditPlan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectAuditPlan.Location = new System.Drawing.Point(472, 65);
            this.btnSelectAuditPlan.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnSelectAuditPlan.Name = "btnSelectAuditPlan";
            this.btnSelectAuditPlan.Size = new System.Drawing.Size(100, 23);
            this.btnSelectAuditPlan.TabIndex = 3;
            this.btnSelectAuditPlan.Text = "Select &Plan";
            this.btnSelectAuditPlan.UseVisualStyleBackColor = true;
            this.btnSelectAuditPlan.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnSelectAuditPlan.Click += new System.EventHandler(this.btnSelectAuditPlan_Click);
            // 
            // lblSchedule
            // 
            this.lblSchedule.AutoSize = true;
            this.lblSchedule.Location = new System.Drawing.Point(18, 120);
            this.lblSchedule.Name = "lblSchedule";
            this.lblSchedule.Size = new System.Drawing.Size(55, 13);
            this.lblSchedule.TabIndex = 31;
            this.lblSchedule.Text = "Schedule:";
            // 
            // txtID
            // 
            this.txtID.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtID.BackColor = System.Drawing.Color.White;
            this.txtID.Enabled = false;
            this.txtID.Location = new System.Drawing.Point(99, 14);
            this.txtID.Name = "txtID";
            this.txtID.ReadOnly = true;
            this.txtID.Size = new System.Drawing.Size(170, 20);
            this.txtID.TabIndex = 0;
            // 
            // lblId
            // 
            this.lblId.AutoSize = true;
            this.lblId.Location = new System.Drawing.Point(18, 18);
            this.lblId.Name = "lblId";
            this.lblId.Size = new System.Drawing.Size(21, 13);
            this.lblId.TabIndex = 30;
            this.lblId.Text = "ID:";
            // 
            // lbAuditPlan
            // 
            this.lbAuditPlan.AutoSize = true;
            this.lbAuditPlan.Location = new System.Drawing.Point(18, 70);
            this.lbAuditPlan.Name = "lbAuditPlan";
            this.lbAuditPlan.Size = new System.Drawing.Size(57, 13);
            this.lbAuditPlan.TabIndex = 26;
            this.lbAuditPlan.Text = "Audit plan:";
            // 
            // txtName
            // 
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtName.BackColor = System.Drawing.Color.White;
            this.txtName.Enabled = false;
            this.txtName.Location = new System.Drawing.Point(99, 66);
            this.txtName.Name = "txtName";
            this.txtName.ReadOnly = true;
            this.txtName.Size = new System.Drawing.Size(367, 20);
            this.txtName.TabIndex = 2;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(498, 529);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 30);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "&Cancel";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.VisualStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnClose.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(392, 529);
            this.btnOk.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(100, 30);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "&Save";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.VisualStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnOk.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnOk.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnSelectNumberingScheme
            // 
            this.btnSelectNumberingScheme.Location = new System.Drawing.Point(336, 42);
            this.btnSelectNumberingScheme.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnSelectNumberingScheme.Name = "btnSelectNumberingScheme";
            this.btnSelectNumberingScheme.Size = new System.Drawing.Size(100, 23);
            this.btnSelectNumberingScheme.TabIndex = 0;
            this.btnSelectNumberingScheme.Text = "&Select scheme";
            this.btnSelectNumberingScheme.UseVisualStyleBackColor = true;
            this.btnSelectNumberingScheme.VisualStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnSelectNumberingScheme.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
            // 
            // dtpDocDate
            // 
            this.dtpDocDate.Calendar.DayNameLength = 1;
            this.dtpDocDate.ErrorInfo.ShowErrorMessage = false;
            this.dtpDocDate.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.dtpDocDate.Location = new System.Drawing.Point(130, 70);
            this.dtpDocDate.Name = "dtpDocDate";
            this.dtpDocDate.Size = new System.Drawing.Size(150, 20);
            this.dtpDocDate.TabIndex = 1;
            this.dtpDocDate.Tag = null;
            this.dtpDocDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtpDocDate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.dtpDocDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            // 
            // btnTransferTo
            // 
            this.btnTransferTo.Location = new System.Drawing.Point(436, 201);
            this.btnTransferTo.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnTransferTo.Name = "btnTransferTo";
            this.btnTransferTo.Size = new System.Drawing.Size(23, 23);
            this.btnTransferTo.TabIndex = 3;
            this.btnTransferTo.Text = "...";
            this.btnTransferTo.UseVisualStyleBackColor = true;
            this.btnTransferTo.VisualStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnTransferTo.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(15, 206);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(61, 13);
            this.label17.TabIndex = 117;
            this.label17.Text = "Transfer to:";
            // 
            // txtTransferTo
            // 
            this.txtTransferTo.BackColor = System.Drawing.Color.White;
            this.txtTransferTo.Enabled = false;
            this.txtTransferTo.Location = new System.Drawing.Point(130, 203);
            this.txtTransferTo.Name = "txtTransferTo";
            this.txtTransferTo.Size = new System.Drawing.Size(300, 20);
            this.txtTransferTo.TabIndex = 6;
            this.txtTransferTo.TabStop = false;
            // 
            // btnTransferFrom
            // 
            this.btnTransferFrom.Location = new System.Drawing.Point(436, 175);
            this.btnTransferFrom.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnTransferFrom.Name = "btnTransferFrom";
            this.btnTransferFrom.Size = new System.Drawing.Size(23, 23);
            this.btnTransferFrom.TabIndex = 2;
            this.btnTransferFrom.Text = "...";
            this.btnTransferFrom.UseVisualStyleBackColor = true;
            this.btnTransferFrom.VisualStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnTransferFrom.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
            // 
            // lblTransferFrom
            // 
            this.lblTransferFrom.AutoSize = true;
            this.lblTransferFrom.Location = new System.Drawing.Point(15, 180);
            this.lblTransferFrom.Name = "lblTransferFrom";
            this.lblTransferFrom.Size = new System.Drawing.Size(72, 13);
            this.lblTransferFrom.TabIndex = 114;
            this.lblTransferFrom.Text = "Transfer from:";
            // 
            // txtTranferFrom
            // 
            this.txtTranferFrom.BackColor = System.Drawing.Color.White;
            this.txtTranferFrom.Enabled = false;
            this.txtTranferFrom.Location = new System.Drawing.Point(130, 177);
            this.txtTranferFrom.Name = "txtTranferFrom";
            this.txtTranferFrom.Size = new System.Drawing.Size(300, 20);
            this.txtTranferFrom.TabIndex = 5;
            this.txtTranferFrom.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 147);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(69, 13);
            this.label2.TabIndex = 110;
            this.label2.Text = "Stock points:";
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(95, 152);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(374, 4);
            this.groupBox2.TabIndex = 111;
            this.groupBox2.TabStop = false;
            // 
            // txtDocNo
            // 
            this.txtDocNo.BackColor = System.Drawing.Color.White;
            this.txtDocNo.Enabled = false;
            this.txtDocNo.Location = new System.Drawing.Point(130, 44);
            this.txtDocNo.Name = "txtDocNo";
            this.txtDocNo.Size = new System.Drawing.Size(200, 20);
            this.txtDocNo.TabIndex = 1;
            this.txtDocNo.TabStop = false;
            // 
            // txtStatus
            // 
            this.txtStatus.BackColor = System.Drawing.Color.White;
            this.txtStatus.Enabled = false;
            this.txtStatus.Location = new System.Drawing.Point(130, 96);
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.Size = new System.Drawing.Size(150, 20);
            this.txtStatus.TabIndex = 4;
            this.txtStatus.TabStop = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(15, 99);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(40, 13);
            this.label6.TabIndex = 14;
            this.label6.Text = "Status:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 47);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(97, 13);
            this.label3.TabIndex = 12;
            this.label3.Text = "Document number:";
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.White;
            this.textBox1.Enabled = false;
            this.textBox1.Location = new System.Drawing.Point(130, 18);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(150, 20);
            this.textBox1.TabIndex = 0;
            this.textBox1.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 21);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(21, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "ID:";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(18, 306);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(532, 98);
            this.textBox2.TabIndex = 4;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(15, 287);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(52, 13);
            this.label11.TabIndex = 9;
            this.label11.Text = "Remarks:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(15, 73);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(83, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "Document date:";
            // 
            // tabctlSTF
            // 
            this.tabctlSTF.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabctlSTF.Controls.Add(this.c1DockingTabPage1);
            this.tabctlSTF.Controls.Add(this.c1DockingTabPage3);
            this.tabctlSTF.Controls.Add(this.c1DockingTabPage2);
            this.tabctlSTF.Location = new System.Drawing.Point(5, 5);
            this.tabctlSTF.Name = "tabctlSTF";
            this.tabctlSTF.Size = new System.Drawing.Size(596, 472);
            this.tabctlSTF.TabIndex = 0;
            this.tabctlSTF.TabsCanFocus = false;
            this.tabctlSTF.TabsSpacing = 0;
            this.tabctlSTF.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2003;
            this.tabctlSTF.VisualStyle = C1.Win.C1Command.VisualStyle.Office2013White;
            this.tabctlSTF.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2013White;
            // 
            // c1DockingTabPage1
            // 
            this.c1DockingTabPage1.BackColor = System.Drawing.Color.Linen;
            this.c1DockingTabPage1.Controls.Add(this.lblBookStockDate);
            this.c1DockingTabPage1.Controls.Add(this.label8);
            this.c1DockingTabPage1.Controls.Add(this.label14);
            this.c1DockingTabPage1.Controls.Add(this.btnRemoveStockPoint);
            this.c1DockingTabPage1.Controls.Add(this.label9);
            this.c1DockingTabPage1.Controls.Add(this.btnStockPoint);
            this.c1DockingTabPage1.Controls.Add(this.txtStockPoint);
            this.c1DockingTabPage1.Controls.Add(this.chkPostStock);
            this.c1DockingTabPage1.Controls.Add(this.lblstockPostingStatus);
            this.c1DockingTabPage1.Controls.Add(this.lblStockPostingStatusStatement);
            this.c1DockingTabPage1.Controls.Add(this.lnkConstructJournalName);
            this.c1DockingTabPage1.Controls.Add(this.label7);
            this.c1DockingTabPage1.Controls.Add(this.txtJournalName);
            this.c1DockingTabPage1.Controls.Add(this.label15);
            this.c1DockingTabPage1.Controls.Add(this.txtRemarks);
            this.c1DockingTabPage1.Controls.Add(this.groupBox1);
            this.c1DockingTabPage1.Controls.Add(this.txtSchedule);
            this.c1DockingTabPage1.Controls.Add(this.lblId);
            this.c1DockingTabPage1.Controls.Add(this.txtName);
            this.c1DockingTabPage1.Controls.Add(this.lbAuditPlan);
            this.c1DockingTabPage1.Controls.Add(this.txtID);
            this.c1DockingTabPage1.Controls.Add(this.dtpAuditEndDate);
            this.c1DockingTabPage1.Controls.Add(this.lblSchedule);
            this.c1DockingTabPage1.Controls.Add(this.lblAuditEndDate);
            this.c1DockingTabPage1.Controls.Add(this.btnSelectAuditPlan);
            this.c1DockingTabPage1.Controls.Add(this.dtpAuditStrdate);
            this.c1DockingTabPage1.Controls.Add(this.lblAuditStDate);
            this.c1DockingTabPage1.Controls.Add(this.label1);
            this.c1DockingTabPage1.Controls.Add(this.dtpBookStkDate);
            this.c1DockingTabPage1.Location = new System.Drawing.Point(2, 25);
            this.c1DockingTabPage1.Name = "c1DockingTabPage1";
            this.c1DockingTabPage1.Padding = new System.Windows.Forms.Padding(15);
            this.c1DockingTabPage1.Size = new System.Drawing.Size(590, 443);
            this.c1DockingTabPage1.TabIndex = 0;
            this.c1DockingTabPage1.Text = "Journal ";
            // 
            // lblBookStockDate
            // 
            this.lblBookStockDate.Location = new System.Drawing.Point(323, 239);
            this.lblBookStockDate.Name = "lblBookStockDate";
            this.lblBookStockDate.Size = new System.Drawing.Size(249, 13);
            this.lblBookStockDate.TabIndex = 126;
            this.lblBookStockDate.Text = "NOTE : Date will flow once Audit Journal is updated.\r\n";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(18, 183);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(60, 13);
            this.label8.TabIndex = 125;
            this.label8.Text = "Post stock:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(17, 339);
            this.label14.Margin = new System.Windows.Forms.Padding(3);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(52, 13);
            this.label14.TabIndex = 124;
            this.label14.Text = "Remarks:";
            // 
            // btnRemoveStockPoint
            // 
            this.btnRemoveStockPoint.Location = new System.Drawing.Point(528, 146);
            this.btnRemoveStockPoint.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnRemoveStockPoint.Name = "btnRemoveStockPoint";
            this.btnRemoveStockPoint.Size = new System.Drawing.Size(24, 23);
            this.btnRemoveStockPoint.TabIndex = 6;
            this.btnRemoveStockPoint.Text = "x";
            this.btnRemoveStockPoint.UseVisualStyleBackColor = true;
            this.btnRemoveStockPoint.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnRemoveStockPoint.Click += new System.EventHandler(this.btnRemoveStockPoint_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(17, 151);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(64, 13);
            this.label9.TabIndex = 123;
            this.label9.Text = "Stock point:";
            // 
            // btnStockPoint
            // 
            this.btnStockPoint.Location = new System.Drawing.Point(498, 146);
            this.btnStockPoint.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnStockPoint.Name = "btnStockPoint";
            this.btnStockPoint.Size = new System.Drawing.Size(24, 23);
            this.btnStockPoint.TabIndex = 5;
            this.btnStockPoint.Text = "...";
            this.btnStockPoint.UseVisualStyleBackColor = true;
            this.btnStockPoint.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnStockPoint.Click += new System.EventHandler(this.btnStockPoint_Click);
            // 
            // txtStockPoint
            // 
            this.txtStockPoint.BackColor = System.Drawing.Color.White;
            this.txtStockPoint.Enabled = false;
            this.txtStockPoint.Location = new System.Drawing.Point(99, 147);
            this.txtStockPoint.Name = "txtStockPoint";
            this.txtStockPoint.ReadOnly = true;
            this.txtStockPoint.Size = new System.Drawing.Size(393, 20);
            this.txtStockPoint.TabIndex = 121;
            this.txtStockPoint.TabStop = false;
            // 
            // chkPostStock
            // 
            this.chkPostStock.AutoSize = true;
            this.chkPostStock.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkPostStock.Location = new System.Drawing.Point(99, 182);
            this.chkPostStock.Name = "chkPostStock";
            this.chkPostStock.Size = new System.Drawing.Size(15, 14);
            this.chkPostStock.TabIndex = 7;
            this.chkPostStock.UseVisualStyleBackColor = true;
            // 
            // lblstockPostingStatus
            // 
            this.lblstockPostingStatus.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblstockPostingStatus.Location = new System.Drawing.Point(238, 93);
            this.lblstockPostingStatus.Name = "lblstockPostingStatus";
            this.lblstockPostingStatus.Size = new System.Drawing.Size(20, 13);
            this.lblstockPostingStatus.TabIndex = 118;
            this.lblstockPostingStatus.Text = "OFF";
            // 
            // lblStockPostingStatusStatement
            // 
            this.lblStockPostingStatusStatement.Location = new System.Drawing.Point(99, 93);
            this.lblStockPostingStatusStatement.Name = "lblStockPostingStatusStatement";
            this.lblStockPostingStatusStatement.Size = new System.Drawing.Size(134, 13);
            this.lblStockPostingStatusStatement.TabIndex = 117;
            this.lblStockPostingStatusStatement.Text = "Stock posting for this plan is";
            // 
            // lnkConstructJournalName
            // 
            this.lnkConstructJournalName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lnkConstructJournalName.AutoSize = true;
            this.lnkConstructJournalName.Location = new System.Drawing.Point(315, 293);
            this.lnkConstructJournalName.Name = "lnkConstructJournalName";
            this.lnkConstructJournalName.Size = new System.Drawing.Size(134, 13);
            this.lnkConstructJournalName.TabIndex = 11;
            this.lnkConstructJournalName.TabStop = true;
            this.lnkConstructJournalName.Text = "Re-generate Journal Name";
            this.lnkConstructJournalName.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkConstructJournalName_LinkClicked);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(18, 44);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(73, 13);
            this.label7.TabIndex = 115;
            this.label7.Text = "Journal name:";
            // 
            // txtJournalName
            // 
            this.txtJournalName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtJournalName.BackColor = System.Drawing.Color.White;
            this.txtJournalName.Location = new System.Drawing.Point(99, 40);
            this.txtJournalName.Name = "txtJournalName";
            this.validationProvider1.SetPerformValidation(this.txtJournalName, true);
            this.txtJournalName.Size = new System.Drawing.Size(473, 20);
            this.validationProvider1.SetSourcePropertyName(this.txtJournalName, "JournalName");
            this.txtJournalName.TabIndex = 1;
            // 
            // txtRemarks
            // 
            this.txtRemarks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRemarks.BackColor = System.Drawing.Color.White;
            this.txtRemarks.Location = new System.Drawing.Point(18, 358);
            this.txtRemarks.Multiline = true;
            this.txtRemarks.Name = "txtRemarks";
            this.txtRemarks.Size = new System.Drawing.Size(554, 65);
            this.txtRemarks.TabIndex = 12;
            // 
            // c1DockingTabPage3
            // 
            this.c1DockingTabPage3.BackColor = System.Drawing.Color.Linen;
            this.c1DockingTabPage3.Controls.Add(this.txtAssortmentCriteria);
            this.c1DockingTabPage3.Controls.Add(this.flexAssortments);
            this.c1DockingTabPage3.Location = new System.Drawing.Point(2, 25);
            this.c1DockingTabPage3.Name = "c1DockingTabPage3";
            this.c1DockingTabPage3.Padding = new System.Windows.Forms.Padding(15);
            this.c1DockingTabPage3.Size = new System.Drawing.Size(590, 443);
            this.c1DockingTabPage3.TabIndex = 0;
            this.c1DockingTabPage3.Text = "Assortments";
            // 
            // txtAssortmentCriteria
            // 
            this.txtAssortmentCriteria.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAssortmentCriteria.BackColor = System.Drawing.Color.White;
            this.txtAssortmentCriteria.Enabled = false;
            this.txtAssortmentCriteria.Location = new System.Drawing.Point(18, 340);
            this.txtAssortmentCriteria.Multiline = true;
            this.txtAssortmentCriteria.Name = "txtAssortmentCriteria";
            this.txtAssortmentCriteria.Size = new System.Drawing.Size(554, 85);
            this.txtAssortmentCriteria.TabIndex = 1;
            // 
            // flexAssortments
            // 
            this.flexAssortments.AllowEditing = false;
            this.flexAssortments.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flexAssortments.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flexAssortments.ColumnInfo = "8,1,0,0,0,85,Columns:";
            this.flexAssortments.DoubleClickActionButton = null;
            this.flexAssortments.Location = new System.Drawing.Point(18, 18);
            this.flexAssortments.Name = "flexAssortments";
            this.flexAssortments.Rows.DefaultSize = 17;
            this.flexAssortments.Size = new System.Drawing.Size(554, 316);
            this.flexAssortments.TabIndex = 0;
            // 
            // c1DockingTabPage2
            // 
            this.c1DockingTabPage2.BackColor = System.Drawing.Color.Linen;
            this.c1DockingTabPage2.Controls.Add(this.pvcAuditJournalItem);
            this.c1DockingTabPage2.Location = new System.Drawing.Point(2, 25);
            this.c1DockingTabPage2.Name = "c1DockingTabPage2";
            this.c1DockingTabPage2.Padding = new System.Windows.Forms.Padding(15);
            this.c1DockingTabPage2.Size = new System.Drawing.Size(590, 443);
            this.c1DockingTabPage2.TabIndex = 2;
            this.c1DockingTabPage2.Text = "Journal Items";
            // 
            // pvcAuditJournalItem
            // 
            this.pvcAuditJournalItem.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pvcAuditJournalItem.DataSource = this.auditJournalItemDataTableBindingSource;
            this.pvcAuditJournalItem.Fields.AddRange(new DevExpress.XtraPivotGrid.PivotGridField[] {
            this.fieldStockPointName1,
            this.fieldDivision1,
            this.fieldSection1,
            this.fieldDepartment1,
            this.fieldBarCode,
            this.fieldItemName1,
            this.fieldBookQty1,
            this.fieldPhyQty1,
            this.fieldDiffQty1,
            this.fieldMRP1,
            this.fieldBookMRPAmt1,
            this.fieldPhyMRPAmt1,
            this.fieldDiffMRPAmt1});
            this.pvcAuditJournalItem.Location = new System.Drawing.Point(18, 18);
            this.pvcAuditJournalItem.Name = "pvcAuditJournalItem";
            this.pvcAuditJournalItem.OptionsBehavior.HorizontalScrolling = DevExpress.XtraPivotGrid.PivotGridScrolling.Control;
            this.pvcAuditJournalItem.OptionsCustomization.AllowEdit = false;
            this.pvcAuditJournalItem.OptionsCustomization.AllowExpandOnDoubleClick = false;
            this.pvcAuditJournalItem.OptionsCustomization.AllowHideFields = DevExpress.XtraPivotGrid.AllowHideFieldsType.Never;
            this.pvcAuditJournalItem.OptionsCustomization.AllowPrefilter = false;
            this.pvcAuditJournalItem.OptionsCustomization.CustomizationFormStyle = DevExpress.XtraPivotGrid.Customization.CustomizationFormStyle.Excel2007;
            this.pvcAuditJournalItem.OptionsView.ShowColumnGrandTotalHeader = false;
            this.pvcAuditJournalItem.OptionsView.ShowColumnGrandTotals = false;
            this.pvcAuditJournalItem.OptionsView.ShowColumnHeaders = false;
            this.pvcAuditJournalItem.Size = new System.Drawing.Size(554, 407);
            this.pvcAuditJournalItem.TabIndex = 198;
            // 
            // auditJournalItemDataTableBindingSource
            // 
            this.auditJournalItemDataTableBindingSource.DataSource = typeof(NPOS.Types.StockAudit.StockAuditCollection.AuditJournalItemDataTable);
            // 
            // fieldStockPointName1
            // 
            this.fieldStockPointName1.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.fieldStockPointName1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.fieldStockPointName1.AreaIndex = 0;
            this.fieldStockPointName1.Caption = "Stock Point Name";
            this.fieldStockPointName1.FieldName = "StockPointName";
            this.fieldStockPointName1.Name = "fieldStockPointName1";
            // 
            // fieldDivision1
            // 
            this.fieldDivision1.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.fieldDivision1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.fieldDivision1.AreaIndex = 1;
            this.fieldDivision1.Caption = "Division";
            this.fieldDivision1.FieldName = "Division";
            this.fieldDivision1.Name = "fieldDivision1";
            // 
            // fieldSection1
            // 
            this.fieldSection1.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.fieldSection1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.fieldSection1.AreaIndex = 2;
            this.fieldSection1.Caption = "Section";
            this.fieldSection1.FieldName = "Section";
            this.fieldSection1.Name = "fieldSection1";
            // 
            // fieldDepartment1
            // 
            this.fieldDepartment1.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.fieldDepartment1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.fieldDepartment1.AreaIndex = 3;
            this.fieldDepartment1.Caption = "Department";
            this.fieldDepartment1.FieldName = "Department";
            this.fieldDepartment1.Name = "fieldDepartment1";
            // 
            // fieldBarCode
            // 
            this.fieldBarCode.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.fieldBarCode.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.fieldBarCode.AreaIndex = 4;
            this.fieldBarCode.Caption = "Barcode";
            this.fieldBarCode.FieldName = "BarCode";
            this.fieldBarCode.Name = "fieldBarCode";
            // 
            // fieldItemName1
            // 
            this.fieldItemName1.AllowedAreas = ((DevExpress.XtraPivotGrid.PivotGridAllowedAreas)((DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea | DevExpress.XtraPivotGrid.PivotGridAllowedAreas.FilterArea)));
            this.fieldItemName1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.fieldItemName1.AreaIndex = 5;
            this.fieldItemName1.Caption = "Item Name";
            this.fieldItemName1.FieldName = "ItemName";
            this.fieldItemName1.Name = "fieldItemName1";
            // 
            // fieldBookQty1
            // 
            this.fieldBookQty1.AllowedAreas = DevExpress.XtraPivotGrid.PivotGridAllowedAreas.DataArea;
            this.fieldBookQty1.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            this.fieldBookQty1.AreaIndex = 0;
            this.fieldBookQty1.Caption = "Book Qty.";
            this.fieldBookQty1.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldBookQty1.FieldName = "BookQty";
            this.fieldBookQty1.Name = "fieldBookQty1";
            // 
            // fieldPhyQty1
            // 
            this.fieldPhyQty1.AllowedAreas = DevExpress.XtraPivotGrid.PivotGridAllowedAreas.DataArea;
            this.fieldPhyQty1.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            this.fieldPhyQty1.AreaIndex = 1;
            this.fieldPhyQty1.Caption = "Physical Qty.";
            this.fieldPhyQty1.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldPhyQty1.FieldName = "PhyQty";
            this.fieldPhyQty1.Name = "fieldPhyQty1";
            // 
            // fieldDiffQty1
            // 
            this.fieldDiffQty1.AllowedAreas = DevExpress.XtraPivotGrid.PivotGridAllowedAreas.DataArea;
            this.fieldDiffQty1.Appearance.CellGrandTotal.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.fieldDiffQty1.Appearance.CellGrandTotal.Options.UseFont = true;
            this.fieldDiffQty1.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            this.fieldDiffQty1.AreaIndex = 2;
            this.fieldDiffQty1.Caption = "Difference Qty.";
            this.fieldDiffQty1.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldDiffQty1.FieldName = "DiffQty";
            this.fieldDiffQty1.Name = "fieldDiffQty1";
            // 
            // fieldMRP1
            // 
            this.fieldMRP1.AllowedAreas = DevExpress.XtraPivotGrid.PivotGridAllowedAreas.DataArea;
            this.fieldMRP1.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            this.fieldMRP1.AreaIndex = 3;
            this.fieldMRP1.Caption = "MRP";
            this.fieldMRP1.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldMRP1.FieldName = "MRP";
            this.fieldMRP1.Name = "fieldMRP1";
            // 
            // fieldBookMRPAmt1
            // 
            this.fieldBookMRPAmt1.AllowedAreas = DevExpress.XtraPivotGrid.PivotGridAllowedAreas.DataArea;
            this.fieldBookMRPAmt1.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            this.fieldBookMRPAmt1.AreaIndex = 4;
            this.fieldBookMRPAmt1.Caption = "Book MRP Amt.";
            this.fieldBookMRPAmt1.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldBookMRPAmt1.FieldName = "BookMRPAmt";
            this.fieldBookMRPAmt1.Name = "fieldBookMRPAmt1";
            // 
            // fieldPhyMRPAmt1
            // 
            this.fieldPhyMRPAmt1.AllowedAreas = DevExpress.XtraPivotGrid.PivotGridAllowedAreas.DataArea;
            this.fieldPhyMRPAmt1.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            this.fieldPhyMRPAmt1.AreaIndex = 5;
            this.fieldPhyMRPAmt1.Caption = "Physical MRP Amt.";
            this.fieldPhyMRPAmt1.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldPhyMRPAmt1.FieldName = "PhyMRPAmt";
            this.fieldPhyMRPAmt1.Name = "fieldPhyMRPAmt1";
            // 
            // fieldDiffMRPAmt1
            // 
            this.fieldDiffMRPAmt1.AllowedAreas = DevExpress.XtraPivotGrid.PivotGridAllowedAreas.DataArea;
            this.fieldDiffMRPAmt1.Appearance.CellGrandTotal.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.fieldDiffMRPAmt1.Appearance.CellGrandTotal.Options.UseFont = true;
            this.fieldDiffMRPAmt1.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            this.fieldDiffMRPAmt1.AreaIndex = 6;
            this.fieldDiffMRPAmt1.Caption = "Difference MRP Amt.";
            this.fieldDiffMRPAmt1.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldDiffMRPAmt1.FieldName = "DiffMRPAmt";
            this.fieldDiffMRPAmt1.Name = "fieldDiffMRPAmt1";
            // 
            // veldeBexDateTimeEdit1
            // 
            this.veldeBexDateTimeEdit1.Calendar.DayNameLength = 1;
            this.veldeBexDateTimeEdit1.ErrorInfo.ShowErrorMessage = false;
            this.veldeBexDateTimeEdit1.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.veldeBexDateTimeEdit1.Location = new System.Drawing.Point(130, 70);
            this.veldeBexDateTimeEdit1.Name = "veldeBexDateTimeEdit1";
            this.veldeBexDateTimeEdit1.Size = new System.Drawing.Size(150, 20);
            this.veldeBexDateTimeEdit1.TabIndex = 1;
            this.veldeBexDateTimeEdit1.Tag = null;
            this.veldeBexDateTimeEdit1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.veldeBexDateTimeEdit1.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.veldeBexDateTimeEdit1.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            // 
            // validationProvider1
            // 
            this.validationProvider1.DXErrorProvider = null;
            this.validationProvider1.ErrorProvider = this.errorProvider1;
            this.validationProvider1.RulesetName = "";
            this.validationProvider1.SourceTypeName = "NPOS.StockAudit.UI.Presentation.AuditJournalPresentation, NPOS.StockAudit.UI";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // btnPrintPreview
            // 
            this.btnPrintPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnPrintPreview.Location = new System.Drawing.Point(5, 529);
            this.btnPrintPreview.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnPrintPreview.Name = "btnPrintPreview";
            this.btnPrintPreview.Size = new System.Drawing.Size(100, 30);
            this.btnPrintPreview.TabIndex = 5;
            this.btnPrintPreview.Text = "&Verify";
            this.btnPrintPreview.UseVisualStyleBackColor = true;
            this.btnPrintPreview.VisualStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnPrintPreview.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnPrintPreview.Click += new System.EventHandler(this.btnPrintPreview_Click);
            // 
            // btnPrev
            // 
            this.btnPrev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrev.Location = new System.Drawing.Point(380, 5);
            this.btnPrev.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(100, 23);
            this.btnPrev.TabIndex = 13;
            this.btnPrev.Text = "<";
            this.btnPrev.UseVisualStyleBackColor = true;
            this.btnPrev.VisualStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnPrev.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.Location = new System.Drawing.Point(487, 5);
            this.btnNext.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(100, 23);
            this.btnNext.TabIndex = 14;
            this.btnNext.Text = ">";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.VisualStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnNext.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.lblComplete);
            this.panel1.Controls.Add(this.lblClose);
            this.panel1.Controls.Add(this.lblLock);
            this.panel1.Controls.Add(this.lblActive);
            this.panel1.Controls.Add(this.lblOpen);
            this.panel1.Controls.Add(this.btnNext);
            this.panel1.Controls.Add(this.btnPrev);
            this.panel1.Location = new System.Drawing.Point(5, 480);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(594, 35);
            this.panel1.TabIndex = 15;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(5, 12);
            this.label10.Margin = new System.Windows.Forms.Padding(3);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(38, 13);
            this.label10.TabIndex = 129;
            this.label10.Text = "State:-";
            // 
            // lblComplete
            // 
            this.lblComplete.AutoSize = true;
            this.lblComplete.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblComplete.ForeColor = System.Drawing.Color.Gray;
            this.lblComplete.Location = new System.Drawing.Point(251, 12);
            this.lblComplete.Margin = new System.Windows.Forms.Padding(3);
            this.lblComplete.Name = "lblComplete";
            this.lblComplete.Size = new System.Drawing.Size(51, 13);
            this.lblComplete.TabIndex = 125;
            this.lblComplete.Text = "Complete";
            // 
            // lblClose
            // 
            this.lblClose.AutoSize = true;
            this.lblClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblClose.ForeColor = System.Drawing.Color.Gray;
            this.lblClose.Location = new System.Drawing.Point(165, 12);
            this.lblClose.Margin = new System.Windows.Forms.Padding(3);
            this.lblClose.Name = "lblClose";
            this.lblClose.Size = new System.Drawing.Size(79, 13);
            this.lblClose.TabIndex = 128;
            this.lblClose.Text = "Update / Close";
            // 
            // lblLock
            // 
            this.lblLock.AutoSize = true;
            this.lblLock.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLock.ForeColor = System.Drawing.Color.Gray;
            this.lblLock.Location = new System.Drawing.Point(127, 12);
            this.lblLock.Margin = new System.Windows.Forms.Padding(3);
            this.lblLock.Name = "lblLock";
            this.lblLock.Size = new System.Drawing.Size(31, 13);
            this.lblLock.TabIndex = 127;
            this.lblLock.Text = "Lock";
            // 
            // lblActive
            // 
            this.lblActive.AutoSize = true;
            this.lblActive.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblActive.ForeColor = System.Drawing.Color.Gray;
            this.lblActive.Location = new System.Drawing.Point(83, 12);
            this.lblActive.Margin = new System.Windows.Forms.Padding(3);
            this.lblActive.Name = "lblActive";
            this.lblActive.Size = new System.Drawing.Size(37, 13);
            this.lblActive.TabIndex = 126;
            this.lblActive.Text = "Active";
            // 
            // lblOpen
            // 
            this.lblOpen.AutoSize = true;
            this.lblOpen.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOpen.ForeColor = System.Drawing.Color.Gray;
            this.lblOpen.Location = new System.Drawing.Point(43, 12);
            this.lblOpen.Margin = new System.Windows.Forms.Padding(3);
            this.lblOpen.Name = "lblOpen";
            this.lblOpen.Size = new System.Drawing.Size(33, 13);
            this.lblOpen.TabIndex = 125;
            this.lblOpen.Text = "Open";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRefresh.Location = new System.Drawing.Point(111, 529);
            this.btnRefresh.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(118, 30);
            this.btnRefresh.TabIndex = 16;
            this.btnRefresh.Text = "Vie&w Journal Items";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.VisualStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnRefresh.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // AuditJournalUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnPrintPreview);
            this.Controls.Add(this.tabctlSTF);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnClose);
            this.Name = "AuditJournalUI";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(606, 574);
            ((System.ComponentModel.ISupportInitialize)(this.dtpAuditEndDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpAuditStrdate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpBookStkDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpDocDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabctlSTF)).EndInit();
            this.tabctlSTF.ResumeLayout(false);
            this.c1DockingTabPage1.ResumeLayout(false);
            this.c1DockingTabPage1.PerformLayout();
            this.c1DockingTabPage3.ResumeLayout(false);
            this.c1DockingTabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexAssortments)).EndInit();
            this.c1DockingTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pvcAuditJournalItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.auditJournalItemDataTableBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.veldeBexDateTimeEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtSchedule;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpAuditEndDate;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpAuditStrdate;
        private System.Windows.Forms.Label label1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpBookStkDate;
        private System.Windows.Forms.Label lblAuditStDate;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectAuditPlan;
        private System.Windows.Forms.Label lblSchedule;
        private System.Windows.Forms.TextBox txtID;
        private System.Windows.Forms.Label lblId;
        private System.Windows.Forms.Label lbAuditPlan;
        private System.Windows.Forms.TextBox txtName;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnClose;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnOk;
        private System.Windows.Forms.Label lblAuditEndDate;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpDocDate;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectNumberingScheme;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtTransferTo;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnTransferTo;
        private System.Windows.Forms.Label lblTransferFrom;
        private System.Windows.Forms.TextBox txtTranferFrom;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnTransferFrom;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtDocNo;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtStatus;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label5;
        private C1.Win.C1Command.C1DockingTab tabctlSTF;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage1;
        private System.Windows.Forms.TextBox txtRemarks;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage2;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit veldeBexDateTimeEdit1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtJournalName;
        private Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider validationProvider1;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private DevExpress.XtraPivotGrid.PivotGridControl pvcAuditJournalItem;
        private System.Windows.Forms.BindingSource auditJournalItemDataTableBindingSource;
        private DevExpress.XtraPivotGrid.PivotGridField fieldStockPointName1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldDivision1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldSection1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldDepartment1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldItemName1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldBookQty1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldPhyQty1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldDiffQty1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldMRP1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldBookMRPAmt1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldPhyMRPAmt1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldDiffMRPAmt1;
        private System.Windows.Forms.LinkLabel lnkConstructJournalName;
        private DevExpress.XtraEditors.LabelControl lblstockPostingStatus;
        private DevExpress.XtraEditors.LabelControl lblStockPostingStatusStatement;
        private DevExpress.XtraPivotGrid.PivotGridField fieldBarCode;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPrintPreview;
        private System.Windows.Forms.CheckBox chkPostStock;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage3;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexAssortments;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnRemoveStockPoint;
        private System.Windows.Forms.Label label9;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnStockPoint;
        private System.Windows.Forms.TextBox txtStockPoint;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtAssortmentCriteria;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnNext;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPrev;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblComplete;
        private System.Windows.Forms.Label lblClose;
        private System.Windows.Forms.Label lblLock;
        private System.Windows.Forms.Label lblActive;
        private System.Windows.Forms.Label lblOpen;
        private System.Windows.Forms.Label label10;
        private DevExpress.XtraEditors.LabelControl lblBookStockDate;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnRefresh;
    }
}
