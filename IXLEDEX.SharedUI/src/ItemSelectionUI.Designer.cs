namespace IXLEDEX.SharedUI
{
	partial class ItemSelectionUI
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Drawing.Drawing2D.Blend blend1 = new System.Drawing.Drawing2D.Blend();
			System.Drawing.Drawing2D.Blend blend2 = new System.Drawing.Drawing2D.Blend();
			System.Drawing.Drawing2D.Blend blend3 = new System.Drawing.Drawing2D.Blend();
			this.c1Sizer1 = new C1.Win.C1Sizer.C1Sizer();
			this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
			this.c1Sizer2 = new C1.Win.C1Sizer.C1Sizer();
			this.label14 = new System.Windows.Forms.Label();
			this.btnCollapseAdvancedSearch = new C1.Win.C1Input.C1Button();
			this.tabAdvanceSearch = new System.Windows.Forms.TabControl();
			this.tabGeneral = new System.Windows.Forms.TabPage();
			this.btnAdvancedSearch = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.btnAddTaxName = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.txtTaxName = new System.Windows.Forms.TextBox();
			this.label33 = new System.Windows.Forms.Label();
			this.txtRSPPRangeTo = new VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit();
			this.txtRSPPRangeFrom = new VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit();
			this.txtMRPRangeTo = new VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit();
			this.txtMRPRangeFrom = new VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit();
			this.label17 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.tabDocument = new System.Windows.Forms.TabPage();
			this.chkPopulateQtyFromSelectedDocument = new System.Windows.Forms.CheckBox();
			this.btnSelectDocument = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.txtDocumentNumber = new System.Windows.Forms.TextBox();
			this.label20 = new System.Windows.Forms.Label();
			this.cmbDocumentType = new System.Windows.Forms.ComboBox();
			this.label19 = new System.Windows.Forms.Label();
			this.tabInventory = new System.Windows.Forms.TabPage();
			this.btnUnitOfMeasurement = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.cmbNegativeStockMethod = new System.Windows.Forms.ComboBox();
			this.label24 = new System.Windows.Forms.Label();
			this.txtUOM = new System.Windows.Forms.TextBox();
			this.label23 = new System.Windows.Forms.Label();
			this.cmbIsInventoryItem = new System.Windows.Forms.ComboBox();
			this.label22 = new System.Windows.Forms.Label();
			this.txtBarCode = new System.Windows.Forms.TextBox();
			this.label21 = new System.Windows.Forms.Label();
			this.tabOthers = new System.Windows.Forms.TabPage();
			this.dtpCreationDateTo = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
			this.dtpModificationDateFrom = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
			this.dtpModificationDateTo = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
			this.dtpCreationDateFrom = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
			this.label28 = new System.Windows.Forms.Label();
			this.label29 = new System.Windows.Forms.Label();
			this.label30 = new System.Windows.Forms.Label();
			this.label31 = new System.Windows.Forms.Label();
			this.txtt = new System.Windows.Forms.TextBox();
			this.label27 = new System.Windows.Forms.Label();
			this.txtSupplierName = new System.Windows.Forms.TextBox();
			this.label26 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.c1Sizer4 = new C1.Win.C1Sizer.C1Sizer();
			this.lblTotalSelectedQty = new System.Windows.Forms.Label();
			this.label41 = new System.Windows.Forms.Label();
			this.lblSelectedItemCount = new System.Windows.Forms.Label();
			this.label42 = new System.Windows.Forms.Label();
			this.lblSearchedItemCount = new System.Windows.Forms.Label();
			this.label40 = new System.Windows.Forms.Label();
			this.label38 = new System.Windows.Forms.Label();
			this.txtSearchedArticleId = new System.Windows.Forms.TextBox();
			this.txtSearchedArticleName = new System.Windows.Forms.TextBox();
			this.label35 = new System.Windows.Forms.Label();
			this.txtSearchedDepartment = new System.Windows.Forms.TextBox();
			this.label37 = new System.Windows.Forms.Label();
			this.txtSearchedSection = new System.Windows.Forms.TextBox();
			this.label34 = new System.Windows.Forms.Label();
			this.txtSearchedDivision = new System.Windows.Forms.TextBox();
			this.label36 = new System.Windows.Forms.Label();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.chkExactMatch = new System.Windows.Forms.CheckBox();
			this.btnClearBasicSearch = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.label25 = new System.Windows.Forms.Label();
			this.c1Sizer3 = new C1.Win.C1Sizer.C1Sizer();
			this.lblExpanded = new System.Windows.Forms.Label();
			this.lblCollapsed = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.btnCollapseBasicSearch = new C1.Win.C1Input.C1Button();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.btnSelectCat8 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.btnSelectCat7 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.btnSelectCat6 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.btnSelectCat5 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.btnSelectCat4 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.btnSelectCat3 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.btnSelectCat2 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.txtCat8 = new System.Windows.Forms.TextBox();
			this.txtCat7 = new System.Windows.Forms.TextBox();
			this.txtCat6 = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.txtCat5 = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.txtCat4 = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.txtCat3 = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.txtCat2 = new System.Windows.Forms.TextBox();
			this.btnSelectCat1 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.label5 = new System.Windows.Forms.Label();
			this.txtCat1 = new System.Windows.Forms.TextBox();
			this.txtArticleName = new System.Windows.Forms.TextBox();
			this.btnSelectArticleName = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.label4 = new System.Windows.Forms.Label();
			this.txtArticleCode = new System.Windows.Forms.TextBox();
			this.btnSelectDepartment = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.label3 = new System.Windows.Forms.Label();
			this.txtDepartment = new System.Windows.Forms.TextBox();
			this.btnSelectSection = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.label2 = new System.Windows.Forms.Label();
			this.txtSection = new System.Windows.Forms.TextBox();
			this.btnSelectDivision = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.label1 = new System.Windows.Forms.Label();
			this.txtDivision = new System.Windows.Forms.TextBox();
			this.btnSearch = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.btnPopulate = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.btnClearItem = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.pbPopulateItem = new System.Windows.Forms.ProgressBar();
			this.lblPopulatedItemCount = new System.Windows.Forms.Label();
			this.lblSuccessfulItemCount = new System.Windows.Forms.Label();
			this.btnMarkAll = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.btnUnmarkAll = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.lblFailed = new System.Windows.Forms.Label();
			this.lblFailedItemCount = new System.Windows.Forms.Label();
			this.btnBarcodeSearch = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.btnViewItemStock = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.flexItems = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
			((System.ComponentModel.ISupportInitialize)(this.c1Sizer1)).BeginInit();
			this.c1Sizer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
			this.panelControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1Sizer2)).BeginInit();
			this.c1Sizer2.SuspendLayout();
			this.tabAdvanceSearch.SuspendLayout();
			this.tabGeneral.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtRSPPRangeTo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtRSPPRangeFrom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMRPRangeTo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMRPRangeFrom)).BeginInit();
			this.tabDocument.SuspendLayout();
			this.tabInventory.SuspendLayout();
			this.tabOthers.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dtpCreationDateTo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtpModificationDateFrom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtpModificationDateTo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtpCreationDateFrom)).BeginInit();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1Sizer4)).BeginInit();
			this.c1Sizer4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1Sizer3)).BeginInit();
			this.c1Sizer3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.flexItems)).BeginInit();
			this.SuspendLayout();
			// 
			// c1Sizer1
			// 
			this.c1Sizer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.c1Sizer1.Controls.Add(this.panelControl2);
			this.c1Sizer1.Controls.Add(this.panel2);
			this.c1Sizer1.Controls.Add(this.panelControl1);
			this.c1Sizer1.GridDefinition = "30.164533820841:False:True;23.7659963436929:False:True;14.4424131627057:False:Tru" +
    "e;29.4332723948812:False:False;\t100:False:False;";
			this.c1Sizer1.Location = new System.Drawing.Point(8, 8);
			this.c1Sizer1.Name = "c1Sizer1";
			this.c1Sizer1.Padding = new System.Windows.Forms.Padding(0);
			this.c1Sizer1.Size = new System.Drawing.Size(884, 547);
			this.c1Sizer1.TabIndex = 2;
			this.c1Sizer1.Text = "c1Sizer1";
			// 
			// panelControl2
			// 
			this.panelControl2.Appearance.BackColor = System.Drawing.Color.Linen;
			this.panelControl2.Appearance.Options.UseBackColor = true;
			this.panelControl2.Controls.Add(this.c1Sizer2);
			this.panelControl2.Controls.Add(this.tabAdvanceSearch);
			this.panelControl2.Location = new System.Drawing.Point(0, 169);
			this.panelControl2.LookAndFeel.UseDefaultLookAndFeel = false;
			this.panelControl2.LookAndFeel.UseWindowsXPTheme = true;
			this.panelControl2.Name = "panelControl2";
			this.panelControl2.Size = new System.Drawing.Size(884, 130);
			this.panelControl2.TabIndex = 22;
			// 
			// c1Sizer2
			// 
			this.c1Sizer2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.c1Sizer2.BackColor = System.Drawing.Color.LightSteelBlue;
			this.c1Sizer2.Border.Color = System.Drawing.Color.DarkGray;
			this.c1Sizer2.Border.Corners = new C1.Win.C1Sizer.Corners(2, 2, 0, 0);
			this.c1Sizer2.Border.Thickness = new System.Windows.Forms.Padding(1, 0, 1, 1);
			this.c1Sizer2.Controls.Add(this.label14);
			this.c1Sizer2.Controls.Add(this.btnCollapseAdvancedSearch);
			this.c1Sizer2.Gradient.BackColor2 = System.Drawing.Color.White;
			blend1.Factors = new float[] {
        0F,
        1F};
			blend1.Positions = new float[] {
        0F,
        1F};
			this.c1Sizer2.Gradient.Blend = blend1;
			this.c1Sizer2.Gradient.Mode = C1.Win.C1Sizer.GradientMode.Vertical;
			this.c1Sizer2.GridDefinition = "96:False:False;\t99.7727272727273:False:False;";
			this.c1Sizer2.Location = new System.Drawing.Point(2, 2);
			this.c1Sizer2.Name = "c1Sizer2";
			this.c1Sizer2.Padding = new System.Windows.Forms.Padding(0);
			this.c1Sizer2.Size = new System.Drawing.Size(880, 25);
			this.c1Sizer2.TabIndex = 55;
			this.c1Sizer2.Text = "c1Sizer2";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label14.Location = new System.Drawing.Point(1, 5);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(107, 13);
			this.label14.TabIndex = 6;
			this.label14.Text = "Advanced search:";
			// 
			// btnCollapseAdvancedSearch
			// 
			this.btnCollapseAdvancedSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCollapseAdvancedSearch.FlatAppearance.BorderSize = 0;
			this.btnCollapseAdvancedSearch.Font = new System.Drawing.Font("Wingdings 3", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
			this.btnCollapseAdvancedSearch.Location = new System.Drawing.Point(845, 3);
			this.btnCollapseAdvancedSearch.Name = "btnCollapseAdvancedSearch";
			this.btnCollapseAdvancedSearch.Size = new System.Drawing.Size(23, 18);
			this.btnCollapseAdvancedSearch.TabIndex = 5;
			this.btnCollapseAdvancedSearch.TabStop = false;
			this.btnCollapseAdvancedSearch.Text = "q";
			this.btnCollapseAdvancedSearch.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnCollapseAdvancedSearch.UseVisualStyleBackColor = true;
			this.btnCollapseAdvancedSearch.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnCollapseAdvancedSearch.Click += new System.EventHandler(this.btnCollapseAdvancedSearch_Click);
			// 
			// tabAdvanceSearch
			// 
			this.tabAdvanceSearch.Controls.Add(this.tabGeneral);
			this.tabAdvanceSearch.Controls.Add(this.tabDocument);
			this.tabAdvanceSearch.Controls.Add(this.tabInventory);
			this.tabAdvanceSearch.Controls.Add(this.tabOthers);
			this.tabAdvanceSearch.Location = new System.Drawing.Point(2, 29);
			this.tabAdvanceSearch.Name = "tabAdvanceSearch";
			this.tabAdvanceSearch.SelectedIndex = 0;
			this.tabAdvanceSearch.Size = new System.Drawing.Size(874, 98);
			this.tabAdvanceSearch.TabIndex = 0;
			// 
			// tabGeneral
			// 
			this.tabGeneral.BackColor = System.Drawing.Color.Linen;
			this.tabGeneral.Controls.Add(this.btnAdvancedSearch);
			this.tabGeneral.Controls.Add(this.btnAddTaxName);
			this.tabGeneral.Controls.Add(this.txtTaxName);
			this.tabGeneral.Controls.Add(this.label33);
			this.tabGeneral.Controls.Add(this.txtRSPPRangeTo);
			this.tabGeneral.Controls.Add(this.txtRSPPRangeFrom);
			this.tabGeneral.Controls.Add(this.txtMRPRangeTo);
			this.tabGeneral.Controls.Add(this.txtMRPRangeFrom);
			this.tabGeneral.Controls.Add(this.label17);
			this.tabGeneral.Controls.Add(this.label15);
			this.tabGeneral.Controls.Add(this.label18);
			this.tabGeneral.Controls.Add(this.label16);
			this.tabGeneral.Location = new System.Drawing.Point(4, 22);
			this.tabGeneral.Name = "tabGeneral";
			this.tabGeneral.Padding = new System.Windows.Forms.Padding(10);
			this.tabGeneral.Size = new System.Drawing.Size(866, 72);
			this.tabGeneral.TabIndex = 0;
			this.tabGeneral.Text = "General";
			// 
			// btnAdvancedSearch
			// 
			this.btnAdvancedSearch.Location = new System.Drawing.Point(778, 22);
			this.btnAdvancedSearch.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
			this.btnAdvancedSearch.Name = "btnAdvancedSearch";
			this.btnAdvancedSearch.Size = new System.Drawing.Size(75, 30);
			this.btnAdvancedSearch.TabIndex = 1;
			this.btnAdvancedSearch.Text = "Reset";
			this.btnAdvancedSearch.UseVisualStyleBackColor = true;
			this.btnAdvancedSearch.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnAdvancedSearch.Click += new System.EventHandler(this.btnAdvancedSearch_Click);
			// 
			// btnAddTaxName
			// 
			this.btnAddTaxName.Location = new System.Drawing.Point(569, 11);
			this.btnAddTaxName.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
			this.btnAddTaxName.Name = "btnAddTaxName";
			this.btnAddTaxName.Size = new System.Drawing.Size(22, 22);
			this.btnAddTaxName.TabIndex = 4;
			this.btnAddTaxName.TabStop = false;
			this.btnAddTaxName.Text = "...";
			this.btnAddTaxName.UseVisualStyleBackColor = true;
			this.btnAddTaxName.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			// 
			// txtTaxName
			// 
			this.txtTaxName.Location = new System.Drawing.Point(413, 13);
			this.txtTaxName.Name = "txtTaxName";
			this.txtTaxName.Size = new System.Drawing.Size(150, 20);
			this.txtTaxName.TabIndex = 54;
			// 
			// label33
			// 
			this.label33.AutoSize = true;
			this.label33.Location = new System.Drawing.Point(350, 16);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(57, 13);
			this.label33.TabIndex = 55;
			this.label33.Text = "Tax name:";
			// 
			// txtRSPPRangeTo
			// 
			this.txtRSPPRangeTo.ErrorInfo.ShowErrorMessage = false;
			this.txtRSPPRangeTo.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
			this.txtRSPPRangeTo.Location = new System.Drawing.Point(239, 39);
			this.txtRSPPRangeTo.Name = "txtRSPPRangeTo";
			this.txtRSPPRangeTo.Size = new System.Drawing.Size(100, 20);
			this.txtRSPPRangeTo.TabIndex = 3;
			this.txtRSPPRangeTo.Tag = null;
			this.txtRSPPRangeTo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtRSPPRangeTo.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
			this.txtRSPPRangeTo.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
			// 
			// txtRSPPRangeFrom
			// 
			this.txtRSPPRangeFrom.ErrorInfo.ShowErrorMessage = false;
			this.txtRSPPRangeFrom.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
			this.txtRSPPRangeFrom.Location = new System.Drawing.Point(100, 39);
			this.txtRSPPRangeFrom.Name = "txtRSPPRangeFrom";
			this.txtRSPPRangeFrom.Size = new System.Drawing.Size(100, 20);
			this.txtRSPPRangeFrom.TabIndex = 2;
			this.txtRSPPRangeFrom.Tag = null;
			this.txtRSPPRangeFrom.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtRSPPRangeFrom.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
			this.txtRSPPRangeFrom.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
			// 
			// txtMRPRangeTo
			// 
			this.txtMRPRangeTo.ErrorInfo.ShowErrorMessage = false;
			this.txtMRPRangeTo.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
			this.txtMRPRangeTo.Location = new System.Drawing.Point(239, 13);
			this.txtMRPRangeTo.Name = "txtMRPRangeTo";
			this.txtMRPRangeTo.Size = new System.Drawing.Size(100, 20);
			this.txtMRPRangeTo.TabIndex = 1;
			this.txtMRPRangeTo.Tag = null;
			this.txtMRPRangeTo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtMRPRangeTo.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
			this.txtMRPRangeTo.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
			// 
			// txtMRPRangeFrom
			// 
			this.txtMRPRangeFrom.ErrorInfo.ShowErrorMessage = false;
			this.txtMRPRangeFrom.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
			this.txtMRPRangeFrom.Location = new System.Drawing.Point(100, 13);
			this.txtMRPRangeFrom.Name = "txtMRPRangeFrom";
			this.txtMRPRangeFrom.Size = new System.Drawing.Size(100, 20);
			this.txtMRPRangeFrom.TabIndex = 0;
			this.txtMRPRangeFrom.Tag = null;
			this.txtMRPRangeFrom.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtMRPRangeFrom.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
			this.txtMRPRangeFrom.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(211, 42);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(19, 13);
			this.label17.TabIndex = 53;
			this.label17.Text = "to:";
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(13, 16);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(87, 13);
			this.label15.TabIndex = 47;
			this.label15.Text = "MRP range from:";
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(13, 42);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(85, 13);
			this.label18.TabIndex = 51;
			this.label18.Text = "RSP range from:";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(212, 16);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(19, 13);
			this.label16.TabIndex = 49;
			this.label16.Text = "to:";
			// 
			// tabDocument
			// 
			this.tabDocument.BackColor = System.Drawing.Color.Linen;
			this.tabDocument.Controls.Add(this.chkPopulateQtyFromSelectedDocument);
			this.tabDocument.Controls.Add(this.btnSelectDocument);
			this.tabDocument.Controls.Add(this.txtDocumentNumber);
			this.tabDocument.Controls.Add(this.label20);
			this.tabDocument.Controls.Add(this.cmbDocumentType);
			this.tabDocument.Controls.Add(this.label19);
			this.tabDocument.Location = new System.Drawing.Point(4, 22);
			this.tabDocument.Name = "tabDocument";
			this.tabDocument.Padding = new System.Windows.Forms.Padding(10);
			this.tabDocument.Size = new System.Drawing.Size(866, 72);
			this.tabDocument.TabIndex = 1;
			this.tabDocument.Text = "Document";
			// 
			// chkPopulateQtyFromSelectedDocument
			// 
			this.chkPopulateQtyFromSelectedDocument.AutoSize = true;
			this.chkPopulateQtyFromSelectedDocument.Location = new System.Drawing.Point(332, 15);
			this.chkPopulateQtyFromSelectedDocument.Name = "chkPopulateQtyFromSelectedDocument";
			this.chkPopulateQtyFromSelectedDocument.Size = new System.Drawing.Size(254, 17);
			this.chkPopulateQtyFromSelectedDocument.TabIndex = 53;
			this.chkPopulateQtyFromSelectedDocument.Text = "Populate item quantities from selected document";
			this.chkPopulateQtyFromSelectedDocument.UseVisualStyleBackColor = true;
			// 
			// btnSelectDocument
			// 
			this.btnSelectDocument.Location = new System.Drawing.Point(257, 38);
			this.btnSelectDocument.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
			this.btnSelectDocument.Name = "btnSelectDocument";
			this.btnSelectDocument.Size = new System.Drawing.Size(22, 22);
			this.btnSelectDocument.TabIndex = 52;
			this.btnSelectDocument.TabStop = false;
			this.btnSelectDocument.Text = "...";
			this.btnSelectDocument.UseVisualStyleBackColor = true;
			this.btnSelectDocument.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			// 
			// txtDocumentNumber
			// 
			this.txtDocumentNumber.BackColor = System.Drawing.Color.White;
			this.txtDocumentNumber.Enabled = false;
			this.txtDocumentNumber.Location = new System.Drawing.Point(101, 40);
			this.txtDocumentNumber.Name = "txtDocumentNumber";
			this.txtDocumentNumber.Size = new System.Drawing.Size(150, 20);
			this.txtDocumentNumber.TabIndex = 50;
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(13, 43);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(77, 13);
			this.label20.TabIndex = 51;
			this.label20.Text = "Document no.:";
			// 
			// cmbDocumentType
			// 
			this.cmbDocumentType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDocumentType.FormattingEnabled = true;
			this.cmbDocumentType.Location = new System.Drawing.Point(101, 13);
			this.cmbDocumentType.Name = "cmbDocumentType";
			this.cmbDocumentType.Size = new System.Drawing.Size(150, 21);
			this.cmbDocumentType.TabIndex = 49;
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(13, 16);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(82, 13);
			this.label19.TabIndex = 48;
			this.label19.Text = "Document type:";
			// 
			// tabInventory
			// 
			this.tabInventory.BackColor = System.Drawing.Color.Linen;
			this.tabInventory.Controls.Add(this.btnUnitOfMeasurement);
			this.tabInventory.Controls.Add(this.cmbNegativeStockMethod);
			this.tabInventory.Controls.Add(this.label24);
			this.tabInventory.Controls.Add(this.txtUOM);
			this.tabInventory.Controls.Add(this.label23);
			this.tabInventory.Controls.Add(this.cmbIsInventoryItem);
			this.tabInventory.Controls.Add(this.label22);
			this.tabInventory.Controls.Add(this.txtBarCode);
			this.tabInventory.Controls.Add(this.label21);
			this.tabInventory.Location = new System.Drawing.Point(4, 22);
			this.tabInventory.Name = "tabInventory";
			this.tabInventory.Padding = new System.Windows.Forms.Padding(10);
			this.tabInventory.Size = new System.Drawing.Size(866, 72);
			this.tabInventory.TabIndex = 2;
			this.tabInventory.Text = "Inventory";
			// 
			// btnUnitOfMeasurement
			// 
			this.btnUnitOfMeasurement.Location = new System.Drawing.Point(454, 39);
			this.btnUnitOfMeasurement.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
			this.btnUnitOfMeasurement.Name = "btnUnitOfMeasurement";
			this.btnUnitOfMeasurement.Size = new System.Drawing.Size(22, 22);
			this.btnUnitOfMeasurement.TabIndex = 56;
			this.btnUnitOfMeasurement.TabStop = false;
			this.btnUnitOfMeasurement.Text = "...";
			this.btnUnitOfMeasurement.UseVisualStyleBackColor = true;
			this.btnUnitOfMeasurement.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			// 
			// cmbNegativeStockMethod
			// 
			this.cmbNegativeStockMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbNegativeStockMethod.FormattingEnabled = true;
			this.cmbNegativeStockMethod.Location = new System.Drawing.Point(348, 13);
			this.cmbNegativeStockMethod.Name = "cmbNegativeStockMethod";
			this.cmbNegativeStockMethod.Size = new System.Drawing.Size(100, 21);
			this.cmbNegativeStockMethod.TabIndex = 52;
			// 
			// label24
			// 
			this.label24.AutoSize = true;
			this.label24.Location = new System.Drawing.Point(222, 16);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(120, 13);
			this.label24.TabIndex = 54;
			this.label24.Text = "Negative stock method:";
			// 
			// txtUOM
			// 
			this.txtUOM.Location = new System.Drawing.Point(348, 40);
			this.txtUOM.Name = "txtUOM";
			this.txtUOM.Size = new System.Drawing.Size(100, 20);
			this.txtUOM.TabIndex = 53;
			// 
			// label23
			// 
			this.label23.AutoSize = true;
			this.label23.Location = new System.Drawing.Point(222, 43);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(108, 13);
			this.label23.TabIndex = 52;
			this.label23.Text = "Unit of Measurement:";
			// 
			// cmbIsInventoryItem
			// 
			this.cmbIsInventoryItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbIsInventoryItem.FormattingEnabled = true;
			this.cmbIsInventoryItem.Location = new System.Drawing.Point(97, 39);
			this.cmbIsInventoryItem.Name = "cmbIsInventoryItem";
			this.cmbIsInventoryItem.Size = new System.Drawing.Size(100, 21);
			this.cmbIsInventoryItem.TabIndex = 51;
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.Location = new System.Drawing.Point(13, 42);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(76, 13);
			this.label22.TabIndex = 50;
			this.label22.Text = "Inventory item:";
			// 
			// txtBarCode
			// 
			this.txtBarCode.Location = new System.Drawing.Point(97, 13);
			this.txtBarCode.Name = "txtBarCode";
			this.txtBarCode.Size = new System.Drawing.Size(100, 20);
			this.txtBarCode.TabIndex = 48;
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(13, 16);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(50, 13);
			this.label21.TabIndex = 49;
			this.label21.Text = "Barcode:";
			// 
			// tabOthers
			// 
			this.tabOthers.BackColor = System.Drawing.Color.Linen;
			this.tabOthers.Controls.Add(this.dtpCreationDateTo);
			this.tabOthers.Controls.Add(this.dtpModificationDateFrom);
			this.tabOthers.Controls.Add(this.dtpModificationDateTo);
			this.tabOthers.Controls.Add(this.dtpCreationDateFrom);
			this.tabOthers.Controls.Add(this.label28);
			this.tabOthers.Controls.Add(this.label29);
			this.tabOthers.Controls.Add(this.label30);
			this.tabOthers.Controls.Add(this.label31);
			this.tabOthers.Controls.Add(this.txtt);
			this.tabOthers.Controls.Add(this.label27);
			this.tabOthers.Controls.Add(this.txtSupplierName);
			this.tabOthers.Controls.Add(this.label26);
			this.tabOthers.Location = new System.Drawing.Point(4, 22);
			this.tabOthers.Name = "tabOthers";
			this.tabOthers.Padding = new System.Windows.Forms.Padding(10);
			this.tabOthers.Size = new System.Drawing.Size(866, 72);
			this.tabOthers.TabIndex = 3;
			this.tabOthers.Text = "Others";
			// 
			// dtpCreationDateTo
			// 
			this.dtpCreationDateTo.AcceptsEscape = false;
			this.dtpCreationDateTo.Calendar.DayNameLength = 1;
			this.dtpCreationDateTo.ErrorInfo.ShowErrorMessage = false;
			this.dtpCreationDateTo.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
			this.dtpCreationDateTo.Location = new System.Drawing.Point(642, 13);
			this.dtpCreationDateTo.Name = "dtpCreationDateTo";
			this.dtpCreationDateTo.Size = new System.Drawing.Size(150, 20);
			this.dtpCreationDateTo.TabIndex = 65;
			this.dtpCreationDateTo.Tag = null;
			this.dtpCreationDateTo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.dtpCreationDateTo.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
			this.dtpCreationDateTo.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
			// 
			// dtpModificationDateFrom
			// 
			this.dtpModificationDateFrom.Calendar.DayNameLength = 1;
			this.dtpModificationDateFrom.ErrorInfo.ShowErrorMessage = false;
			this.dtpModificationDateFrom.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
			this.dtpModificationDateFrom.Location = new System.Drawing.Point(459, 39);
			this.dtpModificationDateFrom.Name = "dtpModificationDateFrom";
			this.dtpModificationDateFrom.Size = new System.Drawing.Size(150, 20);
			this.dtpModificationDateFrom.TabIndex = 64;
			this.dtpModificationDateFrom.Tag = null;
			this.dtpModificationDateFrom.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.dtpModificationDateFrom.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
			this.dtpModificationDateFrom.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
			// 
			// dtpModificationDateTo
			// 
			this.dtpModificationDateTo.Calendar.DayNameLength = 1;
			this.dtpModificationDateTo.ErrorInfo.ShowErrorMessage = false;
			this.dtpModificationDateTo.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
			this.dtpModificationDateTo.Location = new System.Drawing.Point(642, 39);
			this.dtpModificationDateTo.Name = "dtpModificationDateTo";
			this.dtpModificationDateTo.Size = new System.Drawing.Size(150, 20);
			this.dtpModificationDateTo.TabIndex = 63;
			this.dtpModificationDateTo.Tag = null;
			this.dtpModificationDateTo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.dtpModificationDateTo.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
			this.dtpModificationDateTo.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
			// 
			// dtpCreationDateFrom
			// 
			this.dtpCreationDateFrom.Calendar.DayNameLength = 1;
			this.dtpCreationDateFrom.ErrorInfo.ShowErrorMessage = false;
			this.dtpCreationDateFrom.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
			this.dtpCreationDateFrom.Location = new System.Drawing.Point(459, 13);
			this.dtpCreationDateFrom.Name = "dtpCreationDateFrom";
			this.dtpCreationDateFrom.Size = new System.Drawing.Size(150, 20);
			this.dtpCreationDateFrom.TabIndex = 62;
			this.dtpCreationDateFrom.Tag = null;
			this.dtpCreationDateFrom.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.dtpCreationDateFrom.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
			this.dtpCreationDateFrom.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
			// 
			// label28
			// 
			this.label28.AutoSize = true;
			this.label28.Location = new System.Drawing.Point(617, 42);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(19, 13);
			this.label28.TabIndex = 61;
			this.label28.Text = "to:";
			// 
			// label29
			// 
			this.label29.AutoSize = true;
			this.label29.Location = new System.Drawing.Point(342, 16);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(96, 13);
			this.label29.TabIndex = 55;
			this.label29.Text = "Creation date from:";
			// 
			// label30
			// 
			this.label30.AutoSize = true;
			this.label30.Location = new System.Drawing.Point(342, 42);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(114, 13);
			this.label30.TabIndex = 59;
			this.label30.Text = "Modification date from:";
			// 
			// label31
			// 
			this.label31.AutoSize = true;
			this.label31.Location = new System.Drawing.Point(617, 16);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(19, 13);
			this.label31.TabIndex = 57;
			this.label31.Text = "to:";
			// 
			// txtt
			// 
			this.txtt.Location = new System.Drawing.Point(96, 39);
			this.txtt.Name = "txtt";
			this.txtt.Size = new System.Drawing.Size(226, 20);
			this.txtt.TabIndex = 50;
			// 
			// label27
			// 
			this.label27.AutoSize = true;
			this.label27.Location = new System.Drawing.Point(13, 42);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(57, 13);
			this.label27.TabIndex = 51;
			this.label27.Text = "Tax name:";
			// 
			// txtSupplierName
			// 
			this.txtSupplierName.Location = new System.Drawing.Point(96, 13);
			this.txtSupplierName.Name = "txtSupplierName";
			this.txtSupplierName.Size = new System.Drawing.Size(226, 20);
			this.txtSupplierName.TabIndex = 48;
			// 
			// label26
			// 
			this.label26.AutoSize = true;
			this.label26.Location = new System.Drawing.Point(13, 16);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(77, 13);
			this.label26.TabIndex = 49;
			this.label26.Text = "Supplier name:";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.c1Sizer4);
			this.panel2.Controls.Add(this.txtSearchedArticleId);
			this.panel2.Controls.Add(this.txtSearchedArticleName);
			this.panel2.Controls.Add(this.label35);
			this.panel2.Controls.Add(this.txtSearchedDepartment);
			this.panel2.Controls.Add(this.label37);
			this.panel2.Controls.Add(this.txtSearchedSection);
			this.panel2.Controls.Add(this.label34);
			this.panel2.Controls.Add(this.txtSearchedDivision);
			this.panel2.Controls.Add(this.label36);
			this.panel2.Location = new System.Drawing.Point(0, 303);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(884, 79);
			this.panel2.TabIndex = 21;
			// 
			// c1Sizer4
			// 
			this.c1Sizer4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.c1Sizer4.BackColor = System.Drawing.Color.LightSteelBlue;
			this.c1Sizer4.Border.Color = System.Drawing.Color.DarkGray;
			this.c1Sizer4.Border.Corners = new C1.Win.C1Sizer.Corners(2, 2, 0, 0);
			this.c1Sizer4.Border.Thickness = new System.Windows.Forms.Padding(1, 0, 1, 1);
			this.c1Sizer4.Controls.Add(this.lblTotalSelectedQty);
			this.c1Sizer4.Controls.Add(this.label41);
			this.c1Sizer4.Controls.Add(this.lblSelectedItemCount);
			this.c1Sizer4.Controls.Add(this.label42);
			this.c1Sizer4.Controls.Add(this.lblSearchedItemCount);
			this.c1Sizer4.Controls.Add(this.label40);
			this.c1Sizer4.Controls.Add(this.label38);
			this.c1Sizer4.Gradient.BackColor2 = System.Drawing.Color.White;
			blend2.Factors = new float[] {
        0F,
        1F};
			blend2.Positions = new float[] {
        0F,
        1F};
			this.c1Sizer4.Gradient.Blend = blend2;
			this.c1Sizer4.Gradient.Mode = C1.Win.C1Sizer.GradientMode.Vertical;
			this.c1Sizer4.GridDefinition = "96:False:False;\t99.7727272727273:False:False;";
			this.c1Sizer4.Location = new System.Drawing.Point(2, 2);
			this.c1Sizer4.Name = "c1Sizer4";
			this.c1Sizer4.Padding = new System.Windows.Forms.Padding(0);
			this.c1Sizer4.Size = new System.Drawing.Size(880, 25);
			this.c1Sizer4.TabIndex = 64;
			this.c1Sizer4.Text = "c1Sizer4";
			// 
			// lblTotalSelectedQty
			// 
			this.lblTotalSelectedQty.AutoSize = true;
			this.lblTotalSelectedQty.Location = new System.Drawing.Point(821, 5);
			this.lblTotalSelectedQty.Name = "lblTotalSelectedQty";
			this.lblTotalSelectedQty.Size = new System.Drawing.Size(43, 13);
			this.lblTotalSelectedQty.TabIndex = 53;
			this.lblTotalSelectedQty.Tag = "";
			this.lblTotalSelectedQty.Text = "999999";
			// 
			// label41
			// 
			this.label41.AutoSize = true;
			this.label41.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label41.Location = new System.Drawing.Point(702, 5);
			this.label41.Name = "label41";
			this.label41.Size = new System.Drawing.Size(113, 13);
			this.label41.TabIndex = 52;
			this.label41.Text = "Total selected Qty:";
			// 
			// lblSelectedItemCount
			// 
			this.lblSelectedItemCount.AutoSize = true;
			this.lblSelectedItemCount.Location = new System.Drawing.Point(653, 5);
			this.lblSelectedItemCount.Name = "lblSelectedItemCount";
			this.lblSelectedItemCount.Size = new System.Drawing.Size(43, 13);
			this.lblSelectedItemCount.TabIndex = 51;
			this.lblSelectedItemCount.Tag = "";
			this.lblSelectedItemCount.Text = "999999";
			// 
			// label42
			// 
			this.label42.AutoSize = true;
			this.label42.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label42.Location = new System.Drawing.Point(524, 5);
			this.label42.Name = "label42";
			this.label42.Size = new System.Drawing.Size(123, 13);
			this.label42.TabIndex = 50;
			this.label42.Text = "Selected item count:";
			// 
			// lblSearchedItemCount
			// 
			this.lblSearchedItemCount.AutoSize = true;
			this.lblSearchedItemCount.Location = new System.Drawing.Point(475, 5);
			this.lblSearchedItemCount.Name = "lblSearchedItemCount";
			this.lblSearchedItemCount.Size = new System.Drawing.Size(43, 13);
			this.lblSearchedItemCount.TabIndex = 49;
			this.lblSearchedItemCount.Tag = "";
			this.lblSearchedItemCount.Text = "999999";
			// 
			// label40
			// 
			this.label40.AutoSize = true;
			this.label40.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label40.Location = new System.Drawing.Point(342, 5);
			this.label40.Name = "label40";
			this.label40.Size = new System.Drawing.Size(127, 13);
			this.label40.TabIndex = 7;
			this.label40.Text = "Searched item count:";
			// 
			// label38
			// 
			this.label38.AutoSize = true;
			this.label38.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label38.Location = new System.Drawing.Point(5, 5);
			this.label38.Name = "label38";
			this.label38.Size = new System.Drawing.Size(79, 13);
			this.label38.TabIndex = 6;
			this.label38.Text = "Items found:";
			// 
			// txtSearchedArticleId
			// 
			this.txtSearchedArticleId.BackColor = System.Drawing.Color.White;
			this.txtSearchedArticleId.Enabled = false;
			this.txtSearchedArticleId.Location = new System.Drawing.Point(477, 47);
			this.txtSearchedArticleId.Name = "txtSearchedArticleId";
			this.txtSearchedArticleId.Size = new System.Drawing.Size(100, 20);
			this.txtSearchedArticleId.TabIndex = 63;
			// 
			// txtSearchedArticleName
			// 
			this.txtSearchedArticleName.BackColor = System.Drawing.Color.White;
			this.txtSearchedArticleName.Enabled = false;
			this.txtSearchedArticleName.Location = new System.Drawing.Point(582, 47);
			this.txtSearchedArticleName.Name = "txtSearchedArticleName";
			this.txtSearchedArticleName.Size = new System.Drawing.Size(263, 20);
			this.txtSearchedArticleName.TabIndex = 61;
			// 
			// label35
			// 
			this.label35.AutoSize = true;
			this.label35.Location = new System.Drawing.Point(477, 31);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(39, 13);
			this.label35.TabIndex = 60;
			this.label35.Text = "Article:";
			// 
			// txtSearchedDepartment
			// 
			this.txtSearchedDepartment.BackColor = System.Drawing.Color.White;
			this.txtSearchedDepartment.Enabled = false;
			this.txtSearchedDepartment.Location = new System.Drawing.Point(321, 47);
			this.txtSearchedDepartment.Name = "txtSearchedDepartment";
			this.txtSearchedDepartment.Size = new System.Drawing.Size(150, 20);
			this.txtSearchedDepartment.TabIndex = 59;
			// 
			// label37
			// 
			this.label37.AutoSize = true;
			this.label37.Location = new System.Drawing.Point(318, 31);
			this.label37.Name = "label37";
			this.label37.Size = new System.Drawing.Size(65, 13);
			this.label37.TabIndex = 58;
			this.label37.Text = "Department:";
			// 
			// txtSearchedSection
			// 
			this.txtSearchedSection.BackColor = System.Drawing.Color.White;
			this.txtSearchedSection.Enabled = false;
			this.txtSearchedSection.Location = new System.Drawing.Point(165, 47);
			this.txtSearchedSection.Name = "txtSearchedSection";
			this.txtSearchedSection.Size = new System.Drawing.Size(150, 20);
			this.txtSearchedSection.TabIndex = 57;
			// 
			// label34
			// 
			this.label34.AutoSize = true;
			this.label34.Location = new System.Drawing.Point(162, 31);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(46, 13);
			this.label34.TabIndex = 56;
			this.label34.Text = "Section:";
			// 
			// txtSearchedDivision
			// 
			this.txtSearchedDivision.BackColor = System.Drawing.Color.White;
			this.txtSearchedDivision.Enabled = false;
			this.txtSearchedDivision.Location = new System.Drawing.Point(6, 47);
			this.txtSearchedDivision.Name = "txtSearchedDivision";
			this.txtSearchedDivision.Size = new System.Drawing.Size(153, 20);
			this.txtSearchedDivision.TabIndex = 55;
			// 
			// label36
			// 
			this.label36.AutoSize = true;
			this.label36.Location = new System.Drawing.Point(4, 31);
			this.label36.Name = "label36";
			this.label36.Size = new System.Drawing.Size(47, 13);
			this.label36.TabIndex = 54;
			this.label36.Text = "Division:";
			// 
			// panelControl1
			// 
			this.panelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panelControl1.Appearance.BackColor = System.Drawing.Color.Linen;
			this.panelControl1.Appearance.Options.UseBackColor = true;
			this.panelControl1.Controls.Add(this.chkExactMatch);
			this.panelControl1.Controls.Add(this.btnClearBasicSearch);
			this.panelControl1.Controls.Add(this.label25);
			this.panelControl1.Controls.Add(this.c1Sizer3);
			this.panelControl1.Controls.Add(this.label11);
			this.panelControl1.Controls.Add(this.label12);
			this.panelControl1.Controls.Add(this.label13);
			this.panelControl1.Controls.Add(this.btnSelectCat8);
			this.panelControl1.Controls.Add(this.btnSelectCat7);
			this.panelControl1.Controls.Add(this.btnSelectCat6);
			this.panelControl1.Controls.Add(this.btnSelectCat5);
			this.panelControl1.Controls.Add(this.btnSelectCat4);
			this.panelControl1.Controls.Add(this.btnSelectCat3);
			this.panelControl1.Controls.Add(this.btnSelectCat2);
			this.panelControl1.Controls.Add(this.txtCat8);
			this.panelControl1.Controls.Add(this.txtCat7);
			this.panelControl1.Controls.Add(this.txtCat6);
			this.panelControl1.Controls.Add(this.label9);
			this.panelControl1.Controls.Add(this.txtCat5);
			this.panelControl1.Controls.Add(this.label8);
			this.panelControl1.Controls.Add(this.txtCat4);
			this.panelControl1.Controls.Add(this.label7);
			this.panelControl1.Controls.Add(this.txtCat3);
			this.panelControl1.Controls.Add(this.label6);
			this.panelControl1.Controls.Add(this.txtCat2);
			this.panelControl1.Controls.Add(this.btnSelectCat1);
			this.panelControl1.Controls.Add(this.label5);
			this.panelControl1.Controls.Add(this.txtCat1);
			this.panelControl1.Controls.Add(this.txtArticleName);
			this.panelControl1.Controls.Add(this.btnSelectArticleName);
			this.panelControl1.Controls.Add(this.label4);
			this.panelControl1.Controls.Add(this.txtArticleCode);
			this.panelControl1.Controls.Add(this.btnSelectDepartment);
			this.panelControl1.Controls.Add(this.label3);
			this.panelControl1.Controls.Add(this.txtDepartment);
			this.panelControl1.Controls.Add(this.btnSelectSection);
			this.panelControl1.Controls.Add(this.label2);
			this.panelControl1.Controls.Add(this.txtSection);
			this.panelControl1.Controls.Add(this.btnSelectDivision);
			this.panelControl1.Controls.Add(this.label1);
			this.panelControl1.Controls.Add(this.txtDivision);
			this.panelControl1.Location = new System.Drawing.Point(0, 0);
			this.panelControl1.LookAndFeel.UseDefaultLookAndFeel = false;
			this.panelControl1.LookAndFeel.UseWindowsXPTheme = true;
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(884, 165);
			this.panelControl1.TabIndex = 17;
			// 
			// chkExactMatch
			// 
			this.chkExactMatch.AutoSize = true;
			this.chkExactMatch.Location = new System.Drawing.Point(9, 133);
			this.chkExactMatch.Name = "chkExactMatch";
			this.chkExactMatch.Size = new System.Drawing.Size(85, 17);
			this.chkExactMatch.TabIndex = 24;
			this.chkExactMatch.Text = "Exact match";
			this.chkExactMatch.UseVisualStyleBackColor = true;
			// 
			// btnClearBasicSearch
			// 
			this.btnClearBasicSearch.Location = new System.Drawing.Point(795, 125);
			this.btnClearBasicSearch.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
			this.btnClearBasicSearch.Name = "btnClearBasicSearch";
			this.btnClearBasicSearch.Size = new System.Drawing.Size(75, 30);
			this.btnClearBasicSearch.TabIndex = 25;
			this.btnClearBasicSearch.Text = "Reset";
			this.btnClearBasicSearch.UseVisualStyleBackColor = true;
			this.btnClearBasicSearch.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnClearBasicSearch.Click += new System.EventHandler(this.btnClearBasicSearch_Click);
			// 
			// label25
			// 
			this.label25.AutoSize = true;
			this.label25.Location = new System.Drawing.Point(530, 33);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(68, 13);
			this.label25.TabIndex = 58;
			this.label25.Text = "Article name:";
			// 
			// c1Sizer3
			// 
			this.c1Sizer3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.c1Sizer3.BackColor = System.Drawing.Color.LightSteelBlue;
			this.c1Sizer3.Border.Color = System.Drawing.Color.DarkGray;
			this.c1Sizer3.Border.Corners = new C1.Win.C1Sizer.Corners(2, 2, 0, 0);
			this.c1Sizer3.Border.Thickness = new System.Windows.Forms.Padding(1, 0, 1, 1);
			this.c1Sizer3.Controls.Add(this.lblExpanded);
			this.c1Sizer3.Controls.Add(this.lblCollapsed);
			this.c1Sizer3.Controls.Add(this.label10);
			this.c1Sizer3.Controls.Add(this.btnCollapseBasicSearch);
			this.c1Sizer3.Gradient.BackColor2 = System.Drawing.Color.White;
			blend3.Factors = new float[] {
        0F,
        1F};
			blend3.Positions = new float[] {
        0F,
        1F};
			this.c1Sizer3.Gradient.Blend = blend3;
			this.c1Sizer3.Gradient.Mode = C1.Win.C1Sizer.GradientMode.Vertical;
			this.c1Sizer3.GridDefinition = "96:False:False;\t99.7727272727273:False:False;";
			this.c1Sizer3.Location = new System.Drawing.Point(2, 2);
			this.c1Sizer3.Name = "c1Sizer3";
			this.c1Sizer3.Padding = new System.Windows.Forms.Padding(0);
			this.c1Sizer3.Size = new System.Drawing.Size(880, 25);
			this.c1Sizer3.TabIndex = 1;
			this.c1Sizer3.Text = "c1Sizer3";
			// 
			// lblExpanded
			// 
			this.lblExpanded.AutoSize = true;
			this.lblExpanded.Font = new System.Drawing.Font("Wingdings 3", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
			this.lblExpanded.Location = new System.Drawing.Point(560, 5);
			this.lblExpanded.Name = "lblExpanded";
			this.lblExpanded.Size = new System.Drawing.Size(16, 12);
			this.lblExpanded.TabIndex = 15;
			this.lblExpanded.Text = "q";
			this.lblExpanded.Visible = false;
			// 
			// lblCollapsed
			// 
			this.lblCollapsed.AutoSize = true;
			this.lblCollapsed.Font = new System.Drawing.Font("Wingdings 3", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
			this.lblCollapsed.Location = new System.Drawing.Point(539, 5);
			this.lblCollapsed.Name = "lblCollapsed";
			this.lblCollapsed.Size = new System.Drawing.Size(16, 12);
			this.lblCollapsed.TabIndex = 14;
			this.lblCollapsed.Text = "p";
			this.lblCollapsed.Visible = false;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label10.Location = new System.Drawing.Point(1, 5);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(80, 13);
			this.label10.TabIndex = 0;
			this.label10.Text = "Basic search:";
			// 
			// btnCollapseBasicSearch
			// 
			this.btnCollapseBasicSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCollapseBasicSearch.FlatAppearance.BorderSize = 0;
			this.btnCollapseBasicSearch.Font = new System.Drawing.Font("Wingdings 3", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
			this.btnCollapseBasicSearch.Location = new System.Drawing.Point(845, 3);
			this.btnCollapseBasicSearch.Name = "btnCollapseBasicSearch";
			this.btnCollapseBasicSearch.Size = new System.Drawing.Size(23, 18);
			this.btnCollapseBasicSearch.TabIndex = 5;
			this.btnCollapseBasicSearch.TabStop = false;
			this.btnCollapseBasicSearch.Text = "q";
			this.btnCollapseBasicSearch.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnCollapseBasicSearch.UseVisualStyleBackColor = true;
			this.btnCollapseBasicSearch.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnCollapseBasicSearch.Click += new System.EventHandler(this.btnCollapseBasicSearch_Click);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(767, 76);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(55, 13);
			this.label11.TabIndex = 43;
			this.label11.Text = "Category8";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(660, 77);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(55, 13);
			this.label12.TabIndex = 42;
			this.label12.Text = "Category7";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(551, 77);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(55, 13);
			this.label13.TabIndex = 41;
			this.label13.Text = "Category6";
			// 
			// btnSelectCat8
			// 
			this.btnSelectCat8.Location = new System.Drawing.Point(848, 91);
			this.btnSelectCat8.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
			this.btnSelectCat8.Name = "btnSelectCat8";
			this.btnSelectCat8.Size = new System.Drawing.Size(22, 22);
			this.btnSelectCat8.TabIndex = 23;
			this.btnSelectCat8.TabStop = false;
			this.btnSelectCat8.Text = "...";
			this.btnSelectCat8.UseVisualStyleBackColor = true;
			this.btnSelectCat8.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			// 
			// btnSelectCat7
			// 
			this.btnSelectCat7.Location = new System.Drawing.Point(741, 92);
			this.btnSelectCat7.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
			this.btnSelectCat7.Name = "btnSelectCat7";
			this.btnSelectCat7.Size = new System.Drawing.Size(22, 22);
			this.btnSelectCat7.TabIndex = 21;
			this.btnSelectCat7.TabStop = false;
			this.btnSelectCat7.Text = "...";
			this.btnSelectCat7.UseVisualStyleBackColor = true;
			this.btnSelectCat7.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			// 
			// btnSelectCat6
			// 
			this.btnSelectCat6.Location = new System.Drawing.Point(632, 92);
			this.btnSelectCat6.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
			this.btnSelectCat6.Name = "btnSelectCat6";
			this.btnSelectCat6.Size = new System.Drawing.Size(22, 22);
			this.btnSelectCat6.TabIndex = 19;
			this.btnSelectCat6.TabStop = false;
			this.btnSelectCat6.Text = "...";
			this.btnSelectCat6.UseVisualStyleBackColor = true;
			this.btnSelectCat6.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			// 
			// btnSelectCat5
			// 
			this.btnSelectCat5.Location = new System.Drawing.Point(523, 92);
			this.btnSelectCat5.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
			this.btnSelectCat5.Name = "btnSelectCat5";
			this.btnSelectCat5.Size = new System.Drawing.Size(22, 22);
			this.btnSelectCat5.TabIndex = 17;
			this.btnSelectCat5.TabStop = false;
			this.btnSelectCat5.Text = "...";
			this.btnSelectCat5.UseVisualStyleBackColor = true;
			this.btnSelectCat5.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			// 
			// btnSelectCat4
			// 
			this.btnSelectCat4.Location = new System.Drawing.Point(415, 92);
			this.btnSelectCat4.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
			this.btnSelectCat4.Name = "btnSelectCat4";
			this.btnSelectCat4.Size = new System.Drawing.Size(22, 22);
			this.btnSelectCat4.TabIndex = 15;
			this.btnSelectCat4.TabStop = false;
			this.btnSelectCat4.Text = "...";
			this.btnSelectCat4.UseVisualStyleBackColor = true;
			this.btnSelectCat4.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			// 
			// btnSelectCat3
			// 
			this.btnSelectCat3.Location = new System.Drawing.Point(305, 92);
			this.btnSelectCat3.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
			this.btnSelectCat3.Name = "btnSelectCat3";
			this.btnSelectCat3.Size = new System.Drawing.Size(22, 22);
			this.btnSelectCat3.TabIndex = 13;
			this.btnSelectCat3.TabStop = false;
			this.btnSelectCat3.Text = "...";
			this.btnSelectCat3.UseVisualStyleBackColor = true;
			this.btnSelectCat3.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			// 
			// btnSelectCat2
			// 
			this.btnSelectCat2.Location = new System.Drawing.Point(195, 92);
			this.btnSelectCat2.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
			this.btnSelectCat2.Name = "btnSelectCat2";
			this.btnSelectCat2.Size = new System.Drawing.Size(22, 22);
			this.btnSelectCat2.TabIndex = 11;
			this.btnSelectCat2.TabStop = false;
			this.btnSelectCat2.Text = "...";
			this.btnSelectCat2.UseVisualStyleBackColor = true;
			this.btnSelectCat2.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			// 
			// txtCat8
			// 
			this.txtCat8.BackColor = System.Drawing.SystemColors.Window;
			this.txtCat8.Location = new System.Drawing.Point(770, 92);
			this.txtCat8.Name = "txtCat8";
			this.txtCat8.Size = new System.Drawing.Size(75, 20);
			this.txtCat8.TabIndex = 22;
			// 
			// txtCat7
			// 
			this.txtCat7.BackColor = System.Drawing.SystemColors.Window;
			this.txtCat7.Location = new System.Drawing.Point(663, 93);
			this.txtCat7.Name = "txtCat7";
			this.txtCat7.Size = new System.Drawing.Size(75, 20);
			this.txtCat7.TabIndex = 20;
			// 
			// txtCat6
			// 
			this.txtCat6.BackColor = System.Drawing.SystemColors.Window;
			this.txtCat6.Location = new System.Drawing.Point(554, 93);
			this.txtCat6.Name = "txtCat6";
			this.txtCat6.Size = new System.Drawing.Size(75, 20);
			this.txtCat6.TabIndex = 18;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(442, 77);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(55, 13);
			this.label9.TabIndex = 29;
			this.label9.Text = "Category5";
			// 
			// txtCat5
			// 
			this.txtCat5.BackColor = System.Drawing.SystemColors.Window;
			this.txtCat5.Location = new System.Drawing.Point(445, 93);
			this.txtCat5.Name = "txtCat5";
			this.txtCat5.Size = new System.Drawing.Size(75, 20);
			this.txtCat5.TabIndex = 16;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(333, 77);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(55, 13);
			this.label8.TabIndex = 26;
			this.label8.Text = "Category4";
			// 
			// txtCat4
			// 
			this.txtCat4.BackColor = System.Drawing.SystemColors.Window;
			this.txtCat4.Location = new System.Drawing.Point(336, 93);
			this.txtCat4.Name = "txtCat4";
			this.txtCat4.Size = new System.Drawing.Size(75, 20);
			this.txtCat4.TabIndex = 14;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(223, 77);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(55, 13);
			this.label7.TabIndex = 23;
			this.label7.Text = "Category3";
			// 
			// txtCat3
			// 
			this.txtCat3.BackColor = System.Drawing.SystemColors.Window;
			this.txtCat3.Location = new System.Drawing.Point(226, 93);
			this.txtCat3.Name = "txtCat3";
			this.txtCat3.Size = new System.Drawing.Size(75, 20);
			this.txtCat3.TabIndex = 12;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(114, 77);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(55, 13);
			this.label6.TabIndex = 20;
			this.label6.Text = "Category2";
			// 
			// txtCat2
			// 
			this.txtCat2.BackColor = System.Drawing.SystemColors.Window;
			this.txtCat2.Location = new System.Drawing.Point(117, 93);
			this.txtCat2.Name = "txtCat2";
			this.txtCat2.Size = new System.Drawing.Size(75, 20);
			this.txtCat2.TabIndex = 10;
			// 
			// btnSelectCat1
			// 
			this.btnSelectCat1.Location = new System.Drawing.Point(86, 92);
			this.btnSelectCat1.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
			this.btnSelectCat1.Name = "btnSelectCat1";
			this.btnSelectCat1.Size = new System.Drawing.Size(22, 22);
			this.btnSelectCat1.TabIndex = 9;
			this.btnSelectCat1.TabStop = false;
			this.btnSelectCat1.Text = "...";
			this.btnSelectCat1.UseVisualStyleBackColor = true;
			this.btnSelectCat1.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(7, 77);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(55, 13);
			this.label5.TabIndex = 17;
			this.label5.Text = "Category1";
			// 
			// txtCat1
			// 
			this.txtCat1.BackColor = System.Drawing.SystemColors.Window;
			this.txtCat1.Location = new System.Drawing.Point(8, 93);
			this.txtCat1.Name = "txtCat1";
			this.txtCat1.Size = new System.Drawing.Size(75, 20);
			this.txtCat1.TabIndex = 9;
			// 
			// txtArticleName
			// 
			this.txtArticleName.BackColor = System.Drawing.Color.White;
			this.txtArticleName.Enabled = false;
			this.txtArticleName.Location = new System.Drawing.Point(533, 49);
			this.txtArticleName.Name = "txtArticleName";
			this.txtArticleName.Size = new System.Drawing.Size(312, 20);
			this.txtArticleName.TabIndex = 8;
			// 
			// btnSelectArticleName
			// 
			this.btnSelectArticleName.Location = new System.Drawing.Point(848, 48);
			this.btnSelectArticleName.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
			this.btnSelectArticleName.Name = "btnSelectArticleName";
			this.btnSelectArticleName.Size = new System.Drawing.Size(22, 22);
			this.btnSelectArticleName.TabIndex = 7;
			this.btnSelectArticleName.TabStop = false;
			this.btnSelectArticleName.Text = "...";
			this.btnSelectArticleName.UseVisualStyleBackColor = true;
			this.btnSelectArticleName.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(399, 33);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(66, 13);
			this.label4.TabIndex = 13;
			this.label4.Text = "Article code:";
			// 
			// txtArticleCode
			// 
			this.txtArticleCode.BackColor = System.Drawing.Color.White;
			this.txtArticleCode.Enabled = false;
			this.txtArticleCode.Location = new System.Drawing.Point(402, 49);
			this.txtArticleCode.Name = "txtArticleCode";
			this.txtArticleCode.Size = new System.Drawing.Size(125, 20);
			this.txtArticleCode.TabIndex = 6;
			// 
			// btnSelectDepartment
			// 
			this.btnSelectDepartment.Location = new System.Drawing.Point(374, 48);
			this.btnSelectDepartment.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
			this.btnSelectDepartment.Name = "btnSelectDepartment";
			this.btnSelectDepartment.Size = new System.Drawing.Size(22, 22);
			this.btnSelectDepartment.TabIndex = 5;
			this.btnSelectDepartment.TabStop = false;
			this.btnSelectDepartment.Text = "...";
			this.btnSelectDepartment.UseVisualStyleBackColor = true;
			this.btnSelectDepartment.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(268, 33);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(62, 13);
			this.label3.TabIndex = 10;
			this.label3.Text = "Department";
			// 
			// txtDepartment
			// 
			this.txtDepartment.BackColor = System.Drawing.Color.White;
			this.txtDepartment.Enabled = false;
			this.txtDepartment.Location = new System.Drawing.Point(271, 49);
			this.txtDepartment.Name = "txtDepartment";
			this.txtDepartment.Size = new System.Drawing.Size(100, 20);
			this.txtDepartment.TabIndex = 4;
			// 
			// btnSelectSection
			// 
			this.btnSelectSection.Location = new System.Drawing.Point(243, 48);
			this.btnSelectSection.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
			this.btnSelectSection.Name = "btnSelectSection";
			this.btnSelectSection.Size = new System.Drawing.Size(22, 22);
			this.btnSelectSection.TabIndex = 3;
			this.btnSelectSection.TabStop = false;
			this.btnSelectSection.Text = "...";
			this.btnSelectSection.UseVisualStyleBackColor = true;
			this.btnSelectSection.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(137, 33);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(43, 13);
			this.label2.TabIndex = 7;
			this.label2.Text = "Section";
			// 
			// txtSection
			// 
			this.txtSection.BackColor = System.Drawing.Color.White;
			this.txtSection.Enabled = false;
			this.txtSection.Location = new System.Drawing.Point(140, 49);
			this.txtSection.Name = "txtSection";
			this.txtSection.Size = new System.Drawing.Size(100, 20);
			this.txtSection.TabIndex = 2;
			// 
			// btnSelectDivision
			// 
			this.btnSelectDivision.Location = new System.Drawing.Point(111, 48);
			this.btnSelectDivision.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
			this.btnSelectDivision.Name = "btnSelectDivision";
			this.btnSelectDivision.Size = new System.Drawing.Size(22, 22);
			this.btnSelectDivision.TabIndex = 1;
			this.btnSelectDivision.TabStop = false;
			this.btnSelectDivision.Text = "...";
			this.btnSelectDivision.UseVisualStyleBackColor = true;
			this.btnSelectDivision.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(7, 33);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(44, 13);
			this.label1.TabIndex = 15;
			this.label1.Text = "Division";
			// 
			// txtDivision
			// 
			this.txtDivision.BackColor = System.Drawing.Color.White;
			this.txtDivision.Location = new System.Drawing.Point(8, 49);
			this.txtDivision.Name = "txtDivision";
			this.txtDivision.Size = new System.Drawing.Size(100, 20);
			this.txtDivision.TabIndex = 1;
			// 
			// btnSearch
			// 
			this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSearch.Location = new System.Drawing.Point(488, 595);
			this.btnSearch.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new System.Drawing.Size(72, 30);
			this.btnSearch.TabIndex = 4;
			this.btnSearch.Text = "&Search";
			this.btnSearch.UseVisualStyleBackColor = true;
			this.btnSearch.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnSearch.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// btnPopulate
			// 
			this.btnPopulate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnPopulate.Location = new System.Drawing.Point(643, 594);
			this.btnPopulate.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
			this.btnPopulate.Name = "btnPopulate";
			this.btnPopulate.Size = new System.Drawing.Size(66, 30);
			this.btnPopulate.TabIndex = 5;
			this.btnPopulate.Text = "&Populate";
			this.btnPopulate.UseVisualStyleBackColor = true;
			this.btnPopulate.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnPopulate.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnPopulate.Click += new System.EventHandler(this.btnPopulate_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(820, 594);
			this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(70, 30);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "&Close";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnClearItem
			// 
			this.btnClearItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnClearItem.Location = new System.Drawing.Point(5, 595);
			this.btnClearItem.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
			this.btnClearItem.Name = "btnClearItem";
			this.btnClearItem.Size = new System.Drawing.Size(75, 30);
			this.btnClearItem.TabIndex = 0;
			this.btnClearItem.Text = "C&lear Items";
			this.btnClearItem.UseVisualStyleBackColor = true;
			this.btnClearItem.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnClearItem.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnClearItem.Click += new System.EventHandler(this.btnClearItem_Click);
			// 
			// pbPopulateItem
			// 
			this.pbPopulateItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.pbPopulateItem.Location = new System.Drawing.Point(249, 605);
			this.pbPopulateItem.Name = "pbPopulateItem";
			this.pbPopulateItem.Size = new System.Drawing.Size(230, 19);
			this.pbPopulateItem.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			this.pbPopulateItem.TabIndex = 5;
			// 
			// lblPopulatedItemCount
			// 
			this.lblPopulatedItemCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblPopulatedItemCount.AutoSize = true;
			this.lblPopulatedItemCount.Location = new System.Drawing.Point(336, 589);
			this.lblPopulatedItemCount.Name = "lblPopulatedItemCount";
			this.lblPopulatedItemCount.Size = new System.Drawing.Size(43, 13);
			this.lblPopulatedItemCount.TabIndex = 48;
			this.lblPopulatedItemCount.Tag = "";
			this.lblPopulatedItemCount.Text = "999999";
			// 
			// lblSuccessfulItemCount
			// 
			this.lblSuccessfulItemCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblSuccessfulItemCount.AutoSize = true;
			this.lblSuccessfulItemCount.Location = new System.Drawing.Point(250, 589);
			this.lblSuccessfulItemCount.Name = "lblSuccessfulItemCount";
			this.lblSuccessfulItemCount.Size = new System.Drawing.Size(85, 13);
			this.lblSuccessfulItemCount.TabIndex = 49;
			this.lblSuccessfulItemCount.Text = "Items populated:";
			// 
			// btnMarkAll
			// 
			this.btnMarkAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnMarkAll.Location = new System.Drawing.Point(86, 595);
			this.btnMarkAll.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
			this.btnMarkAll.Name = "btnMarkAll";
			this.btnMarkAll.Size = new System.Drawing.Size(74, 30);
			this.btnMarkAll.TabIndex = 1;
			this.btnMarkAll.Text = "&Mark All";
			this.btnMarkAll.UseVisualStyleBackColor = true;
			this.btnMarkAll.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnMarkAll.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnMarkAll.Click += new System.EventHandler(this.btnMarkAll_Click);
			// 
			// btnUnmarkAll
			// 
			this.btnUnmarkAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnUnmarkAll.Location = new System.Drawing.Point(166, 595);
			this.btnUnmarkAll.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
			this.btnUnmarkAll.Name = "btnUnmarkAll";
			this.btnUnmarkAll.Size = new System.Drawing.Size(78, 30);
			this.btnUnmarkAll.TabIndex = 2;
			this.btnUnmarkAll.Text = "&Unmark All";
			this.btnUnmarkAll.UseVisualStyleBackColor = true;
			this.btnUnmarkAll.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnUnmarkAll.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnUnmarkAll.Click += new System.EventHandler(this.btnUnmarkAll_Click);
			// 
			// lblFailed
			// 
			this.lblFailed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblFailed.AutoSize = true;
			this.lblFailed.Location = new System.Drawing.Point(394, 589);
			this.lblFailed.Name = "lblFailed";
			this.lblFailed.Size = new System.Drawing.Size(38, 13);
			this.lblFailed.TabIndex = 54;
			this.lblFailed.Text = "Failed:";
			// 
			// lblFailedItemCount
			// 
			this.lblFailedItemCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblFailedItemCount.AutoSize = true;
			this.lblFailedItemCount.Location = new System.Drawing.Point(436, 589);
			this.lblFailedItemCount.Name = "lblFailedItemCount";
			this.lblFailedItemCount.Size = new System.Drawing.Size(43, 13);
			this.lblFailedItemCount.TabIndex = 53;
			this.lblFailedItemCount.Tag = "";
			this.lblFailedItemCount.Text = "999999";
			// 
			// btnBarcodeSearch
			// 
			this.btnBarcodeSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnBarcodeSearch.Location = new System.Drawing.Point(715, 594);
			this.btnBarcodeSearch.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
			this.btnBarcodeSearch.Name = "btnBarcodeSearch";
			this.btnBarcodeSearch.Size = new System.Drawing.Size(100, 30);
			this.btnBarcodeSearch.TabIndex = 3;
			this.btnBarcodeSearch.Text = "&Import Barcode...";
			this.btnBarcodeSearch.UseVisualStyleBackColor = false;
			this.btnBarcodeSearch.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnBarcodeSearch.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnBarcodeSearch.Click += new System.EventHandler(this.btnBarcodeSearch_Click);
			// 
			// btnViewItemStock
			// 
			this.btnViewItemStock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnViewItemStock.Location = new System.Drawing.Point(566, 595);
			this.btnViewItemStock.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
			this.btnViewItemStock.Name = "btnViewItemStock";
			this.btnViewItemStock.Size = new System.Drawing.Size(69, 30);
			this.btnViewItemStock.TabIndex = 55;
			this.btnViewItemStock.Text = "&View Stock";
			this.btnViewItemStock.UseVisualStyleBackColor = true;
			this.btnViewItemStock.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnViewItemStock.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
			this.btnViewItemStock.Click += new System.EventHandler(this.btnViewItemStock_Click);
			// 
			// flexItems
			// 
			this.flexItems.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.flexItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.flexItems.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.flexItems.ColumnInfo = "10,1,0,0,0,85,Columns:";
			this.flexItems.DoubleClickActionButton = null;
			this.flexItems.Location = new System.Drawing.Point(8, 394);
			this.flexItems.Margin = new System.Windows.Forms.Padding(0);
			this.flexItems.Name = "flexItems";
			this.flexItems.Rows.DefaultSize = 17;
			this.flexItems.ShowErrors = true;
			this.flexItems.Size = new System.Drawing.Size(878, 182);
			this.flexItems.TabIndex = 23;
			// 
			// ItemSelectionUI
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
			this.Controls.Add(this.flexItems);
			this.Controls.Add(this.btnViewItemStock);
			this.Controls.Add(this.btnBarcodeSearch);
			this.Controls.Add(this.lblFailed);
			this.Controls.Add(this.lblFailedItemCount);
			this.Controls.Add(this.lblPopulatedItemCount);
			this.Controls.Add(this.btnUnmarkAll);
			this.Controls.Add(this.btnSearch);
			this.Controls.Add(this.btnMarkAll);
			this.Controls.Add(this.lblSuccessfulItemCount);
			this.Controls.Add(this.pbPopulateItem);
			this.Controls.Add(this.btnClearItem);
			this.Controls.Add(this.btnPopulate);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.c1Sizer1);
			this.Name = "ItemSelectionUI";
			this.Padding = new System.Windows.Forms.Padding(5);
			this.Size = new System.Drawing.Size(900, 644);
			((System.ComponentModel.ISupportInitialize)(this.c1Sizer1)).EndInit();
			this.c1Sizer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
			this.panelControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.c1Sizer2)).EndInit();
			this.c1Sizer2.ResumeLayout(false);
			this.c1Sizer2.PerformLayout();
			this.tabAdvanceSearch.ResumeLayout(false);
			this.tabGeneral.ResumeLayout(false);
			this.tabGeneral.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtRSPPRangeTo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtRSPPRangeFrom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMRPRangeTo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMRPRangeFrom)).EndInit();
			this.tabDocument.ResumeLayout(false);
			this.tabDocument.PerformLayout();
			this.tabInventory.ResumeLayout(false);
			this.tabInventory.PerformLayout();
			this.tabOthers.ResumeLayout(false);
			this.tabOthers.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dtpCreationDateTo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtpModificationDateFrom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtpModificationDateTo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtpCreationDateFrom)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1Sizer4)).EndInit();
			this.c1Sizer4.ResumeLayout(false);
			this.c1Sizer4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			this.panelControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1Sizer3)).EndInit();
			this.c1Sizer3.ResumeLayout(false);
			this.c1Sizer3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.flexItems)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private C1.Win.C1Sizer.C1Sizer c1Sizer1;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnAdvancedSearch;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnClearBasicSearch;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSearch;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private System.Windows.Forms.Label label25;
		private C1.Win.C1Sizer.C1Sizer c1Sizer3;
		private System.Windows.Forms.Label lblExpanded;
		private System.Windows.Forms.Label lblCollapsed;
		private System.Windows.Forms.Label label10;
		private C1.Win.C1Input.C1Button btnCollapseBasicSearch;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectCat8;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectCat7;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectCat6;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectCat5;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectCat4;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectCat3;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectCat2;
		private System.Windows.Forms.TextBox txtCat8;
		private System.Windows.Forms.TextBox txtCat7;
		private System.Windows.Forms.TextBox txtCat6;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox txtCat5;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox txtCat4;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox txtCat3;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtCat2;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectCat1;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtCat1;
		private System.Windows.Forms.TextBox txtArticleName;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectArticleName;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtArticleCode;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectDepartment;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtDepartment;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectSection;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtSection;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectDivision;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtDivision;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPopulate;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCancel;
		private System.Windows.Forms.CheckBox chkExactMatch;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnClearItem;

		private System.Windows.Forms.ProgressBar pbPopulateItem;
		private System.Windows.Forms.Label lblPopulatedItemCount;
		private System.Windows.Forms.Label lblSuccessfulItemCount;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnMarkAll;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnUnmarkAll;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.TextBox txtSearchedArticleId;
		private System.Windows.Forms.TextBox txtSearchedArticleName;
		private System.Windows.Forms.Label label35;
		private System.Windows.Forms.TextBox txtSearchedDepartment;
		private System.Windows.Forms.Label label37;
		private System.Windows.Forms.TextBox txtSearchedSection;
		private System.Windows.Forms.Label label34;
		private System.Windows.Forms.TextBox txtSearchedDivision;
		private System.Windows.Forms.Label label36;
		private C1.Win.C1Sizer.C1Sizer c1Sizer4;
		private System.Windows.Forms.Label label38;
		private DevExpress.XtraEditors.PanelControl panelControl2;
		private C1.Win.C1Sizer.C1Sizer c1Sizer2;
		private System.Windows.Forms.Label label14;
		private C1.Win.C1Input.C1Button btnCollapseAdvancedSearch;
		private System.Windows.Forms.TabControl tabAdvanceSearch;
		private System.Windows.Forms.TabPage tabGeneral;
		private VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit txtRSPPRangeTo;
		private VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit txtRSPPRangeFrom;
		private VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit txtMRPRangeTo;
		private VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit txtMRPRangeFrom;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.TabPage tabDocument;
        private System.Windows.Forms.CheckBox chkPopulateQtyFromSelectedDocument;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectDocument;
		private System.Windows.Forms.TextBox txtDocumentNumber;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.ComboBox cmbDocumentType;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.TabPage tabInventory;
		private System.Windows.Forms.ComboBox cmbNegativeStockMethod;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.TextBox txtUOM;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.ComboBox cmbIsInventoryItem;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.TextBox txtBarCode;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.TabPage tabOthers;
		private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpCreationDateTo;
		private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpModificationDateFrom;
		private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpModificationDateTo;
		private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpCreationDateFrom;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.Label label31;
		private System.Windows.Forms.TextBox txtt;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.TextBox txtSupplierName;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.Label lblFailed;
		private System.Windows.Forms.Label lblFailedItemCount;
		private System.Windows.Forms.Label lblSearchedItemCount;
		private System.Windows.Forms.Label label40;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnUnitOfMeasurement;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnBarcodeSearch;
		private System.Windows.Forms.TextBox txtTaxName;
		private System.Windows.Forms.Label label33;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnAddTaxName;
		private System.Windows.Forms.Label lblSelectedItemCount;
		private System.Windows.Forms.Label label42;
		private System.Windows.Forms.Label lblTotalSelectedQty;
		private System.Windows.Forms.Label label41;
		private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexItems;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnViewItemStock;
	}
}
