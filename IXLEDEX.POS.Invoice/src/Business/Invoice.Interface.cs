/*
 * Declares what the program can ask of a point-of-sale bill: the events it raises, its read-only
 * totals and typed tables, write-only third-party CRM and wallet fields, and the methods that add
 * and edit items, apply discounts and promotions, take payment per mode of payment, adjust credit
 * and debit notes, hold, recall, return and void bills, handle delivery slips and record session
 * closure. Items are addressed by an int item serial and payment lines by a posBillMOPId, and
 * these two keys tie the query and edit methods together. Many checks are bool methods with an out
 * reason string, declared beside the method that acts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IXLEDEX.POS.Terminal.Business;
using VeldeBex;
using VeldeBex.EventBroker;
using VeldeBex.Core;
using System.Drawing.Printing;
using VeldeBex.Types;
using NPOS.Types.ItemMaster;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using VeldeBex.Windows.Forms;
using IXLEDEX.POS.Invoice.Business.Promotion;

using NPOS.Types;
using NPOS.Types.Customer;
using NPOS.Types.Discount;

namespace IXLEDEX.POS.Invoice.Business
{
    /// <summary>
    /// Saving itself comes from ISavableBusinessObject; the two save methods declared here are the
    /// credit note and debit note variants.
    /// </summary>
    public interface IInvoice:IRootBusinessObject,ISavableBusinessObject
    {
        event CancelHoldBillEventHandler HoldBillCancelled;
        event UserSwitchedEventHandler UserSwitched;
        event PromoClearedInCurrentBillEventHandler PromoClearedInCurrentBill;
        event PromoResumedInCurrentBillEventHandler PromoResumedInCurrentBill;
        event BillItemsResequencedEventHandler BillItemsResequenced;
        event EventHandler VFDRefreshRequired;
        event AfterPromoItemSpliitingEventHandler AfterPromoItemSplitting;
        /// <summary>
        /// C# is case-sensitive, so this event and the cashBalanceLimitCrossed method further down
        /// are two separate members.
        /// </summary>
        event EventHandler CashBalanceLimitCrossed;
        /// <summary>Raised as the bill's save begins; a BeforeSaveException thrown by a handler stops the save.</summary>
        event EventHandler BeforeSave;
        #region Properties
        int POSBillId{get;}
		string BillNo{get;}
		DateTime BillDate{get;}
		string IssuedCRNoteNo{get;}
		string IssuedDNoteNo{get;}
		string Remarks{get;set;}
		int NoOfPrints{get;}
		string MemoDiscountProcess { get;}
		/// <summary>
		/// Every amount and quantity property here is get-only, so through this interface totals
		/// change only as a side effect of item, discount and payment calls.
		/// </summary>
		decimal SaleAmt { get;}
		decimal ReturnAmt { get;}
		decimal GrossAmt { get;}
		decimal IGrossAmt { get;}
		decimal MRPAmt { get;}
		decimal BasicAmt { get;}
		decimal PromoAmt { get;}
		decimal DiscountAmt { get;}
		decimal MaxDiscountAmt { get;}
		decimal IDiscountAmt { get;}
		decimal MDiscountAmt { get;}
		decimal NetAmt { get;}
		decimal NetPayable { get;}
		decimal ChargeAmt { get;}
		decimal RoundOff { get;}
        decimal PaidAmt { get;}
		decimal DueAmount { get;}
		decimal ChangeRefund { get;}
        decimal ExTaxAmt { get;}
		BalanceStatus BillBalanceStatus{get;}
        TerminalInfo Terminal { get;}
        POSSessionInfo Session { get;}
		CustomerInfo Customer { get;}
        StockPointInfo OutStockPoint { get;}
		POSSettlementInfo SettlementInfo { get;}
		DiscountInfo InvoiceDiscount { get;}
        SalesPersonInfo TaggedSalesPerson { get;}
        /// <summary>
        /// Unlike the bill's item, MOP and denomination tables, this search table has a setter, so
        /// a caller can replace it whole.
        /// </summary>
        POSBillSearch.BillDetailDataTable POSBillSearchItems { get;set;}
        POSBillItemCollection.POSBillItemDataTable POSBillItems { get;}
        POSBillItemCollection.POSBillMOPsDataTable POSBillMOPs { get;}
        decimal SaleQty { get;}
		decimal ReturnQty { get;}
		bool OnlinePrintingState{get;}
		bool ReturnMode { get; }
        //Promo properties
        string PromoCode { get;  }
		string PromoNo { get;  }
		string PromoName { get; }
		/// <summary>
		/// The promotion dates, times and slab bounds are nullable, so readers must handle null;
		/// start and end times are typed DateTime?, like the dates.
		/// </summary>
		DateTime? PromoStartDate { get; }
		DateTime? PromoEndDate { get; }
		DateTime? PromoStartTime { get; }
		DateTime? PromoEndTime { get; }
        string PromoAdvtMedia { get; }
		decimal? SlabRangeFrom { get; }
		decimal? SlabRangeTo { get; }
        string PromoBenefit { get; }
        string PromotionClearMode { get; }
        IXLEDEX.POS.Invoice.Business.POSBillItemCollection.POSBillMOPDenoDataTable POSBillMOPDenos { get; }
        /// <summary>
        /// The loyalty discount and points earned are nullable as well.
        /// </summary>
        decimal? LPDiscountAmt { get; }
        decimal? LPPointsEarned { get; }
        /// <summary>
        /// The customer display text is exposed here as two lines, while AddItem also hands display
        /// text out through its vfdOutput parameter.
        /// </summary>
        string VFDLine1 { get; }
        string VFDLine2 { get; }
        decimal SaleNetAmt { get; }
        decimal ReturnNetAmt { get; }
        /// <summary>
        /// Several ThirdPartyLoyalty names share one value: EasyRewardz, EASYREWARDZ and
        /// EASY_REWARDZ all equal ER, and InStore, NONE and Nil equal None. A comparison against
        /// any alias therefore matches, and a switch cannot list two aliases of one value as
        /// separate cases.
        /// </summary>
        ThirdPartyLoyalty ThirdPartyLoyalty { get; }
        string RedemptionMode { get; }
        POSBillItemCollection.RedeemGVDataTable GiftVouchers { get;}
        /// <summary>
        /// These CRM fields and the wallet fields below are set-only: a caller can store values
        /// into the bill but cannot read them back through this interface. The mobile number is a
        /// long?, so it cannot hold a leading zero.
        /// </summary>
        string TpCRMCustomerName { set; }
        long? TpCRMCustomerMobile { set; }
        string TpCRMRefNumber { set; }
        string TpCRMRedType { set; }
        decimal? TpCRMRedFactor { set; }
        string TpCRMDiscValidationCode { set; }
        string TpCRMCouponType { set; }
        string TpCRMCouponCode { set; }
        string GUID { get; set; }
        string WalletMobile { set; }
        string WalletOTP { set; }
        string WalletRefNumber { set; }
        string WalletResponse { set; }
        string WalletRefundRefNumber { set; }
        string WalletRefundResponse { set; }
        NPOS.Types.GST.TradeGroupInfo TradeGroup { get; }
        /// <summary>
        /// These two session MOP tables and CashBalance are settable, and the tables are untyped
        /// DataTable rather than the bill's typed tables.
        /// </summary>
        System.Data.DataTable BelroZaMOP { get; set; }
        System.Data.DataTable BelroZaMOPCount { get; set; }
        decimal CashBalance { get; set; }
        #endregion
        /// <summary>
        /// Returns an int and passes display text out through vfdOutput. The price and quantity
        /// arguments are nullable. orderItem defaults to null and isBillPromoGetItem to false;
        /// because C# compiles optional defaults into each call site, a change to them takes effect
        /// only when the callers are rebuilt.
        /// </summary>
        int AddItem(
            ItemInfo itemInfo
			, Decimal? applicableMRP
			, Decimal? applicableRSP
			, Decimal? proposedRSP
			, Decimal? qty 
			, out string vfdOutput
            , POSBillItemCollection.POSOrderItemsRow orderItem = null
			, bool isBillPromoGetItem=false
            );
		void AddItemComment(int itemSerial, string comment);
        void AddItemSalesPerson(int itemSerial, int salesPersonId);
        /// <summary>
        /// UntagSalesPerson takes no item serial, unlike AddItemSalesPerson and
        /// RemoveSalesPersonFromItem, which act on one item serial.
        /// </summary>
        void UntagSalesPerson();
        void RemoveSalesPersonFromItem(int itemSerial);
		/// <summary>
		/// Bill and item discounts are keyed by a string discount id, and factorOverride is a plain
		/// decimal with no null form.
		/// </summary>
		void DiscountInvoice (string discountId,decimal factorOverride);
		void DiscountItem(string discountId,int itemSerial,decimal factorOverride);
		void AddInvoiceDetail(string remarks);
		/// <summary>
		/// Hold returns an int, while CancelOnHold and Recall each take a held bill id;
		/// GetHeldInvoices returns the held bill table.
		/// </summary>
		int Hold();
		void CancelOnHold(int posBillHoldId);
		void Recall(int heldInvoiceId);
        void UpdateItemQuantity(int itemSerial, decimal quantity, bool ignoreStock);
        void UpdateItemPrice(int itemSerial, decimal price);
        void RemoveItem(int itemSerial);
        string ToggleSaleReturn(int itemSerial,bool isReturn);
        void AddItemByVoidDeliverySlip(System.Data.DataTable dtItemList);
        void AddItemsByDeliverySlipBeforeVoid(string deliverySlipNo, DeliverySlipOperations DSOperation);
        POSBillItemCollection.POSBillHoldDataTable GetHeldInvoices();
		POSBillItemCollection.DiscountsDataTable GetAvailableBillDiscounts();
		POSBillItemCollection.DiscountsDataTable GetAvailableItemDiscounts();
		POSBillItemCollection.SalesPersonsDataTable GetAvailableSalesPersons();
		void AssignCustomer(CustomerInfo customerInfo, bool assignCustomerWithoutCard);
		void RemoveCustomer();
		void ClearItemLevelDiscount(int itemSerial);
		void ClearBillLevelDiscount();
		POSBillItemCollection.ReturnItemsDataTable GetBillItemsForReturn(int billId);
        POSBillItemCollection.BillSearchListDataTable GetBills(string query);
        POSBillItemCollection.VoidBillSearchListDataTable GetVoidBills(string query);
        POSBillItemCollection.DeliverySlipListDataTable GetDeliverySlips(string query);
        void ReturnAllItemsFromBill(int billId);
        /// <summary>
        /// Returns an int and reports the purchased quantity through purchasedQty.
        /// ReturnSingleItemFromBillGlobal further down returns nothing and takes the source rows
        /// and a quantity instead of ids.
        /// </summary>
        int ReturnSingleItemFromBill(int billId,int posBillItemId,out decimal purchasedQty);
        void VoidBill(int billId, string reasonId, string remarks);
        POSBillItemCollection.SalesHistoryDataTable GetSalesHistoryForCustomer();
		void SetPrinterState();
        void SetReturnMode();
        int GetBillId(string billNo);
        /// <summary>
        /// Hands back the last bill's date and number through out parameters, beside the int it
        /// returns.
        /// </summary>
        int GetLastBillId(int terminalId, out DateTime billDate, out string billNo);
		void IncrementPrintCount(int billId,int noOfCopies);
        void IncrementDeliverySlipPrintCount(int slipId, int noOfCopies);
        void ResolvePromo();
        void ComputeItemRow(int itemSerial);
        /// <summary>
        /// CopyMOP returns a POSBillMOP row, while RemoveMOP returns nothing; both take a MOP id.
        /// </summary>
        POSBillItemCollection.POSBillMOP CopyMOP(int sourcePOSBillMOPId);
		void RemoveMOP(int POSBillMOPId);
        /// <summary>
        /// The Item and Bill scope names are aliases of ItemLevel and BillLevel, so passing either
        /// name of a pair has the same effect.
        /// </summary>
        void ClearPromotions(Promotion.PromotionScopes options);
        void ResumePromotions();
		/// <summary>
		/// Two overloads: one also takes a serialNo, the other takes only the MOP id.
		/// </summary>
		void ClearMOPDenomination(int posBillMOPId, int serialNo);
        void ClearMOPDenomination(int posBillMOPId);
		void ClearERRedemptionMOP();
        /// <summary>
        /// Returns NotLocked or a reason. Several names alias LockedPromotionsApplied, so a result
        /// equal to it also equals PromotionApplicable, ModifyLockedModesByActivePromotion and
        /// LockedBecausePromotion.
        /// </summary>
        MOPEntryLockedReasons IsMOPLocked(int posBillMOPId);
        POSBillItemCollection.CreditNotesDataTable GetCreditNotes(FilterCriteria criteria);
        POSBillItemCollection.DebitNotesDataTable GetDebitNotes(FilterCriteria criteria);
		/// <summary>
		/// The full and part adjustments differ only by amountToAdjust; the global variant takes
		/// its credit note as a DataSet rather than an id.
		/// </summary>
		void AdjustCreditNoteInFull(int posBillMOPId, int POSBillCNId);
		void AdjustCreditNoteInPart(int posBillMOPId, int POSBillCNId, decimal amountToAdjust);
        void AdjustGlobalCreditNoteInFull(int posBillMOPId, DataSet dstGlobalCreditNote);
        void RemoveCreditNote(int posBillMOPId);
		void AssignDebitNote(int posBillMOPId, int POSBillDNId);
		void RemoveDebitNote(int posBillMOPId);
		void SaveWithCreditNote();
		void SaveWithDebitNote();
        /// <summary>
        /// TpEDC is a nullable int, while the other third-party EDC fields are strings.
        /// </summary>
        void UpdateCreditCardDetail(int posBillMOPId, string cardNumber, string validUpto, int? TpEDC, string TpEDCResponse, string TpEDCBankName, string TpEDCCardType, string TpBillRefNumber);
        void UpdateWalletDetail(int posBillMOPId, string details);
        void RevertWalletPayment(int posBillMOPId);
        void UpdateOrRevertTpPayment(int posBillMOPId, string plugIn, bool success, string txn_ref_no);
        void ClearCreditCardDetail(int posBillMOPId);
        void ClearAllMOP(ClearMOPOptions clearMOP);
        void UpdatePOSBillItems(POSBillItemCollection.POSBillItemDataTable returnReasonItems);
        void ResetMOP(string MOPType);
        /// <summary>
        /// CanRedeemPoints returns a bool with a failure reason. RedeemPoints returns an int and
        /// takes redemptionChecksPassed as a flag. GetTokenValue reports a failure reason beside
        /// its decimal value.
        /// </summary>
        bool CanRedeemPoints(bool pointCheckNeeded, decimal points, out string failureReason);
        int RedeemPoints(decimal points, bool redemptionChecksPassed);
        decimal GetTokenValue(decimal points, out string failureReason);
        void AssignRedemptionToken(int tokenId, int posBillMOPId, bool copyMOP);
        void ResolveEMRCouponBenefit(out string returnString);
        POSBillItemCollection.RedemptionTokensDataTable GetRedemptionTokenList(FilterCriteria criteria);
        void RemoveRedemptionToken(int posBillMOPId);
        bool CanConnectWeb(out string failureReason);
        decimal GetCreditCardTenderValue(int posBillMOPId);
        /// <summary>
        /// SwitchUser takes a user name and password, and SwitchToLoginUser takes none; the
        /// UserSwitched event is declared above.
        /// </summary>
        void SwitchUser(string userName, string password);
        bool IsPasswordExpired(string userName, string password);
        void SwitchToLoginUser();
        /// <summary>
        /// Returns the price table with single RSP and MRP out values; GetApplicablePricesList near
        /// the end returns last RSP and MRP values instead. All four out values are nullable.
        /// </summary>
        DataTable GetApplicablePrices(ItemInfo item, out decimal? singleApplicableRSP, out decimal? singleApplicableMRP);
        void AddGiftVoucher(int posBillMOPId,string gvNo);
        void AddCapillaryGVs(string capillaryUserId,string gvNo,decimal currentValue,decimal lifetimeValue,string mobileNo,int posbillmopId);
        void ClearMOPDenosForCapillary();
        void RemoveGiftVoucher(string gvNo);
        void RedeemGiftVouchers();
        bool CanEditPrice(ItemInfo item, int itemSerial, decimal RSP, bool isInEditMode, out string failureReason);
        bool IsSettlementThresholdCrossed(out string reason);
        bool IsStockQtyAvailable(string barCode, out decimal availableQty);
        void UpdateItemQtyAndPrice(int itemSerial, decimal proposedQty, decimal price);
        bool CanChangeSaleFactor(string barCode, decimal proposedQty, out string failureReason);
        bool CanSearchCreditNoteFromList();
        bool CanIssueDebitNoteInPOSBill();
        bool IsUDFConfigured();
        /// <summary>
        /// Fills four out dictionaries keyed by string, holding string, int?, decimal? and
        /// DateTime? values. SetUDFValues takes the same four shapes, so values read here can be
        /// passed straight back.
        /// </summary>
        void GetUDFCurrentValues(out Dictionary<string, string> udfCurrentStringValues, out Dictionary<string, int?> udfCurrentIntValues, out Dictionary<string, decimal?> udfCurrentDecimalValues, out Dictionary<string, DateTime?> udfCurrentDateTimeValues);
        void SetUDFValues(Dictionary<string, string> udfCurrentStringValues, Dictionary<string, int?> udfCurrentIntValues, Dictionary<string, decimal?> udfCurrentDecimalValues, Dictionary<string, DateTime?> udfCurrentDateTimeValues);
        decimal GetDiscountableAmtForBillDiscount();
        /// <summary>
        /// Default equals Entry and NPOSTransaction equals Payment in OperationModes, so either
        /// name of a pair sets the same mode.
        /// </summary>
        void SetOperationMode(OperationModes mode);
        POSBillItemCollection.POSBillDeliverySlipsDataTable POSBillDeliverySlips { get; }
        /// <summary>
        /// AddItemsByDeliverySlip and AddItemsByDeliverySlipBeforeVoid take the same slip number
        /// and DeliverySlipOperations arguments. IssueDeliverySlip returns a slip id and number
        /// through out parameters.
        /// </summary>
        void AddItemsByDeliverySlip(string deliverySlipNo, DeliverySlipOperations DSOperation);
        void IssueDeliverySlip(out int deliverySlipId, out string deliverySlipNo);
        bool CanRemoveItem(int itemSerial, out string failureReason);
        bool CanVoidDeliverySlip(int deliverySlipId, out string failureReason);
        void VoidDeliverySlip(int deliverySlipId, string reasonId, string remarks);
        bool CanRemoveDeliverySlip(out string failureReason);
        void RemoveDeliverySlip(int deliverySlipId);
        void UpdateDeliverySlipCollection(POSBillItemCollection.POSBillDeliverySlipsDataTable deliverySlipTable);
        void ApplyDiscountToDeliverySlipItems();
        void SetDiscountApplicabilityToDeliverySlipItems();
        bool CanEditItemQty(int itemSerial, bool isInEditMode, out string failureReason);
        DataSet GetPOSBillItemList(int POSBillId);
        bool IsSalesPersonTaggingRequired();
        decimal GetTotalQtyofScannedItemInCurrentBill(string barcode);
        bool IsSalesPersonTaggingMandatory();
        int GetLastDeliverySlipId(int terminalId);
        bool CanClearPromotions();
        bool IsSalesPersonAvailable();
        POSBillItemCollection.POSBillItemDataTable GetBillItems(int billItemId);
        bool IsCustomerTaggedToOriginalBill(int posBillId);
        POSBillItemCollection.SalespersonsDataTable GetSalesPersons();
        void TenderPendingAmount(int posBillMOPId);
        bool LoadLastHeldBill();
        POSBillItemCollection.AvailablePOSDocSchemesDataTable GetAvailablePOSDocSchemes();
        void SetDocumentSchemeForCurrentBill(int schemeId);
        POSBillItemCollection.POSOrderItemsDataTable GetAvailableOrderItems(string itemId, string customerId);
        /// <summary>
        /// Both out dictionaries are keyed by int with string values: one for order items with
        /// several pending orders, the other for items issued in excess.
        /// </summary>
        void SetOffPOSOrderItems(out Dictionary<int, string> orderItemsWithMultiplePendingOrders, out Dictionary<int, string> orderItemsWithExcessQtyIssued);
        void SetOffPOSOrderCreditNotes();
        bool IsUDFEntryRequired();
        /// <summary>
        /// Besides the bool, reports a back-calculated discount percentage through its out
        /// parameter.
        /// </summary>
        bool IsInvoiceDiscountValidAsPerPolicy(out decimal backCalculatedDiscountPercentage);
        void ClearPOSOrderCreditNotes();
        void RemoveCurrentCapillaryVoucher(POSBillItemCollection.POSBillMOPDenoRow capDenominationToClear);
        void AssignRedemptionAmount();
        void ClearEasyRewardzBillDiscountFromItems();
        bool IsExtraDeliverySlipTagged(out Dictionary<int, string> extraDeliverySlips);
        int GetPOSBillHoldId();
        int HoldDeliverySlip();
        POSBillItemCollection.DeliverySlipHoldDataTable GetHeldDeliverySlips();
        void RecallHeldDeliverySlip(int heldDeliverySlipId);
        void CancelHeldDeliverySlip(int heldDeliverySlipId);
        bool LoadLastHeldDeliverySlip();
        int GetDeliverySlipHoldId();
        void ClearGlobalCN();
        DataTable GetPOSSMSTasks(string EventShortName);
        DataTable GetPOSSMSTextAndRecipients(string query);
        DataTable GetApplicablePromos();
        DataTable GetApplicablePromoDetails();
        DataTable GetPOSMailEvents(string eventName);
        /// <summary>
        /// Reports both the sale amount and the redemption amount through out parameters, alongside
        /// the bool.
        /// </summary>
        bool IsCapillaryRedemptionAmountGreaterThanSaleAmount(out decimal saleAmount, out decimal redemptionAmount);
        void ClearCapillaryLoyaltyBenefitsFromCurrentBill();
        void RemoveCardFromTaggedCustomer();
        bool CanModifyCustomer();
        bool IsCNIexists(int posbillid);
        bool IsPriceChangeLimitExceed(ItemInfo itemInfo, decimal popupRSP, decimal inputRSP, out string returnMessage);
        bool IsWalletPaymentDone(string walletShortCode, int POSBillId);
        int GetCustomerDebitStatus();
        void RemoveBillPromoGetItems();
        decimal GetItemTaxRate(POSBillItemCollection.POSBillItem item, NPOS.Types.GST.TaxMethods method);
        void UpdateEMRInfoInPOSBill(decimal accruedPoints, string pointReferenceNo, string couponReferenceNo, string couponCode, int? allowAccrual, string tpLoyaltyProvider, int emrSubmitStatus);
        void UpdateThirdPartyInPOSBill(string thirdParty);
        void UpdateThirdPartyInVoidBill(string thirdParty, int POSBillId);
        void UpdateEMRInfoInVoidBill(string guid,string tpLoyaltyProvider, int emrVoidSubmitStatus);
        void UpdateEMRCouponRefNo(string referenceNo, int POSBillId);
        void UpdateMOPCount(string MOPId, DataTable dtMOPCount);
        /// <summary>
        /// Success comes back through the out flag issaveSuccesful, not through a return value.
        /// </summary>
        void InsertCloseSessionDet(int sessionId, out bool issaveSuccesful);
        DataTable GetMOPs(int sessionId);
        DataTable GetBelroZaMOPCount(int sessionId);
        /// <summary>
        /// Takes a nullable drawer limit and returns a bool.
        /// </summary>
        bool cashBalanceLimitCrossed(decimal? cashDrawerLimitPOSBill);
        void ReturnSingleItemFromBillGlobal(POSBillSearch.BillDetailRow sourceBill, POSBillItemCollection.POSBillItem sourceItemRow, decimal qty, out decimal purchasedQty);
        /// <summary>
        /// The OTP code and the authorizing user are nullable ints, both here and in
        /// ClearOTPValidationDetails.
        /// </summary>
        void SetOTPValidationDetailsForSavingInPOSBill(int? OTPCode, int? OTPAuthorizedBy);
        bool IsOTPVerified();
        void ClearOTPValidationDetails(int? OTPCode, int? OTPAuthorizedBy);
        #region configuration to process the application operations
        /// <summary>
        /// Each check in this region returns a bool. Most also hand out a message or reason, and
        /// CanCreateCustomer hands out a user name. IsExecuteAllowed, CanSaleAdhoc,
        /// CanDiscountDeliverySlip and IsBillDiscOverriddenByMaxDiscAmt take no out value.
        /// </summary>
        bool CanCreateCustomer(out string userName);
        /// <summary>
        /// Takes the operation as a string, not as the Operations enum.
        /// </summary>
        bool IsExecuteAllowed(string appOperations);
        bool CanSaleAdhoc();
        bool CanDiscountDeliverySlip();
        bool CanAssignCustomer(out string failureReason);
        bool CanApplyEMRCoupon(out string message);
        bool CanCreatePayDrop(out string failureReason);
        bool IsBillDiscOverriddenByMaxDiscAmt();
        bool CanReturnBill(int billId, out string lockMessage);
        bool CanRecallHeldBill(int heldBillId, out string lockMessage);
        bool CanCancelHoldBill(int posBillHoldId, out string reason);
        #endregion configuration to process the application operations
        /// <summary>
        /// GetERCouponOfferData and GetERCouponAssortments return untyped DataSets, each keyed by a
        /// promo string.
        /// </summary>
        DataSet GetERCouponOfferData(string promoCode);
        DataSet GetERCouponAssortments(string POSPromo);
        void ResolveLoyaltyBenefit();
        /// <summary>
        /// This resolver and ResolveEMRCouponBenefit both hand their outcome text out through
        /// returnString instead of a return value.
        /// </summary>
        void ResolveERCouponBenefit(out string returnString);
        bool IsPANNotProvidedToTaggedCustomer(out string failureReason);
        void AddCustomerPAN(string PAN);
        System.Data.DataTable GetApplicablePricesList(ItemInfo _item, out decimal? lastApplicableRSP, out decimal? lastApplicableMRP);
        /// <summary>
        /// Reprint audit rows for live bills and void bills are written by separate methods that
        /// take the same bill id and copy count arguments.
        /// </summary>
        void InsertReprintBillAuditDet(int billId, int noOfCopy);
        void InsertReprintBillAuditvoidDet(int billId, int noOfCopy);
        void clearDictionary();
        void UpdateTransactionLog(int refId);
        /// <summary>
        /// The EMR members log API transactions, set an acknowledgement id by GUID, and check or
        /// read a bill's EMR submission state by bill id.
        /// </summary>
        void InsertEMRAPITransactionLog(NPOS.Types.EMRIntegrator.APITransactionLogInfo _apiTransactionLogInfo);
        void updateacknowledgementId(string gUID, string acknowledgementId);
        bool IsBillSubmittedToEMR(int billId);
        System.Data.DataTable GetPosBillVoidForEMR(int billId);
    }
}
