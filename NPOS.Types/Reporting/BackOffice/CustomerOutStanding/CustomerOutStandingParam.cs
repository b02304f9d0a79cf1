using System;
using VeldeBex.Reporting;

namespace NPOS.Types.Reporting.BackOffice.CustomerOutStanding
{
    /// <summary>
    /// Parameters of the customer outstanding report: one customer and the date range.
    /// </summary>
    public class CustomerOutStandingParam : IReportParameter
    {
        public string CustomerId { get; set; }
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
    }
}
