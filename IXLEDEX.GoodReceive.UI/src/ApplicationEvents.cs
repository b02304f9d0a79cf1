namespace IXLEDEX.GoodReceive.UI
{
    /// <summary>
    /// Names of the broker events the goods receive screens subscribe to.
    /// </summary>
    public static class ApplicationEvents
    {
        /// <summary>Raised by the barcode import with the barcodes read from a text file.</summary>
        public const string BarcodeImported = "BarcodeImported";
    }

    /// <summary>
    /// Codes of the policy settings the goods receive screens read.
    /// </summary>
    public static class PolicyOptionKeys
    {
        public const string AllowDamagedGoodsReceive = "AllowDamagedGoodsReceive";
    }
}
