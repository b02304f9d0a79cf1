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
using AppContext = VeldeBex.AppContext;

namespace Common.ItemScan.UI.WinForm
{
    /// <summary>
    /// What the item scanner presentations of the stock screens share. The screen registers its
    /// model in Unity under a name; auto mode takes each scanned item with its sale factor, manual
    /// mode takes the entered quantity, find mode works on an item already on the model. A
    /// presentation adds its own fields and the calls on its model.
    /// </summary>
    public abstract class ItemScannerPresentationBase<TModel> : PresentationModelBase, IItemScannerPresentation
        where TModel : class
    {
        private TModel _model;
        private string _mode = "A";
        private string _barCode = "";
        private string _itemName = "";
        private decimal _qty;
        private decimal? _MRP;
        private bool _isCodeValid;

        /// <summary>Raised with the barcode when find mode locates an item on the model.</summary>
        public event EventHandler<GlobalEventArgs> ItemSelectionChanged;

        /// <summary>Takes the model the screen registered under modelName; none is an error.</summary>
        protected ItemScannerPresentationBase(string modelName, string missingModelMessage)
        {
            _model = Unity.Instance.Resolve<TModel>(modelName);
            if (_model == null)
                throw new UIException(missingModelMessage);

            DisplayName = "Item Scanning";
            ApplicationEventBroker.Instance.RegisterPublisher("ItemSelectionChanged", this, "ItemSelectionChanged");
        }

        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterPublisher("ItemSelectionChanged", this, "ItemSelectionChanged");
            _model = null;
            base.OnDispose();
        }

        #region Properties

        protected TModel Model
        {
            get { return _model; }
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

        /// <summary>Leading zeros are dropped before the item is looked up.</summary>
        public string Barcode
        {
            get { return _barCode; }
            set
            {
                _barCode = (value ?? "").TrimStart('0');
                if (LoadsEmptyBarcode || !string.IsNullOrEmpty(_barCode))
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

        /// <summary>In auto mode each scan takes the item's sale factor, so the quantity is not edited.</summary>
        public bool QtyEnabled
        {
            get { return _mode != "A"; }
        }

        public Color QuantityBackColor
        {
            get { return _mode == "A" ? Color.WhiteSmoke : SystemColors.Window; }
        }

        /// <summary>True after a barcode of a known item was loaded.</summary>
        protected bool CodeIsValid
        {
            get { return _isCodeValid; }
        }

        /// <summary>
        /// True (the default) when an emptied barcode clears the fields; false keeps the last item
        /// shown until another barcode is entered.
        /// </summary>
        protected virtual bool LoadsEmptyBarcode
        {
            get { return true; }
        }

        protected virtual string InvalidBarcodeMessage
        {
            get { return AppContext.ResourceManager.GetString("STF_InvalidBarCode"); }
        }

        protected virtual string InvalidQuantityMessage
        {
            get { return AppContext.ResourceManager.GetString("STF_InvalidQuantity"); }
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
            OnModeChanged();
        }

        /// <summary>After the mode changed: loads the current barcode again for the new mode.</summary>
        protected virtual void OnModeChanged()
        {
            Load(_barCode);
        }

        /// <summary>
        /// Fills the item fields for a barcode. In find mode the item must be on the model; an
        /// unknown barcode clears the fields.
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
            ShowItem(itemInfo);
            Qty = itemInfo.SaleFactor;
            _isCodeValid = true;
            OnItemLoaded(itemInfo, barcode);

            if (IsFindMode)
            {
                try
                {
                    FindItem(barcode);
                    if (ItemSelectionChanged != null)
                        ItemSelectionChanged(this, new GlobalEventArgs(barcode));
                }
                catch (BLLException)
                {
                    Clear();
                }
            }
        }

        /// <summary>Shows the item's fields other than its name and quantity (here its MRP).</summary>
        protected virtual void ShowItem(ItemInfo itemInfo)
        {
            MRP = itemInfo.MRP;
        }

        /// <summary>Find mode: locates the item on the model; a BLLException when it is not there.</summary>
        protected abstract void FindItem(string barcode);

        /// <summary>After the item's fields were filled, before find mode looks it up on the model.</summary>
        protected virtual void OnItemLoaded(ItemInfo itemInfo, string barcode)
        {
        }

        private void Clear()
        {
            ItemName = "";
            ClearItem();
            _isCodeValid = false;
        }

        /// <summary>Clears the fields other than the item's name (here its quantity and MRP).</summary>
        protected virtual void ClearItem()
        {
            Qty = 0m;
            MRP = null;
        }

        /// <summary>
        /// Hands the scanned item to the model (find mode: sets its quantity there) and resets the
        /// scan fields. An invalid code or a zero quantity is refused.
        /// </summary>
        public void Accept()
        {
            if (!_isCodeValid)
                throw new InvalidBarcodeException(Barcode, InvalidBarcodeMessage);
            if (Qty == 0m)
                throw new InvalidBarcodeException(Barcode, InvalidQuantityMessage);

            AcceptItem(_barCode, Qty);

            _barCode = "";
            Clear();
            OnPropertyChanged("Barcode");
        }

        /// <summary>Adds the item to the model, or in find mode sets its quantity there.</summary>
        protected abstract void AcceptItem(string barcode, decimal qty);

        void IItemScannerPresentation.LookupItem()
        {
            LookupManager manager = new LookupManager();
            manager.Show(ApplicationLookups.ItemLookup, LookupSelectionModes.Single);
            if (manager.GetSelection().Length == 0)
                return;
            Barcode = DBValueToCLRConverter.ToString(manager.GetSelection()[0]["Barcode"], "");
        }

        #endregion
    }
}
