namespace IXLEDEX.POS.Invoice.Business
{
    /// <summary>
    /// None means no external CRM is integrated, and callers must handle it separately from the two
    /// named providers.
    /// </summary>
    public enum IntegratedCRMs
    {
        Capillary,
        EasyRewards,
        None
    }

    public enum MOPEntryLockedReasons
    {
        DenominationEntryRequired,
        LockedPromotionsApplied,
        CreditNoteTaggingRequired,
        CreditNoteIssueTypeMOP,
        DebitNoteTaggingRequired,
        DebitNoteIssueTypeMOP,
        /// <summary>
        /// When the bill total is negative, every payment row is locked for this reason.
        /// </summary>
        AllMOPsBlockedInNegativeBill,
        /// <summary>
        /// This is the only value meaning the payment row is editable.
        /// </summary>
        NotLocked
    }

    /// <summary>
    /// The member names are kept short to match the stored payment-type codes, so renaming them
    /// changes which code is matched.
    /// </summary>
    public enum MOPTypes
    {
        CSH,
        EDC,
        VCH,
        CNR,
        DNA
    }

    /// <summary>
    /// A bill moves through entry, then payment, then save, and the current mode is set by
    /// SetOperationMode.
    /// </summary>
    public enum OperationModes
    {
        Entry,
        Payment,
        Save
    }

    public enum Operations
    {
        VoidBill,
        CancelHoldBill,
        ClearPromotions,
        AssignCustomer,
        ReprintBill,
        HoldBill,
        SetPrinterONOFF,
        CreateCustomer,
        SessionClosure,
        OpeningAmtEntry,
        ClosingAmtEntry
    }

    /// <summary>
    /// None means no third-party loyalty program is used on the bill.
    /// </summary>
    public enum ThirdPartyLoyalty
    {
        EMR,
        ER,
        None
    }

    public delegate void PromoClearedInCurrentBillEventHandler(object sender, PromoClearedInCurrentBillEventArgs e);
    public delegate void PromoResumedInCurrentBillEventHandler(object sender, PromoResumedInCurrentBillEventArgs e);
    public delegate void UserSwitchedEventHandler(object sender, UserSwitchedEventArgs e);
}
