using VeldeBex.Reporting;

namespace NPOS.Types.Reporting.BackOffice.GRT
{
    /// <summary>Report parameter: the document no of the goods return to print.</summary>
    public class GRTDocumentParamDocNo : IReportParameter
    {
        public GRTDocumentParamDocNo(string value)
        {
            GRTDocNo = value;
        }

        public string GRTDocNo { get; private set; }
    }
}
