using System;
using System.Data;

using VeldeBex.Core;

using Common.Types.Lookups;

namespace Common.Lookups.DataAccess.Oracle
{
    /// <summary>
    /// class for Lookup Data access using Oracle
    /// </summary>
    public class LookupDataAccess : DataAccessBaseOracle, ILookupDataAccess
    {
        /// <summary>
        /// Site lookup is not supported here; always returns null.
        /// </summary>
        /// <returns></returns>
        public DataSet GetSites()
        {
            // Callers get null rather than an empty DataSet and have to check before reading any
            // tables.
            return null;
        }

        /// <summary>
        /// Gets records from v_psite_Division view.
        /// </summary>
        /// <param name="columnsToFetch">Columns to fetch</param>
        /// <param name="criteria">Filter Criteria</param>
        /// <param name="sortOrder">Sort order</param>
        /// <returns>DataSet containing requested records</returns>
        public DataSet GetDivisions(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_psite_Division", columnsToFetch, criteria, sortOrder);
        }
        /// <summary>
        /// Gets records from v_psite_Section view.
        /// </summary>
        /// <param name="columnsToFetch">Columns to fetch</param>
        /// <param name="criteria">Filter Criteria</param>
        /// <param name="sortOrder">Sort order</param>
        /// <returns>DataSet containing requested records</returns>
        public DataSet GetSections(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_psite_Section", columnsToFetch, criteria, sortOrder);
        }
        /// <summary>
        /// Gets records from v_psite_Department view.
        /// </summary>
        /// <param name="columnsToFetch">Columns to fetch</param>
        /// <param name="criteria">Filter Criteria</param>
        /// <param name="sortOrder">Sort order</param>
        /// <returns>DataSet containing requested records</returns>
        public DataSet GetDepartments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_psite_Department", columnsToFetch, criteria, sortOrder);
        }
        /// <summary>
        /// Gets records from v_psite_Article view.
        /// </summary>
        /// <param name="columnsToFetch">Columns to fetch</param>
        /// <param name="criteria">Filter Criteria</param>
        /// <param name="sortOrder">Sort order</param>
        /// <returns>DataSet containing requested records</returns>
        public DataSet GetArticles(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_psite_Article", columnsToFetch, criteria, sortOrder);
        }
        /// <summary>
        /// Category values are read from the item view, the same source GetItemId uses.
        /// </summary>
        public DataSet GetCategory(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_Item", columnsToFetch, criteria, sortOrder);
        }
        /// <summary>
        /// The filter text is passed on unchanged, so callers must quote and escape it themselves.
        /// A null filter is still wrapped in a FilterCriteria.
        /// </summary>
        public DataSet GetBarcodes(string filter)
        {
            // nvl gives icode for items with no barcode, so every row has a value to sort on. The
            // aliases Barcode and ItemName are the names the readers set captions on.
            return GetDataSet("v_Item", new ColumnList("nvl(barcode,icode) Barcode", "item ItemName"), new FilterCriteria(filter), new SortOrder("Barcode"));
        }
        public DataSet GetItemId(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_Item", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Maps "CAT1" to "CAT6", in any letter case, to their own views and fetches every column
        /// without a filter or sort. Any other value returns null, and a null type throws on
        /// ToUpper.
        /// </summary>
        public DataSet GetCategory(string type)
        {
            DataSet categoryDataSet = null;

            // The six checks are independent rather than else-if; at most one can match because
            // the values differ.
            if (type.ToUpper() == "CAT1")
                categoryDataSet = GetDataSet("V_PSITE_CAT1", null, null, null);
            if (type.ToUpper() == "CAT2")
                categoryDataSet = GetDataSet("V_PSITE_CAT2", null, null, null);
            if (type.ToUpper() == "CAT3")
                categoryDataSet = GetDataSet("V_PSITE_CAT3", null, null, null);
            if (type.ToUpper() == "CAT4")
                categoryDataSet = GetDataSet("V_PSITE_CAT4", null, null, null);
            if (type.ToUpper() == "CAT5")
                categoryDataSet = GetDataSet("V_PSITE_CAT5", null, null, null);
            if (type.ToUpper() == "CAT6")
                categoryDataSet = GetDataSet("V_PSITE_CAT6", null, null, null);

            return categoryDataSet;
        }
    }
}
