using System.Drawing;
using IXLEDEX.Common;
using NPOS.Types.ItemMaster;
using NPOS.Types.BarcodePrinting;
using Common.ItemScan.UI.WinForm;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.BarcodePrinting.UI.WinForm.Presenter
{
    /// <summary>
    /// Presentation behind the item scan panel of the barcode label screen. It works on the model
    /// that the screen registered as "CurrentBarcodePrintingModelInstance": auto and manual mode add
    /// the scanned item to the print list, find mode changes the quantity of an item already there.
    /// </summary>
    public class BarcodePrintingItemScannerPresentation : ItemScannerPresentationBase<IBarcodePrintingModel>
    {
        private string _barcodeToDisplay = "";
        private string _itemID = "";
        private decimal? _RSP;
        private decimal? _availableQty;

        public BarcodePrintingItemScannerPresentation()
            : base("CurrentBarcodePrintingModelInstance", "Existing barcode printing model could not be obtained.")
        {
        }

        #region Properties

        public string BarcodeToDisplay
        {
            get { return _barcodeToDisplay; }
            private set { _barcodeToDisplay = value; OnPropertyChanged("BarcodeToDisplay"); }
        }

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

        /// <summary>Labels are printed without regard to stock, so no stock figure is shown.</summary>
        public bool AvailableQtyVisible
        {
            get { return false; }
        }

        public Color QuantityForeColor
        {
            get { return IsAutoMode ? Color.DarkGray : SystemColors.ControlText; }
        }

        public bool IsCodeValid
        {
            get { return CodeIsValid; }
        }

        /// <summary>An emptied barcode keeps the last item shown.</summary>
        protected override bool LoadsEmptyBarcode
        {
            get { return false; }
        }

        protected override string InvalidBarcodeMessage
        {
            get { return string.Format(AppContext.ResourceManager.GetString("Packet_InvalidBarCode"), Barcode); }
        }

        protected override string InvalidQuantityMessage
        {
            get { return AppContext.ResourceManager.GetString("Packet_InvalidQuantity"); }
        }

        #endregion

        #region Methods

        /// <summary>A mode change does not load the barcode again.</summary>
        protected override void OnModeChanged()
        {
            OnPropertyChanged("QuantityForeColor");
        }

        protected override void ShowItem(ItemInfo itemInfo)
        {
            ItemID = itemInfo.ItemId;
            BarcodeToDisplay = itemInfo.Barcode;
            base.ShowItem(itemInfo);
            RSP = itemInfo.RSP;
        }

        /// <summary>Find mode: the item must be on the print list.</summary>
        protected override void FindItem(string barcode)
        {
            Model.FindBarcodePrintingItem(barcode);
        }

        protected override void ClearItem()
        {
            ItemID = "";
            BarcodeToDisplay = "";
            base.ClearItem();
            RSP = null;
            AvailableQty = null;
        }

        /// <summary>Adds the scanned item to the print list (find mode: sets its quantity).</summary>
        protected override void AcceptItem(string barcode, decimal qty)
        {
            try
            {
                if (IsFindMode)
                    Model.UpdateQuantity(barcode, qty);
                else
                    Model.LoadScannedItem(barcode, qty, null);
            }
            catch (ItemInsufficientStockException)
            {
            }
        }

        #endregion
    }
}
