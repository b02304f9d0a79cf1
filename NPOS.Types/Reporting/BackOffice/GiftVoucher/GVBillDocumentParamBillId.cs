using VeldeBex.Reporting;

namespace NPOS.Types.Reporting.BackOffice.GiftVoucher
{
    /// <summary>Report parameter: the GVBillId of the document to print.</summary>
    public class GVBillDocumentParamBillId : IReportParameter
    {
        public GVBillDocumentParamBillId(int value)
        {
            GVBillId = value;
        }

        public int GVBillId { get; private set; }
    }
}
