/*
 * Applies a flat discount to the bill lines that satisfied a promotion's buy condition, then
 * records the promotion on those lines. Resolve picks the percentage or amount path from the
 * discount type, and afterwards marks every buy-satisfied line as a buy item. The amount path
 * resets each unreferenced line's selling price and amount, then splits the discount value across
 * the lines in proportion to their amounts, with the last line taking the rounding remainder. It
 * then sets each share's sign from the line's sale or return state and caps it at the line amount.
 */
using System;
using System.Linq;

namespace IXLEDEX.POS.Invoice.Business.Promotion
{
    public class FlatDiscountDiscountingBenefitResolver : BenefitResolver
    {
        #region private 
        private Discount _discountInfo;
        #endregion

        #region ctor

        public FlatDiscountDiscountingBenefitResolver(Discount discountInfo)
        {
            _discountInfo = discountInfo;
        }

        #endregion

        public override void Resolve(PromotionInfo applicablePromotion, POSBillItemCollection.POSBillItem[] buySatisfiedItems, POSBillItemCollection.POSBillItemDataTable allItems)
        {
            // The two type checks are independent. A type that is neither Percentage nor Amount
            // applies no discount, but the loop below still records buy-item information.
            if (_discountInfo.DiscountType == ValueBasisTypes.Percentage)
                ApplyPercentageDiscount(buySatisfiedItems, _discountInfo, applicablePromotion);

            if (_discountInfo.DiscountType == ValueBasisTypes.Amount)
                ApplyAmountDiscount(buySatisfiedItems, _discountInfo, applicablePromotion);

            foreach (POSBillItemCollection.POSBillItem item in buySatisfiedItems)
            {
                if (item.PromoBuySatisfied == 1)
                    UpdatePromotionInformation(item, applicablePromotion, PromoInfoUpdateTarget.BuyItems);
            }
        }

        private void ApplyPercentageDiscount(POSBillItemCollection.POSBillItem[] targetItems, Discount discountInfo, PromotionInfo applicablePromotion)
        {
            foreach (POSBillItemCollection.POSBillItem item in targetItems)
            {
                // Only lines flagged as buy-satisfied are discounted, and each discounted line is
                // then flagged get-satisfied.
                if (item.PromoBuySatisfied == 0)
                {
                    continue;
                }
     

                ApplyDiscount(item, _discountInfo);
                item.PromoGetSatisfied = 1;
                UpdatePromotionInformation(item, applicablePromotion, PromoInfoUpdateTarget.GetItems);
            }
        }

        private void ApplyAmountDiscount(POSBillItemCollection.POSBillItem[] targetItems, Discount discountInfo, PromotionInfo applicablePromotion)
        {
            // Copies the buy-satisfied lines, in their original order, into an array sized by
            // their count, so the split below works only on them.
            int promoBuySat = targetItems.Count(row => row.PromoBuySatisfied == 1);
            POSBillItemCollection.POSBillItem[] toBenefitItems = new POSBillItemCollection.POSBillItem[promoBuySat];
            int counter = 0;

            foreach (POSBillItemCollection.POSBillItem item in targetItems)
            {
                if (item.PromoBuySatisfied == 1)
                {
                    toBenefitItems[counter] = item;
                    counter += 1;
                }
            }

            foreach (POSBillItemCollection.POSBillItem lItem in toBenefitItems)
            {
                // Lines that reference an earlier bill line keep their ESP and BasicAmt, but they
                // still count in the total computed below.
                if (lItem.IsRefPOSBillItemIdNull() == false)
                {
                    continue;
                }

                #region -temp- RESOLVE ISSUE when multiple time get applied
                // A zero BasicAmt ends the whole method, so lines after it get no share and no
                // get-item flag. Earlier lines keep the prices already reset in this loop.
                if (lItem.BasicAmt == decimal.Zero)
                {
                    return;
                }
                #endregion

                // ItemMRP takes MRP, the other listed bases all take RSP, and any other base
                // leaves ESP as it is.
                if (discountInfo.DiscountOn == PriceBasisTypes.ItemMRP)
                    lItem.ESP = lItem.MRP;
                else if (discountInfo.DiscountOn == PriceBasisTypes.ItemRSP)
                    lItem.ESP = lItem.RSP;
                else if (discountInfo.DiscountOn == PriceBasisTypes.ItemBasic)
                    lItem.ESP = lItem.RSP;
                else if (discountInfo.DiscountOn == PriceBasisTypes.BillIGrossSum)
                    lItem.ESP = lItem.RSP;
                else if (discountInfo.DiscountOn == PriceBasisTypes.BillNet)
                    lItem.ESP = lItem.RSP;
                // Example: ESP 9.995 and Qty 3 give 29.985, which rounds away from zero to 29.99.
                lItem.BasicAmt = Math.Round(ToDecimal(lItem.ESP) * ToDecimal(lItem.Qty), 2, MidpointRounding.AwayFromZero);
            }

            // itemCount counts only unreferenced lines, so it matches the positions intCount
            // reaches below.
            int itemCount = toBenefitItems.Count(r => r.IsRefPOSBillItemIdNull());
            int intCount = 0;
            decimal total = toBenefitItems.Sum(r => r.BasicAmt);

            decimal fixedDiscount = new decimal(0, 0, 0, false, 2);
            decimal totalFixedDiscount = new decimal(0, 0, 0, false, 2);

            foreach (POSBillItemCollection.POSBillItem item in toBenefitItems)
            {
                // Referenced returns are skipped before intCount is raised, so the last line that
                // takes a share receives the remainder.
                if (item.IsRefPOSBillItemIdNull() == false)
                {
                    continue;
                }
                intCount += 1;

                #region -temp- RESOLVE ISSUE when multiple time get applied
                if (item.BasicAmt == decimal.Zero)
                {
                    return;
                }
                #endregion

                // Every line but the last gets Value times its share of total, rounded to 2
                // places. Example: Value 100 over three lines of 10 each gives 33.33 and 33.33,
                // and the last line gets 100 - 66.66 = 33.34, so the shares sum exactly to Value.
                // A negative total flips the sign of each share.
                if (intCount < itemCount)
                {
                    if (total < 0)//when back dated bill 
                        fixedDiscount = System.Math.Round((0 - ToDecimal(discountInfo.Value)) * (Convert.ToDecimal(item.BasicAmt / total)), 2, MidpointRounding.AwayFromZero);
                    else if (total > 0)
                        fixedDiscount = System.Math.Round(ToDecimal(discountInfo.Value) * (Convert.ToDecimal(item.BasicAmt / total)), 2, MidpointRounding.AwayFromZero);
                    else
                    { 
                    
                    }
                    totalFixedDiscount += fixedDiscount;
                }
                // The last line's share is the remainder. With a negative total, the remainder is
                // taken from -Value.
                if (intCount == itemCount)
                {
                    if (total < 0)
                    {
                        fixedDiscount = (-1 * ToDecimal(discountInfo.Value)) - totalFixedDiscount;
                    }
                    else
                    {
                        fixedDiscount = ToDecimal(discountInfo.Value) - totalFixedDiscount;
                    }
                }

                #region apply pos bill item sales return status tracking
                ItemSaleReturnStates pbisrs;
                // Lines reaching here always have a null reference, so the state is Sale, or
                // ReturnAdhoc when Qty is negative. That state forces the share positive for a
                // sale and negative for a return.
                if (item.IsRefPOSBillItemIdNull() || item.RefPOSBillItemId == 0)
                    pbisrs = item.Qty < 0 ? ItemSaleReturnStates.ReturnAdhoc : ItemSaleReturnStates.Sale;
                else
                    pbisrs = ItemSaleReturnStates.ReturnAgainstBill;

                if (pbisrs == ItemSaleReturnStates.ReturnAdhoc)
                {
                    fixedDiscount = -1 * System.Math.Abs(ToDecimal(fixedDiscount));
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
