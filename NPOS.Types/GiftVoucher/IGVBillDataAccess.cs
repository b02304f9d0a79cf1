/*
 * Declares the data operations that the gift voucher billing code calls. They cover lookups that
 * return a DataSet or DataTable, and writes for vouchers, bills, MOP rows, CN records, redemption
 * tokens and SMS tasks. Most lookups share one query shape: a column list, a filter and a sort
 * order, so each call picks its own columns, rows and ordering. Writes take plain values or whole
 * DataTables, and several of them return an int. Code written against this interface can be given
 * any implementation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using NPOS.Types;

namespace NPOS.Types.GiftVoucher
{
    /// <summary>
    /// Implemented by GVBillDataAccess.
    /// </summary>
    public interface IGVBillDataAccess
    {
        /// <summary>
        /// The lookups from here to GetBaseCurrency, and several further down, take the same three
        /// arguments: the columns to return, a FilterCriteria for the rows and a SortOrder. Each
        /// returns a DataSet.
        /// </summary>
        DataSet GetGiftVouchers(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetBooklets(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetGVBills(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetGVBillDetail(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetSalesPersons(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetBaseCurrency(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        /// <summary>
        /// Unlike the lookups around it, this takes a customer id and a bill date and returns one
        /// decimal for that day rather than a DataSet.
        /// </summary>
        decimal GetBelroZaAmtDay(string customerId, System.DateTime billDate);
        void UpdateRedemptionInWeb(string cardNo, decimal points);
        DataSet GetLastTokenSequence();
        /// <summary>
        /// The token number comes in as a string from the caller, together with the redemption
        /// date, card, benefit detail id, redeemed points and reward amount, and the call returns
        /// an int.
        /// </summary>
        int GenerateToken(string tokenNo, DateTime redeemOn, string cardNo, string lpPointBenefitDetailId, decimal redeemedPoints, decimal rewardAmount);
        DataSet GetRedemptionTokenList(FilterCriteria criteria);
        DataSet CheckIfRedemptionTokenExists();
        /// <summary>
        /// Keyed by a single int bill id instead of the column, filter and sort arguments.
        /// </summary>
        DataSet GetMOPs(int billId);
        DataSet GetCurrencyInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        /// <summary>
        /// GetCreditNotes is overloaded. This form takes the usual column list, filter and sort
        /// order, and the form further down takes one string of global ids.
        /// </summary>
        DataSet GetCreditNotes(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);
        DataSet GetDocSchemes(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);
        DataSet GetTerminalInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        /// <summary>
        /// Every value is passed separately, including the flags isGlobalCN and isDownloaded as
        /// ints, so callers supply all of them on each update.
        /// </summary>
        void UpdatePOSBillCN(int CNId, int isGlobalCN, string globalPOSBillCNId, string globalPOSBillCNNo, int isDownloaded, int issuedStoreId, string CNIBillNo, string OTP);
        DataSet GetTokenDetails(int receivedPOSBillId, int lpRedemptionTokenId);
        DataSet GetCreditNoteDetails(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetGVBillMOPs(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetMOPDenominationForBill(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetAdjustedCNR(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        bool IsDateSettled(DateTime dateToCheck);
        DataSet GetSettlementData(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        void UpdatePrintCount(int billId, int noOfCopies);
        void TrackEvent(string eventType, string refCode);
        void InsertPOSBillCNAdj(int POSBillCNId, DateTime billDate, int CNRPOSBillId, string CNRBillType, decimal CNRAmount, string globalPOSBillCNId, string CUID, int CNIStoreId, string CNIBillNO, int CNRStoreId, string CNRBillNO);
        void InsertPOSBillCN_Web(string globalBillCNId, string globalBillCNNo, DateTime CNDate, string remarks, decimal amount, string CNIBillType, string siteCUID, int CNIPOSBillId, string customerId, int CNIStoreId, string CNIBillNO, string encryptedOTP);
        DataSet GetGlobalCN_Web(string globalPOSBillCNId);
        int InsertPOSBillCN(string CNNo, DateTime CNDate, string customerId, string remarks, decimal amount, int CNIPOSBillId);
        int DownloadPOSBillCN(string CNNo, DateTime CNDate, string customerId, string remarks, decimal amount, string billType, int isGlobalCN, string globalPOSBillCNId, string globalPOSBillCNNO, int isDownloaded, int CNIStoreId, string CNIBillNo);
        DataTable GetPOSSMSTasks(string EventShortName);
        /// <summary>
        /// Takes a query string rather than a FilterCriteria, so the text the caller passes decides
        /// what is read.
        /// </summary>
        DataTable GetPOSSMSTextAndRecipients(string query);
        /// <summary>
        /// Overload of GetCreditNotes that takes one string of global ids in place of the column
        /// list, filter and sort order.
        /// </summary>
        DataSet GetCreditNotes(string globalPOSBillCNIds);
        /// <summary>
        /// Takes a typed GlobalGVBillCNDataTable from GiftVoucherCollection. lastBillId is
        /// nullable, so a call can be made without a bill id.
        /// </summary>
        void UpdateGlobalCNAdjustmentInfoInWeb(GiftVoucherCollection.GlobalGVBillCNDataTable globalCNs, string storeCUID, int? lastBillId, string userName, string terminal);
        DataSet GetLastBillInCurrentTerminal(int terminalId);
        DataSet GetUDFInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        /// <summary>
        /// Takes the bill header, the voucher leaves as one DataTable, ten string, five int and
        /// five date UDF slots, audit fields and a dataVersion, and returns an int. Nullable
        /// parameters such as salesPersonId, discountAmt and OTPCode may be passed as null.
        /// </summary>
        int InsertGVBill(int billId, string billNo, DateTime billDate, int terminalId,
            int possessionId, string customerId, int? salesPersonId, string remarks, int noOfPrints,
            string discountId, string discountDesc, string discountbasis, decimal? discountFactor,
            decimal grossAmt, decimal? discountAmt, decimal netAmt, string LPCardNo,
            DataTable GVLeaves,
            string UDFString1, string UDFString2, string UDFString3, string UDFString4,
            string UDFString5, string UDFString6, string UDFString7, string UDFString8,
            string UDFString9, string UDFString10, int? UDFNUM01, int? UDFNUM02,
            int? UDFNUM03, int? UDFNUM04, int? UDFNUM05, DateTime? UDFDATE01,
            DateTime? UDFDATE02, DateTime? UDFDATE03, DateTime? UDFDATE04, DateTime? UDFDATE05,
            DateTime createdOn, int createdBy, DateTime lastModifiedOn, int lastModifiedBy, long dataVersion,
            int? OTPCode, string customerMobileNo, int? OTPAuthorizedBy, string GUID, int docSchemeId);
        /// <summary>
        /// One call carries a bill's MOP rows and their denomination rows as two DataTables, with
        /// the session, the isNew flag and the wallet fields given per call.
        /// </summary>
        void InsertGVBillMOP(int posGVBillId, DateTime billDate, DataTable GVBillMOPs, DataTable GVBillMOPDenos, int POSSessionId, string issuedSiteCUID, string CNRBillNo, int CNRStoreId, bool isNew, string WLTMobileNumber, string WLTOTP, string WalletRefNumber, string WLTResponse);
        /// <summary>
        /// The leaves go in as a DataTable keyed to one bill id and date, so a whole set of leaves
        /// is updated in a single call.
        /// </summary>
        void UpdateGVLeavesStatus(int gvBillId, DateTime billDate, DataTable gvLeaves);
        int InsertGVBillCN(string CNNo, DateTime CNDate, string customerId, string remarks, decimal amount, int CNIPOSGVBillId, int isGlobalCN, int isDownloaded, string globalPOSBillCNId, string globalPOSBillCNNO, int CNIStoreId, string CNIBillNO, int docSchemeId, int terminalId);
    }
}
