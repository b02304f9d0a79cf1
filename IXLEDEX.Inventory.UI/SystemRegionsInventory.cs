namespace IXLEDEX.Inventory.UI
{
    /// <summary>
    /// The region and view names under which a failed inventory post's summary is shown.
    /// </summary>
    public static class SystemRegionsInventory
    {
        public const string InventoryPostSummary = "InventoryPostSummary";
        public const string InventoryPostSummaryView = "InventoryPostSummaryView";
    }
}
