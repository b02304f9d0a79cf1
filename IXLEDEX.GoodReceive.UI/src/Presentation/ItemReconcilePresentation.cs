/*
 * Runs the screen that reconciles one packet of goods against its advice and keeps the packet's
 * items in a typed table that a grid shows through a BindingSource. Setting ScannedPacketNo or
 * ScannedBarcode raises PropertyChanged, and this class's own handler reacts to that event. A
 * packet number loads and locks the packet's items, and a barcode adds one sale factor to the
 * matching row's received or damaged quantity. Editing rows validates them through the shared
 * good-receive object and recomputes their amounts. Reconcile hands the table to that object,
 * clears it and releases the lock.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Lookup;
using VeldeBex.Types.Lookup;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

using NPOS.Types;
using NPOS.Types.GoodReceive;
using IXLEDEX.GoodReceive;
using Common.Types.ItemScan;
using Common.ItemScan.UI;
using NPOS.Types.ItemMaster;

using Microsoft.Practices.Unity;
using VeldeBex.EventBroker;

using NPOS.Types.StockAudit;

using AppContext = VeldeBex.AppContext;



namespace IXLEDEX.GoodReceive.UI.Presentation
{
    /// <summary>
    /// The base class supplies DisplayName, OnPropertyChanged and the bind, unbind and dispose
    /// hooks overridden here.
    /// </summary>
    public class ItemReconcilePresentation : PresentationModelBase
    {
        // BUSINESS OBJECTS
        private IGoodReceive _GRC;             // Received 'Document'

        // DATA BINDING PROPERTIES
        private BindingSource _itemsInPacket;  // Items in currently open packet
        /// <summary>
        /// Mirrors the LRemarks value of the row currently selected in PacketItems.
        /// </summary>
        private string _lineRemarks;

        // PACKET & BARCODE PROPERTIES
        private string _advicePacketId;
        /// <summary>
        /// Packet whose items are loaded and locked. It is empty when none is open, and
        /// LoadPacketItems clears this field directly when a load fails.
        /// </summary>
        private string _scannedPacketNo;
        /// <summary>
        /// Last scanned value with its leading zeros removed.
        /// </summary>
        private string _scannedBarcode;

        // Auto rounding off
        private AutoRoundOffColumns _autoRoundOffColumns;

        /// <summary>
        /// Backing table of _itemsInPacket, holding the rows of the open packet only. It is cleared
        /// on every load and after a successful Reconcile.
        /// </summary>
        private GRCDocumentCollection.GRCItemsDataTable _unreconciledItems; 
        /// <summary>
        /// Re-entry guard for _unreconciledItems_RowChanged, whose own column writes raise
        /// RowChanged again.
        /// </summary>
        private bool _updating;
        /// <summary>
        /// One modal dialog, created once and shown each time a scan matches no row in the packet.
        /// </summary>
        private PauseEntry pauseEntry;				// Errors are shown in the modal message box
        /// <summary>
        /// Becomes true only after LoadPacketItems passes all its checks. LookupUnreconciledItem
        /// needs it to be true.
        /// </summary>
        private bool _isPacketCodeValid;
        /// <summary>
        /// False after any scan that matched no row, true once a row was found.
        /// </summary>
        private bool _isBarcodeValid;
        /// <summary>
        /// Packet given to the constructor. If it is non-empty the good-receive object is put in
        /// packet edit mode and the packet lookup is disabled.
        /// </summary>
        private string _packetNo;
        /// <summary>
        /// True sends each scan to ReceiveQty and false sends it to DamageQty. ReceiveQtyChecked
        /// and DamageQtyChecked are two opposite views of this one flag.
        /// </summary>
        private bool _isItemScanEffectsReceiveQty = true;
        #region Constructor
        /// <summary>
        /// The steps run in order: the table and its handlers exist before BindToDomainModels sets
        /// the table up, and the packet number is assigned last so that its change notification
        /// loads the packet.
        /// </summary>
        public ItemReconcilePresentation(string packetNo)
        {
            // Business Objects
            _GRC = VeldeBex.Unity.Instance.Resolve<IGoodReceive>("CurrentGoodReceiveModelInstance"); // Try to resolve the factory method that gives the desired object.

            // Data
            _itemsInPacket = new BindingSource();

            // Display
            this.DisplayName = "Reconcile Items";			// Is displayed in the presentation form's title bar

            // Events
            base.PropertyChanged += new PropertyChangedEventHandler(ItemReconcilePresentation_PropertyChanged);
            // The row handlers are attached before any rows exist, so every loaded or edited row
            // is validated and priced.
            _unreconciledItems = new GRCDocumentCollection.GRCItemsDataTable();
            _unreconciledItems.RowChanging += new DataRowChangeEventHandler(_unreconciledItems_RowChanging);
            // RowChanged recomputes the three amount columns from quantity times Rate.
            _unreconciledItems.RowChanged += new DataRowChangeEventHandler(_unreconciledItems_RowChanged);
            // Rounding off
            _autoRoundOffColumns = new AutoRoundOffColumns(_unreconciledItems);
            // Only the three amount columns are registered here. The quantity columns and Rate are
            // not.
            _autoRoundOffColumns.AddColumn(_unreconciledItems.ReceiveAmtColumn, 2);
            _autoRoundOffColumns.AddColumn(_unreconciledItems.DamageAmtColumn, 2);
            _autoRoundOffColumns.AddColumn(_unreconciledItems.ShortExcessAmtColumn, 2);

            // CenterScreen makes the dialog open in the middle of the screen rather than next to
            // its caller.
            pauseEntry = new PauseEntry("Scanned Barcode does not exist in the selected packet. All further entries are rejected until you click the 'Acknowledge' button.");
            pauseEntry.StartPosition = FormStartPosition.CenterScreen;
            // Do binding AFTER all properties have been initialized
            this.BindToDomainModels();

            // A supplied packet number means an existing packet is edited. An empty one means a
            // packet is being added.
            _packetNo = packetNo;
            if (!string.IsNullOrEmpty(_packetNo))
                _GRC.SetPacketEditMode(true);       // EDIT
            else
                _GRC.SetPacketEditMode(false);      // ADD
            // The previous value is null, so no unlock happens here. The notification runs
            // LoadPacketItems through ItemReconcilePresentation_PropertyChanged.
            this.ScannedPacketNo = packetNo;
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Detaches the handlers added in BindToDomainModels, so the shared good-receive object
        /// stops calling into this model once it is disposed.
        /// </summary>
        protected override void OnDispose()
        {
            this.UnbindFromDomainModels();
            base.OnDispose();
        }
        #endregion

        //######################
        // P U B L I C   C O D E
        //######################

        #region DATA BINDING PROPERTIES
        ////////////////////////////////////
        ///// P U B L I C   P R O P E R T I E S
        ////////////////////////////////////

        // GETTERS

        //##########################################
        // Q U E R Y  P R O P E R T I E S  (Read-only)
        //##########################################
        public System.Windows.Forms.BindingSource PacketItems
        {
            // Its DataSource is _unreconciledItems, assigned at the end of BindToDomainModels.
            get { return _itemsInPacket; }
        }

        //################################################
        // P R I M I T I V E  P R O P E R T I E S  (R/W)
        //################################################
        public string LineRemarks
        {
            get { return _lineRemarks; }
            // Writes the remark into the LRemarks column of the selected row, so a remark follows
            // the grid selection. With no row selected, only the field changes.
            set
            {
                _lineRemarks = value;
                if (this.PacketItems.Current != null)
                {
                    DataRow currentItem = ((DataRowView)this.PacketItems.Current).Row;
                    currentItem["LRemarks"] = value;
                }
                this.OnPropertyChanged("LineRemarks");
            }
        }
        #endregion

        #region PACKET & BARCODE PROPERTIES
        /// <summary>
        /// Replacing the packet number first unlocks the packet held so far. Setting "" therefore
        /// releases the lock and loads nothing.
        /// </summary>
        public string ScannedPacketNo
        {
            get { return _scannedPacketNo; }
            set
            {
                try
                {
                    // Release the old lock
                    if (!string.IsNullOrEmpty(this.ScannedPacketNo))
                        this._GRC.UnlockPacket(this._scannedPacketNo);

                    _scannedPacketNo = value;
                    // Raising the notification runs LoadPacketItems synchronously, so its
                    // failures, and any failure to unlock, reach the catch below.
                    OnPropertyChanged("ScannedPacketNo");
                }
                catch (Exception ex)
                {
                    // The "WinFormUIPolicy" exception policy decides whether the error is shown
                    // and swallowed or thrown on.
                    bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"); ;
                    if (rethrow)
                        throw;
                }
            }
        }

        /// <summary>
        /// Example: "00012345" is stored as "12345". A value made only of zeros becomes "", so no
        /// scan is applied.
        /// </summary>
        public string ScannedBarcode
        {
            get { return _scannedBarcode; }
            set
            {
                try
                {
                    _scannedBarcode = value.TrimStart(new char[] { '0' });
                    // This runs IncreaseItemQty through the handler, so its errors come back to
                    // the catches below.
                    OnPropertyChanged("ScannedBarcode");
                }
                catch (global::Common.Types.ItemScan.InvalidBarcodeException ex)
                {
                    // InvalidBarcodeException comes from IncreaseItemQty when no row matches. It
                    // opens the pause dialog instead of the exception policy.
                    this.pauseEntry.ShowDialog();
                }
                catch (Exception ex)
                {
                    // Other errors, such as the BLLException raised when no packet items are
                    // loaded, go through the UI exception policy.
                    bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                    if (rethrow)
                        throw;
                }

            }
        }

        /// <summary>
        /// Read-only to the view. IncreaseItemQty writes the backing field.
        /// </summary>
        public bool IsBarcodeValid
        {
            get { return _isBarcodeValid; }
            private set
            {
                _isBarcodeValid = value;
                OnPropertyChanged("IsBarcodeValid");
            }
        }

        /// <summary>
        /// Read-only to the view. LoadPacketItems writes the backing field.
        /// </summary>
        public bool IsPacketCodeValid
        {
            get { return _isPacketCodeValid; }
            private set
            {
                _isPacketCodeValid = value;
                OnPropertyChanged("IsPacketCodeValid");
            }
        }
        #endregion

        #region LOOKUP METHODS
        /// <summary>
        /// Lists the unreconciled packets of the chosen advice and opens the picked packet by
        /// assigning its number to ScannedPacketNo.
        /// </summary>
        public void LookupUnreconciledPacket()
        {
            // Without a referenced advice there is nothing to list, so the method stops after a
            // message.
            if (!this._GRC.RefAdvice.HasValue)
            {
                // "Please select an advice to receive packet from"
                WindowsHelper.ShowMessage(
                    string.Format(AppContext.ResourceManager.GetString("GRC_SelectAdviceToAddPackets")),
                    MessageBoxIcon.Hand);
                return;
            }

            // Grab a lookup from Unity
            // This is to create unique parameter instances; otherwise you will have parameter binding problems when u call method Resolve
            ResolverOverride[] resolverOverride = new ResolverOverride[] { new ParameterOverride("CurrentGoodReceiveModelInstance", this._GRC) };
            // The good-receive object is passed as a named constructor parameter, so the lookup
            // lists packets for this document.
            ILookupReader lkupReader = VeldeBex.Unity.Instance.Resolve<ILookupReader>(ApplicationLookups.UnreconciledAdvicePacketLookup, resolverOverride);

            // Execute the lookup
            LookupManager lkupMgr = new VeldeBex.Windows.Forms.Lookup.LookupManager();

            // With single selection, GetSelection holds either nothing (when the user cancels) or
            // exactly one row.
            lkupMgr.Show(lkupReader, LookupSelectionModes.Single);
            if (lkupMgr.GetSelection().Length == 0)
                // User clicked cancel
                return;

            // Assigning the number below unlocks any open packet, then loads and locks the chosen
            // one.
            DataRow lookupItem = lkupMgr.GetSelection()[0];

            // Map the lookup stuff to this model's properties
            this.ScannedPacketNo = VeldeBex.DBValueToCLRConverter.ToString(lookupItem["PacketNo"], "");
        }	// LookupUnreconciledPacket

        /// <summary>
        /// Lists the unreconciled items of the open packet. Picking one acts exactly like scanning
        /// its barcode, adding one sale factor.
        /// </summary>
        public void LookupUnreconciledItem()
        {
            // The item lookup needs the advice packet id, and only a successful LoadPacketItems
            // sets it.
            if (!this._isPacketCodeValid)
            {
                // "Please select a packet to add item from."
                WindowsHelper.ShowMessage(
                    string.Format(AppContext.ResourceManager.GetString("GRC_SelectPacketToAddItem")),
                    MessageBoxIcon.Hand);
                return;
            }

            // Grab a lookup from Unity
            ResolverOverride[] resolverOverride = new ResolverOverride[] { new ParameterOverride("packetId", this._advicePacketId) };
            // _advicePacketId is the GRCAdvicePacketId taken from the first loaded row.
            ILookupReader lkupReader = VeldeBex.Unity.Instance.Resolve<ILookupReader>(ApplicationLookups.UnreconciledAdviceItemLookup, resolverOverride);

            // Execute the lookup
            LookupManager lkupMgr = new VeldeBex.Windows.Forms.Lookup.LookupManager();

            // Single selection, so GetSelection holds either nothing (when the user cancels) or
            // exactly one row.
            lkupMgr.Show(lkupReader, LookupSelectionModes.Single);
            if (lkupMgr.GetSelection().Length == 0)
            {
                // User cancel
                return;
            }

            // The chosen BarCode goes through the ScannedBarcode setter, so leading zeros are
            // stripped and IncreaseItemQty runs.
            DataRow lookupItem = lkupMgr.GetSelection()[0];
            this.ScannedBarcode = VeldeBex.DBValueToCLRConverter.ToString(lookupItem["BarCode"], "");
        }	// LookupUnreconciledItem
        #endregion

        //----------------
        // P U B L I C
        // METHODS
        //----------------
        #region RECONCILE METHOD
        ///<summary>
        /// Reconciles the received items in the 'ItemReconcile' stage.
        ///</summary>
        public bool Reconcile()
        {
            // Every row must pass the good-receive row validator. A single invalid row blocks the
            // whole packet.
            if (!this.ValidateReconciliation())
            {
                WindowsHelper.ShowMessage(AppContext.ResourceManager.GetString("GRC_CannotReconcileItem"), MessageBoxIcon.Hand);
                // A false result leaves the table, the lock and the scanned values as they were.
                return false;
            }

            // Check for short/excess items in packet, if user wants to, add it to the inventory
            GRCDocumentCollection.GRCItemsDataTable reconcileItems = (GRCDocumentCollection.GRCItemsDataTable)_itemsInPacket.DataSource;
            // The rows are summed with their signs. Example: one row at -50 and one at +50 give 0,
            // so no warning appears. With no rows Compute yields no value and the converter gives
            // 0.
            decimal shortExcessAmt = DBValueToCLRConverter.ToDecimal(reconcileItems.Compute("SUM(ShortExcessAmt)", "ShortExcessAmt IS NOT NULL"), 0);
            if (shortExcessAmt != 0)
            {
                // Answering No cancels the reconcile and leaves everything as it was.
                if (WindowsHelper.ShowMessage(string.Format("WARNING:Items are being received as short or excess in this packet." + Environment.NewLine
                    + "Do you want to proceed?"), MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.No)
                    return false;
            }

            // AddItems gets the table before Clear runs, because both names refer to the same
            // table.
            _GRC.AddItems(reconcileItems);
            _unreconciledItems.Clear();  // Remove reconciled items from list of unreconciled ones

            // Clearing the packet number releases the packet lock through the setter. Clearing the
            // barcode triggers no scan.
            this.ScannedPacketNo = "";
            this.ScannedBarcode = "";

            WindowsHelper.ShowMessage(
                AppContext.ResourceManager.GetString("GRC_ItemReconcileSuccessful"),
                MessageBoxIcon.Information);

            // True tells the caller the packet was reconciled and released.
            return true;
        }   // Reconcile
        #endregion

        #region RELEASE PACKET LOCK METHOD
        ///<summary>
        /// Releases the lock on the opened packet.
        ///</summary>
        public void ReleaseLock()
        {
            // Unlocks the current packet but leaves ScannedPacketNo as it is.
            if (!string.IsNullOrEmpty(this.ScannedPacketNo))
                this._GRC.UnlockPacket(this.ScannedPacketNo);
        }	// ReleaseLock()
        #endregion

        /// <summary>
        /// No property change is raised here, so a bound view does not learn of the switch by
        /// notification.
        /// </summary>
        public bool ReceiveQtyChecked
        {
            get { return this._isItemScanEffectsReceiveQty; }
            set
            {
                _isItemScanEffectsReceiveQty = value;
            }
        }

        /// <summary>
        /// Setting this to true makes scans add to DamageQty. Setting it to false makes them add to
        /// ReceiveQty.
        /// </summary>
        public bool DamageQtyChecked
        {
            get { return !this._isItemScanEffectsReceiveQty; }
            set
            {
                _isItemScanEffectsReceiveQty = !value;
            }
        }
        /// <summary>
        /// The packet lookup is enabled only when the model was opened without a packet number,
        /// that is in add mode.
        /// </summary>
        public bool PacketLookUpEnabled
        {
            get
            {
                return String.IsNullOrEmpty(_packetNo);
            }
        }
        //######################
        // P R O T E C T E D 
        // C O D E
        //######################

        protected override void BindToDomainModels()
        {
            // Good receive object may be null sometimes.
            if (_GRC == null)
                return;

            ((IBusinessObject)_GRC).PropertyChanged += new PropertyChangedEventHandler(_goodReceive_PropertyChanged);
            // Keeps LineRemarks in step with the row selected in the grid.
            _itemsInPacket.CurrentChanged += new EventHandler(_itemsInPacket_CurrentChanged);

            // ShortExcessQty is computed as SendQty - (ReceiveQty + DamageQty). Examples: 10 - (7
            // + 1) = 2, and 10 - (12 + 0) = -2.
            _unreconciledItems.ShortExcessQtyColumn.Expression = _unreconciledItems.SendQtyColumn.ColumnName + " - (" +
                _unreconciledItems.ReceiveQtyColumn.ColumnName + " + " +
                _unreconciledItems.DamageQtyColumn.ColumnName + ")";

            // EditOnRequest DOES NOT seem to work when a datatable is data-bound to grid
            // The grid is always read-only regardless of this property setting
            // The view also seems to cache it
            Utilities.AddTableProperty(_unreconciledItems, ExtendedTableProperties.EditOnRequestOff, true);

            // Id, packet, category, remark and sale-factor columns are hidden. Barcode, item name
            // and the four quantity columns are shown.
            Utilities.AddColumnProperty(_unreconciledItems.GRCDocIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_unreconciledItems.GRCItemIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_unreconciledItems.ItemIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_unreconciledItems.BarCodeColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_unreconciledItems.ItemNameColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_unreconciledItems.GRCAdvicePacketIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_unreconciledItems.GRCAdviceItemIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_unreconciledItems.PacketNoColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_unreconciledItems.SendQtyColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_unreconciledItems.ReceiveQtyColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_unreconciledItems.DamageQtyColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_unreconciledItems.ShortExcessQtyColumn, ExtendedColumnProperties.Visible, true);
            // Rate and the three amount columns are shown only when the good-receive object
            // reports CanReadPrice.
            Utilities.AddColumnProperty(_unreconciledItems.RateColumn, ExtendedColumnProperties.Visible, _GRC.CanReadPrice);
            Utilities.AddColumnProperty(_unreconciledItems.ReceiveAmtColumn, ExtendedColumnProperties.Visible, _GRC.CanReadPrice);
            Utilities.AddColumnProperty(_unreconciledItems.DamageAmtColumn, ExtendedColumnProperties.Visible, _GRC.CanReadPrice);
            Utilities.AddColumnProperty(_unreconciledItems.ShortExcessAmtColumn, ExtendedColumnProperties.Visible, _GRC.CanReadPrice);
            Utilities.AddColumnProperty(_unreconciledItems.LRemarksColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_unreconciledItems.Cat1Column, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_unreconciledItems.Cat2Column, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_unreconciledItems.Cat3Column, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_unreconciledItems.Cat4Column, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_unreconciledItems.Cat5Column, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_unreconciledItems.Cat6Column, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_unreconciledItems.IsInventoryItemColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_unreconciledItems.SaleFactorColumn, ExtendedColumnProperties.Visible, false);

            // ReceiveQty, DamageQty and the amount columns are left editable. Any amount typed in
            // is overwritten from quantity times Rate when the row changes.
            Utilities.AddColumnProperty(_unreconciledItems.GRCDocIdColumn, ExtendedColumnProperties.ReadOnly, true);
            Utilities.AddColumnProperty(_unreconciledItems.GRCItemIdColumn, ExtendedColumnProperties.ReadOnly, true);
            Utilities.AddColumnProperty(_unreconciledItems.GRCAdvicePacketIdColumn, ExtendedColumnProperties.ReadOnly, true);
            Utilities.AddColumnProperty(_unreconciledItems.GRCAdviceItemIdColumn, ExtendedColumnProperties.ReadOnly, true);
            Utilities.AddColumnProperty(_unreconciledItems.PacketNoColumn, ExtendedColumnProperties.ReadOnly, true);
            Utilities.AddColumnProperty(_unreconciledItems.ItemIdColumn, ExtendedColumnProperties.ReadOnly, true);
            Utilities.AddColumnProperty(_unreconciledItems.BarCodeColumn, ExtendedColumnProperties.ReadOnly, true);
            Utilities.AddColumnProperty(_unreconciledItems.ItemNameColumn, ExtendedColumnProperties.ReadOnly, true);
            Utilities.AddColumnProperty(_unreconciledItems.SendQtyColumn, ExtendedColumnProperties.ReadOnly, true);
            Utilities.AddColumnProperty(_unreconciledItems.RateColumn, ExtendedColumnProperties.ReadOnly, true);


            // Resize columns
            Utilities.AddColumnProperty(_unreconciledItems.BarCodeColumn, ExtendedColumnProperties.WidthInPercentage, 10);
            // Without the four price columns the visible widths add up to 100 (10 + 42 + 4 × 12).
            Utilities.AddColumnProperty(_unreconciledItems.ItemNameColumn, ExtendedColumnProperties.WidthInPercentage, 42);
            Utilities.AddColumnProperty(_unreconciledItems.SendQtyColumn, ExtendedColumnProperties.WidthInPercentage, 12);
            Utilities.AddColumnProperty(_unreconciledItems.ReceiveQtyColumn, ExtendedColumnProperties.WidthInPercentage, 12);
            Utilities.AddColumnProperty(_unreconciledItems.DamageQtyColumn, ExtendedColumnProperties.WidthInPercentage, 12);
            Utilities.AddColumnProperty(_unreconciledItems.ShortExcessQtyColumn, ExtendedColumnProperties.WidthInPercentage, 12);
            Utilities.AddColumnProperty(_unreconciledItems.RateColumn, ExtendedColumnProperties.WidthInPercentage, 10);
            Utilities.AddColumnProperty(_unreconciledItems.ReceiveAmtColumn, ExtendedColumnProperties.WidthInPercentage, 13);
            Utilities.AddColumnProperty(_unreconciledItems.DamageAmtColumn, ExtendedColumnProperties.WidthInPercentage, 13);
            Utilities.AddColumnProperty(_unreconciledItems.ShortExcessAmtColumn, ExtendedColumnProperties.WidthInPercentage, 13);

            Utilities.AddColumnProperty(_unreconciledItems.BarCodeColumn, ExtendedColumnProperties.Caption, "Barcode");
            Utilities.AddColumnProperty(_unreconciledItems.ItemNameColumn, ExtendedColumnProperties.Caption, "Item");
            Utilities.AddColumnProperty(_unreconciledItems.SendQtyColumn, ExtendedColumnProperties.Caption, "Sent Qty.");
            Utilities.AddColumnProperty(_unreconciledItems.ReceiveQtyColumn, ExtendedColumnProperties.Caption, "Received Qty.");
            Utilities.AddColumnProperty(_unreconciledItems.DamageQtyColumn, ExtendedColumnProperties.Caption, "Damaged Qty.");
            Utilities.AddColumnProperty(_unreconciledItems.ShortExcessQtyColumn, ExtendedColumnProperties.Caption, "Short/Excess Qty.");
            Utilities.AddColumnProperty(_unreconciledItems.RateColumn, ExtendedColumnProperties.Caption, "Rate");
            Utilities.AddColumnProperty(_unreconciledItems.ReceiveAmtColumn, ExtendedColumnProperties.Caption, "Received Amt.");
            Utilities.AddColumnProperty(_unreconciledItems.DamageAmtColumn, ExtendedColumnProperties.Caption, "Damaged Amt.");
            Utilities.AddColumnProperty(_unreconciledItems.ShortExcessAmtColumn, ExtendedColumnProperties.Caption, "Short/Excess Amt.");
            // Quantities use the application's quantity format and Rate uses its three-decimal
            // rate format.
            Utilities.AddColumnProperty(_unreconciledItems.SendQtyColumn, ExtendedColumnProperties.Format, AppContext.NumberFormatQuantity);
            Utilities.AddColumnProperty(_unreconciledItems.ReceiveQtyColumn, ExtendedColumnProperties.Format, AppContext.NumberFormatQuantity);
            Utilities.AddColumnProperty(_unreconciledItems.DamageQtyColumn, ExtendedColumnProperties.Format, AppContext.NumberFormatQuantity);
            Utilities.AddColumnProperty(_unreconciledItems.ShortExcessQtyColumn, ExtendedColumnProperties.Format, AppContext.NumberFormatQuantity);
            Utilities.AddColumnProperty(_unreconciledItems.RateColumn, ExtendedColumnProperties.Format, AppContext.NumberFormatRate3Decimal);

            // The DataSource is set last, so the grid first sees the table with its expression and
            // column properties in place.
            _itemsInPacket.DataSource = _unreconciledItems;
        }	// BindToDomainModels

        protected override void UnbindFromDomainModels()
        {
            // Good receive object may be null sometimes.
            if (this._GRC == null)
                return;

            ((IBusinessObject)_GRC).PropertyChanged -= new PropertyChangedEventHandler(_goodReceive_PropertyChanged);
            // Removes the handlers that BindToDomainModels added.
            _itemsInPacket.CurrentChanged -= new EventHandler(_itemsInPacket_CurrentChanged);
        }

        //----------------------
        // E V E N T  H A N D L E R S
        //----------------------

        private void _goodReceive_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            // Re-raises each change of the good-receive object under the same name, so views bound
            // to this model refresh as well.
            this.OnPropertyChanged(e.PropertyName);
        }

        private void _itemsInPacket_CurrentChanged(object sender, EventArgs e)
        {
            // With no selected row, LineRemarks is reset to "".
            if (PacketItems.Current != null)
                LineRemarks = DBValueToCLRConverter.ToString(((DataRowView)PacketItems.Current).Row["LRemarks"], "");
            else
                LineRemarks = "";
        }
        #region BUSINESS METHODS
        //------------------
        // B U S I N E S S
        // M E T H O D S
        //------------------

        //----------------
        // P R I V A T E 
        // METHODS
        //----------------
        private void IncreaseItemQty(string barcode)
        {
            // The flag is reset before any check, so every early return or throw leaves the scan
            // marked invalid.
            this._isBarcodeValid = false;
            if (string.IsNullOrEmpty(barcode))
                return;

            // A scan before any packet is loaded raises a BLLException.
            if (this._itemsInPacket.Count == 0)
                throw new BLLException(AppContext.ResourceManager.GetString("GRC_NoItemLoaded"));

            // Doubles apostrophes for the Select filter literal. Example: AB'C becomes 'AB''C'.
            string filterValue = barcode.Replace("'", "''");
            GRCDocumentCollection.GRCItemsDataTable reconcileItems = (GRCDocumentCollection.GRCItemsDataTable)this._itemsInPacket.DataSource;
            // Rows are matched by BarCode first. If none match, the same text is tried against
            // ItemId.
            GRCDocumentCollection.GRCItem[] grcItems = (GRCDocumentCollection.GRCItem[])reconcileItems.Select("BarCode = '" + filterValue + "'");
            // Try itemId if barcode query fails.
            if (grcItems.Length == 0)
                grcItems = (GRCDocumentCollection.GRCItem[])reconcileItems.Select("ItemId = '" + filterValue + "'");

            // A scan matching no row throws InvalidBarcodeException, which the ScannedBarcode
            // setter shows in the pause dialog.
            if (grcItems.Length == 0)
                throw new InvalidBarcodeException(AppContext.ResourceManager.GetString("GRC_InvalidItem"));

            // The barcode counts as valid once any row matches, before any quantity is added.
            this._isBarcodeValid = true;

            // The last matching row is the fallback. It takes the scan whenever no earlier row has
            // room.
            GRCDocumentCollection.GRCItem matchingItem = grcItems[grcItems.Length - 1];
            // We cannot simply pick up the first item from the queried array.
            // Such an array can have multiple entries for the same item because
            // of different send qtys in the packet. 
            // However we cannot iterate through the GRCItems because such an entity will have no knowledge
            // of associated sold qty that is required for our calculations.
            // And the reason for such a query is to track back such corresponding sold qty.
            foreach (GRCDocumentCollection.GRCItem item in grcItems)
            {
                // SaleFactor is looked up for each candidate row, and it is the amount one scan
                // adds.
                ItemInfo itemInfo = ItemInfo.Get(item.BarCode);
                decimal saleFactor = itemInfo.SaleFactor;
                decimal sendQty = item.SendQty;

                // An earlier row is skipped when one more sale factor would push ReceiveQty +
                // DamageQty above its SendQty. Example with sale factor 1: rows with SendQty 2 and
                // 5, where the first already has ReceiveQty 2, give 2 < 2 + 0 + 1, so the second
                // row is updated.
                if (item != matchingItem)
                {
                    if (sendQty < (item.ReceiveQty + item.DamageQty + saleFactor))
                    {
                        continue;
                    }
                }

                // The flag set through ReceiveQtyChecked or DamageQtyChecked picks the column.
                // Changing it raises the row events, which revalidate the row and recompute its
                // amounts.
                if (this._isItemScanEffectsReceiveQty)
                    item.ReceiveQty = item.ReceiveQty + saleFactor;
                else
                    item.DamageQty = item.DamageQty + saleFactor;
                // Moves the grid selection to the first row in the view with this ItemId.
                int position = this._itemsInPacket.Find("ItemId", item.ItemId);
                this._itemsInPacket.Position = position;
                // Only one row is updated per scan.
                break;
            }
        }	// IncreaseItemQty

        /// <summary>
        /// Returns 0 when the packet is refused and 1 when it is loaded. The caller tests only for
        /// 0.
        /// </summary>
        private int LoadPacketItems(string packetNo)
        {
            int rowCount = 0;
            // Stays false on every refusal path, which keeps LookupUnreconciledItem blocked.
            this._isPacketCodeValid = false;

            GRCDocumentCollection.GRCItemsDataTable packetItems = null;
            packetItems = _GRC.GetPacketItemsFromAdvice(packetNo);
            // An unknown or empty packet clears the table and the field directly. Nothing is
            // locked, so no unlock is needed.
            if (packetItems.Rows.Count == 0)
            {
                _unreconciledItems.Clear();
                _scannedPacketNo = "";
                return 0;
            }

            // ====
            // Check if stock counting is in progress for any itms in this packet
            // ====
            IOpenJournalAssortments openJAssstmntDomain = VeldeBex.Unity.Instance.Resolve<IOpenJournalAssortments>();
            // One item with stock counting in progress refuses the whole packet, before anything
            // is locked.
            foreach (GRCDocumentCollection.GRCItem packetItem in packetItems)
            {
                if (openJAssstmntDomain.IsStockCountingInProgress(packetItem.ItemId) == true)
                {
                    // The same cleanup as for an empty packet follows the message, and the packet
                    // stays unlocked.
                    WindowsHelper.ShowMessage(string.Format("Stock counting of one or more items in packet '{0}' is in progress. Can not reconcile packet.", packetNo), MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
                    _unreconciledItems.Clear();
                    _scannedPacketNo = "";
                    return 0; ;
                }
            }


            // The lock is taken only after every check passed. The ScannedPacketNo setter or
            // ReleaseLock releases it.
            _GRC.LockPacket(packetNo);

            // Rows are taken to share one advice packet, so the first row supplies the id used by
            // the item lookup.
            this._advicePacketId = ((GRCDocumentCollection.GRCItem)packetItems.Rows[0]).GRCAdvicePacketId;
            this._isPacketCodeValid = true;

            _unreconciledItems.Clear();
            // The computed column expression is removed while the rows are copied in.
            _unreconciledItems.ShortExcessQtyColumn.Expression = "";  // Hack: Fixed: #107
            Utilities.BuildTypedDataTable(_unreconciledItems, packetItems);
            // Setting the expression again recomputes ShortExcessQty from the loaded quantities.
            _unreconciledItems.ShortExcessQtyColumn.Expression = _unreconciledItems.SendQtyColumn.ColumnName + " - (" +
                _unreconciledItems.ReceiveQtyColumn.ColumnName + " + " +
                _unreconciledItems.DamageQtyColumn.ColumnName + ")";

            // The value does not count rows. It only signals success.
            rowCount = 1; // Temporary
            return rowCount;
        }
        #endregion

        //----------------------
        // E V E N T  H A N D L E R S
        //----------------------
        private void _unreconciledItems_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // Each of the three writes below raises RowChanged again, and the flag makes those
            // nested calls return at once.
            if (_updating)
                return;

            try
            {
                _updating = true;
                // Example: ReceiveQty 3 at Rate 12.50 gives ReceiveAmt 37.50. ShortExcessQty used
                // below is the computed expression value.
                e.Row["ReceiveAmt"] = (decimal)e.Row["ReceiveQty"] * (decimal)e.Row["Rate"];
                e.Row["DamageAmt"] = (decimal)e.Row["DamageQty"] * (decimal)e.Row["Rate"];
                e.Row["ShortExcessAmt"] = (decimal)e.Row["ShortExcessQty"] * (decimal)e.Row["Rate"];
            }
            finally
            {
                // The finally block clears the flag even if a cast throws, for example on a DBNull
                // quantity.
                _updating = false;
            }
        }

        private void _unreconciledItems_RowChanging(object sender, DataRowChangeEventArgs e)
        {
            // Every proposed row change is checked by the good-receive validator. The change is
            // only flagged, never rejected.
            string errorMessage = "";
            RowValidationResults result = _GRC.ItemRowValidator(e.Row, out errorMessage);
            // The message is stored as RowError so the grid can mark the row, and a valid result
            // clears earlier errors.
            if (result != RowValidationResults.Valid)
                e.Row.RowError = errorMessage;
            else
                e.Row.ClearErrors();
        }

        private bool ValidateReconciliation()
        {
            // The messages are discarded. An empty table yields true.
            GRCDocumentCollection.GRCItemsDataTable batchItems = (GRCDocumentCollection.GRCItemsDataTable)this._itemsInPacket.DataSource;
            bool result = true;
            string errorMessage = string.Empty;

            foreach (DataRow _row in batchItems.Rows)
            {
                // All rows are checked without stopping at the first failure, and the RowChanging
                // handler keeps each row's error text up to date.
                if (this._GRC.ItemRowValidator(_row, out errorMessage) != RowValidationResults.Valid)
                    result = false;
            }
            return result;
        }

        private void ItemReconcilePresentation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // An empty barcode, as set after Reconcile, applies no scan.
            if (e.PropertyName == "ScannedBarcode")
            {
                if (!string.IsNullOrEmpty(this.ScannedBarcode))
                    this.IncreaseItemQty(this.ScannedBarcode);
            }

            // An empty packet number only means the previous packet was released in the setter.
            if (e.PropertyName == "ScannedPacketNo")
            {
                if (!string.IsNullOrEmpty(this.ScannedPacketNo))
                {
                    // If the load is refused, clearing the number re-enters the setter.
                    // LoadPacketItems has already emptied the field, so no unlock is attempted.
                    int rowCount = LoadPacketItems(this.ScannedPacketNo);
                    if (rowCount == 0)
                        this.ScannedPacketNo = "";
                    // Tells the view to re-read PacketLookUpEnabled after each load attempt.
                    OnPropertyChanged("PacketLookUpEnabled");
                }
            }
        }

    }
}
