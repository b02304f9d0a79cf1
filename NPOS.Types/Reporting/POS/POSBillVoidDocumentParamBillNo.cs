using VeldeBex.Reporting;

namespace NPOS.Types.Reporting.POS
{
    /// <summary>Report parameter: the bill no of the void bill to print.</summary>
    public class POSBillVoidDocumentParamBillNo : IReportParameter
    {
        public POSBillVoidDocumentParamBillNo(string value)
        {
            POSVoidBillNo = value;
        }

        public string POSVoidBillNo { get; private set; }
    }
}
