namespace IXLEDEX.POS.Invoice.Business
{
    /// <summary>
    /// Describes the state of the bill balance after tenders.
    /// </summary>
    public enum BalanceStatus
    {
        Due,
        Paid,
        Change,
        Refund,
        NotAvailable,
        /// <summary>What the debit note check reads: an amount is still due.</summary>
        Clear = Due,
        Insufficient = Due,
        Zero = Paid
    }

    public enum CardStatus
    {
        New,
        Allocated,
        Issued,
        Expired,
        Cancelled
    }

    /// <summary>
    /// Chooses whether to clear all tenders or only promotion-locked ones.
    /// </summary>
    public enum ClearMOPOptions
    {
        All,
        PromoLockedMOPs,
        /// <summary>All, as the payment screen's Clear All names it.</summary>
        ClearMOPAndCancelPromotionForItemsAndMemo = All
    }

    public enum DeliverySlipOperations
    {
        Scan,
        Pick,
        Void,
        Reprint,
        None,
        Add,
        ConvertToSale
    }
}
