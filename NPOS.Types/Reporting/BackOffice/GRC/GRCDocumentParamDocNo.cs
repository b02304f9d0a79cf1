using VeldeBex.Reporting;

namespace NPOS.Types.Reporting.BackOffice.GRC
{
    /// <summary>Report parameter: the document no of the goods receipt to print.</summary>
    public class GRCDocumentParamDocNo : IReportParameter
    {
        public GRCDocumentParamDocNo(string value)
        {
            GRCDocNo = value;
        }

        public string GRCDocNo { get; private set; }
    }
}
