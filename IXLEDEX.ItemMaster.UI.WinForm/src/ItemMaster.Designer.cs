namespace IXLEDEX.ItemMaster.UI.WinForm
{
    partial class ItemMaster
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

    	private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCancel;
    	private System.Windows.Forms.TextBox txtScanUnit;
    	private System.Windows.Forms.TextBox txtUOM;
    	private System.Windows.Forms.Label label13;
    	private System.Windows.Forms.Label label11;
    	private C1.Win.C1Command.C1DockingTab tabctlItem;
    	private C1.Win.C1Command.C1DockingTabPage tbpgInvertory;
    	private C1.Win.C1Command.C1DockingTabPage tbpgPrice;
    	private System.Windows.Forms.Label label62;
    	private VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit txtGrossAmt;
    	private VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit txtNetAmt;
    	private VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit txtBasicAmt;
    	private System.Windows.Forms.Label label63;
    	private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit txtPostedOn;
    	private System.Windows.Forms.Label label64;
    	private VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit txtHchargeAmt;
    	private VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit txtLChargeAmt;
    	private System.Windows.Forms.Label label65;
    	private System.Windows.Forms.Label label66;
    	private System.Windows.Forms.Label label67;
    	private System.Windows.Forms.TextBox txtPostedBy;
    	private System.Windows.Forms.Label label68;
    	private C1.Win.C1Command.C1DockingTabPage tbpgItemCategories;
    	private System.Windows.Forms.Label label7;
    	private System.Windows.Forms.Label label8;
    	private System.Windows.Forms.Label label51;
    	private System.Windows.Forms.Label label9;
    	private System.Windows.Forms.Label label50;
    	private System.Windows.Forms.TextBox txtCategory4;
    	private System.Windows.Forms.TextBox txtCategory5;
    	private System.Windows.Forms.TextBox txtCategory6;
    	private System.Windows.Forms.TextBox txtCategory7;
    	private System.Windows.Forms.TextBox txtCategory8;
    	private System.Windows.Forms.Label label6;
    	private System.Windows.Forms.TextBox txtCategory1;
    	private System.Windows.Forms.Label label10;
    	public System.Windows.Forms.TextBox txtCategory3;
    	private System.Windows.Forms.Label label12;
    	public System.Windows.Forms.TextBox txtCategory2;
    	private System.Windows.Forms.Label label47;
    	private System.Windows.Forms.Label label48;
    	private System.Windows.Forms.TextBox txtMRP;
    	private System.Windows.Forms.TextBox txtRSP;
    	private C1.Win.C1Command.C1DockingTabPage tbpgItemGeneral;
    	private System.Windows.Forms.Label label1;
    	private System.Windows.Forms.TextBox txtArticleId;
    	private System.Windows.Forms.TextBox txtName;
    	private System.Windows.Forms.TextBox txtBarCode;
    	private System.Windows.Forms.Label label5;
    	private System.Windows.Forms.Label label3;
    	private System.Windows.Forms.Label label2;
    	private System.Windows.Forms.TextBox txtItemId;
    	private System.Windows.Forms.CheckBox chkAllowPriceChangeInPOS;
    	private System.Windows.Forms.CheckBox chkIsPriceIncludesTax;
    	private System.Windows.Forms.TextBox txtTaxName;
    	private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox txtNegativeStockAlert;
        private System.Windows.Forms.Label label18;
    	private System.Windows.Forms.TextBox txtArticle;
    	private System.Windows.Forms.Label label22;
    	private System.Windows.Forms.TextBox txtDepartment;
    	private System.Windows.Forms.Label label21;
    	private System.Windows.Forms.TextBox txtSection;
    	private System.Windows.Forms.Label label20;
    	private System.Windows.Forms.TextBox txtDivision;
    	private System.Windows.Forms.Label label4;
    	private System.Windows.Forms.Label label14;
    	private System.Windows.Forms.TextBox txtLRP;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label lblnonInventoryItem;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit txtLastModifiedOn;
    	private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit txtLastSaleOn;
    	private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit txtLastReceivedOn;
    	private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit txtLastReturnedOn;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit txtLastAdjustmentOn;
        private System.Windows.Forms.Label label24;

        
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
        	this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
        	this.txtScanUnit = new System.Windows.Forms.TextBox();
        	this.txtUOM = new System.Windows.Forms.TextBox();
        	this.label13 = new System.Windows.Forms.Label();
        	this.label11 = new System.Windows.Forms.Label();
        	this.tabctlItem = new C1.Win.C1Command.C1DockingTab();
        	this.tbpgItemGeneral = new C1.Win.C1Command.C1DockingTabPage();
        	this.txtArticle = new System.Windows.Forms.TextBox();
        	this.label22 = new System.Windows.Forms.Label();
        	this.txtDepartment = new System.Windows.Forms.TextBox();
        	this.label21 = new System.Windows.Forms.Label();
        	this.txtSection = new System.Windows.Forms.TextBox();
        	this.label20 = new System.Windows.Forms.Label();
        	this.txtDivision = new System.Windows.Forms.TextBox();
        	this.label4 = new System.Windows.Forms.Label();
        	this.label1 = new System.Windows.Forms.Label();
        	this.txtArticleId = new System.Windows.Forms.TextBox();
        	this.txtName = new System.Windows.Forms.TextBox();
        	this.txtBarCode = new System.Windows.Forms.TextBox();
        	this.label5 = new System.Windows.Forms.Label();
        	this.label3 = new System.Windows.Forms.Label();
        	this.label2 = new System.Windows.Forms.Label();
        	this.txtItemId = new System.Windows.Forms.TextBox();
        	this.tbpgItemCategories = new C1.Win.C1Command.C1DockingTabPage();
        	this.label7 = new System.Windows.Forms.Label();
        	this.label8 = new System.Windows.Forms.Label();
        	this.label51 = new System.Windows.Forms.Label();
        	this.label9 = new System.Windows.Forms.Label();
        	this.label50 = new System.Windows.Forms.Label();
        	this.txtCategory4 = new System.Windows.Forms.TextBox();
        	this.txtCategory5 = new System.Windows.Forms.TextBox();
        	this.txtCategory6 = new System.Windows.Forms.TextBox();
        	this.txtCategory7 = new System.Windows.Forms.TextBox();
        	this.txtCategory8 = new System.Windows.Forms.TextBox();
        	this.label6 = new System.Windows.Forms.Label();
        	this.txtCategory1 = new System.Windows.Forms.TextBox();
        	this.label10 = new System.Windows.Forms.Label();
        	this.txtCategory3 = new System.Windows.Forms.TextBox();
        	this.label12 = new System.Windows.Forms.Label();
        	this.txtCategory2 = new System.Windows.Forms.TextBox();
        	this.tbpgPrice = new C1.Win.C1Command.C1DockingTabPage();
        	this.label14 = new System.Windows.Forms.Label();
        	this.txtLRP = new System.Windows.Forms.TextBox();
        	this.chkAllowPriceChangeInPOS = new System.Windows.Forms.CheckBox();
        	this.chkIsPriceIncludesTax = new System.Windows.Forms.CheckBox();
        	this.txtTaxName = new System.Windows.Forms.TextBox();
        	this.label19 = new System.Windows.Forms.Label();
        	this.label47 = new System.Windows.Forms.Label();
        	this.label48 = new System.Windows.Forms.Label();
        	this.txtMRP = new System.Windows.Forms.TextBox();
        	this.txtRSP = new System.Windows.Forms.TextBox();
        	this.tbpgInvertory = new C1.Win.C1Command.C1DockingTabPage();
        	this.label24 = new System.Windows.Forms.Label();
        	this.txtLastAdjustmentOn = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
        	this.txtLastReturnedOn = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.txtLastModifiedOn = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
        	this.txtLastSaleOn = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
        	this.txtLastReceivedOn = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
        	this.lblnonInventoryItem = new System.Windows.Forms.Label();
        	this.label23 = new System.Windows.Forms.Label();
        	this.label17 = new System.Windows.Forms.Label();
        	this.label16 = new System.Windows.Forms.Label();
        	this.label15 = new System.Windows.Forms.Label();
        	this.txtNegativeStockAlert = new System.Windows.Forms.TextBox();
        	this.label18 = new System.Windows.Forms.Label();
        	this.label62 = new System.Windows.Forms.Label();
        	this.txtGrossAmt = new VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit();
        	this.txtNetAmt = new VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit();
        	this.txtBasicAmt = new VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit();
        	this.label63 = new System.Windows.Forms.Label();
        	this.txtPostedOn = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
        	this.label64 = new System.Windows.Forms.Label();
        	this.txtHchargeAmt = new VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit();
        	this.txtLChargeAmt = new VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit();
        	this.label65 = new System.Windows.Forms.Label();
        	this.label66 = new System.Windows.Forms.Label();
        	this.label67 = new System.Windows.Forms.Label();
        	this.txtPostedBy = new System.Windows.Forms.TextBox();
        	this.label68 = new System.Windows.Forms.Label();
        	((System.ComponentModel.ISupportInitialize)(this.tabctlItem)).BeginInit();
        	this.tabctlItem.SuspendLayout();
        	this.tbpgItemGeneral.SuspendLayout();
        	this.tbpgItemCategories.SuspendLayout();
        	this.tbpgPrice.SuspendLayout();
        	this.tbpgInvertory.SuspendLayout();
        	((System.ComponentModel.ISupportInitialize)(this.txtLastAdjustmentOn)).BeginInit();
        	((System.ComponentModel.ISupportInitialize)(this.txtLastReturnedOn)).BeginInit();
        	((System.ComponentModel.ISupportInitialize)(this.txtLastModifiedOn)).BeginInit();
        	((System.ComponentModel.ISupportInitialize)(this.txtLastSaleOn)).BeginInit();
        	((System.ComponentModel.ISupportInitialize)(this.txtLastReceivedOn)).BeginInit();
        	((System.ComponentModel.ISupportInitialize)(this.txtGrossAmt)).BeginInit();
        	((System.ComponentModel.ISupportInitialize)(this.txtNetAmt)).BeginInit();
        	((System.ComponentModel.ISupportInitialize)(this.txtBasicAmt)).BeginInit();
        	((System.ComponentModel.ISupportInitialize)(this.txtPostedOn)).BeginInit();
        	((System.ComponentModel.ISupportInitialize)(this.txtHchargeAmt)).BeginInit();
        	((System.ComponentModel.ISupportInitialize)(this.txtLChargeAmt)).BeginInit();
        	this.SuspendLayout();
        	// 
        	// btnCancel
        	// 
        	this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        	this.btnCancel.Location = new System.Drawing.Point(571, 311);
        	this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
        	this.btnCancel.Name = "btnCancel";
        	this.btnCancel.Size = new System.Drawing.Size(100, 30);
        	this.btnCancel.TabIndex = 1;
        	this.btnCancel.Text = "&Cancel";
        	this.btnCancel.UseVisualStyleBackColor = true;
        	this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Custom;
        	this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Custom;
        	this.btnCancel.Click += new System.EventHandler(this.cmdCancel_Click);
        	// 
        	// txtScanUnit
        	// 
        	this.txtScanUnit.BackColor = System.Drawing.Color.White;
        	this.txtScanUnit.Location = new System.Drawing.Point(477, 18);
        	this.txtScanUnit.Name = "txtScanUnit";
        	this.txtScanUnit.ReadOnly = true;
        	this.txtScanUnit.Size = new System.Drawing.Size(150, 20);
        	this.txtScanUnit.TabIndex = 2;
        	// 
        	// txtUOM
        	// 
        	this.txtUOM.BackColor = System.Drawing.Color.White;
        	this.txtUOM.Location = new System.Drawing.Point(171, 17);
        	this.txtUOM.Name = "txtUOM";
        	this.txtUOM.ReadOnly = true;
        	this.txtUOM.Size = new System.Drawing.Size(150, 20);
        	this.txtUOM.TabIndex = 1;
        	// 
        	// label13
        	// 
        	this.label13.AutoSize = true;
        	this.label13.Location = new System.Drawing.Point(18, 21);
        	this.label13.Name = "label13";
        	this.label13.Size = new System.Drawing.Size(142, 13);
        	this.label13.TabIndex = 48;
        	this.label13.Text = "Unit of Measurement (UOM):";
        	// 
        	// label11
        	// 
        	this.label11.AutoSize = true;
        	this.label11.Location = new System.Drawing.Point(384, 21);
        	this.label11.Name = "label11";
        	this.label11.Size = new System.Drawing.Size(55, 13);
        	this.label11.TabIndex = 33;
        	this.label11.Text = "Scan unit:";
        	// 
        	// tabctlItem
        	// 
        	this.tabctlItem.Controls.Add(this.tbpgItemGeneral);
        	this.tabctlItem.Controls.Add(this.tbpgItemCategories);
        	this.tabctlItem.Controls.Add(this.tbpgPrice);
        	this.tabctlItem.Controls.Add(this.tbpgInvertory);
        	this.tabctlItem.Location = new System.Drawing.Point(8, 8);
        	this.tabctlItem.Name = "tabctlItem";
        	this.tabctlItem.Size = new System.Drawing.Size(663, 290);
        	this.tabctlItem.TabIndex = 0;
        	this.tabctlItem.TabsSpacing = 0;
        	this.tabctlItem.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2007;
        	this.tabctlItem.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
        	this.tabctlItem.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
        	// 
        	// tbpgItemGeneral
        	// 
        	this.tbpgItemGeneral.AllowDrop = true;
        	this.tbpgItemGeneral.BackColor = System.Drawing.Color.Linen;
        	this.tbpgItemGeneral.Controls.Add(this.txtArticle);
        	this.tbpgItemGeneral.Controls.Add(this.label22);
        	this.tbpgItemGeneral.Controls.Add(this.txtDepartment);
        	this.tbpgItemGeneral.Controls.Add(this.label21);
        	this.tbpgItemGeneral.Controls.Add(this.txtSection);
        	this.tbpgItemGeneral.Controls.Add(this.label20);
        	this.tbpgItemGeneral.Controls.Add(this.txtDivision);
        	this.tbpgItemGeneral.Controls.Add(this.label4);
        	this.tbpgItemGeneral.Controls.Add(this.label1);
        	this.tbpgItemGeneral.Controls.Add(this.txtArticleId);
        	this.tbpgItemGeneral.Controls.Add(this.txtName);
        	this.tbpgItemGeneral.Controls.Add(this.txtBarCode);
        	this.tbpgItemGeneral.Controls.Add(this.label5);
        	this.tbpgItemGeneral.Controls.Add(this.label3);
        	this.tbpgItemGeneral.Controls.Add(this.label2);
        	this.tbpgItemGeneral.Controls.Add(this.txtItemId);
        	this.tbpgItemGeneral.Location = new System.Drawing.Point(2, 25);
        	this.tbpgItemGeneral.Name = "tbpgItemGeneral";
        	this.tbpgItemGeneral.Padding = new System.Windows.Forms.Padding(15);
        	this.tbpgItemGeneral.Size = new System.Drawing.Size(657, 261);
        	this.tbpgItemGeneral.TabIndex = 0;
        	this.tbpgItemGeneral.Text = "General";
        	// 
        	// txtArticle
        	// 
        	this.txtArticle.BackColor = System.Drawing.Color.White;
        	this.txtArticle.Location = new System.Drawing.Point(98, 174);
        	this.txtArticle.Multiline = true;
        	this.txtArticle.Name = "txtArticle";
        	this.txtArticle.ReadOnly = true;
        	this.txtArticle.Size = new System.Drawing.Size(300, 20);
        	this.txtArticle.TabIndex = 34;
        	// 
        	// label22
        	// 
        	this.label22.AutoSize = true;
        	this.label22.Location = new System.Drawing.Point(18, 177);
        	this.label22.Name = "label22";
        	this.label22.Size = new System.Drawing.Size(39, 13);
        	this.label22.TabIndex = 35;
        	this.label22.Text = "Article:";
        	// 
        	// txtDepartment
        	// 
        	this.txtDepartment.BackColor = System.Drawing.Color.White;
        	this.txtDepartment.Location = new System.Drawing.Point(97, 148);
        	this.txtDepartment.Multiline = true;
        	this.txtDepartment.Name = "txtDepartment";
        	this.txtDepartment.ReadOnly = true;
        	this.txtDepartment.Size = new System.Drawing.Size(300, 20);
        	this.txtDepartment.TabIndex = 32;
        	// 
        	// label21
        	// 
        	this.label21.AutoSize = true;
        	this.label21.Location = new System.Drawing.Point(18, 151);
        	this.label21.Name = "label21";
        	this.label21.Size = new System.Drawing.Size(65, 13);
        	this.label21.TabIndex = 33;
        	this.label21.Text = "Department:";
        	// 
        	// txtSection
        	// 
        	this.txtSection.BackColor = System.Drawing.Color.White;
        	this.txtSection.Location = new System.Drawing.Point(97, 122);
        	this.txtSection.Multiline = true;
        	this.txtSection.Name = "txtSection";
        	this.txtSection.ReadOnly = true;
        	this.txtSection.Size = new System.Drawing.Size(300, 20);
        	this.txtSection.TabIndex = 30;
        	// 
        	// label20
        	// 
        	this.label20.AutoSize = true;
        	this.label20.Location = new System.Drawing.Point(18, 125);
        	this.label20.Name = "label20";
        	this.label20.Size = new System.Drawing.Size(46, 13);
        	this.label20.TabIndex = 31;
        	this.label20.Text = "Section:";
        	// 
        	// txtDivision
        	// 
        	this.txtDivision.BackColor = System.Drawing.Color.White;
        	this.txtDivision.Location = new System.Drawing.Point(97, 96);
        	this.txtDivision.Multiline = true;
        	this.txtDivision.Name = "txtDivision";
        	this.txtDivision.ReadOnly = true;
        	this.txtDivision.Size = new System.Drawing.Size(300, 20);
        	this.txtDivision.TabIndex = 28;
        	// 
        	// label4
        	// 
        	this.label4.AutoSize = true;
        	this.label4.Location = new System.Drawing.Point(18, 99);
        	this.label4.Name = "label4";
        	this.label4.Size = new System.Drawing.Size(47, 13);
        	this.label4.TabIndex = 29;
        	this.label4.Text = "Division:";
        	// 
        	// label1
        	// 
        	this.label1.AutoSize = true;
        	this.label1.Location = new System.Drawing.Point(18, 21);
        	this.label1.Name = "label1";
        	this.label1.Size = new System.Drawing.Size(41, 13);
        	this.label1.TabIndex = 23;
        	this.label1.Text = "Item id:";
        	// 
        	// txtArticleId
        	// 
        	this.txtArticleId.BackColor = System.Drawing.Color.White;
        	this.txtArticleId.Location = new System.Drawing.Point(98, 200);
        	this.txtArticleId.Multiline = true;
        	this.txtArticleId.Name = "txtArticleId";
        	this.txtArticleId.ReadOnly = true;
        	this.txtArticleId.Size = new System.Drawing.Size(300, 20);
        	this.txtArticleId.TabIndex = 4;
        	// 
        	// txtName
        	// 
        	this.txtName.BackColor = System.Drawing.Color.White;
        	this.txtName.Location = new System.Drawing.Point(98, 70);
        	this.txtName.Multiline = true;
        	this.txtName.Name = "txtName";
        	this.txtName.ReadOnly = true;
        	this.txtName.Size = new System.Drawing.Size(300, 20);
        	this.txtName.TabIndex = 3;
        	// 
        	// txtBarCode
        	// 
        	this.txtBarCode.BackColor = System.Drawing.Color.White;
        	this.txtBarCode.Location = new System.Drawing.Point(97, 44);
        	this.txtBarCode.Name = "txtBarCode";
        	this.txtBarCode.ReadOnly = true;
        	this.txtBarCode.Size = new System.Drawing.Size(300, 20);
        	this.txtBarCode.TabIndex = 1;
        	// 
        	// label5
        	// 
        	this.label5.AutoSize = true;
        	this.label5.Location = new System.Drawing.Point(18, 203);
        	this.label5.Name = "label5";
        	this.label5.Size = new System.Drawing.Size(66, 13);
        	this.label5.TabIndex = 27;
        	this.label5.Text = "Article code:";
        	// 
        	// label3
        	// 
        	this.label3.AutoSize = true;
        	this.label3.Location = new System.Drawing.Point(18, 73);
        	this.label3.Name = "label3";
        	this.label3.Size = new System.Drawing.Size(59, 13);
        	this.label3.TabIndex = 25;
        	this.label3.Text = "Item name:";
        	// 
        	// label2
        	// 
        	this.label2.AutoSize = true;
        	this.label2.Location = new System.Drawing.Point(18, 47);
        	this.label2.Name = "label2";
        	this.label2.Size = new System.Drawing.Size(50, 13);
        	this.label2.TabIndex = 24;
        	this.label2.Text = "Barcode:";
        	// 
        	// txtItemId
        	// 
        	this.txtItemId.BackColor = System.Drawing.Color.White;
        	this.txtItemId.Location = new System.Drawing.Point(98, 18);
        	this.txtItemId.Name = "txtItemId";
        	this.txtItemId.ReadOnly = true;
        	this.txtItemId.Size = new System.Drawing.Size(238, 20);
        	this.txtItemId.TabIndex = 0;
        	// 
        	// tbpgItemCategories
        	// 
        	this.tbpgItemCategories.BackColor = System.Drawing.Color.Linen;
        	this.tbpgItemCategories.Controls.Add(this.label7);
        	this.tbpgItemCategories.Controls.Add(this.label8);
        	this.tbpgItemCategories.Controls.Add(this.label51);
        	this.tbpgItemCategories.Controls.Add(this.label9);
        	this.tbpgItemCategories.Controls.Add(this.label50);
        	this.tbpgItemCategories.Controls.Add(this.txtCategory4);
        	this.tbpgItemCategories.Controls.Add(this.txtCategory5);
        	this.tbpgItemCategories.Controls.Add(this.txtCategory6);
        	this.tbpgItemCategories.Controls.Add(this.txtCategory7);
        	this.tbpgItemCategories.Controls.Add(this.txtCategory8);
        	this.tbpgItemCategories.Controls.Add(this.label6);
        	this.tbpgItemCategories.Controls.Add(this.txtCategory1);
        	this.tbpgItemCategories.Controls.Add(this.label10);
        	this.tbpgItemCategories.Controls.Add(this.txtCategory3);
        	this.tbpgItemCategories.Controls.Add(this.label12);
        	this.tbpgItemCategories.Controls.Add(this.txtCategory2);
        	this.tbpgItemCategories.Location = new System.Drawing.Point(2, 25);
        	this.tbpgItemCategories.Name = "tbpgItemCategories";
        	this.tbpgItemCategories.Padding = new System.Windows.Forms.Padding(15);
        	this.tbpgItemCategories.Size = new System.Drawing.Size(657, 261);
        	this.tbpgItemCategories.TabBackColor = System.Drawing.Color.Linen;
        	this.tbpgItemCategories.TabBackColorSelected = System.Drawing.Color.Linen;
        	this.tbpgItemCategories.TabForeColorSelected = System.Drawing.SystemColors.ControlText;
        	this.tbpgItemCategories.TabIndex = 0;
        	this.tbpgItemCategories.Text = "Categories";
        	// 
        	// label7
        	// 
        	this.label7.AutoSize = true;
        	this.label7.Location = new System.Drawing.Point(18, 99);
        	this.label7.Name = "label7";
        	this.label7.Size = new System.Drawing.Size(58, 13);
        	this.label7.TabIndex = 212;
        	this.label7.Text = "Category4:";
        	// 
        	// label8
        	// 
        	this.label8.AutoSize = true;
        	this.label8.Location = new System.Drawing.Point(18, 151);
        	this.label8.Name = "label8";
        	this.label8.Size = new System.Drawing.Size(58, 13);
        	this.label8.TabIndex = 213;
        	this.label8.Text = "Category6:";
        	// 
        	// label51
        	// 
        	this.label51.AutoSize = true;
        	this.label51.Location = new System.Drawing.Point(18, 203);
        	this.label51.Name = "label51";
        	this.label51.Size = new System.Drawing.Size(58, 13);
        	this.label51.TabIndex = 221;
        	this.label51.Text = "Category8:";
        	// 
        	// label9
        	// 
        	this.label9.AutoSize = true;
        	this.label9.Location = new System.Drawing.Point(18, 177);
        	this.label9.Name = "label9";
        	this.label9.Size = new System.Drawing.Size(58, 13);
        	this.label9.TabIndex = 214;
        	this.label9.Text = "Category7:";
        	// 
        	// label50
        	// 
        	this.label50.AutoSize = true;
        	this.label50.Location = new System.Drawing.Point(18, 125);
        	this.label50.Name = "label50";
        	this.label50.Size = new System.Drawing.Size(58, 13);
        	this.label50.TabIndex = 220;
        	this.label50.Text = "Category5:";
        	// 
        	// txtCategory4
        	// 
        	this.txtCategory4.BackColor = System.Drawing.Color.White;
        	this.txtCategory4.Location = new System.Drawing.Point(97, 96);
        	this.txtCategory4.Multiline = true;
        	this.txtCategory4.Name = "txtCategory4";
        	this.txtCategory4.ReadOnly = true;
        	this.txtCategory4.Size = new System.Drawing.Size(300, 20);
        	this.txtCategory4.TabIndex = 2;
        	// 
        	// txtCategory5
        	// 
        	this.txtCategory5.BackColor = System.Drawing.Color.White;
        	this.txtCategory5.Location = new System.Drawing.Point(97, 122);
        	this.txtCategory5.Multiline = true;
        	this.txtCategory5.Name = "txtCategory5";
        	this.txtCategory5.ReadOnly = true;
        	this.txtCategory5.Size = new System.Drawing.Size(300, 20);
        	this.txtCategory5.TabIndex = 4;
        	// 
        	// txtCategory6
        	// 
        	this.txtCategory6.BackColor = System.Drawing.Color.White;
        	this.txtCategory6.Location = new System.Drawing.Point(97, 148);
        	this.txtCategory6.Multiline = true;
        	this.txtCategory6.Name = "txtCategory6";
        	this.txtCategory6.Size = new System.Drawing.Size(300, 20);
        	this.txtCategory6.TabIndex = 5;
        	// 
        	// txtCategory7
        	// 
        	this.txtCategory7.BackColor = System.Drawing.Color.White;
        	this.txtCategory7.Location = new System.Drawing.Point(97, 174);
        	this.txtCategory7.Multiline = true;
        	this.txtCategory7.Name = "txtCategory7";
        	this.txtCategory7.ReadOnly = true;
        	this.txtCategory7.Size = new System.Drawing.Size(300, 20);
        	this.txtCategory7.TabIndex = 6;
        	// 
        	// txtCategory8
        	// 
        	this.txtCategory8.BackColor = System.Drawing.Color.White;
        	this.txtCategory8.Location = new System.Drawing.Point(97, 200);
        	this.txtCategory8.Multiline = true;
        	this.txtCategory8.Name = "txtCategory8";
        	this.txtCategory8.Size = new System.Drawing.Size(300, 20);
        	this.txtCategory8.TabIndex = 7;
        	// 
        	// label6
        	// 
        	this.label6.AutoSize = true;
        	this.label6.Location = new System.Drawing.Point(18, 73);
        	this.label6.Name = "label6";
        	this.label6.Size = new System.Drawing.Size(58, 13);
        	this.label6.TabIndex = 206;
        	this.label6.Text = "Category3:";
        	// 
        	// txtCategory1
        	// 
        	this.txtCategory1.BackColor = System.Drawing.Color.White;
        	this.txtCategory1.Location = new System.Drawing.Point(97, 18);
        	this.txtCategory1.Multiline = true;
        	this.txtCategory1.Name = "txtCategory1";
        	this.txtCategory1.ReadOnly = true;
        	this.txtCategory1.Size = new System.Drawing.Size(300, 20);
        	this.txtCategory1.TabIndex = 0;
        	// 
        	// label10
        	// 
        	this.label10.AutoSize = true;
        	this.label10.Location = new System.Drawing.Point(18, 21);
        	this.label10.Name = "label10";
        	this.label10.Size = new System.Drawing.Size(58, 13);
        	this.label10.TabIndex = 207;
        	this.label10.Text = "Category1:";
        	// 
        	// txtCategory3
        	// 
        	this.txtCategory3.BackColor = System.Drawing.Color.White;
        	this.txtCategory3.Location = new System.Drawing.Point(97, 70);
        	this.txtCategory3.Multiline = true;
        	this.txtCategory3.Name = "txtCategory3";
        	this.txtCategory3.Size = new System.Drawing.Size(300, 20);
        	this.txtCategory3.TabIndex = 3;
        	// 
        	// label12
        	// 
        	this.label12.AutoSize = true;
        	this.label12.Location = new System.Drawing.Point(18, 47);
        	this.label12.Name = "label12";
        	this.label12.Size = new System.Drawing.Size(58, 13);
        	this.label12.TabIndex = 211;
        	this.label12.Text = "Category2:";
        	// 
        	// txtCategory2
        	// 
        	this.txtCategory2.BackColor = System.Drawing.Color.White;
        	this.txtCategory2.Location = new System.Drawing.Point(97, 44);
        	this.txtCategory2.Multiline = true;
        	this.txtCategory2.Name = "txtCategory2";
        	this.txtCategory2.Size = new System.Drawing.Size(300, 20);
        	this.txtCategory2.TabIndex = 1;
        	// 
        	// tbpgPrice
        	// 
        	this.tbpgPrice.BackColor = System.Drawing.Color.Linen;
        	this.tbpgPrice.Controls.Add(this.label14);
        	this.tbpgPrice.Controls.Add(this.txtLRP);
        	this.tbpgPrice.Controls.Add(this.chkAllowPriceChangeInPOS);
        	this.tbpgPrice.Controls.Add(this.chkIsPriceIncludesTax);
        	this.tbpgPrice.Controls.Add(this.txtTaxName);
        	this.tbpgPrice.Controls.Add(this.label19);
        	this.tbpgPrice.Controls.Add(this.label47);
        	this.tbpgPrice.Controls.Add(this.label48);
        	this.tbpgPrice.Controls.Add(this.txtMRP);
        	this.tbpgPrice.Controls.Add(this.txtRSP);
        	this.tbpgPrice.Location = new System.Drawing.Point(2, 25);
        	this.tbpgPrice.Name = "tbpgPrice";
        	this.tbpgPrice.Padding = new System.Windows.Forms.Padding(15);
        	this.tbpgPrice.Size = new System.Drawing.Size(657, 261);
        	this.tbpgPrice.TabIndex = 3;
        	this.tbpgPrice.Text = "Price";
        	// 
        	// label14
        	// 
        	this.label14.AutoSize = true;
        	this.label14.Location = new System.Drawing.Point(18, 73);
        	this.label14.Name = "label14";
        	this.label14.Size = new System.Drawing.Size(136, 13);
        	this.label14.TabIndex = 229;
        	this.label14.Text = "LRP (Last Received Price):";
        	// 
        	// txtLRP
        	// 
        	this.txtLRP.BackColor = System.Drawing.Color.White;
        	this.txtLRP.Location = new System.Drawing.Point(226, 70);
        	this.txtLRP.Name = "txtLRP";
        	this.txtLRP.ReadOnly = true;
        	this.txtLRP.Size = new System.Drawing.Size(159, 20);
        	this.txtLRP.TabIndex = 228;
        	// 
        	// chkAllowPriceChangeInPOS
        	// 
        	this.chkAllowPriceChangeInPOS.AutoSize = true;
        	this.chkAllowPriceChangeInPOS.Enabled = false;
        	this.chkAllowPriceChangeInPOS.Location = new System.Drawing.Point(226, 226);
        	this.chkAllowPriceChangeInPOS.Name = "chkAllowPriceChangeInPOS";
        	this.chkAllowPriceChangeInPOS.Size = new System.Drawing.Size(152, 17);
        	this.chkAllowPriceChangeInPOS.TabIndex = 8;
        	this.chkAllowPriceChangeInPOS.Text = "Allow price change in POS";
        	this.chkAllowPriceChangeInPOS.UseVisualStyleBackColor = true;
        	// 
        	// chkIsPriceIncludesTax
        	// 
        	this.chkIsPriceIncludesTax.AutoSize = true;
        	this.chkIsPriceIncludesTax.Enabled = false;
        	this.chkIsPriceIncludesTax.Location = new System.Drawing.Point(21, 226);
        	this.chkIsPriceIncludesTax.Name = "chkIsPriceIncludesTax";
        	this.chkIsPriceIncludesTax.Size = new System.Drawing.Size(133, 17);
        	this.chkIsPriceIncludesTax.TabIndex = 7;
        	this.chkIsPriceIncludesTax.Text = "Price is inclusive of tax";
        	this.chkIsPriceIncludesTax.UseVisualStyleBackColor = true;
        	// 
        	// txtTaxName
        	// 
        	this.txtTaxName.BackColor = System.Drawing.Color.White;
        	this.txtTaxName.Location = new System.Drawing.Point(226, 108);
        	this.txtTaxName.Multiline = true;
        	this.txtTaxName.Name = "txtTaxName";
        	this.txtTaxName.ReadOnly = true;
        	this.txtTaxName.Size = new System.Drawing.Size(300, 20);
        	this.txtTaxName.TabIndex = 6;
        	// 
        	// label19
        	// 
        	this.label19.AutoSize = true;
        	this.label19.Location = new System.Drawing.Point(18, 111);
        	this.label19.Name = "label19";
        	this.label19.Size = new System.Drawing.Size(57, 13);
        	this.label19.TabIndex = 227;
        	this.label19.Text = "Tax name:";
        	// 
        	// label47
        	// 
        	this.label47.AutoSize = true;
        	this.label47.Location = new System.Drawing.Point(18, 21);
        	this.label47.Name = "label47";
        	this.label47.Size = new System.Drawing.Size(144, 13);
        	this.label47.TabIndex = 216;
        	this.label47.Text = "MRP (Maximum Retail Price):";
        	// 
        	// label48
        	// 
        	this.label48.AutoSize = true;
        	this.label48.Location = new System.Drawing.Point(18, 47);
        	this.label48.Name = "label48";
        	this.label48.Size = new System.Drawing.Size(119, 13);
        	this.label48.TabIndex = 217;
        	this.label48.Text = "RSP (Retail Sale Price):";
        	// 
        	// txtMRP
        	// 
        	this.txtMRP.BackColor = System.Drawing.Color.White;
        	this.txtMRP.Location = new System.Drawing.Point(226, 18);
        	this.txtMRP.Name = "txtMRP";
        	this.txtMRP.ReadOnly = true;
        	this.txtMRP.Size = new System.Drawing.Size(159, 20);
        	this.txtMRP.TabIndex = 4;
        	// 
        	// txtRSP
        	// 
        	this.txtRSP.BackColor = System.Drawing.Color.White;
        	this.txtRSP.Location = new System.Drawing.Point(226, 44);
        	this.txtRSP.Name = "txtRSP";
        	this.txtRSP.ReadOnly = true;
        	this.txtRSP.Size = new System.Drawing.Size(159, 20);
        	this.txtRSP.TabIndex = 5;
        	// 
        	// tbpgInvertory
        	// 
        	this.tbpgInvertory.BackColor = System.Drawing.Color.Linen;
        	this.tbpgInvertory.Controls.Add(this.label24);
        	this.tbpgInvertory.Controls.Add(this.txtLastAdjustmentOn);
        	this.tbpgInvertory.Controls.Add(this.txtLastReturnedOn);
            this.tbpgInvertory.Controls.Add(this.txtLastModifiedOn);
        	this.tbpgInvertory.Controls.Add(this.txtLastSaleOn);
        	this.tbpgInvertory.Controls.Add(this.txtLastReceivedOn);
        	this.tbpgInvertory.Controls.Add(this.lblnonInventoryItem);
        	this.tbpgInvertory.Controls.Add(this.label23);
        	this.tbpgInvertory.Controls.Add(this.label17);
        	this.tbpgInvertory.Controls.Add(this.label16);
        	this.tbpgInvertory.Controls.Add(this.label15);
        	this.tbpgInvertory.Controls.Add(this.txtNegativeStockAlert);
        	this.tbpgInvertory.Controls.Add(this.label18);
        	this.tbpgInvertory.Controls.Add(this.label13);
        	this.tbpgInvertory.Controls.Add(this.label11);
        	this.tbpgInvertory.Controls.Add(this.txtUOM);
        	this.tbpgInvertory.Controls.Add(this.txtScanUnit);
        	this.tbpgInvertory.Location = new System.Drawing.Point(2, 25);
        	this.tbpgInvertory.Name = "tbpgInvertory";
        	this.tbpgInvertory.Padding = new System.Windows.Forms.Padding(15);
        	this.tbpgInvertory.Size = new System.Drawing.Size(657, 261);
        	this.tbpgInvertory.TabBackColor = System.Drawing.Color.Linen;
        	this.tbpgInvertory.TabBackColorSelected = System.Drawing.Color.Linen;
        	this.tbpgInvertory.TabIndex = 0;
        	this.tbpgInvertory.Text = "Inventory";
        	// 
        	// label24
        	// 
        	this.label24.AutoSize = true;
        	this.label24.Location = new System.Drawing.Point(18, 103);
        	this.label24.Name = "label24";
        	this.label24.Size = new System.Drawing.Size(89, 13);
        	this.label24.TabIndex = 236;
        	this.label24.Text = "Last received on:";
        	// 
        	// txtLastAdjustmentOn
        	// 
        	this.txtLastAdjustmentOn.BackColor = System.Drawing.Color.White;
        	this.txtLastAdjustmentOn.Calendar.DayNameLength = 1;
        	this.txtLastAdjustmentOn.Enabled = false;
        	this.txtLastAdjustmentOn.ErrorInfo.ShowErrorMessage = false;
        	this.txtLastAdjustmentOn.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
        	this.txtLastAdjustmentOn.Location = new System.Drawing.Point(477, 125);
        	this.txtLastAdjustmentOn.Name = "txtLastAdjustmentOn";
        	this.txtLastAdjustmentOn.Size = new System.Drawing.Size(150, 20);
        	this.txtLastAdjustmentOn.TabIndex = 235;
        	this.txtLastAdjustmentOn.TabStop = false;
        	this.txtLastAdjustmentOn.Tag = null;
        	this.txtLastAdjustmentOn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        	this.txtLastAdjustmentOn.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Middle;
        	this.txtLastAdjustmentOn.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
        	// 
        	// txtLastReturnedOn
        	// 
        	this.txtLastReturnedOn.BackColor = System.Drawing.Color.White;
        	this.txtLastReturnedOn.Calendar.DayNameLength = 1;
        	this.txtLastReturnedOn.Enabled = false;
        	this.txtLastReturnedOn.ErrorInfo.ShowErrorMessage = false;
        	this.txtLastReturnedOn.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
        	this.txtLastReturnedOn.Location = new System.Drawing.Point(477, 99);
        	this.txtLastReturnedOn.Name = "txtLastReturnedOn";
        	this.txtLastReturnedOn.Size = new System.Drawing.Size(150, 20);
        	this.txtLastReturnedOn.TabIndex = 234;
        	this.txtLastReturnedOn.TabStop = false;
        	this.txtLastReturnedOn.Tag = null;
        	this.txtLastReturnedOn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        	this.txtLastReturnedOn.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Middle;
        	this.txtLastReturnedOn.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
        	// 
        	// txtLastModifiedOn
        	// 
        	this.txtLastModifiedOn.BackColor = System.Drawing.Color.White;
        	this.txtLastModifiedOn.Calendar.DayNameLength = 1;
        	this.txtLastModifiedOn.Enabled = false;
        	this.txtLastModifiedOn.ErrorInfo.ShowErrorMessage = false;
        	this.txtLastModifiedOn.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
        	this.txtLastModifiedOn.Location = new System.Drawing.Point(171, 152);
        	this.txtLastModifiedOn.Name = "txtLastModifiedOn";
        	this.txtLastModifiedOn.Size = new System.Drawing.Size(150, 20);
        	this.txtLastModifiedOn.TabIndex = 233;
        	this.txtLastModifiedOn.TabStop = false;
        	this.txtLastModifiedOn.Tag = null;
        	this.txtLastModifiedOn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        	this.txtLastModifiedOn.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Middle;
        	this.txtLastModifiedOn.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
        	this.txtLastModifiedOn.TextChanged += new System.EventHandler(this.txtLastModifiedOn_TextChanged);
        	// 
        	// txtLastSaleOn
        	// 
        	this.txtLastSaleOn.AllowDrop = true;
        	this.txtLastSaleOn.BackColor = System.Drawing.Color.White;
        	this.txtLastSaleOn.Calendar.DayNameLength = 1;
        	this.txtLastSaleOn.Enabled = false;
        	this.txtLastSaleOn.ErrorInfo.ShowErrorMessage = false;
        	this.txtLastSaleOn.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
        	this.txtLastSaleOn.Location = new System.Drawing.Point(171, 125);
        	this.txtLastSaleOn.Name = "txtLastSaleOn";
        	this.txtLastSaleOn.Size = new System.Drawing.Size(150, 20);
        	this.txtLastSaleOn.TabIndex = 232;
        	this.txtLastSaleOn.TabStop = false;
        	this.txtLastSaleOn.Tag = null;
        	this.txtLastSaleOn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        	this.txtLastSaleOn.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Middle;
        	this.txtLastSaleOn.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
        	// 
        	// txtLastReceivedOn
        	// 
        	this.txtLastReceivedOn.BackColor = System.Drawing.Color.White;
        	this.txtLastReceivedOn.Calendar.DayNameLength = 1;
        	this.txtLastReceivedOn.Enabled = false;
        	this.txtLastReceivedOn.ErrorInfo.ShowErrorMessage = false;
        	this.txtLastReceivedOn.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
        	this.txtLastReceivedOn.Location = new System.Drawing.Point(171, 99);
        	this.txtLastReceivedOn.Name = "txtLastReceivedOn";
        	this.txtLastReceivedOn.Size = new System.Drawing.Size(150, 20);
        	this.txtLastReceivedOn.TabIndex = 231;
        	this.txtLastReceivedOn.TabStop = false;
        	this.txtLastReceivedOn.Tag = null;
        	this.txtLastReceivedOn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        	this.txtLastReceivedOn.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Middle;
        	this.txtLastReceivedOn.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
        	// 
        	// lblnonInventoryItem
        	// 
        	this.lblnonInventoryItem.AllowDrop = true;
        	this.lblnonInventoryItem.AutoSize = true;
        	this.lblnonInventoryItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.lblnonInventoryItem.Location = new System.Drawing.Point(18, 233);
        	this.lblnonInventoryItem.Name = "lblnonInventoryItem";
        	this.lblnonInventoryItem.Size = new System.Drawing.Size(167, 13);
        	this.lblnonInventoryItem.TabIndex = 230;
        	this.lblnonInventoryItem.Text = "This is a non-inventory item.";
        	// 
        	// label23
        	// 
        	this.label23.AutoSize = true;
        	this.label23.Location = new System.Drawing.Point(18, 155);
        	this.label23.Name = "label23";
        	this.label23.Size = new System.Drawing.Size(87, 13);
        	this.label23.TabIndex = 229;
        	this.label23.Text = "Last modified on:";
        	this.label23.Click += new System.EventHandler(this.label23_Click);
        	// 
        	// label17
        	// 
        	this.label17.AutoSize = true;
        	this.label17.Location = new System.Drawing.Point(384, 129);
        	this.label17.Name = "label17";
        	this.label17.Size = new System.Drawing.Size(88, 13);
        	this.label17.TabIndex = 227;
        	this.label17.Text = "Last adjusted on:";
        	// 
        	// label16
        	// 
        	this.label16.AutoSize = true;
        	this.label16.Location = new System.Drawing.Point(18, 129);
        	this.label16.Name = "label16";
        	this.label16.Size = new System.Drawing.Size(67, 13);
        	this.label16.TabIndex = 225;
        	this.label16.Text = "Last sold on:";
        	// 
        	// label15
        	// 
        	this.label15.AutoSize = true;
        	this.label15.Location = new System.Drawing.Point(384, 103);
        	this.label15.Name = "label15";
        	this.label15.Size = new System.Drawing.Size(87, 13);
        	this.label15.TabIndex = 223;
        	this.label15.Text = "Last returned on:";
        	// 
        	// txtNegativeStockAlert
        	// 
        	this.txtNegativeStockAlert.BackColor = System.Drawing.Color.White;
        	this.txtNegativeStockAlert.Location = new System.Drawing.Point(171, 43);
        	this.txtNegativeStockAlert.Name = "txtNegativeStockAlert";
        	this.txtNegativeStockAlert.ReadOnly = true;
        	this.txtNegativeStockAlert.Size = new System.Drawing.Size(150, 20);
        	this.txtNegativeStockAlert.TabIndex = 3;
        	// 
        	// label18
        	// 
        	this.label18.AutoSize = true;
        	this.label18.Location = new System.Drawing.Point(18, 47);
        	this.label18.Name = "label18";
        	this.label18.Size = new System.Drawing.Size(105, 13);
        	this.label18.TabIndex = 218;
        	this.label18.Text = "Negative stock alert:";
        	// 
        	// label62
        	// 
        	this.label62.AutoSize = true;
        	this.label62.Location = new System.Drawing.Point(64, 149);
        	this.label62.Name = "label62";
        	this.label62.Size = new System.Drawing.Size(65, 13);
        	this.label62.TabIndex = 200;
        	this.label62.Text = "Net amount:";
        	// 
        	// txtGrossAmt
        	// 
        	this.txtGrossAmt.Enabled = false;
        	this.txtGrossAmt.ErrorInfo.ShowErrorMessage = false;
        	this.txtGrossAmt.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
        	this.txtGrossAmt.Location = new System.Drawing.Point(192, 89);
        	this.txtGrossAmt.Name = "txtGrossAmt";
        	this.txtGrossAmt.Size = new System.Drawing.Size(180, 20);
        	this.txtGrossAmt.TabIndex = 189;
        	this.txtGrossAmt.Tag = null;
        	this.txtGrossAmt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        	this.txtGrossAmt.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Middle;
        	this.txtGrossAmt.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
        	// 
        	// txtNetAmt
        	// 
        	this.txtNetAmt.Enabled = false;
        	this.txtNetAmt.ErrorInfo.ShowErrorMessage = false;
        	this.txtNetAmt.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
        	this.txtNetAmt.Location = new System.Drawing.Point(192, 141);
        	this.txtNetAmt.Name = "txtNetAmt";
        	this.txtNetAmt.Size = new System.Drawing.Size(180, 20);
        	this.txtNetAmt.TabIndex = 191;
        	this.txtNetAmt.Tag = null;
        	this.txtNetAmt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        	this.txtNetAmt.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Middle;
        	this.txtNetAmt.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
        	// 
        	// txtBasicAmt
        	// 
        	this.txtBasicAmt.Enabled = false;
        	this.txtBasicAmt.ErrorInfo.ShowErrorMessage = false;
        	this.txtBasicAmt.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
        	this.txtBasicAmt.Location = new System.Drawing.Point(192, 37);
        	this.txtBasicAmt.Name = "txtBasicAmt";
        	this.txtBasicAmt.Size = new System.Drawing.Size(180, 20);
        	this.txtBasicAmt.TabIndex = 186;
        	this.txtBasicAmt.Tag = null;
        	this.txtBasicAmt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        	this.txtBasicAmt.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Middle;
        	this.txtBasicAmt.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
        	// 
        	// label63
        	// 
        	this.label63.AutoSize = true;
        	this.label63.Location = new System.Drawing.Point(64, 123);
        	this.label63.Name = "label63";
        	this.label63.Size = new System.Drawing.Size(100, 13);
        	this.label63.TabIndex = 199;
        	this.label63.Text = "Document charges:";
        	// 
        	// txtPostedOn
        	// 
        	this.txtPostedOn.BackColor = System.Drawing.Color.White;
        	this.txtPostedOn.Calendar.DayNameLength = 1;
        	this.txtPostedOn.Enabled = false;
        	this.txtPostedOn.ErrorInfo.ShowErrorMessage = false;
        	this.txtPostedOn.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
        	this.txtPostedOn.Location = new System.Drawing.Point(192, 181);
        	this.txtPostedOn.Name = "txtPostedOn";
        	this.txtPostedOn.Size = new System.Drawing.Size(180, 20);
        	this.txtPostedOn.TabIndex = 192;
        	this.txtPostedOn.TabStop = false;
        	this.txtPostedOn.Tag = null;
        	this.txtPostedOn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        	this.txtPostedOn.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Middle;
        	this.txtPostedOn.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
        	// 
        	// label64
        	// 
        	this.label64.AutoSize = true;
        	this.label64.Location = new System.Drawing.Point(64, 45);
        	this.label64.Name = "label64";
        	this.label64.Size = new System.Drawing.Size(74, 13);
        	this.label64.TabIndex = 196;
        	this.label64.Text = "Basic amount:";
        	// 
        	// txtHchargeAmt
        	// 
        	this.txtHchargeAmt.Enabled = false;
        	this.txtHchargeAmt.ErrorInfo.ShowErrorMessage = false;
        	this.txtHchargeAmt.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
        	this.txtHchargeAmt.Location = new System.Drawing.Point(192, 115);
        	this.txtHchargeAmt.Name = "txtHchargeAmt";
        	this.txtHchargeAmt.Size = new System.Drawing.Size(180, 20);
        	this.txtHchargeAmt.TabIndex = 190;
        	this.txtHchargeAmt.Tag = null;
        	this.txtHchargeAmt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        	this.txtHchargeAmt.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Middle;
        	this.txtHchargeAmt.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
        	// 
        	// txtLChargeAmt
        	// 
        	this.txtLChargeAmt.Enabled = false;
        	this.txtLChargeAmt.ErrorInfo.ShowErrorMessage = false;
        	this.txtLChargeAmt.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
        	this.txtLChargeAmt.Location = new System.Drawing.Point(192, 63);
        	this.txtLChargeAmt.Name = "txtLChargeAmt";
        	this.txtLChargeAmt.Size = new System.Drawing.Size(180, 20);
        	this.txtLChargeAmt.TabIndex = 188;
        	this.txtLChargeAmt.Tag = null;
        	this.txtLChargeAmt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        	this.txtLChargeAmt.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Middle;
        	this.txtLChargeAmt.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
        	// 
        	// label65
        	// 
        	this.label65.AutoSize = true;
        	this.label65.Location = new System.Drawing.Point(64, 189);
        	this.label65.Name = "label65";
        	this.label65.Size = new System.Drawing.Size(58, 13);
        	this.label65.TabIndex = 195;
        	this.label65.Text = "Posted on:";
        	// 
        	// label66
        	// 
        	this.label66.AutoSize = true;
        	this.label66.Location = new System.Drawing.Point(64, 97);
        	this.label66.Name = "label66";
        	this.label66.Size = new System.Drawing.Size(75, 13);
        	this.label66.TabIndex = 198;
        	this.label66.Text = "Gross amount:";
        	// 
        	// label67
        	// 
        	this.label67.AutoSize = true;
        	this.label67.Location = new System.Drawing.Point(64, 71);
        	this.label67.Name = "label67";
        	this.label67.Size = new System.Drawing.Size(71, 13);
        	this.label67.TabIndex = 197;
        	this.label67.Text = "Line charges:";
        	// 
        	// txtPostedBy
        	// 
        	this.txtPostedBy.BackColor = System.Drawing.Color.White;
        	this.txtPostedBy.Enabled = false;
        	this.txtPostedBy.Location = new System.Drawing.Point(192, 207);
        	this.txtPostedBy.Name = "txtPostedBy";
        	this.txtPostedBy.Size = new System.Drawing.Size(180, 20);
        	this.txtPostedBy.TabIndex = 193;
        	this.txtPostedBy.TabStop = false;
        	// 
        	// label68
        	// 
        	this.label68.AutoSize = true;
        	this.label68.Location = new System.Drawing.Point(64, 215);
        	this.label68.Name = "label68";
        	this.label68.Size = new System.Drawing.Size(57, 13);
        	this.label68.TabIndex = 194;
        	this.label68.Text = "Posted by:";
        	// 
        	// ItemMaster
        	// 
        	this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        	this.Controls.Add(this.tabctlItem);
        	this.Controls.Add(this.label62);
        	this.Controls.Add(this.txtGrossAmt);
        	this.Controls.Add(this.txtNetAmt);
        	this.Controls.Add(this.txtBasicAmt);
        	this.Controls.Add(this.label63);
        	this.Controls.Add(this.txtPostedOn);
        	this.Controls.Add(this.label64);
        	this.Controls.Add(this.txtHchargeAmt);
        	this.Controls.Add(this.txtLChargeAmt);
        	this.Controls.Add(this.label65);
        	this.Controls.Add(this.label66);
        	this.Controls.Add(this.label67);
        	this.Controls.Add(this.txtPostedBy);
        	this.Controls.Add(this.label68);
        	this.Controls.Add(this.btnCancel);
        	this.DisplayName = "";
        	this.Name = "ItemMaster";
        	this.Padding = new System.Windows.Forms.Padding(5);
        	this.Size = new System.Drawing.Size(679, 356);
        	((System.ComponentModel.ISupportInitialize)(this.tabctlItem)).EndInit();
        	this.tabctlItem.ResumeLayout(false);
        	this.tbpgItemGeneral.ResumeLayout(false);
        	this.tbpgItemGeneral.PerformLayout();
        	this.tbpgItemCategories.ResumeLayout(false);
        	this.tbpgItemCategories.PerformLayout();
        	this.tbpgPrice.ResumeLayout(false);
        	this.tbpgPrice.PerformLayout();
        	this.tbpgInvertory.ResumeLayout(false);
        	this.tbpgInvertory.PerformLayout();
        	((System.ComponentModel.ISupportInitialize)(this.txtLastAdjustmentOn)).EndInit();
        	((System.ComponentModel.ISupportInitialize)(this.txtLastReturnedOn)).EndInit();
        	((System.ComponentModel.ISupportInitialize)(this.txtLastModifiedOn)).EndInit();
        	((System.ComponentModel.ISupportInitialize)(this.txtLastSaleOn)).EndInit();
        	((System.ComponentModel.ISupportInitialize)(this.txtLastReceivedOn)).EndInit();
        	((System.ComponentModel.ISupportInitialize)(this.txtGrossAmt)).EndInit();
        	((System.ComponentModel.ISupportInitialize)(this.txtNetAmt)).EndInit();
        	((System.ComponentModel.ISupportInitialize)(this.txtBasicAmt)).EndInit();
        	((System.ComponentModel.ISupportInitialize)(this.txtPostedOn)).EndInit();
        	((System.ComponentModel.ISupportInitialize)(this.txtHchargeAmt)).EndInit();
        	((System.ComponentModel.ISupportInitialize)(this.txtLChargeAmt)).EndInit();
        	this.ResumeLayout(false);
        	this.PerformLayout();

        }

        #endregion
    }
}
