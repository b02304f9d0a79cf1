/*
 * Presentation model behind a barcode-printing item scanner. A barcode that is typed in or picked
 * from the item lookup has its leading zeros removed and is looked up, and the item's name, ID,
 * quantity and prices are exposed as properties that raise change notifications. The barcode
 * printing model is taken from the Unity container under a fixed name, and its property changes
 * are re-raised here. A successful find publishes ItemSelectionChanged through the application
 * event broker. Accept hands the item to that model, then clears the barcode and quantity, and
 * disposal unhooks from both the model and the broker.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types;

using VeldeBex.Windows.Forms.Lookup;
using VeldeBex.EventBroker;

using Microsoft.Practices.Unity;

using IXLEDEX.Common;
using NPOS.Types;
using NPOS.Types.ItemMaster;
using NPOS.Types.BarcodePrinting;
using NPOS.Types.DataAccess.DataSets;
using Common.Types.ItemScan;

namespace IXLEDEX.BarcodePrinting.UI.Presenter
{
    public class BarcodePrintingItemScannerPresentation : PresentationModelBase, IItemScannerPresentation
    {
        #region Attributes

        /// <summary>
        /// Barcode printing model resolved in the constructor and never null until
        /// UnbindFromDomainModels drops it; every add, update and find goes through it.
        /// </summary>
        private IBarcodePrintingModel _barcodePrinting;
        
        private decimal _qty;
        /// <summary>
        /// Scan mode held as a single letter: "A" (auto), "F" (find) or "M" (manual). It starts as
        /// "A".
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
        private bool _isMultiPriceMode;
        private DateTime? _effectiveMultiPriceDate;

        #endregion

        #region Event Publication

        public event EventHandler<GlobalEventArgs> ItemSelectionChanged;
        /// <summary>
        /// Raises the event only when it has handlers. The constructor registers this event with
        /// the broker, so its subscribers receive the selected barcode.
        /// </summary>
        private void OnItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            if (ItemSelectionChanged != null)
                ItemSelectionChanged(sender, e);
        }

        #endregion

        #region Constructors

        public BarcodePrintingItemScannerPresentation(bool showAvailableQty, bool isMultiPriceMode, DateTime? effectiveMultiPriceDate)
        {
            // The model is looked up under a fixed name, so it only exists if an instance was
            // registered under that name beforehand.
            _barcodePrinting = VeldeBex.Unity.Instance.Resolve<IBarcodePrintingModel>("CurrentBarcodePrintingModelInstance");
            if (_barcodePrinting == null)
                throw new UIException(String.Format("Existing barcode printing model could not be obtained."));

            DisplayName = "Item Scanning";
            ApplicationEventBroker.Instance.RegisterPublisher("ItemSelectionChanged", this,
                                    "ItemSelectionChanged");
            _qty = 0;
            _MRP = null;
            _mode = "A";
            _isCodeValid = false;
            _RSP = null;
            _barCode = string.Empty;
            _itemName = string.Empty;
            _itemID = string.Empty;
            _barcodeToDisplay = string.Empty;
            _showAvailableQty = showAvailableQty;
            _isMultiPriceMode = isMultiPriceMode;
            _effectiveMultiPriceDate = effectiveMultiPriceDate;
            // Subscribing to the model comes last, after every field has its starting value.
            BindToDomainModels();
        }


        #endregion

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            ApplicationEventBroker.Instance.UnregisterPublisher("ItemSelectionChanged", this, "ItemSelectionChanged");
            base.OnDispose();
        }

        #region Public Properties


        public bool IsAutoMode
        {
            get
            {
                return _mode.ToUpper() == "A";
            }

            // Assigning false leaves the mode unchanged, and only assigning true switches it.
            // Setting IsAutoMode = false while in auto mode still leaves it in auto mode.
            set
            {
                _mode = value ? "A" : _mode;
            }
        }

        public bool IsFindMode
        {
            get
            {
                return _mode.ToUpper() == "F";
            }
            set
            {
                _mode = value ? "F" : _mode;
            }
        }

        public bool IsManualMode
        {
            get
            {
                return _mode.ToUpper() == "M";
            }
            set
            {
                _mode = value ? "M" : _mode;
            }
        }


        public string Barcode
        {
            get { return _barCode; }
            // value must not be null, because TrimStart is called on it. For example "000123"
            // becomes "123" and is loaded, while "000" becomes empty and nothing is loaded. The
            // field is set before Load runs, so find mode searches with the trimmed value.
            set
            {
                _barCode = value.TrimStart(new char[] { '0' });
                if (!String.IsNullOrEmpty(_barCode))
                {
                    Load(_barCode);
                }

                MarkDirty();
                OnPropertyChanged("Barcode");
            }
        }

        public string BarcodeToDisplay
        {
            get { return _barcodeToDisplay; }
            private set
            {
                _barcodeToDisplay = value;
                MarkDirty();
                OnPropertyChanged("BarcodeToDisplay");
            }
        }

        public string ItemName
        {
            get { return _itemName; }
            private set
            {
                _itemName = value;
                MarkDirty();
                OnPropertyChanged("ItemName");
            }
        }

        public string ItemID
        {
            get { return _itemID; }
            private set
            {
                _itemID = value;
                MarkDirty();
                OnPropertyChanged("ItemID");
            }
        }

        public decimal Qty
        {
            get { return _qty; }
            set
            {
                _qty = value;
                MarkDirty();
                OnPropertyChanged("Qty");
            }
        }

        public Decimal? MRP
        {
            get { return _MRP; }
            set
            {
                _MRP = value;
                MarkDirty();
                OnPropertyChanged("MRP");
            }
        }


        public Decimal? RSP
        {
            get { return _RSP; }
            set { _RSP = value; MarkDirty(); OnPropertyChanged("RSP"); }
        }


        public bool QtyEnabled
        {
            // Quantity is editable in find and manual modes only. In auto mode it comes from the
            // item's sale factor.
            get { return _mode == "A" ? false : true; }
        }


        public bool IsCodeValid
        {
            get { return _isCodeValid; }
            private set { _isCodeValid = value; OnPropertyChanged("IsCodeValid"); }
        }
        /// <summary>
        /// Greys the quantity box in auto mode, matching QtyEnabled being false there.
        /// </summary>
        public Color QuantityBackColor
        {
            get
            {
                return _mode == "A" ? Color.WhiteSmoke : Color.FromKnownColor(KnownColor.Window);
            }
        }
        public Color QuantityForeColor
        {
            get
            {
                return _mode == "A" ? Color.DarkGray : Color.FromKnownColor(KnownColor.ControlText);
            }
        }


        public Decimal? AvailableQty
        {
            get { return _availableQty; }
            set { _availableQty = value; MarkDirty(); OnPropertyChanged("AvailableQty"); }
        }

        public bool AvailableQtyVisible
        {
            get { return _showAvailableQty; }
        }
        #endregion


        #region Public Methods

        /// <summary>
        /// Fills the item fields for a barcode. Outside find mode an unknown item clears them and
        /// marks the code invalid. In find mode the item must also be found by the barcode printing
        /// model, which then publishes ItemSelectionChanged.
        /// </summary>
        public void Load(string barcode)
        {
            // Starts every load from zero. Only the find-mode failure path later sets it to null.
            AvailableQty = 0.00M;

            ItemInfo iInfo = null;
            if(!IsFindMode)
            {
                iInfo = ItemInfo.Get(barcode);
                if (!iInfo.HasValue)
                {
                    ItemName = "";
                    // Going back through the Barcode setter with an empty string clears the input
                    // without recursing, because the setter loads only non-empty values.
                    Barcode = string.Empty;
                    BarcodeToDisplay = "";
                    ItemID = "";
                    Qty = 0M;
                    MRP = null;
                    IsCodeValid = false;
                    RSP = null;
                }
                else
                {
                    ItemName = iInfo.Name;
                    // The sale factor becomes the default quantity, so Accept's zero-quantity
                    // check passes for an item with a non-zero factor.
                    Qty = iInfo.SaleFactor;
                    MRP = iInfo.MRP;
                    IsCodeValid = true;
                    RSP = iInfo.RSP;
                    ItemID = iInfo.ItemId;
                    BarcodeToDisplay = iInfo.Barcode;
                }
            }
            else
            {
                // In find mode the item fields are filled without checking HasValue. Whether the
                // code is valid is decided by the model lookup that follows.
                iInfo = ItemInfo.Get(barcode);
                ItemName = iInfo.Name;
                Qty = iInfo.SaleFactor;
                MRP = iInfo.MRP;
                RSP = iInfo.RSP;
                ItemID = iInfo.ItemId;
                BarcodeToDisplay = iInfo.Barcode;
                
                try
                {
                    BarcodePrintingData.SearchedItemRow iRow = _barcodePrinting.FindBarcodePrintingItem(Barcode);
                    IsCodeValid = true;
                    // The event carries the trimmed barcode held in the Barcode property.
                    OnItemSelectionChanged(this, new GlobalEventArgs(Barcode));
                }
                catch (BLLException)
                {
                    ItemName = string.Empty;
                    ItemID = string.Empty;
                    Qty = 0.00M;
                    IsCodeValid = false;
                    AvailableQty = null;
                    MRP = null;
                    RSP = null;
                    BarcodeToDisplay = "";
                }
            }
        }



        /// <summary>
        /// Adds or updates the scanned item in the model, then resets for the next scan. It throws
        /// InvalidBarcodeException, with a message taken from the resource manager, when the code
        /// is invalid or the quantity is zero.
        /// </summary>
        public void Accept()
        {
            if (!IsCodeValid)
                throw new InvalidBarcodeException(Barcode, String.Format(VeldeBex.AppContext.ResourceManager.GetString("Packet_InvalidBarCode"),Barcode));
            if (Qty == 0)
                throw new InvalidBarcodeException(Barcode, String.Format(VeldeBex.AppContext.ResourceManager.GetString("Packet_InvalidQuantity")));

            // Find mode changes the quantity of an item already chosen. Auto and manual modes add
            // the item as a new scan.
            if (IsFindMode)
            {
                UpsertScanItem(false, Barcode, Qty);
            }
            else
            {
                UpsertScanItem(true, Barcode, Qty);
            }
            // The field is written directly, bypassing the Barcode setter, so no reload happens;
            // listeners bound to Barcode are told of this change.
            _barCode = "";
            OnPropertyChanged("Barcode");
            // Uses the setter, so resetting the quantity also marks the presentation dirty and
            // raises Qty.
            Qty = 0.00M;
        }

        #endregion

        #region IItemScannerPresentation Implementation

        /// <summary>
        /// Opens the item lookup for a single selection and takes the first row's Barcode column,
        /// with a database null becoming empty. Cancelling or choosing nothing returns without
        /// change.
        /// </summary>
        void IItemScannerPresentation.LookupItem()
        {
            VeldeBex.Windows.Forms.Lookup.LookupManager iLookup = new VeldeBex.Windows.Forms.Lookup.LookupManager();
            iLookup.Show(ApplicationLookups.ItemLookup,
                         LookupSelectionModes.Singly);
            System.Data.DataRow[] iItems = iLookup.GetSelection();
            if (iItems.Length == 0)
                return;

            if (iLookup.GetSelection().Length == 0)
                return;

            string value = VeldeBex.DBValueToCLRConverter.ToString(
                               iItems[0]["Barcode"], string.Empty);

            // Assigning through the setter applies the same zero-trimming and Load as a scanned
            // barcode.
            Barcode = value;
        }


        #endregion

        #region Private Methods

        /// <summary>
        /// Adds or updates one item in the model. In multi-price mode an add also passes the
        /// effective date given to the constructor; otherwise it passes null.
        /// </summary>
        private void UpsertScanItem(bool isInAddMode, string barCode, decimal qty)
        {
            try
            {
                if (isInAddMode)
                {
                    if (!_isMultiPriceMode)
                        _barcodePrinting.LoadScannedItem(barCode, qty, null);
                    else
                        _barcodePrinting.LoadScannedItem(barCode, qty, _effectiveMultiPriceDate);
                }
                else
                    _barcodePrinting.UpdateQuantity(barCode, qty);
            }
            catch (ItemInsufficientStockException)
            {
            }
        }
        #endregion

        #region Bind and Unbind


        protected override void BindToDomainModels()
        {
            // Does nothing once the model has been released, so binding after unbinding has no
            // effect.
            if (_barcodePrinting == null)
                return;

            _barcodePrinting.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_barcodePrinting_PropertyChanged);
        }

        protected override void UnbindFromDomainModels()
        {
            if (_barcodePrinting == null)
                return;
            // The PropertyChanged handler added in BindToDomainModels is removed before the
            // reference is dropped.
            _barcodePrinting.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_barcodePrinting_PropertyChanged);
            _barcodePrinting = null;
        }

        /// <summary>
        /// Re-raises each model property change under the same name, so views bound to this
        /// presentation also see changes made in the model.
        /// </summary>
        void _barcodePrinting_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }
        #endregion

    }
}
