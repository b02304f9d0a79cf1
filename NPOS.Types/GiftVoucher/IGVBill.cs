/*
 * Declares the contract for a gift voucher sale bill: a root business object that can be saved,
 * records its creator and modifier, and must be disposed. Callers work on the bill through
 * customer assignment, gift voucher leaves, payment entries (MOPs) addressed by integer ids,
 * credit notes, redemption tokens, wallet and card tenders, user-defined fields and OTP details.
 * Its mostly get-only amount properties expose the bill's totals.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using NPOS.Types.Security;
using NPOS.Types.DocNumbering;
using NPOS.Types.Customer;
using NPOS.Types.POS;
using NPOS.Types.MyStore;
using NPOS.Types.Terminal;
using NPOS.Types.Discount;
using NPOS.Types.SalesPerson;
using NPOS.Types.Currency;

namespace NPOS.Types.GiftVoucher
{
    /// <summary>
    /// Implemented by GVBillModel.
    /// </summary>
    public interface IGVBill : IRootBusinessObject, ISavableBusinessObject, ICreationTrackingTarget, IModificationTrackingTarget, IDisposable
    {
        void ClearCreditNote();
        /// <summary>
        /// The flag allows a customer to be assigned without a card. CanAssignCustomer takes the
        /// same CustomerInfo and returns a bool, so a caller can check it before making this call.
        /// </summary>
        void AssignCustomer(CustomerInfo customerInfo, bool assignCustomerWithoutCard);
        void RemoveCustomer();
        void RemoveGiftVoucher(int GVLeavesId);
        bool CanAssignCustomer(CustomerInfo customerInfo);
        void UpdateWalletDetail(int posBillMOPId, string details);
        void RevertWalletPayment(int posBillMOPId);
        Boolean IsSessionActive();
        void CopyMOP(int sourcePOSBillMOPId);
        void RemoveMOP(int POSBillMOPId);
        /// <summary>
        /// Returns a MOPEntryLockedReasons value rather than a bool, so the caller learns why an
        /// entry is locked, not only whether it is.
        /// </summary>
        MOPEntryLockedReasons IsMOPLocked(int posBillMOPId);
        /// <summary>
        /// Like IsPlutusIntegrated, CanRedeemPoints, GetTokenValue and
        /// IsSettlementThresholdCrossed, this method reports its problem through an out string
        /// beside the main result.
        /// </summary>
        bool CanConnectWeb(out string failureReason);
        decimal GetCreditCardTenderValue(int posBillMOPId);
        void RemoveCreditNote(int posBillMOPId);
        void RemoveRedemptionToken(int posBillMOPId);
        void ClearAllMOP(ClearMOPOptions clearMOP);
        void ClearGlobalCN();
        bool IsPlutusIntegrated(out string failureReason);
        bool CanRedeemPoints(bool pointCheckNeeded, decimal points, out string failureReason);
        /// <summary>
        /// The caller passes in whether the redemption checks have already passed, so this method
        /// gets that outcome from its argument.
        /// </summary>
        int RedeemPoints(decimal points, bool redemptionChecksPassed);
        /// <summary>
        /// The copyMOP flag pairs with CopyMOP, which duplicates a payment entry from a source id.
        /// </summary>
        void AssignRedemptionToken(int tokenId, int posBillMOPId, bool copyMOP);
        decimal GetTokenValue(decimal points, out string failureReason);
        GiftVoucherCollection.RedemptionTokensDataTable GetRedemptionTokenList(FilterCriteria criteria);
        void SaveWithCreditNote();
        void UpdateCreditCardDetail(int posBillMOPId, string cardNumber, string validUpto, int? TPEDC, string TPResponseString, string TpEDCBankName, string TpEDCCardType, string TpBillRefNumber);
        void ClearMOPDenomination(int posBillMOPId);
        /// <summary>
        /// This overload adds a serialNo to the posBillMOPId, while the other overload takes only
        /// the payment entry id.
        /// </summary>
        void ClearMOPDenomination(int posBillMOPId, int serialNo);
        GiftVoucherCollection.CreditNotesDataTable GetCreditNotes(FilterCriteria criteria);
        void AssignCreditNote(int posBillMOPId, int POSBillCNId);
        bool IsSettlementThresholdCrossed(out string reason);
        DataSet GetSalesPersons();
        bool CanSearchCreditNoteFromList();
        bool CanExecuteOperation(string appOperations);
        void IncrementPrintCount(int billid, int noOfCopies);
        /// <summary>
        /// The values come back in four string-keyed dictionaries, split into string, int?,
        /// decimal? and DateTime? values. SetUDFValues takes the same four shapes, so dictionaries
        /// read here can be edited and passed back.
        /// </summary>
        void GetUDFCurrentValues(out Dictionary<string, string> udfCurrentStringValues, out Dictionary<string, int?> udfCurrentIntValues, out Dictionary<string, decimal?> udfCurrentDecimalValues, out Dictionary<string, DateTime?> udfCurrentDateTimeValues);
        void SetUDFValues(Dictionary<string, string> udfCurrentStringValues, Dictionary<string, int?> udfCurrentIntValues, Dictionary<string, decimal?> udfCurrentDecimalValues, Dictionary<string, DateTime?> udfCurrentDateTimeValues);
        bool IsUDFConfigured();
        bool IsUDFEntryRequired();
        bool IsExecuteAllowed(string appOperations);
        DataTable GetPOSSMSTasks(string EventShortName);
        DataTable GetPOSSMSTextAndRecipients(string query);
        bool IsOTPVerified();
        /// <summary>
        /// Both OTP methods take a nullable code and a nullable authorizer id, so either can be
        /// passed as null.
        /// </summary>
        void SetOTPValidationDetailsForSavingInGVBill(int? OTPCode, int? OTPAuthorizedBy);
        void ClearOTPValidationDetails(int? OTPCode, int? OTPAuthorizedBy);
        int GVBillId { get; }
        string GVBillNo { get; }
        DateTime BillDate { get; }
        string Remarks { get; set; }
        decimal GrossAmount { get; }
        /// <summary>
        /// DiscountAmount and DiscountFactor are nullable and settable. NetAmount is settable too,
        /// while NetAmt is a separate get-only value.
        /// </summary>
        decimal? DiscountAmount { get; set; }
        decimal? DiscountFactor { get; set; }
        DiscountInfo Discount { get; }
        decimal NetAmount { get; set; }
        CustomerInfo Customer { get; }
        decimal IGrossAmt { get; }
        TerminalInfo Terminal { get; }
        decimal ChargeAmt { get; }
        string MemoDiscountProcess { get; }
        decimal MRPAmt { get; }
        decimal BasicAmt { get; }
        decimal PromoAmt { get; }
        decimal IDiscountAmt { get; }
        decimal MDiscountAmt { get; }
        decimal NetAmt { get; }
        decimal NetPayable { get; }
        decimal PaidAmt { get; }
        decimal DueAmount { get; }
        decimal ReturnAmt { get; }
        decimal RoundOff { get; }
        decimal SaleAmt { get; }
        decimal ChangeRefund { get; }
        BalanceStatus BillBalanceStatus { get; }
        bool OnlinePrintingState { get; }
        int NoOfPrints { get; }
        /// <summary>
        /// The payment entries, their denominations and the voucher leaves are exposed as typed
        /// tables from GiftVoucherCollection.
        /// </summary>
        GiftVoucherCollection.GVBillMOPsDataTable GVBillMOPs { get; }
        GiftVoucherCollection.GVBillMOPDenoDataTable GVBillMOPDenos { get; }
        GiftVoucherCollection.GVLeavesDataTable GiftVouchers { get; }
        SalesPersonInfo SalesPerson { get; }
        /// <summary>
        /// There are ten string fields, five int? fields and five DateTime? fields, but no decimal
        /// property, even though the UDF dictionaries carry a decimal? group.
        /// </summary>
        string UDF1 { get; }
        string UDF2 { get; }
        string UDF3 { get; }
        string UDF4 { get; }
        string UDF5 { get; }
        string UDF6 { get; }
        string UDF7 { get; }
        string UDF8 { get; }
        string UDF9 { get; }
        string UDF10 { get; }
        int? UDFNUM01 { get; }
        int? UDFNUM02 { get; }
        int? UDFNUM03 { get; }
        int? UDFNUM04 { get; }
        int? UDFNUM05 { get; }
        DateTime? UDFDATE01 { get; }
        DateTime? UDFDATE02 { get; }
        DateTime? UDFDATE03 { get; }
        DateTime? UDFDATE04 { get; }
        DateTime? UDFDATE05 { get; }
        string GUID { get; set; }
        /// <summary>
        /// These wallet values are settable strings held on the bill, apart from the id-based
        /// UpdateWalletDetail and RevertWalletPayment methods.
        /// </summary>
        string WalletMobile { get; set; }
        string WalletOTP { get; set; }
        string WalletRefNumber { get; set; }
        string WalletResponse { get; set; }
        /// <summary>
        /// The session id is settable. IsSessionActive reports on the session as a bool.
        /// </summary>
        int SessionId { get; set; }
        /// <summary>
        /// The creation and modification values are settable, so they can be written directly on
        /// this object.
        /// </summary>
        int CreatorId { get; set; }
        DateTime CreatedOn { get; set; }
        int ModifierId { get; set; }
        string ModifierName { get; set; }
        DateTime ModifiedOn { get; set; }
    }
}
