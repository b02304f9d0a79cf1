namespace IXLEDEX.Packet.Business
{
    /// <summary>
    /// State of a packet: open for editing, closed when posted, or void.
    /// </summary>
    public enum Status
    {
        Open,
        Closed,
        Void
    }
}
