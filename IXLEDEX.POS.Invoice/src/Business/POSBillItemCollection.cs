using System;
using System.Data;

namespace IXLEDEX.POS.Invoice.Business
{
    /// <summary>
    /// The POS bill's tables (items, modes of payment, denominations, delivery slips, credit notes, ...) and the lists the billing screen shows, as the invoice model and its data access read and write them. A null column reads as empty (text) or zero; Is...Null tells it apart.
    /// </summary>
    [Serializable]
    public partial class POSBillItemCollection : DataSet
    {
        private POSBillItemDataTable _tablePOSBillItem;
        private POSBillMOPsDataTable _tablePOSBillMOPs;
        private POSBillMOPDenoDataTable _tablePOSBillMOPDeno;
        private POSBillDeliverySlipsDataTable _tablePOSBillDeliverySlips;
        private GlobalPOSBillCNDataTable _tableGlobalPOSBillCN;
        private CustomersDataTable _tableCustomers;
        private RedeemGVDataTable _tableRedeemGV;
        private LPBenefitExceptionDataTable _tableLPBenefitException;
        private AssortmentIncludeDataTable _tableAssortmentInclude;
        private AssortmentExcludeDataTable _tableAssortmentExclude;
        private PromoSlabDataTable _tablePromoSlab;
        private PromoBuyDataTable _tablePromoBuy;
        private POSOrderItemsDataTable _tablePOSOrderItems;
        private SalespersonsDataTable _tableSalespersons;
        private SalesPersonsDataTable _tableSalesPersons;
        private AvailablePOSDocSchemesDataTable _tableAvailablePOSDocSchemes;
        private BillPromoItemsDataTable _tableBillPromoItems;
        private BillSearchListDataTable _tableBillSearchList;
        private CreditNotesDataTable _tableCreditNotes;
        private DebitNotesDataTable _tableDebitNotes;
        private DeliverySlipHoldDataTable _tableDeliverySlipHold;
        private DeliverySlipListDataTable _tableDeliverySlipList;
        private DiscountsDataTable _tableDiscounts;
        private POSBillHoldDataTable _tablePOSBillHold;
        private RedemptionTokensDataTable _tableRedemptionTokens;
        private ReturnItemsDataTable _tableReturnItems;
        private SalesHistoryDataTable _tableSalesHistory;
        private VoidBillSearchListDataTable _tableVoidBillSearchList;

        public POSBillItemCollection()
        {
            DataSetName = "POSBillItemCollection";
            _tablePOSBillItem = new POSBillItemDataTable();
            Tables.Add(_tablePOSBillItem);
            _tablePOSBillMOPs = new POSBillMOPsDataTable();
            Tables.Add(_tablePOSBillMOPs);
            _tablePOSBillMOPDeno = new POSBillMOPDenoDataTable();
            Tables.Add(_tablePOSBillMOPDeno);
            _tablePOSBillDeliverySlips = new POSBillDeliverySlipsDataTable();
            Tables.Add(_tablePOSBillDeliverySlips);
            _tableGlobalPOSBillCN = new GlobalPOSBillCNDataTable();
            Tables.Add(_tableGlobalPOSBillCN);
            _tableCustomers = new CustomersDataTable();
            Tables.Add(_tableCustomers);
            _tableRedeemGV = new RedeemGVDataTable();
            Tables.Add(_tableRedeemGV);
            _tableLPBenefitException = new LPBenefitExceptionDataTable();
            Tables.Add(_tableLPBenefitException);
            _tableAssortmentInclude = new AssortmentIncludeDataTable();
            Tables.Add(_tableAssortmentInclude);
            _tableAssortmentExclude = new AssortmentExcludeDataTable();
            Tables.Add(_tableAssortmentExclude);
            _tablePromoSlab = new PromoSlabDataTable();
            Tables.Add(_tablePromoSlab);
            _tablePromoBuy = new PromoBuyDataTable();
            Tables.Add(_tablePromoBuy);
            _tablePOSOrderItems = new POSOrderItemsDataTable();
            Tables.Add(_tablePOSOrderItems);
            _tableSalespersons = new SalespersonsDataTable();
            Tables.Add(_tableSalespersons);
            _tableSalesPersons = new SalesPersonsDataTable();
            Tables.Add(_tableSalesPersons);
            _tableAvailablePOSDocSchemes = new AvailablePOSDocSchemesDataTable();
            Tables.Add(_tableAvailablePOSDocSchemes);
            _tableBillPromoItems = new BillPromoItemsDataTable();
            Tables.Add(_tableBillPromoItems);
            _tableBillSearchList = new BillSearchListDataTable();
            Tables.Add(_tableBillSearchList);
            _tableCreditNotes = new CreditNotesDataTable();
            Tables.Add(_tableCreditNotes);
            _tableDebitNotes = new DebitNotesDataTable();
            Tables.Add(_tableDebitNotes);
            _tableDeliverySlipHold = new DeliverySlipHoldDataTable();
            Tables.Add(_tableDeliverySlipHold);
            _tableDeliverySlipList = new DeliverySlipListDataTable();
            Tables.Add(_tableDeliverySlipList);
            _tableDiscounts = new DiscountsDataTable();
            Tables.Add(_tableDiscounts);
            _tablePOSBillHold = new POSBillHoldDataTable();
            Tables.Add(_tablePOSBillHold);
            _tableRedemptionTokens = new RedemptionTokensDataTable();
            Tables.Add(_tableRedemptionTokens);
            _tableReturnItems = new ReturnItemsDataTable();
            Tables.Add(_tableReturnItems);
            _tableSalesHistory = new SalesHistoryDataTable();
            Tables.Add(_tableSalesHistory);
            _tableVoidBillSearchList = new VoidBillSearchListDataTable();
            Tables.Add(_tableVoidBillSearchList);
        }


        public POSBillMOPsDataTable POSBillMOPs { get { return _tablePOSBillMOPs; } }

        public POSBillMOPDenoDataTable POSBillMOPDeno { get { return _tablePOSBillMOPDeno; } }

        public POSBillDeliverySlipsDataTable POSBillDeliverySlips { get { return _tablePOSBillDeliverySlips; } }

        public GlobalPOSBillCNDataTable GlobalPOSBillCN { get { return _tableGlobalPOSBillCN; } }

        public CustomersDataTable Customers { get { return _tableCustomers; } }

        public RedeemGVDataTable RedeemGV { get { return _tableRedeemGV; } }

        public LPBenefitExceptionDataTable LPBenefitException { get { return _tableLPBenefitException; } }

        public AssortmentIncludeDataTable AssortmentInclude { get { return _tableAssortmentInclude; } }

        public AssortmentExcludeDataTable AssortmentExclude { get { return _tableAssortmentExclude; } }

        public PromoSlabDataTable PromoSlab { get { return _tablePromoSlab; } }

        public PromoBuyDataTable PromoBuy { get { return _tablePromoBuy; } }

        public POSOrderItemsDataTable POSOrderItems { get { return _tablePOSOrderItems; } }

        public SalespersonsDataTable Salespersons { get { return _tableSalespersons; } }

        public SalesPersonsDataTable SalesPersons { get { return _tableSalesPersons; } }

        public AvailablePOSDocSchemesDataTable AvailablePOSDocSchemes { get { return _tableAvailablePOSDocSchemes; } }

        public BillPromoItemsDataTable BillPromoItems { get { return _tableBillPromoItems; } }

        public BillSearchListDataTable BillSearchList { get { return _tableBillSearchList; } }

        public CreditNotesDataTable CreditNotes { get { return _tableCreditNotes; } }

        public DebitNotesDataTable DebitNotes { get { return _tableDebitNotes; } }

        public DeliverySlipHoldDataTable DeliverySlipHold { get { return _tableDeliverySlipHold; } }

        public DeliverySlipListDataTable DeliverySlipList { get { return _tableDeliverySlipList; } }

        public DiscountsDataTable Discounts { get { return _tableDiscounts; } }

        public POSBillHoldDataTable POSBillHold { get { return _tablePOSBillHold; } }

        public RedemptionTokensDataTable RedemptionTokens { get { return _tableRedemptionTokens; } }

        public ReturnItemsDataTable ReturnItems { get { return _tableReturnItems; } }

        public SalesHistoryDataTable SalesHistory { get { return _tableSalesHistory; } }

        public VoidBillSearchListDataTable VoidBillSearchList { get { return _tableVoidBillSearchList; } }

        public override DataSet Clone()
        {
            return new POSBillItemCollection();
        }

        public enum POSBillReturnMode
        {
            Normal = 0,
            Returned = 1
        }

        public enum POSBillPriceIncludesTax
        {
            No = 0,
            Yes = 1
        }

        /// <summary>The POSBillItem table.</summary>
        [Serializable]
        public partial class POSBillItemDataTable : TypedTableBase<POSBillItem>
        {
            private DataColumn _columnArticle;
            private DataColumn _columnBackCalculatedDiscountPercentage;
            private DataColumn _columnBarCode;
            private DataColumn _columnBasicAmt;
            private DataColumn _columnBillPromoGetItem;
            private DataColumn _columnBillPromoSatisfied;
            private DataColumn _columnCESSAmt;
            private DataColumn _columnCESSRate;
            private DataColumn _columnCGSTAmt;
            private DataColumn _columnCGSTRate;
            private DataColumn _columnCat1;
            private DataColumn _columnCat2;
            private DataColumn _columnCat3;
            private DataColumn _columnCat4;
            private DataColumn _columnCat5;
            private DataColumn _columnCat6;
            private DataColumn _columnChargeTaxExtra;
            private DataColumn _columnDepartment;
            private DataColumn _columnDiscountAmt;
            private DataColumn _columnDivision;
            private DataColumn _columnESP;
            private DataColumn _columnExTaxAmt;
            private DataColumn _columnExtraChgBasis;
            private DataColumn _columnExtraChgFactor;
            private DataColumn _columnGrossAmt;
            private DataColumn _columnHSNSACCode;
            private DataColumn _columnIDiscountAmt;
            private DataColumn _columnIDiscountBasis;
            private DataColumn _columnIDiscountDesc;
            private DataColumn _columnIDiscountDisplay;
            private DataColumn _columnIDiscountFactor;
            private DataColumn _columnIDiscountId;
            private DataColumn _columnIGSTAmt;
            private DataColumn _columnIGSTRate;
            private DataColumn _columnIGrossAmt;
            private DataColumn _columnIPA;
            private DataColumn _columnIPP;
            private DataColumn _columnInvalidDiscountReason;
            private DataColumn _columnIsBillDiscountApplicable;
            private DataColumn _columnDeliverySlipId;
            private DataColumn _columnIsInventoryItem;
            private DataColumn _columnItemDiscountLevel;
            private DataColumn _columnLPDiscountAmt;
            private DataColumn _columnMDiscountAmt;
            private DataColumn _columnMDiscountFactor;
            private DataColumn _columnPOSOrderId;
            private DataColumn _columnIsPriceIncludesTax;
            private DataColumn _columnPromoCode;
            private DataColumn _columnRefPOSBillCardNo;
            private DataColumn _columnRefPOSBillCustomerId;
            private DataColumn _columnRefPOSBillItemId;
            private DataColumn _columnReturnMode;
            private DataColumn _columnTaxDescription;
            private DataColumn _columnVATId;
            private DataColumn _columnItemId;
            private DataColumn _columnItemInfo;
            private DataColumn _columnItemName;
            private DataColumn _columnItemPromoSatisfied;
            private DataColumn _columnItemShortName;
            private DataColumn _columnLPAmountSpendFactor;
            private DataColumn _columnLPDiscountBenefit;
            private DataColumn _columnLPDiscountBenefitId;
            private DataColumn _columnLPDiscountFactor;
            private DataColumn _columnLPPointBenefit;
            private DataColumn _columnLPPointBenefitId;
            private DataColumn _columnLPPointEarnedFactor;
            private DataColumn _columnLPPointsCalculated;
            private DataColumn _columnLoyaltySatisfied;
            private DataColumn _columnMDiscountBasis;
            private DataColumn _columnMDiscountDesc;
            private DataColumn _columnMGrossAmt;
            private DataColumn _columnMRP;
            private DataColumn _columnMRPAmt;
            private DataColumn _columnNegativeStockAlert;
            private DataColumn _columnNetAmt;
            private DataColumn _columnOrderItemId;
            private DataColumn _columnPOSBillId;
            private DataColumn _columnPOSBillItemId;
            private DataColumn _columnPOSOrderItemId;
            private DataColumn _columnPOSOrderItemRate;
            private DataColumn _columnPOSOrderNo;
            private DataColumn _columnPOSReturnBehavior;
            private DataColumn _columnPOSSessionId;
            private DataColumn _columnPromoAmt;
            private DataColumn _columnPromoBenefit;
            private DataColumn _columnPromoBuySatisfied;
            private DataColumn _columnPromoColoringMode;
            private DataColumn _columnPromoDiscountFactor;
            private DataColumn _columnPromoDiscountPriceBasis;
            private DataColumn _columnPromoDiscountType;
            private DataColumn _columnPromoEndDate;
            private DataColumn _columnPromoEndTime;
            private DataColumn _columnPromoGetSatisfied;
            private DataColumn _columnPromoName;
            private DataColumn _columnPromoNo;
            private DataColumn _columnPromoSlabRangeFrom;
            private DataColumn _columnPromoSlabRangeTo;
            private DataColumn _columnPromoStartDate;
            private DataColumn _columnPromoStartTime;
            private DataColumn _columnPromotionInfo;
            private DataColumn _columnQty;
            private DataColumn _columnRSP;
            private DataColumn _columnRefBillDate;
            private DataColumn _columnRefBillNo;
            private DataColumn _columnRefPOSBillID;
            private DataColumn _columnRefStoreCUID;
            private DataColumn _columnRemarks;
            private DataColumn _columnSGSTAmt;
            private DataColumn _columnSGSTRate;
            private DataColumn _columnSalePrice;
            private DataColumn _columnSalesPersonId;
            private DataColumn _columnSalesPersonName;
            private DataColumn _columnSection;
            private DataColumn _columnSerialNo;
            private DataColumn _columnPromoAdvtMedia;
            private DataColumn _columnTaxAmt;
            private DataColumn _columnTaxPercent;
            private DataColumn _columnTaxRegime;
            private DataColumn _columnTaxableAmt;
            private DataColumn _columnVATBasis;
            private DataColumn _columnReturnReason;
            private DataColumn _columnRtQty;
            private DataColumn _columnDeliverySlipItemId;
            private DataColumn _columnDSHeaderRemarks;

            public POSBillItemDataTable()
            {
                TableName = "POSBillItem";
                _columnArticle = new DataColumn("Article", typeof(string));
                Columns.Add(_columnArticle);
                _columnBackCalculatedDiscountPercentage = new DataColumn("BackCalculatedDiscountPercentage", typeof(decimal));
                _columnBackCalculatedDiscountPercentage.DefaultValue = 0m;
                Columns.Add(_columnBackCalculatedDiscountPercentage);
                _columnBarCode = new DataColumn("BarCode", typeof(string));
                Columns.Add(_columnBarCode);
                _columnBasicAmt = new DataColumn("BasicAmt", typeof(decimal));
                _columnBasicAmt.DefaultValue = 0m;
                Columns.Add(_columnBasicAmt);
                _columnBillPromoGetItem = new DataColumn("BillPromoGetItem", typeof(int));
                _columnBillPromoGetItem.DefaultValue = 0;
                Columns.Add(_columnBillPromoGetItem);
                _columnBillPromoSatisfied = new DataColumn("BillPromoSatisfied", typeof(int));
                _columnBillPromoSatisfied.DefaultValue = 0;
                Columns.Add(_columnBillPromoSatisfied);
                _columnCESSAmt = new DataColumn("CESSAmt", typeof(decimal));
                _columnCESSAmt.DefaultValue = 0m;
                Columns.Add(_columnCESSAmt);
                _columnCESSRate = new DataColumn("CESSRate", typeof(decimal));
                _columnCESSRate.DefaultValue = 0m;
                Columns.Add(_columnCESSRate);
                _columnCGSTAmt = new DataColumn("CGSTAmt", typeof(decimal));
                _columnCGSTAmt.DefaultValue = 0m;
                Columns.Add(_columnCGSTAmt);
                _columnCGSTRate = new DataColumn("CGSTRate", typeof(decimal));
                _columnCGSTRate.DefaultValue = 0m;
                Columns.Add(_columnCGSTRate);
                _columnCat1 = new DataColumn("Cat1", typeof(string));
                Columns.Add(_columnCat1);
                _columnCat2 = new DataColumn("Cat2", typeof(string));
                Columns.Add(_columnCat2);
                _columnCat3 = new DataColumn("Cat3", typeof(string));
                Columns.Add(_columnCat3);
                _columnCat4 = new DataColumn("Cat4", typeof(string));
                Columns.Add(_columnCat4);
                _columnCat5 = new DataColumn("Cat5", typeof(string));
                Columns.Add(_columnCat5);
                _columnCat6 = new DataColumn("Cat6", typeof(string));
                Columns.Add(_columnCat6);
                _columnChargeTaxExtra = new DataColumn("ChargeTaxExtra", typeof(int));
                _columnChargeTaxExtra.DefaultValue = 0;
                Columns.Add(_columnChargeTaxExtra);
                _columnDepartment = new DataColumn("Department", typeof(string));
                Columns.Add(_columnDepartment);
                _columnDiscountAmt = new DataColumn("DiscountAmt", typeof(decimal));
                _columnDiscountAmt.DefaultValue = 0m;
                Columns.Add(_columnDiscountAmt);
                _columnDivision = new DataColumn("Division", typeof(string));
                Columns.Add(_columnDivision);
                _columnESP = new DataColumn("ESP", typeof(decimal));
                _columnESP.DefaultValue = 0m;
                Columns.Add(_columnESP);
                _columnExTaxAmt = new DataColumn("ExTaxAmt", typeof(decimal));
                _columnExTaxAmt.DefaultValue = 0m;
                Columns.Add(_columnExTaxAmt);
                _columnExtraChgBasis = new DataColumn("ExtraChgBasis", typeof(string));
                Columns.Add(_columnExtraChgBasis);
                _columnExtraChgFactor = new DataColumn("ExtraChgFactor", typeof(decimal));
                _columnExtraChgFactor.DefaultValue = 0m;
                Columns.Add(_columnExtraChgFactor);
                _columnGrossAmt = new DataColumn("GrossAmt", typeof(decimal));
                _columnGrossAmt.DefaultValue = 0m;
                Columns.Add(_columnGrossAmt);
                _columnHSNSACCode = new DataColumn("HSNSACCode", typeof(string));
                Columns.Add(_columnHSNSACCode);
                _columnIDiscountAmt = new DataColumn("IDiscountAmt", typeof(decimal));
                _columnIDiscountAmt.DefaultValue = 0m;
                Columns.Add(_columnIDiscountAmt);
                _columnIDiscountBasis = new DataColumn("IDiscountBasis", typeof(string));
                Columns.Add(_columnIDiscountBasis);
                _columnIDiscountDesc = new DataColumn("IDiscountDesc", typeof(string));
                Columns.Add(_columnIDiscountDesc);
                _columnIDiscountDisplay = new DataColumn("IDiscountDisplay", typeof(string));
                Columns.Add(_columnIDiscountDisplay);
                _columnIDiscountFactor = new DataColumn("IDiscountFactor", typeof(decimal));
                Columns.Add(_columnIDiscountFactor);
                _columnIDiscountId = new DataColumn("IDiscountId", typeof(string));
                Columns.Add(_columnIDiscountId);
                _columnIGSTAmt = new DataColumn("IGSTAmt", typeof(decimal));
                _columnIGSTAmt.DefaultValue = 0m;
                Columns.Add(_columnIGSTAmt);
                _columnIGSTRate = new DataColumn("IGSTRate", typeof(decimal));
                _columnIGSTRate.DefaultValue = 0m;
                Columns.Add(_columnIGSTRate);
                _columnIGrossAmt = new DataColumn("IGrossAmt", typeof(decimal));
                _columnIGrossAmt.DefaultValue = 0m;
                Columns.Add(_columnIGrossAmt);
                _columnIPA = new DataColumn("IPA", typeof(decimal));
                _columnIPA.DefaultValue = 0m;
                Columns.Add(_columnIPA);
                _columnIPP = new DataColumn("IPP", typeof(decimal));
                _columnIPP.DefaultValue = 0m;
                Columns.Add(_columnIPP);
                _columnInvalidDiscountReason = new DataColumn("InvalidDiscountReason", typeof(string));
                Columns.Add(_columnInvalidDiscountReason);
                _columnIsBillDiscountApplicable = new DataColumn("IsBillDiscountApplicable", typeof(int));
                _columnIsBillDiscountApplicable.DefaultValue = 0;
                Columns.Add(_columnIsBillDiscountApplicable);
                _columnDeliverySlipId = new DataColumn("DeliverySlipId", typeof(int));
                Columns.Add(_columnDeliverySlipId);
                _columnIsInventoryItem = new DataColumn("IsInventoryItem", typeof(int));
                _columnIsInventoryItem.DefaultValue = 0;
                Columns.Add(_columnIsInventoryItem);
                _columnItemDiscountLevel = new DataColumn("ItemDiscountLevel", typeof(string));
                Columns.Add(_columnItemDiscountLevel);
                _columnLPDiscountAmt = new DataColumn("LPDiscountAmt", typeof(decimal));
                Columns.Add(_columnLPDiscountAmt);
                _columnMDiscountAmt = new DataColumn("MDiscountAmt", typeof(decimal));
                Columns.Add(_columnMDiscountAmt);
                _columnMDiscountFactor = new DataColumn("MDiscountFactor", typeof(decimal));
                Columns.Add(_columnMDiscountFactor);
                _columnPOSOrderId = new DataColumn("POSOrderId", typeof(int));
                Columns.Add(_columnPOSOrderId);
                _columnIsPriceIncludesTax = new DataColumn("IsPriceIncludesTax", typeof(int));
                _columnIsPriceIncludesTax.DefaultValue = 0;
                Columns.Add(_columnIsPriceIncludesTax);
                _columnPromoCode = new DataColumn("PromoCode", typeof(string));
                Columns.Add(_columnPromoCode);
                _columnRefPOSBillCardNo = new DataColumn("RefPOSBillCardNo", typeof(string));
                Columns.Add(_columnRefPOSBillCardNo);
                _columnRefPOSBillCustomerId = new DataColumn("RefPOSBillCustomerId", typeof(string));
                Columns.Add(_columnRefPOSBillCustomerId);
                // A return line's source customer's name and its cleared slip number (AddReturnItem).
                Columns.Add("RefPOSBillCustomerName", typeof(string));
                Columns.Add("SlipNo", typeof(string));
                _columnRefPOSBillItemId = new DataColumn("RefPOSBillItemId", typeof(int));
                Columns.Add(_columnRefPOSBillItemId);
                _columnReturnMode = new DataColumn("ReturnMode", typeof(int));
                Columns.Add(_columnReturnMode);
                _columnTaxDescription = new DataColumn("TaxDescription", typeof(string));
                Columns.Add(_columnTaxDescription);
                _columnVATId = new DataColumn("VATId", typeof(string));
                Columns.Add(_columnVATId);
                _columnItemId = new DataColumn("ItemId", typeof(string));
                Columns.Add(_columnItemId);
                _columnItemInfo = new DataColumn("ItemInfo", typeof(NPOS.Types.ItemMaster.ItemInfo));
                Columns.Add(_columnItemInfo);
                _columnItemName = new DataColumn("ItemName", typeof(string));
                Columns.Add(_columnItemName);
                _columnItemPromoSatisfied = new DataColumn("ItemPromoSatisfied", typeof(int));
                _columnItemPromoSatisfied.DefaultValue = 0;
                Columns.Add(_columnItemPromoSatisfied);
                _columnItemShortName = new DataColumn("ItemShortName", typeof(string));
                Columns.Add(_columnItemShortName);
                _columnLPAmountSpendFactor = new DataColumn("LPAmountSpendFactor", typeof(decimal));
                Columns.Add(_columnLPAmountSpendFactor);
                _columnLPDiscountBenefit = new DataColumn("LPDiscountBenefit", typeof(string));
                Columns.Add(_columnLPDiscountBenefit);
                _columnLPDiscountBenefitId = new DataColumn("LPDiscountBenefitId", typeof(string));
                Columns.Add(_columnLPDiscountBenefitId);
                _columnLPDiscountFactor = new DataColumn("LPDiscountFactor", typeof(decimal));
                Columns.Add(_columnLPDiscountFactor);
                _columnLPPointBenefit = new DataColumn("LPPointBenefit", typeof(string));
                Columns.Add(_columnLPPointBenefit);
                _columnLPPointBenefitId = new DataColumn("LPPointBenefitId", typeof(string));
                Columns.Add(_columnLPPointBenefitId);
                _columnLPPointEarnedFactor = new DataColumn("LPPointEarnedFactor", typeof(decimal));
                Columns.Add(_columnLPPointEarnedFactor);
                _columnLPPointsCalculated = new DataColumn("LPPointsCalculated", typeof(int));
                _columnLPPointsCalculated.DefaultValue = 0;
                Columns.Add(_columnLPPointsCalculated);
                _columnLoyaltySatisfied = new DataColumn("LoyaltySatisfied", typeof(int));
                _columnLoyaltySatisfied.DefaultValue = 0;
                Columns.Add(_columnLoyaltySatisfied);
                _columnMDiscountBasis = new DataColumn("MDiscountBasis", typeof(string));
                Columns.Add(_columnMDiscountBasis);
                _columnMDiscountDesc = new DataColumn("MDiscountDesc", typeof(string));
                Columns.Add(_columnMDiscountDesc);
                _columnMGrossAmt = new DataColumn("MGrossAmt", typeof(decimal));
                _columnMGrossAmt.DefaultValue = 0m;
                Columns.Add(_columnMGrossAmt);
                _columnMRP = new DataColumn("MRP", typeof(decimal));
                _columnMRP.DefaultValue = 0m;
                Columns.Add(_columnMRP);
                _columnMRPAmt = new DataColumn("MRPAmt", typeof(decimal));
                _columnMRPAmt.DefaultValue = 0m;
                Columns.Add(_columnMRPAmt);
                _columnNegativeStockAlert = new DataColumn("NegativeStockAlert", typeof(string));
                Columns.Add(_columnNegativeStockAlert);
                _columnNetAmt = new DataColumn("NetAmt", typeof(decimal));
                _columnNetAmt.DefaultValue = 0m;
                Columns.Add(_columnNetAmt);
                _columnOrderItemId = new DataColumn("OrderItemId", typeof(string));
                Columns.Add(_columnOrderItemId);
                _columnPOSBillId = new DataColumn("POSBillId", typeof(int));
                Columns.Add(_columnPOSBillId);
                _columnPOSBillItemId = new DataColumn("POSBillItemId", typeof(int));
                Columns.Add(_columnPOSBillItemId);
                _columnPOSOrderItemId = new DataColumn("POSOrderItemId", typeof(int));
                Columns.Add(_columnPOSOrderItemId);
                _columnPOSOrderItemRate = new DataColumn("POSOrderItemRate", typeof(decimal));
                Columns.Add(_columnPOSOrderItemRate);
                _columnPOSOrderNo = new DataColumn("POSOrderNo", typeof(string));
                Columns.Add(_columnPOSOrderNo);
                _columnPOSReturnBehavior = new DataColumn("POSReturnBehavior", typeof(string));
                Columns.Add(_columnPOSReturnBehavior);
                _columnPOSSessionId = new DataColumn("POSSessionId", typeof(int));
                Columns.Add(_columnPOSSessionId);
                _columnPromoAmt = new DataColumn("PromoAmt", typeof(decimal));
                _columnPromoAmt.DefaultValue = 0m;
                Columns.Add(_columnPromoAmt);
                _columnPromoBenefit = new DataColumn("PromoBenefit", typeof(string));
                Columns.Add(_columnPromoBenefit);
                _columnPromoBuySatisfied = new DataColumn("PromoBuySatisfied", typeof(int));
                _columnPromoBuySatisfied.DefaultValue = 0;
                Columns.Add(_columnPromoBuySatisfied);
                _columnPromoColoringMode = new DataColumn("PromoColoringMode", typeof(string));
                Columns.Add(_columnPromoColoringMode);
                _columnPromoDiscountFactor = new DataColumn("PromoDiscountFactor", typeof(decimal));
                Columns.Add(_columnPromoDiscountFactor);
                _columnPromoDiscountPriceBasis = new DataColumn("PromoDiscountPriceBasis", typeof(string));
                Columns.Add(_columnPromoDiscountPriceBasis);
                _columnPromoDiscountType = new DataColumn("PromoDiscountType", typeof(string));
                Columns.Add(_columnPromoDiscountType);
                _columnPromoEndDate = new DataColumn("PromoEndDate", typeof(DateTime));
                Columns.Add(_columnPromoEndDate);
                _columnPromoEndTime = new DataColumn("PromoEndTime", typeof(DateTime));
                Columns.Add(_columnPromoEndTime);
                _columnPromoGetSatisfied = new DataColumn("PromoGetSatisfied", typeof(int));
                _columnPromoGetSatisfied.DefaultValue = 0;
                Columns.Add(_columnPromoGetSatisfied);
                _columnPromoName = new DataColumn("PromoName", typeof(string));
                Columns.Add(_columnPromoName);
                _columnPromoNo = new DataColumn("PromoNo", typeof(string));
                Columns.Add(_columnPromoNo);
                _columnPromoSlabRangeFrom = new DataColumn("PromoSlabRangeFrom", typeof(decimal));
                Columns.Add(_columnPromoSlabRangeFrom);
                _columnPromoSlabRangeTo = new DataColumn("PromoSlabRangeTo", typeof(decimal));
                Columns.Add(_columnPromoSlabRangeTo);
                _columnPromoStartDate = new DataColumn("PromoStartDate", typeof(DateTime));
                Columns.Add(_columnPromoStartDate);
                _columnPromoStartTime = new DataColumn("PromoStartTime", typeof(DateTime));
                Columns.Add(_columnPromoStartTime);
                _columnPromotionInfo = new DataColumn("PromotionInfo", typeof(IXLEDEX.POS.Invoice.Business.Promotion.PromotionInfo));
                Columns.Add(_columnPromotionInfo);
                _columnQty = new DataColumn("Qty", typeof(decimal));
                _columnQty.DefaultValue = 0m;
                Columns.Add(_columnQty);
                _columnRSP = new DataColumn("RSP", typeof(decimal));
                _columnRSP.DefaultValue = 0m;
                Columns.Add(_columnRSP);
                _columnRefBillDate = new DataColumn("RefBillDate", typeof(DateTime));
                Columns.Add(_columnRefBillDate);
                _columnRefBillNo = new DataColumn("RefBillNo", typeof(string));
                Columns.Add(_columnRefBillNo);
                _columnRefPOSBillID = new DataColumn("RefPOSBillID", typeof(int));
                Columns.Add(_columnRefPOSBillID);
                _columnRefStoreCUID = new DataColumn("RefStoreCUID", typeof(string));
                Columns.Add(_columnRefStoreCUID);
                _columnRemarks = new DataColumn("Remarks", typeof(string));
                Columns.Add(_columnRemarks);
                _columnSGSTAmt = new DataColumn("SGSTAmt", typeof(decimal));
                _columnSGSTAmt.DefaultValue = 0m;
                Columns.Add(_columnSGSTAmt);
                _columnSGSTRate = new DataColumn("SGSTRate", typeof(decimal));
                _columnSGSTRate.DefaultValue = 0m;
                Columns.Add(_columnSGSTRate);
                _columnSalePrice = new DataColumn("SalePrice", typeof(decimal));
                _columnSalePrice.DefaultValue = 0m;
                Columns.Add(_columnSalePrice);
                _columnSalesPersonId = new DataColumn("SalesPersonId", typeof(int));
                Columns.Add(_columnSalesPersonId);
                _columnSalesPersonName = new DataColumn("SalesPersonName", typeof(string));
                Columns.Add(_columnSalesPersonName);
                _columnSection = new DataColumn("Section", typeof(string));
                Columns.Add(_columnSection);
                _columnSerialNo = new DataColumn("SerialNo", typeof(int));
                _columnSerialNo.DefaultValue = 0;
                Columns.Add(_columnSerialNo);
                _columnPromoAdvtMedia = new DataColumn("PromoAdvtMedia", typeof(string));
                Columns.Add(_columnPromoAdvtMedia);
                _columnTaxAmt = new DataColumn("TaxAmt", typeof(decimal));
                _columnTaxAmt.DefaultValue = 0m;
                Columns.Add(_columnTaxAmt);
                _columnTaxPercent = new DataColumn("TaxPercent", typeof(decimal));
                _columnTaxPercent.DefaultValue = 0m;
                Columns.Add(_columnTaxPercent);
                _columnTaxRegime = new DataColumn("TaxRegime", typeof(string));
                Columns.Add(_columnTaxRegime);
                _columnTaxableAmt = new DataColumn("TaxableAmt", typeof(decimal));
                _columnTaxableAmt.DefaultValue = 0m;
                Columns.Add(_columnTaxableAmt);
                _columnVATBasis = new DataColumn("VATBasis", typeof(string));
                Columns.Add(_columnVATBasis);
                _columnReturnReason = new DataColumn("ReturnReason", typeof(string));
                Columns.Add(_columnReturnReason);
                _columnRtQty = new DataColumn("RtQty", typeof(decimal));
                _columnRtQty.DefaultValue = 0m;
                Columns.Add(_columnRtQty);
                _columnDeliverySlipItemId = new DataColumn("DeliverySlipItemId", typeof(int));
                Columns.Add(_columnDeliverySlipItemId);
                _columnDSHeaderRemarks = new DataColumn("DSHeaderRemarks", typeof(string));
                Columns.Add(_columnDSHeaderRemarks);
            }

            protected POSBillItemDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                _columnArticle = Columns["Article"];
                _columnBackCalculatedDiscountPercentage = Columns["BackCalculatedDiscountPercentage"];
                _columnBarCode = Columns["BarCode"];
                _columnBasicAmt = Columns["BasicAmt"];
                _columnBillPromoGetItem = Columns["BillPromoGetItem"];
                _columnBillPromoSatisfied = Columns["BillPromoSatisfied"];
                _columnCESSAmt = Columns["CESSAmt"];
                _columnCESSRate = Columns["CESSRate"];
                _columnCGSTAmt = Columns["CGSTAmt"];
                _columnCGSTRate = Columns["CGSTRate"];
                _columnCat1 = Columns["Cat1"];
                _columnCat2 = Columns["Cat2"];
                _columnCat3 = Columns["Cat3"];
                _columnCat4 = Columns["Cat4"];
                _columnCat5 = Columns["Cat5"];
                _columnCat6 = Columns["Cat6"];
                _columnChargeTaxExtra = Columns["ChargeTaxExtra"];
                _columnDepartment = Columns["Department"];
                _columnDiscountAmt = Columns["DiscountAmt"];
                _columnDivision = Columns["Division"];
                _columnESP = Columns["ESP"];
                _columnExTaxAmt = Columns["ExTaxAmt"];
                _columnExtraChgBasis = Columns["ExtraChgBasis"];
                _columnExtraChgFactor = Columns["ExtraChgFactor"];
                _columnGrossAmt = Columns["GrossAmt"];
                _columnHSNSACCode = Columns["HSNSACCode"];
                _columnIDiscountAmt = Columns["IDiscountAmt"];
                _columnIDiscountBasis = Columns["IDiscountBasis"];
                _columnIDiscountDesc = Columns["IDiscountDesc"];
                _columnIDiscountDisplay = Columns["IDiscountDisplay"];
                _columnIDiscountFactor = Columns["IDiscountFactor"];
                _columnIDiscountId = Columns["IDiscountId"];
                _columnIGSTAmt = Columns["IGSTAmt"];
                _columnIGSTRate = Columns["IGSTRate"];
                _columnIGrossAmt = Columns["IGrossAmt"];
                _columnIPA = Columns["IPA"];
                _columnIPP = Columns["IPP"];
                _columnInvalidDiscountReason = Columns["InvalidDiscountReason"];
                _columnIsBillDiscountApplicable = Columns["IsBillDiscountApplicable"];
                _columnDeliverySlipId = Columns["DeliverySlipId"];
                _columnIsInventoryItem = Columns["IsInventoryItem"];
                _columnItemDiscountLevel = Columns["ItemDiscountLevel"];
                _columnLPDiscountAmt = Columns["LPDiscountAmt"];
                _columnMDiscountAmt = Columns["MDiscountAmt"];
                _columnMDiscountFactor = Columns["MDiscountFactor"];
                _columnPOSOrderId = Columns["POSOrderId"];
                _columnIsPriceIncludesTax = Columns["IsPriceIncludesTax"];
                _columnPromoCode = Columns["PromoCode"];
                _columnRefPOSBillCardNo = Columns["RefPOSBillCardNo"];
                _columnRefPOSBillCustomerId = Columns["RefPOSBillCustomerId"];
                _columnRefPOSBillItemId = Columns["RefPOSBillItemId"];
                _columnReturnMode = Columns["ReturnMode"];
                _columnTaxDescription = Columns["TaxDescription"];
                _columnVATId = Columns["VATId"];
                _columnItemId = Columns["ItemId"];
                _columnItemInfo = Columns["ItemInfo"];
                _columnItemName = Columns["ItemName"];
                _columnItemPromoSatisfied = Columns["ItemPromoSatisfied"];
                _columnItemShortName = Columns["ItemShortName"];
                _columnLPAmountSpendFactor = Columns["LPAmountSpendFactor"];
                _columnLPDiscountBenefit = Columns["LPDiscountBenefit"];
                _columnLPDiscountBenefitId = Columns["LPDiscountBenefitId"];
                _columnLPDiscountFactor = Columns["LPDiscountFactor"];
                _columnLPPointBenefit = Columns["LPPointBenefit"];
                _columnLPPointBenefitId = Columns["LPPointBenefitId"];
                _columnLPPointEarnedFactor = Columns["LPPointEarnedFactor"];
                _columnLPPointsCalculated = Columns["LPPointsCalculated"];
                _columnLoyaltySatisfied = Columns["LoyaltySatisfied"];
                _columnMDiscountBasis = Columns["MDiscountBasis"];
                _columnMDiscountDesc = Columns["MDiscountDesc"];
                _columnMGrossAmt = Columns["MGrossAmt"];
                _columnMRP = Columns["MRP"];
                _columnMRPAmt = Columns["MRPAmt"];
                _columnNegativeStockAlert = Columns["NegativeStockAlert"];
                _columnNetAmt = Columns["NetAmt"];
                _columnOrderItemId = Columns["OrderItemId"];
                _columnPOSBillId = Columns["POSBillId"];
                _columnPOSBillItemId = Columns["POSBillItemId"];
                _columnPOSOrderItemId = Columns["POSOrderItemId"];
                _columnPOSOrderItemRate = Columns["POSOrderItemRate"];
                _columnPOSOrderNo = Columns["POSOrderNo"];
                _columnPOSReturnBehavior = Columns["POSReturnBehavior"];
                _columnPOSSessionId = Columns["POSSessionId"];
                _columnPromoAmt = Columns["PromoAmt"];
                _columnPromoBenefit = Columns["PromoBenefit"];
                _columnPromoBuySatisfied = Columns["PromoBuySatisfied"];
                _columnPromoColoringMode = Columns["PromoColoringMode"];
                _columnPromoDiscountFactor = Columns["PromoDiscountFactor"];
                _columnPromoDiscountPriceBasis = Columns["PromoDiscountPriceBasis"];
                _columnPromoDiscountType = Columns["PromoDiscountType"];
                _columnPromoEndDate = Columns["PromoEndDate"];
                _columnPromoEndTime = Columns["PromoEndTime"];
                _columnPromoGetSatisfied = Columns["PromoGetSatisfied"];
                _columnPromoName = Columns["PromoName"];
                _columnPromoNo = Columns["PromoNo"];
                _columnPromoSlabRangeFrom = Columns["PromoSlabRangeFrom"];
                _columnPromoSlabRangeTo = Columns["PromoSlabRangeTo"];
                _columnPromoStartDate = Columns["PromoStartDate"];
                _columnPromoStartTime = Columns["PromoStartTime"];
                _columnPromotionInfo = Columns["PromotionInfo"];
                _columnQty = Columns["Qty"];
                _columnRSP = Columns["RSP"];
                _columnRefBillDate = Columns["RefBillDate"];
                _columnRefBillNo = Columns["RefBillNo"];
                _columnRefPOSBillID = Columns["RefPOSBillID"];
                _columnRefStoreCUID = Columns["RefStoreCUID"];
                _columnRemarks = Columns["Remarks"];
                _columnSGSTAmt = Columns["SGSTAmt"];
                _columnSGSTRate = Columns["SGSTRate"];
                _columnSalePrice = Columns["SalePrice"];
                _columnSalesPersonId = Columns["SalesPersonId"];
                _columnSalesPersonName = Columns["SalesPersonName"];
                _columnSection = Columns["Section"];
                _columnSerialNo = Columns["SerialNo"];
                _columnPromoAdvtMedia = Columns["PromoAdvtMedia"];
                _columnTaxAmt = Columns["TaxAmt"];
                _columnTaxPercent = Columns["TaxPercent"];
                _columnTaxRegime = Columns["TaxRegime"];
                _columnTaxableAmt = Columns["TaxableAmt"];
                _columnVATBasis = Columns["VATBasis"];
                _columnReturnReason = Columns["ReturnReason"];
                _columnRtQty = Columns["RtQty"];
                _columnDeliverySlipItemId = Columns["DeliverySlipItemId"];
                _columnDSHeaderRemarks = Columns["DSHeaderRemarks"];
            }

            public DataColumn ArticleColumn { get { return _columnArticle; } }
            public DataColumn BackCalculatedDiscountPercentageColumn { get { return _columnBackCalculatedDiscountPercentage; } }
            public DataColumn BarCodeColumn { get { return _columnBarCode; } }
            public DataColumn BasicAmtColumn { get { return _columnBasicAmt; } }
            public DataColumn BillPromoGetItemColumn { get { return _columnBillPromoGetItem; } }
            public DataColumn BillPromoSatisfiedColumn { get { return _columnBillPromoSatisfied; } }
            public DataColumn CESSAmtColumn { get { return _columnCESSAmt; } }
            public DataColumn CESSRateColumn { get { return _columnCESSRate; } }
            public DataColumn CGSTAmtColumn { get { return _columnCGSTAmt; } }
            public DataColumn CGSTRateColumn { get { return _columnCGSTRate; } }
            public DataColumn Cat1Column { get { return _columnCat1; } }
            public DataColumn Cat2Column { get { return _columnCat2; } }
            public DataColumn Cat3Column { get { return _columnCat3; } }
            public DataColumn Cat4Column { get { return _columnCat4; } }
            public DataColumn Cat5Column { get { return _columnCat5; } }
            public DataColumn Cat6Column { get { return _columnCat6; } }
            public DataColumn ChargeTaxExtraColumn { get { return _columnChargeTaxExtra; } }
            public DataColumn DepartmentColumn { get { return _columnDepartment; } }
            public DataColumn DiscountAmtColumn { get { return _columnDiscountAmt; } }
            public DataColumn DivisionColumn { get { return _columnDivision; } }
            public DataColumn ESPColumn { get { return _columnESP; } }
            public DataColumn ExTaxAmtColumn { get { return _columnExTaxAmt; } }
            public DataColumn ExtraChgBasisColumn { get { return _columnExtraChgBasis; } }
            public DataColumn ExtraChgFactorColumn { get { return _columnExtraChgFactor; } }
            public DataColumn GrossAmtColumn { get { return _columnGrossAmt; } }
            public DataColumn HSNSACCodeColumn { get { return _columnHSNSACCode; } }
            public DataColumn IDiscountAmtColumn { get { return _columnIDiscountAmt; } }
            public DataColumn IDiscountBasisColumn { get { return _columnIDiscountBasis; } }
            public DataColumn IDiscountDescColumn { get { return _columnIDiscountDesc; } }
            public DataColumn IDiscountDisplayColumn { get { return _columnIDiscountDisplay; } }
            public DataColumn IDiscountFactorColumn { get { return _columnIDiscountFactor; } }
            public DataColumn IDiscountIdColumn { get { return _columnIDiscountId; } }
            public DataColumn IGSTAmtColumn { get { return _columnIGSTAmt; } }
            public DataColumn IGSTRateColumn { get { return _columnIGSTRate; } }
            public DataColumn IGrossAmtColumn { get { return _columnIGrossAmt; } }
            public DataColumn IPAColumn { get { return _columnIPA; } }
            public DataColumn IPPColumn { get { return _columnIPP; } }
            public DataColumn InvalidDiscountReasonColumn { get { return _columnInvalidDiscountReason; } }
            public DataColumn IsBillDiscountApplicableColumn { get { return _columnIsBillDiscountApplicable; } }
            public DataColumn DeliverySlipIdColumn { get { return _columnDeliverySlipId; } }
            public DataColumn IsInventoryItemColumn { get { return _columnIsInventoryItem; } }
            public DataColumn ItemDiscountLevelColumn { get { return _columnItemDiscountLevel; } }
            public DataColumn LPDiscountAmtColumn { get { return _columnLPDiscountAmt; } }
            public DataColumn MDiscountAmtColumn { get { return _columnMDiscountAmt; } }
            public DataColumn MDiscountFactorColumn { get { return _columnMDiscountFactor; } }
            public DataColumn POSOrderIdColumn { get { return _columnPOSOrderId; } }
            public DataColumn IsPriceIncludesTaxColumn { get { return _columnIsPriceIncludesTax; } }
            public DataColumn PromoCodeColumn { get { return _columnPromoCode; } }
            public DataColumn RefPOSBillCardNoColumn { get { return _columnRefPOSBillCardNo; } }
            public DataColumn RefPOSBillCustomerIdColumn { get { return _columnRefPOSBillCustomerId; } }
            public DataColumn RefPOSBillItemIdColumn { get { return _columnRefPOSBillItemId; } }
            public DataColumn ReturnModeColumn { get { return _columnReturnMode; } }
            public DataColumn TaxDescriptionColumn { get { return _columnTaxDescription; } }
            public DataColumn VATIdColumn { get { return _columnVATId; } }
            public DataColumn ItemIdColumn { get { return _columnItemId; } }
            public DataColumn ItemInfoColumn { get { return _columnItemInfo; } }
            public DataColumn ItemNameColumn { get { return _columnItemName; } }
            public DataColumn ItemPromoSatisfiedColumn { get { return _columnItemPromoSatisfied; } }
            public DataColumn ItemShortNameColumn { get { return _columnItemShortName; } }
            public DataColumn LPAmountSpendFactorColumn { get { return _columnLPAmountSpendFactor; } }
            public DataColumn LPDiscountBenefitColumn { get { return _columnLPDiscountBenefit; } }
            public DataColumn LPDiscountBenefitIdColumn { get { return _columnLPDiscountBenefitId; } }
            public DataColumn LPDiscountFactorColumn { get { return _columnLPDiscountFactor; } }
            public DataColumn LPPointBenefitColumn { get { return _columnLPPointBenefit; } }
            public DataColumn LPPointBenefitIdColumn { get { return _columnLPPointBenefitId; } }
            public DataColumn LPPointEarnedFactorColumn { get { return _columnLPPointEarnedFactor; } }
            public DataColumn LPPointsCalculatedColumn { get { return _columnLPPointsCalculated; } }
            public DataColumn LoyaltySatisfiedColumn { get { return _columnLoyaltySatisfied; } }
            public DataColumn MDiscountBasisColumn { get { return _columnMDiscountBasis; } }
            public DataColumn MDiscountDescColumn { get { return _columnMDiscountDesc; } }
            public DataColumn MGrossAmtColumn { get { return _columnMGrossAmt; } }
            public DataColumn MRPColumn { get { return _columnMRP; } }
            public DataColumn MRPAmtColumn { get { return _columnMRPAmt; } }
            public DataColumn NegativeStockAlertColumn { get { return _columnNegativeStockAlert; } }
            public DataColumn NetAmtColumn { get { return _columnNetAmt; } }
            public DataColumn OrderItemIdColumn { get { return _columnOrderItemId; } }
            public DataColumn POSBillIdColumn { get { return _columnPOSBillId; } }
            public DataColumn POSBillItemIdColumn { get { return _columnPOSBillItemId; } }
            public DataColumn POSOrderItemIdColumn { get { return _columnPOSOrderItemId; } }
            public DataColumn POSOrderItemRateColumn { get { return _columnPOSOrderItemRate; } }
            public DataColumn POSOrderNoColumn { get { return _columnPOSOrderNo; } }
            public DataColumn POSReturnBehaviorColumn { get { return _columnPOSReturnBehavior; } }
            public DataColumn POSSessionIdColumn { get { return _columnPOSSessionId; } }
            public DataColumn PromoAmtColumn { get { return _columnPromoAmt; } }
            public DataColumn PromoBenefitColumn { get { return _columnPromoBenefit; } }
            public DataColumn PromoBuySatisfiedColumn { get { return _columnPromoBuySatisfied; } }
            public DataColumn PromoColoringModeColumn { get { return _columnPromoColoringMode; } }
            public DataColumn PromoDiscountFactorColumn { get { return _columnPromoDiscountFactor; } }
            public DataColumn PromoDiscountPriceBasisColumn { get { return _columnPromoDiscountPriceBasis; } }
            public DataColumn PromoDiscountTypeColumn { get { return _columnPromoDiscountType; } }
            public DataColumn PromoEndDateColumn { get { return _columnPromoEndDate; } }
            public DataColumn PromoEndTimeColumn { get { return _columnPromoEndTime; } }
            public DataColumn PromoGetSatisfiedColumn { get { return _columnPromoGetSatisfied; } }
            public DataColumn PromoNameColumn { get { return _columnPromoName; } }
            public DataColumn PromoNoColumn { get { return _columnPromoNo; } }
            public DataColumn PromoSlabRangeFromColumn { get { return _columnPromoSlabRangeFrom; } }
            public DataColumn PromoSlabRangeToColumn { get { return _columnPromoSlabRangeTo; } }
            public DataColumn PromoStartDateColumn { get { return _columnPromoStartDate; } }
            public DataColumn PromoStartTimeColumn { get { return _columnPromoStartTime; } }
            public DataColumn PromotionInfoColumn { get { return _columnPromotionInfo; } }
            public DataColumn QtyColumn { get { return _columnQty; } }
            public DataColumn RSPColumn { get { return _columnRSP; } }
            public DataColumn RefBillDateColumn { get { return _columnRefBillDate; } }
            public DataColumn RefBillNoColumn { get { return _columnRefBillNo; } }
            public DataColumn RefPOSBillIDColumn { get { return _columnRefPOSBillID; } }
            public DataColumn RefStoreCUIDColumn { get { return _columnRefStoreCUID; } }
            public DataColumn RemarksColumn { get { return _columnRemarks; } }
            public DataColumn SGSTAmtColumn { get { return _columnSGSTAmt; } }
            public DataColumn SGSTRateColumn { get { return _columnSGSTRate; } }
            public DataColumn SalePriceColumn { get { return _columnSalePrice; } }
            public DataColumn SalesPersonIdColumn { get { return _columnSalesPersonId; } }
            public DataColumn SalesPersonNameColumn { get { return _columnSalesPersonName; } }
            public DataColumn SectionColumn { get { return _columnSection; } }
            public DataColumn SerialNoColumn { get { return _columnSerialNo; } }
            public DataColumn PromoAdvtMediaColumn { get { return _columnPromoAdvtMedia; } }
            public DataColumn TaxAmtColumn { get { return _columnTaxAmt; } }
            public DataColumn TaxPercentColumn { get { return _columnTaxPercent; } }
            public DataColumn TaxRegimeColumn { get { return _columnTaxRegime; } }
            public DataColumn TaxableAmtColumn { get { return _columnTaxableAmt; } }
            public DataColumn VATBasisColumn { get { return _columnVATBasis; } }
            public DataColumn ReturnReasonColumn { get { return _columnReturnReason; } }
            public DataColumn RtQtyColumn { get { return _columnRtQty; } }
            public DataColumn DeliverySlipItemIdColumn { get { return _columnDeliverySlipItemId; } }
            public DataColumn DSHeaderRemarksColumn { get { return _columnDSHeaderRemarks; } }

            public int Count { get { return Rows.Count; } }

            public POSBillItem this[int index] { get { return (POSBillItem)Rows[index]; } }

            public POSBillItem NewPOSBillItem() { return (POSBillItem)NewRow(); }

            public void AddPOSBillItem(POSBillItem row) { Rows.Add(row); }

            public void RemovePOSBillItem(POSBillItem row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                POSBillItemDataTable clone = (POSBillItemDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new POSBillItemDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new POSBillItem(builder); }

            protected override Type GetRowType() { return typeof(POSBillItem); }
        }

        /// <summary>A row of the POSBillItem table.</summary>
        public partial class POSBillItem : DataRow
        {
            private readonly POSBillItemDataTable _table;

            internal POSBillItem(DataRowBuilder builder)
                : base(builder)
            {
                _table = (POSBillItemDataTable)Table;
            }

            public string Article
            {
                get { return IsNull(_table.ArticleColumn) ? string.Empty : (string)this[_table.ArticleColumn]; }
                set { this[_table.ArticleColumn] = value; }
            }

            public bool IsArticleNull() { return IsNull(_table.ArticleColumn); }

            public void SetArticleNull() { this[_table.ArticleColumn] = Convert.DBNull; }

            public decimal BackCalculatedDiscountPercentage
            {
                get { return IsNull(_table.BackCalculatedDiscountPercentageColumn) ? default(decimal) : (decimal)this[_table.BackCalculatedDiscountPercentageColumn]; }
                set { this[_table.BackCalculatedDiscountPercentageColumn] = value; }
            }

            public bool IsBackCalculatedDiscountPercentageNull() { return IsNull(_table.BackCalculatedDiscountPercentageColumn); }

            public void SetBackCalculatedDiscountPercentageNull() { this[_table.BackCalculatedDiscountPercentageColumn] = Convert.DBNull; }

            public string BarCode
            {
                get { return IsNull(_table.BarCodeColumn) ? string.Empty : (string)this[_table.BarCodeColumn]; }
                set { this[_table.BarCodeColumn] = value; }
            }

            public bool IsBarCodeNull() { return IsNull(_table.BarCodeColumn); }

            public void SetBarCodeNull() { this[_table.BarCodeColumn] = Convert.DBNull; }

            public decimal BasicAmt
            {
                get { return IsNull(_table.BasicAmtColumn) ? default(decimal) : (decimal)this[_table.BasicAmtColumn]; }
                set { this[_table.BasicAmtColumn] = value; }
            }

            public bool IsBasicAmtNull() { return IsNull(_table.BasicAmtColumn); }

            public void SetBasicAmtNull() { this[_table.BasicAmtColumn] = Convert.DBNull; }

            public int BillPromoGetItem
            {
                get { return IsNull(_table.BillPromoGetItemColumn) ? default(int) : (int)this[_table.BillPromoGetItemColumn]; }
                set { this[_table.BillPromoGetItemColumn] = value; }
            }

            public bool IsBillPromoGetItemNull() { return IsNull(_table.BillPromoGetItemColumn); }

            public void SetBillPromoGetItemNull() { this[_table.BillPromoGetItemColumn] = Convert.DBNull; }

            public int BillPromoSatisfied
            {
                get { return IsNull(_table.BillPromoSatisfiedColumn) ? default(int) : (int)this[_table.BillPromoSatisfiedColumn]; }
                set { this[_table.BillPromoSatisfiedColumn] = value; }
            }

            public bool IsBillPromoSatisfiedNull() { return IsNull(_table.BillPromoSatisfiedColumn); }

            public void SetBillPromoSatisfiedNull() { this[_table.BillPromoSatisfiedColumn] = Convert.DBNull; }

            public decimal CESSAmt
            {
                get { return IsNull(_table.CESSAmtColumn) ? default(decimal) : (decimal)this[_table.CESSAmtColumn]; }
                set { this[_table.CESSAmtColumn] = value; }
            }

            public bool IsCESSAmtNull() { return IsNull(_table.CESSAmtColumn); }

            public void SetCESSAmtNull() { this[_table.CESSAmtColumn] = Convert.DBNull; }

            public decimal CESSRate
            {
                get { return IsNull(_table.CESSRateColumn) ? default(decimal) : (decimal)this[_table.CESSRateColumn]; }
                set { this[_table.CESSRateColumn] = value; }
            }

            public bool IsCESSRateNull() { return IsNull(_table.CESSRateColumn); }

            public void SetCESSRateNull() { this[_table.CESSRateColumn] = Convert.DBNull; }

            public decimal CGSTAmt
            {
                get { return IsNull(_table.CGSTAmtColumn) ? default(decimal) : (decimal)this[_table.CGSTAmtColumn]; }
                set { this[_table.CGSTAmtColumn] = value; }
            }

            public bool IsCGSTAmtNull() { return IsNull(_table.CGSTAmtColumn); }

            public void SetCGSTAmtNull() { this[_table.CGSTAmtColumn] = Convert.DBNull; }

            public decimal CGSTRate
            {
                get { return IsNull(_table.CGSTRateColumn) ? default(decimal) : (decimal)this[_table.CGSTRateColumn]; }
                set { this[_table.CGSTRateColumn] = value; }
            }

            public bool IsCGSTRateNull() { return IsNull(_table.CGSTRateColumn); }

            public void SetCGSTRateNull() { this[_table.CGSTRateColumn] = Convert.DBNull; }

            public string Cat1
            {
                get { return IsNull(_table.Cat1Column) ? string.Empty : (string)this[_table.Cat1Column]; }
                set { this[_table.Cat1Column] = value; }
            }

            public bool IsCat1Null() { return IsNull(_table.Cat1Column); }

            public void SetCat1Null() { this[_table.Cat1Column] = Convert.DBNull; }

            public string Cat2
            {
                get { return IsNull(_table.Cat2Column) ? string.Empty : (string)this[_table.Cat2Column]; }
                set { this[_table.Cat2Column] = value; }
            }

            public bool IsCat2Null() { return IsNull(_table.Cat2Column); }

            public void SetCat2Null() { this[_table.Cat2Column] = Convert.DBNull; }

            public string Cat3
            {
                get { return IsNull(_table.Cat3Column) ? string.Empty : (string)this[_table.Cat3Column]; }
                set { this[_table.Cat3Column] = value; }
            }

            public bool IsCat3Null() { return IsNull(_table.Cat3Column); }

            public void SetCat3Null() { this[_table.Cat3Column] = Convert.DBNull; }

            public string Cat4
            {
                get { return IsNull(_table.Cat4Column) ? string.Empty : (string)this[_table.Cat4Column]; }
                set { this[_table.Cat4Column] = value; }
            }

            public bool IsCat4Null() { return IsNull(_table.Cat4Column); }

            public void SetCat4Null() { this[_table.Cat4Column] = Convert.DBNull; }

            public string Cat5
            {
                get { return IsNull(_table.Cat5Column) ? string.Empty : (string)this[_table.Cat5Column]; }
                set { this[_table.Cat5Column] = value; }
            }

            public bool IsCat5Null() { return IsNull(_table.Cat5Column); }

            public void SetCat5Null() { this[_table.Cat5Column] = Convert.DBNull; }

            public string Cat6
            {
                get { return IsNull(_table.Cat6Column) ? string.Empty : (string)this[_table.Cat6Column]; }
                set { this[_table.Cat6Column] = value; }
            }

            public bool IsCat6Null() { return IsNull(_table.Cat6Column); }

            public void SetCat6Null() { this[_table.Cat6Column] = Convert.DBNull; }

            public int ChargeTaxExtra
            {
                get { return IsNull(_table.ChargeTaxExtraColumn) ? default(int) : (int)this[_table.ChargeTaxExtraColumn]; }
                set { this[_table.ChargeTaxExtraColumn] = value; }
            }

            public bool IsChargeTaxExtraNull() { return IsNull(_table.ChargeTaxExtraColumn); }

            public void SetChargeTaxExtraNull() { this[_table.ChargeTaxExtraColumn] = Convert.DBNull; }

            public string Department
            {
                get { return IsNull(_table.DepartmentColumn) ? string.Empty : (string)this[_table.DepartmentColumn]; }
                set { this[_table.DepartmentColumn] = value; }
            }

            public bool IsDepartmentNull() { return IsNull(_table.DepartmentColumn); }

            public void SetDepartmentNull() { this[_table.DepartmentColumn] = Convert.DBNull; }

            public decimal DiscountAmt
            {
                get { return IsNull(_table.DiscountAmtColumn) ? default(decimal) : (decimal)this[_table.DiscountAmtColumn]; }
                set { this[_table.DiscountAmtColumn] = value; }
            }

            public bool IsDiscountAmtNull() { return IsNull(_table.DiscountAmtColumn); }

            public void SetDiscountAmtNull() { this[_table.DiscountAmtColumn] = Convert.DBNull; }

            public string Division
            {
                get { return IsNull(_table.DivisionColumn) ? string.Empty : (string)this[_table.DivisionColumn]; }
                set { this[_table.DivisionColumn] = value; }
            }

            public bool IsDivisionNull() { return IsNull(_table.DivisionColumn); }

            public void SetDivisionNull() { this[_table.DivisionColumn] = Convert.DBNull; }

            public decimal ESP
            {
                get { return IsNull(_table.ESPColumn) ? default(decimal) : (decimal)this[_table.ESPColumn]; }
                set { this[_table.ESPColumn] = value; }
            }

            public bool IsESPNull() { return IsNull(_table.ESPColumn); }

            public void SetESPNull() { this[_table.ESPColumn] = Convert.DBNull; }

            public decimal ExTaxAmt
            {
                get { return IsNull(_table.ExTaxAmtColumn) ? default(decimal) : (decimal)this[_table.ExTaxAmtColumn]; }
                set { this[_table.ExTaxAmtColumn] = value; }
            }

            public bool IsExTaxAmtNull() { return IsNull(_table.ExTaxAmtColumn); }

            public void SetExTaxAmtNull() { this[_table.ExTaxAmtColumn] = Convert.DBNull; }

            public string ExtraChgBasis
            {
                get { return IsNull(_table.ExtraChgBasisColumn) ? string.Empty : (string)this[_table.ExtraChgBasisColumn]; }
                set { this[_table.ExtraChgBasisColumn] = value; }
            }

            public bool IsExtraChgBasisNull() { return IsNull(_table.ExtraChgBasisColumn); }

            public void SetExtraChgBasisNull() { this[_table.ExtraChgBasisColumn] = Convert.DBNull; }

            public decimal ExtraChgFactor
            {
                get { return IsNull(_table.ExtraChgFactorColumn) ? default(decimal) : (decimal)this[_table.ExtraChgFactorColumn]; }
                set { this[_table.ExtraChgFactorColumn] = value; }
            }

            public bool IsExtraChgFactorNull() { return IsNull(_table.ExtraChgFactorColumn); }

            public void SetExtraChgFactorNull() { this[_table.ExtraChgFactorColumn] = Convert.DBNull; }

            public decimal GrossAmt
            {
                get { return IsNull(_table.GrossAmtColumn) ? default(decimal) : (decimal)this[_table.GrossAmtColumn]; }
                set { this[_table.GrossAmtColumn] = value; }
            }

            public bool IsGrossAmtNull() { return IsNull(_table.GrossAmtColumn); }

            public void SetGrossAmtNull() { this[_table.GrossAmtColumn] = Convert.DBNull; }

            public string HSNSACCode
            {
                get { return IsNull(_table.HSNSACCodeColumn) ? string.Empty : (string)this[_table.HSNSACCodeColumn]; }
                set { this[_table.HSNSACCodeColumn] = value; }
            }

            public bool IsHSNSACCodeNull() { return IsNull(_table.HSNSACCodeColumn); }

            public void SetHSNSACCodeNull() { this[_table.HSNSACCodeColumn] = Convert.DBNull; }

            public decimal IDiscountAmt
            {
                get { return IsNull(_table.IDiscountAmtColumn) ? default(decimal) : (decimal)this[_table.IDiscountAmtColumn]; }
                set { this[_table.IDiscountAmtColumn] = value; }
            }

            public bool IsIDiscountAmtNull() { return IsNull(_table.IDiscountAmtColumn); }

            public void SetIDiscountAmtNull() { this[_table.IDiscountAmtColumn] = Convert.DBNull; }

            public string IDiscountBasis
            {
                get { return IsNull(_table.IDiscountBasisColumn) ? string.Empty : (string)this[_table.IDiscountBasisColumn]; }
                set { this[_table.IDiscountBasisColumn] = value; }
            }

            public bool IsIDiscountBasisNull() { return IsNull(_table.IDiscountBasisColumn); }

            public void SetIDiscountBasisNull() { this[_table.IDiscountBasisColumn] = Convert.DBNull; }

            public string IDiscountDesc
            {
                get { return IsNull(_table.IDiscountDescColumn) ? string.Empty : (string)this[_table.IDiscountDescColumn]; }
                set { this[_table.IDiscountDescColumn] = value; }
            }

            public bool IsIDiscountDescNull() { return IsNull(_table.IDiscountDescColumn); }

            public void SetIDiscountDescNull() { this[_table.IDiscountDescColumn] = Convert.DBNull; }

            public string IDiscountDisplay
            {
                get { return IsNull(_table.IDiscountDisplayColumn) ? string.Empty : (string)this[_table.IDiscountDisplayColumn]; }
                set { this[_table.IDiscountDisplayColumn] = value; }
            }

            public bool IsIDiscountDisplayNull() { return IsNull(_table.IDiscountDisplayColumn); }

            public void SetIDiscountDisplayNull() { this[_table.IDiscountDisplayColumn] = Convert.DBNull; }

            public decimal IDiscountFactor
            {
                get { return IsNull(_table.IDiscountFactorColumn) ? default(decimal) : (decimal)this[_table.IDiscountFactorColumn]; }
                set { this[_table.IDiscountFactorColumn] = value; }
            }

            public bool IsIDiscountFactorNull() { return IsNull(_table.IDiscountFactorColumn); }

            public void SetIDiscountFactorNull() { this[_table.IDiscountFactorColumn] = Convert.DBNull; }

            public string IDiscountId
            {
                get { return IsNull(_table.IDiscountIdColumn) ? string.Empty : (string)this[_table.IDiscountIdColumn]; }
                set { this[_table.IDiscountIdColumn] = value; }
            }

            public bool IsIDiscountIdNull() { return IsNull(_table.IDiscountIdColumn); }

            public void SetIDiscountIdNull() { this[_table.IDiscountIdColumn] = Convert.DBNull; }

            public decimal IGSTAmt
            {
                get { return IsNull(_table.IGSTAmtColumn) ? default(decimal) : (decimal)this[_table.IGSTAmtColumn]; }
                set { this[_table.IGSTAmtColumn] = value; }
            }

            public bool IsIGSTAmtNull() { return IsNull(_table.IGSTAmtColumn); }

            public void SetIGSTAmtNull() { this[_table.IGSTAmtColumn] = Convert.DBNull; }

            public decimal IGSTRate
            {
                get { return IsNull(_table.IGSTRateColumn) ? default(decimal) : (decimal)this[_table.IGSTRateColumn]; }
                set { this[_table.IGSTRateColumn] = value; }
            }

            public bool IsIGSTRateNull() { return IsNull(_table.IGSTRateColumn); }

            public void SetIGSTRateNull() { this[_table.IGSTRateColumn] = Convert.DBNull; }

            public decimal IGrossAmt
            {
                get { return IsNull(_table.IGrossAmtColumn) ? default(decimal) : (decimal)this[_table.IGrossAmtColumn]; }
                set { this[_table.IGrossAmtColumn] = value; }
            }

            public bool IsIGrossAmtNull() { return IsNull(_table.IGrossAmtColumn); }

            public void SetIGrossAmtNull() { this[_table.IGrossAmtColumn] = Convert.DBNull; }

            public decimal IPA
            {
                get { return IsNull(_table.IPAColumn) ? default(decimal) : (decimal)this[_table.IPAColumn]; }
                set { this[_table.IPAColumn] = value; }
            }

            public bool IsIPANull() { return IsNull(_table.IPAColumn); }

            public void SetIPANull() { this[_table.IPAColumn] = Convert.DBNull; }

            public decimal IPP
            {
                get { return IsNull(_table.IPPColumn) ? default(decimal) : (decimal)this[_table.IPPColumn]; }
                set { this[_table.IPPColumn] = value; }
            }

            public bool IsIPPNull() { return IsNull(_table.IPPColumn); }

            public void SetIPPNull() { this[_table.IPPColumn] = Convert.DBNull; }

            public string InvalidDiscountReason
            {
                get { return IsNull(_table.InvalidDiscountReasonColumn) ? string.Empty : (string)this[_table.InvalidDiscountReasonColumn]; }
                set { this[_table.InvalidDiscountReasonColumn] = value; }
            }

            public bool IsInvalidDiscountReasonNull() { return IsNull(_table.InvalidDiscountReasonColumn); }

            public void SetInvalidDiscountReasonNull() { this[_table.InvalidDiscountReasonColumn] = Convert.DBNull; }

            public int IsBillDiscountApplicable
            {
                get { return IsNull(_table.IsBillDiscountApplicableColumn) ? default(int) : (int)this[_table.IsBillDiscountApplicableColumn]; }
                set { this[_table.IsBillDiscountApplicableColumn] = value; }
            }

            public bool IsIsBillDiscountApplicableNull() { return IsNull(_table.IsBillDiscountApplicableColumn); }

            public void SetIsBillDiscountApplicableNull() { this[_table.IsBillDiscountApplicableColumn] = Convert.DBNull; }

            public int DeliverySlipId
            {
                get { return IsNull(_table.DeliverySlipIdColumn) ? default(int) : (int)this[_table.DeliverySlipIdColumn]; }
                set { this[_table.DeliverySlipIdColumn] = value; }
            }

            public bool IsDeliverySlipIdNull() { return IsNull(_table.DeliverySlipIdColumn); }

            public void SetDeliverySlipIdNull() { this[_table.DeliverySlipIdColumn] = Convert.DBNull; }

            public int IsInventoryItem
            {
                get { return IsNull(_table.IsInventoryItemColumn) ? default(int) : (int)this[_table.IsInventoryItemColumn]; }
                set { this[_table.IsInventoryItemColumn] = value; }
            }

            public bool IsIsInventoryItemNull() { return IsNull(_table.IsInventoryItemColumn); }

            public void SetIsInventoryItemNull() { this[_table.IsInventoryItemColumn] = Convert.DBNull; }

            public string ItemDiscountLevel
            {
                get { return IsNull(_table.ItemDiscountLevelColumn) ? string.Empty : (string)this[_table.ItemDiscountLevelColumn]; }
                set { this[_table.ItemDiscountLevelColumn] = value; }
            }

            public bool IsItemDiscountLevelNull() { return IsNull(_table.ItemDiscountLevelColumn); }

            public void SetItemDiscountLevelNull() { this[_table.ItemDiscountLevelColumn] = Convert.DBNull; }

            public decimal LPDiscountAmt
            {
                get { return IsNull(_table.LPDiscountAmtColumn) ? default(decimal) : (decimal)this[_table.LPDiscountAmtColumn]; }
                set { this[_table.LPDiscountAmtColumn] = value; }
            }

            public bool IsLPDiscountAmtNull() { return IsNull(_table.LPDiscountAmtColumn); }

            public void SetLPDiscountAmtNull() { this[_table.LPDiscountAmtColumn] = Convert.DBNull; }

            public decimal MDiscountAmt
            {
                get { return IsNull(_table.MDiscountAmtColumn) ? default(decimal) : (decimal)this[_table.MDiscountAmtColumn]; }
                set { this[_table.MDiscountAmtColumn] = value; }
            }

            public bool IsMDiscountAmtNull() { return IsNull(_table.MDiscountAmtColumn); }

            public void SetMDiscountAmtNull() { this[_table.MDiscountAmtColumn] = Convert.DBNull; }

            public decimal MDiscountFactor
            {
                get { return IsNull(_table.MDiscountFactorColumn) ? default(decimal) : (decimal)this[_table.MDiscountFactorColumn]; }
                set { this[_table.MDiscountFactorColumn] = value; }
            }

            public bool IsMDiscountFactorNull() { return IsNull(_table.MDiscountFactorColumn); }

            public void SetMDiscountFactorNull() { this[_table.MDiscountFactorColumn] = Convert.DBNull; }

            public int POSOrderId
            {
                get { return IsNull(_table.POSOrderIdColumn) ? default(int) : (int)this[_table.POSOrderIdColumn]; }
                set { this[_table.POSOrderIdColumn] = value; }
            }

            public bool IsPOSOrderIdNull() { return IsNull(_table.POSOrderIdColumn); }

            public void SetPOSOrderIdNull() { this[_table.POSOrderIdColumn] = Convert.DBNull; }

            public int IsPriceIncludesTax
            {
                get { return IsNull(_table.IsPriceIncludesTaxColumn) ? default(int) : (int)this[_table.IsPriceIncludesTaxColumn]; }
                set { this[_table.IsPriceIncludesTaxColumn] = value; }
            }

            public bool IsIsPriceIncludesTaxNull() { return IsNull(_table.IsPriceIncludesTaxColumn); }

            public void SetIsPriceIncludesTaxNull() { this[_table.IsPriceIncludesTaxColumn] = Convert.DBNull; }

            public string PromoCode
            {
                get { return IsNull(_table.PromoCodeColumn) ? string.Empty : (string)this[_table.PromoCodeColumn]; }
                set { this[_table.PromoCodeColumn] = value; }
            }

            public bool IsPromoCodeNull() { return IsNull(_table.PromoCodeColumn); }

            public void SetPromoCodeNull() { this[_table.PromoCodeColumn] = Convert.DBNull; }

            public string RefPOSBillCardNo
            {
                get { return IsNull(_table.RefPOSBillCardNoColumn) ? string.Empty : (string)this[_table.RefPOSBillCardNoColumn]; }
                set { this[_table.RefPOSBillCardNoColumn] = value; }
            }

            public bool IsRefPOSBillCardNoNull() { return IsNull(_table.RefPOSBillCardNoColumn); }

            public void SetRefPOSBillCardNoNull() { this[_table.RefPOSBillCardNoColumn] = Convert.DBNull; }

            public string RefPOSBillCustomerId
            {
                get { return IsNull(_table.RefPOSBillCustomerIdColumn) ? string.Empty : (string)this[_table.RefPOSBillCustomerIdColumn]; }
                set { this[_table.RefPOSBillCustomerIdColumn] = value; }
            }

            public bool IsRefPOSBillCustomerIdNull() { return IsNull(_table.RefPOSBillCustomerIdColumn); }

            public void SetRefPOSBillCustomerIdNull() { this[_table.RefPOSBillCustomerIdColumn] = Convert.DBNull; }

            public int RefPOSBillItemId
            {
                get { return IsNull(_table.RefPOSBillItemIdColumn) ? default(int) : (int)this[_table.RefPOSBillItemIdColumn]; }
                set { this[_table.RefPOSBillItemIdColumn] = value; }
            }

            public bool IsRefPOSBillItemIdNull() { return IsNull(_table.RefPOSBillItemIdColumn); }

            public void SetRefPOSBillItemIdNull() { this[_table.RefPOSBillItemIdColumn] = Convert.DBNull; }

            public int ReturnMode
            {
                get { return IsNull(_table.ReturnModeColumn) ? default(int) : (int)this[_table.ReturnModeColumn]; }
                set { this[_table.ReturnModeColumn] = value; }
            }

            public bool IsReturnModeNull() { return IsNull(_table.ReturnModeColumn); }

            public void SetReturnModeNull() { this[_table.ReturnModeColumn] = Convert.DBNull; }

            public string TaxDescription
            {
                get { return IsNull(_table.TaxDescriptionColumn) ? string.Empty : (string)this[_table.TaxDescriptionColumn]; }
                set { this[_table.TaxDescriptionColumn] = value; }
            }

            public bool IsTaxDescriptionNull() { return IsNull(_table.TaxDescriptionColumn); }

            public void SetTaxDescriptionNull() { this[_table.TaxDescriptionColumn] = Convert.DBNull; }

            public string VATId
            {
                get { return IsNull(_table.VATIdColumn) ? string.Empty : (string)this[_table.VATIdColumn]; }
                set { this[_table.VATIdColumn] = value; }
            }

            public bool IsVATIdNull() { return IsNull(_table.VATIdColumn); }

            public void SetVATIdNull() { this[_table.VATIdColumn] = Convert.DBNull; }

            public string ItemId
            {
                get { return IsNull(_table.ItemIdColumn) ? string.Empty : (string)this[_table.ItemIdColumn]; }
                set { this[_table.ItemIdColumn] = value; }
            }

            public bool IsItemIdNull() { return IsNull(_table.ItemIdColumn); }

            public void SetItemIdNull() { this[_table.ItemIdColumn] = Convert.DBNull; }

            public NPOS.Types.ItemMaster.ItemInfo ItemInfo
            {
                get { return (NPOS.Types.ItemMaster.ItemInfo)this[_table.ItemInfoColumn]; }
                set { this[_table.ItemInfoColumn] = value; }
            }

            public bool IsItemInfoNull() { return IsNull(_table.ItemInfoColumn); }

            public void SetItemInfoNull() { this[_table.ItemInfoColumn] = Convert.DBNull; }

            public string ItemName
            {
                get { return IsNull(_table.ItemNameColumn) ? string.Empty : (string)this[_table.ItemNameColumn]; }
                set { this[_table.ItemNameColumn] = value; }
            }

            public bool IsItemNameNull() { return IsNull(_table.ItemNameColumn); }

            public void SetItemNameNull() { this[_table.ItemNameColumn] = Convert.DBNull; }

            public int ItemPromoSatisfied
            {
                get { return IsNull(_table.ItemPromoSatisfiedColumn) ? default(int) : (int)this[_table.ItemPromoSatisfiedColumn]; }
                set { this[_table.ItemPromoSatisfiedColumn] = value; }
            }

            public bool IsItemPromoSatisfiedNull() { return IsNull(_table.ItemPromoSatisfiedColumn); }

            public void SetItemPromoSatisfiedNull() { this[_table.ItemPromoSatisfiedColumn] = Convert.DBNull; }

            public string ItemShortName
            {
                get { return IsNull(_table.ItemShortNameColumn) ? string.Empty : (string)this[_table.ItemShortNameColumn]; }
                set { this[_table.ItemShortNameColumn] = value; }
            }

            public bool IsItemShortNameNull() { return IsNull(_table.ItemShortNameColumn); }

            public void SetItemShortNameNull() { this[_table.ItemShortNameColumn] = Convert.DBNull; }

            public decimal LPAmountSpendFactor
            {
                get { return IsNull(_table.LPAmountSpendFactorColumn) ? default(decimal) : (decimal)this[_table.LPAmountSpendFactorColumn]; }
                set { this[_table.LPAmountSpendFactorColumn] = value; }
            }

            public bool IsLPAmountSpendFactorNull() { return IsNull(_table.LPAmountSpendFactorColumn); }

            public void SetLPAmountSpendFactorNull() { this[_table.LPAmountSpendFactorColumn] = Convert.DBNull; }

            public string LPDiscountBenefit
            {
                get { return IsNull(_table.LPDiscountBenefitColumn) ? string.Empty : (string)this[_table.LPDiscountBenefitColumn]; }
                set { this[_table.LPDiscountBenefitColumn] = value; }
            }

            public bool IsLPDiscountBenefitNull() { return IsNull(_table.LPDiscountBenefitColumn); }

            public void SetLPDiscountBenefitNull() { this[_table.LPDiscountBenefitColumn] = Convert.DBNull; }

            public string LPDiscountBenefitId
            {
                get { return IsNull(_table.LPDiscountBenefitIdColumn) ? string.Empty : (string)this[_table.LPDiscountBenefitIdColumn]; }
                set { this[_table.LPDiscountBenefitIdColumn] = value; }
            }

            public bool IsLPDiscountBenefitIdNull() { return IsNull(_table.LPDiscountBenefitIdColumn); }

            public void SetLPDiscountBenefitIdNull() { this[_table.LPDiscountBenefitIdColumn] = Convert.DBNull; }

            public decimal LPDiscountFactor
            {
                get { return IsNull(_table.LPDiscountFactorColumn) ? default(decimal) : (decimal)this[_table.LPDiscountFactorColumn]; }
                set { this[_table.LPDiscountFactorColumn] = value; }
            }

            public bool IsLPDiscountFactorNull() { return IsNull(_table.LPDiscountFactorColumn); }

            public void SetLPDiscountFactorNull() { this[_table.LPDiscountFactorColumn] = Convert.DBNull; }

            public string LPPointBenefit
            {
                get { return IsNull(_table.LPPointBenefitColumn) ? string.Empty : (string)this[_table.LPPointBenefitColumn]; }
                set { this[_table.LPPointBenefitColumn] = value; }
            }

            public bool IsLPPointBenefitNull() { return IsNull(_table.LPPointBenefitColumn); }

            public void SetLPPointBenefitNull() { this[_table.LPPointBenefitColumn] = Convert.DBNull; }

            public string LPPointBenefitId
            {
                get { return IsNull(_table.LPPointBenefitIdColumn) ? string.Empty : (string)this[_table.LPPointBenefitIdColumn]; }
                set { this[_table.LPPointBenefitIdColumn] = value; }
            }

            public bool IsLPPointBenefitIdNull() { return IsNull(_table.LPPointBenefitIdColumn); }

            public void SetLPPointBenefitIdNull() { this[_table.LPPointBenefitIdColumn] = Convert.DBNull; }

            public decimal LPPointEarnedFactor
            {
                get { return IsNull(_table.LPPointEarnedFactorColumn) ? default(decimal) : (decimal)this[_table.LPPointEarnedFactorColumn]; }
                set { this[_table.LPPointEarnedFactorColumn] = value; }
            }

            public bool IsLPPointEarnedFactorNull() { return IsNull(_table.LPPointEarnedFactorColumn); }

            public void SetLPPointEarnedFactorNull() { this[_table.LPPointEarnedFactorColumn] = Convert.DBNull; }

            public int LPPointsCalculated
            {
                get { return IsNull(_table.LPPointsCalculatedColumn) ? default(int) : (int)this[_table.LPPointsCalculatedColumn]; }
                set { this[_table.LPPointsCalculatedColumn] = value; }
            }

            public bool IsLPPointsCalculatedNull() { return IsNull(_table.LPPointsCalculatedColumn); }

            public void SetLPPointsCalculatedNull() { this[_table.LPPointsCalculatedColumn] = Convert.DBNull; }

            public int LoyaltySatisfied
            {
                get { return IsNull(_table.LoyaltySatisfiedColumn) ? default(int) : (int)this[_table.LoyaltySatisfiedColumn]; }
                set { this[_table.LoyaltySatisfiedColumn] = value; }
            }

            public bool IsLoyaltySatisfiedNull() { return IsNull(_table.LoyaltySatisfiedColumn); }

            public void SetLoyaltySatisfiedNull() { this[_table.LoyaltySatisfiedColumn] = Convert.DBNull; }

            public string MDiscountBasis
            {
                get { return IsNull(_table.MDiscountBasisColumn) ? string.Empty : (string)this[_table.MDiscountBasisColumn]; }
                set { this[_table.MDiscountBasisColumn] = value; }
            }

            public bool IsMDiscountBasisNull() { return IsNull(_table.MDiscountBasisColumn); }

            public void SetMDiscountBasisNull() { this[_table.MDiscountBasisColumn] = Convert.DBNull; }

            public string MDiscountDesc
            {
                get { return IsNull(_table.MDiscountDescColumn) ? string.Empty : (string)this[_table.MDiscountDescColumn]; }
                set { this[_table.MDiscountDescColumn] = value; }
            }

            public bool IsMDiscountDescNull() { return IsNull(_table.MDiscountDescColumn); }

            public void SetMDiscountDescNull() { this[_table.MDiscountDescColumn] = Convert.DBNull; }

            public decimal MGrossAmt
            {
                get { return IsNull(_table.MGrossAmtColumn) ? default(decimal) : (decimal)this[_table.MGrossAmtColumn]; }
                set { this[_table.MGrossAmtColumn] = value; }
            }

            public bool IsMGrossAmtNull() { return IsNull(_table.MGrossAmtColumn); }

            public void SetMGrossAmtNull() { this[_table.MGrossAmtColumn] = Convert.DBNull; }

            public decimal MRP
            {
                get { return IsNull(_table.MRPColumn) ? default(decimal) : (decimal)this[_table.MRPColumn]; }
                set { this[_table.MRPColumn] = value; }
            }

            public bool IsMRPNull() { return IsNull(_table.MRPColumn); }

            public void SetMRPNull() { this[_table.MRPColumn] = Convert.DBNull; }

            public decimal MRPAmt
            {
                get { return IsNull(_table.MRPAmtColumn) ? default(decimal) : (decimal)this[_table.MRPAmtColumn]; }
                set { this[_table.MRPAmtColumn] = value; }
            }

            public bool IsMRPAmtNull() { return IsNull(_table.MRPAmtColumn); }

            public void SetMRPAmtNull() { this[_table.MRPAmtColumn] = Convert.DBNull; }

            public string NegativeStockAlert
            {
                get { return IsNull(_table.NegativeStockAlertColumn) ? string.Empty : (string)this[_table.NegativeStockAlertColumn]; }
                set { this[_table.NegativeStockAlertColumn] = value; }
            }

            public bool IsNegativeStockAlertNull() { return IsNull(_table.NegativeStockAlertColumn); }

            public void SetNegativeStockAlertNull() { this[_table.NegativeStockAlertColumn] = Convert.DBNull; }

            public decimal NetAmt
            {
                get { return IsNull(_table.NetAmtColumn) ? default(decimal) : (decimal)this[_table.NetAmtColumn]; }
                set { this[_table.NetAmtColumn] = value; }
            }

            public bool IsNetAmtNull() { return IsNull(_table.NetAmtColumn); }

            public void SetNetAmtNull() { this[_table.NetAmtColumn] = Convert.DBNull; }

            public string OrderItemId
            {
                get { return IsNull(_table.OrderItemIdColumn) ? string.Empty : (string)this[_table.OrderItemIdColumn]; }
                set { this[_table.OrderItemIdColumn] = value; }
            }

            public bool IsOrderItemIdNull() { return IsNull(_table.OrderItemIdColumn); }

            public void SetOrderItemIdNull() { this[_table.OrderItemIdColumn] = Convert.DBNull; }

            public int POSBillId
            {
                get { return IsNull(_table.POSBillIdColumn) ? default(int) : (int)this[_table.POSBillIdColumn]; }
                set { this[_table.POSBillIdColumn] = value; }
            }

            public bool IsPOSBillIdNull() { return IsNull(_table.POSBillIdColumn); }

            public void SetPOSBillIdNull() { this[_table.POSBillIdColumn] = Convert.DBNull; }

            public int POSBillItemId
            {
                get { return IsNull(_table.POSBillItemIdColumn) ? default(int) : (int)this[_table.POSBillItemIdColumn]; }
                set { this[_table.POSBillItemIdColumn] = value; }
            }

            public bool IsPOSBillItemIdNull() { return IsNull(_table.POSBillItemIdColumn); }

            public void SetPOSBillItemIdNull() { this[_table.POSBillItemIdColumn] = Convert.DBNull; }

            public int POSOrderItemId
            {
                get { return IsNull(_table.POSOrderItemIdColumn) ? default(int) : (int)this[_table.POSOrderItemIdColumn]; }
                set { this[_table.POSOrderItemIdColumn] = value; }
            }

            public bool IsPOSOrderItemIdNull() { return IsNull(_table.POSOrderItemIdColumn); }

            public void SetPOSOrderItemIdNull() { this[_table.POSOrderItemIdColumn] = Convert.DBNull; }

            public decimal POSOrderItemRate
            {
                get { return IsNull(_table.POSOrderItemRateColumn) ? default(decimal) : (decimal)this[_table.POSOrderItemRateColumn]; }
                set { this[_table.POSOrderItemRateColumn] = value; }
            }

            public bool IsPOSOrderItemRateNull() { return IsNull(_table.POSOrderItemRateColumn); }

            public void SetPOSOrderItemRateNull() { this[_table.POSOrderItemRateColumn] = Convert.DBNull; }

            public string POSOrderNo
            {
                get { return IsNull(_table.POSOrderNoColumn) ? string.Empty : (string)this[_table.POSOrderNoColumn]; }
                set { this[_table.POSOrderNoColumn] = value; }
            }

            public bool IsPOSOrderNoNull() { return IsNull(_table.POSOrderNoColumn); }

            public void SetPOSOrderNoNull() { this[_table.POSOrderNoColumn] = Convert.DBNull; }

            public string POSReturnBehavior
            {
                get { return IsNull(_table.POSReturnBehaviorColumn) ? string.Empty : (string)this[_table.POSReturnBehaviorColumn]; }
                set { this[_table.POSReturnBehaviorColumn] = value; }
            }

            public bool IsPOSReturnBehaviorNull() { return IsNull(_table.POSReturnBehaviorColumn); }

            public void SetPOSReturnBehaviorNull() { this[_table.POSReturnBehaviorColumn] = Convert.DBNull; }

            public int POSSessionId
            {
                get { return IsNull(_table.POSSessionIdColumn) ? default(int) : (int)this[_table.POSSessionIdColumn]; }
                set { this[_table.POSSessionIdColumn] = value; }
            }

            public bool IsPOSSessionIdNull() { return IsNull(_table.POSSessionIdColumn); }

            public void SetPOSSessionIdNull() { this[_table.POSSessionIdColumn] = Convert.DBNull; }

            public decimal PromoAmt
            {
                get { return IsNull(_table.PromoAmtColumn) ? default(decimal) : (decimal)this[_table.PromoAmtColumn]; }
                set { this[_table.PromoAmtColumn] = value; }
            }

            public bool IsPromoAmtNull() { return IsNull(_table.PromoAmtColumn); }

            public void SetPromoAmtNull() { this[_table.PromoAmtColumn] = Convert.DBNull; }

            public string PromoBenefit
            {
                get { return IsNull(_table.PromoBenefitColumn) ? string.Empty : (string)this[_table.PromoBenefitColumn]; }
                set { this[_table.PromoBenefitColumn] = value; }
            }

            public bool IsPromoBenefitNull() { return IsNull(_table.PromoBenefitColumn); }

            public void SetPromoBenefitNull() { this[_table.PromoBenefitColumn] = Convert.DBNull; }

            public int PromoBuySatisfied
            {
                get { return IsNull(_table.PromoBuySatisfiedColumn) ? default(int) : (int)this[_table.PromoBuySatisfiedColumn]; }
                set { this[_table.PromoBuySatisfiedColumn] = value; }
            }

            public bool IsPromoBuySatisfiedNull() { return IsNull(_table.PromoBuySatisfiedColumn); }

            public void SetPromoBuySatisfiedNull() { this[_table.PromoBuySatisfiedColumn] = Convert.DBNull; }

            public string PromoColoringMode
            {
                get { return IsNull(_table.PromoColoringModeColumn) ? string.Empty : (string)this[_table.PromoColoringModeColumn]; }
                set { this[_table.PromoColoringModeColumn] = value; }
            }

            public bool IsPromoColoringModeNull() { return IsNull(_table.PromoColoringModeColumn); }

            public void SetPromoColoringModeNull() { this[_table.PromoColoringModeColumn] = Convert.DBNull; }

            public decimal PromoDiscountFactor
            {
                get { return IsNull(_table.PromoDiscountFactorColumn) ? default(decimal) : (decimal)this[_table.PromoDiscountFactorColumn]; }
                set { this[_table.PromoDiscountFactorColumn] = value; }
            }

            public bool IsPromoDiscountFactorNull() { return IsNull(_table.PromoDiscountFactorColumn); }

            public void SetPromoDiscountFactorNull() { this[_table.PromoDiscountFactorColumn] = Convert.DBNull; }

            public string PromoDiscountPriceBasis
            {
                get { return IsNull(_table.PromoDiscountPriceBasisColumn) ? string.Empty : (string)this[_table.PromoDiscountPriceBasisColumn]; }
                set { this[_table.PromoDiscountPriceBasisColumn] = value; }
            }

            public bool IsPromoDiscountPriceBasisNull() { return IsNull(_table.PromoDiscountPriceBasisColumn); }

            public void SetPromoDiscountPriceBasisNull() { this[_table.PromoDiscountPriceBasisColumn] = Convert.DBNull; }

            public string PromoDiscountType
            {
                get { return IsNull(_table.PromoDiscountTypeColumn) ? string.Empty : (string)this[_table.PromoDiscountTypeColumn]; }
                set { this[_table.PromoDiscountTypeColumn] = value; }
            }

            public bool IsPromoDiscountTypeNull() { return IsNull(_table.PromoDiscountTypeColumn); }

            public void SetPromoDiscountTypeNull() { this[_table.PromoDiscountTypeColumn] = Convert.DBNull; }

            public DateTime PromoEndDate
            {
                get { return IsNull(_table.PromoEndDateColumn) ? default(DateTime) : (DateTime)this[_table.PromoEndDateColumn]; }
                set { this[_table.PromoEndDateColumn] = value; }
            }

            public bool IsPromoEndDateNull() { return IsNull(_table.PromoEndDateColumn); }

            public void SetPromoEndDateNull() { this[_table.PromoEndDateColumn] = Convert.DBNull; }

            public DateTime PromoEndTime
            {
                get { return IsNull(_table.PromoEndTimeColumn) ? default(DateTime) : (DateTime)this[_table.PromoEndTimeColumn]; }
                set { this[_table.PromoEndTimeColumn] = value; }
            }

            public bool IsPromoEndTimeNull() { return IsNull(_table.PromoEndTimeColumn); }

            public void SetPromoEndTimeNull() { this[_table.PromoEndTimeColumn] = Convert.DBNull; }

            public int PromoGetSatisfied
            {
                get { return IsNull(_table.PromoGetSatisfiedColumn) ? default(int) : (int)this[_table.PromoGetSatisfiedColumn]; }
                set { this[_table.PromoGetSatisfiedColumn] = value; }
            }

            public bool IsPromoGetSatisfiedNull() { return IsNull(_table.PromoGetSatisfiedColumn); }

            public void SetPromoGetSatisfiedNull() { this[_table.PromoGetSatisfiedColumn] = Convert.DBNull; }

            public string PromoName
            {
                get { return IsNull(_table.PromoNameColumn) ? string.Empty : (string)this[_table.PromoNameColumn]; }
                set { this[_table.PromoNameColumn] = value; }
            }

            public bool IsPromoNameNull() { return IsNull(_table.PromoNameColumn); }

            public void SetPromoNameNull() { this[_table.PromoNameColumn] = Convert.DBNull; }

            public string PromoNo
            {
                get { return IsNull(_table.PromoNoColumn) ? string.Empty : (string)this[_table.PromoNoColumn]; }
                set { this[_table.PromoNoColumn] = value; }
            }

            public bool IsPromoNoNull() { return IsNull(_table.PromoNoColumn); }

            public void SetPromoNoNull() { this[_table.PromoNoColumn] = Convert.DBNull; }

            public decimal PromoSlabRangeFrom
            {
                get { return IsNull(_table.PromoSlabRangeFromColumn) ? default(decimal) : (decimal)this[_table.PromoSlabRangeFromColumn]; }
                set { this[_table.PromoSlabRangeFromColumn] = value; }
            }

            public bool IsPromoSlabRangeFromNull() { return IsNull(_table.PromoSlabRangeFromColumn); }

            public void SetPromoSlabRangeFromNull() { this[_table.PromoSlabRangeFromColumn] = Convert.DBNull; }

            public decimal PromoSlabRangeTo
            {
                get { return IsNull(_table.PromoSlabRangeToColumn) ? default(decimal) : (decimal)this[_table.PromoSlabRangeToColumn]; }
                set { this[_table.PromoSlabRangeToColumn] = value; }
            }

            public bool IsPromoSlabRangeToNull() { return IsNull(_table.PromoSlabRangeToColumn); }

            public void SetPromoSlabRangeToNull() { this[_table.PromoSlabRangeToColumn] = Convert.DBNull; }

            public DateTime PromoStartDate
            {
                get { return IsNull(_table.PromoStartDateColumn) ? default(DateTime) : (DateTime)this[_table.PromoStartDateColumn]; }
                set { this[_table.PromoStartDateColumn] = value; }
            }

            public bool IsPromoStartDateNull() { return IsNull(_table.PromoStartDateColumn); }

            public void SetPromoStartDateNull() { this[_table.PromoStartDateColumn] = Convert.DBNull; }

            public DateTime PromoStartTime
            {
                get { return IsNull(_table.PromoStartTimeColumn) ? default(DateTime) : (DateTime)this[_table.PromoStartTimeColumn]; }
                set { this[_table.PromoStartTimeColumn] = value; }
            }

            public bool IsPromoStartTimeNull() { return IsNull(_table.PromoStartTimeColumn); }

            public void SetPromoStartTimeNull() { this[_table.PromoStartTimeColumn] = Convert.DBNull; }

            public IXLEDEX.POS.Invoice.Business.Promotion.PromotionInfo PromotionInfo
            {
                get { return (IXLEDEX.POS.Invoice.Business.Promotion.PromotionInfo)this[_table.PromotionInfoColumn]; }
                set { this[_table.PromotionInfoColumn] = value; }
            }

            public bool IsPromotionInfoNull() { return IsNull(_table.PromotionInfoColumn); }

            public void SetPromotionInfoNull() { this[_table.PromotionInfoColumn] = Convert.DBNull; }

            public decimal Qty
            {
                get { return IsNull(_table.QtyColumn) ? default(decimal) : (decimal)this[_table.QtyColumn]; }
                set { this[_table.QtyColumn] = value; }
            }

            public bool IsQtyNull() { return IsNull(_table.QtyColumn); }

            public void SetQtyNull() { this[_table.QtyColumn] = Convert.DBNull; }

            public decimal RSP
            {
                get { return IsNull(_table.RSPColumn) ? default(decimal) : (decimal)this[_table.RSPColumn]; }
                set { this[_table.RSPColumn] = value; }
            }

            public bool IsRSPNull() { return IsNull(_table.RSPColumn); }

            public void SetRSPNull() { this[_table.RSPColumn] = Convert.DBNull; }

            public DateTime RefBillDate
            {
                get { return IsNull(_table.RefBillDateColumn) ? default(DateTime) : (DateTime)this[_table.RefBillDateColumn]; }
                set { this[_table.RefBillDateColumn] = value; }
            }

            public bool IsRefBillDateNull() { return IsNull(_table.RefBillDateColumn); }

            public void SetRefBillDateNull() { this[_table.RefBillDateColumn] = Convert.DBNull; }

            public string RefBillNo
            {
                get { return IsNull(_table.RefBillNoColumn) ? string.Empty : (string)this[_table.RefBillNoColumn]; }
                set { this[_table.RefBillNoColumn] = value; }
            }

            public bool IsRefBillNoNull() { return IsNull(_table.RefBillNoColumn); }

            public void SetRefBillNoNull() { this[_table.RefBillNoColumn] = Convert.DBNull; }

            public int RefPOSBillID
            {
                get { return IsNull(_table.RefPOSBillIDColumn) ? default(int) : (int)this[_table.RefPOSBillIDColumn]; }
                set { this[_table.RefPOSBillIDColumn] = value; }
            }

            public bool IsRefPOSBillIDNull() { return IsNull(_table.RefPOSBillIDColumn); }

            public void SetRefPOSBillIDNull() { this[_table.RefPOSBillIDColumn] = Convert.DBNull; }

            public string RefStoreCUID
            {
                get { return IsNull(_table.RefStoreCUIDColumn) ? string.Empty : (string)this[_table.RefStoreCUIDColumn]; }
                set { this[_table.RefStoreCUIDColumn] = value; }
            }

            public bool IsRefStoreCUIDNull() { return IsNull(_table.RefStoreCUIDColumn); }

            public void SetRefStoreCUIDNull() { this[_table.RefStoreCUIDColumn] = Convert.DBNull; }

            public string Remarks
            {
                get { return IsNull(_table.RemarksColumn) ? string.Empty : (string)this[_table.RemarksColumn]; }
                set { this[_table.RemarksColumn] = value; }
            }

            public bool IsRemarksNull() { return IsNull(_table.RemarksColumn); }

            public void SetRemarksNull() { this[_table.RemarksColumn] = Convert.DBNull; }

            public decimal SGSTAmt
            {
                get { return IsNull(_table.SGSTAmtColumn) ? default(decimal) : (decimal)this[_table.SGSTAmtColumn]; }
                set { this[_table.SGSTAmtColumn] = value; }
            }

            public bool IsSGSTAmtNull() { return IsNull(_table.SGSTAmtColumn); }

            public void SetSGSTAmtNull() { this[_table.SGSTAmtColumn] = Convert.DBNull; }

            public decimal SGSTRate
            {
                get { return IsNull(_table.SGSTRateColumn) ? default(decimal) : (decimal)this[_table.SGSTRateColumn]; }
                set { this[_table.SGSTRateColumn] = value; }
            }

            public bool IsSGSTRateNull() { return IsNull(_table.SGSTRateColumn); }

            public void SetSGSTRateNull() { this[_table.SGSTRateColumn] = Convert.DBNull; }

            public decimal SalePrice
            {
                get { return IsNull(_table.SalePriceColumn) ? default(decimal) : (decimal)this[_table.SalePriceColumn]; }
                set { this[_table.SalePriceColumn] = value; }
            }

            public bool IsSalePriceNull() { return IsNull(_table.SalePriceColumn); }

            public void SetSalePriceNull() { this[_table.SalePriceColumn] = Convert.DBNull; }

            public int SalesPersonId
            {
                get { return IsNull(_table.SalesPersonIdColumn) ? default(int) : (int)this[_table.SalesPersonIdColumn]; }
                set { this[_table.SalesPersonIdColumn] = value; }
            }

            public bool IsSalesPersonIdNull() { return IsNull(_table.SalesPersonIdColumn); }

            public void SetSalesPersonIdNull() { this[_table.SalesPersonIdColumn] = Convert.DBNull; }

            public string SalesPersonName
            {
                get { return IsNull(_table.SalesPersonNameColumn) ? string.Empty : (string)this[_table.SalesPersonNameColumn]; }
                set { this[_table.SalesPersonNameColumn] = value; }
            }

            public bool IsSalesPersonNameNull() { return IsNull(_table.SalesPersonNameColumn); }

            public void SetSalesPersonNameNull() { this[_table.SalesPersonNameColumn] = Convert.DBNull; }

            public string Section
            {
                get { return IsNull(_table.SectionColumn) ? string.Empty : (string)this[_table.SectionColumn]; }
                set { this[_table.SectionColumn] = value; }
            }

            public bool IsSectionNull() { return IsNull(_table.SectionColumn); }

            public void SetSectionNull() { this[_table.SectionColumn] = Convert.DBNull; }

            public int SerialNo
            {
                get { return IsNull(_table.SerialNoColumn) ? default(int) : (int)this[_table.SerialNoColumn]; }
                set { this[_table.SerialNoColumn] = value; }
            }

            public bool IsSerialNoNull() { return IsNull(_table.SerialNoColumn); }

            public void SetSerialNoNull() { this[_table.SerialNoColumn] = Convert.DBNull; }

            public string PromoAdvtMedia
            {
                get { return IsNull(_table.PromoAdvtMediaColumn) ? string.Empty : (string)this[_table.PromoAdvtMediaColumn]; }
                set { this[_table.PromoAdvtMediaColumn] = value; }
            }

            public bool IsPromoAdvtMediaNull() { return IsNull(_table.PromoAdvtMediaColumn); }

            public void SetPromoAdvtMediaNull() { this[_table.PromoAdvtMediaColumn] = Convert.DBNull; }

            public decimal TaxAmt
            {
                get { return IsNull(_table.TaxAmtColumn) ? default(decimal) : (decimal)this[_table.TaxAmtColumn]; }
                set { this[_table.TaxAmtColumn] = value; }
            }

            public bool IsTaxAmtNull() { return IsNull(_table.TaxAmtColumn); }

            public void SetTaxAmtNull() { this[_table.TaxAmtColumn] = Convert.DBNull; }

            public decimal TaxPercent
            {
                get { return IsNull(_table.TaxPercentColumn) ? default(decimal) : (decimal)this[_table.TaxPercentColumn]; }
                set { this[_table.TaxPercentColumn] = value; }
            }

            public bool IsTaxPercentNull() { return IsNull(_table.TaxPercentColumn); }

            public void SetTaxPercentNull() { this[_table.TaxPercentColumn] = Convert.DBNull; }

            public string TaxRegime
            {
                get { return IsNull(_table.TaxRegimeColumn) ? string.Empty : (string)this[_table.TaxRegimeColumn]; }
                set { this[_table.TaxRegimeColumn] = value; }
            }

            public bool IsTaxRegimeNull() { return IsNull(_table.TaxRegimeColumn); }

            public void SetTaxRegimeNull() { this[_table.TaxRegimeColumn] = Convert.DBNull; }

            public decimal TaxableAmt
            {
                get { return IsNull(_table.TaxableAmtColumn) ? default(decimal) : (decimal)this[_table.TaxableAmtColumn]; }
                set { this[_table.TaxableAmtColumn] = value; }
            }

            public bool IsTaxableAmtNull() { return IsNull(_table.TaxableAmtColumn); }

            public void SetTaxableAmtNull() { this[_table.TaxableAmtColumn] = Convert.DBNull; }

            public string VATBasis
            {
                get { return IsNull(_table.VATBasisColumn) ? string.Empty : (string)this[_table.VATBasisColumn]; }
                set { this[_table.VATBasisColumn] = value; }
            }

            public bool IsVATBasisNull() { return IsNull(_table.VATBasisColumn); }

            public void SetVATBasisNull() { this[_table.VATBasisColumn] = Convert.DBNull; }

            public string ReturnReason
            {
                get { return IsNull(_table.ReturnReasonColumn) ? string.Empty : (string)this[_table.ReturnReasonColumn]; }
                set { this[_table.ReturnReasonColumn] = value; }
            }

            public bool IsReturnReasonNull() { return IsNull(_table.ReturnReasonColumn); }

            public void SetReturnReasonNull() { this[_table.ReturnReasonColumn] = Convert.DBNull; }

            public decimal RtQty
            {
                get { return IsNull(_table.RtQtyColumn) ? default(decimal) : (decimal)this[_table.RtQtyColumn]; }
                set { this[_table.RtQtyColumn] = value; }
            }

            public bool IsRtQtyNull() { return IsNull(_table.RtQtyColumn); }

            public void SetRtQtyNull() { this[_table.RtQtyColumn] = Convert.DBNull; }

            public int DeliverySlipItemId
            {
                get { return IsNull(_table.DeliverySlipItemIdColumn) ? default(int) : (int)this[_table.DeliverySlipItemIdColumn]; }
                set { this[_table.DeliverySlipItemIdColumn] = value; }
            }

            public bool IsDeliverySlipItemIdNull() { return IsNull(_table.DeliverySlipItemIdColumn); }

            public void SetDeliverySlipItemIdNull() { this[_table.DeliverySlipItemIdColumn] = Convert.DBNull; }

            public string DSHeaderRemarks
            {
                get { return IsNull(_table.DSHeaderRemarksColumn) ? string.Empty : (string)this[_table.DSHeaderRemarksColumn]; }
                set { this[_table.DSHeaderRemarksColumn] = value; }
            }

            public bool IsDSHeaderRemarksNull() { return IsNull(_table.DSHeaderRemarksColumn); }

            public void SetDSHeaderRemarksNull() { this[_table.DSHeaderRemarksColumn] = Convert.DBNull; }
        }

        /// <summary>The POSBillMOPs table.</summary>
        [Serializable]
        public partial class POSBillMOPsDataTable : TypedTableBase<POSBillMOP>
        {
            private DataColumn _columnAdjBaseAmt;
            private DataColumn _columnAllowGlobalIssueReceive;
            private DataColumn _columnAllowMultiLine;
            private DataColumn _columnAllowNegativeTender;
            private DataColumn _columnBaseAmt;
            private DataColumn _columnBaseBalance;
            private DataColumn _columnBaseTender;
            private DataColumn _columnBlockPromotionMode;
            private DataColumn _columnCCCommAmt;
            private DataColumn _columnCCCommPercent;
            private DataColumn _columnCCHolderName;
            private DataColumn _columnCCNo;
            private DataColumn _columnCCType;
            private DataColumn _columnCCValidUpto;
            private DataColumn _columnCNIBillNo;
            private DataColumn _columnCNIStoreId;
            private DataColumn _columnCreditNoteCustomerId;
            private DataColumn _columnCreditNoteNumber;
            private DataColumn _columnCurrencyId;
            private DataColumn _columnCurrencyName;
            private DataColumn _columnCurrencySymbol;
            private DataColumn _columnDebitNoteCustomerId;
            private DataColumn _columnDebitNoteNumber;
            private DataColumn _columnDetail;
            private DataColumn _columnDisplayOrder;
            private DataColumn _columnForexAmt;
            private DataColumn _columnForexBalance;
            private DataColumn _columnForexRate;
            private DataColumn _columnForexTender;
            private DataColumn _columnGlobalPOSBillCNId;
            private DataColumn _columnIsBaseCurrency;
            private DataColumn _columnIsDenoApplicable;
            private DataColumn _columnLPRedemptionTokenId;
            private DataColumn _columnOrderNo;
            private DataColumn _columnPOSBillCNId;
            private DataColumn _columnPOSBillDNId;
            private DataColumn _columnPOSOrderId;
            private DataColumn _columnTpBillRefNumber;
            private DataColumn _columnMOPDesc;
            private DataColumn _columnMOPId;
            private DataColumn _columnMOPName;
            private DataColumn _columnMOPShortCode;
            private DataColumn _columnMOPStlmDesc;
            private DataColumn _columnMOPType;
            private DataColumn _columnPOSBillCNDataVersion;
            private DataColumn _columnPOSBillDNDataVersion;
            private DataColumn _columnPOSBillId;
            private DataColumn _columnPOSBillMOPId;
            private DataColumn _columnPOSSessionId;
            private DataColumn _columnPendingCNAmount;
            private DataColumn _columnPluginAssemblyName;
            private DataColumn _columnPluginClassName;
            private DataColumn _columnPluginMethodName;
            private DataColumn _columnRecordType;
            private DataColumn _columnRestrictBenefit;
            private DataColumn _columnLPRedemptionTokenMemberCardNo;
            private DataColumn _columnLPRedemptionTokenNo;
            private DataColumn _columnPOSStlmId;
            private DataColumn _columnRefPOSBillId;
            private DataColumn _columnRefPOSBillMOPId;
            private DataColumn _columnTPEDC;
            private DataColumn _columnTpEDCBankName;
            private DataColumn _columnTpEDCCardType;
            private DataColumn _columnTpEDCResponse;
            private DataColumn _columnTender;
            private DataColumn _columnPOSBillRedemptionTokenDataVersion;

            public POSBillMOPsDataTable()
            {
                TableName = "POSBillMOPs";
                _columnAdjBaseAmt = new DataColumn("AdjBaseAmt", typeof(decimal));
                _columnAdjBaseAmt.DefaultValue = 0m;
                Columns.Add(_columnAdjBaseAmt);
                _columnAllowGlobalIssueReceive = new DataColumn("AllowGlobalIssueReceive", typeof(int));
                _columnAllowGlobalIssueReceive.DefaultValue = 0;
                Columns.Add(_columnAllowGlobalIssueReceive);
                _columnAllowMultiLine = new DataColumn("AllowMultiLine", typeof(int));
                _columnAllowMultiLine.DefaultValue = 0;
                Columns.Add(_columnAllowMultiLine);
                _columnAllowNegativeTender = new DataColumn("AllowNegativeTender", typeof(int));
                _columnAllowNegativeTender.DefaultValue = 0;
                Columns.Add(_columnAllowNegativeTender);
                _columnBaseAmt = new DataColumn("BaseAmt", typeof(decimal));
                Columns.Add(_columnBaseAmt);
                _columnBaseBalance = new DataColumn("BaseBalance", typeof(decimal));
                _columnBaseBalance.DefaultValue = 0m;
                Columns.Add(_columnBaseBalance);
                _columnBaseTender = new DataColumn("BaseTender", typeof(decimal));
                Columns.Add(_columnBaseTender);
                _columnBlockPromotionMode = new DataColumn("BlockPromotionMode", typeof(string));
                Columns.Add(_columnBlockPromotionMode);
                _columnCCCommAmt = new DataColumn("CCCommAmt", typeof(decimal));
                _columnCCCommAmt.DefaultValue = 0m;
                Columns.Add(_columnCCCommAmt);
                _columnCCCommPercent = new DataColumn("CCCommPercent", typeof(decimal));
                _columnCCCommPercent.DefaultValue = 0m;
                Columns.Add(_columnCCCommPercent);
                _columnCCHolderName = new DataColumn("CCHolderName", typeof(string));
                Columns.Add(_columnCCHolderName);
                _columnCCNo = new DataColumn("CCNo", typeof(string));
                Columns.Add(_columnCCNo);
                _columnCCType = new DataColumn("CCType", typeof(string));
                Columns.Add(_columnCCType);
                _columnCCValidUpto = new DataColumn("CCValidUpto", typeof(string));
                Columns.Add(_columnCCValidUpto);
                _columnCNIBillNo = new DataColumn("CNIBillNo", typeof(string));
                Columns.Add(_columnCNIBillNo);
                _columnCNIStoreId = new DataColumn("CNIStoreId", typeof(int));
                Columns.Add(_columnCNIStoreId);
                _columnCreditNoteCustomerId = new DataColumn("CreditNoteCustomerId", typeof(string));
                Columns.Add(_columnCreditNoteCustomerId);
                _columnCreditNoteNumber = new DataColumn("CreditNoteNumber", typeof(string));
                Columns.Add(_columnCreditNoteNumber);
                _columnCurrencyId = new DataColumn("CurrencyId", typeof(string));
                Columns.Add(_columnCurrencyId);
                _columnCurrencyName = new DataColumn("CurrencyName", typeof(string));
                Columns.Add(_columnCurrencyName);
                _columnCurrencySymbol = new DataColumn("CurrencySymbol", typeof(string));
                Columns.Add(_columnCurrencySymbol);
                _columnDebitNoteCustomerId = new DataColumn("DebitNoteCustomerId", typeof(string));
                Columns.Add(_columnDebitNoteCustomerId);
                _columnDebitNoteNumber = new DataColumn("DebitNoteNumber", typeof(string));
                Columns.Add(_columnDebitNoteNumber);
                _columnDetail = new DataColumn("Detail", typeof(string));
                Columns.Add(_columnDetail);
                _columnDisplayOrder = new DataColumn("DisplayOrder", typeof(int));
                _columnDisplayOrder.DefaultValue = 0;
                Columns.Add(_columnDisplayOrder);
                _columnForexAmt = new DataColumn("ForexAmt", typeof(decimal));
                _columnForexAmt.DefaultValue = 0m;
                Columns.Add(_columnForexAmt);
                _columnForexBalance = new DataColumn("ForexBalance", typeof(decimal));
                _columnForexBalance.DefaultValue = 0m;
                Columns.Add(_columnForexBalance);
                _columnForexRate = new DataColumn("ForexRate", typeof(decimal));
                _columnForexRate.DefaultValue = 0m;
                Columns.Add(_columnForexRate);
                _columnForexTender = new DataColumn("ForexTender", typeof(decimal));
                _columnForexTender.DefaultValue = 0m;
                Columns.Add(_columnForexTender);
                _columnGlobalPOSBillCNId = new DataColumn("GlobalPOSBillCNId", typeof(string));
                Columns.Add(_columnGlobalPOSBillCNId);
                _columnIsBaseCurrency = new DataColumn("IsBaseCurrency", typeof(int));
                _columnIsBaseCurrency.DefaultValue = 0;
                Columns.Add(_columnIsBaseCurrency);
                _columnIsDenoApplicable = new DataColumn("IsDenoApplicable", typeof(int));
                _columnIsDenoApplicable.DefaultValue = 0;
                Columns.Add(_columnIsDenoApplicable);
                _columnLPRedemptionTokenId = new DataColumn("LPRedemptionTokenId", typeof(int));
                Columns.Add(_columnLPRedemptionTokenId);
                _columnOrderNo = new DataColumn("OrderNo", typeof(string));
                Columns.Add(_columnOrderNo);
                _columnPOSBillCNId = new DataColumn("POSBillCNId", typeof(int));
                Columns.Add(_columnPOSBillCNId);
                _columnPOSBillDNId = new DataColumn("POSBillDNId", typeof(int));
                Columns.Add(_columnPOSBillDNId);
                _columnPOSOrderId = new DataColumn("POSOrderId", typeof(int));
                Columns.Add(_columnPOSOrderId);
                _columnTpBillRefNumber = new DataColumn("TpBillRefNumber", typeof(string));
                Columns.Add(_columnTpBillRefNumber);
                _columnMOPDesc = new DataColumn("MOPDesc", typeof(string));
                Columns.Add(_columnMOPDesc);
                _columnMOPId = new DataColumn("MOPId", typeof(string));
                Columns.Add(_columnMOPId);
                _columnMOPName = new DataColumn("MOPName", typeof(string));
                Columns.Add(_columnMOPName);
                _columnMOPShortCode = new DataColumn("MOPShortCode", typeof(string));
                Columns.Add(_columnMOPShortCode);
                _columnMOPStlmDesc = new DataColumn("MOPStlmDesc", typeof(string));
                Columns.Add(_columnMOPStlmDesc);
                _columnMOPType = new DataColumn("MOPType", typeof(string));
                Columns.Add(_columnMOPType);
                _columnPOSBillCNDataVersion = new DataColumn("POSBillCNDataVersion", typeof(long));
                Columns.Add(_columnPOSBillCNDataVersion);
                _columnPOSBillDNDataVersion = new DataColumn("POSBillDNDataVersion", typeof(long));
                Columns.Add(_columnPOSBillDNDataVersion);
                _columnPOSBillId = new DataColumn("POSBillId", typeof(int));
                Columns.Add(_columnPOSBillId);
                _columnPOSBillMOPId = new DataColumn("POSBillMOPId", typeof(int));
                Columns.Add(_columnPOSBillMOPId);
                _columnPOSSessionId = new DataColumn("POSSessionId", typeof(int));
                Columns.Add(_columnPOSSessionId);
                _columnPendingCNAmount = new DataColumn("PendingCNAmount", typeof(decimal));
                Columns.Add(_columnPendingCNAmount);
                _columnPluginAssemblyName = new DataColumn("PluginAssemblyName", typeof(string));
                Columns.Add(_columnPluginAssemblyName);
                _columnPluginClassName = new DataColumn("PluginClassName", typeof(string));
                Columns.Add(_columnPluginClassName);
                _columnPluginMethodName = new DataColumn("PluginMethodName", typeof(string));
                Columns.Add(_columnPluginMethodName);
                _columnRecordType = new DataColumn("RecordType", typeof(string));
                Columns.Add(_columnRecordType);
                _columnRestrictBenefit = new DataColumn("RestrictBenefit", typeof(int));
                _columnRestrictBenefit.DefaultValue = 0;
                Columns.Add(_columnRestrictBenefit);
                _columnLPRedemptionTokenMemberCardNo = new DataColumn("LPRedemptionTokenMemberCardNo", typeof(string));
                Columns.Add(_columnLPRedemptionTokenMemberCardNo);
                _columnLPRedemptionTokenNo = new DataColumn("LPRedemptionTokenNo", typeof(string));
                Columns.Add(_columnLPRedemptionTokenNo);
                _columnPOSStlmId = new DataColumn("POSStlmId", typeof(int));
                Columns.Add(_columnPOSStlmId);
                _columnRefPOSBillId = new DataColumn("RefPOSBillId", typeof(int));
                Columns.Add(_columnRefPOSBillId);
                _columnRefPOSBillMOPId = new DataColumn("RefPOSBillMOPId", typeof(int));
                Columns.Add(_columnRefPOSBillMOPId);
                _columnTPEDC = new DataColumn("TPEDC", typeof(int));
                Columns.Add(_columnTPEDC);
                _columnTpEDCBankName = new DataColumn("TpEDCBankName", typeof(string));
                Columns.Add(_columnTpEDCBankName);
                _columnTpEDCCardType = new DataColumn("TpEDCCardType", typeof(string));
                Columns.Add(_columnTpEDCCardType);
                _columnTpEDCResponse = new DataColumn("TpEDCResponse", typeof(string));
                Columns.Add(_columnTpEDCResponse);
                _columnTender = new DataColumn("Tender", typeof(decimal));
                _columnTender.DefaultValue = 0m;
                Columns.Add(_columnTender);
                _columnPOSBillRedemptionTokenDataVersion = new DataColumn("POSBillRedemptionTokenDataVersion", typeof(long));
                Columns.Add(_columnPOSBillRedemptionTokenDataVersion);
            }

            protected POSBillMOPsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                _columnAdjBaseAmt = Columns["AdjBaseAmt"];
                _columnAllowGlobalIssueReceive = Columns["AllowGlobalIssueReceive"];
                _columnAllowMultiLine = Columns["AllowMultiLine"];
                _columnAllowNegativeTender = Columns["AllowNegativeTender"];
                _columnBaseAmt = Columns["BaseAmt"];
                _columnBaseBalance = Columns["BaseBalance"];
                _columnBaseTender = Columns["BaseTender"];
                _columnBlockPromotionMode = Columns["BlockPromotionMode"];
                _columnCCCommAmt = Columns["CCCommAmt"];
                _columnCCCommPercent = Columns["CCCommPercent"];
                _columnCCHolderName = Columns["CCHolderName"];
                _columnCCNo = Columns["CCNo"];
                _columnCCType = Columns["CCType"];
                _columnCCValidUpto = Columns["CCValidUpto"];
                _columnCNIBillNo = Columns["CNIBillNo"];
                _columnCNIStoreId = Columns["CNIStoreId"];
                _columnCreditNoteCustomerId = Columns["CreditNoteCustomerId"];
                _columnCreditNoteNumber = Columns["CreditNoteNumber"];
                _columnCurrencyId = Columns["CurrencyId"];
                _columnCurrencyName = Columns["CurrencyName"];
                _columnCurrencySymbol = Columns["CurrencySymbol"];
                _columnDebitNoteCustomerId = Columns["DebitNoteCustomerId"];
                _columnDebitNoteNumber = Columns["DebitNoteNumber"];
                _columnDetail = Columns["Detail"];
                _columnDisplayOrder = Columns["DisplayOrder"];
                _columnForexAmt = Columns["ForexAmt"];
                _columnForexBalance = Columns["ForexBalance"];
                _columnForexRate = Columns["ForexRate"];
                _columnForexTender = Columns["ForexTender"];
                _columnGlobalPOSBillCNId = Columns["GlobalPOSBillCNId"];
                _columnIsBaseCurrency = Columns["IsBaseCurrency"];
                _columnIsDenoApplicable = Columns["IsDenoApplicable"];
                _columnLPRedemptionTokenId = Columns["LPRedemptionTokenId"];
                _columnOrderNo = Columns["OrderNo"];
                _columnPOSBillCNId = Columns["POSBillCNId"];
                _columnPOSBillDNId = Columns["POSBillDNId"];
                _columnPOSOrderId = Columns["POSOrderId"];
                _columnTpBillRefNumber = Columns["TpBillRefNumber"];
                _columnMOPDesc = Columns["MOPDesc"];
                _columnMOPId = Columns["MOPId"];
                _columnMOPName = Columns["MOPName"];
                _columnMOPShortCode = Columns["MOPShortCode"];
                _columnMOPStlmDesc = Columns["MOPStlmDesc"];
                _columnMOPType = Columns["MOPType"];
                _columnPOSBillCNDataVersion = Columns["POSBillCNDataVersion"];
                _columnPOSBillDNDataVersion = Columns["POSBillDNDataVersion"];
                _columnPOSBillId = Columns["POSBillId"];
                _columnPOSBillMOPId = Columns["POSBillMOPId"];
                _columnPOSSessionId = Columns["POSSessionId"];
                _columnPendingCNAmount = Columns["PendingCNAmount"];
                _columnPluginAssemblyName = Columns["PluginAssemblyName"];
                _columnPluginClassName = Columns["PluginClassName"];
                _columnPluginMethodName = Columns["PluginMethodName"];
                _columnRecordType = Columns["RecordType"];
                _columnRestrictBenefit = Columns["RestrictBenefit"];
                _columnLPRedemptionTokenMemberCardNo = Columns["LPRedemptionTokenMemberCardNo"];
                _columnLPRedemptionTokenNo = Columns["LPRedemptionTokenNo"];
                _columnPOSStlmId = Columns["POSStlmId"];
                _columnRefPOSBillId = Columns["RefPOSBillId"];
                _columnRefPOSBillMOPId = Columns["RefPOSBillMOPId"];
                _columnTPEDC = Columns["TPEDC"];
                _columnTpEDCBankName = Columns["TpEDCBankName"];
                _columnTpEDCCardType = Columns["TpEDCCardType"];
                _columnTpEDCResponse = Columns["TpEDCResponse"];
                _columnTender = Columns["Tender"];
                _columnPOSBillRedemptionTokenDataVersion = Columns["POSBillRedemptionTokenDataVersion"];
            }

            public DataColumn AdjBaseAmtColumn { get { return _columnAdjBaseAmt; } }
            public DataColumn AllowGlobalIssueReceiveColumn { get { return _columnAllowGlobalIssueReceive; } }
            public DataColumn AllowMultiLineColumn { get { return _columnAllowMultiLine; } }
            public DataColumn AllowNegativeTenderColumn { get { return _columnAllowNegativeTender; } }
            public DataColumn BaseAmtColumn { get { return _columnBaseAmt; } }
            public DataColumn BaseBalanceColumn { get { return _columnBaseBalance; } }
            public DataColumn BaseTenderColumn { get { return _columnBaseTender; } }
            public DataColumn BlockPromotionModeColumn { get { return _columnBlockPromotionMode; } }
            public DataColumn CCCommAmtColumn { get { return _columnCCCommAmt; } }
            public DataColumn CCCommPercentColumn { get { return _columnCCCommPercent; } }
            public DataColumn CCHolderNameColumn { get { return _columnCCHolderName; } }
            public DataColumn CCNoColumn { get { return _columnCCNo; } }
            public DataColumn CCTypeColumn { get { return _columnCCType; } }
            public DataColumn CCValidUptoColumn { get { return _columnCCValidUpto; } }
            public DataColumn CNIBillNoColumn { get { return _columnCNIBillNo; } }
            public DataColumn CNIStoreIdColumn { get { return _columnCNIStoreId; } }
            public DataColumn CreditNoteCustomerIdColumn { get { return _columnCreditNoteCustomerId; } }
            public DataColumn CreditNoteNumberColumn { get { return _columnCreditNoteNumber; } }
            public DataColumn CurrencyIdColumn { get { return _columnCurrencyId; } }
            public DataColumn CurrencyNameColumn { get { return _columnCurrencyName; } }
            public DataColumn CurrencySymbolColumn { get { return _columnCurrencySymbol; } }
            public DataColumn DebitNoteCustomerIdColumn { get { return _columnDebitNoteCustomerId; } }
            public DataColumn DebitNoteNumberColumn { get { return _columnDebitNoteNumber; } }
            public DataColumn DetailColumn { get { return _columnDetail; } }
            public DataColumn DisplayOrderColumn { get { return _columnDisplayOrder; } }
            public DataColumn ForexAmtColumn { get { return _columnForexAmt; } }
            public DataColumn ForexBalanceColumn { get { return _columnForexBalance; } }
            public DataColumn ForexRateColumn { get { return _columnForexRate; } }
            public DataColumn ForexTenderColumn { get { return _columnForexTender; } }
            public DataColumn GlobalPOSBillCNIdColumn { get { return _columnGlobalPOSBillCNId; } }
            public DataColumn IsBaseCurrencyColumn { get { return _columnIsBaseCurrency; } }
            public DataColumn IsDenoApplicableColumn { get { return _columnIsDenoApplicable; } }
            public DataColumn LPRedemptionTokenIdColumn { get { return _columnLPRedemptionTokenId; } }
            public DataColumn OrderNoColumn { get { return _columnOrderNo; } }
            public DataColumn POSBillCNIdColumn { get { return _columnPOSBillCNId; } }
            public DataColumn POSBillDNIdColumn { get { return _columnPOSBillDNId; } }
            public DataColumn POSOrderIdColumn { get { return _columnPOSOrderId; } }
            public DataColumn TpBillRefNumberColumn { get { return _columnTpBillRefNumber; } }
            public DataColumn MOPDescColumn { get { return _columnMOPDesc; } }
            public DataColumn MOPIdColumn { get { return _columnMOPId; } }
            public DataColumn MOPNameColumn { get { return _columnMOPName; } }
            public DataColumn MOPShortCodeColumn { get { return _columnMOPShortCode; } }
            public DataColumn MOPStlmDescColumn { get { return _columnMOPStlmDesc; } }
            public DataColumn MOPTypeColumn { get { return _columnMOPType; } }
            public DataColumn POSBillCNDataVersionColumn { get { return _columnPOSBillCNDataVersion; } }
            public DataColumn POSBillDNDataVersionColumn { get { return _columnPOSBillDNDataVersion; } }
            public DataColumn POSBillIdColumn { get { return _columnPOSBillId; } }
            public DataColumn POSBillMOPIdColumn { get { return _columnPOSBillMOPId; } }
            public DataColumn POSSessionIdColumn { get { return _columnPOSSessionId; } }
            public DataColumn PendingCNAmountColumn { get { return _columnPendingCNAmount; } }
            public DataColumn PluginAssemblyNameColumn { get { return _columnPluginAssemblyName; } }
            public DataColumn PluginClassNameColumn { get { return _columnPluginClassName; } }
            public DataColumn PluginMethodNameColumn { get { return _columnPluginMethodName; } }
            public DataColumn RecordTypeColumn { get { return _columnRecordType; } }
            public DataColumn RestrictBenefitColumn { get { return _columnRestrictBenefit; } }
            public DataColumn LPRedemptionTokenMemberCardNoColumn { get { return _columnLPRedemptionTokenMemberCardNo; } }
            public DataColumn LPRedemptionTokenNoColumn { get { return _columnLPRedemptionTokenNo; } }
            public DataColumn POSStlmIdColumn { get { return _columnPOSStlmId; } }
            public DataColumn RefPOSBillIdColumn { get { return _columnRefPOSBillId; } }
            public DataColumn RefPOSBillMOPIdColumn { get { return _columnRefPOSBillMOPId; } }
            public DataColumn TPEDCColumn { get { return _columnTPEDC; } }
            public DataColumn TpEDCBankNameColumn { get { return _columnTpEDCBankName; } }
            public DataColumn TpEDCCardTypeColumn { get { return _columnTpEDCCardType; } }
            public DataColumn TpEDCResponseColumn { get { return _columnTpEDCResponse; } }
            public DataColumn TenderColumn { get { return _columnTender; } }
            public DataColumn POSBillRedemptionTokenDataVersionColumn { get { return _columnPOSBillRedemptionTokenDataVersion; } }

            public int Count { get { return Rows.Count; } }

            public POSBillMOP this[int index] { get { return (POSBillMOP)Rows[index]; } }

            public POSBillMOP NewPOSBillMOP() { return (POSBillMOP)NewRow(); }

            public void AddPOSBillMOP(POSBillMOP row) { Rows.Add(row); }

            public void RemovePOSBillMOP(POSBillMOP row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                POSBillMOPsDataTable clone = (POSBillMOPsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new POSBillMOPsDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new POSBillMOP(builder); }

            protected override Type GetRowType() { return typeof(POSBillMOP); }
        }

        /// <summary>A row of the POSBillMOPs table.</summary>
        public partial class POSBillMOP : DataRow
        {
            private readonly POSBillMOPsDataTable _table;

            internal POSBillMOP(DataRowBuilder builder)
                : base(builder)
            {
                _table = (POSBillMOPsDataTable)Table;
            }

            public decimal AdjBaseAmt
            {
                get { return IsNull(_table.AdjBaseAmtColumn) ? default(decimal) : (decimal)this[_table.AdjBaseAmtColumn]; }
                set { this[_table.AdjBaseAmtColumn] = value; }
            }

            public bool IsAdjBaseAmtNull() { return IsNull(_table.AdjBaseAmtColumn); }

            public void SetAdjBaseAmtNull() { this[_table.AdjBaseAmtColumn] = Convert.DBNull; }

            public int AllowGlobalIssueReceive
            {
                get { return IsNull(_table.AllowGlobalIssueReceiveColumn) ? default(int) : (int)this[_table.AllowGlobalIssueReceiveColumn]; }
                set { this[_table.AllowGlobalIssueReceiveColumn] = value; }
            }

            public bool IsAllowGlobalIssueReceiveNull() { return IsNull(_table.AllowGlobalIssueReceiveColumn); }

            public void SetAllowGlobalIssueReceiveNull() { this[_table.AllowGlobalIssueReceiveColumn] = Convert.DBNull; }

            public int AllowMultiLine
            {
                get { return IsNull(_table.AllowMultiLineColumn) ? default(int) : (int)this[_table.AllowMultiLineColumn]; }
                set { this[_table.AllowMultiLineColumn] = value; }
            }

            public bool IsAllowMultiLineNull() { return IsNull(_table.AllowMultiLineColumn); }

            public void SetAllowMultiLineNull() { this[_table.AllowMultiLineColumn] = Convert.DBNull; }

            public int AllowNegativeTender
            {
                get { return IsNull(_table.AllowNegativeTenderColumn) ? default(int) : (int)this[_table.AllowNegativeTenderColumn]; }
                set { this[_table.AllowNegativeTenderColumn] = value; }
            }

            public bool IsAllowNegativeTenderNull() { return IsNull(_table.AllowNegativeTenderColumn); }

            public void SetAllowNegativeTenderNull() { this[_table.AllowNegativeTenderColumn] = Convert.DBNull; }

            public decimal BaseAmt
            {
                get { return IsNull(_table.BaseAmtColumn) ? default(decimal) : (decimal)this[_table.BaseAmtColumn]; }
                set { this[_table.BaseAmtColumn] = value; }
            }

            public bool IsBaseAmtNull() { return IsNull(_table.BaseAmtColumn); }

            public void SetBaseAmtNull() { this[_table.BaseAmtColumn] = Convert.DBNull; }

            public decimal BaseBalance
            {
                get { return IsNull(_table.BaseBalanceColumn) ? default(decimal) : (decimal)this[_table.BaseBalanceColumn]; }
                set { this[_table.BaseBalanceColumn] = value; }
            }

            public bool IsBaseBalanceNull() { return IsNull(_table.BaseBalanceColumn); }

            public void SetBaseBalanceNull() { this[_table.BaseBalanceColumn] = Convert.DBNull; }

            public decimal BaseTender
            {
                get { return IsNull(_table.BaseTenderColumn) ? default(decimal) : (decimal)this[_table.BaseTenderColumn]; }
                set { this[_table.BaseTenderColumn] = value; }
            }

            public bool IsBaseTenderNull() { return IsNull(_table.BaseTenderColumn); }

            public void SetBaseTenderNull() { this[_table.BaseTenderColumn] = Convert.DBNull; }

            public string BlockPromotionMode
            {
                get { return IsNull(_table.BlockPromotionModeColumn) ? string.Empty : (string)this[_table.BlockPromotionModeColumn]; }
                set { this[_table.BlockPromotionModeColumn] = value; }
            }

            public bool IsBlockPromotionModeNull() { return IsNull(_table.BlockPromotionModeColumn); }

            public void SetBlockPromotionModeNull() { this[_table.BlockPromotionModeColumn] = Convert.DBNull; }

            public decimal CCCommAmt
            {
                get { return IsNull(_table.CCCommAmtColumn) ? default(decimal) : (decimal)this[_table.CCCommAmtColumn]; }
                set { this[_table.CCCommAmtColumn] = value; }
            }

            public bool IsCCCommAmtNull() { return IsNull(_table.CCCommAmtColumn); }

            public void SetCCCommAmtNull() { this[_table.CCCommAmtColumn] = Convert.DBNull; }

            public decimal CCCommPercent
            {
                get { return IsNull(_table.CCCommPercentColumn) ? default(decimal) : (decimal)this[_table.CCCommPercentColumn]; }
                set { this[_table.CCCommPercentColumn] = value; }
            }

            public bool IsCCCommPercentNull() { return IsNull(_table.CCCommPercentColumn); }

            public void SetCCCommPercentNull() { this[_table.CCCommPercentColumn] = Convert.DBNull; }

            public string CCHolderName
            {
                get { return IsNull(_table.CCHolderNameColumn) ? string.Empty : (string)this[_table.CCHolderNameColumn]; }
                set { this[_table.CCHolderNameColumn] = value; }
            }

            public bool IsCCHolderNameNull() { return IsNull(_table.CCHolderNameColumn); }

            public void SetCCHolderNameNull() { this[_table.CCHolderNameColumn] = Convert.DBNull; }

            public string CCNo
            {
                get { return IsNull(_table.CCNoColumn) ? string.Empty : (string)this[_table.CCNoColumn]; }
                set { this[_table.CCNoColumn] = value; }
            }

            public bool IsCCNoNull() { return IsNull(_table.CCNoColumn); }

            public void SetCCNoNull() { this[_table.CCNoColumn] = Convert.DBNull; }

            public string CCType
            {
                get { return IsNull(_table.CCTypeColumn) ? string.Empty : (string)this[_table.CCTypeColumn]; }
                set { this[_table.CCTypeColumn] = value; }
            }

            public bool IsCCTypeNull() { return IsNull(_table.CCTypeColumn); }

            public void SetCCTypeNull() { this[_table.CCTypeColumn] = Convert.DBNull; }

            public string CCValidUpto
            {
                get { return IsNull(_table.CCValidUptoColumn) ? string.Empty : (string)this[_table.CCValidUptoColumn]; }
                set { this[_table.CCValidUptoColumn] = value; }
            }

            public bool IsCCValidUptoNull() { return IsNull(_table.CCValidUptoColumn); }

            public void SetCCValidUptoNull() { this[_table.CCValidUptoColumn] = Convert.DBNull; }

            public string CNIBillNo
            {
                get { return IsNull(_table.CNIBillNoColumn) ? string.Empty : (string)this[_table.CNIBillNoColumn]; }
                set { this[_table.CNIBillNoColumn] = value; }
            }

            public bool IsCNIBillNoNull() { return IsNull(_table.CNIBillNoColumn); }

            public void SetCNIBillNoNull() { this[_table.CNIBillNoColumn] = Convert.DBNull; }

            public int CNIStoreId
            {
                get { return IsNull(_table.CNIStoreIdColumn) ? default(int) : (int)this[_table.CNIStoreIdColumn]; }
                set { this[_table.CNIStoreIdColumn] = value; }
            }

            public bool IsCNIStoreIdNull() { return IsNull(_table.CNIStoreIdColumn); }

            public void SetCNIStoreIdNull() { this[_table.CNIStoreIdColumn] = Convert.DBNull; }

            public string CreditNoteCustomerId
            {
                get { return IsNull(_table.CreditNoteCustomerIdColumn) ? string.Empty : (string)this[_table.CreditNoteCustomerIdColumn]; }
                set { this[_table.CreditNoteCustomerIdColumn] = value; }
            }

            public bool IsCreditNoteCustomerIdNull() { return IsNull(_table.CreditNoteCustomerIdColumn); }

            public void SetCreditNoteCustomerIdNull() { this[_table.CreditNoteCustomerIdColumn] = Convert.DBNull; }

            public string CreditNoteNumber
            {
                get { return IsNull(_table.CreditNoteNumberColumn) ? string.Empty : (string)this[_table.CreditNoteNumberColumn]; }
                set { this[_table.CreditNoteNumberColumn] = value; }
            }

            public bool IsCreditNoteNumberNull() { return IsNull(_table.CreditNoteNumberColumn); }

            public void SetCreditNoteNumberNull() { this[_table.CreditNoteNumberColumn] = Convert.DBNull; }

            public string CurrencyId
            {
                get { return IsNull(_table.CurrencyIdColumn) ? string.Empty : (string)this[_table.CurrencyIdColumn]; }
                set { this[_table.CurrencyIdColumn] = value; }
            }

            public bool IsCurrencyIdNull() { return IsNull(_table.CurrencyIdColumn); }

            public void SetCurrencyIdNull() { this[_table.CurrencyIdColumn] = Convert.DBNull; }

            public string CurrencyName
            {
                get { return IsNull(_table.CurrencyNameColumn) ? string.Empty : (string)this[_table.CurrencyNameColumn]; }
                set { this[_table.CurrencyNameColumn] = value; }
            }

            public bool IsCurrencyNameNull() { return IsNull(_table.CurrencyNameColumn); }

            public void SetCurrencyNameNull() { this[_table.CurrencyNameColumn] = Convert.DBNull; }

            public string CurrencySymbol
            {
                get { return IsNull(_table.CurrencySymbolColumn) ? string.Empty : (string)this[_table.CurrencySymbolColumn]; }
                set { this[_table.CurrencySymbolColumn] = value; }
            }

            public bool IsCurrencySymbolNull() { return IsNull(_table.CurrencySymbolColumn); }

            public void SetCurrencySymbolNull() { this[_table.CurrencySymbolColumn] = Convert.DBNull; }

            public string DebitNoteCustomerId
            {
                get { return IsNull(_table.DebitNoteCustomerIdColumn) ? string.Empty : (string)this[_table.DebitNoteCustomerIdColumn]; }
                set { this[_table.DebitNoteCustomerIdColumn] = value; }
            }

            public bool IsDebitNoteCustomerIdNull() { return IsNull(_table.DebitNoteCustomerIdColumn); }

            public void SetDebitNoteCustomerIdNull() { this[_table.DebitNoteCustomerIdColumn] = Convert.DBNull; }

            public string DebitNoteNumber
            {
                get { return IsNull(_table.DebitNoteNumberColumn) ? string.Empty : (string)this[_table.DebitNoteNumberColumn]; }
                set { this[_table.DebitNoteNumberColumn] = value; }
            }

            public bool IsDebitNoteNumberNull() { return IsNull(_table.DebitNoteNumberColumn); }

            public void SetDebitNoteNumberNull() { this[_table.DebitNoteNumberColumn] = Convert.DBNull; }

            public string Detail
            {
                get { return IsNull(_table.DetailColumn) ? string.Empty : (string)this[_table.DetailColumn]; }
                set { this[_table.DetailColumn] = value; }
            }

            public bool IsDetailNull() { return IsNull(_table.DetailColumn); }

            public void SetDetailNull() { this[_table.DetailColumn] = Convert.DBNull; }

            public int DisplayOrder
            {
                get { return IsNull(_table.DisplayOrderColumn) ? default(int) : (int)this[_table.DisplayOrderColumn]; }
                set { this[_table.DisplayOrderColumn] = value; }
            }

            public bool IsDisplayOrderNull() { return IsNull(_table.DisplayOrderColumn); }

            public void SetDisplayOrderNull() { this[_table.DisplayOrderColumn] = Convert.DBNull; }

            public decimal ForexAmt
            {
                get { return IsNull(_table.ForexAmtColumn) ? default(decimal) : (decimal)this[_table.ForexAmtColumn]; }
                set { this[_table.ForexAmtColumn] = value; }
            }

            public bool IsForexAmtNull() { return IsNull(_table.ForexAmtColumn); }

            public void SetForexAmtNull() { this[_table.ForexAmtColumn] = Convert.DBNull; }

            public decimal ForexBalance
            {
                get { return IsNull(_table.ForexBalanceColumn) ? default(decimal) : (decimal)this[_table.ForexBalanceColumn]; }
                set { this[_table.ForexBalanceColumn] = value; }
            }

            public bool IsForexBalanceNull() { return IsNull(_table.ForexBalanceColumn); }

            public void SetForexBalanceNull() { this[_table.ForexBalanceColumn] = Convert.DBNull; }

            public decimal ForexRate
            {
                get { return IsNull(_table.ForexRateColumn) ? default(decimal) : (decimal)this[_table.ForexRateColumn]; }
                set { this[_table.ForexRateColumn] = value; }
            }

            public bool IsForexRateNull() { return IsNull(_table.ForexRateColumn); }

            public void SetForexRateNull() { this[_table.ForexRateColumn] = Convert.DBNull; }

            public decimal ForexTender
            {
                get { return IsNull(_table.ForexTenderColumn) ? default(decimal) : (decimal)this[_table.ForexTenderColumn]; }
                set { this[_table.ForexTenderColumn] = value; }
            }

            public bool IsForexTenderNull() { return IsNull(_table.ForexTenderColumn); }

            public void SetForexTenderNull() { this[_table.ForexTenderColumn] = Convert.DBNull; }

            public string GlobalPOSBillCNId
            {
                get { return IsNull(_table.GlobalPOSBillCNIdColumn) ? string.Empty : (string)this[_table.GlobalPOSBillCNIdColumn]; }
                set { this[_table.GlobalPOSBillCNIdColumn] = value; }
            }

            public bool IsGlobalPOSBillCNIdNull() { return IsNull(_table.GlobalPOSBillCNIdColumn); }

            public void SetGlobalPOSBillCNIdNull() { this[_table.GlobalPOSBillCNIdColumn] = Convert.DBNull; }

            public int IsBaseCurrency
            {
                get { return IsNull(_table.IsBaseCurrencyColumn) ? default(int) : (int)this[_table.IsBaseCurrencyColumn]; }
                set { this[_table.IsBaseCurrencyColumn] = value; }
            }

            public bool IsIsBaseCurrencyNull() { return IsNull(_table.IsBaseCurrencyColumn); }

            public void SetIsBaseCurrencyNull() { this[_table.IsBaseCurrencyColumn] = Convert.DBNull; }

            public int IsDenoApplicable
            {
                get { return IsNull(_table.IsDenoApplicableColumn) ? default(int) : (int)this[_table.IsDenoApplicableColumn]; }
                set { this[_table.IsDenoApplicableColumn] = value; }
            }

            public bool IsIsDenoApplicableNull() { return IsNull(_table.IsDenoApplicableColumn); }

            public void SetIsDenoApplicableNull() { this[_table.IsDenoApplicableColumn] = Convert.DBNull; }

            public int LPRedemptionTokenId
            {
                get { return IsNull(_table.LPRedemptionTokenIdColumn) ? default(int) : (int)this[_table.LPRedemptionTokenIdColumn]; }
                set { this[_table.LPRedemptionTokenIdColumn] = value; }
            }

            public bool IsLPRedemptionTokenIdNull() { return IsNull(_table.LPRedemptionTokenIdColumn); }

            public void SetLPRedemptionTokenIdNull() { this[_table.LPRedemptionTokenIdColumn] = Convert.DBNull; }

            public string OrderNo
            {
                get { return IsNull(_table.OrderNoColumn) ? string.Empty : (string)this[_table.OrderNoColumn]; }
                set { this[_table.OrderNoColumn] = value; }
            }

            public bool IsOrderNoNull() { return IsNull(_table.OrderNoColumn); }

            public void SetOrderNoNull() { this[_table.OrderNoColumn] = Convert.DBNull; }

            public int POSBillCNId
            {
                get { return IsNull(_table.POSBillCNIdColumn) ? default(int) : (int)this[_table.POSBillCNIdColumn]; }
                set { this[_table.POSBillCNIdColumn] = value; }
            }

            public bool IsPOSBillCNIdNull() { return IsNull(_table.POSBillCNIdColumn); }

            public void SetPOSBillCNIdNull() { this[_table.POSBillCNIdColumn] = Convert.DBNull; }

            public int POSBillDNId
            {
                get { return IsNull(_table.POSBillDNIdColumn) ? default(int) : (int)this[_table.POSBillDNIdColumn]; }
                set { this[_table.POSBillDNIdColumn] = value; }
            }

            public bool IsPOSBillDNIdNull() { return IsNull(_table.POSBillDNIdColumn); }

            public void SetPOSBillDNIdNull() { this[_table.POSBillDNIdColumn] = Convert.DBNull; }

            public int POSOrderId
            {
                get { return IsNull(_table.POSOrderIdColumn) ? default(int) : (int)this[_table.POSOrderIdColumn]; }
                set { this[_table.POSOrderIdColumn] = value; }
            }

            public bool IsPOSOrderIdNull() { return IsNull(_table.POSOrderIdColumn); }

            public void SetPOSOrderIdNull() { this[_table.POSOrderIdColumn] = Convert.DBNull; }

            public string TpBillRefNumber
            {
                get { return IsNull(_table.TpBillRefNumberColumn) ? string.Empty : (string)this[_table.TpBillRefNumberColumn]; }
                set { this[_table.TpBillRefNumberColumn] = value; }
            }

            public bool IsTpBillRefNumberNull() { return IsNull(_table.TpBillRefNumberColumn); }

            public void SetTpBillRefNumberNull() { this[_table.TpBillRefNumberColumn] = Convert.DBNull; }

            public string MOPDesc
            {
                get { return IsNull(_table.MOPDescColumn) ? string.Empty : (string)this[_table.MOPDescColumn]; }
                set { this[_table.MOPDescColumn] = value; }
            }

            public bool IsMOPDescNull() { return IsNull(_table.MOPDescColumn); }

            public void SetMOPDescNull() { this[_table.MOPDescColumn] = Convert.DBNull; }

            public string MOPId
            {
                get { return IsNull(_table.MOPIdColumn) ? string.Empty : (string)this[_table.MOPIdColumn]; }
                set { this[_table.MOPIdColumn] = value; }
            }

            public bool IsMOPIdNull() { return IsNull(_table.MOPIdColumn); }

            public void SetMOPIdNull() { this[_table.MOPIdColumn] = Convert.DBNull; }

            public string MOPName
            {
                get { return IsNull(_table.MOPNameColumn) ? string.Empty : (string)this[_table.MOPNameColumn]; }
                set { this[_table.MOPNameColumn] = value; }
            }

            public bool IsMOPNameNull() { return IsNull(_table.MOPNameColumn); }

            public void SetMOPNameNull() { this[_table.MOPNameColumn] = Convert.DBNull; }

            public string MOPShortCode
            {
                get { return IsNull(_table.MOPShortCodeColumn) ? string.Empty : (string)this[_table.MOPShortCodeColumn]; }
                set { this[_table.MOPShortCodeColumn] = value; }
            }

            public bool IsMOPShortCodeNull() { return IsNull(_table.MOPShortCodeColumn); }

            public void SetMOPShortCodeNull() { this[_table.MOPShortCodeColumn] = Convert.DBNull; }

            public string MOPStlmDesc
            {
                get { return IsNull(_table.MOPStlmDescColumn) ? string.Empty : (string)this[_table.MOPStlmDescColumn]; }
                set { this[_table.MOPStlmDescColumn] = value; }
            }

            public bool IsMOPStlmDescNull() { return IsNull(_table.MOPStlmDescColumn); }

            public void SetMOPStlmDescNull() { this[_table.MOPStlmDescColumn] = Convert.DBNull; }

            public string MOPType
            {
                get { return IsNull(_table.MOPTypeColumn) ? string.Empty : (string)this[_table.MOPTypeColumn]; }
                set { this[_table.MOPTypeColumn] = value; }
            }

            public bool IsMOPTypeNull() { return IsNull(_table.MOPTypeColumn); }

            public void SetMOPTypeNull() { this[_table.MOPTypeColumn] = Convert.DBNull; }

            public long POSBillCNDataVersion
            {
                get { return IsNull(_table.POSBillCNDataVersionColumn) ? default(long) : (long)this[_table.POSBillCNDataVersionColumn]; }
                set { this[_table.POSBillCNDataVersionColumn] = value; }
            }

            public bool IsPOSBillCNDataVersionNull() { return IsNull(_table.POSBillCNDataVersionColumn); }

            public void SetPOSBillCNDataVersionNull() { this[_table.POSBillCNDataVersionColumn] = Convert.DBNull; }

            public long POSBillDNDataVersion
            {
                get { return IsNull(_table.POSBillDNDataVersionColumn) ? default(long) : (long)this[_table.POSBillDNDataVersionColumn]; }
                set { this[_table.POSBillDNDataVersionColumn] = value; }
            }

            public bool IsPOSBillDNDataVersionNull() { return IsNull(_table.POSBillDNDataVersionColumn); }

            public void SetPOSBillDNDataVersionNull() { this[_table.POSBillDNDataVersionColumn] = Convert.DBNull; }

            public int POSBillId
            {
                get { return IsNull(_table.POSBillIdColumn) ? default(int) : (int)this[_table.POSBillIdColumn]; }
                set { this[_table.POSBillIdColumn] = value; }
            }

            public bool IsPOSBillIdNull() { return IsNull(_table.POSBillIdColumn); }

            public void SetPOSBillIdNull() { this[_table.POSBillIdColumn] = Convert.DBNull; }

            public int POSBillMOPId
            {
                get { return IsNull(_table.POSBillMOPIdColumn) ? default(int) : (int)this[_table.POSBillMOPIdColumn]; }
                set { this[_table.POSBillMOPIdColumn] = value; }
            }

            public bool IsPOSBillMOPIdNull() { return IsNull(_table.POSBillMOPIdColumn); }

            public void SetPOSBillMOPIdNull() { this[_table.POSBillMOPIdColumn] = Convert.DBNull; }

            public int POSSessionId
            {
                get { return IsNull(_table.POSSessionIdColumn) ? default(int) : (int)this[_table.POSSessionIdColumn]; }
                set { this[_table.POSSessionIdColumn] = value; }
            }

            public bool IsPOSSessionIdNull() { return IsNull(_table.POSSessionIdColumn); }

            public void SetPOSSessionIdNull() { this[_table.POSSessionIdColumn] = Convert.DBNull; }

            public decimal PendingCNAmount
            {
                get { return IsNull(_table.PendingCNAmountColumn) ? default(decimal) : (decimal)this[_table.PendingCNAmountColumn]; }
                set { this[_table.PendingCNAmountColumn] = value; }
            }

            public bool IsPendingCNAmountNull() { return IsNull(_table.PendingCNAmountColumn); }

            public void SetPendingCNAmountNull() { this[_table.PendingCNAmountColumn] = Convert.DBNull; }

            public string PluginAssemblyName
            {
                get { return IsNull(_table.PluginAssemblyNameColumn) ? string.Empty : (string)this[_table.PluginAssemblyNameColumn]; }
                set { this[_table.PluginAssemblyNameColumn] = value; }
            }

            public bool IsPluginAssemblyNameNull() { return IsNull(_table.PluginAssemblyNameColumn); }

            public void SetPluginAssemblyNameNull() { this[_table.PluginAssemblyNameColumn] = Convert.DBNull; }

            public string PluginClassName
            {
                get { return IsNull(_table.PluginClassNameColumn) ? string.Empty : (string)this[_table.PluginClassNameColumn]; }
                set { this[_table.PluginClassNameColumn] = value; }
            }

            public bool IsPluginClassNameNull() { return IsNull(_table.PluginClassNameColumn); }

            public void SetPluginClassNameNull() { this[_table.PluginClassNameColumn] = Convert.DBNull; }

            public string PluginMethodName
            {
                get { return IsNull(_table.PluginMethodNameColumn) ? string.Empty : (string)this[_table.PluginMethodNameColumn]; }
                set { this[_table.PluginMethodNameColumn] = value; }
            }

            public bool IsPluginMethodNameNull() { return IsNull(_table.PluginMethodNameColumn); }

            public void SetPluginMethodNameNull() { this[_table.PluginMethodNameColumn] = Convert.DBNull; }

            public string RecordType
            {
                get { return IsNull(_table.RecordTypeColumn) ? string.Empty : (string)this[_table.RecordTypeColumn]; }
                set { this[_table.RecordTypeColumn] = value; }
            }

            public bool IsRecordTypeNull() { return IsNull(_table.RecordTypeColumn); }

            public void SetRecordTypeNull() { this[_table.RecordTypeColumn] = Convert.DBNull; }

            public int RestrictBenefit
            {
                get { return IsNull(_table.RestrictBenefitColumn) ? default(int) : (int)this[_table.RestrictBenefitColumn]; }
                set { this[_table.RestrictBenefitColumn] = value; }
            }

            public bool IsRestrictBenefitNull() { return IsNull(_table.RestrictBenefitColumn); }

            public void SetRestrictBenefitNull() { this[_table.RestrictBenefitColumn] = Convert.DBNull; }

            public string LPRedemptionTokenMemberCardNo
            {
                get { return IsNull(_table.LPRedemptionTokenMemberCardNoColumn) ? string.Empty : (string)this[_table.LPRedemptionTokenMemberCardNoColumn]; }
                set { this[_table.LPRedemptionTokenMemberCardNoColumn] = value; }
            }

            public bool IsLPRedemptionTokenMemberCardNoNull() { return IsNull(_table.LPRedemptionTokenMemberCardNoColumn); }

            public void SetLPRedemptionTokenMemberCardNoNull() { this[_table.LPRedemptionTokenMemberCardNoColumn] = Convert.DBNull; }

            public string LPRedemptionTokenNo
            {
                get { return IsNull(_table.LPRedemptionTokenNoColumn) ? string.Empty : (string)this[_table.LPRedemptionTokenNoColumn]; }
                set { this[_table.LPRedemptionTokenNoColumn] = value; }
            }

            public bool IsLPRedemptionTokenNoNull() { return IsNull(_table.LPRedemptionTokenNoColumn); }

            public void SetLPRedemptionTokenNoNull() { this[_table.LPRedemptionTokenNoColumn] = Convert.DBNull; }

            public int POSStlmId
            {
                get { return IsNull(_table.POSStlmIdColumn) ? default(int) : (int)this[_table.POSStlmIdColumn]; }
                set { this[_table.POSStlmIdColumn] = value; }
            }

            public bool IsPOSStlmIdNull() { return IsNull(_table.POSStlmIdColumn); }

            public void SetPOSStlmIdNull() { this[_table.POSStlmIdColumn] = Convert.DBNull; }

            public int RefPOSBillId
            {
                get { return IsNull(_table.RefPOSBillIdColumn) ? default(int) : (int)this[_table.RefPOSBillIdColumn]; }
                set { this[_table.RefPOSBillIdColumn] = value; }
            }

            public bool IsRefPOSBillIdNull() { return IsNull(_table.RefPOSBillIdColumn); }

            public void SetRefPOSBillIdNull() { this[_table.RefPOSBillIdColumn] = Convert.DBNull; }

            public int RefPOSBillMOPId
            {
                get { return IsNull(_table.RefPOSBillMOPIdColumn) ? default(int) : (int)this[_table.RefPOSBillMOPIdColumn]; }
                set { this[_table.RefPOSBillMOPIdColumn] = value; }
            }

            public bool IsRefPOSBillMOPIdNull() { return IsNull(_table.RefPOSBillMOPIdColumn); }

            public void SetRefPOSBillMOPIdNull() { this[_table.RefPOSBillMOPIdColumn] = Convert.DBNull; }

            public int TPEDC
            {
                get { return IsNull(_table.TPEDCColumn) ? default(int) : (int)this[_table.TPEDCColumn]; }
                set { this[_table.TPEDCColumn] = value; }
            }

            public bool IsTPEDCNull() { return IsNull(_table.TPEDCColumn); }

            public void SetTPEDCNull() { this[_table.TPEDCColumn] = Convert.DBNull; }

            public string TpEDCBankName
            {
                get { return IsNull(_table.TpEDCBankNameColumn) ? string.Empty : (string)this[_table.TpEDCBankNameColumn]; }
                set { this[_table.TpEDCBankNameColumn] = value; }
            }

            public bool IsTpEDCBankNameNull() { return IsNull(_table.TpEDCBankNameColumn); }

            public void SetTpEDCBankNameNull() { this[_table.TpEDCBankNameColumn] = Convert.DBNull; }

            public string TpEDCCardType
            {
                get { return IsNull(_table.TpEDCCardTypeColumn) ? string.Empty : (string)this[_table.TpEDCCardTypeColumn]; }
                set { this[_table.TpEDCCardTypeColumn] = value; }
            }

            public bool IsTpEDCCardTypeNull() { return IsNull(_table.TpEDCCardTypeColumn); }

            public void SetTpEDCCardTypeNull() { this[_table.TpEDCCardTypeColumn] = Convert.DBNull; }

            public string TpEDCResponse
            {
                get { return IsNull(_table.TpEDCResponseColumn) ? string.Empty : (string)this[_table.TpEDCResponseColumn]; }
                set { this[_table.TpEDCResponseColumn] = value; }
            }

            public bool IsTpEDCResponseNull() { return IsNull(_table.TpEDCResponseColumn); }

            public void SetTpEDCResponseNull() { this[_table.TpEDCResponseColumn] = Convert.DBNull; }

            public decimal Tender
            {
                get { return IsNull(_table.TenderColumn) ? default(decimal) : (decimal)this[_table.TenderColumn]; }
                set { this[_table.TenderColumn] = value; }
            }

            public bool IsTenderNull() { return IsNull(_table.TenderColumn); }

            public void SetTenderNull() { this[_table.TenderColumn] = Convert.DBNull; }

            public long POSBillRedemptionTokenDataVersion
            {
                get { return IsNull(_table.POSBillRedemptionTokenDataVersionColumn) ? default(long) : (long)this[_table.POSBillRedemptionTokenDataVersionColumn]; }
                set { this[_table.POSBillRedemptionTokenDataVersionColumn] = value; }
            }

            public bool IsPOSBillRedemptionTokenDataVersionNull() { return IsNull(_table.POSBillRedemptionTokenDataVersionColumn); }

            public void SetPOSBillRedemptionTokenDataVersionNull() { this[_table.POSBillRedemptionTokenDataVersionColumn] = Convert.DBNull; }
        }

        /// <summary>The POSBillMOPDeno table.</summary>
        [Serializable]
        public partial class POSBillMOPDenoDataTable : TypedTableBase<POSBillMOPDenoRow>
        {
            private DataColumn _columnDenominationAmount;
            private DataColumn _columnDenominationNo;
            private DataColumn _columnDescription;
            private DataColumn _columnNoOfUnits;
            private DataColumn _columnPerUnitValue;
            private DataColumn _columnPOSBillMOPDenoId;
            private DataColumn _columnPOSBillMOPId;
            private DataColumn _columnSerialNo;

            public POSBillMOPDenoDataTable()
            {
                TableName = "POSBillMOPDeno";
                _columnDenominationAmount = new DataColumn("DenominationAmount", typeof(decimal));
                Columns.Add(_columnDenominationAmount);
                _columnDenominationNo = new DataColumn("DenominationNo", typeof(string));
                Columns.Add(_columnDenominationNo);
                _columnDescription = new DataColumn("Description", typeof(string));
                Columns.Add(_columnDescription);
                _columnNoOfUnits = new DataColumn("NoOfUnits", typeof(decimal));
                Columns.Add(_columnNoOfUnits);
                _columnPerUnitValue = new DataColumn("PerUnitValue", typeof(decimal));
                Columns.Add(_columnPerUnitValue);
                _columnPOSBillMOPDenoId = new DataColumn("POSBillMOPDenoId", typeof(int));
                Columns.Add(_columnPOSBillMOPDenoId);
                _columnPOSBillMOPId = new DataColumn("POSBillMOPId", typeof(int));
                Columns.Add(_columnPOSBillMOPId);
                _columnSerialNo = new DataColumn("SerialNo", typeof(int));
                _columnSerialNo.DefaultValue = 0;
                Columns.Add(_columnSerialNo);
            }

            protected POSBillMOPDenoDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                _columnDenominationAmount = Columns["DenominationAmount"];
                _columnDenominationNo = Columns["DenominationNo"];
                _columnDescription = Columns["Description"];
                _columnNoOfUnits = Columns["NoOfUnits"];
                _columnPerUnitValue = Columns["PerUnitValue"];
                _columnPOSBillMOPDenoId = Columns["POSBillMOPDenoId"];
                _columnPOSBillMOPId = Columns["POSBillMOPId"];
                _columnSerialNo = Columns["SerialNo"];
            }

            public DataColumn DenominationAmountColumn { get { return _columnDenominationAmount; } }
            public DataColumn DenominationNoColumn { get { return _columnDenominationNo; } }
            public DataColumn DescriptionColumn { get { return _columnDescription; } }
            public DataColumn NoOfUnitsColumn { get { return _columnNoOfUnits; } }
            public DataColumn PerUnitValueColumn { get { return _columnPerUnitValue; } }
            public DataColumn POSBillMOPDenoIdColumn { get { return _columnPOSBillMOPDenoId; } }
            public DataColumn POSBillMOPIdColumn { get { return _columnPOSBillMOPId; } }
            public DataColumn SerialNoColumn { get { return _columnSerialNo; } }

            public int Count { get { return Rows.Count; } }

            public POSBillMOPDenoRow this[int index] { get { return (POSBillMOPDenoRow)Rows[index]; } }

            public POSBillMOPDenoRow NewPOSBillMOPDenoRow() { return (POSBillMOPDenoRow)NewRow(); }

            public void AddPOSBillMOPDenoRow(POSBillMOPDenoRow row) { Rows.Add(row); }

            public void RemovePOSBillMOPDenoRow(POSBillMOPDenoRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                POSBillMOPDenoDataTable clone = (POSBillMOPDenoDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new POSBillMOPDenoDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new POSBillMOPDenoRow(builder); }

            protected override Type GetRowType() { return typeof(POSBillMOPDenoRow); }
        }

        /// <summary>A row of the POSBillMOPDeno table.</summary>
        public partial class POSBillMOPDenoRow : DataRow
        {
            private readonly POSBillMOPDenoDataTable _table;

            internal POSBillMOPDenoRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (POSBillMOPDenoDataTable)Table;
            }

            public decimal DenominationAmount
            {
                get { return IsNull(_table.DenominationAmountColumn) ? default(decimal) : (decimal)this[_table.DenominationAmountColumn]; }
                set { this[_table.DenominationAmountColumn] = value; }
            }

            public bool IsDenominationAmountNull() { return IsNull(_table.DenominationAmountColumn); }

            public void SetDenominationAmountNull() { this[_table.DenominationAmountColumn] = Convert.DBNull; }

            public string DenominationNo
            {
                get { return IsNull(_table.DenominationNoColumn) ? string.Empty : (string)this[_table.DenominationNoColumn]; }
                set { this[_table.DenominationNoColumn] = value; }
            }

            public bool IsDenominationNoNull() { return IsNull(_table.DenominationNoColumn); }

            public void SetDenominationNoNull() { this[_table.DenominationNoColumn] = Convert.DBNull; }

            public string Description
            {
                get { return IsNull(_table.DescriptionColumn) ? string.Empty : (string)this[_table.DescriptionColumn]; }
                set { this[_table.DescriptionColumn] = value; }
            }

            public bool IsDescriptionNull() { return IsNull(_table.DescriptionColumn); }

            public void SetDescriptionNull() { this[_table.DescriptionColumn] = Convert.DBNull; }

            public decimal NoOfUnits
            {
                get { return IsNull(_table.NoOfUnitsColumn) ? default(decimal) : (decimal)this[_table.NoOfUnitsColumn]; }
                set { this[_table.NoOfUnitsColumn] = value; }
            }

            public bool IsNoOfUnitsNull() { return IsNull(_table.NoOfUnitsColumn); }

            public void SetNoOfUnitsNull() { this[_table.NoOfUnitsColumn] = Convert.DBNull; }

            public decimal PerUnitValue
            {
                get { return IsNull(_table.PerUnitValueColumn) ? default(decimal) : (decimal)this[_table.PerUnitValueColumn]; }
                set { this[_table.PerUnitValueColumn] = value; }
            }

            public bool IsPerUnitValueNull() { return IsNull(_table.PerUnitValueColumn); }

            public void SetPerUnitValueNull() { this[_table.PerUnitValueColumn] = Convert.DBNull; }

            public int POSBillMOPDenoId
            {
                get { return IsNull(_table.POSBillMOPDenoIdColumn) ? default(int) : (int)this[_table.POSBillMOPDenoIdColumn]; }
                set { this[_table.POSBillMOPDenoIdColumn] = value; }
            }

            public bool IsPOSBillMOPDenoIdNull() { return IsNull(_table.POSBillMOPDenoIdColumn); }

            public void SetPOSBillMOPDenoIdNull() { this[_table.POSBillMOPDenoIdColumn] = Convert.DBNull; }

            public int POSBillMOPId
            {
                get { return IsNull(_table.POSBillMOPIdColumn) ? default(int) : (int)this[_table.POSBillMOPIdColumn]; }
                set { this[_table.POSBillMOPIdColumn] = value; }
            }

            public bool IsPOSBillMOPIdNull() { return IsNull(_table.POSBillMOPIdColumn); }

            public void SetPOSBillMOPIdNull() { this[_table.POSBillMOPIdColumn] = Convert.DBNull; }

            public int SerialNo
            {
                get { return IsNull(_table.SerialNoColumn) ? default(int) : (int)this[_table.SerialNoColumn]; }
                set { this[_table.SerialNoColumn] = value; }
            }

            public bool IsSerialNoNull() { return IsNull(_table.SerialNoColumn); }

            public void SetSerialNoNull() { this[_table.SerialNoColumn] = Convert.DBNull; }
        }

        /// <summary>The POSBillDeliverySlips table.</summary>
        [Serializable]
        public partial class POSBillDeliverySlipsDataTable : TypedTableBase<POSBillDeliverySlipsRow>
        {
            private DataColumn _columnDiscountFactor;
            private DataColumn _columnDiscountId;
            private DataColumn _columnDiscountName;
            private DataColumn _columnCustomerId;
            private DataColumn _columnDSNetAmt;
            private DataColumn _columnDeliverySlipId;
            private DataColumn _columnDiscountType;
            private DataColumn _columnSlipDate;
            private DataColumn _columnSlipNo;

            public POSBillDeliverySlipsDataTable()
            {
                TableName = "POSBillDeliverySlips";
                _columnDiscountFactor = new DataColumn("DiscountFactor", typeof(decimal));
                Columns.Add(_columnDiscountFactor);
                _columnDiscountId = new DataColumn("DiscountId", typeof(int));
                Columns.Add(_columnDiscountId);
                _columnDiscountName = new DataColumn("DiscountName", typeof(string));
                Columns.Add(_columnDiscountName);
                _columnCustomerId = new DataColumn("CustomerId", typeof(string));
                Columns.Add(_columnCustomerId);
                _columnDSNetAmt = new DataColumn("DSNetAmt", typeof(decimal));
                _columnDSNetAmt.DefaultValue = 0m;
                Columns.Add(_columnDSNetAmt);
                _columnDeliverySlipId = new DataColumn("DeliverySlipId", typeof(int));
                Columns.Add(_columnDeliverySlipId);
                _columnDiscountType = new DataColumn("DiscountType", typeof(string));
                Columns.Add(_columnDiscountType);
                _columnSlipDate = new DataColumn("SlipDate", typeof(DateTime));
                Columns.Add(_columnSlipDate);
                _columnSlipNo = new DataColumn("SlipNo", typeof(string));
                Columns.Add(_columnSlipNo);
            }

            protected POSBillDeliverySlipsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                _columnDiscountFactor = Columns["DiscountFactor"];
                _columnDiscountId = Columns["DiscountId"];
                _columnDiscountName = Columns["DiscountName"];
                _columnCustomerId = Columns["CustomerId"];
                _columnDSNetAmt = Columns["DSNetAmt"];
                _columnDeliverySlipId = Columns["DeliverySlipId"];
                _columnDiscountType = Columns["DiscountType"];
                _columnSlipDate = Columns["SlipDate"];
                _columnSlipNo = Columns["SlipNo"];
            }

            public DataColumn DiscountFactorColumn { get { return _columnDiscountFactor; } }
            public DataColumn DiscountIdColumn { get { return _columnDiscountId; } }
            public DataColumn DiscountNameColumn { get { return _columnDiscountName; } }
            public DataColumn CustomerIdColumn { get { return _columnCustomerId; } }
            public DataColumn DSNetAmtColumn { get { return _columnDSNetAmt; } }
            public DataColumn DeliverySlipIdColumn { get { return _columnDeliverySlipId; } }
            public DataColumn DiscountTypeColumn { get { return _columnDiscountType; } }
            public DataColumn SlipDateColumn { get { return _columnSlipDate; } }
            public DataColumn SlipNoColumn { get { return _columnSlipNo; } }

            public int Count { get { return Rows.Count; } }

            public POSBillDeliverySlipsRow this[int index] { get { return (POSBillDeliverySlipsRow)Rows[index]; } }

            public POSBillDeliverySlipsRow NewPOSBillDeliverySlipsRow() { return (POSBillDeliverySlipsRow)NewRow(); }

            public void AddPOSBillDeliverySlipsRow(POSBillDeliverySlipsRow row) { Rows.Add(row); }

            public void RemovePOSBillDeliverySlipsRow(POSBillDeliverySlipsRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                POSBillDeliverySlipsDataTable clone = (POSBillDeliverySlipsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new POSBillDeliverySlipsDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new POSBillDeliverySlipsRow(builder); }

            protected override Type GetRowType() { return typeof(POSBillDeliverySlipsRow); }
        }

        /// <summary>A row of the POSBillDeliverySlips table.</summary>
        public partial class POSBillDeliverySlipsRow : DataRow
        {
            private readonly POSBillDeliverySlipsDataTable _table;

            internal POSBillDeliverySlipsRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (POSBillDeliverySlipsDataTable)Table;
            }

            public decimal DiscountFactor
            {
                get { return IsNull(_table.DiscountFactorColumn) ? default(decimal) : (decimal)this[_table.DiscountFactorColumn]; }
                set { this[_table.DiscountFactorColumn] = value; }
            }

            public bool IsDiscountFactorNull() { return IsNull(_table.DiscountFactorColumn); }

            public void SetDiscountFactorNull() { this[_table.DiscountFactorColumn] = Convert.DBNull; }

            public int DiscountId
            {
                get { return IsNull(_table.DiscountIdColumn) ? default(int) : (int)this[_table.DiscountIdColumn]; }
                set { this[_table.DiscountIdColumn] = value; }
            }

            public bool IsDiscountIdNull() { return IsNull(_table.DiscountIdColumn); }

            public void SetDiscountIdNull() { this[_table.DiscountIdColumn] = Convert.DBNull; }

            public string DiscountName
            {
                get { return IsNull(_table.DiscountNameColumn) ? string.Empty : (string)this[_table.DiscountNameColumn]; }
                set { this[_table.DiscountNameColumn] = value; }
            }

            public bool IsDiscountNameNull() { return IsNull(_table.DiscountNameColumn); }

            public void SetDiscountNameNull() { this[_table.DiscountNameColumn] = Convert.DBNull; }

            public string CustomerId
            {
                get { return IsNull(_table.CustomerIdColumn) ? string.Empty : (string)this[_table.CustomerIdColumn]; }
                set { this[_table.CustomerIdColumn] = value; }
            }

            public bool IsCustomerIdNull() { return IsNull(_table.CustomerIdColumn); }

            public void SetCustomerIdNull() { this[_table.CustomerIdColumn] = Convert.DBNull; }

            public decimal DSNetAmt
            {
                get { return IsNull(_table.DSNetAmtColumn) ? default(decimal) : (decimal)this[_table.DSNetAmtColumn]; }
                set { this[_table.DSNetAmtColumn] = value; }
            }

            public bool IsDSNetAmtNull() { return IsNull(_table.DSNetAmtColumn); }

            public void SetDSNetAmtNull() { this[_table.DSNetAmtColumn] = Convert.DBNull; }

            public int DeliverySlipId
            {
                get { return IsNull(_table.DeliverySlipIdColumn) ? default(int) : (int)this[_table.DeliverySlipIdColumn]; }
                set { this[_table.DeliverySlipIdColumn] = value; }
            }

            public bool IsDeliverySlipIdNull() { return IsNull(_table.DeliverySlipIdColumn); }

            public void SetDeliverySlipIdNull() { this[_table.DeliverySlipIdColumn] = Convert.DBNull; }

            public string DiscountType
            {
                get { return IsNull(_table.DiscountTypeColumn) ? string.Empty : (string)this[_table.DiscountTypeColumn]; }
                set { this[_table.DiscountTypeColumn] = value; }
            }

            public bool IsDiscountTypeNull() { return IsNull(_table.DiscountTypeColumn); }

            public void SetDiscountTypeNull() { this[_table.DiscountTypeColumn] = Convert.DBNull; }

            public DateTime SlipDate
            {
                get { return IsNull(_table.SlipDateColumn) ? default(DateTime) : (DateTime)this[_table.SlipDateColumn]; }
                set { this[_table.SlipDateColumn] = value; }
            }

            public bool IsSlipDateNull() { return IsNull(_table.SlipDateColumn); }

            public void SetSlipDateNull() { this[_table.SlipDateColumn] = Convert.DBNull; }

            public string SlipNo
            {
                get { return IsNull(_table.SlipNoColumn) ? string.Empty : (string)this[_table.SlipNoColumn]; }
                set { this[_table.SlipNoColumn] = value; }
            }

            public bool IsSlipNoNull() { return IsNull(_table.SlipNoColumn); }

            public void SetSlipNoNull() { this[_table.SlipNoColumn] = Convert.DBNull; }
        }

        /// <summary>The GlobalPOSBillCN table.</summary>
        [Serializable]
        public partial class GlobalPOSBillCNDataTable : TypedTableBase<GlobalPOSBillCNRow>
        {
            private DataColumn _columnGlobalPOSBillCNId;
            private DataColumn _columnGlobalPOSBillCNNo;

            public GlobalPOSBillCNDataTable()
            {
                TableName = "GlobalPOSBillCN";
                _columnGlobalPOSBillCNId = new DataColumn("GlobalPOSBillCNId", typeof(string));
                Columns.Add(_columnGlobalPOSBillCNId);
                _columnGlobalPOSBillCNNo = new DataColumn("GlobalPOSBillCNNo", typeof(string));
                Columns.Add(_columnGlobalPOSBillCNNo);
                // The credit note's columns that the bill saves from.
                Columns.Add("CNDate", typeof(DateTime));
                Columns.Add("CustomerId", typeof(string));
                Columns.Add("Remarks", typeof(string));
                Columns.Add("Amount", typeof(decimal));
                Columns.Add("CNIPOSBillId", typeof(int));
                Columns.Add("CNIBillType", typeof(string));
                Columns.Add("CNIStoreId", typeof(int));
                Columns.Add("CNIBillNo", typeof(string));
            }

            protected GlobalPOSBillCNDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                _columnGlobalPOSBillCNId = Columns["GlobalPOSBillCNId"];
                _columnGlobalPOSBillCNNo = Columns["GlobalPOSBillCNNo"];
            }

            public DataColumn GlobalPOSBillCNIdColumn { get { return _columnGlobalPOSBillCNId; } }
            public DataColumn GlobalPOSBillCNNoColumn { get { return _columnGlobalPOSBillCNNo; } }

            public int Count { get { return Rows.Count; } }

            public GlobalPOSBillCNRow this[int index] { get { return (GlobalPOSBillCNRow)Rows[index]; } }

            public GlobalPOSBillCNRow NewGlobalPOSBillCNRow() { return (GlobalPOSBillCNRow)NewRow(); }

            public void AddGlobalPOSBillCNRow(GlobalPOSBillCNRow row) { Rows.Add(row); }

            public void RemoveGlobalPOSBillCNRow(GlobalPOSBillCNRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                GlobalPOSBillCNDataTable clone = (GlobalPOSBillCNDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new GlobalPOSBillCNDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new GlobalPOSBillCNRow(builder); }

            protected override Type GetRowType() { return typeof(GlobalPOSBillCNRow); }
        }

        /// <summary>A row of the GlobalPOSBillCN table.</summary>
        public partial class GlobalPOSBillCNRow : DataRow
        {
            private readonly GlobalPOSBillCNDataTable _table;

            internal GlobalPOSBillCNRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (GlobalPOSBillCNDataTable)Table;
            }

            public string GlobalPOSBillCNId
            {
                get { return IsNull(_table.GlobalPOSBillCNIdColumn) ? string.Empty : (string)this[_table.GlobalPOSBillCNIdColumn]; }
                set { this[_table.GlobalPOSBillCNIdColumn] = value; }
            }

            public bool IsGlobalPOSBillCNIdNull() { return IsNull(_table.GlobalPOSBillCNIdColumn); }

            public void SetGlobalPOSBillCNIdNull() { this[_table.GlobalPOSBillCNIdColumn] = Convert.DBNull; }

            public string GlobalPOSBillCNNo
            {
                get { return IsNull(_table.GlobalPOSBillCNNoColumn) ? string.Empty : (string)this[_table.GlobalPOSBillCNNoColumn]; }
                set { this[_table.GlobalPOSBillCNNoColumn] = value; }
            }

            public bool IsGlobalPOSBillCNNoNull() { return IsNull(_table.GlobalPOSBillCNNoColumn); }

            public void SetGlobalPOSBillCNNoNull() { this[_table.GlobalPOSBillCNNoColumn] = Convert.DBNull; }
        }

        /// <summary>The Customers table.</summary>
        [Serializable]
        public partial class CustomersDataTable : TypedTableBase<CustomersRow>
        {
            private DataColumn _columnAllowCreditSale;
            private DataColumn _columnCustomerId;
            private DataColumn _columnCustomerName;
            private DataColumn _columnDOB;
            private DataColumn _columnEMail;
            private DataColumn _columnFName;
            private DataColumn _columnLName;
            private DataColumn _columnLPCardNo;
            private DataColumn _columnLPCardValidupto;
            private DataColumn _columnLocation;
            private DataColumn _columnLoyaltyMembershipNo;
            private DataColumn _columnMemberSince;
            private DataColumn _columnMobile;

            public CustomersDataTable()
            {
                TableName = "Customers";
                _columnAllowCreditSale = new DataColumn("AllowCreditSale", typeof(int));
                _columnAllowCreditSale.DefaultValue = 0;
                Columns.Add(_columnAllowCreditSale);
                _columnCustomerId = new DataColumn("CustomerId", typeof(string));
                Columns.Add(_columnCustomerId);
                _columnCustomerName = new DataColumn("CustomerName", typeof(string));
                Columns.Add(_columnCustomerName);
                _columnDOB = new DataColumn("DOB", typeof(DateTime));
                Columns.Add(_columnDOB);
                _columnEMail = new DataColumn("EMail", typeof(string));
                Columns.Add(_columnEMail);
                _columnFName = new DataColumn("FName", typeof(string));
                Columns.Add(_columnFName);
                _columnLName = new DataColumn("LName", typeof(string));
                Columns.Add(_columnLName);
                _columnLPCardNo = new DataColumn("LPCardNo", typeof(string));
                Columns.Add(_columnLPCardNo);
                _columnLPCardValidupto = new DataColumn("LPCardValidupto", typeof(DateTime));
                Columns.Add(_columnLPCardValidupto);
                _columnLocation = new DataColumn("Location", typeof(string));
                Columns.Add(_columnLocation);
                _columnLoyaltyMembershipNo = new DataColumn("LoyaltyMembershipNo", typeof(string));
                Columns.Add(_columnLoyaltyMembershipNo);
                _columnMemberSince = new DataColumn("MemberSince", typeof(DateTime));
                Columns.Add(_columnMemberSince);
                _columnMobile = new DataColumn("Mobile", typeof(string));
                Columns.Add(_columnMobile);
            }

            protected CustomersDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                _columnAllowCreditSale = Columns["AllowCreditSale"];
                _columnCustomerId = Columns["CustomerId"];
                _columnCustomerName = Columns["CustomerName"];
                _columnDOB = Columns["DOB"];
                _columnEMail = Columns["EMail"];
                _columnFName = Columns["FName"];
                _columnLName = Columns["LName"];
                _columnLPCardNo = Columns["LPCardNo"];
                _columnLPCardValidupto = Columns["LPCardValidupto"];
                _columnLocation = Columns["Location"];
                _columnLoyaltyMembershipNo = Columns["LoyaltyMembershipNo"];
                _columnMemberSince = Columns["MemberSince"];
                _columnMobile = Columns["Mobile"];
            }

            public DataColumn AllowCreditSaleColumn { get { return _columnAllowCreditSale; } }
            public DataColumn CustomerIdColumn { get { return _columnCustomerId; } }
            public DataColumn CustomerNameColumn { get { return _columnCustomerName; } }
            public DataColumn DOBColumn { get { return _columnDOB; } }
            public DataColumn EMailColumn { get { return _columnEMail; } }
            public DataColumn FNameColumn { get { return _columnFName; } }
            public DataColumn LNameColumn { get { return _columnLName; } }
            public DataColumn LPCardNoColumn { get { return _columnLPCardNo; } }
            public DataColumn LPCardValiduptoColumn { get { return _columnLPCardValidupto; } }
            public DataColumn LocationColumn { get { return _columnLocation; } }
            public DataColumn LoyaltyMembershipNoColumn { get { return _columnLoyaltyMembershipNo; } }
            public DataColumn MemberSinceColumn { get { return _columnMemberSince; } }
            public DataColumn MobileColumn { get { return _columnMobile; } }

            public int Count { get { return Rows.Count; } }

            public CustomersRow this[int index] { get { return (CustomersRow)Rows[index]; } }

            public CustomersRow NewCustomersRow() { return (CustomersRow)NewRow(); }

            public void AddCustomersRow(CustomersRow row) { Rows.Add(row); }

            public void RemoveCustomersRow(CustomersRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                CustomersDataTable clone = (CustomersDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new CustomersDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CustomersRow(builder); }

            protected override Type GetRowType() { return typeof(CustomersRow); }
        }

        /// <summary>A row of the Customers table.</summary>
        public partial class CustomersRow : DataRow
        {
            private readonly CustomersDataTable _table;

            internal CustomersRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (CustomersDataTable)Table;
            }

            public int AllowCreditSale
            {
                get { return IsNull(_table.AllowCreditSaleColumn) ? default(int) : (int)this[_table.AllowCreditSaleColumn]; }
                set { this[_table.AllowCreditSaleColumn] = value; }
            }

            public bool IsAllowCreditSaleNull() { return IsNull(_table.AllowCreditSaleColumn); }

            public void SetAllowCreditSaleNull() { this[_table.AllowCreditSaleColumn] = Convert.DBNull; }

            public string CustomerId
            {
                get { return IsNull(_table.CustomerIdColumn) ? string.Empty : (string)this[_table.CustomerIdColumn]; }
                set { this[_table.CustomerIdColumn] = value; }
            }

            public bool IsCustomerIdNull() { return IsNull(_table.CustomerIdColumn); }

            public void SetCustomerIdNull() { this[_table.CustomerIdColumn] = Convert.DBNull; }

            public string CustomerName
            {
                get { return IsNull(_table.CustomerNameColumn) ? string.Empty : (string)this[_table.CustomerNameColumn]; }
                set { this[_table.CustomerNameColumn] = value; }
            }

            public bool IsCustomerNameNull() { return IsNull(_table.CustomerNameColumn); }

            public void SetCustomerNameNull() { this[_table.CustomerNameColumn] = Convert.DBNull; }

            public DateTime DOB
            {
                get { return IsNull(_table.DOBColumn) ? default(DateTime) : (DateTime)this[_table.DOBColumn]; }
                set { this[_table.DOBColumn] = value; }
            }

            public bool IsDOBNull() { return IsNull(_table.DOBColumn); }

            public void SetDOBNull() { this[_table.DOBColumn] = Convert.DBNull; }

            public string EMail
            {
                get { return IsNull(_table.EMailColumn) ? string.Empty : (string)this[_table.EMailColumn]; }
                set { this[_table.EMailColumn] = value; }
            }

            public bool IsEMailNull() { return IsNull(_table.EMailColumn); }

            public void SetEMailNull() { this[_table.EMailColumn] = Convert.DBNull; }

            public string FName
            {
                get { return IsNull(_table.FNameColumn) ? string.Empty : (string)this[_table.FNameColumn]; }
                set { this[_table.FNameColumn] = value; }
            }

            public bool IsFNameNull() { return IsNull(_table.FNameColumn); }

            public void SetFNameNull() { this[_table.FNameColumn] = Convert.DBNull; }

            public string LName
            {
                get { return IsNull(_table.LNameColumn) ? string.Empty : (string)this[_table.LNameColumn]; }
                set { this[_table.LNameColumn] = value; }
            }

            public bool IsLNameNull() { return IsNull(_table.LNameColumn); }

            public void SetLNameNull() { this[_table.LNameColumn] = Convert.DBNull; }

            public string LPCardNo
            {
                get { return IsNull(_table.LPCardNoColumn) ? string.Empty : (string)this[_table.LPCardNoColumn]; }
                set { this[_table.LPCardNoColumn] = value; }
            }

            public bool IsLPCardNoNull() { return IsNull(_table.LPCardNoColumn); }

            public void SetLPCardNoNull() { this[_table.LPCardNoColumn] = Convert.DBNull; }

            public DateTime LPCardValidupto
            {
                get { return IsNull(_table.LPCardValiduptoColumn) ? default(DateTime) : (DateTime)this[_table.LPCardValiduptoColumn]; }
                set { this[_table.LPCardValiduptoColumn] = value; }
            }

            public bool IsLPCardValiduptoNull() { return IsNull(_table.LPCardValiduptoColumn); }

            public void SetLPCardValiduptoNull() { this[_table.LPCardValiduptoColumn] = Convert.DBNull; }

            public string Location
            {
                get { return IsNull(_table.LocationColumn) ? string.Empty : (string)this[_table.LocationColumn]; }
                set { this[_table.LocationColumn] = value; }
            }

            public bool IsLocationNull() { return IsNull(_table.LocationColumn); }

            public void SetLocationNull() { this[_table.LocationColumn] = Convert.DBNull; }

            public string LoyaltyMembershipNo
            {
                get { return IsNull(_table.LoyaltyMembershipNoColumn) ? string.Empty : (string)this[_table.LoyaltyMembershipNoColumn]; }
                set { this[_table.LoyaltyMembershipNoColumn] = value; }
            }

            public bool IsLoyaltyMembershipNoNull() { return IsNull(_table.LoyaltyMembershipNoColumn); }

            public void SetLoyaltyMembershipNoNull() { this[_table.LoyaltyMembershipNoColumn] = Convert.DBNull; }

            public DateTime MemberSince
            {
                get { return IsNull(_table.MemberSinceColumn) ? default(DateTime) : (DateTime)this[_table.MemberSinceColumn]; }
                set { this[_table.MemberSinceColumn] = value; }
            }

            public bool IsMemberSinceNull() { return IsNull(_table.MemberSinceColumn); }

            public void SetMemberSinceNull() { this[_table.MemberSinceColumn] = Convert.DBNull; }

            public string Mobile
            {
                get { return IsNull(_table.MobileColumn) ? string.Empty : (string)this[_table.MobileColumn]; }
                set { this[_table.MobileColumn] = value; }
            }

            public bool IsMobileNull() { return IsNull(_table.MobileColumn); }

            public void SetMobileNull() { this[_table.MobileColumn] = Convert.DBNull; }
        }

        /// <summary>The RedeemGV table.</summary>
        [Serializable]
        public partial class RedeemGVDataTable : TypedTableBase<RedeemGVRow>
        {
            private DataColumn _columnDataVersion;
            private DataColumn _columnExpiresOn;
            private DataColumn _columnGVBookletNo;
            private DataColumn _columnGVCategoryName;
            private DataColumn _columnGVLeavesId;
            private DataColumn _columnGVNo;
            private DataColumn _columnIsReedemed;
            private DataColumn _columnPOSBillMOPId;
            private DataColumn _columnValidUpto;
            private DataColumn _columnValue;

            public RedeemGVDataTable()
            {
                TableName = "RedeemGV";
                _columnDataVersion = new DataColumn("DataVersion", typeof(long));
                Columns.Add(_columnDataVersion);
                _columnExpiresOn = new DataColumn("ExpiresOn", typeof(DateTime));
                Columns.Add(_columnExpiresOn);
                _columnGVBookletNo = new DataColumn("GVBookletNo", typeof(string));
                Columns.Add(_columnGVBookletNo);
                _columnGVCategoryName = new DataColumn("GVCategoryName", typeof(string));
                Columns.Add(_columnGVCategoryName);
                _columnGVLeavesId = new DataColumn("GVLeavesId", typeof(string));
                Columns.Add(_columnGVLeavesId);
                _columnGVNo = new DataColumn("GVNo", typeof(string));
                Columns.Add(_columnGVNo);
                _columnIsReedemed = new DataColumn("IsReedemed", typeof(int));
                _columnIsReedemed.DefaultValue = 0;
                Columns.Add(_columnIsReedemed);
                _columnPOSBillMOPId = new DataColumn("POSBillMOPId", typeof(int));
                Columns.Add(_columnPOSBillMOPId);
                _columnValidUpto = new DataColumn("ValidUpto", typeof(DateTime));
                Columns.Add(_columnValidUpto);
                _columnValue = new DataColumn("Value", typeof(decimal));
                _columnValue.DefaultValue = 0m;
                Columns.Add(_columnValue);
            }

            protected RedeemGVDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                _columnDataVersion = Columns["DataVersion"];
                _columnExpiresOn = Columns["ExpiresOn"];
                _columnGVBookletNo = Columns["GVBookletNo"];
                _columnGVCategoryName = Columns["GVCategoryName"];
                _columnGVLeavesId = Columns["GVLeavesId"];
                _columnGVNo = Columns["GVNo"];
                _columnIsReedemed = Columns["IsReedemed"];
                _columnPOSBillMOPId = Columns["POSBillMOPId"];
                _columnValidUpto = Columns["ValidUpto"];
                _columnValue = Columns["Value"];
            }

            public DataColumn DataVersionColumn { get { return _columnDataVersion; } }
            public DataColumn ExpiresOnColumn { get { return _columnExpiresOn; } }
            public DataColumn GVBookletNoColumn { get { return _columnGVBookletNo; } }
            public DataColumn GVCategoryNameColumn { get { return _columnGVCategoryName; } }
            public DataColumn GVLeavesIdColumn { get { return _columnGVLeavesId; } }
            public DataColumn GVNoColumn { get { return _columnGVNo; } }
            public DataColumn IsReedemedColumn { get { return _columnIsReedemed; } }
            public DataColumn POSBillMOPIdColumn { get { return _columnPOSBillMOPId; } }
            public DataColumn ValidUptoColumn { get { return _columnValidUpto; } }
            public DataColumn ValueColumn { get { return _columnValue; } }

            public int Count { get { return Rows.Count; } }

            public RedeemGVRow this[int index] { get { return (RedeemGVRow)Rows[index]; } }

            public RedeemGVRow NewRedeemGVRow() { return (RedeemGVRow)NewRow(); }

            public void AddRedeemGVRow(RedeemGVRow row) { Rows.Add(row); }

            public void RemoveRedeemGVRow(RedeemGVRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                RedeemGVDataTable clone = (RedeemGVDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new RedeemGVDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new RedeemGVRow(builder); }

            protected override Type GetRowType() { return typeof(RedeemGVRow); }
        }

        /// <summary>A row of the RedeemGV table.</summary>
        public partial class RedeemGVRow : DataRow
        {
            private readonly RedeemGVDataTable _table;

            internal RedeemGVRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (RedeemGVDataTable)Table;
            }

            public long DataVersion
            {
                get { return IsNull(_table.DataVersionColumn) ? default(long) : (long)this[_table.DataVersionColumn]; }
                set { this[_table.DataVersionColumn] = value; }
            }

            public bool IsDataVersionNull() { return IsNull(_table.DataVersionColumn); }

            public void SetDataVersionNull() { this[_table.DataVersionColumn] = Convert.DBNull; }

            public DateTime ExpiresOn
            {
                get { return IsNull(_table.ExpiresOnColumn) ? default(DateTime) : (DateTime)this[_table.ExpiresOnColumn]; }
                set { this[_table.ExpiresOnColumn] = value; }
            }

            public bool IsExpiresOnNull() { return IsNull(_table.ExpiresOnColumn); }

            public void SetExpiresOnNull() { this[_table.ExpiresOnColumn] = Convert.DBNull; }

            public string GVBookletNo
            {
                get { return IsNull(_table.GVBookletNoColumn) ? string.Empty : (string)this[_table.GVBookletNoColumn]; }
                set { this[_table.GVBookletNoColumn] = value; }
            }

            public bool IsGVBookletNoNull() { return IsNull(_table.GVBookletNoColumn); }

            public void SetGVBookletNoNull() { this[_table.GVBookletNoColumn] = Convert.DBNull; }

            public string GVCategoryName
            {
                get { return IsNull(_table.GVCategoryNameColumn) ? string.Empty : (string)this[_table.GVCategoryNameColumn]; }
                set { this[_table.GVCategoryNameColumn] = value; }
            }

            public bool IsGVCategoryNameNull() { return IsNull(_table.GVCategoryNameColumn); }

            public void SetGVCategoryNameNull() { this[_table.GVCategoryNameColumn] = Convert.DBNull; }

            public string GVLeavesId
            {
                get { return IsNull(_table.GVLeavesIdColumn) ? string.Empty : (string)this[_table.GVLeavesIdColumn]; }
                set { this[_table.GVLeavesIdColumn] = value; }
            }

            public bool IsGVLeavesIdNull() { return IsNull(_table.GVLeavesIdColumn); }

            public void SetGVLeavesIdNull() { this[_table.GVLeavesIdColumn] = Convert.DBNull; }

            public string GVNo
            {
                get { return IsNull(_table.GVNoColumn) ? string.Empty : (string)this[_table.GVNoColumn]; }
                set { this[_table.GVNoColumn] = value; }
            }

            public bool IsGVNoNull() { return IsNull(_table.GVNoColumn); }

            public void SetGVNoNull() { this[_table.GVNoColumn] = Convert.DBNull; }

            public int IsReedemed
            {
                get { return IsNull(_table.IsReedemedColumn) ? default(int) : (int)this[_table.IsReedemedColumn]; }
                set { this[_table.IsReedemedColumn] = value; }
            }

            public bool IsIsReedemedNull() { return IsNull(_table.IsReedemedColumn); }

            public void SetIsReedemedNull() { this[_table.IsReedemedColumn] = Convert.DBNull; }

            public int POSBillMOPId
            {
                get { return IsNull(_table.POSBillMOPIdColumn) ? default(int) : (int)this[_table.POSBillMOPIdColumn]; }
                set { this[_table.POSBillMOPIdColumn] = value; }
            }

            public bool IsPOSBillMOPIdNull() { return IsNull(_table.POSBillMOPIdColumn); }

            public void SetPOSBillMOPIdNull() { this[_table.POSBillMOPIdColumn] = Convert.DBNull; }

            public DateTime ValidUpto
            {
                get { return IsNull(_table.ValidUptoColumn) ? default(DateTime) : (DateTime)this[_table.ValidUptoColumn]; }
                set { this[_table.ValidUptoColumn] = value; }
            }

            public bool IsValidUptoNull() { return IsNull(_table.ValidUptoColumn); }

            public void SetValidUptoNull() { this[_table.ValidUptoColumn] = Convert.DBNull; }

            public decimal Value
            {
                get { return IsNull(_table.ValueColumn) ? default(decimal) : (decimal)this[_table.ValueColumn]; }
                set { this[_table.ValueColumn] = value; }
            }

            public bool IsValueNull() { return IsNull(_table.ValueColumn); }

            public void SetValueNull() { this[_table.ValueColumn] = Convert.DBNull; }
        }

        /// <summary>The LPBenefitException table.</summary>
        [Serializable]
        public partial class LPBenefitExceptionDataTable : TypedTableBase<LPBenefitExceptionRow>
        {
            private DataColumn _columnArticle;
            private DataColumn _columnCat1;
            private DataColumn _columnCat2;
            private DataColumn _columnCat3;
            private DataColumn _columnCat4;
            private DataColumn _columnCat5;
            private DataColumn _columnCat6;
            private DataColumn _columnDepartment;
            private DataColumn _columnDesc1;
            private DataColumn _columnDesc2;
            private DataColumn _columnDesc3;
            private DataColumn _columnDesc4;
            private DataColumn _columnDesc5;
            private DataColumn _columnDesc6;
            private DataColumn _columnDisFactor;
            private DataColumn _columnDivision;
            private DataColumn _columnSection;
            private DataColumn _columnLPBenefitExpDetailId;
            private DataColumn _columnPntAmountSpend;
            private DataColumn _columnPntPointEarned;

            public LPBenefitExceptionDataTable()
            {
                TableName = "LPBenefitException";
                _columnArticle = new DataColumn("Article", typeof(string));
                Columns.Add(_columnArticle);
                _columnCat1 = new DataColumn("Cat1", typeof(string));
                Columns.Add(_columnCat1);
                _columnCat2 = new DataColumn("Cat2", typeof(string));
                Columns.Add(_columnCat2);
                _columnCat3 = new DataColumn("Cat3", typeof(string));
                Columns.Add(_columnCat3);
                _columnCat4 = new DataColumn("Cat4", typeof(string));
                Columns.Add(_columnCat4);
                _columnCat5 = new DataColumn("Cat5", typeof(string));
                Columns.Add(_columnCat5);
                _columnCat6 = new DataColumn("Cat6", typeof(string));
                Columns.Add(_columnCat6);
                _columnDepartment = new DataColumn("Department", typeof(string));
                Columns.Add(_columnDepartment);
                _columnDesc1 = new DataColumn("Desc1", typeof(string));
                Columns.Add(_columnDesc1);
                _columnDesc2 = new DataColumn("Desc2", typeof(string));
                Columns.Add(_columnDesc2);
                _columnDesc3 = new DataColumn("Desc3", typeof(string));
                Columns.Add(_columnDesc3);
                _columnDesc4 = new DataColumn("Desc4", typeof(string));
                Columns.Add(_columnDesc4);
                _columnDesc5 = new DataColumn("Desc5", typeof(string));
                Columns.Add(_columnDesc5);
                _columnDesc6 = new DataColumn("Desc6", typeof(string));
                Columns.Add(_columnDesc6);
                _columnDisFactor = new DataColumn("DisFactor", typeof(decimal));
                _columnDisFactor.DefaultValue = 0m;
                Columns.Add(_columnDisFactor);
                _columnDivision = new DataColumn("Division", typeof(string));
                Columns.Add(_columnDivision);
                _columnSection = new DataColumn("Section", typeof(string));
                Columns.Add(_columnSection);
                _columnLPBenefitExpDetailId = new DataColumn("LPBenefitExpDetailId", typeof(int));
                Columns.Add(_columnLPBenefitExpDetailId);
                _columnPntAmountSpend = new DataColumn("PntAmountSpend", typeof(decimal));
                _columnPntAmountSpend.DefaultValue = 0m;
                Columns.Add(_columnPntAmountSpend);
                _columnPntPointEarned = new DataColumn("PntPointEarned", typeof(decimal));
                _columnPntPointEarned.DefaultValue = 0m;
                Columns.Add(_columnPntPointEarned);
            }

            protected LPBenefitExceptionDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                _columnArticle = Columns["Article"];
                _columnCat1 = Columns["Cat1"];
                _columnCat2 = Columns["Cat2"];
                _columnCat3 = Columns["Cat3"];
                _columnCat4 = Columns["Cat4"];
                _columnCat5 = Columns["Cat5"];
                _columnCat6 = Columns["Cat6"];
                _columnDepartment = Columns["Department"];
                _columnDesc1 = Columns["Desc1"];
                _columnDesc2 = Columns["Desc2"];
                _columnDesc3 = Columns["Desc3"];
                _columnDesc4 = Columns["Desc4"];
                _columnDesc5 = Columns["Desc5"];
                _columnDesc6 = Columns["Desc6"];
                _columnDisFactor = Columns["DisFactor"];
                _columnDivision = Columns["Division"];
                _columnSection = Columns["Section"];
                _columnLPBenefitExpDetailId = Columns["LPBenefitExpDetailId"];
                _columnPntAmountSpend = Columns["PntAmountSpend"];
                _columnPntPointEarned = Columns["PntPointEarned"];
            }

            public DataColumn ArticleColumn { get { return _columnArticle; } }
            public DataColumn Cat1Column { get { return _columnCat1; } }
            public DataColumn Cat2Column { get { return _columnCat2; } }
            public DataColumn Cat3Column { get { return _columnCat3; } }
            public DataColumn Cat4Column { get { return _columnCat4; } }
            public DataColumn Cat5Column { get { return _columnCat5; } }
            public DataColumn Cat6Column { get { return _columnCat6; } }
            public DataColumn DepartmentColumn { get { return _columnDepartment; } }
            public DataColumn Desc1Column { get { return _columnDesc1; } }
            public DataColumn Desc2Column { get { return _columnDesc2; } }
            public DataColumn Desc3Column { get { return _columnDesc3; } }
            public DataColumn Desc4Column { get { return _columnDesc4; } }
            public DataColumn Desc5Column { get { return _columnDesc5; } }
            public DataColumn Desc6Column { get { return _columnDesc6; } }
            public DataColumn DisFactorColumn { get { return _columnDisFactor; } }
            public DataColumn DivisionColumn { get { return _columnDivision; } }
            public DataColumn SectionColumn { get { return _columnSection; } }
            public DataColumn LPBenefitExpDetailIdColumn { get { return _columnLPBenefitExpDetailId; } }
            public DataColumn PntAmountSpendColumn { get { return _columnPntAmountSpend; } }
            public DataColumn PntPointEarnedColumn { get { return _columnPntPointEarned; } }

            public int Count { get { return Rows.Count; } }

            public LPBenefitExceptionRow this[int index] { get { return (LPBenefitExceptionRow)Rows[index]; } }

            public LPBenefitExceptionRow NewLPBenefitExceptionRow() { return (LPBenefitExceptionRow)NewRow(); }

            public void AddLPBenefitExceptionRow(LPBenefitExceptionRow row) { Rows.Add(row); }

            public void RemoveLPBenefitExceptionRow(LPBenefitExceptionRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                LPBenefitExceptionDataTable clone = (LPBenefitExceptionDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new LPBenefitExceptionDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new LPBenefitExceptionRow(builder); }

            protected override Type GetRowType() { return typeof(LPBenefitExceptionRow); }
        }

        /// <summary>A row of the LPBenefitException table.</summary>
        public partial class LPBenefitExceptionRow : DataRow
        {
            private readonly LPBenefitExceptionDataTable _table;

            internal LPBenefitExceptionRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (LPBenefitExceptionDataTable)Table;
            }

            public string Article
            {
                get { return IsNull(_table.ArticleColumn) ? string.Empty : (string)this[_table.ArticleColumn]; }
                set { this[_table.ArticleColumn] = value; }
            }

            public bool IsArticleNull() { return IsNull(_table.ArticleColumn); }

            public void SetArticleNull() { this[_table.ArticleColumn] = Convert.DBNull; }

            public string Cat1
            {
                get { return IsNull(_table.Cat1Column) ? string.Empty : (string)this[_table.Cat1Column]; }
                set { this[_table.Cat1Column] = value; }
            }

            public bool IsCat1Null() { return IsNull(_table.Cat1Column); }

            public void SetCat1Null() { this[_table.Cat1Column] = Convert.DBNull; }

            public string Cat2
            {
                get { return IsNull(_table.Cat2Column) ? string.Empty : (string)this[_table.Cat2Column]; }
                set { this[_table.Cat2Column] = value; }
            }

            public bool IsCat2Null() { return IsNull(_table.Cat2Column); }

            public void SetCat2Null() { this[_table.Cat2Column] = Convert.DBNull; }

            public string Cat3
            {
                get { return IsNull(_table.Cat3Column) ? string.Empty : (string)this[_table.Cat3Column]; }
                set { this[_table.Cat3Column] = value; }
            }

            public bool IsCat3Null() { return IsNull(_table.Cat3Column); }

            public void SetCat3Null() { this[_table.Cat3Column] = Convert.DBNull; }

            public string Cat4
            {
                get { return IsNull(_table.Cat4Column) ? string.Empty : (string)this[_table.Cat4Column]; }
                set { this[_table.Cat4Column] = value; }
            }

            public bool IsCat4Null() { return IsNull(_table.Cat4Column); }

            public void SetCat4Null() { this[_table.Cat4Column] = Convert.DBNull; }

            public string Cat5
            {
                get { return IsNull(_table.Cat5Column) ? string.Empty : (string)this[_table.Cat5Column]; }
                set { this[_table.Cat5Column] = value; }
            }

            public bool IsCat5Null() { return IsNull(_table.Cat5Column); }

            public void SetCat5Null() { this[_table.Cat5Column] = Convert.DBNull; }

            public string Cat6
            {
                get { return IsNull(_table.Cat6Column) ? string.Empty : (string)this[_table.Cat6Column]; }
                set { this[_table.Cat6Column] = value; }
            }

            public bool IsCat6Null() { return IsNull(_table.Cat6Column); }

            public void SetCat6Null() { this[_table.Cat6Column] = Convert.DBNull; }

            public string Department
            {
                get { return IsNull(_table.DepartmentColumn) ? string.Empty : (string)this[_table.DepartmentColumn]; }
                set { this[_table.DepartmentColumn] = value; }
            }

            public bool IsDepartmentNull() { return IsNull(_table.DepartmentColumn); }

            public void SetDepartmentNull() { this[_table.DepartmentColumn] = Convert.DBNull; }

            public string Desc1
            {
                get { return IsNull(_table.Desc1Column) ? string.Empty : (string)this[_table.Desc1Column]; }
                set { this[_table.Desc1Column] = value; }
            }

            public bool IsDesc1Null() { return IsNull(_table.Desc1Column); }

            public void SetDesc1Null() { this[_table.Desc1Column] = Convert.DBNull; }

            public string Desc2
            {
                get { return IsNull(_table.Desc2Column) ? string.Empty : (string)this[_table.Desc2Column]; }
                set { this[_table.Desc2Column] = value; }
            }

            public bool IsDesc2Null() { return IsNull(_table.Desc2Column); }

            public void SetDesc2Null() { this[_table.Desc2Column] = Convert.DBNull; }

            public string Desc3
            {
                get { return IsNull(_table.Desc3Column) ? string.Empty : (string)this[_table.Desc3Column]; }
                set { this[_table.Desc3Column] = value; }
            }

            public bool IsDesc3Null() { return IsNull(_table.Desc3Column); }

            public void SetDesc3Null() { this[_table.Desc3Column] = Convert.DBNull; }

            public string Desc4
            {
                get { return IsNull(_table.Desc4Column) ? string.Empty : (string)this[_table.Desc4Column]; }
                set { this[_table.Desc4Column] = value; }
            }

            public bool IsDesc4Null() { return IsNull(_table.Desc4Column); }

            public void SetDesc4Null() { this[_table.Desc4Column] = Convert.DBNull; }

            public string Desc5
            {
                get { return IsNull(_table.Desc5Column) ? string.Empty : (string)this[_table.Desc5Column]; }
                set { this[_table.Desc5Column] = value; }
            }

            public bool IsDesc5Null() { return IsNull(_table.Desc5Column); }

            public void SetDesc5Null() { this[_table.Desc5Column] = Convert.DBNull; }

            public string Desc6
            {
                get { return IsNull(_table.Desc6Column) ? string.Empty : (string)this[_table.Desc6Column]; }
                set { this[_table.Desc6Column] = value; }
            }

            public bool IsDesc6Null() { return IsNull(_table.Desc6Column); }

            public void SetDesc6Null() { this[_table.Desc6Column] = Convert.DBNull; }

            public decimal DisFactor
            {
                get { return IsNull(_table.DisFactorColumn) ? default(decimal) : (decimal)this[_table.DisFactorColumn]; }
                set { this[_table.DisFactorColumn] = value; }
            }

            public bool IsDisFactorNull() { return IsNull(_table.DisFactorColumn); }

            public void SetDisFactorNull() { this[_table.DisFactorColumn] = Convert.DBNull; }

            public string Division
            {
                get { return IsNull(_table.DivisionColumn) ? string.Empty : (string)this[_table.DivisionColumn]; }
                set { this[_table.DivisionColumn] = value; }
            }

            public bool IsDivisionNull() { return IsNull(_table.DivisionColumn); }

            public void SetDivisionNull() { this[_table.DivisionColumn] = Convert.DBNull; }

            public string Section
            {
                get { return IsNull(_table.SectionColumn) ? string.Empty : (string)this[_table.SectionColumn]; }
                set { this[_table.SectionColumn] = value; }
            }

            public bool IsSectionNull() { return IsNull(_table.SectionColumn); }

            public void SetSectionNull() { this[_table.SectionColumn] = Convert.DBNull; }

            public int LPBenefitExpDetailId
            {
                get { return IsNull(_table.LPBenefitExpDetailIdColumn) ? default(int) : (int)this[_table.LPBenefitExpDetailIdColumn]; }
                set { this[_table.LPBenefitExpDetailIdColumn] = value; }
            }

            public bool IsLPBenefitExpDetailIdNull() { return IsNull(_table.LPBenefitExpDetailIdColumn); }

            public void SetLPBenefitExpDetailIdNull() { this[_table.LPBenefitExpDetailIdColumn] = Convert.DBNull; }

            public decimal PntAmountSpend
            {
                get { return IsNull(_table.PntAmountSpendColumn) ? default(decimal) : (decimal)this[_table.PntAmountSpendColumn]; }
                set { this[_table.PntAmountSpendColumn] = value; }
            }

            public bool IsPntAmountSpendNull() { return IsNull(_table.PntAmountSpendColumn); }

            public void SetPntAmountSpendNull() { this[_table.PntAmountSpendColumn] = Convert.DBNull; }

            public decimal PntPointEarned
            {
                get { return IsNull(_table.PntPointEarnedColumn) ? default(decimal) : (decimal)this[_table.PntPointEarnedColumn]; }
                set { this[_table.PntPointEarnedColumn] = value; }
            }

            public bool IsPntPointEarnedNull() { return IsNull(_table.PntPointEarnedColumn); }

            public void SetPntPointEarnedNull() { this[_table.PntPointEarnedColumn] = Convert.DBNull; }
        }

        /// <summary>The AssortmentInclude table.</summary>
        [Serializable]
        public partial class AssortmentIncludeDataTable : TypedTableBase<AssortmentIncludeRow>
        {
            private DataColumn _columnArticle;
            private DataColumn _columnCat1;
            private DataColumn _columnCat2;
            private DataColumn _columnCat3;
            private DataColumn _columnCat4;
            private DataColumn _columnCat5;
            private DataColumn _columnCat6;
            private DataColumn _columnCat7;
            private DataColumn _columnCat8;
            private DataColumn _columnCreationDateFrom;
            private DataColumn _columnCreationDateTo;
            private DataColumn _columnDepartment;
            private DataColumn _columnDesc1;
            private DataColumn _columnDesc2;
            private DataColumn _columnDesc3;
            private DataColumn _columnDesc4;
            private DataColumn _columnDesc5;
            private DataColumn _columnDesc6;
            private DataColumn _columnDivision;
            private DataColumn _columnItemId;
            private DataColumn _columnItemRewardValue;
            private DataColumn _columnPriceRangeBasis;
            private DataColumn _columnPriceRangeFrom;
            private DataColumn _columnPriceRangeTo;
            private DataColumn _columnSection;

            public AssortmentIncludeDataTable()
            {
                TableName = "AssortmentInclude";
                _columnArticle = new DataColumn("Article", typeof(string));
                Columns.Add(_columnArticle);
                _columnCat1 = new DataColumn("Cat1", typeof(string));
                Columns.Add(_columnCat1);
                _columnCat2 = new DataColumn("Cat2", typeof(string));
                Columns.Add(_columnCat2);
                _columnCat3 = new DataColumn("Cat3", typeof(string));
                Columns.Add(_columnCat3);
                _columnCat4 = new DataColumn("Cat4", typeof(string));
                Columns.Add(_columnCat4);
                _columnCat5 = new DataColumn("Cat5", typeof(string));
                Columns.Add(_columnCat5);
                _columnCat6 = new DataColumn("Cat6", typeof(string));
                Columns.Add(_columnCat6);
                _columnCat7 = new DataColumn("Cat7", typeof(string));
                Columns.Add(_columnCat7);
                _columnCat8 = new DataColumn("Cat8", typeof(string));
                Columns.Add(_columnCat8);
                _columnCreationDateFrom = new DataColumn("CreationDateFrom", typeof(DateTime));
                Columns.Add(_columnCreationDateFrom);
                _columnCreationDateTo = new DataColumn("CreationDateTo", typeof(DateTime));
                Columns.Add(_columnCreationDateTo);
                _columnDepartment = new DataColumn("Department", typeof(string));
                Columns.Add(_columnDepartment);
                _columnDesc1 = new DataColumn("Desc1", typeof(string));
                Columns.Add(_columnDesc1);
                _columnDesc2 = new DataColumn("Desc2", typeof(string));
                Columns.Add(_columnDesc2);
                _columnDesc3 = new DataColumn("Desc3", typeof(string));
                Columns.Add(_columnDesc3);
                _columnDesc4 = new DataColumn("Desc4", typeof(string));
                Columns.Add(_columnDesc4);
                _columnDesc5 = new DataColumn("Desc5", typeof(string));
                Columns.Add(_columnDesc5);
                _columnDesc6 = new DataColumn("Desc6", typeof(string));
                Columns.Add(_columnDesc6);
                _columnDivision = new DataColumn("Division", typeof(string));
                Columns.Add(_columnDivision);
                _columnItemId = new DataColumn("ItemId", typeof(string));
                Columns.Add(_columnItemId);
                _columnItemRewardValue = new DataColumn("ItemRewardValue", typeof(decimal));
                Columns.Add(_columnItemRewardValue);
                _columnPriceRangeBasis = new DataColumn("PriceRangeBasis", typeof(string));
                Columns.Add(_columnPriceRangeBasis);
                _columnPriceRangeFrom = new DataColumn("PriceRangeFrom", typeof(decimal));
                Columns.Add(_columnPriceRangeFrom);
                _columnPriceRangeTo = new DataColumn("PriceRangeTo", typeof(decimal));
                Columns.Add(_columnPriceRangeTo);
                _columnSection = new DataColumn("Section", typeof(string));
                Columns.Add(_columnSection);
            }

            protected AssortmentIncludeDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                _columnArticle = Columns["Article"];
                _columnCat1 = Columns["Cat1"];
                _columnCat2 = Columns["Cat2"];
                _columnCat3 = Columns["Cat3"];
                _columnCat4 = Columns["Cat4"];
                _columnCat5 = Columns["Cat5"];
                _columnCat6 = Columns["Cat6"];
                _columnCat7 = Columns["Cat7"];
                _columnCat8 = Columns["Cat8"];
                _columnCreationDateFrom = Columns["CreationDateFrom"];
                _columnCreationDateTo = Columns["CreationDateTo"];
                _columnDepartment = Columns["Department"];
                _columnDesc1 = Columns["Desc1"];
                _columnDesc2 = Columns["Desc2"];
                _columnDesc3 = Columns["Desc3"];
                _columnDesc4 = Columns["Desc4"];
                _columnDesc5 = Columns["Desc5"];
                _columnDesc6 = Columns["Desc6"];
                _columnDivision = Columns["Division"];
                _columnItemId = Columns["ItemId"];
                _columnItemRewardValue = Columns["ItemRewardValue"];
                _columnPriceRangeBasis = Columns["PriceRangeBasis"];
                _columnPriceRangeFrom = Columns["PriceRangeFrom"];
                _columnPriceRangeTo = Columns["PriceRangeTo"];
                _columnSection = Columns["Section"];
            }

            public DataColumn ArticleColumn { get { return _columnArticle; } }
            public DataColumn Cat1Column { get { return _columnCat1; } }
            public DataColumn Cat2Column { get { return _columnCat2; } }
            public DataColumn Cat3Column { get { return _columnCat3; } }
            public DataColumn Cat4Column { get { return _columnCat4; } }
            public DataColumn Cat5Column { get { return _columnCat5; } }
            public DataColumn Cat6Column { get { return _columnCat6; } }
            public DataColumn Cat7Column { get { return _columnCat7; } }
            public DataColumn Cat8Column { get { return _columnCat8; } }
            public DataColumn CreationDateFromColumn { get { return _columnCreationDateFrom; } }
            public DataColumn CreationDateToColumn { get { return _columnCreationDateTo; } }
            public DataColumn DepartmentColumn { get { return _columnDepartment; } }
            public DataColumn Desc1Column { get { return _columnDesc1; } }
            public DataColumn Desc2Column { get { return _columnDesc2; } }
            public DataColumn Desc3Column { get { return _columnDesc3; } }
            public DataColumn Desc4Column { get { return _columnDesc4; } }
            public DataColumn Desc5Column { get { return _columnDesc5; } }
            public DataColumn Desc6Column { get { return _columnDesc6; } }
            public DataColumn DivisionColumn { get { return _columnDivision; } }
            public DataColumn ItemIdColumn { get { return _columnItemId; } }
            public DataColumn ItemRewardValueColumn { get { return _columnItemRewardValue; } }
            public DataColumn PriceRangeBasisColumn { get { return _columnPriceRangeBasis; } }
            public DataColumn PriceRangeFromColumn { get { return _columnPriceRangeFrom; } }
            public DataColumn PriceRangeToColumn { get { return _columnPriceRangeTo; } }
            public DataColumn SectionColumn { get { return _columnSection; } }

            public int Count { get { return Rows.Count; } }

            public AssortmentIncludeRow this[int index] { get { return (AssortmentIncludeRow)Rows[index]; } }

            public AssortmentIncludeRow NewAssortmentIncludeRow() { return (AssortmentIncludeRow)NewRow(); }

            public void AddAssortmentIncludeRow(AssortmentIncludeRow row) { Rows.Add(row); }

            public void RemoveAssortmentIncludeRow(AssortmentIncludeRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                AssortmentIncludeDataTable clone = (AssortmentIncludeDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new AssortmentIncludeDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AssortmentIncludeRow(builder); }

            protected override Type GetRowType() { return typeof(AssortmentIncludeRow); }
        }

        /// <summary>A row of the AssortmentInclude table.</summary>
        public partial class AssortmentIncludeRow : DataRow
        {
            private readonly AssortmentIncludeDataTable _table;

            internal AssortmentIncludeRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (AssortmentIncludeDataTable)Table;
            }

            public string Article
            {
                get { return IsNull(_table.ArticleColumn) ? string.Empty : (string)this[_table.ArticleColumn]; }
                set { this[_table.ArticleColumn] = value; }
            }

            public bool IsArticleNull() { return IsNull(_table.ArticleColumn); }

            public void SetArticleNull() { this[_table.ArticleColumn] = Convert.DBNull; }

            public string Cat1
            {
                get { return IsNull(_table.Cat1Column) ? string.Empty : (string)this[_table.Cat1Column]; }
                set { this[_table.Cat1Column] = value; }
            }

            public bool IsCat1Null() { return IsNull(_table.Cat1Column); }

            public void SetCat1Null() { this[_table.Cat1Column] = Convert.DBNull; }

            public string Cat2
            {
                get { return IsNull(_table.Cat2Column) ? string.Empty : (string)this[_table.Cat2Column]; }
                set { this[_table.Cat2Column] = value; }
            }

            public bool IsCat2Null() { return IsNull(_table.Cat2Column); }

            public void SetCat2Null() { this[_table.Cat2Column] = Convert.DBNull; }

            public string Cat3
            {
                get { return IsNull(_table.Cat3Column) ? string.Empty : (string)this[_table.Cat3Column]; }
                set { this[_table.Cat3Column] = value; }
            }

            public bool IsCat3Null() { return IsNull(_table.Cat3Column); }

            public void SetCat3Null() { this[_table.Cat3Column] = Convert.DBNull; }

            public string Cat4
            {
                get { return IsNull(_table.Cat4Column) ? string.Empty : (string)this[_table.Cat4Column]; }
                set { this[_table.Cat4Column] = value; }
            }

            public bool IsCat4Null() { return IsNull(_table.Cat4Column); }

            public void SetCat4Null() { this[_table.Cat4Column] = Convert.DBNull; }

            public string Cat5
            {
                get { return IsNull(_table.Cat5Column) ? string.Empty : (string)this[_table.Cat5Column]; }
                set { this[_table.Cat5Column] = value; }
            }

            public bool IsCat5Null() { return IsNull(_table.Cat5Column); }

            public void SetCat5Null() { this[_table.Cat5Column] = Convert.DBNull; }

            public string Cat6
            {
                get { return IsNull(_table.Cat6Column) ? string.Empty : (string)this[_table.Cat6Column]; }
                set { this[_table.Cat6Column] = value; }
            }

            public bool IsCat6Null() { return IsNull(_table.Cat6Column); }

            public void SetCat6Null() { this[_table.Cat6Column] = Convert.DBNull; }

            public string Cat7
            {
                get { return IsNull(_table.Cat7Column) ? string.Empty : (string)this[_table.Cat7Column]; }
                set { this[_table.Cat7Column] = value; }
            }

            public bool IsCat7Null() { return IsNull(_table.Cat7Column); }

            public void SetCat7Null() { this[_table.Cat7Column] = Convert.DBNull; }

            public string Cat8
            {
                get { return IsNull(_table.Cat8Column) ? string.Empty : (string)this[_table.Cat8Column]; }
                set { this[_table.Cat8Column] = value; }
            }

            public bool IsCat8Null() { return IsNull(_table.Cat8Column); }

            public void SetCat8Null() { this[_table.Cat8Column] = Convert.DBNull; }

            public DateTime CreationDateFrom
            {
                get { return IsNull(_table.CreationDateFromColumn) ? default(DateTime) : (DateTime)this[_table.CreationDateFromColumn]; }
                set { this[_table.CreationDateFromColumn] = value; }
            }

            public bool IsCreationDateFromNull() { return IsNull(_table.CreationDateFromColumn); }

            public void SetCreationDateFromNull() { this[_table.CreationDateFromColumn] = Convert.DBNull; }

            public DateTime CreationDateTo
            {
                get { return IsNull(_table.CreationDateToColumn) ? default(DateTime) : (DateTime)this[_table.CreationDateToColumn]; }
                set { this[_table.CreationDateToColumn] = value; }
            }

            public bool IsCreationDateToNull() { return IsNull(_table.CreationDateToColumn); }

            public void SetCreationDateToNull() { this[_table.CreationDateToColumn] = Convert.DBNull; }

            public string Department
            {
                get { return IsNull(_table.DepartmentColumn) ? string.Empty : (string)this[_table.DepartmentColumn]; }
                set { this[_table.DepartmentColumn] = value; }
            }

            public bool IsDepartmentNull() { return IsNull(_table.DepartmentColumn); }

            public void SetDepartmentNull() { this[_table.DepartmentColumn] = Convert.DBNull; }

            public string Desc1
            {
                get { return IsNull(_table.Desc1Column) ? string.Empty : (string)this[_table.Desc1Column]; }
                set { this[_table.Desc1Column] = value; }
            }

            public bool IsDesc1Null() { return IsNull(_table.Desc1Column); }

            public void SetDesc1Null() { this[_table.Desc1Column] = Convert.DBNull; }

            public string Desc2
            {
                get { return IsNull(_table.Desc2Column) ? string.Empty : (string)this[_table.Desc2Column]; }
                set { this[_table.Desc2Column] = value; }
            }

            public bool IsDesc2Null() { return IsNull(_table.Desc2Column); }

            public void SetDesc2Null() { this[_table.Desc2Column] = Convert.DBNull; }

            public string Desc3
            {
                get { return IsNull(_table.Desc3Column) ? string.Empty : (string)this[_table.Desc3Column]; }
                set { this[_table.Desc3Column] = value; }
            }

            public bool IsDesc3Null() { return IsNull(_table.Desc3Column); }

            public void SetDesc3Null() { this[_table.Desc3Column] = Convert.DBNull; }

            public string Desc4
            {
                get { return IsNull(_table.Desc4Column) ? string.Empty : (string)this[_table.Desc4Column]; }
                set { this[_table.Desc4Column] = value; }
            }

            public bool IsDesc4Null() { return IsNull(_table.Desc4Column); }

            public void SetDesc4Null() { this[_table.Desc4Column] = Convert.DBNull; }

            public string Desc5
            {
                get { return IsNull(_table.Desc5Column) ? string.Empty : (string)this[_table.Desc5Column]; }
                set { this[_table.Desc5Column] = value; }
            }

            public bool IsDesc5Null() { return IsNull(_table.Desc5Column); }

            public void SetDesc5Null() { this[_table.Desc5Column] = Convert.DBNull; }

            public string Desc6
            {
                get { return IsNull(_table.Desc6Column) ? string.Empty : (string)this[_table.Desc6Column]; }
                set { this[_table.Desc6Column] = value; }
            }

            public bool IsDesc6Null() { return IsNull(_table.Desc6Column); }

            public void SetDesc6Null() { this[_table.Desc6Column] = Convert.DBNull; }

            public string Division
            {
                get { return IsNull(_table.DivisionColumn) ? string.Empty : (string)this[_table.DivisionColumn]; }
                set { this[_table.DivisionColumn] = value; }
            }

            public bool IsDivisionNull() { return IsNull(_table.DivisionColumn); }

            public void SetDivisionNull() { this[_table.DivisionColumn] = Convert.DBNull; }

            public string ItemId
            {
                get { return IsNull(_table.ItemIdColumn) ? string.Empty : (string)this[_table.ItemIdColumn]; }
                set { this[_table.ItemIdColumn] = value; }
            }

            public bool IsItemIdNull() { return IsNull(_table.ItemIdColumn); }

            public void SetItemIdNull() { this[_table.ItemIdColumn] = Convert.DBNull; }

            public decimal ItemRewardValue
            {
                get { return IsNull(_table.ItemRewardValueColumn) ? default(decimal) : (decimal)this[_table.ItemRewardValueColumn]; }
                set { this[_table.ItemRewardValueColumn] = value; }
            }

            public bool IsItemRewardValueNull() { return IsNull(_table.ItemRewardValueColumn); }

            public void SetItemRewardValueNull() { this[_table.ItemRewardValueColumn] = Convert.DBNull; }

            public string PriceRangeBasis
            {
                get { return IsNull(_table.PriceRangeBasisColumn) ? string.Empty : (string)this[_table.PriceRangeBasisColumn]; }
                set { this[_table.PriceRangeBasisColumn] = value; }
            }

            public bool IsPriceRangeBasisNull() { return IsNull(_table.PriceRangeBasisColumn); }

            public void SetPriceRangeBasisNull() { this[_table.PriceRangeBasisColumn] = Convert.DBNull; }

            public decimal PriceRangeFrom
            {
                get { return IsNull(_table.PriceRangeFromColumn) ? default(decimal) : (decimal)this[_table.PriceRangeFromColumn]; }
                set { this[_table.PriceRangeFromColumn] = value; }
            }

            public bool IsPriceRangeFromNull() { return IsNull(_table.PriceRangeFromColumn); }

            public void SetPriceRangeFromNull() { this[_table.PriceRangeFromColumn] = Convert.DBNull; }

            public decimal PriceRangeTo
            {
                get { return IsNull(_table.PriceRangeToColumn) ? default(decimal) : (decimal)this[_table.PriceRangeToColumn]; }
                set { this[_table.PriceRangeToColumn] = value; }
            }

            public bool IsPriceRangeToNull() { return IsNull(_table.PriceRangeToColumn); }

            public void SetPriceRangeToNull() { this[_table.PriceRangeToColumn] = Convert.DBNull; }

            public string Section
            {
                get { return IsNull(_table.SectionColumn) ? string.Empty : (string)this[_table.SectionColumn]; }
                set { this[_table.SectionColumn] = value; }
            }

            public bool IsSectionNull() { return IsNull(_table.SectionColumn); }

            public void SetSectionNull() { this[_table.SectionColumn] = Convert.DBNull; }
        }

        /// <summary>The AssortmentExclude table.</summary>
        [Serializable]
        public partial class AssortmentExcludeDataTable : TypedTableBase<AssortmentExcludeRow>
        {
            private DataColumn _columnArticle;
            private DataColumn _columnCat1;
            private DataColumn _columnCat2;
            private DataColumn _columnCat3;
            private DataColumn _columnCat4;
            private DataColumn _columnCat5;
            private DataColumn _columnCat6;
            private DataColumn _columnCat7;
            private DataColumn _columnCat8;
            private DataColumn _columnCreationDateFrom;
            private DataColumn _columnCreationDateTo;
            private DataColumn _columnDepartment;
            private DataColumn _columnDesc1;
            private DataColumn _columnDesc2;
            private DataColumn _columnDesc3;
            private DataColumn _columnDesc4;
            private DataColumn _columnDesc5;
            private DataColumn _columnDesc6;
            private DataColumn _columnDivision;
            private DataColumn _columnItemId;
            private DataColumn _columnPriceRangeBasis;
            private DataColumn _columnPriceRangeFrom;
            private DataColumn _columnPriceRangeTo;
            private DataColumn _columnSection;

            public AssortmentExcludeDataTable()
            {
                TableName = "AssortmentExclude";
                _columnArticle = new DataColumn("Article", typeof(string));
                Columns.Add(_columnArticle);
                _columnCat1 = new DataColumn("Cat1", typeof(string));
                Columns.Add(_columnCat1);
                _columnCat2 = new DataColumn("Cat2", typeof(string));
                Columns.Add(_columnCat2);
                _columnCat3 = new DataColumn("Cat3", typeof(string));
                Columns.Add(_columnCat3);
                _columnCat4 = new DataColumn("Cat4", typeof(string));
                Columns.Add(_columnCat4);
                _columnCat5 = new DataColumn("Cat5", typeof(string));
                Columns.Add(_columnCat5);
                _columnCat6 = new DataColumn("Cat6", typeof(string));
                Columns.Add(_columnCat6);
                _columnCat7 = new DataColumn("Cat7", typeof(string));
                Columns.Add(_columnCat7);
                _columnCat8 = new DataColumn("Cat8", typeof(string));
                Columns.Add(_columnCat8);
                _columnCreationDateFrom = new DataColumn("CreationDateFrom", typeof(DateTime));
                Columns.Add(_columnCreationDateFrom);
                _columnCreationDateTo = new DataColumn("CreationDateTo", typeof(DateTime));
                Columns.Add(_columnCreationDateTo);
                _columnDepartment = new DataColumn("Department", typeof(string));
                Columns.Add(_columnDepartment);
                _columnDesc1 = new DataColumn("Desc1", typeof(string));
                Columns.Add(_columnDesc1);
                _columnDesc2 = new DataColumn("Desc2", typeof(string));
                Columns.Add(_columnDesc2);
                _columnDesc3 = new DataColumn("Desc3", typeof(string));
                Columns.Add(_columnDesc3);
                _columnDesc4 = new DataColumn("Desc4", typeof(string));
                Columns.Add(_columnDesc4);
                _columnDesc5 = new DataColumn("Desc5", typeof(string));
                Columns.Add(_columnDesc5);
                _columnDesc6 = new DataColumn("Desc6", typeof(string));
                Columns.Add(_columnDesc6);
                _columnDivision = new DataColumn("Division", typeof(string));
                Columns.Add(_columnDivision);
                _columnItemId = new DataColumn("ItemId", typeof(string));
                Columns.Add(_columnItemId);
                _columnPriceRangeBasis = new DataColumn("PriceRangeBasis", typeof(string));
                Columns.Add(_columnPriceRangeBasis);
                _columnPriceRangeFrom = new DataColumn("PriceRangeFrom", typeof(decimal));
                Columns.Add(_columnPriceRangeFrom);
                _columnPriceRangeTo = new DataColumn("PriceRangeTo", typeof(decimal));
                Columns.Add(_columnPriceRangeTo);
                _columnSection = new DataColumn("Section", typeof(string));
                Columns.Add(_columnSection);
            }

            protected AssortmentExcludeDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                _columnArticle = Columns["Article"];
                _columnCat1 = Columns["Cat1"];
                _columnCat2 = Columns["Cat2"];
                _columnCat3 = Columns["Cat3"];
                _columnCat4 = Columns["Cat4"];
                _columnCat5 = Columns["Cat5"];
                _columnCat6 = Columns["Cat6"];
                _columnCat7 = Columns["Cat7"];
                _columnCat8 = Columns["Cat8"];
                _columnCreationDateFrom = Columns["CreationDateFrom"];
                _columnCreationDateTo = Columns["CreationDateTo"];
                _columnDepartment = Columns["Department"];
                _columnDesc1 = Columns["Desc1"];
                _columnDesc2 = Columns["Desc2"];
                _columnDesc3 = Columns["Desc3"];
                _columnDesc4 = Columns["Desc4"];
                _columnDesc5 = Columns["Desc5"];
                _columnDesc6 = Columns["Desc6"];
                _columnDivision = Columns["Division"];
                _columnItemId = Columns["ItemId"];
                _columnPriceRangeBasis = Columns["PriceRangeBasis"];
                _columnPriceRangeFrom = Columns["PriceRangeFrom"];
                _columnPriceRangeTo = Columns["PriceRangeTo"];
                _columnSection = Columns["Section"];
            }

            public DataColumn ArticleColumn { get { return _columnArticle; } }
            public DataColumn Cat1Column { get { return _columnCat1; } }
            public DataColumn Cat2Column { get { return _columnCat2; } }
            public DataColumn Cat3Column { get { return _columnCat3; } }
            public DataColumn Cat4Column { get { return _columnCat4; } }
            public DataColumn Cat5Column { get { return _columnCat5; } }
            public DataColumn Cat6Column { get { return _columnCat6; } }
            public DataColumn Cat7Column { get { return _columnCat7; } }
            public DataColumn Cat8Column { get { return _columnCat8; } }
            public DataColumn CreationDateFromColumn { get { return _columnCreationDateFrom; } }
            public DataColumn CreationDateToColumn { get { return _columnCreationDateTo; } }
            public DataColumn DepartmentColumn { get { return _columnDepartment; } }
            public DataColumn Desc1Column { get { return _columnDesc1; } }
            public DataColumn Desc2Column { get { return _columnDesc2; } }
            public DataColumn Desc3Column { get { return _columnDesc3; } }
            public DataColumn Desc4Column { get { return _columnDesc4; } }
            public DataColumn Desc5Column { get { return _columnDesc5; } }
            public DataColumn Desc6Column { get { return _columnDesc6; } }
            public DataColumn DivisionColumn { get { return _columnDivision; } }
            public DataColumn ItemIdColumn { get { return _columnItemId; } }
            public DataColumn PriceRangeBasisColumn { get { return _columnPriceRangeBasis; } }
            public DataColumn PriceRangeFromColumn { get { return _columnPriceRangeFrom; } }
            public DataColumn PriceRangeToColumn { get { return _columnPriceRangeTo; } }
            public DataColumn SectionColumn { get { return _columnSection; } }

            public int Count { get { return Rows.Count; } }

            public AssortmentExcludeRow this[int index] { get { return (AssortmentExcludeRow)Rows[index]; } }

            public AssortmentExcludeRow NewAssortmentExcludeRow() { return (AssortmentExcludeRow)NewRow(); }

            public void AddAssortmentExcludeRow(AssortmentExcludeRow row) { Rows.Add(row); }

            public void RemoveAssortmentExcludeRow(AssortmentExcludeRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                AssortmentExcludeDataTable clone = (AssortmentExcludeDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new AssortmentExcludeDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AssortmentExcludeRow(builder); }

            protected override Type GetRowType() { return typeof(AssortmentExcludeRow); }
        }

        /// <summary>A row of the AssortmentExclude table.</summary>
        public partial class AssortmentExcludeRow : DataRow
        {
            private readonly AssortmentExcludeDataTable _table;

            internal AssortmentExcludeRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (AssortmentExcludeDataTable)Table;
            }

            public string Article
            {
                get { return IsNull(_table.ArticleColumn) ? string.Empty : (string)this[_table.ArticleColumn]; }
                set { this[_table.ArticleColumn] = value; }
            }

            public bool IsArticleNull() { return IsNull(_table.ArticleColumn); }

            public void SetArticleNull() { this[_table.ArticleColumn] = Convert.DBNull; }

            public string Cat1
            {
                get { return IsNull(_table.Cat1Column) ? string.Empty : (string)this[_table.Cat1Column]; }
                set { this[_table.Cat1Column] = value; }
            }

            public bool IsCat1Null() { return IsNull(_table.Cat1Column); }

            public void SetCat1Null() { this[_table.Cat1Column] = Convert.DBNull; }

            public string Cat2
            {
                get { return IsNull(_table.Cat2Column) ? string.Empty : (string)this[_table.Cat2Column]; }
                set { this[_table.Cat2Column] = value; }
            }

            public bool IsCat2Null() { return IsNull(_table.Cat2Column); }

            public void SetCat2Null() { this[_table.Cat2Column] = Convert.DBNull; }

            public string Cat3
            {
                get { return IsNull(_table.Cat3Column) ? string.Empty : (string)this[_table.Cat3Column]; }
                set { this[_table.Cat3Column] = value; }
            }

            public bool IsCat3Null() { return IsNull(_table.Cat3Column); }

            public void SetCat3Null() { this[_table.Cat3Column] = Convert.DBNull; }

            public string Cat4
            {
                get { return IsNull(_table.Cat4Column) ? string.Empty : (string)this[_table.Cat4Column]; }
                set { this[_table.Cat4Column] = value; }
            }

            public bool IsCat4Null() { return IsNull(_table.Cat4Column); }

            public void SetCat4Null() { this[_table.Cat4Column] = Convert.DBNull; }

            public string Cat5
            {
                get { return IsNull(_table.Cat5Column) ? string.Empty : (string)this[_table.Cat5Column]; }
                set { this[_table.Cat5Column] = value; }
            }

            public bool IsCat5Null() { return IsNull(_table.Cat5Column); }

            public void SetCat5Null() { this[_table.Cat5Column] = Convert.DBNull; }

            public string Cat6
            {
                get { return IsNull(_table.Cat6Column) ? string.Empty : (string)this[_table.Cat6Column]; }
                set { this[_table.Cat6Column] = value; }
            }

            public bool IsCat6Null() { return IsNull(_table.Cat6Column); }

            public void SetCat6Null() { this[_table.Cat6Column] = Convert.DBNull; }

            public string Cat7
            {
                get { return IsNull(_table.Cat7Column) ? string.Empty : (string)this[_table.Cat7Column]; }
                set { this[_table.Cat7Column] = value; }
            }

            public bool IsCat7Null() { return IsNull(_table.Cat7Column); }

            public void SetCat7Null() { this[_table.Cat7Column] = Convert.DBNull; }

            public string Cat8
            {
                get { return IsNull(_table.Cat8Column) ? string.Empty : (string)this[_table.Cat8Column]; }
                set { this[_table.Cat8Column] = value; }
            }

            public bool IsCat8Null() { return IsNull(_table.Cat8Column); }

            public void SetCat8Null() { this[_table.Cat8Column] = Convert.DBNull; }

            public DateTime CreationDateFrom
            {
                get { return IsNull(_table.CreationDateFromColumn) ? default(DateTime) : (DateTime)this[_table.CreationDateFromColumn]; }
                set { this[_table.CreationDateFromColumn] = value; }
            }

            public bool IsCreationDateFromNull() { return IsNull(_table.CreationDateFromColumn); }

            public void SetCreationDateFromNull() { this[_table.CreationDateFromColumn] = Convert.DBNull; }

            public DateTime CreationDateTo
            {
                get { return IsNull(_table.CreationDateToColumn) ? default(DateTime) : (DateTime)this[_table.CreationDateToColumn]; }
                set { this[_table.CreationDateToColumn] = value; }
            }

            public bool IsCreationDateToNull() { return IsNull(_table.CreationDateToColumn); }

            public void SetCreationDateToNull() { this[_table.CreationDateToColumn] = Convert.DBNull; }

            public string Department
            {
                get { return IsNull(_table.DepartmentColumn) ? string.Empty : (string)this[_table.DepartmentColumn]; }
                set { this[_table.DepartmentColumn] = value; }
            }

            public bool IsDepartmentNull() { return IsNull(_table.DepartmentColumn); }

            public void SetDepartmentNull() { this[_table.DepartmentColumn] = Convert.DBNull; }

            public string Desc1
            {
                get { return IsNull(_table.Desc1Column) ? string.Empty : (string)this[_table.Desc1Column]; }
                set { this[_table.Desc1Column] = value; }
            }

            public bool IsDesc1Null() { return IsNull(_table.Desc1Column); }

            public void SetDesc1Null() { this[_table.Desc1Column] = Convert.DBNull; }

            public string Desc2
            {
                get { return IsNull(_table.Desc2Column) ? string.Empty : (string)this[_table.Desc2Column]; }
                set { this[_table.Desc2Column] = value; }
            }

            public bool IsDesc2Null() { return IsNull(_table.Desc2Column); }

            public void SetDesc2Null() { this[_table.Desc2Column] = Convert.DBNull; }

            public string Desc3
            {
                get { return IsNull(_table.Desc3Column) ? string.Empty : (string)this[_table.Desc3Column]; }
                set { this[_table.Desc3Column] = value; }
            }

            public bool IsDesc3Null() { return IsNull(_table.Desc3Column); }

            public void SetDesc3Null() { this[_table.Desc3Column] = Convert.DBNull; }

            public string Desc4
            {
                get { return IsNull(_table.Desc4Column) ? string.Empty : (string)this[_table.Desc4Column]; }
                set { this[_table.Desc4Column] = value; }
            }

            public bool IsDesc4Null() { return IsNull(_table.Desc4Column); }

            public void SetDesc4Null() { this[_table.Desc4Column] = Convert.DBNull; }

            public string Desc5
            {
                get { return IsNull(_table.Desc5Column) ? string.Empty : (string)this[_table.Desc5Column]; }
                set { this[_table.Desc5Column] = value; }
            }

            public bool IsDesc5Null() { return IsNull(_table.Desc5Column); }

            public void SetDesc5Null() { this[_table.Desc5Column] = Convert.DBNull; }

            public string Desc6
            {
                get { return IsNull(_table.Desc6Column) ? string.Empty : (string)this[_table.Desc6Column]; }
                set { this[_table.Desc6Column] = value; }
            }

            public bool IsDesc6Null() { return IsNull(_table.Desc6Column); }

            public void SetDesc6Null() { this[_table.Desc6Column] = Convert.DBNull; }

            public string Division
            {
                get { return IsNull(_table.DivisionColumn) ? string.Empty : (string)this[_table.DivisionColumn]; }
                set { this[_table.DivisionColumn] = value; }
            }

            public bool IsDivisionNull() { return IsNull(_table.DivisionColumn); }

            public void SetDivisionNull() { this[_table.DivisionColumn] = Convert.DBNull; }

            public string ItemId
            {
                get { return IsNull(_table.ItemIdColumn) ? string.Empty : (string)this[_table.ItemIdColumn]; }
                set { this[_table.ItemIdColumn] = value; }
            }

            public bool IsItemIdNull() { return IsNull(_table.ItemIdColumn); }

            public void SetItemIdNull() { this[_table.ItemIdColumn] = Convert.DBNull; }

            public string PriceRangeBasis
            {
                get { return IsNull(_table.PriceRangeBasisColumn) ? string.Empty : (string)this[_table.PriceRangeBasisColumn]; }
                set { this[_table.PriceRangeBasisColumn] = value; }
            }

            public bool IsPriceRangeBasisNull() { return IsNull(_table.PriceRangeBasisColumn); }

            public void SetPriceRangeBasisNull() { this[_table.PriceRangeBasisColumn] = Convert.DBNull; }

            public decimal PriceRangeFrom
            {
                get { return IsNull(_table.PriceRangeFromColumn) ? default(decimal) : (decimal)this[_table.PriceRangeFromColumn]; }
                set { this[_table.PriceRangeFromColumn] = value; }
            }

            public bool IsPriceRangeFromNull() { return IsNull(_table.PriceRangeFromColumn); }

            public void SetPriceRangeFromNull() { this[_table.PriceRangeFromColumn] = Convert.DBNull; }

            public decimal PriceRangeTo
            {
                get { return IsNull(_table.PriceRangeToColumn) ? default(decimal) : (decimal)this[_table.PriceRangeToColumn]; }
                set { this[_table.PriceRangeToColumn] = value; }
            }

            public bool IsPriceRangeToNull() { return IsNull(_table.PriceRangeToColumn); }

            public void SetPriceRangeToNull() { this[_table.PriceRangeToColumn] = Convert.DBNull; }

            public string Section
            {
                get { return IsNull(_table.SectionColumn) ? string.Empty : (string)this[_table.SectionColumn]; }
                set { this[_table.SectionColumn] = value; }
            }

            public bool IsSectionNull() { return IsNull(_table.SectionColumn); }

            public void SetSectionNull() { this[_table.SectionColumn] = Convert.DBNull; }
        }

        /// <summary>The PromoSlab table.</summary>
        [Serializable]
        public partial class PromoSlabDataTable : TypedTableBase<PromoSlabRow>
        {
            private DataColumn _columnSlabRangeTo;
            private DataColumn _columnSimpleFactor;
            private DataColumn _columnSlabRangeFrom;

            public PromoSlabDataTable()
            {
                TableName = "PromoSlab";
                _columnSlabRangeTo = new DataColumn("SlabRangeTo", typeof(decimal));
                Columns.Add(_columnSlabRangeTo);
                _columnSimpleFactor = new DataColumn("SimpleFactor", typeof(int));
                _columnSimpleFactor.DefaultValue = 0;
                Columns.Add(_columnSimpleFactor);
                _columnSlabRangeFrom = new DataColumn("SlabRangeFrom", typeof(decimal));
                _columnSlabRangeFrom.DefaultValue = 0m;
                Columns.Add(_columnSlabRangeFrom);
            }

            protected PromoSlabDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                _columnSlabRangeTo = Columns["SlabRangeTo"];
                _columnSimpleFactor = Columns["SimpleFactor"];
                _columnSlabRangeFrom = Columns["SlabRangeFrom"];
            }

            public DataColumn SlabRangeToColumn { get { return _columnSlabRangeTo; } }
            public DataColumn SimpleFactorColumn { get { return _columnSimpleFactor; } }
            public DataColumn SlabRangeFromColumn { get { return _columnSlabRangeFrom; } }

            public int Count { get { return Rows.Count; } }

            public PromoSlabRow this[int index] { get { return (PromoSlabRow)Rows[index]; } }

            public PromoSlabRow NewPromoSlabRow() { return (PromoSlabRow)NewRow(); }

            public void AddPromoSlabRow(PromoSlabRow row) { Rows.Add(row); }

            public void RemovePromoSlabRow(PromoSlabRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                PromoSlabDataTable clone = (PromoSlabDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new PromoSlabDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new PromoSlabRow(builder); }

            protected override Type GetRowType() { return typeof(PromoSlabRow); }
        }

        /// <summary>A row of the PromoSlab table.</summary>
        public partial class PromoSlabRow : DataRow
        {
            private readonly PromoSlabDataTable _table;

            internal PromoSlabRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (PromoSlabDataTable)Table;
            }

            public decimal SlabRangeTo
            {
                get { return IsNull(_table.SlabRangeToColumn) ? default(decimal) : (decimal)this[_table.SlabRangeToColumn]; }
                set { this[_table.SlabRangeToColumn] = value; }
            }

            public bool IsSlabRangeToNull() { return IsNull(_table.SlabRangeToColumn); }

            public void SetSlabRangeToNull() { this[_table.SlabRangeToColumn] = Convert.DBNull; }

            public int SimpleFactor
            {
                get { return IsNull(_table.SimpleFactorColumn) ? default(int) : (int)this[_table.SimpleFactorColumn]; }
                set { this[_table.SimpleFactorColumn] = value; }
            }

            public bool IsSimpleFactorNull() { return IsNull(_table.SimpleFactorColumn); }

            public void SetSimpleFactorNull() { this[_table.SimpleFactorColumn] = Convert.DBNull; }

            public decimal SlabRangeFrom
            {
                get { return IsNull(_table.SlabRangeFromColumn) ? default(decimal) : (decimal)this[_table.SlabRangeFromColumn]; }
                set { this[_table.SlabRangeFromColumn] = value; }
            }

            public bool IsSlabRangeFromNull() { return IsNull(_table.SlabRangeFromColumn); }

            public void SetSlabRangeFromNull() { this[_table.SlabRangeFromColumn] = Convert.DBNull; }
        }

        /// <summary>The PromoBuy table.</summary>
        [Serializable]
        public partial class PromoBuyDataTable : TypedTableBase<PromoBuyRow>
        {
            private DataColumn _columnAssortmentId;
            private DataColumn _columnFactor;

            public PromoBuyDataTable()
            {
                TableName = "PromoBuy";
                _columnAssortmentId = new DataColumn("AssortmentId", typeof(string));
                Columns.Add(_columnAssortmentId);
                _columnFactor = new DataColumn("Factor", typeof(decimal));
                _columnFactor.DefaultValue = 0m;
                Columns.Add(_columnFactor);
            }

            protected PromoBuyDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                _columnAssortmentId = Columns["AssortmentId"];
                _columnFactor = Columns["Factor"];
            }

            public DataColumn AssortmentIdColumn { get { return _columnAssortmentId; } }
            public DataColumn FactorColumn { get { return _columnFactor; } }

            public int Count { get { return Rows.Count; } }

            public PromoBuyRow this[int index] { get { return (PromoBuyRow)Rows[index]; } }

            public PromoBuyRow NewPromoBuyRow() { return (PromoBuyRow)NewRow(); }

            public void AddPromoBuyRow(PromoBuyRow row) { Rows.Add(row); }

            public void RemovePromoBuyRow(PromoBuyRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                PromoBuyDataTable clone = (PromoBuyDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new PromoBuyDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new PromoBuyRow(builder); }

            protected override Type GetRowType() { return typeof(PromoBuyRow); }
        }

        /// <summary>A row of the PromoBuy table.</summary>
        public partial class PromoBuyRow : DataRow
        {
            private readonly PromoBuyDataTable _table;

            internal PromoBuyRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (PromoBuyDataTable)Table;
            }

            public string AssortmentId
            {
                get { return IsNull(_table.AssortmentIdColumn) ? string.Empty : (string)this[_table.AssortmentIdColumn]; }
                set { this[_table.AssortmentIdColumn] = value; }
            }

            public bool IsAssortmentIdNull() { return IsNull(_table.AssortmentIdColumn); }

            public void SetAssortmentIdNull() { this[_table.AssortmentIdColumn] = Convert.DBNull; }

            public decimal Factor
            {
                get { return IsNull(_table.FactorColumn) ? default(decimal) : (decimal)this[_table.FactorColumn]; }
                set { this[_table.FactorColumn] = value; }
            }

            public bool IsFactorNull() { return IsNull(_table.FactorColumn); }

            public void SetFactorNull() { this[_table.FactorColumn] = Convert.DBNull; }
        }

        /// <summary>The POSOrderItems table.</summary>
        [Serializable]
        public partial class POSOrderItemsDataTable : TypedTableBase<POSOrderItemsRow>
        {
            private DataColumn _columnDeliverQty;
            private DataColumn _columnSalespersonId;
            private DataColumn _columnItemId;
            private DataColumn _columnOrderNo;
            private DataColumn _columnPOSOrderId;
            private DataColumn _columnPOSOrderItemId;
            private DataColumn _columnRate;
            private DataColumn _columnSalesPersonName;

            public POSOrderItemsDataTable()
            {
                TableName = "POSOrderItems";
                _columnDeliverQty = new DataColumn("DeliverQty", typeof(decimal));
                _columnDeliverQty.DefaultValue = 0m;
                Columns.Add(_columnDeliverQty);
                _columnSalespersonId = new DataColumn("SalespersonId", typeof(int));
                Columns.Add(_columnSalespersonId);
                _columnItemId = new DataColumn("ItemId", typeof(string));
                Columns.Add(_columnItemId);
                _columnOrderNo = new DataColumn("OrderNo", typeof(string));
                Columns.Add(_columnOrderNo);
                _columnPOSOrderId = new DataColumn("POSOrderId", typeof(int));
                Columns.Add(_columnPOSOrderId);
                _columnPOSOrderItemId = new DataColumn("POSOrderItemId", typeof(int));
                Columns.Add(_columnPOSOrderItemId);
                _columnRate = new DataColumn("Rate", typeof(decimal));
                _columnRate.DefaultValue = 0m;
                Columns.Add(_columnRate);
                _columnSalesPersonName = new DataColumn("SalesPersonName", typeof(string));
                Columns.Add(_columnSalesPersonName);
            }

            protected POSOrderItemsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                _columnDeliverQty = Columns["DeliverQty"];
                _columnSalespersonId = Columns["SalespersonId"];
                _columnItemId = Columns["ItemId"];
                _columnOrderNo = Columns["OrderNo"];
                _columnPOSOrderId = Columns["POSOrderId"];
                _columnPOSOrderItemId = Columns["POSOrderItemId"];
                _columnRate = Columns["Rate"];
                _columnSalesPersonName = Columns["SalesPersonName"];
            }

            public DataColumn DeliverQtyColumn { get { return _columnDeliverQty; } }
            public DataColumn SalespersonIdColumn { get { return _columnSalespersonId; } }
            public DataColumn ItemIdColumn { get { return _columnItemId; } }
            public DataColumn OrderNoColumn { get { return _columnOrderNo; } }
            public DataColumn POSOrderIdColumn { get { return _columnPOSOrderId; } }
            public DataColumn POSOrderItemIdColumn { get { return _columnPOSOrderItemId; } }
            public DataColumn RateColumn { get { return _columnRate; } }
            public DataColumn SalesPersonNameColumn { get { return _columnSalesPersonName; } }

            public int Count { get { return Rows.Count; } }

            public POSOrderItemsRow this[int index] { get { return (POSOrderItemsRow)Rows[index]; } }

            public POSOrderItemsRow NewPOSOrderItemsRow() { return (POSOrderItemsRow)NewRow(); }

            public void AddPOSOrderItemsRow(POSOrderItemsRow row) { Rows.Add(row); }

            public void RemovePOSOrderItemsRow(POSOrderItemsRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                POSOrderItemsDataTable clone = (POSOrderItemsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new POSOrderItemsDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new POSOrderItemsRow(builder); }

            protected override Type GetRowType() { return typeof(POSOrderItemsRow); }
        }

        /// <summary>A row of the POSOrderItems table.</summary>
        public partial class POSOrderItemsRow : DataRow
        {
            private readonly POSOrderItemsDataTable _table;

            internal POSOrderItemsRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (POSOrderItemsDataTable)Table;
            }

            public decimal DeliverQty
            {
                get { return IsNull(_table.DeliverQtyColumn) ? default(decimal) : (decimal)this[_table.DeliverQtyColumn]; }
                set { this[_table.DeliverQtyColumn] = value; }
            }

            public bool IsDeliverQtyNull() { return IsNull(_table.DeliverQtyColumn); }

            public void SetDeliverQtyNull() { this[_table.DeliverQtyColumn] = Convert.DBNull; }

            public int SalespersonId
            {
                get { return IsNull(_table.SalespersonIdColumn) ? default(int) : (int)this[_table.SalespersonIdColumn]; }
                set { this[_table.SalespersonIdColumn] = value; }
            }

            public bool IsSalespersonIdNull() { return IsNull(_table.SalespersonIdColumn); }

            public void SetSalespersonIdNull() { this[_table.SalespersonIdColumn] = Convert.DBNull; }

            public string ItemId
            {
                get { return IsNull(_table.ItemIdColumn) ? string.Empty : (string)this[_table.ItemIdColumn]; }
                set { this[_table.ItemIdColumn] = value; }
            }

            public bool IsItemIdNull() { return IsNull(_table.ItemIdColumn); }

            public void SetItemIdNull() { this[_table.ItemIdColumn] = Convert.DBNull; }

            public string OrderNo
            {
                get { return IsNull(_table.OrderNoColumn) ? string.Empty : (string)this[_table.OrderNoColumn]; }
                set { this[_table.OrderNoColumn] = value; }
            }

            public bool IsOrderNoNull() { return IsNull(_table.OrderNoColumn); }

            public void SetOrderNoNull() { this[_table.OrderNoColumn] = Convert.DBNull; }

            public int POSOrderId
            {
                get { return IsNull(_table.POSOrderIdColumn) ? default(int) : (int)this[_table.POSOrderIdColumn]; }
                set { this[_table.POSOrderIdColumn] = value; }
            }

            public bool IsPOSOrderIdNull() { return IsNull(_table.POSOrderIdColumn); }

            public void SetPOSOrderIdNull() { this[_table.POSOrderIdColumn] = Convert.DBNull; }

            public int POSOrderItemId
            {
                get { return IsNull(_table.POSOrderItemIdColumn) ? default(int) : (int)this[_table.POSOrderItemIdColumn]; }
                set { this[_table.POSOrderItemIdColumn] = value; }
            }

            public bool IsPOSOrderItemIdNull() { return IsNull(_table.POSOrderItemIdColumn); }

            public void SetPOSOrderItemIdNull() { this[_table.POSOrderItemIdColumn] = Convert.DBNull; }

            public decimal Rate
            {
                get { return IsNull(_table.RateColumn) ? default(decimal) : (decimal)this[_table.RateColumn]; }
                set { this[_table.RateColumn] = value; }
            }

            public bool IsRateNull() { return IsNull(_table.RateColumn); }

            public void SetRateNull() { this[_table.RateColumn] = Convert.DBNull; }

            public string SalesPersonName
            {
                get { return IsNull(_table.SalesPersonNameColumn) ? string.Empty : (string)this[_table.SalesPersonNameColumn]; }
                set { this[_table.SalesPersonNameColumn] = value; }
            }

            public bool IsSalesPersonNameNull() { return IsNull(_table.SalesPersonNameColumn); }

            public void SetSalesPersonNameNull() { this[_table.SalesPersonNameColumn] = Convert.DBNull; }
        }

        /// <summary>The Salespersons table.</summary>
        [Serializable]
        public partial class SalespersonsDataTable : TypedTableBase<SalespersonsRow>
        {

            public SalespersonsDataTable()
            {
                TableName = "Salespersons";
            }

            protected SalespersonsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public SalespersonsRow this[int index] { get { return (SalespersonsRow)Rows[index]; } }

            public SalespersonsRow NewSalespersonsRow() { return (SalespersonsRow)NewRow(); }

            public void AddSalespersonsRow(SalespersonsRow row) { Rows.Add(row); }

            public void RemoveSalespersonsRow(SalespersonsRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                SalespersonsDataTable clone = (SalespersonsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new SalespersonsDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SalespersonsRow(builder); }

            protected override Type GetRowType() { return typeof(SalespersonsRow); }
        }

        /// <summary>A row of the Salespersons table.</summary>
        public partial class SalespersonsRow : DataRow
        {
            private readonly SalespersonsDataTable _table;

            internal SalespersonsRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (SalespersonsDataTable)Table;
            }
        }

        /// <summary>The SalesPersons table.</summary>
        [Serializable]
        public partial class SalesPersonsDataTable : TypedTableBase<SalesPersonsRow>
        {

            public SalesPersonsDataTable()
            {
                TableName = "SalesPersons";
            }

            protected SalesPersonsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public SalesPersonsRow this[int index] { get { return (SalesPersonsRow)Rows[index]; } }

            public SalesPersonsRow NewSalesPersonsRow() { return (SalesPersonsRow)NewRow(); }

            public void AddSalesPersonsRow(SalesPersonsRow row) { Rows.Add(row); }

            public void RemoveSalesPersonsRow(SalesPersonsRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                SalesPersonsDataTable clone = (SalesPersonsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new SalesPersonsDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SalesPersonsRow(builder); }

            protected override Type GetRowType() { return typeof(SalesPersonsRow); }
        }

        /// <summary>A row of the SalesPersons table.</summary>
        public partial class SalesPersonsRow : DataRow
        {
            private readonly SalesPersonsDataTable _table;

            internal SalesPersonsRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (SalesPersonsDataTable)Table;
            }
        }

        /// <summary>The AvailablePOSDocSchemes table.</summary>
        [Serializable]
        public partial class AvailablePOSDocSchemesDataTable : TypedTableBase<AvailablePOSDocSchemesRow>
        {

            public AvailablePOSDocSchemesDataTable()
            {
                TableName = "AvailablePOSDocSchemes";
            }

            protected AvailablePOSDocSchemesDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public AvailablePOSDocSchemesRow this[int index] { get { return (AvailablePOSDocSchemesRow)Rows[index]; } }

            public AvailablePOSDocSchemesRow NewAvailablePOSDocSchemesRow() { return (AvailablePOSDocSchemesRow)NewRow(); }

            public void AddAvailablePOSDocSchemesRow(AvailablePOSDocSchemesRow row) { Rows.Add(row); }

            public void RemoveAvailablePOSDocSchemesRow(AvailablePOSDocSchemesRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                AvailablePOSDocSchemesDataTable clone = (AvailablePOSDocSchemesDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new AvailablePOSDocSchemesDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AvailablePOSDocSchemesRow(builder); }

            protected override Type GetRowType() { return typeof(AvailablePOSDocSchemesRow); }
        }

        /// <summary>A row of the AvailablePOSDocSchemes table.</summary>
        public partial class AvailablePOSDocSchemesRow : DataRow
        {
            private readonly AvailablePOSDocSchemesDataTable _table;

            internal AvailablePOSDocSchemesRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (AvailablePOSDocSchemesDataTable)Table;
            }
        }

        /// <summary>The BillPromoItems table.</summary>
        [Serializable]
        public partial class BillPromoItemsDataTable : TypedTableBase<BillPromoItemsRow>
        {
            private DataColumn _columnBarcode;
            private DataColumn _columnItemName;
            private DataColumn _columnQty;
            private DataColumn _columnSerialNo;
            private DataColumn _columnUnitValue;
            private DataColumn _columnValue;

            public BillPromoItemsDataTable()
            {
                TableName = "BillPromoItems";
                _columnBarcode = new DataColumn("Barcode", typeof(string));
                Columns.Add(_columnBarcode);
                _columnItemName = new DataColumn("ItemName", typeof(string));
                Columns.Add(_columnItemName);
                _columnQty = new DataColumn("Qty", typeof(int));
                _columnQty.DefaultValue = 0;
                Columns.Add(_columnQty);
                _columnSerialNo = new DataColumn("SerialNo", typeof(int));
                _columnSerialNo.DefaultValue = 0;
                Columns.Add(_columnSerialNo);
                _columnUnitValue = new DataColumn("UnitValue", typeof(decimal));
                _columnUnitValue.DefaultValue = 0m;
                Columns.Add(_columnUnitValue);
                _columnValue = new DataColumn("Value", typeof(decimal));
                _columnValue.DefaultValue = 0m;
                Columns.Add(_columnValue);
            }

            protected BillPromoItemsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                _columnBarcode = Columns["Barcode"];
                _columnItemName = Columns["ItemName"];
                _columnQty = Columns["Qty"];
                _columnSerialNo = Columns["SerialNo"];
                _columnUnitValue = Columns["UnitValue"];
                _columnValue = Columns["Value"];
            }

            public DataColumn BarcodeColumn { get { return _columnBarcode; } }
            public DataColumn ItemNameColumn { get { return _columnItemName; } }
            public DataColumn QtyColumn { get { return _columnQty; } }
            public DataColumn SerialNoColumn { get { return _columnSerialNo; } }
            public DataColumn UnitValueColumn { get { return _columnUnitValue; } }
            public DataColumn ValueColumn { get { return _columnValue; } }

            public int Count { get { return Rows.Count; } }

            public BillPromoItemsRow this[int index] { get { return (BillPromoItemsRow)Rows[index]; } }

            public BillPromoItemsRow NewBillPromoItemsRow() { return (BillPromoItemsRow)NewRow(); }

            public void AddBillPromoItemsRow(BillPromoItemsRow row) { Rows.Add(row); }

            public void RemoveBillPromoItemsRow(BillPromoItemsRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                BillPromoItemsDataTable clone = (BillPromoItemsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new BillPromoItemsDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BillPromoItemsRow(builder); }

            protected override Type GetRowType() { return typeof(BillPromoItemsRow); }
        }

        /// <summary>A row of the BillPromoItems table.</summary>
        public partial class BillPromoItemsRow : DataRow
        {
            private readonly BillPromoItemsDataTable _table;

            internal BillPromoItemsRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (BillPromoItemsDataTable)Table;
            }

            public string Barcode
            {
                get { return IsNull(_table.BarcodeColumn) ? string.Empty : (string)this[_table.BarcodeColumn]; }
                set { this[_table.BarcodeColumn] = value; }
            }

            public bool IsBarcodeNull() { return IsNull(_table.BarcodeColumn); }

            public void SetBarcodeNull() { this[_table.BarcodeColumn] = Convert.DBNull; }

            public string ItemName
            {
                get { return IsNull(_table.ItemNameColumn) ? string.Empty : (string)this[_table.ItemNameColumn]; }
                set { this[_table.ItemNameColumn] = value; }
            }

            public bool IsItemNameNull() { return IsNull(_table.ItemNameColumn); }

            public void SetItemNameNull() { this[_table.ItemNameColumn] = Convert.DBNull; }

            public int Qty
            {
                get { return IsNull(_table.QtyColumn) ? default(int) : (int)this[_table.QtyColumn]; }
                set { this[_table.QtyColumn] = value; }
            }

            public bool IsQtyNull() { return IsNull(_table.QtyColumn); }

            public void SetQtyNull() { this[_table.QtyColumn] = Convert.DBNull; }

            public int SerialNo
            {
                get { return IsNull(_table.SerialNoColumn) ? default(int) : (int)this[_table.SerialNoColumn]; }
                set { this[_table.SerialNoColumn] = value; }
            }

            public bool IsSerialNoNull() { return IsNull(_table.SerialNoColumn); }

            public void SetSerialNoNull() { this[_table.SerialNoColumn] = Convert.DBNull; }

            public decimal UnitValue
            {
                get { return IsNull(_table.UnitValueColumn) ? default(decimal) : (decimal)this[_table.UnitValueColumn]; }
                set { this[_table.UnitValueColumn] = value; }
            }

            public bool IsUnitValueNull() { return IsNull(_table.UnitValueColumn); }

            public void SetUnitValueNull() { this[_table.UnitValueColumn] = Convert.DBNull; }

            public decimal Value
            {
                get { return IsNull(_table.ValueColumn) ? default(decimal) : (decimal)this[_table.ValueColumn]; }
                set { this[_table.ValueColumn] = value; }
            }

            public bool IsValueNull() { return IsNull(_table.ValueColumn); }

            public void SetValueNull() { this[_table.ValueColumn] = Convert.DBNull; }
        }

        /// <summary>The BillSearchList table.</summary>
        [Serializable]
        public partial class BillSearchListDataTable : TypedTableBase<BillSearchListRow>
        {

            public BillSearchListDataTable()
            {
                TableName = "BillSearchList";
                // The columns the bill searches select (a return search also the bill's customer
                // and card), so that the bills read fill them.
                Columns.Add("Selection", typeof(bool));
                Columns.Add("POSBillId", typeof(int));
                Columns.Add("BillNo", typeof(string));
                Columns.Add("BillDate", typeof(DateTime));
                Columns.Add("BillTime", typeof(DateTime));
                Columns.Add("NetAmt", typeof(decimal));
                Columns.Add("TerminalName", typeof(string));
                Columns.Add("Customer", typeof(string));
                Columns.Add("Card No.", typeof(string));
            }

            protected BillSearchListDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public BillSearchListRow this[int index] { get { return (BillSearchListRow)Rows[index]; } }

            public BillSearchListRow NewBillSearchListRow() { return (BillSearchListRow)NewRow(); }

            public void AddBillSearchListRow(BillSearchListRow row) { Rows.Add(row); }

            public void RemoveBillSearchListRow(BillSearchListRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                BillSearchListDataTable clone = (BillSearchListDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new BillSearchListDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BillSearchListRow(builder); }

            protected override Type GetRowType() { return typeof(BillSearchListRow); }
        }

        /// <summary>A row of the BillSearchList table.</summary>
        public partial class BillSearchListRow : DataRow
        {
            private readonly BillSearchListDataTable _table;

            internal BillSearchListRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (BillSearchListDataTable)Table;
            }
        }

        /// <summary>The CreditNotes table.</summary>
        [Serializable]
        public partial class CreditNotesDataTable : TypedTableBase<CreditNotesRow>
        {

            public CreditNotesDataTable()
            {
                TableName = "CreditNotes";
            }

            protected CreditNotesDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public CreditNotesRow this[int index] { get { return (CreditNotesRow)Rows[index]; } }

            public CreditNotesRow NewCreditNotesRow() { return (CreditNotesRow)NewRow(); }

            public void AddCreditNotesRow(CreditNotesRow row) { Rows.Add(row); }

            public void RemoveCreditNotesRow(CreditNotesRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                CreditNotesDataTable clone = (CreditNotesDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new CreditNotesDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CreditNotesRow(builder); }

            protected override Type GetRowType() { return typeof(CreditNotesRow); }
        }

        /// <summary>A row of the CreditNotes table.</summary>
        public partial class CreditNotesRow : DataRow
        {
            private readonly CreditNotesDataTable _table;

            internal CreditNotesRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (CreditNotesDataTable)Table;
            }
        }

        /// <summary>The DebitNotes table.</summary>
        [Serializable]
        public partial class DebitNotesDataTable : TypedTableBase<DebitNotesRow>
        {

            public DebitNotesDataTable()
            {
                TableName = "DebitNotes";
            }

            protected DebitNotesDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public DebitNotesRow this[int index] { get { return (DebitNotesRow)Rows[index]; } }

            public DebitNotesRow NewDebitNotesRow() { return (DebitNotesRow)NewRow(); }

            public void AddDebitNotesRow(DebitNotesRow row) { Rows.Add(row); }

            public void RemoveDebitNotesRow(DebitNotesRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                DebitNotesDataTable clone = (DebitNotesDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new DebitNotesDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DebitNotesRow(builder); }

            protected override Type GetRowType() { return typeof(DebitNotesRow); }
        }

        /// <summary>A row of the DebitNotes table.</summary>
        public partial class DebitNotesRow : DataRow
        {
            private readonly DebitNotesDataTable _table;

            internal DebitNotesRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (DebitNotesDataTable)Table;
            }
        }

        /// <summary>The DeliverySlipHold table.</summary>
        [Serializable]
        public partial class DeliverySlipHoldDataTable : TypedTableBase<DeliverySlipHoldRow>
        {

            public DeliverySlipHoldDataTable()
            {
                TableName = "DeliverySlipHold";
            }

            protected DeliverySlipHoldDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public DeliverySlipHoldRow this[int index] { get { return (DeliverySlipHoldRow)Rows[index]; } }

            public DeliverySlipHoldRow NewDeliverySlipHoldRow() { return (DeliverySlipHoldRow)NewRow(); }

            public void AddDeliverySlipHoldRow(DeliverySlipHoldRow row) { Rows.Add(row); }

            public void RemoveDeliverySlipHoldRow(DeliverySlipHoldRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                DeliverySlipHoldDataTable clone = (DeliverySlipHoldDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new DeliverySlipHoldDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DeliverySlipHoldRow(builder); }

            protected override Type GetRowType() { return typeof(DeliverySlipHoldRow); }
        }

        /// <summary>A row of the DeliverySlipHold table.</summary>
        public partial class DeliverySlipHoldRow : DataRow
        {
            private readonly DeliverySlipHoldDataTable _table;

            internal DeliverySlipHoldRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (DeliverySlipHoldDataTable)Table;
            }
        }

        /// <summary>The DeliverySlipList table.</summary>
        [Serializable]
        public partial class DeliverySlipListDataTable : TypedTableBase<DeliverySlipListRow>
        {

            public DeliverySlipListDataTable()
            {
                TableName = "DeliverySlipList";
            }

            protected DeliverySlipListDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public DeliverySlipListRow this[int index] { get { return (DeliverySlipListRow)Rows[index]; } }

            public DeliverySlipListRow NewDeliverySlipListRow() { return (DeliverySlipListRow)NewRow(); }

            public void AddDeliverySlipListRow(DeliverySlipListRow row) { Rows.Add(row); }

            public void RemoveDeliverySlipListRow(DeliverySlipListRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                DeliverySlipListDataTable clone = (DeliverySlipListDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new DeliverySlipListDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DeliverySlipListRow(builder); }

            protected override Type GetRowType() { return typeof(DeliverySlipListRow); }
        }

        /// <summary>A row of the DeliverySlipList table.</summary>
        public partial class DeliverySlipListRow : DataRow
        {
            private readonly DeliverySlipListDataTable _table;

            internal DeliverySlipListRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (DeliverySlipListDataTable)Table;
            }
        }

        /// <summary>The Discounts table.</summary>
        [Serializable]
        public partial class DiscountsDataTable : TypedTableBase<DiscountsRow>
        {

            public DiscountsDataTable()
            {
                TableName = "Discounts";
                // The columns the discount lists select from v_Discount, there before the rows are copied in.
                Columns.AddRange(new[] { new DataColumn("DiscountId", typeof(int)), new DataColumn("DiscountName", typeof(string)), new DataColumn("BasisDisplay", typeof(string)), new DataColumn("Factor", typeof(decimal)) });
            }

            protected DiscountsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public DiscountsRow this[int index] { get { return (DiscountsRow)Rows[index]; } }

            public DiscountsRow NewDiscountsRow() { return (DiscountsRow)NewRow(); }

            public void AddDiscountsRow(DiscountsRow row) { Rows.Add(row); }

            public void RemoveDiscountsRow(DiscountsRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                DiscountsDataTable clone = (DiscountsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new DiscountsDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DiscountsRow(builder); }

            protected override Type GetRowType() { return typeof(DiscountsRow); }
        }

        /// <summary>A row of the Discounts table.</summary>
        public partial class DiscountsRow : DataRow
        {
            private readonly DiscountsDataTable _table;

            internal DiscountsRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (DiscountsDataTable)Table;
            }
        }

        /// <summary>The POSBillHold table.</summary>
        [Serializable]
        public partial class POSBillHoldDataTable : TypedTableBase<POSBillHoldRow>
        {

            public POSBillHoldDataTable()
            {
                TableName = "POSBillHold";
            }

            protected POSBillHoldDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public POSBillHoldRow this[int index] { get { return (POSBillHoldRow)Rows[index]; } }

            public POSBillHoldRow NewPOSBillHoldRow() { return (POSBillHoldRow)NewRow(); }

            public void AddPOSBillHoldRow(POSBillHoldRow row) { Rows.Add(row); }

            public void RemovePOSBillHoldRow(POSBillHoldRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                POSBillHoldDataTable clone = (POSBillHoldDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new POSBillHoldDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new POSBillHoldRow(builder); }

            protected override Type GetRowType() { return typeof(POSBillHoldRow); }
        }

        /// <summary>A row of the POSBillHold table.</summary>
        public partial class POSBillHoldRow : DataRow
        {
            private readonly POSBillHoldDataTable _table;

            internal POSBillHoldRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (POSBillHoldDataTable)Table;
            }
        }

        /// <summary>The RedemptionTokens table.</summary>
        [Serializable]
        public partial class RedemptionTokensDataTable : TypedTableBase<RedemptionTokensRow>
        {

            public RedemptionTokensDataTable()
            {
                TableName = "RedemptionTokens";
            }

            protected RedemptionTokensDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public RedemptionTokensRow this[int index] { get { return (RedemptionTokensRow)Rows[index]; } }

            public RedemptionTokensRow NewRedemptionTokensRow() { return (RedemptionTokensRow)NewRow(); }

            public void AddRedemptionTokensRow(RedemptionTokensRow row) { Rows.Add(row); }

            public void RemoveRedemptionTokensRow(RedemptionTokensRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                RedemptionTokensDataTable clone = (RedemptionTokensDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new RedemptionTokensDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new RedemptionTokensRow(builder); }

            protected override Type GetRowType() { return typeof(RedemptionTokensRow); }
        }

        /// <summary>A row of the RedemptionTokens table.</summary>
        public partial class RedemptionTokensRow : DataRow
        {
            private readonly RedemptionTokensDataTable _table;

            internal RedemptionTokensRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (RedemptionTokensDataTable)Table;
            }
        }

        /// <summary>The ReturnItems table.</summary>
        [Serializable]
        public partial class ReturnItemsDataTable : TypedTableBase<ReturnItemsRow>
        {

            public ReturnItemsDataTable()
            {
                TableName = "ReturnItems";
                // The bill line's columns that GetBillItemsForReturn reads.
                Columns.Add("ItemId", typeof(string));
                Columns.Add("BarCode", typeof(string));
                Columns.Add("ItemName", typeof(string));
                Columns.Add("Qty", typeof(decimal));
                Columns.Add("ESP", typeof(decimal));
                Columns.Add("POSBillItemId", typeof(int));
                Columns.Add("Remarks", typeof(string));
                Columns.Add("POSReturnBehavior", typeof(string));
            }

            protected ReturnItemsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public ReturnItemsRow this[int index] { get { return (ReturnItemsRow)Rows[index]; } }

            public ReturnItemsRow NewReturnItemsRow() { return (ReturnItemsRow)NewRow(); }

            public void AddReturnItemsRow(ReturnItemsRow row) { Rows.Add(row); }

            public void RemoveReturnItemsRow(ReturnItemsRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                ReturnItemsDataTable clone = (ReturnItemsDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new ReturnItemsDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ReturnItemsRow(builder); }

            protected override Type GetRowType() { return typeof(ReturnItemsRow); }
        }

        /// <summary>A row of the ReturnItems table.</summary>
        public partial class ReturnItemsRow : DataRow
        {
            private readonly ReturnItemsDataTable _table;

            internal ReturnItemsRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (ReturnItemsDataTable)Table;
            }
        }

        /// <summary>The SalesHistory table.</summary>
        [Serializable]
        public partial class SalesHistoryDataTable : TypedTableBase<SalesHistoryRow>
        {

            public SalesHistoryDataTable()
            {
                TableName = "SalesHistory";
            }

            protected SalesHistoryDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public SalesHistoryRow this[int index] { get { return (SalesHistoryRow)Rows[index]; } }

            public SalesHistoryRow NewSalesHistoryRow() { return (SalesHistoryRow)NewRow(); }

            public void AddSalesHistoryRow(SalesHistoryRow row) { Rows.Add(row); }

            public void RemoveSalesHistoryRow(SalesHistoryRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                SalesHistoryDataTable clone = (SalesHistoryDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new SalesHistoryDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SalesHistoryRow(builder); }

            protected override Type GetRowType() { return typeof(SalesHistoryRow); }
        }

        /// <summary>A row of the SalesHistory table.</summary>
        public partial class SalesHistoryRow : DataRow
        {
            private readonly SalesHistoryDataTable _table;

            internal SalesHistoryRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (SalesHistoryDataTable)Table;
            }
        }

        /// <summary>The VoidBillSearchList table.</summary>
        [Serializable]
        public partial class VoidBillSearchListDataTable : TypedTableBase<VoidBillSearchListRow>
        {

            public VoidBillSearchListDataTable()
            {
                TableName = "VoidBillSearchList";
                // The columns the void bill searches select, so that the void bills read fill them.
                Columns.Add("Selection", typeof(bool));
                Columns.Add("POSBillVoidId", typeof(int));
                Columns.Add("VoidBillNo", typeof(string));
                Columns.Add("VoidBillDate", typeof(DateTime));
                Columns.Add("BillDate", typeof(DateTime));
                Columns.Add("BillTime", typeof(DateTime));
                Columns.Add("NetAmt", typeof(decimal));
                Columns.Add("TerminalName", typeof(string));
            }

            protected VoidBillSearchListDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
            }


            public int Count { get { return Rows.Count; } }

            public VoidBillSearchListRow this[int index] { get { return (VoidBillSearchListRow)Rows[index]; } }

            public VoidBillSearchListRow NewVoidBillSearchListRow() { return (VoidBillSearchListRow)NewRow(); }

            public void AddVoidBillSearchListRow(VoidBillSearchListRow row) { Rows.Add(row); }

            public void RemoveVoidBillSearchListRow(VoidBillSearchListRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                VoidBillSearchListDataTable clone = (VoidBillSearchListDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new VoidBillSearchListDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new VoidBillSearchListRow(builder); }

            protected override Type GetRowType() { return typeof(VoidBillSearchListRow); }
        }

        /// <summary>A row of the VoidBillSearchList table.</summary>
        public partial class VoidBillSearchListRow : DataRow
        {
            private readonly VoidBillSearchListDataTable _table;

            internal VoidBillSearchListRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (VoidBillSearchListDataTable)Table;
            }
        }
    }
    /// <summary>
    /// The bill lines found by the return-bill search (BillDetail).
    /// </summary>
    [Serializable]
    public partial class POSBillSearch : DataSet
    {
        private BillDetailDataTable _tableBillDetail;

        public POSBillSearch()
        {
            DataSetName = "POSBillSearch";
            _tableBillDetail = new BillDetailDataTable();
            Tables.Add(_tableBillDetail);
        }

        public BillDetailDataTable BillDetail { get { return _tableBillDetail; } }

        public override DataSet Clone()
        {
            return new POSBillSearch();
        }

        /// <summary>The BillDetail table.</summary>
        [Serializable]
        public partial class BillDetailDataTable : TypedTableBase<BillDetailRow>
        {
            private DataColumn _columnBILLDATE;
            private DataColumn _columnBILLID;
            private DataColumn _columnBILLNO;
            private DataColumn _columnCUID;
            private DataColumn _columnCUSTOMER;
            private DataColumn _columnCUSTOMERID;
            private DataColumn _columnLPCARDNO;
            private DataColumn _columnPOSBILLITEMID;
            private DataColumn _columnQTY;
            private DataColumn _columnRTQTY;
            private DataColumn _columnSALEFACTOR;
            private DataColumn _columnBILLTYPE;

            public BillDetailDataTable()
            {
                TableName = "BillDetail";
                _columnBILLDATE = new DataColumn("BILLDATE", typeof(DateTime));
                Columns.Add(_columnBILLDATE);
                _columnBILLID = new DataColumn("BILLID", typeof(int));
                Columns.Add(_columnBILLID);
                _columnBILLNO = new DataColumn("BILLNO", typeof(string));
                Columns.Add(_columnBILLNO);
                _columnCUID = new DataColumn("CUID", typeof(string));
                Columns.Add(_columnCUID);
                _columnCUSTOMER = new DataColumn("CUSTOMER", typeof(string));
                Columns.Add(_columnCUSTOMER);
                _columnCUSTOMERID = new DataColumn("CUSTOMERID", typeof(string));
                Columns.Add(_columnCUSTOMERID);
                _columnLPCARDNO = new DataColumn("LPCARDNO", typeof(string));
                Columns.Add(_columnLPCARDNO);
                _columnPOSBILLITEMID = new DataColumn("POSBILLITEMID", typeof(string));
                Columns.Add(_columnPOSBILLITEMID);
                _columnQTY = new DataColumn("QTY", typeof(decimal));
                _columnQTY.DefaultValue = 0m;
                Columns.Add(_columnQTY);
                _columnRTQTY = new DataColumn("RTQTY", typeof(decimal));
                _columnRTQTY.DefaultValue = 0m;
                Columns.Add(_columnRTQTY);
                _columnSALEFACTOR = new DataColumn("SALEFACTOR", typeof(decimal));
                _columnSALEFACTOR.DefaultValue = 0m;
                Columns.Add(_columnSALEFACTOR);
                _columnBILLTYPE = new DataColumn("BILLTYPE", typeof(string));
                Columns.Add(_columnBILLTYPE);
                // What the return search's grid shows and, under the bill line's own names, the
                // line that a return copies into the bill (its data is merged into these columns).
                foreach (string name in new[] { "STORENAME", "POSBILLID", "POSSESSIONID", "POSORDERID", "POSORDERITEMID", "DELIVERYSLIPID", "DELIVERYSLIPITEMID", "LPDISCOUNTBENEFITID" })
                    Columns.Add(name, typeof(string));
                foreach (string name in new[] { "BILLNETAMT", "PRICE", "AVAILABLEQTY" })
                    Columns.Add(name, typeof(decimal));
                foreach (DataColumn column in new POSBillItemCollection.POSBillItemDataTable().Columns)
                    if (!Columns.Contains(column.ColumnName))
                        Columns.Add(column.ColumnName, column.DataType);
            }

            protected BillDetailDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            internal void InitVars()
            {
                _columnBILLDATE = Columns["BILLDATE"];
                _columnBILLID = Columns["BILLID"];
                _columnBILLNO = Columns["BILLNO"];
                _columnCUID = Columns["CUID"];
                _columnCUSTOMER = Columns["CUSTOMER"];
                _columnCUSTOMERID = Columns["CUSTOMERID"];
                _columnLPCARDNO = Columns["LPCARDNO"];
                _columnPOSBILLITEMID = Columns["POSBILLITEMID"];
                _columnQTY = Columns["QTY"];
                _columnRTQTY = Columns["RTQTY"];
                _columnSALEFACTOR = Columns["SALEFACTOR"];
                _columnBILLTYPE = Columns["BILLTYPE"];
            }

            public DataColumn BILLDATEColumn { get { return _columnBILLDATE; } }
            public DataColumn BILLIDColumn { get { return _columnBILLID; } }
            public DataColumn BILLNOColumn { get { return _columnBILLNO; } }
            public DataColumn CUIDColumn { get { return _columnCUID; } }
            public DataColumn CUSTOMERColumn { get { return _columnCUSTOMER; } }
            public DataColumn CUSTOMERIDColumn { get { return _columnCUSTOMERID; } }
            public DataColumn LPCARDNOColumn { get { return _columnLPCARDNO; } }
            public DataColumn POSBILLITEMIDColumn { get { return _columnPOSBILLITEMID; } }
            public DataColumn QTYColumn { get { return _columnQTY; } }
            public DataColumn RTQTYColumn { get { return _columnRTQTY; } }
            public DataColumn SALEFACTORColumn { get { return _columnSALEFACTOR; } }
            public DataColumn BILLTYPEColumn { get { return _columnBILLTYPE; } }

            public int Count { get { return Rows.Count; } }

            public BillDetailRow this[int index] { get { return (BillDetailRow)Rows[index]; } }

            public BillDetailRow NewBillDetailRow() { return (BillDetailRow)NewRow(); }

            public void AddBillDetailRow(BillDetailRow row) { Rows.Add(row); }

            public void RemoveBillDetailRow(BillDetailRow row) { Rows.Remove(row); }

            public override DataTable Clone()
            {
                BillDetailDataTable clone = (BillDetailDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance() { return new BillDetailDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BillDetailRow(builder); }

            protected override Type GetRowType() { return typeof(BillDetailRow); }
        }

        /// <summary>A row of the BillDetail table.</summary>
        public partial class BillDetailRow : DataRow
        {
            private readonly BillDetailDataTable _table;

            internal BillDetailRow(DataRowBuilder builder)
                : base(builder)
            {
                _table = (BillDetailDataTable)Table;
            }

            public DateTime BILLDATE
            {
                get { return IsNull(_table.BILLDATEColumn) ? default(DateTime) : (DateTime)this[_table.BILLDATEColumn]; }
                set { this[_table.BILLDATEColumn] = value; }
            }

            public bool IsBILLDATENull() { return IsNull(_table.BILLDATEColumn); }

            public void SetBILLDATENull() { this[_table.BILLDATEColumn] = Convert.DBNull; }

            public int BILLID
            {
                get { return IsNull(_table.BILLIDColumn) ? default(int) : (int)this[_table.BILLIDColumn]; }
                set { this[_table.BILLIDColumn] = value; }
            }

            public bool IsBILLIDNull() { return IsNull(_table.BILLIDColumn); }

            public void SetBILLIDNull() { this[_table.BILLIDColumn] = Convert.DBNull; }

            public string BILLNO
            {
                get { return IsNull(_table.BILLNOColumn) ? string.Empty : (string)this[_table.BILLNOColumn]; }
                set { this[_table.BILLNOColumn] = value; }
            }

            public bool IsBILLNONull() { return IsNull(_table.BILLNOColumn); }

            public void SetBILLNONull() { this[_table.BILLNOColumn] = Convert.DBNull; }

            public string CUID
            {
                get { return IsNull(_table.CUIDColumn) ? string.Empty : (string)this[_table.CUIDColumn]; }
                set { this[_table.CUIDColumn] = value; }
            }

            public bool IsCUIDNull() { return IsNull(_table.CUIDColumn); }

            public void SetCUIDNull() { this[_table.CUIDColumn] = Convert.DBNull; }

            public string CUSTOMER
            {
                get { return IsNull(_table.CUSTOMERColumn) ? string.Empty : (string)this[_table.CUSTOMERColumn]; }
                set { this[_table.CUSTOMERColumn] = value; }
            }

            public bool IsCUSTOMERNull() { return IsNull(_table.CUSTOMERColumn); }

            public void SetCUSTOMERNull() { this[_table.CUSTOMERColumn] = Convert.DBNull; }

            public string CUSTOMERID
            {
                get { return IsNull(_table.CUSTOMERIDColumn) ? string.Empty : (string)this[_table.CUSTOMERIDColumn]; }
                set { this[_table.CUSTOMERIDColumn] = value; }
            }

            public bool IsCUSTOMERIDNull() { return IsNull(_table.CUSTOMERIDColumn); }

            public void SetCUSTOMERIDNull() { this[_table.CUSTOMERIDColumn] = Convert.DBNull; }

            public string LPCARDNO
            {
                get { return IsNull(_table.LPCARDNOColumn) ? string.Empty : (string)this[_table.LPCARDNOColumn]; }
                set { this[_table.LPCARDNOColumn] = value; }
            }

            public bool IsLPCARDNONull() { return IsNull(_table.LPCARDNOColumn); }

            public void SetLPCARDNONull() { this[_table.LPCARDNOColumn] = Convert.DBNull; }

            public string POSBILLITEMID
            {
                get { return IsNull(_table.POSBILLITEMIDColumn) ? string.Empty : (string)this[_table.POSBILLITEMIDColumn]; }
                set { this[_table.POSBILLITEMIDColumn] = value; }
            }

            public bool IsPOSBILLITEMIDNull() { return IsNull(_table.POSBILLITEMIDColumn); }

            public void SetPOSBILLITEMIDNull() { this[_table.POSBILLITEMIDColumn] = Convert.DBNull; }

            public decimal QTY
            {
                get { return IsNull(_table.QTYColumn) ? default(decimal) : (decimal)this[_table.QTYColumn]; }
                set { this[_table.QTYColumn] = value; }
            }

            public bool IsQTYNull() { return IsNull(_table.QTYColumn); }

            public void SetQTYNull() { this[_table.QTYColumn] = Convert.DBNull; }

            public decimal RTQTY
            {
                get { return IsNull(_table.RTQTYColumn) ? default(decimal) : (decimal)this[_table.RTQTYColumn]; }
                set { this[_table.RTQTYColumn] = value; }
            }

            public bool IsRTQTYNull() { return IsNull(_table.RTQTYColumn); }

            public void SetRTQTYNull() { this[_table.RTQTYColumn] = Convert.DBNull; }

            public decimal SALEFACTOR
            {
                get { return IsNull(_table.SALEFACTORColumn) ? default(decimal) : (decimal)this[_table.SALEFACTORColumn]; }
                set { this[_table.SALEFACTORColumn] = value; }
            }

            public bool IsSALEFACTORNull() { return IsNull(_table.SALEFACTORColumn); }

            public void SetSALEFACTORNull() { this[_table.SALEFACTORColumn] = Convert.DBNull; }

            public string BILLTYPE
            {
                get { return IsNull(_table.BILLTYPEColumn) ? string.Empty : (string)this[_table.BILLTYPEColumn]; }
                set { this[_table.BILLTYPEColumn] = value; }
            }

            public bool IsBILLTYPENull() { return IsNull(_table.BILLTYPEColumn); }

            public void SetBILLTYPENull() { this[_table.BILLTYPEColumn] = Convert.DBNull; }
        }
    }
}
