using System;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.EventBroker;
using VeldeBex.Core;
using VeldeBex.Types;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms;
using Microsoft.Practices.Unity;
using C1.Win.C1Input;
using NPOS.Types;
using IXLEDEX.Common;
using IXLEDEX.SharedUI;
using IXLEDEX.Security.Business;
using IXLEDEX.SharedBusiness;
using IXLEDEX.POS.Invoice.UI;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.SharedUI.Presentation;
using NPOS.Types.DepRefBill;
using NPOS.Types.Customer;
using NPOS.Types.Discount;
using IXLEDEX.Report.UI.Presentation;
using System.Timers;
using System.ComponentModel;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    /// <summary>
    /// Presentation model for the POS invoice.
    /// </summary>
    public partial class InvoicePresentation :  PresentationModelBase
    {
        #region Private Members
        private int _selectedItemSerial = 0;
        private int _billOnHoldOrNoOfTaggedDS;
        private NPOS.Types.ItemMaster.ItemInfo _item;
        private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;
        private BindingSource _posBillItemsBindingSource;
        private decimal _currentPromoAmt;
        private decimal _itemMDiscountAmt;
        private string _itemSalesPerson;
        private int _taskpadWidth;
        private bool _isUserSwitched;
        private Region _taskPadRegion;
        private string _barCode;
        private string _lineItemBarcode;
        private string _itemGroupDisplay;
        private string _itemComment;
        private bool _functionButtonsEnabled = true;
        private decimal _linelevelRSP;
        private string _lineLevelRSPFormatted;        
        private NPOSUser _loginUser;
        private string _selectedBarcode;
        private bool _isReturnAgainstBill = false;
        private bool _itemWiseReturnMode = false;
        private bool _isDeliverySlipItem = false;
        private decimal? _finalRSP;
        private decimal? _finalQty;
        private string _promoCode = string.Empty;
        private string _appliedItemLevelPromotion = string.Empty;
        private string _applicableItemLevelPromotion = string.Empty;
        private decimal? _applicableRSP;
        private decimal? _applicableMRP;
        private string _imageReader = "";
        private NPOS.Types.ItemImageReader.IItemImageReader _itemImageReader = null;
        private IDepositBillPOS _depBillPOS;
        private int _priceAndQtyChangeAccepted;
        private int _priceSelected;
        private string _itemRemarksDisplay;
        private string _returnRemarksDisplay;
        private string _lineLevelDSNoDisplay;
        private bool _isUDFConfigured;
        private string _promoDescription;
        private bool _isInPaymentMode;
        private decimal _currentCashBalance;
        public int _paymentDropId;
        #endregion

        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="InvoicePresentation" /> class.
        /// </summary>
        public InvoicePresentation()
        {
            // All three services come from the Unity container and are shared with other screens,
            // so the subscriptions below must be removed in OnDispose or the invoice keeps this
            // instance alive.
            _invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();
            _posBillItemsBindingSource = new BindingSource();
            _posBillItemsBindingSource.CurrentChanged += new EventHandler(_posBillItemsBindingSource_CurrentChanged);
            // Mono's BindingSource raises only PositionChanged when the bill's first line arrives.
            _posBillItemsBindingSource.PositionChanged += new EventHandler(_posBillItemsBindingSource_CurrentChanged);
            _invoice.UserSwitched += new UserSwitchedEventHandler(_invoice_UserSwitched);
            _invoice.BillItemsResequenced += new BillItemsResequencedEventHandler(_invoice_BillItemResequenced);
            _invoice.VFDRefreshRequired += new EventHandler(_invoice_VFDRefreshRequired);
            _invoice.PromoResumedInCurrentBill += new PromoResumedInCurrentBillEventHandler(_invoice_PromoResumedInCurrentBill);
            _invoice.PromoClearedInCurrentBill += new PromoClearedInCurrentBillEventHandler(_invoice_PromoClearedInCurrentBill);
            _invoice.AfterPromoItemSplitting += new AfterPromoItemSpliitingEventHandler(_invoice_AfterPromoItemSplitting);

            // The header counter means different things by terminal mode: held bills in POS mode,
            // tagged delivery slips in sales order mode. In any other mode it stays 0.
            if (_terminal.POSMode == NPOS.Types.Terminal.POSMode.POS)
                _billOnHoldOrNoOfTaggedDS = _terminal.GetNumberofBillsOnHold();
            else if(_terminal.POSMode == NPOS.Types.Terminal.POSMode.SalesOrder)
                _billOnHoldOrNoOfTaggedDS = _invoice.POSBillDeliverySlips.Count;

            _isUserSwitched = false;
            _isUDFConfigured = _invoice.IsUDFConfigured();

            // Each publisher name must match the name of the public event declared below, because
            // the broker binds to the event by that name.
            ApplicationEventBroker.Instance.RegisterPublisher("ItemSelectionChanged", this, "ItemSelectionChanged");
            ApplicationEventBroker.Instance.RegisterPublisher("SessionClosed", this, "SessionClosed");
            ApplicationEventBroker.Instance.RegisterPublisher("OnlinePrintingStateChanged", this, "OnlinePrintingStateChanged");
            ApplicationEventBroker.Instance.RegisterPublisher("BillCleared", this, "BillCleared");
            ApplicationEventBroker.Instance.RegisterPublisher("POSOrderItemSetOffCompleted", this, "POSOrderItemSetOffCompleted");
            ApplicationEventBroker.Instance.RegisterPublisher("PromoCleared", this, "PromoCleared");
            ApplicationEventBroker.Instance.RegisterPublisher("PaymentUIClosed", this, "PaymentUIClosed");

            // Subscriptions go live here, before the binding and policy reads below; a broker
            // event raised during construction can reach a handler while the item image reader is
            // still unset.
            ApplicationEventBroker.Instance.RegisterSubscriber("POSHoldBillSelected", new EventHandler<GlobalEventArgs>(HandlePOSHoldBillSelected));
            ApplicationEventBroker.Instance.RegisterSubscriber("MOPUIOpen", new EventHandler<GlobalEventArgs>(HandleMOPUIOpen));
            ApplicationEventBroker.Instance.RegisterSubscriber("MOPUIClose", new EventHandler<GlobalEventArgs>(HandleMOPUIClose));
            ApplicationEventBroker.Instance.RegisterSubscriber("POSDiscountSelected", new EventHandler<GlobalEventArgs>(HandlePOSDiscountSelected));
            ApplicationEventBroker.Instance.RegisterSubscriber("SalesPersonSelected", new EventHandler<GlobalEventArgs>(HandleSalesPersonSelected));
            ApplicationEventBroker.Instance.RegisterSubscriber("POSDiscountChanged", new EventHandler<GlobalEventArgs>(HandlePOSDiscountChanged));
            ApplicationEventBroker.Instance.RegisterSubscriber("POSDiscountCleared", new EventHandler<GlobalEventArgs>(HandlePOSDiscountCleared));
            ApplicationEventBroker.Instance.RegisterSubscriber("ViewContainerSizeChangeRequested", new EventHandler<GlobalEventArgs>(HandleViewContainerSizeChangeRequested));
            ApplicationEventBroker.Instance.RegisterSubscriber("CustomerAdded", new EventHandler<GlobalEventArgs>(HandleCustomerAdded));
            ApplicationEventBroker.Instance.RegisterSubscriber("AutoQtyPopUpClosed", new EventHandler<GlobalEventArgs>(HandleAutoQtyPopClosed));
            ApplicationEventBroker.Instance.RegisterSubscriber("MultiPriceListClosed", new EventHandler<GlobalEventArgs>(HandleMultiPriceListClosed));
            ApplicationEventBroker.Instance.RegisterSubscriber("ItemRemarksAdded", new EventHandler<GlobalEventArgs>(HandleItemRemarksAdded));
            ApplicationEventBroker.Instance.RegisterSubscriber("DeliverySlipPicked", new EventHandler<GlobalEventArgs>(HandleDeliverySlipPicked));
            ApplicationEventBroker.Instance.RegisterSubscriber("DeliverySlipAdded", new EventHandler<GlobalEventArgs>(HandleDeliverySlipAdded));
            ApplicationEventBroker.Instance.RegisterSubscriber("DeliverySlipRemoved", new EventHandler<GlobalEventArgs>(HandleDeliverySlipRemoved));
            ApplicationEventBroker.Instance.RegisterSubscriber("LastHeldBillRecalled", new EventHandler<GlobalEventArgs>(HandleLastHeldBillRecalled));
            ApplicationEventBroker.Instance.RegisterSubscriber("OrderItemsAdded", new EventHandler<GlobalEventArgs>(HandleOrderItemsAdded));
            ApplicationEventBroker.Instance.RegisterSubscriber("BillHeld", new EventHandler<GlobalEventArgs>(HandleBillHeld));
            ApplicationEventBroker.Instance.RegisterSubscriber("BillCleared", new EventHandler<GlobalEventArgs>(HandleBillCleared));

            this.DisplayName = "Invoice";

            // Binding has to come after the services are resolved and the event handlers are
            // attached, because the bound properties read straight from the invoice and terminal.
            BindToDomainModels();
            _loginUser = (NPOSUser)AppContext.User;

            // The policy value is compared case-insensitively; any value other than LOCAL or HOAPI
            // leaves the image reader null, so image viewing has no reader. A null policy value
            // throws on ToUpper.
            _imageReader = (string)VeldeBex.Security.Business.PolicySettingReader.Read("ItemImageView");
            if(_imageReader.ToUpper() == "LOCAL")
            {
                _itemImageReader = new IXLEDEX.SharedUI.ItemImageReader.LocalImageReader();
            }
            else if(_imageReader.ToUpper() == "HOAPI")
            {
                _itemImageReader = new IXLEDEX.SharedUI.ItemImageReader.HOAPIImageReader();
            }

            // A failure to open the customer display port is logged and swallowed, so a missing or
            // busy port never stops the billing screen from opening.
            try
            {
                if (!string.IsNullOrEmpty(_terminal.VFDPort))// To print message ih VFD display
                    VFDWriter.TwoLineWriter.OpenPort(_terminal.VFDPort);
            }
            catch (Exception ex) { Logger.LogError(ex); }
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        protected override void OnDispose()
        {
            // Every registration made in the constructor is undone here with the same name and
            // handler, so a disposed screen no longer receives or raises app-wide events.
            ApplicationEventBroker.Instance.UnregisterPublisher("ItemSelectionChanged", this, "ItemSelectionChanged");
            ApplicationEventBroker.Instance.UnregisterPublisher("SessionClosed", this, "SessionClosed");
            ApplicationEventBroker.Instance.UnregisterPublisher("OnlinePrintingStateChanged", this, "OnlinePrintingStateChanged");
            ApplicationEventBroker.Instance.UnregisterPublisher("BillCleared", this, "BillCleared");
            ApplicationEventBroker.Instance.UnregisterPublisher("POSOrderItemSetOffCompleted", this, "POSOrderItemSetOffCompleted");
            ApplicationEventBroker.Instance.UnregisterPublisher("PromoCleared", this, "PromoCleared");
            ApplicationEventBroker.Instance.UnregisterPublisher("PaymentUIClosed", this, "PaymentUIClosed");

            // Unregistering with a new delegate works because delegates to the same method on the
            // same instance compare equal.
            ApplicationEventBroker.Instance.UnregisterSubscriber("POSHoldBillSelected", new EventHandler<GlobalEventArgs>(HandlePOSHoldBillSelected));
            ApplicationEventBroker.Instance.UnregisterSubscriber("MOPUIOpen", new EventHandler<GlobalEventArgs>(HandleMOPUIOpen));
            ApplicationEventBroker.Instance.UnregisterSubscriber("MOPUIClose", new EventHandler<GlobalEventArgs>(HandleMOPUIClose));
            ApplicationEventBroker.Instance.UnregisterSubscriber("POSDiscountSelected", new EventHandler<GlobalEventArgs>(HandlePOSDiscountSelected));
            ApplicationEventBroker.Instance.UnregisterSubscriber("SalesPersonSelected", new EventHandler<GlobalEventArgs>(HandleSalesPersonSelected));
            ApplicationEventBroker.Instance.UnregisterSubscriber("POSDiscountChanged", new EventHandler<GlobalEventArgs>(HandlePOSDiscountChanged));
            ApplicationEventBroker.Instance.UnregisterSubscriber("POSDiscountCleared", new EventHandler<GlobalEventArgs>(HandlePOSDiscountCleared));
            ApplicationEventBroker.Instance.UnregisterSubscriber("ViewContainerSizeChangeRequested", new EventHandler<GlobalEventArgs>(HandleViewContainerSizeChangeRequested));
            ApplicationEventBroker.Instance.UnregisterSubscriber("CustomerAdded", new EventHandler<GlobalEventArgs>(HandleCustomerAdded));
            ApplicationEventBroker.Instance.UnregisterSubscriber("AutoQtyPopUpClosed", new EventHandler<GlobalEventArgs>(HandleAutoQtyPopClosed));
            ApplicationEventBroker.Instance.UnregisterSubscriber("MultiPriceListClosed", new EventHandler<GlobalEventArgs>(HandleMultiPriceListClosed));
            ApplicationEventBroker.Instance.UnregisterSubscriber("ItemRemarksAdded", new EventHandler<GlobalEventArgs>(HandleItemRemarksAdded));
            ApplicationEventBroker.Instance.UnregisterSubscriber("DeliverySlipPicked", new EventHandler<GlobalEventArgs>(HandleDeliverySlipPicked));
            ApplicationEventBroker.Instance.UnregisterSubscriber("DeliverySlipAdded", new EventHandler<GlobalEventArgs>(HandleDeliverySlipAdded));
            ApplicationEventBroker.Instance.UnregisterSubscriber("DeliverySlipRemoved", new EventHandler<GlobalEventArgs>(HandleDeliverySlipRemoved));
            ApplicationEventBroker.Instance.UnregisterSubscriber("LastHeldBillRecalled", new EventHandler<GlobalEventArgs>(HandleLastHeldBillRecalled));
            ApplicationEventBroker.Instance.UnregisterSubscriber("OrderItemsAdded", new EventHandler<GlobalEventArgs>(HandleOrderItemsAdded));
            ApplicationEventBroker.Instance.UnregisterSubscriber("BillHeld", new EventHandler<GlobalEventArgs>(HandleBillHeld));
            ApplicationEventBroker.Instance.UnregisterSubscriber("BillCleared", new EventHandler<GlobalEventArgs>(HandleBillCleared));

            // Unregister domain model
            UnbindFromDomainModels();
            // Invoice handlers are detached after the domain model is unbound, so no invoice
            // change reaches a screen that has already lost its bindings.
            _invoice.UserSwitched -= new UserSwitchedEventHandler(_invoice_UserSwitched);
            _invoice.BillItemsResequenced -= new BillItemsResequencedEventHandler(_invoice_BillItemResequenced);
            _invoice.VFDRefreshRequired -= new EventHandler(_invoice_VFDRefreshRequired);
            _invoice.PromoResumedInCurrentBill -= new PromoResumedInCurrentBillEventHandler(_invoice_PromoResumedInCurrentBill);
            _invoice.PromoClearedInCurrentBill -= new PromoClearedInCurrentBillEventHandler(_invoice_PromoClearedInCurrentBill);
            _invoice.AfterPromoItemSplitting -= new AfterPromoItemSpliitingEventHandler(_invoice_AfterPromoItemSplitting);
            // The port is closed only when one is configured, matching the open in the
            // constructor; close errors are logged so disposal always reaches base.OnDispose.
            try
            {
                if (!string.IsNullOrEmpty(_terminal.VFDPort))// To print message ih VFD display
                    VFDWriter.TwoLineWriter.ClosePort();
            }
            catch (Exception ex) { Logger.LogError(ex); }
            // The base class runs its disposal last, after all of this instance's own
            // subscriptions are removed.
            base.OnDispose();
        }
        #endregion

        #region Events
        /// <summary>
        /// Occurs when [item selection changed].
        /// </summary>
        public event EventHandler<GlobalEventArgs> ItemSelectionChanged;

        /// <summary>
        /// Called when [item selection changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GlobalEventArgs"/> instance containing the event data.</param>
        private void OnItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            // Raising only when a handler exists avoids a null reference when nothing has
            // subscribed through the broker or directly.
            if (this.ItemSelectionChanged != null)
                this.ItemSelectionChanged(sender, e);
        }

        /// <summary>
        /// Occurs when [session closed].
        /// </summary>
        public event EventHandler<GlobalEventArgs> SessionClosed;

        /// <summary>
        /// Called when [session closed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GlobalEventArgs"/> instance containing the event data.</param>
        private void OnSessionClosed(object sender, GlobalEventArgs e)
        {
            if (this.SessionClosed != null)
                this.SessionClosed(sender, e);
        }

        /// <summary>
        /// Occurs when [Online printing state changed].
        /// </summary>
        public event EventHandler<GlobalEventArgs> OnlinePrintingStateChanged;

        /// <summary>
        /// Called when [Online printing state changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GlobalEventArgs"/> instance containing the event data.</param>
        private void OnOnlinePrintingStateChanged(object sender, GlobalEventArgs e)
        {
            if (this.OnlinePrintingStateChanged != null)
                this.OnlinePrintingStateChanged(sender, e);
        }

        /// <summary>
        /// Occurs when [Bill cleared].
        /// </summary>
        public event EventHandler<GlobalEventArgs> BillCleared;

        /// <summary>
        /// Called when [Bill cleared].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GlobalEventArgs"/> instance containing the event data.</param>
        private void OnBillCleared(object sender, GlobalEventArgs e)
        {
            if (this.BillCleared != null)
                this.BillCleared(sender, e);
        }

        /// <summary>
        /// Occurs when [POS order item set off completed].
        /// </summary>
        public event EventHandler<GlobalEventArgs> POSOrderItemSetOffCompleted;

        /// <summary>
        /// Called when [POS order item set off completed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GlobalEventArgs"/> instance containing the event data.</param>
        private void OnPOSOrderItemSetOffCompleted(object sender, GlobalEventArgs e)
        {
            if (this.POSOrderItemSetOffCompleted != null)
                this.POSOrderItemSetOffCompleted(sender, e);
        }

        /// <summary>
        /// Occurs when [Promo cleared].
        /// </summary>
        public event EventHandler<GlobalEventArgs> PromoCleared;

        /// <summary>
        /// Called when [Promo cleared].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GlobalEventArgs"/> instance containing the event data.</param>
        private void OnPromoCleared(object sender, GlobalEventArgs e)
        {
            if (this.PromoCleared != null)
                this.PromoCleared(sender, e);
        }

        /// <summary>
        /// Occurs when [Payment UI closed].
        /// </summary>
        public event EventHandler<GlobalEventArgs> PaymentUIClosed;

        /// <summary>
        /// Called when [Payment UI closed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GlobalEventArgs"/> instance containing the event data.</param>
        private void OnPaymentUIClosed(object sender, GlobalEventArgs e)
        {
            if (this.PaymentUIClosed != null)
                this.PaymentUIClosed(sender, e);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the bill on hold or number of tagged ds.
        /// </summary>
        /// <value>The bill on hold or number of tagged ds.</value>
        public int BillsOnHoldOrNoOfTaggedDS
        {
            // The setter raises a change notification so the held-bill or delivery-slip counter on
            // screen refreshes when the count changes.
            get { return _billOnHoldOrNoOfTaggedDS; }
            private set { _billOnHoldOrNoOfTaggedDS = value; OnPropertyChanged("BillsOnHoldOrNoOfTaggedDS"); OnPropertyChanged("BillsOnHoldOrTaggedDSText"); }
        }

        /// <summary>
        /// Caption beside the counter above: tagged delivery slips in sales order mode, held bills
        /// otherwise (as the constructor counts them).
        /// </summary>
        public string BillsOnHoldOrTaggedDSText
        {
            get { return (_terminal.POSMode == NPOS.Types.Terminal.POSMode.SalesOrder) ? "Tagged delivery slips: " : "Bills on hold: "; }
        }

        #region Bound captions and enabled states
        /// <summary>
        /// The bill line selected in the grid, or null when none is.
        /// </summary>
        private POSBillItemCollection.POSBillItem SelectedBillItem
        {
            get
            {
                if (_invoice.POSBillItems == null || _selectedItemSerial <= 0)
                    return null;
                System.Data.DataRow[] rows = _invoice.POSBillItems.Select("SerialNo = " + _selectedItemSerial);
                return rows.Length == 0 ? null : (POSBillItemCollection.POSBillItem)rows[0];
            }
        }

        /// <summary>
        /// True while the bill holds lines taken from a POS order; such a bill keeps its customer
        /// and its sale/return mode.
        /// </summary>
        private bool BillHasPOSOrderItems
        {
            get { return _invoice.POSBillItems != null && _invoice.POSBillItems.Select("POSOrderId is not null and POSOrderId <> 0").Length > 0; }
        }

        // Captions of the control pad buttons F2 to F8 (as the task action pad gives them).
        public string Button1_Text { get { return "F2" + Environment.NewLine + "Item"; } }
        public string Button2_Text { get { return "F3" + Environment.NewLine + "Customer"; } }
        public string Button3_Text { get { return "F4" + Environment.NewLine + "Bill"; } }
        public string Button4_Text { get { return "F5" + Environment.NewLine + "Tasks"; } }
        public string Button5_Text { get { return "F6" + Environment.NewLine + "Tools"; } }
        public string Button6_Text { get { return "F7" + Environment.NewLine + "Return"; } }
        public string Button7_Text { get { return "F8" + Environment.NewLine + "Payment"; } }

        /// <summary>
        /// The caption above the barcode box (the designer's text).
        /// </summary>
        public string CustomerText
        {
            get { return "Enter Barcode here:"; }
        }

        public bool CustomerOperationsEnabled
        {
            get { return FunctionButtonsEnabled && !BillHasPOSOrderItems; }
        }

        public bool ReturnOperationEnabled
        {
            get { return FunctionButtonsEnabled && _invoice.IsExecuteAllowed("AllowReturn"); }
        }

        /// <summary>
        /// The slip/barcode scan choice and the line's slip number show where delivery slips are
        /// tagged to the bill (sales order mode, as the constructor's counter).
        /// </summary>
        public bool DSOrBarcodeScanVisible
        {
            get { return _terminal.POSMode == NPOS.Types.Terminal.POSMode.SalesOrder; }
        }

        public bool BarcodeScanEnabled
        {
            get { return true; }
        }

        public bool DSNoVisible
        {
            get { return DSOrBarcodeScanVisible; }
        }

        /// <summary>
        /// Caption of the selected line's document number: its POS order's, else its delivery slip's.
        /// </summary>
        public string DSOrOrderNoText
        {
            get
            {
                POSBillItemCollection.POSBillItem item = SelectedBillItem;
                return (item != null && !item.IsNull("POSOrderNo")) ? "Order No.:" : "DS No.:";
            }
        }

        public bool ItemRemoveEnabled
        {
            get { string reason; return SelectedBillItem != null && _invoice.CanRemoveItem(_selectedItemSerial, out reason); }
        }

        public bool ItemReturnEnabled
        {
            get { return SelectedBillItem != null && _invoice.IsExecuteAllowed("AllowReturn"); }
        }

        /// <summary>
        /// The toggle's caption as its click handler compares it: "Sal&amp;e" on a return line
        /// (negative quantity), "R&amp;eturn" otherwise.
        /// </summary>
        public string SaleReturnButtonText
        {
            get
            {
                POSBillItemCollection.POSBillItem item = SelectedBillItem;
                return (item != null && item.Qty < 0) ? "Sal&e" : "R&eturn";
            }
        }

        public bool ItemDiscountEnabled
        {
            get { return SelectedBillItem != null && Convert.ToBoolean(VeldeBex.Security.Business.PolicySettingReader.Read("AllowItemLevelDiscounting")); }
        }

        public bool ItemEditPriceEnabled
        {
            get { return SelectedBillItem != null && Convert.ToBoolean(VeldeBex.Security.Business.PolicySettingReader.Read("AllowPriceOverwrite")); }
        }

        public bool ItemEditQtyEnabled
        {
            get { string reason; return _invoice.CanEditItemQty(_selectedItemSerial, true, out reason); }
        }

        public bool PromoDescriptionEnabled
        {
            get { return !string.IsNullOrEmpty(AppliedItemLevelPromotion); }
        }

        public bool ApplicablePromoDescriptionEnabled
        {
            get { return !string.IsNullOrEmpty(ApplicableItemLevelPromotion); }
        }

        // Bill actions of the collection centre pad (short right names, as its task pad checks them).
        public bool InvoiceDiscountEnabled
        {
            get { return Convert.ToBoolean(VeldeBex.Security.Business.PolicySettingReader.Read("AllowBillLevelDiscounting")); }
        }

        public bool VoidBillEnabled
        {
            get { return _invoice.IsExecuteAllowed("Void"); }
        }

        public bool BillReprintEnabled
        {
            get { return _invoice.IsExecuteAllowed("Reprint"); }
        }

        public bool BillReprintLastEnabled
        {
            get { return _invoice.IsExecuteAllowed("ReprintLast"); }
        }

        public bool IsUDFInfoEnabled
        {
            get { return _isUDFConfigured; }
        }

        public bool DSWiseDiscountEnabled
        {
            get { return _invoice.CanDiscountDeliverySlip(); }
        }

        public bool HoldOperationInCCEnabled
        {
            get { return _invoice.IsExecuteAllowed("Hold"); }
        }

        public bool RecallOperationInCCEnabled
        {
            get { return _invoice.IsExecuteAllowed("Hold"); }
        }

        // Task pad: session actions follow whether a session is open (as the session manager's).
        public bool CreateSessionEnabled
        {
            get { return !_terminal.CurrentSession.HasValue; }
        }

        public bool CloseSessionEnabled
        {
            get { return _terminal.CurrentSession.HasValue; }
        }

        public bool AllowBlindSessionClosure
        {
            get { return _terminal.CurrentSession.HasValue && Convert.ToBoolean(VeldeBex.Security.Business.PolicySettingReader.Read("AllowBlindSessionClosure")); }
        }

        /// <summary>
        /// The drawer summary's own checks: an open session, the policy, not a delivery slip terminal.
        /// </summary>
        public bool AllowDrawerSummaryView
        {
            get
            {
                return _terminal.CurrentSession.HasValue
                    && Convert.ToBoolean(VeldeBex.Security.Business.PolicySettingReader.Read("AllowDrawerSummaryView"))
                    && _terminal.POSMode != NPOS.Types.Terminal.POSMode.DeliverySlip;
            }
        }

        /// <summary>
        /// Amount entry needs an open session and the terminal's right (named by mode, as the
        /// terminal checks it on saving).
        /// </summary>
        public bool OpeningAmountEntryEnabled
        {
            get { return _terminal.CurrentSession.HasValue && _terminal.IsExecuteAllowed(_terminal.POSMode == NPOS.Types.Terminal.POSMode.POS ? "POSOpeningAmtEntry" : "OpeningAmtEntry"); }
        }

        public bool ClosingAmountEntryEnabled
        {
            get { return _terminal.CurrentSession.HasValue && _terminal.IsExecuteAllowed(_terminal.POSMode == NPOS.Types.Terminal.POSMode.POS ? "POSClosingAmtEntry" : "ClosingAmtEntry"); }
        }

        /// <summary>
        /// The online printing state: "Online Printing On" or "Online Printing Off".
        /// </summary>
        public string PrintButtonText
        {
            get { return _invoice.OnlinePrintingState ? "Online Printing On" : "Online Printing Off"; }
        }

        /// <summary>
        /// What the return mode button does next: "Set Return Mode Off" in return mode, else
        /// "Set Return Mode On".
        /// </summary>
        public string ReturnButtonText
        {
            get { return _invoice.ReturnMode ? "Set Return Mode Off" : "Set Return Mode On"; }
        }

        public bool ReturnModeEnabled
        {
            get { return !BillHasPOSOrderItems && _invoice.IsExecuteAllowed("AllowReturn"); }
        }

        public bool BelroZaInOutEnabled
        {
            get { return _invoice.IsExecuteAllowed("PayInOut"); }
        }

        public bool BelroZaDropEnabled
        {
            get { return _invoice.IsExecuteAllowed("PayDrop"); }
        }

        public bool DepositBillCreationAllowed
        {
            // The deposit bill's rules name the roles of a billing or collection till only
            // (DepositBillPOS.AddObjectAuthorizationRules); a delivery slip till takes no deposit.
            get
            {
                return (_terminal.POSMode == NPOS.Types.Terminal.POSMode.POS || _terminal.POSMode == NPOS.Types.Terminal.POSMode.CollectionCentre)
                    && VeldeBex.Security.AuthorizationRules.CanCreateObject(typeof(IXLEDEX.DepRefBill.Business.DepositBillPOS));
            }
        }

        public bool TakeOrderEnabled
        {
            get { return _invoice.IsExecuteAllowed("POSOrder"); }
        }

        /// <summary>
        /// Order items can be picked in sale mode with the POS order right.
        /// </summary>
        public bool OrderItemSelectionEnabled
        {
            get { return !_invoice.ReturnMode && _invoice.IsExecuteAllowed("POSOrder"); }
        }

        /// <summary>
        /// Only a terminal with a cash drawer configured opens one.
        /// </summary>
        public bool CashDrawerOpenEnabled
        {
            get { return !string.IsNullOrEmpty(_terminal.CashDrawerIntegration); }
        }

        // Customer pad: a bill with POS order lines keeps its customer.
        public bool AssignCustomerEnabled
        {
            get { string reason; return !BillHasPOSOrderItems && _invoice.CanAssignCustomer(out reason); }
        }

        public bool ClearCustomerEnabled
        {
            get { return AssignCustomerEnabled && _invoice.Customer.HasValue; }
        }

        public bool NewCustomerEnabled
        {
            get { string userName; return !BillHasPOSOrderItems && _invoice.CanCreateCustomer(out userName); }
        }

        // Item and tools pads.
        public bool ItemListSearchEnabled
        {
            get { return _invoice.IsExecuteAllowed(_terminal.POSMode == NPOS.Types.Terminal.POSMode.POS ? "POSItemListSearch" : "ItemListSearch"); }
        }

        public bool AssignSalesPersonEnabled
        {
            get { return Convert.ToBoolean(VeldeBex.Security.Business.PolicySettingReader.Read("AllowSalesPersonTagging")); }
        }

        public bool ItemServiceEnabled
        {
            get { return true; }
        }

        public bool CalculatorEnabled
        {
            get { return true; }
        }

        public bool OnScreenKeyBoardEnabled
        {
            get { return true; }
        }
        #endregion

        /// <summary>
        /// Gets the POSB ill id.
        /// </summary>
        /// <value>The POSB ill id.</value>
        public int POSBillId
        {
            get { return _invoice.POSBillId; }
        }

        /// <summary>
        /// Gets the applied item level promotion
        /// </summary>
        /// <value>The applied item level promotion</value>
        public string AppliedItemLevelPromotion
        {
            get { return _appliedItemLevelPromotion; }
            private set { _appliedItemLevelPromotion = value; OnPropertyChanged("AppliedItemLevelPromotion"); }
        }

        /// <summary>
        /// Gets the applicable item level promotion
        /// </summary>
        /// <value>The applicable item level promotion</value>
        public string ApplicableItemLevelPromotion
        {
            get 
            {
                // With no item table, or an empty one, the screen shows no applicable promotion,
                // even if the field still holds text from an earlier line.
                if (((POSBillItemCollection.POSBillItemDataTable)_invoice.POSBillItems) == null || ((POSBillItemCollection.POSBillItemDataTable)_invoice.POSBillItems).Rows.Count == 0)
                    return string.Empty;
                else
                    return _applicableItemLevelPromotion;
            }
            private set { _applicableItemLevelPromotion = value; OnPropertyChanged("ApplicableItemLevelPromotion"); }
        }

        /// <summary>
        /// Gets the bill no.
        /// </summary>
        /// <value>The bill no.</value>
        public string BillNo
        {
            get { return _invoice.BillNo; }
        }

        /// <summary>
        /// Gets the bill date.
        /// </summary>
        /// <value>The bill date.</value>
        public DateTime BillDate
        {
            get { return _invoice.BillDate; }
        }

        /// <summary>
        /// Gets the terminal.
        /// </summary>
        /// <value>The terminal.</value>
        public TerminalInfo Terminal
        {
            get { return _invoice.Terminal; }
        }

        /// <summary>
        /// Gets the customer.
        /// </summary>
        /// <value>The customer.</value>
        public CustomerInfo Customer
        {
            get { return _invoice.Customer; }
        }

        /// <summary>
        /// Gets the out stock point.
        /// </summary>
        /// <value>The out stock point.</value>
        public StockPointInfo OutStockPoint
        {
            get { return _invoice.OutStockPoint; }
        }

        /// <summary>
        /// Gets or sets the remarks.
        /// </summary>
        /// <value>The remarks.</value>
        public string Remarks
        {
            get { return _invoice.Remarks; }
            set { _invoice.Remarks = value; }
        }

        /// <summary>
        /// Gets the no of prints.
        /// </summary>
        /// <value>The no of prints.</value>
        public int NoOfPrints
        {
            get { return _invoice.NoOfPrints; }
        }

        /// <summary>
        /// Gets the net amt.
        /// </summary>
        /// <value>The net amt.</value>
        public decimal NetAmt
        {
            get { return _invoice.NetAmt; }
        }
        /// <summary>
        /// Gets the net payable.
        /// </summary>
        /// <value>The net payable.</value>
        public decimal NetPayable
        {
            get { return _invoice.NetPayable; }
        }

        /// <summary>
        /// Gets the memo discount process.
        /// </summary>
        /// <value>The memo discount process.</value>
        public string MemoDiscountProcess
        {
            get { return _invoice.MemoDiscountProcess; }
        }

        /// <summary>
        /// Gets the sale amt.
        /// </summary>
        /// <value>The sale amt.</value>
        public decimal SaleAmt
        {
            get { return _invoice.SaleAmt; }
        }

        /// <summary>
        /// Gets the return amt.
        /// </summary>
        /// <value>The return amt.</value>
        public decimal ReturnAmt
        {
            get { return _invoice.ReturnAmt; }
        }

        /// <summary>
        /// Gets the gross amount.
        /// </summary>
        /// <value>The gross amount.</value>
        public decimal GrossAmt
        {
            get { return _invoice.GrossAmt; }
        }

        /// <summary>
        /// To display Gross.
        /// </summary>
        /// <value>The gross.</value>
        public decimal GrossAmtDisplay
        {
            get { return _invoice.IGrossAmt; }
        }

        /// <summary>
        /// Gets the discount amt.
        /// </summary>
        /// <value>The discount amt.</value>
        public decimal DiscountAmt
        {
            get { return _invoice.DiscountAmt; }
        }

        /// <summary>
        /// Gets the charge amt.
        /// </summary>
        /// <value>The charge amt.</value>
        public decimal ChargeAmt
        {
            get { return _invoice.ChargeAmt; }
        }

        /// <summary>
        /// Gets the round off.
        /// </summary>
        /// <value>The round off.</value>
        public decimal RoundOff
        {
            get { return _invoice.RoundOff; }
        }

        /// <summary>
        /// Gets the tagged sales person.
        /// </summary>
        /// <value>The tagged sales person.</value>
        public SalesPersonInfo TaggedSalesPerson
        {
            get { return _invoice.TaggedSalesPerson; }
        }

        /// <summary>
        /// Gets the item sales person.
        /// </summary>
        /// <value>The item sales person.</value>
        public string ItemSalesPerson
        {
            get { return _itemSalesPerson; }
            private set { _itemSalesPerson = value; OnPropertyChanged("ItemSalesPerson"); }
        }

        /// <summary>
        /// Gets the item group display.
        /// </summary>
        /// <value>The item group display.</value>
        public string ItemGroupDisplay
        {
            get { return _itemGroupDisplay; }
            private set { _itemGroupDisplay = value; OnPropertyChanged("ItemGroupDisplay"); }
        }

        /// <summary>
        /// Gets the invoice discount.
        /// </summary>
        /// <value>The invoice discount.</value>
        public DiscountInfo InvoiceDiscount
        {
            get { return _invoice.InvoiceDiscount; }
        }

        /// <summary>
        /// Gets the discount amt.
        /// </summary>
        /// <value>The discount amt.</value>
        public decimal MDiscountAmt
        {
            get { return _itemMDiscountAmt; }
            private set { _itemMDiscountAmt = value; OnPropertyChanged("MDiscountAmt"); }
        }

        /// <summary>   
        /// Gets or sets the bar code.
        /// </summary>
        /// <value>The bar code.</value>
        public string BarCode
        {
            get { return _barCode; }
            set { _barCode = value; }
        }

        /// <summary>
        /// Gets the line item barcode.
        /// </summary>
        /// <value>The line item barcode.</value>
        public string LineItemBarcode
        {
            get { return _lineItemBarcode; }
            // Leading zeros are stripped on every assignment, so "000123" is shown as "123"; a
            // barcode made only of zeros becomes an empty string, and a null value throws here.
            private set { _lineItemBarcode = value.TrimStart('0'); OnPropertyChanged("LineItemBarcode"); }
        }

        /// <summary>
        /// Gets the line level item RSP.
        /// </summary>
        /// <value>The line level item RSP.</value>
        public decimal LineLevelItemRSP
        {
            get { return _linelevelRSP; }
            private set { _linelevelRSP = value; OnPropertyChanged("LineLevelItemRSP"); }
        }

        /// <summary>
        /// Gets the line level item RSP formatted.
        /// </summary>
        /// <value>The line level item RSP formatted.</value>
        public string LineLevelItemRSPFormatted
        {
            get { return _lineLevelRSPFormatted; }
            private set { _lineLevelRSPFormatted = value; OnPropertyChanged("LineLevelItemRSPFormatted"); }
        }

        /// <summary>
        /// Gets the sale qty.
        /// </summary>
        /// <value>The sale qty.</value>
        public string SaleQty
        {
            // Quantities and amounts are turned into strings with the app-wide formats, so the
            // screen shows them with the configured precision.
            get { return _invoice.SaleQty.ToString(AppContext.NumberFormatQuantity); }
        }

        /// <summary>
        /// Gets the return qty.
        /// </summary>
        /// <value>The return qty.</value>
        public string ReturnQty
        {
            get { return _invoice.ReturnQty.ToString(AppContext.NumberFormatQuantity); }
        }

        /// <summary>
        /// Gets the sale amt.
        /// </summary>
        /// <value>The sale amt.</value>
        public string SaleAmtDisplay
        {
            // The sale and return figures shown here are net amounts, not the SaleAmt and
            // ReturnAmt properties above.
            get { return _invoice.SaleNetAmt.ToString(AppContext.NumberFormatAmount); }
        }

        /// <summary>
        /// Gets the return amt.
        /// </summary>
        /// <value>The return amt.</value>
        public string ReturnAmtDisplay
        {
            get { return _invoice.ReturnNetAmt.ToString(AppContext.NumberFormatAmount); }
        }

        /// <summary>
        /// Gets the POSB ill items.
        /// </summary>
        /// <value>The POSB ill items.</value>
        public BindingSource POSBillItems
        {
            get
            {
                // The binding source is created once in the constructor and keeps that one
                // instance, so views bound to it keep working; its data source is attached lazily
                // the first time the invoice has an item table, and later reads return the same
                // source without re-reading the invoice.
                if (_posBillItemsBindingSource.DataSource != null)
                    return _posBillItemsBindingSource;
                else if (_invoice.POSBillItems != null)
                {
                    // Assigning the data source here rather than in the constructor lets the view
                    // read this property before the invoice has loaded its items; until then the
                    // getter returns null.
                    _posBillItemsBindingSource.DataSource = _invoice.POSBillItems;
                    return _posBillItemsBindingSource;
                }
                else
                    return null;
            }
        }
        /// <summary>
        /// Gets the terminal id.
        /// </summary>
        /// <value>The terminal id.</value>
        public int TerminalId
        {
            get { return _terminal.TerminalId; }
        }

        /// <summary>
        /// Gets the name of the terminal.
        /// </summary>
        /// <value>The name of the terminal.</value>
        public string TerminalName
        {
            get { return _terminal.TerminalName; }
        }

        /// <summary>
        /// Gets the initial.
        /// </summary>
        /// <value>The initial.</value>
        public string Initial
        {
            get { return _terminal.Initial; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is active.
        /// </summary>
        /// <value><c>true</c> if this instance is active; otherwise, <c>false</c>.</value>
        public bool IsActive
        {
            get { return _terminal.IsActive; }
        }

        /// <summary>
        /// Gets the date.
        /// </summary>
        /// <value>The date.</value>
        public DateTime CurrentDate
        {
            get { return AppContext.LoginDate; }
        }

        /// <summary>
        /// Gets the session info object for current session.
        /// </summary>
        /// <value>The current session.</value>
        public POSSessionInfo CurrentSession
        {
            get { return _terminal.CurrentSession; }
        }

        /// <summary>
        /// Gets the session info object for last closed session.
        /// </summary>
        /// <value>The last session.</value>
        public POSSessionInfo LastSession
        {
            get { return _terminal.LastSession; }
        }

        /// <summary>
        /// Gets the stock point.
        /// </summary>
        /// <value>The stock point.</value>
        public StockPointInfo TerminalStockPoint
        {
            get { return _terminal.StockPoint; }
        }

        /// <summary>
        /// Gets the name of the cashier.
        /// </summary>
        /// <value>The name of the cashier.</value>
        public string CashierName
        {
            get { return _terminal.CashierName; }
        }

        public bool ItemWiseReturnMode
        {
            get { return _itemWiseReturnMode; }
            private set { _itemWiseReturnMode = value; OnPropertyChanged("ItemWiseReturnMode"); }
        }

        /// <summary>
        /// Get Valid Upto Information as string
        /// </summary>
        public string ValidUpto
        {
            // Card dates are formatted day-first with a fixed pattern; without a card the field is
            // an empty string rather than null, so bound labels clear.
            get { return (this.Customer.Card.HasValue) ? this.Customer.Card.ValidUpto.Value.ToString("dd/MM/yyyy") : ""; }
        }

        public bool ViewItemImageEnabled
        {
            // The button is enabled only while the bill has at least one line.
            get { if (POSBillItems != null && POSBillItems.Count > 0) { return true; } else return false; }
        }
        /// <summary>
        /// Get Member Since Information as string
        /// </summary>
        public string MemberSince
        {
            get { return (this.Customer.Card.HasValue) ? this.Customer.MemberSince.Value.ToString("dd/MM/yyyy") : ""; }
        }

        /// <summary>
        /// Get Card No.
        /// </summary>
        public string CardNo
        {
            // Wraps the card number in a label for display, for example "(Card no.:1234)"; without
            // a card it is empty.
            get { return (this.Customer.Card.HasValue) ? "(Card no.:" + this.Customer.Card.CardNo + ")" : ""; }
        }

        /// <summary>
        /// Gets the bill discount details.
        /// </summary>
        /// <value>The bill discount details.</value>
        public string BillDiscountDetails
        {
            // Without an invoice discount the result is an empty string. A discount capped by the
            // maximum amount shows that rounded cap in currency; otherwise a "P" basis shows the
            // factor as a percentage and any other basis shows it in currency.
            get
            {
                string discDetails = string.Empty;
                if (_invoice.InvoiceDiscount.HasValue)
                {
                    if (_invoice.IsBillDiscOverriddenByMaxDiscAmt())
                    {
                        // The cap is rounded to a whole number for display only, for example
                        // 149.60 shows as "150". A null maximum throws on the cast.
                        discDetails = _invoice.InvoiceDiscount.DiscountDesc + " (" + Math.Round((decimal)_invoice.MaxDiscountAmt) + " " + AppContext.CurrencySymbol + ")";
                    }
                    else
                    {
                        // Only basis "P" is treated as a percentage, so "Flat 10 (10 %)" versus
                        // "Flat 10 (10 $)" depends on this single code.
                        string sign = _invoice.InvoiceDiscount.Basis == "P" ? "%" : AppContext.CurrencySymbol;
                        discDetails = _invoice.InvoiceDiscount.DiscountDesc + " (" + _invoice.InvoiceDiscount.Factor + " " + sign + ")";
                    }
                }
                return discDetails;
            }
        }

        public NPOS.Types.Terminal.POSMode POSMode
        {
            get { return _terminal.POSMode; }
        }

        public string ItemRemarksDisplay
        {
            get { return _itemRemarksDisplay; }
            set { _itemRemarksDisplay = value; OnPropertyChanged("ItemRemarksDisplay"); }
        }

        public string ReturnRemarksDisplay
        {
            get { return _returnRemarksDisplay; }
            set { _returnRemarksDisplay = value; OnPropertyChanged("ReturnRemarksDisplay"); }
        }

        /// <summary>
        /// Get StockPoint of the terminal
        /// </summary>
        public string StockPoint
        {
            get { return _terminal.StockPoint.StockPointName; }
        }

        /// <summary>
        /// Get the last bill No. of the terminal
        /// </summary>
        public string LastBillNo
        {
            get { return _terminal.LastBillNo; }
        }

        public string LineLevelDSNoDisplay
        {
            get { return _lineLevelDSNoDisplay; }
            set { _lineLevelDSNoDisplay = value; OnPropertyChanged("LineLevelDSNoDisplay"); }
        }

        public string PromoDescription
        {
            get { return _promoDescription; }
            set { _promoDescription = value; OnPropertyChanged("PromoDescription"); }
        }

        /// <summary>
        /// Neither of these setters raises a change notification, so bound controls do not refresh
        /// when they are set.
        /// </summary>
        public decimal CurrentCashBalance
        {
            get { return _currentCashBalance; }
            set { _currentCashBalance = value; }
        }
        public int PaymentDropId
        {
            get { return _paymentDropId; }
            set { _paymentDropId = value; }
        }

        #endregion

        #region Task
        /// <summary>
        /// Method to refresh session object in BE on changing cashier without closing session.
        /// </summary>
        public void RefreshSession()
        {
            // Reloads the session held for the terminal, so a cashier change shows without closing
            // the session.
            _terminal.RefreshSession();
        }

        //This will clear dictionary Cache and invoice level dictionary
        public void ClearDictionaryOnBillClear()
        {
            _invoice.clearDictionary();
        }

        public void OpenPayDrop()
        {
            try
            {
                PaymentDrop.UI.Presenter.PaymentDropPresenter pm = new PaymentDrop.UI.Presenter.PaymentDropPresenter(NPOS.Types.PaymentDrop.CallerModuleType.SalesInvoice);

                if (!pm.CanOpenPaymentDrop())
                    return;

                pm.AddNew();
                Form form = WindowsHelper.LoadControlInForm(pm.UI, "Payment Drop", true);
                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.FormBorderStyle = FormBorderStyle.FixedSingle;
                form.ShowDialog();

                if (form.DialogResult == DialogResult.Cancel)
                    WindowsHelper.UnloadControlFromForm(form, pm.UI);

                form.Dispose();
                pm.Dispose();
            }
            catch (Exception)
            {
             
            }
        }
        #endregion

        /// <summary>
        /// "Policy" on the item means the terminal-wide NegativeStockCheckMode setting applies. Any
        /// other value is the item's own mode and is returned as it is.
        /// </summary>
        private string DeriveNegativeStockMode(NPOS.Types.ItemMaster.ItemInfo item)
        {
            if (item.NegativeStockAlert == "Policy")
                return VeldeBex.Security.Business.PolicySettingReader.Read("NegativeStockCheckMode").ToString();
            return item.NegativeStockAlert;
        }

        /// <summary>
        /// Splits a scanned string on the first character of separatorCharacter into a barcode and
        /// a weight. A string without the separator counts as valid, with an empty barcode and a
        /// weight of 0. Example: with "*", "123*1.5" gives barcode "123" and weight 1.5. "1*2*3"
        /// fails, and so does "123*0".
        /// </summary>
        private bool IsScannedBarcodeValid(string scannedString, string separatorCharacter, out string barcode, out decimal weightedQty)
        {
            barcode = string.Empty;
            weightedQty = 0;

            // An empty separatorCharacter throws IndexOutOfRangeException here.
            char delChar = separatorCharacter[0];

            if (scannedString.IndexOf(delChar) < 0)
                return true; //this is not a weight barcode

            var scannedStrings = scannedString.Trim().Split(delChar);
            if (scannedStrings.Length > 2) //check if it can be a valid weight barcode with a single delimiting character
                return false;

            barcode = scannedStrings[0];

            string qty = scannedStrings[1];
            // An empty weight part, as in "123*", is accepted with weight 0.
            if (!string.IsNullOrEmpty(qty))
            {
                decimal temp;
                if (!Decimal.TryParse(qty, out temp)) //barcode weight must be numeric
                    return false;

                weightedQty = DBValueToCLRConverter.ToDecimal(qty, 0);
                if (weightedQty <= 0)
                    return false;
            }

            return true;
        }

        private void HandleAutoQtyPopClosed(object sender, GlobalEventArgs e)
        {
            // EventData is "accepted,qty,rsp". For example, "1,2.5,99.00" sets the quantity to 2.5
            // and the RSP override to 99.00. Fewer than three parts throws when the flag is 1.
            string[] retVal = ((string)e.EventData).Split(',');

            _priceAndQtyChangeAccepted = DBValueToCLRConverter.ToInt(retVal[0], 0);

            if (_priceAndQtyChangeAccepted == 1)
            {
                // The RSP defaults to 0.00 when it cannot be converted. A rejected popup clears
                // only the RSP override and keeps the current quantity.
                _finalQty = DBValueToCLRConverter.ToDecimal(retVal[1]);
                _finalRSP = DBValueToCLRConverter.ToDecimal(retVal[2], 0.00m);
            }
            else {
                _finalRSP = null;
            }

        }

        private void HandleMultiPriceListClosed(object sender, GlobalEventArgs e)
        {
            // EventData is "selected,rsp,mrp". For example, "1,120.00,150.00" marks a price as
            // chosen with RSP 120 and MRP 150.
            string[] retVal = ((string)e.EventData).Split(',');

            _priceSelected = DBValueToCLRConverter.ToInt(retVal[0], 0);
            _applicableRSP = DBValueToCLRConverter.ToDecimal(retVal[1]);
            _applicableMRP = DBValueToCLRConverter.ToDecimal(retVal[2]);
        }

        #region Function buttons
        /// <summary>
        /// False while the payment screen is open (between MOPUIOpen and MOPUIClose): the view's
        /// function keys and buttons wait for it.
        /// </summary>
        public bool FunctionButtonsEnabled
        {
            get { return _functionButtonsEnabled; }
            private set
            {
                _functionButtonsEnabled = value;
                OnPropertyChanged("FunctionButtonsEnabled");
            }
        }

        private void HandleMOPUIOpen(object sender, GlobalEventArgs e)
        {
            FunctionButtonsEnabled = false;
        }

        private void HandleMOPUIClose(object sender, GlobalEventArgs e)
        {
            FunctionButtonsEnabled = true;
        }

        /// <summary>
        /// The signed-in user changed, so the rights-based enabled states are read again.
        /// </summary>
        private void _invoice_UserSwitched(object sender, UserSwitchedEventArgs e)
        {
            _isUserSwitched = true;
            OnDataBindingChanged();
        }
        #endregion

        #region Domain model binding
        protected override void BindToDomainModels()
        {
            _invoice.PropertyChanged += new PropertyChangedEventHandler(_invoice_PropertyChanged);
        }

        protected override void UnbindFromDomainModels()
        {
            _invoice.PropertyChanged -= new PropertyChangedEventHandler(_invoice_PropertyChanged);
        }

        /// <summary>
        /// The bound properties read straight from the invoice: its change is announced under its
        /// own name, with the bill's totals the view shows formatted.
        /// </summary>
        private void _invoice_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
            OnPropertyChanged("NetPayable");
            OnPropertyChanged("SaleQty");
            OnPropertyChanged("ReturnQty");
            OnPropertyChanged("SaleAmtDisplay");
            OnPropertyChanged("ReturnAmtDisplay");
            OnPropertyChanged("BillDiscountDetails");
        }
        #endregion

        #region Printing
        /// <summary>
        /// Printing from the screen follows the PrinterOnOff right, as the task pads' hold prints do.
        /// </summary>
        public bool OnlinePrintingEnabled
        {
            get { return _invoice.IsExecuteAllowed("PrinterOnOff"); }
        }
        #endregion
    }
}
