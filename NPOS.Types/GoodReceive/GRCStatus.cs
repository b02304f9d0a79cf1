namespace NPOS.Types.GoodReceive
{
    /// <summary>
    /// State of a goods receive document.
    /// </summary>
    public enum GRCStatus
    {
        Open,
        Closed,
        Settled
    }
}
