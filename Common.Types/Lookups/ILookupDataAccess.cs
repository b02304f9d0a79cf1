/*
 * Declares the read-only queries behind the assortment lookups. Each returns a DataSet, and most
 * take the shared column list, filter and sort order. GetCategory also has an overload keyed by a
 * type string, and barcodes are searched by a plain filter string.
 */
using System.Data;
using VeldeBex.Core;

namespace Common.Types.Lookups
{
    /// <summary>
    /// Data access of the assortment lookups (divisions, sections, departments, articles,
    /// categories, barcodes).
    /// </summary>
    public interface ILookupDataAccess
    {
        DataSet GetDivisions(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetSections(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetDepartments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetArticles(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetCategory(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
        DataSet GetCategory(string type);
        DataSet GetBarcodes(string filter);
    }
}
