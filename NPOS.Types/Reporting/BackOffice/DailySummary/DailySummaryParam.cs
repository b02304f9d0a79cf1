using System;
using VeldeBex.Reporting;

namespace NPOS.Types.Reporting.BackOffice.DailySummary
{
    /// <summary>Report parameter: the date of the daily summary.</summary>
    public class DailySummaryParam : IReportParameter
    {
        public DailySummaryParam(DateTime value)
        {
            DateAsOn = value;
        }

        public DateTime DateAsOn { get; private set; }
    }
}
