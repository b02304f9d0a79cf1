using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.Discount;
using System.Data;

namespace IXLEDEX.Discount.DataAccess.SQL
{
    /// <summary>
    /// Implements the IDiscountDataAccess interface for a SQL Server database.
    /// </summary>
    public class DiscountDataAccess : DataAccessBaseSQL, IDiscountDataAccess
    {
        /// <summary>
        /// Gets the data for  discounts as a DataSet.
        /// </summary>
        /// <param name="columnsToFetch">The column(s) to fetch.</param>
        /// <param name="criteria">The criteria.</param>
        /// <param name="order">The order.</param>
        /// <returns>DataSet.</returns>
        public DataSet GetDiscounts(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            // Reads from the v_discount view, so both the edit form and the lookup share one
            // source and its column names.
            return GetDataSet("v_discount", columnsToFetch, criteria, order);
        }

        /// <summary>
        /// Returns block-list rows from the v_DiscountBlockList view, filtered with the same kind
        /// of criteria as the discount query.
        /// </summary>
        public DataSet GetDiscountBlockList(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return GetDataSet("v_DiscountBlockList", columnsToFetch, criteria, order);
        }
    }
}
