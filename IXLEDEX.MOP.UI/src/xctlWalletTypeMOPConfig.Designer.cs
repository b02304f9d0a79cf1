namespace IXLEDEX.MOP.UI
{
    using VeldeBex.Windows.Forms.Controls;

    partial class xctlWalletTypeMOPConfig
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
            this.grdconfig = new DevExpress.XtraGrid.GridControl();
            this.gvConfigDetail = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colConfigName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colConfigValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdconfig)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvConfigDetail)).BeginInit();
            this.SuspendLayout();
            // 
            // grdconfig
            // 
            this.grdconfig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.grdconfig.Location = new System.Drawing.Point(15, 11);
            this.grdconfig.MainView = this.gvConfigDetail;
            this.grdconfig.Name = "grdconfig";
            this.grdconfig.Size = new System.Drawing.Size(432, 220);
            this.grdconfig.TabIndex = 62;
            this.grdconfig.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvConfigDetail});
            // 
            // gvConfigDetail
            // 
            this.gvConfigDetail.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colConfigName,
            this.colConfigValue});
            this.gvConfigDetail.CustomizationFormBounds = new System.Drawing.Rectangle(298, 188, 216, 183);
            this.gvConfigDetail.GridControl = this.grdconfig;
            this.gvConfigDetail.Name = "gvConfigDetail";
            this.gvConfigDetail.OptionsView.ColumnAutoWidth = false;
            this.gvConfigDetail.OptionsView.ShowGroupPanel = false;
            // 
            // colConfigName
            // 
            this.colConfigName.Caption = "Name";
            this.colConfigName.FieldName = "ConfigName";
            this.colConfigName.Name = "colConfigName";
            this.colConfigName.OptionsColumn.AllowEdit = false;
            this.colConfigName.OptionsColumn.AllowMove = false;
            this.colConfigName.OptionsColumn.AllowSize = false;
            this.colConfigName.OptionsColumn.FixedWidth = true;
            this.colConfigName.Visible = true;
            this.colConfigName.VisibleIndex = 0;
            this.colConfigName.Width = 123;
            // 
            // colConfigValue
            // 
            this.colConfigValue.Caption = "Value";
            this.colConfigValue.FieldName = "ConfigValue";
            this.colConfigValue.Name = "colConfigValue";
            this.colConfigValue.OptionsColumn.AllowEdit = false;
            this.colConfigValue.OptionsColumn.AllowMove = false;
            this.colConfigValue.OptionsColumn.AllowSize = false;
            this.colConfigValue.OptionsColumn.FixedWidth = true;
            this.colConfigValue.Visible = true;
            this.colConfigValue.VisibleIndex = 1;
            this.colConfigValue.Width = 282;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(347, 238);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 63;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // xctlWalletTypeMOPConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grdconfig);
            this.Name = "xctlWalletTypeMOPConfig";
            this.Size = new System.Drawing.Size(462, 279);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.xctlWalletTypeMOPConfig_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.grdconfig)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvConfigDetail)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        public DevExpress.XtraGrid.GridControl grdconfig;
        internal DevExpress.XtraGrid.Views.Grid.GridView gvConfigDetail;
        private DevExpress.XtraGrid.Columns.GridColumn colConfigName;
        private DevExpress.XtraGrid.Columns.GridColumn colConfigValue;
        private VeldeBexC1Button btnCancel;
    }
}
