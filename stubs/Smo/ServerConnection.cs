// Stand-in for SQL Server Management Objects (SMO): the connection that SMO objects send their
// T-SQL through.
using System;
using System.Data;
using System.Data.SqlClient;

namespace Microsoft.SqlServer.Management.Common
{
    /// <summary>A connection to one server, made from an instance and a SQL login or from an existing SqlConnection.</summary>
    public class ServerConnection
    {
        private readonly SqlConnection _connection;
        private int _statementTimeout = 600;

        public ServerConnection(string serverInstance, string userName, string password)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = serverInstance;
            if (string.IsNullOrEmpty(userName))
            {
                builder.IntegratedSecurity = true;
            }
            else
            {
                builder.UserID = userName;
                builder.Password = password;
            }
            _connection = new SqlConnection(builder.ConnectionString);
        }

        public ServerConnection(SqlConnection sqlConnection)
        {
            if (sqlConnection == null)
                throw new ArgumentNullException("sqlConnection");
            _connection = sqlConnection;
        }

        /// <summary>Seconds a statement may run; 0 means no limit.</summary>
        public int StatementTimeout
        {
            get { return _statementTimeout; }
            set { _statementTimeout = value; }
        }

        /// <summary>The data source the connection points at.</summary>
        internal string ServerInstance
        {
            get { return _connection.DataSource; }
        }

        /// <summary>Runs a batch; each informational message of the server is handed to onMessage.</summary>
        internal void ExecuteNonQuery(SqlCommand command, Action<SqlError> onMessage)
        {
            Run(command, onMessage, c => { c.ExecuteNonQuery(); return null; });
        }

        /// <summary>Runs a query and returns its first result set.</summary>
        internal DataTable ExecuteWithResults(SqlCommand command)
        {
            return (DataTable)Run(command, null, c =>
            {
                DataTable table = new DataTable();
                using (SqlDataAdapter adapter = new SqlDataAdapter(c))
                    adapter.Fill(table);
                return table;
            });
        }

        private object Run(SqlCommand command, Action<SqlError> onMessage, Func<SqlCommand, object> action)
        {
            bool opened = false;
            SqlInfoMessageEventHandler handler = null;
            if (onMessage != null)
            {
                handler = (sender, e) =>
                {
                    foreach (SqlError error in e.Errors)
                        onMessage(error);
                };
                _connection.InfoMessage += handler;
            }
            try
            {
                if (_connection.State != ConnectionState.Open)
                {
                    _connection.Open();
                    opened = true;
                }
                command.Connection = _connection;
                command.CommandTimeout = _statementTimeout;
                return action(command);
            }
            finally
            {
                if (handler != null)
                    _connection.InfoMessage -= handler;
                if (opened)
                    _connection.Close();
            }
        }
    }

    /// <summary>A message of the server that an SMO operation passes on.</summary>
    public class ServerMessageEventArgs : EventArgs
    {
        private readonly SqlError _error;

        public ServerMessageEventArgs(SqlError error)
        {
            _error = error;
        }

        /// <summary>The server's message; null when the server sent none.</summary>
        public SqlError Error
        {
            get { return _error; }
        }
    }

    public delegate void ServerMessageEventHandler(object sender, ServerMessageEventArgs e);
}
