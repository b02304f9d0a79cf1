namespace NPOS.Types.POSBillModification
{
    /// <summary>
    /// What is left of a modified bill after its tenders: nothing, change or refund to give, or a
    /// credit or debit note to raise.
    /// </summary>
    public enum BalanceStatus
    {
        None,
        Zero,
        Balance,
        Change,
        ChangeToCustomer,
        Refund,
        RefundToCustomer,
        CreditNote,
        CreditNoteIssued,
        DebitNote,
        DebitNoteIssued
    }
}
