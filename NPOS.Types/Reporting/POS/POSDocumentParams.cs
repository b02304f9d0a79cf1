using VeldeBex.Reporting;

namespace NPOS.Types.Reporting.POS
{
    /// <summary>Report parameter: the POSBillId of the document to print.</summary>
    public class POSBillDocumentParamId : IReportParameter
    {
        public POSBillDocumentParamId(int value)
        {
            POSBillId = value;
        }

        public int POSBillId { get; private set; }
    }

    /// <summary>Report parameter: the POSBillNo of the document to print.</summary>
    public class POSBillDocumentParamBillNo : IReportParameter
    {
        public POSBillDocumentParamBillNo(string value)
        {
            POSBillNo = value;
        }

        public string POSBillNo { get; private set; }
    }

    /// <summary>Report parameter: the POSBillVoidId of the document to print.</summary>
    public class POSBillVoidDocumentParamBillId : IReportParameter
    {
        public POSBillVoidDocumentParamBillId(int value)
        {
            POSBillVoidId = value;
        }

        public int POSBillVoidId { get; private set; }
    }

    /// <summary>Report parameter: the DeliverySlipId of the document to print.</summary>
    public class DeliverySlipDocumentParamId : IReportParameter
    {
        public DeliverySlipDocumentParamId(int value)
        {
            DeliverySlipId = value;
        }

        public int DeliverySlipId { get; private set; }
    }

    /// <summary>Report parameter: the DeliverySlipVoidId of the document to print.</summary>
    public class DeliverySlipVoidDocumentParamId : IReportParameter
    {
        public DeliverySlipVoidDocumentParamId(int value)
        {
            DeliverySlipVoidId = value;
        }

        public int DeliverySlipVoidId { get; private set; }
    }

    /// <summary>Report parameter: the HoldPOSBillId of the document to print.</summary>
    public class HoldPosBillDocumentParamId : IReportParameter
    {
        public HoldPosBillDocumentParamId(int value)
        {
            HoldPOSBillId = value;
        }

        public int HoldPOSBillId { get; private set; }
    }

    /// <summary>Report parameter: the POSOrderId of the document to print.</summary>
    public class POSOrderDocumentParamId : IReportParameter
    {
        public POSOrderDocumentParamId(int value)
        {
            POSOrderId = value;
        }

        public int POSOrderId { get; private set; }
    }

    /// <summary>Report parameter: the DepRefBillId of the document to print.</summary>
    public class POSDepRefBillDocumentParamId : IReportParameter
    {
        public POSDepRefBillDocumentParamId(int value)
        {
            DepRefBillId = value;
        }

        public int DepRefBillId { get; private set; }
    }
}
