namespace IXLEDEX.POS.Invoice.UI
{
    partial class ItemListDevX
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
            System.Drawing.Drawing2D.Blend blend1 = new System.Drawing.Drawing2D.Blend();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemListDevX));
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.c1Sizer1 = new C1.Win.C1Sizer.C1Sizer();
            this.panel5 = new System.Windows.Forms.Panel();
            this.btnViewImage = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnImportBarcode = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.rbtnNormalSearch = new System.Windows.Forms.RadioButton();
            this.rbtnDynamicSearch = new System.Windows.Forms.RadioButton();
            this.btnViewStock = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.btnClear = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btnFind = new DevExpress.XtraEditors.SimpleButton();
            this.txtFind = new DevExpress.XtraEditors.TextEdit();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnRestore = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnExpand = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnClose = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnSelect = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.linqServerModeSource1 = new DevExpress.Data.Linq.LinqServerModeSource();
            this.linqInstantFeedbackSource1 = new DevExpress.Data.Linq.LinqInstantFeedbackSource();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Sizer1)).BeginInit();
            this.c1Sizer1.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFind.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.linqServerModeSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(97)))), ((int)(((byte)(137)))));
            this.panel2.Controls.Add(this.label1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(325, 27);
            this.panel2.TabIndex = 56;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(97)))), ((int)(((byte)(137)))));
            this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(3, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "Select Item";
            // 
            // c1Sizer1
            // 
            this.c1Sizer1.BackColor = System.Drawing.Color.White;
            this.c1Sizer1.Border.Color = System.Drawing.Color.DarkGray;
            this.c1Sizer1.Border.Corners = new C1.Win.C1Sizer.Corners(2, 2, 2, 2);
            this.c1Sizer1.Border.Thickness = new System.Windows.Forms.Padding(1);
            this.c1Sizer1.Controls.Add(this.panel5);
            this.c1Sizer1.Controls.Add(this.btnImportBarcode);
            this.c1Sizer1.Controls.Add(this.panel1);
            this.c1Sizer1.Controls.Add(this.btnViewStock);
            this.c1Sizer1.Controls.Add(this.panel4);
            this.c1Sizer1.Controls.Add(this.gridControl1);
            this.c1Sizer1.Controls.Add(this.panel3);
            this.c1Sizer1.Controls.Add(this.btnClose);
            this.c1Sizer1.Controls.Add(this.btnSelect);
            this.c1Sizer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1Sizer1.Gradient.BackColor2 = System.Drawing.Color.LightSteelBlue;
            blend1.Factors = new float[] {
        0F,
        1F};
            blend1.Positions = new float[] {
        0F,
        1F};
            this.c1Sizer1.Gradient.Blend = blend1;
            this.c1Sizer1.Gradient.Mode = C1.Win.C1Sizer.GradientMode.Vertical;
            this.c1Sizer1.GridDefinition = resources.GetString("c1Sizer1.GridDefinition");
            this.c1Sizer1.Location = new System.Drawing.Point(0, 27);
            this.c1Sizer1.Name = "c1Sizer1";
            this.c1Sizer1.Size = new System.Drawing.Size(325, 383);
            this.c1Sizer1.TabIndex = 0;
            this.c1Sizer1.TabStop = false;
            this.c1Sizer1.Text = "c1Sizer1";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.btnViewImage);
            this.panel5.Location = new System.Drawing.Point(5, 350);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(101, 28);
            this.panel5.TabIndex = 70;
            // 
            // btnViewImage
            // 
            this.btnViewImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnViewImage.Location = new System.Drawing.Point(0, 0);
            this.btnViewImage.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnViewImage.Name = "btnViewImage";
            this.btnViewImage.Size = new System.Drawing.Size(101, 28);
            this.btnViewImage.TabIndex = 0;
            this.btnViewImage.Text = "Vie&w Image";
            this.btnViewImage.UseVisualStyleBackColor = true;
            this.btnViewImage.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnViewImage.Click += new System.EventHandler(this.btnViewImage_Click);
            // 
            // btnImportBarcode
            // 
            this.btnImportBarcode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnImportBarcode.Location = new System.Drawing.Point(216, 318);
            this.btnImportBarcode.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnImportBarcode.Name = "btnImportBarcode";
            this.btnImportBarcode.Size = new System.Drawing.Size(104, 28);
            this.btnImportBarcode.TabIndex = 4;
            this.btnImportBarcode.Text = "&Import Barcode";
            this.btnImportBarcode.UseVisualStyleBackColor = true;
            this.btnImportBarcode.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnImportBarcode.Click += new System.EventHandler(this.btnImportBarcode_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.rbtnNormalSearch);
            this.panel1.Controls.Add(this.rbtnDynamicSearch);
            this.panel1.Location = new System.Drawing.Point(5, 259);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(315, 26);
            this.panel1.TabIndex = 68;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(14, 7);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(110, 13);
            this.label5.TabIndex = 160;
            this.label5.Text = "Item Selection Mode :";
            // 
            // rbtnNormalSearch
            // 
            this.rbtnNormalSearch.AutoSize = true;
            this.rbtnNormalSearch.Location = new System.Drawing.Point(131, 5);
            this.rbtnNormalSearch.Name = "rbtnNormalSearch";
            this.rbtnNormalSearch.Size = new System.Drawing.Size(60, 17);
            this.rbtnNormalSearch.TabIndex = 0;
            this.rbtnNormalSearch.Text = "&Manual";
            this.rbtnNormalSearch.UseVisualStyleBackColor = true;
            this.rbtnNormalSearch.CheckedChanged += new System.EventHandler(this.rbtnItemSearchMode_CheckedChanged);
            // 
            // rbtnDynamicSearch
            // 
            this.rbtnDynamicSearch.AutoSize = true;
            this.rbtnDynamicSearch.Location = new System.Drawing.Point(216, 5);
            this.rbtnDynamicSearch.Name = "rbtnDynamicSearch";
            this.rbtnDynamicSearch.Size = new System.Drawing.Size(72, 17);
            this.rbtnDynamicSearch.TabIndex = 1;
            this.rbtnDynamicSearch.Text = "&Automatic";
            this.rbtnDynamicSearch.UseVisualStyleBackColor = true;
            this.rbtnDynamicSearch.CheckedChanged += new System.EventHandler(this.rbtnItemSearchMode_CheckedChanged);
            // 
            // btnViewStock
            // 
            this.btnViewStock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnViewStock.Location = new System.Drawing.Point(110, 318);
            this.btnViewStock.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnViewStock.Name = "btnViewStock";
            this.btnViewStock.Size = new System.Drawing.Size(102, 28);
            this.btnViewStock.TabIndex = 3;
            this.btnViewStock.Text = "&View Stock";
            this.btnViewStock.UseVisualStyleBackColor = true;
            this.btnViewStock.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnViewStock.Click += new System.EventHandler(this.btnViewStock_Click);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.btnClear);
            this.panel4.Controls.Add(this.labelControl1);
            this.panel4.Controls.Add(this.btnFind);
            this.panel4.Controls.Add(this.txtFind);
            this.panel4.Location = new System.Drawing.Point(5, 5);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(315, 42);
            this.panel4.TabIndex = 0;
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(250, 8);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(61, 23);
            this.btnClear.TabIndex = 2;
            this.btnClear.Text = "Clear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl1.Location = new System.Drawing.Point(3, 14);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(26, 13);
            this.labelControl1.TabIndex = 7;
            this.labelControl1.Text = "Find:";
            // 
            // btnFind
            // 
            this.btnFind.Location = new System.Drawing.Point(183, 8);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(61, 23);
            this.btnFind.TabIndex = 1;
            this.btnFind.Text = "Find";
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // txtFind
            // 
            this.txtFind.Location = new System.Drawing.Point(35, 11);
            this.txtFind.Name = "txtFind";
            this.txtFind.Size = new System.Drawing.Size(142, 20);
            this.txtFind.TabIndex = 0;
            // 
            // gridControl1
            // 
            this.gridControl1.Location = new System.Drawing.Point(5, 51);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(315, 204);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsCustomization.AllowFilter = false;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsNavigation.AutoMoveRowFocus = false;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnRestore);
            this.panel3.Controls.Add(this.btnExpand);
            this.panel3.Location = new System.Drawing.Point(5, 289);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(101, 57);
            this.panel3.TabIndex = 5;
            // 
            // btnRestore
            // 
            this.btnRestore.Location = new System.Drawing.Point(0, 29);
            this.btnRestore.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(100, 31);
            this.btnRestore.TabIndex = 1;
            this.btnRestore.Text = "R&estore View";
            this.btnRestore.UseVisualStyleBackColor = true;
            this.btnRestore.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // btnExpand
            // 
            this.btnExpand.Location = new System.Drawing.Point(0, -4);
            this.btnExpand.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnExpand.Name = "btnExpand";
            this.btnExpand.Size = new System.Drawing.Size(100, 31);
            this.btnExpand.TabIndex = 0;
            this.btnExpand.Text = "E&xpand View";
            this.btnExpand.UseVisualStyleBackColor = true;
            this.btnExpand.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnExpand.Click += new System.EventHandler(this.btnExpand_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(216, 289);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(104, 25);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnClose.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSelect
            // 
            this.btnSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelect.Location = new System.Drawing.Point(110, 289);
            this.btnSelect.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(102, 25);
            this.btnSelect.TabIndex = 1;
            this.btnSelect.Text = "&Add To Bill";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // linqServerModeSource1
            // 
            this.linqServerModeSource1.ElementType = typeof(IXLEDEX.POS.Invoice.Business.Item);
            this.linqServerModeSource1.KeyExpression = "[ItemId]";
            // 
            // ItemListDevX
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.c1Sizer1);
            this.Controls.Add(this.panel2);
            this.Name = "ItemListDevX";
            this.Size = new System.Drawing.Size(325, 410);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Sizer1)).EndInit();
            this.c1Sizer1.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFind.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.linqServerModeSource1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label1;
        private C1.Win.C1Sizer.C1Sizer c1Sizer1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnClose;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelect;
        private System.Windows.Forms.Panel panel3;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnRestore;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnExpand;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.Data.Linq.LinqServerModeSource linqServerModeSource1;
        private DevExpress.Data.Linq.LinqInstantFeedbackSource linqInstantFeedbackSource1;
        private System.Windows.Forms.Panel panel4;
        private DevExpress.XtraEditors.SimpleButton btnClear;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton btnFind;
        private DevExpress.XtraEditors.TextEdit txtFind;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnViewStock;
        internal System.Windows.Forms.Panel panel1;
        internal System.Windows.Forms.RadioButton rbtnNormalSearch;
        internal System.Windows.Forms.RadioButton rbtnDynamicSearch;
        private System.Windows.Forms.Label label5;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnImportBarcode;
        private System.Windows.Forms.Panel panel5;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnViewImage;
    }
}
