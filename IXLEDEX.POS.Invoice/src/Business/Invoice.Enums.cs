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
        None,
        EasyRewardz = EasyRewards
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
        NotLocked,
        PromotionApplicable = LockedPromotionsApplied,
        ModifyLockedModesByActivePromotion = LockedPromotionsApplied,
        LockedBecausePromotion = LockedPromotionsApplied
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
        Save,
        /// <summary>The payment screen's mode while it is open; Default is the entry mode it leaves.</summary>
        NPOSTransaction = Payment,
        Default = Entry,
        Delete,
        DeliverySlip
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
        None,
        EasyRewardz = ER,
        EASYREWARDZ = ER,
        EASY_REWARDZ = ER,
        NONE = None,
        Nil = None,
        /// <summary>In-store loyalty: no third-party program.</summary>
        InStore = None,
        /// <summary>The CRM whose customer the EMR integrator fetches.</summary>
        ThirdPartyLoyaltyCRM = EMR,
        /// <summary>EMR as the payment view names it (its loyalty discount shown, as ResolveLoyaltyBenefit applies EMR's).</summary>
        EMR_OFF = EMR,
        /// <summary>EMR as the bill return names it (the EMR integrator fetches its customer).</summary>
        GeniusSales = EMR,
        /// <summary>The Capillary CRM; the "ThirdPartyLoyalty" policy names no text for it, so no bill takes it.</summary>
        Capillary
    }

    public delegate void PromoClearedInCurrentBillEventHandler(object sender, PromoClearedInCurrentBillEventArgs e);
    public delegate void PromoResumedInCurrentBillEventHandler(object sender, PromoResumedInCurrentBillEventArgs e);
    public delegate void UserSwitchedEventHandler(object sender, UserSwitchedEventArgs e);
}
