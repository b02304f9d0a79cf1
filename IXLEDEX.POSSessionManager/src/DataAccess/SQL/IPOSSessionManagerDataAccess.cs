/*
 * Defines the SQL data-access contract for sessions. Query methods take a column list, filter and
 * sort order and return DataSets. The other methods create and close sessions, register terminals,
 * store opening and closing amounts and save closing details.
 */
using System;
using System.Data;
using VeldeBex.Core;

namespace IXLEDEX.POSSessionManager.DataAccess.SQL
{
    public interface IPOSSessionManagerDataAccess
    {
        DataSet GetPOSSettlements(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        DataSet GetMOP(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetBelroZaMOP(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);
        int CreateSession(int terminalId, string status, DateTime openOn, int openById);
        DataSet GetTerminalInfo(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);
        void InsertCurrentTerminal(string terminalName, string initial, int isActive, DateTime createdOn, int createdById);
        string GetBillNo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        /// <summary>
        /// isBlindClose is 0 for a normal close and 1 for a blind close, as the model passes it.
        /// </summary>
        void CloseSession(int terminalId, int sessionId, string startBillNo, string endBillNo, DateTime closedOn, int closedById,int isBlindClose);
        DataSet GetPOSSessionInfo(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);
        DataSet GetMOPInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetPayMOPClosedSession(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetBelroZaMOPCount(int posSessionId);
        DataSet GetBelroZaMOPDet(int posSessionId);
        void SetOpeningAmt(int currentSessionId, decimal? openingAmt);
        void SetClosingAmt(int currentSessionId, decimal? closingAmt);
        bool IsCountApplicable();
        /// <summary>
        /// pospaymopcount is null when no denomination row carries an amount; success reports
        /// whether the save went through.
        /// </summary>
        void InsertSessionDetails(int possessionId, DataTable pospaymop, DataTable pospaymopcount, out bool success);
    }
}
