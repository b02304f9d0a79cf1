namespace NPOS.Types.StockPointTransfer
{
    /// <summary>
    /// State of a stock point transfer document.
    /// </summary>
    public enum STFStatus
    {
        Open,
        Closed,
        /// <summary>The same state as Open (the UI's spelling).</summary>
        OPEN = Open
    }
}
