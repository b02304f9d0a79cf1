using System;
using VeldeBex.Reporting;

namespace NPOS.Types.Reporting.BackOffice.Settlement
{
    /// <summary>Report parameter: the bill date of the cash book.</summary>
    public class CashBookParamBillDate : IReportParameter
    {
        public CashBookParamBillDate(DateTime value)
        {
            BillDate = value;
        }

        public DateTime BillDate { get; private set; }
    }
}
