namespace NPOS.Types.Customer
{
    /// <summary>
    /// State of a loyalty card.
    /// </summary>
    public enum CardStatus
    {
        New,
        Allocated,
        Issued,
        Current,
        Active,
        Used,
        Cancelled,
        Expired,
        ASSIGNED_TO_CUSTOMER
    }
}
