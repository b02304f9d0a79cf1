namespace IXLEDEX.Purchase.UI
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;
	using VeldeBex.Windows.Forms.CompositeUI;
	using NPOS.Types.Purchase;
	using NPOS.Types.StockPoint;
	using DevExpress.Utils;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Repository;
	using DevExpress.XtraGrid;
	using DevExpress.XtraGrid.Columns;
	using DevExpress.XtraGrid.Views.Base;
	using DevExpress.XtraGrid.Views.Grid;

	public class xctlPurchaseReturnDocument : XtraUserControlBase
	{
		private Panel panel1;
	
		internal GroupControl groupControl3;
		
		internal GroupControl groupControl4;
		
		internal GroupControl groupControl5;
		
		internal TextEdit txtNetAmt;
		
		internal TextEdit txtTotalQty;
		
		internal LabelControl labelControl14;
		
		internal LabelControl labelControl11;
		
		internal TextEdit txtChargeAmt;
		
		internal LabelControl labelControl12;
		
		internal TextEdit txtGrossAmt;
		
		internal LabelControl labelControl13;
		
		internal TextEdit txtStockPoint;
		
		internal LabelControl labelControl15;
		
		internal LabelControl labelControl16;
		
		internal TextEdit txtVendor;
		
		internal LabelControl labelControl17;
		
		internal TextEdit txtDocDate;
		
		internal TextEdit txtDocNo;
		
		internal LabelControl labelControl19;
		
		internal LabelControl labelControl20;
		
		internal SimpleButton btnCancel;
		
		internal MemoEdit txtRemarks;
		
		internal BindingSource iPurchaseReturnDocumentViewModelBindingSource;
		
		internal BindingSource stockPointInfoBindingSource;
		
		internal BindingSource vendorInfoBindingSource;
		
		private GridControl gridControl1;
		
		private GridColumn colBarcode;
		
		private GridColumn colItemName;
		
		private GridColumn colDivision;

		private GridColumn colSection;

		private GridColumn colDepartment;

		private GridColumn colCat1;

		private GridColumn colCat2;

		private GridColumn colCat3;

		private GridColumn colCat4;

		private GridColumn colCat5;
		
		private GridColumn colCat6;
		
		private GridColumn colRate;
		
		private GridColumn colAmount;
		
		private GridColumn colQty;
		
		internal BindingSource vPurRTDocItemDataTableBindingSource;
		
		internal GridView gridView1;
		
		private IContainer components;

		public xctlPurchaseReturnDocument()
		{
			this.InitializeComponent();
		}

		
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panel1 = new System.Windows.Forms.Panel();
			this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
			this.groupControl5 = new DevExpress.XtraEditors.GroupControl();
			this.txtNetAmt = new DevExpress.XtraEditors.TextEdit();
			this.iPurchaseReturnDocumentViewModelBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.txtTotalQty = new DevExpress.XtraEditors.TextEdit();
			this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
			this.txtChargeAmt = new DevExpress.XtraEditors.TextEdit();
			this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
			this.txtGrossAmt = new DevExpress.XtraEditors.TextEdit();
			this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
			this.txtStockPoint = new DevExpress.XtraEditors.TextEdit();
			this.stockPointInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
			this.txtRemarks = new DevExpress.XtraEditors.MemoEdit();
			this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
			this.txtVendor = new DevExpress.XtraEditors.TextEdit();
			this.vendorInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
			this.txtDocDate = new DevExpress.XtraEditors.TextEdit();
			this.txtDocNo = new DevExpress.XtraEditors.TextEdit();
			this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
			this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.vPurRTDocItemDataTableBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colBarcode = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colItemName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDivision = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colSection = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDepartment = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colCat1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colCat2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colCat3 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colCat4 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colCat5 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colCat6 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colRate = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colAmount = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colQty = new DevExpress.XtraGrid.Columns.GridColumn();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.groupControl4).BeginInit();
			this.groupControl4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.groupControl5).BeginInit();
			this.groupControl5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.txtNetAmt.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.iPurchaseReturnDocumentViewModelBindingSource).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.txtTotalQty.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.txtChargeAmt.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.txtGrossAmt.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.txtStockPoint.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.stockPointInfoBindingSource).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.txtRemarks.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.txtVendor.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.vendorInfoBindingSource).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.txtDocDate.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.txtDocNo.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.groupControl3).BeginInit();
			this.groupControl3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.gridControl1).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.vPurRTDocItemDataTableBindingSource).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.gridView1).BeginInit();
			base.SuspendLayout();
			this.panel1.Controls.Add(this.groupControl4);
			this.panel1.Controls.Add(this.groupControl3);
			this.panel1.Location = new System.Drawing.Point(3, 3);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new Padding(15);
			this.panel1.Size = new System.Drawing.Size(711, 537);
			this.panel1.TabIndex = 0;
			this.groupControl4.AppearanceCaption.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.groupControl4.AppearanceCaption.Options.UseFont = true;
			this.groupControl4.Controls.Add(this.groupControl5);
			this.groupControl4.Controls.Add(this.txtStockPoint);
			this.groupControl4.Controls.Add(this.labelControl15);
			this.groupControl4.Controls.Add(this.txtRemarks);
			this.groupControl4.Controls.Add(this.labelControl16);
			this.groupControl4.Controls.Add(this.txtVendor);
			this.groupControl4.Controls.Add(this.labelControl17);
			this.groupControl4.Controls.Add(this.txtDocDate);
			this.groupControl4.Controls.Add(this.txtDocNo);
			this.groupControl4.Controls.Add(this.labelControl19);
			this.groupControl4.Controls.Add(this.labelControl20);
			this.groupControl4.Location = new System.Drawing.Point(16, 18);
			this.groupControl4.Name = "groupControl4";
			this.groupControl4.Size = new System.Drawing.Size(679, 273);
			this.groupControl4.TabIndex = 4;
			this.groupControl4.Text = "Purchase Return Document Details";
			this.groupControl5.AppearanceCaption.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.groupControl5.AppearanceCaption.Options.UseFont = true;
			this.groupControl5.Controls.Add(this.txtNetAmt);
			this.groupControl5.Controls.Add(this.txtTotalQty);
			this.groupControl5.Controls.Add(this.labelControl14);
			this.groupControl5.Controls.Add(this.labelControl11);
			this.groupControl5.Controls.Add(this.txtChargeAmt);
			this.groupControl5.Controls.Add(this.labelControl12);
			this.groupControl5.Controls.Add(this.txtGrossAmt);
			this.groupControl5.Controls.Add(this.labelControl13);
			this.groupControl5.Location = new System.Drawing.Point(367, 24);
			this.groupControl5.Name = "groupControl5";
			this.groupControl5.Size = new System.Drawing.Size(301, 144);
			this.groupControl5.TabIndex = 2;
			this.groupControl5.Text = "Summary";
			this.txtNetAmt.DataBindings.Add(new Binding("Text", this.iPurchaseReturnDocumentViewModelBindingSource, "NetAmt", true));
			this.txtNetAmt.Enabled = false;
			this.txtNetAmt.Location = new System.Drawing.Point(100, 108);
			this.txtNetAmt.Name = "txtNetAmt";
			this.txtNetAmt.Properties.Appearance.BackColor = Color.White;
			this.txtNetAmt.Properties.Appearance.Options.UseBackColor = true;
			this.txtNetAmt.Properties.Appearance.Options.UseTextOptions = true;
			this.txtNetAmt.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
			this.txtNetAmt.Properties.ReadOnly = true;
			this.txtNetAmt.Size = new Size(186, 20);
			this.txtNetAmt.TabIndex = 46;
			this.iPurchaseReturnDocumentViewModelBindingSource.DataSource = typeof(IPurchaseReturnDocumentViewModel);
			this.txtTotalQty.DataBindings.Add(new Binding("Text", this.iPurchaseReturnDocumentViewModelBindingSource, "Qty", true));
			this.txtTotalQty.Enabled = false;
			this.txtTotalQty.Location = new System.Drawing.Point(100, 30);
			this.txtTotalQty.Name = "txtTotalQty";
			this.txtTotalQty.Properties.Appearance.BackColor = Color.White;
			this.txtTotalQty.Properties.Appearance.Options.UseBackColor = true;
			this.txtTotalQty.Properties.Appearance.Options.UseTextOptions = true;
			this.txtTotalQty.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
			this.txtTotalQty.Properties.ReadOnly = true;
			this.txtTotalQty.Size = new Size(186, 20);
			this.txtTotalQty.TabIndex = 46;
			this.labelControl14.Location = new System.Drawing.Point(15, 34);
			this.labelControl14.Name = "labelControl14";
			this.labelControl14.Size = new Size(73, 13);
			this.labelControl14.TabIndex = 47;
			this.labelControl14.Text = "Total Quantity:";
			this.labelControl11.Location = new System.Drawing.Point(15, 112);
			this.labelControl11.Name = "labelControl11";
			this.labelControl11.Size = new Size(61, 13);
			this.labelControl11.TabIndex = 47;
			this.labelControl11.Text = "Net Amount:";
			this.txtChargeAmt.DataBindings.Add(new Binding("Text", this.iPurchaseReturnDocumentViewModelBindingSource, "ChargeAmt", true));
			this.txtChargeAmt.Enabled = false;
			this.txtChargeAmt.Location = new System.Drawing.Point(100, 82);
			this.txtChargeAmt.Name = "txtChargeAmt";
			this.txtChargeAmt.Properties.Appearance.BackColor = Color.White;
			this.txtChargeAmt.Properties.Appearance.Options.UseBackColor = true;
			this.txtChargeAmt.Properties.Appearance.Options.UseTextOptions = true;
			this.txtChargeAmt.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
			this.txtChargeAmt.Properties.ReadOnly = true;
			this.txtChargeAmt.Size = new Size(186, 20);
			this.txtChargeAmt.TabIndex = 44;
			this.labelControl12.Location = new System.Drawing.Point(15, 86);
			this.labelControl12.Name = "labelControl12";
			this.labelControl12.Size = new Size(79, 13);
			this.labelControl12.TabIndex = 45;
			this.labelControl12.Text = "Charge Amount:";
			this.txtGrossAmt.DataBindings.Add(new Binding("Text", this.iPurchaseReturnDocumentViewModelBindingSource, "GrossAmt", true));
			this.txtGrossAmt.Enabled = false;
			this.txtGrossAmt.Location = new System.Drawing.Point(100, 56);
			this.txtGrossAmt.Name = "txtGrossAmt";
			this.txtGrossAmt.Properties.Appearance.BackColor = Color.White;
			this.txtGrossAmt.Properties.Appearance.Options.UseBackColor = true;
			this.txtGrossAmt.Properties.Appearance.Options.UseTextOptions = true;
			this.txtGrossAmt.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
			this.txtGrossAmt.Properties.ReadOnly = true;
			this.txtGrossAmt.Size = new Size(186, 20);
			this.txtGrossAmt.TabIndex = 42;
			this.labelControl13.Location = new System.Drawing.Point(15, 60);
			this.labelControl13.Name = "labelControl13";
			this.labelControl13.Size = new Size(71, 13);
			this.labelControl13.TabIndex = 43;
			this.labelControl13.Text = "Gross Amount:";
			this.txtStockPoint.DataBindings.Add(new Binding("Text", this.stockPointInfoBindingSource, "StockPointName", true));
			this.txtStockPoint.Enabled = false;
			this.txtStockPoint.Location = new System.Drawing.Point(102, 88);
			this.txtStockPoint.Name = "txtStockPoint";
			this.txtStockPoint.Properties.Appearance.BackColor = Color.White;
			this.txtStockPoint.Properties.Appearance.Options.UseBackColor = true;
			this.txtStockPoint.Properties.ReadOnly = true;
			this.txtStockPoint.Size = new Size(238, 20);
			this.txtStockPoint.TabIndex = 44;
			this.stockPointInfoBindingSource.DataSource = typeof(StockPointInfo);
			this.labelControl15.Location = new System.Drawing.Point(10, 91);
			this.labelControl15.Name = "labelControl15";
			this.labelControl15.Size = new Size(57, 13);
			this.labelControl15.TabIndex = 45;
			this.labelControl15.Text = "Stock Point:";
			this.txtRemarks.DataBindings.Add(new Binding("Text", this.iPurchaseReturnDocumentViewModelBindingSource, "Remarks", true));
			this.txtRemarks.Enabled = false;
			this.txtRemarks.Location = new System.Drawing.Point(10, 196);
			this.txtRemarks.Name = "txtRemarks";
			this.txtRemarks.Properties.Appearance.BackColor = Color.White;
			this.txtRemarks.Properties.Appearance.BackColor2 = Color.White;
			this.txtRemarks.Properties.Appearance.Options.UseBackColor = true;
			this.txtRemarks.Size = new Size(652, 65);
			this.txtRemarks.TabIndex = 2;
			this.labelControl16.Location = new System.Drawing.Point(10, 179);
			this.labelControl16.Name = "labelControl16";
			this.labelControl16.Size = new Size(45, 13);
			this.labelControl16.TabIndex = 39;
			this.labelControl16.Text = "Remarks:";
			this.txtVendor.DataBindings.Add(new Binding("Text", this.vendorInfoBindingSource, "Vendorname", true));
			this.txtVendor.Enabled = false;
			this.txtVendor.Location = new System.Drawing.Point(102, 117);
			this.txtVendor.Name = "txtVendor";
			this.txtVendor.Properties.Appearance.BackColor = Color.White;
			this.txtVendor.Properties.Appearance.Options.UseBackColor = true;
			this.txtVendor.Properties.ReadOnly = true;
			this.txtVendor.Size = new Size(238, 20);
			this.txtVendor.TabIndex = 3;
			this.vendorInfoBindingSource.DataSource = typeof(VendorInfo);
			this.labelControl17.Location = new System.Drawing.Point(10, 120);
			this.labelControl17.Name = "labelControl17";
			this.labelControl17.Size = new Size(38, 13);
			this.labelControl17.TabIndex = 40;
			this.labelControl17.Text = "Vendor:";
			this.txtDocDate.DataBindings.Add(new Binding("Text", this.iPurchaseReturnDocumentViewModelBindingSource, "DocDate", true));
			this.txtDocDate.Enabled = false;
			this.txtDocDate.Location = new System.Drawing.Point(102, 62);
			this.txtDocDate.Name = "txtDocDate";
			this.txtDocDate.Properties.Appearance.BackColor = Color.White;
			this.txtDocDate.Properties.Appearance.Options.UseBackColor = true;
			this.txtDocDate.Properties.ReadOnly = true;
			this.txtDocDate.Size = new Size(238, 20);
			this.txtDocDate.TabIndex = 1;
			this.txtDocNo.DataBindings.Add(new Binding("Text", this.iPurchaseReturnDocumentViewModelBindingSource, "DocNo", true));
			this.txtDocNo.Enabled = false;
			this.txtDocNo.Location = new System.Drawing.Point(102, 33);
			this.txtDocNo.Name = "txtDocNo";
			this.txtDocNo.Properties.Appearance.BackColor = Color.White;
			this.txtDocNo.Properties.Appearance.Options.UseBackColor = true;
			this.txtDocNo.Properties.ReadOnly = true;
			this.txtDocNo.Size = new Size(238, 20);
			this.txtDocNo.TabIndex = 0;
			this.labelControl19.Location = new System.Drawing.Point(10, 65);
			this.labelControl19.Name = "labelControl19";
			this.labelControl19.Size = new Size(27, 13);
			this.labelControl19.TabIndex = 42;
			this.labelControl19.Text = "Date:";
			this.labelControl20.Location = new System.Drawing.Point(10, 36);
			this.labelControl20.Name = "labelControl20";
			this.labelControl20.Size = new Size(71, 13);
			this.labelControl20.TabIndex = 41;
			this.labelControl20.Text = "Document no.:";
			this.groupControl3.AppearanceCaption.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.groupControl3.AppearanceCaption.Options.UseFont = true;
			this.groupControl3.Controls.Add(this.gridControl1);
			this.groupControl3.Location = new System.Drawing.Point(18, 299);
			this.groupControl3.Name = "groupControl3";
			this.groupControl3.Size = new System.Drawing.Size(677, 230);
			this.groupControl3.TabIndex = 3;
			this.groupControl3.Text = "Items";
			this.gridControl1.DataSource = this.vPurRTDocItemDataTableBindingSource;
			this.gridControl1.Dock = DockStyle.Fill;
			this.gridControl1.Location = new System.Drawing.Point(2, 21);
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new Size(673, 207);
			this.gridControl1.TabIndex = 0;
			this.gridControl1.TabStop = false;
			this.gridControl1.ViewCollection.AddRange(new BaseView[]
			{
				this.gridView1
			});
			this.vPurRTDocItemDataTableBindingSource.DataSource = typeof(NPOS.Types.DataAccess.DataSets.PurchaseReturnViewData.v_PurRTDocItemDataTable);
			this.gridView1.Columns.AddRange(new GridColumn[]
			{
				this.colBarcode,
				this.colItemName,
				this.colDivision,
				this.colSection,
				this.colDepartment,
				this.colCat1,
				this.colCat2,
				this.colCat3,
				this.colCat4,
				this.colCat5,
				this.colCat6,
				this.colRate,
				this.colAmount,
				this.colQty
			});
			this.gridView1.GridControl = this.gridControl1;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsBehavior.AllowAddRows = DefaultBoolean.True;
			this.gridView1.OptionsBehavior.Editable = false;
			this.gridView1.OptionsCustomization.AllowFilter = false;
			this.gridView1.OptionsCustomization.AllowGroup = false;
			this.gridView1.OptionsMenu.EnableFooterMenu = false;
			this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridView1.OptionsNavigation.AutoMoveRowFocus = false;
			this.gridView1.OptionsView.ColumnAutoWidth = false;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			this.colBarcode.FieldName = "Barcode";
			this.colBarcode.Name = "colBarcode";
			this.colBarcode.Visible = true;
			this.colBarcode.VisibleIndex = 0;
			this.colBarcode.Width = 80;
			this.colItemName.FieldName = "ItemName";
			this.colItemName.Name = "colItemName";
			this.colItemName.Visible = true;
			this.colItemName.VisibleIndex = 1;
			this.colItemName.Width = 251;
			this.colDivision.FieldName = "Division";
			this.colDivision.Name = "colDivision";
			this.colDivision.Visible = true;
			this.colDivision.VisibleIndex = 5;
			this.colDivision.Width = 102;
			this.colSection.FieldName = "Section";
			this.colSection.Name = "colSection";
			this.colSection.Visible = true;
			this.colSection.VisibleIndex = 6;
			this.colSection.Width = 83;
			this.colDepartment.FieldName = "Department";
			this.colDepartment.Name = "colDepartment";
			this.colDepartment.Visible = true;
			this.colDepartment.VisibleIndex = 7;
			this.colDepartment.Width = 106;
			this.colCat1.FieldName = "Cat1";
			this.colCat1.Name = "colCat1";
			this.colCat1.Visible = true;
			this.colCat1.VisibleIndex = 8;
			this.colCat1.Width = 54;
			this.colCat2.FieldName = "Cat2";
			this.colCat2.Name = "colCat2";
			this.colCat2.Visible = true;
			this.colCat2.VisibleIndex = 9;
			this.colCat2.Width = 50;
			this.colCat3.FieldName = "Cat3";
			this.colCat3.Name = "colCat3";
			this.colCat3.Visible = true;
			this.colCat3.VisibleIndex = 10;
			this.colCat3.Width = 54;
			this.colCat4.FieldName = "Cat4";
			this.colCat4.Name = "colCat4";
			this.colCat4.Visible = true;
			this.colCat4.VisibleIndex = 11;
			this.colCat4.Width = 40;
			this.colCat5.FieldName = "Cat5";
			this.colCat5.Name = "colCat5";
			this.colCat5.Visible = true;
			this.colCat5.VisibleIndex = 12;
			this.colCat5.Width = 45;
			this.colCat6.FieldName = "Cat6";
			this.colCat6.Name = "colCat6";
			this.colCat6.Visible = true;
			this.colCat6.VisibleIndex = 13;
			this.colCat6.Width = 48;
			this.colRate.FieldName = "Rate";
			this.colRate.Name = "colRate";
			this.colRate.Visible = true;
			this.colRate.VisibleIndex = 3;
			this.colRate.Width = 73;
			this.colAmount.FieldName = "Amount";
			this.colAmount.Name = "colAmount";
			this.colAmount.Visible = true;
			this.colAmount.VisibleIndex = 4;
			this.colAmount.Width = 86;
			this.colQty.FieldName = "Qty";
			this.colQty.Name = "colQty";
			this.colQty.Visible = true;
			this.colQty.VisibleIndex = 2;
			this.colQty.Width = 92;
			this.btnCancel.Anchor = AnchorStyles.Bottom;
			this.btnCancel.Location = new System.Drawing.Point(596, 545);
			this.btnCancel.Margin = new Padding(3, 10, 3, 10);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(100, 30);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "&Cancel";
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.btnCancel);
			base.Controls.Add(this.panel1);
			base.Name = "xctlPurchaseReturnDocument";
			base.Size = new Size(720, 591);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.groupControl4).EndInit();
			this.groupControl4.ResumeLayout(false);
			this.groupControl4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.groupControl5).EndInit();
			this.groupControl5.ResumeLayout(false);
			this.groupControl5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.txtNetAmt.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.iPurchaseReturnDocumentViewModelBindingSource).EndInit();
			((System.ComponentModel.ISupportInitialize)this.txtTotalQty.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.txtChargeAmt.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.txtGrossAmt.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.txtStockPoint.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.stockPointInfoBindingSource).EndInit();
			((System.ComponentModel.ISupportInitialize)this.txtRemarks.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.txtVendor.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.vendorInfoBindingSource).EndInit();
			((System.ComponentModel.ISupportInitialize)this.txtDocDate.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.txtDocNo.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.groupControl3).EndInit();
			this.groupControl3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.gridControl1).EndInit();
			((System.ComponentModel.ISupportInitialize)this.vPurRTDocItemDataTableBindingSource).EndInit();
			((System.ComponentModel.ISupportInitialize)this.gridView1).EndInit();
			base.ResumeLayout(false);
		}
	}
}
