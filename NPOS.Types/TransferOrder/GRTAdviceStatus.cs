namespace NPOS.Types.TransferOrder
{
    /// <summary>
    /// State of a transfer order (goods return advice).
    /// </summary>
    public enum GRTAdviceStatus
    {
        Open,
        Closed
    }
}
