using VeldeBex.Reporting;

namespace NPOS.Types.Reporting.BackOffice.GRT
{
    /// <summary>Report parameter: the GRTId of the document to print.</summary>
    public class GRTDocumentParamId : IReportParameter
    {
        public GRTDocumentParamId(int value)
        {
            GRTId = value;
        }

        public int GRTId { get; private set; }
    }
}
