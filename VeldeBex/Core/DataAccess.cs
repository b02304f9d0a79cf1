using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Transactions;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace VeldeBex.Core
{
    /// <summary>
    /// Gives the current date and time of the database server.
    /// </summary>
    public interface IServerDateTimeProvider
    {
        DateTime GetServerDateTime();
    }

    /// <summary>
    /// Creates transaction scopes with the application's transaction timeout.
    /// </summary>
    public static class TransactionScopeFactory
    {
        public static TransactionScope CreateTransactionScope()
        {
            return CreateTransactionScope(TransactionScopeOption.Required, AppContext.AppTransactionTimeOut);
        }

        public static TransactionScope CreateTransactionScope(TransactionScopeOption option)
        {
            return CreateTransactionScope(option, AppContext.AppTransactionTimeOut);
        }

        public static TransactionScope CreateTransactionScope(TimeSpan timeout)
        {
            return CreateTransactionScope(TransactionScopeOption.Required, timeout);
        }

        public static TransactionScope CreateTransactionScope(TransactionScopeOption option, TimeSpan timeout)
        {
            TransactionOptions options = new TransactionOptions();
            options.IsolationLevel = System.Transactions.IsolationLevel.ReadCommitted;
            options.Timeout = timeout;
            return new TransactionScope(option, options);
        }
    }

    /// <summary>
    /// Timeout and deadlock-retry settings (from the optional app settings) and the T-SQL SELECT
    /// built from a source, a column list, a filter and a sort order.
    /// </summary>
    public abstract class DataAccessBase : IServerDateTimeProvider
    {
        private TimeSpan _connectionTimeOut = TimeSpan.FromSeconds(15);
        private TimeSpan _commandTimeOut = TimeSpan.FromSeconds(30);
        private TimeSpan _transactionTimeOut = TimeSpan.FromSeconds(600);
        private int _deadlockRetryCount = 5;

        protected DataAccessBase()
        {
            _connectionTimeOut = TimeSpan.FromSeconds(ReadSetting(AppContext.CustomConfigSettings.CommonSettings.AppConnectionTimeOut, (int)_connectionTimeOut.TotalSeconds));
            _commandTimeOut = TimeSpan.FromSeconds(ReadSetting(AppContext.CustomConfigSettings.CommonSettings.AppCommandTimeOut, (int)_commandTimeOut.TotalSeconds));
            _transactionTimeOut = TimeSpan.FromSeconds(ReadSetting(AppContext.CustomConfigSettings.CommonSettings.AppTransactionTimeOut, (int)_transactionTimeOut.TotalSeconds));
            _deadlockRetryCount = ReadSetting(AppContext.CustomConfigSettings.CommonSettings.AppDeadLockRetryCount, _deadlockRetryCount);
        }

        private static int ReadSetting(string key, int defaultValue)
        {
            var settings = AppContext.AppSettings.Settings;
            if (!settings.AllKeys.Contains(key))
                return defaultValue;
            return DBValueToCLRConverter.ToInt(settings[key].Value, defaultValue);
        }

        public abstract bool IsDatabaseAvailable(out string error);
        public abstract DateTime GetServerDateTime();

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

        protected TimeSpan AppTransactionTimeOut
        {
            get { return _transactionTimeOut; }
        }

        protected int DeadlockRetryCount
        {
            get { return _deadlockRetryCount; }
            set { _deadlockRetryCount = value; }
        }

        /// <summary>
        /// SELECT [TOP n] columns FROM source [WHERE criteria] [ORDER BY order]; a null or empty
        /// part is left out.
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
            if (string.IsNullOrEmpty(source))
                throw new DALException("No source given for the query.");

            StringBuilder sql = new StringBuilder("SELECT ");
            if (top > 0)
                sql.Append("TOP ").Append(top).Append(' ');
            sql.Append(columnsToFetch == null ? "*" : columnsToFetch.ToString());
            sql.Append(" FROM ").Append(source);

            string where = criteria == null ? string.Empty : criteria.ToString();
            if (where.Length > 0)
                sql.Append(" WHERE ").Append(where);

            string orderBy = order == null ? string.Empty : order.ToString();
            if (orderBy.Length > 0)
                sql.Append(" ORDER BY ").Append(orderBy);
            return sql.ToString();
        }

        /// <summary>
        /// Logs the exception, the command text, its timeout and, for stored procedures, its
        /// parameters.
        /// </summary>
        protected void LogErrorForDbCommand(Exception ex, DbCommand command)
        {
            Logger.LogError(ex);
            StringBuilder text = new StringBuilder();
            text.Append("Command text: ").Append(command.CommandText);
            text.Append(" Command timeout: ").Append(command.CommandTimeout);
            if (command.CommandType == CommandType.StoredProcedure && command.Parameters.Count > 0)
            {
                text.AppendLine(" Parameter states:");
                foreach (DbParameter parameter in command.Parameters)
                    text.AppendLine("    Name: " + parameter.ParameterName + " Type: " + parameter.DbType + " Value: " + parameter.Value);
            }
            Logger.LogToFile(text.ToString());
        }

        /// <summary>
        /// Points a generated TableAdapter's connection at the application connection string and
        /// sets the timeout of its commands.
        /// </summary>
        protected void InitializeAdapters(Component component, int timeout)
        {
            if (component == null || !component.GetType().Name.Contains("TableAdapter"))
                return;
            PropertyInfo connectionProperty = component.GetType().GetProperty("Connection", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            DbConnection connection = connectionProperty == null ? null : connectionProperty.GetValue(component, null) as DbConnection;
            if (connection != null)
                connection.ConnectionString = AppContext.ConnectionString;

            PropertyInfo commandsProperty = component.GetType().GetProperty("CommandCollection", BindingFlags.Instance | BindingFlags.NonPublic);
            if (commandsProperty == null)
                return;
            System.Collections.IEnumerable commands = commandsProperty.GetValue(component, null) as System.Collections.IEnumerable;
            if (commands == null)
                return;
            foreach (object command in commands)
            {
                DbCommand dbCommand = command as DbCommand;
                if (dbCommand != null)
                    dbCommand.CommandTimeout = timeout;
            }
        }

        protected void InitializeAdapters(Component component)
        {
            InitializeAdapters(component, (int)CommandTimeOut.TotalSeconds);
        }

        protected void InitializeAdapters(Component[] components)
        {
            InitializeAdapters(components, (int)CommandTimeOut.TotalSeconds);
        }

        protected void InitializeAdapters(Component[] components, int timeout)
        {
            foreach (Component component in components)
                InitializeAdapters(component, timeout);
        }
    }

    /// <summary>
    /// Base of the SQL Server data access classes: the local database (POSDB), the web database
    /// (WebDB), SELECTs built from criteria, and deadlock retries.
    /// </summary>
    public class DataAccessBaseSQL : DataAccessBase, IServerDateTimeProvider
    {
        private SqlDatabase _db;
        private SqlDatabase _webDb;

        /// <summary>
        /// Throws DALException when the local database connection is not configured.
        /// </summary>
        public DataAccessBaseSQL()
        {
            _db = CreateDatabase(AppContext.ConnectionString, AppContext.LocalConnectionName);
        }

        private static SqlDatabase CreateDatabase(string connectionString, string connectionName)
        {
            if (string.IsNullOrEmpty(connectionString))
                throw new DALException(string.Format("The database connection '{0}' is not configured in {1}.", connectionName, AppContext.ConfigFilePath));
            return new SqlDatabase(connectionString);
        }

        /// <summary>
        /// The local POS database (connection "POSLiteSQL").
        /// </summary>
        public SqlDatabase POSDB
        {
            get { return _db; }
        }

        /// <summary>
        /// The web database (connection "WebDB"), created on first use.
        /// </summary>
        public SqlDatabase WebDB
        {
            get
            {
                if (_webDb == null)
                    _webDb = CreateDatabase(AppContext.WebConnectionString, AppContext.WebConnectionName);
                return _webDb;
            }
        }

        public override bool IsDatabaseAvailable(out string error)
        {
            error = "";
            using (SqlConnection connection = new SqlConnection(_db.ConnectionString))
            {
                try
                {
                    connection.Open();
                    return true;
                }
                catch (Exception ex)
                {
                    error = ex.Message;
                    return false;
                }
            }
        }

        public override DateTime GetServerDateTime()
        {
            return Convert.ToDateTime(POSDB.ExecuteScalar(CommandType.Text, "SELECT GETDATE()"));
        }

        /// <summary>
        /// Reads columns of a table or view filtered and ordered as given.
        /// </summary>
        protected DataSet GetDataSet(string source, ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return GetDataSet(POSDB.GetSqlStringCommand(GetSQL(source, columnsToFetch, criteria, order)));
        }

        protected DataSet GetDataSet(string query)
        {
            return GetDataSet(POSDB.GetSqlStringCommand(query));
        }

        protected DataSet GetDataSet(DbCommand command)
        {
            try
            {
                if (command.CommandTimeout < (int)CommandTimeOut.TotalSeconds)
                    command.CommandTimeout = (int)CommandTimeOut.TotalSeconds;
                return POSDB.ExecuteDataSet(command);
            }
            catch (Exception ex)
            {
                LogErrorForDbCommand(ex, command);
                throw new DALException("Data Access Error: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// The first column of the first row of the SELECT, or null when no row is found.
        /// </summary>
        protected object GetScalar(string source, ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            DbCommand command = POSDB.GetSqlStringCommand(GetSQL(source, columnsToFetch, criteria, order));
            try
            {
                command.CommandTimeout = (int)CommandTimeOut.TotalSeconds;
                return POSDB.ExecuteScalar(command);
            }
            catch (Exception ex)
            {
                LogErrorForDbCommand(ex, command);
                throw new DALException("Data Access Error: " + ex.Message, ex);
            }
        }

        public T GetData<T>(string query) where T : class
        {
            return GetDataSet(query) as T;
        }

        public T GetData<T>(DbCommand command) where T : class
        {
            return GetDataSet(command) as T;
        }

        public void Run(string query)
        {
            Run(POSDB.GetSqlStringCommand(query));
        }

        /// <summary>
        /// Executes the command; a deadlock (1205, 1213) is retried up to DeadlockRetryCount
        /// times after a short random pause.
        /// </summary>
        public void Run(DbCommand command)
        {
            command.CommandTimeout = (int)CommandTimeOut.TotalSeconds;
            int attempt = 0;
            while (true)
            {
                try
                {
                    POSDB.ExecuteNonQuery(command);
                    return;
                }
                catch (SqlException ex) when ((ex.Number == 1205 || ex.Number == 1213) && attempt < DeadlockRetryCount)
                {
                    attempt++;
                    Thread.Sleep(new Random().Next(100, 1000));
                }
                catch (Exception ex)
                {
                    LogErrorForDbCommand(ex, command);
                    throw new DALException("Data Access Error: " + ex.Message, ex);
                }
            }
        }
    }

    /// <summary>
    /// Base of the Oracle data access classes, on the provider named by the "POSLiteSQL"
    /// connection of the configuration.
    /// </summary>
    public class DataAccessBaseOracle : DataAccessBase, IServerDateTimeProvider
    {
        private Database _db;

        public DataAccessBaseOracle()
        {
            _db = DatabaseFactory.CreateDatabase(AppContext.LocalConnectionName);
        }

        public Database POSDB
        {
            get { return _db; }
        }

        public override bool IsDatabaseAvailable(out string error)
        {
            error = "";
            try
            {
                using (DbConnection connection = _db.CreateConnection())
                {
                    connection.Open();
                    return true;
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
        }

        public override DateTime GetServerDateTime()
        {
            return Convert.ToDateTime(POSDB.ExecuteScalar(CommandType.Text, "SELECT sysdate FROM dual"));
        }

        protected internal override string GetSQL(string source, ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order, int top)
        {
            string sql = base.GetSQL(source, columnsToFetch, criteria, order, -1);
            if (top > 0)
                sql = "SELECT * FROM (" + sql + ") WHERE ROWNUM <= " + top;
            return sql;
        }

        protected DataSet GetDataSet(string source, ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return GetDataSet(POSDB.GetSqlStringCommand(GetSQL(source, columnsToFetch, criteria, order)));
        }

        protected DataSet GetDataSet(string query)
        {
            return GetDataSet(POSDB.GetSqlStringCommand(query));
        }

        protected DataSet GetDataSet(DbCommand command)
        {
            try
            {
                command.CommandTimeout = (int)CommandTimeOut.TotalSeconds;
                return POSDB.ExecuteDataSet(command);
            }
            catch (Exception ex)
            {
                LogErrorForDbCommand(ex, command);
                throw new DALException("Data Access Error: " + ex.Message, ex);
            }
        }

        protected object GetScalar(string source, ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            DbCommand command = POSDB.GetSqlStringCommand(GetSQL(source, columnsToFetch, criteria, order));
            try
            {
                return POSDB.ExecuteScalar(command);
            }
            catch (Exception ex)
            {
                LogErrorForDbCommand(ex, command);
                throw new DALException("Data Access Error: " + ex.Message, ex);
            }
        }

        public void Run(DbCommand command)
        {
            try
            {
                command.CommandTimeout = (int)CommandTimeOut.TotalSeconds;
                POSDB.ExecuteNonQuery(command);
            }
            catch (Exception ex)
            {
                LogErrorForDbCommand(ex, command);
                throw new DALException("Data Access Error: " + ex.Message, ex);
            }
        }
    }
}
