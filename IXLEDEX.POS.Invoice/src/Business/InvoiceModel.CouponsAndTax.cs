/*
 * Works out bill-level coupon discounts and per-item tax for the invoice's bill rows. Both coupon
 * methods follow the same path: they check the coupon, total the gross of the eligible rows, and
 * fix the amount to apply. They then spread that amount over the eligible rows in serial order and
 * write every result both to the assorted row and to its matching row in _posBillItems, and
 * ComputeItemRow is called for each row after that. ComputeTax chooses VAT or GST for a row, and
 * both tax paths work backwards from a tax-inclusive NetAmt.
 */
using System;
using System.Linq;
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.EventBroker;
using System.Transactions;
using Microsoft.Practices.Unity;
using System.Windows.Forms;
using System.Data.SqlClient;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using VeldeBex.Types;
using NPOS.Types.LocalVAT;
using NPOS.Types.Promotion;
using IXLEDEX.Inventory.Business;
using IXLEDEX.SharedUI;
using IXLEDEX.Wallet;
using NPOS.Types.GST;
using NPOS.Types.GoodReturn;
using VeldeBex.Security;
using IXLEDEX.SharedBusiness;
using NPOS.Types.MyStore;
using IXLEDEX.Common;
using IXLEDEX.POS.Invoice.Business.Validators;

namespace IXLEDEX.POS.Invoice.Business
{
    /// <summary>
    /// Root business object for the CommonInvoice concept
    /// </summary>
    public partial class InvoiceModel : RootBusinessObjectBase, IInvoice
    {
        /// <summary>
        /// Applies an EasyRewardzCoupon as a bill discount over the rows in assortedItems. The
        /// outcome goes back through the coupon: IsDiscountApplied becomes false with a
        /// DiscountNotAppliedReason on each rejection, and true only after every eligible row has
        /// its share.
        /// </summary>
        private void ComputeBillLevelCouponDiscount(EasyRewardzCoupon erCoupon, POSBillItemCollection.POSBillItemDataTable assortedItems)
        {
            
            // A zero coupon value or an empty row set returns before anything is cleared, and the
            // coupon's applied flag is not changed.
            if (erCoupon.CouponDiscountValue == 0) return;
            if (assortedItems.Rows.Count == 0) return;
            // The existing bill-level discount is cleared before the checks below, so it is gone
            // even when the coupon is then rejected.
            ClearBillLevelDiscount();

            // This check sums the whole bill, not only the eligible rows. For example, a sale of
            // 500 and a return of -600 give -100, so the coupon is refused.
            decimal BillIGross = ToDecimal(_posBillItems.Compute("Sum(IGrossAmt)", ""));
            if (BillIGross <= 0)
            {
                erCoupon.IsDiscountApplied = false;
                erCoupon.DiscountNotAppliedReason = string.Format("The total value of this bill (without Loyalty and Bill Discounts) is {0}. Coupon cannot be applied.", BillIGross);
                return;
            }

            ItemSaleReturnStates itemSaleReturnState;


            // Eligible rows have no return reference, are flagged as bill-discount applicable and
            // have a non-zero gross. The same filter drives the maximum serial number and the
            // loop, so the total, the last row and the distribution all cover the same rows.
            decimal MatchingItemsIgrossValue = ToDecimal(assortedItems.Compute("Sum(IGrossAmt)", "RefPOSBillItemId is null and IsBillDiscountApplicable = 1 and GrossAmt <> 0"));
            erCoupon.MatchingItemIGrossValue = MatchingItemsIgrossValue;

            // An amount coupon is capped at the eligible gross: a 300 coupon on 250 of eligible
            // items applies 250. For a percent coupon this first holds the raw percentage and is
            // overwritten further down.
            if (erCoupon.CouponDiscountType == "A" && erCoupon.CouponDiscountValue > MatchingItemsIgrossValue)
            {
                erCoupon.CouponDiscountActualAppliedValue = MatchingItemsIgrossValue;
            }
            else
            {
                erCoupon.CouponDiscountActualAppliedValue = erCoupon.CouponDiscountValue;
            }

            string reason;

            if (erCoupon.CouponDiscountType == "A")
            {
                // The face value, not the capped applied value, is compared with MaxValue, and
                // going over it rejects the coupon instead of capping it.
                if (erCoupon.CouponDiscountValue > erCoupon.MaxValue)
                {
                    erCoupon.IsDiscountApplied = false;
                    reason = String.Format("The applicable value for this coupon is {0}.\n"
                    + "The Maximum allowable discount is {1}.\n\n"
                    + "Coupon cannot be applied as the applicable value exceeds the maximum discount amount ",
                    erCoupon.CouponDiscountValue, erCoupon.MaxValue);
                    erCoupon.DiscountNotAppliedReason = string.Format(reason);
                    return;
                }
            }

            if (erCoupon.CouponDiscountType == "P")
            {
                // A percent coupon becomes an amount here: 10 percent of 2,000 is 200. With a
                // MaxValue of 150 the coupon is rejected and the reason is logged; otherwise 200
                // becomes the applied value.
                decimal aValue = erCoupon.CouponDiscountValue * MatchingItemsIgrossValue / 100;
                if (aValue > erCoupon.MaxValue)
                {
                    erCoupon.IsDiscountApplied = false;
                    reason = String.Format("The applicable value for this coupon is {0}.\n"
                    + "The Maximum allowable discount is {1}.\n\n"
                    + "Coupon cannot be applied as the applicable value exceeds the maximum discount amount ",
                    aValue, erCoupon.MaxValue);

                    erCoupon.DiscountNotAppliedReason = string.Format(reason);
                    VeldeBex.Logger.LogToFile(reason);
                    return;
                }
                erCoupon.CouponDiscountActualAppliedValue = aValue;
            }


            // The minimum is checked against the eligible gross only. A minimum of 1,000 with 800
            // of matching items rejects the coupon even if the whole bill is larger.
            if (erCoupon.ERCouponOffer.MinimumRedemptionValue.HasValue)
            {
                if (MatchingItemsIgrossValue < erCoupon.ERCouponOffer.MinimumRedemptionValue.Value)
                {
                    erCoupon.IsDiscountApplied = false;
                    reason = String.Format("The minimum purchase value for this coupon is {0}.\n"
                    + "The actual purchase value (without Loyalty and Bill discount) of matching items is {1}.\n\nCaoupon cannot be applied.",
                    erCoupon.ERCouponOffer.MinimumRedemptionValue.Value, MatchingItemsIgrossValue);

                    erCoupon.DiscountNotAppliedReason = string.Format(reason);
                    return;
                }
            }


            // All row writes below run inside the BypassAuthorizationChecks scope, which ends when
            // the block exits.
            using (BypassAuthorizationChecks)
            {



                ClearBillDiscountInformationFromItems();

                // The eligible row with the highest SerialNo takes the remainder of an amount
                // coupon, so the rounded shares add up to exactly the applied value.
                int MaxOrdNo = DBValueToCLRConverter.ToInt(assortedItems.CopyToDataTable().Compute("Max(SerialNo)", "RefPOSBillItemId is null and IsBillDiscountApplicable = 1 and GrossAmt <> 0"), 0);

                decimal BillDiscountTotal = 0;
                decimal CouponDisAmt;

                // Rows are walked in ascending serial order, so the row holding MaxOrdNo comes
                // last, when BillDiscountTotal already holds every earlier share.
                foreach (POSBillItemCollection.POSBillItem item in assortedItems.Select("RefPOSBillItemId is null and IsBillDiscountApplicable = 1 and GrossAmt <> 0", "SerialNo asc"))
                {

                    // The assorted rows are separate from the bill rows, so each value is written
                    // twice. Every eligible row needs a counterpart with the same ItemId and
                    // SerialNo; with none, indexing element 0 throws.
                    POSBillItemCollection.POSBillItem[] poBillItems = (POSBillItemCollection.POSBillItem[])_posBillItems.Select("ItemId = '" + item.ItemId + "' AND SerialNo =" + item.SerialNo);

                    // A row with no reference is an ad hoc return when Qty is negative and a sale
                    // otherwise. Rows with a reference are skipped, though the filter already
                    // leaves none of them.
                    if (item.IsRefPOSBillItemIdNull() || item.RefPOSBillItemId == 0)
                    {
                        if (item.Qty < 0)
                        {
                            itemSaleReturnState = ItemSaleReturnStates.ReturnAdhoc;
                        }
                        else
                            itemSaleReturnState = ItemSaleReturnStates.Sale;
                    }
                    else
                    {
                        itemSaleReturnState = ItemSaleReturnStates.ReturnAgainstBill;
                        continue;
                    }
                    //Reset Loyalty Percentage - To prevent Error
                    if (!_insideResolvePromo)
                        item.LPDiscountAmt = 0;

                    //Set Bill Discount Information
                    item.MDiscountDesc = erCoupon.ERCouponOffer.Description;
                    // The basis and the face value (a percentage or an amount) are stored as the
                    // row's bill-discount factor, on both copies of the row.
                    item.MDiscountBasis = erCoupon.CouponDiscountType;
                    item.MDiscountFactor = erCoupon.CouponDiscountValue;

                    poBillItems[0]["MDiscountDesc"] = erCoupon.ERCouponOffer.Description;
                    poBillItems[0]["MDiscountBasis"] = erCoupon.CouponDiscountType;
                    poBillItems[0]["MDiscountFactor"] = erCoupon.CouponDiscountValue;

                    // Each non-last row gets applied value × row gross ÷ eligible gross, rounded
                    // to 2 places away from zero. The bill row copy gets the same share without
                    // rounding. With 100 applied over three rows of 100, the first two rows get
                    // 33.33 each.
                    if (erCoupon.CouponDiscountType == "A")
                    {

                        if (item.SerialNo != MaxOrdNo)
                        {
                            // When the eligible gross is negative the share is negated. When it is
                            // zero, neither branch runs and MDiscountAmt keeps its current value.
                            if (erCoupon.MatchingItemIGrossValue < 0)
                            {
                                item.MDiscountAmt =
                                    Math.Round((0 - ToDecimal(erCoupon.CouponDiscountActualAppliedValue))
                                    * (ToDecimal(item.IGrossAmt) / ToDecimal(erCoupon.MatchingItemIGrossValue)), 2, MidpointRounding.AwayFromZero);
                                poBillItems[0]["MDiscountAmt"] = (0 - ToDecimal(erCoupon.CouponDiscountActualAppliedValue))
                                    * (ToDecimal(item.IGrossAmt) / ToDecimal(erCoupon.MatchingItemIGrossValue));
                            }
                            else if (erCoupon.MatchingItemIGrossValue > 0)
                            {
                                item.MDiscountAmt =
                                    Math.Round(ToDecimal(erCoupon.CouponDiscountActualAppliedValue)
                                    * (ToDecimal(item.IGrossAmt) / ToDecimal(erCoupon.MatchingItemIGrossValue)), 2, MidpointRounding.AwayFromZero);
                                poBillItems[0]["MDiscountAmt"] = ToDecimal(erCoupon.CouponDiscountActualAppliedValue)
                                    * (ToDecimal(item.IGrossAmt) / ToDecimal(erCoupon.MatchingItemIGrossValue));
                            }
                            else
                            {

                            }


                            // Only the rounded item shares build up the running total, and the
                            // last row uses this total for its remainder.
                            BillDiscountTotal += item.MDiscountAmt;
                        }
                        else
                        {
                            // This test reads the invoice's own IGrossAmt property, not the row's.
                            // When that is negative, the remainder is worked out from the negated
                            // applied value and then forced negative.
                            if (IGrossAmt < 0)
                            {
                                CouponDisAmt = (-1) * ToDecimal(erCoupon.CouponDiscountActualAppliedValue) - BillDiscountTotal;
                                item.MDiscountAmt = (-1) * Math.Abs(CouponDisAmt);
                                poBillItems[0]["MDiscountAmt"] = (-1) * Math.Abs(CouponDisAmt);

                            }
                            else
                            {
                                // The last row takes what is left, so the rounding error lands
                                // here: 100 − 66.66 = 33.34 in the three-row example.
                                CouponDisAmt = ToDecimal(erCoupon.CouponDiscountActualAppliedValue) - BillDiscountTotal;
                                item.MDiscountAmt = CouponDisAmt;
                                poBillItems[0]["MDiscountAmt"] = CouponDisAmt;
                            }
                        }
                    }
                    else if (erCoupon.CouponDiscountType == "P")
                    {
                        // A percent share is the row's own gross × factor ÷ 100, with no rounding
                        // and no remainder row. For example, 10 percent of 250 is 25, and an ad
                        // hoc return of -250 is forced to -25.
                        if (itemSaleReturnState == ItemSaleReturnStates.ReturnAdhoc)
                        {
                            item.MDiscountAmt = (-1) * Math.Abs(ToDecimal(item.IGrossAmt) * (ToDecimal(item.MDiscountFactor) / 100));
                            poBillItems[0]["MDiscountAmt"] = (-1) * Math.Abs(ToDecimal(item.IGrossAmt) * (ToDecimal(item.MDiscountFactor) / 100));
                        }
                        else if (itemSaleReturnState == ItemSaleReturnStates.Sale)
                        {
                            item.MDiscountAmt = ToDecimal(item.IGrossAmt) * (ToDecimal(item.MDiscountFactor) / 100);
                            poBillItems[0]["MDiscountAmt"] = ToDecimal(item.IGrossAmt) * (ToDecimal(item.MDiscountFactor) / 100);
                        }
                        else if (itemSaleReturnState == ItemSaleReturnStates.ReturnAgainstBill)
                        {
                        }

                    }

                    // The total discount is the item discount plus the coupon share plus loyalty,
                    // with a null loyalty counted as zero. MGrossAmt uses magnitudes, so a return
                    // with gross -250 and share -25 gets 225, not a signed value.
                    decimal loyaltyDiscountAmt = (item.IsLPDiscountAmtNull()) ? 0 : item.LPDiscountAmt;
                    item.DiscountAmt = ToDecimal(item.IDiscountAmt) + ToDecimal(item.MDiscountAmt) + loyaltyDiscountAmt;
                    poBillItems[0]["DiscountAmt"] = ToDecimal(item.IDiscountAmt) + ToDecimal(item.MDiscountAmt) + loyaltyDiscountAmt;
                    item.NetAmt = ToDecimal(item.GrossAmt) - ToDecimal(item.DiscountAmt);
                    poBillItems[0]["NetAmt"] = ToDecimal(item.GrossAmt) - ToDecimal(item.DiscountAmt);
                    item.MGrossAmt = Math.Abs(ToDecimal(item.IGrossAmt)) - Math.Abs(ToDecimal(item.MDiscountAmt));
                    poBillItems[0]["MGrossAmt"] = Math.Abs(ToDecimal(item.IGrossAmt)) - Math.Abs(ToDecimal(item.MDiscountAmt));

                    // ComputeItemRow is called for the row only after every discount and net field
                    // has been written on both copies.
                    ComputeItemRow(item.SerialNo);
                }

            }


            // Reached only when no check failed. The two early returns at the top leave the flag
            // as it was.
            erCoupon.IsDiscountApplied = true;

        }

        /// <summary>
        /// Applies an EMRCoupon in the same way as the EasyRewardzCoupon method, with these
        /// differences. A null or zero MaxValue means no cap, and going over the cap caps the
        /// discount instead of rejecting it. The minimum comes from the offer when there is one.
        /// The last-row remainder is not forced negative, and the sign of a percent share follows
        /// the eligible gross, not the row's sale or return state.
        /// </summary>
        private void ComputeBillLevelEMRCouponDiscount(EMRCoupon emrCoupon, POSBillItemCollection.POSBillItemDataTable assortedItems)
        {
            
            if (emrCoupon.CouponDiscountValue == 0) return;
            if (assortedItems.Rows.Count == 0) return;
            ClearBillLevelDiscount();

            decimal BillIGross = ToDecimal(_posBillItems.Compute("Sum(IGrossAmt)", ""));
            if (BillIGross <= 0)
            {
                emrCoupon.IsDiscountApplied = false;
                emrCoupon.DiscountNotAppliedReason = string.Format("The total value of this bill (without Loyalty and Bill Discounts) is {0}. Coupon cannot be applied.", BillIGross);
                return;
            }

            ItemSaleReturnStates itemSaleReturnState;


            decimal MatchingItemsIgrossValue = ToDecimal(assortedItems.Compute("Sum(IGrossAmt)", "RefPOSBillItemId is null and IsBillDiscountApplicable = 1 and GrossAmt <> 0"));
            emrCoupon.MatchingItemIGrossValue = MatchingItemsIgrossValue;

            if (emrCoupon.CouponDiscountType == "A" && emrCoupon.CouponDiscountValue > MatchingItemsIgrossValue)
            {
                emrCoupon.CouponDiscountActualAppliedValue = MatchingItemsIgrossValue;
            }
            else
            {
                emrCoupon.CouponDiscountActualAppliedValue = emrCoupon.CouponDiscountValue;
            }

            if (emrCoupon.CouponDiscountType == "A")
            {
                // Over the cap, the coupon's own CouponDiscountValue is overwritten too. For
                // example, a face value of 500 over 1,000 of eligible items with MaxValue 300
                // stores 300 as both the value and the applied amount, and 300 then goes onto each
                // row as MDiscountFactor.
                if ((emrCoupon.MaxValue != null && emrCoupon.MaxValue != 0) && emrCoupon.CouponDiscountValue > emrCoupon.MaxValue)
                {
                    emrCoupon.CouponDiscountValue = emrCoupon.MaxValue.Value;
                    emrCoupon.CouponDiscountActualAppliedValue = emrCoupon.MaxValue.Value;
                }
            }

            if (emrCoupon.CouponDiscountType == "P")
            {
                // For example, 20 percent of 2,000 is 400. With MaxValue 250 the discount becomes
                // 250 and the basis switches to "A", so the loop spreads 250 across the rows with
                // the proportional-share and remainder rule instead of taking a percentage per
                // row.
                decimal aValue = emrCoupon.CouponDiscountValue * MatchingItemsIgrossValue / 100;
                if ((emrCoupon.MaxValue != null && emrCoupon.MaxValue != 0) && aValue > emrCoupon.MaxValue)
                {
                    aValue = emrCoupon.MaxValue.Value;
                    emrCoupon.CouponDiscountType = "A";
                    
                }

                emrCoupon.CouponDiscountActualAppliedValue = (aValue);
            }

            // With an offer attached, its MinimumRedemptionValue applies, where null means no
            // minimum. Without one, the coupon's MinPurchaseValue applies, where null or a value
            // of zero or less means no minimum.
            if (emrCoupon.EMRCouponOffer!=null)
            {
                if (emrCoupon.EMRCouponOffer.MinimumRedemptionValue != null)
                {
                    if (MatchingItemsIgrossValue < emrCoupon.EMRCouponOffer.MinimumRedemptionValue.Value)
                    {
                        emrCoupon.IsDiscountApplied = false;
                        string reason = String.Format("The minimum purchase value for this coupon is {0}.\n"
                        + "The actual purchase value (without Loyalty and Bill discount) of matching items is {1}.\n\nCoupon cannot be applied.",
                        emrCoupon.EMRCouponOffer.MinimumRedemptionValue.Value, MatchingItemsIgrossValue);

                        emrCoupon.DiscountNotAppliedReason = string.Format(reason);
                        return;
                    }
                }
            }
            else
            {
                if (emrCoupon.MinPurchaseValue != null && emrCoupon.MinPurchaseValue.Value > 0)
                {
                    if (MatchingItemsIgrossValue < emrCoupon.MinPurchaseValue.Value)
                    {
                        emrCoupon.IsDiscountApplied = false;
                        string reason = String.Format("The minimum purchase value for this coupon is {0}.\n"
                        + "The actual purchase value (without Loyalty and Bill discount) of matching items is {1}.\n\nCoupon cannot be applied.",
                        emrCoupon.MinPurchaseValue.Value, MatchingItemsIgrossValue);

                        emrCoupon.DiscountNotAppliedReason = string.Format(reason);
                        return;
                    }
                }
            }


            using (BypassAuthorizationChecks)
            {



                ClearBillDiscountInformationFromItems();

                int MaxOrdNo = DBValueToCLRConverter.ToInt(assortedItems.CopyToDataTable().Compute("Max(SerialNo)", "RefPOSBillItemId is null and IsBillDiscountApplicable = 1 and GrossAmt <> 0"), 0);

                decimal BillDiscountTotal = 0;
                decimal CouponDisAmt;

                foreach (POSBillItemCollection.POSBillItem item in assortedItems.Select("RefPOSBillItemId is null and IsBillDiscountApplicable = 1 and GrossAmt <> 0", "SerialNo asc"))
                {

                    POSBillItemCollection.POSBillItem[] poBillItems = (POSBillItemCollection.POSBillItem[])_posBillItems.Select("ItemId = '" + item.ItemId + "' AND SerialNo =" + item.SerialNo);

                    // Rows with a reference are classified but not skipped here; the row filter
                    // already leaves none of them.
                    if (item.IsRefPOSBillItemIdNull() || item.RefPOSBillItemId == 0)
                    {
                        if (item.Qty < 0) itemSaleReturnState = ItemSaleReturnStates.ReturnAdhoc;
                        else itemSaleReturnState = ItemSaleReturnStates.Sale;
                    }
                    else
                    {
                        itemSaleReturnState = ItemSaleReturnStates.ReturnAgainstBill;
                    }
                    //Reset Loyalty Percentage - To prevent Error
                    if (!_insideResolvePromo)
                        item.LPDiscountAmt = 0;

                    //Set Bill Discount Information
                    item.MDiscountDesc = (emrCoupon.EMRCouponOffer!=null)?emrCoupon.EMRCouponOffer.Description:"";
                    item.MDiscountBasis = emrCoupon.CouponDiscountType;
                    item.MDiscountFactor = emrCoupon.CouponDiscountValue;

                    poBillItems[0]["MDiscountDesc"] = (emrCoupon.EMRCouponOffer != null) ? emrCoupon.EMRCouponOffer.Description : "";
                    poBillItems[0]["MDiscountBasis"] = emrCoupon.CouponDiscountType;
                    poBillItems[0]["MDiscountFactor"] = emrCoupon.CouponDiscountValue;

                    if (emrCoupon.CouponDiscountType == "A")
                    {

                        if (item.SerialNo != MaxOrdNo)
                        {
                            if (emrCoupon.MatchingItemIGrossValue < 0)
                            {
                                item.MDiscountAmt =
                                    Math.Round((0 - ToDecimal(emrCoupon.CouponDiscountActualAppliedValue))
                                    * (ToDecimal(item.IGrossAmt) / ToDecimal(emrCoupon.MatchingItemIGrossValue)), 2, MidpointRounding.AwayFromZero);
                                poBillItems[0]["MDiscountAmt"] = (0 - ToDecimal(emrCoupon.CouponDiscountActualAppliedValue))
                                    * (ToDecimal(item.IGrossAmt) / ToDecimal(emrCoupon.MatchingItemIGrossValue));
                            }
                            else if (emrCoupon.MatchingItemIGrossValue > 0)
                            {
                                item.MDiscountAmt =
                                    Math.Round(ToDecimal(emrCoupon.CouponDiscountActualAppliedValue)
                                    * (ToDecimal(item.IGrossAmt) / ToDecimal(emrCoupon.MatchingItemIGrossValue)), 2, MidpointRounding.AwayFromZero);
                                poBillItems[0]["MDiscountAmt"] = ToDecimal(emrCoupon.CouponDiscountActualAppliedValue)
                                    * (ToDecimal(item.IGrossAmt) / ToDecimal(emrCoupon.MatchingItemIGrossValue));
                            }
                            else
                            {

                            }


                            BillDiscountTotal += item.MDiscountAmt;
                        }
                        else
                        {
                            // As in the other method, this tests the invoice's IGrossAmt. Here the
                            // remainder of the negated applied value minus the earlier shares is
                            // stored as computed, without forcing its sign.
                            if (IGrossAmt < 0)
                            {
                                CouponDisAmt = (-1) * ToDecimal(emrCoupon.CouponDiscountActualAppliedValue) - BillDiscountTotal;
                                item.MDiscountAmt = CouponDisAmt;
                                poBillItems[0]["MDiscountAmt"] = CouponDisAmt;

                            }
                            else
                            {
                                CouponDisAmt = ToDecimal(emrCoupon.CouponDiscountActualAppliedValue) - BillDiscountTotal;
                                item.MDiscountAmt = CouponDisAmt;
                                poBillItems[0]["MDiscountAmt"] = CouponDisAmt;
                            }
                        }
                    }
                    else if (emrCoupon.CouponDiscountType == "P")
                    {
                        // The sign comes from the eligible gross, not from the row's state. With a
                        // positive eligible gross, an ad hoc return row with negative gross still
                        // gets a negative share from its own gross. A zero eligible gross leaves
                        // MDiscountAmt unchanged.
                        if (emrCoupon.MatchingItemIGrossValue < 0)
                        {
                            item.MDiscountAmt = (-1)* Math.Abs(ToDecimal(item.IGrossAmt) * (ToDecimal(item.MDiscountFactor) / 100));
                            poBillItems[0]["MDiscountAmt"] = (-1) * Math.Abs(ToDecimal(item.IGrossAmt) * (ToDecimal(item.MDiscountFactor) / 100));
                        }
                        else if (emrCoupon.MatchingItemIGrossValue > 0)
                        {
                            item.MDiscountAmt = ToDecimal(item.IGrossAmt) * (ToDecimal(item.MDiscountFactor) / 100);
                            poBillItems[0]["MDiscountAmt"] = ToDecimal(item.IGrossAmt) * (ToDecimal(item.MDiscountFactor) / 100);
                        }
                        else if (itemSaleReturnState == ItemSaleReturnStates.ReturnAgainstBill)
                        {
                        }

                    }

                    // Same roll-up as the other method: the total discount, then NetAmt from
                    // gross, then MGrossAmt from magnitudes, written to both copies of the row.
                    decimal loyaltyDiscountAmt = (item.IsLPDiscountAmtNull()) ? 0 : item.LPDiscountAmt;
                    item.DiscountAmt = ToDecimal(item.IDiscountAmt) + ToDecimal(item.MDiscountAmt) + loyaltyDiscountAmt;
                    poBillItems[0]["DiscountAmt"] = ToDecimal(item.IDiscountAmt) + ToDecimal(item.MDiscountAmt) + loyaltyDiscountAmt;
                    item.NetAmt = ToDecimal(item.GrossAmt) - ToDecimal(item.DiscountAmt);
                    poBillItems[0]["NetAmt"] = ToDecimal(item.GrossAmt) - ToDecimal(item.DiscountAmt);
                    item.MGrossAmt = Math.Abs(ToDecimal(item.IGrossAmt)) - Math.Abs(ToDecimal(item.MDiscountAmt));
                    poBillItems[0]["MGrossAmt"] = Math.Abs(ToDecimal(item.IGrossAmt)) - Math.Abs(ToDecimal(item.MDiscountAmt));

                    ComputeItemRow(item.SerialNo);
                }

            }


            // Set only after the loop; every rejection above returns with the flag false.
            emrCoupon.IsDiscountApplied = true;

        }

        /// <summary>
        /// Chooses the tax regime for one row. A row counts as HSN only when it has an HSNSACCode
        /// and the HSN lookup finds a record for that code with an EffectiveDate on or before
        /// BillDate. Single quotes in the code are doubled to keep the filter literal intact. GST
        /// is used only for HSN rows when the store has a GSTStateCode; every other case goes to
        /// VAT.
        /// </summary>
        private void ComputeTax(POSBillItemCollection.POSBillItem item)
        {
            bool isHSN = false;
            if(item.IsHSNSACCodeNull())
                isHSN=false;
            else
            {
                IGoodReturnDataAccess dataAccess = VeldeBex.Unity.Instance.Resolve<IGoodReturnDataAccess>();
                var strDateFilter = VeldeBex.Utilities.CreateSQLDateFilter("EffectiveDate", "<=", BillDate, false);
                System.Data.DataSet results = dataAccess.GetMaxHSNDetail(new ColumnList(new string[] { "Top 1 * " })
                                , new FilterCriteria("HSNSACCode = '" + item.HSNSACCode.Replace("'", "''") + "' and " + strDateFilter)
                                , new VeldeBex.Core.SortOrder(new string[] { "EffectiveDate DESC" }));
                if (results.Tables[0].Rows.Count > 0)
                    isHSN = true;
            }

            // Both VAT fields are reset before either path. The GST path never sets them, so a row
            // that moves to GST keeps no VAT identifiers.
            item.VATId = "";
            item.VATBasis = "";

            if (isHSN == false || (isHSN==true && string.IsNullOrEmpty(_storeInfo.GSTStateCode)))
                ComputeTaxVAT(item);
            else
                ComputeTaxGST(item);


        }

        /// <summary>
        /// Works out VAT on a tax-inclusive NetAmt. When the call comes from ComputeTax, VATId is
        /// an empty string rather than null, so the block further down runs even for a blank VAT
        /// code; it then finds a zero TaxPercent and a blank basis, and gives zero tax with
        /// TaxableAmt equal to the net.
        /// </summary>
        private void ComputeTaxVAT(POSBillItemCollection.POSBillItem item)
        {
            item.TaxRegime = "V";
            bool isReturnAgainstBill = false;
            if (!item.IsRefPOSBillItemIdNull() && item.RefPOSBillItemId > 0)
                isReturnAgainstBill = true;

            VATInfo vatInfo;

            string vatCode = item.ItemInfo.VatCode;

            // A blank VAT code leaves the row with no description and a zero rate; the VAT
            // identifiers stay as ComputeTax reset them.
            if (vatCode.Trim().Length == 0)
            {

                vatInfo = VATInfo.Get("-1", VeldeBex.AppContext.CurrentDate);

                //Default values;
                item.TaxDescription = null;
                item.TaxPercent = 0.00m;
            }
            else
            {

                // The VAT record in force on the application's current date, not BillDate,
                // supplies the identifiers, basis, description and default rate.
                vatInfo = VATInfo.Get(vatCode, VeldeBex.AppContext.CurrentDate);

                item.VATId = vatInfo.VATId;
                item.VATBasis = vatInfo.Basis;

                //Default values;
                item.TaxDescription = vatInfo.Description;
                item.TaxPercent = vatInfo.Rate;
            }




            if (!item.IsVATIdNull())
            {

                string taxDescription = item.IsTaxDescriptionNull() ? "" : item.TaxDescription;

                // Basis "R" looks up the rate again from the row's RSP, and that lookup may
                // replace the description.
                if (item.VATBasis == "R")
                {
                    item.TaxPercent = VATInfo.GetEffectiveRate(item.VATId, item.RSP, ref taxDescription);
                    item.TaxDescription = taxDescription;
                }

                decimal unitPrice = 0;

                if (item.VATBasis == "N")
                {
                    // Basis "N" looks up the rate from the net price per unit, rounded to 3
                    // places: a net of 236 over 2 units gives 118. A zero Qty makes this division
                    // throw.
                    unitPrice = VeldeBex.Utilities.Round(item.NetAmt / item.Qty, 3);
                    item.TaxPercent = VATInfo.GetEffectiveRate(item.VATId, unitPrice, ref taxDescription);
                    item.TaxDescription = taxDescription;
                }

                if (item.TaxPercent > 0)
                {

                    // Tax is taken out of a tax-inclusive net without rounding. For example, a net
                    // of 1,180 at 18 percent gives 1,180 × 100 ÷ 118 = 1,000, and then × 18 ÷ 100
                    // = 180. The tax keeps the sign of NetAmt.
                    item.TaxAmt = (ToDecimal(item.NetAmt) * (100)) / (100 + ToDecimal(item.TaxPercent))
                        * ToDecimal(item.TaxPercent) / 100;

                }
                else
                {
                    item.TaxAmt = 0;
                }

                ItemSaleReturnStates itemSaleReturnState;
                if (item.IsRefPOSBillItemIdNull() || item.RefPOSBillItemId == 0)
                    if (item.Qty < 0) itemSaleReturnState = ItemSaleReturnStates.ReturnAdhoc;
                    else itemSaleReturnState = ItemSaleReturnStates.Sale;
                else itemSaleReturnState = ItemSaleReturnStates.ReturnAgainstBill;

                // A sale gets a positive taxable amount; both kinds of return get a negative one.
                // A return net of -1,180 with tax -180 gives −(1,180 − 180) = −1,000.
                if (itemSaleReturnState == ItemSaleReturnStates.Sale)
                {
                    item.TaxableAmt = Math.Abs(item.NetAmt) - Math.Abs(item.TaxAmt);
                }
                else
                {
                    item.TaxableAmt = -1 * (Math.Abs(item.NetAmt) - Math.Abs(item.TaxAmt));
                }

            }
            else
            {
                // With no VAT identifier, the row carries no tax and no taxable amount.
                item.TaxAmt = 0.00M;
                item.TaxableAmt = 0.00M;
            }



        }

        /// <summary>
        /// Works out GST from the rate record for the row's HSN code. The lookup uses the absolute
        /// net and quantity together with the bill date, the customer GSTIN, the trade group and
        /// the store's state code, so every amount below is a magnitude, and the sign is set again
        /// at the end.
        /// </summary>
        private void ComputeTaxGST(POSBillItemCollection.POSBillItem item)
        {
            GSTRateInfo gstInfo = GSTRateInfo.Get(item.HSNSACCode, Math.Abs(item.NetAmt), item.RSP, Math.Abs(item.Qty), BillDate, Customer.GSTIN, TradeGroup.TradeGroupId, _storeInfo.GSTStateCode, TaxMethods.None);
            item.TaxRegime = "G";
            //Handle Return Against Bill Calculation
            bool isReturnAgainstBill = false;
            if (!item.IsRefPOSBillItemIdNull() && item.RefPOSBillItemId > 0)
                isReturnAgainstBill = true;

            bool allowToOverrideGST = false;

            // When the AllowToOverrideGST setting is missing, the override stays false.
            if (VeldeBex.AppContext.HasSettings<Boolean>("AllowToOverrideGST"))
                allowToOverrideGST = VeldeBex.AppContext.GetSetting<Boolean>("AllowToOverrideGST");

            decimal gstRate = 0.00M;

            // Trade group "1" uses SGST plus CGST plus CESS. Other trade groups use IGST plus
            // CESS, unless the override setting is on, in which case they use the same split as
            // group "1". This combined rate is stored as TaxPercent and is also the divisor in
            // every component formula.
            if (TradeGroup.TradeGroupId == "1")
            {
                gstRate = gstInfo.SGSTRate + gstInfo.CGSTRate + gstInfo.CESSRate;
            }
            else
            {
                if (allowToOverrideGST)
                    gstRate = gstInfo.SGSTRate + gstInfo.CGSTRate + gstInfo.CESSRate;
                else
                    gstRate = gstInfo.IGSTRate + gstInfo.CESSRate;
            }


            item.TaxDescription = gstInfo.Taxname;
            item.TaxPercent = gstRate;

            if (TradeGroup.TradeGroupId == "1")
            {
                item.SGSTRate = gstInfo.SGSTRate;
                // Each component is net × component rate ÷ (100 + combined rate), rounded to 2
                // places away from zero. For example, a net of 1,180 with 9 percent SGST and 9
                // percent CGST gives 90 each, a tax of 180 and a taxable amount of 1,000.
                item.SGSTAmt = Math.Round(Math.Abs(item.NetAmt) * (gstInfo.SGSTRate / (100 + gstRate)), 2, MidpointRounding.AwayFromZero);

                item.CGSTRate = gstInfo.CGSTRate;
                item.CGSTAmt = Math.Round(Math.Abs(item.NetAmt) * (gstInfo.CGSTRate / (100 + gstRate)), 2, MidpointRounding.AwayFromZero);


                item.CESSRate = gstInfo.CESSRate;
                item.CESSAmt = Math.Round(Math.Abs(item.NetAmt) * (gstInfo.CESSRate / (100 + gstRate)), 2, MidpointRounding.AwayFromZero);

                // The components that do not apply are zeroed so that amounts from an earlier
                // regime or trade group do not stay on the row.
                item.IGSTRate = 0.00M;
                item.IGSTAmt = 0.00M;

                // TaxAmt is the sum of the rounded components, so the taxable amount absorbs any
                // rounding difference against the exact inclusive split.
                item.TaxAmt = item.SGSTAmt + item.CGSTAmt + item.CESSAmt;

                item.TaxableAmt = Math.Abs(item.NetAmt) - item.TaxAmt;
            }
            else
            {
                if (!allowToOverrideGST)
                {
                    // An inter-state style split: IGST and CESS get their amounts, and SGST and
                    // CGST are zeroed.
                    item.IGSTRate = gstInfo.IGSTRate;
                    item.IGSTAmt = Math.Round(Math.Abs(item.NetAmt) * (gstInfo.IGSTRate / (100 + gstRate)), 2, MidpointRounding.AwayFromZero);

                    item.CESSRate = gstInfo.CESSRate;
                    item.CESSAmt = Math.Round(Math.Abs(item.NetAmt) * (gstInfo.CESSRate / (100 + gstRate)), 2, MidpointRounding.AwayFromZero);

                    item.SGSTRate = 0.00M;
                    item.SGSTAmt = 0.00M;

                    item.CGSTRate = 0.00M;
                    item.CGSTAmt = 0.00M;

                    item.TaxAmt = item.IGSTAmt + item.CESSAmt;

                    item.TaxableAmt = Math.Abs(item.NetAmt) - item.TaxAmt;
                }
                else
                {
                    // With the override setting on, a trade group other than "1" gets the same
                    // SGST, CGST and CESS split as group "1".
                    item.SGSTRate = gstInfo.SGSTRate;
                    item.SGSTAmt = Math.Round(Math.Abs(item.NetAmt) * (gstInfo.SGSTRate / (100 + gstRate)), 2, MidpointRounding.AwayFromZero);

                    item.CGSTRate = gstInfo.CGSTRate;
                    item.CGSTAmt = Math.Round(Math.Abs(item.NetAmt) * (gstInfo.CGSTRate / (100 + gstRate)), 2, MidpointRounding.AwayFromZero);


                    item.CESSRate = gstInfo.CESSRate;
                    item.CESSAmt = Math.Round(Math.Abs(item.NetAmt) * (gstInfo.CESSRate / (100 + gstRate)), 2, MidpointRounding.AwayFromZero);

                    item.IGSTRate = 0.00M;
                    item.IGSTAmt = 0.00M;

                    item.TaxAmt = item.SGSTAmt + item.CGSTAmt + item.CESSAmt;

                    item.TaxableAmt = Math.Abs(item.NetAmt) - item.TaxAmt;
                }

            }

            //For TAXABLE AMOUNT
            ItemSaleReturnStates itemSaleReturnState;
            if (item.IsRefPOSBillItemIdNull() || item.RefPOSBillItemId == 0)
                if (item.Qty < 0) itemSaleReturnState = ItemSaleReturnStates.ReturnAdhoc;
                else itemSaleReturnState = ItemSaleReturnStates.Sale;
            else itemSaleReturnState = ItemSaleReturnStates.ReturnAgainstBill;

            // Ad hoc returns and returns against a bill both get negative amounts, while the rates
            // stay positive. For example, the 1,180 return gives tax -180 and taxable -1,000.
            if (itemSaleReturnState != ItemSaleReturnStates.Sale)
            {
                item.IGSTAmt = -1 * item.IGSTAmt;
                item.CESSAmt = -1 * item.CESSAmt;
                item.SGSTAmt = -1 * item.SGSTAmt;
                item.CGSTAmt = -1 * item.CGSTAmt;
                item.TaxAmt = -1 * item.TaxAmt;
                item.TaxableAmt = -1 * item.TaxableAmt;
            }
        }
    }
}
