/*
 * Declares the storage calls for petty-cash bills. It covers filtered reads of bills, heads, modes
 * of payment, terminals and settlement data, a check of whether a date is settled, print-count
 * updates, voiding, insert and update.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.PettyCash
{
    /// <summary>
    /// Implemented by PTCBillDataAccess.
    /// </summary>
    public interface IPTCBillDataAccess
    {
        DataSet GetPTCBills(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetPTCHead(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetMOP(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetTerminalInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        /// <summary>
        /// Gives only a yes or no for the date.
        /// </summary>
        Boolean IsDateSettled(DateTime dateToCheck);
        DataSet GetSettlementData(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        void UpdatePrintCount(int billId, int noOfCopies);
        /// <summary>
        /// Records the void time and the user who voided the bill.
        /// </summary>
        void SaveAsVoidBill(int ptcBillId, DateTime voidOn, int voidById);
        /// <summary>
        /// Returns an int. The reference date is nullable, and the head id is passed as a string.
        /// </summary>
        int InsertPTCBill(int billId, string billNo, DateTime billDate, int terminalId, int sessionId, string remarks, string ptcHeadId, string ptcHeadMode, int noOfPrints, decimal amount, DateTime createdOn, int createdBy, DateTime lastModifiedOn, int lastModifiedBy, Int64 dataVersion, string refDocNo, DateTime? refDocDate, int docSchemeId);
        /// <summary>
        /// Unlike insert, this takes no bill number, terminal, print count, scheme or creator, so
        /// those fields cannot be changed through this call. The session id is required.
        /// </summary>
        void UpdatePTCBill( int billId, DateTime billDate, string remarks, int lastModifiedBy, DateTime lastModifiedOn, Int64 dataVersion,string RefDocNo, DateTime? RefDocDate, string ptcHeadId, string ptcHeadMode, decimal amount, int sessionId);
    }
}
