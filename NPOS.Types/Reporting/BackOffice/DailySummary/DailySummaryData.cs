using System;
using NPOS.Types.Report.BackOffice;

namespace NPOS.Types.Reporting.BackOffice.DailySummary
{
    /// <summary>
    /// Daily summary document: the tables of the daily summary report's data set, under the name
    /// the reporting services use.
    /// </summary>
    [Serializable]
    public class DailySummaryData : DailySummaryReportData
    {
    }
}
