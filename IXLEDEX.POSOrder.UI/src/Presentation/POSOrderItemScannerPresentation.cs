/*
 * Backs the item scanner that adds items to the current order or changes the quantity of a line
 * already on it, using the order model resolved by name from the Unity container. Setting Barcode,
 * directly or through LookupItem, runs Load. Load fills the bound fields from the item master and,
 * in find mode, from the matching order line. Accept validates the code and quantity, calls
 * AddItem or UpdateQuantity, and clears the input. Order-model property changes are re-raised from
 * this object.
 */
using System;
using System.Drawing;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Lookup;
using NPOS.Types;
using NPOS.Types.POSOrder;
using IXLEDEX.SharedBusiness.Business;
using VeldeBex.Types.Lookup;
using Common.Types.ItemScan;
using NPOS.Types.ItemMaster;
using VeldeBex.EventBroker;
using Microsoft.Practices.Unity;

namespace IXLEDEX.POSOrder.UI.Presentation
{
    /// <summary>
    /// Presentation model for Item Scanner.
    /// </summary>
    public class POSOrderItemScannerPresentation : PresentationModelBase, IItemScannerPresentation
    {
        /// <summary>
        /// Set in the constructor and cleared by UnbindFromDomainModels, after which Load, Accept
        /// and LookupItem would dereference null.
        /// </summary>
        private IPOSOrder _POSOrder;
        private Decimal _qty;
        /// <summary>
        /// Holds "A", "F" or "M"; only the mode setters write it, and the mode getters, QtyEnabled
        /// and the color properties read it.
        /// </summary>
        private string _mode;
        private bool _isCodeValid;
        private string _barCode;
        private string _itemName;
        private string _itemID;
        private string _barcodeToDisplay;
        private Decimal? _availableQty;
        private Decimal? _MRP;
        private Decimal? _RSP;
        private bool _showAvailableQty;

        int _savedStockPointId = 0;


        /// <summary>
        /// Raised by Load in find mode once FindItem returns a line. It is registered as a broker
        /// publisher in the constructor and unregistered in OnDispose.
        /// </summary>
        public event EventHandler<GlobalEventArgs> ItemSelectionChanged;
        private void OnItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            if (ItemSelectionChanged != null) { ItemSelectionChanged(sender, e); }
        }

        public POSOrderItemScannerPresentation(bool showAvailableQty)
        {
            // Uses the same named order instance as other resolvers of
            // "CurrentPOSOrderModelInstance"; if none is available, construction fails with a
            // UIException.
            _POSOrder = Unity.Instance.Resolve<IPOSOrder>("CurrentPOSOrderModelInstance");
            if (_POSOrder == null) throw new UIException("Existing POS order model could not be obtained.");

                DisplayName = "Item Scanning";
            ApplicationEventBroker.Instance.RegisterPublisher("ItemSelectionChanged", this, "ItemSelectionChanged");
            _qty = 0;
            _MRP = null;
            _RSP = null;
            _mode = "A";
            _isCodeValid = false;
            _barCode = "";
            _itemName = "";
            _showAvailableQty = showAvailableQty;

            BindToDomainModels();

        }

        /// <summary>
        /// Teardown runs in the reverse order of the constructor: the order subscription is dropped
        /// before the broker registration.
        /// </summary>
        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            ApplicationEventBroker.Instance.UnregisterPublisher("ItemSelectionChanged", this, "ItemSelectionChanged");
            base.OnDispose();
        }

        public bool IsAutoMode
        {
            get { return _mode.ToUpper() == "A"; }
            set 
            {
                // Setting false is a no-op. Setting true switches the mode, announces it and
                // re-runs Load on the stored barcode.
                _mode = value ? "A" : _mode;
                if (value) { OnPropertyChanged("IsAutoMode"); Load(_barCode); }
            }
        }
        public bool IsFindMode
        {
            get { return _mode.ToUpper() == "F"; }
            set
            {
                _mode = value ? "F" : _mode;
                if (value) { OnPropertyChanged("IsFindMode"); Load(_barCode); }
            }
        }
        public bool IsManualMode
        {
            get { return _mode.ToUpper() == "M"; }
            set
            {
                _mode = value ? "M" : _mode;
                if (value) { OnPropertyChanged("IsManualMode"); Load(_barCode); }
            }
        }

        public string Barcode
        {
            set
            {
                // Stripping zeros maps "0042" to "42"; "000" becomes "", which Load ignores. A
                // null value would fail in TrimStart.
                _barCode = value.TrimStart('0');
                Load(_barCode);
                MarkDirty();
                OnPropertyChanged("Barcode");
            }
            get { return _barCode; }
        }

        public string BarcodeToDisplay
        {
            private set { _barcodeToDisplay = value; MarkDirty(); OnPropertyChanged("BarcodeToDisplay"); }
            get { return _barcodeToDisplay; }
        }

        public string ItemName
        {
            private set { _itemName = value; MarkDirty(); OnPropertyChanged("ItemName"); }
            get { return _itemName; }
        }

        public string ItemID
        {
            private set { _itemID = value; MarkDirty(); OnPropertyChanged("ItemID"); }
            get { return _itemID; }
        }

        public Decimal? RSP
        {
            private set { _RSP = value; MarkDirty(); OnPropertyChanged("RSP"); }
            get { return _RSP; }
        }

        public Decimal Qty
        {
            set { _qty = value; MarkDirty(); OnPropertyChanged("Qty"); }
            get { return _qty; }
        }

        public Decimal? MRP
        {
            private set { _MRP = value; MarkDirty(); OnPropertyChanged("MRP"); }
            get { return _MRP; }
        }

        
        public Decimal? AvailableQty
        {
            set { _availableQty = value; MarkDirty(); OnPropertyChanged("AvailableQty"); }
            get { return _availableQty; }
        }

        /// <summary>
        /// False only in "A" mode, where Load supplies Qty from the item's sale factor; the two
        /// color properties apply the same test.
        /// </summary>
        public Boolean QtyEnabled
        {
            get { return (_mode != "A"); }
        }

        public Boolean IsCodeValid
        {
            private set { _isCodeValid = value; OnPropertyChanged("IsCodeValid"); }
            get { return _isCodeValid; }
        }

       
        public Color QuantityBackColor
        {
            get { return (_mode == "A") ? Color.WhiteSmoke : Color.FromKnownColor(KnownColor.Window); }
        }

        public Color QuantityForeColor
        {
            get { return (_mode == "A") ? Color.DarkGray : Color.FromKnownColor(KnownColor.ControlText); }
        }

        /// <summary>
        /// Returns at once for null or empty input; otherwise AvailableQty is reset to 0 before any
        /// other field changes.
        /// </summary>
        public void Load(string barcode)
        {
            if (string.IsNullOrEmpty(barcode)) return;
            ItemInfo item = ItemInfo.Get(barcode);
            AvailableQty = 0.00M;
            if (!IsFindMode)
            {
                // An unknown barcode blanks every item field and marks the code invalid; a known
                // one takes name, id, sale factor, MRP, RSP and display barcode from the master.
                if (!item.HasValue)
                {
                    ItemName = "";
                    ItemID = "";
                    Qty = 0.00M;
                    MRP = null;
                    RSP = null;
                    IsCodeValid = false;
                    BarcodeToDisplay = "";
                }
                else
                {
                    ItemName = item.Name;
                    ItemID = item.ItemId;
                    Qty = item.SaleFactor;
                    MRP = item.MRP;
                    RSP = item.RSP;
                    IsCodeValid = true;
                    BarcodeToDisplay = item.Barcode;
                }
            }
            else //find mode
            {
                
                
                // IsCodeValid is set to true before the order lookup, and the catch below turns it
                // back to false when FindItem throws a BLLException.
                ItemName = item.Name;
                ItemID = item.ItemId;
                Qty = item.SaleFactor;
                MRP = item.MRP;
                RSP = item.RSP;
                BarcodeToDisplay = item.Barcode;
                IsCodeValid = true;

                try
                {
                    // FindItem is called with the Barcode property. On success only ItemName and
                    // Qty are overwritten from the order line; other exception types propagate.
                    POSOrderItemCollection.POSOrderItemRow item2 = _POSOrder.FindItem(Barcode);
                    ItemName = VeldeBex.DBValueToCLRConverter.ToString(item2.ItemName, "");
                    Qty = VeldeBex.DBValueToCLRConverter.ToDecimal(item2.Qty, 0);
                    IsCodeValid = true;
                    OnItemSelectionChanged(this, new GlobalEventArgs(Barcode));
                }
                catch (BLLException)
                {
                    ItemName = "";
                    ItemID = "";
                    Qty = 0.00M;
                    MRP = null;
                    RSP = null;
                    BarcodeToDisplay = "";
                    IsCodeValid = false;
                }
            }
        }

        /// <summary>
        /// The code check comes before the quantity check, and only exactly zero is rejected. Find
        /// mode maps to UpdateQuantity, and the other modes map to AddItem.
        /// </summary>
        public void Accept()
        {
            if (!IsCodeValid)
            {
                WindowsHelper.ShowMessage("Barcode entered is not valid.", System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            if (Qty == 0)
            {
                WindowsHelper.ShowMessage("Invalid quantity entered.", System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            if (IsFindMode)
            {
                UpsertScanItem(false, Barcode, Qty);
            }
            else
            {
                UpsertScanItem(true, Barcode,Qty);
            }

            // Clears the field directly to avoid the setter's reload; "ScannedBarcode" and
            // "Barcode" are announced.
            _barCode = "";
            OnPropertyChanged("ScannedBarcode");
            OnPropertyChanged("Barcode");
            // Qty is reset after the order call, even if that call failed, since UpsertScanItem
            // shows and swallows its own errors.
            Qty = 0.00M;
        }

        void IItemScannerPresentation.LookupItem()
        {
            // Shows ApplicationLookups.ItemLookup. The first selected row's Barcode is then
            // assigned through the setter, which trims and loads it; with no selection nothing
            // changes.
            LookupManager mgr = new LookupManager();
            mgr.Show(ApplicationLookups.ItemLookup);
            System.Data.DataRow[] rows = mgr.GetSelection();
            if (rows.Length == 0) return;

            if (mgr.GetSelection().Length  == 0) return;
            string barcode = VeldeBex.DBValueToCLRConverter.ToString(rows[0]["Barcode"], "");

            Barcode = barcode;
        }

        /// <summary>
        /// To maintain either insert or update operation of an item to a consolidated order, while in the Item Scanner mode.
        /// </summary>
        /// <param name="isInAddMode">Whether its in add or find mode</param>
        /// <param name="barCode">Barcode of the scanned item</param>
        private void UpsertScanItem(bool isInAddMode, string barCode, Decimal qty)
        {
            // Both order calls receive false as their last argument. Any exception is reported in
            // an OK message box and goes no further.
            try
            {
                if(isInAddMode)
                    _POSOrder.AddItem(barCode,qty,false);
                else
                    _POSOrder.UpdateQuantity(barCode,qty,false );
            }
            catch (Exception ex)
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(ex.Message, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        public Boolean AvailableQtyVisible
        {
            get { return _showAvailableQty; }
        }

        protected override void BindToDomainModels()
        {
            if (_POSOrder == null) return;
            // Forwarding each order PropertyChanged under its own name lets bindings on this
            // object react to order-level changes.
            _POSOrder.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_POSOrder_PropertyChanged);
        }

        protected override void UnbindFromDomainModels()
        {
            // The guard makes a second unbind harmless; removing a freshly built delegate works
            // because equal target and method make delegates equal.
            if (_POSOrder == null) return;
            // Detaches the PropertyChanged handler from the order model and drops the reference.
            _POSOrder.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_POSOrder_PropertyChanged);
            _POSOrder = null;
        }

        void _POSOrder_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }


        }

    }
