// Stand-in for SQL Server: PostgreSQL folds unquoted names to lower case; this gives result
// columns back the letter case that the query or the schema scripts wrote them in.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    public static class NameCase
    {
        private static readonly ConcurrentDictionary<string, string> Schema = new ConcurrentDictionary<string, string>();
        private static readonly Regex Word = new Regex(@"[A-Za-z_][A-Za-z0-9_]*");
        private static readonly Regex CommentOrLiteral = new Regex(@"--[^\n]*|'(?:[^']|'')*'");

        /// <summary>Reads the names written in the schema scripts of a folder (and its subfolders).</summary>
        public static void LoadFolder(string folder)
        {
            if (!Directory.Exists(folder))
                return;
            foreach (string file in Directory.GetFiles(folder, "*.sql", SearchOption.AllDirectories))
            {
                string text = CommentOrLiteral.Replace(File.ReadAllText(file), " ");
                foreach (Match m in Word.Matches(text))
                    Add(Schema, m.Value);
            }
        }

        /// <summary>Adds a name with at least one capital letter, keeping the first case seen.</summary>
        public static void Add(IDictionary<string, string> map, string name)
        {
            if (name == name.ToLowerInvariant())
                return;
            string key = name.ToLowerInvariant();
            if (!map.ContainsKey(key))
                map[key] = name;
        }

        /// <summary>The name as the schema scripts, else the query, wrote it.</summary>
        public static string Restore(string name, IDictionary<string, string> query)
        {
            if (name != name.ToLowerInvariant())
                return name;
            string found;
            if (Schema.TryGetValue(name, out found))
                return found;
            if (query != null && query.TryGetValue(name, out found))
                return found;
            return name;
        }
    }
}
