/*
 * Drives a screen that reconciles the items of one advice packet against what actually arrived, on
 * top of the current good receive model resolved from Unity. A packet number, typed in or picked
 * from a lookup, loads that packet's items into a typed table, locks the packet in the model and
 * shows the table through a BindingSource. Each scanned barcode then raises either the received or
 * the damaged quantity of a matching row. Row events keep the short/excess quantity and the three
 * amounts in step. Reconcile validates every row, hands the table to the model and resets the
 * screen. Nearly all work starts from this class's own PropertyChanged handler.
 */
using System;
using System.Text;
using VeldeBex.Core;
using NPOS.Types.GoodReceive;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Types.Lookup;
using NPOS.Types;
using System.Data;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using VeldeBex.Windows.Forms.Lookup;
using VeldeBex.Types;
using VeldeBex.Lists;
using Common.ItemScan.UI.WinForm;
using Common.Types.ItemScan;
using NPOS.Types.ItemMaster;
using NPOS.Types.StockAudit;

namespace IXLEDEX.GoodReceive.UI.WinForm.Presentation
{
    public class ItemReconcilePresentation : PresentationModelBase
    {
        #region Constructor...
        
        public ItemReconcilePresentation(string packetNo)
        {
            // The model comes from a named Unity registration, so this screen shares its state
            // with whatever else resolved that same name.
            _GRC = Unity.Instance.Resolve<IGoodReceive>("CurrentGoodReceiveModelInstance");
            _itemsInPacket = new BindingSource();
            DisplayName = "Reconcile Items";
            PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ItemReconcilePresentation_PropertyChanged);
            
            // Row handlers are hooked before any rows exist, so every later load, scan or grid
            // edit is validated and has its amounts recomputed.
            _unreconciledItems = new GRCDocumentCollection.GRCItemsDataTable();
            _unreconciledItems.RowChanging += new DataRowChangeEventHandler(_unreconciledItems_RowChanging);
            _unreconciledItems.RowChanged += new DataRowChangeEventHandler(_unreconciledItems_RowChanged);

            // Only the three amount columns are registered here, each with a precision of 2. The
            // quantity columns are not registered.
            _autoRoundOffColumns = new AutoRoundOffColumns(_unreconciledItems);
            _autoRoundOffColumns.AddColumn(_unreconciledItems.ReceiveAmtColumn, 2);
            _autoRoundOffColumns.AddColumn(_unreconciledItems.DamageAmtColumn, 2);
            _autoRoundOffColumns.AddColumn(_unreconciledItems.ShortExcessAmtColumn, 2);

            // One dialog instance is kept for the whole screen and reused each time a scanned
            // barcode is not in the packet.
            pauseEntry = new PauseEntry("Scanned Barcode does not exist in the selected packet. All further entries are rejected until you click the 'Acknowledge' button.");
            pauseEntry.StartPosition = FormStartPosition.CenterScreen;

            // This has to run before ScannedPacketNo is set below, because it assigns the
            // BindingSource's data source and the CurrentChanged handler. Otherwise the packet
            // load would fill a table that is not yet bound.
            BindToDomainModels();
            _packetNo = packetNo;
            // A packet passed in fixes the screen to that packet. _packetNo keeps that first
            // value, and PacketLookUpEnabled reads it.
            if (!string.IsNullOrEmpty(_packetNo))
                _GRC.SetPacketEditMode(true);
            else
                _GRC.SetPacketEditMode(false);
            // Going through the setter raises ScannedPacketNo. The handler then loads and locks
            // the packet. It does nothing when the value is null or empty.
            ScannedPacketNo = packetNo;
        }

        protected override void OnDispose()
        {
            // Handlers are detached before base disposal so the shared model no longer keeps
            // raising events into this disposed instance.
            UnbindFromDomainModels();
            base.OnDispose();
        }
        
        #endregion

        #region Properties...

        /// <summary>
        /// This is the grid's binding. After the constructor, its DataSource is always
        /// _unreconciledItems.
        /// </summary>
        public BindingSource PacketItems
        {
            get
            {
                return _itemsInPacket;
            }
        }

        public string LineRemarks
        {
            get
            {
                return _lineRemarks;
            }
            set
            {
                // The value is stored even when no row is current. Otherwise it is also written to
                // the current row's LRemarks column, which fires the row changing/changed
                // handlers.
                _lineRemarks = value;
                if (PacketItems.Current != null)
                {
                    DataRow row = ((DataRowView)PacketItems.Current).Row;
                    row["LRemarks"] = value;
                }
                OnPropertyChanged("LineRemarks");
            }
        }

        public string ScannedPacketNo
        {
            get
            {
                return _scannedPacketNo;
            }
            set
            {
                // Whatever unlocks or the packet-load handler throws is sent to the
                // WinFormUIPolicy exception policy, which decides whether to rethrow.
                try
                {

                    //while changing the packet release the current packet and lock the new one.............
                    if (!string.IsNullOrEmpty(ScannedPacketNo))
                        _GRC.UnlockPacket(_scannedPacketNo);

                    // The new number is stored before OnPropertyChanged. The ScannedPacketNo
                    // handler therefore reads the new value when it calls LoadPacketItems.
                    _scannedPacketNo = value;

                    OnPropertyChanged("ScannedPacketNo");
                }
                catch (Exception ex)
                {
                    bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                    if (rethrow)
                        throw;
                }
            }
        }

        public string ScannedBarcode
        {
            get
            {
                return _scannedBarcode;
            }
            set
            {
                try
                {
                    // Leading zeros are stripped, so "000123" and "123" look up the same row. A
                    // barcode made only of zeros becomes empty, and the handler then ignores it.
                    _scannedBarcode = value.TrimStart('0');
                    OnPropertyChanged("ScannedBarcode");
                }
                catch (InvalidBarcodeException)
                {
                    // IncreaseItemQty runs from the ScannedBarcode handler and throws
                    // InvalidBarcodeException when no row in the packet matches. That exception
                    // lands here and shows the pause dialog, while other exceptions go to the
                    // policy.
                    pauseEntry.ShowDialog();
                }
                catch (Exception ex)
                {
                    bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                    if (rethrow)
                        throw;
                }
            }
        }

        public bool IsBarcodeValid
        {
            get { return _isBarcodeValid; }
            // The setter is private. IncreaseItemQty writes the field directly, so none of its
            // changes raise this notification.
            private set { _isBarcodeValid = value; OnPropertyChanged("IsBarcodeValid"); }
        }

        public bool IsPacketCodeValid
        {
            get { return _isPacketCodeValid; }
            private set { _isPacketCodeValid = value; OnPropertyChanged("IsPacketCodeValid"); }
        }

        public void LookupUnreconciledPacket()
        {
            //check whether an advice has been selected
            if (!_GRC.RefAdvice.HasValue)
            {
                WindowsHelper.ShowMessage(string.Format(
                                AppContext.ResourceManager.GetString("GRC_SelectAdviceToAddPackets")), MessageBoxIcon.Error);
                return;
            }
            // The lookup reader is given this screen's model instance through a parameter
            // override, so it lists packets of that model's advice.
            ILookupReader lookUpReader = Unity.Instance.Resolve<ILookupReader>(ApplicationLookups.UnreconciledAdvicePacketLookup,
                 new ParameterOverride("CurrentGoodReceiveModelInstance", _GRC));
            LookupManager lManager = new LookupManager();
            lManager.Show(lookUpReader, LookupSelectionModes.SingleSelect);
            if (lManager.GetSelection().Length == 0)
                return;
            // With single-select mode, the first selected row is the only one. Assigning
            // ScannedPacketNo loads the packet just as a scan would.
            DataRow selectedRow = lManager.GetSelection()[0];
            ScannedPacketNo = DBValueToCLRConverter.ToString(selectedRow["PacketNo"], "");
        }

        public void LookupUnreconciledItem()
        {
            //check whether a packet has been selected
            if (!IsPacketCodeValid)
            {
                WindowsHelper.ShowMessage(string.Format(
                                AppContext.ResourceManager.GetString("GRC_SelectPacketToAddItem")), MessageBoxIcon.Error);
                return;
            }
            ILookupReader lookUpReader = Unity.Instance.Resolve<ILookupReader>(ApplicationLookups.UnreconciledAdviceItemLookup,
                 new ParameterOverride("packetId", _advicePacketId));
            LookupManager lManager = new LookupManager();
            lManager.Show(lookUpReader, LookupSelectionModes.SingleSelect);
            if (lManager.GetSelection().Length == 0)
                return;
            DataRow selectedRow = lManager.GetSelection()[0];
            // Setting ScannedBarcode from the lookup counts as one scan, so the picked item's
            // quantity goes up by its sale factor.
            ScannedBarcode = DBValueToCLRConverter.ToString(selectedRow["BarCode"], "");
        }

        public bool Reconcile() // returns true if reconciliation is successfull
        {
            //Check if all enteries are valid
            if (!ValidateReconciliation())
            {
                WindowsHelper.ShowMessage(AppContext.ResourceManager.GetString("GRC_CannotReconcileItem"),
                                                                    MessageBoxIcon.Error);
                return false;
            }

            //Add reconciled items to the good receive document
            GRCDocumentCollection.GRCItemsDataTable dataTableToBeReconciled = (GRCDocumentCollection.GRCItemsDataTable)_itemsInPacket.DataSource;
            _GRC.AddItems(dataTableToBeReconciled);
            // Order matters here. The rows are cleared first, then setting ScannedPacketNo to ""
            // unlocks the reconciled packet through the setter, and the empty value skips a
            // reload. An empty ScannedBarcode likewise triggers no scan.
            _unreconciledItems.Clear();
            ScannedPacketNo = "";
            ScannedBarcode = "";
            WindowsHelper.ShowMessage(AppContext.ResourceManager.GetString("GRC_ItemReconcileSuccessful"),
                                MessageBoxIcon.Information);
            return true;
        }

        public void ReleaseLock()
        {
            // This releases the lock LoadPacketItems took on the current packet. It does not clear
            // the packet number or the rows.
            if (!string.IsNullOrEmpty(ScannedPacketNo))
                _GRC.UnlockPacket(ScannedPacketNo);
        }

        //PROPERTIES WHICH WILL BE BOUND IN THE UI
        public bool ReceiveQtyChecked
        {
            // ReceiveQtyChecked and DamageQtyChecked are two views of one flag, so setting one
            // always flips the other. When true, scans add to ReceiveQty. When false, they add to
            // DamageQty.
            get { return _isItemScanEffectsReceiveQty; }
            set { _isItemScanEffectsReceiveQty = value; }
        }
        /// <summary>
        /// This exists so a pair of radio buttons can each bind to a boolean of their own.
        /// </summary>
        public bool DamageQtyChecked
        {
            get { return !_isItemScanEffectsReceiveQty; }
            set { _isItemScanEffectsReceiveQty = !value; }
        }
        /// <summary>
        /// This is true only when the screen was constructed without a packet number.
        /// </summary>
        public bool PacketLookUpEnabled { get { return string.IsNullOrEmpty(_packetNo); } }
        #endregion

        #region Data Binding and grid setup

        protected override void BindToDomainModels()
        {
            // When no model was resolved, no handlers are attached and the grid is never given a
            // data source.
            if (_GRC == null)
                return;
            // Model notifications are forwarded under the same property name, so the view can bind
            // to them through this object.
            _GRC.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_goodReceive_PropertyChanged);
            _itemsInPacket.CurrentChanged += new EventHandler(_itemsInPacket_CurrentChanged);

            // An expression column makes ShortExcessQty computed and read-only. For example, sent
            // 10, received 7 and damaged 2 gives 10 - (7 + 2) = 1, and sent 10 with received 12
            // gives -2.
            _unreconciledItems.ShortExcessQtyColumn.Expression = _unreconciledItems.SendQtyColumn.ColumnName
                                                            + " - (" + _unreconciledItems.ReceiveQtyColumn.ColumnName
                                                            + " + " + _unreconciledItems.DamageQtyColumn.ColumnName + ")";

            // Extended table and column properties tell the grid which columns to show, which are
            // read-only, their widths, captions and number formats. Only the received and damaged
            // quantities and the remarks are left editable.
            Utilities.AddTableProperty(_unreconciledItems, ExtendedTableProperties.EditOnRequestOff, true);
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
            Utilities.AddColumnProperty(_unreconciledItems.RateColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_unreconciledItems.ReceiveAmtColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_unreconciledItems.DamageAmtColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_unreconciledItems.ShortExcessAmtColumn, ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(_unreconciledItems.LRemarksColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_unreconciledItems.Cat1Column, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_unreconciledItems.Cat2Column, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_unreconciledItems.Cat3Column, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_unreconciledItems.Cat4Column, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_unreconciledItems.Cat5Column, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_unreconciledItems.Cat6Column, ExtendedColumnProperties.Visible, false);

            Utilities.AddColumnProperty(_unreconciledItems.IsInventoryItemColumn, ExtendedColumnProperties.Visible, false);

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

            Utilities.AddColumnProperty(_unreconciledItems.BarCodeColumn, ExtendedColumnProperties.WidthInPercentage, 10);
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

            Utilities.AddColumnProperty(_unreconciledItems.SendQtyColumn, ExtendedColumnProperties.Format, AppContext.NumberFormatQuantity);
            Utilities.AddColumnProperty(_unreconciledItems.ReceiveQtyColumn, ExtendedColumnProperties.Format, AppContext.NumberFormatQuantity);
            Utilities.AddColumnProperty(_unreconciledItems.DamageQtyColumn, ExtendedColumnProperties.Format, AppContext.NumberFormatQuantity);
            Utilities.AddColumnProperty(_unreconciledItems.ShortExcessQtyColumn, ExtendedColumnProperties.Format, AppContext.NumberFormatQuantity);
            Utilities.AddColumnProperty(_unreconciledItems.RateColumn, ExtendedColumnProperties.Format, AppContext.NumberFormatRate3Decimal);

            // The data source is set last, so the grid sees the table only once all column
            // properties are in place.
            _itemsInPacket.DataSource = _unreconciledItems;
        }

        protected override void UnbindFromDomainModels()
        {
            if (_GRC == null)
                return;
            // Removing a freshly built delegate works because delegates compare equal by target
            // and method.
            _GRC.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_goodReceive_PropertyChanged);
            _itemsInPacket.CurrentChanged -= new EventHandler(_itemsInPacket_CurrentChanged);
        }

        private void _goodReceive_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        private void _itemsInPacket_CurrentChanged(object sender, EventArgs e)
        {
            // Moving to another row copies that row's LRemarks into LineRemarks. The setter writes
            // the same value straight back into the row.
            if (PacketItems.Current != null)
                LineRemarks = DBValueToCLRConverter.ToString(((DataRowView)PacketItems.Current).Row["LRemarks"], "");
            else
                LineRemarks = "";
        }

        #endregion

        #region Private methods...

        private void IncreaseItemQty(string barcode)
        {
            // The field is cleared first, so any early return or throw leaves the barcode marked
            // invalid.
            _isBarcodeValid = false;
            // When no rows are loaded at all, a BLLException is thrown instead of
            // InvalidBarcodeException, so the pause dialog is not shown.
            if (string.IsNullOrEmpty(barcode)) return;

            //check if the barcode exists.........
            if (_itemsInPacket.Count == 0)
                throw new BLLException(AppContext.ResourceManager.GetString("GRC_NoItemLoaded"));

            // Single quotes are doubled so the barcode can sit inside the quoted literal of a
            // DataTable.Select filter.
            string filterValue = barcode.Replace("'", "''");
            GRCDocumentCollection.GRCItemsDataTable allItemsInPacket = (GRCDocumentCollection.GRCItemsDataTable)_itemsInPacket.DataSource;
            GRCDocumentCollection.GRCItem[] items = (GRCDocumentCollection.GRCItem[])allItemsInPacket.Select("BarCode = '" + filterValue + "'");
            // The scanned value is first matched as a barcode. Only when nothing matches is it
            // tried again as an ItemId.
            if (items.Length == 0) //item doesn't exist with that barcode....might be ItemId am check again.......
                items = (GRCDocumentCollection.GRCItem[])allItemsInPacket.Select("ItemId = '" + filterValue + "'");
            if (items.Length == 0) //item is not in that packet....:(. 
                throw new InvalidBarcodeException(AppContext.ResourceManager.GetString("GRC_InvalidItem"));
            _isBarcodeValid = true;

            //We can have multiple rows for the same barcode/item
            //Finally increment the Qty.....for best match.....
            GRCDocumentCollection.GRCItem bestGRCItem = items[items.Length - 1];
            foreach (GRCDocumentCollection.GRCItem  grcItem in items)
            {
                // The step comes from the item's SaleFactor, looked up by the row's own barcode,
                // so one scan may add more than 1.
                ItemInfo iInfo = ItemInfo.Get(grcItem.BarCode);
                decimal increaseBy = iInfo.SaleFactor;
                decimal sendQty = grcItem.SendQty;
                // With two rows of sent 10 and 5, where the first has received 9 and a factor of
                // 1, the check 10 < 9 + 0 + 1 fails, so the first row becomes 10. On the next scan
                // 10 < 11 holds, so the first row is skipped and the last row takes the increment.
                if (grcItem != bestGRCItem)//apply the caluse when not the last row.......
                    if (sendQty < grcItem.ReceiveQty + grcItem.DamageQty + increaseBy)
                        continue;
                if (_isItemScanEffectsReceiveQty)
                    grcItem.ReceiveQty = grcItem.ReceiveQty + increaseBy;
                else
                    grcItem.DamageQty = grcItem.DamageQty + increaseBy;
                //now apply filter for item
                int index = _itemsInPacket.Find("ItemId", grcItem.ItemId);
                _itemsInPacket.Position = index;
                // Only one row is incremented per scan.
                return;
            }
        }
        
        private int LoadPacketItems(string packetNo)
        {
            int returnVal = 0;
            // The field is cleared before loading, so any early return leaves the packet marked as
            // not loaded.
            _isPacketCodeValid = false;
            GRCDocumentCollection.GRCItemsDataTable results = null;
            
            results = _GRC.GetPacketItemsFromAdvice(packetNo);
            var openJournalAssortments = Unity.Instance.Resolve<IOpenJournalAssortments>();
            foreach (var packetItem in results)
            {
                // A single item that is under stock counting for the document date rejects the
                // whole packet, before any lock is taken or any rows are replaced.
                if (openJournalAssortments.IsStockCountingInProgress(packetItem["Division"].ToString(),
                                                packetItem["Section"].ToString(), packetItem["Department"].ToString(),
                                                packetItem["Article"].ToString(), packetItem["Cat1"].ToString(),
                                                packetItem["Cat2"].ToString(), packetItem["Cat3"].ToString(),
                                                packetItem["Cat4"].ToString(), packetItem["Cat5"].ToString(),
                                                packetItem["Cat6"].ToString(), _GRC.DocDate))
                {
                    WindowsHelper.ShowMessage(string.Format("Stock counting of one or more items in packet '{0}' is in progress. Can not reconcile packet.", packetNo),
                        MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
                    // A return of 0 makes the ScannedPacketNo handler reset the packet number to
                    // empty.
                    return 0;
                }
            }
            // The lock is taken only after every item has passed the stock counting check.
            _GRC.LockPacket(packetNo);
            //get the adviceId for this packet.
            _advicePacketId = ((GRCDocumentCollection.GRCItem)results.Rows[0]).GRCAdvicePacketId;
            _isPacketCodeValid = true;
            _unreconciledItems.Clear();
            // A column with an expression is read-only, so the expression is dropped before
            // copying results, which can carry their own ShortExcessQty values. It is restored
            // afterwards.
            _unreconciledItems.ShortExcessQtyColumn.Expression = "";

            Utilities.BuildTypedDataTable(_unreconciledItems, results);

            _unreconciledItems.ShortExcessQtyColumn.Expression = _unreconciledItems.SendQtyColumn.ColumnName
                                                            + " - (" + _unreconciledItems.ReceiveQtyColumn.ColumnName
                                                            + " + " + _unreconciledItems.DamageQtyColumn.ColumnName + ")";
            // Callers only test for 0, and 1 means the packet is loaded and locked.
            returnVal = 1;

            return returnVal;
        }


        void _unreconciledItems_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // Writing the amount columns raises RowChanged again, so _updating stops that nested
            // call from recomputing in a loop.
            if(_updating)
                return;
            try
            {
                _updating = true;
                // Each amount is its quantity times Rate. For example, a short/excess quantity of
                // -2 at a rate of 12.5 gives an amount of -25. The unboxing casts require the
                // cells to hold decimals.
                e.Row["ReceiveAmt"] = (decimal)e.Row["ReceiveQty"] * (decimal)e.Row["Rate"];
                e.Row["DamageAmt"] = (decimal)e.Row["DamageQty"] * (decimal)e.Row["Rate"];
                e.Row["ShortExcessAmt"] = (decimal)e.Row["ShortExcessQty"] * (decimal)e.Row["Rate"];
            }
            finally
            {
                // The flag is reset in finally, so a failed cast does not leave recalculation
                // switched off for later rows.
                _updating = false;
            }
        }

        void _unreconciledItems_RowChanging(object sender, DataRowChangeEventArgs e)
        {
            // Each change is checked by the model's row validator. An invalid result only sets
            // RowError for the grid to show and does not cancel the change.
            string errorMessage = string.Empty;
            RowValidationResults retVal =
                _GRC.ItemRowValidator(e.Row, out errorMessage);
            if (retVal != RowValidationResults.Valid)
                e.Row.RowError = errorMessage;
            else
                e.Row.ClearErrors();
        }

        private bool ValidateReconciliation()
        {
            GRCDocumentCollection.GRCItemsDataTable resuTable = (GRCDocumentCollection.GRCItemsDataTable)_itemsInPacket.DataSource;
            bool retVal = true;
            string errorMessage = string.Empty;
            // The loop does not stop at the first invalid row, so every row is checked and the
            // messages are thrown away here. An empty table passes.
            foreach (DataRow row in resuTable.Rows)
            {
                if (_GRC.ItemRowValidator(row, out errorMessage) != RowValidationResults.Valid)
                    retVal = false;   // let it also flow for grid to show the right error
            }
            return retVal;//true means no error
        }

        #endregion

        #region Private event handlers

        void ItemReconcilePresentation_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // An empty barcode, such as the reset in Reconcile, never reaches IncreaseItemQty.
            if (e.PropertyName == "ScannedBarcode")
            {
                if (!string.IsNullOrEmpty(ScannedBarcode))
                    IncreaseItemQty(ScannedBarcode);
            }
            if (e.PropertyName == "ScannedPacketNo")
            {
                if (!string.IsNullOrEmpty(ScannedPacketNo))
                {
                    // Loading happens inside the setter's OnPropertyChanged, so a failure here
                    // reaches the setter's catch block.
                    int retVal = LoadPacketItems(ScannedPacketNo);
                    // On failure the packet number is reset through the setter again. That setter
                    // call tries to unlock the number that just failed.
                    if (retVal == 0) 
                        ScannedPacketNo = "";
                    // This is raised even though PacketLookUpEnabled depends only on _packetNo,
                    // which this handler never changes.
                    OnPropertyChanged("PacketLookUpEnabled");
                }
            }
        }

        #endregion

        #region Private members...

        /// <summary>
        /// The shared good receive model holds packet locks, edit mode, validation and the final
        /// item list.
        /// </summary>
        private IGoodReceive _GRC;
        private BindingSource _itemsInPacket;
        private string _lineRemarks;
        /// <summary>
        /// This is set by LoadPacketItems from the first row of the loaded packet.
        /// </summary>
        private string _advicePacketId;
        private string _scannedPacketNo;
        private string _scannedBarcode;
        private AutoRoundOffColumns _autoRoundOffColumns;
        /// <summary>
        /// Scans add to received quantity by default, until the damaged option is chosen.
        /// </summary>
        private bool _isItemScanEffectsReceiveQty = true;
        /// <summary>
        /// The typed table holding the loaded packet's rows. It is created once and cleared and
        /// refilled for each packet.
        /// </summary>
        GRCDocumentCollection.GRCItemsDataTable _unreconciledItems;

        /// <summary>
        /// Re-entrancy guard used only by _unreconciledItems_RowChanged.
        /// </summary>
        bool _updating;
        PauseEntry pauseEntry;
        private bool _isPacketCodeValid;
        private bool _isBarcodeValid;
        /// <summary>
        /// The packet number given to the constructor, kept apart from _scannedPacketNo so it still
        /// controls PacketLookUpEnabled after resets.
        /// </summary>
        string _packetNo;
        #endregion

    }
}
