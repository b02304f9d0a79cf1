/*
 * Declares the storage calls behind payment drops. The reads take the usual column, filter and
 * sort triple. Save writes the header and returns an int, and BelroZaMOPSave then writes the
 * per-mode lines and counts.
 */
using System;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.PaymentDrop
{
    /// <summary>
    /// Implemented by PaymentDropDataAccess.
    /// </summary>
    public interface IPaymentDropDataAccess
    {
        DataSet GetTerminalInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetPaymentDropDetails(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetPaymentDropList(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetMOP(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        /// <summary>
        /// This read returns the typed collection rather than a raw DataSet, so callers get the
        /// BelroZaMOP table with its fixed columns.
        /// </summary>
        PaymentDropMOPCollection GetBelroZaMOP(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        /// <summary>
        /// Counts are fetched by drop id alone, with no filter or sort.
        /// </summary>
        DataSet GetBelroZaMOPCount(int belroZaDropId);
        int Save(int paymentDropId, string docNo, DateTime docDate, int terminalId, int? sessionId, string remarks, decimal amount, DateTime createdOn, int createdBy, DateTime modifiedOn, int modifierId, Int64 dataVersion, int docSchemeId);
        /// <summary>
        /// The two table arguments match IPaymentDrop's BelroZaMOPCollection.BelroZaMOP table and
        /// its BelroZaMOPCount table.
        /// </summary>
        void BelroZaMOPSave(int _paymentDropId, int? posSessionId, string docNo, DateTime docDate, PaymentDropMOPCollection.BelroZaMOPDataTable dtBelroZaMOP, DataTable dtBelroZaMOPCount);
    }
}
