// SQL Server stand-in: PostgreSQL stands in for SQL Server, which cannot be had here.
// TSqlRewriter turns the T-SQL syntax that PostgreSQL cannot be taught (compat.sql teaches the
// rest) into PostgreSQL: TOP n, CONVERT(type, x[, style]), [name], WITH (NOLOCK), SELECT ... INTO #t,
// #t, N'..', EXEC proc args, dbo.table.column, LIMIT as a name, and T-SQL batches whose
// statements have no ';' between them.
// String literals are never changed; an empty one after >= is typed text, so that a date column
// compared with it reads it as SQL Server does (compat.sql).
using System;
using System.Collections.Generic;
using System.Text;

namespace SqlServerStandIn
{
    public static class TSqlRewriter
    {
        enum K { Space, Str, Word, Ident, Num, Param, Punct }

        sealed class Node
        {
            public K Kind;
            public string Text;
            public List<Node> Kids;   // set on a "(" node: what stands between it and its ")"
            public bool Closed;
            public bool Temp;         // a #temp table name, written without its #

            public bool IsWord(string w) { return Kind == K.Word && string.Equals(Text, w, StringComparison.OrdinalIgnoreCase); }
            public bool IsPunct(string p) { return Kind == K.Punct && Text == p; }
            public void Drop() { Kind = K.Space; Text = ""; Kids = null; }
        }

        static readonly HashSet<string> Reserved = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "all", "analyse", "analyze", "and", "any", "array", "as", "asc", "asymmetric", "authorization", "binary",
            "both", "case", "cast", "check", "collate", "collation", "column", "concurrently", "constraint", "create",
            "cross", "current_catalog", "current_date", "current_role", "current_schema", "current_time",
            "current_timestamp", "current_user", "default", "deferrable", "desc", "distinct", "do", "else", "end",
            "except", "false", "fetch", "for", "foreign", "freeze", "from", "full", "grant", "group", "having",
            "ilike", "in", "initially", "inner", "intersect", "into", "is", "isnull", "join", "lateral", "leading",
            "left", "like", "limit", "localtime", "localtimestamp", "natural", "not", "notnull", "null", "offset",
            "on", "only", "or", "order", "outer", "overlaps", "placing", "primary", "references", "returning",
            "right", "select", "session_user", "similar", "some", "symmetric", "table", "tablesample", "then", "to",
            "trailing", "true", "union", "unique", "user", "using", "variadic", "verbose", "when", "where",
            "window", "with"
        };

        /// The PostgreSQL form of one T-SQL command text.
        public static string Rewrite(string sql)
        {
            if (string.IsNullOrEmpty(sql))
                return sql;
            List<Node> flat = Tokenize(sql);
            DropNoLock(flat);
            StringBuilder sb = new StringBuilder(sql.Length + 16);
            EmitStatements(sb, Nest(flat));
            return sb.ToString();
        }

        // ---- scanning ----

        static char At(string s, int i) { return i < s.Length ? s[i] : '\0'; }
        static bool IsWordChar(char c) { return char.IsLetterOrDigit(c) || c == '_' || c == '$'; }

        static List<Node> Tokenize(string s)
        {
            List<Node> list = new List<Node>();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                int start = i;
                K kind;
                string text = null;
                if (char.IsWhiteSpace(c))
                {
                    while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
                    kind = K.Space;
                }
                else if (c == '-' && At(s, i + 1) == '-')
                {
                    while (i < s.Length && s[i] != '\n') i++;
                    kind = K.Space;
                }
                else if (c == '/' && At(s, i + 1) == '*')
                {
                    int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = e < 0 ? s.Length : e + 2;
                    kind = K.Space;
                }
                else if (c == '\'' || ((c == 'N' || c == 'n') && At(s, i + 1) == '\''))
                {
                    if (c != '\'') { i++; start++; }   // N'..' is '..'
                    i++;
                    while (i < s.Length)
                    {
                        if (s[i] != '\'') i++;
                        else if (At(s, i + 1) == '\'') i += 2;
                        else { i++; break; }
                    }
                    kind = K.Str;
                }
                else if (c == '"')
                {
                    int e = s.IndexOf('"', i + 1);
                    i = e < 0 ? s.Length : e + 1;
                    kind = K.Ident;
                }
                else if (c == '[')
                {
                    int e = s.IndexOf(']', i + 1);
                    i = e < 0 ? s.Length : e + 1;
                    kind = K.Ident;
                    text = Bracketed(s.Substring(start + 1, Math.Max(0, i - start - 2)));
                }
                else if (c == '#' && IsWordChar(At(s, i + 1)) || c == '#' && At(s, i + 1) == '#')
                {
                    // #temp and ##temp tables are plain (session) temp tables in PostgreSQL
                    while (i < s.Length && s[i] == '#') i++;
                    int nameStart = i;
                    while (i < s.Length && IsWordChar(s[i])) i++;
                    kind = K.Word;
                    text = s.Substring(nameStart, i - nameStart);
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    while (i < s.Length && IsWordChar(s[i])) i++;
                    kind = K.Word;
                }
                else if (char.IsDigit(c) || (c == '.' && char.IsDigit(At(s, i + 1))))
                {
                    // A number ends where a word begins: SQL Server reads "=9where" as "= 9 where".
                    while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    if (char.ToLowerInvariant(At(s, i)) == 'e' && (char.IsDigit(At(s, i + 1)) || "+-".IndexOf(At(s, i + 1)) >= 0 && char.IsDigit(At(s, i + 2))))
                        for (i += 2; char.IsDigit(At(s, i)); i++) { }
                    else if (i == start + 1 && c == '0' && char.ToLowerInvariant(At(s, i)) == 'x')
                        while (i < s.Length && IsWordChar(s[i])) i++;
                    kind = K.Num;
                }
                else if (c == '@' && (IsWordChar(At(s, i + 1)) || At(s, i + 1) == '@'))
                {
                    i++;
                    while (i < s.Length && (IsWordChar(s[i]) || s[i] == '@')) i++;
                    kind = K.Param;
                }
                else
                {
                    string two = i + 1 < s.Length ? s.Substring(i, 2) : "";
                    i += two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "::" || two == "=>" || two == "||" ? 2 : 1;
                    kind = K.Punct;
                }
                list.Add(new Node { Kind = kind, Text = text ?? s.Substring(start, i - start), Temp = c == '#' });
                if (kind == K.Num && IsWordChar(At(s, i)))
                    list.Add(new Node { Kind = K.Space, Text = " " });
            }
            return list;
        }

        /// [name]: plain name where PostgreSQL takes it unquoted (it folds it to lower case as the
        /// tables were created), a lower-case quoted name where it has blanks or is a reserved word.
        static string Bracketed(string name)
        {
            bool plain = name.Length > 0 && (char.IsLetter(name[0]) || name[0] == '_');
            foreach (char ch in name)
                plain &= IsWordChar(ch);
            return plain && !Reserved.Contains(name) ? name : "\"" + name.ToLowerInvariant().Replace("\"", "\"\"") + "\"";
        }

        static int Next(List<Node> t, int i)
        {
            for (i++; i < t.Count; i++)
                if (t[i].Kind != K.Space) return i;
            return -1;
        }

        static int Prev(List<Node> t, int i)
        {
            for (i--; i >= 0; i--)
                if (t[i].Kind != K.Space) return i;
            return -1;
        }

        /// Removes the table hints WITH (NOLOCK) and (NOLOCK).
        static void DropNoLock(List<Node> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].IsPunct("(")) continue;
                int a = Next(t, i), b = a < 0 ? -1 : Next(t, a);
                if (b < 0 || !t[a].IsWord("nolock") || !t[b].IsPunct(")")) continue;
                int from = i, p = Prev(t, i);
                if (p >= 0 && t[p].IsWord("with")) from = p;
                // Dropping the hint leaves PostgreSQL's own reading, which never sees rows other
                // transactions have not committed, unlike SQL Server, where NOLOCK lets a query
                // read uncommitted rows.
                for (int j = from; j <= b; j++) t[j].Drop();
            }
        }

        /// Puts what stands between "(" and its ")" under the "(" node.
        static List<Node> Nest(List<Node> flat)
        {
            List<Node> root = new List<Node>();
            List<Node> cur = root;
            Stack<List<Node>> outer = new Stack<List<Node>>();
            Stack<Node> open = new Stack<Node>();
            foreach (Node n in flat)
            {
                if (n.IsPunct("("))
                {
                    n.Kids = new List<Node>();
                    cur.Add(n);
                    outer.Push(cur);
                    open.Push(n);
                    cur = n.Kids;
                }
                else if (n.IsPunct(")") && open.Count > 0)
                {
                    open.Pop().Closed = true;
                    cur = outer.Pop();
                }
                else
                    cur.Add(n);
            }
            return root;
        }

        // ---- writing ----

        /// The top level: a T-SQL batch may hold several statements without ';' between them.
        static void EmitStatements(StringBuilder sb, List<Node> seq)
        {
            List<int> starts = StatementStarts(seq);
            for (int s = 0; s < starts.Count; s++)
            {
                int end = s + 1 < starts.Count ? starts[s + 1] : seq.Count;
                if (s > 0 && !seq[Prev(seq, starts[s])].IsPunct(";"))
                    sb.Append(';');
                EmitStatement(sb, seq, starts[s], end, true);
            }
        }

        /// Where statements start: after a ';', or at a SELECT, INSERT, UPDATE or DELETE that
        /// cannot belong to the statement before it.
        static List<int> StatementStarts(List<Node> seq)
        {
            List<int> starts = new List<int> { 0 };
            string kind = null;      // first word of the current statement
            bool bodySeen = false;   // INSERT's VALUES/SELECT or a WITH's statement has come
            Node prev = null;
            for (int i = 0; i < seq.Count; i++)
            {
                Node n = seq[i];
                if (n.Kind == K.Space) continue;
                if (n.IsPunct(";"))
                {
                    starts.Add(i + 1);
                    kind = null;
                    bodySeen = false;
                    prev = null;
                    continue;
                }
                if (n.Kind == K.Word)
                {
                    string w = n.Text.ToLowerInvariant();
                    bool dml = w == "select" || w == "insert" || w == "update" || w == "delete";
                    string p = prev != null && prev.Kind == K.Word ? prev.Text.ToLowerInvariant() : "";
                    if (kind == null)
                        kind = w;
                    else if (w == "values")
                        bodySeen = true;
                    else if (dml)
                    {
                        bool joined = p == "union" || p == "all" || p == "except" || p == "intersect" || p == "on" || p == "then" || p == "for";
                        if (!joined && !bodySeen && ((kind == "insert" || kind == "create") && w == "select" || kind == "with"))
                        {
                            joined = true;
                            bodySeen = true;
                        }
                        if (!joined)
                        {
                            starts.Add(i);
                            kind = w;
                            bodySeen = false;
                        }
                    }
                }
                prev = n;
            }
            return starts;
        }

        /// One statement (or the inside of a parenthesis) from seq[from] up to seq[to].
        static void EmitStatement(StringBuilder sb, List<Node> seq, int from, int to, bool top)
        {
            int first = Next(seq, from - 1);
            if (top && first >= 0 && first < to && (seq[first].IsWord("exec") || seq[first].IsWord("execute")))
            {
                EmitExec(sb, seq, first, to);
                return;
            }

            string limit = null;
            int sel = first;
            if (sel >= 0 && sel < to && seq[sel].IsWord("with"))
                for (sel = first; sel < to && !seq[sel].IsWord("select"); sel++) { }
            if (sel >= 0 && sel < to && seq[sel].IsWord("select"))
            {
                int t = Next(seq, sel);
                if (t >= 0 && (seq[t].IsWord("distinct") || seq[t].IsWord("all"))) t = Next(seq, t);
                int v = t < 0 ? -1 : Next(seq, t);
                if (v >= 0 && v < to && seq[t].IsWord("top") && (seq[v].Kind == K.Num || seq[v].Kind == K.Param || seq[v].Kids != null))
                {
                    StringBuilder n = new StringBuilder();
                    if (seq[v].Kids != null) EmitStatement(n, seq[v].Kids, 0, seq[v].Kids.Count, false);
                    else n.Append(seq[v].Text);
                    limit = n.ToString().Trim();
                    seq[t].Drop();
                    seq[v].Drop();
                }
            }

            // LIMIT goes after the last word of the statement, before its ';' and trailing blanks
            int last = Prev(seq, to);
            if (last >= from && seq[last].IsPunct(";")) last = Prev(seq, last);
            for (int i = from; i < to; i++)
            {
                EmitNode(sb, seq, ref i, to);
                if (i == last && limit != null)
                    sb.Append(" LIMIT ").Append(limit);
            }
        }

        static void EmitNode(StringBuilder sb, List<Node> seq, ref int i, int to)
        {
            Node n = seq[i];
            int g = Next(seq, i);
            bool call = g >= 0 && g < to && seq[g].Kids != null && seq[g].Closed;
            if (call && n.IsWord("convert"))
            {
                EmitConvert(sb, seq[g].Kids);
                i = g;
            }
            else if (call && n.IsWord("cast"))
            {
                EmitCast(sb, seq[g].Kids);
                i = g;
            }
            else if (n.Kids != null)
            {
                sb.Append('(');
                EmitStatement(sb, n.Kids, 0, n.Kids.Count, false);
                if (n.Closed) sb.Append(')');
            }
            else if (n.IsWord("into") && g >= 0 && seq[g].Temp && !IsInsert(seq, i))
                sb.Append("INTO TEMP");
            else if (n.Kind == K.Str && n.Text == "''" && Prev(seq, i) >= 0 && seq[Prev(seq, i)].IsPunct(">="))
                sb.Append("''::text");
            else if (n.IsWord("limit"))
                sb.Append("\"limit\"");   // T-SQL has no LIMIT: here it is a name (an alias)
            else if (n.IsWord("dbo") && IsColumnOfDboTable(seq, i, to))
                i = g;                      // dbo.Table.Column: the tables live in the default schema
            else
                sb.Append(n.Text);
        }

        /// dbo . name . name: a column named with its table's schema.
        static bool IsColumnOfDboTable(List<Node> seq, int dbo, int to)
        {
            int a = Next(seq, dbo), b = a < 0 ? -1 : Next(seq, a), c = b < 0 ? -1 : Next(seq, b), d = c < 0 ? -1 : Next(seq, c);
            return d >= 0 && d < to && seq[a].IsPunct(".") && seq[b].Kind == K.Word && seq[c].IsPunct(".") && seq[d].Kind == K.Word;
        }

        static bool IsInsert(List<Node> seq, int into)
        {
            int p = Prev(seq, into);
            return p >= 0 && seq[p].IsWord("insert");
        }

        static List<List<Node>> SplitArgs(List<Node> kids)
        {
            List<List<Node>> args = new List<List<Node>> { new List<Node>() };
            foreach (Node n in kids)
            {
                if (n.IsPunct(",")) args.Add(new List<Node>());
                else args[args.Count - 1].Add(n);
            }
            return args;
        }

        static string Emit(List<Node> part)
        {
            StringBuilder sb = new StringBuilder();
            EmitStatement(sb, part, 0, part.Count, false);
            return sb.ToString().Trim();
        }

        /// The written text of a type, lower case and without blanks: "varchar(20)".
        static string TypeText(List<Node> part)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Node n in part)
            {
                if (n.Kids != null)
                    sb.Append('(').Append(TypeText(n.Kids)).Append(n.Closed ? ")" : "");
                else if (n.Kind != K.Space)
                    sb.Append(n.Text.ToLowerInvariant());
            }
            return sb.ToString();
        }

        static string MapType(string t)
        {
            int p = t.IndexOf('(');
            string name = p < 0 ? t : t.Substring(0, p);
            string size = p < 0 ? "" : t.Substring(p);
            switch (name)
            {
                case "varchar": case "nvarchar": case "char": case "nchar": case "sysname":
                    return size == "" ? "varchar(30)" : size == "(max)" ? "text" : "varchar" + size;
                case "text": case "ntext": return "text";
                case "datetime": case "datetime2": case "smalldatetime": return "timestamp";
                case "money": case "smallmoney": return "numeric(19,4)";
                case "float": return "double precision";
                // A CONVERT or CAST to tinyint here accepts negative numbers and numbers above
                // 255, since smallint holds them, unlike SQL Server, which raises an arithmetic
                // overflow error outside 0 to 255.
                case "tinyint": return "smallint";
                case "bit": return "boolean";
                case "uniqueidentifier": return "uuid";
                default: return t;   // int, bigint, smallint, decimal(p,s), numeric(p,s), date, real
            }
        }

        /// to_char patterns of CONVERT's date styles.
        static string DateStyle(string style)
        {
            switch (style)
            {
                case "101": return "MM/DD/YYYY";
                case "102": return "YYYY.MM.DD";
                case "103": return "DD/MM/YYYY";
                case "104": return "DD.MM.YYYY";
                case "105": return "DD-MM-YYYY";
                case "106": return "DD Mon YYYY";
                case "108": return "HH24:MI:SS";
                case "110": return "MM-DD-YYYY";
                case "111": return "YYYY/MM/DD";
                case "112": return "YYYYMMDD";
                case "23": return "YYYY-MM-DD";
                case "20": case "120": return "YYYY-MM-DD HH24:MI:SS";
                case "21": case "121": return "YYYY-MM-DD HH24:MI:SS.MS";
                // Any other style gives null, and EmitConvert then writes a plain CAST that
                // ignores the style, unlike SQL Server, which formats or reads dates by further
                // styles such as 107 and 126.
                default: return null;
            }
        }

        /// CONVERT(type, x[, style]) → CAST(x AS type); a date style → to_char / to_timestamp.
        static void EmitConvert(StringBuilder sb, List<Node> kids)
        {
            List<List<Node>> args = SplitArgs(kids);
            if (args.Count < 2)
            {
                sb.Append("CONVERT(").Append(Emit(kids)).Append(')');
                return;
            }
            string type = MapType(TypeText(args[0]));
            string expr = Emit(args[1]);
            string format = args.Count > 2 ? DateStyle(Emit(args[2])) : null;
            if (format == null)
                sb.Append("CAST(").Append(expr).Append(" AS ").Append(type).Append(')');
            else if (type == "text")
                sb.Append("to_char(").Append(expr).Append(", '").Append(format).Append("')");
            else if (type.StartsWith("varchar", StringComparison.Ordinal))
                sb.Append("CAST(to_char(").Append(expr).Append(", '").Append(format).Append("') AS ").Append(type).Append(')');
            else if (type == "date")
                sb.Append("to_date(").Append(expr).Append(", '").Append(format).Append("')");
            else if (type == "timestamp")
                sb.Append("CAST(to_timestamp(").Append(expr).Append(", '").Append(format).Append("') AS timestamp)");
            else
                sb.Append("CAST(").Append(expr).Append(" AS ").Append(type).Append(')');
        }

        /// CAST(x AS type) with the type named as PostgreSQL knows it.
        static void EmitCast(StringBuilder sb, List<Node> kids)
        {
            int at = -1;
            for (int i = 0; i < kids.Count; i++)
                if (kids[i].IsWord("as")) at = i;
            if (at < 0)
            {
                sb.Append("CAST(").Append(Emit(kids)).Append(')');
                return;
            }
            sb.Append("CAST(").Append(Emit(kids.GetRange(0, at))).Append(" AS ")
              .Append(MapType(TypeText(kids.GetRange(at + 1, kids.Count - at - 1)))).Append(')');
        }

        /// EXEC proc 'x', 1 / EXEC proc @a = 'x', @b = 1 → SELECT * FROM proc('x', 1) / proc(a => 'x', b => 1).
        static void EmitExec(StringBuilder sb, List<Node> seq, int exec, int to)
        {
            StringBuilder name = new StringBuilder();
            int i = Next(seq, exec);
            while (i >= 0 && i < to && (seq[i].Kind == K.Word || seq[i].Kind == K.Ident))
            {
                name.Append(seq[i].Text);
                if (i + 2 >= to || !seq[i + 1].IsPunct(".")) { i++; break; }
                name.Append('.');
                i += 2;
            }
            int end = to;
            int last = Prev(seq, to);
            if (last >= 0 && seq[last].IsPunct(";")) end = last;
            List<Node> rest = i < 0 ? new List<Node>() : seq.GetRange(i, Math.Max(0, end - i));

            string proc = name.ToString();
            string bare = proc.Substring(proc.LastIndexOf('.') + 1).ToLowerInvariant();
            if (bare == "sp_msforeachtable")
            {
                foreach (Node n in rest)
                    if (n.Kind == K.Str && n.Text.IndexOf("sp_spaceused", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        sb.Append("SELECT * FROM sp_spaceused_all()");
                        return;
                    }
            }

            List<string> args = new List<string>();
            if (rest.Exists(n => n.Kind != K.Space))
            {
                foreach (List<Node> arg in SplitArgs(rest))
                {
                    int a = Next(arg, -1), eq = a < 0 ? -1 : Next(arg, a);
                    int z = Prev(arg, arg.Count);
                    // OUTPUT is dropped, so the argument is only passed in and the caller's
                    // variable is never set back, unlike SQL Server, where an OUTPUT parameter
                    // writes the procedure's value into that variable.
                    if (z >= 0 && (arg[z].IsWord("output") || arg[z].IsWord("out"))) arg[z].Drop();
                    if (eq >= 0 && arg[a].Kind == K.Param && arg[eq].IsPunct("="))
                        args.Add(arg[a].Text.TrimStart('@') + " => " + Emit(arg.GetRange(eq + 1, arg.Count - eq - 1)));
                    else
                        args.Add(Emit(arg));
                }
            }
            sb.Append("SELECT * FROM ").Append(proc).Append('(').Append(string.Join(", ", args)).Append(')');
            for (int j = end; j < to; j++) sb.Append(seq[j].Text);
        }
    }
}
