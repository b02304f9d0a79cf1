namespace NPOS.Types.POS
{
    /// <summary>
    /// Why a payment line of a bill can not be edited.
    /// </summary>
    public enum MOPEntryLockedReasons
    {
        NoReason,
        NotLocked,
        IsDenoted,
        CreditNoteReceipt,
        CreditNoteIssue,
        ClosureBill,
        RedemptionToken,
        OriginalBill,
        CreditNoteCustomer,
        CouponAlreadyRedeemed,
        OtherReason
    }
}
