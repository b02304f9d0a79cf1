namespace IXLEDEX.Discount.UI
{
    partial class DiscountUI
    {
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.chkExtinct = new System.Windows.Forms.CheckBox();
            this.c1DockingTab1 = new C1.Win.C1Command.C1DockingTab();
            this.TabDiscountList = new C1.Win.C1Command.C1DockingTabPage();
            this.veldeBexPanel1 = new VeldeBex.Windows.Forms.Controls.VeldeBexPanel();
            this.lblMinBillValue = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblMaxDisc = new System.Windows.Forms.Label();
            this.cmbAppliesTo = new System.Windows.Forms.ComboBox();
            this.txtMinBillValue = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtMaxDiscAmt = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pnlApplicableAt = new System.Windows.Forms.Panel();
            this.radBoth = new System.Windows.Forms.RadioButton();
            this.radMemoLevel = new System.Windows.Forms.RadioButton();
            this.radItemLevel = new System.Windows.Forms.RadioButton();
            this.chkChangeableAtPOS = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtID = new System.Windows.Forms.TextBox();
            this.txtValue = new VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit();
            this.lblFactor = new System.Windows.Forms.Label();
            this.lblId = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblFirstName = new System.Windows.Forms.Label();
            this.pnlDiscount = new System.Windows.Forms.Panel();
            this.radPercentage = new System.Windows.Forms.RadioButton();
            this.radAmount = new System.Windows.Forms.RadioButton();
            this.lblType = new System.Windows.Forms.Label();
            this.TabDiscount = new C1.Win.C1Command.C1DockingTabPage();
            this.xtraAssortmentList = new DevExpress.XtraGrid.GridControl();
            this.assortmentListBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDIVISION = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSECTION = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDEPARTMENT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colARTICLE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCAT1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCAT2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCAT3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCAT4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCAT5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCAT6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colITEMID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBarcode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.txtAssortmentCriteria = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).BeginInit();
            this.c1DockingTab1.SuspendLayout();
            this.TabDiscountList.SuspendLayout();
            this.veldeBexPanel1.SuspendLayout();
            this.pnlApplicableAt.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtValue)).BeginInit();
            this.pnlDiscount.SuspendLayout();
            this.TabDiscount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraAssortmentList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.assortmentListBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(597, 408);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(103, 30);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Vista;
            this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Vista;
            this.btnCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // chkExtinct
            // 
            this.chkExtinct.AutoSize = true;
            this.chkExtinct.Location = new System.Drawing.Point(13, 414);
            this.chkExtinct.Name = "chkExtinct";
            this.chkExtinct.Size = new System.Drawing.Size(123, 17);
            this.chkExtinct.TabIndex = 1;
            this.chkExtinct.Text = "This record is extinct";
            this.chkExtinct.UseVisualStyleBackColor = true;
            // 
            // c1DockingTab1
            // 
            this.c1DockingTab1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.c1DockingTab1.Controls.Add(this.TabDiscountList);
            this.c1DockingTab1.Controls.Add(this.TabDiscount);
            this.c1DockingTab1.Location = new System.Drawing.Point(10, 8);
            this.c1DockingTab1.Name = "c1DockingTab1";
            this.c1DockingTab1.Size = new System.Drawing.Size(690, 385);
            this.c1DockingTab1.TabIndex = 0;
            this.c1DockingTab1.TabsSpacing = 0;
            this.c1DockingTab1.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2007;
            this.c1DockingTab1.VisualStyle = VeldeBex.Windows.Forms.Theme.ThemeActivatingFactory.ThemeVistaBlue;
            this.c1DockingTab1.VisualStyleBase = VeldeBex.Windows.Forms.Theme.ThemeActivatingFactory.ThemeVistaBlue;
            // 
            // TabDiscountList
            // 
            this.TabDiscountList.Controls.Add(this.veldeBexPanel1);
            this.TabDiscountList.Location = new System.Drawing.Point(2, 25);
            this.TabDiscountList.Name = "TabDiscountList";
            this.TabDiscountList.Size = new System.Drawing.Size(684, 356);
            this.TabDiscountList.TabIndex = 0;
            this.TabDiscountList.Text = "Discount";
            // 
            // veldeBexPanel1
            // 
            this.veldeBexPanel1.AutoSize = true;
            this.veldeBexPanel1.BackColor = System.Drawing.Color.Linen;
            this.veldeBexPanel1.BorderColor = System.Drawing.Color.DarkGray;
            this.veldeBexPanel1.Controls.Add(this.lblMinBillValue);
            this.veldeBexPanel1.Controls.Add(this.label1);
            this.veldeBexPanel1.Controls.Add(this.lblMaxDisc);
            this.veldeBexPanel1.Controls.Add(this.cmbAppliesTo);
            this.veldeBexPanel1.Controls.Add(this.txtMinBillValue);
            this.veldeBexPanel1.Controls.Add(this.label3);
            this.veldeBexPanel1.Controls.Add(this.txtMaxDiscAmt);
            this.veldeBexPanel1.Controls.Add(this.groupBox1);
            this.veldeBexPanel1.Controls.Add(this.pnlApplicableAt);
            this.veldeBexPanel1.Controls.Add(this.chkChangeableAtPOS);
            this.veldeBexPanel1.Controls.Add(this.label2);
            this.veldeBexPanel1.Controls.Add(this.txtID);
            this.veldeBexPanel1.Controls.Add(this.txtValue);
            this.veldeBexPanel1.Controls.Add(this.lblFactor);
            this.veldeBexPanel1.Controls.Add(this.lblId);
            this.veldeBexPanel1.Controls.Add(this.txtName);
            this.veldeBexPanel1.Controls.Add(this.lblFirstName);
            this.veldeBexPanel1.Controls.Add(this.pnlDiscount);
            this.veldeBexPanel1.Controls.Add(this.lblType);
            this.veldeBexPanel1.Location = new System.Drawing.Point(-1, -1);
            this.veldeBexPanel1.Name = "veldeBexPanel1";
            this.veldeBexPanel1.Padding = new System.Windows.Forms.Padding(15);
            this.veldeBexPanel1.Size = new System.Drawing.Size(689, 366);
            this.veldeBexPanel1.TabIndex = 2;
            // 
            // lblMinBillValue
            // 
            this.lblMinBillValue.AutoSize = true;
            this.lblMinBillValue.Location = new System.Drawing.Point(18, 283);
            this.lblMinBillValue.Name = "lblMinBillValue";
            this.lblMinBillValue.Size = new System.Drawing.Size(97, 13);
            this.lblMinBillValue.TabIndex = 156;
            this.lblMinBillValue.Text = "Minimum Bill Value:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(18, 145);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(76, 13);
            this.label1.TabIndex = 153;
            this.label1.Text = "Applicability";
            // 
            // lblMaxDisc
            // 
            this.lblMaxDisc.AutoSize = true;
            this.lblMaxDisc.Location = new System.Drawing.Point(18, 249);
            this.lblMaxDisc.Name = "lblMaxDisc";
            this.lblMaxDisc.Size = new System.Drawing.Size(141, 13);
            this.lblMaxDisc.TabIndex = 157;
            this.lblMaxDisc.Text = "Maximum Discount Amount :";
            // 
            // cmbAppliesTo
            // 
            this.cmbAppliesTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAppliesTo.Enabled = false;
            this.cmbAppliesTo.FormattingEnabled = true;
            this.cmbAppliesTo.Location = new System.Drawing.Point(173, 179);
            this.cmbAppliesTo.Name = "cmbAppliesTo";
            this.cmbAppliesTo.Size = new System.Drawing.Size(300, 21);
            this.cmbAppliesTo.TabIndex = 4;
            // 
            // txtMinBillValue
            // 
            this.txtMinBillValue.BackColor = System.Drawing.Color.White;
            this.txtMinBillValue.Enabled = false;
            this.txtMinBillValue.Location = new System.Drawing.Point(173, 278);
            this.txtMinBillValue.Name = "txtMinBillValue";
            this.txtMinBillValue.Size = new System.Drawing.Size(88, 20);
            this.txtMinBillValue.TabIndex = 8;
            this.txtMinBillValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 182);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 13);
            this.label3.TabIndex = 152;
            this.label3.Text = "Applies to:";
            // 
            // txtMaxDiscAmt
            // 
            this.txtMaxDiscAmt.BackColor = System.Drawing.Color.White;
            this.txtMaxDiscAmt.Enabled = false;
            this.txtMaxDiscAmt.Location = new System.Drawing.Point(173, 246);
            this.txtMaxDiscAmt.Name = "txtMaxDiscAmt";
            this.txtMaxDiscAmt.Size = new System.Drawing.Size(88, 20);
            this.txtMaxDiscAmt.TabIndex = 7;
            this.txtMaxDiscAmt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Location = new System.Drawing.Point(82, 147);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(395, 8);
            this.groupBox1.TabIndex = 150;
            this.groupBox1.TabStop = false;
            // 
            // pnlApplicableAt
            // 
            this.pnlApplicableAt.Controls.Add(this.radBoth);
            this.pnlApplicableAt.Controls.Add(this.radMemoLevel);
            this.pnlApplicableAt.Controls.Add(this.radItemLevel);
            this.pnlApplicableAt.Enabled = false;
            this.pnlApplicableAt.Location = new System.Drawing.Point(173, 213);
            this.pnlApplicableAt.Name = "pnlApplicableAt";
            this.pnlApplicableAt.Size = new System.Drawing.Size(300, 21);
            this.pnlApplicableAt.TabIndex = 6;
            // 
            // radBoth
            // 
            this.radBoth.AutoSize = true;
            this.radBoth.Location = new System.Drawing.Point(224, 2);
            this.radBoth.Name = "radBoth";
            this.radBoth.Size = new System.Drawing.Size(47, 17);
            this.radBoth.TabIndex = 2;
            this.radBoth.TabStop = true;
            this.radBoth.Text = "Both";
            this.radBoth.UseVisualStyleBackColor = true;
            // 
            // radMemoLevel
            // 
            this.radMemoLevel.AutoSize = true;
            this.radMemoLevel.Location = new System.Drawing.Point(2, 1);
            this.radMemoLevel.Name = "radMemoLevel";
            this.radMemoLevel.Size = new System.Drawing.Size(99, 17);
            this.radMemoLevel.TabIndex = 1;
            this.radMemoLevel.TabStop = true;
            this.radMemoLevel.Text = "Document level";
            this.radMemoLevel.UseVisualStyleBackColor = true;
            // 
            // radItemLevel
            // 
            this.radItemLevel.AutoSize = true;
            this.radItemLevel.Location = new System.Drawing.Point(128, 2);
            this.radItemLevel.Name = "radItemLevel";
            this.radItemLevel.Size = new System.Drawing.Size(70, 17);
            this.radItemLevel.TabIndex = 0;
            this.radItemLevel.TabStop = true;
            this.radItemLevel.Text = "Item level";
            this.radItemLevel.UseVisualStyleBackColor = true;
            // 
            // chkChangeableAtPOS
            // 
            this.chkChangeableAtPOS.AutoSize = true;
            this.chkChangeableAtPOS.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkChangeableAtPOS.Enabled = false;
            this.chkChangeableAtPOS.Location = new System.Drawing.Point(21, 329);
            this.chkChangeableAtPOS.Margin = new System.Windows.Forms.Padding(5);
            this.chkChangeableAtPOS.Name = "chkChangeableAtPOS";
            this.chkChangeableAtPOS.Size = new System.Drawing.Size(179, 17);
            this.chkChangeableAtPOS.TabIndex = 8;
            this.chkChangeableAtPOS.Text = "Allow to change at Point Of Sale";
            this.chkChangeableAtPOS.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 216);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Applicable at:";
            // 
            // txtID
            // 
            this.txtID.BackColor = System.Drawing.Color.White;
            this.txtID.Enabled = false;
            this.txtID.Location = new System.Drawing.Point(173, 21);
            this.txtID.Name = "txtID";
            this.txtID.Size = new System.Drawing.Size(150, 20);
            this.txtID.TabIndex = 0;
            // 
            // txtValue
            // 
            this.txtValue.BackColor = System.Drawing.Color.White;
            this.txtValue.EmptyAsNull = true;
            this.txtValue.Enabled = false;
            this.txtValue.ErrorInfo.ShowErrorMessage = false;
            this.txtValue.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.txtValue.Location = new System.Drawing.Point(173, 112);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new System.Drawing.Size(88, 20);
            this.txtValue.TabIndex = 3;
            this.txtValue.Tag = null;
            this.txtValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtValue.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.txtValue.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // lblFactor
            // 
            this.lblFactor.AutoSize = true;
            this.lblFactor.Location = new System.Drawing.Point(18, 114);
            this.lblFactor.Name = "lblFactor";
            this.lblFactor.Size = new System.Drawing.Size(65, 13);
            this.lblFactor.TabIndex = 68;
            this.lblFactor.Text = "Percentage:";
            // 
            // lblId
            // 
            this.lblId.AutoSize = true;
            this.lblId.Location = new System.Drawing.Point(18, 24);
            this.lblId.Name = "lblId";
            this.lblId.Size = new System.Drawing.Size(35, 13);
            this.lblId.TabIndex = 58;
            this.lblId.Text = "Code:";
            // 
            // txtName
            // 
            this.txtName.BackColor = System.Drawing.Color.White;
            this.txtName.Enabled = false;
            this.txtName.Location = new System.Drawing.Point(173, 51);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(300, 20);
            this.txtName.TabIndex = 1;
            // 
            // lblFirstName
            // 
            this.lblFirstName.AutoSize = true;
            this.lblFirstName.Location = new System.Drawing.Point(18, 54);
            this.lblFirstName.Name = "lblFirstName";
            this.lblFirstName.Size = new System.Drawing.Size(38, 13);
            this.lblFirstName.TabIndex = 57;
            this.lblFirstName.Text = "Name:";
            // 
            // pnlDiscount
            // 
            this.pnlDiscount.Controls.Add(this.radPercentage);
            this.pnlDiscount.Controls.Add(this.radAmount);
            this.pnlDiscount.Enabled = false;
            this.pnlDiscount.Location = new System.Drawing.Point(173, 81);
            this.pnlDiscount.Name = "pnlDiscount";
            this.pnlDiscount.Size = new System.Drawing.Size(300, 21);
            this.pnlDiscount.TabIndex = 2;
            // 
            // radPercentage
            // 
            this.radPercentage.AutoSize = true;
            this.radPercentage.Location = new System.Drawing.Point(3, 2);
            this.radPercentage.Name = "radPercentage";
            this.radPercentage.Size = new System.Drawing.Size(80, 17);
            this.radPercentage.TabIndex = 0;
            this.radPercentage.TabStop = true;
            this.radPercentage.Text = "Percentage";
            this.radPercentage.UseVisualStyleBackColor = true;
            // 
            // radAmount
            // 
            this.radAmount.AutoSize = true;
            this.radAmount.Location = new System.Drawing.Point(99, 2);
            this.radAmount.Name = "radAmount";
            this.radAmount.Size = new System.Drawing.Size(61, 17);
            this.radAmount.TabIndex = 1;
            this.radAmount.TabStop = true;
            this.radAmount.Text = "Amount";
            this.radAmount.UseVisualStyleBackColor = true;
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Location = new System.Drawing.Point(18, 84);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(35, 13);
            this.lblType.TabIndex = 60;
            this.lblType.Text = "Basis:";
            // 
            // TabDiscount
            // 
            this.TabDiscount.Controls.Add(this.xtraAssortmentList);
            this.TabDiscount.Controls.Add(this.txtAssortmentCriteria);
            this.TabDiscount.Location = new System.Drawing.Point(2, 25);
            this.TabDiscount.Name = "TabDiscount";
            this.TabDiscount.Size = new System.Drawing.Size(684, 356);
            this.TabDiscount.TabIndex = 1;
            this.TabDiscount.Text = "Not Applicable Items";
            // 
            // xtraAssortmentList
            // 
            this.xtraAssortmentList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraAssortmentList.DataSource = this.assortmentListBindingSource;
            this.xtraAssortmentList.Location = new System.Drawing.Point(3, 3);
            this.xtraAssortmentList.MainView = this.gridView1;
            this.xtraAssortmentList.Name = "xtraAssortmentList";
            this.xtraAssortmentList.Size = new System.Drawing.Size(677, 254);
            this.xtraAssortmentList.TabIndex = 318;
            this.xtraAssortmentList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // assortmentListBindingSource
            // 
            this.assortmentListBindingSource.DataMember = "AssortmentList";
            this.assortmentListBindingSource.DataSource = typeof(NPOS.Types.Discount.DiscountCollection);
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDIVISION,
            this.colSECTION,
            this.colDEPARTMENT,
            this.colARTICLE,
            this.colCAT1,
            this.colCAT2,
            this.colCAT3,
            this.colCAT4,
            this.colCAT5,
            this.colCAT6,
            this.colITEMID,
            this.colBarcode});
            this.gridView1.GridControl = this.xtraAssortmentList;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // colDIVISION
            // 
            this.colDIVISION.Caption = "Division";
            this.colDIVISION.FieldName = "DIVISION";
            this.colDIVISION.Name = "colDIVISION";
            this.colDIVISION.Visible = true;
            this.colDIVISION.VisibleIndex = 0;
            // 
            // colSECTION
            // 
            this.colSECTION.Caption = "Section";
            this.colSECTION.FieldName = "SECTION";
            this.colSECTION.Name = "colSECTION";
            this.colSECTION.Visible = true;
            this.colSECTION.VisibleIndex = 1;
            // 
            // colDEPARTMENT
            // 
            this.colDEPARTMENT.Caption = "Department";
            this.colDEPARTMENT.FieldName = "DEPARTMENT";
            this.colDEPARTMENT.Name = "colDEPARTMENT";
            this.colDEPARTMENT.Visible = true;
            this.colDEPARTMENT.VisibleIndex = 2;
            // 
            // colARTICLE
            // 
            this.colARTICLE.Caption = "Article";
            this.colARTICLE.FieldName = "ARTICLE";
            this.colARTICLE.Name = "colARTICLE";
            this.colARTICLE.Visible = true;
            this.colARTICLE.VisibleIndex = 3;
            // 
            // colCAT1
            // 
            this.colCAT1.Caption = "Cat1";
            this.colCAT1.FieldName = "CAT1";
            this.colCAT1.Name = "colCAT1";
            this.colCAT1.Visible = true;
            this.colCAT1.VisibleIndex = 4;
            // 
            // colCAT2
            // 
            this.colCAT2.Caption = "Cat2";
            this.colCAT2.FieldName = "CAT2";
            this.colCAT2.Name = "colCAT2";
            this.colCAT2.Visible = true;
            this.colCAT2.VisibleIndex = 5;
            // 
            // colCAT3
            // 
            this.colCAT3.Caption = "Cat3";
            this.colCAT3.FieldName = "CAT3";
            this.colCAT3.Name = "colCAT3";
            this.colCAT3.Visible = true;
            this.colCAT3.VisibleIndex = 6;
            // 
            // colCAT4
            // 
            this.colCAT4.Caption = "Cat4";
            this.colCAT4.FieldName = "CAT4";
            this.colCAT4.Name = "colCAT4";
            this.colCAT4.Visible = true;
            this.colCAT4.VisibleIndex = 7;
            // 
            // colCAT5
            // 
            this.colCAT5.Caption = "Cat5";
            this.colCAT5.FieldName = "CAT5";
            this.colCAT5.Name = "colCAT5";
            this.colCAT5.Visible = true;
            this.colCAT5.VisibleIndex = 8;
            // 
            // colCAT6
            // 
            this.colCAT6.Caption = "Cat6";
            this.colCAT6.FieldName = "CAT6";
            this.colCAT6.Name = "colCAT6";
            this.colCAT6.Visible = true;
            this.colCAT6.VisibleIndex = 9;
            // 
            // colITEMID
            // 
            this.colITEMID.Caption = "ItemId";
            this.colITEMID.FieldName = "ITEMID";
            this.colITEMID.Name = "colITEMID";
            this.colITEMID.Visible = true;
            this.colITEMID.VisibleIndex = 10;
            // 
            // colBarcode
            // 
            this.colBarcode.Caption = "Barcode";
            this.colBarcode.FieldName = "Barcode";
            this.colBarcode.Name = "colBarcode";
            this.colBarcode.Visible = true;
            this.colBarcode.VisibleIndex = 11;
            // 
            // txtAssortmentCriteria
            // 
            this.txtAssortmentCriteria.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAssortmentCriteria.BackColor = System.Drawing.Color.White;
            this.txtAssortmentCriteria.Enabled = false;
            this.txtAssortmentCriteria.Location = new System.Drawing.Point(3, 263);
            this.txtAssortmentCriteria.Multiline = true;
            this.txtAssortmentCriteria.Name = "txtAssortmentCriteria";
            this.txtAssortmentCriteria.Size = new System.Drawing.Size(677, 90);
            this.txtAssortmentCriteria.TabIndex = 317;
            this.txtAssortmentCriteria.TabStop = false;
            // 
            // DiscountUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.c1DockingTab1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.chkExtinct);
            this.Name = "DiscountUI";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(708, 451);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).EndInit();
            this.c1DockingTab1.ResumeLayout(false);
            this.TabDiscountList.ResumeLayout(false);
            this.TabDiscountList.PerformLayout();
            this.veldeBexPanel1.ResumeLayout(false);
            this.veldeBexPanel1.PerformLayout();
            this.pnlApplicableAt.ResumeLayout(false);
            this.pnlApplicableAt.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtValue)).EndInit();
            this.pnlDiscount.ResumeLayout(false);
            this.pnlDiscount.PerformLayout();
            this.TabDiscount.ResumeLayout(false);
            this.TabDiscount.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraAssortmentList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.assortmentListBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCancel;
        private System.Windows.Forms.CheckBox chkExtinct;
        private C1.Win.C1Command.C1DockingTab c1DockingTab1;
        private C1.Win.C1Command.C1DockingTabPage TabDiscountList;
        private C1.Win.C1Command.C1DockingTabPage TabDiscount;
        internal System.Windows.Forms.TextBox txtAssortmentCriteria;
        private VeldeBex.Windows.Forms.Controls.VeldeBexPanel veldeBexPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbAppliesTo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel pnlApplicableAt;
        private System.Windows.Forms.RadioButton radBoth;
        private System.Windows.Forms.RadioButton radMemoLevel;
        private System.Windows.Forms.RadioButton radItemLevel;
        private System.Windows.Forms.CheckBox chkChangeableAtPOS;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtID;
        private VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit txtValue;
        private System.Windows.Forms.Label lblFactor;
        private System.Windows.Forms.Label lblId;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblFirstName;
        private System.Windows.Forms.Panel pnlDiscount;
        private System.Windows.Forms.RadioButton radPercentage;
        private System.Windows.Forms.RadioButton radAmount;
        private System.Windows.Forms.Label lblType;
        private DevExpress.XtraGrid.GridControl xtraAssortmentList;
        private System.Windows.Forms.BindingSource assortmentListBindingSource;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colDIVISION;
        private DevExpress.XtraGrid.Columns.GridColumn colSECTION;
        private DevExpress.XtraGrid.Columns.GridColumn colDEPARTMENT;
        private DevExpress.XtraGrid.Columns.GridColumn colARTICLE;
        private DevExpress.XtraGrid.Columns.GridColumn colCAT1;
        private DevExpress.XtraGrid.Columns.GridColumn colCAT2;
        private DevExpress.XtraGrid.Columns.GridColumn colCAT3;
        private DevExpress.XtraGrid.Columns.GridColumn colCAT4;
        private DevExpress.XtraGrid.Columns.GridColumn colCAT5;
        private DevExpress.XtraGrid.Columns.GridColumn colCAT6;
        private DevExpress.XtraGrid.Columns.GridColumn colITEMID;
        private DevExpress.XtraGrid.Columns.GridColumn colBarcode;
        private System.Windows.Forms.TextBox txtMinBillValue;
        private System.Windows.Forms.TextBox txtMaxDiscAmt;
        private System.Windows.Forms.Label lblMaxDisc;
        private System.Windows.Forms.Label lblMinBillValue;
    }
}
