using VeldeBex.Reporting;

namespace NPOS.Types.Reporting.POS
{
    /// <summary>Report parameter: the bill no of the deposit or refund bill to print.</summary>
    public class POSDepRefBillDocumentParamBillNo : IReportParameter
    {
        public POSDepRefBillDocumentParamBillNo(string value)
        {
            BillNo = value;
        }

        public string BillNo { get; private set; }
    }
}
