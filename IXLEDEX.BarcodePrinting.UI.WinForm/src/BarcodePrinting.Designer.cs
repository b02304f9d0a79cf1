namespace IXLEDEX.BarcodePrinting.UI.WinForm
{
    partial class BarcodePrinting
    {
        internal System.Windows.Forms.BindingSource bsSearchedItemsByDocument;
        private System.Windows.Forms.BindingSource bsItemDocument;
        internal System.Windows.Forms.BindingSource bsDocType;
        internal System.Windows.Forms.BindingSource bsSearchedItems;
        internal DevExpress.XtraTab.XtraTabPage xtraTabPageItemSearch;
        internal DevExpress.XtraEditors.GroupControl groupControl1;
        internal DevExpress.XtraGrid.GridControl xtraSearchedItems;
        internal DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colBARCODE;
        private DevExpress.XtraGrid.Columns.GridColumn colItem;
        private DevExpress.XtraGrid.Columns.GridColumn colDIVISION;
        private DevExpress.XtraGrid.Columns.GridColumn colSECTION;
        private DevExpress.XtraGrid.Columns.GridColumn colDEPARTMENT;
        private DevExpress.XtraGrid.Columns.GridColumn colMRP;
        private DevExpress.XtraGrid.Columns.GridColumn colRSP;
        private DevExpress.XtraGrid.Columns.GridColumn colPrintQty;
        private DevExpress.XtraGrid.Columns.GridColumn colARTICLECODE;
        private DevExpress.XtraGrid.Columns.GridColumn colVENDOR;
        private DevExpress.XtraGrid.Columns.GridColumn colARTICLE;
        private DevExpress.XtraGrid.Columns.GridColumn colDOCNO;
        private DevExpress.XtraGrid.Columns.GridColumn colDOCDATE;
        private DevExpress.XtraGrid.Columns.GridColumn colCAT1;
        private DevExpress.XtraGrid.Columns.GridColumn colCAT2;
        private DevExpress.XtraGrid.Columns.GridColumn colCAT3;
        private DevExpress.XtraGrid.Columns.GridColumn colCAT4;
        private DevExpress.XtraGrid.Columns.GridColumn colCAT5;
        private DevExpress.XtraGrid.Columns.GridColumn colCAT6;
        private DevExpress.XtraGrid.Columns.GridColumn colITEMSHORTNAME;
        private DevExpress.XtraGrid.Columns.GridColumn colUOM;
        private DevExpress.XtraGrid.Columns.GridColumn colITEMCODE;
        private DevExpress.XtraGrid.Columns.GridColumn colSALEFACTOR;
        private DevExpress.XtraGrid.Columns.GridColumn colQuantity;
        private DevExpress.XtraGrid.Columns.GridColumn colErrorString;
        internal DevExpress.XtraEditors.SimpleButton btnScanItem;
        internal DevExpress.XtraEditors.SimpleButton btnSelectItem;
        private DevExpress.XtraGrid.Columns.GridColumn colRATE;
        internal DevExpress.XtraTab.XtraTabPage xtraTabPageSearchByDocument;
        internal DevExpress.XtraEditors.LabelControl labelControl4;
        internal DevExpress.XtraGrid.GridControl xtraSearchedItemsByDocument;
        internal DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Columns.GridColumn colBARCODE1;
        private DevExpress.XtraGrid.Columns.GridColumn colITEM1;
        private DevExpress.XtraGrid.Columns.GridColumn colDIVISION1;
        private DevExpress.XtraGrid.Columns.GridColumn colSECTION1;
        private DevExpress.XtraGrid.Columns.GridColumn colDEPARTMENT1;
        private DevExpress.XtraGrid.Columns.GridColumn colMRP1;
        private DevExpress.XtraGrid.Columns.GridColumn colRSP1;
        private DevExpress.XtraGrid.Columns.GridColumn colDOCNO1;
        private DevExpress.XtraGrid.Columns.GridColumn colDOCDATE1;
        private DevExpress.XtraGrid.Columns.GridColumn colPRINTQTY1;
        private DevExpress.XtraGrid.Columns.GridColumn colErrorString1;
        private DevExpress.XtraGrid.Columns.GridColumn colARTICLE1;
        private DevExpress.XtraGrid.Columns.GridColumn colARTICLECODE1;
        private DevExpress.XtraGrid.Columns.GridColumn colVENDOR1;
        private DevExpress.XtraGrid.Columns.GridColumn colERRORSTRING2;
        private DevExpress.XtraGrid.Columns.GridColumn colCAT11;
        private DevExpress.XtraGrid.Columns.GridColumn colCAT21;
        private DevExpress.XtraGrid.Columns.GridColumn colCAT31;
        private DevExpress.XtraGrid.Columns.GridColumn colCAT41;
        private DevExpress.XtraGrid.Columns.GridColumn colQUANTITY1;
        private DevExpress.XtraGrid.Columns.GridColumn colCAT51;
        private DevExpress.XtraGrid.Columns.GridColumn colCAT61;
        private DevExpress.XtraGrid.Columns.GridColumn colITEMSHORTNAME1;
        private DevExpress.XtraGrid.Columns.GridColumn colUOM1;
        private DevExpress.XtraGrid.Columns.GridColumn colITEMCODE1;
        private DevExpress.XtraGrid.Columns.GridColumn colSALEFACTOR1;
        internal DevExpress.XtraEditors.SimpleButton btnSearchItemByDocument;
        internal DevExpress.XtraEditors.LabelControl labelControl5;
        internal DevExpress.XtraEditors.LabelControl labelControl8;
        internal DevExpress.XtraEditors.LabelControl labelControl9;
        internal DevExpress.XtraEditors.LabelControl labelControl10;
        internal DevExpress.XtraEditors.DateEdit dtDocDateTo;
        internal DevExpress.XtraEditors.DateEdit dtDocDateFrom;
        private DevExpress.XtraGrid.Columns.GridColumn colRATE1;
        internal DevExpress.XtraEditors.SimpleButton xtrabtnPrintBarcode;
        internal DevExpress.XtraTab.XtraTabControl xtraTabSearchByDocument;
        internal DevExpress.XtraEditors.GroupControl groupControl2;
        private System.Windows.Forms.BindingSource searchedItemBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colERRORSTRING3;
        private DevExpress.XtraGrid.Columns.GridColumn colPRINTQTY2;
        private DevExpress.XtraGrid.Columns.GridColumn colQUANTITY2;
        internal System.Windows.Forms.GroupBox groupBox1;
        internal DevExpress.XtraEditors.LabelControl labelControl7;
        internal System.Windows.Forms.GroupBox groupBox3;
        internal DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraGrid.Columns.GridColumn colITEM2;
        private DevExpress.XtraGrid.Columns.GridColumn colRATE2;
        private DevExpress.XtraGrid.Columns.GridColumn colRATE4;
        internal DevExpress.XtraEditors.SimpleButton btnCancel;
        internal DevExpress.XtraEditors.ButtonEdit txtDocNumber;
        internal DevExpress.XtraEditors.HyperLinkEdit lnkRemoveDocumentSearchItem;
        internal DevExpress.XtraEditors.HyperLinkEdit lnkRemoveAllDocumentSearchItem;
        internal DevExpress.XtraEditors.HyperLinkEdit lnkRemoveSearchItem;
        internal DevExpress.XtraEditors.HyperLinkEdit lnkRemoveAllSearchItem;
        internal DevExpress.XtraEditors.LookUpEdit lookUpDocType;
        internal DevExpress.XtraEditors.LabelControl labelControl6;
        internal DevExpress.XtraEditors.ButtonEdit txtDocumentSearchedItemQty;
        internal DevExpress.XtraEditors.ButtonEdit txtSearchedItemQty;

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
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.bsSearchedItemsByDocument = new System.Windows.Forms.BindingSource(this.components);
            this.bsItemDocument = new System.Windows.Forms.BindingSource(this.components);
            this.bsSearchedItems = new System.Windows.Forms.BindingSource(this.components);
            this.bsDocType = new System.Windows.Forms.BindingSource(this.components);
            this.xtraTabPageItemSearch = new DevExpress.XtraTab.XtraTabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.txtSearchedItemQty = new DevExpress.XtraEditors.ButtonEdit();
            this.lnkRemoveSearchItem = new DevExpress.XtraEditors.HyperLinkEdit();
            this.lnkRemoveAllSearchItem = new DevExpress.XtraEditors.HyperLinkEdit();
            this.xtraSearchedItems = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colBARCODE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colItem = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDIVISION = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSECTION = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDEPARTMENT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMRP = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRSP = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPrintQty = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colARTICLECODE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colVENDOR = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colARTICLE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDOCNO = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDOCDATE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colERRORSTRING3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCAT1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colITEM2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCAT2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCAT3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRATE2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCAT4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPRINTQTY2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCAT5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colQUANTITY2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCAT6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colITEMSHORTNAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUOM = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colITEMCODE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSALEFACTOR = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colQuantity = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colErrorString = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnScanItem = new DevExpress.XtraEditors.SimpleButton();
            this.btnSelectItem = new DevExpress.XtraEditors.SimpleButton();
            this.colRATE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.xtraTabPageSearchByDocument = new DevExpress.XtraTab.XtraTabPage();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.lnkRemoveDocumentSearchItem = new DevExpress.XtraEditors.HyperLinkEdit();
            this.lnkRemoveAllDocumentSearchItem = new DevExpress.XtraEditors.HyperLinkEdit();
            this.xtraSearchedItemsByDocument = new DevExpress.XtraGrid.GridControl();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colBARCODE1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colITEM1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDIVISION1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSECTION1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDEPARTMENT1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMRP1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRSP1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDOCNO1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDOCDATE1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRATE4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPRINTQTY1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colErrorString1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colARTICLE1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colARTICLECODE1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colVENDOR1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colERRORSTRING2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCAT11 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCAT21 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCAT31 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCAT41 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colQUANTITY1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCAT51 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCAT61 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colITEMSHORTNAME1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUOM1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colITEMCODE1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSALEFACTOR1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.txtDocumentSearchedItemQty = new DevExpress.XtraEditors.ButtonEdit();
            this.btnSearchItemByDocument = new DevExpress.XtraEditors.SimpleButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.dtDocDateTo = new DevExpress.XtraEditors.DateEdit();
            this.dtDocDateFrom = new DevExpress.XtraEditors.DateEdit();
            this.txtDocNumber = new DevExpress.XtraEditors.ButtonEdit();
            this.lookUpDocType = new DevExpress.XtraEditors.LookUpEdit();
            this.xtrabtnPrintBarcode = new DevExpress.XtraEditors.SimpleButton();
            this.colRATE1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.xtraTabSearchByDocument = new DevExpress.XtraTab.XtraTabControl();
            this.searchedItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.bsSearchedItemsByDocument)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsItemDocument)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsSearchedItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsDocType)).BeginInit();
            this.xtraTabPageItemSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSearchedItemQty.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lnkRemoveSearchItem.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lnkRemoveAllSearchItem.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraSearchedItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.xtraTabPageSearchByDocument.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lnkRemoveDocumentSearchItem.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lnkRemoveAllDocumentSearchItem.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraSearchedItemsByDocument)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocumentSearchedItemQty.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDocDateTo.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDocDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDocDateFrom.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDocDateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpDocType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabSearchByDocument)).BeginInit();
            this.xtraTabSearchByDocument.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.searchedItemBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // bsSearchedItemsByDocument
            // 
            this.bsSearchedItemsByDocument.DataMember = "SearchedItemsByDocument";
            this.bsSearchedItemsByDocument.DataSource = typeof(NPOS.Types.DataAccess.DataSets.BarcodePrintingData);
            // 
            // bsSearchedItems
            // 
            this.bsSearchedItems.DataMember = "SearchedItem";
            this.bsSearchedItems.DataSource = typeof(NPOS.Types.DataAccess.DataSets.BarcodePrintingData);
            // 
            // bsDocType
            // 
            this.bsDocType.DataSource = this.bsItemDocument;
            // 
            // xtraTabPageItemSearch
            // 
            this.xtraTabPageItemSearch.Controls.Add(this.groupBox1);
            this.xtraTabPageItemSearch.Controls.Add(this.labelControl7);
            this.xtraTabPageItemSearch.Controls.Add(this.groupControl1);
            this.xtraTabPageItemSearch.Controls.Add(this.btnScanItem);
            this.xtraTabPageItemSearch.Controls.Add(this.btnSelectItem);
            this.xtraTabPageItemSearch.Name = "xtraTabPageItemSearch";
            this.xtraTabPageItemSearch.Size = new System.Drawing.Size(743, 406);
            this.xtraTabPageItemSearch.Text = "Search By Item Properties";
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(92, 14);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(646, 5);
            this.groupBox1.TabIndex = 163;
            this.groupBox1.TabStop = false;
            // 
            // labelControl7
            // 
            this.labelControl7.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl7.Location = new System.Drawing.Point(6, 9);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(75, 13);
            this.labelControl7.TabIndex = 162;
            this.labelControl7.Text = "Select Items:";
            // 
            // groupControl1
            // 
            this.groupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.Controls.Add(this.labelControl6);
            this.groupControl1.Controls.Add(this.txtSearchedItemQty);
            this.groupControl1.Controls.Add(this.lnkRemoveSearchItem);
            this.groupControl1.Controls.Add(this.lnkRemoveAllSearchItem);
            this.groupControl1.Controls.Add(this.xtraSearchedItems);
            this.groupControl1.Location = new System.Drawing.Point(6, 65);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(732, 338);
            this.groupControl1.TabIndex = 2;
            this.groupControl1.Text = "Items";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(409, 307);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(208, 13);
            this.labelControl6.TabIndex = 186;
            this.labelControl6.Text = "Change print quantity (for all items above):";
            // 
            // txtSearchedItemQty
            // 
            this.txtSearchedItemQty.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSearchedItemQty.Location = new System.Drawing.Point(623, 304);
            this.txtSearchedItemQty.Name = "txtSearchedItemQty";
            this.txtSearchedItemQty.Properties.Appearance.Options.UseTextOptions = true;
            this.txtSearchedItemQty.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtSearchedItemQty.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Apply", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)), serializableAppearanceObject3, "", null, null, true)});
            this.txtSearchedItemQty.Properties.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this.txtSearchedItemQty.Properties.Mask.EditMask = "n0";
            this.txtSearchedItemQty.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txtSearchedItemQty.Properties.MaxLength = 4;
            this.txtSearchedItemQty.Size = new System.Drawing.Size(106, 20);
            this.txtSearchedItemQty.TabIndex = 3;
            this.txtSearchedItemQty.ToolTip = "Press Ctrl+A to apply";
            // 
            // lnkRemoveSearchItem
            // 
            this.lnkRemoveSearchItem.EditValue = "Remove Item";
            this.lnkRemoveSearchItem.Location = new System.Drawing.Point(3, 302);
            this.lnkRemoveSearchItem.Name = "lnkRemoveSearchItem";
            this.lnkRemoveSearchItem.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lnkRemoveSearchItem.Properties.Appearance.Options.UseBackColor = true;
            this.lnkRemoveSearchItem.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lnkRemoveSearchItem.Size = new System.Drawing.Size(71, 18);
            this.lnkRemoveSearchItem.TabIndex = 1;
            // 
            // lnkRemoveAllSearchItem
            // 
            this.lnkRemoveAllSearchItem.EditValue = "Clear All";
            this.lnkRemoveAllSearchItem.Location = new System.Drawing.Point(80, 302);
            this.lnkRemoveAllSearchItem.Name = "lnkRemoveAllSearchItem";
            this.lnkRemoveAllSearchItem.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lnkRemoveAllSearchItem.Properties.Appearance.Options.UseBackColor = true;
            this.lnkRemoveAllSearchItem.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lnkRemoveAllSearchItem.Size = new System.Drawing.Size(57, 18);
            this.lnkRemoveAllSearchItem.TabIndex = 2;
            // 
            // xtraSearchedItems
            // 
            this.xtraSearchedItems.DataSource = this.bsSearchedItems;
            this.xtraSearchedItems.Dock = System.Windows.Forms.DockStyle.Top;
            this.xtraSearchedItems.Location = new System.Drawing.Point(2, 21);
            this.xtraSearchedItems.MainView = this.gridView1;
            this.xtraSearchedItems.Name = "xtraSearchedItems";
            this.xtraSearchedItems.Size = new System.Drawing.Size(728, 275);
            this.xtraSearchedItems.TabIndex = 0;
            this.xtraSearchedItems.TabStop = false;
            this.xtraSearchedItems.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colBARCODE,
            this.colItem,
            this.colDIVISION,
            this.colSECTION,
            this.colDEPARTMENT,
            this.colMRP,
            this.colRSP,
            this.colPrintQty,
            this.colARTICLECODE,
            this.colVENDOR,
            this.colARTICLE,
            this.colDOCNO,
            this.colDOCDATE,
            this.colERRORSTRING3,
            this.colCAT1,
            this.colITEM2,
            this.colCAT2,
            this.colCAT3,
            this.colRATE2,
            this.colCAT4,
            this.colPRINTQTY2,
            this.colCAT5,
            this.colQUANTITY2,
            this.colCAT6,
            this.colITEMSHORTNAME,
            this.colUOM,
            this.colITEMCODE,
            this.colSALEFACTOR,
            this.colQuantity,
            this.colErrorString});
            this.gridView1.GridControl = this.xtraSearchedItems;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridView1.OptionsCustomization.AllowFilter = false;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // colBARCODE
            // 
            this.colBARCODE.Caption = "Barcode";
            this.colBARCODE.DisplayFormat.FormatString = "######";
            this.colBARCODE.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.colBARCODE.FieldName = "BARCODE";
            this.colBARCODE.Name = "colBARCODE";
            this.colBARCODE.OptionsColumn.AllowEdit = false;
            this.colBARCODE.Visible = true;
            this.colBARCODE.VisibleIndex = 0;
            // 
            // colItem
            // 
            this.colItem.Caption = "Item";
            this.colItem.FieldName = "Item";
            this.colItem.Name = "colItem";
            this.colItem.OptionsColumn.AllowEdit = false;
            this.colItem.Visible = true;
            this.colItem.VisibleIndex = 1;
            this.colItem.Width = 190;
            // 
            // colDIVISION
            // 
            this.colDIVISION.Caption = "Division";
            this.colDIVISION.FieldName = "DIVISION";
            this.colDIVISION.Name = "colDIVISION";
            this.colDIVISION.OptionsColumn.AllowEdit = false;
            this.colDIVISION.Visible = true;
            this.colDIVISION.VisibleIndex = 2;
            // 
            // colSECTION
            // 
            this.colSECTION.Caption = "Section";
            this.colSECTION.FieldName = "SECTION";
            this.colSECTION.Name = "colSECTION";
            this.colSECTION.OptionsColumn.AllowEdit = false;
            this.colSECTION.Visible = true;
            this.colSECTION.VisibleIndex = 3;
            // 
            // colDEPARTMENT
            // 
            this.colDEPARTMENT.Caption = "Department";
            this.colDEPARTMENT.FieldName = "DEPARTMENT";
            this.colDEPARTMENT.Name = "colDEPARTMENT";
            this.colDEPARTMENT.OptionsColumn.AllowEdit = false;
            this.colDEPARTMENT.Visible = true;
            this.colDEPARTMENT.VisibleIndex = 4;
            // 
            // colMRP
            // 
            this.colMRP.Caption = "MRP";
            this.colMRP.FieldName = "MRP";
            this.colMRP.Name = "colMRP";
            this.colMRP.OptionsColumn.AllowEdit = false;
            this.colMRP.Visible = true;
            this.colMRP.VisibleIndex = 5;
            // 
            // colRSP
            // 
            this.colRSP.Caption = "RSP";
            this.colRSP.FieldName = "RSP";
            this.colRSP.Name = "colRSP";
            this.colRSP.OptionsColumn.AllowEdit = false;
            this.colRSP.Visible = true;
            this.colRSP.VisibleIndex = 6;
            // 
            // colPrintQty
            // 
            this.colPrintQty.Caption = "Print Qty";
            this.colPrintQty.DisplayFormat.FormatString = "######";
            this.colPrintQty.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colPrintQty.FieldName = "PrintQty";
            this.colPrintQty.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Right;
            this.colPrintQty.Name = "colPrintQty";
            this.colPrintQty.Visible = true;
            this.colPrintQty.VisibleIndex = 7;
            // 
            // colARTICLECODE
            // 
            this.colARTICLECODE.FieldName = "ARTICLECODE";
            this.colARTICLECODE.Name = "colARTICLECODE";
            // 
            // colVENDOR
            // 
            this.colVENDOR.FieldName = "VENDOR";
            this.colVENDOR.Name = "colVENDOR";
            // 
            // colARTICLE
            // 
            this.colARTICLE.FieldName = "ARTICLE";
            this.colARTICLE.Name = "colARTICLE";
            // 
            // colDOCNO
            // 
            this.colDOCNO.FieldName = "DOCNO";
            this.colDOCNO.Name = "colDOCNO";
            // 
            // colDOCDATE
            // 
            this.colDOCDATE.FieldName = "DOCDATE";
            this.colDOCDATE.Name = "colDOCDATE";
            // 
            // colERRORSTRING3
            // 
            this.colERRORSTRING3.FieldName = "ERRORSTRING";
            this.colERRORSTRING3.Name = "colERRORSTRING3";
            // 
            // colCAT1
            // 
            this.colCAT1.FieldName = "CAT1";
            this.colCAT1.Name = "colCAT1";
            // 
            // colITEM2
            // 
            this.colITEM2.FieldName = "ITEM";
            this.colITEM2.Name = "colITEM2";
            // 
            // colCAT2
            // 
            this.colCAT2.FieldName = "CAT2";
            this.colCAT2.Name = "colCAT2";
            // 
            // colCAT3
            // 
            this.colCAT3.FieldName = "CAT3";
            this.colCAT3.Name = "colCAT3";
            // 
            // colRATE2
            // 
            this.colRATE2.FieldName = "RATE";
            this.colRATE2.Name = "colRATE2";
            // 
            // colCAT4
            // 
            this.colCAT4.FieldName = "CAT4";
            this.colCAT4.Name = "colCAT4";
            // 
            // colPRINTQTY2
            // 
            this.colPRINTQTY2.FieldName = "PRINTQTY";
            this.colPRINTQTY2.Name = "colPRINTQTY2";
            // 
            // colCAT5
            // 
            this.colCAT5.FieldName = "CAT5";
            this.colCAT5.Name = "colCAT5";
            // 
            // colQUANTITY2
            // 
            this.colQUANTITY2.FieldName = "QUANTITY";
            this.colQUANTITY2.Name = "colQUANTITY2";
            // 
            // colCAT6
            // 
            this.colCAT6.FieldName = "CAT6";
            this.colCAT6.Name = "colCAT6";
            // 
            // colITEMSHORTNAME
            // 
            this.colITEMSHORTNAME.FieldName = "ITEMSHORTNAME";
            this.colITEMSHORTNAME.Name = "colITEMSHORTNAME";
            // 
            // colUOM
            // 
            this.colUOM.FieldName = "UOM";
            this.colUOM.Name = "colUOM";
            // 
            // colITEMCODE
            // 
            this.colITEMCODE.FieldName = "ITEMCODE";
            this.colITEMCODE.Name = "colITEMCODE";
            // 
            // colSALEFACTOR
            // 
            this.colSALEFACTOR.FieldName = "SALEFACTOR";
            this.colSALEFACTOR.Name = "colSALEFACTOR";
            // 
            // colQuantity
            // 
            this.colQuantity.FieldName = "Quantity";
            this.colQuantity.Name = "colQuantity";
            // 
            // colErrorString
            // 
            this.colErrorString.FieldName = "ErrorString";
            this.colErrorString.Name = "colErrorString";
            // 
            // btnScanItem
            // 
            this.btnScanItem.Appearance.Options.UseTextOptions = true;
            this.btnScanItem.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.btnScanItem.Location = new System.Drawing.Point(6, 31);
            this.btnScanItem.LookAndFeel.UseWindowsXPTheme = true;
            this.btnScanItem.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnScanItem.Name = "btnScanItem";
            this.btnScanItem.Size = new System.Drawing.Size(80, 25);
            this.btnScanItem.TabIndex = 0;
            this.btnScanItem.Text = "Sca&n...";
            // 
            // btnSelectItem
            // 
            this.btnSelectItem.Appearance.Options.UseTextOptions = true;
            this.btnSelectItem.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.btnSelectItem.Location = new System.Drawing.Point(92, 31);
            this.btnSelectItem.LookAndFeel.UseWindowsXPTheme = true;
            this.btnSelectItem.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnSelectItem.Name = "btnSelectItem";
            this.btnSelectItem.Size = new System.Drawing.Size(82, 25);
            this.btnSelectItem.TabIndex = 1;
            this.btnSelectItem.Text = "S&elect Item...";
            // 
            // colRATE
            // 
            this.colRATE.FieldName = "RATE";
            this.colRATE.Name = "colRATE";
            // 
            // xtraTabPageSearchByDocument
            // 
            this.xtraTabPageSearchByDocument.Controls.Add(this.groupControl2);
            this.xtraTabPageSearchByDocument.Controls.Add(this.btnSearchItemByDocument);
            this.xtraTabPageSearchByDocument.Controls.Add(this.groupBox3);
            this.xtraTabPageSearchByDocument.Controls.Add(this.labelControl1);
            this.xtraTabPageSearchByDocument.Controls.Add(this.labelControl5);
            this.xtraTabPageSearchByDocument.Controls.Add(this.labelControl8);
            this.xtraTabPageSearchByDocument.Controls.Add(this.labelControl9);
            this.xtraTabPageSearchByDocument.Controls.Add(this.labelControl10);
            this.xtraTabPageSearchByDocument.Controls.Add(this.dtDocDateTo);
            this.xtraTabPageSearchByDocument.Controls.Add(this.dtDocDateFrom);
            this.xtraTabPageSearchByDocument.Controls.Add(this.txtDocNumber);
            this.xtraTabPageSearchByDocument.Controls.Add(this.lookUpDocType);
            this.xtraTabPageSearchByDocument.Name = "xtraTabPageSearchByDocument";
            this.xtraTabPageSearchByDocument.Size = new System.Drawing.Size(743, 406);
            this.xtraTabPageSearchByDocument.Text = "Search By Document";
            // 
            // groupControl2
            // 
            this.groupControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl2.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupControl2.AppearanceCaption.Options.UseFont = true;
            this.groupControl2.Controls.Add(this.lnkRemoveDocumentSearchItem);
            this.groupControl2.Controls.Add(this.lnkRemoveAllDocumentSearchItem);
            this.groupControl2.Controls.Add(this.xtraSearchedItemsByDocument);
            this.groupControl2.Controls.Add(this.labelControl4);
            this.groupControl2.Controls.Add(this.txtDocumentSearchedItemQty);
            this.groupControl2.Location = new System.Drawing.Point(5, 113);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(735, 288);
            this.groupControl2.TabIndex = 5;
            this.groupControl2.Text = "Items";
            // 
            // lnkRemoveDocumentSearchItem
            // 
            this.lnkRemoveDocumentSearchItem.EditValue = "Remove Item";
            this.lnkRemoveDocumentSearchItem.Location = new System.Drawing.Point(2, 262);
            this.lnkRemoveDocumentSearchItem.Name = "lnkRemoveDocumentSearchItem";
            this.lnkRemoveDocumentSearchItem.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lnkRemoveDocumentSearchItem.Properties.Appearance.Options.UseBackColor = true;
            this.lnkRemoveDocumentSearchItem.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lnkRemoveDocumentSearchItem.Size = new System.Drawing.Size(71, 18);
            this.lnkRemoveDocumentSearchItem.TabIndex = 1;
            // 
            // lnkRemoveAllDocumentSearchItem
            // 
            this.lnkRemoveAllDocumentSearchItem.EditValue = "Clear All";
            this.lnkRemoveAllDocumentSearchItem.Location = new System.Drawing.Point(79, 262);
            this.lnkRemoveAllDocumentSearchItem.Name = "lnkRemoveAllDocumentSearchItem";
            this.lnkRemoveAllDocumentSearchItem.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lnkRemoveAllDocumentSearchItem.Properties.Appearance.Options.UseBackColor = true;
            this.lnkRemoveAllDocumentSearchItem.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lnkRemoveAllDocumentSearchItem.Size = new System.Drawing.Size(57, 18);
            this.lnkRemoveAllDocumentSearchItem.TabIndex = 2;
            // 
            // xtraSearchedItemsByDocument
            // 
            this.xtraSearchedItemsByDocument.DataSource = this.bsSearchedItemsByDocument;
            this.xtraSearchedItemsByDocument.Dock = System.Windows.Forms.DockStyle.Top;
            this.xtraSearchedItemsByDocument.Location = new System.Drawing.Point(2, 21);
            this.xtraSearchedItemsByDocument.MainView = this.gridView2;
            this.xtraSearchedItemsByDocument.Name = "xtraSearchedItemsByDocument";
            this.xtraSearchedItemsByDocument.Size = new System.Drawing.Size(731, 235);
            this.xtraSearchedItemsByDocument.TabIndex = 0;
            this.xtraSearchedItemsByDocument.TabStop = false;
            this.xtraSearchedItemsByDocument.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2});
            // 
            // gridView2
            // 
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colBARCODE1,
            this.colITEM1,
            this.colDIVISION1,
            this.colSECTION1,
            this.colDEPARTMENT1,
            this.colMRP1,
            this.colRSP1,
            this.colDOCNO1,
            this.colDOCDATE1,
            this.colRATE4,
            this.colPRINTQTY1,
            this.colErrorString1,
            this.colARTICLE1,
            this.colARTICLECODE1,
            this.colVENDOR1,
            this.colERRORSTRING2,
            this.colCAT11,
            this.colCAT21,
            this.colCAT31,
            this.colCAT41,
            this.colQUANTITY1,
            this.colCAT51,
            this.colCAT61,
            this.colITEMSHORTNAME1,
            this.colUOM1,
            this.colITEMCODE1,
            this.colSALEFACTOR1});
            this.gridView2.GridControl = this.xtraSearchedItemsByDocument;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridView2.OptionsCustomization.AllowFilter = false;
            this.gridView2.OptionsCustomization.AllowGroup = false;
            this.gridView2.OptionsMenu.EnableFooterMenu = false;
            this.gridView2.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView2.OptionsView.ColumnAutoWidth = false;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            // 
            // colBARCODE1
            // 
            this.colBARCODE1.Caption = "Barcode";
            this.colBARCODE1.FieldName = "BARCODE";
            this.colBARCODE1.Name = "colBARCODE1";
            this.colBARCODE1.OptionsColumn.AllowEdit = false;
            this.colBARCODE1.Visible = true;
            this.colBARCODE1.VisibleIndex = 0;
            this.colBARCODE1.Width = 70;
            // 
            // colITEM1
            // 
            this.colITEM1.Caption = "Item";
            this.colITEM1.FieldName = "ITEM";
            this.colITEM1.Name = "colITEM1";
            this.colITEM1.OptionsColumn.AllowEdit = false;
            this.colITEM1.Visible = true;
            this.colITEM1.VisibleIndex = 1;
            // 
            // colDIVISION1
            // 
            this.colDIVISION1.Caption = "Division";
            this.colDIVISION1.FieldName = "DIVISION";
            this.colDIVISION1.Name = "colDIVISION1";
            this.colDIVISION1.OptionsColumn.AllowEdit = false;
            this.colDIVISION1.Visible = true;
            this.colDIVISION1.VisibleIndex = 2;
            // 
            // colSECTION1
            // 
            this.colSECTION1.Caption = "Section";
            this.colSECTION1.FieldName = "SECTION";
            this.colSECTION1.Name = "colSECTION1";
            this.colSECTION1.OptionsColumn.AllowEdit = false;
            this.colSECTION1.Visible = true;
            this.colSECTION1.VisibleIndex = 3;
            // 
            // colDEPARTMENT1
            // 
            this.colDEPARTMENT1.Caption = "Department";
            this.colDEPARTMENT1.FieldName = "DEPARTMENT";
            this.colDEPARTMENT1.Name = "colDEPARTMENT1";
            this.colDEPARTMENT1.OptionsColumn.AllowEdit = false;
            this.colDEPARTMENT1.Visible = true;
            this.colDEPARTMENT1.VisibleIndex = 4;
            // 
            // colMRP1
            // 
            this.colMRP1.Caption = "MRP";
            this.colMRP1.FieldName = "MRP";
            this.colMRP1.Name = "colMRP1";
            this.colMRP1.OptionsColumn.AllowEdit = false;
            this.colMRP1.Visible = true;
            this.colMRP1.VisibleIndex = 5;
            this.colMRP1.Width = 45;
            // 
            // colRSP1
            // 
            this.colRSP1.Caption = "RSP";
            this.colRSP1.FieldName = "RSP";
            this.colRSP1.Name = "colRSP1";
            this.colRSP1.OptionsColumn.AllowEdit = false;
            this.colRSP1.Visible = true;
            this.colRSP1.VisibleIndex = 6;
            this.colRSP1.Width = 45;
            // 
            // colDOCNO1
            // 
            this.colDOCNO1.Caption = "Document No.";
            this.colDOCNO1.FieldName = "DOCNO";
            this.colDOCNO1.Name = "colDOCNO1";
            this.colDOCNO1.OptionsColumn.AllowEdit = false;
            this.colDOCNO1.Visible = true;
            this.colDOCNO1.VisibleIndex = 7;
            this.colDOCNO1.Width = 90;
            // 
            // colDOCDATE1
            // 
            this.colDOCDATE1.Caption = "Document Date";
            this.colDOCDATE1.FieldName = "DOCDATE";
            this.colDOCDATE1.Name = "colDOCDATE1";
            this.colDOCDATE1.OptionsColumn.AllowEdit = false;
            this.colDOCDATE1.Visible = true;
            this.colDOCDATE1.VisibleIndex = 8;
            this.colDOCDATE1.Width = 90;
            // 
            // colRATE4
            // 
            this.colRATE4.Caption = "Transaction Rate";
            this.colRATE4.FieldName = "RATE";
            this.colRATE4.Name = "colRATE4";
            this.colRATE4.OptionsColumn.AllowEdit = false;
            this.colRATE4.Visible = true;
            this.colRATE4.VisibleIndex = 9;
            this.colRATE4.Width = 85;
            // 
            // colPRINTQTY1
            // 
            this.colPRINTQTY1.Caption = "Print Qty.";
            this.colPRINTQTY1.DisplayFormat.FormatString = "######";
            this.colPRINTQTY1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.colPRINTQTY1.FieldName = "PRINTQTY";
            this.colPRINTQTY1.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Right;
            this.colPRINTQTY1.Name = "colPRINTQTY1";
            this.colPRINTQTY1.Visible = true;
            this.colPRINTQTY1.VisibleIndex = 10;
            this.colPRINTQTY1.Width = 70;
            // 
            // colErrorString1
            // 
            this.colErrorString1.FieldName = "ErrorString";
            this.colErrorString1.Name = "colErrorString1";
            // 
            // colARTICLE1
            // 
            this.colARTICLE1.FieldName = "ARTICLE";
            this.colARTICLE1.Name = "colARTICLE1";
            // 
            // colARTICLECODE1
            // 
            this.colARTICLECODE1.FieldName = "ARTICLECODE";
            this.colARTICLECODE1.Name = "colARTICLECODE1";
            // 
            // colVENDOR1
            // 
            this.colVENDOR1.FieldName = "VENDOR";
            this.colVENDOR1.Name = "colVENDOR1";
            // 
            // colERRORSTRING2
            // 
            this.colERRORSTRING2.FieldName = "ERRORSTRING";
            this.colERRORSTRING2.Name = "colERRORSTRING2";
            // 
            // colCAT11
            // 
            this.colCAT11.FieldName = "CAT1";
            this.colCAT11.Name = "colCAT11";
            // 
            // colCAT21
            // 
            this.colCAT21.FieldName = "CAT2";
            this.colCAT21.Name = "colCAT21";
            // 
            // colCAT31
            // 
            this.colCAT31.FieldName = "CAT3";
            this.colCAT31.Name = "colCAT31";
            // 
            // colCAT41
            // 
            this.colCAT41.FieldName = "CAT4";
            this.colCAT41.Name = "colCAT41";
            // 
            // colQUANTITY1
            // 
            this.colQUANTITY1.FieldName = "QUANTITY";
            this.colQUANTITY1.Name = "colQUANTITY1";
            // 
            // colCAT51
            // 
            this.colCAT51.FieldName = "CAT5";
            this.colCAT51.Name = "colCAT51";
            // 
            // colCAT61
            // 
            this.colCAT61.FieldName = "CAT6";
            this.colCAT61.Name = "colCAT61";
            // 
            // colITEMSHORTNAME1
            // 
            this.colITEMSHORTNAME1.FieldName = "ITEMSHORTNAME";
            this.colITEMSHORTNAME1.Name = "colITEMSHORTNAME1";
            // 
            // colUOM1
            // 
            this.colUOM1.FieldName = "UOM";
            this.colUOM1.Name = "colUOM1";
            // 
            // colITEMCODE1
            // 
            this.colITEMCODE1.FieldName = "ITEMCODE";
            this.colITEMCODE1.Name = "colITEMCODE1";
            // 
            // colSALEFACTOR1
            // 
            this.colSALEFACTOR1.FieldName = "SALEFACTOR";
            this.colSALEFACTOR1.Name = "colSALEFACTOR1";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(410, 266);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(208, 13);
            this.labelControl4.TabIndex = 3;
            this.labelControl4.Text = "Change print quantity (for all items above):";
            // 
            // txtDocumentSearchedItemQty
            // 
            this.txtDocumentSearchedItemQty.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDocumentSearchedItemQty.Location = new System.Drawing.Point(624, 263);
            this.txtDocumentSearchedItemQty.Name = "txtDocumentSearchedItemQty";
            this.txtDocumentSearchedItemQty.Properties.Appearance.Options.UseTextOptions = true;
            this.txtDocumentSearchedItemQty.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtDocumentSearchedItemQty.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, " Apply", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)), serializableAppearanceObject4, "Press Ctrl+A to apply", null, null, true)});
            this.txtDocumentSearchedItemQty.Properties.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this.txtDocumentSearchedItemQty.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.txtDocumentSearchedItemQty.Properties.Mask.EditMask = "n0";
            this.txtDocumentSearchedItemQty.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txtDocumentSearchedItemQty.Properties.MaxLength = 4;
            this.txtDocumentSearchedItemQty.Size = new System.Drawing.Size(106, 20);
            this.txtDocumentSearchedItemQty.TabIndex = 3;
            this.txtDocumentSearchedItemQty.ToolTip = "Press Ctrl+A to apply";
            // 
            // btnSearchItemByDocument
            // 
            this.btnSearchItemByDocument.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearchItemByDocument.Appearance.Options.UseTextOptions = true;
            this.btnSearchItemByDocument.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.btnSearchItemByDocument.Location = new System.Drawing.Point(658, 75);
            this.btnSearchItemByDocument.LookAndFeel.UseWindowsXPTheme = true;
            this.btnSearchItemByDocument.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnSearchItemByDocument.Name = "btnSearchItemByDocument";
            this.btnSearchItemByDocument.Size = new System.Drawing.Size(80, 25);
            this.btnSearchItemByDocument.TabIndex = 4;
            this.btnSearchItemByDocument.Text = "&Search";
            // 
            // groupBox3
            // 
            this.groupBox3.Location = new System.Drawing.Point(100, 14);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(631, 5);
            this.groupBox3.TabIndex = 161;
            this.groupBox3.TabStop = false;
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl1.Location = new System.Drawing.Point(7, 10);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(87, 13);
            this.labelControl1.TabIndex = 160;
            this.labelControl1.Text = "Search Criteria:";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(280, 34);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(137, 13);
            this.labelControl5.TabIndex = 159;
            this.labelControl5.Text = "Document created between:";
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(7, 64);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(67, 13);
            this.labelControl8.TabIndex = 157;
            this.labelControl8.Text = "Document no:";
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(7, 37);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(77, 13);
            this.labelControl9.TabIndex = 155;
            this.labelControl9.Text = "Document type:";
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(529, 34);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(14, 13);
            this.labelControl10.TabIndex = 153;
            this.labelControl10.Text = "to:";
            // 
            // dtDocDateTo
            // 
            this.dtDocDateTo.EditValue = null;
            this.dtDocDateTo.Location = new System.Drawing.Point(551, 31);
            this.dtDocDateTo.Name = "dtDocDateTo";
            this.dtDocDateTo.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.dtDocDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtDocDateTo.Properties.NullValuePrompt = "No Selection";
            this.dtDocDateTo.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dtDocDateTo.Size = new System.Drawing.Size(99, 20);
            this.dtDocDateTo.TabIndex = 2;
            // 
            // dtDocDateFrom
            // 
            this.dtDocDateFrom.EditValue = null;
            this.dtDocDateFrom.Location = new System.Drawing.Point(423, 31);
            this.dtDocDateFrom.Name = "dtDocDateFrom";
            this.dtDocDateFrom.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.dtDocDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtDocDateFrom.Properties.NullValuePrompt = "No Selection";
            this.dtDocDateFrom.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dtDocDateFrom.Size = new System.Drawing.Size(100, 20);
            this.dtDocDateFrom.TabIndex = 1;
            // 
            // txtDocNumber
            // 
            this.txtDocNumber.EditValue = "";
            this.txtDocNumber.Location = new System.Drawing.Point(93, 61);
            this.txtDocNumber.Name = "txtDocNumber";
            this.txtDocNumber.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.txtDocNumber.Properties.NullText = "Select document type";
            this.txtDocNumber.Size = new System.Drawing.Size(166, 20);
            this.txtDocNumber.TabIndex = 3;
            // 
            // lookUpDocType
            // 
            this.lookUpDocType.Location = new System.Drawing.Point(93, 34);
            this.lookUpDocType.Name = "lookUpDocType";
            this.lookUpDocType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpDocType.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DocumentTypeDisplay", "Document Type")});
            this.lookUpDocType.Properties.NullText = "Select document type";
            this.lookUpDocType.Size = new System.Drawing.Size(166, 20);
            this.lookUpDocType.TabIndex = 0;
            // 
            // xtrabtnPrintBarcode
            // 
            this.xtrabtnPrintBarcode.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
            this.xtrabtnPrintBarcode.Appearance.Options.UseTextOptions = true;
            this.xtrabtnPrintBarcode.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.xtrabtnPrintBarcode.Location = new System.Drawing.Point(578, 455);
            this.xtrabtnPrintBarcode.LookAndFeel.UseWindowsXPTheme = true;
            this.xtrabtnPrintBarcode.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.xtrabtnPrintBarcode.Name = "xtrabtnPrintBarcode";
            this.xtrabtnPrintBarcode.Size = new System.Drawing.Size(84, 30);
            this.xtrabtnPrintBarcode.TabIndex = 1;
            this.xtrabtnPrintBarcode.Text = "&Print...";
            // 
            // colRATE1
            // 
            this.colRATE1.FieldName = "RATE";
            this.colRATE1.Name = "colRATE1";
            // 
            // xtraTabSearchByDocument
            // 
            this.xtraTabSearchByDocument.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabSearchByDocument.Location = new System.Drawing.Point(8, 8);
            this.xtraTabSearchByDocument.Name = "xtraTabSearchByDocument";
            this.xtraTabSearchByDocument.SelectedTabPage = this.xtraTabPageSearchByDocument;
            this.xtraTabSearchByDocument.Size = new System.Drawing.Size(749, 434);
            this.xtraTabSearchByDocument.TabIndex = 0;
            this.xtraTabSearchByDocument.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPageSearchByDocument,
            this.xtraTabPageItemSearch});
            // 
            // searchedItemBindingSource
            // 
            this.searchedItemBindingSource.DataMember = "SearchedItem";
            this.searchedItemBindingSource.DataSource = typeof(NPOS.Types.DataAccess.DataSets.BarcodePrintingData);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Appearance.Options.UseTextOptions = true;
            this.btnCancel.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.btnCancel.Location = new System.Drawing.Point(668, 455);
            this.btnCancel.LookAndFeel.UseWindowsXPTheme = true;
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(84, 30);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            // 
            // BarcodePrinting
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.xtrabtnPrintBarcode);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.xtraTabSearchByDocument);
            this.Name = "BarcodePrinting";
            this.Size = new System.Drawing.Size(761, 495);
            ((System.ComponentModel.ISupportInitialize)(this.bsSearchedItemsByDocument)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsItemDocument)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsSearchedItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsDocType)).EndInit();
            this.xtraTabPageItemSearch.ResumeLayout(false);
            this.xtraTabPageItemSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSearchedItemQty.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lnkRemoveSearchItem.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lnkRemoveAllSearchItem.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraSearchedItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.xtraTabPageSearchByDocument.ResumeLayout(false);
            this.xtraTabPageSearchByDocument.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lnkRemoveDocumentSearchItem.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lnkRemoveAllDocumentSearchItem.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraSearchedItemsByDocument)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocumentSearchedItemQty.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDocDateTo.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDocDateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDocDateFrom.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDocDateFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpDocType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabSearchByDocument)).EndInit();
            this.xtraTabSearchByDocument.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.searchedItemBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
