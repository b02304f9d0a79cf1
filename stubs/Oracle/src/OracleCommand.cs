// Stand-in for the Oracle data provider (ODP.NET): OracleCommand and OracleDataAdapter. A
// command runs on the connection's PostgreSQL database through Npgsql: its ":name" parameters
// are sent as Npgsql's "@name" (by position when not bound by name), its values as given.
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Npgsql;

#if ODP_UNMANAGED
namespace Oracle.DataAccess.Client
#else
namespace Oracle.ManagedDataAccess.Client
#endif
{
    /// <summary>A SQL statement or stored procedure for an Oracle connection.</summary>
    public sealed class OracleCommand : DbCommand, ICloneable
    {
        private readonly OracleParameterCollection parameters = new OracleParameterCollection();
        private string commandText = string.Empty;
        private int commandTimeout;
        private CommandType commandType = CommandType.Text;
        private OracleConnection connection;
        private OracleTransaction transaction;
        private UpdateRowSource updatedRowSource = UpdateRowSource.Both;

        public OracleCommand()
        {
        }

        public OracleCommand(string cmdText)
        {
            CommandText = cmdText;
        }

        public OracleCommand(string cmdText, OracleConnection conn)
        {
            CommandText = cmdText;
            connection = conn;
        }

        /// <summary>True binds parameters by name, false (the default) by position.</summary>
        public bool BindByName { get; set; }

        /// <summary>The number of rows an array-bound execution sends.</summary>
        public int ArrayBindCount { get; set; }

        public override string CommandText
        {
            get { return commandText; }
            set { commandText = value ?? string.Empty; }
        }

        public override int CommandTimeout
        {
            get { return commandTimeout; }
            set
            {
                if (value < 0) throw new ArgumentOutOfRangeException("value");
                commandTimeout = value;
            }
        }

        public override CommandType CommandType
        {
            get { return commandType; }
            set { commandType = value; }
        }

        public new OracleConnection Connection
        {
            get { return connection; }
            set { connection = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set { connection = (OracleConnection)value; }
        }

        public new OracleParameterCollection Parameters
        {
            get { return parameters; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return parameters; }
        }

        public new OracleTransaction Transaction
        {
            get { return transaction; }
            set { transaction = value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return transaction; }
            set { transaction = (OracleTransaction)value; }
        }

        [DefaultValue(true)]
        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource
        {
            get { return updatedRowSource; }
            set { updatedRowSource = value; }
        }

        public new OracleParameter CreateParameter()
        {
            return new OracleParameter();
        }

        protected override DbParameter CreateDbParameter()
        {
            return CreateParameter();
        }

        public override void Cancel()
        {
        }

        public override void Prepare()
        {
            RequireOpenConnection();
        }

        public override int ExecuteNonQuery()
        {
            using (NpgsqlCommand command = ToPg())
                return command.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            using (NpgsqlCommand command = ToPg())
                return command.ExecuteScalar();
        }

        public new OracleDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        public new OracleDataReader ExecuteReader(CommandBehavior behavior)
        {
            using (NpgsqlCommand command = ToPg())
                return new OracleDataReader(command.ExecuteReader(behavior));
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return ExecuteReader(behavior);
        }

        /// <summary>Every execution needs an open connection.</summary>
        private void RequireOpenConnection()
        {
            if (connection == null)
                throw new InvalidOperationException("The command has no connection.");
            if (connection.State != ConnectionState.Open)
                throw new InvalidOperationException("Connection must be open for this operation.");
        }

        /// <summary>The command as Npgsql runs it on the connection's PostgreSQL database.</summary>
        private NpgsqlCommand ToPg()
        {
            RequireOpenConnection();
            int position = 0;
            string sql = commandType == CommandType.StoredProcedure ? commandText : Regex.Replace(commandText, @"(?<![:\w]):(\w+)",
                m => "@" + (BindByName || position >= parameters.Count ? m.Groups[1].Value : parameters[position++].ParameterName.TrimStart(':')));
            NpgsqlCommand command = new NpgsqlCommand(sql, connection.pg, transaction == null ? null : transaction.pg);
            command.CommandType = commandType;
            command.CommandTimeout = commandTimeout;
            foreach (OracleParameter parameter in parameters)
                command.Parameters.Add(new NpgsqlParameter(parameter.ParameterName.TrimStart(':'), parameter.Value ?? DBNull.Value) { Direction = parameter.Direction });
            return command;
        }

        public object Clone()
        {
            OracleCommand clone = new OracleCommand(commandText, connection);
            clone.CommandType = commandType;
            clone.CommandTimeout = commandTimeout;
            clone.Transaction = transaction;
            clone.BindByName = BindByName;
            clone.ArrayBindCount = ArrayBindCount;
            foreach (OracleParameter parameter in parameters)
                clone.Parameters.Add((OracleParameter)parameter.Clone());
            return clone;
        }
    }

    /// <summary>Fills data sets from an Oracle command.</summary>
    public sealed class OracleDataAdapter : DbDataAdapter
    {
        public OracleDataAdapter()
        {
        }

        public OracleDataAdapter(OracleCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public OracleDataAdapter(string selectCommandText, OracleConnection selectConnection)
        {
            SelectCommand = new OracleCommand(selectCommandText, selectConnection);
        }

        public OracleDataAdapter(string selectCommandText, string selectConnectionString)
        {
            SelectCommand = new OracleCommand(selectCommandText, new OracleConnection(selectConnectionString));
        }

        public new OracleCommand SelectCommand
        {
            get { return (OracleCommand)base.SelectCommand; }
            set { base.SelectCommand = value; }
        }

        public new OracleCommand InsertCommand
        {
            get { return (OracleCommand)base.InsertCommand; }
            set { base.InsertCommand = value; }
        }

        public new OracleCommand UpdateCommand
        {
            get { return (OracleCommand)base.UpdateCommand; }
            set { base.UpdateCommand = value; }
        }

        public new OracleCommand DeleteCommand
        {
            get { return (OracleCommand)base.DeleteCommand; }
            set { base.DeleteCommand = value; }
        }
    }
}
