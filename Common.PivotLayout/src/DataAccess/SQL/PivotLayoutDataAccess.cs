/*
 * Reads pivot report layouts, and the lookup lists behind pivot report filters, from SQL Server
 * views through the DataAccessBaseSQL helpers. Most methods pass a view name with optional
 * columns, criteria and sort order to GetDataSet. Layout lookup by report type and name uses a
 * parameterized command instead. Saving and importing layouts throw NotImplementedException, while
 * deletion goes through a stored procedure.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using VeldeBex;
using VeldeBex.Core;
using Oracle.ManagedDataAccess.Client;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Common.Types;
using Common.Types.Analytics;
namespace Common.PivotLayout.DataAccess.SQL
{
    public class PivotLayoutDataAccess : DataAccessBaseSQL, IPivotLayoutDataAccess
    {

        /// <summary>
        /// Both keys are bound as parameters, and null arguments become empty strings so the
        /// command always gets a value. Results load into the typed PivotReportLayouts table,
        /// located by its table name.
        /// </summary>
        public PivotReportManagerCollection.PivotReportLayoutsDataTable GetLayoutData(string reportType, string layoutName)
        {
            string selectStatement;

            PivotReportManagerCollection pivotReportLayouts = new PivotReportManagerCollection();
            selectStatement = "SELECT * FROM v_PivotReportLayout WHERE ReportType = @ReportType AND LayoutName = @LayoutName";
            DbCommand selectCommand = POSDB.GetSqlStringCommand(selectStatement);
            POSDB.AddInParameter(selectCommand, "@ReportType", DbType.String, reportType ?? string.Empty);
            POSDB.AddInParameter(selectCommand, "@LayoutName", DbType.String, layoutName ?? string.Empty);
            POSDB.LoadDataSet(selectCommand, pivotReportLayouts, new string[] { pivotReportLayouts.PivotReportLayouts.TableName });
            return pivotReportLayouts.PivotReportLayouts;
        }

        public PivotReportManagerCollection.PivotReportLayoutsDataTable GetLayoutData(FilterCriteria criteria, SortOrder sortOrder)
        {
            PivotReportManagerCollection.PivotReportLayoutsDataTable targetDataTable = new PivotReportManagerCollection.PivotReportLayoutsDataTable();

            DataSet ds = GetDataSet("v_PivotReportLayout", null, criteria, sortOrder);
            // With no rows, the freshly constructed typed table is returned empty without copying
            // anything.
            if (ds.Tables[0].Rows.Count == 0)
                {
                    return targetDataTable;
            }
            // BuildTypedDataTable copies the untyped view rows into the typed layout table so
            // callers get its typed columns.
            Utilities.BuildTypedDataTable(targetDataTable, ds.Tables[0]);
            return targetDataTable;
        }

        /// <summary>
        /// Both Import overloads and Save throw NotImplementedException on every call, so layouts
        /// cannot be persisted through this class.
        /// </summary>
        public int Import(string subCategory, string layoutName, string pageOrientation, string pageSize, string layoutOwner, string layoutData)
        {
            throw new NotImplementedException("Not currently required in NPOS. Layouts cannot be saved in NPOS. Implement when required.");

        }
        public int Import(string subCategory, string layoutName, string pageOrientation, string pageSize, string layoutOwner, string layoutData, int showGraph, string chartLayoutData)
        {
            throw new NotImplementedException("Not currently required in NPOS. Layouts cannot be saved in NPOS. Implement when required.");

        }

        public void Delete(int layoutId)
        {
            // The int id is sent with DbType.String, leaving its conversion to the provider and
            // the delete procedure.
            DbCommand cmd = POSDB.GetStoredProcCommand("spDxPivotReportLayoutDel");
            POSDB.AddInParameter(cmd, "PivotReportLayoutId", DbType.String, layoutId);
            POSDB.ExecuteNonQuery(cmd);

        }

        public void Save(int layoutId, string subCategory, string layoutName, string pageOrientation, string pageSize, string layoutData, int showGraph, string chartLayoutData)
        {
            throw new NotImplementedException("Not currently required in NPOS. Layouts cannot be saved in NPOS. Implement when required.");
        }

        public DataSet GetLayoutList(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_PivotReportLayout", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetReportTypes(string reportCategory, string reportSubCategory)
        {
            // Category and subcategory are embedded in the filter text with single quotes doubled
            // and null treated as empty. For example, Men's becomes 'Men''s'.
            return GetDataSet("v_PivotReportType", null, new FilterCriteria("Category = '" + (reportCategory ?? string.Empty).Replace("'", "''") + "'" + "AND SubCategory = '" + (reportSubCategory ?? string.Empty).Replace("'", "''") + "'"), null);
        }

        public DataSet GetMasterAllocation(int layoutId)
        {
            // Throws NotImplementedException on every call.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the sites for pivot report.
        /// </summary>
        /// <returns></returns>
        public DataSet GetSites()
        {
            // since there is no implementation this method returns null
            return null;
        }

        /// <summary>
        /// Gets the divisions for pivot report.
        /// </summary>
        /// <returns></returns>
        public DataSet GetDivisions(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // The division, section, department and article readers differ only in the v_psite
            // view they read. Columns, filter and sort order all come from the caller.
            return GetDataSet("v_psite_Division", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Gets the sections for pivot report.
        /// </summary>
        /// <returns></returns>
        public DataSet GetSections(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_psite_Section", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Gets the departments for pivot report.
        /// </summary>
        /// <returns></returns>
        public DataSet GetDepartments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_psite_Department", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Gets the articles for pivot report.
        /// </summary>
        /// <returns></returns>
        public DataSet GetArticles(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_psite_Article", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Gets the item category for pivot report.
        /// </summary>
        /// <returns></returns>
        public DataSet GetCategory(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // GetCategory with a column list and GetBarcodes both read v_Item, so their results
            // differ only through the columns, criteria and sort order the caller passes.
            return GetDataSet("v_Item", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Gets the barcode for pivot report.
        /// </summary>
        /// <returns></returns>
        public DataSet GetBarcodes(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_Item", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Gets the merchandising category for pivot report.
        /// </summary>
        /// <returns></returns>
        public DataSet GetCategory(string type)
        {
            DataSet targetDataset = null;
            // The type is upper-cased, so "cat3" reads V_PSITE_CAT3. A value outside CAT1 to CAT6
            // leaves the result null, and a null type throws on ToUpper before any view is read.
            if (type.ToUpper() == "CAT1")
            {
                targetDataset = GetDataSet("V_PSITE_CAT1", null, null, null);

            }
            if (type.ToUpper() == "CAT2")
            {
                targetDataset = GetDataSet("V_PSITE_CAT2", null, null, null);


            }
            if (type.ToUpper() == "CAT3")
            {
                targetDataset = GetDataSet("V_PSITE_CAT3", null, null, null);

            }
            if (type.ToUpper() == "CAT4")
            {
                targetDataset = GetDataSet("V_PSITE_CAT4", null, null, null);

            }
            if (type.ToUpper() == "CAT5")
            {
                targetDataset = GetDataSet("V_PSITE_CAT5", null, null, null);

            }
            if (type.ToUpper() == "CAT6")
            {
                targetDataset = GetDataSet("V_PSITE_CAT6", null, null, null);


            }
            return targetDataset;
        }

        #region Assortment Creation

        /// <summary>
        /// Gets the item criteria header.
        /// </summary>
        /// <param name="itemCriteriaId">The item criteria id.</param>
        /// <returns></returns>
        public DataSet GetItemCriteriaHeader(int? itemCriteriaId)
        {
            // The header and detail readers filter on ItemCriteriaId: the header view holds the
            // criteria themselves and the detail view holds their lines.
            return GetDataSet("V_TEMP_ITEMCRITERA", null, new FilterCriteria("ItemCriteriaId = " + itemCriteriaId ?? ""), null);
        }

        /// <summary>
        /// Gets the item criteria detail.
        /// </summary>
        /// <param name="itemCriteriaId">The item criteria id.</param>
        /// <returns></returns>
        public DataSet GetItemCriteriaDetail(int? itemCriteriaId)
        {
            return GetDataSet("V_TEMP_ITEMCRITERADETAIL", null, new FilterCriteria("ItemCriteriaId = " + itemCriteriaId ?? ""), null);
        }

        /// <summary>
        /// Gets the store
        /// </summary>
        /// <returns></returns>
        public DataSet GetStore()
        {
            DataSet dsData = null;
            // Reads every column of the Store table as plain SQL rather than through a view name
            // and filter.
            string selectStatement = "SELECT * from Store";
            dsData = GetDataSet(selectStatement);
            return dsData;
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <returns></returns>
        public DataSet GetItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Throws NotImplementedException on every call.
            throw new NotImplementedException();

        }
        #endregion

    }
}
