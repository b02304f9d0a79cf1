/*
 * Reads and writes licence, site-version, settlement, credit-note, customer and gathered-analysis
 * data, splitting the work between the local store database (POSDB) and the central web database
 * (WebDB). Every write goes through RunLoggedExecuteNonQuery_Local or
 * RunLoggedExecuteNonQuery_Web, and values are bound as parameters. Only table and column names in
 * the gatherer members are spliced into SQL, and those are bracket-quoted. UpdateChildVersions
 * copies flagged web Site rows into local Site rows and resets the web flag only after the local
 * write succeeds, so a failed site stays pending. In the gatherer group, CreateOracleTable creates
 * or clears one analysis table per gathered table, and BulkInsertGatheredDataToAnalysisTable then
 * inserts into the tables named by the same AnalysisTableName rule.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Transactions;
using VeldeBex;
using VeldeBex.Core;
using Common.Types.DataSync;

namespace Common.DataSync.DataAccess.SQL
{
    /// <summary>
    /// Members of the data exchange that the business classes call: licence data, child site
    /// versions, settlement status, web credit notes, web customers and card points, and the
    /// analysis tables of the custom data gatherer patches. The company's licence data is kept in
    /// StoreParent.LD and its site allocation in StoreParent.CmpAlloc.
    /// </summary>
    public partial class DataSyncDataAccess
    {
        #region Licence data

        /// <summary>
        /// The site allocation bytes of the company; an empty array when none is stored.
        /// </summary>
        public byte[] GetLicenseAllocation_Local()
        {
            DbCommand command = POSDB.GetSqlStringCommand("SELECT CmpAlloc FROM StoreParent");
            command.CommandTimeout = _commandTimeout;
            object value = POSDB.ExecuteScalar(command);
            // ExecuteScalar gives null when StoreParent has no row and DBNull when CmpAlloc is
            // null. Both cases return an empty array rather than null, so callers can test Length.
            // If several StoreParent rows exist, only the first is read.
            if (value == null || value == DBNull.Value)
                return new byte[0];
            return (byte[])value;
        }

        /// <summary>
        /// The company's licence data, in column SW_LicenseData.
        /// </summary>
        public DataSet GetLicenseData_Local()
        {
            // The alias lets callers read the column SW_LicenseData even though the value is
            // stored in StoreParent.LD.
            return LoggedGetDataSet("SELECT LD AS SW_LicenseData FROM StoreParent");
        }

        /// <summary>
        /// Writes the company's licence data to every SiteParent row of the web database.
        /// </summary>
        public void UpdateLICSData_Siteparent_Web(string licenseData)
        {
            DbCommand command = WebDB.GetSqlStringCommand("UPDATE SiteParent SET LD = @LD");
            // A null string is bound as DBNull, so passing null clears LD on every row.
            WebDB.AddInParameter(command, "@LD", DbType.String, (object)licenseData ?? DBNull.Value);
            RunLoggedExecuteNonQuery_Web(command);
        }

        /// <summary>
        /// Writes the encrypted allocation of one site to its web Site row.
        /// </summary>
        public void UpdateLicenseAllocation_Web(int storeId, string licenseAllocation)
        {
            // Both values are bound. A storeId with no matching Site row updates nothing and
            // raises no error.
            DbCommand command = WebDB.GetSqlStringCommand("UPDATE Site SET TI = @TI WHERE StoreId = @StoreId");
            WebDB.AddInParameter(command, "@TI", DbType.String, (object)licenseAllocation ?? DBNull.Value);
            WebDB.AddInParameter(command, "@StoreId", DbType.Int32, storeId);
            RunLoggedExecuteNonQuery_Web(command);
        }

        /// <summary>
        /// Stores the site allocation bytes of the company.
        /// </summary>
        public void UpdateLicsData(byte[] licsData)
        {
            // Without a WHERE clause every StoreParent row receives the same bytes. A null array
            // writes DBNull, which GetLicenseAllocation_Local then reads back as an empty array.
            DbCommand command = POSDB.GetSqlStringCommand("UPDATE StoreParent SET CmpAlloc = @CmpAlloc");
            POSDB.AddInParameter(command, "@CmpAlloc", DbType.Binary, (object)licsData ?? DBNull.Value);
            RunLoggedExecuteNonQuery_Local(command);
        }

        /// <summary>
        /// The local row of the site with this code.
        /// </summary>
        public DataSet GetSite_Local(int siteCode)
        {
            // The site code is compared with the StoreId column of v_Site, and an unknown code
            // yields no rows.
            DbCommand command = POSDB.GetSqlStringCommand("SELECT * FROM v_Site WHERE StoreId = @StoreId");
            command.CommandTimeout = _commandTimeout;
            POSDB.AddInParameter(command, "@StoreId", DbType.Int32, siteCode);
            return GetDataSet(command);
        }

        #endregion

        #region Versions and settlement

        /// <summary>
        /// The version installed on this site by its last update (SysInfo.InstalledVersion).
        /// </summary>
        public string GetSiteLocal_Post_SC_UPDATE_Version()
        {
            // Only the first row of v_SysInfo is read. An empty view makes Rows[0] throw before
            // any value is returned.
            DataSet ds = LoggedGetDataSet("v_SysInfo", new ColumnList("InstalledVersion"), null, null);
            return DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["InstalledVersion"], "");
        }

        /// <summary>
        /// The patch level (CP) installed on this site by its last update (SysInfo.InstalledCP).
        /// </summary>
        public string GetSiteLocal_Post_SC_UPDATE_CP()
        {
            // Same single-row read as the version, but of InstalledCP.
            DataSet ds = LoggedGetDataSet("v_SysInfo", new ColumnList("InstalledCP"), null, null);
            return DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["InstalledCP"], "");
        }

        /// <summary>
        /// Copies version, CP and the last sync and backup times of each web site flagged
        /// VersionUpdated = 1 into the local Site row, then clears the web flag of each site whose
        /// local row was updated.
        /// </summary>
        public void UpdateChildVersions()
        {
            try
            {
                // The indent is raised before any work and restored in finally. Log nesting
                // therefore stays balanced even when the column check below throws.
                _logger.IndentLevel++;
                _logger.Log(LogCategory.Debug, "DataSyncDataAccess: Updating site versions...", true);

                DataSet siteDS = LoggedGetDataSetWeb("Site", null, new FilterCriteria("VersionUpdated = 1"), null);
                DataColumnCollection columns = siteDS.Tables[0].Columns;
                // The three time columns are read from each row below. Checking them first makes
                // an older web schema fail once, before any local row changes, instead of once per
                // site.
                if (!(columns.Contains("LastSyncEndTime") && columns.Contains("LastFullBackupEndTime") && columns.Contains("LastDiffBackupEndTime")))
                {
                    string msg = "LAST SYNC AND BACKUP INFORMATIONS ARE NOT FOUND IN WEB. SOME WEB DATABASE SCRIPT IS MISSING." + Environment.NewLine + "PLEASE RUN WEB DATABASE SCRIPT(S).";
                    _logger.Log(LogCategory.Debug, msg, true);
                    throw new Exception(msg);
                }

                foreach (DataRow row in siteDS.Tables[0].Rows)
                {
                    int storeId = DBValueToCLRConverter.ToInt(row["StoreId"], 0);
                    bool isLocalUpdated = false;
                    try
                    {
                        DbCommand command = POSDB.GetSqlStringCommand("UPDATE Site SET Version = @Version, CP = @CP, LastSyncEndTime = @LastSyncEndTime, " +
                            "LastFullBackupEndTime = @LastFullBackupEndTime, LastDiffBackupEndTime = @LastDiffBackupEndTime WHERE StoreId = @StoreId");
                        POSDB.AddInParameter(command, "@Version", DbType.String, DBValueToCLRConverter.ToString(row["Version"], ""));
                        POSDB.AddInParameter(command, "@CP", DbType.String, DBValueToCLRConverter.ToString(row["CP"], ""));
                        // The time values are bound as read from the web row, so a DBNull there
                        // writes NULL into the local column.
                        POSDB.AddInParameter(command, "@LastSyncEndTime", DbType.DateTime, row["LastSyncEndTime"]);
                        POSDB.AddInParameter(command, "@LastFullBackupEndTime", DbType.DateTime, row["LastFullBackupEndTime"]);
                        POSDB.AddInParameter(command, "@LastDiffBackupEndTime", DbType.DateTime, row["LastDiffBackupEndTime"]);
                        POSDB.AddInParameter(command, "@StoreId", DbType.Int32, storeId);
                        RunLoggedExecuteNonQuery_Local(command);
                        // The flag is set only after the local update returns. A failing site is
                        // logged by the catch and skipped without stopping the loop.
                        isLocalUpdated = true;
                    }
                    catch (Exception ex)
                    {
                        _logger.LogError(ex);
                    }

                    // The web flag is cleared only for sites written locally, so a failed site
                    // keeps VersionUpdated = 1 and is selected again on the next call. An error
                    // while clearing the flag is not caught here and ends the loop.
                    if (isLocalUpdated)
                    {
                        DbCommand webCommand = WebDB.GetSqlStringCommand("UPDATE Site SET VersionUpdated = 0 WHERE StoreId = @StoreId");
                        WebDB.AddInParameter(webCommand, "@StoreId", DbType.Int32, storeId);
                        RunLoggedExecuteNonQuery_Web(webCommand);
                    }
                }
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Marks as reverted ('R') every settlement of the site dated after its latest reverted
        /// one.
        /// </summary>
        public void UpdateSettlementStatus(int siteCode)
        {
            // Example: if reverted settlements exist for days 3 and 7, MAX gives day 7 and only
            // rows after day 7 become 'R'. When the site has no 'R' row, MAX is NULL, the
            // comparison is never true and no row changes.
            DbCommand command = POSDB.GetSqlStringCommand("UPDATE POSStlm SET Status = 'R' WHERE StoreId = @StoreId " +
                "AND StlmFor > (SELECT MAX(StlmFor) FROM POSStlm WHERE Status = 'R' AND StoreId = @StoreId)");
            // One @StoreId parameter feeds both the outer filter and the subquery.
            POSDB.AddInParameter(command, "@StoreId", DbType.Int32, siteCode);
            RunLoggedExecuteNonQuery_Local(command);
        }

        /// <summary>
        /// The local web events of this type (upper-cased).
        /// </summary>
        public DataSet GetEventRefCode_Local(string eventType)
        {
            DbCommand command = POSDB.GetSqlStringCommand("SELECT * FROM psite_web_event WHERE EventType = @EventType");
            command.CommandTimeout = _commandTimeout;
            // Upper-casing lets callers pass the type in any case. A null eventType throws
            // NullReferenceException before the command runs.
            POSDB.AddInParameter(command, "@EventType", DbType.String, eventType.ToUpper());
            return GetDataSet(command);
        }

        #endregion

        #region Web credit notes, customers and card points

        public DataSet GetPOSBillCN_Web(string globalCNId)
        {
            // COUNT(*) always returns exactly one row, so callers read the count column, where 0
            // means no credit note with that id exists.
            DbCommand command = WebDB.GetSqlStringCommand("SELECT COUNT(*) AS count FROM v_GlobalPOSBillCN WHERE GlobalPOSBillCNId = @GlobalPOSBillCNId");
            command.CommandTimeout = _commandTimeout;
            WebDB.AddInParameter(command, "@GlobalPOSBillCNId", DbType.String, (object)globalCNId ?? DBNull.Value);
            return WebDB.ExecuteDataSet(command);
        }

        public void InsertCN_Web(string globalPOSBillCNId, string globalPOSBillCNNo, DateTime? CNDate, string remarks,
                                 decimal amount, string CNIBillType, string CNICUID,
                                 int CNIPOSBillId, string customerId, int CNIStoreId, string CNIBillNo, string OTPCode)
        {
            // The twelve arguments map one-to-one onto the procedure's parameters. String values
            // pass through ConvertString, while CNDate and the numbers are bound as given.
            _logger.Log(LogLevel.Trace, "DataSyncDataAccess: Inserting Global CN at web...", true);
            DbCommand command = WebDB.GetStoredProcCommand("spDxGlobalPOSBillCNIns");
            WebDB.AddInParameter(command, "GlobalPOSBillCNId", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNId));
            WebDB.AddInParameter(command, "GlobalPOSBillCNNo", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNNo));
            WebDB.AddInParameter(command, "CNDate", DbType.DateTime, CNDate);
            WebDB.AddInParameter(command, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
            WebDB.AddInParameter(command, "Amount", DbType.Decimal, amount);
            WebDB.AddInParameter(command, "CNIBillType", DbType.String, CLRToDBValueConverter.ConvertString(CNIBillType));
            WebDB.AddInParameter(command, "CNICUID", DbType.String, CLRToDBValueConverter.ConvertString(CNICUID));
            WebDB.AddInParameter(command, "CNIPOSBillId", DbType.Int32, CNIPOSBillId);
            WebDB.AddInParameter(command, "CustomerId", DbType.String, CLRToDBValueConverter.ConvertString(customerId));
            WebDB.AddInParameter(command, "CNIStoreId", DbType.Int32, CNIStoreId);
            WebDB.AddInParameter(command, "CNIBillNo", DbType.String, CLRToDBValueConverter.ConvertString(CNIBillNo));
            WebDB.AddInParameter(command, "OTPCode", DbType.String, CLRToDBValueConverter.ConvertString(OTPCode));
            RunLoggedExecuteNonQuery_Web(command);
        }

        public void InsertPOSBillCNAdj_Web(string globalPOSBillCNId, string globalPOSBillCNAdjId, DateTime CNRDate, string CNRCUID, int CNRStoreId, string CNRBillNo, int CNRPosBillId,
                                           string CNRBillType, decimal amount, int CNIStoreId, string CNIBillNo)
        {
            _logger.Log(LogLevel.Trace, "DataSyncDataAccess: Inserting POSBillCNAdj ...", true);
            // Some parameter names differ from the argument names: amount is sent as CNRAmount,
            // and the issuing store and bill as CNISTOREID and CNIBILLNO.
            DbCommand command = WebDB.GetStoredProcCommand("spDxGlobalPOSBillCNAdjIns");
            WebDB.AddInParameter(command, "GlobalPOSBillCNId", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNId));
            WebDB.AddInParameter(command, "GlobalPOSBillCNAdjId", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNAdjId));
            WebDB.AddInParameter(command, "CNRDate", DbType.DateTime, CNRDate);
            WebDB.AddInParameter(command, "CNRCUID", DbType.String, CLRToDBValueConverter.ConvertString(CNRCUID));
            WebDB.AddInParameter(command, "CNRStoreId", DbType.Int32, CNRStoreId);
            WebDB.AddInParameter(command, "CNRBillNo", DbType.String, CLRToDBValueConverter.ConvertString(CNRBillNo));
            WebDB.AddInParameter(command, "CNRPOSBillId", DbType.Int32, CNRPosBillId);
            WebDB.AddInParameter(command, "CNRBillType", DbType.String, CLRToDBValueConverter.ConvertString(CNRBillType));
            WebDB.AddInParameter(command, "CNRAmount", DbType.Decimal, amount);
            WebDB.AddInParameter(command, "CNISTOREID", DbType.Int32, CNIStoreId);
            WebDB.AddInParameter(command, "CNIBILLNO", DbType.String, CLRToDBValueConverter.ConvertString(CNIBillNo));
            RunLoggedExecuteNonQuery_Web(command);
        }

        /// <summary>
        /// Sets the adjusted amount of the credit note and clears its lock.
        /// </summary>
        public void UpdateGlobalPOSBillCN_Web(string globalPOSBillCNId, decimal CNRAdjAmount)
        {
            // All lock columns are reset in the same statement that saves the adjusted amount, so
            // both changes land together. A null id binds DBNull, which matches no row because =
            // NULL is never true.
            DbCommand command = WebDB.GetSqlStringCommand("UPDATE GlobalPOSBillCN SET CNRAdjAmount = @CNRAdjAmount, IsLocked = 0, LockedBy = NULL, LockedOn = NULL, " +
                "LockedCUID = NULL, LockedTerminal = NULL, LastBillIdWhenLocked = NULL, LastBillTypeWhenLocked = NULL WHERE GlobalPOSBillCNId = @GlobalPOSBillCNId");
            WebDB.AddInParameter(command, "@CNRAdjAmount", DbType.Decimal, CNRAdjAmount);
            WebDB.AddInParameter(command, "@GlobalPOSBillCNId", DbType.String, (object)globalPOSBillCNId ?? DBNull.Value);
            RunLoggedExecuteNonQuery_Web(command);
        }

        public void DeleteGlobalCN_Web(string globalPOSBillCNId)
        {
            DbCommand command = WebDB.GetStoredProcCommand("spDxGlobalPOSBillCNDel");
            WebDB.AddInParameter(command, "GlobalPOSBillCNId", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNId));
            RunLoggedExecuteNonQuery_Web(command);
        }

        public void DeleteCNAdjDetail_Web(string globalPOSBillCNId)
        {
            _logger.Log(LogLevel.Trace, "DataSyncDataAccess: Deleting POSBillCNAdj details ...", true);
            DbCommand command = WebDB.GetStoredProcCommand("spDxGlobalPOSBillCNAdjDel");
            WebDB.AddInParameter(command, "GlobalPOSBillCNId", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNId));
            RunLoggedExecuteNonQuery_Web(command);
        }

        /// <summary>
        /// Inserts or updates the customers in the web database; the table goes to the procedure
        /// as its table-valued parameter.
        /// </summary>
        public void UpsertCustomer_Web(DataTable customer)
        {
            DbCommand command = WebDB.GetStoredProcCommand("spCustomerInsUpdBatch");
            // SqlDbType.Structured sends the DataTable as a table-valued parameter. Its columns
            // must line up in order and type with the table type the procedure declares for
            // TableVar, and all rows go in one call.
            WebDB.AddInParameter(command, "TableVar", SqlDbType.Structured, customer);
            RunLoggedExecuteNonQuery_Web(command);
        }

        /// <summary>
        /// Inserts or updates the card points in the web database; the table goes to the
        /// procedure as its table-valued parameter.
        /// </summary>
        public void UpdateLPCardPoint_Web(DataTable benefitPoint)
        {
            DbCommand command = WebDB.GetStoredProcCommand("spLPCardPointInsUpdBatch");
            // Same table-valued pattern as UpsertCustomer_Web, bound to LPCardPointTableVar.
            WebDB.AddInParameter(command, "LPCardPointTableVar", SqlDbType.Structured, benefitPoint);
            RunLoggedExecuteNonQuery_Web(command);
        }

        #endregion

        #region Custom data gatherer

        /// <summary>
        /// The data gathered by a custom data gatherer patch, as stored in the web database.
        /// </summary>
        public byte[] GetGatheredDataFromWeb(int patchCirculationId)
        {
            try
            {
                // The indent is raised inside try and restored in finally, so it stays balanced
                // whether the fetch returns or throws.
                _logger.IndentLevel++;
                DbCommand command = WebDB.GetSqlStringCommand("SELECT CustomData FROM CustomDataGatherPatchData WHERE PatchCirculationId = @PatchCirculationId");
                command.CommandTimeout = _commandTimeout;
                WebDB.AddInParameter(command, "@PatchCirculationId", DbType.Int32, patchCirculationId);
                object value = WebDB.ExecuteScalar(command);
                // No matching row (null) and a stored NULL (DBNull) both throw with the
                // circulation id in the message, so this method never returns an empty array. If
                // several rows match, ExecuteScalar returns only the first.
                if (value == null || value == DBNull.Value)
                    throw new Exception(string.Format("No gathered data found for patch circulation {0}.", patchCirculationId));
                byte[] data = (byte[])value;
                _logger.Log(LogCategory.Debug, string.Format("DataSyncDataAccess: Total retrieved {0} bytes.", data.Length), true);
                return data;
            }
            finally
            {
                _logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Makes an analysis table for each gathered table: a missing table is created from the
        /// table's columns, an existing one loses the rows of this site.
        /// </summary>
        public void CreateOracleTable(string receiverCUID, DataSet dstGatheredTable)
        {
            foreach (DataTable table in dstGatheredTable.Tables)
            {
                string tableName = AnalysisTableName(table);
                // Stored names are upper-cased and compared with the already upper-cased name, so
                // 'Sales' and 'SALES' count as the same table.
                DbCommand existsCommand = POSDB.GetSqlStringCommand("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE UPPER(TABLE_NAME) = @TableName");
                POSDB.AddInParameter(existsCommand, "@TableName", DbType.String, tableName);
                bool exists = DBValueToCLRConverter.ToInt(POSDB.ExecuteScalar(existsCommand), 0) > 0;

                if (!exists)
                {
                    // Example: columns Qty (int) and Note (string) give CREATE TABLE [SALES]
                    // ([Qty] INT, [Note] NVARCHAR(4000)). A ']' inside a column name is doubled so
                    // the bracket quoting holds.
                    StringBuilder create = new StringBuilder("CREATE TABLE [" + tableName + "] (");
                    for (int i = 0; i < table.Columns.Count; i++)
                    {
                        if (i > 0)
                            create.Append(", ");
                        create.Append("[" + table.Columns[i].ColumnName.Replace("]", "]]") + "] " + SqlTypeOf(table.Columns[i].DataType));
                    }
                    create.Append(")");
                    // The new table gets only the gathered columns, with no key or index.
                    RunLoggedExecuteNonQuery_Local(create.ToString());
                }
                else
                {
                    // Rows of other sites stay; only rows whose CUID equals receiverCUID are
                    // removed, which needs a CUID column in the existing table. A freshly created
                    // table is empty, so no delete runs for it.
                    DbCommand deleteCommand = POSDB.GetSqlStringCommand("DELETE FROM [" + tableName + "] WHERE CUID = @CUID");
                    POSDB.AddInParameter(deleteCommand, "@CUID", DbType.String, receiverCUID);
                    RunLoggedExecuteNonQuery_Local(deleteCommand);
                }
            }
        }

        /// <summary>
        /// Inserts the gathered rows into the analysis tables, all tables in one transaction.
        /// </summary>
        public void BulkInsertGatheredDataToAnalysisTable(string siteCUID, DataSet dstTableData)
        {
            // The scope wraps every table. An exception on any row leaves Complete uncalled, and
            // disposing the scope rolls back the work enlisted in it.
            using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
            {
                try
                {
                    _logger.IndentLevel++;
                    _logger.Log(LogCategory.Debug, "DataSyncDataAccess: Start inserting gathered data in analysis tables", true);
                    foreach (DataTable table in dstTableData.Tables)
                    {
                        string tableName = AnalysisTableName(table);
                        StringBuilder columns = new StringBuilder();
                        StringBuilder values = new StringBuilder();
                        // Example: columns A and B build INSERT INTO [T] ([A], [B]) VALUES (@p0,
                        // @p1). The statement is built once per table and reused for each row.
                        for (int i = 0; i < table.Columns.Count; i++)
                        {
                            if (i > 0)
                            {
                                columns.Append(", ");
                                values.Append(", ");
                            }
                            columns.Append("[" + table.Columns[i].ColumnName.Replace("]", "]]") + "]");
                            values.Append("@p" + i);
                        }
                        string insert = "INSERT INTO [" + tableName + "] (" + columns + ") VALUES (" + values + ")";

                        foreach (DataRow row in table.Rows)
                        {
                            // Each row gets a new command, and @pN is bound from row[N] by
                            // position, so parameter order follows column order.
                            DbCommand command = POSDB.GetSqlStringCommand(insert);
                            for (int i = 0; i < table.Columns.Count; i++)
                                command.Parameters.Add(new SqlParameter("@p" + i, row[i] ?? DBNull.Value));
                            RunLoggedExecuteNonQuery_Local(command);
                        }
                    }
                    // Reached only after every table's rows are inserted. An empty DataSet still
                    // completes, with no inserts.
                    scope.Complete();
                    _logger.Log(LogCategory.Debug, "DataSyncDataAccess: Inserting gathered data in analysis tables completed.", true);
                }
                finally
                {
                    _logger.IndentLevel--;
                }
            }
        }

        private static string AnalysisTableName(DataTable table)
        {
            // Example: " sales\n" becomes "SALES". Upper-casing matches the UPPER(TABLE_NAME)
            // check, doubling ']' keeps the name valid inside brackets, and both gatherer methods
            // use this rule so they address the same table.
            return table.TableName.Trim().Trim('\r', '\n', '\t').ToUpper().Replace("]", "]]");
        }

        private static string SqlTypeOf(Type type)
        {
            // byte and short widen to INT. Any type not listed here, such as string or Guid,
            // becomes NVARCHAR(4000).
            if (type == typeof(int) || type == typeof(short) || type == typeof(byte))
                return "INT";
            if (type == typeof(long))
                return "BIGINT";
            // Decimal columns are fixed at 28 digits with six after the point, whatever the source
            // precision.
            if (type == typeof(decimal))
                return "DECIMAL(28,6)";
            if (type == typeof(double) || type == typeof(float))
                return "FLOAT";
            if (type == typeof(DateTime))
                return "DATETIME";
            if (type == typeof(bool))
                return "BIT";
            if (type == typeof(byte[]))
                return "VARBINARY(MAX)";
            return "NVARCHAR(4000)";
        }

        #endregion
    }
}
