/*
 * Backs a scanner view that puts items of the current order on its cancel list, working against
 * the order model resolved by name from the Unity container. Assigning Barcode, directly or
 * through LookupItem, runs Load. Load fills the bound item fields from the item master, takes Rate
 * from the order's matching line and, in find mode, overlays the values of the cancelled line.
 * Accept validates the input, then adds the item to the cancel list or updates its quantity, and
 * clears the input for the next scan.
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
    public class POSCancelOrderItemScannerPresentation : PresentationModelBase, IItemScannerPresentation
    {
        /// <summary>
        /// Resolved in the constructor and set to null by UnbindFromDomainModels; Load, Accept and
        /// LookupItem all dereference it.
        /// </summary>
        private IPOSOrder _POSOrder;
        private Decimal _qty;
        private Decimal? _MRP;
        private Decimal? _RSP;
        /// <summary>
        /// Passed to AddItemToCancel. Load sets it only when the order has a line with the barcode;
        /// otherwise it keeps its previous value, which starts at 0.
        /// </summary>
        private Decimal _rate;
        /// <summary>
        /// Holds "A", "F" or "M" and is written only by the three mode setters; the mode getters,
        /// QtyEnabled and both quantity colors read it.
        /// </summary>
        private string _mode;
        private bool _isCodeValid;
        private string _barCode;
        private string _itemName;
        private string _itemID;
        private string _barcodeToDisplay;
        private Decimal? _availableQty;
        private bool _showAvailableQty;

        int _savedStockPointId = 0;


        /// <summary>
        /// Raised by Load only when a cancelled line is found in find mode. The constructor
        /// registers it with ApplicationEventBroker under the same name, and OnDispose unregisters
        /// it.
        /// </summary>
        public event EventHandler<GlobalEventArgs> ItemSelectionChanged;
        private void OnItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            if (ItemSelectionChanged != null) { ItemSelectionChanged(sender, e); }
        }

        public POSCancelOrderItemScannerPresentation(bool showAvailableQty)
        {
            // Resolving the named instance "CurrentPOSOrderModelInstance" gives this scanner the
            // same order object as any other code that resolves that name. A null result stops
            // construction with a UIException.
            _POSOrder = Unity.Instance.Resolve<IPOSOrder>("CurrentPOSOrderModelInstance");
            if (_POSOrder == null) throw new UIException("Existing POS order model could not be obtained.");

                DisplayName = "Cancel Item Scanning";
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

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            ApplicationEventBroker.Instance.UnregisterPublisher("ItemSelectionChanged", this, "ItemSelectionChanged");
            base.OnDispose();
        }

        public bool IsAutoMode
        {
            get { return _mode.ToUpper() == "A"; }
            // Only assigning true changes the mode; assigning false leaves _mode untouched, so the
            // last flag set to true wins. Each switch reloads the current barcode because Load
            // follows a different path in find mode.
            set 
            {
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
                // Leading zeros are stripped before lookup, so "000123" becomes "123". An all-zero
                // code becomes "", and Load returns at once. The value must not be null, since
                // TrimStart is called on it.
                _barCode = value.TrimStart('0');
                Load(_barCode);
                MarkDirty();
                OnPropertyChanged("Barcode");
            }
            get { return _barCode; }
        }

        public string ItemName
        {
            private set { _itemName = value; MarkDirty(); OnPropertyChanged("ItemName"); }
            get { return _itemName; }
        }

        public string BarcodeToDisplay
        {
            private set { _barcodeToDisplay = value; MarkDirty(); OnPropertyChanged("BarcodeToDisplay"); }
            get { return _barcodeToDisplay; }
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
            set { _MRP = value; MarkDirty(); OnPropertyChanged("MRP"); }
            get { return _MRP; }
        }

        public Decimal Rate
        {
            set { _rate = value; MarkDirty(); OnPropertyChanged("Rate"); }
            get { return _rate; }
        }

        
        public Decimal? AvailableQty
        {
            set { _availableQty = value; MarkDirty(); OnPropertyChanged("AvailableQty"); }
            get { return _availableQty; }
        }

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
        /// A null or empty barcode leaves every field as it was. Otherwise AvailableQty is reset to
        /// 0 and the item master record is fetched before the mode decides which fields to fill.
        /// </summary>
        public void Load(string barcode)
        {
            if (string.IsNullOrEmpty(barcode)) return;
            ItemInfo item = ItemInfo.Get(barcode);
            AvailableQty = 0.00M;

            // Single quotes are doubled for the DataTable filter expression, so a barcode AB'1 is
            // matched as 'AB''1'. Only the first matching row supplies Rate.
            System.Data.DataRow[] rows = _POSOrder.POSOrderItems.Select("Barcode = '"+barcode.Replace("'", "''")+"'"); 
            if (rows.Length != 0)
            {
                Rate = VeldeBex.DBValueToCLRConverter.ToDecimal(rows[0]["Rate"],0);
            }
            if (!IsFindMode)
            {
                // Outside find mode, validity depends only on the item master. An unknown barcode
                // clears the display fields and marks the code invalid; a known one fills them,
                // with Qty set to the sale factor.
                if (!item.HasValue)
                {
                    ItemName = "";
                    BarcodeToDisplay = "";
                    ItemID = "";
                    RSP = null;
                    Qty = 0.00M;
                    MRP = null;
                    IsCodeValid = false;
                }
                else
                {
                    ItemName = item.Name;
                    ItemID = item.ItemId;
                    Qty = item.SaleFactor;
                    MRP = item.MRP;
                    RSP = item.RSP;
                    BarcodeToDisplay = item.Barcode;
                    IsCodeValid = true;
                }




            }
            else //find mode
            {


                // Item-master values are filled first. A cancelled line found below then overrides
                // ItemName and Qty, while ItemID, MRP, RSP and BarcodeToDisplay keep the master
                // values.
                ItemName = item.Name;
                ItemID = item.ItemId;
                Qty = item.SaleFactor;
                MRP = item.MRP;
                RSP = item.RSP;
                BarcodeToDisplay = item.Barcode;

                try
                {
                    // The lookup uses the trimmed Barcode property. A BLLException resets every
                    // field and marks the code invalid; other exception types propagate to the
                    // caller.
                    POSOrderItemCollection.CancelledOrderItemRow item3 = _POSOrder.FindCancelItem(Barcode);
                    ItemName = VeldeBex.DBValueToCLRConverter.ToString(item3.ItemName, "");
                    Qty = VeldeBex.DBValueToCLRConverter.ToDecimal(item3.Qty, 0);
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
        /// An invalid code is checked first and a quantity of exactly zero second; each shows an
        /// error and changes nothing. Find mode updates an existing quantity, and the other modes
        /// add the item with the current Rate.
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
                UpsertScanItem(false, Barcode, Qty, Rate);
            }
            else
            {
                UpsertScanItem(true, Barcode,Qty, Rate);
            }

            // The backing field is cleared directly, bypassing Barcode's setter so no reload
            // happens; "Barcode" is announced.
            _barCode = "";
            OnPropertyChanged("Barcode");
            // The input is cleared even when UpsertScanItem showed an error, because that method
            // catches every exception itself.
            Qty = 0.00M;
        }

        void IItemScannerPresentation.LookupItem()
        {
            // The reader is given this order's OrderId. The first selected row's Barcode goes
            // through the Barcode setter, so it is trimmed and loaded; an empty selection changes
            // nothing.
            POSOrderItemLookupReader reader = new POSOrderItemLookupReader(_POSOrder.OrderId);
            LookupManager mgr = new LookupManager();
            mgr.Show(reader);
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
        private void UpsertScanItem(bool isInAddMode, string barCode, Decimal qty, Decimal rete)
        {
            // Any exception from the order model is shown as a message box and not rethrown. Both
            // calls pass true as their last argument.
            try
            {
                if(isInAddMode)
                    _POSOrder.AddItemToCancel(barCode, qty, rete, true);
                else
                    _POSOrder.UpdateQuantity(barCode, qty, true);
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
            // Each PropertyChanged from the order model is re-raised under the same name, so
            // bindings to this object also see order-level changes.
            _POSOrder.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_POSOrder_PropertyChanged);
        }

        protected override void UnbindFromDomainModels()
        {
            // Removing a new delegate instance works because delegates with the same target and
            // method compare equal. The guard makes a repeated call do nothing.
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
