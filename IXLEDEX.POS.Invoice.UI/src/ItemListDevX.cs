/*
 * Shows an item grid that the user searches and picks from to add items to the bill. The grid
 * reads from a LinqInstantFeedbackSource, which calls the GetQueryable handler for a query over
 * POSItemListDataContext.Items and later hands the same event args to the DismissQueryable handler
 * so the context stored in e.Tag can be disposed. Typing in txtFind, buffered by one second, runs
 * PerformFind: it applies the grid's find filter on SearchString and re-runs the query handler. In
 * "D" mode the query handler adds an item at once when exactly one matches. Every add goes through
 * _pmodel.AddItem and then ClearFind, and the mode is kept in the "ItemSearchMode" setting across
 * views.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.UI.Presentation;
using IXLEDEX.POS.Invoice.UI.Presenter;

using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using C1.Win.C1FlexGrid;
using System.Linq;
using DevExpress.Data.Linq;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Data;

namespace IXLEDEX.POS.Invoice.UI
{
    public partial class ItemListDevX : ViewPart
    {
        /// <summary>
        /// Presentation model that supplies button text, enabled state and display name, and
        /// receives added items; UnbindFromPresentationModel disposes it and sets it to null.
        /// </summary>
        private ItemListPresentationDevX _pmodel;
        /// <summary>
        /// Context shared only by the non-empty "D" search branch; the other branches declare
        /// locals with the same name, so they never touch this field.
        /// </summary>
        private POSItemListDataContext dc = null;
        /// <summary>
        /// Number of items matched by the last non-empty "D" search; only the value 1 triggers an
        /// automatic add.
        /// </summary>
        private int SearchedItemCount;
        /// <summary>
        /// Built in two forms. For input "red shirt", GetQueryable makes "redshirt" and PerformFind
        /// makes "\"red\"+\"shirt\"", the string passed to ApplyFindFilter.
        /// </summary>
        private string search = string.Empty;
        /// <summary>
        /// "N" or "D"; picks the branch in GetQueryable. It stays "N" until a radio button change
        /// sets it.
        /// </summary>
        private string _mode = "N";
        /// <summary>
        /// Value of the "ItemSearchMode" setting read by the constructor; after that, the radio
        /// buttons write the setting directly.
        /// </summary>
        private string _itemSearchMode = string.Empty;
        /// <summary>
        /// Read once per view instance. Each query passes it, with 300 as the second argument, to
        /// DBValueToCLRConverter.ToInt to get the command timeout.
        /// </summary>
        private string appTransactionTimeOut = VeldeBex.AppContext.AppSettings.Settings[VeldeBex.AppContext.CustomConfigSettings.CommonSettings.AppTransactionTimeOut].Value;

        /// <summary>
        /// Controls must exist before events are wired, so InitializeComponent runs first. The
        /// model must be stored before BindToPresentationModel, which returns early on null.
        /// </summary>
        public ItemListDevX(ItemListPresentationDevX pmodel)
        {
            InitializeComponent();
            // Buffered mode with a 1000 ms delay raises EditValueChanged only after typing pauses
            // for a second, so a search runs once per pause and not once per key.
            txtFind.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            txtFind.Properties.EditValueChangedDelay = 1000;
            this.txtFind.EditValueChanged += new System.EventHandler(this.txtFind_EditValueChanged);
            this.txtFind.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtFind_KeyUp);
            this.linqInstantFeedbackSource1.KeyExpression = "ItemId";
            linqInstantFeedbackSource1.GetQueryable += new EventHandler<GetQueryableEventArgs>(this.linqInstantFeedbackSource1_GetQueryable);
            linqInstantFeedbackSource1.DismissQueryable += new EventHandler<GetQueryableEventArgs>(this.linqInstantFeedbackSource1_DismissQueryable); 
            // Tells the instant feedback source that its rows may be read from the thread it loads
            // them on.
            linqInstantFeedbackSource1.AreSourceRowsThreadSafe = true;
            ((DevExpress.XtraGrid.Views.Grid.GridView)this.gridView1).OptionsView.WaitAnimationOptions = DevExpress.XtraEditors.WaitAnimationOptions.Indicator;
            // The built-in find panel is hidden. PerformFind drives the find filter itself, and
            // the filter matches only the SearchString column.
            this.gridView1.OptionsFind.AllowFindPanel = false;
            this.gridView1.OptionsFind.FindFilterColumns = "SearchString";
            this.gridView1.DoubleClick += new System.EventHandler(gridView1_DoubleClick);
            this.gridControl1.ProcessGridKey += new System.Windows.Forms.KeyEventHandler(this.gridControl1_ProcessGridKey);
            this.gridControl1.DataSource = linqInstantFeedbackSource1;

            // The global "ItemFilterChanged" event lets other views trigger an automatic add when
            // the grid narrows to a single row.
            ApplicationEventBroker.Instance.RegisterSubscriber("ItemFilterChanged", new EventHandler<VeldeBex.EventBroker.GlobalEventArgs>(HandleItemFilterChanged));

            _pmodel = pmodel;
            
           this.InitialFocus = this.txtFind;
           base.PreferredWidth = 325;
          
           BindToPresentationModel();

            // Checking a radio button raises CheckedChanged, which stores the setting again and,
            // for "D", runs the query handler. A stored value other than "N" or "D" leaves both
            // buttons unchecked and _mode at "N".
            if (VeldeBex.AppContext.HasSettings<string>("ItemSearchMode"))
            {                
                _itemSearchMode = VeldeBex.AppContext.GetSetting<string>("ItemSearchMode");
                if (_itemSearchMode == "N")
                {
                    this.rbtnNormalSearch.Checked = true;
                }
                else if (_itemSearchMode == "D")
                {
                    this.rbtnDynamicSearch.Checked = true;
                }
            }
            else  this.rbtnNormalSearch.Checked = true;
        }

        /// <summary>
        /// The hit test limits double-click adding to rows and cells. Clicks on headers or empty
        /// grid space do nothing.
        /// </summary>
        private void gridView1_DoubleClick(object sender, EventArgs e)
        {
            GridView pView = (GridView)sender;           
            
            // Get mouse location, relative to grid
            Point pt = pView.GridControl.PointToClient(Control.MousePosition);

            // Get hit test
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hit = pView.CalcHitInfo(pt);
            if (!hit.InRow && !hit.InRowCell)
            return; 
            // Routes through the Add To Bill button so the same focused-row check and add path run
            // as for a click.
            this.btnSelect.PerformClick();
        }




        /// <summary>
        /// Subscribes first and then applies the bindings once. Each later DataBindingChanged
        /// re-runs SetDataBinding.
        /// </summary>
        private void BindToPresentationModel()
        {
            if (_pmodel == null) return;

            _pmodel.DataBindingChanged +=new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

            SetDataBinding();
        }



        /// <summary>
        /// Removing a new delegate instance works because delegates compare equal by target and
        /// method. After this, _pmodel is null and the model is disposed.
        /// </summary>
        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

            WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }

        /// <summary>
        /// Clears existing bindings first so repeated calls do not stack duplicate bindings on the
        /// same properties. The column setup expects the grid to hold a column for each named Item
        /// field.
        /// </summary>
        private void SetDataBinding()
        {
            WindowsHelper.ClearDataBinding(this);
            this.gridControl1.DataSource = linqInstantFeedbackSource1; 

            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsCustomization.AllowColumnMoving = false;
            this.gridView1.OptionsCustomization.AllowFilter = false;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsNavigation.AutoMoveRowFocus = false;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            gridView1.OptionsView.ShowGroupPanel = false;


            // Flags, factors and stock settings stay hidden. Codes, prices, descriptions and
            // categories stay visible.
            this.gridView1.Columns.ColumnByFieldName("ItemId").Visible = true;
            this.gridView1.Columns.ColumnByFieldName("MRP").Visible = true;
            this.gridView1.Columns.ColumnByFieldName("MultiPriceActionInPOS").Visible = false;
            this.gridView1.Columns.ColumnByFieldName("AutoQtyPopUp").Visible = false;
            this.gridView1.Columns.ColumnByFieldName("NegativeStockAlert").Visible = false;
            this.gridView1.Columns.ColumnByFieldName("SaleFactor").Visible = false;            
            this.gridView1.Columns.ColumnByFieldName("IsInventoryItem").Visible = false;
            this.gridView1.Columns.ColumnByFieldName("Desc1").Visible = true;
            this.gridView1.Columns.ColumnByFieldName("Desc2").Visible = true;
            this.gridView1.Columns.ColumnByFieldName("Desc3").Visible = true;
            this.gridView1.Columns.ColumnByFieldName("Desc4").Visible = true;
            this.gridView1.Columns.ColumnByFieldName("Desc5").Visible = true;
            this.gridView1.Columns.ColumnByFieldName("Desc6").Visible = true;

            // Sets the left-to-right order: Barcode, MRP, RSP, ItemName, ItemId, then Cat1 to
            // Cat6, then Desc1 to Desc6.
            this.gridView1.Columns.ColumnByFieldName("Barcode").VisibleIndex = 0;
            this.gridView1.Columns.ColumnByFieldName("MRP").VisibleIndex = 1;
            this.gridView1.Columns.ColumnByFieldName("RSP").VisibleIndex = 2;
            this.gridView1.Columns.ColumnByFieldName("ItemName").VisibleIndex = 3;
            this.gridView1.Columns.ColumnByFieldName("ItemId").VisibleIndex = 4;
            this.gridView1.Columns.ColumnByFieldName("Cat1").VisibleIndex = 5;
            this.gridView1.Columns.ColumnByFieldName("Cat2").VisibleIndex = 6;
            this.gridView1.Columns.ColumnByFieldName("Cat3").VisibleIndex = 7;
            this.gridView1.Columns.ColumnByFieldName("Cat4").VisibleIndex = 8;
            this.gridView1.Columns.ColumnByFieldName("Cat5").VisibleIndex = 9;
            this.gridView1.Columns.ColumnByFieldName("Cat6").VisibleIndex = 10;
            this.gridView1.Columns.ColumnByFieldName("Desc1").VisibleIndex = 13;
            this.gridView1.Columns.ColumnByFieldName("Desc2").VisibleIndex = 14;
            this.gridView1.Columns.ColumnByFieldName("Desc3").VisibleIndex = 15;
            this.gridView1.Columns.ColumnByFieldName("Desc4").VisibleIndex = 16;
            this.gridView1.Columns.ColumnByFieldName("Desc5").VisibleIndex = 17;
            this.gridView1.Columns.ColumnByFieldName("Desc6").VisibleIndex = 18;

            // SearchString is the column the find filter matches. It stays in the view but is
            // given a width of 1.
            this.gridView1.Columns.ColumnByFieldName("SearchString").VisibleIndex = 19;

            // The three pinned columns stay on the left while the wide grid scrolls sideways.
            this.gridView1.Columns.ColumnByFieldName("Barcode").Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
            this.gridView1.Columns.ColumnByFieldName("RSP").Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
            this.gridView1.Columns.ColumnByFieldName("MRP").Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;

            // The custom pattern shows up to two decimals and drops trailing zeros: 12.50 shows as
            // "12.5", 100 as "100" and 3.456 as "3.46".
            this.gridView1.Columns.ColumnByFieldName("MRP").DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gridView1.Columns.ColumnByFieldName("MRP").DisplayFormat.FormatString = "########.##";            
            this.gridView1.Columns.ColumnByFieldName("RSP").DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gridView1.Columns.ColumnByFieldName("RSP").DisplayFormat.FormatString = "########.##";



            this.gridView1.Columns.ColumnByFieldName("Barcode").Width = 80;
            this.gridView1.Columns.ColumnByFieldName("RSP").Width = 60;
            this.gridView1.Columns.ColumnByFieldName("MRP").Width = 60;
            this.gridView1.Columns.ColumnByFieldName("ItemName").Width = 250;
            this.gridView1.Columns.ColumnByFieldName("ItemId").Width = 80;
            this.gridView1.Columns.ColumnByFieldName("Cat1").Width = 80;
            this.gridView1.Columns.ColumnByFieldName("Cat2").Width = 80;
            this.gridView1.Columns.ColumnByFieldName("Cat3").Width = 80;
            this.gridView1.Columns.ColumnByFieldName("Cat4").Width = 80;
            this.gridView1.Columns.ColumnByFieldName("Cat5").Width = 80;
            this.gridView1.Columns.ColumnByFieldName("Cat6").Width = 80;
            this.gridView1.Columns.ColumnByFieldName("Desc1").Width = 80;
            this.gridView1.Columns.ColumnByFieldName("Desc2").Width = 80;
            this.gridView1.Columns.ColumnByFieldName("Desc3").Width = 80;
            this.gridView1.Columns.ColumnByFieldName("Desc4").Width = 80;
            this.gridView1.Columns.ColumnByFieldName("Desc5").Width = 80;
            this.gridView1.Columns.ColumnByFieldName("Desc6").Width = 80;
            this.gridView1.Columns.ColumnByFieldName("SearchString").Width = 1;


            
          // The button caption and enabled state follow the model's BtnSelect_Text and
          // AllowAddItemEnabled properties. The view's DisplayName follows the model's
          // DisplayName.
          WindowsHelper.AddDataBinding(this.btnSelect, _pmodel, "Text", "BtnSelect_Text");
          WindowsHelper.AddDataBinding(this.btnSelect, _pmodel, "Enabled", "AllowAddItemEnabled");
          WindowsHelper.AddDataBinding(this, _pmodel, "DisplayName", "DisplayName");
        }




        /// <summary>
        /// Both radio buttons share this handler, so one switch raises it twice, once for the
        /// button losing its check and once for the one gaining it. Each call reads the current
        /// state, so the last one wins.
        /// </summary>
        private void rbtnItemSearchMode_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnNormalSearch.Checked)
            {
                // The setting is removed before it is added, which overwrites any earlier value.
                _mode = "N";
                if (VeldeBex.AppContext.HasSettings<string>("ItemSearchMode"))
                {
                    VeldeBex.AppContext.RemoveSetting<string>("ItemSearchMode");
                }
                VeldeBex.AppContext.AddSetting<string>("ItemSearchMode", _mode);
            }
            else if (rbtnDynamicSearch.Checked)
            {
                _mode = "D";
                // Runs the query handler at once with throwaway args, so text already in txtFind
                // that matches exactly one item adds that item immediately.
                this.linqInstantFeedbackSource1_GetQueryable(this, new GetQueryableEventArgs());
                if (VeldeBex.AppContext.HasSettings<string>("ItemSearchMode"))
                {
                    VeldeBex.AppContext.RemoveSetting<string>("ItemSearchMode");
                }
                VeldeBex.AppContext.AddSetting<string>("ItemSearchMode", _mode);
            }
            
        }

        /// <summary>
        /// Releases the bindings and disposes the presentation model when the view closes.
        /// </summary>
        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        protected override void ViewPart_Showing()
        {
            try
            {
                // Drawing of the parent form is suspended so the resize is not painted in steps.
                // The finally block resumes it even if ExpandView throws.
                WindowsHelper.SuspendDrawing(this.ParentForm);

                if (VeldeBex.AppContext.HasSettings<bool>("TaskpadExpandedManually"))
                {
                    // Expands to a width of 525 and keeps the current height.
                    _pmodel.ExpandView(new Size(525, this.Height));
                }
            }
            finally
            {
                WindowsHelper.ResumeDrawing(this.ParentForm);
            }
        }

        protected override void Register_Regions()
        {
        }

        protected override void Unregister_Regions()
        {
        }

        protected override void Register_Actions()
        {
        }

        /// <summary>
        /// Escape closes the view. Enter adds the focused item when the grid is active and
        /// otherwise sends Tab to move to the next control.
        /// </summary>
        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                btnCancel_Click(this.btnClose, EventArgs.Empty);
            }
            else if (e.KeyCode == Keys.Return)
            {
                if (this.ActiveControl == this.gridControl1)
                    this.btnSelect.PerformClick();
                else
                SendKeys.Send("{TAB}");
            }
           
        }

        /// <summary>
        /// Disposes the context that the query handler stored in e.Tag. Every branch that sets a
        /// queryable source also sets the tag, so the cast expects a data context. When it is the
        /// field dc, the field is cleared so the next search makes a new one.
        /// </summary>
        private void linqInstantFeedbackSource1_DismissQueryable(object sender, GetQueryableEventArgs e)
        {
              ((POSItemListDataContext)e.Tag).Dispose();
              if (e.Tag == dc) dc = null;
        }


        /// <summary>
        /// "N" mode returns the whole Items table, and narrowing comes only from the grid's find
        /// filter. "D" mode also filters the query and may add an item directly.
        /// </summary>
        private void linqInstantFeedbackSource1_GetQueryable(object sender, GetQueryableEventArgs e)
        {
            if (_mode == "N")
            {
                // A fresh local context for each request. Storing it in e.Tag lets the dismiss
                // handler dispose it.
                POSItemListDataContext dc = new POSItemListDataContext(VeldeBex.AppContext.ConnectionString);
                dc.CommandTimeout = VeldeBex.DBValueToCLRConverter.ToInt(appTransactionTimeOut, 300);
                e.QueryableSource = dc.Items;
                e.Tag = dc;
            }
            if (_mode == "D")
            {
                search = "";
                // Joins the words with spaces removed; this value is tested only for emptiness.
                // Input "  " trims to "", so the empty branch returns every item.
                string[] ss = txtFind.Text.Trim().Split(' ');
                foreach (var s in ss)
                    search += s.Trim();
                
                string searchstring = txtFind.Text.Trim();
                if (searchstring == "")
                {
                    POSItemListDataContext dc = new POSItemListDataContext(VeldeBex.AppContext.ConnectionString);
                    dc.CommandTimeout = VeldeBex.DBValueToCLRConverter.ToInt(appTransactionTimeOut, 300);
                    e.QueryableSource = dc.Items;
                    e.Tag = dc;
                }
                else
                {
                    // The non-empty branch reuses the field dc, not a new local, so repeated
                    // searches share one context until it is dismissed. That same context is
                    // handed out in e.Tag, which the dismiss handler casts, disposes and clears.
                    if (dc == null)
                    {
                        dc = new POSItemListDataContext(VeldeBex.AppContext.ConnectionString);
                    }
                    dc.CommandTimeout = VeldeBex.DBValueToCLRConverter.ToInt(appTransactionTimeOut, 300);
                    if (string.IsNullOrEmpty(search))
                        e.QueryableSource = dc.Items;
                    else
                    {
                        // The match compares both sides in lower case, so "COLA" and "cola" find
                        // the same rows. The display query and the count run as separate queries.
                        e.QueryableSource = dc.Items.Where(a => a.SearchString.ToLower().Contains(searchstring.ToLower()));
                        SearchedItemCount = dc.Items.Where(a => a.SearchString.ToLower().Contains(searchstring.ToLower())).Count(); 

                        // For example, "cola" matching one item adds it to the bill and clears the
                        // box. Two or more matches only filter the grid.
                        if (SearchedItemCount == 1)
                        {

                            Item objItem = (Item)dc.Items.Where(a => a.SearchString.ToLower().Contains(searchstring.ToLower())).Select(o => o).FirstOrDefault();
                            AddItem(objItem);
                            this.ClearFind();
                        }
                    }
                    e.Tag = dc;
                }
            }

            
        }





        #region  _pmodel event handlers

        /// <summary>
        /// Reapplies the grid setup and bindings whenever the model reports its bindings changed.
        /// </summary>
        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        #endregion

        /// <summary>
        /// Closes this view by removing it from its host region under its registered name.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            HostRegion.RemoveView(RegisteredName);
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {            
            // The focused row comes back as null when no row is focused or the row is not an Item,
            // and nothing is added.
            Item item = this.gridView1.GetFocusedRow() as Item;
            if (item == null) return;
                
                    AddItem(item);
        }

        /// <summary>
        /// The grid's current size is passed to the model's ExpandView. Errors go to the
        /// "WinFormUIPolicy" exception policy and are rethrown only when it asks. Focus returns to
        /// the find box in every case.
        /// </summary>
        private void btnExpand_Click(object sender, EventArgs e)
        {
            try
            {
                WindowsHelper.SuspendDrawing(this.ParentForm);

                _pmodel.ExpandView(this.gridControl1.Size);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");

                if (rethrow) throw;
            }
            finally
            {
                WindowsHelper.ResumeDrawing(this.ParentForm);

                this.txtFind.Focus();
            }
        }

        /// <summary>
        /// Same pattern as expand: drawing is suspended, the policy handles errors, and focus
        /// returns to the find box.
        /// </summary>
        private void btnRestore_Click(object sender, EventArgs e)
        {
            try
            {
                WindowsHelper.SuspendDrawing(this.ParentForm);

                _pmodel.RestoreView();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");

                if (rethrow) throw;
            }
            finally
            {
                WindowsHelper.ResumeDrawing(this.ParentForm);

                this.txtFind.Focus();
            }
        }

        private void ExtendLastColumn()
        {
            
        }

        /// <summary>
        /// Ctrl+F from the grid jumps to the find box. The exact modifier check means Ctrl+Shift+F
        /// is not caught.
        /// </summary>
        private void gridControl1_ProcessGridKey(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F && e.Modifiers == Keys.Control)
            {
                this.txtFind.Focus();
                e.Handled = true;
            }
        }

        /// <summary>
        /// The Down arrow in the find box moves focus into the grid so results can be browsed by
        /// keyboard.
        /// </summary>
        private void txtFind_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                this.gridControl1.Focus();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Raised only after the one-second buffer set in the constructor.
        /// </summary>
        private void txtFind_EditValueChanged(object sender, EventArgs e)
        {
            this.PerformFind();
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            this.PerformFind();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            this.ClearFind();
        }

        /// <summary>
        /// Hands the item to the model and then clears the search. If AddItem throws, ClearFind is
        /// skipped and the exception policy decides whether to rethrow.
        /// </summary>
        private void AddItem(Item item)
        {
            try
            {              
                _pmodel.AddItem(item);
                ClearFind();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// Opens a modal stock dialog for the focused item's barcode. After it closes, the control
        /// is unloaded from the form and then the form and presenter are disposed.
        /// </summary>
        private void btnViewStock_Click(object sender, EventArgs e)
        {
            try
            {
                Item item = this.gridView1.GetFocusedRow() as Item;
                if (item == null) return;

                ItemCompositeStockPresenter pmodel = new ItemCompositeStockPresenter();
                pmodel.ShowLocalStock(item.Barcode);

                Form frm = WindowsHelper.LoadControlInForm(pmodel.UI, "Item Stock Information", true);
                frm.ShowDialog();
                WindowsHelper.UnloadControlFromForm(frm, pmodel.UI);
                frm.Dispose();
                pmodel.Dispose();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");

                if (rethrow) throw;
            }
        }

        /// <summary>
        /// Opens the barcode import dialog modally, not tied to any selected item, and cleans up in
        /// the same order as the stock dialog.
        /// </summary>
        private void btnImportBarcode_Click(object sender, EventArgs e)
        {
            try
            {
                ImportBarcodePresenter pmodel = new ImportBarcodePresenter();
                Form frm = WindowsHelper.LoadControlInForm(pmodel.UI, "Import Barcode", true);

                frm.ShowDialog();
                WindowsHelper.UnloadControlFromForm(frm, pmodel.UI);
                frm.Dispose();
                pmodel.Dispose();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");

                if (rethrow) throw;
            }
        }

        /// <summary>
        /// Each space-separated word is quoted and the parts are joined with '+'. For example "red
        /// shirt" becomes "\"red\"+\"shirt\"". The query handler then re-runs so "D" mode can add a
        /// single match.
        /// </summary>
        private void PerformFind()
        {
                search = "";
                string[] ss = txtFind.Text.Trim().Split(' ');
                foreach (var s in ss)
                    search += "\"" + s.Trim() + "\"+";

                search = search.TrimEnd('+');
                this.gridView1.ApplyFindFilter(search);
                this.linqInstantFeedbackSource1_GetQueryable(this, new GetQueryableEventArgs());
                this.gridControl1.DataSource = linqInstantFeedbackSource1; 
                this.txtFind.Focus();
        }

        /// <summary>
        /// Empties the find filter, moves to the first row and resets the text, leaving the box
        /// focused for the next search.
        /// </summary>
        private void ClearFind()
        {            
            this.gridView1.ApplyFindFilter("");
            this.gridView1.MoveFirst();
           
            this.txtFind.ResetText();
            this.txtFind.Focus();
            
        }

        /// <summary>
        /// Adds the only remaining row through the Add To Bill button when the grid holds exactly
        /// one data row. More or fewer rows are ignored.
        /// </summary>
        private void HandleItemFilterChanged(object sender, VeldeBex.EventBroker.GlobalEventArgs e)
        {
            if (this.gridView1.DataRowCount == 1)
            {               
              this.btnSelect.PerformClick();
            }
            

        }

        /// <summary>
        /// Asks the model to show the focused item's image, then clears the search. With no focused
        /// item it does nothing.
        /// </summary>
        private void btnViewImage_Click(object sender, EventArgs e)
        {
            try
            {
                Item item = this.gridView1.GetFocusedRow() as Item;
                if (item == null) return;

                _pmodel.ViewImage(item);
                this.ClearFind();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");

                if (rethrow) throw;
            }
        }

    }
}
