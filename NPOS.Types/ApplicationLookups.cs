/*
 * Holds the string keys under which lookup readers are registered and then resolved by name in the
 * Unity container. A reader is found only by resolving the same string it was registered under.
 */
namespace NPOS.Types
{
    /// <summary>
    /// Names under which the lookup readers are registered in the Unity container.
    /// </summary>
    public static class ApplicationLookups
    {
        /// <summary>
        /// Each value repeats its constant's name. Code that registers and code that resolves
        /// should both use these constants, since a mistyped literal misses the registration.
        /// </summary>
        public const string AuditJournalLookup = "AuditJournalLookup";
        public const string CardLookup = "CardLookup";
        public const string ChargeLookup = "ChargeLookup";
        public const string CityLookup = "CityLookup";
        public const string CustomerLookup = "CustomerLookup";
        public const string DocNumberingSchemeLookup = "DocNumberingSchemeLookup";
        public const string GRAdviceLookup = "GRAdviceLookup";
        public const string ItemLookup = "ItemLookup";
        public const string MultiPriceItemLookup = "MultiPriceItemLookup";
        public const string PTCHeadLookup = "PTCHeadLookup";
        public const string ReasonLookup = "ReasonLookup";
        public const string ReplenishmentSourceLookup = "ReplenishmentSourceLookup";
        public const string SalesPersonLookup = "SalesPersonLookup";
        public const string StockPointLookup = "StockPointLookup";
        /// <summary>
        /// This key and the next are distinct, so each unreconciled advice reader needs its own
        /// registration.
        /// </summary>
        public const string UnreconciledAdviceItemLookup = "UnreconciledAdviceItemLookup";
        public const string UnreconciledAdvicePacketLookup = "UnreconciledAdvicePacketLookup";
    }
}
