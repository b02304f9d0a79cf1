 namespace NPOSMain.Views
{
    partial class NPOSBackOffice
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NPOSBackOffice));
            this.cmdMyStore = new C1.Win.C1Command.C1Command();
            this.cmdGRAdvice = new C1.Win.C1Command.C1Command();
            this.panelTop = new System.Windows.Forms.Panel();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.HOControlToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.myStoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.itemMasterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modeOfPaymentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vATToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chargeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.discountToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.promotionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.documentNumberingSchementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reasonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.itemPriceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sMSNotificationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.StoreControlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.customerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.salesPersonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stockPointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.currencyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.barcodePrintingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.giftVoucherRevertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.POSControlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pOSSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.billModificationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pOSSessionManagerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.payInOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.paymentDropToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TransactionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.goodReceiveAdviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.goodsReceiveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TransferOrderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.goodsReturnPacketToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.goodsReturnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settlementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stockPointTransferToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.physicalStockAuditToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdStockAuditPlan = new System.Windows.Forms.ToolStripMenuItem();
            this.auditJournalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cycleCountToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.giftVoucherIssueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.depositRefundToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pettyCashToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.purchaseToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.purchaseReturnToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.pOSOrderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saleTreeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dailySummeryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.drawerSummeryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saleStockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.goodReceiveAdviceRegisterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settlementSummeryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.storePerformanceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.billRegisterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.barcodeHistoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.customerOutStandingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.taxSummaryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eMRToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.emrTransactionHistoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.c1MenuCommands = new C1.Win.C1Command.C1CommandHolder();
            this.cmdMenuHOControl = new C1.Win.C1Command.C1CommandMenu();
            this.c1CommandLink13 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink24 = new C1.Win.C1Command.C1CommandLink();
            this.cmdItems = new C1.Win.C1Command.C1Command();
            this.c1CommandLink25 = new C1.Win.C1Command.C1CommandLink();
            this.cmdMOP = new C1.Win.C1Command.C1Command();
            this.c1CommandLink26 = new C1.Win.C1Command.C1CommandLink();
            this.cmdVAT = new C1.Win.C1Command.C1Command();
            this.c1CommandLink27 = new C1.Win.C1Command.C1CommandLink();
            this.cmdCharge = new C1.Win.C1Command.C1Command();
            this.c1CommandLink28 = new C1.Win.C1Command.C1CommandLink();
            this.cmdDiscount = new C1.Win.C1Command.C1Command();
            this.c1CommandLink29 = new C1.Win.C1Command.C1CommandLink();
            this.cmdPromotions = new C1.Win.C1Command.C1Command();
            this.c1CommandLink30 = new C1.Win.C1Command.C1CommandLink();
            this.cmdDocumentNumbering = new C1.Win.C1Command.C1Command();
            this.c1CommandLink9 = new C1.Win.C1Command.C1CommandLink();
            this.cmdReason = new C1.Win.C1Command.C1Command();
            this.cmdMenuStoreControl = new C1.Win.C1Command.C1CommandMenu();
            this.c1CommandLink8 = new C1.Win.C1Command.C1CommandLink();
            this.cmdCustomer = new C1.Win.C1Command.C1Command();
            this.c1CommandLink31 = new C1.Win.C1Command.C1CommandLink();
            this.cmdSalesPerson = new C1.Win.C1Command.C1Command();
            this.c1CommandLink33 = new C1.Win.C1Command.C1CommandLink();
            this.cmdStockPoint = new C1.Win.C1Command.C1Command();
            this.c1CommandLink36 = new C1.Win.C1Command.C1CommandLink();
            this.cmdCurrency = new C1.Win.C1Command.C1Command();
            this.cmdMenuPOSControl = new C1.Win.C1Command.C1CommandMenu();
            this.c1CommandLink17 = new C1.Win.C1Command.C1CommandLink();
            this.cmdPOSSetting = new C1.Win.C1Command.C1Command();
            this.c1CommandLink4 = new C1.Win.C1Command.C1CommandLink();
            this.c1Command1 = new C1.Win.C1Command.C1Command();
            this.cmdMenuTransactions = new C1.Win.C1Command.C1CommandMenu();
            this.cmdlnkGRAdvice = new C1.Win.C1Command.C1CommandLink();
            this.cmdlnkGoodsReceive = new C1.Win.C1Command.C1CommandLink();
            this.cmdGoodsReceive = new C1.Win.C1Command.C1Command();
            this.cmdlnkGoodsReturn = new C1.Win.C1Command.C1CommandLink();
            this.cmdReturnGoods = new C1.Win.C1Command.C1Command();
            this.cmdlnkSettlement = new C1.Win.C1Command.C1CommandLink();
            this.cmdSettlement = new C1.Win.C1Command.C1Command();
            this.c1CommandLink40 = new C1.Win.C1Command.C1CommandLink();
            this.cmdStockPointTransfer = new C1.Win.C1Command.C1Command();
            this.c1CommandLink1 = new C1.Win.C1Command.C1CommandLink();
            this.cmdMenuStockAudit = new C1.Win.C1Command.C1CommandMenu();
            this.c1CommandLink3 = new C1.Win.C1Command.C1CommandLink();
            this.cmdStockAuditJournal = new C1.Win.C1Command.C1Command();
            this.c1CommandLink2 = new C1.Win.C1Command.C1CommandLink();
            this.cmdStockAuditCycleCount = new C1.Win.C1Command.C1Command();
            this.cmdMenuReports = new C1.Win.C1Command.C1CommandMenu();
            this.cmdLnkSaleTreeReport = new C1.Win.C1Command.C1CommandLink();
            this.cmdSaleTreeReport = new C1.Win.C1Command.C1Command();
            this.cmdLnkDailySummaryReport = new C1.Win.C1Command.C1CommandLink();
            this.cmdDailySummaryReport = new C1.Win.C1Command.C1Command();
            this.cmdLnkDrawerSummary = new C1.Win.C1Command.C1CommandLink();
            this.cmdDrawerSummary = new C1.Win.C1Command.C1CommandMenu();
            this.cmdLnkSaleStock = new C1.Win.C1Command.C1CommandLink();
            this.cmdSaleStock = new C1.Win.C1Command.C1Command();
            this.cmdLnkGoodReceiveAdviceRegister = new C1.Win.C1Command.C1CommandLink();
            this.cmdGoodReceiveAdviceRegister = new C1.Win.C1Command.C1Command();
            this.cmdLnkSettlementSummary = new C1.Win.C1Command.C1CommandLink();
            this.cmdSettlementSummary = new C1.Win.C1Command.C1CommandMenu();
            this.c1CommandLink5 = new C1.Win.C1Command.C1CommandLink();
            this.cmdStorePerformance = new C1.Win.C1Command.C1Command();
            this.cmdMenuHelp = new C1.Win.C1Command.C1CommandMenu();
            this.c1CommandLink23 = new C1.Win.C1Command.C1CommandLink();
            this.cmdItemPriceMgmt = new C1.Win.C1Command.C1Command();
            this.cmdStockAudit = new C1.Win.C1Command.C1Command();
            this.cmdSettlementReport = new C1.Win.C1Command.C1Command();
            this.cmdSaleAnalysis = new C1.Win.C1Command.C1Command();
            this.cmdStockRegisterMatrix = new C1.Win.C1Command.C1Command();
            this.cmdGenericFromDateToDate = new C1.Win.C1Command.C1Command();
            this.cmdGoodReceiveRegisterMatrix = new C1.Win.C1Command.C1Command();
            this.cmdSaleMOPRegister = new C1.Win.C1Command.C1Command();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.navBarReport = new C1.Win.C1Command.C1NavBar();
            this.c1NavBarAnalytics = new C1.Win.C1Command.C1NavBarPanel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.btnPOS = new C1.Win.C1Input.C1Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnStock = new C1.Win.C1Input.C1Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnSale = new C1.Win.C1Input.C1Button();
            this.c1NavBarReports = new C1.Win.C1Command.C1NavBarPanel();
            this.btnReportLayout = new C1.Win.C1Input.C1Button();
            this.panelPages = new System.Windows.Forms.Panel();
            this.c1DockingTab2 = new C1.Win.C1Command.C1DockingTab();
            this.c1NavBarSectionHeader1 = new C1.Win.C1Command.C1NavBarSectionHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.c1NavBarSectionHeader2 = new C1.Win.C1Command.C1NavBarSectionHeader();
            this.panelTop.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1MenuCommands)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.navBarReport)).BeginInit();
            this.navBarReport.SuspendLayout();
            this.c1NavBarAnalytics.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.c1NavBarReports.SuspendLayout();
            this.panelPages.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab2)).BeginInit();
            this.SuspendLayout();
            // 
            // cmdMyStore
            // 
            this.cmdMyStore.Name = "cmdMyStore";
            this.cmdMyStore.Text = "My Store";
            this.cmdMyStore.UserData = "ShortCode=MyStore,ShowModal=true,ViewName=MyStoreView";
            // 
            // cmdGRAdvice
            // 
            this.cmdGRAdvice.Name = "cmdGRAdvice";
            this.cmdGRAdvice.Text = "Goods Receive Advice";
            this.cmdGRAdvice.UserData = "ShortCode=GRAdvice,ViewName=GRAdviceListView";
            // 
            // panelTop
            // 
            this.panelTop.BackColor = System.Drawing.Color.LightSkyBlue;
            this.panelTop.Controls.Add(this.menuStrip1);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(961, 25);
            this.panelTop.TabIndex = 12;
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.Transparent;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HOControlToolStripMenuItem1,
            this.StoreControlToolStripMenuItem,
            this.POSControlToolStripMenuItem,
            this.TransactionsToolStripMenuItem,
            this.ReportToolStripMenuItem,
            this.eMRToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(961, 24);
            this.menuStrip1.TabIndex = 6;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // HOControlToolStripMenuItem1
            // 
            this.HOControlToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.myStoreToolStripMenuItem,
            this.itemMasterToolStripMenuItem,
            this.modeOfPaymentToolStripMenuItem,
            this.vATToolStripMenuItem,
            this.chargeToolStripMenuItem,
            this.discountToolStripMenuItem,
            this.promotionToolStripMenuItem,
            this.documentNumberingSchementToolStripMenuItem,
            this.reasonToolStripMenuItem,
            this.itemPriceToolStripMenuItem,
            this.sMSNotificationToolStripMenuItem});
            this.HOControlToolStripMenuItem1.Name = "HOControlToolStripMenuItem1";
            this.HOControlToolStripMenuItem1.Size = new System.Drawing.Size(80, 20);
            this.HOControlToolStripMenuItem1.Tag = "ShortCode=HOControl";
            this.HOControlToolStripMenuItem1.Text = "&HO Control";
            // 
            // myStoreToolStripMenuItem
            // 
            this.myStoreToolStripMenuItem.Name = "myStoreToolStripMenuItem";
            this.myStoreToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
            this.myStoreToolStripMenuItem.Tag = "ShortCode=MyStore,ShowModal=true,ViewName=MyStoreView";
            this.myStoreToolStripMenuItem.Text = "My &Store ";
            this.myStoreToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // itemMasterToolStripMenuItem
            // 
            this.itemMasterToolStripMenuItem.Name = "itemMasterToolStripMenuItem";
            this.itemMasterToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
            this.itemMasterToolStripMenuItem.Tag = "ShortCode=ItemMaster,ShowModal=true,ViewName=ItemMasterListView";
            this.itemMasterToolStripMenuItem.Text = "&Item Master";
            this.itemMasterToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // modeOfPaymentToolStripMenuItem
            // 
            this.modeOfPaymentToolStripMenuItem.Name = "modeOfPaymentToolStripMenuItem";
            this.modeOfPaymentToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
            this.modeOfPaymentToolStripMenuItem.Tag = "ShortCode=MOP,ViewName=MOPListView";
            this.modeOfPaymentToolStripMenuItem.Text = "&Mode of Payment";
            this.modeOfPaymentToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // vATToolStripMenuItem
            // 
            this.vATToolStripMenuItem.Name = "vATToolStripMenuItem";
            this.vATToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
            this.vATToolStripMenuItem.Tag = "ShortCode=VAT,ViewName=VATListView";
            this.vATToolStripMenuItem.Text = "&VAT";
            this.vATToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // chargeToolStripMenuItem
            // 
            this.chargeToolStripMenuItem.Name = "chargeToolStripMenuItem";
            this.chargeToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
            this.chargeToolStripMenuItem.Tag = "ShortCode=Charge,ViewName=ChargeListView";
            this.chargeToolStripMenuItem.Text = "&Charge";
            this.chargeToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // discountToolStripMenuItem
            // 
            this.discountToolStripMenuItem.Name = "discountToolStripMenuItem";
            this.discountToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
            this.discountToolStripMenuItem.Tag = "ShortCode=Discount,ViewName=DiscountListView";
            this.discountToolStripMenuItem.Text = "&Discount";
            this.discountToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // promotionToolStripMenuItem
            // 
            this.promotionToolStripMenuItem.Name = "promotionToolStripMenuItem";
            this.promotionToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
            this.promotionToolStripMenuItem.Tag = "ShortCode=Promotion,ViewName=ApplicablePromoListView";
            this.promotionToolStripMenuItem.Text = "&Promotion";
            this.promotionToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // documentNumberingSchementToolStripMenuItem
            // 
            this.documentNumberingSchementToolStripMenuItem.Name = "documentNumberingSchementToolStripMenuItem";
            this.documentNumberingSchementToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
            this.documentNumberingSchementToolStripMenuItem.Tag = "ShortCode=DocumentNumberingScheme,ViewName=DocumentNumberingSchemeListView";
            this.documentNumberingSchementToolStripMenuItem.Text = "Document &Numbering Scheme";
            this.documentNumberingSchementToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // reasonToolStripMenuItem
            // 
            this.reasonToolStripMenuItem.Name = "reasonToolStripMenuItem";
            this.reasonToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
            this.reasonToolStripMenuItem.Tag = "ShortCode=Reason,ViewName=ReasonListView";
            this.reasonToolStripMenuItem.Text = "&Reason";
            this.reasonToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // itemPriceToolStripMenuItem
            // 
            this.itemPriceToolStripMenuItem.Name = "itemPriceToolStripMenuItem";
            this.itemPriceToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
            this.itemPriceToolStripMenuItem.Tag = "ShortCode=ItemPriceManagement,ShowModal=true,ViewName=ItemPriceView";
            this.itemPriceToolStripMenuItem.Text = "Item Pr&ice Management";
            this.itemPriceToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // sMSNotificationToolStripMenuItem
            // 
            this.sMSNotificationToolStripMenuItem.Name = "sMSNotificationToolStripMenuItem";
            this.sMSNotificationToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
            this.sMSNotificationToolStripMenuItem.Tag = "ShortCode=SMSNotification,ViewName=SMS Notification,DesignedWithPresenter=true";
            this.sMSNotificationToolStripMenuItem.Text = "SMS Notification";
            this.sMSNotificationToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // StoreControlToolStripMenuItem
            // 
            this.StoreControlToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.customerToolStripMenuItem,
            this.salesPersonToolStripMenuItem,
            this.stockPointToolStripMenuItem,
            this.currencyToolStripMenuItem,
            this.barcodePrintingToolStripMenuItem,
            this.giftVoucherRevertToolStripMenuItem});
            this.StoreControlToolStripMenuItem.Name = "StoreControlToolStripMenuItem";
            this.StoreControlToolStripMenuItem.Size = new System.Drawing.Size(89, 20);
            this.StoreControlToolStripMenuItem.Tag = "ShortCode=StoreControl";
            this.StoreControlToolStripMenuItem.Text = "&Store Control";
            // 
            // customerToolStripMenuItem
            // 
            this.customerToolStripMenuItem.Name = "customerToolStripMenuItem";
            this.customerToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.customerToolStripMenuItem.Tag = "ShortCode=Customer,ViewName=CustomerListView";
            this.customerToolStripMenuItem.Text = "&Customer";
            this.customerToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // salesPersonToolStripMenuItem
            // 
            this.salesPersonToolStripMenuItem.Name = "salesPersonToolStripMenuItem";
            this.salesPersonToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.salesPersonToolStripMenuItem.Tag = "ShortCode=SalesPerson,ViewName=SalesPersonListView";
            this.salesPersonToolStripMenuItem.Text = "Sales &Person";
            this.salesPersonToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // stockPointToolStripMenuItem
            // 
            this.stockPointToolStripMenuItem.Name = "stockPointToolStripMenuItem";
            this.stockPointToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.stockPointToolStripMenuItem.Tag = "ShortCode=StockPoint,ViewName=StockPointListView";
            this.stockPointToolStripMenuItem.Text = "&Stock Point";
            this.stockPointToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // currencyToolStripMenuItem
            // 
            this.currencyToolStripMenuItem.Name = "currencyToolStripMenuItem";
            this.currencyToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.currencyToolStripMenuItem.Tag = "ShortCode=Currency,ViewName=CurrencyListView";
            this.currencyToolStripMenuItem.Text = "Cu&rrency";
            this.currencyToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // barcodePrintingToolStripMenuItem
            // 
            this.barcodePrintingToolStripMenuItem.Name = "barcodePrintingToolStripMenuItem";
            this.barcodePrintingToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.barcodePrintingToolStripMenuItem.Tag = "ShortCode=BarcodePrinting,ViewName=Barcode Printing,DesignedWithPresenter=true";
            this.barcodePrintingToolStripMenuItem.Text = "Barcode Printing";
            this.barcodePrintingToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // giftVoucherRevertToolStripMenuItem
            // 
            this.giftVoucherRevertToolStripMenuItem.Name = "giftVoucherRevertToolStripMenuItem";
            this.giftVoucherRevertToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.giftVoucherRevertToolStripMenuItem.Tag = "ShortCode=GVRevert,ViewName=GV Revert,DesignedWithPresenter=true";
            this.giftVoucherRevertToolStripMenuItem.Text = "Gift Voucher Revert";
            this.giftVoucherRevertToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // POSControlToolStripMenuItem
            // 
            this.POSControlToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pOSSettingsToolStripMenuItem,
            this.billModificationToolStripMenuItem,
            this.pOSSessionManagerToolStripMenuItem,
            this.payInOutToolStripMenuItem,
            this.paymentDropToolStripMenuItem});
            this.POSControlToolStripMenuItem.Name = "POSControlToolStripMenuItem";
            this.POSControlToolStripMenuItem.Size = new System.Drawing.Size(84, 20);
            this.POSControlToolStripMenuItem.Tag = "ShortCode=POSControl";
            this.POSControlToolStripMenuItem.Text = "&POS Control";
            // 
            // pOSSettingsToolStripMenuItem
            // 
            this.pOSSettingsToolStripMenuItem.Name = "pOSSettingsToolStripMenuItem";
            this.pOSSettingsToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.pOSSettingsToolStripMenuItem.Tag = "ShortCode=POSSetting,ViewName=POSSettingView";
            this.pOSSettingsToolStripMenuItem.Text = "POS &Setting";
            this.pOSSettingsToolStripMenuItem.Visible = false;
            this.pOSSettingsToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // billModificationToolStripMenuItem
            // 
            this.billModificationToolStripMenuItem.Name = "billModificationToolStripMenuItem";
            this.billModificationToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.billModificationToolStripMenuItem.Tag = "ShortCode=POSBillModification,ViewName=POSBillListView";
            this.billModificationToolStripMenuItem.Text = "&Bill Modification";
            this.billModificationToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // pOSSessionManagerToolStripMenuItem
            // 
            this.pOSSessionManagerToolStripMenuItem.Name = "pOSSessionManagerToolStripMenuItem";
            this.pOSSessionManagerToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.pOSSessionManagerToolStripMenuItem.Tag = "ShortCode=POSSessionManager,ShowModal=true,ViewName=POSSessionManagerView";
            this.pOSSessionManagerToolStripMenuItem.Text = "Session Manager";
            this.pOSSessionManagerToolStripMenuItem.Click += new System.EventHandler(this.pOSSessionManagerToolStripMenuItem_Click);
            // 
            // payInOutToolStripMenuItem
            // 
            this.payInOutToolStripMenuItem.Name = "payInOutToolStripMenuItem";
            this.payInOutToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.payInOutToolStripMenuItem.Tag = "ShortCode=BelroZaInOut,ViewName=BelroZaInOutList";
            this.payInOutToolStripMenuItem.Text = "Pay In / Out";
            this.payInOutToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // paymentDropToolStripMenuItem
            // 
            this.paymentDropToolStripMenuItem.Name = "paymentDropToolStripMenuItem";
            this.paymentDropToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.paymentDropToolStripMenuItem.Tag = "ShortCode=PayDrop,ViewName=PayDropList";
            this.paymentDropToolStripMenuItem.Text = "Payment Drop";
            this.paymentDropToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // TransactionsToolStripMenuItem
            // 
            this.TransactionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.goodReceiveAdviceToolStripMenuItem,
            this.goodsReceiveToolStripMenuItem,
            this.TransferOrderToolStripMenuItem,
            this.goodsReturnPacketToolStripMenuItem,
            this.goodsReturnToolStripMenuItem,
            this.settlementToolStripMenuItem,
            this.stockPointTransferToolStripMenuItem,
            this.physicalStockAuditToolStripMenuItem,
            this.giftVoucherIssueToolStripMenuItem,
            this.depositRefundToolStripMenuItem,
            this.pettyCashToolStripMenuItem,
            this.purchaseToolStripMenuItem1,
            this.purchaseReturnToolStripMenuItem1,
            this.pOSOrderToolStripMenuItem});
            this.TransactionsToolStripMenuItem.Name = "TransactionsToolStripMenuItem";
            this.TransactionsToolStripMenuItem.Size = new System.Drawing.Size(85, 20);
            this.TransactionsToolStripMenuItem.Tag = "ShortCode=Transaction";
            this.TransactionsToolStripMenuItem.Text = "&Transactions";
            // 
            // goodReceiveAdviceToolStripMenuItem
            // 
            this.goodReceiveAdviceToolStripMenuItem.Name = "goodReceiveAdviceToolStripMenuItem";
            this.goodReceiveAdviceToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.goodReceiveAdviceToolStripMenuItem.Tag = "ShortCode=GRAdvice,ViewName=GRAdviceListView";
            this.goodReceiveAdviceToolStripMenuItem.Text = "Goods Receive &Advice";
            this.goodReceiveAdviceToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // goodsReceiveToolStripMenuItem
            // 
            this.goodsReceiveToolStripMenuItem.Name = "goodsReceiveToolStripMenuItem";
            this.goodsReceiveToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.goodsReceiveToolStripMenuItem.Tag = "ShortCode=GRC,ViewName=GRCListView";
            this.goodsReceiveToolStripMenuItem.Text = "Goods &Receive";
            this.goodsReceiveToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // TransferOrderToolStripMenuItem
            // 
            this.TransferOrderToolStripMenuItem.Name = "TransferOrderToolStripMenuItem";
            this.TransferOrderToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.TransferOrderToolStripMenuItem.Tag = "ShortCode=GRTADVICE,ViewName=TransferOrderList";
            this.TransferOrderToolStripMenuItem.Text = "Goods Return Ad&vice";
            this.TransferOrderToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // goodsReturnPacketToolStripMenuItem
            // 
            this.goodsReturnPacketToolStripMenuItem.Name = "goodsReturnPacketToolStripMenuItem";
            this.goodsReturnPacketToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.goodsReturnPacketToolStripMenuItem.Tag = "ShortCode= Packet,ViewName= PacketList";
            this.goodsReturnPacketToolStripMenuItem.Text = "Packet";
            this.goodsReturnPacketToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // goodsReturnToolStripMenuItem
            // 
            this.goodsReturnToolStripMenuItem.Name = "goodsReturnToolStripMenuItem";
            this.goodsReturnToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.goodsReturnToolStripMenuItem.Tag = "ShortCode=GRT,ViewName=GRTListView";
            this.goodsReturnToolStripMenuItem.Text = "Goods Re&turn";
            this.goodsReturnToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // settlementToolStripMenuItem
            // 
            this.settlementToolStripMenuItem.Name = "settlementToolStripMenuItem";
            this.settlementToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.settlementToolStripMenuItem.Tag = "ShortCode=Settlement,ViewName=SettlementListView";
            this.settlementToolStripMenuItem.Text = "&Settlement";
            this.settlementToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // stockPointTransferToolStripMenuItem
            // 
            this.stockPointTransferToolStripMenuItem.Name = "stockPointTransferToolStripMenuItem";
            this.stockPointTransferToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.stockPointTransferToolStripMenuItem.Tag = "ShortCode=StockTransfer,ViewName=STFListView";
            this.stockPointTransferToolStripMenuItem.Text = "St&ock Point Transfer";
            this.stockPointTransferToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // physicalStockAuditToolStripMenuItem
            // 
            this.physicalStockAuditToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdStockAuditPlan,
            this.auditJournalToolStripMenuItem,
            this.cycleCountToolStripMenuItem});
            this.physicalStockAuditToolStripMenuItem.Name = "physicalStockAuditToolStripMenuItem";
            this.physicalStockAuditToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.physicalStockAuditToolStripMenuItem.Tag = "ShortCode=StockAudit";
            this.physicalStockAuditToolStripMenuItem.Text = "&Physical Stock Audit";
            // 
            // cmdStockAuditPlan
            // 
            this.cmdStockAuditPlan.Name = "cmdStockAuditPlan";
            this.cmdStockAuditPlan.Size = new System.Drawing.Size(144, 22);
            this.cmdStockAuditPlan.Tag = "ShortCode=StockAuditPlan,ViewName=AuditPlanList";
            this.cmdStockAuditPlan.Text = "A&udit Plan";
            this.cmdStockAuditPlan.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // auditJournalToolStripMenuItem
            // 
            this.auditJournalToolStripMenuItem.Name = "auditJournalToolStripMenuItem";
            this.auditJournalToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.auditJournalToolStripMenuItem.Tag = "ShortCode=StockAuditJournal,ViewName=StockAuditJournalListView";
            this.auditJournalToolStripMenuItem.Text = "&Audit Journal";
            this.auditJournalToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // cycleCountToolStripMenuItem
            // 
            this.cycleCountToolStripMenuItem.Name = "cycleCountToolStripMenuItem";
            this.cycleCountToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.cycleCountToolStripMenuItem.Tag = "ShortCode=StockAuditCount,ViewName=AuditCountListView";
            this.cycleCountToolStripMenuItem.Text = "&Cycle Count";
            this.cycleCountToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // giftVoucherIssueToolStripMenuItem
            // 
            this.giftVoucherIssueToolStripMenuItem.Name = "giftVoucherIssueToolStripMenuItem";
            this.giftVoucherIssueToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.giftVoucherIssueToolStripMenuItem.Tag = "ShortCode=GVIssue,ViewName=GVBillView";
            this.giftVoucherIssueToolStripMenuItem.Text = "Gift Voucher Issue";
            this.giftVoucherIssueToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // depositRefundToolStripMenuItem
            // 
            this.depositRefundToolStripMenuItem.Name = "depositRefundToolStripMenuItem";
            this.depositRefundToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.depositRefundToolStripMenuItem.Tag = "ShortCode=DepositRefund,ViewName=DepRefBillList";
            this.depositRefundToolStripMenuItem.Text = "Deposit / Refund";
            this.depositRefundToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // pettyCashToolStripMenuItem
            // 
            this.pettyCashToolStripMenuItem.Name = "pettyCashToolStripMenuItem";
            this.pettyCashToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.pettyCashToolStripMenuItem.Tag = "ShortCode=PettyCash,ViewName=PTCBillList";
            this.pettyCashToolStripMenuItem.Text = "Petty Cash";
            this.pettyCashToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // purchaseToolStripMenuItem1
            // 
            this.purchaseToolStripMenuItem1.Name = "purchaseToolStripMenuItem1";
            this.purchaseToolStripMenuItem1.Size = new System.Drawing.Size(190, 22);
            this.purchaseToolStripMenuItem1.Tag = "ShortCode=Purchase,ViewName=PurchaseDocumentList";
            this.purchaseToolStripMenuItem1.Text = "Purc&hase";
            this.purchaseToolStripMenuItem1.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // purchaseReturnToolStripMenuItem1
            // 
            this.purchaseReturnToolStripMenuItem1.Name = "purchaseReturnToolStripMenuItem1";
            this.purchaseReturnToolStripMenuItem1.Size = new System.Drawing.Size(190, 22);
            this.purchaseReturnToolStripMenuItem1.Tag = "ShortCode=PurchaseReturn,ViewName=PurchaseReturnDocumentList";
            this.purchaseReturnToolStripMenuItem1.Text = "Purchase Ret&urn";
            this.purchaseReturnToolStripMenuItem1.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // pOSOrderToolStripMenuItem
            // 
            this.pOSOrderToolStripMenuItem.Name = "pOSOrderToolStripMenuItem";
            this.pOSOrderToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.pOSOrderToolStripMenuItem.Tag = "ShortCode=POSOrder,ViewName=POSOrderList";
            this.pOSOrderToolStripMenuItem.Text = "POS &Order";
            this.pOSOrderToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // ReportToolStripMenuItem
            // 
            this.ReportToolStripMenuItem.BackColor = System.Drawing.Color.Transparent;
            this.ReportToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saleTreeToolStripMenuItem,
            this.dailySummeryToolStripMenuItem,
            this.drawerSummeryToolStripMenuItem,
            this.saleStockToolStripMenuItem,
            this.goodReceiveAdviceRegisterToolStripMenuItem,
            this.settlementSummeryToolStripMenuItem,
            this.storePerformanceToolStripMenuItem,
            this.billRegisterToolStripMenuItem,
            this.barcodeHistoryToolStripMenuItem,
            this.customerOutStandingToolStripMenuItem,
            this.taxSummaryToolStripMenuItem});
            this.ReportToolStripMenuItem.Name = "ReportToolStripMenuItem";
            this.ReportToolStripMenuItem.Size = new System.Drawing.Size(54, 20);
            this.ReportToolStripMenuItem.Tag = "ShortCode=Report";
            this.ReportToolStripMenuItem.Text = "&Report";
            // 
            // saleTreeToolStripMenuItem
            // 
            this.saleTreeToolStripMenuItem.Name = "saleTreeToolStripMenuItem";
            this.saleTreeToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.saleTreeToolStripMenuItem.Tag = "ShortCode=SaleTreeReport,ShowModal=true,ViewName=SaleTreeReportView";
            this.saleTreeToolStripMenuItem.Text = "Sale &Tree";
            this.saleTreeToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // dailySummeryToolStripMenuItem
            // 
            this.dailySummeryToolStripMenuItem.Name = "dailySummeryToolStripMenuItem";
            this.dailySummeryToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.dailySummeryToolStripMenuItem.Tag = "ShortCode=DailySummaryReport,ShowModal=true,ViewName=DailySummaryReportView";
            this.dailySummeryToolStripMenuItem.Text = "&Daily Summary";
            this.dailySummeryToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // drawerSummeryToolStripMenuItem
            // 
            this.drawerSummeryToolStripMenuItem.Name = "drawerSummeryToolStripMenuItem";
            this.drawerSummeryToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.drawerSummeryToolStripMenuItem.Tag = "ShortCode=DrawerSummaryReport,ShowModal=true,ViewName=DrawerSummaryReportView";
            this.drawerSummeryToolStripMenuItem.Text = "POS Dra&wer Summary";
            this.drawerSummeryToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // saleStockToolStripMenuItem
            // 
            this.saleStockToolStripMenuItem.Name = "saleStockToolStripMenuItem";
            this.saleStockToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.saleStockToolStripMenuItem.Tag = "ShortCode=SaleStockReport,ShowModal=true,ViewName=SaleStockReportView";
            this.saleStockToolStripMenuItem.Text = "Sale Sto&ck";
            this.saleStockToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // goodReceiveAdviceRegisterToolStripMenuItem
            // 
            this.goodReceiveAdviceRegisterToolStripMenuItem.Name = "goodReceiveAdviceRegisterToolStripMenuItem";
            this.goodReceiveAdviceRegisterToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.goodReceiveAdviceRegisterToolStripMenuItem.Tag = "ShortCode=GRAdviceRegisterReport,ShowModal=true,ViewName=GRAdviceRegisterReportView";
            this.goodReceiveAdviceRegisterToolStripMenuItem.Text = "Good Receive &Advice Register";
            this.goodReceiveAdviceRegisterToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // settlementSummeryToolStripMenuItem
            // 
            this.settlementSummeryToolStripMenuItem.Name = "settlementSummeryToolStripMenuItem";
            this.settlementSummeryToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.settlementSummeryToolStripMenuItem.Tag = "ShortCode=SettlementReport,ShowModal=true,ViewName=SettlementReportView";
            this.settlementSummeryToolStripMenuItem.Text = "&Settlement Summary";
            this.settlementSummeryToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // storePerformanceToolStripMenuItem
            // 
            this.storePerformanceToolStripMenuItem.Name = "storePerformanceToolStripMenuItem";
            this.storePerformanceToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.storePerformanceToolStripMenuItem.Tag = "ShortCode=StorePerformanceReport,ShowModal=true,ViewName=StorePerformanceView";
            this.storePerformanceToolStripMenuItem.Text = "Store &Performance";
            this.storePerformanceToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // billRegisterToolStripMenuItem
            // 
            this.billRegisterToolStripMenuItem.Name = "billRegisterToolStripMenuItem";
            this.billRegisterToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.billRegisterToolStripMenuItem.Tag = "ShortCode=BillRegisterReport,ShowModal=true,ViewName=BillRegisterView";
            this.billRegisterToolStripMenuItem.Text = "POS Bill &Register";
            this.billRegisterToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // barcodeHistoryToolStripMenuItem
            // 
            this.barcodeHistoryToolStripMenuItem.Name = "barcodeHistoryToolStripMenuItem";
            this.barcodeHistoryToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.barcodeHistoryToolStripMenuItem.Tag = "ShortCode=BarcodeHistoryReport,ShowModal=true,ViewName=BarcodeHistoryView";
            this.barcodeHistoryToolStripMenuItem.Text = "Barcode &History";
            this.barcodeHistoryToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // customerOutStandingToolStripMenuItem
            // 
            this.customerOutStandingToolStripMenuItem.Name = "customerOutStandingToolStripMenuItem";
            this.customerOutStandingToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.customerOutStandingToolStripMenuItem.Tag = "ShortCode=CustomerOutStandingReport,ShowModal=true,ViewName=Customer Outstanding S" +
                "tatement, DesignedWithPresenter=true";
            this.customerOutStandingToolStripMenuItem.Text = "Customer &Outstanding Statement";
            this.customerOutStandingToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // taxSummaryToolStripMenuItem
            // 
            this.taxSummaryToolStripMenuItem.Name = "taxSummaryToolStripMenuItem";
            this.taxSummaryToolStripMenuItem.Size = new System.Drawing.Size(252, 22);
            this.taxSummaryToolStripMenuItem.Tag = "ShortCode=TaxSummaryReport,ShowModal=true,ViewName=Tax Summary, DesignedWithPres" +
                "enter=true";
            this.taxSummaryToolStripMenuItem.Text = "Ta&x Summary";
            this.taxSummaryToolStripMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // eMRToolStripMenuItem
            // 
            this.eMRToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.emrTransactionHistoryToolStripMenuItem});
            this.eMRToolStripMenuItem.Name = "eMRToolStripMenuItem";
            this.eMRToolStripMenuItem.Size = new System.Drawing.Size(43, 20);
            this.eMRToolStripMenuItem.Tag = "ShortCode=EMR";
            this.eMRToolStripMenuItem.Text = "&EMR";
            this.eMRToolStripMenuItem.Visible = false;
            // 
            // emrTransactionHistoryToolStripMenuItem
            // 
            this.emrTransactionHistoryToolStripMenuItem.Name = "emrTransactionHistoryToolStripMenuItem";
            this.emrTransactionHistoryToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.emrTransactionHistoryToolStripMenuItem.Tag = "ShortCode=EMRTransactionHistory,ShowModal=true,ViewName=EMRTransactionHistoryView" +
                "";
            this.emrTransactionHistoryToolStripMenuItem.Text = "EMR Transaction History";
            // 
            // c1MenuCommands
            // 
            this.c1MenuCommands.Commands.Add(this.cmdMenuHOControl);
            this.c1MenuCommands.Commands.Add(this.cmdMenuStoreControl);
            this.c1MenuCommands.Commands.Add(this.cmdMenuPOSControl);
            this.c1MenuCommands.Commands.Add(this.cmdMenuTransactions);
            this.c1MenuCommands.Commands.Add(this.cmdMenuReports);
            this.c1MenuCommands.Commands.Add(this.cmdMenuHelp);
            this.c1MenuCommands.Commands.Add(this.cmdMyStore);
            this.c1MenuCommands.Commands.Add(this.cmdItems);
            this.c1MenuCommands.Commands.Add(this.cmdMOP);
            this.c1MenuCommands.Commands.Add(this.cmdVAT);
            this.c1MenuCommands.Commands.Add(this.cmdSettlement);
            this.c1MenuCommands.Commands.Add(this.cmdDiscount);
            this.c1MenuCommands.Commands.Add(this.cmdPromotions);
            this.c1MenuCommands.Commands.Add(this.cmdDocumentNumbering);
            this.c1MenuCommands.Commands.Add(this.cmdSalesPerson);
            this.c1MenuCommands.Commands.Add(this.cmdStockPoint);
            this.c1MenuCommands.Commands.Add(this.cmdItemPriceMgmt);
            this.c1MenuCommands.Commands.Add(this.cmdCurrency);
            this.c1MenuCommands.Commands.Add(this.cmdPOSSetting);
            this.c1MenuCommands.Commands.Add(this.cmdCustomer);
            this.c1MenuCommands.Commands.Add(this.cmdGRAdvice);
            this.c1MenuCommands.Commands.Add(this.cmdGoodsReceive);
            this.c1MenuCommands.Commands.Add(this.cmdReturnGoods);
            this.c1MenuCommands.Commands.Add(this.cmdStockPointTransfer);
            this.c1MenuCommands.Commands.Add(this.cmdStockAudit);
            this.c1MenuCommands.Commands.Add(this.cmdReason);
            this.c1MenuCommands.Commands.Add(this.cmdSaleTreeReport);
            this.c1MenuCommands.Commands.Add(this.cmdDailySummaryReport);
            this.c1MenuCommands.Commands.Add(this.cmdSettlementReport);
            this.c1MenuCommands.Commands.Add(this.cmdDrawerSummary);
            this.c1MenuCommands.Commands.Add(this.cmdSettlementSummary);
            this.c1MenuCommands.Commands.Add(this.cmdSaleStock);
            this.c1MenuCommands.Commands.Add(this.cmdCharge);
            this.c1MenuCommands.Commands.Add(this.cmdGoodReceiveAdviceRegister);
            this.c1MenuCommands.Commands.Add(this.cmdMenuStockAudit);
            this.c1MenuCommands.Commands.Add(this.cmdStockAuditJournal);
            this.c1MenuCommands.Commands.Add(this.cmdStockAuditCycleCount);
            this.c1MenuCommands.Commands.Add(this.c1Command1);
            this.c1MenuCommands.Commands.Add(this.cmdStorePerformance);
            this.c1MenuCommands.Commands.Add(this.cmdSaleAnalysis);
            this.c1MenuCommands.Commands.Add(this.cmdStockRegisterMatrix);
            this.c1MenuCommands.Commands.Add(this.cmdGenericFromDateToDate);
            this.c1MenuCommands.Commands.Add(this.cmdGoodReceiveRegisterMatrix);
            this.c1MenuCommands.Commands.Add(this.cmdSaleMOPRegister);
            this.c1MenuCommands.Owner = this;
            // 
            // cmdMenuHOControl
            // 
            this.cmdMenuHOControl.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CommandLink13,
            this.c1CommandLink24,
            this.c1CommandLink25,
            this.c1CommandLink26,
            this.c1CommandLink27,
            this.c1CommandLink28,
            this.c1CommandLink29,
            this.c1CommandLink30,
            this.c1CommandLink9});
            this.cmdMenuHOControl.HideNonRecentLinks = false;
            this.cmdMenuHOControl.Name = "cmdMenuHOControl";
            this.cmdMenuHOControl.Text = "&HO Control";
            this.cmdMenuHOControl.UserData = "ShortCode=HOControl";
            this.cmdMenuHOControl.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
            // 
            // c1CommandLink13
            // 
            this.c1CommandLink13.Command = this.cmdMyStore;
            // 
            // c1CommandLink24
            // 
            this.c1CommandLink24.Command = this.cmdItems;
            this.c1CommandLink24.SortOrder = 1;
            // 
            // cmdItems
            // 
            this.cmdItems.Name = "cmdItems";
            this.cmdItems.Text = "Item Master";
            this.cmdItems.UserData = "ShortCode=ItemMaster,ShowModal=true,ViewName=ItemMasterListView";
            // 
            // c1CommandLink25
            // 
            this.c1CommandLink25.Command = this.cmdMOP;
            this.c1CommandLink25.SortOrder = 2;
            // 
            // cmdMOP
            // 
            this.cmdMOP.Name = "cmdMOP";
            this.cmdMOP.Text = "Mode of Payment";
            this.cmdMOP.UserData = "ShortCode=MOP,ViewName=MOPListView";
            // 
            // c1CommandLink26
            // 
            this.c1CommandLink26.Command = this.cmdVAT;
            this.c1CommandLink26.SortOrder = 3;
            this.c1CommandLink26.Text = "VAT";
            // 
            // cmdVAT
            // 
            this.cmdVAT.Name = "cmdVAT";
            this.cmdVAT.Text = "VAT";
            this.cmdVAT.UserData = "ShortCode=VAT,ViewName=VATListView";
            // 
            // c1CommandLink27
            // 
            this.c1CommandLink27.Command = this.cmdCharge;
            this.c1CommandLink27.SortOrder = 4;
            // 
            // cmdCharge
            // 
            this.cmdCharge.Name = "cmdCharge";
            this.cmdCharge.ShowTextAsToolTip = false;
            this.cmdCharge.Text = "Charge";
            this.cmdCharge.UserData = "ShortCode=Charge,ViewName=ChargeListView";
            // 
            // c1CommandLink28
            // 
            this.c1CommandLink28.Command = this.cmdDiscount;
            this.c1CommandLink28.SortOrder = 5;
            // 
            // cmdDiscount
            // 
            this.cmdDiscount.Name = "cmdDiscount";
            this.cmdDiscount.Text = "Discount";
            this.cmdDiscount.UserData = "ShortCode=Discount,ViewName=DiscountListView";
            // 
            // c1CommandLink29
            // 
            this.c1CommandLink29.Command = this.cmdPromotions;
            this.c1CommandLink29.SortOrder = 6;
            this.c1CommandLink29.Text = "Promotion";
            // 
            // cmdPromotions
            // 
            this.cmdPromotions.Name = "cmdPromotions";
            this.cmdPromotions.Text = "Promotion";
            this.cmdPromotions.UserData = "ShortCode=Promotion,ViewName=ApplicablePromoListView";
            // 
            // c1CommandLink30
            // 
            this.c1CommandLink30.Command = this.cmdDocumentNumbering;
            this.c1CommandLink30.SortOrder = 7;
            this.c1CommandLink30.Text = "Document Numbering Scheme";
            // 
            // cmdDocumentNumbering
            // 
            this.cmdDocumentNumbering.Name = "cmdDocumentNumbering";
            this.cmdDocumentNumbering.Text = "Document Numbering";
            this.cmdDocumentNumbering.UserData = "ShortCode=DocumentNumberingScheme,ViewName=DocumentNumberingSchemeListView";
            // 
            // c1CommandLink9
            // 
            this.c1CommandLink9.Command = this.cmdReason;
            this.c1CommandLink9.SortOrder = 8;
            this.c1CommandLink9.Text = "Reason";
            // 
            // cmdReason
            // 
            this.cmdReason.Name = "cmdReason";
            this.cmdReason.Text = "Reason";
            this.cmdReason.UserData = "ShortCode=Reason,ViewName=ReasonListView";
            // 
            // cmdMenuStoreControl
            // 
            this.cmdMenuStoreControl.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CommandLink8,
            this.c1CommandLink31,
            this.c1CommandLink33,
            this.c1CommandLink36});
            this.cmdMenuStoreControl.HideNonRecentLinks = false;
            this.cmdMenuStoreControl.Name = "cmdMenuStoreControl";
            this.cmdMenuStoreControl.Text = "Store Control";
            this.cmdMenuStoreControl.UserData = "ShortCode=StoreControl";
            this.cmdMenuStoreControl.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
            // 
            // c1CommandLink8
            // 
            this.c1CommandLink8.Command = this.cmdCustomer;
            this.c1CommandLink8.Text = "Customer";
            // 
            // cmdCustomer
            // 
            this.cmdCustomer.Name = "cmdCustomer";
            this.cmdCustomer.Text = "Customer";
            this.cmdCustomer.UserData = "ShortCode=Customer,ViewName=CustomerListView";
            // 
            // c1CommandLink31
            // 
            this.c1CommandLink31.Command = this.cmdSalesPerson;
            this.c1CommandLink31.SortOrder = 1;
            this.c1CommandLink31.Text = "Sales Person";
            // 
            // cmdSalesPerson
            // 
            this.cmdSalesPerson.Name = "cmdSalesPerson";
            this.cmdSalesPerson.Text = "Sales Person";
            this.cmdSalesPerson.UserData = "ShortCode=SalesPerson,ViewName=SalesPersonListView";
            // 
            // c1CommandLink33
            // 
            this.c1CommandLink33.Command = this.cmdStockPoint;
            this.c1CommandLink33.SortOrder = 2;
            this.c1CommandLink33.Text = "Stock Point";
            // 
            // cmdStockPoint
            // 
            this.cmdStockPoint.Name = "cmdStockPoint";
            this.cmdStockPoint.Text = "Stock Point";
            this.cmdStockPoint.UserData = "ShortCode=StockPoint,ViewName=StockPointListView";
            // 
            // c1CommandLink36
            // 
            this.c1CommandLink36.Command = this.cmdCurrency;
            this.c1CommandLink36.SortOrder = 3;
            this.c1CommandLink36.Text = "Currency ";
            // 
            // cmdCurrency
            // 
            this.cmdCurrency.Name = "cmdCurrency";
            this.cmdCurrency.Text = "Currency";
            this.cmdCurrency.UserData = "ShortCode=Currency,ViewName=CurrencyListView";
            // 
            // cmdMenuPOSControl
            // 
            this.cmdMenuPOSControl.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CommandLink17,
            this.c1CommandLink4});
            this.cmdMenuPOSControl.HideNonRecentLinks = false;
            this.cmdMenuPOSControl.Name = "cmdMenuPOSControl";
            this.cmdMenuPOSControl.Text = "POS Control";
            this.cmdMenuPOSControl.UserData = "ShortCode=POSControl";
            this.cmdMenuPOSControl.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
            // 
            // c1CommandLink17
            // 
            this.c1CommandLink17.Command = this.cmdPOSSetting;
            // 
            // cmdPOSSetting
            // 
            this.cmdPOSSetting.Name = "cmdPOSSetting";
            this.cmdPOSSetting.Text = "POS Setting";
            this.cmdPOSSetting.UserData = "ShortCode=POSSetting,ViewName=POSSettingView";
            this.cmdPOSSetting.Visible = false;
            // 
            // c1CommandLink4
            // 
            this.c1CommandLink4.Command = this.c1Command1;
            this.c1CommandLink4.SortOrder = 1;
            // 
            // c1Command1
            // 
            this.c1Command1.Name = "c1Command1";
            this.c1Command1.Text = "Bill Modification";
            this.c1Command1.UserData = "ShortCode=POSBillModification,ViewName=POSBillListView";
            // 
            // cmdMenuTransactions
            // 
            this.cmdMenuTransactions.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.cmdlnkGRAdvice,
            this.cmdlnkGoodsReceive,
            this.cmdlnkGoodsReturn,
            this.cmdlnkSettlement,
            this.c1CommandLink40,
            this.c1CommandLink1});
            this.cmdMenuTransactions.HideNonRecentLinks = false;
            this.cmdMenuTransactions.Name = "cmdMenuTransactions";
            this.cmdMenuTransactions.Text = "Transactions";
            this.cmdMenuTransactions.UserData = "ShortCode=Transaction";
            this.cmdMenuTransactions.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
            // 
            // cmdlnkGRAdvice
            // 
            this.cmdlnkGRAdvice.Command = this.cmdGRAdvice;
            this.cmdlnkGRAdvice.OwnerDraw = true;
            // 
            // cmdlnkGoodsReceive
            // 
            this.cmdlnkGoodsReceive.Command = this.cmdGoodsReceive;
            this.cmdlnkGoodsReceive.SortOrder = 1;
            this.cmdlnkGoodsReceive.Text = "Goods Receive";
            // 
            // cmdGoodsReceive
            // 
            this.cmdGoodsReceive.Name = "cmdGoodsReceive";
            this.cmdGoodsReceive.Text = "Goods Receive";
            this.cmdGoodsReceive.UserData = "ShortCode=GRC,ViewName=GRCListView";
            // 
            // cmdlnkGoodsReturn
            // 
            this.cmdlnkGoodsReturn.Command = this.cmdReturnGoods;
            this.cmdlnkGoodsReturn.SortOrder = 2;
            this.cmdlnkGoodsReturn.Text = "Goods Return ";
            // 
            // cmdReturnGoods
            // 
            this.cmdReturnGoods.Name = "cmdReturnGoods";
            this.cmdReturnGoods.Text = "Goods Return";
            this.cmdReturnGoods.UserData = "ShortCode=GRT,ViewName=GRTListView";
            // 
            // cmdlnkSettlement
            // 
            this.cmdlnkSettlement.Command = this.cmdSettlement;
            this.cmdlnkSettlement.SortOrder = 3;
            this.cmdlnkSettlement.Text = "Settlement";
            // 
            // cmdSettlement
            // 
            this.cmdSettlement.Name = "cmdSettlement";
            this.cmdSettlement.Text = "Settlement";
            this.cmdSettlement.UserData = "ShortCode=Settlement,ViewName=SettlementListView";
            // 
            // c1CommandLink40
            // 
            this.c1CommandLink40.Command = this.cmdStockPointTransfer;
            this.c1CommandLink40.SortOrder = 4;
            this.c1CommandLink40.Text = "Stock Point Transfer";
            // 
            // cmdStockPointTransfer
            // 
            this.cmdStockPointTransfer.Name = "cmdStockPointTransfer";
            this.cmdStockPointTransfer.Text = "Stock Point Transfer";
            this.cmdStockPointTransfer.UserData = "ShortCode=StockTransfer,ViewName=STFListView";
            // 
            // c1CommandLink1
            // 
            this.c1CommandLink1.AlwaysRecent = true;
            this.c1CommandLink1.Command = this.cmdMenuStockAudit;
            this.c1CommandLink1.SortOrder = 5;
            // 
            // cmdMenuStockAudit
            // 
            this.cmdMenuStockAudit.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CommandLink3,
            this.c1CommandLink2});
            this.cmdMenuStockAudit.HideNonRecentLinks = false;
            this.cmdMenuStockAudit.Name = "cmdMenuStockAudit";
            this.cmdMenuStockAudit.Text = "&Physical Stock Audit";
            this.cmdMenuStockAudit.UserData = "ShortCode=StockAudit";
            this.cmdMenuStockAudit.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
            // 
            // c1CommandLink3
            // 
            this.c1CommandLink3.Command = this.cmdStockAuditJournal;
            // 
            // cmdStockAuditJournal
            // 
            this.cmdStockAuditJournal.Name = "cmdStockAuditJournal";
            this.cmdStockAuditJournal.Text = "&Audit Journal";
            this.cmdStockAuditJournal.UserData = "ShortCode=StockAuditJournal,ViewName=StockAuditJournalListView";
            // 
            // c1CommandLink2
            // 
            this.c1CommandLink2.Command = this.cmdStockAuditCycleCount;
            this.c1CommandLink2.SortOrder = 1;
            // 
            // cmdStockAuditCycleCount
            // 
            this.cmdStockAuditCycleCount.Name = "cmdStockAuditCycleCount";
            this.cmdStockAuditCycleCount.Text = "&Cycle Count";
            this.cmdStockAuditCycleCount.UserData = "ShortCode=StockAuditCount,ViewName=AuditCountListView";
            // 
            // cmdMenuReports
            // 
            this.cmdMenuReports.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.cmdLnkSaleTreeReport,
            this.cmdLnkDailySummaryReport,
            this.cmdLnkDrawerSummary,
            this.cmdLnkSaleStock,
            this.cmdLnkGoodReceiveAdviceRegister,
            this.cmdLnkSettlementSummary,
            this.c1CommandLink5});
            this.cmdMenuReports.HideNonRecentLinks = false;
            this.cmdMenuReports.Name = "cmdMenuReports";
            this.cmdMenuReports.Text = "Report";
            this.cmdMenuReports.UserData = "ShortCode=Report";
            this.cmdMenuReports.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
            // 
            // cmdLnkSaleTreeReport
            // 
            this.cmdLnkSaleTreeReport.Command = this.cmdSaleTreeReport;
            // 
            // cmdSaleTreeReport
            // 
            this.cmdSaleTreeReport.Name = "cmdSaleTreeReport";
            this.cmdSaleTreeReport.Text = "&Sale Tree";
            this.cmdSaleTreeReport.UserData = "ShortCode=SaleTreeReport,ShowModal=true,ViewName=SaleTreeReportView";
            // 
            // cmdLnkDailySummaryReport
            // 
            this.cmdLnkDailySummaryReport.Command = this.cmdDailySummaryReport;
            this.cmdLnkDailySummaryReport.SortOrder = 1;
            // 
            // cmdDailySummaryReport
            // 
            this.cmdDailySummaryReport.Name = "cmdDailySummaryReport";
            this.cmdDailySummaryReport.Text = "Daily &Summary";
            this.cmdDailySummaryReport.UserData = "ShortCode=DailySummaryReport,ShowModal=true,ViewName=DailySummaryReportView";
            // 
            // cmdLnkDrawerSummary
            // 
            this.cmdLnkDrawerSummary.Command = this.cmdDrawerSummary;
            this.cmdLnkDrawerSummary.SortOrder = 2;
            // 
            // cmdDrawerSummary
            // 
            this.cmdDrawerSummary.HideNonRecentLinks = false;
            this.cmdDrawerSummary.Name = "cmdDrawerSummary";
            this.cmdDrawerSummary.Text = "&Drawer Summary";
            this.cmdDrawerSummary.UserData = "ShortCode=DrawerSummaryReport,ShowModal=true,ViewName=DrawerSummaryReportView";
            this.cmdDrawerSummary.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
            // 
            // cmdLnkSaleStock
            // 
            this.cmdLnkSaleStock.Command = this.cmdSaleStock;
            this.cmdLnkSaleStock.SortOrder = 3;
            // 
            // cmdSaleStock
            // 
            this.cmdSaleStock.Name = "cmdSaleStock";
            this.cmdSaleStock.Text = "&Sale Stock";
            this.cmdSaleStock.UserData = "ShortCode=SaleStockReport,ShowModal=true,ViewName=SaleStockReportView";
            // 
            // cmdLnkGoodReceiveAdviceRegister
            // 
            this.cmdLnkGoodReceiveAdviceRegister.Command = this.cmdGoodReceiveAdviceRegister;
            this.cmdLnkGoodReceiveAdviceRegister.SortOrder = 4;
            // 
            // cmdGoodReceiveAdviceRegister
            // 
            this.cmdGoodReceiveAdviceRegister.Name = "cmdGoodReceiveAdviceRegister";
            this.cmdGoodReceiveAdviceRegister.Text = "&Good Receive Advice Register";
            this.cmdGoodReceiveAdviceRegister.UserData = "ShortCode=GRAdviceRegisterReport,ShowModal=true,ViewName=GRAdviceRegisterReportVi" +
                "ew";
            // 
            // cmdLnkSettlementSummary
            // 
            this.cmdLnkSettlementSummary.Command = this.cmdSettlementSummary;
            this.cmdLnkSettlementSummary.SortOrder = 5;
            this.cmdLnkSettlementSummary.Text = "&Settlement Summary";
            // 
            // cmdSettlementSummary
            // 
            this.cmdSettlementSummary.HideNonRecentLinks = false;
            this.cmdSettlementSummary.Name = "cmdSettlementSummary";
            this.cmdSettlementSummary.Text = "&SettlementSummary";
            this.cmdSettlementSummary.UserData = "ShortCode=SettlementReport,ShowModal=true,ViewName=SettlementReportView";
            this.cmdSettlementSummary.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
            // 
            // c1CommandLink5
            // 
            this.c1CommandLink5.Command = this.cmdStorePerformance;
            this.c1CommandLink5.SortOrder = 6;
            // 
            // cmdStorePerformance
            // 
            this.cmdStorePerformance.Name = "cmdStorePerformance";
            this.cmdStorePerformance.Text = "Store &Performance";
            this.cmdStorePerformance.UserData = "ShortCode=StorePerformanceReport,ShowModal=true,ViewName=StorePerformanceView";
            // 
            // cmdMenuHelp
            // 
            this.cmdMenuHelp.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CommandLink23});
            this.cmdMenuHelp.HideNonRecentLinks = false;
            this.cmdMenuHelp.Name = "cmdMenuHelp";
            this.cmdMenuHelp.Text = "Help";
            this.cmdMenuHelp.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
            // 
            // c1CommandLink23
            // 
            this.c1CommandLink23.Text = "New Command";
            // 
            // cmdItemPriceMgmt
            // 
            this.cmdItemPriceMgmt.Name = "cmdItemPriceMgmt";
            this.cmdItemPriceMgmt.Text = "Item Price Management";
            this.cmdItemPriceMgmt.UserData = "ShortCode=ItemPrice,ShowModal=true,ViewName=ItemPriceView";
            // 
            // cmdStockAudit
            // 
            this.cmdStockAudit.Name = "cmdStockAudit";
            this.cmdStockAudit.Text = "Stock Audit";
            this.cmdStockAudit.UserData = "ShortCode=StockAudit";
            // 
            // cmdSettlementReport
            // 
            this.cmdSettlementReport.Name = "cmdSettlementReport";
            this.cmdSettlementReport.Text = "&Day Settlement";
            this.cmdSettlementReport.UserData = "ShortCode=DaySettlement,ShowModal=true,ViewName=DaySettlementReportView";
            // 
            // cmdSaleAnalysis
            // 
            this.cmdSaleAnalysis.Name = "cmdSaleAnalysis";
            this.cmdSaleAnalysis.Text = "Sa&le Analysis";
            this.cmdSaleAnalysis.UserData = "ShortCode=SaleAnalysis,ShowModal=true,ViewName=PivotLayoutParameter";
            // 
            // cmdStockRegisterMatrix
            // 
            this.cmdStockRegisterMatrix.Name = "cmdStockRegisterMatrix";
            this.cmdStockRegisterMatrix.Text = "Stock &Register Matrix";
            this.cmdStockRegisterMatrix.UserData = "ShortCode=StockMatrixReport,ShowModal=true,ViewName=StockRegisterMatrixView";
            // 
            // cmdGenericFromDateToDate
            // 
            this.cmdGenericFromDateToDate.Name = "cmdGenericFromDateToDate";
            this.cmdGenericFromDateToDate.Text = "Sale Register &Matrix";
            this.cmdGenericFromDateToDate.UserData = "ShortCode=SaleMatrixReport,ShowModal=true,ViewName=GenericFromDateToDateView";
            // 
            // cmdGoodReceiveRegisterMatrix
            // 
            this.cmdGoodReceiveRegisterMatrix.Name = "cmdGoodReceiveRegisterMatrix";
            this.cmdGoodReceiveRegisterMatrix.Text = "Good Re&ceive Register Matrix";
            this.cmdGoodReceiveRegisterMatrix.UserData = "ShortCode=GRCMatrixReport,ShowModal=true,ViewName=GenericFromDateToDateView";
            // 
            // cmdSaleMOPRegister
            // 
            this.cmdSaleMOPRegister.Name = "cmdSaleMOPRegister";
            this.cmdSaleMOPRegister.Text = "Sale MO&P Register";
            this.cmdSaleMOPRegister.UserData = "ShortCode=SaleMOPReport,ShowModal=true,ViewName=GenericFromDateToDateView";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 25);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.navBarReport);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panelPages);
            this.splitContainer1.Size = new System.Drawing.Size(961, 593);
            this.splitContainer1.SplitterDistance = 233;
            this.splitContainer1.TabIndex = 8;
            // 
            // navBarReport
            // 
            this.navBarReport.Controls.Add(this.c1NavBarAnalytics);
            this.navBarReport.Controls.Add(this.c1NavBarReports);
            this.navBarReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.navBarReport.Location = new System.Drawing.Point(0, 0);
            this.navBarReport.Name = "navBarReport";
            this.navBarReport.PanelHeaderFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.navBarReport.Size = new System.Drawing.Size(233, 593);
            this.navBarReport.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.navBarReport.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            // 
            // c1NavBarAnalytics
            // 
            this.c1NavBarAnalytics.Button.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image")));
            this.c1NavBarAnalytics.Button.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.c1NavBarAnalytics.Button.SmallImage = ((System.Drawing.Image)(resources.GetObject("resource.SmallImage")));
            this.c1NavBarAnalytics.Button.Text = "Analytics";
            this.c1NavBarAnalytics.Controls.Add(this.panel4);
            this.c1NavBarAnalytics.Controls.Add(this.panel3);
            this.c1NavBarAnalytics.Controls.Add(this.panel2);
            this.c1NavBarAnalytics.ID = 4;
            this.c1NavBarAnalytics.Name = "c1NavBarAnalytics";
            this.c1NavBarAnalytics.Size = new System.Drawing.Size(231, 463);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.btnPOS);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 80);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(231, 40);
            this.panel4.TabIndex = 8;
            // 
            // btnPOS
            // 
            this.btnPOS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnPOS.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPOS.Location = new System.Drawing.Point(0, 0);
            this.btnPOS.Margin = new System.Windows.Forms.Padding(0, 3, 1, 3);
            this.btnPOS.Name = "btnPOS";
            this.btnPOS.Size = new System.Drawing.Size(231, 40);
            this.btnPOS.TabIndex = 16;
            this.btnPOS.Text = "POS";
            this.btnPOS.UseVisualStyleBackColor = true;
            this.btnPOS.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnPOS.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnPOS.Click += new System.EventHandler(this.btnPOS_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnStock);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 40);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(231, 40);
            this.panel3.TabIndex = 7;
            // 
            // btnStock
            // 
            this.btnStock.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnStock.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStock.Location = new System.Drawing.Point(0, 0);
            this.btnStock.Margin = new System.Windows.Forms.Padding(0, 3, 1, 3);
            this.btnStock.Name = "btnStock";
            this.btnStock.Size = new System.Drawing.Size(231, 40);
            this.btnStock.TabIndex = 16;
            this.btnStock.Text = "Stock";
            this.btnStock.UseVisualStyleBackColor = true;
            this.btnStock.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnStock.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnStock.Click += new System.EventHandler(this.btnStock_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnSale);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(231, 40);
            this.panel2.TabIndex = 6;
            // 
            // btnSale
            // 
            this.btnSale.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSale.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSale.Location = new System.Drawing.Point(0, 0);
            this.btnSale.Margin = new System.Windows.Forms.Padding(0, 3, 1, 3);
            this.btnSale.Name = "btnSale";
            this.btnSale.Size = new System.Drawing.Size(231, 40);
            this.btnSale.TabIndex = 16;
            this.btnSale.Text = "Sale";
            this.btnSale.UseVisualStyleBackColor = false;
            this.btnSale.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnSale.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnSale.Click += new System.EventHandler(this.btnSale_Click);
            // 
            // c1NavBarReports
            // 
            this.c1NavBarReports.Button.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image1")));
            this.c1NavBarReports.Button.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.c1NavBarReports.Button.SmallImage = ((System.Drawing.Image)(resources.GetObject("resource.SmallImage1")));
            this.c1NavBarReports.Button.Text = "Reports";
            this.c1NavBarReports.Controls.Add(this.btnReportLayout);
            this.c1NavBarReports.ID = 5;
            this.c1NavBarReports.Name = "c1NavBarReports";
            this.c1NavBarReports.Size = new System.Drawing.Size(231, 463);
            // 
            // btnReportLayout
            // 
            this.btnReportLayout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReportLayout.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnReportLayout.Location = new System.Drawing.Point(1, 0);
            this.btnReportLayout.Margin = new System.Windows.Forms.Padding(0, 3, 1, 3);
            this.btnReportLayout.Name = "btnReportLayout";
            this.btnReportLayout.Size = new System.Drawing.Size(229, 40);
            this.btnReportLayout.TabIndex = 17;
            this.btnReportLayout.Text = "Report Layouts";
            this.btnReportLayout.UseVisualStyleBackColor = false;
            this.btnReportLayout.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnReportLayout.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnReportLayout.Click += new System.EventHandler(this.btnPOSInvoice_Click);
            // 
            // panelPages
            // 
            this.panelPages.Controls.Add(this.c1DockingTab2);
            this.panelPages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPages.Location = new System.Drawing.Point(0, 0);
            this.panelPages.Name = "panelPages";
            this.panelPages.Size = new System.Drawing.Size(724, 593);
            this.panelPages.TabIndex = 2;
            // 
            // c1DockingTab2
            // 
            this.c1DockingTab2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.c1DockingTab2.CanCloseTabs = true;
            this.c1DockingTab2.Location = new System.Drawing.Point(0, 0);
            this.c1DockingTab2.Name = "c1DockingTab2";
            this.c1DockingTab2.ShowTabList = true;
            this.c1DockingTab2.Size = new System.Drawing.Size(724, 593);
            this.c1DockingTab2.TabIndex = 0;
            this.c1DockingTab2.TabsSpacing = 5;
            this.c1DockingTab2.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2007;
            this.c1DockingTab2.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Blue;
            this.c1DockingTab2.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            // 
            // c1NavBarSectionHeader1
            // 
            this.c1NavBarSectionHeader1.Dock = System.Windows.Forms.DockStyle.Top;
            this.c1NavBarSectionHeader1.Location = new System.Drawing.Point(0, 0);
            this.c1NavBarSectionHeader1.Name = "c1NavBarSectionHeader1";
            this.c1NavBarSectionHeader1.Size = new System.Drawing.Size(231, 19);
            this.c1NavBarSectionHeader1.Text = "c1NavBarSectionHeader1";
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(231, 40);
            this.panel1.TabIndex = 2;
            // 
            // c1NavBarSectionHeader2
            // 
            this.c1NavBarSectionHeader2.Dock = System.Windows.Forms.DockStyle.Top;
            this.c1NavBarSectionHeader2.Location = new System.Drawing.Point(0, 0);
            this.c1NavBarSectionHeader2.Name = "c1NavBarSectionHeader2";
            this.c1NavBarSectionHeader2.Size = new System.Drawing.Size(0, 19);
            this.c1NavBarSectionHeader2.Text = "c1NavBarSectionHeader2";
            // 
            // NPOSBackOffice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panelTop);
            this.Name = "NPOSBackOffice";
            this.Size = new System.Drawing.Size(961, 618);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1MenuCommands)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.navBarReport)).EndInit();
            this.navBarReport.ResumeLayout(false);
            this.c1NavBarAnalytics.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.c1NavBarReports.ResumeLayout(false);
            this.panelPages.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion


        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private C1.Win.C1Command.C1DockingTab c1DockingTab2;
        private System.Windows.Forms.Panel panelPages;
        private C1.Win.C1Command.C1CommandHolder c1MenuCommands;
        private C1.Win.C1Command.C1CommandMenu cmdMenuHOControl;
        private C1.Win.C1Command.C1CommandLink c1CommandLink13;
        private C1.Win.C1Command.C1CommandMenu cmdMenuStoreControl;
        private C1.Win.C1Command.C1CommandMenu cmdMenuPOSControl;
        private C1.Win.C1Command.C1CommandLink c1CommandLink17;
        private C1.Win.C1Command.C1CommandMenu cmdMenuTransactions;
        private C1.Win.C1Command.C1CommandLink cmdlnkGRAdvice;
        private C1.Win.C1Command.C1CommandMenu cmdMenuReports;
        private C1.Win.C1Command.C1CommandMenu cmdMenuHelp;
        private C1.Win.C1Command.C1CommandLink c1CommandLink23;
        private C1.Win.C1Command.C1CommandLink c1CommandLink24;
        private C1.Win.C1Command.C1Command cmdItems;
        private C1.Win.C1Command.C1CommandLink c1CommandLink25;
        private C1.Win.C1Command.C1Command cmdMOP;
        private C1.Win.C1Command.C1CommandLink c1CommandLink26;
        private C1.Win.C1Command.C1CommandLink c1CommandLink27;
        private C1.Win.C1Command.C1Command cmdSettlement;
        private C1.Win.C1Command.C1CommandLink c1CommandLink28;
        private C1.Win.C1Command.C1Command cmdDiscount;
        private C1.Win.C1Command.C1CommandLink c1CommandLink29;
        private C1.Win.C1Command.C1Command cmdPromotions;
        private C1.Win.C1Command.C1CommandLink c1CommandLink30;
        private C1.Win.C1Command.C1Command cmdDocumentNumbering;
        private C1.Win.C1Command.C1CommandLink c1CommandLink31;
        private C1.Win.C1Command.C1Command cmdSalesPerson;
        private C1.Win.C1Command.C1CommandLink c1CommandLink33;
        private C1.Win.C1Command.C1Command cmdStockPoint;
        private C1.Win.C1Command.C1Command cmdItemPriceMgmt;
        private C1.Win.C1Command.C1CommandLink c1CommandLink36;
        private C1.Win.C1Command.C1Command cmdCurrency;
        private C1.Win.C1Command.C1Command cmdPOSSetting;
        private C1.Win.C1Command.C1Command cmdCustomer;
        private C1.Win.C1Command.C1CommandLink cmdlnkGoodsReceive;
        private C1.Win.C1Command.C1Command cmdGoodsReceive;
        private C1.Win.C1Command.C1CommandLink cmdlnkGoodsReturn;
        private C1.Win.C1Command.C1Command cmdReturnGoods;
        private C1.Win.C1Command.C1CommandLink c1CommandLink40;
        private C1.Win.C1Command.C1Command cmdStockPointTransfer;
        private C1.Win.C1Command.C1Command cmdStockAudit;
        private C1.Win.C1Command.C1CommandLink c1CommandLink8;
        private C1.Win.C1Command.C1CommandLink c1CommandLink9;
        private C1.Win.C1Command.C1Command cmdReason;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem HOControlToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem myStoreToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem itemMasterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem modeOfPaymentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem vATToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem chargeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem discountToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem promotionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem documentNumberingSchementToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reasonToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem StoreControlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem customerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem salesPersonToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stockPointToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem currencyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem POSControlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pOSSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem billModificationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem TransactionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem goodReceiveAdviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem goodsReceiveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem goodsReturnToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settlementToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stockPointTransferToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem physicalStockAuditToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem auditJournalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cycleCountToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saleTreeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dailySummeryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem drawerSummeryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saleStockToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem goodReceiveAdviceRegisterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settlementSummeryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem storePerformanceToolStripMenuItem;
        private C1.Win.C1Command.C1NavBarPanel c1NavBarAnalytics;
        private System.Windows.Forms.Panel panel4;
        private C1.Win.C1Input.C1Button btnPOS;
        private System.Windows.Forms.Panel panel3;
        private C1.Win.C1Input.C1Button btnStock;
        private System.Windows.Forms.Panel panel2;
        private C1.Win.C1Input.C1Button btnSale;
        private C1.Win.C1Command.C1NavBar navBarReport;
        private C1.Win.C1Command.C1NavBarSectionHeader c1NavBarSectionHeader1;
        private System.Windows.Forms.Panel panel1;
        private C1.Win.C1Command.C1NavBarPanel c1NavBarReports;
        private C1.Win.C1Command.C1NavBarSectionHeader c1NavBarSectionHeader2;
        private C1.Win.C1Input.C1Button btnReportLayout;
        private System.Windows.Forms.ToolStripMenuItem billRegisterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem barcodeHistoryToolStripMenuItem;
        private C1.Win.C1Command.C1CommandLink cmdlnkSettlement;
        private C1.Win.C1Command.C1CommandLink cmdLnkSaleTreeReport;
        private C1.Win.C1Command.C1Command cmdSaleTreeReport;
        private C1.Win.C1Command.C1CommandLink cmdLnkDailySummaryReport;
        private C1.Win.C1Command.C1Command cmdDailySummaryReport;
        private C1.Win.C1Command.C1Command cmdSettlementReport;
        private C1.Win.C1Command.C1CommandLink cmdLnkDrawerSummary;
        private C1.Win.C1Command.C1CommandMenu cmdDrawerSummary;
        private C1.Win.C1Command.C1CommandLink cmdLnkSettlementSummary;
        private C1.Win.C1Command.C1CommandMenu cmdSettlementSummary;
        private C1.Win.C1Command.C1CommandLink cmdLnkSaleStock;
        private C1.Win.C1Command.C1Command cmdSaleStock;
        private C1.Win.C1Command.C1Command cmdCharge;
        private C1.Win.C1Command.C1CommandLink cmdLnkGoodReceiveAdviceRegister;
        private C1.Win.C1Command.C1Command cmdGoodReceiveAdviceRegister;
        private C1.Win.C1Command.C1Command cmdVAT;
        private C1.Win.C1Command.C1CommandLink c1CommandLink1;
        private C1.Win.C1Command.C1CommandMenu cmdMenuStockAudit;
        private C1.Win.C1Command.C1CommandLink c1CommandLink3;
        private C1.Win.C1Command.C1Command cmdStockAuditJournal;
        private C1.Win.C1Command.C1CommandLink c1CommandLink2;
        private C1.Win.C1Command.C1Command cmdStockAuditCycleCount;
        private C1.Win.C1Command.C1CommandLink c1CommandLink4;
        private C1.Win.C1Command.C1Command c1Command1;
        private C1.Win.C1Command.C1CommandLink c1CommandLink5;
        private C1.Win.C1Command.C1Command cmdStorePerformance;
        private C1.Win.C1Command.C1Command cmdSaleAnalysis;
        private C1.Win.C1Command.C1Command cmdStockRegisterMatrix;
        private C1.Win.C1Command.C1Command cmdGenericFromDateToDate;
        private C1.Win.C1Command.C1Command cmdGoodReceiveRegisterMatrix;
        private C1.Win.C1Command.C1Command cmdSaleMOPRegister;
        private C1.Win.C1Command.C1Command cmdMyStore;
        private C1.Win.C1Command.C1Command cmdGRAdvice;
        private System.Windows.Forms.ToolStripMenuItem goodsReturnPacketToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cmdStockAuditPlan;
        private System.Windows.Forms.ToolStripMenuItem itemPriceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem giftVoucherIssueToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem depositRefundToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pettyCashToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem purchaseToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem purchaseReturnToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem barcodePrintingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem customerOutStandingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem taxSummaryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pOSOrderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem giftVoucherRevertToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sMSNotificationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem TransferOrderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eMRToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem emrTransactionHistoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pOSSessionManagerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem payInOutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem paymentDropToolStripMenuItem;
    }
}
