using VeldeBex.Reporting;

namespace NPOS.Types.Reporting.POS
{
    /// <summary>Report parameter: the SlipNo of the delivery slip to print.</summary>
    public class DeliverySlipDocumentParamSlipNo : IReportParameter
    {
        public DeliverySlipDocumentParamSlipNo(string value)
        {
            SlipNo = value;
        }

        public string SlipNo { get; private set; }
    }
}
