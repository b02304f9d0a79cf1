namespace NPOS.Types.DepRefBill
{
    /// <summary>
    /// Why a tender line of a deposit or refund bill can't be changed; NotLocked when it can.
    /// </summary>
    public enum MOPEntryLockedReasons
    {
        NotLocked,
        OriginalBill,
        CreditNoteCustomer,
        CouponAlreadyRedeemed,
        OtherReason
    }
}
