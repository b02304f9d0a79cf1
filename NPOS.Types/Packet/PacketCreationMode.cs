namespace NPOS.Types.Packet
{
    /// <summary>
    /// How a packet is made: freely, against a return advice, or for a transfer.
    /// </summary>
    public enum PacketCreationMode
    {
        Adhoc,
        Against,
        GATGRT,
        Outbound,
        Transfer
    }
}
