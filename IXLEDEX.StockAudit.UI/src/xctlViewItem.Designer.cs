namespace IXLEDEX.StockAudit.UI
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using global::Microsoft.Practices.EnterpriseLibrary.Validation;
    using global::Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
    using DevExpress.XtraGrid.Columns;

    public class xctlViewItem : VeldeBex.Windows.Forms.CompositeUI.XtraUserControlBase
    {
        public xctlViewItem()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {

        }

        //UserControl overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider validationProvider1;
        internal VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCancel;
        internal VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnRefresh;
        internal DevExpress.XtraGrid.GridControl xctlViewItems;
        private System.Windows.Forms.BindingSource gRCDocumentCollectionBindingSource;
        internal DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private GridColumn ItemId;
        private GridColumn Barcode;
        private GridColumn Name;
        private GridColumn Division;
        private GridColumn Section;
        private GridColumn Department;
        private GridColumn Article;
        private GridColumn Cat1;
        private GridColumn Cat2;
        private GridColumn Cat3;
        private GridColumn Cat4;
        private GridColumn Cat5;
        private GridColumn Cat6;
        private GridColumn Cat7;
        private GridColumn Cat8;
        private GridColumn MRP;
        private GridColumn RSP;
        private GridColumn JournalID;

        //Required by the Windows Form Designer
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.errorProvider1 = new ErrorProvider(this.components);
            this.validationProvider1 = new Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider();
            this.xctlViewItems = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.ItemId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Barcode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Name = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Division = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Section = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Department = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Article = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Cat1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Cat2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Cat3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Cat4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Cat5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Cat6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Cat7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Cat8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.MRP = new DevExpress.XtraGrid.Columns.GridColumn();
            this.RSP = new DevExpress.XtraGrid.Columns.GridColumn();
            this.JournalID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gRCDocumentCollectionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnRefresh = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xctlViewItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gRCDocumentCollectionBindingSource)).BeginInit();
            this.SuspendLayout();
            this.validationProvider1.DXErrorProvider = null;
            this.errorProvider1.ContainerControl = this;
            this.validationProvider1.ErrorProvider = this.errorProvider1;
            this.validationProvider1.RulesetName = "";
            this.validationProvider1.SourceTypeName = "VeldeBex.Security.UI.WinForm.Presentation.AppUserPresentation, VeldeBex.Security.UI.W" +
                "inForm";
            this.xctlViewItems.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.xctlViewItems.Location = new System.Drawing.Point(8, 8);
            this.xctlViewItems.MainView = this.gridView1;
            this.xctlViewItems.Name = "xctlViewItems";
            this.xctlViewItems.Size = new System.Drawing.Size(927, 574);
            this.xctlViewItems.TabIndex = 0;
            this.xctlViewItems.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.ItemId,
            this.Barcode,
            this.Name,
            this.Division,
            this.Section,
            this.Department,
            this.Article,
            this.Cat1,
            this.Cat2,
            this.Cat3,
            this.Cat4,
            this.Cat5,
            this.Cat6,
            this.Cat7,
            this.Cat8,
            this.MRP,
            this.RSP,
            this.JournalID});
            this.gridView1.GridControl = this.xctlViewItems;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsFind.AlwaysVisible = true;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.ItemId.Caption = "ItemId";
            this.ItemId.FieldName = "ItemId";
            this.ItemId.Name = "ItemId";
            this.ItemId.OptionsColumn.AllowEdit = false;
            this.ItemId.Visible = true;
            this.ItemId.VisibleIndex = 0;
            this.Barcode.Caption = "Barcode";
            this.Barcode.FieldName = "Barcode";
            this.Barcode.Name = "Barcode";
            this.Barcode.OptionsColumn.AllowEdit = false;
            this.Barcode.Visible = true;
            this.Barcode.VisibleIndex = 1;
            this.Name.Caption = "Name";
            this.Name.FieldName = "Name";
            this.Name.Name = "Name";
            this.Name.OptionsColumn.AllowEdit = false;
            this.Name.Visible = true;
            this.Name.VisibleIndex = 2;
            this.Name.Width = 150;
            this.Division.Caption = "Division";
            this.Division.FieldName = "Division";
            this.Division.Name = "Division";
            this.Division.OptionsColumn.AllowEdit = false;
            this.Division.Visible = true;
            this.Division.VisibleIndex = 3;
            this.Section.Caption = "Section";
            this.Section.FieldName = "Section";
            this.Section.Name = "Section";
            this.Section.OptionsColumn.AllowEdit = false;
            this.Section.Visible = true;
            this.Section.VisibleIndex = 4;
            this.Department.Caption = "Department";
            this.Department.FieldName = "Department";
            this.Department.Name = "Department";
            this.Department.OptionsColumn.AllowEdit = false;
            this.Department.Visible = true;
            this.Department.VisibleIndex = 5;
            this.Article.Caption = "Article";
            this.Article.FieldName = "Article";
            this.Article.Name = "Article";
            this.Article.OptionsColumn.AllowEdit = false;
            this.Article.Visible = true;
            this.Article.VisibleIndex = 6;
            this.Cat1.Caption = "Cat1";
            this.Cat1.FieldName = "Cat1";
            this.Cat1.Name = "Cat1";
            this.Cat1.OptionsColumn.AllowEdit = false;
            this.Cat1.Visible = true;
            this.Cat1.VisibleIndex = 7;
            this.Cat2.Caption = "Cat2";
            this.Cat2.FieldName = "Cat2";
            this.Cat2.Name = "Cat2";
            this.Cat2.OptionsColumn.AllowEdit = false;
            this.Cat2.Visible = true;
            this.Cat2.VisibleIndex = 8;
            this.Cat3.Caption = "Cat3";
            this.Cat3.FieldName = "Cat3";
            this.Cat3.Name = "Cat3";
            this.Cat3.OptionsColumn.AllowEdit = false;
            this.Cat3.Visible = true;
            this.Cat3.VisibleIndex = 9;
            this.Cat4.Caption = "Cat4";
            this.Cat4.FieldName = "Cat4";
            this.Cat4.Name = "Cat4";
            this.Cat4.OptionsColumn.AllowEdit = false;
            this.Cat4.Visible = true;
            this.Cat4.VisibleIndex = 10;
            this.Cat5.Caption = "Cat5";
            this.Cat5.FieldName = "Cat5";
            this.Cat5.Name = "Cat5";
            this.Cat5.OptionsColumn.AllowEdit = false;
            this.Cat5.Visible = true;
            this.Cat5.VisibleIndex = 11;
            this.Cat6.Caption = "Cat6";
            this.Cat6.FieldName = "Cat6";
            this.Cat6.Name = "Cat6";
            this.Cat6.OptionsColumn.AllowEdit = false;
            this.Cat6.Visible = true;
            this.Cat6.VisibleIndex = 12;
            this.Cat7.Caption = "Cat7";
            this.Cat7.FieldName = "Cat7";
            this.Cat7.Name = "Cat7";
            this.Cat7.OptionsColumn.AllowEdit = false;
            this.Cat7.Visible = true;
            this.Cat7.VisibleIndex = 13;
            this.Cat8.Caption = "Cat8";
            this.Cat8.FieldName = "Cat8";
            this.Cat8.Name = "Cat8";
            this.Cat8.OptionsColumn.AllowEdit = false;
            this.Cat8.Visible = true;
            this.Cat8.VisibleIndex = 14;
            this.MRP.Caption = "MRP";
            this.MRP.FieldName = "MRP";
            this.MRP.Name = "MRP";
            this.MRP.OptionsColumn.AllowEdit = false;
            this.MRP.Visible = true;
            this.MRP.VisibleIndex = 15;
            this.RSP.Caption = "RSP";
            this.RSP.FieldName = "RSP";
            this.RSP.Name = "RSP";
            this.RSP.OptionsColumn.AllowEdit = false;
            this.RSP.Visible = true;
            this.RSP.VisibleIndex = 16;
            this.JournalID.Caption = "JournalID";
            this.JournalID.FieldName = "JournalID";
            this.JournalID.Name = "JournalID";
            this.JournalID.OptionsColumn.AllowEdit = false;
            this.gRCDocumentCollectionBindingSource.DataMember = "GRCItems";
            this.gRCDocumentCollectionBindingSource.DataSource = typeof(NPOS.Types.GoodReceive.GRCDocumentCollection);
            this.btnCancel.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            this.btnCancel.Location = new System.Drawing.Point(835, 595);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnRefresh.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            this.btnRefresh.Location = new System.Drawing.Point(712, 595);
            this.btnRefresh.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(117, 30);
            this.btnRefresh.TabIndex = 1;
            this.btnRefresh.Text = "&Include New Items";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnRefresh.Click += new EventHandler(this.btnOK_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.xctlViewItems);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnRefresh);
            this.Padding = new Padding(5);
            this.Size = new System.Drawing.Size(943, 640);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xctlViewItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gRCDocumentCollectionBindingSource)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
