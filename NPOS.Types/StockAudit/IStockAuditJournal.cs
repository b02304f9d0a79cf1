/*
 * Declares an audit journal that takes its plan by name and holds its items and assortments in
 * typed tables. Checks that return a reason through an out string pair with the steps they guard,
 * such as CanPost with Post and CanActivateJournal with ActivateJournal.
 */
using System;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.StockAudit
{
    /// <summary>
    /// Implemented by StockAuditJournalModel.
    /// </summary>
    public interface IStockAuditJournal : IRootBusinessObject, ISavableBusinessObject, ICreationTrackingTarget, IModificationTrackingTarget, IDisposable
    {
        StockAuditCollection.AuditVerificationItemDataTable GetJournalVerificationData();
        bool IsStartDateValid();
        bool IsEndDateValid();
        bool IsNameUnique(string nameToCheck, int currentId);
        bool IsSettlementThresholdCrossed(out string reason);
        bool IsLocked(string signature, out string message);
        DataSet GetJournalAssortmentItems();
        DataSet RefreshItem();
        int Id { get; }
        DateTime AuditStartDate { get; set; }
        DateTime AuditEndDate { get; set; }
        /// <summary>
        /// Nullable here, while AuditJournalInfo always holds a date.
        /// </summary>
        DateTime? BookStockDate { get; set; }
        bool IsClosed { get; }
        string AuditPlanName { get; set; }
        string JournalName { get; set; }
        string Remarks { get; set; }
        string Schedule { get; }
        string Status { get; set; }
        /// <summary>
        /// A bool here, while AuditPlanInfo exposes the plan's setting as an int.
        /// </summary>
        bool PostStock { get; set; }
        StockAuditCollection.AuditJournalItemDataTable AuditJournalItems { get; }
        StockAuditCollection.AuditJournalAssortmentDataTable AuditJournalAssortments { get; }
        void AssignAuditPlan(string planName);
        void ReconstructJournalName();
        bool CanVerify(out string reason);
        bool CanPost(out string failureReason);
        bool CanChangePostStock();
        bool CanActivateJournal(out string reason);
        void ActivateJournal();
        void Post();
    }
}
