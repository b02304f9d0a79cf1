/*
 * Runs the invoice screen of the point of sale as a view over an InvoicePresentation model, which
 * holds every value the screen shows. When the model raises DataBindingChanged, SetDataBinding
 * binds the labels, the barcode box, the function buttons, the item grid and the splitter width to
 * it. Scanned barcodes, F2–F8 keys, Ctrl+digit shortcuts and the bottom pad buttons all lead to
 * methods that call the model and then close the shared popup container. Five per-row buttons live
 * inside the item grid; when a row is selected, added or deleted they are moved onto the enlarged
 * current row. Closing the view unbinds everything and disposes the model, so nothing here may
 * touch _pmodel afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using VeldeBex.Windows.Forms.Composite;
using C1.Win.C1Sizer;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Controls;
using VeldeBex.EventBroker;

using IXLEDEX.POS.Invoice.UI.WinForm;
using IXLEDEX.POS.Invoice.UI.WinForm.Presentation;
using VeldeBex;
using Common.ItemScan.UI.WinForm;
using Common.Types.ItemScan;
using NPOS.Types;
using VeldeBex.Security;
using RFIDReader.UI.WinForm;
using IXLEDEX.Security;

namespace IXLEDEX.POS.Invoice.UI.WinForm
{
	public partial class Invoice : ViewPart
	{
		
		/// <summary>
		/// Set on the first ViewPart_Showing. Until then it is null, and DisplayItemRowButtons
		/// skips the drawing suspend and resume.
		/// </summary>
		private Form parentForm;
        /// <summary>
        /// Action views for the F2–F7 popups, resolved once in the constructor and handed out by
        /// GetMappedView.
        /// </summary>
        private ItemActions _itemActionsView;
        private CustomerActions _customerActionsView;
        private InvoiceActions _invoiceActionsView;
        private TaskActions _taskActionsView;
        private ToolsActions _toolsActionsView;
        private ReturnActions _returnActionsView;
        /// <summary>
        /// The task pad view added to the TaskPad region in Register_Regions under the name
        /// "TaskPad".
        /// </summary>
        private TaskPad1x10 _userTaskPad;
        /// <summary>
        /// Detail views for the three bottom panels; each is resolved again on every click of its
        /// detail button.
        /// </summary>
        private AmountDetailUI _amountDetailView;
        private CustomerDetails _customerView;
        private TerminalDetails _terminalView;

        TaskPad1x10 _taskPad1X10View;
        OnScreenKeyboard keyBoard;
        /// <summary>
        /// The TaskPad region hosted by panelLeftMiddle; its active view decides the splitter
        /// width.
        /// </summary>
        private VeldeBex.Windows.Forms.Composite.Region _taskPadRegion;
        
        private InvoicePresentation _pmodel;
        /// <summary>
        /// Registered with the application event broker as the "SliderControlToggle" publisher;
        /// btnSlide and Ctrl+Right raise it.
        /// </summary>
        public event EventHandler<GlobalEventArgs> SliderControlToggle;

        private void OnSliderControlToggle(object sender, GlobalEventArgs e)
        {
            // Raises only when a subscriber is attached, so a click with no listeners does
            // nothing.
            if (SliderControlToggle != null) SliderControlToggle(sender, e);
        }

        /// <summary>
        /// The model may be null; BindToPresentationModel and UnbindFromPresentationModel then
        /// return at once, but many handlers dereference _pmodel directly.
        /// </summary>
        public Invoice(InvoicePresentation pmodel)
        {
            // Must run first, because every designer control used below, such as txtBarcode and
            // flexPOSBillItems, is created here.
            InitializeComponent();
            _pmodel = pmodel;
            this.InitialFocus = txtBarcode;

            pauseForm = new PauseEntry();
            pauseForm.StartPosition = FormStartPosition.CenterParent;

            // Each action view is resolved with this control passed as the "invoiceUI" constructor
            // argument, so the view can call the internal handler methods of this class.
            _itemActionsView = Unity.Instance.Resolve<ItemActions>(new ParameterOverride("invoiceUI", this));
            _customerActionsView = Unity.Instance.Resolve<CustomerActions>(new ParameterOverride("invoiceUI", this));
            _invoiceActionsView = Unity.Instance.Resolve<InvoiceActions>(new ParameterOverride("invoiceUI", this));
            _taskActionsView = Unity.Instance.Resolve<TaskActions>(new ParameterOverride("invoiceUI", this));
            _toolsActionsView = Unity.Instance.Resolve<ToolsActions>(new ParameterOverride("invoiceUI", this));
            _returnActionsView = Unity.Instance.Resolve<ReturnActions>(new ParameterOverride("invoiceUI", this));
            _taskPad1X10View = Unity.Instance.Resolve<TaskPad1x10>(new ParameterOverride("invoiceUI", this));

            // The five row buttons start hidden; DisplayItemRowButtons shows and places them once
            // a data row is current.
            itemDiscountButton = new ItemDiscountButton();
            itemEditPriceButton = new ItemEditPriceButton();
            itemEditQuantityButton = new ItemEditQuantityButton();
            itemRemoveButton = new ItemRemoveButton();
            itemSaleReturnButton = new ItemSaleReturnButton();

            itemDiscountButton.Visible = false;
            itemEditPriceButton.Visible = false;
            itemEditQuantityButton.Visible = false;
            itemRemoveButton.Visible = false;
            itemSaleReturnButton.Visible = false;

            // Clicks are wired on the inner Button of each wrapper; the wrappers themselves are
            // what get positioned and hidden.
            itemRemoveButton.Button.Click += new EventHandler(itemRemoveButton_Click);
            itemEditPriceButton.Button.Click += new EventHandler(itemEditPriceButton_Click);
            itemEditQuantityButton.Button.Click += new EventHandler(itemEditQuantityButton_Click);
            itemDiscountButton.Button.Click += new EventHandler(itemDiscountButton_Click);
            itemSaleReturnButton.Button.Click += new EventHandler(itemSaleReturnButton_Click);

            // Adding them as child controls of the grid puts them in the grid's own client
            // coordinates, which are the coordinates GetCellRect returns.
            flexPOSBillItems.Controls.Add(itemRemoveButton);
            flexPOSBillItems.Controls.Add(itemSaleReturnButton);
            flexPOSBillItems.Controls.Add(itemEditQuantityButton);
            flexPOSBillItems.Controls.Add(itemEditPriceButton);
            flexPOSBillItems.Controls.Add(itemDiscountButton);
            
            flexPOSBillItems.ScrollOptions = C1.Win.C1FlexGrid.ScrollFlags.DelayedScroll;

            flexPOSBillItems.AfterDataRefresh += new ListChangedEventHandler(flexPOSBillItems_AfterDataRefresh);
            flexPOSBillItems.AfterRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(flexPOSBillItems_AfterRowColChange);
            flexPOSBillItems.MouseWheel += new MouseEventHandler(flexPOSBillItems_MouseWheel);
            // The grid draws no scroll bars of its own; moving the current row is left to the
            // mouse-wheel handler and the Up/Down keys.
            flexPOSBillItems.ScrollBars = ScrollBars.None;
            // Word wrap lets the text use the extra height when a row is enlarged to 80 pixels.
            flexPOSBillItems.Styles.Normal.WordWrap = true;

            ApplicationEventBroker.Instance.RegisterPublisher("SliderControlToggle", this, "SliderControlToggle");
            ApplicationEventBroker.Instance.RegisterSubscriber("ItemSelectionChanged", new EventHandler<GlobalEventArgs>(HandleItemSelectionChanged));
            // No bindings are made here; the first SetDataBinding runs only when the model raises
            // DataBindingChanged.
            BindToPresentationModel();
        }

        private void BindToPresentationModel()
		{
			// Returns quietly with no model, which leaves the screen unbound.
			if(_pmodel == null) return;
			
			_pmodel.DataBindingChanged += this._pmodel_DataBindingChanged;

		}
		
		private void UnbindFromPresentationModel()
		{
            // A null model means the view is already unbound, so a second call does nothing.
            if (_pmodel == null) return;
			
			ApplicationEventBroker.Instance.UnregisterPublisher("SliderControlToggle", this, "SliderControlToggle");
			ApplicationEventBroker.Instance.UnregisterSubscriber("ItemSelectionChanged", new EventHandler<GlobalEventArgs>(HandleItemSelectionChanged));

			// Detaching DataBindingChanged before clearing the bindings keeps a late notification
			// from running SetDataBinding against a model that is about to be disposed.
			_pmodel.DataBindingChanged -= this._pmodel_DataBindingChanged;
			WindowsHelper.ClearDataBinding(this);

			// The view owns the model: it is disposed here and the field set to null, so any later
			// call through _pmodel fails.
			_pmodel.Dispose();
			_pmodel = null;
		}
		
		
		/// <summary>
		/// Can run many times, once per DataBindingChanged. It first hides the row buttons and
		/// clears every binding, because adding a second binding to the same control property
		/// throws in WinForms.
		/// </summary>
		private void SetDataBinding()
		{
			itemDiscountButton.Visible = false;
			itemEditPriceButton.Visible = false ;
			itemEditQuantityButton.Visible = false ;
			itemRemoveButton.Visible = false;
			itemSaleReturnButton.Visible = false;
						
			WindowsHelper.ClearDataBinding(this);
			
            // OnPropertyChanged pushes each keystroke into the model's BarCode, so the model
            // already holds the full text when Enter calls AddItem.
            txtBarcode.DataBindings.Add("Text", _pmodel, "BarCode", true, DataSourceUpdateMode.OnPropertyChanged);

            // Rebinding replaces the grid's rows and columns, which is why the column indexes are
            // looked up again below.
            flexPOSBillItems.SetDataBinding(_pmodel.POSBillItems, "");

            flexPOSBillItems.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Custom;
            flexPOSBillItems.Styles.Normal.Border.Color = Color.LightGray;
            flexPOSBillItems.Styles.Highlight.BackColor = Color.Cornsilk;
            flexPOSBillItems.Styles.Highlight.ForeColor = Color.Black;
            flexPOSBillItems.Styles.Highlight.Font =
                new Font(flexPOSBillItems.Styles.Highlight.Font, FontStyle.Bold);
            flexPOSBillItems.Styles.Highlight.Border.Color =
                flexPOSBillItems.Styles.Normal.Border.Color;

            // Row 0 is the grid's first fixed row; it gets its own back color apart from the data
            // rows.
            flexPOSBillItems.Rows[0].StyleNew.BackColor = Color.FromArgb(245, 206, 129);

            lblSaleQty.DataBindings.Add("Text", _pmodel, "SaleQty");
            lblReturnQty.DataBindings.Add("Text", _pmodel, "ReturnQty");
            lblInvoiceAmount.DataBindings.Add("Text", _pmodel, "NetPayable");

            lblCustomerName.DataBindings.Add("Text", _pmodel, "Customer.CustomerName");
            lblCardno.DataBindings.Add("Text", _pmodel, "CardNo");
            lblCustomerMobile.DataBindings.Add("Text", _pmodel, "Customer.Mobile");
            lblCustomerEmail.DataBindings.Add("Text", _pmodel, "Customer.EMail");
            
            lblTerminalName.DataBindings.Add("Text", _pmodel, "TerminalName");
            lblCashierName.DataBindings.Add("Text", _pmodel, "CashierName");
            lblBillsOnHold.DataBindings.Add("Text", _pmodel, "BillsOnHold");
            lblLoginTime.DataBindings.Add("Text", _pmodel, "CurrentDate");

            lblItemBarcode.DataBindings.Add("Text", _pmodel, "LineItemBarcode");
            lblSalesPerson.DataBindings.Add("Text", _pmodel, "ItemSalesPerson");
            lblMDiscountAmt.DataBindings.Add("Text", _pmodel, "MDiscountAmt");
            lblGroupDisplay.DataBindings.Add("Text", _pmodel, "ItemGroupDisplay");
            lblPromoApplied.DataBindings.Add("Text", _pmodel, "AppliedItemLevelPromotion");
            lblRSP.DataBindings.Add("Text", _pmodel, "LineLevelItemRSPFormatted");

			ControlPadButton1.DataBindings.Add("Text", _pmodel,"Button1_Text");
			ControlPadButton2.DataBindings.Add("Text", _pmodel,"Button2_Text");
			ControlPadButton3.DataBindings.Add("Text", _pmodel,"Button3_Text");
			ControlPadButton4.DataBindings.Add("Text", _pmodel,"Button4_Text");
			ControlPadButton5.DataBindings.Add("Text", _pmodel,"Button5_Text");
			ControlPadButton6.DataBindings.Add("Text", _pmodel,"Button6_Text");
			ControlPadButton7.DataBindings.Add("Text", _pmodel,"Button7_Text");
			
			
			// ControlPadButton5 gets no Enabled binding here, so it stays as the designer set it,
			// which is disabled.
			ControlPadButton1.DataBindings.Add("Enabled", _pmodel,"FunctionButtonsEnabled");
			ControlPadButton2.DataBindings.Add("Enabled", _pmodel,"FunctionButtonsEnabled");
			ControlPadButton3.DataBindings.Add("Enabled", _pmodel,"FunctionButtonsEnabled");
			ControlPadButton4.DataBindings.Add("Enabled", _pmodel,"FunctionButtonsEnabled");
			ControlPadButton6.DataBindings.Add("Enabled", _pmodel,"FunctionButtonsEnabled");
			ControlPadButton7.DataBindings.Add("Enabled", _pmodel,"FunctionButtonsEnabled");
			
			// The barcode box shares the flag with the function buttons, so scanning and the pad
			// are enabled and disabled together.
			txtBarcode.DataBindings.Add("Enabled", _pmodel, "FunctionButtonsEnabled");
			// The sale/return control is gated twice: the wrapper by SaleReturnButtonEnabled and,
			// further down, its inner Button by ItemReturnEnabled.
			itemSaleReturnButton.DataBindings.Add("Enabled", _pmodel, "SaleReturnButtonEnabled");
			

            // Columns are found by their bound property names, so the bound list must expose
            // SerialNo, ItemName, IDiscountDisplay, Qty and ESP. The remove and sale/return
            // buttons share the ItemName column and are laid out side by side in it.
            itemSerialNoColumnIndex = flexPOSBillItems.Cols["SerialNo"].Index;
            itemRemoveButtonColumnIndex = flexPOSBillItems.Cols["ItemName"].Index;
            itemSaleReturnButtonColumnIndex = flexPOSBillItems.Cols["ItemName"].Index;
            itemDiscountButtonColumnIndex = flexPOSBillItems.Cols["IDiscountDisplay"].Index;
            itemEditQuantityButtonColumnIndex = flexPOSBillItems.Cols["Qty"].Index;
            itemEditPriceButtonColumnIndex = flexPOSBillItems.Cols["ESP"].Index;

            foreach (C1.Win.C1FlexGrid.Column col in flexPOSBillItems.Cols)
            {
                // Top alignment keeps cell text on the first line when the selected row grows to
                // 80 pixels, leaving the space below for the row buttons.
                col.StyleNew.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.GeneralTop;
            }

            // Unlike the others, the remove button is bound on its wrapper control rather than on
            // its inner Button.
            itemRemoveButton.DataBindings.Add("Enabled", _pmodel, "ItemRemoveEnabled");
            itemSaleReturnButton.Button.DataBindings.Add("Enabled", _pmodel, "ItemReturnEnabled");
            itemDiscountButton.Button.DataBindings.Add("Enabled", _pmodel, "ItemDiscountEnabled");
            itemEditPriceButton.Button.DataBindings.Add("Enabled", _pmodel, "ItemEditPriceEnabled");
            itemEditQuantityButton.Button.DataBindings.Add("Enabled", _pmodel, "ItemEditQtyEnabled");

            // The model controls the task pad width: SetTaskPadWidth calls elsewhere reach the
            // split container through this binding.
            splitContainer1.DataBindings.Add("SplitterDistance", _pmodel, "TaskpadWidth");

            DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }
		
        /// <summary>
        /// Clears and re-adds the Enabled bindings of the five inner buttons, so each one reads the
        /// current model value again. Here the remove button is bound on its inner Button, whereas
        /// SetDataBinding binds its wrapper.
        /// </summary>
        private void ResetItemLevelRowButtonStates()
        {
            itemRemoveButton.Button.DataBindings.Clear();
            itemSaleReturnButton.Button.DataBindings.Clear();
            itemDiscountButton.Button.DataBindings.Clear();
            itemEditPriceButton.Button.DataBindings.Clear();
            itemEditQuantityButton.Button.DataBindings.Clear();

            itemRemoveButton.Button.DataBindings.Add("Enabled", _pmodel, "ItemRemoveEnabled");
            itemSaleReturnButton.Button.DataBindings.Add("Enabled", _pmodel, "ItemReturnEnabled");
            itemDiscountButton.Button.DataBindings.Add("Enabled", _pmodel, "ItemDiscountEnabled");
            itemEditPriceButton.Button.DataBindings.Add("Enabled", _pmodel, "ItemEditPriceEnabled");
            itemEditQuantityButton.Button.DataBindings.Add("Enabled", _pmodel, "ItemEditQtyEnabled");

        }

        /// <summary>
        /// callerButtonLocation is relative to c1SizerBottom, which is the parent of the pad
        /// buttons. Moving it up by the view's height puts the popup's bottom edge at the top of
        /// the button. For example, a button at (76,4) whose sizer sits at screen (0,600), with a
        /// view 200 high, gives the screen point (76,404).
        /// </summary>
        private void ShowActionPopup(Point callerButtonLocation, ViewPart view)
        {
            // Nothing opens while the model has the function buttons disabled; the F keys are then
            // inert too.
            if (_pmodel.FunctionButtonsEnabled == false) return;

            Point formLocation = this.c1SizerBottom.PointToScreen(callerButtonLocation);
            formLocation.Y -= view.Height;

            // Any popup already open is closed first, so pressing another F key replaces the popup
            // rather than stacking one.
            if (ultraPopupControlContainer1.IsDisplayed) ultraPopupControlContainer1.Close();
            ultraPopupControlContainer1.PopupControl = view;
            ultraPopupControlContainer1.Show(this.ParentForm, formLocation);
            view.Focus();
        }

        #region Event Handling Methods (Component/Composite Events)

        /// <summary>
        /// Grid column indexes, filled in by SetDataBinding and used to place each row button in
        /// its cell.
        /// </summary>
        int itemSerialNoColumnIndex;
        int itemRemoveButtonColumnIndex;
        int itemDiscountButtonColumnIndex;
        int itemEditQuantityButtonColumnIndex;
        int itemEditPriceButtonColumnIndex;
        int itemSaleReturnButtonColumnIndex;

        ItemDiscountButton itemDiscountButton;
        ItemEditPriceButton itemEditPriceButton;
        ItemEditQuantityButton itemEditQuantityButton;
        ItemRemoveButton itemRemoveButton;
        ItemSaleReturnButton itemSaleReturnButton;

        /// <summary>
        /// Grid row that currently shows the buttons at enlarged height. 0 means none, because row
        /// 0 is a fixed row and is never passed here.
        /// </summary>
        int lastDisplayedButtonRow = 0;
        int _selectedItemSerial = 0;
        PauseEntry pauseForm;


        /// <summary>
        /// Shrinks the previously enlarged row back to the default height, grows the given row to
        /// 80 pixels, and makes it the current, selected row. Each button is then placed 35 pixels
        /// below the top of its cell and centred across it. A button is hidden when its cell has no
        /// size or lies outside the grid's visible client area. Drawing of the parent form is
        /// suspended throughout and resumed in finally.
        /// </summary>
        private void DisplayItemRowButtons(int row)
        {
            try
            {
                if (parentForm != null) WindowsHelper.SuspendDrawing(parentForm);

                // The fixed-count check keeps a deleted last row from being indexed. With 1 fixed
                // row and lastDisplayedButtonRow 3, Rows.Count must be at least 4, meaning row 3
                // still exists.
                if (lastDisplayedButtonRow > 0)
                {
                    // Need to ensure we are not attempting to reset the height of a row that has
                    // been deleted (due to a remove item action).
                    if (flexPOSBillItems.Rows.Count >= lastDisplayedButtonRow + flexPOSBillItems.Rows.Fixed)
                    {
                        flexPOSBillItems.Rows[lastDisplayedButtonRow].HeightDisplay = flexPOSBillItems.Rows.DefaultSize;
                    }
                }

                // 80 pixels leaves room under the cell text for buttons placed 35 pixels down.
                flexPOSBillItems.Rows[row].HeightDisplay = 80;
                flexPOSBillItems.Row = row;
                flexPOSBillItems.Rows[flexPOSBillItems.Row].Selected = true ; 
                lastDisplayedButtonRow = row;

                Rectangle cellRect;

                // This is the only lookup that passes true; the later ones pass false.
                cellRect = flexPOSBillItems.GetCellRect(row, itemDiscountButtonColumnIndex, true);

                if (cellRect.Width <= 0 || cellRect.Height <= 0 ||
                    !(cellRect.IntersectsWith(flexPOSBillItems.ClientRectangle)))
                {
                    itemDiscountButton.Visible = false;
                }
                else
                {
                    itemDiscountButton.Top = cellRect.Top + 35;
                    // Horizontal centring, for example a 100-wide cell at left 300 with a 60-wide
                    // button gives Left = 300 + 20 = 320.
                    itemDiscountButton.Left = cellRect.Left + ((cellRect.Width - itemDiscountButton.Width) / 2);
                    itemDiscountButton.Visible = true;
                }

                cellRect = flexPOSBillItems.GetCellRect(row, itemEditPriceButtonColumnIndex, false);

                if (cellRect.Width <= 0 || cellRect.Height <= 0 ||
                    !(cellRect.IntersectsWith(flexPOSBillItems.ClientRectangle)))
                {
                    itemEditPriceButton.Visible = false;
                }
                else
                {
                    itemEditPriceButton.Top = cellRect.Top + 35;
                    itemEditPriceButton.Left = cellRect.Left + ((cellRect.Width - itemEditPriceButton.Width) / 2);
                    itemEditPriceButton.Visible = true;
                }

                cellRect = flexPOSBillItems.GetCellRect(row, itemEditQuantityButtonColumnIndex, false);

                if (cellRect.Width <= 0 || cellRect.Height <= 0 ||
                    !(cellRect.IntersectsWith(flexPOSBillItems.ClientRectangle)))
                {
                    itemEditQuantityButton.Visible = false;
                }
                else
                {
                    itemEditQuantityButton.Top = cellRect.Top + 35;
                    itemEditQuantityButton.Left = cellRect.Left + ((cellRect.Width - itemEditQuantityButton.Width) / 2);
                    itemEditQuantityButton.Visible = true;
                }


                cellRect = flexPOSBillItems.GetCellRect(row, itemRemoveButtonColumnIndex, false);

                if (cellRect.Width <= 0 || cellRect.Height <= 0 ||
                    !(cellRect.IntersectsWith(flexPOSBillItems.ClientRectangle)))
                {
                    itemRemoveButton.Visible = false;
                    itemSaleReturnButton.Visible = false;
                }
                else
                {
                    // Gap = 6
                    int totalButtonWidth = itemRemoveButton.Width + itemSaleReturnButton.Width + 6;
                    // Both buttons and the gap are centred as one block. For a 200-wide cell with
                    // two 60-wide buttons the block is 126 wide, the pad is 37, and the buttons
                    // start 37 and 103 pixels into the cell.
                    int padWidth = (cellRect.Width - totalButtonWidth) / 2;

                    int itemRemoveButtonLeft = cellRect.Left + padWidth;
                    int itemSaleReturnButtonLeft = itemRemoveButtonLeft + itemSaleReturnButton.Width + 6;

                    itemRemoveButton.Top = cellRect.Top + 35;
                    itemRemoveButton.Left = itemRemoveButtonLeft;
                    itemRemoveButton.Visible = true;

                    itemSaleReturnButton.Top = cellRect.Top + 35;
                    itemSaleReturnButton.Left = itemSaleReturnButtonLeft;
                    itemSaleReturnButton.Visible = true;
                }

                // A positive Qty makes the button offer "Return"; zero or negative offers "Sale".
                // The ampersand makes E the access key in both captions, and
                // itemSaleReturnButton_Click compares against these exact strings.
                if ((decimal)flexPOSBillItems[row, itemEditQuantityButtonColumnIndex] > 0)
                    itemSaleReturnButton.Button.Text = "R&eturn";
                else
                    itemSaleReturnButton.Button.Text = "Sal&e";
            }
            finally
            {
                if (parentForm != null) WindowsHelper.ResumeDrawing(parentForm);
            }
        }

        /// <summary>
        /// Reports the model's dirty flag. _pmodel is not checked for null, so this is only usable
        /// while the view is bound.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                return _pmodel.IsDirty;
            }
        }

        /// <summary>
        /// Separates the first showing, which starts a new invoice, from later showings, which only
        /// readjust the task pad width.
        /// </summary>
        bool _viewPartDisplayed = false;
        protected override void ViewPart_Showing()
        {
            try
            {
                if (!_viewPartDisplayed)
                {
                    // Captured here and not in the constructor, because the control has no form
                    // until it is shown.
                    parentForm = this.FindForm();

                    // The view named "TaskPad" was added to the region in Register_Regions, so
                    // Register_Regions must have run before this.
                    RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("TaskPad");
                    _pmodel.New();
                    
                    _viewPartDisplayed = true;
                }
                else
                {
                    // A count above 1 means another view is stacked on top of the base task pad.
                    // The splitter then takes that view's PreferredWidth, or 325, which matches
                    // the designer's Panel1MinSize and SplitterDistance.
                    if(RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ViewCount > 1) 
                    {
                        ViewPart activeView = _taskPadRegion.GetActiveView();

                        if (activeView != null)
                        {
                            if (activeView.PreferredWidth > 0)
                                _pmodel.SetTaskPadWidth(activeView.PreferredWidth);
                            else
                                _pmodel.SetTaskPadWidth(325);
                        }
                    }
                }

                txtBarcode.Focus();
            }
            catch (Exception ex)
            {
                // Exceptions go through the "WinFormUIPolicy" Enterprise Library policy, and are
                // rethrown only when the policy asks for it. Every handler below follows the same
                // pattern.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        protected override void Register_Regions()
        {
            // panelLeftMiddle, the lower part of the left split panel, hosts the task pad views.
            RegionManager.Instance.RegisterRegion(RegionNames.POSRegions.TaskPad, panelLeftMiddle);
            _userTaskPad = Unity.Instance.Resolve<TaskPad1x10>(new ParameterOverride("invoiceUI", this));
            RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(_userTaskPad, "TaskPad");

            _taskPadRegion = RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad);
            // ViewRemoved lets the screen move focus and resize the splitter whenever a stacked
            // task pad view goes away.
            _taskPadRegion.ViewRemoved += new EventHandler<GlobalEventArgs>(_taskPadRegion_ViewRemoved);
        }

        protected override void Unregister_Regions()
        {
            // Unsubscribes before the region is unregistered. This needs _taskPadRegion, which
            // Register_Regions sets.
            _taskPadRegion.ViewRemoved -= new EventHandler<GlobalEventArgs>(_taskPadRegion_ViewRemoved);
            RegionManager.Instance.UnregisterRegion(RegionNames.POSRegions.TaskPad);
        }

        protected override void Register_Actions()
        {
        }

        /// <summary>
        /// Receives key-downs from the hosting form. Every key first closes any open popup, then
        /// F2–F9 and Escape go to HandleFunctionKeyPress, Ctrl combinations go to
        /// HandleControlKeyPress, and Up/Down move the model's selection while the barcode box has
        /// focus.
        /// </summary>
        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            HandleEscapeKeyPress();

            // F9 and Escape match no case in HandleFunctionKeyPress, so for them only the popup
            // close above has any effect.
            if (e.KeyCode == Keys.F2 ||
                e.KeyCode == Keys.F3 ||
                e.KeyCode == Keys.F4 ||
                e.KeyCode == Keys.F5 ||
                e.KeyCode == Keys.F6 ||
                e.KeyCode == Keys.F7 ||
                e.KeyCode == Keys.F8 ||
                e.KeyCode == Keys.F9 ||
                e.KeyCode == Keys.Escape )
            {
                HandleFunctionKeyPress(e.KeyCode);
            }

            if (e.Control)
            {
                HandleControlKeyPress(sender, e);
            }

            // Because the grid shows no scroll bars, these arrow keys are the keyboard way to move
            // through the items while scanning.
            if (GetActiveControl() == txtBarcode)
            {
                if (e.KeyCode == Keys.Up) _pmodel.MoveUp();
                if (e.KeyCode == Keys.Down) _pmodel.MoveDown();
            }
        }

        private void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            // The broker passes the selected item's serial number as event data; it is parsed from
            // that data's text.
            _selectedItemSerial = int.Parse(e.EventData.ToString());
        }

        /// <summary>
        /// Only data rows still at default height get the buttons. Moving between columns of the
        /// already enlarged row therefore does not redo the layout.
        /// </summary>
        private void flexPOSBillItems_AfterRowColChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            if (flexPOSBillItems.Row >= flexPOSBillItems.Rows.Fixed)
            {
                if (flexPOSBillItems.Rows[flexPOSBillItems.Row].HeightDisplay == flexPOSBillItems.Rows.DefaultSize)
                {
                    DisplayItemRowButtons(flexPOSBillItems.Row);
                }
            }
        }

        /// <summary>
        /// The wheel moves the current row by one, which in turn lets AfterRowColChange move the
        /// buttons. With 1 fixed row and 4 data rows (Count 5), up stops at row 1 and down stops
        /// once Row reaches 4.
        /// </summary>
        private void flexPOSBillItems_MouseWheel(object sender, MouseEventArgs e)
        {
            if (e.Delta > 0)
            {
                if (flexPOSBillItems.Row > flexPOSBillItems.Rows.Fixed) flexPOSBillItems.Row--;
            }
            else
            {
                if (flexPOSBillItems.Row < flexPOSBillItems.Rows.Count - flexPOSBillItems.Rows.Fixed)
                    flexPOSBillItems.Row++;
            }
        }

        /// <summary>
        /// NewIndex is a list index, so Rows.Fixed is added to turn it into a grid row. With 1
        /// fixed row, a first item added at index 0 becomes row 1.
        /// </summary>
        private void flexPOSBillItems_AfterDataRefresh(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                DisplayItemRowButtons(e.NewIndex + flexPOSBillItems.Rows.Fixed);
            }

            if (e.ListChangedType == ListChangedType.ItemDeleted)
            {
                // With only fixed rows left there is no row to hold the buttons, so all five are
                // hidden.
                if (flexPOSBillItems.Rows.Count == flexPOSBillItems.Rows.Fixed)
                {
                    itemRemoveButton.Visible = false;
                    itemSaleReturnButton.Visible = false;
                    itemEditQuantityButton.Visible = false;
                    itemEditPriceButton.Visible = false;
                    itemDiscountButton.Visible = false;
                }

                // After a delete, Count - Fixed is the number of items left. Deleting the last of
                // three items leaves 2 at index 2, so nothing is redisplayed. Deleting index 0
                // redisplays the buttons on grid row 1, which now holds the next item.
                if (e.NewIndex == flexPOSBillItems.Rows.Count - flexPOSBillItems.Rows.Fixed)
                {
                }
                else
                {
                    DisplayItemRowButtons(e.NewIndex + flexPOSBillItems.Rows.Fixed);
                }
            }
        }

        /// <summary>
        /// Each time the model signals a binding change the whole screen is rebound.
        /// </summary>
        void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        #endregion

        #region Key Handling Methods (Mapped TF1 - TF12 Keys)

        /// <summary>
        /// Ctrl with a digit, on the top row or the number pad, runs a shortcut. Ctrl+1 through
        /// Ctrl+9 open the customer, return, sales person, item comment, invoice discount, invoice
        /// comment, hold, held list and reprint actions; Ctrl+0 clears the invoice. Ctrl+Right
        /// toggles the slider through btnSlide.
        /// </summary>
        public void HandleControlKeyPress(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                if (e.KeyCode == Keys.D1 || e.KeyCode == Keys.NumPad1) ShowCustomerSearchUI();
                else if (e.KeyCode == Keys.D2 || e.KeyCode == Keys.NumPad2) ShowBillSearchForReturnBillItems();
                else if (e.KeyCode == Keys.D3 || e.KeyCode == Keys.NumPad3) ShowSalesPersonListForItem();
                else if (e.KeyCode == Keys.D4 || e.KeyCode == Keys.NumPad4) ShowItemComment();
                else if (e.KeyCode == Keys.D5 || e.KeyCode == Keys.NumPad5) ShowInvoiceDiscount();
                else if (e.KeyCode == Keys.D6 || e.KeyCode == Keys.NumPad6) ShowInvoiceComment();
                else if (e.KeyCode == Keys.D7 || e.KeyCode == Keys.NumPad7) HoldBill();
                else if (e.KeyCode == Keys.D8 || e.KeyCode == Keys.NumPad8) ShowHeldBillList();
                else if (e.KeyCode == Keys.D9 || e.KeyCode == Keys.NumPad9) ShowBillSearchForReprintBill();
                else if (e.KeyCode == Keys.D0 || e.KeyCode == Keys.NumPad0) ClearInvoice();
                else if (e.KeyCode == Keys.Right) 
                {
                    // PerformClick goes through btnSlide_Click, so the keyboard and the button
                    // raise the same event.
                    this.btnSlide.PerformClick();
                }
            }
        }

        /// <summary>
        /// Closes the shared popup if it is open. ProcessParentKeyDownEvent calls this for every
        /// key.
        /// </summary>
        internal void HandleEscapeKeyPress()
        {
            if (ultraPopupControlContainer1.IsDisplayed) ultraPopupControlContainer1.Close();
        }

        /// <summary>
        /// Turns a function key into its action. F2–F7 open the matching action view as a popup
        /// above the mapped pad button. F8 asks the model for the payment-mode list. Every other
        /// key does nothing.
        /// </summary>
        internal void HandleFunctionKeyPress(Keys functionKey)
        {
            VeldeBexC1Button mappedButton = GetMappedButton(functionKey);

            Point buttonLocation;

            // F-keys with no pad button fall back to (0,0), which is the top-left of
            // c1SizerBottom.
            if (mappedButton != null)
                buttonLocation = mappedButton.Location;
            else
                buttonLocation = new Point(0, 0);

            ViewPart mappedView = GetMappedView(functionKey);

            switch (functionKey)
            {
                case Keys.F1: 
                    break;
                case Keys.F2: ShowActionPopup(buttonLocation, mappedView); break;
                case Keys.F3: ShowActionPopup(buttonLocation, mappedView); break;
                case Keys.F4: ShowActionPopup(buttonLocation, mappedView); break;
                case Keys.F5: ShowActionPopup(buttonLocation, mappedView); break;
                case Keys.F6: ShowActionPopup(buttonLocation, mappedView); break;
                case Keys.F7: ShowActionPopup(buttonLocation, mappedView); break;
                case Keys.F8:
                    try
                    {
                        // F8 does not pass through ShowActionPopup, so it repeats the
                        // FunctionButtonsEnabled check itself.
                        if (_pmodel.FunctionButtonsEnabled == false) break;
                        _pmodel.ShowMOPList();
                    }
                    catch (Exception ex)
                    {
                        bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                        if (rethrow) throw;
                    }

                    break;
                case Keys.F9: break;
                case Keys.F10: break;
                case Keys.F11: break;
                case Keys.F12: break;
            }
        }

       /// <summary>
       /// Turns a pad button's Tag ("F2" to "F8" in the designer) into a Keys value. Any string
       /// outside F1–F12 throws.
       /// </summary>
       internal Keys GetKeyFromString(string functionKey)
        {
            switch (functionKey)
            {
                case "F1": return Keys.F1;
                case "F2": return Keys.F2;
                case "F3": return Keys.F3;
                case "F4": return Keys.F4;
                case "F5": return Keys.F5;
                case "F6": return Keys.F6;
                case "F7": return Keys.F7;
                case "F8": return Keys.F8;
                case "F9": return Keys.F9;
                case "F10": return Keys.F10;
                case "F11": return Keys.F11;
                case "F12": return Keys.F12;
                default: throw new Exception("Unknown function key string '" + functionKey + "' + passed.");
            }
        }

        /// <summary>
        /// Fixed map: F2–F8 go to ControlPadButton1–7, each matching the Tag set on that button in
        /// the designer. Other keys return null.
        /// </summary>
        internal VeldeBexC1Button GetMappedButton(Keys functionKey)
        {
            VeldeBexC1Button mappedButton = null;

            switch (functionKey)
            {
                case Keys.F1: mappedButton = null; break;
                case Keys.F2: mappedButton = ControlPadButton1; break;
                case Keys.F3: mappedButton = ControlPadButton2; break;
                case Keys.F4: mappedButton = ControlPadButton3; break;
                case Keys.F5: mappedButton = ControlPadButton4; break;
                case Keys.F6: mappedButton = ControlPadButton5; break;
                case Keys.F7: mappedButton = ControlPadButton6; break;
                case Keys.F8: mappedButton = ControlPadButton7; break;
                case Keys.F9: mappedButton = null; break;
                case Keys.F10: mappedButton = null; break;
                case Keys.F11: mappedButton = null; break;
                case Keys.F12: mappedButton = null; break;
            }

            return mappedButton;
        }

        /// <summary>
        /// F2–F7 return the six action views resolved in the constructor. F8 and the other keys
        /// return null, since F8 opens no popup.
        /// </summary>
        internal ViewPart GetMappedView(Keys functionKey)
        {
            ViewPart mappedView = null;

            switch (functionKey)
            {
                case Keys.F1: mappedView = null; break;
                case Keys.F2: mappedView = _itemActionsView; break;
                case Keys.F3: mappedView = _customerActionsView; break;
                case Keys.F4: mappedView = _invoiceActionsView; break;
                case Keys.F5: mappedView = _taskActionsView; break;
                case Keys.F6: mappedView = _toolsActionsView; break;
                case Keys.F7: mappedView = _returnActionsView; break;
                case Keys.F8: mappedView = null; break;
                case Keys.F9: mappedView = null; break;
                case Keys.F10: mappedView = null; break;
                case Keys.F11: mappedView = null; break;
                case Keys.F12: mappedView = null; break;
            }

            return mappedView;
        }

        #endregion

        #region Bottom Panel (Function Keys) Click Event Handling Methods

        /// <summary>
        /// Each pad button reads its key from its Tag and uses the same path as the physical key,
        /// so the key and the button behave alike.
        /// </summary>
        private void ControlPadButton1_Click(object sender, EventArgs e)
        {
            Keys functionKey = GetKeyFromString(ControlPadButton1.Tag.ToString());
            HandleFunctionKeyPress(functionKey);
        }

        private void ControlPadButton2_Click(object sender, EventArgs e)
        {
            Keys functionKey = GetKeyFromString(ControlPadButton2.Tag.ToString());
            HandleFunctionKeyPress(functionKey);
        }

        private void ControlPadButton3_Click(object sender, EventArgs e)
        {
            Keys functionKey = GetKeyFromString(ControlPadButton3.Tag.ToString());
            HandleFunctionKeyPress(functionKey);
        }

        private void ControlPadButton4_Click(object sender, EventArgs e)
        {
            Keys functionKey = GetKeyFromString(ControlPadButton4.Tag.ToString());
            HandleFunctionKeyPress(functionKey);
        }

        private void ControlPadButton5_Click(object sender, EventArgs e)
        {
            Keys functionKey = GetKeyFromString(ControlPadButton5.Tag.ToString());
            HandleFunctionKeyPress(functionKey);
        }

        private void ControlPadButton6_Click(object sender, EventArgs e)
        {
            Keys functionKey = GetKeyFromString(ControlPadButton6.Tag.ToString());
            HandleFunctionKeyPress(functionKey);
        }

        private void ControlPadButton7_Click(object sender, EventArgs e)
        {
            Keys functionKey = GetKeyFromString(ControlPadButton7.Tag.ToString());
            HandleFunctionKeyPress(functionKey);
        }

        #endregion

        #region ItemActions Button Click Event Handling Methods

        internal void ShowInvoiceDiscount()
        {
            try
            {
                _pmodel.ShowInvoiceDiscount();
                if (ultraPopupControlContainer1.IsDisplayed) ultraPopupControlContainer1.Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        internal void ShowInvoiceComment()
        {
            try
            {
                _pmodel.ShowInvoiceComment();
                if (ultraPopupControlContainer1.IsDisplayed) ultraPopupControlContainer1.Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        #endregion

        #region InvoiceActions Button Click Event Handling Methods

        internal void ShowBillSearchForReprintBill()
        {
            try
            {
                _pmodel.ShowBillSearchForReprintBill();

                if (ultraPopupControlContainer1.IsDisplayed) ultraPopupControlContainer1.Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// Replaces the current bill with a new, empty one from the model, then returns focus to
        /// the barcode box for the next scan.
        /// </summary>
        internal void ClearInvoice()
        {
            try
            {
                _pmodel.New();
                if (ultraPopupControlContainer1.IsDisplayed) ultraPopupControlContainer1.Close();
                SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        internal void ShowHeldBillList()
        {
            try
            {
                _pmodel.ShowHeldBillList();

                if (ultraPopupControlContainer1.IsDisplayed) ultraPopupControlContainer1.Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// Parks the current bill and starts a new one. If Hold throws, New is skipped and the bill
        /// stays on screen.
        /// </summary>
        internal void HoldBill()
        {
            try
            {
                _pmodel.Hold();
                _pmodel.New();
                SetFocusToBarcode();

                if (ultraPopupControlContainer1.IsDisplayed) ultraPopupControlContainer1.Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        internal void ShowBillSearchForVoidBill()
        {
            try
            {
                _pmodel.ShowBillSearchForVoidBill();

                if (ultraPopupControlContainer1.IsDisplayed) ultraPopupControlContainer1.Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        #endregion

        #region CustomerActions Button Click Event Handling Methods

        internal void ShowCustomerSearchUI()
        {
            try
            {
                _pmodel.ShowCustomerSearchUI();

                if (ultraPopupControlContainer1.IsDisplayed) ultraPopupControlContainer1.Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        internal void RemoveCustomerFromInvoice()
        {
            try
            {
                _pmodel.RemoveCustomerFromInvoice();

                if (ultraPopupControlContainer1.IsDisplayed) ultraPopupControlContainer1.Close();
                SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        internal void ShowSalesPersonListForItem()
        {
            try
            {
                _pmodel.ShowSalesPersonListForItem();

                if (ultraPopupControlContainer1.IsDisplayed) ultraPopupControlContainer1.Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// Only calls RemoveTaggedSalesPerson when the current item has a sales person tagged.
        /// </summary>
        internal void ClearSalesPersonFromItem()
        {
            try
            {
                if (_pmodel.CheckIfAnySalesPersonIsTaggedForCurrentItem()) _pmodel.RemoveTaggedSalesPerson();
                if (ultraPopupControlContainer1.IsDisplayed) ultraPopupControlContainer1.Close();
                SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        #endregion

        #region TaskActions Button Click Event Handling Methods

        internal void ShowItemComment()
        {
            try
            {
                _pmodel.ShowItemComment();

                if (ultraPopupControlContainer1.IsDisplayed) ultraPopupControlContainer1.Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }
      
        /// <summary>
        /// Closes the popup before the model opens the item list, so the popup is gone while that
        /// call runs.
        /// </summary>
        internal void ShowItemList()
        {
            try
            {
                if (ultraPopupControlContainer1.IsDisplayed) ultraPopupControlContainer1.Close();

                _pmodel.ShowItemList();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        #endregion

        #region ReturnActions Button Click Event Handling Methods

        internal void ShowBillSearchForReturnBillItems()
        {
            try
            {
                _pmodel.ShowBillSearchForReturnBillItems();

                if (ultraPopupControlContainer1.IsDisplayed) ultraPopupControlContainer1.Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        #endregion

        #region TaskPad1x10 Button Click Event Handling Methods

        internal void ShowOpeningAmt()
        {
            try
            {
                _pmodel.ShowOpeningAmt();
                if (ultraPopupControlContainer1.IsDisplayed) ultraPopupControlContainer1.Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        internal void ShowClosingAmt()
        {
            try
            {
                _pmodel.ShowClosingAmt();
                if (ultraPopupControlContainer1.IsDisplayed) ultraPopupControlContainer1.Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }



        /// <summary>
        /// Opens the item download screen as a modal dialog inside a new form. After the dialog
        /// closes, the UI is unloaded from the form, then the form and the presenter are disposed,
        /// in that order.
        /// </summary>
        internal void ShowItemDownLoad()
        {
            try
            {
                if (ultraPopupControlContainer1.IsDisplayed) ultraPopupControlContainer1.Close();
                IXLEDEX.POS.Invoice.UI.WinForm.Presenter.ItemDownloadPresenter pmodel = new IXLEDEX.POS.Invoice.UI.WinForm.Presenter.ItemDownloadPresenter();
                Form popFrm = WindowsHelper.LoadControlInForm(pmodel.UI, "Online Item Download", false);
                popFrm.ShowDialog();
                WindowsHelper.UnloadControlFromForm(popFrm, pmodel.UI);
                popFrm.Dispose();
                pmodel.Dispose();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// isBlind is passed straight to the model's CloseSession.
        /// </summary>
        internal void CloseSession(bool isBlind)
        {
            try
            {
                _pmodel.CloseSession(isBlind);

                if (ultraPopupControlContainer1.IsDisplayed) ultraPopupControlContainer1.Close();
                SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        internal void CreateSession()
        {
            try
            {
                _pmodel.CreateSession();
                

                if (ultraPopupControlContainer1.IsDisplayed) ultraPopupControlContainer1.Close();
                SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        internal void DrawerSummary()
        {
            try
            {
                _pmodel.ViewDrawerSummary();

                if (ultraPopupControlContainer1.IsDisplayed) ultraPopupControlContainer1.Close();
                SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        internal void ReprintLastBill()
        {
            try
            {
                _pmodel.ReprintLastBill();

                if (ultraPopupControlContainer1.IsDisplayed) ultraPopupControlContainer1.Close();
                SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        internal void SetPrinterState()
        {
            try
            {
                _pmodel.SetPrinterState();

                if (ultraPopupControlContainer1.IsDisplayed) ultraPopupControlContainer1.Close();
                SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        internal void SetReturnMode()
        {
            try
            {
                _pmodel.SetReturnMode();

                if (ultraPopupControlContainer1.IsDisplayed) ultraPopupControlContainer1.Close();
                SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// Toggles the on-screen keyboard under the pad buttons, then closes the popup.
        /// </summary>
        internal void ShowKeyBoardUI()
        {
            try
            {
                ShowKeyBoard();

                if (ultraPopupControlContainer1.IsDisplayed) ultraPopupControlContainer1.Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        internal void SetFocusToBarcode()
        {
            try
            {
                txtBarcode.Focus();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        #endregion

        #region Misc. Methods

        /// <summary>
        /// Suspends drawing of the parent form while the model shows the customer. The finally
        /// block resumes drawing even if an exception escapes the policy.
        /// </summary>
        internal void ShowCustomer()
        {
            try
            {
                try
                {
                    WindowsHelper.SuspendDrawing(this.ParentForm);
                    _pmodel.ShowCustomer();
                    WindowsHelper.ResumeDrawing(this.ParentForm);

                    if (ultraPopupControlContainer1.IsDisplayed)
                        ultraPopupControlContainer1.Close();
                }
                catch (Exception ex)
                {
                    bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                    if (rethrow) throw;
                }
            }
            finally
            {
                WindowsHelper.ResumeDrawing(this.ParentForm);
            }
        }

        internal void SwitchUser()
        {
            try
            {
                if (ultraPopupControlContainer1.IsDisplayed) ultraPopupControlContainer1.Close();
                _pmodel.ShowSwitchUserUI();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }


        internal void ShowDepositUI()
        {
            try
            {
                if (ultraPopupControlContainer1.IsDisplayed) ultraPopupControlContainer1.Close();
                _pmodel.ShowDeposiBillUI();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        internal void ShowUDFInformation()
        {
            try
            {
                _pmodel.ShowUDFInformation();
                if (ultraPopupControlContainer1.IsDisplayed) ultraPopupControlContainer1.Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        #endregion

        /// <summary>
        /// Enter, which arrives as '\r', adds the item and clears the box. A bad barcode selects
        /// the text, so the next scan replaces it, and shows the modal pause form. Any other error
        /// also selects the text and then goes to the policy.
        /// </summary>
        private void txtBarcode_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar == '\r')
                {
                    _pmodel.AddItem();
                    txtBarcode.Text = "";
                }
            }
            catch (InvalidBarcodeException)
            {
                txtBarcode.SelectAll();
                pauseForm.ShowDialog();

            }
            catch (Exception ex)
            {
                txtBarcode.SelectAll();
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

      /// <summary>
      /// Toggles the on-screen keyboard as an extra row in c1SizerBottom. i is the row count before
      /// the change, so showing inserts a row at the end and hiding removes the last row.
      /// panelMainBottom grows or shrinks by the keyboard's height. With the designer's single row,
      /// the keyboard goes into row 1, spans every column, and row 1 is the row later removed.
      /// </summary>
      public  void ShowKeyBoard()
        {
            int i = c1SizerBottom.Grid.Rows.Count;
            if (c1SizerBottom.Contains(keyBoard))
            {
                int temp = keyBoard.Height;
                // temp keeps the keyboard's height so the panel shrinks by exactly what it grew
                // when the keyboard was added.
                c1SizerBottom.Grid.Rows.Remove(i - 1);
                c1SizerBottom.Controls.Remove(keyBoard);
                panelMainBottom.Height = panelMainBottom.Height - temp;
            }
            else
            {
                // A new keyboard is created each time it is shown; the old one was only removed
                // from the sizer.
                keyBoard = new OnScreenKeyboard();
                panelMainBottom.Height = panelMainBottom.Height + keyBoard.Height;
                c1SizerBottom.Grid.Rows.Insert(i);
                c1SizerBottom.Grid.Rows[i].Size = keyBoard.Height;
                c1SizerBottom.AddControl(keyBoard, i, 0, 0, c1SizerBottom.Grid.Columns.Count);
            }
        }

        #region InvoiceActionsTaskPad Methods

        private void itemRemoveButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Focus goes back to the barcode box afterwards. The grid's ItemDeleted refresh
                // then moves or hides the row buttons.
                _pmodel.RemoveItem();
                txtBarcode.Focus();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void itemEditQuantityButton_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ShowItemQuantityEdit();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void itemEditPriceButton_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ShowItemPriceEdit();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void itemDiscountButton_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ShowItemDiscount();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// The caption holds the current state. "Return" switches the line to a return (true) and
        /// relabels the button "Sale"; otherwise the line goes back to a sale (false) and the
        /// button reads "Return". DisplayItemRowButtons sets the caption from the row's Qty when
        /// the row gets the buttons.
        /// </summary>
        private void itemSaleReturnButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (itemSaleReturnButton.Button.Text == "R&eturn")
                {
                    itemSaleReturnButton.Button.Text = "Sal&e";
                    _pmodel.ToggleSaleReturn(true);
                }
                else
                {
                    _pmodel.ToggleSaleReturn(false);
                    itemSaleReturnButton.Button.Text = "R&eturn";
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }
        #endregion

        /// <summary>
        /// Runs after a stacked view leaves the TaskPad region. With only the base view left, focus
        /// returns to the barcode box. Otherwise focus goes to the active view's InitialFocus, or
        /// to the view itself. The splitter then takes the active view's PreferredWidth, or 325
        /// when it has none.
        /// </summary>
        private void _taskPadRegion_ViewRemoved(object sender, GlobalEventArgs e)
        {
            try
            {
                // find out which view is being shown and set the focus
                ViewPart viewPart = _taskPadRegion.GetActiveView();

                if (RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ViewCount == 1)
                    txtBarcode.Focus();
                else if (viewPart.InitialFocus != null)
                    viewPart.InitialFocus.Focus();
                else viewPart.Focus();

                if (viewPart != null)
                {
                    try
                    {
                        WindowsHelper.SuspendDrawing(this.ParentForm);

                        if (viewPart.PreferredWidth > 0)
                            _pmodel.SetTaskPadWidth(viewPart.PreferredWidth);
                        else
                            _pmodel.SetTaskPadWidth(325);
                    }
                    finally
                    {
                        WindowsHelper.ResumeDrawing(this.ParentForm);
                    }
                }
                else
                    _pmodel.SetTaskPadWidth(325);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// A TerminalDetails view is resolved on every click and shown above the terminal panel.
        /// </summary>
        private void btnTerminalDetail_Click(object sender, EventArgs e)
        {
            try
            {
                _terminalView = Unity.Instance.Resolve<TerminalDetails>();
                ShowTerminalPopup(panelTerminal, _terminalView);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        /// <summary>
        /// referenceControl.Location is relative to its parent panel, so the matching parent
        /// converts it to screen coordinates, and the view's height is subtracted to open the popup
        /// upward. Unlike ShowActionPopup, this does nothing while another popup is open.
        /// </summary>
        private void ShowTerminalPopup(Control referenceControl, ViewPart view)
        {
            Point pt = referenceControl.Location;
            Point formLocation = this.panelRightBottomLeft.PointToScreen(pt);
            formLocation.Y -= view.Height;

            if (!ultraPopupControlContainer1.IsDisplayed)
            {
                ultraPopupControlContainer1.PopupControl = view;
                ultraPopupControlContainer1.Show(this.ParentForm, formLocation);
            }
        }

        /// <summary>
        /// Passes the popup container to the new view as its "_container" constructor argument.
        /// </summary>
        private void btnAmountDetail_Click(object sender, EventArgs e)
        {
            _amountDetailView = Unity.Instance.Resolve<AmountDetailUI>(new ParameterOverride("_container", ultraPopupControlContainer1));
            ShowAmountPopup(panelAmount, _amountDetailView);
        }

        private void ShowAmountPopup(Control referenceControl, ViewPart view)
        {
            Point pt = referenceControl.Location;
            Point formLocation = this.panelRightBottomRight.PointToScreen(pt);
            formLocation.Y -= view.Height;

            if (!ultraPopupControlContainer1.IsDisplayed)
            {
                ultraPopupControlContainer1.PopupControl = view;
                ultraPopupControlContainer1.Show(this.ParentForm, formLocation);
            }
        }

        /// <summary>
        /// The customer popup opens only when the model has a customer tagged; otherwise a message
        /// from the "Invoice_NoCustomerAssigned" resource is shown.
        /// </summary>
        private void btnCustomerDetail_Click(object sender, EventArgs e)
        {
            if(_pmodel.CheckIfAnyCustomerIsTagged())
            {
                _customerView = Unity.Instance.Resolve<CustomerDetails>();
                ShowCustomerPopup(panelCustomer, _customerView);
            }
            else
            {
                WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Invoice_NoCustomerAssigned")), MessageBoxIcon.Asterisk);
            }
        }

        private void ShowCustomerPopup(Control referenceControl, ViewPart view)
        {
            Point pt = referenceControl.Location;
            Point formLocation = this.panelRightBottomMiddle.PointToScreen(pt);
            formLocation.Y -= view.Height;

            if (!ultraPopupControlContainer1.IsDisplayed)
            {
                ultraPopupControlContainer1.PopupControl = view;
                ultraPopupControlContainer1.Show(this.ParentForm, formLocation);
            }
        }

        /// <summary>
        /// Selecting all text on entry means the next scan replaces whatever is left in the box.
        /// </summary>
        private void txtBarcode_Enter(object sender, EventArgs e)
        {
            this.txtBarcode.SelectAll();
        }

        private void btnSlide_Click(object sender, EventArgs e)
        {
            OnSliderControlToggle(this, new GlobalEventArgs(null));
        }

        /// <summary>
        /// Popup state flags. The Opened handler sets them, and isOpenFromButton is true only when
        /// the sender is a Button.
        /// </summary>
        bool isOpenFromButton;
        bool isPOPUPOpen;
        private void ultraPopupControlContainer1_Opened(object sender, EventArgs e)
        {
            isPOPUPOpen = true;
            if (sender is Button) isOpenFromButton = true;
            else isOpenFromButton = false;
        }

        private void ultraPopupControlContainer1_Closed(object sender, EventArgs e)
        {
            isPOPUPOpen = false;
        }


    }
}
