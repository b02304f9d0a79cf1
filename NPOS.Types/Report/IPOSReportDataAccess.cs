/*
 * Data-access contract for POS reports: typed drawer-summary, invoice and settlement-summary data
 * keyed by session id, invoice id or date, plus settlement rows as an untyped DataSet shaped by
 * caller-supplied columns, filter and sort order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using NPOS.Types.Report.POS;

namespace NPOS.Types.Report
{
    /// <summary>
    /// Implemented by POSReportDataAccess.
    /// </summary>
    public interface IPOSReportDataAccess
    {
        DrawerSummaryReportData GetDrawerSummaryReportData(int sessionId);
        POSDefaultInvoiceData GetInvoiceReportData(int invoiceId);
        System.Data.DataSet GetSettlementData( VeldeBex.Core.ColumnList columnList, VeldeBex.Core.FilterCriteria filterCriteria, VeldeBex.Core.SortOrder sortOrder);
        SettlementSummaryReportData GetSettlementReportData(System.DateTime date);
    }
}
