// Stand-in for the Oracle data provider (ODP.NET): OracleConnection. No Oracle server exists on
// this system: a connection whose data source is this machine (localhost, 127.0.0.1 or the
// machine's name, with any port or service) hands on to the program's PostgreSQL database
// through Npgsql, on the port and database the stand-ins' settings name (NPOS_PG_PORT, default
// 54329; NPOS_DB, default npos); any other data source fails with ORA-12541.
using System;
using System.Data;
using System.Data.Common;
using Npgsql;

#if ODP_UNMANAGED
namespace Oracle.DataAccess.Client
#else
namespace Oracle.ManagedDataAccess.Client
#endif
{
    /// <summary>A connection to an Oracle database: PostgreSQL on this machine.</summary>
    public sealed class OracleConnection : DbConnection, ICloneable
    {
        /// <summary>ORA-12541: TNS:no listener.</summary>
        internal const int NoListenerErrorNumber = 12541;

        private string connectionString = string.Empty;
        internal NpgsqlConnection pg;

        public OracleConnection()
        {
        }

        public OracleConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value ?? string.Empty; }
        }

        public override string Database
        {
            get { return string.Empty; }
        }

        public override string DataSource
        {
            get
            {
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
                builder.ConnectionString = connectionString;
                object dataSource;
                return builder.TryGetValue("Data Source", out dataSource) ? Convert.ToString(dataSource) : string.Empty;
            }
        }

        public override string ServerVersion
        {
            get
            {
                if (State != ConnectionState.Open) throw new InvalidOperationException("Connection must be open for this operation.");
                return pg.ServerVersion;
            }
        }

        public override ConnectionState State
        {
            get { return pg == null ? ConnectionState.Closed : pg.State; }
        }

        /// <summary>Opens PostgreSQL on this machine for a data source on this machine.</summary>
        public override void Open()
        {
            string host = DataSource.Split(',', ':', '/', '\\')[0].Trim();
            if (!(host.Equals("localhost", StringComparison.OrdinalIgnoreCase) || host == "127.0.0.1"
                  || host.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase)))
                throw new OracleException(NoListenerErrorNumber, "ORA-12541: TNS:no listener (" + DataSource + ").");
            pg = new NpgsqlConnection(string.Format("Host=127.0.0.1;Port={0};Database={1};Username=postgres",
                Environment.GetEnvironmentVariable("NPOS_PG_PORT") ?? "54329", Environment.GetEnvironmentVariable("NPOS_DB") ?? "npos"));
            try
            {
                pg.Open();
            }
            catch (Exception ex)
            {
                pg = null;
                throw new OracleException(NoListenerErrorNumber, "ORA-12541: TNS:no listener. " + ex.Message);
            }
        }

        public override void Close()
        {
            if (pg != null) pg.Close();
            pg = null;
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new InvalidOperationException("Connection must be open for this operation.");
        }

        public new OracleTransaction BeginTransaction()
        {
            return BeginTransaction(IsolationLevel.ReadCommitted);
        }

        public new OracleTransaction BeginTransaction(IsolationLevel isolationLevel)
        {
            return (OracleTransaction)BeginDbTransaction(isolationLevel);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (State != ConnectionState.Open) throw new InvalidOperationException("Connection must be open for this operation.");
            return new OracleTransaction(this, isolationLevel) { pg = this.pg.BeginTransaction(isolationLevel) };
        }

        public new OracleCommand CreateCommand()
        {
            return new OracleCommand(string.Empty, this);
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        protected override DbProviderFactory DbProviderFactory
        {
            get { return OracleClientFactory.Instance; }
        }

        public object Clone()
        {
            return new OracleConnection(connectionString);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }
    }

    /// <summary>Makes the provider's objects for generic ADO.NET code.</summary>
    public sealed class OracleClientFactory : DbProviderFactory
    {
        public static readonly OracleClientFactory Instance = new OracleClientFactory();

        public override DbCommand CreateCommand()
        {
            return new OracleCommand();
        }

        public override DbConnection CreateConnection()
        {
            return new OracleConnection();
        }

        public override DbParameter CreateParameter()
        {
            return new OracleParameter();
        }

        public override DbDataAdapter CreateDataAdapter()
        {
            return new OracleDataAdapter();
        }

        public override DbCommandBuilder CreateCommandBuilder()
        {
            throw new NotSupportedException("The Oracle stand-in has no command builder.");
        }
    }

    /// <summary>An error reported by the Oracle provider, with its ORA error number.</summary>
    [Serializable]
    public sealed class OracleException : DbException
    {
        private readonly int number;

        internal OracleException(int number, string message)
            : base(message)
        {
            this.number = number;
        }

        public int Number
        {
            get { return number; }
        }

        public override int ErrorCode
        {
            get { return number; }
        }
    }

    /// <summary>A transaction on an open connection: PostgreSQL's.</summary>
    public sealed class OracleTransaction : DbTransaction
    {
        private readonly OracleConnection connection;
        private readonly IsolationLevel isolationLevel;
        internal NpgsqlTransaction pg;

        internal OracleTransaction(OracleConnection connection, IsolationLevel isolationLevel)
        {
            this.connection = connection;
            this.isolationLevel = isolationLevel;
        }

        public new OracleConnection Connection
        {
            get { return connection; }
        }

        protected override DbConnection DbConnection
        {
            get { return connection; }
        }

        public override IsolationLevel IsolationLevel
        {
            get { return isolationLevel; }
        }

        public override void Commit()
        {
            pg.Commit();
        }

        public override void Rollback()
        {
            pg.Rollback();
        }
    }
}
