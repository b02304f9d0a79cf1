/*
 * Loads one saved point-of-sale bill into an editable business object, lets a user change a
 * limited set of its values, and writes them back through the data access component. Get_Data runs
 * three queries with one filter and hands the results to Load. Load fills the header fields,
 * items, payment (MOP) rows and denominations, then calls ComputeMOP to derive paid, due and
 * change amounts. Edits to payment and denomination rows come back through Collection_RowChanged,
 * which recomputes totals behind re-entry flags. Save_Data recomputes loyalty points, checks sales
 * person, return reason and cash policies, and saves. Once a settlement id exists, most edits are
 * refused.
 */
using System;
using System.Data;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Security.Business;
using IXLEDEX.Common;
using NPOS.Types;
using NPOS.Types.GST;
using NPOS.Types.Customer;
using NPOS.Types.SalesPerson;
using NPOS.Types.Reason;
using NPOS.Types.Terminal;
using NPOS.Types.POSBillModification;
using IXLEDEX.POSBillModification.Business.Loyalty;
using IXLEDEX.POSBillModification.Business.Validators;
using System.Text.RegularExpressions;
using NPOS.Types.MyStore;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.POSBillModification.Business {
    [InvoiceValidator]
    [PessimisticEdit]
    public class POSBillModificationModel : RootBusinessObjectBase, IPOSBillModificationModel {
        // Members
        private int _billId;
        private string _billNo;
        private DateTime _billDate;

        private int _terminalId;
        private string _terminalName;
        private int _sessionId;

        private int _cashierId;
        private string _cashierName;

        private CustomerInfo _customer;

        private decimal _billGross;
        private decimal _billDiscount;
        private decimal _netSale;

        private decimal _roundOffInBill;
        private decimal _exTaxAmt;

        private decimal _netPayable;
        /// <summary>
        /// Paid amount computed in Load from the stored payment rows, before ComputeMOP replaces
        /// PaidAmt. Nothing in this class changes it afterwards, and being internal it is visible
        /// to the rest of the assembly.
        /// </summary>
        internal decimal _oldpaidAmt;

        private decimal _paidAmtInBaseCurrency;
        private decimal _changeRefundAmt;

        private decimal _promoAmt;
        private string _promoCode;
        private string _promotionClearStatus;

        /// <summary>
        /// True while ComputeMOP runs, and during the cash-limit check in Save_Data.
        /// Collection_RowChanged skips ComputeMOP while it is set, because ComputeMOP writes to the
        /// same payment rows whose changes arrive in that handler.
        /// </summary>
        private bool _insideComputeMOP;
        /// <summary>
        /// Re-entry guard for the EDC card-field and commission writes in Collection_RowChanged.
        /// Those writes change the row again and would otherwise repeat that block.
        /// </summary>
        private bool _updatingMOPs;
        /// <summary>
        /// Re-entry guard for the denomination branch of Collection_RowChanged, which writes
        /// DenoAmt and other columns on the very row whose change it is handling.
        /// </summary>
        private bool _insideComputeDenominations;
        /// <summary>
        /// Both start false in Initialize. BuildAllMOPMergedPOSBillMOPDataTable sets them true when
        /// a loaded payment row carries a credit or debit note whose details are found.
        /// </summary>
        bool _isCreditNoteTagged;
        bool _isDebitNoteTagged;

        // Audit Tracking
        private int _creatorId;
        private string _creatorName;
        private DateTime _createdOn;
        private int _modifierId;
        private string _modifierName;
        private DateTime _modifiedOn;
        private long _timestamp;

        private POSModifiableBillCollection.POSBillItemsDataTable _posBillItems;
        private POSModifiableBillCollection.POSBillMOPsDataTable _posBillMOPs;
        private IPOSBillModificationDataAccess _DAL;
        private BalanceStatus _billBalanceStatus;
        private POSModifiableBillCollection.POSBillMOPDenosDataTable _posBillMOPDenos;

        /// <summary>
        /// Raised just before payment rows are rebuilt in Load and lowered in the finally block of
        /// BuildAllMOPMergedPOSBillMOPDataTable, so it is false again even when the rebuild throws.
        /// </summary>
        private bool _insideLoad = false;
        /// <summary>
        /// Loyalty card number stored on the bill at load time. A non-empty value makes
        /// AssignCustomer and RemoveCustomer refuse, and an empty one makes Load reset the fetched
        /// customer's card.
        /// </summary>
        public string _oldCardNo = string.Empty;
        /// <summary>
        /// Module code passed to the rights reader in all three authorization methods to get the
        /// roles allowed to view or edit.
        /// </summary>
        private const string ModuleShortCode = "POSBillModification";

        /// <summary>
        /// Read once in Initialize from the AllowCustomerAddAfterStlm policy. It lets
        /// AssignCustomer work on a settled bill and keeps the instance from being marked
        /// read-only.
        /// </summary>
        private bool _isCustomerTaggingAllowedAfterSettlement = false;

        /// <summary>
        /// Set in Load from whether the data layer has a settlement id for the bill. While it is
        /// true, most editing methods throw and AllowColumnValueChangeExtended refuses payment and
        /// denomination edits.
        /// </summary>
        private bool _isSettledBill = false;
        /// <summary>
        /// Set by AssignCustomer when the bill had no customer or a different one, and cleared at
        /// the end of Load.
        /// </summary>
        private bool _isCustomerNewlyAssigned = false;
        /// <summary>
        /// Set in Load from the ThirdPartyLoyalty policy text. When true, AssignCustomer and
        /// RemoveCustomer throw instead of changing the customer.
        /// </summary>
        private bool _isEasyRewardsIntegrated = false;
        private bool _isEMRIntegrated = false;

        /// <summary>
        /// Created in Initialize and used only by ResolvePointBenefit to turn the selected items
        /// and the card's point benefit into an earned-points figure.
        /// </summary>
        private LoyaltyPointBenefitResolver _loyaltyPointsResolver;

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
        private string _remarks;
        private string _MOPShortCode;
        private string _tradegroupId;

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
        private TradeGroupInfo _tradeGroupInfo;
        /// <summary>
        /// Backing field of DueAmount, set only by ComputeMOP. Unlike the other amounts it is not
        /// read through GetProperty.
        /// </summary>
        private decimal _dueAmt;

        /// <summary>
        /// Set by BuildAllMOPMergedPOSBillMOPDataTable, together with the tagged flags, when a
        /// credit or debit note is found on a loaded payment row. Internal, so other code in the
        /// assembly can read it.
        /// </summary>
        internal bool _saveAsCreditNote;
        internal bool _saveAsDebitNote;
        
        /// <summary>
        /// Loaded from the bill header, then replaced by ResolvePointBenefit,
        /// ClearAllBenefitsFromCurrentBill and the rounding steps in Save_Data.
        /// </summary>
        private decimal? _LPPointsEarned;
        private string _GSTDocNo;
        private string _guid;
        /// <summary>
        /// Store details read in Initialize. AssignCustomer compares its GST state code with the
        /// customer's, and Save_Data sends its GSTIN and state code when it has a value.
        /// </summary>
        private MyStoreInfo _storeInfo;




        #region "Initialization"
        /// <summary>
        /// Base-class setup hook, run before any bill is loaded. It resolves the data access
        /// component through Unity, creates the item, payment and denomination tables that Load
        /// fills, and reads store info and the after-settlement tagging policy.
        /// </summary>
        protected override void Initialize() {
            // Data access component initialization
            _DAL = Unity.Instance.Resolve<IPOSBillModificationDataAccess>();

            _posBillItems = new POSModifiableBillCollection.POSBillItemsDataTable();
            _posBillMOPs = new POSModifiableBillCollection.POSBillMOPsDataTable();
            _posBillMOPDenos = new POSModifiableBillCollection.POSBillMOPDenosDataTable();

            // Registers these item columns for automatic rounding to 2 decimal places. Load calls
            // PerformAutoRoundOffAll on the item table once its rows are in place.
            AddAutoRoundOffToColumn(_posBillItems.BasicAmtColumn, 2);
            AddAutoRoundOffToColumn(_posBillItems.MRPAmtColumn, 2);
            AddAutoRoundOffToColumn(_posBillItems.PromoAmtColumn, 2);
            AddAutoRoundOffToColumn(_posBillItems.SalePriceColumn, 2);
            AddAutoRoundOffToColumn(_posBillItems.GrossAmtColumn, 2);
            AddAutoRoundOffToColumn(_posBillItems.IDiscountAmtColumn, 2);
            AddAutoRoundOffToColumn(_posBillItems.MDiscountAmtColumn, 2);
            AddAutoRoundOffToColumn(_posBillItems.IGrossAmtColumn, 2);
            AddAutoRoundOffToColumn(_posBillItems.DiscountAmtColumn, 2);
            AddAutoRoundOffToColumn(_posBillItems.NetAmtColumn, 2);
            AddAutoRoundOffToColumn(_posBillItems.TaxAmtColumn, 2);
            AddAutoRoundOffToColumn(_posBillItems.TaxableAmtColumn, 2);
            AddAutoRoundOffToColumn(_posBillItems.ESPColumn, 2);

            _storeInfo = MyStoreInfo .Get();
            _isCreditNoteTagged= false;
            _isDebitNoteTagged = false;
            _loyaltyPointsResolver = new LoyaltyPointBenefitResolver();
            _isCustomerTaggingAllowedAfterSettlement = DBValueToCLRConverter.ToBoolean(PolicySettingReader.Read("AllowCustomerAddAfterStlm"));
        }

        protected override void OnDispose() {
            base.OnDispose();
        }
        #endregion


        #region "Properties"
        /// <summary>
        /// Read-only properties. Each passes GetProperty the property name, its backing field and a
        /// default, and their fields are written only in Load.
        /// </summary>
        public int POSBillId { get { return GetProperty("POSBillId", _billId, 0); } }
        public string BillNo { get { return GetProperty("BillNo", _billNo, ""); } }
        public string GSTDocNo { get { return GetProperty("GSTDocNo", _GSTDocNo, ""); } }

        public DateTime BillDate { get { return GetProperty("BiilDate", _billDate, DateTime.Now); } }

        public int TerminalId { get { return GetProperty("TerminalId", _terminalId, 0); } }
        public string TerminalName { get { return GetProperty("TerminalName", _terminalName, ""); } }

        public int SessionId { get { return GetProperty("SessionId", _sessionId, 0); } }

        public int CashierId { get { return GetProperty("CashierId", _cashierId, 0); } }
        public string CashierName { get { return GetProperty("CashierName", _cashierName, ""); } }

        /// <summary>
        /// The private setter is used by AssignCustomer. RemoveCustomer and Load change the
        /// customer object without it.
        /// </summary>
        public CustomerInfo Customer { get { return GetProperty("Customer", _customer, null); } private set { SetProperty("Customer", ref _customer, value); } }

        public decimal BillGross { get { return GetProperty("BillGross", _billGross, 0.00m); } }
        public decimal BillDiscount { get { return GetProperty("BillDiscount", _billDiscount, 0.00m); } }
        public decimal NetSale { get { return GetProperty("NetSale", _netSale, 0.00m); } }

        public decimal RoundOffInBill { get { return GetProperty("RoundOffInBill", _roundOffInBill, 0.00m); } }
        public decimal ExTaxAmt { get { return GetProperty("ExTaxAmt", _exTaxAmt, 0.00m); } }

        public decimal NetPayable { get { return GetProperty("NetPayable", _netPayable, 0.00m); } }
        /// <summary>
        /// Plain field property that does not use GetProperty. ComputeMOP sets it to NetPayable
        /// minus PaidAmt, floored at zero.
        /// </summary>
        public decimal DueAmount { get { return _dueAmt; } private set { _dueAmt = value; } }
        /// <summary>
        /// Starts in Load as the sum of BaseTender over rows other than DNI and CNI. ComputeMOP
        /// then overwrites it with the sum of BaseAmt over all payment rows.
        /// </summary>
        public decimal PaidAmt { get { return GetProperty("PaidAmt", _paidAmtInBaseCurrency, 0.00m); } private set { SetProperty("PaidAmt", ref _paidAmtInBaseCurrency, value); } }

        public decimal PromoAmt { get { return GetProperty("PromoAmt", _promoAmt, 0.00m); } private set { SetProperty("PromoAmt", ref _promoAmt, value); } }

        public decimal ChangeRefundAmt { get { return GetProperty("ChangeRefundAmt", _changeRefundAmt, 0.00m); } private set { SetProperty("ChangeRefundAmt", ref _changeRefundAmt, value); } }

        public POSModifiableBillCollection.POSBillItemsDataTable POSBillItems { get { return GetProperty("POSBillItems", _posBillItems, null); } }
        /// <summary>
        /// The attribute names MOPRowValidator, the method below that rejects negative tenders
        /// where the payment mode does not allow them. The columns roles may edit are granted one
        /// by one in AddMemberAuthorizationRulesForType.
        /// </summary>
        [RowValidator("MOPRowValidator")]
        [DefaultColumnAuthorizationMode(CollectionColumnAuthorizationMode.None)]
        public POSModifiableBillCollection.POSBillMOPsDataTable POSBillMOPs { get { return GetProperty("POSBillMOPs", _posBillMOPs, null); } }

        public string PromoCode { get { return GetProperty("PromoCode", _promoCode, ""); } private set { SetProperty("PromoCode", ref _promoCode, value); } }
        public string PromotionClearStatus { get { return GetProperty("PromotionClearStatus", _promotionClearStatus, ""); } }

        /// <summary>
        /// Chosen by ComputeMOP from the payment rows: CreditNote, DebitNote, Refund, Balance or
        /// Zero.
        /// </summary>
        public BalanceStatus BillBalanceStatus { get { return GetProperty("BillBalanceStatus", _billBalanceStatus, BalanceStatus.None); } private set { SetProperty("BillBalanceStatus", ref _billBalanceStatus, value); } }

        public POSModifiableBillCollection.POSBillMOPDenosDataTable POSBillMOPDenos { get { return GetProperty("POSBillMOPDenos", _posBillMOPDenos, null); } }
        /// <summary>
        /// Null when the header column was null and no resolution has happened.
        /// ClearAllBenefitsFromCurrentBill sets it to 0 rather than null.
        /// </summary>
        public decimal? LPPointsEarned { get { return GetProperty("LPPointsEarned", _LPPointsEarned, null); } private set { SetProperty("LPPointsEarned", ref _LPPointsEarned, value); } }
        
        /// <summary>
        /// Ten string, five integer and five date user-defined fields. They are filled by Load from
        /// the header, exchanged with callers through GetUDFCurrentValues and SetUDFValues, and
        /// written by Save_Data.
        /// </summary>
        public string UDF1 { get { return GetProperty("UDF1", _UDF1, ""); } private set { SetProperty("UDF1", ref _UDF1, value); } }
        public string UDF2 { get { return GetProperty("UDF2", _UDF2, ""); } private set { SetProperty("UDF2", ref _UDF2, value); } }
        public string UDF3 { get { return GetProperty("UDF3", _UDF3, ""); } private set { SetProperty("UDF3", ref _UDF3, value); } }
        public string UDF4 { get { return GetProperty("UDF4", _UDF4, ""); } private set { SetProperty("UDF4", ref _UDF4, value); } }
        public string UDF5 { get { return GetProperty("UDF5", _UDF5, ""); } private set { SetProperty("UDF5", ref _UDF5, value); } }
        public string UDF6 { get { return GetProperty("UDF6", _UDF6, ""); } private set { SetProperty("UDF6", ref _UDF6, value); } }
        public string UDF7 { get { return GetProperty("UDF7", _UDF7, ""); } private set { SetProperty("UDF7", ref _UDF7, value); } }
        public string UDF8 { get { return GetProperty("UDF8", _UDF8, ""); } private set { SetProperty("UDF8", ref _UDF8, value); } }
        public string UDF9 { get { return GetProperty("UDF9", _UDF9, ""); } private set { SetProperty("UDF9", ref _UDF9, value); } }
        public string UDF10 { get { return GetProperty("UDF10", _UDF10, ""); } private set { SetProperty("UDF10", ref _UDF10, value); } }
        public int? UDFNUM01 { get { return GetProperty<int?>("UDFNUM01", _UDFNUM01, 0); } private set { SetProperty("UDFNUM01", ref _UDFNUM01, value); } }
        public int? UDFNUM02 { get { return GetProperty("UDFNUM02", _UDFNUM02, null); } private set { SetProperty("UDFNUM02", ref _UDFNUM02, value); } }
        public int? UDFNUM03 { get { return GetProperty("UDFNUM03", _UDFNUM03, null); } private set { SetProperty("UDFNUM03", ref _UDFNUM03, value); } }
        public int? UDFNUM04 { get { return GetProperty("UDFNUM04", _UDFNUM04, null); } private set { SetProperty("UDFNUM04", ref _UDFNUM04, value); } }
        public int? UDFNUM05 { get { return GetProperty("UDFNUM05", _UDFNUM05, null); } private set { SetProperty("UDFNUM5", ref _UDFNUM05, value); } }
        public DateTime? UDFDATE01 { get { return GetProperty("UDFDATE01", _UDFDATE01, null); } private set { SetProperty("UDFDATE01", ref _UDFDATE01, value); } }
        public DateTime? UDFDATE02 { get { return GetProperty("UDFDATE02", _UDFDATE02, null); } private set { SetProperty("UDFDATE02", ref _UDFDATE02, value); } }
        public DateTime? UDFDATE03 { get { return GetProperty("UDFDATE03", _UDFDATE03, null); } private set { SetProperty("UDFDATE03", ref _UDFDATE03, value); } }
        public DateTime? UDFDATE04 { get { return GetProperty("UDFDATE04", _UDFDATE04, null); } private set { SetProperty("UDFDATE04", ref _UDFDATE04, value); } }
        public DateTime? UDFDATE05 { get { return GetProperty("UDFDATE05", _UDFDATE05, null); } private set { SetProperty("UDFDATE05", ref _UDFDATE05, value); } }
        /// <summary>
        /// Publicly settable, unlike most header values, and saved by Save_Data with the rest of
        /// the header.
        /// </summary>
        public string Remarks { get { return GetProperty("Remarks", _remarks, ""); } set { SetProperty("Remarks", ref _remarks, value); } }
        public bool IsSettledBill { get { return GetProperty("IsSettled", _isSettledBill, true); } private set { SetProperty("IsSettled", ref _isSettledBill, value); } }
        /// <summary>
        /// Lets callers see whether AssignCustomer put a different customer on the bill since the
        /// last Load.
        /// </summary>
        public bool IsCustomerNewlyAssigned { get { return GetProperty("IsCustomerNewlyAssigned", _isCustomerNewlyAssigned, false); } private set { SetProperty("IsCustomerNewlyAssigned", ref _isCustomerNewlyAssigned, value); } }
        public bool IsEasyRewardsIntegrated { get { return GetProperty("IsEasyRewardsIntegrated", _isEasyRewardsIntegrated, false); } }
        /// <summary>
        /// The setter writes the field directly, without SetProperty.
        /// AllowColumnValueChangeExtended compares this value with one read from a config file to
        /// decide whether voucher denominations are locked.
        /// </summary>
        public string MOPShortCode { get { return GetProperty("MOPShortCode", _MOPShortCode, ""); } set{ _MOPShortCode = value;} }

        /// <summary>
        /// Loaded from the TradeGroupID column, with "1" when it is null. AssignCustomer refuses
        /// any customer whose GST state would give a different trade group id.
        /// </summary>
        public TradeGroupInfo TradeGroup { get { return GetProperty("TradeGroup", _tradeGroupInfo, null); } private set { SetProperty("TradeGroup", ref _tradeGroupInfo, value); } }
        public string GUID { get { return GetProperty("GUID", _guid, ""); } }

        #endregion

        #region "Methods"

        
        /// <summary>
        /// Assigns customer information to the sale. If no customer info or an empty 
        /// instance is passed, nothing is changed. Customer will be 
        /// assigned but no benefit will be taggged at this stage.
        /// </summary>
        /// <param name="customerInfo"></param>
        public void AssignCustomer(CustomerInfo customerInfo, bool assignCustomerWithCard) {
            // The integration checks run before the empty-customer return, so with either flag set
            // even an empty customer info throws.
            if (_isEasyRewardsIntegrated == true) { throw new BLLException("Customer can not be modified when 'EasyRewardz' is enabled"); }
            if (_isEMRIntegrated == true) { throw new BLLException("Customer can not be modified when 'EMR' is enabled"); }

            if (!customerInfo.HasValue) return;

            // Raised here, ahead of the checks below, whenever the bill had no customer or the ids
            // differ.
            if (!Customer.HasValue || Customer.CustomerId != customerInfo.CustomerId) _isCustomerNewlyAssigned = true;

            // A card saved on the loaded bill fixes its customer: no reassignment is accepted,
            // even to the same customer id.
            if (!string.IsNullOrEmpty(_oldCardNo)) { throw new BLLException(string.Format("Customer is already tagged in this bill, cannot be reassigned.")); }
            // With a customer already on the bill, any credit note row (CNI issued or CNR
            // adjusted) with a non-zero BaseAmt ties the bill to that customer.
            if (Customer.HasValue){
                if (_posBillMOPs.Rows.Count > 0){
                       if (_posBillMOPs.Select("MOPType = 'CNI' AND BaseAmt <> 0").Length != 0){
                         throw new BLLException(string.Format("Credit note was issued in this bill, customer cannot be reassigned."));
                       }
                    if (_posBillMOPs.Select("MOPType = 'CNR' AND BaseAmt <> 0").Length != 0){
                        throw new BLLException(string.Format("Credit note was adjusted in this bill, customer cannot be reassigned."));
                    }
                }
            }


            // Trade group "1" is used when either GST state code is empty or both match. Differing
            // codes use the id TradeGroupInfo returns for "2". The bill's loaded trade group must
            // equal the result, so a bill in group "1" rejects a customer whose state code is set
            // and differs from the store's.
            string currentTradeGroupId = "1";
            if (!string.IsNullOrEmpty(_storeInfo.GSTStateCode) && !string.IsNullOrEmpty(customerInfo.GSTStateCode)) {
                if (_storeInfo.GSTStateCode != customerInfo.GSTStateCode) {
                    currentTradeGroupId = TradeGroupInfo.Get("2").TradeGroupId;
                }
            }

            if (TradeGroup.TradeGroupId != currentTradeGroupId) { throw new BLLException(string.Format("Customer cannot be assigned as trade group is getting changed.")); }

            // No problems if the bill is not settled
            if (_isSettledBill){
                // A settled bill accepts a customer only when the after-settlement policy allows
                // it; otherwise a localized message is thrown.
                if (!_isCustomerTaggingAllowedAfterSettlement) { //policy setting 'AllowCustomerAddAfterStlm'
                    throw new BLLException(String.Format(AppContext.ResourceManager.GetString("POSBillModification_CustomerCanNotBeAssigned")));
                }
            }

            // Three paths. A customer without a card is assigned as is. With a card but
            // assignCustomerWithCard false, the customer is assigned and its card reset. Otherwise
            // the card is validated, earlier benefits are cleared and points are resolved.
            if (customerInfo.Card.HasValue == false) {
                // We have no card info, so we return right away
                // since we cannot do any further checks

                // Set the new customer and return
                Customer = customerInfo;
            }
            else if (assignCustomerWithCard == false) {
                //assignCustomerWithCard = false means customer card should not be tagged
                // even if card is available with the customer

                // Set the new customer and return
                Customer = customerInfo;

                // Customer info has card, means customer is tagged with card number.
                //reset the card info
                Customer.Card.Reset();
            }
            else {
                // Only a card with status Issued that is not expired passes. Both checks come
                // before any benefit is cleared, so a rejected card leaves the items and the
                // customer unchanged.
                CardInfo currentCard = customerInfo.Card;
                if (currentCard.CardStatus != CardStatus.Issued) {
                    throw new BLLException("Only issued card can be tagged.");
                }

                if (customerInfo.Card.IsExpired == true) {
                    throw new CardExpiredException(string.Format("Card '{0}' assigned to this customer is an expired card.", currentCard.CardNo));
                }

                // Benefits are cleared before the new customer is set, so no item keeps loyalty
                // values from the previous card. Points are then recomputed only when the card has
                // a point benefit.
                ClearAllBenefitsFromCurrentBill();
                // Set the new customer and return
                Customer = customerInfo;

                if (customerInfo.Card.HasValue == true && customerInfo.Card.PointBenefit.HasValue == true) {
                    ResolvePointBenefit();
                }
            }
        }

        public void RemoveCustomer() {
            // A bill without a customer returns before the integration checks, so removing from
            // such a bill does not throw.
            if (Customer.HasValue == false) {
                return;
            }
            if (_isEasyRewardsIntegrated == true) { throw new BLLException("Customer can not be removed when 'EasyRewardz' is enabled"); }
            if (_isEMRIntegrated == true) { throw new BLLException("Customer can not be removed when 'EMR' is enabled"); }

            // As in AssignCustomer, a card number saved on the bill blocks removal.
            if (!string.IsNullOrEmpty(_oldCardNo)) { throw new BLLException(string.Format("Customer is already assigned in this bill, cannot be removed.")); }
            // Only the first CNI row and the first CNR row are read here; a non-zero BaseAmt on
            // either blocks removal.
            if (_posBillMOPs.Rows.Count > 0) {
                if (_posBillMOPs.Select("MOPType = 'CNI'").Length != 0) {
                    DataRow[] mopRows = _posBillMOPs.Select("MOPType = 'CNI'");
                    if (DBValueToCLRConverter.ToDecimal(mopRows[0]["BaseAmt"], decimal.Zero) != decimal.Zero) {
                        throw new BLLException(string.Format("Credit note was issued in this bill, customer cannot be removed."));
                    }
                }
                if (_posBillMOPs.Select("MOPType = 'CNR'").Length != 0) {
                    DataRow[] mopRows = _posBillMOPs.Select("MOPType = 'CNR'");
                    if (DBValueToCLRConverter.ToDecimal(mopRows[0]["BaseAmt"], decimal.Zero) != decimal.Zero) {
                        throw new BLLException(string.Format("Credit note was adjusted in this bill, customer cannot be removed."));
                    }
                }
            }
            // The customer object is reset in place rather than replaced through the setter, then
            // its card. Item loyalty values are then cleared and LPPointsEarned is set to 0.
            Customer.Reset();
            Customer.Card.Reset();

            // Clear all benefit entries
            ClearAllBenefitsFromCurrentBill();
        }


        /// <summary>
        /// Returns true with a reason only when all of these hold: the terminal is not
        /// CRM-integrated, the PANNoMandatoryFromPOSBillValue policy is set, NetPayable is at or
        /// above it, and the given customer is empty or has no PAN. With a threshold of 200000 and
        /// no customer, NetPayable 250000 gives true and 150000 gives false.
        /// </summary>
        public bool IsPANNotProvidedToTaggedCustomer(CustomerInfo customer, out string failureReason) {
            failureReason = string.Empty;
            decimal? policyValueForPANMandatory = null;
            if (!TerminalInfo.Get(_terminalId).IsCRMIntegrated) {
                if (PolicySettingReader.Read("PANNoMandatoryFromPOSBillValue") == null) { 
                    return false;
                }
                // If the policy value converts to null, NetPayable >= null is false in C#, so the
                // method returns false.
                policyValueForPANMandatory = DBValueToCLRConverter.ToNullableDecimal(PolicySettingReader.Read("PANNoMandatoryFromPOSBillValue"));
                if (NetPayable >= policyValueForPANMandatory) {
                    if (!customer.HasValue || (customer.HasValue && string.IsNullOrEmpty(customer.PAN))) {
                        failureReason = "As per the current policy setting, customer (with PAN No.) should be selected in the bill to proceed.";
                        return true;
                    } 
                }
            }
            return false;
        }

        /// <summary>
        /// Same threshold test as above, but it needs a customer on the bill and ignores whether a
        /// PAN is present.
        /// </summary>
        private bool IsBillValueExceedsPolicyValueForMandatoryPAN() {
            decimal? policyValueForPANMandatory = null;
            if (Customer.HasValue == false) {
                return false;
            }
            else {
                if (!TerminalInfo.Get(_terminalId).IsCRMIntegrated) {
                    if (PolicySettingReader.Read("PANNoMandatoryFromPOSBillValue") == null) {
                        return false;
                    }
                    policyValueForPANMandatory = DBValueToCLRConverter.ToNullableDecimal(PolicySettingReader.Read("PANNoMandatoryFromPOSBillValue"));
                    if (NetPayable >= policyValueForPANMandatory) {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Both query a bill by id straight from the data layer, independent of the loaded bill and
        /// its tables. The integer is placed into the filter text.
        /// </summary>
        public DataSet GetBillItems(int billId) {
            return _DAL.GetPOSBillItems(null, new FilterCriteria("POSBillId = " + billId), null);
        }

        public DataSet GetBillMOPs(int billId) {
            return _DAL.GetPOSBillMOPs(null, new FilterCriteria("POSBillId = " + billId), null);
        }

        /// <summary>
        /// Looks up the item by SerialNo and changes only the first match. Guard rejects
        /// non-positive sales person ids before any lookup. The id must resolve through
        /// SalesPersonInfo.Get, or a localized message with the id is thrown.
        /// </summary>
        public void AddItemSalesPerson(int itemSerial, int salesPersonId) {
            Guard.ArgumentMustBePositiveInteger(salesPersonId, "SalesPersonId");
            if (_isSettledBill) { throw new BLLException("Sales person cannot be tagged or untagged at item level if the bill is settled."); }

            POSModifiableBillCollection.POSBillItemsRow[] itemRows = (POSModifiableBillCollection.POSBillItemsRow[])_posBillItems.Select("SerialNo = " + itemSerial);
            if (itemRows.Length == 0) {
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_ItemNotAdded")));
            }

            SalesPersonInfo sp = null;
            sp = SalesPersonInfo.Get(salesPersonId);
            if (sp.HasValue) {
                // Sales person id and name are written together, inside the authorization bypass
                // scope used wherever this class writes item columns itself.
                using (BypassAuthorizationChecks) {
                    itemRows[0].SalesPersonId = sp.SalesPersonId;
                    itemRows[0].SalesPersonName = sp.Name;
                }
            }
            else {
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_InvalidSalesPerson"), salesPersonId));
            }
        }

        /// <summary>
        /// Stores the reason's name text in ReturnReason, not its id. Save_Data later checks that
        /// text when the return-reason policy is on.
        /// </summary>
        public void AddReturnItemReason(int itemSerial, int reasonId) {
            Guard.ArgumentMustBePositiveInteger(reasonId, "reasonId");
            if (_isSettledBill) { throw new BLLException("Sales person cannot be tagged or untagged at item level if the bill is settled."); }

            POSModifiableBillCollection.POSBillItemsRow[] itemRows = (POSModifiableBillCollection.POSBillItemsRow[])_posBillItems.Select("SerialNo = " + itemSerial);
            if (itemRows.Length == 0) {
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_ItemNotAdded")));
            }

            ReasonInfo reasonInfo = null;
            reasonInfo = ReasonInfo.Get(reasonId);
            if (reasonInfo.HasValue) {
                using (BypassAuthorizationChecks)
                    itemRows[0].ReturnReason = reasonInfo.ReasonName;
            }
            else {
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_InvalidReturnReason"), reasonId));
            }
        }

        /// <summary>
        /// Nulls both sales person columns of the first item with this SerialNo. Here Guard checks
        /// the serial number, which must be positive.
        /// </summary>
        public void RemoveSalesPersonFromItem(int itemSerial) {
            Guard.ArgumentMustBePositiveInteger(itemSerial, "SerialNo");
            if (_isSettledBill) { throw new BLLException("Sales person cannot be tagged or untagged at item level if the bill is settled."); }

            POSModifiableBillCollection.POSBillItemsRow[] itemRows = (POSModifiableBillCollection.POSBillItemsRow[])_posBillItems.Select("SerialNo = " + itemSerial);
            if (itemRows.Length == 0) {
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_ItemNotAdded")));
            }

            using (BypassAuthorizationChecks) {
                itemRows[0].SetSalesPersonIdNull();
                itemRows[0].SetSalesPersonNameNull();
            }
        }

        /// <summary>
        /// Nulls ReturnReason on the first matching item. If the return-reason policy is on,
        /// Save_Data will then reject the bill while this item has a negative quantity.
        /// </summary>
        public void RemoveReturnReasonFromItem(int itemSerial) {
            Guard.ArgumentMustBePositiveInteger(itemSerial, "SerialNo");
            if (_isSettledBill) { throw new BLLException("Sales person cannot be tagged or untagged at item level if the bill is settled."); }

            POSModifiableBillCollection.POSBillItemsRow[] itemRows = (POSModifiableBillCollection.POSBillItemsRow[])_posBillItems.Select("SerialNo = " + itemSerial);
            if (itemRows.Length == 0) {
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_ItemNotAdded")));
            }

            using (BypassAuthorizationChecks) {
                itemRows[0].SetReturnReasonNull();
            }
        }

        /// <summary>
        /// Duplicates a payment row for modes with AllowMultiLine set, so one mode can carry
        /// several amounts, then renumbers all payment rows.
        /// </summary>
        public void CopyMOP(int sourcePOSBillMOPId) {
            if (_isSettledBill) { throw new BLLException("Cannot add any mode of payment row if the bill is settled."); }
            DataRow[] sourceRows = _posBillMOPs.Select("POSBillMOPId = " + sourcePOSBillMOPId);
            if (sourceRows.Length == 0) {
                throw new BLLException(string.Format("Invalid POSBillMopId ({0}) specified. No such rows exist.", sourcePOSBillMOPId));
            }

            POSModifiableBillCollection.POSBillMOPsRow sourceMOPRow = (POSModifiableBillCollection.POSBillMOPsRow)sourceRows[0];
            if (sourceMOPRow.AllowMultiLine == 0){
                throw new BLLException(string.Format("This MOP does not support adding additional rows."));
            }

            POSModifiableBillCollection.POSBillMOPsRow newMOPRow = _posBillMOPs.NewPOSBillMOPsRow();
            // Copying ItemArray copies POSBillMOPId too, so the copy shares the source's id until
            // GeneratePseudoPOSBillMOPIds renumbers. " (Copy)" is appended only once, so copying a
            // copy keeps a single suffix.
            newMOPRow.ItemArray = sourceMOPRow.ItemArray;
            if (newMOPRow.MOPName.EndsWith("(Copy)") == false) {
                newMOPRow.MOPName = newMOPRow.MOPName + " (Copy)";
            }
            // Amounts, card data, references, settlement, credit note and detail are cleared, so
            // the new row starts empty and carries none of the source's tender or note links.
            newMOPRow.AdjBaseAmt = 0.00m;
            newMOPRow.BaseAmt = 0.00m;
            newMOPRow.BaseBalance = 0.00m;
            newMOPRow.BaseTender = 0.00m;
            newMOPRow.CCCommAmt = 0m;
            newMOPRow.CCHolderName = "";
            newMOPRow.CCNo = "";
            newMOPRow.CCType = "";
            newMOPRow.CCValidUpto = "";
            newMOPRow.ForexAmt = 0.00m;
            newMOPRow.ForexBalance = 0.00m;
            newMOPRow.ForexTender = 0.00m;
            newMOPRow.SetRefPOSBillIdNull();
            newMOPRow.SetRefPOSBillMOPIdNull();
            newMOPRow.SetPOSStlmIdNull();
            newMOPRow.Tender = 0.00m;
            newMOPRow.SetPOSBillCNIdNull();
            newMOPRow.SetPOSBillCNDataVersionNull();
            newMOPRow.SetCreditNoteCustomerIdNull();
            newMOPRow.SetDetailNull();
            // RemoveMOP refuses rows with RecordType "O", so marking the copy "C" keeps it
            // removable.
            newMOPRow.RecordType = "C";
            // The copy goes just below its source. Copying the third of five rows (index 2) puts
            // it at index 3. Renumbering then gives the copy id 4 and moves the old ids 4 and 5 to
            // 5 and 6, carrying their denominations along.
            int sourceRowIndex = _posBillMOPs.Rows.IndexOf(sourceMOPRow);
            using (BusinessCodeContext) {
                _posBillMOPs.Rows.InsertAt(newMOPRow, sourceRowIndex + 1);
            }
            GeneratePseudoPOSBillMOPIds(false);
        }

        public void RemoveMOP(int POSBillMOPId) {
            // A row is removable only when its mode allows multiple lines and it is not marked
            // "O". A linked credit note lock is released first, then the row is removed and ids
            // are renumbered.
            if (_isSettledBill) { throw new BLLException("Cannot remove any mode of payment row if the bill is settled."); }
            DataRow[] rowsToDelete = _posBillMOPs.Select("POSBillMOPId = " + POSBillMOPId);
            if (rowsToDelete.Length == 0) {
                throw new BLLException(string.Format("Invalid POSBillMopId ({0}) specified. No such rows exist.", POSBillMOPId));
            }
            POSModifiableBillCollection.POSBillMOPsRow mopRowToDelete = (POSModifiableBillCollection.POSBillMOPsRow)rowsToDelete[0];
            if (mopRowToDelete.AllowMultiLine == 0) {
                throw new BLLException(string.Format("This Payment Mode does not support multiple lines. Cannot remove."));
            }
            if (mopRowToDelete.RecordType == "O") {
                throw new BLLException(string.Format("This Payment Mode is supplied by HO. You can only remove a Payment Mode that you have added here."));
            }
            using (BusinessCodeContext) {
                if (!mopRowToDelete.IsPOSBillCNIdNull()) {
                    // The signature is the enum name joined to the credit note id, for example
                    // "CreditNote_12" for id 12. Get_LockDetail uses the same shape for the bill
                    // itself.
                    string creditNoteLockSignature = LockedDocumentTypes.CreditNote + "_" + mopRowToDelete.POSBillCNId;
                    this.Unlock(creditNoteLockSignature);
                }

                _posBillMOPs.RemovePOSBillMOPsRow(mopRowToDelete);
            }
            GeneratePseudoPOSBillMOPIds(false);
        }

        /// <summary>
        /// Builds display text by payment type: card number and validity for EDC, note number and
        /// dd/MM/yyyy date for CNI, CNR, DNI and DNA, and token, redemption time and points for
        /// RED. Id 0 and any other type return an empty string, and a missing date falls back to
        /// the number alone.
        /// </summary>
        public string GetMOPDetail(int posBillMOPId) {
            string mopDetail = string.Empty;
            if (posBillMOPId == 0) 
                return string.Empty;
            POSModifiableBillCollection.POSBillMOPsRow[] mops = (POSModifiableBillCollection.POSBillMOPsRow[])_posBillMOPs.Select("POSBillMOPId = " + posBillMOPId);
            POSModifiableBillCollection.POSBillMOPsRow currentMop = mops[0];
            if (currentMop.MOPType == "EDC"){
                if (!currentMop.IsCCNoNull() && !currentMop.IsCCValidUptoNull())
                    mopDetail = "Credit Card No.: " + currentMop.CCNo + Environment.NewLine + "ValidUpto: " + currentMop.CCValidUpto.ToString();
                else if (!currentMop.IsCCNoNull())
                    mopDetail = "Credit Card No.: " + currentMop.CCNo;
            }
            if (currentMop.MOPType == "CNI") {
                if (!currentMop.IsCNNoNull() && !currentMop.IsCNDateNull())
                    mopDetail = "Credit note No.:" + currentMop.CNNo + Environment.NewLine + "Date: " + currentMop.CNDate.ToString("dd/MM/yyyy");
                else if (!currentMop.IsCNNoNull())
                    mopDetail = "Credit note No.:" + currentMop.CNNo;
            }
            if (currentMop.MOPType == "CNR") {
                if (!currentMop.IsCNNoNull() && !currentMop.IsCNDateNull())
                    mopDetail = "Credit note No.:" + currentMop.CNNo + Environment.NewLine + "Date: " + currentMop.CNDate.ToString("dd/MM/yyyy");
                else if (!currentMop.IsCNNoNull())
                    mopDetail = "Credit note No.:" + currentMop.CNNo;
            }
            if (currentMop.MOPType == "DNI")
            {
                if (!currentMop.IsDNNoNull() && !currentMop.IsDNDateNull())
                    mopDetail = "Debit note No.:" + currentMop.DNNo + Environment.NewLine + "Date: " + currentMop.DNDate.ToString("dd/MM/yyyy");
                else if (!currentMop.IsDNNoNull())
                    mopDetail = "Debit note No.:" + currentMop.DNNo;
            }
            if (currentMop.MOPType == "DNA")
            {
                if (!currentMop.IsDNNoNull() && !currentMop.IsDNDateNull())
                    mopDetail = "Debit note No.:" + currentMop.DNNo + Environment.NewLine + "Date: " + currentMop.DNDate.ToString("dd/MM/yyyy");
                else if (!currentMop.IsDNNoNull())
                    mopDetail = "Debit note No.:" + currentMop.DNNo;
            }
            if (currentMop.MOPType == "RED") {
                if (!currentMop.IsLPRedemptionTokenIdNull() && !currentMop.IsRedeemOnNull())
                    mopDetail = "Redemption token no.: " + currentMop.TokenNo + Environment.NewLine +
                                "Redeemed on: " + currentMop.RedeemOn.ToString() + Environment.NewLine +
                                "Points redeemed: " + currentMop.RedeemPoint;
                else if (!currentMop.IsLPRedemptionTokenIdNull())
                    mopDetail = "Redemption token no.: " + currentMop.TokenNo;
            }
            return mopDetail;
        }

        /// <summary>
        /// Clears number, units, per-unit value and description on every denomination row of one
        /// payment row. Gift voucher (GVH) rows are refused first, then any change on a settled
        /// bill.
        /// </summary>
        public void ClearMOPDenominations(int posBillMOPId) {
            POSModifiableBillCollection.POSBillMOPsRow[] mops = (POSModifiableBillCollection.POSBillMOPsRow[])_posBillMOPs.Select("POSBillMOPId = " + posBillMOPId);
            if (mops[0].MOPType == "GVH") { throw new BLLException("Gift voucher(s) cannot be cleared."); }
            if (_isSettledBill) { throw new BLLException("Denomination(s) cannot be altered if the bill is settled."); }

            POSModifiableBillCollection.POSBillMOPDenosRow[] denominations = (POSModifiableBillCollection.POSBillMOPDenosRow[])_posBillMOPDenos.Select("POSBillMOPId = " + posBillMOPId);
            foreach (POSModifiableBillCollection.POSBillMOPDenosRow row in denominations) {
                ClearMOPDenominationRow(row);
            }
        }

        /// <summary>
        /// Clears one denomination row picked by payment id and serial number. When none matches,
        /// nothing is cleared, and no error is raised unless the bill is settled.
        /// </summary>
        public void ClearMOPDenomination(int posBillMOPId, int serialNo) {
            POSModifiableBillCollection.POSBillMOPDenosRow[] denominations = (POSModifiableBillCollection.POSBillMOPDenosRow[])_posBillMOPDenos.Select("POSBillMOPId = " + posBillMOPId + " and SerialNo = " + serialNo);
            if (denominations.Length != 0 && denominations[0].VCHType == "GVH") { throw new BLLException("Gift voucher(s) cannot be cleared."); }
            if (_isSettledBill) { throw new BLLException("Denomination(s) cannot be altered if the bill is settled."); }

            if (denominations.Length != 0)
                ClearMOPDenominationRow(denominations[0]);
        }

        /// <summary>
        /// Returns four new dictionaries keyed UDFString1 to UDFString10, UDFNUM01 to UDFNUM05 and
        /// UDFDATE01 to UDFDATE05; the decimal dictionary is returned empty. SetUDFValues reads
        /// back the same keys.
        /// </summary>
        public void GetUDFCurrentValues(out Dictionary<string, string> udfCurrentStringValues, out Dictionary<string, int?> udfCurrentIntValues, out Dictionary<string, decimal?> udfCurrentDecimalValues, out Dictionary<string, DateTime?> udfCurrentDateTimeValues) {
            Dictionary<string, string> udfString = new Dictionary<string, string>();
            udfString.Add("UDFString1", UDF1);
            udfString.Add("UDFString2", UDF2);
            udfString.Add("UDFString3", UDF3);
            udfString.Add("UDFString4", UDF4);
            udfString.Add("UDFString5", UDF5);
            udfString.Add("UDFString6", UDF6);
            udfString.Add("UDFString7", UDF7);
            udfString.Add("UDFString8", UDF8);
            udfString.Add("UDFString9", UDF9);
            udfString.Add("UDFString10", UDF10);

            Dictionary<string, int?> udfInt = new Dictionary<string, int?>();
            udfInt.Add("UDFNUM01", UDFNUM01);
            udfInt.Add("UDFNUM02", UDFNUM02);
            udfInt.Add("UDFNUM03", UDFNUM03);
            udfInt.Add("UDFNUM04", UDFNUM04);
            udfInt.Add("UDFNUM05", UDFNUM05);

            Dictionary<string, decimal?> udfDecimal = new Dictionary<string, decimal?>();

            Dictionary<string, DateTime?> udfDateTime = new Dictionary<string, DateTime?>();
            udfDateTime.Add("UDFDATE01", UDFDATE01);
            udfDateTime.Add("UDFDATE02", UDFDATE02);
            udfDateTime.Add("UDFDATE03", UDFDATE03);
            udfDateTime.Add("UDFDATE04", UDFDATE04);
            udfDateTime.Add("UDFDATE05", UDFDATE05);

            udfCurrentStringValues = udfString;
            udfCurrentIntValues = udfInt;
            udfCurrentDecimalValues = udfDecimal;
            udfCurrentDateTimeValues = udfDateTime;
        }

        public void SetUDFValues(Dictionary<string, string> udfCurrentStringValues, Dictionary<string, int?> udfCurrentIntValues, Dictionary<string, decimal?> udfCurrentDecimalValues, Dictionary<string, DateTime?> udfCurrentDateTimeValues) {
            // Every key must be present, or the dictionary indexer throws KeyNotFoundException
            // part way and fields set before it stay changed. The decimal dictionary is not read.
            // A settled bill throws before any field changes.
            if (_isSettledBill) { throw new BLLException("UDF values cannot be added/changed if the bill is settled."); }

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

        /// <summary>
        /// True when the data layer returns at least one UDF definition row for table POSBill.
        /// </summary>
        public bool IsUDFConfigured() {
            var dsUDF = _DAL.GetUDFInfo(null, new FilterCriteria("TableName = 'POSBill'"), null);
            if (dsUDF.Tables[0].Rows.Count > 0) return true;
            else return false;

        }
        /// <summary>
        /// True when the data layer reports any plugin-integrated payment mode.
        /// </summary>
        public bool IsMOPPluginIntegrated() {
            var dsIntegratedMOPs = _DAL.GetPluginIntegratedMOP();
            if (dsIntegratedMOPs.Tables[0].Rows.Count > 0) return true;
            else return false;
        }

        /// <summary>
        /// An item counts as having a delivery slip when its SlipNo is not null.
        /// </summary>
        public bool IsAnyDeliverySlipTagged() {
            if (_posBillItems.Select("SlipNo IS NOT NULL").Length != 0) {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Returns a new typed table holding one bill item, fetched by id from the data layer. The
        /// loaded bill's item table is not touched.
        /// </summary>
        public POSModifiableBillCollection.POSBillItemsDataTable GetBillByItems(int billItemId) {
            POSModifiableBillCollection.POSBillItemsDataTable posItemsTable = new POSModifiableBillCollection.POSBillItemsDataTable();
            DataSet dsBillItems = _DAL.GetPOSBillItems(null, new FilterCriteria("POSBillItemId = " + billItemId) , null);
            using (BusinessCodeContext) {
                Utilities.BuildTypedDataTable(posItemsTable, dsBillItems.Tables[0], true);
            }
            return posItemsTable;
        }

        /// <summary>
        /// Reads CustomerId from the first returned bill row; null or empty means no customer was
        /// tagged.
        /// </summary>
        public bool IsCustomerTaggedToOriginalBill(int posBillId) {
            var dsBills = _DAL.GetBills(null, new FilterCriteria("POSBillId = " + posBillId), null);
            var customerId = DBValueToCLRConverter.ToString(dsBills.Tables[0].Rows[0]["CustomerId"], "");
            return !string.IsNullOrEmpty(customerId);
        }

        /// <summary>
        /// On a settled bill the call returns without change or error, unlike the other item
        /// setters, which throw.
        /// </summary>
        public void SetItemRemarks(int itemSerial, string itemRemarks) {
            if (!_isSettledBill) {
                POSModifiableBillCollection.POSBillItemsRow[] itemRows = (POSModifiableBillCollection.POSBillItemsRow[])_posBillItems.Select("SerialNo = " + itemSerial);
                if (itemRows.Length == 0) {
                    throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_ItemNotAdded")));
                }

                using (BypassAuthorizationChecks) {
                    itemRows[0].Remarks = itemRemarks;
                }
            }
        }

        /// <summary>
        /// Return items are those with negative quantity, the same test Save_Data uses for the
        /// return-reason policy.
        /// </summary>
        public int GetReturnItemCount() {
            POSModifiableBillCollection.POSBillItemsRow[] itemRows = (POSModifiableBillCollection.POSBillItemsRow[])_posBillItems.Select("Qty < 0");
            return itemRows.Length;
        }
        #endregion

        #region "Property Change Handlers"
        #endregion

        #region "Audit Tracking Properties"

        
        

        /// <summary>
        /// Set by callers and passed to UpdateBill by Save_Data. ModifiedOn falls back to
        /// AppContext.CurrentDate.
        /// </summary>
        public int ModifierId { get { return GetProperty("ModifierId", _modifierId, 0); } set { SetProperty("ModifierId", ref _modifierId, value); } }
        public string ModifierName { get { return GetProperty("ModifierName", _modifierName, ""); } set { SetProperty("ModifierName", ref _modifierName, value); } }
        public DateTime ModifiedOn { get { return GetProperty("ModifiedOn", _modifiedOn, AppContext.CurrentDate); } set { SetProperty("ModifiedOn", ref _modifiedOn, value); } }

        /// <summary>
        /// True only when the SalesPersonTaggingMandatory policy is on and at least one item has no
        /// sales person; Save_Data throws in that case.
        /// </summary>
        public bool IsSalesPersonTaggingRequired() {
            if (IsSalesPersonTaggingMandatory()) {
                POSModifiableBillCollection.POSBillItemsRow[] itemRows = (POSModifiableBillCollection.POSBillItemsRow[])_posBillItems.Select("SalesPersonId is null");
                if (itemRows.Length != 0) {
                    return true;
                }
                else return false;
            }
            else return false; 
        }

        public bool IsSalesPersonTaggingMandatory() {
            // Convert.ToBoolean returns false for a null policy value and accepts "True" or
            // "False" text in any case. Other text throws FormatException.
            return Convert.ToBoolean( PolicySettingReader.Read("SalesPersonTaggingMandatory"));
        }
        #endregion

        #region "Authorization Rules"
        /// <summary>
        /// Type-level rules grant roles that have edit rights on the module these eleven columns:
        /// four on items, three on payment rows and four on denominations.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType() {
            IModuleRightsReader MR = Unity.Instance.Resolve<IModuleRightsReader>();
            List<string> allowedRoles = MR.GetEditAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowEditColumn("POSBillItems", "SalesPersonId", allowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("POSBillItems", "SalesPersonName", allowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("POSBillItems", "ReturnReason", allowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("POSBillItems", "Remarks", allowedRoles.ToArray());

            AuthorizationRules.AllowEditColumn("POSBillMOPs", "Tender", allowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("POSBillMOPs", "CCNo", allowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("POSBillMOPs", "CCValidUpto", allowedRoles.ToArray());

            AuthorizationRules.AllowEditColumn("POSBillMOPDenos", "DenoNo", allowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("POSBillMOPDenos", "PerUnitValue", allowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("POSBillMOPDenos", "NoOfUnit", allowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("POSBillMOPDenos", "Description", allowedRoles.ToArray());
        }

        /// <summary>
        /// Instance rules give edit rights as above. A settled bill becomes read-only with a
        /// localized message unless the after-settlement policy is on. Settlement is queried from
        /// the data layer by POSBillId rather than taken from _isSettledBill.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance() {
            IModuleRightsReader MR = Unity.Instance.Resolve<IModuleRightsReader>();
            List<string> allowedRoles = MR.GetEditAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowEdit(typeof(POSBillModificationModel), allowedRoles.ToArray());

            if (isSettledBill(POSBillId)) {
                if (!_isCustomerTaggingAllowedAfterSettlement) //policy setting 'AllowCustomerAddAfterStlm'
                    AuthorizationRules.InstanceMarkReadOnly(string.Format(AppContext.ResourceManager.GetString("POSBillModification_SettledBill")));
            }
        }

        /// <summary>
        /// Static type rules: get rights and edit rights both come from the module rights reader
        /// for the same module code.
        /// </summary>
        protected static void AddObjectAuthorizationRules() {
            IModuleRightsReader MR = Unity.Instance.Resolve<IModuleRightsReader>();
            List<string> allowedRoles = MR.GetGetAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowGet(typeof(POSBillModificationModel), allowedRoles.ToArray());

            List<string> allowedEditRoles = MR.GetEditAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowEdit(typeof(POSBillModificationModel), allowedEditRoles.ToArray());
        }
        #endregion
        #region "CSLA Overrides"
        /// <summary>
        /// The same criteria go to the header, item and payment queries, so they must be valid for
        /// all three, as a POSBillId filter is. Load uses only the first header row.
        /// </summary>
        protected override void Get_Data(FilterCriteria criteria) {
            DataSet dsInvoice = _DAL.GetPOSBills(null, criteria, null);
            DataSet dsPOSBillItems = _DAL.GetPOSBillItems(null, criteria, null);
            DataSet dsPOSBillMOPs = _DAL.GetPOSBillMOPs(null, criteria, null);
            Load(dsInvoice, dsPOSBillItems, dsPOSBillMOPs);
        }



        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder) {
            return _DAL.GetPOSBills(columns, criteria, sortOrder);
        }


        /// <summary>
        /// Steps run in this order: sales person check, loyalty recomputation, return-reason check,
        /// then the header, item and payment writes, then the cash-limit check.
        /// </summary>
        protected override void Save_Data() {
            string customerId = null;
            int customerAllowCreditSale = 0;
            if (Customer.HasValue) {
                customerId = Customer.CustomerId;
                customerAllowCreditSale = Customer.AllowCreditSale;
            }

            string lpBenefitId = String.Empty;
            string lpCardBenefitDetailId = String.Empty;
            string benefitName = String.Empty;
            if (IsSalesPersonTaggingRequired()) { throw new BLLException("Sales person tagging is mandatory for all bill items."); }

            // Benefit ids and name come from the card's point benefit when a card is present;
            // otherwise they stay empty strings.
            if (Customer.Card.HasValue) {
                lpBenefitId = Customer.Card.PointBenefit.LPBenefitId;
                lpCardBenefitDetailId = Customer.Card.PointBenefit.LPCardBenefitDetailId;
                benefitName = Customer.Card.PointBenefit.BenefitName;
            }

            string roundBasis = string.Empty;
            decimal? roundMultiples = null;
            int? roundLimit = null;
            decimal? lpPointEarned = null;

            string CustomerGSTIN = string.Empty;
            string CustomerGSTStateCode = string.Empty;

            if (Customer.HasValue) {
                CustomerGSTIN = Customer.GSTIN;
                CustomerGSTStateCode = Customer.GSTStateCode;
            }
            
            // Points are recomputed from the current items, reduced in proportion to payments on
            // modes with RestrictBenefit set, then rounded.
            if (Customer.Card.HasValue) {
                if (Customer.Card.PointBenefit.HasValue) {
                    ResolvePointBenefit();
                    lpPointEarned = LPPointsEarned;
                    roundBasis = Customer.Card.PointBenefit.RoundBasis;
                    roundMultiples = Customer.Card.PointBenefit.RoundMultiples;
                    roundLimit = Customer.Card.PointBenefit.RoundLimit;
                    //if restrict benefit MOP is tagged, no benefit to be given..
                    if (lpPointEarned.HasValue && lpPointEarned.Value > 0) {
                        decimal nonBenefitMopAmt = 0;
                        nonBenefitMopAmt = DBValueToCLRConverter.ToDecimal(_posBillMOPs.Compute("Sum(BaseAmt)", "RestrictBenefit = 1"), decimal.Zero);
                        // For example, 100 points with NetPayable 1000 and 250 paid on restricted
                        // modes give 100 - Round(100/1000*250, 2) = 75. A negative result is
                        // raised to 0.
                        lpPointEarned = lpPointEarned - Utilities.Round((LPPointsEarned.Value / NetPayable) * nonBenefitMopAmt, 2);
                        if (lpPointEarned.Value < 0) { lpPointEarned = 0; }
                    }
                    if (lpPointEarned.HasValue && lpPointEarned.Value != 0) {
                        // With a multiple set, basis "L" floors and "U" ceils to it: with
                        // multiples of 10, 75 becomes 70 or 80. Basis "R" instead rounds to
                        // roundLimit decimal places, so 75.456 with limit 2 gives 75.46. Other
                        // bases leave the value unchanged, and 0 points skip rounding.
                        if (roundMultiples.HasValue) {
                            if (roundBasis == "L") {
                                lpPointEarned = Math.Floor(lpPointEarned.Value / roundMultiples.Value) * roundMultiples.Value;
                            }
                            else if (roundBasis == "U") {
                                lpPointEarned = Math.Ceiling(lpPointEarned.Value / roundMultiples.Value) * roundMultiples.Value;
                            }
                            else {
                            }
                        }
                        if (roundBasis == "R") {
                            if (roundLimit.HasValue)
                                lpPointEarned = Utilities.Round(lpPointEarned.Value, roundLimit.Value);
                        }
                    }
                    // The rounded value replaces LPPointsEarned, so UpdateBill receives it.
                    LPPointsEarned = lpPointEarned;
                }
            }


            // Store GSTIN and state code are sent only when store info has a value; otherwise they
            // go as empty strings.
            string storedGSTIN = string.Empty;
            string storedGSTStateCode = string.Empty;
            if (_storeInfo.HasValue) {
                storedGSTIN = _storeInfo.GSTIN;
                storedGSTStateCode = _storeInfo.GSTStateCode;
            }
            // When any item has a negative quantity and the POSReturnReasonEntryRequired policy
            // reads as 1, every such item needs a non-empty ReturnReason. Otherwise the save
            // throws before anything is written.
            int isValidReturnReasonstatus = 0;
            POSModifiableBillCollection.POSBillItemsDataTable dt = POSBillItems;
            DataRow[] returnItems = dt.Select("Qty < 0");
            if (returnItems.Length != 0) {
                isValidReturnReasonstatus = DBValueToCLRConverter.ToInt(PolicySettingReader.Read("POSReturnReasonEntryRequired"),0);
                if (isValidReturnReasonstatus == 1) {
                    foreach (DataRow row in returnItems) {
                        if (string.IsNullOrEmpty(DBValueToCLRConverter.ToString(row["ReturnReason"], ""))) {
                            throw new BLLException("Return reason is mandatory as per your current policy setting but it is not specified for all return item(s). Please specify return reason from F7 (Return) menu. ");
                        }
                    }
                }
            }
            

            // Header values go first, then item rows, then payment rows with their denominations.
            // The DataVersion read at load is passed with the header as _timestamp. PAN falls back
            // to empty text and the credit-sale flag to 0 when there is no customer.
            using (BypassAuthorizationChecks) {
                _DAL.UpdateBill(
                    customerId, POSBillId, Customer.Card.CardNo, lpBenefitId, lpCardBenefitDetailId, benefitName,
                    LPPointsEarned, ModifierId, ModifiedOn,
                    UDF1, UDF2, UDF3, UDF4, UDF5, UDF6, UDF7, UDF8, UDF9, UDF10,
                    UDFNUM01, UDFNUM02, UDFNUM03, UDFNUM04, UDFNUM05, UDFDATE01, UDFDATE02, UDFDATE03, UDFDATE04, UDFDATE05, Remarks, _timestamp,
                    roundBasis, roundMultiples, roundLimit, Customer.HasValue ? Customer.PAN : "", customerAllowCreditSale, TradeGroup.TradeGroupId, storedGSTIN, storedGSTStateCode, CustomerGSTIN, CustomerGSTStateCode);

                _DAL.UpdatedBillItem((DataTable)POSBillItems);
                _DAL.UpdateBillMOPs(POSBillId, BillDate, (DataTable)POSBillMOPs, (DataTable)POSBillMOPDenos);
            }

            // All CSH base amounts are summed. With RestrictCashTransactions set and cash above
            // zero, the bill throws when its cash reaches the limit; with a customer, that
            // customer's cash already received that day is added too. At a limit of 200000, cash
            // 50000 plus 160000 earlier gives 210000 and throws, while 140000 earlier gives 190000
            // and passes.
            try {
                _insideComputeMOP = true;
                DataRow[] cashMOP = _posBillMOPs.Select("MOPType = 'CSH'");
                if (cashMOP.Length != 0) {
                    decimal cashMOPBaseAmount = cashMOP.Sum(row => row.Field<decimal>("BaseAmt"));
                    decimal? cashLimitFromDatabase = null;
                    if (PolicySettingReader.Read("RestrictCashTransactions") != null)
                        cashLimitFromDatabase = DBValueToCLRConverter.ToDecimal(PolicySettingReader.Read("RestrictCashTransactions"), decimal.Zero);

                    if (cashLimitFromDatabase != null) {
                        if (cashMOPBaseAmount > decimal.Zero) {
                            if (cashMOPBaseAmount >= cashLimitFromDatabase) {
                                throw new BLLException("Reson: Total cash received in this transaction is beyond the limits specified as per the current policy setting. You are not allowed to receive " + cashLimitFromDatabase + " and above in cash in a single transaction.\n" +
                                "\nNote: You can use other mode of payments for amount above the specified limit.");
                            }
                            if (!string.IsNullOrEmpty(Customer.CustomerId)) {
                                decimal cashAmountFromDatabase = GetTotalAmount(Customer.CustomerId, BillDate.Date);
                                decimal totalAmount = cashAmountFromDatabase + cashMOPBaseAmount;
                                if (totalAmount >= cashLimitFromDatabase) {
                                    throw new BLLException("Reson: You are exceeding the total cash allowed to be received from the same customer in total in a single day as per the current policy setting. You have already received a total of " + cashAmountFromDatabase + " cash in other transactions today." +
                                    "\nYou are not allowed to receive " + cashLimitFromDatabase + " and above in cash in a day.\n" +
                                        "\nNote: You can use other mode of payments for amount above the specified limit.");
                                }
                            }
                        }
                    }
                }
            }
            finally {
                _insideComputeMOP = false;
            }
       }

        /// <summary>
        /// Passes the customer, the bill date and this bill's id to GetBelroZaAmtDay. Save_Data
        /// treats the result as cash already received from that customer on that day.
        /// </summary>
        private decimal GetTotalAmount(string customerId, DateTime billDate) {
             return _DAL.GetBelroZaAmtDay(customerId, billDate, POSBillId);
        }
        /// <summary>
        /// Lock identity for this bill: document type Invoice, the bill number, and a signature of
        /// "Invoice_" plus POSBillId, for example "Invoice_57".
        /// </summary>
        protected override void Get_LockDetail(out LockedDocumentTypes documentType, out string documentNo, out string lockSignature, out LockReason lockReason, out string lockMessage) {
            documentType = LockedDocumentTypes.Invoice;
            documentNo = BillNo;
            lockSignature = LockedDocumentTypes.Invoice + "_" + POSBillId;
            lockReason = LockReason.DocumentInUseByOthers;
            lockMessage = "";
        }

        #endregion
        /// <summary>
        /// Fills the fields from the header row, fetches the customer, sets the settled flag,
        /// refills items and payment rows, builds denominations, then runs ComputeMOP and item
        /// rounding. The order matters: ComputeMOP needs NetPayable and the finished payment rows,
        /// and denominations are keyed by the payment ids set while rows are built.
        /// </summary>
        private void Load(DataSet dsInvoice, DataSet posBillItems, DataSet posBillMOPs) {
            DateTime currentDateTime = AppContext.CurrentDate;
            DataRow row1 = dsInvoice.Tables[0].Rows[0];
            // Master
            _billId = DBValueToCLRConverter.ToInt(row1["POSBillId"], 0);
            _billNo = DBValueToCLRConverter.ToString(row1["BillNo"], "");
            _billDate = DBValueToCLRConverter.ToDateTime(row1["BillDate"], currentDateTime);

            _terminalId = DBValueToCLRConverter.ToInt(row1["TerminalId"], 0);
            _sessionId = DBValueToCLRConverter.ToInt(row1["POSSessionId"], 0);
            _terminalName = DBValueToCLRConverter.ToString(row1["TerminalName"], "");

            _cashierId = DBValueToCLRConverter.ToInt(row1["CreatedById"], 0);
            _cashierName = DBValueToCLRConverter.ToString(row1["CreatedBy"], "");

            // The customer is fetched by the stored id, with "" passed when the column is null.
            _customer = CustomerInfo.Get(DBValueToCLRConverter.ToString(row1["CustomerId"], ""));
            
            _oldCardNo = DBValueToCLRConverter.ToString(row1["LPCardNo"], "");

            // Without a saved card number the fetched customer's card is reset, so only a card
            // saved on this bill counts as tagged.
            if (string.IsNullOrEmpty(_oldCardNo)) {
                _customer.Card.Reset();
            }

            _LPPointsEarned = DBValueToCLRConverter.ToNullableDecimal(row1["LPPointsEarned"]);

            _billGross = DBValueToCLRConverter.ToDecimal(row1["GrossAmt"], 0.00m);
            _billDiscount = DBValueToCLRConverter.ToDecimal(row1["DiscountAmt"], 0.00m);
            _netSale = DBValueToCLRConverter.ToDecimal(row1["NetAmt"], 0.00m);

            _exTaxAmt = DBValueToCLRConverter.ToDecimal(row1["ExTaxAmt"], 0.00m);
            _roundOffInBill = DBValueToCLRConverter.ToDecimal(row1["RoundOff"], 0.00m);

            _netPayable = DBValueToCLRConverter.ToDecimal(row1["NetPayable"], 0.00m);
            // Stored tenders of 1000 and 500 with NetPayable 1350 give PaidAmt 1500 and change
            // 150. ComputeMOP at the end of Load recomputes PaidAmt from BaseAmt, and
            // ChangeRefundAmt too unless the status comes out Zero; _oldpaidAmt keeps 1500.
            _paidAmtInBaseCurrency = DBValueToCLRConverter.ToDecimal(posBillMOPs.Tables[0].Compute("Sum(BaseTender)", "MOPType <> 'DNI' AND MOPType <> 'CNI'"), 0.00m);
            _oldpaidAmt = _paidAmtInBaseCurrency;
            _changeRefundAmt = _paidAmtInBaseCurrency - _netPayable;

            _promoCode = DBValueToCLRConverter.ToString(row1["PromoCode"], "");
            _promotionClearStatus = DBValueToCLRConverter.ToString(row1["PromoClearedDisplay"], "");
            _promoAmt = DBValueToCLRConverter.ToDecimal(row1["PromoAmt"], 0.00m);
            //udf
            _UDF1 = DBValueToCLRConverter.ToString(row1["UDFSTRING1"], "");
            _UDF2 = DBValueToCLRConverter.ToString(row1["UDFSTRING2"], "");
            _UDF3 = DBValueToCLRConverter.ToString(row1["UDFSTRING3"], "");
            _UDF4 = DBValueToCLRConverter.ToString(row1["UDFSTRING4"], "");
            _UDF5 = DBValueToCLRConverter.ToString(row1["UDFSTRING5"], "");
            _UDF6 = DBValueToCLRConverter.ToString(row1["UDFSTRING6"], "");
            _UDF7 = DBValueToCLRConverter.ToString(row1["UDFSTRING7"], "");
            _UDF8 = DBValueToCLRConverter.ToString(row1["UDFSTRING8"], "");
            _UDF9 = DBValueToCLRConverter.ToString(row1["UDFSTRING9"], "");
            _UDF10 = DBValueToCLRConverter.ToString(row1["UDFSTRING10"], "");
            

            _UDFNUM01 = DBValueToCLRConverter.ToNullableInt(row1["UDFNUM01"]);
            _UDFNUM02 = DBValueToCLRConverter.ToNullableInt(row1["UDFNUM02"]);
            _UDFNUM03 = DBValueToCLRConverter.ToNullableInt(row1["UDFNUM03"]);
            _UDFNUM04 = DBValueToCLRConverter.ToNullableInt(row1["UDFNUM04"]);
            _UDFNUM05 = DBValueToCLRConverter.ToNullableInt(row1["UDFNUM05"]);
            _UDFDATE01 = DBValueToCLRConverter.ToNullableDateTime(row1["UDFDATE01"]);
            _UDFDATE02 = DBValueToCLRConverter.ToNullableDateTime(row1["UDFDATE02"]);
            _UDFDATE03 = DBValueToCLRConverter.ToNullableDateTime(row1["UDFDATE03"]);
            _UDFDATE04 = DBValueToCLRConverter.ToNullableDateTime(row1["UDFDATE04"]);
            _UDFDATE05 = DBValueToCLRConverter.ToNullableDateTime(row1["UDFDATE05"]);
            _GSTDocNo = DBValueToCLRConverter.ToString(row1["GSTDocno"], "");

            _remarks = DBValueToCLRConverter.ToString(row1["Remarks"], "");
            _timestamp = DBValueToCLRConverter.ToInt64(row1["DataVersion"], 0);
            _tradeGroupInfo = TradeGroupInfo.Get(DBValueToCLRConverter.ToString(row1["TradeGroupID"], "1"));

            // True only when the policy text equals the fixed name exactly; any other value,
            // including null, gives false.
            _isEasyRewardsIntegrated = System.Convert.ToString(PolicySettingReader.Read("ThirdPartyLoyalty")) == "Easy Rewardz Direct" ? true : false;

            _isSettledBill = isSettledBill(_billId);
            _guid = DBValueToCLRConverter.ToString(row1["GUID"], "");
            

            // Items are cleared and merged from the query result. MissingSchemaAction.Ignore drops
            // columns the typed table lacks instead of adding them.
            using (BusinessCodeContext) {
                _posBillItems.Clear();
                _posBillItems.Merge(posBillItems.Tables[0], false, MissingSchemaAction.Ignore);
            }

            //Calculate Sale/Unit for each bill item
            foreach (POSModifiableBillCollection.POSBillItemsRow row in _posBillItems.Rows) {
                // Sale price per unit is |IGrossAmt| / |Qty|, so a return of -3 units at -450
                // shows 150. The discount display becomes "10%" for basis "P" with factor 10, or
                // the currency symbol and formatted amount for basis "A".
                using (BypassAuthorizationChecks) {
                    row.SalePrice = Math.Abs(ToDecimal(row.IGrossAmt)) / Math.Abs(ToDecimal(row.Qty));
                    if (row.IDiscountBasis == "P")
                        row.IDiscountDisplay = row.IDiscountFactor.ToString() + "%";
                    if (row.IDiscountBasis == "A")
                        row.IDiscountDisplay = AppContext.CurrencySymbol + row.IDiscountFactor.ToString(AppContext.NumberFormatAmount);
                }
            }

            using (BusinessCodeContext) {
                _posBillMOPs.Clear();
                //POSBillMOPs
                _insideLoad = true;
                // Payment rows are rebuilt from the payment-mode master rather than copied. Every
                // mode GetMOPs returns gets a row, even one with no stored payment, at zero
                // amounts.
                BuildAllMOPMergedPOSBillMOPDataTable(posBillMOPs.Tables[0]);

                DataSet mopDenoDetails = null;
                // Denominations are fetched per payment row. GVH rows get one row per stored
                // entry, numbered from 1. VCH rows get ten rows, with the first ones filled from
                // stored entries and the rest blank: 3 stored entries fill rows 1 to 3 and leave 4
                // to 10 empty, and entries past ten are not loaded.
                foreach (POSModifiableBillCollection.POSBillMOPsRow row in _posBillMOPs) {
                    //Denominations
                    mopDenoDetails = _DAL.GetMOPDenominationForBill(null, new FilterCriteria("POSBillId = " + POSBillId + " and POSBillMOPId = " + row.POSBillMOPId), null);
                    int count = mopDenoDetails.Tables[0].Rows.Count;
                    if (row.IsDenoApplicable == 1 && row.MOPType == "GVH") {
                        int itemRowsAmounts = 1;
                        foreach (DataRow denomo in mopDenoDetails.Tables[0].Rows) {
                            POSModifiableBillCollection.POSBillMOPDenosRow mopDenoRow = _posBillMOPDenos.NewPOSBillMOPDenosRow();
                            mopDenoRow.SerialNo = itemRowsAmounts;
                            mopDenoRow.VCHType = row.MOPType;

                            // The denomination id mirrors the serial number within its payment
                            // row.
                            mopDenoRow.POSBillMOPDenoId = itemRowsAmounts;
                            mopDenoRow.POSBillMOPId = row.POSBillMOPId;

                            mopDenoRow.POSBillId = POSBillId;
                            mopDenoRow.POSSessionId = DBValueToCLRConverter.ToInt(denomo["POSSessionId"], 0);
                            mopDenoRow.POSStlmId = DBValueToCLRConverter.ToInt(denomo["POSStlmId"], 0);
                            mopDenoRow.DenoNo = DBValueToCLRConverter.ToString(denomo["DenoNo"], "");
                            mopDenoRow.Description = DBValueToCLRConverter.ToString(denomo["Description"], "");
                            mopDenoRow.PerUnitValue = DBValueToCLRConverter.ToDecimal(denomo["PerUnitValue"], decimal.Zero);
                            mopDenoRow.NoOfUnit = DBValueToCLRConverter.ToDecimal(denomo["NoOfUnit"], decimal.Zero);
                            mopDenoRow.DenoAmt = DBValueToCLRConverter.ToDecimal(denomo["DenoAmt"], decimal.Zero);
                            mopDenoRow.GVLeavesId = DBValueToCLRConverter.ToString(denomo["GVLeavesId"], "");
                            mopDenoRow.GVNo = DBValueToCLRConverter.ToString(denomo["GVNo"], "");
                            
                            _posBillMOPDenos.AddPOSBillMOPDenosRow(mopDenoRow);
                            itemRowsAmounts++;
                        }
                    }

                    if (row.IsDenoApplicable == 1 && row.MOPType == "VCH") {
                        for (int i = 1; i <= 10; i++) {
                            POSModifiableBillCollection.POSBillMOPDenosRow mopDenoRow = _posBillMOPDenos.NewPOSBillMOPDenosRow();
                            mopDenoRow.SerialNo = i;
                            mopDenoRow.VCHType = row.MOPType;

                            mopDenoRow.POSBillMOPDenoId = i;
                            mopDenoRow.POSBillMOPId = row.POSBillMOPId;
                            if (mopDenoDetails.Tables[0].Rows.Count > 0) {
                                DataRow denoRow = null;
                                if (i - 1 < count) {
                                    denoRow = mopDenoDetails.Tables[0].Rows[i - 1];
                                    mopDenoRow.POSBillId = POSBillId;
                                    mopDenoRow.POSSessionId = DBValueToCLRConverter.ToInt(denoRow["POSSessionId"], 0);
                                    mopDenoRow.POSStlmId = DBValueToCLRConverter.ToInt(denoRow["POSStlmId"], 0);
                                    mopDenoRow.DenoNo = DBValueToCLRConverter.ToString(denoRow["DenoNo"], "");
                                    mopDenoRow.Description = DBValueToCLRConverter.ToString(denoRow["Description"], "");
                                    mopDenoRow.PerUnitValue = DBValueToCLRConverter.ToDecimal(denoRow["PerUnitValue"], decimal.Zero);
                                    mopDenoRow.NoOfUnit = DBValueToCLRConverter.ToDecimal(denoRow["NoOfUnit"], decimal.Zero);
                                    mopDenoRow.DenoAmt = DBValueToCLRConverter.ToDecimal(denoRow["DenoAmt"], decimal.Zero);
                                    mopDenoRow.SetGVLeavesIdNull();
                                    mopDenoRow.SetGVNoNull();
                                }
                            }
                            _posBillMOPDenos.AddPOSBillMOPDenosRow(mopDenoRow);
                        }
                    }
                }
            }

            // Payment amounts are derived only after all rows exist. PerformAutoRoundOffAll then
            // applies to the item rows the 2-place rounding set up in Initialize.
            ComputeMOP();

            PerformAutoRoundOffAll((DataTable)_posBillItems);

            // Creator and modifier details are copied only for an object that is not new.
            if (IsNew == false) {
                _creatorId = DBValueToCLRConverter.ToInt(row1["CreatedById"], 0);
                _creatorName = DBValueToCLRConverter.ToString(row1["CreatedBy"], "");
                _createdOn = DBValueToCLRConverter.ToDateTime(row1["CreatedOn"], currentDateTime);
            }
            if (IsNew == false) {
                _modifierId = DBValueToCLRConverter.ToInt(row1["LastModifiedById"], 0);
                _modifierName = DBValueToCLRConverter.ToString(row1["LastModifiedBy"], "");
                _modifiedOn = DBValueToCLRConverter.ToDateTime(row1["LastModifiedOn"], currentDateTime);
            }

            // Cleared so that a reload starts with no pending customer change.
            _isCustomerNewlyAssigned = false;
        }


        /// <summary>
        /// Derives each payment row's base amounts from its tender, then the bill-level paid, due,
        /// status and change values.
        /// </summary>
        private void ComputeMOP() {
            // Fix Tender->BaseTender->BaseBalance
            bool IsCashexists = false;

            _insideComputeMOP = true;
            try {
                using (BypassAuthorizationChecks) {
                    foreach (POSModifiableBillCollection.POSBillMOPsRow row in _posBillMOPs.Rows) {
                        // Cash counts as present only for a CSH row with a positive tender,
                        // matched in any letter case.
                        if (row.MOPType.ToUpper() == "CSH" && (row.Tender > decimal.Zero))
                        { IsCashexists = true; } 
                        // A non-zero tender with ForexRate above 0 is foreign: ForexTender takes
                        // the tender and BaseTender is tender times rate; otherwise the tender is
                        // already in base currency. For foreign cash (IsBaseCurrency not 1) of 100
                        // at rate 80 with BaseBalance 500, this gives BaseTender 8000, BaseAmt
                        // 7500, ForexAmt 93.75 and ForexBalance 6.25.
                        if (Math.Abs(row.Tender) > decimal.Zero) {
                            if (row.ForexRate > decimal.Zero) {
                                row.ForexTender = row.Tender;
                                row.BaseTender = row.ForexTender * row.ForexRate;
                            }
                            else {
                                row.BaseTender = row.Tender;
                            }
                        }
                        else {
                            row.ForexTender = 0.00m;
                            row.BaseTender = 0.00m;
                        }
                        // update Amounts
                        row.BaseAmt = row.BaseTender - row.BaseBalance;
                        if ((row.MOPType.ToUpper() == "CSH" && !(row.IsBaseCurrency == 1))) {
                            row.ForexAmt = row.BaseAmt / row.ForexRate;
                            row.ForexBalance = row.ForexTender - row.ForexAmt;
                        }
                        row.AdjBaseAmt = 0.00m;
                    }
                    // PaidAmt sums BaseAmt over all payment rows. DueAmount is the shortfall,
                    // never below zero: NetPayable 1350 with 1000 paid gives 350.
                    PaidAmt = DBValueToCLRConverter.ToDecimal(_posBillMOPs.Compute("Sum(BaseAmt)", ""), decimal.Zero);
                    DueAmount = NetPayable > PaidAmt ? NetPayable - PaidAmt : decimal.Zero;
                    // Status is chosen in priority order. A CNI row with negative tender gives
                    // CreditNote, with change equal to those rows' base tender. A DNI row with
                    // positive tender gives DebitNote. Otherwise PaidAmt above NetPayable gives
                    // Refund when cash is present and Balance when not, with change equal to the
                    // total BaseBalance.
                    if (IsCNIExists()) {
                        BillBalanceStatus = BalanceStatus.CreditNote;
                        ChangeRefundAmt = Math.Abs(DBValueToCLRConverter.ToDecimal(_posBillMOPs.Compute("Sum(BaseTender)", "MOPType = 'CNI' and Tender < 0"), decimal.Zero));
                    } else if (IsDNIExists()) {
                        BillBalanceStatus = BalanceStatus.DebitNote;
                        ChangeRefundAmt = Math.Abs(DBValueToCLRConverter.ToDecimal(_posBillMOPs.Compute("Sum(BaseTender)", "MOPType = 'DNI' and Tender > 0"), decimal.Zero));
                    }
                    else if (IsCashexists && PaidAmt > NetPayable) {
                        BillBalanceStatus = BalanceStatus.Refund;
                        ChangeRefundAmt = Math.Abs(DBValueToCLRConverter.ToDecimal(_posBillMOPs.Compute("Sum(BaseBalance)", ""), decimal.Zero));
                    }
                    else if (!IsCashexists && PaidAmt > NetPayable) {
                        BillBalanceStatus = BalanceStatus.Balance;
                        ChangeRefundAmt = Math.Abs(DBValueToCLRConverter.ToDecimal(_posBillMOPs.Compute("Sum(BaseBalance)", ""), decimal.Zero));
                    }
                    else {
                        // In the Zero case ChangeRefundAmt keeps its previous value.
                        BillBalanceStatus = BalanceStatus.Zero;
                    }
                }
            }
            finally {
                _insideComputeMOP = false;
            }
        }

        /// <summary>
        /// A bill is settled when the data layer returns a settlement id for it.
        /// </summary>
        private bool isSettledBill(int posBillId) {
            int? settlementId = _DAL.GetSettlementId(new ColumnList("POSStlmId"), new FilterCriteria("POSBillId =" + posBillId), null);
            if (settlementId == null) return false;
            else return true;
        }


        /// <summary>
        /// Passes SMS task and text requests straight to the data layer, independent of the loaded
        /// bill.
        /// </summary>
        public DataTable GetPOSSMSTasks(string EventShortName) {
            return _DAL.GetPOSSMSTasks(EventShortName);
        }
        public DataTable GetPOSSMSTextAndRecipients(string query) {
            return _DAL.GetPOSSMSTextAndRecipients(query);
        }

        /// <summary>
        /// Builds one zero-amount payment row from a payment-mode master row, with POSBillMOPId set
        /// to sequence, and adds it to the table. Modes allowing negative tender get " [-]" added
        /// to the displayed name; MOPDesc keeps the plain name.
        /// </summary>
        private POSModifiableBillCollection.POSBillMOPsRow AddMOPFromMaster(DataRow mopMaster, int sequence) {
            POSModifiableBillCollection.POSBillMOPsRow newMOPsRow = POSBillMOPs.NewPOSBillMOPsRow();
            newMOPsRow.MOPId = DBValueToCLRConverter.ToString(mopMaster["MOPId"], "");
            newMOPsRow.AllowNegativeTender = DBValueToCLRConverter.ToInt(mopMaster["AllowNegativeTender"], 0);
                   
            if(DBValueToCLRConverter.ToInt(mopMaster["AllowNegativeTender"], 0)== 1)
                newMOPsRow.MOPName = DBValueToCLRConverter.ToString(mopMaster["MOPName"], "") + " [-]";
            else
                newMOPsRow.MOPName = DBValueToCLRConverter.ToString(mopMaster["MOPName"], "");
            
            newMOPsRow.MOPDesc = DBValueToCLRConverter.ToString(mopMaster["MOPName"], "");
            newMOPsRow.MOPShortCode = DBValueToCLRConverter.ToString(mopMaster["Shortcode"], "");
            newMOPsRow.MOPType = DBValueToCLRConverter.ToString(mopMaster["Type"], "");
            newMOPsRow.CCCommPercent = DBValueToCLRConverter.ToDecimal(mopMaster["MOPCCCommPercent"], 0.00m);
            newMOPsRow.CCCommAmt = 0;
            newMOPsRow.DisplayOrder = DBValueToCLRConverter.ToInt(mopMaster["DisplayOrder"], 0);
            newMOPsRow.CurrencyId = DBValueToCLRConverter.ToString(mopMaster["CurrencyId"], "");
            newMOPsRow.CurrencyName = DBValueToCLRConverter.ToString(mopMaster["CurrencyName"], "");
            newMOPsRow.CurrencySymbol = DBValueToCLRConverter.ToString(mopMaster["CurrencySymbol"], "");
            newMOPsRow.IsBaseCurrency = DBValueToCLRConverter.ToInt(mopMaster["IsBaseCurrency"], 0);
            newMOPsRow.MOPStlmDesc = DBValueToCLRConverter.ToString(mopMaster["MOPName"], "");
            newMOPsRow.BlockPromotionMode = DBValueToCLRConverter.ToString(mopMaster["BlockPromotionMode"], "");
            newMOPsRow.IsDenoApplicable = DBValueToCLRConverter.ToInt(mopMaster["IsDenoApplicable"], 0);
            newMOPsRow.AllowMultiLine = DBValueToCLRConverter.ToInt(mopMaster["AllowMultiLine"], 0);
            newMOPsRow.RestrictBenefit = DBValueToCLRConverter.ToInt(mopMaster["RestrictBenefit"], 0);
            newMOPsRow.POSBillId = POSBillId;
            newMOPsRow.POSBillMOPId = sequence;
            newMOPsRow.POSSessionId = SessionId;
            newMOPsRow.POSStlmId = 0;
            newMOPsRow.AdjBaseAmt = 0.00m;
            newMOPsRow.BaseAmt = 0.00m;
            newMOPsRow.BaseBalance = 0.00m;
            newMOPsRow.BaseTender = 0.00m;
            newMOPsRow.CCCommAmt = 0;
            newMOPsRow.SetCCHolderNameNull();
            newMOPsRow.SetCCNoNull();
            newMOPsRow.SetCCTypeNull();
            newMOPsRow.SetCCValidUptoNull();
            newMOPsRow.ForexAmt = 0.00m;
            newMOPsRow.ForexBalance = 0.00m;
            newMOPsRow.ForexTender = 0.00m;
        
            newMOPsRow.Tender = 0.00m;

            if (newMOPsRow.CurrencyId.Length > 0) {
                // Apostrophes in the currency id are doubled so the id stays inside the quoted
                // filter. An unknown currency throws, and no currency gives ForexRate 0, which
                // ComputeMOP treats as base currency.
                DataSet result = _DAL.GetCurrencyInfo(null, new FilterCriteria("CurrencyId = '" + newMOPsRow.CurrencyId.Replace("'", "''") + "'"), null);
                if (result.Tables[0].Rows.Count == 0) {
                    throw new BLLException("Invalid currency id " + newMOPsRow.CurrencyId + " specified for MOPId " + newMOPsRow.MOPName);
                }
                newMOPsRow.ForexRate = DBValueToCLRConverter.ToDecimal(result.Tables[0].Rows[0]["ExchangeRate"], decimal.Zero);
            }
            else {
                newMOPsRow.ForexRate = 0.00m;
            }
            POSBillMOPs.AddPOSBillMOPsRow(newMOPsRow);
            return newMOPsRow;
        }

        private void BuildAllMOPMergedPOSBillMOPDataTable(DataTable posBillMOP) {
            try {
                // Each master mode gets a row, and the stored rows of that mode, ordered by
                // POSBillMOPId, are laid over it. Each stored row after the first gets its own new
                // master row named with " (Copy)". Master modes A, B, C with two stored B rows
                // give A, B, B (Copy), C at sequences 1 to 4, with the two B rows taking their
                // stored ids.
                DataSet mopMaster = _DAL.GetMOPs(_billId);
                int sequence = 0;
                foreach (DataRow mop in mopMaster.Tables[0].Rows) {
                    POSModifiableBillCollection.POSBillMOPsRow newMOPRow = AddMOPFromMaster(mop, ++sequence);
                    DataRow[] existingRows = posBillMOP.Select("MOPID = '" + newMOPRow.MOPId + "'", "POSBillMOPId");
                    if (existingRows.Length > 0) {
                        int cnt = 0;
                        foreach (DataRow rowToRead in existingRows) {
                            cnt++;
                            if (cnt > 1) {
                                //additional MOP rows found.. Append ' (Copy)' to end of mopName
                                newMOPRow = AddMOPFromMaster(mop, ++sequence);
                                newMOPRow.MOPName = newMOPRow.MOPName + " (Copy)";
                            }
                            //Build the DataRow
                            newMOPRow.POSBillId = DBValueToCLRConverter.ToInt(rowToRead["POSBillId"], 0);
                            newMOPRow.POSBillMOPId = DBValueToCLRConverter.ToInt(rowToRead["POSBillMOPId"], 0);
                            newMOPRow.POSSessionId = DBValueToCLRConverter.ToInt(rowToRead["POSSessionId"], 0);
                            newMOPRow.POSStlmId = DBValueToCLRConverter.ToInt(rowToRead["POSStlmId"], 0);
                            newMOPRow.AdjBaseAmt = DBValueToCLRConverter.ToDecimal(rowToRead["AdjBaseAmt"], 0.00m);
                            newMOPRow.BaseAmt = DBValueToCLRConverter.ToDecimal(rowToRead["BaseAmt"], 0.00m);
                            newMOPRow.BaseBalance = DBValueToCLRConverter.ToDecimal(rowToRead["BaseBalance"], 0.00m);
                            newMOPRow.BaseTender = DBValueToCLRConverter.ToDecimal(rowToRead["BaseTender"], 0.00m);
                            newMOPRow.CCHolderName = "";
                            newMOPRow.CCNo = DBValueToCLRConverter.ToString(rowToRead["CCNo"],"");
                            newMOPRow.CCType = "";
                            newMOPRow.CCValidUpto = DBValueToCLRConverter.ToString(rowToRead["CCValidUpto"],"");
                            newMOPRow.ForexAmt = DBValueToCLRConverter.ToDecimal(rowToRead["ForexAmt"], 0.00m);
                            newMOPRow.ForexBalance = DBValueToCLRConverter.ToDecimal(rowToRead["ForexBalance"], 0.00m);
                            newMOPRow.ForexRate = DBValueToCLRConverter.ToDecimal(rowToRead["ForexRate"], 0.00m);
                            newMOPRow.ForexTender = DBValueToCLRConverter.ToDecimal(rowToRead["ForexTender"], 0.00m);
                            newMOPRow.MOPStlmDesc = DBValueToCLRConverter.ToString(rowToRead["MOPStlmDesc"], "");


                            // A stored id of 0 means none, so the typed column is set null; the
                            // credit and debit note ids below follow the same rule.
                            newMOPRow.LPRedemptionTokenId = DBValueToCLRConverter.ToInt(rowToRead["LPRedemptionTokenId"], 0);
                            if (newMOPRow.LPRedemptionTokenId == 0) 
                                newMOPRow.SetLPRedemptionTokenIdNull();

                            // Reference ids are copied only when positive; otherwise the row keeps
                            // the value it was built with.
                            if (DBValueToCLRConverter.ToInt(rowToRead["RefPOSBillId"], 0) > 0) 
                                newMOPRow.RefPOSBillId = DBValueToCLRConverter.ToInt(rowToRead["RefPOSBillId"], 0);

                            if (DBValueToCLRConverter.ToInt(rowToRead["RefPOSBillMOPId"], 0) > 0) 
                                newMOPRow.RefPOSBillMOPId = DBValueToCLRConverter.ToInt(rowToRead["RefPOSBillMOPId"], 0);

                            // Tender shows the foreign amount when there is one and the base
                            // amount otherwise, matching how ComputeMOP reads Tender back.
                            if (newMOPRow.ForexTender > decimal.Zero)
                                newMOPRow.Tender = newMOPRow.ForexTender;
                            else
                                newMOPRow.Tender = newMOPRow.BaseTender;
                            // For CCN..
                            newMOPRow.POSBillCNId = DBValueToCLRConverter.ToInt(rowToRead["POSBillCNId"], 0);
                            newMOPRow.POSBillDNId = DBValueToCLRConverter.ToInt(rowToRead["POSBillDNId"], 0);
                            if (newMOPRow.POSBillCNId == 0) newMOPRow.SetPOSBillCNIdNull();
                            if (newMOPRow.POSBillDNId == 0) newMOPRow.SetPOSBillDNIdNull();

                            // Convert.ToString turns DBNull into an empty string, so these fields
                            // hold "" rather than null.
                            newMOPRow.GlobalPOSBillCNId = Convert.ToString(rowToRead["GlobalPOSBillCNId"]);
                            newMOPRow.GlobalPOSBillCNNo = Convert.ToString(rowToRead["GlobalPOSBillCNNo"]);

                         
                            newMOPRow.IsDenoApplicable = DBValueToCLRConverter.ToInt(rowToRead["IsDenoApplicable"], 0);

                            // The credit note number comes from the details' CNNO column, or from
                            // their GlobalPOSBillCNNo when the row has a global number. A missing
                            // date falls back to the current time. Finding the note marks the bill
                            // as carrying a credit note.
                            if (!newMOPRow.IsPOSBillCNIdNull()) {
                                // fetch CNNo from db
                                DataSet ds = _DAL.GetCreditNoteDetails(null, new FilterCriteria("POSBillCNId = " + newMOPRow.POSBillCNId), null ) ;

                                if (ds.Tables[0].Rows.Count != 0) {
                                    if (string.IsNullOrEmpty(newMOPRow.GlobalPOSBillCNNo))
                                        newMOPRow.CNNo = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["CNNO"], "");
                                    else
                                        newMOPRow.CNNo = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["GlobalPOSBillCNNo"], "");
                                    newMOPRow.CNDate = DBValueToCLRConverter.ToDateTime(ds.Tables[0].Rows[0]["CNDate"], System.DateTime.Now);
                                    _isCreditNoteTagged = true;
                                    _saveAsCreditNote = true;

                                }
                            }

                            // Same lookup for a debit note, raising the debit note flags.
                            if (!newMOPRow.IsPOSBillDNIdNull()) { 
                                // fetch DNNo from db
                                DataSet ds = _DAL.GetDebitNoteDetails(null, new FilterCriteria("POSBillDNId = " + newMOPRow.POSBillDNId), null ) ;

                                if (ds.Tables[0].Rows.Count != 0) {
                                    newMOPRow.DNNo = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["DNNO"], "");
                                    newMOPRow.DNDate = DBValueToCLRConverter.ToDateTime(ds.Tables[0].Rows[0]["DNDate"], System.DateTime.Now);
                                    _isDebitNoteTagged = true;
                                    _saveAsDebitNote = true;
                                }
                            }

                            // Token number, redemption time and points feed GetMOPDetail for RED
                            // rows.
                            if (!newMOPRow.IsLPRedemptionTokenIdNull()) {
                                DataSet ds = _DAL.GetTokenDetails(POSBillId, newMOPRow.LPRedemptionTokenId);
                                if (ds.Tables[0].Rows.Count != 0) {
                                    newMOPRow.TokenNo = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["TokenNo"], "");
                                    newMOPRow.RedeemOn = DBValueToCLRConverter.ToDateTime(ds.Tables[0].Rows[0]["RedeemOn"], System.DateTime.Now);
                                    newMOPRow.RedeemPoint = DBValueToCLRConverter.ToDecimal(ds.Tables[0].Rows[0]["RedeemPoint"], decimal.Zero);
                                }
                            }
                            // Third-party terminal and wallet values are copied as text.
                            // AllowColumnValueChangeExtended reads TpEDC to block edits on
                            // terminal-driven card rows.
                            newMOPRow.TPEDC = DBValueToCLRConverter.ToInt(rowToRead["TPEDC"], 0);
                            newMOPRow.TpEDCBankName = Convert.ToString(rowToRead["TpEDCBankName"]);
                            newMOPRow.TpEDCCardType = Convert.ToString(rowToRead["TpEDCCardType"]);
                            newMOPRow.TpEDCResponse = Convert.ToString(rowToRead["TpEDCResponse"]);
                            newMOPRow.TpBillRefNumber = Convert.ToString(rowToRead["TpBillRefNumber"]);

                            newMOPRow.WLTMobile = Convert.ToString(rowToRead["WLTMobile"]);
                            newMOPRow.WLTOTPCode = Convert.ToString(rowToRead["WLTOTPCode"]);
                            newMOPRow.WLTResponse = Convert.ToString(rowToRead["WLTResponse"]);
                            newMOPRow.WalletRefNumber = Convert.ToString(rowToRead["WalletRefNumber"]);
                        }
                    }
                }
            }
            finally {
                // Runs even when a lookup throws.
                _insideLoad = false;
            }
        }

        /// <summary>
        /// Reacts to edits on payment and denomination rows to keep amounts and detail text
        /// consistent.
        /// </summary>
        protected override void Collection_RowChanged(string collectionName, object sender, DataRowChangeEventArgs e) {
            if (collectionName == "POSBillMOPs") {
                POSModifiableBillCollection.POSBillMOPsRow changedRow = (POSModifiableBillCollection.POSBillMOPsRow)e.Row;
                // A VCH mode that allows negative tender stores its tender as negative: entering
                // 500 becomes -500.
                if (changedRow.MOPType == "VCH" && changedRow.AllowNegativeTender > 0 && changedRow.Tender > 0) {
                    using (BypassAuthorizationChecks) {
                        changedRow.Tender = changedRow.Tender * -1;
                    }
                }
                // Totals are recomputed on every payment row change unless ComputeMOP itself
                // caused it.
                if (_insideComputeMOP == false) ComputeMOP();

                if (_updatingMOPs) return;
                try {
                    _updatingMOPs = true;
                    // For EDC, a zero tender clears card number and validity. Commission is tender
                    // times the percent over 100, so 2000 at 1.5 gives 30.
                    if (changedRow.MOPType == "EDC") {
                        using (BypassAuthorizationChecks) {
                            if (changedRow.Tender == decimal.Zero) {
                                changedRow.SetCCNoNull();
                                changedRow.SetCCValidUptoNull();
                            }
                            changedRow.CCCommAmt = changedRow.Tender * (changedRow.CCCommPercent / 100m);
                        }
                    }
                }
                finally {
                    _updatingMOPs = false;
                }
            }
            // A denomination change recomputes its amount, the payment row's tender and its detail
            // text, unless a promotion locks the payment row.
            if (collectionName == "POSBillMOPDenos") {
                POSModifiableBillCollection.POSBillMOPDenosRow changedRow = (POSModifiableBillCollection.POSBillMOPDenosRow)e.Row;
                if (_insideComputeDenominations) return;
                try {
                    _insideComputeDenominations = true;
                    using (BypassAuthorizationChecks) {
                        POSModifiableBillCollection.POSBillMOPsRow[] mopRows = (POSModifiableBillCollection.POSBillMOPsRow[])_posBillMOPs.Select("POSBillMOPId = " + changedRow.POSBillMOPId);
                        MOPEntryLockedReasons lockReason = IsMOPLocked(mopRows[0]);
                        if (lockReason == MOPEntryLockedReasons.PromotionApplied) { return; }

                        // DenoAmt and the tender are zeroed first, so a cleared row no longer
                        // counts. DenoAmt is per-unit value times units (100 x 5 = 500) and stays
                        // null when either is null.
                        changedRow.SetDenoAmtNull();
                        mopRows[0].Tender = 0.00m;
                        if (!changedRow.IsPerUnitValueNull() && !changedRow.IsNoOfUnitNull()) {
                            changedRow.DenoAmt = changedRow.PerUnitValue * changedRow.NoOfUnit;
                        }

                        // The tender becomes the sum of non-null DenoAmt on this payment row. With
                        // no such rows Compute returns DBNull and the total stays 0.
                        decimal denominationTotal = 0.00m;
                        object result = _posBillMOPDenos.Compute("SUM(DenoAmt)", "POSBillMOPId = " + changedRow.POSBillMOPId + " AND DenoAmt IS NOT NULL");
                        if (result != System.DBNull.Value)
                            denominationTotal = (decimal)result;

                        if (IsMOPLocked(mopRows[0]) != MOPEntryLockedReasons.PromotionApplied) {
                            mopRows[0].Tender = denominationTotal;
                        }

                        string mopDetailMessage = "";
                        POSModifiableBillCollection.POSBillMOPDenosRow[] denominations = (POSModifiableBillCollection.POSBillMOPDenosRow[])_posBillMOPDenos.Select("POSBillMOPId = " + changedRow.POSBillMOPId + " AND DenoAmt IS NOT NULL");
                        foreach (POSModifiableBillCollection.POSBillMOPDenosRow denoRow in denominations) {
                            if (!denoRow.IsDenoNoNull()) mopDetailMessage += denoRow.DenoNo + "(" + denoRow.PerUnitValue + "x" + denoRow.NoOfUnit + "), ";
                            else mopDetailMessage += "(" + denoRow.PerUnitValue + "x" + denoRow.NoOfUnit + "), ";
                        }

                        // Entries are joined as "number(valuexunits), " and the trailing comma is
                        // dropped: "A1(100x5), (50x2), " becomes "A1(100x5), (50x2)".
                        mopDetailMessage = mopDetailMessage.Trim().TrimEnd(",".ToCharArray());

                        mopRows[0].Detail = mopDetailMessage;
                    }
                }
                finally {
                    _insideComputeDenominations = false;
                }
            }
        }
        /// <summary>
        /// Row validator named by the attribute on POSBillMOPs; reason carries the message when a
        /// row is invalid.
        /// </summary>
        public RowValidationResults MOPRowValidator(DataRow drow, out string reason) {
            if (IsRowValid(drow, out reason))
                return RowValidationResults.Valid;
            else
                return RowValidationResults.Invalid;
        }

        /// <summary>
        /// A negative tender is invalid unless the mode is CNI or allows negative tender. Cash at
        /// -100 with AllowNegativeTender 0 fails with "MOP value should be positive."
        /// </summary>
        private bool IsRowValid(DataRow drow, out string reason) {
            bool validationStatus = true;  // no errors
            reason = "";

            decimal tender = DBValueToCLRConverter.ToDecimal(drow["Tender"], 0.00m);
            string mopType = DBValueToCLRConverter.ToString(drow["MOPType"], "");
            int allowNegativeTender = DBValueToCLRConverter.ToInt(drow["AllowNegativeTender"], 0);
            if (mopType != "CNI")
            {
                if (tender < 0 && allowNegativeTender == 0)
                {
                    reason = "MOP value should be positive.";
                    return validationStatus = false;
                }
            }
            
            return validationStatus;
        }

        /// <summary>
        /// Payment rows cannot be edited on a settled bill or when AllowMOPModification is off.
        /// Terminal-driven EDC rows (TpEDC 1) and all WLT rows are read-only.
        /// </summary>
        protected override bool AllowColumnValueChangeExtended(DataRow drow, string columnName, object proposedValue) {
            if (drow.Table.TableName == "POSBillMOPs") {
                // User cannot edit bill MOPs for a settled bill
                if (_isSettledBill) return false;
                //If "Value adjustment is allowed" is No'
                if (DBValueToCLRConverter.ToBoolean(PolicySettingReader.Read("AllowMOPModification")) == false) return false;


                //Don't allow value to be changed directly for card entries
                if (DBValueToCLRConverter.ToString(drow["MOPType"], "").ToUpper() == "EDC") {
                    if (DBValueToCLRConverter.ToInt(drow["TpEDC"], 0) == 1) return false;
                }
                if (DBValueToCLRConverter.ToString(drow["MOPType"], "").ToUpper() == "WLT") {
                    return false;
                }
                
                // Card number and validity can be edited only on EDC rows, and for manually
                // entered cards only as all digits: "4111" passes, while "12/25" or "" does not.
                if (columnName == POSBillMOPs.CCNoColumn.ColumnName || columnName == POSBillMOPs.CCValidUptoColumn.ColumnName) {
                    if (DBValueToCLRConverter.ToString(drow["MOPType"], "") != "EDC") return false;
                    if (DBValueToCLRConverter.ToInt(drow["TpEDC"], 0) == 0) {
                        Regex digitsOnly = new Regex(@"^\d+$");
                        if (!digitsOnly.IsMatch(DBValueToCLRConverter.ToString(proposedValue, "")))
                            return false;
                    }
                }

                // Tender edits follow IsMOPLocked: every lock refuses except NetPayableIsNegative,
                // which still accepts 0. RED, GVH, credit note and debit note rows are refused,
                // and so is CSH while a negative-tender CNI row exists.
                if (columnName == POSBillMOPs.TenderColumn.ColumnName) {

                    MOPEntryLockedReasons lockReason = IsMOPLocked((POSModifiableBillCollection.POSBillMOPsRow)drow);


                    decimal valueToProcess = DBValueToCLRConverter.ToDecimal(proposedValue, decimal.Zero);

                    if (lockReason == MOPEntryLockedReasons.NetPayableIsNegative
                        && valueToProcess == 0)
                        return true;

                    if (lockReason != MOPEntryLockedReasons.Unlocked) return false;
                    if (DBValueToCLRConverter.ToString(drow["MOPType"], "") == "RED") return false;
                    if (DBValueToCLRConverter.ToString(drow["MOPType"], "") == "GVH") return false;
                    if (DBValueToCLRConverter.ToString(drow["MOPType"], "") == "CNI" || DBValueToCLRConverter.ToString(drow["MOPType"], "") == "CNR") return false;
                    if (DBValueToCLRConverter.ToString(drow["MOPType"], "") == "DNI" || DBValueToCLRConverter.ToString(drow["MOPType"], "") == "DNA") return false;
                    if (DBValueToCLRConverter.ToString(drow["MOPType"], "") == "CSH" && IsCNIExists()) return false;
                }
            }
            // Denomination rows are refused on a settled bill and for any type other than VCH. VCH
            // rows are also refused when a config file exists in the application folder and its
            // MOPShortCode entry matches this object's MOPShortCode.
            if (drow.Table.TableName == "POSBillMOPDenos") {
                bool isAuto = false;
                string appPath = Path.Combine(AppContext.ApplicationPath,"Capillary.config");
                if (File.Exists(appPath)){
                    string capiMOPShortCode = GetURLFromConfig("MOPShortCode");
                    if (this.MOPShortCode == capiMOPShortCode)
                    {
                        isAuto = true;// to restrict editing the voucher numbers for Capillary voucher redemption
                    }
                }
                if (_isSettledBill) return false;
                if (DBValueToCLRConverter.ToString(drow["VCHType"], "") != "VCH") return false;
                if (DBValueToCLRConverter.ToString(drow["VCHType"], "") == "VCH") {
                    if (isAuto) return false;
                }

                
            }

            // Anything not refused above, including other tables and columns, is allowed.
            return true;
        }

        /// <summary>
        /// Reads every line of a config file in the application folder and splits each on '|'. It
        /// returns the second part of the last line whose first part equals paramName, so
        /// "MOPShortCode|ABC" gives "ABC"; with no match it returns "". Errors reading the file
        /// reach the caller.
        /// </summary>
        public string GetURLFromConfig(string paramName)
        {
            string value = "";
            try { 
                string path = Path.Combine(AppContext.ApplicationPath, "Capillary.config");
                string[] toBeWritten = File.ReadAllLines(path);
                foreach (string item in toBeWritten)
                {
                    string[] keyVal = item.Split('|');
                    if (keyVal[0].ToString() == paramName) 
                    {
                        value = keyVal[1].ToString();
                    }
                }
                return value;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// Converts a row value with 0.00 as the fallback, as SalePrice in Load needs.
        /// </summary>
        private decimal ToDecimal(object fieldValue) {
            return DBValueToCLRConverter.ToDecimal(fieldValue, 0.00m);
        }

        /// <summary>
        /// Public lookup by id; an unknown id throws.
        /// </summary>
        public MOPEntryLockedReasons IsMOPLocked(int posBillMOPId) {
            POSModifiableBillCollection.POSBillMOPsRow[] posBillMOPsRow = (POSModifiableBillCollection.POSBillMOPsRow[])this.POSBillMOPs.Select("POSBillMOPId = " + posBillMOPId);
            if (posBillMOPsRow.Length == 0)
                throw new BLLException("Invalid POSBillMOPId '" + posBillMOPId + "' supplied.");

            return IsMOPLocked(posBillMOPsRow[0]);
        }
        /// <summary>
        /// Checks run in order: promotion blocks first (mode "I" or "A" with a non-zero PromoAmt,
        /// then "M" or "A" with a promo code), then denomination-driven modes, CNR, CNI, negative
        /// NetPayable, and finally Unlocked. Mode "A" with a code but PromoAmt 0 still returns
        /// PromotionApplied through the second test.
        /// </summary>
        private MOPEntryLockedReasons IsMOPLocked(POSModifiableBillCollection.POSBillMOPsRow mop) {
            if (!mop.IsBlockPromotionModeNull()) {

                if (mop.BlockPromotionMode == "I" || mop.BlockPromotionMode == "A") {
                    if (this.PromoAmt != decimal.Zero)
                        return MOPEntryLockedReasons.PromotionApplied;
                }

                if (mop.BlockPromotionMode == "M" || mop.BlockPromotionMode == "A") {
                    if (!string.IsNullOrEmpty(this.PromoCode))
                        return MOPEntryLockedReasons.PromotionApplied;
                }
                if (DBValueToCLRConverter.ToInt(mop.IsDenoApplicable, 0) == 1)
                    return MOPEntryLockedReasons.DenominationEntryAllowed;
            }
            else {
                if (DBValueToCLRConverter.ToInt(mop.IsDenoApplicable, 0) == 1)
                    return MOPEntryLockedReasons.DenominationEntryAllowed;
            }

            if (mop.MOPType.ToUpper() == "CNR")
                return MOPEntryLockedReasons.CNRExists;

            if (mop.MOPType.ToUpper() == "CNI")
                return MOPEntryLockedReasons.CNIExists;

            if (this.NetPayable < 0) {
                return MOPEntryLockedReasons.NetPayableIsNegative;
            }
            return MOPEntryLockedReasons.Unlocked;
        }

        /// <summary>
        /// Recomputes earned points from a copy of the items. When the benefit does not apply
        /// during item promotions, only items without a satisfied item promotion are copied;
        /// otherwise all are. With no items selected it returns and LPPointsEarned is unchanged.
        /// </summary>
        private void ResolvePointBenefit() {
            POSModifiableBillCollection.POSBillItemsRow[] results = null;
            POSModifiableBillCollection.POSBillItemsDataTable returnTable = new POSModifiableBillCollection.POSBillItemsDataTable();
            // Selection of the bill items to be used is based on the Points Benefit criteria table
            if (Customer.Card.PointBenefit.LoyaltyBenefitApplicabilityDuringItemPromo == 0) {
                results = (POSModifiableBillCollection.POSBillItemsRow[])_posBillItems.Select("ItemPromoSatisfied = 0");
                if (results != null)
                    if (results.Length != 0)
                        Utilities.BuildTypedDataTable(returnTable, results.CopyToDataTable());
            }
            else {
                Utilities.BuildTypedDataTable(returnTable, _posBillItems);
            }
            if (returnTable.Rows.Count == 0) return;
            POSModifiableBillCollection.POSBillItemsRow[] assortmentItems = null;

            // With a promo code, the resolver also gets the promotion's buy-assortment items, or
            // all copied items when there is no assortment, keeping only positive quantities.
            if (!string.IsNullOrEmpty(this.PromoCode)) {
                // assortment based on promotion
                DataSet promoDS = _DAL.GetPromoDetails(null, new FilterCriteria("PromoMasterId = '" + this.PromoCode.Replace("'", "''") + "'"), null);
                string promoAssortmentId = DBValueToCLRConverter.ToString(promoDS.Tables[0].Rows[0]["BuyAssortmentId"], "");
                Assortment promoAssortment = new Assortment();
                if (!string.IsNullOrEmpty(promoAssortmentId)) {
                    promoAssortment = Assortment.Get(promoAssortmentId);
                    assortmentItems = AssortmentFetcher.GetMatchingItems(promoAssortment, returnTable);
                }
                else {
                    assortmentItems = new POSModifiableBillCollection.POSBillItemsRow[returnTable.Rows.Count];
                    returnTable.Rows.CopyTo(assortmentItems, 0);
                }
                assortmentItems = assortmentItems.Where(row => row.Qty > 0).ToArray();
            }

            // Item point values are zeroed on the copy, points are resolved, and the copy is
            // merged back into the bill's item table.
            using (BypassAuthorizationChecks) {
                foreach (POSModifiableBillCollection.POSBillItemsRow row in returnTable)
                    row.LPPointsCalculated = 0;

                decimal? points = _loyaltyPointsResolver.Resolve(Customer.Card, returnTable, this.PromoCode, assortmentItems);
                LPPointsEarned = points;
            }

            using (BusinessCodeContext) {
                _posBillItems.Merge(returnTable);
            }
        }

        /// <summary>
        /// Renumbers payment rows 1..n in table order and, outside Load, moves denominations from
        /// each row's old id to its new one. Removing row 2 of ids 1 to 4, with denominations on 3
        /// and 4, leaves rows 1, 3, 4 renumbered 1, 2, 3, and their denominations move from 3 to 2
        /// and from 4 to 3.
        /// </summary>
        private void GeneratePseudoPOSBillMOPIds(bool isInLoadMethod) {
            int currentPOSBillMOPId;

            SortedDictionary<int, int> MOPwithDenominations = new SortedDictionary<int, int>();
            using (BypassChangeTracking) {
                using (BypassAuthorizationChecks) {

                    int sequence = 0;
                    foreach (POSModifiableBillCollection.POSBillMOPsRow MopRow in _posBillMOPs.Rows) {
                        if (!isInLoadMethod) {
                            currentPOSBillMOPId = MopRow.POSBillMOPId;
                            MopRow.POSBillMOPId = ++sequence;
                            // Only the first row with a given old id is mapped. After CopyMOP the
                            // copy shares its source's id, so the denominations stay with the
                            // source, which comes first.
                            if (MopRow.IsDenoApplicable == 1 && !MOPwithDenominations.ContainsKey(currentPOSBillMOPId))
                                MOPwithDenominations.Add(currentPOSBillMOPId, MopRow.POSBillMOPId);
                        }
                        else {
                            MopRow.POSBillMOPId = ++sequence;
                        }
                    }
                    List<KeyValuePair<int, int>> MOPwithDenominationsToFix = MOPwithDenominations.ToList();
                    // Old ids are remapped from highest to lowest. All denominations are selected
                    // by their old ids before any is moved, so a row moved to an id that is still
                    // pending (after an insert or a removal) is not picked up again.
                    MOPwithDenominationsToFix.Reverse();
                    List<POSModifiableBillCollection.POSBillMOPDenosRow[]> mopDenoSets = new List<POSModifiableBillCollection.POSBillMOPDenosRow[]>();
                    foreach (KeyValuePair<int, int> item in MOPwithDenominationsToFix)
                        mopDenoSets.Add((POSModifiableBillCollection.POSBillMOPDenosRow[])_posBillMOPDenos.Select("POSBillMOPId = " + item.Key));

                    // Give the changed POSBillMOPId to those denominations also
                    for (int setIndex = 0; setIndex < mopDenoSets.Count; setIndex++) {
                        foreach (POSModifiableBillCollection.POSBillMOPDenosRow mopDeno in mopDenoSets[setIndex])
                            mopDeno.POSBillMOPId = MOPwithDenominationsToFix[setIndex].Value;
                    }
                }
            }
        }

        /// <summary>
        /// Strips the point benefit id, benefit, factor and calculated points from each item and
        /// sets the bill's earned points to 0.
        /// </summary>
        private void ClearAllBenefitsFromCurrentBill() {
            // Clear all benefit entries
            using (BypassAuthorizationChecks) {
                foreach (POSModifiableBillCollection.POSBillItemsRow row in _posBillItems.Rows) {
                    row.SetLPPointBenefitIdNull();
                    row.SetLPPointBenefitNull();
                    row.SetLPPointEarnedFactorNull();
                    row.LPPointsCalculated = 0;
                }

                LPPointsEarned = 0;
            }
        }

        /// <summary>
        /// Clears the editable denomination fields but not DenoAmt.
        /// </summary>
        private void ClearMOPDenominationRow(POSModifiableBillCollection.POSBillMOPDenosRow mopDenominationToClear) {
            using (BypassAuthorizationChecks) {
                mopDenominationToClear.SetDenoNoNull();
                mopDenominationToClear.SetNoOfUnitNull();
                mopDenominationToClear.SetPerUnitValueNull();
                mopDenominationToClear.SetDescriptionNull();
            }
        }

        /// <summary>
        /// True when a CNI row has a negative tender; ComputeMOP and AllowColumnValueChangeExtended
        /// use it.
        /// </summary>
        private bool IsCNIExists() {
            bool bResult = false;
            DataRow[] myRow = _posBillMOPs.Select("MOPType = 'CNI' and Tender < 0");

            if (myRow.Length != 0)
                bResult = true;

            return bResult;
        }
        
        /// <summary>
        /// True when a DNI row has a positive tender; used by ComputeMOP.
        /// </summary>
        private bool IsDNIExists() {
            bool bResult = false;
            DataRow[] myRow = _posBillMOPs.Select("MOPType = 'DNI' and Tender > 0");

            if (myRow.Length != 0)
                bResult = true;

            return bResult;
        }
    }	
}
