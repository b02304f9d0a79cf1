using VeldeBex.Reporting;

namespace NPOS.Types.Reporting.POS
{
    /// <summary>Report parameter: the slip no of the void delivery slip to print.</summary>
    public class DeliverySlipVoidDocumentParamSlipNo : IReportParameter
    {
        public DeliverySlipVoidDocumentParamSlipNo(string value)
        {
            DeliveryVoidSlipNo = value;
        }

        public string DeliveryVoidSlipNo { get; private set; }
    }
}
