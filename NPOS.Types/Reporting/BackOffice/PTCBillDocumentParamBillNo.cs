using VeldeBex.Reporting;

namespace NPOS.Types.Reporting.BackOffice
{
    /// <summary>Report parameter: the bill no of the petty cash bill to print.</summary>
    public class PTCBillDocumentParamBillNo : IReportParameter
    {
        public PTCBillDocumentParamBillNo(string value)
        {
            BillNo = value;
        }

        public string BillNo { get; private set; }
    }
}
