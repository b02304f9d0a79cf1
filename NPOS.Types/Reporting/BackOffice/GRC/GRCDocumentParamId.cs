using VeldeBex.Reporting;

namespace NPOS.Types.Reporting.BackOffice.GRC
{
    /// <summary>Report parameter: the GRCId of the document to print.</summary>
    public class GRCDocumentParamId : IReportParameter
    {
        public GRCDocumentParamId(int value)
        {
            GRCId = value;
        }

        public int GRCId { get; private set; }
    }
}
