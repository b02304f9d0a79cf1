/*
 * SQL Server implementation of the alerts data access, reading through the v_Alerts view and
 * writing through the POSDB database object. Single inserts go through the spAlertsIns stored
 * procedure after a duplicate check on code and receiver. The broadcast insert calls the single
 * insert once for each active terminal. Update and both deletes use SQL text and do nothing when
 * given an empty code or a non-positive id.
 */
using System;

using System.Data.Common;
using System.Data;
using VeldeBex;
using VeldeBex.Core;

using Common.Types;
using Common.Types.Alerts;


namespace Common.Alerts.DataAccess.SQL
{
    public class AlertDataAccess : DataAccessBaseSQL, IAlertsDataAccess
    {
        public DataSet GetAlertData(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            
            return base.GetDataSet("v_Alerts", columnsToFetch, criteria, sortOrder);
        }

        public void InsertAlert(string code, string sender,string receiver, int priority, string alertText)
        {

            // If an alert with the same code and receiver is already in the view, the method
            // returns without inserting, so a repeat call for the same pair adds nothing.
            var data = GetAlertData(null, new FilterCriteria("AlertCode = '" + EscapeSqlLiteral(code) + "' and Receiver = '" +  EscapeSqlLiteral(receiver) + "'"), null);
            if (data.Tables[0].Rows.Count > 0) return;
            var command = POSDB.GetStoredProcCommand("spAlertsIns");

            this.POSDB.AddInParameter(command, "Code", System.Data.DbType.String, code);
            this.POSDB.AddInParameter(command, "Priority", System.Data.DbType.Int32, priority);
            this.POSDB.AddInParameter(command, "AlertText", System.Data.DbType.String, alertText);
            // The alert time comes from the application's current date rather than the database
            // clock.
            this.POSDB.AddInParameter(command, "AlertTime", System.Data.DbType.DateTime, VeldeBex.AppContext.CurrentDate);
            this.POSDB.AddInParameter(command, "Receiver", System.Data.DbType.String, receiver);
            this.POSDB.AddInParameter(command, "Sender", System.Data.DbType.String, sender);
            this.POSDB.ExecuteNonQuery(command);
        }

        public void InsertAlert(string code, string sender, int priority, string alertText)
        {
            // Each active terminal's name becomes a receiver, and each insert goes through the
            // duplicate check above. Terminals that already hold this code are skipped, and with
            // no active terminals nothing is written.
            var terminals = GetDataSet("v_Terminal", null, new FilterCriteria("IsActive = 1"), null);

            string receiver;
            foreach (DataRow dr in terminals.Tables[0].Rows)
            {
                receiver = DBValueToCLRConverter.ToString(dr["TerminalName"]);
                InsertAlert(code, sender,receiver, priority, alertText);
            }
        }

        public void Update(string alertCode, int display, string receiver)
        {
            // An empty code writes nothing; a null code throws on .Length.
            if (alertCode.Length > 0)
            {
                string query = "Update Alerts set Display = @Display where Code = @Code AND Receiver = @Receiver";
                var cmd = POSDB.GetSqlStringCommand(query);
                POSDB.AddInParameter(cmd, "Display", System.Data.DbType.Int32, display);
                POSDB.AddInParameter(cmd, "Code", System.Data.DbType.String, alertCode);
                // A null receiver is bound as an empty string.
                POSDB.AddInParameter(cmd, "Receiver", System.Data.DbType.String, receiver ?? string.Empty);

                POSDB.ExecuteNonQuery(cmd);
            }
        }

        public void Delete(int alertId)
        {
            // Ids of zero or below are ignored; the int is written into the SQL text as digits.
            if (alertId > 0)
            {
                string query = string.Format("Delete From Alerts where Id = {0}", alertId);
                var cmd = POSDB.GetSqlStringCommand(query);
                POSDB.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// This removes the alert with this code for every receiver, not just one.
        /// </summary>
        public void Delete(string alertCode)
        {
            if (!string.IsNullOrEmpty(alertCode))
            {
                string query = "Delete From Alerts where code = @Code";
                var cmd = POSDB.GetSqlStringCommand(query);
                POSDB.AddInParameter(cmd, "Code", System.Data.DbType.String, alertCode);
                POSDB.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Doubles single quotes for the quoted literals in the duplicate-check filter; null
        /// becomes an empty string.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }
    }
}
