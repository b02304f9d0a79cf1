using System;
using System.Collections.Generic;

namespace VeldeBex.Core
{
    /// <summary>
    /// Kinds of document that can be locked for editing.
    /// </summary>
    public enum LockedDocumentTypes
    {
        AmazingBillCN, AuditCycle, AuditCycleDocument, AuditJournal, AuditJournalDocument, BelroZaInOut, BillReturn,
        CreditNote, Customer, DeliverySlip, DeliverySlipHoldBill, DepositBill, DirectGoodsReceiveDocument,
        DirectGoodsReturnDocument, GRAdvice, GRAdvicePacket, GRC, GRTAdvice, GRTDocument, GVIssue, GVRevert,
        GiftVoucher, GiftVoucherRevert, GoodReceive, GoodReturnPrint, GoodsReceiveAdvicePacket, GoodsReceiveDocument,
        GoodsReturnDocument, HeldBill, HeldDeliverySlip, HoldBill, Invoice, ItemPriceManagement, LPRedemptionToken,
        LoyaltySchemeVerification, PKT, POSBill, POSBillCN, POSBillDN, POSBillDocument, POSCreditNote,
        POSCreditNoteDocument, POSCustomer, POSOrder, POSSettlement, POSSettlementDocument, PTCBill, Packet,
        PaymentDrop, RecalledBill, RedemptionToken, Refund, STFDocId, Settlement, StockAudit, StockAuditCount,
        StockAuditJournal, StockAuditPlan, StockPointTransfer, StockPointTransferDocument, StockTransfer,
        StockTransferDocument
    }

    /// <summary>
    /// Why a document is locked.
    /// </summary>
    public enum LockReason
    {
        BeingEdited, BillReturn, BillingInProcess, Creation, DocumentInUseByOthers, Edit, Editing, GivePosToTerminal,
        InUse, IsInUse, ManuallyLocked, Modification, ModifiedInSession, Modify, OperationInProgress, Other,
        PrintCreditNote, ReadOnlyEditMode, RecalledHeldBill, Reconciliation, TransactionDataModification,
        UpdateInProgress, Use, UsedInDoc, UserMessage, Void
    }
}

namespace VeldeBex.Core
{
    /// <summary>
    /// The state of a document lock: who holds it, where and since when.
    /// </summary>
    public class LockInfo
    {
        public bool IsLocked { get; internal set; }
        public string Signature { get; internal set; }
        public LockedDocumentTypes LockedDocumentType { get; internal set; }
        public string LockedDocumentNo { get; internal set; }
        public LockReason LockReason { get; internal set; }
        public string Message { get; internal set; }
        public string User { get; internal set; }
        public string Terminal { get; internal set; }
        public DateTime? LockTime { get; internal set; }

        /// <summary>
        /// The document type as shown to the user ("GoodsReceiveDocument" becomes
        /// "Goods Receive Document").
        /// </summary>
        public string LockedDocumentTypeDisplay
        {
            get { return Utilities.SpacedPascal(LockedDocumentType.ToString()); }
        }
    }
}

namespace VeldeBex
{
    using VeldeBex.Core;

    /// <summary>
    /// Document locks of this program: a document (type and number) is held by one lock
    /// signature until that signature unlocks it.
    /// </summary>
    public static class PessimisticLocker
    {
        private class LockEntry
        {
            public LockedDocumentTypes DocumentType;
            public string DocumentNo;
            public string Signature;
            public LockReason Reason;
            public string Message;
            public string UserName;
            public string Terminal;
            public DateTime LockedOn;
        }

        private static readonly List<LockEntry> _locks = new List<LockEntry>();

        /// <summary>
        /// Locks the document for the signature. Throws BLLException when another signature holds
        /// it; locking again with the same signature succeeds.
        /// </summary>
        public static void Lock(LockedDocumentTypes documentType, string documentNo, string lockSignature, LockReason reason, string message)
        {
            lock (_locks)
            {
                LockEntry existing = _locks.Find(l => l.DocumentType == documentType && l.DocumentNo == documentNo);
                if (existing != null)
                {
                    if (existing.Signature == lockSignature)
                        return;
                    throw new BLLException(DescribeLock(existing));
                }
                _locks.Add(new LockEntry
                {
                    DocumentType = documentType,
                    DocumentNo = documentNo,
                    Signature = lockSignature,
                    Reason = reason,
                    Message = message,
                    UserName = AppContext.User == null || AppContext.User.Identity == null ? "" : AppContext.User.Identity.Name,
                    Terminal = Environment.MachineName,
                    LockedOn = DateTime.Now
                });
            }
        }

        /// <summary>
        /// Releases every lock held by the signature.
        /// </summary>
        public static void Unlock(string lockSignature)
        {
            lock (_locks)
                _locks.RemoveAll(l => l.Signature == lockSignature);
        }

        /// <summary>
        /// True when the signature holds a lock; the message describes it.
        /// </summary>
        public static bool IsLocked(string lockSignature, out string message)
        {
            lock (_locks)
            {
                LockEntry existing = _locks.Find(l => l.Signature == lockSignature);
                message = existing == null ? string.Empty : DescribeLock(existing);
                return existing != null;
            }
        }

        /// <summary>
        /// True when the document is locked; the message describes the lock.
        /// </summary>
        public static bool IsLocked(LockedDocumentTypes documentType, string documentNo, out string message)
        {
            lock (_locks)
            {
                LockEntry existing = _locks.Find(l => l.DocumentType == documentType && l.DocumentNo == documentNo);
                message = existing == null ? string.Empty : DescribeLock(existing);
                return existing != null;
            }
        }

        /// <summary>
        /// The lock held by the signature (IsLocked false when there is none).
        /// </summary>
        public static LockInfo GetLockState(string lockSignature)
        {
            lock (_locks)
                return ToLockInfo(_locks.Find(l => l.Signature == lockSignature));
        }

        /// <summary>
        /// The lock on any document of the type (IsLocked false when there is none).
        /// </summary>
        public static LockInfo GetLockState(LockedDocumentTypes documentType)
        {
            lock (_locks)
                return ToLockInfo(_locks.Find(l => l.DocumentType == documentType));
        }

        private static LockInfo ToLockInfo(LockEntry entry)
        {
            LockInfo info = new LockInfo();
            if (entry == null)
                return info;
            info.IsLocked = true;
            info.Signature = entry.Signature;
            info.LockedDocumentType = entry.DocumentType;
            info.LockedDocumentNo = entry.DocumentNo;
            info.LockReason = entry.Reason;
            info.Message = entry.Message;
            info.User = entry.UserName;
            info.Terminal = entry.Terminal;
            info.LockTime = entry.LockedOn;
            return info;
        }

        public static void ReleaseAllLocks()
        {
            lock (_locks)
                _locks.Clear();
        }

        private static string DescribeLock(LockEntry entry)
        {
            if (!string.IsNullOrEmpty(entry.Message))
                return entry.Message;
            return string.Format("{0} '{1}' is locked ({2}) by {3} since {4}.", entry.DocumentType, entry.DocumentNo, entry.Reason,
                entry.UserName, entry.LockedOn.ToString(AppContext.ShortDateTimeFormat));
        }
    }
}
