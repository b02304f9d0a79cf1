using VeldeBex.Reporting;

namespace NPOS.Types.Reporting.BackOffice.Packet
{
    /// <summary>Report parameter: the PacketDocumentId of the document to print.</summary>
    public class PacketDocumentParamId : IReportParameter
    {
        public PacketDocumentParamId(int value)
        {
            PacketDocumentId = value;
        }

        public int PacketDocumentId { get; private set; }
    }
}
