/*
 * Declares the contract that the invoice layer uses to read and write point-of-sale data. Most
 * reads take the same ColumnList, FilterCriteria and SortOrder triple and return an untyped
 * DataSet, so callers must know the table and column names they get back. Writes take long flat
 * parameter lists, with bill lines, payment modes and vouchers passed as DataTables or typed
 * tables from POSBillItemCollection. Several writers take an integer posBillId and several gift
 * voucher members share RedeemGVDataTable, which is how their calls are tied together. The
 * interface declares no transaction and no call order, so any ordering between these calls is left
 * to callers and implementations.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using IXLEDEX.POS.Invoice.Business;
using Microsoft.Practices.EnterpriseLibrary.Data;
using IXLEDEX.POS.Terminal.Business;

namespace IXLEDEX.POS.Invoice.DataAccess
{
    /// <summary>
    /// Nothing here fixes a DataSet's tables or columns; that layout comes from the implementation
    /// and from the ColumnList the caller asks for. Code that reads these results depends on both.
    /// </summary>
    public interface IInvoiceDataAccess
    {
        //Get Saved BIll
        DataSet GetInvoice(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        /// <summary>
        /// These four use the same query shape as GetInvoice and differ only in the method called.
        /// ColumnList limits the columns, FilterCriteria the rows and SortOrder their order.
        /// </summary>
        DataSet GetItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetPOSBillItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetPOSBillMOP(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetPOSBillMOPDeno(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);

        /// <summary>
        /// Lookup readers share the triple, so one FilterCriteria builder can serve all of them.
        /// Each still returns a whole DataSet, even when a caller expects one row.
        /// </summary>
        DataSet GetSalesPersonInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetCustomerInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetPOSSessionInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetPOSSettlementInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetUserInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetTerminalInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetStockPointInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);

        /// <summary>
        /// RecallHeldInvoice and RecallHeldInvoiceItems are separate calls, so a caller restoring a
        /// held bill runs both with criteria for the same hold. The contract does not keep the two
        /// results in step.
        /// </summary>
        DataSet RecallHeldInvoice(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet RecallHeldInvoiceItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetHeldInvoices(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetMOPInfo(ColumnList columnList, FilterCriteria criteria, SortOrder sortOrder);

        DataSet GetCurrencyInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);

        DataSet GetSettlementData(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetGVBill(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        DataSet GetDepRefBill(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        /// <summary>
        /// Unlike its neighbours this returns one decimal from a query-shaped call. The contract
        /// says nothing of how no match, or several matches, become that single value.
        /// </summary>
        decimal GetTaxPercent(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);

        DataSet GetPayMOP(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder);
        /// <summary>
        /// These two take only an int posSessionId and no criteria triple, so the session id is the
        /// only filter a caller can give.
        /// </summary>
        DataSet GetBelroZaMOPCount(int posSessionId);
        DataSet GetBelroZaMOPDet(int posSessionId);

        DataSet GetBillMOPs(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);

        /// <summary>
        /// Takes no arguments at all, so the count cannot be narrowed by session, terminal or
        /// filter through this member.
        /// </summary>
        int GetTotalItemCount();

        // coupon DataSet
        DataSet GetCouponAssortmentDetails(string couponSortCode);

        DataSet GetCouponOffer(string couponShortCode);

        //Promotion
        DataSet GetPromoDetails(string promoCodes);

        /// <summary>
        /// Keyed by a customer id string and a DateTime. Whether the time part of billDate affects
        /// the result is up to the implementation.
        /// </summary>
        decimal GetBelroZaAmtDay(string customerId, DateTime billDate);

        //Commit BIll
        int InsertPOSBill(string BillNo, DateTime BillDate, int POSSessionId,
                           int TerminalId, string CustomerId, string LPCardNo, int StockPointId, string Remarks, int NoOfPrints,
                           string MDiscountId, string MDiscountDesc, string MDiscountProcess, decimal? MRPAmt, decimal? BasicAmt,
                           decimal? PromoAmt, decimal SaleAmount, decimal ReturnAmount, decimal GrossAmt, decimal? IDiscountAmt,
                           decimal? MDiscountAmt, decimal? LPDiscountAmt, decimal? LPPointsEarned,
                           string LPDiscountBenefitId, string LPDiscountBenefitDetailId, string LPDiscountBenefit,
                           string LPPointBenefitId, string LPPointBenefitDetailId, string LPPointBenefit,
                           decimal DiscountAmt, decimal NetAmt, decimal ChargeAmt, decimal NetPayable, decimal RoundOff, decimal ExTaxAmt,
                           string promoCode, string promoNo, string promoName, DateTime? promoStartDate, DateTime? promoEndDate, DateTime? promoStartTime, DateTime? promoEndTime, string
                           promoAdvtMedia, decimal? slabRangeFrom, decimal? slabRangeTo, string promoBenefit, string currentPromotionSuspensionLevel,
                           string UDFString1, string UDFString2, string UDFString3, string UDFString4, string UDFString5, string UDFString6,
                           string UDFString7, string UDFString8, string UDFString9, string UDFString10,
                           int? UDFNUM01, int? UDFNUM02, int? UDFNUM03, int? UDFNUM04, int? UDFNUM05,
                           DateTime? UDFDATE01, DateTime? UDFDATE02, DateTime? UDFDATE03, DateTime? UDFDATE04, DateTime? UDFDATE05, decimal? redeemedPoint,
                           int CreatorId, DateTime CreatedOn, string POSMode, string RoundBasis, decimal? RoundMultiples, int? RoundLimit,
                           string TpCRMCustomerName, long? TpCRMCustomerMobile, string TpCRMRefNumber, string TpCRMRedType, decimal? TpCRMRedFactor, string TpCRMDiscValidationCode, string TpCRMCouponType,
                           string TpCRMCouponCode, string TPLoyaltyProvider, int? OTPCode, string customermobileNo, int? OTPAuthorizedBy, int? couponOfferId
                           , string customerPANNo, int allowCreditSale, string GUID, string tradeGroupId, string ownerGSTIN, string ownerGSTINStateCode, string customerGSTIN, string customerGSTINStateCode,
                           int docSchemeId, decimal? maxDiscountAmt, decimal? minBillValue);
        /// <summary>
        /// InsertPOSBill above returns an int, and this takes an int posBillId. Session, store
        /// CUID, bill number and date are passed again as separate values, so the caller must keep
        /// them matching the header it saved. Item rows arrive as one DataTable whose columns must
        /// be the ones the implementation reads.
        /// </summary>
        void InsertPOSBillItems(int posBillId, DataTable dtbPOSBillItems, int POSSessionId, string storeCUID
            , string billNo, DateTime billDate);
        /// <summary>
        /// Payment modes, their denominations and gift vouchers arrive as three separate
        /// DataTables. The wallet and CNR values are plain strings and ints beside them. The bool
        /// isEasyRewardzIntegrated and redemptionMode are passed per call rather than held by the
        /// data layer.
        /// </summary>
        void InsertPOSBillMOPs(int posBillId, DateTime posBillDate, DataTable dtbPOSBillMOPs, int POSSessionId, DataTable posBillMOPDenos, DataTable giftVouchers, bool isEasyRewardzIntegrated, string redemptionMode, string issuedSiteCUID, string CNRBillNo,
           int CNRStoreId, string WLTMobileNumber, string WLTOTP, string WalletRefNumber, string WLTResponse);
        /// <summary>
        /// isGlobalCN and isDownloaded are ints, not bools, so callers pass numeric flags. The
        /// method returns an int, as InsertPOSBill does.
        /// </summary>
        int InsertPOSBillCN(string CNNo, DateTime CNDate, string customerId, string remarks, decimal amount, int CNIPOSBillId
            , int isGlobalCN, int isDownloaded, string globalPOSBillCNId, string globalPOSBillCNNO, int CNIStoreId, string CNIBillNO, int docSchemeId, int terminalId);
        int InsertPOSBillDN(string DNNo, DateTime DNDate, string customerId, string remarks, decimal amount, int DNIPOSBillId, int isReceived, int CreatorId, DateTime CreatedOn, int docSchemeId, int terminalId);
        /// <summary>
        /// Takes a bill items DataTable as InsertPOSBillItems does, plus a stock point and a
        /// modification time. The contract does not tie it to the item insert, so a caller must
        /// pass rows for the same bill.
        /// </summary>
        void UpdateStock(int posBillId, string billNo, DateTime billDate, int stockPointId
            , DateTime modifiedOn, DataTable dtbPOSBillItems);

        /// <summary>
        /// Unlike the commit path, one call carries both the header values and the items DataTable,
        /// and it starts with a POSBillId. It has no docSchemeId or GSTIN parameters, which
        /// InsertPOSBill takes. It returns an int, and CancelHoldBill takes an int hold id.
        /// </summary>
        int SaveAsHoldBill(int POSBillId, string BillNo, DateTime BillDate, int POSSessionId,
                          int TerminalId, string CustomerId, int StockPointId, string Remarks, int NoOfPrints,
                          string MDiscountId, string MDiscountDesc, string MDiscountProcess, decimal? MRPAmt, decimal? BasicAmt,
                          decimal? PromoAmt, decimal SaleAmount, decimal ReturnAmount, decimal GrossAmt, decimal? IDiscountAmt,
                          decimal? MDiscountAmt, decimal DiscountAmt, decimal NetAmt, decimal ChargeAmt, decimal NetPayable, decimal RoundOff,
                          string promoClearMode, string LPCardNo, decimal? LPDiscountAmt, decimal? LPPointsEarned, string LPDiscountBenefitId,
                          string LPDiscountBenefitDetailId, string LPDiscountBenefit, string LPPointBenefitId, string LPPointBenefitDetailId,
                          string LPPointBenefit, decimal exTaxAmt, int HoldById, DateTime HoldOn, DataTable items, string posMode,
                          string UDFString1, string UDFString2, string UDFString3, string UDFString4, string UDFString5, string UDFString6,
                          string UDFString7, string UDFString8, string UDFString9, string UDFString10,
                          int? UDFNUM01, int? UDFNUM02, int? UDFNUM03, int? UDFNUM04, int? UDFNUM05,
                          DateTime? UDFDATE01, DateTime? UDFDATE02, DateTime? UDFDATE03, DateTime? UDFDATE04, DateTime? UDFDATE05,
                          string tradeGroupId);

        /// <summary>
        /// The bill, its items, its payment modes and its reprint audit are passed as
        /// already-loaded DataSets alongside billId, so all four must describe that same bill. The
        /// GSTIN, GUID and wallet refund values are passed per call.
        /// </summary>
        void SaveAsVoidBill(int billId, DataSet dstPOSBill, DataSet dstPOSBillItem, DataSet dstPOSBillMOP, DataSet dstReprintBillAudit
             , string reasonId, string remarks, DateTime voidOn, int voidById, bool isEasyRewardzIntegrated, string WLTRefundRefNumber, string WLTRefundResponse, string GUID, string ownerGSTIN, string ownerGSTINStateCode, string customerGSTIN, string customerGSTINStateCode, string CUID);
        void CancelHoldBill(int posBillHoldId);

        DataSet GetInvoiceDiscountInfo(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);

        /// <summary>
        /// Unlike the other readers this takes one filter string and returns a POSBillSearch object
        /// instead of a DataSet.
        /// </summary>
        POSBillSearch GetPOSBillSearchBills(string filtercriteria);
        DataSet GeDiscounts(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);
        DataSet GetSalesPersons(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);

        /// <summary>
        /// GetBills has two overloads, one taking a complete query string and one taking the usual
        /// triple. C# picks between them by argument types. GetDeliverySlips, and GetCreditNotes
        /// further down, are overloaded the same way.
        /// </summary>
        DataSet GetBills(string query);
        DataSet GetVoidBills(string query);

        DataSet GetBills(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);
        DataSet GetDeliverySlips(string query);

        DataSet GetItemStock(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);

        DataSet GetSalesHistoryForCustomer(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);
        void UpdatePrintCount(int billId, int noOfCopies);
        DataSet GetAuditJournal(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);

        /// <summary>
        /// Answers for a single DateTime. Whether only the date part is compared is left to the
        /// implementation.
        /// </summary>
        bool IsDateSettled(DateTime dateToCheck);

        DataSet GetPromotion(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);

        DataSet GetSimpleFactorForPromotion(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);
        /// <summary>
        /// Takes a whole query as text, so the caller fully controls what runs and what comes back.
        /// </summary>
        DataSet GetDataSet(string sqlPromotion);
        DataSet GetPromoLineBenefitsById(string promoMasterId);
        DataSet GetIncludedAssortments(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);
        DataSet GetExcludedAssortments(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);
        DataSet GetBenefitDetails(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);
        DataSet GetCreditNotes(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);
        DataSet GetDebitNotes(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);
        DataSet GetDocSchemes(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);
        /// <summary>
        /// Takes an item-level id, not a bill id, and answers with a bool.
        /// </summary>
        bool IsItemExistsInHeldBills(int posBillItemId);

        DataSet GetCards(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);
        DataSet GetLastTokenSequence();
        /// <summary>
        /// The caller supplies tokenNo as a string, together with the redeemed points and the
        /// reward amount as decimals. The method returns an int.
        /// </summary>
        int GenerateToken(string tokenNo, DateTime redeemOn, string cardNo, string lpPointBenefitDetailId, decimal redeemedPoints, decimal rewardAmount);

        DataSet GetRedemptionTokenList(FilterCriteria criteria);
        /// <summary>
        /// Returns nothing, so a caller gets no count or status back from this update.
        /// </summary>
        void UpdateRedemptionInWeb(string cardNo, decimal points);
        DataSet CheckIfRedemptionTokenExists();
        DataSet GetCurrentLoyaltyDiscountBenefitOnCard(string cardNo);
        DataSet GetCurrentLoyaltyPointBenefitOnCard(string cardNo);
        DataSet GetLoyaltyBenefitExceptions(string benefitId);
        /// <summary>
        /// The caller passes an Enterprise Library Database object, so which database is read is
        /// chosen outside the implementation.
        /// </summary>
        void DownloadCardFromWeb(Database WebDB, string cardNo);
        /// <summary>
        /// ReceiveMessage is an int here, while SaveCustomer takes a bool for the same kind of
        /// value. Both ValidityInMonths and ValidUpto are passed, and nothing in the contract
        /// derives one from the other. DataVersion is a long.
        /// </summary>
        void SaveMember(string CardNo, int seq, string Salutation, string Status, string FName, string MName, string LName,
            string Profession, string Religion, string Gender, DateTime? DOB, string SpouseName, DateTime? DOA, string Address,
            string District, string City, string PIN, string State, string Country, string Phone1, string Phone2, string Mobile,
            string Email, DateTime? MemberSince, int ValidityInMonths, DateTime ValidUpto, string Remarks, int ReceiveMessage,
            string PrefCommunicationMode, DateTime LastModifiedOn, int LastModifiedById, long DataVersion);

        /// <summary>
        /// Returns a DataSet rather than a number, so the caller reads the count, or the prices,
        /// out of its rows.
        /// </summary>
        DataSet GetNumberOfApplicablePrices(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetGiftVoucherDataFromWEB(string gvNo);
        /// <summary>
        /// Returns a long, the same type as the values in LockGVLeavesInWeb's out dictionary.
        /// </summary>
        long GetDataVersionOfGifVoucher(string gvLeavesId);
        /// <summary>
        /// Returns a bool as its outcome. isRedeemed is an int rather than a bool, and redeemedOn
        /// may be null.
        /// </summary>
        bool RedeemGVLeaves(POSBillItemCollection.RedeemGVDataTable giftVouchers, int isRedeemed, int posBillId, string siteCUID, DateTime? redeemedOn);
        /// <summary>
        /// Takes the same RedeemGVDataTable type as RedeemGVLeaves and LockGVLeavesInWeb, so one
        /// voucher table can be passed to all three.
        /// </summary>
        void ResetLockInfoInWeb(POSBillItemCollection.RedeemGVDataTable redeemGVs);

        DataSet GetUDFInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);

        DataSet GetDiscountBlockList(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);

        DataSet GetDeliverySlips(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetDeliverySlipItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetVoidDeliverySlip(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);

        /// <summary>
        /// Unlike bills, every amount here is a non-nullable decimal, so callers must pass zero
        /// rather than null. The items arrive in the same call, and the result is an int.
        /// </summary>
        int SaveAsDeliverySlip(string BillNo, DateTime BillDate, int TerminalId, int StockPointId, string Remarks, int NoOfPrints, decimal MRPAmt, decimal BasicAmt,
           decimal PromoAmt, decimal GrossAmt, decimal IDiscountAmt, decimal DSNetAmt, string PromotionClearMode, decimal exTaxAmt, int createdById,
           DateTime createdOn, DataTable items, int docSchemeId, string customerId);

        /// <summary>
        /// Takes both a slip id and a bill id and returns nothing.
        /// </summary>
        void UpdateDeliverySlip(int deliverySlipId, int posBillId);

        void UpdatePOSBillItem(int posBillId);

        void UpdateDeliverySlipPrintCount(int slipId, int noOfCopies);

        /// <summary>
        /// Unlike SaveAsVoidBill, this takes only the slip id plus reason, remarks, time and user,
        /// with no loaded DataSets.
        /// </summary>
        void VoidDeliverySlip(int deliverySlipId, string reasonId, string remarks, DateTime voidOn, int voidById);

        DataSet GetSalesPersonList(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);

        DataSet GetAvailablePOSDocSchemes(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);

        DataSet GetAvailablePOSRptLayouts(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        /// <summary>
        /// This one returns a typed POSOrderItemsDataTable, so its columns are fixed by that type,
        /// unlike the DataSet readers.
        /// </summary>
        POSBillItemCollection.POSOrderItemsDataTable GetAvailableOrderItems(string itemId, string customerId);
        /// <summary>
        /// Lists of items or orders are passed as one string each, named comma-delimited. The
        /// caller must build that string in the format the implementation splits.
        /// </summary>
        DataSet GetPendingOrderQuantities(string commaDelimitedItemList, string customerId);
        DataSet GetPendingOrderValues(string commaDelimitedOrderList);
        DataSet GetPendingCreditNotesAgainstOrders(string commaDelimitedOrderList);
        decimal GetAvailableOrderQty(int orderItemId);
        void UpdateOrderStatus(string commaDelimitedOrderList);

        void UpdateDeliverySlipWithHoldBillInformation(int deliverySlipId, int posHoldBillId);

        /// <summary>
        /// The out dictionary maps string keys to long versions. C# requires an out parameter to be
        /// assigned before the method returns normally, so callers can read it after any call that
        /// does not throw. The terminal is passed as ICurrentTerminal.
        /// </summary>
        void LockGVLeavesInWeb(POSBillItemCollection.RedeemGVDataTable giftVouchers, string siteCUID, DateTime billDate, ICurrentTerminal currentTerminal, out Dictionary<string, long> gvLeavesDataVersion);
        DataSet GetLoyaltyConfigSettings(string configName);
        DataSet GetAuditJournalAssortmentItem(string voidBillId);
        /// <summary>
        /// Takes one DataTable and returns another, so it is a transform on caller data rather than
        /// a query with criteria.
        /// </summary>
        DataTable GetPromoGroupedDistributedItems(DataTable distributedItems);

        /// <summary>
        /// Mirrors SaveAsHoldBill for delivery slips. The items are passed in the same call, the
        /// result is an int, and CancelHeldDeliverySlip takes an int id.
        /// </summary>
        int HoldDeliverySlip(DateTime heldDSDate, int terminalId, int stockPointId, string remarks, int noOfPrints, decimal MRPAmt, decimal basicAmt, decimal promoAmt, decimal GrossAmt,
            decimal IDiscountAmt, decimal netAmt, string promotionclearMode, decimal exTaxAmt, int holdById, DateTime holdOn, DataTable deliverySlipItems, string customerId);
        DataSet GetHeldDeliverySlips(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet RecallDeliverySlip(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet RecallDeliverySlipItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        void CancelHeldDeliverySlip(int heldDeliverySlipId);
        DataSet GetOrderItems(string commaDelimitedOrderItems);

        void UpdatePOSBillCN(int CNId, int isGlobalCN, string globalPOSBillCNId, string globalPOSBillCNNo, int isDownloaded, int issuedStoreId, string CNIBillNo, string OTP);

        /// <summary>
        /// All identifiers are strings or ints supplied by the caller, and the OTP arrives as a
        /// parameter named encryptedOTP. UpdatePOSBillCN takes a parameter named OTP.
        /// </summary>
        void InsertPOSBillCN_Web(string globalBillCNId, string globalBillCNNo, DateTime CNDate, string remarks, decimal amount, string CNIBillType, string siteCUID, int CNIPOSBillId, string customerId, int CNIStoreId, string CNIBillNo, string encryptedOTP);
        void TrackEvent(string eventType, string refCode);
        void DeleteGlobalCreditNote_Web(string globalPOSBillCNId);

        DataSet GetGlobalCN_Web(string globalPOSBillCNId);

        /// <summary>
        /// Records one adjustment against a credit note id, with the receiving bill's id, type and
        /// amount.
        /// </summary>
        void InsertPOSBillCNAdj(int POSBillCNId, DateTime billDate, int CNRPOSBillId, string CNRBillType, decimal CNRAmount);
        void UpdatePOSBillMOP(int posBillId, string MOPId, int POSBillCNId);
        /// <summary>
        /// Returns a bool, unlike the other CN writers, so callers can test whether it succeeded.
        /// </summary>
        bool InsertAdjustmentInfoInWeb(string globalPOSBillCNId, string globalPOSBillCNAdjId, DateTime CNRDate, string CNRCUID, int CNRPOSBillId, string CNRBillType, decimal CNRAmount, int CNIStoreId, string CNIBillNo, int CNRStoreId, string CNRBillNO);
        DataSet GetPOSBillCN(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetAdjustedCNR(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);

        void DeletePOSBillCNAdj_Web(string GlobalPOSBillCNId);
        void DeletePOSBillCN_Web(string GlobalPOSBillCNId);
        int DownloadPOSBillCN(string CNNo, DateTime CNDate, string customerId, string remarks, decimal amount, string billType, int isGlobalCN, string globalPOSBillCNId, string globalPOSBillCNNO, int isDownloaded, int CNIStoreId, string CNIBillNo);
        void UpdateVoidInfoInGlobalCN_Web(string globalPOSBillCNId);

       DataTable GetPOSSMSTasks(string EventShortName);
        DataTable GetPOSSMSTextAndRecipients(string query);
        DataSet GetOveridingOTPSecurityRoleForUser(string userName);
        DataTable GetPOSMailEvents(string eventName);


        DataSet GetPromoAssortments(string query);

        DataSet GetPromoBuySettings(string query);
        DataSet GetCreditNote_Web(string globalPOSBillCNIds);

        DataSet GetCreditNotes(string globalPOSBillCNIds);

        /// <summary>
        /// lastBillId is nullable, so a caller may pass no bill. userName and terminal are plain
        /// strings.
        /// </summary>
        void UpdateGlobalCNAdjustmentInfoInWeb(POSBillItemCollection.GlobalPOSBillCNDataTable globalCNs, string storeCUID, int? lastBillId, string userName, string terminal);
        void RevertGlobalCNAdjustmentFromWeb(POSBillItemCollection.GlobalPOSBillCNDataTable globalCNs);

        void TrapGlobalCNs(POSBillItemCollection.GlobalPOSBillCNDataTable globalCNs, int terminalId);

        void AddCustomerPAN(string customerId, string PAN);


        /// <summary>
        /// Returns a DataSet rather than a bool, so the caller decides existence from its rows.
        /// </summary>
        DataSet CheckIsCNIexits(int posbillid);

        /// <summary>
        /// userId is nullable, so an audit row can be written without a user. The void variant
        /// below takes the same parameters.
        /// </summary>
        void InsertPOSReprintBillAudit(int billId, int? userId, DateTime reprintOn, int noOfCopy);
        DataSet GetPOSBillReprintAudit(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);


        void InsertPOSReprintBillAuditVoid(int billId, int? userId, DateTime reprintOn, int noOfCopy);

        /// <summary>
        /// allowAccrual is nullable, while emrSubmitStatus is a required int.
        /// </summary>
        void UpdateEMRInfoInPOSBill(decimal accruedPoints, int POSBillId, string pointReferenceNo, string couponReferenceNo, string couponCode, int? allowAccrual, string tpLoyaltyProvider, int emrSubmitStatus);

        void UpdateThirdPartyInPOSBill(string thirdParty, int POSBillId);
        void UpdateThirdPartyInVoidBill(string thirdParty, int POSBillId);

        void UpdateEMRInfoInPOSBillVoid(string guid, string tpLoyaltyProvider, int emrVoidSubmitStatus);

        void UpdateEMRCouponRefNo(string referenceNo, int POSBillId);

        DataSet GetEMRTransactionLogs(int terminalId);

        /// <summary>
        /// responseTime and apiResponseTime are separate nullable times, so a log entry can be
        /// written before any response exists.
        /// </summary>
        void InsertEMRAPITransactionLog(string apiName, int terminalID, DateTime requestTime, DateTime? responseTime, string requestBy, string transactionType, string transactionGUID, string apiResponse, string apiReferenceNo, DateTime? apiResponseTime);

        /// <summary>
        /// Matches a log entry by a GUID string, the same kind of value InsertPOSBill and
        /// InsertEMRAPITransactionLog take as GUID and transactionGUID.
        /// </summary>
        void UpdatePOSBillIdInEMRTransactionLog(int pOSBillId, string GUID);

        void UpdateClearRedemptionId(int refId, string GUID, string revertedBy);

        /// <summary>
        /// The outcome comes back through the out bool, which C# requires to be assigned before a
        /// normal return. The caller must read success instead of expecting a return value.
        /// </summary>
        void InsertSessionDetails(int possessionId, DataTable pospaymop, DataTable pospaymopcount, out bool success);

        bool IsBillSubmittedToEMR(int billId);
        DataTable GetPOSBillVoidForEMR(int billId);
        DataSet GetPOSBillItemReturn(int POSBillId);
    }
}
