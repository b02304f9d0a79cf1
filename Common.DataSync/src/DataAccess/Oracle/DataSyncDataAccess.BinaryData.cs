/*
 * Moves binary payloads between the local Oracle database reached through POSDB and a SQL Server
 * web database reached through WebDB, whose connections are cast to SqlConnection. RestoreWebDX
 * and UpdateWebDX record a DataExchange row through a stored procedure. They then build its
 * DataExchangeFile blob from a one-byte placeholder with repeated .WRITE updates of
 * _WebDBBufferLength bytes, and check the stored FileSize against the local length. The readers
 * fetch one BLOB column, either whole through OracleBlob or in chunks through
 * SqlDataReader.GetBytes, and PurgeDXSendRecords trims old exchanges for a sender and receiver
 * pair. Each _logger.IndentLevel increment is paired with a decrement in a finally block.
 */
using System;
using System.Transactions;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.IO;
using System.Text;
using Oracle.ManagedDataAccess.Client;
using Oracle.ManagedDataAccess.Types;
using Common.DataSync.Business;
using Common.Types.DataSync;
namespace Common.DataSync.DataAccess.Oracle
{
    public partial class DataSyncDataAccess : VeldeBex.Core.DataAccessBaseOracle, IDataSyncDataAccess
    {
        #region Methods

        #region ALMEREL WEB only

        /// <summary>
        /// Creates the web DataExchange row for a local send, uploads its payload and returns the
        /// new DataExchange id. All work runs on transactionScopeConnection, which must already be
        /// an open SqlConnection supplied by the caller. This method opens, commits and rolls back
        /// nothing, so a failed parity check only throws, and the fate of the rows already inserted
        /// is left to whoever controls that connection's transaction.
        /// </summary>
        private int RestoreWebDX(int dxSendID, string senderCUID, string destinationPeerID, string cp, byte[] binaryDataToSend, DbConnection transactionScopeConnection, string distinctEventList)
        {
            try
            {
                _logger.IndentLevel++;
                _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: Executing stored procedure 'spDataExchangeIns' to insert in DataExchange...", true);

                int webDXId = 0;
                int bytesTransmitted = 0;
                // The signature is two numbers joined as text with no separator: the integer value
                // of DataSendStatus.Uploaded followed by dxSendID, so a dxSendID of 57 supplies
                // the trailing digits 57.
                string signature = DBValueToCLRConverter.ToString((int)DataSendStatus.Uploaded, string.Empty) + DBValueToCLRConverter.ToString(dxSendID, string.Empty);
                string sp = "spDataExchangeIns";
                {
                    DbCommand dbCommand = WebDB.GetStoredProcCommand(sp);

                    WebDB.AddInParameter(dbCommand, "DXSendId", DbType.Int32, dxSendID);
                    WebDB.AddInParameter(dbCommand, "SenderCUID", DbType.String, CLRToDBValueConverter.ConvertString(senderCUID));
                    WebDB.AddInParameter(dbCommand, "ReceiverCUID", DbType.String, CLRToDBValueConverter.ConvertString(destinationPeerID));
                    WebDB.AddInParameter(dbCommand, "Status", DbType.Int32, (int)DataSendStatus.Uploaded);
                    WebDB.AddInParameter(dbCommand, "CP", DbType.String, cp);
                    WebDB.AddInParameter(dbCommand, "CreatedOn", DbType.DateTime, DateTime.Now);
                    WebDB.AddInParameter(dbCommand, "Signature", DbType.String, signature);
                    WebDB.AddInParameter(dbCommand, "DistinctEvents", DbType.String, distinctEventList);
                    // The stored procedure fills NewId with the id of the inserted DataExchange
                    // row. It is read back below as webDXId, which keys the blob row and every
                    // chunk write.
                    WebDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
                    // Using the caller's connection puts the procedure call on the same connection
                    // as the blob insert, chunk writes and size query that follow.
                    dbCommand.Connection = transactionScopeConnection;

                    RunLoggedExecuteNonQuery_Web(dbCommand);
                    // NewId is readable only after the command has run. If it comes back as
                    // DBNull, its text is empty and int.Parse throws a FormatException.
                    webDXId = int.Parse(WebDB.GetParameterValue(dbCommand, "NewId").ToString());
                    _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: Insert in DataExchange complete. webDXID = {webDXId}. Starting insert in DataExchangeFile...", true);

                    #region Write Blob to DataExchangeFile.
                    //Write blob with modified SqlCommand.
                    sp = @"INSERT into DataExchangeFile(DataExchangeId, FileData) values(@DataExchangeId, 0x0);";
                    // The row starts with FileData 0x0, a single zero byte, because SQL Server's
                    // .WRITE cannot update a NULL value. The first chunk, written at offset 0,
                    // replaces that byte.
                    SqlCommand insertCommand = new SqlCommand(sp, (SqlConnection)transactionScopeConnection);
                    insertCommand.CommandTimeout = this._commandTimeout;
                    insertCommand.Parameters.Add("@DataExchangeId", SqlDbType.Int).Value = webDXId;

                    _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: Retrieving pointer for DataExchangeFile...", true);

                    // The row must exist before the update command below runs, since that command
                    // has no insert path of its own.
                    insertCommand.ExecuteNonQuery();

                    // Each execution replaces @length bytes starting at @offset with @data. When
                    // @offset equals the current length the data is appended, which is how
                    // consecutive chunks extend the blob.
                    SqlCommand blobWriteCMD = new SqlCommand("UPDATE DataExchangeFile SET FileData .WRITE(@data, @offset, @length) WHERE DataExchangeId = @DataExchangeId", (SqlConnection)transactionScopeConnection);
                    blobWriteCMD.CommandTimeout = this._commandTimeout;
                    SqlParameter param = blobWriteCMD.Parameters.Add("@data", SqlDbType.VarBinary);
                    SqlParameter offset = blobWriteCMD.Parameters.Add("@offset", SqlDbType.BigInt);
                    SqlParameter length = blobWriteCMD.Parameters.Add("@length", SqlDbType.BigInt);
                    SqlParameter dxId = blobWriteCMD.Parameters.Add("@DataExchangeId", SqlDbType.Int);

                    _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: Reading binary stream from binary data...", true);

                    MemoryStream inputStream = new MemoryStream(binaryDataToSend);
                    BinaryReader objReader = new BinaryReader(inputStream);
                    _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: Binary data length {binaryDataToSend.Length} bytes, Stream length {objReader.BaseStream.Length} bytes.", true);

                    // With limit 100 and a 250-byte payload, the loop writes chunks of 100, 100
                    // and 50 bytes at offsets 0, 100 and 200. It then stops, because ReadBytes
                    // returns an empty array at end of stream. An empty payload skips the loop
                    // entirely and leaves only the placeholder byte for the parity check to judge.
                    int limit = _WebDBBufferLength;
                    byte[] buffer = objReader.ReadBytes(limit);
                    long position = 0;
                    try
                    {
                        _logger.IndentLevel++;
                        _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: Chunk data insertion begins for DataExchangeFile. Bytes to write {binaryDataToSend.Length}...", true);

                        while (buffer.Length > 0)
                        {
                            param.Value = buffer;
                            param.Size = limit;
                            offset.Value = position;
                            // @length stays at limit even for a shorter last chunk. .WRITE treats
                            // a length running past the end as covering all remaining data, and at
                            // the tail nothing remains, so the chunk is appended.
                            length.Value = limit;
                            dxId.Value = webDXId;
                            blobWriteCMD.ExecuteNonQuery();

                            // The position advances by limit rather than by buffer.Length. This
                            // still matches the bytes written, because only the final chunk can be
                            // shorter and the loop ends right after it.
                            position = position + limit;
                            buffer = objReader.ReadBytes(limit);
                        }

                        _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: Checking parity. Getting uploaded file size from Web for WebDXId = {webDXId}.", true);
                        // The size query text comes from _queryReader, with the integer id joined
                        // into the filter. If no row returns, bytesTransmitted stays 0, so any
                        // non-empty payload fails the check.
                        string verifyText = _queryReader.ReadWebDataExchangeQuery(string.Empty, new ColumnList(" FileSize "), new FilterCriteria(" DataExchangeId = " + webDXId), null);
                        SqlCommand verifyCMD = new SqlCommand(verifyText);
                        verifyCMD.Connection = (SqlConnection)transactionScopeConnection;
                        SqlDataAdapter verifyAdapter = new SqlDataAdapter(verifyCMD);
                        DataSet verifyDS = new DataSet();
                        verifyAdapter.Fill(verifyDS);
                        if (verifyDS.Tables[0].Rows.Count > 0)
                            bytesTransmitted = DBValueToCLRConverter.ToInt(verifyDS.Tables[0].Rows[0]["FileSize"], 0);

                        // The upload counts only if the stored size equals the local array length
                        // exactly. Otherwise the exception skips the return, so a caller never
                        // receives an id for a mismatched blob.
                        if (binaryDataToSend.Length != bytesTransmitted)
                        {
                            _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: Sent file and transmitted data file size are not same, rolling back the transmission. Local size {binaryDataToSend.Length} bytes, Uploaded size {bytesTransmitted} bytes.", true);
                            webDXId = 0;
                            throw new Exception($"Transmission parity check failed.");
                        }

                        _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: Binary data uploaded in Web for WebDXId = {webDXId}, Uploaded size = {bytesTransmitted} bytes.", true);
                    }
                    finally
                    {
                        // Closing the reader and stream here releases them whether the chunk loop,
                        // the size query or the parity check throws.
                        objReader.Close();
                        inputStream.Close();
                        _logger.IndentLevel--;
                    }
                    #endregion Write Blob to DataExchangeFile.

                    _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: Insert in DataExchangeFile complete.", true);

                    return webDXId;
                }
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Re-sends an existing web DataExchange row inside one TransactionScope. It reloads the
        /// payload, updates the row's resend fields through spDataExchangeUpdResendInfo, replaces
        /// its DataExchangeFile blob and verifies the stored size. scope.Complete is reached only
        /// after the parity check passes. Any exception before that point disposes the scope
        /// uncompleted, so the update, delete and chunk writes roll back together.
        /// </summary>
        public void UpdateWebDX(int webDXID, int dxSendID, string destinationPeerID, string cp, string distinctEventList)
        {
            _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: Getting binary data to send from DXSendData, DXSendId = {dxSendID}...", true);
            // The payload is loaded before the scope and connection exist, so this read is not
            // part of the web transaction.
            byte[] dataToSendAsBinary = GetBinaryDataFromDXSend(dxSendID);
            int bytesTransmitted = 0;
            using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
            using (DbConnection sqlConnection = WebDB.CreateConnection())
            {
                // The connection is created and opened inside the TransactionScope, so it enlists
                // in the ambient transaction that scope.Complete later commits.
                if (sqlConnection.State != System.Data.ConnectionState.Open)
                    sqlConnection.Open();
                try
                {
                    _logger.IndentLevel++;
                    _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: Executing stored procedure 'spDataExchangeIns' to insert in DataExchange...", true);
                    // Built exactly as in RestoreWebDX, so a resent row carries the same signature
                    // as a first upload of the same dxSendID.
                    string signature = DBValueToCLRConverter.ToString((int)DataSendStatus.Uploaded, string.Empty) + DBValueToCLRConverter.ToString(dxSendID, string.Empty);
                    string sp = "spDataExchangeUpdResendInfo";
                    {
                        DbCommand cmd = WebDB.GetStoredProcCommand(sp);

                        WebDB.AddInParameter(cmd, "DataExchangeId", DbType.Int32, webDXID);
                        WebDB.AddInParameter(cmd, "Status", DbType.Int32, (int)DataSendStatus.Uploaded);
                        WebDB.AddInParameter(cmd, "Error", DbType.String, null);
                        WebDB.AddInParameter(cmd, "InternalError", DbType.String, null);
                        WebDB.AddInParameter(cmd, "CP", DbType.String, cp);
                        WebDB.AddInParameter(cmd, "LastModifiedOn", DbType.DateTime, DateTime.Now);
                        WebDB.AddInParameter(cmd, "DXReceiveId", DbType.Int32, null);
                        WebDB.AddInParameter(cmd, "Signature", DbType.String, signature);
                        WebDB.AddInParameter(cmd, "DistinctEvents", DbType.String, distinctEventList);
                        cmd.Connection = sqlConnection;

                        RunLoggedExecuteNonQuery_Web(cmd);
                        _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: Insert in DataExchange complete. webDXID = {webDXID}. Starting insert in DataExchangeFile...", true);

                        #region Edit Blob File in DataExchangeFile.
                        //Delete data.
                        _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: Delete DataExchangeFile for WebDXId {webDXID}...", true);
                        // Deleting first leaves exactly one DataExchangeFile row for this id: the
                        // placeholder inserted next. The chunked updates and the FileSize check
                        // then act on the new payload alone. webDXID is an int, so only digits are
                        // joined into the text.
                        sp = "Delete from DataExchangeFile where DataExchangeId = " + webDXID;
                        SqlCommand deleteCommand = new SqlCommand(sp, (SqlConnection)sqlConnection);
                        RunLoggedExecuteNonQuery_Local(deleteCommand);
                        _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: DataExchangeFile data deleted for WebDXId {webDXID}...", true);

                        //Write blob with modified SqlCommand.
                        sp = @"INSERT into DataExchangeFile(DataExchangeId, FileData) values(@DataExchangeId, 0x0);";
                        SqlCommand insertCommand = new SqlCommand(sp, (SqlConnection)sqlConnection);
                        insertCommand.CommandTimeout = this._commandTimeout;
                        insertCommand.Parameters.Add("@DataExchangeId", SqlDbType.Int).Value = webDXID;

                        _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: Retrieving pointer for DataExchangeFile...", true);

                        insertCommand.ExecuteNonQuery();

                        SqlCommand blobWriteCMD = new SqlCommand("UPDATE DataExchangeFile SET FileData .WRITE(@data, @offset, @length) WHERE DataExchangeId = @DataExchangeId", (SqlConnection)sqlConnection);
                        blobWriteCMD.CommandTimeout = this._commandTimeout;
                        SqlParameter param = blobWriteCMD.Parameters.Add("@data", SqlDbType.VarBinary);
                        SqlParameter offset = blobWriteCMD.Parameters.Add("@offset", SqlDbType.BigInt);
                        SqlParameter length = blobWriteCMD.Parameters.Add("@length", SqlDbType.BigInt);
                        SqlParameter dxId = blobWriteCMD.Parameters.Add("@DataExchangeId", SqlDbType.Int);

                        _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: Reading binary stream from binary data...", true);

                        MemoryStream inputStream = new MemoryStream(dataToSendAsBinary);
                        BinaryReader objReader = new BinaryReader(inputStream);
                        _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: Binary data length {dataToSendAsBinary.Length} bytes, Stream length {objReader.BaseStream.Length} bytes.", true);

                        // The chunking matches RestoreWebDX. With limit 1000 and 2000 bytes, two
                        // full chunks land at offsets 0 and 1000, and the third ReadBytes returns
                        // an empty array that ends the loop.
                        int limit = _WebDBBufferLength;
                        byte[] buffer = objReader.ReadBytes(limit);
                        long position = 0;
                        try
                        {
                            _logger.IndentLevel++;
                            _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: Chunk data insertion begins for DataExchangeFile. Bytes to write {dataToSendAsBinary.Length}...", true);

                            while (buffer.Length > 0)
                            {
                                param.Value = buffer;
                                param.Size = limit;
                                offset.Value = position;
                                length.Value = limit;
                                dxId.Value = webDXID;
                                blobWriteCMD.ExecuteNonQuery();

                                position = position + limit;
                                buffer = objReader.ReadBytes(limit);
                            }

                            _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: Checking parity. Getting uploaded file size from Web for WebDXId = {webDXID}.", true);
                            string verifyText = _queryReader.ReadWebDataExchangeQuery(string.Empty, new ColumnList(" FileSize "), new FilterCriteria(" DataExchangeId = " + webDXID), null);
                            SqlCommand verifyCMD = new SqlCommand(verifyText);
                            verifyCMD.Connection = (SqlConnection)sqlConnection;
                            SqlDataAdapter verifyAdapter = new SqlDataAdapter(verifyCMD);
                            DataSet verifyDS = new DataSet();
                            verifyAdapter.Fill(verifyDS);
                            if (verifyDS.Tables[0].Rows.Count > 0)
                                bytesTransmitted = DBValueToCLRConverter.ToInt(verifyDS.Tables[0].Rows[0]["FileSize"], 0);

                            // On a mismatch the exception leaves scope.Complete unreached, so
                            // disposing the scope rolls back the resend. The message names the
                            // receiver, not the id.
                            if (dataToSendAsBinary.Length != bytesTransmitted)
                            {
                                _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: Sent file and transmitted data file size are not same, rolling back the transmission. Local size {dataToSendAsBinary.Length} bytes, Uploaded size {bytesTransmitted} bytes.", true);
                                webDXID = 0;
                                throw new Exception($"Transmission failed for receiver {destinationPeerID}...");
                            }

                            // Complete only marks the scope. The commit happens when the outer
                            // using disposes the scope, after the connection has been closed and
                            // disposed by the inner blocks.
                            scope.Complete();
                            _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: Binary data uploaded in Web for WebDXId = {webDXID}, Uploaded size = {bytesTransmitted} bytes.", true);
                        }
                        finally
                        {
                            objReader.Close();
                            inputStream.Close();
                            _logger.IndentLevel--;
                        }
                        #endregion Edit Blob File in DataExchangeFile.

                        _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: Insert in DataExchangeFile complete.", true);
                    }
                }
                finally
                {
                    if (sqlConnection != null && sqlConnection.State == ConnectionState.Open)
                        sqlConnection.Close();

                    _logger.IndentLevel--;
                }
            }
        }
        #endregion ALMEREL WEB only

        #region ALMEREL Only

        /// <summary>
        /// Reads the whole FileData BLOB of one DXReceive record from the Oracle view
        /// v_DXReceiveData. It uses a connection opened from POSDB.ConnectionString for this call
        /// alone, inside an explicit transaction that is committed once the bytes are copied.
        /// </summary>
        public byte[] GetBinaryDataFromDXReceive(int dxReceiveId)
        {
            byte[] buffer = null;
            OracleConnection conn = new OracleConnection(POSDB.ConnectionString);
            conn.Open();
            // dxReceiveId is an int, so joining it into the text yields digits only, for example
            // DXReceiveId = 42.
            string str = "Select FileData from v_DXReceiveData where DXReceiveId = " + dxReceiveId;
            OracleCommand cmd = new OracleCommand(str, conn);
            OracleBlob obj = null;
            try
            {
                _logger.IndentLevel++;
                _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: Starting to get binary data from DXReiveData...", true);

                cmd.Transaction = cmd.Connection.BeginTransaction();
                OracleDataReader dr = cmd.ExecuteReader();
                using (dr)
                {
                    // Only the first row is read, and Read's result is not checked. A missing row
                    // therefore surfaces as an exception from GetOracleBlob, not as a null or
                    // empty array.
                    dr.Read();
                    obj = dr.GetOracleBlob(0);
                    // The array is sized from the BLOB's Length and filled by a single Read call.
                    // Convert.ToInt32 throws an OverflowException for a BLOB longer than
                    // int.MaxValue bytes.
                    buffer = new byte[obj.Length];
                    obj.Read(buffer, 0, Convert.ToInt32(obj.Length));
                }
                // Commit runs only when the read succeeds. If an exception occurs, the finally
                // block closes the connection without reaching it.
                cmd.Transaction.Commit();
                _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: Binary data obtained from DXReceiveData, size {buffer.Length} bytes.", true);
            }
            finally
            {
                _logger.IndentLevel--;
                // obj is still null if the failure came before GetOracleBlob, hence the check
                // before disposing it.
                if (obj != null)
                    obj.Dispose();
                conn.Close();
                cmd.Dispose();
                conn.Dispose();
            }

            return buffer;
        }

        /// <summary>
        /// Gets data from master DB.
        /// </summary>
        /// <param name="webDXId"></param>
        /// <returns></returns>
        public byte[] GetBinaryDataFromWeb(int webDXId)
        {
            // Pulls the FileData of one web DataExchange row from v_DataExchangeFile into memory
            // in _WebDBBufferLength chunks and returns the assembled array. The SqlConnection and
            // command come from WebDB but are opened and disposed here, and this method creates no
            // TransactionScope of its own.
            try
            {
                _logger.IndentLevel++;
                string qryText = "Select FileData from v_DataExchangeFile where DataExchangeId=" + webDXId;
                _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: Reading chunk data for DataFile from WebDataExchange. Buffer size is {_WebDBBufferLength}...", true);
                _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: Creating WebDB connection...", true);

                using (SqlConnection connection = (SqlConnection)WebDB.CreateConnection())
                using (SqlCommand cmd = new SqlCommand(qryText, connection))
                {
                cmd.CommandTimeout = this._commandTimeout;

                connection.Open();
                _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: WebDB connection established.", true);

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                // Read's result is not checked. With no matching row, GetBytes throws instead of
                // yielding an empty array.
                reader.Read();

                using (var stream = new MemoryStream())
                {
                    try
                    {
                        _logger.IndentLevel++;
                        long offset = 0;
                        int bufferSize = _WebDBBufferLength;
                        // With a buffer of 100 and a 250-byte value, GetBytes returns 100, 100 and
                        // 50, and the short read ends the loop. A value that is an exact multiple,
                        // such as 200 bytes, needs one more pass that reads 0 bytes, writes
                        // nothing and then breaks.
                        while (true)
                        {
                            var buffer = new byte[bufferSize];
                            var bytesRead = reader.GetBytes(0, offset, buffer, 0, bufferSize);
                            // Only bytesRead bytes are copied, so the unused tail of a short final
                            // buffer never reaches the stream.
                            stream.Write(buffer, 0, (int)bytesRead);
                            offset += bytesRead;

                            // if fewer bytes were read than the requested buffer
                            // size then the end of the binary has been reached.
                            if (bytesRead != bufferSize)
                            {
                                break;
                            }
                        }
                    }
                    finally
                    {
                        _logger.IndentLevel--;
                    }

                    // ToArray copies the stream's contents, so the returned array stays valid
                    // after the stream is disposed.
                    var bytes = stream.ToArray();
                    _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: Total retrieved {bytes.Length} bytes.", true);
                    stream.Dispose();

                    return bytes;
                }
                }
                }
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Reads the LAYOUTDATA BLOB of one pivot report layout from the Oracle view
        /// v_PivotReportLayout and decodes it as text. It follows the per-call connection, explicit
        /// transaction and single-row BLOB read of GetBinaryDataFromDXReceive, but without its
        /// logging.
        /// </summary>
        public string GetPivotLayoutData(int layoutId)
        {
            byte[] buffer = null;
            OracleConnection conn = new OracleConnection(POSDB.ConnectionString);
            conn.Open();
            // layoutId is formatted into the text as digits. An id with no row leaves the reader
            // without a current row, so GetOracleBlob throws.
            string str = string.Format("Select LAYOUTDATA from v_PivotReportLayout WHERE PivotReportLayoutId = {0}", layoutId);
            OracleCommand cmd = new OracleCommand(str, conn);
            OracleBlob obj = null;
            try
            {
                cmd.Transaction = cmd.Connection.BeginTransaction();
                OracleDataReader dr = cmd.ExecuteReader();
                using (dr)
                {
                    dr.Read();
                    obj = dr.GetOracleBlob(0);
                    // If the try block completes, buffer has been assigned here, so GetString
                    // below always receives an array. Any earlier exception skips the return
                    // altogether.
                    buffer = new byte[obj.Length];
                    obj.Read(buffer, 0, Convert.ToInt32(obj.Length));
                }
            }
            finally
            {
                if (obj != null)
                    obj.Dispose();
                conn.Close();
                cmd.Dispose();
                conn.Dispose();
            }
            // The layout is stored as UTF-8 text, so it is read back the same way.
            return Encoding.UTF8.GetString(buffer);
        }

        /// <summary>
        /// Performs the same read as GetPivotLayoutData on the same view and key, but of the
        /// CHARTLAYOUTDATA column, so one pivot layout row supplies both strings.
        /// </summary>
        public string GetChartLayoutData(int layoutId)
        {
            byte[] buffer = null;
            OracleConnection conn = new OracleConnection(POSDB.ConnectionString);
            conn.Open();
            string str = string.Format("Select CHARTLAYOUTDATA from v_PivotReportLayout WHERE PivotReportLayoutId = {0}", layoutId);
            OracleCommand cmd = new OracleCommand(str, conn);
            OracleBlob obj = null;
            try
            {
                cmd.Transaction = cmd.Connection.BeginTransaction();
                OracleDataReader dr = cmd.ExecuteReader();
                using (dr)
                {
                    dr.Read();
                    obj = dr.GetOracleBlob(0);
                    buffer = new byte[obj.Length];
                    obj.Read(buffer, 0, Convert.ToInt32(obj.Length));
                }
            }
            finally
            {
                if (obj != null)
                    obj.Dispose();
                conn.Close();
                cmd.Dispose();
                conn.Dispose();
            }
            // Stored as UTF-8 text, as the pivot layout is.
            return Encoding.UTF8.GetString(buffer);
        }

        /// <summary>
        /// Reads LAYOUTDATA from v_ReportLayout, keyed by LayoutId rather than PivotReportLayoutId.
        /// It returns the raw bytes undecoded, unlike the two pivot readers, and leaves their
        /// interpretation to the caller.
        /// </summary>
        public byte[] GetReportLayoutData(int layoutId)
        {
            byte[] buffer = null;
            OracleConnection conn = new OracleConnection(POSDB.ConnectionString);
            conn.Open();
            string str = string.Format("Select LAYOUTDATA from v_ReportLayout WHERE LayoutId = {0}", layoutId);
            OracleCommand cmd = new OracleCommand(str, conn);
            OracleBlob obj = null;
            try
            {
                cmd.Transaction = cmd.Connection.BeginTransaction();
                OracleDataReader dr = cmd.ExecuteReader();
                using (dr)
                {
                    dr.Read();
                    obj = dr.GetOracleBlob(0);
                    buffer = new byte[obj.Length];
                    obj.Read(buffer, 0, Convert.ToInt32(obj.Length));
                }
            }
            finally
            {
                if (obj != null)
                    obj.Dispose();
                conn.Close();
                cmd.Dispose();
                conn.Dispose();
            }
            return buffer;
        }
        /// <summary>
        /// Keeps only the newest recordsToKeep DataExchange rows, by descending Id, for one sender
        /// and receiver pair in the web database, deleting older rows and their DataExchangeFile
        /// blobs. Both deletes run on one connection inside one TransactionScope that is completed
        /// only after the second succeeds, so either both take effect or neither does.
        /// </summary>
        public void PurgeDXSendRecords(int recordsToKeep, string senderPeerId, string receiverPeerID)
        {
            using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
            using (DbConnection sqlConnection = WebDB.CreateConnection())
            {
                if (sqlConnection.State != System.Data.ConnectionState.Open)
                    sqlConnection.Open();
                try
                {
                    _logger.IndentLevel++;
                    // Files go first because their DataExchangeId values are found through
                    // DataExchange rows that the second statement deletes; reversing the order
                    // would leave these file rows unreachable by this subquery. With ids 1 to 10
                    // for the pair and recordsToKeep 3, ids 8, 9 and 10 are kept and 1 to 7 are
                    // deleted. With recordsToKeep 0, TOP returns nothing, NOT IN an empty set is
                    // true, and every row of the pair is purged.
                    string sp = "DELETE FROM DataExchangeFile WHERE DataExchangeId IN (SELECT Id FROM DataExchange WHERE Id NOT IN (SELECT TOP (@RecordsToKeep) Id FROM DataExchange WHERE SenderCUID = @SenderCUID AND ReceiverCUID = @ReceiverCUID ORDER BY Id DESC) AND SenderCUID = @SenderCUID AND ReceiverCUID = @ReceiverCUID)";
                    SqlCommand purgeDXFileCmd = new SqlCommand(sp);
                    purgeDXFileCmd.Connection = (SqlConnection)sqlConnection;
                    purgeDXFileCmd.Parameters.Add("@RecordsToKeep", SqlDbType.Int).Value = recordsToKeep;
                    // A null peer id becomes an empty string. It then matches only rows whose CUID
                    // is the empty string, never NULL columns, because equality with NULL is not
                    // true in SQL.
                    purgeDXFileCmd.Parameters.Add("@SenderCUID", SqlDbType.NVarChar).Value = senderPeerId ?? string.Empty;
                    purgeDXFileCmd.Parameters.Add("@ReceiverCUID", SqlDbType.NVarChar).Value = receiverPeerID ?? string.Empty;
                    _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: Purging data from DataExchangeFile...", true);
                    // The logged text is the statement with its parameter placeholders, not the
                    // values bound to them.
                    _logger.Log(Levels.SPInfo, sp, true);
                    RunLoggedExecuteNonQuery_Web(purgeDXFileCmd);
                    _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: DataExchangeFile purged.", true);

                    // Applies the same selection to DataExchange itself. Rows of other sender and
                    // receiver pairs are never touched, because both the TOP subquery and the
                    // outer filter repeat the pair condition.
                    sp = "DELETE FROM DataExchange WHERE Id NOT IN (SELECT TOP (@RecordsToKeep) Id FROM DataExchange WHERE SenderCUID = @SenderCUID AND ReceiverCUID = @ReceiverCUID ORDER BY Id DESC) AND SenderCUID = @SenderCUID AND ReceiverCUID = @ReceiverCUID";
                    SqlCommand purgeDXCmd = new SqlCommand(sp);
                    purgeDXCmd.Connection = (SqlConnection)sqlConnection;
                    purgeDXCmd.Parameters.Add("@RecordsToKeep", SqlDbType.Int).Value = recordsToKeep;
                    purgeDXCmd.Parameters.Add("@SenderCUID", SqlDbType.NVarChar).Value = senderPeerId ?? string.Empty;
                    purgeDXCmd.Parameters.Add("@ReceiverCUID", SqlDbType.NVarChar).Value = receiverPeerID ?? string.Empty;
                    _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: Purging data from DataExchange...", true);
                    _logger.Log(Levels.SPInfo, sp, true);
                    RunLoggedExecuteNonQuery_Web(purgeDXCmd);
                    _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: DataExchange purged.", true);
                    _logger.Log(Levels.SPInfo, $"DataSyncDataAccess: Send data purging from WEB complete.", true);
                    // Reached only if both deletes return without throwing. An exception skips it,
                    // and disposing the scope then rolls back both deletes.
                    scope.Complete();
                }
                finally
                {
                    if (sqlConnection != null && sqlConnection.State == ConnectionState.Open)
                        sqlConnection.Close();

                    _logger.IndentLevel--;
                }
            }
        }
        #endregion ALMEREL Only

        #endregion Methods
    }
}
