// Stand-in for SQL Server: runs the rewritten statements and stored-procedure calls in
// PostgreSQL and writes their result sets, row counts, output values and errors as TDS tokens.
//
// A stored procedure is the PostgreSQL function of the same name (letter case ignored):
//   RETURNS SETOF refcursor          each cursor is a result set
//   RETURNS SETOF ... / TABLE (...)  one result set
//   OUT / INOUT arguments            the output parameters of the same names
//   RETURNS integer                  the procedure's return value (RETURNSTATUS)
//   RETURNS void                     nothing
// A table-valued parameter comes as jsonb: an array of rows, each an array of the column values.
using System;
using System.Collections.Generic;
using System.Linq;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn
{
    /// <summary>
    /// Runs rewritten batch statements and procedure calls on one PostgreSQL connection and writes
    /// their results back through the session as TDS tokens. Most statements run inside Guarded,
    /// which wraps the work in a savepoint while a transaction is open. Procedure signatures are
    /// read from pg_proc once and then cached for this Executor.
    /// </summary>
    public class Executor
    {
        private const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;

        private readonly TdsSession _s;
        private readonly NpgsqlConnection _pg;
        private readonly Dictionary<string, ProcInfo> _procs = new Dictionary<string, ProcInfo>();
        private bool _fmtOnly;

        private class ProcInfo
        {
            public string Name;
            public bool RetSet;
            public string RetType;
            public string[] ArgNames;
            public string[] Modes;
            public string[] ArgTypes;
        }

        public Executor(TdsSession session, NpgsqlConnection pg)
        {
            _s = session;
            _pg = pg;
        }

        // ---- batches --------------------------------------------------------------------------

        /// <summary>Runs a batch (or the statement of sp_executesql when inProc); false after an error.</summary>
        public bool RunBatch(string sql, List<RpcParameter> prms, bool inProc)
        {
            var names = new Dictionary<string, string>();
            List<Statement> statements;
            try
            {
                statements = Rewriter.Rewrite(sql ?? "", names);
            }
            catch (Exception ex)
            {
                _s.WriteError(102, 15, "Incorrect syntax: " + ex.Message);
                _s.WriteDone(inProc ? DoneProc : Done, 0x0002, 0, null);
                return false;
            }
            byte token = inProc ? DoneInProc : Done;
            foreach (Statement st in statements)
            {
                // The batch stops at the first failing statement, unlike SQL Server, where an
                // error such as a constraint violation ends only that statement and the batch goes
                // on unless XACT_ABORT is on.
                if (!RunStatement(st, prms, names, token))
                {
                    _s.WriteDone(inProc ? DoneProc : Done, 0x0002, 0, null);
                    return false;
                }
            }
            if (!inProc)
                _s.WriteDone(Done, 0, 0, null);
            return true;
        }

        private bool RunStatement(Statement st, List<RpcParameter> prms, Dictionary<string, string> names, byte token)
        {
            switch (st.Kind)
            {
                case StatementKind.FmtOnlyOn: _fmtOnly = true; return true;
                case StatementKind.FmtOnlyOff: _fmtOnly = false; return true;
                case StatementKind.Begin: _s.BeginTransaction(); _s.WriteDone(token, 0x01, 0, null); return true;
                case StatementKind.Commit: _s.CommitTransaction(); _s.WriteDone(token, 0x01, 0, null); return true;
                case StatementKind.Rollback: _s.RollbackTransaction(); _s.WriteDone(token, 0x01, 0, null); return true;
                case StatementKind.Exec:
                    {
                        var args = st.Args;
                        return CallProcedure(st.ProcName, args, prms, names, false, null);
                    }
                case StatementKind.BackupRestore:
                    return Guarded(() => new BackupRestore(_s, _pg, r => WriteResult(r, names)).Run(st.Tokens, prms, token));
            }
            // Under FMTONLY a row-returning statement is still run in PostgreSQL, and only its
            // rows are held back in WriteResult, unlike SQL Server, which returns the column
            // metadata without running the statement.
            if (_fmtOnly && !st.ReturnsRows)
                return true;
            List<NpgsqlParameter> pgParams = prms.Select(p => ToPg(p.Key, p)).ToList();
            return Guarded(() =>
            {
                while (true)
                {
                    try
                    {
                        using (var cmd = new NpgsqlCommand(st.Sql, _pg, _s.Transaction))
                        {
                            foreach (NpgsqlParameter p in pgParams)
                                cmd.Parameters.Add(p.Clone());
                            using (var reader = cmd.ExecuteReader())
                            {
                                if (reader.FieldCount > 0)
                                {
                                    int rows = WriteResult(reader, names);
                                    _s.WriteDone(token, 0x01, 0xC1, rows);
                                }
                                else
                                    _s.WriteDone(token, 0x01, 0, reader.RecordsAffected >= 0 ? reader.RecordsAffected : (long?)null);
                            }
                        }
                        return;
                    }
                    catch (PostgresException ex) when (EmptyDateParameter(ex, pgParams) >= 0)
                    {
                        // SQL Server stores '' in a date or datetime column as 1900-01-01.
                        pgParams[EmptyDateParameter(ex, pgParams)].Value = "1900-01-01";
                        _s.Transaction?.Rollback("tds_statement");
                        _s.Transaction?.Save("tds_statement");
                    }
                }
            });
        }

        /// <summary>The index of the text parameter holding '' that PostgreSQL refused as a date or
        /// time ("... parameter $n = ''"), or -1.</summary>
        private static int EmptyDateParameter(PostgresException ex, List<NpgsqlParameter> pgParams)
        {
            if (ex.SqlState != "22007" || ex.Where == null)
                return -1;
            var match = System.Text.RegularExpressions.Regex.Match(ex.Where, @"parameter \$(\d+) = ''");
            int i = match.Success ? int.Parse(match.Groups[1].Value) - 1 : -1;
            return i >= 0 && i < pgParams.Count && "".Equals(pgParams[i].Value) ? i : -1;
        }

        /// <summary>Runs work inside a savepoint when a transaction is open; writes an ERROR token on failure.</summary>
        private bool Guarded(Action work)
        {
            NpgsqlTransaction tx = _s.Transaction;
            try
            {
                tx?.Save("tds_statement");
                work();
                tx?.Release("tds_statement");
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null)
                {
                    try { tx.Rollback("tds_statement"); } catch { }
                }
                WriteError(ex);
                return false;
            }
        }

        private void WriteError(Exception ex)
        {
            var pe = ex as PostgresException;
            if (pe == null)
            {
                Console.Error.WriteLine("stand-in: " + ex);
                _s.WriteError(50000, 16, ex.Message);
                return;
            }
            int number;
            switch (pe.SqlState)
            {
                case "23505": number = 2627; break;   // unique / primary key violation
                case "23503": number = 547; break;    // foreign key
                case "23514": number = 547; break;    // check constraint
                case "23502": number = 515; break;    // NULL into a NOT NULL column
                // A deadlock is reported at severity 16 and only the statement savepoint is rolled
                // back, unlike SQL Server, which reports 1205 at severity 13 and rolls back the
                // victim's whole transaction.
                case "40P01": number = 1205; break;   // deadlock
                case "42P01": number = 208; break;    // invalid object name
                case "42703": number = 207; break;    // invalid column name
                case "42883": number = 2812; break;   // no such function / procedure
                case "22012": number = 8134; break;   // divide by zero
                case "22001": number = 8152; break;   // string or binary data would be truncated
                case "22003": number = 8115; break;   // arithmetic overflow
                case "22007": case "22008": number = 241; break; // conversion of date/time
                case "22P02": number = 245; break;    // conversion failed
                case "42601": number = 102; break;    // syntax
                case "P0001": number = 50000; break;  // RAISE EXCEPTION (RAISERROR)
                default: number = 50000; break;
            }
            string message = pe.MessageText;
            // Every duplicate key, a primary key's included, is reported as a UNIQUE KEY violation
            // followed by PostgreSQL's detail text, whereas SQL Server names PRIMARY KEY
            // constraints as such.
            if (number == 2627)
                message = "Violation of UNIQUE KEY constraint '" + pe.ConstraintName + "'. Cannot insert duplicate key in object '" + pe.TableName + "'. " + pe.Detail;
            else if (number == 547)
                message = "The statement conflicted with the constraint \"" + pe.ConstraintName + "\" on table \"" + pe.TableName + "\". " + pe.Detail;
            Console.Error.WriteLine("stand-in: " + pe.SqlState + " " + pe.MessageText + (pe.BatchCommand != null ? " | " + pe.BatchCommand.CommandText : ""));
            _s.WriteError(number, 16, message);
        }

        // ---- results --------------------------------------------------------------------------

        private int WriteResult(NpgsqlDataReader reader, IDictionary<string, string> names)
        {
            int n = reader.FieldCount;
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var values = new object[n];
                for (int i = 0; i < n; i++)
                {
                    try
                    {
                        values[i] = reader.GetValue(i);
                    }
                    catch (InvalidCastException)
                    {
                        values[i] = reader.GetString(i);
                    }
                }
                rows.Add(values);
            }
            var columnNames = new List<string>();
            var types = new List<TdsType>();
            for (int i = 0; i < n; i++)
            {
                string name = reader.GetName(i);
                columnNames.Add(name == "?column?" ? "" : NameCase.Restore(name, names));
                types.Add(TdsType.ForColumn(reader.GetFieldType(i), reader.GetDataTypeName(i), rows, i));
            }
            _s.WriteColumns(columnNames, types);
            if (_fmtOnly)
                return 0;
            foreach (object[] row in rows)
                _s.WriteRow(types, row);
            return rows.Count;
        }

        private static NpgsqlParameter ToPg(string name, RpcParameter p)
        {
            var np = new NpgsqlParameter { ParameterName = name };
            object v = p.Value;
            switch (p.Type.Code)
            {
                case TdsType.NVarChar: case TdsType.VarChar: case TdsType.NChar: case TdsType.Char:
                case TdsType.NText: case TdsType.Text: case TdsType.Xml: case TdsType.Table:
                    np.NpgsqlDbType = NpgsqlDbType.Unknown;
                    break;
                case TdsType.IntN: case TdsType.Int1: case TdsType.Int2: case TdsType.Int4: case TdsType.Int8:
                    np.NpgsqlDbType = p.Type.Length == 8 ? NpgsqlDbType.Bigint : p.Type.Length == 4 ? NpgsqlDbType.Integer : NpgsqlDbType.Smallint;
                    break;
                case TdsType.BitN: case TdsType.Bit: np.NpgsqlDbType = NpgsqlDbType.Boolean; break;
                case TdsType.FltN: case TdsType.Flt4: case TdsType.Flt8: np.NpgsqlDbType = NpgsqlDbType.Double; break;
                case TdsType.DecimalN: case TdsType.NumericN: case TdsType.MoneyN: case TdsType.Money: case TdsType.Money4:
                    np.NpgsqlDbType = NpgsqlDbType.Numeric;
                    break;
                case TdsType.DateTimeN: case TdsType.DateTime: case TdsType.DateTime4: case TdsType.DateTime2:
                    np.NpgsqlDbType = NpgsqlDbType.Timestamp;
                    break;
                case TdsType.DateTimeOffset: np.NpgsqlDbType = NpgsqlDbType.Timestamp; break;
                case TdsType.Date: np.NpgsqlDbType = NpgsqlDbType.Date; break;
                case TdsType.Time: np.NpgsqlDbType = NpgsqlDbType.Time; break;
                case TdsType.Guid: np.NpgsqlDbType = NpgsqlDbType.Uuid; break;
                case TdsType.VarBinary: case TdsType.Binary: case TdsType.Image: np.NpgsqlDbType = NpgsqlDbType.Bytea; break;
            }
            np.Value = v ?? DBNull.Value;
            return np;
        }

        // ---- stored procedures ----------------------------------------------------------------

        /// <summary>An RPC call of a stored procedure by name.</summary>
        public bool RunProcedure(string name, List<RpcParameter> prms)
        {
            var args = new List<ProcArg>();
            for (int i = 0; i < prms.Count; i++)
            {
                args.Add(new ProcArg
                {
                    Name = prms[i].Name.Length > 0 ? prms[i].Key : null,
                    Expr = "@p" + i,
                    Output = prms[i].IsOutput,
                    Source = prms[i],
                });
            }
            var pgParams = new List<NpgsqlParameter>();
            for (int i = 0; i < prms.Count; i++)
                pgParams.Add(ToPg("p" + i, prms[i]));
            return CallProcedure(name, args, null, null, true, pgParams);
        }

        private bool CallProcedure(string rawName, List<ProcArg> args, List<RpcParameter> batchParams, Dictionary<string, string> names,
            bool rpc, List<NpgsqlParameter> pgParams)
        {
            names = names ?? new Dictionary<string, string>();
            string name = rawName.Split(';')[0];
            // Only the last dotted part is kept, so the schema given in the name is ignored and
            // the function is found through PostgreSQL's search path, unlike SQL Server, which
            // looks in the named schema.
            name = name.Substring(name.LastIndexOf('.') + 1).Trim('[', ']', '"', ' ');
            byte endToken = DoneProc;
            ProcInfo proc;
            try
            {
                proc = Lookup(name);
            }
            catch (Exception ex)
            {
                WriteError(ex);
                _s.WriteDone(endToken, 0x0002, 0, null);
                return false;
            }
            if (proc == null)
            {
                _s.WriteError(2812, 16, "Could not find stored procedure '" + name + "'.");
                _s.WriteDone(endToken, 0x0002, 0, null);
                return false;
            }
            NameCase.Add(names, name);

            // the call, with named arguments cast to the function's argument types
            var callArgs = new List<string>();
            var inArgs = new List<int>();
            for (int k = 0; k < proc.ArgTypes.Length; k++)
            {
                string mode = k < proc.Modes.Length ? proc.Modes[k] : "i";
                if (mode == "i" || mode == "b" || mode == "v")
                    inArgs.Add(k);
            }
            int position = 0;
            var more = new List<string>();
            foreach (ProcArg a in args)
            {
                int idx = -1;
                if (a.Name != null)
                {
                    for (int k = 0; k < proc.ArgNames.Length; k++)
                    {
                        if (string.Equals(proc.ArgNames[k], a.Name, StringComparison.OrdinalIgnoreCase) && inArgs.Contains(k))
                            idx = k;
                    }
                    if (idx < 0)
                    {
                        bool outOnly = proc.ArgNames.Any(n => string.Equals(n, a.Name, StringComparison.OrdinalIgnoreCase));
                        if (outOnly && a.Output)
                            continue;
                        // PostgreSQL takes at most 100 arguments: a procedure given more has a
                        // last argument "more" (jsonb) that gets the others by name, as text.
                        if (!outOnly && proc.ArgNames.Any(n => string.Equals(n, "more", StringComparison.OrdinalIgnoreCase)))
                        {
                            more.Add("'" + a.Name.ToLowerInvariant() + "', (" + a.Expr + ")::text");
                            continue;
                        }
                        _s.WriteError(8145, 16, "@" + a.Name + " is not a parameter for procedure " + name + ".");
                        _s.WriteDone(endToken, 0x0002, 0, null);
                        return false;
                    }
                }
                else if (position < inArgs.Count)
                    idx = inArgs[position++];
                else
                {
                    _s.WriteError(8144, 16, "Procedure or function " + name + " has too many arguments specified.");
                    _s.WriteDone(endToken, 0x0002, 0, null);
                    return false;
                }
                string value = "(" + a.Expr + ")::" + proc.ArgTypes[idx];
                callArgs.Add(a.Name != null ? "\"" + proc.ArgNames[idx] + "\" => " + value : value);
            }
            if (more.Count > 0)
                callArgs.Add("\"more\" => jsonb_build_object(" + string.Join(", ", more) + ")");
            string call = "\"" + proc.Name + "\"(" + string.Join(", ", callArgs) + ")";
            bool hasOut = proc.Modes.Any(m => m == "o" || m == "b");

            int status = 0;
            Dictionary<string, object> outputs = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            bool ok;
            if (proc.RetSet && proc.RetType == "refcursor" || !proc.RetSet && proc.RetType == "refcursor" && !hasOut)
                ok = RunCursors(call, pgParams, batchParams, names);
            else
            {
                ok = Guarded(() =>
                {
                    bool rows = proc.RetSet || (!hasOut && proc.RetType != "void" && proc.RetType != "integer");
                    string sql = proc.RetType == "void" || (!proc.RetSet && !hasOut && proc.RetType == "integer") ? "SELECT " + call : "SELECT * FROM " + call;
                    using (var cmd = Command(sql, pgParams, batchParams))
                    using (var reader = cmd.ExecuteReader())
                    {
                        if (rows)
                        {
                            int count = WriteResult(reader, names);
                            _s.WriteDone(DoneInProc, 0x01, 0xC1, count);
                        }
                        else if (reader.Read())
                        {
                            for (int i = 0; i < reader.FieldCount; i++)
                                outputs[reader.GetName(i)] = reader.GetValue(i);
                            if (!hasOut && proc.RetType == "integer" && !reader.IsDBNull(0))
                                status = reader.GetInt32(0);
                        }
                    }
                });
            }
            if (!ok)
            {
                _s.WriteDone(endToken, 0x0002, 0, null);
                return false;
            }
            _s.WriteReturnStatus(status);
            if (rpc)
            {
                for (int i = 0; i < args.Count; i++)
                {
                    RpcParameter p = args[i].Source;
                    if (p == null || !p.IsOutput)
                        continue;
                    object value;
                    if (!outputs.TryGetValue(p.Key, out value))
                        value = p.Value;
                    _s.WriteReturnValue(i, p.Name, p.Type.ForOutput(), value);
                }
            }
            _s.WriteDone(DoneProc, rpc ? 0 : 0x01, 0, null);
            return true;
        }

        private NpgsqlCommand Command(string sql, List<NpgsqlParameter> pgParams, List<RpcParameter> batchParams)
        {
            var cmd = new NpgsqlCommand(sql, _pg, _s.Transaction);
            if (pgParams != null)
            {
                foreach (NpgsqlParameter p in pgParams)
                    cmd.Parameters.Add(p.Clone());
            }
            if (batchParams != null)
            {
                foreach (RpcParameter p in batchParams)
                    cmd.Parameters.Add(ToPg(p.Key, p));
            }
            return cmd;
        }

        /// <summary>A function that returns refcursors: each cursor becomes a result set.</summary>
        private bool RunCursors(string call, List<NpgsqlParameter> pgParams, List<RpcParameter> batchParams, Dictionary<string, string> names)
        {
            bool own = _s.Transaction == null;
            NpgsqlTransaction tx = own ? _pg.BeginTransaction() : null;
            bool ok = Guarded(() =>
            {
                var cursors = new List<string>();
                using (var cmd = Command("SELECT * FROM " + call, pgParams, batchParams))
                {
                    cmd.Transaction = tx ?? _s.Transaction;
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                            cursors.Add(reader.GetString(0));
                    }
                }
                foreach (string cursor in cursors)
                {
                    using (var fetch = new NpgsqlCommand("FETCH ALL FROM \"" + cursor.Replace("\"", "\"\"") + "\"", _pg, tx ?? _s.Transaction))
                    using (var reader = fetch.ExecuteReader())
                    {
                        int count = WriteResult(reader, names);
                        _s.WriteDone(DoneInProc, 0x01, 0xC1, count);
                    }
                }
            });
            if (own)
            {
                if (ok) tx.Commit(); else tx.Rollback();
            }
            return ok;
        }

        private ProcInfo Lookup(string name)
        {
            ProcInfo info;
            string key = name.ToLowerInvariant();
            // Signatures stay cached for the life of this Executor, so a function that is changed
            // after its first call keeps its old argument list here, unlike SQL Server, which uses
            // the current definition at each call.
            if (_procs.TryGetValue(key, out info))
                return info;
            const string sql =
                "SELECT p.proname, p.proretset, format_type(p.prorettype, NULL), coalesce(p.proargnames, '{}'::text[]), " +
                "coalesce(p.proargmodes::text[], '{}'::text[]), " +
                "ARRAY(SELECT format_type(u.t, NULL) FROM unnest(coalesce(p.proallargtypes, p.proargtypes::oid[])) WITH ORDINALITY u(t, o) ORDER BY u.o) " +
                "FROM pg_proc p WHERE lower(p.proname) = @name AND p.pronamespace IN " +
                "(SELECT oid FROM pg_namespace WHERE nspname = ANY (current_schemas(false))) ORDER BY p.pronargs DESC LIMIT 1";
            using (var cmd = new NpgsqlCommand(sql, _pg, _s.Transaction))
            {
                cmd.Parameters.AddWithValue("name", key);
                using (var reader = cmd.ExecuteReader())
                {
                    if (!reader.Read())
                        return null;
                    info = new ProcInfo
                    {
                        Name = reader.GetString(0),
                        RetSet = reader.GetBoolean(1),
                        RetType = reader.GetString(2),
                        ArgNames = (string[])reader.GetValue(3),
                        Modes = (string[])reader.GetValue(4),
                        ArgTypes = (string[])reader.GetValue(5),
                    };
                }
            }
            if (info.Modes.Length == 0)
                info.Modes = info.ArgTypes.Select(t => "i").ToArray();
            if (info.ArgNames.Length < info.ArgTypes.Length)
                info.ArgNames = info.ArgNames.Concat(Enumerable.Repeat("", info.ArgTypes.Length - info.ArgNames.Length)).ToArray();
            _procs[key] = info;
            return info;
        }
    }
}
