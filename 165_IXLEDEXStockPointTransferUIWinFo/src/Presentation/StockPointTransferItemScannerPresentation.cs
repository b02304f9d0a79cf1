using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Security.Business;
using VeldeBex.Windows.Forms;
using Common.Types.ItemScan;
using NPOS.Types;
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
    public class StockPointTransferItemScannerPresentation : PresentationModelBase, IItemScannerPresentation
    {
        private IStockPointTransfer _stockPointTransfer;
        private string _mode = "A";
        private string _barCode = "";
        private string _itemName = "";
        private string _itemID = "";
        private decimal _qty;
        private decimal? _MRP;
        private decimal? _RSP;
        private decimal? _availableQty;
        private bool _isCodeValid;

        /// <summary>Raised with the barcode when find mode locates an item on the transfer.</summary>
        public event EventHandler<GlobalEventArgs> ItemSelectionChanged;

        public StockPointTransferItemScannerPresentation()
        {
            _stockPointTransfer = Unity.Instance.Resolve<IStockPointTransfer>("CurrentSTFModelInstance");
            if (_stockPointTransfer == null)
                throw new UIException("Existing StockPoint Transfer model could not be obtained.");

            DisplayName = "Item Scanning";
            ApplicationEventBroker.Instance.RegisterPublisher("ItemSelectionChanged", this, "ItemSelectionChanged");
        }

        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterPublisher("ItemSelectionChanged", this, "ItemSelectionChanged");
            _stockPointTransfer = null;
            base.OnDispose();
        }

        #region Properties

        public bool IsAutoMode
        {
            get { return _mode == "A"; }
            set { SetMode(value, "A"); }
        }

        public bool IsFindMode
        {
            get { return _mode == "F"; }
            set { SetMode(value, "F"); }
        }

        public bool IsManualMode
        {
            get { return _mode == "M"; }
            set { SetMode(value, "M"); }
        }

        public string Barcode
        {
            get { return _barCode; }
            set
            {
                _barCode = (value ?? "").TrimStart('0');
                Load(_barCode);
                OnPropertyChanged("Barcode");
            }
        }

        public string ItemName
        {
            get { return _itemName; }
            private set { _itemName = value; OnPropertyChanged("ItemName"); }
        }

        public string ItemID
        {
            get { return _itemID; }
            private set { _itemID = value; OnPropertyChanged("ItemID"); }
        }

        public decimal Qty
        {
            get { return _qty; }
            set { _qty = value; OnPropertyChanged("Qty"); }
        }

        public decimal? MRP
        {
            get { return _MRP; }
            private set { _MRP = value; OnPropertyChanged("MRP"); }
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

        /// <summary>In auto mode each scan takes the item's sale factor, so the quantity is not edited.</summary>
        public bool QtyEnabled
        {
            get { return _mode != "A"; }
        }

        public Color QuantityBackColor
        {
            get { return _mode == "A" ? Color.WhiteSmoke : SystemColors.Window; }
        }

        public bool IsCodeValid
        {
            get { return _isCodeValid; }
        }

        #endregion

        #region Methods

        private void SetMode(bool value, string mode)
        {
            if (!value || _mode == mode)
                return;
            _mode = mode;
            OnPropertyChanged("IsAutoMode");
            OnPropertyChanged("IsFindMode");
            OnPropertyChanged("IsManualMode");
            OnPropertyChanged("QtyEnabled");
            OnPropertyChanged("QuantityBackColor");
            Load(_barCode);
        }

        /// <summary>
        /// Fills the item fields for a barcode. In find mode the item must be on the transfer and
        /// its quantity is the transfer line's; an unknown barcode clears the fields.
        /// </summary>
        public void Load(string barcode)
        {
            ItemInfo itemInfo = string.IsNullOrEmpty(barcode) ? null : ItemInfo.Get(barcode);
            if (itemInfo == null || !itemInfo.HasValue)
            {
                Clear();
                return;
            }

            ItemName = itemInfo.Name;
            ItemID = itemInfo.ItemId;
            MRP = itemInfo.MRP;
            RSP = itemInfo.RSP;
            Qty = itemInfo.SaleFactor;
            _isCodeValid = true;

            decimal? available = GetAvailableQty(itemInfo, barcode);
            if (IsFindMode)
            {
                try
                {
                    var row = _stockPointTransfer.FindTransferItem(barcode);
                    Qty = DBValueToCLRConverter.ToDecimal(row["Qty"], decimal.Zero);
                    // The line's own quantity is free for this line again.
                    AvailableQty = available.HasValue ? available.Value + Qty : (decimal?)null;
                    if (ItemSelectionChanged != null)
                        ItemSelectionChanged(this, new GlobalEventArgs(barcode));
                }
                catch (BLLException)
                {
                    Clear();
                }
            }
            else
                AvailableQty = available;
        }

        private void Clear()
        {
            ItemName = "";
            ItemID = "";
            Qty = 0m;
            MRP = null;
            RSP = null;
            AvailableQty = null;
            _isCodeValid = false;
        }

        /// <summary>
        /// Adds the scanned item (or, in find mode, sets the line's quantity) and resets the scan
        /// fields. An invalid code or a zero quantity is refused.
        /// </summary>
        public void Accept()
        {
            if (!_isCodeValid)
                throw new InvalidBarcodeException(Barcode, AppContext.ResourceManager.GetString("STF_InvalidBarCode"));
            if (Qty == 0m)
                throw new InvalidBarcodeException(Barcode, AppContext.ResourceManager.GetString("STF_InvalidQuantity"));

            UpsertScanItem(!IsFindMode, _barCode, Qty);

            _barCode = "";
            Clear();
            OnPropertyChanged("Barcode");
        }

        void IItemScannerPresentation.LookupItem()
        {
            VeldeBex.Windows.Forms.Lookup.LookupManager manager = new VeldeBex.Windows.Forms.Lookup.LookupManager();
            manager.Show(ApplicationLookups.ItemLookup, VeldeBex.Windows.Forms.Lookup.LookupSelectionModes.Single);
            if (manager.GetSelection().Length == 0)
                return;
            Barcode = DBValueToCLRConverter.ToString(manager.GetSelection()[0]["Barcode"], "");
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
                _stockPointTransfer.AddItem(barCode, qty, ignoreStock);
            else
                _stockPointTransfer.UpdateTransferQuantity(barCode, qty, ignoreStock);
        }

        /// <summary>
        /// Stock in hand at the transfer's source stock point less what this transfer already holds
        /// of the item; null for non-inventory items or before a source is chosen.
        /// </summary>
        private decimal? GetAvailableQty(ItemInfo item, string barcode)
        {
            if (!item.IsInventoryItem || _stockPointTransfer.STFFromStockPoint == null)
                return null;
            decimal onTransfer = _stockPointTransfer.GetItemQtyinSTFDoc(barcode);
            ItemStockInfo stock = ItemStockInfo.Get(barcode, _stockPointTransfer.STFFromStockPoint.StockPointId);
            return stock.StockInHand - onTransfer;
        }

        #endregion
    }
}
