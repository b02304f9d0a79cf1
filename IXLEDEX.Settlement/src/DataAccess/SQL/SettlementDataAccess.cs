/*
 * Reads and writes point-of-sale day-settlement data through the inherited GetDataSet and
 * GetScalar helpers and the POSDB database object. Most read methods pass column lists, filters
 * and sort orders to GetDataSet against a fixed view. A few others build date-filtered SQL text by
 * concatenation. Save creates or updates a settlement header, then rewrites its other-parameter
 * and settled-session rows. Settle rewrites the detail lines and marks the header settled inside
 * one transaction scope, and CloseSession closes a session and frees its terminal in another.
 */
using System;
using System.Data;
using System.Data.Common;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types;
using NPOS.Types.Settlement;
using Microsoft.Practices.EnterpriseLibrary.Data;
using NPOS.Types;

namespace IXLEDEX.Settlement.DataAccess.SQL
{
    public class SettlementDataAccess : DataAccessBaseSQL, ISettlementDataAccess
    {
        /// <summary>
        /// Settlement headers from v_POSStlm; IsSettlementExists queries the same view to reject a
        /// second settlement for a date.
        /// </summary>
        public DataSet GetSettlements(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return GetDataSet("v_POSStlm", columnsToFetch, criteria, order);
        }

        /// <summary>
        /// Executes the caller's SQL text unchanged, so the caller builds the whole query.
        /// </summary>
        public DataSet GetSettlementInfo(string qry)
        {
            return GetDataSet(qry);
        }
        /// <summary>
        /// Reads from v_POSStlmOth with the caller's columns, filter and order.
        /// </summary>
        public DataSet GetPOSSettlementOth(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return GetDataSet("v_POSStlmOth", columnsToFetch, criteria, order);
        }
        /// <summary>
        /// Reads from v_POSStlmSession with the caller's columns, filter and order.
        /// </summary>
        public DataSet GetPOSSettlementSession(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return GetDataSet("v_POSStlmSession", columnsToFetch, criteria, order);
        }

        /// <summary>
        /// Reads from v_PTCBill with the caller's columns, filter and order.
        /// </summary>
        public DataSet GetCashBookCollection(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return GetDataSet("v_PTCBill", columnsToFetch, criteria, order);
        }

        public DataSet GetMOPs(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return GetDataSet("v_MOP", columnsToFetch, criteria, order);
        }

        /// <summary>
        /// Reads the parameter definitions from v_DayStlmParamOTH; Save later reads OthParamId and
        /// Value columns from the othParams table.
        /// </summary>
        public DataSet GetDaySettlementOthParams(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return GetDataSet("v_DayStlmParamOTH", columnsToFetch, criteria, order);
        }

        /// <summary>
        /// Like GetSettlementInfo, runs caller-supplied SQL text as is.
        /// </summary>
        public DataSet GetPOSSessions(string qry)
        {
            return GetDataSet(qry);
        }

        public DataSet GetReasons(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return GetDataSet("v_Reason", columnsToFetch, criteria, order);
        }

        public DataSet GetInvoiceInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return GetDataSet("v_POSBill", columnsToFetch, criteria, order);
        }

        /// <summary>
        /// This method and the next three add no filter of their own, so any restriction to open
        /// documents must come through criteria.
        /// </summary>
        public DataSet GetOpenGRCDocuments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_GRCDoc", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetOpenGRTDocuments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_GRTDoc", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetOpenSTFDocuments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_STFDoc", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetOpenJournalDocuments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_AuditJournal", columnsToFetch, criteria, sortOrder);
        }
        
        /// <summary>
        /// Lists bills dated on the settlement date and modified at or after the load time, from
        /// three bill tables. For example, a bill dated on stlmFor but changed after
        /// settlementLoadedOn is returned, and a bill changed before that time is not.
        /// </summary>
        public DataSet GetBillsAfterLoad(DateTime settlementLoadedOn, DateTime stlmFor)
        {
            string sqlCommand;
            string lastModifiedOnPred = Utilities.CreateSQLDateFilter("LastModifiedOn", ">=", settlementLoadedOn, true);
            string billDatePred = Utilities.CreateSQLDateFilter("BillDate", "=", stlmFor, false);

            // All three SELECTs return billno and LastModifiedOn in the same order, which UNION
            // ALL needs. Rows are not de-duplicated across the tables.
            sqlCommand = "Select billno, LastModifiedOn from POSGVBill where " + billDatePred + " And " +
                    lastModifiedOnPred +
                    " UNION ALL " +
                    "select billno, LastModifiedOn from POSDepRefBill where " + billDatePred + " And " +
                    lastModifiedOnPred +
                    " UNION ALL " +
                     "select billno, LastModifiedOn from PTCBill where " + billDatePred + " And " +
                     lastModifiedOnPred;

            return GetDataSet(sqlCommand);
        }

        /// <summary>
        /// Uses &lt;= so holds left from earlier days appear too, not only those on billDate.
        /// </summary>
        public DataSet GetHeldPOSBills(DateTime billDate)
        {
            string sqlCommand;
            string heldBillDatePred = Utilities.CreateSQLDateFilter("HeldBillDate", "<=", billDate, false);
            sqlCommand = "Select POSBillHoldId, HeldBillDate, TerminalId, TerminalName, NetPayable, NetQty from v_POSBillHold where " + heldBillDatePred;

            return GetDataSet(sqlCommand);
        }

        /// <summary>
        /// Slips on the given date that have no POSBillNo.
        /// </summary>
        public DataSet GetPendingDeliverySlips(DateTime DSDate)
        {
            string sqlCommand;
            string DSDatePred = Utilities.CreateSQLDateFilter("SlipDate", "=", DSDate, false);
            sqlCommand = "Select SlipNo, TerminalId, TerminalName, NetQty, DSNetAmt, StockPointName from v_DeliverySlip where " + DSDatePred + " AND POSBillNo IS NULL";

            return GetDataSet(sqlCommand);
        }

        /// <summary>
        /// Orders on the settlement date whose Status is 'I'; only the id and number are returned.
        /// </summary>
        public DataSet GetIncompletePOSOrders(DateTime stlmFor)
        {
            string sqlCommand;
            string DatePred = Utilities.CreateSQLDateFilter("OrderDate", "=", stlmFor, false);
            sqlCommand = "Select POSOrderId, OrderNo from v_POSOrder where " + DatePred + " and Status = 'I'";

            return GetDataSet(sqlCommand);
        }

        /// <summary>
        /// Advices with status 'O' due on or before the settlement date, with every view column.
        /// </summary>
        public DataSet GetOverdueTransferOrders(DateTime stlmFor)
        {
            string sqlCommand;
            string DatePred = Utilities.CreateSQLDateFilter("DueDate", "<=", stlmFor, false);
            sqlCommand = "Select * from v_GRTAdviceDoc where status = 'O' and " + DatePred;

            return GetDataSet(sqlCommand);
        }

        /// <summary>
        /// Inserts or updates a settlement header and returns its id. Its other-parameter and
        /// session rows are then deleted and inserted again, so the passed othParams and
        /// settledSessions become the complete stored set. Unlike Settle and CloseSession, this
        /// method opens no transaction scope itself.
        /// </summary>
        public int Save(int settlementId, DateTime stlmFor, DateTime? stlmOn, int stlmById, string status, long dataVersion, DataRow[] settledSessions, DataTable othParams, string reasonId,int? footFall,string comment)
        {
            string procedureName;
            DbCommand dbCommand;
            int newSettlementId;

            // Example: settlementId 42 takes the update path and returns 42; 0 or a negative id
            // inserts a row and returns the NewId output.
            if (settlementId > 0)
            {
                newSettlementId = settlementId;
                procedureName = "spPOSStlmUpd";
                dbCommand = POSDB.GetStoredProcCommand(procedureName);
                POSDB.AddInParameter(dbCommand, "POSStlmId", DbType.Int32, settlementId);
                POSDB.AddInParameter(dbCommand, "StlmOn", DbType.DateTime, stlmOn);
                POSDB.AddInParameter(dbCommand, "StlmFor", DbType.DateTime, stlmFor);
                POSDB.AddInParameter(dbCommand, "StlmById", DbType.Int32, stlmById);
                POSDB.AddInParameter(dbCommand, "Status", DbType.String, status);
                POSDB.AddInParameter(dbCommand, "FootFall", DbType.Int32, footFall);
                // ReasonId and Comments pass through ConvertString before binding; Status and
                // FootFall are bound as given.
                POSDB.AddInParameter(dbCommand, "ReasonId", DbType.String, CLRToDBValueConverter.ConvertString(reasonId));
                POSDB.AddInParameter(dbCommand, "Comments", DbType.String, CLRToDBValueConverter.ConvertString(comment));
                // Only the update passes DataVersion; the insert branch sends none.
                POSDB.AddInParameter(dbCommand, "DataVersion", DbType.Int64, dataVersion);
                POSDB.ExecuteNonQuery(dbCommand);
            }
            else
            {
                // The duplicate check runs by settlement date as a separate query before the
                // insert, and it throws before any command runs.
                if (IsSettlementExists(stlmFor))
                    throw new DALException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Settlement_DateAlreadySettled")));
                
                procedureName = "spPOSStlmIns";
                dbCommand = POSDB.GetStoredProcCommand(procedureName);
                POSDB.AddInParameter(dbCommand, "StlmOn", DbType.DateTime, stlmOn);
                POSDB.AddInParameter(dbCommand, "StlmFor", DbType.DateTime, stlmFor);
                POSDB.AddInParameter(dbCommand, "StlmById", DbType.Int32, stlmById);
                POSDB.AddInParameter(dbCommand, "Status", DbType.String, status);
                POSDB.AddInParameter(dbCommand, "FootFall", DbType.Int32, footFall);
                POSDB.AddInParameter(dbCommand, "ReasonId", DbType.String, CLRToDBValueConverter.ConvertString(reasonId));
                POSDB.AddInParameter(dbCommand, "Comments", DbType.String, CLRToDBValueConverter.ConvertString(comment));
                // Receives the id assigned by the insert procedure; 10 is the size given for the
                // parameter.
                POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
                POSDB.ExecuteNonQuery(dbCommand);
                // The value goes through ToString before int.Parse, so any numeric output type
                // works. A DBNull output gives an empty string, and int.Parse then throws.
                newSettlementId = int.Parse(POSDB.GetParameterValue(dbCommand, "NewId").ToString());
            }

            //First delete dayend othparams for the settlement if any
            procedureName = "spPOSStlmOTHDel";
            // This runs for new ids as well as updated ones, so both branches share the same
            // rewrite of child rows.
            dbCommand = POSDB.GetStoredProcCommand(procedureName);
            POSDB.AddInParameter(dbCommand, "POSStlmId", DbType.Int32, newSettlementId);
            POSDB.ExecuteNonQuery(dbCommand);

            //Save the day settlement othparams
            foreach (DataRow othParam in othParams.Rows)
            {
                // Null, DBNull or empty values become "" and the row is skipped, so blank
                // parameters are not stored at all.
                string Value = DBValueToCLRConverter.ToString(othParam["Value"], "");
                if (string.IsNullOrEmpty(Value))
                {
                    continue;
                }
                
                procedureName = "spPOSStlmOthIns";
                dbCommand = POSDB.GetStoredProcCommand(procedureName);
                POSDB.AddInParameter(dbCommand, "POSStlmId", DbType.Int32, newSettlementId);
                // Every parameter row gets the settlement date as its CalendarDate.
                POSDB.AddInParameter(dbCommand, "CalendarDate", DbType.DateTime, stlmFor);
                POSDB.AddInParameter(dbCommand, "DayStlmParamOthId", DbType.String, othParam["OthParamId"]);
                // The raw Value cell is bound, not the converted string.
                POSDB.AddInParameter(dbCommand, "OTHValue", DbType.String, othParam["Value"]);
                POSDB.ExecuteNonQuery(dbCommand);
            }
            
            //First delete sessions for the settlement if any
            procedureName = "spPOSStlmSessionDel";
            // Clears old session links before the loop below re-adds the passed sessions.
            dbCommand = POSDB.GetStoredProcCommand(procedureName);
            POSDB.AddInParameter(dbCommand, "POSStlmId", DbType.Int32, newSettlementId);
            POSDB.ExecuteNonQuery(dbCommand);

            //Save the settled sessions
            foreach (DataRow row in settledSessions)
            {
                procedureName = "spPOSStlmSessionIns";
                dbCommand = POSDB.GetStoredProcCommand(procedureName);
                POSDB.AddInParameter(dbCommand, "POSStlmId", DbType.Int32, newSettlementId);
                // Only the POSSessionId column of each passed row is read.
                POSDB.AddInParameter(dbCommand, "POSSessionId", DbType.Int32, row["POSSessionId"]);
                // Every session row gets the same settled time and user as the header.
                POSDB.AddInParameter(dbCommand, "SettledOn", DbType.DateTime, stlmOn);
                POSDB.AddInParameter(dbCommand, "SettledById", DbType.Int32, stlmById);
                POSDB.ExecuteNonQuery(dbCommand);
            }

            return newSettlementId;
        }

        /// <summary>
        /// Replaces the settlement's detail lines and then marks the header settled, all in one
        /// transaction scope. Lines are numbered through DisplayOrder, with the optional
        /// opening-balance line first. The status update comes last, so it is stored only together
        /// with the new details.
        /// </summary>
        public void Settle(int settlementId, DateTime? stlmOn, int stlmById, long dataVersion, string status, DataTable settlementDetails, decimal _openingBalance, string cashTypeMOPId)
        {
            string sqlCommand; 
            DbCommand dbCommand;
            // DisplayOrder counter. It advances only after an insert, so skipped rows leave no
            // gaps.
            int displayOrder = 1;
            decimal amount = new decimal();

            using (var txScope = TransactionScopeFactory.CreateTransactionScope())
            {
                //First delete settlement detail if any
                sqlCommand = "Delete from POSStlmDetail where POSStlmId = " + settlementId;
                // This delete runs before any insert, so calling Settle again for the same
                // settlement leaves no duplicate lines.
                dbCommand = POSDB.GetSqlStringCommand(sqlCommand);
                POSDB.ExecuteNonQuery(dbCommand);

                // With a cash MOP id, a CashSummary/Opening line with the opening balance takes
                // DisplayOrder 1; without one, detail rows start at 1.
                if (!string.IsNullOrEmpty(cashTypeMOPId))
                {
                    sqlCommand = "spPOSStlmDetailIns";
                    dbCommand = POSDB.GetStoredProcCommand(sqlCommand);
                    POSDB.AddInParameter(dbCommand, "POSStlmId", DbType.Int32, settlementId);
                    POSDB.AddInParameter(dbCommand, "Type", DbType.String, "CashSummary");
                    POSDB.AddInParameter(dbCommand, "SubType", DbType.String, "Opening");
                    POSDB.AddInParameter(dbCommand, "MOPId", DbType.String, cashTypeMOPId);
                    POSDB.AddInParameter(dbCommand, "PTCHeadId", DbType.String, null);
                    POSDB.AddInParameter(dbCommand, "Particulars", DbType.String, "To Balance b/d");
                    POSDB.AddInParameter(dbCommand, "DisplayOrder", DbType.Int32, displayOrder);
                    POSDB.AddInParameter(dbCommand, "Amount", DbType.Decimal, _openingBalance);
                    POSDB.AddInParameter(dbCommand, "ForexAmt", DbType.Decimal, 0);
                    POSDB.ExecuteNonQuery(dbCommand);
                    displayOrder++;
                }

                // Each row must supply the Type, SubType, MOPId, PTCHeadId, Particulars,
                // ReceiptPayment, Amount and ForexAmt columns.
                foreach (DataRow row in settlementDetails.Rows)
                {
                    sqlCommand = "spPOSStlmDetailIns";
                    dbCommand = POSDB.GetStoredProcCommand(sqlCommand);
                    POSDB.AddInParameter(dbCommand, "POSStlmId", DbType.Int32, settlementId);
                    POSDB.AddInParameter(dbCommand, "Type", DbType.String, row["Type"]);
                    POSDB.AddInParameter(dbCommand, "SubType", DbType.String, row["SubType"]);
                    POSDB.AddInParameter(dbCommand, "MOPId", DbType.String, row["MOPId"]);
                    POSDB.AddInParameter(dbCommand, "PTCHeadId", DbType.String, row["PTCHeadId"]);
                    POSDB.AddInParameter(dbCommand, "Particulars", DbType.String, row["Particulars"]);
                    POSDB.AddInParameter(dbCommand, "DisplayOrder", DbType.Int32, displayOrder);

                    // A null or DBNull ReceiptPayment becomes "" and is treated as not a payment.
                    string receiptPayment = DBValueToCLRConverter.ToString(row["ReceiptPayment"], "");

                    // Payments are stored as negative amounts. ReceiptPayment "P" with Amount 250
                    // is saved as -250; any other value keeps the sign, and a missing Amount
                    // becomes 0.
                    if (receiptPayment == "P")
                        amount = (DBValueToCLRConverter.ToDecimal(row["Amount"], 0) * -1);
                    else
                        amount = (DBValueToCLRConverter.ToDecimal(row["Amount"], 0));

                    // Parameters are bound before the zero check, but a skipped command is never
                    // executed.
                    POSDB.AddInParameter(dbCommand, "Amount", DbType.Decimal, amount);
                    POSDB.AddInParameter(dbCommand, "ForexAmt", DbType.Decimal, row["ForexAmt"]);

                    //If the amount is zero, continue to next row
                    if (amount == 0)
                        continue;

                    // Example: with an opening line and rows of 100, 0 and 50, the lines get
                    // DisplayOrder 1, 2 and 3, and the zero row is dropped.
                    POSDB.ExecuteNonQuery(dbCommand);
                    displayOrder++;
                }

                //Update Settlement
                sqlCommand = "spPOSStlmSettle";
                // Same procedure and parameters as UpdateStatus, but run inside the scope so the
                // status changes only with the new details.
                dbCommand = POSDB.GetStoredProcCommand(sqlCommand);
                POSDB.AddInParameter(dbCommand, "POSStlmId", DbType.Int32, settlementId);
                POSDB.AddInParameter(dbCommand, "StlmOn", DbType.DateTime, stlmOn);
                POSDB.AddInParameter(dbCommand, "StlmById", DbType.Int32, stlmById);
                POSDB.AddInParameter(dbCommand, "Status", DbType.String, status);
                POSDB.AddInParameter(dbCommand, "DataVersion", DbType.Int64, dataVersion);
                POSDB.ExecuteNonQuery(dbCommand);

                // Reached only if every command above ran without throwing.
                txScope.Complete();
            }
        }

        /// <summary>
        /// Changes only the header's status, settled time and user; the detail lines are left as
        /// they are and no transaction scope is opened.
        /// </summary>
        public void UpdateStatus(int settlementId, DateTime? stlmOn, int stlmById, long dataVersion, string status)
        {
            string procedureName = "spPOSStlmSettle";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(procedureName);
            POSDB.AddInParameter(dbCommand, "POSStlmId", DbType.Int32, settlementId);
            POSDB.AddInParameter(dbCommand, "StlmOn", DbType.DateTime, stlmOn);
            POSDB.AddInParameter(dbCommand, "StlmById", DbType.Int32, stlmById);
            POSDB.AddInParameter(dbCommand, "Status", DbType.String, status);
            POSDB.AddInParameter(dbCommand, "DataVersion", DbType.Int64, dataVersion);
            POSDB.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Returns the scalar from v_POSBill as a string, with "" as the default when the value is
        /// DBNull.
        /// </summary>
        public string GetBillNo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            object value = GetScalar("v_POSBill", columnsToFetch, criteria, order);
            return DBValueToCLRConverter.ToString(value, "");
        }

        /// <summary>
        /// Closes the session row first, then clears the terminal's current session, both inside
        /// one scope. A failure in either step stops the code before Complete.
        /// </summary>
        public void CloseSession(int terminalId, int sessionId, string startBillNo, string endBillNo, DateTime closedOn, int closedById, int isBlindClose)
        {
            using (var txScope = TransactionScopeFactory.CreateTransactionScope())
            {
                CloseSession(sessionId, startBillNo, endBillNo, closedOn, closedById, isBlindClose);
                UpdateLastClosedPOSSession(terminalId, sessionId);

                txScope.Complete();
            }
        }

        /// <summary>
        /// Private overload that touches only the session row; the public CloseSession calls it
        /// inside its scope.
        /// </summary>
        private void CloseSession(int sessionId, string startBillNo, string endBillNo, DateTime closedOn, int closedById, int isBlindClose)
        {
            string procedureName = "spPOSSessionClose";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(procedureName);
            POSDB.AddInParameter(dbCommand, "POSSessionId", DbType.Int32, sessionId);
            POSDB.AddInParameter(dbCommand, "ClosedOn", DbType.DateTime, closedOn);
            POSDB.AddInParameter(dbCommand, "ClosedById", DbType.Int32, closedById);
            POSDB.AddInParameter(dbCommand, "StartBillNo", DbType.String, startBillNo);
            POSDB.AddInParameter(dbCommand, "EndBillNo", DbType.String, endBillNo);
            POSDB.AddInParameter(dbCommand, "IsBlindClose", DbType.Int32, isBlindClose);
            POSDB.ExecuteNonQuery(dbCommand);
        }

        private void UpdateLastClosedPOSSession(int terminalId, int sessionId)
        {
            // Example: session 17 on terminal 3 sets CurrentPOSSessionId to null and
            // LastClosedPOSSessionId to 17 on the Terminal row with Id 3.
            string sqlCommand = "UPDATE Terminal SET CurrentPOSSessionId = null, LastClosedPOSSessionId = " + sessionId + " WHERE Id = " + terminalId;
            POSDB.ExecuteNonQuery(CommandType.Text, sqlCommand);
        }

        /// <summary>
        /// Returns true when any v_POSStlm row has StlmFor equal to the date, whatever its status.
        /// </summary>
        private bool IsSettlementExists(DateTime stlmFor)
        {
            string stlmForDateString = Utilities.CreateSQLDateString(stlmFor, false);
            DataSet ds = GetDataSet("v_POSStlm", null, new FilterCriteria("StlmFor = " + stlmForDateString), null);
            // Reads Tables[0], so the query must return at least one table.
            return (ds.Tables[0].Rows.Count > 0);
        }

        /// <summary>
        /// Only slips held on exactly the given date, unlike GetHeldPOSBills, which also takes
        /// earlier dates.
        /// </summary>
        public DataSet GetHeldDeliverySlips(DateTime DSDate)
        {
            string sqlCommand;
            string DSDatePred = Utilities.CreateSQLDateFilter("SlipDate", "=", DSDate, false);
            sqlCommand = "Select DeliverySlipHoldId, SlipDate, TerminalId, TerminalName, NetQty, DSNetAmt, StockPointId, StockPointName from v_DeliverySlipHold where " + DSDatePred; 

            return GetDataSet(sqlCommand);
        }

        /// <summary>
        /// Matches EventShortName regardless of case by lower-casing both the column and the bound
        /// value, and returns only tasks with Active = 1. A null EventShortName throws on ToLower.
        /// </summary>
        public DataTable GetStlmSMSTasks(string EventShortName)
        {
            string sqlCommand = "Select * From POSSMSTasks Where LOWER(EventShortName) = @EventShortName And Active = 1";
            DbCommand dbCommand = POSDB.GetSqlStringCommand(sqlCommand);
            POSDB.AddInParameter(dbCommand, "EventShortName", DbType.String, EventShortName.ToLower());
            DataTable retResult = new DataTable();

            retResult = POSDB.ExecuteDataSet(dbCommand).Tables[0];
            return retResult;
        }

        /// <summary>
        /// Runs caller-built SQL and returns only the first table of the result.
        /// </summary>
        public DataTable GetStlmSMSTextAndRecipients(string query)
        {
            DataTable retResult = new DataTable();

            retResult = GetDataSet(query).Tables[0];
            return retResult;
        }

        /// <summary>
        /// All audit rows for one settlement; the integer id is formatted into the SQL text.
        /// </summary>
        public DataSet ViewAuditData(int settlementId) 
        {
            return GetDataSet(string.Format("select * from POSSTLMAUDIT where POSStlmId = {0}", settlementId));
        }
    }
}
