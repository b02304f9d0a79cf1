// Stand-in for SQL Server Management Objects (SMO): the server, its databases, settings and paths.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Microsoft.SqlServer.Management.Common;

namespace Microsoft.SqlServer.Management.Smo
{
    /// <summary>One server reached through a ServerConnection.</summary>
    public class Server
    {
        private readonly ServerConnection _connection;
        private DatabaseCollection _databases;

        public Server(ServerConnection serverConnection)
        {
            if (serverConnection == null)
                throw new ArgumentNullException("serverConnection");
            _connection = serverConnection;
            Configuration = new Configuration(this);
            Information = new Information(this);
        }

        internal ServerConnection ConnectionContext
        {
            get { return _connection; }
        }

        /// <summary>The databases of the server, read from sys.databases on first use.</summary>
        public DatabaseCollection Databases
        {
            get
            {
                if (_databases == null)
                    _databases = new DatabaseCollection(this);
                return _databases;
            }
        }

        public Configuration Configuration { get; private set; }

        public Information Information { get; private set; }

        /// <summary>Attaches the given data files as a new database (CREATE DATABASE ... FOR ATTACH).</summary>
        public void AttachDatabase(string name, StringCollection files, AttachOptions attachOptions)
        {
            // CREATE DATABASE takes no variables for its name and file names, so they are quoted.
            StringBuilder sql = new StringBuilder("CREATE DATABASE " + QuoteName(name) + " ON ");
            for (int i = 0; i < files.Count; i++)
            {
                if (i > 0)
                    sql.Append(", ");
                sql.Append("(FILENAME = " + QuoteString(files[i]) + ")");
            }
            sql.Append(attachOptions == AttachOptions.RebuildLog ? " FOR ATTACH_REBUILD_LOG" : " FOR ATTACH");
            if (attachOptions == AttachOptions.EnableBroker)
                sql.Append(" WITH ENABLE_BROKER");
            else if (attachOptions == AttachOptions.NewBroker)
                sql.Append(" WITH NEW_BROKER");
            else if (attachOptions == AttachOptions.ErrorBrokerConversations)
                sql.Append(" WITH ERROR_BROKER_CONVERSATIONS");

            Execute("Attach database", new SqlCommand(sql.ToString()), null);
            _databases = null;
        }

        internal DataTable Query(string operation, SqlCommand command)
        {
            try
            {
                return _connection.ExecuteWithResults(command);
            }
            catch (SqlException ex)
            {
                throw new FailedOperationException(operation + " failed for Server '" + _connection.ServerInstance + "'.", ex);
            }
        }

        internal void Execute(string operation, SqlCommand command, Action<SqlError> onMessage)
        {
            try
            {
                _connection.ExecuteNonQuery(command, onMessage);
            }
            catch (SqlException ex)
            {
                throw new FailedOperationException(operation + " failed for Server '" + _connection.ServerInstance + "'.", ex);
            }
        }

        internal static string QuoteName(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        internal static string QuoteString(string text)
        {
            return "N'" + text.Replace("'", "''") + "'";
        }
    }

    /// <summary>A database of a server.</summary>
    public class Database
    {
        public Database()
        {
        }

        internal Database(Server parent, string name, int databaseId, int state)
        {
            Parent = parent;
            Name = name;
            // Database ids 1 to 4 are master, tempdb, model and msdb.
            IsSystemObject = databaseId >= 1 && databaseId <= 4;
            IsAccessible = state == 0;
        }

        public string Name { get; set; }

        public Server Parent { get; private set; }

        public bool IsSystemObject { get; private set; }

        /// <summary>True when the database is online.</summary>
        public bool IsAccessible { get; private set; }
    }

    /// <summary>The databases of a server by name (letter case ignored).</summary>
    public class DatabaseCollection : IEnumerable
    {
        private readonly List<Database> _items = new List<Database>();

        internal DatabaseCollection(Server server)
        {
            DataTable table = server.Query("Enumerate databases", new SqlCommand("SELECT name, database_id, state FROM sys.databases"));
            foreach (DataRow row in table.Rows)
                _items.Add(new Database(server, Convert.ToString(row["name"]), Convert.ToInt32(row["database_id"]), Convert.ToInt32(row["state"])));
        }

        /// <summary>The database of that name, or null.</summary>
        public Database this[string name]
        {
            get { return _items.Find(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }

        public bool Contains(string name)
        {
            return this[name] != null;
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    /// <summary>Server settings (sys.configurations).</summary>
    public class Configuration
    {
        private readonly Server _server;

        internal Configuration(Server server)
        {
            _server = server;
        }

        /// <summary>The "media retention" setting: days a backup set is kept.</summary>
        public ConfigProperty MediaRetention
        {
            get { return new ConfigProperty(_server, "media retention"); }
        }
    }

    /// <summary>One server setting.</summary>
    public class ConfigProperty
    {
        private readonly Server _server;
        private readonly string _name;

        internal ConfigProperty(Server server, string name)
        {
            _server = server;
            _name = name;
        }

        /// <summary>The value in use, read from sys.configurations.</summary>
        public int RunValue
        {
            get
            {
                SqlCommand command = new SqlCommand("SELECT value_in_use FROM sys.configurations WHERE name = @name");
                command.Parameters.AddWithValue("@name", _name);
                DataTable table = _server.Query("Read configuration", command);
                if (table.Rows.Count == 0)
                    throw new FailedOperationException("Configuration option '" + _name + "' not found.");
                return Convert.ToInt32(table.Rows[0][0]);
            }
        }
    }

    /// <summary>Read-only facts about the server.</summary>
    public class Information
    {
        private readonly Server _server;

        internal Information(Server server)
        {
            _server = server;
        }

        /// <summary>The folder of the master database's data file.</summary>
        public string MasterDBPath
        {
            get { return MasterFileFolder(0); }
        }

        /// <summary>The folder of the master database's log file.</summary>
        public string MasterDBLogPath
        {
            get { return MasterFileFolder(1); }
        }

        private string MasterFileFolder(int type)
        {
            SqlCommand command = new SqlCommand("SELECT physical_name FROM sys.master_files WHERE database_id = 1 AND type = @type");
            command.Parameters.AddWithValue("@type", type);
            DataTable table = _server.Query("Read master file path", command);
            if (table.Rows.Count == 0)
                throw new FailedOperationException("The master database's files were not found.");
            // The server's own path form is kept: cut at its last '\' or '/'.
            string file = Convert.ToString(table.Rows[0][0]);
            int cut = file.LastIndexOfAny(new[] { '\\', '/' });
            return cut < 0 ? string.Empty : file.Substring(0, cut);
        }
    }

    public enum AttachOptions
    {
        None,
        EnableBroker,
        NewBroker,
        ErrorBrokerConversations,
        RebuildLog
    }

    /// <summary>An SMO operation that failed; the inner exception is the server's error.</summary>
    public class FailedOperationException : Exception
    {
        public FailedOperationException(string message)
            : base(message)
        {
        }

        public FailedOperationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
