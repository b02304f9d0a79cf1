/*
 * Declares the two local VAT reads, for codes and for their ranges. Each takes optional columns,
 * filter and sort, and returns a DataSet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.LocalVAT
{
    /// <summary>
    /// Implemented by LocalVATDataAccess.
    /// </summary>
    public interface ILocalVATDataAccess
    {
        DataSet GetLocalVATs(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        DataSet GetVATRange(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder);
    }
}
