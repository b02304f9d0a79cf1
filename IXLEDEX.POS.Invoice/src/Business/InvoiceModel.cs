/*
 * Models one point-of-sale invoice: the bill header, its item, payment-mode, denomination,
 * gift-voucher and credit-note tables, and the promotion and loyalty state gathered while the bill
 * is built. Initialize wires everything up. It resolves the data-access layer, the current
 * terminal and the document-number generators through Unity. It loads the numbering scheme that
 * fits the terminal's mode, creates the empty tables with two-decimal rounding on their money
 * columns, and reads policy settings. Most header values are exposed as properties that read
 * through GetProperty and write through private SetProperty calls, each with a name key and a
 * fallback value. The events let other components react to promo resolution, user switches,
 * resequencing, display refreshes and saving.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Transactions;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security.Business;
using VeldeBex.EventBroker;
using VeldeBex.Types;
using Microsoft.Practices.Unity;
using IXLEDEX.Common;
using IXLEDEX.Inventory;
using IXLEDEX.POS.Invoice.DataAccess;
using IXLEDEX.POS.Invoice.Properties;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.Security.Business;
using IXLEDEX.SharedBusiness;
using NPOS.Types;
using NPOS.Types.Customer;
using NPOS.Types.Discount;
using NPOS.Types.DocNumbering;
using NPOS.Types.GST;
using NPOS.Types.StockAudit;
using NPOS.Types.Terminal;
using IXLEDEX.POS.Invoice.Business.Validators;
using IXLEDEX.POS.Invoice.Business.Promotion;
using IXLEDEX.POS.Invoice.Business.Loyalty;
using NPOS.Types.MyStore;
using Newtonsoft.Json.Linq;
using TerminalInfo = IXLEDEX.POS.Terminal.Business.TerminalInfo;

namespace IXLEDEX.POS.Invoice.Business
{
    /// <summary>
    /// Represents an invoice in NPOS system
    /// </summary>
    [InvoiceValidatorAttribute]
    public partial class InvoiceModel : RootBusinessObjectBase, IInvoice
    {
        #region Event Handlers

        /// <summary>
        /// Raised for a hold-bill cancellation; the handler type is named for it, and no raising
        /// code appears here.
        /// </summary>
        public event CancelHoldBillEventHandler HoldBillCancelled;

        public event PromoClearedInCurrentBillEventHandler PromoClearedInCurrentBill;

        public event PromoResumedInCurrentBillEventHandler PromoResumedInCurrentBill;

        public event UserSwitchedEventHandler UserSwitched;

        public event BillItemsResequencedEventHandler BillItemsResequenced;

        /// <summary>
        /// Takes plain EventArgs handlers, so subscribers learn only that the customer display
        /// needs redrawing, not what changed.
        /// </summary>
        public event EventHandler VFDRefreshRequired;

        public event EventHandler CashBalanceLimitCrossed;

        public event EventHandler BeforeSave;

        public event AfterPromoItemSpliitingEventHandler AfterPromoItemSplitting;

        /// <summary>
        /// Initialize registers this event with the application event broker under the same name,
        /// so broker subscribers can receive it as well as direct subscribers.
        /// </summary>
        public event EventHandler<GlobalEventArgs> ItemPromoResolving;
        /// <summary>
        /// Forwards to ItemPromoResolving subscribers. It passes on the sender it was given rather
        /// than this model, so handlers see whoever started the resolution.
        /// </summary>
        private void OnItemPromoResolving(object sender, GlobalEventArgs e)
        {
            // The null check skips the call when nobody has subscribed; invoking a null delegate
            // would throw.
            if (ItemPromoResolving != null)
                ItemPromoResolving(sender, e);
        }

        /// <summary>
        /// Counterpart of ItemPromoResolving, registered with the broker in the same way. Listeners
        /// can pair the two events to bracket the work of resolving an item promotion.
        /// </summary>
        public event EventHandler<GlobalEventArgs> ItemPromoResolved;
        /// <summary>
        /// Raises ItemPromoResolved the same way OnItemPromoResolving raises its event: only when
        /// there are subscribers, and with the caller's sender.
        /// </summary>
        private void OnItemPromoResolved(object sender, GlobalEventArgs e)
        {
            if (ItemPromoResolved != null)
                ItemPromoResolved(sender, e);
        }
        #endregion Event Handlers

        #region Members
        /// <summary>
        /// Running counter for bill item sequence numbers; how it advances is set by the
        /// item-adding code.
        /// </summary>
        private int _posBillItemSequence;
        private decimal _saleQty;
        private decimal _returnQty;
        private int _posBillId;
        private string _billNo;
        private string _issuedCRNoteNo;
        private string _issuedDNoteNo;
        private string _GSTDocNo;
        private string _globalPOSBillCNId;
        private string _globalPOSBillCNNo;
        /// <summary>
        /// Held as an Int32 rather than a bool, so code that reads it compares numbers rather than
        /// testing true or false.
        /// </summary>
        private Int32 _isGlobalCN;
        private Int32 _POSBillCNId;
        private bool _isGlobalPOSBillUpdatedInWeb;
        private bool _isGlobalPOSBillCNAdjustedInWeb;
        private DateTime _billDate;
        private string _remarks;
        private int _noOfPrints;
        private string _mDiscountProcess;
        private decimal _mrpAmt;
        private decimal _basicAmt;
        private decimal _promoAmt;
        private decimal _iDiscountAmt;
        private decimal _mDiscountAmt;
        private decimal _saleAmt;
        private decimal _returnAmt;
        private decimal _grossAmt;
        private decimal _iGrossAmt;
        private decimal _discountAmt;
        private decimal _netAmt;
        private decimal _netPayable;
        private decimal _walletAmt;
        private BalanceStatus _billBalanceStatus;
        private string _promoCode;
        private string _promoNo;
        private string _promoName;
        private DateTime? _promoStartDate;
        private DateTime? _promoEndDate;
        private DateTime? _promoStartTime;
        private DateTime? _promoEndTime;
        private string _promoAdvtMedia;
        private decimal? _promoSlabRangeFrom;
        private decimal? _promoSlabRangeTo;
        private string _promoBenefit;
        private decimal _chargeAmt;
        private decimal _roundOff;
        private decimal _paidAmt;
        private decimal _changeRefund;
        private long _timestamp;
        private int _creatorId;
        private string _creatorName;
        private DateTime _createdOn;
        private TerminalInfo _terminal;
        private CustomerInfo _customer;
        private StockPointInfo _outStockPoint;
        private POSSessionInfo _session;
        private POSSettlementInfo _settlementInfo;
        private DiscountInfo _invoiceDiscountInfo;
        private SalesPersonInfo _taggedSalesPersonInfo;
        private ICurrentTerminal _currentTerminal;
        private TradeGroupInfo _tradeGroupInfo;
        /// <summary>
        /// Holds results of bill searches. Unlike the item table, it can be replaced through the
        /// public POSBillSearchItems setter.
        /// </summary>
        private IXLEDEX.POS.Invoice.Business.POSBillSearch.BillDetailDataTable _posBillSearchItems;
        private IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillItemDataTable _posBillItems;
        private IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillMOPsDataTable _posBillMOPs;
        private IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillMOPDenoDataTable _posBillMOPDenos;
        private IXLEDEX.POS.Invoice.Business.POSBillItemCollection.GlobalPOSBillCNDataTable _globalCreditNotesTable;
        /// <summary>
        /// Five generators are resolved separately in Initialize, one each for bills, credit notes,
        /// debit notes, delivery slips and the GST document number. Initialize loads a scheme into
        /// only some of them.
        /// </summary>
        private IDocNumberGenerator _billDocNumberGenerator;
        private IDocNumberGenerator _creditNoteDocNumberGenerator;
        private IDocNumberGenerator _debitNoteDocNumberGenerator;
        private IDocNumberGenerator _deliverySlipDocNumberGenerator;
        private IDocNumberGenerator _billGSTDocNoGenerator;
        private bool _insideComputeMOP;
        private bool _insideComputeDenominations;
        private bool newItemOnEachScan;
        private int _posBillHoldId;
        private int _deliverySlipHoldId;
        /// <summary>
        /// Nullable. MaxDiscountAmt reads it with GetValueOrDefault, so an unset value reads as
        /// zero.
        /// </summary>
        private decimal? maxDiscAmt;
        private decimal billDiscAmt;
        private decimal? minimumBillValue;
        private ThirdPartyLoyalty _thirdPartyLoyalty;
        private IInvoiceDataAccess _DAL;
        private PromoResolver _promoResolver;
        private BillPromotion _billPromotion;
        private int? _cardNoDigitsToCapture;
        /// <summary>
        /// Held as an Int32 flag rather than a bool.
        /// </summary>
        private Int32 _allowBillValueRoundOff;
        private decimal _capillaryDiscountAmount;
        /// <summary>
        /// These internal flags start false and can be set by other classes in the same assembly to
        /// steer how a save is recorded.
        /// </summary>
        internal bool _saveAsCreditNote = false;
        internal bool _saveAsDebitNote = false;
        internal bool _canIssueCreditNote = false;
        internal bool _creditNoteDocSchemeAvailable;
        internal bool _debitNoteDocSchemeAvailable;
        /// <summary>
        /// Fixed module code kept as a constant so every use in the class shares one value.
        /// </summary>
        private const string ModuleShortCode = "POS";
        private LoyaltyDiscountBenefitResolver _loyaltyDiscountResolver;
        private LoyaltyPointBenefitResolver _loyaltyPointsResolver;
        private decimal? _LPDiscountAmt;
        private decimal? _LPPointsEarned;
        private decimal _forexRate;
        private decimal _dueAmt;
        private decimal _exTaxAmt;
        private decimal _saleNetAmt;
        private decimal _returnNetAmt;
        private IOpenJournalAssortments _openJournalAssortments;
        private NPOSUser _loginUser;
        private string _UDF1;
        private string _UDF2;
        private string _UDF3;
        private string _UDF4;
        private string _UDF5;
        private string _UDF6;
        private string _UDF7;
        private string _UDF8;
        private string _UDF9;
        private string _UDF10;
        private int? _UDFNUM01;
        private int? _UDFNUM02;
        private int? _UDFNUM03;
        private int? _UDFNUM04;
        private int? _UDFNUM05;
        private DateTime? _UDFDATE01;
        private DateTime? _UDFDATE02;
        private DateTime? _UDFDATE03;
        private DateTime? _UDFDATE04;
        private DateTime? _UDFDATE05;
        private string _VFDLine1;
        private string _VFDLine2;
        private OperationModes _mode;
        private POSBillItemCollection.RedeemGVDataTable _redeemedGvs;
        private IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillDeliverySlipsDataTable _posBillDeliverySlips;
        private MyStoreInfo _storeInfo;
        private List<int> _recalledDeliverySlips;
        private long? _tpCRMCustomerMobile;
        private decimal? _tpCRMRedFactor;
        private string _mobileNo;
        private int? _OTPAuthorizedBy;
        private bool _OTPVerified;
        private int? _OTPCode;
        /// <summary>
        /// Built in Initialize with the columns PromoCode, ItemId, Priority, PromoName and
        /// PromoDescription. Code that fills it must use those names and types.
        /// </summary>
        private DataTable _applicablePromosInBill;
        /// <summary>
        /// Built in Initialize with the columns PromoMasterId, PromoName, Seq and LineBenefit,
        /// keyed by promo master id.
        /// </summary>
        private DataTable _applicablePromoDetailsInBill;
        private string message;
        public decimal? currentRSP;
        /// <summary>
        /// Created empty in Initialize and keyed by item id as a string; a key can be present only
        /// once in a Dictionary.
        /// </summary>
        private Dictionary<string, decimal> _itemIdwiseESP;
        private POSSessionInfo _currentSession;
        public int _sessionId;
        public decimal _cashBalance;
        /// <summary>
        /// Gathers the five document-number generators in the order bill, credit note, debit note,
        /// GST, delivery slip, so code can work on all of them in one loop.
        /// </summary>
        private List<IDocNumberGenerator> _docgenerator;
        #endregion Members   

        #region Initialization
        /// <summary>
        /// Runs once when the model is set up. It resolves its dependencies first, because the
        /// scheme checks below read the current terminal. It throws BLLException when the terminal
        /// lacks the document scheme its mode needs, so a model is never left without a numbering
        /// scheme for its main document type. Later steps create empty tables and read policy
        /// settings, so a new model starts with no items, payments or vouchers.
        /// </summary>
        protected override void Initialize()
        {
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "Begin Initialize"));

            // Everything resolved here comes from the shared Unity container; whether each Resolve
            // returns a new generator or a shared one depends on how IDocNumberGenerator is
            // registered.
            _DAL = Unity.Instance.Resolve<IInvoiceDataAccess>();
            _currentTerminal = Unity.Instance.Resolve<ICurrentTerminal>();
            _billDocNumberGenerator = Unity.Instance.Resolve<IDocNumberGenerator>();
            _creditNoteDocNumberGenerator = Unity.Instance.Resolve<IDocNumberGenerator>();
            _debitNoteDocNumberGenerator = Unity.Instance.Resolve<IDocNumberGenerator>();
            _openJournalAssortments = Unity.Instance.Resolve<IOpenJournalAssortments>();
            _deliverySlipDocNumberGenerator = Unity.Instance.Resolve<IDocNumberGenerator>();
            _billGSTDocNoGenerator = Unity.Instance.Resolve<IDocNumberGenerator>();

            // Built after all five Resolve calls so the list never holds an unassigned generator.
            _docgenerator = new List<IDocNumberGenerator>
            {
                _billDocNumberGenerator,
                _creditNoteDocNumberGenerator,
                _debitNoteDocNumberGenerator,
                _billGSTDocNoGenerator,
                _deliverySlipDocNumberGenerator
            };

            // The promo resolver and both loyalty resolvers are created directly rather than
            // resolved from the container.
            _promoResolver = new PromoResolver();

            _applicablePromosInBill = new DataTable();
            _applicablePromosInBill.Columns.Add("PromoCode", typeof(string));
            _applicablePromosInBill.Columns.Add("ItemId", typeof(string));
            _applicablePromosInBill.Columns.Add("Priority", typeof(int));
            _applicablePromosInBill.Columns.Add("PromoName", typeof(string));
            _applicablePromosInBill.Columns.Add("PromoDescription", typeof(string));

            _applicablePromoDetailsInBill = new DataTable();
            _applicablePromoDetailsInBill.Columns.Add("PromoMasterId", typeof(string));
            _applicablePromoDetailsInBill.Columns.Add("PromoName", typeof(string));
            _applicablePromoDetailsInBill.Columns.Add("Seq", typeof(int));
            _applicablePromoDetailsInBill.Columns.Add("LineBenefit", typeof(string));

            _loyaltyDiscountResolver = new LoyaltyDiscountBenefitResolver();
            _loyaltyPointsResolver = new LoyaltyPointBenefitResolver();

            // A delivery-slip terminal needs only a delivery-slip scheme; any other mode needs the
            // POS bill scheme. The other generator of the pair gets no scheme here.
            if (_currentTerminal.POSMode == POSMode.DeliverySlip)
            {
                // A missing scheme stops initialization, so the model cannot go on to number
                // documents without one.
                if (!_currentTerminal.DeliverySlipDocScheme.HasValue)
                    throw new BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_DeliverySlip_NoDocScheme_Check")));
                // A present scheme with SchemeId 0 passes the check but loads nothing, which
                // leaves the generator without a loaded scheme.
                if (_currentTerminal.DeliverySlipDocScheme.SchemeId != 0)
                    _deliverySlipDocNumberGenerator.LoadScheme(_currentTerminal.DeliverySlipDocScheme.SchemeId);
            }
            else
            {
                // Same pattern as the delivery-slip branch: no value throws, a value with SchemeId
                // 0 loads nothing.
                if (!_currentTerminal.POSDocScheme.HasValue)
                    throw new BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_POSEnabled_Check")));
                if (_currentTerminal.POSDocScheme.SchemeId != 0)
                    _billDocNumberGenerator.LoadScheme(_currentTerminal.POSDocScheme.SchemeId);
            }
            // The GST document generator always loads this fixed scheme id, whatever the terminal
            // mode.
            _billGSTDocNoGenerator.LoadScheme(1000000);

            _posBillItems = new POSBillItemCollection.POSBillItemDataTable();
            _posBillMOPs = new POSBillItemCollection.POSBillMOPsDataTable();
            _posBillMOPDenos = new POSBillItemCollection.POSBillMOPDenoDataTable();
            _redeemedGvs = new POSBillItemCollection.RedeemGVDataTable();
            _globalCreditNotesTable = new POSBillItemCollection.GlobalPOSBillCNDataTable();
            _posBillSearchItems = new POSBillSearch.BillDetailDataTable();

            // Money columns from the item, payment-mode and denomination tables are collected here
            // and given the same two-decimal rounding. A new money column added to these tables
            // needs adding to this array to get the same treatment.
            DataColumn[] roundedColumns = new DataColumn[]
            {
                _posBillItems.BasicAmtColumn,
                _posBillItems.MRPAmtColumn,
                _posBillItems.PromoAmtColumn,
                _posBillItems.SalePriceColumn,
                _posBillItems.GrossAmtColumn,
                _posBillItems.IDiscountAmtColumn,
                _posBillItems.MDiscountAmtColumn,
                _posBillItems.IGrossAmtColumn,
                _posBillItems.DiscountAmtColumn,
                _posBillItems.NetAmtColumn,
                _posBillItems.TaxAmtColumn,
                _posBillItems.TaxableAmtColumn,
                _posBillItems.ESPColumn,
                _posBillItems.RSPColumn,
                _posBillItems.LPDiscountAmtColumn,
                _posBillMOPs.CCCommAmtColumn,
                _posBillMOPs.BaseTenderColumn,
                _posBillMOPs.BaseBalanceColumn,
                _posBillMOPs.BaseAmtColumn,
                _posBillMOPs.ForexTenderColumn,
                _posBillMOPs.ForexAmtColumn,
                _posBillMOPs.AdjBaseAmtColumn,
                _posBillMOPs.ForexBalanceColumn,
                _posBillMOPDenos.DenominationAmountColumn
            };
            // Runs after the tables are created, since the columns belong to those table
            // instances. A later replacement of a table would drop the rounding.
            foreach (DataColumn column in roundedColumns)
                AddAutoRoundOffToColumn(column, 2);

            newItemOnEachScan = false;
            // The as-cast gives null when the setting is missing or is not a boxed int, so the
            // field must be null-checked before use.
            _cardNoDigitsToCapture = PolicySettingReader.Read("CreditCardDigitsToCapture") as int?;
            // A direct cast, so initialization throws InvalidCastException if the current
            // application user is not an NPOSUser.
            _loginUser = (NPOSUser)VeldeBex.AppContext.User;
            _posBillDeliverySlips = new POSBillItemCollection.POSBillDeliverySlipsDataTable();
            _storeInfo = MyStoreInfo.Get();

            // Convert.ToString turns a missing setting into a string without throwing, so only the
            // two exact labels below select a provider, and any other value falls to the default.
            switch (Convert.ToString(PolicySettingReader.Read("ThirdPartyLoyalty")))
            {
                case "Easemyretail (EMR)":
                    _thirdPartyLoyalty = ThirdPartyLoyalty.EMR;
                    break;
                case "Easy Rewardz Direct":
                    _thirdPartyLoyalty = ThirdPartyLoyalty.ER;
                    break;
                // Any unrecognised or absent setting value leaves third-party loyalty switched
                // off.
                default:
                    _thirdPartyLoyalty = ThirdPartyLoyalty.None;
                    break;
            }

            // Runs after the fields and tables exist, so the rules it adds can refer to the
            // model's members.
            AddMemberAuthorizationRulesForType();

            // The End Initialize trace is written before the ESP dictionary, the two extra tables
            // and the broker registrations, so timings from these trace points leave those steps
            // out.
            _performanceTrace.TraceEvent(TraceEventType.Verbose, 0, TraceFormatter.Format(this, "End Initialize"));

            _itemIdwiseESP = new Dictionary<string, decimal>();
            _dtBelroZaMOPCount = new DataTable();
            _dtBelroZaMOP = new DataTable();

            // Links each event to the broker by name. The name strings must match the event
            // members exactly for the broker to find them.
            ApplicationEventBroker.Instance.RegisterPublisher("ItemPromoResolving", this, "ItemPromoResolving");
            ApplicationEventBroker.Instance.RegisterPublisher("ItemPromoResolved", this, "ItemPromoResolved");
        }
        #endregion Initialization

        #region Properties
        /// <summary>
        /// Only code inside this class can change the bill id; outside callers read it through
        /// GetProperty with 0 as the fallback.
        /// </summary>
        public int POSBillId
        {
            get
            {
                return GetProperty<int>("POSBillId", _posBillId, 0);
            }
            private set
            {
                SetProperty("POSBillId", ref _posBillId, value);
            }
        }

        public string BillNo
        {
            get
            {
                return GetProperty("BillNo", _billNo, "");
            }
            private set
            {
                SetProperty("BillNo", ref _billNo, value);
            }
        }

        public string GSTDocNo
        {
            get
            {
                return GetProperty("GSTDocNo", _GSTDocNo, "");
            }
            private set
            {
                SetProperty("GSTDocNo", ref _GSTDocNo, value);
            }
        }

        /// <summary>
        /// Falls back to the application's current date, not to DateTime.MinValue, when passed to
        /// GetProperty.
        /// </summary>
        public DateTime BillDate
        {
            get
            {
                return GetProperty("BillDate", _billDate, VeldeBex.AppContext.CurrentDate);
            }
            private set
            {
                SetProperty("BillDate", ref _billDate, value);
            }
        }

        public string IssuedCRNoteNo
        {
            get
            {
                return GetProperty("IssuedCRNoteNo", _issuedCRNoteNo, "");
            }
            private set
            {
                SetProperty("IssuedCRNoteNo", ref _issuedCRNoteNo, value);
            }
        }

        public string IssuedDNoteNo
        {
            get
            {
                return GetProperty("IssuedDNoteNo", _issuedDNoteNo, "");
            }
            private set
            {
                SetProperty("IssuedDNoteNo", ref _issuedDNoteNo, value);
            }
        }

        public decimal ChargeAmt
        {
            get
            {
                return GetProperty("ChargeAmt", _chargeAmt, decimal.Zero);
            }
            private set
            {
                SetProperty("ChargeAmt", ref _chargeAmt, value);
            }
        }

        public CustomerInfo Customer
        {
            get
            {
                return GetProperty("Customer", _customer, (CustomerInfo)null);
            }
            private set
            {
                SetProperty("Customer", ref _customer, value);
            }
        }

        public decimal DiscountAmt
        {
            get
            {
                return GetProperty("DiscountAmt", _discountAmt, decimal.Zero);
            }
            private set
            {
                SetProperty("DiscountAmt", ref _discountAmt, value);
            }
        }

        /// <summary>
        /// Exposes the nullable maxDiscAmt as a plain decimal, reading null as zero. The setter
        /// always stores a value, so once set through here the field is no longer null.
        /// </summary>
        public decimal MaxDiscountAmt
        {
            get
            {
                return GetProperty("MaxDiscountAmt", maxDiscAmt.GetValueOrDefault(), decimal.Zero);
            }
            private set
            {
                SetProperty("MaxDiscountAmt", ref maxDiscAmt, (decimal?)value);
            }
        }

        public decimal GrossAmt
        {
            get
            {
                return GetProperty("GrossAmt", _grossAmt, decimal.Zero);
            }
            private set
            {
                SetProperty("GrossAmt", ref _grossAmt, value);
            }
        }

        public decimal IGrossAmt
        {
            get
            {
                return GetProperty("IGrossAmt", _iGrossAmt, decimal.Zero);
            }
            private set
            {
                SetProperty("IGrossAmt", ref _iGrossAmt, value);
            }
        }

        /// <summary>
        /// Uses the key DiscountInfo rather than the property's own name, so anything keyed on
        /// property names must use DiscountInfo for this value.
        /// </summary>
        public DiscountInfo InvoiceDiscount
        {
            get
            {
                return GetProperty("DiscountInfo", _invoiceDiscountInfo, (DiscountInfo)null);
            }
            private set
            {
                SetProperty("DiscountInfo", ref _invoiceDiscountInfo, value);
            }
        }

        /// <summary>
        /// Passes M as the fallback value to GetProperty.
        /// </summary>
        public string MemoDiscountProcess
        {
            get
            {
                return GetProperty("MemoDiscountProcess", _mDiscountProcess, "M");
            }
            private set
            {
                SetProperty("MemoDiscountProcess", ref _mDiscountProcess, value);
            }
        }

        public decimal MRPAmt
        {
            get
            {
                return GetProperty("MRPAmt", _mrpAmt, decimal.Zero);
            }
            private set
            {
                SetProperty("MRPAmt", ref _mrpAmt, value);
            }
        }

        public decimal BasicAmt
        {
            get
            {
                return GetProperty("BasicAmt", _basicAmt, decimal.Zero);
            }
            private set
            {
                SetProperty("BasicAmt", ref _basicAmt, value);
            }
        }

        public decimal PromoAmt
        {
            get
            {
                return GetProperty("PromoAmt", _promoAmt, decimal.Zero);
            }
            private set
            {
                SetProperty("PromoAmt", ref _promoAmt, value);
            }
        }

        public decimal IDiscountAmt
        {
            get
            {
                return GetProperty("IDiscountAmt", _iDiscountAmt, decimal.Zero);
            }
            private set
            {
                SetProperty("IDiscountAmt", ref _iDiscountAmt, value);
            }
        }

        public decimal MDiscountAmt
        {
            get
            {
                return GetProperty("MDiscountAmt", _mDiscountAmt, decimal.Zero);
            }
            private set
            {
                SetProperty("MDiscountAmt", ref _mDiscountAmt, value);
            }
        }

        public decimal NetAmt
        {
            get
            {
                return GetProperty("NetAmt", _netAmt, decimal.Zero);
            }
            private set
            {
                SetProperty("NetAmt", ref _netAmt, value);
            }
        }

        public decimal NetPayable
        {
            get
            {
                return GetProperty("NetPayable", _netPayable, decimal.Zero);
            }
            private set
            {
                SetProperty("NetPayable", ref _netPayable, value);
            }
        }

        public decimal PaidAmt
        {
            get
            {
                return GetProperty("PaidAmt", _paidAmt, decimal.Zero);
            }
            private set
            {
                SetProperty("PaidAmt", ref _paidAmt, value);
            }
        }

        public decimal ChangeRefund
        {
            get
            {
                return GetProperty("ChangeRefund", _changeRefund, decimal.Zero);
            }
            private set
            {
                SetProperty("ChangeRefund", ref _changeRefund, value);
            }
        }

        /// <summary>
        /// The getter returns the field directly without GetProperty, while the setter still goes
        /// through SetProperty under the key DueAmount.
        /// </summary>
        public decimal DueAmount
        {
            get
            {
                return _dueAmt;
            }
            private set
            {
                SetProperty("DueAmount", ref _dueAmt, value);
            }
        }

        /// <summary>
        /// Bypasses GetProperty and SetProperty, so setting it raises no property change and
        /// applies no authorization rules.
        /// </summary>
        public decimal ExTaxAmt
        {
            get
            {
                return _exTaxAmt;
            }
            private set
            {
                _exTaxAmt = value;
            }
        }

        /// <summary>
        /// Passes BalanceStatus.NotAvailable as the fallback, so a bill whose balance has not been
        /// worked out reports that state.
        /// </summary>
        public BalanceStatus BillBalanceStatus
        {
            get
            {
                return GetProperty("BillBalanceStatus", _billBalanceStatus, BalanceStatus.NotAvailable);
            }
            private set
            {
                SetProperty("BillBalanceStatus", ref _billBalanceStatus, value);
            }
        }

        public int NoOfPrints
        {
            get
            {
                return GetProperty("NoOfPrints", _noOfPrints, 0);
            }
            private set
            {
                SetProperty("NoOfPrints", ref _noOfPrints, value);
            }
        }

        /// <summary>
        /// Unlike most properties here, this has a public setter, so callers can swap in a whole
        /// new search result table.
        /// </summary>
        [AutoCommitAttribute]
        public POSBillSearch.BillDetailDataTable POSBillSearchItems
        {
            get
            {
                return GetProperty("POSBillSearchItems", _posBillSearchItems, (POSBillSearch.BillDetailDataTable)null);
            }
            set
            {
                SetProperty("POSBillSearchItems", ref _posBillSearchItems, value);
            }
        }

        /// <summary>
        /// Read-only: the item table is created in Initialize and only its rows change. The
        /// rounding set up there depends on this same table instance.
        /// </summary>
        public POSBillItemCollection.POSBillItemDataTable POSBillItems
        {
            get
            {
                return GetProperty("POSBillItems", _posBillItems, (POSBillItemCollection.POSBillItemDataTable)null);
            }
        }

        /// <summary>
        /// The attributes name MOPRowValidator as the row validator for this table; that name
        /// string must match the validator it refers to.
        /// </summary>
        [AutoCommitAttribute]
        [RowValidator("MOPRowValidator")]
        public POSBillItemCollection.POSBillMOPsDataTable POSBillMOPs
        {
            get
            {
                return GetProperty("POSBillMOPs", _posBillMOPs, (POSBillItemCollection.POSBillMOPsDataTable)null);
            }
        }

        /// <summary>
        /// Validated per row by the validator named MOPDenoRowValidator; it has no AutoCommit
        /// attribute, unlike the payment-mode table.
        /// </summary>
        [RowValidator("MOPDenoRowValidator")]
        public POSBillItemCollection.POSBillMOPDenoDataTable POSBillMOPDenos
        {
            get
            {
                return GetProperty("POSBillMOPDenos", _posBillMOPDenos, (POSBillItemCollection.POSBillMOPDenoDataTable)null);
            }
        }

        /// <summary>
        /// Passes RedeemedGVs, not GiftVouchers, as the property name, which matches the
        /// _redeemedGvs field it wraps.
        /// </summary>
        public POSBillItemCollection.RedeemGVDataTable GiftVouchers
        {
            get
            {
                return GetProperty("RedeemedGVs", _redeemedGvs, (POSBillItemCollection.RedeemGVDataTable)null);
            }
        }

        /// <summary>
        /// One of the few header fields with a public setter, so callers can edit remarks directly.
        /// </summary>
        public string Remarks
        {
            get
            {
                return GetProperty("Remarks", _remarks, "");
            }
            set
            {
                SetProperty("Remarks", ref _remarks, value);
            }
        }

        public decimal ReturnAmt
        {
            get
            {
                return GetProperty("ReturnAmt", _returnAmt, decimal.Zero);
            }
            private set
            {
                SetProperty("ReturnAmt", ref _returnAmt, value);
            }
        }

        public decimal RoundOff
        {
            get
            {
                return GetProperty("RoundOff", _roundOff, decimal.Zero);
            }
            private set
            {
                SetProperty("RoundOff", ref _roundOff, value);
            }
        }

        public decimal SaleAmt
        {
            get
            {
                return GetProperty("SaleAmt", _saleAmt, decimal.Zero);
            }
            private set
            {
                SetProperty("SaleAmt", ref _saleAmt, value);
            }
        }

        public POSSessionInfo Session
        {
            get
            {
                return GetProperty("Session", _session, (POSSessionInfo)null);
            }
            private set
            {
                SetProperty("Session", ref _session, value);
            }
        }

        public POSSettlementInfo SettlementInfo
        {
            get
            {
                return GetProperty("SettlementInfo", _settlementInfo, (POSSettlementInfo)null);
            }
            private set
            {
                SetProperty("SettlementInfo", ref _settlementInfo, value);
            }
        }

        public StockPointInfo OutStockPoint
        {
            get
            {
                return GetProperty("OutStockPoint", _outStockPoint, (StockPointInfo)null);
            }
            private set
            {
                SetProperty("OutStockPoint", ref _outStockPoint, value);
            }
        }

        public SalesPersonInfo TaggedSalesPerson
        {
            get
            {
                return GetProperty("TaggedSalesPerson", _taggedSalesPersonInfo, (SalesPersonInfo)null);
            }
            private set
            {
                SetProperty("TaggedSalesPerson", ref _taggedSalesPersonInfo, value);
            }
        }

        public TerminalInfo Terminal
        {
            get
            {
                return GetProperty("Terminal", _terminal, (TerminalInfo)null);
            }
            private set
            {
                SetProperty("Terminal", ref _terminal, value);
            }
        }

        public decimal SaleQty
        {
            get
            {
                return GetProperty("SaleQty", _saleQty, 0.00M);
            }
            private set
            {
                SetProperty("SaleQty", ref _saleQty, value);
            }
        }

        public decimal ReturnQty
        {
            get
            {
                return GetProperty("ReturnQty", _returnQty, 0.00M);
            }
            private set
            {
                SetProperty("ReturnQty", ref _returnQty, value);
            }
        }

        /// <summary>
        /// Passes true as the fallback value to GetProperty.
        /// </summary>
        public bool OnlinePrintingState
        {
            get
            {
                return GetProperty("OnlinePrintingState", _onlinePrintingState, true);
            }
            private set
            {
                SetProperty("OnlinePrintingState", ref _onlinePrintingState, value);
            }
        }

        public string PromoCode
        {
            get
            {
                return GetProperty("PromoCode", _promoCode, "");
            }
            private set
            {
                SetProperty("PromoCode", ref _promoCode, value);
            }
        }

        public string PromoNo
        {
            get
            {
                return GetProperty("PromoNo", _promoNo, "");
            }
            private set
            {
                SetProperty("PromoNo", ref _promoNo, value);
            }
        }

        public string PromoName
        {
            get
            {
                return GetProperty("PromoCode", _promoName, "");
            }
            private set
            {
                SetProperty("PromoCode", ref _promoName, value);
            }
        }

        /// <summary>
        /// Nullable, with null as the fallback, so a bill with no promotion can report no start
        /// date instead of a made-up one.
        /// </summary>
        public DateTime? PromoStartDate
        {
            get
            {
                return GetProperty("PromoStartDate", _promoStartDate, (DateTime?)null);
            }
            private set
            {
                SetProperty("PromoStartDate", ref _promoStartDate, value);
            }
        }
        #endregion        
    }
}
