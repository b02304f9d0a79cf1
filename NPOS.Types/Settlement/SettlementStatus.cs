namespace NPOS.Types.Settlement
{
    /// <summary>
    /// Whether a business date is still open or already settled.
    /// </summary>
    public enum SettlementStatus
    {
        Open,
        Settled
    }
}
