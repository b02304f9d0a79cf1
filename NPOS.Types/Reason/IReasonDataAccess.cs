/*
 * Declares the one data-access call for reasons, which takes column, filter and sort arguments and
 * returns a DataSet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.Reason
{
    /// <summary>
    /// Implemented by ReasonDataAccess.
    /// </summary>
    public interface IReasonDataAccess
    {
        DataSet GetReasons(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
    }
}
