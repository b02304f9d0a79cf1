/*
 * Declares the item master reads: items, divisions, sections, departments, rates, prices, stock
 * and HSN/SAC data, each returned as a DataSet.
 */
using System.Data;
using VeldeBex.Core;

namespace NPOS.Types.ItemMaster
{
    /// <summary>
    /// Implemented by ItemMasterDataAccess (part 012).
    /// </summary>
    public interface IItemMasterDataAccess
    {
        DataSet GetItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetDivisions(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetSections(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetDepartments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetItemRate(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        /// <summary>
        /// Two overloads: this one takes a barcode and a stock point id, the next takes the usual
        /// column list, filter and sort.
        /// </summary>
        DataSet GetItemStock(string barcode, int stockPointId);
        DataSet GetItemStock(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        /// <summary>
        /// One overload takes only a stock point id; the other adds a useCache flag alongside
        /// columns, filter and sort.
        /// </summary>
        DataSet GetPOSItemList(int stockPointId);
        /// <summary>
        /// Takes a single HSNSACMasterId string, unlike GetHSNSACDetail, which filters with
        /// FilterCriteria.
        /// </summary>
        DataSet GetHSNSACSlabwiseDetail(string HSNSACMasterId);
        DataSet GetPOSItemList(bool useCache, ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetItemPrices(ColumnList columnsToFetch, FilterCriteria filterCriteria, SortOrder sortorder);
        DataSet GetHSNSACDetail(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetHSNMaster(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetHSNSlab(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
    }
}
