/*
 * Sets a fixed price on lines drawn from a promotion's get assortment after the buy condition is
 * met. Resolve fetches matching lines up to the benefit quantity; if none match, it colours the
 * buy lines and stops. Otherwise it runs the Each path, the Combined path, or neither, according
 * to the FixedPriceFor target. Buy lines are then recorded only when they are not flagged
 * get-satisfied, and apportioning receives the buy lines and the get-satisfied fetched lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace IXLEDEX.POS.Invoice.Business.Promotion
{
    public class GetXFromGetPoolFixedPriceBenefitResolver : BenefitResolver
    {
        #region private 
        private Assortment _getAssortment;
        private PriceSortingInfo _priceSortingInfo;
        private FixedPrice _fixedPriceInfo;
        private decimal? _qtyToBeBenefitted;
        #endregion

        #region ctor

        public GetXFromGetPoolFixedPriceBenefitResolver(decimal? qtyToBeBenefitted, FixedPrice fixedPriceInfo, Assortment getAssortment, PriceSortingInfo priceSortingInfo)
        {
            _qtyToBeBenefitted = qtyToBeBenefitted;
            _getAssortment = getAssortment;
            _priceSortingInfo = priceSortingInfo;
            _fixedPriceInfo = fixedPriceInfo;
        }

        #endregion

        public override void Resolve(PromotionInfo applicablePromotion, POSBillItemCollection.POSBillItem[] buySatisfiedItems, POSBillItemCollection.POSBillItemDataTable allItems)
        {
            if (_getAssortment.IsCombo == false)
            {
                bool quantityForComboPack = (from row in buySatisfiedItems
                                             where row.Qty > 0
                                             select row).ToArray().Length > 0 ? false : true;

                // No limit is passed as null, and a limit is truncated to int. The combined path
                // relies on this, since it splits the price over every fetched line.
                POSBillItemCollection.POSBillItem[] targetItems = AssortmentFetcher.GetMatchingItems(_getAssortment, allItems, true, true, true, _priceSortingInfo, _qtyToBeBenefitted.HasValue == false ? (int?)null : (int)_qtyToBeBenefitted.GetValueOrDefault(), quantityForComboPack);

                #region if the items doesn't exists then marked buy items with color
                if (targetItems.Length == 0)
                {
                    foreach (POSBillItemCollection.POSBillItem item in buySatisfiedItems)
                        item.PromoColoringMode = "M";
                    return;
                }
                #endregion
                if (_fixedPriceInfo.FixedPriceFor == ValueTargets.Each)
                    ApplyFixedPriceEach(targetItems, _fixedPriceInfo, applicablePromotion);

                if (_fixedPriceInfo.FixedPriceFor == ValueTargets.Combined)
                    ApplyFixedPriceAll(targetItems, _fixedPriceInfo, applicablePromotion);

                foreach (POSBillItemCollection.POSBillItem item in buySatisfiedItems)
                {
                    // Unlike the get-pool discount resolver, a buy line that also received the
                    // fixed price is not recorded as a buy item here.
                    if (item.PromoBuySatisfied == 1 && item.PromoGetSatisfied == 0)
                        UpdatePromotionInformation(item, applicablePromotion, PromoInfoUpdateTarget.BuyItems);
                }

                if (applicablePromotion.ApportionDiscount)
                {
                    ApportionDiscount(buySatisfiedItems.Where(f => f.PromoBuySatisfied == 1).ToArray(), targetItems.Where(f => f.PromoGetSatisfied == 1).ToArray());
                }
            }
        }

        private void ApplyFixedPriceEach(POSBillItemCollection.POSBillItem[] targetItems, FixedPrice fixedPriceInfo, PromotionInfo applicablePromotion)
        {
            int itemCount = 0;

            string promoOnPosOrd = VeldeBex.Security.Business.PolicySettingReader.Read("ApplyPromoOnPOSOrderItems") as string;

            foreach (POSBillItemCollection.POSBillItem item in targetItems)
            {

                // Without a limit every fetched line is priced. With a limit, the method returns
                // once the count passes it, and lines skipped by the POS order policy still count.
                if (_qtyToBeBenefitted.HasValue)
                {
                    itemCount += 1;
                    if (itemCount > _qtyToBeBenefitted)
                        return;
                }

                #region users policy to apply promo on POS order item
                // POS order lines are skipped for DO NOT APPLY, and for either ONLY setting when
                // the promotion's display type is the other level. The setting's case is ignored.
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

                // The per-line path passes true as the third argument, while the combined path
                // passes false.
                ApplyFixedPrice(item, fixedPriceInfo.Value, true);
                item.PromoGetSatisfied = 1;
                UpdatePromotionInformation(item, applicablePromotion, PromoInfoUpdateTarget.GetItems);
            }
        }

        private void ApplyFixedPriceAll(POSBillItemCollection.POSBillItem[] targetItems, FixedPrice fixedPriceInfo, PromotionInfo applicablePromotion)
        {
            // No POS order policy is checked on this path; every fetched line gets a share and the
            // get-item flag.
            decimal itemCount = targetItems.Length;
            decimal intCount = 0;

            decimal total = targetItems.Sum(r => r.BasicAmt);
            decimal fixedDiscount = 0;
            decimal totalFixedDiscount = 0;
            decimal lastFixedDiscount = 0;
            foreach (POSBillItemCollection.POSBillItem item in targetItems)
            {
                intCount += 1;
                if (intCount < itemCount)
                {
                    if (total < 0)
                    {
                        fixedDiscount = (0 - ToDecimal(fixedPriceInfo.Value)) * (item.BasicAmt / total);
                        ApplyFixedPrice(item, fixedDiscount, false);
                    }
                    else if (total > 0)
                    {
                        fixedDiscount = ToDecimal(fixedPriceInfo.Value) * (item.BasicAmt / total);
                        ApplyFixedPrice(item, fixedDiscount, false);
                    }
                    else
                    { 
                    
                    }
                    totalFixedDiscount += fixedDiscount;
                }
                // With a total of zero, earlier lines get no ApplyFixedPrice call and add 0, so
                // the last line receives the whole Value.
                if (intCount == itemCount)
                {
                    if (total < 0)
                    {
                       lastFixedDiscount = (-1 * ToDecimal(fixedPriceInfo.Value)) - totalFixedDiscount;
                       ApplyFixedPrice(item, lastFixedDiscount, false);
                    }
                    else
                    {
                        lastFixedDiscount = ToDecimal(fixedPriceInfo.Value) - totalFixedDiscount;
                        ApplyFixedPrice(item, lastFixedDiscount, false);
                    }
                }
                
                // Set for every line, including lines that got no price when total is zero.
                item.PromoGetSatisfied = 1;
                UpdatePromotionInformation(item, applicablePromotion, PromoInfoUpdateTarget.GetItems);
            }
        }
    }
}
