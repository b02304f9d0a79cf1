/*
 * Report contract that extends IBusinessObject with three getters returning typed drawer-summary,
 * invoice and settlement-summary data for a session id, invoice id or date.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using NPOS.Types.Report;
using NPOS.Types.Security;
using NPOS.Types.Report.Common;

namespace NPOS.Types.Report.POS
{
    /// <summary>
    /// Implemented by POSReportModel.
    /// </summary>
    public interface IPOSReportModel : IBusinessObject
    {
        DrawerSummaryReportData GetDrawerSummaryReportData(int sessionId);
        POSDefaultInvoiceData GetInvoiceReportData(int invoiceId);
        SettlementSummaryReportData GetSettlementSummaryReportdata(DateTime date);
    }
}
