/*
 * Writes gift-voucher lock details, credit-note records and credit-note adjustments to the web
 * database, and reads audit-journal and promotion data from the local database. Each web write
 * builds its own SqlDatabase from the web connection string. It opens one connection inside a new
 * TransactionScope and runs every command on that connection. It calls Complete only after the
 * last command succeeds and closes the connection in a finally block. The two read methods use the
 * local connection string with no transaction scope. Every command except the table-valued one
 * uses the shared _commandTimeout field.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Transactions;
using IXLEDEX.POS.Invoice.Business;
using VeldeBex;
using VeldeBex.Core;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.Security.Business;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace IXLEDEX.POS.Invoice.DataAccess.SQL
{
    public partial class InvoiceDataAccess : DataAccessBaseSQL, IInvoiceDataAccess
    {
        #region Key Data Methods
        
        /// <summary>
        /// Locks every voucher row in one web transaction by calling spGVLeavesLockInfoUpd with
        /// IsLocked set to 1, the caller's identity, the terminal and the row's current
        /// DataVersion. It returns, keyed by GVLeavesId, the NewDataVersion each call reports. If
        /// any row fails, Complete is never reached and all earlier locks in the loop roll back. An
        /// empty table commits nothing and returns an empty dictionary.
        /// </summary>
        public void LockGVLeavesInWeb(POSBillItemCollection.RedeemGVDataTable giftVouchers, string siteCUID, DateTime billDate, ICurrentTerminal currentTerminal, out Dictionary<string, long> gvLeavesDataVersion)
        {
            DbConnection transactionScopeConnection = null;
            // The dictionary is created before the try block, so the out parameter is assigned on
            // every normal return, including the empty-table case.
            gvLeavesDataVersion = new Dictionary<string, long>();
            try
            {
                Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase sqlDatabase = new Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase(VeldeBex.AppContext.WebConnectionString);
                // RequiresNew keeps these web writes in their own transaction, so they commit or
                // roll back independently of any transaction the caller already has open.
                using (TransactionScope transactionScope = TransactionScopeFactory.CreateTransactionScope(TransactionScopeOption.RequiresNew))
                {
                    // The connection is created and opened inside the scope so that, with default
                    // enlistment, it joins the scope's transaction rather than running outside it.
                    transactionScopeConnection = sqlDatabase.CreateConnection();
                    if (transactionScopeConnection.State != ConnectionState.Open) 
                        transactionScopeConnection.Open();

                    // Produces text such as "17 : Jane Doe" from the user id and full name. The
                    // cast throws InvalidCastException if the current user is not an NPOSUser.
                    string lockedBy = VeldeBex.DBValueToCLRConverter.ToInt(((NPOSUser)VeldeBex.AppContext.User).UserId, 0) + " : " + ((NPOSUser)VeldeBex.AppContext.User).UserFullName;
                    // Terminal text takes the same "id : name" form, for example "3 : Counter 3".
                    string lockedTerminal = currentTerminal.TerminalId + " : " + currentTerminal.TerminalName;
                    string lockedCUID = siteCUID;
                    int? lastBillId = currentTerminal.LastBillId;

                    foreach(POSBillItemCollection.RedeemGVRow giftVoucher in giftVouchers)
                    {
                        // Lock Gift Vouchers In Web
                        string spGVLeavesLockInfoUpd = "spGVLeavesLockInfoUpd";
                        DbCommand dbCommand = sqlDatabase.GetStoredProcCommand(spGVLeavesLockInfoUpd);
                        sqlDatabase.AddInParameter(dbCommand, "GVLeavesId", DbType.String, giftVoucher.GVLeavesId);
                        sqlDatabase.AddInParameter(dbCommand, "IsLocked", DbType.Int32, 1);
                        sqlDatabase.AddInParameter(dbCommand, "LockedTerminal", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(lockedTerminal));
                        sqlDatabase.AddInParameter(dbCommand, "LockedBy", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(lockedBy));
                        sqlDatabase.AddInParameter(dbCommand, "LockedOn", DbType.DateTime, billDate);
                        sqlDatabase.AddInParameter(dbCommand, "LastBillIdWhenLocked", DbType.Int32, lastBillId);
                        sqlDatabase.AddInParameter(dbCommand, "LastBillTypeWhenLocked", DbType.String, "POSBILL");
                        sqlDatabase.AddInParameter(dbCommand, "LockedCUID", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(lockedCUID));
                        // The row's stored DataVersion is passed in so the procedure can compare
                        // versions. The replacement value comes back through NewDataVersion.
                        sqlDatabase.AddInParameter(dbCommand, "DataVersion", DbType.Int64, giftVoucher.DataVersion);
                        // Size 8 is the byte width of the Int64 output value.
                        sqlDatabase.AddOutParameter(dbCommand, "NewDataVersion", DbType.Int64, 8);
                        dbCommand.CommandTimeout = _commandTimeout;
                        // GetStoredProcCommand returns a command with no connection. Without this
                        // assignment, ExecuteNonQuery would throw instead of running on the
                        // enlisted connection.
                        dbCommand.Connection = transactionScopeConnection;
                        dbCommand.ExecuteNonQuery();
                        // Dictionary.Add throws on a GVLeavesId that appears twice in the table,
                        // which abandons the whole scope. A DBNull output becomes an empty string,
                        // and Int64.Parse then throws FormatException with the same effect.
                        gvLeavesDataVersion.Add(giftVoucher.GVLeavesId, Int64.Parse(sqlDatabase.GetParameterValue(dbCommand, "NewDataVersion").ToString()));
                    }
                    transactionScope.Complete();
                }
            }
            finally
            {
                // This runs after the using block has disposed the scope, whether or not an
                // exception occurred. The null check covers a failure before CreateConnection ran.
                if (transactionScopeConnection != null && transactionScopeConnection.State == ConnectionState.Open) 
                    transactionScopeConnection.Close();
            }
        }
        
        public void InsertPOSBillCN_Web(string globalBillCNId, string globalBillCNNo, DateTime CNDate, string remarks, decimal amount,
                                        string CNIBillType, string siteCUID, int CNIPOSBillId, string customerId, int CNIStoreId,
                                        string CNIBillNo, string encryptedOTP)
        {
            DbConnection transactionScopeConnection = null;
            try
            {
                Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase sqlDatabase = new Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase(VeldeBex.AppContext.WebConnectionString);
                using (TransactionScope transactionScope = TransactionScopeFactory.CreateTransactionScope(TransactionScopeOption.RequiresNew))
                {
                    transactionScopeConnection = sqlDatabase.CreateConnection();
                    if (transactionScopeConnection.State != ConnectionState.Open) 
                        transactionScopeConnection.Open();
                    string spNPOSPOSBillCNInsert;
                    DbCommand dbCommand;
                    
                    spNPOSPOSBillCNInsert = "spDxGlobalPOSBillCNIns";
                    dbCommand = sqlDatabase.GetStoredProcCommand(spNPOSPOSBillCNInsert);
                    sqlDatabase.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(globalBillCNId));
                    sqlDatabase.AddInParameter(dbCommand, "GlobalPOSBillCNNo", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(globalBillCNNo));
                    // DbType.Date sends only the calendar date, unlike the DateTime used for
                    // CNRDate in the adjustment insert.
                    sqlDatabase.AddInParameter(dbCommand, "CNDate", DbType.Date, CNDate);
                    sqlDatabase.AddInParameter(dbCommand, "Remarks", DbType.String, "Auto generated");
                    sqlDatabase.AddInParameter(dbCommand, "Amount", DbType.Decimal, amount);
                    sqlDatabase.AddInParameter(dbCommand, "CNIBillType", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(CNIBillType));
                    sqlDatabase.AddInParameter(dbCommand, "CNICUID", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(siteCUID));
                    sqlDatabase.AddInParameter(dbCommand, "CNIPOSBillId", DbType.Int32, CNIPOSBillId);
                    sqlDatabase.AddInParameter(dbCommand, "CustomerId", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(customerId));
                    sqlDatabase.AddInParameter(dbCommand, "CNIStoreId", DbType.Int32, CNIStoreId);
                    sqlDatabase.AddInParameter(dbCommand, "CNIBillNo", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(CNIBillNo));
                    sqlDatabase.AddInParameter(dbCommand, "OTPCode", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(encryptedOTP));
                    dbCommand.CommandTimeout = _commandTimeout;
                    dbCommand.Connection = transactionScopeConnection;
                    
                    dbCommand.ExecuteNonQuery();
                    transactionScope.Complete();
                }
            }
            finally
            {
                if (transactionScopeConnection != null && transactionScopeConnection.State == ConnectionState.Open) 
                    transactionScopeConnection.Close();
            }
        }
        
        /// <summary>
        /// Records that a credit note was redeemed against a bill and then releases that credit
        /// note's lock. Both steps run in a single web transaction, so a failed update also undoes
        /// the adjustment insert. The method either returns true or throws; no path returns false.
        /// </summary>
        public bool InsertAdjustmentInfoInWeb(string globalPOSBillCNId, string globalPOSBillCNAdjId, DateTime CNRDate, string CNRCUID, int CNRPOSBillId
                                            , string CNRBillType, decimal CNRAmount
                                            , int CNIStoreId, string CNIBillNo, int CNRStoreId, string CNRBillNO)
        {
            DbConnection transactionScopeConnection = null;
            try
            {
                Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase sqlDatabase = new Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase(VeldeBex.AppContext.WebConnectionString);
                bool adjustmentInfoSaved = false;
                using (TransactionScope transactionScope = TransactionScopeFactory.CreateTransactionScope(TransactionScopeOption.RequiresNew))
                {
                    transactionScopeConnection = sqlDatabase.CreateConnection();
                    
                    if (transactionScopeConnection.State != ConnectionState.Open) 
                        transactionScopeConnection.Open();

                    string spNPOSPOSBillCNAdjInsert = "spDxGlobalPOSBillCNAdjIns";
                    DbCommand dbCommand = sqlDatabase.GetStoredProcCommand(spNPOSPOSBillCNAdjInsert);
                    
                    sqlDatabase.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(globalPOSBillCNId));
                    sqlDatabase.AddInParameter(dbCommand, "GlobalPOSBillCNAdjId", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(globalPOSBillCNAdjId));
                    sqlDatabase.AddInParameter(dbCommand, "CNRDate", DbType.DateTime, CNRDate);
                    sqlDatabase.AddInParameter(dbCommand, "CNRCUID", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(CNRCUID));
                    sqlDatabase.AddInParameter(dbCommand, "CNRPOSBillId", DbType.Int32, CNRPOSBillId);
                    sqlDatabase.AddInParameter(dbCommand, "CNRBillType", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(CNRBillType));
                    sqlDatabase.AddInParameter(dbCommand, "CNRAmount", DbType.Decimal, CNRAmount);
                    sqlDatabase.AddInParameter(dbCommand, "CNIStoreId", DbType.Int32, CNIStoreId);
                    sqlDatabase.AddInParameter(dbCommand, "CNIBillNo", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(CNIBillNo));
                    sqlDatabase.AddInParameter(dbCommand, "CNRStoreId", DbType.Int32, CNRStoreId);
                    sqlDatabase.AddInParameter(dbCommand, "CNRBillNo", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(CNRBillNO));
                    dbCommand.CommandTimeout = _commandTimeout;
                    dbCommand.Connection = transactionScopeConnection;
                    

                    // The adjustment row must be inserted before the update below. Both statements
                    // share the connection and commit together when Complete is called.
                    dbCommand.ExecuteNonQuery();

                    // Clears every lock column on the credit note and sets CNRAdjAmount to this
                    // adjustment's amount. The value is overwritten, not added to an earlier
                    // amount. The values are bound as parameters, not concatenated into the SQL
                    // text.
                    spNPOSPOSBillCNAdjInsert = "Update GlobalPOSBillCN set IsLocked = 0, LockedBy = null, lockedon = " +
                         "null, LockedCUID = null, LockedTerminal = null, LastBillIdWhenLocked = null, LastBillTypeWhenLocked" +
                        " = null, CNRAdjAmount = @CNRAmount where GlobalPOSBillCNId = @GlobalPOSBillCNId";

                    // A plain text command is used for the update. Its parameters are bound by the
                    // names that appear in the SQL string.
                    dbCommand = sqlDatabase.GetSqlStringCommand(spNPOSPOSBillCNAdjInsert);
                    sqlDatabase.AddInParameter(dbCommand, "CNRAmount", DbType.Decimal, CNRAmount);
                    sqlDatabase.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, globalPOSBillCNId);
                    dbCommand.CommandTimeout = _commandTimeout;
                    dbCommand.Connection = transactionScopeConnection;
                    
                    dbCommand.ExecuteNonQuery();
                    adjustmentInfoSaved = true;
                    transactionScope.Complete();
                    // Complete is called before returning. The scope's Dispose then commits as the
                    // using block exits, and the finally block closes the connection after that.
                    return adjustmentInfoSaved;
                }
            }
            finally
            {
                if (transactionScopeConnection != null && transactionScopeConnection.State == ConnectionState.Open) 
                        transactionScopeConnection.Close();
            }
        }
        
        /// <summary>
        /// Issues the same lock procedure for a single voucher, using lock values supplied by the
        /// caller. IsLocked is always sent as 1, and no NewDataVersion output is requested. The
        /// method returns true or throws.
        /// </summary>
        private bool UpdateGVLeavesLockInfoInWeb(string gvLeavesId, string lockedTerminal, string lockedBy, DateTime? lockedOn, int? lastBillId, string lastBillType, string lockedCUID, long dataVersion, DbConnection transactionScopeConnection)
        {
            bool isSuccess = false;
            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase sqlDatabase = new Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase(VeldeBex.AppContext.WebConnectionString);
            string spGVLeavesLockInfoUpd = "spGVLeavesLockInfoUpd";
            DbCommand dbCommand = sqlDatabase.GetStoredProcCommand(spGVLeavesLockInfoUpd);
            
            sqlDatabase.AddInParameter(dbCommand, "GVLeavesId", DbType.String, gvLeavesId);
            sqlDatabase.AddInParameter(dbCommand, "IsLocked", DbType.Int32, 1);
            sqlDatabase.AddInParameter(dbCommand, "LockedTerminal", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(lockedTerminal));
            sqlDatabase.AddInParameter(dbCommand, "LockedBy", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(lockedBy));
            sqlDatabase.AddInParameter(dbCommand, "LockedOn", DbType.DateTime, lockedOn);
            sqlDatabase.AddInParameter(dbCommand, "LastBillIdWhenLocked", DbType.Int32, lastBillId);
            sqlDatabase.AddInParameter(dbCommand, "LastBillTypeWhenLocked", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(lastBillType));
            sqlDatabase.AddInParameter(dbCommand, "LockedCUID", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(lockedCUID));
            sqlDatabase.AddInParameter(dbCommand, "DataVersion", DbType.Int64, dataVersion);
            dbCommand.CommandTimeout = _commandTimeout;
            dbCommand.Connection = transactionScopeConnection;
            
            // When the caller passes no connection, the SqlDatabase object opens and closes a
            // connection of its own for this one call. In that case the command does not share the
            // caller's connection.
            if (dbCommand.Connection != null)
                dbCommand.ExecuteNonQuery();
            else
                sqlDatabase.ExecuteNonQuery(dbCommand);
            isSuccess = true;
            return isSuccess;
        }
        
        /// <summary>
        /// Reads, from the local database, each item on the given bill joined to its assortment
        /// entries in audit journals whose Status is 'A'. An item that matches several journal
        /// entries yields one row per match.
        /// </summary>
        public DataSet GetAuditJournalAssortmentItem(string voidBillId)
        {
            // select * returns every column of all three tables.
            string voidbillItemQuery = "select * from POSBillItem b, AuditJournalAssortmentItem i, AuditJournal aj where " +
                                        "b.ItemId = i.ItemID and aj.Id = i.JournalID and aj.Status = 'A' and b.POSBillId = @POSBillId";
            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase sqlDatabase = new Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase(VeldeBex.AppContext.ConnectionString);
            DbCommand dbCommand = sqlDatabase.GetSqlStringCommand(voidbillItemQuery);
            sqlDatabase.AddInParameter(dbCommand, "POSBillId", DbType.String, voidBillId);
            dbCommand.CommandTimeout = _commandTimeout;
            // ExecuteDataSet manages its own connection here, and no transaction scope is
            // involved.
            return sqlDatabase.ExecuteDataSet(dbCommand);
        }

        /// <summary>
        /// Sends the distributed bill items to the database function Sfp_BillItems as a
        /// table-valued parameter. It returns the function's rows grouped by SerialNo, PromoCode
        /// and ItemPromoSatisfied. SQL Server accepts select * with this GROUP BY only if the
        /// function returns no columns beyond these three. The result is therefore one row per
        /// distinct combination.
        /// </summary>
        public DataTable GetPromoGroupedDistributedItems(DataTable distributedItems)
        {
            DataTable resultTable = new DataTable();

            // The using block disposes the connection only after resultTable has been filled, so
            // the returned table needs no open connection.
            using (SqlConnection conn = new SqlConnection(VeldeBex.AppContext.ConnectionString))
            {
                conn.Open();

                string commandString = string.Empty;

                commandString = "Select * from Sfp_BillItems(@DistributedBillItems) group by SerialNo, PromoCode, ItemPromoSatisfied";

                // Unlike the other commands, this one keeps SqlCommand's default 30-second timeout
                // instead of _commandTimeout.
                SqlCommand command = new SqlCommand();
                command.Connection = conn;
                command.CommandText = commandString;
                command.CommandType = CommandType.Text;

                SqlParameter pr1 = new SqlParameter();
                pr1.ParameterName = "@DistributedBillItems";
                // A Structured parameter needs TypeName to name an existing user-defined table
                // type. The DataTable's columns are matched to that type by position, so their
                // order and types must line up with it.
                pr1.SqlDbType = SqlDbType.Structured;
                pr1.TypeName = "[dbo].DistributedPOSBillItemsTable";
                pr1.Direction = ParameterDirection.Input;
                pr1.Value = distributedItems;

                command.Parameters.Add(pr1);

                SqlDataReader dataReader = command.ExecuteReader();
                // Load reads every row from the reader into resultTable before the connection is
                // closed.
                resultTable.Load(dataReader);
            }

            return resultTable;
        }

        #endregion
    }
}
