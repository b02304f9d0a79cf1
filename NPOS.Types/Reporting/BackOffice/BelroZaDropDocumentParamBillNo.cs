using VeldeBex.Reporting;

namespace NPOS.Types.Reporting.BackOffice
{
    /// <summary>Report parameter: the document no of the payment drop to print.</summary>
    public class BelroZaDropDocumentParamBillNo : IReportParameter
    {
        public BelroZaDropDocumentParamBillNo(string value)
        {
            DocumentNo = value;
        }

        public string DocumentNo { get; private set; }
    }
}
