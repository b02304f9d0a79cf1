/*
 * Backs the payment options screen of an invoice by exposing the invoice's net payable, paid, due
 * and change amounts, both raw and as two-decimal strings, read live from the invoice on every
 * call. The invoice, task and current terminal come from the Unity container. The constructor
 * registers this object with the application event broker, hooks the invoice's BeforeSave, binds
 * to the domain models and switches the invoice to NPOS transaction mode. OnDispose removes the
 * broker registrations and the BeforeSave hook, unbinds, and sets the mode back to Default. The
 * selected payment method's type and plugin details sit in properties that raise change
 * notifications for bound controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security.Business;
using VeldeBex.EventBroker;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.SharedBusiness.Business;
using IXLEDEX.SharedBusiness;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.Terminal.UI;
using IXLEDEX.Customer.Business;
using TraceFormatter = IXLEDEX.Common.TraceFormatter;
using System.Diagnostics;
using MessageBox=System.Windows.Forms.MessageBox;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using IXLEDEX.PayInPayOut.Business;
using IXLEDEX.PaymentDrop.Business;
using IXLEDEX.Common.UI;
using IXLEDEX.Wallet.UI;
using IXLEDEX.Customer;

namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public partial class MOPPresentation : PresentationModelBase
    {
        /// <summary>
        /// The ampersand marks the next letter as the keyboard access key when the caption is shown
        /// on a Windows Forms button.
        /// </summary>
        public const string DEBIT_NOTE_ISSUE_CAPTION = "&Issue Debit Note and Save";
        public const string CREDIT_NOTE_ISSUE_CAPTION = "&Issue Credit Note and Save";
        bool _isForeignCurrency = false;
        string _foreignCurrencySymbol;
        string _forexRateDisplay;
        IInvoice _invoice; 
        ITask _task; 
        ICurrentTerminal _terminal;
        string _mopType;
        /// <summary>
        /// These filter fields start empty and receive their row filter expressions in the
        /// constructor.
        /// </summary>
        string _supressCNIAndDNITypeMOP = string.Empty;
        string _supressCNIDNIAndDNATypeMOP = string.Empty;
        string _supressRedemptionTypeMOP = string.Empty;
        string _plugin = string.Empty;
        string _pluginClassName = string.Empty;
        string _pluginMethodName = string.Empty;
        BindingSource _mopBindingSource; 
        decimal _dueAmt; 
        decimal _mopTenderedAmount; 
        decimal _forexRate;
        decimal _lastNetPayable = 0.00M;
        decimal _lastPaidAmt = 0.00M;
        string _OTP = string.Empty;
        string _pseudoNumber = string.Empty;
        int? _OTPCode = 0;
        bool _memberIsverified = false;
        bool _generatePDF = false;
        bool _isSMSConfigured = false;
        bool _isDenominationApplicable = false;
        bool _isMultiLineAllowed = false;
        bool _isBusy = false;
        string _detailButtonCaption = "";
        int? _cardNoDigitsToCapture;
        internal bool isLastRowInMOP = false;
        bool _canIssueDebitNote;
        bool _clerEMRREDPoints = false;
        int? _OTPAuthorizedByCode = null;
        int _paymentDropId = 0;
        public event EventHandler<GlobalEventArgs> ViewContainerSizeChangeRequested;
        /// <summary>
        /// Each raiser here calls the event only when at least one handler is attached, so raising
        /// with no subscribers does nothing.
        /// </summary>
        void OnViewContainerSizeChangeRequested(object sender, GlobalEventArgs e) {
            if (ViewContainerSizeChangeRequested != null) { ViewContainerSizeChangeRequested(sender, e); }
        }
        public event EventHandler<GlobalEventArgs> DeliverySlipRemoved;
        void OnDeliverySlipRemoved(object sender, GlobalEventArgs e) {
            if (DeliverySlipRemoved != null) { DeliverySlipRemoved(sender, e); }
        }
        public event EventHandler<GlobalEventArgs> BillCleared;
        void OnBillCleared(object sender, GlobalEventArgs e)
        {
            if (BillCleared != null) { BillCleared(sender, e); }
        }
        public event EventHandler<GlobalEventArgs> WalletPaymentDone;
        void OnWalletPaymentDone(object sender, GlobalEventArgs e)
        {
            if (WalletPaymentDone != null) { WalletPaymentDone(sender, e); }
        }
        public event EventHandler<GlobalEventArgs> TPLoyaltyUIClosed;
        void OnTPLoyaltyUIClosed(object sender, GlobalEventArgs e)
        {
            if (TPLoyaltyUIClosed != null) { TPLoyaltyUIClosed(sender, e); }
        }
        public MOPPresentation()
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin Constructor")); 
            // Every amount property below reads from this resolved invoice, so the screen shows
            // whatever state that instance holds.
            _invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();
            this.DisplayName = "Payment Options";
            // Each expression is a row filter string that leaves out the listed MOP type codes.
            this._supressCNIAndDNITypeMOP = "MOPType <> 'CNI' AND MOPType <> 'DNI'";
            this._supressCNIDNIAndDNATypeMOP = "MOPType <> 'DNA' AND MOPType <> 'CNI' AND MOPType <> 'DNI'";
            this._supressRedemptionTypeMOP = "MOPType <> 'RED'";
            // Registration is by event name, so the broker can route these events to subscribers
            // without a direct reference to this class. Every publisher and subscriber registered
            // here has a matching unregistration in OnDispose.
            ApplicationEventBroker.Instance.RegisterPublisher(
                "ViewContainerSizeChangeRequested", this, "ViewContainerSizeChangeRequested");
            ApplicationEventBroker.Instance.RegisterSubscriber("PointsRedeemed", new EventHandler<GlobalEventArgs>(HandlePointsRedeemed));
            ApplicationEventBroker.Instance.RegisterPublisher("DeliverySlipRemoved", this, "DeliverySlipRemoved");
            ApplicationEventBroker.Instance.RegisterPublisher("BillCleared", this, "BillCleared");
            ApplicationEventBroker.Instance.RegisterPublisher("WalletPaymentDone", this, "WalletPaymentDone");
            ApplicationEventBroker.Instance.RegisterPublisher("TPLoyaltyUIClosed", this, "TPLoyaltyUIClosed");
            _mopBindingSource = new BindingSource();
            // The handler is attached before any binding takes place, so later changes of the
            // current row reach _mopBindingSource_CurrentChanged.
            _mopBindingSource.CurrentChanged += new EventHandler(_mopBindingSource_CurrentChanged);
            // Detached again in OnDispose, so a disposed screen stops reacting when the invoice
            // saves.
            _invoice.BeforeSave += new EventHandler(_invoice_BeforeSave);
            // The 'as int?' cast yields null rather than throwing when the value read is not a
            // boxed int.
            _cardNoDigitsToCapture = PolicySettingReader.Read("CreditCardDigitsToCapture") as int?;
            // OnDispose mirrors these two steps: it unbinds, then sets the operation mode back to
            // Default.
            this.BindToDomainModels();
            _invoice.SetOperationMode(OperationModes.NPOSTransaction);
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End Constructor")); 
        }
        protected override void OnDispose() {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin OnDispose")); 
            
            ApplicationEventBroker.Instance.UnregisterPublisher(
                "ViewContainerSizeChangeRequested", this, "ViewContainerSizeChangeRequested");
            // Delegates for the same method on the same object compare equal, so a fresh delegate
            // instance can identify the handler registered in the constructor.
            ApplicationEventBroker.Instance.UnregisterSubscriber("PointsRedeemed", new EventHandler<GlobalEventArgs>(this.HandlePointsRedeemed));
            ApplicationEventBroker.Instance.UnregisterPublisher("DeliverySlipRemoved", this, "DeliverySlipRemoved");
            ApplicationEventBroker.Instance.UnregisterPublisher("BillCleared", this, "BillCleared");
            ApplicationEventBroker.Instance.UnregisterPublisher("WalletPaymentDone", this, "WalletPaymentDone");
            ApplicationEventBroker.Instance.UnregisterPublisher("TPLoyaltyUIClosed", this, "TPLoyaltyUIClosed");
            _invoice.BeforeSave -= new EventHandler(_invoice_BeforeSave);
            this.UnbindFromDomainModels();
            _invoice.SetOperationMode(OperationModes.Default);
            // The base cleanup runs only after this class has released its broker registrations
            // and invoice hooks.
            base.OnDispose();
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End OnDispose")); 
        }
        /// <summary>
        /// Has no backing field; the value is recomputed from the invoice on each read.
        /// </summary>
        public decimal NetPayable {
            get { return _invoice.NetPayable; }
        }
        public decimal DueAmount
        {
            // Reads the invoice on every call.
            get { return _invoice.DueAmount; }
            private set { _dueAmt = value; }
        }
        public decimal PaidAmount {
            get
            {
                return _invoice.PaidAmt;
            }
        }
        public decimal ChangeRefund {
           get { return _invoice.ChangeRefund; }
        }
        /// <summary>
        /// Raising PropertyChanged lets bound controls refresh when the symbol changes.
        /// </summary>
        public string ForeignCurrencySymbol
        {
            get
            {
                return _foreignCurrencySymbol;
            }
            set
            {
                _foreignCurrencySymbol = value;
                this.OnPropertyChanged("ForeignCurrencySymbol");
            }
        }
        /// <summary>
        /// The setter is private, so only this class can change the displayed rate, and each change
        /// raises PropertyChanged.
        /// </summary>
        public string ForexRateDisplay {
            get {
                return _forexRateDisplay;
            }
            private set {
                _forexRateDisplay = value;
                this.OnPropertyChanged("ForexRateDisplay");
            }
        }
        /// <summary>
        /// Exposes the binding source itself, so views can bind to it directly and its
        /// CurrentChanged handler sees their row changes.
        /// </summary>
        public BindingSource List
        {
            get { return _mopBindingSource; }
        }
        /// <summary>
        /// Settable only inside this class; each assignment raises PropertyChanged so the view can
        /// react to the selected payment type.
        /// </summary>
        public string MOPType {
            get
            {
                return _mopType;
            }
            private set
            {
                _mopType = value;
                this.OnPropertyChanged("MOPType");
            }
        }
        /// <summary>
        /// Plugin, PluginClassName and PluginMethodName follow the same pattern: a private setter
        /// that raises PropertyChanged.
        /// </summary>
        public string Plugin {
            get {
                return _plugin;
            }
            private set {
                _plugin = value;
                this.OnPropertyChanged("Plugin");
            }
        }
        public string PluginClassName {
            get {
                return _pluginClassName;
            }
            private set {
                _pluginClassName = value;
                this.OnPropertyChanged("PluginClassName");
            }
        }
        public string PluginMethodName {
            get {
                return _pluginMethodName;
            }
            private set {
                _pluginMethodName = value;
                this.OnPropertyChanged("PluginMethodName");
            }
        }
        /// <summary>
        /// The custom format always gives exactly two decimals and no thousands separator. For
        /// example, 1234.5 becomes "1234.50" and 7 becomes "7.00"; the decimal mark follows the
        /// current culture.
        /// </summary>
        public string NetPayableAmountFormatted
        {
            get 
            {
                return string.Format("{0:0.00}", _invoice.NetPayable);
            }
        }
        public string PaidAmountFormatted
        {
            get
            {
                return String.Format("{0:0.00}", PaidAmount);
            }
        }
        public string DueAmountFormatted
        {
            get
            {
                return string.Format("{0:0.00}", DueAmount); 
            }
        }
        /// <summary>
        /// Uses the same two-decimal format as the other formatted amounts, applied to the
        /// invoice's ChangeRefund.
        /// </summary>
        public string ChangeRefundAmountFormatted {
            get {
                return string.Format("{0:0.00}", ChangeRefund); 
            }
        }
        /// <summary>
        /// Unlike the other settable properties, changes here raise no PropertyChanged, so bound
        /// controls are not told when the value changes.
        /// </summary>
        public bool IsBusy {
            get {
                return _isBusy;
            }
            private set {
                _isBusy = value;
            }
        }
    }
}
