using System;
using VeldeBex.Reporting;

namespace NPOS.Types.Reporting.BackOffice.TaxSummary
{
    /// <summary>
    /// Parameters of the tax summary report: the grouping ("Daily", "Weekly", "Monthly",
    /// "Quarterly") and the date range.
    /// </summary>
    public class TaxSummaryParam : IReportParameter
    {
        public string BasedOn { get; set; }
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
    }
}
