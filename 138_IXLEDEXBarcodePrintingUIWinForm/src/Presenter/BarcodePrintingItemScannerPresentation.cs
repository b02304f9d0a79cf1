using System;
using System.Drawing;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using Common.Types.ItemScan;
using IXLEDEX.Common;
using NPOS.Types;
using NPOS.Types.ItemMaster;
using NPOS.Types.BarcodePrinting;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.BarcodePrinting.UI.WinForm.Presenter
{
    /// <summary>
    /// Presentation behind the item scan panel of the barcode label screen. It works on the model
    /// that the screen registered as "CurrentBarcodePrintingModelInstance": auto and manual mode add
    /// the scanned item to the print list, find mode changes the quantity of an item already there.
    /// </summary>
    public class BarcodePrintingItemScannerPresentation : PresentationModelBase, IItemScannerPresentation
    {
        private IBarcodePrintingModel _barcodePrinting;
        private string _mode = "A";
        private string _barCode = "";
        private string _barcodeToDisplay = "";
        private string _itemName = "";
        private string _itemID = "";
        private decimal _qty;
        private decimal? _MRP;
        private decimal? _RSP;
        private decimal? _availableQty;
        private bool _isCodeValid;

        /// <summary>Raised with the barcode when find mode locates an item on the print list.</summary>
        public event EventHandler<GlobalEventArgs> ItemSelectionChanged;

        public BarcodePrintingItemScannerPresentation()
        {
            _barcodePrinting = Unity.Instance.Resolve<IBarcodePrintingModel>("CurrentBarcodePrintingModelInstance");
            if (_barcodePrinting == null)
                throw new UIException("Existing barcode printing model could not be obtained.");

            DisplayName = "Item Scanning";
            ApplicationEventBroker.Instance.RegisterPublisher("ItemSelectionChanged", this, "ItemSelectionChanged");
        }

        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterPublisher("ItemSelectionChanged", this, "ItemSelectionChanged");
            _barcodePrinting = null;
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

        /// <summary>Leading zeros are dropped before the item is looked up.</summary>
        public string Barcode
        {
            get { return _barCode; }
            set
            {
                _barCode = (value ?? "").TrimStart('0');
                if (!string.IsNullOrEmpty(_barCode))
                    Load(_barCode);
                OnPropertyChanged("Barcode");
            }
        }

        public string BarcodeToDisplay
        {
            get { return _barcodeToDisplay; }
            private set { _barcodeToDisplay = value; OnPropertyChanged("BarcodeToDisplay"); }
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

        /// <summary>Labels are printed without regard to stock, so no stock figure is shown.</summary>
        public bool AvailableQtyVisible
        {
            get { return false; }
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

        public Color QuantityForeColor
        {
            get { return _mode == "A" ? Color.DarkGray : SystemColors.ControlText; }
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
            OnPropertyChanged("QuantityForeColor");
        }

        /// <summary>
        /// Fills the item fields for a barcode. In find mode the item must be on the print list;
        /// an unknown barcode clears the fields.
        /// </summary>
        public void Load(string barcode)
        {
            ItemInfo itemInfo = ItemInfo.Get(barcode);
            if (!itemInfo.HasValue)
            {
                Clear();
                return;
            }

            ItemName = itemInfo.Name;
            ItemID = itemInfo.ItemId;
            BarcodeToDisplay = itemInfo.Barcode;
            MRP = itemInfo.MRP;
            RSP = itemInfo.RSP;
            Qty = itemInfo.SaleFactor;
            _isCodeValid = true;

            if (IsFindMode)
            {
                try
                {
                    _barcodePrinting.FindBarcodePrintingItem(barcode);
                    if (ItemSelectionChanged != null)
                        ItemSelectionChanged(this, new GlobalEventArgs(barcode));
                }
                catch (BLLException)
                {
                    Clear();
                }
            }
        }

        private void Clear()
        {
            ItemName = "";
            ItemID = "";
            BarcodeToDisplay = "";
            Qty = 0m;
            MRP = null;
            RSP = null;
            AvailableQty = null;
            _isCodeValid = false;
        }

        /// <summary>
        /// Adds the scanned item to the print list (or, in find mode, sets its quantity) and resets
        /// the scan fields. An invalid code or a zero quantity is refused.
        /// </summary>
        public void Accept()
        {
            if (!_isCodeValid)
                throw new InvalidBarcodeException(Barcode, string.Format(AppContext.ResourceManager.GetString("Packet_InvalidBarCode"), Barcode));
            if (Qty == 0m)
                throw new InvalidBarcodeException(Barcode, AppContext.ResourceManager.GetString("Packet_InvalidQuantity"));

            try
            {
                if (IsFindMode)
                    _barcodePrinting.UpdateQuantity(_barCode, Qty);
                else
                    _barcodePrinting.LoadScannedItem(_barCode, Qty, null);
            }
            catch (ItemInsufficientStockException)
            {
            }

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

        #endregion
    }
}
