/*
 * Declares the storage calls for settlements: reads return DataSets, either by column list, filter
 * and sort or from a query string the caller composes, and several date-based reads list work
 * still outstanding, such as held bills, pending delivery slips, incomplete orders and overdue
 * transfer orders. Writes are separate calls: Save records a settlement with its sessions and
 * other parameters, Settle stores the settlement details and opening balance, UpdateStatus changes
 * only the status, and CloseSession closes a terminal session.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using NPOS.Types;

namespace NPOS.Types.Settlement
{
    /// <summary>
    /// Implemented by SettlementDataAccess.
    /// </summary>
    public interface ISettlementDataAccess
    {
        DataSet GetSettlements(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        /// <summary>
        /// Takes a ready-made query string rather than filter objects, as do GetPOSSessions and
        /// GetStlmSMSTextAndRecipients.
        /// </summary>
        DataSet GetSettlementInfo(string qry);
        DataSet GetPOSSettlementOth(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        DataSet GetPOSSettlementSession(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        DataSet GetMOPs(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        DataSet GetDaySettlementOthParams(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        DataSet GetPOSSessions(string qry);
        DataSet GetReasons(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        DataSet GetOpenGRCDocuments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetOpenGRTDocuments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetOpenSTFDocuments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetOpenJournalDocuments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetBillsAfterLoad(DateTime settlementLoadedOn, DateTime stlmFor);
        DataSet GetHeldPOSBills(DateTime billDate);
        DataSet GetPendingDeliverySlips(DateTime DSDate);
        DataSet GetIncompletePOSOrders(DateTime stlmFor);
        DataSet GetOverdueTransferOrders(DateTime stlmFor);
        /// <summary>
        /// Settled sessions come as an array of rows and other parameters as a whole table;
        /// footFall may be null, and the result is an int.
        /// </summary>
        int Save(int settlementId, DateTime stlmFor, DateTime? stlmOn, int stlmById, string status, long dataVersion, DataRow[] settledSessions, DataTable othParams, string reasonId,int? footFall,string comment);
        void Settle(int settlementId, DateTime? stlmOn, int stlmById, long dataVersion, string status, DataTable settlementDetails, decimal _openingBalance, string cashTypeMOPId);
        void UpdateStatus(int settlementId, DateTime? stlmOn, int stlmById, long dataVersion, string status);
        string GetBillNo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        /// <summary>
        /// The blind-close flag is passed as an int, not a bool.
        /// </summary>
        void CloseSession(int terminalId, int sessionId, string startBillNo, string endBillNo, DateTime closedOn, int closedById, int isBlindClose);
        DataSet GetHeldDeliverySlips(DateTime DSDate);
        DataTable GetStlmSMSTasks(string EventShortName);
        DataTable GetStlmSMSTextAndRecipients(string query);
        DataSet ViewAuditData(int settlementId);
    }
}
