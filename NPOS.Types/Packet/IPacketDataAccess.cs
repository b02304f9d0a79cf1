/*
 * Declares the packet data access: its getters take a column list, a filter and a sort order and
 * return DataSets, while Save, Delete, VoidPacket and CloseDocument change one packet document
 * identified by its id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.Packet
{
    /// <summary>
    /// Implemented by PacketDataAccess.
    /// </summary>
    public interface IPacketDataAccess
    {
        DataSet GetPacketDocuments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetPacketItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        /// <summary>
        /// GetItems alone takes a flag that chooses cached data.
        /// </summary>
        DataSet GetItems(bool useCachedData, ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetStore(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetDocSchemes(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetUsers(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetAuditJournal(ColumnList columnList, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetSettlementData(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        /// <summary>
        /// Returns an int and reports the rows it could not save through failedRows, one text per
        /// int key; dataVersion travels with the header fields.
        /// </summary>
        int Save(int packetDocId, string packetNo, DateTime packetDate, int outStockPointId, int inStockPointId, string ReplSourceId, string packetCreationMode, string remarks, DataTable Items, DateTime CreatedOn, int CreatedById, int modifiedBy, DateTime modifiedOn, long dataVersion, int docSchemeId, int terminalId, out Dictionary<int, string> failedRows);
        void Delete(int packetId);
        void VoidPacket(int packetId);
        void CloseDocument(int packetDocId, DateTime closedOn, int closedBy);
        /// <summary>
        /// Takes a query string instead of column, filter and sort arguments.
        /// </summary>
        DataSet GetTransferDocs(string query);
        DataSet GetPendingPacketQty(ColumnList columns, FilterCriteria criteria, SortOrder sortorder);
    }
}
