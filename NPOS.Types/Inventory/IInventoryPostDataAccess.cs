using System;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.Inventory
{
    /// <summary>
    /// Implemented by InventoryPostDataAccess: reads what stock posting needs and writes and
    /// deletes stock ledger rows.
    /// </summary>
    public interface IInventoryPostDataAccess
    {
        DataSet GetAuditJournal(ColumnList columnList, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetSettlementData(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetData(string query);
        void Post(string entryType, string subEntryType, int? entryId, string entryDocNo, DateTime entryDocDate, int detailEntryId, int stockPointId, string itemId, decimal quantity, decimal amount, decimal rate, string lRemarks, DateTime lastModifiedOn);
        void DeleteStock(string entryType, int? entryId);
    }
}
