/*
 * Typed ADO.NET tables and rows for a bill under modification, nested in
 * POSModifiableBillCollection: POSBillItems, POSBillMOPs, POSBillMOPDenos, RedemptionTokens,
 * LPBenefitException, AssortmentInclude and AssortmentExclude. Each table's constructor names it
 * and adds its columns, keeping each DataColumn in a field that its row class uses to read and
 * cast cells. After deserialization or Clone, InitVars rebinds those fields by name, so
 * constructor, InitVars and field list must name the same columns. No table sets a primary key,
 * relation, default or expression, so new cells hold DBNull and the IsXNull checks come before
 * typed getters.
 */
using System;
using System.Data;

namespace NPOS.Types.POSBillModification
{
    public partial class POSModifiableBillCollection
    {
        /// <summary>The POSBillItems table.</summary>
        [Serializable]
        public partial class POSBillItemsDataTable : TypedTableBase<POSBillItemsRow>
        {
            /// <summary>
            /// One field per column, set in the constructor and rebound by InitVars; the row class
            /// reads cells through these DataColumn objects rather than by name. If Columns holds
            /// no column of the name InitVars asks for, the string indexer returns null, the field
            /// becomes null and the row property using it fails.
            /// </summary>
            private DataColumn _columnPOSBillItemId;
            private DataColumn _columnPOSBillId;
            private DataColumn _columnSerialNo;
            private DataColumn _columnSlipNo;
            /// <summary>
            /// ItemPromoSatisfied is an int column, not a bool, as are BillPromoSatisfied,
            /// LoyaltySatisfied, ChargeTaxExtra and IsPriceIncludesTax below, so code tests these
            /// flags as numbers.
            /// </summary>
            private DataColumn _columnItemPromoSatisfied;
            /// <summary>
            /// The amounts from BasicAmt on are decimal columns; decimal keeps currency exact in
            /// base ten, so 0.1 plus 0.2 gives exactly 0.3 rather than a nearby binary fraction.
            /// </summary>
            private DataColumn _columnBasicAmt;
            private DataColumn _columnMRPAmt;
            private DataColumn _columnPromoAmt;
            private DataColumn _columnSalePrice;
            private DataColumn _columnGrossAmt;
            private DataColumn _columnIDiscountAmt;
            private DataColumn _columnMDiscountAmt;
            private DataColumn _columnIGrossAmt;
            private DataColumn _columnDiscountAmt;
            private DataColumn _columnNetAmt;
            private DataColumn _columnTaxAmt;
            private DataColumn _columnTaxableAmt;
            private DataColumn _columnESP;
            /// <summary>
            /// ItemId is a string column while POSBillItemId and POSBillId are ints, so item codes
            /// compare as text: "0012" and "12" are different items.
            /// </summary>
            private DataColumn _columnItemId;
            private DataColumn _columnLPPointsCalculated;
            /// <summary>
            /// RefPOSBillItemId is an int with no DataRelation or constraint behind it, so a
            /// reference to an item that is not in the table is still accepted.
            /// </summary>
            private DataColumn _columnRefPOSBillItemId;
            private DataColumn _columnBarCode;
            private DataColumn _columnLPPointBenefitId;
            private DataColumn _columnLPPointBenefit;
            private DataColumn _columnLPPointEarnedFactor;
            private DataColumn _columnLPAmountSpendFactor;
            private DataColumn _columnLoyaltySatisfied;
            /// <summary>
            /// SalesPersonId and SalesPersonName are separate columns with nothing linking them;
            /// setting one leaves the other as it was.
            /// </summary>
            private DataColumn _columnSalesPersonId;
            private DataColumn _columnSalesPersonName;
            private DataColumn _columnReturnReason;
            private DataColumn _columnRemarks;
            /// <summary>
            /// Qty is decimal, so fractional quantities such as 0.5 fit; RtQty further down is
            /// decimal too.
            /// </summary>
            private DataColumn _columnQty;
            private DataColumn _columnIDiscountBasis;
            private DataColumn _columnIDiscountDisplay;
            private DataColumn _columnIDiscountFactor;
            private DataColumn _columnBillPromoSatisfied;
            private DataColumn _columnChargeTaxExtra;
            private DataColumn _columnExTaxAmt;
            private DataColumn _columnIDiscountDesc;
            private DataColumn _columnIDiscountId;
            private DataColumn _columnIPA;
            private DataColumn _columnIPP;
            private DataColumn _columnIsPriceIncludesTax;
            private DataColumn _columnItemName;
            private DataColumn _columnLPDiscountAmt;
            private DataColumn _columnLPDiscountBenefit;
            private DataColumn _columnLPDiscountBenefitId;
            private DataColumn _columnLPDiscountFactor;
            private DataColumn _columnMDiscountBasis;
            private DataColumn _columnMDiscountFactor;
            private DataColumn _columnMGrossAmt;
            /// <summary>
            /// MRP sits beside MRPAmt; both hold what was written, since no column in this table
            /// has an Expression that derives one from the other.
            /// </summary>
            private DataColumn _columnMRP;
            private DataColumn _columnPOSSessionId;
            private DataColumn _columnPOSStlmId;
            private DataColumn _columnPromoAdvtMedia;
            private DataColumn _columnPromoBenefit;
            private DataColumn _columnPromoCode;
            /// <summary>
            /// Promotion start and end are each split into a date column and a time column, all
            /// four typed DateTime; nothing in the table combines them.
            /// </summary>
            private DataColumn _columnPromoEndDate;
            private DataColumn _columnPromoEndTime;
            private DataColumn _columnPromoName;
            private DataColumn _columnPromoNo;
            /// <summary>
            /// The slab bounds are decimal and nothing checks that PromoSlabRangeFrom is at most
            /// PromoSlabRangeTo.
            /// </summary>
            private DataColumn _columnPromoSlabRangeFrom;
            private DataColumn _columnPromoSlabRangeTo;
            private DataColumn _columnPromoStartDate;
            private DataColumn _columnPromoStartTime;
            private DataColumn _columnRSP;
            private DataColumn _columnRtQty;
            private DataColumn _columnTaxDescription;
            private DataColumn _columnTaxPercent;

            /// <summary>
            /// Builds the schema: names the table and adds its 69 columns in a fixed order, each
            /// with its CLR type. DataColumn's defaults leave every column nullable and without a
            /// default value, so each cell of a new row holds DBNull until set.
            /// </summary>
            public POSBillItemsDataTable()
            {
                // The name under which a DataSet lists this table and under which serialized or
                // merged data is matched to it; a different name would no longer match data or
                // lookups using "POSBillItems".
                TableName = "POSBillItems";
                // Columns.Add order fixes each column's ordinal: POSBillItemId is 0, POSBillId 1,
                // SerialNo 2, and so on, which matters to any code reading cells by index.
                _columnPOSBillItemId = new DataColumn("POSBillItemId", typeof(int));
                Columns.Add(_columnPOSBillItemId);
                _columnPOSBillId = new DataColumn("POSBillId", typeof(int));
                Columns.Add(_columnPOSBillId);
                // SerialNo is an int with no unique constraint, so two rows may carry the same
                // serial.
                _columnSerialNo = new DataColumn("SerialNo", typeof(int));
                Columns.Add(_columnSerialNo);
                // SlipNo is stored as text, so leading zeros and letters in a slip number are kept
                // as given.
                _columnSlipNo = new DataColumn("SlipNo", typeof(string));
                Columns.Add(_columnSlipNo);
                _columnItemPromoSatisfied = new DataColumn("ItemPromoSatisfied", typeof(int));
                Columns.Add(_columnItemPromoSatisfied);
                _columnBasicAmt = new DataColumn("BasicAmt", typeof(decimal));
                Columns.Add(_columnBasicAmt);
                _columnMRPAmt = new DataColumn("MRPAmt", typeof(decimal));
                Columns.Add(_columnMRPAmt);
                _columnPromoAmt = new DataColumn("PromoAmt", typeof(decimal));
                Columns.Add(_columnPromoAmt);
                _columnSalePrice = new DataColumn("SalePrice", typeof(decimal));
                Columns.Add(_columnSalePrice);
                _columnGrossAmt = new DataColumn("GrossAmt", typeof(decimal));
                Columns.Add(_columnGrossAmt);
                _columnIDiscountAmt = new DataColumn("IDiscountAmt", typeof(decimal));
                Columns.Add(_columnIDiscountAmt);
                _columnMDiscountAmt = new DataColumn("MDiscountAmt", typeof(decimal));
                Columns.Add(_columnMDiscountAmt);
                _columnIGrossAmt = new DataColumn("IGrossAmt", typeof(decimal));
                Columns.Add(_columnIGrossAmt);
                _columnDiscountAmt = new DataColumn("DiscountAmt", typeof(decimal));
                Columns.Add(_columnDiscountAmt);
                _columnNetAmt = new DataColumn("NetAmt", typeof(decimal));
                Columns.Add(_columnNetAmt);
                _columnTaxAmt = new DataColumn("TaxAmt", typeof(decimal));
                Columns.Add(_columnTaxAmt);
                _columnTaxableAmt = new DataColumn("TaxableAmt", typeof(decimal));
                Columns.Add(_columnTaxableAmt);
                _columnESP = new DataColumn("ESP", typeof(decimal));
                Columns.Add(_columnESP);
                // Typed string here, unlike the int ids above; a numeric value written to it is
                // converted to its text form by the column.
                _columnItemId = new DataColumn("ItemId", typeof(string));
                Columns.Add(_columnItemId);
                _columnLPPointsCalculated = new DataColumn("LPPointsCalculated", typeof(int));
                Columns.Add(_columnLPPointsCalculated);
                _columnRefPOSBillItemId = new DataColumn("RefPOSBillItemId", typeof(int));
                Columns.Add(_columnRefPOSBillItemId);
                _columnBarCode = new DataColumn("BarCode", typeof(string));
                Columns.Add(_columnBarCode);
                _columnLPPointBenefitId = new DataColumn("LPPointBenefitId", typeof(string));
                Columns.Add(_columnLPPointBenefitId);
                _columnLPPointBenefit = new DataColumn("LPPointBenefit", typeof(string));
                Columns.Add(_columnLPPointBenefit);
                _columnLPPointEarnedFactor = new DataColumn("LPPointEarnedFactor", typeof(decimal));
                Columns.Add(_columnLPPointEarnedFactor);
                _columnLPAmountSpendFactor = new DataColumn("LPAmountSpendFactor", typeof(decimal));
                Columns.Add(_columnLPAmountSpendFactor);
                _columnLoyaltySatisfied = new DataColumn("LoyaltySatisfied", typeof(int));
                Columns.Add(_columnLoyaltySatisfied);
                _columnSalesPersonId = new DataColumn("SalesPersonId", typeof(int));
                Columns.Add(_columnSalesPersonId);
                _columnSalesPersonName = new DataColumn("SalesPersonName", typeof(string));
                Columns.Add(_columnSalesPersonName);
                _columnReturnReason = new DataColumn("ReturnReason", typeof(string));
                Columns.Add(_columnReturnReason);
                _columnRemarks = new DataColumn("Remarks", typeof(string));
                Columns.Add(_columnRemarks);
                _columnQty = new DataColumn("Qty", typeof(decimal));
                Columns.Add(_columnQty);
                _columnIDiscountBasis = new DataColumn("IDiscountBasis", typeof(string));
                Columns.Add(_columnIDiscountBasis);
                _columnIDiscountDisplay = new DataColumn("IDiscountDisplay", typeof(string));
                Columns.Add(_columnIDiscountDisplay);
                _columnIDiscountFactor = new DataColumn("IDiscountFactor", typeof(decimal));
                Columns.Add(_columnIDiscountFactor);
                _columnBillPromoSatisfied = new DataColumn("BillPromoSatisfied", typeof(int));
                Columns.Add(_columnBillPromoSatisfied);
                _columnChargeTaxExtra = new DataColumn("ChargeTaxExtra", typeof(int));
                Columns.Add(_columnChargeTaxExtra);
                _columnExTaxAmt = new DataColumn("ExTaxAmt", typeof(decimal));
                Columns.Add(_columnExTaxAmt);
                _columnIDiscountDesc = new DataColumn("IDiscountDesc", typeof(string));
                Columns.Add(_columnIDiscountDesc);
                _columnIDiscountId = new DataColumn("IDiscountId", typeof(string));
                Columns.Add(_columnIDiscountId);
                _columnIPA = new DataColumn("IPA", typeof(decimal));
                Columns.Add(_columnIPA);
                _columnIPP = new DataColumn("IPP", typeof(decimal));
                Columns.Add(_columnIPP);
                _columnIsPriceIncludesTax = new DataColumn("IsPriceIncludesTax", typeof(int));
                Columns.Add(_columnIsPriceIncludesTax);
                _columnItemName = new DataColumn("ItemName", typeof(string));
                Columns.Add(_columnItemName);
                _columnLPDiscountAmt = new DataColumn("LPDiscountAmt", typeof(decimal));
                Columns.Add(_columnLPDiscountAmt);
                _columnLPDiscountBenefit = new DataColumn("LPDiscountBenefit", typeof(string));
                Columns.Add(_columnLPDiscountBenefit);
                _columnLPDiscountBenefitId = new DataColumn("LPDiscountBenefitId", typeof(string));
                Columns.Add(_columnLPDiscountBenefitId);
                _columnLPDiscountFactor = new DataColumn("LPDiscountFactor", typeof(decimal));
                Columns.Add(_columnLPDiscountFactor);
                _columnMDiscountBasis = new DataColumn("MDiscountBasis", typeof(string));
                Columns.Add(_columnMDiscountBasis);
                _columnMDiscountFactor = new DataColumn("MDiscountFactor", typeof(decimal));
                Columns.Add(_columnMDiscountFactor);
                _columnMGrossAmt = new DataColumn("MGrossAmt", typeof(decimal));
                Columns.Add(_columnMGrossAmt);
                _columnMRP = new DataColumn("MRP", typeof(decimal));
                Columns.Add(_columnMRP);
                _columnPOSSessionId = new DataColumn("POSSessionId", typeof(int));
                Columns.Add(_columnPOSSessionId);
                _columnPOSStlmId = new DataColumn("POSStlmId", typeof(int));
                Columns.Add(_columnPOSStlmId);
                _columnPromoAdvtMedia = new DataColumn("PromoAdvtMedia", typeof(string));
                Columns.Add(_columnPromoAdvtMedia);
                _columnPromoBenefit = new DataColumn("PromoBenefit", typeof(string));
                Columns.Add(_columnPromoBenefit);
                _columnPromoCode = new DataColumn("PromoCode", typeof(string));
                Columns.Add(_columnPromoCode);
                _columnPromoEndDate = new DataColumn("PromoEndDate", typeof(DateTime));
                Columns.Add(_columnPromoEndDate);
                _columnPromoEndTime = new DataColumn("PromoEndTime", typeof(DateTime));
                Columns.Add(_columnPromoEndTime);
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
                _columnRSP = new DataColumn("RSP", typeof(decimal));
                Columns.Add(_columnRSP);
                _columnRtQty = new DataColumn("RtQty", typeof(decimal));
                Columns.Add(_columnRtQty);
                _columnTaxDescription = new DataColumn("TaxDescription", typeof(string));
                Columns.Add(_columnTaxDescription);
                _columnTaxPercent = new DataColumn("TaxPercent", typeof(decimal));
                // Last of the 69 columns; a column added to the table also needs its field, its
                // InitVars binding and its column property, or tables rebuilt by Clone or
                // deserialization leave its field null.
                Columns.Add(_columnTaxPercent);
            }

            /// <summary>
            /// Serialization constructor: the base rebuilds the columns and rows from the
            /// serialized data, which does not carry this class's column fields, so they are bound
            /// again afterwards.
            /// </summary>
            protected POSBillItemsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Without this call every _column field stays null after deserialization and every
                // row property of the table fails.
                InitVars();
            }

            /// <summary>
            /// Points each field at the column of the same name in Columns; called after
            /// deserialization and after Clone, when the columns held are not those the constructor
            /// created. It adds no column, so a missing name leaves its field null.
            /// </summary>
            internal void InitVars()
            {
                // The names looked up here must match those given in the constructor, or the
                // binding finds no column.
                _columnPOSBillItemId = Columns["POSBillItemId"];
                _columnPOSBillId = Columns["POSBillId"];
                _columnSerialNo = Columns["SerialNo"];
                _columnSlipNo = Columns["SlipNo"];
                _columnItemPromoSatisfied = Columns["ItemPromoSatisfied"];
                _columnBasicAmt = Columns["BasicAmt"];
                _columnMRPAmt = Columns["MRPAmt"];
                _columnPromoAmt = Columns["PromoAmt"];
                _columnSalePrice = Columns["SalePrice"];
                _columnGrossAmt = Columns["GrossAmt"];
                _columnIDiscountAmt = Columns["IDiscountAmt"];
                _columnMDiscountAmt = Columns["MDiscountAmt"];
                _columnIGrossAmt = Columns["IGrossAmt"];
                _columnDiscountAmt = Columns["DiscountAmt"];
                _columnNetAmt = Columns["NetAmt"];
                _columnTaxAmt = Columns["TaxAmt"];
                _columnTaxableAmt = Columns["TaxableAmt"];
                _columnESP = Columns["ESP"];
                _columnItemId = Columns["ItemId"];
                _columnLPPointsCalculated = Columns["LPPointsCalculated"];
                _columnRefPOSBillItemId = Columns["RefPOSBillItemId"];
                _columnBarCode = Columns["BarCode"];
                _columnLPPointBenefitId = Columns["LPPointBenefitId"];
                _columnLPPointBenefit = Columns["LPPointBenefit"];
                _columnLPPointEarnedFactor = Columns["LPPointEarnedFactor"];
                _columnLPAmountSpendFactor = Columns["LPAmountSpendFactor"];
                _columnLoyaltySatisfied = Columns["LoyaltySatisfied"];
                _columnSalesPersonId = Columns["SalesPersonId"];
                _columnSalesPersonName = Columns["SalesPersonName"];
                _columnReturnReason = Columns["ReturnReason"];
                _columnRemarks = Columns["Remarks"];
                _columnQty = Columns["Qty"];
                _columnIDiscountBasis = Columns["IDiscountBasis"];
                _columnIDiscountDisplay = Columns["IDiscountDisplay"];
                _columnIDiscountFactor = Columns["IDiscountFactor"];
                _columnBillPromoSatisfied = Columns["BillPromoSatisfied"];
                _columnChargeTaxExtra = Columns["ChargeTaxExtra"];
                _columnExTaxAmt = Columns["ExTaxAmt"];
                _columnIDiscountDesc = Columns["IDiscountDesc"];
                _columnIDiscountId = Columns["IDiscountId"];
                _columnIPA = Columns["IPA"];
                _columnIPP = Columns["IPP"];
                _columnIsPriceIncludesTax = Columns["IsPriceIncludesTax"];
                _columnItemName = Columns["ItemName"];
                _columnLPDiscountAmt = Columns["LPDiscountAmt"];
                _columnLPDiscountBenefit = Columns["LPDiscountBenefit"];
                _columnLPDiscountBenefitId = Columns["LPDiscountBenefitId"];
                _columnLPDiscountFactor = Columns["LPDiscountFactor"];
                _columnMDiscountBasis = Columns["MDiscountBasis"];
                _columnMDiscountFactor = Columns["MDiscountFactor"];
                _columnMGrossAmt = Columns["MGrossAmt"];
                _columnMRP = Columns["MRP"];
                _columnPOSSessionId = Columns["POSSessionId"];
                _columnPOSStlmId = Columns["POSStlmId"];
                _columnPromoAdvtMedia = Columns["PromoAdvtMedia"];
                _columnPromoBenefit = Columns["PromoBenefit"];
                _columnPromoCode = Columns["PromoCode"];
                _columnPromoEndDate = Columns["PromoEndDate"];
                _columnPromoEndTime = Columns["PromoEndTime"];
                _columnPromoName = Columns["PromoName"];
                _columnPromoNo = Columns["PromoNo"];
                _columnPromoSlabRangeFrom = Columns["PromoSlabRangeFrom"];
                _columnPromoSlabRangeTo = Columns["PromoSlabRangeTo"];
                _columnPromoStartDate = Columns["PromoStartDate"];
                _columnPromoStartTime = Columns["PromoStartTime"];
                _columnRSP = Columns["RSP"];
                _columnRtQty = Columns["RtQty"];
                _columnTaxDescription = Columns["TaxDescription"];
                // Last binding; the 69 lookups pair one to one with the 69 fields and constructor
                // columns.
                _columnTaxPercent = Columns["TaxPercent"];
            }

            /// <summary>
            /// Hand out the bound DataColumn objects; the row class indexes its cells with them,
            /// and callers can use them to read or write a cell of any row of this table without a
            /// name lookup.
            /// </summary>
            public DataColumn POSBillItemIdColumn { get { return _columnPOSBillItemId; } }
            public DataColumn POSBillIdColumn { get { return _columnPOSBillId; } }
            public DataColumn SerialNoColumn { get { return _columnSerialNo; } }
            public DataColumn SlipNoColumn { get { return _columnSlipNo; } }
            public DataColumn ItemPromoSatisfiedColumn { get { return _columnItemPromoSatisfied; } }
            public DataColumn BasicAmtColumn { get { return _columnBasicAmt; } }
            public DataColumn MRPAmtColumn { get { return _columnMRPAmt; } }
            public DataColumn PromoAmtColumn { get { return _columnPromoAmt; } }
            public DataColumn SalePriceColumn { get { return _columnSalePrice; } }
            public DataColumn GrossAmtColumn { get { return _columnGrossAmt; } }
            public DataColumn IDiscountAmtColumn { get { return _columnIDiscountAmt; } }
            public DataColumn MDiscountAmtColumn { get { return _columnMDiscountAmt; } }
            public DataColumn IGrossAmtColumn { get { return _columnIGrossAmt; } }
            public DataColumn DiscountAmtColumn { get { return _columnDiscountAmt; } }
            public DataColumn NetAmtColumn { get { return _columnNetAmt; } }
            public DataColumn TaxAmtColumn { get { return _columnTaxAmt; } }
            public DataColumn TaxableAmtColumn { get { return _columnTaxableAmt; } }
            public DataColumn ESPColumn { get { return _columnESP; } }
            public DataColumn ItemIdColumn { get { return _columnItemId; } }
            public DataColumn LPPointsCalculatedColumn { get { return _columnLPPointsCalculated; } }
            public DataColumn RefPOSBillItemIdColumn { get { return _columnRefPOSBillItemId; } }
            public DataColumn BarCodeColumn { get { return _columnBarCode; } }
            public DataColumn LPPointBenefitIdColumn { get { return _columnLPPointBenefitId; } }
            public DataColumn LPPointBenefitColumn { get { return _columnLPPointBenefit; } }
            public DataColumn LPPointEarnedFactorColumn { get { return _columnLPPointEarnedFactor; } }
            public DataColumn LPAmountSpendFactorColumn { get { return _columnLPAmountSpendFactor; } }
            public DataColumn LoyaltySatisfiedColumn { get { return _columnLoyaltySatisfied; } }
            public DataColumn SalesPersonIdColumn { get { return _columnSalesPersonId; } }
            public DataColumn SalesPersonNameColumn { get { return _columnSalesPersonName; } }
            public DataColumn ReturnReasonColumn { get { return _columnReturnReason; } }
            public DataColumn RemarksColumn { get { return _columnRemarks; } }
            public DataColumn QtyColumn { get { return _columnQty; } }
            public DataColumn IDiscountBasisColumn { get { return _columnIDiscountBasis; } }
            public DataColumn IDiscountDisplayColumn { get { return _columnIDiscountDisplay; } }
            public DataColumn IDiscountFactorColumn { get { return _columnIDiscountFactor; } }
            public DataColumn BillPromoSatisfiedColumn { get { return _columnBillPromoSatisfied; } }
            public DataColumn ChargeTaxExtraColumn { get { return _columnChargeTaxExtra; } }
            public DataColumn ExTaxAmtColumn { get { return _columnExTaxAmt; } }
            public DataColumn IDiscountDescColumn { get { return _columnIDiscountDesc; } }
            public DataColumn IDiscountIdColumn { get { return _columnIDiscountId; } }
            public DataColumn IPAColumn { get { return _columnIPA; } }
            public DataColumn IPPColumn { get { return _columnIPP; } }
            public DataColumn IsPriceIncludesTaxColumn { get { return _columnIsPriceIncludesTax; } }
            public DataColumn ItemNameColumn { get { return _columnItemName; } }
            public DataColumn LPDiscountAmtColumn { get { return _columnLPDiscountAmt; } }
            public DataColumn LPDiscountBenefitColumn { get { return _columnLPDiscountBenefit; } }
            public DataColumn LPDiscountBenefitIdColumn { get { return _columnLPDiscountBenefitId; } }
            public DataColumn LPDiscountFactorColumn { get { return _columnLPDiscountFactor; } }
            public DataColumn MDiscountBasisColumn { get { return _columnMDiscountBasis; } }
            public DataColumn MDiscountFactorColumn { get { return _columnMDiscountFactor; } }
            public DataColumn MGrossAmtColumn { get { return _columnMGrossAmt; } }
            public DataColumn MRPColumn { get { return _columnMRP; } }
            public DataColumn POSSessionIdColumn { get { return _columnPOSSessionId; } }
            public DataColumn POSStlmIdColumn { get { return _columnPOSStlmId; } }
            public DataColumn PromoAdvtMediaColumn { get { return _columnPromoAdvtMedia; } }
            public DataColumn PromoBenefitColumn { get { return _columnPromoBenefit; } }
            public DataColumn PromoCodeColumn { get { return _columnPromoCode; } }
            public DataColumn PromoEndDateColumn { get { return _columnPromoEndDate; } }
            public DataColumn PromoEndTimeColumn { get { return _columnPromoEndTime; } }
            public DataColumn PromoNameColumn { get { return _columnPromoName; } }
            public DataColumn PromoNoColumn { get { return _columnPromoNo; } }
            public DataColumn PromoSlabRangeFromColumn { get { return _columnPromoSlabRangeFrom; } }
            public DataColumn PromoSlabRangeToColumn { get { return _columnPromoSlabRangeTo; } }
            public DataColumn PromoStartDateColumn { get { return _columnPromoStartDate; } }
            public DataColumn PromoStartTimeColumn { get { return _columnPromoStartTime; } }
            public DataColumn RSPColumn { get { return _columnRSP; } }
            public DataColumn RtQtyColumn { get { return _columnRtQty; } }
            public DataColumn TaxDescriptionColumn { get { return _columnTaxDescription; } }
            public DataColumn TaxPercentColumn { get { return _columnTaxPercent; } }

            /// <summary>
            /// Equals Rows.Count; a row taken out with RemovePOSBillItemsRow is no longer counted,
            /// while a row marked through DataRow.Delete still is until changes are accepted.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Casts Rows[index] to the typed row; an index below 0 or at least Count makes Rows
            /// throw IndexOutOfRangeException.
            /// </summary>
            public POSBillItemsRow this[int index] { get { return (POSBillItemsRow)Rows[index]; } }

            /// <summary>
            /// Creates a row with this table's columns but does not add it; the cast holds because
            /// NewRowFromBuilder builds POSBillItemsRow. Its cells hold DBNull until set.
            /// </summary>
            public POSBillItemsRow NewPOSBillItemsRow() { return (POSBillItemsRow)NewRow(); }

            /// <summary>
            /// Appends the row; Rows.Add throws if the row already belongs to this or another
            /// table. A duplicate POSBillItemId is accepted, since no primary key is set.
            /// </summary>
            public void AddPOSBillItemsRow(POSBillItemsRow row) { Rows.Add(row); }

            /// <summary>
            /// Takes the row out of Rows at once; unlike DataRow.Delete it leaves no row in the
            /// Deleted state, so no deletion is recorded for change tracking.
            /// </summary>
            public void RemovePOSBillItemsRow(POSBillItemsRow row) { Rows.Remove(row); }

            /// <summary>
            /// Copies the schema without rows and returns it typed, with fields bound to the copy's
            /// own columns.
            /// </summary>
            public override DataTable Clone()
            {
                // base.Clone makes the copy through CreateInstance and then gives it copies of
                // this table's columns, so the fields set by the copy's constructor may point at
                // columns it no longer holds.
                POSBillItemsDataTable clone = (POSBillItemsDataTable)base.Clone();
                // Rebinds the copy's fields to its own columns; without it the copy's rows could
                // read through columns that are not in the copy.
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Lets DataTable create a POSBillItemsDataTable, not a plain DataTable, when it builds
            /// a copy of itself, as Clone does.
            /// </summary>
            protected override DataTable CreateInstance() { return new POSBillItemsDataTable(); }

            /// <summary>
            /// DataTable calls this for each row it creates, through NewRow or while loading data,
            /// so every row in the table is a POSBillItemsRow and the casts in the indexer and
            /// NewPOSBillItemsRow succeed.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new POSBillItemsRow(builder); }

            /// <summary>
            /// Tells the base class the row type, which it uses when it creates arrays of rows,
            /// such as the result of Select.
            /// </summary>
            protected override Type GetRowType() { return typeof(POSBillItemsRow); }
        }

        /// <summary>A row of the POSBillItems table.</summary>
        public partial class POSBillItemsRow : DataRow
        {
            /// <summary>
            /// The owning table kept as its typed class, so each property reaches its column field
            /// without a cast per access.
            /// </summary>
            private readonly POSBillItemsDataTable _table;

            /// <summary>
            /// Built by the table's NewRowFromBuilder; the builder ties the row to its table before
            /// the body runs.
            /// </summary>
            internal POSBillItemsRow(DataRowBuilder builder)
                : base(builder)
            {
                // Table is already the owner at this point; the cast succeeds because
                // POSBillItemsDataTable's NewRowFromBuilder creates this row type.
                _table = (POSBillItemsDataTable)Table;
            }

            /// <summary>
            /// Unboxes the cell as int, so reading it throws InvalidCastException while the cell is
            /// DBNull, as it is in a fresh row from NewPOSBillItemsRow.
            /// </summary>
            public int POSBillItemId
            {
                get { return (int)this[_table.POSBillItemIdColumn]; }
                // Writing a cell changes RowState: an Unchanged row becomes Modified, while an
                // Added or Detached row keeps its state.
                set { this[_table.POSBillItemIdColumn] = value; }
            }

            /// <summary>
            /// True exactly when the POSBillItemId getter would throw for a DBNull cell; test it
            /// first.
            /// </summary>
            public bool IsPOSBillItemIdNull() { return IsNull(_table.POSBillItemIdColumn); }

            /// <summary>
            /// Convert.DBNull is DBNull.Value; the column allows nulls, so this only marks the cell
            /// empty.
            /// </summary>
            public void SetPOSBillItemIdNull() { this[_table.POSBillItemIdColumn] = Convert.DBNull; }

            /// <summary>
            /// The bill id is a plain int with no relation to a bill table, so lines from different
            /// bills can share this table.
            /// </summary>
            public int POSBillId
            {
                get { return (int)this[_table.POSBillIdColumn]; }
                set { this[_table.POSBillIdColumn] = value; }
            }

            public bool IsPOSBillIdNull() { return IsNull(_table.POSBillIdColumn); }

            public void SetPOSBillIdNull() { this[_table.POSBillIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Line serial as int; on a new row read IsSerialNoNull first, since the cell starts as
            /// DBNull.
            /// </summary>
            public int SerialNo
            {
                get { return (int)this[_table.SerialNoColumn]; }
                set { this[_table.SerialNoColumn] = value; }
            }

            public bool IsSerialNoNull() { return IsNull(_table.SerialNoColumn); }

            public void SetSerialNoNull() { this[_table.SerialNoColumn] = Convert.DBNull; }

            /// <summary>
            /// The string cast does not turn DBNull into null or an empty string: it throws
            /// InvalidCastException, so an absent slip is found with IsSlipNoNull.
            /// </summary>
            public string SlipNo
            {
                get { return (string)this[_table.SlipNoColumn]; }
                set { this[_table.SlipNoColumn] = value; }
            }

            public bool IsSlipNoNull() { return IsNull(_table.SlipNoColumn); }

            public void SetSlipNoNull() { this[_table.SlipNoColumn] = Convert.DBNull; }

            /// <summary>
            /// Int flag; a stored 0 reads back as 0, while a cell never set throws instead of
            /// reading as 0.
            /// </summary>
            public int ItemPromoSatisfied
            {
                get { return (int)this[_table.ItemPromoSatisfiedColumn]; }
                set { this[_table.ItemPromoSatisfiedColumn] = value; }
            }

            public bool IsItemPromoSatisfiedNull() { return IsNull(_table.ItemPromoSatisfiedColumn); }

            public void SetItemPromoSatisfiedNull() { this[_table.ItemPromoSatisfiedColumn] = Convert.DBNull; }

            /// <summary>
            /// Unboxing needs the stored value to be decimal, which the column's DataType ensures
            /// for values written through it; an int 5 passed here is already converted to 5m by
            /// C#.
            /// </summary>
            public decimal BasicAmt
            {
                get { return (decimal)this[_table.BasicAmtColumn]; }
                set { this[_table.BasicAmtColumn] = value; }
            }

            public bool IsBasicAmtNull() { return IsNull(_table.BasicAmtColumn); }

            public void SetBasicAmtNull() { this[_table.BasicAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// Stored on its own; writing MRPAmt does not change MRP, nor the reverse.
            /// </summary>
            public decimal MRPAmt
            {
                get { return (decimal)this[_table.MRPAmtColumn]; }
                set { this[_table.MRPAmtColumn] = value; }
            }

            public bool IsMRPAmtNull() { return IsNull(_table.MRPAmtColumn); }

            public void SetMRPAmtNull() { this[_table.MRPAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// Line-level promo amount; the bill-level PromoAmt of the model is a separate value
            /// that this table does not compute.
            /// </summary>
            public decimal PromoAmt
            {
                get { return (decimal)this[_table.PromoAmtColumn]; }
                set { this[_table.PromoAmtColumn] = value; }
            }

            public bool IsPromoAmtNull() { return IsNull(_table.PromoAmtColumn); }

            public void SetPromoAmtNull() { this[_table.PromoAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal sale price; like the other amounts, it is read only after IsSalePriceNull is
            /// false.
            /// </summary>
            public decimal SalePrice
            {
                get { return (decimal)this[_table.SalePriceColumn]; }
                set { this[_table.SalePriceColumn] = value; }
            }

            public bool IsSalePriceNull() { return IsNull(_table.SalePriceColumn); }

            public void SetSalePriceNull() { this[_table.SalePriceColumn] = Convert.DBNull; }

            /// <summary>
            /// GrossAmt holds what was written; no Expression ties it to SalePrice and Qty, so with
            /// SalePrice 250 and Qty 2 it still reads whatever was stored, 500 or not.
            /// </summary>
            public decimal GrossAmt
            {
                get { return (decimal)this[_table.GrossAmtColumn]; }
                set { this[_table.GrossAmtColumn] = value; }
            }

            public bool IsGrossAmtNull() { return IsNull(_table.GrossAmtColumn); }

            public void SetGrossAmtNull() { this[_table.GrossAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// IDiscountAmt and MDiscountAmt below are separate decimal cells; DiscountAmt does not
            /// add them up by itself.
            /// </summary>
            public decimal IDiscountAmt
            {
                get { return (decimal)this[_table.IDiscountAmtColumn]; }
                set { this[_table.IDiscountAmtColumn] = value; }
            }

            public bool IsIDiscountAmtNull() { return IsNull(_table.IDiscountAmtColumn); }

            public void SetIDiscountAmtNull() { this[_table.IDiscountAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal, independent of MDiscountFactor and MDiscountBasis; changing the factor
            /// leaves this amount as it was.
            /// </summary>
            public decimal MDiscountAmt
            {
                get { return (decimal)this[_table.MDiscountAmtColumn]; }
                set { this[_table.MDiscountAmtColumn] = value; }
            }

            public bool IsMDiscountAmtNull() { return IsNull(_table.MDiscountAmtColumn); }

            public void SetMDiscountAmtNull() { this[_table.MDiscountAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// IGrossAmt is stored, not derived; the table keeps no link between it and GrossAmt or
            /// IDiscountAmt.
            /// </summary>
            public decimal IGrossAmt
            {
                get { return (decimal)this[_table.IGrossAmtColumn]; }
                set { this[_table.IGrossAmtColumn] = value; }
            }

            public bool IsIGrossAmtNull() { return IsNull(_table.IGrossAmtColumn); }

            public void SetIGrossAmtNull() { this[_table.IGrossAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// A DBNull DiscountAmt is different from a zero discount: IsDiscountAmtNull tells them
            /// apart, and the getter throws only on the first.
            /// </summary>
            public decimal DiscountAmt
            {
                get { return (decimal)this[_table.DiscountAmtColumn]; }
                set { this[_table.DiscountAmtColumn] = value; }
            }

            public bool IsDiscountAmtNull() { return IsNull(_table.DiscountAmtColumn); }

            public void SetDiscountAmtNull() { this[_table.DiscountAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// No Expression ties NetAmt to GrossAmt and DiscountAmt, so after either changes
            /// NetAmt keeps its old value until it is set.
            /// </summary>
            public decimal NetAmt
            {
                get { return (decimal)this[_table.NetAmtColumn]; }
                set { this[_table.NetAmtColumn] = value; }
            }

            public bool IsNetAmtNull() { return IsNull(_table.NetAmtColumn); }

            public void SetNetAmtNull() { this[_table.NetAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal tax amount, stored beside TaxPercent and TaxableAmt without being recomputed
            /// from them.
            /// </summary>
            public decimal TaxAmt
            {
                get { return (decimal)this[_table.TaxAmtColumn]; }
                set { this[_table.TaxAmtColumn] = value; }
            }

            public bool IsTaxAmtNull() { return IsNull(_table.TaxAmtColumn); }

            public void SetTaxAmtNull() { this[_table.TaxAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// TaxableAmt is set like any other cell; with TaxableAmt 1000 and TaxPercent 5 the
            /// table does not itself produce a TaxAmt of 50.
            /// </summary>
            public decimal TaxableAmt
            {
                get { return (decimal)this[_table.TaxableAmtColumn]; }
                set { this[_table.TaxableAmtColumn] = value; }
            }

            public bool IsTaxableAmtNull() { return IsNull(_table.TaxableAmtColumn); }

            public void SetTaxableAmtNull() { this[_table.TaxableAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal; as with the other amounts, the getter throws on a DBNull cell, so IsESPNull
            /// comes first.
            /// </summary>
            public decimal ESP
            {
                get { return (decimal)this[_table.ESPColumn]; }
                set { this[_table.ESPColumn] = value; }
            }

            public bool IsESPNull() { return IsNull(_table.ESPColumn); }

            public void SetESPNull() { this[_table.ESPColumn] = Convert.DBNull; }

            /// <summary>
            /// String item code; compare it as text, since the column does not normalise case or
            /// leading zeros.
            /// </summary>
            public string ItemId
            {
                get { return (string)this[_table.ItemIdColumn]; }
                set { this[_table.ItemIdColumn] = value; }
            }

            public bool IsItemIdNull() { return IsNull(_table.ItemIdColumn); }

            public void SetItemIdNull() { this[_table.ItemIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Int, whereas LPPointEarnedFactor and LPAmountSpendFactor are decimals; a
            /// whole-number result has to be rounded by the code that sets it.
            /// </summary>
            public int LPPointsCalculated
            {
                get { return (int)this[_table.LPPointsCalculatedColumn]; }
                set { this[_table.LPPointsCalculatedColumn] = value; }
            }

            public bool IsLPPointsCalculatedNull() { return IsNull(_table.LPPointsCalculatedColumn); }

            public void SetLPPointsCalculatedNull() { this[_table.LPPointsCalculatedColumn] = Convert.DBNull; }

            /// <summary>
            /// A line with no reference is held as DBNull, which the int property cannot express,
            /// so IsRefPOSBillItemIdNull is the way to see that there is none.
            /// </summary>
            public int RefPOSBillItemId
            {
                get { return (int)this[_table.RefPOSBillItemIdColumn]; }
                set { this[_table.RefPOSBillItemIdColumn] = value; }
            }

            public bool IsRefPOSBillItemIdNull() { return IsNull(_table.RefPOSBillItemIdColumn); }

            public void SetRefPOSBillItemIdNull() { this[_table.RefPOSBillItemIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Barcode as text; it need not equal ItemId, which is a column of its own.
            /// </summary>
            public string BarCode
            {
                get { return (string)this[_table.BarCodeColumn]; }
                set { this[_table.BarCodeColumn] = value; }
            }

            public bool IsBarCodeNull() { return IsNull(_table.BarCodeColumn); }

            public void SetBarCodeNull() { this[_table.BarCodeColumn] = Convert.DBNull; }

            /// <summary>
            /// Id and display name of the point benefit are two string columns set separately.
            /// </summary>
            public string LPPointBenefitId
            {
                get { return (string)this[_table.LPPointBenefitIdColumn]; }
                set { this[_table.LPPointBenefitIdColumn] = value; }
            }

            public bool IsLPPointBenefitIdNull() { return IsNull(_table.LPPointBenefitIdColumn); }

            public void SetLPPointBenefitIdNull() { this[_table.LPPointBenefitIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Plain text beside LPPointBenefitId; setting the id does not fill this name.
            /// </summary>
            public string LPPointBenefit
            {
                get { return (string)this[_table.LPPointBenefitColumn]; }
                set { this[_table.LPPointBenefitColumn] = value; }
            }

            public bool IsLPPointBenefitNull() { return IsNull(_table.LPPointBenefitColumn); }

            public void SetLPPointBenefitNull() { this[_table.LPPointBenefitColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal factor; the table stores it and computes nothing from it.
            /// </summary>
            public decimal LPPointEarnedFactor
            {
                get { return (decimal)this[_table.LPPointEarnedFactorColumn]; }
                set { this[_table.LPPointEarnedFactorColumn] = value; }
            }

            public bool IsLPPointEarnedFactorNull() { return IsNull(_table.LPPointEarnedFactorColumn); }

            public void SetLPPointEarnedFactorNull() { this[_table.LPPointEarnedFactorColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal factor stored as given, next to LPPointEarnedFactor.
            /// </summary>
            public decimal LPAmountSpendFactor
            {
                get { return (decimal)this[_table.LPAmountSpendFactorColumn]; }
                set { this[_table.LPAmountSpendFactorColumn] = value; }
            }

            public bool IsLPAmountSpendFactorNull() { return IsNull(_table.LPAmountSpendFactorColumn); }

            public void SetLPAmountSpendFactorNull() { this[_table.LPAmountSpendFactorColumn] = Convert.DBNull; }

            /// <summary>
            /// Int flag, like ItemPromoSatisfied; test it as a number.
            /// </summary>
            public int LoyaltySatisfied
            {
                get { return (int)this[_table.LoyaltySatisfiedColumn]; }
                set { this[_table.LoyaltySatisfiedColumn] = value; }
            }

            public bool IsLoyaltySatisfiedNull() { return IsNull(_table.LoyaltySatisfiedColumn); }

            public void SetLoyaltySatisfiedNull() { this[_table.LoyaltySatisfiedColumn] = Convert.DBNull; }

            /// <summary>
            /// SetSalesPersonIdNull clears only the id; SalesPersonName keeps its text unless
            /// cleared too.
            /// </summary>
            public int SalesPersonId
            {
                get { return (int)this[_table.SalesPersonIdColumn]; }
                set { this[_table.SalesPersonIdColumn] = value; }
            }

            public bool IsSalesPersonIdNull() { return IsNull(_table.SalesPersonIdColumn); }

            public void SetSalesPersonIdNull() { this[_table.SalesPersonIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Text stored beside SalesPersonId, with no lookup behind it.
            /// </summary>
            public string SalesPersonName
            {
                get { return (string)this[_table.SalesPersonNameColumn]; }
                set { this[_table.SalesPersonNameColumn] = value; }
            }

            public bool IsSalesPersonNameNull() { return IsNull(_table.SalesPersonNameColumn); }

            public void SetSalesPersonNameNull() { this[_table.SalesPersonNameColumn] = Convert.DBNull; }

            /// <summary>
            /// Return reason as text; the model's AddReturnItemReason takes an int reasonId, while
            /// this cell holds a string.
            /// </summary>
            public string ReturnReason
            {
                get { return (string)this[_table.ReturnReasonColumn]; }
                set { this[_table.ReturnReasonColumn] = value; }
            }

            public bool IsReturnReasonNull() { return IsNull(_table.ReturnReasonColumn); }

            public void SetReturnReasonNull() { this[_table.ReturnReasonColumn] = Convert.DBNull; }

            /// <summary>
            /// Free text per line; a DBNull cell throws on read, so use IsRemarksNull before
            /// showing it.
            /// </summary>
            public string Remarks
            {
                get { return (string)this[_table.RemarksColumn]; }
                set { this[_table.RemarksColumn] = value; }
            }

            public bool IsRemarksNull() { return IsNull(_table.RemarksColumn); }

            public void SetRemarksNull() { this[_table.RemarksColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal quantity, so a value such as 1.5 is kept without rounding.
            /// </summary>
            public decimal Qty
            {
                get { return (decimal)this[_table.QtyColumn]; }
                set { this[_table.QtyColumn] = value; }
            }

            public bool IsQtyNull() { return IsNull(_table.QtyColumn); }

            public void SetQtyNull() { this[_table.QtyColumn] = Convert.DBNull; }

            /// <summary>
            /// Basis of the item discount as text, stored beside IDiscountDisplay and
            /// IDiscountFactor.
            /// </summary>
            public string IDiscountBasis
            {
                get { return (string)this[_table.IDiscountBasisColumn]; }
                set { this[_table.IDiscountBasisColumn] = value; }
            }

            public bool IsIDiscountBasisNull() { return IsNull(_table.IDiscountBasisColumn); }

            public void SetIDiscountBasisNull() { this[_table.IDiscountBasisColumn] = Convert.DBNull; }

            /// <summary>
            /// Display text for the item discount; nothing keeps it in step with IDiscountFactor.
            /// </summary>
            public string IDiscountDisplay
            {
                get { return (string)this[_table.IDiscountDisplayColumn]; }
                set { this[_table.IDiscountDisplayColumn] = value; }
            }

            public bool IsIDiscountDisplayNull() { return IsNull(_table.IDiscountDisplayColumn); }

            public void SetIDiscountDisplayNull() { this[_table.IDiscountDisplayColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal factor; changing it does not recompute IDiscountAmt.
            /// </summary>
            public decimal IDiscountFactor
            {
                get { return (decimal)this[_table.IDiscountFactorColumn]; }
                set { this[_table.IDiscountFactorColumn] = value; }
            }

            public bool IsIDiscountFactorNull() { return IsNull(_table.IDiscountFactorColumn); }

            public void SetIDiscountFactorNull() { this[_table.IDiscountFactorColumn] = Convert.DBNull; }
        }

        /// <summary>The POSBillMOPs table.</summary>
        [Serializable]
        public partial class POSBillMOPsDataTable : TypedTableBase<POSBillMOPsRow>
        {
            /// <summary>
            /// One field per column, 62 in all, set in the constructor and rebound by InitVars;
            /// rows read through these objects, so a field left null breaks the property using it.
            /// </summary>
            private DataColumn _columnMOPType;
            /// <summary>
            /// Tender is decimal, as are the base, forex and card-commission amounts that follow.
            /// </summary>
            private DataColumn _columnTender;
            private DataColumn _columnCCNo;
            private DataColumn _columnMOPName;
            /// <summary>
            /// TPEDC is an int column; the related bank, card type and response are separate string
            /// columns further down.
            /// </summary>
            private DataColumn _columnTPEDC;
            /// <summary>
            /// CCValidUpto is text, not DateTime, so whatever was entered is stored as given and
            /// never parsed.
            /// </summary>
            private DataColumn _columnCCValidUpto;
            /// <summary>
            /// POSBillMOPId is the int that the model's tender methods take; no primary key is set,
            /// so duplicates are not rejected.
            /// </summary>
            private DataColumn _columnPOSBillMOPId;
            private DataColumn _columnAllowMultiLine;
            private DataColumn _columnAdjBaseAmt;
            private DataColumn _columnBaseAmt;
            private DataColumn _columnBaseBalance;
            private DataColumn _columnBaseTender;
            private DataColumn _columnCCCommAmt;
            private DataColumn _columnCCHolderName;
            private DataColumn _columnCCType;
            private DataColumn _columnForexAmt;
            private DataColumn _columnForexBalance;
            private DataColumn _columnForexTender;
            private DataColumn _columnRefPOSBillId;
            private DataColumn _columnRefPOSBillMOPId;
            private DataColumn _columnPOSStlmId;
            private DataColumn _columnPOSBillCNId;
            /// <summary>
            /// POSBillCNDataVersion is typed long, so the getter unboxes a long; the column
            /// converts values written to it to that type.
            /// </summary>
            private DataColumn _columnPOSBillCNDataVersion;
            private DataColumn _columnCreditNoteCustomerId;
            private DataColumn _columnDetail;
            private DataColumn _columnRecordType;
            /// <summary>
            /// CNNo and DNNo are text, CNDate and DNDate are DateTime.
            /// </summary>
            private DataColumn _columnCNNo;
            private DataColumn _columnCNDate;
            private DataColumn _columnDNNo;
            private DataColumn _columnDNDate;
            private DataColumn _columnLPRedemptionTokenId;
            private DataColumn _columnRedeemOn;
            private DataColumn _columnTokenNo;
            private DataColumn _columnRedeemPoint;
            private DataColumn _columnIsDenoApplicable;
            /// <summary>
            /// ForexRate sits beside ForexAmt and BaseAmt, but changing the rate leaves both
            /// amounts as they were.
            /// </summary>
            private DataColumn _columnForexRate;
            private DataColumn _columnIsBaseCurrency;
            /// <summary>
            /// MOPId is text, unlike the int POSBillMOPId that identifies a single tender line.
            /// </summary>
            private DataColumn _columnMOPId;
            private DataColumn _columnAllowNegativeTender;
            private DataColumn _columnMOPDesc;
            private DataColumn _columnMOPShortCode;
            private DataColumn _columnCCCommPercent;
            /// <summary>
            /// DisplayOrder is an int; rows stay in insertion order, not sorted by it, so order
            /// them with a DataView or Select when it matters.
            /// </summary>
            private DataColumn _columnDisplayOrder;
            private DataColumn _columnCurrencyId;
            private DataColumn _columnCurrencyName;
            private DataColumn _columnCurrencySymbol;
            private DataColumn _columnMOPStlmDesc;
            private DataColumn _columnBlockPromotionMode;
            private DataColumn _columnRestrictBenefit;
            private DataColumn _columnPOSBillId;
            private DataColumn _columnPOSSessionId;
            private DataColumn _columnPOSBillDNId;
            /// <summary>
            /// GlobalPOSBillCNId is a string while POSBillCNId is an int; they are two columns and
            /// one does not fill the other.
            /// </summary>
            private DataColumn _columnGlobalPOSBillCNId;
            private DataColumn _columnGlobalPOSBillCNNo;
            private DataColumn _columnTpEDCBankName;
            private DataColumn _columnTpEDCCardType;
            private DataColumn _columnTpEDCResponse;
            private DataColumn _columnTpBillRefNumber;
            private DataColumn _columnWLTMobile;
            private DataColumn _columnWLTOTPCode;
            private DataColumn _columnWLTResponse;
            private DataColumn _columnWalletRefNumber;

            /// <summary>
            /// Builds the POSBillMOPs schema: names the table and adds the 62 columns in a fixed
            /// order with their CLR types, all nullable and without defaults.
            /// </summary>
            public POSBillMOPsDataTable()
            {
                // The name a DataSet lists this table under and by which serialized or merged data
                // is matched to it.
                TableName = "POSBillMOPs";
                // First column, ordinal 0; Tender is ordinal 1, so code reading cells by index
                // depends on this order.
                _columnMOPType = new DataColumn("MOPType", typeof(string));
                Columns.Add(_columnMOPType);
                _columnTender = new DataColumn("Tender", typeof(decimal));
                Columns.Add(_columnTender);
                _columnCCNo = new DataColumn("CCNo", typeof(string));
                Columns.Add(_columnCCNo);
                _columnMOPName = new DataColumn("MOPName", typeof(string));
                Columns.Add(_columnMOPName);
                _columnTPEDC = new DataColumn("TPEDC", typeof(int));
                Columns.Add(_columnTPEDC);
                _columnCCValidUpto = new DataColumn("CCValidUpto", typeof(string));
                Columns.Add(_columnCCValidUpto);
                _columnPOSBillMOPId = new DataColumn("POSBillMOPId", typeof(int));
                Columns.Add(_columnPOSBillMOPId);
                _columnAllowMultiLine = new DataColumn("AllowMultiLine", typeof(int));
                Columns.Add(_columnAllowMultiLine);
                _columnAdjBaseAmt = new DataColumn("AdjBaseAmt", typeof(decimal));
                Columns.Add(_columnAdjBaseAmt);
                _columnBaseAmt = new DataColumn("BaseAmt", typeof(decimal));
                Columns.Add(_columnBaseAmt);
                _columnBaseBalance = new DataColumn("BaseBalance", typeof(decimal));
                Columns.Add(_columnBaseBalance);
                _columnBaseTender = new DataColumn("BaseTender", typeof(decimal));
                Columns.Add(_columnBaseTender);
                _columnCCCommAmt = new DataColumn("CCCommAmt", typeof(decimal));
                Columns.Add(_columnCCCommAmt);
                _columnCCHolderName = new DataColumn("CCHolderName", typeof(string));
                Columns.Add(_columnCCHolderName);
                _columnCCType = new DataColumn("CCType", typeof(string));
                Columns.Add(_columnCCType);
                _columnForexAmt = new DataColumn("ForexAmt", typeof(decimal));
                Columns.Add(_columnForexAmt);
                _columnForexBalance = new DataColumn("ForexBalance", typeof(decimal));
                Columns.Add(_columnForexBalance);
                _columnForexTender = new DataColumn("ForexTender", typeof(decimal));
                Columns.Add(_columnForexTender);
                _columnRefPOSBillId = new DataColumn("RefPOSBillId", typeof(int));
                Columns.Add(_columnRefPOSBillId);
                _columnRefPOSBillMOPId = new DataColumn("RefPOSBillMOPId", typeof(int));
                Columns.Add(_columnRefPOSBillMOPId);
                _columnPOSStlmId = new DataColumn("POSStlmId", typeof(int));
                Columns.Add(_columnPOSStlmId);
                _columnPOSBillCNId = new DataColumn("POSBillCNId", typeof(int));
                Columns.Add(_columnPOSBillCNId);
                // The only long column of the table; reading it through a plain DataRow gives a
                // boxed long, not an int.
                _columnPOSBillCNDataVersion = new DataColumn("POSBillCNDataVersion", typeof(long));
                Columns.Add(_columnPOSBillCNDataVersion);
                _columnCreditNoteCustomerId = new DataColumn("CreditNoteCustomerId", typeof(string));
                Columns.Add(_columnCreditNoteCustomerId);
                _columnDetail = new DataColumn("Detail", typeof(string));
                Columns.Add(_columnDetail);
                _columnRecordType = new DataColumn("RecordType", typeof(string));
                Columns.Add(_columnRecordType);
                _columnCNNo = new DataColumn("CNNo", typeof(string));
                Columns.Add(_columnCNNo);
                // Dates go in as DateTime values; CNDate and DNDate keep whatever time part is
                // written.
                _columnCNDate = new DataColumn("CNDate", typeof(DateTime));
                Columns.Add(_columnCNDate);
                _columnDNNo = new DataColumn("DNNo", typeof(string));
                Columns.Add(_columnDNNo);
                _columnDNDate = new DataColumn("DNDate", typeof(DateTime));
                Columns.Add(_columnDNDate);
                _columnLPRedemptionTokenId = new DataColumn("LPRedemptionTokenId", typeof(int));
                Columns.Add(_columnLPRedemptionTokenId);
                _columnRedeemOn = new DataColumn("RedeemOn", typeof(DateTime));
                Columns.Add(_columnRedeemOn);
                _columnTokenNo = new DataColumn("TokenNo", typeof(string));
                Columns.Add(_columnTokenNo);
                _columnRedeemPoint = new DataColumn("RedeemPoint", typeof(decimal));
                Columns.Add(_columnRedeemPoint);
                _columnIsDenoApplicable = new DataColumn("IsDenoApplicable", typeof(int));
                Columns.Add(_columnIsDenoApplicable);
                _columnForexRate = new DataColumn("ForexRate", typeof(decimal));
                Columns.Add(_columnForexRate);
                _columnIsBaseCurrency = new DataColumn("IsBaseCurrency", typeof(int));
                Columns.Add(_columnIsBaseCurrency);
                _columnMOPId = new DataColumn("MOPId", typeof(string));
                Columns.Add(_columnMOPId);
                _columnAllowNegativeTender = new DataColumn("AllowNegativeTender", typeof(int));
                Columns.Add(_columnAllowNegativeTender);
                _columnMOPDesc = new DataColumn("MOPDesc", typeof(string));
                Columns.Add(_columnMOPDesc);
                _columnMOPShortCode = new DataColumn("MOPShortCode", typeof(string));
                Columns.Add(_columnMOPShortCode);
                _columnCCCommPercent = new DataColumn("CCCommPercent", typeof(decimal));
                Columns.Add(_columnCCCommPercent);
                // Int column; sorting by it is left to the reader of the table.
                _columnDisplayOrder = new DataColumn("DisplayOrder", typeof(int));
                Columns.Add(_columnDisplayOrder);
                _columnCurrencyId = new DataColumn("CurrencyId", typeof(string));
                Columns.Add(_columnCurrencyId);
                _columnCurrencyName = new DataColumn("CurrencyName", typeof(string));
                Columns.Add(_columnCurrencyName);
                _columnCurrencySymbol = new DataColumn("CurrencySymbol", typeof(string));
                Columns.Add(_columnCurrencySymbol);
                _columnMOPStlmDesc = new DataColumn("MOPStlmDesc", typeof(string));
                Columns.Add(_columnMOPStlmDesc);
                _columnBlockPromotionMode = new DataColumn("BlockPromotionMode", typeof(string));
                Columns.Add(_columnBlockPromotionMode);
                _columnRestrictBenefit = new DataColumn("RestrictBenefit", typeof(int));
                Columns.Add(_columnRestrictBenefit);
                _columnPOSBillId = new DataColumn("POSBillId", typeof(int));
                Columns.Add(_columnPOSBillId);
                _columnPOSSessionId = new DataColumn("POSSessionId", typeof(int));
                Columns.Add(_columnPOSSessionId);
                _columnPOSBillDNId = new DataColumn("POSBillDNId", typeof(int));
                Columns.Add(_columnPOSBillDNId);
                _columnGlobalPOSBillCNId = new DataColumn("GlobalPOSBillCNId", typeof(string));
                Columns.Add(_columnGlobalPOSBillCNId);
                _columnGlobalPOSBillCNNo = new DataColumn("GlobalPOSBillCNNo", typeof(string));
                Columns.Add(_columnGlobalPOSBillCNNo);
                _columnTpEDCBankName = new DataColumn("TpEDCBankName", typeof(string));
                Columns.Add(_columnTpEDCBankName);
                _columnTpEDCCardType = new DataColumn("TpEDCCardType", typeof(string));
                Columns.Add(_columnTpEDCCardType);
                _columnTpEDCResponse = new DataColumn("TpEDCResponse", typeof(string));
                Columns.Add(_columnTpEDCResponse);
                _columnTpBillRefNumber = new DataColumn("TpBillRefNumber", typeof(string));
                Columns.Add(_columnTpBillRefNumber);
                _columnWLTMobile = new DataColumn("WLTMobile", typeof(string));
                Columns.Add(_columnWLTMobile);
                _columnWLTOTPCode = new DataColumn("WLTOTPCode", typeof(string));
                Columns.Add(_columnWLTOTPCode);
                _columnWLTResponse = new DataColumn("WLTResponse", typeof(string));
                Columns.Add(_columnWLTResponse);
                _columnWalletRefNumber = new DataColumn("WalletRefNumber", typeof(string));
                // Last of the 62 columns; a new column also needs its field, its InitVars binding
                // and its column property.
                Columns.Add(_columnWalletRefNumber);
            }

            /// <summary>
            /// Serialization constructor: the base restores columns and rows, not this class's
            /// fields, so they are bound again.
            /// </summary>
            protected POSBillMOPsDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Without this every field stays null after deserialization and each
                // POSBillMOPsRow property fails.
                InitVars();
            }

            /// <summary>
            /// Binds each field to the column of the same name; adds nothing, so an absent name
            /// leaves its field null.
            /// </summary>
            internal void InitVars()
            {
                // These names must match the constructor's, or the binding finds no column.
                _columnMOPType = Columns["MOPType"];
                _columnTender = Columns["Tender"];
                _columnCCNo = Columns["CCNo"];
                _columnMOPName = Columns["MOPName"];
                _columnTPEDC = Columns["TPEDC"];
                _columnCCValidUpto = Columns["CCValidUpto"];
                _columnPOSBillMOPId = Columns["POSBillMOPId"];
                _columnAllowMultiLine = Columns["AllowMultiLine"];
                _columnAdjBaseAmt = Columns["AdjBaseAmt"];
                _columnBaseAmt = Columns["BaseAmt"];
                _columnBaseBalance = Columns["BaseBalance"];
                _columnBaseTender = Columns["BaseTender"];
                _columnCCCommAmt = Columns["CCCommAmt"];
                _columnCCHolderName = Columns["CCHolderName"];
                _columnCCType = Columns["CCType"];
                _columnForexAmt = Columns["ForexAmt"];
                _columnForexBalance = Columns["ForexBalance"];
                _columnForexTender = Columns["ForexTender"];
                _columnRefPOSBillId = Columns["RefPOSBillId"];
                _columnRefPOSBillMOPId = Columns["RefPOSBillMOPId"];
                _columnPOSStlmId = Columns["POSStlmId"];
                _columnPOSBillCNId = Columns["POSBillCNId"];
                _columnPOSBillCNDataVersion = Columns["POSBillCNDataVersion"];
                _columnCreditNoteCustomerId = Columns["CreditNoteCustomerId"];
                _columnDetail = Columns["Detail"];
                _columnRecordType = Columns["RecordType"];
                _columnCNNo = Columns["CNNo"];
                _columnCNDate = Columns["CNDate"];
                _columnDNNo = Columns["DNNo"];
                _columnDNDate = Columns["DNDate"];
                _columnLPRedemptionTokenId = Columns["LPRedemptionTokenId"];
                _columnRedeemOn = Columns["RedeemOn"];
                _columnTokenNo = Columns["TokenNo"];
                _columnRedeemPoint = Columns["RedeemPoint"];
                _columnIsDenoApplicable = Columns["IsDenoApplicable"];
                _columnForexRate = Columns["ForexRate"];
                _columnIsBaseCurrency = Columns["IsBaseCurrency"];
                _columnMOPId = Columns["MOPId"];
                _columnAllowNegativeTender = Columns["AllowNegativeTender"];
                _columnMOPDesc = Columns["MOPDesc"];
                _columnMOPShortCode = Columns["MOPShortCode"];
                _columnCCCommPercent = Columns["CCCommPercent"];
                _columnDisplayOrder = Columns["DisplayOrder"];
                _columnCurrencyId = Columns["CurrencyId"];
                _columnCurrencyName = Columns["CurrencyName"];
                _columnCurrencySymbol = Columns["CurrencySymbol"];
                _columnMOPStlmDesc = Columns["MOPStlmDesc"];
                _columnBlockPromotionMode = Columns["BlockPromotionMode"];
                _columnRestrictBenefit = Columns["RestrictBenefit"];
                _columnPOSBillId = Columns["POSBillId"];
                _columnPOSSessionId = Columns["POSSessionId"];
                _columnPOSBillDNId = Columns["POSBillDNId"];
                _columnGlobalPOSBillCNId = Columns["GlobalPOSBillCNId"];
                _columnGlobalPOSBillCNNo = Columns["GlobalPOSBillCNNo"];
                _columnTpEDCBankName = Columns["TpEDCBankName"];
                _columnTpEDCCardType = Columns["TpEDCCardType"];
                _columnTpEDCResponse = Columns["TpEDCResponse"];
                _columnTpBillRefNumber = Columns["TpBillRefNumber"];
                _columnWLTMobile = Columns["WLTMobile"];
                _columnWLTOTPCode = Columns["WLTOTPCode"];
                _columnWLTResponse = Columns["WLTResponse"];
                // Last binding; 62 lookups for 62 fields.
                _columnWalletRefNumber = Columns["WalletRefNumber"];
            }

            /// <summary>
            /// Expose the bound columns; POSBillMOPsRow indexes its cells with them.
            /// </summary>
            public DataColumn MOPTypeColumn { get { return _columnMOPType; } }
            public DataColumn TenderColumn { get { return _columnTender; } }
            public DataColumn CCNoColumn { get { return _columnCCNo; } }
            public DataColumn MOPNameColumn { get { return _columnMOPName; } }
            public DataColumn TPEDCColumn { get { return _columnTPEDC; } }
            public DataColumn CCValidUptoColumn { get { return _columnCCValidUpto; } }
            public DataColumn POSBillMOPIdColumn { get { return _columnPOSBillMOPId; } }
            public DataColumn AllowMultiLineColumn { get { return _columnAllowMultiLine; } }
            public DataColumn AdjBaseAmtColumn { get { return _columnAdjBaseAmt; } }
            public DataColumn BaseAmtColumn { get { return _columnBaseAmt; } }
            public DataColumn BaseBalanceColumn { get { return _columnBaseBalance; } }
            public DataColumn BaseTenderColumn { get { return _columnBaseTender; } }
            public DataColumn CCCommAmtColumn { get { return _columnCCCommAmt; } }
            public DataColumn CCHolderNameColumn { get { return _columnCCHolderName; } }
            public DataColumn CCTypeColumn { get { return _columnCCType; } }
            public DataColumn ForexAmtColumn { get { return _columnForexAmt; } }
            public DataColumn ForexBalanceColumn { get { return _columnForexBalance; } }
            public DataColumn ForexTenderColumn { get { return _columnForexTender; } }
            public DataColumn RefPOSBillIdColumn { get { return _columnRefPOSBillId; } }
            public DataColumn RefPOSBillMOPIdColumn { get { return _columnRefPOSBillMOPId; } }
            public DataColumn POSStlmIdColumn { get { return _columnPOSStlmId; } }
            public DataColumn POSBillCNIdColumn { get { return _columnPOSBillCNId; } }
            public DataColumn POSBillCNDataVersionColumn { get { return _columnPOSBillCNDataVersion; } }
            public DataColumn CreditNoteCustomerIdColumn { get { return _columnCreditNoteCustomerId; } }
            public DataColumn DetailColumn { get { return _columnDetail; } }
            public DataColumn RecordTypeColumn { get { return _columnRecordType; } }
            public DataColumn CNNoColumn { get { return _columnCNNo; } }
            public DataColumn CNDateColumn { get { return _columnCNDate; } }
            public DataColumn DNNoColumn { get { return _columnDNNo; } }
            public DataColumn DNDateColumn { get { return _columnDNDate; } }
            public DataColumn LPRedemptionTokenIdColumn { get { return _columnLPRedemptionTokenId; } }
            public DataColumn RedeemOnColumn { get { return _columnRedeemOn; } }
            public DataColumn TokenNoColumn { get { return _columnTokenNo; } }
            public DataColumn RedeemPointColumn { get { return _columnRedeemPoint; } }
            public DataColumn IsDenoApplicableColumn { get { return _columnIsDenoApplicable; } }
            public DataColumn ForexRateColumn { get { return _columnForexRate; } }
            public DataColumn IsBaseCurrencyColumn { get { return _columnIsBaseCurrency; } }
            public DataColumn MOPIdColumn { get { return _columnMOPId; } }
            public DataColumn AllowNegativeTenderColumn { get { return _columnAllowNegativeTender; } }
            public DataColumn MOPDescColumn { get { return _columnMOPDesc; } }
            public DataColumn MOPShortCodeColumn { get { return _columnMOPShortCode; } }
            public DataColumn CCCommPercentColumn { get { return _columnCCCommPercent; } }
            public DataColumn DisplayOrderColumn { get { return _columnDisplayOrder; } }
            public DataColumn CurrencyIdColumn { get { return _columnCurrencyId; } }
            public DataColumn CurrencyNameColumn { get { return _columnCurrencyName; } }
            public DataColumn CurrencySymbolColumn { get { return _columnCurrencySymbol; } }
            public DataColumn MOPStlmDescColumn { get { return _columnMOPStlmDesc; } }
            public DataColumn BlockPromotionModeColumn { get { return _columnBlockPromotionMode; } }
            public DataColumn RestrictBenefitColumn { get { return _columnRestrictBenefit; } }
            public DataColumn POSBillIdColumn { get { return _columnPOSBillId; } }
            public DataColumn POSSessionIdColumn { get { return _columnPOSSessionId; } }
            public DataColumn POSBillDNIdColumn { get { return _columnPOSBillDNId; } }
            public DataColumn GlobalPOSBillCNIdColumn { get { return _columnGlobalPOSBillCNId; } }
            public DataColumn GlobalPOSBillCNNoColumn { get { return _columnGlobalPOSBillCNNo; } }
            public DataColumn TpEDCBankNameColumn { get { return _columnTpEDCBankName; } }
            public DataColumn TpEDCCardTypeColumn { get { return _columnTpEDCCardType; } }
            public DataColumn TpEDCResponseColumn { get { return _columnTpEDCResponse; } }
            public DataColumn TpBillRefNumberColumn { get { return _columnTpBillRefNumber; } }
            public DataColumn WLTMobileColumn { get { return _columnWLTMobile; } }
            public DataColumn WLTOTPCodeColumn { get { return _columnWLTOTPCode; } }
            public DataColumn WLTResponseColumn { get { return _columnWLTResponse; } }
            public DataColumn WalletRefNumberColumn { get { return _columnWalletRefNumber; } }

            /// <summary>
            /// Same as Rows.Count, which still counts rows marked deleted until changes are
            /// accepted.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Casts Rows[index]; an index out of 0 to Count - 1 throws IndexOutOfRangeException.
            /// </summary>
            public POSBillMOPsRow this[int index] { get { return (POSBillMOPsRow)Rows[index]; } }

            /// <summary>
            /// Detached row with this schema, not yet in Rows; its cells hold DBNull until set.
            /// </summary>
            public POSBillMOPsRow NewPOSBillMOPsRow() { return (POSBillMOPsRow)NewRow(); }

            /// <summary>
            /// Rows.Add rejects a row already in this or another table; two rows with the same
            /// POSBillMOPId are both accepted.
            /// </summary>
            public void AddPOSBillMOPsRow(POSBillMOPsRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row at once, leaving no Deleted row behind, unlike DataRow.Delete.
            /// </summary>
            public void RemovePOSBillMOPsRow(POSBillMOPsRow row) { Rows.Remove(row); }

            /// <summary>
            /// Schema copy without rows, with fields rebound to the copy's own columns.
            /// </summary>
            public override DataTable Clone()
            {
                // The copy comes from CreateInstance and gets copies of this table's columns, so
                // its constructor-set fields may not match them.
                POSBillMOPsDataTable clone = (POSBillMOPsDataTable)base.Clone();
                // Rebinds the copy's fields to the columns it actually holds.
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Makes copies of the table come out as POSBillMOPsDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new POSBillMOPsDataTable(); }

            /// <summary>
            /// Every row the table creates, through NewRow or loading, is a POSBillMOPsRow, which
            /// keeps the casts above valid.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new POSBillMOPsRow(builder); }

            /// <summary>
            /// Row type the base class uses for row arrays such as Select results.
            /// </summary>
            protected override Type GetRowType() { return typeof(POSBillMOPsRow); }
        }

        /// <summary>A row of the POSBillMOPs table.</summary>
        public partial class POSBillMOPsRow : DataRow
        {
            /// <summary>
            /// Owning table kept typed, so properties use its column fields directly.
            /// </summary>
            private readonly POSBillMOPsDataTable _table;

            /// <summary>
            /// Built only through the table's NewRowFromBuilder, which ties it to the table first.
            /// </summary>
            internal POSBillMOPsRow(DataRowBuilder builder)
                : base(builder)
            {
                // The cast holds because POSBillMOPsDataTable creates this row type.
                _table = (POSBillMOPsDataTable)Table;
            }

            /// <summary>
            /// String cast: a DBNull cell throws InvalidCastException rather than reading as null.
            /// </summary>
            public string MOPType
            {
                get { return (string)this[_table.MOPTypeColumn]; }
                set { this[_table.MOPTypeColumn] = value; }
            }

            public bool IsMOPTypeNull() { return IsNull(_table.MOPTypeColumn); }

            public void SetMOPTypeNull() { this[_table.MOPTypeColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal tender; reading it on a new row throws until it is set, so check
            /// IsTenderNull first.
            /// </summary>
            public decimal Tender
            {
                get { return (decimal)this[_table.TenderColumn]; }
                set { this[_table.TenderColumn] = value; }
            }

            /// <summary>
            /// True when Tender holds DBNull, which differs from a tender of 0.
            /// </summary>
            public bool IsTenderNull() { return IsNull(_table.TenderColumn); }

            public void SetTenderNull() { this[_table.TenderColumn] = Convert.DBNull; }

            /// <summary>
            /// Card number as text, kept as given.
            /// </summary>
            public string CCNo
            {
                get { return (string)this[_table.CCNoColumn]; }
                set { this[_table.CCNoColumn] = value; }
            }

            public bool IsCCNoNull() { return IsNull(_table.CCNoColumn); }

            public void SetCCNoNull() { this[_table.CCNoColumn] = Convert.DBNull; }

            /// <summary>
            /// Tender name as text, stored beside MOPDesc and MOPShortCode without any link between
            /// them.
            /// </summary>
            public string MOPName
            {
                get { return (string)this[_table.MOPNameColumn]; }
                set { this[_table.MOPNameColumn] = value; }
            }

            public bool IsMOPNameNull() { return IsNull(_table.MOPNameColumn); }

            public void SetMOPNameNull() { this[_table.MOPNameColumn] = Convert.DBNull; }

            /// <summary>
            /// Int value; its bank, card type and response are the TpEDC string columns.
            /// </summary>
            public int TPEDC
            {
                get { return (int)this[_table.TPEDCColumn]; }
                set { this[_table.TPEDCColumn] = value; }
            }

            public bool IsTPEDCNull() { return IsNull(_table.TPEDCColumn); }

            public void SetTPEDCNull() { this[_table.TPEDCColumn] = Convert.DBNull; }

            /// <summary>
            /// Text, not a date, so no date parsing or check happens here.
            /// </summary>
            public string CCValidUpto
            {
                get { return (string)this[_table.CCValidUptoColumn]; }
                set { this[_table.CCValidUptoColumn] = value; }
            }

            public bool IsCCValidUptoNull() { return IsNull(_table.CCValidUptoColumn); }

            public void SetCCValidUptoNull() { this[_table.CCValidUptoColumn] = Convert.DBNull; }

            /// <summary>
            /// The tender's int id, the value RemoveMOP, CopyMOP and IsMOPLocked of the model take.
            /// </summary>
            public int POSBillMOPId
            {
                get { return (int)this[_table.POSBillMOPIdColumn]; }
                set { this[_table.POSBillMOPIdColumn] = value; }
            }

            /// <summary>
            /// A tender row not yet given an id holds DBNull here; the getter would throw.
            /// </summary>
            public bool IsPOSBillMOPIdNull() { return IsNull(_table.POSBillMOPIdColumn); }

            public void SetPOSBillMOPIdNull() { this[_table.POSBillMOPIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Int flag, read as a number.
            /// </summary>
            public int AllowMultiLine
            {
                get { return (int)this[_table.AllowMultiLineColumn]; }
                set { this[_table.AllowMultiLineColumn] = value; }
            }

            public bool IsAllowMultiLineNull() { return IsNull(_table.AllowMultiLineColumn); }

            public void SetAllowMultiLineNull() { this[_table.AllowMultiLineColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal, stored on its own; BaseAmt does not feed it.
            /// </summary>
            public decimal AdjBaseAmt
            {
                get { return (decimal)this[_table.AdjBaseAmtColumn]; }
                set { this[_table.AdjBaseAmtColumn] = value; }
            }

            public bool IsAdjBaseAmtNull() { return IsNull(_table.AdjBaseAmtColumn); }

            public void SetAdjBaseAmtNull() { this[_table.AdjBaseAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal amount in the base currency column; set separately from ForexAmt.
            /// </summary>
            public decimal BaseAmt
            {
                get { return (decimal)this[_table.BaseAmtColumn]; }
                set { this[_table.BaseAmtColumn] = value; }
            }

            public bool IsBaseAmtNull() { return IsNull(_table.BaseAmtColumn); }

            public void SetBaseAmtNull() { this[_table.BaseAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// BaseBalance is stored, not derived from BaseAmt and BaseTender; with BaseAmt 1000
            /// and BaseTender 1200 it still reads whatever was written.
            /// </summary>
            public decimal BaseBalance
            {
                get { return (decimal)this[_table.BaseBalanceColumn]; }
                set { this[_table.BaseBalanceColumn] = value; }
            }

            public bool IsBaseBalanceNull() { return IsNull(_table.BaseBalanceColumn); }

            public void SetBaseBalanceNull() { this[_table.BaseBalanceColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal; nothing in the table sums tenders into a bill total.
            /// </summary>
            public decimal BaseTender
            {
                get { return (decimal)this[_table.BaseTenderColumn]; }
                set { this[_table.BaseTenderColumn] = value; }
            }

            public bool IsBaseTenderNull() { return IsNull(_table.BaseTenderColumn); }

            public void SetBaseTenderNull() { this[_table.BaseTenderColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal commission amount; with CCCommPercent 2 on 500 the table does not itself
            /// produce 10, it keeps what was set.
            /// </summary>
            public decimal CCCommAmt
            {
                get { return (decimal)this[_table.CCCommAmtColumn]; }
                set { this[_table.CCCommAmtColumn] = value; }
            }

            public bool IsCCCommAmtNull() { return IsNull(_table.CCCommAmtColumn); }

            public void SetCCCommAmtNull() { this[_table.CCCommAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// Holder name as text, stored as given.
            /// </summary>
            public string CCHolderName
            {
                get { return (string)this[_table.CCHolderNameColumn]; }
                set { this[_table.CCHolderNameColumn] = value; }
            }

            public bool IsCCHolderNameNull() { return IsNull(_table.CCHolderNameColumn); }

            public void SetCCHolderNameNull() { this[_table.CCHolderNameColumn] = Convert.DBNull; }

            /// <summary>
            /// Card type as text, separate from TpEDCCardType further down.
            /// </summary>
            public string CCType
            {
                get { return (string)this[_table.CCTypeColumn]; }
                set { this[_table.CCTypeColumn] = value; }
            }

            public bool IsCCTypeNull() { return IsNull(_table.CCTypeColumn); }

            public void SetCCTypeNull() { this[_table.CCTypeColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal amount in the forex column; ForexRate does not convert it.
            /// </summary>
            public decimal ForexAmt
            {
                get { return (decimal)this[_table.ForexAmtColumn]; }
                set { this[_table.ForexAmtColumn] = value; }
            }

            public bool IsForexAmtNull() { return IsNull(_table.ForexAmtColumn); }

            public void SetForexAmtNull() { this[_table.ForexAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// Stored value; not recomputed when ForexAmt or ForexTender change.
            /// </summary>
            public decimal ForexBalance
            {
                get { return (decimal)this[_table.ForexBalanceColumn]; }
                set { this[_table.ForexBalanceColumn] = value; }
            }

            public bool IsForexBalanceNull() { return IsNull(_table.ForexBalanceColumn); }

            public void SetForexBalanceNull() { this[_table.ForexBalanceColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal forex tender, set apart from BaseTender.
            /// </summary>
            public decimal ForexTender
            {
                get { return (decimal)this[_table.ForexTenderColumn]; }
                set { this[_table.ForexTenderColumn] = value; }
            }

            public bool IsForexTenderNull() { return IsNull(_table.ForexTenderColumn); }

            public void SetForexTenderNull() { this[_table.ForexTenderColumn] = Convert.DBNull; }

            /// <summary>
            /// Int id of a referenced bill; none is shown by DBNull, found with IsRefPOSBillIdNull.
            /// </summary>
            public int RefPOSBillId
            {
                get { return (int)this[_table.RefPOSBillIdColumn]; }
                set { this[_table.RefPOSBillIdColumn] = value; }
            }

            public bool IsRefPOSBillIdNull() { return IsNull(_table.RefPOSBillIdColumn); }

            public void SetRefPOSBillIdNull() { this[_table.RefPOSBillIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Int reference to another tender line; no relation checks that it exists.
            /// </summary>
            public int RefPOSBillMOPId
            {
                get { return (int)this[_table.RefPOSBillMOPIdColumn]; }
                set { this[_table.RefPOSBillMOPIdColumn] = value; }
            }

            public bool IsRefPOSBillMOPIdNull() { return IsNull(_table.RefPOSBillMOPIdColumn); }

            public void SetRefPOSBillMOPIdNull() { this[_table.RefPOSBillMOPIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Int settlement id; DBNull when the tender has none, which the getter can not
            /// express.
            /// </summary>
            public int POSStlmId
            {
                get { return (int)this[_table.POSStlmIdColumn]; }
                set { this[_table.POSStlmIdColumn] = value; }
            }

            public bool IsPOSStlmIdNull() { return IsNull(_table.POSStlmIdColumn); }

            public void SetPOSStlmIdNull() { this[_table.POSStlmIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Int credit note id, separate from the string GlobalPOSBillCNId.
            /// </summary>
            public int POSBillCNId
            {
                get { return (int)this[_table.POSBillCNIdColumn]; }
                set { this[_table.POSBillCNIdColumn] = value; }
            }

            public bool IsPOSBillCNIdNull() { return IsNull(_table.POSBillCNIdColumn); }

            public void SetPOSBillCNIdNull() { this[_table.POSBillCNIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Unboxes a long; a DBNull cell throws like the other columns.
            /// </summary>
            public long POSBillCNDataVersion
            {
                get { return (long)this[_table.POSBillCNDataVersionColumn]; }
                set { this[_table.POSBillCNDataVersionColumn] = value; }
            }

            public bool IsPOSBillCNDataVersionNull() { return IsNull(_table.POSBillCNDataVersionColumn); }

            public void SetPOSBillCNDataVersionNull() { this[_table.POSBillCNDataVersionColumn] = Convert.DBNull; }

            /// <summary>
            /// Customer id of the credit note as text.
            /// </summary>
            public string CreditNoteCustomerId
            {
                get { return (string)this[_table.CreditNoteCustomerIdColumn]; }
                set { this[_table.CreditNoteCustomerIdColumn] = value; }
            }

            public bool IsCreditNoteCustomerIdNull() { return IsNull(_table.CreditNoteCustomerIdColumn); }

            public void SetCreditNoteCustomerIdNull() { this[_table.CreditNoteCustomerIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Text detail of the tender line, a string like the one the model's GetMOPDetail
            /// returns.
            /// </summary>
            public string Detail
            {
                get { return (string)this[_table.DetailColumn]; }
                set { this[_table.DetailColumn] = value; }
            }

            public bool IsDetailNull() { return IsNull(_table.DetailColumn); }

            public void SetDetailNull() { this[_table.DetailColumn] = Convert.DBNull; }

            /// <summary>
            /// Record type as text; compare it as a string.
            /// </summary>
            public string RecordType
            {
                get { return (string)this[_table.RecordTypeColumn]; }
                set { this[_table.RecordTypeColumn] = value; }
            }

            public bool IsRecordTypeNull() { return IsNull(_table.RecordTypeColumn); }

            public void SetRecordTypeNull() { this[_table.RecordTypeColumn] = Convert.DBNull; }

            /// <summary>
            /// Credit note number as text.
            /// </summary>
            public string CNNo
            {
                get { return (string)this[_table.CNNoColumn]; }
                set { this[_table.CNNoColumn] = value; }
            }

            public bool IsCNNoNull() { return IsNull(_table.CNNoColumn); }

            public void SetCNNoNull() { this[_table.CNNoColumn] = Convert.DBNull; }

            /// <summary>
            /// Unboxes a DateTime; check IsCNDateNull first when no note is tied to the line.
            /// </summary>
            public DateTime CNDate
            {
                get { return (DateTime)this[_table.CNDateColumn]; }
                set { this[_table.CNDateColumn] = value; }
            }

            public bool IsCNDateNull() { return IsNull(_table.CNDateColumn); }

            public void SetCNDateNull() { this[_table.CNDateColumn] = Convert.DBNull; }

            /// <summary>
            /// Debit note number as text.
            /// </summary>
            public string DNNo
            {
                get { return (string)this[_table.DNNoColumn]; }
                set { this[_table.DNNoColumn] = value; }
            }

            public bool IsDNNoNull() { return IsNull(_table.DNNoColumn); }

            public void SetDNNoNull() { this[_table.DNNoColumn] = Convert.DBNull; }

            /// <summary>
            /// DateTime of the debit note, DBNull when none.
            /// </summary>
            public DateTime DNDate
            {
                get { return (DateTime)this[_table.DNDateColumn]; }
                set { this[_table.DNDateColumn] = value; }
            }

            public bool IsDNDateNull() { return IsNull(_table.DNDateColumn); }

            public void SetDNDateNull() { this[_table.DNDateColumn] = Convert.DBNull; }

            /// <summary>
            /// Int token id; none is shown by DBNull.
            /// </summary>
            public int LPRedemptionTokenId
            {
                get { return (int)this[_table.LPRedemptionTokenIdColumn]; }
                set { this[_table.LPRedemptionTokenIdColumn] = value; }
            }

            public bool IsLPRedemptionTokenIdNull() { return IsNull(_table.LPRedemptionTokenIdColumn); }

            public void SetLPRedemptionTokenIdNull() { this[_table.LPRedemptionTokenIdColumn] = Convert.DBNull; }

            /// <summary>
            /// DateTime of the redemption, stored as given.
            /// </summary>
            public DateTime RedeemOn
            {
                get { return (DateTime)this[_table.RedeemOnColumn]; }
                set { this[_table.RedeemOnColumn] = value; }
            }

            public bool IsRedeemOnNull() { return IsNull(_table.RedeemOnColumn); }

            public void SetRedeemOnNull() { this[_table.RedeemOnColumn] = Convert.DBNull; }

            /// <summary>
            /// Token number as text, apart from the int LPRedemptionTokenId.
            /// </summary>
            public string TokenNo
            {
                get { return (string)this[_table.TokenNoColumn]; }
                set { this[_table.TokenNoColumn] = value; }
            }

            public bool IsTokenNoNull() { return IsNull(_table.TokenNoColumn); }

            public void SetTokenNoNull() { this[_table.TokenNoColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal points, so fractional values are kept.
            /// </summary>
            public decimal RedeemPoint
            {
                get { return (decimal)this[_table.RedeemPointColumn]; }
                set { this[_table.RedeemPointColumn] = value; }
            }

            public bool IsRedeemPointNull() { return IsNull(_table.RedeemPointColumn); }

            public void SetRedeemPointNull() { this[_table.RedeemPointColumn] = Convert.DBNull; }

            /// <summary>
            /// Int flag; read as a number, not a bool.
            /// </summary>
            public int IsDenoApplicable
            {
                get { return (int)this[_table.IsDenoApplicableColumn]; }
                set { this[_table.IsDenoApplicableColumn] = value; }
            }

            public bool IsIsDenoApplicableNull() { return IsNull(_table.IsDenoApplicableColumn); }

            public void SetIsDenoApplicableNull() { this[_table.IsDenoApplicableColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal rate; setting it changes no amount on the row.
            /// </summary>
            public decimal ForexRate
            {
                get { return (decimal)this[_table.ForexRateColumn]; }
                set { this[_table.ForexRateColumn] = value; }
            }

            public bool IsForexRateNull() { return IsNull(_table.ForexRateColumn); }

            public void SetForexRateNull() { this[_table.ForexRateColumn] = Convert.DBNull; }

            /// <summary>
            /// Int flag, compared as a number.
            /// </summary>
            public int IsBaseCurrency
            {
                get { return (int)this[_table.IsBaseCurrencyColumn]; }
                set { this[_table.IsBaseCurrencyColumn] = value; }
            }

            public bool IsIsBaseCurrencyNull() { return IsNull(_table.IsBaseCurrencyColumn); }

            public void SetIsBaseCurrencyNull() { this[_table.IsBaseCurrencyColumn] = Convert.DBNull; }

            /// <summary>
            /// Tender code as text.
            /// </summary>
            public string MOPId
            {
                get { return (string)this[_table.MOPIdColumn]; }
                set { this[_table.MOPIdColumn] = value; }
            }

            public bool IsMOPIdNull() { return IsNull(_table.MOPIdColumn); }

            public void SetMOPIdNull() { this[_table.MOPIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Int flag; the table itself does not stop a negative Tender, whatever this holds.
            /// </summary>
            public int AllowNegativeTender
            {
                get { return (int)this[_table.AllowNegativeTenderColumn]; }
                set { this[_table.AllowNegativeTenderColumn] = value; }
            }

            public bool IsAllowNegativeTenderNull() { return IsNull(_table.AllowNegativeTenderColumn); }

            public void SetAllowNegativeTenderNull() { this[_table.AllowNegativeTenderColumn] = Convert.DBNull; }

            /// <summary>
            /// Description as text.
            /// </summary>
            public string MOPDesc
            {
                get { return (string)this[_table.MOPDescColumn]; }
                set { this[_table.MOPDescColumn] = value; }
            }

            public bool IsMOPDescNull() { return IsNull(_table.MOPDescColumn); }

            public void SetMOPDescNull() { this[_table.MOPDescColumn] = Convert.DBNull; }

            /// <summary>
            /// Short code as text, the same type as the model's MOPShortCode property.
            /// </summary>
            public string MOPShortCode
            {
                get { return (string)this[_table.MOPShortCodeColumn]; }
                set { this[_table.MOPShortCodeColumn] = value; }
            }

            public bool IsMOPShortCodeNull() { return IsNull(_table.MOPShortCodeColumn); }

            public void SetMOPShortCodeNull() { this[_table.MOPShortCodeColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal percent; CCCommAmt is not derived from it.
            /// </summary>
            public decimal CCCommPercent
            {
                get { return (decimal)this[_table.CCCommPercentColumn]; }
                set { this[_table.CCCommPercentColumn] = value; }
            }

            public bool IsCCCommPercentNull() { return IsNull(_table.CCCommPercentColumn); }

            public void SetCCCommPercentNull() { this[_table.CCCommPercentColumn] = Convert.DBNull; }

            /// <summary>
            /// Int order value; rows are not kept sorted by it.
            /// </summary>
            public int DisplayOrder
            {
                get { return (int)this[_table.DisplayOrderColumn]; }
                set { this[_table.DisplayOrderColumn] = value; }
            }

            public bool IsDisplayOrderNull() { return IsNull(_table.DisplayOrderColumn); }

            public void SetDisplayOrderNull() { this[_table.DisplayOrderColumn] = Convert.DBNull; }

            /// <summary>
            /// Currency id as text.
            /// </summary>
            public string CurrencyId
            {
                get { return (string)this[_table.CurrencyIdColumn]; }
                set { this[_table.CurrencyIdColumn] = value; }
            }

            public bool IsCurrencyIdNull() { return IsNull(_table.CurrencyIdColumn); }

            public void SetCurrencyIdNull() { this[_table.CurrencyIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Currency name as text.
            /// </summary>
            public string CurrencyName
            {
                get { return (string)this[_table.CurrencyNameColumn]; }
                set { this[_table.CurrencyNameColumn] = value; }
            }

            public bool IsCurrencyNameNull() { return IsNull(_table.CurrencyNameColumn); }

            public void SetCurrencyNameNull() { this[_table.CurrencyNameColumn] = Convert.DBNull; }

            /// <summary>
            /// Currency symbol as text.
            /// </summary>
            public string CurrencySymbol
            {
                get { return (string)this[_table.CurrencySymbolColumn]; }
                set { this[_table.CurrencySymbolColumn] = value; }
            }

            public bool IsCurrencySymbolNull() { return IsNull(_table.CurrencySymbolColumn); }

            public void SetCurrencySymbolNull() { this[_table.CurrencySymbolColumn] = Convert.DBNull; }

            /// <summary>
            /// Settlement description as text.
            /// </summary>
            public string MOPStlmDesc
            {
                get { return (string)this[_table.MOPStlmDescColumn]; }
                set { this[_table.MOPStlmDescColumn] = value; }
            }

            public bool IsMOPStlmDescNull() { return IsNull(_table.MOPStlmDescColumn); }

            public void SetMOPStlmDescNull() { this[_table.MOPStlmDescColumn] = Convert.DBNull; }

            /// <summary>
            /// Text value, compared as a string.
            /// </summary>
            public string BlockPromotionMode
            {
                get { return (string)this[_table.BlockPromotionModeColumn]; }
                set { this[_table.BlockPromotionModeColumn] = value; }
            }

            public bool IsBlockPromotionModeNull() { return IsNull(_table.BlockPromotionModeColumn); }

            public void SetBlockPromotionModeNull() { this[_table.BlockPromotionModeColumn] = Convert.DBNull; }

            /// <summary>
            /// Int flag, read as a number.
            /// </summary>
            public int RestrictBenefit
            {
                get { return (int)this[_table.RestrictBenefitColumn]; }
                set { this[_table.RestrictBenefitColumn] = value; }
            }

            public bool IsRestrictBenefitNull() { return IsNull(_table.RestrictBenefitColumn); }

            public void SetRestrictBenefitNull() { this[_table.RestrictBenefitColumn] = Convert.DBNull; }

            /// <summary>
            /// Int bill id of the tender line; not tied by a relation to a bill or items table.
            /// </summary>
            public int POSBillId
            {
                get { return (int)this[_table.POSBillIdColumn]; }
                set { this[_table.POSBillIdColumn] = value; }
            }

            public bool IsPOSBillIdNull() { return IsNull(_table.POSBillIdColumn); }

            public void SetPOSBillIdNull() { this[_table.POSBillIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Int session id, stored as given.
            /// </summary>
            public int POSSessionId
            {
                get { return (int)this[_table.POSSessionIdColumn]; }
                set { this[_table.POSSessionIdColumn] = value; }
            }

            public bool IsPOSSessionIdNull() { return IsNull(_table.POSSessionIdColumn); }

            public void SetPOSSessionIdNull() { this[_table.POSSessionIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Int debit note id, the counterpart of POSBillCNId.
            /// </summary>
            public int POSBillDNId
            {
                get { return (int)this[_table.POSBillDNIdColumn]; }
                set { this[_table.POSBillDNIdColumn] = value; }
            }

            public bool IsPOSBillDNIdNull() { return IsNull(_table.POSBillDNIdColumn); }

            public void SetPOSBillDNIdNull() { this[_table.POSBillDNIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Text id, not the int POSBillCNId.
            /// </summary>
            public string GlobalPOSBillCNId
            {
                get { return (string)this[_table.GlobalPOSBillCNIdColumn]; }
                set { this[_table.GlobalPOSBillCNIdColumn] = value; }
            }

            public bool IsGlobalPOSBillCNIdNull() { return IsNull(_table.GlobalPOSBillCNIdColumn); }

            public void SetGlobalPOSBillCNIdNull() { this[_table.GlobalPOSBillCNIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Text number, set apart from CNNo.
            /// </summary>
            public string GlobalPOSBillCNNo
            {
                get { return (string)this[_table.GlobalPOSBillCNNoColumn]; }
                set { this[_table.GlobalPOSBillCNNoColumn] = value; }
            }

            public bool IsGlobalPOSBillCNNoNull() { return IsNull(_table.GlobalPOSBillCNNoColumn); }

            public void SetGlobalPOSBillCNNoNull() { this[_table.GlobalPOSBillCNNoColumn] = Convert.DBNull; }

            /// <summary>
            /// Bank name text from the TPEDC columns group.
            /// </summary>
            public string TpEDCBankName
            {
                get { return (string)this[_table.TpEDCBankNameColumn]; }
                set { this[_table.TpEDCBankNameColumn] = value; }
            }

            public bool IsTpEDCBankNameNull() { return IsNull(_table.TpEDCBankNameColumn); }

            public void SetTpEDCBankNameNull() { this[_table.TpEDCBankNameColumn] = Convert.DBNull; }

            /// <summary>
            /// Card type text, separate from CCType.
            /// </summary>
            public string TpEDCCardType
            {
                get { return (string)this[_table.TpEDCCardTypeColumn]; }
                set { this[_table.TpEDCCardTypeColumn] = value; }
            }

            public bool IsTpEDCCardTypeNull() { return IsNull(_table.TpEDCCardTypeColumn); }

            public void SetTpEDCCardTypeNull() { this[_table.TpEDCCardTypeColumn] = Convert.DBNull; }

            /// <summary>
            /// Response text, stored as given.
            /// </summary>
            public string TpEDCResponse
            {
                get { return (string)this[_table.TpEDCResponseColumn]; }
                set { this[_table.TpEDCResponseColumn] = value; }
            }

            public bool IsTpEDCResponseNull() { return IsNull(_table.TpEDCResponseColumn); }

            public void SetTpEDCResponseNull() { this[_table.TpEDCResponseColumn] = Convert.DBNull; }

            /// <summary>
            /// Reference number as text.
            /// </summary>
            public string TpBillRefNumber
            {
                get { return (string)this[_table.TpBillRefNumberColumn]; }
                set { this[_table.TpBillRefNumberColumn] = value; }
            }

            public bool IsTpBillRefNumberNull() { return IsNull(_table.TpBillRefNumberColumn); }

            public void SetTpBillRefNumberNull() { this[_table.TpBillRefNumberColumn] = Convert.DBNull; }

            /// <summary>
            /// Text value, stored as given.
            /// </summary>
            public string WLTMobile
            {
                get { return (string)this[_table.WLTMobileColumn]; }
                set { this[_table.WLTMobileColumn] = value; }
            }

            public bool IsWLTMobileNull() { return IsNull(_table.WLTMobileColumn); }

            public void SetWLTMobileNull() { this[_table.WLTMobileColumn] = Convert.DBNull; }

            /// <summary>
            /// Text value, stored as given.
            /// </summary>
            public string WLTOTPCode
            {
                get { return (string)this[_table.WLTOTPCodeColumn]; }
                set { this[_table.WLTOTPCodeColumn] = value; }
            }

            public bool IsWLTOTPCodeNull() { return IsNull(_table.WLTOTPCodeColumn); }

            public void SetWLTOTPCodeNull() { this[_table.WLTOTPCodeColumn] = Convert.DBNull; }

            /// <summary>
            /// Response text, stored as given.
            /// </summary>
            public string WLTResponse
            {
                get { return (string)this[_table.WLTResponseColumn]; }
                set { this[_table.WLTResponseColumn] = value; }
            }

            public bool IsWLTResponseNull() { return IsNull(_table.WLTResponseColumn); }

            public void SetWLTResponseNull() { this[_table.WLTResponseColumn] = Convert.DBNull; }

            /// <summary>
            /// Reference number as text; a DBNull cell throws on read like the others.
            /// </summary>
            public string WalletRefNumber
            {
                get { return (string)this[_table.WalletRefNumberColumn]; }
                set { this[_table.WalletRefNumberColumn] = value; }
            }

            public bool IsWalletRefNumberNull() { return IsNull(_table.WalletRefNumberColumn); }

            public void SetWalletRefNumberNull() { this[_table.WalletRefNumberColumn] = Convert.DBNull; }
        }

        /// <summary>The POSBillMOPDenos table.</summary>
        [Serializable]
        public partial class POSBillMOPDenosDataTable : TypedTableBase<POSBillMOPDenosRow>
        {
            /// <summary>
            /// One field per column, 14 in all, bound in the constructor and again by InitVars.
            /// </summary>
            private DataColumn _columnVCHType;
            /// <summary>
            /// SerialNo and POSBillMOPId are the two ints the model's ClearMOPDenomination takes;
            /// no constraint makes the pair unique.
            /// </summary>
            private DataColumn _columnSerialNo;
            private DataColumn _columnPOSBillMOPDenoId;
            /// <summary>
            /// POSBillMOPId shares name and type with the POSBillMOPs column, but no DataRelation
            /// joins them, so a denomination may point at a tender not in that table.
            /// </summary>
            private DataColumn _columnPOSBillMOPId;
            private DataColumn _columnPOSBillId;
            private DataColumn _columnPOSSessionId;
            private DataColumn _columnPOSStlmId;
            private DataColumn _columnDenoNo;
            private DataColumn _columnDescription;
            /// <summary>
            /// PerUnitValue and NoOfUnit are decimals stored beside DenoAmt, which is not computed
            /// from them.
            /// </summary>
            private DataColumn _columnPerUnitValue;
            private DataColumn _columnNoOfUnit;
            private DataColumn _columnDenoAmt;
            /// <summary>
            /// GVLeavesId and GVNo are text columns.
            /// </summary>
            private DataColumn _columnGVLeavesId;
            private DataColumn _columnGVNo;

            /// <summary>
            /// Builds the 14 columns in order, all nullable and without defaults.
            /// </summary>
            public POSBillMOPDenosDataTable()
            {
                // Name used by a DataSet and by serialized or merged data to match this table.
                TableName = "POSBillMOPDenos";
                // First column, ordinal 0.
                _columnVCHType = new DataColumn("VCHType", typeof(string));
                Columns.Add(_columnVCHType);
                _columnSerialNo = new DataColumn("SerialNo", typeof(int));
                Columns.Add(_columnSerialNo);
                _columnPOSBillMOPDenoId = new DataColumn("POSBillMOPDenoId", typeof(int));
                Columns.Add(_columnPOSBillMOPDenoId);
                _columnPOSBillMOPId = new DataColumn("POSBillMOPId", typeof(int));
                Columns.Add(_columnPOSBillMOPId);
                _columnPOSBillId = new DataColumn("POSBillId", typeof(int));
                Columns.Add(_columnPOSBillId);
                _columnPOSSessionId = new DataColumn("POSSessionId", typeof(int));
                Columns.Add(_columnPOSSessionId);
                _columnPOSStlmId = new DataColumn("POSStlmId", typeof(int));
                Columns.Add(_columnPOSStlmId);
                _columnDenoNo = new DataColumn("DenoNo", typeof(string));
                Columns.Add(_columnDenoNo);
                _columnDescription = new DataColumn("Description", typeof(string));
                Columns.Add(_columnDescription);
                _columnPerUnitValue = new DataColumn("PerUnitValue", typeof(decimal));
                Columns.Add(_columnPerUnitValue);
                _columnNoOfUnit = new DataColumn("NoOfUnit", typeof(decimal));
                Columns.Add(_columnNoOfUnit);
                // No Expression: with PerUnitValue 500 and NoOfUnit 3, DenoAmt still reads what
                // was written, 1500 or otherwise.
                _columnDenoAmt = new DataColumn("DenoAmt", typeof(decimal));
                Columns.Add(_columnDenoAmt);
                _columnGVLeavesId = new DataColumn("GVLeavesId", typeof(string));
                Columns.Add(_columnGVLeavesId);
                _columnGVNo = new DataColumn("GVNo", typeof(string));
                Columns.Add(_columnGVNo);
            }

            /// <summary>
            /// Serialization constructor; the fields are not in the serialized data, so InitVars
            /// binds them.
            /// </summary>
            protected POSBillMOPDenosDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Leaves no field null after deserialization, as long as each name is present.
                InitVars();
            }

            /// <summary>
            /// Binds each field to the column of the same name; adds nothing.
            /// </summary>
            internal void InitVars()
            {
                _columnVCHType = Columns["VCHType"];
                _columnSerialNo = Columns["SerialNo"];
                _columnPOSBillMOPDenoId = Columns["POSBillMOPDenoId"];
                _columnPOSBillMOPId = Columns["POSBillMOPId"];
                _columnPOSBillId = Columns["POSBillId"];
                _columnPOSSessionId = Columns["POSSessionId"];
                _columnPOSStlmId = Columns["POSStlmId"];
                _columnDenoNo = Columns["DenoNo"];
                _columnDescription = Columns["Description"];
                _columnPerUnitValue = Columns["PerUnitValue"];
                _columnNoOfUnit = Columns["NoOfUnit"];
                _columnDenoAmt = Columns["DenoAmt"];
                _columnGVLeavesId = Columns["GVLeavesId"];
                _columnGVNo = Columns["GVNo"];
            }

            /// <summary>
            /// Expose the bound columns used by POSBillMOPDenosRow.
            /// </summary>
            public DataColumn VCHTypeColumn { get { return _columnVCHType; } }
            public DataColumn SerialNoColumn { get { return _columnSerialNo; } }
            public DataColumn POSBillMOPDenoIdColumn { get { return _columnPOSBillMOPDenoId; } }
            public DataColumn POSBillMOPIdColumn { get { return _columnPOSBillMOPId; } }
            public DataColumn POSBillIdColumn { get { return _columnPOSBillId; } }
            public DataColumn POSSessionIdColumn { get { return _columnPOSSessionId; } }
            public DataColumn POSStlmIdColumn { get { return _columnPOSStlmId; } }
            public DataColumn DenoNoColumn { get { return _columnDenoNo; } }
            public DataColumn DescriptionColumn { get { return _columnDescription; } }
            public DataColumn PerUnitValueColumn { get { return _columnPerUnitValue; } }
            public DataColumn NoOfUnitColumn { get { return _columnNoOfUnit; } }
            public DataColumn DenoAmtColumn { get { return _columnDenoAmt; } }
            public DataColumn GVLeavesIdColumn { get { return _columnGVLeavesId; } }
            public DataColumn GVNoColumn { get { return _columnGVNo; } }

            /// <summary>
            /// Rows.Count, including rows marked deleted but not yet accepted.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Casts Rows[index]; out-of-range indexes throw IndexOutOfRangeException.
            /// </summary>
            public POSBillMOPDenosRow this[int index] { get { return (POSBillMOPDenosRow)Rows[index]; } }

            /// <summary>
            /// Detached row; cells hold DBNull until set.
            /// </summary>
            public POSBillMOPDenosRow NewPOSBillMOPDenosRow() { return (POSBillMOPDenosRow)NewRow(); }

            /// <summary>
            /// Rows.Add rejects a row already in a table; duplicates of the id are accepted.
            /// </summary>
            public void AddPOSBillMOPDenosRow(POSBillMOPDenosRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row at once, leaving no Deleted state.
            /// </summary>
            public void RemovePOSBillMOPDenosRow(POSBillMOPDenosRow row) { Rows.Remove(row); }

            /// <summary>
            /// Schema copy without rows, rebound to its own columns.
            /// </summary>
            public override DataTable Clone()
            {
                // base.Clone uses CreateInstance and then copies this table's columns into the new
                // table.
                POSBillMOPDenosDataTable clone = (POSBillMOPDenosDataTable)base.Clone();
                // Rebinds the copy's fields to the columns it holds.
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Copies come out as POSBillMOPDenosDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new POSBillMOPDenosDataTable(); }

            /// <summary>
            /// Every created row is a POSBillMOPDenosRow, so the casts hold.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new POSBillMOPDenosRow(builder); }

            /// <summary>
            /// Row type for arrays such as Select results.
            /// </summary>
            protected override Type GetRowType() { return typeof(POSBillMOPDenosRow); }
        }

        /// <summary>A row of the POSBillMOPDenos table.</summary>
        public partial class POSBillMOPDenosRow : DataRow
        {
            /// <summary>
            /// Owning table kept typed for direct column access.
            /// </summary>
            private readonly POSBillMOPDenosDataTable _table;

            /// <summary>
            /// Built by the table's NewRowFromBuilder.
            /// </summary>
            internal POSBillMOPDenosRow(DataRowBuilder builder)
                : base(builder)
            {
                // Cast holds because this table creates this row type.
                _table = (POSBillMOPDenosDataTable)Table;
            }

            /// <summary>
            /// String cast; DBNull throws instead of reading as null.
            /// </summary>
            public string VCHType
            {
                get { return (string)this[_table.VCHTypeColumn]; }
                set { this[_table.VCHTypeColumn] = value; }
            }

            public bool IsVCHTypeNull() { return IsNull(_table.VCHTypeColumn); }

            public void SetVCHTypeNull() { this[_table.VCHTypeColumn] = Convert.DBNull; }

            /// <summary>
            /// Int serial; a new row holds DBNull here until set.
            /// </summary>
            public int SerialNo
            {
                get { return (int)this[_table.SerialNoColumn]; }
                set { this[_table.SerialNoColumn] = value; }
            }

            public bool IsSerialNoNull() { return IsNull(_table.SerialNoColumn); }

            public void SetSerialNoNull() { this[_table.SerialNoColumn] = Convert.DBNull; }

            /// <summary>
            /// Int id of the denomination line.
            /// </summary>
            public int POSBillMOPDenoId
            {
                get { return (int)this[_table.POSBillMOPDenoIdColumn]; }
                set { this[_table.POSBillMOPDenoIdColumn] = value; }
            }

            public bool IsPOSBillMOPDenoIdNull() { return IsNull(_table.POSBillMOPDenoIdColumn); }

            public void SetPOSBillMOPDenoIdNull() { this[_table.POSBillMOPDenoIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Int id of the tender the line belongs to, by value only.
            /// </summary>
            public int POSBillMOPId
            {
                get { return (int)this[_table.POSBillMOPIdColumn]; }
                set { this[_table.POSBillMOPIdColumn] = value; }
            }

            public bool IsPOSBillMOPIdNull() { return IsNull(_table.POSBillMOPIdColumn); }

            public void SetPOSBillMOPIdNull() { this[_table.POSBillMOPIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Int bill id, stored as given.
            /// </summary>
            public int POSBillId
            {
                get { return (int)this[_table.POSBillIdColumn]; }
                set { this[_table.POSBillIdColumn] = value; }
            }

            public bool IsPOSBillIdNull() { return IsNull(_table.POSBillIdColumn); }

            public void SetPOSBillIdNull() { this[_table.POSBillIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Int session id, stored as given.
            /// </summary>
            public int POSSessionId
            {
                get { return (int)this[_table.POSSessionIdColumn]; }
                set { this[_table.POSSessionIdColumn] = value; }
            }

            public bool IsPOSSessionIdNull() { return IsNull(_table.POSSessionIdColumn); }

            public void SetPOSSessionIdNull() { this[_table.POSSessionIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Int settlement id; DBNull when none.
            /// </summary>
            public int POSStlmId
            {
                get { return (int)this[_table.POSStlmIdColumn]; }
                set { this[_table.POSStlmIdColumn] = value; }
            }

            public bool IsPOSStlmIdNull() { return IsNull(_table.POSStlmIdColumn); }

            public void SetPOSStlmIdNull() { this[_table.POSStlmIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Denomination number as text.
            /// </summary>
            public string DenoNo
            {
                get { return (string)this[_table.DenoNoColumn]; }
                set { this[_table.DenoNoColumn] = value; }
            }

            public bool IsDenoNoNull() { return IsNull(_table.DenoNoColumn); }

            public void SetDenoNoNull() { this[_table.DenoNoColumn] = Convert.DBNull; }

            /// <summary>
            /// Description as text.
            /// </summary>
            public string Description
            {
                get { return (string)this[_table.DescriptionColumn]; }
                set { this[_table.DescriptionColumn] = value; }
            }

            public bool IsDescriptionNull() { return IsNull(_table.DescriptionColumn); }

            public void SetDescriptionNull() { this[_table.DescriptionColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal value per unit; changing it leaves DenoAmt as it was.
            /// </summary>
            public decimal PerUnitValue
            {
                get { return (decimal)this[_table.PerUnitValueColumn]; }
                set { this[_table.PerUnitValueColumn] = value; }
            }

            public bool IsPerUnitValueNull() { return IsNull(_table.PerUnitValueColumn); }

            public void SetPerUnitValueNull() { this[_table.PerUnitValueColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal count, so fractional counts are not rejected by the type.
            /// </summary>
            public decimal NoOfUnit
            {
                get { return (decimal)this[_table.NoOfUnitColumn]; }
                set { this[_table.NoOfUnitColumn] = value; }
            }

            public bool IsNoOfUnitNull() { return IsNull(_table.NoOfUnitColumn); }

            public void SetNoOfUnitNull() { this[_table.NoOfUnitColumn] = Convert.DBNull; }

            /// <summary>
            /// Stored amount, read after IsDenoAmtNull is false.
            /// </summary>
            public decimal DenoAmt
            {
                get { return (decimal)this[_table.DenoAmtColumn]; }
                set { this[_table.DenoAmtColumn] = value; }
            }

            public bool IsDenoAmtNull() { return IsNull(_table.DenoAmtColumn); }

            public void SetDenoAmtNull() { this[_table.DenoAmtColumn] = Convert.DBNull; }

            /// <summary>
            /// Text id, stored as given.
            /// </summary>
            public string GVLeavesId
            {
                get { return (string)this[_table.GVLeavesIdColumn]; }
                set { this[_table.GVLeavesIdColumn] = value; }
            }

            public bool IsGVLeavesIdNull() { return IsNull(_table.GVLeavesIdColumn); }

            public void SetGVLeavesIdNull() { this[_table.GVLeavesIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Text number; a DBNull cell throws on read.
            /// </summary>
            public string GVNo
            {
                get { return (string)this[_table.GVNoColumn]; }
                set { this[_table.GVNoColumn] = value; }
            }

            public bool IsGVNoNull() { return IsNull(_table.GVNoColumn); }

            public void SetGVNoNull() { this[_table.GVNoColumn] = Convert.DBNull; }
        }

        /// <summary>The RedemptionTokens table.</summary>
        [Serializable]
        public partial class RedemptionTokensDataTable : TypedTableBase<RedemptionTokensRow>
        {

            /// <summary>
            /// Names the table and adds no columns; any columns it ends with are added from outside
            /// this class, such as by loading or merging data with schema.
            /// </summary>
            public RedemptionTokensDataTable()
            {
                // The name a DataSet and serialized data use for this table.
                TableName = "RedemptionTokens";
            }

            /// <summary>
            /// Serialization constructor; the base restores whatever columns and rows were
            /// serialized.
            /// </summary>
            protected RedemptionTokensDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Called as in the other tables; here it binds nothing.
                InitVars();
            }

            /// <summary>
            /// The table keeps no column fields, so there is nothing to rebind.
            /// </summary>
            internal void InitVars()
            {
            }


            /// <summary>
            /// Rows.Count, including rows marked deleted but not yet accepted.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Casts Rows[index]; out-of-range indexes throw IndexOutOfRangeException.
            /// </summary>
            public RedemptionTokensRow this[int index] { get { return (RedemptionTokensRow)Rows[index]; } }

            /// <summary>
            /// Detached row with whatever columns the table has at the time.
            /// </summary>
            public RedemptionTokensRow NewRedemptionTokensRow() { return (RedemptionTokensRow)NewRow(); }

            /// <summary>
            /// Rows.Add rejects a row that already belongs to a table.
            /// </summary>
            public void AddRedemptionTokensRow(RedemptionTokensRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row at once, leaving no Deleted state.
            /// </summary>
            public void RemoveRedemptionTokensRow(RedemptionTokensRow row) { Rows.Remove(row); }

            /// <summary>
            /// Schema copy without rows.
            /// </summary>
            public override DataTable Clone()
            {
                // base.Clone builds the copy through CreateInstance and gives it this table's
                // columns.
                RedemptionTokensDataTable clone = (RedemptionTokensDataTable)base.Clone();
                // Does nothing here, since there are no fields to bind.
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Copies come out as RedemptionTokensDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new RedemptionTokensDataTable(); }

            /// <summary>
            /// Every created row is a RedemptionTokensRow, so the casts hold.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new RedemptionTokensRow(builder); }

            /// <summary>
            /// Row type for arrays such as Select results.
            /// </summary>
            protected override Type GetRowType() { return typeof(RedemptionTokensRow); }
        }

        /// <summary>A row of the RedemptionTokens table.</summary>
        public partial class RedemptionTokensRow : DataRow
        {
            /// <summary>
            /// Owning table kept typed; the row has no typed properties, so cells are read through
            /// the base DataRow indexer by column name.
            /// </summary>
            private readonly RedemptionTokensDataTable _table;

            /// <summary>
            /// Built by the table's NewRowFromBuilder.
            /// </summary>
            internal RedemptionTokensRow(DataRowBuilder builder)
                : base(builder)
            {
                // Cast holds because RedemptionTokensDataTable creates this row type.
                _table = (RedemptionTokensDataTable)Table;
            }
        }

        /// <summary>The LPBenefitException table.</summary>
        [Serializable]
        public partial class LPBenefitExceptionDataTable : TypedTableBase<LPBenefitExceptionRow>
        {
            /// <summary>
            /// One field per column, 13 in all: Division, Section, Department, Article, Cat1 to
            /// Cat6 and three numeric columns.
            /// </summary>
            private DataColumn _columnDivision;
            private DataColumn _columnSection;
            private DataColumn _columnDepartment;
            private DataColumn _columnArticle;
            private DataColumn _columnCat1;
            private DataColumn _columnCat2;
            private DataColumn _columnCat3;
            private DataColumn _columnCat4;
            private DataColumn _columnCat5;
            private DataColumn _columnCat6;
            /// <summary>
            /// LPBenefitExpDetailId is an int; no primary key, so duplicates are accepted.
            /// </summary>
            private DataColumn _columnLPBenefitExpDetailId;
            /// <summary>
            /// PntAmountSpend and PntPointEarned are decimals stored as given; the table computes
            /// nothing from them.
            /// </summary>
            private DataColumn _columnPntAmountSpend;
            private DataColumn _columnPntPointEarned;

            /// <summary>
            /// Builds the 13 columns in order, all nullable and without defaults.
            /// </summary>
            public LPBenefitExceptionDataTable()
            {
                // Name used by a DataSet and by serialized or merged data to match this table.
                TableName = "LPBenefitException";
                // Ordinal 0; this table has Article and only six Cat columns, unlike the eight of
                // the assortment tables.
                _columnDivision = new DataColumn("Division", typeof(string));
                Columns.Add(_columnDivision);
                _columnSection = new DataColumn("Section", typeof(string));
                Columns.Add(_columnSection);
                _columnDepartment = new DataColumn("Department", typeof(string));
                Columns.Add(_columnDepartment);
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
                _columnLPBenefitExpDetailId = new DataColumn("LPBenefitExpDetailId", typeof(int));
                Columns.Add(_columnLPBenefitExpDetailId);
                _columnPntAmountSpend = new DataColumn("PntAmountSpend", typeof(decimal));
                Columns.Add(_columnPntAmountSpend);
                _columnPntPointEarned = new DataColumn("PntPointEarned", typeof(decimal));
                Columns.Add(_columnPntPointEarned);
            }

            /// <summary>
            /// Serialization constructor; fields are bound afterwards by InitVars.
            /// </summary>
            protected LPBenefitExceptionDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Without it the 13 fields stay null after deserialization.
                InitVars();
            }

            /// <summary>
            /// Binds each field by name; adds nothing, so a missing name leaves its field null.
            /// </summary>
            internal void InitVars()
            {
                _columnDivision = Columns["Division"];
                _columnSection = Columns["Section"];
                _columnDepartment = Columns["Department"];
                _columnArticle = Columns["Article"];
                _columnCat1 = Columns["Cat1"];
                _columnCat2 = Columns["Cat2"];
                _columnCat3 = Columns["Cat3"];
                _columnCat4 = Columns["Cat4"];
                _columnCat5 = Columns["Cat5"];
                _columnCat6 = Columns["Cat6"];
                _columnLPBenefitExpDetailId = Columns["LPBenefitExpDetailId"];
                _columnPntAmountSpend = Columns["PntAmountSpend"];
                _columnPntPointEarned = Columns["PntPointEarned"];
            }

            /// <summary>
            /// Expose the bound columns used by LPBenefitExceptionRow.
            /// </summary>
            public DataColumn DivisionColumn { get { return _columnDivision; } }
            public DataColumn SectionColumn { get { return _columnSection; } }
            public DataColumn DepartmentColumn { get { return _columnDepartment; } }
            public DataColumn ArticleColumn { get { return _columnArticle; } }
            public DataColumn Cat1Column { get { return _columnCat1; } }
            public DataColumn Cat2Column { get { return _columnCat2; } }
            public DataColumn Cat3Column { get { return _columnCat3; } }
            public DataColumn Cat4Column { get { return _columnCat4; } }
            public DataColumn Cat5Column { get { return _columnCat5; } }
            public DataColumn Cat6Column { get { return _columnCat6; } }
            public DataColumn LPBenefitExpDetailIdColumn { get { return _columnLPBenefitExpDetailId; } }
            public DataColumn PntAmountSpendColumn { get { return _columnPntAmountSpend; } }
            public DataColumn PntPointEarnedColumn { get { return _columnPntPointEarned; } }

            /// <summary>
            /// Rows.Count, including rows marked deleted but not yet accepted.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Casts Rows[index]; out-of-range indexes throw IndexOutOfRangeException.
            /// </summary>
            public LPBenefitExceptionRow this[int index] { get { return (LPBenefitExceptionRow)Rows[index]; } }

            /// <summary>
            /// Detached row; cells hold DBNull until set.
            /// </summary>
            public LPBenefitExceptionRow NewLPBenefitExceptionRow() { return (LPBenefitExceptionRow)NewRow(); }

            /// <summary>
            /// Rows.Add rejects a row already in a table.
            /// </summary>
            public void AddLPBenefitExceptionRow(LPBenefitExceptionRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row at once, leaving no Deleted state.
            /// </summary>
            public void RemoveLPBenefitExceptionRow(LPBenefitExceptionRow row) { Rows.Remove(row); }

            /// <summary>
            /// Schema copy without rows, rebound to its own columns.
            /// </summary>
            public override DataTable Clone()
            {
                // base.Clone uses CreateInstance, then copies this table's columns into the new
                // table.
                LPBenefitExceptionDataTable clone = (LPBenefitExceptionDataTable)base.Clone();
                // Rebinds the copy's fields to the columns it holds.
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Copies come out as LPBenefitExceptionDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new LPBenefitExceptionDataTable(); }

            /// <summary>
            /// Every created row is an LPBenefitExceptionRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new LPBenefitExceptionRow(builder); }

            /// <summary>
            /// Row type for arrays such as Select results.
            /// </summary>
            protected override Type GetRowType() { return typeof(LPBenefitExceptionRow); }
        }

        /// <summary>A row of the LPBenefitException table.</summary>
        public partial class LPBenefitExceptionRow : DataRow
        {
            /// <summary>
            /// Owning table kept typed for direct column access.
            /// </summary>
            private readonly LPBenefitExceptionDataTable _table;

            /// <summary>
            /// Built by the table's NewRowFromBuilder.
            /// </summary>
            internal LPBenefitExceptionRow(DataRowBuilder builder)
                : base(builder)
            {
                // Cast holds because this table creates this row type.
                _table = (LPBenefitExceptionDataTable)Table;
            }

            /// <summary>
            /// String cast; a DBNull Division throws, so an empty level is found with
            /// IsDivisionNull.
            /// </summary>
            public string Division
            {
                get { return (string)this[_table.DivisionColumn]; }
                set { this[_table.DivisionColumn] = value; }
            }

            public bool IsDivisionNull() { return IsNull(_table.DivisionColumn); }

            public void SetDivisionNull() { this[_table.DivisionColumn] = Convert.DBNull; }

            /// <summary>
            /// Text, compared as a string.
            /// </summary>
            public string Section
            {
                get { return (string)this[_table.SectionColumn]; }
                set { this[_table.SectionColumn] = value; }
            }

            public bool IsSectionNull() { return IsNull(_table.SectionColumn); }

            public void SetSectionNull() { this[_table.SectionColumn] = Convert.DBNull; }

            /// <summary>
            /// Text, compared as a string.
            /// </summary>
            public string Department
            {
                get { return (string)this[_table.DepartmentColumn]; }
                set { this[_table.DepartmentColumn] = value; }
            }

            public bool IsDepartmentNull() { return IsNull(_table.DepartmentColumn); }

            public void SetDepartmentNull() { this[_table.DepartmentColumn] = Convert.DBNull; }

            /// <summary>
            /// Text; present in this table but not in the assortment tables.
            /// </summary>
            public string Article
            {
                get { return (string)this[_table.ArticleColumn]; }
                set { this[_table.ArticleColumn] = value; }
            }

            public bool IsArticleNull() { return IsNull(_table.ArticleColumn); }

            public void SetArticleNull() { this[_table.ArticleColumn] = Convert.DBNull; }

            /// <summary>
            /// Text; each Cat column is set on its own.
            /// </summary>
            public string Cat1
            {
                get { return (string)this[_table.Cat1Column]; }
                set { this[_table.Cat1Column] = value; }
            }

            public bool IsCat1Null() { return IsNull(_table.Cat1Column); }

            public void SetCat1Null() { this[_table.Cat1Column] = Convert.DBNull; }

            /// <summary>
            /// Text, stored as given.
            /// </summary>
            public string Cat2
            {
                get { return (string)this[_table.Cat2Column]; }
                set { this[_table.Cat2Column] = value; }
            }

            public bool IsCat2Null() { return IsNull(_table.Cat2Column); }

            public void SetCat2Null() { this[_table.Cat2Column] = Convert.DBNull; }

            /// <summary>
            /// Text, stored as given.
            /// </summary>
            public string Cat3
            {
                get { return (string)this[_table.Cat3Column]; }
                set { this[_table.Cat3Column] = value; }
            }

            public bool IsCat3Null() { return IsNull(_table.Cat3Column); }

            public void SetCat3Null() { this[_table.Cat3Column] = Convert.DBNull; }

            /// <summary>
            /// Text, stored as given.
            /// </summary>
            public string Cat4
            {
                get { return (string)this[_table.Cat4Column]; }
                set { this[_table.Cat4Column] = value; }
            }

            public bool IsCat4Null() { return IsNull(_table.Cat4Column); }

            public void SetCat4Null() { this[_table.Cat4Column] = Convert.DBNull; }

            /// <summary>
            /// Text, stored as given.
            /// </summary>
            public string Cat5
            {
                get { return (string)this[_table.Cat5Column]; }
                set { this[_table.Cat5Column] = value; }
            }

            public bool IsCat5Null() { return IsNull(_table.Cat5Column); }

            public void SetCat5Null() { this[_table.Cat5Column] = Convert.DBNull; }

            /// <summary>
            /// Text; the last category column of this table.
            /// </summary>
            public string Cat6
            {
                get { return (string)this[_table.Cat6Column]; }
                set { this[_table.Cat6Column] = value; }
            }

            public bool IsCat6Null() { return IsNull(_table.Cat6Column); }

            public void SetCat6Null() { this[_table.Cat6Column] = Convert.DBNull; }

            /// <summary>
            /// Int id; DBNull on a new row until set.
            /// </summary>
            public int LPBenefitExpDetailId
            {
                get { return (int)this[_table.LPBenefitExpDetailIdColumn]; }
                set { this[_table.LPBenefitExpDetailIdColumn] = value; }
            }

            public bool IsLPBenefitExpDetailIdNull() { return IsNull(_table.LPBenefitExpDetailIdColumn); }

            public void SetLPBenefitExpDetailIdNull() { this[_table.LPBenefitExpDetailIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal, stored as given; nothing computes points from it.
            /// </summary>
            public decimal PntAmountSpend
            {
                get { return (decimal)this[_table.PntAmountSpendColumn]; }
                set { this[_table.PntAmountSpendColumn] = value; }
            }

            public bool IsPntAmountSpendNull() { return IsNull(_table.PntAmountSpendColumn); }

            public void SetPntAmountSpendNull() { this[_table.PntAmountSpendColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal; with PntAmountSpend 100 and PntPointEarned 1 the table just holds both
            /// numbers.
            /// </summary>
            public decimal PntPointEarned
            {
                get { return (decimal)this[_table.PntPointEarnedColumn]; }
                set { this[_table.PntPointEarnedColumn] = value; }
            }

            public bool IsPntPointEarnedNull() { return IsNull(_table.PntPointEarnedColumn); }

            public void SetPntPointEarnedNull() { this[_table.PntPointEarnedColumn] = Convert.DBNull; }
        }

        /// <summary>The AssortmentInclude table.</summary>
        [Serializable]
        public partial class AssortmentIncludeDataTable : TypedTableBase<AssortmentIncludeRow>
        {
            /// <summary>
            /// One field per column, 17 in all, matching those of AssortmentExclude column for
            /// column.
            /// </summary>
            private DataColumn _columnDivision;
            private DataColumn _columnSection;
            private DataColumn _columnDepartment;
            private DataColumn _columnCat1;
            private DataColumn _columnCat2;
            private DataColumn _columnCat3;
            private DataColumn _columnCat4;
            private DataColumn _columnCat5;
            private DataColumn _columnCat6;
            private DataColumn _columnCat7;
            private DataColumn _columnCat8;
            private DataColumn _columnItemId;
            /// <summary>
            /// PriceRangeFrom and PriceRangeTo are decimals; nothing checks that From is at most
            /// To.
            /// </summary>
            private DataColumn _columnPriceRangeFrom;
            private DataColumn _columnPriceRangeTo;
            /// <summary>
            /// PriceRangeBasis is text kept beside the two bounds.
            /// </summary>
            private DataColumn _columnPriceRangeBasis;
            /// <summary>
            /// CreationDateFrom and CreationDateTo are DateTime, nullable like every column here.
            /// </summary>
            private DataColumn _columnCreationDateFrom;
            private DataColumn _columnCreationDateTo;

            /// <summary>
            /// Builds the 17 columns in order, all nullable and without defaults.
            /// </summary>
            public AssortmentIncludeDataTable()
            {
                // Name used by a DataSet and by serialized or merged data to match this table.
                TableName = "AssortmentInclude";
                // Ordinal 0; the order here is the same as in AssortmentExclude.
                _columnDivision = new DataColumn("Division", typeof(string));
                Columns.Add(_columnDivision);
                _columnSection = new DataColumn("Section", typeof(string));
                Columns.Add(_columnSection);
                _columnDepartment = new DataColumn("Department", typeof(string));
                Columns.Add(_columnDepartment);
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
                _columnItemId = new DataColumn("ItemId", typeof(string));
                Columns.Add(_columnItemId);
                _columnPriceRangeFrom = new DataColumn("PriceRangeFrom", typeof(decimal));
                Columns.Add(_columnPriceRangeFrom);
                _columnPriceRangeTo = new DataColumn("PriceRangeTo", typeof(decimal));
                Columns.Add(_columnPriceRangeTo);
                _columnPriceRangeBasis = new DataColumn("PriceRangeBasis", typeof(string));
                Columns.Add(_columnPriceRangeBasis);
                _columnCreationDateFrom = new DataColumn("CreationDateFrom", typeof(DateTime));
                Columns.Add(_columnCreationDateFrom);
                _columnCreationDateTo = new DataColumn("CreationDateTo", typeof(DateTime));
                Columns.Add(_columnCreationDateTo);
            }

            /// <summary>
            /// Serialization constructor; fields are bound afterwards by InitVars.
            /// </summary>
            protected AssortmentIncludeDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Without it the 17 fields stay null after deserialization.
                InitVars();
            }

            /// <summary>
            /// Binds each field by name; adds nothing.
            /// </summary>
            internal void InitVars()
            {
                _columnDivision = Columns["Division"];
                _columnSection = Columns["Section"];
                _columnDepartment = Columns["Department"];
                _columnCat1 = Columns["Cat1"];
                _columnCat2 = Columns["Cat2"];
                _columnCat3 = Columns["Cat3"];
                _columnCat4 = Columns["Cat4"];
                _columnCat5 = Columns["Cat5"];
                _columnCat6 = Columns["Cat6"];
                _columnCat7 = Columns["Cat7"];
                _columnCat8 = Columns["Cat8"];
                _columnItemId = Columns["ItemId"];
                _columnPriceRangeFrom = Columns["PriceRangeFrom"];
                _columnPriceRangeTo = Columns["PriceRangeTo"];
                _columnPriceRangeBasis = Columns["PriceRangeBasis"];
                _columnCreationDateFrom = Columns["CreationDateFrom"];
                _columnCreationDateTo = Columns["CreationDateTo"];
            }

            /// <summary>
            /// Expose the bound columns used by AssortmentIncludeRow.
            /// </summary>
            public DataColumn DivisionColumn { get { return _columnDivision; } }
            public DataColumn SectionColumn { get { return _columnSection; } }
            public DataColumn DepartmentColumn { get { return _columnDepartment; } }
            public DataColumn Cat1Column { get { return _columnCat1; } }
            public DataColumn Cat2Column { get { return _columnCat2; } }
            public DataColumn Cat3Column { get { return _columnCat3; } }
            public DataColumn Cat4Column { get { return _columnCat4; } }
            public DataColumn Cat5Column { get { return _columnCat5; } }
            public DataColumn Cat6Column { get { return _columnCat6; } }
            public DataColumn Cat7Column { get { return _columnCat7; } }
            public DataColumn Cat8Column { get { return _columnCat8; } }
            public DataColumn ItemIdColumn { get { return _columnItemId; } }
            public DataColumn PriceRangeFromColumn { get { return _columnPriceRangeFrom; } }
            public DataColumn PriceRangeToColumn { get { return _columnPriceRangeTo; } }
            public DataColumn PriceRangeBasisColumn { get { return _columnPriceRangeBasis; } }
            public DataColumn CreationDateFromColumn { get { return _columnCreationDateFrom; } }
            public DataColumn CreationDateToColumn { get { return _columnCreationDateTo; } }

            /// <summary>
            /// Rows.Count, including rows marked deleted but not yet accepted.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Casts Rows[index]; out-of-range indexes throw IndexOutOfRangeException.
            /// </summary>
            public AssortmentIncludeRow this[int index] { get { return (AssortmentIncludeRow)Rows[index]; } }

            /// <summary>
            /// Detached row; cells hold DBNull until set.
            /// </summary>
            public AssortmentIncludeRow NewAssortmentIncludeRow() { return (AssortmentIncludeRow)NewRow(); }

            /// <summary>
            /// Rows.Add rejects a row already in a table, including an AssortmentExclude row.
            /// </summary>
            public void AddAssortmentIncludeRow(AssortmentIncludeRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row at once, leaving no Deleted state.
            /// </summary>
            public void RemoveAssortmentIncludeRow(AssortmentIncludeRow row) { Rows.Remove(row); }

            /// <summary>
            /// Schema copy without rows, rebound to its own columns.
            /// </summary>
            public override DataTable Clone()
            {
                // base.Clone uses CreateInstance, then copies this table's columns into the new
                // table.
                AssortmentIncludeDataTable clone = (AssortmentIncludeDataTable)base.Clone();
                // Rebinds the copy's fields to the columns it holds.
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Copies come out as AssortmentIncludeDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new AssortmentIncludeDataTable(); }

            /// <summary>
            /// Every created row is an AssortmentIncludeRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AssortmentIncludeRow(builder); }

            /// <summary>
            /// Row type for arrays such as Select results.
            /// </summary>
            protected override Type GetRowType() { return typeof(AssortmentIncludeRow); }
        }

        /// <summary>A row of the AssortmentInclude table.</summary>
        public partial class AssortmentIncludeRow : DataRow
        {
            /// <summary>
            /// Owning table kept typed for direct column access.
            /// </summary>
            private readonly AssortmentIncludeDataTable _table;

            /// <summary>
            /// Built by the table's NewRowFromBuilder.
            /// </summary>
            internal AssortmentIncludeRow(DataRowBuilder builder)
                : base(builder)
            {
                // Cast holds because this table creates this row type.
                _table = (AssortmentIncludeDataTable)Table;
            }

            /// <summary>
            /// String cast; DBNull throws, so an unset level is found with IsDivisionNull rather
            /// than a null check.
            /// </summary>
            public string Division
            {
                get { return (string)this[_table.DivisionColumn]; }
                set { this[_table.DivisionColumn] = value; }
            }

            public bool IsDivisionNull() { return IsNull(_table.DivisionColumn); }

            public void SetDivisionNull() { this[_table.DivisionColumn] = Convert.DBNull; }

            /// <summary>
            /// Text, stored as given.
            /// </summary>
            public string Section
            {
                get { return (string)this[_table.SectionColumn]; }
                set { this[_table.SectionColumn] = value; }
            }

            public bool IsSectionNull() { return IsNull(_table.SectionColumn); }

            public void SetSectionNull() { this[_table.SectionColumn] = Convert.DBNull; }

            /// <summary>
            /// Text, stored as given.
            /// </summary>
            public string Department
            {
                get { return (string)this[_table.DepartmentColumn]; }
                set { this[_table.DepartmentColumn] = value; }
            }

            public bool IsDepartmentNull() { return IsNull(_table.DepartmentColumn); }

            public void SetDepartmentNull() { this[_table.DepartmentColumn] = Convert.DBNull; }

            /// <summary>
            /// Text; Cat1 to Cat8 are eight separate columns.
            /// </summary>
            public string Cat1
            {
                get { return (string)this[_table.Cat1Column]; }
                set { this[_table.Cat1Column] = value; }
            }

            public bool IsCat1Null() { return IsNull(_table.Cat1Column); }

            public void SetCat1Null() { this[_table.Cat1Column] = Convert.DBNull; }

            /// <summary>
            /// Text, stored as given.
            /// </summary>
            public string Cat2
            {
                get { return (string)this[_table.Cat2Column]; }
                set { this[_table.Cat2Column] = value; }
            }

            public bool IsCat2Null() { return IsNull(_table.Cat2Column); }

            public void SetCat2Null() { this[_table.Cat2Column] = Convert.DBNull; }

            /// <summary>
            /// Text, stored as given.
            /// </summary>
            public string Cat3
            {
                get { return (string)this[_table.Cat3Column]; }
                set { this[_table.Cat3Column] = value; }
            }

            public bool IsCat3Null() { return IsNull(_table.Cat3Column); }

            public void SetCat3Null() { this[_table.Cat3Column] = Convert.DBNull; }

            /// <summary>
            /// Text, stored as given.
            /// </summary>
            public string Cat4
            {
                get { return (string)this[_table.Cat4Column]; }
                set { this[_table.Cat4Column] = value; }
            }

            public bool IsCat4Null() { return IsNull(_table.Cat4Column); }

            public void SetCat4Null() { this[_table.Cat4Column] = Convert.DBNull; }

            /// <summary>
            /// Text, stored as given.
            /// </summary>
            public string Cat5
            {
                get { return (string)this[_table.Cat5Column]; }
                set { this[_table.Cat5Column] = value; }
            }

            public bool IsCat5Null() { return IsNull(_table.Cat5Column); }

            public void SetCat5Null() { this[_table.Cat5Column] = Convert.DBNull; }

            /// <summary>
            /// Text, stored as given.
            /// </summary>
            public string Cat6
            {
                get { return (string)this[_table.Cat6Column]; }
                set { this[_table.Cat6Column] = value; }
            }

            public bool IsCat6Null() { return IsNull(_table.Cat6Column); }

            public void SetCat6Null() { this[_table.Cat6Column] = Convert.DBNull; }

            /// <summary>
            /// Text, stored as given.
            /// </summary>
            public string Cat7
            {
                get { return (string)this[_table.Cat7Column]; }
                set { this[_table.Cat7Column] = value; }
            }

            public bool IsCat7Null() { return IsNull(_table.Cat7Column); }

            public void SetCat7Null() { this[_table.Cat7Column] = Convert.DBNull; }

            /// <summary>
            /// Text; the last category column.
            /// </summary>
            public string Cat8
            {
                get { return (string)this[_table.Cat8Column]; }
                set { this[_table.Cat8Column] = value; }
            }

            public bool IsCat8Null() { return IsNull(_table.Cat8Column); }

            public void SetCat8Null() { this[_table.Cat8Column] = Convert.DBNull; }

            /// <summary>
            /// Item code as text.
            /// </summary>
            public string ItemId
            {
                get { return (string)this[_table.ItemIdColumn]; }
                set { this[_table.ItemIdColumn] = value; }
            }

            public bool IsItemIdNull() { return IsNull(_table.ItemIdColumn); }

            public void SetItemIdNull() { this[_table.ItemIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal lower bound; DBNull when unset.
            /// </summary>
            public decimal PriceRangeFrom
            {
                get { return (decimal)this[_table.PriceRangeFromColumn]; }
                set { this[_table.PriceRangeFromColumn] = value; }
            }

            public bool IsPriceRangeFromNull() { return IsNull(_table.PriceRangeFromColumn); }

            public void SetPriceRangeFromNull() { this[_table.PriceRangeFromColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal upper bound; a value below PriceRangeFrom is accepted.
            /// </summary>
            public decimal PriceRangeTo
            {
                get { return (decimal)this[_table.PriceRangeToColumn]; }
                set { this[_table.PriceRangeToColumn] = value; }
            }

            public bool IsPriceRangeToNull() { return IsNull(_table.PriceRangeToColumn); }

            public void SetPriceRangeToNull() { this[_table.PriceRangeToColumn] = Convert.DBNull; }

            /// <summary>
            /// Text basis for the price range.
            /// </summary>
            public string PriceRangeBasis
            {
                get { return (string)this[_table.PriceRangeBasisColumn]; }
                set { this[_table.PriceRangeBasisColumn] = value; }
            }

            public bool IsPriceRangeBasisNull() { return IsNull(_table.PriceRangeBasisColumn); }

            public void SetPriceRangeBasisNull() { this[_table.PriceRangeBasisColumn] = Convert.DBNull; }

            /// <summary>
            /// DateTime; check IsCreationDateFromNull first.
            /// </summary>
            public DateTime CreationDateFrom
            {
                get { return (DateTime)this[_table.CreationDateFromColumn]; }
                set { this[_table.CreationDateFromColumn] = value; }
            }

            public bool IsCreationDateFromNull() { return IsNull(_table.CreationDateFromColumn); }

            public void SetCreationDateFromNull() { this[_table.CreationDateFromColumn] = Convert.DBNull; }

            /// <summary>
            /// DateTime; an earlier value than CreationDateFrom is accepted.
            /// </summary>
            public DateTime CreationDateTo
            {
                get { return (DateTime)this[_table.CreationDateToColumn]; }
                set { this[_table.CreationDateToColumn] = value; }
            }

            public bool IsCreationDateToNull() { return IsNull(_table.CreationDateToColumn); }

            public void SetCreationDateToNull() { this[_table.CreationDateToColumn] = Convert.DBNull; }
        }

        /// <summary>The AssortmentExclude table.</summary>
        [Serializable]
        public partial class AssortmentExcludeDataTable : TypedTableBase<AssortmentExcludeRow>
        {
            /// <summary>
            /// One field per column, 17 in all, matching AssortmentInclude column for column.
            /// </summary>
            private DataColumn _columnDivision;
            private DataColumn _columnSection;
            private DataColumn _columnDepartment;
            private DataColumn _columnCat1;
            private DataColumn _columnCat2;
            private DataColumn _columnCat3;
            private DataColumn _columnCat4;
            private DataColumn _columnCat5;
            private DataColumn _columnCat6;
            private DataColumn _columnCat7;
            private DataColumn _columnCat8;
            private DataColumn _columnItemId;
            /// <summary>
            /// PriceRangeFrom and PriceRangeTo are decimals with no check on their order.
            /// </summary>
            private DataColumn _columnPriceRangeFrom;
            private DataColumn _columnPriceRangeTo;
            /// <summary>
            /// PriceRangeBasis is text kept beside the bounds.
            /// </summary>
            private DataColumn _columnPriceRangeBasis;
            /// <summary>
            /// CreationDateFrom and CreationDateTo are DateTime, nullable.
            /// </summary>
            private DataColumn _columnCreationDateFrom;
            private DataColumn _columnCreationDateTo;

            /// <summary>
            /// Builds the 17 columns in order, all nullable and without defaults.
            /// </summary>
            public AssortmentExcludeDataTable()
            {
                // Name used by a DataSet and by serialized or merged data to match this table.
                TableName = "AssortmentExclude";
                // Ordinal 0; the order matches AssortmentInclude.
                _columnDivision = new DataColumn("Division", typeof(string));
                Columns.Add(_columnDivision);
                _columnSection = new DataColumn("Section", typeof(string));
                Columns.Add(_columnSection);
                _columnDepartment = new DataColumn("Department", typeof(string));
                Columns.Add(_columnDepartment);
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
                _columnItemId = new DataColumn("ItemId", typeof(string));
                Columns.Add(_columnItemId);
                _columnPriceRangeFrom = new DataColumn("PriceRangeFrom", typeof(decimal));
                Columns.Add(_columnPriceRangeFrom);
                _columnPriceRangeTo = new DataColumn("PriceRangeTo", typeof(decimal));
                Columns.Add(_columnPriceRangeTo);
                _columnPriceRangeBasis = new DataColumn("PriceRangeBasis", typeof(string));
                Columns.Add(_columnPriceRangeBasis);
                _columnCreationDateFrom = new DataColumn("CreationDateFrom", typeof(DateTime));
                Columns.Add(_columnCreationDateFrom);
                _columnCreationDateTo = new DataColumn("CreationDateTo", typeof(DateTime));
                Columns.Add(_columnCreationDateTo);
            }

            /// <summary>
            /// Serialization constructor; fields are bound afterwards by InitVars.
            /// </summary>
            protected AssortmentExcludeDataTable(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
                // Without it the 17 fields stay null after deserialization.
                InitVars();
            }

            /// <summary>
            /// Binds each field by name; adds nothing.
            /// </summary>
            internal void InitVars()
            {
                _columnDivision = Columns["Division"];
                _columnSection = Columns["Section"];
                _columnDepartment = Columns["Department"];
                _columnCat1 = Columns["Cat1"];
                _columnCat2 = Columns["Cat2"];
                _columnCat3 = Columns["Cat3"];
                _columnCat4 = Columns["Cat4"];
                _columnCat5 = Columns["Cat5"];
                _columnCat6 = Columns["Cat6"];
                _columnCat7 = Columns["Cat7"];
                _columnCat8 = Columns["Cat8"];
                _columnItemId = Columns["ItemId"];
                _columnPriceRangeFrom = Columns["PriceRangeFrom"];
                _columnPriceRangeTo = Columns["PriceRangeTo"];
                _columnPriceRangeBasis = Columns["PriceRangeBasis"];
                _columnCreationDateFrom = Columns["CreationDateFrom"];
                _columnCreationDateTo = Columns["CreationDateTo"];
            }

            /// <summary>
            /// Expose the bound columns used by AssortmentExcludeRow.
            /// </summary>
            public DataColumn DivisionColumn { get { return _columnDivision; } }
            public DataColumn SectionColumn { get { return _columnSection; } }
            public DataColumn DepartmentColumn { get { return _columnDepartment; } }
            public DataColumn Cat1Column { get { return _columnCat1; } }
            public DataColumn Cat2Column { get { return _columnCat2; } }
            public DataColumn Cat3Column { get { return _columnCat3; } }
            public DataColumn Cat4Column { get { return _columnCat4; } }
            public DataColumn Cat5Column { get { return _columnCat5; } }
            public DataColumn Cat6Column { get { return _columnCat6; } }
            public DataColumn Cat7Column { get { return _columnCat7; } }
            public DataColumn Cat8Column { get { return _columnCat8; } }
            public DataColumn ItemIdColumn { get { return _columnItemId; } }
            public DataColumn PriceRangeFromColumn { get { return _columnPriceRangeFrom; } }
            public DataColumn PriceRangeToColumn { get { return _columnPriceRangeTo; } }
            public DataColumn PriceRangeBasisColumn { get { return _columnPriceRangeBasis; } }
            public DataColumn CreationDateFromColumn { get { return _columnCreationDateFrom; } }
            public DataColumn CreationDateToColumn { get { return _columnCreationDateTo; } }

            /// <summary>
            /// Rows.Count, including rows marked deleted but not yet accepted.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// Casts Rows[index]; out-of-range indexes throw IndexOutOfRangeException.
            /// </summary>
            public AssortmentExcludeRow this[int index] { get { return (AssortmentExcludeRow)Rows[index]; } }

            /// <summary>
            /// Detached row; cells hold DBNull until set.
            /// </summary>
            public AssortmentExcludeRow NewAssortmentExcludeRow() { return (AssortmentExcludeRow)NewRow(); }

            /// <summary>
            /// Rows.Add rejects a row already in a table, including an AssortmentInclude row.
            /// </summary>
            public void AddAssortmentExcludeRow(AssortmentExcludeRow row) { Rows.Add(row); }

            /// <summary>
            /// Removes the row at once, leaving no Deleted state.
            /// </summary>
            public void RemoveAssortmentExcludeRow(AssortmentExcludeRow row) { Rows.Remove(row); }

            /// <summary>
            /// Schema copy without rows, rebound to its own columns.
            /// </summary>
            public override DataTable Clone()
            {
                // base.Clone uses CreateInstance, then copies this table's columns into the new
                // table.
                AssortmentExcludeDataTable clone = (AssortmentExcludeDataTable)base.Clone();
                // Rebinds the copy's fields to the columns it holds.
                clone.InitVars();
                return clone;
            }

            /// <summary>
            /// Copies come out as AssortmentExcludeDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new AssortmentExcludeDataTable(); }

            /// <summary>
            /// Every created row is an AssortmentExcludeRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AssortmentExcludeRow(builder); }

            /// <summary>
            /// Row type for arrays such as Select results.
            /// </summary>
            protected override Type GetRowType() { return typeof(AssortmentExcludeRow); }
        }

        /// <summary>A row of the AssortmentExclude table.</summary>
        public partial class AssortmentExcludeRow : DataRow
        {
            /// <summary>
            /// Owning table kept typed for direct column access.
            /// </summary>
            private readonly AssortmentExcludeDataTable _table;

            /// <summary>
            /// Built by the table's NewRowFromBuilder.
            /// </summary>
            internal AssortmentExcludeRow(DataRowBuilder builder)
                : base(builder)
            {
                // Cast holds because this table creates this row type.
                _table = (AssortmentExcludeDataTable)Table;
            }

            /// <summary>
            /// String cast; DBNull throws, so test IsDivisionNull first.
            /// </summary>
            public string Division
            {
                get { return (string)this[_table.DivisionColumn]; }
                set { this[_table.DivisionColumn] = value; }
            }

            public bool IsDivisionNull() { return IsNull(_table.DivisionColumn); }

            public void SetDivisionNull() { this[_table.DivisionColumn] = Convert.DBNull; }

            /// <summary>
            /// Text, stored as given.
            /// </summary>
            public string Section
            {
                get { return (string)this[_table.SectionColumn]; }
                set { this[_table.SectionColumn] = value; }
            }

            public bool IsSectionNull() { return IsNull(_table.SectionColumn); }

            public void SetSectionNull() { this[_table.SectionColumn] = Convert.DBNull; }

            /// <summary>
            /// Text, stored as given.
            /// </summary>
            public string Department
            {
                get { return (string)this[_table.DepartmentColumn]; }
                set { this[_table.DepartmentColumn] = value; }
            }

            public bool IsDepartmentNull() { return IsNull(_table.DepartmentColumn); }

            public void SetDepartmentNull() { this[_table.DepartmentColumn] = Convert.DBNull; }

            /// <summary>
            /// Text; Cat1 to Cat8 are eight separate columns.
            /// </summary>
            public string Cat1
            {
                get { return (string)this[_table.Cat1Column]; }
                set { this[_table.Cat1Column] = value; }
            }

            public bool IsCat1Null() { return IsNull(_table.Cat1Column); }

            public void SetCat1Null() { this[_table.Cat1Column] = Convert.DBNull; }

            /// <summary>
            /// Text, stored as given.
            /// </summary>
            public string Cat2
            {
                get { return (string)this[_table.Cat2Column]; }
                set { this[_table.Cat2Column] = value; }
            }

            public bool IsCat2Null() { return IsNull(_table.Cat2Column); }

            public void SetCat2Null() { this[_table.Cat2Column] = Convert.DBNull; }

            /// <summary>
            /// Text, stored as given.
            /// </summary>
            public string Cat3
            {
                get { return (string)this[_table.Cat3Column]; }
                set { this[_table.Cat3Column] = value; }
            }

            public bool IsCat3Null() { return IsNull(_table.Cat3Column); }

            public void SetCat3Null() { this[_table.Cat3Column] = Convert.DBNull; }

            /// <summary>
            /// Text, stored as given.
            /// </summary>
            public string Cat4
            {
                get { return (string)this[_table.Cat4Column]; }
                set { this[_table.Cat4Column] = value; }
            }

            public bool IsCat4Null() { return IsNull(_table.Cat4Column); }

            public void SetCat4Null() { this[_table.Cat4Column] = Convert.DBNull; }

            /// <summary>
            /// Text, stored as given.
            /// </summary>
            public string Cat5
            {
                get { return (string)this[_table.Cat5Column]; }
                set { this[_table.Cat5Column] = value; }
            }

            public bool IsCat5Null() { return IsNull(_table.Cat5Column); }

            public void SetCat5Null() { this[_table.Cat5Column] = Convert.DBNull; }

            /// <summary>
            /// Text, stored as given.
            /// </summary>
            public string Cat6
            {
                get { return (string)this[_table.Cat6Column]; }
                set { this[_table.Cat6Column] = value; }
            }

            public bool IsCat6Null() { return IsNull(_table.Cat6Column); }

            public void SetCat6Null() { this[_table.Cat6Column] = Convert.DBNull; }

            /// <summary>
            /// Text, stored as given.
            /// </summary>
            public string Cat7
            {
                get { return (string)this[_table.Cat7Column]; }
                set { this[_table.Cat7Column] = value; }
            }

            public bool IsCat7Null() { return IsNull(_table.Cat7Column); }

            public void SetCat7Null() { this[_table.Cat7Column] = Convert.DBNull; }

            /// <summary>
            /// Text; the last category column.
            /// </summary>
            public string Cat8
            {
                get { return (string)this[_table.Cat8Column]; }
                set { this[_table.Cat8Column] = value; }
            }

            public bool IsCat8Null() { return IsNull(_table.Cat8Column); }

            public void SetCat8Null() { this[_table.Cat8Column] = Convert.DBNull; }

            /// <summary>
            /// Item code as text.
            /// </summary>
            public string ItemId
            {
                get { return (string)this[_table.ItemIdColumn]; }
                set { this[_table.ItemIdColumn] = value; }
            }

            public bool IsItemIdNull() { return IsNull(_table.ItemIdColumn); }

            public void SetItemIdNull() { this[_table.ItemIdColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal lower bound; DBNull when unset.
            /// </summary>
            public decimal PriceRangeFrom
            {
                get { return (decimal)this[_table.PriceRangeFromColumn]; }
                set { this[_table.PriceRangeFromColumn] = value; }
            }

            public bool IsPriceRangeFromNull() { return IsNull(_table.PriceRangeFromColumn); }

            public void SetPriceRangeFromNull() { this[_table.PriceRangeFromColumn] = Convert.DBNull; }

            /// <summary>
            /// Decimal upper bound; a value below PriceRangeFrom is accepted.
            /// </summary>
            public decimal PriceRangeTo
            {
                get { return (decimal)this[_table.PriceRangeToColumn]; }
                set { this[_table.PriceRangeToColumn] = value; }
            }

            public bool IsPriceRangeToNull() { return IsNull(_table.PriceRangeToColumn); }

            public void SetPriceRangeToNull() { this[_table.PriceRangeToColumn] = Convert.DBNull; }

            /// <summary>
            /// Text basis for the price range.
            /// </summary>
            public string PriceRangeBasis
            {
                get { return (string)this[_table.PriceRangeBasisColumn]; }
                set { this[_table.PriceRangeBasisColumn] = value; }
            }

            public bool IsPriceRangeBasisNull() { return IsNull(_table.PriceRangeBasisColumn); }

            public void SetPriceRangeBasisNull() { this[_table.PriceRangeBasisColumn] = Convert.DBNull; }

            /// <summary>
            /// DateTime; check IsCreationDateFromNull first.
            /// </summary>
            public DateTime CreationDateFrom
            {
                get { return (DateTime)this[_table.CreationDateFromColumn]; }
                set { this[_table.CreationDateFromColumn] = value; }
            }

            public bool IsCreationDateFromNull() { return IsNull(_table.CreationDateFromColumn); }

            public void SetCreationDateFromNull() { this[_table.CreationDateFromColumn] = Convert.DBNull; }

            /// <summary>
            /// DateTime; an earlier value than CreationDateFrom is accepted.
            /// </summary>
            public DateTime CreationDateTo
            {
                get { return (DateTime)this[_table.CreationDateToColumn]; }
                set { this[_table.CreationDateToColumn] = value; }
            }

            public bool IsCreationDateToNull() { return IsNull(_table.CreationDateToColumn); }

            public void SetCreationDateToNull() { this[_table.CreationDateToColumn] = Convert.DBNull; }
        }
    }
}
