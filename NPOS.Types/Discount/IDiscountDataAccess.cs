/*
 * Declares two queries, for discounts and for discount block lists, each taking the columns to
 * fetch, a filter and a sort order, and returning a DataSet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.Discount
{
    /// <summary>
    /// Implemented by DiscountDataAccess.
    /// </summary>
    public interface IDiscountDataAccess
    {
        DataSet GetDiscounts(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
        DataSet GetDiscountBlockList(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order);
    }
}
