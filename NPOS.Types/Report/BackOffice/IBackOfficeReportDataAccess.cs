/*
 * Declares the report queries of the back office data layer: each takes filter values, such as a
 * date range, a stock point, a terminal and cashier, or a document or session id, and returns a
 * typed report DataSet; GetItem instead returns a plain DataSet shaped by its column list, filter
 * and sort order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using NPOS.Types.Report;

namespace NPOS.Types.Report.BackOffice
{
    /// <summary>
    /// Implemented by BackOfficeReportDataAccess.
    /// </summary>
    public interface IBackOfficeReportDataAccess
    {
        DailySummaryReportData GetDailySummaryReportData(DateTime date,DailySummaryReportParameter reportParameter);
        SaleTreeReportData GetSaleTreeReportData(DateTime dateFrom, DateTime dateTo, String groupLevel);
        SaleStockReportData GetSaleStockReportData(DateTime dateFrom, DateTime dateTo, DateTime dateStockAsOn, int stockPoint, bool viewItemDetails);
        GoodReceiveAdviceReportData GetGoodReceiveAdviceReportData(DateTime dateFrom, DateTime dateTo, string Status, int ReplenishmentId, bool ViewItemDetails);
        StorePerformanceReportData GetStorePerformanceReportData(DateTime dateFrom, DateTime dateTo, string basedOn);
        DrawerSummaryReportData GetDrawerSummaryReportData(int sessionId);
        SettlementSummaryReportData GetSettlementReportData(DateTime dateFrom, DateTime dateTo);
        /// <summary>
        /// Overload of the range form that takes one date; the two differ only in their parameters.
        /// </summary>
        SettlementSummaryReportData GetSettlementReportData(DateTime date);
        BillRegisterReportData GetBillRegisterData(DateTime dateFrom, DateTime dateTo, int terminalId, int cashierId, bool ViewItemDetails);
        BarcodeHistoryReportData GetBarcodeHistoryData(string ItemId,int stockPointId);
        GRTDocumentReportData GetGRTDocumentReportData(int grtDocId);
        PacketDocumentReportData GetPacketDocumentReportData(int packetDocId);
        /// <summary>
        /// Its parameters are types from VeldeBex.Core, and its result is an untyped DataSet.
        /// </summary>
        DataSet GetItem(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
    }
}
