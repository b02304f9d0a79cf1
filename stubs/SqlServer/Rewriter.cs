// Stand-in for SQL Server: turns the T-SQL that the program sends into PostgreSQL statements.
// Most built-ins (GETDATE, ISNULL, LEN, DATEADD, '+' on text, ...) are functions and operators of
// compat.sql; this file only changes what a function cannot: names in [brackets], dbo. prefixes,
// N'..' literals, table hints, TOP, CAST/CONVERT types and styles, date parts, identity values,
// statement boundaries, EXEC, SET options and transaction statements.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    public enum TokKind { Word, Quoted, Str, Num, Var, Op, Raw }

    public class Tok
    {
        public TokKind Kind;
        public string Text;

        public Tok(TokKind kind, string text)
        {
            Kind = kind;
            Text = text;
        }

        public bool Is(string word)
        {
            return Kind == TokKind.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
        }

        public bool IsOp(string op)
        {
            return Kind == TokKind.Op && Text == op;
        }

        public override string ToString() { return Text; }
    }

    public enum StatementKind { Sql, Skip, Begin, Commit, Rollback, Exec, FmtOnlyOn, FmtOnlyOff, BackupRestore }

    public class Statement
    {
        public StatementKind Kind;
        public string Sql;
        public string ProcName;
        public List<ProcArg> Args;
        public bool ReturnsRows;
        /// <summary>The tokens of a BACKUP or RESTORE statement, which BackupRestore runs.</summary>
        public List<Tok> Tokens;
    }

    /// <summary>An argument of EXEC: optional name, the value as PostgreSQL text.</summary>
    public class ProcArg
    {
        public string Name;
        public string Expr;
        public bool Output;
        public RpcParameter Source;
    }

    public static class Rewriter
    {
        private static readonly HashSet<string> TableHints = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "NOLOCK", "READUNCOMMITTED", "ROWLOCK", "UPDLOCK", "HOLDLOCK", "READPAST", "NOWAIT", "XLOCK",
            "PAGLOCK", "TABLOCK", "TABLOCKX", "READCOMMITTED", "REPEATABLEREAD", "SERIALIZABLE", "NOEXPAND",
        };

        // Words that PostgreSQL reserves and that may be names in T-SQL: written quoted (lower case).
        private static readonly HashSet<string> PgReserved = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "limit", "offset", "returning", "analyse", "analyze", "lateral", "do", "variadic", "array", "both",
            "leading", "trailing", "placing", "symmetric", "only", "window", "verbose", "freeze", "ilike",
            "similar", "isnull", "notnull", "overlaps", "asymmetric", "current_role", "localtime",
        };

        // Words reserved in both: a [bracketed] name that is one of them stays quoted.
        private static readonly HashSet<string> Reserved = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "user", "order", "group", "desc", "asc", "default", "check", "column", "table", "from", "to", "select",
            "where", "end", "primary", "references", "unique", "grant", "all", "and", "or", "not", "null", "case",
            "when", "then", "else", "as", "in", "is", "on", "union", "current_date", "current_user", "session_user",
            "cast", "collate", "constraint", "create", "distinct", "except", "false", "fetch", "for", "foreign",
            "having", "intersect", "into", "some", "true", "using", "with", "key", "index", "view", "time",
            "authorization", "between", "by", "cross", "current_time", "current_timestamp", "full", "inner",
            "join", "left", "right", "like", "natural", "outer", "any", "deferrable", "initially", "both",
        };

        private static readonly HashSet<string> StatementStarts = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT", "INSERT", "UPDATE", "DELETE", "DECLARE", "SET", "EXEC", "EXECUTE", "IF", "PRINT", "RETURN",
            "TRUNCATE", "CREATE", "DROP", "ALTER", "BEGIN", "COMMIT", "ROLLBACK", "USE", "WITH", "MERGE", "DBCC",
            "BACKUP", "RESTORE", "WHILE", "GRANT",
        };

        // ---- tokens ---------------------------------------------------------------------------

        public static List<Tok> Tokenize(string sql)
        {
            var list = new List<Tok>();
            int i = 0;
            int n = sql.Length;
            while (i < n)
            {
                char c = sql[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                    continue;
                }
                if (c == '-' && i + 1 < n && sql[i + 1] == '-')
                {
                    while (i < n && sql[i] != '\n') i++;
                    continue;
                }
                if (c == '/' && i + 1 < n && sql[i + 1] == '*')
                {
                    int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? n : end + 2;
                    continue;
                }
                // The N prefix is dropped, so N'..' and '..' give the same literal here. SQL
                // Server converts a plain literal to the database's code page, which can lose
                // characters that N'..' keeps.
                if ((c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\'')
                {
                    i++;
                    c = '\'';
                }
                if (c == '\'')
                {
                    int j = i + 1;
                    while (j < n)
                    {
                        if (sql[j] == '\'')
                        {
                            if (j + 1 < n && sql[j + 1] == '\'') { j += 2; continue; }
                            break;
                        }
                        j++;
                    }
                    list.Add(new Tok(TokKind.Str, sql.Substring(i, Math.Min(j + 1, n) - i)));
                    i = j + 1;
                    continue;
                }
                if (c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : '"';
                    var sb = new StringBuilder();
                    int j = i + 1;
                    while (j < n)
                    {
                        if (sql[j] == close)
                        {
                            if (j + 1 < n && sql[j + 1] == close) { sb.Append(close); j += 2; continue; }
                            break;
                        }
                        sb.Append(sql[j]);
                        j++;
                    }
                    list.Add(new Tok(TokKind.Quoted, sb.ToString()));
                    i = j + 1;
                    continue;
                }
                if (c == '0' && i + 1 < n && (sql[i + 1] == 'x' || sql[i + 1] == 'X'))
                {
                    int j = i + 2;
                    while (j < n && Uri.IsHexDigit(sql[j])) j++;
                    // An odd number of digits is read as if a 0 led them (0x0 is one zero byte).
                    string hex = sql.Substring(i + 2, j - i - 2);
                    list.Add(new Tok(TokKind.Raw, "'\\x" + (hex.Length % 2 == 1 ? "0" : "") + hex + "'::bytea"));
                    i = j;
                    continue;
                }
                if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
                {
                    int j = i;
                    while (j < n && (char.IsDigit(sql[j]) || sql[j] == '.')) j++;
                    if (j < n && (sql[j] == 'e' || sql[j] == 'E') && j + 1 < n && (char.IsDigit(sql[j + 1]) || sql[j + 1] == '-' || sql[j + 1] == '+'))
                    {
                        j += 2;
                        while (j < n && char.IsDigit(sql[j])) j++;
                    }
                    list.Add(new Tok(TokKind.Num, sql.Substring(i, j - i)));
                    i = j;
                    continue;
                }
                if (c == '@')
                {
                    int j = i + 1;
                    if (j < n && sql[j] == '@') j++;
                    while (j < n && (char.IsLetterOrDigit(sql[j]) || sql[j] == '_' || sql[j] == '$' || sql[j] == '#')) j++;
                    list.Add(new Tok(TokKind.Var, sql.Substring(i, j - i)));
                    i = j;
                    continue;
                }
                if (char.IsLetter(c) || c == '_' || c == '#')
                {
                    int j = i + 1;
                    while (j < n && (char.IsLetterOrDigit(sql[j]) || sql[j] == '_' || sql[j] == '$' || sql[j] == '#')) j++;
                    list.Add(new Tok(TokKind.Word, sql.Substring(i, j - i)));
                    i = j;
                    continue;
                }
                if (i + 1 < n)
                {
                    string two = sql.Substring(i, 2);
                    if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "||" || two == "::" || two == "=>" || two == "!<" || two == "!>")
                    {
                        list.Add(new Tok(TokKind.Op, two == "!<" ? ">=" : two == "!>" ? "<=" : two));
                        i += 2;
                        continue;
                    }
                }
                // SQL Server also takes a comparison written with a space inside ("> =", "< >").
                Tok last = list.Count > 0 ? list[list.Count - 1] : null;
                if (last != null && last.Kind == TokKind.Op && ((c == '=' && (last.Text == "<" || last.Text == ">" || last.Text == "!")) || (c == '>' && last.Text == "<")))
                    list[list.Count - 1] = new Tok(TokKind.Op, last.Text + c);
                else
                    list.Add(new Tok(TokKind.Op, c.ToString()));
                i++;
            }
            return list;
        }

        public static string Join(IList<Tok> toks)
        {
            var sb = new StringBuilder();
            Tok prev = null;
            foreach (Tok t in toks)
            {
                bool space = prev != null && !(prev.IsOp(".") || t.IsOp(".") || t.IsOp(",") || t.IsOp(")") || prev.IsOp("(") || t.IsOp("::") || prev.IsOp("::")
                    || (t.IsOp("(") && (prev.Kind == TokKind.Word || prev.Kind == TokKind.Quoted)));
                if (space)
                    sb.Append(' ');
                switch (t.Kind)
                {
                    case TokKind.Quoted: sb.Append('"').Append(t.Text.Replace("\"", "\"\"")).Append('"'); break;
                    default: sb.Append(t.Text); break;
                }
                prev = t;
            }
            return sb.ToString();
        }

        // ---- a batch ------------------------------------------------------------------------

        /// <summary>The statements of a T-SQL batch, each rewritten for PostgreSQL.</summary>
        public static List<Statement> Rewrite(string sql, IDictionary<string, string> names)
        {
            List<Tok> toks = Tokenize(sql);
            foreach (Tok t in toks)
            {
                if (t.Kind == TokKind.Word || t.Kind == TokKind.Quoted)
                    NameCase.Add(names, t.Text);
            }
            toks = RewriteNames(toks);
            var result = new List<Statement>();
            foreach (List<Tok> st in Split(toks))
            {
                Statement s = Classify(st);
                if (s != null)
                    result.Add(s);
            }
            return result;
        }

        private static List<Tok> RewriteNames(List<Tok> toks)
        {
            var o = new List<Tok>();
            for (int i = 0; i < toks.Count; i++)
            {
                Tok t = toks[i];
                Tok next = i + 1 < toks.Count ? toks[i + 1] : null;
                Tok next2 = i + 2 < toks.Count ? toks[i + 2] : null;
                if (t.Kind == TokKind.Quoted)
                    t = QuotedName(t.Text);
                // db.dbo.name, db..name, dbo.name
                if ((t.Kind == TokKind.Word) && next != null && next.IsOp(".") && next2 != null
                    && (IsDbo(next2) || next2.IsOp(".")) && i + 3 < toks.Count)
                {
                    int skip = next2.IsOp(".") ? 2 : (toks[i + 3].IsOp(".") ? 3 : 0);
                    if (skip > 0)
                    {
                        // Database names other than msdb are dropped, so db.dbo.name and db..name
                        // resolve to name in the current database. SQL Server reads the named
                        // database.
                        if (t.Is("msdb"))
                        {
                            o.Add(new Tok(TokKind.Word, "msdb"));
                            o.Add(new Tok(TokKind.Op, "."));
                        }
                        i += skip;
                        continue;
                    }
                }
                if (IsDbo(t) && next != null && next.IsOp(".") && !(o.Count > 0 && o[o.Count - 1].IsOp(".")))
                {
                    i++;
                    continue;
                }
                // table hints: WITH (NOLOCK, ...) or (NOLOCK)
                if (t.Is("WITH") && next != null && next.IsOp("(") && next2 != null && next2.Kind == TokKind.Word && TableHints.Contains(next2.Text))
                {
                    // Table hints are dropped whole, so NOLOCK, UPDLOCK, HOLDLOCK, TABLOCKX and
                    // the rest change neither locking nor isolation here, unlike in SQL Server.
                    i = SkipHint(toks, i + 1);
                    continue;
                }
                if (t.IsOp("(") && next != null && next.Kind == TokKind.Word && TableHints.Contains(next.Text))
                {
                    i = SkipHint(toks, i);
                    continue;
                }
                if (t.Kind == TokKind.Var && t.Text.StartsWith("@@"))
                {
                    o.Add(SystemVariable(t.Text.Substring(2)));
                    continue;
                }
                if (t.Is("SCOPE_IDENTITY") && next != null && next.IsOp("(") && next2 != null && next2.IsOp(")"))
                {
                    // lastval() gives the last value any sequence produced in this session, not
                    // the last identity of the current scope as SCOPE_IDENTITY() does. Where no
                    // sequence has been used yet in the session, PostgreSQL raises an error, where
                    // SCOPE_IDENTITY() gives NULL.
                    o.Add(new Tok(TokKind.Raw, "lastval()"));
                    i += 2;
                    continue;
                }
                if (t.Kind == TokKind.Word && PgReserved.Contains(t.Text))
                    t = new Tok(TokKind.Quoted, t.Text.ToLowerInvariant());
                // AS 'alias' -> AS "alias"
                if (t.Kind == TokKind.Str && o.Count > 0 && o[o.Count - 1].Is("AS"))
                    t = new Tok(TokKind.Quoted, t.Text.Substring(1, t.Text.Length - 2).Replace("''", "'"));
                o.Add(t);
            }
            return o;
        }

        private static bool IsDbo(Tok t)
        {
            return t.Is("dbo") || (t.Kind == TokKind.Quoted && t.Text.Equals("dbo", StringComparison.OrdinalIgnoreCase));
        }

        private static int SkipHint(List<Tok> toks, int open)
        {
            int i = open;
            while (i < toks.Count && !toks[i].IsOp(")")) i++;
            return i;
        }

        private static Tok QuotedName(string name)
        {
            bool simple = name.Length > 0 && (char.IsLetter(name[0]) || name[0] == '_')
                && name.All(ch => char.IsLetterOrDigit(ch) || ch == '_');
            if (simple && !Reserved.Contains(name) && !PgReserved.Contains(name))
                return new Tok(TokKind.Word, name);
            return new Tok(TokKind.Quoted, simple ? name.ToLowerInvariant() : name);
        }

        private static Tok SystemVariable(string name)
        {
            switch (name.ToUpperInvariant())
            {
                case "IDENTITY": return new Tok(TokKind.Raw, "lastval()");
                case "VERSION": return new Tok(TokKind.Raw, "tsql_version()");
                case "SERVERNAME": return new Tok(TokKind.Raw, "tsql_servername()");
                case "SPID": return new Tok(TokKind.Raw, "pg_backend_pid()");
                // @@ERROR is always 0 here, where SQL Server gives the error number of the last
                // statement.
                case "ERROR": return new Tok(TokKind.Raw, "0");
                case "TRANCOUNT": return new Tok(TokKind.Raw, "tsql_trancount()");
                // @@LANGUAGE is fixed here and does not follow SET LANGUAGE.
                case "LANGUAGE": return new Tok(TokKind.Raw, "'us_english'");
                // Any other system variable, @@ROWCOUNT and @@FETCH_STATUS among them, gives NULL
                // here, where SQL Server gives its value.
                default: return new Tok(TokKind.Raw, "NULL");
            }
        }

        // ---- statements -----------------------------------------------------------------------

        private static List<List<Tok>> Split(List<Tok> toks)
        {
            var all = new List<List<Tok>>();
            var cur = new List<Tok>();
            int depth = 0;
            bool insertHasBody = false, updateHasSet = false, withHasBody = false;
            for (int i = 0; i < toks.Count; i++)
            {
                Tok t = toks[i];
                if (t.IsOp("(")) depth++;
                if (t.IsOp(")")) depth--;
                if (depth == 0 && t.IsOp(";"))
                {
                    if (cur.Count > 0) all.Add(cur);
                    cur = new List<Tok>();
                    insertHasBody = updateHasSet = withHasBody = false;
                    continue;
                }
                if (depth == 0 && cur.Count > 0 && t.Kind == TokKind.Word && StatementStarts.Contains(t.Text))
                {
                    Tok first = cur[0];
                    Tok prev = cur[cur.Count - 1];
                    string k = t.Text.ToUpperInvariant();
                    bool split = true;
                    if (prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT") || prev.Is("ON") || prev.Is("THEN") || prev.Is("FOR"))
                        split = false;
                    else if (k == "SELECT" && first.Is("INSERT") && !insertHasBody)
                        split = false;
                    else if (k == "EXEC" || k == "EXECUTE")
                        split = !(first.Is("INSERT") && !insertHasBody);
                    else if ((k == "SELECT" || k == "INSERT" || k == "UPDATE" || k == "DELETE") && first.Is("WITH") && !withHasBody)
                        split = false;
                    else if (k == "SET" && first.Is("UPDATE") && !updateHasSet)
                        split = false;
                    else if (k == "WITH" && !(i + 2 < toks.Count && toks[i + 1].Kind == TokKind.Word && (toks[i + 2].Is("AS") || toks[i + 2].IsOp("("))))
                        split = false;
                    else if (first.Is("BEGIN") || first.Is("COMMIT") || first.Is("ROLLBACK"))
                        split = !(k == "TRAN" || k == "TRANSACTION" || k == "WORK");
                    if (split)
                    {
                        all.Add(cur);
                        cur = new List<Tok>();
                        insertHasBody = updateHasSet = withHasBody = false;
                    }
                    else
                    {
                        if (k == "SELECT" || k == "EXEC" || k == "EXECUTE") insertHasBody = true;
                        if (k == "SET") updateHasSet = true;
                        if (first.Is("WITH")) withHasBody = true;
                    }
                }
                if (depth == 0 && t.Is("VALUES")) insertHasBody = true;
                cur.Add(t);
            }
            if (cur.Count > 0) all.Add(cur);
            return all;
        }

        private static Statement Classify(List<Tok> st)
        {
            Tok first = st[0];
            Tok second = st.Count > 1 ? st[1] : null;
            if (first.Is("SET"))
            {
                if (second != null && second.Is("FMTONLY"))
                    return new Statement { Kind = st.Count > 2 && st[2].Is("ON") ? StatementKind.FmtOnlyOn : StatementKind.FmtOnlyOff };
                // SET statements other than FMTONLY and a variable assignment are dropped, so
                // options such as NOCOUNT, XACT_ABORT or a transaction isolation level have no
                // effect here.
                if (second != null && second.Kind != TokKind.Var)
                    return null;
            }
            if (first.Is("BACKUP") || first.Is("RESTORE"))
                return new Statement { Kind = StatementKind.BackupRestore, Tokens = st };
            // USE does not switch databases here, and PRINT sends no message.
            if (first.Is("USE") || first.Is("PRINT"))
                return null;
            // DBCC CHECKDB ... WITH NO_INFOMSGS: PostgreSQL has no such check; a sound database
            // answers nothing, as SQL Server does.
            if (first.Is("DBCC") && second != null && second.Is("CHECKDB"))
                return null;
            if (first.Is("BEGIN") && second != null && (second.Is("TRAN") || second.Is("TRANSACTION")))
                return new Statement { Kind = StatementKind.Begin };
            if (first.Is("COMMIT"))
                return new Statement { Kind = StatementKind.Commit };
            if (first.Is("ROLLBACK"))
                return new Statement { Kind = StatementKind.Rollback };
            if (first.Is("EXEC") || first.Is("EXECUTE"))
                return Exec(st);
            st = RewriteExpressions(st);
            st = RewriteTop(st);
            bool rows = (first.Is("SELECT") || first.Is("WITH")) && !IsSelectInto(st);
            return new Statement { Kind = StatementKind.Sql, Sql = Join(st), ReturnsRows = rows };
        }

        private static bool IsSelectInto(List<Tok> st)
        {
            int depth = 0;
            foreach (Tok t in st)
            {
                if (t.IsOp("(")) depth++;
                if (t.IsOp(")")) depth--;
                if (depth == 0 && t.Is("FROM")) return false;
                if (depth == 0 && t.Is("INTO")) return true;
            }
            return false;
        }

        private static Statement Exec(List<Tok> st)
        {
            int i = 1;
            var name = new StringBuilder();
            while (i < st.Count && (st[i].Kind == TokKind.Word || st[i].Kind == TokKind.Quoted || st[i].IsOp(".")))
            {
                if (st[i].IsOp(".")) name.Clear();
                else name.Append(st[i].Text);
                i++;
            }
            var args = new List<ProcArg>();
            while (i < st.Count)
            {
                var arg = new ProcArg();
                if (st[i].Kind == TokKind.Var && i + 1 < st.Count && st[i + 1].IsOp("="))
                {
                    arg.Name = st[i].Text.Substring(1).ToLowerInvariant();
                    i += 2;
                }
                var expr = new List<Tok>();
                int depth = 0;
                while (i < st.Count && !(depth == 0 && st[i].IsOp(",")))
                {
                    if (st[i].IsOp("(")) depth++;
                    if (st[i].IsOp(")")) depth--;
                    if (depth == 0 && (st[i].Is("OUTPUT") || st[i].Is("OUT")))
                        arg.Output = true;
                    else
                        expr.Add(st[i]);
                    i++;
                }
                i++;
                arg.Expr = Join(RewriteExpressions(expr));
                args.Add(arg);
            }
            return new Statement { Kind = StatementKind.Exec, ProcName = name.ToString(), Args = args };
        }

        // ---- expressions ----------------------------------------------------------------------

        private static int Close(List<Tok> toks, int open)
        {
            int depth = 0;
            for (int i = open; i < toks.Count; i++)
            {
                if (toks[i].IsOp("(")) depth++;
                if (toks[i].IsOp(")")) { depth--; if (depth == 0) return i; }
            }
            return toks.Count - 1;
        }

        /// <summary>The arguments of a call whose '(' is at open, split at top-level commas.</summary>
        private static List<List<Tok>> Args(List<Tok> toks, int open, int close)
        {
            var args = new List<List<Tok>>();
            var cur = new List<Tok>();
            int depth = 0;
            for (int i = open + 1; i < close; i++)
            {
                if (toks[i].IsOp("(")) depth++;
                if (toks[i].IsOp(")")) depth--;
                if (depth == 0 && toks[i].IsOp(","))
                {
                    args.Add(cur);
                    cur = new List<Tok>();
                    continue;
                }
                cur.Add(toks[i]);
            }
            args.Add(cur);
            return args;
        }

        /// <summary>CAST/CONVERT types, CONVERT styles, date parts, IIF, COUNT as int, col.WRITE(...).</summary>
        private static List<Tok> RewriteExpressions(List<Tok> toks)
        {
            var o = new List<Tok>();
            for (int i = 0; i < toks.Count; i++)
            {
                Tok t = toks[i];
                bool call = t.Kind == TokKind.Word && i + 1 < toks.Count && toks[i + 1].IsOp("(");
                if (!call)
                {
                    o.Add(t);
                    continue;
                }
                string f = t.Text.ToUpperInvariant();
                int close = Close(toks, i + 1);
                if (f == "CAST")
                {
                    var inner = toks.GetRange(i + 2, close - i - 2);
                    int asAt = LastTopLevel(inner, "AS");
                    if (asAt > 0)
                    {
                        o.Add(new Tok(TokKind.Raw, "CAST(" + Join(RewriteExpressions(inner.GetRange(0, asAt))) + " AS " + PgType(inner.GetRange(asAt + 1, inner.Count - asAt - 1)) + ")"));
                        i = close;
                        continue;
                    }
                }
                else if (f == "CONVERT" || f == "TRY_CONVERT")
                {
                    var args = Args(toks, i + 1, close);
                    if (args.Count >= 2)
                    {
                        string type = PgType(args[0]);
                        string expr = Join(RewriteExpressions(args[1]));
                        if (args.Count > 2)
                            expr = "tsql_style(" + expr + ", " + Join(RewriteExpressions(args[2])) + ")";
                        // TRY_CONVERT becomes a plain CAST, so a value that cannot be converted
                        // raises an error instead of giving NULL as in SQL Server.
                        o.Add(new Tok(TokKind.Raw, "CAST(" + expr + " AS " + type + ")"));
                        i = close;
                        continue;
                    }
                }
                else if (f == "DATEADD" || f == "DATEDIFF" || f == "DATEPART" || f == "DATENAME" || f == "DATETRUNC")
                {
                    var args = Args(toks, i + 1, close);
                    var parts = new List<string> { "'" + Join(args[0]).ToLowerInvariant() + "'" };
                    for (int a = 1; a < args.Count; a++)
                        parts.Add(Join(RewriteExpressions(args[a])));
                    o.Add(new Tok(TokKind.Raw, f.ToLowerInvariant() + "(" + string.Join(", ", parts) + ")"));
                    i = close;
                    continue;
                }
                else if (f == "IIF")
                {
                    var args = Args(toks, i + 1, close);
                    if (args.Count == 3)
                    {
                        o.Add(new Tok(TokKind.Raw, "(CASE WHEN " + Join(RewriteExpressions(args[0])) + " THEN " + Join(RewriteExpressions(args[1]))
                            + " ELSE " + Join(RewriteExpressions(args[2])) + " END)"));
                        i = close;
                        continue;
                    }
                }
                else if (f == "WRITE" && o.Count >= 2 && o[o.Count - 1].IsOp(".") && o[o.Count - 2].Kind == TokKind.Word)
                {
                    // UPDATE t SET col.WRITE(@data, @offset, @length): a chunk of a varbinary(max)
                    string column = o[o.Count - 2].Text;
                    o.RemoveRange(o.Count - 2, 2);
                    var args = Args(toks, i + 1, close);
                    o.Add(new Tok(TokKind.Raw, column + " = tsql_write(" + column + ", " + string.Join(", ", args.Select(a => Join(RewriteExpressions(a)))) + ")"));
                    i = close;
                    continue;
                }
                else if (f == "COUNT" && !(close + 1 < toks.Count && toks[close + 1].Is("OVER")))
                {
                    o.Add(new Tok(TokKind.Raw, "CAST(COUNT(" + Join(RewriteExpressions(toks.GetRange(i + 2, close - i - 2))) + ") AS int)"));
                    i = close;
                    continue;
                }
                o.Add(t);
            }
            return o;
        }

        private static int LastTopLevel(List<Tok> toks, string word)
        {
            int depth = 0, found = -1;
            for (int i = 0; i < toks.Count; i++)
            {
                if (toks[i].IsOp("(")) depth++;
                if (toks[i].IsOp(")")) depth--;
                if (depth == 0 && toks[i].Is(word)) found = i;
            }
            return found;
        }

        /// <summary>A T-SQL type name as PostgreSQL writes it.</summary>
        public static string PgType(List<Tok> toks)
        {
            if (toks.Count == 0)
                return "text";
            string name = toks[0].Text.ToLowerInvariant();
            string args = toks.Count > 1 ? Join(toks.GetRange(1, toks.Count - 1)) : "";
            bool max = args.ToLowerInvariant().Contains("max");
            switch (name)
            {
                case "varchar": case "nvarchar": case "sysname":
                    return max || args == "" ? "varchar" : "varchar" + args;
                case "char": case "nchar":
                    // char(n) and nchar(n) become varchar(n), so values are not padded with spaces
                    // to n characters as SQL Server pads them.
                    return args == "" ? "varchar" : "varchar" + args;
                case "text": case "ntext": case "xml": return "text";
                // datetime keeps microseconds here, where SQL Server rounds it to steps of about 3
                // ms; smalldatetime likewise keeps the seconds that SQL Server rounds to the
                // minute.
                case "datetime": case "datetime2": case "smalldatetime": return "timestamp";
                // timestamptz stores only the instant, so the offset of a datetimeoffset value is
                // not kept.
                case "datetimeoffset": return "timestamptz";
                case "date": return "date";
                case "time": return "time";
                case "int": case "integer": return "int";
                case "bigint": return "bigint";
                // tinyint becomes smallint, so negative values and values above 255 are accepted
                // here where SQL Server rejects them.
                case "smallint": case "tinyint": return "smallint";
                case "bit": return "boolean";
                case "money": case "smallmoney": return "numeric(19,4)";
                case "decimal": case "numeric": return "numeric" + args;
                // The precision argument is ignored, so float(24), which SQL Server stores as
                // real, also becomes double precision.
                case "float": return "double precision";
                case "real": return "real";
                case "uniqueidentifier": return "uuid";
                case "varbinary": case "binary": case "image": case "timestamp": case "rowversion": return "bytea";
                default: return Join(toks);
            }
        }

        /// <summary>SELECT [DISTINCT] TOP n ... becomes SELECT [DISTINCT] ... LIMIT n at the end of that SELECT.</summary>
        private static List<Tok> RewriteTop(List<Tok> toks)
        {
            while (true)
            {
                int at = -1;
                for (int i = 0; i < toks.Count; i++)
                {
                    if (toks[i].Is("TOP") && i > 0 && (toks[i - 1].Is("SELECT") || toks[i - 1].Is("DISTINCT") || toks[i - 1].Is("ALL")))
                    {
                        at = i;
                        break;
                    }
                }
                if (at < 0)
                    return toks;
                int countEnd;
                string count;
                if (at + 1 < toks.Count && toks[at + 1].IsOp("("))
                {
                    countEnd = Close(toks, at + 1);
                    count = Join(toks.GetRange(at + 1, countEnd - at));
                }
                else
                {
                    countEnd = at + 1;
                    count = toks[at + 1].Text;
                }
                int removeEnd = countEnd;
                // PERCENT and WITH TIES are dropped, so TOP 10 PERCENT keeps 10 rows, and WITH
                // TIES leaves out the rows that tie with the last one kept.
                if (removeEnd + 1 < toks.Count && toks[removeEnd + 1].Is("PERCENT")) removeEnd++;
                if (removeEnd + 2 < toks.Count && toks[removeEnd + 1].Is("WITH") && toks[removeEnd + 2].Is("TIES")) removeEnd += 2;
                // the end of this SELECT: the ')' that closes its level, or the statement's end
                int depth = 0, end = toks.Count;
                for (int i = removeEnd + 1; i < toks.Count; i++)
                {
                    if (toks[i].IsOp("(")) depth++;
                    if (toks[i].IsOp(")"))
                    {
                        if (depth == 0) { end = i; break; }
                        depth--;
                    }
                }
                var o = new List<Tok>();
                o.AddRange(toks.GetRange(0, at));
                o.AddRange(toks.GetRange(removeEnd + 1, end - removeEnd - 1));
                o.Add(new Tok(TokKind.Raw, "LIMIT " + count));
                o.AddRange(toks.GetRange(end, toks.Count - end));
                toks = o;
            }
        }
    }
}
