/*
 * Declares the persistence operations for goods receive documents. A group of readers each takes a
 * column list, filter criteria and a sort order and returns a DataSet. Alongside them are calls
 * that save, close and delete a document and update an advice's status. Save carries the whole
 * document in a single call: header values together with the packet, item and charge tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.GoodReceive
{
    /// <summary>
    /// Implemented by GoodReceiveDataAccess.
    /// </summary>
    public interface IGoodReceiveDataAccess
    {
        /// <summary>
        /// Every reader has this same shape; callers choose columns, filter and order, and read the
        /// results from the tables of the returned DataSet.
        /// </summary>
        DataSet GetGRCDocuments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetGRCItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetAdviceList(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetAdvicePackets(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetAdviceItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetStockPoints(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetUsers(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetDocSchemes(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetAuditJournal(ColumnList columnList, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetSettlementData(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetGRCAdviceCharge(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetGRCAdviceChargeItem(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetGRCCharge(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetGRCChargeItem(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        /// <summary>
        /// Save returns an int. Deleted packets travel as a separate list of rows rather than
        /// inside the packets table. A long dataVersion is passed together with the creation and
        /// modification stamps, the scheme id and the terminal id.
        /// </summary>
        int Save(int GRCDocId, string GRCAdviceDocId, string docNo, DateTime docDate, int receiveStockPointId, int damageStockPointId,
            string remarks, decimal ReceiveAmt, decimal damageAmt, decimal shortExcessAmt, decimal chargeAmt, List<DataRow> deletedPackets, DataTable packets, DataTable items,
            DataTable GRCCharge, DataTable GRCChargeItems, DateTime CreatedOn, int CreatedById, int modifiedBy, DateTime modifiedOn,
            long dataVersion, int docSchemeId, int terminalId);
        /// <summary>
        /// Closing takes the closing time and user id as explicit arguments instead of taking them
        /// from a saved header.
        /// </summary>
        void CloseDocument(int GRCDocId, DateTime closedOn, int closedBy);
        void UpdateGRCAdviceStatus(string GRCAdviceDocId, string adviceStatus, DateTime modifiedOn);
        void Delete(int GRCId);
        void ChkAdvPktStatusCheck(string GRCAdviceDocId);
    }
}
