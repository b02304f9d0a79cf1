/*
 * Declares the storage layer behind a goods return: reads that each return a DataSet, plus Save,
 * Delete and CloseDocument for writes. Most reads take the same ColumnList, FilterCriteria and
 * SortOrder triple, so one call pattern chooses columns, filters rows and sets the order; the rest
 * take plain ids, dates or codes. Save takes the whole document flattened into scalar arguments
 * and DataTables, so the caller gathers the header, items, charges, charge items and packets
 * before making one call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.GoodReturn
{
    /// <summary>
    /// Implemented by GoodReturnDataAccess.
    /// </summary>
    public interface IGoodReturnDataAccess
    {
        DataSet GetGRTDocuments( ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder );
        DataSet GetGRTItems( ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder );
        /// <summary>
        /// This is the only read with a useCachedData flag, letting the caller choose between
        /// cached and freshly fetched item data.
        /// </summary>
        DataSet GetItems( bool useCachedData, ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder );
        /// <summary>
        /// These rate lookups take an item id string instead of the filter triple; the first two
        /// differ in whether the given replenishment source is the one searched or the one left
        /// out.
        /// </summary>
        DataSet GetItemRateOfLastAdviceFromSelectedReplenishmentSource(string itemId, string replenishmentSourceId);
        DataSet GetItemRateOfLastAdviceFromOtherReplenishmentSource(string itemId, string replenishmentSourceId);
        DataSet GetItemRateFromOpeningLocalPurchaseConversion(string itemId);
        System.Data.DataSet GetDefaultTermForReplenishmentSource(string replenishmentSourceId);
        /// <summary>
        /// formApplicability is an int, matching the int isFormApplicable that Save takes for the
        /// Boolean IsFormApplicable exposed on IGoodReturn.
        /// </summary>
        DataSet GetOtherTax(int formApplicability, DateTime effectiveDate, string itemVatCode);
        DataSet GetDefaultItemChargesForReplenishmentSource(string replenishmentSourceId);
        DataSet GetGRCAdviceChargeItem(string grcAdviceItemId);
        DataSet GetGRTCharge( ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder );
        DataSet GetGRTChargeItem( ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder );
        DataSet GetCharges( ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder );
        DataSet GetReplenishmentSources( ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder );
        DataSet GetStore( ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder );
        DataSet GetReasons(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetDocSchemes( ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder );
        DataSet GetUsers(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetAuditJournal(ColumnList columnList, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetSettlementData( ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder );
        DataSet GetAvailablePackets( ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder );
        DataSet GetPacketItems( ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder );
        DataSet GetMaxHSNDetail( ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder );
        DataSet GetGSTRate( ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder );
        /// <summary>
        /// Most arguments share a type (strings, decimals, nullable ints and dates), so a swapped
        /// pair still compiles; order must be checked by hand. The nullable ones, such as the price
        /// list, discount factor, multiplesOf, the UDF numbers and dates, and the e-way dates, may
        /// be passed as null. ReasonId and tradeGroupId are strings here, while IGoodReturn uses
        /// Int32 for the reason and the trade group id. dataVersion travels as an Int64 alongside
        /// the header values.
        /// </summary>
        int Save( int GRTDocId, string docNo, DateTime docDate, int StockPointId, string ReasonId, string ReplSourceId, string remarks, Decimal BasicAmt, Decimal GrossAmt, Decimal NetAmt, int isFormApplicable, string tradeGroupId, DataTable items, DataTable charge, DataTable chargeItems, DataTable packets, DateTime CreatedOn, int CreatedById, int modifiedBy, DateTime modifiedOn, Int64 dataVersion, string returnRateBasis, int? priceListId, string priceType, string discountMode, string includeTaxInDiscount, string discountBasis, decimal? discountFactor, decimal? multiplesOf, string roundLimit, string taxRateBasis, string ownerGSTINNO, string ownerGSTStateCode, string replnGSTINNO, string replnGSTStateCode, int docSchemeId, int terminalId, string UDFString1 , string UDFString2 , string UDFString3 , string UDFString4 , string UDFString5 , string UDFString6 , string UDFString7 , string UDFString8 , string UDFString9 , string UDFString10 , int? UDFNUM01 , int? UDFNUM02 , int? UDFNUM03 , int? UDFNUM04 , int? UDFNUM05 , DateTime? UDFDATE01 , DateTime? UDFDATE02 , DateTime? UDFDATE03 , DateTime? UDFDATE04 , DateTime? UDFDATE05 , string EwayBillNo , DateTime? ewayGeneratedOn , DateTime? ewayValidUpto );
        /// <summary>
        /// Deletion is keyed by the GRT id alone; no data version is passed.
        /// </summary>
        void Delete(int GRTId);
        /// <summary>
        /// Stores the closing time and the closer's int id, the values IGoodReturn exposes as
        /// ClosedOn and the AppUserInfo ClosedBy.
        /// </summary>
        void CloseDocument(int GRTDocId, DateTime closedOn, int closedBy);
        DataSet GetUDFInfo( ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder );
    }
}
