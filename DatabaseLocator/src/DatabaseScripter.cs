/*
 * Builds CREATE scripts from a SQL Server database's catalog and writes them as .sql files in a
 * folder. GenerateScripts opens one connection and hands it first to WriteTables, then to
 * WriteModules. WriteTables assembles table scripts from INFORMATION_SCHEMA column and primary-key
 * rows. WriteModules copies the stored definitions from sys.sql_modules. Both load whole result
 * sets through Read before writing. Quote brackets identifiers, TypeName renders column types, and
 * FileName turns a bracketed table name into a file name. Existing files with the same names are
 * overwritten.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;

namespace VeldeBex.ScriptDb
{
    /// <summary>
    /// Writes the CREATE scripts of a database's tables, views, procedures, functions and
    /// triggers into a folder.
    /// </summary>
    public class DatabaseScripter
    {
        /// <summary>
        /// True writes every table into Tables.sql; false writes one file per table into the
        /// Tables folder.
        /// </summary>
        public bool TableOneFile { get; set; }

        /// <summary>
        /// Tables are written before modules. If either step throws, the connection is still
        /// disposed, and any files already written stay in place.
        /// </summary>
        public void GenerateScripts(string connectionString, string outputFolder)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                WriteTables(connection, outputFolder);
                WriteModules(connection, outputFolder);
            }
        }

        private void WriteTables(SqlConnection connection, string outputFolder)
        {
            // BASE TABLE excludes views. Ordering by ORDINAL_POSITION makes columns appear in
            // their declared order within each script.
            DataTable columns = Read(connection,
                "SELECT c.TABLE_SCHEMA, c.TABLE_NAME, c.COLUMN_NAME, c.DATA_TYPE, c.CHARACTER_MAXIMUM_LENGTH, " +
                "c.NUMERIC_PRECISION, c.NUMERIC_SCALE, c.IS_NULLABLE, c.COLUMN_DEFAULT " +
                "FROM INFORMATION_SCHEMA.COLUMNS c INNER JOIN INFORMATION_SCHEMA.TABLES t " +
                "ON t.TABLE_SCHEMA = c.TABLE_SCHEMA AND t.TABLE_NAME = c.TABLE_NAME " +
                "WHERE t.TABLE_TYPE = 'BASE TABLE' ORDER BY c.TABLE_SCHEMA, c.TABLE_NAME, c.ORDINAL_POSITION");
            // Only primary-key constraints are read. The key ordinal keeps the key columns in the
            // key's own order.
            DataTable keys = Read(connection,
                "SELECT k.TABLE_SCHEMA, k.TABLE_NAME, k.CONSTRAINT_NAME, k.COLUMN_NAME " +
                "FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE k INNER JOIN INFORMATION_SCHEMA.TABLE_CONSTRAINTS tc " +
                "ON tc.CONSTRAINT_SCHEMA = k.CONSTRAINT_SCHEMA AND tc.CONSTRAINT_NAME = k.CONSTRAINT_NAME " +
                "WHERE tc.CONSTRAINT_TYPE = 'PRIMARY KEY' ORDER BY k.TABLE_SCHEMA, k.TABLE_NAME, k.ORDINAL_POSITION");

            // Scripts by "schema.table", in the order the tables were read.
            List<string> order = new List<string>();
            Dictionary<string, StringBuilder> scripts = new Dictionary<string, StringBuilder>();
            foreach (DataRow row in columns.Rows)
            {
                string table = Quote(row["TABLE_SCHEMA"]) + "." + Quote(row["TABLE_NAME"]);
                StringBuilder script;
                // The first row of a table opens its script, and each later row first closes the
                // previous column with a comma. Example: Id int NOT NULL, then Name nvarchar(50)
                // NULL gives "CREATE TABLE [dbo].[Item] (", "    [Id] int NOT NULL,", "    [Name]
                // nvarchar(50) NULL".
                if (!scripts.TryGetValue(table, out script))
                {
                    script = new StringBuilder("CREATE TABLE " + table + " (" + Environment.NewLine);
                    scripts.Add(table, script);
                    order.Add(table);
                }
                else
                {
                    script.Append("," + Environment.NewLine);
                }
                script.Append("    " + Quote(row["COLUMN_NAME"]) + " " + TypeName(row));
                // The default is appended as the catalog text, for example ((0)), without any
                // quoting.
                if (row["COLUMN_DEFAULT"] != DBNull.Value)
                    script.Append(" DEFAULT " + row["COLUMN_DEFAULT"]);
                // Any IS_NULLABLE value other than "YES" yields NOT NULL.
                script.Append(Convert.ToString(row["IS_NULLABLE"]) == "YES" ? " NULL" : " NOT NULL");
            }

            // Allows one key per table. The constraint name is taken from that table's first key
            // row.
            Dictionary<string, List<string>> keyColumns = new Dictionary<string, List<string>>();
            Dictionary<string, string> keyNames = new Dictionary<string, string>();
            foreach (DataRow row in keys.Rows)
            {
                string table = Quote(row["TABLE_SCHEMA"]) + "." + Quote(row["TABLE_NAME"]);
                if (!keyColumns.ContainsKey(table))
                {
                    keyColumns.Add(table, new List<string>());
                    keyNames.Add(table, Quote(row["CONSTRAINT_NAME"]));
                }
                keyColumns[table].Add(Quote(row["COLUMN_NAME"]));
            }

            StringBuilder all = new StringBuilder();
            // In one-file mode outputFolder must already exist. Here CreateDirectory also creates
            // outputFolder along with Tables.
            if (!TableOneFile)
                Directory.CreateDirectory(Path.Combine(outputFolder, "Tables"));
            foreach (string table in order)
            {
                StringBuilder script = scripts[table];
                // The key clause follows the last column, so it must be added before the closing
                // parenthesis below.
                if (keyColumns.ContainsKey(table))
                    script.Append("," + Environment.NewLine + "    CONSTRAINT " + keyNames[table] + " PRIMARY KEY (" + string.Join(", ", keyColumns[table].ToArray()) + ")");
                // Each script ends with ")" and a GO batch separator, so several scripts can run
                // from one file.
                script.Append(Environment.NewLine + ")" + Environment.NewLine + "GO" + Environment.NewLine + Environment.NewLine);

                if (TableOneFile)
                    all.Append(script.ToString());
                else
                    File.WriteAllText(Path.Combine(Path.Combine(outputFolder, "Tables"), FileName(table) + ".sql"), script.ToString());
            }
            // Tables.sql is written even when no tables were found, with empty content.
            if (TableOneFile)
                File.WriteAllText(Path.Combine(outputFolder, "Tables.sql"), all.ToString());
        }

        /// <summary>
        /// Views, procedures, functions and triggers, each kind into its own file, with their
        /// definitions as the server keeps them.
        /// </summary>
        private void WriteModules(SqlConnection connection, string outputFolder)
        {
            // is_ms_shipped = 0 leaves out system objects. Within each file, objects are listed by
            // schema and then by name.
            DataTable modules = Read(connection,
                "SELECT o.type, m.definition FROM sys.sql_modules m INNER JOIN sys.objects o ON o.object_id = m.object_id " +
                "WHERE o.is_ms_shipped = 0 ORDER BY o.type, SCHEMA_NAME(o.schema_id), o.name");

            Dictionary<string, StringBuilder> files = new Dictionary<string, StringBuilder>();
            foreach (DataRow row in modules.Rows)
            {
                string file;
                // o.type is a two-character column, so single-letter codes arrive padded, for
                // example "V ". Any code other than V, P or TR goes to Functions.sql.
                switch (Convert.ToString(row["type"]).Trim())
                {
                    case "V": file = "Views.sql"; break;
                    case "P": file = "StoredProcedures.sql"; break;
                    case "TR": file = "Triggers.sql"; break;
                    default: file = "Functions.sql"; break;
                }
                // A file is written only for a kind that has at least one module.
                if (!files.ContainsKey(file))
                    files.Add(file, new StringBuilder());
                files[file].Append(Convert.ToString(row["definition"]).Trim() + Environment.NewLine + "GO" + Environment.NewLine + Environment.NewLine);
            }
            foreach (KeyValuePair<string, StringBuilder> file in files)
                File.WriteAllText(Path.Combine(outputFolder, file.Key), file.Value.ToString());
        }

        /// <summary>
        /// The whole result is loaded into memory. Fill leaves an already open connection open, so
        /// GenerateScripts' connection serves every query.
        /// </summary>
        private static DataTable Read(SqlConnection connection, string sql)
        {
            DataTable table = new DataTable();
            using (SqlDataAdapter adapter = new SqlDataAdapter(sql, connection))
                adapter.Fill(table);
            return table;
        }

        /// <summary>
        /// The column's type as written in CREATE TABLE, e.g. nvarchar(50), nvarchar(MAX), decimal(18,2).
        /// </summary>
        private static string TypeName(DataRow column)
        {
            // The catalog spelling of the type is kept; it is lowercased only for matching. A
            // length of -1 becomes MAX: nvarchar with 50 gives nvarchar(50), and with -1 gives
            // nvarchar(MAX). decimal with precision 18 and scale 2 gives decimal(18,2). Types such
            // as int get no suffix.
            string type = Convert.ToString(column["DATA_TYPE"]);
            switch (type.ToLowerInvariant())
            {
                case "char":
                case "nchar":
                case "varchar":
                case "nvarchar":
                case "binary":
                case "varbinary":
                    int length = Convert.ToInt32(column["CHARACTER_MAXIMUM_LENGTH"]);
                    return type + "(" + (length == -1 ? "MAX" : length.ToString()) + ")";
                case "decimal":
                case "numeric":
                    return type + "(" + column["NUMERIC_PRECISION"] + "," + column["NUMERIC_SCALE"] + ")";
                default:
                    return type;
            }
        }

        private static string Quote(object name)
        {
            // A closing bracket inside a name is doubled, so a]b becomes [a]]b].
            return "[" + Convert.ToString(name).Replace("]", "]]") + "]";
        }

        /// <summary>
        /// "[dbo].[Item]" gives "dbo.Item".
        /// </summary>
        private static string FileName(string table)
        {
            // Example: "[sales].[Order]]s]" becomes "[sales.Order]]s]", then trimming gives
            // "sales.Order]]s", and undoubling gives "sales.Order]s".
            string name = table.Replace("].[", ".").Trim('[', ']').Replace("]]", "]");
            // Characters not allowed in file names become '_', so "dbo.A/B" gives "dbo.A_B".
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            return name;
        }
    }
}
