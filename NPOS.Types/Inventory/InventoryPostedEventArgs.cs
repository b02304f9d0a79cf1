using System;
using System.Data;

namespace NPOS.Types.Inventory
{
    /// <summary>
    /// Raised after a document's stock has been posted: whether it succeeded, the items that
    /// failed and the items that hold no stock.
    /// </summary>
    public class InventoryPostedEventArgs : EventArgs
    {
        public InventoryPostedEventArgs(bool isPostSuccessful, DataTable errorItems, DataTable nonInventoryItems)
        {
            IsPostSuccessful = isPostSuccessful;
            ErrorItems = errorItems;
            NonInventoryItems = nonInventoryItems;
        }

        public bool IsPostSuccessful { get; private set; }

        public DataTable ErrorItems { get; private set; }

        public DataTable NonInventoryItems { get; private set; }
    }
}
