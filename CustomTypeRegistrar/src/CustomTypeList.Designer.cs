namespace CustomTypeRegistrar
{
    partial class CustomTypeList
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomTypeList));
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.btnDelete = new DevExpress.XtraEditors.SimpleButton();
            this.btnEdit = new DevExpress.XtraEditors.SimpleButton();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.gridCustomType = new DevExpress.XtraGrid.GridControl();
            this.cUSTOMTYPEDataTableBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gvCustomTypeList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colCUSTOMERNAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCODE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCATEGORY = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colINTERFACETYPE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colINTERFACEASSEMBLY = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCONCRETETYPE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCONCRETEASSEMBLY = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colREGISTEREDNAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLIFETIMEMANAGER = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTHROWONFAILURE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colACTIVE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEditActive = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colREGISTRATIONORDER = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAPPLICATIONS = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEXCEPTIONS = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gridCustomType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cUSTOMTYPEDataTableBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvCustomTypeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditActive)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(671, 404);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.Image")));
            this.btnDelete.Location = new System.Drawing.Point(176, 404);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnEdit.Image = ((System.Drawing.Image)(resources.GetObject("btnEdit.Image")));
            this.btnEdit.Location = new System.Drawing.Point(95, 404);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(75, 23);
            this.btnEdit.TabIndex = 2;
            this.btnEdit.Text = "Edit";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnAdd.Image")));
            this.btnAdd.Location = new System.Drawing.Point(14, 404);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // gridCustomType
            // 
            this.gridCustomType.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gridCustomType.DataSource = this.cUSTOMTYPEDataTableBindingSource;
            this.gridCustomType.Location = new System.Drawing.Point(12, 12);
            this.gridCustomType.MainView = this.gvCustomTypeList;
            this.gridCustomType.Name = "gridCustomType";
            this.gridCustomType.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEditActive});
            this.gridCustomType.Size = new System.Drawing.Size(734, 378);
            this.gridCustomType.TabIndex = 0;
            this.gridCustomType.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvCustomTypeList});
            // 
            // cUSTOMTYPEDataTableBindingSource
            // 
            this.cUSTOMTYPEDataTableBindingSource.DataSource = typeof(CustomTypeRegistrar.Data.CustomDBType.CUSTOMTYPEDataTable);
            // 
            // gvCustomTypeList
            // 
            this.gvCustomTypeList.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colCUSTOMERNAME,
            this.colCODE,
            this.colCATEGORY,
            this.colINTERFACETYPE,
            this.colINTERFACEASSEMBLY,
            this.colCONCRETETYPE,
            this.colCONCRETEASSEMBLY,
            this.colREGISTEREDNAME,
            this.colLIFETIMEMANAGER,
            this.colTHROWONFAILURE,
            this.colACTIVE,
            this.colREGISTRATIONORDER,
            this.colAPPLICATIONS,
            this.colEXCEPTIONS});
            this.gvCustomTypeList.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gvCustomTypeList.GridControl = this.gridCustomType;
            this.gvCustomTypeList.Name = "gvCustomTypeList";
            this.gvCustomTypeList.OptionsBehavior.Editable = false;
            this.gvCustomTypeList.OptionsView.ShowGroupPanel = false;
            // 
            // colCUSTOMERNAME
            // 
            this.colCUSTOMERNAME.Caption = "Customer name";
            this.colCUSTOMERNAME.FieldName = "CUSTOMERNAME";
            this.colCUSTOMERNAME.Name = "colCUSTOMERNAME";
            this.colCUSTOMERNAME.OptionsColumn.AllowEdit = false;
            this.colCUSTOMERNAME.Visible = true;
            this.colCUSTOMERNAME.VisibleIndex = 0;
            this.colCUSTOMERNAME.Width = 176;
            // 
            // colCODE
            // 
            this.colCODE.FieldName = "CODE";
            this.colCODE.Name = "colCODE";
            // 
            // colCATEGORY
            // 
            this.colCATEGORY.Caption = "Category";
            this.colCATEGORY.FieldName = "CATEGORY";
            this.colCATEGORY.Name = "colCATEGORY";
            this.colCATEGORY.OptionsColumn.AllowEdit = false;
            this.colCATEGORY.Visible = true;
            this.colCATEGORY.VisibleIndex = 1;
            this.colCATEGORY.Width = 117;
            // 
            // colINTERFACETYPE
            // 
            this.colINTERFACETYPE.Caption = "Interface type";
            this.colINTERFACETYPE.FieldName = "INTERFACETYPE";
            this.colINTERFACETYPE.Name = "colINTERFACETYPE";
            this.colINTERFACETYPE.OptionsColumn.AllowEdit = false;
            this.colINTERFACETYPE.Visible = true;
            this.colINTERFACETYPE.VisibleIndex = 2;
            this.colINTERFACETYPE.Width = 188;
            // 
            // colINTERFACEASSEMBLY
            // 
            this.colINTERFACEASSEMBLY.Caption = "Interface assembly";
            this.colINTERFACEASSEMBLY.FieldName = "INTERFACEASSEMBLY";
            this.colINTERFACEASSEMBLY.Name = "colINTERFACEASSEMBLY";
            this.colINTERFACEASSEMBLY.OptionsColumn.AllowEdit = false;
            this.colINTERFACEASSEMBLY.Width = 140;
            // 
            // colCONCRETETYPE
            // 
            this.colCONCRETETYPE.Caption = "Concrete type";
            this.colCONCRETETYPE.FieldName = "CONCRETETYPE";
            this.colCONCRETETYPE.Name = "colCONCRETETYPE";
            this.colCONCRETETYPE.OptionsColumn.AllowEdit = false;
            this.colCONCRETETYPE.Visible = true;
            this.colCONCRETETYPE.VisibleIndex = 3;
            this.colCONCRETETYPE.Width = 208;
            // 
            // colCONCRETEASSEMBLY
            // 
            this.colCONCRETEASSEMBLY.Caption = "Concrete assembly";
            this.colCONCRETEASSEMBLY.FieldName = "CONCRETEASSEMBLY";
            this.colCONCRETEASSEMBLY.Name = "colCONCRETEASSEMBLY";
            this.colCONCRETEASSEMBLY.OptionsColumn.AllowEdit = false;
            this.colCONCRETEASSEMBLY.Width = 117;
            // 
            // colREGISTEREDNAME
            // 
            this.colREGISTEREDNAME.Caption = "Registered name";
            this.colREGISTEREDNAME.FieldName = "REGISTEREDNAME";
            this.colREGISTEREDNAME.Name = "colREGISTEREDNAME";
            this.colREGISTEREDNAME.OptionsColumn.AllowEdit = false;
            this.colREGISTEREDNAME.Visible = true;
            this.colREGISTEREDNAME.VisibleIndex = 4;
            this.colREGISTEREDNAME.Width = 183;
            // 
            // colLIFETIMEMANAGER
            // 
            this.colLIFETIMEMANAGER.FieldName = "LIFETIMEMANAGER";
            this.colLIFETIMEMANAGER.Name = "colLIFETIMEMANAGER";
            // 
            // colTHROWONFAILURE
            // 
            this.colTHROWONFAILURE.FieldName = "THROWONFAILURE";
            this.colTHROWONFAILURE.Name = "colTHROWONFAILURE";
            // 
            // colACTIVE
            // 
            this.colACTIVE.Caption = "Active";
            this.colACTIVE.ColumnEdit = this.repositoryItemCheckEditActive;
            this.colACTIVE.FieldName = "ACTIVE";
            this.colACTIVE.Name = "colACTIVE";
            this.colACTIVE.OptionsColumn.AllowEdit = false;
            this.colACTIVE.Visible = true;
            this.colACTIVE.VisibleIndex = 5;
            this.colACTIVE.Width = 100;
            // 
            // repositoryItemCheckEditActive
            // 
            this.repositoryItemCheckEditActive.AutoHeight = false;
            this.repositoryItemCheckEditActive.Name = "repositoryItemCheckEditActive";
            this.repositoryItemCheckEditActive.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.repositoryItemCheckEditActive.ValueChecked = 1;
            this.repositoryItemCheckEditActive.ValueUnchecked = 0;
            // 
            // colREGISTRATIONORDER
            // 
            this.colREGISTRATIONORDER.FieldName = "REGISTRATIONORDER";
            this.colREGISTRATIONORDER.Name = "colREGISTRATIONORDER";
            // 
            // colAPPLICATIONS
            // 
            this.colAPPLICATIONS.Caption = "Applications";
            this.colAPPLICATIONS.FieldName = "APPLICATIONS";
            this.colAPPLICATIONS.Name = "colAPPLICATIONS";
            this.colAPPLICATIONS.OptionsColumn.AllowEdit = false;
            this.colAPPLICATIONS.Visible = true;
            this.colAPPLICATIONS.VisibleIndex = 6;
            this.colAPPLICATIONS.Width = 208;
            // 
            // colEXCEPTIONS
            // 
            this.colEXCEPTIONS.FieldName = "EXCEPTIONS";
            this.colEXCEPTIONS.Name = "colEXCEPTIONS";
            this.colEXCEPTIONS.OptionsColumn.AllowEdit = false;
            // 
            // CustomTypeList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(758, 446);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.gridCustomType);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnAdd);
            this.Name = "CustomTypeList";
            this.Text = "Custom Type List";
            ((System.ComponentModel.ISupportInitialize)(this.gridCustomType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cUSTOMTYPEDataTableBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvCustomTypeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditActive)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.SimpleButton btnDelete;
        private DevExpress.XtraEditors.SimpleButton btnEdit;
        private DevExpress.XtraEditors.SimpleButton btnAdd;
        private DevExpress.XtraGrid.GridControl gridCustomType;
        private DevExpress.XtraGrid.Views.Grid.GridView gvCustomTypeList;
        private DevExpress.XtraGrid.Columns.GridColumn colCUSTOMERNAME;
        private DevExpress.XtraGrid.Columns.GridColumn colCODE;
        private DevExpress.XtraGrid.Columns.GridColumn colCATEGORY;
        private DevExpress.XtraGrid.Columns.GridColumn colINTERFACETYPE;
        private DevExpress.XtraGrid.Columns.GridColumn colINTERFACEASSEMBLY;
        private DevExpress.XtraGrid.Columns.GridColumn colCONCRETETYPE;
        private DevExpress.XtraGrid.Columns.GridColumn colCONCRETEASSEMBLY;
        private DevExpress.XtraGrid.Columns.GridColumn colREGISTEREDNAME;
        private DevExpress.XtraGrid.Columns.GridColumn colLIFETIMEMANAGER;
        private DevExpress.XtraGrid.Columns.GridColumn colTHROWONFAILURE;
        private DevExpress.XtraGrid.Columns.GridColumn colACTIVE;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEditActive;
        private DevExpress.XtraGrid.Columns.GridColumn colREGISTRATIONORDER;
        private DevExpress.XtraGrid.Columns.GridColumn colAPPLICATIONS;
        private DevExpress.XtraGrid.Columns.GridColumn colEXCEPTIONS;
        private System.Windows.Forms.BindingSource cUSTOMTYPEDataTableBindingSource;
    }
}
