/*
 * Moves data-exchange payloads between the local Oracle database (POSDB) and a SQL Server web
 * database (WebDB), with each database write done inside a TransactionScope from
 * TransactionScopeFactory. UpdateDXSend rewrites a local send record and its BLOB, and InsertWebDX
 * uploads a local send's bytes to the web DataExchange tables and returns the new web id.
 * InsertDXReceive stores bytes fetched from the web as a local receive record, and
 * InsertCustomPatch_Web publishes a patch circulation and, when the web side has no file for that
 * patch yet, uploads it. Binary data is written in chunks sized by _OracleBufferLength or
 * _WebDBBufferLength. The receive and upload paths then read a FileSize back from the target
 * database and throw when it differs from the byte count, so Complete is skipped and the scope
 * rolls back. Every connection is opened by the method that uses it and closed in a finally block,
 * and every logger IndentLevel increment is paired with a decrement in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeBex;
using VeldeBex.Core;
using System.Diagnostics;
using System.Data;
using System.Data.Common;
using Oracle.ManagedDataAccess.Client;
using Oracle.ManagedDataAccess.Types;
using System.IO;
using Common.Types.DataSync;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.SqlClient;
using System.Resources;
using System.Transactions;
using LicenseManager.Types;
using Common.DataSync.Business;
using Ionic.Zip;

namespace Common.DataSync.DataAccess.Oracle
{
    public partial class DataSyncDataAccess : DataAccessBaseOracle, IDataSyncDataAccess
    {
        /// <summary>
        /// Rewrites an existing send record for a resend. It updates the DXSend row through a
        /// stored procedure, replaces the DXSendData BLOB with rawData, and then archives the same
        /// bytes with CreateZip. The update, the delete and the insert share one connection inside
        /// one scope, so they commit or roll back together. rawData must not be null, because its
        /// Length is read for logging before any write.
        /// </summary>
        public void UpdateDXSend(int dxSendId, string destinationPeerID, int status, int collectionSessionId, string CP, byte[] rawData, List<IDataExchangeEvent> _eventList, int maxEventTrackId, string distinctEventList)
        {
            string sSQL;
            DbCommand cmd = null;

            DateTime cSysDate;
            cSysDate = VeldeBex.AppContext.CurrentDate;

            int siteCode;
            siteCode = GetSiteCode(destinationPeerID);
            
            // The scope is created before the connection is opened, so the connection enlists in
            // the ambient transaction and all three statements below belong to it.
            using (TransactionScope ts = TransactionScopeFactory.CreateTransactionScope())
            {
                DbConnection pCon = POSDB.CreateConnection();
                if (!(pCon.State == ConnectionState.Open))
                {
                    pCon.Open();
                }

                try
                {
                    //------------------------------------------------------
                    // UPDATE (IF ALREADY EXISTS) DXSEND
                    //------------------------------------------------------
                    _logger.IndentLevel++;
                    _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Executing stored procedure 'P_DXSEND_UPD' to update in DXSend..."), true);
                    cmd = null;
                    // The status code and the id are converted to text and joined with no
                    // separator, so the status digits come straight before the digits of dxSendId.
                    // This always uses the Prepared status, whatever value the status argument
                    // has.
                    string signature = DBValueToCLRConverter.ToString((int)DataSendStatus.Prepared) + DBValueToCLRConverter.ToString(dxSendId);
                    sSQL = "P_DXSEND_RESENDINFO_UPD";
                    cmd = POSDB.GetStoredProcCommand(sSQL);
                    POSDB.AddInParameter(cmd, "p_dxsendid", DbType.Int32, dxSendId);
                    POSDB.AddInParameter(cmd, "p_status", DbType.Int32, status);
                    // Both error texts, and both web-side id parameters further down, are sent as
                    // null on every call.
                    POSDB.AddInParameter(cmd, "p_senderror", DbType.String, null);
                    POSDB.AddInParameter(cmd, "p_receiveerror", DbType.String, null);
                    // Unlike CreatedOn in InsertDXReceive, the modification time here comes from
                    // the machine clock and not from VeldeBex.AppContext.CurrentDate.
                    POSDB.AddInParameter(cmd, "p_lastmodifiedon", DbType.DateTime, DateTime.Now);
                    POSDB.AddInParameter(cmd, "p_dxcollectionsessionid", DbType.Int32, collectionSessionId);
                    POSDB.AddInParameter(cmd, "p_webdxid", DbType.Int32, null);
                    POSDB.AddInParameter(cmd, "p_ReceiveDxId", DbType.Int32, null);
                    POSDB.AddInParameter(cmd, "p_cp", DbType.String, CP);
                    POSDB.AddInParameter(cmd, "p_signature", DbType.String, signature);
                    POSDB.AddInParameter(cmd, "p_distinctevents", DbType.String, distinctEventList);
                                        
                    // The stored-procedure command is bound to pCon explicitly, so it runs on the
                    // same connection and transaction as the DXSendData delete and insert that
                    // follow.
                    cmd.Connection = pCon;
                    RunLoggedExecuteNonQuery_Local(cmd);

                    _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Update in DXSend complete for ID = {0}.", dxSendId), true);
                    //------------------------------------------------------
                    // DELETE (IF ALREADY EXISTS) FROM DXSENDDATA
                    //------------------------------------------------------
                    _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Delete DXSendData for DXSendId {0}...", dxSendId), true);
                    // All existing data rows for this send are removed first, so after the insert
                    // below the send has exactly one DXSendData row.
                    sSQL = "Delete from DXSendData where DXSendId = :DXSendId";
                    OracleCommand cmdDXSendDataDel =
                        new OracleCommand(sSQL, (OracleConnection)pCon);
                    cmdDXSendDataDel.Parameters.Add(new OracleParameter("DXSendId", dxSendId));
                    RunLoggedExecuteNonQuery_Local(cmdDXSendDataDel);
                    _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: DXSendData deleted for DXSendId {0}.", dxSendId), true);
                    //------------------------------------------------------
                    // INSERT INTO DXSENDDATA
                    //------------------------------------------------------                    
                    _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Preparing to insert in DXSendData..."), true);
                    sSQL = "INSERT into DXSENDDATA(DXSENDID,FILEDATA) values(:DXSendId, :BlobParameter )";
                    OracleCommand cmdDXSendDataIns =
                        new OracleCommand(sSQL, (OracleConnection)pCon);
                    // ODP.NET binds parameters by position unless BindByName is set. Because of
                    // that, the names ":blob" and "DXSendId" do not have to match :BlobParameter
                    // and :DXSendId in the SQL text; only the order in which the parameters are
                    // added matters.
                    OracleParameter blob =
                        new OracleParameter(":blob", OracleDbType.Blob,
                                     ParameterDirection.Input);
                    // A temporary BLOB on the same connection collects the bytes first. The INSERT
                    // then copies it into the DXSENDDATA row.
                    OracleBlob b = new OracleBlob((OracleConnection)pCon);

                    int index = 0;
                    int bytesLeft = 0;
                    int BUFFER_LEN = _OracleBufferLength; // _OracleBufferLength is in bytes

                    try
                    {
                        _logger.IndentLevel++;
                        _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Chunk data insertion begins for DXSendData file. Bytes to write {0}...", rawData.Length), true);
                        
                        b.BeginChunkWrite();
                        // Each pass writes a full BUFFER_LEN chunk, or whatever is left at the
                        // end. With 10000 bytes and BUFFER_LEN 4096, the writes are 4096 bytes at
                        // index 0, 4096 at 4096 and 1808 at 8192, after which index reaches 10000
                        // and the loop stops. Because the test sits at the bottom, an empty
                        // rawData still makes one zero-length Write.
                        do
                        {
                            // Read up to BUFFER_LEN bytes from the data and write the
                            // bytes to the Oracle BLOB.
                            bytesLeft = ((index + BUFFER_LEN) > rawData.Length) ?
                                    (rawData.Length - index) : BUFFER_LEN;
                            b.Write(rawData, index, bytesLeft);
                            index += bytesLeft;

                        } while (index < rawData.Length);

                        // EndChunkWrite pairs with the BeginChunkWrite above, and it must run
                        // before the BLOB is used as a parameter value.
                        b.EndChunkWrite();

                        _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Chunk data insertion completed."), true);
                    }
                    finally
                    {
                        _logger.IndentLevel--;
                    }
                    //------------------------------------------------------                

                    blob.Value = b;
                    // Order matters: the id is added first so it fills :DXSendId, and the blob is
                    // added second so it fills :BlobParameter.
                    cmdDXSendDataIns.Parameters.Add(new OracleParameter("DXSendId", dxSendId));
                    cmdDXSendDataIns.Parameters.Add(blob);
                    cmdDXSendDataIns.ExecuteNonQuery();
                    // The temporary BLOB is disposed only after ExecuteNonQuery has copied its
                    // contents into the table row.
                    cmdDXSendDataIns.Dispose();
                    //do not close
                    b.Dispose();

                    _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Insert in DXSendData complete."), true);
                    
                    //Scope complete
                    ts.Complete();
                    // Complete has already been called, so disposing the scope commits the
                    // database writes even if CreateZip throws; that exception still propagates to
                    // the caller.
                    CreateZip(dxSendId, "DXSEND", rawData);

                }
                finally
                {
                    // The connection is closed here, before the using block disposes the scope.
                    // The scope then commits or rolls back depending on whether Complete was
                    // reached.
                    if (pCon != null)
                    {
                        if (pCon.State == ConnectionState.Open)
                        {
                            pCon.Close();
                        }
                    }

                    // This undoes the IndentLevel increment made at the start of the try, on both
                    // success and failure.
                    _logger.IndentLevel--;
                }
            }
        }
        //------------------------------------------
        // WEBDXID
        // SENDERCUID
        // RECEIVERCUID
        // CSYSDATE
        // CP
        //------------------------------------------
        
        public int InsertDXReceive(int id, int webDXId, int sendDXId, string CP, int receiveSessionId, string senderCUID, string distinctEventList)
        {
            string sSQL;
            DbCommand cmd = null;

            DateTime cSysDate;
            cSysDate = VeldeBex.AppContext.CurrentDate;


            // The payload is downloaded with GetBinaryDataFromWeb before the scope starts, so the
            // download is not part of the transaction; only the local DXReceive and DXReceiveData
            // writes are. The method returns 1 or throws. A null result here fails on the Length
            // read in the next line.
            byte[] rawData = GetBinaryDataFromWeb(webDXId);
            _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: File size to receive: {0} bytes for WebDXId {1}.", rawData.Length, webDXId), true);
            int fileSizeFromWeb = 0;
            int result = 0;
            // Everything written locally from here on rolls back if the size check below throws,
            // because Complete is then never reached.
            using (TransactionScope ts = TransactionScopeFactory.CreateTransactionScope())
            {
                DbConnection pCon = POSDB.CreateConnection();                

                if (!(pCon.State == ConnectionState.Open))
                {
                    pCon.Open();
                }

                try
                {
                    //------------------------------------------------------
                    // INSERT INTO DXRECEIVE
                    //------------------------------------------------------
                    _logger.IndentLevel++;
                    // This is built the same way as the send signature: the InProgress status
                    // digits are followed directly by the receive id.
                    string signature = DBValueToCLRConverter.ToString((int)DataReceiveStatus.InProgress) + DBValueToCLRConverter.ToString(id);
                    _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Executing stored procedure 'P_DXRECEIVE_INS' to insert in DXReceive..."), true);
                    sSQL = "P_DXRECEIVE_INS";
                    cmd = POSDB.GetStoredProcCommand(sSQL);
                    POSDB.AddInParameter(cmd, "p_dxreceiveid", DbType.Int32, id);
                    POSDB.AddInParameter(cmd, "p_webdxid", DbType.Int32, webDXId);
                    POSDB.AddInParameter(cmd, "p_senddxid", DbType.Int32, sendDXId);
                    POSDB.AddInParameter(cmd, "p_dxreceivesessionid", DbType.Int32, receiveSessionId);
                    POSDB.AddInParameter(cmd, "p_sendercuid", DbType.String, senderCUID);
                    // The stored status is the same InProgress value that is encoded in the
                    // signature above.
                    POSDB.AddInParameter(cmd, "p_status", DbType.Int32, (int)DataReceiveStatus.InProgress);
                    POSDB.AddInParameter(cmd, "p_cp", DbType.String, CP);
                    // CreatedOn uses the application date read once at the top of the method, not
                    // the machine clock.
                    POSDB.AddInParameter(cmd, "p_createdon", DbType.DateTime, cSysDate);
                    POSDB.AddInParameter(cmd, "p_signature", DbType.String, signature);
                    POSDB.AddInParameter(cmd, "p_distinctevents", DbType.String, distinctEventList);

                    cmd.Connection = pCon;
                    RunLoggedExecuteNonQuery_Local(cmd);

                    _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Insert in DXReceive complete. ID = {0}. Starting insert in DXReceiveData...", id), true);

                    //------------------------------------------------------                
                    // INSERT INTO DXRECEIVEDATA
                    //------------------------------------------------------
                    //DXReceive insert is successfull
                    string sInsert =
                         "Insert into DXReceiveData(DXRECEIVEID, FILEDATA) " +
                         "VALUES(:DXReceiveId, :BlobParameter )";

                    // The insert uses the same positional binding as in UpdateDXSend: the id
                    // parameter is added before the blob further down.
                    OracleCommand cmdDXReceiveDataIns =
                        new OracleCommand(sInsert, (OracleConnection)pCon);

                    //insert local BLOB
                    OracleParameter blob =
                        new OracleParameter(":blob", OracleDbType.Blob,
                                     ParameterDirection.Input);
                    // A temporary BLOB on this connection collects the downloaded bytes before the
                    // row is inserted.
                    OracleBlob b = new OracleBlob((OracleConnection)pCon);

                    int index = 0;
                    int bytesLeft = 0;
                    int BUFFER_LEN = _OracleBufferLength; // _OracleBufferLength is in bytes

                    try
                    {
                        _logger.IndentLevel++;
                        _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Chunk data insertion begins for DXReceiveData file. Bytes to write {0}...", rawData.Length), true);

                        b.BeginChunkWrite();
                        // This is the same chunking as in UpdateDXSend: full BUFFER_LEN writes and
                        // a shorter final one, with a single zero-length write for an empty
                        // payload.
                        do
                        {
                            // Read up to BUFFER_LEN bytes from the data and write the
                            // bytes to the Oracle BLOB.
                            bytesLeft = ((index + BUFFER_LEN) > rawData.Length) ?
                                    (rawData.Length - index) : BUFFER_LEN;
                            b.Write(rawData, index, bytesLeft);
                            index += bytesLeft;

                        } while (index < rawData.Length);

                        b.EndChunkWrite();
                        _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Chunk data insertion completed."), true);
                        //------------------------------------------------------                

                        blob.Value = b;
                        // The id is added first to fill :DXReceiveId, and the blob second to fill
                        // :BlobParameter.
                        cmdDXReceiveDataIns.Parameters.Add(new OracleParameter("DXReceiveId", id));
                        cmdDXReceiveDataIns.Parameters.Add(blob);
                        cmdDXReceiveDataIns.ExecuteNonQuery();
                        cmdDXReceiveDataIns.Dispose();

                        //do not close
                        b.Dispose();

                        // FileSize for the new DXReceive row is read through a query that
                        // _queryReader builds, with the id appended into the filter text. The row
                        // inserted above is visible because the query runs on the same connection
                        // inside the same transaction.
                        OracleCommand cmdGetSize = new OracleCommand(
                            _queryReader.ReadDXReceiveQuery(string.Empty, new ColumnList(" FileSize "), 
                                                            new FilterCriteria(" DXReceiveId = " + id) ));
                        cmdGetSize.Connection = (OracleConnection)pCon;
                        OracleDataAdapter oADPT = new OracleDataAdapter(cmdGetSize);

                        DataSet oDS = new DataSet();
                        oADPT.Fill(oDS);
                        // If no row comes back, fileSizeFromWeb stays 0, and ToInt is given 0 as
                        // its fallback. In that case the comparison below passes only for an empty
                        // payload.
                        if (oDS.Tables[0].Rows.Count > 0)
                        {
                            fileSizeFromWeb = DBValueToCLRConverter.ToInt(oDS.Tables[0].Rows[0]["FileSize"], 0);

                        }
                        //check file size
                        if (rawData.Length != fileSizeFromWeb)
                        {
                            // Example: 10000 bytes downloaded against a FileSize of 9000 logs both
                            // numbers and then throws. Complete is skipped, so both inserts roll
                            // back when the scope is disposed.
                            _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Actual file size and downloaded file size are not same, rolling back the transmission. Local size {0} bytes, Downloaded size {1} bytes.", rawData.Length, fileSizeFromWeb), true);
                            result = 0;

                            // The message names sendDXId, the id of the sending side, not the
                            // local receive id.
                            throw new Exception(string.Format("DataSyncDataAccess: Downloading failed from {0}...", sendDXId));
                        }
                        //Scope complete
                        ts.Complete();

                        _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Binary data downloaded from Web (WebDXId = {0}), Downloaded size = {1} bytes.", webDXId, fileSizeFromWeb), true);
                        // result is set only after Complete. If CreateZip then throws, the
                        // exception propagates and this value is never returned.
                        result = 1;
                        CreateZip(id, "DXRECEIVE", rawData);
                    }
                    finally
                    {
                        _logger.IndentLevel--;                        
                    }

                    // This is logged only on success, because any exception above skips it.
                    _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Insert in DXReceiveData complete."), true);
                }
                finally
                {
                    // The connection closes before the scope is disposed, and the scope then
                    // commits or rolls back.
                    if (pCon != null)
                    {
                        if (pCon.State == ConnectionState.Open)
                        {
                            pCon.Close();
                        }
                    }

                    _logger.IndentLevel--;
                }
            }
            // Every path that reaches this return has set result to 1.
            return result;
        }


        //------------------------------------------
        // DXSENDID
        // SENDERCUID
        // RECEIVERCUID
        // CP
        //------------------------------------------
        public int InsertWebDX(int dxSendID, string senderCUID, string destinationPeerID, string cp, string distinctEventList)
        {
            string sSQL;
            DbCommand cmd = null;
            int result = 0;
            //INSERT INTO WEB (WEBDXID IS OUT)
            _logger.Log(LogLevelEnum.Debug,
                            string.Format("DataSyncDataAccess: Getting binary data to send from DXSendData, DXSendId = {0}...",
                            dxSendID),
                            true);

            // This method uploads the bytes of local send dxSendID to the web database. It adds a
            // DataExchange row via spDataExchangeIns, fills a DataExchangeFile row in chunks, and
            // then checks the size. The local read happens before the scope, so only the web
            // writes are transactional. It returns the new web id or throws.
            byte[] rawData = GetBinaryDataFromDXSend(dxSendID);
            int fileSizeFromWeb = 0;

            using (TransactionScope ts = TransactionScopeFactory.CreateTransactionScope())
            {
                // The SqlCommands below cast this connection to SqlConnection, so WebDB has to
                // produce SQL Server connections.
                DbConnection webCon = WebDB.CreateConnection();
                
                if (!(webCon.State == ConnectionState.Open))
                {
                    webCon.Open();
                }

                try
                {
                    _logger.IndentLevel++;
                    _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Executing stored procedure 'spDataExchangeIns' to insert in DataExchange..."), true);
                    // Here the signature is the Uploaded status digits followed directly by
                    // dxSendID.
                    string signature = DBValueToCLRConverter.ToString((int)DataSendStatus.Uploaded) + DBValueToCLRConverter.ToString(dxSendID);                  
                    sSQL = "spDataExchangeIns";
                    cmd = WebDB.GetStoredProcCommand(sSQL);
                    WebDB.AddInParameter(cmd, "DXSendId", DbType.Int32, dxSendID);
                    WebDB.AddInParameter(cmd, "SenderCUID", DbType.String, CLRToDBValueConverter.ConvertString(senderCUID));
                    WebDB.AddInParameter(cmd, "ReceiverCUID", DbType.String, CLRToDBValueConverter.ConvertString(destinationPeerID));
                    WebDB.AddInParameter(cmd, "Status", DbType.Int32, (int)DataSendStatus.Uploaded);
                    WebDB.AddInParameter(cmd, "CP", DbType.String, cp);
                    WebDB.AddInParameter(cmd, "CreatedOn", DbType.DateTime, DateTime.Now);                    
                    WebDB.AddInParameter(cmd, "Signature", DbType.String, signature);                    
                    WebDB.AddInParameter(cmd, "DistinctEvents", DbType.String, distinctEventList);
                    // NewId is an output parameter of size 10. The procedure fills it with the id
                    // of the new DataExchange row.
                    WebDB.AddOutParameter(cmd, "NewId", DbType.Int32, 10);
                                        
                    cmd.Connection = webCon;
                    RunLoggedExecuteNonQuery_Web(cmd);

                    // int.Parse reads the text of the output value. A DBNull output becomes an
                    // empty string, and int.Parse throws on it.
                    result = int.Parse(WebDB.GetParameterValue(cmd, "NewId").ToString());

                    _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Insert in DataExchange complete. webDXID = {0}. Starting insert in DataExchangeFile...", result), true);

                    //INSERT INTO WEBDXDATA                    
                    
                    sSQL = "INSERT into DataExchangeFile(DataExchangeId, FileData) values(@DataExchangeId, 0x0);";
                    // The row starts with a one-byte 0x0 placeholder because the .WRITE clause
                    // used next cannot update a NULL value. The first chunk, written at offset 0,
                    // overwrites that byte.
                    SqlCommand cmdDXD = new SqlCommand(
                        sSQL, (SqlConnection)webCon);
                    // These commands are built directly rather than through WebDB, so the timeout
                    // is set on each one from _commandTimeout.
                    cmdDXD.CommandTimeout = _commandTimeout;
                    cmdDXD.Parameters.Add("@DataExchangeId", System.Data.SqlDbType.Int).Value = result;
                    cmdDXD.ExecuteNonQuery();

                    // .WRITE replaces @length bytes starting at @offset with @data. A @length that
                    // reaches past the current end replaces everything to the end, so each chunk
                    // lands right after the previous one.
                    SqlCommand cmdDXDWF = new SqlCommand(
                       "UPDATE DataExchangeFile SET FileData .WRITE(@data, @offset, @length) WHERE DataExchangeId = @DataExchangeId", (SqlConnection)webCon);
                    cmdDXDWF.CommandTimeout = _commandTimeout;
                    // The four parameters are created once and reused for every chunk; only their
                    // values change on each pass.
                    SqlParameter Param1 = cmdDXDWF.Parameters.Add("@data", System.Data.SqlDbType.VarBinary);
                    SqlParameter Param2 = cmdDXDWF.Parameters.Add("@offset", System.Data.SqlDbType.BigInt);
                    SqlParameter Param3 = cmdDXDWF.Parameters.Add("@length", System.Data.SqlDbType.BigInt);
                    SqlParameter Param4 = cmdDXDWF.Parameters.Add("@DataExchangeId", System.Data.SqlDbType.Int);

                  
                    
                    // BinaryReader.ReadBytes returns fewer bytes than asked at the end of the
                    // stream and an empty array once the stream is exhausted. The empty array is
                    // what ends the loop below.
                    MemoryStream memStream = new MemoryStream(rawData);
                    BinaryReader brStream = new BinaryReader(memStream);

                    _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Binary data length {0} bytes, Stream length {1} bytes.", rawData.Length, brStream.BaseStream.Length), true);
                                        

                    int BUFFER_LEN = _WebDBBufferLength; // _WebDBBufferLength is in bytes
                    // This priming read supplies the first chunk; each pass of the loop reads the
                    // next one.
                    byte[] bt = brStream.ReadBytes(BUFFER_LEN);
                    int offset = 0;
                    try
                    {
                        _logger.IndentLevel++;
                        _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Chunk data insertion begins for DataExchangeFile. Bytes to write {0}...", rawData.Length), true);

                        // Example with 10000 bytes and BUFFER_LEN 4096: the writes go to offsets
                        // 0, 4096 and 8192. The last one carries 1808 bytes with @length 4096,
                        // which reaches past the end and so just writes the tail. After that,
                        // ReadBytes returns an empty array. For an empty rawData the body never
                        // runs and the placeholder byte is left in the column.
                        while (bt.Length != 0)
                        {
                            Param1.Value = bt;
                            Param1.Size = BUFFER_LEN;
                            Param2.Value = offset;
                            Param3.Value = BUFFER_LEN;
                            Param4.Value = result;
                            cmdDXDWF.ExecuteNonQuery();
                            // offset advances by BUFFER_LEN rather than by bt.Length. The two are
                            // equal for every chunk except the last, and no write follows the last
                            // one.
                            offset += BUFFER_LEN;
                            bt = brStream.ReadBytes(BUFFER_LEN);
                        }

                        //------------------------------------------------------                
                        // VALIDATION
                        //------------------------------------------------------
                        _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Checking parity. Getting uploaded file size from Web for WebDXId = {0}.", result), true);
                        
                        // This reads FileSize for the new DataExchange row back from the web
                        // database, on the same connection and inside the same transaction as the
                        // writes above.
                        SqlCommand cmdGetSize = new SqlCommand(
                                _queryReader.ReadWebDataExchangeQuery(string.Empty, new ColumnList(" FileSize "), 
                                                                        new FilterCriteria(" DataExchangeId = " + result) ));

                        cmdGetSize.Connection = (SqlConnection)webCon;
                        SqlDataAdapter oADPT = new SqlDataAdapter(cmdGetSize);

                        DataSet oDS = new DataSet();
                        oADPT.Fill(oDS);
                        // If no row comes back, fileSizeFromWeb stays 0, and ToInt has 0 as its
                        // fallback.
                        if (oDS.Tables[0].Rows.Count > 0)
                        {
                            fileSizeFromWeb = DBValueToCLRConverter.ToInt(oDS.Tables[0].Rows[0]["FileSize"], 0);
                            
                        }
                        //check file size
                        if (rawData.Length != fileSizeFromWeb)
                        {
                            // On a mismatch, result is reset and the method throws, so the caller
                            // gets the exception rather than an id. Complete is skipped, and the
                            // DataExchange and DataExchangeFile rows roll back.
                            _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Sent file and transmitted data file size are not same, rolling back the transmission. Local size {0} bytes, Uploaded size {1} bytes.", rawData.Length, fileSizeFromWeb), true);
                            result = 0; 
                            throw new Exception(string.Format("Transmission parity check failed."));                        
                        }

                        //Scope complete
                        ts.Complete();
                        _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Binary data uploaded in Web for WebDXId = {0}, Uploaded size = {1} bytes.", result, fileSizeFromWeb), true);
                    }
                    finally
                    {
                        // The reader and its stream are closed whether or not the size check
                        // throws.
                        brStream.Close();
                        memStream.Close();
                        _logger.IndentLevel--;
                    }
                    // This is reached only when the upload and the size check both succeeded.
                    _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Insert in DataExchangeFile complete."), true);

                }
                finally
                {
                    // The web connection is closed before the scope is disposed, and the scope
                    // then commits or rolls back.
                    if (webCon != null)
                    {
                        if (webCon.State == ConnectionState.Open)
                        {
                            webCon.Close();
                        }
                    }
                    _logger.IndentLevel--;
                }
            }
            // This is reached only after Complete, so it returns the NewId value of a committed
            // upload.
            return result;
        }

        public void InsertCustomPatch_Local(int patchCirculationId, int patchId, string patchName, string patchDescription, int ismandatory, string errorText, string senderCUID, string receiverCUID, DateTime? executedOn, int status, DateTime createdOn, int customGatherer)
        {

        }

        public void InsertCustomPatch_Web(int patchCirculationId, int patchId, string patchName, string patchDescription, int ismandatory, string errorText, string receiverCUID, DateTime? executedOn, int status, DateTime createdOn, int customGatherer)
        {
            string sSQL;
            DbCommand cmd = null;
            int result = 0;
            _logger.Log(LogLevelEnum.Debug,
                            string.Format("DataSyncDataAccess: Getting binary data to send from CustomPatchData, PatchId = {0}...",
                            patchId),
                            true);

            // This method publishes a patch circulation to the web database. If the web side has
            // no data for patchId yet, it uploads the patch file read locally, and then it
            // compares the circulation's FileSize with the local byte count. A mismatch throws and
            // rolls back both the circulation insert and any data upload. The local read happens
            // before the scope starts.
            byte[] rawData = GetCustomPatchData_Local(patchId);
            int fileSizeFromWeb = 0;

            using (TransactionScope ts = TransactionScopeFactory.CreateTransactionScope())
            {
                DbConnection webCon = WebDB.CreateConnection();

                if (!(webCon.State == ConnectionState.Open))
                {
                    webCon.Open();
                }
                try
                {
                    _logger.IndentLevel++;
                    _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Executing stored procedure 'spCustomPatchIns' to insert in CustomPatch..."), true);
                    // The circulation row is written through spCustomPatchCirculationIns on the
                    // web connection, inside the scope.
                    sSQL = "spCustomPatchCirculationIns";
                    cmd = WebDB.GetStoredProcCommand(sSQL);
                    WebDB.AddInParameter(cmd, "patchCirculationId", DbType.Int32, patchCirculationId);
                    WebDB.AddInParameter(cmd, "patchId", DbType.Int32, patchId);
                    WebDB.AddInParameter(cmd, "PatchName", DbType.String, CLRToDBValueConverter.ConvertString(patchName));
                    WebDB.AddInParameter(cmd, "PatchDescription", DbType.String, CLRToDBValueConverter.ConvertString(patchDescription));
                    WebDB.AddInParameter(cmd, "IsMandatory", DbType.Int32, ismandatory);
                    // SenderCUID is always sent as an empty string, whatever the caller passes.
                    WebDB.AddInParameter(cmd, "SenderCUID", DbType.String, "");                    
                    WebDB.AddInParameter(cmd, "ReceiverCUID", DbType.String, CLRToDBValueConverter.ConvertString(receiverCUID));
                    // CreatedOn is stamped with the machine clock at the time of the call.
                    WebDB.AddInParameter(cmd, "CreatedOn", DbType.DateTime, DateTime.Now);
                    WebDB.AddInParameter(cmd, "Status", DbType.Int32, 10); 
                    WebDB.AddInParameter(cmd, "CustomDataGatherer", DbType.Int32, customGatherer); 
                    cmd.Connection = webCon;
                    RunLoggedExecuteNonQuery_Web(cmd);

                    _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Insert in custom patch complete. patchID = {0}. Starting insert in custom patch data ...", patchId), true);

                    // This checks v_CustomPatchData for data already stored under patchId. The
                    // file is uploaded only when no row exists, so later circulations of the same
                    // patch reuse the stored file.
                    SqlCommand cmdW = new SqlCommand(
                           "SELECT * FROM v_CustomPatchData WHERE PatchId = @PatchId");
                    cmdW.Parameters.Add("@PatchId", System.Data.SqlDbType.Int).Value = patchId;
                    cmdW.Connection = (SqlConnection)webCon;
                    SqlDataAdapter oADPTW = new SqlDataAdapter(cmdW);

                    DataSet oDSW = new DataSet();
                    oADPTW.Fill(oDSW);
                    // The data row is created and filled only when the lookup returned nothing.
                    if (oDSW.Tables[0].Rows.Count == 0)
                    {
                        sSQL = "INSERT into CustomPatchData(PatchId, DataFile) values(@PatchId, 0x0);";
                        // The 0x0 placeholder is needed for the same reason as in InsertWebDX:
                        // .WRITE cannot update a NULL column, and the first chunk overwrites the
                        // byte.
                        SqlCommand cmdCPD = new SqlCommand(
                            sSQL, (SqlConnection)webCon);
                        cmdCPD.CommandTimeout = _commandTimeout;
                        cmdCPD.Parameters.Add("@PatchId", System.Data.SqlDbType.Int).Value = patchId;
                        _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Retrieving pointer for CustomPatchData..."), true);
                        cmdCPD.ExecuteNonQuery();

                        // Each chunk replaces bytes from @offset onward, so successive writes
                        // build up the file in order.
                        SqlCommand cmdCPDWF = new SqlCommand(
                           "UPDATE CustomPatchData SET DataFile .WRITE(@data, @offset, @length) WHERE PatchId = @PatchId", (SqlConnection)webCon);
                        cmdCPDWF.CommandTimeout = _commandTimeout;
                        SqlParameter Param1 = cmdCPDWF.Parameters.Add("@data", System.Data.SqlDbType.VarBinary);
                        SqlParameter Param2 = cmdCPDWF.Parameters.Add("@offset", System.Data.SqlDbType.BigInt);
                        SqlParameter Param3 = cmdCPDWF.Parameters.Add("@length", System.Data.SqlDbType.BigInt);
                        SqlParameter Param4 = cmdCPDWF.Parameters.Add("@PatchId", System.Data.SqlDbType.Int);
                        _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Reading binary stream from binary data..."), true);
                        MemoryStream memStream = new MemoryStream(rawData);
                        BinaryReader brStream = new BinaryReader(memStream);

                        _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Binary data length {0} bytes, Stream length {1} bytes.", rawData.Length, brStream.BaseStream.Length), true);


                        int BUFFER_LEN = _WebDBBufferLength; // _WebDBBufferLength is in bytes
                        byte[] bt = brStream.ReadBytes(BUFFER_LEN);
                        int offset = 0;
                        try
                        {
                            _logger.IndentLevel++;
                            _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Chunk data insertion begins for CustomPatchData. Bytes to write {0}...", rawData.Length), true);

                            // This is the same chunk loop as in InsertWebDX: offsets step by
                            // BUFFER_LEN, the last chunk is shorter, and an empty payload writes
                            // nothing.
                            while (bt.Length != 0)
                            {
                                Param1.Value = bt;
                                Param1.Size = BUFFER_LEN;
                                Param2.Value = offset;
                                Param3.Value = BUFFER_LEN;
                                Param4.Value = patchId;
                                cmdCPDWF.ExecuteNonQuery();
                                offset += BUFFER_LEN;
                                bt = brStream.ReadBytes(BUFFER_LEN);
                            }
                        }
                        finally
                        {
                            // The reader and stream are closed even if a chunk write throws.
                            brStream.Close();
                            memStream.Close();
                            _logger.IndentLevel--;
                        }

                        _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Insert in CustomPatchData complete."), true);
                    }
                    // The size check runs even when the upload was skipped. It compares
                    // rawData.Length with the FileSize that v_CustomPatchCirculation reports for
                    // this circulation.
                    try
                    {
                        _logger.IndentLevel++;
                        //------------------------------------------------------                
                        // VALIDATION
                        //------------------------------------------------------
                        _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Checking parity. Getting uploaded file size from Web for PatchCirculationId = {0}.", patchCirculationId), true);
                        
                        // The circulation is looked up by a bound @PatchCirculationId parameter,
                        // on the same connection and transaction as the inserts.
                        SqlCommand cmdGetSize = new SqlCommand(
                                "SELECT FileSize FROM v_CustomPatchCirculation WHERE PatchCirculationId = @PatchCirculationId");
                        cmdGetSize.Parameters.Add("@PatchCirculationId", System.Data.SqlDbType.Int).Value = patchCirculationId;

                        cmdGetSize.Connection = (SqlConnection)webCon;
                        SqlDataAdapter oADPT = new SqlDataAdapter(cmdGetSize);

                        DataSet oDS = new DataSet();
                        oADPT.Fill(oDS);
                        // If no row comes back, fileSizeFromWeb stays 0, and ToInt has 0 as its
                        // fallback.
                        if (oDS.Tables[0].Rows.Count > 0)
                        {
                            fileSizeFromWeb = DBValueToCLRConverter.ToInt(oDS.Tables[0].Rows[0]["FileSize"], 0);

                        }
                        //check file size
                        if (rawData.Length != fileSizeFromWeb)
                        {
                            // Example: a 5000-byte local file against a reported FileSize of 4096
                            // logs both numbers and throws. Complete is skipped, so the
                            // circulation row and any CustomPatchData row roll back.
                            _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Sent file and transmitted data file size are not same, rolling back the transmission. Local size {0} bytes, Uploaded size {1} bytes.", rawData.Length, fileSizeFromWeb), true);
                            throw new Exception(string.Format("Transmission parity check failed."));
                        }

                        //Scope complete
                        ts.Complete();
                        _logger.Log(LogLevelEnum.Debug, string.Format("DataSyncDataAccess: Binary data uploaded in Web for WebDXId = {0}, Uploaded size = {1} bytes.", result, fileSizeFromWeb), true);
                    }
                    finally
                    {
                        // This undoes the inner IndentLevel increment, whether or not the check
                        // threw.
                        _logger.IndentLevel--;
                    }
                }
                finally
                {
                    // The connection is closed before the scope is disposed, and the scope then
                    // commits or rolls back.
                    if (webCon != null)
                    {
                        if (webCon.State == ConnectionState.Open)
                        {
                            webCon.Close();
                        }
                    }

                    // This undoes the IndentLevel increment made at the start of the outer try.
                    _logger.IndentLevel--;
                }
            }
        }
    }
}
