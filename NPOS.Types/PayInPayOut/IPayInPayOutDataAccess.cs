/*
 * Declares the storage calls behind pay-in/pay-out documents. Every read takes the same
 * ColumnList, FilterCriteria and SortOrder triple and returns a DataSet. Save writes the whole
 * document in one call and returns an int. BelroZaMOPSave writes the document's mode-of-payment
 * entry separately.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.PayInPayOut
{
    /// <summary>
    /// Implemented by PayInPayOutDataAccess.
    /// </summary>
    public interface IPayInPayOutDataAccess
    {
        DataSet GetPayInPayOutDetails(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetBelroZaInOutList(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetTerminalInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetMOP(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetBelroZaMOP(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder);
        /// <summary>
        /// The reason id is a string here, while IPayInPayOut.AssignReason takes an int, so callers
        /// must convert it. The session id may be null.
        /// </summary>
        int Save(int Id, string DocNo, DateTime Docdate, int terminalId, int? sessionId, string type, string reasonId, string remarks, decimal amount, DateTime createdOn, int createdBy, DateTime lastModifiedOn, int lastModifiedBy, long dataVersion, int docSchemeId);
        /// <summary>
        /// Unlike Save, the session id here is not nullable, so the caller must supply a session
        /// value.
        /// </summary>
        void BelroZaMOPSave(Int32 currentSessionId, int BelroZaInOutId, string DocNo, DateTime Docdate, string type, decimal amount);
    }
}
