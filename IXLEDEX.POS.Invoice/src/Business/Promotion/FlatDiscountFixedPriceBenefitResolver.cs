/*
 * Applies a fixed-price benefit to the items that met a promotion's buy condition. Resolve chooses
 * the per-item or combined path from the FixedPrice setting. The combined path drops POS-order
 * items according to the ApplyPromoOnPOSOrderItems policy and splits the fixed value over the rest
 * in proportion to their basic amounts. Priced items are marked get-satisfied and get get-side
 * details. Resolve then records buy-side details on the buy-satisfied items.
 */
using System;
using System.Linq;

using VeldeBex;
using VeldeBex.Security.Business;
using IXLEDEX.SharedUI;

namespace IXLEDEX.POS.Invoice.Business.Promotion
{
    public class FlatDiscountFixedPriceBenefitResolver : BenefitResolver
    {
        FixedPrice _fixedPriceInfo;

        public FlatDiscountFixedPriceBenefitResolver(FixedPrice fixedPriceInfo)
        {
            _fixedPriceInfo = fixedPriceInfo;
        }

        public override void Resolve(PromotionInfo applicablePromotion, POSBillItemCollection.POSBillItem[] buySatisfiedItems, POSBillItemCollection.POSBillItemDataTable allItems)
        {
            // These are two separate checks, not an if-else. A FixedPriceFor that is neither Each
            // nor Combined prices nothing, and only the buy-side update below runs.
            if (_fixedPriceInfo.FixedPriceFor == ValueTargets.Each)
                ApplyFixedPriceEach(buySatisfiedItems, _fixedPriceInfo, applicablePromotion);

            if (_fixedPriceInfo.FixedPriceFor == ValueTargets.Combined)
                ApplyFixedPriceAll(buySatisfiedItems, _fixedPriceInfo, applicablePromotion);


            // Runs after pricing and covers every buy-satisfied item, including items that the
            // combined path skipped because of the POS order policy.
            foreach (POSBillItemCollection.POSBillItem item in buySatisfiedItems)
            {
                if (item.PromoBuySatisfied == 1)
                    UpdatePromotionInformation(item, applicablePromotion, PromoInfoUpdateTarget.BuyItems);
            }
        }

        /// <summary>
        /// Prices each buy-satisfied item on its own with the full fixed value and does no policy
        /// check.
        /// </summary>
        private void ApplyFixedPriceEach(POSBillItemCollection.POSBillItem[] targetItems, FixedPrice fixedPriceInfo, PromotionInfo applicablePromotion)
        {
            foreach (POSBillItemCollection.POSBillItem item in targetItems)
            {
                if (item.PromoBuySatisfied == 0)
                    continue;

                ApplyFixedPrice(item, fixedPriceInfo.Value, true);
                item.PromoGetSatisfied = 1;
                UpdatePromotionInformation(item, applicablePromotion, PromoInfoUpdateTarget.GetItems);
            }
        }

        private void ApplyFixedPriceAll(POSBillItemCollection.POSBillItem[] targetItems, FixedPrice fixedPriceInfo, PromotionInfo applicablePromotion)
        {
            int filtredMatchingItemCount = targetItems.Count(row => row.PromoBuySatisfied == 1);

            // Sized from the buy-satisfied count and filled in the original item order; slots left
            // empty by items the policy skips are trimmed after the loop.
            POSBillItemCollection.POSBillItem[] filteredMatchingItems = new POSBillItemCollection.POSBillItem[filtredMatchingItemCount];
            int i = 0;
            // Read once before the loop. It is compared in upper case, so the policy text matches
            // in any letter case.
            String applyRulePolicyValue = (PolicySettingReader.Read("ApplyPromoOnPOSOrderItems") as String);
            foreach (POSBillItemCollection.POSBillItem item in targetItems)
            {
                //This block checks the policy, based on the policy the should disable the applicability of the particular promotion.
                if (!item.IsPOSOrderIdNull() )
                {
                    // The policy only matters for items linked to a POS order. "DO NOT APPLY"
                    // drops all of them, while the two "ONLY ..." values drop them only when the
                    // promotion's display type is the other level.
                    if (applyRulePolicyValue.ToUpper() == "DO NOT APPLY")
                        continue;
                    if (applyRulePolicyValue.ToUpper() == "ONLY ITEM LEVEL PROMOTION" && applicablePromotion.PromoTypeDisplay.ToUpper() == "MEMO LEVEL")
                        continue;
                    if (applyRulePolicyValue.ToUpper() == "ONLY MEMO LEVEL PROMOTION" && applicablePromotion.PromoTypeDisplay.ToUpper() == "ITEM LEVEL")
                        continue;
                }

                if (item.PromoBuySatisfied == 1)
                {
                    filteredMatchingItems[i] = item;
                    i++;
                }
            }
            Array.Resize(ref filteredMatchingItems, i);

            // For a fixed value of 100 over basic amounts 30 and 70 (total 100), the first item
            // gets 100 × 30/100 = 30 and the last gets the remainder 100 − 30 = 70. Any division
            // rounding therefore lands on the last item, and the parts sum exactly to the fixed
            // value.
            int totalCount = filteredMatchingItems.Length;
            int totalIndex = 0;
            decimal totalBasicAmt = filteredMatchingItems.Sum(r => r.BasicAmt);
            decimal fixedPriceApplied = 0;
            decimal totalFixedPriceApplied = 0;
            decimal newRemainingFixedValue;

			foreach (POSBillItemCollection.POSBillItem matchingItem in filteredMatchingItems)
			{
				++totalIndex;
				if (totalIndex < totalCount)
				{
					//Note: we can't cache the  result for using i.e. item.BasicAmt, ToDecimal(fixedPriceInfo.Value)
					//      since we are changing them inside this function, in the ApplyFixedPrice function.
					if (totalBasicAmt < 0)
					{
						// With a negative total the value is negated. Amounts −30 and −70 (total
						// −100) give −100 × (−30/−100) = −30 here, and −100 − (−30) = −70 for the
						// last item, so each share keeps its item's sign.
						fixedPriceApplied = ((0 - ToDecimal(fixedPriceInfo.Value)) * (matchingItem.BasicAmt / totalBasicAmt));
						ApplyFixedPrice(matchingItem, fixedPriceApplied, false);
					}
					else if (totalBasicAmt > 0)
					{
						fixedPriceApplied = ToDecimal(fixedPriceInfo.Value) * (matchingItem.BasicAmt / totalBasicAmt);
						ApplyFixedPrice(matchingItem, fixedPriceApplied, false);
					}
					else
					{
						/* skip this item because the totalBasicAmt is zero */
					}

					// When the total is zero, no branch sets fixedPriceApplied. It stays 0 for
					// every earlier item, so the last item receives the whole fixed value.
					totalFixedPriceApplied = totalFixedPriceApplied + fixedPriceApplied;
				} /* finalIndex < totalCount */

				else if (totalIndex == totalCount)
				{
					if (totalBasicAmt < 0)
					{
						newRemainingFixedValue = (-1) * ToDecimal(fixedPriceInfo.Value) - totalFixedPriceApplied;
						ApplyFixedPrice(matchingItem, newRemainingFixedValue, false);
					}
					else
					{
						newRemainingFixedValue = ToDecimal(fixedPriceInfo.Value) - totalFixedPriceApplied;
						ApplyFixedPrice(matchingItem, newRemainingFixedValue, false);
					}
				}

				// Every item left after the policy filter is marked, including earlier items
				// skipped for a zero total.
				matchingItem.PromoGetSatisfied = 1;
				UpdatePromotionInformation(matchingItem, applicablePromotion, PromoInfoUpdateTarget.GetItems);
			}
		}
    }
}
