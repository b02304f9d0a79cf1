/*
 * Reads and writes pivot report layout rows in Oracle, and offers lookups of report types,
 * allocations and item criteria over related views. GetLayoutData runs the caller's filter first,
 * with constant text in place of the blob columns, and then reads the real blobs for the first
 * matching row only, over its own connection. The two Import overloads take the next id as the
 * current maximum plus one and insert a row, while Save updates one row by id. All three writers
 * follow one pattern: text fields go in as bound Varchar2 parameters, and each layout string is
 * turned into UTF-8 and streamed into a temporary OracleBlob in 4096-byte chunks before being
 * bound to the statement.
 */
using VeldeBex;
using Common.Types.Analytics;
using VeldeBex.Core;
using Oracle.ManagedDataAccess.Client;
using Oracle.ManagedDataAccess.Types;
using System;
using System.Data;
using System.Text;
using Common.Types;
using System.Linq;
using System.Linq.Expressions;

namespace Common.PivotLayout.DataAccess.Oracle
{
    /// <summary>
    /// Data access for saved pivot-report layouts. A layout row carries its layout text and
    /// optional chart layout text as BLOBs, written and read here as UTF-8 bytes.
    /// </summary>
    public class PivotLayoutDataAccess : VeldeBex.Core.DataAccessBaseOracle, IPivotLayoutDataAccess
    {
        /// <summary>
        /// Chunk size in bytes for every blob write loop below; a 10000-byte layout is written in
        /// chunks of 4096, 4096 and 1808.
        /// </summary>
        const int OracleBufferLength = 4096;
        /// <summary>
        /// GetLayoutData
        /// </summary>
        /// <param name="criteria"></param>
        /// <param name="sortOrder"></param>
        /// <returns></returns>
        public PivotReportManagerCollection.PivotReportLayoutsDataTable GetLayoutData(FilterCriteria criteria, SortOrder sortOrder)
        {
            // Suppress keeps both reads out of any ambient transaction the caller has open.
            using (System.Transactions.TransactionScope scope = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Suppress))
            {
                PivotReportManagerCollection pivotReportSetData = new PivotReportManagerCollection();
                // The 'Dummy' and 'Dummy1' literals fill the LAYOUTDATA and CHARTLAYOUTDATA
                // columns of the typed table without fetching blobs for every matching row. Only
                // row 0 gets its real data further down, so any other rows keep these literals.
                string sQLStatement = GetSQL("v_PivotReportLayout", new ColumnList("PIVOTREPORTLAYOUTID", "CATEGORY", "DISPLAYNAME", "SUBCATEGORY", "SOURCENAME", "SOURCETYPE", "SOURCETYPEDISPLAY", "LAYOUTNAME", "LAYOUTOWNER", "PAGEORIENTATION", "PAGESIZE", "LASTMODIFIEDBYID", "LASTMODIFIEDBY", "LASTMODIFIEDON", "ShowGraph", "'Dummy' AS LAYOUTDATA", "'Dummy1' AS CHARTLAYOUTDATA"), criteria, sortOrder);
                POSDB.LoadDataSet(CommandType.Text, sQLStatement, pivotReportSetData, pivotReportSetData.PivotReportLayouts.TableName);

                // When nothing matches, the empty table is returned and no blob query or extra
                // connection is made.
                if (pivotReportSetData.PivotReportLayouts.Rows.Count == 0)
                {
                    return pivotReportSetData.PivotReportLayouts;
                }

                // Only the first row's id is used, and its blobs are fetched by a second query
                // against the same view.
                int layoutId = DBValueToCLRConverter.ToInt(pivotReportSetData.PivotReportLayouts.Rows[0]["PIVOTREPORTLAYOUTID"], 0);
                byte[] LayoutBytes = null;
                byte[] LayoutChartBytes = null;
                sQLStatement = string.Format(@"Select LAYOUTDATA,CHARTLAYOUTDATA from v_PivotReportLayout WHERE PivotReportLayoutId = '{0}'", layoutId);

                // A dedicated Oracle connection is opened here because GetOracleBlob needs a real
                // OracleDataReader; it is closed and disposed in the finally block below.
                global::Oracle.ManagedDataAccess.Client.OracleConnection OraConn = new global::Oracle.ManagedDataAccess.Client.OracleConnection(POSDB.ConnectionString);
                OraConn.Open();
                global::Oracle.ManagedDataAccess.Client.OracleCommand OraCmd = new global::Oracle.ManagedDataAccess.Client.OracleCommand(sQLStatement, OraConn);
                global::Oracle.ManagedDataAccess.Types.OracleBlob LayoutData = null;
                global::Oracle.ManagedDataAccess.Types.OracleBlob LayoutChartData = null;
                try
                {
                    OraCmd.Transaction = OraCmd.Connection.BeginTransaction();
                    using (global::Oracle.ManagedDataAccess.Client.OracleDataReader OraRd = OraCmd.ExecuteReader())
                    {
                        OraRd.Read();
                        LayoutData = OraRd.GetOracleBlob(0);
                        // A NULL chart column leaves LayoutChartData null, which gives a
                        // zero-length array here and an empty chart string after decoding.
                        LayoutChartData = OraRd.IsDBNull(1) ? null : OraRd.GetOracleBlob(1);
                        LayoutBytes = new byte[LayoutData.Length];
                        LayoutChartBytes = new byte[LayoutChartData != null ? LayoutChartData.Length : 0];
                        // Copies the whole blob in one Read; Convert.ToInt32 throws
                        // OverflowException if the length exceeds int.MaxValue.
                        LayoutData.Read(LayoutBytes, 0, Convert.ToInt32(LayoutData.Length));
                        if (LayoutChartData != null)
                            LayoutChartData.Read(LayoutChartBytes, 0, Convert.ToInt32(LayoutChartData.Length));
                    }
                }
                finally
                {
                    // Runs whether the read succeeds or throws, releasing both blobs and then the
                    // connection and command.
                    if (LayoutData != null)
                        LayoutData.Dispose();
                    if (LayoutChartData != null)
                        LayoutChartData.Dispose();
                    OraConn.Close();
                    OraCmd.Dispose();
                    OraConn.Dispose();
                }
                // UTF-8 matches the encoding used when writing, so an accented caption comes back
                // as it was saved.
                string sLayout = Encoding.UTF8.GetString(LayoutBytes);
                string sChartLayout = Encoding.UTF8.GetString(LayoutChartBytes);
                // Row 0's literal placeholders are replaced by the decoded layout and chart text.
                pivotReportSetData.PivotReportLayouts.Rows[0]["LayoutData"] = sLayout;
                pivotReportSetData.PivotReportLayouts.Rows[0]["ChartLayoutData"] = sChartLayout;
                return pivotReportSetData.PivotReportLayouts;
            }
        }
        /// <summary>
        /// Import
        /// </summary>
        /// <param name="subCategory"></param>
        /// <param name="layoutName"></param>
        /// <param name="pageOrientation"></param>
        /// <param name="pageSize"></param>
        /// <param name="layoutOwner"></param>
        /// <param name="layoutData"></param>
        /// <returns></returns>
        public int Import(string subCategory, string layoutName, string pageOrientation, string pageSize, string layoutOwner, string layoutData)
        {
            System.Data.Common.DbConnection OracleConn = null;
            OracleCommand oraCommand = null;
            global::Oracle.ManagedDataAccess.Types.OracleBlob LayoutBlob = null;
            // POSDB supplies the connection; it is opened below only if it is not already open,
            // and it is disposed in the outer finally.
            OracleConn = POSDB.CreateConnection();
            try
            {
            if (OracleConn.State != ConnectionState.Open)
                OracleConn.Open();
            int maxLayoutId;
            DateTime currentDateTime;
            // The current date is read under Suppress, so that lookup does not join the import
            // transaction created next.
            using (System.Transactions.TransactionScope scope = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Suppress))
            {
                currentDateTime = VeldeBex.AppContext.CurrentDate;
            }

            using (System.Transactions.TransactionScope txScope = TransactionScopeFactory.CreateTransactionScope())
            {
                try
                {
                    // Reads the highest existing id, and the new row takes that value plus one: a
                    // maximum of 41 gives id 42, which is also the value returned.
                    DataSet resultSet = GetDataSet("V_PIVOTREPORTLAYOUT", new ColumnList("MAX(PIVOTREPORTLAYOUTID) AS PIVOTREPORTLAYOUTID"), null, null);
                    // If no row comes back, the counter starts from 0, giving id 1.
                    if (resultSet.Tables[0].Rows.Count > 0)
                        maxLayoutId = DBValueToCLRConverter.ToInt(resultSet.Tables[0].Rows[0]["PIVOTREPORTLAYOUTID"], 0);
                    else
                        maxLayoutId = 0;
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // The cast throws InvalidCastException when AppContext.User is not a
                // BusinessUserBase; its UserId is written straight into the statement text.
                VeldeBex.Security.BusinessUserBase loginUser = (VeldeBex.Security.BusinessUserBase)VeldeBex.AppContext.User;
                // The id, user id and date are formatted into the SQL text, and the date is eight
                // digits of year, month and day, so LastModifiedOn carries no time of day. The
                // remaining values are bound, and a new OracleCommand binds by position by
                // default, so the Add calls below must follow the placeholder order.
                string commandString = String.Format(@"INSERT into PIVOTREPORTLAYOUT (LAYOUTID, SubCategory, LayoutName, PageSize, PageOrientation, LAYOUTOWNER, LastModifiedById, LastModifiedOn, LayoutData) VALUES ({0}, :subCategory, :layoutName, :pageSize, :pageOrientation, :layoutOwner, {1}, TO_DATE('{2}', 'YYYYMMDD'), :BlobParameter)", ++maxLayoutId, loginUser.UserId, currentDateTime.ToString("yyyyMMdd"));
                oraCommand = new global::Oracle.ManagedDataAccess.Client.OracleCommand(commandString, (OracleConnection)OracleConn);
                AddTextParameter(oraCommand, ":subCategory", subCategory);
                AddTextParameter(oraCommand, ":layoutName", layoutName);
                AddTextParameter(oraCommand, ":pageSize", pageSize);
                AddTextParameter(oraCommand, ":pageOrientation", pageOrientation);
                AddTextParameter(oraCommand, ":layoutOwner", layoutOwner);
                global::Oracle.ManagedDataAccess.Client.OracleParameter blob = new global::Oracle.ManagedDataAccess.Client.OracleParameter(":blob", OracleDbType.Blob, ParameterDirection.Input);

                //Logic to Write the Layout Datad into Blob field
                LayoutBlob = new global::Oracle.ManagedDataAccess.Types.OracleBlob((global::Oracle.ManagedDataAccess.Client.OracleConnection)OracleConn);
                int nOffset = 0;
                int nLen = 0;
                int nChunkSize = OracleBufferLength;
                // Layout text is stored as UTF-8. A null layoutData throws ArgumentNullException
                // here.
                byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(layoutData);

                try
                {
                    LayoutBlob.BeginChunkWrite();
                    do
                    {
                        // Each pass writes 4096 bytes or whatever remains: for 10000 bytes the
                        // offsets go 0, 4096 and 8192, and the last pass writes 1808. Because this
                        // is a do-while loop, an empty string still makes one Write of zero bytes.
                        nLen = nOffset + nChunkSize > inputBytes.Length ? inputBytes.Length - nOffset : nChunkSize;
                        LayoutBlob.Write(inputBytes, nOffset, nLen);
                        nOffset = nOffset + nLen;
                    } while (nOffset < inputBytes.Length);

                    LayoutBlob.EndChunkWrite();
                }
                finally
                {
                }
                blob.Value = LayoutBlob;
                oraCommand.Parameters.Add(blob);
                // The blob parameter was added last, matching its position at the end of the
                // VALUES list.
                oraCommand.ExecuteNonQuery();
                txScope.Complete();
                // Complete is reached only after the insert runs without throwing, and the id
                // returned is the one just inserted.
                return maxLayoutId;
            }
            }
            finally
            {
                // Disposal happens even on failure; the connection was created before the try and
                // is disposed unconditionally.
                if (LayoutBlob != null)
                    LayoutBlob.Dispose();
                if (oraCommand != null)
                    oraCommand.Dispose();
                OracleConn.Dispose();
            }
        }
        /// <summary>
        /// Import
        /// </summary>
        /// <param name="subCategory"></param>
        /// <param name="layoutName"></param>
        /// <param name="pageOrientation"></param>
        /// <param name="pageSize"></param>
        /// <param name="layoutOwner"></param>
        /// <param name="layoutData"></param>
        /// <returns></returns>
        public int Import(string subCategory, string layoutName, string pageOrientation, string pageSize, string layoutOwner, string layoutData, int showGraph, string chartLayoutData)
        {
            // Follows the same flow as the six-argument Import, extended with a ShowGraph number
            // and an optional chart blob.
            System.Data.Common.DbConnection OracleConn = null;
            OracleCommand oraCommand = null;
            global::Oracle.ManagedDataAccess.Types.OracleBlob LayoutBlob = null;
            global::Oracle.ManagedDataAccess.Types.OracleBlob ChartLayoutBlob = null;
            OracleConn = POSDB.CreateConnection();
            try
            {
            if (OracleConn.State != ConnectionState.Open)
                OracleConn.Open();
            int maxLayoutId;
            DateTime currentDateTime;
            using (System.Transactions.TransactionScope scope = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Suppress))
            {
                currentDateTime = VeldeBex.AppContext.CurrentDate;
            }

            using (System.Transactions.TransactionScope txScope = TransactionScopeFactory.CreateTransactionScope())
            {
                try
                {
                    DataSet resultSet = GetDataSet("V_PIVOTREPORTLAYOUT", new ColumnList("MAX(PIVOTREPORTLAYOUTID) AS PIVOTREPORTLAYOUTID"), null, null);
                    if (resultSet.Tables[0].Rows.Count > 0)
                        maxLayoutId = DBValueToCLRConverter.ToInt(resultSet.Tables[0].Rows[0]["PIVOTREPORTLAYOUTID"], 0);
                    else
                        maxLayoutId = 0;
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                VeldeBex.Security.BusinessUserBase loginUser = (VeldeBex.Security.BusinessUserBase)VeldeBex.AppContext.User;
                // showGraph is formatted into the text as a number. The two blob parameters are
                // bound last, layout first and then chart, in the order their placeholders appear.
                string commandString = String.Format(@"INSERT into PIVOTREPORTLAYOUT (LAYOUTID, SubCategory, LayoutName, PageSize, PageOrientation, LAYOUTOWNER, LastModifiedById, LastModifiedOn, ShowGraph, LayoutData, ChartLayoutData) VALUES ({0}, :subCategory, :layoutName, :pageSize, :pageOrientation, :layoutOwner, {1}, TO_DATE('{2}', 'YYYYMMDD'), {3}, :BlobParameter1, :BlobParameter2)", ++maxLayoutId, loginUser.UserId, currentDateTime.ToString("yyyyMMdd"), showGraph);
                oraCommand = new global::Oracle.ManagedDataAccess.Client.OracleCommand(commandString, (OracleConnection)OracleConn);
                AddTextParameter(oraCommand, ":subCategory", subCategory);
                AddTextParameter(oraCommand, ":layoutName", layoutName);
                AddTextParameter(oraCommand, ":pageSize", pageSize);
                AddTextParameter(oraCommand, ":pageOrientation", pageOrientation);
                AddTextParameter(oraCommand, ":layoutOwner", layoutOwner);

                int nOffset = 0;
                int nLen = 0;
                int nChunkSize = OracleBufferLength;
                nOffset = 0;
                nLen = 0;

                global::Oracle.ManagedDataAccess.Client.OracleParameter blob = new global::Oracle.ManagedDataAccess.Client.OracleParameter(":blob1", OracleDbType.Blob, ParameterDirection.Input);

                //Logic to Write the Layout Datad into Blob field
                LayoutBlob = new global::Oracle.ManagedDataAccess.Types.OracleBlob((global::Oracle.ManagedDataAccess.Client.OracleConnection)OracleConn);
                // The text is encoded as UTF-8, as in the other writers, and a null layoutData
                // throws ArgumentNullException here.
                byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(layoutData);

                try
                {
                    LayoutBlob.BeginChunkWrite();
                    do
                    {
                        nLen = nOffset + nChunkSize > inputBytes.Length ? inputBytes.Length - nOffset : nChunkSize;
                        LayoutBlob.Write(inputBytes, nOffset, nLen);
                        nOffset = nOffset + nLen;
                    } while (nOffset < inputBytes.Length);

                    LayoutBlob.EndChunkWrite();
                }
                finally
                {
                }
                blob.Value = LayoutBlob;
                oraCommand.Parameters.Add(blob);

                global::Oracle.ManagedDataAccess.Client.OracleParameter blob1 = new global::Oracle.ManagedDataAccess.Client.OracleParameter(":blob2", OracleDbType.Blob, ParameterDirection.Input);
                // A null or empty chartLayoutData stores NULL, which GetLayoutData reads back as
                // an empty chart string.
                if (!string.IsNullOrEmpty(chartLayoutData))
                {
                    // The offset must be reset here: after the layout loop it equals that array's
                    // length, and the chart loop would otherwise start from there.
                    nOffset = 0;
                    nLen = 0;
                    //Logic to Write the Layout Datad into Blob field
                    ChartLayoutBlob = new global::Oracle.ManagedDataAccess.Types.OracleBlob((global::Oracle.ManagedDataAccess.Client.OracleConnection)OracleConn);
                    inputBytes = System.Text.Encoding.UTF8.GetBytes(chartLayoutData);

                    try
                    {
                        ChartLayoutBlob.BeginChunkWrite();
                        do
                        {
                            nLen = nOffset + nChunkSize > inputBytes.Length ? inputBytes.Length - nOffset : nChunkSize;
                            ChartLayoutBlob.Write(inputBytes, nOffset, nLen);
                            nOffset = nOffset + nLen;
                        } while (nOffset < inputBytes.Length);

                        ChartLayoutBlob.EndChunkWrite();
                    }
                    finally
                    {
                    }
                    blob1.Value = ChartLayoutBlob;
                }
                else
                {
                    blob1.Value = DBNull.Value;
                }
                // The chart parameter is added whether it holds a blob or DBNull, so the parameter
                // count always matches the placeholders.
                oraCommand.Parameters.Add(blob1);
                oraCommand.ExecuteNonQuery();
                txScope.Complete();
                // The returned id is the maximum read above plus one.
                return maxLayoutId;
            }
            }
            finally
            {
                // Releases both blobs if they were created; ChartLayoutBlob stays null when no
                // chart text was given.
                if (LayoutBlob != null)
                    LayoutBlob.Dispose();
                if (ChartLayoutBlob != null)
                    ChartLayoutBlob.Dispose();
                if (oraCommand != null)
                    oraCommand.Dispose();
                OracleConn.Dispose();
            }
        }
        /// <summary>
        /// Delete
        /// </summary>
        /// <param name="layoutId"></param>
        public void Delete(int layoutId)
        {
            // Removes the row with this LAYOUTID; a missing row is not treated as an error.
            string sqlStatement = "DELETE FROM PIVOTREPORTLAYOUT WHERE LAYOUTID = " + layoutId;
            POSDB.ExecuteNonQuery(CommandType.Text, sqlStatement);
        }
        /// <summary>
        /// Save
        /// </summary>
        /// <param name="layoutId"></param>
        /// <param name="subCategory"></param>
        /// <param name="layoutName"></param>
        /// <param name="pageOrientation"></param>
        /// <param name="pageSize"></param>
        /// <param name="layoutData"></param>
        public void Save(int layoutId, string subCategory, string layoutName, string pageOrientation, string pageSize, string layoutData, int showGraph, string chartLayoutData)
        {
            System.Data.Common.DbConnection OracleConn = null;
            OracleCommand oraCommand = null;
            global::Oracle.ManagedDataAccess.Types.OracleBlob LayoutBlob = null;
            global::Oracle.ManagedDataAccess.Types.OracleBlob ChartLayoutBlob = null;
            OracleConn = POSDB.CreateConnection();
            try
            {
            if (OracleConn.State != ConnectionState.Open)
                OracleConn.Open();
            DateTime currentDateTime;
            using (System.Transactions.TransactionScope scope = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Suppress))
            {
                currentDateTime = VeldeBex.AppContext.CurrentDate;
            }
            // The user is resolved before the transaction, so a cast failure throws before any SQL
            // runs.
            VeldeBex.Security.BusinessUserBase loginUser = (VeldeBex.Security.BusinessUserBase)VeldeBex.AppContext.User;
            
            
            using (System.Transactions.TransactionScope txScope = TransactionScopeFactory.CreateTransactionScope())
            {
                // Rewrites the name, orientation, size, ShowGraph, audit fields and both blobs of
                // the row with this LayoutId. A layoutId with no row updates nothing and raises no
                // error, because the affected count is not checked. Parameters are added in
                // placeholder order, as in Import.
                string updateCommandString = String.Format(@"UPDATE PIVOTREPORTLAYOUT set LayoutName = :layoutName, PageOrientation = :pageOrientation, PageSize = :pageSize, LastModifiedById = {0}, LastModifiedOn = TO_DATE('{1}', 'YYYYMMDD'), ShowGraph = {2}, LayoutData = :blob1, ChartLayoutData = :blob2 WHERE LayoutId = {3}", loginUser.UserId, currentDateTime.ToString("yyyyMMdd"), showGraph, layoutId);
                oraCommand = new global::Oracle.ManagedDataAccess.Client.OracleCommand(updateCommandString, (OracleConnection)OracleConn);
                AddTextParameter(oraCommand, ":layoutName", layoutName);
                AddTextParameter(oraCommand, ":pageOrientation", pageOrientation);
                AddTextParameter(oraCommand, ":pageSize", pageSize);

                int nOffset = 0;
                int nLen = 0;
                int nChunkSize = OracleBufferLength;
                nOffset = 0;
                nLen = 0;

                global::Oracle.ManagedDataAccess.Client.OracleParameter blob = new global::Oracle.ManagedDataAccess.Client.OracleParameter(":blob1", OracleDbType.Blob, ParameterDirection.Input);

                //Logic to Write the Layout Datad into Blob field
                LayoutBlob = new global::Oracle.ManagedDataAccess.Types.OracleBlob((global::Oracle.ManagedDataAccess.Client.OracleConnection)OracleConn);
                // The text is encoded as UTF-8, and a null layoutData throws ArgumentNullException
                // here.
                byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(layoutData);

                try
                {
                    LayoutBlob.BeginChunkWrite();
                    do
                    {
                        nLen = nOffset + nChunkSize > inputBytes.Length ? inputBytes.Length - nOffset : nChunkSize;
                        LayoutBlob.Write(inputBytes, nOffset, nLen);
                        nOffset = nOffset + nLen;
                    } while (nOffset < inputBytes.Length);

                    LayoutBlob.EndChunkWrite();
                }
                finally
                {
                }
                blob.Value = LayoutBlob;
                oraCommand.Parameters.Add(blob);

                global::Oracle.ManagedDataAccess.Client.OracleParameter blob1 = new global::Oracle.ManagedDataAccess.Client.OracleParameter(":blob2", OracleDbType.Blob, ParameterDirection.Input);
                // An empty or null chart text sets the stored chart to NULL rather than keeping
                // the previous chart.
                if (!string.IsNullOrEmpty(chartLayoutData))
                {
                    // The offset must be reset because the layout loop left it at the end of the
                    // previous array.
                    nOffset = 0;
                    nLen = 0;
                    //Logic to Write the Layout Datad into Blob field
                    ChartLayoutBlob = new global::Oracle.ManagedDataAccess.Types.OracleBlob((global::Oracle.ManagedDataAccess.Client.OracleConnection)OracleConn);
                    inputBytes = System.Text.Encoding.UTF8.GetBytes(chartLayoutData);

                    try
                    {
                        ChartLayoutBlob.BeginChunkWrite();
                        do
                        {
                            nLen = nOffset + nChunkSize > inputBytes.Length ? inputBytes.Length - nOffset : nChunkSize;
                            ChartLayoutBlob.Write(inputBytes, nOffset, nLen);
                            nOffset = nOffset + nLen;
                        } while (nOffset < inputBytes.Length);

                        ChartLayoutBlob.EndChunkWrite();
                    }
                    finally
                    {
                    }
                    blob1.Value = ChartLayoutBlob;
                }
                else
                {
                    blob1.Value = DBNull.Value;
                }
                oraCommand.Parameters.Add(blob1);
                oraCommand.ExecuteNonQuery();
                // Complete is reached only when the update ran without throwing.
                txScope.Complete();
            }
            }
            finally
            {
                if (LayoutBlob != null)
                    LayoutBlob.Dispose();
                if (ChartLayoutBlob != null)
                    ChartLayoutBlob.Dispose();
                if (oraCommand != null)
                    oraCommand.Dispose();
                OracleConn.Dispose();
            }
        }
        /// <summary>
        /// GetLayoutList
        /// </summary>
        /// <param name="columnsToFetch"></param>
        /// <param name="criteria"></param>
        /// <param name="sortOrder"></param>
        /// <returns></returns>
        public System.Data.DataSet GetLayoutList(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Columns, filter and sort go to GetDataSet on the layout view unchanged; unlike
            // GetLayoutData, no blob text is decoded here.
            return GetDataSet("v_PivotReportLayout", columnsToFetch, criteria, sortOrder);
        }
        /// <summary>
        /// GetReportTypes
        /// </summary>
        /// <param name="reportCategory"></param>
        /// <param name="reportSubCategory"></param>
        /// <returns></returns>
        public DataSet GetReportTypes(string reportCategory, string reportSubCategory)
        {
            // Both values go through EscapeLiteral, so a quote is doubled (it's becomes it''s). A
            // null value leaves the quotes empty, and Oracle treats '' as NULL, so that condition
            // matches no row.
            return GetDataSet("v_PivotReportType", null, new FilterCriteria("Category = '" + EscapeLiteral(reportCategory) + "' AND SubCategory ='" + EscapeLiteral(reportSubCategory) + "'"), null);
        }
        /// <summary>
        /// GetMasterAllocation
        /// </summary>
        /// <param name="layoutId"></param>
        /// <returns></returns>
        public DataSet GetMasterAllocation(int layoutId)
        {
            // The id is compared as quoted text against REFCODE.
            return GetDataSet("V_PSITE_ALLOCATION_PV_LAYOUT", null, new FilterCriteria("REFCODE = '" + layoutId + "'"), null);
        }
        /// <summary>
        /// GetItemCriteriaHeader
        /// </summary>
        /// <param name="itemCriteriaId"></param>
        /// <returns></returns>
        public DataSet GetItemCriteriaHeader(int? itemCriteriaId)
        {
            if (itemCriteriaId.HasValue)
            {
                // With a value, this returns the rows whose CODE equals it; without one, the whole
                // view comes back unfiltered.
                return GetDataSet("V_PIVOT_ITEMCRITERIA", null, new FilterCriteria("CODE = " + itemCriteriaId), null);
            }
            else
            {
                return GetDataSet("V_PIVOT_ITEMCRITERIA", null, null, null);
            }
        }
        public DataSet GetItemCriteriaDetail(int? itemCriteriaId)
        {
            if (itemCriteriaId.HasValue)
            {
                // Follows the same pattern keyed on ITEMCRITERIACODE, and a null id returns every
                // detail row.
                return GetDataSet("V_PIVOT_ITEMCRITERIA_DETAIL", null, new FilterCriteria(("ITEMCRITERIACODE = " + itemCriteriaId) ?? ""), null);
            }
            else
            {
                return GetDataSet("V_PIVOT_ITEMCRITERIA_DETAIL", null, null, null);
            }
        }
        public DataSet GetStore()
        {
            return null;
        }

        private static void AddTextParameter(OracleCommand command, string name, string value)
        {
            // A null value is bound as DBNull, which stores SQL NULL; all text is bound as
            // Varchar2 input.
            command.Parameters.Add(new OracleParameter(name, OracleDbType.Varchar2, (object)value ?? DBNull.Value, ParameterDirection.Input));
        }

        private static string EscapeLiteral(string value)
        {
            // Doubles each single quote for use inside a quoted SQL literal; null passes through
            // as null.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
