/*
 * Handles held delivery slips (hold, list, recall, cancel), credit-note records in both the local
 * POS database and the web database, lookups for promos, coupons, order items and OTP override
 * rights, and mail, SMS and event-tracking data. Queries that take a comma-separated id list go
 * through AddIdListParameters. It splits the list, accepting quoted values, and binds each entry
 * as its own string parameter before the placeholders are formatted into the IN clause. Web writes
 * that need several steps or their own commit open an explicit connection inside a RequiresNew
 * TransactionScope and release it in a finally block. Single-statement web writes use
 * SqlDatabase.ExecuteNonQuery directly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using VeldeBex;
using VeldeBex.Types;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Data;
using IXLEDEX.POS.Invoice.Business;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Transactions;

namespace IXLEDEX.POS.Invoice.DataAccess.SQL
{
    public partial class InvoiceDataAccess : VeldeBex.Core.DataAccessBaseSQL, IInvoiceDataAccess
    {
        #region IInvoiceDataAccess Members

        /// <summary>
        /// Inserts the slip header through spDeliverySlipHoldIns, reads its NewId, then inserts one
        /// spDeliverySlipItemHoldIns row per item carrying that id, and returns the id. No scope is
        /// created here, so whether the header and its items commit together depends on the
        /// caller's transaction.
        /// </summary>
        public int HoldDeliverySlip(DateTime heldDSDate, int terminalId, int stockPointId, string remarks, int noOfPrints, decimal MRPAmt, decimal basicAmt, decimal promoAmt, decimal GrossAmt, decimal IDiscountAmt,
               decimal netAmt, string promotionclearMode, decimal exTaxAmt, int holdById, DateTime holdOn, DataTable deliverySlipItems, string customerId)
        {
            string storedProcName;
            DbCommand dbCommand;
            int newDeliverySlipHoldId = 0;
            storedProcName = "spDeliverySlipHoldIns";
            dbCommand = POSDB.GetStoredProcCommand(storedProcName);
            POSDB.AddInParameter(dbCommand, "SlipDate", DbType.DateTime, heldDSDate);
            POSDB.AddInParameter(dbCommand, "TerminalId", DbType.Int32, terminalId);
            POSDB.AddInParameter(dbCommand, "StockPointId", DbType.Int32, stockPointId);
            POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
            POSDB.AddInParameter(dbCommand, "NoOfPrints", DbType.Int32, noOfPrints);
            POSDB.AddInParameter(dbCommand, "BasicAmt", DbType.Decimal, basicAmt);
            POSDB.AddInParameter(dbCommand, "MRPAmt", DbType.Decimal, MRPAmt);
            POSDB.AddInParameter(dbCommand, "PromoAmt", DbType.Decimal, promoAmt);
            POSDB.AddInParameter(dbCommand, "GrossAmt", DbType.Decimal, GrossAmt);
            POSDB.AddInParameter(dbCommand, "IDiscountAmt", DbType.Decimal, IDiscountAmt);
            POSDB.AddInParameter(dbCommand, "ExTaxAmt", DbType.Decimal, exTaxAmt);
            POSDB.AddInParameter(dbCommand, "DsNetAmt", DbType.Decimal, netAmt);
            POSDB.AddInParameter(dbCommand, "PromoCleared", DbType.String, promotionclearMode);
            POSDB.AddInParameter(dbCommand, "HoldOn", DbType.DateTime, holdOn);
            POSDB.AddInParameter(dbCommand, "HoldById", DbType.Int32, holdById);
            POSDB.AddInParameter(dbCommand, "CustomerId", DbType.String, CLRToDBValueConverter.ConvertString(customerId));
            POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
            POSDB.ExecuteNonQuery(dbCommand);
            // The header id must be known before the item loop, because every item row is tied to
            // it.
            newDeliverySlipHoldId = Int32.Parse(POSDB.GetParameterValue(dbCommand, "NewId").ToString());

            //DELIVERY SLIP HOLD ITEMS
            foreach (DataRow row in deliverySlipItems.Rows)
            {
                storedProcName = "spDeliverySlipItemHoldIns";
                dbCommand = POSDB.GetStoredProcCommand(storedProcName);
                POSDB.AddInParameter(dbCommand, "DeliverySlipHoldId", DbType.Int32, newDeliverySlipHoldId);
                // Item values are read by column name, so the table must contain every column
                // named below; a missing one makes the DataRow indexer throw ArgumentException.
                POSDB.AddInParameter(dbCommand, "SerialNo", DbType.Int32, row["SerialNo"]);
                POSDB.AddInParameter(dbCommand, "ItemId", DbType.String, row["ItemId"]);
                POSDB.AddInParameter(dbCommand, "Qty", DbType.Decimal, row["Qty"]);
                POSDB.AddInParameter(dbCommand, "MRP", DbType.Decimal, row["MRP"]);
                POSDB.AddInParameter(dbCommand, "RSP", DbType.Decimal, row["RSP"]);
                POSDB.AddInParameter(dbCommand, "ESP", DbType.Decimal, row["ESP"]);
                POSDB.AddInParameter(dbCommand, "MRPAmt", DbType.Decimal, row["MRPAmt"]);
                POSDB.AddInParameter(dbCommand, "BasicAmt", DbType.Decimal, row["BasicAmt"]);
                POSDB.AddInParameter(dbCommand, "PromoCode", DbType.String, row["PromoCode"]);
                POSDB.AddInParameter(dbCommand, "PromoNo", DbType.String, row["PromoNo"]);
                POSDB.AddInParameter(dbCommand, "PromoName", DbType.String, row["PromoName"]);
                POSDB.AddInParameter(dbCommand, "PromoStartDate", DbType.Date, row["PromoStartDate"]);
                POSDB.AddInParameter(dbCommand, "PromoEndDate", DbType.Date, row["PromoEndDate"]);
                POSDB.AddInParameter(dbCommand, "PromoStartTime", DbType.DateTime, row["PromoStartTime"]);
                POSDB.AddInParameter(dbCommand, "PromoEndTime", DbType.DateTime, row["PromoEndTime"]);
                POSDB.AddInParameter(dbCommand, "PromoAdvtMedia", DbType.String, row["PromoAdvtMedia"]);
                POSDB.AddInParameter(dbCommand, "PromoSlabRangeFrom", DbType.Decimal, row["PromoSlabRangeFrom"]);
                POSDB.AddInParameter(dbCommand, "PromoSlabRangeTo", DbType.Decimal, row["PromoSlabRangeTo"]);
                POSDB.AddInParameter(dbCommand, "PromoBenefit", DbType.String, row["PromoBenefit"]);
                POSDB.AddInParameter(dbCommand, "PromoDiscountType", DbType.String, row["PromoDiscountType"]);
                POSDB.AddInParameter(dbCommand, "PromoDiscountFactor", DbType.Decimal, row["PromoDiscountFactor"]);
                POSDB.AddInParameter(dbCommand, "PromoDiscountPriceBasis", DbType.String, row["PromoDiscountPriceBasis"]);
                POSDB.AddInParameter(dbCommand, "PromoBuySatisfied", DbType.Int32, row["PromoBuySatisfied"]);
                POSDB.AddInParameter(dbCommand, "PromoGetSatisfied", DbType.Int32, row["PromoGetSatisfied"]);
                POSDB.AddInParameter(dbCommand, "PromoAmt", DbType.Decimal, row["PromoAmt"]);
                POSDB.AddInParameter(dbCommand, "GrossAmt", DbType.Decimal, row["GrossAmt"]);
                // ToString turns a DBNull IDiscountId into an empty string before conversion.
                POSDB.AddInParameter(dbCommand, "IDiscountId", DbType.String, CLRToDBValueConverter.ConvertString(row["IDiscountId"].ToString()));
                POSDB.AddInParameter(dbCommand, "IDiscountDesc", DbType.String, row["IDiscountDesc"]);
                POSDB.AddInParameter(dbCommand, "IDiscountBasis", DbType.String, row["IDiscountBasis"]);
                POSDB.AddInParameter(dbCommand, "IDiscountFactor", DbType.Decimal, row["IDiscountFactor"]);
                POSDB.AddInParameter(dbCommand, "IDiscountAmt", DbType.Decimal, row["IDiscountAmt"]);
                POSDB.AddInParameter(dbCommand, "IGrossAmt", DbType.Decimal, row["IGrossAmt"]);
                POSDB.AddInParameter(dbCommand, "ExTaxAmt", DbType.Decimal, row["ExTaxAmt"]);
                // The DSNetAmt parameter takes the row's NetAmt column, and Remarks below takes
                // DSHeaderRemarks.
                POSDB.AddInParameter(dbCommand, "DSNetAmt", DbType.Decimal, row["NetAmt"]);
                POSDB.AddInParameter(dbCommand, "TaxableAmt", DbType.Decimal, row["TaxableAmt"]);
                POSDB.AddInParameter(dbCommand, "TaxDescription", DbType.String, row["TaxDescription"]);
                POSDB.AddInParameter(dbCommand, "VATId", DbType.String, row["VATId"]);
                POSDB.AddInParameter(dbCommand, "TaxPercent", DbType.Decimal, row["TaxPercent"]);
                POSDB.AddInParameter(dbCommand, "TaxAmt", DbType.Decimal, row["TaxAmt"]);
                POSDB.AddInParameter(dbCommand, "ChargeTaxExtra", DbType.Int32, row["ChargeTaxExtra"]);
                POSDB.AddInParameter(dbCommand, "SalesPersonId", DbType.Int32, row["SalesPersonId"]);
                POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, row["DSHeaderRemarks"]);
                POSDB.AddInParameter(dbCommand, "TaxRegime", DbType.String, row["TaxRegime"]);
                POSDB.AddInParameter(dbCommand, "HSNSACCode", DbType.String, row["HSNSACCode"]);
                POSDB.AddInParameter(dbCommand, "IGSTRate", DbType.Decimal, row["IGSTRate"]);
                POSDB.AddInParameter(dbCommand, "IGSTAmt", DbType.Decimal, row["IGSTAmt"]);
                POSDB.AddInParameter(dbCommand, "CGSTRate", DbType.Decimal, row["CGSTRate"]);
                POSDB.AddInParameter(dbCommand, "CGSTAmt", DbType.Decimal, row["CGSTAmt"]);
                POSDB.AddInParameter(dbCommand, "SGSTRate", DbType.Decimal, row["SGSTRate"]);
                POSDB.AddInParameter(dbCommand, "SGSTAmt", DbType.Decimal, row["SGSTAmt"]);
                POSDB.AddInParameter(dbCommand, "CESSRate", DbType.Decimal, row["CESSRate"]);
                POSDB.AddInParameter(dbCommand, "CESSAmt", DbType.Decimal, row["CESSAmt"]);
                POSDB.AddInParameter(dbCommand, "ExtraChgFactor", DbType.Decimal, row["ExtraChgFactor"]);
                POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
                POSDB.ExecuteNonQuery(dbCommand);
            }
            return newDeliverySlipHoldId;
        }

        /// <summary>
        /// Applies the columns, filter and sort order the caller asks for to the v_DeliverySlipHold
        /// view.
        /// </summary>
        public DataSet GetHeldDeliverySlips(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_DeliverySlipHold", columnsToFetch, criteria, sortOrder);
        }

        public DataSet RecallDeliverySlip(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Only the filter is applied; all view columns come back in the database's order,
            // whatever columnsToFetch and sortOrder hold.
            return GetDataSet("v_DeliverySlipHold", null, criteria, null);
        }

        public DataSet RecallDeliverySlipItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_DeliverySlipItemHold", null, criteria, null);
        }

        public DataSet GetPromoDetails(string promoCodes)
        {
            string sqlQuery = "select * from v_PromoDetail where PromoMasterId IN ({0})";
            DbCommand cmd = POSDB.GetSqlStringCommand(sqlQuery);
            // The parameters are added to cmd first, then the placeholder list replaces {0} in the
            // command text.
            cmd.CommandText = string.Format(sqlQuery, AddIdListParameters(POSDB, cmd, promoCodes));
            return POSDB.ExecuteDataSet(cmd);
        }
        /// <summary>
        /// Deletes the held slip through spDeliverySlipHoldDel inside its own scope.
        /// </summary>
        public void CancelHeldDeliverySlip(int heldDeliverySlipId)
        {
            string storedProcName;
            DbCommand dbCommand;

            using(TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
            {
                storedProcName = "spDeliverySlipHoldDel";
                dbCommand = POSDB.GetStoredProcCommand(storedProcName);
                POSDB.AddInParameter(dbCommand, "DeliverySlipHoldId", DbType.Int32, heldDeliverySlipId);
                POSDB.ExecuteNonQuery(dbCommand);
                scope.Complete();   
            }

        }

        /// <summary>
        /// Gets all the order items with their Salespersons. 
        /// </summary>
        public DataSet GetOrderItems(string commaDelimitedOrderItems)
        {
            // Builds each salesperson's name with single spaces. FName "A", no MName, LName "C"
            // gives "A C"; with MName "B" it gives "A B C". An item with no salesperson trims to
            // an empty name, and the left join still keeps the item.
            string sql = "SELECT pi.Id POSOrderItemId, pi.SalespersonId, "
                     + "RTRIM(LTRIM(ISNULL(sp.FName,' ') + "
                     + "case when sp.MName is not null then ' ' ELSE '' "
                     + "end + ISNULL(sp.MName,' ') + "
                     + "case when sp.MName is not null then ' ' ELSE '' "
                     + "end + ISNULL(sp.LName,' '))) SalesPersonName, "
                     + " pi.Rate "
                     + "FROM POSOrderItem pi LEFT OUTER JOIN SalesPerson sp ON "
                     + " pi.SalesPersonId = sp.ID WHERE "
                     + " pi.Id in ({0}) ";

            DbCommand cmd = POSDB.GetSqlStringCommand(sql);
            cmd.CommandText = string.Format(sql, AddIdListParameters(POSDB, cmd, commaDelimitedOrderItems));
            return POSDB.ExecuteDataSet(cmd);
        }
        public void UpdatePOSBillCN(int CNId, int isGlobalCN, string globalPOSBillCNId, string globalPOSBillCNNo, int isDownloaded, int issuedStoreId, string CNIBillNo, string OTP) 
        {
            // A null or empty OTP is replaced by the four-letter text "NULL", which is then bound
            // as an ordinary string parameter.
            OTP = string.IsNullOrEmpty(OTP) ? "NULL" : OTP;

            string sqlStr = "update POSBillCN Set IsGlobalCN = @IsGlobalCN , GlobalPOSBillCNId = @GlobalPOSBillCNId, GlobalPOSBillCNNo = @GlobalPOSBillCNNo, IsDownloaded = @IsDownloaded, CNIStoreId = @CNIStoreId, CNIBillNo = @CNIBillNo, OTPCode = @OTPCode where Id = @Id";
            DbCommand dbCommand = POSDB.GetSqlStringCommand(sqlStr);
            POSDB.AddInParameter(dbCommand, "IsGlobalCN", DbType.Int32, isGlobalCN);
            // The cast to object lets ?? turn a null id into an empty string.
            POSDB.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, (object)globalPOSBillCNId ?? string.Empty);
            POSDB.AddInParameter(dbCommand, "GlobalPOSBillCNNo", DbType.String, (object)globalPOSBillCNNo ?? string.Empty);
            POSDB.AddInParameter(dbCommand, "IsDownloaded", DbType.Int32, isDownloaded);
            POSDB.AddInParameter(dbCommand, "CNIStoreId", DbType.Int32, issuedStoreId);
            POSDB.AddInParameter(dbCommand, "CNIBillNo", DbType.String, (object)CNIBillNo ?? string.Empty);
            POSDB.AddInParameter(dbCommand, "OTPCode", DbType.String, OTP);
            POSDB.AddInParameter(dbCommand, "Id", DbType.Int32, CNId);

            POSDB.ExecuteNonQuery(dbCommand);

        }

        // update void info in global cn table of web
        public void UpdateVoidInfoInGlobalCN_Web(string globalPOSBillCNId)
        {
            // Runs against the web database and marks that global credit note IsVoid = 1.
            SqlDatabase webDB = new SqlDatabase(VeldeBex.AppContext.WebConnectionString);


            string sqlStr = "update GlobalPOSBillCN Set IsVoid = 1 where GlobalPOSBillCNId = @GlobalPOSBillCNId";
            DbCommand dbCommand = webDB.GetSqlStringCommand(sqlStr);
            webDB.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, (object)globalPOSBillCNId ?? string.Empty);

            webDB.ExecuteNonQuery(dbCommand);
        }

        public void TrackEvent(string eventType, string refCode)
        {
            // The event time comes from the terminal clock and is written into the SQL text; only
            // the type and reference are bound as parameters.
            string eventDateTime = Utilities.CreateSQLDateString(DateTime.Now, false);

            string sql = "Insert into EventTrack(SYS_EventType, RefCode, eventTime) values(@EventType , @RefCode , " + eventDateTime + ")";
            DbCommand cmd = POSDB.GetSqlStringCommand(sql);
            POSDB.AddInParameter(cmd, "EventType", DbType.String, (object)eventType ?? string.Empty);
            POSDB.AddInParameter(cmd, "RefCode", DbType.String, (object)refCode ?? string.Empty);
            POSDB.ExecuteNonQuery(cmd);
        }

        public DataSet GetGlobalCN_Web(string globalPOSBillCNIds)
        {
            // using global cn ids to get data from the global cn tabe
            DataSet receivedCN = new DataSet();
            // Suppress runs the web read outside any caller transaction, so the read neither joins
            // nor rolls back with it.
            using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope(TransactionScopeOption.Suppress))
            {
                SqlDatabase webDB = new SqlDatabase(VeldeBex.AppContext.WebConnectionString);

                string sqlWebQuery = "select * from v_GlobalPOSBillCN where GlobalPOSBillCNId  in ({0})";
                DbCommand cmd = webDB.GetSqlStringCommand(sqlWebQuery);
                cmd.CommandText = string.Format(sqlWebQuery, AddIdListParameters(webDB, cmd, globalPOSBillCNIds));

                // This web read uses the class's configured timeout, unlike GetCreditNote_Web.
                cmd.CommandTimeout = this._commandTimeout;

                receivedCN = webDB.ExecuteDataSet(cmd);
                scope.Complete();
            }
                return receivedCN;
        }

        public void DeleteGlobalCreditNote_Web(string globalPOSBillCNId)
        {
            DbConnection pConn = null;
            try
            {
                SqlDatabase webDB = new SqlDatabase(VeldeBex.AppContext.WebConnectionString);

                // RequiresNew lets the web delete commit on its own, apart from whatever the
                // caller is doing on the local database.
                using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope(TransactionScopeOption.RequiresNew))
                {
                    pConn = webDB.CreateConnection();
                    if (pConn.State != ConnectionState.Open)
                        pConn.Open();
                    string storedProcName = "spDxGlobalPOSBillCNDel";
                    DbCommand dbCommand = webDB.GetStoredProcCommand(storedProcName);
                    webDB.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, CLRToDBValueConverter.ConvertString(globalPOSBillCNId));

                    dbCommand.CommandTimeout = this._commandTimeout;

                    dbCommand.Connection = pConn;
                    dbCommand.ExecuteNonQuery();
                    scope.Complete();
                } // scope
            }
            finally
            {
                // The connection is closed only if it is open. When Open itself failed, nothing
                // needs closing.
                if (pConn != null && pConn.State == ConnectionState.Open)
                    pConn.Close();
            }
        }

        public void DeletePOSBillCNAdj_Web(string GlobalPOSBillCNId)
        {
            DbConnection pConn = null;
            try
            {
                SqlDatabase webDB = new SqlDatabase(VeldeBex.AppContext.WebConnectionString);

                using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope(TransactionScopeOption.RequiresNew))
                {
                    pConn = webDB.CreateConnection();
                    if (pConn.State != ConnectionState.Open)
                        pConn.Open();

                    string storedProcName = "spDxGlobalPOSBillCNAdjDel";
                    DbCommand dbCommand = webDB.GetStoredProcCommand(storedProcName);
                    webDB.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, CLRToDBValueConverter.ConvertString(GlobalPOSBillCNId));

                    dbCommand.CommandTimeout = this._commandTimeout;

                    dbCommand.Connection = pConn;
                    dbCommand.ExecuteNonQuery();

                    string query = "Update GlobalPOSBillCN set CNRAdjAmount = 0  where GlobalPOSBillCNId = @GlobalPOSBillCNId";
                   
                    // A fresh command is built for the second statement and bound to the same open
                    // connection.
                    dbCommand = webDB.GetSqlStringCommand(query);
                    webDB.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, (object)GlobalPOSBillCNId ?? string.Empty);
                    dbCommand.CommandTimeout = this._commandTimeout;

                    dbCommand.Connection = pConn;
                    dbCommand.ExecuteNonQuery();

                    scope.Complete();
                } // scope
            }
            finally
            {
                if (pConn != null && pConn.State == ConnectionState.Open)
                    pConn.Close();
            }
        }

        /// <summary>
        /// Calls the same procedure as DeleteGlobalCreditNote_Web, but without its own scope,
        /// explicit connection or configured timeout.
        /// </summary>
        public void DeletePOSBillCN_Web(string GlobalPOSBillCNId)
        {
            SqlDatabase webDB = new SqlDatabase(VeldeBex.AppContext.WebConnectionString);
            string storedProcName = "spDxGlobalPOSBillCNDel";
            DbCommand dbCommand = webDB.GetStoredProcCommand(storedProcName);
            webDB.AddInParameter(dbCommand, "GlobalPOSBillCNId", DbType.String, CLRToDBValueConverter.ConvertString(GlobalPOSBillCNId));

            webDB.ExecuteNonQuery(dbCommand);
        }

        public DataTable GetPOSMailEvents(String eventName)
        {
            string sqlQuery = "Select * From MailEventConfig Where EventName = @EventName";
            DbCommand dbCommand = POSDB.GetSqlStringCommand(sqlQuery);
            // Only the argument is lower-cased, so a match also depends on how EventName is
            // stored. A null eventName throws before any query runs.
            POSDB.AddInParameter(dbCommand, "EventName", DbType.String, eventName.ToLower());

            return POSDB.ExecuteDataSet(dbCommand).Tables[0];
        }

        public DataTable GetPOSSMSTasks(String EventShortName)
        {
            // Both sides are lower-cased, so the short-name match ignores case, and only rows with
            // Active = 1 are returned.
            string sqlQuery = "Select * From POSSMSTasks Where LOWER(EventShortName) = @EventShortName And Active = 1";
            DbCommand dbCommand = POSDB.GetSqlStringCommand(sqlQuery);
            POSDB.AddInParameter(dbCommand, "EventShortName", DbType.String, EventShortName.ToLower());

            return POSDB.ExecuteDataSet(dbCommand).Tables[0];
        }

        /// <summary>
        /// Runs the given query and returns its first table, holding the SMS text and the recipients.
        /// </summary>
        /// <param name="query">The query whose values are bound to the SMS template</param>
        public DataTable GetPOSSMSTextAndRecipients(string query)
        {
            return GetDataSet(query).Tables[0];
        }

        public DataSet GetOveridingOTPSecurityRoleForUser(string userName)
        {
            // Returns the user's password row when the user's role includes the
            // AllowOveriddingOTPSecurity operation; otherwise the table is empty.
            string sql = "select u.Password from v_RolemenuOperation r, v_AppUser u where r.RoleId = u.RoleId and  u.UserName = @UserName and AppOperationShortcode = 'AllowOveriddingOTPSecurity'";
            DbCommand dbCommand = POSDB.GetSqlStringCommand(sql);
            POSDB.AddInParameter(dbCommand, "UserName", DbType.String, (object)userName ?? string.Empty);
            return POSDB.ExecuteDataSet(dbCommand);

        }

        public DataSet GetPromoAssortments(string query)
        {
            // The caller's text is run as it stands.
            return POSDB.ExecuteDataSet(System.Data.CommandType.Text, query);
        }

        public DataSet GetPromoBuySettings(string query)
        {
            return POSDB.ExecuteDataSet(System.Data.CommandType.Text, query);
        }

        public DataSet GetCouponAssortmentDetails(string couponShortCode)
        {
            string query = "Select * from v_CouponAssrt where ShortCode = @ShortCode";
            DbCommand dbCommand = POSDB.GetSqlStringCommand(query);
            POSDB.AddInParameter(dbCommand, "ShortCode", DbType.String, (object)couponShortCode ?? string.Empty);
            return POSDB.ExecuteDataSet(dbCommand);
        }

        public DataSet GetCouponOffer(string couponShortCode)
        {
            string query = "Select * from v_CouponOffer where ShortCode = @ShortCode";
            DbCommand dbCommand = POSDB.GetSqlStringCommand(query);
            POSDB.AddInParameter(dbCommand, "ShortCode", DbType.String, (object)couponShortCode ?? string.Empty);
            return POSDB.ExecuteDataSet(dbCommand);
        }

        /// <summary>
        /// Same query as GetGlobalCN_Web, but with no Suppress scope and with the library's default
        /// command timeout.
        /// </summary>
        public DataSet GetCreditNote_Web(string globalPOSBillCNIds)
        {
            DataSet receivedCN = null;
            SqlDatabase db= null;
            db = new SqlDatabase(VeldeBex.AppContext.WebConnectionString);

            
                string sqlQuery = "select * from v_GlobalPOSBillCN where GlobalPOSBillCNId in ({0})";
                DbCommand cmd = db.GetSqlStringCommand(sqlQuery);
                cmd.CommandText = string.Format(sqlQuery, AddIdListParameters(db, cmd, globalPOSBillCNIds));

                receivedCN = db.ExecuteDataSet(cmd);
            return receivedCN;
        }

        public DataSet GetCreditNotes(string globalPOSBillCNIds)
        {
            // Reads the local v_BillCN view, not the web one, for the same kind of id list.
            string sqlQuery = "select * from v_BillCN where GlobalPOSBillCNId in ({0})";
            DbCommand cmd = POSDB.GetSqlStringCommand(sqlQuery);
            cmd.CommandText = string.Format(sqlQuery, AddIdListParameters(POSDB, cmd, globalPOSBillCNIds));
            
            return POSDB.ExecuteDataSet(cmd);
        }

        private static string AddIdListParameters(Database db, DbCommand cmd, string commaDelimitedIds)
        {
            List<string> ids = new List<string>();
            if (!string.IsNullOrEmpty(commaDelimitedIds))
            {
                StringBuilder current = new StringBuilder();
                bool inQuotes = false;
                bool quoted = false;
                for (int i = 0; i < commaDelimitedIds.Length; i++)
                {
                    char c = commaDelimitedIds[i];
                    if (c == '\'')
                    {
                        // A doubled quote inside a quoted value adds one literal quote and skips
                        // the second character.
                        if (inQuotes && i + 1 < commaDelimitedIds.Length && commaDelimitedIds[i + 1] == '\'')
                        {
                            current.Append('\'');
                            i++;
                        }
                        else
                        {
                            inQuotes = !inQuotes;
                            // This marks the entry as quoted, so '' still yields an empty-string
                            // id.
                            quoted = true;
                        }
                    }
                    else if (c == ',' && !inQuotes)
                    {
                        // An unquoted empty entry, as in ",,", adds nothing; a quoted empty one
                        // adds "".
                        if (current.Length > 0 || quoted)
                            ids.Add(current.ToString());
                        current.Clear();
                        quoted = false;
                    }
                    else if (!inQuotes && (c == 'N' || c == 'n') && current.Length == 0 && !quoted
                             && i + 1 < commaDelimitedIds.Length && commaDelimitedIds[i + 1] == '\'')
                    {
                        // An N or n just before an opening quote at the start of an entry is
                        // dropped, so N'X' and 'X' give the same id.
                        continue;
                    }
                    else if (inQuotes || !char.IsWhiteSpace(c))
                    {
                        current.Append(c);
                    }
                }
                // The last entry has no comma after it, so it is added here.
                if (current.Length > 0 || quoted)
                    ids.Add(current.ToString());
            }

            // No ids gives "NULL", so the caller's IN (NULL) matches no row and no parameter is
            // added.
            if (ids.Count == 0)
                return "NULL";

            StringBuilder placeholders = new StringBuilder();
            for (int i = 0; i < ids.Count; i++)
            {
                // Names always use the GlobalPOSBillCNId prefix plus an index, whatever kind of id
                // the list holds.
                string name = "GlobalPOSBillCNId" + i;
                db.AddInParameter(cmd, name, DbType.String, ids[i]);
                if (i > 0)
                    placeholders.Append(", ");
                placeholders.Append("@").Append(name);
            }
            return placeholders.ToString();
        }

        /// <summary>
        /// Sends every credit-note row in one call, as a table-valued parameter to
        /// spGlobalPOSBillCNUpdBatch, together with lock details: store CUID, user, last bill id
        /// and terminal. It runs in its own new transaction on an explicit web connection.
        /// </summary>
        public void UpdateGlobalCNAdjustmentInfoInWeb(POSBillItemCollection.GlobalPOSBillCNDataTable globalCNs, string storeCUID, int? lastBillId, string userName, string terminal)
        {
            DbConnection pConn = null;
            DbCommand dbCommand = null;

            SqlDatabase webDB = new SqlDatabase(VeldeBex.AppContext.WebConnectionString);

            bool isUpdationSuccessfull = false;

            try
            {
            using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope(TransactionScopeOption.RequiresNew))
            {
                pConn = webDB.CreateConnection();
                if (pConn.State != ConnectionState.Open)
                    pConn.Open();

                string storedProcName = "spGlobalPOSBillCNUpdBatch";
                dbCommand = webDB.GetStoredProcCommand(storedProcName);
                // SqlDbType.Structured passes the whole DataTable, so its columns must line up
                // with the table type the procedure declares.
                webDB.AddInParameter(dbCommand, "TableVar", SqlDbType.Structured, globalCNs);
                webDB.AddInParameter(dbCommand, "LockedCUID", DbType.String, storeCUID);
                webDB.AddInParameter(dbCommand, "LockedBy", DbType.String, userName);
                webDB.AddInParameter(dbCommand, "LastBillIdWhenLocked", DbType.Int32, lastBillId);
                // The bill type is always "POSBILL" for this lock.
                webDB.AddInParameter(dbCommand, "LastBillTypeWhenLocked", DbType.String, "POSBILL");
                webDB.AddInParameter(dbCommand, "LockedTerminal", DbType.String, terminal);

                dbCommand.CommandTimeout = this._commandTimeout;

                dbCommand.Connection = pConn;
                dbCommand.ExecuteNonQuery();
                isUpdationSuccessfull = true;

                scope.Complete();

                
            }//scope
            }
            finally
            {
                // Disposing the connection also closes it, including when the procedure call
                // throws.
                if (pConn != null)
                    pConn.Dispose();
            }
        }

        #endregion
    }
}
