/*
 * Stores and loads pivot report layouts in Oracle, keeping each layout's definition and optional
 * chart definition as UTF-8 text in BLOB columns. Reads go through the view v_PivotReportLayout in
 * two steps. The list query fetches the ordinary columns with literal placeholders in place of the
 * BLOBs, and a second raw ODP.NET query then puts the real BLOB text into the first row only.
 * Import and Save read the current date outside any ambient transaction, then open a transaction
 * scope on their own connection. There they build temporary BLOBs by writing UTF-8 bytes in
 * OracleBufferLength-sized chunks, bind them as parameters and run a single INSERT or UPDATE.
 * Delete and the list and lookup methods pass SQL text or filters to the base class's POSDB and
 * GetDataSet helpers.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;


using Microsoft.Practices.EnterpriseLibrary.Validation;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Validation;
using VeldeBex.Security;

using Common.Types.Analytics;
using Transactions = System.Transactions;

namespace Common.PivotLayoutManager.DataAccess.Oracle
{
    public partial class PivotLayoutDataAccess : DataAccessBaseOracle, IPivotLayoutDataAccess
    {
        /// <summary>
        /// Chunk size in bytes for writing layout text into temporary BLOBs; a 10,000-byte layout
        /// is written as 4096, 4096 and 1808 bytes.
        /// </summary>
        private const int OracleBufferLength = 4096;

        #region IPivotLayoutDataAccess Members

        /// <summary>
        /// Returns the layouts matching criteria in sortOrder, but only the first row carries real
        /// LayoutData and ChartLayoutData; any further rows keep the 'Dummy' and 'Dummy1'
        /// placeholder text. With no match an empty typed table comes back and no BLOB query is
        /// run.
        /// </summary>
        public PivotReportManagerCollection.PivotReportLayoutsDataTable GetLayoutData(FilterCriteria criteria, SortOrder sortOrder)
        {
            // Both nested scopes suppress any ambient transaction, so the reads below run outside
            // any transaction the caller has open.
            using (Transactions.TransactionScope scope = new Transactions.TransactionScope(Transactions.TransactionScopeOption.Suppress))
            {
                PivotReportManagerCollection dataForLayout = new PivotReportManagerCollection();

                using (Transactions.TransactionScope scope1 = new Transactions.TransactionScope(Transactions.TransactionScopeOption.Suppress))
                {

                    // The BLOB columns are replaced by string literals aliased to their column
                    // names, so the typed table still gets both columns while the large values are
                    // not fetched for every row.
                    string query = this.GetSQL("v_PivotReportLayout", 
                    new ColumnList(
                        "PIVOTREPORTLAYOUTID", "CATEGORY", "DISPLAYNAME", 
                        "SUBCATEGORY", "SOURCENAME", "SOURCETYPE", "SOURCETYPEDISPLAY",
                        "LAYOUTNAME", "LAYOUTOWNER", "PAGEORIENTATION",
                        "PAGESIZE", "LASTMODIFIEDBYID", "LASTMODIFIEDBY", "LASTMODIFIEDON",
                        "ShowGraph", "'Dummy' AS LAYOUTDATA", "'Dummy1' AS CHARTLAYOUTDATA"), criteria, sortOrder);
            
                    this.POSDB.LoadDataSet(CommandType.Text, query, dataForLayout, new string[] { dataForLayout.PivotReportLayouts.TableName });


                    if (dataForLayout.PivotReportLayouts.Rows.Count == 0) return dataForLayout.PivotReportLayouts;

                    // The first row's id decides which layout's BLOBs are loaded, so the sort
                    // order decides which row receives real data.
                    int pivotReportLayoutId = DBValueToCLRConverter.ToInt(dataForLayout.PivotReportLayouts.Rows[0]["PIVOTREPORTLAYOUTID"], 0);

                    byte[] dataBlob1 = null;
                    byte[] dataBlob2 = null;

                    query = string.Format("Select LAYOUTDATA,CHARTLAYOUTDATA from v_PivotReportLayout WHERE PivotReportLayoutId = '{0}'", pivotReportLayoutId);


                    // GetOracleBlob and OracleBlob belong to the ODP.NET provider, so the BLOBs
                    // are read through a raw OracleConnection built from POSDB's connection
                    // string; it is closed and disposed in the finally block.
                    global::Oracle.DataAccess.Client.OracleConnection conn = new global::Oracle.DataAccess.Client.OracleConnection(POSDB.ConnectionString);
                    conn.Open();

                    global::Oracle.DataAccess.Client.OracleCommand cmd = new global::Oracle.DataAccess.Client.OracleCommand(query, conn);

                    global::Oracle.DataAccess.Types.OracleBlob blob = null;
                    global::Oracle.DataAccess.Types.OracleBlob blobChart = null;

                    try
                    {
                        // A local transaction is begun on this connection and never committed; it
                        // ends when the connection is closed in the finally block.
                        cmd.Transaction = cmd.Connection.BeginTransaction();

                        using (global::Oracle.DataAccess.Client.OracleDataReader nextReader = cmd.ExecuteReader())
                        {
                            nextReader.Read();

                            // Column 0 is LAYOUTDATA and column 1 is CHARTLAYOUTDATA, in the order
                            // of the SELECT text.
                            blob = nextReader.GetOracleBlob(0);
                            blobChart = nextReader.GetOracleBlob(1);

                            
                            // Each array is sized from its BLOB's length so one Read copies the
                            // whole value; Convert.ToInt32 throws OverflowException for a BLOB
                            // longer than int.MaxValue bytes.
                            dataBlob1 = new byte[blob.Length];
                            dataBlob2 = new byte[blobChart.Length];

                            
                            blob.Read(dataBlob1, 0, Convert.ToInt32(blob.Length));
                            blobChart.Read(dataBlob2, 0, Convert.ToInt32(blobChart.Length));
                        }

                    }
                    finally
                    {
                        // Cleanup runs even when reading fails: both BLOBs are disposed, then the
                        // connection is closed before the command and connection are disposed.
                        if(blob!=null) blob.Dispose();
                        if(blobChart != null) blobChart.Dispose();
                        conn.Close();
                        cmd.Dispose();
                        conn.Dispose();
                    }

                    
                    // This is the same UTF-8 used when the data was written, so an accented
                    // caption comes back as it was saved.
                    string strLayoutData = Encoding.UTF8.GetString(dataBlob1);
                    string strChartLayoutData = Encoding.UTF8.GetString(dataBlob2);

                    



                    // The decoded text overwrites the placeholder literals in the first row only.
                    dataForLayout.PivotReportLayouts.Rows[0]["LayoutData"] = strLayoutData;
                    dataForLayout.PivotReportLayouts.Rows[0]["ChartLayoutData"] = strChartLayoutData;
                    return dataForLayout.PivotReportLayouts;
                }
            }
        }

        /// <summary>
        /// Inserts a new layout without chart data and returns the LAYOUTID it assigned, one more
        /// than the largest existing id (41 gives 42; no row gives 1). Null text fields are stored
        /// as empty strings, but layoutData itself must not be null because Encoding.UTF8.GetBytes
        /// throws on null.
        /// </summary>
        public int Import(string subCategory, string layoutName, string pageOrientation, string pageSize, string layoutOwner, string layoutData)
        {
            DbConnection conn = null;
            global::Oracle.DataAccess.Client.OracleCommand objCommand = null;
            global::Oracle.DataAccess.Types.OracleBlob blob = null;

            // The connection comes from POSDB but is cast to OracleConnection below, so POSDB must
            // hand out ODP.NET connections or the cast throws.
            conn = this.POSDB.CreateConnection();

            try
            {

            int id;

            if (conn.State != ConnectionState.Open) conn.Open();

            DateTime filterTill;

            // The current date is read with any ambient transaction suppressed, which keeps that
            // lookup out of the write scope opened next.
            using (Transactions.TransactionScope scope = new Transactions.TransactionScope(Transactions.TransactionScopeOption.Suppress))
            {
                filterTill = AppContext.CurrentDate;
            }

            using (Transactions.TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
            {
                DataSet ds;
                try
                {
                    // The next id is derived from MAX over the view inside the write scope and
                    // incremented in the INSERT text below.
                    ds = GetDataSet("V_PIVOTREPORTLAYOUT", new ColumnList("MAX(PIVOTREPORTLAYOUTID) AS PIVOTREPORTLAYOUTID"), null, null);

                    if (ds.Tables[0].Rows.Count > 0)
                        id = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["PIVOTREPORTLAYOUTID"], 0);
                    else
                        id = 0;
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                BusinessUserBase user = (BusinessUserBase)AppContext.User;

                // Only the id, user id and date are formatted into the SQL text. The date is
                // written as yyyyMMdd and parsed by TO_DATE with 'YYYYMMDD', so LastModifiedOn
                // keeps the day and drops the time. ++id increments before formatting, so the
                // returned value equals the inserted LAYOUTID.
                string query = string.Format("INSERT into PIVOTREPORTLAYOUT (LAYOUTID, SubCategory, LayoutName, PageSize, PageOrientation, LAYOUTOWNER, LastModifiedById, LastModifiedOn, LayoutData) VALUES ({0}, :SubCategory, :LayoutName, :PageSize, :PageOrientation, :LayoutOwner, {1}, TO_DATE('{2}', 'YYYYMMDD'), :BlobParameter)", ++id, user.UserId, filterTill.ToString("yyyyMMdd"));

                objCommand = new global::Oracle.DataAccess.Client.OracleCommand(query, (global::Oracle.DataAccess.Client.OracleConnection)conn);
                // ODP.NET binds parameters by position unless BindByName is set, so these Add
                // calls and the BLOB parameter must stay in the order of the placeholders in the
                // SQL, whatever names they carry.
                objCommand.Parameters.Add("SubCategory", subCategory ?? string.Empty);
                objCommand.Parameters.Add("LayoutName", layoutName ?? string.Empty);
                objCommand.Parameters.Add("PageSize", pageSize ?? string.Empty);
                objCommand.Parameters.Add("PageOrientation", pageOrientation ?? string.Empty);
                objCommand.Parameters.Add("LayoutOwner", layoutOwner ?? string.Empty);

                global::Oracle.DataAccess.Client.OracleParameter blobParameter =
                    new global::Oracle.DataAccess.Client.OracleParameter(":blob", global::Oracle.DataAccess.Client.OracleDbType.Blob, ParameterDirection.Input);

                // The temporary BLOB is created on the same connection that runs the INSERT,
                // filled below, then passed as the BLOB parameter's value.
                blob = new global::Oracle.DataAccess.Types.OracleBlob((global::Oracle.DataAccess.Client.OracleConnection)conn);

                int left = 0;
                int chunkSize = 0;

                const int BUFFER_LENGTH = OracleBufferLength;

                //Convert file layoutData to bytearray
                Byte[] layoutDataBuffer = Encoding.UTF8.GetBytes(layoutData);

                try
                {
                    blob.BeginChunkWrite();
                    do
                    {
                        // Each pass writes either a full buffer or the remaining tail. Because the
                        // loop is a do-while, an empty layoutData still makes one zero-length
                        // Write.
                        chunkSize = left + BUFFER_LENGTH > layoutDataBuffer.Length ? layoutDataBuffer.Length - left : BUFFER_LENGTH;
                        blob.Write(layoutDataBuffer, left, chunkSize);
                        left += chunkSize;
                    }
                    while (left < layoutDataBuffer.Length);

                    // EndChunkWrite closes the chunked write opened by BeginChunkWrite before the
                    // BLOB is bound to the command.
                    blob.EndChunkWrite();
                }
                finally
                {
                }

                blobParameter.Value = blob;
                objCommand.Parameters.Add(blobParameter);
                objCommand.ExecuteNonQuery();

                // Complete runs only after ExecuteNonQuery returns; an exception from the INSERT
                // leaves the scope incomplete.
                scope.Complete();

                return id;
            }
            }
            finally
            {
                // Runs on every exit, including failures before the scope opens, which is why blob
                // and objCommand are checked for null before disposal.
                if (blob != null) blob.Dispose();
                if (objCommand != null) objCommand.Dispose();
                conn.Dispose();
            }
        }

        /// <summary>
        /// Works like the six-argument Import but also stores ShowGraph and ChartLayoutData.
        /// showGraph is formatted into the SQL as an integer, and a null or empty chartLayoutData
        /// stores a database null instead of a BLOB.
        /// </summary>
        public int Import(string subCategory, string layoutName, string pageOrientation, string pageSize, string layoutOwner, string layoutData, int showGraph, string chartLayoutData)
        {
            DbConnection conn = null;
            global::Oracle.DataAccess.Client.OracleCommand objCommand = null;
            global::Oracle.DataAccess.Types.OracleBlob blob = null;
            global::Oracle.DataAccess.Types.OracleBlob blob1 = null;

            conn = this.POSDB.CreateConnection();

            try
            {

            int id;

            if (conn.State != ConnectionState.Open) conn.Open();

            DateTime filterTill;

            using (Transactions.TransactionScope scope = new Transactions.TransactionScope(Transactions.TransactionScopeOption.Suppress))
            {
                filterTill = AppContext.CurrentDate;
            }

            using (Transactions.TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
            {
                DataSet ds;
                try
                {
                    ds = GetDataSet("V_PIVOTREPORTLAYOUT", new ColumnList("MAX(PIVOTREPORTLAYOUTID) AS PIVOTREPORTLAYOUTID"), null, null);

                    if (ds.Tables[0].Rows.Count > 0)
                        id = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["PIVOTREPORTLAYOUTID"], 0);
                    else
                        id = 0;
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                BusinessUserBase user = (BusinessUserBase)AppContext.User;

                // The two BLOB placeholders are filled positionally by the parameters added later,
                // the layout BLOB first and then the chart BLOB.
                string query = string.Format("INSERT into PIVOTREPORTLAYOUT (LAYOUTID, SubCategory, LayoutName, PageSize, PageOrientation, LAYOUTOWNER, LastModifiedById, LastModifiedOn, ShowGraph, LayoutData, ChartLayoutData) VALUES ({0}, :SubCategory, :LayoutName, :PageSize, :PageOrientation, :LayoutOwner, {1}, TO_DATE('{2}', 'YYYYMMDD'), {3}, :BlobParameter1, :BlobParameter2)",
                ++id, user.UserId, filterTill.ToString("yyyyMMdd"), showGraph);

                objCommand = new global::Oracle.DataAccess.Client.OracleCommand(query, (global::Oracle.DataAccess.Client.OracleConnection)conn);
                objCommand.Parameters.Add("SubCategory", subCategory ?? string.Empty);
                objCommand.Parameters.Add("LayoutName", layoutName ?? string.Empty);
                objCommand.Parameters.Add("PageSize", pageSize ?? string.Empty);
                objCommand.Parameters.Add("PageOrientation", pageOrientation ?? string.Empty);
                objCommand.Parameters.Add("LayoutOwner", layoutOwner ?? string.Empty);

                int left = 0;
                int chunkSize = 0;

                const int BUFFER_LENGTH = OracleBufferLength;

                left = 0;
                chunkSize = 0;

                global::Oracle.DataAccess.Client.OracleParameter blobParameter =
                    new global::Oracle.DataAccess.Client.OracleParameter(":blob1", global::Oracle.DataAccess.Client.OracleDbType.Blob, ParameterDirection.Input);

                blob = new global::Oracle.DataAccess.Types.OracleBlob((global::Oracle.DataAccess.Client.OracleConnection)conn);

                //Convert file layoutData to bytearray
                Byte[] layoutDataBuffer = Encoding.UTF8.GetBytes(layoutData);

                
                try
                {
                    blob.BeginChunkWrite();
                    do
                    {
                        chunkSize = left + BUFFER_LENGTH > layoutDataBuffer.Length ? layoutDataBuffer.Length - left : BUFFER_LENGTH;
                        blob.Write(layoutDataBuffer, left, chunkSize);
                        left += chunkSize;
                    }
                    while (left < layoutDataBuffer.Length);

                    blob.EndChunkWrite();
                }
                finally
                {
                }

                blobParameter.Value = blob;
                objCommand.Parameters.Add(blobParameter);


                global::Oracle.DataAccess.Client.OracleParameter blobParameter1 =
                    new global::Oracle.DataAccess.Client.OracleParameter(":blob2", global::Oracle.DataAccess.Client.OracleDbType.Blob, ParameterDirection.Input);

                // Only non-empty chart text gets a temporary BLOB. Otherwise DBNull is bound, so
                // ChartLayoutData becomes null rather than an empty BLOB.
                if (!string.IsNullOrEmpty(chartLayoutData))
                {
                    left = 0;
                    chunkSize = 0;

                    blob1 = new global::Oracle.DataAccess.Types.OracleBlob((global::Oracle.DataAccess.Client.OracleConnection)conn);

                    //Convert file layoutData to bytearray
                    Byte[] layoutDataBuffer1 = Encoding.UTF8.GetBytes(chartLayoutData);


                    try
                    {
                        blob1.BeginChunkWrite();
                        do
                        {
                            chunkSize = left + BUFFER_LENGTH > layoutDataBuffer1.Length ? layoutDataBuffer1.Length - left : BUFFER_LENGTH;
                            blob1.Write(layoutDataBuffer1, left, chunkSize);
                            left += chunkSize;
                        }
                        while (left < layoutDataBuffer1.Length);

                        blob1.EndChunkWrite();
                    }
                    finally
                    {
                    }

                    blobParameter1.Value = blob1;
                }
                else
                {
                    blobParameter1.Value = System.DBNull.Value;
                }
                objCommand.Parameters.Add(blobParameter1);
                
                
                
                objCommand.ExecuteNonQuery();

                scope.Complete();
            } 

            // The id is returned after the scope is disposed, and the finally block still releases
            // the BLOBs, command and connection.
            return id;
            }
            finally
            {
                if (blob1 != null) blob1.Dispose();
                if (blob != null) blob.Dispose();
                if (objCommand != null) objCommand.Dispose();
                conn.Dispose();
            }
        }

        /// <summary>
        /// Deletes by LAYOUTID, with the int concatenated into the SQL text. An id with no matching
        /// row deletes nothing.
        /// </summary>
        public void Delete(int layoutId)
        {
            string query = "DELETE FROM PIVOTREPORTLAYOUT WHERE LAYOUTID = " + layoutId;

            this.POSDB.ExecuteNonQuery(CommandType.Text, query);
        }

        /// <summary>
        /// Overwrites the name, orientation, page size, ShowGraph, both BLOBs and the last-modified
        /// user and date of the row whose LayoutId equals layoutId; SubCategory and LayoutOwner are
        /// not in the UPDATE. A null or empty chartLayoutData sets ChartLayoutData to null,
        /// clearing any chart saved before.
        /// </summary>
        public void Save(int layoutId, string subCategory, string layoutName, string pageOrientation, string pageSize, string layoutData, int showGraph, string chartLayoutData)
        {
            DbConnection conn = null;
            global::Oracle.DataAccess.Client.OracleCommand objCommand = null;
            global::Oracle.DataAccess.Types.OracleBlob blob = null;
            global::Oracle.DataAccess.Types.OracleBlob blob1 = null;

            conn = this.POSDB.CreateConnection();

            try
            {

            if (conn.State != ConnectionState.Open) conn.Open();

            DateTime filterTill;

            using (Transactions.TransactionScope scope = new Transactions.TransactionScope(Transactions.TransactionScopeOption.Suppress))
            {
                filterTill = AppContext.CurrentDate;
            }
            // The user is read before the write scope opens; AppContext.User must be a
            // BusinessUserBase or the cast throws.
            BusinessUserBase user = (BusinessUserBase)AppContext.User;

            using (Transactions.TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
            {
                // The placeholders appear as :LayoutName, :PageOrientation, :PageSize, :blob1 and
                // :blob2, the same order in which parameters are added below, as positional
                // binding requires.
                string query = string.Format("UPDATE PIVOTREPORTLAYOUT set LayoutName = :LayoutName, PageOrientation = :PageOrientation, PageSize = :PageSize, LastModifiedById = {0}, LastModifiedOn = TO_DATE('{1}', 'YYYYMMDD'), ShowGraph = {2}, LayoutData = :blob1, ChartLayoutData = :blob2 WHERE LayoutId = {3}", user.UserId, filterTill.ToString("yyyyMMdd"), showGraph, layoutId);

                objCommand = new global::Oracle.DataAccess.Client.OracleCommand(query, (global::Oracle.DataAccess.Client.OracleConnection)conn);
                objCommand.Parameters.Add("LayoutName", layoutName ?? string.Empty);
                objCommand.Parameters.Add("PageOrientation", pageOrientation ?? string.Empty);
                objCommand.Parameters.Add("PageSize", pageSize ?? string.Empty);

                int left = 0;
                int chunkSize = 0;

                const int BUFFER_LENGTH = OracleBufferLength;

                left = 0;
                chunkSize = 0;

                global::Oracle.DataAccess.Client.OracleParameter blobParameter =
                    new global::Oracle.DataAccess.Client.OracleParameter(":blob1", global::Oracle.DataAccess.Client.OracleDbType.Blob, ParameterDirection.Input);

                blob = new global::Oracle.DataAccess.Types.OracleBlob((global::Oracle.DataAccess.Client.OracleConnection)conn);

                //Convert file layoutData to bytearray
                Byte[] layoutDataBuffer = Encoding.UTF8.GetBytes(layoutData);

                try
                {
                    blob.BeginChunkWrite();
                    do
                    {
                        chunkSize = left + BUFFER_LENGTH > layoutDataBuffer.Length ? layoutDataBuffer.Length - left : BUFFER_LENGTH;
                        blob.Write(layoutDataBuffer, left, chunkSize);
                        left += chunkSize;
                    }
                    while (left < layoutDataBuffer.Length);

                    blob.EndChunkWrite();
                }
                finally
                {
                }
                blobParameter.Value = blob;
                objCommand.Parameters.Add(blobParameter);



                global::Oracle.DataAccess.Client.OracleParameter blobParameter1 =
                    new global::Oracle.DataAccess.Client.OracleParameter(":blob2", global::Oracle.DataAccess.Client.OracleDbType.Blob, ParameterDirection.Input);

                // Null or empty chart text binds DBNull; any other value goes through its own
                // temporary BLOB using the same chunk loop.
                if (!string.IsNullOrEmpty(chartLayoutData))
                {
                    left = 0;
                    chunkSize = 0;

                    blob1 = new global::Oracle.DataAccess.Types.OracleBlob((global::Oracle.DataAccess.Client.OracleConnection)conn);

                    //Convert file layoutData to bytearray
                    Byte[] layoutDataBuffer1 = Encoding.UTF8.GetBytes(chartLayoutData);


                    try
                    {
                        blob1.BeginChunkWrite();
                        do
                        {
                            chunkSize = left + BUFFER_LENGTH > layoutDataBuffer1.Length ? layoutDataBuffer1.Length - left : BUFFER_LENGTH;
                            blob1.Write(layoutDataBuffer1, left, chunkSize);
                            left += chunkSize;
                        }
                        while (left < layoutDataBuffer1.Length);

                        blob1.EndChunkWrite();
                    }
                    finally
                    {
                    }

                    blobParameter1.Value = blob1;
                }
                else
                {
                    blobParameter1.Value = System.DBNull.Value;
                }
                objCommand.Parameters.Add(blobParameter1);

                // If layoutId matches no row, the UPDATE affects nothing and the scope still
                // completes.
                objCommand.ExecuteNonQuery();

                scope.Complete();
            } 
            }
            finally
            {
                if (blob1 != null) blob1.Dispose();
                if (blob != null) blob.Dispose();
                if (objCommand != null) objCommand.Dispose();
                conn.Dispose();
            }
        }

        /// <summary>
        /// Returns a plain DataSet from v_PivotReportLayout with the caller's columns, filter and
        /// sort, without the typed table or the separate BLOB read of GetLayoutData.
        /// </summary>
        public DataSet GetLayoutList(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return this.GetDataSet("v_PivotReportLayout", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetReportTypes(string reportCategory)
        {
            // Single quotes are doubled, so a category such as Men's becomes 'Men''s' in the
            // filter; null is treated as an empty category.
            return this.GetDataSet("v_PivotReportType", null, new FilterCriteria("Category = '" + (reportCategory ?? string.Empty).Replace("'", "''") + "'"), null);
        }

        public DataSet GetMasterAllocation(int layoutId)
        {
            // REFCODE is compared as text, so layoutId 7 gives the filter REFCODE = '7'.
            return this.GetDataSet("V_PSITE_ALLOCATION_PV_LAYOUT", null, new FilterCriteria("REFCODE = '" + layoutId + "'"), null);
        }

        #endregion
    }
}
