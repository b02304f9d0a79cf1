using VeldeBex.Reporting;

namespace NPOS.Types.Reporting.BackOffice.GiftVoucher
{
    /// <summary>Report parameter: the GVBillNo of the gift voucher bill to print.</summary>
    public class GVBillDocumentParamBillNo : IReportParameter
    {
        public GVBillDocumentParamBillNo(string value)
        {
            GVBillNo = value;
        }

        public string GVBillNo { get; private set; }
    }
}
