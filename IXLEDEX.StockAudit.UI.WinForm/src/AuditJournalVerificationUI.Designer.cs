namespace IXLEDEX.StockAudit.UI.WinForm
{
    partial class AuditJournalVerificationUI
    {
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
            this.veldeBexPanel2 = new VeldeBex.Windows.Forms.Controls.VeldeBexPanel();
            this.pvcAuditJournalVerification = new DevExpress.XtraPivotGrid.PivotGridControl();
            this.dtpAuditEndDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.lblAuditEndDate = new System.Windows.Forms.Label();
            this.dtpAuditStrdate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.lblAuditStDate = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.dtpBookStkDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lbAuditPlan = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnPrintPreview = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.auditVerificationItemDataTableBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.fieldStockPointName1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldDivision1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldSection1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldDepartment1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldItemName1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldMRP1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldBookQty1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldPhyQty1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldDiffQty1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldBookMRPAmt1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldPhyMRPAmt1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldDiffMRPAmt1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.fieldBarCode1 = new DevExpress.XtraPivotGrid.PivotGridField();
            this.veldeBexPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pvcAuditJournalVerification)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpAuditEndDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpAuditStrdate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpBookStkDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.auditVerificationItemDataTableBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // veldeBexPanel2
            // 
            this.veldeBexPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.veldeBexPanel2.BackColor = System.Drawing.Color.Linen;
            this.veldeBexPanel2.BorderColor = System.Drawing.Color.DarkGray;
            this.veldeBexPanel2.Controls.Add(this.pvcAuditJournalVerification);
            this.veldeBexPanel2.Controls.Add(this.dtpAuditEndDate);
            this.veldeBexPanel2.Controls.Add(this.lblAuditEndDate);
            this.veldeBexPanel2.Controls.Add(this.dtpAuditStrdate);
            this.veldeBexPanel2.Controls.Add(this.lblAuditStDate);
            this.veldeBexPanel2.Controls.Add(this.label1);
            this.veldeBexPanel2.Controls.Add(this.dtpBookStkDate);
            this.veldeBexPanel2.Controls.Add(this.txtName);
            this.veldeBexPanel2.Controls.Add(this.lbAuditPlan);
            this.veldeBexPanel2.Controls.Add(this.label9);
            this.veldeBexPanel2.Location = new System.Drawing.Point(8, 8);
            this.veldeBexPanel2.Name = "veldeBexPanel2";
            this.veldeBexPanel2.Padding = new System.Windows.Forms.Padding(15);
            this.veldeBexPanel2.Size = new System.Drawing.Size(874, 574);
            this.veldeBexPanel2.TabIndex = 4;
            this.veldeBexPanel2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.veldeBexPanel2_MouseDown);
            // 
            // pvcAuditJournalVerification
            // 
            this.pvcAuditJournalVerification.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pvcAuditJournalVerification.DataSource = this.auditVerificationItemDataTableBindingSource;
            this.pvcAuditJournalVerification.Fields.AddRange(new DevExpress.XtraPivotGrid.PivotGridField[] {
            this.fieldBarCode1,
            this.fieldStockPointName1,
            this.fieldDivision1,
            this.fieldSection1,
            this.fieldDepartment1,
            this.fieldItemName1,
            this.fieldBookQty1,
            this.fieldPhyQty1,
            this.fieldDiffQty1,
            this.fieldMRP1,
            this.fieldBookMRPAmt1,
            this.fieldPhyMRPAmt1,
            this.fieldDiffMRPAmt1});
            this.pvcAuditJournalVerification.Location = new System.Drawing.Point(18, 128);
            this.pvcAuditJournalVerification.Name = "pvcAuditJournalVerification";
            this.pvcAuditJournalVerification.OptionsBehavior.HorizontalScrolling = DevExpress.XtraPivotGrid.PivotGridScrolling.Control;
            this.pvcAuditJournalVerification.OptionsCustomization.AllowCustomizationForm = false;
            this.pvcAuditJournalVerification.OptionsCustomization.AllowEdit = false;
            this.pvcAuditJournalVerification.OptionsCustomization.AllowExpandOnDoubleClick = false;
            this.pvcAuditJournalVerification.OptionsCustomization.AllowHideFields = DevExpress.XtraPivotGrid.AllowHideFieldsType.Never;
            this.pvcAuditJournalVerification.OptionsCustomization.AllowPrefilter = false;
            this.pvcAuditJournalVerification.OptionsView.ShowColumnGrandTotalHeader = false;
            this.pvcAuditJournalVerification.OptionsView.ShowColumnGrandTotals = false;
            this.pvcAuditJournalVerification.OptionsView.ShowColumnHeaders = false;
            this.pvcAuditJournalVerification.OptionsView.ShowDataHeaders = false;
            this.pvcAuditJournalVerification.Size = new System.Drawing.Size(838, 428);
            this.pvcAuditJournalVerification.TabIndex = 197;
            // 
            // dtpAuditEndDate
            // 
            this.dtpAuditEndDate.BackColor = System.Drawing.Color.White;
            this.dtpAuditEndDate.Calendar.DayNameLength = 1;
            this.dtpAuditEndDate.Enabled = false;
            this.dtpAuditEndDate.ErrorInfo.ShowErrorMessage = false;
            this.dtpAuditEndDate.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.dtpAuditEndDate.Location = new System.Drawing.Point(108, 70);
            this.dtpAuditEndDate.Name = "dtpAuditEndDate";
            this.dtpAuditEndDate.ReadOnly = true;
            this.dtpAuditEndDate.Size = new System.Drawing.Size(146, 20);
            this.dtpAuditEndDate.TabIndex = 194;
            this.dtpAuditEndDate.Tag = null;
            this.dtpAuditEndDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtpAuditEndDate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.dtpAuditEndDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            // 
            // lblAuditEndDate
            // 
            this.lblAuditEndDate.AutoSize = true;
            this.lblAuditEndDate.Location = new System.Drawing.Point(18, 73);
            this.lblAuditEndDate.Name = "lblAuditEndDate";
            this.lblAuditEndDate.Size = new System.Drawing.Size(79, 13);
            this.lblAuditEndDate.TabIndex = 196;
            this.lblAuditEndDate.Text = "Audit end date:";
            // 
            // dtpAuditStrdate
            // 
            this.dtpAuditStrdate.BackColor = System.Drawing.Color.White;
            this.dtpAuditStrdate.Calendar.DayNameLength = 1;
            this.dtpAuditStrdate.Enabled = false;
            this.dtpAuditStrdate.ErrorInfo.ShowErrorMessage = false;
            this.dtpAuditStrdate.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.dtpAuditStrdate.Location = new System.Drawing.Point(108, 44);
            this.dtpAuditStrdate.Name = "dtpAuditStrdate";
            this.dtpAuditStrdate.ReadOnly = true;
            this.dtpAuditStrdate.Size = new System.Drawing.Size(146, 20);
            this.dtpAuditStrdate.TabIndex = 193;
            this.dtpAuditStrdate.Tag = null;
            this.dtpAuditStrdate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtpAuditStrdate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.dtpAuditStrdate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            // 
            // lblAuditStDate
            // 
            this.lblAuditStDate.AutoSize = true;
            this.lblAuditStDate.Location = new System.Drawing.Point(18, 47);
            this.lblAuditStDate.Name = "lblAuditStDate";
            this.lblAuditStDate.Size = new System.Drawing.Size(81, 13);
            this.lblAuditStDate.TabIndex = 195;
            this.lblAuditStDate.Text = "Audit start date:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(484, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 13);
            this.label1.TabIndex = 192;
            this.label1.Text = "Book stock date:";
            // 
            // dtpBookStkDate
            // 
            this.dtpBookStkDate.BackColor = System.Drawing.Color.White;
            this.dtpBookStkDate.Calendar.DayNameLength = 1;
            this.dtpBookStkDate.Enabled = false;
            this.dtpBookStkDate.ErrorInfo.ShowErrorMessage = false;
            this.dtpBookStkDate.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.dtpBookStkDate.Location = new System.Drawing.Point(578, 18);
            this.dtpBookStkDate.Name = "dtpBookStkDate";
            this.dtpBookStkDate.ReadOnly = true;
            this.dtpBookStkDate.Size = new System.Drawing.Size(150, 20);
            this.dtpBookStkDate.TabIndex = 191;
            this.dtpBookStkDate.Tag = null;
            this.dtpBookStkDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtpBookStkDate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.dtpBookStkDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            // 
            // txtName
            // 
            this.txtName.BackColor = System.Drawing.Color.White;
            this.txtName.Enabled = false;
            this.txtName.Location = new System.Drawing.Point(108, 18);
            this.txtName.Name = "txtName";
            this.txtName.ReadOnly = true;
            this.txtName.Size = new System.Drawing.Size(353, 20);
            this.txtName.TabIndex = 189;
            // 
            // lbAuditPlan
            // 
            this.lbAuditPlan.AutoSize = true;
            this.lbAuditPlan.Location = new System.Drawing.Point(18, 21);
            this.lbAuditPlan.Name = "lbAuditPlan";
            this.lbAuditPlan.Size = new System.Drawing.Size(57, 13);
            this.lbAuditPlan.TabIndex = 190;
            this.lbAuditPlan.Text = "Audit plan:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(18, 112);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(122, 13);
            this.label9.TabIndex = 187;
            this.label9.Text = "Audit journal verification:";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(782, 595);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnPrintPreview
            // 
            this.btnPrintPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrintPreview.Location = new System.Drawing.Point(676, 595);
            this.btnPrintPreview.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnPrintPreview.Name = "btnPrintPreview";
            this.btnPrintPreview.Size = new System.Drawing.Size(100, 30);
            this.btnPrintPreview.TabIndex = 29;
            this.btnPrintPreview.Text = "&Print Preview";
            this.btnPrintPreview.UseVisualStyleBackColor = true;
            this.btnPrintPreview.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnPrintPreview.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnPrintPreview.Click += new System.EventHandler(this.btnPrintPreview_Click);
            // 
            // auditVerificationItemDataTableBindingSource
            // 
            this.auditVerificationItemDataTableBindingSource.DataSource = typeof(NPOS.Types.StockAudit.StockAuditCollection.AuditVerificationItemDataTable);
            // 
            // fieldStockPointName1
            // 
            this.fieldStockPointName1.AllowedAreas = DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea;
            this.fieldStockPointName1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.fieldStockPointName1.AreaIndex = 0;
            this.fieldStockPointName1.Caption = "Stock Point Name";
            this.fieldStockPointName1.FieldName = "StockPointName";
            this.fieldStockPointName1.Name = "fieldStockPointName1";
            // 
            // fieldDivision1
            // 
            this.fieldDivision1.AllowedAreas = DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea;
            this.fieldDivision1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.fieldDivision1.AreaIndex = 1;
            this.fieldDivision1.Caption = "Division";
            this.fieldDivision1.FieldName = "Division";
            this.fieldDivision1.Name = "fieldDivision1";
            // 
            // fieldSection1
            // 
            this.fieldSection1.AllowedAreas = DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea;
            this.fieldSection1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.fieldSection1.AreaIndex = 2;
            this.fieldSection1.Caption = "Section";
            this.fieldSection1.FieldName = "Section";
            this.fieldSection1.Name = "fieldSection1";
            // 
            // fieldDepartment1
            // 
            this.fieldDepartment1.AllowedAreas = DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea;
            this.fieldDepartment1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.fieldDepartment1.AreaIndex = 3;
            this.fieldDepartment1.Caption = "Department";
            this.fieldDepartment1.FieldName = "Department";
            this.fieldDepartment1.Name = "fieldDepartment1";
            // 
            // fieldItemName1
            // 
            this.fieldItemName1.AllowedAreas = DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea;
            this.fieldItemName1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.fieldItemName1.AreaIndex = 5;
            this.fieldItemName1.Caption = "Item Name";
            this.fieldItemName1.FieldName = "ItemName";
            this.fieldItemName1.Name = "fieldItemName1";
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
            // fieldBarCode1
            // 
            this.fieldBarCode1.AllowedAreas = DevExpress.XtraPivotGrid.PivotGridAllowedAreas.RowArea;
            this.fieldBarCode1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.fieldBarCode1.AreaIndex = 4;
            this.fieldBarCode1.Caption = "Bar Code";
            this.fieldBarCode1.FieldName = "BarCode";
            this.fieldBarCode1.Name = "fieldBarCode1";
            // 
            // AuditJournalVerificationUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnPrintPreview);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.veldeBexPanel2);
            this.Name = "AuditJournalVerificationUI";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(890, 640);
            this.veldeBexPanel2.ResumeLayout(false);
            this.veldeBexPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pvcAuditJournalVerification)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpAuditEndDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpAuditStrdate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpBookStkDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.auditVerificationItemDataTableBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private VeldeBex.Windows.Forms.Controls.VeldeBexPanel veldeBexPanel2;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lbAuditPlan;
        private System.Windows.Forms.Label label1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpBookStkDate;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpAuditEndDate;
        private System.Windows.Forms.Label lblAuditEndDate;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpAuditStrdate;
        private System.Windows.Forms.Label lblAuditStDate;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCancel;
        private DevExpress.XtraPivotGrid.PivotGridControl pvcAuditJournalVerification;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPrintPreview;
        private System.Windows.Forms.BindingSource auditVerificationItemDataTableBindingSource;
        private DevExpress.XtraPivotGrid.PivotGridField fieldStockPointName1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldDivision1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldSection1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldDepartment1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldItemName1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldMRP1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldBookQty1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldPhyQty1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldDiffQty1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldBookMRPAmt1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldPhyMRPAmt1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldDiffMRPAmt1;
        private DevExpress.XtraPivotGrid.PivotGridField fieldBarCode1;
    }
}
