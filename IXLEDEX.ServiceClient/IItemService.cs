namespace IXLEDEX.ServiceClient
{
    /// <summary>
    /// The head office's item service: the stock of an item at the stores of the chain.
    /// </summary>
    public interface IItemService
    {
        /// <summary>
        /// The item's stock at every store of the chain.
        /// </summary>
        ItemStock GetItemStock(string barcode, string cuid, string accessKey);

        /// <summary>
        /// The item's stock at the stores in the same city as the store with the given CUID.
        /// </summary>
        ItemStock GetItemStockInSameCity(string barcode, string cuid, string accessKey);

        /// <summary>
        /// The item with its masters, for the till to save when the store lacks it.
        /// </summary>
        IXLEDEX.POS.Invoice.ItemMaster GetItemMaster(string barcode, string cuid, string accessKey);
    }
}
