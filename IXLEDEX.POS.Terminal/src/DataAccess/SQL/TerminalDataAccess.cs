/*
 * Terminal-side data access for POS sessions, terminals, bills, modes of payment and display
 * settings. The read methods pass a view or table name, a column list, a filter and a sort order
 * to the base GetDataSet or GetScalar. The write methods build stored-procedure or parameterized
 * text commands on POSDB. Across a session's lifetime, CreateSession opens the session and marks
 * it as the terminal's current one. SetOpeningAmt records the opening cash entry, SetClosingAmt
 * stores the counted closing figure, and CloseSession closes the session and moves its id to the
 * terminal's last-closed column. The private Get…Amt helpers each return one per-session total,
 * which UpdateOverShortAmt combines into the over/short figure.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Transactions;
using Microsoft.Practices.EnterpriseLibrary.Data;

using VeldeBex;
using VeldeBex.Core;

namespace IXLEDEX.POS.Terminal.DataAccess.SQL
{
    public partial class TerminalDataAccess : DataAccessBaseSQL, ITerminalDataAccess
    {
        #region Get Methods

        /// <summary>
        /// POSSessionInfo.Get calls this with a filter on a single POSSessionId and reads only the
        /// first row.
        /// </summary>
        public DataSet GetPOSSessionInfo(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
        {
            return base.GetDataSet("v_POSSession", columnList, filterCriteria, sortOrder);
        }

        public DataSet GetStockPointInfo(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
        {
            return base.GetDataSet("v_StockPoint", columnList, filterCriteria, sortOrder);
        }

        public DataSet GetTerminalInfo(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
        {
            return base.GetDataSet("v_Terminal", columnList, filterCriteria, sortOrder);
        }

        #region GetTerminalInfo

        /// <summary>
        /// A null column list fetches every column of TerminalVFDSetting for the given terminal.
        /// </summary>
        public DataSet GetTerminalVFDSetting(int terminalId)
        {
            return base.GetDataSet("TerminalVFDSetting", null, new FilterCriteria("TerminalId = " + terminalId), null);
        }

        #endregion

        #region BillHold

        /// <summary>
        /// Fetches every matching held-bill row and counts them on the client. When nothing
        /// matches, the count is 0.
        /// </summary>
        public int GetNoOfBillsOnHold(FilterCriteria criteria)
        {
            return this.GetDataSet("v_POSBillHold", null, criteria, null).Tables[0].Rows.Count;
        }

        #endregion

        public DataSet GetUserInfo(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
        {
            return base.GetDataSet("v_AppUser", columnList, filterCriteria, sortOrder);
        }


        /// <summary>
        /// Returns the tender, balance and amount columns, in base currency, for one session's bill
        /// payments.
        /// </summary>
        private DataSet GetPOSBillMOP(int sessionId)
        {
            return base.GetDataSet("v_POSBillMOP", new ColumnList("BaseTender", "BaseBalance", "BaseAmt"), new FilterCriteria("POSSessionId= " + sessionId), null);
        }

        public DataSet GetPOSSettlements(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return base.GetDataSet("v_POSStlm", columnsToFetch, criteria, order);
        }

        /// <summary>
        /// Reads a single value through GetScalar and turns the raw database value into a string
        /// with DBValueToCLRConverter.
        /// </summary>
        public string GetBillNo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            object billNo = this.GetScalar("v_POSBill", columnsToFetch, criteria, order);

            return DBValueToCLRConverter.ToString(billNo);
        }

        #endregion

        /// <summary>
        /// Returns every column of v_Terminal for one terminal. GetTerminalInfo reads the same
        /// view.
        /// </summary>
        public DataSet GetPlutusInformationInCurrentTerminal(int terminalId)
        {
            return base.GetDataSet("v_Terminal", null, new FilterCriteria("TerminalId = " + terminalId), null);
        }

        public DataSet GetMOP(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return base.GetDataSet("v_MOP", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetBelroZaMOP(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
        {
            return base.GetDataSet("v_BelroZaMOP", columnList, filterCriteria, sortOrder);
        }

        /// <summary>
        /// Picks the cash mode of payment flagged as base currency and copies the first matching
        /// row's id, name, short code, type, currency and display order into the entry. At least
        /// one such row must exist: with none, Rows[0] throws before anything is written.
        /// </summary>
        public void SetOpeningAmt(int currentSessionId, decimal? openingAmt)
        {
            DataSet ds = GetMOP(null, new FilterCriteria("Type = 'CSH' and IsBaseCurrency = 1"), null);

            string opMopId = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["MOPId"]);
            string opMopName = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["MOPName"]);
            string opMopCode = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["ShortCode"]);
            string opMopType = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["Type"]);
            string opMopCurrencyId = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["CurrencyId"]);
            int opMopOrder = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["DisplayOrder"]);
            // Both procedures receive the same session id, the same Source and a null EntryId. A
            // repeated call therefore targets the same entries as the first call did.
            string source = "Opening";

            DateTime dateTime = VeldeBex.AppContext.CurrentDate;

            // The delete and the insert share one TransactionScope. If the insert throws, Complete
            // is never reached and the delete is rolled back, so the session keeps its earlier
            // opening entry instead of being left with none.
            using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
            {
                //To Delete from PayMOP if any previous data is there for this session
                string prcName = "spBelroZaMOPDel";
                DbCommand dbCmd = POSDB.GetStoredProcCommand(prcName);

                POSDB.AddInParameter(dbCmd, "EntryId", DbType.Int32, null);
                POSDB.AddInParameter(dbCmd, "POSSessionId", DbType.Int32, currentSessionId);
                POSDB.AddInParameter(dbCmd, "Source", DbType.String, source);

                POSDB.ExecuteNonQuery(dbCmd);

                //To Insert/Update into PayMOP
                prcName = "spBelroZaMOPIns";
                dbCmd = POSDB.GetStoredProcCommand(prcName);

                POSDB.AddInParameter(dbCmd, "POSSessionId", DbType.Int32, currentSessionId);
                POSDB.AddInParameter(dbCmd, "Source", DbType.String, source);
                POSDB.AddInParameter(dbCmd, "EntryId", DbType.Int32, null);

                POSDB.AddInParameter(dbCmd, "EntryDate", DbType.DateTime, dateTime);
                POSDB.AddInParameter(dbCmd, "EntryNo", DbType.String, null);
                POSDB.AddInParameter(dbCmd, "MOPId", DbType.Int32, opMopId);
                POSDB.AddInParameter(dbCmd, "MOPDesc", DbType.String, opMopName);
                POSDB.AddInParameter(dbCmd, "MOPShortCode", DbType.String, opMopCode);
                POSDB.AddInParameter(dbCmd, "MOPType", DbType.String, opMopType);
                POSDB.AddInParameter(dbCmd, "CurrencyId", DbType.String, opMopCurrencyId);

                POSDB.AddInParameter(dbCmd, "DisplayOrder", DbType.Int32, opMopOrder);
                // The nullable amount is passed through unchanged. IsCountApplicable is always
                // sent as 0 from here.
                POSDB.AddInParameter(dbCmd, "Amount", DbType.Decimal, openingAmt);
                POSDB.AddInParameter(dbCmd, "IsCountApplicable", DbType.Int32, 0);

                // The NewId output is registered, but its value is not read in this method.
                POSDB.AddOutParameter(dbCmd, "NewId", DbType.Int32, 10);

                POSDB.ExecuteNonQuery(dbCmd);

                scope.Complete();
            }//End of using Transaction Scope
        }

        /// <summary>
        /// Unlike SetOpeningAmt, this is a single procedure call with no transaction scope and no
        /// mode-of-payment entry.
        /// </summary>
        public void SetClosingAmt(int currentSessionId, decimal? closingAmt)
        {
            string prcName = "spUpdateSessionClosingAmt";
            DbCommand dbCmd = POSDB.GetStoredProcCommand(prcName);

            POSDB.AddInParameter(dbCmd, "POSSessionId", DbType.Int32, currentSessionId);
            POSDB.AddInParameter(dbCmd, "ClosingAmt", DbType.Decimal, closingAmt);

            POSDB.ExecuteNonQuery(dbCmd);
        }

        /// <summary>
        /// Closes the session first, then clears it from the terminal, inside one transaction.
        /// Either both changes are committed or neither is.
        /// </summary>
        public void CloseSession(int terminalId, int sessionId, string startBillNo, string endBillNo, DateTime closedOn, int closedById, int isBlindClose)
        {
            using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
            {
                CloseSession(sessionId, startBillNo, endBillNo, closedOn, closedById, isBlindClose);
                UpdateLastClosedPOSSession(terminalId, sessionId);

                scope.Complete();
            }//End of using Transaction Scope
        }

        /// <summary>
        /// The name and initial pass through CLRToDBValueConverter.ConvertString before binding.
        /// The new id comes back in NewId but is not returned to the caller.
        /// </summary>
        public void InsertCurrentTerminal(string terminalName, string initial, int isActive, System.DateTime createdOn, int createdById)
        {
            string prcName = "spTerminalIns";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(prcName);

            POSDB.AddInParameter(dbCommand, "TerminalName", DbType.String, CLRToDBValueConverter.ConvertString(terminalName));
            POSDB.AddInParameter(dbCommand, "Initial", DbType.String, CLRToDBValueConverter.ConvertString(initial));
            POSDB.AddInParameter(dbCommand, "IsActive", DbType.Int32, isActive);
            POSDB.AddInParameter(dbCommand, "CreatedById", DbType.Int32, createdById);
            POSDB.AddInParameter(dbCommand, "CreatedOn", DbType.DateTime, createdOn);
            POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);

            POSDB.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Opens the session and points the terminal at it, all in one transaction. If the terminal
        /// update fails, the new session row is rolled back too. The returned value is the id the
        /// procedure reports in NewId.
        /// </summary>
        public int CreateSession(int terminalId, string status, DateTime openOn, int openById)
        {
            int sessionId = 0;

            using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
            {
                string prcName = "spPOSSessionOpen";
                DbCommand dbCommand = POSDB.GetStoredProcCommand(prcName);

                POSDB.AddInParameter(dbCommand, "TerminalId", DbType.Int32, terminalId);
                POSDB.AddInParameter(dbCommand, "OpenOn", DbType.DateTime, openOn);
                POSDB.AddInParameter(dbCommand, "OpenById", DbType.Int32, openById);
                POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);

                POSDB.ExecuteNonQuery(dbCommand);

                // The output parameter is read after ExecuteNonQuery, because it holds the
                // procedure's value only once the command has run.
                sessionId = Convert.ToInt32(POSDB.GetParameterValue(dbCommand, "NewId"));

                UpdateNewSessionInTerminal(terminalId, sessionId);

                scope.Complete();
            }//End of using Transaction Scope

            return sessionId;
        }

        /// <summary>
        /// Has no transaction of its own. The public CloseSession overload wraps it together with
        /// the terminal update.
        /// </summary>
        private void CloseSession(int sessionId, string startBillNo, string endBillNo, DateTime closedOn, int closedById, int isBlindClose)
        {
            //To Close the Session
            string prcName = "spPOSSessionClose";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(prcName);

            POSDB.AddInParameter(dbCommand, "POSSessionId", DbType.Int32, sessionId);
            POSDB.AddInParameter(dbCommand, "ClosedOn", DbType.DateTime, closedOn);
            POSDB.AddInParameter(dbCommand, "ClosedById", DbType.Int32, closedById);
            POSDB.AddInParameter(dbCommand, "StartBillNo", DbType.String, startBillNo);
            POSDB.AddInParameter(dbCommand, "EndBillNo", DbType.String, endBillNo);
            POSDB.AddInParameter(dbCommand, "IsBlindClose", DbType.Int32, isBlindClose);

            POSDB.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Clears CurrentPOSSessionId and sets LastClosedPOSSessionId in a single UPDATE, so both
        /// columns change together. The ids are bound as parameters.
        /// </summary>
        private void UpdateLastClosedPOSSession(int terminalId, int sessionId)
        {
            //To Update the CurrentPosSession with Null at the Terminal
            string queryStr = "UPDATE Terminal SET CurrentPOSSessionId = null, " +
                              "LastClosedPOSSessionId = @SessionId WHERE Id = @TerminalId";

            DbCommand dbCommand = POSDB.GetSqlStringCommand(queryStr);
            POSDB.AddInParameter(dbCommand, "SessionId", DbType.Int32, sessionId);
            POSDB.AddInParameter(dbCommand, "TerminalId", DbType.Int32, terminalId);

            POSDB.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Sets only CurrentPOSSessionId. LastClosedPOSSessionId keeps its earlier value.
        /// </summary>
        private void UpdateNewSessionInTerminal(int terminalId, int sessionId)
        {
            //To Update the CurrentPosSession with the new POSSessionId added
            string queryString = "UPDATE Terminal SET CurrentPOSSessionId = @SessionId" +
                                 " WHERE Id = @TerminalId";
            DbCommand dbCommand = this.POSDB.GetSqlStringCommand(queryString);
            this.POSDB.AddInParameter(dbCommand, "SessionId", DbType.Int32, sessionId);
            this.POSDB.AddInParameter(dbCommand, "TerminalId", DbType.Int32, terminalId);
            this.POSDB.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Returns a plain decimal, whereas POSSessionInfo holds the same column as a nullable
        /// decimal.
        /// </summary>
        private decimal GetOpeningAmt(int sessionId)
        {
            object openingAmt = this.GetScalar("v_POSSession", new ColumnList("OpeningAmt"),
                                               new FilterCriteria("POSSessionId=" + sessionId), null);

            return DBValueToCLRConverter.ToDecimal(openingAmt);
        }

        private decimal GetClosingAmt(int sessionId)
        {
            object closingAmt = this.GetScalar("v_POSSession", new ColumnList("ClosingAmt"),
                                               new FilterCriteria("POSSessionId=" + sessionId), null);

            return DBValueToCLRConverter.ToDecimal(closingAmt);
        }

        /// <summary>
        /// Computes expected cash minus counted cash. Expected cash is opening plus tendered, less
        /// balance, refunds and payouts; counted cash is the closing amount. Example: opening 100,
        /// tender 500, balance 50, refund 20, payout 30, closing 490 gives (100+500−50) −
        /// (20+30+490) = 550 − 540 = 10. The result is positive when the counted closing amount is
        /// below the expected drawer total, and negative when it is above.
        /// </summary>
        private void UpdateOverShortAmt(int sessionId)
        {
            decimal openingAmt = GetOpeningAmt(sessionId);
            decimal closingAmt = GetClosingAmt(sessionId);
            decimal tenderAmt = GetTenderAmt(sessionId);
            decimal balanceAmt = GetBalanceAmt(sessionId);
            decimal refundAmt = GetRefundAmt(sessionId);
            decimal payoutAmt = GetPayoutAmt(sessionId);

            decimal overShort = (openingAmt + tenderAmt - balanceAmt) - (refundAmt + payoutAmt + closingAmt);

            //To Update the OverShort Amount
            string queryStr = "UPDATE POSSession SET  overShortAmt = @OverShortAmt WHERE Id = @SessionId";

            DbCommand dbCommand = POSDB.GetSqlStringCommand(queryStr);
            POSDB.AddInParameter(dbCommand, "OverShortAmt", DbType.Decimal, overShort);
            POSDB.AddInParameter(dbCommand, "SessionId", DbType.Int32, sessionId);

            POSDB.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Sums BaseTender over every payment row of the session, with no condition on the tender
        /// value.
        /// </summary>
        private decimal GetTenderAmt(int sessionId)
        {
            object billTenderAmt = this.GetScalar("v_POSBillMop", new ColumnList("Sum(BaseTender)"),
                                                  new FilterCriteria("POSSessionId=" + sessionId), null);

            return DBValueToCLRConverter.ToDecimal(billTenderAmt);
        }

        /// <summary>
        /// GetBalanceAmt and GetRefundAmt both sum BaseBalance but split the rows on BaseTender.
        /// Rows above zero count here, rows at exactly zero count as refunds, so no row is counted
        /// twice. Rows with a negative BaseTender fall into neither sum.
        /// </summary>
        private decimal GetBalanceAmt(int sessionId)
        {
            object billBalanceAmt = this.GetScalar("v_POSBillMop", new ColumnList("Sum(BaseBalance)"),
                                                   new FilterCriteria("POSSessionId=" + sessionId + " and BaseTender > 0"), null);

            return DBValueToCLRConverter.ToDecimal(billBalanceAmt);
        }

        private decimal GetRefundAmt(int sessionId)
        {
            object refundAmt = this.GetScalar("v_POSBillMop", new ColumnList("Sum(BaseBalance)"),
                                                 new FilterCriteria("POSSessionId=" + sessionId + " and BaseTender = 0"), null);

            return DBValueToCLRConverter.ToDecimal(refundAmt);
        }

        /// <summary>
        /// Payouts come from v_POSPayout, not from the bill payment view.
        /// </summary>
        private decimal GetPayoutAmt(int sessionId)
        {
            object payoutAmt = this.GetScalar("v_POSPayout", new ColumnList("Sum(PayoutAmt)"),
                                              new FilterCriteria("POSSessionId=" + sessionId), null);

            return DBValueToCLRConverter.ToDecimal(payoutAmt);
        }

        /// <summary>
        /// The "top 1" prefix in the column list, together with the BillDate descending sort,
        /// returns the id and number of the terminal's most recent bill.
        /// </summary>
        public DataSet GetLastBillInCurrentTerminal(int terminalId)
        {
            return base.GetDataSet("v_POSBill", new ColumnList("top 1 POSBillId, BillNo"), 
                new FilterCriteria("TerminalId=" + terminalId), new SortOrder("BillDate desc"));
        }

        /// <summary>
        /// Restricts slips to those whose SlipDate falls on the machine's current date. That date
        /// comes from DateTime.Now, not from AppContext.CurrentDate. The newest slip by SlipDate is
        /// returned as a string.
        /// </summary>
        public string GetLastSlipNoInCurrentTerminal(int terminalId)
        {
            object lastSlipNo = this.GetScalar("v_DeliverySlip", new ColumnList("top 1 SlipNo"),
                new FilterCriteria("TerminalId=" + terminalId + 
                " and CONVERT(date, SlipDate) = " + Utilities.CreateSQLDateString(System.DateTime.Now, false)), new SortOrder("SlipDate desc")); 
            
            return DBValueToCLRConverter.ToString(lastSlipNo);
        }

        /// <summary>
        /// The same id selects the master row here by Id and its detail rows in
        /// GetVFDSettingMaster's companion by VFDMasterId.
        /// </summary>
        public DataSet GetVFDSettingMaster(int vfdSettingId)
        {
            return base.GetDataSet("VFDMaster", null, new FilterCriteria("Id = " + vfdSettingId), null);
        }

        public DataSet GetVFDSettingDetail(int vfdSettingId)
        {
            return base.GetDataSet("VFDSetting", null, new FilterCriteria("VFDMasterId = " + vfdSettingId), null);
        }

        /// <summary>
        /// Both port strings pass through CLRToDBValueConverter.ConvertString before the procedure
        /// updates the terminal.
        /// </summary>
        public void UpdateCurrentTerminalDevices(int terminalId, string RFIDPort, string VFDPort)
        {
            string prcName = "spTerminalDeviceUpd";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(prcName);

            POSDB.AddInParameter(dbCommand, "TerminalId", DbType.Int32, terminalId);
            POSDB.AddInParameter(dbCommand, "RFIDPort", DbType.String, CLRToDBValueConverter.ConvertString(RFIDPort));
            POSDB.AddInParameter(dbCommand, "VFDPort", DbType.String, CLRToDBValueConverter.ConvertString(VFDPort));

            POSDB.ExecuteNonQuery(dbCommand);
        }
    }//End of Class TerminalDataAccess
}//End of namespace NPOS.POS.Terminal.DataAccess.SQL
