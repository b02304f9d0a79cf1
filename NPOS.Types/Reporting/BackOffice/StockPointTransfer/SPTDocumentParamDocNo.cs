using VeldeBex.Reporting;

namespace NPOS.Types.Reporting.BackOffice.StockPointTransfer
{
    /// <summary>Report parameter: the document no of the stock point transfer to print.</summary>
    public class SPTDocumentParamDocNo : IReportParameter
    {
        public SPTDocumentParamDocNo(string value)
        {
            SPTDocNo = value;
        }

        public string SPTDocNo { get; private set; }
    }
}
