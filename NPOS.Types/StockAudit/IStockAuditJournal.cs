using System;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.StockAudit
{
    /// <summary>
    /// Implemented by StockAuditJournalModel.
    /// </summary>
    public interface IStockAuditJournal : IRootBusinessObject, ISavableBusinessObject, IDisposable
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
        DateTime? BookStockDate { get; set; }
        bool IsClosed { get; }
        string AuditPlanName { get; set; }
    }
}
