/*
 * Edits the lines of the bill being built and the parties attached to it. It changes quantity and
 * price, removes lines or whole delivery slips, flips a line between sale and return, tags or
 * clears the customer, updates print counts, and pulls the returnable lines of an earlier bill
 * into this one. Every method works on the shared typed tables _posBillItems, _posBillMOPs,
 * _posBillDeliverySlips and _applicablePromosInBill, plus the per-item price map _itemIdwiseESP.
 * Row writes happen inside BypassAuthorizationChecks or BusinessCodeContext scopes. Most edits
 * then recompute the line, then the bill-level discount, then the bill total, in that order, and
 * refresh the customer display. Return-bill and delivery-slip locks are keyed as the lock type
 * name, an underscore and the document id or slip number, and they are released under that same
 * key.
 */
using SortOrder = VeldeBex.Core.SortOrder;
using System;
using System.Collections.Generic;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types;
using VeldeBex.Security.Business;
using System.Diagnostics;
using System.Data;
using VeldeBex.Windows.Forms;
using System.Linq;
using System.Windows.Forms;
using IXLEDEX.Common;
using NPOS.Types.GST;
using NPOS.Types.Customer;
using NPOS.Types.ItemMaster;
using NPOS.Types.Terminal;

namespace IXLEDEX.POS.Invoice.Business
{
    public partial class InvoiceModel : RootBusinessObjectBase, IInvoice
    {
        /// <summary>
        /// Validates a new positive quantity and price for the line with this serial, writes them
        /// with the sign the line's mode requires, and recomputes the bill. The price-limit check
        /// runs before the zero-quantity exit, so an out-of-range price throws even when
        /// proposedQty is 0.
        /// </summary>
        public void UpdateItemQtyAndPrice(int itemSerial, decimal proposedQty, decimal price)
        {


            // DataTable.Select with a filter expression returns the matching rows, which are cast
            // to the typed row array.
            POSBillItemCollection.POSBillItem[] rows1 = (POSBillItemCollection.POSBillItem[])_posBillItems.Select("SerialNo = " + itemSerial);
            decimal currentEsp = rows1[0].ESP;

            // Reads the item master row for the line's item. Apostrophes in the id are doubled so
            // they stay inside the filter's string literal.
            DataSet item = _DAL.GetItems(null, new FilterCriteria("ItemId = '" + rows1[0].ItemId.Replace("'", "''") + "'"), null);
            // PriceChangeLimit is a percentage. A database null becomes 0, and 0 turns the range
            // check off.
            decimal pricechangelimit = VeldeBex.DBValueToCLRConverter.ToDecimal(item.Tables[0].Rows[0]["PriceChangeLimit"], 0.00M);

            if (pricechangelimit != 0.00M)
            {
                decimal Esp = 0;
                // The reference price is the ESP recorded for this item in _itemIdwiseESP. If no
                // entry exists, the method returns at once and neither quantity nor price changes.
                if (!this._itemIdwiseESP.TryGetValue(rows1[0].ItemId, out Esp))
                    return;
                // Worked example: Esp 200 and limit 10 give pricechangeper 20 and a range of 180
                // to 220. Both bounds are allowed; a price of 225 or 179.99 throws.
                decimal pricechangeper = Math.Round(((Esp * pricechangelimit) / 100), 2);
                Decimal EndRange = Math.Round((Esp + pricechangeper), 2);
                Decimal StartRange = Math.Round((Esp - pricechangeper), 2);

                if (price < StartRange || price > EndRange)
                {
                    // message is a class field, filled with the limit rounded to two places and
                    // the computed range before the exception is raised.
                    message = string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_PriceChangeLimit"), Math.Round(pricechangelimit, 2), StartRange, EndRange);
                    throw new BLLException(message);
                }
            }

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin UpdateItemQtyAndPrice() itemSerial {0} proposedQty {1} price {2}"), itemSerial, proposedQty, price);

            decimal purchasedQty = 0;
            decimal returnedQty = 0;
            decimal balanceQty = 0;

            // A zero quantity returns without touching the row, after the price check has already
            // run.
            if (proposedQty == 0)
                return;



            // This second lookup is where a missing serial is reported as an item not added.
            POSBillItemCollection.POSBillItem[] rows = (POSBillItemCollection.POSBillItem[])_posBillItems.Select("SerialNo = " + itemSerial);

            if (rows.Length == 0)
                throw new BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_ItemNotAdded")));

            // A missing or zero reference to an original bill line makes the line either a sale or
            // an adhoc return, chosen by the sign of its current quantity. Any other reference
            // makes it a return against a bill.
            ItemSaleReturnStates mode;
            if (rows[0].IsRefPOSBillItemIdNull() || rows[0].RefPOSBillItemId == 0)
            {
                if (rows[0].Qty < 0)
                    mode = ItemSaleReturnStates.ReturnAdhoc;
                else
                    mode = ItemSaleReturnStates.Sale;
            }
            else
                mode = ItemSaleReturnStates.ReturnAgainstBill;


            // Holds the signed quantity before the update. The return balance check uses it, and
            // ComputeReturnItemRow receives it as the previous value.
            decimal qty = rows[0].Qty;

            // When this policy is on, the quantity must be a whole multiple of the item's
            // SaleFactor. For example, a factor of 0.5 accepts 1.5 but rejects 1.25, because 1.25
            // % 0.5 is 0.25. A factor of 0 or null skips the check.
            if(Convert.ToBoolean(PolicySettingReader.Read("AcceptSaleFactorMultipleQty")))
            { 
                DataSet dsitem = _DAL.GetItems(null, new FilterCriteria("ItemId = '" + rows[0].ItemId.Replace("'", "''") + "'"), null);
                decimal itemsalefactor = VeldeBex.DBValueToCLRConverter.ToDecimal(dsitem.Tables[0].Rows[0]["SaleFactor"], 0.00M);

                if(itemsalefactor != 0 && proposedQty % itemsalefactor != 0)
                {
                    throw new BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_ItemQtyMultipleOfSalefactor"), itemsalefactor));

                }

            }

            // Callers pass the magnitude only. The sign is applied later from mode.
            if (proposedQty < 0.00M)
                throw new BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_ItemQuantityPositive")));


            // Only inventory items in Normal return mode get the return-balance and stock checks.
            if (rows[0].ReturnMode == (int)POSBillItemCollection.POSBillReturnMode.Normal && rows[0].ItemInfo.IsInventoryItem)
            {
                if (!rows[0].IsRefPOSBillItemIdNull())
                {
                    // Allowed return = reference balance - quantity already returned in this bill
                    // + this line's own current magnitude. For example, 10 - 4 + 3 = 9, so
                    // proposing 10 throws and reports 9.
                    purchasedQty = GetReferenceBillItemBalanceQty(rows[0].RefPOSBillItemId);
                    returnedQty = GetReturnedQtyInCurrentBill(rows[0].RefPOSBillItemId, rows[0].RefStoreCUID);
                    balanceQty = purchasedQty - returnedQty + Math.Abs(qty);
                    if (proposedQty > balanceQty)
                        throw new BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_ReturnQtyGreaterThanPurchasedQty"), balanceQty));
                }

                // Doing this if block so that Adhoc items are not validated for sufficient stock in hand...
                // In Sale mode...
                if (mode == ItemSaleReturnStates.Sale)
                {
                    // The stock check applies to sales only. Available = stock in hand - total
                    // scanned for the item in this bill + this line's current quantity. With stock
                    // 20, 8 scanned in total and this line at 5, available is 17, so 18 throws in
                    // Stop mode.
                    ItemStockInfo stockInfo = ItemStockInfo.Get(rows[0].BarCode, _currentTerminal.StockPoint.StockPointId);
                    decimal totalScannedQty = GetTotalQtyofScannedItemInCurrentBill(stockInfo.ItemId);
                    decimal availableStock = stockInfo.StockInHand - Math.Abs(totalScannedQty) + DBValueToCLRConverter.ToDecimal(rows[0].Qty, 0.00M);

                    string mode1 = string.Empty;
                    ItemInfo barcodeInfo = ItemInfo.Get(rows[0].BarCode);

                    // DeriveNegativeStockMode decides how a shortfall is handled. Only "Stop"
                    // rejects the quantity here.
                    mode1 = DeriveNegativeStockMode(barcodeInfo);

                    if (mode1 == "Stop")
                    {
                        if (availableStock < proposedQty)
                            throw new ItemInsufficientStockException(rows[0].BarCode, stockInfo.StockInHand, string.Format(VeldeBex.AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockGeneric"), availableStock));
                    }
                    else if (mode1 == "Ignore")
                    {

                    }


                }
            }

            // Quantity is stored signed: both return modes store the negative, so proposedQty 2 on
            // an adhoc return becomes -2.
            using (base.BypassAuthorizationChecks)
            {
                if (mode == ItemSaleReturnStates.ReturnAdhoc || mode == ItemSaleReturnStates.ReturnAgainstBill)
                    rows[0].Qty = -1 * proposedQty;
                else
                    rows[0].Qty = proposedQty;

            }
            // The failure reason is not used here. When CanEditPrice refuses, the quantity change
            // stands and the proposed price is not applied.
            string failureReason = string.Empty;
            if (CanEditPrice(rows[0].ItemInfo, itemSerial, price, true, out failureReason))
            {
                using (base.BypassAuthorizationChecks)
                {
                    // RSP and ESP both take the new price.
                    rows[0].RSP = price;
                    rows[0].ESP = price;
                }
            }

            // Lines with no reference are recomputed as ordinary lines. Against-bill lines go
            // through ComputeReturnItemRow with the new signed quantity and the quantity held
            // before the update.
            if (rows[0].IsRefPOSBillItemIdNull())
            {
                ComputeItemRow(itemSerial);
            }
            else
            {
                ComputeReturnItemRow(itemSerial, -1 * proposedQty, qty);
            }
            // The bill discount is computed before the total so the total includes it.
            ComputeBillLevelDiscount();
            ComputeBillLevelTotal();

            BuildVFDDisplayOnItemEntry(rows[0]);
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End UpdateItemQtyAndPrice"));
        }

        /// <summary>
        /// Removes every line flagged BillPromoGetItem by calling RemoveItem on each one, so each
        /// removal gets the same checks, lock releases and recomputation. SerialNo is read from the
        /// row at each pass rather than captured up front.
        /// </summary>
        public void RemoveBillPromoGetItems()
        {
            POSBillItemCollection.POSBillItem[] rows = (POSBillItemCollection.POSBillItem[])_posBillItems.Select("BillPromoGetItem = 1");

            foreach (POSBillItemCollection.POSBillItem row in rows)
            {
                RemoveItem(row.SerialNo);
            }
        }

        /// <summary>
        /// Removes one line by serial: it releases any locks tied to the line, drops promo and
        /// price-map entries for its item, deletes the row, then renumbers and recomputes the bill.
        /// </summary>
        public void RemoveItem(int itemSerial)
        {


            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin RemoveItem() itemSerial {0}"), itemSerial);

            POSBillItemCollection.POSBillItem[] rows = (POSBillItemCollection.POSBillItem[])_posBillItems.Select("SerialNo = " + itemSerial);

            if (rows.Length == 0)
                throw new BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_ItemNotAdded")));

            string failureReason = string.Empty;
            // In Order mode this refuses lines that came from a delivery slip.
            if (!CanRemoveItem(itemSerial, out failureReason))
                throw new BLLException(failureReason);

            POSBillItemCollection.POSBillItem itemToDelete = rows[0];

            // This is done for clearing the bill lock when null condition comes
            // in against return bill item removal
            POSBillItemCollection.POSBillItem[] tempbillrows = null;

            using (base.BusinessCodeContext)
            {
                // For an against-bill return line, the other lines from the same POSBillId are
                // counted before the delete. A count of 1 means this is the last one, so the
                // return-bill lock taken by ReturnAllItemsFromBill is released under the same key
                // format.
                if (!itemToDelete.IsRefPOSBillItemIdNull())
                {
                    tempbillrows = (POSBillItemCollection.POSBillItem[])_posBillItems.Select("POSBillId = " + itemToDelete.POSBillId);

                    if (tempbillrows.Length == 1)
                    {
                        string uniqueKey = ((LockedDocumentTypes)LOCKINGTYPE.RETURNBILL).ToString() + "_" + itemToDelete.POSBillId;
                        base.Unlock(uniqueKey);
                    }
                }

                // Lines that came from an order release that order's lock for this serial.
                if (!itemToDelete.IsPOSOrderIdNull())
                    UnLockPOSOrder(itemToDelete.POSOrderId, itemToDelete.SerialNo);

                tempbillrows = (POSBillItemCollection.POSBillItem[])_posBillItems.Select("ItemId = '" + itemToDelete.ItemId + "'");

                if (tempbillrows.Length != 0)
                {
                    // The sum still includes the line being removed. Only a sum of exactly 1 drops
                    // the item's applicable-promo row; for example, lines of 1 and 2 sum to 3 and
                    // the promo row stays.
                    decimal itemTotalQty = DBValueToCLRConverter.ToDecimal(_posBillItems.Compute("Sum(Qty)", "ItemId ='" + itemToDelete.ItemId + "'"), 0.0M);
                    if (itemTotalQty == 1)
                    {
                        DataRow[] rowItem = _applicablePromosInBill.Select("ItemId = '" + itemToDelete.ItemId + "'");

                        if (rowItem.Length != 0)
                            _applicablePromosInBill.Rows.Remove(rowItem[0]);
                    }
                }

                // Drops the item's reference price even if other lines of the same item remain. A
                // later UpdateItemQtyAndPrice on such a line, for an item with a price limit, then
                // returns without changing anything.
                _itemIdwiseESP.Remove(itemToDelete.ItemId);

                // DataRow.Delete marks the row deleted, or removes it outright if it was added and
                // never accepted. The steps above must read the row before this point.
                itemToDelete.Delete();
            }



            // Serials are renumbered before recomputing. The display goes back to idle only when
            // no rows remain.
            ReSequenceItems();
            ComputeBillLevelDiscount();
            ComputeBillLevelTotal();

            if (POSBillItems.Rows.Count == 0)
                BuildVFDDisplayOnIdle();

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End RemoveItem"));
        }

        /// <summary>
        /// Reports whether a line may be removed. Only Order mode is checked, where a missing
        /// serial or a delivery-slip line is refused; every other mode returns true.
        /// </summary>
        public bool CanRemoveItem(int itemSerial, out string failureReason)
        {
            failureReason = string.Empty;

            if (_currentTerminal.POSMode == POSMode.Order)
            {
                POSBillItemCollection.POSBillItem[] rows = (POSBillItemCollection.POSBillItem[])_posBillItems.Select("SerialNo = " + itemSerial);

                if (rows.Length == 0)
                {
                    failureReason = string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_ItemNotAdded"));
                    return false;
                }

                if (!rows[0].IsDeliverySlipIdNull())
                {
                    failureReason = "Delivery slip item cannot be removed.";
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only checks that at least one delivery slip is tagged to the bill.
        /// </summary>
        public bool CanRemoveDeliverySlip(out string failureReason)
        {
            failureReason = string.Empty;
            if (_posBillDeliverySlips.Rows.Count == 0)
            {
                failureReason = "No Delivery Slip is tagged to the bill, unable to proceed.";
                return false;
            }

            return true;
        }


        /// <summary>
        /// Detaches one delivery slip from the bill. It deletes every line carrying the slip id,
        /// removes the slip row, renumbers, releases the slip lock, recomputes totals, and empties
        /// the whole reference-price map.
        /// </summary>
        public void RemoveDeliverySlip(int deliverySlipId)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin RemoveDeliverySlip() deliverySlipId {0}"), deliverySlipId);

            Logger.LogToFile(string.Format("Going to remove delivery slip {0}. Current delivery slip count: {1}", deliverySlipId, _posBillDeliverySlips.Count));

            POSBillItemCollection.POSBillItem[] rows = (POSBillItemCollection.POSBillItem[])_posBillItems.Select("deliverySlipId = " + deliverySlipId);

            string failureReason = string.Empty;

            using (base.BusinessCodeContext)
            {
                foreach (POSBillItemCollection.POSBillItem row in rows)
                    row.Delete();
            }

            POSBillItemCollection.POSBillDeliverySlipsRow[] rowsDeliverSlips = (POSBillItemCollection.POSBillDeliverySlipsRow[])_posBillDeliverySlips.Select("deliverySlipId = " + deliverySlipId);

            // The slip number is read before the slip row is removed because the lock key is built
            // from it. The code assumes the slip id is present in _posBillDeliverySlips.
            string slipNo = rowsDeliverSlips[0].SlipNo;

            using (base.BusinessCodeContext)
            {
                // The slip row is detached with Rows.Remove, unlike the item rows, which are
                // marked with Delete.
                _posBillDeliverySlips.Rows.Remove(rowsDeliverSlips[0]);
            }
            Logger.LogToFile(string.Format("Delivery slip {0} is removed.  Current delivery slip count: {1}", deliverySlipId, _posBillDeliverySlips.Count));

            ReSequenceItems();

            string uniqueKey = ((LockedDocumentTypes)LOCKINGTYPE.DELIVERYSLIP).ToString() + "_" + slipNo;
            base.Unlock(uniqueKey);

            ComputeBillLevelDiscount();
            ComputeBillLevelTotal();

            if (POSBillItems.Rows.Count == 0)
                BuildVFDDisplayOnIdle();

            // Clears reference prices for every item, not only those on the removed slip.
            _itemIdwiseESP.Clear();

            Logger.LogToFile(string.Format("Current delivery slip count: {0}", _posBillDeliverySlips.Count));
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End RemoveDeliverySlip"));
        }

        /// <summary>
        /// Flips a line between sale and return by negating its quantity, then recomputes. Returns
        /// "Sale" or "Return" according to the new sign.
        /// </summary>
        public string ToggleSaleReturn(int itemSerial, bool isReturn)
        {


            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin ToggleSaleReturn() itemSerial {0}, isReturn {1}"), itemSerial, isReturn);

            String returnreason = "";
            POSBillItemCollection.POSBillItem[] rows = (POSBillItemCollection.POSBillItem[])_posBillItems.Select("SerialNo = " + itemSerial);
            if (rows.Length == 0)
                throw new BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_ItemNotAdded")));

            // Lines returned against a bill keep their direction and are refused here.
            if (!rows[0].IsRefPOSBillItemIdNull())
                throw new BLLException(string.Format("Item '{0}' is an against bill item. Cannot toggle.", rows[0].BarCode));
            // Permissions follow the current sign. A positive line is about to become a return and
            // needs AllowReturn; a negative line in Sale mode is about to become a sale and needs
            // AllowSale.
            if (rows[0].Qty > 0)
            {
                if (!IsExecuteAllowed("AllowReturn"))
                    throw new BLLException(string.Format("You are not authorized to return any item."));
            }
            if (rows[0].Qty < 0)
            {
                if (_currentTerminal.POSMode == POSMode.Sale)
                {
                    if (!IsExecuteAllowed("AllowSale"))
                        throw new BLLException(string.Format("'You are not authorized to sale an item."));
                }
            }
            // Lines with a zero ESP cannot be toggled.
            if(rows[0].ESP==0)
                throw new BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_ESPIsZERO")));

            POSBillItemCollection.POSBillItem itemToToggle = rows[0];

            // In Sale and Order modes, behaviour "P" allows an adhoc return only when isReturn is
            // true and the AllowAdhocReturn policy is on. "N" always refuses. "R" needs a
            // reference, and since referenced lines were already refused above, an "R" line always
            // throws here.
            if (_currentTerminal.POSMode == POSMode.Sale || _currentTerminal.POSMode == POSMode.Order)
            {
                if (itemToToggle.POSReturnBehavior == "P")
                {
                    if (isReturn && !Convert.ToBoolean(PolicySettingReader.Read("AllowAdhocReturn")))
                        throw new BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_AdhocReturnCheck")));
                }
                else
                {
                    if (itemToToggle.POSReturnBehavior == "N") //not allowed for return
                        throw new BLLException(string.Format("Return is not allowed for the item '{0}'.", itemToToggle.BarCode));
                    else if (itemToToggle.POSReturnBehavior == "R")
                    {
                        if (itemToToggle.IsRefPOSBillItemIdNull())
                            throw new BLLException(string.Format("Adhoc return is not allowed for the item '{0}'.", itemToToggle.BarCode));
                    }
                }
            }
            if (!itemToToggle.IsDeliverySlipIdNull())
                throw new BLLException(string.Format("Toggling is not applicable to delivery slip items"));

            // Lines added in Returned mode cannot be turned into sales.
            if (itemToToggle.ReturnMode == (int)POSBillItemCollection.POSBillReturnMode.Returned)
                throw new BLLException(string.Format("This item was added in Return Mode. Cannot make it a 'Sale' item."));

            using (base.BypassAuthorizationChecks)
            {
                itemToToggle.Qty = itemToToggle.Qty * -1;
                if (itemToToggle.Qty > 0)
                    returnreason = "Sale";
                else
                    returnreason = "Return";
            }

            ComputeItemRow(itemSerial);
            ComputeBillLevelDiscount();
            ComputeBillLevelTotal();


            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End ToggleSaleReturn"));
            return returnreason;
        }

        /// <summary>
        /// Tags a customer to the bill. It clears OTP state, credit notes and loyalty benefits
        /// first, chooses the trade group from the GST state codes, and when the customer has a
        /// card, requires that card to be issued and unexpired.
        /// </summary>
        public void AssignCustomer(CustomerInfo customerInfo, bool assignCustomerWithoutCard)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin AssignCustomer() customerID {0}, assignCustomerWithoutCard {1}"), customerInfo.CustomerId, assignCustomerWithoutCard);

            // OTP state is reset before any check, so it is cleared even when the assignment is
            // then refused.
            _OTPCode = null;
            _OTPAuthorizedBy = null;
            _OTPVerified = false;
            string failureReason = string.Empty;
            if (!CanAssignCustomer(out failureReason))
                throw new BLLException(failureReason);

            // A customer object without a value ends the call after the OTP reset and the
            // permission check.
            if (!customerInfo.HasValue)
                return;
            //If DNI and DNA type MOP is added when trying to tag a customer, customer will not be tagged
            if (DBValueToCLRConverter.ToDecimal(_posBillMOPs.Compute("Sum(BaseTender)", "MOPType = 'DNI' OR MOPType = 'DNA'"), 0.00M) > 0.00M)
                throw new BLLException(string.Format("Customer can not be assigned if DNI/DNA type MOP is in use."));
            // Credit notes and loyalty benefits are cleared before the trade group and customer
            // change.
            ClearCreditNote();
            ClearAllLoyaltyBenefitsFromCurrentBill();
            // The trade group is "1" unless both the store and the customer have GST state codes
            // and those codes differ, in which case it is "2". For example, store "A" and customer
            // "B" give "2"; a missing code on either side keeps "1".
            TradeGroup = TradeGroupInfo.Get("1");

            if (!string.IsNullOrEmpty(_storeInfo.GSTStateCode) && !string.IsNullOrEmpty(customerInfo.GSTStateCode))
            {
                if (_storeInfo.GSTStateCode != customerInfo.GSTStateCode)
                    TradeGroup = TradeGroupInfo.Get("2");
            }

            if (assignCustomerWithoutCard)
            {
                Customer = customerInfo;
                // The card is reset so the customer is tagged without any card.
                Customer.Card.Reset();
                BuildVFDDisplayOnCustomerTag();
            }
            else
            {

                // Repeats the trade group choice for the card path, setting "1" explicitly when
                // the codes match.
                if (!string.IsNullOrEmpty(_storeInfo.GSTStateCode) && !string.IsNullOrEmpty(customerInfo.GSTStateCode))

                    if (_storeInfo.GSTStateCode != customerInfo.GSTStateCode)
                        TradeGroup = TradeGroupInfo.Get("2");
                    else
                        TradeGroup = TradeGroupInfo.Get("1");



                if (!customerInfo.Card.HasValue)
                {
                    Customer = customerInfo;
                    BuildVFDDisplayOnCustomerTag();
                }
                else
                {


                    var cardInfo = customerInfo.Card;

                    // The customer is assigned only after the card passes the issued and
                    // not-expired checks.
                    if (cardInfo.CardStatus != NPOS.Types.Customer.CardStatus.Issued)
                        throw new BLLException("Only issued card can be tagged.");

                    if (customerInfo.Card.IsExpired == true)                    
                        throw new CardExpiredException(string.Format("Card '{0}' assigned to this customer is an expired card.", cardInfo.CardNo));
                    
                    Customer = customerInfo;
                    BuildVFDDisplayOnCustomerTag();

                    _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End AssignCustomer"));
                }

            }
        }


        /// <summary>
        /// Clears the tagged customer. It zeroes and removes credit-note tenders, resets OTP state
        /// and the trade group, and raises the change notification. It does nothing when no
        /// customer is tagged.
        /// </summary>
        public void RemoveCustomer()
        {

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin RemoveCustomer"));

            string failureReason = string.Empty;
            if (Customer.HasValue)
            {
                // The required permission depends on POS mode. Without it the method returns with
                // nothing changed and no exception.
                if (_currentTerminal.POSMode == POSMode.Sale)
                {
                    if (!IsExecuteAllowed("POSAssignCustomer"))
                    {
                        failureReason = string.Format(VeldeBex.AppContext.ResourceManager.GetString("Generic_AuthorizedOperationExceptions"), "Customer Assign/Clear");
                        return;
                    }
                }
                else
                {
                    if (!IsExecuteAllowed("AssignCustomer"))
                    {
                        failureReason = string.Format(VeldeBex.AppContext.ResourceManager.GetString("Generic_AuthorizedOperationExceptions"), "Customer Assign/Clear");
                        return;
                    }
                }

                if (Customer.Card.HasValue)
                {                    
                    ClearAllLoyaltyBenefitsFromCurrentBill();
                }

                // Every CNR or DNA tender is zeroed and its detail cleared. The ones with
                // RecordType 'C' are then removed through RemoveMOP.
                foreach (POSBillItemCollection.POSBillMOP row in _posBillMOPs)
                {
                    if (row.MOPType != "CNR" && row.MOPType != "DNA") continue;

                    row.Tender = 0;
                    row.SetDetailNull();
                }
                POSBillItemCollection.POSBillMOP[] creditNoteRows = (POSBillItemCollection.POSBillMOP[])_posBillMOPs.Select("(MOPType ='CNR' OR MOPType ='DNA') and RecordType = 'C'");

                foreach (POSBillItemCollection.POSBillMOP crNoteRow in creditNoteRows)
                    RemoveMOP(crNoteRow.POSBillMOPId);

                string custId = Customer.CustomerId;
                // Reset clears the customer in place, so the trade group below is read from the
                // reset object. An empty GST state code gives "1".
                Customer.Reset();

                _OTPCode = null;
                _OTPAuthorizedBy = null;
                _OTPVerified = false;

                //If customer is null then trade group should be Retail
                if (!string.IsNullOrEmpty(Customer.GSTStateCode))
                {
                    if (!string.IsNullOrEmpty(_storeInfo.GSTStateCode))
                    {
                        if (_storeInfo.GSTStateCode != Customer.GSTStateCode)
                            TradeGroup = TradeGroupInfo.Get("2");
                        else
                            TradeGroup = TradeGroupInfo.Get("1");
                    }
                }
                else
                {
                    TradeGroup = TradeGroupInfo.Get("1");
                }

                // The Customer property is not reassigned here, so the change notification is
                // raised explicitly.
                OnPropertyChanged("Customer");

                BuildVFDDisplayOnItemEntry(null);
                _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End RemoveCustomer"));
            }
        }

        /// <summary>
        /// Passes the bill id and copy count straight to the data layer, wrapped in trace events.
        /// </summary>
        public void IncrementPrintCount(int billid, int noOfCopies)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin IncrementPrintCount"));

            _DAL.UpdatePrintCount(billid, noOfCopies);
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End IncrementPrintCount"));
        }

        /// <summary>
        /// Passes the slip id and copy count straight to the data layer, wrapped in trace events.
        /// </summary>
        public void IncrementDeliverySlipPrintCount(int slipId, int noOfCopies)
        {

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin IncrementDeliverySlipPrintCount"));

            _DAL.UpdateDeliverySlipPrintCount(slipId, noOfCopies);
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End IncrementDeliverySlipPrintCount"));
        }

        /// <summary>
        /// Loads an earlier bill and adds each of its lines that can still be returned as a return
        /// line on this bill. Before that, it reconciles the customer, sets the trade group and
        /// locks the source bill. If nothing was returnable, it releases the lock and throws.
        /// </summary>
        public void ReturnAllItemsFromBill(int billId)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin ReturnAllItemsFromBill() billid {0} "), billId);

            int posBillItemId = 0;
            decimal qty = 0;
            decimal returnedQty = 0;
            decimal availForReturnQty = 0;
            decimal returnableItems = 0;
            bool itemExistsInHeldBills = false;
            string salesPerson = string.Empty;
            string lpCardNo = string.Empty;
            string billNo = string.Empty;
            DateTime billDate = DateTime.Now;
            string returnBillNo = string.Empty;
            string customerId = "", customer = "";
            DataSet billToreturn = _DAL.GetBills((ColumnList)null, new FilterCriteria("POSBillId = '" + billId + "'"), (SortOrder)null);

            // An unknown bill id throws before any state changes.
            if (billToreturn.Tables[0].Rows.Count == 0)
                throw new BLLException(string.Format("Bill Id '{0}' is invalid.", billId));

            if (billToreturn.Tables[0].Rows.Count > 0)
            {
                customerId = DBValueToCLRConverter.ToString(billToreturn.Tables[0].Rows[0]["CustomerId"], "");
                customer = DBValueToCLRConverter.ToString(billToreturn.Tables[0].Rows[0]["CustomerName"], "");
                lpCardNo = DBValueToCLRConverter.ToString(billToreturn.Tables[0].Rows[0]["LPCardNo"], "");
                billNo = DBValueToCLRConverter.ToString(billToreturn.Tables[0].Rows[0]["BillNo"], "");
                billDate = DBValueToCLRConverter.ToDateTime(billToreturn.Tables[0].Rows[0]["BillDate"], DateTime.Now);
            }
            string Policyname = string.Empty;
            // With no customer tagged but a customer on the source bill, the user needs the mode's
            // assign permission and must confirm auto-tagging; declining throws. With a customer
            // already tagged, a different customer on the source bill throws.
            if (!_customer.HasValue)
            {
                if (!string.IsNullOrEmpty(customerId))
                {
                    if (_currentTerminal.POSMode == POSMode.Sale)
                        Policyname = "POSAssignCustomer";
                    else if (_currentTerminal.POSMode == POSMode.Order )
                        Policyname = "AssignCustomer";


                    if (IsExecuteAllowed(Policyname))
                    {
                        if (WindowsHelper.ShowMessage("The bill being returned belongs to a customer.\nIn order to proceed with this selection, you need to tag that customer first.\nDo you want to tag that customer automatically to this bill ? ", MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            this.Customer = CustomerInfo.Get(customerId);
                        }
                        else
                        {
                            throw new Exception(string.Format("Item Cannot be added."));
                        }
                    }
                    else
                    {
                        throw new Exception(string.Format("The bill being returned belongs to a customer. \n\nYou don't have the privilege to tag a customer to the bill. So, selecting items from this bill is not allowed."));

                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(customerId))
                {
                    if (customerId != _customer.CustomerId)
                    {
                        throw new Exception(string.Format("The bill being returned belongs to a customer. \n\n So, selecting items from this bill is not allowed."));
                    }
                }
            }

            // The trade group is recomputed from whichever customer is now tagged, using the same
            // GST state code rule as AssignCustomer.
            TradeGroup = TradeGroupInfo.Get("1");
            if (!string.IsNullOrEmpty(_storeInfo.GSTStateCode)&& !string.IsNullOrEmpty(Customer.GSTStateCode))                
                {
                    if (_storeInfo.GSTStateCode != Customer.GSTStateCode)
                    TradeGroup = TradeGroupInfo.Get("2");
                    }



            string billNoToLock = DBValueToCLRConverter.ToString(billToreturn.Tables[0].Rows[0]["BillNo"], "");
            int billIdtolock = DBValueToCLRConverter.ToInt(billToreturn.Tables[0].Rows[0]["POSBillId"], 0);
            // This key matches the one RemoveItem releases when the last line from this bill is
            // removed.
            string uniqueKey = ((LockedDocumentTypes)LOCKINGTYPE.RETURNBILL).ToString() + "_" + billIdtolock;
            string lockMessage = string.Empty;

            // Lines whose return behaviour is 'N' are excluded by the query itself.
            DataSet dataset = _DAL.GetPOSBillItems(null, new FilterCriteria("POSBillId = " + billId + " and POSReturnBehavior <> 'N'"), null);
            if (dataset.Tables[0].Rows.Count == 0)
                throw new BLLException(string.Format("Items in this bill are not allowed to be returned."));

            // The lock is taken before any line is added and is released below only when nothing
            // turns out to be returnable.
            LockReturnBill(billIdtolock, billNoToLock, out lockMessage);

            using (base.BusinessCodeContext)
            {
                foreach (DataRow dr in dataset.Tables[0].Rows)
                {
                    // Negative lines on the source bill are skipped.
                    if (DBValueToCLRConverter.ToDecimal(dr["Qty"], 0.0M) < 0)
                        continue;

                    posBillItemId = DBValueToCLRConverter.ToInt(dr["POSBillItemId"], 0);
                    qty = DBValueToCLRConverter.ToDecimal(dr["Qty"], 0.00M); // purchased qty
                    returnedQty = DBValueToCLRConverter.ToDecimal(dr["RTQty"], 0.00M);

                   
                    // Lines held in parked bills are skipped, and the flag picks the error message
                    // if nothing else is returnable.
                    if (_DAL.IsItemExistsInHeldBills(posBillItemId))
                    {
                        itemExistsInHeldBills = true;
                        continue;
                    }
                    string posReturnBehavior = DBValueToCLRConverter.ToString(dr["POSReturnBehavior"], "P");
                    string barCode = DBValueToCLRConverter.ToString(dr["Barcode"], "");
                    

                    POSBillItemCollection.POSBillItemDataTable rows = GetBillItems(posBillItemId);
                    if (rows.Count == 0)
                    {
                        continue;
                    }
                    // Example: 5 bought with RTQty 2 leaves 3 available. If 1 is already being
                    // returned in this bill, 2 is added here. returnableItems grows by the
                    // available 3, not by the 2 added.
                    availForReturnQty = qty - returnedQty;
                    decimal toBeReturnedItemsInCurrentBill = GetReturnedQtyInCurrentBill(posBillItemId, _storeInfo.CUID);
                    decimal qtyToBeReturned = availForReturnQty - toBeReturnedItemsInCurrentBill;
                    if (qtyToBeReturned > 0)
                    {
                        returnableItems = returnableItems + availForReturnQty;

                        decimal purchaseQtyOfReferenceItem = GetReferenceBillItemPurchaseQty(posBillItemId);
                        POSBillItemCollection.POSBillItemDataTable billItems = new POSBillItemCollection.POSBillItemDataTable();
                        // ImportRow copies the source DataRow into a fresh typed table so it can
                        // be used as a POSBillItem.
                        billItems.ImportRow(dr);
                        POSBillItemCollection.POSBillItem source = (POSBillItemCollection.POSBillItem)billItems.Rows[0];
                        POSBillSearch.BillDetailRow dr1 = BuildPOSBillSearchRow(billNo, lpCardNo, customerId, customer, billDate, _storeInfo.CUID);
                        AddReturnItem(dr1, source, qtyToBeReturned, purchaseQtyOfReferenceItem);
                    }
                }
            }

            // Nothing returnable releases the lock first. The error then names held bills if any
            // line was skipped for that reason, and otherwise reports the bill as already
            // returned.
            if (returnableItems == 0)
            {
                UnlockOperation(uniqueKey);

                if (itemExistsInHeldBills)
                    throw new BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_ReturnItemsExistsInHeldBills")));

                throw new BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_ReturnBillAlreadySaved"), billNo));

            }


            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End ReturnAllItemsFromBill"));
        }


        /// <summary>
        /// Builds a bill-detail row from a new POSBillSearch that carries the source bill's header
        /// for AddReturnItem. NewBillDetailRow creates the row without adding it to the table.
        /// Empty strings for card, customer id and customer name are stored as database nulls.
        /// </summary>
        private POSBillSearch.BillDetailRow BuildPOSBillSearchRow(string billNo, string LPCardNo, string customerId, string customer, DateTime billDate, string refStoreCUID)
        {
            POSBillSearch posBillsSearch = new POSBillSearch();
            POSBillSearch.BillDetailRow rows = posBillsSearch.BillDetail.NewBillDetailRow();

            rows.BILLDATE = billDate;
            rows.BILLNO = billNo;

            if (string.IsNullOrEmpty(LPCardNo))
                rows.SetLPCARDNONull();
            else
                rows.LPCARDNO = LPCardNo;

            if (string.IsNullOrEmpty(customerId))
                rows.SetCUSTOMERIDNull();
            else
                rows.CUSTOMERID = customerId;

            if (string.IsNullOrEmpty(customer))
                rows.SetCUSTOMERNull();
            else
                rows.CUSTOMER = customer;

            rows.CUID = refStoreCUID;

            return rows;
        }

        /// <summary>
        /// Returns true when the value has a fractional part: 2.5 % 1 is 0.5, giving true, while 3
        /// or -4 give 0 and false.
        /// </summary>
        public static bool IsDecimal(decimal num)
        {
            if (num % 1 == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
