namespace NPOS.Types.Terminal
{
    /// <summary>
    /// Working mode of a till, stored in Terminal.POSMode as "P", "D" or "C". Several names stand
    /// for the same mode, as the callers spell it. A mode's name (ToString) is the module its
    /// rights are read from (POS, DeliverySlip, CollectionCentre); under Mono that name is the one
    /// this order of the names gives (its sort of the names by value is not stable: moving or adding
    /// a name changes which alias ToString gives).
    /// </summary>
    public enum POSMode
    {
        /// <summary>"P": normal billing.</summary>
        Billing = 0,
        Retail = 0,
        POSTerminal = 0,
        Standard = 0,
        POS = 0,
        Sales = 0,
        RETAIL = 0,
        Sale = 0,
        Normal = 0,
        /// <summary>"D": delivery slips only.</summary>
        DS = 1,
        DeliverySlip = 1,
        DeliverySlipEntry = 1,
        POSWithDS = 1,
        /// <summary>"C": collection counter for delivery slips.</summary>
        Counter = 2,
        Collection = 2,
        POSWithoutDS = 2,
        CollectionCentre = 2,
        CC = 2,
        ClickCollect = 2,
        SalesOrder = 3,
        Order = 4,
        PickAndPack = 5,
        MLP = 6,
        TRAINING = 7,
        Restaurant = 8,
        RETN = 9,
        EXCH = 10,
        /// <summary>Modes the POS invoice (093) tests for and no terminal here is set to.</summary>
        ChairBilling = 11,
        Client = 12,
        Hybrid = 13,
        OutTax = 14,
        NonMerchandise = 15,
        Store = 16,
        TENDER = 17,
        MAXIMAL = 18,
        /// <summary>Modes the POS invoice screen (104) tests for and no terminal here is set to.</summary>
        ManualItemSales = 20,
        PoSTouch = 23,
        WalkAround = 24,
        BOS = 25,
        POSEOD = 26,
        TerminalEOD = 27,
        Offline = 28,
        CallCentre = 29,
        F = 30,
        L = 31
    }
}
