/*
 * Links a customer's bill to their pending POS orders, checks invoice-level rules, and keeps
 * payment rows in step for gift vouchers, loyalty redemptions and counted denominations. Order
 * set-off has two passes. SetOffPOSOrderItems links unlinked bill lines to a single pending order
 * line and copies that line's rate and salesperson onto them. SetOffPOSOrderCreditNotes works on
 * lines that already carry an order link, such as those the first pass set, and spreads order
 * credit notes over copies of the tendered credit-note payment row. Voucher methods keep the
 * scanned-voucher table and the GVH payment row agreeing. UpdateMOPCount depends on GetMOPs having
 * cached the session's MOP rows first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Security.Business;
using VeldeBex.Security.DataAccess;
using IXLEDEX.Common;
using IXLEDEX.POS.Invoice.Business.Validators;
using IXLEDEX.POS.Invoice.DataAccess;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.POS.Terminal.DataAccess;
using POSBillItemCollection = IXLEDEX.POS.Invoice.Business.POSBillItemCollection;
using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using System.Linq;

namespace IXLEDEX.POS.Invoice.Business
{
    public partial class InvoiceModel : RootBusinessObjectBase, IInvoice
    {
        #region Methods

        #region SetOff/Adjustments Methods
        /// <summary>
        /// Links positive, unlinked bill lines to the customer's pending order lines for the same
        /// item. Items that have more than one pending order line are returned in the first
        /// dictionary. Items whose bill quantity would go over the order's pending quantity are
        /// returned in the second. Both dictionaries are keyed by bill line SerialNo, with the
        /// ItemId as the value. All other matched lines get the order's ids, rate and salesperson.
        /// </summary>
        public void SetOffPOSOrderItems(out Dictionary<Int32, string> orderItemsWithMultiplePendingOrders, out Dictionary<Int32, string> orderItemsWithExcessQtyIssued)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin SetOffPOSOrderItems"));
            // Both out dictionaries are created before any early return, so a caller always
            // receives empty dictionaries rather than nulls when nothing is set off.
            orderItemsWithMultiplePendingOrders = new Dictionary<int, string>();
            orderItemsWithExcessQtyIssued = new Dictionary<Int32, string>();

            // With no customer on the bill there are no pending orders to look up, so nothing is
            // linked or reported.
            if (_customer.HasValue == false)
                return;

            // Without the POSOrder execute permission the method returns quietly, and both
            // dictionaries stay empty.
            if (IsExecuteAllowed("POSOrder") == false)
                return; //No permission to set off orders with invoices.


            // Only lines with no order link and a positive quantity are candidates. Lines that
            // already carry an order link and negative (return) lines are never relinked here.
            POSBillItemCollection.POSBillItem[] itemsTobeSetOff = (POSBillItemCollection.POSBillItem[])_posBillItems.Select("POSOrderItemId IS NULL  AND Qty > 0");
            if (itemsTobeSetOff.Length == 0)
                return;

            // Groups the candidate lines by ItemId, so that each item appears only once in the
            // list sent to the database.
            var itemWiseQuantity = (from b in itemsTobeSetOff.AsEnumerable()
                                    group b by b.Field<string>("ItemId") into grouped
                                    select new
                                    {
                                        ItemId = grouped.Key,
                                        BillQty = grouped.Sum(x => x.Field<decimal>("Qty"))
                                    });

            // Builds a quoted, comma-separated id list. For items A1 and B2 the loop gives "'A1',
            // 'B2', ". Trimming and TrimEnd then turn it into "'A1', 'B2'".
            string itemIds = "";
            foreach (var item in itemWiseQuantity)
                itemIds += "'" + item.ItemId + "', ";
            if (itemIds.Trim().EndsWith(","))
                itemIds = itemIds.Trim().TrimEnd(new char[] { ',' });

            // The first table returned holds one row per pending order line for these items and
            // this customer. The loop below reads its ItemId, POSOrderId, POSOrderItemId,
            // OrderPendingQty, Rate, SalesPersonId, SalesPersonName and POSOrderNo columns.
            DataTable dtCustomerWisePendingOrderItems = _DAL.GetPendingOrderQuantities(itemIds, _customer.CustomerId).Tables[0];

            //Step 1: check for items that multiple pending orders
            //If itemID is a key in the dictionary above, then it has multiple pending orders. Cannot set-off because we cannot decide which item should be set-off under what order
            var itemsWithMultiplePendingOrders = from b in dtCustomerWisePendingOrderItems.AsEnumerable()
                                                 group b by b.Field<string>("ItemId") into grouped
                                                 where grouped.Count() > 1
                                                 select new
                                                 {
                                                     ItemId = grouped.Key,
                                                     OrderCount = grouped.Count()
                                                 };

            // Every unlinked positive bill line of an ambiguous item is recorded by SerialNo. The
            // main loop uses this dictionary's values to skip those items.
            var tenderedItemsListWithMultiplePendingOrders = new Dictionary<int, string>();
            foreach (var item in itemsWithMultiplePendingOrders)
            {
                POSBillItemCollection.POSBillItem[] newOrderItemsTobeSetOff = (POSBillItemCollection.POSBillItem[])_posBillItems.Select("ItemId = '" + item.ItemId + "' and POSOrderItemId IS NULL AND Qty > 0");
                foreach (POSBillItemCollection.POSBillItem newOrderItem in newOrderItemsTobeSetOff)
                    tenderedItemsListWithMultiplePendingOrders.Add(newOrderItem.SerialNo, newOrderItem.ItemId);
            }
            orderItemsWithMultiplePendingOrders = tenderedItemsListWithMultiplePendingOrders;

            //We can set-off items one by one only when there is just one pending order (without considering the tendering quantities)
            var oldOrderItemsWithExcessQtyIssued = new Dictionary<Int32, string>();
            decimal orderTotalPendingQty = Convert.ToDecimal("0.00");
            int orderItemId = 0;
            decimal currentPendingQty = Convert.ToDecimal("0.00");

            // At this point each remaining row is the only pending order line for its item, so all
            // unlinked lines of that item can be attached to it.
            foreach (DataRow row in dtCustomerWisePendingOrderItems.Rows)
            {
                // Skip if multiple pending orders with the same item
                // This prevents exceeding qty being issued.
                if (tenderedItemsListWithMultiplePendingOrders.ContainsValue(row["ItemId"].ToString()))
                    continue;

                //POS Order could be locked in a different terminal, so skip the items in this order
                try
                {
                    // If Lock throws on the order id, for example because another terminal holds
                    // the order, the exception is swallowed and the row is skipped. Its bill lines
                    // then stay unlinked and appear in neither output dictionary.
                    Lock(DBValueToCLRConverter.ToInt(row["POSOrderId"], 0));
                }
                catch (Exception ex)
                {
                    continue;
                }

                string itemId = DBValueToCLRConverter.ToString(row["ItemId"], "");
                orderItemId = DBValueToCLRConverter.ToInt(row["POSOrderItemId"], 0);
                orderTotalPendingQty = DBValueToCLRConverter.ToDecimal(row["OrderPendingQty"], 0.00m);

                //Get tendered qty as order not same against multiple orders
                decimal billQty = 0.00m;
                decimal orderQty = 0.00m;
                // billQty adds up the unlinked lines of the item with any non-zero quantity, so
                // negatives reduce it. orderQty adds up lines already linked to this order line.
                // Compute returns DBNull when no row matches, which is mapped to zero below.
                var bQty = _posBillItems.Compute("SUM(Qty)", "Qty <> 0 AND ItemId = '" + itemId + "' AND POSOrderItemId IS NULL");
                var oQty = _posBillItems.Compute("SUM(Qty)", "Qty <> 0 AND ItemId = '" + itemId + "' AND POSOrderItemId > 0 AND (POSOrderItemId = " + orderItemId + ")");
                billQty = (bQty == null || bQty == DBNull.Value) ? 0.00m : (decimal)bQty;
                orderQty = (oQty == null || oQty == DBNull.Value) ? 0.00m : (decimal)oQty;

                // Worked example: the order has 5 pending, the bill has 3 unlinked and 2 already
                // linked. That totals 5, which is not over 5, so the 3 are linked. With 4 unlinked
                // the total is 6, which exceeds 5, so the item is reported instead.
                currentPendingQty = billQty + orderQty;

                if (currentPendingQty > orderTotalPendingQty)
                {
                    // If the lines already linked use up the whole pending quantity, the extra
                    // unlinked lines are left as they are and are not reported as excess.
                    if (orderQty == orderTotalPendingQty)
                        continue; // Skip this item if the order qty is full witheld from the bill
                    POSBillItemCollection.POSBillItem[] newOrderItemsTobeSetOff = (POSBillItemCollection.POSBillItem[])_posBillItems.Select("ItemId = '" + itemId + "' and POSOrderItemId IS NULL AND Qty > 0");
                    foreach (POSBillItemCollection.POSBillItem newOrderItem in newOrderItemsTobeSetOff)
                        oldOrderItemsWithExcessQtyIssued.Add(newOrderItem.SerialNo, newOrderItem.ItemId);
                }
                else
                {
                    // Every positive unlinked line of the item is linked to this one order line.
                    // Once a line is linked, it no longer matches the POSOrderItemId IS NULL
                    // filters.
                    POSBillItemCollection.POSBillItem[] newOrderItemsTobeSetOff = (POSBillItemCollection.POSBillItem[])_posBillItems.Select("POSOrderItemId IS NULL AND Qty > 0 AND ItemId = '" + itemId + "'");
                    using (BypassAuthorizationChecks)
                    {
                        foreach (POSBillItemCollection.POSBillItem newOrderItem in newOrderItemsTobeSetOff)
                        {
                            // A SalesPersonId of zero or DBNull on the order clears the line's
                            // salesperson. Any other value overwrites it with the order's id and
                            // name.
                            if (DBValueToCLRConverter.ToInt(row["SalesPersonId"], 0) == 0)
                            {
                                newOrderItem.SetSalesPersonIdNull();
                                newOrderItem.SetSalesPersonNameNull();
                            }
                            else
                            {
                                newOrderItem.SalesPersonId = DBValueToCLRConverter.ToInt(row["SalesPersonId"], 0);
                                newOrderItem.SalesPersonName = DBValueToCLRConverter.ToString(row["SalesPersonName"], "");
                            }
                            // The order's rate replaces both RSP and ESP, and BasicAmt is
                            // recomputed from it. For example, rate 250 times Qty 2 gives 500.
                            newOrderItem.RSP = DBValueToCLRConverter.ToDecimal(row["Rate"], 0.00m);
                            newOrderItem.ESP = DBValueToCLRConverter.ToDecimal(row["Rate"], 0.00m);
                            newOrderItem.BasicAmt = newOrderItem.ESP * newOrderItem.Qty;

                            // When the row has no POSOrderId, the link columns are set to null
                            // through the Set...Null calls instead of being filled.
                            int? posOrderId = DBValueToCLRConverter.ToNullableInt(row["POSOrderId"]);

                            if (posOrderId != null)
                            {
                                newOrderItem.POSOrderId = posOrderId.Value;
                                newOrderItem.POSOrderNo = DBValueToCLRConverter.ToString(row["POSOrderNo"], "");
                                newOrderItem.POSOrderItemId = DBValueToCLRConverter.ToInt(row["POSOrderItemId"], 0);
                                newOrderItem.OrderItemId = DBValueToCLRConverter.ToString(row["ItemId"], "");
                                newOrderItem.POSOrderItemRate = DBValueToCLRConverter.ToDecimal(row["Rate"], 0.00m);
                            }
                            else
                            {
                                newOrderItem.SetPOSOrderIdNull();
                                newOrderItem.SetPOSOrderNoNull();
                                newOrderItem.SetPOSOrderItemIdNull();
                                newOrderItem.SetItemIdNull();
                                newOrderItem.SetPOSOrderItemRateNull();
                            }
                        }
                    }
                }

            } // foreach

            orderItemsWithExcessQtyIssued = oldOrderItemsWithExcessQtyIssued;

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End SetOffPOSOrderItems"));

        }


        /// <summary>
        /// Spreads pending order credit notes over the bill in proportion to how much of each order
        /// this bill delivers. It first removes credit-note payments already tagged to an order. It
        /// then gets each order's pending value and deposit, works out a proposed adjustment, and
        /// uses credit notes greedily until that amount is covered. Each credit note used is
        /// recorded on a new copy of the first tendered CNR payment row.
        /// </summary>
        public void SetOffPOSOrderCreditNotes()
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin SetOffPOSOrderCreditNotes"));

            // These are CNR payment rows that already carry an order id, left over from an earlier
            // run.
            POSBillItemCollection.POSBillMOP[] orderTaggedCreditNoteMOPs = (POSBillItemCollection.POSBillMOP[])POSBillMOPs.Select("POSOrderId > 0 AND MOPType = 'CNR'");

            //Remove all invoice level CN tagging because we will follow current bill amount/current pending order against CN
            //Such tagged CNs get qty's as -1 and will not be passed to policy for adjustment
            foreach (POSBillItemCollection.POSBillMOP orderTaggedCreditNoteMOP in orderTaggedCreditNoteMOPs)
            {
                // This clearing happens before the customer and line checks, so tagged credit
                // notes are removed even when the method then returns with nothing to set off.
                RemoveCreditNotesWhileSetOff(orderTaggedCreditNoteMOP);
            }

            if (_customer.HasValue == false)
                return;

            // Only lines that already carry an order link take part. The item set-off pass above
            // is what normally sets these links.
            POSBillItemCollection.POSBillItem[] itemsTobeSetOff = (POSBillItemCollection.POSBillItem[])_posBillItems.Select("POSOrderItemId > 0  AND Qty > 0");
            if (itemsTobeSetOff.Length == 0)
                return; //Nothing to set off

            // Rows are ordered by POSBillMOPId, and the first is used only as the template that
            // CopyMOP duplicates for each credit note. Without a tendered CNR row, nothing is
            // adjusted.
            POSBillItemCollection.POSBillMOP[] tenderedBillCreditNoteMOPs = (POSBillItemCollection.POSBillMOP[])POSBillMOPs.Select("MOPType = 'CNR'", "POSBillMOPId");
            if (tenderedBillCreditNoteMOPs.Length == 0)
                return; //There must be ideally not more than one CN to be tendered to make set-off worthwhile

            POSBillItemCollection.POSBillMOP tenderedBillCreditNoteMOP = tenderedBillCreditNoteMOPs[0];


            // Works out the bill's value per order as the sum of Qty times POSOrderItemRate. For
            // example, 2 × 250 plus 1 × 100 gives 600 for that order.
            var orderWiseValue = (from b in itemsTobeSetOff.AsEnumerable()
                                  group b by new { POSOrderId = b.POSOrderId } into orderValues
                                  select new
                                  {
                                      POSOrderId = orderValues.Key.POSOrderId,
                                      BillOrderValue = orderValues.Sum(x => x.Qty * x.POSOrderItemRate)
                                  });

            // Builds an unquoted id list. Orders 101 and 102 become "101, 102" after the trailing
            // comma is trimmed.
            string posOrderIdList = "";
            foreach (var order in orderWiseValue)
                posOrderIdList += order.POSOrderId + ", ";
            if (posOrderIdList.Trim().EndsWith(","))
                posOrderIdList = posOrderIdList.Trim().TrimEnd(new char[] { ',' });

            // The returned table needs BillOrderValue and ProposedAdjustment columns besides
            // POSOrderId, PendingOrderValue and PendingDeposit. The loop writes the first two, and
            // the adjustment loop reads ProposedAdjustment back.
            DataTable dtPendingOrderValues = _DAL.GetPendingOrderValues(posOrderIdList).Tables[0];

            decimal posOrderPendingValue = new decimal(0.00);
            decimal posOrderPendingDeposit = new decimal(0.00);

            foreach (var order in orderWiseValue)
            {
                // An order the database did not return is skipped, and no adjustment is proposed
                // for it.
                DataRow[] orderValueRows = dtPendingOrderValues.Select("POSOrderId = " + order.POSOrderId);
                if (orderValueRows.Length == 0)
                    continue;

                posOrderPendingValue = DBValueToCLRConverter.ToDecimal(orderValueRows[0]["PendingOrderValue"], 0.00m);
                posOrderPendingDeposit = DBValueToCLRConverter.ToDecimal(orderValueRows[0]["PendingDeposit"], 0.00m);
                orderValueRows[0]["BillOrderValue"] = order.BillOrderValue;

                //If adjusted amount is same then do not calculate, just take that amount
                if (order.BillOrderValue == posOrderPendingValue)
                    orderValueRows[0]["ProposedAdjustment"] = posOrderPendingDeposit;
                else
                    orderValueRows[0]["ProposedAdjustment"]
                        = Math.Round((posOrderPendingDeposit / posOrderPendingValue) * order.BillOrderValue,
                                    0, MidpointRounding.AwayFromZero);
            }

            // Fetches the credit notes still pending against the same orders. If there are none,
            // the tagged credit notes removed above are not replaced.
            DataTable dtPendingCreditNotesAgainstOrders = _DAL.GetPendingCreditNotesAgainstOrders(posOrderIdList).Tables[0];
            if (dtPendingCreditNotesAgainstOrders.Rows.Count == 0)
                return; //No credit notes to adjust against


            // The loop goes over every returned order row. A row not matched in the loop above has
            // no ProposedAdjustment, reads as zero, and so breaks out at once.
            foreach (DataRow order in dtPendingOrderValues.Rows)
            {
                int posOrderId = DBValueToCLRConverter.ToInt(order["POSOrderId"], 0);

                DataRow[] orderCreditNotes = dtPendingCreditNotesAgainstOrders.Select("POSOrderId = " + posOrderId);
                if (orderCreditNotes.Length == 0)
                    continue; //no credit notes for adjustment


                decimal cnAmount = 0.00m;

                decimal cnToBeAdjustedAmount = DBValueToCLRConverter.ToDecimal(order["ProposedAdjustment"], 0.00m);
                int cnId = 0;
                // Credit notes are used in the order the database returned them. The loop stops as
                // soon as the proposed amount is fully covered.
                foreach (DataRow orderCreditNote in orderCreditNotes)
                {
                    cnId = DBValueToCLRConverter.ToInt(orderCreditNote["CNId"], 0);
                    if (cnToBeAdjustedAmount == 0.00m)
                        break; //no more sign of usable CN for this order

                    cnAmount = DBValueToCLRConverter.ToDecimal(orderCreditNote["PendingAmount"], 0.00m);

                    // Example: proposed 375 against notes of 200 and 300. The first note is used
                    // in full, leaving 175. The second is larger, so only 175 is taken from it and
                    // the remainder drops to zero. Each note gets its own copy of the template
                    // payment row.
                    if (cnToBeAdjustedAmount >= cnAmount)
                    {
                        //less pending amount on CN, hence use full CN amount and move to next CN
                        POSBillItemCollection.POSBillMOP newTenderedBillCreditNoteMOP = CopyMOP(tenderedBillCreditNoteMOP.POSBillMOPId);
                        AdjustCreditNoteInPart(newTenderedBillCreditNoteMOP.POSBillMOPId, cnId, cnAmount);
                        cnToBeAdjustedAmount -= cnAmount; //Reduce the amount as it has been adjusted
                    }
                    else
                    {
                        //pending amount is more, need to adjust exact amount (cnToBeAdjusted), so use single CN for this and bail out of loop                        
                        POSBillItemCollection.POSBillMOP newTenderedBillCreditNoteMOP = CopyMOP(tenderedBillCreditNoteMOP.POSBillMOPId);
                        AdjustCreditNoteInPart(newTenderedBillCreditNoteMOP.POSBillMOPId, cnId, cnToBeAdjustedAmount);
                        cnToBeAdjustedAmount = 0.00m; //Reset the amount to zero as it has been adjusted
                    }

                }
            }

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End SetOffPOSOrderCreditNotes"));
        }

        #endregion

        #region Invoice details validations
        /// <summary>
        /// Checks the invoice discount against two policy limits and passes back the discount as a
        /// percentage. The percentage is the factor itself for basis "P", or is derived from the
        /// amounts for basis "A". Any other basis returns true with a percentage of zero.
        /// </summary>
        public bool IsInvoiceDiscountValidAsPerPolicy(out decimal backCalculatedDiscountPercentage)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin IsInvoiceDiscountValidAsPerPolicy"));
            try
            {
                // The "as decimal?" casts give null when a setting is absent or is not a decimal.
                // Comparing a decimal with a null nullable is always false, so a missing limit
                // never rejects a discount.
                decimal? maxAllowedInvoiceDiscPercentage = PolicySettingReader.Read("MaxAllowableDiscountPercent") as decimal?;
                decimal? maxAllowedInvoiceDiscAmt = PolicySettingReader.Read("MaxAllowableDiscountAmt") as decimal?;

                backCalculatedDiscountPercentage = 0.00m;

                if (InvoiceDiscount.Basis == "P")
                {
                    backCalculatedDiscountPercentage = InvoiceDiscount.Factor;
                    if (InvoiceDiscount.Factor > maxAllowedInvoiceDiscPercentage)
                        return false;

                    if (MDiscountAmt > maxAllowedInvoiceDiscAmt)
                        return false;
                }

                if (InvoiceDiscount.Basis == "A")
                {
                    // Derives the percentage from the amounts. A discount of 150 on a gross of
                    // 1500 gives 10.
                    backCalculatedDiscountPercentage = MDiscountAmt / IGrossAmt * 100;
                    if (MDiscountAmt > maxAllowedInvoiceDiscAmt)
                        return false;


                    if (backCalculatedDiscountPercentage > maxAllowedInvoiceDiscPercentage)
                        return false;

                }

                return true;
            }
            finally
            {
                // The end trace is in a finally block, so it is written on every return path and
                // also when an exception is thrown.
                _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End IsInvoiceDiscountValidAsPerPolicy"));
            }

        }

        /// <summary>
        /// In pick-and-pack mode only, finds delivery slips attached to the bill that no bill line
        /// refers to. Each one is returned as DeliverySlipId to SlipNo. The result is true only
        /// when at least one such slip exists.
        /// </summary>
        public bool IsExtraDeliverySlipTagged(out Dictionary<Int32, string> extraDeliverySlips)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin IsExtraDeliverySlipTagged"));
            try
            {
                extraDeliverySlips = new Dictionary<int, string>();
                if (_currentTerminal.POSMode == NPOS.Types.Terminal.POSMode.PickAndPack)
                {
                    foreach (POSBillItemCollection.POSBillDeliverySlipsRow billSlipRow in _posBillDeliverySlips)
                        if (_posBillItems.Select("DeliverySlipId = " + billSlipRow.DeliverySlipId).Length == 0)
                            extraDeliverySlips.Add(billSlipRow.DeliverySlipId, billSlipRow.SlipNo);

                    if (extraDeliverySlips.Count > 0)
                        return true;
                }
                return false;
            }
            finally
            {
                _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End IsExtraDeliverySlipTagged"));
            }
        }

        /// <summary>
        /// Thin pass-through to the data layer, with a trace of the promo code.
        /// </summary>
        public DataSet GetERCouponOfferData(string promoCode)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin GetERCouponOfferData for promoCode {0}"), promoCode);
            return _DAL.GetCouponOffer(promoCode);
        }

        /// <summary>
        /// Thin pass-through to the data layer for the coupon's assortment details.
        /// </summary>
        public DataSet GetERCouponAssortments(string POSPromo)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin GetERCouponAssortments for POSPromo {0}"), POSPromo);
            return _DAL.GetCouponAssortmentDetails(POSPromo);
        }

        #endregion

        #region Gift Voucher & Regd. discounts(EMR) methods

        /// <summary>
        /// Sets the tender of the first RED payment row to the loyalty benefit. The benefit is read
        /// from the EMR response setting or from the EasyRewardz settings, depending on which
        /// loyalty programme is active. If the matching setting is absent, nothing changes.
        /// </summary>
        public void AssignRedemptionAmount()
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin AssignRedemptionAmount"));

            if (this.ThirdPartyLoyalty == ThirdPartyLoyalty.EMR)
            {
                if (VeldeBex.AppContext.HasSettings<IXLEDEX.Common.EMRPointResponseData>("EMRPointResponseData"))
                {
                    decimal benefitValue = VeldeBex.AppContext.GetSetting<IXLEDEX.Common.EMRPointResponseData>("EMRPointResponseData").BenefitValue;
                    // A RED row must already exist, because indexing [0] on an empty result
                    // throws.
                    POSBillItemCollection.POSBillMOP[] rdMOPs = (POSBillItemCollection.POSBillMOP[])_posBillMOPs.Select("MOPType = 'RED'");
                    using (BypassAuthorizationChecks)
                    {
                        rdMOPs[0].Tender = benefitValue; //This causes the MOP to be re-balanced and the synthetic gift voucher to redimension
                    }
                }
            }
            else if (ThirdPartyLoyalty == IXLEDEX.POS.Invoice.Business.ThirdPartyLoyalty.ER)
            {
                if (VeldeBex.AppContext.HasSettings<IXLEDEX.Common.EasyRewardzSettings>("EasyRewardzSettings"))
                {
                    // The presence check is made on AppContext, but the values are taken from the
                    // instance that the Unity container resolves.
                    var eRSettings = VeldeBex.Unity.Instance.Resolve<IXLEDEX.Common.EasyRewardzSettings>();
                    decimal benefitValue = eRSettings.BenefitDiscountAmount;
                    POSBillItemCollection.POSBillMOP[] rdMOPs = (POSBillItemCollection.POSBillMOP[])_posBillMOPs.Select("MOPType = 'RED'");
                    using (BypassAuthorizationChecks)
                    {
                        rdMOPs[0].Tender = benefitValue; //This causes the MOP to be re-balanced and the synthetic gift voucher to redimension
                    }
                }
            }

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End AssignRedemptionAmount"));
        }

        /// <summary>
        /// Validates a scanned gift voucher and adds it to the redeemed-voucher table under the
        /// given payment row. Duplicate scans are rejected by voucher number. This method does not
        /// change the GVH payment row, and RemoveGiftVoucher and RedeemGiftVouchers recompute its
        /// tender and detail afterwards.
        /// </summary>
        public void AddGiftVoucher(int posBillMOPId, string gvNo)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin AddGiftVoucher for posBillMOPId {0}, gvNo {1}"), posBillMOPId, gvNo);

            //1. Validate for valid gift voucher
            string validationMessage = string.Empty;
            DataSet gvDetails = null;
            // CanRedeemGiftVoucher supplies both the failure message and the voucher details
            // dataset, and the code below reads the first row of its first table.
            if (!CanRedeemGiftVoucher(gvNo, out gvDetails, out validationMessage))
                throw new BLLException(validationMessage);

            // The duplicate check uses the number as typed. The new row stores the GVNo column
            // from the lookup instead.
            POSBillItemCollection.RedeemGVRow[] alreadyScanned = (POSBillItemCollection.RedeemGVRow[])_redeemedGvs.Select("GVNo = '" + gvNo + "'");
            if (alreadyScanned.Length > 0)
                throw new BLLException(string.Format("Gift voucher '{0}' has already been scanned.", gvNo));

            using (BusinessCodeContext)
            {
                //2.Extract data
                string gvLeavesId = "", gvLeavesNo = "", gvCategoryName = "";
                string gvBookletNo = "";
                decimal gvValue = 0.00m;
                DateTime? expiryDate = null, validUpto = null;
                int isRedeemed = 0;

                long dataVersion = 0;

                gvLeavesId = DBValueToCLRConverter.ToString(gvDetails.Tables[0].Rows[0]["GVLeavesId"], "");
                gvLeavesNo = DBValueToCLRConverter.ToString(gvDetails.Tables[0].Rows[0]["GVNo"], "");
                gvCategoryName = DBValueToCLRConverter.ToString(gvDetails.Tables[0].Rows[0]["GVCategoryName"], "");
                gvBookletNo = DBValueToCLRConverter.ToString(gvDetails.Tables[0].Rows[0]["GVBookletNo"], "");
                gvValue = DBValueToCLRConverter.ToDecimal(gvDetails.Tables[0].Rows[0]["Value"], 0.00m);
                expiryDate = DBValueToCLRConverter.ToNullableDateTime(gvDetails.Tables[0].Rows[0]["ExpiresOn"]);
                validUpto = DBValueToCLRConverter.ToNullableDateTime(gvDetails.Tables[0].Rows[0]["ValidUpto"]);
                isRedeemed = DBValueToCLRConverter.ToInt(gvDetails.Tables[0].Rows[0]["IsRedeemed"], 0);
                dataVersion = DBValueToCLRConverter.ToInt64(gvDetails.Tables[0].Rows[0]["DataVersion"], 0);

                //3. Add the redeemed GV to dataset
                POSBillItemCollection.RedeemGVRow redeemedGV = _redeemedGvs.NewRedeemGVRow();
                redeemedGV.POSBillMOPId = posBillMOPId;
                redeemedGV.GVLeavesId = gvLeavesId;
                redeemedGV.GVNo = gvLeavesNo;
                redeemedGV.GVCategoryName = gvCategoryName;
                redeemedGV.GVBookletNo = gvBookletNo;
                redeemedGV.Value = gvValue;
                if (expiryDate.HasValue)
                    redeemedGV.ExpiresOn = expiryDate.Value;
                else
                    redeemedGV.SetExpiresOnNull();

                if (validUpto.HasValue)
                    redeemedGV.ValidUpto = validUpto.Value;
                else
                    redeemedGV.SetValidUptoNull();

                redeemedGV.IsReedemed = isRedeemed;
                redeemedGV.DataVersion = dataVersion;
                _redeemedGvs.AddRedeemGVRow(redeemedGV);
            }

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End AddGiftVoucher"));
        }

        /// <summary>
        /// Removes one scanned voucher by number, then rebuilds the GVH payment row's tender and
        /// detail text from the vouchers that remain.
        /// </summary>
        public void RemoveGiftVoucher(string gvNo)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin AddGiftVoucher for gvNo {0}"), gvNo);
            if (string.IsNullOrEmpty(gvNo))
                throw new BLLException("No gift voucher is selected for removal from list. Please select a gift voucher.");

            POSBillItemCollection.RedeemGVRow[] existingGvs = (POSBillItemCollection.RedeemGVRow[])_redeemedGvs.Select("GVNo = '" + gvNo + "'");
            if (existingGvs.Length == 0)
                throw new BLLException(string.Format("No such gift voucher '{0}' exists.", gvNo));


            using (BusinessCodeContext)
            {
                _redeemedGvs.RemoveRedeemGVRow(existingGvs[0]);
            }

            //Update the GV redmption amounts
            decimal gvTotalAmount = 0.00m;
            string gvDetail = string.Empty;

            // When the last voucher is removed, the tender is set to zero and the detail is left
            // empty.
            if (GiftVouchers.Rows.Count == 0) //if no GVs in the list then reset the values below
            {
                gvTotalAmount = 0.00m;
                gvDetail = string.Empty;
            }
            else
            {
                // Only vouchers with a positive Value count toward the total. The detail lists
                // every voucher as number(value), for example "G1(500),G2(250)", with the final
                // comma removed.
                gvTotalAmount = ToDecimal(GiftVouchers.Compute("Sum(Value)", "Value > 0"));
                foreach (POSBillItemCollection.RedeemGVRow row in GiftVouchers)
                    gvDetail += DBValueToCLRConverter.ToString(row.GVNo, "") + "(" + DBValueToCLRConverter.ToString(row.Value, "0") + "),";
                gvDetail = gvDetail.Remove(gvDetail.LastIndexOf(','), 1);
            }

            // A GVH payment row must exist, because index [0] is written without a length check.
            POSBillItemCollection.POSBillMOP[] gvMops = (POSBillItemCollection.POSBillMOP[])_posBillMOPs.Select("MOPType = 'GVH'");
            using (BypassAuthorizationChecks)
            {
                gvMops[0].Tender = gvTotalAmount;
                gvMops[0].Detail = gvDetail;
            }

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End AddGiftVoucher"));
        }

        /// <summary>
        /// Checks that the web database can be reached, then writes the total and detail of all
        /// scanned vouchers onto the first GVH payment row.
        /// </summary>
        public void RedeemGiftVouchers()
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin RedeemGiftVouchers"));


            string validationMessage = string.Empty;
            if (!global::Common.DataSync.Business.SessionManager.ValidateWebDBConnection(out validationMessage))
                throw new BLLException("Tordarix EMR - Error \n\nProcessing response against your request failed. Reason:\n1. Your internet connection is down.\n2. Antivrus/firewall rules might be  blocking internet connectivity.\n3. The server is un-reachable.");

            // Requiring at least one voucher also ensures that the detail string has a comma for
            // the Remove call below.
            if (GiftVouchers.Rows.Count == 0)
                throw new BLLException("No gift voucher found for redemption.");

            //Update the GV redmption amounts
            decimal gvTotalAmount = 0.00m;
            string gvDetail = string.Empty;

            gvTotalAmount = ToDecimal(GiftVouchers.Compute("Sum(Value)", "Value > 0"));
            foreach (POSBillItemCollection.RedeemGVRow row in GiftVouchers)
                gvDetail += DBValueToCLRConverter.ToString(row.GVNo, "") + "(" + DBValueToCLRConverter.ToString(row.Value, "0") + "),";
            gvDetail = gvDetail.Remove(gvDetail.LastIndexOf(','), 1);

            POSBillItemCollection.POSBillMOP[] gvMops = (POSBillItemCollection.POSBillMOP[])_posBillMOPs.Select("MOPType = 'GVH'");
            using (BypassAuthorizationChecks)
            {
                gvMops[0].Tender = gvTotalAmount;
                gvMops[0].Detail = gvDetail;
            }

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End RedeemGiftVouchers"));
        }

        /// <summary>
        /// Clears a RED payment row that holds a redemption token. It releases the token's
        /// operation lock, then nulls the token id and detail and sets the tender to zero. A RED
        /// row with no token id is left as it is.
        /// </summary>
        public void RemoveRedemptionToken(int posBillMOPId)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin RemoveRedemptionToken for posBillMOPId {0}"), posBillMOPId);

            POSBillItemCollection.POSBillMOP[] mops = (POSBillItemCollection.POSBillMOP[])POSBillMOPs.Select("POSBillMOPId = " + posBillMOPId);
            if (mops.Length == 0)
                throw new BLLException(string.Format("Invalid POSBillMOPId '{0}' supplied.", posBillMOPId));

            // The type check ignores case because MOPType is upper-cased before comparing.
            if (mops[0].MOPType.ToUpper() != "RED")
                throw new BLLException(string.Format("This is not a Redemption Token payment mode. Cannot clear.", posBillMOPId));

            if (mops[0].IsLPRedemptionTokenIdNull() == false)
            {
                //Unlock the redemption token
                string operationKey = LockedDocumentTypes.LPRedemptionToken + "_" + mops[0].LPRedemptionTokenId;
                UnlockOperation(operationKey);
                //Remove any associated redemption token details - otherwise this can result in EMR redemption failure
                using (BypassAuthorizationChecks)
                {
                    mops[0].SetLPRedemptionTokenIdNull();
                    mops[0].Tender = decimal.Zero;
                    mops[0].SetDetailNull();
                }
            }

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End RemoveRedemptionToken"));
        }

        #endregion

        /// <summary>
        /// Writes the counted total to the first BelroZaMOP row for the MOP. Zero is stored as
        /// DBNull, so an empty count shows as blank. AcceptChanges drops the row's modified state.
        /// </summary>
        private void UpdateMOPValue(string MOPId, decimal value)
        {
            using (BypassAuthorizationChecks)
            {
                // The MOPId must already have a row in BelroZaMOP, because the first match is
                // written without a length check.
                DataRow[] dataRows = BelroZaMOP.Select("MOPId ='" + MOPId + "'");
                if (value == decimal.Zero)
                    dataRows[0]["Amount"] = DBNull.Value;
                else
                    dataRows[0]["Amount"] = value;
                BelroZaMOP.AcceptChanges();
            }
        }

        /// <summary>
        /// Replaces the denomination rows for one MOP with dtMOPCount and then writes their sum to
        /// BelroZaMOP.
        /// </summary>
        public void UpdateMOPCount(string MOPId, DataTable dtMOPCount)
        {
            using (BypassAuthorizationChecks)
            {
                using (BusinessCodeContext)
                {
                    // On first use, the table's schema is taken from the incoming count table.
                    // BelroZaMOPId is not filled in on this path.
                    if (BelroZaMOPCount == null || BelroZaMOPCount.Rows.Count == 0)
                    {
                        // Clone copies only the columns. Every incoming row is then imported,
                        // whatever its MOPId.
                        BelroZaMOPCount = dtMOPCount.Clone();
                        foreach (DataRow row in dtMOPCount.Rows)
                        {
                            BelroZaMOPCount.ImportRow(row);
                        }
                    }
                    else if (BelroZaMOPCount.Select("MOPId ='" + MOPId + "'").Count() > 0)
                    {
                        DataRow[] dataRows = BelroZaMOPCount.Select("MOPId ='" + MOPId + "'");
                        foreach (DataRow dataRow in dataRows)
                        {
                            BelroZaMOPCount.Rows.Remove(dataRow);
                            BelroZaMOPCount.AcceptChanges();
                        }

                        foreach (DataRow dataRow in dtMOPCount.Rows)
                        {
                            // Rows the caller marked Deleted are not imported on this path.
                            if (dataRow.RowState == DataRowState.Deleted)
                                continue;
                            Int32 BelroZaMOPId = 0;
                            // Each incoming row is stamped with the MOP's session BelroZaMOPId, or
                            // 0 when GetMOPs has not loaded that MOP. This also changes the
                            // caller's dtMOPCount.
                            DataRow[] _dataRows = _dtBelroZaMOP.Select("MOPId = '" + MOPId + "'");
                            if (_dataRows.Length > 0)
                                BelroZaMOPId = DBValueToCLRConverter.ToInt(_dataRows[0]["BelroZaMOPId"], 0);
                            dataRow["BelroZaMOPId"] = BelroZaMOPId;
                            BelroZaMOPCount.ImportRow(dataRow);
                        }

                    }
                    else
                    {
                        // For a MOP not yet present, incoming rows are appended as they are. They
                        // are not stamped with BelroZaMOPId and rows marked Deleted are not
                        // filtered out.
                        foreach (DataRow row in dtMOPCount.Rows)
                        {
                            BelroZaMOPCount.ImportRow(row);
                        }
                    }

                    if (dtMOPCount.Rows.Count > 0)
                    {
                        // The total written back is the sum of Amount over the caller's table. For
                        // example, counts worth 500 and 200 store 700, and an empty table stores
                        // zero, which UpdateMOPValue turns into DBNull.
                        decimal amount = DBValueToCLRConverter.ToDecimal(dtMOPCount.Compute("Sum(Amount)", ""), 0.00m);
                        UpdateMOPValue(MOPId, amount);

                    }
                    else
                        UpdateMOPValue(MOPId, decimal.Zero);
                }
            }
        }

        /// <summary>
        /// Caches the session's MOP rows for the BelroZaMOPId lookup in UpdateMOPCount, so this has
        /// to be called before counts are updated.
        /// </summary>
        public DataTable GetMOPs(Int32 sessionId)
        {
            DataTable dtMOPs = new DataTable();
            dtMOPs = _DAL.GetBelroZaMOPDet(sessionId).Tables[0];
            _dtBelroZaMOP = dtMOPs;
            return dtMOPs;
        }

        /// <summary>
        /// Loads the session's stored denomination counts from the first table the data layer
        /// returns, keeps them in _dtBelroZaMOPCount, and returns that same table.
        /// </summary>
        public DataTable GetBelroZaMOPCount(Int32 sessionId)
        {
            DataTable dtBelroZaMOPCount = new DataTable();
            dtBelroZaMOPCount = _DAL.GetBelroZaMOPCount(sessionId).Tables[0];
            _dtBelroZaMOPCount = dtBelroZaMOPCount;
            return dtBelroZaMOPCount;
        }
    }
    #endregion
}
