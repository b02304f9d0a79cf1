/*
 * Declares the reads and the save behind item price management. Each Get method takes an optional
 * column list, filter and sort, and returns its result as a DataSet.
 */
using System;
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.ItemPriceMgmt
{
    /// <summary>
    /// Implemented by ItemPriceMgmtDataAccess (part 108).
    /// </summary>
    public interface IItemPriceMgmtDataAccess
    {
        DataSet GetItemPrices(ColumnList columnsToFetch, FilterCriteria filterCriteria, SortOrder sortorder);
        DataSet GetMultiPriceItems(ColumnList columnsToFetch, FilterCriteria filterCriteria, SortOrder sortorder);
        DataSet GetItems(ColumnList columnsToFetch, FilterCriteria filterCriteria, SortOrder sortorder);
        /// <summary>
        /// Save takes the whole price table at once, together with the user id and time to record
        /// as the modifier.
        /// </summary>
        void Save(DataTable itemprices, int modifiedBy, DateTime modifiedOn);
    }
}
