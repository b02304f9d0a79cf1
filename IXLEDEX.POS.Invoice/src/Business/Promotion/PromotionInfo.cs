/*
 * Reads promotion setup from the store database and maps it onto PromotionInfo objects. Two static
 * queries list the promotions that are open now: item-level ones whose buy assortments match a
 * given item and its prices, and bill-level ones. Get loads one promotion by its master id, turns
 * the single-letter codes in its v_PromoApplicable row into enums, and fills its slab, assortment
 * and buy tables. Each method resolves IInvoiceDataAccess from the Unity container and builds its
 * SQL as text. The date comes from AppContext.CurrentDate and the time of day from the database
 * server's GETDATE().
 */
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Invoice.DataAccess;
using NPOS.Types;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using AppContext = VeldeBex.AppContext;
using ItemMasterNs = NPOS.Types.ItemMaster;

namespace IXLEDEX.POS.Invoice.Business.Promotion
{
    /// <summary>
    /// Holds one promotion's settings as loaded by Get, while the list queries return raw DataSets
    /// instead. HasValue, from InfoObjectBase, is set true only when Get reaches its end.
    /// </summary>
    public class PromotionInfo : InfoObjectBase
    {
        //-- Promo Master Attributes
        public string PromoApplicableId { get; set; }

        public string PromoMasterId { get; set; }

        public string PromoNo { get; set; }

        public string PromoName { get; set; }

        public string PromoDescription { get; set; }

        /// <summary>
        /// Get sets Item for PromoType 'I' and Bill for 'M'. Any other code leaves the enum's
        /// default value.
        /// </summary>
        public PromotionTargetTypes PromoTarget { get; set; }

        public string PromoTypeDisplay { get; set; }

        /// <summary>
        /// Chosen from PromoBasis (QSIMPLE, QSLAB or VSLAB) and, for QSIMPLE, also from
        /// BuyFactorType and the simple factor rows. Any other basis leaves the default.
        /// </summary>
        public PromotionBuyMethods BuyMethod { get; set; }

        public bool IsForCardHoldersOnly { get; set; }

        public string AdvertisementMedia { get; set; }

        /// <summary>
        /// Declared nullable, but Get reads a NULL Priority as 0 rather than null.
        /// </summary>
        public int? Priority { get; set; }

        /// <summary>
        /// 'D' maps to Daily and 'H' to Hourly; other codes keep the default.
        /// </summary>
        public PromotionActivationScopes ActivationScope { get; set; }

        /// <summary>
        /// NULL dates and times from the row stay null here.
        /// </summary>
        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }

        public DateTime? StartTime { get; set; }

        public DateTime? EndTime { get; set; }

        public string ClosureComment { get; set; }

        public PromoStatusTypes Status { get; set; }

        public DateTime LastModifiedOn { get; set; }

        /// <summary>
        /// 'A' gives Assorted and 'C' gives Combo; an empty or other code leaves the default.
        /// </summary>
        public PoolTypes BuyPoolType { get; set; }

        public string BuyAssortmentId { get; set; }

        public string BuyAssortmentName { get; set; }

        /// <summary>
        /// Every LineBenefit row of the promotion, one per line, with outer whitespace trimmed.
        /// </summary>
        public string PromoBenefit { get; set; }

        /// <summary>
        /// Typed slab table filled in descending SlabRangeFrom order, so row 0 has the highest
        /// lower bound.
        /// </summary>
        public POSBillItemCollection.PromoSlabDataTable PromoSlabs { get; set; }

        /// <summary>
        /// Copied as an int from ChargeTaxExtra, with NULL read as 0.
        /// </summary>
        public int ChargeTaxExtra { get; set; }

        /// <summary>
        /// One Assortment per PromoBuy row of the promotion, in row order. A repeated AssortmentId
        /// is added again, not merged.
        /// </summary>
        public List<Assortment> PromoAssortments { get; set; }

        /// <summary>
        /// 'S', 'R' and 'A' map to SpecificQty, Ratio and AnyQty; anything else gives None. Under
        /// QSIMPLE this also steers how BuyMethod is picked.
        /// </summary>
        public BuyFactorType BuyFactorType { get; set; }

        /// <summary>
        /// Typed copy of every PromoBuy row of the promotion.
        /// </summary>
        public POSBillItemCollection.PromoBuyDataTable PromoBuy { get; set; }

        /// <summary>
        /// Read from DiscApportion; this and the two extra charge values can be set only inside
        /// this class.
        /// </summary>
        public bool ApportionDiscount { get; private set; }

        public string ExtraChargeBasis { get; private set; }

        /// <summary>
        /// Read from ExtraChgFactor, with NULL giving 0.
        /// </summary>
        public decimal ExtraChargeFactor { get; private set; }

        /// <summary>
        /// The three collections are created here so a blank object returned early by Get still has
        /// empty, non-null tables and list.
        /// </summary>
        public PromotionInfo()
        {
            PromoSlabs = new POSBillItemCollection.PromoSlabDataTable();
            PromoAssortments = new List<Assortment>();
            PromoBuy = new POSBillItemCollection.PromoBuyDataTable();
        }

        /// <summary>
        /// Finds item-level promotions open now whose buy assortments cover this item at the given
        /// prices. Table 0 holds the joined v_PromoApplicable and PromoBuy rows, highest priority
        /// first, possibly several per promotion. A PromoDetails table follows only when details
        /// were found, so callers should check the table count.
        /// </summary>
        public static DataSet GetItemLevelPromo(ItemMasterNs.ItemInfo item, decimal applicableMRP, decimal applicableRSP)
        {
            DataSet dataSet;
            string scope;
            DataSet qualifiedPromotions;
            string promoIds;
            DataSet promoDetails;

            DateTime currentDate = AppContext.CurrentDate;
            // Resolved from the container on each call, not kept in a field.
            IInvoiceDataAccess da = Unity.Instance.Resolve<IInvoiceDataAccess>();

            string sqlAssortmentIncludes = "";
            string sqlPoolsComboPromoPoolMasterIDs = "";
            string strSQLAssortmentExclude = "";

            // Each attribute test treats a NULL view column as a wildcard, while a non-NULL one
            // must equal the item's value. For example, a row with only Department set, equal to
            // the item's department, matches every item of that department. Item values pass
            // through Utilities.ReplaceSingleQuote before being put inside quotes.
            strSQLAssortmentExclude = "SELECT DISTINCT AssortmentId FROM v_PromoAssmtInclude WHERE " +
            "((Division IS NOT NULL AND Division = '" + Utilities.ReplaceSingleQuote(item.Division) + "') OR (Division IS NULL)) AND " +
            "((Section IS NOT NULL AND Section = '" + Utilities.ReplaceSingleQuote(item.Section) + "') OR (Section IS NULL)) AND " +
            "((Department IS NOT NULL AND Department = '" + Utilities.ReplaceSingleQuote(item.Department) + "') OR (Department IS NULL)) AND " +
            "((Article IS NOT NULL AND Article = '" + Utilities.ReplaceSingleQuote(item.Article) + "') OR (Article IS NULL)) AND " +
            "((Cat1 IS NOT NULL AND Cat1 = '" + Utilities.ReplaceSingleQuote(item.Cat1) + "') OR (Cat1 IS NULL)) AND ((Cat2 IS NOT NULL AND Cat2 = '" + Utilities.ReplaceSingleQuote(item.Cat2) + "') OR (Cat2 IS NULL)) AND " +
            "((Cat3 IS NOT NULL AND Cat3 = '" + Utilities.ReplaceSingleQuote(item.Cat3) + "') OR (Cat3 IS NULL)) AND ((Cat4 IS NOT NULL AND Cat4 = '" + Utilities.ReplaceSingleQuote(item.Cat4) + "') OR (Cat4 IS NULL)) AND " +
            "((Cat5 IS NOT NULL AND Cat5 = '" + Utilities.ReplaceSingleQuote(item.Cat5) + "') OR (Cat5 IS NULL)) AND ((Cat6 IS NOT NULL AND Cat6 = '" + Utilities.ReplaceSingleQuote(item.Cat6) + "') OR (Cat6 IS NULL)) AND " +
            "((Cat7 IS NOT NULL AND Cat7 = '" + Utilities.ReplaceSingleQuote(item.Cat7) + "') OR (Cat7 IS NULL)) AND ((Cat8 IS NOT NULL AND Cat8 = '" + Utilities.ReplaceSingleQuote(item.Cat8) + "') OR (Cat8 IS NULL)) AND " +
            "((Desc1 IS NOT NULL AND Desc1 = '" + Utilities.ReplaceSingleQuote(item.Desc1) + "') OR (Desc1 IS NULL)) AND ((Desc2 IS NOT NULL AND Desc2 = '" + Utilities.ReplaceSingleQuote(item.Desc2) + "') OR (Desc2 IS NULL)) AND " +
            "((Desc3 IS NOT NULL AND Desc3 = '" + Utilities.ReplaceSingleQuote(item.Desc3) + "') OR (Desc3 IS NULL)) AND ((Desc4 IS NOT NULL AND Desc4 = '" + Utilities.ReplaceSingleQuote(item.Desc4) + "') OR (Desc4 IS NULL)) AND " +
            "((Desc5 IS NOT NULL AND Desc5 = '" + Utilities.ReplaceSingleQuote(item.Desc5) + "') OR (Desc5 IS NULL)) AND ((Desc6 IS NOT NULL AND Desc6 = '" + Utilities.ReplaceSingleQuote(item.Desc6) + "') OR (Desc6 IS NULL)) AND " +
            "((ItemId IS NOT NULL AND ItemId = '" + Utilities.ReplaceSingleQuote(item.ItemId) + "') OR (ItemId IS NULL)) AND " +
            "((Barcode IS NOT NULL AND Barcode = '" + Utilities.ReplaceSingleQuote(item.Barcode) + "') OR (Barcode IS NULL)) AND " +
            "((ItemName IS NOT NULL AND ItemName = '" + Utilities.ReplaceSingleQuote(item.Name) + "')  OR (ItemName IS NULL)) AND " + System.Environment.NewLine;
            // The creation-date bounds are added only when the item has a Generated date. Without
            // one, CreationDateFrom and CreationDateTo are not tested, so rows that carry those
            // bounds still match.
            if (item.Generated != null)
            {
                strSQLAssortmentExclude = strSQLAssortmentExclude
                    + "((CreationDateFrom IS NOT NULL AND CreationDateFrom <= " + Utilities.CreateSQLDateString((DateTime)item.Generated, false) + ") OR (CreationDateFrom IS NULL)) AND " + System.Environment.NewLine +
                    "((CreationDateTo IS NOT NULL AND CreationDateTo >= " + Utilities.CreateSQLDateString((DateTime)item.Generated, false) + ") OR (CreationDateTo IS NULL)) AND " + System.Environment.NewLine;
            }
            // Price rules pick the price to test from PriceRangeBasis. A NULL lower bound is read
            // as 0 and a NULL upper bound leaves the range open above. For example, with basis
            // 'L', MRP 250 and range 200 to NULL, the test is true. InvariantCulture keeps the
            // decimal point as '.' whatever the till's locale.
            strSQLAssortmentExclude = strSQLAssortmentExclude + "((PriceRangeBasis IS NULL) OR " + System.Environment.NewLine +
                         "(PriceRangeBasis IS NOT NULL AND (" + System.Environment.NewLine +
                         "CASE\t " + System.Environment.NewLine +
                         "WHEN PriceRangeBasis = 'R' THEN " + applicableRSP.ToString(CultureInfo.InvariantCulture) + System.Environment.NewLine +
                         "WHEN PriceRangeBasis = 'M' THEN " + applicableRSP.ToString(CultureInfo.InvariantCulture) + System.Environment.NewLine +
                         "WHEN PriceRangeBasis = 'L' THEN " + applicableMRP.ToString(CultureInfo.InvariantCulture) + System.Environment.NewLine +
                         "END" + System.Environment.NewLine + " BETWEEN IsNull(PriceRangeFrom, 0) AND IsNull(PriceRangeTo, " + Math.Max(applicableMRP, applicableRSP).ToString(CultureInfo.InvariantCulture) + ") )))";

            // Runs the same attribute, creation-date and price tests against v_PromoAssmtExclude.
            // The assortments it returns are removed from the first set.
            sqlPoolsComboPromoPoolMasterIDs = "SELECT DISTINCT AssortmentId FROM v_PromoAssmtExclude WHERE " +
            "((Division IS NOT NULL AND Division = '" + Utilities.ReplaceSingleQuote(item.Division) + "') OR (Division IS NULL)) AND " +
            "((Section IS NOT NULL AND Section = '" + Utilities.ReplaceSingleQuote(item.Section) + "') OR (Section IS NULL)) AND " +
            "((Department IS NOT NULL AND Department = '" + Utilities.ReplaceSingleQuote(item.Department) + "') OR (Department IS NULL)) AND " +
            "((Article IS NOT NULL AND Article = '" + Utilities.ReplaceSingleQuote(item.Article) + "') OR (Article IS NULL)) AND " +
            "((Cat1 IS NOT NULL AND Cat1 = '" + Utilities.ReplaceSingleQuote(item.Cat1) + "') OR (Cat1 IS NULL)) AND ((Cat2 IS NOT NULL AND Cat2 = '" + Utilities.ReplaceSingleQuote(item.Cat2) + "') OR (Cat2 IS NULL)) AND " +
            "((Cat3 IS NOT NULL AND Cat3 = '" + Utilities.ReplaceSingleQuote(item.Cat3) + "') OR (Cat3 IS NULL)) AND ((Cat4 IS NOT NULL AND Cat4 = '" + Utilities.ReplaceSingleQuote(item.Cat4) + "') OR (Cat4 IS NULL)) AND " +
            "((Cat5 IS NOT NULL AND Cat5 = '" + Utilities.ReplaceSingleQuote(item.Cat5) + "') OR (Cat5 IS NULL)) AND ((Cat6 IS NOT NULL AND Cat6 = '" + Utilities.ReplaceSingleQuote(item.Cat6) + "') OR (Cat6 IS NULL)) AND " +
            "((Cat7 IS NOT NULL AND Cat7 = '" + Utilities.ReplaceSingleQuote(item.Cat7) + "') OR (Cat7 IS NULL)) AND ((Cat8 IS NOT NULL AND Cat8 = '" + Utilities.ReplaceSingleQuote(item.Cat8) + "') OR (Cat8 IS NULL)) AND " +
            "((Desc1 IS NOT NULL AND Desc1 = '" + Utilities.ReplaceSingleQuote(item.Desc1) + "') OR (Desc1 IS NULL)) AND ((Desc2 IS NOT NULL AND Desc2 = '" + Utilities.ReplaceSingleQuote(item.Desc2) + "') OR (Desc2 IS NULL)) AND " +
            "((Desc3 IS NOT NULL AND Desc3 = '" + Utilities.ReplaceSingleQuote(item.Desc3) + "') OR (Desc3 IS NULL)) AND ((Desc4 IS NOT NULL AND Desc4 = '" + Utilities.ReplaceSingleQuote(item.Desc4) + "') OR (Desc4 IS NULL)) AND " +
            "((Desc5 IS NOT NULL AND Desc5 = '" + Utilities.ReplaceSingleQuote(item.Desc5) + "') OR (Desc5 IS NULL)) AND ((Desc6 IS NOT NULL AND Desc6 = '" + Utilities.ReplaceSingleQuote(item.Desc6) + "') OR (Desc6 IS NULL)) AND " +
            "((ItemId IS NOT NULL AND ItemId = '" + Utilities.ReplaceSingleQuote(item.ItemId) + "') OR (ItemId IS NULL)) AND " +
            "((Barcode IS NOT NULL AND Barcode = '" + Utilities.ReplaceSingleQuote(item.Barcode) + "') OR (Barcode IS NULL)) AND " +
            "((ItemName IS NOT NULL AND ItemName = '" + Utilities.ReplaceSingleQuote(item.Name) + "')  OR (ItemName IS NULL)) AND " + System.Environment.NewLine;

            if (item.Generated != null)
            {
                sqlPoolsComboPromoPoolMasterIDs = sqlPoolsComboPromoPoolMasterIDs
                    + "((CreationDateFrom IS NOT NULL AND CreationDateFrom <= " + Utilities.CreateSQLDateString((DateTime)item.Generated, false) + ") OR (CreationDateFrom IS NULL)) AND " + System.Environment.NewLine +
                    "((CreationDateTo IS NOT NULL AND CreationDateTo >= " + Utilities.CreateSQLDateString((DateTime)item.Generated, false) + ") OR (CreationDateTo IS NULL)) AND " + System.Environment.NewLine;
            }

            sqlPoolsComboPromoPoolMasterIDs = sqlPoolsComboPromoPoolMasterIDs + "((PriceRangeBasis IS NULL) OR " + System.Environment.NewLine +
                         "(PriceRangeBasis IS NOT NULL AND (" + System.Environment.NewLine +
                         "CASE\t " + System.Environment.NewLine +
                         "WHEN PriceRangeBasis = 'R' THEN " + applicableRSP.ToString(CultureInfo.InvariantCulture) + System.Environment.NewLine +
                         "WHEN PriceRangeBasis = 'M' THEN " + applicableRSP.ToString(CultureInfo.InvariantCulture) + System.Environment.NewLine +
                         "WHEN PriceRangeBasis = 'L' THEN " + applicableMRP.ToString(CultureInfo.InvariantCulture) + System.Environment.NewLine +
                         "END" + System.Environment.NewLine + " BETWEEN IsNull(PriceRangeFrom, 0) AND IsNull(PriceRangeTo, " + Math.Max(applicableMRP, applicableRSP).ToString(CultureInfo.InvariantCulture) + ") )))";

            // EXCEPT keeps the assortments that the first query returns and the second does not.
            // If the first yields A1 and A2 and the second yields A2, only PromoBuy rows for A1
            // qualify.
            scope = " PromoBuy.AssortmentId IN" + System.Environment.NewLine +
                        " (" + strSQLAssortmentExclude + System.Environment.NewLine +
                        " EXCEPT " + System.Environment.NewLine +
                        sqlPoolsComboPromoPoolMasterIDs + ")";

            string promoStartDate;
            if (!String.IsNullOrEmpty(AppContext.CurrentDate.ToString()))
                promoStartDate = Utilities.CreateSQLDateString(AppContext.CurrentDate, true);
            else
                promoStartDate = "";

            string promoEndDate;
            if (!String.IsNullOrEmpty(AppContext.CurrentDate.ToString()))
                promoEndDate = Utilities.CreateSQLDateString(AppContext.CurrentDate, true);
            else
                promoEndDate = "";

            // Item-level promotions have PromoType 'I' and Status 'O'. The date test uses the
            // till's current date, while the time test compares the server's GETDATE() as an
            // hh:mi:ss string (style 108). A NULL StartTime or EndTime is replaced by GETDATE()
            // itself, so a missing bound always passes.
            sqlAssortmentIncludes = " SELECT * FROM v_PromoApplicable, PromoBuy WHERE PromoBuy.PromoMasterId = v_PromoApplicable.PromoMasterId AND PromoType = 'I' AND Status ='O' AND " + System.Environment.NewLine +
                Utilities.CreateSQLDateString(AppContext.CurrentDate, false) + " BETWEEN StartDate AND EndDate AND (CONVERT(VARCHAR, GETDATE(), 108) BETWEEN CONVERT(VARCHAR, ISNULL(StartTime, GETDATE()), 108) AND CONVERT(VARCHAR, ISNULL(EndTime, GETDATE()), 108))" + System.Environment.NewLine;

            sqlAssortmentIncludes += " AND " + scope + System.Environment.NewLine + " Order By Priority desc";

            qualifiedPromotions = da.GetDataSet(sqlAssortmentIncludes);

            dataSet = new DataSet();
            // Returning here skips the details lookup, and the caller gets the query's own DataSet
            // with one empty table.
            if (qualifiedPromotions.Tables[0].Rows.Count == 0)
                return qualifiedPromotions;
            else
            {
                // Copied because a DataTable can belong to only one DataSet at a time.
                dataSet.Tables.Add(qualifiedPromotions.Tables[0].Copy());
                promoIds = "";
                // ToTable(true, ...) keeps distinct PromoMasterId values, so a promotion matched
                // through several PromoBuy rows is listed once.
                System.Data.DataTable itemPromotions = dataSet.Tables[0].DefaultView.ToTable(true, new string[] {"PromoMasterId"});

                // Builds a comma-separated list. For ids P1, P2 and P3 the result is "P1,P2,P3",
                // with no trailing comma.
                foreach (DataRow dr in itemPromotions.Rows)
                {
                    if (!string.IsNullOrEmpty(promoIds))
                        promoIds += "," + DBValueToCLRConverter.ToString(dr["PromomasterId"], "");
                    else
                        promoIds = DBValueToCLRConverter.ToString(dr["PromomasterId"], "");
                }

                promoDetails = da.GetPromoDetails(promoIds.Trim());
                // The table is renamed so callers can find it as PromoDetails, and it is added
                // only when it has rows.
                promoDetails.Tables[0].TableName = "PromoDetails";
                if (promoDetails.Tables[0].Rows.Count > 0)
                    dataSet.Tables.Add(promoDetails.Tables[0].Copy());
            }

            return dataSet;
        }

        /// <summary>
        /// Returns bill-level promotions (PromoType 'M') that are open and inside their date and
        /// time window now, highest priority first. There is no item scope and no details table,
        /// and the DataSet from GetDataSet is returned as is.
        /// </summary>
        public static DataSet GetBillLevelPromo()
        {
            IInvoiceDataAccess da = Unity.Instance.Resolve<IInvoiceDataAccess>();
            string sqlPromoMasters = " SELECT * FROM v_PromoApplicable WHERE PromoType = 'M' AND Status ='O' AND " + System.Environment.NewLine +
                Utilities.CreateSQLDateString(AppContext.CurrentDate, false) + " BETWEEN StartDate AND EndDate AND (CONVERT(VARCHAR, GETDATE(), 108) BETWEEN CONVERT(VARCHAR, ISNULL(StartTime, GETDATE()), 108) AND CONVERT(VARCHAR, ISNULL(EndTime, GETDATE()), 108))" + System.Environment.NewLine;
            sqlPromoMasters += " Order By Priority desc";
            DataSet billLevelPromo = da.GetDataSet(sqlPromoMasters);
            return billLevelPromo;
        }

        /// <summary>
        /// Loads the full settings of one promotion by its PromoMasterId. An empty or null code
        /// returns a blank object with HasValue unset. A promotion that is not open and inside its
        /// date and time window now also returns a blank object, because every field is read from
        /// row 0 of that query.
        /// </summary>
        public static PromotionInfo Get(string promoCode)
        {
            DataSet promoBenefits;
            string factorForPromo;
            string promoBenefitsText = "";
            DataSet qualifiedPromo;
            DataSet lineBenefits;

            PromotionInfo pi = new PromotionInfo();
            IInvoiceDataAccess da = Unity.Instance.Resolve<IInvoiceDataAccess>();
            if (String.IsNullOrEmpty(promoCode))
                return pi;

            // This quote-handled copy is used in the SQL built in this method.
            // GetPromoLineBenefitsById receives the code as passed.
            string safePromoCode = Utilities.ReplaceSingleQuote(promoCode);

            // Uses the same status, date and time filters as the list queries but has no PromoType
            // test, so both item-level and bill-level promotions can load.
            string sqlQualPromoMasters = String.Format("SELECT * FROM v_PromoApplicable WHERE Status ='O' AND " + System.Environment.NewLine +
        Utilities.CreateSQLDateString(AppContext.CurrentDate, false) + " BETWEEN StartDate AND EndDate AND (CONVERT(VARCHAR, GETDATE(), 108) BETWEEN CONVERT(VARCHAR, ISNULL(StartTime, GETDATE()), 108) AND CONVERT(VARCHAR, ISNULL(EndTime, GETDATE()), 108))" + System.Environment.NewLine +
        "And PromoMasterId  = '{0}'", safePromoCode);

            qualifiedPromo = da.GetDataSet(sqlQualPromoMasters);

            // The benefit text is read before the qualification check. A promotion outside its
            // window therefore still comes back with PromoBenefit filled.
            lineBenefits = da.GetPromoLineBenefitsById(promoCode);

            foreach (DataRow dr in lineBenefits.Tables[0].Rows)
            {
                // A NULL LineBenefit adds an empty line. For rows "Buy 2" and "Get 1", the trimmed
                // text is "Buy 2", a line break, then "Get 1".
                promoBenefitsText = promoBenefitsText + DBValueToCLRConverter.ToString(dr["LineBenefit"], "") + System.Environment.NewLine;
            }
            pi.PromoBenefit = promoBenefitsText.Trim();

            // HasValue stays unset on this return, as on the empty-code return.
            if (qualifiedPromo.Tables[0].Rows.Count == 0)
                return pi;

            pi.PromoApplicableId = DBValueToCLRConverter.ToString(qualifiedPromo.Tables[0].Rows[0]["PromoApplicableId"], "");
            pi.PromoMasterId = DBValueToCLRConverter.ToString(qualifiedPromo.Tables[0].Rows[0]["PromoMasterId"], "");
            pi.PromoNo = DBValueToCLRConverter.ToString(qualifiedPromo.Tables[0].Rows[0]["PromoNo"], "");
            pi.PromoName = DBValueToCLRConverter.ToString(qualifiedPromo.Tables[0].Rows[0]["PromoName"], "");
            pi.PromoDescription = DBValueToCLRConverter.ToString(qualifiedPromo.Tables[0].Rows[0]["PromoDescription"], "");
            if (DBValueToCLRConverter.ToString(qualifiedPromo.Tables[0].Rows[0]["PromoType"], "") == "I")
                pi.PromoTarget = PromotionTargetTypes.Item;

            if (DBValueToCLRConverter.ToString(qualifiedPromo.Tables[0].Rows[0]["PromoType"], "") == "M")
                pi.PromoTarget = PromotionTargetTypes.Bill;

            pi.PromoTypeDisplay = DBValueToCLRConverter.ToString(qualifiedPromo.Tables[0].Rows[0]["PromoTypeDisplay"], "");

            if (DBValueToCLRConverter.ToString(qualifiedPromo.Tables[0].Rows[0]["BuyFactorType"], "") == "S")
                pi.BuyFactorType = BuyFactorType.SpecificQty;
            else if (DBValueToCLRConverter.ToString(qualifiedPromo.Tables[0].Rows[0]["BuyFactorType"], "") == "R")
                pi.BuyFactorType = BuyFactorType.Ratio;
            else if (DBValueToCLRConverter.ToString(qualifiedPromo.Tables[0].Rows[0]["BuyFactorType"], "") == "A")
                pi.BuyFactorType = BuyFactorType.AnyQty;
            else
                pi.BuyFactorType = Promotion.BuyFactorType.None;

            promoBenefits = null;
            factorForPromo = DBValueToCLRConverter.ToString(qualifiedPromo.Tables[0].Rows[0]["PromoBasis"], "");

            // Under QSIMPLE, a Ratio promotion is always QuantityBasedSimple. For other factor
            // types, if no row has a non-NULL SimpleFactor, any quantity qualifies and BuyMethod
            // becomes AnyQuantity.
            if (factorForPromo == "QSIMPLE")
            {
                if (pi.BuyFactorType != BuyFactorType.Ratio)
                {
                    promoBenefits = da.GetSimpleFactorForPromotion(null, new FilterCriteria("PromoMasterId = '" + Utilities.ReplaceSingleQuote(pi.PromoMasterId) + "' and SimpleFactor is not null"), null);

                    if (promoBenefits.Tables[0].Rows.Count == 0)
                        pi.BuyMethod = PromotionBuyMethods.AnyQuantity;
                    else
                        pi.BuyMethod = PromotionBuyMethods.QuantityBasedSimple;
                }
                else
                {
                    pi.BuyMethod = PromotionBuyMethods.QuantityBasedSimple;
                }

            }
            // These tests read PromoBasis again after the QSIMPLE block. The values differ, so at
            // most one branch sets BuyMethod.
            if (DBValueToCLRConverter.ToString(qualifiedPromo.Tables[0].Rows[0]["PromoBasis"], "") == "QSLAB")
                pi.BuyMethod = PromotionBuyMethods.QuantityBasedSlab;

            if (DBValueToCLRConverter.ToString(qualifiedPromo.Tables[0].Rows[0]["PromoBasis"], "") == "VSLAB")
                pi.BuyMethod = PromotionBuyMethods.ValueBasedSlab;

            // The card-holder flag is set only when ForCardHolders is 1. Otherwise it
            // keeps the default of false.
            if (DBValueToCLRConverter.ToInt(qualifiedPromo.Tables[0].Rows[0]["ForCardHolders"], 0) == 1)
                pi.IsForCardHoldersOnly = true;

            pi.AdvertisementMedia = DBValueToCLRConverter.ToString(qualifiedPromo.Tables[0].Rows[0]["AdvtMedia"], "");
            pi.Priority = DBValueToCLRConverter.ToInt(qualifiedPromo.Tables[0].Rows[0]["Priority"], 0);

            if (DBValueToCLRConverter.ToString(qualifiedPromo.Tables[0].Rows[0]["ActivationType"], "") == "D")
                pi.ActivationScope = PromotionActivationScopes.Daily;

            if (DBValueToCLRConverter.ToString(qualifiedPromo.Tables[0].Rows[0]["ActivationType"], "") == "H")
                pi.ActivationScope = PromotionActivationScopes.Hourly;

            pi.StartDate = DBValueToCLRConverter.ToNullableDateTime(qualifiedPromo.Tables[0].Rows[0]["StartDate"]);
            pi.EndDate = DBValueToCLRConverter.ToNullableDateTime(qualifiedPromo.Tables[0].Rows[0]["EndDate"]);
            pi.StartTime = DBValueToCLRConverter.ToNullableDateTime(qualifiedPromo.Tables[0].Rows[0]["StartTime"]);
            pi.EndTime = DBValueToCLRConverter.ToNullableDateTime(qualifiedPromo.Tables[0].Rows[0]["EndTime"]);
            pi.ClosureComment = DBValueToCLRConverter.ToString(qualifiedPromo.Tables[0].Rows[0]["ClosureComment"], "");

            if (DBValueToCLRConverter.ToString(qualifiedPromo.Tables[0].Rows[0]["ClosureComment"], "") == "O")
                pi.Status = PromoStatusTypes.Open;

            if (DBValueToCLRConverter.ToString(qualifiedPromo.Tables[0].Rows[0]["ClosureComment"], "") == "C")
                pi.Status = PromoStatusTypes.Closed;

            if (DBValueToCLRConverter.ToString(qualifiedPromo.Tables[0].Rows[0]["BuyPoolType"], "") != "")
            {
                if (DBValueToCLRConverter.ToString(qualifiedPromo.Tables[0].Rows[0]["BuyPoolType"], "") == "A")
                    pi.BuyPoolType = PoolTypes.Assorted;

                if (DBValueToCLRConverter.ToString(qualifiedPromo.Tables[0].Rows[0]["BuyPoolType"], "") == "C")
                    pi.BuyPoolType = PoolTypes.Combo;
            }

            // The extra charge settings are copied as stored, and no rule is applied to them here.
            pi.ChargeTaxExtra = DBValueToCLRConverter.ToInt(qualifiedPromo.Tables[0].Rows[0]["ChargeTaxExtra"], 0);
            pi.ExtraChargeBasis = DBValueToCLRConverter.ToString(qualifiedPromo.Tables[0].Rows[0]["ExtraChgBasis"], "");
            pi.ExtraChargeFactor = DBValueToCLRConverter.ToDecimal(qualifiedPromo.Tables[0].Rows[0]["ExtraChgFactor"], 0);

            pi.ApportionDiscount = DBValueToCLRConverter.ToBoolean(qualifiedPromo.Tables[0].Rows[0]["DiscApportion"]);

            // BuyAssortmentName is read only when AssortmentID is non-empty; otherwise both stay
            // null.
            if (!string.IsNullOrEmpty(DBValueToCLRConverter.ToString(qualifiedPromo.Tables[0].Rows[0]["AssortmentID"], "")))
            {
                pi.BuyAssortmentId = DBValueToCLRConverter.ToString(qualifiedPromo.Tables[0].Rows[0]["AssortmentID"], "");
                pi.BuyAssortmentName = DBValueToCLRConverter.ToString(qualifiedPromo.Tables[0].Rows[0]["BuyAssortmentName"], "");
            }

            // Sorting by SlabRangeFrom descending fixes the row order of PromoSlabs. For slabs
            // starting at 500 and 1000, the 1000 slab is row 0.
            promoBenefits = da.GetBenefitDetails(null, new FilterCriteria("PromoMasterId = '" + Utilities.ReplaceSingleQuote(pi.PromoMasterId) + "'"), new SortOrder(new string[] { "SlabRangeFrom DESC" }));
            Utilities.BuildTypedDataTable(pi.PromoSlabs, promoBenefits.Tables[0]);

            // Each AssortmentId below triggers its own Assortment.Get call, so loading costs one
            // extra lookup per buy row.
            DataSet dsAssortonsInPromoBuy = da.GetPromoAssortments(string.Format("select AssortmentId from PromoBuy where PromoMasterId = '{0}'", safePromoCode));
            foreach (DataRow dr in dsAssortonsInPromoBuy.Tables[0].Rows)
            {
                pi.PromoAssortments.Add(Assortment.Get(DBValueToCLRConverter.ToString(dr["AssortmentId"], "")));
            }

            // Both PromoBuy queries filter on the requested code, not on the PromoMasterId read
            // from the row.
            DataSet dsPromoBuy = da.GetPromoBuySettings(string.Format("select * from PromoBuy where PromoMasterId = '{0}'", safePromoCode));
            Utilities.BuildTypedDataTable(pi.PromoBuy, dsPromoBuy.Tables[0]);
            // Marks a fully loaded promotion. It is reached only after every table has been
            // filled.
            pi.HasValue = true;

            return pi;
        }
    }
}
