namespace NPOS.Types.POSBillModification
{
    /// <summary>
    /// Why a tender line of a modified bill can't be changed; Unlocked when it can.
    /// </summary>
    public enum MOPEntryLockedReasons
    {
        Unlocked,
        PromotionApplied,
        DenominationEntryAllowed,
        CNRExists,
        CNIExists,
        NetPayableIsNegative
    }
}
