using VeldeBex.Reporting;

namespace NPOS.Types.Reporting.POS
{
    /// <summary>Report parameter: the POSOrderNo of the order to print.</summary>
    public class POSOrderDocumentParamNo : IReportParameter
    {
        public POSOrderDocumentParamNo(string value)
        {
            POSOrderNo = value;
        }

        public string POSOrderNo { get; private set; }
    }
}
