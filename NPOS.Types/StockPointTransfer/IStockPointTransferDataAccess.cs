/*
 * Declares the storage calls for transfer documents: five queries that take a column list, filter
 * and sort order and return a DataSet, plus save, delete and close.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.StockPointTransfer
{
    /// <summary>
    /// Implemented by StockPointTransferDataAccess.
    /// </summary>
    public interface IStockPointTransferDataAccess
    {
        DataSet GetDocSchemes(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetSTFItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetSTFDocuments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetAuditJournal(ColumnList columnList, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetSettlementData(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        /// <summary>
        /// Takes the header values, the item rows already split into added, updated and deleted
        /// lists, the audit fields, dataVersion, scheme and terminal ids, and returns an int.
        /// </summary>
        int Save(int STFDocId, string docNo, DateTime docDate, int transferFromStockPointId, int transferToStockPointId, string remarks, List<DataRow> addedItemRows, List<DataRow> updatedItemRows, List<DataRow> deletedItemRows, DateTime createdOn, int createdById, int modifiedBy, DateTime modifiedOn, long dataVersion, int docSchemeId, int terminalId);
        void Delete(int STFId);
        /// <summary>
        /// Takes the document id together with the closing time and the closing user.
        /// </summary>
        void CloseDocument(int STFDocId, DateTime closedOn, int closedBy);
    }
}
