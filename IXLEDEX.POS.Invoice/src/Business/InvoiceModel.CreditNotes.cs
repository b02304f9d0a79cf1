/*
 * Manages the payment-mode (MOP) rows of the current bill that carry credit notes, debit notes,
 * card, wallet and third-party terminal payments. Each public method finds one row in _posBillMOPs
 * by POSBillMOPId and checks its MOP type code and preconditions, throwing BLLException before any
 * field is changed; the writes then run inside BypassAuthorizationChecks. Assigning a local credit
 * or debit note takes a document lock keyed by document type and id unless this machine already
 * holds it, and the matching Remove method releases that key. Global credit notes arrive as a
 * DataSet, are copied into _globalCreditNotesTable, and RemoveCreditNote drops that copy again by
 * note number. SaveWithCreditNote and SaveWithDebitNote raise a flag only for the duration of
 * Save.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Transactions;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types;
using VeldeBex.Security.Business;
using IXLEDEX.Common;
using IXLEDEX.Security.Business;
using IXLEDEX.POS.Invoice.DataAccess;
using IXLEDEX.SharedBusiness;
using IXLEDEX.Globalization;
using IXLEDEX.POS.Invoice.Business.Validators;
using VeldeBex.EventBroker;
using System.Globalization;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Web.Script.Serialization;

using Common.DataSync.Business;

using IXLEDEX.POS.Terminal;
using IXLEDEX.DocNumbering;
using AppContext = VeldeBex.AppContext;


namespace IXLEDEX.POS.Invoice.Business
{
    public partial class InvoiceModel : RootBusinessObjectBase, IInvoice
    {
        /// <summary>
        /// Applies the whole of a local credit note to a credit-note MOP row, copying the note's
        /// ids, customer, order link and data version onto the row and building its Detail text.
        /// </summary>
        public void AdjustCreditNoteInFull(int posBillMOPId, int POSBillCNId)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin AdjustCreditNoteInFull() posBillMOPId {0}, POSBillCNId {1}"), posBillMOPId, POSBillCNId);

            POSBillItemCollection.POSBillMOP posBillMOP = null;
            CreditNoteInfo creditNote = null;

            // The shared check fills both out values; the code below uses them without null
            // checks, so that call must either set them or throw.
            PerformCommonCreditNoteAdjustmentChecks(posBillMOPId, POSBillCNId, out posBillMOP, out creditNote);

            // The lock key joins the document type and the note id, e.g.
            // LockedDocumentTypes.POSBillCN + "_42" for note 42; RemoveCreditNote rebuilds the
            // same key to unlock it.
            string lockedOperationId = LockedDocumentTypes.POSBillCN + "_" + creditNote.POSBillCNId;

            LockInfo lockInfo = GetLockState(lockedOperationId);

            // Only a lock held under this machine's name counts as already held; no lock, or a
            // lock from another terminal, leads to the Lock call.
            bool documentLocked = lockInfo.IsLocked && lockInfo.Terminal == Environment.MachineName;

            if (!documentLocked)
                Lock(LockedDocumentTypes.POSBillCN, creditNote.CNNo, lockedOperationId, LockReason.OperationInProgress);

            using (BypassAuthorizationChecks)
            {
                posBillMOP.POSBillCNId = creditNote.POSBillCNId;
                posBillMOP.GlobalPOSBillCNId = creditNote.GlobalCNId;
                posBillMOP.CNIStoreId = creditNote.CNIStoreId;
                posBillMOP.CNIBillNo = creditNote.CNIBillNo;
                // Tender takes the note's full Amount, not its PendingAmount, while
                // PendingCNAmount is stored separately on the row.
                posBillMOP.Tender = creditNote.Amount;
                posBillMOP.POSBillCNDataVersion = creditNote.DataVersion;
                if (!string.IsNullOrEmpty(creditNote.CustomerId))
                    posBillMOP.CreditNoteCustomerId = creditNote.CustomerId;
                posBillMOP.CreditNoteNumber = creditNote.CNNo;
                posBillMOP.PendingCNAmount = creditNote.PendingAmount;
                // When the note is tied to an order, the order id and number are copied; otherwise
                // POSOrderId is nulled so RemoveCreditNote does not treat the row as
                // order-adjusted.
                if (creditNote.POSOrderId.HasValue)
                {
                    posBillMOP.POSOrderId = creditNote.POSOrderId.Value;
                    posBillMOP.OrderNo = creditNote.OrderNo;
                }
                else
                {
                    posBillMOP.SetPOSOrderIdNull();
                }
                // Produces text such as "CR Note: CN7, Date: " followed by the date in the short
                // date format, with " Against Order No.: " and the number added when OrderNo is
                // set.
                posBillMOP.Detail = "CR Note: " + creditNote.CNNo + ", Date: " + creditNote.CNDate.ToString(AppContext.ShortDateFormat);
                if (!posBillMOP.IsOrderNoNull())
                    posBillMOP.Detail += " Against Order No.: " + posBillMOP.OrderNo;
            }

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End AdjustCreditNoteInFull"));
        }

        /// <summary>
        /// Applies a credit note read from the web database; only the first row of the first table
        /// is read, and the row's identity is the global id string rather than a local POSBillCNId.
        /// </summary>
        public void AdjustGlobalCreditNoteInFull(int posBillMOPId, DataSet dstGlobalCreditNote)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin AdjustGlobalCreditNoteInFull() posBillMOPId {0}"), posBillMOPId);

            string connectionString = string.Empty;
            // The web database connection is checked first; on failure the out string becomes the
            // exception message.
            if (!SessionManager.ValidateWebDBConnection(out connectionString))
                throw new BLLException(connectionString);

            // An empty result returns without touching any MOP row, even before the POSBillMOPId
            // is validated.
            if (dstGlobalCreditNote.Tables[0].Rows.Count == 0)
                return;

            POSBillItemCollection.POSBillMOP posBillMOP = null;
            POSBillItemCollection.POSBillMOP[] originalMOPs = (POSBillItemCollection.POSBillMOP[])_posBillMOPs.Select("POSBillMOPId = " + posBillMOPId);
            if (originalMOPs.Length == 0)
                throw new BLLException(string.Format("Invalid POSBillMOPId '{0}' supplied.", posBillMOPId));
            // The type check is case-insensitive; the error message names the expected type as a
            // Credit Note Receipt payment mode.
            if (originalMOPs[0].MOPType.ToUpper() != "CNR")
                throw new BLLException(string.Format("This is not a Credit Note Receipt payment mode. Cannot assign."));

            #region Precondition Checks
            // A missing CNRAdjAmount becomes null; the check throws for null and for any nonzero
            // value, so only a note whose adjusted amount is exactly 0 passes (0 continues, 50
            // throws "already received").
            decimal? cnrAdjustedAmount = DBValueToCLRConverter.ToNullableDecimal(dstGlobalCreditNote.Tables[0].Rows[0]["CNRAdjAmount"]);
            if (cnrAdjustedAmount != 0 || cnrAdjustedAmount == null)
                throw new BLLException(string.Format("Credit Note has already been received."));

            string customerId = DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["CustomerId"], "");
            string customerName = DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["CustomerName"], "");
            string cnNo = DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["GlobalPOSBillCNNo"], "");
            string cnId = DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["GlobalPOSBillCNId"], "");

            // The customer match runs only when the bill has a customer and the note carries a
            // customer id; if either is missing the note is accepted for any customer.
            if (this.Customer.HasValue && !string.IsNullOrEmpty(customerId))
                if (customerId != this.Customer.CustomerId)
                    throw new BLLException(String.Format("Credit Note '{0}' was issued in the name of '{1}'. Cannot adjust with the bill of '{2}'.", cnNo, customerName, this.Customer.CustomerName));

            // Stops the same global note from being tendered twice in one bill, matched on the
            // global id string.
            DataRow[] cnAlreadyAdjustedInBill = _posBillMOPs.Select("GlobalPOSBillCNId = '" + cnId + "'");
            if (cnAlreadyAdjustedInBill.Length != 0)
                throw new BLLException(String.Format("Credit Note '{0}' has already been adjusted in this bill.", cnNo));

            // Notes issued against a POSBill (name compared case-insensitively) use
            // CreditNoteExpiryDays, all others CreditNoteExpiryDaysOthers; a missing CNDATE
            // defaults to now, which gives an age of 0 days.
            int? expiryDays = 0;
            DateTime effectiveDate = DBValueToCLRConverter.ToDateTime(dstGlobalCreditNote.Tables[0].Rows[0]["CNDATE"], DateTime.Now);
            if (DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["CNIBILLTYPE"], "").ToUpper() == POSBillType.POSBill.ToString().ToUpper())
            {
                // The "as int?" cast yields null when the setting is not an int, and a null leaves
                // expiry unchecked.
                expiryDays = PolicySettingReader.Read("CreditNoteExpiryDays") as int?;
            }
            else
            {
                expiryDays = PolicySettingReader.Read("CreditNoteExpiryDaysOthers") as int?;
            }

            if (expiryDays != null)
            {
                // Age is counted in whole calendar days; a note dated the 1st checked on the 11th
                // is 10 days old, which throws for a limit of 7 but passes for a limit of 10,
                // since only strictly greater counts as expired.
                int noOfDays = (AppContext.CurrentDate.Date - effectiveDate.Date).Days;
                if (noOfDays > expiryDays)
                    throw new BLLException(String.Format("Credit Note '{0}' is expired as per policy.", DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["GlobalPOSBillCNNO"], "")));
            }
            #endregion

            using (BusinessCodeContext)
            {
                // Copies the web row into the bill's typed table so it stays with the bill;
                // RemoveCreditNote looks it up again there by GlobalPOSBillCNNo.
                VeldeBex.Utilities.BuildTypedDataTable(_globalCreditNotesTable, dstGlobalCreditNote.Tables[0], true);
            }

            // Looks for a local copy of the same note by its global number, doubling single quotes
            // for the filter; the result only supplies the data version below.
            DataSet dstPOSBillCN = this._DAL.GetCreditNotes(null, new VeldeBex.Core.FilterCriteria(String.Format("GlobalPOSBillCNNO = '{0}'", cnNo.Replace("'", "''"))), null);

            using (BypassAuthorizationChecks)
            {
                // POSBillCNId is set to 0, not null, so RemoveCreditNote still enters its clearing
                // branch for this row.
                originalMOPs[0].POSBillCNId = 0;
                originalMOPs[0].CreditNoteNumber = DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["GlobalPOSBillCNNO"], "");
                originalMOPs[0].GlobalPOSBillCNId = DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["GlobalPOSBillCNId"], "");
                originalMOPs[0].Tender = DBValueToCLRConverter.ToDecimal(dstGlobalCreditNote.Tables[0].Rows[0]["Amount"], 0);
                if (!string.IsNullOrEmpty(DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["CustomerId"], "")))
                    originalMOPs[0].CreditNoteCustomerId = DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["CustomerId"], "");
                // Pending is Amount minus CNRAdjAmount; since the check above allowed only 0, a
                // 500 note gives tender 500 and pending 500.
                originalMOPs[0].PendingCNAmount = DBValueToCLRConverter.ToDecimal(dstGlobalCreditNote.Tables[0].Rows[0]["Amount"], 0) - DBValueToCLRConverter.ToDecimal(dstGlobalCreditNote.Tables[0].Rows[0]["CNRAdjAmount"], 0);
                // The data version is written only when a local copy was found; otherwise the row
                // keeps its previous value.
                if (dstPOSBillCN.Tables[0].Rows.Count > 0)
                    originalMOPs[0].POSBillCNDataVersion = DBValueToCLRConverter.ToInt64(dstPOSBillCN.Tables[0].Rows[0]["DataVersion"], 0);
                originalMOPs[0].Detail = "CR Note: " + cnNo + ", Date: " + effectiveDate.ToString(AppContext.ShortDateFormat);
            }

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End AdjustGlobalCreditNoteInFull"));
        }

        /// <summary>
        /// Same flow as AdjustCreditNoteInFull, except Tender takes the caller's amount, which may
        /// not exceed the note's pending amount.
        /// </summary>
        public void AdjustCreditNoteInPart(int posBillMOPId, int POSBillCNId, decimal amountToAdjust)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin AdjustCreditNoteInPart() posBillMOPId {0}, POSBillCNId {1}"), posBillMOPId, POSBillCNId);

            POSBillItemCollection.POSBillMOP posBillMOP = null;
            CreditNoteInfo creditNote = null;

            PerformCommonCreditNoteAdjustmentChecks(posBillMOPId, POSBillCNId, out posBillMOP, out creditNote);

            // With 300 pending, 200 or 300 is accepted and 350 throws; the check runs before the
            // lock, so a rejected amount takes no lock.
            if (amountToAdjust > creditNote.PendingAmount)
                throw new BLLException(string.Format("Pending amount for Credit Note '{0}' is {1}. Cannot adjust any amount greater than that.", creditNote.CNNo, creditNote.PendingAmount));

            string lockedOperationId = LockedDocumentTypes.POSBillCN + "_" + creditNote.POSBillCNId;

            LockInfo lockInfo = GetLockState(lockedOperationId);

            bool documentLocked = lockInfo.IsLocked && lockInfo.Terminal == Environment.MachineName;

            if (!documentLocked)
                Lock(LockedDocumentTypes.POSBillCN, creditNote.CNNo, lockedOperationId, LockReason.OperationInProgress);

            using (BypassAuthorizationChecks)
            {
                posBillMOP.POSBillCNId = creditNote.POSBillCNId;
                posBillMOP.GlobalPOSBillCNId = creditNote.GlobalCNId;
                posBillMOP.CNIStoreId = creditNote.CNIStoreId;
                posBillMOP.CNIBillNo = creditNote.CNIBillNo;
                // Tender is the partial amount, while PendingCNAmount below keeps the note's
                // pending amount from before this adjustment.
                posBillMOP.Tender = amountToAdjust;
                posBillMOP.POSBillCNDataVersion = creditNote.DataVersion;
                if (!string.IsNullOrEmpty(creditNote.CustomerId))
                    posBillMOP.CreditNoteCustomerId = creditNote.CustomerId;
                posBillMOP.CreditNoteNumber = creditNote.CNNo;
                posBillMOP.PendingCNAmount = creditNote.PendingAmount;
                if (creditNote.POSOrderId.HasValue)
                {
                    posBillMOP.POSOrderId = creditNote.POSOrderId.Value;
                    posBillMOP.OrderNo = creditNote.OrderNo;
                }
                else
                {
                    posBillMOP.SetPOSOrderIdNull();
                }
                posBillMOP.Detail = "CR Note: " + creditNote.CNNo + ", Date: " + creditNote.CNDate.ToString(AppContext.ShortDateFormat);
                if (!posBillMOP.IsOrderNoNull())
                    posBillMOP.Detail += " Against Order No.: " + posBillMOP.OrderNo;
            }

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End AdjustCreditNoteInPart"));
        }
        /// <summary>
        /// Binds a debit note to a debit-note MOP row; a customer must be tagged on the bill, and
        /// the note's amount is stored as a negative tender.
        /// </summary>
        public void AssignDebitNote(int posBillMOPId, int POSBillDNId)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin AssignDebitNote() posBillMOPId {0}, POSBillDNId {1}"), posBillMOPId, POSBillDNId);

            POSBillItemCollection.POSBillMOP[] originalMOPs = (POSBillItemCollection.POSBillMOP[])_posBillMOPs.Select("POSBillMOPId = " + posBillMOPId);
            if (originalMOPs.Length == 0)
                throw new BLLException(string.Format("Invalid POSBillMOPId '{0}' supplied.", posBillMOPId));
            if (originalMOPs[0].MOPType.ToUpper() != "DNA")
                throw new BLLException(string.Format("This is not a Debit Note Adjusted payment mode. Can not assign."));
            if (Customer.HasValue == false)
                throw new BLLException(string.Format("Customer is not tagged. Can not assign."));

            DebitNoteInfo dn = null;

            // DebitNoteInfo.Get returns an object whose HasValue is false for an unknown id, which
            // the next check turns into an exception.
            dn = DebitNoteInfo.Get(POSBillDNId);

            if (!dn.HasValue)
                throw new BLLException(String.Format("Invalid Debit Note Id '{0}' supplied.", POSBillDNId));
            // IsAdjusted means the note was already used in another bill, whose number DNABillNo
            // appears in the message.
            if (dn.IsAdjusted)
                throw new BLLException(String.Format("Debit Note '{0}' has already been adjusted in Bill No. '{1}'", dn.DNNo, dn.DNABillNo));

            // Rejects a second MOP row in this bill that points at the same debit note.
            DataRow[] dnAlreadyAdjustedInBill = _posBillMOPs.Select("POSBillDNId = " + dn.POSBillDNId);
            if (dnAlreadyAdjustedInBill.Length != 0)
                throw new BLLException(String.Format("Debit Note '{0}' has already been adjusted in this bill.", dn.DNNo));

            // Customer.HasValue is already known to be true here, so only a debit note without a
            // customer id skips the name match.
            if (Customer.HasValue && !string.IsNullOrEmpty(dn.CustomerId))
                if (dn.CustomerId != Customer.CustomerId)
                    throw new BLLException(String.Format("Debit Note '{0}' was issued in the name of '{1}'. Cannot adjust with the bill of '{2}'.", dn.DNNo, dn.CustomerName, Customer.CustomerName));

            // Uses the same lock key pattern as credit notes, with the debit note document type;
            // RemoveDebitNote unlocks this key.
            string lockedOperationId = LockedDocumentTypes.POSBillDN + "_" + dn.POSBillDNId;

            LockInfo lockInfo = GetLockState(lockedOperationId);

            bool documentLocked = lockInfo.IsLocked && lockInfo.Terminal == Environment.MachineName;

            if (!documentLocked)
                Lock(LockedDocumentTypes.POSBillDN, dn.DNNo, lockedOperationId, LockReason.OperationInProgress);

            using (BypassAuthorizationChecks)
            {
                originalMOPs[0].POSBillDNId = dn.POSBillDNId;
                // A debit note of 150 gives a tender of -150.
                originalMOPs[0].Tender = -1 * dn.Amount;
                originalMOPs[0].POSBillDNDataVersion = dn.DataVersion;
                if (!string.IsNullOrEmpty(dn.CustomerId))
                    originalMOPs[0].DebitNoteCustomerId = dn.CustomerId;
                originalMOPs[0].DebitNoteNumber = dn.DNNo;
                originalMOPs[0].Detail = "DB Note: " + dn.DNNo + ", Date: " + dn.DNDate.ToString(AppContext.ShortDateFormat);
            }

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End AssignDebitNote"));
        }

        /// <summary>
        /// Detaches a credit note from its MOP row, releases its lock and drops any global copy
        /// kept for the bill.
        /// </summary>
        public void RemoveCreditNote(int posBillMOPId)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin RemoveCreditNote() posBillMOPId {0}"), posBillMOPId);

            POSBillItemCollection.POSBillMOP[] posBillMOP = (POSBillItemCollection.POSBillMOP[])_posBillMOPs.Select("POSBillMOPId = " + posBillMOPId);
            if (posBillMOP.Length == 0)
                throw new BLLException(string.Format("Invalid POSBillMOPId '{0}' supplied.", posBillMOPId));
            if (posBillMOP[0].MOPType.ToUpper() != "CNR")
                throw new BLLException(string.Format("This is not a Credit Note Receipt payment mode. Cannot clear."));
            // A row linked to a POS order was filled automatically from an order-linked note and
            // cannot be cleared here.
            if (!posBillMOP[0].IsPOSOrderIdNull())
                throw new BLLException(string.Format("This Credit Note was automatically adjusted against POS Order No. {0}. Cannot clear.", (posBillMOP[0].OrderNo)));
            string cnNo = string.Empty;
            // Rows from AdjustGlobalCreditNoteInFull have POSBillCNId 0, not null, so they also
            // enter this branch and unlock the key ending in "_0".
            if (!posBillMOP[0].IsPOSBillCNIdNull())
            {
                // Rebuilds the exact key used when the note was locked in the adjust methods.
                string lockedOperationId = LockedDocumentTypes.POSBillCN + "_" + posBillMOP[0].POSBillCNId;

                UnlockOperation(lockedOperationId);

                using (BypassAuthorizationChecks)
                {
                    // The number is saved before it is nulled so the global copy can be found
                    // below; it stays empty when the row had no POSBillCNId.
                    cnNo = posBillMOP[0].CreditNoteNumber;
                    posBillMOP[0].SetGlobalPOSBillCNIdNull();
                    posBillMOP[0].SetPOSBillCNIdNull();
                    posBillMOP[0].Tender = 0;
                    posBillMOP[0].SetCreditNoteCustomerIdNull();
                    posBillMOP[0].SetCreditNoteNumberNull();
                    posBillMOP[0].SetDetailNull();
                    // Clearing the note also resets the bill's OTP code, authorizer and verified
                    // state.
                    this._OTPCode = null;
                    this._OTPAuthorizedBy = null;
                    this._OTPVerified = false;
                }
            }

            using (BusinessCodeContext)
            {
                // Removes the global copy whose number matches the cleared note; with no match, or
                // an empty number, nothing is removed.
                POSBillItemCollection.GlobalPOSBillCNRow[] globalCreditNote = (POSBillItemCollection.GlobalPOSBillCNRow[])_globalCreditNotesTable.Select("GlobalPOSBillCNNo ='" + cnNo + "'");
                if (globalCreditNote.Length != 0)
                {
                    string globalCreditNoteId = DBValueToCLRConverter.ToString(globalCreditNote[0]["GlobalPOSBillCNId"], "");
                    _globalCreditNotesTable.RemoveGlobalPOSBillCNRow(globalCreditNote[0]);
                }
            }

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End RemoveCreditNote"));
        }

        /// <summary>
        /// Detaches a debit note from its MOP row and releases the lock taken by AssignDebitNote; a
        /// row with no debit note is left as is.
        /// </summary>
        public void RemoveDebitNote(int posBillMOPId)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin RemoveDebitNote() posBillMOPId {0}"), posBillMOPId);

            POSBillItemCollection.POSBillMOP[] posBillMOP = (POSBillItemCollection.POSBillMOP[])_posBillMOPs.Select("POSBillMOPId = " + posBillMOPId);
            if (posBillMOP.Length == 0)
                throw new BLLException(string.Format("Invalid POSBillMOPId '{0}' supplied.", posBillMOPId));
            if (posBillMOP[0].MOPType.ToUpper() != "DNA")
                throw new BLLException(string.Format("This is not a Debit Note Adjusted payment mode. Cannot clear."));
            if (!posBillMOP[0].IsPOSBillDNIdNull())
            {
                string lockedOperationId = LockedDocumentTypes.POSBillDN + "_" + posBillMOP[0].POSBillDNId;

                // Uses the key format from AssignDebitNote, so both must change together.
                UnlockOperation(lockedOperationId);

                using (BypassAuthorizationChecks)
                {
                    posBillMOP[0].SetPOSBillDNIdNull();
                    posBillMOP[0].Tender = 0;
                    posBillMOP[0].SetDebitNoteCustomerIdNull();
                    posBillMOP[0].SetDebitNoteNumberNull();
                    posBillMOP[0].SetDetailNull();
                }
            }

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End RemoveDebitNote"));
        }

        /// <summary>
        /// The flag is true only while Save runs and is reset in finally even if Save throws, so a
        /// later plain Save does not see it.
        /// </summary>
        public void SaveWithCreditNote()
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin SaveWithCreditNote"));
            try
            {
                _saveAsCreditNote = true;
                this.Save();
            }
            finally
            {
                _saveAsCreditNote = false;
            }
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End SaveWithCreditNote"));
        }

        public void SaveWithDebitNote()
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin SaveWithDebitNote"));

            // The permission check sits inside the try, so a refused user leaves the flag false
            // and Save is never called.
            try
            {
                // To check if loginuser has right to issue debit note
                if (!CanIssueDebitNoteInPOSBill())
                {
                    throw new BLLException(String.Format("User '{0}' is not authorised to issue debit note.", _loginUser.UserFullName));
                }

                _saveAsDebitNote = true;
                this.Save();
            }
            finally
            {
                _saveAsDebitNote = false;
            }
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End SaveWithDebitNote"));
        }

        /// <summary>
        /// Records card and terminal details on a card MOP row that already has a tender; the
        /// digit, expiry and duplicate checks apply only when the row has no plugin assembly and a
        /// positive digit count is configured.
        /// </summary>
        public void UpdateCreditCardDetail(int posBillMOPId, string cardNumber, string validUpto, int? TpEDC, string TpEDCResponse, string TpEDCBankName, string TpEDCCardType, string TpBillRefNumber)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin UpdateCreditCardDetail() posBillMOPId {0}, TpEDCResponse {1}, TpEDCBankName {2}, TpEDCCardType {3}, TpBillRefNumber {4}"), posBillMOPId, TpEDCResponse, TpEDCBankName, TpEDCCardType, TpBillRefNumber); 

            POSBillItemCollection.POSBillMOP[] posBillMOP = (POSBillItemCollection.POSBillMOP[])_posBillMOPs.Select("POSBillMOPId = " + posBillMOPId);
            if (posBillMOP.Length == 0)
                throw new BLLException(string.Format("Invalid POSBillMOPId {0} supplied.", posBillMOPId));
            if (posBillMOP[0].MOPType != "EDC")
                throw new BLLException(string.Format("This MOP is not of Credit Card type. Cannot update."));
            if (posBillMOP[0].Tender == 0)
                throw new BLLException(string.Format("No amount has been tendered in this MOP. Cannot update."));

            if (posBillMOP[0].MOPType == "EDC" && posBillMOP[0].PluginAssemblyName == string.Empty)
            {
                if (_cardNoDigitsToCapture.HasValue && _cardNoDigitsToCapture.Value > 0)
                {
                    if (string.IsNullOrEmpty(cardNumber))
                        throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_MOP_CardNumberNotSupplied"), posBillMOP[0].MOPName, _cardNoDigitsToCapture));
                    // The trimmed card number must have exactly the configured digit count; with 4
                    // configured, "1234" passes, "123" is too short and "12345" too long.
                    if (cardNumber.Trim().Length == 0 || cardNumber.Trim().Length < _cardNoDigitsToCapture)
                        throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_MOP_InsufficientCardDigitsCaptured"), posBillMOP[0].MOPName, _cardNoDigitsToCapture));
                    if (cardNumber.Trim().Length > _cardNoDigitsToCapture)
                        throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_MOP_ExcessCardDigitsCaptured"), posBillMOP[0].MOPName, _cardNoDigitsToCapture));

                    #region Card expiry validation
                    // Expiry is checked only when given and not just "/", and then must parse
                    // exactly as MM/yy in invariant culture, so "07/27" passes and "13/27" throws.
                    if (!string.IsNullOrEmpty(validUpto))
                    {
                        if (validUpto.Trim() != "/")
                        {
                            DateTime d;
                            bool ValidExpityyear  = DateTime.TryParseExact(validUpto, "MM/yy", CultureInfo.InvariantCulture, DateTimeStyles.None, out d);
                            if (!ValidExpityyear)
                            {
                                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_MOP_InvalidCardExpiryDate"), cardNumber));
                            }
                        }
                    }
                    #endregion

                    // Another MOP row in this bill holding the same card number is refused, and
                    // the message names that row's MOP.
                    DataRow[] duplicateCards = _posBillMOPs.Select("CCNo = '" + cardNumber + "' AND POSBillMOPId <> " + posBillMOPId);
                    if (duplicateCards.Length != 0)
                    {
                        POSBillItemCollection.POSBillMOP posbillMOPWithCard = (POSBillItemCollection.POSBillMOP)duplicateCards[0];
                        throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_MOP_CardNoIsDuplicate"), cardNumber, posbillMOPWithCard.MOPName));
                    }
                }
            }

            using (BypassAuthorizationChecks)
            {
                posBillMOP[0].CCNo = cardNumber;
                posBillMOP[0].CCValidUpto = validUpto;

                // Only TpEDC equal to 1 stores third-party details; null or any other value stores
                // 0 and nulls all third-party fields.
                if (TpEDC.HasValue && TpEDC.Value==1)             //Third Party EDC
                {
                    posBillMOP[0].TPEDC = TpEDC.Value;
                    posBillMOP[0].TpEDCResponse = TpEDCResponse;
                    posBillMOP[0].TpEDCBankName = TpEDCBankName;
                    posBillMOP[0].TpEDCCardType = TpEDCCardType;
                    posBillMOP[0].TpBillRefNumber = TpBillRefNumber;
                    
                }
                else                        //Native EDC
                {
                    posBillMOP[0].TPEDC = 0;
                    posBillMOP[0].SetTpEDCResponseNull();
                    posBillMOP[0].SetTpEDCBankNameNull();
                    posBillMOP[0].SetTpEDCCardTypeNull();
                    posBillMOP[0].SetTpBillRefNumberNull();
                }
            }

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End UpdateCreditCardDetail"));
        }

        /// <summary>
        /// Overwrites the Detail text of a wallet MOP row; a row with zero tender is refused.
        /// </summary>
        public void UpdateWalletDetail(int posBillMOPId, string details)
        {
            POSBillItemCollection.POSBillMOP[] posBillMOP = (POSBillItemCollection.POSBillMOP[])_posBillMOPs.Select("POSBillMOPId = " + posBillMOPId);
            if (posBillMOP.Length == 0)
                throw new BLLException(string.Format("Invalid POSBillMOPId {0} supplied.", posBillMOPId));
            if (posBillMOP[0].MOPType != "WLT")
                throw new BLLException(string.Format("This MOP is not of Wallet type. Cannot update."));
            if (posBillMOP[0].Tender == 0)
                throw new BLLException(string.Format("No amount has been tendered in this MOP. Cannot update."));

            using (BypassAuthorizationChecks)
            {
                posBillMOP[0].Detail = details;
            }

        }
        /// <summary>
        /// Zeroes the tender of a wallet MOP row; Detail is left unchanged and, unlike
        /// UpdateWalletDetail, a zero tender is accepted.
        /// </summary>
        public void RevertWalletPayment(int posBillMOPId)
        {
            POSBillItemCollection.POSBillMOP[] posBillMOP = (POSBillItemCollection.POSBillMOP[])_posBillMOPs.Select("POSBillMOPId = " + posBillMOPId);
            if (posBillMOP.Length == 0)
                throw new BLLException(string.Format("Invalid POSBillMOPId {0} supplied.", posBillMOPId));
            if (posBillMOP[0].MOPType != "WLT")
                throw new BLLException(string.Format("This MOP is not of Wallet type. Cannot update."));

            using (BypassAuthorizationChecks)
            {
                posBillMOP[0].Tender = 0.0M;
            }

        }
        /// <summary>
        /// Handles the result of a plugin-driven card payment: success stores "Transaction Ref.
        /// No.: " plus the reference in Detail, failure zeroes the tender and leaves Detail
        /// unchanged.
        /// </summary>
        public void UpdateOrRevertTpPayment(int posBillMOPId, string plugIn, bool success, string txn_ref_no)
        {
            string dataval = string.Empty;
            dataval = "Transaction Ref. No.: " + txn_ref_no;

            POSBillItemCollection.POSBillMOP[] posBillMOP = (POSBillItemCollection.POSBillMOP[])_posBillMOPs.Select("POSBillMOPId = " + posBillMOPId);
            if (posBillMOP.Length == 0)
                throw new BLLException(string.Format("Invalid POSBillMOPId {0} supplied.", posBillMOPId));
            // The row must be a card MOP row and plugIn must not be an empty string.
            if ((posBillMOP[0].MOPType != "EDC") || (plugIn == string.Empty) )
                throw new BLLException(string.Format("This MOP is not of EDC type. Cannot update."));
            if (success)
            {
                using (BypassAuthorizationChecks)
                {
                    posBillMOP[0].Detail = dataval;
                }
            }
            else
            {
                using (BypassAuthorizationChecks)
                {
                    posBillMOP[0].Tender = 0.0M;
                }
            }
        }

        /// <summary>
        /// Nulls every card and third-party field written by UpdateCreditCardDetail plus Detail;
        /// the tender is left as it was.
        /// </summary>
        public void ClearCreditCardDetail(int posBillMOPId)
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin ClearCreditCardDetail() posBillMOPId {0}"), posBillMOPId);

            POSBillItemCollection.POSBillMOP[] posBillMOP = (POSBillItemCollection.POSBillMOP[])_posBillMOPs.Select("POSBillMOPId = " + posBillMOPId);
            if (posBillMOP.Length == 0)
                throw new BLLException(string.Format("Invalid POSBillMOPId {0} supplied.", posBillMOPId));
            if (posBillMOP[0].MOPType != "EDC")
                throw new BLLException(string.Format("This MOP is not of Credit Card type. Cannot update."));

            posBillMOP[0].SetCCNoNull();
            posBillMOP[0].SetCCValidUptoNull();
            posBillMOP[0].SetDetailNull();
            posBillMOP[0].SetTPEDCNull();
            posBillMOP[0].SetTpEDCResponseNull();
            posBillMOP[0].SetTpEDCBankNameNull();
            posBillMOP[0].SetTpEDCCardTypeNull();
            posBillMOP[0].SetTpBillRefNumberNull();

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End ClearCreditCardDetail"));
        }

        /// <summary>
        /// Toggles between sale and return mode; only the switch back to sale requires the
        /// AllowSale right, while entering return mode is not checked here.
        /// </summary>
        public void SetReturnMode()
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin SetReturnMode"));

            if (ReturnMode && !IsExecuteAllowed("AllowSale"))
                throw new BLLException("'Allow Sale' right is not present. Cannot switch to 'Sale' mode.");

            if (ReturnMode)
                ReturnMode = false;
            else
                ReturnMode = true;

            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End SetReturnMode"));
        }

        /// <summary>
        /// Reports whether a connection to the web database can actually be opened, returning false
        /// with the exception message as the reason.
        /// </summary>
        public bool CanConnectWeb(out string failureReason)
        {
            bool canConnect = false;
            failureReason = string.Empty;
            if (AppContext.WebConnectionString == "")
                failureReason = string.Format(AppContext.ResourceManager.GetString("Loyalty_WebDB_Configuration_Check"));
            // A failed configuration check throws rather than returning false; after a passing
            // check, failureReason holds whatever the check put there.
            if (!SessionManager.ValidateWebDBConnection(out failureReason))
                throw new BLLException(failureReason);
            //Connect to WebDB
            SqlDatabase gpWebDB = null;
            try
            {
                gpWebDB = new SqlDatabase(AppContext.WebConnectionString);
                // The connection is only opened and disposed; reaching the line after Open is what
                // counts as success.
                using (var connection = gpWebDB.CreateConnection())
                {
                    connection.Open();
                    canConnect = true;
                }
            }
            catch (Exception ex)
            {
                canConnect = false;
                failureReason = ex.Message;
            }
            return canConnect;
        }

    }
}
