/*
 * The Invoice view part shows the bill being rung up. The constructor builds the grid's row
 * styles, resolves the action pad views from the Unity container with itself as their "invoiceUI",
 * registers its events and handlers with the application event broker, and hooks the presentation
 * model's DataBindingChanged event. SetDataBinding ties the labels, buttons, barcode box, grid and
 * splitter to properties of InvoicePresentation; it clears earlier bindings first, so it can be
 * run again. UnbindFromPresentationModel undoes the broker registrations and bindings and disposes
 * the model, leaving _pmodel null. ShowActionPopup opens one of the resolved action views in the
 * popup container, just above a button of the bottom pad.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using VeldeBex.Security;

using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;

using IXLEDEX.POS.Invoice.UI.Presentation;
using C1.Win.C1FlexGrid;
using System.Drawing;
using VeldeBex;
using VeldeBex.EventBroker;
using IXLEDEX.POS.Invoice;
using IXLEDEX.POS.Terminal;
using IXLEDEX.POS.Task;
using Microsoft.Practices.Unity;

using Common.ItemScan.UI;

namespace IXLEDEX.POS.Invoice.UI
{
    public partial class Invoice : ViewPart
    {
        #region events
        /// <summary>
        /// The constructor registers this event with the broker under the same topic name. Handlers
        /// reach it through the broker rather than by subscribing to the control directly.
        /// </summary>
        public event EventHandler<GlobalEventArgs> SliderControlToggle;
        /// <summary>
        /// The null check lets the event be raised safely while no handler is attached.
        /// </summary>
        private void OnSliderControlToggle(object sender, GlobalEventArgs e)
        {
            if (SliderControlToggle != null)
                SliderControlToggle(sender, e);
        }

        /// <summary>
        /// This event is also registered as a broker publisher under its own name,
        /// "DeliverySlipRemoved".
        /// </summary>
        public event EventHandler<GlobalEventArgs> DeliverySlipRemoved;
        private void OnDeliverySlipRemoved(object sender, GlobalEventArgs e)
        {
            if (DeliverySlipRemoved != null)
                DeliverySlipRemoved(sender, e);
        }

        #endregion
        #region fields
        private Form parentForm;
        OnScreenKeyboard keyBoard;
        /// <summary>
        /// The presentation model is the source of every binding and the target of every model
        /// call. It is null if the constructor was given null, and again after
        /// UnbindFromPresentationModel.
        /// </summary>
        private InvoicePresentation _pmodel;
        /// <summary>
        /// Each action view below that is assigned in the constructor is resolved from the
        /// container with this Invoice injected. These views are the candidates that
        /// ShowActionPopup can display.
        /// </summary>
        ViewPart _itemActionsView;
        ViewPart _customerActionsView;
        ViewPart _invoiceActionsView;
        ViewPart _taskActionsView;
        ViewPart _toolsActionsView;
        ViewPart _returnActionsView;
        ViewPart _userTaskPad;
        ViewPart _amountDetailView;
        ViewPart _customerView;
        ViewPart _terminalView;
        ViewPart _taskPad1X10View;
        ViewPart _invoiceActionsForCCView;
        ViewPart _taskActionsForCCView;
        VeldeBex.Windows.Forms.Composite.Region _taskPadRegion;
        private int _selectedItemSerial;
        private PauseEntry pauseForm;
        private bool _viewPartDisplayed;
        /// <summary>
        /// Eight grid styles form four row states: normal, incomplete buy, benefitted item and
        /// benefit missing. Each state has a current-row style and a non-current style. The two
        /// share a background colour and differ only in weight: current rows are Tahoma 8 bold, the
        /// others regular.
        /// </summary>
        private CellStyle _currentNormalRowStyle;
        private CellStyle _nonCurrentNormalRowStyle;
        private CellStyle _currentIncompleteBuyStyle;
        private CellStyle _nonCurrentIncompleteBuyStyle;
        private CellStyle _currentBenefittedItemStyle;
        private CellStyle _nonCurrentBenefittedItemStyle;
        private CellStyle _currentBenefitMissingStyle;
        private CellStyle _nonCurrentBenefitMissingStyle;
        private bool isOpenFromButton;
        #endregion

        public Invoice(InvoicePresentation pmodel)
        {
            // This must run first, because the styles added below belong to flexPOSBillItems,
            // which is created here.
            InitializeComponent();
            _currentNormalRowStyle = flexPOSBillItems.Styles.Add("CurrentRow");
            _currentNormalRowStyle.BackColor = Color.FromArgb(255, 255, 255);
            _currentNormalRowStyle.Font = new Font("Tahoma", 8, FontStyle.Bold);

            _nonCurrentNormalRowStyle = flexPOSBillItems.Styles.Add("NonCurrentRow");
            _nonCurrentNormalRowStyle.BackColor = Color.FromArgb(255, 255, 255);
            _nonCurrentNormalRowStyle.Font = new Font("Tahoma", 8, FontStyle.Regular);

            _currentIncompleteBuyStyle = flexPOSBillItems.Styles.Add("CurrentIncompleteBuyRow");
            // The backgrounds as RGB are: normal (255,255,255), incomplete buy (217,255,255),
            // benefit missing (255,164,164) and benefitted (199,254,208).
            _currentIncompleteBuyStyle.BackColor = Color.FromArgb(217, 255, 255);
            _currentIncompleteBuyStyle.Font = new Font("Tahoma", 8, FontStyle.Bold);

            _nonCurrentIncompleteBuyStyle = flexPOSBillItems.Styles.Add("NonCurrentIncompleteBuyRow");
            _nonCurrentIncompleteBuyStyle.BackColor = Color.FromArgb(217, 255, 255);
            _nonCurrentIncompleteBuyStyle.Font = new Font("Tahoma", 8, FontStyle.Regular);

            _currentBenefitMissingStyle = flexPOSBillItems.Styles.Add("CurrentBenefitMissingItemRow");
            _currentBenefitMissingStyle.BackColor = Color.FromArgb(255, 164, 164);
            _currentBenefitMissingStyle.Font = new Font("Tahoma", 8, FontStyle.Bold);

            _nonCurrentBenefitMissingStyle = flexPOSBillItems.Styles.Add("NonCurrentBenefitMissingItemRow");
            _nonCurrentBenefitMissingStyle.BackColor = Color.FromArgb(255, 164, 164);
            _nonCurrentBenefitMissingStyle.Font = new Font("Tahoma", 8, FontStyle.Regular);

            _currentBenefittedItemStyle = flexPOSBillItems.Styles.Add("CurrentBenefittedItemRow");
            _currentBenefittedItemStyle.BackColor = Color.FromArgb(199, 254, 208);
            _currentBenefittedItemStyle.Font = new Font("Tahoma", 8, FontStyle.Bold);

            _nonCurrentBenefittedItemStyle = flexPOSBillItems.Styles.Add("NonCurrentBenefittedItemRow");
            _nonCurrentBenefittedItemStyle.BackColor = Color.FromArgb(199, 254, 208);
            _nonCurrentBenefittedItemStyle.Font = new Font("Tahoma", 8, FontStyle.Regular);

            _pmodel = pmodel;
            InitialFocus = txtBarcode;
            pauseForm = new PauseEntry();
            pauseForm.StartPosition = FormStartPosition.CenterParent;
            // ParameterOverride hands this instance to the constructor parameter named "invoiceUI"
            // of each resolved view. Renaming that parameter in a view would stop the override
            // from applying to it.
            _itemActionsView = VeldeBex.Unity.Instance.Resolve<ItemActions>(new Microsoft.Practices.Unity.ParameterOverride("invoiceUI", this));
            _customerActionsView = VeldeBex.Unity.Instance.Resolve<CustomerActions>(new Microsoft.Practices.Unity.ParameterOverride("invoiceUI", this));
            _invoiceActionsView = VeldeBex.Unity.Instance.Resolve<InvoiceActions>(new Microsoft.Practices.Unity.ParameterOverride("invoiceUI", this));
            _taskActionsView = VeldeBex.Unity.Instance.Resolve<TaskActions>(new Microsoft.Practices.Unity.ParameterOverride("invoiceUI", this));
            _toolsActionsView = VeldeBex.Unity.Instance.Resolve<ToolsActions>(new Microsoft.Practices.Unity.ParameterOverride("invoiceUI", this));
            _returnActionsView = VeldeBex.Unity.Instance.Resolve<ReturnActions>(new Microsoft.Practices.Unity.ParameterOverride("invoiceUI", this));
            _taskPad1X10View = VeldeBex.Unity.Instance.Resolve<TaskPad1x10>(new Microsoft.Practices.Unity.ParameterOverride("invoiceUI", this));
            _invoiceActionsForCCView = VeldeBex.Unity.Instance.Resolve<InvoiceActionsForCC>(new Microsoft.Practices.Unity.ParameterOverride("invoiceUI", this));
            _taskActionsForCCView = VeldeBex.Unity.Instance.Resolve<TaskActionsForCC>(new Microsoft.Practices.Unity.ParameterOverride("invoiceUI", this));
            // ScrollBars is set back to None after ScrollOptions, so the grid draws no scroll bars
            // of its own. WordWrap on the Normal style lets long cell text wrap inside its row.
            this.flexPOSBillItems.ScrollOptions = ScrollFlags.AlwaysVisible;
            this.flexPOSBillItems.ScrollBars = ScrollBars.None;
            this.flexPOSBillItems.Styles.Normal.WordWrap = true;

            // The third argument names the event member that the broker raises for the topic. It
            // must match the event's declared name exactly.
            VeldeBex.ApplicationEventBroker.Instance.RegisterPublisher("SliderControlToggle", this, "SliderControlToggle");
            VeldeBex.ApplicationEventBroker.Instance.RegisterPublisher("DeliverySlipRemoved", this, "DeliverySlipRemoved");

            // Subscriptions are made here in the constructor. All of them are unregistered on
            // teardown.
            VeldeBex.ApplicationEventBroker.Instance.RegisterSubscriber("ItemSelectionChanged", new EventHandler<GlobalEventArgs>(HandleItemSelectionChanged));
            VeldeBex.ApplicationEventBroker.Instance.RegisterSubscriber("BillCleared", new EventHandler<GlobalEventArgs>(HandleBillCleared));
            VeldeBex.ApplicationEventBroker.Instance.RegisterSubscriber("POSOrderItemSetOffCompleted", new EventHandler<GlobalEventArgs>(HandlePOSOrderItemSetOffCompleted));
            VeldeBex.ApplicationEventBroker.Instance.RegisterSubscriber("PromoCleared", new EventHandler<GlobalEventArgs>(HandlePromoCleared));
            VeldeBex.ApplicationEventBroker.Instance.RegisterSubscriber("PromoResumed", new EventHandler<GlobalEventArgs>(HandlePromoResumed));
            VeldeBex.ApplicationEventBroker.Instance.RegisterSubscriber("PaymentUIClosed", new EventHandler<GlobalEventArgs>(HandlePaymentUIClosed));
            VeldeBex.ApplicationEventBroker.Instance.RegisterSubscriber("ModeChanged", new EventHandler<GlobalEventArgs>(HandleItemScanModeChange));
            VeldeBex.ApplicationEventBroker.Instance.RegisterSubscriber("ItemPromoResolving", new EventHandler<GlobalEventArgs>(HandlePromoResolving));
            VeldeBex.ApplicationEventBroker.Instance.RegisterSubscriber("ItemPromoResolved", new EventHandler<GlobalEventArgs>(HandlePromoResolved));

            this.flexPOSBillItems.AfterRowColChange += new RangeEventHandler(flexPOSBillItems_AfterRowColChange);
            // This runs last, after the styles, views, broker registrations and grid handler are
            // in place.
            BindToPresentationModel();
        }

        #region public methods
        #endregion

        #region private methods

        /// <summary>
        /// This only listens for DataBindingChanged; the control bindings themselves are made in
        /// SetDataBinding. With a null model nothing is hooked.
        /// </summary>
        private void BindToPresentationModel()
        {
            if(_pmodel == null)
                return;
            _pmodel.DataBindingChanged += new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        /// <summary>
        /// Teardown runs in a fixed order: broker registrations are removed, then the model event
        /// is detached, then the control bindings are cleared, and only then is the model disposed
        /// and dropped. A second call returns at once, because _pmodel is already null.
        /// </summary>
        private void UnbindFromPresentationModel()
        {
            if(_pmodel == null)  return;
            VeldeBex.ApplicationEventBroker.Instance.UnregisterPublisher("SliderControlToggle", this, "SliderControlToggle");

            VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("ItemSelectionChanged", new EventHandler<GlobalEventArgs>(HandleItemSelectionChanged));
            VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("BillCleared", new EventHandler<GlobalEventArgs>(HandleBillCleared));
            VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("POSOrderItemSetOffCompleted", new EventHandler<GlobalEventArgs>(HandlePOSOrderItemSetOffCompleted));
            VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("PromoCleared", new EventHandler<GlobalEventArgs>(HandlePromoCleared));
            VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("PromoResumed", new EventHandler<GlobalEventArgs>(HandlePromoResumed));
            VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("PaymentUIClosed", new EventHandler<GlobalEventArgs>(HandlePaymentUIClosed));
            VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("ModeChanged", new EventHandler<GlobalEventArgs>(HandleItemScanModeChange));
            VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("ItemPromoResolving", new EventHandler<GlobalEventArgs>(HandlePromoResolving));
            VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("ItemPromoResolved", new EventHandler<GlobalEventArgs>(HandlePromoResolved));
            
            _pmodel.DataBindingChanged -= new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            // Bindings are cleared before Dispose, so no control is still bound to the model when
            // it is disposed.
            VeldeBex.Windows.Forms.WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }

        /// <summary>
        /// Clearing first matters because WinForms throws an ArgumentException when a second
        /// binding is added to a control property that is already bound. This method needs a
        /// non-null _pmodel.
        /// </summary>
        private void SetDataBinding()
        {
            VeldeBex.Windows.Forms.WindowsHelper.ClearDataBinding(this);

            // With formatting enabled and OnPropertyChanged, each keystroke in the barcode box is
            // pushed into BarCode at once instead of on validation.
            txtBarcode.DataBindings.Add("Text", _pmodel, "BarCode", true, DataSourceUpdateMode.OnPropertyChanged);
            // The empty data member makes the POSBillItems list itself the grid's row source.
            flexPOSBillItems.SetDataBinding(_pmodel.POSBillItems, "");
            lblSaleQty.DataBindings.Add("Text", _pmodel, "SaleQty");
            lblReturnQty.DataBindings.Add("Text", _pmodel, "ReturnQty");
            lblInvoiceAmount.DataBindings.Add("Text", _pmodel, "NetPayable");
            // Dotted paths such as "Customer.CustomerName" are resolved through the model's
            // Customer property.
            lblCustomerName.DataBindings.Add("Text", _pmodel, "Customer.CustomerName");
            lblCardno.DataBindings.Add("Text", _pmodel, "CardNo");
            lblCustomerMobile.DataBindings.Add("Text", _pmodel, "Customer.Mobile");
            lblCustomerEmail.DataBindings.Add("Text", _pmodel, "Customer.EMail");
            lblTerminalName.DataBindings.Add("Text", _pmodel, "TerminalName");
            lblCashierName.DataBindings.Add("Text", _pmodel, "CashierName");
            lblEMRCustomerInfo.DataBindings.Add("Text", _pmodel, "Customer.EMRCustomerInfoDisplay");
            lblBillsOnHoldOrTaggedDS.DataBindings.Add("Text", _pmodel, "BillsOnHoldOrNoOfTaggedDS");
            lblHolBillOrTaggedDS.DataBindings.Add("Text", _pmodel, "BillsOnHoldOrTaggedDSText");
            lblLoginTime.DataBindings.Add("Text", _pmodel, "CurrentDate");
            lblItemBarcode.DataBindings.Add("Text", _pmodel, "LineItemBarcode");
            lblSalesPerson.DataBindings.Add("Text", _pmodel, "ItemSalesPerson");
            lblMDiscountAmt.DataBindings.Add("Text", _pmodel, "MDiscountAmt");
            lblGroupDisplay.DataBindings.Add("Text", _pmodel, "ItemGroupDisplay");
            lblPromoApplied.DataBindings.Add("Text", _pmodel, "AppliedItemLevelPromotion");
            lblApplicablePromo.DataBindings.Add("Text", _pmodel, "ApplicableItemLevelPromotion");
            lblBillDiscountDetails.DataBindings.Add("Text", _pmodel, "BillDiscountDetails");
            lblRSP.DataBindings.Add("Text", _pmodel, "LineLevelItemRSPFormatted");
            lblItemRemarks.DataBindings.Add("Text", _pmodel, "ItemRemarksDisplay", false, DataSourceUpdateMode.OnPropertyChanged);
            lblReturnRemarks.DataBindings.Add("Text", _pmodel, "ReturnRemarksDisplay", false, DataSourceUpdateMode.OnPropertyChanged);


            // The scan-mode radio group and its two captions bind to the same Visible and Enabled
            // sources, so the three always show, hide, enable and disable together.
            radGroupBcodeDS.DataBindings.Add("Visible", _pmodel, "DSOrBarcodeScanVisible");
            lblDeliverySlip.DataBindings.Add("Visible", _pmodel, "DSOrBarcodeScanVisible");
            lblBarcode.DataBindings.Add("Visible", _pmodel, "DSOrBarcodeScanVisible");
            radGroupBcodeDS.DataBindings.Add("Enabled", _pmodel, "BarcodeScanEnabled");
            lblDeliverySlip.DataBindings.Add("Enabled", _pmodel, "BarcodeScanEnabled");
            lblBarcode.DataBindings.Add("Enabled", _pmodel, "BarcodeScanEnabled");
            lblDSNo.DataBindings.Add("Visible", _pmodel, "DSNoVisible");
            lblDSNo.DataBindings.Add("Text", _pmodel, "DSOrOrderNoText");
            lblDeliverySlipNo.DataBindings.Add("Visible", _pmodel, "DSNoVisible");
            lblDeliverySlipNo.DataBindings.Add("Text", _pmodel, "LineLevelDSNoDisplay");

            lblSaleAmt.DataBindings.Add("Text", _pmodel, "SaleAmtDisplay");
            lblReturnAmt.DataBindings.Add("Text", _pmodel, "ReturnAmtDisplay");


            label1.DataBindings.Add("Text", _pmodel, "CustomerText");
            ControlPadButton1.DataBindings.Add("Text", _pmodel, "Button1_Text");
            ControlPadButton2.DataBindings.Add("Text", _pmodel, "Button2_Text");
            ControlPadButton3.DataBindings.Add("Text", _pmodel, "Button3_Text");
            ControlPadButton4.DataBindings.Add("Text", _pmodel, "Button4_Text");
            ControlPadButton5.DataBindings.Add("Text", _pmodel, "Button5_Text");
            ControlPadButton6.DataBindings.Add("Text", _pmodel, "Button6_Text");
            ControlPadButton7.DataBindings.Add("Text", _pmodel, "Button7_Text");


            // Button2 follows CustomerOperationsEnabled and Button6 follows
            // ReturnOperationEnabled. The other pad buttons and the barcode box follow
            // FunctionButtonsEnabled, so Button5's designer value of false is replaced by the
            // bound value.
            ControlPadButton1.DataBindings.Add("Enabled", _pmodel, "FunctionButtonsEnabled");
            ControlPadButton2.DataBindings.Add("Enabled", _pmodel, "CustomerOperationsEnabled");
            ControlPadButton3.DataBindings.Add("Enabled", _pmodel, "FunctionButtonsEnabled");
            ControlPadButton4.DataBindings.Add("Enabled", _pmodel, "FunctionButtonsEnabled");
            ControlPadButton5.DataBindings.Add("Enabled", _pmodel, "FunctionButtonsEnabled");
            ControlPadButton6.DataBindings.Add("Enabled", _pmodel, "ReturnOperationEnabled");
            ControlPadButton7.DataBindings.Add("Enabled", _pmodel, "FunctionButtonsEnabled");
            txtBarcode.DataBindings.Add("Enabled", _pmodel, "FunctionButtonsEnabled");

            // This pass covers whatever columns the grid has after binding. A CenterCenter column
            // becomes CenterTop and every other column becomes GeneralTop; for example, a
            // RightCenter column ends up GeneralTop. The top alignment keeps wrapped, multi-line
            // cells reading from the top of the row.
            foreach (Column col in this.flexPOSBillItems.Cols)
            {
                if(col.StyleNew.TextAlign == TextAlignEnum.CenterCenter)
                    col.StyleNew.TextAlign = TextAlignEnum.CenterTop;
                else
                    col.StyleNew.TextAlign = TextAlignEnum.GeneralTop;
            }

            btnItemRemove.DataBindings.Add("Enabled", _pmodel, "ItemRemoveEnabled");
            btnItemSaleReturn.DataBindings.Add("Enabled", _pmodel, "ItemReturnEnabled");
            btnItemSaleReturn.DataBindings.Add("Text", _pmodel, "SaleReturnButtonText");
            btnItemDiscount.DataBindings.Add("Enabled", _pmodel, "ItemDiscountEnabled");
            btnItemEditPrice.DataBindings.Add("Enabled", _pmodel, "ItemEditPriceEnabled");
            btnItemEditQty.DataBindings.Add("Enabled", _pmodel, "ItemEditQtyEnabled");
            lblPromoApplied.DataBindings.Add("Enabled", _pmodel, "PromoDescriptionEnabled");
            lblApplicablePromo.DataBindings.Add("Enabled", _pmodel, "ApplicablePromoDescriptionEnabled");
            
            btnViewImage.DataBindings.Add("Enabled", _pmodel, "ViewItemImageEnabled");

            // The left pane's width follows TaskpadWidth, within the Panel1MinSize of 325 set in
            // the layout.
            splitContainer1.DataBindings.Add("SplitterDistance", _pmodel, "TaskpadWidth");

            // The view part's DisplayName is taken from the model, like the control texts.
            this.DataBindings.Add("DisplayName", this._pmodel, "DisplayName");
        }

        /// <summary>
        /// This drops and re-adds the Enabled bindings, plus the return button's Text binding, for
        /// five row-level buttons. Adding a binding reads the model's current value, so the buttons
        /// pick up their present states. btnViewImage is not rebound here.
        /// </summary>
        private void ResetItemLevelRowButtonStates()
        {
            btnItemRemove.DataBindings.Clear();
            btnItemSaleReturn.DataBindings.Clear();
            btnItemDiscount.DataBindings.Clear();
            btnItemEditPrice.DataBindings.Clear();
            btnItemEditQty.DataBindings.Clear();

            btnItemRemove.DataBindings.Add("Enabled", _pmodel, "ItemRemoveEnabled");
            btnItemSaleReturn.DataBindings.Add("Enabled", _pmodel, "ItemReturnEnabled");
            btnItemSaleReturn.DataBindings.Add("Text", _pmodel, "SaleReturnButtonText");
            btnItemDiscount.DataBindings.Add("Enabled", _pmodel, "ItemDiscountEnabled");
            btnItemEditPrice.DataBindings.Add("Enabled", _pmodel, "ItemEditPriceEnabled");
            btnItemEditQty.DataBindings.Add("Enabled", _pmodel, "ItemEditQtyEnabled");
        }
        private bool _itemSearchMode = false;
        private int foundRowNumber = 0;
        private bool canClearBill = false;


        private bool isPOPUPOpen=false;

        /// <summary>
        /// callerButtonLocation must be in c1SizerBottom's client coordinates. After conversion to
        /// screen coordinates, Y is raised by the view's height, so the popup's bottom edge lands
        /// at the button's top. For example, button (208,4) in a sizer whose origin is at screen
        /// (100,700) gives (308,704), and a 300-pixel view then opens at (308,404).
        /// </summary>
        private void ShowActionPopup(Point callerButtonLocation, ViewPart view)
        {
            // Nothing opens while the model reports function buttons as disabled, matching the pad
            // buttons' bound Enabled state.
            if (!_pmodel.FunctionButtonsEnabled)
                return;
            Point clientLocation = c1SizerBottom.PointToScreen(callerButtonLocation);
            clientLocation.Y = clientLocation.Y - view.Height;
            // One container is shared by all action views, so any popup still showing is closed
            // before the container is pointed at the new view.
            if (ultraPopupControlContainer1.IsDisplayed)
                ultraPopupControlContainer1.Close();
            ultraPopupControlContainer1.PopupControl = view;
            // The parent form is passed as the popup's owner, and focus then moves into the shown
            // view so it takes keyboard input.
            ultraPopupControlContainer1.Show(this.ParentForm, clientLocation);
            view.Focus();
        }       
        #endregion
    }
}
