/*
 * Holds the last Dxsend2 and DxReceive2 ids with their statuses, carried as an API reply's result.
 */
namespace DBRestore
{
    public class HOToPOSReconcileData
    {
        public long LastDxsend2Id { get; set; }
        public int LastDxSend2Status { get; set; }
        public int LastDxReceive2Status { get; set; }
        public long LastDxReceive2Id { get; set; }
    }
}
