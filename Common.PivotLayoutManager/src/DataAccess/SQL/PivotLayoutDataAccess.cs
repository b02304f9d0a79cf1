/*
 * Implements the same layout data-access interface for SQL Server through the base class's POSDB
 * and GetDataSet helpers. Reads load every view column, including layout text, into the typed
 * PivotReportLayouts table, either from a parameterized query or from a filtered DataSet. Delete
 * calls a stored procedure, while Import, Save and GetMasterAllocation throw
 * NotImplementedException.
 */
using System;
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Validation;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;

using Common.Types.Analytics;
using System.Transactions;

namespace Common.PivotLayoutManager.DataAccess.SQL
{
    public partial class PivotLayoutDataAccess : DataAccessBaseSQL, IPivotLayoutDataAccess
    {
        #region IPivotLayoutDataAccess Members

        /// <summary>
        /// Looks up layouts by report type and name, both bound as parameters. Null becomes an
        /// empty string, which matches only rows whose value is the empty string.
        /// </summary>
        public PivotReportManagerCollection.PivotReportLayoutsDataTable GetLayoutData(string reportType, string layoutName)
        {
            PivotReportManagerCollection tablePivotReportLayout = new PivotReportManagerCollection();

            string query;

            query = "SELECT * FROM v_PivotReportLayout WHERE ReportType = @ReportType AND LayoutName = @LayoutName";

            DbCommand dbCommand = this.POSDB.GetSqlStringCommand(query);
            this.POSDB.AddInParameter(dbCommand, "ReportType", DbType.String, reportType ?? string.Empty);
            this.POSDB.AddInParameter(dbCommand, "LayoutName", DbType.String, layoutName ?? string.Empty);

            // SELECT * brings the layout text columns back in the same query, so no second BLOB
            // step is needed here.
            this.POSDB.LoadDataSet(dbCommand, tablePivotReportLayout, new string[] { tablePivotReportLayout.PivotReportLayouts.TableName });

            return tablePivotReportLayout.PivotReportLayouts;
        }

        public PivotReportManagerCollection.PivotReportLayoutsDataTable GetLayoutData(FilterCriteria criteria, SortOrder sortOrder)
        {
            PivotReportManagerCollection.PivotReportLayoutsDataTable tblPivotReportLayout = new PivotReportManagerCollection.PivotReportLayoutsDataTable();

            DataSet ds = this.GetDataSet("v_PivotReportLayout", null, criteria, sortOrder);

            // With no rows, the fresh empty typed table is returned and BuildTypedDataTable is not
            // called.
            if (ds.Tables[0].Rows.Count == 0) return tblPivotReportLayout;

            Utilities.BuildTypedDataTable(tblPivotReportLayout, ds.Tables[0]);

            return tblPivotReportLayout;
        }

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
            DbCommand dbCommand = POSDB.GetStoredProcCommand("spDxPivotReportLayoutDel");
            // The int id is handed to the procedure's PivotReportLayoutId parameter declared as
            // DbType.String.
            POSDB.AddInParameter(dbCommand, "PivotReportLayoutId", DbType.String, layoutId);

            POSDB.ExecuteNonQuery(dbCommand);
        }

        public void Save(int layoutId, string subCategory, string layoutName, string pageOrientation, string pageSize, string layoutData, int showGraph, string chartLayoutData)
        {
            throw new NotImplementedException("Not currently required in NPOS. Layouts cannot be saved in NPOS. Implement when required.");
        }

        public DataSet GetLayoutList(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return this.GetDataSet("v_PivotReportLayout", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetReportTypes(string reportCategory)
        {
            // The category filter doubles single quotes and reads null as an empty category, as in
            // the Oracle class.
            return this.GetDataSet("v_PivotReportType", null, new FilterCriteria("Category = '" + (reportCategory ?? string.Empty).Replace("'", "''") + "'"), null);
        }

        public DataSet GetMasterAllocation(int layoutId)
        {
            // Throws for every id, so allocation lookups are not available through this class.
            throw new NotImplementedException();
        }

        #endregion
    }
}
