/*
 * Declares the store calls behind bill modification: reads of posted bills, their items, tenders,
 * denominations, credit and debit notes, currency, UDF setup, redemption tokens, assortments and
 * promotions, and writes of a modified bill's header, items and tenders. Most reads take a column
 * list, a filter and a sort order and return a DataSet. Callers see only this contract; the
 * implementing class decides how each call reaches the store.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using NPOS.Types;

namespace NPOS.Types.POSBillModification
{
    /// <summary>
    /// Implemented by POSBillModificationDataAccess.
    /// </summary>
    public interface IPOSBillModificationDataAccess
    {
        /// <summary>
        /// Reads that take ColumnList, FilterCriteria and SortOrder return a DataSet that may hold
        /// no rows, so callers test Tables.Count and Rows.Count before indexing, the way
        /// ReplenishmentSourceInfo.Get does with its own data access.
        /// </summary>
        DataSet GetPOSBills(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        DataSet GetPOSBillItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        DataSet GetPOSBillMOPs(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetMOPs(int billId);
        DataSet GetCurrencyInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetCreditNoteDetails(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetDebitNoteDetails(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetMOPDenominationForBill(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetUDFInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetPluginIntegratedMOP();
        /// <summary>
        /// Writes the whole modified header in one call: customer and loyalty fields, ten string,
        /// five int and five date UDFs, remarks, rounding, PAN, credit-sale flag and the GST
        /// parties, together with modifierId, modifiedOn and dataVersion.
        /// </summary>
        void UpdateBill(string customerId, int posbillId, string lpCardNo, string pointBenefitId, string pointBenefitDetailId, string pointBenefitName, decimal? pointEarned, int modifierId, DateTime modifiedOn, string UDFString1, string UDFString2, string UDFString3, string UDFString4, string UDFString5, string UDFString6, string UDFString7, string UDFString8, string UDFString9, string UDFString10, int? UDFNUM01, int? UDFNUM02, int? UDFNUM03, int? UDFNUM04, int? UDFNUM05, DateTime? UDFDATE01, DateTime? UDFDATE02, DateTime? UDFDATE03, DateTime? UDFDATE04, DateTime? UDFDATE05, string Remarks, long dataVersion, string RoundBasis, Decimal? RoundMultiples, int? RoundLimit, string PAN, int allowCreditSale, string tradeGroupId, string ownerGSTIN, string ownerGSTINStateCode, string customerGSTIN, string customerGSTINStateCode);
        void UpdatedBillItem(DataTable dtbBillItem);
        decimal GetBelroZaAmtDay(string customerId, DateTime billDate,int billId);
        /// <summary>
        /// Takes the bill's tenders and their denominations as two DataTables in one call, so both
        /// are handed over together rather than in two separate writes.
        /// </summary>
        void UpdateBillMOPs(int posBillId, DateTime billDate, DataTable dtbPOSBillMOPs, DataTable posBillMOPDenos);
        /// <summary>
        /// The int? result can be null, so callers handle that case before using the value.
        /// </summary>
        int? GetSettlementId(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet CheckIfRedemptionTokenExists();
        DataSet GetTokenDetails(int receivedPOSBillId, int lpRedemptionTokenId);
        DataSet GetBills(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);
        DataSet GetIncludedAssortments(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);
        DataSet GetExcludedAssortments(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);
        DataSet GetPromoDetails(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);
        DataTable GetPOSSMSTasks(string EventShortName);
        DataTable GetPOSSMSTextAndRecipients(string query);
    }
}
