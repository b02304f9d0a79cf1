using System;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Security.Business;
using VeldeBex.Windows.Forms;
using Common.ItemScan.UI.WinForm;
using NPOS.Types.ItemMaster;
using NPOS.Types.StockPointTransfer;
using IXLEDEX.Common;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.StockPointTransfer.UI.WinForm.Presentation
{
    /// <summary>
    /// Presentation behind the item scan panel of a stock point transfer. It works on the transfer
    /// model that the transfer screen registered as "CurrentSTFModelInstance": auto mode adds each
    /// scanned item with its sale factor, manual mode adds the entered quantity, find mode changes
    /// the quantity of an item already on the transfer.
    /// </summary>
    public class StockPointTransferItemScannerPresentation : ItemScannerPresentationBase<IStockPointTransfer>
    {
        private string _itemID = "";
        private decimal? _RSP;
        private decimal? _availableQty;
        private decimal? _available;

        public StockPointTransferItemScannerPresentation()
            : base("CurrentSTFModelInstance", "Existing StockPoint Transfer model could not be obtained.")
        {
        }

        #region Properties

        public string ItemID
        {
            get { return _itemID; }
            private set { _itemID = value; OnPropertyChanged("ItemID"); }
        }

        public decimal? RSP
        {
            get { return _RSP; }
            private set { _RSP = value; OnPropertyChanged("RSP"); }
        }

        public decimal? AvailableQty
        {
            get { return _availableQty; }
            private set { _availableQty = value; OnPropertyChanged("AvailableQty"); }
        }

        public bool AvailableQtyVisible
        {
            get { return true; }
        }

        public bool IsCodeValid
        {
            get { return CodeIsValid; }
        }

        #endregion

        #region Methods

        protected override void ShowItem(ItemInfo itemInfo)
        {
            ItemID = itemInfo.ItemId;
            base.ShowItem(itemInfo);
            RSP = itemInfo.RSP;
        }

        /// <summary>Outside find mode the stock available for the transfer is shown at once.</summary>
        protected override void OnItemLoaded(ItemInfo itemInfo, string barcode)
        {
            _available = GetAvailableQty(itemInfo, barcode);
            if (!IsFindMode)
                AvailableQty = _available;
        }

        /// <summary>Find mode: the item must be on the transfer; its quantity is the transfer line's.</summary>
        protected override void FindItem(string barcode)
        {
            var row = Model.FindTransferItem(barcode);
            Qty = DBValueToCLRConverter.ToDecimal(row["Qty"], decimal.Zero);
            // The line's own quantity is free for this line again.
            AvailableQty = _available.HasValue ? _available.Value + Qty : (decimal?)null;
        }

        protected override void ClearItem()
        {
            ItemID = "";
            base.ClearItem();
            RSP = null;
            AvailableQty = null;
        }

        /// <summary>Adds the scanned item (or, in find mode, sets the line's quantity).</summary>
        protected override void AcceptItem(string barcode, decimal qty)
        {
            UpsertScanItem(!IsFindMode, barcode, qty);
        }

        /// <summary>
        /// Tries without allowing negative stock first. When stock is short, the item's negative
        /// stock rule decides ("Policy" reads the NegativeStockCheckMode setting): "Warn" asks,
        /// "Stop" refuses with a message, "Ignore" adds anyway.
        /// </summary>
        private void UpsertScanItem(bool add, string barCode, decimal qty)
        {
            try
            {
                Upsert(add, barCode, qty, false);
            }
            catch (ItemInsufficientStockException)
            {
                ItemInfo itemInfo = ItemInfo.Get(barCode);
                if (!itemInfo.IsInventoryItem)
                    return;

                string mode = itemInfo.NegativeStockAlert;
                if (mode == "Policy")
                    mode = Convert.ToString(PolicySettingReader.Read("NegativeStockCheckMode"));

                if (mode == "Warn")
                {
                    DialogResult answer = WindowsHelper.ShowMessage(
                        AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockWarn"),
                        MessageBoxIcon.Warning, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2);
                    if (answer == DialogResult.Yes)
                        Upsert(add, barCode, qty, true);
                }
                else if (mode == "Stop")
                    WindowsHelper.ShowMessage(
                        AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockBlock"),
                        MessageBoxIcon.Warning);
                else if (mode == "Ignore")
                    Upsert(add, barCode, qty, true);
            }
        }

        private void Upsert(bool add, string barCode, decimal qty, bool ignoreStock)
        {
            if (add)
                Model.AddItem(barCode, qty, ignoreStock);
            else
                Model.UpdateTransferQuantity(barCode, qty, ignoreStock);
        }

        /// <summary>
        /// Stock in hand at the transfer's source stock point less what this transfer already holds
        /// of the item; null for non-inventory items or before a source is chosen.
        /// </summary>
        private decimal? GetAvailableQty(ItemInfo item, string barcode)
        {
            if (!item.IsInventoryItem || Model.STFFromStockPoint == null)
                return null;
            decimal onTransfer = Model.GetItemQtyinSTFDoc(barcode);
            ItemStockInfo stock = ItemStockInfo.Get(barcode, Model.STFFromStockPoint.StockPointId);
            return stock.StockInHand - onTransfer;
        }

        #endregion
    }
}
