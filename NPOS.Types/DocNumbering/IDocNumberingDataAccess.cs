/*
 * Declares the storage calls behind document numbering. They read the next or last sequence value
 * of a scheme and series, write a number into a document table's number column, and read or delete
 * stored numbers per scheme, terminal and user.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.DocNumbering
{
    /// <summary>
    /// Implemented by DocNumberingDataAccess.
    /// </summary>
    public interface IDocNumberingDataAccess
    {
        long GetNextVal(int schemeId, string seriesCode, long startVal, int terminalId, int userid);
        long GetLastVal(int schemeId, string seriesCode, long startVal);
        void UpdateDocNo(string documentTable, string docNoColumnName, string searchNumber, string replaceWith);
        void UpdateDocNo(string documentTable, string docNoColumnName, string idColumnName, int searchNumber, string replaceWith, string seqColName, long seqVal);
        string GetSiteUniqueIDForDocGeneration();
        /// <summary>
        /// Returns a nullable long, so callers must handle the case where no number is found.
        /// </summary>
        Nullable<long> GetLastDocNumber(string docSchemeId, string seriesId, int terminalId, int userid);
        void DeleteFromDocNumberCache(int docSchemeId, int terminalId, int userid);
    }
}
