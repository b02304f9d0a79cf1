using System;
using System.Data;

using VeldeBex.Core;

using Common.Types.Lookups;
using System.Linq;

namespace Common.Lookups.DataAccess.SQL
{
    /// <summary>
    /// class for Lookup Data access using SQL
    /// </summary>
    public class LookupDataAccess : DataAccessBaseSQL, ILookupDataAccess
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
        /// No barcode query is made for SQL Server, so BarcodeLookupReader gets null back here and
        /// fails when it reads Tables[0].
        /// </summary>
        public DataSet GetBarcodes(string filter)
        {
            return null;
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
