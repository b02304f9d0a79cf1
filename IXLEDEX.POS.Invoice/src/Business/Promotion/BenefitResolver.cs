/*
 * Turns a matched promotion into per-line discounts on POS bill rows. Each subclass implements
 * Resolve. It uses the shared helpers to reprice a row from MRP or RSP, work out a signed PromoAmt
 * that never exceeds the line's BasicAmt in size, and stamp the promotion details onto the row.
 * ApportionDiscount can then spread the summed PromoAmt across all satisfied rows in proportion to
 * their BasicAmt. The GetXFromBuyPool discounting resolver picks rows from the buy pool itself.
 * For a percentage it discounts the cheapest rows first. For a flat amount it splits that amount
 * over the first qualifying rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlTypes;

using VeldeBex;
using System.Data;

namespace IXLEDEX.POS.Invoice.Business.Promotion
{
    /// <summary>
    /// Base for all benefit resolvers. BenefitResolverFactory sets the public properties right
    /// after construction, so they stay null or default until then, and UpdatePromotionInformation
    /// copies them onto each benefitted row.
    /// </summary>
    public abstract class BenefitResolver
    {
        #region properties

        public int BenefitCode { get; set; }
        public string BenefitName { get; set; }
        public BenefitTypes BenefitType { get; set; }

        /// <summary>
        /// Optional slab bounds from the promo slab row; UpdatePromotionInformation writes them to
        /// the item only when they have a value.
        /// </summary>
        public decimal? SlabRangeFrom { get; set; }
        public decimal? SlabRangeTo { get; set; }

        /// <summary>
        /// Raw slab codes kept as strings ("A", "P", "F" for the type), separate from the typed
        /// Discount or FixedPrice that subclasses act on.
        /// </summary>
        public string DiscountType { get; set; }
        public decimal? DiscountFactor { get; set; }
        public string DiscountPriceBasis { get; set; }

        #endregion

        #region Abstract function

        /// <summary>
        /// Applies this benefit to the rows that satisfied the buy condition; allItems is the whole
        /// bill table, available to subclasses that need rows beyond the buy set.
        /// </summary>
        public abstract void Resolve(PromotionInfo applicablePromotion, POSBillItemCollection.POSBillItem[] buySatisfiedItems,POSBillItemCollection.POSBillItemDataTable allItems);

        #endregion

        #region protected methods

        /// <summary>
        /// Writes the promotion identity, benefit name and slab/discount settings onto a row and
        /// marks it ItemPromoSatisfied = 1; updateTarget decides whether the promotion's extra tax
        /// charge is copied.
        /// </summary>
        protected void UpdatePromotionInformation(POSBillItemCollection.POSBillItem item, PromotionInfo applicablePromotion, PromoInfoUpdateTarget updateTarget)
        {
            item.PromoCode = applicablePromotion.PromoMasterId;
            item.PromoNo = applicablePromotion.PromoNo;
            item.PromoName = applicablePromotion.PromoName;
            item.PromoBenefit = BenefitName;
            item.ItemPromoSatisfied = 1;
            // Optional dates, times, slab and discount fields are written only when present, so a
            // row keeps its earlier values for any field the promotion leaves empty.
            if (applicablePromotion.StartDate.HasValue) item.PromoStartDate = applicablePromotion.StartDate.Value;
            if (applicablePromotion.EndDate.HasValue) item.PromoEndDate = applicablePromotion.EndDate.Value;
            if (applicablePromotion.StartTime.HasValue) item.PromoStartTime = applicablePromotion.StartTime.Value;
            if (applicablePromotion.EndTime.HasValue) item.PromoEndTime = applicablePromotion.EndTime.Value;

            if (SlabRangeFrom.HasValue) item.PromoSlabRangeFrom = SlabRangeFrom.Value;
            if (SlabRangeTo.HasValue) item.PromoSlabRangeTo = SlabRangeTo.Value;

            if (!string.IsNullOrEmpty(DiscountType)) item.PromoDiscountType = DiscountType;
            if (!string.IsNullOrEmpty(DiscountPriceBasis)) item.PromoDiscountPriceBasis = DiscountPriceBasis;
            if (DiscountFactor.HasValue) item.PromoDiscountFactor = DiscountFactor.Value;

            item.PromotionInfo = applicablePromotion;

            // Extra tax is copied only when the promotion has ChargeTaxExtra == 1 and either the
            // row is a get (benefitted) item or the promotion apportions its discount over all
            // rows; buy rows of a non-apportioning promotion are left as they are.
            bool charge = false;
            if (applicablePromotion.ChargeTaxExtra == 1)
            {
                if (updateTarget == PromoInfoUpdateTarget.GetItems) charge = true;
                else if (applicablePromotion.ApportionDiscount) charge = true;
                else charge = false;
            }

            if (charge)
            {
                item.ChargeTaxExtra = applicablePromotion.ChargeTaxExtra;
                item.ExtraChgBasis = applicablePromotion.ExtraChargeBasis;
                // The factor is taken only for basis "F", compared case-insensitively through
                // ToUpper; other bases copy the basis but not the factor.
                if (applicablePromotion.ExtraChargeBasis.ToUpper() == "F")
                {
                    item.ExtraChgFactor = applicablePromotion.ExtraChargeFactor;
                }
            }

        }

        /// <summary>
        /// Sets targetItem.PromoAmt for a percentage or flat amount discount after resetting ESP
        /// from the chosen price basis and recomputing BasicAmt.
        /// </summary>
        protected void ApplyDiscount(POSBillItemCollection.POSBillItem targetItem, Discount discountInfo)
        {
            #region Preconditions

            // Rows with a reference bill item id are left alone, as are zero-priced rows.
            if (!targetItem.IsRefPOSBillItemIdNull()) return;
            if (targetItem.BasicAmt == 0.00M) //price of the products is zero, so ignore the benefit
                return;

            //check for amount discount - amount should be less than basic
            if (discountInfo.DiscountType == ValueBasisTypes.Amount)
                if (discountInfo.Value > Math.Abs(targetItem.BasicAmt))
                {
                    // A flat amount larger than the line's current BasicAmt, judged before the
                    // repricing below, is not applied at all rather than capped.
                    return;
                }
            #endregion

            #region apply based on price basis type

            // MRP basis takes MRP; every other listed basis takes RSP; an unlisted basis leaves
            // ESP unchanged.
            if (discountInfo.DiscountOn == PriceBasisTypes.ItemMRP) targetItem.ESP = targetItem.MRP;
            else if (discountInfo.DiscountOn == PriceBasisTypes.ItemRSP)
            {
                targetItem.ESP = targetItem.RSP;
            }
            else if (discountInfo.DiscountOn == PriceBasisTypes.ItemBasic) targetItem.ESP = targetItem.RSP;
            else if (discountInfo.DiscountOn == PriceBasisTypes.BillIGrossSum) targetItem.ESP = targetItem.RSP;
            else if (discountInfo.DiscountOn == PriceBasisTypes.BillNet) targetItem.ESP = targetItem.RSP;

            // For example ESP 12.50 and Qty 3 give BasicAmt 37.50; a negative Qty gives a negative
            // BasicAmt.
            targetItem.BasicAmt = Math.Round((ToDecimal(targetItem.ESP) * ToDecimal(targetItem.Qty)), 2, MidpointRounding.AwayFromZero);

            #endregion

            #region apply discount as amount or as percentage

            decimal usableDiscountValue;
            ItemSaleReturnStates itemState;
            // Because rows with a reference id already returned above, only the sign of Qty
            // decides here: negative is ReturnAdhoc, otherwise Sale.
            if (targetItem.IsRefPOSBillItemIdNull() || targetItem.RefPOSBillItemId == 0)
                if (targetItem.Qty < 0.00M) itemState = ItemSaleReturnStates.ReturnAdhoc;
                else itemState = ItemSaleReturnStates.Sale;
            else
                itemState = ItemSaleReturnStates.ReturnAgainstBill;

            usableDiscountValue = 0.00M;

            // Example: BasicAmt 200 at 10% gives 20; an ad hoc return with BasicAmt -200 gives
            // -20, forced negative with Abs.
            if (discountInfo.DiscountType == ValueBasisTypes.Percentage)
            {
                if (itemState == ItemSaleReturnStates.ReturnAdhoc) usableDiscountValue = (-1.00M * Math.Abs(ToDecimal(targetItem.BasicAmt) * (ToDecimal(discountInfo.Value) / 100.00M)));
                else if (itemState == ItemSaleReturnStates.Sale) usableDiscountValue = (ToDecimal(targetItem.BasicAmt) * (ToDecimal(discountInfo.Value) / 100.00M));
                else if (itemState == ItemSaleReturnStates.ReturnAgainstBill) ;
            }
            if (discountInfo.DiscountType == ValueBasisTypes.Amount)
            {
                // Sales multiply the flat amount by quantity, and an ad hoc return does the same
                // with a negative sign. For example, 5 off with Qty 3 gives 15, while Qty -3 gives -15.
                if (itemState == ItemSaleReturnStates.ReturnAdhoc) usableDiscountValue = (-1.00M * Math.Abs(ToDecimal(discountInfo.Value) * ToDecimal(targetItem.Qty)));
                else if (itemState == ItemSaleReturnStates.Sale) usableDiscountValue = (ToDecimal(discountInfo.Value) * ToDecimal(targetItem.Qty));
                else if (itemState == ItemSaleReturnStates.ReturnAgainstBill) ;
            }
            // Caps the discount at the whole line: a 250 discount on BasicAmt 200 sets PromoAmt to
            // 200, zeroing the line.
            if (Math.Abs(usableDiscountValue) <= Math.Abs(targetItem.BasicAmt)) targetItem.PromoAmt = usableDiscountValue;
            else targetItem.PromoAmt = targetItem.BasicAmt;

            #endregion
        }

        /// <summary>
        /// Sets PromoAmt to the gap between the line's BasicAmt and a fixed price, either per unit
        /// (times Qty) or for the line as a whole.
        /// </summary>
        protected void ApplyFixedPrice(POSBillItemCollection.POSBillItem targetItem, decimal fixedPrice, bool apportionQtyWise)
        {
            decimal comparisonAmount;
            // Example: BasicAmt 300, Qty 3, fixed price 80 gives |300 - 240| = 60 when qty-wise,
            // or |300 - 80| = 220 otherwise.
            if (apportionQtyWise) comparisonAmount = Math.Abs(targetItem.BasicAmt - (fixedPrice * targetItem.Qty));
            else comparisonAmount = Math.Abs(targetItem.BasicAmt - (fixedPrice));

            if (fixedPrice > targetItem.ESP) // original price is already less than the new fixed price
            {
                return;
            }
            else
            {
                // As in ApplyDiscount, referenced rows and zero-ESP rows get nothing; unlike it,
                // ESP and BasicAmt are not recomputed here.
                if (!targetItem.IsRefPOSBillItemIdNull()) return;
                if (targetItem.ESP == 0.00M) //ESP is zero
                    return;

                ItemSaleReturnStates itemState;
                if (targetItem.IsRefPOSBillItemIdNull() || targetItem.RefPOSBillItemId == 0)
                    if (targetItem.Qty < 0.00M) itemState = ItemSaleReturnStates.ReturnAdhoc;
                    else itemState = ItemSaleReturnStates.Sale;
                else
                itemState = ItemSaleReturnStates.ReturnAgainstBill;

                // The difference is positive for a sale and negative for an ad hoc return
                // (negative Qty).
                decimal usableFixedPriceDiff = 0.00M;
                if (itemState == ItemSaleReturnStates.ReturnAdhoc)
                {
                    usableFixedPriceDiff = -1.00M * comparisonAmount;
                }
                else if (itemState == ItemSaleReturnStates.Sale)
                {
                    usableFixedPriceDiff = comparisonAmount;
                }
                else if (itemState == ItemSaleReturnStates.ReturnAgainstBill)
                {
                }
                
                // The cap here is the line's BasicAmt, so a line never goes below zero.
                if (Math.Abs(usableFixedPriceDiff) <= Math.Abs(targetItem.BasicAmt)) targetItem.PromoAmt = usableFixedPriceDiff;
                else targetItem.PromoAmt = targetItem.BasicAmt;
            }
        }

        /// <summary>
        /// Spreads the summed PromoAmt of the buy and get rows over all of them in proportion to
        /// each row's BasicAmt. The total is kept, but its split across rows changes.
        /// getSatisfiedItems may be null.
        /// </summary>
        protected void ApportionDiscount(POSBillItemCollection.POSBillItem[] buySatisfiedItems,
            POSBillItemCollection.POSBillItem[] getSatisfiedItems)
        {

            // Buy rows come first, then get rows, so the last get row (or last buy row if none)
            // absorbs the rounding remainder.
            POSBillItemCollection.POSBillItem[] allSatisfiedItems =
                new POSBillItemCollection.POSBillItem[buySatisfiedItems.Length +
                                                      (getSatisfiedItems == null
                                                           ? 0
                                                           : getSatisfiedItems.Length)];
            Array.Copy(buySatisfiedItems, allSatisfiedItems, buySatisfiedItems.Length);
            if (getSatisfiedItems != null)
                Array.Copy(getSatisfiedItems, 0, allSatisfiedItems, buySatisfiedItems.Length,
                           getSatisfiedItems.Length);

            int numberOfItems = allSatisfiedItems.Length;
            int currentItemIndex = 0;

            // Both totals are taken before any row is changed. The proportional step divides by
            // totalSum, so it needs a nonzero BasicAmt total whenever there is more than one row.
            decimal totalSum = allSatisfiedItems.Sum(r => r.BasicAmt);
            decimal totalDiscountValue = allSatisfiedItems.Sum(r => r.PromoAmt);
            decimal calculatedDiscount = 0.00M;
            decimal totalCalculatedDiscount = 0.00M;

            POSBillItemCollection.POSBillItemDataTable pb = new POSBillItemCollection.POSBillItemDataTable();
            allSatisfiedItems.CopyToDataTable(pb, LoadOption.OverwriteChanges);

            foreach (POSBillItemCollection.POSBillItem row in allSatisfiedItems)
            {
                currentItemIndex++;
                // Example: total discount 10 over three rows of BasicAmt 100 gives 3.33 and 3.33
                // to the first two rows.
                if (currentItemIndex < numberOfItems)
                {
                    row.PromoAmt = Math.Round((ToDecimal(totalDiscountValue) * (row.BasicAmt / totalSum)), 2, MidpointRounding.AwayFromZero);
                    totalCalculatedDiscount += row.PromoAmt;
                }

                // The last row gets what is left, 10 - 6.66 = 3.34 in that example, so the rows
                // add back to the original total exactly.
                if (currentItemIndex == numberOfItems)
                {
                    row.PromoAmt =
                        (Math.Round(ToDecimal(totalDiscountValue) - totalCalculatedDiscount, 2,
                                    MidpointRounding.AwayFromZero));
                }
            }
        }

        /// <summary>
        /// Converts a data field value through DBValueToCLRConverter, passing 0.00M as the
        /// fallback.
        /// </summary>
        protected decimal ToDecimal(object fieldValue)
        {
            return DBValueToCLRConverter.ToDecimal(fieldValue, 0.00M);
        }

        #endregion
    }

    #region Derived Classes

    #region GetXFromBuyPoolDiscounting

    /// <summary>
    /// "Get X from the buy pool" with a discount: up to qtyToBeBenefitted rows of the buy-satisfied
    /// set itself receive the discount.
    /// </summary>
    public class GetXFromBuyPoolDiscountingBenefitResolver : BenefitResolver
    {
        private Discount _discountInfo;
        private decimal _qtyToBeBenefitted;
        private PriceSortingInfo _priceSortingInfo;

        /// <summary>
        /// qtyToBeBenefitted is the slab's GetFactor. A percentage discount is applied row by row;
        /// an amount is split across rows in ApplyAmountDiscount.
        /// </summary>
        public GetXFromBuyPoolDiscountingBenefitResolver(decimal qtyToBeBenefitted, Discount discountInfo)
        {
            _qtyToBeBenefitted = qtyToBeBenefitted;
            _discountInfo = discountInfo;
            _priceSortingInfo = new PriceSortingInfo("RSP", SortOrders.Descending);
        }

        public override void Resolve(PromotionInfo applicablePromotion, POSBillItemCollection.POSBillItem[] buySatisfiedItems, POSBillItemCollection.POSBillItemDataTable allItems)
        {
            // Only assorted buy pools are handled; for any other pool type no row is changed.
            if (applicablePromotion.BuyPoolType == PoolTypes.Assorted)
            {
                List<POSBillItemCollection.POSBillItem> buySatisfiedItemList = new List<POSBillItemCollection.POSBillItem>();
                foreach (POSBillItemCollection.POSBillItem row in buySatisfiedItems)
                {
                    // Candidates are rows that met the buy condition and have not yet been
                    // benefitted by an earlier pass.
                    if (row.PromoBuySatisfied == 1 && row.PromoGetSatisfied == 0) buySatisfiedItemList.Add(row);
                }
                // Cheapest ESP first, so the percentage path discounts the lowest-priced rows.
                List<POSBillItemCollection.POSBillItem> sortedBuySatisfiedItems = new List<POSBillItemCollection.POSBillItem>(buySatisfiedItemList.OrderBy(row => row.ESP));


                //if valid for benefit
                if (buySatisfiedItemList.Count >= this._qtyToBeBenefitted)
                {
                    // The amount path works on the unsorted candidate list, in the bill's original
                    // row order.
                    if (_discountInfo.DiscountType == ValueBasisTypes.Amount) ApplyAmountDiscount(buySatisfiedItemList.ToArray(), _discountInfo, applicablePromotion);
                    else if (_discountInfo.DiscountType == ValueBasisTypes.Percentage)
                    {
                        // The counter rises before the POS order checks, so a skipped POS order
                        // row still uses up one benefit slot; with qty 2 and the cheapest row
                        // skipped, only the second row is discounted.
                        int qtiesBenefitted = 0;
                        // Policy text decides whether rows tied to a POS order may get this
                        // promotion: not at all, or only when the promotion's display type is item
                        // or memo level as named.
                        string posOrderPromoUsage = VeldeBex.Security.Business.PolicySettingReader.Read("ApplyPromoOnPOSOrderItems") as string;
                        foreach (POSBillItemCollection.POSBillItem row in sortedBuySatisfiedItems)
                        {
                            qtiesBenefitted++;
                            if (qtiesBenefitted > _qtyToBeBenefitted)
                            {
                                break;
                            }
                            if (!row.IsPOSOrderIdNull())
                            {
                                if (posOrderPromoUsage.ToUpper() == "DO NOT APPLY")
                                {
                                    continue;
                                }
                                if (posOrderPromoUsage.ToUpper() == "ONLY ITEM LEVEL PROMOTION" && applicablePromotion.PromoTypeDisplay.ToUpper() == "MEMO LEVEL")
                                {
                                    continue;
                                }
                                if (posOrderPromoUsage.ToUpper() == "ONLY MEMO LEVEL PROMOTION" && applicablePromotion.PromoTypeDisplay.ToUpper() == "ITEM LEVEL")
                                {
                                    continue;
                                }
                            }
                            ApplyDiscount(row, _discountInfo);
                            row.PromoGetSatisfied = 1;
                            UpdatePromotionInformation(row, applicablePromotion, PromoInfoUpdateTarget.GetItems);
                        }
                    }
                    //update the promotion information for all the buy items
                    foreach (POSBillItemCollection.POSBillItem rw in buySatisfiedItems)
                    {
                        // Every buy-satisfied row is stamped, including the benefitted rows just
                        // stamped as get items; rows already marked get-satisfied from earlier are
                        // stamped too.
                        if (rw.PromoBuySatisfied == 1) UpdatePromotionInformation(rw, applicablePromotion, PromoInfoUpdateTarget.BuyItems);
                    }
                    //if apportion required
                    if (applicablePromotion.ApportionDiscount)
                    {
                        // With apportioning, the discount just placed on a few rows is spread over
                        // every buy-satisfied row by BasicAmt.
                        ApportionDiscount(buySatisfiedItems.Where(f => f.PromoBuySatisfied == 1).ToArray(), null);
                    }
                }
            }
        }

        /// <summary>
        /// Splits the flat discount value across the first qtyToBeBenefitted eligible rows in
        /// proportion to their repriced BasicAmt, then sets sign, caps each share and marks the
        /// rows as benefitted.
        /// </summary>
        private void ApplyAmountDiscount(POSBillItemCollection.POSBillItem[] targetItems, Discount discountInfo,PromotionInfo applicablePromotion)
        {
            int itemsToBeBenefitted = DBValueToCLRConverter.ToInt(_qtyToBeBenefitted,0);
            POSBillItemCollection.POSBillItem[] rewardItems = new POSBillItemCollection.POSBillItem[itemsToBeBenefitted];
            /* choose exact no of items to be benefitted from the array of items selected for benefit */
            int currItemCount = 0;
            // Takes rows in input order until the quota is filled; the quota is the benefit
            // quantity converted to int through DBValueToCLRConverter with 0 as the fallback.
            foreach (POSBillItemCollection.POSBillItem row in targetItems)
            {
                if (row.PromoBuySatisfied == 1 && row.PromoGetSatisfied == 0)
                {
                    if (currItemCount >= itemsToBeBenefitted) break;
                    rewardItems[currItemCount] = row;
                    currItemCount++;
                }
            }

 
            // Each reward row is repriced from MRP or RSP as in ApplyDiscount, so the shares below
            // use the new BasicAmt.
            foreach (POSBillItemCollection.POSBillItem tItem in rewardItems)
            {
                if (!tItem.IsRefPOSBillItemIdNull()) continue;
                if (tItem.BasicAmt == 0.00M) //price of the products is zero, so ignore the benefit
                    return;

                #region apply based on price basis type

                if (discountInfo.DiscountOn == PriceBasisTypes.ItemMRP) tItem.ESP = tItem.MRP;
                else if (discountInfo.DiscountOn == PriceBasisTypes.ItemRSP)
                {
                    tItem.ESP = tItem.RSP;
                }
                else if (discountInfo.DiscountOn == PriceBasisTypes.ItemBasic) tItem.ESP = tItem.RSP;
                else if (discountInfo.DiscountOn == PriceBasisTypes.BillIGrossSum) tItem.ESP = tItem.RSP;
                else if (discountInfo.DiscountOn == PriceBasisTypes.BillNet) tItem.ESP = tItem.RSP;
                
                tItem.BasicAmt = Math.Round((ToDecimal(tItem.ESP) * ToDecimal(tItem.Qty)), 2, MidpointRounding.AwayFromZero);

                #endregion
            }

            #region apply discount as amount or as percentage

            // Example: value 30 over BasicAmt 100 and 200 gives round(30 × 100 / 300) = 10 to the
            // first row and 30 - 10 = 20 to the last.
            decimal totalSum = rewardItems.Sum(r => r.BasicAmt);
            decimal totalDiscountValue = discountInfo.Value;
            decimal calculatedDiscount = 0.00M;
            decimal totalCalcualtedDiscount = 0.00M;

            int numberOfItems = rewardItems.Length;
            int currentItemIndex = 0;
            foreach (POSBillItemCollection.POSBillItem row in rewardItems)
            {
                currentItemIndex++;
                if (!row.IsRefPOSBillItemIdNull()) continue;
                if (row.BasicAmt == 0.00M) //price of the products is zero, so ignore the benefit
                    return;

                if (currentItemIndex < numberOfItems)
                {
                    // For an all-return set, BasicAmt -100 and -200, the share is -30 × (-100 /
                    // -300) = -10 and the last row gets -30 - (-10) = -20.
                    if (totalSum < 0.00M) calculatedDiscount = Math.Round(((0.00M - ToDecimal(discountInfo.Value)) * (row.BasicAmt / totalSum)), 2, MidpointRounding.AwayFromZero);
                    else if (totalSum > 0.00M) calculatedDiscount = Math.Round((ToDecimal(discountInfo.Value) * (row.BasicAmt / totalSum)), 2, MidpointRounding.AwayFromZero);
                    else ;
                    totalCalcualtedDiscount += calculatedDiscount;
                }

                // The last row takes the remainder so the shares add up to exactly the discount
                // value.
                if (currentItemIndex == numberOfItems)
                {
                    if (totalSum < 0.00M)
                    {
                        calculatedDiscount = (-1.00M * ToDecimal(discountInfo.Value)) -
                                             totalCalcualtedDiscount;
                    }
                    else
                    {
                        calculatedDiscount = ToDecimal(discountInfo.Value) - totalCalcualtedDiscount;
                    }
                }

                ItemSaleReturnStates itemState;
                if (row.IsRefPOSBillItemIdNull() || row.RefPOSBillItemId == 0)
                    if (row.Qty < 0.00M) itemState = ItemSaleReturnStates.ReturnAdhoc;
                    else itemState = ItemSaleReturnStates.Sale;
                else
                    itemState = ItemSaleReturnStates.ReturnAgainstBill;

                // The final sign follows the row, not the split: negative for an ad hoc return,
                // positive for a sale.
                if (itemState == ItemSaleReturnStates.ReturnAdhoc)
                {
                    calculatedDiscount = -1.00M * Math.Abs(ToDecimal(calculatedDiscount));
                }
                else if (itemState == ItemSaleReturnStates.Sale)
                {
                    calculatedDiscount = 1.00M * Math.Abs(calculatedDiscount);
                }
                else if (itemState == ItemSaleReturnStates.ReturnAgainstBill)
                {
                }

                if (Math.Abs(calculatedDiscount) <= Math.Abs(row.BasicAmt)) row.PromoAmt = calculatedDiscount;
                else row.PromoAmt = row.BasicAmt;
                // Marking the row get-satisfied keeps it out of the candidate filter on any later
                // pass.
                row.PromoGetSatisfied = 1;
                UpdatePromotionInformation(row, applicablePromotion, PromoInfoUpdateTarget.GetItems);
            }

            #endregion
        }
    }

    #endregion
    #endregion

}
