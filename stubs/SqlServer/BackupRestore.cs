// Stand-in for SQL Server: BACKUP and RESTORE. A backup of a database is a pg_dump of its
// PostgreSQL database (custom format) written to the file named by DISK = ..., recorded in the
// msdb tables of compat.sql; RESTORE DATABASE runs pg_restore of such a file; RESTORE HEADERONLY,
// FILELISTONLY and VERIFYONLY read the file with pg_restore --list.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Npgsql;

namespace SqlServerStandIn
{
    public class BackupRestore
    {
        private const string PgBin = "/usr/lib/postgresql/15/bin";

        private readonly TdsSession _s;
        private readonly NpgsqlConnection _pg;
        private readonly Func<NpgsqlDataReader, int> _writeResult;

        private List<Tok> _toks;
        private int _pos;
        private List<RpcParameter> _prms;
        private long? _rows;

        public BackupRestore(TdsSession session, NpgsqlConnection pg, Func<NpgsqlDataReader, int> writeResult)
        {
            _s = session;
            _pg = pg;
            _writeResult = writeResult;
        }

        /// <summary>Runs one BACKUP or RESTORE statement; throws with SQL Server's message when it fails.</summary>
        public void Run(List<Tok> toks, List<RpcParameter> prms, byte doneToken)
        {
            _toks = toks;
            _prms = prms;
            _pos = 0;
            bool backup = Next().Is("BACKUP");
            string what = Next().Text.ToUpperInvariant();
            string database = null;
            if (what == "DATABASE" || what == "LOG")
                database = Value();
            Expect(backup ? "TO" : "FROM");
            string device = Device();
            Dictionary<string, string> options = Options();

            // Only BACKUP DATABASE or LOG and RESTORE DATABASE, HEADERONLY, FILELISTONLY and
            // VERIFYONLY are handled here; other forms such as RESTORE LOG or RESTORE LABELONLY
            // throw, whereas SQL Server accepts them.
            if (backup)
                Backup(what == "LOG", database, device, options);
            else if (what == "DATABASE")
                Restore(database, device, options);
            else if (what == "HEADERONLY")
                Header(device);
            else if (what == "FILELISTONLY")
                FileList(device);
            else if (what == "VERIFYONLY")
                Verify(device);
            else
                throw new Exception("RESTORE " + what + " is not supported.");
            _s.WriteDone(doneToken, 0x01, _rows.HasValue ? 0xC1 : 0, _rows);
        }

        // ---- statements -----------------------------------------------------------------------

        private void Backup(bool log, string database, string device, Dictionary<string, string> options)
        {
            // A LOG or DIFFERENTIAL backup still dumps the whole database here and only records
            // type L or I, unlike SQL Server, which backs up just the transaction log or the
            // changed extents.
            string kind = log ? "L" : options.ContainsKey("DIFFERENTIAL") ? "I" : "D";
            int stats = Stats(options);
            DateTime start = DateTime.Now;
            string dir = Path.GetDirectoryName(device);
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                throw new Exception("Cannot open backup device '" + device + "'. Operating system error 3(The system cannot find the path specified.).");

            int tables = Scalar<int>("SELECT count(*)::int FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace"
                + " WHERE c.relkind = 'r' AND n.nspname NOT IN ('pg_catalog', 'information_schema')", null);
            int done = 0, reported = 0;
            // pg_dump writes the file anew, so an existing backup file is replaced, whereas SQL
            // Server by default (NOINIT) appends a new backup set to the media.
            RunTool("pg_dump", new[] { "--format=custom", "--verbose", "--file=" + device, "--dbname=" + database.ToLowerInvariant() }, line =>
            {
                if (stats <= 0 || tables == 0 || !line.Contains("dumping contents of table"))
                    return;
                done++;
                int percent = Math.Min(99, done * 100 / tables);
                while (reported + stats <= percent)
                {
                    reported += stats;
                    Percent(reported);
                }
            });
            if (stats > 0)
                Percent(100);
            long size = new FileInfo(device).Length;
            DateTime finish = DateTime.Now;

            var mediaSet = new Dictionary<string, object>
            {
                { "name", Option(options, "MEDIANAME") },
                { "description", Option(options, "MEDIADESCRIPTION") },
            };
            int mediaSetId = Scalar<int>("INSERT INTO msdb.backupmediaset (media_uuid, media_family_count, name, description, software_name, is_password_protected, is_compressed)"
                + " VALUES (gen_random_uuid(), 1, @name, @description, 'pg_dump', false, false) RETURNING media_set_id", mediaSet);
            var family = new Dictionary<string, object> { { "id", mediaSetId }, { "device", device } };
            Scalar<object>("INSERT INTO msdb.backupmediafamily (media_set_id, family_sequence_number, media_family_id, media_count, physical_device_name, device_type, physical_block_size, mirror)"
                + " VALUES (@id, 1, gen_random_uuid(), 1, @device, 2, 512, 0)", family);
            var set = new Dictionary<string, object>
            {
                { "id", mediaSetId },
                { "name", Option(options, "NAME") },
                { "description", Option(options, "DESCRIPTION") },
                { "start", start },
                { "finish", finish },
                { "type", kind },
                { "size", size },
                { "database", database },
                { "machine", Environment.MachineName },
                { "copyonly", options.ContainsKey("COPY_ONLY") },
                { "checksum", options.ContainsKey("CHECKSUM") },
            };
            // The recovery model is always recorded as FULL and the compressed size always equals
            // the full size, whatever the database's settings or a COMPRESSION option, which SQL
            // Server would honour.
            Scalar<object>("INSERT INTO msdb.backupset (media_set_id, first_family_number, first_media_number, last_family_number, last_media_number, position, name, description,"
                + " user_name, backup_start_date, backup_finish_date, type, backup_size, compressed_backup_size, database_name, server_name, machine_name, recovery_model,"
                + " is_copy_only, has_backup_checksums, is_damaged, is_password_protected, is_snapshot, begins_log_chain)"
                + " VALUES (@id, 1, 1, 1, 1, 1, @name, @description, current_user, @start, @finish, @type, @size, @size, @database, @machine, @machine, 'FULL',"
                + " @copyonly, @checksum, false, false, false, false)", set);

            _s.WriteInfo(3014, 0, string.Format("BACKUP {0} successfully processed {1} pages in {2:0.000} seconds.",
                log ? "LOG" : "DATABASE", size / 8192, (finish - start).TotalSeconds));
        }

        private void Restore(string database, string device, Dictionary<string, string> options)
        {
            int stats = Stats(options);
            DumpInfo info = ReadDump(device);
            string target = database.ToLowerInvariant();
            bool exists = Scalar<object>("SELECT 1 FROM pg_database WHERE datname = @name", new Dictionary<string, object> { { "name", target } }) != null;
            if (exists && !options.ContainsKey("REPLACE") && !string.Equals(target, info.Database, StringComparison.OrdinalIgnoreCase))
                throw new Exception("The backup set holds a backup of a database other than the existing '" + database + "' database.");
            if (!exists)
                Scalar<object>("CREATE DATABASE \"" + target.Replace("\"", "\"\"") + "\" TEMPLATE template0", null);

            int done = 0, reported = 0;
            RunTool("pg_restore", new[] { "--verbose", "--clean", "--if-exists", "--no-owner", "--dbname=" + target, device }, line =>
            {
                if (stats <= 0 || info.Tables == 0 || !line.Contains("processing data for table"))
                    return;
                done++;
                int percent = Math.Min(99, done * 100 / info.Tables);
                while (reported + stats <= percent)
                {
                    reported += stats;
                    Percent(reported);
                }
            });
            if (stats > 0)
                Percent(100);
            _s.WriteInfo(3014, 0, "RESTORE DATABASE successfully processed " + (new FileInfo(device).Length / 8192) + " pages.");
        }

        /// <summary>RESTORE HEADERONLY: the backup set in the file, with what msdb recorded of it.</summary>
        private void Header(string device)
        {
            DumpInfo info = ReadDump(device);
            var values = new Dictionary<string, object>
            {
                { "device", device },
                { "file", Path.GetFileName(device.Replace('\\', '/')) },
                { "database", info.Database },
                { "created", info.Created },
                { "size", new FileInfo(device).Length },
            };
            // One row at most comes back, with Position 1, even when msdb records several backups
            // to this file name; SQL Server lists every backup set on the media.
            Query("SELECT b.name AS \"BackupName\", b.description AS \"BackupDescription\","
                + " CASE coalesce(b.type, 'D') WHEN 'D' THEN 1 WHEN 'L' THEN 2 WHEN 'I' THEN 5 END AS \"BackupType\","
                + " 2 AS \"DeviceType\", 1 AS \"Position\", b.user_name AS \"UserName\", b.server_name AS \"ServerName\","
                + " coalesce(b.database_name, @database) AS \"DatabaseName\", @size AS \"BackupSize\","
                + " coalesce(b.backup_start_date, @created) AS \"BackupStartDate\", coalesce(b.backup_finish_date, @created) AS \"BackupFinishDate\","
                + " b.machine_name AS \"MachineName\", coalesce(b.recovery_model, 'FULL') AS \"RecoveryModel\", coalesce(b.is_copy_only, false) AS \"IsCopyOnly\","
                + " coalesce(b.has_backup_checksums, false) AS \"HasBackupChecksums\""
                + " FROM (SELECT 1) one LEFT JOIN LATERAL (SELECT s.* FROM msdb.backupset s JOIN msdb.backupmediafamily f ON f.media_set_id = s.media_set_id"
                + " WHERE f.physical_device_name = @device OR right(replace(f.physical_device_name, '\\', '/'), length(@file) + 1) = '/' || @file"
                + " ORDER BY (f.physical_device_name = @device) DESC, s.backup_finish_date DESC LIMIT 1) b ON true", values);
        }

        /// <summary>RESTORE FILELISTONLY: the database's data (D) and log (L) files, as PostgreSQL keeps them.</summary>
        private void FileList(string device)
        {
            DumpInfo info = ReadDump(device);
            var values = new Dictionary<string, object> { { "database", info.Database }, { "size", new FileInfo(device).Length } };
            // The file list is made up: two fixed rows named after the dumped database, not the
            // logical and physical files recorded in the backup as SQL Server returns them.
            Query("SELECT @database AS \"LogicalName\", current_setting('data_directory') || '/base/'"
                + " || coalesce((SELECT d.oid::text FROM pg_database d WHERE d.datname = lower(@database)), lower(@database)) AS \"PhysicalName\", 'D' AS \"Type\","
                + " 'PRIMARY' AS \"FileGroupName\", @size AS \"Size\", 1 AS \"FileId\""
                + " UNION ALL SELECT @database || '_log', current_setting('data_directory') || '/pg_wal', 'L', NULL, 0, 2", values);
        }

        private void Verify(string device)
        {
            // Only checks that pg_restore can list the file, then always reports the set as valid;
            // SQL Server reads the backup set to check that it is complete and readable.
            ReadDump(device);
            _s.WriteInfo(3262, 0, "The backup set on file 1 is valid.");
        }

        // ---- the dump file --------------------------------------------------------------------

        private class DumpInfo
        {
            public string Database;
            public DateTime Created;
            public int Tables;
        }

        /// <summary>Reads the dump's table of contents (pg_restore --list); throws when the file is no dump.</summary>
        private static DumpInfo ReadDump(string device)
        {
            if (!File.Exists(device))
                throw new Exception("Cannot open backup device '" + device + "'. Operating system error 2(The system cannot find the file specified.).");
            var info = new DumpInfo();
            string list = RunTool("pg_restore", new[] { "--list", device }, null);
            foreach (string raw in list.Split('\n'))
            {
                string line = raw.Trim();
                if (line.StartsWith(";     dbname:"))
                    info.Database = line.Substring(line.IndexOf(':') + 1).Trim();
                else if (line.StartsWith("; Archive created at"))
                {
                    DateTime created;
                    string text = line.Substring("; Archive created at".Length).Trim();
                    int zone = text.LastIndexOf(' ');
                    if (DateTime.TryParse(zone > 0 ? text.Substring(0, zone) : text, out created) || DateTime.TryParse(text, out created))
                        info.Created = created;
                }
                else if (line.Contains(" TABLE DATA "))
                    info.Tables++;
            }
            if (info.Created == default(DateTime))
                info.Created = File.GetLastWriteTime(device);
            return info;
        }

        /// <summary>Runs pg_dump or pg_restore against the stand-in's PostgreSQL; stdout is returned, each stderr line passed on.</summary>
        private static string RunTool(string tool, string[] args, Action<string> onLine)
        {
            var start = new ProcessStartInfo(Path.Combine(PgBin, tool))
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            var pg = new NpgsqlConnectionStringBuilder(Program.PgSettings);
            if (tool != "pg_restore" || !args.Contains("--list"))
            {
                start.ArgumentList.Add("--host=" + pg.Host);
                start.ArgumentList.Add("--port=" + pg.Port);
                start.ArgumentList.Add("--username=" + pg.Username);
                if (!string.IsNullOrEmpty(pg.Password))
                    start.Environment["PGPASSWORD"] = pg.Password;
            }
            foreach (string a in args)
                start.ArgumentList.Add(a);

            var errors = new List<string>();
            using (Process p = Process.Start(start))
            {
                p.ErrorDataReceived += (sender, e) =>
                {
                    if (e.Data == null)
                        return;
                    lock (errors)
                    {
                        errors.Add(e.Data);
                        onLine?.Invoke(e.Data);
                    }
                };
                p.BeginErrorReadLine();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0)
                {
                    string message = string.Join(" ", errors.Where(e => !e.Contains(": processing") && !e.Contains(": dumping") && !e.Contains(": reading")
                        && !e.Contains(": creating") && !e.Contains(": dropping") && !e.Contains(": executing") && !e.Contains(": saving") && !e.Contains(": last built-in")));
                    throw new Exception((tool == "pg_dump" ? "BACKUP" : "RESTORE") + " is terminating abnormally. " + message);
                }
                return output;
            }
        }

        // ---- messages and queries -------------------------------------------------------------

        private void Percent(int percent)
        {
            _s.WriteInfo(3211, 0, percent + " percent processed.");
        }

        private T Scalar<T>(string sql, Dictionary<string, object> values)
        {
            using (var cmd = Command(sql, values))
            {
                object result = cmd.ExecuteScalar();
                return result == null || result is DBNull ? default(T) : (T)result;
            }
        }

        private void Query(string sql, Dictionary<string, object> values)
        {
            using (var cmd = Command(sql, values))
            using (NpgsqlDataReader reader = cmd.ExecuteReader())
            {
                _rows = _writeResult(reader);
            }
        }

        private NpgsqlCommand Command(string sql, Dictionary<string, object> values)
        {
            var cmd = new NpgsqlCommand(sql, _pg, _s.Transaction);
            if (values != null)
            {
                foreach (KeyValuePair<string, object> v in values)
                    cmd.Parameters.AddWithValue(v.Key, v.Value ?? DBNull.Value);
            }
            return cmd;
        }

        // ---- parsing --------------------------------------------------------------------------

        private Tok Next()
        {
            if (_pos >= _toks.Count)
                throw new Exception("Incorrect syntax near the end of the statement.");
            return _toks[_pos++];
        }

        private bool At(string word)
        {
            return _pos < _toks.Count && _toks[_pos].Is(word);
        }

        private bool AtOp(string op)
        {
            return _pos < _toks.Count && _toks[_pos].IsOp(op);
        }

        private void Expect(string word)
        {
            Tok t = Next();
            if (!t.Is(word))
                throw new Exception("Incorrect syntax near '" + t.Text + "'.");
        }

        /// <summary>A name, literal, number or @parameter, as text.</summary>
        private string Value()
        {
            Tok t = Next();
            switch (t.Kind)
            {
                case TokKind.Var:
                    {
                        string key = t.Text.TrimStart('@').ToLowerInvariant();
                        RpcParameter p = _prms.FirstOrDefault(x => x.Key == key);
                        if (p == null)
                            throw new Exception("Must declare the scalar variable \"" + t.Text + "\".");
                        return p.Value == null ? null : Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture);
                    }
                case TokKind.Str:
                    {
                        string text = t.Text;
                        if (text.StartsWith("N") || text.StartsWith("n") || text.StartsWith("E"))
                            text = text.Substring(1);
                        return text.Substring(1, text.Length - 2).Replace("''", "'");
                    }
                default:
                    return t.Text;
            }
        }

        /// <summary>The first device: DISK = x (other devices of the list are read and ignored).</summary>
        private string Device()
        {
            // SQL Server instead spreads the backup over every listed device as a striped media
            // set.
            string first = null;
            do
            {
                if (At("DISK") || At("TAPE") || At("URL") || At("VIRTUAL_DEVICE"))
                {
                    Next();
                    if (!AtOp("="))
                        throw new Exception("Incorrect syntax near '='.");
                    Next();
                }
                string name = Value();
                if (first == null)
                    first = name;
            }
            while (AtOp(",") && Next() != null);
            return first;
        }

        /// <summary>The WITH options, upper-cased, with their values ("" when they have none).</summary>
        private Dictionary<string, string> Options()
        {
            var options = new Dictionary<string, string>();
            if (!At("WITH"))
                return options;
            Next();
            do
            {
                string name = Next().Text.ToUpperInvariant();
                string value = "";
                if (name == "MOVE")
                {
                    // MOVE ... TO is parsed and dropped here, so files are not relocated as SQL
                    // Server would relocate them.
                    Value();
                    Expect("TO");
                    Value();
                }
                else if (AtOp("="))
                {
                    Next();
                    value = Value();
                }
                options[name] = value;
            }
            while (AtOp(",") && Next() != null);
            return options;
        }

        private static string Option(Dictionary<string, string> options, string name)
        {
            string value;
            return options.TryGetValue(name, out value) && value != "" ? value : null;
        }

        /// <summary>The step of the progress messages: STATS = n, 10 for STATS alone, 0 without it.</summary>
        private static int Stats(Dictionary<string, string> options)
        {
            string value;
            if (!options.TryGetValue("STATS", out value))
                return 0;
            int step;
            return int.TryParse(value, out step) && step > 0 ? Math.Min(step, 100) : 10;
        }
    }
}
