namespace VeldeBex.Core
{
    /// <summary>
    /// Tells whether this machine is the store's server terminal.
    /// </summary>
    public interface IServerMachineDetectionService
    {
        bool IsServerMachine();
        void MarkCurrentTerminalAsServer(int? currentTerminalId, bool isServer);
    }
}

namespace VeldeBex.Security
{
    /// <summary>
    /// Tells whether the program runs at the parent (head office) database.
    /// </summary>
    public interface IParentChildDetectionService
    {
        bool IsRunningAtParent();
    }
}
