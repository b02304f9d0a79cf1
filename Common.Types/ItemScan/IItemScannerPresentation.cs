namespace Common.Types.ItemScan
{
    /// <summary>
    /// Presentation model behind the item scanner view.
    /// </summary>
    public interface IItemScannerPresentation
    {
        /// <summary>
        /// Opens the item lookup for the scanner.
        /// </summary>
        void LookupItem();
    }
}
