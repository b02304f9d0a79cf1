/*
 * Declares the storage calls behind audit plans, journals and counts. Most reads take a column
 * list, filter criteria and a sort order and return a DataSet, while writes take plain values,
 * with rows passed as DataTables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.StockAudit
{
    /// <summary>
    /// Implemented by StockAuditDataAccess.
    /// </summary>
    public interface IStockAuditDataAccess
    {
        System.Data.DataSet GetAuditJournals(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        /// <summary>
        /// The only read that takes a useCachedData flag.
        /// </summary>
        DataSet GetAuditPlans(bool useCachedData, ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetAuditJournalVerification(int auditJournalId);
        System.Data.DataSet GetAuditJournalItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        System.Data.DataSet GetStockAuditJournalAssortments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        System.Data.DataSet GetAuditPlanAssortments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        System.Data.DataSet GetSettlementData(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        /// <summary>
        /// Book stock date and stock point id are nullable. postStock and allowBookStockDateEntry
        /// are ints rather than bools, and journalAssortments carries all assortment rows as one
        /// DataTable.
        /// </summary>
        int Save(int id, string auditPlanName, string schedule, string journalName, string assortmentType, DateTime? bookStockDate, DateTime auditStartDate, DateTime auditEndDate, int? stockPointId, int postStock, string remarks, string status, DateTime createdOn, int createdById, int modifiedBy, DateTime modifiedOn, long dataVersion, DataTable journalAssortments, int allowBookStockDateEntry);
        DataSet GetAuditCount(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetAuditCountItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetAuditJournal(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        /// <summary>
        /// Takes the same creation, modification and version values as Save, but not the items;
        /// those go through SaveAuditCountItems.
        /// </summary>
        int SaveAuditCount(int auditCountId, DateTime countDate, int auditJournalId, int stockPointId, string remarks, string status, DateTime createdOn, int createdById, int modifiedBy, DateTime modifiedOn, long dataVersion);
        void SaveAuditCountItems(int auditCountId, DataTable auditCountItems);
        void Close(int auditCountId, string status, int closedById, DateTime modifiedOn);
        void UpdateAuditJournalStatus(int auditJournalId, string status, int closedById, DateTime modifiedOn, int postStock);
        void DeleteAuditCount(int auditCountId);
        void DeleteAuditJournal(int auditJournalId);
        DataSet GetMinAndMaxAuditCountDateAgainstJournal(int journalId);
        DataSet GetAuditCountsAgainstJournal(int journalId);
        DataSet GetTransactions(ColumnList columns, FilterCriteria criteria, SortOrder order);
        /// <summary>
        /// Overloaded: this one takes only the item id, the next one also takes a journal id.
        /// </summary>
        DataSet GetAuditJournalAssortmentItem(string itemId);
        DataSet GetAuditJournalAssortmentItem(int journalId, string itemId);
        /// <summary>
        /// Returns nothing; the outcome text comes back through the reason out parameter.
        /// </summary>
        void ActivateJournal(int auditJournalId, out string reason);
        DataSet GetOpenJournalAssortments(FilterCriteria criteria);
        DataSet GetGRCAdvice(ColumnList columns, FilterCriteria criteria, SortOrder order);
        void RefreshAuditJournalItems(int auditJournalId);
        DataSet GetJournalAssortmentItems(int journalId);
    }
}
