using System;

namespace IXLEDEX.Packet.Business
{
    /// <summary>
    /// Raised when items are added to or removed from a packet.
    /// </summary>
    public class PacketItemCollectionChangedEventArgs : EventArgs
    {
    }
}
