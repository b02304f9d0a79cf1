/*
 * Declares the mode-of-payment reads and the currency reads. Each takes optional columns, filter
 * and sort, and returns a DataSet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.MOP
{
    /// <summary>
    /// Implemented by MOPDataAccess.
    /// </summary>
    public interface IMOPDataAccess
    {
        DataSet GetMOPs(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        DataSet GetCurrencies(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
    }
}
