/*
 * Declares the data calls behind an advice: four readers that take a column list, filter and sort
 * order and return a DataSet, a status lookup by advice document id, and a revert by that id.
 */
using System;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.GoodReceiveAdvice
{
    /// <summary>
    /// Implemented by GoodReceiveAdviceDataAccess.
    /// </summary>
    public interface IGoodReceiveAdviceDataAccess
    {
        DataSet GetAdvices(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetAdviceItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetAdvicePackets(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetAdviceValue(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataTable GetGRCAdviceDocStatus(string GRCAdviceDocId);
        void RevertGRCAdvice(String GRCAdviceDocId);
    }
}
