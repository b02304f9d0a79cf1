namespace IXLEDEX.BarcodePrinting.UI
{
    public class BarcodePrinting : VeldeBex.Windows.Forms.CompositeUI.XtraUserControlBase
    {
        #region "Components Initialization"

        private System.ComponentModel.IContainer components = null;

        public BarcodePrinting()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// clean up any resources being used
        /// </summary>
        /// <param name="disposing">True to disposable</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.bsSearchedItemsByDocument = new System.Windows.Forms.BindingSource();
            this.bsItemDocument = new System.Windows.Forms.BindingSource();
            this.bsSearchedItems = new System.Windows.Forms.BindingSource();
            this.bsDocType = new System.Windows.Forms.BindingSource();
            this.xtraTabPageItemSearch = new DevExpress.XtraTab.XtraTabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.btnRefreshProperties = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
            this.radGrpPopulatePriceFromProperties = new DevExpress.XtraEditors.RadioGroup();
            this.dtAsOnDateFromProperties = new DevExpress.XtraEditors.DateEdit();
            this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.xtraSearchedItems = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colBARCODE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colItem = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDIVISION = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSECTION = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDEPARTMENT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMRP = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemButtonEditMRP = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.colRSP = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemButtonEditRSP = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.colPrintQty = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEditPrintQty = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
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
            this.colMultiPriceActionInPOS = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.txtSearchedItemQty = new DevExpress.XtraEditors.ButtonEdit();
            this.lnkRemoveSearchItem = new DevExpress.XtraEditors.HyperLinkEdit();
            this.lnkRemoveAllSearchItem = new DevExpress.XtraEditors.HyperLinkEdit();
            this.btnScanItem = new DevExpress.XtraEditors.SimpleButton();
            this.btnSelectItem = new DevExpress.XtraEditors.SimpleButton();
            this.colRATE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.xtraTabPageSearchByDocument = new DevExpress.XtraTab.XtraTabPage();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.dtDocDateTo = new DevExpress.XtraEditors.DateEdit();
            this.dtDocDateFrom = new DevExpress.XtraEditors.DateEdit();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.txtDocNumber = new DevExpress.XtraEditors.ButtonEdit();
            this.lookUpDocType = new DevExpress.XtraEditors.LookUpEdit();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
            this.btnRefreshDoc = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.radGrpPopulatePriceFromDocument = new DevExpress.XtraEditors.RadioGroup();
            this.dtAsOnDateFromDocument = new DevExpress.XtraEditors.DateEdit();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.xtraSearchedItemsByDocument = new DevExpress.XtraGrid.GridControl();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colBARCODE1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colITEM1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDIVISION1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSECTION1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDEPARTMENT1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMRP1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemButtonEditMRP1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.colRSP1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemButtonEditRSP1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.colDOCNO1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDOCDATE1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemDateEditDocDt = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.colRATE4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPRINTQTY1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEditPRINTINGQTY = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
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
            this.colMultiPriceActionInPOS1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl18 = new DevExpress.XtraEditors.LabelControl();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lnkRemoveDocumentSearchItem = new DevExpress.XtraEditors.HyperLinkEdit();
            this.lnkRemoveAllDocumentSearchItem = new DevExpress.XtraEditors.HyperLinkEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.txtDocumentSearchedItemQty = new DevExpress.XtraEditors.ButtonEdit();
            this.btnSearchItemByDocument = new DevExpress.XtraEditors.SimpleButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.xtrabtnPrintBarcode = new DevExpress.XtraEditors.SimpleButton();
            this.colRATE1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.xtraTabSearchByDocument = new DevExpress.XtraTab.XtraTabControl();
            this.searchedItemBindingSource = new System.Windows.Forms.BindingSource();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.bsSearchedItemsByDocument)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsItemDocument)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsSearchedItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsDocType)).BeginInit();
            this.xtraTabPageItemSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radGrpPopulatePriceFromProperties.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtAsOnDateFromProperties.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtAsOnDateFromProperties.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraSearchedItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditMRP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditRSP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditPrintQty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSearchedItemQty.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lnkRemoveSearchItem.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lnkRemoveAllSearchItem.Properties)).BeginInit();
            this.xtraTabPageSearchByDocument.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtDocDateTo.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDocDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDocDateFrom.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDocDateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpDocType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGrpPopulatePriceFromDocument.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtAsOnDateFromDocument.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtAsOnDateFromDocument.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraSearchedItemsByDocument)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditMRP1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditRSP1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEditDocDt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEditDocDt.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditPRINTINGQTY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lnkRemoveDocumentSearchItem.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lnkRemoveAllDocumentSearchItem.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocumentSearchedItemQty.Properties)).BeginInit();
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
            this.xtraTabPageItemSearch.Controls.Add(this.btnRefreshProperties);
            this.xtraTabPageItemSearch.Controls.Add(this.labelControl16);
            this.xtraTabPageItemSearch.Controls.Add(this.radGrpPopulatePriceFromProperties);
            this.xtraTabPageItemSearch.Controls.Add(this.dtAsOnDateFromProperties);
            this.xtraTabPageItemSearch.Controls.Add(this.labelControl17);
            this.xtraTabPageItemSearch.Controls.Add(this.groupControl1);
            this.xtraTabPageItemSearch.Controls.Add(this.btnScanItem);
            this.xtraTabPageItemSearch.Controls.Add(this.btnSelectItem);
            this.xtraTabPageItemSearch.Name = "xtraTabPageItemSearch";
            this.xtraTabPageItemSearch.Size = new System.Drawing.Size(844, 521);
            this.xtraTabPageItemSearch.Text = "Search By Item Properties";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Location = new System.Drawing.Point(118, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(717, 9);
            this.groupBox1.TabIndex = 208;
            this.groupBox1.TabStop = false;
            // 
            // labelControl7
            // 
            this.labelControl7.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl7.Location = new System.Drawing.Point(6, 11);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(101, 13);
            this.labelControl7.TabIndex = 207;
            this.labelControl7.Text = "MRP/RSP Criteria:";
            // 
            // btnRefreshProperties
            // 
            this.btnRefreshProperties.Appearance.Options.UseTextOptions = true;
            this.btnRefreshProperties.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.btnRefreshProperties.Location = new System.Drawing.Point(611, 31);
            this.btnRefreshProperties.LookAndFeel.UseWindowsXPTheme = true;
            this.btnRefreshProperties.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnRefreshProperties.Name = "btnRefreshProperties";
            this.btnRefreshProperties.Size = new System.Drawing.Size(85, 25);
            this.btnRefreshProperties.TabIndex = 2;
            this.btnRefreshProperties.Text = "&Refresh Price";
            // 
            // labelControl16
            // 
            this.labelControl16.Location = new System.Drawing.Point(325, 37);
            this.labelControl16.Name = "labelControl16";
            this.labelControl16.Size = new System.Drawing.Size(84, 13);
            this.labelControl16.TabIndex = 197;
            this.labelControl16.Text = " Price as on date:";
            // 
            // radGrpPopulatePriceFromProperties
            // 
            this.radGrpPopulatePriceFromProperties.EditValue = 1;
            this.radGrpPopulatePriceFromProperties.Location = new System.Drawing.Point(136, 31);
            this.radGrpPopulatePriceFromProperties.Name = "radGrpPopulatePriceFromProperties";
            this.radGrpPopulatePriceFromProperties.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radGrpPopulatePriceFromProperties.Properties.Appearance.Options.UseBackColor = true;
            this.radGrpPopulatePriceFromProperties.Properties.Appearance.Options.UseTextOptions = true;
            this.radGrpPopulatePriceFromProperties.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.radGrpPopulatePriceFromProperties.Properties.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.None;
            this.radGrpPopulatePriceFromProperties.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.radGrpPopulatePriceFromProperties.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.radGrpPopulatePriceFromProperties.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Item Master"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "Multi Price")});
            this.radGrpPopulatePriceFromProperties.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.radGrpPopulatePriceFromProperties.Size = new System.Drawing.Size(181, 25);
            this.radGrpPopulatePriceFromProperties.TabIndex = 0;
            // 
            // dtAsOnDateFromProperties
            // 
            this.dtAsOnDateFromProperties.EditValue = null;
            this.dtAsOnDateFromProperties.Location = new System.Drawing.Point(415, 33);
            this.dtAsOnDateFromProperties.Name = "dtAsOnDateFromProperties";
            this.dtAsOnDateFromProperties.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.dtAsOnDateFromProperties.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtAsOnDateFromProperties.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.dtAsOnDateFromProperties.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.dtAsOnDateFromProperties.Properties.Mask.EditMask = "dd/MM/yyyy";
            this.dtAsOnDateFromProperties.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.dtAsOnDateFromProperties.Properties.NullValuePrompt = "No Selection";
            this.dtAsOnDateFromProperties.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dtAsOnDateFromProperties.Size = new System.Drawing.Size(190, 20);
            this.dtAsOnDateFromProperties.TabIndex = 1;
            // 
            // labelControl17
            // 
            this.labelControl17.Location = new System.Drawing.Point(34, 37);
            this.labelControl17.Name = "labelControl17";
            this.labelControl17.Size = new System.Drawing.Size(96, 13);
            this.labelControl17.TabIndex = 196;
            this.labelControl17.Text = "Populate MRP/ RSP:";
            // 
            // groupControl1
            // 
            this.groupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.Controls.Add(this.xtraSearchedItems);
            this.groupControl1.Controls.Add(this.panelControl1);
            this.groupControl1.Controls.Add(this.labelControl6);
            this.groupControl1.Controls.Add(this.txtSearchedItemQty);
            this.groupControl1.Controls.Add(this.lnkRemoveSearchItem);
            this.groupControl1.Controls.Add(this.lnkRemoveAllSearchItem);
            this.groupControl1.Location = new System.Drawing.Point(6, 103);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(833, 414);
            this.groupControl1.TabIndex = 5;
            this.groupControl1.Text = "Items";
            // 
            // xtraSearchedItems
            // 
            this.xtraSearchedItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraSearchedItems.DataSource = this.bsSearchedItems;
            this.xtraSearchedItems.Location = new System.Drawing.Point(2, 44);
            this.xtraSearchedItems.MainView = this.gridView1;
            this.xtraSearchedItems.Name = "xtraSearchedItems";
            this.xtraSearchedItems.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemButtonEditMRP,
            this.repositoryItemButtonEditRSP,
            this.repositoryItemSpinEditPrintQty});
            this.xtraSearchedItems.Size = new System.Drawing.Size(831, 338);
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
            this.colErrorString,
            this.colMultiPriceActionInPOS});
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
            this.colItem.Width = 157;
            // 
            // colDIVISION
            // 
            this.colDIVISION.Caption = "Division";
            this.colDIVISION.FieldName = "DIVISION";
            this.colDIVISION.Name = "colDIVISION";
            this.colDIVISION.OptionsColumn.AllowEdit = false;
            this.colDIVISION.Visible = true;
            this.colDIVISION.VisibleIndex = 2;
            this.colDIVISION.Width = 105;
            // 
            // colSECTION
            // 
            this.colSECTION.Caption = "Section";
            this.colSECTION.FieldName = "SECTION";
            this.colSECTION.Name = "colSECTION";
            this.colSECTION.OptionsColumn.AllowEdit = false;
            this.colSECTION.Visible = true;
            this.colSECTION.VisibleIndex = 3;
            this.colSECTION.Width = 93;
            // 
            // colDEPARTMENT
            // 
            this.colDEPARTMENT.Caption = "Department";
            this.colDEPARTMENT.FieldName = "DEPARTMENT";
            this.colDEPARTMENT.Name = "colDEPARTMENT";
            this.colDEPARTMENT.OptionsColumn.AllowEdit = false;
            this.colDEPARTMENT.Visible = true;
            this.colDEPARTMENT.VisibleIndex = 4;
            this.colDEPARTMENT.Width = 107;
            // 
            // colMRP
            // 
            this.colMRP.Caption = "MRP";
            this.colMRP.ColumnEdit = this.repositoryItemButtonEditMRP;
            this.colMRP.FieldName = "MRP";
            this.colMRP.Name = "colMRP";
            this.colMRP.Visible = true;
            this.colMRP.VisibleIndex = 5;
            this.colMRP.Width = 95;
            // 
            // repositoryItemButtonEditMRP
            // 
            this.repositoryItemButtonEditMRP.AutoHeight = false;
            this.repositoryItemButtonEditMRP.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEditMRP.Name = "repositoryItemButtonEditMRP";
            this.repositoryItemButtonEditMRP.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // colRSP
            // 
            this.colRSP.Caption = "RSP";
            this.colRSP.ColumnEdit = this.repositoryItemButtonEditRSP;
            this.colRSP.FieldName = "RSP";
            this.colRSP.Name = "colRSP";
            this.colRSP.Visible = true;
            this.colRSP.VisibleIndex = 6;
            this.colRSP.Width = 95;
            // 
            // repositoryItemButtonEditRSP
            // 
            this.repositoryItemButtonEditRSP.AutoHeight = false;
            this.repositoryItemButtonEditRSP.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEditRSP.Name = "repositoryItemButtonEditRSP";
            this.repositoryItemButtonEditRSP.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // colPrintQty
            // 
            this.colPrintQty.Caption = "Print Qty";
            this.colPrintQty.ColumnEdit = this.repositoryItemSpinEditPrintQty;
            this.colPrintQty.DisplayFormat.FormatString = "######";
            this.colPrintQty.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colPrintQty.FieldName = "PrintQty";
            this.colPrintQty.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Right;
            this.colPrintQty.Name = "colPrintQty";
            this.colPrintQty.Visible = true;
            this.colPrintQty.VisibleIndex = 7;
            this.colPrintQty.Width = 88;
            // 
            // repositoryItemSpinEditPrintQty
            // 
            this.repositoryItemSpinEditPrintQty.AutoHeight = false;
            this.repositoryItemSpinEditPrintQty.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEditPrintQty.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEditPrintQty.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEditPrintQty.Mask.EditMask = "n0";
            this.repositoryItemSpinEditPrintQty.MaxValue = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.repositoryItemSpinEditPrintQty.Name = "repositoryItemSpinEditPrintQty";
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
            // colMultiPriceActionInPOS
            // 
            this.colMultiPriceActionInPOS.FieldName = "MultiPriceActionInPOS";
            this.colMultiPriceActionInPOS.Name = "colMultiPriceActionInPOS";
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.labelControl13);
            this.panelControl1.Controls.Add(this.labelControl3);
            this.panelControl1.Controls.Add(this.labelControl2);
            this.panelControl1.Controls.Add(this.label1);
            this.panelControl1.Controls.Add(this.label2);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(2, 21);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(829, 23);
            this.panelControl1.TabIndex = 188;
            // 
            // labelControl13
            // 
            this.labelControl13.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl13.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl13.Location = new System.Drawing.Point(387, 5);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(44, 13);
            this.labelControl13.TabIndex = 199;
            this.labelControl13.Text = "Legends:";
            // 
            // labelControl3
            // 
            this.labelControl3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl3.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl3.Location = new System.Drawing.Point(669, 5);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(150, 13);
            this.labelControl3.TabIndex = 198;
            this.labelControl3.Text = "Multi Price mode = Show Popup";
            // 
            // labelControl2
            // 
            this.labelControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl2.Location = new System.Drawing.Point(465, 5);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(163, 13);
            this.labelControl2.TabIndex = 197;
            this.labelControl2.Text = "Multi Price mode = Take Last Price";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Purple;
            this.label1.Location = new System.Drawing.Point(437, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(22, 13);
            this.label1.TabIndex = 196;
            this.label1.Text = "     ";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.MediumBlue;
            this.label2.Location = new System.Drawing.Point(641, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(22, 13);
            this.label2.TabIndex = 195;
            this.label2.Text = "     ";
            // 
            // labelControl6
            // 
            this.labelControl6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl6.Location = new System.Drawing.Point(510, 392);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(208, 13);
            this.labelControl6.TabIndex = 186;
            this.labelControl6.Text = "Change print quantity (for all items above):";
            // 
            // txtSearchedItemQty
            // 
            this.txtSearchedItemQty.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSearchedItemQty.Location = new System.Drawing.Point(724, 388);
            this.txtSearchedItemQty.Name = "txtSearchedItemQty";
            this.txtSearchedItemQty.Properties.Appearance.Options.UseTextOptions = true;
            this.txtSearchedItemQty.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtSearchedItemQty.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Apply", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.TopLeft, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A), new DevExpress.Utils.SerializableAppearanceObject(), "", null, null, true)});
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
            this.lnkRemoveSearchItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lnkRemoveSearchItem.EditValue = "Remove Item";
            this.lnkRemoveSearchItem.Location = new System.Drawing.Point(3, 389);
            this.lnkRemoveSearchItem.Name = "lnkRemoveSearchItem";
            this.lnkRemoveSearchItem.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lnkRemoveSearchItem.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkRemoveSearchItem.Properties.Appearance.Options.UseBackColor = true;
            this.lnkRemoveSearchItem.Properties.Appearance.Options.UseFont = true;
            this.lnkRemoveSearchItem.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lnkRemoveSearchItem.Size = new System.Drawing.Size(71, 18);
            this.lnkRemoveSearchItem.TabIndex = 1;
            // 
            // lnkRemoveAllSearchItem
            // 
            this.lnkRemoveAllSearchItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lnkRemoveAllSearchItem.EditValue = "Clear All";
            this.lnkRemoveAllSearchItem.Location = new System.Drawing.Point(80, 389);
            this.lnkRemoveAllSearchItem.Name = "lnkRemoveAllSearchItem";
            this.lnkRemoveAllSearchItem.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lnkRemoveAllSearchItem.Properties.Appearance.Options.UseBackColor = true;
            this.lnkRemoveAllSearchItem.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lnkRemoveAllSearchItem.Size = new System.Drawing.Size(57, 18);
            this.lnkRemoveAllSearchItem.TabIndex = 2;
            // 
            // btnScanItem
            // 
            this.btnScanItem.Appearance.Options.UseTextOptions = true;
            this.btnScanItem.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.btnScanItem.Location = new System.Drawing.Point(6, 69);
            this.btnScanItem.LookAndFeel.UseWindowsXPTheme = true;
            this.btnScanItem.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnScanItem.Name = "btnScanItem";
            this.btnScanItem.Size = new System.Drawing.Size(85, 25);
            this.btnScanItem.TabIndex = 3;
            this.btnScanItem.Text = "Sca&n...";
            // 
            // btnSelectItem
            // 
            this.btnSelectItem.Appearance.Options.UseTextOptions = true;
            this.btnSelectItem.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.btnSelectItem.Location = new System.Drawing.Point(94, 69);
            this.btnSelectItem.LookAndFeel.UseWindowsXPTheme = true;
            this.btnSelectItem.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnSelectItem.Name = "btnSelectItem";
            this.btnSelectItem.Size = new System.Drawing.Size(82, 25);
            this.btnSelectItem.TabIndex = 4;
            this.btnSelectItem.Text = "S&elect Item...";
            // 
            // colRATE
            // 
            this.colRATE.FieldName = "RATE";
            this.colRATE.Name = "colRATE";
            // 
            // xtraTabPageSearchByDocument
            // 
            this.xtraTabPageSearchByDocument.Controls.Add(this.labelControl5);
            this.xtraTabPageSearchByDocument.Controls.Add(this.labelControl10);
            this.xtraTabPageSearchByDocument.Controls.Add(this.dtDocDateTo);
            this.xtraTabPageSearchByDocument.Controls.Add(this.dtDocDateFrom);
            this.xtraTabPageSearchByDocument.Controls.Add(this.labelControl8);
            this.xtraTabPageSearchByDocument.Controls.Add(this.labelControl9);
            this.xtraTabPageSearchByDocument.Controls.Add(this.txtDocNumber);
            this.xtraTabPageSearchByDocument.Controls.Add(this.lookUpDocType);
            this.xtraTabPageSearchByDocument.Controls.Add(this.groupBox2);
            this.xtraTabPageSearchByDocument.Controls.Add(this.labelControl19);
            this.xtraTabPageSearchByDocument.Controls.Add(this.btnRefreshDoc);
            this.xtraTabPageSearchByDocument.Controls.Add(this.labelControl11);
            this.xtraTabPageSearchByDocument.Controls.Add(this.radGrpPopulatePriceFromDocument);
            this.xtraTabPageSearchByDocument.Controls.Add(this.dtAsOnDateFromDocument);
            this.xtraTabPageSearchByDocument.Controls.Add(this.labelControl12);
            this.xtraTabPageSearchByDocument.Controls.Add(this.groupControl2);
            this.xtraTabPageSearchByDocument.Controls.Add(this.btnSearchItemByDocument);
            this.xtraTabPageSearchByDocument.Controls.Add(this.groupBox3);
            this.xtraTabPageSearchByDocument.Controls.Add(this.labelControl1);
            this.xtraTabPageSearchByDocument.Name = "xtraTabPageSearchByDocument";
            this.xtraTabPageSearchByDocument.Size = new System.Drawing.Size(844, 521);
            this.xtraTabPageSearchByDocument.Text = "Search By Document";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(7, 29);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(111, 13);
            this.labelControl5.TabIndex = 218;
            this.labelControl5.Text = "Doc. created between:";
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(357, 29);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(41, 13);
            this.labelControl10.TabIndex = 217;
            this.labelControl10.Text = "To date:";
            // 
            // dtDocDateTo
            // 
            this.dtDocDateTo.EditValue = null;
            this.dtDocDateTo.Location = new System.Drawing.Point(413, 25);
            this.dtDocDateTo.Name = "dtDocDateTo";
            this.dtDocDateTo.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.dtDocDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtDocDateTo.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.dtDocDateTo.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.dtDocDateTo.Properties.Mask.EditMask = "dd/MM/yyyy";
            this.dtDocDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.dtDocDateTo.Properties.NullValuePrompt = "No Selection";
            this.dtDocDateTo.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dtDocDateTo.Size = new System.Drawing.Size(190, 20);
            this.dtDocDateTo.TabIndex = 216;
            // 
            // dtDocDateFrom
            // 
            this.dtDocDateFrom.EditValue = null;
            this.dtDocDateFrom.Location = new System.Drawing.Point(124, 25);
            this.dtDocDateFrom.Name = "dtDocDateFrom";
            this.dtDocDateFrom.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.dtDocDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtDocDateFrom.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.dtDocDateFrom.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.dtDocDateFrom.Properties.Mask.EditMask = "dd/MM/yyyy";
            this.dtDocDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.dtDocDateFrom.Properties.NullValuePrompt = "No Selection";
            this.dtDocDateFrom.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dtDocDateFrom.Size = new System.Drawing.Size(190, 20);
            this.dtDocDateFrom.TabIndex = 215;
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(331, 56);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(67, 13);
            this.labelControl8.TabIndex = 214;
            this.labelControl8.Text = "Document no:";
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(7, 56);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(77, 13);
            this.labelControl9.TabIndex = 213;
            this.labelControl9.Text = "Document type:";
            // 
            // txtDocNumber
            // 
            this.txtDocNumber.EditValue = "";
            this.txtDocNumber.Location = new System.Drawing.Point(413, 52);
            this.txtDocNumber.Name = "txtDocNumber";
            this.txtDocNumber.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.txtDocNumber.Properties.NullText = "Select document type";
            this.txtDocNumber.Size = new System.Drawing.Size(285, 20);
            this.txtDocNumber.TabIndex = 212;
            // 
            // lookUpDocType
            // 
            this.lookUpDocType.Location = new System.Drawing.Point(124, 52);
            this.lookUpDocType.Name = "lookUpDocType";
            this.lookUpDocType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpDocType.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DocumentTypeDisplay", "Document Type")});
            this.lookUpDocType.Properties.NullText = "Select document type";
            this.lookUpDocType.Size = new System.Drawing.Size(190, 20);
            this.lookUpDocType.TabIndex = 211;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Location = new System.Drawing.Point(119, 84);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(717, 9);
            this.groupBox2.TabIndex = 206;
            this.groupBox2.TabStop = false;
            // 
            // labelControl19
            // 
            this.labelControl19.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl19.Location = new System.Drawing.Point(7, 82);
            this.labelControl19.Name = "labelControl19";
            this.labelControl19.Size = new System.Drawing.Size(101, 13);
            this.labelControl19.TabIndex = 205;
            this.labelControl19.Text = "MRP/RSP Criteria:";
            // 
            // btnRefreshDoc
            // 
            this.btnRefreshDoc.Appearance.Options.UseTextOptions = true;
            this.btnRefreshDoc.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.btnRefreshDoc.Location = new System.Drawing.Point(611, 96);
            this.btnRefreshDoc.LookAndFeel.UseWindowsXPTheme = true;
            this.btnRefreshDoc.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnRefreshDoc.Name = "btnRefreshDoc";
            this.btnRefreshDoc.Size = new System.Drawing.Size(89, 25);
            this.btnRefreshDoc.TabIndex = 6;
            this.btnRefreshDoc.Text = "Refres&h Price";
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(333, 102);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(81, 13);
            this.labelControl11.TabIndex = 201;
            this.labelControl11.Text = "Price as on date:";
            // 
            // radGrpPopulatePriceFromDocument
            // 
            this.radGrpPopulatePriceFromDocument.EditValue = 1;
            this.radGrpPopulatePriceFromDocument.Location = new System.Drawing.Point(135, 96);
            this.radGrpPopulatePriceFromDocument.Name = "radGrpPopulatePriceFromDocument";
            this.radGrpPopulatePriceFromDocument.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radGrpPopulatePriceFromDocument.Properties.Appearance.Options.UseBackColor = true;
            this.radGrpPopulatePriceFromDocument.Properties.Appearance.Options.UseTextOptions = true;
            this.radGrpPopulatePriceFromDocument.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.radGrpPopulatePriceFromDocument.Properties.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.None;
            this.radGrpPopulatePriceFromDocument.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.radGrpPopulatePriceFromDocument.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.radGrpPopulatePriceFromDocument.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Item Master"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "Multi Price")});
            this.radGrpPopulatePriceFromDocument.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.radGrpPopulatePriceFromDocument.Size = new System.Drawing.Size(190, 25);
            this.radGrpPopulatePriceFromDocument.TabIndex = 4;
            // 
            // dtAsOnDateFromDocument
            // 
            this.dtAsOnDateFromDocument.EditValue = null;
            this.dtAsOnDateFromDocument.Location = new System.Drawing.Point(415, 98);
            this.dtAsOnDateFromDocument.Name = "dtAsOnDateFromDocument";
            this.dtAsOnDateFromDocument.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.dtAsOnDateFromDocument.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtAsOnDateFromDocument.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.dtAsOnDateFromDocument.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.dtAsOnDateFromDocument.Properties.Mask.EditMask = "dd/MM/yyyy";
            this.dtAsOnDateFromDocument.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.dtAsOnDateFromDocument.Properties.NullValuePrompt = "No Selection";
            this.dtAsOnDateFromDocument.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dtAsOnDateFromDocument.Size = new System.Drawing.Size(190, 20);
            this.dtAsOnDateFromDocument.TabIndex = 5;
            // 
            // labelControl12
            // 
            this.labelControl12.Location = new System.Drawing.Point(18, 102);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(96, 13);
            this.labelControl12.TabIndex = 200;
            this.labelControl12.Text = "Populate MRP/ RSP:";
            // 
            // groupControl2
            // 
            this.groupControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl2.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupControl2.AppearanceCaption.Options.UseFont = true;
            this.groupControl2.Controls.Add(this.xtraSearchedItemsByDocument);
            this.groupControl2.Controls.Add(this.panelControl2);
            this.groupControl2.Controls.Add(this.lnkRemoveDocumentSearchItem);
            this.groupControl2.Controls.Add(this.lnkRemoveAllDocumentSearchItem);
            this.groupControl2.Controls.Add(this.labelControl4);
            this.groupControl2.Controls.Add(this.txtDocumentSearchedItemQty);
            this.groupControl2.Location = new System.Drawing.Point(3, 160);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(838, 358);
            this.groupControl2.TabIndex = 8;
            this.groupControl2.Text = "Items";
            // 
            // xtraSearchedItemsByDocument
            // 
            this.xtraSearchedItemsByDocument.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraSearchedItemsByDocument.DataSource = this.bsSearchedItemsByDocument;
            this.xtraSearchedItemsByDocument.Location = new System.Drawing.Point(2, 44);
            this.xtraSearchedItemsByDocument.MainView = this.gridView2;
            this.xtraSearchedItemsByDocument.Name = "xtraSearchedItemsByDocument";
            this.xtraSearchedItemsByDocument.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemSpinEditPRINTINGQTY,
            this.repositoryItemButtonEditMRP1,
            this.repositoryItemButtonEditRSP1,
            this.repositoryItemDateEditDocDt});
            this.xtraSearchedItemsByDocument.Size = new System.Drawing.Size(836, 285);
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
            this.colSALEFACTOR1,
            this.colMultiPriceActionInPOS1});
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
            this.colMRP1.ColumnEdit = this.repositoryItemButtonEditMRP1;
            this.colMRP1.FieldName = "MRP";
            this.colMRP1.Name = "colMRP1";
            this.colMRP1.Visible = true;
            this.colMRP1.VisibleIndex = 5;
            // 
            // repositoryItemButtonEditMRP1
            // 
            this.repositoryItemButtonEditMRP1.AutoHeight = false;
            this.repositoryItemButtonEditMRP1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEditMRP1.Name = "repositoryItemButtonEditMRP1";
            this.repositoryItemButtonEditMRP1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // colRSP1
            // 
            this.colRSP1.Caption = "RSP";
            this.colRSP1.ColumnEdit = this.repositoryItemButtonEditRSP1;
            this.colRSP1.FieldName = "RSP";
            this.colRSP1.Name = "colRSP1";
            this.colRSP1.Visible = true;
            this.colRSP1.VisibleIndex = 6;
            this.colRSP1.Width = 69;
            // 
            // repositoryItemButtonEditRSP1
            // 
            this.repositoryItemButtonEditRSP1.AutoHeight = false;
            this.repositoryItemButtonEditRSP1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEditRSP1.Name = "repositoryItemButtonEditRSP1";
            this.repositoryItemButtonEditRSP1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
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
            this.colDOCDATE1.ColumnEdit = this.repositoryItemDateEditDocDt;
            this.colDOCDATE1.FieldName = "DOCDATE";
            this.colDOCDATE1.Name = "colDOCDATE1";
            this.colDOCDATE1.OptionsColumn.AllowEdit = false;
            this.colDOCDATE1.Visible = true;
            this.colDOCDATE1.VisibleIndex = 8;
            this.colDOCDATE1.Width = 90;
            // 
            // repositoryItemDateEditDocDt
            // 
            this.repositoryItemDateEditDocDt.AutoHeight = false;
            this.repositoryItemDateEditDocDt.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemDateEditDocDt.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.repositoryItemDateEditDocDt.EditFormat.FormatString = "dd/MM/yyyy";
            this.repositoryItemDateEditDocDt.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.repositoryItemDateEditDocDt.Mask.EditMask = "dd/MM/yyyy";
            this.repositoryItemDateEditDocDt.Name = "repositoryItemDateEditDocDt";
            this.repositoryItemDateEditDocDt.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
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
            this.colPRINTQTY1.ColumnEdit = this.repositoryItemSpinEditPRINTINGQTY;
            this.colPRINTQTY1.DisplayFormat.FormatString = "######";
            this.colPRINTQTY1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.colPRINTQTY1.FieldName = "PRINTQTY";
            this.colPRINTQTY1.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Right;
            this.colPRINTQTY1.Name = "colPRINTQTY1";
            this.colPRINTQTY1.Visible = true;
            this.colPRINTQTY1.VisibleIndex = 10;
            this.colPRINTQTY1.Width = 70;
            // 
            // repositoryItemSpinEditPRINTINGQTY
            // 
            this.repositoryItemSpinEditPRINTINGQTY.AutoHeight = false;
            this.repositoryItemSpinEditPRINTINGQTY.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEditPRINTINGQTY.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEditPRINTINGQTY.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEditPRINTINGQTY.Mask.EditMask = "n0";
            this.repositoryItemSpinEditPRINTINGQTY.MaxValue = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.repositoryItemSpinEditPRINTINGQTY.Name = "repositoryItemSpinEditPRINTINGQTY";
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
            // colMultiPriceActionInPOS1
            // 
            this.colMultiPriceActionInPOS1.FieldName = "MultiPriceActionInPOS";
            this.colMultiPriceActionInPOS1.Name = "colMultiPriceActionInPOS1";
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.labelControl14);
            this.panelControl2.Controls.Add(this.labelControl15);
            this.panelControl2.Controls.Add(this.labelControl18);
            this.panelControl2.Controls.Add(this.label3);
            this.panelControl2.Controls.Add(this.label4);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl2.Location = new System.Drawing.Point(2, 21);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(834, 23);
            this.panelControl2.TabIndex = 189;
            // 
            // labelControl14
            // 
            this.labelControl14.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl14.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl14.Location = new System.Drawing.Point(392, 5);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(44, 13);
            this.labelControl14.TabIndex = 199;
            this.labelControl14.Text = "Legends:";
            // 
            // labelControl15
            // 
            this.labelControl15.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl15.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl15.Location = new System.Drawing.Point(674, 5);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(150, 13);
            this.labelControl15.TabIndex = 198;
            this.labelControl15.Text = "Multi Price mode = Show Popup";
            // 
            // labelControl18
            // 
            this.labelControl18.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl18.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl18.Location = new System.Drawing.Point(470, 5);
            this.labelControl18.Name = "labelControl18";
            this.labelControl18.Size = new System.Drawing.Size(163, 13);
            this.labelControl18.TabIndex = 197;
            this.labelControl18.Text = "Multi Price mode = Take Last Price";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Purple;
            this.label3.Location = new System.Drawing.Point(442, 5);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(22, 13);
            this.label3.TabIndex = 196;
            this.label3.Text = "     ";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.MediumBlue;
            this.label4.Location = new System.Drawing.Point(646, 5);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(22, 13);
            this.label4.TabIndex = 195;
            this.label4.Text = "     ";
            // 
            // lnkRemoveDocumentSearchItem
            // 
            this.lnkRemoveDocumentSearchItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lnkRemoveDocumentSearchItem.EditValue = "Remove Item";
            this.lnkRemoveDocumentSearchItem.Location = new System.Drawing.Point(2, 335);
            this.lnkRemoveDocumentSearchItem.Name = "lnkRemoveDocumentSearchItem";
            this.lnkRemoveDocumentSearchItem.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lnkRemoveDocumentSearchItem.Properties.Appearance.Options.UseBackColor = true;
            this.lnkRemoveDocumentSearchItem.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lnkRemoveDocumentSearchItem.Size = new System.Drawing.Size(71, 18);
            this.lnkRemoveDocumentSearchItem.TabIndex = 1;
            // 
            // lnkRemoveAllDocumentSearchItem
            // 
            this.lnkRemoveAllDocumentSearchItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lnkRemoveAllDocumentSearchItem.EditValue = "Clear All";
            this.lnkRemoveAllDocumentSearchItem.Location = new System.Drawing.Point(79, 335);
            this.lnkRemoveAllDocumentSearchItem.Name = "lnkRemoveAllDocumentSearchItem";
            this.lnkRemoveAllDocumentSearchItem.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lnkRemoveAllDocumentSearchItem.Properties.Appearance.Options.UseBackColor = true;
            this.lnkRemoveAllDocumentSearchItem.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lnkRemoveAllDocumentSearchItem.Size = new System.Drawing.Size(57, 18);
            this.lnkRemoveAllDocumentSearchItem.TabIndex = 2;
            // 
            // labelControl4
            // 
            this.labelControl4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl4.Location = new System.Drawing.Point(513, 339);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(208, 13);
            this.labelControl4.TabIndex = 3;
            this.labelControl4.Text = "Change print quantity (for all items above):";
            // 
            // txtDocumentSearchedItemQty
            // 
            this.txtDocumentSearchedItemQty.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDocumentSearchedItemQty.Location = new System.Drawing.Point(727, 336);
            this.txtDocumentSearchedItemQty.Name = "txtDocumentSearchedItemQty";
            this.txtDocumentSearchedItemQty.Properties.Appearance.Options.UseTextOptions = true;
            this.txtDocumentSearchedItemQty.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtDocumentSearchedItemQty.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, " Apply", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.TopLeft, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A), new DevExpress.Utils.SerializableAppearanceObject(), "Press Ctrl+A to apply", null, null, true)});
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
            this.btnSearchItemByDocument.Appearance.Options.UseTextOptions = true;
            this.btnSearchItemByDocument.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.btnSearchItemByDocument.Location = new System.Drawing.Point(7, 128);
            this.btnSearchItemByDocument.LookAndFeel.UseWindowsXPTheme = true;
            this.btnSearchItemByDocument.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnSearchItemByDocument.Name = "btnSearchItemByDocument";
            this.btnSearchItemByDocument.Size = new System.Drawing.Size(89, 25);
            this.btnSearchItemByDocument.TabIndex = 7;
            this.btnSearchItemByDocument.Text = "P&opulate";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Location = new System.Drawing.Point(119, 14);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(717, 5);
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
            // xtrabtnPrintBarcode
            // 
            this.xtrabtnPrintBarcode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.xtrabtnPrintBarcode.Appearance.Options.UseTextOptions = true;
            this.xtrabtnPrintBarcode.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.xtrabtnPrintBarcode.Location = new System.Drawing.Point(679, 558);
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
            this.xtraTabSearchByDocument.Size = new System.Drawing.Size(850, 549);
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
            this.btnCancel.Location = new System.Drawing.Point(769, 558);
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
            this.Size = new System.Drawing.Size(862, 593);
            ((System.ComponentModel.ISupportInitialize)(this.bsSearchedItemsByDocument)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsItemDocument)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsSearchedItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsDocType)).EndInit();
            this.xtraTabPageItemSearch.ResumeLayout(false);
            this.xtraTabPageItemSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radGrpPopulatePriceFromProperties.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtAsOnDateFromProperties.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtAsOnDateFromProperties.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraSearchedItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditMRP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditRSP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditPrintQty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSearchedItemQty.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lnkRemoveSearchItem.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lnkRemoveAllSearchItem.Properties)).EndInit();
            this.xtraTabPageSearchByDocument.ResumeLayout(false);
            this.xtraTabPageSearchByDocument.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtDocDateTo.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDocDateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDocDateFrom.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDocDateFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpDocType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGrpPopulatePriceFromDocument.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtAsOnDateFromDocument.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtAsOnDateFromDocument.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraSearchedItemsByDocument)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditMRP1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditRSP1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEditDocDt.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEditDocDt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditPRINTINGQTY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lnkRemoveDocumentSearchItem.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lnkRemoveAllDocumentSearchItem.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocumentSearchedItemQty.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabSearchByDocument)).EndInit();
            this.xtraTabSearchByDocument.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.searchedItemBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region "Declarations"

        internal System.Windows.Forms.BindingSource bsSearchedItemsByDocument;
        internal System.Windows.Forms.BindingSource bsDocType;
        internal System.Windows.Forms.BindingSource bsSearchedItems;
        internal DevExpress.XtraTab.XtraTabPage xtraTabPageItemSearch;
        internal DevExpress.XtraEditors.GroupControl groupControl1;
        internal DevExpress.XtraGrid.GridControl xtraSearchedItems;
        internal DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        internal DevExpress.XtraEditors.SimpleButton btnScanItem;
        internal DevExpress.XtraEditors.SimpleButton btnSelectItem;
        internal DevExpress.XtraTab.XtraTabPage xtraTabPageSearchByDocument;
        internal DevExpress.XtraEditors.LabelControl labelControl4;
        internal DevExpress.XtraGrid.GridControl xtraSearchedItemsByDocument;
        internal DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        internal DevExpress.XtraEditors.SimpleButton btnSearchItemByDocument;
        internal DevExpress.XtraTab.XtraTabControl xtraTabSearchByDocument;
        internal DevExpress.XtraEditors.GroupControl groupControl2;
        internal DevExpress.XtraEditors.SimpleButton xtrabtnPrintBarcode;
        internal System.Windows.Forms.GroupBox groupBox3;
        internal DevExpress.XtraEditors.LabelControl labelControl1;
        internal DevExpress.XtraEditors.SimpleButton btnCancel;
        internal DevExpress.XtraEditors.HyperLinkEdit lnkRemoveDocumentSearchItem;
        internal DevExpress.XtraEditors.HyperLinkEdit lnkRemoveAllDocumentSearchItem;
        internal DevExpress.XtraEditors.HyperLinkEdit lnkRemoveSearchItem;
        internal DevExpress.XtraEditors.HyperLinkEdit lnkRemoveAllSearchItem;
        internal DevExpress.XtraEditors.LabelControl labelControl6;
        internal DevExpress.XtraEditors.ButtonEdit txtDocumentSearchedItemQty;
        internal DevExpress.XtraEditors.ButtonEdit txtSearchedItemQty;
        internal DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEditMRP;
        internal DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEditRSP;
        internal DevExpress.XtraGrid.Columns.GridColumn colMRP;
        internal DevExpress.XtraGrid.Columns.GridColumn colRSP;
        internal DevExpress.XtraGrid.Columns.GridColumn colPrintQty;
        internal DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEditPrintQty;
        internal DevExpress.XtraGrid.Columns.GridColumn colPRINTQTY1;
        internal DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEditPRINTINGQTY;
        internal DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEditMRP1;
        internal DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEditRSP1;
        internal DevExpress.XtraEditors.DateEdit dtAsOnDateFromProperties;
        internal DevExpress.XtraEditors.LabelControl labelControl16;
        internal DevExpress.XtraEditors.LabelControl labelControl17;
        internal DevExpress.XtraEditors.RadioGroup radGrpPopulatePriceFromProperties;
        internal DevExpress.XtraEditors.LabelControl labelControl12;
        internal DevExpress.XtraEditors.SimpleButton btnRefreshProperties;
        internal DevExpress.XtraEditors.SimpleButton btnRefreshDoc;
        internal System.Windows.Forms.GroupBox groupBox1;
        internal DevExpress.XtraEditors.LabelControl labelControl7;
        internal System.Windows.Forms.GroupBox groupBox2;
        internal DevExpress.XtraEditors.LabelControl labelControl19;
        internal DevExpress.XtraEditors.LabelControl labelControl11;
        internal DevExpress.XtraEditors.RadioGroup radGrpPopulatePriceFromDocument;
        internal DevExpress.XtraEditors.DateEdit dtAsOnDateFromDocument;
        internal DevExpress.XtraEditors.PanelControl panelControl1;
        internal DevExpress.XtraEditors.LabelControl labelControl13;
        internal DevExpress.XtraEditors.LabelControl labelControl3;
        internal DevExpress.XtraEditors.LabelControl labelControl2;
        internal System.Windows.Forms.Label label1;
        internal System.Windows.Forms.Label label2;
        internal DevExpress.XtraEditors.PanelControl panelControl2;
        internal DevExpress.XtraEditors.LabelControl labelControl14;
        internal DevExpress.XtraEditors.LabelControl labelControl15;
        internal DevExpress.XtraEditors.LabelControl labelControl18;
        internal System.Windows.Forms.Label label3;
        internal System.Windows.Forms.Label label4;
        internal System.Windows.Forms.BindingSource bsItemDocument;
        internal DevExpress.XtraGrid.Columns.GridColumn colBARCODE;
        internal DevExpress.XtraGrid.Columns.GridColumn colItem;
        internal DevExpress.XtraGrid.Columns.GridColumn colDIVISION;
        internal DevExpress.XtraGrid.Columns.GridColumn colSECTION;
        internal DevExpress.XtraGrid.Columns.GridColumn colDEPARTMENT;
        internal DevExpress.XtraGrid.Columns.GridColumn colARTICLECODE;
        internal DevExpress.XtraGrid.Columns.GridColumn colVENDOR;
        internal DevExpress.XtraGrid.Columns.GridColumn colARTICLE;
        internal DevExpress.XtraGrid.Columns.GridColumn colDOCNO;
        internal DevExpress.XtraGrid.Columns.GridColumn colDOCDATE;
        internal DevExpress.XtraGrid.Columns.GridColumn colCAT1;
        internal DevExpress.XtraGrid.Columns.GridColumn colCAT2;
        internal DevExpress.XtraGrid.Columns.GridColumn colCAT3;
        internal DevExpress.XtraGrid.Columns.GridColumn colCAT4;
        internal DevExpress.XtraGrid.Columns.GridColumn colCAT5;
        internal DevExpress.XtraGrid.Columns.GridColumn colCAT6;
        internal DevExpress.XtraGrid.Columns.GridColumn colITEMSHORTNAME;
        internal DevExpress.XtraGrid.Columns.GridColumn colUOM;
        internal DevExpress.XtraGrid.Columns.GridColumn colITEMCODE;
        internal DevExpress.XtraGrid.Columns.GridColumn colSALEFACTOR;
        internal DevExpress.XtraGrid.Columns.GridColumn colQuantity;
        internal DevExpress.XtraGrid.Columns.GridColumn colErrorString;
        internal DevExpress.XtraGrid.Columns.GridColumn colRATE;
        internal DevExpress.XtraGrid.Columns.GridColumn colBARCODE1;
        internal DevExpress.XtraGrid.Columns.GridColumn colITEM1;
        internal DevExpress.XtraGrid.Columns.GridColumn colDIVISION1;
        internal DevExpress.XtraGrid.Columns.GridColumn colSECTION1;
        internal DevExpress.XtraGrid.Columns.GridColumn colDEPARTMENT1;
        internal DevExpress.XtraGrid.Columns.GridColumn colMRP1;
        internal DevExpress.XtraGrid.Columns.GridColumn colRSP1;
        internal DevExpress.XtraGrid.Columns.GridColumn colDOCNO1;
        internal DevExpress.XtraGrid.Columns.GridColumn colDOCDATE1;
        internal DevExpress.XtraGrid.Columns.GridColumn colErrorString1;
        internal DevExpress.XtraGrid.Columns.GridColumn colARTICLE1;
        internal DevExpress.XtraGrid.Columns.GridColumn colARTICLECODE1;
        internal DevExpress.XtraGrid.Columns.GridColumn colVENDOR1;
        internal DevExpress.XtraGrid.Columns.GridColumn colERRORSTRING2;
        internal DevExpress.XtraGrid.Columns.GridColumn colCAT11;
        internal DevExpress.XtraGrid.Columns.GridColumn colCAT21;
        internal DevExpress.XtraGrid.Columns.GridColumn colCAT31;
        internal DevExpress.XtraGrid.Columns.GridColumn colCAT41;
        internal DevExpress.XtraGrid.Columns.GridColumn colQUANTITY1;
        internal DevExpress.XtraGrid.Columns.GridColumn colCAT51;
        internal DevExpress.XtraGrid.Columns.GridColumn colCAT61;
        internal DevExpress.XtraGrid.Columns.GridColumn colITEMSHORTNAME1;
        internal DevExpress.XtraGrid.Columns.GridColumn colUOM1;
        internal DevExpress.XtraGrid.Columns.GridColumn colITEMCODE1;
        internal DevExpress.XtraGrid.Columns.GridColumn colSALEFACTOR1;
        internal DevExpress.XtraGrid.Columns.GridColumn colRATE1;
        internal System.Windows.Forms.BindingSource searchedItemBindingSource;
        internal DevExpress.XtraGrid.Columns.GridColumn colERRORSTRING3;
        internal DevExpress.XtraGrid.Columns.GridColumn colPRINTQTY2;
        internal DevExpress.XtraGrid.Columns.GridColumn colQUANTITY2;
        internal DevExpress.XtraGrid.Columns.GridColumn colITEM2;
        internal DevExpress.XtraGrid.Columns.GridColumn colRATE2;
        internal DevExpress.XtraGrid.Columns.GridColumn colRATE4;
        internal DevExpress.XtraGrid.Columns.GridColumn colMultiPriceActionInPOS;
        internal DevExpress.XtraGrid.Columns.GridColumn colMultiPriceActionInPOS1;
        internal DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEditDocDt;
        internal DevExpress.XtraEditors.LabelControl labelControl5;
        internal DevExpress.XtraEditors.LabelControl labelControl10;
        internal DevExpress.XtraEditors.DateEdit dtDocDateTo;
        internal DevExpress.XtraEditors.DateEdit dtDocDateFrom;
        internal DevExpress.XtraEditors.LabelControl labelControl8;
        internal DevExpress.XtraEditors.LabelControl labelControl9;
        internal DevExpress.XtraEditors.ButtonEdit txtDocNumber;
        internal DevExpress.XtraEditors.LookUpEdit lookUpDocType;

        #endregion
    }
}
