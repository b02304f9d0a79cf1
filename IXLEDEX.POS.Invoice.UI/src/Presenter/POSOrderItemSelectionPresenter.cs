/*
 * Lets the user choose one of a customer's pending order items, by typing its barcode or item id
 * or through a lookup, and loads that item's open order lines into a grid where delivery
 * quantities are entered. The presenter keeps its own copy of the bill's order-linked items, so
 * each line's tagged and available quantities reflect what the bill already holds. Grid edits are
 * checked row by row through row errors, and a total delivery quantity is kept in a label. On
 * populate, each line with a non-zero quantity is stock-checked and added to the invoice, the
 * local copy is updated, and the OrderItemsAdded event is raised for broker subscribers.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using DevExpress.XtraGrid.Columns;
using VeldeBex;
using VeldeBex.Types.Lookup;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Lookup;
using VeldeBex.Windows.Forms.CompositeUI;
using VeldeBex.EventBroker;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.Common;
using NPOS.Types;
using IXLEDEX.SharedBusiness;
using IXLEDEX.SharedBusiness.Business;
using IXLEDEX.POS.Task.Business;
using NPOS.Types.ItemMaster;


using static IXLEDEX.POS.Invoice.Business.POSBillItemCollection;
namespace IXLEDEX.POS.Invoice.UI.Presenter
{
    /// <summary>
    /// Summary description for POSOrderItemSelectionPresenter.
    /// </summary>
    public class POSOrderItemSelectionPresenter : PresenterBase
    {
        #region Field Declarations

        xctlOrderItemSelection _ui = null;
        IInvoice _invoice = null;
        ITask _task = null;
        IXLEDEX.POS.Terminal.Business.ICurrentTerminal _terminal = null;
        /// <summary>
        /// The order lines bound to the grid; replaced whole by PopulateOrderItems and emptied by
        /// clearAllRecords.
        /// </summary>
        POSOrderItemsDataTable _orderItemsList = null;
        string _customerId;
        /// <summary>
        /// Item whose order lines are shown; an empty string means no item has been chosen, which
        /// the lookup handlers test after a lookup.
        /// </summary>
        string _itemId = null;
        /// <summary>
        /// Order-linked bill items, one entry per order line with its quantity so far; read by
        /// SetTaggedQuantity and rebuilt by CacheOrderItemWiseDeliveryQty after each line is added.
        /// </summary>
        POSBillItem[] _POSBillOrderItems = null;
        /// <summary>
        /// All of the customer's order items, loaded once at construction; typed barcodes and item
        /// ids are matched against its first table.
        /// </summary>
        DataSet _orderItems = null;
        #endregion

        #region Events
      
        public event EventHandler<GlobalEventArgs> OrderItemsAdded;

        void OnOrderItemsAdded(object sender, GlobalEventArgs e)
        {
            // Reading the delegate into a local first means a subscriber detaching between the
            // null test and the call cannot leave a null to invoke.
            var handler = OrderItemsAdded;
            if (null != handler)
                handler(sender, e);
        }

     
        #endregion
        #region Constructors & Destructor

        public POSOrderItemSelectionPresenter(string customerId, POSBillItem[] POSBillOrderItems)
        {
            // The control is created before anything else, because every handler wiring below
            // reaches into its child controls.
            UI = new xctlOrderItemSelection();
            _ui = UI as xctlOrderItemSelection;

            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            _ui.gridView1.KeyDown += new KeyEventHandler(gridView1_KeyDown);
            _ui.btnClearAll.Click += new EventHandler(btnClearAll_Click);
            _ui.btnEditSelectItem.KeyDown += new KeyEventHandler(btnEditSelectItem_KeyDown);
            _ui.btnPopulateItem.Click += new EventHandler(btnPopulateItem_Click);
            _ui.btnEditSelectItem.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(btnEditSelectItem_ButtonPressed);
            _ui.bsOrderItemDetails.CurrentItemChanged +=new EventHandler(bsOrderItemDetails_CurrentItemChanged);
            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);
            _ui.gridView1.CellValueChanged +=new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(gridView1_CellValueChanged);
            
            _ui.xctlOrderItemPendingDetails.ProcessGridKey += new KeyEventHandler(xctlOrderItemPendingDetails_ProcessGridKey);

            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            _task = VeldeBex.Unity.Instance.Resolve<ITask>();
            _terminal = VeldeBex.Unity.Instance.Resolve<IXLEDEX.POS.Terminal.Business.ICurrentTerminal>();
            _orderItemsList = new POSOrderItemsDataTable();
            _customerId = customerId;
            // Array.Clone gives a new array, so the reassignments in CacheOrderItemWiseDeliveryQty
            // never touch the caller's array; the rows it holds are the same objects.
            _POSBillOrderItems = (POSBillItem[])POSBillOrderItems.Clone();
            _ui.lblItemBarcode.Text = string.Empty;
            _ui.lblItemName.Text = string.Empty;
            _ui.lblError.Text = string.Empty;
            _ui.lblTotalDlvQty.Text = string.Empty;
            _itemId = string.Empty;
            POSOrderItemsLookupReader orderItemReader = new POSOrderItemsLookupReader(_customerId);
            // Read once here, so an order item created while the dialog is open is not recognised
            // by typed entry until the presenter is rebuilt.
            _orderItems = orderItemReader.GetData(false);

            //Register the events with IB.
            ApplicationEventBroker.Instance.RegisterPublisher
                            ("OrderItemsAdded", this, "OrderItemsAdded");
       
        }

        ~POSOrderItemSelectionPresenter()
        {
            // Unregister the events with IB.
            ApplicationEventBroker.Instance.UnregisterPublisher(
                                                "OrderItemsAdded",
                                                this,
                                                "OrderItemsAdded");
        }

        #endregion

        #region Methods

        /// <summary>
        /// Opens a single-selection lookup over the customer's order items and copies the first
        /// chosen row into the labels, the entry box and _itemId. When nothing is chosen, _itemId
        /// is left as it was, which is why both callers clear it before calling.
        /// </summary>
        public void LookupOrderItems()
        {
            POSOrderItemsLookupReader orderItemReader = new POSOrderItemsLookupReader(_customerId);

            VeldeBex.Windows.Forms.Lookup.LookupManager lm = new VeldeBex.Windows.Forms.Lookup.LookupManager();
            lm.Show(orderItemReader, LookupSelectionModes.RadioButton);

            if (lm.GetSelection().Length > 0)
            {
                DataRow row = lm.GetSelection()[0];
                _ui.lblItemBarcode.Text= DBValueToCLRConverter.ToString(row["Barcode"], "");
                _ui.btnEditSelectItem.Text = DBValueToCLRConverter.ToString(row["Barcode"], "");
                _ui.lblItemName.Text = DBValueToCLRConverter.ToString(row["ItemName"], "");
                _itemId = DBValueToCLRConverter.ToString(row["ItemId"], "");
            }
        }

        /// <summary>
        /// For each order line, sums the quantities of the bill items that point at it and takes
        /// that sum from the pending quantity. For example, pending 10 with bill items of 3 and 2
        /// on the same line gives TaggedQty 5 and AvailableQty 5.
        /// </summary>
        public void SetTaggedQuantity()
        {
            if (_orderItemsList.Rows.Count == 0)
                return;

            foreach (POSOrderItemsRow row in _orderItemsList.Rows)
            {
                int posOrderItemId = row.POSOrderItemId;

                // Bill items with a null quantity are skipped, so they count as zero instead of
                // breaking the sum.
                decimal tagged = (from poi in _POSBillOrderItems.AsEnumerable()
                                  where poi.IsQtyNull() == false &&
                                  poi.POSOrderItemId == posOrderItemId
                                  select poi.Qty).Sum();


                row.TaggedQty = DBValueToCLRConverter.ToDecimal(tagged);
                row.AvailableQty = DBValueToCLRConverter.ToDecimal(row.PendingQty) - row.TaggedQty;
            }

            // Accepting the changes keeps these computed values from being reported as user edits
            // on the rows.
            _orderItemsList.AcceptChanges();
            _ui.gridView1.RefreshData();
        }

        /// <summary>
        /// Rebuilds the grid for the current item and customer: clears and unbinds the old lines,
        /// fetches the available lines, binds them, applies tagged quantities, focuses the delivery
        /// column, clears row errors and refreshes the total.
        /// </summary>
        public void PopulateOrderItems()
        {
            _orderItemsList.Clear();
            // Both bindings are cut before _orderItemsList is replaced, so the grid never stays
            // bound to the discarded table; the binding source is then set first and the grid
            // bound to it.
            _ui.xctlOrderItemPendingDetails.DataSource = null;
            _ui.bsOrderItemDetails.DataSource = null;
            _orderItemsList = _invoice.GetAvailableOrderItems(_itemId, _customerId);
            _ui.bsOrderItemDetails.DataSource = _orderItemsList;
            _ui.xctlOrderItemPendingDetails.DataSource = _ui.bsOrderItemDetails;
            _ui.btnEditSelectItem.Text = string.Empty;

            // With no bill items there is nothing tagged, and the lines keep the values returned
            // by GetAvailableOrderItems.
            if (_POSBillOrderItems.Length != 0)
                SetTaggedQuantity();

            _ui.gridView1.Focus();
            GridColumn column = _ui.gridView1.Columns["DeliverQty"];
            if (column != null)
                _ui.gridView1.FocusedColumn = column;

            // Starting with no row errors matters because btnPopulateItem_Click refuses to run
            // while the table reports any error.
            foreach (var row in _orderItemsList)
            {
                row.ClearErrors();
            }
            CalculateTotals();
        }
        #endregion

        #region Private Methods

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                _ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnClearAll_Click(object sender, EventArgs e)
        {
            try
            {
                clearAllRecords();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// An item whose alert setting is "Policy" defers to the system-wide NegativeStockCheckMode
        /// setting; any other value is the item's own mode and is returned as it is.
        /// </summary>
        private string DeriveNegativeStockMode(ItemInfo item)
        {
            if (item.NegativeStockAlert == "Policy")
                return VeldeBex.Security.Business.PolicySettingReader.Read("NegativeStockCheckMode").ToString();
            else
                return item.NegativeStockAlert;
        }

        /// <summary>
        /// Adds every line with a non-zero delivery quantity to the invoice, then raises
        /// OrderItemsAdded and clears the screen. Nothing is added while any row error is set, or
        /// when the quantities sum to zero.
        /// </summary>
        private void btnPopulateItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (_orderItemsList.Rows.Count == 0)
                    return;

                if (_orderItemsList.HasErrors)
                {
                    WindowsHelper.ShowMessage("Some delivery quantities are invalid. Cannot populate the item now. Please rectify the error and try populating the item again.", MessageBoxIcon.Error);
                    return;
                }

                string strInsufficientItem = "";
                // A null sum, which occurs when every DeliverQty is null, is turned into zero so
                // it meets the guard below.
                decimal sumDeliverQty = DBValueToCLRConverter.ToDecimal(_orderItemsList.Compute("Sum(DeliverQty)", ""), new decimal(0.00));

                if (sumDeliverQty == 0.00M)
                {
                    WindowsHelper.ShowMessage("Please enter deliver quantity to populate item.", MessageBoxIcon.Error, MessageBoxButtons.OK);
                    return;
                }

                foreach (POSOrderItemsRow poiRow in _orderItemsList)
                {
                    bool toBeAdded = true;
                    // The item is looked up before the zero test, so lines that are skipped are
                    // still looked up.
                    ItemInfo item = ItemInfo.Get(poiRow.Barcode);
                    if (poiRow.DeliverQty == 0.00M)
                        continue;

                    decimal stockBalanceQty;
                    bool enoughStock = _invoice.IsStockQtyAvailable(item.ItemId, out stockBalanceQty);
                    // Stock is only checked for inventory items, and only when the balance is
                    // below the delivery quantity. In Warn mode the user may go on; in Stop mode
                    // the line is skipped; any other mode adds the line without a prompt. For
                    // example, a balance of 3 against a delivery of 5 in Stop mode skips that line
                    // and the others still go ahead.
                    if (item.IsInventoryItem)
                    {
                        if (stockBalanceQty < poiRow.DeliverQty)
                        {
                            if (DeriveNegativeStockMode(item) == XEnumNegativeStockAlert.Warn.ToString())
                            {
                                if (WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockWarn")),
                                    MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.No)
                                {
                                    toBeAdded = false;
                                    continue;
                                }
                            }
                            else if (DeriveNegativeStockMode(item) == XEnumNegativeStockAlert.Stop.ToString())
                            {
                                WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockBlock")),
                                MessageBoxIcon.Warning);
                                toBeAdded = false;
                                continue;
                            }
                        }
                    }

                    if (toBeAdded)
                    {
                        // The local copy is updated before the invoice add, so later populates in
                        // this dialog show the quantity as tagged.
                        CacheOrderItemWiseDeliveryQty(poiRow.POSOrderItemId, poiRow.DeliverQty);

                        _invoice.AddItem(item, null, null, null, null, out strInsufficientItem, (POSOrderItemsRow)poiRow, false);
                    }
                }

                // The event is raised even when every line was skipped by the stock check.
                OnOrderItemsAdded(this, new GlobalEventArgs(EventArgs.Empty));
                clearAllRecords();

            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void CacheOrderItemWiseDeliveryQty(int POSOrderItemId, decimal orderDeliverQty)
        {
            POSBillItemDataTable posBillItems = new POSBillItemDataTable();

            if (_POSBillOrderItems.Length != 0)
            {
                // The rows are copied into the new table, so quantity changes here act on copies
                // and leave the objects in the previous array as they were.
                _POSBillOrderItems.CopyToDataTable(posBillItems, LoadOption.OverwriteChanges);
                POSBillItem[] posBillItemArray = (POSBillItem[])posBillItems.Select("POSOrderItemId = " + POSOrderItemId);

                if (posBillItemArray.Length != 0)
                {
                    // Only the first matching row is increased.
                    posBillItemArray[0].Qty = posBillItemArray[0].Qty + orderDeliverQty;
                    posBillItems.AcceptChanges();
                    // The array is rebuilt with only rows linked to an order line with a positive
                    // quantity, and that filter holds for both the update and the append path.
                    _POSBillOrderItems = (POSBillItem[])posBillItems.Select("POSOrderItemId IS NOT NULL AND Qty > 0");
                    return;
                }
            }
            // When the array was not empty but had no match, the copied rows are still in the
            // table, so the new row is appended after them.
            POSBillItem newBillItem = posBillItems.NewPOSBillItem();
            newBillItem.POSOrderItemId = POSOrderItemId;
            newBillItem.Qty = orderDeliverQty;
            posBillItems.AddPOSBillItem(newBillItem);
            _POSBillOrderItems = (POSBillItem[])posBillItems.Select("POSOrderItemId IS NOT NULL AND Qty > 0");
        }

        private void gridView1_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the form without setting a DialogResult, unlike the Cancel button.
            if (e.KeyCode == Keys.Escape)
                _ui.FindForm().Close();
        }

        /// <summary>
        /// Enter looks up the typed text among the customer's order items, and F2 opens the lookup;
        /// both load the grid once an item is found.
        /// </summary>
        private void btnEditSelectItem_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {


                if (sender is DevExpress.XtraEditors.ButtonEdit)
                {
                    if (e.KeyCode == Keys.Return)
                    {
                        _ui.lblError.Text = string.Empty;
                        _ui.lblError.Refresh();
                        string strId = _ui.btnEditSelectItem.EditValue.ToString();
                        if (!string.IsNullOrEmpty(strId))
                        {
                            // Single quotes are doubled so the typed text stays one string literal
                            // in the DataTable filter expression.
                            string filterId = strId.Replace("'", "''");
                            // The text may be either a barcode or an item id, and if several rows
                            // match, the first one is used.
                            var rows = _orderItems.Tables[0].Select("Barcode = '" + filterId + "' OR ItemId = '" + filterId + "'");
                            if (rows.Length == 0)
                            {
                                // On an unknown item the entry is cleared and refocused, while
                                // _itemId and the grid keep the earlier item.
                                _ui.lblError.Text = string.Format("Item '{0}' is not a valid order item.", strId);
                                _ui.lblError.Refresh();
                                _ui.btnEditSelectItem.Text = string.Empty;
                                _ui.btnEditSelectItem.Focus();
                            }
                            else
                            {
                                _itemId = DBValueToCLRConverter.ToString(rows[0]["ItemId"], "");
                                _ui.lblItemBarcode.Text = DBValueToCLRConverter.ToString(rows[0]["Barcode"], "");
                                _ui.lblItemName.Text = DBValueToCLRConverter.ToString(rows[0]["ItemName"], "");

                                PopulateOrderItems();
                            }
                        }
                        else
                            _ui.btnEditSelectItem.Focus();
                    }
                    else if (e.KeyCode == Keys.F2)
                    {
                        _ui.lblError.Text = string.Empty;
                        _ui.lblError.Refresh();

                        _itemId = string.Empty;
                        LookupOrderItems();

                        // Cancelling the lookup leaves _itemId empty, so the grid keeps whatever
                        // it showed before.
                        if (string.IsNullOrEmpty(_customerId) || string.IsNullOrEmpty(_itemId))
                            return;

                        PopulateOrderItems();
                    }
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Only the first button opens the lookup. Any other button skips it and reloads the grid
        /// for the item already chosen, provided there is one.
        /// </summary>
        private void btnEditSelectItem_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                DevExpress.XtraEditors.ButtonEdit selection = (DevExpress.XtraEditors.ButtonEdit)sender;
                int buttonIndex = selection.Properties.Buttons.IndexOf(e.Button);
                _ui.lblError.Text = string.Empty;
                _ui.lblError.Refresh();


                if (buttonIndex == 0)
                {
                    _itemId = string.Empty;
                    LookupOrderItems();
                }

                if (string.IsNullOrEmpty(_customerId) || string.IsNullOrEmpty(_itemId))
                    return;

                PopulateOrderItems();



            }
            catch (Exception ex)
            {
                // Errors here are shown to the user directly instead of going through the
                // exception policy used by the other handlers.
                WindowsHelper.ShowMessage("Reason can not be selected from lookup. Follwing error occured:" + Environment.NewLine + ex.Message, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Checks the current row: available equals pending minus tagged minus delivery. For
        /// example, pending 10, tagged 4 and delivery 7 give -1, so the row error is set and
        /// AvailableQty keeps its previous value.
        /// </summary>
        private void bsOrderItemDetails_CurrentItemChanged(object sender, EventArgs e)
        {
            if (_ui.bsOrderItemDetails.Current != null)
            {
                DataRow row = ((DataRowView)_ui.bsOrderItemDetails.Current).Row;
                POSOrderItemsRow poiRow = (POSOrderItemsRow)row;



                decimal pendingQty = DBValueToCLRConverter.ToDecimal(poiRow.PendingQty);
                decimal taggedQty = DBValueToCLRConverter.ToDecimal(poiRow.TaggedQty);
                decimal deliverQty = DBValueToCLRConverter.ToDecimal(poiRow.DeliverQty);
                decimal availableQty = pendingQty - (taggedQty + deliverQty);

                if (availableQty >= 0)
                {
                    poiRow.AvailableQty = availableQty;
                    // Clearing the error here is what lets btnPopulateItem_Click pass its
                    // HasErrors check once a quantity is corrected.
                    row.RowError = "";
                }
                else
                {
                    row.RowError = "Delivery quantity must be less than or equals to available quantity.";
                }
            }
        }

        /// <summary>
        /// The column is matched by its control name rather than its field name.
        /// </summary>
        void gridView1_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            if (e.Column.Name == "colDeliverQty")
            {
                // When this policy is on, the delivered quantity must be a whole multiple of the
                // sale factor, so a quantity of 5 with a sale factor of 2 is rejected. A sale
                // factor of zero skips this check.
                if (Convert.ToBoolean(VeldeBex.Security.Business.PolicySettingReader.Read("AcceptSaleFactorMultipleQty")))
                {
                    DataRow row = _ui.gridView1.GetDataRow(e.RowHandle);
                    POSOrderItemsRow posOrderItemsRow = (POSOrderItemsRow)row;

                    decimal saleFactor = DBValueToCLRConverter.ToDecimal(row["SaleFactor"]);
                    decimal qty = DBValueToCLRConverter.ToDecimal(row["DeliverQty"]);

                    if (saleFactor != 0.00M && qty % saleFactor != 0.00M)
                    {
                        posOrderItemsRow.RowError = string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_ItemQtyMultipleOfSalefactor"), saleFactor);
                        // Returning here leaves the total label unchanged for a rejected quantity.
                        return;
                    }
                }

                CalculateTotals();
            }
        }

        /// <summary>
        /// Enter moves the focus to the next row of the focused view, so quantities can be typed
        /// down the grid; marking the key handled stops the grid's own Enter handling.
        /// </summary>
        void xctlOrderItemPendingDetails_ProcessGridKey(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                (_ui.xctlOrderItemPendingDetails.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).FocusedRowHandle = (_ui.xctlOrderItemPendingDetails.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).FocusedRowHandle + 1;
                e.Handled = true;
            }
        }
        /// <summary>
        /// Empties the grid and the entry box. _itemId and the bill-item copy are kept, so a later
        /// populate still counts the quantities already added.
        /// </summary>
        void clearAllRecords()
        {
            _ui.lblError.Text = string.Empty;
            _ui.lblError.Refresh();
            _ui.btnEditSelectItem.Text = string.Empty;
            _ui.lblTotalDlvQty.ResetText();
            _orderItemsList.Clear();
            _ui.xctlOrderItemPendingDetails.DataSource = null;
            _ui.bsOrderItemDetails.DataSource = null;
            _ui.btnEditSelectItem.Focus();
        }
        private void CalculateTotals()
        {
            _ui.lblTotalDlvQty.ResetText();
            // Only rows with a delivery quantity enter the sum; when none qualify, the sum is
            // converted by DBValueToCLRConverter.
            decimal TotalDelQty = DBValueToCLRConverter.ToDecimal(_orderItemsList.Compute("SUM(DeliverQty)", "DeliverQty IS NOT NULL"));

            // A zero or negative total leaves the label blank after the reset above.
            if (TotalDelQty > 0)
            {
                char pad = ' ';
                // The formatted total is left-padded to at least 8 characters, so a total
                // formatting to 5 characters gets 3 leading spaces and the figures stay
                // right-aligned.
                _ui.lblTotalDlvQty.Text = "Total Delivery Qty:" + TotalDelQty.ToString(VeldeBex.AppContext.NumberFormatQuantity).PadLeft(8, pad) + "  ";
                _ui.lblTotalDlvQty.Refresh();
            }

        }
        #endregion
    }
}
