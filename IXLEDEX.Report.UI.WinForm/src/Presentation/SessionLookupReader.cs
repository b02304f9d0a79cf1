/*
 * Loads POS sessions from v_POSSession for a lookup form and labels the grid columns. The
 * constructor reduces both dates to midnight. GetData then queries a half-open range that ends at
 * the midnight after the end date. When asked, it also puts a boolean Selected column first so
 * rows can be ticked.
 */
using System;
using System.Data;
using System.Data.Common;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;

namespace IXLEDEX.Report.UI.WinForm.Presentation
{
    /// <summary>
    /// Pick-list of the POS sessions opened within a date range (both days included), newest first.
    /// </summary>
    internal class SessionLookupReader : ILookupReader
    {
        private readonly DateTime _fromDate;
        private readonly DateTime _toDate;

        public SessionLookupReader(DateTime fromDate, DateTime toDate)
        {
            // Dropping the time of day means a start of 14:30 still begins at midnight, so
            // sessions opened earlier that morning are included.
            _fromDate = fromDate.Date;
            _toDate = toDate.Date;
        }

        public int LookupFormWidth
        {
            get { return 550; }
        }

        public int LookupFormHeight
        {
            get { return 400; }
        }

        public string DisplayName
        {
            get { return "Session Lookup"; }
        }

        public DataSet GetData()
        {
            // This overload returns the list without the Selected column.
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataAccessBaseSQL dataAccess = new DataAccessBaseSQL();
            DbCommand command = dataAccess.POSDB.GetSqlStringCommand(
                "SELECT POSSessionId AS SessionId, TerminalId, OpenOn, OpenBy, ClosedOn, ClosedBy, Status FROM v_POSSession " +
                "WHERE OpenOn >= @FromDate AND OpenOn < @ToDate ORDER BY OpenOn DESC");
            dataAccess.POSDB.AddInParameter(command, "@FromDate", DbType.DateTime, _fromDate);
            // The bound is the midnight after the last day and the query uses <, so a range ending
            // 5 March gives OpenOn < 6 March 00:00. A session opened at 23:59 on 5 March is
            // included; one opened at midnight on 6 March is not.
            dataAccess.POSDB.AddInParameter(command, "@ToDate", DbType.DateTime, _toDate.AddDays(1));
            DataSet sessions = dataAccess.POSDB.ExecuteDataSet(command);

            if (withSelection)
            {
                DataColumn selected = new DataColumn("Selected", typeof(bool));
                // The default of false gives every fetched row a value rather than DBNull, so each
                // session starts unticked.
                selected.DefaultValue = false;
                sessions.Tables[0].Columns.Add(selected);
                // Ordinal 0 makes the checkbox the first column of the table.
                selected.SetOrdinal(0);
            }

            // The names must match the SELECT aliases, such as SessionId for POSSessionId; Status
            // and Selected get no caption.
            Utilities.AddColumnProperty(sessions.Tables[0], "SessionId", ExtendedColumnProperties.Caption, "Session");
            Utilities.AddColumnProperty(sessions.Tables[0], "TerminalId", ExtendedColumnProperties.Caption, "Terminal");
            Utilities.AddColumnProperty(sessions.Tables[0], "OpenOn", ExtendedColumnProperties.Caption, "Opened On");
            Utilities.AddColumnProperty(sessions.Tables[0], "OpenBy", ExtendedColumnProperties.Caption, "Opened By");
            Utilities.AddColumnProperty(sessions.Tables[0], "ClosedOn", ExtendedColumnProperties.Caption, "Closed On");
            Utilities.AddColumnProperty(sessions.Tables[0], "ClosedBy", ExtendedColumnProperties.Caption, "Closed By");
            return sessions;
        }
    }
}
