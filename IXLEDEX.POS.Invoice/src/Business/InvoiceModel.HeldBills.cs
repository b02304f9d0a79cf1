/*
 * Manages bills and delivery slips that were put on hold, clears discounts on the current bill,
 * and runs searches over saved bills for the invoice model. Cancelling a held bill or slip first
 * asks whether it may be cancelled and whether another terminal holds its lock. It then cancels it
 * through the data layer, raises the cancelled event and releases the lock. Recalling starts a new
 * bill, loads the held header and items into it, and then locks the hold as a recalled bill. The
 * load-last methods find this terminal's newest hold and pass its id to the recall path.
 */
using VeldeBex;
using VeldeBex.Core;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Text;
using IXLEDEX.Common;
using IXLEDEX.POS.Invoice.DataAccess;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.POS.Invoice.Business.Validators;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.POS.Invoice.Business
{
    public partial class InvoiceModel : RootBusinessObjectBase, IInvoice
    {
        #region Methods-Public

        /// <summary>
        /// Cancels one held bill. The steps run in this order: permission check, zero-id check,
        /// lock check, data layer cancel, event, unlock. A failure at any check throws before
        /// anything is changed.
        /// </summary>
        public void CancelOnHold(int posBillHoldId)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin CancelOnHold() posBillHoldId {0}"), posBillHoldId);

            string message = string.Empty;

            if (!CanCancelHoldBill(posBillHoldId, out message))
            {
                throw new BLLException(message);
            }

            // This check runs only after CanCancelHoldBill has accepted the id. An id of 0 can
            // therefore still be rejected by that call first, with its own message.
            if (posBillHoldId == 0)
            {
                throw new BLLException(
                string.Format(AppContext.ResourceManager.GetString("Invoice_NoHoldBillSelected")));
            }

            // The lock key is the document type followed by the id, for example the HeldBill type
            // and id 42 give "HeldBill_42". UnlockOperation below releases the same key.
            String lockOperationId = String.Format("{0}_{1}", LockedDocumentTypes.HeldBill, posBillHoldId);
            LockInfo lockInfo = GetLockState(lockOperationId);
            // A lock placed from this same terminal does not block the cancel. Only a lock whose
            // Terminal differs from the current terminal's name counts.
            bool isAlreadyLockedByOther = lockInfo.IsLocked && lockInfo.Terminal != _currentTerminal.TerminalName;

            if (isAlreadyLockedByOther)
            {
                // In the format, {5} is the locked document number and {4} is the lock time in the
                // short date-time format. The arguments are listed in a different order from the
                // placeholders.
                string error = string.Format(
                    "{0} '{5}' is locked for '{1}' by user {2} from terminal {3}." + Environment.NewLine + Environment.NewLine +
                    "The lock was placed at {4}.", lockInfo.LockedDocumentTypeDisplay, lockInfo.LockReason, lockInfo.User,
                    lockInfo.Terminal, lockInfo.LockTime.Value.ToString(AppContext.ShortDateTimeFormat), lockInfo.LockedDocumentNo);

                throw new BLLException(error);
            }

            _DAL.CancelHoldBill(posBillHoldId);

            // The event is raised before the lock is released. Handlers therefore still run while
            // the key is locked.
            OnHoldBillCancelled(this, posBillHoldId);
            UnlockOperation(lockOperationId);
            posBillHoldId = 0;
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End CancelOnHold"));
        }

        /// <summary>
        /// Same flow as CancelOnHold, but it uses the HeldDeliverySlip lock type and the slip
        /// cancel in the data layer. It raises the same cancelled event, passing the slip id.
        /// </summary>
        public void CancelHeldDeliverySlip(int heldDeliverySlipId)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin CancelHeldDeliverySlip() heldDeliverySlipId {0}"), heldDeliverySlipId);

            string message = string.Empty;

            if (!CanCancelHeldDeliverySlip(heldDeliverySlipId, out message))
            {
                throw new BLLException(message);
            }

            // The message for a zero id is the same resource string that held bills use.
            if (heldDeliverySlipId == 0)
            {
                throw new BLLException(
                string.Format(AppContext.ResourceManager.GetString("Invoice_NoHoldBillSelected")));
            }

            String lockOperationId = String.Format("{0}_{1}", LockedDocumentTypes.HeldDeliverySlip, heldDeliverySlipId);
            LockInfo lockInfo = GetLockState(lockOperationId);
            bool isAlreadyLockedByOther = lockInfo.IsLocked && lockInfo.Terminal != _currentTerminal.TerminalName;

            if (isAlreadyLockedByOther)
            {
                string error = string.Format(
                    "{0} '{5}' is locked for '{1}' by user {2} from terminal {3}." + Environment.NewLine + Environment.NewLine +
                    "The lock was placed at {4}.", lockInfo.LockedDocumentTypeDisplay, lockInfo.LockReason, lockInfo.User,
                    lockInfo.Terminal, lockInfo.LockTime.Value.ToString(AppContext.ShortDateTimeFormat), lockInfo.LockedDocumentNo);

                throw new BLLException(error);
            }

            _DAL.CancelHeldDeliverySlip(heldDeliverySlipId);

            OnHoldBillCancelled(this, heldDeliverySlipId);
            UnlockOperation(lockOperationId);
            // The model's current held slip id is cleared only after a successful cancel and
            // unlock.
            _deliverySlipHoldId = 0;
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End CancelHeldDeliverySlip"));
        }

        /// <summary>
        /// Returns the held bills for the terminal's current mode. Holds of this terminal are
        /// queried and merged first, then those of all other terminals. Each query is sorted newest
        /// id first.
        /// </summary>
        public POSBillItemCollection.POSBillHoldDataTable GetHeldInvoices()
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin GetHeldInvoices"));
            POSBillItemCollection.POSBillHoldDataTable billHolds = new POSBillItemCollection.POSBillHoldDataTable();
            // Holds are told apart by mode: "C" in SalesOrder mode, "P" in every other mode. Both
            // queries filter on it.
            string POSMode = "P";
            if (_currentTerminal.POSMode == NPOS.Types.Terminal.POSMode.SalesOrder)
                POSMode = "C";
            DataSet result = _DAL.GetHeldInvoices(null, new FilterCriteria("TerminalId = " + _currentTerminal.TerminalId +" and POSMode ='"+ POSMode + "'"), new SortOrder("POSBillHoldId desc"));
            // The merge keeps changes already in the typed table. Source columns the typed table
            // lacks are ignored rather than added.
            billHolds.Merge(result.Tables[0], true, MissingSchemaAction.Ignore);
            DataSet resultOtherTeminal = _DAL.GetHeldInvoices(null, new FilterCriteria("TerminalId != " + _currentTerminal.TerminalId + " and POSMode ='" + POSMode + "'"), new SortOrder("POSBillHoldId desc"));
            billHolds.Merge(resultOtherTeminal.Tables[0], true, MissingSchemaAction.Ignore);
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End GetHeldInvoices"));
            return billHolds;
        }

        /// <summary>
        /// Loads a held bill into the model as the current bill and then locks it as a recalled
        /// bill.
        /// </summary>
        public void Recall(int heldInvoiceId)
        {
            string message = string.Empty;

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin Recall() heldInvoiceId {0}"), heldInvoiceId);
            // New runs before any check. It has therefore already run even when the recall is
            // refused or the hold turns out not to exist.
            New();

            if (!CanRecallHeldBill(heldInvoiceId, out message))
            {
                throw new BLLException(message);
            }
            // The key is built here, but the lock is taken only after the bill has loaded. A
            // failure while loading leaves no lock behind.
            String lockOperationId = String.Format("{0}_{1}", LockedDocumentTypes.RecalledBill, heldInvoiceId);

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Recall invoice"));
            DataSet bill = _DAL.RecallHeldInvoice(null, new FilterCriteria("POSBillHoldId = " + heldInvoiceId), null);
            if (bill.Tables[0].Rows.Count == 0)
            {
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_SelectedHoldBillDoesNotExist"),
                    heldInvoiceId));
            }

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Recall invoice items"));
            DataTable billItems = _DAL.RecallHeldInvoiceItems(null, new FilterCriteria("POSBillHoldId = " + heldInvoiceId), null).Tables[0];

            // The hold id is stored before LoadHoldBill runs, so the load already sees it as the
            // current hold.
            _posBillHoldId = heldInvoiceId;
            Logger.LogToFile(string.Format("Held bill Id: {0} is being recalled...", heldInvoiceId));
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Loading held invoice"));
            LoadHoldBill(bill, billItems);

            Lock(LockedDocumentTypes.RecalledBill, heldInvoiceId.ToString(), lockOperationId, LockReason.RecalledHeldBill, "");

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End Recall"));
            Logger.LogToFile(string.Format("Held bill Id: {0} is recalled successfully. Current delivery slip count(if any): {1}", heldInvoiceId, _posBillDeliverySlips.Count));
        }

        /// <summary>
        /// Recalls the newest hold of this terminal, meaning the one with the highest
        /// POSBillHoldId. It returns true or throws. Unlike GetHeldInvoices, this query does not
        /// filter on POSMode.
        /// </summary>
        public bool LoadLastHeldBill()
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin LoadLastHeldBill"));

            DataSet bill = _DAL.GetHeldInvoices(new ColumnList("top 1*"), new FilterCriteria("TerminalId = " + _currentTerminal.TerminalId), new SortOrder("POSBillHoldId desc"));

            if (bill.Tables[0].Rows.Count == 0)
            {
                throw new BLLException("No held bill exists of this terminal.");
            }

            // A null id becomes 0, which is then passed to Recall.
            int posBillHoldId = DBValueToCLRConverter.ToInt(bill.Tables[0].Rows[0]["POSBillHoldId"], 0);

            Recall(posBillHoldId);

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End LoadLastHeldBill"));

            return true;
        }

        /// <summary>
        /// Same as LoadLastHeldBill, but for held delivery slips. It picks the highest
        /// DeliverySlipHoldId of this terminal and passes it to RecallHeldDeliverySlip.
        /// </summary>
        public bool LoadLastHeldDeliverySlip()
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin LoadLastHeldDeliverySlip"));

            DataSet deliverySlip = _DAL.GetHeldDeliverySlips(new ColumnList("top 1*"), new FilterCriteria("TerminalId = " + _currentTerminal.TerminalId), new SortOrder("DeliverySlipHoldId desc"));

            if (deliverySlip.Tables[0].Rows.Count == 0)
            {
                throw new BLLException("No held delivery slip exists for this terminal.");
            }

            int deliverySlipHoldId = DBValueToCLRConverter.ToInt(deliverySlip.Tables[0].Rows[0]["DeliverySlipHoldId"], 0);

            RecallHeldDeliverySlip(deliverySlipHoldId);

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End LoadLastHeldDeliverySlip"));

            return true;
        }

        /// <summary>
        /// Removes the item-level discount from one row, found by serial number, and reprices the
        /// bill. A serial below 1 fails the guard before any lookup.
        /// </summary>
        public void ClearItemLevelDiscount(int itemSerial)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin ClearItemLevelDiscount() itemSerial {0}"), itemSerial);
            Guard.ArgumentMustBePositiveInteger(itemSerial, "SerialNo");

            POSBillItemCollection.POSBillItem[] rows = (POSBillItemCollection.POSBillItem[])_posBillItems.Select("SerialNo = " + itemSerial);
            if (rows.Length == 0)
            {
                throw new BLLException(
                    string.Format(AppContext.ResourceManager.GetString("Invoice_ItemNotAdded")));
            }

            using (BypassAuthorizationChecks)
            {
                rows[0].SetIDiscountIdNull();
                rows[0].SetIDiscountDescNull();
                rows[0].SetIDiscountBasisNull();
                // The discount factor is set to 0 rather than null. The other discount fields are
                // nulled.
                rows[0].IDiscountFactor = 0;
                rows[0].SetIDiscountDisplayNull();
                rows[0].SetInvalidDiscountReasonNull();

            }

            // The row is recomputed first, then the bill discount, then the total. Each step reads
            // the results of the step before it.
            ComputeItemRow(itemSerial);
            ComputeBillLevelDiscount();
            ComputeBillLevelTotal();
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End ClearItemLevelDiscount"));
        }

        /// <summary>
        /// Resets the bill-level discount and strips its share from every row, then recomputes the
        /// totals.
        /// </summary>
        public void ClearBillLevelDiscount()
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin ClearBillLevelDiscount"));

            InvoiceDiscount.Reset();

            foreach (POSBillItemCollection.POSBillItem poscol in _posBillItems.Rows)
            {
                // Rows that reference an earlier bill item keep their bill-level discount fields
                // and are not recomputed here.
                if (!poscol.IsRefPOSBillItemIdNull())
                    continue;
                using (BypassAuthorizationChecks)
                {

                    poscol.SetMDiscountDescNull();
                    poscol.SetMDiscountBasisNull();
                    poscol.SetMDiscountFactorNull();
                    poscol.MDiscountAmt = 0;
                }
                ComputeItemRow(poscol.SerialNo);
            }
            // Only the total is recomputed afterwards. ComputeBillLevelDiscount is not called,
            // because the discount was just reset.
            ComputeBillLevelTotal();
            OnPropertyChanged("InvoiceDiscount");
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End ClearBillLevelDiscount"));
        }

        #endregion


        /// <summary>
        /// Runs the given query string through the data layer and copies the first result table
        /// into a typed bill search table.
        /// </summary>
        public POSBillItemCollection.BillSearchListDataTable GetBills(string queryString)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin GetBills"));
            POSBillItemCollection.BillSearchListDataTable posData = new POSBillItemCollection.BillSearchListDataTable();

            DataSet ds = _DAL.GetBills(queryString);
            using (BusinessCodeContext)
                VeldeBex.Utilities.BuildTypedDataTable(posData, ds.Tables[0]);
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End GetBills"));
            return posData;
        }
        /// <summary>
        /// Same as GetBills, but for void bills and their typed table.
        /// </summary>
        public POSBillItemCollection.VoidBillSearchListDataTable GetVoidBills(string query)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin GetVoidBills"));
            POSBillItemCollection.VoidBillSearchListDataTable posData = new POSBillItemCollection.VoidBillSearchListDataTable();

            DataSet ds = _DAL.GetVoidBills(query);
            using (BusinessCodeContext)
                VeldeBex.Utilities.BuildTypedDataTable(posData, ds.Tables[0]);
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End GetVoidBills"));
            return posData;
        }

        /// <summary>
        /// Lists delivery slips from the given query, leaving out slips already tagged to the
        /// current bill.
        /// </summary>
        public POSBillItemCollection.DeliverySlipListDataTable GetDeliverySlips(string queryString)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin GetDeliverySlips"));

            POSBillItemCollection.DeliverySlipListDataTable billSearchPayData = new POSBillItemCollection.DeliverySlipListDataTable();

            DataSet ds = _DAL.GetBills(queryString);
            using (BypassAuthorizationChecks)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The loop walks backwards so that removing a row does not shift rows not yet
                    // visited. For example, with rows 0 to 4, removing row 3 leaves rows 0 to 2 at
                    // their places.
                    for (int i = ds.Tables[0].Rows.Count-1; i >= 0; i--)
                    {
                        // A null DeliverySlipId is read as 0 and is then looked up as slip 0.
                        int deliverySlipId = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[i]["DeliverySlipId"], 0);
                        if (_posBillDeliverySlips.Select("DeliverySlipId = " + deliverySlipId).Length > 0)
                        {
                            Logger.LogToFile(string.Format("Searching delivery slip {0} for current bill and removing already tagged delivery slip. Current delivery slip count: {1}", deliverySlipId, _posBillDeliverySlips.Count));
                            ds.Tables[0].Rows.Remove(ds.Tables[0].Rows[i]);
                            Logger.LogToFile(string.Format("Delivery slip removed. Current delivery slip count: {1}", deliverySlipId, _posBillDeliverySlips.Count));
                        }
                    }
                }
            }
            using (BusinessCodeContext)
                VeldeBex.Utilities.BuildTypedDataTable(billSearchPayData, ds.Tables[0]);
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End GetDeliverySlips"));
            return billSearchPayData;
        }

        /// <summary>
        /// Returns the POSBillId of the bill with this number. It throws if no bill matches.
        /// </summary>
        public int GetBillId(string billNo)
        {
            // A null bill number is searched as empty, and single quotes are doubled for the
            // filter. For example, A'1 becomes A''1.
            DataSet ds = _DAL.GetBills(new ColumnList("POSBillId"),
                        new FilterCriteria("BillNo = '" + (billNo ?? string.Empty).Replace("'", "''") + "'"), null);
            if (ds.Tables[0].Rows.Count == 0)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_BillNotFound"), billNo));


            // When several bills share the number, the first row returned is used. A null id gives
            // 0.
            return DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["POSBillId"], 0);
        }
    }
}
