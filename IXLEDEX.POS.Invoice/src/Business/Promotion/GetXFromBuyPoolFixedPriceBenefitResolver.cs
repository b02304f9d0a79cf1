/*
 * Gives the cheapest buy-satisfied lines of an assorted buy pool a fixed price, either per line or
 * as one combined price split across them. Resolve gathers the buy-satisfied lines not yet
 * benefitted and orders them by ESP. Only when there are at least as many as the benefit quantity
 * does it apply the Each or Combined path and record buy-item information. The per-line path
 * honours a policy setting for lines that come from a POS order, while the combined path does not.
 * Apportioning, when the promotion asks for it, runs whether or not the price was applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXLEDEX.POS.Invoice.Business.Promotion
{
    public class GetXFromBuyPoolFixedPriceBenefitResolver : BenefitResolver
    {
        #region private 
        private FixedPrice _fixedPriceInfo;
        /// <summary>
        /// Number of lines to benefit; it is compared with line counts, not with summed quantities.
        /// </summary>
        private decimal _qtyToBeBenefitted;
        #endregion

        #region ctor

        public GetXFromBuyPoolFixedPriceBenefitResolver(decimal qtyToBeBenefitted, FixedPrice fixedPriceInfo)
        {
            _qtyToBeBenefitted = qtyToBeBenefitted;
            _fixedPriceInfo = fixedPriceInfo;
        }

        #endregion

        public override void Resolve(PromotionInfo applicablePromotion, POSBillItemCollection.POSBillItem[] buySatisfiedItems, POSBillItemCollection.POSBillItemDataTable allItems)
        {
            //we are using assorted pool - so ApplyFixedPriceEach should be applied to the buy items, we get another assorted pool of all the buyitems and invoke
            //apply fixed price on each item
            if (applicablePromotion.BuyPoolType == PoolTypes.Assorted)
            {
                List<POSBillItemCollection.POSBillItem> targetItemsToBeSortedbyPrice = new List<POSBillItemCollection.POSBillItem>();
                foreach (POSBillItemCollection.POSBillItem item in buySatisfiedItems)
                {
                    if (item.PromoBuySatisfied == 1 && item.PromoGetSatisfied == 0)
                        targetItemsToBeSortedbyPrice.Add(item);
                }

                //More number of item than the buy qty in the bill
                List<POSBillItemCollection.POSBillItem> targetItemArray = new List<POSBillItemCollection.POSBillItem>(targetItemsToBeSortedbyPrice.OrderBy(row => row.ESP));
              
                // Example: a benefit quantity of 2 with three eligible lines prices the two
                // cheapest, while a single eligible line gets nothing.
                if (targetItemsToBeSortedbyPrice.Count >= _qtyToBeBenefitted)
                {
                    if (_fixedPriceInfo.FixedPriceFor == ValueTargets.Each)
                        ApplyFixedPriceEach(targetItemArray, _fixedPriceInfo, applicablePromotion);

                    if (_fixedPriceInfo.FixedPriceFor == ValueTargets.Combined)
                        ApplyFixedPriceAll(targetItemArray, _fixedPriceInfo, applicablePromotion);

                    foreach (POSBillItemCollection.POSBillItem item in buySatisfiedItems)
                    {
                        if (item.PromoBuySatisfied == 1)
                            UpdatePromotionInformation(item, applicablePromotion, PromoInfoUpdateTarget.BuyItems);
                    }

                }

                if (applicablePromotion.ApportionDiscount)
                {
                    // Passes only the buy-satisfied lines, with null for the get lines.
                    ApportionDiscount(buySatisfiedItems.Where(f => f.PromoBuySatisfied == 1).ToArray(), null);
                }

            }
        }

        private void ApplyFixedPriceEach(List<POSBillItemCollection.POSBillItem> targetItems, FixedPrice fixedPriceInfo, PromotionInfo applicablePromotion)
        {
            int itemCount = 0;
            // The policy value is read once per call, and the comparisons below upper-case it, so
            // its case does not matter.
            string promoOnPosOrd = VeldeBex.Security.Business.PolicySettingReader.Read("ApplyPromoOnPOSOrderItems") as string;

            foreach (POSBillItemCollection.POSBillItem item in targetItems)
            {
                itemCount += 1;
                // The counter rises before the policy check, so POS order lines skipped by the
                // policy still use up the benefit quantity.
                if (itemCount > _qtyToBeBenefitted)
                {
                    break;
                }

                #region users policy to apply promo on POS order item
                // For lines with a POS order id, DO NOT APPLY skips them, and each ONLY setting
                // skips them when the promotion's display type is the other level.
                if (item.IsPOSOrderIdNull() == false)
                {
                    if (promoOnPosOrd.ToUpper() == "DO NOT APPLY")
                    {
                        continue;
                    }
                    if (promoOnPosOrd.ToUpper() == "ONLY ITEM LEVEL PROMOTION" && applicablePromotion.PromoTypeDisplay.ToUpper()=="MEMO LEVEL")
                    {
                        continue;
                    }
                    if (promoOnPosOrd.ToUpper() == "ONLY MEMO LEVEL PROMOTION" && applicablePromotion.PromoTypeDisplay.ToUpper() == "ITEM LEVEL")
                    {
                        continue;
                    }
                }
                #endregion

                ApplyFixedPrice(item, fixedPriceInfo.Value, true);
                item.PromoGetSatisfied = 1;
                UpdatePromotionInformation(item, applicablePromotion, PromoInfoUpdateTarget.GetItems);
            }

        }

        private void ApplyFixedPriceAll(List<POSBillItemCollection.POSBillItem> targetItems, FixedPrice fixedPriceInfo, PromotionInfo applicablePromotion)
        {
            // Takes the first benefit-quantity lines, which are the cheapest. A fractional
            // quantity is truncated by the cast; for example, 2.7 copies 2 lines.
            POSBillItemCollection.POSBillItem[] items = new POSBillItemCollection.POSBillItem[(int)_qtyToBeBenefitted];
            targetItems.CopyTo(0, items, 0, (int)_qtyToBeBenefitted);

            int itemCount = items.Length;
            int intCount = 0;

            decimal total = items.Sum(r => r.BasicAmt);
            decimal fixedDiscount = 0;
            decimal totalFixedDiscount = 0;
            decimal lastFixedDiscount = 0;
            foreach (POSBillItemCollection.POSBillItem item in items)
            {
                intCount += 1;
                // Lines before the last get Value times their share of total, unrounded. Example:
                // Value 99 over BasicAmt 20, 30 and 50 gives 19.8 and 29.7, and the last line gets
                // 99 - 49.5 = 49.5. A negative total flips the sign of each share.
                if (intCount < itemCount)
                {
                    if (total < 0)//if back dated bill then logic with negative string will work in this split condition.
                    {
                        fixedDiscount = (0 - ToDecimal(fixedPriceInfo.Value)) * (Convert.ToDecimal(item.BasicAmt / total));
                        ApplyFixedPrice(item, fixedDiscount, false);
                    }
                    else if(total>0)
                    {
                        fixedDiscount = ToDecimal(fixedPriceInfo.Value) * (item.BasicAmt / total);
                        ApplyFixedPrice(item, fixedDiscount, false);
                    }
                    else
                    {
                        
                    }
                    totalFixedDiscount += fixedDiscount;
                }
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
                item.PromoGetSatisfied = 1;
                UpdatePromotionInformation(item, applicablePromotion, PromoInfoUpdateTarget.GetItems);
            }
        }
    }
}
