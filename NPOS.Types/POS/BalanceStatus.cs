namespace NPOS.Types.POS
{
    /// <summary>
    /// State of a bill's balance against its payments (gift voucher and deposit/refund bills).
    /// </summary>
    public enum BalanceStatus
    {
        None,
        Partial,
        Complete,
        Cash,
        Change,
        Exchange,
        Balanced,
        InBalance,
        NotBalanced,
        Refundable,
        CashRefund,
        CNI,
        DNI,
        Undeposited
    }
}
