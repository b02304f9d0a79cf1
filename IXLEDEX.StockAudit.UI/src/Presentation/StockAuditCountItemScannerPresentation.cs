/*
 * Drives an item scanning panel for a stock audit count. Setting Barcode strips leading zeros and
 * calls Load, which looks up the item and fills its name, ID, quantity, prices and available
 * quantity. Accept then checks the result and either adds the item to the count or, in find mode,
 * updates the quantity of an item already counted, and raises ItemScanned. The scan mode is kept
 * as one letter: "A" for auto, "F" for find and "M" for manual. It also decides whether the
 * quantity can be edited and what colours it uses. The count model is resolved from the Unity
 * container by name, and its property changes are raised again from here. Both events are
 * registered with the application event broker in the constructor and unregistered in OnDispose.
 */
using Common.Types.ItemScan;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Types.Lists;
using VeldeBex.Unity;
using VeldeBex.Windows.Forms.Lookup;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using NPOS.Types;
using NPOS.Types.ItemMaster;
using NPOS.Types.StockAudit;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace IXLEDEX.StockAudit.UI.Presentation
{
    public class StockAuditCountItemScannerPresentation : PresentationModelBase, IItemScannerPresentation
    {
        #region _Private Fields
        /// <summary>
        /// Resolved by name in the constructor, which throws UIException when it is missing.
        /// UnbindFromDomainModels sets it to null, so members that use it must not run after
        /// disposal.
        /// </summary>
        private IStockAuditCount _stockAuditCount;
        private decimal _qty;
        private decimal? _MRP, _RSP;
        private string _mode;
        private bool _isCodeValid;
        private string _barCode;
        private string _itemName;
        private string _itemID;
        private string _barcodeToDisplay;
        /// <summary>
        /// After a failed lookup this is 0 outside find mode, but null in find mode when the item
        /// is not in the count.
        /// </summary>
        private decimal? _availableQty;
        private bool _showAvailableQty;
        #endregion

        #region _Events and Event Handlers
        /// <summary>
        /// Published through the event broker under the same name. Load raises it when find mode
        /// locates an item already in the count.
        /// </summary>
        public event EventHandler<GlobalEventArgs> ItemSelectionChanged;

        private void OnItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            if (ItemSelectionChanged != null) ItemSelectionChanged(sender, e);
        }
        /// <summary>
        /// Published through the event broker, and raised by Accept once an item has been recorded
        /// in the count.
        /// </summary>
        public event EventHandler<GlobalEventArgs> ItemScanned;

        private void OnItemScanned(object sender, GlobalEventArgs e)
        {
            if (ItemScanned != null) ItemScanned(sender, e);
        }    
        #endregion

        #region _Constructor
        public StockAuditCountItemScannerPresentation(bool showAvailableQty)
        {
            _stockAuditCount = AppContext.UnityContainer.Resolve<IStockAuditCount>("CurrentAuditCountItemModelInstance");
            if (_stockAuditCount == null)
                throw new UIException(string.Format("Existing Audit Count model could not be obtained."));

            DisplayName = "Item Scanning";
            // The broker event names given here must match the pairs that OnDispose unregisters.
            ApplicationEventBroker.Instance.RegisterPublisher("ItemSelectionChanged", this, "ItemSelectionChanged");
            ApplicationEventBroker.Instance.RegisterPublisher("ItemScanned", this, "ItemScanned");


            _qty = 0.00M;
            _MRP = null;
            _RSP = null;
            // Starts in auto mode, so the quantity field is read-only until another mode is
            // chosen.
            _mode = "A";
            _isCodeValid = false;
            _barCode = "";
            _itemName = "";
            _itemID = "";
            _barcodeToDisplay = "";

            _showAvailableQty = showAvailableQty;
            BindToDomainModels();

        }

        #region Destructor

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            ApplicationEventBroker.Instance.UnregisterPublisher("ItemSelectionChanged", this, "ItemSelectionChanged");
            ApplicationEventBroker.Instance.UnregisterPublisher("ItemScanned", this, "ItemScanned");
            base.OnDispose();
        }

        #endregion

        #endregion

        #region _Properties

        public bool IsAutoMode
        {
            get
            {
                return _mode.ToUpper() == "A";
            }

            set
            {
                // Only setting true changes the mode; setting false leaves it as it was. If radio
                // buttons bind to the three mode properties, the button being unchecked cannot
                // undo the mode the newly checked one just set.
                _mode = (value ? "A" : _mode);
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
                _mode = (value ? "F" : _mode);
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
                _mode = (value ? "M" : _mode);
            }
        }
        public string Barcode
        {
            get
            {
                return _barCode;
            }
            set
            {
                // Leading zeros are removed before the lookup, so "000123" is looked up as "123"
                // and an all-zero code becomes "". A null value throws here.
                _barCode = value.TrimStart(new char[] { '0' });
                // Load runs before the Barcode notification, so the item fields are already filled
                // when listeners react.
                Load(_barCode);
                MarkDirty();
                OnPropertyChanged("Barcode");
            }
        }
        public string ItemName
        {
            get
            {
                return _itemName;
            }
            private set
            {
                _itemName = value;
                MarkDirty();
                OnPropertyChanged("ItemName");
            }
        }
        public string BarcodeToDisplay
        {
            get
            {
                return _barcodeToDisplay;
            }
            private set
            {
                _barcodeToDisplay = value;
                MarkDirty();
                OnPropertyChanged("BarcodeToDisplay");
            }
        }
        public string ItemID
        {
            get
            {
                return _itemID;
            }
            private set
            {
                _itemID = value;
                MarkDirty();
                OnPropertyChanged("ItemID");
            }
        }
        public decimal? RSP
        {
            get
            {
                return _RSP;
            }
            private set
            {
                _RSP = value;
                MarkDirty();
                OnPropertyChanged("RSP");
            }
        }
        public decimal Qty
        {
            get
            {
                return _qty;
            }
            set
            {
                _qty = value;
                MarkDirty();
                OnPropertyChanged("Qty");
            }
        }
        public decimal? MRP
        {
            get
            {
                return _MRP;
            }

            set
            {
                _MRP = value;
                MarkDirty();
                OnPropertyChanged("MRP");
            }
        }
        public decimal? AvailableQty
        {
            get
            {
                return _availableQty;
            }
            set
            {
                _availableQty = value;
                MarkDirty();
                OnPropertyChanged("AvailableQty");
            }
        }

        public bool IsCodeValid
        {
            get
            {
                return _isCodeValid;
            }
            private set
            {
                // Unlike the other setters, this one does not call MarkDirty.
                _isCodeValid = value;
                OnPropertyChanged("IsCodeValid");
            }
        }


        #endregion

        #region _Business Properties
        /// <summary>
        /// Outside find mode, an unknown barcode clears every field and sets AvailableQty to 0. A
        /// known barcode fills the fields from item info. In find mode the fields are first filled
        /// from item info, and then the matching count row replaces the name and quantity. A
        /// BLLException from that row lookup clears everything, with AvailableQty set to null.
        /// </summary>
        public void Load(string barcode)
        {
            ItemInfo _itemInfo = null;
            _itemInfo = ItemInfo.Get(barcode);
            if (!IsFindMode)
            {
                if (!_itemInfo.HasValue)
                {
                    ItemName = "";
                    ItemID = "";
                    Qty = 0.00M;
                    MRP = null;
                    RSP = null;
                    IsCodeValid = false;
                    AvailableQty = 0.00M;
                    BarcodeToDisplay = "";
                }
                else
                {
                    ItemName = _itemInfo.Name;
                    ItemID = _itemInfo.ItemId;
                    // The quantity starts at the item's SaleFactor. In auto mode the quantity
                    // cannot be edited, so Accept records that amount for each scan.
                    Qty = _itemInfo.SaleFactor;
                    MRP = _itemInfo.MRP;
                    RSP = _itemInfo.RSP;
                    IsCodeValid = true;
                    AvailableQty = GetAvailableQty(_itemInfo.Barcode);
                    BarcodeToDisplay = _itemInfo.Barcode;
                }
            }
            else
            {
                ItemName = _itemInfo.Name;
                ItemID = _itemInfo.ItemId;
                Qty = _itemInfo.SaleFactor;
                MRP = _itemInfo.MRP;
                RSP = _itemInfo.RSP;
                AvailableQty = GetAvailableQty(_itemInfo.Barcode);
                BarcodeToDisplay = _itemInfo.Barcode;
                try
                {
                    string itemBarcode = _itemInfo.Barcode;
                    // A found row replaces ItemName and Qty with the counted values, so the user
                    // edits the counted physical quantity. ItemID, MRP and RSP keep their item
                    // info values.
                    StockAuditCollection.AuditCountItemCollectionRow row = _stockAuditCount.FindAuditCountItem(itemBarcode);

                    ItemName = DBValueToCLRConverter.ToString(row.ItemName, "");
                    Qty = DBValueToCLRConverter.ToDecimal(row.PhyQty, 0);
                    IsCodeValid = true;
                    AvailableQty = GetAvailableQty(itemBarcode);
                    // Raised only after the row is found, with the item's barcode, so other views
                    // can select the same counted item.
                    OnItemSelectionChanged(this, new GlobalEventArgs(itemBarcode));
                }
                catch (BLLException)
                {
                    ItemName = "";
                    Qty = 0.00M;
                    MRP = null;
                    RSP = null;
                    ItemID = "";
                    IsCodeValid = false;
                    AvailableQty = null;
                    BarcodeToDisplay = "";
                }
            }
            
        }

        public void Accept()
        {
            // Uses the stored barcode, which already has its leading zeros stripped, trimmed of
            // surrounding whitespace.
            string itemBarCode = _barCode.Trim();
            try
            {
                // Both checks throw InvalidBarcodeException, which the catch below passes to the
                // exception policy. An invalid code or a zero quantity therefore never reaches the
                // count model, though a negative quantity does.
                if (!IsCodeValid)
                    throw new InvalidBarcodeException(itemBarCode, string.Format(AppContext.ResourceManager.GetString("STF_InvalidBarCode")));

                if (Qty == 0.00M)
                    throw new InvalidBarcodeException(itemBarCode, string.Format(AppContext.ResourceManager.GetString("STF_InvalidQuantity")));
                // Find mode replaces the quantity of an item already in the count; the other modes
                // add the scanned quantity through AddItem.
                if (IsFindMode)
                {
                    _stockAuditCount.UpdateCountItemQuantity(itemBarCode, Qty);
                }
                else
                {
                    _stockAuditCount.AddItem(itemBarCode, Qty);
                }
                OnItemScanned(this, new GlobalEventArgs(itemBarCode));
                // The field is cleared directly rather than through the Barcode setter, so Load
                // and MarkDirty do not run. Listeners are notified under "ScannedBarcode", and the
                // quantity is reset to 0.
                _barCode = string.Empty;
                OnPropertyChanged("ScannedBarcode");
                Qty = 0.00M;
            }
            catch (Exception ex)
            {
                // The "WinFormUIPolicy" policy decides whether to rethrow. If it does not, Accept
                // returns normally and the barcode and quantity stay as they were, so the user can
                // correct them.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");

                if (rethrow)
                    throw;
            }
        }
        /// <summary>
        /// Opens the item lookup read-only. If nothing is selected, it returns without changing
        /// anything. Otherwise the Barcode column of the first selected row goes through the
        /// Barcode setter, so the item loads just as if it had been scanned.
        /// </summary>
        void IItemScannerPresentation.LookupItem()
        {
            LookupManager lookupManager = new LookupManager();
            lookupManager.Show(ApplicationLookups.ItemLookup, LookupSelectionModes.ReadOnly);

            DataRow[] rows = lookupManager.GetSelection();
            if (rows.Length == 0) return;

            if (lookupManager.GetSelection().Length == 0) return;
            string barcode = DBValueToCLRConverter.ToString(rows[0]["Barcode"],"");;

            this.Barcode = barcode;
        }

        #region Color & Hiding

        public bool QtyEnabled
        {
            get
            {
                // The quantity can be edited in find and manual modes and is greyed out in auto
                // mode. Unlike the mode properties, these compare _mode without ToUpper, which
                // gives the same result because only upper-case letters are ever stored.
                return _mode == "A" ? false : true;
            }
        }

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
        public bool AvailableQtyVisible
        {
            get
            {
                return _showAvailableQty;
            }
        }
        #endregion

        #endregion

        #region _Private Methods
        #region BindingSource & Events
        protected override void BindToDomainModels()
        {
            if (this._stockAuditCount == null) return;

            // Each property change on the count model is raised again on this presentation under
            // the same property name.
            this._stockAuditCount.PropertyChanged += this._stockPointTransfer_PropertyChanged;
        }
        protected override void UnbindFromDomainModels()
        {
            if (this._stockAuditCount == null) return;
            // Unbinding only drops the reference to the count model; the PropertyChanged handler
            // added in BindToDomainModels is not removed here.
            this._stockAuditCount = null;
        }
        private void _stockPointTransfer_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }
        #endregion


        /// <summary>
        /// Available quantity is the stock in hand at the audit's stock point plus the quantity
        /// already in this audit count for that barcode. For example, 8 in hand and 2 already
        /// counted give 10.
        /// </summary>
        private decimal GetAvailableQty(string barcode)
        {
            decimal _itemQtyInAudit = _stockAuditCount.GetItemQtyInAuditCount(barcode);

            // get item witin StockPoint
            ItemStockInfo itemInStock = ItemStockInfo.Get(barcode, _stockAuditCount.StockPoint.StockPointId);


            #region _Adding item qty as per audit

            return itemInStock.StockInHand + _itemQtyInAudit;
            #endregion
        }
    }
        #endregion
}
