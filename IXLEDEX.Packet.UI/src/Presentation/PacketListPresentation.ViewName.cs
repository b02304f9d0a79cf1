namespace IXLEDEX.Packet.UI.Presentation
{
    public partial class PacketListPresentation
    {
        /// <summary>The name the packet screen is shown under in the root window region.</summary>
        private string GetViewPartName()
        {
            return "PacketView";
        }
    }
}
