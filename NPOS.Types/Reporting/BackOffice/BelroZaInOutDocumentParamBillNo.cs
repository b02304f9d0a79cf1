using VeldeBex.Reporting;

namespace NPOS.Types.Reporting.BackOffice
{
    /// <summary>Report parameter: the document no of the pay in/out to print.</summary>
    public class BelroZaInOutDocumentParamBillNo : IReportParameter
    {
        public BelroZaInOutDocumentParamBillNo(string value)
        {
            DocumentNo = value;
        }

        public string DocumentNo { get; private set; }
    }
}
