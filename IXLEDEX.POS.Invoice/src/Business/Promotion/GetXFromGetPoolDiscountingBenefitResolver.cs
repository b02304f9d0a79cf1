/*
 * Discounts lines drawn from a promotion's get assortment once the buy condition is met, then
 * records the promotion on the buy and get lines. Resolve asks AssortmentFetcher for matching
 * lines up to the benefit quantity; if none are found, it only colours the buy lines. An amount
 * discount goes to ApplyAmountDiscount, which splits the value across the chosen lines. Any other
 * type is applied line by line, subject to the POS order policy and the quantity limit. Buy lines
 * are recorded after the get lines, and apportioning, when asked for, receives both sets.
 */
using System;
using System.Linq;

namespace IXLEDEX.POS.Invoice.Business.Promotion
{
    public class GetXFromGetPoolDiscountingBenefitResolver : BenefitResolver
    {
        #region private 
        private Assortment _getAssortment;
        private PriceSortingInfo _priceSortingInfo;
        private Discount _discountInfo;

        /// <summary>
        /// Null means no limit on how many get lines are discounted.
        /// </summary>
        private decimal? _qtyToBeBenefitted;
        #endregion

        #region ctor

        public GetXFromGetPoolDiscountingBenefitResolver(decimal? qtyToBeBenefitted, Discount discountInfo, Assortment getAssortment, PriceSortingInfo priceSortingInfo)
        {
            _qtyToBeBenefitted = qtyToBeBenefitted;
            _getAssortment = getAssortment;
            _priceSortingInfo = priceSortingInfo;
            _discountInfo = discountInfo;
        }

        #endregion

        public override void Resolve(PromotionInfo applicablePromotion, POSBillItemCollection.POSBillItem[] buySatisfiedItems, POSBillItemCollection.POSBillItemDataTable allItems)
        {
            // Combo get assortments are not handled here, and Resolve then changes nothing.
            if (_getAssortment.IsCombo == false)
            {
                // True when no buy line has a positive Qty, including when there are no buy lines.
                // The flag is passed straight to the fetcher.
                bool quantityForComboPack = (from row in buySatisfiedItems
                                             where row.Qty > 0
                                             select row).ToArray().Length > 0 ? false : true;

                // The quantity limit is passed as null when absent, and otherwise truncated to
                // int; for example, 2.5 becomes 2.
                POSBillItemCollection.POSBillItem[] targetItems = AssortmentFetcher.GetMatchingItems(_getAssortment, allItems, true, true, true, _priceSortingInfo, _qtyToBeBenefitted.HasValue == false ? (int?)null : (int)_qtyToBeBenefitted.GetValueOrDefault(), quantityForComboPack);

                #region if the items doesn't exists then marked buy items with color
                // With no get lines found, the buy lines get coloring mode M, and the method
                // returns before any buy-item information is recorded.
                if (targetItems.Length == 0)
                {
                    foreach (POSBillItemCollection.POSBillItem item in buySatisfiedItems)
                        item.PromoColoringMode = "M";
                    return;
                }
                #endregion

                // An amount discount is split over the lines as one value. Every other type,
                // including percentage, goes through ApplyDiscount line by line.
                if (_discountInfo.DiscountType == ValueBasisTypes.Amount)
                    ApplyAmountDiscount(targetItems, applicablePromotion);
                else
                {
                    int itemCount = 0;

                    string promoOnPosOrd = VeldeBex.Security.Business.PolicySettingReader.Read("ApplyPromoOnPOSOrderItems") as string;

                    foreach (POSBillItemCollection.POSBillItem item in targetItems)
                    {
                        // The counter rises only when a limit exists, and it rises before the
                        // policy check, so POS order lines skipped by the policy still use up the
                        // limit.
                        if (_qtyToBeBenefitted.HasValue)
                        {
                            itemCount += 1;
                            if (itemCount > _qtyToBeBenefitted)
                            {
                                break;
                            }
                        }

                        #region users policy to apply promo on POS order item
                        // POS order lines are skipped for DO NOT APPLY, and for either ONLY
                        // setting when the promotion's display type is the other level.
                        if (item.IsPOSOrderIdNull() == false)
                        {
                            if (promoOnPosOrd.ToUpper() == "DO NOT APPLY")
                            {
                                continue;
                            }
                            if (promoOnPosOrd.ToUpper() == "ONLY ITEM LEVEL PROMOTION" && applicablePromotion.PromoTypeDisplay.ToUpper() == "MEMO LEVEL")
                            {
                                continue;
                            }
                            if (promoOnPosOrd.ToUpper() == "ONLY MEMO LEVEL PROMOTION" && applicablePromotion.PromoTypeDisplay.ToUpper() == "ITEM LEVEL")
                            {
                                continue;
                            }
                        }
                        #endregion

                        ApplyDiscount(item, _discountInfo);
                        item.PromoGetSatisfied = 1;
                        UpdatePromotionInformation(item, applicablePromotion, PromoInfoUpdateTarget.GetItems);
                    }
                }

                foreach (POSBillItemCollection.POSBillItem item in buySatisfiedItems)
                {
                    if (item.PromoBuySatisfied == 1)
                        UpdatePromotionInformation(item, applicablePromotion, PromoInfoUpdateTarget.BuyItems);
                }

                // Get lines are filtered to those flagged get-satisfied, so lines skipped by the
                // policy or the limit are left out.
                if (applicablePromotion.ApportionDiscount)
                {
                    ApportionDiscount(buySatisfiedItems.Where(f => f.PromoBuySatisfied == 1).ToArray(), targetItems.Where(f => f.PromoGetSatisfied == 1).ToArray());
                }
            }
        }

        private void ApplyAmountDiscount(POSBillItemCollection.POSBillItem[] targetItems, PromotionInfo applicablePromotion)
        {
            // ToInt turns the limit into an int, with 0 as its fallback. Without a limit, every
            // fetched line is used.
            int itemCount = _qtyToBeBenefitted.HasValue ? VeldeBex.DBValueToCLRConverter.ToInt(_qtyToBeBenefitted, 0) : targetItems.Length;
            // When the fetcher returns fewer lines than itemCount, only the matched lines are used.
            itemCount = Math.Min(itemCount, targetItems.Length);
            POSBillItemCollection.POSBillItem[] toBenefitItems = new POSBillItemCollection.POSBillItem[itemCount];
            int counter = 0;

            foreach (POSBillItemCollection.POSBillItem item in targetItems)
            {
                if (counter >= itemCount)
                {
                    break;
                }
                toBenefitItems[counter] = item;
                counter += 1;
            }

            foreach (POSBillItemCollection.POSBillItem lItem in toBenefitItems)
            {
                // Lines that reference an earlier bill line keep their prices, but they still
                // count in total and in itemCount2.
                if (lItem.IsRefPOSBillItemIdNull() == false)
                {
                    continue;
                }

                #region -temp- RESOLVE ISSUE when multiple time get applied
                // A zero BasicAmt ends the whole method, so lines after it get no share or flag,
                // while Resolve still goes on to record buy items.
                if (lItem.BasicAmt == decimal.Zero)
                {
                    return;
                }
                #endregion

                // ItemMRP takes MRP, the other listed bases take RSP, and any other base leaves
                // ESP unchanged. BasicAmt is then ESP times Qty, rounded to 2 places away from
                // zero.
                if (_discountInfo.DiscountOn == PriceBasisTypes.ItemMRP)
                    lItem.ESP = lItem.MRP;
                else if (_discountInfo.DiscountOn == PriceBasisTypes.ItemRSP)
                    lItem.ESP = lItem.RSP;
                else if (_discountInfo.DiscountOn == PriceBasisTypes.ItemBasic)
                    lItem.ESP = lItem.RSP;
                else if (_discountInfo.DiscountOn == PriceBasisTypes.BillIGrossSum)
                    lItem.ESP = lItem.RSP;
                else if (_discountInfo.DiscountOn == PriceBasisTypes.BillNet)
                    lItem.ESP = lItem.RSP;
                lItem.BasicAmt = Math.Round(ToDecimal(lItem.ESP) * ToDecimal(lItem.Qty), 2, MidpointRounding.AwayFromZero);
            }

            // Unlike the count in the flat discount resolver, itemCount2 includes referenced
            // lines, and intCount below rises before they are skipped. Positions therefore count
            // referenced lines too, and the remainder goes to the line in the last position.
            int itemCount2 = toBenefitItems.Length;
            int intCount = 0;

            decimal total = toBenefitItems.Sum(r => r.BasicAmt);

            decimal fixedDiscount = new decimal(0, 0, 0, false, 2);
            decimal totalFixedDiscount = new decimal(0, 0, 0, false, 2);

            foreach (POSBillItemCollection.POSBillItem item in toBenefitItems)
            {
                intCount += 1;

                #region --temp--
                if (item.IsRefPOSBillItemIdNull() == false)
                {
                    continue;
                }
                #endregion

                #region -temp- RESOLVE ISSUE when multiple time get applied
                if (item.BasicAmt == decimal.Zero)
                {
                    return;
                }
                #endregion

                // Example: Value 50 over lines with BasicAmt 60 and 40 gives the first line
                // round(50 × 0.6, 2) = 30 and the last 50 - 30 = 20. A negative total flips the
                // sign of each share.
                if (intCount < itemCount2)
                {
                    if (total < 0)//when back dated bill 
                        fixedDiscount = System.Math.Round((0 - ToDecimal(_discountInfo.Value)) * (Convert.ToDecimal(item.BasicAmt / total)), 2, MidpointRounding.AwayFromZero);
                    else if (total > 0)
                        fixedDiscount = System.Math.Round(ToDecimal(_discountInfo.Value) * (Convert.ToDecimal(item.BasicAmt / total)), 2, MidpointRounding.AwayFromZero);
                    else
                    { 
                    
                    }
                    totalFixedDiscount += fixedDiscount;
                }
                if (intCount == itemCount2)
                {
                    if (total < 0)
                    {
                        fixedDiscount = (-1 * ToDecimal(_discountInfo.Value)) - totalFixedDiscount;
                    }
                    else
                    {
                        fixedDiscount = ToDecimal(_discountInfo.Value) - totalFixedDiscount;
                    }
                }

                #region apply pos bill item sales return status tracking
                ItemSaleReturnStates pbisrs;
                // Lines reaching here have no reference, so a negative Qty forces the share
                // negative and any other Qty forces it positive.
                if (item.IsRefPOSBillItemIdNull() || item.RefPOSBillItemId == 0)
                    pbisrs = item.Qty < 0 ? ItemSaleReturnStates.ReturnAdhoc : ItemSaleReturnStates.Sale;
                else
                    pbisrs = ItemSaleReturnStates.ReturnAgainstBill;

                if (pbisrs == ItemSaleReturnStates.ReturnAdhoc)
                {
                    fixedDiscount = -1* System.Math.Abs(ToDecimal(fixedDiscount));
                }
                else if (pbisrs == ItemSaleReturnStates.Sale)
                {
                    fixedDiscount = 1 * System.Math.Abs(fixedDiscount);
                }
                else if (pbisrs == ItemSaleReturnStates.ReturnAgainstBill)
                {
                }
                #endregion

                //Only to ensure that discount should not exceed the item amount, otherwise the bill amount becomes negative and the discount gets applied twice on the same item
                if (System.Math.Abs(fixedDiscount) <= System.Math.Abs(item.BasicAmt))
                {
                    item.PromoAmt = fixedDiscount;
                }
                else
                {
                    item.PromoAmt = item.BasicAmt;
                }


                item.PromoGetSatisfied = 1;
                UpdatePromotionInformation(item, applicablePromotion, PromoInfoUpdateTarget.GetItems);
            }
        }
    }
}
