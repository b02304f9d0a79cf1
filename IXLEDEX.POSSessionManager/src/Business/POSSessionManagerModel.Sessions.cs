using System;
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.Security.Business;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.POSSessionManager.Business
{
    public partial class POSSessionManagerModel
    {
        /// <summary>
        /// Opens a session on this terminal unless one is open or the day is settled, reloads the
        /// terminal and publishes the session under "SessionInfo".
        /// </summary>
        public void CreateSession()
        {
            if (this.CurrentSession != null && this.CurrentSession.HasValue)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_SessionAlreadyOpen")));

            string filter = Utilities.CreateSQLDateFilter("StlmFor", "=", AppContext.CurrentDate, false);
            filter += " and Status = 'S'";

            if (_DAL.GetPOSSettlements(null, new FilterCriteria(filter), null).Tables[0].Rows.Count > 0)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_SettlementAlreadyDoneForTheDay")));

            _DAL.CreateSession(_terminalId, "O", AppContext.CurrentDate, (AppContext.User as NPOSUser).UserId.Value);

            RefreshCurrentTerminal();

            AppContext.AddSetting<POSSessionInfo>("SessionInfo", this.CurrentSession);
        }

        /// <summary>
        /// Reads the terminal row that the criteria select; a terminal not yet registered is added
        /// under the machine name first.
        /// </summary>
        public void LoadData(FilterCriteria criteria)
        {
            DataSet dstTerminals = _DAL.GetTerminalInfo(null, criteria, null);

            if (dstTerminals.Tables[0].Rows.Count == 0)
            {
                _DAL.InsertCurrentTerminal(Environment.MachineName, "T1", 1, AppContext.CurrentDate, (AppContext.User as NPOSUser).UserId.Value);
                dstTerminals = _DAL.GetTerminalInfo(null, criteria, null);
            }

            Load(dstTerminals);
        }

        /// <summary>
        /// Closes the current session with its first and last bill numbers, reloads the terminal
        /// and removes the "SessionInfo" setting.
        /// </summary>
        /// <param name="isBlindClose">1 for a blind close; otherwise 0.</param>
        private void ClosePOSSession(int isBlindClose)
        {
            if (this._currentSession == null || this._currentSession.OpenedOn == null)
                throw new BLLException("No session is currently open.");

            if (IsSessionClosed())
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_SessionClosedFromBackOffice")));

            if (AppContext.CurrentDate < this._currentSession.OpenedOn.Value)
                throw new BLLException(string.Format(AppContext.ResourceManager.GetString("Invoice_CloseTimeBeforeOpenTime")));

            string startBillNo = _DAL.GetBillNo(new ColumnList(new string[] { "top 1 BillNo" }), new FilterCriteria("POSSessionId =" + _currentSession.POSSessionId), new SortOrder(new string[] { "POSBillId" }));
            string endBillNo = _DAL.GetBillNo(new ColumnList(new string[] { "top 1 BillNo" }), new FilterCriteria("POSSessionId =" + _currentSession.POSSessionId), new SortOrder(new string[] { "POSBillId Desc" }));

            _DAL.CloseSession(_terminalId, _currentSession.POSSessionId, startBillNo, endBillNo, AppContext.CurrentDate, (AppContext.User as NPOSUser).UserId.Value, isBlindClose);

            RefreshCurrentTerminal();

            AppContext.RemoveSetting<POSSessionInfo>("SessionInfo");
        }
    }
}
