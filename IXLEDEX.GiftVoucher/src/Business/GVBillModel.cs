/*
 * Holds one gift voucher issue bill as a business object: header amounts, a table of voucher
 * leaves being sold, a table of payment lines (MOPs) with their denomination rows, and a table of
 * web-side credit notes taken as payment. Initialize runs first: it resolves the data access
 * layer, builds the empty tables and loads the terminal's numbering scheme. New_Data or Get_Data
 * then fill the tables through Load, which merges the master payment modes with any saved lines.
 * Changes to vouchers, discounts or tenders flow into ComputeBillLevelTotal, ComputeNetAmount and
 * ComputeMOP, and edits to payment rows re-enter that path through Collection_RowChanged, guarded
 * by two flags against recursion. Save_Data writes the header, the lines and the voucher status
 * under a pseudo number before taking the real one, and OnAfterSave uploads a global credit note
 * and reports a failed upload as an AfterSaveException after the bill is stored.
 */
#pragma warning disable 1634, 1691
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Security.Business;
using IXLEDEX.Globalization;
using IXLEDEX.Common;
using IXLEDEX.DocNumbering.Business;
using IXLEDEX.POS.Terminal.Business;
using NPOS.Types.Security;
using NPOS.Types.DocNumbering;
using NPOS.Types.Customer;
using NPOS.Types.POS;
using NPOS.Types.MyStore;
using NPOS.Types.Terminal;
using NPOS.Types.Discount;
using NPOS.Types.GiftVoucher;
using NPOS.Types.SalesPerson;
using IXLEDEX.SharedBusiness.Business;
using IXLEDEX.GiftVoucher.Business.Validators;
using Common.DataSync.Business;
using System.Globalization;
using NPOS.Types.Currency;
using System.Runtime.ExceptionServices;
using System.Linq;
using AppContext = VeldeBex.AppContext;
using TerminalInfo = NPOS.Types.Terminal.TerminalInfo;

namespace IXLEDEX.GiftVoucher.Business
{
    /// <summary>
    /// Represents the GVBill business object.
    /// </summary>
    /// <remarks>
    /// <para>A business object is a cohesive unit of business logic. Typically, a 
    /// combination of entities come together to make the business object. </para>
    /// <para>Business object derive from <see cref="RootBusinessObjectBase" />. They automatically get the 
    /// functionality like state management, object cloning/editing, persistence capabilities (base, archive,
    /// branch, web, remote), network transparency (for smart client),ability to create new instances from
    /// template and much more. Refer <see cref="RootBusinessObjectBase" /> documentation for the full features list</para> 
    /// </remarks>
    [GVBillModelValidatorAttribute]
    [PessimisticEditAttribute]
    public class GVBillModel : RootBusinessObjectBase, IGVBill
    {
        #region Member Variables

        /// <summary>
        /// Nothing is set up here; tables, the data access object and the number generators are
        /// created in Initialize, which the base class calls once its own collections and contexts
        /// exist.
        /// </summary>
        public GVBillModel()
        {
        }

        /// <summary>
        /// Module code used to look up the create, get, edit, delete, post, reprint,
        /// customer-addition and credit-note-search roles in both authorization methods, so every
        /// rule for this bill comes from the same module rights entry.
        /// </summary>
        private const string ModuleShortCode = "GVIssue";

        /// <summary>
        /// Stays 0 for a bill that has not been saved; Load sets it from POSGVBillId and Save_Data
        /// sets it to the id returned by InsertGVBill once a new bill is stored.
        /// </summary>
        private int _GVBillId = 0;
        private string _GVBillNo;
        private DateTime _billDate;
        private string _remarks;
        /// <summary>
        /// Loyalty card number read from the saved bill's LPCardNo column; when it is not empty,
        /// AssignCustomer, CanAssignCustomer and RemoveCustomer all throw, so the customer of a
        /// bill saved with a card cannot be changed.
        /// </summary>
        private string _oldCardNo;
        private CustomerInfo _customer = null;
        private TerminalInfo _terminal = null;
        /// <summary>
        /// Public session field; the session id that is saved comes from _sessionId, which
        /// IsSessionActive and Load fill.
        /// </summary>
        public POSSessionInfo _currentSession = null;

        /// <summary>
        /// Declared with no assignment here, so it stays null.
        /// </summary>
        private ICurrentTerminal _currentTerminal = null;

        /// <summary>
        /// Mirrors the row count of the voucher table; every method that adds or removes vouchers
        /// sets it from _gvLeaves.Rows.Count before totals are recomputed.
        /// </summary>
        private int _totalNoOfGVs = 0;
        /// <summary>
        /// Running counter for pseudo POSBillMOPId values handed out by AddMOPFromMaster; New_Data
        /// resets it to 0, so the first master payment mode of a new bill gets id 1.
        /// </summary>
        private int _posBillMOPId = 0;
        
        /// <summary>
        /// Sum of the Value column of the voucher rows, kept by ComputeNetAmount; 0 when there are
        /// no vouchers.
        /// </summary>
        private decimal _grossAmount = decimal.Zero;
        /// <summary>
        /// Read as a percentage when Discount.Basis is "P" and as a flat amount when it is "A";
        /// ComputeDiscountAmount turns it into DiscountAmount.
        /// </summary>
        private decimal? _discountFactor;
        private string _mDiscountProcess;
        private string _issuedCRNoteNo;
        private int _noOfPrints = 0;
        /// <summary>
        /// Starts true and is only changed through its private setter.
        /// </summary>
        private bool _onlinePrintingState = true;

        private decimal _mrpAmt = 0;
        private decimal _basicAmt = 0;
        private decimal _promoAmt = 0;
        private decimal _iDiscountAmt = 0;
        private decimal _mDiscountAmt = 0;
        private decimal _saleAmt = 0;
        private decimal _returnAmt = 0;
        private decimal _iGrossAmt = 0;

        /// <summary>
        /// Discount actually taken off the bill; ComputeNetAmount refuses a negative value and
        /// subtracts it from the gross amount.
        /// </summary>
        private decimal? _discountAmt;
        /// <summary>
        /// Backing field of NetAmt, which is separate from _netAmount behind NetAmount; the payment
        /// arithmetic reads NetAmount.
        /// </summary>
        private decimal _netAmt = decimal.Zero;
        /// <summary>
        /// Amount still to be paid, set by ComputeMOP and ComputeBillLevelTotal; 0 once payments
        /// reach the net amount.
        /// </summary>
        private decimal _dueAmt = 0;
        private decimal _netPayable = 0;
        private BalanceStatus _billBalanceStatus;
        
        private decimal _chargeAmt = decimal.Zero;
        private decimal _roundOff = 0;
        private decimal _paidAmt = 0;
        /// <summary>
        /// Amount paid beyond the net amount; when a new bill is saved through SaveWithCreditNote
        /// and this is above zero, Save_Data issues a credit note for it.
        /// </summary>
        private decimal _changeRefund = 0;

        /// <summary>
        /// Set by OnAfterSave to record whether the global credit note reached the web database;
        /// false after a failed upload triggers the after-save exception.
        /// </summary>
        private bool _isGlobalPOSBillUpdatedInWeb = false;
        /// <summary>
        /// Policy value for how many card digits must be captured; when it is null or not above
        /// zero, card number checks are skipped entirely.
        /// </summary>
        private int? _cardNoDigitsToCapture = null;

        /// <summary>
        /// Global credit note id and number passed both to InsertGVBillCN and to the web upload in
        /// OnAfterSave.
        /// </summary>
        private string _globalPOSBillCNId;
        private string _globalPOSBillCNNo;
        /// <summary>
        /// When this equals 1, OnAfterSave uploads the issued credit note to the web database after
        /// a successful save.
        /// </summary>
        private int _isGlobalCN = 0;
        /// <summary>
        /// Receives the id returned by InsertGVBillCN when a new bill issues a credit note for its
        /// change.
        /// </summary>
        private int _gvBillCNId = 0;
        /// <summary>
        /// Re-entrancy guard: true while ComputeMOP runs, so the row writes it makes do not call
        /// ComputeMOP again from Collection_RowChanged.
        /// </summary>
        private bool _insideComputeMOP = false;
        /// <summary>
        /// Re-entrancy guard for denomination edits: while Collection_RowChanged is already
        /// recomputing a denomination row, further RowChanged events for that table return at once.
        /// </summary>
        private bool _insideComputeDenominations = false;
        private bool _isCreditNoteTagged=false;
        /// <summary>
        /// Tells Save_Data to issue a credit note for the change refund of a new bill;
        /// SaveWithCreditNote sets it around the save and BuildAllMOPMergedPOSBillMOPDataTable sets
        /// it when a loaded line carries a credit note.
        /// </summary>
        internal bool _saveAsCreditNote = false;

        /// <summary>
        /// DataVersion of the loaded header row, passed back to InsertGVBill on save.
        /// </summary>
        private long _timestamp = 0;
        private IGVBillDataAccess _DAL = null;
        private decimal _netAmount = decimal.Zero;

        /// <summary>
        /// Voucher leaves on the bill, keyed on GVLeavesId so that merging the same voucher twice
        /// updates one row instead of adding a second one.
        /// </summary>
        private GiftVoucherCollection.GVLeavesDataTable _gvLeaves = null;
        /// <summary>
        /// Payment lines: one row per master payment mode, plus any copies for modes that allow
        /// multiple lines; tender and base/forex amounts live here.
        /// </summary>
        private GiftVoucherCollection.GVBillMOPsDataTable  _gvBillMOPs = null;
        /// <summary>
        /// Denomination rows linked to a payment line by POSBillMOPId; their amounts are summed
        /// into the parent line's tender.
        /// </summary>
        private GiftVoucherCollection.GVBillMOPDenoDataTable _gvBillMOPDenos = null;

        /// <summary>
        /// Staging table: new voucher rows are built here and then merged into _gvLeaves in one
        /// step.
        /// </summary>
        GiftVoucherCollection.GVLeavesDataTable _tempGVLeaves = null;
        /// <summary>
        /// True when the loaded payment lines include a credit note issue (CNI) mode.
        /// </summary>
        internal bool _canIssueCreditNote = false;
        /// <summary>
        /// True when Get_Data found an active 'Credit Note' numbering scheme; only then is the
        /// credit note generator loaded with a scheme.
        /// </summary>
        internal bool _creditNoteDocSchemeAvailable = false;

        /// <summary>
        /// Number generator for the bill itself; Initialize loads the terminal's gift voucher
        /// scheme into it.
        /// </summary>
        IDocNumberGenerator _billDocNumberGenerator = null;
        /// <summary>
        /// Number generator for credit notes issued as change; Load gives it the first active
        /// credit note scheme.
        /// </summary>
        IDocNumberGenerator _creditNoteDocNumberGenerator = null;

        SalesPersonInfo _salesPerson = null;
        private DiscountInfo _discount = null;
        /// <summary>
        /// PaidAmt recorded right after an existing bill is loaded and recomputed.
        /// </summary>
        internal decimal _oldPaidAmt = decimal.Zero;
        private int _creatorId = 0;
        private bool _insideLoad = false;
        /// <summary>
        /// Serial number source for voucher rows; it only grows, so removing a voucher leaves a gap
        /// in the serials, and New_Data resets it to 0.
        /// </summary>
        private int _gvLeavesSeq = 0;
        private string _creatorName;
        private DateTime _createdOn;
        private int _modifierId = 0;
        private string _modifierName;
        private DateTime _modifiedOn;
        private MyStoreInfo _myStore = null;
        /// <summary>
        /// Web-side credit notes picked up as payment, kept so that removing the matching payment
        /// line can drop the note again by its number.
        /// </summary>
        private GiftVoucherCollection.GlobalGVBillCNDataTable _globalCreditNotesTable = null;
        /// <summary>
        /// Identifier built in New_Data from store id, terminal id and a 12-digit timestamp, and
        /// saved with the bill.
        /// </summary>
        private string _GUID = string.Empty;

        /// <summary>
        /// OTP state of the bill: either a verified code or an authorizing user is set by
        /// SetOTPValidationDetailsForSavingInGVBill, and both are passed to InsertGVBill.
        /// </summary>
        private int? _OTPCode;
        private int? _OTPAuthorizedBy;
        private bool _OTPVerified;

        /// <summary>
        /// Wallet payment data; mobile, OTP, reference and response are passed to InsertGVBillMOP
        /// on save.
        /// </summary>
        private decimal _walletAmt;
        private string _walletMobileNumber = string.Empty;
        private string _walletOTP = string.Empty;
        private string _walletRefNumber = string.Empty;
        private string _walletResponse = string.Empty;
        private string _walletRefundRefNumber = string.Empty;
        private string _walletRefundResponse = string.Empty;

        /// <summary>
        /// Ten string, five integer and five date user-defined fields stored with the header; Load
        /// reads them from UDFSTRING1-10, UDFNUM01-05 and UDFDATE01-05.
        /// </summary>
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

        /// <summary>
        /// Session id saved with the bill; IsSessionActive overwrites it from the current session
        /// and Load reads it from POSSessionId.
        /// </summary>
        private int _sessionId;
        /// <summary>
        /// Both generators in one list so ResetFlag and ClearAllDocNumberCache can act on bill and
        /// credit note numbering together.
        /// </summary>
        private List<IDocNumberGenerator> _docgenerator;

        private bool oTPBasedCNI = false;
        /// <summary>
        /// Sent with the global credit note to the web database; OnAfterSave blanks it unless the
        /// OTP policy asks for generation at issue time.
        /// </summary>
        private string encryptedOTP = string.Empty;
        #endregion

        #region Initialization

        /// <summary>
        /// Method to handle any initialization tasks needed by the business object.
        /// </summary>
        /// <remarks>
        /// This method is called by the base class after all collections, entities and contexts are initialized 
        /// (so those can be used in this method), so any initialization for the business object can be done here.
        /// </remarks>
        protected override void Initialize()
        {
            // Resolved first because GetDocScheme, called a few lines below, already queries
            // through the data access object.
            _DAL = Unity.Instance.Resolve<IGVBillDataAccess>();

            _gvLeaves = new GiftVoucherCollection.GVLeavesDataTable();
            // The primary key makes DataTable.Merge in the add methods match rows by voucher id,
            // so a voucher already on the bill is updated in place rather than listed twice.
            _gvLeaves.SetPrimaryKey("GVLeavesId");

            _gvBillMOPs = new GiftVoucherCollection.GVBillMOPsDataTable();
            _gvBillMOPDenos = new GiftVoucherCollection.GVBillMOPDenoDataTable();
            // Same typed schema as _gvLeaves so its rows can be merged straight into it.
            _tempGVLeaves = new GiftVoucherCollection.GVLeavesDataTable();

            _globalCreditNotesTable = new GiftVoucherCollection.GlobalGVBillCNDataTable();

            // Set autoRoundoff property for the monetary value fields in the collections
            base.AddAutoRoundOffToColumn(_gvBillMOPs.CCCommAmtColumn, 2);
            // Every monetary column of the payment table is rounded to two decimals as values are
            // written, so base and forex amounts never carry more than cents.
            base.AddAutoRoundOffToColumn(_gvBillMOPs.BaseTenderColumn, 2);
            base.AddAutoRoundOffToColumn(_gvBillMOPs.BaseBalanceColumn, 2);
            base.AddAutoRoundOffToColumn(_gvBillMOPs.BaseAmtColumn, 2);
            base.AddAutoRoundOffToColumn(_gvBillMOPs.ForexTenderColumn, 2);
            base.AddAutoRoundOffToColumn(_gvBillMOPs.ForexAmtColumn, 2);
            base.AddAutoRoundOffToColumn(_gvBillMOPs.AdjBaseAmtColumn, 2);
            base.AddAutoRoundOffToColumn(_gvBillMOPs.ForexBalanceColumn, 2);

            _billDocNumberGenerator = Unity.Instance.Resolve<IDocNumberGenerator>();
            // GetDocScheme reads the gift voucher scheme id configured for the terminal with this
            // machine name; a 0 there means no scheme, and the object cannot be created at all.
            int docSchemeId = GetDocScheme();
            if (docSchemeId == 0)
                throw new BLLException(string.Format("No document numbering scheme for gift voucher found. Cannot proceed."));

            _billDocNumberGenerator.LoadScheme(docSchemeId);
            // Resolved without a scheme; Load calls LoadScheme on it only when a credit note
            // scheme exists.
            _creditNoteDocNumberGenerator = Unity.Instance.Resolve<IDocNumberGenerator>();

            _docgenerator = new System.Collections.Generic.List<IDocNumberGenerator>();
            _docgenerator.Add(_billDocNumberGenerator);
            _docgenerator.Add(_creditNoteDocNumberGenerator);
            // The as-cast yields null when the policy value is not a boxed int, which switches all
            // card digit checks off.
            _cardNoDigitsToCapture = PolicySettingReader.Read("CreditCardDigitsToCapture") as int?;
            // Store information is read once and reused for the GUID, the save calls and the web
            // upload.
            _myStore = MyStoreInfo.Get();
        }

        #endregion

        #region Business Properties and Methods
        /// <summary>
        /// Gets the gift voucher bill id
        /// </summary>
        public int GVBillId
        {
            get
            {
                // Read-only from outside; Load and Save_Data write the field directly.
                return GetProperty("GVBillId", _GVBillId, 0);
            }
        }

        /// <summary>
        /// Gets the gift voucher bill no
        /// </summary>
        public string GVBillNo
        {
            get
            {
                // Empty for a new bill until Save_Data first assigns a pseudo number and then the
                // real number.
                return GetProperty("GVBillNo", _GVBillNo, "");
            }
            private set
            {
                SetProperty("BillNo", ref _GVBillNo, value);
            }
        }

        public DateTime BillDate
        {
            get
            {
                // No setter: the date comes from Load, which uses AppContext.CurrentDate when the
                // header row has none, as happens for a new bill.
                return GetProperty("BillDate", _billDate, DateTime.Now);
            }
        }

        public string IssuedCRNoteNo
        {
            get
            {
                // Filled by Save_Data with the real credit note number after a new bill issues
                // one, and raised through OnPropertyChanged there.
                return GetProperty("IssuedCRNoteNo", _issuedCRNoteNo, "");
            }
            private set
            {
                SetProperty("IssuedCRNoteNo", ref _issuedCRNoteNo, value);
            }
        }

        /// <summary>
        /// Remarks of up to 500 characters; longer text fails validation with the nullable string
        /// length message.
        /// </summary>
        [StringLengthValidator(0, 500, MessageTemplateResourceType = typeof(Contents),
           MessageTemplateResourceName = "Generic_NullableStringLength")]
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

        public int TotalNoOfGVs
        {
            get
            {
                // Count of voucher rows, kept in step by every add and remove method.
                return GetProperty("TotalNoOfGVs", _totalNoOfGVs, 0);
            }
            private set
            {
                SetProperty("TotalNoOfGVs", ref _totalNoOfGVs, value);
            }
        }

        public decimal GrossAmount
        {
            get
            {
                // Written only by ComputeNetAmount, from the sum of voucher values.
                return GetProperty("GrossAmount", _grossAmount, 0.00M);
            }
            private set
            {
                SetProperty("GrossAmount", ref _grossAmount, value);
            }
        }

        public decimal? DiscountAmount
        {
            get
            {
                return GetProperty("DiscountAmount", _discountAmt, 0.00M);
            }
            set
            {
                // Setting the discount recomputes gross and net amounts at once when policy allows
                // discounts on gift voucher bills; otherwise only the value is stored.
                SetProperty("DiscountAmount", ref _discountAmt, value);
                if (CanApplyDiscountInGVBill())
                    ComputeNetAmount();       
            }
        }

        public decimal? DiscountFactor
        {
            get
            {
                // Factor interpreted by the discount basis: 10 means ten percent under basis "P"
                // and an amount of 10 under basis "A".
                return GetProperty("DiscountFactor", _discountFactor, 0.00M);
            }
            set
            {
                SetProperty("DiscountFactor", ref _discountFactor, value);
            }
        }
        public DiscountInfo Discount
        {
            get
            {
                // Discount master record chosen by AssignDiscount; ClearDiscount resets it in
                // place rather than replacing it.
                return GetProperty("Discount", _discount, (DiscountInfo)null);
            }
            private set
            {
                SetProperty("Discount", ref _discount, value);
            }
        }

        public decimal NetAmount
        {
            get
            {
                // Net amount after discount, used by ComputeMOP for due amount, change and balance
                // status.
                return GetProperty("NetAmount", _netAmount, 0.00M);
            }
            set
            {
                SetProperty("NetAmount", ref _netAmount, value);
            }
        }

        public CustomerInfo Customer
        {
            get
            {
                // Set only by AssignCustomer; RemoveCustomer resets the same object and raises the
                // change itself.
                return GetProperty("Customer", _customer, (CustomerInfo)null);
            }
            private set
            {
                SetProperty("Customer", ref _customer, value);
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

        public TerminalInfo Terminal
        {
            get
            {
                // Terminal of the bill; for new bills New_Data looks it up by machine name, for
                // saved bills Load uses the stored TerminalId when it is above 0.
                return GetProperty("Terminal", _terminal, (TerminalInfo)null);
            }
            private set
            {
                SetProperty("Terminal", ref _terminal, value);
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

        public string MemoDiscountProcess
        {
            get
            {
                // Defaults to "M" when the field holds no value.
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

        public decimal DueAmount
        {
            get
            {
                // Reads and writes the field directly, bypassing the GetProperty and SetProperty
                // calls used by the other properties.
                return _dueAmt;
            }
            private set
            {
                _dueAmt = value;
            }
        }

        public decimal ReturnAmt
        {
            get
            {
                // Stored under the property name "ReturnAmount", not "ReturnAmt".
                return GetProperty("ReturnAmount", _returnAmt, decimal.Zero);
            }
            private set
            {
                SetProperty("ReturnAmount", ref _returnAmt, value);
            }
        }

        public decimal RoundOff
        {
            get
            {
                // Not written by any computation in this class.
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
                // Stored under the property name "SaleAmount".
                return GetProperty("SaleAmount", _saleAmt, decimal.Zero);
            }
            private set
            {
                SetProperty("SaleAmount", ref _saleAmt, value);
            }
        }

        public decimal ChangeRefund
        {
            get
            {
                // Change owed to the customer; ComputeMOP computes it, and ComputeBillLevelTotal
                // sets it to 0 for a new bill before recomputing.
                return GetProperty("ChangeRefund", _changeRefund, decimal.Zero);
            }
            private set
            {
                SetProperty("ChangeRefund", ref _changeRefund, value);
            }
        }

        public BalanceStatus BillBalanceStatus
        {
            get
            {
                // Complete, Change, Partial or Exchange as decided by ComputeMOP; None until it
                // has run.
                return GetProperty("BillBalanceStatus", _billBalanceStatus, BalanceStatus.None);
            }
            private set
            {
                SetProperty("BillBalanceStatus", ref _billBalanceStatus, value);
            }
        }

        public bool  OnlinePrintingState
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

        public int NoOfPrints
        {
            get
            {
                // Count of prints saved with the header; reprints are counted through
                // IncrementPrintCount in the database.
                return GetProperty("NoOfPrints", _noOfPrints, 0);
            }
            private set
            {
                SetProperty("NoOfPrints", ref _noOfPrints, value);
            }
        }

        /// <summary>
        /// AutoCommit plus the named row validator: every payment row is checked by
        /// MOPRowValidator, found by its method name.
        /// </summary>
        [AutoCommit()]
        [RowValidator("MOPRowValidator")]
        public GiftVoucherCollection.GVBillMOPsDataTable GVBillMOPs
        {
            get
            {
                // The payment lines table; its Tender column is editable only for roles granted in
                // AddMemberAuthorizationRulesForType and only where AllowColumnValueChangeExtended
                // agrees.
                return GetProperty("GVBillMOPs", _gvBillMOPs, (GiftVoucherCollection.GVBillMOPsDataTable) null);
            }
        }

        /// <summary>
        /// Denomination rows are validated through MOPDenoRowValidator, which accepts every row.
        /// </summary>
        [RowValidator("MOPDenoRowValidator")]
        public GiftVoucherCollection.GVBillMOPDenoDataTable GVBillMOPDenos
        {
            get
            {
                return GetProperty("GVBillMOPDenos", _gvBillMOPDenos, (GiftVoucherCollection.GVBillMOPDenoDataTable) null);
            }
        }

        public GiftVoucherCollection.GVLeavesDataTable GiftVouchers
        {
            get
            {
                // Voucher rows being sold; changing them goes through AddGiftVouchers, AddBooklets
                // and the remove methods so totals stay in step.
                return GetProperty("GiftVouchers", _gvLeaves, (GiftVoucherCollection.GVLeavesDataTable) null);
            }
        }

        public SalesPersonInfo SalesPerson
        {
            get
            {
                // Chosen by AssignSalesPerson; RemoveSalesperson resets it in place.
                return GetProperty("SalesPerson", _salesPerson, (SalesPersonInfo)null);
            }
            private set
            {
                SetProperty("SalesPerson", ref _salesPerson, value);
            }
        }

        /// <summary>
        /// All user-defined fields have private setters and change only through SetUDFValues or
        /// Load; string fields read as empty when unset.
        /// </summary>
        public string UDF1
        {
            get
            {
                return GetProperty("UDF1", _UDF1, "");
            }
            private set
            {
                SetProperty("UDF1", ref _UDF1, value);
            }
        }
        public string UDF2
        {
            get
            {
                return GetProperty("UDF2", _UDF2, "");
            }
            private set
            {
                SetProperty("UDF2", ref _UDF2, value);
            }
        }
        public string UDF3
        {
            get
            {
                return GetProperty("UDF3", _UDF3, "");
            }
            private set
            {
                SetProperty("UDF3", ref _UDF3, value);
            }
        }
        public string UDF4
        {
            get
            {
                return GetProperty("UDF4", _UDF4, "");
            }
            private set
            {
                SetProperty("UDF4", ref _UDF4, value);
            }
        }
        public string UDF5
        {
            get
            {
                return GetProperty("UDF5", _UDF5, "");
            }
            private set
            {
                SetProperty("UDF5", ref _UDF5, value);
            }
        }
        public string UDF6
        {
            get
            {
                return GetProperty("UDF6", _UDF6, "");
            }
            private set
            {
                SetProperty("UDF6", ref _UDF6, value);
            }
        }
        public string UDF7
        {
            get
            {
                return GetProperty("UDF7", _UDF7, "");
            }
            private set
            {
                SetProperty("UDF7", ref _UDF7, value);
            }
        }
        public string UDF8
        {
            get
            {
                return GetProperty("UDF8", _UDF8, "");
            }
            private set
            {
                SetProperty("UDF8", ref _UDF8, value);
            }
        }
        public string UDF9
        {
            get
            {
                return GetProperty("UDF9", _UDF9, "");
            }
            private set
            {
                SetProperty("UDF9", ref _UDF9, value);
            }
        }
        public string UDF10
        {
            get
            {
                return GetProperty("UDF10", _UDF10, "");
            }
            private set
            {
                SetProperty("UDF10", ref _UDF10, value);
            }
        }
        /// <summary>
        /// Integer user-defined fields read as null when unset, so IsUDFEntryRequired can list them
        /// as missing.
        /// </summary>
        public int? UDFNUM01
        {
            get
            {
                return GetProperty("UDFNUM01", _UDFNUM01, null);
            }
            private set
            {
                SetProperty("UDFNUM01", ref _UDFNUM01, value);
            }
        }
        public int? UDFNUM02
        {
            get
            {
                return GetProperty("UDFNUM02", _UDFNUM02, null);
            }
            private set
            {
                SetProperty("UDFNUM02", ref _UDFNUM02, value);
            }
        }
        public int? UDFNUM03
        {
            get
            {
                return GetProperty("UDFNUM03", _UDFNUM03, null);
            }
            private set
            {
                SetProperty("UDFNUM03", ref _UDFNUM03, value);
            }
        }
        public int? UDFNUM04
        {
            get
            {
                return GetProperty("UDFNUM04", _UDFNUM04, null);
            }
            private set
            {
                SetProperty("UDFNUM04", ref _UDFNUM04, value);
            }
        }
        public int? UDFNUM05
        {
            get
            {
                return GetProperty("UDFNUM05", _UDFNUM05, null);
            }
            private set
            {
                SetProperty("UDFNUM05", ref _UDFNUM05, value);
            }
        }
        /// <summary>
        /// Date user-defined fields read as null when unset, listed as missing by
        /// IsUDFEntryRequired.
        /// </summary>
        public DateTime? UDFDATE01
        {
            get
            {
                return GetProperty("UDFDATE01", _UDFDATE01, null);
            }
            private set
            {
                SetProperty("UDFDATE01", ref _UDFDATE01, value);
            }
        }
        public DateTime? UDFDATE02
        {
            get
            {
                return GetProperty("UDFDATE02", _UDFDATE02, null);
            }
            private set
            {
                SetProperty("UDFDATE02", ref _UDFDATE02, value);
            }
        }
        public DateTime? UDFDATE03
        {
            get
            {
                return GetProperty("UDFDATE03", _UDFDATE03, null);
            }
            private set
            {
                SetProperty("UDFDATE03", ref _UDFDATE03, value);
            }
        }
        public DateTime? UDFDATE04
        {
            get
            {
                return GetProperty("UDFDATE04", _UDFDATE04, null);
            }
            private set
            {
                SetProperty("UDFDATE04", ref _UDFDATE04, value);
            }
        }
        public DateTime? UDFDATE05
        {
            get
            {
                return GetProperty("UDFDATE05", _UDFDATE05, null);
            }
            private set
            {
                SetProperty("UDFDATE05", ref _UDFDATE05, value);
            }
        }

        public string GUID
        {
            get
            {
                // Set in New_Data and saved by InsertGVBill.
                return GetProperty("GUID", _GUID, "");
            }
            set
            {
                SetProperty("GUID", ref _GUID, value);
            }
        }

        public decimal WalletAmount
        {
            get
            {
                return GetProperty("WalletAmount", _walletAmt, decimal.Zero);
            }
            private set
            {
                SetProperty("WalletAmount", ref _walletAmt, value);
            }
        }

        /// <summary>
        /// Wallet mobile, OTP, reference and response are handed to InsertGVBillMOP at save time
        /// along with the payment lines.
        /// </summary>
        public string WalletMobile
        {
            get
            {
                return GetProperty("WalletMobile", _walletMobileNumber, "");
            }
            set
            {
                SetProperty("WalletMobile", ref _walletMobileNumber, value);
            }
        }

        public string WalletOTP
        {
            get
            {
                return GetProperty("WalletOTP", _walletOTP, "");
            }
            set
            {
                SetProperty("WalletOTP", ref _walletOTP, value);
            }
        }

        public string WalletRefNumber
        {
            get
            {
                return GetProperty("WalletRefNumber", _walletRefNumber, "");
            }
            set
            {
                SetProperty("WalletRefNumber", ref _walletRefNumber, value);
            }
        }

        public string WalletResponse
        {
            get
            {
                return GetProperty("WalletResponse", _walletResponse, "");
            }
            set
            {
                SetProperty("WalletResponse", ref _walletResponse, value);
            }
        }

        public string WalletRefundRefNumber
        {
            get
            {
                return GetProperty("WalletRefundRefNumber", _walletRefundRefNumber, "");
            }
            set
            {
                SetProperty("WalletRefundRefNumber", ref _walletRefundRefNumber, value);
            }
        }

        public string WalletRefundResponse
        {
            get
            {
                return GetProperty("WalletRefundResponse", _walletRefundResponse, "");
            }
            set
            {
                SetProperty("WalletRefundResponse", ref _walletRefundResponse, value);
            }
        }

        /// <summary>
        /// Session under which a new bill is saved; Save_Data refreshes it through IsSessionActive
        /// before writing.
        /// </summary>
        public int SessionId
        {
            get
            {
                return GetProperty("SessionId", _sessionId, 0);
            }
            set
            {
                SetProperty("SessionId", ref _sessionId, value);
            }
        }
        #endregion
        
        #region Credit Note

        /// <summary>
        /// Empties the picked-up global credit notes; called from AssignCustomer because those
        /// notes may belong to the previous customer.
        /// </summary>
        public void ClearCreditNote()
        {
            try
            {
                if (_globalCreditNotesTable != null && _globalCreditNotesTable.Rows.Count > 0)
                {
                    _globalCreditNotesTable.Clear();
                }
            }
            catch (Exception ex)
            {
                // Any error while clearing is only logged, so callers such as AssignCustomer go on
                // with the rest of their work.
                Logger.LogToFile("GV GLOBALCN Error... : " + ex.Message.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Tags a customer to the bill, first dropping earlier OTP state, credit notes and loyalty
        /// payment lines, since those are tied to whoever was tagged before.
        /// </summary>
        public void AssignCustomer(CustomerInfo customerInfo, bool assignCustomerWithoutCard)
        {
            // OTP state is cleared before any check, so even a call with an empty customer leaves
            // the bill unverified.
            _OTPCode = null;
            _OTPAuthorizedBy = null;
            _OTPVerified = false;

            // An empty customer is ignored rather than rejected; the OTP state has still been
            // cleared.
            if (!customerInfo.HasValue)
                return;

            //DbC
            if (!string.IsNullOrEmpty(_oldCardNo))
                throw new BLLException(string.Format("Customer is already tagged in this GV bill, cannot be reassigned." ));

            // Credit notes and redemption tokens already applied belong to the previous customer,
            // so they are removed before the new customer is stored.
            ClearCreditNote();
            ClearAllLoyaltyBenefitsFromCurrentBill();

            // A Customer with NO Card has been supplied
            if (!customerInfo.Card.HasValue)
            {
                // A customer without a card is stored as is; no card status or expiry applies.
                Customer = customerInfo;
                // No additional check needed as there is no card involved.
                return;
            }

            // A Customer WITH a Card has been supplied.
            // Does the Assign Customer without Card flag allow this?
            if (!assignCustomerWithoutCard)
            {
                // DoNoT allow customer to be assigned WITH a card.
                Customer = customerInfo;
                // With the flag false the customer is stored but the card is reset, so the bill
                // carries no card number and redemption paths such as CanRedeemPoints report that
                // no card is assigned.
                Customer.Card.Reset();
            }
            else
            {
                // Allow customer WITH card assignment, but do some checks first. 
                CardInfo card = customerInfo.Card;
                // Only cards in Issued status may go on the bill; any other status throws before
                // the customer is stored.
                if (card.CardStatus != CardStatus.Issued)
                    throw new BLLException("Only issued card can be tagged.");

                // An expired card throws CardExpiredException, leaving the previous customer in
                // place.
                if (customerInfo.Card.IsExpired)
                    throw new CardExpiredException(string.Format("Card '{0}' assigned to this customer is an expired card.", card.CardNo));

                Customer = customerInfo;
            }
        }

        /// <summary>
        /// Untags the customer; refused when the loaded bill already carries a card number.
        /// </summary>
        public void RemoveCustomer()
        {
            //DbC
            if (!string.IsNullOrEmpty(_oldCardNo))
                throw new BLLException(string.Format("Customer is already assigned in this GV bill, cannot be removed." ));
            
            // The customer and card objects are reset in place, and loyalty payments tied to them
            // are cleared.
            if (Customer.HasValue)
            {
                Customer.Reset();
                Customer.Card.Reset();

                ClearAllLoyaltyBenefitsFromCurrentBill();
            }
            
            _OTPCode = null;
            _OTPAuthorizedBy = null;
            _OTPVerified = false;

            // Raised by hand because Reset does not go through the Customer setter.
            this.OnPropertyChanged("Customer");
        }

        /// <summary>
        /// Adds vouchers by id to a new bill. An unknown or already issued id throws and nothing is
        /// added; expired vouchers are listed in failureReason and either block the whole call or
        /// are skipped, depending on ignoreInvalidVouchers.
        /// </summary>
        public void AddGiftVouchers(List<int> giftVouchers, bool ignoreInvalidVouchers, out string failureReason)
        {
            //DbC

            if (IsNew == false)
                throw new BLLException("Gift voucher(s) can not be issued in edit mode.");

            // An empty list throws before any lookup, and failureReason is then left unassigned
            // because the out parameter is only set after this check.
            if (giftVouchers.Count == 0)
                throw new BLLException("No Gift Vouchers supplied for issuing.");

            failureReason = "";

            List<GiftVoucherInfo> issuableCoupons = new List<GiftVoucherInfo>();
            foreach (int GVLeavesId in giftVouchers)
            {
                // Each voucher is fetched by its leaves id to check status and expiry before
                // anything is added.
                GiftVoucherInfo gv = GiftVoucherInfo.Get(GVLeavesId);
                
                if (!gv.HasValue)
                    throw new BLLException(string.Format("Invalid gift voucher id {0}.", GVLeavesId));

                if (gv.IsIssued == 1)
                    throw new BLLException(string.Format("Gift Voucher {0} is already issued.", gv.GVNo));

                // A voucher without an expiry date is given tomorrow as its expiry, so it is never
                // treated as expired.
                DateTime expiryDate = gv.ExpiresOn.HasValue ? gv.ExpiresOn.Value : System.DateTime.Now.AddDays(1);
                
                // Compares today's date with the full expiry value: with an expiry at midnight of
                // today, the voucher is still issuable; it becomes expired from the next day.
                if (AppContext.CurrentDate.Date 
                    > expiryDate)
                    failureReason += string.Format("Voucher {0} expired on {1}.\n", gv.GVNo, expiryDate.ToString(AppContext.ShortDateFormat));
                else
                    issuableCoupons.Add(gv);
            }
            
            // Without ignoreInvalidVouchers, one expired voucher stops the whole batch and only
            // the reasons are returned; with it, the valid ones are added and the reasons are
            // still returned.
            if(!ignoreInvalidVouchers && !string.IsNullOrEmpty(failureReason))
                return;
            
            // The staging table is emptied so only this call's rows are merged.
            _tempGVLeaves.Clear();
            using (BusinessCodeContext)
            {
                foreach (GiftVoucherInfo giftVoucher in issuableCoupons)
                {

                    GiftVoucherCollection.GVLeavesRow gvRow = _tempGVLeaves.NewGVLeavesRow();
                    gvRow.GVLeavesId = giftVoucher.Id;
                    // Serial numbers continue from the bill's running counter, so vouchers added
                    // in a later call follow on from earlier ones.
                    gvRow.SerialNo = ++_gvLeavesSeq;
                    gvRow.GVCategoryName = giftVoucher.Category;
                    gvRow.GVNo = giftVoucher.GVNo;
                    gvRow.GVNoUDF = giftVoucher.GVNoUDF;
                    gvRow.GVBookletNo = giftVoucher.GVBookletNo;
                    gvRow.Value = giftVoucher.Value;
                    if (giftVoucher.ExpiresOn.HasValue)
                        gvRow.ExpiresOn = giftVoucher.ExpiresOn.Value;

                    if (giftVoucher.ValidUpto.HasValue)
                        gvRow.ValidUpto = giftVoucher.ValidUpto.Value;
                    
                    _tempGVLeaves.AddGVLeavesRow(gvRow);
                }
                // Merge uses the GVLeavesId primary key, so a voucher already on the bill is
                // overwritten, including its serial, instead of added twice.
                _gvLeaves.Merge(_tempGVLeaves);
            }

            // The count is taken from the table after the merge, so a voucher merged over an
            // existing row does not raise it.
            TotalNoOfGVs = _gvLeaves.Rows.Count;
            // Recomputes discount, net amount and payments for the new voucher total.
            ComputeBillLevelTotal();
        }

        /// <summary>
        /// Adds every unissued voucher of the given booklets to a new bill. Problems are reported
        /// through combinedfailureReason rather than thrown, and nothing is added if the reasons
        /// block the call or no voucher qualifies.
        /// </summary>
        public void AddBooklets(List<string> bookletNos, bool ignoreInvalidVouchers, out string combinedfailureReason)
        {
            combinedfailureReason = "";
            //DbC
            if (IsNew == false)
                throw new BLLException("Booklet(s) can not be issued in edit mode.");

            if (bookletNos.Count == 0)
                throw new BLLException("No booklet has been selected. Please select a booklet.");
            // Result of the booklet query; only its GVLeavesId column is requested.
            DataSet dstAvailableGVInfo = null;
            string queryIn=string.Empty;
            foreach (string bookletNo in bookletNos)
            {
                // Each booklet number is quoted with single quotes doubled, so a list of B1 and
                // O'K becomes 'B1','O''K', for the SQL IN clause.
                queryIn = queryIn + "'" + (bookletNo ?? "").Replace("'", "''") + "',";
            }
            // The list is never empty here, so the trailing comma is always present; this wraps it
            // as ('B1','O''K').
            if (queryIn.EndsWith(","))
                queryIn = "(" + queryIn.TrimEnd(new char[] { ',' }) + ")";

            // Only vouchers of those booklets whose IsIssued is 0 or null are returned.
            dstAvailableGVInfo = _DAL.GetGiftVouchers(new ColumnList("GVLeavesId"), new FilterCriteria("GVBookletNo in " + queryIn + " and ISNULL(IsIssued, 0) = 0"), null);
            var issuableCoupons = new List<GiftVoucherInfo>();
            foreach (System.Data.DataRow row in dstAvailableGVInfo.Tables[0].Rows)
            {
                int GVLeavesId = DBValueToCLRConverter.ToInt(row["GVLeavesId"], 0);
                GiftVoucherInfo gv = GiftVoucherInfo.Get(GVLeavesId);

                if (!gv.HasValue)
                {
                    // Plain assignment: a later invalid or issued voucher replaces this message,
                    // while expiry messages below are appended.
                    combinedfailureReason = string.Format("Invalid gift voucher id {0} for booklet {1}.", GVLeavesId, gv.GVBookletNo);
                    continue;
                }

                if (gv.IsIssued == 1)
                {
                    combinedfailureReason = string.Format("Gift Voucher {0} is already issued for booklet {1}.", gv.GVNo,gv.GVBookletNo);
                    continue;
                }

                // A voucher without an expiry date is given tomorrow as its expiry, as in
                // AddGiftVouchers.
                DateTime expiryDate = gv.ExpiresOn.HasValue ? gv.ExpiresOn.Value : System.DateTime.Now.AddDays(1);

                if (AppContext.CurrentDate.Date
                    > expiryDate)
                {
                    combinedfailureReason += string.Format("Voucher {0} expired on {1} for booklet {2}.\n", gv.GVNo, expiryDate.ToString(AppContext.ShortDateFormat),gv.GVBookletNo);
                }
                else
                    issuableCoupons.Add(gv);
            }


            // Unlike AddGiftVouchers, the call also returns when no voucher qualified, for example
            // when every voucher in the booklets is expired or the query found none.
            if ((!ignoreInvalidVouchers && !string.IsNullOrEmpty(combinedfailureReason)) || issuableCoupons.Count==0)
                return;
           
            _tempGVLeaves.Clear();
            using (BusinessCodeContext)
            {
                foreach (GiftVoucherInfo giftVoucher in issuableCoupons)
                {
                    
                    GiftVoucherCollection.GVLeavesRow gvRow = _tempGVLeaves.NewGVLeavesRow();
                    gvRow.GVLeavesId = giftVoucher.Id;
                    // Serial numbers continue from the bill's running counter across booklets and
                    // single vouchers.
                    gvRow.SerialNo = ++_gvLeavesSeq;
                    gvRow.GVCategoryName = giftVoucher.Category;
                    gvRow.GVNo = giftVoucher.GVNo;
                    gvRow.GVNoUDF = giftVoucher.GVNoUDF;
                    gvRow.GVBookletNo = giftVoucher.GVBookletNo;
                    gvRow.Value = giftVoucher.Value;
                    if (giftVoucher.ExpiresOn.HasValue)
                        gvRow.ExpiresOn = giftVoucher.ExpiresOn.Value;

                    if (giftVoucher.ValidUpto.HasValue)
                        gvRow.ValidUpto = giftVoucher.ValidUpto.Value;

                    _tempGVLeaves.AddGVLeavesRow(gvRow);
                }
                // Merged by primary key, so vouchers already on the bill from an earlier call are
                // updated rather than repeated.
                _gvLeaves.Merge(_tempGVLeaves);
            }

            TotalNoOfGVs = _gvLeaves.Rows.Count;
            ComputeBillLevelTotal();
        }

        /// <summary>
        /// Removes one voucher from a new bill and recomputes totals; the serial counter is not
        /// wound back.
        /// </summary>
        public void RemoveGiftVoucher(int GVLeavesId)
        {
            //DbC
            if (IsNew == false)
                throw new BLLException("Gift voucher(s) can not be removed in edit mode.");

            GiftVoucherCollection.GVLeavesRow gvRow = null;

            using (BusinessCodeContext)
            {
                // An id that is not on the bill gives an empty Select result, and indexing it
                // throws before anything is changed.
                gvRow = (GiftVoucherCollection.GVLeavesRow)_gvLeaves.Select("GVLeavesId = " + GVLeavesId)[0];
                _gvLeaves.RemoveGVLeavesRow(gvRow);
                // Commits the pending states of the remaining voucher rows once the removal is
                // done.
                _gvLeaves.AcceptChanges();
            }
            Logger.LogToFile("Setting this.TotalNoOfGVs 3....");
            // The count follows the table, so it drops by one for each removed voucher.
            TotalNoOfGVs = _gvLeaves.Rows.Count;
            Logger.LogToFile("this.TotalNoOfGVs set 3....");
            ComputeBillLevelTotal();
        }

        /// <summary>
        /// Empties the voucher table of a new bill and recomputes every total from zero.
        /// </summary>
        public void RemoveAllVouchers()
        {
            //DbC
            if (IsNew == false)
                throw new BLLException("Gift voucher(s) can not be removed in edit mode.");
            using (BusinessCodeContext)
            {
                _gvLeaves.Clear();
            }
            Logger.LogToFile("Setting this.TotalNoOfGVs 4....");
            // Set to 0 directly since the table has just been cleared.
            TotalNoOfGVs = 0;
            Logger.LogToFile("this.TotalNoOfGVs set 4....");
            ComputeBillLevelTotal();
        }

        /// <summary>
        /// Always allows the voucher and returns an empty reason.
        /// </summary>
        public bool CanAddGiftVoucher(int GVLeavesId, out string failureReason)
        {
            failureReason = "";
            return true;
        }

        /// <summary>
        /// Turns the discount factor into DiscountAmount. Basis "P" takes a percentage of the
        /// summed voucher values and basis "A" a flat amount; net amount and payments are then
        /// recomputed.
        /// </summary>
        public void ComputeDiscountAmount()
        {
            // Ceiling for a percentage discount.
            int maxDisPer = 100;
            //DbC
            if (!CanApplyDiscountInGVBill())
                throw new BLLException("As per policy applying discount in gift voucher issue bill is not allowed.");

            if (!IsNew)
                throw new BLLException("Re-computation of bill discount cannot be performed in edit mode.");
            decimal totalValue = decimal.Zero;
            // Voucher values are summed fresh here; rows whose Value is null are left out of the
            // sum.
            if(_gvLeaves.Rows.Count>0)
                totalValue = DBValueToCLRConverter.ToDecimal(_gvLeaves.Compute("SUM(Value)", "Value Is Not NULL"), 0.00M);
                

            if (Discount.Basis == "P")
            {
                // A null factor passes both comparisons, because a lifted comparison with null is
                // false.
                if (DiscountFactor < decimal.Zero)
                    throw new BLLException("Discount percentage can not be negative. Please enter correct value.");

                if (DiscountFactor > maxDisPer)
                    throw new BLLException("Discount percentage can not exceed 100. Please enter correct value.");
            }

            if (Discount.Basis == "A")
            {
                // Checked against GrossAmount as it stands, which is the total from the last
                // ComputeNetAmount call; in ComputeBillLevelTotal this method runs before that
                // total is refreshed.
                if (DiscountFactor > GrossAmount)
                    throw new BLLException("Applied discount in amount cannot be greater than bill gross amount.");
            }

            // Example: vouchers worth 500 and 500 with a 10% factor give 1000 × 10 / 100 = 100;
            // basis "A" with factor 150 gives 150. The absolute value keeps a negative amount
            // factor from raising the total.
            if (Discount.Basis == "P")
                 DiscountAmount = Math.Abs(totalValue * DiscountFactor.Value / 100);
            else if (Discount.Basis == "A")
                DiscountAmount = Math.Abs(DiscountFactor.Value);

            // The DiscountAmount setter has already recomputed net when policy allows; these calls
            // bring the payment lines, paid amount and balance status up to date as well.
            ComputeNetAmount();
            ComputeMOP();

            // Raise dependent properties changes.
            OnPropertyChanged("DiscountAmount");
        }

        //DbC 
        public bool CanAssignCustomer(CustomerInfo customerInfo)
        {
            // Same rules as AssignCustomer without changing anything: false only for an empty
            // customer, an exception for a locked bill, a card that is not Issued or an expired
            // card, true otherwise.
            if (!customerInfo.HasValue)
                return false;

            //DbC
            if (!string.IsNullOrEmpty(_oldCardNo))
                throw new BLLException(string.Format("Customer is already tagged in this GV bill. cannot be assigned." ));

            // A Customer with NO Card has been supplied
            if (!customerInfo.Card.HasValue)
                return true; // No additional check needed as there is no card involved.

            // A Customer WITH a Card has been supplied.
            // Any attached card to the customer be issued.

            CardInfo card = customerInfo.Card;
            // A card in any status other than Issued throws rather than returning false.
            if (card.CardStatus != CardStatus.Issued)
                throw new BLLException("Only issued card can be tagged.");

            // if Valid Upto date is null, then it is assumed that the card is not to expire. 
            if (card.ValidUpto != null && card.ValidUpto < AppContext.CurrentDate)
                throw new CardExpiredException(string.Format("Card no '{0}' is an expired card. cannot be assigned.", card.CardNo));


            // Reached for an issued card whose ValidUpto is null or not before the current date.
            return true;

        }

        /// <summary>
        /// Empty: nothing is checked here.
        /// </summary>
        public void CheckGVRevertModuleIsInUse()
        {
        }

        /// <summary>
        /// Stores the response details of a wallet payment on its line; refused for non-wallet
        /// lines and for lines with zero tender.
        /// </summary>
        public void UpdateWalletDetail(int posBillMOPId, string details)
        {
            // Payment lines are looked up by the pseudo POSBillMOPId; an id not on the bill
            // throws.
            GiftVoucherCollection.GVBillMOPsRow[] mopRows = (GiftVoucherCollection.GVBillMOPsRow[])_gvBillMOPs.Select("POSBillMOPId = " + posBillMOPId);

            if (mopRows.Length == 0)
                throw new BLLException(string.Format("Invalid POSBillMOPId {0} supplied.", posBillMOPId));

            if (mopRows[0].MOPType != "WLT")
                throw new BLLException(string.Format("This MOP is not of Wallet type. Cannot update."));

            // A wallet line must already carry an amount before its details can be stored.
            if (mopRows[0].Tender == 0.00M)
                throw new BLLException(string.Format("No amount has been tendered in this MOP. Cannot update."));

            using (BypassAuthorizationChecks)
            {
                // Once Detail is filled, AllowColumnValueChangeExtended refuses further changes to
                // this wallet line and to any other wallet line.
                mopRows[0].Detail = details;
            }
        }

        /// <summary>
        /// Zeroes the tender of a wallet line; unlike UpdateWalletDetail it works whatever the
        /// current tender is.
        /// </summary>
        public void RevertWalletPayment(int posBillMOPId)
        {
            GiftVoucherCollection.GVBillMOPsRow[] mopRows = (GiftVoucherCollection.GVBillMOPsRow[])_gvBillMOPs.Select("POSBillMOPId = " + posBillMOPId);

            if (mopRows.Length == 0)
                throw new BLLException(string.Format("Invalid POSBillMOPId {0} supplied.", posBillMOPId));

            if (mopRows[0].MOPType != "WLT")
                throw new BLLException(string.Format("This MOP is not of Wallet type. Cannot update."));

            using (BypassAuthorizationChecks)
            {
                // The tender change raises RowChanged, which recomputes paid amount and balance
                // through ComputeMOP.
                mopRows[0].Tender = 0.0M;
            }
        }

        /// <summary>
        /// Returns whether a POS session with a positive id exists in the application settings, and
        /// as a side effect copies that id into the bill's SessionId.
        /// </summary>
        public Boolean IsSessionActive()
        {
            if (AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
            {
                // Save_Data calls this for new bills before InsertGVBill, so the session written
                // is the one current at save time.
                _sessionId = AppContext.GetSetting<POSSessionInfo>("SessionInfo").POSSessionId;
                if (_sessionId > 0)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        #region MOP

        //DBC
        public void CopyMOP(int sourcePOSBillMOPId)
        {
            DataRow[] sourceRows = _gvBillMOPs.Select("POSBillMOPId = " + sourcePOSBillMOPId);
            if (sourceRows.Length == 0)
                throw new BLLException(string.Format("Invalid POSBillMopId ({0}) specified. No such rows exist.",
                     sourcePOSBillMOPId));

            GiftVoucherCollection.GVBillMOPsRow sourceMOPRow = (GiftVoucherCollection.GVBillMOPsRow)sourceRows[0];

            // Modes that do not allow multiple lines cannot be copied.
            if (sourceMOPRow.AllowMultiLine == 0)
                throw new BLLException(string.Format("This MOP does not support adding additional rows."));

            //Copy the row.
            GiftVoucherCollection.GVBillMOPsRow copiedMOPRow = _gvBillMOPs.NewGVBillMOPsRow();
            // ItemArray copies every column, including POSBillMOPId, so for a moment two lines
            // share an id; the renumbering at the end separates them.
            copiedMOPRow.ItemArray = sourceMOPRow.ItemArray;
            // Append " (Copy)" o the end of the name of the new row
            if (!copiedMOPRow.MOPName.EndsWith("(Copy)"))
                copiedMOPRow.MOPName += " (Copy)";
            // Amounts, card data, credit note, settlement, detail and terminal fields are cleared
            // so the copy starts as an empty payment of the same mode.
            copiedMOPRow.AdjBaseAmt = 0.00M;
            copiedMOPRow.BaseAmt = 0.00M;
            copiedMOPRow.BaseBalance = 0.00M;
            copiedMOPRow.BaseTender = 0.00M;
            copiedMOPRow.CCCommAmt = decimal.Zero;
            copiedMOPRow.CCHolderName = "";
            copiedMOPRow.CCNo = "";
            copiedMOPRow.CCType = "";
            copiedMOPRow.CCValidUpto = "";
            copiedMOPRow.ForexAmt = 0.00M;
            copiedMOPRow.ForexBalance = 0.00M;
            copiedMOPRow.ForexTender = 0.00M;
            copiedMOPRow.SetRefPOSBillIdNull();
            copiedMOPRow.SetRefPOSBillMOPIdNull();
            copiedMOPRow.SetPOSStlmIdNull();
            copiedMOPRow.Tender = 0.00M;
            copiedMOPRow.SetPOSBillCNIdNull();
            copiedMOPRow.SetPOSBillCNDataVersionNull();
            copiedMOPRow.SetCreditNoteCustomerIdNull();
            copiedMOPRow.SetCreditNoteNumberNull();
            copiedMOPRow.SetDetailNull();
            // Terminal flag 0 keeps the copy editable, since a 1 here would lock it in
            // AllowColumnValueChangeExtended.
            copiedMOPRow.TPEDC = 0;
            copiedMOPRow.SetTpEDCResponseNull();
            copiedMOPRow.SetTpEDCCardTypeNull();
            copiedMOPRow.SetTpEDCBankNameNull();
            copiedMOPRow.SetTpBillRefNumberNull();
            // Type "C" marks a line added at the counter; RemoveMOP removes only such lines and
            // refuses master lines of type "O".
            copiedMOPRow.RecordType = "C";
            // Add the row to the datatable after the source row.
            int insertPosition = _gvBillMOPs.Rows.IndexOf(sourceMOPRow);
            using (BusinessCodeContext)
            {
                // Inserted inside BusinessCodeContext, as the other structural changes to the
                // payment table are.
                _gvBillMOPs.Rows.InsertAt(copiedMOPRow, insertPosition + 1);
            }

            // Now fix up POSBillMOPId
            GeneratePseudoGVBillMOPIds(false);

        }

        /// <summary>
        /// Removes a payment line added at the counter, drops any global credit note it carried,
        /// then renumbers the lines.
        /// </summary>
        public void RemoveMOP(int POSBillMOPId)
        {
            DataRow[] sourceRows = _gvBillMOPs.Select("POSBillMOPId = " + POSBillMOPId);
            if (sourceRows.Length == 0)
                throw new BLLException(string.Format("Invalid POSBillMopId ({0}) specified. No such rows exist.",
                                                     POSBillMOPId));

            GiftVoucherCollection.GVBillMOPsRow sourceMOPRow = (GiftVoucherCollection.GVBillMOPsRow) sourceRows[0];

            // Lines of modes without multiple lines are never removable.
            if (sourceMOPRow.AllowMultiLine == 0)
                throw new BLLException(string.Format("This Payment Mode does not support multiple lines. Cannot remove."));
            
            // Lines created from the master payment modes (type "O") stay on the bill; only copies
            // can go.
            if (sourceMOPRow.RecordType == "O")
                throw new BLLException(string.Format("This Payment Mode is supplied by HO. You can only remove a Payment Mode that you have added here."));

            string GVBillCNNo = string.Empty;
            // The credit note number is read before the row is removed, since it is needed to find
            // the matching global credit note.
            if (!sourceMOPRow.IsGlobalPOSBillCNIdNull() && !sourceMOPRow.IsCreditNoteNumberNull())
                GVBillCNNo = sourceMOPRow.CreditNoteNumber;

            string GlobalCNIds = string.Empty;

            using (BusinessCodeContext)
            {
                // Removing a row shifts the positions of the lines below it, which the renumbering
                // at the end accounts for.
                _gvBillMOPs.RemoveGVBillMOPsRow(sourceMOPRow);
            }
            using (BusinessCodeContext)
            {
                // Global credit notes are matched on their number; with no number captured this
                // looks for rows with an empty number.
                GiftVoucherCollection.GlobalGVBillCNRow[] gvBillCNRow = (GiftVoucherCollection.
                                        GlobalGVBillCNRow[])_globalCreditNotesTable.Select("GlobalPOSBillCNNo ='" + GVBillCNNo + "'");
                if (gvBillCNRow.Length != 0)
                {
                    string globalGVBillCNId = DBValueToCLRConverter.ToString(gvBillCNRow[0]["GlobalPOSBillCNId"], "");
                    _globalCreditNotesTable.RemoveGlobalGVBillCNRow(gvBillCNRow[0]);
                }
            }

            GeneratePseudoGVBillMOPIds(false);
        }

        /// <summary>
        /// Looks up a line by id and returns why its tender cannot be typed in directly, if it
        /// cannot; an unknown id throws.
        /// </summary>
        public MOPEntryLockedReasons IsMOPLocked(int posBillMOPId)
        {
            GiftVoucherCollection.GVBillMOPsRow[] mopRows = (GiftVoucherCollection.GVBillMOPsRow[])GVBillMOPs.Select("POSBillMOPId = " + posBillMOPId);

            if (mopRows.Length == 0)
                throw new BLLException(string.Format("Invalid POSBillMOPId '{0}' supplied.", posBillMOPId));

            return IsMOPLocked(mopRows[0]);
        }
        #endregion

        /// <summary>
        /// Returns true or throws with the connection failure text; it never returns false.
        /// </summary>
        public bool CanConnectWeb(out string failureReason)
        {
            failureReason = string.Empty;
            if (!SessionManager.ValidateWebDBConnection(out failureReason))
                throw new BLLException(failureReason);
            else
                return true;
        }

        /// <summary>
        /// Tender of a credit card (EDC) line; throws for unknown ids and other payment types.
        /// </summary>
        public decimal GetCreditCardTenderValue(int posBillMOPId)
        {
             GiftVoucherCollection.GVBillMOPsRow[] mopRows = (GiftVoucherCollection.GVBillMOPsRow[])_gvBillMOPs.Select("POSBillMOPId = " + posBillMOPId);
             if (mopRows.Length == 0)
                 throw new BLLException("Invalid mop id specified.");
             if (mopRows[0].MOPType != "EDC")
                 throw new BLLException("Selected mode of payment is not of type credit card.");
             return mopRows[0].Tender;
        }

        /// <summary>
        /// Detaches a local credit note from its receipt line on a new bill and drops the matching
        /// global credit note row.
        /// </summary>
        public void RemoveCreditNote(int posBillMOPId)
        {
            //DbC
            if (IsNew == false)
                throw new BLLException("Loyalty Card cannot be removed in edit mode.");

            // Uses the GVBillMOPs property, which returns the same table as _gvBillMOPs through
            // GetProperty.
            GiftVoucherCollection.GVBillMOPsRow[] mopRows = (GiftVoucherCollection.GVBillMOPsRow[])GVBillMOPs.Select("POSBillMOPId = " + posBillMOPId);

            if (mopRows.Length == 0)
                throw new BLLException(string.Format("Invalid POSBillMOPId '{0}' supplied.", posBillMOPId));

            if (mopRows[0].MOPType.ToUpper() != "CNR")
                throw new BLLException(string.Format("This is not a Credit Note Receipt payment mode. Cannot clear.", posBillMOPId));

            // Stays empty when the line had no credit note, and then the global note lookup below
            // matches only rows with an empty number.
            string globalCNNo = string.Empty;
            // Clear the POSBillCNId column of the bill mop collection
            if (!mopRows[0].IsPOSBillCNIdNull())
            {
                using (BypassAuthorizationChecks)
                {
                    // The number is captured before the line's credit note fields are nulled.
                    globalCNNo = mopRows[0].CreditNoteNumber;
                    mopRows[0].SetGlobalPOSBillCNIdNull();
                    mopRows[0].SetPOSBillCNIdNull();
                    // Zeroing the tender raises RowChanged, which recomputes paid and due amounts.
                    mopRows[0].Tender = decimal.Zero;
                    mopRows[0].SetCreditNoteCustomerIdNull();
                    mopRows[0].SetCreditNoteNumberNull();
                    mopRows[0].SetDetailNull();
                }
            }
            using (BusinessCodeContext)
            {
                GiftVoucherCollection.GlobalGVBillCNRow[] gvBillCNRow = (GiftVoucherCollection.
                                        GlobalGVBillCNRow[])_globalCreditNotesTable.Select("GlobalPOSBillCNNo ='" + globalCNNo + "'");
                if (gvBillCNRow.Length != 0)
                {
                    string globalGVBillCNId = DBValueToCLRConverter.ToString(gvBillCNRow[0]["GlobalPOSBillCNId"], "");
                    // Removing the global row lets the same note be picked up again later without
                    // the duplicate check in AssignGlobalCreditNote tripping.
                    _globalCreditNotesTable.RemoveGlobalGVBillCNRow(gvBillCNRow[0]);
                }
            }
        }

        //DbC
        public void RemoveRedemptionToken(int posBillMOPId)
        {
            // Detaches a redemption token from a RED line and zeroes its tender; the token itself
            // is not changed here.
            GiftVoucherCollection.GVBillMOPsRow[] mopRows = (GiftVoucherCollection.GVBillMOPsRow[])GVBillMOPs.Select("POSBillMOPId = " + posBillMOPId);

            if (mopRows.Length == 0)
                throw new BLLException(string.Format("Invalid POSBillMOPId '{0}' supplied.", posBillMOPId));

            if (mopRows[0].MOPType.ToUpper() != "RED")
                throw new BLLException(string.Format("This is not a Redemption Token payment mode. Cannot clear."));

            // Clear the LPRedemptionTokenId column of the bill mop collection
            if (!mopRows[0].IsLPRedemptionTokenIdNull())
            {
                // Nothing changes when the line has no token.
                using (BypassAuthorizationChecks)
                {
                    mopRows[0].SetLPRedemptionTokenIdNull();
                    mopRows[0].Tender = decimal.Zero;
                    mopRows[0].SetDetailNull();
                }
            }
        }

        /// <summary>
        /// Resets tendered payment lines. BlockPromotionMOPOnly zeroes only the tender of lines
        /// whose mode has a block promotion setting; any other option clears tender, base amounts,
        /// detail and mode-specific references on every line with a positive tender.
        /// </summary>
        public void ClearAllMOP(ClearMOPOptions clearMOP)
        {
            // Set per row when a cleared line uses denominations, so its denomination rows are
            // cleared after the line.
            bool isMOPMasterFound = false;
                using (BypassAuthorizationChecks)
                {
                    foreach (GiftVoucherCollection.GVBillMOPsRow billMOPRow in GVBillMOPs.Rows)
                    {
                        isMOPMasterFound = false;

                        if (clearMOP == ClearMOPOptions.BlockPromotionMOPOnly)
                        {
                            if (!string.IsNullOrEmpty(billMOPRow.BlockPromotionMode))
                                if (billMOPRow.Tender > 0.00M)
                                {
                                    isMOPMasterFound = (billMOPRow.IsDenoApplicable == 1);
                                    // Each tender write raises RowChanged and recomputes the bill,
                                    // because this method does not set the ComputeMOP guard.
                                    billMOPRow.Tender = 0.00M;
                                }
                        }
                        else
                        {
                            // Lines with zero or negative tender, such as credit note issue lines,
                            // are left as they are.
                            if (billMOPRow.Tender > 0.00M)
                            {
                                isMOPMasterFound = (billMOPRow.IsDenoApplicable == 1);
                                billMOPRow.Tender = 0.00M;
                                billMOPRow.BaseTender = 0.00M;
                                billMOPRow.BaseBalance = 0.00M;
                                billMOPRow.BaseAmt = 0.00M;
                                billMOPRow.SetDetailNull();

                                // Every MOP should have all columns in one row.
                                // if a MOP other that RED or CNR is cleared, then unnecessary data from RED and CNR need not be reset.
                                // Since column data is common to all MOPs, the if..elseif structure is followed to avoid accidentally resetting the columns that were filled in by other MOPs.

                                if (billMOPRow.MOPType == "RED")
                                {
                                    // Redemption token references are cleared so the token is no
                                    // longer tied to this bill.
                                    billMOPRow.SetLPRedemptionTokenIdNull();
                                    billMOPRow.SetLPRedemptionTokenNoNull();
                                    billMOPRow.SetLPRedemptionTokenMemberCardNoNull();
                                    billMOPRow.SetPOSBillRedemptionTokenDataVersionNull();
                                }
                                if (billMOPRow.MOPType == "CNR")
                                {
                                    // Credit note references are cleared so the note can be
                                    // applied again.
                                    billMOPRow.SetPOSBillCNIdNull();
                                    billMOPRow.SetPOSBillCNDataVersionNull();
                                    billMOPRow.SetCreditNoteNumberNull();
                                    billMOPRow.SetCreditNoteCustomerIdNull();
                                }
                                else if (billMOPRow.MOPType == "EDC")
                                {
                                    // Card lines also lose their terminal flag and response, so a
                                    // card paid through an integrated terminal becomes editable
                                    // again.
                                    billMOPRow.Tender = decimal.Zero;

                                    billMOPRow.SetTPEDCNull();
                                    billMOPRow.SetTpEDCResponseNull();
                                    billMOPRow.SetTpEDCBankNameNull();
                                    billMOPRow.SetTpEDCCardTypeNull();
                                    billMOPRow.SetTpBillRefNumberNull();
                                    billMOPRow.SetDetailNull();
                                }
                            }
                        }

                        // Denomination inputs are cleared after the line itself, so the
                        // denomination change handler recomputes a tender that is already zero.
                        if (isMOPMasterFound)
                            ClearMOPDenomination(billMOPRow.POSBillMOPId);
                    }

                    // This if mainly applies for a CN redemption. Since CN and other MOPs can get tagged together, we will clear all entries only if "Other mop" are chosen for clearing.
                    // else user will experience weird behavior if on CN redemption, all MOPs gets cleared everytime.
                    if(clearMOP == ClearMOPOptions.OtherMOPOnly)
                    {
                        // Only the OtherMOPOnly option drops the global credit notes; other
                        // options keep them, so notes picked up earlier survive when other
                        // payments are cleared.
                        using (BusinessCodeContext)
                        {
                            _globalCreditNotesTable.Clear();
                        }
                    }
                    // Final recompute of paid amount, due amount and balance status after all
                    // lines are reset.
                    ComputeMOP();
                }
        }

        /// <summary>
        /// Empties the global credit note table without touching the payment lines that reference
        /// it.
        /// </summary>
        public void ClearGlobalCN()
        {
            _globalCreditNotesTable.Clear();
        }

        /// <summary>
        /// Reports whether the card payment integration can be used on this terminal: the terminal
        /// must allow it, and for the one supported version a COM object must be creatable from its
        /// ProgID.
        /// </summary>
        public bool IsPlutusIntegrated(out string failureReason)
        {
            failureReason = string.Empty;
            // The terminal is looked up by this machine's name.
            TerminalInfo thisTerminal = TerminalInfo.Get(Environment.MachineName);
            if (!thisTerminal.HasValue)
                return false; // This is unlikely because this has to resolve to some terminal.
            else
                if(!thisTerminal.IsPlutusIntegrated)
                {
                    failureReason = "Plutus is not allowed to be integrated with this terminal.";
                    return false;
                }
            else
                {
                    // Any version string other than this one returns false with an empty failure
                    // reason.
                    if (thisTerminal.PlutusVersion == "1.3.7")
                    {
                        try
                        {
                         // GetTypeFromProgID returns null when the ProgID is not registered;
                         // CreateInstance then throws ArgumentNullException, which the catch turns
                         // into the not-installed message.
                         Type t = Type.GetTypeFromProgID("PlutusExchange.ExchangeObj");
                         Object o = Activator.CreateInstance(t);
                         if (o != null)
                             return true;
                        }
                        catch (Exception)
                        {
                              failureReason = "Plutus is not available in this terminal.\n\n Either Plutus is not installed or plutus installation became corrupted. ";
                              return false;
                        }
                    }
                    // Reached when the version differs, or when the instance came back null.
                    return false;
                }
        }

        /// <summary>
        /// Checks that the tagged customer can redeem points: web connection, a card that has not
        /// expired and carries a point benefit, and with pointCheckNeeded a multiple of PointRedeem
        /// within the balance loaded from the web.
        /// </summary>
        public bool CanRedeemPoints(bool pointCheckNeeded, decimal points, out string failureReason)
        {
            failureReason = string.Empty;

            // The web database is checked first, since the point balance is loaded from there.
            if (!SessionManager.ValidateWebDBConnection(out failureReason))
                return false;
            
            if (!Customer.Card.HasValue)
            {
                failureReason = "No card has been assigned to this customer.";
                return false;
            }

            if (Customer.Card.IsExpired)
            {
                failureReason = "Card assigned to this customer is expired.";
                return false;
            }

            if (!Customer.Card.PointBenefit.HasValue) 
            {
                failureReason = "Card assigned to this customer has no point benefit attached to it.";
                return false;
            }
            else
            {
                if (pointCheckNeeded)
                {
                    // Example with PointRedeem 100: 250 fails as not a multiple, 300 passes. A
                    // PointRedeem of zero makes the decimal remainder throw DivideByZeroException.
                    if ((points % Customer.Card.PointBenefit.PointRedeem) != 0.00M)
                    {
                        failureReason = string.Format("Please enter points in multiples of {0}.", Customer.Card.PointBenefit.PointRedeem);
                        return false;
                    }
                    // Loads the current balance from the web database, so the check uses live
                    // points rather than cached ones.
                    Customer.Card.PointBenefit.LoadPointsFromWeb();
                    // Example: a closing balance of 200 rejects 300 points.
                    if (points > Customer.Card.PointBenefit.AccumulationInfo.Closing)
                    {
                        failureReason = string.Format("Current available point balance is {0}. Please enter lesser points to redeem.", Customer.Card.PointBenefit.AccumulationInfo.Closing);
                        return false;
                    }
                    // Zero passes the multiple and balance checks, so it is refused here instead.
                    if (points <= decimal.Zero)
                    {
                        failureReason = string.Format("You have entered '{0}' points for redemption. Points to be redeemed should be a non- zero positive value.", points);
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Redeems points for the tagged card on a new bill: it checks the points, prices them,
        /// records the redemption in the web database and then creates a local token, returning the
        /// token's id for AssignRedemptionToken.
        /// </summary>
        public int RedeemPoints(decimal points, bool redemptionChecksPassed)
        {
            string failureReason = string.Empty;
            
            if (!base.IsNew)
                throw new BLLException("Point redemption is not allowed in edit mode.");
            
            // A caller that has already run CanRedeemPoints can skip the repeated checks and web
            // balance load.
            if (!redemptionChecksPassed)
            {
                if (!CanRedeemPoints(true, points, out failureReason))
                    throw new BLLException(failureReason);
            }

            // GetTokenValue reports problems through failureReason, which is turned into an
            // exception here.
            decimal tokenValue = GetTokenValue(points, out failureReason);
            if (!string.IsNullOrEmpty(failureReason))
                throw new BLLException(failureReason);

            try
            {
                // This method checks and updates if all values match in web. The web code should not 
                // modify its redemption information once token is generated
                _DAL.UpdateRedemptionInWeb(Customer.Card.CardNo, points);
            }
            catch (Exception ex)
            {
                string updateRedemptionInWebFailureMessage = string.Format("Could not update redemption information in web. Redemption will not be possible.\n\nError:\n\n{0}",
                                                                            ex.Message);
                throw new BLLException(updateRedemptionInWebFailureMessage);
            }
            MyStoreInfo storeInfo = MyStoreInfo.Get();

            DataSet dstTokenSeq = _DAL.GetLastTokenSequence();
            // Next sequence is the last stored one plus 1; a missing value counts as 0, so the
            // first token gets 1.
            int lastSeq = DBValueToCLRConverter.ToInt(dstTokenSeq.Tables[0].Rows[0]["LastSeq"], 0) + 1;

            // Example: last sequence 41 gives store CUID + "/000042"; PadLeft only pads, so
            // sequences longer than six digits are kept whole.
            string newTokenNo = storeInfo.CUID + "/" + lastSeq.ToString().PadLeft(6, '0');

            // The token records card, benefit detail, points and value; the date is the machine
            // clock, not the application date.
            int lpRedemptionTokenId = _DAL.GenerateToken(newTokenNo, DateTime.Now, Customer.Card.CardNo,
                                                        Customer.Card.PointBenefit.LPCardBenefitDetailId,
                                                        points, tokenValue);
            return lpRedemptionTokenId;
        }
        
        //DbC
        public void AssignRedemptionToken(int tokenId, int posBillMOPId, bool copyMOP)
        {
            string cardNo = "";
            if (!(tokenId > 0))
                throw new BLLException("Invalid token");

            if (!Customer.Card.HasValue)
                throw new BLLException("Redemption token cannot be adjusted when no loyalty member is tagged to this bill.");

            if( !Customer.Card.PointBenefit.HasValue)
                    throw new BLLException(string.Format("Selected card {0} does not have any point benefit attached. Cannot adjust redemption token.", Customer.Card.CardNo));
            
            // Confirms that a redemption payment mode exists at all before looking at the token.
            DataSet dstTokenRows = _DAL.CheckIfRedemptionTokenExists();

            if (dstTokenRows.Tables[0].Rows.Count == 0)
                throw new BLLException("No redemption type mop found.");

            // Token looked up by id; the id is numeric, so the filter is built from the int
            // directly.
            DataSet dstRedemptionTokenList = _DAL.GetRedemptionTokenList(new FilterCriteria("LPRedemptionTokenId = " + tokenId + ""));
            if (dstRedemptionTokenList.Tables[0].Rows.Count == 0)
                throw new BLLException("Token does not exist.");

            cardNo = DBValueToCLRConverter.ToString(dstRedemptionTokenList.Tables[0].Rows[0]["CardNo"], "");

            // This check is needed because user can also enter token id, instead of using "redemption tokens" screen.
            if (DBValueToCLRConverter.ToInt(dstRedemptionTokenList.Tables[0].Rows[0]["IsReceived"], 0) != 0)
                throw new BLLException(string.Format("This token has already been adjusted in bill {0}.",
                                        DBValueToCLRConverter.ToString(dstRedemptionTokenList.Tables[0].Rows[0]["ReceivePOSBillNo"], "")));

            // Find if the token does not have already been associated in the current bill( with other mop).
            if (_gvBillMOPs.Select(string.Concat("LPRedemptionTokenId = ", tokenId)).Length != 0)
                throw new BLLException("This redemption token has already been adjusted in current bill.");

                // Ensure that the token matches the card number of the tagged customer in the bill.
                if (Customer.Card.CardNo != cardNo)
                    throw new BLLException(string.Format("Redemption token id '{0}' was issued against card number '{1}'. Cannot adjust with the bill of '{2}'.",
                                        tokenId, cardNo, Customer.Card.CardNo));

            string tokenNo = DBValueToCLRConverter.ToString(dstRedemptionTokenList.Tables[0].Rows[0]["TokenNo"], "");
            // The token's reward amount becomes the line's tender; 0 if the column is null.
            decimal tenderAmount = DBValueToCLRConverter.ToDecimal(dstRedemptionTokenList.Tables[0].Rows[0]["RewardAmount"], decimal.Zero);
            long dataVersion = DBValueToCLRConverter.ToInt64(dstRedemptionTokenList.Tables[0].Rows[0]["DataVersion"], 0);

            bool redemptionMOPMasterCreated = false;
            // With copyMOP the passed line id is ignored and a free RED line is found or made.
            if (copyMOP)
            {
                foreach (GiftVoucherCollection.GVBillMOPsRow bmRow in _gvBillMOPs.Rows)
                {
                    // The first RED line with zero tender is free and is reused before any copy is
                    // made.
                    if (bmRow.MOPType == "RED" && bmRow.Tender == 0.00M)
                    {
                        redemptionMOPMasterCreated = true;
                        posBillMOPId = bmRow.POSBillMOPId;
                        break;
                    }
                }

                if (!redemptionMOPMasterCreated)
                {
                    // Sorted by id descending, so the copy is made from the RED line with the
                    // highest id; without any RED line on the bill, indexing the empty result
                    // throws.
                    DataRow[] foundRows = _gvBillMOPs.Select("MOPType = 'RED'", "POSBillMOPId desc");

                    int billMOPId = DBValueToCLRConverter.ToInt(foundRows[0]["POSBillMOPId"], 0);
                    // CopyMOP renumbers all lines, so the new line's id is found by scanning again
                    // rather than computed.
                    this.CopyMOP(billMOPId);

                    // The copy starts with zero tender, and no earlier RED line was free, so this
                    // scan finds the copy.
                    foreach (GiftVoucherCollection.GVBillMOPsRow bmRow in _gvBillMOPs.Rows)
                    {
                        if (bmRow.MOPType == "RED" && bmRow.Tender == 0.00M)
                        {
                            posBillMOPId = bmRow.POSBillMOPId;
                            break;
                        }
                    }
                }
            }

            // Reached with a non-positive id when copyMOP is false and the caller passed no line.
            if (!(posBillMOPId > 0))
                throw new BLLException("No valid redemption token type payment mode found for adjusting token.");

            GiftVoucherCollection.GVBillMOPsRow[] mopRows = (GiftVoucherCollection.GVBillMOPsRow[])GVBillMOPs.Select("POSBillMOPId = " + posBillMOPId);
            // A positive id not on the bill returns silently without assigning the token.
            if (mopRows.Length == 0)
                return;

            using (BypassAuthorizationChecks)
            {
                mopRows[0].LPRedemptionTokenId = tokenId;
                // Setting the tender raises RowChanged and recomputes the bill;
                // AllowColumnValueChangeExtended would refuse this write for RED lines outside the
                // authorization bypass.
                mopRows[0].Tender = tenderAmount;
                mopRows[0].Detail = "Token no.: " + tokenNo;
                mopRows[0].LPRedemptionTokenNo = tokenNo;
                mopRows[0].LPRedemptionTokenMemberCardNo = Customer.Card.CardNo;
                mopRows[0].POSBillRedemptionTokenDataVersion = dataVersion;
            }
        }

        //DbC
        public decimal GetTokenValue(decimal points, out string failureReason)
        {
            decimal tokenValue = 0.00M;
            failureReason = string.Empty;
            
            ILoyaltyPointsRedeemer poinstRedeemer = null;

         if (!string.IsNullOrEmpty(DBValueToCLRConverter.ToString(PolicySettingReader.Read("CustomCRMRedeemer"), "")))
          {
               
            try
            {
                // The policy holds a type name resolved with Type.GetType; null means the type
                // could not be found.
                Type poinsRedeemerType = Type.GetType(DBValueToCLRConverter.ToString(PolicySettingReader.Read("CustomCRMRedeemer"), ""));
                if (poinsRedeemerType == null)
                    throw new BLLException("Redeeming of loyalty points is not possible due to configuration problem. Please contact Head Office.");

                // The type must implement ILoyaltyPointsRedeemer or the cast throws
                // InvalidCastException, which the catch rethrows.
                poinstRedeemer = (ILoyaltyPointsRedeemer)Activator.CreateInstance(poinsRedeemerType);
                    
            }
            catch (Exception exp)
            {
                throw exp;
            }
            // The custom redeemer decides both value and failure reason.
            tokenValue = poinstRedeemer.RedeemPoints(points, out failureReason);
                                
            }
         else
          {
             // A PointRedeem of zero leaves the value at 0 with no failure reason.
             if (Customer.Card.PointBenefit.PointRedeem != decimal.Zero)
             {
                 if (points % Customer.Card.PointBenefit.PointRedeem != decimal.Zero)
                 {
                     failureReason = string.Format("Please enter points in multiples of {0}.", Customer.Card.PointBenefit.PointRedeem);
                     return decimal.Zero;
                 }

                 // Example: PointRedeem 100 and AmountReward 10 price 300 points at 3 × 10 = 30.
                 tokenValue = Math.Truncate(points / Customer.Card.PointBenefit.PointRedeem)
                                                     * Customer.Card.PointBenefit.AmountReward;
             }
          }
         return tokenValue;
        }

        /// <summary>
        /// Token list filtered by the caller's criteria, copied into the typed table.
        /// </summary>
        public GiftVoucherCollection.RedemptionTokensDataTable GetRedemptionTokenList(FilterCriteria criteria)
        {
            GiftVoucherCollection.RedemptionTokensDataTable redemptionToken = new GiftVoucherCollection.RedemptionTokensDataTable();
            DataSet dstRedemptionToken = _DAL.GetRedemptionTokenList(criteria);
                
            redemptionToken.BuildTypedDataTable(dstRedemptionToken.Tables[0], true);
            return redemptionToken;
        }

        //DbC
        public void SaveWithCreditNote()
        {
            try
            {
                // Editing a saved bill never issues a credit note here.
                if (IsNew)
                    _saveAsCreditNote = true;
                else
                    _saveAsCreditNote = false;
                base.Save();
            }
            finally
            {
                _saveAsCreditNote = false;
            }
        }

        //DbC
        public void UpdateCreditCardDetail(int posBillMOPId, string cardNumber, string validUpto, int? TPEDC,
                                        string TPResponseString, string TpEDCBankName, string TpEDCCardType, string TpBillRefNumber)
        {
            GiftVoucherCollection.GVBillMOPsRow[] mopRows = (GiftVoucherCollection.GVBillMOPsRow[])_gvBillMOPs.Select("POSBillMOPId = " + posBillMOPId);

            if (mopRows.Length == 0)
                throw new BLLException(string.Format("Invalid POSBillMOPId {0} supplied.", posBillMOPId));

            if (mopRows[0].MOPType != "EDC")
                throw new BLLException(string.Format("This MOP is not of Credit Card type. Cannot update."));

            if (mopRows[0].Tender == 0.00M)
                throw new BLLException(string.Format("No amount has been tendered in this MOP. Cannot update."));

            // All card checks depend on the digits policy; without it any card text is accepted
            // and stored.
            if (_cardNoDigitsToCapture != null && _cardNoDigitsToCapture > 0)
            {
                if (string.IsNullOrEmpty(cardNumber))
                    throw new BLLException(string.Format(
                                                       AppContext.ResourceManager.GetString(
                                                           "Invoice_MOP_CardNumberNotSupplied"),
                                                       mopRows[0].MOPName, _cardNoDigitsToCapture));
                // Example with 4 digits required: "123" is too short, "12345" too long and " 1234
                // " passes because it is trimmed, though it is stored untrimmed.
                if (cardNumber.Trim().Length < _cardNoDigitsToCapture) // sufficient digits are not supplied for the card number text box.
                    throw new BLLException(string.Format(
                                                        AppContext.ResourceManager.GetString(
                                                            "Invoice_MOP_InsufficientCardDigitsCaptured"),
                                                        mopRows[0].MOPName, _cardNoDigitsToCapture));

                if (cardNumber.Trim().Length > _cardNoDigitsToCapture) // Excess digits are supplied.
                    throw new BLLException(string.Format(
                                                        AppContext.ResourceManager.GetString(
                                                            "Invoice_MOP_ExcessCardDigitsCaptured"),
                                                        mopRows[0].MOPName, _cardNoDigitsToCapture));

                // An empty value or a lone "/" means no expiry was entered and is allowed.
                if(!String.IsNullOrEmpty(validUpto) && validUpto.Trim() != "/")
                {
                    DateTime dt;
                    // The expiry is parsed with the invariant culture, so a month above 12 or a
                    // four-digit year fails.
                    bool parsed = DateTime.TryParseExact(validUpto, "MM/yy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt);
                    if (parsed == false)
                        throw new BLLException(string.Format(
                                                        AppContext.ResourceManager.GetString(
                                                                "Invoice_MOP_InvalidCardExpiryDate"), cardNumber));

                }

                // Any other line already holding this card number is reported by its mode name;
                // the number is placed into the filter as given.
                DataRow[] foundRows = _gvBillMOPs.Select("CCNo = '" + cardNumber + "'" + " AND POSBillMOPId <> " + posBillMOPId);

                if (foundRows.Length != 0)
                {
                    GiftVoucherCollection.GVBillMOPsRow existingSimilarEntry = (GiftVoucherCollection.GVBillMOPsRow)foundRows[0];
                    throw new BLLException(string.Format(
                                                        AppContext.ResourceManager.GetString(
                                                                "Invoice_MOP_CardNoIsDuplicate"), cardNumber, existingSimilarEntry.MOPName));

                }

            }

            using (BypassAuthorizationChecks)
            {
                mopRows[0].CCNo = cardNumber;
                mopRows[0].CCValidUpto = validUpto;

                // A TPEDC value of 1 means the payment went through an integrated terminal; its
                // response fields are kept and AllowColumnValueChangeExtended then locks the line.
                if (TPEDC != null && TPEDC.Value == 1)
                {
                    mopRows[0].TPEDC = TPEDC.Value;
                    mopRows[0].TpEDCResponse = TPResponseString;
                    mopRows[0].TpEDCBankName = TpEDCBankName;
                    mopRows[0].TpEDCCardType = TpEDCCardType;
                    mopRows[0].TpBillRefNumber = TpBillRefNumber;
                }
                else
                {
                    // A manual entry clears any terminal data left from before.
                    mopRows[0].TPEDC = 0;
                    mopRows[0].SetTpEDCResponseNull();
                    mopRows[0].SetTpEDCBankNameNull();
                    mopRows[0].SetTpEDCCardTypeNull();
                    mopRows[0].SetTpBillRefNumberNull();
                }
            }
        }

        /// <summary>
        /// Nulls card number, expiry, detail and terminal data of a card line; the tender stays.
        /// </summary>
        public void ClearCreditCardDetail(int posBillMOPId)
        {
            GiftVoucherCollection.GVBillMOPsRow[] mopRows = (GiftVoucherCollection.GVBillMOPsRow[])_gvBillMOPs.Select("POSBillMOPId = " + posBillMOPId);

            if (mopRows.Length == 0)
                throw new BLLException(string.Format("Invalid POSBillMOPId {0} supplied.", posBillMOPId));

            if (mopRows[0].MOPType != "EDC")
                throw new BLLException(string.Format("This MOP is not of Credit Card type. Cannot update."));


            mopRows[0].SetCCNoNull();
            mopRows[0].SetCCValidUptoNull();
            mopRows[0].SetDetailNull();

            mopRows[0].SetTPEDCNull();
            mopRows[0].SetTpEDCResponseNull();
            mopRows[0].SetTpEDCBankNameNull();
            mopRows[0].SetTpEDCCardTypeNull();
            mopRows[0].SetTpBillRefNumberNull();

        
        }

        #region Denominations
        /// <summary>
        /// Clears every denomination row of one payment line; each cleared row recomputes the
        /// line's tender through Collection_RowChanged.
        /// </summary>
        public void ClearMOPDenomination(int posBillMOPId)
        {
            GiftVoucherCollection.GVBillMOPDenoRow[] mopDenominationRows = (GiftVoucherCollection.GVBillMOPDenoRow[])_gvBillMOPDenos.Select("POSBillMOPId = " + posBillMOPId);
            foreach (GiftVoucherCollection.GVBillMOPDenoRow bMOPDenominationRow in mopDenominationRows)
                ClearMOPDenominationRow(bMOPDenominationRow);
        }

        /// <summary>
        /// Clears one denomination row, matched by line id and by its SerialNo, which Load numbers
        /// across all lines; a missing row is ignored.
        /// </summary>
        public void ClearMOPDenomination(int posBillMOPId, int serialNo)
        {
            GiftVoucherCollection.GVBillMOPDenoRow[] mopDenominationRows = (GiftVoucherCollection.GVBillMOPDenoRow[])_gvBillMOPDenos.Select("POSBillMOPId = " + posBillMOPId + " and SerialNo = " + serialNo);

            if (mopDenominationRows.Length != 0)
                ClearMOPDenominationRow(mopDenominationRows[0]);
        }

        #endregion

        #region Credit Note

        //DbC
        public GiftVoucherCollection.CreditNotesDataTable GetCreditNotes(FilterCriteria criteria)
        {
            GiftVoucherCollection.CreditNotesDataTable creditNotes = null;
            DataSet dstCreditNotes = _DAL.GetCreditNotes(null, criteria, new SortOrder("CNNo"));

            using (BusinessCodeContext)
            {
                creditNotes = new GiftVoucherCollection.CreditNotesDataTable();
                creditNotes.BuildTypedDataTable(dstCreditNotes.Tables[0], true);
            }
            return creditNotes;
        }

        /// <summary>
        /// Puts a local credit note on a receipt (CNR) line with the note's full amount as tender.
        /// The note must exist, be unreceived, not already be on this bill, belong to the tagged
        /// customer when both are known, and be within the expiry policy.
        /// </summary>
        public void AssignCreditNote(int posBillMOPId, int POSBillCNId)
        {
            GiftVoucherCollection.GVBillMOPsRow[] mopRows = (GiftVoucherCollection.GVBillMOPsRow[])GVBillMOPs.Select("POSBillMOPId = " + posBillMOPId);

            if (mopRows.Length == 0)
                throw new BLLException(string.Format("Invalid POSBillMOPId '{0}' supplied.", posBillMOPId));

            if (mopRows[0].MOPType.ToUpper() != "CNR")
                throw new BLLException(string.Format("This is not a Credit Note Receipt payment mode. Cannot assign.", posBillMOPId));

            CreditNoteInfo creditNoteInfo = null;
            creditNoteInfo = CreditNoteInfo.Get(POSBillCNId);
            if (!creditNoteInfo.HasValue)
                throw new BLLException(string.Format("Invalid Credit Note Id '{0}' supplied.", POSBillCNId));

            // A note received earlier reports the bill it was received on.
            if (creditNoteInfo.IsReceived)
                throw new BLLException(string.Format("Credit Note '{0}' has already been received in Bill No. '{1}'", creditNoteInfo.CNNo, creditNoteInfo.CNRBillNo));

            DataRow[] foundRows = _gvBillMOPs.Select("POSBillCNId = " + creditNoteInfo.POSBillCNId);
            if (foundRows.Length != 0)
                throw new BLLException(string.Format("Credit Note '{0}' has already been adjusted in this bill.", creditNoteInfo.CNNo));

            // Notes without a customer can be used on any bill, and so can any note on a bill
            // without a customer.
            if (Customer.HasValue && !string.IsNullOrEmpty(creditNoteInfo.CustomerId))
                if (creditNoteInfo.CustomerId != Customer.CustomerId)
                    throw new BLLException(string.Format("Credit Note '{0}' was issued in the name of '{1}'. Cannot adjust with the bill of '{2}'.",
                        creditNoteInfo.CNNo, creditNoteInfo.CustomerName, Customer.CustomerName));

            // Validate
            int? creditNoteExpiryDays = new Nullable<int>();

            // Notes issued from POS bills use CreditNoteExpiryDays, all others
            // CreditNoteExpiryDaysOthers.
            if (creditNoteInfo.CNIBillType.ToUpper() == "POSBILL")
            {
                creditNoteExpiryDays = PolicySettingReader.Read("CreditNoteExpiryDays") as int?;
            }
            else
            {
                creditNoteExpiryDays = PolicySettingReader.Read("CreditNoteExpiryDaysOthers") as int?;
            }

            if (creditNoteExpiryDays != null)
            {
                // Example with 30 days: a note 30 days old is accepted, one 31 days old is
                // expired. With no policy value, notes never expire.
                if ((AppContext.CurrentDate.Date - creditNoteInfo.CNDate.Date).Days > creditNoteExpiryDays)
                    throw new BLLException(string.Format("Credit Note '{0}' is expired as per policy.", creditNoteInfo.CNNo));
            }

            using (BypassAuthorizationChecks)
            {
                mopRows[0].POSBillCNId = creditNoteInfo.POSBillCNId;
                mopRows[0].GlobalPOSBillCNId = creditNoteInfo.GlobalCNId;
                mopRows[0].CNIStoreId = creditNoteInfo.CNIStoreId;
                mopRows[0].CNIBillNo = creditNoteInfo.CNIBillNo;
                // The whole note amount is tendered; a larger amount than the bill shows up later
                // as change.
                mopRows[0].Tender = creditNoteInfo.Amount;
                mopRows[0].POSBillCNDataVersion = creditNoteInfo.DataVersion;

                if (creditNoteInfo.HasValue)
                    mopRows[0].CreditNoteCustomerId = creditNoteInfo.CustomerId;
                mopRows[0].CreditNoteNumber = creditNoteInfo.CNNo;
                mopRows[0].Detail = "Cr.Note: " + creditNoteInfo.CNNo + ", Date: " + creditNoteInfo.CNDate.ToString(AppContext.ShortDateFormat);
            }
        }


        /// <summary>
        /// Puts a credit note fetched from the web database on a receipt line, records the note in
        /// the global table and fills the line with its number, amount and local data version if
        /// one exists.
        /// </summary>
        public void AssignGlobalCreditNote(int posBillMOPId, DataSet dstGlobalCreditNote)
        {
            string failureString = string.Empty;
            if (!SessionManager.ValidateWebDBConnection(out failureString))
                throw new BLLException(failureString);

            // An empty result is ignored rather than reported.
            if (dstGlobalCreditNote.Tables[0].Rows.Count == 0)
                return;
 
            GiftVoucherCollection.GVBillMOPsRow[] mopRows = (GiftVoucherCollection.GVBillMOPsRow[])GVBillMOPs.Select("POSBillMOPId = " + posBillMOPId);

            if (mopRows.Length == 0)
                throw new BLLException(string.Format("Invalid GVBillMOPId '{0}' supplied.", posBillMOPId));

            if (mopRows[0].MOPType.ToUpper() != "CNR")
                throw new BLLException(string.Format("This is not a Credit Note Receipt payment mode. Cannot assign.", posBillMOPId));

            // A remaining adjustable amount of 0 or null means the note was already used.
            decimal cnValue = DBValueToCLRConverter.ToNullableDecimal(dstGlobalCreditNote.Tables[0].Rows[0]["CNRAdjAmount"]) ?? 0.00M;
            if(cnValue == 0.00M)         
                throw new BLLException(string.Format("Credit Note has already been received."));  

            string customerId = DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["CustomerId"], "");
            string customerName = DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["CustomerName"], "");
            string globalPOSBillCNNo = DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["GlobalPOSBillCNNo"], "");
            string globalPOSBillCNId = DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["GlobalPOSBillCNId"], "");

            if (Customer.HasValue && !string.IsNullOrEmpty(customerId))
                if (customerId != Customer.CustomerId)
                    throw new BLLException(string.Format("Credit Note '{0}' was issued in the name of '{1}'. Cannot adjust with the bill of '{2}'.",
                        globalPOSBillCNNo, customerName, Customer.CustomerName));

            // The same global note cannot be on two lines of this bill.
            DataRow[] foundRows = _gvBillMOPs.Select("GlobalPOSBillCNId = '" + globalPOSBillCNId + "'");
            if (foundRows.Length != 0)
                throw new BLLException(string.Format("Credit Note '{0}' has already been adjusted in this bill.", globalPOSBillCNNo));

            // Validate
            int? creditNoteExpiryDays = new Nullable<int>();
            // A missing note date falls back to now, which counts as not expired.
            DateTime cnDate = DBValueToCLRConverter.ToDateTime(dstGlobalCreditNote.Tables[0].Rows[0]["CNDATE"], DateTime.Now);
            // Here the type "POSGVBILL" selects CreditNoteExpiryDays; any other type uses
            // CreditNoteExpiryDaysOthers.
            if (DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["CNIBILLTYPE"],"").ToUpper() == "POSGVBILL")
            {
                creditNoteExpiryDays = PolicySettingReader.Read("CreditNoteExpiryDays") as int?;
            }
            else
            {
                creditNoteExpiryDays = PolicySettingReader.Read("CreditNoteExpiryDaysOthers") as int?;
            } 

            if (creditNoteExpiryDays != null)
            {
                if ((AppContext.CurrentDate.Date - cnDate).Days > creditNoteExpiryDays)
                    throw new BLLException(string.Format("Credit Note '{0}' is expired as per policy.", DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["GlobalPOSBillCNNO"], "")));
            }

           // add to datatable
            using (BusinessCodeContext)
            {
                // Kept so RemoveMOP and RemoveCreditNote can drop it again by number.
                _globalCreditNotesTable.BuildTypedDataTable(dstGlobalCreditNote.Tables[0], true);
            }

            
            // The local copy of the note, if present, supplies the data version saved with the
            // line; the number is quoted with quotes doubled.
            DataSet dstCreditNote = _DAL.GetCreditNotes(null, new FilterCriteria("GlobalPOSBillCNNO = '" + globalPOSBillCNNo.Replace("'", "''") + "'"), null);
            

            using (BypassAuthorizationChecks)
            {
                // 0 instead of a local note id marks the line as carrying a web-side note.
                mopRows[0].POSBillCNId = 0;
                mopRows[0].CreditNoteNumber = DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["GlobalPOSBillCNNO"], "");
                mopRows[0].GlobalPOSBillCNId = DBValueToCLRConverter.ToString(dstGlobalCreditNote.Tables[0].Rows[0]["GlobalPOSBillCNId"], "");
                // Tender comes from the Amount column, while the check above used CNRAdjAmount.
                mopRows[0].Tender = DBValueToCLRConverter.ToDecimal(dstGlobalCreditNote.Tables[0].Rows[0]["Amount"], decimal.Zero);
                mopRows[0].CreditNoteCustomerId = customerId;
                mopRows[0].CreditNoteNumber = globalPOSBillCNNo;
                if (dstCreditNote.Tables[0].Rows.Count > 0)
                mopRows[0].POSBillCNDataVersion = DBValueToCLRConverter.ToInt64(dstCreditNote.Tables[0].Rows[0]["DataVersion"], 0);
                mopRows[0].Detail = "CR Note: " + globalPOSBillCNNo + ", Date: " + cnDate.ToString(AppContext.ShortDateFormat);
            }
        }


            
        #endregion

        #region Sales person

        /// <summary>
        /// Returns true when days since the latest settled date, or since the store's start when
        /// nothing is settled, exceed the PendingSettlementThreshold policy.
        /// </summary>
        public bool IsSettlementThresholdCrossed(out string reason)
        {
            reason ="";
            TimeSpan stlmRange = new TimeSpan();
            stlmRange = default(TimeSpan);
            DateTime sysDate = AppContext.CurrentDate;
            // A null policy converts to 0, so any pending day crosses the threshold.
            int thresholdDaysPolicy = Convert.ToInt32(PolicySettingReader.Read("PendingSettlementThreshold"));
            string statusCriteria = "Status = 'S'";

            //Check for pending settlements

            DataSet dstMaxSettDate = _DAL.GetSettlementData(new ColumnList("MAX(StlmFor) as StlmFor"), new FilterCriteria(statusCriteria), null);
            
            //get the store info
            MyStoreInfo storeInfo = MyStoreInfo.Get();

            // No settled row at all measures from the store's operation start date.
            if (dstMaxSettDate.Tables[0].Rows[0]["StlmFor"] == DBNull.Value)
                stlmRange = sysDate - storeInfo.OperationStartDate;
            else
                stlmRange = sysDate - DBValueToCLRConverter.ToDateTime(dstMaxSettDate.Tables[0].Rows[0]["StlmFor"], sysDate);

            // Example with threshold 3: five days since the last settlement is 5 > 3, so the bill
            // is restricted.
            if (stlmRange.Days > thresholdDaysPolicy)
            {
                reason = string.Format(
                                     string.Format(AppContext.ResourceManager.GetString("Generic_RestrictedBySettlementThreshold"), thresholdDaysPolicy));
                return true;
            }
            else
                return false;

        }

        public DataSet GetSalesPersons()
        {
            // Active sales persons only, in descending name order.
            return _DAL.GetSalesPersons(null, new FilterCriteria("IsExtinct = 0"), new SortOrder("SalesPersonName desc"));
        }

        /// <summary>
        /// Tags a sales person by id; non-positive or unknown ids throw and the current one stays.
        /// </summary>
        public void AssignSalesPerson(int salesPersonId)
        {
            if (!(salesPersonId > 0))
                throw new BLLException("Sales person Id is invalid.");

            SalesPersonInfo salesPerson = SalesPersonInfo.Get(salesPersonId);
            if (!salesPerson.HasValue)
                throw new BLLException(string.Format("No sales person record found based on given sales person id '{0}'", salesPersonId));
            SalesPerson = salesPerson;
        }

        /// <summary>
        /// Resets the sales person in place; a null or empty one is left alone.
        /// </summary>
        public void RemoveSalesperson()
        {
            if (SalesPerson == null)
                return;
            if (SalesPerson.HasValue)
                SalesPerson.Reset();
        }
        #endregion sales person

        #region Discount

        /// <summary>
        /// A policy value that converts to false, including null, forbids discounts on gift voucher
        /// bills.
        /// </summary>
        public bool CanApplyDiscountInGVBill()
        {
            if (!Convert.ToBoolean(PolicySettingReader.Read("AllowGVIssueDiscount")))
                return false;
            else
                return true;
        }

        /// <summary>
        /// Applies a discount master to a new bill: its factor becomes DiscountFactor, and
        /// ComputeBillLevelTotal then prices it because Discount now has a value.
        /// </summary>
        public void AssignDiscount(string discountId)
        {
            //DbC
            if(!CanApplyDiscountInGVBill())
                throw new BLLException("Applying discount in G.V. bill is not allowed.");

            if (!IsNew)
                throw new BLLException("Applying discount in G.V. bill in edit mode is not allowed."); 
            
            if (string.IsNullOrEmpty(discountId))
                throw new BLLException("Discount Id is invalid.");

            DiscountInfo discount = DiscountInfo.Get(discountId);
            if (!discount.HasValue)
                throw new BLLException(string.Format("No discount record found based on given discount id '{0}'", discountId));
            // Stored before the factor, since ComputeDiscountAmount reads Discount.Basis.
            Discount = discount;
            DiscountFactor = Discount.Factor;

            ComputeBillLevelTotal();
        }
        
        /// <summary>
        /// Removes the discount from a new bill and zeroes factor and amount, then recomputes
        /// totals without it.
        /// </summary>
        public void ClearDiscount()
        {
            //DbC
            if (!Discount.HasValue)
                throw new BLLException("No discount is found to be applied in this bill.");

            if (!IsNew)
                throw new BLLException("Discount cannot be cleared from G.V bill in edit mode.");

            // Reset in place, so Discount.HasValue becomes false and ComputeBillLevelTotal skips
            // ComputeDiscountAmount.
            Discount.Reset();
            decimal zero = decimal.Zero;
            DiscountFactor = zero;
            zero = decimal.Zero;
            // The setter recomputes net when policy allows discounts.
            DiscountAmount = zero;

            ComputeBillLevelTotal();
        }

        #endregion discount
        public string GetBaseCurrencySymbol()
        {
            CurrencyInfo curr = CurrencyInfo.GetBaseCurrency();
            // Symbol of the base currency from the currency master.
            return curr.Symbol;
        }

        public bool IsCreditNoteTagged()
        {
            // True when the database has a credit note issued against this bill's id.
            DataSet dstCreditNotesIssued = _DAL.GetCreditNoteDetails(null,
                       new FilterCriteria("CNIPOSBillId = " + GVBillId),
                                           null);
            if (dstCreditNotesIssued.Tables[0].Rows.Count == 0)
                return false;
            else
                return true;

        }

        public string GetCreditNoteNo(int cniPOSBillId)
        {
            // Returns the first credit note number issued against this bill's id, or an empty
            // string.
            DataSet dstCreditNotesIssued = _DAL.GetCreditNoteDetails(null,
                        new FilterCriteria("CNIPOSBillId = " + GVBillId),
                                            null);
            if (dstCreditNotesIssued.Tables[0].Rows.Count == 0)
                return "";
            else
                return DBValueToCLRConverter.ToString(dstCreditNotesIssued.Tables[0].Rows[0]["CNNo"], "");

        }

        public bool CanSearchCreditNoteFromList()
        {
            // Checks the CNListSearch operation granted in AddMemberAuthorizationRulesForType.
            return IsExecuteAllowed("CNListSearch");
        }

        #region Creator and Modifier
        public int CreatorId
        {
            get
            {
                // Creator and modifier details are read from the header only for saved bills and
                // passed back to InsertGVBill on save.
                return GetProperty("CreatorId", _creatorId, 0);
            }
            set
            {
                SetProperty("CreatorId", ref _creatorId, value);
            }
        }

        public string CreatorName
        {
            get
            {
                return GetProperty("CreatorName", _creatorName, "");
            }
            set
            {
                SetProperty("CreatorName", ref _creatorName, value);
            }
        }

        public DateTime CreatedOn
        {
            get
            {
                return GetProperty("CreatedOn", _createdOn, DateTime.Now);
            }
            set
            {
                SetProperty("CreatedOn", ref _createdOn, value);
            }
        }

        public int ModifierId
        {
            get
            {
                return GetProperty("ModifierId", _modifierId, 0);
            }
            set
            {
                SetProperty("ModifierId", ref _modifierId, value);
            }
        }

        public string ModifierName
        {
            get
            {
                return GetProperty("ModifierName", _modifierName, "");
            }
            set
            {
                SetProperty("ModifierName", ref _modifierName, value);
            }
        }

        public DateTime ModifiedOn
        {
            get
            {
                return GetProperty("ModifiedOn", _modifiedOn, DateTime.Now);
            }
            set
            {
                SetProperty("ModifiedOn", ref _modifiedOn, value);
            }
        }
        #endregion

        #region Business Rule Validation
        /// <summary>
        /// When overriden in a child this method determines whether the change is allowed, based on the business rule.
        /// </summary>
        /// <returns>True if the change is allowed.</returns>
        protected override bool AllowColumnValueChangeExtended(DataRow drow, string columnName, object proposedValue)
        {
            // The property that gets or sets the tender in the bill MOP collection
            if (drow.Table.TableName == "GVBillMOPs")
            {
                // No one is allowed to edit Credit card tender when it was tendered through the integrated terminal.
                if (DBValueToCLRConverter.ToString(drow["MOPType"], "").ToUpper() == "EDC")
                {
                    // A card line paid through an integrated terminal (TpEDC 1) refuses changes to
                    // every column, not only to tender.
                    if (DBValueToCLRConverter.ToInt(drow["TpEDC"], 0) == 1)
                        return false;
                }
                // No one is allowed to change the above for wallet
                if (DBValueToCLRConverter.ToString(drow["MOPType"], "").ToUpper() == "WLT")
                {
                    // A wallet line with any detail text refuses every change.
                    if(DBValueToCLRConverter.ToString(drow["Detail"], "") != string.Empty)
                        return false;

                    // As soon as one wallet line has a detail value, every wallet line on the bill
                    // is locked.
                    if(GVBillMOPs.Select("Detail IS NOT NULL AND MOPType = 'WLT'").Length != 0)
                    {
                        return false;
                    }
                }
                if (DBValueToCLRConverter.ToString(drow["MOPType"], "").ToUpper() == "WLT")
                {
                    if (DBValueToCLRConverter.ToString(drow["Detail"], "") != string.Empty)
                        return false;
                }

                // Card number and expiry can only be written on credit card lines.
                if (columnName == GVBillMOPs.CCNoColumn.ColumnName || columnName == GVBillMOPs.CCValidUptoColumn.ColumnName)
                {
                    if (DBValueToCLRConverter.ToString(drow["MOPType"], "") != "EDC")
                        return false;
                }

                // No one is allowed to change the tender of a MOP of type CNR (its computed by the selection of CN) rather than from here.
                // Managers (some user policy) is allowed to change the value if bill is in edit mode...
                if (columnName == GVBillMOPs.TenderColumn.ColumnName)
                {
                    // Redemption and credit note receipt tenders come from the token or note, so
                    // they cannot be typed in.
                    if (DBValueToCLRConverter.ToString(drow["MOPType"], "") == "RED" || DBValueToCLRConverter.ToString(drow["MOPType"], "") == "CNR")
                        return false;

                    // Voucher lines with denominations take their tender from the denomination
                    // total.
                    if(DBValueToCLRConverter.ToString(drow["MOPType"], "") == "VCH" && DBValueToCLRConverter.ToInt(drow["IsDenoApplicable"], 0) == 1)
                        return false;

                    // On a saved bill, tender edits need the AllowMOPModification policy and are
                    // limited to cash, card and voucher lines.
                    if (!IsNew)
                    {
                        // A user who has policy to allow MOP modifications is allowed to edit non-code entered MOPs if the bill is in edit mode..
                        if (!DBValueToCLRConverter.ToBoolean(PolicySettingReader.Read("AllowMOPModification")))
                            return false;

                        // Only cash, Credit card and voucher entries are allowed to be edited in edit mode...
                        if (DBValueToCLRConverter.ToString(drow["MOPType"], "") != "CSH"
                            && DBValueToCLRConverter.ToString(drow["MOPType"], "") != "EDC"
                            && DBValueToCLRConverter.ToString(drow["MOPType"], "") != "VCH")
                            return false;

                        // Cash cannot be changed on a saved bill that issued a credit note.
                        if (DBValueToCLRConverter.ToString(drow["MOPType"], "") == "CSH" && IsCNIExists())
                            return false;
                    }
                }
            }

            // Everything not refused above is allowed, including all changes outside the payment
            // table.
            return true;
        }
        #endregion

        /// <summary>
        /// Keeps derived values in step with row edits: a payment line change recomputes the bill
        /// and refreshes card commission and detail; a denomination change recomputes its amount,
        /// the parent line's tender and detail.
        /// </summary>
        protected override void Collection_RowChanged(string collectionName, object sender, DataRowChangeEventArgs e)
        {
            if (collectionName == "GVBillMOPs")
            {
                GiftVoucherCollection.GVBillMOPsRow row = (GiftVoucherCollection.GVBillMOPsRow)e.Row;
              
                // ComputeMOP writes to payment rows itself, so without this guard each of its
                // writes would start it again.
                if(!_insideComputeMOP)
                        ComputeMOP();

                
                    // maintain the cc no property whenever a credit card tender has changed. 
                    if(row.MOPType == "EDC")
                    {
                        using (BypassAuthorizationChecks)
                        {
                            // Example: tender 1000 at 2% commission gives 1000 × (2 / 100) = 20.
                            row.CCCommAmt = row.Tender * (row.CCCommPercent / 100M);

                            if (row.Tender != 0.00M)
                            {
                                // With the digits policy active, a card line with tender but no
                                // number shows a reminder in Detail instead of card data.
                                if (_cardNoDigitsToCapture != null && _cardNoDigitsToCapture > 0)
                                    if (row.IsCCNoNull() || (!row.IsCCNoNull() && string.IsNullOrEmpty(row.CCNo)))
                                        row.Detail = "Credit Card number is required.";
                                    else
                                    {
                                        if (row.IsCCValidUptoNull())
                                            row.Detail = "Card no.: " + row.CCNo;
                                        else
                                            row.Detail = "Card no.: " + row.CCNo + ", Valid upto: " + row.CCValidUpto;
                                    }
                            }
                            else
                            {
                                // A card line with zero tender loses its number, expiry and
                                // detail.
                                row.SetCCNoNull();
                                row.SetCCValidUptoNull();
                                row.SetDetailNull();
                            }
                        }
                    }
            }
            // When the denominated columns get changed....
            if (collectionName == "GVBillMOPDenos")
            {
                GiftVoucherCollection.GVBillMOPDenoRow row = (GiftVoucherCollection.GVBillMOPDenoRow)e.Row;

                // Writing DenoAmt below raises RowChanged for this table again; the flag makes
                // that nested call return.
                if (_insideComputeDenominations)
                    return;

                try
                {
                    _insideComputeDenominations = true;
                    using (BypassAuthorizationChecks)
                    {
                        GiftVoucherCollection.GVBillMOPsRow[] mopRows = (GiftVoucherCollection.GVBillMOPsRow[])GVBillMOPs.Select("POSBillMOPId = " + row.POSBillMOPId);

                        // The lock reason of the parent line decides whether its tender is
                        // recomputed from denominations.
                        MOPEntryLockedReasons mopLockedReason = IsMOPLocked(mopRows[0]);

                        // Tender the complete Amount of the MOP if there is a change from any of the columns....
                        if (mopLockedReason != MOPEntryLockedReasons.RedemptionToken)
                        {
                            // The row's amount is cleared and then rebuilt, so a row with a
                            // missing unit value or count contributes nothing.
                            row.SetDenoAmtNull();
                            
                            // The tender is zeroed before the new total is written.
                            mopRows[0].Tender = 0.00M;
                            // Calculate the denomination value if the list price and selling price changes in the row and tender the same...
                            if (!row.IsPerUnitValueNull() && !row.IsNoOfUnitNull())
                            {
                                // Example: a unit value of 100 with 3 units gives 300.
                                row.DenoAmt = row.PerUnitValue * row.NoOfUnit;
                            }

                            // Then tender the whole MOP so that there is no page refresh while changing tender values...
                            decimal denominatedTotal = 0.00M;
                            // Sum of every filled denomination of this line; DBNull when none are
                            // filled, which leaves the total at 0.
                            object computeValue = GVBillMOPDenos.Compute("SUM(DenoAmt)", "POSBillMOPId = " + row.POSBillMOPId + " AND DenoAmt IS NOT NULL");
                            if (computeValue != DBNull.Value)
                                denominatedTotal = (decimal)computeValue;
                            if (IsMOPLocked(mopRows[0]) != MOPEntryLockedReasons.RedemptionToken)
                            {
                                // Example: rows of 300 and 100 make the line's tender 400, which
                                // in turn recomputes the bill through the payment row handler.
                                mopRows[0].Tender = denominatedTotal;
                            }

                            string denominationDetail = "";

                            GiftVoucherCollection.GVBillMOPDenoRow[] denominatedRows = (GiftVoucherCollection.GVBillMOPDenoRow[])_gvBillMOPDenos.Select("POSBillMOPId = " + row.POSBillMOPId + " AND DenoAmt IS NOT NULL");
                            foreach (GiftVoucherCollection.GVBillMOPDenoRow cs in denominatedRows)
                            {
                                // Append only if denominationNo is present.
                                if (!cs.IsDenoNoNull())
                                    denominationDetail += cs.DenoNo + "(" + cs.PerUnitValue + "x" + cs.NoOfUnit + "), ";
                                else
                                    denominationDetail += "(" + cs.PerUnitValue + "x" + cs.NoOfUnit + "), ";
                            }

                            // trim
                            denominationDetail = denominationDetail.Trim().TrimEnd(new char[] { ',' });
                            // The trailing ", " is removed by trimming the space and then the
                            // comma.
                            mopRows[0].Detail = denominationDetail;
                        }
                    }
                }
                finally
                {
                    // Released even when a step throws, so later edits are handled again.
                    _insideComputeDenominations = false;
                }
            }
        }

        public bool CanExecuteOperation(string appOperations)
        {
            // Same check as IsExecuteAllowed.
            return base.AuthorizationRules.IsExecuteAllowed(appOperations);
        }

        #region Validator Methods

        public RowValidationResults MOPRowValidator(DataRow drow, out string reason)
        {
            // A valid row returns both validation levels; an invalid one returns no flags with the
            // reason set.
            if (IsMOPRowValid(drow, out reason))
                return RowValidationResults.SmartControlLevel | RowValidationResults.RowLevel;
            else
                return default(RowValidationResults);
        }

        public RowValidationResults MOPDenoRowValidator(DataRow drow, out string reason)
        {
            // IsMOPDenoRowValid accepts every row, so this always returns both levels.
            if (IsMOPDenoRowValid(drow, out reason))
                return RowValidationResults.SmartControlLevel | RowValidationResults.RowLevel;
            else
                return default(RowValidationResults);
        }
        #endregion Validator Methods

        public void IncrementPrintCount(int billid, int noOfCopies)
        {
            // Adds the number of copies to the stored print count of the given bill.
            _DAL.UpdatePrintCount(billid, noOfCopies);
        }

        public int GetGVLeavesId(string gvLeavesNo)
        {
            // Looks up a voucher by its number, with quotes doubled, and throws when none matches.
            DataSet dstGiftVoucher = _DAL.GetGiftVouchers(new ColumnList("GVLeavesId"),
                                        new FilterCriteria("GVNo = '" + (gvLeavesNo ?? "").Replace("'", "''") + "'"), null);
            if (dstGiftVoucher.Tables[0].Rows.Count == 0)
                throw new BLLException(string.Format("G.V. No. '{0}' does not exist.", gvLeavesNo));

            return DBValueToCLRConverter.ToInt(dstGiftVoucher.Tables[0].Rows[0]["GVLeavesId"], 0);
        }

        #region UDF

        public void GetUDFCurrentValues(out Dictionary<string, string> udfCurrentStringValues,
                                        out Dictionary<string, int?> udfCurrentIntValues,
                                        out Dictionary<string, decimal?> udfCurrentDecimalValues,
                                        out Dictionary<string, DateTime?> udfCurrentDateTimeValues)
        {
            // Keys here (UDFString1-10, UDFNUM01-05, UDFDATE01-05) are the ones SetUDFValues reads
            // back.
            udfCurrentStringValues = new Dictionary<string, string>
            {
                { "UDFString1", UDF1 },
                { "UDFString2", UDF2 },
                { "UDFString3", UDF3 },
                { "UDFString4", UDF4 },
                { "UDFString5", UDF5 },
                { "UDFString6", UDF6 },
                { "UDFString7", UDF7 },
                { "UDFString8", UDF8 },
                { "UDFString9", UDF9 },
                { "UDFString10", UDF10 }
            };

            udfCurrentIntValues = new Dictionary<string, int?>
            {
                { "UDFNUM01", UDFNUM01 },
                { "UDFNUM02", UDFNUM02 },
                { "UDFNUM03", UDFNUM03 },
                { "UDFNUM04", UDFNUM04 },
                { "UDFNUM05", UDFNUM05 }
            };

            udfCurrentDateTimeValues = new Dictionary<string, DateTime?>
            {
                { "UDFDATE01", UDFDATE01 },
                { "UDFDATE02", UDFDATE02 },
                { "UDFDATE03", UDFDATE03 },
                { "UDFDATE04", UDFDATE04 },
                { "UDFDATE05", UDFDATE05 }
            };

            // No decimal user defined fields exist for the gift voucher bill.
            udfCurrentDecimalValues = new Dictionary<string, decimal?>();
        }

        public void SetUDFValues(Dictionary<string, string> udfCurrentStringValues,
                                 Dictionary<string, int?> udfCurrentIntValues,
                                 Dictionary<string, decimal?> udfCurrentDecimalValues,
                                 Dictionary<string, DateTime?> udfCurrentDateTimeValues)
        {
            // Each dictionary must hold every key, or the indexer throws KeyNotFoundException
            // before the remaining fields are set.
            UDF1 = udfCurrentStringValues["UDFString1"];
            UDF2 = udfCurrentStringValues["UDFString2"];
            UDF3 = udfCurrentStringValues["UDFString3"];
            UDF4 = udfCurrentStringValues["UDFString4"];
            UDF5 = udfCurrentStringValues["UDFString5"];
            UDF6 = udfCurrentStringValues["UDFString6"];
            UDF7 = udfCurrentStringValues["UDFString7"];
            UDF8 = udfCurrentStringValues["UDFString8"];
            UDF9 = udfCurrentStringValues["UDFString9"];
            UDF10 = udfCurrentStringValues["UDFString10"];

            UDFNUM01 = udfCurrentIntValues["UDFNUM01"];
            UDFNUM02 = udfCurrentIntValues["UDFNUM02"];
            UDFNUM03 = udfCurrentIntValues["UDFNUM03"];
            UDFNUM04 = udfCurrentIntValues["UDFNUM04"];
            UDFNUM05 = udfCurrentIntValues["UDFNUM05"];

            UDFDATE01 = udfCurrentDateTimeValues["UDFDATE01"];
            UDFDATE02 = udfCurrentDateTimeValues["UDFDATE02"];
            UDFDATE03 = udfCurrentDateTimeValues["UDFDATE03"];
            UDFDATE04 = udfCurrentDateTimeValues["UDFDATE04"];
            UDFDATE05 = udfCurrentDateTimeValues["UDFDATE05"];
        }

        public bool IsUDFConfigured()
        {
            // True when any user-defined field is set up for the POSGVBill table.
            DataSet dstUDFInfo = _DAL.GetUDFInfo(null, new FilterCriteria("TableName = 'POSGVBill'"), null);
            return dstUDFInfo.Tables[0].Rows.Count > 0;
        }

        public bool IsUDFEntryRequired()
        {
            // Names of empty fields, in the forms UDFSTRING1-10, UDFNUM01-05 and UDFDATE01-05.
            List<string> emptyFields = new List<string>();

            string[] stringValues = { UDF1, UDF2, UDF3, UDF4, UDF5, UDF6, UDF7, UDF8, UDF9, UDF10 };
            for (int index = 0; index < stringValues.Length; index++)
            {
                // Null and empty strings both count as missing.
                if (string.IsNullOrEmpty(stringValues[index]))
                    emptyFields.Add("UDFSTRING" + (index + 1));
            }

            int?[] numberValues = { UDFNUM01, UDFNUM02, UDFNUM03, UDFNUM04, UDFNUM05 };
            for (int index = 0; index < numberValues.Length; index++)
            {
                if (!numberValues[index].HasValue)
                    emptyFields.Add("UDFNUM0" + (index + 1));
            }

            DateTime?[] dateValues = { UDFDATE01, UDFDATE02, UDFDATE03, UDFDATE04, UDFDATE05 };
            for (int index = 0; index < dateValues.Length; index++)
            {
                if (!dateValues[index].HasValue)
                    emptyFields.Add("UDFDATE0" + (index + 1));
            }

            UDFInformationModel udfInformation = new UDFInformationModel();
            // The UDF information model decides from these names whether any required field is
            // still missing.
            return udfInformation.IsUDFEntryRequired("POSGVBILL", emptyFields);
        }

        #endregion

        #region Authorization Rules

        /// <summary>
        /// Add authorization rules for a type.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
            // Module rights are read for this module's code and turned into column and operation
            // rules.
            IModuleRightsReader appRights = Unity.Instance.Resolve<IModuleRightsReader>();

            // create, retrieve, edit, delete roles from the ModuleRights collection.
            // Same as in criteria based authorization in ExecuteAllow method.
            List<string> createRoles = appRights.GetCreateAllowedRoles(ModuleShortCode);
            List<string> editRoles = appRights.GetEditAllowedRoles(ModuleShortCode);

            INPOSModuleRightsReader nposAppRights = Unity.Instance.Resolve<INPOSModuleRightsReader>();
            List<string> postRoles = nposAppRights.GetPostAllowedRoles(ModuleShortCode);
            // Posting is allowed only for the module's post roles.
            base.AuthorizationRules.AllowExecute("Post", postRoles.ToArray());

            // Both create and edit roles may change tender; AllowColumnValueChangeExtended narrows
            // this per line.
            base.AuthorizationRules.AllowEditColumn("GVBillMOPs", GVBillMOPs.TenderColumn.ColumnName,
                createRoles.ToArray());
            base.AuthorizationRules.AllowEditColumn("GVBillMOPs", GVBillMOPs.TenderColumn.ColumnName,
                editRoles.ToArray());

            // Denomination number, unit value, count and description are editable for both role
            // sets.
            base.AuthorizationRules.AllowEditColumn("GVBillMOPDenos", GVBillMOPDenos.DenoNoColumn.ColumnName, createRoles.ToArray());
            base.AuthorizationRules.AllowEditColumn("GVBillMOPDenos", GVBillMOPDenos.PerUnitValueColumn.ColumnName, createRoles.ToArray());
            base.AuthorizationRules.AllowEditColumn("GVBillMOPDenos", GVBillMOPDenos.NoOfUnitColumn.ColumnName, createRoles.ToArray());
            base.AuthorizationRules.AllowEditColumn("GVBillMOPDenos", GVBillMOPDenos.DescriptionColumn.ColumnName, createRoles.ToArray());

            base.AuthorizationRules.AllowEditColumn("GVBillMOPDenos", GVBillMOPDenos.DenoNoColumn.ColumnName, editRoles.ToArray());
            base.AuthorizationRules.AllowEditColumn("GVBillMOPDenos", GVBillMOPDenos.PerUnitValueColumn.ColumnName, editRoles.ToArray());
            base.AuthorizationRules.AllowEditColumn("GVBillMOPDenos", GVBillMOPDenos.NoOfUnitColumn.ColumnName, editRoles.ToArray());
            base.AuthorizationRules.AllowEditColumn("GVBillMOPDenos", GVBillMOPDenos.DescriptionColumn.ColumnName, editRoles.ToArray());

            List<string> reprintRoles = nposAppRights.GetReprintAllowedRoles(ModuleShortCode);
            List<string> customrAdditionRoles = nposAppRights.GetCustomerAdditionAllowedRoles(ModuleShortCode);

            base.AuthorizationRules.AllowExecute("Reprint", reprintRoles.ToArray());
            base.AuthorizationRules.AllowExecute("AddCustomer", customrAdditionRoles.ToArray());
            // cn search
            List<string> creditNoteSearchRoles = nposAppRights.GetCreditNoteListSearchAllowedRoles(ModuleShortCode);
            // Roles for searching the credit note list, checked by CanSearchCreditNoteFromList.
            base.AuthorizationRules.AllowExecute("CNListSearch", creditNoteSearchRoles.ToArray());
        }

        /// <summary>
        /// Add authorization rules for an instance.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance()
        {
        }

        /// <summary>
        /// Add authorization rules operation at type levels.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            // Get the roles from Application Right specified for each operations
            IModuleRightsReader appRights = Unity.Instance.Resolve<IModuleRightsReader>();

            // Type-level rights: create, get, edit and delete on this bill each follow the
            // module's roles.
            List<string> createRoles = appRights.GetCreateAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowCreate(typeof(GVBillModel), createRoles.ToArray());

            List<string> getRoles = appRights.GetGetAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowGet(typeof(GVBillModel), getRoles.ToArray());

            List<string> editRoles = appRights.GetEditAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowEdit(typeof(GVBillModel), editRoles.ToArray());

            List<string> deleteRoles = appRights.GetDeleteAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowDelete(typeof(GVBillModel), deleteRoles.ToArray());
        }
        #endregion Authorization Rules   
   
        #region ExecuteAllow methods

        /// <summary>
        /// Determines whether the current user is authoried to perform the supplied operations on this object instance
        /// </summary>
        /// <param name="appOperations">The operation(s) to be checked</param>
        /// <returns>true if the user is allowed to perform the operation or the operations, else false</returns>
        /// <exception cref="System.ArgumentException">Thrown if the supplied operations string is null or empty.</exception>
        /// <remarks>
        /// <para>This method validates the supplied operation against the Authorization rules set by the 
        /// developer and returns a flag indicating the results of the check.</para>
        /// </remarks>
        public bool IsExecuteAllowed(string appOperations)
        {
            // authorization is internal operation (modus operendi), so no need to 
            // explicitly bypass code based authorization.
            return base.AuthorizationRules.IsExecuteAllowed(appOperations);
        }

        #endregion
        /// <summary>
        /// Prepares a new bill: counters reset, terminal from the machine name, a GUID of store,
        /// terminal and time, an empty load, a fresh numbering state and a lock on the gift voucher
        /// issue document.
        /// </summary>
        protected override void New_Data()
        {
            _gvLeavesSeq = 0;
            _posBillMOPId = 0;

            _terminal = TerminalInfo.Get(Environment.MachineName);
            // Example: store 12 and terminal 3 give "12-3-" followed by twelve digits of day,
            // month, year, hour, minute and second.
            this._GUID = _myStore.StoreId + "-" + _terminal.TerminalId + "-" + DateTime.Now.ToString("ddMMyyHHmmss");

            // A filter that matches nothing makes Get_Data add one blank header row, so Load fills
            // defaults and the master payment modes.
            Get_Data(new FilterCriteria("1 = 2"));
            // Clears the generators' flags so numbering starts fresh for this bill.
            DocNumberGenerator.ResetFlag(_docgenerator);

            // The same lock details as Get_LockDetail; Get_Data refuses to open while the revert
            // module holds its lock.
            base.Lock(LockedDocumentTypes.GVIssue, "NA", LockedDocumentTypes.GVIssue.ToString(), LockReason.ReadOnlyEditMode, "");
        }
        protected override void Get_Data(FilterCriteria criteria)
        {
            int gvBillId;

            // The revert module and this one are kept apart through the revert lock group.
            string groupName = LockedDocumentTypes.GiftVoucherRevert.ToString();
            LockInfo revertLockInfo = base.GetLockState(groupName);
            if (revertLockInfo.IsLocked) // Revert lock is present. So if a revert document lock is available, then request for a POS GV bill lock cannot be entertained.
            {
                // The message uses placeholders 1 and 2, so it names the user and terminal holding
                // the lock.
                throw new BLLException(string.Format(
                    "'Gift Voucher Revert' module is opened by user '{1}' from terminal '{2}'. Cannot open 'Gift Voucher' module.",
                    revertLockInfo.Signature, revertLockInfo.User, revertLockInfo.Terminal));
            }

            DataSet dstGVBills = _DAL.GetGVBills(null, criteria, null);
            // Active credit note numbering schemes; Load uses the first one for issued credit
            // notes.
            DataSet dstGVBillDocSchemes = _DAL.GetDocSchemes(null, new FilterCriteria("MenuName = 'Credit Note' and isExtinct=0"), null);

            if (!this.IsNew)
                {
                    // A saved bill that no longer exists throws instead of loading empty.
                    if (dstGVBills.Tables[0].Rows.Count == 0)
                        throw new BLLException("This record is no longer available.");
                }

            if (this.IsNew)
            {
                // A new bill gets a blank header row so Load reads defaults from null columns.
                DataRow emptyRow = dstGVBills.Tables[0].NewRow(); 
                dstGVBills.Tables[0].Rows.Add(emptyRow);
                // Id 0 makes the voucher and payment queries below return no saved rows.
                gvBillId = 0;
            }
            else
            {
                gvBillId = DBValueToCLRConverter.ToInt(dstGVBills.Tables[0].Rows[0]["POSGVBillId"], 0);
            }

            DataSet dstGVBillDetails = _DAL.GetGVBillDetail(null,
                                                           new FilterCriteria("POSGVBillId = " + gvBillId),
                                                           new SortOrder("POSGVBillId"));

            DataSet dstGVBillMOPs = _DAL.GetGVBillMOPs(null, new FilterCriteria("POSGVBillId = " + gvBillId), null);

            // Load needs all four sets to build header, vouchers, payment lines and denominations.
            Load(dstGVBills, dstGVBillDetails, dstGVBillMOPs, dstGVBillDocSchemes);
        }

        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Bill list straight from the data access layer.
            return _DAL.GetGVBills(columns, criteria, sortOrder);
        }

        protected override void Delete_Data(FilterCriteria criteria)
        {
            // Loads the bill so the base class can delete it.
            Get_Data(criteria);
        }

        private decimal GetTotalAmount(string customerId, DateTime billDate)
        {
            // Amount returned by GetBelroZaAmtDay for the customer on the given date.
            return _DAL.GetBelroZaAmtDay(customerId, billDate);
        }

        /// <summary>
        /// Saves the bill through its data access: the header with its vouchers, the payment lines
        /// with their denominations and, for a new bill, its vouchers marked issued. A new bill is
        /// saved under a pseudo number and takes its real number once saved, so a failed save uses
        /// up no number. A change refunded as a credit note (SaveWithCreditNote) is issued under
        /// the credit note scheme's number.
        /// </summary>
        protected override void Save_Data()
        {
            // Captured once so all steps below follow the same branch.
            bool isNew = IsNew;
            // New bills need an open session; the check also refreshes SessionId for the insert
            // below.
            if (isNew && !IsSessionActive())
                throw new BLLException(String.Format(AppContext.ResourceManager.GetString("Generic_Invoice_SessionClosed")));

            int terminalId = TerminalInfo.Get(Environment.MachineName).TerminalId;
            // A pseudo number lets the rows be written before the real number is drawn.
            if (isNew)
                _GVBillNo = _billDocNumberGenerator.GeneratePseudoNumber();

            int billId = _DAL.InsertGVBill(GVBillId, GVBillNo, BillDate, terminalId, SessionId,
                Customer.HasValue ? Customer.CustomerId : null,
                SalesPerson != null && SalesPerson.HasValue ? (int?)SalesPerson.SalesPersonId : null,
                Remarks, NoOfPrints,
                Discount != null && Discount.HasValue ? Discount.DiscountId : null,
                Discount != null && Discount.HasValue ? Discount.DiscountDesc : null,
                Discount != null && Discount.HasValue ? Discount.Basis : null,
                DiscountFactor, GrossAmount, DiscountAmount, NetAmount,
                Customer.HasValue && Customer.Card != null && Customer.Card.HasValue ? Customer.Card.CardNo : null,
                _gvLeaves,
                UDF1, UDF2, UDF3, UDF4, UDF5, UDF6, UDF7, UDF8, UDF9, UDF10,
                UDFNUM01, UDFNUM02, UDFNUM03, UDFNUM04, UDFNUM05,
                UDFDATE01, UDFDATE02, UDFDATE03, UDFDATE04, UDFDATE05,
                CreatedOn, CreatorId, ModifiedOn, ModifierId, _timestamp,
                _OTPCode, Customer.HasValue ? Customer.Mobile : null, _OTPAuthorizedBy, GUID,
                _billDocNumberGenerator.SchemeId);

            // Payment lines and denominations are saved after the header, under the id it
            // returned.
            _DAL.InsertGVBillMOP(billId, BillDate, _gvBillMOPs, _gvBillMOPDenos, SessionId, _myStore.CUID, GVBillNo,
                DBValueToCLRConverter.ToInt(_myStore.StoreId, 0), isNew, WalletMobile, WalletOTP, WalletRefNumber, WalletResponse);

            if (isNew)
            {
                // Vouchers become issued only for new bills; edits never touch voucher status.
                _DAL.UpdateGVLeavesStatus(billId, BillDate, _gvLeaves);
                // The real number replaces the pseudo one after everything is stored.
                _GVBillNo = _billDocNumberGenerator.GenerateNextNumber("POSGVBill", "BillNo", BillDate, GVBillNo);
                _GVBillId = billId;

                // A credit note is issued only when SaveWithCreditNote set the flag and there is
                // change to refund.
                if (_saveAsCreditNote && ChangeRefund > decimal.Zero)
                {
                    string cnNo = _creditNoteDocNumberGenerator.GeneratePseudoNumber();
                    _gvBillCNId = _DAL.InsertGVBillCN(cnNo, BillDate, Customer.HasValue ? Customer.CustomerId : null, Remarks, ChangeRefund,
                        billId, _isGlobalCN, 0, _globalPOSBillCNId, _globalPOSBillCNNo, DBValueToCLRConverter.ToInt(_myStore.StoreId, 0),
                        GVBillNo, _creditNoteDocNumberGenerator.SchemeId, terminalId);
                    // The credit note follows the same pseudo-then-real numbering as the bill.
                    _issuedCRNoteNo = _creditNoteDocNumberGenerator.GenerateNextNumber("POSBillCN", "CNNo", BillDate, cnNo);
                    OnPropertyChanged("IssuedCRNoteNo");
                }
                // Clears cached numbers in both generators after a successful new save.
                DocNumberGenerator.ClearAllDocNumberCache(_docgenerator);
                OnPropertyChanged("GVBillId");
            }
            OnPropertyChanged("GVBillNo");
        }

        /// <summary>
        /// After a successful save with a global credit note, uploads the note to the web database.
        /// A failure leaves the bill saved and is reported as an AfterSaveException carrying the
        /// message under GLOBALCNWEBUPDATEFAILED.
        /// </summary>
        protected override void OnAfterSave(AfterSaveEventArgs e)
        {
            bool isSaveSuccess = DBValueToCLRConverter.ToBoolean(e.EventData);
            bool isGlobalCNSyncError = false;
            AfterSaveException ex = new AfterSaveException();

            if (isSaveSuccess)
            {
                int StoreId = DBValueToCLRConverter.ToInt(_myStore.StoreId, 0);
                string GlobalCNError = string.Empty;               
                if(_isGlobalCN == 1)
                {
                    try
                    {
                        string failureString = string.Empty;
                        if (!SessionManager.ValidateWebDBConnection(out failureString))
                            throw new BLLException(failureString);

                        string memberCardId = string.Empty;
                        // The customer id, if any, is sent as the member card id.
                        if (Customer.HasValue)
                            memberCardId = Customer.CustomerId;

                    // A null policy value makes ToString throw, which the catch below treats like
                    // a failed upload.
                    string OTPAuthenticate =(PolicySettingReader.Read("OTPAuthenticationForCNRInPOS")).ToString();

                    // Only this exact policy text, compared upper-case, keeps the OTP; otherwise
                    // it is blanked before upload.
                    if (OTPAuthenticate.ToUpper() != "YES (GENERATE AT THE TIME OF ISSUE)")
                    {
                        encryptedOTP = string.Empty;
                     }

                        _DAL.InsertPOSBillCN_Web(_globalPOSBillCNId, _globalPOSBillCNNo, BillDate, Remarks, this.ChangeRefund, "POSGVBill", _myStore.CUID, GVBillId, memberCardId, StoreId, GVBillNo,encryptedOTP);
                        _isGlobalPOSBillUpdatedInWeb = true;
                    }
                catch(Exception sqlExp)
                {
                    GlobalCNError = sqlExp.Message;
                    _isGlobalPOSBillUpdatedInWeb = false;
                        // Failed uploads are recorded as a CNUPLOADWEB event for this credit note
                        // id.
                        _DAL.TrackEvent("CNUPLOADWEB",_globalPOSBillCNId);
                }
                }

                if (_isGlobalCN == 1 && !_isGlobalPOSBillUpdatedInWeb)
                {
                    string message = string.Format("Global Credit note could not be synced with web database."+Environment.NewLine+"Instant redemption of the same is not possible for the following reason:" + Environment.NewLine + Environment.NewLine + GlobalCNError);
                    // The key is added once, so a repeated failure does not throw on a duplicate
                    // key.
                    if (!ex.Data.Contains("GLOBALCNWEBUPDATEFAILED"))
                        ex.Data.Add("GLOBALCNWEBUPDATEFAILED", message);
                    isGlobalCNSyncError = true;
                }
            }//If save success
            
            //Raise new exception
            if (isGlobalCNSyncError)
                throw ex;
            

        }

        #region Internal Helpers
        /// <summary>
        /// Copies the header row into fields, rebuilds vouchers, builds payment lines from the
        /// master modes merged with saved lines, adds ten denomination rows per denominated line,
        /// loads the credit note scheme and, for saved bills, recomputes payments.
        /// </summary>
        private void Load(DataSet dstGVBills, DataSet dstGVBillDetails, DataSet dstGVBillMOPs, DataSet crNoteDocSchemes)
        {
            DateTime currentDate = AppContext.CurrentDate;

            // For a new bill this is the blank row added by Get_Data, so every field gets its
            // default.
            DataRow topRow = dstGVBills.Tables[0].Rows[0];

            _GVBillId = DBValueToCLRConverter.ToInt(topRow["POSGVBillId"], 0);
            _GVBillNo = DBValueToCLRConverter.ToString(topRow["BillNo"], "");
            // Falls back to the application's current date, which is the date of every new bill.
            _billDate = DBValueToCLRConverter.ToDateTime(topRow["BillDate"], currentDate);
            _remarks = DBValueToCLRConverter.ToString(topRow["Remarks"], "");
            _totalNoOfGVs = DBValueToCLRConverter.ToInt(topRow["NoOfGVIssued"], 0);
            _grossAmount = DBValueToCLRConverter.ToDecimal(topRow["GrossAmt"], 0.00M);
            _discountAmt = DBValueToCLRConverter.ToDecimal(topRow["DiscountAmt"], 0.00M);
            _discountFactor = DBValueToCLRConverter.ToDecimal(topRow["DiscountFactor"], 0.00M);
            _netAmount = DBValueToCLRConverter.ToDecimal(topRow["NetAmt"], 0.00M);
            _timestamp = DBValueToCLRConverter.ToInt64(topRow["DataVersion"], 0);
            _UDF1 = DBValueToCLRConverter.ToString(topRow["UDFSTRING1"], "");
            _UDF2 = DBValueToCLRConverter.ToString(topRow["UDFSTRING2"], "");
            _UDF3 = DBValueToCLRConverter.ToString(topRow["UDFSTRING3"], "");
            _UDF4 = DBValueToCLRConverter.ToString(topRow["UDFSTRING4"], "");
            _UDF5 = DBValueToCLRConverter.ToString(topRow["UDFSTRING5"], "");
            _UDF6 = DBValueToCLRConverter.ToString(topRow["UDFSTRING6"], "");
            _UDF7 = DBValueToCLRConverter.ToString(topRow["UDFSTRING7"], "");
            _UDF8 = DBValueToCLRConverter.ToString(topRow["UDFSTRING8"], "");
            _UDF9 = DBValueToCLRConverter.ToString(topRow["UDFSTRING9"], "");
            _UDF10 = DBValueToCLRConverter.ToString(topRow["UDFSTRING10"], "");
            _UDFNUM01 = DBValueToCLRConverter.ToNullableInt(topRow["UDFNUM01"]);
            _UDFNUM02 = DBValueToCLRConverter.ToNullableInt(topRow["UDFNUM02"]);
            _UDFNUM03 = DBValueToCLRConverter.ToNullableInt(topRow["UDFNUM03"]);
            _UDFNUM04 = DBValueToCLRConverter.ToNullableInt(topRow["UDFNUM04"]);
            _UDFNUM05 = DBValueToCLRConverter.ToNullableInt(topRow["UDFNUM05"]);
            _UDFDATE01 = DBValueToCLRConverter.ToNullableDateTime(topRow["UDFDATE01"]);
            _UDFDATE02 = DBValueToCLRConverter.ToNullableDateTime(topRow["UDFDATE02"]);
            _UDFDATE03 = DBValueToCLRConverter.ToNullableDateTime(topRow["UDFDATE03"]);
            _UDFDATE04 = DBValueToCLRConverter.ToNullableDateTime(topRow["UDFDATE04"]);
            _UDFDATE05 = DBValueToCLRConverter.ToNullableDateTime(topRow["UDFDATE05"]);
            _sessionId = DBValueToCLRConverter.ToInt(topRow["POSSessionId"], 0);

            // A saved terminal id wins; otherwise the machine's own terminal is used.
            if (DBValueToCLRConverter.ToInt(topRow["TerminalId"], 0) > 0)
                _terminal = TerminalInfo.Get(DBValueToCLRConverter.ToInt(topRow["TerminalId"], 0));
            else
                _terminal = TerminalInfo.Get(Environment.MachineName);

            // An empty id gives an empty customer, which AssignCustomer and the save treat as no
            // customer.
            _customer = CustomerInfo.Get(DBValueToCLRConverter.ToString(topRow["CustomerId"], ""));
            // A non-empty card number here locks the customer for the rest of editing.
            _oldCardNo = DBValueToCLRConverter.ToString(topRow["LPCardNo"],"");
            _salesPerson = SalesPersonInfo.Get(DBValueToCLRConverter.ToInt(topRow["SalesPersonId"], 0));

            _discount = DiscountInfo.Get(DBValueToCLRConverter.ToString(topRow["DiscountId"], ""));

            // Creator and modifier are only read for saved bills; a new bill leaves them at their
            // defaults.
            if (!IsNew)
            {
                _creatorId = DBValueToCLRConverter.ToInt(topRow["CreatedById"], 0);
                _creatorName = DBValueToCLRConverter.ToString(topRow["CreatedBy"], "");
                _createdOn = DBValueToCLRConverter.ToDateTime(topRow["CreatedOn"], currentDate);
            }

            if (!IsNew)
            {
                _modifierId = DBValueToCLRConverter.ToInt(topRow["LastModifiedById"], 0);
                _modifierName = DBValueToCLRConverter.ToString(topRow["LastModifiedBy"], "");
                _modifiedOn = DBValueToCLRConverter.ToDateTime(topRow["LastModifiedOn"], currentDate);
            }

            using (BusinessCodeContext)
            {
                _gvLeaves.Clear();
                // Vouchers are rebuilt from the saved detail rows.
                _gvLeaves.BuildTypedDataTable(dstGVBillDetails.Tables[0], true);
            }
            // Reset before the payment lines are built, since building them sets the flag again
            // when a loaded line carries a credit note.
            _saveAsCreditNote = false;
            using (BusinessCodeContext)
            {

                _gvBillMOPs.Clear();


                // Marks the build as part of loading; BuildAllMOPMergedPOSBillMOPDataTable clears
                // it when done.
                _insideLoad = true;
                this.BuildAllMOPMergedPOSBillMOPDataTable(dstGVBillMOPs.Tables[0]);
                GiftVoucherCollection.GVBillMOPsRow[] crRows;
                crRows = (GiftVoucherCollection.GVBillMOPsRow[])_gvBillMOPs.Select("MOPType = 'CNI'");
                // A credit note issue line marks the bill as one that can issue credit notes.
                _canIssueCreditNote = crRows.Length != 0;
            }
            using (BusinessCodeContext)
            {
                int i;

                int seqPOSBillMOPDenoId = 0;
                _gvBillMOPDenos.Clear();

                DataTable dt = null;
                DataRow dr = null;
                foreach (GiftVoucherCollection.GVBillMOPsRow row in _gvBillMOPs)
                {
                     // Saved denominations are fetched by bill id, so every denominated line
                     // receives the bill's saved rows from the first one onward.
                     dt = _DAL.GetMOPDenominationForBill(null, new FilterCriteria("POSGVBillId = " + GVBillId), null).Tables[0];
                     int rowCountToLoad = dt.Rows.Count;


                    if (row.IsDenoApplicable == 1)
                    {
                        // Every denominated line gets exactly ten rows; saved rows beyond the
                        // tenth are not loaded.
                        for (i = 1; i <= 10; i++)
                        {
                            GiftVoucherCollection.GVBillMOPDenoRow mopDenoRow = _gvBillMOPDenos.NewGVBillMOPDenoRow();
                            mopDenoRow.SerialNo = i; 
                            mopDenoRow.VCHType = row.MOPType;
                            // Denomination ids are numbered across all lines, starting at 1.
                            mopDenoRow.POSBillMOPDenoId = ++seqPOSBillMOPDenoId;
                            mopDenoRow.POSBillMOPId = row.POSBillMOPId;

                            if (dt.Rows.Count > 0)
                            {
                                // Rows past the saved ones stay empty for entry.
                                if (i - 1 < rowCountToLoad)
                                {
                                    dr = dt.Rows[i - 1];
                                    mopDenoRow.POSBillId = GVBillId;
                                    mopDenoRow.DenoNo = DBValueToCLRConverter.ToString(dr["DenoNo"], "");
                                    mopDenoRow.Description = DBValueToCLRConverter.ToString(dr["Description"], "");
                                    mopDenoRow.PerUnitValue = DBValueToCLRConverter.ToDecimal(dr["PerUnitValue"], decimal.Zero);
                                    mopDenoRow.NoOfUnit = DBValueToCLRConverter.ToDecimal(dr["NoOfUnit"], decimal.Zero);
                                    mopDenoRow.DenoAmt = DBValueToCLRConverter.ToDecimal(dr["DenoAmt"], decimal.Zero);
                                }
                            }

                            _gvBillMOPDenos.AddGVBillMOPDenoRow(mopDenoRow);
                        }
                    }
                }

                // Serials are renumbered across the whole table, so a second denominated line has
                // serials 11 to 20 instead of 1 to 10.
                int denoSeq = 0;
                foreach (GiftVoucherCollection.GVBillMOPDenoRow deno in _gvBillMOPDenos)
                    deno.SerialNo = ++denoSeq;

                // Credit note related...
                _creditNoteDocSchemeAvailable = crNoteDocSchemes.Tables[0].Rows.Count > 0;
                
                if (_creditNoteDocSchemeAvailable)
                {
                    // The first scheme found is loaded into the credit note generator.
                    int docSchemeId = DBValueToCLRConverter.ToInt(crNoteDocSchemes.Tables[0].Rows[0]["DocSchemeId"], 0);
                    _creditNoteDocNumberGenerator.LoadScheme(docSchemeId); // CN Doc scheme.
                }

                // A saved bill gets its paid amount, change and balance computed from the loaded
                // lines.
                if (!base.IsNew)
                    this.ComputeMOP();

                if (!base.IsNew)
                    _oldPaidAmt = this.PaidAmt;
            }
        }

        /// <summary>
        /// Lock details match those taken in New_Data, so both paths lock the same document.
        /// </summary>
        protected override void Get_LockDetail(out LockedDocumentTypes documentType, out string documentNo, out string lockSignature, out LockReason lockReason, out string lockMessage)
        {
            documentType = LockedDocumentTypes.GVIssue;
            documentNo = "NA";
            lockSignature = LockedDocumentTypes.GVIssue.ToString();
            lockReason = LockReason.ReadOnlyEditMode;
            lockMessage = "";
        }

        public DataTable GetPOSSMSTasks(string EventShortName)
         {
            // Pass-through to the data access layer for SMS tasks of an event.
            return _DAL.GetPOSSMSTasks(EventShortName);
         }

        public DataTable GetPOSSMSTextAndRecipients(string query)
         {
            return _DAL.GetPOSSMSTextAndRecipients(query);
         }

         /// <summary>
         /// True only after a code was stored without an authorizing user.
         /// </summary>
         public bool IsOTPVerified()
         {
             return _OTPVerified;
         }

         /// <summary>
         /// A code and an authorizing user are mutually exclusive: an authorizer clears the code
         /// and leaves the bill unverified; without one the code is stored and marked verified.
         /// </summary>
         public void SetOTPValidationDetailsForSavingInGVBill(int? OTPCode, int? OTPAuthorizedBy)
         {
             if (OTPAuthorizedBy != null)
             {
                 _OTPCode = null;
                 _OTPAuthorizedBy = OTPAuthorizedBy;
                 _OTPVerified = false;
             }
             else
             {
                 _OTPCode = OTPCode;
                 _OTPAuthorizedBy = null;
                 _OTPVerified = true;
             }
         }

         /// <summary>
         /// Resets all OTP state.
         /// </summary>
         public void ClearOTPValidationDetails(int? OTPCode, int? OTPAuthorizedBy)
         {
             _OTPCode = null;
             _OTPAuthorizedBy = null;
             _OTPVerified = false;
         }

        /// <summary>
        /// Sums voucher values into GrossAmount and subtracts the discount to give NetAmount; an
        /// empty bill gives 0 for both.
        /// </summary>
        private void ComputeNetAmount()
        {
            if (DiscountAmount < decimal.Zero)
                throw new BLLException("Discount amount cannot be negative.");

            if (_gvLeaves.Rows.Count > 0)
                GrossAmount = DBValueToCLRConverter.ToDecimal(_gvLeaves.Compute("SUM(Value)", "Value Is Not NULL"), 0.00M);
            else
                GrossAmount = decimal.Zero;


            // A discount larger than the gross gives a negative net, which IsMOPLocked reports as
            // a closure bill.
            if (GrossAmount > decimal.Zero)
                NetAmount = GrossAmount - DiscountAmount.Value;
            else
                NetAmount = decimal.Zero;
        }

        /// <summary>
        /// Builds one payment line per master mode for this bill and overlays saved lines that
        /// share its short code, adding copies for extra saved lines; denomination, credit note and
        /// token details are filled in on the way.
        /// </summary>
        private void BuildAllMOPMergedPOSBillMOPDataTable(DataTable gvBillMOPs)
        {
            try
            {
                // Master modes are requested for this bill's id; for a new bill that id is 0.
                DataSet masterMOPs = _DAL.GetMOPs(_GVBillId);

                using (BusinessCodeContext)
                {
                    foreach (DataRow masterMOP in masterMOPs.Tables[0].Rows)
                    {
                        string mopType = DBValueToCLRConverter.ToString(masterMOP["Type"], "");
                        int isNegativeTenderAllowed = DBValueToCLRConverter.ToInt(masterMOP["AllowNegativeTender"], 0);
                        // Voucher modes that allow negative tender are left off the bill.
                        if (mopType == "VCH" && isNegativeTenderAllowed == 1)
                            continue;
                        GiftVoucherCollection.GVBillMOPsRow currentMOPRow = AddMOPFromMaster(masterMOP);

                        // Saved lines are matched by short code and taken in id order, so the
                        // first saved line fills the master line.
                        DataRow[] rowsFromBusinessData = gvBillMOPs.Select("MOPShortCode = '" + currentMOPRow.MOPShortCode 
                                                         + "'", "POSBillMOPId");
                        if (rowsFromBusinessData.Length != 0)
                        {
                            int copyOrder = 0;

                            // The MOP can have more than one copy. So loop thru all the entries.
                            foreach(DataRow businessMOPRow in rowsFromBusinessData)
                            {
                                copyOrder++;

                                // The second and later saved lines of the same mode each become a
                                // new copy.
                                if(copyOrder > 1) // order can be starting from 2 and above.Hence 
                                {                    // if the order is 1, that copy is already created.
                                    currentMOPRow = AddMOPFromMaster(masterMOP);
                                    currentMOPRow.MOPName += " (Copy)";
                                }

                                // The saved ids replace the pseudo ones for loaded lines.
                                currentMOPRow.POSBillId = DBValueToCLRConverter.ToInt(businessMOPRow["POSGVBillId"], 0);
                                currentMOPRow.POSBillMOPId = DBValueToCLRConverter.ToInt(businessMOPRow["POSBillMOPId"], 0);
                                currentMOPRow.POSSessionId = DBValueToCLRConverter.ToInt(businessMOPRow["POSSessionId"], 0);
                                currentMOPRow.POSStlmId = DBValueToCLRConverter.ToInt(businessMOPRow["POSStlmId"], 0);
                                currentMOPRow.AdjBaseAmt = DBValueToCLRConverter.ToDecimal(businessMOPRow["AdjBaseAmt"], 0.00M);
                                currentMOPRow.BaseAmt = DBValueToCLRConverter.ToDecimal(businessMOPRow["BaseAmt"], 0.00M);
                                currentMOPRow.BaseBalance = DBValueToCLRConverter.ToDecimal(businessMOPRow["BaseBalance"], 0.00M);
                                currentMOPRow.BaseTender = DBValueToCLRConverter.ToDecimal(businessMOPRow["BaseTender"], 0.00M);
                                currentMOPRow.CCHolderName = "";
                                currentMOPRow.CCNo = DBValueToCLRConverter.ToString(businessMOPRow["CCNo"], "");
                                currentMOPRow.CCType = "";
                                currentMOPRow.CCValidUpto = DBValueToCLRConverter.ToString(businessMOPRow["CCValidUpto"], "");
                                currentMOPRow.ForexAmt = DBValueToCLRConverter.ToDecimal(businessMOPRow["ForexAmt"], 0.00M);
                                currentMOPRow.ForexBalance = DBValueToCLRConverter.ToDecimal(businessMOPRow["ForexBalance"], 0.00M);
                                currentMOPRow.ForexRate = DBValueToCLRConverter.ToDecimal(businessMOPRow["ForexRate"], 0.00M);
                                currentMOPRow.ForexTender = DBValueToCLRConverter.ToDecimal(businessMOPRow["ForexTender"], 0.00M);
                                currentMOPRow.MOPStlmDesc = DBValueToCLRConverter.ToString(businessMOPRow["MOPStlmDesc"], "");
                                currentMOPRow.LPRedemptionTokenId = DBValueToCLRConverter.ToInt(businessMOPRow["LPRedemptionTokenId"], 0);
                                currentMOPRow.POSBillCNId = DBValueToCLRConverter.ToInt(businessMOPRow["POSBillCNId"], 0);
                                currentMOPRow.GlobalPOSBillCNId = DBValueToCLRConverter.ToString(businessMOPRow["GlobalPOSBillCNId"], "");
                                currentMOPRow.GlobalPOSBillCNNo = DBValueToCLRConverter.ToString(businessMOPRow["GlobalPOSBillCNNo"], "");
                                currentMOPRow.IsDenoApplicable = DBValueToCLRConverter.ToInt(businessMOPRow["IsDenoApplicable"], 0);
                                if(currentMOPRow.MOPType == "EDC")
                                {
                                    if(!string.IsNullOrEmpty(currentMOPRow.CCNo))
                                    {
                                        if (currentMOPRow.IsCCValidUptoNull() || string.IsNullOrEmpty(currentMOPRow.CCValidUpto))
                                            currentMOPRow.Detail = "Card no.: " + currentMOPRow.CCNo;
                                        else
                                            currentMOPRow.Detail = "Card no.: " + currentMOPRow.CCNo + ", Valid upto: " + currentMOPRow.CCValidUpto;
                                    }
                                }

                                // The converter returns 0 for null, which is turned back into null
                                // so the line reads as having no credit note or token.
                                if (currentMOPRow.POSBillCNId == 0)
                                    currentMOPRow.SetPOSBillCNIdNull();
                                if (currentMOPRow.LPRedemptionTokenId == 0)
                                    currentMOPRow.SetLPRedemptionTokenIdNull();

                                if (DBValueToCLRConverter.ToInt(businessMOPRow["RefPOSBillId"], 0) > 0)
                                    currentMOPRow.RefPOSBillId = DBValueToCLRConverter.ToInt(businessMOPRow["RefPOSBillId"], 0);
                                if (DBValueToCLRConverter.ToInt(businessMOPRow["RefPOSBillMOPId"], 0) > 0)
                                    currentMOPRow.RefPOSBillMOPId = DBValueToCLRConverter.ToInt(businessMOPRow["RefPOSBillMOPId"], 0);
                                // Assign to the tender value, the contents of the foreign tender if it is 
                                // foreign currency, else contents of base tender.
                                if (currentMOPRow.ForexTender > 0.00M)
                                    currentMOPRow.Tender = currentMOPRow.ForexTender;
                                else
                                    currentMOPRow.Tender = currentMOPRow.BaseTender;

                                if (!currentMOPRow.IsPOSBillCNIdNull())
                                {
                                    // The credit note's number, global ids, date and version are
                                    // loaded so the line shows and saves the same note.
                                    DataSet dstCreditNote = _DAL.GetCreditNoteDetails(null,
                        new FilterCriteria("POSBillCNId = " + currentMOPRow.POSBillCNId),
                                                        null);
                                    if (dstCreditNote.Tables[0].Rows.Count != 0)
                                    {
                                        currentMOPRow.CreditNoteNumber = DBValueToCLRConverter.ToString(dstCreditNote.Tables[0].Rows[0]["CNNO"], "");
                                        currentMOPRow.GlobalPOSBillCNId = DBValueToCLRConverter.ToString(dstCreditNote.Tables[0].Rows[0]["GlobalPOSBillCNId"], "");
                                        currentMOPRow.GlobalPOSBillCNNo = DBValueToCLRConverter.ToString(dstCreditNote.Tables[0].Rows[0]["GlobalPOSBillCNNO"], "");
                                        currentMOPRow.CNDate = DBValueToCLRConverter.ToDateTime(dstCreditNote.Tables[0].Rows[0]["CNDate"], DateTime.Now);
                                        currentMOPRow.POSBillCNDataVersion = DBValueToCLRConverter.ToInt64(dstCreditNote.Tables[0].Rows[0]["DataVersion"], 0);
                                        // The global number is shown when present, otherwise the
                                        // local one.
                                        if (string.IsNullOrEmpty(currentMOPRow.GlobalPOSBillCNNo))
                                            currentMOPRow.Detail = "CR Note: " + currentMOPRow.CreditNoteNumber + ", Date: " + currentMOPRow.CNDate;
                                        else
                                            currentMOPRow.Detail = "CR Note: " + currentMOPRow.GlobalPOSBillCNNo + ", Date: " + currentMOPRow.CNDate;

                                        // A loaded credit note receipt sets the credit note flags
                                        // for the rest of the edit.
                                        _isCreditNoteTagged = true;
                                        _saveAsCreditNote = true;
                                    }
                                }
                                if (!currentMOPRow.IsLPRedemptionTokenIdNull())
                                {
                                    // Token number, date, points and card come from the token
                                    // record.
                                    DataSet dstToken = _DAL.GetTokenDetails(GVBillId, currentMOPRow.LPRedemptionTokenId);
                                    if (dstToken.Tables[0].Rows.Count != 0)
                                    {
                                        currentMOPRow.LPRedemptionTokenNo = DBValueToCLRConverter.ToString(dstToken.Tables[0].Rows[0]["TokenNo"], "");
                                        currentMOPRow.RedeemOn = DBValueToCLRConverter.ToDateTime(dstToken.Tables[0].Rows[0]["RedeemOn"], DateTime.Now);
                                        currentMOPRow.RedeemPoint = DBValueToCLRConverter.ToDecimal(dstToken.Tables[0].Rows[0]["RedeemPoint"], decimal.Zero);
                                        currentMOPRow.LPRedemptionTokenMemberCardNo = DBValueToCLRConverter.ToString(dstToken.Tables[0].Rows[0]["CardNo"], "");
                                        currentMOPRow.POSBillRedemptionTokenDataVersion = DBValueToCLRConverter.ToInt64(dstToken.Tables[0].Rows[0]["DataVersion"], 0);
                                    }
                                }

                                // Terminal and wallet fields are copied as saved, so a
                                // terminal-paid card line stays locked after load.
                                currentMOPRow.TPEDC = DBValueToCLRConverter.ToInt(businessMOPRow["TPEDC"], 0);
                                currentMOPRow.TpEDCBankName = DBValueToCLRConverter.ToString(businessMOPRow["TpEDCBankName"], "");
                                currentMOPRow.TpEDCCardType = DBValueToCLRConverter.ToString(businessMOPRow["TpEDCCardType"], "");
                                currentMOPRow.TpEDCResponse = DBValueToCLRConverter.ToString(businessMOPRow["TpEDCResponse"], "");
                                currentMOPRow.TpBillRefNumber = DBValueToCLRConverter.ToString(businessMOPRow["TpBillRefNumber"], "");
                                currentMOPRow.WalletRefNumber = DBValueToCLRConverter.ToString(businessMOPRow["WalletRefNumber"], "");
                                currentMOPRow.WLTMobile = DBValueToCLRConverter.ToString(businessMOPRow["WLTMobile"], "");
                                currentMOPRow.WLTOTPCode = DBValueToCLRConverter.ToString(businessMOPRow["WLTOTPCode"], "");
                                currentMOPRow.WLTResponse = DBValueToCLRConverter.ToString(businessMOPRow["WLTResponse"], "");
                            }
                        }
                    }
                }

                // A new bill's lines are numbered 1..n in table order, with no denomination rows
                // yet to move.
                if (IsNew)
                    GeneratePseudoPOSBillMOPIds(_insideLoad);
            }
            finally
            {
                // Cleared even if the build throws.
                _insideLoad = false;
            }
        }

        /// <summary>
        /// Creates a payment line from a master mode with zero amounts, a new pseudo id, type "O"
        /// and the currency's exchange rate, and adds it to the table.
        /// </summary>
        private GiftVoucherCollection.GVBillMOPsRow AddMOPFromMaster(DataRow mopMaster)
        {
            DataSet dstMOPCurrency;

            GiftVoucherCollection.GVBillMOPsRow newMOPRow = GVBillMOPs.NewGVBillMOPsRow();
            newMOPRow.MOPId = DBValueToCLRConverter.ToString(mopMaster["MOPId"], "");
            newMOPRow.MOPName = DBValueToCLRConverter.ToString(mopMaster["MOPName"], "");
            newMOPRow.MOPDesc = DBValueToCLRConverter.ToString(mopMaster["MOPName"], "");
            newMOPRow.MOPShortCode = DBValueToCLRConverter.ToString(mopMaster["Shortcode"], "");
            newMOPRow.MOPType = DBValueToCLRConverter.ToString(mopMaster["Type"], "");
            newMOPRow.CCCommPercent = DBValueToCLRConverter.ToDecimal(mopMaster["MOPCCCommPercent"], 0.00M);
            newMOPRow.CCCommAmt = decimal.Zero;
            newMOPRow.DisplayOrder = DBValueToCLRConverter.ToInt(mopMaster["DisplayOrder"], 0);
            newMOPRow.CurrencyId = DBValueToCLRConverter.ToString(mopMaster["CurrencyId"], "");
            newMOPRow.CurrencyName = DBValueToCLRConverter.ToString(mopMaster["CurrencyName"], "");
            newMOPRow.CurrencySymbol = DBValueToCLRConverter.ToString(mopMaster["CurrencySymbol"], "");
            newMOPRow.IsBaseCurrency = DBValueToCLRConverter.ToInt(mopMaster["IsBaseCurrency"], 0);
            newMOPRow.MOPStlmDesc = DBValueToCLRConverter.ToString(mopMaster["MOPName"], "");
            newMOPRow.BlockPromotionMode = DBValueToCLRConverter.ToString(mopMaster["BlockPromotionMode"], "");
            newMOPRow.IsDenoApplicable = DBValueToCLRConverter.ToInt(mopMaster["IsDenoApplicable"], 0);
            newMOPRow.AllowMultiLine = DBValueToCLRConverter.ToInt(mopMaster["AllowMultiLine"], 0);
            newMOPRow.AllowGlobalIssueReceive = DBValueToCLRConverter.ToInt(mopMaster["AllowGlobalIssueReceive"], 0);

            // Type "O" marks a master line, which RemoveMOP refuses to delete.
            newMOPRow.RecordType = "O";

            // Pseudo Ids..
            newMOPRow.POSBillId = 0;
            // Ids come from the bill's counter, so lines get 1, 2, 3... in the order created.
            newMOPRow.POSBillMOPId = ++_posBillMOPId;
            newMOPRow.POSStlmId = 0;

            newMOPRow.AdjBaseAmt = 0.00M;
            newMOPRow.BaseAmt = 0.00M;
            newMOPRow.BaseBalance = 0.00M;
            newMOPRow.BaseTender = 0.00M;
            newMOPRow.CCCommAmt = decimal.Zero;
            newMOPRow.CCHolderName = "";
            newMOPRow.CCNo = "";
            newMOPRow.CCType = "";
            newMOPRow.CCValidUpto = "";
            newMOPRow.ForexAmt = 0.00M;
            newMOPRow.ForexBalance = 0.00M;
            newMOPRow.ForexTender = 0.00M;
            newMOPRow.Tender = 0.00M;

            if(newMOPRow.CurrencyId.Length > 0)
            {
                // A line with a currency takes that currency's exchange rate; an unknown currency
                // throws.
                dstMOPCurrency = _DAL.GetCurrencyInfo(null, new FilterCriteria("CurrencyId = '" + newMOPRow.CurrencyId + "'"), null);
                if (dstMOPCurrency.Tables[0].Rows.Count == 0)
                    throw new BLLException(string.Format("Invalid currency id {0} specified for MOPId {1}", newMOPRow.CurrencyId, newMOPRow.MOPName));

                newMOPRow.ForexRate = DBValueToCLRConverter.ToDecimal(dstMOPCurrency.Tables[0].Rows[0]["ExchangeRate"], decimal.Zero);
            }
            else
            {
                // Rate 0 means base currency, and ComputeMOP then copies tender straight to base
                // tender.
                newMOPRow.ForexRate = 0.00M;
            }

            GVBillMOPs.AddGVBillMOPsRow(newMOPRow);
            return newMOPRow;
        }

        private void GeneratePseudoGVBillMOPIds(bool isInLoadMethod)
        {
            int previousValue;

            SortedDictionary<int, int> mopMappings = new SortedDictionary<int, int>();

            // do not raise intermediate events
            using (BypassChangeTracking)
            {
                // in load mode, skip authorization checks.
                using (BypassAuthorizationChecks)
                {
                    int dummyPOSBillMOPId = 0;
                    foreach (GiftVoucherCollection.GVBillMOPsRow row in _gvBillMOPs.Rows)
                    {
                        if (!isInLoadMethod)
                        {
                            previousValue = row.POSBillMOPId;
                            row.POSBillMOPId = ++dummyPOSBillMOPId;
                            if (row.IsDenoApplicable == 1 && !mopMappings.ContainsKey(previousValue))
                                mopMappings.Add(previousValue, row.POSBillMOPId);
                        }
                        else
                        {
                            row.POSBillMOPId = ++dummyPOSBillMOPId;
                        }
                    }
                    // Now fix the destination child rows.
                    List<KeyValuePair<int, int>> mappingInfo = mopMappings.ToList();
                    // The child rows of every old id are collected before any of them is moved,
                    // so a child row that was just moved to a new id is not picked up again for
                    // another old id, whichever way the ids have shifted.
                    mappingInfo.Reverse();
                    // Snapshot of the denomination rows of every old id, taken before any row is
                    // moved.
                    Dictionary<int, GiftVoucherCollection.GVBillMOPDenoRow[]> denosByOldId = new Dictionary<int, GiftVoucherCollection.GVBillMOPDenoRow[]>();
                    foreach (KeyValuePair<int, int> mapping in mappingInfo)
                        denosByOldId[mapping.Key] = (GiftVoucherCollection.GVBillMOPDenoRow[])_gvBillMOPDenos.Select("POSBillMOPId = " + mapping.Key);

                    foreach (KeyValuePair<int, int> mapping in mappingInfo)
                    {
                        GiftVoucherCollection.GVBillMOPDenoRow[] billMopDenos;

                        billMopDenos = denosByOldId[mapping.Key];
                        foreach (GiftVoucherCollection.GVBillMOPDenoRow billMopDeno in billMopDenos)
                            billMopDeno.POSBillMOPId = mopMappings[mapping.Key];
                    }
                }
            }
        }

        /// <summary>
        /// Converts each line's tender to foreign and base amounts, then sets paid amount, due
        /// amount, change and balance status; a new bill and a saved bill use different rules for
        /// change and status.
        /// </summary>
        private void ComputeMOP()
        {
            bool cashTender = false;
            // Set before any row write so RowChanged does not call this method again.
            _insideComputeMOP = true;
            try
            {
                using (BypassAuthorizationChecks)
                {
                    // Calculate the forex tendered amt and convert the same to base and put into the child table...
                    foreach (GiftVoucherCollection.GVBillMOPsRow bRow in _gvBillMOPs.Rows)
                    {
                        // Any cash line with positive tender counts as a cash payment for the
                        // status rules below.
                        if (bRow.MOPType.ToUpper() == "CSH" && bRow.Tender > decimal.Zero)
                            cashTender = true;
                        // Convert the tender to foreign and base currencies
                        if (System.Math.Abs(bRow.Tender) > 0.00M)
                        {
                            if (bRow.ForexRate > 0.00M)
                            {
                                bRow.ForexTender = bRow.Tender;
                                // Example: a tender of 10 at rate 80 gives a forex tender of 10
                                // and a base tender of 800.
                                bRow.BaseTender = bRow.ForexTender * bRow.ForexRate;
                            }
                            else
                            {
                                bRow.BaseTender = bRow.Tender;
                            }
                        }
                        else
                        {
                            // A zero tender clears both converted amounts.
                            bRow.ForexTender = 0.00M;
                            bRow.BaseTender = 0.00M;
                        }


                        // Find the base amount....
                        bRow.BaseAmt = bRow.BaseTender - bRow.BaseBalance;


                        // Find the equivalent forex values for non-base currencies if possible
                        if (bRow.MOPType.ToUpper() == "CSH" && bRow.IsBaseCurrency != 1)
                        {
                            if (bRow.ForexRate > 0.00M)
                            {
                                // For foreign cash the paid base amount is turned back into
                                // foreign money, and the difference to the foreign tender is its
                                // foreign balance.
                                bRow.ForexAmt = bRow.BaseAmt / bRow.ForexRate;

                                // Find the foreign balance
                                bRow.ForexBalance = bRow.ForexTender - bRow.ForexAmt;
                            }
                        }

                        bRow.AdjBaseAmt = 0.00M;
                    }

                    // Find the total paid amount...
                    if (IsNew)
                    {
                        // New bills: paid is the sum of base tenders across all lines.
                        PaidAmt = DBValueToCLRConverter.ToDecimal(_gvBillMOPs.Compute("Sum(BaseTender)", ""), decimal.Zero);
                        DueAmount = NetAmount >= PaidAmt ? NetAmount - PaidAmt : decimal.Zero;
                        // Example: net 900 and paid 1000 give due 0 and change 100.
                        ChangeRefund = PaidAmt > NetAmount ? PaidAmt - NetAmount : decimal.Zero;

                        // Find the balance for cash MOPs
                            foreach (GiftVoucherCollection.GVBillMOPsRow mRow in _gvBillMOPs.Rows)
                                if (mRow.MOPType.ToUpper() == "CSH" && mRow.Tender > 0.00M)
                                {
                                    // With cash tendered, the balance of the base-currency cash
                                    // line is set to zero.
                                    DataRow[] foundRows = _gvBillMOPs.Select("MOPType = 'CSH' AND IsBaseCurrency = 1");
                                    GiftVoucherCollection.GVBillMOPsRow cshRow = (GiftVoucherCollection.GVBillMOPsRow)foundRows[0];
                                        cshRow.BaseBalance = decimal.Zero;
                                }

                        // Complete only when paid equals net; otherwise Change when any cash line
                        // has a positive tender, else Partial.
                        if (NetAmount == PaidAmt)
                            BillBalanceStatus = BalanceStatus.Complete;
                        else
                            if(cashTender)
                                BillBalanceStatus = BalanceStatus.Change;
                        else
                            BillBalanceStatus = BalanceStatus.Partial;        
                    }
                    else
                    {
                        PaidAmt = DBValueToCLRConverter.ToDecimal(_gvBillMOPs.Compute("Sum(BaseTender)", ""), decimal.Zero);
                        
                        // Saved bills: paid and due are recomputed the same way.
                        DueAmount = NetAmount >= PaidAmt ? NetAmount - PaidAmt : decimal.Zero;

                        // This is the case where someone has setout to tender more that bill amount and settled the bill. The change refund should always be negative.
                        if (PaidAmt == 0)
                            return;

                        if (IsCNIExists())
                        {
                            BillBalanceStatus = BalanceStatus.Exchange;

                            // A credit note issue line has negative tender; its absolute value is
                            // the change issued as a note.
                            ChangeRefund = Math.Abs(DBValueToCLRConverter.ToDecimal(_gvBillMOPs.Compute("Sum(BaseTender)", "MOPType = 'CNI' and Tender < 0"), 
                                                                            decimal.Zero));
                        }
                        // handle change when there are mutiple cash tender and the tender is exceeding the bill amount.
                        else if (cashTender && PaidAmt > NetAmount)
                        {
                            BillBalanceStatus = BalanceStatus.Change;

                            // With cash, the change is the absolute sum of the lines' base
                            // balances.
                            ChangeRefund = Math.Abs(DBValueToCLRConverter.ToDecimal(_gvBillMOPs.Compute("Sum(BaseBalance)", ""), decimal.Zero));
                        }
                        else if (!cashTender && PaidAmt > NetAmount)
                        {
                            BillBalanceStatus = BalanceStatus.Partial;
                            ChangeRefund = Math.Abs(DBValueToCLRConverter.ToDecimal(_gvBillMOPs.Compute("Sum(BaseBalance)", ""), decimal.Zero));
                        } 
                        else
                            BillBalanceStatus = BalanceStatus.Complete;
                    }
                }
            }
            finally
            {
                // Released even if a step throws.
                _insideComputeMOP = false;
            }
        }

        /// <summary>
        /// Returns the first reason, in this order, why a line's tender is not typed in directly:
        /// denominations, credit note receipt, credit note issue, or a negative net amount.
        /// </summary>
        private MOPEntryLockedReasons IsMOPLocked(GiftVoucherCollection.GVBillMOPsRow mop)
        {
            if (DBValueToCLRConverter.ToInt(mop.IsDenoApplicable, 0) == 1)
                return MOPEntryLockedReasons.IsDenoted;
            else if(mop.MOPType.ToUpper() == "CNR")
                return MOPEntryLockedReasons.CreditNoteReceipt;
            else if (mop.MOPType.ToUpper() == "CNI")
                return MOPEntryLockedReasons.CreditNoteIssue;
            else if (NetAmount < decimal.Zero)
                return MOPEntryLockedReasons.ClosureBill;
            else
                return MOPEntryLockedReasons.NoReason;
        }
        /// <summary>
        /// Nulls the inputs of a denomination row; each write raises RowChanged, which clears its
        /// amount and recomputes the parent tender without it.
        /// </summary>
        private void ClearMOPDenominationRow(GiftVoucherCollection.GVBillMOPDenoRow mopDenominationToClear)
        {
            // This is to clear denomination values and set to null values....
            using (BypassAuthorizationChecks)
            {
                mopDenominationToClear.SetDenoNoNull();
                mopDenominationToClear.SetNoOfUnitNull();
                mopDenominationToClear.SetPerUnitValueNull();
                mopDenominationToClear.SetDescriptionNull();
            }
        }
        
        /// <summary>
        /// Payment lines with negative tender are invalid, except credit note issue lines, which
        /// carry negative tender.
        /// </summary>
        private bool IsMOPRowValid(DataRow drow, out string reason)
        {
            bool valid = true;
            reason = "";
            decimal tender = DBValueToCLRConverter.ToDecimal(drow["Tender"], 0.00M);
            string mopType = DBValueToCLRConverter.ToString(drow["MOPType"], "");

            if (mopType != "CNI")
            {
                // Example: a cash line of -50 fails with the positive value message.
                if (tender < 0.00M)
                {
                    reason = "MOP value should be positive.";
                    return valid = false;
                }
            }

            return valid;
        }

        /// <summary>
        /// Every denomination row is accepted.
        /// </summary>
        private bool IsMOPDenoRowValid(DataRow drow, out string reason)
        {
            reason = "";
            return true;
        }

        /// <summary>
        /// Clears every redemption and credit note receipt line, then removes the counter-added
        /// copies of both, leaving only the master lines.
        /// </summary>
        private void ClearAllLoyaltyBenefitsFromCurrentBill()
        {
            using (BypassAuthorizationChecks)
            {
                foreach (GiftVoucherCollection.GVBillMOPsRow row in _gvBillMOPs)
                {
                    // Only redemption (RED) and credit note receipt (CNR) lines are cleared here.
                    if (row.MOPType != "RED" && row.MOPType != "CNR")
                        continue;

                    // Each tender write recomputes the bill through RowChanged.
                    row.Tender = decimal.Zero;

                    row.SetDetailNull();
                    if (row.MOPType == "RED")
                    {
                        row.SetLPRedemptionTokenIdNull();
                        row.SetLPRedemptionTokenMemberCardNoNull();
                        row.SetLPRedemptionTokenNoNull();
                    }
                    if (row.MOPType == "CNR")
                    {
                        row.SetPOSBillCNIdNull();
                        row.SetPOSBillCNDataVersionNull();
                        row.SetCreditNoteNumberNull();
                        row.SetCreditNoteCustomerIdNull();
                    }
                }

                // Copies of redemption lines are removed through RemoveMOP, which renumbers the
                // lines after each removal.
                GiftVoucherCollection.GVBillMOPsRow[] redemptionMOPRow = (GiftVoucherCollection.GVBillMOPsRow[])_gvBillMOPs.Select("MOPType ='RED' and RecordType = 'C'");

                foreach (GiftVoucherCollection.GVBillMOPsRow row in redemptionMOPRow)
                    RemoveMOP(row.POSBillMOPId);

                // Selected after the earlier removals, so the ids match the renumbered table.
                GiftVoucherCollection.GVBillMOPsRow[] creditNoteMOPRow = (GiftVoucherCollection.GVBillMOPsRow[])_gvBillMOPs.Select("MOPType ='CNR' and RecordType = 'C'");

                foreach (GiftVoucherCollection.GVBillMOPsRow row in creditNoteMOPRow)
                    RemoveMOP(row.POSBillMOPId);

            }

        }

        /// <summary>
        /// Reads the gift voucher numbering scheme of the terminal named after this machine; a
        /// missing terminal row throws on the index.
        /// </summary>
        private int GetDocScheme()
        {
            int docScheme = 0;
            DataSet terminals = _DAL.GetTerminalInfo(new ColumnList("GVDocSchemeId"), new FilterCriteria("TerminalName='" 
                                                        + System.Environment.MachineName + "'"), null);
            // A null scheme id becomes 0, which Initialize treats as no scheme.
            docScheme = DBValueToCLRConverter.ToInt(terminals.Tables[0].Rows[0]["GVDocSchemeId"], 0);
            return docScheme;
        }
        // required for adding/removing MOPs manually
        private void GeneratePseudoPOSBillMOPIds(bool isInLoadMethod)
        {
            int previousValue;

            SortedDictionary<int, int> mopMappings = new SortedDictionary<int, int>();

            // do not raise intermediate events
            using (BypassChangeTracking)
            {
                // in load mode, skip authorization checks.
                using (BypassAuthorizationChecks)
                {
                    int dummyPOSBillMOPId = 0;
                    foreach (GiftVoucherCollection.GVBillMOPsRow row in _gvBillMOPs.Rows)
                    {
                        if (!isInLoadMethod)
                        {
                            previousValue = row.POSBillMOPId;
                            row.POSBillMOPId = ++dummyPOSBillMOPId;
                            // Adding the same old id twice throws ArgumentException from the
                            // dictionary.
                            if (row.IsDenoApplicable == 1)
                                mopMappings.Add(previousValue, row.POSBillMOPId);
                        }
                        else
                        {
                            row.POSBillMOPId = ++dummyPOSBillMOPId;
                        }
                    }
                    // Now fix the destination child rows.
                    List<KeyValuePair<int, int>> mappingInfo = mopMappings.ToList();
                    // Old ids are handled from highest to lowest.
                    mappingInfo.Reverse();

                    foreach (KeyValuePair<int, int> mapping in mappingInfo)
                    {
                        GiftVoucherCollection.GVBillMOPDenoRow[] billMopDenos;

                        billMopDenos = (GiftVoucherCollection.GVBillMOPDenoRow[])_gvBillMOPDenos.Select("POSBillMOPId = " + mapping.Key);
                        foreach (GiftVoucherCollection.GVBillMOPDenoRow billMopDeno in billMopDenos)
                            billMopDeno.POSBillMOPId = mopMappings[mapping.Key];
                    }
                }
            }
        }
        #endregion


        internal bool IsBillDateSettled()
        {
            // True when the bill's date is already settled, as the data access layer reports.
            return _DAL.IsDateSettled(this.BillDate);
        }

        private bool IsCNIExists()
        {
            // A credit note issue line with negative tender means this bill issued a credit note.
            DataRow[] foundRows = _gvBillMOPs.Select("MOPType = 'CNI' and Tender < 0");
            return foundRows.Length != 0;
        }

        // The following method is used when no screen is shown for getting values such as Discount and SA Code from the user.
        // This must be used to ascertain that the Summation of all computed fields are done.
        private void ComputeBillLevelTotal()
        {
                // The discount is priced first, so net and payments use the current discount
                // amount.
                if (this.Discount.HasValue)
                    this.ComputeDiscountAmount();

                this.ComputeNetAmount();

                // A new bill starts with no change, and its paid amount is the sum of base
                // tenders.
                if (this.IsNew)
                {
                    this.ChangeRefund = decimal.Zero;
                    this.PaidAmt = (decimal)_gvBillMOPs.Compute("Sum(BaseTender)", "");
                }
                else
                    this.PaidAmt = (decimal)_gvBillMOPs.Compute("Sum(BaseAmt)", "");

                    // With nothing paid, the due amount is simply the net amount; otherwise
                    // ComputeMOP recomputes everything, including status and change.
                    if (this.PaidAmt == 0.00M)
                        this.DueAmount = this.NetAmount >= this.PaidAmt ? this.NetAmount - this.PaidAmt : decimal.Zero;
                    else
                        this.ComputeMOP();
        }
    } // End of Business Object
} // End of Namespace
#pragma warning restore 1634, 1691
