/*
 * Presentation model for an item-scanning panel that takes a barcode, shows the matching item's
 * name, ID, quantity, prices and available stock, and adds or updates that item in the packet
 * resolved from the Unity container. Setting Barcode, typed or picked through LookupItem, trims
 * leading zeros and runs Load, which fills the display fields from the item master; in find mode
 * it also reads the quantity already on the packet line. Accept validates the fields and calls
 * UpsertScanItem, which adds the item in auto or manual mode and updates it in find mode, then
 * applies the negative-stock rules if stock runs short. The packet's PropertyChanged events are
 * raised again as this model's own until dispose unhooks them. GetAvailableQty relies on
 * GetSavedItemQty setting _savedStockPointId before it compares stock points.
 */
using System;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Security.Business;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Lookup;
using Microsoft.Practices.Unity;
using NPOS.Types;
using IXLEDEX.Common;
using Common.Types;
using Common.Types.ItemScan;
using VeldeBex.Lists;
using ItemMaster = NPOS.Types.ItemMaster;

#pragma warning disable 0219
#pragma warning disable 0168

namespace IXLEDEX.Packet.UI.Presentation
{
    public class PacketItemScannerPresentation : PresentationModelBase, IItemScannerPresentation
    {
        /// <summary>
        /// Packet being edited, shared with the packet screen through the container; set to null
        /// once the model is unbound.
        /// </summary>
        private NPOS.Types.Packet.IPacket _packet;

        private decimal _qty;
        /// <summary>
        /// Scan mode as one letter: "A" auto, "F" find, "M" manual; the three Is...Mode properties
        /// read and write it.
        /// </summary>
        private string _mode;
        private bool _isCodeValid;
        private string _barCode;
        private string _itemName;
        private string _itemID;
        private string _barcodeToDisplay;
        private decimal? _availableQty;
        private decimal? _MRP;
        private decimal? _RSP;
        private bool _showAvailableQty = false;
        /// <summary>
        /// Return advice document passed to the packet only for GATGRT and Against packets.
        /// </summary>
        private string _GRTAdviceDocId;
        /// <summary>
        /// Stock point reported by the packet's GetSavedQty; it stays 0 until GetSavedItemQty runs.
        /// </summary>
        private int _savedStockPointId = 0;

        #region Events
        public event EventHandler<GlobalEventArgs> ItemSelectionChanged;

        private void OnItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            if (ItemSelectionChanged != null)
                ItemSelectionChanged(sender, e);
        }
        #endregion

        /// <summary>
        /// Throws UIException when no packet instance named "CurrentPacketModelInstance" is
        /// registered, so the panel can only open over a packet. The panel starts in auto mode with
        /// empty fields and no prices.
        /// </summary>
        public PacketItemScannerPresentation(bool showAvailableQty, string GRTAdviceDocId)
        {
            _packet = VeldeBex.Unity.Instance.Resolve<NPOS.Types.Packet.IPacket>("CurrentPacketModelInstance");

            if (_packet == null)
                throw new UIException(string.Format("Existing packet model could not be obtained."));

            this.DisplayName = "Item Scanning";

            // Lets the application event broker carry this model's ItemSelectionChanged event to
            // subscribers; OnDispose unregisters it.
            ApplicationEventBroker.Instance.RegisterPublisher("ItemSelectionChanged", this, "ItemSelectionChanged");

            _qty = 0.00M;

            _MRP = null;
            _RSP = null;

            _mode = "A";
            _isCodeValid = false;
            _barCode = "";
            _itemName = "";
            _itemID = "";
            _showAvailableQty = showAvailableQty;
            _GRTAdviceDocId = GRTAdviceDocId;

            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            // Unbinding leaves _packet null, so the model can't reach the packet after dispose.
            this.UnbindFromDomainModels();

            ApplicationEventBroker.Instance.UnregisterPublisher("ItemSelectionChanged", this, "ItemSelectionChanged");

            base.OnDispose();
        }

        #region Properties

        public bool IsAutoMode
        {
            get { return _mode.ToUpper() == "A"; }
            set
            {
                // Only a true value changes the mode. Setting false leaves the mode as it was and
                // raises nothing, so radio-style bindings switch modes through the option being
                // checked. Load then refreshes the current barcode under the new mode.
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
                    OnPropertyChanged("IsManualMode");
                    Load(_barCode);
                }
            }
        }

        public string Barcode
        {
            get { return _barCode; }
            set
            {
                // Leading zeros are dropped before lookup: "000123" becomes "123", and "000"
                // becomes "", which Load ignores.
                _barCode = value.TrimStart('0');
                this.Load(_barCode);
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

        /// <summary>
        /// In auto mode this is filled from the item's sale factor and the editor is disabled (see
        /// QtyEnabled).
        /// </summary>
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
        /// Quantity is only editable in find and manual modes. The two colour properties below grey
        /// it out in auto mode.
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
        #endregion Properties

        /// <summary>
        /// Fills the display fields for a barcode; an empty or null barcode leaves them untouched.
        /// Outside find mode an unknown barcode clears every field and marks the code invalid. A
        /// known barcode fills the fields from the item master with Qty set to the sale factor.
        /// </summary>
        public void Load(string barcode)
        {
            if (string.IsNullOrEmpty(barcode))
                return;

            var item = ItemMaster.ItemInfo.Get(barcode);

            if (IsFindMode == false)
            {
                if (!item.HasValue)
                {
                    this.ItemName = "";
                    this.ItemID = "";
                    this.Qty = 0.00M;
                    this.MRP = null;
                    this.RSP = null;
                    this.IsCodeValid = false;
                    this.AvailableQty = null;
                    this.BarcodeToDisplay = "";
                }
                else
                {
                    this.ItemName = item.Name;
                    this.ItemID = item.ItemId;
                    this.Qty = item.SaleFactor;
                    this.MRP = item.MRP;
                    this.RSP = item.RSP;
                    this.BarcodeToDisplay = item.Barcode;
                    this.IsCodeValid = true;

                    // Manual mode shows stock left after this packet. A null result (item not in
                    // inventory) leaves AvailableQty at its previous value. Auto mode hides the
                    // figure.
                    if (IsAutoMode == false)
                    {
                        var availableQty = GetAvailableQty(item);
                        if (availableQty != null)
                            this.AvailableQty = availableQty.Value;
                    }
                    else
                    {
                        this.AvailableQty = null;
                    }
                }
            }
            else
            {
                // Find mode first takes the item-master values, then overrides name and quantity
                // with the line already in the packet.
                this.ItemName = item.Name;
                this.ItemID = item.ItemId;
                this.Qty = item.SaleFactor;
                this.MRP = item.MRP;
                this.RSP = item.RSP;
                this.BarcodeToDisplay = item.Barcode;
                try
                {
                    var foundItem = _packet.FindItem(Barcode);
                    this.ItemName = DBValueToCLRConverter.ToString(foundItem.ItemName, "");
                    this.Qty = DBValueToCLRConverter.ToDecimal(foundItem.Qty, 0M);
                    this.IsCodeValid = true;

                    var availableQty = GetAvailableQty(item);
                    if (availableQty != null)
                        this.AvailableQty = availableQty.Value;
                }
                catch (BLLException e)
                {
                    this.ItemName = "";
                    this.ItemID = "";
                    this.Qty = 0.00M;
                    this.MRP = null;
                    this.RSP = null;
                    this.IsCodeValid = false;
                    this.AvailableQty = null;
                    this.BarcodeToDisplay = "";
                }
            }
        }

        /// <summary>
        /// Refuses an invalid code or a zero quantity with a message. Otherwise find mode updates
        /// the packet line and the other modes add one.
        /// </summary>
        public void Accept()
        {
            if (this.IsCodeValid == false)
            {
                WindowsHelper.ShowMessage("Barcode entered is not valid.", MessageBoxIcon.Error);
            }
            else if (this.Qty == 0)
            {
                WindowsHelper.ShowMessage("Invalid quantity entered.", MessageBoxIcon.Error);
            }
            else  // valid data
            {
                if (this.IsFindMode == true)
                {
                    UpsertScanItem(false, this.Barcode, this.Qty);
                }
                else
                {
                    UpsertScanItem(true, this.Barcode, this.Qty);
                }

                // The backing field is cleared directly rather than through the setter, so no Load
                // or MarkDirty runs. The change notice still clears the bound textbox. The barcode
                // and quantity are reset even when the stock rules stop the item.
                _barCode = "";
                OnPropertyChanged("Barcode");
                this.Qty = 0.00M;
            }
        }

        #region IItemScannerPresentation members

        /// <summary>
        /// Opens the single-select item lookup and feeds the first selected row's Barcode column
        /// through the Barcode setter, so trimming and Load run as if it were typed; a DBNull value
        /// becomes "".
        /// </summary>
        void IItemScannerPresentation.LookupItem()
        {
            var manager = new LookupManager();
            manager.Show(ApplicationLookups.ItemLookup, LookupSelectionModes.Single);

            var selectedRows = manager.GetSelection();

            if (selectedRows.Length == 0)
                return;

            if (manager.GetSelection().Length == 0)
                return;

            var barcode = DBValueToCLRConverter.ToString(selectedRows[0]["Barcode"], "");
            this.Barcode = barcode;
        }

        #endregion IItemScannerPresentation members

        #region Utility methods

        // Adds a new record or updates an existing one - depends on the UI.
        private void UpsertScanItem(bool isInAddMode, string barCode, decimal qty)
        {
            try
            {
                // The first attempt passes false as the third argument. The calls below retry with
                // true only after the negative-stock rules allow it. Packet modes other than these
                // four do nothing.
                if (isInAddMode)
                {
                    // Adhoc and Outbound packets take the item alone, Against and GATGRT packets
                    // take it against the return advice picked on the packet screen.
                    if (_packet.PacketCreationMode == NPOS.Types.Packet.PacketCreationMode.Outbound || _packet.PacketCreationMode == NPOS.Types.Packet.PacketCreationMode.Adhoc)
                        _packet.AddItem(barCode, qty, false, null);
                    else if (_packet.PacketCreationMode == NPOS.Types.Packet.PacketCreationMode.GATGRT || _packet.PacketCreationMode == NPOS.Types.Packet.PacketCreationMode.Against)
                        _packet.AddItem(barCode, qty, false, _GRTAdviceDocId);
                }
                else
                {
                    if (_packet.PacketCreationMode == NPOS.Types.Packet.PacketCreationMode.Outbound || _packet.PacketCreationMode == NPOS.Types.Packet.PacketCreationMode.Adhoc)
                        _packet.UpdateQuantity(barCode, qty, false, null);
                    else if (_packet.PacketCreationMode == NPOS.Types.Packet.PacketCreationMode.GATGRT || _packet.PacketCreationMode == NPOS.Types.Packet.PacketCreationMode.Against)
                        _packet.UpdateQuantity(barCode, qty, false, _GRTAdviceDocId);
                }
            }
            catch (ItemInsufficientStockException e)
            {
                var itemInfo = ItemMaster.ItemInfo.Get(barCode);
                string negStockMode = string.Empty;

                if (itemInfo.IsInventoryItem)
                {
                    // "Policy" defers to the NegativeStockCheckMode policy setting. Warn, Stop and
                    // Ignore are copied as they are, and any other value leaves the mode empty so
                    // nothing further happens.
                    if (itemInfo.NegativeStockAlert == "Policy")
                    {
                        negStockMode = PolicySettingReader.Read("NegativeStockCheckMode").ToString();
                    }
                    else
                    {
                        if (itemInfo.NegativeStockAlert == "Warn")
                            negStockMode = "Warn";
                        if (itemInfo.NegativeStockAlert == "Stop")
                            negStockMode = "Stop";
                        if (itemInfo.NegativeStockAlert == "Ignore")
                            negStockMode = "Ignore";
                    }

                    if (negStockMode == "Warn")
                    {
                        string confirmation = string.Format(VeldeBex.AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockWarn"));
                        // Asks for confirmation with No as the default button; only Yes retries
                        // the add or update.
                        if (WindowsHelper.ShowMessage(confirmation, MessageBoxIcon.Warning
                                                    , MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            try
                            {
                                if (isInAddMode)
                                {
                                    if (_packet.PacketCreationMode == NPOS.Types.Packet.PacketCreationMode.Outbound || _packet.PacketCreationMode == NPOS.Types.Packet.PacketCreationMode.Adhoc)
                                        _packet.AddItem(barCode, qty, true, null);
                                    else if (_packet.PacketCreationMode == NPOS.Types.Packet.PacketCreationMode.GATGRT || _packet.PacketCreationMode == NPOS.Types.Packet.PacketCreationMode.Against)
                                        _packet.AddItem(barCode, qty, true, _GRTAdviceDocId);
                                }
                                else
                                {
                                    if (_packet.PacketCreationMode == NPOS.Types.Packet.PacketCreationMode.Outbound || _packet.PacketCreationMode == NPOS.Types.Packet.PacketCreationMode.Adhoc)
                                        _packet.UpdateQuantity(barCode, qty, true, null);
                                    else if (_packet.PacketCreationMode == NPOS.Types.Packet.PacketCreationMode.GATGRT || _packet.PacketCreationMode == NPOS.Types.Packet.PacketCreationMode.Against)
                                        _packet.UpdateQuantity(barCode, qty, true, _GRTAdviceDocId);
                                }
                            }
                            catch (Exception ex)
                            {
                                // Errors from the retry go to the "WinFormUIPolicy" exception
                                // policy and are rethrown only when that policy asks for it.
                                if (Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                                    throw;
                            }
                        }
                    }
                    else
                    {
                        // Stop only shows the block message; the item is neither added nor
                        // updated.
                        if (negStockMode == "Stop")
                        {
                            string confirmation = string.Format(VeldeBex.AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockBlock"));
                            WindowsHelper.ShowMessage(confirmation, MessageBoxIcon.Warning);
                        }

                        // Ignore retries at once without asking, handling errors the same way as
                        // the confirmed Warn retry.
                        if (negStockMode == "Ignore")
                        {
                            try
                            {
                                if (isInAddMode)
                                {
                                    if (_packet.PacketCreationMode == NPOS.Types.Packet.PacketCreationMode.Outbound || _packet.PacketCreationMode == NPOS.Types.Packet.PacketCreationMode.Adhoc)
                                        _packet.AddItem(barCode, qty, true, null);
                                    else if (_packet.PacketCreationMode == NPOS.Types.Packet.PacketCreationMode.GATGRT || _packet.PacketCreationMode == NPOS.Types.Packet.PacketCreationMode.Against)
                                        _packet.AddItem(barCode, qty, true, _GRTAdviceDocId);
                                }
                                else
                                {
                                    if (_packet.PacketCreationMode == NPOS.Types.Packet.PacketCreationMode.Outbound || _packet.PacketCreationMode == NPOS.Types.Packet.PacketCreationMode.Adhoc)
                                        _packet.UpdateQuantity(barCode, qty, true, null);
                                    else if (_packet.PacketCreationMode == NPOS.Types.Packet.PacketCreationMode.GATGRT || _packet.PacketCreationMode == NPOS.Types.Packet.PacketCreationMode.Against)
                                        _packet.UpdateQuantity(barCode, qty, true, _GRTAdviceDocId);
                                }
                            }
                            catch (Exception ex)
                            {
                                if (Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                                    throw;
                            }
                        }
                    }
                }
            }
        }
        #endregion Utility methods

        #region Display control properties

        /// <summary>
        /// Fixed at construction; chooses whether the panel shows the available-quantity field.
        /// </summary>
        public bool AvailableQtyVisible
        {
            get { return _showAvailableQty; }
        }

        #endregion Display control properties

        #region Event Subscription
        /// <summary>
        /// Runs from the constructor; the null check also covers calls made after the model has
        /// been unbound.
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (_packet == null)
                return;

            _packet.PropertyChanged += _packet_PropertyChanged;
        }

        protected override void UnbindFromDomainModels()
        {
            if (_packet == null)
                return;

            _packet.PropertyChanged -= _packet_PropertyChanged;
            // Dropping the reference makes later bind or unbind calls return early, so the handler
            // is never removed twice.
            _packet = null;
        }
        #endregion Event Subscription

        #region Event Handling
        /// <summary>
        /// Raises the packet's property names as this model's own, so bindings on matching names
        /// refresh when the packet changes.
        /// </summary>
        private void _packet_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged(e.PropertyName);

        }
        #endregion Event Handling

        #region Private methods
        /// <summary>
        /// Returns null for unknown or non-inventory items. Auto mode returns the stock in hand at
        /// the packet's out stock point. Find mode adds back the saved quantity when the saved
        /// stock point matches, so the line being edited isn't counted against itself. Manual mode
        /// also subtracts what the packet already holds. Example: 10 in hand, 3 saved, 4 in packet,
        /// same stock point gives 10 + 3 − 4 = 9; with a different stock point it gives 10 − 4 = 6.
        /// </summary>
        private decimal? GetAvailableQty(ItemMaster.ItemInfo item)
        {
            if (!item.HasValue)
                return null;

            if (!item.IsInventoryItem) return null;

            var qtyInPacket = _packet.GetItemQtyinPacket(item.Barcode);
            var itemStockInfo = ItemMaster.ItemStockInfo.Get(item.Barcode, _packet.OutStockPoint.StockPointId);
            // Must run before the stock-point comparisons below, because it refreshes
            // _savedStockPointId; a null saved quantity counts as 0.
            var savedItemQty = GetSavedItemQty(item);
            savedItemQty = savedItemQty == null ? 0.00M : savedItemQty.Value;

            if (this.IsAutoMode == true)
            {
                return itemStockInfo.StockInHand;
            }

            if (this.IsFindMode == true)
            {
                if (_packet.OutStockPoint.StockPointId == _savedStockPointId)
                    return itemStockInfo.StockInHand + savedItemQty.Value;
                else
                    return itemStockInfo.StockInHand;
            }

            if (this.IsManualMode == true)
            {
                if (_packet.OutStockPoint.StockPointId == _savedStockPointId)
                    return itemStockInfo.StockInHand + savedItemQty.Value - qtyInPacket;
                else
                    return itemStockInfo.StockInHand - qtyInPacket;
            }

            return null;
        }

        /// <summary>
        /// Returns the packet's saved quantity for the item and, through the out parameter, stores
        /// the stock point it was saved against.
        /// </summary>
        private decimal? GetSavedItemQty(ItemMaster.ItemInfo item)
        {
            return _packet.GetSavedQty(item, out _savedStockPointId);
        }
        #endregion Private methods
    }
}
