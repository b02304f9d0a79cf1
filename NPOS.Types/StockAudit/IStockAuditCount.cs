/*
 * Declares an audit count that is assigned to a journal and a stock point, gathers counted items
 * in a typed table, and can be closed and saved.
 */
using System;
using VeldeBex.Core;
using VeldeBex.Types.Security;
using NPOS.Types.StockPoint;

namespace NPOS.Types.StockAudit
{
    /// <summary>
    /// Implemented by StockAuditCountModel.
    /// </summary>
    public interface IStockAuditCount : IRootBusinessObject, ISavableBusinessObject, ICreationTrackingTarget, IModificationTrackingTarget, IDisposable
    {
        /// <summary>
        /// Items are added, found and queried by barcode, but RemoveItem takes an item id.
        /// </summary>
        void AddItem(string barcode, decimal quantity);
        void AssignAuditJournal(int auditJournalId);
        void AssignStockPoint(int stockPointId);
        void RemoveItem(string itemId);
        StockAuditCollection.AuditCountItemCollectionRow FindAuditCountItem(string barcode);
        void UpdateCountItemQuantity(string barCode, decimal qty);
        void UpdateCountStatus(bool CycleClose);
        void Close();
        decimal GetItemQtyInAuditCount(string barcode);
        int Id { get; }
        bool IsClosed { get; }
        string Remarks { get; set; }
        string Status { get; }
        AuditJournalInfo AuditJournal { get; }
        StockPointInfo StockPoint { get; }
        AppUserInfo ClosedBy { get; }
        /// <summary>
        /// Nullable, so this is null for a count that has no close time.
        /// </summary>
        DateTime? ClosedOn { get; }
        DateTime CountDate { get; set; }
        StockAuditCollection.AuditCountItemCollectionDataTable AuditCountItems { get; }
    }
}
