/*
 * Holds the timeout and deadlock-retry settings shared by the provider-specific data-access
 * classes, and builds the SELECT text they run. The constructor starts from defaults of 15 s to
 * connect, 30 s per command, 600 s per transaction and 5 retries. It replaces each default whose
 * key is present in the application settings. Subclasses supply GetData, Run, the availability
 * check and server time; the GetDataSet overloads only forward to GetData<DataSet>. The
 * four-argument GetSQL goes through the virtual five-argument one, so a subclass can change how a
 * row limit is written. LogErrorForDbCommand is the common failure path: it logs the exception,
 * then the command's text, timeout and parameters.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using VeldeBex.Core;


namespace VeldeBex.Core
{
    public abstract class DataAccessBase : IServerDateTimeProvider
    {
        private TimeSpan _connectionTimeOut = TimeSpan.FromSeconds(15);
        private TimeSpan _commandTimeOut = TimeSpan.FromSeconds(30);
        private TimeSpan _transactionTimeOut = TimeSpan.FromSeconds(600);
        private int _deadlockRetryCount = 5;

        public abstract bool IsDatabaseAvailable(out string error);
        public abstract T GetData<T>(string query) where T : class;
        public abstract T GetData<T>(DbCommand command) where T : class;
        public abstract void Run(string query);
        public abstract void Run(DbCommand command);
        public abstract DateTime GetServerDateTime();

        /// <summary>
        /// Each setting is looked up by a key name taken from the custom configuration, and only
        /// keys present in AppSettings are read. The converted value replaces the default, with the
        /// field's current value passed to DBValueToCLRConverter.ToInt as the second argument.
        /// </summary>
        public DataAccessBase()
        {
            if (AppContext.AppSettings.Settings.AllKeys.Contains(AppContext.CustomConfigSettings.CommonSettings.AppConnectionTimeOut))
                _connectionTimeOut = TimeSpan.FromSeconds(DBValueToCLRConverter.ToInt(
                    AppContext.AppSettings.Settings[AppContext.CustomConfigSettings.CommonSettings.AppConnectionTimeOut].Value, _connectionTimeOut.Seconds));

            if (AppContext.AppSettings.Settings.AllKeys.Contains(AppContext.CustomConfigSettings.CommonSettings.AppCommandTimeOut))
                _commandTimeOut = TimeSpan.FromSeconds(DBValueToCLRConverter.ToInt(
                    AppContext.AppSettings.Settings[AppContext.CustomConfigSettings.CommonSettings.AppCommandTimeOut].Value, _commandTimeOut.Seconds));

            if (AppContext.AppSettings.Settings.AllKeys.Contains(AppContext.CustomConfigSettings.CommonSettings.AppTransactionTimeOut))
                _transactionTimeOut = TimeSpan.FromSeconds(DBValueToCLRConverter.ToInt(
                    AppContext.AppSettings.Settings[AppContext.CustomConfigSettings.CommonSettings.AppTransactionTimeOut].Value, _transactionTimeOut.Seconds));

            if (AppContext.AppSettings.Settings.AllKeys.Contains(AppContext.CustomConfigSettings.CommonSettings.AppDeadLockRetryCount))
                _deadlockRetryCount = DBValueToCLRConverter.ToInt(
                    AppContext.AppSettings.Settings[AppContext.CustomConfigSettings.CommonSettings.AppDeadLockRetryCount].Value, _deadlockRetryCount);
        }

        /// <summary>
        /// The setters let a subclass change a configured value after construction. The Oracle and
        /// SQL classes read CommandTimeOut in whole seconds for each command they run, and read
        /// DeadlockRetryCount to bound their retries.
        /// </summary>
        protected TimeSpan ConnectionTimeOut
        {
            get { return _connectionTimeOut; }
            set { _connectionTimeOut = value; }
        }

        protected TimeSpan CommandTimeOut
        {
            get { return _commandTimeOut; }
            set { _commandTimeOut = value; }
        }

        protected TimeSpan TransactionTimeOut
        {
            get { return _transactionTimeOut; }
            set { _transactionTimeOut = value; }
        }

        protected int DeadlockRetryCount
        {
            get { return _deadlockRetryCount; }
            set { _deadlockRetryCount = value; }
        }

        /// <summary>
        /// Read-only view of the same field as TransactionTimeOut, so a value set through
        /// TransactionTimeOut is also what this returns.
        /// </summary>
        protected TimeSpan AppTransactionTimeOut
        {
            get { return _transactionTimeOut; }
        }

        /// <summary>
        /// SELECT columns FROM source [WHERE criteria] [ORDER BY order]; a null or empty part is
        /// left out.
        /// </summary>
        protected internal string GetSQL(string source, ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return GetSQL(source, columnsToFetch, criteria, order, -1);
        }

        /// <summary>
        /// As GetSQL, reading at most <paramref name="top"/> rows when it is above zero.
        /// </summary>
        protected internal virtual string GetSQL(string source, ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order, int top)
        {
            // A null or empty source is rejected before any text is built, while null columns,
            // criteria or order are allowed.
            if (string.IsNullOrEmpty(source))
                throw new DALException("No source given for the query.");

            StringBuilder sql = new StringBuilder("SELECT ");
            // Example: source "Items" with null columns, criteria and order and top 5 gives
            // "SELECT TOP 5 * FROM Items"; with top 0 or -1 the TOP part is left out.
            if (top > 0)
                sql.Append("TOP ").Append(top).Append(' ');
            sql.Append(columnsToFetch == null ? "*" : columnsToFetch.ToString());
            sql.Append(" FROM ").Append(source);

            // WHERE is added only when the criteria's ToString() is non-empty, so a criteria
            // object with no conditions yields no WHERE clause.
            string where = criteria == null ? string.Empty : criteria.ToString();
            if (where.Length > 0)
                sql.Append(" WHERE ").Append(where);

            string orderBy = order == null ? string.Empty : order.ToString();
            if (orderBy.Length > 0)
                sql.Append(" ORDER BY ").Append(orderBy);
            return sql.ToString();
        }

        /// <summary>
        /// Reads columns of a table or view filtered and ordered as given.
        /// </summary>
        public DataSet GetDataSet(string source, ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            // Goes through the four-argument GetSQL, which calls the virtual overload, so a
            // subclass override of the five-argument GetSQL shapes this text too.
            return GetData<DataSet>(GetSQL(source, columnsToFetch, criteria, order));
        }

        public DataSet GetDataSet(string query)
        {
            return GetData<DataSet>(query);
        }

        public DataSet GetDataSet(DbCommand command)
        {
            return GetData<DataSet>(command);
        }

        /// <summary>
        /// Logs the exception first, then writes a second entry to file with the command's text and
        /// timeout. Each parameter's name, DbType and value is listed one per line, but only for
        /// stored procedures that have parameters; text commands get no parameter listing.
        /// </summary>
        protected void LogErrorForDbCommand(Exception ex, DbCommand command)
        {
            Logger.LogError(ex);
            string commandMessage = "";
            commandMessage += "Command text: " + command.CommandText;
            commandMessage += "Command timeout: " + command.CommandTimeout.ToString();
            if (command.CommandType == CommandType.StoredProcedure && command.Parameters.Count > 0)
            {
                commandMessage += "Parameter states: " + Environment.NewLine;
                foreach (var parameter in command.Parameters)
                {
                    commandMessage += "    Name: " + ((DbParameter)parameter).ParameterName +
                        " Type: " + ((DbParameter)parameter).DbType + " Value: " + ((DbParameter)parameter).Value + Environment.NewLine;
                }
            }
            Logger.LogToFile(commandMessage);
        }
    }
}
