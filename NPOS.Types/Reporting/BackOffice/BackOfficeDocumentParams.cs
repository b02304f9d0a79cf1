using VeldeBex.Reporting;

namespace NPOS.Types.Reporting.BackOffice
{
    /// <summary>Report parameter: the PettyCashBillId of the document to print.</summary>
    public class PTCBillDocumentParamId : IReportParameter
    {
        public PTCBillDocumentParamId(int value)
        {
            PettyCashBillId = value;
        }

        public int PettyCashBillId { get; private set; }
    }

    /// <summary>Report parameter: the BelroZaDropId of the document to print.</summary>
    public class BelroZaDropDocumentParamId : IReportParameter
    {
        public BelroZaDropDocumentParamId(int value)
        {
            BelroZaDropId = value;
        }

        public int BelroZaDropId { get; private set; }
    }

    /// <summary>Report parameter: the BelroZaInOutId of the document to print.</summary>
    public class BelroZaInOutDocumentParamId : IReportParameter
    {
        public BelroZaInOutDocumentParamId(int value)
        {
            BelroZaInOutId = value;
        }

        public int BelroZaInOutId { get; private set; }
    }
}
