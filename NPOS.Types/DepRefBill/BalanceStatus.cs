namespace NPOS.Types.DepRefBill
{
    /// <summary>
    /// What is left of a deposit or refund bill after its tenders.
    /// </summary>
    public enum BalanceStatus
    {
        Undeposited,
        Balanced,
        InBalance,
        NotBalanced,
        Change,
        Refundable,
        CashRefund,
        CNI,
        DNI
    }
}
