/*
 * Stores report layouts in Oracle in two places: Save writes the layout row through insert and
 * update stored procedures, and SaveLayoutData writes the zip bytes as a BLOB into
 * REPORTLAYOUTDATA. Reads go through the V_REPORTLAYOUT view. The row has to exist first, because
 * the bytes are keyed by its id. ReportLayoutModel therefore calls Save and then, in its AfterSave
 * handler, SaveLayoutData.
 */
using System;
using System.Data;
using Common.Types.ReportLayout;
using VeldeBex;
using VeldeBex.Core;
using System.Data.Common;
using Oracle.DataAccess.Types;
using Oracle.DataAccess.Client;
using System.Transactions;
using Microsoft.Practices.EnterpriseLibrary.Data.Oracle;
using Microsoft.Practices.EnterpriseLibrary.Data;


namespace Common.ReportLayoutManager.DataAccess.Oracle
{
    public class ReportLayoutDataAccess : DataAccessBaseOracle, IReportLayoutDataAccess
    {
        /// <summary>
        /// Size in bytes of each chunk written to the BLOB.
        /// </summary>
        private const int OracleBufferLength = 4096;

        /// <summary>
        /// A layoutId above 0 selects the update procedure, which takes the modifier fields and
        /// dataVersion. Any other value inserts through P_REPORTLAYOUT_INS with the creator fields
        /// and reads the new id from the output parameter p_layoutid. For example, Save(15, ...)
        /// returns 15, while Save(0, ...) returns the id the procedure wrote, such as 42.
        /// </summary>
        public int Save(int layoutId, string Category,string layoutName, string printingMode, string dllName, string className,
            string owner, string printingVersion, int extinct, int createdBy, DateTime createdOn, int modifiedBy, DateTime modifiedOn, long dataVersion)
        {
            string msSQL;
            DbCommand dbCmd;
            int newLayoutId = 0;

            if (layoutId > 0)
            {
                msSQL = "P_REPORTLAYOUT_UPD";
                dbCmd = POSDB.GetStoredProcCommand(msSQL);
                POSDB.AddInParameter(dbCmd, "p_layoutid", DbType.Int32, layoutId);
                POSDB.AddInParameter(dbCmd, "p_layoutname", DbType.String, layoutName);
                POSDB.AddInParameter(dbCmd, "p_printingMode", DbType.String, printingMode);
                POSDB.AddInParameter(dbCmd, "p_layoutOwner", DbType.String, owner);
                POSDB.AddInParameter(dbCmd, "p_category", DbType.String, Category);
                POSDB.AddInParameter(dbCmd, "p_extinct", DbType.Int32, extinct);
                POSDB.AddInParameter(dbCmd, "p_TextReportDllName", DbType.String, dllName);
                POSDB.AddInParameter(dbCmd, "p_TextReportClassName", DbType.String, className);
                POSDB.AddInParameter(dbCmd, "p_printingversion", DbType.String, printingVersion);
                POSDB.AddInParameter(dbCmd, "p_lastmodifiedbyId", DbType.Int32, modifiedBy);
                POSDB.AddInParameter(dbCmd, "p_lastmodifiedon", DbType.DateTime, modifiedOn);
                POSDB.AddInParameter(dbCmd, "p_dataversion", DbType.Int64, dataVersion);
                POSDB.ExecuteNonQuery(dbCmd);

            }
            else
            {
                msSQL = "P_REPORTLAYOUT_INS";
                dbCmd = POSDB.GetStoredProcCommand(msSQL);
                POSDB.AddInParameter(dbCmd, "p_layoutname", DbType.String, layoutName);
                POSDB.AddInParameter(dbCmd, "p_printingMode", DbType.String, printingMode);
                POSDB.AddInParameter(dbCmd, "p_layoutOwner", DbType.String, owner);
                POSDB.AddInParameter(dbCmd, "p_category", DbType.String, Category);
                POSDB.AddInParameter(dbCmd, "p_extinct", DbType.Int32, extinct);
                POSDB.AddInParameter(dbCmd, "p_textreportdllname", DbType.String, dllName);
                POSDB.AddInParameter(dbCmd, "p_textreportclassname", DbType.String, className);
                POSDB.AddInParameter(dbCmd, "p_printingversion", DbType.String, printingVersion);
                POSDB.AddInParameter(dbCmd, "p_createdbyid", DbType.Int32, createdBy);
                POSDB.AddInParameter(dbCmd, "p_createdon", DbType.Date, createdOn);
                POSDB.AddOutParameter(dbCmd, "p_layoutid", DbType.Int32, 10);

                POSDB.ExecuteNonQuery(dbCmd);

            }

            if (layoutId > 0)
                newLayoutId = layoutId;
            else
                newLayoutId = int.Parse(POSDB.GetParameterValue(dbCmd, "p_layoutid").ToString());

            return newLayoutId;
        }

        public void SaveLayoutData(int layoutId, byte[] layoutData)
        {
            string sql = "";
            DbConnection oConn = null;
            // Complete is called only after the insert succeeds; if the scope is disposed in
            // finally without it, the transaction is not completed.
            TransactionScope ts = TransactionScopeFactory.CreateTransactionScope();

            try
            {
                oConn = POSDB.CreateConnection();
                if(oConn.State != ConnectionState.Open)
                    oConn.Open();

                // Removing any earlier data row first leaves exactly one data row for this layout
                // once the call succeeds.
                sql = "Delete from REPORTLAYOUTDATA where LayoutId = " + layoutId;
                OracleCommand oDeleteCmd = new OracleCommand(sql, (OracleConnection)oConn);
                oDeleteCmd.ExecuteNonQuery();

                sql = "INSERT into REPORTLAYOUTDATA(LayoutId, LayoutData) values(" + layoutId + ", :BlobParameter )";

                OracleCommand oInsertCmd = new OracleCommand(sql, (OracleConnection)oConn);

                // ODP.NET commands bind by position by default, so this single parameter fills
                // :BlobParameter even though its name differs.
                OracleParameter blobParameter = new OracleParameter(":blob", OracleDbType.Blob, ParameterDirection.Input);

                OracleBlob oBlob = new OracleBlob((OracleConnection)oConn);
                int startingIndex = 0;
                int currentWriteBytes = 0;
                int bufferLength = OracleBufferLength;

                try
                {
                    oBlob.BeginChunkWrite();
                    // chunk the bytes in to buffer size chunks for writing in to database
                    do
                    {
                        // For 10,000 bytes the chunks are 4096, 4096 and 1808. Because this is a
                        // do-while loop, an empty array still makes one write of 0 bytes, and a
                        // null array throws here, which leads into the catch below.
                        currentWriteBytes = (startingIndex + bufferLength) > layoutData.Length ? layoutData.Length - startingIndex : bufferLength;
                        oBlob.Write(layoutData, startingIndex, currentWriteBytes);
                        startingIndex = startingIndex + currentWriteBytes;
                    } while (startingIndex < layoutData.Length);

                    oBlob.EndChunkWrite();
                    blobParameter.Value = oBlob;
                    //add data parameter
                    oInsertCmd.Parameters.Add(blobParameter);

                    oInsertCmd.ExecuteNonQuery();
                    oInsertCmd.Dispose();
                    oBlob.Dispose();

                    ts.Complete();
                }
                catch (Exception)
                {
                    // A failure in the chunk write or the insert deletes the layout row itself and
                    // then rethrows. Failures earlier in the method, such as opening the
                    // connection or the first delete, skip this cleanup.
                    DbCommand cmd = null;
                    sql = "Delete from ReportLayout where LayoutId = " + layoutId;
                    cmd = POSDB.GetSqlStringCommand(sql);
                    POSDB.ExecuteNonQuery(cmd);
                    throw;
                }


            }
            finally
            {
                // The connection is disposed before the scope.
                if (oConn != null) oConn.Dispose();
                if (ts != null) ts.Dispose();
            }


        }

        /// <summary>
        /// Both GetLayout and GetLayoutList query V_REPORTLAYOUT with the caller's columns, filter
        /// and sort order.
        /// </summary>
        public DataSet GetLayout(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            DataSet dataSet = new ReportLayoutManagerCollection();
            dataSet = GetDataSet("V_REPORTLAYOUT", columnsToFetch, criteria, sortOrder);
            return dataSet;
        }

        public byte[] GetLayoutData(int layoutId)
        {
            byte[] layoutData = null;

            // An id of 0, as used for new layouts, returns null without opening a connection.
            if (layoutId == 0)
                return layoutData;
           
            OracleConnection connection = new OracleConnection(POSDB.ConnectionString);
            connection.Open();
            string sql = "Select LAYOUTDATA from V_REPORTLAYOUT where LAYOUTID = " + layoutId;
            OracleCommand cmd = new OracleCommand(sql, connection);
            OracleBlob oBlob = null;
            try
            {
                // The read runs in its own connection and transaction. The whole BLOB is copied
                // into an array of its length, and the transaction is committed only after that
                // copy. If no row matches, Read returns false and GetOracleBlob throws.
                cmd.Transaction = cmd.Connection.BeginTransaction();
                using(OracleDataReader reader = cmd.ExecuteReader())
                {
                    reader.Read();
                    oBlob = reader.GetOracleBlob(0);
                    layoutData = new byte[oBlob.Length];
                    oBlob.Read(layoutData, 0, Convert.ToInt32(oBlob.Length));
                }
                cmd.Transaction.Commit();
            }
            finally
            {
                if (oBlob != null) oBlob.Dispose();
                connection.Close();
                cmd.Dispose();
                connection.Dispose();
            }

            return layoutData;
        }

        public DataSet GetLayoutList(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("V_REPORTLAYOUT", columnsToFetch, criteria, sortOrder);
        }

        public void DeleteLayout(int layoutId)
        {
            // Removes the layout row; ReportLayoutModel calls this when storing the layout bytes
            // fails.
            string sql = "DELETE FROM REPORTLAYOUT WHERE LAYOUTID =" + layoutId;
            DbCommand cmd = POSDB.GetSqlStringCommand(sql);
            POSDB.ExecuteNonQuery(cmd);
        }
    }
}
