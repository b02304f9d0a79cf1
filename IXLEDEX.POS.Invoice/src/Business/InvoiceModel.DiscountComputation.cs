/*
 * Works out per-line and bill-wide money figures for a point-of-sale bill held in the
 * _posBillItems table: gross, item discount, bill discount, loyalty discount, net, extra tax and
 * sale price. ComputeItemRow is the core step for one line, and each distribution routine spreads
 * a bill-wide amount across eligible lines in proportion to a gross figure. They set each line's
 * share, then call ComputeItemRow on it so that line's dependent amounts and tax are worked out
 * again. Rows are split into sale, ad hoc return (negative Qty, no reference) and return against
 * an earlier bill (RefPOSBillItemId set), and each kind follows its own sign rules.
 * Return-against-bill rows keep their discounts: these routines do not change them.
 */
using System;
using System.Collections.Generic;
using System.Text;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security.Business;
using IXLEDEX.POS.Invoice.Business.Validators;
using IXLEDEX.SharedBusiness;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using NPOS.Types.GST;
using System.Diagnostics;

namespace IXLEDEX.POS.Invoice.Business
{
    public partial class InvoiceModel : RootBusinessObjectBase, IInvoice
    {
        #region Tax Calculation Related

        /// <summary>
        /// Recomputes every derived amount of the line with this SerialNo, always in the same
        /// order: gross, then item discount, then the total discount and net, then extra tax, and
        /// finally ComputeTax. The _insideComputeItemRow flag makes a nested call return at once
        /// while a computation is running, so the bill-wide routines can call this for each row
        /// without re-entering it.
        /// </summary>
        public void ComputeItemRow(int itemSerial)
        {
            if (_insideComputeItemRow)
                return;

            try
            {
                // The policy values are read with an "as decimal?" cast, so a missing setting or
                // one stored as another type gives null. That null becomes a limit of 0, and with
                // a limit of 0 any non-zero discount is flagged as invalid below.
                decimal? maxAllowDiscPerc = PolicySettingReader.Read("MaxAllowableDiscountPercent") as decimal?;
                decimal? maxAllowDiscAmt = PolicySettingReader.Read("MaxAllowableDiscountAmt") as decimal?;

                if (!maxAllowDiscPerc.HasValue)
                    maxAllowDiscPerc = 0;
                if(!maxAllowDiscAmt.HasValue)
                    maxAllowDiscAmt = 0;


                // The flag is set only after the policy reads. The finally block clears it again,
                // so an exception here cannot leave later calls blocked.
                _insideComputeItemRow = true;

                // Record item gross amt as of now.
                POSBillItemCollection.POSBillItem[] searchResult = (POSBillItemCollection.POSBillItem[])_posBillItems.Select("SerialNo = " + itemSerial);
                ItemSaleReturnStates itemSaleReturnState;

                // The line kind decides the signs used everywhere below. A row with no reference,
                // or a reference of 0, is an ad hoc return when Qty is negative and a sale
                // otherwise, so Qty 0 counts as a sale. Any other reference makes the row a return
                // against a bill.
                if ((searchResult[0].IsRefPOSBillItemIdNull() || searchResult[0].RefPOSBillItemId == 0))
                {
                    if (searchResult[0].Qty < 0)
                        itemSaleReturnState = ItemSaleReturnStates.ReturnAdhoc;
                    else
                        itemSaleReturnState = ItemSaleReturnStates.Sale;
                }
                else
                    itemSaleReturnState = ItemSaleReturnStates.ReturnAgainstBill;

                using (BypassAuthorizationChecks)
                {
                    // Example: Qty 2, MRP 120 and ESP 100 give MRPAmt 240 and BasicAmt 200. With
                    // PromoAmt 20, the sale branch gives GrossAmt 180.
                    searchResult[0].MRPAmt = ToDecimal(searchResult[0].Qty) * ToDecimal(searchResult[0].MRP);
                    searchResult[0].BasicAmt = ToDecimal(searchResult[0].Qty) * ToDecimal(searchResult[0].ESP);

                    // For a negative BasicAmt, the magnitudes are subtracted and the sign is put
                    // back on. So Qty -1, ESP 100 and PromoAmt 5 give GrossAmt -95, whatever sign
                    // PromoAmt was stored with.
                    if (searchResult[0].BasicAmt > 0)
                        searchResult[0].GrossAmt = searchResult[0].BasicAmt - searchResult[0].PromoAmt;
                    else
                        searchResult[0].GrossAmt = -1 * (Math.Abs(searchResult[0].BasicAmt) - Math.Abs(searchResult[0].PromoAmt));

                    // A zero gross leaves nothing to discount, so the item discount selection and
                    // its validation reason are removed before the basis is examined.
                    if (searchResult[0].GrossAmt == 0)
                    {
                        searchResult[0].SetIDiscountIdNull();
                        searchResult[0].SetIDiscountDescNull();
                        searchResult[0].SetIDiscountBasisNull();
                        searchResult[0].IDiscountFactor = 0;
                        searchResult[0].SetIDiscountDisplayNull();
                        searchResult[0].SetInvalidDiscountReasonNull();
                    }

                    // Basis "P" treats IDiscountFactor as a percentage of GrossAmt. Example: a
                    // GrossAmt of 180 at 10 gives an IDiscountAmt of 18. An ad hoc return with a
                    // GrossAmt of -100 gives -10, because the result is forced negative.
                    if (searchResult[0].IDiscountBasis == "P")
                    {
                        if (itemSaleReturnState == ItemSaleReturnStates.ReturnAdhoc)
                        {
                            searchResult[0].IDiscountAmt = (-1) * Math.Abs(ToDecimal(searchResult[0].GrossAmt) * (ToDecimal(searchResult[0].IDiscountFactor) / 100));
                        }
                        else if (itemSaleReturnState == ItemSaleReturnStates.Sale)
                        {
                            searchResult[0].IDiscountAmt = (ToDecimal(searchResult[0].GrossAmt) * (ToDecimal(searchResult[0].IDiscountFactor) / 100));
                        }
                        else if (itemSaleReturnState == ItemSaleReturnStates.ReturnAgainstBill)
                        {
                        }

                        if (itemSaleReturnState == ItemSaleReturnStates.Sale || itemSaleReturnState == ItemSaleReturnStates.ReturnAdhoc)
                        {
                            // For percentage basis the displayed percentage is just the factor,
                            // rounded to 2 places away from zero.
                            searchResult[0].BackCalculatedDiscountPercentage = Math.Round(searchResult[0].IDiscountFactor, 2, MidpointRounding.AwayFromZero);
                            // The discount is checked against both policy limits. With limits of
                            // 10% and 50, a 15% discount on a gross of 400 gives an amount of 60,
                            // which breaks both limits, so the reason is "Both".
                            if (Math.Abs(searchResult[0].IDiscountAmt) > maxAllowDiscAmt && Math.Abs(searchResult[0].IDiscountFactor) > maxAllowDiscPerc)
                                searchResult[0].InvalidDiscountReason = "Both";
                            else if (Math.Abs(searchResult[0].IDiscountAmt) > maxAllowDiscAmt)
                                searchResult[0].InvalidDiscountReason = "Amount";
                            else if (Math.Abs(searchResult[0].IDiscountFactor) > maxAllowDiscPerc)
                                searchResult[0].InvalidDiscountReason = "Percentage";
                            else
                                searchResult[0].SetInvalidDiscountReasonNull();
                        }

                    }
                    else if (searchResult[0].IDiscountBasis == "A")
                    {
                        // Basis "A" treats IDiscountFactor as a flat amount. A factor larger than
                        // the absolute gross leads to ClearItemLevelDiscount before the amount is
                        // assigned.
                        if ((searchResult[0].IDiscountFactor) > (Math.Abs(searchResult[0].GrossAmt)))
                            this.ClearItemLevelDiscount(searchResult[0].SerialNo);
                        if (itemSaleReturnState == ItemSaleReturnStates.ReturnAdhoc)
                            searchResult[0].IDiscountAmt = (-1) * ToDecimal(searchResult[0].IDiscountFactor);
                        else if (itemSaleReturnState == ItemSaleReturnStates.Sale)
                            searchResult[0].IDiscountAmt = (ToDecimal(searchResult[0].IDiscountFactor));
                        else if (itemSaleReturnState == ItemSaleReturnStates.ReturnAgainstBill)
                        { }

                        if (itemSaleReturnState == ItemSaleReturnStates.Sale || itemSaleReturnState == ItemSaleReturnStates.ReturnAdhoc)
                        {
                            // The percentage is worked back from the amount. Example: 30 off a
                            // gross of 180 gives 16.666…, which rounds away from zero to 16.67 and
                            // is then tested against the percentage limit. The factor itself is
                            // tested against the amount limit.
                            searchResult[0].BackCalculatedDiscountPercentage = Math.Round(searchResult[0].IDiscountAmt / searchResult[0].GrossAmt * 100, 2, MidpointRounding.AwayFromZero);
                            if (Math.Abs(searchResult[0].BackCalculatedDiscountPercentage) > maxAllowDiscPerc && Math.Abs(searchResult[0].IDiscountFactor) > maxAllowDiscAmt)
                                searchResult[0].InvalidDiscountReason = "Both";
                            else if (Math.Abs(searchResult[0].BackCalculatedDiscountPercentage) > maxAllowDiscPerc)
                                searchResult[0].InvalidDiscountReason = "Percentage";
                            else if (Math.Abs(searchResult[0].IDiscountFactor) > maxAllowDiscAmt)
                                searchResult[0].InvalidDiscountReason = "Amount";
                            else
                                searchResult[0].SetInvalidDiscountReasonNull();
                        }
                    }
                    else
                    {
                        // Any other basis, including a null one, leaves the row with no item
                        // discount amount.
                        searchResult[0].IDiscountAmt = 0;
                    }

                    if (itemSaleReturnState == ItemSaleReturnStates.Sale)
                    {
                        // Sale rows build the amounts down the chain from magnitudes. Continuing
                        // the example: GrossAmt 180 minus IDiscountAmt 18 gives an IGrossAmt of
                        // 162. Subtracting MDiscountAmt 0 gives an MGrossAmt of 162, and 162 / Qty
                        // 2 gives a SalePrice of 81.
                        searchResult[0].IGrossAmt = Math.Abs(ToDecimal(searchResult[0].GrossAmt)) - Math.Abs(ToDecimal(searchResult[0].IDiscountAmt));
                        searchResult[0].MGrossAmt = Math.Abs(ToDecimal(searchResult[0].IGrossAmt)) - Math.Abs(ToDecimal(searchResult[0].MDiscountAmt));
                        searchResult[0].SalePrice = ToDecimal(searchResult[0].IGrossAmt) / ToDecimal(searchResult[0].Qty);
                        // DiscountAmt adds the item, bill and loyalty discounts. LPDiscountAmt is
                        // read through the row indexer and ToDecimal rather than through the typed
                        // property.
                        searchResult[0].DiscountAmt = ToDecimal(searchResult[0].IDiscountAmt) + ToDecimal(searchResult[0].MDiscountAmt) + ToDecimal(searchResult[0]["LPDiscountAmt"]);
                        searchResult[0].NetAmt = ToDecimal(searchResult[0].GrossAmt) - ToDecimal(searchResult[0].DiscountAmt);
                    }
                    else if (itemSaleReturnState == ItemSaleReturnStates.ReturnAgainstBill)
                    {
                    }
                    else
                    {
                        // Ad hoc returns use the same chain on absolute values with the result
                        // negated. A GrossAmt of -100 with an IDiscountAmt of -10 gives an
                        // IGrossAmt of -90 and a NetAmt of -90. SalePrice stays positive (90).
                        searchResult[0].IGrossAmt = (-1) * (Math.Abs(ToDecimal(searchResult[0].GrossAmt)) - Math.Abs(ToDecimal(searchResult[0].IDiscountAmt)));
                        searchResult[0].MGrossAmt = (-1) * (Math.Abs(ToDecimal(searchResult[0].IGrossAmt)) - Math.Abs(ToDecimal(searchResult[0].MDiscountAmt)));
                        searchResult[0].SalePrice = Math.Abs(ToDecimal(searchResult[0].IGrossAmt)) / Math.Abs(ToDecimal(searchResult[0].Qty));
                        searchResult[0].DiscountAmt = ToDecimal(searchResult[0].IDiscountAmt) + ToDecimal(searchResult[0].MDiscountAmt) + ToDecimal(searchResult[0]["LPDiscountAmt"]);
                        searchResult[0].NetAmt = (-1) * (Math.Abs(ToDecimal(searchResult[0].GrossAmt)) - Math.Abs(ToDecimal(searchResult[0].DiscountAmt)));
                    }

                    // Return-against-bill rows get no extra tax here. Their amounts below GrossAmt
                    // are left as they were, and only ComputeTax runs on them.
                    if (itemSaleReturnState != ItemSaleReturnStates.ReturnAgainstBill)
                    {
                        bool isTaxComputationRequired = false;
                        string taxComputationSource = "NONE";
                        // A price that does not include tax forces ChargeTaxExtra on and takes
                        // the item's tax rate; otherwise an extra charge set by a promotion is
                        // honoured.
                        if (searchResult[0].IsPriceIncludesTax == (int)POSBillItemCollection.POSBillPriceIncludesTax.No)
                        {
                            isTaxComputationRequired = true;
                            taxComputationSource = "ITEM";
                            searchResult[0].ChargeTaxExtra = 1;
                        }
                        else
                        {
                            if (searchResult[0].ChargeTaxExtra == 1)
                            {
                                isTaxComputationRequired = true;
                                taxComputationSource = "PROMO";
                            }
                        }

                        if (isTaxComputationRequired)
                        {
                            decimal netAmt = searchResult[0].NetAmt;
                            // Item-sourced extra tax always uses the item's GST rate.
                            // Promotion-sourced extra tax uses the GST rate only when
                            // ExtraChgBasis is "T" and otherwise keeps the ExtraChgFactor already
                            // on the row.
                            if (taxComputationSource == "ITEM")
                            {
                                searchResult[0].ExtraChgFactor = GetItemTaxRate(searchResult[0], TaxMethods.GoodsAndServicesTax);
                            }
                            else
                            {
                                if (searchResult[0].ExtraChgBasis == "T")
                                    searchResult[0].ExtraChgFactor = GetItemTaxRate(searchResult[0], TaxMethods.GoodsAndServicesTax);
                                else
                                    searchResult[0].ExtraChgFactor = searchResult[0].ExtraChgFactor;
                            }
                        }

                        // ExTaxAmt is reset first, so a row that no longer charges tax extra does
                        // not keep an old value.
                        searchResult[0].ExTaxAmt = 0;

                        if (searchResult[0].ChargeTaxExtra == 1)
                        {
                            decimal netAmt = searchResult[0].NetAmt;
                            // Math.Round(decimal, 2) uses banker's rounding, so 8.125 becomes
                            // 8.12. Continuing the sale example at 5%: 162 × 0.05 = 8.10, and
                            // NetAmt grows to 170.10. For returns the extra tax is negated, so a
                            // negative NetAmt becomes more negative.
                            searchResult[0].ExTaxAmt = Math.Round(Math.Abs(netAmt) * (searchResult[0].ExtraChgFactor / 100), 2);
                            if (itemSaleReturnState != ItemSaleReturnStates.Sale)
                                searchResult[0].ExTaxAmt = (-1) * searchResult[0].ExTaxAmt;
                            searchResult[0].NetAmt += searchResult[0].ExTaxAmt;
                        }

                    }

                    ComputeTax(searchResult[0]);
                }
            }
            finally
            {
                _insideComputeItemRow = false;
            }
        }

        /// <summary>
        /// Removes the item-level discount selection and its invalid reason from one line. It
        /// leaves IDiscountAmt and the amounts derived from it unchanged until ComputeItemRow runs
        /// again.
        /// </summary>
        public void ClearItemLevelDiscountForComputeItemRow(int itemSerial)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, IXLEDEX.Common.TraceFormatter.Format(this, "Begin ClearItemLevelDiscountForComputeItemRow() itemSerial {0}"), itemSerial);

            // Serial numbers must be positive. A serial with no matching row raises a BLLException
            // built from the Invoice_ItemNotAdded resource text, and this happens before anything
            // is changed.
            Guard.ArgumentMustBePositiveInteger(itemSerial, "SerialNo");

            POSBillItemCollection.POSBillItem[] posBillItemRow = ((POSBillItemCollection.POSBillItem[])_posBillItems.Select("SerialNo = " + itemSerial));
            if (posBillItemRow.Length == 0)
                throw new BLLException(String.Format(
                    VeldeBex.AppContext.ResourceManager.GetString("Invoice_ItemNotAdded")
                    ));

            using (BypassAuthorizationChecks)
            {
                posBillItemRow[0].SetIDiscountIdNull();
                posBillItemRow[0].SetIDiscountDescNull();
                posBillItemRow[0].SetIDiscountBasisNull();
                posBillItemRow[0].IDiscountFactor = 0;
                posBillItemRow[0].SetIDiscountDisplayNull();
                posBillItemRow[0].SetInvalidDiscountReasonNull();
            }

        }

        /// <summary>
        /// Zeroes the loyalty discount on every line that has no reference to an earlier bill and
        /// recomputes each of those lines, then the bill totals. LPDiscountAmt must be zeroed
        /// before ComputeItemRow, because DiscountAmt and NetAmt include it.
        /// </summary>
        public void ClearCapillaryLoyaltyBenefitsFromCurrentBill()
        {
            foreach (POSBillItemCollection.POSBillItem billItem in _posBillItems.Rows)
            {
                if (!billItem.IsRefPOSBillItemIdNull())
                    continue;

                using (BypassAuthorizationChecks)
                {
                    billItem.LPDiscountAmt = 0;
                }

                ComputeItemRow(billItem.SerialNo);
            }
            ComputeBillLevelTotal();
        }

        /// <summary>
        /// Works out the redemption value and tells whether the bill's net total covers it. Despite
        /// the method's name, it returns true when the sale amount is at least the redemption and
        /// false when the redemption is larger.
        /// </summary>
        public bool IsCapillaryRedemptionAmountGreaterThanSaleAmount(out decimal saleAmount, out decimal redemptionAmount)
        {
            bool isPercentageRedemptionType = false;
            decimal discountFactor = (_tpCRMRedFactor.HasValue) ? _tpCRMRedFactor.Value : 0;

            // Redemption type "P" is handled as a fixed amount. Type "C" is a percentage only when
            // the coupon type is "P". Any other combination falls back to a fixed amount equal to
            // the factor.
            if (_tpCRMRedType.Trim().ToUpper() == "P")
                isPercentageRedemptionType = false;
            else if (_tpCRMRedType.Trim().ToUpper() == "C")
            {
                if (_tpCRMCouponType.Trim().ToUpper() == "A")
                    isPercentageRedemptionType = false;
                else if (_tpCRMCouponType.Trim().ToUpper() == "P")
                    isPercentageRedemptionType = true;
            }

            // The sum runs over every row, so returns lower saleAmount through their negative
            // NetAmt. The NetAmt <> 0 filter does not change the total.
            saleAmount = ToDecimal(_posBillItems.Compute("Sum(NetAmt)", "NetAmt <> 0"));
            if (isPercentageRedemptionType)
                _capillaryDiscountAmount = (saleAmount * discountFactor) / 100;
            else
                _capillaryDiscountAmount = discountFactor;

            // redemptionAmount is reported before the check. Example: a fixed 600 against a sale
            // of 500 returns false with redemptionAmount 600, while the stored discount amount is
            // set to 0. A 10% coupon on 500 gives 50 and returns true.
            redemptionAmount = _capillaryDiscountAmount;

            if (saleAmount < _capillaryDiscountAmount)
            {
                _capillaryDiscountAmount = 0;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Spreads a loyalty discount over the rows with positive Qty in proportion to their
        /// IGrossAmt, then recomputes each row and the bill totals. An amount of zero changes
        /// nothing, not even existing LPDiscountAmt values.
        /// </summary>
        private void ComputeCapillaryDiscount(decimal discountAmount)
        {
            if ((discountAmount) == 0)
                return;

            decimal totalDistributedDiscountAmt = 0;
            decimal itemWiseRowDiscAmt = 0;
            int maxPOSBillItemSerial;

            using (BypassAuthorizationChecks)
            {
                // This assigns the bill-level IGrossAmt property, not a local variable. The sum
                // covers rows with no reference, ad hoc returns included. The serial that takes
                // the remainder is the highest one among positive-Qty rows with no reference.
                IGrossAmt = ToDecimal(_posBillItems.Compute("Sum(IGrossAmt)", "RefPOSBillItemId is null"));
                maxPOSBillItemSerial = DBValueToCLRConverter.ToInt(_posBillItems.Compute("Max(SerialNo)", "RefPOSBillItemId is null and Qty > 0"), 0);

                totalDistributedDiscountAmt = 0;
                itemWiseRowDiscAmt = 0;

                foreach (POSBillItemCollection.POSBillItem posBillItem in _posBillItems.Rows)
                {
                    // Only positive quantity rows receive loyalty discount; the highest serial
                    // among them takes the remainder.
                    if (posBillItem.Qty <= 0)
                        continue;

                    if (posBillItem.Qty > 0)
                    {
                        posBillItem.LPDiscountAmt = 0;
                    }

                    // Example: a discount of 100 over rows with IGrossAmt 100 (serial 1) and 200
                    // (serial 2), a total of 300. Serial 1 gets 33.3333…, and serial 2 gets 100
                    // minus that, so the shares add up to exactly 100.
                    if (posBillItem.SerialNo != maxPOSBillItemSerial)
                    {
                        if (IGrossAmt > 0)
                            posBillItem.LPDiscountAmt = ToDecimal(discountAmount) * (ToDecimal(posBillItem.IGrossAmt) / ToDecimal(IGrossAmt));
                        else
                        { }
                        totalDistributedDiscountAmt += posBillItem.LPDiscountAmt;
                    }
                    else
                    {
                        // The remainder is taken from whatever has been handed out so far. This
                        // relies on the highest-serial row being reached last in table order.
                        itemWiseRowDiscAmt = ToDecimal(discountAmount) - totalDistributedDiscountAmt;
                        posBillItem.LPDiscountAmt = itemWiseRowDiscAmt;
                    }

                    posBillItem.DiscountAmt = ToDecimal(posBillItem.IDiscountAmt) + ToDecimal(posBillItem.LPDiscountAmt) + ToDecimal(posBillItem.MDiscountAmt);
                    posBillItem.NetAmt = ToDecimal(posBillItem.GrossAmt) - ToDecimal(posBillItem.DiscountAmt);
                    // DiscountAmt and NetAmt are set here first, but ComputeItemRow then works out
                    // both again from the new LPDiscountAmt.
                    this.ComputeItemRow(posBillItem.SerialNo);
                }

                ComputeBillLevelTotal();
            }
        }

        /// <summary>
        /// Spreads a reward discount over the lines eligible for bill discount in proportion to
        /// their MGrossAmt. An amount of zero instead clears that discount from the items. Unlike
        /// the loyalty routine above, this one does not call ComputeBillLevelTotal afterwards.
        /// </summary>
        private void ComputeEasyRewardsDiscount(decimal discountAmount)
        {
            if ((discountAmount) == 0)
            {
                ClearEasyRewardzBillDiscountFromItems();
                return;
            }

            decimal totalDistributedDiscountAmt = 0;
            decimal itemWiseRowDiscAmt = 0;
            int maxPOSBillItemSerial;
            decimal totalMGrossAmt = 0;

            using (BypassAuthorizationChecks)
            {
                // The discount cannot be larger than the eligible MGrossAmt total. A request of
                // 100 against a total of 80 is cut to 80. When the total is negative and its size
                // is below the request, the signed negative total is used.
                totalMGrossAmt = ToDecimal(_posBillItems.Compute("Sum(MGrossAmt)", "RefPOSBillItemId is null and IsBillDiscountApplicable = 1"));
                discountAmount = Math.Abs(totalMGrossAmt) < discountAmount ? totalMGrossAmt : discountAmount;
                maxPOSBillItemSerial = DBValueToCLRConverter.ToInt(_posBillItems.Compute("Max(SerialNo)", "RefPOSBillItemId is null and IsBillDiscountApplicable = 1"), 0);

                totalDistributedDiscountAmt = 0;
                itemWiseRowDiscAmt = 0;

                foreach (POSBillItemCollection.POSBillItem posBillItem in _posBillItems.Rows)
                {
                    if (posBillItem.IsBillDiscountApplicable == 0)
                        continue;

                    if (posBillItem.Qty > 0)
                    {
                        posBillItem.LPDiscountAmt = 0;
                    }

                    ItemSaleReturnStates itemSaleReturnState;
                    if ((posBillItem.IsRefPOSBillItemIdNull() || posBillItem.RefPOSBillItemId == 0))
                    {
                        if (posBillItem.Qty < 0)
                            itemSaleReturnState = ItemSaleReturnStates.ReturnAdhoc;
                        else
                            itemSaleReturnState = ItemSaleReturnStates.Sale;
                    }
                    else
                        itemSaleReturnState = ItemSaleReturnStates.ReturnAgainstBill;

                    // Return-against-bill rows are skipped after the positive-Qty reset, so their
                    // discounts stay as they were.
                    if (itemSaleReturnState == ItemSaleReturnStates.ReturnAgainstBill)
                    {
                        continue;
                    }

                    if (posBillItem.SerialNo != maxPOSBillItemSerial)
                    {
                        // The sign comes from the bill-level IGrossAmt property as it stands when
                        // this runs. A negative bill total makes every share negative, and
                        // IGrossAmt 0 leaves a non-remainder row's LPDiscountAmt as it was.
                        if (IGrossAmt < 0)
                            posBillItem.LPDiscountAmt = (0 - ToDecimal(discountAmount)) * (ToDecimal(posBillItem.MGrossAmt) / ToDecimal(totalMGrossAmt));
                        else if (IGrossAmt > 0)
                            posBillItem.LPDiscountAmt = (ToDecimal(discountAmount)) * (ToDecimal(posBillItem.MGrossAmt) / ToDecimal(totalMGrossAmt));
                        else
                        { }
                        totalDistributedDiscountAmt += posBillItem.LPDiscountAmt;
                    }
                    else
                    {
                        if (IGrossAmt < 0)
                        {
                            // The remainder row takes the signed total minus the shares already
                            // handed out, so the shares add up to exactly the requested amount.
                            itemWiseRowDiscAmt = (-1) * ToDecimal(discountAmount) - totalDistributedDiscountAmt;
                            posBillItem.LPDiscountAmt = itemWiseRowDiscAmt;
                        }
                        else
                        {
                            itemWiseRowDiscAmt = ToDecimal(discountAmount) - totalDistributedDiscountAmt;
                            posBillItem.LPDiscountAmt = itemWiseRowDiscAmt;
                        }
                    }

                    posBillItem.DiscountAmt = ToDecimal(posBillItem.IDiscountAmt) + ToDecimal(posBillItem.LPDiscountAmt) + ToDecimal(posBillItem.MDiscountAmt);
                    posBillItem.NetAmt = ToDecimal(posBillItem.GrossAmt) - ToDecimal(posBillItem.DiscountAmt);
                    this.ComputeItemRow(posBillItem.SerialNo);
                }
            }
        }



        #endregion

        #region Private Methods

        /// <summary>
        /// Removes every payment row of type CNR tied to a POS order (POSOrderId &gt; 0). Select
        /// returns an array, so removing rows from the table inside the loop does not affect the
        /// enumeration.
        /// </summary>
        public void ClearPOSOrderCreditNotes()
        {
            POSBillItemCollection.POSBillMOP[] totalPOSOrderCNR = (POSBillItemCollection.POSBillMOP[])_posBillMOPs.Select("MOPType = 'CNR' and POSOrderId > 0");
            using (this.BusinessCodeContext)
            {
                foreach (POSBillItemCollection.POSBillMOP credNote in totalPOSOrderCNR)
                    _posBillMOPs.Rows.Remove(credNote);
            }
        }




        /// <summary>
        /// Tells whether the last bill discount worked out by ComputeBillLevelDiscount exceeded the
        /// cap. The result depends on billDiscAmt as left by that method, and it is false when no
        /// cap is set.
        /// </summary>
        public bool IsBillDiscOverriddenByMaxDiscAmt()
        {
            if ((maxDiscAmt != null) && (billDiscAmt > maxDiscAmt))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Spreads the bill-level discount in InvoiceDiscount over the eligible lines as
        /// MDiscountAmt, then recomputes each line. Lines that qualify have no reference, have
        /// IsBillDiscountApplicable set and have a non-zero gross. Nothing happens when no invoice
        /// discount is set.
        /// </summary>
        private void ComputeBillLevelDiscount()
        {
            if (!this.InvoiceDiscount.HasValue)
                return;

            using (BypassAuthorizationChecks)
            {
                // The totals are worked out only over eligible lines with no reference, and the
                // shares below are proportions of this IGrossAmt total.
                GrossAmt = ToDecimal(_posBillItems.Compute("Sum(GrossAmt)", "RefPOSBillItemId is null and IsBillDiscountApplicable = 1"));
                IGrossAmt = ToDecimal(_posBillItems.Compute("Sum(IGrossAmt)", "RefPOSBillItemId is null and IsBillDiscountApplicable = 1"));

                // A bill below the minimum value loses its bill discount. Otherwise any configured
                // cap is copied into MaxDiscountAmt.
                if (minimumBillValue != null && IGrossAmt < minimumBillValue)
                    ClearBillLevelDiscount();
                else
                {
                    if (maxDiscAmt != null)
                        MaxDiscountAmt = Convert.ToDecimal(maxDiscAmt);
                }

                // A zero eligible total cannot be divided among the lines, so the bill discount
                // information is removed from them and the method stops.
                if (IGrossAmt == 0)
                {
                    ClearBillDiscountInformationFromItems();
                    return;
                }
                // Lines with zero gross take no part in the spread, so their bill, loyalty and
                // total discounts and their net are zeroed directly.
                POSBillItemCollection.POSBillItem[] arr = (POSBillItemCollection.POSBillItem[])_posBillItems.Select("GrossAmt = 0");
                foreach (POSBillItemCollection.POSBillItem zeroGrossItem in arr)
                {
                    zeroGrossItem.MDiscountAmt = 0;
                    zeroGrossItem.DiscountAmt = 0;
                    zeroGrossItem.NetAmt = 0;
                    zeroGrossItem.LPDiscountAmt = 0;
                }



                int maxPOSBillItemSerial;
                // The remainder line is the highest serial among the eligible non-zero-gross
                // lines. The line loop below visits only GrossAmt <> 0 rows to match.
                maxPOSBillItemSerial = DBValueToCLRConverter.ToInt(_posBillItems.Compute("Max(SerialNo)", "RefPOSBillItemId is null and IsBillDiscountApplicable = 1 and GrossAmt <> 0"), 0);
                decimal totalDistributedDiscountAmt = 0;
                decimal itemWiseRowDiscAmt = 0;

                foreach (POSBillItemCollection.POSBillItem posBillItem in _posBillItems.Select("GrossAmt <> 0"))
                {
                    if (posBillItem.IsBillDiscountApplicable == 0)
                    {
                        continue;
                    }

                    ItemSaleReturnStates itemSaleReturnState;
                    if ((posBillItem.IsRefPOSBillItemIdNull() || posBillItem.RefPOSBillItemId == 0))
                    {
                        if (posBillItem.Qty < 0)
                            itemSaleReturnState = ItemSaleReturnStates.ReturnAdhoc;
                        else
                            itemSaleReturnState = ItemSaleReturnStates.Sale;
                    }
                    else
                    {
                        itemSaleReturnState = ItemSaleReturnStates.ReturnAgainstBill;
                        continue;
                    }

                    // LPDiscountAmt is kept while _insideResolvePromo is set. Otherwise the bill
                    // discount run wipes it.
                    if (!_insideResolvePromo)
                        posBillItem.LPDiscountAmt = 0;
                    posBillItem.MDiscountDesc = InvoiceDiscount.DiscountDesc;
                    posBillItem.MDiscountBasis = InvoiceDiscount.Basis;
                    posBillItem.MDiscountFactor = ToDecimal(InvoiceDiscount.Factor);
                    // The bill discount is worked out as an amount to compare with the cap:
                    // the factor itself for amount basis, a percentage of IGrossAmt otherwise.
                    billDiscAmt = InvoiceDiscount.Basis == "A" ? ToDecimal(InvoiceDiscount.Factor) : (IGrossAmt * ToDecimal(InvoiceDiscount.Factor)) / 100;


                    // When the cap applies, the cap amount is spread instead of the full discount.
                    // Example: IGrossAmt 1000 at 20% gives a billDiscAmt of 200. Against a cap of
                    // 150, rows of 400 and 600 (the 600 being the remainder row) get 60 and 90.
                    if (maxDiscAmt != null && billDiscAmt > maxDiscAmt)
                    {
                        // This test, like the factor test below, depends only on bill totals. It
                        // therefore fires on the first eligible line, before any MDiscountAmt
                        // share is assigned.
                        if (maxDiscAmt > Math.Abs(IGrossAmt))
                        {
                            ClearBillDiscountInformationFromItems();
                            return;
                        }

                        if (posBillItem.SerialNo != maxPOSBillItemSerial)
                        {
                            if (IGrossAmt < 0)
                            {
                                posBillItem.MDiscountAmt = (0 - ToDecimal(maxDiscAmt)) * (ToDecimal(posBillItem.IGrossAmt) / ToDecimal(IGrossAmt));
                            }
                            else if (IGrossAmt > 0)
                            {
                                posBillItem.MDiscountAmt = ToDecimal(maxDiscAmt) * (ToDecimal(posBillItem.IGrossAmt) / ToDecimal(IGrossAmt));
                            }
                            else
                            { }
                            totalDistributedDiscountAmt += posBillItem.MDiscountAmt;
                        }
                        else
                        {
                            if (IGrossAmt < 0)
                            {
                                itemWiseRowDiscAmt = (-1) * ToDecimal(maxDiscAmt) - totalDistributedDiscountAmt;
                                posBillItem.MDiscountAmt = itemWiseRowDiscAmt;
                            }
                            else
                            {
                                itemWiseRowDiscAmt = ToDecimal(maxDiscAmt) - totalDistributedDiscountAmt;
                                posBillItem.MDiscountAmt = itemWiseRowDiscAmt;
                            }
                        }
                    }
                    else
                    {
                        if (InvoiceDiscount.Basis == "A")
                        {
                            // An amount-basis discount larger than the absolute eligible total is
                            // dropped from all lines rather than spread.
                            if (InvoiceDiscount.Factor > Math.Abs(IGrossAmt))
                            {
                                ClearBillDiscountInformationFromItems();
                                return;
                            }
                            if (posBillItem.SerialNo != maxPOSBillItemSerial)
                            {
                                if (IGrossAmt < 0)
                                {
                                    posBillItem.MDiscountAmt = (0 - ToDecimal(InvoiceDiscount.Factor)) * (ToDecimal(posBillItem.IGrossAmt) / ToDecimal(IGrossAmt));
                                }
                                else if (IGrossAmt > 0)
                                {
                                    posBillItem.MDiscountAmt = ToDecimal(InvoiceDiscount.Factor) * (ToDecimal(posBillItem.IGrossAmt) / ToDecimal(IGrossAmt));
                                }
                                else
                                { }
                                totalDistributedDiscountAmt += posBillItem.MDiscountAmt;
                            }
                            else
                            {
                                if (IGrossAmt < 0)
                                {

                                    itemWiseRowDiscAmt = (-1) * ToDecimal(InvoiceDiscount.Factor) - totalDistributedDiscountAmt;
                                    posBillItem.MDiscountAmt = itemWiseRowDiscAmt;
                                }
                                else
                                {
                                    // On a positive bill, the remainder line gets what is left of
                                    // the factor. If the earlier shares already reach the factor,
                                    // it gets 0 rather than a negative amount.
                                    if (totalDistributedDiscountAmt < InvoiceDiscount.Factor)
                                    {
                                        itemWiseRowDiscAmt = ToDecimal(InvoiceDiscount.Factor) - totalDistributedDiscountAmt;
                                        posBillItem.MDiscountAmt = itemWiseRowDiscAmt;
                                    }
                                    else
                                    {
                                        posBillItem.MDiscountAmt = 0;
                                    }
                                }
                            }
                        }
                        else if (InvoiceDiscount.Basis == "P")
                        {
                            // Percentage basis needs no remainder: each line takes the factor as a
                            // percentage of its own IGrossAmt. Ad hoc returns always get a
                            // negative amount, so -200 at 10% gives -20.
                            if (itemSaleReturnState == ItemSaleReturnStates.ReturnAdhoc)
                                posBillItem.MDiscountAmt = (-1) * Math.Abs(ToDecimal(posBillItem.IGrossAmt) * (ToDecimal(posBillItem.MDiscountFactor) / 100));
                            else if (itemSaleReturnState == ItemSaleReturnStates.Sale)
                                posBillItem.MDiscountAmt = (ToDecimal(posBillItem.IGrossAmt) * (ToDecimal(posBillItem.MDiscountFactor) / 100));
                            else if (itemSaleReturnState == ItemSaleReturnStates.ReturnAgainstBill)
                            {

                            }


                        }
                    }


                    // A null LPDiscountAmt counts as 0 in the total discount.
                    decimal lpDiscountAmt = posBillItem.IsLPDiscountAmtNull() ? 0 : posBillItem.LPDiscountAmt;
                    posBillItem.DiscountAmt = ToDecimal(posBillItem.IDiscountAmt) + ToDecimal(posBillItem.MDiscountAmt) + lpDiscountAmt;
                    posBillItem.NetAmt = ToDecimal(posBillItem.GrossAmt) - ToDecimal(posBillItem.DiscountAmt);

                    // MGrossAmt is set here from magnitudes only. ComputeItemRow, called next,
                    // sets it again with the sign that fits the line kind.
                    posBillItem.MGrossAmt = Math.Abs(ToDecimal(posBillItem.IGrossAmt)) - Math.Abs(ToDecimal(posBillItem.MDiscountAmt));
                    ComputeItemRow(posBillItem.SerialNo);

                }
            }
        }
        #endregion
    }
}
