using System;
using System.Drawing;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms.Lookup;
using Common.Types.ItemScan;
using NPOS.Types;
using NPOS.Types.ItemMaster;
using NPOS.Types.StockAudit;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.StockAudit.UI.WinForm.Presentation
{
    /// <summary>
    /// Presentation behind the item scan panel of an audit count. It works on the count that the
    /// count screen registered as "CurrentAuditCountItemModelInstance": auto mode adds each scanned
    /// item with its sale factor, manual mode adds the entered quantity, find mode sets the counted
    /// quantity of an item already on the count.
    /// </summary>
    public class StockAuditCountItemScannerPresentation : PresentationModelBase, IItemScannerPresentation
    {
        private IStockAuditCount _stockAuditCount;
        private string _mode = "A";
        private string _barCode = "";
        private string _itemName = "";
        private decimal _qty;
        private decimal? _MRP;
        private bool _isCodeValid;

        /// <summary>Raised with the barcode when find mode locates an item on the count.</summary>
        public event EventHandler<GlobalEventArgs> ItemSelectionChanged;

        public StockAuditCountItemScannerPresentation()
        {
            _stockAuditCount = Unity.Instance.Resolve<IStockAuditCount>("CurrentAuditCountItemModelInstance");
            if (_stockAuditCount == null)
                throw new UIException("Existing audit count model could not be obtained.");
            DisplayName = "Item Scanning";
            ApplicationEventBroker.Instance.RegisterPublisher("ItemSelectionChanged", this, "ItemSelectionChanged");
        }

        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterPublisher("ItemSelectionChanged", this, "ItemSelectionChanged");
            _stockAuditCount = null;
            base.OnDispose();
        }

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

        public bool QtyEnabled
        {
            get { return _mode != "A"; }
        }

        public Color QuantityBackColor
        {
            get { return _mode == "A" ? Color.WhiteSmoke : SystemColors.Window; }
        }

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
        /// Fills the item fields for a barcode; in find mode the item must be on the count and its
        /// quantity is the counted one.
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
            MRP = itemInfo.MRP;
            Qty = itemInfo.SaleFactor;
            _isCodeValid = true;

            if (IsFindMode)
            {
                try
                {
                    var row = _stockAuditCount.FindAuditCountItem(barcode);
                    Qty = DBValueToCLRConverter.ToDecimal(row["PhyQty"], decimal.Zero);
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
            Qty = 0m;
            MRP = null;
            _isCodeValid = false;
        }

        /// <summary>Adds the scanned item (find mode: sets its counted quantity) and resets the fields.</summary>
        public void Accept()
        {
            if (!_isCodeValid)
                throw new InvalidBarcodeException(Barcode, AppContext.ResourceManager.GetString("STF_InvalidBarCode"));
            if (Qty == 0m)
                throw new InvalidBarcodeException(Barcode, AppContext.ResourceManager.GetString("STF_InvalidQuantity"));

            if (IsFindMode)
                _stockAuditCount.UpdateCountItemQuantity(_barCode, Qty);
            else
                _stockAuditCount.AddItem(_barCode, Qty);

            _barCode = "";
            Clear();
            OnPropertyChanged("Barcode");
        }

        void IItemScannerPresentation.LookupItem()
        {
            LookupManager manager = new LookupManager();
            manager.Show(ApplicationLookups.ItemLookup, LookupSelectionModes.Single);
            if (manager.GetSelection().Length == 0)
                return;
            Barcode = DBValueToCLRConverter.ToString(manager.GetSelection()[0]["Barcode"], "");
        }
    }
}
