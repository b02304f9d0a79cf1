/*
 * Applies promotions to a point-of-sale bill held in a typed POSBillItem DataTable. For item-level
 * promotions it splits each top-level bill line into unit-quantity rows and tags the unit rows
 * each applicable promo code may claim. MarkBuySatisfied or MarkReturnSatisfied then picks a slab
 * and flags the contributing rows, a BenefitResolver is run on them, and the unit rows are summed
 * back into the caller's table. For bill-level promotions it totals IGrossAmt of the qualifying
 * lines, finds the value slab that total falls in and returns a BillPromotion describing the
 * applied benefit. The ApplyPromoOnPOSOrderItems policy decides whether lines carrying a
 * POSOrderId take part, and ResolveItemLevelPromo must set the invoice model field before rows are
 * distributed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeBex;
using IXLEDEX.Common;
using NPOS.Types;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.Unity;
using VeldeBex.Security.Business;

namespace IXLEDEX.POS.Invoice.Business.Promotion
{
    using System.Data;
    using static IXLEDEX.POS.Invoice.Business.POSBillItemCollection;

    /// <summary>
    /// There are three key promotion related high level activities that happen
    /// 
    /// a) Trigger promotion
    /// b) Resolve promotion
    /// c) Execute promotion
    /// 
    /// At present we treat bill level promotions and item level promotions different.
    /// 
    /// </summary>
    public class PromoResolver
    {
        #region Private Members

        /// <summary>
        /// Invoice model taken from the Unity container at the start of ResolveItemLevelPromo;
        /// ImportPOSBillItemRow checks its InvoiceDiscount to decide whether to prorate
        /// MDiscountAmt, so it must be set before any rows are distributed.
        /// </summary>
        private IInvoice _invoiceModel;
        private POSBillItemDataTable _posBillItemsForPromotion = null;

        #endregion Private Members

        #region Item Level Promo Resolver

        /// <summary>
        /// Resolves item-level promotions in place on posBillItems. applicablePromotionsInBill is
        /// read for PromoCode, Priority and ItemId, one row per item a promo covers. Work happens
        /// on a separate table of unit rows so that a line of quantity 3 can be split across
        /// promotions one unit at a time; UpdatePromoPriceInItemsIPP then replaces the caller's
        /// top-level lines with the regrouped results.
        /// </summary>
        public void ResolveItemLevelPromo(POSBillItemDataTable posBillItems, DataTable applicablePromotionsInBill)
        {
            POSBillItemDataTable posBillItemsTable = null;
            // Must run before PopulateDistributedPOSBillItems, because ImportPOSBillItemRow reads
            // _invoiceModel.InvoiceDiscount for every unit row it creates.
            _invoiceModel = ((IInvoice)VeldeBex.Unity.Instance.Resolve<IInvoice>());

            posBillItemsTable = new POSBillItemDataTable();

            POSBillItemCollection.POSBillItem[] distributedRow;

            //Distribute posBillItems into posBillItemsTable
            foreach (POSBillItemCollection.POSBillItem posBillItem in posBillItems.Select("RefPOSBillItemId is null"))
                PopulateDistributedPOSBillItems(posBillItem, posBillItemsTable);

            //Calculate Promo Master which qualify to give the promo.
            DataTable distinctPromoTable = new DataView(applicablePromotionsInBill, "PromoCode IS NOT NULL", "Priority desc", DataViewRowState.CurrentRows).ToTable(true, "Promocode");

            // Reassigned for each promo code from the unit rows that code has tagged.
            POSBillItemCollection.POSBillItem[] availableBuyItems = null;

            // Promo codes come from a view sorted by Priority descending before the distinct codes
            // are taken, so higher-priority promotions get the first chance to claim unit rows.
            foreach (DataRow row in distinctPromoTable.Rows)
            {
                string curPromoCode = VeldeBex.DBValueToCLRConverter.ToString(row["PromoCode"], "");
                PromotionInfo promotion = PromotionInfo.Get(curPromoCode);
                // All rows for this promo code, one per covered ItemId; the code is placed inside
                // single quotes in the filter expression.
                DataRow[] drs = applicablePromotionsInBill.Select(String.Format("PromoCode = '{0}'", curPromoCode));
                foreach (DataRow dr in drs)
                {
                    // Tags every still-unclaimed sale unit of this item (neither buy nor get
                    // satisfied) with the current code. Rows claimed by an earlier promo keep
                    // their code, but unsatisfied rows tagged earlier are re-tagged, so a later
                    // promo can pick up units an earlier one left unused. Rows with Qty 0 match
                    // neither this query nor the next.
                    distributedRow = (POSBillItem[])posBillItemsTable.Select("ItemId = '" + VeldeBex.DBValueToCLRConverter.ToString(dr["ItemId"], "") +
                        "' AND Qty > 0 AND PromoBuySatisfied = 0 AND PromoGetSatisfied = 0", "RSP DESC");
                    foreach (POSBillItem drToMark in distributedRow)
                        drToMark.PromoCode = curPromoCode;

                    // Same tagging for return units (negative Qty), which are resolved in a
                    // separate pass after the sale units.
                    distributedRow = (POSBillItemCollection.POSBillItem[])posBillItemsTable.Select("ItemId = '" + VeldeBex.DBValueToCLRConverter.ToString(dr["ItemId"], "") +
                        "' AND Qty < 0 AND PromoBuySatisfied = 0 AND PromoGetSatisfied = 0", "RSP DESC");
                    foreach (POSBillItemCollection.POSBillItem drToMark in distributedRow)
                        drToMark.PromoCode = curPromoCode;
                }

                // From the items which can contribute for this promo i.e. satisfy promo buy items marked for which the promotion is to be loaded
                var applyPromoOnPOSOrderItemsPolicy = PolicySettingReader.Read("ApplyPromoOnPOSOrderItems") as string;
                // Policy values are compared upper-cased. With either of these two settings, lines
                // from POS orders may satisfy the promo; for any other setting the extra
                // POSOrderId is null filter keeps them out. The same choice is repeated for each
                // later re-query.
                if (applyPromoOnPOSOrderItemsPolicy.ToUpper() == "BOTH, ITEM AND MEMO LEVEL PROMOTION" || applyPromoOnPOSOrderItemsPolicy.ToUpper() == "ONLY ITEM LEVEL PROMOTION")
                    availableBuyItems = (POSBillItemCollection.POSBillItem[])posBillItemsTable.Select("PromoCode = '" + curPromoCode + "' AND Qty > 0 AND PromoBuySatisfied = 0 AND PromoGetSatisfied = 0 ", "RSP DESC");
                else
                    availableBuyItems = (POSBillItemCollection.POSBillItem[])posBillItemsTable.Select("PromoCode = '" + curPromoCode + "' AND Qty > 0 AND PromoBuySatisfied = 0 AND PromoGetSatisfied = 0 AND POSOrderId is null", "RSP DESC");

                // Cycle until all promo purchase units are found
                while (availableBuyItems.Length > 0)
                {
                    // Flags contributing rows as PromoBuySatisfied = 1 and returns the slab to
                    // apply, or null when the rows cannot satisfy the promotion. Flagged rows drop
                    // out of the next query, so each pass consumes units: for a SpecificQty
                    // promotion with factor 2, five tagged units all matching the assortment and
                    // no rows taken by the benefit, passes see 5, 3 and 1 units, the last
                    // returning null.
                    POSBillItemCollection.PromoSlabRow slabToApply = MarkBuySatisfied(promotion, availableBuyItems);
                    if (slabToApply != null)
                    {
                        // The resolver is chosen for this promotion and slab; Resolve receives
                        // both the candidate buy rows and the whole unit table.
                        BenefitResolver oBenefitResolver = BenefitResolverFactory.GetBenefitResolver(promotion, slabToApply);

                        // If buy assortment is simple update promo related columns in items table.
                        if (promotion.BuyPoolType != PoolTypes.Combo)
                        {
                            // Only non-combo buy pools are resolved; for a Combo pool the rows
                            // flagged by MarkBuySatisfied are still consumed by the re-query below
                            // without a benefit being applied here.
                            oBenefitResolver.Resolve(promotion, availableBuyItems, posBillItemsTable);
                        }
                        else
                        {
                        }

                        // Cycle until all promo purchase units are found
                        if (applyPromoOnPOSOrderItemsPolicy.ToUpper() == "BOTH, ITEM AND MEMO LEVEL PROMOTION" || applyPromoOnPOSOrderItemsPolicy.ToUpper() == "ONLY ITEM LEVEL PROMOTION")
                            availableBuyItems = (POSBillItemCollection.POSBillItem[])posBillItemsTable.Select("PromoCode = '" + curPromoCode + "' AND Qty > 0 AND PromoBuySatisfied = 0 AND PromoGetSatisfied = 0 ", "RSP DESC");
                        else
                            availableBuyItems = (POSBillItemCollection.POSBillItem[])posBillItemsTable.Select("PromoCode = '" + curPromoCode + "' AND Qty > 0 AND PromoBuySatisfied = 0 AND PromoGetSatisfied = 0 AND POSOrderId is null", "RSP DESC");
                    }
                    else
                    {
                        // No slab or no match means the remaining tagged units cannot complete
                        // another set, so this promo code stops here.
                        break;
                    }
                }

                // mark items - to indicate intention to buy - as satisfied which do not contribute towards 
                // meeting promo buy.
                POSBillItemCollection.POSBillItem[] availableReturnItems = null;
                // Return units are processed after sale units for the same code, with the same
                // policy filter on POSOrderId.
                if (applyPromoOnPOSOrderItemsPolicy.ToUpper() == "BOTH, ITEM AND MEMO LEVEL PROMOTION" || applyPromoOnPOSOrderItemsPolicy.ToUpper() == "ONLY ITEM LEVEL PROMOTION")
                    availableReturnItems = (POSBillItemCollection.POSBillItem[])posBillItemsTable.Select("PromoCode = '" + curPromoCode + "' AND Qty < 0 AND PromoBuySatisfied = 0 AND PromoGetSatisfied = 0", "RSP DESC");
                else
                    availableReturnItems = (POSBillItemCollection.POSBillItem[])posBillItemsTable.Select("PromoCode = '" + curPromoCode + "' AND Qty < 0 AND PromoBuySatisfied = 0 AND PromoGetSatisfied = 0 AND POSOrderId is null", "RSP DESC");
                // Mirrors the buy loop, with MarkReturnSatisfied comparing absolute quantities and
                // values of the negative rows.
                while (availableReturnItems.Length > 0)
                {
                    POSBillItemCollection.PromoSlabRow slabToApply = MarkReturnSatisfied(promotion, availableReturnItems);
                    if (slabToApply != null)
                    {
                        BenefitResolver oBenefitResolver = BenefitResolverFactory.GetBenefitResolver(promotion, slabToApply);

                        // If buy assortment is simple update promo related columns in items table.
                        if (promotion.BuyPoolType != PoolTypes.Combo)
                        {
                            oBenefitResolver.Resolve(promotion, availableReturnItems, posBillItemsTable);
                        }
                        else
                        {
                        }

                        // Cycle until all promo purchase units are found
                        if (applyPromoOnPOSOrderItemsPolicy.ToUpper() == "BOTH, ITEM AND MEMO LEVEL PROMOTION" || applyPromoOnPOSOrderItemsPolicy.ToUpper() == "ONLY ITEM LEVEL PROMOTION")
                            availableReturnItems = (POSBillItemCollection.POSBillItem[])posBillItemsTable.Select("PromoCode = '" + curPromoCode + "' AND Qty < 0 AND PromoBuySatisfied = 0 AND PromoGetSatisfied = 0", "RSP DESC");
                        else
                            availableReturnItems = (POSBillItemCollection.POSBillItem[])posBillItemsTable.Select("PromoCode = '" + curPromoCode + "' AND Qty < 0 AND PromoBuySatisfied = 0 AND PromoGetSatisfied = 0 AND POSOrderId is null", "RSP DESC");
                    }
                    else
                    {
                        // Return units left over when no slab applies get coloring mode N before
                        // the loop ends.
                        foreach (POSBillItemCollection.POSBillItem returnItem in availableReturnItems)
                            returnItem.PromoColoringMode = "N";

                        break;
                    }
                }
            }

            DataView dv = new DataView(posBillItemsTable, "PromoCode IS NOT NULL", "PromoCode, RSP DESC", DataViewRowState.CurrentRows);
            foreach (DataRowView dr in dv)
            {
                POSBillItem row = (POSBillItem)dr.Row;
                if (row.PromoBuySatisfied == 0)
                    row.PromoColoringMode = "I";
                if (row.PromoAmt != 0m)
                    row.PromoColoringMode = "B";
            }

            // Replaces the caller's top-level lines with the unit rows regrouped by serial number,
            // promo code and coloring state.
            UpdatePromoPriceInItemsIPP(posBillItems, posBillItemsTable);
        }

        #endregion Item Level Promo Resolver

        #region Bill Level Promo Resolver

        /// <summary>
        /// Returns the first bill-level promotion whose value slab the qualifying lines reach,
        /// after running its benefit resolver on them. When there are no bill-level promotions,
        /// none reaches a slab, or a Ratio or SpecificQty promotion is met, the result is an empty
        /// BillPromotion with no promotion and a zero range.
        /// </summary>
        public BillPromotion ResolveBillLevelPromo(POSBillItemCollection.POSBillItemDataTable posBillItems)
        {
            POSBillItemCollection.POSBillItem[] posBillItems4Promo = null;
            BillPromotion billPromotionFinal = new BillPromotion(null, 0.00m, 0.00m, posBillItems4Promo);

            // Only the first table of the returned set is read; each row names a promotion by
            // PromoMasterId.
            DataSet dtsBillLevelPromos = PromotionInfo.GetBillLevelPromo();
            if (dtsBillLevelPromos.Tables[0].Rows.Count == 0)
                return billPromotionFinal;

            BillPromotion billPromotion = new BillPromotion(null, 0.00m, 0.00m, posBillItems4Promo);
            foreach (DataRow row in dtsBillLevelPromos.Tables[0].Rows)
            {
                string curPromoCode = VeldeBex.DBValueToCLRConverter.ToString(row["PromoMasterId"], "");
                var promotion = PromotionInfo.Get(curPromoCode);

                // Bill-level resolution handles only buy factor types other than Ratio and
                // SpecificQty; meeting either ends the whole search with the empty result, so
                // later promotions in the list are not examined.
                if (promotion.BuyFactorType != BuyFactorType.Ratio && promotion.BuyFactorType != BuyFactorType.SpecificQty)
                {
                    decimal itemGrossAmount = 0m;
                    // A promotion with buy assortment rows restricts the lines to matching items;
                    // with no PromoBuy rows every row of the bill table qualifies.
                    if (promotion.PromoBuy.Rows.Count > 0)
                    {
                        posBillItems4Promo = AssortmentFetcher.GetMatchingItems(promotion, posBillItems.AsEnumerable().ToArray());
                    }
                    else
                    {
                        posBillItems4Promo = new POSBillItem[posBillItems.Rows.Count];
                        posBillItems.Rows.CopyTo(posBillItems4Promo, 0);
                    }

                    var applyPromoOnPOSOrderItemsPolicy = PolicySettingReader.Read("ApplyPromoOnPOSOrderItems") as string;
                    // Here the memo-level settings let POS order lines count; otherwise lines with
                    // a POSOrderId are dropped. Lines with Qty of 0 or less never count toward the
                    // bill total.
                    if (applyPromoOnPOSOrderItemsPolicy.ToUpper() == "BOTH, ITEM AND MEMO LEVEL PROMOTION" || applyPromoOnPOSOrderItemsPolicy.ToUpper() == "ONLY MEMO LEVEL PROMOTION")
                        posBillItems4Promo = posBillItems4Promo.Where(item => item.Qty > 0).ToArray();
                    else
                        posBillItems4Promo = posBillItems4Promo.Where(item => item.Qty > 0 && item.IsPOSOrderIdNull()).ToArray();

                    // The slab test uses the sum of IGrossAmt, which ImportPOSBillItemRow derives
                    // as gross amount less the item discount.
                    itemGrossAmount = posBillItems4Promo.Sum(item => item.IGrossAmt);

                    decimal billSlabRangeFrom = new decimal(0.00), billSlabRangeTo = new decimal(0.00);
                    POSBillItemCollection.PromoSlabRow promoSlabToApply = null;
                    // Find the slab that the gross amount falls in.
                    foreach (POSBillItemCollection.PromoSlabRow slab in promotion.PromoSlabs.Rows)
                    {
                        billSlabRangeFrom = slab.SlabRangeFrom;
                        // An open upper bound is treated as 999999999.00. Slabs are tested in
                        // table order and the first containing the total is taken, e.g. a total of
                        // 1500 with slabs 0–999 and 1000–open picks the second.
                        billSlabRangeTo = slab.IsSlabRangeToNull() ? new decimal(999999999.00) : slab.SlabRangeTo;

                        if (itemGrossAmount >= billSlabRangeFrom && itemGrossAmount <= billSlabRangeTo)
                        {
                            promoSlabToApply = slab;
                            break;
                        }
                    }

                    if (promoSlabToApply != null)
                    {
                        // The BillPromotion keeps SlabRangeTo null for an open-ended slab rather
                        // than the internal cap.
                        billPromotion = new BillPromotion(promotion, billSlabRangeFrom, (promoSlabToApply.IsSlabRangeToNull() ? new decimal?() : billSlabRangeTo), posBillItems4Promo);
                        BenefitResolver oBenefitResolver = BenefitResolverFactory.GetBenefitResolver(promotion, promoSlabToApply);

                        if (oBenefitResolver != null)
                        {
                            // Resolve gets the qualifying lines and the full bill table.
                            oBenefitResolver.Resolve(promotion, posBillItems4Promo, posBillItems);

                            // The benefit type follows the resolver's exact runtime type; any
                            // other resolver type leaves ApplicableBenefitType unassigned here.
                            if (oBenefitResolver.GetType() == typeof(MemoLevelDiscountingBenefitResolver))
                                billPromotion.ApplicableBenefitType = BenefitTypes.MemoLevelDiscount;
                            else if (oBenefitResolver.GetType() == typeof(MemoLevelGetXQuantityBenefitResolver))
                                billPromotion.ApplicableBenefitType = BenefitTypes.GetXFromGetPool;
                            else if (oBenefitResolver.GetType() == typeof(MemoLevelGetXRewardsBenefitResolver))
                                billPromotion.ApplicableBenefitType = BenefitTypes.GetXRewardsFromGetPool;

                            // The first promotion that reaches a slab and resolves ends the
                            // search.
                            return billPromotion;
                        }
                        else
                        {
                            // A matched slab with no resolver aborts resolution with an exception
                            // naming the promotion and slab range.
                            throw new VeldeBex.Core.BLLException(String.Format("Bill promotion '{0}' was found, and value slab {1} to {2} was met but could not find any benefits corresponding to the slab.",
                            billPromotion.Promotion.PromoName, billPromotion.SlabRangeFrom, billPromotion.SlabRangeTo));
                        }
                    }
                }
                else
                {
                    return billPromotionFinal;
                }
            }

            // Reached when no promotion's total fell inside any of its slabs.
            return billPromotionFinal;
        }

        #endregion Bill Level Promo Resolver

        #region Private Methods

        /// <summary>
        /// Chooses the slab for one pass of the buy loop according to the promotion's BuyMethod and
        /// flags the rows that count toward it. The rows are the unit rows built by
        /// PopulateDistributedPOSBillItems, so each flagged row normally stands for one unit.
        /// Returns null when nothing qualifies or for a BuyMethod not handled here.
        /// </summary>
        private PromoSlabRow MarkBuySatisfied(PromotionInfo promotion, POSBillItemCollection.POSBillItem[] availableBuyItems)
        {
            // Any quantity: every matching row is flagged at once.
            if (promotion.BuyMethod == PromotionBuyMethods.AnyQuantity)
            {
                POSBillItemCollection.POSBillItem[] matchingItems = AssortmentFetcher.GetMatchingItems(promotion, availableBuyItems);
                if (matchingItems.Length == 0)
                    return null;

                foreach (POSBillItemCollection.POSBillItem row in matchingItems)
                {
                    row.PromoBuySatisfied = 1;
                }

                // Rows stay flagged even when the promotion has no slab and null is returned.
                if (promotion.PromoSlabs.Rows.Count == 0)
                    return null;
                else
                    return (POSBillItemCollection.PromoSlabRow)promotion.PromoSlabs.Rows[0];
            }
            else if (promotion.BuyMethod == PromotionBuyMethods.QuantityBasedSimple)
            {
                POSBillItemCollection.POSBillItem[] matchingItems = AssortmentFetcher.GetMatchingItems(promotion, availableBuyItems);
                if (matchingItems.Length == 0)
                    return null;

                int curMarkedQty = 0, buyFactor = 0;

                if (promotion.BuyFactorType == BuyFactorType.SpecificQty)
                {
                    // The factor is read from the first slab belonging to this promotion, e.g.
                    // factor 3 with 4 matching unit rows flags the first 3 rows and leaves 1 for
                    // the next pass.
                    POSBillItemCollection.PromoSlabRow[] slabs = (POSBillItemCollection.PromoSlabRow[])promotion.PromoSlabs.Select("PromoMasterid ='" + promotion.PromoMasterId + "'");
                    if (slabs.Length == 0)
                        return null;
                    buyFactor = slabs[0].SimpleFactor;
                    // Total matching quantity below the factor means no complete set remains.
                    if (matchingItems.Sum(row => row.Qty) < (decimal)buyFactor)
                        return null;
                    foreach (POSBillItemCollection.POSBillItem row in matchingItems)
                    {
                        if (curMarkedQty >= buyFactor)
                            break;

                        row.PromoBuySatisfied = 1;
                        curMarkedQty++;
                    }
                }
                else if (promotion.BuyFactorType == BuyFactorType.Ratio)
                {
                    // Ratio flags all matching rows in one pass.
                    foreach (POSBillItemCollection.POSBillItem row in matchingItems)
                    {
                        row.PromoBuySatisfied = 1;
                    }
                }

                // Unlike AnyQuantity, a missing slab here raises an exception rather than
                // returning null.
                if (promotion.PromoSlabs.Rows.Count == 0)
                    throw new VeldeBex.Core.BLLException(String.Format("No Promo Slab rows found for Promotion '{0}'", promotion.PromoName));

                return (POSBillItemCollection.PromoSlabRow)promotion.PromoSlabs.Rows[0];
            }
            else if (promotion.BuyMethod == PromotionBuyMethods.QuantityBasedSlab)
            {
                POSBillItemCollection.POSBillItem[] matchingItems = AssortmentFetcher.GetMatchingItems(promotion, availableBuyItems);
                if (matchingItems.Length == 0)
                    return null;

                decimal matchingQty = matchingItems.Sum(row => row.Qty);
                matchingQty = Math.Ceiling(matchingQty); // Take care of -0.5 because of unit conversion logic.
                decimal applicableMarkQty = 0m;
                POSBillItemCollection.PromoSlabRow row1 = null;
                POSBillItemCollection.PromoSlabRow promoSlabToApply = null;
                // Slabs are scanned from the highest SlabRangeFrom down; the first whose upper
                // bound the quantity exceeds caps the marking at that bound, otherwise the first
                // containing the quantity is used. With slabs 1–2 and 3–5: quantity 7 flags 5 rows
                // on the 3–5 slab, 4 flags 4 rows, 2 flags 2 rows on the 1–2 slab. An open upper
                // bound counts as 9999999.
                DataView dv = new DataView(promotion.PromoSlabs, "", "SlabRangeFrom DESC", DataViewRowState.CurrentRows);
                foreach (DataRowView drv in dv)
                {
                    row1 = (POSBillItemCollection.PromoSlabRow)drv.Row;
                    decimal slabRangeFrom = row1.SlabRangeFrom,
                    slabRangeTo = row1.IsSlabRangeToNull() ? new decimal(9999999) : row1.SlabRangeTo;
                    if (matchingQty > slabRangeTo)
                    {
                        applicableMarkQty = slabRangeTo;
                        promoSlabToApply = row1;
                        break;
                    }
                    else if (matchingQty >= slabRangeFrom && matchingQty <= slabRangeTo)
                    {
                        applicableMarkQty = matchingQty;
                        promoSlabToApply = row1;
                        break;
                    }
                }
                int curMarkedQty = 0;

                // A quantity below every slab leaves applicableMarkQty at 0, so nothing is flagged
                // and the null result ends the loop.
                if (applicableMarkQty > 0m)
                {
                    foreach (POSBillItemCollection.POSBillItem row in matchingItems)
                    {
                        if (curMarkedQty >= applicableMarkQty)
                            break;

                        row.PromoBuySatisfied = 1;
                        curMarkedQty++;
                    }

                    return promoSlabToApply;
                }
                else
                {
                    return null;
                }
            }
            else if (promotion.BuyMethod == PromotionBuyMethods.ValueBasedSlab)
            {
                POSBillItemCollection.POSBillItem[] matchingItems = AssortmentFetcher.GetMatchingItems(promotion, availableBuyItems);
                if (matchingItems.Length == 0)
                    return null;

                // Value slabs test the summed BasicAmt; the first slab, from the highest
                // SlabRangeFrom down, that contains it is taken and every matching row is flagged,
                // e.g. value 1200 with slabs 0–999 and 1000–open flags all rows on the 1000 slab.
                decimal matchingValue = matchingItems.Sum(row => row.BasicAmt);
                decimal applicableMarkQty = 0m;
                POSBillItemCollection.PromoSlabRow row1 = null;
                POSBillItemCollection.PromoSlabRow promoSlabToApply = null;
                DataView dv = new DataView(promotion.PromoSlabs, "", "SlabRangeFrom DESC", DataViewRowState.CurrentRows);
                foreach (DataRowView drv in dv)
                {
                    row1 = (POSBillItemCollection.PromoSlabRow)drv.Row;
                    decimal slabRangeFrom = row1.SlabRangeFrom,
                    slabRangeTo = row1.IsSlabRangeToNull() ? new decimal(9999999) : row1.SlabRangeTo;
                    if (!(matchingValue < slabRangeFrom || matchingValue > slabRangeTo))
                    {
                        applicableMarkQty = matchingItems.Length;
                        promoSlabToApply = row1;
                        break;
                    }
                }

                int curMarkedQty = 0;

                if (applicableMarkQty > 0m)
                {
                    foreach (POSBillItemCollection.POSBillItem row in matchingItems)
                    {
                        if (curMarkedQty >= applicableMarkQty)
                            break;

                        row.PromoBuySatisfied = 1;
                        curMarkedQty++;
                    }

                    return promoSlabToApply;
                }
                else
                {
                    return null;
                }
            }

            // BuyMethod values not handled above yield no slab.
            return null;
        }

        /// <summary>
        /// Appends to targetTable a copy of rowToImport carrying quantity qty, recomputing the
        /// amount columns for that quantity. ItemInfo and PromotionInfo are set separately because
        /// copying ItemArray carries only column values.
        /// </summary>
        private void ImportPOSBillItemRow(POSBillItemDataTable targetTable, POSBillItem rowToImport, decimal qty)
        {
            POSBillItem newRow = targetTable.NewPOSBillItem();

            newRow.ItemArray = rowToImport.ItemArray;
            newRow.ItemInfo = rowToImport.ItemInfo;
            // Each unit row starts with an empty PromotionInfo and no buy or get flag, so it is
            // unclaimed in every promo query.
            newRow.PromotionInfo = new PromotionInfo();
            newRow.PromoBuySatisfied = 0;
            newRow.PromoGetSatisfied = 0;
            newRow.Qty = qty;

            // Amounts keep the sign of qty; e.g. ESP 100 and qty -1 give BasicAmt -100.
            newRow.BasicAmt = Math.Round(this.ToDecimal(newRow.ESP) * this.ToDecimal(newRow.Qty), 2, MidpointRounding.AwayFromZero);
            newRow.MRPAmt = Math.Round(this.ToDecimal(newRow.MRP) * this.ToDecimal(newRow.Qty), 2, MidpointRounding.AwayFromZero);

            // PromoAmt is prorated only from a child line (RefPOSBillItemId set); the lines
            // ResolveItemLevelPromo distributes have none, so their unit rows start at 0.
            if (!rowToImport.IsRefPOSBillItemIdNull())
                newRow.PromoAmt = newRow.Qty * (rowToImport.PromoAmt / rowToImport.Qty);
            else
                newRow.PromoAmt = 0;

            newRow.GrossAmt = newRow.BasicAmt - newRow.PromoAmt;

            if (!newRow.IsIDiscountBasisNull())
            {
                if (!newRow.IsIDiscountFactorNull())
                {
                    // P applies IDiscountFactor as a percentage of this row's gross; A spreads a
                    // fixed amount over the source line's quantity, e.g. factor 30 on a line of 3
                    // gives 10 per unit row. Both results take the sign of qty.
                    if (newRow.IDiscountBasis == "P")
                        newRow.IDiscountAmt = newRow.Qty * Math.Abs(this.ToDecimal(newRow.GrossAmt) * (this.ToDecimal(newRow.IDiscountFactor) / 100));
                    else if (newRow.IDiscountBasis == "A")
                        newRow.IDiscountAmt = newRow.Qty * Math.Abs(newRow.IDiscountFactor / rowToImport.Qty);
                }
            }

            // Continuing the return example with 10 percent: GrossAmt -100, IDiscountAmt -10,
            // IGrossAmt -1 × (100 − 10) = -90.
            newRow.IGrossAmt = newRow.Qty * (Math.Abs(this.ToDecimal(newRow.GrossAmt)) - Math.Abs(this.ToDecimal(newRow.IDiscountAmt)));

            // The memo discount is prorated only when the invoice has an invoice discount and the
            // row an MDiscountFactor: the MDiscountAmt copied from the source is scaled by this
            // row's share of the source IGrossAmt, and a zero source IGrossAmt gives 0 instead of
            // dividing by zero.
            if (_invoiceModel.InvoiceDiscount != null)
            {
                if (!newRow.IsMDiscountFactorNull())
                {
                    decimal mDiscountAmt = newRow.IsMDiscountAmtNull() ? 0 : newRow.MDiscountAmt;
                    newRow.MDiscountAmt = rowToImport.IGrossAmt == 0 ? 0 : newRow.Qty * Math.Abs(mDiscountAmt * (this.ToDecimal(newRow.IGrossAmt) / this.ToDecimal(rowToImport.IGrossAmt)));
                }
            }

            newRow.MGrossAmt = newRow.Qty * (Math.Abs(this.ToDecimal(newRow.IGrossAmt)) - Math.Abs(this.ToDecimal(newRow.MDiscountAmt)));

            // qty is never 0 here, since PopulateDistributedPOSBillItems passes only ±1 or a
            // signed non-zero remainder, so the division is defined. Each derived total again
            // takes the sign of qty.
            newRow.SalePrice = newRow.Qty * Math.Abs(this.ToDecimal(newRow.IGrossAmt) / this.ToDecimal(newRow.Qty));
            newRow.DiscountAmt = newRow.Qty * Math.Abs(this.ToDecimal(newRow.IDiscountAmt) + this.ToDecimal(newRow.MDiscountAmt) + this.ToDecimal(newRow["LPDiscountAmt"]));
            newRow.NetAmt = newRow.Qty * Math.Abs(this.ToDecimal(newRow.GrossAmt) - this.ToDecimal(newRow.DiscountAmt));

            targetTable.Rows.Add(newRow);
        }

        /// <summary>
        /// Writes the unit-level results back into the caller's table. It removes every top-level
        /// line, groups the unit rows by SerialNo, PromoCode, ItemPromoSatisfied and
        /// PromoColoringMode, stores each group's sums on the group's first unit row and imports
        /// that row, so one original line can come back as several lines, one per promo and
        /// coloring state. Lines with a RefPOSBillItemId stay in place.
        /// </summary>
        private void UpdatePromoPriceInItemsIPP(POSBillItemDataTable posBillItems, POSBillItemDataTable distributedPOSBillItems)
        {
            //Clearing posBillItems table if RefPOSBillItemId is null
            foreach (POSBillItemCollection.POSBillItem row in posBillItems.Select("RefPOSBillItemId is null"))
            {
                posBillItems.RemovePOSBillItem(row);
            }

            // Sums run over all unit rows sharing a key, e.g. a line of 3 split into 2 units taken
            // by one promo and 1 untagged unit gives two groups with Qty 2 and 1.
            var summedRowsOfGroupOnPromocode = from row in distributedPOSBillItems.AsEnumerable()
                                               group row by new { row.SerialNo, row.PromoCode, row.ItemPromoSatisfied, row.PromoColoringMode } into grp
                                               select new
                                               {
                                                   grp.Key.SerialNo,
                                                   grp.Key.PromoCode,

                                                   MRPAmt = grp.Sum(r => r.MRPAmt),
                                                   BasicAmt = grp.Sum(r => r.BasicAmt),
                                                   GrossAmt = grp.Sum(r => r.GrossAmt),
                                                   PromoAmt = grp.Sum(r => r.PromoAmt),
                                                   IDiscountAmt = grp.Sum(r => r.IDiscountAmt),
                                                   MDiscountAmt = grp.Sum(r => r.MDiscountAmt),
                                                   IGrossAmt = grp.Sum(r => r.IGrossAmt),
                                                   MGrossAmt = grp.Sum(r => r.MGrossAmt),
                                                   DiscountAmt = grp.Sum(r => r.DiscountAmt),
                                                   NetAmt = grp.Sum(r => r.NetAmt),
                                                   Qty = grp.Sum(r => r.Qty),
                                                   grp.Key.ItemPromoSatisfied,
                                                   grp.Key.PromoColoringMode,
                                                   ChargeTaxExtra = grp.Sum(r => r.ChargeTaxExtra) > 0 ? 1 : 0
                                               };

            foreach (var row in summedRowsOfGroupOnPromocode)
            {
                POSBillItem[] rows = null;

                // For untagged groups the lookup matches SerialNo and ItemPromoSatisfied = 0 only;
                // tagged groups also match promo code and coloring mode.
                if (string.IsNullOrEmpty(row.PromoCode))
                    rows = (POSBillItemCollection.POSBillItem[])distributedPOSBillItems.Select("SerialNo = " + row.SerialNo +
                        " and PromoCode is null and ItemPromoSatisfied = 0");
                else
                    rows = (POSBillItemCollection.POSBillItem[])distributedPOSBillItems.Select("SerialNo = " + row.SerialNo +
                        " and PromoCode = '" + row.PromoCode + "' and ItemPromoSatisfied = " + row.ItemPromoSatisfied + " and PromoColoringmode = '" + row.PromoColoringMode + "'");

                // Only the first unit row of the group is overwritten with the group totals;
                // discount and net amounts go through Utilities.Round, while MRPAmt, BasicAmt and
                // GrossAmt are kept as summed.
                rows[0].MRPAmt = row.MRPAmt;
                rows[0].BasicAmt = row.BasicAmt;
                rows[0].GrossAmt = row.GrossAmt;
                rows[0].PromoAmt = Utilities.Round(row.PromoAmt);
                rows[0].IDiscountAmt = Utilities.Round(row.IDiscountAmt);
                rows[0].MDiscountAmt = Utilities.Round(row.MDiscountAmt);
                rows[0].MGrossAmt = Utilities.Round(row.MGrossAmt);
                rows[0].IGrossAmt = Utilities.Round(row.IGrossAmt);
                rows[0].DiscountAmt = Utilities.Round(row.DiscountAmt);
                rows[0].NetAmt = Utilities.Round(row.NetAmt);
                rows[0].Qty = row.Qty;
                rows[0].PromoColoringMode = row.PromoColoringMode;

                // ImportRow copies column values into posBillItems, so the imported row has to be
                // found again to attach the ItemInfo and PromotionInfo objects.
                posBillItems.ImportRow(rows[0]);

                POSBillItemCollection.POSBillItem[] rowsToUpdatePOSBillItem = null;

                // The same key locates the imported row; the first match receives the object
                // references.
                if (string.IsNullOrEmpty(row.PromoCode))
                    rowsToUpdatePOSBillItem = (POSBillItemCollection.POSBillItem[])posBillItems.Select("SerialNo = " + row.SerialNo +
                        " and PromoCode is null and ItemPromoSatisfied = 0");
                else
                    rowsToUpdatePOSBillItem = (POSBillItemCollection.POSBillItem[])posBillItems.Select("SerialNo = " + row.SerialNo +
                        " and PromoCode = '" + row.PromoCode + "' and ItemPromoSatisfied = " + row.ItemPromoSatisfied + " and PromoColoringmode = '" + row.PromoColoringMode + "'");

                rowsToUpdatePOSBillItem[0].ItemInfo = rows[0].ItemInfo;
                rowsToUpdatePOSBillItem[0].PromotionInfo = rows[0].PromotionInfo;
                // PromoName is taken from the unit row's PromotionInfo.
                rowsToUpdatePOSBillItem[0].PromoName = rows[0].PromotionInfo.PromoName;
            }
        }

        /// <summary>
        /// Based on the passed field value the function will return the
        /// Converted Decimal value else it will return Zero if exception
        /// raise while parsing the value.
        /// </summary>
        /// <param name="fieldValue"></param>
        /// <returns>Return the Decimal value for the passed object</returns>
        protected decimal ToDecimal(object fieldValue)
        {
            return DBValueToCLRConverter.ToDecimal(fieldValue);
        }

        /// <summary>
        /// Splits one bill line into rows of quantity 1 (or -1 for returns) plus one row for any
        /// fractional remainder, e.g. 2.5 gives 1, 1 and 0.5; -3 gives three -1 rows; 0.4 gives one
        /// 0.4 row; 0 gives none. Each row goes through ImportPOSBillItemRow, so amounts are
        /// recomputed per piece.
        /// </summary>
        private void PopulateDistributedPOSBillItems(POSBillItemCollection.POSBillItem posBillItem, POSBillItemCollection.POSBillItemDataTable distributedPOSBillItemsTable)
        {
            decimal remainder = 0;
            decimal qtyAbsoluteValue = 0;
            qtyAbsoluteValue = Math.Abs(Math.Truncate(posBillItem.Qty));

            for (decimal qty = 0; qty < qtyAbsoluteValue; qty++)
            {
                if (posBillItem.Qty < 0)
                    ImportPOSBillItemRow(distributedPOSBillItemsTable, posBillItem, -1);
                else
                    ImportPOSBillItemRow(distributedPOSBillItemsTable, posBillItem, 1);
            }
            // The remainder is computed on the absolute quantity and re-signed below.
            remainder = Math.Abs(posBillItem.Qty) - qtyAbsoluteValue;

            if (remainder > 0)
            {
                if (posBillItem.Qty < 0)
                    ImportPOSBillItemRow(distributedPOSBillItemsTable, posBillItem, -1 * remainder);
                else
                    ImportPOSBillItemRow(distributedPOSBillItemsTable, posBillItem, remainder);
            }
        }

        /// <summary>
        /// Return-side counterpart of MarkBuySatisfied for negative-quantity rows: quantity and
        /// value sums are compared as absolute values, and the same PromoBuySatisfied flag marks
        /// the consumed rows.
        /// </summary>
        private PromoSlabRow MarkReturnSatisfied(PromotionInfo promotion, POSBillItem[] availableReturnItems)
        {
            if (promotion.BuyMethod == PromotionBuyMethods.AnyQuantity)
            {
                POSBillItemCollection.POSBillItem[] matchingItems = AssortmentFetcher.GetMatchingItems(promotion, availableReturnItems);
                if (matchingItems.Length == 0)
                    return null;

                foreach (POSBillItemCollection.POSBillItem row in matchingItems)
                {
                    row.PromoBuySatisfied = 1;
                }

                if (promotion.PromoSlabs.Rows.Count == 0)
                    return null;
                else
                    return (POSBillItemCollection.PromoSlabRow)promotion.PromoSlabs.Rows[0];
            }
            else if (promotion.BuyMethod == PromotionBuyMethods.QuantityBasedSimple)
            {
                // A blank SimpleFactor on the first slab makes the simple rule give no slab for
                // returns.
                if (promotion.PromoSlabs.Rows[0]["SimpleFactor"].ToString().Trim() == "")
                    return null;

                POSBillItemCollection.POSBillItem[] matchingItems = AssortmentFetcher.GetMatchingItems(promotion, availableReturnItems);
                if (matchingItems.Length == 0)
                    return null;

                int curMarkedQty = 0, buyFactor = 0;

                if (promotion.BuyFactorType == BuyFactorType.SpecificQty)
                {
                    POSBillItemCollection.PromoSlabRow[] slabs = (POSBillItemCollection.PromoSlabRow[])promotion.PromoSlabs.Select("PromoMasterid ='" + promotion.PromoMasterId + "'");
                    if (slabs.Length == 0)
                        return null;
                    buyFactor = slabs[0].SimpleFactor;
                    // The factor test sums all available return rows, not only the assortment
                    // matches, as an absolute value, e.g. rows totalling -3 meet a factor of 3.
                    decimal qty = availableReturnItems.Sum(row => row.Qty);
                    if (Math.Abs(qty) < (decimal)buyFactor)
                    {
                        return null;
                    }

                    foreach (POSBillItemCollection.POSBillItem row in matchingItems)
                    {
                        if (curMarkedQty >= buyFactor)
                            break;

                        row.PromoBuySatisfied = 1;
                        curMarkedQty++;
                    }
                }
                else if (promotion.BuyFactorType == BuyFactorType.Ratio)
                {
                    foreach (POSBillItemCollection.POSBillItem row in matchingItems)
                    {
                        row.PromoBuySatisfied = 1;
                    }
                }

                if (promotion.PromoSlabs.Rows.Count == 0)
                    throw new VeldeBex.Core.BLLException(String.Format("No Promo Slab rows found for Promotion '{0}'", promotion.PromoName));

                return (POSBillItemCollection.PromoSlabRow)promotion.PromoSlabs.Rows[0];
            }
            else if (promotion.BuyMethod == PromotionBuyMethods.QuantityBasedSlab)
            {
                POSBillItemCollection.POSBillItem[] matchingItems = AssortmentFetcher.GetMatchingItems(promotion, availableReturnItems);
                if (matchingItems.Length == 0)
                    return null;

                decimal matchingQty = matchingItems.Sum(row => row.Qty);
                // e.g. a total of -2.5 becomes 3 before the slab search, which then runs as on the
                // buy side.
                matchingQty = Math.Ceiling(Math.Abs(matchingQty)); // Take care of -0.5 because of unit conversion logic.
                decimal applicableMarkQty = 0m;
                POSBillItemCollection.PromoSlabRow row1 = null;
                POSBillItemCollection.PromoSlabRow promoSlabToApply = null;
                DataView dv = new DataView(promotion.PromoSlabs, "", "SlabRangeFrom DESC", DataViewRowState.CurrentRows);
                foreach (DataRowView drv in dv)
                {
                    row1 = (POSBillItemCollection.PromoSlabRow)drv.Row;
                    decimal slabRangeFrom = row1.SlabRangeFrom,
                    slabRangeTo = row1.IsSlabRangeToNull() ? new decimal(9999999) : row1.SlabRangeTo;
                    if (matchingQty > slabRangeTo)
                    {
                        applicableMarkQty = slabRangeTo;
                        promoSlabToApply = row1;
                        break;
                    }
                    else if ((matchingQty >= slabRangeFrom) && (matchingQty <= slabRangeTo))
                    {
                        applicableMarkQty = matchingQty;
                        promoSlabToApply = row1;
                        break;
                    }
                }
                int curMarkedQty = 0;

                if (applicableMarkQty > 0m)
                {
                    foreach (POSBillItemCollection.POSBillItem row in matchingItems)
                    {
                        if (curMarkedQty >= applicableMarkQty)
                            break;

                        row.PromoBuySatisfied = 1;
                        curMarkedQty++;
                    }

                    return promoSlabToApply;
                }
                else
                {
                    return null;
                }
            }
            else if (promotion.BuyMethod == PromotionBuyMethods.ValueBasedSlab)
            {
                POSBillItemCollection.POSBillItem[] matchingItems = AssortmentFetcher.GetMatchingItems(promotion, availableReturnItems);
                if (matchingItems.Length == 0)
                    return null;

                // Absolute value, so a return worth -1200 is tested against the slabs like a sale
                // of 1200.
                decimal matchingValue = Math.Abs(matchingItems.Sum(row => row.BasicAmt));
                decimal applicableMarkQty = 0m;
                POSBillItemCollection.PromoSlabRow row1 = null;
                POSBillItemCollection.PromoSlabRow promoSlabToApply = null;
                DataView dv = new DataView(promotion.PromoSlabs, "", "SlabRangeFrom DESC", DataViewRowState.CurrentRows);
                foreach (DataRowView drv in dv)
                {
                    row1 = (POSBillItemCollection.PromoSlabRow)drv.Row;
                    decimal slabRangeFrom = row1.SlabRangeFrom,
                    slabRangeTo = row1.IsSlabRangeToNull() ? new decimal(9999999) : row1.SlabRangeTo;
                    if (!(matchingValue < slabRangeFrom || matchingValue > slabRangeTo))
                    {
                        applicableMarkQty = matchingItems.Length;
                        promoSlabToApply = row1;
                        break;
                    }
                }

                int curMarkedQty = 0;

                if (applicableMarkQty > 0m)
                {
                    foreach (POSBillItemCollection.POSBillItem row in matchingItems)
                    {
                        if (curMarkedQty >= applicableMarkQty)
                            break;

                        row.PromoBuySatisfied = 1;
                        curMarkedQty++;
                    }

                    return promoSlabToApply;
                }
                else
                {
                    return null;
                }
            }

            // Unhandled BuyMethod values give no slab, which ends the return loop.
            return null;
        }

        #endregion Private Methods
    }
}
