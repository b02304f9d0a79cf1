namespace Common.DataExchange.UI
{
    partial class SiteSelectionView : DevExpress.XtraEditors.XtraUserControl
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
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.xtrGridSites = new DevExpress.XtraGrid.GridControl();
            this.bsSelectedSites = new System.Windows.Forms.BindingSource(this.components);
            this.gridviewSites = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colSelected = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colSiteCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCUID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSiteName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnMarkAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnUnMarkAll = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.xtrGridSites)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsSelectedSites)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridviewSites)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;

            this.btnCancel.Location = new System.Drawing.Point(369, 270);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 30);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "&Cancel";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));

            this.btnOk.Location = new System.Drawing.Point(278, 270);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(85, 30);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "&OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // xtrGridSites
            // 
            this.xtrGridSites.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtrGridSites.DataSource = this.bsSelectedSites;
            this.xtrGridSites.Location = new System.Drawing.Point(8, 8);
            this.xtrGridSites.MainView = this.gridviewSites;
            this.xtrGridSites.Name = "xtrGridSites";
            this.xtrGridSites.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1});
            this.xtrGridSites.Size = new System.Drawing.Size(447, 256);
            this.xtrGridSites.TabIndex = 0;
            this.xtrGridSites.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridviewSites});
            // 
            // bsSelectedSites
            // 
            this.bsSelectedSites.DataSource = typeof(Common.Types.DataExchangeDashboard.DataExchangeDashboardCollection.SelectedSitesDataTable);
            // 
            // gridviewSites
            // 
            this.gridviewSites.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colSelected,
            this.colSiteCode,
            this.colCUID,
            this.colSiteName});
            this.gridviewSites.GridControl = this.xtrGridSites;
            this.gridviewSites.Name = "gridviewSites";
            this.gridviewSites.OptionsFind.AlwaysVisible = true;
            this.gridviewSites.OptionsView.ColumnAutoWidth = false;
            this.gridviewSites.OptionsView.ShowFooter = true;
            this.gridviewSites.OptionsView.ShowGroupPanel = false;
            // 
            // colSelected
            // 
            this.colSelected.Caption = "Selection";
            this.colSelected.ColumnEdit = this.repositoryItemCheckEdit1;
            this.colSelected.FieldName = "Selected";
            this.colSelected.Name = "colSelected";
            this.colSelected.Visible = true;
            this.colSelected.VisibleIndex = 0;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            this.repositoryItemCheckEdit1.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.repositoryItemCheckEdit1.ValueChecked = 1;
            this.repositoryItemCheckEdit1.ValueUnchecked = 0;
            // 
            // colSiteCode
            // 
            this.colSiteCode.Caption = "Site Code";
            this.colSiteCode.FieldName = "SiteCode";
            this.colSiteCode.Name = "colSiteCode";
            this.colSiteCode.Visible = true;
            this.colSiteCode.VisibleIndex = 3;
            // 
            // colCUID
            // 
            this.colCUID.FieldName = "CUID";
            this.colCUID.Name = "colCUID";
            this.colCUID.Visible = true;
            this.colCUID.VisibleIndex = 2;
            this.colCUID.Width = 125;
            // 
            // colSiteName
            // 
            this.colSiteName.Caption = "Site Name";
            this.colSiteName.FieldName = "SiteName";
            this.colSiteName.Name = "colSiteName";
            this.colSiteName.Visible = true;
            this.colSiteName.VisibleIndex = 1;
            this.colSiteName.Width = 228;
            // 
            // btnMarkAll
            // 
            this.btnMarkAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));

            this.btnMarkAll.Location = new System.Drawing.Point(8, 270);
            this.btnMarkAll.Name = "btnMarkAll";
            this.btnMarkAll.Padding = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnMarkAll.Size = new System.Drawing.Size(85, 30);
            this.btnMarkAll.TabIndex = 1;
            this.btnMarkAll.Text = "&Mark All";
            // 
            // btnUnMarkAll
            // 
            this.btnUnMarkAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnUnMarkAll.Location = new System.Drawing.Point(99, 270);
            this.btnUnMarkAll.Name = "btnUnMarkAll";
            this.btnUnMarkAll.Padding = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnUnMarkAll.Size = new System.Drawing.Size(85, 30);
            this.btnUnMarkAll.TabIndex = 2;
            this.btnUnMarkAll.Text = "&Unmark All";
            // 
            // SiteSelectionView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnMarkAll);
            this.Controls.Add(this.btnUnMarkAll);
            this.Controls.Add(this.xtrGridSites);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Name = "SiteSelectionView";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(462, 311);
            ((System.ComponentModel.ISupportInitialize)(this.xtrGridSites)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsSelectedSites)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridviewSites)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        internal System.Windows.Forms.BindingSource bsSelectedSites;
        internal DevExpress.XtraGrid.GridControl xtrGridSites;
        private DevExpress.XtraGrid.Columns.GridColumn colSiteCode;
        private DevExpress.XtraGrid.Columns.GridColumn colSiteName;
        private DevExpress.XtraGrid.Columns.GridColumn colCUID;
        internal DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        internal DevExpress.XtraGrid.Columns.GridColumn colSelected;
        internal DevExpress.XtraEditors.SimpleButton btnMarkAll;
        internal DevExpress.XtraEditors.SimpleButton btnUnMarkAll;
        internal DevExpress.XtraGrid.Views.Grid.GridView gridviewSites;
        internal DevExpress.XtraEditors.SimpleButton btnCancel;
        internal DevExpress.XtraEditors.SimpleButton btnOk;
    }
}
