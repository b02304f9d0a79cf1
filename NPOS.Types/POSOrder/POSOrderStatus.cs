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
        // The names the order's save writes its codes by (C, P, I); its load reads the same codes
        // back under the names above.
        Cancelled = Processed,
        Closed = Confirmed,
        Inactive = Issued
    }
}
