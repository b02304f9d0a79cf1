/*
 * Holds the state and customer and payment-line rules of a deposit/refund bill business object.
 * Header values live in private fields read and written through the base GetProperty/SetProperty
 * calls, each keyed by a string name. Initialize builds the payment-mode (MOP) and denomination
 * DataTables and the global credit note table, registers rounding on the MOP amount columns, and
 * resolves the data access object and three document number generators from the Unity container.
 * Customer tagging clears OTP state, credit notes and loyalty benefits before setting Customer,
 * and a non-empty _oldCardNo blocks any change. CopyMOP and RemoveMOP change MOP rows inside
 * BusinessCodeContext and then call GeneratePseudoDepRefBillMOPIds.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security.Business;
using System.Data.Common;
using NPOS.Types.Terminal;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using NPOS.Types.DocNumbering;
using NPOS.Types.DepRefBill;
using IXLEDEX.Wallet;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.POS.Terminal.DataAccess;
using NPOS.Types.Customer;
using NPOS.Types.MyStore;
using IXLEDEX.Common;
using NPOS.Types.POSOrder;
using NPOS.Types;
using System.Transactions;
using NPOS.LicenseHelper;
using Common.DataSync.Business;
 
using IXLEDEX.Globalization;
using IXLEDEX.SharedBusiness.Business;
using VeldeBex.Windows;
using TerminalInfo = NPOS.Types.Terminal.TerminalInfo;
 

namespace IXLEDEX.DepRefBill.Business
{
    public partial class DepRefBillBase : RootBusinessObjectBase, IDepRefBillBase
    {
        /// <summary>
        /// Starts at -1, but DepRefBillId reads it through GetProperty with 0 passed as the default
        /// argument.
        /// </summary>
        private int _billId = -1;
        private string _billNo;
        private DateTime _billDate;
        private string _depRefType;
        private string _remarks;
        /// <summary>
        /// When this holds a card number, AssignCustomer, RemoveCustomer and CanAssignCustomer all
        /// throw, so the customer tag can no longer change.
        /// </summary>
        private string _oldCardNo;
        private CustomerInfo _customer;
        private TerminalInfo _terminal;
        /// <summary>
        /// Sets up the object's working state: the data access object, the two MOP tables with
        /// their rounding, the three number generators and their list, the card-digit policy, store
        /// info and an empty session.
        /// </summary>
        protected override void Initialize()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IDepRefBillDataAccess>();

            // The tables are created before the rounding calls below, because
            // AddAutoRoundOffToColumn takes their column objects.
            _depRefBillMOPs = new DepRefBillCollection.DepRefBillMOPsDataTable();
            _depRefBillMOPDenos = new DepRefBillCollection.DepRefBillMOPDenoDataTable();

            // Eight amount columns of the MOP table are registered for rounding to 2 decimal
            // places; the denomination table gets none here.
            base.AddAutoRoundOffToColumn(_depRefBillMOPs.CCCommAmtColumn, 2);
            base.AddAutoRoundOffToColumn(_depRefBillMOPs.BaseTenderColumn, 2);
            base.AddAutoRoundOffToColumn(_depRefBillMOPs.BaseBalanceColumn, 2);
            base.AddAutoRoundOffToColumn(_depRefBillMOPs.BaseAmtColumn, 2);
            base.AddAutoRoundOffToColumn(_depRefBillMOPs.ForexTenderColumn, 2);
            base.AddAutoRoundOffToColumn(_depRefBillMOPs.ForexAmtColumn, 2);
            base.AddAutoRoundOffToColumn(_depRefBillMOPs.AdjBaseAmtColumn, 2);
            base.AddAutoRoundOffToColumn(_depRefBillMOPs.ForexBalanceColumn, 2);

            // Each generator comes from its own Resolve call; whether they are distinct instances
            // depends on the container registration.
            _billDocNumberGenerator = VeldeBex.Unity.Instance.Resolve<IDocNumberGenerator>();
            _creditNoteDocNumberGenerator = VeldeBex.Unity.Instance.Resolve<IDocNumberGenerator>();
            _debitNoteDocNumberGenerator = VeldeBex.Unity.Instance.Resolve<IDocNumberGenerator>();
            _globalCreditNotesTable = new DepRefBillCollection.GlobalDepRefBillCNDataTable();

            // List order is bill, credit note, debit note.
            _docgenerator = new List<IDocNumberGenerator>();
            _docgenerator.Add(_billDocNumberGenerator);
            _docgenerator.Add(_creditNoteDocNumberGenerator);
            _docgenerator.Add(_debitNoteDocNumberGenerator);

            // The `as int?` cast yields null when the policy value is not a boxed int, so
            // _cardNoDigitsToCapture must be treated as possibly null.
            _cardNoDigitsToCapture = PolicySettingReader.Read("CreditCardDigitsToCapture") as int?;

            _myStore = MyStoreInfo.Get();

            _currentSession = null;
        }

        private IDepRefBillDataAccess _DAL;

        /// <summary>
        /// Read-only from outside; the id is passed to GetProperty with 0 as the default argument.
        /// </summary>
        public int DepRefBillId => base.GetProperty(PROP_DEPREFBILLID, _billId, 0);
        internal const string PROP_DEPREFBILLID = "DepRefBillId";

        public string BillNo
        {
            get
            {
                return GetProperty(PROP_BILLNO, _billNo, "");
            }
            protected set
            {
                SetProperty(PROP_BILLNO, ref _billNo, value);
            }
        }
        internal const string PROP_BILLNO = "BillNo";

        /// <summary>
        /// The DateTime.Now default argument is evaluated on every get, so it is a fresh time on
        /// each read.
        /// </summary>
        public DateTime BillDate => base.GetProperty(PROP_BILLDATE, _billDate, DateTime.Now);
        internal const string PROP_BILLDATE = "BillDate";

        public string DepRefType
        {
            get
            {
                // Unlike the other string properties, this one passes null rather than "" as the
                // default argument.
                return GetProperty(PROP_DEPREFTYPE, _depRefType, (string)null);
            }
            protected set
            {
                SetProperty(PROP_DEPREFTYPE, ref _depRefType, value);
            }
        }
        internal const string PROP_DEPREFTYPE = "DepRefType";

        public string IssuedCRNoteNo
        {
            get
            {
                return GetProperty(PROP_ISSUEDCRNOTENO, _issuedCRNoteNo, "");
            }
            protected set
            {
                SetProperty(PROP_ISSUEDCRNOTENO, ref _issuedCRNoteNo, value);
            }
        }
        internal const string PROP_ISSUEDCRNOTENO = "IssuedCRNoteNo";

        public string IssuedDNNoteNo
        {
            get
            {
                return GetProperty(PROP_ISSUEDDNNOTENO, _issuedDNNoteNo, "");
            }
            protected set
            {
                SetProperty(PROP_ISSUEDDNNOTENO, ref _issuedDNNoteNo, value);
            }
        }
        internal const string PROP_ISSUEDDNNOTENO = "IssuedDNNoteNo";

        /// <summary>
        /// Remarks may be 0 to 500 characters; the message comes from the Contents resource named
        /// Generic_NullableStringLength.
        /// </summary>
        [StringLengthValidator(0, 500, MessageTemplateResourceType = typeof(Contents),
         MessageTemplateResourceName = "Generic_NullableStringLength")]
        public string Remarks
        {
            get
            {
                return GetProperty(PROP_REMARKS, _remarks, "");
            }
            set
            {
                SetProperty(PROP_REMARKS, ref _remarks, value);
            }
        }
        internal const string PROP_REMARKS = "Remarks";

        /// <summary>
        /// Stored in _targetAmount but keyed by the name "Amount", so change notifications carry
        /// "Amount".
        /// </summary>
        public decimal Amount
        {
            get
            {
                return GetProperty(PROP_TARGETAMOUNT, _targetAmount, 0.00M);
            }
            private set
            {
                SetProperty(PROP_TARGETAMOUNT, ref _targetAmount, value);
            }
        }
        internal const string PROP_TARGETAMOUNT = "Amount";

        public CustomerInfo Customer
        {
            get { return base.GetProperty(PROP_CUSTOMER, _customer, (CustomerInfo)null); }
            protected set
            {
                base.SetProperty(PROP_CUSTOMER, ref _customer, value);
            }
        }
        internal const string PROP_CUSTOMER = "Customer";

        public TerminalInfo Terminal
        {
            get { return base.GetProperty(PROP_TERMINAL, _terminal, (TerminalInfo)null); }
            protected set
            {
                base.SetProperty(PROP_TERMINAL, ref _terminal, value);
            }
        }
        internal const string PROP_TERMINAL = "Terminal";

        public decimal AdjustedAmount
        {
            get { return GetProperty(PROP_ADJUSTEDAMOUNT, _adjustedAmt, 0); }
            protected set
            {
                SetProperty(PROP_ADJUSTEDAMOUNT, ref _adjustedAmt, value);
            }
        }
        internal const string PROP_ADJUSTEDAMOUNT = "AdjustedAmount";

        public decimal CollectionAmount
        {
            get { return GetProperty(PROP_COLLECTIONAMOUNT, _collectionAmt, 0); }
            protected set
            {
                SetProperty(PROP_COLLECTIONAMOUNT, ref _collectionAmt, value);
            }
        }
        internal const string PROP_COLLECTIONAMOUNT = "CollectionAmount";

        public decimal BalanceAmount
        {
            get { return GetProperty(PROP_BALANCEAMOUNT, _balance, 0); }
            protected set
            {
                SetProperty(PROP_BALANCEAMOUNT, ref _balance, value);
            }
        }
        internal const string PROP_BALANCEAMOUNT = "BalanceAmount";

        public BalanceStatus BillBalanceStatus
        {
            // Undeposited is passed as the default argument for the bill balance status.
            get { return GetProperty(PROP_BILLBALANCESTATUS, _billBalanceStatus, BalanceStatus.Undeposited); }
            protected set
            {
                SetProperty(PROP_BILLBALANCESTATUS, ref _billBalanceStatus, value);
            }
        }
        internal const string PROP_BILLBALANCESTATUS = "BillBalanceStatus";

        public int NoOfPrints
        {
            get { return GetProperty(PROP_NoOfPrints, _noOfPrints, 0); }
            protected set { SetProperty(PROP_NoOfPrints, ref _noOfPrints, value); }
        }
        internal const string PROP_NoOfPrints = "NoOfPrints";

        /// <summary>
        /// The row validator is referred to by the string "MOPRowValidator", so that name has to
        /// stay in step with the validator it points to.
        /// </summary>
        [AutoCommit]
        [RowValidator("MOPRowValidator")]
        public DepRefBillCollection.DepRefBillMOPsDataTable DepRefBillMOPs
        {
            // Getter only; the table object is the one Initialize created.
            get { return GetProperty(PROP_DEPREFBILLMOPS, _depRefBillMOPs, (DepRefBillCollection.DepRefBillMOPsDataTable)null); }
        }
        internal const string PROP_DEPREFBILLMOPS = "DepRefBillMOPs";

        /// <summary>
        /// Denomination rows use the validator named by the string "MOPDenoRowValidator".
        /// </summary>
        [RowValidator("MOPDenoRowValidator")]
        public DepRefBillCollection.DepRefBillMOPDenoDataTable DepRefBillMOPDenos
        {
            get { return GetProperty(PROP_DEPREFBILLMOPDENOS, _depRefBillMOPDenos, (DepRefBillCollection.DepRefBillMOPDenoDataTable)null); }
        }
        internal const string PROP_DEPREFBILLMOPDENOS = "DepRefBillMOPDenos";

        private bool _insideComputeMOP = false;
        private bool _insideComputeDenominations = false;

        /// <summary>
        /// The ten UDF string properties pass "" as the default argument, and every UDF setter is
        /// private.
        /// </summary>
        public string UDF1
        {
            get { return GetProperty(PROP_UDF1, _UDF1, ""); }
            private set { SetProperty(PROP_UDF1, ref _UDF1, value); }
        }
        internal const string PROP_UDF1 = "UDF1";

        public string UDF2
        {
            get { return GetProperty(PROP_UDF2, _UDF2, ""); }
            private set { SetProperty(PROP_UDF2, ref _UDF2, value); }
        }
        internal const string PROP_UDF2 = "UDF2";

        public string UDF3
        {
            get { return GetProperty(PROP_UDF3, _UDF3, ""); }
            private set { SetProperty(PROP_UDF3, ref _UDF3, value); }
        }
        internal const string PROP_UDF3 = "UDF3";

        public string UDF4
        {
            get { return GetProperty(PROP_UDF4, _UDF4, ""); }
            private set { SetProperty(PROP_UDF4, ref _UDF4, value); }
        }
        internal const string PROP_UDF4 = "UDF4";

        public string UDF5
        {
            get { return GetProperty(PROP_UDF5, _UDF5, ""); }
            private set { SetProperty(PROP_UDF5, ref _UDF5, value); }
        }
        internal const string PROP_UDF5 = "UDF5";

        public string UDF6
        {
            get { return GetProperty<string>(PROP_UDF6, _UDF6, ""); }
            private set { SetProperty(PROP_UDF6, ref _UDF6, value); }
        }
        internal const string PROP_UDF6 = "UDF6";

        public string UDF7
        {
            get { return GetProperty<string>(PROP_UDF7, _UDF7, ""); }
            private set { SetProperty(PROP_UDF7, ref _UDF7, value); }
        }
        internal const string PROP_UDF7 = "UDF7";

        public string UDF8
        {
            get { return GetProperty<string>(PROP_UDF8, _UDF8, ""); }
            private set { SetProperty(PROP_UDF8, ref _UDF8, value); }
        }
        internal const string PROP_UDF8 = "UDF8";

        public string UDF9
        {
            get { return GetProperty<string>(PROP_UDF9, _UDF9, ""); }
            private set { SetProperty(PROP_UDF9, ref _UDF9, value); }
        }
        internal const string PROP_UDF9 = "UDF9";

        public string UDF10
        {
            get { return GetProperty<string>(PROP_UDF10, _UDF10, ""); }
            private set { SetProperty(PROP_UDF10, ref _UDF10, value); }
        }
        internal const string PROP_UDF10 = "UDF10";

        /// <summary>
        /// The numeric and date UDF properties call the two-argument GetProperty&lt;T&gt; with no
        /// explicit default value.
        /// </summary>
        public int? UDFNUM01
        {
            get { return GetProperty<int?>(PROP_UDFNUM01, _UDFNUM01); }
            private set { SetProperty(PROP_UDFNUM01, ref _UDFNUM01, value); }
        }
        internal const string PROP_UDFNUM01 = "UDFNUM01";

        public int? UDFNUM02
        {
            get { return GetProperty<int?>(PROP_UDFNUM02, _UDFNUM02); }
            private set { SetProperty(PROP_UDFNUM02, ref _UDFNUM02, value); }
        }
        internal const string PROP_UDFNUM02 = "UDFNUM02";

        public int? UDFNUM03
        {
            get { return GetProperty<int?>(PROP_UDFNUM03, _UDFNUM03); }
            private set { SetProperty(PROP_UDFNUM03, ref _UDFNUM03, value); }
        }
        internal const string PROP_UDFNUM03 = "UDFNUM03";

        public int? UDFNUM04
        {
            get { return GetProperty<int?>(PROP_UDFNUM04, _UDFNUM04); }
            private set { SetProperty(PROP_UDFNUM04, ref _UDFNUM04, value); }
        }
        internal const string PROP_UDFNUM04 = "UDFNUM04";

        public int? UDFNUM05
        {
            get { return GetProperty<int?>(PROP_UDFNUM05, _UDFNUM05); }
            private set { SetProperty(PROP_UDFNUM05, ref _UDFNUM05, value); }
        }
        internal const string PROP_UDFNUM05 = "UDFNUM05";

        public DateTime? UDFDATE01
        {
            get { return GetProperty<DateTime?>(PROP_UDFDATE01, _UDFDATE01); }
            private set { SetProperty(PROP_UDFDATE01, ref _UDFDATE01, value); }
        }
        internal const string PROP_UDFDATE01 = "UDFDATE01";

        public DateTime? UDFDATE02
        {
            get { return GetProperty<DateTime?>(PROP_UDFDATE02, _UDFDATE02); }
            private set { SetProperty(PROP_UDFDATE02, ref _UDFDATE02, value); }
        }
        internal const string PROP_UDFDATE02 = "UDFDATE02";

        public DateTime? UDFDATE03
        {
            get { return GetProperty<DateTime?>(PROP_UDFDATE03, _UDFDATE03); }
            private set { SetProperty(PROP_UDFDATE03, ref _UDFDATE03, value); }
        }
        internal const string PROP_UDFDATE03 = "UDFDATE03";

        public DateTime? UDFDATE04
        {
            get { return GetProperty<DateTime?>(PROP_UDFDATE04, _UDFDATE04); }
            private set { SetProperty(PROP_UDFDATE04, ref _UDFDATE04, value); }
        }
        internal const string PROP_UDFDATE04 = "UDFDATE04";

        public DateTime? UDFDATE05
        {
            get { return GetProperty<DateTime?>(PROP_UDFDATE05, _UDFDATE05); }
            private set { SetProperty(PROP_UDFDATE05, ref _UDFDATE05, value); }
        }
        internal const string PROP_UDFDATE05 = "UDFDATE05";

        public POSOrderInfo POSOrder
        {
            get { return GetProperty(PROP_POSORDER, _posOrder, (POSOrderInfo)null); }
            private set { SetProperty(PROP_POSORDER, ref _posOrder, value); }
        }
        internal const string PROP_POSORDER = "POSOrder";

        /// <summary>
        /// The GUID and the Wallet amount, mobile, OTP, reference and response properties use
        /// literal key strings rather than PROP_ constants, so anything matching on their names
        /// must use these literals.
        /// </summary>
        public string GUID
        {
            get { return GetProperty("GUID", this._GUID, ""); }
            set { SetProperty("GUID", ref this._GUID, value); }
        }

        public decimal WalletAmount
        {
            get { return GetProperty("WalletAmount", _walletAmt, 0M); }
            private set { SetProperty("WalletAmount", ref _walletAmt, value); }
        }

        public string WalletMobile
        {
            get { return GetProperty("WalletMobile", _walletMobileNumber, ""); }
            set { SetProperty("WalletMobile", ref _walletMobileNumber, value); }
        }

        public string WalletOTP
        {
            get { return GetProperty("WalletOTP", _walletOTP, ""); }
            set { SetProperty("WalletOTP", ref _walletOTP, value); }
        }

        public string WalletRefNumber
        {
            get { return GetProperty("WalletRefNumber", _walletRefNumber, ""); }
            set { SetProperty("WalletRefNumber", ref _walletRefNumber, value); }
        }
        public string WalletResponse
        {
            get { return GetProperty("WalletResponse", _walletResponse, ""); }
            set { SetProperty("WalletResponse", ref _walletResponse, value); }
        }

        public string WalletRefundRefNumber
        {
            get { return GetProperty(PROP_WALLETREFUNDREFNUMBER, _walletRefundRefNumber, ""); }
            set { SetProperty(PROP_WALLETREFUNDREFNUMBER, ref _walletRefundRefNumber, value); }
        }
        internal const string PROP_WALLETREFUNDREFNUMBER = "WalletRefundRefNumber";

        public string WalletRefundResponse
        {
            get { return GetProperty(PROP_WALLETREFUNDRESPONSE, _walletRefundResponse, ""); }
            set { SetProperty(PROP_WALLETREFUNDRESPONSE, ref _walletRefundResponse, value); }
        }
        internal const string PROP_WALLETREFUNDRESPONSE = "WalletRefundResponse";

        public int SessionId
        {
            get { return GetProperty(PROP_SESSIONID, _sessionId, 0); }
            set
            {
                SetProperty(PROP_SESSIONID, ref _sessionId, value);

            }
        }
        internal const string PROP_SESSIONID = "SessionId";

        /// <summary>
        /// Empties the global credit note table only when it exists and has rows; any exception is
        /// logged to file and swallowed, so callers such as AssignCustomer carry on.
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
                Logger.LogToFile("DefRef Bill GLOBALCN Error... : " + ex.Message);
            }
        }
        /// <summary>
        /// Tags a customer in one of three ways. With no card, it is assigned as is. With a card
        /// and assignCustomerWithoutCard false, it is assigned and its card reset. With a card and
        /// the flag true, the card must be issued and not expired, then the POS order is removed
        /// and a change is raised.
        /// </summary>
        public void AssignCustomer(CustomerInfo customerInfo, bool assignCustomerWithoutCard)
        {
            // OTP state is cleared first, so it is reset even when the method returns early below.
            _OTPCode = null;
            _OTPAuthorizedBy = null;
            _OTPVerified = false;
            // An empty customer leaves the current Customer untouched, but the OTP fields above
            // are already cleared.
            if (!customerInfo.HasValue)
                return;

            // Checked before ClearCreditNote, so a refused reassignment does not clear credit
            // notes or loyalty benefits.
            if (!String.IsNullOrEmpty(_oldCardNo))
                throw new BLLException(String.Format("Customer is already tagged in this bill, cannot be reassigned."));

            // Credit notes and loyalty benefits tied to the previous customer are cleared before
            // the new one is set.
            ClearCreditNote();
            ClearAllLoyaltyBenefitsFromCurrentBill();

            if (!customerInfo.Card.HasValue)
            {
                Customer = customerInfo;
            }
            else if (!assignCustomerWithoutCard)
            {
                Customer = customerInfo;
                // The card is reset after assignment, so the bill keeps the customer but no card
                // details.
                Customer.Card.Reset();
            }
            else
            {
                CardInfo cardInfo = customerInfo.Card;
                // Only the flag-true branch checks card status and expiry; it uses IsExpired,
                // while CanAssignCustomer compares ValidUpto against the application date.
                if (cardInfo.CardStatus != CardStatus.Issued)
                    throw new BLLException("Only issued card can be tagged.");
                if (customerInfo.Card.IsExpired)
                    throw new CardExpiredException(string.Format("Card '{0}' assigned to this customer is an expired card.",
                        cardInfo.CardNo));

                Customer = customerInfo;
                // Only this branch removes the POS order and raises PROP_CUSTOMER explicitly.
                RemovePOSOrder();
                OnPropertyChanged(PROP_CUSTOMER);
            }
        }

        /// <summary>
        /// Untags the customer unless _oldCardNo is set. Customer and card are reset only when a
        /// customer is present, but OTP state, the POS order and the change notification are
        /// handled in every case that does not throw.
        /// </summary>
        public void RemoveCustomer()
        {
            if (!String.IsNullOrEmpty(_oldCardNo))
                throw new BLLException(string.Format("Customer is already assigned in this deposit / adjustment bill, cannot be removed."));

            if (Customer.HasValue)
            {
                Customer.Reset();
                Customer.Card.Reset();

                ClearAllLoyaltyBenefitsFromCurrentBill();
            }

            _OTPCode = null;
            _OTPAuthorizedBy = null;
            _OTPVerified = false;

            RemovePOSOrder();
            OnPropertyChanged(PROP_CUSTOMER);
        }

        /// <summary>
        /// Returns false for an empty customer and true for a cardless one. A carded customer
        /// passes only with an issued, unexpired card; failures throw rather than return false.
        /// </summary>
        public bool CanAssignCustomer(CustomerInfo customerInfo)
        {
            if (!customerInfo.HasValue)
                return false;

            if (!string.IsNullOrEmpty(_oldCardNo))
                throw new BLLException(string.Format("Customer is already tagged in this GV bill. cannot be assigned."));

            if (!customerInfo.Card.HasValue)
                return true;
            else
            {
                CardInfo cardInfo = customerInfo.Card;
                if (cardInfo.CardStatus != CardStatus.Issued)
                    throw new BLLException("Only issued card can be tagged.");
                // A null ValidUpto fails the `is DateTime` test and skips the expiry check. Since
                // the comparison is strict, a card valid up to today's application date still
                // passes; one that ended the day before throws.
                if (cardInfo.ValidUpto is DateTime && (DateTime)cardInfo.ValidUpto < VeldeBex.AppContext.CurrentDate)
                    throw new CardExpiredException(string.Format("Card no '{0}' is an expired card. cannot be assigned.",
                        cardInfo.CardNo));

                return true;
            }
        }

        /// <summary>
        /// Duplicates a multi-line MOP row right after its source, with amounts, card data and
        /// references cleared. Saved bills may copy only EDC rows, and a DNA row may not be copied
        /// while a POS order is tagged.
        /// </summary>
        public void CopyMOP(int sourcePOSBillMOPId)
        {
            // The filter matches on POSBillMOPId and only the first matching row is used.
            var rows = _depRefBillMOPs.Select("POSBillMOPId = " + sourcePOSBillMOPId);
            if (rows.Length == 0)
                throw new BLLException(string.Format("Invalid POSBillMopId ({0}) specified. No such rows exist.",
                    sourcePOSBillMOPId));

            var sourceRow = (DepRefBillCollection.DepRefBillMOPsRow)rows[0];
            if (sourceRow.AllowMultiLine == 0)
                throw new BLLException(string.Format("This MOP does not support adding additional rows."));

            if (!base.IsNew)  //to issue Denominations can copy regardless of mop type 
            {
                if (sourceRow.MOPType != "EDC")
                    throw new BLLException(string.Format("Only credit card mode of payments can be copied."));
            }

            //debit note adjustment not allowed if pos order is also being used (need pos order for item allocations within pos)
            if (sourceRow.MOPType == "DNA")  //debit note adjust
                if (POSOrder.HasValue)
                    throw new BLLException("'Debit Note Adjusted' mode of payment cannot be added when a POS order is tagged to the current bill.");



            var destRow = _depRefBillMOPs.NewDepRefBillMOPsRow();
            // The copy starts with every column value of the source, POSBillMOPId included, before
            // the fields below are reset and the ids regenerated.
            destRow.ItemArray = sourceRow.ItemArray;

            // The suffix is added once: "Visa" becomes "Visa (Copy)", and copying "Visa (Copy)"
            // keeps the same name.
            if (!destRow.MOPName.EndsWith("(Copy)"))
                destRow.MOPName = destRow.MOPName + " (Copy)";

            //for copy line, set following to 0
            destRow.AdjBaseAmt = 0.00M;
            destRow.BaseAmt = 0.00M;
            destRow.BaseBalance = 0.00M;
            destRow.BaseTender = 0.00M;
            destRow.CCCommAmt = 0M;
            destRow.CCHolderName = "";
            destRow.CCNo = "";
            destRow.CCType = "";
            destRow.CCValidUpto = "";
            destRow.ForexAmt = 0.00M;
            destRow.ForexBalance = 0.00M;
            destRow.ForexTender = 0.00M;
            // Bill, settlement and credit note links are nulled so the copy refers to nothing the
            // source line refers to.
            destRow.SetRefPOSBillIdNull();
            destRow.SetRefPOSBillMOPIdNull();
            destRow.SetPOSStlmIdNull();
            destRow.Tender = 0.00M;
            destRow.SetPOSBillCNIdNull();
            destRow.SetPOSBillCNDataVersionNull();
            destRow.SetCreditNoteCustomerIdNull();
            destRow.SetCreditNoteNumberNull();

            destRow.SetDetailNull();
            // The copy starts as a non-third-party EDC line with no terminal response, card type,
            // bank or bill reference.
            destRow.TPEDC = (int)TPEDC.NonTP;
            destRow.SetTPEDCResponseNull();
            destRow.SetTpEDCCardTypeNull();
            destRow.SetTpEDCBankNameNull();
            destRow.SetTpBillRefNumberNull();
            destRow.RecordType = "C"; //new copy line

            // The index is taken before the insert; a source at index 2 puts the copy at 3 and
            // shifts later rows down by one.
            var sourceRowIndex = _depRefBillMOPs.Rows.IndexOf(sourceRow);

            // The insert runs inside base.BusinessCodeContext, the same scope RemoveMOP uses for
            // its row changes.
            using (base.BusinessCodeContext)
            {
                _depRefBillMOPs.Rows.InsertAt(destRow, sourceRowIndex + 1);
            }
            // Pseudo MOP ids are regenerated after the insert, outside the context.
            GeneratePseudoDepRefBillMOPIds(false);
        }

        /// <summary>
        /// Deletes a MOP line the user added and drops its matching global credit note row. Rows
        /// that disallow multiple lines are refused, as are HO-supplied rows with RecordType "O",
        /// and on saved bills any non-EDC row.
        /// </summary>
        public void RemoveMOP(int POSBillMOPId)
        {
            var rows = _depRefBillMOPs.Select("POSBillMOPId = " + POSBillMOPId);
            if (rows.Length == 0)
                throw new BLLException(string.Format("Invalid POSBillMopId ({0}) specified. No such rows exist.",
                    POSBillMOPId));

            var posBillMOPRow = (DepRefBillCollection.DepRefBillMOPsRow)rows[0];
            if (posBillMOPRow.AllowMultiLine == 0)
                throw new BLLException(string.Format("This Payment Mode does not support multiple lines. Cannot remove."));

            if (posBillMOPRow.RecordType == "O")
                throw new BLLException(string.Format("This Payment Mode is supplied by HO. You can only remove a Payment Mode that you have added here."));

            if (!base.IsNew)  //to issue denominations can remove regardless of mop type 
            {
                if (posBillMOPRow.MOPType != "EDC")
                    throw new BLLException(string.Format("Only credit card mode of payments can be removed."));
            }

            string currentcreditNoteNo = string.Empty;
            // The number is kept only when both GlobalPOSBillCNId and CreditNoteNumber are set,
            // and it is read before the row is removed; otherwise it stays empty.
            if (!posBillMOPRow.IsGlobalPOSBillCNIdNull() && !posBillMOPRow.IsCreditNoteNumberNull())
                currentcreditNoteNo = posBillMOPRow.CreditNoteNumber;

            string globalPOSBillCNId = string.Empty;

            using (base.BusinessCodeContext)
            {
                _depRefBillMOPs.RemoveDepRefBillMOPsRow(posBillMOPRow);
            }
            // Ids are regenerated right after the removal, before the global credit note lookup.
            GeneratePseudoDepRefBillMOPIds(false);

            using (base.BusinessCodeContext)
            { //remove cn no from GlobalPOSBillCNs table
                // Single quotes are doubled for DataTable filter syntax, so CN'7 becomes 'CN''7';
                // with an empty number the filter looks for GlobalPOSBillCNNo = ''.
                var globalrows = (DepRefBillCollection.GlobalDepRefBillCNRow[])_globalCreditNotesTable.Select("GlobalPOSBillCNNo ='" + (currentcreditNoteNo ?? string.Empty).Replace("'", "''") + "'");
                if (globalrows.Length > 0)
                {
                    globalPOSBillCNId = DBValueToCLRConverter.ToString(globalrows[0]["GlobalPOSBillCNId"], "");
                    _globalCreditNotesTable.RemoveGlobalDepRefBillCNRow(globalrows[0]);
                }
            }
        }

        /// <summary>
        /// Returns MOP entry locked reason, if none is returned then MOP entry not locked.
        /// </summary>
        /// <param name="posBillMOPId">POSBillMOP Id</param>
        public MOPEntryLockedReasons IsMOPLocked(int posBillMOPId)
        {
            // Looks up the row by id, throws if none exists, and passes the first match to the
            // row-based IsMOPLocked overload.
            var mop = (DepRefBillCollection.DepRefBillMOPsRow[])this.DepRefBillMOPs.Select("POSBillMOPId = " + posBillMOPId);
            if (mop.Length == 0)
                throw new BLLException(string.Format("Invalid POSBillMOPId '{0}' supplied.", posBillMOPId));

            return IsMOPLocked(mop[0]);
        }

        /// <summary>
        /// Configuration failures throw: an empty web connection string, or a failed SessionManager
        /// check. Only a failed connection Open returns false, with the exception message in
        /// failureReason; true means a connection was opened and then closed by the using block.
        /// </summary>
        public bool CanConnectWeb(out string failureReason)
        {
            bool result = false;
            failureReason = string.Empty;
            // Only an empty string trips this check; any other value goes on to
            // ValidateWebDBConnection.
            if (VeldeBex.AppContext.WebConnectionString == "")
                throw new BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Loyalty_WebDB_Configuration_Check")));
            if (!SessionManager.ValidateWebDBConnection(out failureReason))
                throw new BLLException(failureReason);
            else
            {
                Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase db = null;
                try
                {
                    // The Enterprise Library SqlDatabase is built on the same web connection
                    // string and used only to open a test connection.
                    db = new Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase(VeldeBex.AppContext.WebConnectionString);
                    using (DbConnection con = db.CreateConnection())
                    {
                        con.Open();
                        result = true;
                    }
                }
                catch (Exception ex)
                {
                    result = false;
                    failureReason = ex.Message;
                }
            }
            return result;
        }


        /// <summary>
        /// Returns the Tender of the first row with the given id, and only for EDC rows; a missing
        /// row or another MOP type throws.
        /// </summary>
        public decimal GetCreditCardTenderValue(int posBillMOPId)
        {
            var rows = (DepRefBillCollection.DepRefBillMOPsRow[])_depRefBillMOPs.Select("POSBillMOPId = " + posBillMOPId);
            if (rows.Length == 0)
                throw new BLLException("Invalid mop id specified.");
            if (rows[0].MOPType != "EDC")
                throw new BLLException("Selected mode of payment is not of type credit card.");

            return rows[0].Tender;
        }

        private long _timestamp;

        private int _posBillMOPId;
        private string _mDiscountProcess;
        private string _issuedCRNoteNo;
        private string _issuedDNNoteNo;
        private int _noOfPrints;
        private decimal _adjustedAmt;
        private BalanceStatus _billBalanceStatus;
        private decimal _collectionAmt;
        private decimal _balance;
        /// <summary>
        /// Filled in Initialize from the CreditCardDigitsToCapture policy; null when that value is
        /// not an int.
        /// </summary>
        private int? _cardNoDigitsToCapture;

        private DepRefBillCollection.DepRefBillMOPsDataTable _depRefBillMOPs;
        private DepRefBillCollection.DepRefBillMOPDenoDataTable _depRefBillMOPDenos;

        #region GlobalCN
        /// <summary>
        /// State for global credit notes; the table starts null and is created in Initialize, which
        /// is why ClearCreditNote checks for null.
        /// </summary>
        private string _globalPOSBillCNId = string.Empty;
        private string _globalPOSBillCNNo = string.Empty;
        private int _isGlobalCN = 0;
        private int _depRefBillCNId = 0;
        private bool _isGlobalPOSBillUpdatedInWeb = false;
        private bool _isCreditNoteTagged = false;
        private bool _isDebitNoteTagged = false;
        private DepRefBillCollection.GlobalDepRefBillCNDataTable _globalCreditNotesTable = null;
        #endregion GlobalCN

        private string _UDF1 = "";
        private string _UDF2 = "";
        private string _UDF3 = "";
        private string _UDF4 = "";
        private string _UDF5 = "";
        private string _UDF6 = "";
        private string _UDF7 = "";
        private string _UDF8 = "";
        private string _UDF9 = "";
        private string _UDF10 = "";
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
        /// Internal, so code elsewhere in the assembly can read and set these credit and debit note
        /// flags.
        /// </summary>
        internal bool _canIssueCreditNote;
        internal bool _creditNoteDocSchemeAvailable;
        internal bool _canIssueDebitNote;
        internal bool _debitNoteDocSchemeAvailable;

        /// <summary>
        /// These three generators are also held, in this order, in _docgenerator.
        /// </summary>
        private IDocNumberGenerator _billDocNumberGenerator;
        private IDocNumberGenerator _creditNoteDocNumberGenerator;
        private IDocNumberGenerator _debitNoteDocNumberGenerator;

        private int _creatorId;
        private string _creatorName;
        private DateTime _createdOn;
        private int _modifierId;
        private string _modifierName;
        private DateTime _modifiedOn;

        private POSOrderInfo _posOrder;

        private MyStoreInfo _myStore;
        /// <summary>
        /// AssignCustomer and RemoveCustomer reset all three OTP fields together.
        /// </summary>
        private int? _OTPCode;
        private int? _OTPAuthorizedBy;
        private bool _OTPVerified;

        private decimal _walletAmt;

        /// <summary>
        /// Public field, set to null in Initialize.
        /// </summary>
        public POS.Terminal.Business.POSSessionInfo _currentSession;
        private int _sessionId;
        private int? _docSchemeId;

        /// <summary>
        /// Filled in Initialize with the bill, credit note and debit note generators in that order.
        /// </summary>
        private List<IDocNumberGenerator> _docgenerator;
    }
}
