using VeldeBex.Reporting;

namespace NPOS.Types.Reporting.BackOffice.StockPointTransfer
{
    /// <summary>Report parameter: the SPTId of the document to print.</summary>
    public class SPTDocumentParamId : IReportParameter
    {
        public SPTDocumentParamId(int value)
        {
            SPTId = value;
        }

        public int SPTId { get; private set; }
    }
}
