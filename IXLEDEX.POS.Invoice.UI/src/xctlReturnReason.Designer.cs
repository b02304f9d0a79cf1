namespace IXLEDEX.POS.Invoice.UI
{
    partial class xctlReturnReason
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
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            this.POSBillItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.txtReason = new System.Windows.Forms.TextBox();
            this.gvReturnReason = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colItemInfo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPromotionInfo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSerialNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIsPromoEligible = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPOSBillItemId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPOSBillId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPOSSessionId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colItemId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBarCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colItemName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colItemNameDisplay = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colItemShortName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDivision = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSection = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDepartment = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colArticle = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colQty = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRtQty = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMRP = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRSP = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIPP = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIPA = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colESP = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMRPAmt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBasicAmt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPromoAmt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colGrossAmt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIDiscountDisplay = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIDiscountAmt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSalePrice = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIGrossAmt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMDiscountAmt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDiscountAmt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNetAmt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIsPriceIncludesTax = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTaxDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTaxPercent = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTaxAmt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTaxableAmt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colVATId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colVATBasis = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIDiscountId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIDiscountDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIDiscountBasis = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIDiscountFactor = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMDiscountDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMDiscountBasis = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMDiscountFactor = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPromoCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPromoNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPromoName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPromoStartDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPromoEndDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPromoStartTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPromoEndTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPromoAdvtMedia = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPromoSlabRangeFrom = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPromoSlabRangeTo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPromoBenefit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRefPOSBillItemId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSalesPersonId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSalesPersonName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRemarks = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPromoBuySatisfied = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPromoGetSatisfied = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPromoDiscountType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPromoDiscountFactor = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPromoDiscountPriceBasis = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReturnMode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIsInventoryItem = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLPDiscountBenefitId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLPDiscountBenefit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLPPointBenefitId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLPPointBenefit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMGrossAmt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLPDiscountAmt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLPAmountSpendFactor = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLPPointEarnedFactor = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLPPointsCalculated = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLPDiscountFactor = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRefPOSBillCustomerId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRefPOSBillCustomerName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRefPOSBillCardNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colChargeTaxExtra = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colExTaxAmt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNegativeStockAlert = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIsBillDiscountApplicable = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDeliverySlipId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSlipNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDeliverySlipItemId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDSHeaderRemarks = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colItemDiscountLevel = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIsDSDiscountApplicable = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCat1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCat2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCat3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCat4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCat5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCat6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPOSOrderId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPOSOrderNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPOSOrderItemId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOrderItemId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPOSOrderItemRate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPOSReturnBehavior = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBackCalculatedDiscountPercentage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInvalidDiscountReason = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colItemPromoSatisfied = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBillPromoSatisfied = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLoyaltySatisfied = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPromoColoringMode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReturnReason = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repItembtnReturnReason = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.colRowError = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRowState = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTable = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colItemArray = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colHasErrors = new DevExpress.XtraGrid.Columns.GridColumn();
            this.xctlIReturnReason = new DevExpress.XtraGrid.GridControl();
            this.repositoryItemButtonEditReturnReason = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.lnkApplyAll = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.POSBillItemBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvReturnReason)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItembtnReturnReason)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xctlIReturnReason)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditReturnReason)).BeginInit();
            this.SuspendLayout();
            // 
            // POSBillItemBindingSource
            // 
            this.POSBillItemBindingSource.DataSource = typeof(IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillItem);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(530, 391);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 28);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "&OK";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(611, 391);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 28);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            // 
            // txtReason
            // 
            this.txtReason.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtReason.Enabled = false;
            this.txtReason.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txtReason.Location = new System.Drawing.Point(8, 333);
            this.txtReason.Multiline = true;
            this.txtReason.Name = "txtReason";
            this.txtReason.Size = new System.Drawing.Size(680, 45);
            this.txtReason.TabIndex = 1;
            this.txtReason.TabStop = false;
            // 
            // gvReturnReason
            // 
            this.gvReturnReason.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colItemInfo,
            this.colPromotionInfo,
            this.colSerialNo,
            this.colIsPromoEligible,
            this.colPOSBillItemId,
            this.colPOSBillId,
            this.colPOSSessionId,
            this.colItemId,
            this.colBarCode,
            this.colItemName,
            this.colItemNameDisplay,
            this.colItemShortName,
            this.colDivision,
            this.colSection,
            this.colDepartment,
            this.colArticle,
            this.colQty,
            this.colRtQty,
            this.colMRP,
            this.colRSP,
            this.colIPP,
            this.colIPA,
            this.colESP,
            this.colMRPAmt,
            this.colBasicAmt,
            this.colPromoAmt,
            this.colGrossAmt,
            this.colIDiscountDisplay,
            this.colIDiscountAmt,
            this.colSalePrice,
            this.colIGrossAmt,
            this.colMDiscountAmt,
            this.colDiscountAmt,
            this.colNetAmt,
            this.colIsPriceIncludesTax,
            this.colTaxDescription,
            this.colTaxPercent,
            this.colTaxAmt,
            this.colTaxableAmt,
            this.colVATId,
            this.colVATBasis,
            this.colIDiscountId,
            this.colIDiscountDesc,
            this.colIDiscountBasis,
            this.colIDiscountFactor,
            this.colMDiscountDesc,
            this.colMDiscountBasis,
            this.colMDiscountFactor,
            this.colPromoCode,
            this.colPromoNo,
            this.colPromoName,
            this.colPromoStartDate,
            this.colPromoEndDate,
            this.colPromoStartTime,
            this.colPromoEndTime,
            this.colPromoAdvtMedia,
            this.colPromoSlabRangeFrom,
            this.colPromoSlabRangeTo,
            this.colPromoBenefit,
            this.colRefPOSBillItemId,
            this.colSalesPersonId,
            this.colSalesPersonName,
            this.colRemarks,
            this.colPromoBuySatisfied,
            this.colPromoGetSatisfied,
            this.colPromoDiscountType,
            this.colPromoDiscountFactor,
            this.colPromoDiscountPriceBasis,
            this.colReturnMode,
            this.colIsInventoryItem,
            this.colLPDiscountBenefitId,
            this.colLPDiscountBenefit,
            this.colLPPointBenefitId,
            this.colLPPointBenefit,
            this.colMGrossAmt,
            this.colLPDiscountAmt,
            this.colLPAmountSpendFactor,
            this.colLPPointEarnedFactor,
            this.colLPPointsCalculated,
            this.colLPDiscountFactor,
            this.colRefPOSBillCustomerId,
            this.colRefPOSBillCustomerName,
            this.colRefPOSBillCardNo,
            this.colChargeTaxExtra,
            this.colExTaxAmt,
            this.colNegativeStockAlert,
            this.colIsBillDiscountApplicable,
            this.colDeliverySlipId,
            this.colSlipNo,
            this.colDeliverySlipItemId,
            this.colDSHeaderRemarks,
            this.colItemDiscountLevel,
            this.colIsDSDiscountApplicable,
            this.colCat1,
            this.colCat2,
            this.colCat3,
            this.colCat4,
            this.colCat5,
            this.colCat6,
            this.colPOSOrderId,
            this.colPOSOrderNo,
            this.colPOSOrderItemId,
            this.colOrderItemId,
            this.colPOSOrderItemRate,
            this.colPOSReturnBehavior,
            this.colBackCalculatedDiscountPercentage,
            this.colInvalidDiscountReason,
            this.colItemPromoSatisfied,
            this.colBillPromoSatisfied,
            this.colLoyaltySatisfied,
            this.colPromoColoringMode,
            this.colReturnReason,
            this.colRowError,
            this.colRowState,
            this.colTable,
            this.colItemArray,
            this.colHasErrors});
            this.gvReturnReason.GridControl = this.xctlIReturnReason;
            this.gvReturnReason.Name = "gvReturnReason";
            this.gvReturnReason.OptionsView.ShowGroupPanel = false;
            // 
            // colItemInfo
            // 
            this.colItemInfo.FieldName = "ItemInfo";
            this.colItemInfo.Name = "colItemInfo";
            // 
            // colPromotionInfo
            // 
            this.colPromotionInfo.FieldName = "PromotionInfo";
            this.colPromotionInfo.Name = "colPromotionInfo";
            // 
            // colSerialNo
            // 
            this.colSerialNo.FieldName = "SerialNo";
            this.colSerialNo.Name = "colSerialNo";
            // 
            // colIsPromoEligible
            // 
            this.colIsPromoEligible.FieldName = "IsPromoEligible";
            this.colIsPromoEligible.Name = "colIsPromoEligible";
            // 
            // colPOSBillItemId
            // 
            this.colPOSBillItemId.FieldName = "POSBillItemId";
            this.colPOSBillItemId.Name = "colPOSBillItemId";
            // 
            // colPOSBillId
            // 
            this.colPOSBillId.FieldName = "POSBillId";
            this.colPOSBillId.Name = "colPOSBillId";
            // 
            // colPOSSessionId
            // 
            this.colPOSSessionId.FieldName = "POSSessionId";
            this.colPOSSessionId.Name = "colPOSSessionId";
            // 
            // colItemId
            // 
            this.colItemId.FieldName = "ItemId";
            this.colItemId.Name = "colItemId";
            // 
            // colBarCode
            // 
            this.colBarCode.Caption = "Barcode";
            this.colBarCode.FieldName = "BarCode";
            this.colBarCode.Name = "colBarCode";
            this.colBarCode.OptionsColumn.AllowEdit = false;
            this.colBarCode.OptionsColumn.ReadOnly = true;
            this.colBarCode.Visible = true;
            this.colBarCode.VisibleIndex = 0;
            this.colBarCode.Width = 156;
            // 
            // colItemName
            // 
            this.colItemName.Caption = "Item Name";
            this.colItemName.FieldName = "ItemName";
            this.colItemName.Name = "colItemName";
            this.colItemName.OptionsColumn.AllowEdit = false;
            this.colItemName.OptionsColumn.ReadOnly = true;
            this.colItemName.Visible = true;
            this.colItemName.VisibleIndex = 1;
            this.colItemName.Width = 303;
            // 
            // colItemNameDisplay
            // 
            this.colItemNameDisplay.Caption = "Item Name";
            this.colItemNameDisplay.FieldName = "ItemNameDisplay";
            this.colItemNameDisplay.Name = "colItemNameDisplay";
            this.colItemNameDisplay.OptionsColumn.AllowEdit = false;
            // 
            // colItemShortName
            // 
            this.colItemShortName.FieldName = "ItemShortName";
            this.colItemShortName.Name = "colItemShortName";
            // 
            // colDivision
            // 
            this.colDivision.FieldName = "Division";
            this.colDivision.Name = "colDivision";
            // 
            // colSection
            // 
            this.colSection.FieldName = "Section";
            this.colSection.Name = "colSection";
            // 
            // colDepartment
            // 
            this.colDepartment.FieldName = "Department";
            this.colDepartment.Name = "colDepartment";
            // 
            // colArticle
            // 
            this.colArticle.FieldName = "Article";
            this.colArticle.Name = "colArticle";
            // 
            // colQty
            // 
            this.colQty.AppearanceHeader.Options.UseTextOptions = true;
            this.colQty.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colQty.Caption = "Qty.";
            this.colQty.FieldName = "Qty";
            this.colQty.Name = "colQty";
            this.colQty.OptionsColumn.AllowEdit = false;
            this.colQty.OptionsColumn.ReadOnly = true;
            this.colQty.Visible = true;
            this.colQty.VisibleIndex = 2;
            this.colQty.Width = 108;
            // 
            // colRtQty
            // 
            this.colRtQty.Caption = "Returned Qty";
            this.colRtQty.FieldName = "RtQty";
            this.colRtQty.Name = "colRtQty";
            this.colRtQty.OptionsColumn.AllowEdit = false;
            // 
            // colMRP
            // 
            this.colMRP.FieldName = "MRP";
            this.colMRP.Name = "colMRP";
            // 
            // colRSP
            // 
            this.colRSP.FieldName = "RSP";
            this.colRSP.Name = "colRSP";
            // 
            // colIPP
            // 
            this.colIPP.FieldName = "IPP";
            this.colIPP.Name = "colIPP";
            // 
            // colIPA
            // 
            this.colIPA.FieldName = "IPA";
            this.colIPA.Name = "colIPA";
            // 
            // colESP
            // 
            this.colESP.FieldName = "ESP";
            this.colESP.Name = "colESP";
            // 
            // colMRPAmt
            // 
            this.colMRPAmt.FieldName = "MRPAmt";
            this.colMRPAmt.Name = "colMRPAmt";
            // 
            // colBasicAmt
            // 
            this.colBasicAmt.FieldName = "BasicAmt";
            this.colBasicAmt.Name = "colBasicAmt";
            // 
            // colPromoAmt
            // 
            this.colPromoAmt.FieldName = "PromoAmt";
            this.colPromoAmt.Name = "colPromoAmt";
            // 
            // colGrossAmt
            // 
            this.colGrossAmt.AppearanceHeader.Options.UseTextOptions = true;
            this.colGrossAmt.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colGrossAmt.Caption = "Gross Amt";
            this.colGrossAmt.FieldName = "GrossAmt";
            this.colGrossAmt.Name = "colGrossAmt";
            this.colGrossAmt.OptionsColumn.AllowEdit = false;
            this.colGrossAmt.OptionsColumn.ReadOnly = true;
            this.colGrossAmt.Visible = true;
            this.colGrossAmt.VisibleIndex = 3;
            this.colGrossAmt.Width = 135;
            // 
            // colIDiscountDisplay
            // 
            this.colIDiscountDisplay.FieldName = "IDiscountDisplay";
            this.colIDiscountDisplay.Name = "colIDiscountDisplay";
            // 
            // colIDiscountAmt
            // 
            this.colIDiscountAmt.FieldName = "IDiscountAmt";
            this.colIDiscountAmt.Name = "colIDiscountAmt";
            // 
            // colSalePrice
            // 
            this.colSalePrice.FieldName = "SalePrice";
            this.colSalePrice.Name = "colSalePrice";
            // 
            // colIGrossAmt
            // 
            this.colIGrossAmt.FieldName = "IGrossAmt";
            this.colIGrossAmt.Name = "colIGrossAmt";
            // 
            // colMDiscountAmt
            // 
            this.colMDiscountAmt.FieldName = "MDiscountAmt";
            this.colMDiscountAmt.Name = "colMDiscountAmt";
            // 
            // colDiscountAmt
            // 
            this.colDiscountAmt.FieldName = "DiscountAmt";
            this.colDiscountAmt.Name = "colDiscountAmt";
            // 
            // colNetAmt
            // 
            this.colNetAmt.FieldName = "NetAmt";
            this.colNetAmt.Name = "colNetAmt";
            // 
            // colIsPriceIncludesTax
            // 
            this.colIsPriceIncludesTax.FieldName = "IsPriceIncludesTax";
            this.colIsPriceIncludesTax.Name = "colIsPriceIncludesTax";
            // 
            // colTaxDescription
            // 
            this.colTaxDescription.FieldName = "TaxDescription";
            this.colTaxDescription.Name = "colTaxDescription";
            // 
            // colTaxPercent
            // 
            this.colTaxPercent.FieldName = "TaxPercent";
            this.colTaxPercent.Name = "colTaxPercent";
            // 
            // colTaxAmt
            // 
            this.colTaxAmt.FieldName = "TaxAmt";
            this.colTaxAmt.Name = "colTaxAmt";
            // 
            // colTaxableAmt
            // 
            this.colTaxableAmt.FieldName = "TaxableAmt";
            this.colTaxableAmt.Name = "colTaxableAmt";
            // 
            // colVATId
            // 
            this.colVATId.FieldName = "VATId";
            this.colVATId.Name = "colVATId";
            // 
            // colVATBasis
            // 
            this.colVATBasis.FieldName = "VATBasis";
            this.colVATBasis.Name = "colVATBasis";
            // 
            // colIDiscountId
            // 
            this.colIDiscountId.FieldName = "IDiscountId";
            this.colIDiscountId.Name = "colIDiscountId";
            // 
            // colIDiscountDesc
            // 
            this.colIDiscountDesc.FieldName = "IDiscountDesc";
            this.colIDiscountDesc.Name = "colIDiscountDesc";
            // 
            // colIDiscountBasis
            // 
            this.colIDiscountBasis.FieldName = "IDiscountBasis";
            this.colIDiscountBasis.Name = "colIDiscountBasis";
            // 
            // colIDiscountFactor
            // 
            this.colIDiscountFactor.FieldName = "IDiscountFactor";
            this.colIDiscountFactor.Name = "colIDiscountFactor";
            // 
            // colMDiscountDesc
            // 
            this.colMDiscountDesc.FieldName = "MDiscountDesc";
            this.colMDiscountDesc.Name = "colMDiscountDesc";
            // 
            // colMDiscountBasis
            // 
            this.colMDiscountBasis.FieldName = "MDiscountBasis";
            this.colMDiscountBasis.Name = "colMDiscountBasis";
            // 
            // colMDiscountFactor
            // 
            this.colMDiscountFactor.FieldName = "MDiscountFactor";
            this.colMDiscountFactor.Name = "colMDiscountFactor";
            // 
            // colPromoCode
            // 
            this.colPromoCode.FieldName = "PromoCode";
            this.colPromoCode.Name = "colPromoCode";
            // 
            // colPromoNo
            // 
            this.colPromoNo.FieldName = "PromoNo";
            this.colPromoNo.Name = "colPromoNo";
            // 
            // colPromoName
            // 
            this.colPromoName.FieldName = "PromoName";
            this.colPromoName.Name = "colPromoName";
            // 
            // colPromoStartDate
            // 
            this.colPromoStartDate.FieldName = "PromoStartDate";
            this.colPromoStartDate.Name = "colPromoStartDate";
            // 
            // colPromoEndDate
            // 
            this.colPromoEndDate.FieldName = "PromoEndDate";
            this.colPromoEndDate.Name = "colPromoEndDate";
            // 
            // colPromoStartTime
            // 
            this.colPromoStartTime.FieldName = "PromoStartTime";
            this.colPromoStartTime.Name = "colPromoStartTime";
            // 
            // colPromoEndTime
            // 
            this.colPromoEndTime.FieldName = "PromoEndTime";
            this.colPromoEndTime.Name = "colPromoEndTime";
            // 
            // colPromoAdvtMedia
            // 
            this.colPromoAdvtMedia.FieldName = "PromoAdvtMedia";
            this.colPromoAdvtMedia.Name = "colPromoAdvtMedia";
            // 
            // colPromoSlabRangeFrom
            // 
            this.colPromoSlabRangeFrom.FieldName = "PromoSlabRangeFrom";
            this.colPromoSlabRangeFrom.Name = "colPromoSlabRangeFrom";
            // 
            // colPromoSlabRangeTo
            // 
            this.colPromoSlabRangeTo.FieldName = "PromoSlabRangeTo";
            this.colPromoSlabRangeTo.Name = "colPromoSlabRangeTo";
            // 
            // colPromoBenefit
            // 
            this.colPromoBenefit.FieldName = "PromoBenefit";
            this.colPromoBenefit.Name = "colPromoBenefit";
            // 
            // colRefPOSBillItemId
            // 
            this.colRefPOSBillItemId.FieldName = "RefPOSBillItemId";
            this.colRefPOSBillItemId.Name = "colRefPOSBillItemId";
            // 
            // colSalesPersonId
            // 
            this.colSalesPersonId.FieldName = "SalesPersonId";
            this.colSalesPersonId.Name = "colSalesPersonId";
            // 
            // colSalesPersonName
            // 
            this.colSalesPersonName.FieldName = "SalesPersonName";
            this.colSalesPersonName.Name = "colSalesPersonName";
            // 
            // colRemarks
            // 
            this.colRemarks.FieldName = "Remarks";
            this.colRemarks.Name = "colRemarks";
            // 
            // colPromoBuySatisfied
            // 
            this.colPromoBuySatisfied.FieldName = "PromoBuySatisfied";
            this.colPromoBuySatisfied.Name = "colPromoBuySatisfied";
            // 
            // colPromoGetSatisfied
            // 
            this.colPromoGetSatisfied.FieldName = "PromoGetSatisfied";
            this.colPromoGetSatisfied.Name = "colPromoGetSatisfied";
            // 
            // colPromoDiscountType
            // 
            this.colPromoDiscountType.FieldName = "PromoDiscountType";
            this.colPromoDiscountType.Name = "colPromoDiscountType";
            // 
            // colPromoDiscountFactor
            // 
            this.colPromoDiscountFactor.FieldName = "PromoDiscountFactor";
            this.colPromoDiscountFactor.Name = "colPromoDiscountFactor";
            // 
            // colPromoDiscountPriceBasis
            // 
            this.colPromoDiscountPriceBasis.FieldName = "PromoDiscountPriceBasis";
            this.colPromoDiscountPriceBasis.Name = "colPromoDiscountPriceBasis";
            // 
            // colReturnMode
            // 
            this.colReturnMode.FieldName = "ReturnMode";
            this.colReturnMode.Name = "colReturnMode";
            // 
            // colIsInventoryItem
            // 
            this.colIsInventoryItem.FieldName = "IsInventoryItem";
            this.colIsInventoryItem.Name = "colIsInventoryItem";
            // 
            // colLPDiscountBenefitId
            // 
            this.colLPDiscountBenefitId.FieldName = "LPDiscountBenefitId";
            this.colLPDiscountBenefitId.Name = "colLPDiscountBenefitId";
            // 
            // colLPDiscountBenefit
            // 
            this.colLPDiscountBenefit.FieldName = "LPDiscountBenefit";
            this.colLPDiscountBenefit.Name = "colLPDiscountBenefit";
            // 
            // colLPPointBenefitId
            // 
            this.colLPPointBenefitId.FieldName = "LPPointBenefitId";
            this.colLPPointBenefitId.Name = "colLPPointBenefitId";
            // 
            // colLPPointBenefit
            // 
            this.colLPPointBenefit.FieldName = "LPPointBenefit";
            this.colLPPointBenefit.Name = "colLPPointBenefit";
            // 
            // colMGrossAmt
            // 
            this.colMGrossAmt.FieldName = "MGrossAmt";
            this.colMGrossAmt.Name = "colMGrossAmt";
            // 
            // colLPDiscountAmt
            // 
            this.colLPDiscountAmt.FieldName = "LPDiscountAmt";
            this.colLPDiscountAmt.Name = "colLPDiscountAmt";
            // 
            // colLPAmountSpendFactor
            // 
            this.colLPAmountSpendFactor.FieldName = "LPAmountSpendFactor";
            this.colLPAmountSpendFactor.Name = "colLPAmountSpendFactor";
            // 
            // colLPPointEarnedFactor
            // 
            this.colLPPointEarnedFactor.FieldName = "LPPointEarnedFactor";
            this.colLPPointEarnedFactor.Name = "colLPPointEarnedFactor";
            // 
            // colLPPointsCalculated
            // 
            this.colLPPointsCalculated.FieldName = "LPPointsCalculated";
            this.colLPPointsCalculated.Name = "colLPPointsCalculated";
            // 
            // colLPDiscountFactor
            // 
            this.colLPDiscountFactor.FieldName = "LPDiscountFactor";
            this.colLPDiscountFactor.Name = "colLPDiscountFactor";
            // 
            // colRefPOSBillCustomerId
            // 
            this.colRefPOSBillCustomerId.FieldName = "RefPOSBillCustomerId";
            this.colRefPOSBillCustomerId.Name = "colRefPOSBillCustomerId";
            // 
            // colRefPOSBillCustomerName
            // 
            this.colRefPOSBillCustomerName.FieldName = "RefPOSBillCustomerName";
            this.colRefPOSBillCustomerName.Name = "colRefPOSBillCustomerName";
            // 
            // colRefPOSBillCardNo
            // 
            this.colRefPOSBillCardNo.FieldName = "RefPOSBillCardNo";
            this.colRefPOSBillCardNo.Name = "colRefPOSBillCardNo";
            // 
            // colChargeTaxExtra
            // 
            this.colChargeTaxExtra.FieldName = "ChargeTaxExtra";
            this.colChargeTaxExtra.Name = "colChargeTaxExtra";
            // 
            // colExTaxAmt
            // 
            this.colExTaxAmt.FieldName = "ExTaxAmt";
            this.colExTaxAmt.Name = "colExTaxAmt";
            // 
            // colNegativeStockAlert
            // 
            this.colNegativeStockAlert.FieldName = "NegativeStockAlert";
            this.colNegativeStockAlert.Name = "colNegativeStockAlert";
            // 
            // colIsBillDiscountApplicable
            // 
            this.colIsBillDiscountApplicable.FieldName = "IsBillDiscountApplicable";
            this.colIsBillDiscountApplicable.Name = "colIsBillDiscountApplicable";
            // 
            // colDeliverySlipId
            // 
            this.colDeliverySlipId.FieldName = "DeliverySlipId";
            this.colDeliverySlipId.Name = "colDeliverySlipId";
            // 
            // colSlipNo
            // 
            this.colSlipNo.FieldName = "SlipNo";
            this.colSlipNo.Name = "colSlipNo";
            // 
            // colDeliverySlipItemId
            // 
            this.colDeliverySlipItemId.FieldName = "DeliverySlipItemId";
            this.colDeliverySlipItemId.Name = "colDeliverySlipItemId";
            // 
            // colDSHeaderRemarks
            // 
            this.colDSHeaderRemarks.FieldName = "DSHeaderRemarks";
            this.colDSHeaderRemarks.Name = "colDSHeaderRemarks";
            // 
            // colItemDiscountLevel
            // 
            this.colItemDiscountLevel.FieldName = "ItemDiscountLevel";
            this.colItemDiscountLevel.Name = "colItemDiscountLevel";
            // 
            // colIsDSDiscountApplicable
            // 
            this.colIsDSDiscountApplicable.FieldName = "IsDSDiscountApplicable";
            this.colIsDSDiscountApplicable.Name = "colIsDSDiscountApplicable";
            // 
            // colCat1
            // 
            this.colCat1.FieldName = "Cat1";
            this.colCat1.Name = "colCat1";
            // 
            // colCat2
            // 
            this.colCat2.FieldName = "Cat2";
            this.colCat2.Name = "colCat2";
            // 
            // colCat3
            // 
            this.colCat3.FieldName = "Cat3";
            this.colCat3.Name = "colCat3";
            // 
            // colCat4
            // 
            this.colCat4.FieldName = "Cat4";
            this.colCat4.Name = "colCat4";
            // 
            // colCat5
            // 
            this.colCat5.FieldName = "Cat5";
            this.colCat5.Name = "colCat5";
            // 
            // colCat6
            // 
            this.colCat6.FieldName = "Cat6";
            this.colCat6.Name = "colCat6";
            // 
            // colPOSOrderId
            // 
            this.colPOSOrderId.FieldName = "POSOrderId";
            this.colPOSOrderId.Name = "colPOSOrderId";
            // 
            // colPOSOrderNo
            // 
            this.colPOSOrderNo.FieldName = "POSOrderNo";
            this.colPOSOrderNo.Name = "colPOSOrderNo";
            // 
            // colPOSOrderItemId
            // 
            this.colPOSOrderItemId.FieldName = "POSOrderItemId";
            this.colPOSOrderItemId.Name = "colPOSOrderItemId";
            // 
            // colOrderItemId
            // 
            this.colOrderItemId.FieldName = "OrderItemId";
            this.colOrderItemId.Name = "colOrderItemId";
            // 
            // colPOSOrderItemRate
            // 
            this.colPOSOrderItemRate.FieldName = "POSOrderItemRate";
            this.colPOSOrderItemRate.Name = "colPOSOrderItemRate";
            // 
            // colPOSReturnBehavior
            // 
            this.colPOSReturnBehavior.FieldName = "POSReturnBehavior";
            this.colPOSReturnBehavior.Name = "colPOSReturnBehavior";
            // 
            // colBackCalculatedDiscountPercentage
            // 
            this.colBackCalculatedDiscountPercentage.FieldName = "BackCalculatedDiscountPercentage";
            this.colBackCalculatedDiscountPercentage.Name = "colBackCalculatedDiscountPercentage";
            // 
            // colInvalidDiscountReason
            // 
            this.colInvalidDiscountReason.FieldName = "InvalidDiscountReason";
            this.colInvalidDiscountReason.Name = "colInvalidDiscountReason";
            // 
            // colItemPromoSatisfied
            // 
            this.colItemPromoSatisfied.FieldName = "ItemPromoSatisfied";
            this.colItemPromoSatisfied.Name = "colItemPromoSatisfied";
            // 
            // colBillPromoSatisfied
            // 
            this.colBillPromoSatisfied.FieldName = "BillPromoSatisfied";
            this.colBillPromoSatisfied.Name = "colBillPromoSatisfied";
            // 
            // colLoyaltySatisfied
            // 
            this.colLoyaltySatisfied.FieldName = "LoyaltySatisfied";
            this.colLoyaltySatisfied.Name = "colLoyaltySatisfied";
            // 
            // colPromoColoringMode
            // 
            this.colPromoColoringMode.FieldName = "PromoColoringMode";
            this.colPromoColoringMode.Name = "colPromoColoringMode";
            // 
            // colReturnReason
            // 
            this.colReturnReason.Caption = "Reason";
            this.colReturnReason.ColumnEdit = this.repItembtnReturnReason;
            this.colReturnReason.FieldName = "ReturnReason";
            this.colReturnReason.Name = "colReturnReason";
            this.colReturnReason.Visible = true;
            this.colReturnReason.VisibleIndex = 4;
            this.colReturnReason.Width = 462;
            // 
            // repItembtnReturnReason
            // 
            this.repItembtnReturnReason.AutoHeight = false;
            this.repItembtnReturnReason.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis, "", 2, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", null, null, true),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete, "", 2, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, "", null, null, true)});
            this.repItembtnReturnReason.Name = "repItembtnReturnReason";
            this.repItembtnReturnReason.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // colRowError
            // 
            this.colRowError.FieldName = "RowError";
            this.colRowError.Name = "colRowError";
            // 
            // colRowState
            // 
            this.colRowState.FieldName = "RowState";
            this.colRowState.Name = "colRowState";
            this.colRowState.OptionsColumn.ReadOnly = true;
            // 
            // colTable
            // 
            this.colTable.FieldName = "Table";
            this.colTable.Name = "colTable";
            this.colTable.OptionsColumn.ReadOnly = true;
            // 
            // colItemArray
            // 
            this.colItemArray.FieldName = "ItemArray";
            this.colItemArray.Name = "colItemArray";
            // 
            // colHasErrors
            // 
            this.colHasErrors.FieldName = "HasErrors";
            this.colHasErrors.Name = "colHasErrors";
            this.colHasErrors.OptionsColumn.ReadOnly = true;
            // 
            // xctlIReturnReason
            // 
            this.xctlIReturnReason.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xctlIReturnReason.DataSource = this.POSBillItemBindingSource;
            this.xctlIReturnReason.Location = new System.Drawing.Point(8, 8);
            this.xctlIReturnReason.MainView = this.gvReturnReason;
            this.xctlIReturnReason.Name = "xctlIReturnReason";
            this.xctlIReturnReason.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repItembtnReturnReason});
            this.xctlIReturnReason.Size = new System.Drawing.Size(680, 300);
            this.xctlIReturnReason.TabIndex = 4;
            this.xctlIReturnReason.TabStop = false;
            this.xctlIReturnReason.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvReturnReason});
            // 
            // repositoryItemButtonEditReturnReason
            // 
            this.repositoryItemButtonEditReturnReason.AutoHeight = false;
            this.repositoryItemButtonEditReturnReason.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete, "", 4, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject3, "", null, null, true)});
            this.repositoryItemButtonEditReturnReason.Name = "repositoryItemButtonEditReturnReason";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(8, 314);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(72, 13);
            this.labelControl1.TabIndex = 25;
            this.labelControl1.Text = "Return Reason";
            // 
            // lnkApplyAll
            // 
            this.lnkApplyAll.AutoSize = true;
            this.lnkApplyAll.Location = new System.Drawing.Point(8, 384);
            this.lnkApplyAll.Name = "lnkApplyAll";
            this.lnkApplyAll.Size = new System.Drawing.Size(158, 13);
            this.lnkApplyAll.TabIndex = 0;
            this.lnkApplyAll.TabStop = true;
            this.lnkApplyAll.Text = "Apply This Reason For All Items";
            // 
            // xctlReturnReason
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lnkApplyAll);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.txtReason);
            this.Controls.Add(this.xctlIReturnReason);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Name = "xctlReturnReason";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(696, 434);
            ((System.ComponentModel.ISupportInitialize)(this.POSBillItemBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvReturnReason)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItembtnReturnReason)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xctlIReturnReason)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditReturnReason)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal System.Windows.Forms.BindingSource POSBillItemBindingSource;
        internal DevExpress.XtraEditors.SimpleButton btnSave;
        internal DevExpress.XtraEditors.SimpleButton btnCancel;
        public System.Windows.Forms.TextBox txtReason;
        internal DevExpress.XtraGrid.Views.Grid.GridView gvReturnReason;
        private DevExpress.XtraGrid.Columns.GridColumn colItemInfo;
        private DevExpress.XtraGrid.Columns.GridColumn colPromotionInfo;
        private DevExpress.XtraGrid.Columns.GridColumn colSerialNo;
        private DevExpress.XtraGrid.Columns.GridColumn colIsPromoEligible;
        private DevExpress.XtraGrid.Columns.GridColumn colPOSBillItemId;
        private DevExpress.XtraGrid.Columns.GridColumn colPOSBillId;
        private DevExpress.XtraGrid.Columns.GridColumn colPOSSessionId;
        private DevExpress.XtraGrid.Columns.GridColumn colItemId;
        private DevExpress.XtraGrid.Columns.GridColumn colBarCode;
        private DevExpress.XtraGrid.Columns.GridColumn colItemName;
        private DevExpress.XtraGrid.Columns.GridColumn colItemNameDisplay;
        private DevExpress.XtraGrid.Columns.GridColumn colItemShortName;
        private DevExpress.XtraGrid.Columns.GridColumn colDivision;
        private DevExpress.XtraGrid.Columns.GridColumn colSection;
        private DevExpress.XtraGrid.Columns.GridColumn colDepartment;
        private DevExpress.XtraGrid.Columns.GridColumn colArticle;
        private DevExpress.XtraGrid.Columns.GridColumn colQty;
        private DevExpress.XtraGrid.Columns.GridColumn colRtQty;
        private DevExpress.XtraGrid.Columns.GridColumn colMRP;
        private DevExpress.XtraGrid.Columns.GridColumn colRSP;
        private DevExpress.XtraGrid.Columns.GridColumn colIPP;
        private DevExpress.XtraGrid.Columns.GridColumn colIPA;
        private DevExpress.XtraGrid.Columns.GridColumn colESP;
        private DevExpress.XtraGrid.Columns.GridColumn colMRPAmt;
        private DevExpress.XtraGrid.Columns.GridColumn colBasicAmt;
        private DevExpress.XtraGrid.Columns.GridColumn colPromoAmt;
        private DevExpress.XtraGrid.Columns.GridColumn colGrossAmt;
        private DevExpress.XtraGrid.Columns.GridColumn colIDiscountDisplay;
        private DevExpress.XtraGrid.Columns.GridColumn colIDiscountAmt;
        private DevExpress.XtraGrid.Columns.GridColumn colSalePrice;
        private DevExpress.XtraGrid.Columns.GridColumn colIGrossAmt;
        private DevExpress.XtraGrid.Columns.GridColumn colMDiscountAmt;
        private DevExpress.XtraGrid.Columns.GridColumn colDiscountAmt;
        private DevExpress.XtraGrid.Columns.GridColumn colNetAmt;
        private DevExpress.XtraGrid.Columns.GridColumn colIsPriceIncludesTax;
        private DevExpress.XtraGrid.Columns.GridColumn colTaxDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colTaxPercent;
        private DevExpress.XtraGrid.Columns.GridColumn colTaxAmt;
        private DevExpress.XtraGrid.Columns.GridColumn colTaxableAmt;
        private DevExpress.XtraGrid.Columns.GridColumn colVATId;
        private DevExpress.XtraGrid.Columns.GridColumn colVATBasis;
        private DevExpress.XtraGrid.Columns.GridColumn colIDiscountId;
        private DevExpress.XtraGrid.Columns.GridColumn colIDiscountDesc;
        private DevExpress.XtraGrid.Columns.GridColumn colIDiscountBasis;
        private DevExpress.XtraGrid.Columns.GridColumn colIDiscountFactor;
        private DevExpress.XtraGrid.Columns.GridColumn colMDiscountDesc;
        private DevExpress.XtraGrid.Columns.GridColumn colMDiscountBasis;
        private DevExpress.XtraGrid.Columns.GridColumn colMDiscountFactor;
        private DevExpress.XtraGrid.Columns.GridColumn colPromoCode;
        private DevExpress.XtraGrid.Columns.GridColumn colPromoNo;
        private DevExpress.XtraGrid.Columns.GridColumn colPromoName;
        private DevExpress.XtraGrid.Columns.GridColumn colPromoStartDate;
        private DevExpress.XtraGrid.Columns.GridColumn colPromoEndDate;
        private DevExpress.XtraGrid.Columns.GridColumn colPromoStartTime;
        private DevExpress.XtraGrid.Columns.GridColumn colPromoEndTime;
        private DevExpress.XtraGrid.Columns.GridColumn colPromoAdvtMedia;
        private DevExpress.XtraGrid.Columns.GridColumn colPromoSlabRangeFrom;
        private DevExpress.XtraGrid.Columns.GridColumn colPromoSlabRangeTo;
        private DevExpress.XtraGrid.Columns.GridColumn colPromoBenefit;
        private DevExpress.XtraGrid.Columns.GridColumn colRefPOSBillItemId;
        private DevExpress.XtraGrid.Columns.GridColumn colSalesPersonId;
        private DevExpress.XtraGrid.Columns.GridColumn colSalesPersonName;
        private DevExpress.XtraGrid.Columns.GridColumn colRemarks;
        private DevExpress.XtraGrid.Columns.GridColumn colPromoBuySatisfied;
        private DevExpress.XtraGrid.Columns.GridColumn colPromoGetSatisfied;
        private DevExpress.XtraGrid.Columns.GridColumn colPromoDiscountType;
        private DevExpress.XtraGrid.Columns.GridColumn colPromoDiscountFactor;
        private DevExpress.XtraGrid.Columns.GridColumn colPromoDiscountPriceBasis;
        private DevExpress.XtraGrid.Columns.GridColumn colReturnMode;
        private DevExpress.XtraGrid.Columns.GridColumn colIsInventoryItem;
        private DevExpress.XtraGrid.Columns.GridColumn colLPDiscountBenefitId;
        private DevExpress.XtraGrid.Columns.GridColumn colLPDiscountBenefit;
        private DevExpress.XtraGrid.Columns.GridColumn colLPPointBenefitId;
        private DevExpress.XtraGrid.Columns.GridColumn colLPPointBenefit;
        private DevExpress.XtraGrid.Columns.GridColumn colMGrossAmt;
        private DevExpress.XtraGrid.Columns.GridColumn colLPDiscountAmt;
        private DevExpress.XtraGrid.Columns.GridColumn colLPAmountSpendFactor;
        private DevExpress.XtraGrid.Columns.GridColumn colLPPointEarnedFactor;
        private DevExpress.XtraGrid.Columns.GridColumn colLPPointsCalculated;
        private DevExpress.XtraGrid.Columns.GridColumn colLPDiscountFactor;
        private DevExpress.XtraGrid.Columns.GridColumn colRefPOSBillCustomerId;
        private DevExpress.XtraGrid.Columns.GridColumn colRefPOSBillCustomerName;
        private DevExpress.XtraGrid.Columns.GridColumn colRefPOSBillCardNo;
        private DevExpress.XtraGrid.Columns.GridColumn colChargeTaxExtra;
        private DevExpress.XtraGrid.Columns.GridColumn colExTaxAmt;
        private DevExpress.XtraGrid.Columns.GridColumn colNegativeStockAlert;
        private DevExpress.XtraGrid.Columns.GridColumn colIsBillDiscountApplicable;
        private DevExpress.XtraGrid.Columns.GridColumn colDeliverySlipId;
        private DevExpress.XtraGrid.Columns.GridColumn colSlipNo;
        private DevExpress.XtraGrid.Columns.GridColumn colDeliverySlipItemId;
        private DevExpress.XtraGrid.Columns.GridColumn colDSHeaderRemarks;
        private DevExpress.XtraGrid.Columns.GridColumn colItemDiscountLevel;
        private DevExpress.XtraGrid.Columns.GridColumn colIsDSDiscountApplicable;
        private DevExpress.XtraGrid.Columns.GridColumn colCat1;
        private DevExpress.XtraGrid.Columns.GridColumn colCat2;
        private DevExpress.XtraGrid.Columns.GridColumn colCat3;
        private DevExpress.XtraGrid.Columns.GridColumn colCat4;
        private DevExpress.XtraGrid.Columns.GridColumn colCat5;
        private DevExpress.XtraGrid.Columns.GridColumn colCat6;
        private DevExpress.XtraGrid.Columns.GridColumn colPOSOrderId;
        private DevExpress.XtraGrid.Columns.GridColumn colPOSOrderNo;
        private DevExpress.XtraGrid.Columns.GridColumn colPOSOrderItemId;
        private DevExpress.XtraGrid.Columns.GridColumn colOrderItemId;
        private DevExpress.XtraGrid.Columns.GridColumn colPOSOrderItemRate;
        private DevExpress.XtraGrid.Columns.GridColumn colPOSReturnBehavior;
        private DevExpress.XtraGrid.Columns.GridColumn colBackCalculatedDiscountPercentage;
        private DevExpress.XtraGrid.Columns.GridColumn colInvalidDiscountReason;
        private DevExpress.XtraGrid.Columns.GridColumn colItemPromoSatisfied;
        private DevExpress.XtraGrid.Columns.GridColumn colBillPromoSatisfied;
        private DevExpress.XtraGrid.Columns.GridColumn colLoyaltySatisfied;
        private DevExpress.XtraGrid.Columns.GridColumn colPromoColoringMode;
        internal DevExpress.XtraGrid.Columns.GridColumn colReturnReason;
        private DevExpress.XtraGrid.Columns.GridColumn colRowError;
        private DevExpress.XtraGrid.Columns.GridColumn colRowState;
        private DevExpress.XtraGrid.Columns.GridColumn colTable;
        private DevExpress.XtraGrid.Columns.GridColumn colItemArray;
        private DevExpress.XtraGrid.Columns.GridColumn colHasErrors;
        internal DevExpress.XtraGrid.GridControl xctlIReturnReason;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEditReturnReason;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        internal System.Windows.Forms.LinkLabel lnkApplyAll;
        internal DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repItembtnReturnReason;
    }
}
