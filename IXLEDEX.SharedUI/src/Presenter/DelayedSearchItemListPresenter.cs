/*
 * Runs an item search list whose grid pulls rows lazily from a stock-point-specific item query and
 * hands the chosen item to listeners as an event. The constructor wires the UI controls, and
 * typing in the find box fires a buffered edit event that applies a find filter and re-runs the
 * query builder. In normal mode ("N") each query gets its own data context. In dynamic mode ("D")
 * typed text filters the rows on SearchString, and exactly one match is added at once. Selection
 * by button, Enter or double-click goes through AddItem, which raises SelectedSearchItemPopulating
 * with the item's barcode and sale factor; Load must run before the grid columns are used.
 */
using System;
using System.Data;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.SharedBusiness.Business;
using NPOS.Types.ItemMaster;
using DevExpress.Data.Linq;
using VeldeBex;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.SharedUI.Presenter
{
    /// <summary>
    /// Owns its own ItemListDelayedSearchDevX view, created in the constructor, and talks to the
    /// rest of the application only through the two events it publishes to the application event
    /// broker.
    /// </summary>
    public class DelayedSearchItemListPresenter : PresenterBase
    {
        /// <summary>
        /// Typed copy of the base UI property, so the designer controls can be reached without
        /// casting each time.
        /// </summary>
        ItemListDelayedSearchDevX _ui;
        ItemStock _itemStock;
        ItemLocalStockModel _itemLocalStockModel;
        /// <summary>
        /// Filled by HandleItemSelectionChanged from the broker's ItemSelectionChanged event data.
        /// </summary>
        int _selectedItemSerial;
        /// <summary>
        /// Number of rows matching the find text in dynamic mode; GetQueryable adds the item at
        /// once only when this is exactly 1.
        /// </summary>
        int SearchedItemCount;
        /// <summary>
        /// Stock point whose item and stock rows are queried; fixed at construction and passed to
        /// every sfStockpointWiseItemStock call.
        /// </summary>
        int _stockPointId;
        #region delegate event

        /// <summary>
        /// Raised by AddItem with a GlobalEventArgs that wraps a PopulateSearchItemEventArgs
        /// holding one row with Barcode and SaleFactor.
        /// </summary>
        public event System.EventHandler<GlobalEventArgs> SelectedSearchItemPopulating;
        private void OnPopulatingSelectedItem(object sender, GlobalEventArgs e)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null invocation.
            var evt = SelectedSearchItemPopulating;
            if (evt != null)
                evt(sender, e);
        }
       
        #endregion

        #region delegate event

        /// <summary>
        /// Registered with the broker as a published event, but no method shown here calls
        /// OnItemSelectionChanged.
        /// </summary>
        public event System.EventHandler<GlobalEventArgs> ItemSelectionChanged;
        private void OnItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            var evt = ItemSelectionChanged;
            if (evt != null)
                evt(sender, e);
        }
        #endregion

        /// <summary>
        /// Shared data context for dynamic searches with text; it is created on demand and reset to
        /// null by DismissQueryable when the grid releases it.
        /// </summary>
        ItemListWithStockDataContext dc = null;

        /// <summary>
        /// Find text with all spaces removed, rebuilt on each dynamic query and only tested for
        /// emptiness.
        /// </summary>
        string search = string.Empty;
        /// <summary>
        /// Current search mode, "N" for normal or "D" for dynamic; set by the radio buttons and
        /// read by GetQueryable.
        /// </summary>
        string _mode = "N";
        /// <summary>
        /// Mode read from the saved ItemSearchMode setting in Load.
        /// </summary>
        string _itemSearchMode = string.Empty;

        /// <summary>
        /// The broker links events and handlers by name, so the strings passed here must match the
        /// event names and the ones used by other publishers and subscribers.
        /// </summary>
        public DelayedSearchItemListPresenter(int stockPointId)
        {
            // The view is created here, so each presenter has its own grid and find box.
            UI = new ItemListDelayedSearchDevX();
            _ui = (ItemListDelayedSearchDevX)this.UI;
            _itemStock = new ItemStock();
            _itemLocalStockModel = new ItemLocalStockModel();
            _stockPointId = stockPointId;
            // Register this object as publisher for events it will publish.
            ApplicationEventBroker.Instance.RegisterPublisher("ItemSelectionChanged", this, "ItemSelectionChanged");
            // Register this object as publisher for events it will publish.
            ApplicationEventBroker.Instance.RegisterPublisher("SelectedSearchItemPopulating", this, "SelectedSearchItemPopulating");
            // Register this object as subscriber for events it will subscribe to.
            ApplicationEventBroker.Instance.RegisterSubscriber("ItemSelectionChanged", this.HandleItemSelectionChanged);

            //txtFind delayed Search Option
            this._ui.txtFind.Properties.EditValueChangedFiringMode = EditValueChangedFiringMode.Buffered;
            // With buffered firing, EditValueChanged fires once the text has not changed for 1000
            // ms, so a search runs after typing pauses rather than on every keystroke.
            this._ui.txtFind.Properties.EditValueChangedDelay = 1000;
            this._ui.txtFind.EditValueChanged += new EventHandler(this.txtFind_EditValueChanged);
            _ui.txtFind.KeyUp += new KeyEventHandler(txtFind_KeyUp);

            // The instant-feedback source needs a unique key column to track rows; ItemId is used.
            this._ui.linqInstantFeedbackSource1.KeyExpression = "ItemId";
            this._ui.linqInstantFeedbackSource1.GetQueryable += new EventHandler<GetQueryableEventArgs>(linqInstantFeedbackSource1_GetQueryable);
            this._ui.linqInstantFeedbackSource1.DismissQueryable += new EventHandler<GetQueryableEventArgs>(linqInstantFeedbackSource1_DismissQueryable);
            // Lets the grid read rows from the source's background thread without copying them
            // first.
            this._ui.linqInstantFeedbackSource1.AreSourceRowsThreadSafe = true;
            this._ui.gridView1.OptionsView.WaitAnimationOptions = WaitAnimationOptions.Indicator;
            this._ui.gridView1.OptionsFind.AllowFindPanel = false;
            // The find filter applied by PerformFind looks only at the SearchString column.
            this._ui.gridView1.OptionsFind.FindFilterColumns = "SearchString";
            this._ui.gridView1.DoubleClick += new System.EventHandler(this.gridView1_DoubleClick);
            this._ui.grdItemWithStock.ProcessGridKey += new System.Windows.Forms.KeyEventHandler(this.gridControl1_ProcessGridKey);
            this._ui.grdItemWithStock.DataSource = this._ui.linqInstantFeedbackSource1;

            this._ui.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            this._ui.btnClose.Click += new System.EventHandler(this.btnClose_Click);            

            this._ui.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            this._ui.grdItemWithStock.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdItemWithStock_KeyDown);
            this._ui.KeyDown += new KeyEventHandler(_ui_KeyDown);
            this._ui.rbtnNormalSearch.CheckedChanged += new EventHandler(rbtnItemSearchMode_CheckedChanged);
            this._ui.rbtnDynamicSearch.CheckedChanged += new EventHandler(rbtnItemSearchMode_CheckedChanged);
            this._ui.btnViewStock.Click += new EventHandler(btnViewStock_Click);
            this._ui.gridView1.FocusedRowChanged += new FocusedRowChangedEventHandler(GridView1_FocusedRowChanged);
        }
        /// <summary>
        /// Removes the two publisher registrations and the subscriber registration made in the
        /// constructor, using the same names and handler.
        /// </summary>
        ~DelayedSearchItemListPresenter()
        {
            // Unregister object as publisher and subscriber 
            VeldeBex.ApplicationEventBroker.Instance.UnregisterPublisher("ItemSelectionChanged", this, "ItemSelectionChanged");
            VeldeBex.ApplicationEventBroker.Instance.UnregisterPublisher("SelectedSearchItemPopulating", this, "SelectedSearchItemPopulating");
            VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("ItemSelectionChanged", this.HandleItemSelectionChanged);
        }

        /// <summary>
        /// Must run after construction and before the user works with the grid. Each
        /// ColumnByFieldName call needs that field to exist as a grid column, since a missing name
        /// yields null here and the property set then throws.
        /// </summary>
        public void Load()
        {
            this._ui.grdItemWithStock.DataSource = this._ui.linqInstantFeedbackSource1;
            this._ui.gridView1.OptionsBehavior.Editable = false;
            this._ui.gridView1.OptionsCustomization.AllowColumnMoving = false;
            this._ui.gridView1.OptionsCustomization.AllowFilter = false;
            this._ui.gridView1.OptionsCustomization.AllowGroup = false;
            this._ui.gridView1.OptionsMenu.EnableFooterMenu = false;
            this._ui.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this._ui.gridView1.OptionsNavigation.AutoMoveRowFocus = false;
            this._ui.gridView1.OptionsView.ColumnAutoWidth = false;
            this._ui.gridView1.OptionsView.ShowGroupPanel = false;

            this._ui.gridView1.Columns.ColumnByFieldName("ItemId").Visible = true;
            this._ui.gridView1.Columns.ColumnByFieldName("MultiPriceActionInPOS").Visible = false;
            this._ui.gridView1.Columns.ColumnByFieldName("AutoQtyPopup").Visible = false;
            this._ui.gridView1.Columns.ColumnByFieldName("NegativeStockAlert").Visible = false;
            this._ui.gridView1.Columns.ColumnByFieldName("MRP").Visible = true;
            this._ui.gridView1.Columns.ColumnByFieldName("SaleFactor").Visible = false;
            this._ui.gridView1.Columns.ColumnByFieldName("IsInventoryItem").Visible = false;
            this._ui.gridView1.Columns.ColumnByFieldName("Cat7").Visible = false;
            this._ui.gridView1.Columns.ColumnByFieldName("Cat8").Visible = false;
            this._ui.gridView1.Columns.ColumnByFieldName("Desc1").Visible = true;
            this._ui.gridView1.Columns.ColumnByFieldName("Desc2").Visible = true;
            this._ui.gridView1.Columns.ColumnByFieldName("Desc3").Visible = true;
            this._ui.gridView1.Columns.ColumnByFieldName("Desc4").Visible = true;
            this._ui.gridView1.Columns.ColumnByFieldName("Desc5").Visible = true;
            this._ui.gridView1.Columns.ColumnByFieldName("Desc6").Visible = true;
            this._ui.gridView1.Columns.ColumnByFieldName("POSReturnBehavior").Visible = false;

            // VisibleIndex values give the display order left to right; SearchString goes last at
            // index 22.
            this._ui.gridView1.Columns.ColumnByFieldName("Barcode").VisibleIndex = 0;
            this._ui.gridView1.Columns.ColumnByFieldName("MRP").VisibleIndex = 1;
            this._ui.gridView1.Columns.ColumnByFieldName("RSP").VisibleIndex = 2;
            this._ui.gridView1.Columns.ColumnByFieldName("ItemName").VisibleIndex = 3;
            this._ui.gridView1.Columns.ColumnByFieldName("ItemId").VisibleIndex = 4;
            this._ui.gridView1.Columns.ColumnByFieldName("Stock").VisibleIndex = 5;
            this._ui.gridView1.Columns.ColumnByFieldName("Division").VisibleIndex = 6;
            this._ui.gridView1.Columns.ColumnByFieldName("Section").VisibleIndex = 7;
            this._ui.gridView1.Columns.ColumnByFieldName("Department").VisibleIndex = 8;
            this._ui.gridView1.Columns.ColumnByFieldName("Article").VisibleIndex = 9;
            this._ui.gridView1.Columns.ColumnByFieldName("Cat1").VisibleIndex = 10;
            this._ui.gridView1.Columns.ColumnByFieldName("Cat2").VisibleIndex = 11;
            this._ui.gridView1.Columns.ColumnByFieldName("Cat3").VisibleIndex = 12;
            this._ui.gridView1.Columns.ColumnByFieldName("Cat4").VisibleIndex = 13;
            this._ui.gridView1.Columns.ColumnByFieldName("Cat5").VisibleIndex = 14;
            this._ui.gridView1.Columns.ColumnByFieldName("Cat6").VisibleIndex = 15;
            this._ui.gridView1.Columns.ColumnByFieldName("Desc1").VisibleIndex = 16;
            this._ui.gridView1.Columns.ColumnByFieldName("Desc2").VisibleIndex = 17;
            this._ui.gridView1.Columns.ColumnByFieldName("Desc3").VisibleIndex = 18;
            this._ui.gridView1.Columns.ColumnByFieldName("Desc4").VisibleIndex = 19;
            this._ui.gridView1.Columns.ColumnByFieldName("Desc5").VisibleIndex = 20;
            this._ui.gridView1.Columns.ColumnByFieldName("Desc6").VisibleIndex = 21;
            this._ui.gridView1.Columns.ColumnByFieldName("SearchString").VisibleIndex = 22;

            // These five columns stay pinned at the left while the others scroll sideways.
            this._ui.gridView1.Columns.ColumnByFieldName("Barcode").Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
            this._ui.gridView1.Columns.ColumnByFieldName("MRP").Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
            this._ui.gridView1.Columns.ColumnByFieldName("RSP").Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
            this._ui.gridView1.Columns.ColumnByFieldName("ItemName").Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
            this._ui.gridView1.Columns.ColumnByFieldName("Stock").Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;

            this._ui.gridView1.Columns.ColumnByFieldName("MRP").DisplayFormat.FormatType = FormatType.Custom;
            // Custom format with only # placeholders: 12.50 shows as "12.5" and 3.456 as "3.46",
            // with no fixed number of decimals.
            this._ui.gridView1.Columns.ColumnByFieldName("MRP").DisplayFormat.FormatString = "########.##";
            this._ui.gridView1.Columns.ColumnByFieldName("RSP").DisplayFormat.FormatType = FormatType.Custom;
            this._ui.gridView1.Columns.ColumnByFieldName("RSP").DisplayFormat.FormatString = "########.##";

            this._ui.gridView1.Columns.ColumnByFieldName("Barcode").Width = 60;
            this._ui.gridView1.Columns.ColumnByFieldName("MRP").Width = 60;
            this._ui.gridView1.Columns.ColumnByFieldName("RSP").Width = 60;
            this._ui.gridView1.Columns.ColumnByFieldName("ItemName").Width = 280;
            this._ui.gridView1.Columns.ColumnByFieldName("Stock").Width = 60;
            this._ui.gridView1.Columns.ColumnByFieldName("Division").Width = 120;
            this._ui.gridView1.Columns.ColumnByFieldName("Section").Width = 80;
            this._ui.gridView1.Columns.ColumnByFieldName("Department").Width = 80;
            this._ui.gridView1.Columns.ColumnByFieldName("Article").Width = 80;
            this._ui.gridView1.Columns.ColumnByFieldName("Cat1").Width = 80;
            this._ui.gridView1.Columns.ColumnByFieldName("Cat2").Width = 80;
            this._ui.gridView1.Columns.ColumnByFieldName("Cat3").Width = 80;
            this._ui.gridView1.Columns.ColumnByFieldName("Cat4").Width = 80;
            this._ui.gridView1.Columns.ColumnByFieldName("Cat5").Width = 80;
            this._ui.gridView1.Columns.ColumnByFieldName("Cat6").Width = 80;
            this._ui.gridView1.Columns.ColumnByFieldName("Desc1").Width = 80;
            this._ui.gridView1.Columns.ColumnByFieldName("Desc2").Width = 80;
            this._ui.gridView1.Columns.ColumnByFieldName("Desc3").Width = 80;
            this._ui.gridView1.Columns.ColumnByFieldName("Desc4").Width = 80;
            this._ui.gridView1.Columns.ColumnByFieldName("Desc5").Width = 80;
            this._ui.gridView1.Columns.ColumnByFieldName("Desc6").Width = 80;
            // SearchString stays a visible column, since it is the find filter's target, but is
            // only one pixel wide.
            this._ui.gridView1.Columns.ColumnByFieldName("SearchString").Width = 1;
            this._ui.txtFind.Focus();

            // Setting a radio button's Checked raises rbtnItemSearchMode_CheckedChanged, which
            // sets _mode and writes the setting back. A saved value other than "N" or "D" checks
            // neither button and leaves _mode at "N".
            if (AppContext.HasSettings<string>("ItemSearchMode"))
            {
                this._itemSearchMode = AppContext.GetSetting<string>("ItemSearchMode");
                if (this._itemSearchMode == "N")
                {
                    this._ui.rbtnNormalSearch.Checked = true;
                }
                else if (this._itemSearchMode == "D")
                {
                    this._ui.rbtnDynamicSearch.Checked = true;
                }
            }
            else
                this._ui.rbtnNormalSearch.Checked = true;

        }

        /// <summary>
        /// Called by the instant-feedback source when it drops a queryable; e.Tag holds the data
        /// context that GetQueryable stored. The context is disposed, and if it is the shared dc
        /// the field is cleared first so the next dynamic query makes a new one.
        /// </summary>
        void linqInstantFeedbackSource1_DismissQueryable(object sender, GetQueryableEventArgs e)
        {
            ItemListWithStockDataContext ctx = (ItemListWithStockDataContext)e.Tag;
            if (ReferenceEquals(ctx, dc))
                dc = null;
            ctx.Dispose();
        }
        /// <summary>
        /// Builds the grid's queryable for the current mode and stores its data context in e.Tag
        /// for DismissQueryable. Normal mode and dynamic mode with an empty box each use a new
        /// context with the full stock-point query. Dynamic mode with text reuses or creates dc.
        /// </summary>
        void linqInstantFeedbackSource1_GetQueryable(object sender, GetQueryableEventArgs e)
        {
            if (_mode == "N")
            {
                ItemListWithStockDataContext io = new ItemListWithStockDataContext(AppContext.ConnectionString);
                e.QueryableSource = io.sfStockpointWiseItemStock(_stockPointId);
                e.Tag = io;
            }
            if (_mode == "D")
            {
                // For input "red  shirt" this joins the pieces into "redshirt"; the value is only
                // checked for being empty.
                search = "";
                string[] searchstrings = _ui.txtFind.Text.Trim().Split(' ');
                foreach (string searchdata in searchstrings)
                    search += searchdata.Trim();
                // The filter below uses this trimmed text with its inner spaces, so "Red Shirt"
                // matches rows whose SearchString contains "red shirt", ignoring case.
                string searchstring = _ui.txtFind.Text.Trim();

                if (searchstring == "")
                {
                    ItemListWithStockDataContext sea = new ItemListWithStockDataContext(AppContext.ConnectionString);
                    e.QueryableSource = sea.sfStockpointWiseItemStock(_stockPointId);
                    e.Tag = sea;
                }
                else
                {
                    if (dc == null)
                        dc = new ItemListWithStockDataContext(AppContext.ConnectionString);
                    if (String.IsNullOrEmpty(search))
                        e.QueryableSource = dc.sfStockpointWiseItemStock(_stockPointId);
                    else
                    {
                        e.QueryableSource = dc.sfStockpointWiseItemStock(_stockPointId).Where(a => a.SearchString.ToLower().Contains(searchstring.ToLower()));
                        // Count runs the same filtered query as its own database call. Another
                        // call follows for a single match, so one keystroke pause can cause up to
                        // three queries.
                        this.SearchedItemCount = dc.sfStockpointWiseItemStock(_stockPointId).Where(a => a.SearchString.ToLower().Contains(searchstring.ToLower())).Count();
                        if (this.SearchedItemCount == 1)
                        {
                            // With exactly one match the item is added without waiting for a
                            // selection, then the find box is cleared for the next entry.
                            sfStockpointWiseItemStockResult item = dc.sfStockpointWiseItemStock(_stockPointId).Where(a => a.SearchString.ToLower().Contains(searchstring.ToLower())).Select(o => o).FirstOrDefault();
                            AddItem(item);
                            this.ClearFind();
                        }
                    }
                    // The shared context is handed over as the tag, so DismissQueryable disposes
                    // it and sets dc back to null, so a later query creates a new context.
                    e.Tag = dc;
                }
            }
        }
        /// <summary>
        /// Adds the grid's focused row and resets the find; nothing happens when no data row is
        /// focused, for example while the grid is still loading.
        /// </summary>
        void btnSelect_Click(object sender, System.EventArgs e)
        {
            sfStockpointWiseItemStockResult focusedrowdata = _ui.gridView1.GetFocusedRow() as sfStockpointWiseItemStockResult;
            if (focusedrowdata != null)
            {
                AddItem(focusedrowdata);
                ClearFind();
            }
           
        }
        /// <summary>
        /// Ctrl+F in the grid moves focus back to the find box, and marking the key handled keeps
        /// the grid from using it.
        /// </summary>
        void gridControl1_ProcessGridKey(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F && e.Modifiers == Keys.Control)
            {
                _ui.txtFind.Focus();
                e.Handled = true;
            }
        }
        /// <summary>
        /// Down arrow in the find box moves focus into the grid so the keyboard can reach the
        /// results.
        /// </summary>
        void txtFind_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                _ui.grdItemWithStock.Focus();
                e.Handled = true;
            }
        }
        /// <summary>
        /// Runs after the buffered delay. DoEvents lets pending window messages, such as the grid's
        /// refresh, run before SetItemName reads the focused row.
        /// </summary>
        private void txtFind_EditValueChanged(object sender, System.EventArgs e)
        {
            this.PerformFind();
            Application.DoEvents();
            this.SetItemName();
        }
        void btnFind_Click(object sender, System.EventArgs e)
        {
            PerformFind();
        }
        void btnClear_Click(object sender, System.EventArgs e)
        {
            ClearFind();
        }
        /// <summary>
        /// Looks the barcode up again through ItemInfo.Get. An unknown item gets an invalid-barcode
        /// message and no event is raised. Null barcode or sale factor values become "" and 0 in
        /// the event row. Any exception is shown to the user in full and is not rethrown.
        /// </summary>
        void AddItem(sfStockpointWiseItemStockResult item)
        {
            try
            {
                ItemInfo objItem = ItemInfo.Get(item.Barcode, true);
                if (!objItem.HasValue)
                {
                    WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_InvalidBarcode"), item.Barcode), MessageBoxIcon.Hand);
                    return;
                }
                PopulateSearchItemEventArgs eventargs = null;
                // The one-row table only defines the Barcode and SaleFactor columns for the row
                // passed to listeners; the row itself is not added to the table.
                DataTable dt = new DataTable();
                dt.Columns.Add("Barcode", typeof(string));
                dt.Columns.Add("SaleFactor", typeof(decimal));
                DataRow dr = dt.NewRow();
                dr["Barcode"] = DBValueToCLRConverter.ToString(objItem.Barcode, "");
                dr["SaleFactor"] = DBValueToCLRConverter.ToDecimal(objItem.SaleFactor, 0);
                eventargs = new PopulateSearchItemEventArgs(dr);
                GlobalEventArgs egargs = new GlobalEventArgs(eventargs);
                OnPopulatingSelectedItem(this, egargs);

            }
            catch (Exception ex)
            {
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(ex.ToString(), System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Quotes each space-separated word and joins them with '+', so "red shirt" becomes
        /// "\"red\"+\"shirt\"". It applies that as the grid's find filter, runs the query builder
        /// for dynamic mode's count and auto-add, and rebinds the grid.
        /// </summary>
        void PerformFind()
        {
            string strFind = "";
            string[] searchstrings = _ui.txtFind.Text.Trim().Split(' ');
            foreach (string searchdata in searchstrings)
                strFind += "\"" + searchdata.Trim() + "\"" + "+";
            strFind = strFind.TrimEnd(new char[] { '+' });
            _ui.gridView1.ApplyFindFilter(strFind);
            // The event args created here belong to no data source, so this call matters for its
            // side effects in dynamic mode: dc creation, the match count and the single-match add.
            this.linqInstantFeedbackSource1_GetQueryable(this, new GetQueryableEventArgs());
            this._ui.grdItemWithStock.DataSource = this._ui.linqInstantFeedbackSource1;
            _ui.txtFind.Focus();
        }

        /// <summary>
        /// Removes the find filter, returns to the first row and empties the find box with focus on
        /// it, ready for the next search.
        /// </summary>
        void ClearFind()
        {
            _ui.gridView1.ApplyFindFilter("");
            _ui.gridView1.MoveFirst();
            _ui.txtFind.ResetText();
            _ui.txtFind.Focus();
        }

        void gridView1_DoubleClick(object sender, EventArgs e)
        {

            // Hit-tests the mouse position so only double-clicks on a data row or cell select;
            // clicks on headers or empty space are ignored.
            var grd = (DevExpress.XtraGrid.Views.Grid.GridView)sender;
            var grdPoint = grd.GridControl.PointToClient(Control.MousePosition);
            var info = grd.CalcHitInfo(grdPoint);

            if (info.InRow || info.InRowCell)
            {
                // Goes through the Select button so double-click, Enter and the button share one
                // path.
                this._ui.btnSelect.PerformClick();
                
            }
        }

        void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            // The event data's text must parse as an int; int.Parse throws for anything else,
            // including null data.
            _selectedItemSerial = int.Parse(e.EventData.ToString());

        }

        void btnClose_Click(object sender, System.EventArgs e)
        {
            // FindForm gives the form that hosts the view, so this closes the whole search window.
            _ui.FindForm().Close();
        }
        void grdItemWithStock_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                this._ui.btnSelect.PerformClick();
        }
        void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                this._ui.FindForm().Close();
        }

        /// <summary>
        /// Both radio buttons share this handler, so switching mode raises it twice, once for each
        /// button. Reading both buttons' current state means the later call leaves the final mode.
        /// The setting is removed before it is added so the stored value is replaced.
        /// </summary>
        void rbtnItemSearchMode_CheckedChanged(object sender, EventArgs e)
        {
            if (this._ui.rbtnNormalSearch.Checked)
            {
                this._mode = "N";
                if (AppContext.HasSettings<string>("ItemSearchMode"))
                {
                    AppContext.RemoveSetting<string>("ItemSearchMode");
                }
                AppContext.AddSetting<string>("ItemSearchMode", this._mode);
            }
            else if (this._ui.rbtnDynamicSearch.Checked)
            {
                this._mode = "D";
                // Switching to dynamic mode runs the query builder at once, so text already in the
                // box is counted and a single match is added.
                this.linqInstantFeedbackSource1_GetQueryable(this, new GetQueryableEventArgs());
                if (AppContext.HasSettings<string>("ItemSearchMode"))
                {
                    AppContext.RemoveSetting<string>("ItemSearchMode");
                }
                AppContext.AddSetting<string>("ItemSearchMode", this._mode);
            }
            // Clears the item-name label, since the focused row may no longer match the new mode.
            this._ui.lblItem.Text = "";

        }

        /// <summary>
        /// Opens a modal stock window for the focused row's barcode. After the dialog closes, the
        /// control is unloaded from the form before the form and then the presenter are disposed.
        /// </summary>
        void btnViewStock_Click(object sender, EventArgs e)
        {
            try
            {
                sfStockpointWiseItemStockResult item = _ui.gridView1.GetFocusedRow() as sfStockpointWiseItemStockResult;
                if (item == null) return;

                ItemCompositeStockPresenter objPresenter = new ItemCompositeStockPresenter();
                objPresenter.ShowLocalStock(item.Barcode);
                Form objForm = WindowsHelper.LoadControlInForm(objPresenter.UI, "Item Stock Information", true);
                objForm.ShowDialog();
                WindowsHelper.UnloadControlFromForm(objForm, objPresenter.UI);
                objForm.Dispose();
                objPresenter.Dispose();
            }
            catch (Exception exc)
            {
                // Exceptions go to the Enterprise Library "WinFormUIPolicy"; they are rethrown
                // only when the policy's handling returns true.
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
        }
        void GridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Only row handles above zero update the label; handle 0 and negative handles leave it
            // unchanged.
            if (e.FocusedRowHandle > 0)
            {
                int idx = this._ui.gridView1.GetVisibleIndex(e.FocusedRowHandle);
                this.SetItemName();
            }
        }
        /// <summary>
        /// Shows the focused row's item name after the prefix "Item Name : ". When no data row is
        /// focused, only the prefix is shown.
        /// </summary>
        private void SetItemName()
        {
            sfStockpointWiseItemStockResult item = _ui.gridView1.GetFocusedRow() as sfStockpointWiseItemStockResult;
            if (item != null)
                this._ui.lblItem.Text = "Item Name : " + item.ItemName;
            else
                this._ui.lblItem.Text = "Item Name : ";

        }
    }
}
