/*
 * Applies a memo-level discount to the bill lines that met the buy condition. The discount is
 * either a percentage of each line's gross amount or a fixed amount split across the lines in
 * proportion to their gross. Negative-quantity lines are skipped throughout.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Windows.Forms;
using POSBillItemCollection = IXLEDEX.POS.Invoice.Business.POSBillItemCollection;

namespace IXLEDEX.POS.Invoice.Business.Promotion
{
    /// <summary>
    /// Keeps only the discount it was built with; Resolve writes its results straight into the rows
    /// it is handed.
    /// </summary>
    public class MemoLevelDiscountingBenefitResolver : BenefitResolver
    {
        #region  Fields

        private Discount _discountInfo;
        #endregion

        #region  Constructors

        public MemoLevelDiscountingBenefitResolver(Discount discountInfo)
        {

            _discountInfo = discountInfo;

        }
        #endregion
        #region  Methods

        #region  Public Methods

        public override void Resolve(PromotionInfo applicablePromotion, IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillItem[] buySatisfiedItems, IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillItemDataTable allItems)
        {
            // A zero-quantity line still counts here, so it can be the one that receives the
            // remainder.
            int noOfItems = buySatisfiedItems.Count(r => r.Qty >= 0);
            int itemNo = 0;

            // Gross total of the same lines; each line's proportional share divides by it.
            decimal sumOfBillAmount = buySatisfiedItems.Where(r => r.Qty >= 0).Sum(r => r.IGrossAmt);
            decimal partAmount = 0;
            decimal runningTotalIfAny = 0;
            decimal billBalance = 0;

            foreach (POSBillItemCollection.POSBillItem row in buySatisfiedItems) {
                // Return lines (negative qty) take no share of the discount and are not marked as
                // satisfying the promotion. They are left out of noOfItems and of the gross sum.
                if (row.Qty < 0)
                {
                    continue;
                }
                if (_discountInfo.DiscountType == ValueBasisTypes.Percentage) {
                    row.MDiscountAmt = ToDecimal(row.IGrossAmt) * (ToDecimal(_discountInfo.Value) / 100);
                }

                if (_discountInfo.DiscountType == ValueBasisTypes.Amount) {

                    itemNo++;
                    // Every line but the last gets its share here; for example, a value of 10
                    // spread over gross amounts of 1, 1 and 1 gives 3.33 and 3.33.
                    if (itemNo < noOfItems) {
                        if (sumOfBillAmount < 0) {
                            // With a negative gross total the discount value is negated before
                            // splitting, and the share is left unrounded.
                            partAmount = (0 - ToDecimal(_discountInfo.Value)) * (row.IGrossAmt / sumOfBillAmount);
                            row.MDiscountAmt = partAmount;
                        } else if (sumOfBillAmount > 0) {
                            partAmount = Math.Round(ToDecimal(_discountInfo.Value) * (row.IGrossAmt / sumOfBillAmount), 2, MidpointRounding.AwayFromZero);
                            row.MDiscountAmt = partAmount;
                        }
                        // Running total of the shares given so far, so the last line can take
                        // exactly what is left.
                        runningTotalIfAny += partAmount;
                    }

                    // The last line takes the value minus the running total, so the shares add up
                    // to the discount despite rounding: 10 - 6.66 = 3.34.
                    if (itemNo == noOfItems) {
                        if (sumOfBillAmount < 0) {
                            billBalance = (-1 * ToDecimal(_discountInfo.Value)) - runningTotalIfAny;
                            row.MDiscountAmt = billBalance;
                        } else {
                            // If the earlier rounded shares already exceed the value, the last
                            // line keeps its MDiscountAmt unchanged.
                            if (Math.Round(ToDecimal(_discountInfo.Value) - runningTotalIfAny, 2, MidpointRounding.AwayFromZero) >= 0) {
                                billBalance = Math.Round(ToDecimal(_discountInfo.Value) - runningTotalIfAny, 2, MidpointRounding.AwayFromZero);
                                row.MDiscountAmt = billBalance;
                            }
                        }
                    }
                }

                // Every line with a quantity of zero or more is flagged as satisfying the bill
                // promotion, whatever the discount type.
                row.BillPromoSatisfied = 1;
            }
        }
        #endregion
        #endregion
    }
}
