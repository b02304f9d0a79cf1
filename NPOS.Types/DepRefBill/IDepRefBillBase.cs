/*
 * Declares the contract for a deposit or refund bill that is a root, savable and disposable
 * business object. Tender rows live in DepRefBillMOPs, and most mutating methods take a
 * posBillMOPId to attach or detach debit notes, credit notes, gift vouchers, redemption tokens,
 * card or wallet details. Several Can/Is members return a bool with an out string, so a caller can
 * test an operation before running it. Amounts, balance status, customer, terminal, order, audit
 * fields and user-defined field values are exposed as properties.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using NPOS.Types.MyStore;
using NPOS.Types.Currency;
using NPOS.Types.Terminal;
using NPOS.Types.MOP;
using NPOS.Types;
using NPOS.Types.Settlement;
using NPOS.Types.POSOrder;
using NPOS.Types.Customer;
using NPOS.Types.DocNumbering;

namespace NPOS.Types.DepRefBill
{
    /// <summary>
    /// A deposit or refund bill (DepRefBillBase).
    /// </summary>
    public interface IDepRefBillBase : IRootBusinessObject, ISavableBusinessObject, IDisposable
    {
        /// <summary>
        /// RemoveDebitNote takes the same posBillMOPId, and AssignCreditNote/RemoveCreditNote
        /// follow this pairing.
        /// </summary>
        void AssignDebitNote(int posBillMOPId, int POSBillDNId);
        /// <summary>
        /// Gift vouchers are added against a tender row but removed by voucher number alone, with
        /// no row id.
        /// </summary>
        void AddGiftVoucher(int posBillMOPId, string gvNo);
        void RemoveGiftVoucher(string gvNo);
        void RedeemGiftVouchers(int posBillMOPId);
        /// <summary>
        /// Each lookup takes a FilterCriteria and returns a typed table from DepRefBillCollection,
        /// as GetCreditNotes and GetRedemptionTokenList do.
        /// </summary>
        DepRefBillCollection.DebitNotesDataTable GetDebitNotes(FilterCriteria criteria);
        /// <summary>
        /// Takes a bill id explicitly instead of acting on this instance, as VoidBill and
        /// IncrementPrintCount also do.
        /// </summary>
        bool canPerformVoid(int depRefBillId, out string failureMessage);
        void VoidBill(int depRefBillId, string reasonId, string remarks);
        bool CanExecuteOperation(string appOperations);
        void IncrementPrintCount(int billid, int noOfCopies);
        void RemoveCreditNote(int posBillMOPId);
        void RemoveDebitNote(int posBillMOPId);
        void RemoveRedemptionToken(int posBillMOPId);
        void ClearAllMOP(ClearMOPOptions clearMOP);
        void ClearGlobalCN();
        bool IsPlutusIntegrated(out string failureReason);
        bool CanRedeemPoints(bool pointCheckNeeded, decimal points, out string failureReason);
        /// <summary>
        /// The flag lets a caller pass in whether redemption checks already passed, for example the
        /// outcome of CanRedeemPoints.
        /// </summary>
        int RedeemPoints(decimal points, bool redemptionChecksPassed);
        void AssignRedemptionToken(int tokenId, int posBillMOPId, bool copyMOP);
        decimal GetTokenValue(decimal points, out string failureReason);
        DepRefBillCollection.RedemptionTokensDataTable GetRedemptionTokenList(FilterCriteria criteria);
        void SaveWithCreditNote();
        void SaveWithDebitNote();
        /// <summary>
        /// TPEDC is nullable, so card details can be recorded without it.
        /// </summary>
        void UpdateCreditCardDetail(int posBillMOPId, string cardNumber, string validUpto, int? TPEDC, string tpResponseString, string tpEDCBankName, string tpEDCCardType, string tpBillRefNumber);
        void ClearMOPDenomination(int posBillMOPId);
        void ClearMOPDenomination(int posBillMOPId, int serialNo);
        DepRefBillCollection.CreditNotesDataTable GetCreditNotes(FilterCriteria criteria);
        void AssignCreditNote(int posBillMOPId, int POSBillCNId);
        /// <summary>
        /// One dictionary per value type, matching the string UDF, int? UDFNUM and DateTime?
        /// UDFDATE properties; nullable values allow a field to hold no value.
        /// </summary>
        void SetUDFValues(Dictionary<string, string> udfCurrentStringValues, Dictionary<string, int?> udfCurrentIntValues, Dictionary<string, decimal?> udfCurrentDecimalValues, Dictionary<string, DateTime?> udfCurrentDateTimeValues);
        bool IsUDFEntryRequired();
        bool CanEditDepositBill(out string failureReason);
        bool CanCreateDepositBill(out string failureReason);
        bool CanCreateRefundBill(out string failureReason);
        bool CanEditRefundBill(out string failureReason);
        bool IsWalletPaymentDone(string walletShortCode, int POSBillId);
        bool IsSessionActive();
        bool IsUDFConfigured();
        /// <summary>
        /// C# requires both out amounts to be assigned before return, so they come back whatever
        /// the bool result.
        /// </summary>
        bool IsCollectionRefundAmtDifferentAfterModification(out decimal collectionAmtBeforeModify, out decimal collectionAmtAfterModification);
        bool IsOTPVerified();
        /// <summary>
        /// Both values are nullable; ClearOTPValidationDetails takes the same pair.
        /// </summary>
        void SetOTPValidationDetailsForSavingInDepRefBill(int? OTPCode, int? OTPAuthorizedBy);
        void ClearOTPValidationDetails(int? OTPCode, int? OTPAuthorizedBy);
        /// <summary>
        /// Audit fields are settable here, unlike most bill properties, which are get-only.
        /// </summary>
        int CreatorId { get; set; }
        DateTime CreatedOn { get; set; }
        int ModifierId { get; set; }
        String ModifierName { get; set; }
        DateTime ModifiedOn { get; set; }
        DataTable GetPOSSMSTasks(string EventShortName);
        DataTable GetPOSSMSTextAndRecipients(string query);
        void UpdateWalletDetail(int posBillMOPId, string details);
        void RevertWalletPayment(int posBillMOPId);
        void ClearCreditNote();
        /// <summary>
        /// CanAssignCustomer takes the same CustomerInfo, so assignment can be tested first; the
        /// bill exposes a single Customer.
        /// </summary>
        void AssignCustomer(CustomerInfo customerInfo, bool assignCustomerWithoutCard);
        void RemoveCustomer();
        bool CanAssignCustomer(CustomerInfo customerInfo);
        void CopyMOP(int sourcePOSBillMOPId);
        void RemoveMOP(int POSBillMOPId);
        /// <summary>
        /// Returns a MOPEntryLockedReasons value rather than a bool.
        /// </summary>
        MOPEntryLockedReasons IsMOPLocked(int posBillMOPId);
        bool CanConnectWeb(out string failureReason);
        decimal GetCreditCardTenderValue(int posBillMOPId);
        string BillNo { get; }
        string DepRefType { get; }
        string Remarks { get; set; }
        /// <summary>
        /// Amount and the other totals are get-only, so callers cannot set them through this
        /// interface.
        /// </summary>
        decimal Amount { get; }
        CustomerInfo Customer { get; }
        TerminalInfo Terminal { get; }
        decimal AdjustedAmount { get; }
        decimal CollectionAmount { get; }
        decimal BalanceAmount { get; }
        BalanceStatus BillBalanceStatus { get; }
        int NoOfPrints { get; }
        /// <summary>
        /// Rows of this table carry the CNIStoreId and CNIBillNo credit-note columns.
        /// </summary>
        DepRefBillCollection.DepRefBillMOPsDataTable DepRefBillMOPs { get; }
        DepRefBillCollection.DepRefBillMOPDenoDataTable DepRefBillMOPDenos { get; }
        /// <summary>
        /// Ten string, five int? and five DateTime? user-defined fields, all get-only here.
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
        POSOrderInfo POSOrder { get; }
        string GUID { get; set; }
        /// <summary>
        /// Wallet fields are settable strings, unlike the user-defined fields above.
        /// </summary>
        string WalletMobile { get; set; }
        string WalletOTP { get; set; }
        string WalletRefNumber { get; set; }
        string WalletResponse { get; set; }
        int SessionId { get; set; }
    }
}
