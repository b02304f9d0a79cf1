/*
 * Moves data-exchange and site state between a local Oracle database (POSDB) and a web database
 * (WebDB, and in RestoreParent a SqlDatabase built from the web connection string). RestoreParent
 * is the main path: it reads published sites and unprocessed send rows with their binary payloads,
 * then inside one TransactionScope re-inserts each site through spSiteIns, re-uploads each payload
 * through RestoreWebDX and clears the SiteParent recovery flag, and only after that scope
 * completes marks the local send rows as uploaded. PurgeDXReceiveRecords trims one sender's
 * received history in a local transaction, and UpdateChildVersions copies version, CP and
 * sync/backup times from web Site rows into local ADMSITE, clearing the web flag one site at a
 * time. The other members are single-statement reads and updates of recovery flags, versions, CP
 * values and patch circulation views; the multi-step methods raise the shared _logger indent level
 * and lower it again in finally blocks.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Transactions;
using System.Data.Common;
using Common.Types.DataSync;
using VeldeBex.Core;
using VeldeBex;
using Oracle.ManagedDataAccess.Client;
using System.Reflection;
using Common.DataSync.Business;
using Common.Types;

namespace Common.DataSync.DataAccess.Oracle
{
    public partial class DataSyncDataAccess : DataAccessBaseOracle, IDataSyncDataAccess
    {
        /// <summary>
        /// Keeps the newest recordsToKeep DXReceive rows (by Id) for one sender and deletes the
        /// older ones together with their DXReceiveData rows, both deletes in one transaction.
        /// Example: that sender has Ids 1 to 10 and recordsToKeep is 3, so 10, 9 and 8 survive and
        /// rows 1 to 7 go. With recordsToKeep of 0 or less the keep-list is empty, NOT IN matches
        /// every row, and everything for that sender is deleted. A null senderPeerID is bound as
        /// DBNull, SenderCUID = NULL is never true, and nothing is deleted.
        /// </summary>
        public void PurgeDXReceiveRecords(int recordsToKeep, string senderPeerID)
        {
            string sql;

            // The scope is created before the try, so if creating it throws there is nothing to
            // dispose; once created, it is disposed in the outer finally whatever happens.
            System.Transactions.TransactionScope trans = VeldeBex.Core.TransactionScopeFactory.CreateTransactionScope();
            try
            {

                // The connection is opened while the scope is ambient and is then assigned to both
                // commands, so both deletes run on it inside this transaction.
                DbConnection dbConn = POSDB.CreateConnection();

                if (dbConn.State != ConnectionState.Open)
                    dbConn.Open();

                try
                {
                    _logger.IndentLevel += 1;

                    // ORDER BY sits in an inner query and ROWNUM is applied in the query around
                    // it, so the limit takes the highest Ids rather than an arbitrary set of rows;
                    // recordsToKeep is an int, so joining it into the text only ever adds a
                    // number.
                    sql = "DELETE FROM DXReceiveData WHERE DxReceiveId IN " +
                        "(SELECT ID FROM DXReceive WHERE Id NOT IN (SELECT ID FROM " +
                        "(SELECT Id FROM DxReceive WHERE SenderCUID = :senderPeerID ORDER BY Id DESC) WHERE ROWNUM <= " + recordsToKeep + ") " +
                        "AND SenderCUID = :senderPeerID)";

                    // BindByName is needed because :senderPeerID appears twice in the statement
                    // but only one parameter is added; positional binding would expect one value
                    // for each occurrence.
                    OracleCommand cmdDeleteReceive = new OracleCommand(sql);
                    cmdDeleteReceive.Connection = (OracleConnection)dbConn;
                    cmdDeleteReceive.BindByName = true;
                    cmdDeleteReceive.Parameters.Add(new OracleParameter("senderPeerID", (object)senderPeerID ?? DBNull.Value));

                    _logger.Log(LogLevel.Std, string.Format("DataSyncDataAccess: Purging data from DXReceiveData...", System.Reflection.MethodBase.GetCurrentMethod().Name), true);
                    _logger.Log(LogLevel.Std, string.Format(sql, System.Reflection.MethodBase.GetCurrentMethod().Name), true);
                    this.RunLoggedExecuteNonQuery_Local(cmdDeleteReceive);
                    _logger.Log(LogLevel.Std, string.Format("DataSyncDataAccess: DXReceiveData purged.", System.Reflection.MethodBase.GetCurrentMethod().Name), true);

                    // The child DXReceiveData rows are deleted first because the first statement
                    // finds them through DXReceive; deleting DXReceive first would remove the rows
                    // that link them. This statement uses the same keep-list as the first one.
                    sql = "DELETE FROM DXReceive WHERE Id NOT IN (SELECT ID FROM " +
                        "(SELECT Id FROM DxReceive WHERE SenderCUID = :senderPeerID ORDER BY Id DESC) WHERE ROWNUM <=" + recordsToKeep +
                        ") AND SenderCUID = :senderPeerID";

                    OracleCommand cmdDeleteReceiveHistory = new OracleCommand(sql);
                    cmdDeleteReceiveHistory.Connection = (OracleConnection)dbConn;
                    cmdDeleteReceiveHistory.BindByName = true;
                    cmdDeleteReceiveHistory.Parameters.Add(new OracleParameter("senderPeerID", (object)senderPeerID ?? DBNull.Value));

                    _logger.Log(LogLevel.Std, string.Format("DataSyncDataAccess: Purging data from DXReceive...", System.Reflection.MethodBase.GetCurrentMethod().Name), true);
                    _logger.Log(LogLevel.Std, string.Format(sql, System.Reflection.MethodBase.GetCurrentMethod().Name), true);
                    this.RunLoggedExecuteNonQuery_Local(cmdDeleteReceiveHistory);
                    _logger.Log(LogLevel.Std, string.Format("DataSyncDataAccess: DXReceive purged.", System.Reflection.MethodBase.GetCurrentMethod().Name), true);

                    _logger.Log(LogLevel.Std, string.Format("DataSyncDataAccess: Received data purging complete.", System.Reflection.MethodBase.GetCurrentMethod().Name), true);

                    // Complete is reached only if both deletes succeed; if either throws, the
                    // scope is disposed without Complete and both deletes roll back.
                    trans.Complete();
                }
                finally
                {
                    // The connection is closed before the scope is disposed in the outer finally.
                    if (dbConn != null && dbConn.State == ConnectionState.Open)
                        dbConn.Close();
                    _logger.IndentLevel -= 1;
                }
            }

            finally
            {
                if (trans != null)
                {
                    trans.Dispose();
                }
            }
        }

        /// <summary>
        /// Reads the central restoration view from the web database with no columns, filter or sort
        /// given to GetSQL.
        /// </summary>
        public DataSet GetCentralRestorationInfo()
        {
            string sql = GetSQL("v_CentralRestorationMode", null, null, null);

            return WebDB.ExecuteDataSet(CommandType.Text, sql);
        }

        public DataSet GetSiteParentInfo_Web()
        {
            string sql = GetSQL("v_SiteParent", null, null,null);

            DataSet parentDS = WebDB.ExecuteDataSet(CommandType.Text, sql);

            return parentDS;
        }

        /// <summary>
        /// Returns only published sites (IsPublished = 'Y'); RestoreParent uses these rows as the
        /// list of site masters to re-insert into the web database.
        /// </summary>
        private DataSet GetAllSite()
        {
            string sql = GetSQL("v_psite", null, new FilterCriteria("IsPublished = 'Y'"), null);

            return LoggedGetDataSet(sql);
        }

        public DataSet GetSiteParentInfo_Local()
        {
            return null;
        }

        /// <summary>
        /// Selects DXSend rows whose stored Signature equals the database hash (algorithm code 2)
        /// of '10' or '40' followed by the row's own DXSendID. This is the same status-then-id
        /// order that UpdateResendStatus_Web uses to build its signature, so a row matches only
        /// when its signature was made from one of those two prefixes and its own id.
        /// </summary>
        private DataSet GetUnprocessedSendData()
        {
            string criteria = " (Signature = DBMS_CRYPTO.HASH (UTL_RAW.cast_to_raw ('10' || TO_CHAR(DXSendID)), 2) OR Signature = DBMS_CRYPTO.HASH (UTL_RAW.cast_to_raw ('40' || TO_CHAR(DXSendID)), 2)) ";

            string sql = _queryReader.ReadDXSendQuery(string.Empty, null, new FilterCriteria(criteria), null);

            return LoggedGetDataSet(sql);
        }

        /// <summary>
        /// Inserts one site into the web database through spSiteIns with RecoveryMode fixed at 1
        /// and null CP and Version. The command comes from WebDB, but its connection is replaced
        /// with the caller's connection, so the insert joins the caller's transaction and is not
        /// run on a separate connection.
        /// </summary>
        private void RestoreSite(string cuid, string parentCUID, string name, string alias,
            int isExtinct, DateTime? storeStartdate, string sitekey,
            int id, string enforcedVersion, DbConnection transactionScopeConnection, string gstStateCode,
            string gstINNo, DateTime? gstINDate, string siteDocIn, int? MDISDId)
        {
            _logger.Log(LogLevel.Std, string.Format("DataSyncDataAccess: Executing stored procedure 'spSiteIns' to insert in site table..."), true);
            string commandString = "spSiteIns";

            DbCommand command = WebDB.GetStoredProcCommand(commandString);

            WebDB.AddInParameter(command, "StoreId", DbType.Int32, id);
            WebDB.AddInParameter(command, "CUID", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(cuid));
            WebDB.AddInParameter(command, "ParentCUID", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(parentCUID));
            WebDB.AddInParameter(command, "CP", DbType.String, null);
            WebDB.AddInParameter(command, "Version", DbType.String, null);
            WebDB.AddInParameter(command, "Name", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(name));
            WebDB.AddInParameter(command, "ShortName", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(alias));
            WebDB.AddInParameter(command, "ISExtinct", DbType.Int32, isExtinct);
            WebDB.AddInParameter(command, "StoreStartDate", DbType.Date, storeStartdate);
            WebDB.AddInParameter(command, "SiteKey", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(sitekey));
            WebDB.AddInParameter(command, "RecoveryMode", DbType.Int32, 1);
            WebDB.AddInParameter(command, "EnforcedVersion", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(enforcedVersion));
            WebDB.AddInParameter(command, "GSTStateCode", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(gstStateCode));
            WebDB.AddInParameter(command, "GSTINNo", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(gstINNo));
            WebDB.AddInParameter(command, "GSTINDate", DbType.Date, gstINDate);
            WebDB.AddInParameter(command, "SiteDocIN", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(siteDocIn));
            WebDB.AddInParameter(command, "MDISDID", DbType.Int32, MDISDId);
            
            // Without this assignment the insert would run outside RestoreParent's transaction and
            // would stay in place if a later step rolled back.
            command.Connection = transactionScopeConnection;

            this.RunLoggedExecuteNonQuery_Web(command);
            _logger.Log(LogLevel.Std, string.Format("DataSyncDataAccess: Insert in Site complete."), true);
        }

        /// <summary>
        /// Sets RecoveryMode to 0 on every SiteParent row, since the statement has no WHERE clause.
        /// A null connection leaves the command's connection as WebDB set it, which RestoreParent
        /// uses in its no-sites branch where no transaction is open; a non-null connection makes
        /// the update part of the caller's transaction.
        /// </summary>
        private void ResetParentRestorationMode(DbConnection transactionScopeConnection)
        {
            string commandString = "Update SiteParent Set RecoveryMode = 0";
            DbCommand command = WebDB.GetSqlStringCommand(commandString);
            if (transactionScopeConnection != null)
                command.Connection = transactionScopeConnection;
            this.RunLoggedExecuteNonQuery_Web(command);
        }

        /// <summary>
        /// Both values are ints, so the SQL contains only digits: webDxId 55 and receiveDxId 7 give
        /// "Update DXReceive set WebDXId = 55 where Id = 7" against the local database.
        /// </summary>
        public void UpdateWebDXIdInReceive(int webDxId, int receiveDxId)
        {
            DbCommand command = null;
            string query = "Update DXReceive set WebDXId = " + webDxId + " where Id = " + receiveDxId;
            command = POSDB.GetSqlStringCommand(query);
            this.RunLoggedExecuteNonQuery_Local(command);
        }

        /// <summary>
        /// Sets RecoveryMode to 1 on every SiteParent row in the web database.
        /// </summary>
        public void SetParentRestorationMode()
        {
            string commandString = "Update SiteParent Set RecoveryMode = 1";
            DbCommand command = WebDB.GetSqlStringCommand(commandString);
            this.RunLoggedExecuteNonQuery_Web(command);
        }

        /// <summary>
        /// Runs the same unconditional update as ResetParentRestorationMode but with no connection
        /// argument, so it never joins a caller's transaction.
        /// </summary>
        public void ClearParentRestorationMode()
        {
            string commandString = "Update SiteParent Set RecoveryMode = 0";
            DbCommand command = WebDB.GetSqlStringCommand(commandString);
            this.RunLoggedExecuteNonQuery_Web(command);
        }

        /// <summary>
        /// Clears RecoveryMode only for the site whose CUID matches the trimmed value; a null
        /// siteCUID throws NullReferenceException at Trim before any command is built.
        /// </summary>
        public void RemoveChildRestoreFlag(string siteCUID)
        {
            _logger.Log(LogLevel.Std, string.Format("DataSyncDataAccess: removing child restore flag..."), true);
            string commandString = "update site set RecoveryMode = 0 where CUID = @CUID";
            DbCommand command = WebDB.GetSqlStringCommand(commandString);
            WebDB.AddInParameter(command, "@CUID", DbType.String, siteCUID.Trim());
            this.RunLoggedExecuteNonQuery_Web(command);
            _logger.Log(LogLevel.Std, string.Format("DataSyncDataAccess: child restore flag removed."), true);
        }

        public DataSet GetSiteInfo_Web(ColumnList columnsToFetch, FilterCriteria criteria,
            SortOrder sortOrder)
        {
            return LoggedGetDataSetWeb("v_Site", null, criteria, null);
        }

        /// <summary>
        /// Adds one SiteParent row with the given CUID, version and name, all passed as parameters.
        /// </summary>
        public void InsertSiteParent(string CUID, string version, string SWName)
        {
            _logger.Log(LogLevel.Std, string.Format("DataSyncDataAccess: Inserting site parent data."), true);

            string insertSiteParent = "INSERT into SiteParent(CUID, Version, Name) values(@CUID, @Version, @Name);";
            DbCommand command = WebDB.GetSqlStringCommand(insertSiteParent);
            WebDB.AddInParameter(command, "@CUID", DbType.String, CUID);
            WebDB.AddInParameter(command, "@Version", DbType.String, version);
            WebDB.AddInParameter(command, "@Name", DbType.String, SWName);
            this.RunLoggedExecuteNonQuery_Web(command);
        }

        public void RestoreChild()
        {
           
        }

        /// <summary>
        /// Rebuilds the web side from local data. Everything that can be read locally (sites, send
        /// rows, payloads) is read before the web transaction opens. One scope then covers the site
        /// inserts, the payload uploads and the recovery-flag reset, so either all of them commit
        /// or none do. Local send rows are marked uploaded only after that scope has completed and
        /// been disposed.
        /// </summary>
        public void RestoreParent()
        {
            int dXSendId = 0;
            int fileSize = 0;
            int id = 0;
            int webDXId = 0;
            string parentCUID = "";
            string peerCUID = "";
            string rcvCUID = "";
            string peerCP = "";
            bool isRestored = false;

            string siteName = string.Empty;
            string siteAlias = string.Empty;
            int isExtinct = 0;
            DateTime? siteStoreStartDate;
            string sitekey = string.Empty;
            string enforcedVersion = string.Empty;
            string gstStateCode = string.Empty;
            string gstINNo = string.Empty;
            DateTime? gstINDate;
            string siteDocIn = string.Empty;
            int? MDISDId;

            string constr = VeldeBex.AppContext.WebConnectionString;
            // A separate SqlDatabase is built from the web connection string, and its connection
            // is the one given to RestoreSite, RestoreWebDX and ResetParentRestorationMode inside
            // the scope.
            SqlDatabase webDB = new SqlDatabase(constr);
            // Maps each DXSendId to the web id returned by RestoreWebDX; it is filled inside the
            // transaction and read only after the commit.
            Dictionary<int, int> dicWebDXIds = new Dictionary<int, int>();
            // Holds each send row's payload, keyed by DXSendId, so the upload loop needs no local
            // reads while the web transaction is open.
            Dictionary<int, byte[]> dicBinaryData = new Dictionary<int, byte[]>();
            DateTime dtUpdatedDateTime = VeldeBex.AppContext.CurrentDate;

            // get site master
            DataSet masterDS = GetAllSite();
            // With no published sites there is nothing to restore, so the recovery flag is simply
            // cleared without a transaction and no send data is read.
            if (masterDS.Tables[0].Rows.Count == 0)
            {
                // if no data then reset recovery flag
                try
                {
                    _logger.IndentLevel += 1;
                    _logger.Log(LogLevel.Deb, string.Format("DataSyncDataAccess: No sites found (in local) for restoration. Setting recovery mode off for parent...", parentCUID), true);
                    ResetParentRestorationMode(null);
                    _logger.Log(LogLevel.Deb, string.Format("DataSyncDataAccess: Recovery mode set to off.", parentCUID), true);
                }
                finally
                {
                    _logger.IndentLevel -= 1;
                }
            }
            else
            {
                _logger.Log(LogLevel.Deb, string.Format("DataSyncDataAccess: {0} sites found for recovery.", masterDS.Tables[0].Rows.Count), true);

                DataSet sentDS = GetUnprocessedSendData();

                // An empty send set is only logged; the site masters are still restored and the
                // flag is still reset below.
                if (sentDS.Tables[0].Rows.Count == 0)
                {
                    _logger.Log(LogLevel.Deb, string.Format("DataSyncDataAccess: No Unprocessed data found for restoration."), true);
                }

                byte[] binaryData;
                foreach (DataRow row2 in sentDS.Tables[0].Rows)
                {
                    binaryData = null;
                    dXSendId = VeldeBex.DBValueToCLRConverter.ToInt(row2["DXSendId"], 0);

                    _logger.Log(LogLevel.Std, string.Format("DataSyncDataAccess: Getting binary data to send from DXSendData, DXSendId = {0}...", dXSendId), true);
                    binaryData = GetBinaryDataFromDXSend(dXSendId);
                    // Dictionary.Add throws ArgumentException if two send rows have the same
                    // DXSendId, which stops the method before any web write.
                    dicBinaryData.Add(dXSendId, binaryData);
                    _logger.Log(LogLevel.Deb, string.Format("DataSyncDataAccess: Binary data added in the dictionary for DxSendId {0}. Bynary data length is {1}.", dXSendId, binaryData.Length), true);
                }

                // to execute transaction
                TransactionScope trans = VeldeBex.Core.TransactionScopeFactory.CreateTransactionScope();
                // Any exception from here until Complete leaves the scope uncompleted, so
                // disposing it rolls back every site insert and upload, and the exception
                // propagates before isRestored is checked.
                try
                {
                    DbConnection dbConn = webDB.CreateConnection();
                    if (dbConn.State != ConnectionState.Open)
                        dbConn.Open();

                    try
                    {
                        _logger.IndentLevel += 1;

                        _logger.Log(LogLevel.Deb, string.Format("DataSyncDataAccess: Restoring all site masters first..."), true);
                        try
                        {
                            _logger.IndentLevel += 1;
                            // Each published site is re-inserted through spSiteIns on dbConn; the
                            // variables are reused across iterations, so after the loop parentCUID
                            // holds the value from the last site row.
                            foreach (DataRow masterRow in masterDS.Tables[0].Rows)
                            {
                                id = VeldeBex.DBValueToCLRConverter.ToInt(masterRow["SITECODE"], 0);
                                parentCUID = VeldeBex.DBValueToCLRConverter.ToString(masterRow["PARENTCUID"], "");
                                peerCUID = VeldeBex.DBValueToCLRConverter.ToString(masterRow["CUID"], "");
                                peerCP = VeldeBex.DBValueToCLRConverter.ToString(masterRow["CP"], "");

                                siteName = VeldeBex.DBValueToCLRConverter.ToString(masterRow["SITENAME"], "");
                                siteAlias = VeldeBex.DBValueToCLRConverter.ToString(masterRow["ALIAS"], "");
                                isExtinct = VeldeBex.DBValueToCLRConverter.ToInt(masterRow["ISEXTINCT"], 0);
                                siteStoreStartDate = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(masterRow["STORESTARTDATE"]);
                                sitekey = VeldeBex.DBValueToCLRConverter.ToString(masterRow["SITEKEY"], "");
                                enforcedVersion = VeldeBex.DBValueToCLRConverter.ToString(masterRow["EnforcedVersion"], "");

                                gstStateCode = VeldeBex.DBValueToCLRConverter.ToString(masterRow["GST_STATE_CODE"], "");
                                gstINNo = VeldeBex.DBValueToCLRConverter.ToString(masterRow["GST_IDENTIFICATION_NO"], "");
                                gstINDate = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(masterRow["GST_REGISTRATION_DATE"]);

                                siteDocIn = VeldeBex.DBValueToCLRConverter.ToString(masterRow["SiteDocIN"], "");
                                MDISDId = VeldeBex.DBValueToCLRConverter.ToNullableInt(masterRow["ADMISD_CODE"]);

                                _logger.Log(LogLevel.Deb, string.Format("DataSyncDataAccess: Restoring data for site code {0}, CUID {1}.", id, peerCUID), true);
                                RestoreSite(peerCUID, parentCUID, siteName, siteAlias, isExtinct, siteStoreStartDate, sitekey,
                                    id, enforcedVersion, dbConn, gstStateCode, gstINNo, gstINDate, siteDocIn, MDISDId);
                                _logger.Log(LogLevel.Deb, string.Format("DataSyncDataAccess: All site master information is now restored."), true);
                            }
                        }
                        finally
                        {
                            _logger.IndentLevel -= 1;
                        }

                        _logger.Log(LogLevel.Deb, string.Format("DataSyncDataAccess: Upload all send data (Status = Uploaded && Status = Resend) in WebDataExchange."), true);
                        try
                        {
                            _logger.IndentLevel += 1;

                            // Iterates the same sentDS rows that filled dicBinaryData, so each
                            // DXSendId key looked up below was added in the first loop.
                            foreach (DataRow row2 in sentDS.Tables[0].Rows)
                            {
                                webDXId = 0;
                                dXSendId = VeldeBex.DBValueToCLRConverter.ToInt(row2["DXSendId"], 0);

                                rcvCUID = VeldeBex.DBValueToCLRConverter.ToString(row2["ReceiverCUID"], "");
                                fileSize = VeldeBex.DBValueToCLRConverter.ToInt(row2["FileSize"], 0);
                                peerCP = VeldeBex.DBValueToCLRConverter.ToString(row2["CP"], "");
                                string dxEvent = VeldeBex.DBValueToCLRConverter.ToString(row2["DXEVENTS"], "");

                                _logger.Log(LogLevel.Deb, string.Format("DataSyncDataAccess: Transferring data to web (DXSendId = {0}) for receiver {1}, bytes to send {2}...", dXSendId, rcvCUID, fileSize), true);

                                byte[] dataToSend = dicBinaryData[dXSendId];
                                // parentCUID here is the value left by the last site row of the
                                // loop above, while peerCP is taken from the current send row.
                                webDXId = RestoreWebDX(dXSendId, parentCUID, rcvCUID, peerCP, dataToSend, dbConn, dxEvent);
                                dicWebDXIds.Add(dXSendId, webDXId);
                            }
                            _logger.Log(LogLevel.Deb, string.Format("DataSyncDataAccess: Previous sent data has been uploaded again successfully in web."), true);
                        }
                        finally
                        {
                            _logger.IndentLevel -= 1;
                        }

                        // reset recovery mode flag after restoration is complete
                        _logger.Log(LogLevel.Std, string.Format("DataSyncDataAccess: Resetting Parent Recovery mode..."), true);

                        try
                        {
                            _logger.IndentLevel += 1;
                            ResetParentRestorationMode(dbConn);
                            _logger.Log(LogLevel.Deb, string.Format("DataSyncDataAccess: Parent Recovery mode is off."), true);
                        }
                        finally
                        {
                            _logger.IndentLevel -= 1;
                        }

                        _logger.Log(LogLevel.Std, string.Format("DataSyncDataAccess: All sites data is now restored."), true);

                        // isRestored is set only after Complete succeeds, so the local update
                        // below runs only when the web transaction was marked to commit.
                        trans.Complete();
                        isRestored = true;
                    }
                    finally
                    {
                        if (dbConn != null && dbConn.State == ConnectionState.Open)
                            dbConn.Close();
                        // This decrement balances the increment made before the site loop; the
                        // inner loops balance their own increments in their own finally blocks.
                        _logger.IndentLevel -= 1;
                    }
                }
                finally
                {
                    if (trans != null)
                    {
                        trans.Dispose();
                    }
                }

                // start update in local if everything was successful above.
                if (isRestored)
                {
                    _logger.Log(LogLevel.Deb, string.Format("DataSyncDataAccess: Updating sent data info in local..."), true);
                    try
                    {
                        _logger.IndentLevel += 1;
                        foreach (KeyValuePair<int, int> kvp in dicWebDXIds)
                        {
                            int dxSendID = kvp.Key;
                            int webDXID = kvp.Value;

                            _logger.Log(LogLevel.Deb, string.Format("DataSyncDataAccess: Updating sent data for dxsendid {0} with webdxid {1}, status {2}...", dxSendID, webDXID, (int)DataSendStatus.Uploaded), true);
                            UpdateSentStatus_Local(dxSendID, (int)DataSendStatus.Uploaded, webDXID);
                        }
                        _logger.Log(LogLevel.Deb, string.Format("DataSyncDataAccess: Send data updated."), true);
                    }
                    finally
                    {
                        _logger.IndentLevel -= 1;
                    }
                }
            }
        }

        public string GetParentVersion_Web()
        {
            return string.Empty;
        }
        public string GetParentVersion_Local()
        {
            return string.Empty;
        }

        public string GetParentCP_Web()
        {
            return string.Empty;
        }

        public string GetParentCP_Local()
        {
            return string.Empty;
        }

        /// <summary>
        /// Reads Version from the first v_SiteParent row; Rows[0] throws if the view returns no
        /// rows, and a DB null gives an empty string.
        /// </summary>
        public string GetSelfVersion_Web(string CUID)
        {
            DataSet verDS = this.LoggedGetDataSetWeb("v_SiteParent", new ColumnList("Version"), null, null);

            return VeldeBex.DBValueToCLRConverter.ToString(verDS.Tables[0].Rows[0]["Version"], "");

        }

        /// <summary>
        /// Reads SW_Version from the first row of GATEWAY.PACKDEF in the local database; an empty
        /// table makes Rows[0] throw.
        /// </summary>
        public string GetSelfVersion_Local()
        {
            string sql = "Select SW_Version from GATEWAY.PACKDEF";

            DataSet localVersionDS = LoggedGetDataSet(sql);

            return VeldeBex.DBValueToCLRConverter.ToString(localVersionDS.Tables[0].Rows[0]["SW_Version"], "");
        }

        /// <summary>
        /// Same pattern as GetSelfVersion_Web but for the CP column.
        /// </summary>
        public string GetSelfCP_Web(string CUID)
        {
            DataSet cpDS = this.LoggedGetDataSetWeb("v_SiteParent", new ColumnList("CP"), null, null);

            return VeldeBex.DBValueToCLRConverter.ToString(cpDS.Tables[0].Rows[0]["CP"], "");

        }

        public string GetSelfCP_Local()
        {
            string sql = "Select CP from GATEWAY.PACKDEF";

            DataSet localVersionDS = LoggedGetDataSet(sql);

            return VeldeBex.DBValueToCLRConverter.ToString(localVersionDS.Tables[0].Rows[0]["CP"], "");
        }


        /// <summary>
        /// Writes the given version and CP into every SITEPARENT row, since the statement has no
        /// WHERE clause; both values are passed as parameters.
        /// </summary>
        public void UpdateSelfCPAndVersion_Web(string CUID, string selfCP, string selfVersion)
        {
            // update CP and Version
            string webUpdate = "UPDATE SITEPARENT SET " +
                        "Version = @Version, " +
                        "CP = @CP";

            DbCommand command = WebDB.GetSqlStringCommand(webUpdate);
            WebDB.AddInParameter(command, "@Version", DbType.String, selfVersion);
            WebDB.AddInParameter(command, "@CP", DbType.String, selfCP);
            this.RunLoggedExecuteNonQuery_Web(command);
        }

        /// <summary>
        /// Clears VersionUpdated on every row of GATEWAY.PACKDEF in the local database.
        /// </summary>
        public void SetVersionUpdatedFlagOff()
        {
            string query = "UPDATE GATEWAY.PACKDEF SET VersionUpdated = 0";

            RunLoggedExecuteNonQuery_Local(query);
        }


        /// <summary>
        /// Updates one web data-exchange row through spDataExchangeUpd. The signature is the text
        /// of status followed by the text of dxSendId: status 40 and dxSendId 123 give "40123".
        /// This is the same order that GetUnprocessedSendData hashes when it matches signatures.
        /// LastModifiedOn comes from this machine's local clock.
        /// </summary>
        public void UpdateResendStatus_Web(int webDXId, int dxSendId, int dxReceiveId, int status, string error)
        {
            string sql;
            DbCommand cmd;

            string signature = VeldeBex.DBValueToCLRConverter.ToString(status, string.Empty) + VeldeBex.DBValueToCLRConverter.ToString(dxSendId, string.Empty);
            sql = "spDataExchangeUpd";
            cmd = WebDB.GetStoredProcCommand(sql);

            WebDB.AddInParameter(cmd, "@Id", DbType.Int32, webDXId);

            WebDB.AddInParameter(cmd, "@Status", DbType.Int32, status);
            WebDB.AddInParameter(cmd, "@DxReceiveId", DbType.Int32, dxReceiveId);
            WebDB.AddInParameter(cmd, "@Error", DbType.String, error);
            WebDB.AddInParameter(cmd, "@LastModifiedOn", DbType.DateTime, DateTime.Now);

            WebDB.AddInParameter(cmd, "@Signature", DbType.String, signature);

            this.RunLoggedExecuteNonQuery_Web(cmd);
        }


        /// <summary>
        /// Copies version, CP and the three sync/backup end times from each web Site row flagged
        /// VersionUpdated = 1 into the local ADMSITE row with the same code, then clears the web
        /// flag for that site. A site whose local update fails keeps its flag at 1, is skipped this
        /// run and is picked up again on the next run.
        /// </summary>
        public void UpdateChildVersions()
        {
            try
            {
                _logger.IndentLevel += 1;
                _logger.Log(LogLevel.Std, string.Format("DataSyncDataAccess: Updating site versions..."), true);

                string sql;
                string webUpdate = string.Empty;
                int storeId = 0;

                string version = string.Empty, cp = string.Empty;
                DateTime? lastSyncEndTime = null, lastFullBackupEndTime = null, lastDiffBackupEndTime = null;

                DataSet siteDS = LoggedGetDataSetWeb("Site", null, new FilterCriteria("VersionUpdated = 1"), null);

                // All three time columns must be present, otherwise the method throws before any
                // site is updated; reading them by name below would also fail without them.
                if (!(siteDS.Tables[0].Columns.Contains("LastSyncEndTime") && siteDS.Tables[0].Columns.Contains("LastFullBackupEndTime") && siteDS.Tables[0].Columns.Contains("LastDiffBackupEndTime")))
                {
                    // last sync and last backup date is not found. some web db script is missing
                    string msg = "LAST SYNC AND BACKUP INFORMATIONS ARE NOT FOUND IN WEB. SOME WEB DATABASE SCRIPT IS MISSING." + Environment.NewLine + "PLEASE RUN WEB DATABASE SCRIPT(S).";

                    _logger.Log(LogLevel.Deb, msg, true);
                    throw new Exception(msg);
                }

                foreach (DataRow row in siteDS.Tables[0].Rows)
                {
                    try
                    {
                        _logger.IndentLevel += 1;

                        storeId = VeldeBex.DBValueToCLRConverter.ToInt(row["StoreId"], 0);
                        version = VeldeBex.DBValueToCLRConverter.ToString(row["Version"], "");
                        cp = VeldeBex.DBValueToCLRConverter.ToString(row["CP"], "");

                        lastSyncEndTime = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(row["LastSyncEndTime"]);
                        lastFullBackupEndTime = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(row["LastFullBackupEndTime"]);
                        lastDiffBackupEndTime = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(row["LastDiffBackupEndTime"]);

                        bool isLocalUpdated = false;
                        try
                        {
                            _logger.Log(LogLevel.Std, string.Format("DataSyncDataAccess: Updating versions (CP: {0}, Version: {1} for site {2}...", cp, version, storeId), true);

                            // A missing time becomes SQL NULL; otherwise it is written as yyyyMMdd
                            // HH:mm:ss text inside TO_DATE with the matching Oracle format mask.
                            string lastSyncText = lastSyncEndTime == null ? "NULL" : "TO_DATE('" + lastSyncEndTime.Value.ToString("yyyyMMdd HH:mm:ss") + "', 'YYYYMMDD HH24:MI:SS')";
                            string lastFullText = lastFullBackupEndTime == null ? "NULL" : "TO_DATE('" + lastFullBackupEndTime.Value.ToString("yyyyMMdd HH:mm:ss") + "', 'YYYYMMDD HH24:MI:SS')";
                            string lastDiffText = lastDiffBackupEndTime == null ? "NULL" : "TO_DATE('" + lastDiffBackupEndTime.Value.ToString("yyyyMMdd HH:mm:ss") + "', 'YYYYMMDD HH24:MI:SS')";

                            // Version and CP are placed into the SQL as literals with each single
                            // quote doubled, so a version such as a'b is written as 'a''b'.
                            // storeId is an int and is added as a number.
                            sql = "Update ADMSITE set "
                                + "VERSION = '" + version.Replace("'", "''") + "'"
                                + ", CP = '" + cp.Replace("'", "''") + "'"
                                + ",LASTSYNCENDTIME = " + lastSyncText
                                + ",LastFullBackupEndTime = " + lastFullText
                                + ",LastDiffBackupEndTime = " + lastDiffText
                                + " where CODE = " + storeId;

                            RunLoggedExecuteNonQuery_Local(sql);

                            isLocalUpdated = true;
                        }
                        catch (Exception ex)
                        {
                            _logger.LogError(ex);
                            isLocalUpdated = false;
                        }

                        // The web flag is cleared only after the local write succeeded. An
                        // exception from this web update is not caught here, so it ends the loop
                        // and skips the remaining sites.
                        if (isLocalUpdated)
                        {
                            _logger.Log(LogLevel.Std, string.Format("DataSyncDataAccess: Setting VersionUpdated flag off in web for {0}...", storeId), true);
                            webUpdate = "Update SITE set "
                                + "VersionUpdated = 0 where StoreId = " + storeId;

                            this.RunLoggedExecuteNonQuery_Web(webUpdate);
                        }
                    }
                    finally
                    {
                        _logger.IndentLevel -= 1;
                    }
                }
            }
            finally
            {
                _logger.IndentLevel -= 1;
            }
        }

        public TimeSpan GetAppTransactionTimeOut()
        {
            return this.AppTransactionTimeOut;
        }
        public DataSet GetUnCirculatedPatches_Local()
        {
            // Returns local patch circulation rows with Status = 0.
            return this.LoggedGetDataSet("V_CUSTOMPATCHCIRCULATION", null, new FilterCriteria("Status = 0"), null);
        }


        public DataSet GetUploadedPatches_Web(string receiverCUID)
        {
            // A null receiverCUID becomes an empty string, and any single quote is doubled before
            // the value is placed in the filter; only rows with status = 10 for that receiver are
            // returned.
            return this.LoggedGetDataSetWeb("v_CustomPatchCirculation", null, new FilterCriteria("ReceiverCUID = '" + (receiverCUID ?? string.Empty).Replace("'", "''") + "' and status = 10"), null);
        }

        public DataSet GetAllExecutedPatches_Local()
        {

            return null;
        }


        /// <summary>
        /// Passes the caller's criteria straight to the local patch circulation view, so any
        /// quoting is up to the caller.
        /// </summary>
        public DataSet GetUploadedPatches_Local(FilterCriteria criteria)
        {

            return this.LoggedGetDataSet("V_CUSTOMPATCHCIRCULATION", null, criteria, null);
        }

        public DataSet GetCustomPatchInfo_Local(int patchid)
        {

            // patchid is an int, so adding it to the filter text only ever adds a number.
            return this.LoggedGetDataSet("V_CUSTOMPATCHCIRCULATION", null, new FilterCriteria("PATCHID = " + patchid), null);
        }
    }
}
