/*
 * Shows a lookup grid of items with stock for the terminal's stock point and adds the chosen row
 * to the current invoice. Typing in the find box raises a delayed change event that rebuilds the
 * grid's find filter; in "D" mode it also re-queries with a substring match on SearchString and
 * adds the item at once when exactly one row matches. Adding an item picks the price from the
 * item's multi-price setting, can show a quantity popup, checks stock against a negative-stock
 * mode, then raises ItemSelectionChanged and may ask for a sales person. The price and quantity
 * popups report back through broker events whose handlers write shared fields (_priceSelected,
 * _applicableRSP, _applicableMRP, _finalQty, _finalRSP, _priceAndQtyChangeAccepted), and AddItem
 * reads those fields after each popup call returns.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;


using IXLEDEX.POS.Invoice.Business;
using NPOS.Types.ItemMaster;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using VeldeBex.Security.Business;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.Customer;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.PaymentDrop.Business;
using IXLEDEX.POS.Terminal.Business;
using NPOS.Types.Terminal;
using DevExpress.Data;
using IXLEDEX.SharedUI;
using IXLEDEX.SharedUI.ItemImageReader;
using NPOS.Types.ItemImageReader;
using AppContext = VeldeBex.AppContext;



namespace IXLEDEX.POS.Invoice.UI.Presenter
{
    /// <summary>
    /// Presenter that creates and owns an ItemListDelayedSearchDevX view, wires all of its events
    /// in the constructor, and talks to the invoice, task and terminal services resolved from the
    /// Unity container.
    /// </summary>
    public class DelayedSearchItemListPresenter : PresenterBase
    {
        #region Private member variables
        /// <summary>
        /// The view cast to its concrete type, so the presenter can reach its controls such as
        /// txtFind, gridView1 and the buttons.
        /// </summary>
        ItemListDelayedSearchDevX _ui;
        ItemStock _itemStock;
        ItemLocalStockModel _itemLocalStockModel;
        /// <summary>
        /// Invoice service that does the real work of adding, removing and tagging bill lines and
        /// of the stock and price lookups.
        /// </summary>
        IInvoice _invoice;
        ITask _task;
        /// <summary>
        /// Current terminal, which supplies the stock point for every item query plus the POS mode
        /// and session used in AddItem.
        /// </summary>
        ICurrentTerminal _terminal;

        // Set to the currently selected item serial in the bill grid
        // The value gets set via the ItemSelectionChanged event
        int _selectedItemSerial;

        /// <summary>
        /// Override price passed to _invoice.AddItem; AddItem resets it to null, and only an
        /// accepted quantity popup sets a value.
        /// </summary>
        decimal? _finalRSP;
        /// <summary>
        /// Quantity to add; AddItem sets it to the item's SaleFactor, and an accepted quantity
        /// popup can replace it before the stock check compares it with available stock.
        /// </summary>
        decimal? _finalQty;
        decimal? _applicableRSP;
        decimal? _applicableMRP;
        /// <summary>
        /// 1 when the last quantity popup was accepted, otherwise 0; AddItem does not reset it, so
        /// it holds whatever the last AutoQtyPopUpClosed event reported.
        /// </summary>
        int _priceAndQtyChangeAccepted;
        /// <summary>
        /// First field of the last MultiPriceListClosed event; AddItem does not reset it, and it is
        /// tested only on the "P" multi-price path.
        /// </summary>
        int _priceSelected;

        /// <summary>
        /// Number of rows whose SearchString contains the typed text in "D" mode; a count of
        /// exactly 1 adds that item at once.
        /// </summary>
        int SearchedItemCount;
        #endregion

        #region Public Events
        /// <summary>
        /// Published through the application event broker under the same name; raised after the
        /// sales person dialog in AddItem.
        /// </summary>
        public event EventHandler<GlobalEventArgs> SalesPersonSelected;
        /// <summary>
        /// The null check keeps raising safe when nothing is attached to the event.
        /// </summary>
        private void OnSalesPersonSelected(object sender, GlobalEventArgs e)
        {
            if (SalesPersonSelected != null) SalesPersonSelected(sender, e);
        }

        /// <summary>
        /// The constructor registers this presenter both as publisher and as subscriber of the
        /// broker topic with this name; HandleItemSelectionChanged stores the serial that
        /// ShowSalesPersonUI then uses.
        /// </summary>
        public event EventHandler<GlobalEventArgs> ItemSelectionChanged;
        private void OnItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            if (ItemSelectionChanged != null) ItemSelectionChanged(sender, e);
        }
        #endregion
        /// <summary>
        /// Data context shared across "D" mode queries; DismissQueryable sets it back to null when
        /// it disposes this same instance, so the next query builds a new one.
        /// </summary>
        ItemListWithStockDataContext dc = null;
        /// <summary>
        /// Words of the find text joined without spaces, e.g. "red  shirt" gives "redshirt";
        /// GetQueryable only tests whether it is empty.
        /// </summary>
        string search = string.Empty;
        /// <summary>
        /// "N" or "D", set from rbtnNormalSearch and rbtnDynamicSearch; GetQueryable branches on
        /// it.
        /// </summary>
        string _mode = "N";
        string _itemSearchMode = string.Empty;

        /// <summary>
        /// Value of the ItemImageView policy; "LOCAL" and "HOAPI" choose a reader, "NONE" blocks
        /// ViewImage, and any other value leaves _itemImageReader null.
        /// </summary>
        string _imageReader = "";
        IItemImageReader _itemImageReader = null;
        #region Constructor and destructor
        /// <summary>
        /// Order matters here: the view is built first so its controls exist, then services are
        /// resolved, broker topics registered and control events wired.
        /// </summary>
        public DelayedSearchItemListPresenter()
        {
            UI = new ItemListDelayedSearchDevX();
            _ui = (ItemListDelayedSearchDevX)UI;

            _itemStock = new ItemStock();
            _itemLocalStockModel = new ItemLocalStockModel();
            _invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();

            // Maps each broker topic onto the public event of the same name on this object.
            ApplicationEventBroker.Instance.RegisterPublisher("SalesPersonSelected", this, "SalesPersonSelected");
            ApplicationEventBroker.Instance.RegisterPublisher("ItemSelectionChanged", this, "ItemSelectionChanged");

            // Subscriptions for the selected bill line serial and for the results of the two
            // popups this presenter opens.
            ApplicationEventBroker.Instance.RegisterSubscriber("ItemSelectionChanged", new EventHandler<GlobalEventArgs>(HandleItemSelectionChanged));
            ApplicationEventBroker.Instance.RegisterSubscriber("AutoQtyPopUpClosed", new EventHandler<GlobalEventArgs>(HandleAutoQtyPopClosed));
            ApplicationEventBroker.Instance.RegisterSubscriber("MultiPriceListClosed", new EventHandler<GlobalEventArgs>(HandleMultiPriceListClosed));

            // With delayed firing and a 1000 ms delay, EditValueChanged fires once after the user
            // stops typing for a second, not on every keystroke.
            _ui.txtFind.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Delayed;
            _ui.txtFind.Properties.EditValueChangedDelay = 1000;
            _ui.txtFind.EditValueChanged += new EventHandler(txtFind_EditValueChanged);
            _ui.txtFind.KeyUp += new KeyEventHandler(txtFind_KeyUp);
            _ui.btnViewImage.Click += new EventHandler(btnViewItem_Click);
            // The instant feedback source identifies rows by ItemId, so that column must stay
            // unique in the query result.
            _ui.linqInstantFeedbackSource1.KeyExpression = @"ItemId";
            // The source asks GetQueryable for a query and later returns the same e.Tag to
            // DismissQueryable so the data context can be disposed.
            _ui.linqInstantFeedbackSource1.GetQueryable += new EventHandler<DevExpress.Data.Linq.GetQueryableEventArgs>(linqInstantFeedbackSource1_GetQueryable);
            _ui.linqInstantFeedbackSource1.DismissQueryable += new EventHandler<DevExpress.Data.Linq.GetQueryableEventArgs>(linqInstantFeedbackSource1_DismissQueryable);
            // Tells the source that result rows may be read from its background loading threads.
            _ui.linqInstantFeedbackSource1.AreSourceRowsThreadSafe = true;

            _ui.gridView1.OptionsView.WaitAnimationOptions = DevExpress.XtraEditors.WaitAnimationOptions.Panel;
            // The built-in find panel is hidden; PerformFind applies the filter in code, and
            // matching looks only at the SearchString column.
            _ui.gridView1.OptionsFind.AllowFindPanel = false;
            _ui.gridView1.OptionsFind.FindFilterColumns = "SearchString";


            _ui.gridView1.DoubleClick += new EventHandler(gridView1_DoubleClick);
            _ui.grdItemWithStock.ProcessGridKey += new KeyEventHandler(gridControl1_ProcessGridKey);
            // The grid reads rows through the instant feedback source and never gets a plain list.
            _ui.grdItemWithStock.DataSource = _ui.linqInstantFeedbackSource1;

            _ui.btnSelect.Click += new EventHandler(btnSelect_Click);
            _ui.btnClose.Click += new EventHandler(btnClose_Click);
            _ui.btnViewStock.Click += new EventHandler(btnViewStock_Click);
            _ui.btnClear.Click += new EventHandler(btnClear_Click);
            _ui.grdItemWithStock.KeyDown += new KeyEventHandler(grdItemWithStock_KeyDown);
            _ui.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(GridView1_FocusedRowChanged);
            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);            
            
            // Both radio buttons share one handler, which reads the current checked state, so it
            // does the same work whether raised for the button being checked or the one being
            // cleared.
            _ui.rbtnNormalSearch.CheckedChanged += new EventHandler(rbtnItemSearchMode_CheckedChanged);
            _ui.rbtnDynamicSearch.CheckedChanged += new EventHandler(rbtnItemSearchMode_CheckedChanged);

            // Values are compared after ToUpper, so "local" and "Local" both select the local
            // reader.
            _imageReader = (string)PolicySettingReader.Read("ItemImageView");
            if (_imageReader.ToUpper() == "LOCAL")
            {
                _itemImageReader = new IXLEDEX.SharedUI.ItemImageReader.LocalImageReader();
            }
            else if (_imageReader.ToUpper() == "HOAPI")
            {
                _itemImageReader = new IXLEDEX.SharedUI.ItemImageReader.HOAPIImageReader();
            }
        }

        /// <summary>
        /// Finalizer that removes the broker registrations made in the constructor, using the same
        /// topic names and handler methods.
        /// </summary>
        ~DelayedSearchItemListPresenter()
        {
            ApplicationEventBroker.Instance.UnregisterPublisher("SalesPersonSelected", this, "SalesPersonSelected");
            ApplicationEventBroker.Instance.UnregisterPublisher("ItemSelectionChanged", this, "ItemSelectionChanged");

            ApplicationEventBroker.Instance.UnregisterSubscriber("ItemSelectionChanged", new EventHandler<GlobalEventArgs>(HandleItemSelectionChanged));
            ApplicationEventBroker.Instance.UnregisterSubscriber("AutoQtyPopUpClosed", new EventHandler<GlobalEventArgs>(HandleAutoQtyPopClosed));
            ApplicationEventBroker.Instance.UnregisterSubscriber("MultiPriceListClosed", new EventHandler<GlobalEventArgs>(HandleMultiPriceListClosed));
        }

        #endregion

        #region Local methods
        /// <summary>
        /// Replaces _itemStock with the local stock record for the given barcode.
        /// </summary>
        public void ShowStock(string barcode)
        {
            _itemStock = _itemLocalStockModel.GetLocalStockForItem(barcode);
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Sets the grid options, column layout and formats, then restores the search mode saved in
        /// the application settings, falling back to normal search when none is saved.
        /// </summary>
        public void Load()
        {            
            // Rebinds the grid to the instant feedback source in case the binding changed since
            // construction.
            _ui.grdItemWithStock.DataSource = _ui.linqInstantFeedbackSource1;
           
            _ui.gridView1.OptionsBehavior.Editable = false;
            _ui.gridView1.OptionsCustomization.AllowColumnMoving = false;
            _ui.gridView1.OptionsCustomization.AllowFilter = false;
            _ui.gridView1.OptionsCustomization.AllowGroup = false;
            _ui.gridView1.OptionsMenu.EnableFooterMenu = false;
            _ui.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            _ui.gridView1.OptionsNavigation.AutoMoveRowFocus = false;
            _ui.gridView1.OptionsView.ColumnAutoWidth = false;
            _ui.gridView1.OptionsView.ShowGroupPanel = false;

            // ItemId is the key column of the source, so it is forced visible whatever the
            // designer set.
            _ui.gridView1.Columns["ItemId"].Visible = true;

            // Align the columns
            _ui.gridView1.Columns.ColumnByFieldName("Barcode").Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
            // Fixed-left columns stay in view while the other category and description columns
            // scroll horizontally.
            _ui.gridView1.Columns.ColumnByFieldName("MRP").Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
            _ui.gridView1.Columns.ColumnByFieldName("RSP").Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
            _ui.gridView1.Columns.ColumnByFieldName("ItemName").Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
            _ui.gridView1.Columns.ColumnByFieldName("Stock").Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
            _ui.gridView1.Columns.ColumnByFieldName("MRP").DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            // Custom format with only # placeholders drops zeros that carry no value, so 12.50
            // shows as "12.5" and 0 shows as an empty cell.
            _ui.gridView1.Columns.ColumnByFieldName("MRP").DisplayFormat.FormatString = "########.##";
            _ui.gridView1.Columns.ColumnByFieldName("RSP").DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            _ui.gridView1.Columns.ColumnByFieldName("RSP").DisplayFormat.FormatString = "########.##";            

            _ui.gridView1.Columns.ColumnByFieldName("Barcode").Width = 60;
            _ui.gridView1.Columns.ColumnByFieldName("MRP").Width = 60;
            _ui.gridView1.Columns.ColumnByFieldName("RSP").Width = 60;
            _ui.gridView1.Columns.ColumnByFieldName("ItemName").Width = 280;
            _ui.gridView1.Columns.ColumnByFieldName("Stock").Width = 60;

            _ui.gridView1.Columns.ColumnByFieldName("Division").Width = 120;
            _ui.gridView1.Columns.ColumnByFieldName("Section").Width = 80;
            _ui.gridView1.Columns.ColumnByFieldName("Department").Width = 80;
            _ui.gridView1.Columns.ColumnByFieldName("Article").Width = 80;
            _ui.gridView1.Columns.ColumnByFieldName("Cat1").Width = 80;
            _ui.gridView1.Columns.ColumnByFieldName("Cat2").Width = 80;
            _ui.gridView1.Columns.ColumnByFieldName("Cat3").Width = 80;
            _ui.gridView1.Columns.ColumnByFieldName("Cat4").Width = 80;
            _ui.gridView1.Columns.ColumnByFieldName("Cat5").Width = 80;
            _ui.gridView1.Columns.ColumnByFieldName("Cat6").Width = 80;
            _ui.gridView1.Columns.ColumnByFieldName("Desc1").Width = 80;
            _ui.gridView1.Columns.ColumnByFieldName("Desc2").Width = 80;
            _ui.gridView1.Columns.ColumnByFieldName("Desc3").Width = 80;
            _ui.gridView1.Columns.ColumnByFieldName("Desc4").Width = 80;
            _ui.gridView1.Columns.ColumnByFieldName("Desc5").Width = 80;
            _ui.gridView1.Columns.ColumnByFieldName("Desc6").Width = 80;
            // SearchString stays in the grid at one pixel wide because the find filter searches
            // only that column.
            _ui.gridView1.Columns.ColumnByFieldName("SearchString").Width = 1;          


            _ui.txtFind.Focus();

            // Setting a radio button here raises rbtnItemSearchMode_CheckedChanged when its state
            // changes, which sets _mode and saves the setting again.
            if (AppContext.HasSettings<string>("ItemSearchMode"))
            {
                _itemSearchMode = AppContext.GetSetting<string>("ItemSearchMode");

                if (_itemSearchMode == "N")
                {
                    _ui.rbtnNormalSearch.Checked = true;
                }
                else if (_itemSearchMode == "D")
                {
                    _ui.rbtnDynamicSearch.Checked = true;
                }
            }
            else
                _ui.rbtnNormalSearch.Checked = true;
        }       
        #endregion
        #region UI Event Handlers
        /// <summary>
        /// Disposes the data context handed out in e.Tag; if it is the shared "D" mode context, the
        /// field is cleared first so it is not reused after disposal.
        /// </summary>
        private void linqInstantFeedbackSource1_DismissQueryable(object sender, DevExpress.Data.Linq.GetQueryableEventArgs e)
        {
            ItemListWithStockDataContext ctx = (ItemListWithStockDataContext)e.Tag;
            if (ReferenceEquals(ctx, dc))
                dc = null;
            ctx.Dispose();
        }
        /// <summary>
        /// Opens the image for the focused row and then clears the find text; with no focused row
        /// nothing happens.
        /// </summary>
        private void btnViewItem_Click(object sender, EventArgs e)
        {
            try
            {
                sfStockpointWiseItemStockResult item = _ui.gridView1.GetFocusedRow() as sfStockpointWiseItemStockResult;
                if (item == null) return;
                ViewImage(item);
                ClearFind();
            }
            catch (Exception ex)
            {
                // The Enterprise Library exception policy decides whether the error is rethrown;
                // the bare throw keeps the original stack trace.
                bool reThrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (reThrow) throw;
            }
        }
        /// <summary>
        /// Supplies the grid's query. "N" mode builds a new context per request, in a local that
        /// hides the dc field, so the field is untouched. "D" mode reuses the shared context and
        /// filters on a lower-cased substring of the whole trimmed find text, spaces included. For
        /// example "Blue Shirt" matches a SearchString holding "blue shirt" but not one holding
        /// "blueshirt".
        /// </summary>
        private void linqInstantFeedbackSource1_GetQueryable(object sender, DevExpress.Data.Linq.GetQueryableEventArgs e)
        {            
            if (_mode == "N")
            {
                ItemListWithStockDataContext dc = new ItemListWithStockDataContext(AppContext.ConnectionString);
                e.QueryableSource = dc.sfStockpointWiseItemStock(_terminal.StockPoint.StockPointId);                
                e.Tag = dc;
            }
            if (_mode == "D")
            {
                // Rebuilt on every call so a previous search does not carry over.
                search = "";

                // Splitting on single spaces yields empty words for runs of spaces; their Trim is
                // empty, so they add nothing.
                string[] arr = _ui.txtFind.Text.Trim().Split(' ');
                foreach (string word in arr)
                    search += word.Trim();

                string searchstring = _ui.txtFind.Text.Trim();


                // Empty find text gives the full unfiltered list on a fresh context instead of the
                // shared one.
                if (searchstring == "")
                {
                    ItemListWithStockDataContext dc = new ItemListWithStockDataContext(AppContext.ConnectionString);
                    e.QueryableSource = dc.sfStockpointWiseItemStock(_terminal.StockPoint.StockPointId);                    
                    e.Tag = dc;
                }
                else
                {
                    // Reuses the shared context if a previous "D" query created it and it has not
                    // been dismissed.
                    if (dc == null) dc = new ItemListWithStockDataContext(AppContext.ConnectionString);

                    if (string.IsNullOrEmpty(search))
                        e.QueryableSource = dc.sfStockpointWiseItemStock(_terminal.StockPoint.StockPointId);
                    else
                    {
                        // Remove from list only if phrase SearchString does not contain the search string
                        e.QueryableSource = dc.sfStockpointWiseItemStock(_terminal.StockPoint.StockPointId).Where(a => a.SearchString.ToLower().Contains(searchstring.ToLower()));
                        // Counting runs the stored-procedure query again, separately from the
                        // query handed to the grid.
                        SearchedItemCount = dc.sfStockpointWiseItemStock(_terminal.StockPoint.StockPointId).Where(a => a.SearchString.ToLower().Contains(searchstring.ToLower())).Count();

                        // Exactly one match means the typed text picks out a single item, so it
                        // goes straight to the bill and the find box is cleared for the next
                        // entry.
                        if (SearchedItemCount == 1)
                        {
                            // This local named search hides the string field search only inside
                            // this block; it holds the one matching row.
                            sfStockpointWiseItemStockResult search = dc.sfStockpointWiseItemStock(_terminal.StockPoint.StockPointId).Where(a => a.SearchString.ToLower().Contains(searchstring.ToLower())).Select(o => o).FirstOrDefault();

                            AddItem(search);
                            ClearFind();
                        }
                    }

                    // Tagging the shared context lets DismissQueryable dispose it and clear the
                    // field.
                    e.Tag = dc;
                }
            }
        }
        /// <summary>
        /// Adds the focused grid row to the bill; double click and Enter both end up here through
        /// PerformClick.
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            sfStockpointWiseItemStockResult item = _ui.gridView1.GetFocusedRow() as sfStockpointWiseItemStockResult;
            if (item == null) return;
            AddItem(item);
        }
        /// <summary>
        /// Ctrl+F inside the grid sends focus back to the find box and marks the key handled so the
        /// grid ignores it.
        /// </summary>
        private void gridControl1_ProcessGridKey(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F && e.Modifiers == Keys.Control)
            {
                _ui.txtFind.Focus();
                e.Handled = true;
            }

        }
        /// <summary>
        /// Down arrow leaves the find box for the grid so the user can move through results with
        /// the keyboard.
        /// </summary>
        private void txtFind_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                _ui.grdItemWithStock.Focus();
                e.Handled = true;
            }
        }
        /// <summary>
        /// Scrolls back to the top before filtering, then DoEvents lets the grid handle pending
        /// messages before SetItemName reads the focused row.
        /// </summary>
        private void txtFind_EditValueChanged(object sender, EventArgs e)
        {
          
            _ui.gridView1.TopRowIndex = 0;
            PerformFind();
            Application.DoEvents();
            SetItemName();
        }
        private void btnFind_Click(object sender, EventArgs e)
        {
            PerformFind();
        }
        /// <summary>
        /// Clears the filter and text, then refreshes the item name label to match the new focused
        /// row.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            ClearFind();
            SetItemName();
        }
        #endregion

        #region Private helper methods
        /// <summary>
        /// Adds one grid row to the invoice. Steps in order: session check, item lookup, price
        /// choice, optional quantity popup, stock check, the add itself, then sales person tagging.
        /// Each early return skips clearDictionary and ClearFind at the end.
        /// </summary>
        private void AddItem(sfStockpointWiseItemStockResult item)
        {
            try
            {
                DataTable multiPrices = null;

                // Outside RETN mode an open session is required; without one the user is warned
                // and nothing is added.
                if (_terminal.POSMode != (POSMode)NPOS.Types.Terminal.POSMode.RETN)
                {
                    if (!_terminal.CurrentSession.HasValue)
                    {
                        WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Generic_Invoice_SessionClosed")), MessageBoxIcon.Warning);
                        return;
                    }
                }

                // Reloads the full item record by barcode; the grid row alone does not carry every
                // field that AddItem and ShowAutoQtyPopupUI need.
                ItemInfo itemInfo = ItemInfo.Get(item.Barcode, true);

                // Item record prices and sale factor are the defaults, set before the validity
                // check; the multi-price branches below may replace them.
                _applicableMRP = itemInfo.MRP;
                _applicableRSP = itemInfo.RSP;
                _finalQty = itemInfo.SaleFactor;
                _finalRSP = null;

                if (!itemInfo.HasValue)
                {
                    WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_InvalidBarcode"), item.Barcode), MessageBoxIcon.Error);
                    return;
                }

                // Get the applicable RSP and MRP
                decimal? cMRP;
                decimal? cRSP;

                // The item's MultiPriceActionInPOS value chooses the price source: "N" takes the
                // grid row's prices, "L" and "P" ask the invoice service for candidate prices. A
                // null table falls back (item record for "L", grid row for "P"), one row uses the
                // out values, and more rows open the selection popup.
                if (itemInfo.MultiPriceActionInPOS.ToString().ToUpper() == "N")
                {
                    _applicableRSP = item.RSP;
                    _applicableMRP = item.MRP;
                }
                // Get multiple prices from HO HQItemPrice table
                else if (itemInfo.MultiPriceActionInPOS.ToUpper() == "L")
                {
                    // cRSP and cMRP are filled by the service and are used only when exactly one
                    // price row comes back.
                    multiPrices = _invoice.GetApplicablePricesList(itemInfo, out cRSP, out cMRP);

                    if (multiPrices == null)
                    {
                        _applicableMRP = itemInfo.MRP;
                        _applicableRSP = itemInfo.RSP;                        
                    }
                    else if (multiPrices.Rows.Count == 1)
                    {
                        // Only one price is available
                        _applicableMRP = cMRP;
                        _applicableRSP = cRSP;
                    }
                    else
                        ShowMultiPriceUI(itemInfo, multiPrices);
                }
                // Get multiple prices from POS HQPriceListDetail table
                else if (itemInfo.MultiPriceActionInPOS.ToString().ToUpper() == "P")
                {
                    // Same handling as the "L" branch, but the table comes from
                    // GetApplicablePrices and the null fallback takes the grid row's prices.
                    multiPrices = _invoice.GetApplicablePrices(itemInfo, out cRSP, out cMRP);

                    if (multiPrices == null)
                    {
                        _applicableMRP = item.MRP;
                        _applicableRSP = item.RSP;                        
                    }
                    else if (multiPrices.Rows.Count == 1)
                    {
                        // Only one price is available
                        _applicableMRP = cMRP;
                        _applicableRSP = cRSP;
                    }
                    else
                        ShowMultiPriceUI(itemInfo, multiPrices);
                }

                // If multiple prices available, reach here only if at least one price is selected
                if (item.MultiPriceActionInPOS.ToString().ToUpper() == "P")
                {
                    // Only the "P" path stops when several prices existed and none was selected;
                    // after an "L" list popup the method carries on with whatever _applicableRSP
                    // and _applicableMRP hold.
                    if (_priceSelected == 0 && multiPrices != null && multiPrices.Rows.Count > 1)
                        return;
                }

                // Final Qty
                _finalQty = item.SaleFactor;

                // Show Qty change window if required
                if (item.AutoQtyPopup == 1)
                    ShowAutoQtyPopupUI(itemInfo, _applicableRSP.Value, item.SaleFactor.Value, false);

                // Price / Qty not accepted? do not continue further.
                if (_priceAndQtyChangeAccepted == 0 && item.AutoQtyPopup == 1) return;

                // Check for stock availablitiy
                decimal itemSEQty;
                // The out value itemSEQty is the quantity compared against _finalQty below.
                bool isStockAvailable = _invoice.IsStockQtyAvailable(item.ItemId, out itemSEQty);
                string errorMessage = "";
                bool isNewEntry = false;

                // Checked before the add, so isNewEntry is true when the barcode already has
                // quantity in this bill; it later decides whether the sales person dialog is
                // skipped.
                if (_invoice.GetTotalQtyofScannedItemInCurrentBill(item.Barcode) > 0)
                    isNewEntry = true;

                // Set to true if the item gets added to the bill
                bool isItemAdded = false;
                // Set to item serial once the item is successfully added to bill
                int serial = 0;


                // Stock is checked only outside return mode and only for inventory items. Example:
                // itemSEQty 2 and _finalQty 3 is short, so "Warn" asks Yes/No, "Ignore" adds
                // anyway, "Stop" blocks, and any other mode adds nothing and leaves isItemAdded
                // false.
                if (!_invoice.ReturnMode && DBValueToCLRConverter.ToBoolean(item.IsInventoryItem))
                {
                    if (itemSEQty < _finalQty)
                    {
                        // DeriveNegativeStockMode is called once per branch test, so with "Policy"
                        // the policy setting can be read up to three times.
                        if (DeriveNegativeStockMode(item) == "Warn")
                        {
                            if (WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockWarn"), itemSEQty), MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                serial = _invoice.AddItem(itemInfo, _applicableMRP, _applicableRSP, _finalRSP, _finalQty, out errorMessage);
                                isItemAdded = true;
                                // Beeps at 800 Hz for 100 ms unless the ScannerBeepOff key is
                                // among the application setting keys.
                                if (!System.Linq.Enumerable.Contains(AppContext.AppSettings.Settings.AllKeys,AppContext.CustomConfigSettings.CommonSettings.ScannerBeepOff))                                
                                Console.Beep(800, 100);
                            }
                        }
                        else if (DeriveNegativeStockMode(item) == "Ignore")
                        {
                            serial = _invoice.AddItem(itemInfo, _applicableMRP, _applicableRSP, _finalRSP, _finalQty, out errorMessage);
                            isItemAdded = true;
                            if (!System.Linq.Enumerable.Contains(AppContext.AppSettings.Settings.AllKeys, AppContext.CustomConfigSettings.CommonSettings.ScannerBeepOff))
                                Console.Beep(800, 100);
                        }
                        else if (DeriveNegativeStockMode(item) == "Stop")
                        {
                            // The add is refused; the return also skips clearing the find box, so
                            // the typed text stays.
                            WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Generic_NegativeStockAlert_ItemInsufficientStockBlock")), MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    else if (itemSEQty >= _finalQty)
                    {
                        serial = _invoice.AddItem(itemInfo, _applicableMRP, _applicableRSP, _finalRSP, _finalQty, out errorMessage);
                        isItemAdded = true;
                        if (!System.Linq.Enumerable.Contains(AppContext.AppSettings.Settings.AllKeys, AppContext.CustomConfigSettings.CommonSettings.ScannerBeepOff))
                            Console.Beep(800, 100);
                    }
                }
                else
                {
                    // Return mode or non-inventory item: added with no stock check.
                    serial = _invoice.AddItem(itemInfo, _applicableMRP, _applicableRSP, _finalRSP, _finalQty, out errorMessage);
                    isItemAdded = true;
                    if (!System.Linq.Enumerable.Contains(AppContext.AppSettings.Settings.AllKeys, AppContext.CustomConfigSettings.CommonSettings.ScannerBeepOff))
                        Console.Beep(800, 100);
                }

                // The item was added to the bill, notify the bill grid about the same
                if (isItemAdded)
                {
                    // Announces the new bill line serial so the bill grid and this presenter's
                    // _selectedItemSerial follow it.
                    OnItemSelectionChanged(this, new GlobalEventArgs(serial));
                    string salesPersonTagged = string.Empty;

                    // Tagging happens only when policy makes it mandatory; in EXCH mode the dialog
                    // is not pre-filled with the sales person already tagged on the invoice.
                    if (_invoice.IsSalesPersonTaggingMandatory()) // sales person tagging mandatory?
                    {
                        if (_terminal.POSMode != (POSMode)NPOS.Types.Terminal.POSMode.EXCH)
                        {
                            // There's already a tagged sales person
                            if (_invoice.TaggedSalesPerson.HasValue)
                                salesPersonTagged = _invoice.TaggedSalesPerson.SalesPersonNo;
                        }

                        // Items with the quantity popup always get the sales person dialog.
                        if (item.AutoQtyPopup == 1)
                            ShowSalesPersonUI(salesPersonTagged);
                        else
                        {
                            // Without the popup, a barcode already in the bill skips the dialog,
                            // so it shows only the first time that barcode is scanned in; this
                            // return also skips clearDictionary and ClearFind.
                            if (isNewEntry == true)
                                return;
                            ShowSalesPersonUI(salesPersonTagged);
                        }

                        // Raised after the dialog closes, whatever the dialog result was.
                        OnSalesPersonSelected(this, new GlobalEventArgs(EventArgs.Empty));
                    }




                }

                // Runs only on paths that reach the end, including when no stock mode matched and
                // nothing was added.
                _invoice.clearDictionary();
                ClearFind();
            }
            catch (Exception ex)
            {
                bool reThrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (reThrow) throw;
            }
        }
        /// <summary>
        /// Turns the find text into a filter of quoted words joined with '+', e.g. "red shirt"
        /// gives "\"red\"+\"shirt\"" and empty text gives "\"\"". It then runs the query callback
        /// itself and rebinds the grid.
        /// </summary>
        private void PerformFind()
        {            
            string search = "";

            string[] arr = _ui.txtFind.Text.Trim().Split(' ');
            foreach (string word in arr)
                search += "\"" + word.Trim() + "\"" + "+";

            // Removes the '+' left after the last word.
            search = search.TrimEnd(new char[] { '+' });

            _ui.gridView1.ApplyFindFilter(search);
            
            // The args object is built here, not by the source, so the effect of this call is the
            // work GetQueryable does itself: the shared context and the single-match auto add in
            // "D" mode.
            linqInstantFeedbackSource1_GetQueryable(this, new DevExpress.Data.Linq.GetQueryableEventArgs());
            _ui.grdItemWithStock.DataSource = _ui.linqInstantFeedbackSource1;
            _ui.txtFind.Focus();
        }
        /// <summary>
        /// Removes the filter, returns to the first row and empties the find box, leaving focus
        /// there for the next scan.
        /// </summary>
        private void ClearFind()
        {
            _ui.gridView1.ApplyFindFilter("");
            _ui.gridView1.MoveFirst();
            _ui.txtFind.ResetText();
            _ui.txtFind.Focus();
        }
        /// <summary>
        /// Double clicks on headers or empty space are ignored; only a click on a row or cell
        /// selects the item.
        /// </summary>
        private void gridView1_DoubleClick(object sender, EventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView view = (DevExpress.XtraGrid.Views.Grid.GridView)sender;

            System.Drawing.Point pt = view.GridControl.PointToClient(Control.MousePosition);

            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info = view.CalcHitInfo(pt);

            if (!info.InRow && !info.InRowCell)
                return;

            _ui.btnSelect.PerformClick();
        }        
        /// <summary>
        /// Shows the price choice popup in the "MultiPriceList" region, which is registered once
        /// and given window-modal behavior. The view is resolved with the barcode, name and price
        /// table only when the region does not yet hold it. The chosen price returns through the
        /// MultiPriceListClosed event.
        /// </summary>
        private void ShowMultiPriceUI(ItemInfo item, DataTable applicablePrices)
        {
            Form form = new Form();
            form.StartPosition = FormStartPosition.CenterScreen;
            form.ControlBox = false;
            form.Text = "";
            form.WindowState = FormWindowState.Normal;
            form.FormBorderStyle = FormBorderStyle.None;
            if (!RegionManager.Instance.ContainsRegion("MultiPriceList"))
                RegionManager.Instance.RegisterRegion("MultiPriceList", form);

            if (!RegionManager.Instance.GetRegion("MultiPriceList").HasBehavior(RegionBehaviorNames.WindowModalBehavior))
                RegionManager.Instance.GetRegion("MultiPriceList").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));


            ViewPart vp = null;
            if (!RegionManager.Instance.GetRegion("MultiPriceList").ContainsView("MultiPriceListView"))
                vp = Unity.Instance.Resolve<MultiPriceList>(new ParameterOverride("barCode", item.Barcode),
                    new ParameterOverride("itemName", item.Name),
                    new ParameterOverride("applicablePrices", applicablePrices));


            RegionManager.Instance.GetRegion("MultiPriceList").AddView(vp, @"MultiPriceListView");

            if (!System.Linq.Enumerable.Contains(AppContext.AppSettings.Settings.AllKeys, AppContext.CustomConfigSettings.CommonSettings.ScannerBeepOff))
                Console.Beep(800, 100);

            RegionManager.Instance.GetRegion("MultiPriceList").ShowView("MultiPriceListView");
        }
        /// <summary>
        /// EventData is a comma string "accepted,qty,rsp", e.g. "1,2,45.50" sets accepted to 1,
        /// _finalQty to 2 and _finalRSP to 45.50. With a first field other than 1, only _finalRSP
        /// is cleared and _finalQty keeps the sale factor.
        /// </summary>
        private void HandleAutoQtyPopClosed(object sender, GlobalEventArgs e)
        {
            string[] eventDetails = ((string)e.EventData).Split(',');

            _priceAndQtyChangeAccepted = DBValueToCLRConverter.ToInt(eventDetails[0], 0);

            if (_priceAndQtyChangeAccepted == 1)
            {
                _finalQty = DBValueToCLRConverter.ToDecimal(eventDetails[1], 0);
                _finalRSP = DBValueToCLRConverter.ToDecimal(eventDetails[2], 0.00m);
            }
            else
            {
                _finalRSP = null;
            }
        }
        /// <summary>
        /// EventData is "selected,rsp,mrp", e.g. "1,99.00,120.00" marks a price as chosen and
        /// replaces both applicable prices that AddItem reads next.
        /// </summary>
        private void HandleMultiPriceListClosed(object sender, GlobalEventArgs e)
        {
            string[] eventDetails = ((string)e.EventData).Split(',');

            _priceSelected = DBValueToCLRConverter.ToInt(eventDetails[0], 0);
            _applicableRSP = DBValueToCLRConverter.ToDecimal(eventDetails[1], 0);
            _applicableMRP = DBValueToCLRConverter.ToDecimal(eventDetails[2], 0);
        }
        /// <summary>
        /// Opens the sales person dialog modally, pre-filled with any tagged sales person. On OK a
        /// known sales person is tagged to the line in _selectedItemSerial; an unknown one gets an
        /// error and that line is removed. On any other result nothing changes.
        /// </summary>
        private void ShowSalesPersonUI(string salesPersonTagged)
        {
            SalespersonTaggingPresenter presenter = new SalespersonTaggingPresenter();
            presenter.SalesPersonNo = salesPersonTagged;
            presenter.Loadvalues();
            Form form = WindowsHelper.LoadControlInForm(presenter.UI, "Sales Person Tagging", true);
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.ControlBox = false;
            form.StartPosition = FormStartPosition.CenterParent;
            form.FormBorderStyle = FormBorderStyle.FixedSingle;

            DialogResult dr = form.ShowDialog();
            // The view is taken off the form before disposal so the form's Dispose does not
            // dispose the presenter's control.
            WindowsHelper.UnloadControlFromForm(form, presenter.UI);
            form.Dispose();

            if (dr == DialogResult.OK)
            {
                SalesPersonInfo salesPerson = SalesPersonInfo.Get(presenter.SalesPersonNo);

                if (salesPerson.HasValue)
                    _invoice.AddItemSalesPerson(_selectedItemSerial, salesPerson.SalesPersonId);
                else
                {
                    WindowsHelper.ShowMessage(@"No sales person is available, but as per policy sales person tagging is mandatory." + Environment.NewLine + "Removing scanned item.", MessageBoxIcon.Error);
                    _invoice.RemoveItem(_selectedItemSerial);
                }
            }
        }
        /// <summary>
        /// "Policy" defers to the NegativeStockCheckMode policy setting; any other value on the
        /// item is the mode itself. AddItem compares the result with "Warn", "Ignore" and "Stop".
        /// </summary>
        private string DeriveNegativeStockMode(sfStockpointWiseItemStockResult item)
        {
            if (item.NegativeStockAlert == "Policy")
                return PolicySettingReader.Read("NegativeStockCheckMode").ToString();
            else
                return item.NegativeStockAlert;
        }
        /// <summary>
        /// int.Parse throws FormatException if the event data is not a whole number.
        /// </summary>
        private void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            _selectedItemSerial = int.Parse(e.EventData.ToString());
        }
        /// <summary>
        /// Shows the quantity popup in the "AutoQtyPopUp" region and returns at once when the item
        /// has no popup. The view is resolved with these arguments only when the region does not
        /// yet hold AutoQtyPopupView; otherwise the existing view is shown. The result returns
        /// through AutoQtyPopUpClosed.
        /// </summary>
        public void ShowAutoQtyPopupUI(ItemInfo itemDetails, decimal RSP, decimal qtyToShow, bool isInEditMode)
        {
            if (!itemDetails.AutoQtyPopup) return;

            Form form = new Form();
            form.StartPosition = FormStartPosition.CenterScreen;
            form.ControlBox = false;
            form.Text = "";
            form.WindowState = FormWindowState.Normal;
            form.FormBorderStyle = FormBorderStyle.None;
            if (!RegionManager.Instance.ContainsRegion("AutoQtyPopUp"))
                RegionManager.Instance.RegisterRegion("AutoQtyPopUp", form);

            if (!RegionManager.Instance.GetRegion("AutoQtyPopUp").HasBehavior(RegionBehaviorNames.WindowModalBehavior))
                RegionManager.Instance.GetRegion("AutoQtyPopUp").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));


            ViewPart vp = null;
            UserAction action = null;

            // Set the action type for a call to this method
            if (isInEditMode)
                action = new UserAction(UserActions.Update, null);
            else
                action = new UserAction(UserActions.New, null);


            if (!RegionManager.Instance.GetRegion("AutoQtyPopUp").ContainsView("AutoQtyPopupView"))
            {
                // itemSerial is passed as 0 because the line is not in the bill yet.
                vp = Unity.Instance.Resolve<AutoQtyPopUpUI>(new ParameterOverride("itemInfo", itemDetails),
                    new ParameterOverride("RSP", RSP),
                    new ParameterOverride("qtyToShow", qtyToShow),
                    new ParameterOverride("itemSerial", 0),
                    new ParameterOverride("action", action));
                RegionManager.Instance.GetRegion("AutoQtyPopUp").AddView(vp, @"AutoQtyPopupView");
            }

            if (!System.Linq.Enumerable.Contains(AppContext.AppSettings.Settings.AllKeys, AppContext.CustomConfigSettings.CommonSettings.ScannerBeepOff))
                Console.Beep(800, 100);

            RegionManager.Instance.GetRegion("AutoQtyPopUp").ShowView("AutoQtyPopupView");
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            _ui.FindForm().Close();
        }
        /// <summary>
        /// Shows local stock for the focused row in a modal dialog, then detaches the view and
        /// disposes both the form and the presenter.
        /// </summary>
        private void btnViewStock_Click(object sender, EventArgs e)
        {
            try
            {
                sfStockpointWiseItemStockResult item = _ui.gridView1.GetFocusedRow() as sfStockpointWiseItemStockResult;
                if (item == null) return;
                ItemCompositeStockPresenter presenter = new ItemCompositeStockPresenter();
                presenter.ShowLocalStock(item.Barcode);
                Form frm = VeldeBex.Windows.Forms.WindowsHelper.LoadControlInForm(presenter.UI, "Item Stock Information", true);
                frm.ShowDialog();
                VeldeBex.Windows.Forms.WindowsHelper.UnloadControlFromForm(frm, presenter.UI);
                frm.Dispose();
                // prevent memory leak
                presenter.Dispose();
            }
            catch (Exception ex)
            {
                bool reThrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (reThrow) throw;
            }
        }
        /// <summary>
        /// Enter on the grid adds the focused row, same as the Select button.
        /// </summary>
        private void grdItemWithStock_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                _ui.btnSelect.PerformClick();
        }
        /// <summary>
        /// Escape anywhere on the view closes its host form.
        /// </summary>
        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                _ui.FindForm().Close();
        }
        /// <summary>
        /// Sets _mode from the checked button and saves it as the ItemSearchMode setting, removing
        /// any existing entry first. Switching to "D" also runs the query callback once
        /// immediately.
        /// </summary>
        private void rbtnItemSearchMode_CheckedChanged(object sender, EventArgs e)
        {
            if (_ui.rbtnNormalSearch.Checked)
            {
                _mode = "N";

                if (AppContext.HasSettings<string>("ItemSearchMode"))
                {
                    AppContext.RemoveSetting<string>("ItemSearchMode");
                }
                AppContext.AddSetting<string>("ItemSearchMode", _mode);                
            }
            else if (_ui.rbtnDynamicSearch.Checked)
            {
                _mode = "D";
                linqInstantFeedbackSource1_GetQueryable(this, new DevExpress.Data.Linq.GetQueryableEventArgs());

                if (AppContext.HasSettings<string>("ItemSearchMode"))
                {
                    AppContext.RemoveSetting<string>("ItemSearchMode");
                }
                AppContext.AddSetting<string>("ItemSearchMode", _mode);
                
            }

            // Clears the label because the focused row is likely to change after a mode switch.
            _ui.lblItem.Text = ""; 
        }
        /// <summary>
        /// Updates the item label when focus moves; row handles of 0 or below leave the label as it
        /// was.
        /// </summary>
        private void GridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            if (e.FocusedRowHandle > 0)
            {
                int i = _ui.gridView1.GetVisibleIndex(e.FocusedRowHandle);
                SetItemName();
            }
        }
        /// <summary>
        /// Shows the focused row's name, or just the caption when no row is focused.
        /// </summary>
        private void SetItemName()
        {
            sfStockpointWiseItemStockResult item = _ui.gridView1.GetFocusedRow() as sfStockpointWiseItemStockResult;
            if (item != null)
                _ui.lblItem.Text = "Item Name : " + item.ItemName;
            else
                _ui.lblItem.Text = "Item Name : ";

        }
        /// <summary>
        /// With the "NONE" policy only a warning is shown. Otherwise the full item record is
        /// loaded, and its image convention, barcode, article, category and description fields go
        /// to the chosen image reader. The image is then shown in a modal viewer with prices and
        /// hierarchy. An unknown barcode does nothing.
        /// </summary>
        public void ViewImage(sfStockpointWiseItemStockResult item)
        {
            if (_imageReader.ToUpper() == "NONE")
            {
                WindowsHelper.ShowMessage(string.Format("User is not allowed to view the image as per policy [Display Item Image at POS]."), MessageBoxIcon.Warning);
            }
            else
            {

                ItemInfo itemDetail = ItemInfo.Get(item.Barcode, true);
                if (!itemDetail.HasValue) return;

                string imageConvention = itemDetail.ImageConvention;
                string barCode = itemDetail.Barcode;
                string articleId = itemDetail.ArticleId;
                string cat1 = itemDetail.Cat1, cat2 = itemDetail.Cat2, cat3 = itemDetail.Cat3, cat4 = itemDetail.Cat4, cat5 = itemDetail.Cat5, cat6 = itemDetail.Cat6;
                string desc1 = itemDetail.Desc1, desc2 = itemDetail.Desc2, desc3 = itemDetail.Desc3, desc4 = itemDetail.Desc4, desc5 = itemDetail.Desc5, desc6 = itemDetail.Desc6;
                string itemId = itemDetail.ItemId;


                Image img = _itemImageReader.GetItemImage(imageConvention, barCode, articleId, cat1, cat2, cat3, cat4, cat5, cat6, desc1, desc2, desc3, desc4, desc5, desc6, itemId);

                xctlImageViewer viewer = new xctlImageViewer(img, barCode, itemDetail.RSP, itemDetail.MRP, itemDetail.ItemId, itemDetail.Division, itemDetail.Section, itemDetail.Department, itemDetail.Article);

                viewer.ShowDialog();
            }
        }
        #endregion
    }
}
