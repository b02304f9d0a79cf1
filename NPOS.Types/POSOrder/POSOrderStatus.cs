namespace NPOS.Types.POSOrder
{
    /// <summary>
    /// State of a POS order.
    /// </summary>
    public enum POSOrderStatus
    {
        New,
        Confirmed,
        Issued,
        Processed,
        PartiallyCancelled,
        Cancelled,
        Closed,
        Inactive
    }
}
