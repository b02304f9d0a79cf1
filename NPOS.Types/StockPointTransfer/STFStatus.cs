namespace NPOS.Types.StockPointTransfer
{
    /// <summary>
    /// State of a stock point transfer document.
    /// </summary>
    public enum STFStatus
    {
        Open,
        Closed
    }
}
