/*
 * Declares the storage and web operations that deposit and refund bill code calls, with no
 * implementation of its own. Many reads take the same ColumnList, FilterCriteria and SortOrder
 * triple and return an untyped DataSet, so callers read results by table and column name. A few
 * reads return a single decimal, bool or nullable id instead. The Insert methods return an int or
 * Int32, except InsertDepRefBillMOP, InsertPOSBillCNAdj and InsertPOSBillCN_Web, which return
 * nothing. Rows travel as DataTables and as row arrays and tables of DepRefBillCollection, so
 * those schemas are part of the contract.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using NPOS.Types;
using NPOS.Types.POSOrder;

namespace NPOS.Types.DepRefBill
{
    /// <summary>
    /// Implemented by DepRefBillDataAccess.
    /// </summary>
    public interface IDepRefBillDataAccess
    {
        /// <summary>
        /// This is the three-argument read shape that most Get methods below repeat; the tables and
        /// columns of the returned DataSet depend on columnsToFetch and on the implementation.
        /// </summary>
        DataSet GetDepRefBills(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetDepRefBillMOPs(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetMOPDenominationForBill(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetPOSBill(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);
        DataSet GetPOSGVBill(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);
        DataSet GetAdjustedCNR(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        void UpdateRedemptionInWeb(string cardNo, decimal points);
        DataSet GetLastTokenSequence();
        decimal GetPosBillCSH(string customerId, DateTime date);
        /// <summary>
        /// Takes the same customer and date as GetPosBillCSH plus a posBillId. Both return a plain
        /// decimal rather than a DataSet.
        /// </summary>
        decimal GetPosBillModificationCSH(string customerId, DateTime date, Int32 posBillId);
        /// <summary>
        /// tokenNo is passed in, not produced by this call. GetLastTokenSequence is the read on
        /// this interface that returns token sequence data.
        /// </summary>
        int GenerateToken(string tokenNo, DateTime redeemOn, string cardNo, string lpPointBenefitDetailId, decimal redeemedPoints, decimal rewardAmount);
        DataSet GetRedemptionTokenList(FilterCriteria criteria);
        DataSet CheckIfRedemptionTokenExists();
        /// <summary>
        /// Overloaded with the three-argument GetMOPInfo further down. A call with one argument,
        /// GetMOPInfo(null) included, resolves here because the other overload needs three.
        /// </summary>
        DataSet GetMOPInfo(int? depRefBillId);
        DataSet GetCurrencyInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetCreditNotes(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);
        DataSet GetDebitNotes(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);
        DataSet GetDocSchemes(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);
        DataSet GetTerminalInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetUDFInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        /// <summary>
        /// Parameters are positional and many share a type: ten UDF strings, five nullable int
        /// UDFNUM values and five nullable DateTime UDFDATE values follow amount, so an argument
        /// shifted by one place still compiles. The Int32 result has the same type as
        /// posDepRefBillId of InsertDepRefBillMOP.
        /// </summary>
        Int32 InsertDepRefBill(int billId, string billNo, DateTime billDate, string depRefType, int terminalId, Int32 POSSessionId, string customerId ,string remarks,int noOfPrints,string LPCardNo, decimal amount, string UDFString1, string UDFString2, string UDFString3, string UDFString4, string UDFString5, string UDFString6, string UDFString7, string UDFString8, string UDFString9, string UDFString10, int? UDFNUM01, int? UDFNUM02, int? UDFNUM03, int? UDFNUM04, int? UDFNUM05, DateTime? UDFDATE01, DateTime? UDFDATE02, DateTime? UDFDATE03, DateTime? UDFDATE04, DateTime? UDFDATE05, DateTime createdOn, int createdBy, DateTime lastModifiedOn, int lastModifiedBy, long dataVersion, POSOrderInfo posOrder,int? OTPCode,string customerMobileNo,int? OTPAuthorizedBy, string GUID,int? docSchemeId);
        /// <summary>
        /// The MOP rows and their denominations arrive as two separate DataTables. isInEditMode is
        /// the only bool, and the CNR and WLT values are plain strings and ints.
        /// </summary>
        void InsertDepRefBillMOP(bool isInEditMode, int posDepRefBillId, DateTime billDate, DataTable depRefBillMOPs, DataTable depRefBillMOPDenos, int POSSessionId, string issuedSiteCUID, string CNRBillNo, int CNRStoreId ,string WLTMobileNumber, string WLTOTP, string WalletRefNumber, string WLTResponse);
        /// <summary>
        /// isGlobalCN and isDownloaded are Int32 flags, not bool, and posOrderId is the only
        /// nullable argument.
        /// </summary>
        int InsertDepRefBillCN(string CNNo, DateTime CNDate, string customerId, string remarks , decimal amount, Int32 CNIPOSDepRefBillId, Int32? posOrderId, Int32 isGlobalCN, Int32 isDownloaded, string globalPOSBillCNId, string globalPOSBillCNNO,int CNIStoreId,string CNIBillNO, int docSchemeId,Int32 terminalId);
        int DownloadPOSBillCN(string CNNo, DateTime CNDate, string customerId, string remarks , decimal amount, string billType, Int32 isGlobalCN, string globalPOSBillCNId, string globalPOSBillCNNO, Int32 isDownloaded, Int32 CNIStoreId, string CNIBillNo);
        int InsertDepRefBillDN(string DNNo, DateTime DNDate, string customerId, string remarks , decimal amount, Int32 DNIDepRefBillId, Int32 isReceived, Int32 CreatorId, DateTime CreatedOn, int docSchemeId,Int32 terminalId);
        /// <summary>
        /// Unlike the other triple reads, this returns one nullable id, so callers must handle
        /// null.
        /// </summary>
        Int32? GetSettlementId(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetTokenDetails(int receivedPOSBillId, int lpRedemptionTokenId);
        DataSet GetCreditNoteDetails(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        bool IsDateSettled(DateTime dateToCheck);
        DataSet GetSettlementData(ColumnList columnsToFetch, FilterCriteria criteria , SortOrder sortOrder);
        DataSet GetGiftVoucherDataFromWEB(string gvNo);
        /// <summary>
        /// Reports success as a bool and also fills gvLeavesDataVersion, a map from string keys to
        /// long values. The out argument is assigned by the callee and is only meaningful after the
        /// call returns.
        /// </summary>
        bool LockGVLeavesInWeb(DepRefBillCollection.DepRefBillMOPDenoRow[] gvLeaves, string lockedTerminal, string lockedBy, DateTime? lockedOn, int? lastBillId, string lastBillType, string lockedCUID, out Dictionary<string, long> gvLeavesDataVersion);
        /// <summary>
        /// isRedeemed is an int, not a bool, and redeemedOn may be null.
        /// </summary>
        bool RedeemGVLeaves(DepRefBillCollection.DepRefBillMOPDenoRow[] gvLeaves, int isRedeemed, int depRefBillId, string siteCUID, DateTime? redeemedOn);
        void ResetLockInfoInWeb(DepRefBillCollection.DepRefBillMOPDenoRow[] gvs);
        /// <summary>
        /// Carries the same UDF parameters as InsertDepRefBill, in the same order, and the same
        /// long dataVersion type.
        /// </summary>
        void UpdateDepRefBill(int depRefBillId, string remarks, int modifierId, DateTime modifiedOn, string UDFString1, string UDFString2, string UDFString3, string UDFString4, string UDFString5, string UDFString6, string UDFString7, string UDFString8, string UDFString9, string UDFString10, Int32? UDFNUM01, Int32? UDFNUM02, Int32? UDFNUM03, Int32? UDFNUM04, Int32? UDFNUM05, DateTime? UDFDATE01, DateTime? UDFDATE02, DateTime? UDFDATE03, DateTime? UDFDATE04, DateTime? UDFDATE05, long dataVersion , Int32? POSOrderId);
        void SaveAsVoidBill(int depRefBillId, DateTime voidOn, int voidById, string WLTRefundRefNumber, string WLTRefundResponse, string GUID, string reasonId, string remarks);
        void UpdatePrintCount(int billId, int noOfCopies);
        void UpdateDepositBillAmount(int billId, decimal amount);
        /// <summary>
        /// Overload of GetMOPInfo that takes the read triple instead of a nullable id.
        /// </summary>
        DataSet GetMOPInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        int InsertPOSBillCN(string CNNo, DateTime CNDate, string customerId, string remarks , decimal amount, Int32 CNIPOSBillId);
        void InsertPOSBillCNAdj(int POSBillCNId, DateTime billDate, int CNRPOSBillId, string CNRBillType, decimal CNRAmount, string globalPOSBillCNId, string CUID, int CNIStoreId, string CNIBillNO, Int32 CNRStoreId, string CNRBillNO);
        void InsertPOSBillCN_Web(string globalBillCNId, string globalBillCNNo, DateTime CNDate, string remarks, decimal amount, string CNIBillType, string siteCUID, int CNIPOSBillId, string customerId, int CNIStoreId, string CNIBillNO, string encryptedOTP);
        void UpdatePOSBillCN(int CNId, int isGlobalCN, string globalPOSBillCNId, string globalPOSBillCNNo, int isDownloaded, int issuedStoreId, string CNIBillNo, string OTP);
        void TrackEvent(string eventType, string refCode);
        DataSet GetGlobalCN_Web(string globalPOSBillCNIds);
        void UpdateVoidInfoInGlobalCN_Web(string globalPOSBillCNId);
        DataTable GetPOSSMSTasks(string EventShortName);
        DataTable GetPOSSMSTextAndRecipients(string query);
        /// <summary>
        /// Returns one decimal for the triple rather than a DataSet.
        /// </summary>
        decimal GetCollectionRefundAmtForBill(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        void UpdateBillMOPs(int posBillId, DateTime billDate, DataTable dtbPOSBillMOPs, DataTable posBillMOPDenos);
        /// <summary>
        /// Overload of GetCreditNotes that takes a single string of globalPOSBillCNIds instead of
        /// the triple; GetGlobalCN_Web takes the same kind of string.
        /// </summary>
        DataSet GetCreditNotes(string globalPOSBillCNIds);
        void UpdateGlobalCNAdjustmentInfoInWeb(DepRefBillCollection.GlobalDepRefBillCNDataTable globalCNs, string storeCUID, int? lastBillId, string userName, string terminal);
        DataSet GetLastBillInCurrentTerminal(int terminalId);
    }
}
