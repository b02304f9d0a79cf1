using System;
using System.Data.Common;
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Common.Types.ReportLayout;
using System.Transactions;
using Oracle.ManagedDataAccess.Client;
using Oracle.ManagedDataAccess.Types;

namespace Common.ReportLayout.DataAccess.Oracle
{
    /// <summary>
    /// Concrete Data Access Logic Component for ReportLayout for Oracle
    /// </summary>
    public class ReportLayoutDataAccess : DataAccessBaseOracle, IReportLayoutDataAccess
    {
        private const int OracleBufferLength = 4096;
        /// <summary>
        /// Save a single layout
        /// </summary>
        /// <param name="layoutId"></param>
        /// <param name="layoutName"></param>
        /// <param name="printingMode"></param>
        /// <param name="dllName"></param>
        /// <param name="className"></param>
        /// <param name="owner"></param>
        /// <param name="printingVersion"></param>
        /// <param name="extinct"></param>
        /// <param name="pageBreakAt"></param>
        /// <param name="createdBy"></param>
        /// <param name="createdOn"></param>
        /// <param name="modifiedBy"></param>
        /// <param name="modifiedOn"></param>
        /// <param name="dataVersion"></param>
        /// <returns></returns>
        public int Save(
            int layoutId
            , string Category
            , string layoutName
            , string printingMode
            , string dllName
            , string className
            , string owner
            , string printingVersion
            , int extinct
            , int? pageBreakAt
            , int createdBy
            , DateTime createdOn
            , int modifiedBy
            , DateTime modifiedOn
            , long dataVersion)
        {
            string cmdText;
            DbCommand cmd;

            int id = 0;
            // A positive Id updates an existing row; zero or a negative Id inserts a new one and
            // takes the new Id from the output parameter.
            if (layoutId > 0)
            {
                cmdText = "P_REPORTLAYOUT_UPD";
                cmd = POSDB.GetStoredProcCommand(cmdText);
                POSDB.AddInParameter(cmd, "p_layoutid", DbType.Int32, layoutId);
                POSDB.AddInParameter(cmd, "p_layoutname", DbType.String, layoutName);
                POSDB.AddInParameter(cmd, "p_printingMode", DbType.String, printingMode);
                POSDB.AddInParameter(cmd, "p_layoutOwner", DbType.String, owner);
                POSDB.AddInParameter(cmd, "p_category", DbType.String, Category);
                POSDB.AddInParameter(cmd, "p_extinct", DbType.Int32, extinct);
                POSDB.AddInParameter(cmd, "p_TextReportDllName", DbType.String, dllName);
                POSDB.AddInParameter(cmd, "p_TextReportClassName", DbType.String, className);
                POSDB.AddInParameter(cmd, "p_printingversion", DbType.String, printingVersion);
                POSDB.AddInParameter(cmd, "p_textreportpagebreakat", DbType.Int32, pageBreakAt);
                POSDB.AddInParameter(cmd, "p_lastmodifiedbyId", DbType.Int32, modifiedBy);
                POSDB.AddInParameter(cmd, "p_lastmodifiedon", DbType.DateTime, modifiedOn);
                // The data version is passed to the update procedure alongside the other values.
                POSDB.AddInParameter(cmd, "p_dataversion", DbType.Int64, dataVersion);
                // EXECUTE
                POSDB.ExecuteNonQuery(cmd);
            }
            else
            {
                cmdText = "P_REPORTLAYOUT_INS";
                cmd = POSDB.GetStoredProcCommand(cmdText);
                POSDB.AddInParameter(cmd, "p_layoutname", DbType.String, layoutName);
                POSDB.AddInParameter(cmd, "p_printingMode", DbType.String, printingMode);
                POSDB.AddInParameter(cmd, "p_layoutOwner", DbType.String, owner);
                POSDB.AddInParameter(cmd, "p_category", DbType.String, Category);
                POSDB.AddInParameter(cmd, "p_extinct", DbType.Int32, extinct);
                POSDB.AddInParameter(cmd, "p_textreportdllname", DbType.String, dllName);
                POSDB.AddInParameter(cmd, "p_textreportclassname", DbType.String, className);
                POSDB.AddInParameter(cmd, "p_printingversion", DbType.String, printingVersion);
                POSDB.AddInParameter(cmd, "p_textreportpagebreakat", DbType.Int32, pageBreakAt);
                POSDB.AddInParameter(cmd, "p_createdbyid", DbType.Int32, createdBy);
                // Creation time is sent as DbType.Date, while the update sends modification time
                // as DbType.DateTime.
                POSDB.AddInParameter(cmd, "p_createdon", DbType.Date, createdOn);
                // Output parameter that receives the Id assigned by the insert procedure.
                POSDB.AddOutParameter(cmd, "p_layoutid", DbType.Int32, 10);

                // EXECUTE
                POSDB.ExecuteNonQuery(cmd);
            }

            if (layoutId > 0)
                id = layoutId;
            else
                id = Int32.Parse(POSDB.GetParameterValue(cmd, "p_layoutid").ToString());
            return id;
        }

        /// <summary>
        /// Save Layout Data
        /// </summary>
        /// <param name="layoutId"></param>
        /// <param name="layoutData"></param>
        public void SaveLayoutData(int layoutId, byte[] layoutData)
        {
            // Use a pre-defined connection so that deletion of existing data and insertion of new layout data
            // can take place in a single transaction.
            string sqlCommand = "";
            OracleConnection cnn = null;
            try
            {
            // The delete and insert below share one connection inside this scope, so both are
            // committed only when Complete is called.
            using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
            {
                // Open the connection.
                cnn = (OracleConnection)POSDB.CreateConnection();
                if (cnn.State != ConnectionState.Open)
                    cnn.Open();

                // Delete the existing REPORTLAYOUTDATA
                sqlCommand = "Delete from REPORTLAYOUTDATA where LayoutId = :p_layoutid";
                OracleCommand cmd = new OracleCommand(sqlCommand, (OracleConnection)cnn);
                cmd.Parameters.Add(new OracleParameter("p_layoutid", layoutId));
                cmd.ExecuteNonQuery();

                // First, create an insert command.
                sqlCommand = "INSERT into REPORTLAYOUTDATA(LayoutId, LayoutData) values(:p_layoutid, :BlobParameter )";

                OracleCommand insertCommand = new OracleCommand(sqlCommand, (OracleConnection)cnn);
                insertCommand.Parameters.Add(new OracleParameter("p_layoutid", layoutId));
                // The parameter is bound by position, so its name need not match the placeholder
                // in the statement.
                OracleParameter blobParameter = new OracleParameter(":blob", OracleDbType.Blob, ParameterDirection.Input);
                // Instantiate OracleBlob object
                OracleBlob tempBlob = new OracleBlob((OracleConnection)cnn);
                // Save file
                int offSet = 0;
                // Keep track of the size of the bytes that are transferred per transaction
                int bytesWrite = 0;
                // Buffer size i.e. the actual bytes given per trip to the database
                int bufferSize = OracleBufferLength;

                try
                {
                    // Prepare BLOB for write
                    tempBlob.BeginChunkWrite();
                    // Start the writing of chunk by chunk bytes to the database
                    do
                    {
                        // Compute for the actual size of the bytes
                        bytesWrite = (offSet + bufferSize) > layoutData.Length ? layoutData.Length - offSet : bufferSize;
                        // Write the chunk bytes to the BLOB column
                        tempBlob.Write(layoutData, offSet, bytesWrite);
                        // Increase the offset to proceed to the next chunk of bytes to be written to the database
                        offSet += bytesWrite;
                        // Loop until the total number of bytes is written to the database
                    } while (offSet < layoutData.Length);
                    // The loop body runs once even for empty data, writing zero bytes before the
                    // chunk write ends.
                    tempBlob.EndChunkWrite();
                    blobParameter.Value = tempBlob;
                    insertCommand.Parameters.Add(blobParameter);
                    insertCommand.ExecuteNonQuery();
                    insertCommand.Dispose();
                    tempBlob.Dispose();
                    // Complete is reached only when every step succeeds; otherwise the scope ends
                    // without it and the data changes inside the scope are rolled back.
                    scope.Complete();
                }
                catch (Exception)
                {
                    // The layout row is left as it is and the exception is rethrown to the
                    // caller, which removes the row of a new layout.
                    throw;
                }
            }
            }
            finally
            {
                if (cnn != null)
                    cnn.Dispose();
            }
        }

        /// <summary>
        /// GetLayout
        /// </summary>
        /// <param name="columnsToFetch"></param>
        /// <param name="criteria"></param>
        /// <param name="sortOrder"></param>
        /// <returns></returns>
        public System.Data.DataSet GetLayout(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {


            // This instance is replaced by the result of GetDataSet on the next line.
            DataSet ds = new Types.ReportLayout.ReportLayoutManagerCollection();

            ds = GetDataSet("V_REPORTLAYOUT", columnsToFetch, criteria, sortOrder);

            return ds;

        }

        /// <summary>
        /// GetLayoutData
        /// </summary>
        /// <param name="layoutId"></param>
        /// <returns></returns>
        public byte[] GetLayoutData(int layoutId)
        {
            byte[] bout = null;
            // Id 0 means an unsaved layout, so null is returned without querying.
            if (layoutId == 0)
                return bout;

            OracleConnection cnn = new OracleConnection(POSDB.ConnectionString);
            cnn.Open();

            string sqlCommand = "Select LAYOUTDATA from V_REPORTLAYOUT where LAYOUTID = :p_layoutid";
            OracleCommand cmd = new OracleCommand(sqlCommand, cnn);
            cmd.Parameters.Add(new OracleParameter("p_layoutid", layoutId));
            OracleBlob blob = null;

            try
            {
                // The blob is read inside an explicit transaction that is committed once the bytes
                // are copied.
                cmd.Transaction = cmd.Connection.BeginTransaction();

                OracleDataReader reader = cmd.ExecuteReader();

                using (reader)
                {
                    // The result of Read is not checked; with no matching row GetOracleBlob
                    // throws.
                    reader.Read();
                    blob = reader.GetOracleBlob(0);
                    // Dimension
                    bout = new byte[blob.Length];
                    // Copy bytes to array
                    blob.Read(bout, 0, Convert.ToInt32(blob.Length));
                }

                cmd.Transaction.Commit();
            }
            finally
            {
                // Resources are released whether the read succeeds or throws, blob first and the
                // connection last.
                if (blob != null)
                    blob.Dispose();
                cnn.Close();
                cmd.Dispose();
                cnn.Dispose();
            }
            return bout;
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
            return GetDataSet("V_REPORTLAYOUT", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// DeleteLayout
        /// </summary>
        /// <param name="layoutId"></param>
        public void DeleteLayout(int layoutId)
        {
            string cmdText = "DELETE FROM REPORTLAYOUT WHERE LAYOUTID = :p_layoutid";
            DbCommand cmd = POSDB.GetSqlStringCommand(cmdText);
            POSDB.AddInParameter(cmd, "p_layoutid", DbType.Int32, layoutId);
            POSDB.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Gets the allocated layouts.
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllocatedReportLayouts()
        {
            // Only allocation rows whose type is RPL are returned.
            return GetDataSet("psite_allocation_detail", null, new FilterCriteria("Allocation_Type = 'RPL'"), null);
        }

        /// <summary>
        /// Exports the allocated layouts.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="drowAllocatedLayouts">The drow allocated layouts.</param>
        /// <returns></returns>
        public byte[] ExportAllocatedLayouts(string path, DataRow drowAllocatedLayouts)
        {
            long refCode = 0;
            int layoutId = 0;
            DataSet dsLayout = null;
            string printingMode = "";
            // RefCode in an allocation row holds the layout Id to export.
            refCode = DBValueToCLRConverter.ToInt64(drowAllocatedLayouts["RefCode"]);
            dsLayout = GetLayout(null,new FilterCriteria("LayoutId =" + refCode), null);

            // When no layout matches, layoutId stays 0 and GetLayoutData returns null.
            if (dsLayout.Tables[0].Rows.Count > 0)
            {
                layoutId = DBValueToCLRConverter.ToInt(dsLayout.Tables[0].Rows[0]["LayoutId"]);
                // The printing mode read here is not used in the result.
                printingMode = DBValueToCLRConverter.ToString(dsLayout.Tables[0].Rows[0]["PrintingMode"]);
            }

            return GetLayoutData(layoutId);
        }


    }
}
