using VeldeBex.Reporting;

namespace NPOS.Types.Reporting.BackOffice.Packet
{
    /// <summary>Report parameter: the document no of the packet to print.</summary>
    public class PacketDocumentParamDocNo : IReportParameter
    {
        public PacketDocumentParamDocNo(string value)
        {
            PacketDocNo = value;
        }

        public string PacketDocNo { get; private set; }
    }
}
