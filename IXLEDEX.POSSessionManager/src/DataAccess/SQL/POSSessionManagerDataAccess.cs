/*
 * Reads and writes point-of-sale session data through the inherited POSDB database handle. Query
 * methods pass a view name, column list, filter and sort to the inherited GetDataSet or GetScalar,
 * while write methods bind parameters to stored procedures or run text SQL. CreateSession and
 * CloseSession keep the Terminal row's CurrentPOSSessionId in step with the session they open or
 * close. SetOpeningAmt and InsertSessionDetails replace a session's Opening or Closing BelroZaMOP
 * entries by deleting and re-inserting them inside a TransactionScope. InsertSessionDetails reads
 * rows with the column names that GetBelroZaMOPDet and GetBelroZaMOPCount produce.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Transactions;
using VeldeBex.Core;
using VeldeBex;
using Microsoft.Practices.EnterpriseLibrary.Data;
namespace IXLEDEX.POSSessionManager.DataAccess.SQL
{
    /// <summary>
    /// Implements IPOSSessionManagerDataAccess on top of DataAccessBaseSQL, which supplies
    /// GetDataSet, GetScalar and the POSDB handle used throughout.
    /// </summary>
    public class POSSessionManagerDataAccess : DataAccessBaseSQL, IPOSSessionManagerDataAccess
    {
        public DataSet GetPOSSettlements(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return GetDataSet("v_POSStlm", columnsToFetch, criteria, order);
        }

        public DataSet GetMOP(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_MOP", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetBelroZaMOP(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
        {
            return GetDataSet("v_BelroZaMOP", columnList, filterCriteria, sortOrder);
        }

        public DataSet GetTerminalInfo(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
        {
            return GetDataSet("v_Terminal", columnList, filterCriteria, sortOrder);
        }

        public DataSet GetPOSSessionInfo(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
        {
            return GetDataSet("v_POSSession", columnList, filterCriteria, sortOrder);
        }

        /// <summary>
        /// Runs the same view query as GetMOP, so both return identically shaped results for the
        /// same arguments.
        /// </summary>
        public DataSet GetMOPInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_MOP", columnsToFetch, criteria, sortOrder);
        }
        /// <summary>
        /// Runs the same view query as GetBelroZaMOP. InsertSessionDetails calls it to find the ids
        /// of a session's existing Closing entries before deleting them.
        /// </summary>
        public DataSet GetPayMOPClosedSession(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_BelroZaMOP", columns, criteria, sortOrder);
        }

        /// <summary>
        /// Returns the count rows of every Closing entry of the session, found through the subquery
        /// on v_POSPaymop. The aliases Denomination, Quantity and Amount are the column names
        /// InsertSessionDetails reads from its count table, so this output can be edited and passed
        /// back unchanged.
        /// </summary>
        public DataSet GetBelroZaMOPCount(int posSessionId)
        {
            return GetDataSet("Select MOPId,BelroZaMOPId, PerUnitValue as Denomination,NoOfUnit as Quantity,CountAmount as Amount, Remarks from v_BelroZaMOPCount where BelroZaMOPId in (select BelroZaMOPId from v_POSPaymop where POSSessionId = " + posSessionId + " and Source = 'Closing')");
        }

        /// <summary>
        /// Lists every active method of type CSH, GVH or VCH that does not allow negative tender,
        /// whether or not it has a closing entry. Because this is a left join, methods with no
        /// entry come back with null Amount and null BelroZaMOPId. The session and source filters
        /// sit in the join condition so that those unmatched methods still appear.
        /// </summary>
        public DataSet GetBelroZaMOPDet(int posSessionId)
        {
            // The aliases MOPName, Amount and BelroZaMOPId match the names InsertSessionDetails
            // reads from each row of its first table. A null Amount from an unmatched MOP is later
            // stored as 0.00 there.
            return GetDataSet("select * from (" +
                              "select m.MOPId, m.Name MOPName, m.ShortCode, " +
                              "m.Type, m.AllowNegativeTender, m.CurrencyId, m.DisplayOrder, m.IsCountApplicable, pm.Amount Amount, pm.Id BelroZaMOPId, m.IsExtinct from MOP m " +
                              "left outer join BelroZaMOP pm on m.MOPId = pm.MOPId " +
                              "and m.IsExtinct = 0 " +
                              "and pm.POSSessionId = " + posSessionId + " " +
                              "and pm.Source = 'Closing') pospaymopdet " +
                              " where pospaymopdet.Type" +
                              " in('CSH','GVH','VCH') and pospaymopdet.AllowNegativeTender = 0 and pospaymopdet.IsExtinct = 0 order by pospaymopdet.DisplayOrder ");
        }

        /// <summary>
        /// Opens a session for a terminal and returns the new session id taken from the procedure's
        /// NewId output parameter.
        /// </summary>
        public int CreateSession(int terminalId, string status, DateTime openOn, int openById)
        {
            int sessionId = 0;
            using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
            {
                string cmdText = "spPOSSessionOpen";
                DbCommand sqlCommand = POSDB.GetStoredProcCommand(cmdText);
                POSDB.AddInParameter(sqlCommand, "TerminalId", DbType.Int32,terminalId);
                POSDB.AddInParameter(sqlCommand, "OpenOn", DbType.DateTime, openOn);
                POSDB.AddInParameter(sqlCommand, "OpenById", DbType.Int32, openById);
                POSDB.AddOutParameter(sqlCommand, "NewId", DbType.Int32, 10);
                POSDB.ExecuteNonQuery(sqlCommand);
                // The output value is read only after ExecuteNonQuery has run, since the parameter
                // is filled by the procedure call.
                sessionId = Convert.ToInt32(POSDB.GetParameterValue(sqlCommand, "NewId"));
                // Points the terminal at the new session inside the same scope. If this update
                // throws, Complete is never reached and disposing the scope rolls the session
                // insert back as well.
                UpdateNewSessionInTerminal(terminalId, sessionId);
                scope.Complete();
            }

            return sessionId;
        }

        /// <summary>
        /// Adds a terminal row through spTerminalIns. Both string arguments go through
        /// ConvertString before binding, and the values are bound to the procedure in the parameter
        /// order shown.
        /// </summary>
        public void InsertCurrentTerminal(string terminalName, string initial, int isActive, DateTime createdOn, int createdById)
        {
            string cmdName = "spTerminalIns";
            DbCommand sqlCommand = POSDB.GetStoredProcCommand(cmdName);
            POSDB.AddInParameter(sqlCommand, "TerminalName", DbType.String, CLRToDBValueConverter.ConvertString(terminalName));
            POSDB.AddInParameter(sqlCommand, "Initial", DbType.String, CLRToDBValueConverter.ConvertString(initial));
            POSDB.AddInParameter(sqlCommand, "IsActive", DbType.Int32, isActive);
            POSDB.AddInParameter(sqlCommand, "CreatedById", DbType.Int32, createdById);
            POSDB.AddInParameter(sqlCommand, "CreatedOn", DbType.DateTime, createdOn);
            POSDB.AddOutParameter(sqlCommand, "NewId", DbType.Int32, 10);
            POSDB.ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// Returns the first value of the v_POSBill query as a string, with an empty string passed
        /// as the converter's default for the result.
        /// </summary>
        public string GetBillNo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            object scalarResult = GetScalar("v_POSBill", columnsToFetch, criteria, order);

            return DBValueToCLRConverter.ToString(scalarResult, "");
        }

        /// <summary>
        /// Closes the session and then clears the terminal's CurrentPOSSessionId while recording it
        /// as LastClosedPOSSessionId. The scope makes the two writes commit together. If either
        /// throws, neither is kept.
        /// </summary>
        public void CloseSession(int terminalId, int sessionId, string startBillNo, string endBillNo, DateTime closedOn, int closedById,int isBlindClose)
        {
            using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
            {
                CloseSession(sessionId, startBillNo, endBillNo, closedOn, closedById,isBlindClose);
                UpdateLastClosedPOSSession(terminalId, sessionId);
                scope.Complete();
            }
        }

        /// <summary>
        /// Only the public CloseSession calls this, and always inside its transaction scope. It
        /// passes the bill range and the blind-close flag straight to spPOSSessionClose.
        /// </summary>
        private void CloseSession(int sessionId, string startBillNo, string endBillNo, DateTime closedOn, int closedById,int isBlindClose)
        {
            string cmdName = "spPOSSessionClose";
            DbCommand sqlCommand = POSDB.GetStoredProcCommand(cmdName);
            POSDB.AddInParameter(sqlCommand, "POSSessionId", DbType.Int32, sessionId);
            POSDB.AddInParameter(sqlCommand, "ClosedOn", DbType.DateTime, closedOn);
            POSDB.AddInParameter(sqlCommand, "ClosedById", DbType.Int32, closedById);
            POSDB.AddInParameter(sqlCommand, "StartBillNo", DbType.String, startBillNo);
            POSDB.AddInParameter(sqlCommand, "EndBillNo", DbType.String, endBillNo);
            POSDB.AddInParameter(sqlCommand, "IsBlindClose", DbType.Int32, isBlindClose);
            POSDB.ExecuteNonQuery(sqlCommand);
        }

     
        /// <summary>
        /// Replaces the session's Opening entry with one entry for the base-currency cash MOP
        /// carrying openingAmt. A null openingAmt is bound as is. Because existing Opening rows are
        /// deleted first, repeated calls leave a single entry rather than adding more.
        /// </summary>
        public void SetOpeningAmt(int currentSessionId, decimal? openingAmt)
        {            
            // The MOP lookup runs before the scope opens. If no row matches, Rows[0] throws and
            // nothing is written.
            DataSet dsMOP = this.GetMOP(null, new FilterCriteria("Type = 'CSH' and IsBaseCurrency = 1"), null);

            string mopId = DBValueToCLRConverter.ToString(dsMOP.Tables[0].Rows[0]["MOPId"], "");
            string mopDesc = DBValueToCLRConverter.ToString(dsMOP.Tables[0].Rows[0]["MOPName"], "");
            string mopShortCode = DBValueToCLRConverter.ToString(dsMOP.Tables[0].Rows[0]["ShortCode"], "");
            string mopType = DBValueToCLRConverter.ToString(dsMOP.Tables[0].Rows[0]["Type"], "");
            string currencyId = DBValueToCLRConverter.ToString(dsMOP.Tables[0].Rows[0]["CurrencyId"], "");
            int displayOrder = DBValueToCLRConverter.ToInt(dsMOP.Tables[0].Rows[0]["DisplayOrder"], 0);

            string source = "Opening";
            DateTime entryDate = VeldeBex.AppContext.CurrentDate;

            using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
            {
                string cmdName = "spBelroZaMOPDel";
                DbCommand sqlCommand = POSDB.GetStoredProcCommand(cmdName);
                // A null EntryId with the session id and Source removes every Opening entry of the
                // session, not just one.
                POSDB.AddInParameter(sqlCommand, "EntryId", DbType.Int32, null);
                POSDB.AddInParameter(sqlCommand, "POSSessionId", DbType.Int32, currentSessionId);
                POSDB.AddInParameter(sqlCommand, "Source", DbType.String, source);
                POSDB.ExecuteNonQuery(sqlCommand);

                cmdName = "spBelroZaMOPIns";
                sqlCommand = POSDB.GetStoredProcCommand(cmdName);
                POSDB.AddInParameter(sqlCommand, "POSSessionId", DbType.Int32, currentSessionId);
                POSDB.AddInParameter(sqlCommand, "Source", DbType.String, source);
                POSDB.AddInParameter(sqlCommand, "EntryId", DbType.Int32, null);
                POSDB.AddInParameter(sqlCommand, "EntryDate", DbType.DateTime, entryDate);
                POSDB.AddInParameter(sqlCommand, "EntryNo", DbType.String, null);
                POSDB.AddInParameter(sqlCommand, "MOPId", DbType.Int32, mopId);
                POSDB.AddInParameter(sqlCommand, "MOPDesc", DbType.String, mopDesc);
                POSDB.AddInParameter(sqlCommand, "MOPShortCode", DbType.String, mopShortCode);
                POSDB.AddInParameter(sqlCommand, "MOPType", DbType.String, mopType);
                POSDB.AddInParameter(sqlCommand, "CurrencyId", DbType.String, currencyId);
                POSDB.AddInParameter(sqlCommand, "DisplayOrder", DbType.Int32, displayOrder);
                POSDB.AddInParameter(sqlCommand, "Amount", DbType.Decimal, openingAmt);
                // The opening entry always stores IsCountApplicable as 0, so no count rows are
                // expected for it.
                POSDB.AddInParameter(sqlCommand, "IsCountApplicable", DbType.Int32, 0);
                POSDB.AddOutParameter(sqlCommand, "NewId", DbType.Int32, 10);
                POSDB.ExecuteNonQuery(sqlCommand);

                scope.Complete();
            }
        }

        /// <summary>
        /// Sends the closing amount, null included, to spUpdateSessionClosingAmt in a single call
        /// with no transaction scope of its own.
        /// </summary>
        public void SetClosingAmt(int currentSessionId, decimal? closingAmt)
        {
            string cmdName = "spUpdateSessionClosingAmt";
            DbCommand sqlCommand = POSDB.GetStoredProcCommand(cmdName);
            POSDB.AddInParameter(sqlCommand, "POSSessionId", DbType.Int32, currentSessionId);
            POSDB.AddInParameter(sqlCommand, "ClosingAmt", DbType.Decimal, closingAmt);
            POSDB.ExecuteNonQuery(sqlCommand);
        }

        /// <summary>
        /// Called only from CloseSession. It empties CurrentPOSSessionId so the terminal no longer
        /// shows an open session.
        /// </summary>
        private void UpdateLastClosedPOSSession(int terminalId, int sessionId)
        {
            string strQuery =
                @"UPDATE Terminal SET CurrentPOSSessionId = null, LastClosedPOSSessionId = " + sessionId + " WHERE Id = " + terminalId;
            POSDB.ExecuteNonQuery(CommandType.Text, strQuery);
        }

        /// <summary>
        /// Called only from CreateSession, after the new session id is known.
        /// </summary>
        private void UpdateNewSessionInTerminal(int terminalId, int sessionId)
        {
            string strQuery =
                @"UPDATE Terminal SET CurrentPOSSessionId = " + sessionId + " WHERE Id = " + terminalId;
            POSDB.ExecuteNonQuery(CommandType.Text, strQuery);
        }

        /// <summary>
        /// Reads the flag from the first base-cash MOP row, and throws if there is none. It returns
        /// true only when the flag converts to 0, and a null flag falls back to 0, which also gives
        /// true.
        /// </summary>
        public bool IsCountApplicable()
        {
            DataSet dsMOP = this.GetMOP(null, new FilterCriteria("Type = 'CSH' and IsBaseCurrency = 1"), null);

            int countApp = DBValueToCLRConverter.ToInt(dsMOP.Tables[0].Rows[0]["IsCountApplicable"], 0);
            if (countApp == 0)
                return true;
            else
                return false;
        }

       

        /// <summary>
        /// Rewrites the session's Closing entries from dtpospaymop and, for MOPs with
        /// IsCountApplicable = 1, their count rows from dtpospaymopcount. success is set to true
        /// only after every write has run. An exception leaves it false and the scope uncommitted.
        /// </summary>
        public void InsertSessionDetails(int possessionId, DataTable dtpospaymop, DataTable dtpospaymopcount, out bool success)
        {
            string cmdName;
            DbCommand sqlCommand;
            int getNewId;

            string source = "Closing";
            DateTime entryDate = VeldeBex.AppContext.CurrentDate;

            success = false;
            using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
            {
                // The existing closing entries must be read before spBelroZaMOPDel runs, since
                // their ids are needed to delete the child count rows first. Deleting the parents
                // first would lose those ids and leave the counts behind.
                DataTable dtPayMop = this.GetPayMOPClosedSession(null, new FilterCriteria("Source = 'Closing' and POSSessionId = " + possessionId), null).Tables[0];

                foreach (DataRow dr in dtPayMop.Rows)
                {
                    int belroZaMopId = DBValueToCLRConverter.ToInt(dr["BelroZaMOPId"], 0);
                    // Each child count row is removed by its parent entry id. With no existing
                    // Closing entries the loop does nothing.
                    POSDB.ExecuteNonQuery(CommandType.Text, string.Format("Delete from BelroZaMOPCount where BelroZaMOPId = " + belroZaMopId));
                }

                cmdName = "spBelroZaMOPDel";
                sqlCommand = POSDB.GetStoredProcCommand(cmdName);
                POSDB.AddInParameter(sqlCommand, "EntryId", DbType.Int32, null);
                POSDB.AddInParameter(sqlCommand, "POSSessionId", DbType.Int32, possessionId);
                POSDB.AddInParameter(sqlCommand, "Source", DbType.String, source);
                POSDB.ExecuteNonQuery(sqlCommand);



                // Each row inserts one new entry. Amount, DisplayOrder and IsCountApplicable fall
                // back to 0 when null, so MOPs that had no earlier entry are stored with amount
                // 0.00.
                foreach (DataRow dr in dtpospaymop.Rows)
                {

                    string mopId = DBValueToCLRConverter.ToString(dr["MOPId"], "");
                    string mopDesc = DBValueToCLRConverter.ToString(dr["MOPName"], "");
                    string mopShortCode = DBValueToCLRConverter.ToString(dr["ShortCode"], "");
                    string mopType = DBValueToCLRConverter.ToString(dr["Type"], "");
                    string currencyId = DBValueToCLRConverter.ToString(dr["CurrencyId"], "");
                    int displayOrder = DBValueToCLRConverter.ToInt(dr["DisplayOrder"], 0);
                    decimal amount = DBValueToCLRConverter.ToDecimal(dr["Amount"], 0.00m);
                    int isCountApp = DBValueToCLRConverter.ToInt(dr["IsCountApplicable"], 0);
                    int belroZaMopId = DBValueToCLRConverter.ToInt(dr["BelroZaMOPId"], 0);


                    cmdName = "spBelroZaMOPIns";
                    sqlCommand = POSDB.GetStoredProcCommand(cmdName);
                    POSDB.AddInParameter(sqlCommand, "POSSessionId", DbType.Int32, possessionId);
                    POSDB.AddInParameter(sqlCommand, "Source", DbType.String, source);
                    POSDB.AddInParameter(sqlCommand, "EntryId", DbType.Int32, null);
                    POSDB.AddInParameter(sqlCommand, "EntryDate", DbType.DateTime, entryDate);
                    POSDB.AddInParameter(sqlCommand, "EntryNo", DbType.String, null);
                    POSDB.AddInParameter(sqlCommand, "MOPId", DbType.Int32, mopId);
                    POSDB.AddInParameter(sqlCommand, "MOPDesc", DbType.String, mopDesc);
                    POSDB.AddInParameter(sqlCommand, "MOPShortCode", DbType.String, mopShortCode);
                    POSDB.AddInParameter(sqlCommand, "MOPType", DbType.String, mopType);
                    POSDB.AddInParameter(sqlCommand, "CurrencyId", DbType.String, currencyId);
                    POSDB.AddInParameter(sqlCommand, "DisplayOrder", DbType.Int32, displayOrder);
                    POSDB.AddInParameter(sqlCommand, "Amount", DbType.Decimal, amount);
                    POSDB.AddInParameter(sqlCommand, "IsCountApplicable", DbType.Int32, isCountApp);
                    POSDB.AddOutParameter(sqlCommand, "NewId", DbType.Int32, 10);
                    POSDB.ExecuteNonQuery(sqlCommand);
                    // The new entry id links the count rows below to this entry. The old
                    // BelroZaMOPId in the row is not reused because that entry has just been
                    // deleted.
                    getNewId = Int32.Parse(POSDB.GetParameterValue(sqlCommand, "NewId").ToString());

                    int countApp = DBValueToCLRConverter.ToInt(dr["IsCountApplicable"], 0);
                    // Count rows are written only when the MOP row's flag is exactly 1. A null or
                    // absent count table is skipped without error.
                    if (countApp == 1)
                    {
                        if (dtpospaymopcount != null)
                        {
                            if (dtpospaymopcount.Rows.Count > 0)
                            {
                                // Picks this MOP's count rows by comparing MOPId as a quoted
                                // string value. For example, MOPId 3 with count rows of
                                // denominations 100 and 0 yields both rows here, but only the 100
                                // row is inserted.
                                DataRow[] mopCounts = dtpospaymopcount.Select("MOPId = '" + dr["MOPId"] + "'", "MOPId");
                                foreach (DataRow dr1 in mopCounts)
                                {
                                    // Count rows with a zero or null Denomination are skipped. The
                                    // converter maps null to 0.00, so both cases leave the row
                                    // out.
                                    if (DBValueToCLRConverter.ToDecimal(dr1["Denomination"], 0.00m) == 0.00m)
                                    {
                                        continue;
                                    }
                                    cmdName = "spBelroZaMOPCountIns";
                                    sqlCommand = POSDB.GetStoredProcCommand(cmdName);
                                    POSDB.AddInParameter(sqlCommand, "BelroZaMOPId", DbType.Int32, getNewId);
                                    POSDB.AddInParameter(sqlCommand, "POSSessionId", DbType.String, possessionId);
                                    POSDB.AddInParameter(sqlCommand, "PerUnitValue", DbType.Decimal, dr1["Denomination"]);
                                    POSDB.AddInParameter(sqlCommand, "NoOfUnit", DbType.Int32, dr1["Quantity"]);
                                    POSDB.AddInParameter(sqlCommand, "Remarks", DbType.String, dr1["Remarks"]);
                                    POSDB.AddInParameter(sqlCommand, "CountAmount", DbType.Decimal, dr1["Amount"]);
                                    POSDB.ExecuteNonQuery(sqlCommand);
                                }
                            }
                        }

                    }
                }
                success = true;
                scope.Complete();
            }
        }

    }
}
