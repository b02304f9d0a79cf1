/*
 * Backs the item-scanning panel of a stock point transfer, turning a scanned or looked-up barcode
 * into item details and then into a transfer line. The constructor takes the shared transfer model
 * from the Unity container and subscribes to its PropertyChanged. Setting Barcode strips leading
 * zeros and calls Load, which fills name, ID, quantity, prices and available stock from ItemInfo.
 * In find mode, Load instead reads the line already in the transfer and publishes
 * ItemSelectionChanged. Accept checks the code and quantity, then adds or updates the line through
 * UpsertScanItem, which handles insufficient stock, and finally clears the barcode and quantity.
 */
using System;
using System.Text;
using VeldeBex;
using Common.Types.ItemScan;

using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Validation;
using VeldeBex.Types;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Lookup;
using VeldeBex.Windows.Forms.CompositeUI;
using VeldeBex.Windows.Forms.DelegateCommand;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

using Common.Types;

using NPOS.Types;
using NPOS.Types.StockPointTransfer;
using NPOS.Types.ItemMaster;
using IXLEDEX.StockPointTransfer;
using IXLEDEX.Common;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using VeldeBex.Security.Business;

using IXLEDEX.Report.UI;

namespace IXLEDEX.StockPointTransfer.UI.Presentation
{
    /// <summary>
    /// Every data setter except IsCodeValid calls MarkDirty and then OnPropertyChanged, so bound
    /// controls refresh after each field is written.
    /// </summary>
    public class StockPointTransferItemScannerPresentation : PresentationModelBase, IItemScannerPresentation
    {

        #region Data Members

        IStockPointTransfer _stockPointTransfer;
        decimal _qty;
        decimal? _availableQty;
        decimal? _MRP, _RSP;
        /// <summary>
        /// Holds "A", "F" or "M". The Is...Mode getters upper-case it before comparing, while
        /// QtyEnabled and the colour properties compare it exactly with "A".
        /// </summary>
        string _mode;
        bool _isCodeValid;
        string _barCode;
        string _itemName;
        string _itemID;
        string _barcodeToDisplay;
        /// <summary>
        /// Fixed at construction and only read through AvailableQtyVisible.
        /// </summary>
        bool _showAvailableqty;

        #endregion

        #region Events

        /// <summary>
        /// Published through the application event broker under the same name; Load raises it in
        /// find mode with the barcode as event data.
        /// </summary>
        public event EventHandler<GlobalEventArgs> ItemSelectionChanged;

        private void OnItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            if (ItemSelectionChanged != null) ItemSelectionChanged(sender, e);
        }

        #endregion

        #region Constructors

        public StockPointTransferItemScannerPresentation(bool showAvailableQty)
        {
            // Uses the instance registered under the name "CurrentSTFModelInstance" instead of
            // creating a new model, so lines are written into that shared transfer. A null result
            // stops construction with a UIException.
            _stockPointTransfer = Unity.Instance.Resolve<IStockPointTransfer>("CurrentSTFModelInstance");
            if (_stockPointTransfer == null)
                throw new UIException(string.Format("Existing StockPoint Transfer model could not be obtained."));

            DisplayName = "Item Scanning";
            ApplicationEventBroker.Instance.RegisterPublisher("ItemSelectionChanged", this, "ItemSelectionChanged");

            _qty = 0; _MRP = null; _RSP = null;
            _mode = "A";
            _isCodeValid = false;
            _barCode = ""; _itemName = ""; _itemID = "";
            _showAvailableqty = showAvailableQty;

            // Hooks the model's PropertyChanged so its changes are re-raised by this presentation.
            BindToDomainModels();
        }

        #endregion

        #region IDisposable Members

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            // Pairs with the RegisterPublisher call in the constructor, using the same event name,
            // publisher and event.
            ApplicationEventBroker.Instance.UnregisterPublisher("ItemSelectionChanged", this, "ItemSelectionChanged");
            base.OnDispose();
        }

        #endregion

        #region Public Properties

        public bool IsAutoMode
        {
            get { return _mode.ToUpper() == "A"; }
            set
            {
                // Assigning false leaves the mode unchanged. Only true switches the mode and
                // reloads the current barcode, so the fields follow the new mode's lookup rules.
                _mode = value ? "A" : _mode;
                if (value)
                {
                    OnPropertyChanged("IsAutoMode");
                    Load(_barCode);
                }
            }
        }

        public bool IsFindMode
        {
            get { return _mode.ToUpper() == "F"; }
            set
            {
                _mode = value ? "F" : _mode;
                if (value)
                {
                    OnPropertyChanged("IsFindMode");
                    Load(_barCode);
                }
            }
        }

        public bool IsManualMode
        {
            get { return _mode.ToUpper() == "M"; }
            set
            {
                _mode = value ? "M" : _mode;
                if (value)
                {
                    OnPropertyChanged("IsFindMode");
                    Load(_barCode);
                }
            }
        }

        public string Barcode
        {
            get { return _barCode; }
            set
            {
                // Leading zeros are dropped before lookup; for example "000123" becomes "123", and
                // "000" becomes an empty string.
                _barCode = value.TrimStart('0');
                // Load runs before this property's own change notification, so the item fields are
                // already filled when Barcode changes.
                Load(_barCode);
                MarkDirty();
                OnPropertyChanged("Barcode");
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

        public decimal? MRP
        {
            get { return _MRP; }
            private set
            {
                _MRP = value;
                MarkDirty();
                OnPropertyChanged("MRP");
            }
        }

        public decimal? RSP
        {
            get { return _RSP; }
            private set
            {
                _RSP = value;
                MarkDirty();
                OnPropertyChanged("RSP");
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

        public decimal? AvailableQty
        {
            get { return _availableQty; }
            set
            {
                _availableQty = value;
                MarkDirty();
                OnPropertyChanged("AvailableQty");
            }
        }

        /// <summary>
        /// In auto mode the quantity is read-only and comes from the item's SaleFactor in Load.
        /// </summary>
        public bool QtyEnabled
        {
            get { return _mode == "A" ? false : true; }
        }

        public bool IsCodeValid
        {
            get { return _isCodeValid; }
            private set
            {
                _isCodeValid = value;
                OnPropertyChanged("IsCodeValid");
            }
        }

        public Color QuantityBackColor
        {
            get { return _mode == "A" ? Color.WhiteSmoke : Color.FromKnownColor(KnownColor.Window); }
        }

        public Color QuantityForeColor
        {
            get { return _mode == "A" ? Color.DarkGray : Color.FromKnownColor(KnownColor.ControlText); }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Outside find mode the item master decides everything: an unknown barcode clears every
        /// field, and a known one fills them. Available stock is computed only in manual mode; auto
        /// mode sets it to null. Find mode instead requires the barcode to be a line in the current
        /// transfer, and a BLLException from that lookup clears the fields.
        /// </summary>
        public void Load(string barcode)
        {
            ItemInfo itemInfo = ItemInfo.Get(barcode);

            if (!IsFindMode)
            {
                if (!itemInfo.HasValue)
                {
                    ItemName = ""; ItemID = "";
                    Qty = 0.00M; MRP = null; RSP = null;
                    IsCodeValid = false;
                    AvailableQty = null;
                    BarcodeToDisplay = "";
                }
                else
                {
                    ItemName = itemInfo.Name;
                    ItemID = itemInfo.ItemId;
                    Qty = itemInfo.SaleFactor;
                    MRP = itemInfo.MRP;
                    RSP = itemInfo.RSP;
                    BarcodeToDisplay = itemInfo.Barcode;
                    IsCodeValid = true;
                    if (!IsAutoMode)
                    {
                        decimal? availableQty = GetAvailableQty(itemInfo);
                        // GetAvailableQty returns null for non-inventory items, and then
                        // AvailableQty keeps whatever value it had before.
                        if (availableQty.HasValue) AvailableQty = availableQty.Value;
                    }
                    else
                        AvailableQty = null;
                }
            }
            else 
            {
                ItemName = itemInfo.Name; ItemID = itemInfo.ItemId;
                Qty = itemInfo.SaleFactor;
                MRP = itemInfo.MRP; RSP = itemInfo.RSP;
                BarcodeToDisplay = itemInfo.Barcode;
                try
                {
                    // The line's stored name and quantity override the item master values set just
                    // above.
                    STFCollection.STFItemsRow _itemsRow = _stockPointTransfer.FindTransferItem(Barcode);
                    ItemName = DBValueToCLRConverter.ToString(_itemsRow.ItemName, "");
                    Qty = DBValueToCLRConverter.ToDecimal(_itemsRow.Qty, decimal.Zero);
                    IsCodeValid = true;

                    decimal? availableQty = GetAvailableQty(itemInfo);
                    // GetAvailableQty subtracts what the transfer already holds, so the line's own
                    // quantity is added back. For example, 50 in hand with 10 on this line gives
                    // 40 + 10 = 50 available for re-entering the line.
                    if (availableQty.HasValue) AvailableQty = availableQty.Value + Qty;

                    OnItemSelectionChanged(this, new GlobalEventArgs(Barcode));
                }
                catch (BLLException)
                {
                    ItemName = ""; ItemID = "";
                    Qty = 0.00M; MRP = null; RSP = null;
                    IsCodeValid = false;
                    AvailableQty = null;
                    BarcodeToDisplay = "";
                }
            }
        }

        /// <summary>
        /// Precondition: a valid code and a non-zero quantity. Either failure throws
        /// InvalidBarcodeException with a localized message, and nothing is written.
        /// </summary>
        public void Accept()
        {
            if (!IsCodeValid)
                throw new InvalidBarcodeException(Barcode, string.Format(VeldeBex.AppContext.ResourceManager.GetString("STF_InvalidBarCode")));
            if (Qty == 0.00M)
                throw new InvalidBarcodeException(Barcode, string.Format(VeldeBex.AppContext.ResourceManager.GetString("STF_InvalidQuantity")));

            // Find mode edits an existing line's quantity; auto and manual modes add a new line.
            if (IsFindMode)
            {
                UpsertScanItem(false, Barcode, Qty);
            }
            else
            {
                UpsertScanItem(true, Barcode, Qty);
            }

            // Writes the field directly instead of using the Barcode setter, so Load is not run
            // with an empty code and the item fields keep their values. Only the barcode and the
            // quantity are reset.
            _barCode = "";
            OnPropertyChanged("Barcode");
            Qty = 00.00M;
        }

        #endregion

        /// <summary>
        /// Opens the item lookup for a single selection. If nothing is chosen, it returns;
        /// otherwise it assigns the first row's Barcode column through the property, which trims it
        /// and runs Load.
        /// </summary>
        void IItemScannerPresentation.LookupItem()
        {
            LookupManager _manager = new LookupManager();
            _manager.Show(ApplicationLookups.ItemLookup, LookupSelectionModes.SingleSelection);
            DataRow[] _itemRows = _manager.GetSelection();
            if (_itemRows.Length == 0)
                return;
            if (_manager.GetSelection().Length == 0)
                return;

            string _barCode = DBValueToCLRConverter.ToString(_itemRows[0]["Barcode"], "");
            Barcode = _barCode;
        }

        /// <summary>
        /// First tries the add or update with the third argument false. On
        /// ItemInsufficientStockException it applies the item's NegativeStockAlert, where "Policy"
        /// defers to the NegativeStockCheckMode policy setting. Warn asks the user and retries with
        /// true on Yes, Stop only shows a message, and Ignore retries with true without asking.
        /// Non-inventory items, or any other alert value, end with no retry and no message.
        /// </summary>
        private void UpsertScanItem(bool isInAddMode, string barCode, decimal qty)
        {
            try
            {
                if (isInAddMode)
                    _stockPointTransfer.AddItem(barCode, qty, false);
                else
                    _stockPointTransfer.UpdateTransferQuantity(barCode, qty, false);
            }
            catch (ItemInsufficientStockException)
            {
                ItemInfo itemInfo = ItemInfo.Get(Barcode);
                string negativeStockCheckMode = string.Empty;

                if (itemInfo.IsInventoryItem)
                {
                    if (itemInfo.NegativeStockAlert == "Policy")
                    {
                        negativeStockCheckMode = PolicySettingReader.Read("NegativeStockCheckMode").ToString();
                    }
                    else
                    {
                        if (itemInfo.NegativeStockAlert == "Warn")
                            negativeStockCheckMode = "Warn";
                        if (itemInfo.NegativeStockAlert == "Stop")
                            negativeStockCheckMode = "Stop";
                        if (itemInfo.NegativeStockAlert == "Ignore")
                            negativeStockCheckMode = "Ignore";
                    }

                    if (negativeStockCheckMode == "Warn")
                    {
                        string msg = string.Format(VeldeBex.AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockWarn"));
                        // Button2 is the default, so pressing Enter answers No and the line is not
                        // written.
                        DialogResult dr = WindowsHelper.ShowMessage(msg, MessageBoxIcon.Warning, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2);
                        if (dr == DialogResult.Yes)
                        {
                            try
                            {
                                if (isInAddMode)
                                    _stockPointTransfer.AddItem(barCode, qty, true);
                                else
                                    _stockPointTransfer.UpdateTransferQuantity(barCode, qty, true);
                            }
                            catch (Exception exception)
                            {
                                // The "WinFormUIPolicy" exception policy decides whether the
                                // retry's exception propagates; otherwise it is absorbed here.
                                bool rethrow = ExceptionPolicy.HandleException(exception, "WinFormUIPolicy");
                                if (rethrow)
                                    throw;
                            }
                        }
                    }
                    else
                    {
                        if (negativeStockCheckMode == "Stop")
                        {
                            string msg = string.Format(VeldeBex.AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockBlock"));
                            WindowsHelper.ShowMessage(msg, MessageBoxIcon.Warning);
                        }

                        if (negativeStockCheckMode == "Ignore")
                        {
                            try
                            {
                                if (isInAddMode)
                                    _stockPointTransfer.AddItem(Barcode, Qty, true);
                                else
                                    _stockPointTransfer.UpdateTransferQuantity(barCode, qty, true);
                            }
                            catch (Exception exception)
                            {
                                bool rethrow = ExceptionPolicy.HandleException(exception, "WinFormUIPolicy");
                                if (rethrow)
                                    throw;
                            }
                        }
                    }
                }
            }
        }


        #region Private Properties

        public bool AvailableQtyVisible
        {
            get { return _showAvailableqty; }
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// Does nothing when the model is missing; otherwise it forwards model changes through
        /// _stockPointTransfer_PropertyChanged.
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (_stockPointTransfer == null)
                return;

            _stockPointTransfer.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_stockPointTransfer_PropertyChanged);
        }

        protected override void UnbindFromDomainModels()
        {
            if (_stockPointTransfer == null)
                return;

            // Clears the reference so later calls no longer reach the shared model.
            _stockPointTransfer = null;
        }

        void _stockPointTransfer_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Re-raises the model's property name unchanged, so view bindings on this presentation
            // with the same name refresh.
            OnPropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Returns null for unknown or non-inventory items. Otherwise it returns stock in hand at
        /// the transfer's source stock point minus the quantity this transfer already holds for the
        /// current _barCode field; for example, 100 in hand and 30 already on the document gives
        /// 70.
        /// </summary>
        private decimal? GetAvailableQty(ItemInfo item)
        {
            if (item.HasValue)
            {
                if (!item.IsInventoryItem)
                    return null;

                decimal itemQtyinCurrentSTF = _stockPointTransfer.GetItemQtyinSTFDoc(_barCode);

                ItemStockInfo _item = ItemStockInfo.Get(_barCode,
                        _stockPointTransfer.STFFromStockPoint.StockPointId);
                return _item.StockInHand - itemQtyinCurrentSTF;
            }
            else
                return null;
        }

        #endregion

    }
}
