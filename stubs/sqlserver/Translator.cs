// Stand-in for SQL Server for this project's tests: translates the T-SQL this project sends into
// PostgreSQL. It knows only the constructs the project uses; what PostgreSQL lacks as a function
// (isnull, getdate, str, space, ...) is installed by compat.sql instead of being rewritten here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    public enum K { Word, QIdent, Var, Str, Num, Op }

    public class Tok
    {
        public K Kind;
        public string Text;        // word, identifier (without brackets), string contents, operator
        public List<Tok> Kids;     // a parenthesised group: Text == "()"
        public Tok(K kind, string text) { Kind = kind; Text = text; }
        public bool IsGroup { get { return Kids != null; } }
        public bool Is(string word) { return Kind == K.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase); }
        public bool IsOp(string op) { return Kind == K.Op && Text == op; }
        public string Upper { get { return Kind == K.Word ? Text.ToUpperInvariant() : null; } }
        public override string ToString() { return Translator.Emit(new List<Tok> { this }); }
    }

    // Statements of a batch, with the control flow the stand-in carries out itself.
    public abstract class Stmt { }
    public class SqlStmt : Stmt { public List<Tok> Toks; }
    public class IfStmt : Stmt { public List<Tok> Cond; public Stmt Then; public Stmt Else; }
    public class BlockStmt : Stmt { public List<Stmt> Body = new List<Stmt>(); }
    public class DeclareStmt : Stmt { public string Name; public List<Tok> Type; public List<Tok> Init; }
    public class SetVarStmt : Stmt { public string Name; public List<Tok> Expr; }
    public class SetOptionStmt : Stmt { public string Option; public bool On; }
    public class TranStmt : Stmt { public string Op; }   // BEGIN, COMMIT, ROLLBACK
    public class ExecStmt : Stmt { public string Proc; public List<KeyValuePair<string, List<Tok>>> Args = new List<KeyValuePair<string, List<Tok>>>(); }
    public class NoopStmt : Stmt { }

    public static class Translator
    {
        // ---------------------------------------------------------------- tokens
        public static List<Tok> Tokenize(string sql)
        {
            var r = new List<Tok>();
            int i = 0, n = sql.Length;
            while (i < n)
            {
                char c = sql[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && i + 1 < n && sql[i + 1] == '-') { while (i < n && sql[i] != '\n') i++; continue; }
                if (c == '/' && i + 1 < n && sql[i + 1] == '*')
                {
                    // A block comment that is never closed silently runs to the end of the batch.
                    // SQL Server rejects it with error 113, missing end comment mark.
                    int depth = 0;
                    while (i < n)
                    {
                        if (sql[i] == '/' && i + 1 < n && sql[i + 1] == '*') { depth++; i += 2; }
                        else if (sql[i] == '*' && i + 1 < n && sql[i + 1] == '/') { depth--; i += 2; if (depth == 0) break; }
                        else i++;
                    }
                    continue;
                }
                if ((c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\'') { i++; c = '\''; }
                if (c == '\'') { r.Add(new Tok(K.Str, ReadQuoted(sql, ref i, '\'', '\''))); continue; }
                if (c == '[') { r.Add(new Tok(K.QIdent, ReadQuoted(sql, ref i, '[', ']'))); continue; }
                // Double quotes always delimit identifiers here, as with QUOTED_IDENTIFIER ON,
                // whatever a SET QUOTED_IDENTIFIER statement says. With it OFF, SQL Server reads
                // them as strings.
                if (c == '"') { r.Add(new Tok(K.QIdent, ReadQuoted(sql, ref i, '"', '"'))); continue; }
                if (c == '@')
                {
                    int s = i; i++;
                    while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '@' || sql[i] == '#' || sql[i] == '$')) i++;
                    r.Add(new Tok(K.Var, sql.Substring(s, i - s))); continue;
                }
                if (char.IsLetter(c) || c == '_' || c == '#')
                {
                    int s = i;
                    while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '#' || sql[i] == '$' || sql[i] == '@')) i++;
                    r.Add(new Tok(K.Word, sql.Substring(s, i - s))); continue;
                }
                if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
                {
                    int s = i;
                    if (c == '0' && i + 1 < n && (sql[i + 1] == 'x' || sql[i + 1] == 'X'))
                    {
                        i += 2; while (i < n && Uri.IsHexDigit(sql[i])) i++;
                        r.Add(new Tok(K.Num, sql.Substring(s, i - s))); continue;
                    }
                    while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                    if (i < n && (sql[i] == 'e' || sql[i] == 'E') && i + 1 < n && (char.IsDigit(sql[i + 1]) || sql[i + 1] == '-' || sql[i + 1] == '+'))
                    { i += 2; while (i < n && char.IsDigit(sql[i])) i++; }
                    r.Add(new Tok(K.Num, sql.Substring(s, i - s))); continue;
                }
                string two = i + 1 < n ? sql.Substring(i, 2) : null;
                if (two == "<>" || two == "!=" || two == "<=" || two == ">=" || two == "!<" || two == "!>" || two == "::")
                { r.Add(new Tok(K.Op, two == "!<" ? ">=" : two == "!>" ? "<=" : two)); i += 2; continue; }
                r.Add(new Tok(K.Op, c.ToString())); i++;
            }
            return r;
        }

        static string ReadQuoted(string s, ref int i, char open, char close)
        {
            var sb = new StringBuilder();
            i++;
            while (i < s.Length)
            {
                if (s[i] == close)
                {
                    if (i + 1 < s.Length && s[i + 1] == close) { sb.Append(close); i += 2; continue; }
                    i++; return sb.ToString();
                }
                sb.Append(s[i]); i++;
            }
            throw new SqlError(105, "Unclosed quotation mark after the character string '" + sb + "'.");
        }

        // Nests "( ... )" into group tokens.
        public static List<Tok> Nest(List<Tok> flat)
        {
            int i = 0;
            var r = NestAt(flat, ref i);
            if (i < flat.Count) throw new SqlError(102, "Incorrect syntax near ')'.");
            return r;
        }

        static List<Tok> NestAt(List<Tok> flat, ref int i)
        {
            var r = new List<Tok>();
            while (i < flat.Count)
            {
                var t = flat[i];
                if (t.IsOp(")")) return r;
                i++;
                if (t.IsOp("("))
                {
                    var g = new Tok(K.Op, "()") { Kids = NestAt(flat, ref i) };
                    if (i >= flat.Count) throw new SqlError(102, "Incorrect syntax: missing ')'.");
                    i++;
                    r.Add(g);
                }
                else r.Add(t);
            }
            return r;
        }

        public static string Emit(List<Tok> toks)
        {
            var sb = new StringBuilder();
            Tok prev = null;
            foreach (var t in toks)
            {
                bool glue = prev != null && (prev.IsOp(".") || t.IsOp(".") || t.IsOp(",") || prev.IsOp("::") || t.IsOp("::")
                    || (t.IsGroup && (prev.Kind == K.Word || prev.Kind == K.QIdent)));
                if (sb.Length > 0 && !glue) sb.Append(' ');
                switch (t.Kind)
                {
                    // '' as text: compat.sql's casts and int = text then read it as SQL Server does (0, 1900-01-01)
                    case K.Str: sb.Append('\'').Append(t.Text.Replace("'", "''")).Append(t.Text == "" ? "'::text" : "'"); break;
                    case K.QIdent: sb.Append('"').Append(t.Text.ToLowerInvariant().Replace("\"", "\"\"")).Append('"'); break;
                    case K.Num:
                        if (t.Text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) sb.Append("'\\x").Append(t.Text.Substring(2)).Append("'::bytea");
                        else sb.Append(t.Text);
                        break;
                    default:
                        if (t.IsGroup) sb.Append('(').Append(Emit(t.Kids)).Append(')');
                        else sb.Append(t.Text);
                        break;
                }
                prev = t;
            }
            return sb.ToString();
        }

        // ---------------------------------------------------------------- batch -> statements
        static readonly HashSet<string> ObjectWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "TABLE", "VIEW", "INDEX", "UNIQUE", "CLUSTERED", "NONCLUSTERED", "FUNCTION", "PROCEDURE", "PROC", "TRIGGER", "SCHEMA", "TYPE", "SEQUENCE", "DATABASE" };

        class Parser
        {
            readonly List<Tok> t; int p;
            public Parser(List<Tok> toks) { t = toks; }
            Tok Peek(int k = 0) { return p + k < t.Count ? t[p + k] : null; }
            bool PeekIs(string w, int k = 0) { var x = Peek(k); return x != null && x.Is(w); }

            public List<Stmt> ParseAll()
            {
                var r = new List<Stmt>();
                while (true)
                {
                    while (Peek() != null && Peek().IsOp(";")) p++;
                    if (Peek() == null) break;
                    if (PeekIs("END")) throw new SqlError(156, "Incorrect syntax near the keyword 'END'.");
                    r.Add(ParseStmt());
                }
                return r;
            }

            Stmt ParseStmt()
            {
                while (Peek() != null && Peek().IsOp(";")) p++;
                var w = Peek();
                if (w == null) throw new SqlError(102, "Incorrect syntax near the end of the batch.");
                string u = w.Upper;
                if (u == "IF")
                {
                    p++;
                    var s = new IfStmt { Cond = Collect("IFCOND") };
                    s.Then = ParseStmt();
                    while (Peek() != null && Peek().IsOp(";")) p++;
                    if (PeekIs("ELSE")) { p++; s.Else = ParseStmt(); }
                    return s;
                }
                if (u == "BEGIN")
                {
                    if (PeekIs("TRAN", 1) || PeekIs("TRANSACTION", 1))
                    {
                        p += 2; SkipTranName();
                        return new TranStmt { Op = "BEGIN" };
                    }
                    p++;
                    var b = new BlockStmt();
                    while (true)
                    {
                        while (Peek() != null && Peek().IsOp(";")) p++;
                        if (Peek() == null) throw new SqlError(102, "Incorrect syntax: BEGIN without END.");
                        if (PeekIs("END")) { p++; break; }
                        b.Body.Add(ParseStmt());
                    }
                    return b;
                }
                if (u == "COMMIT" || u == "ROLLBACK")
                {
                    p++;
                    if (PeekIs("TRAN") || PeekIs("TRANSACTION") || PeekIs("WORK")) p++;
                    SkipTranName();
                    return new TranStmt { Op = u };
                }
                if (u == "DECLARE")
                {
                    p++;
                    var block = new BlockStmt();
                    while (true)
                    {
                        var v = Peek();
                        if (v == null || v.Kind != K.Var) throw new SqlError(102, "Incorrect syntax near 'DECLARE'.");
                        p++;
                        if (PeekIs("AS")) p++;
                        var d = new DeclareStmt { Name = v.Text, Type = new List<Tok>() };
                        if (Peek() != null && (Peek().Kind == K.Word || Peek().Kind == K.QIdent)) { d.Type.Add(Peek()); p++; }
                        if (Peek() != null && Peek().IsOp("("))
                        {
                            int depth = 0;
                            do
                            {
                                if (Peek().IsOp("(")) depth++;
                                if (Peek().IsOp(")")) depth--;
                                d.Type.Add(Peek()); p++;
                            } while (depth > 0 && Peek() != null);
                        }
                        if (Peek() != null && Peek().IsOp("=")) { p++; d.Init = Collect("DECLINIT"); }
                        block.Body.Add(d);
                        if (Peek() != null && Peek().IsOp(",")) { p++; continue; }
                        break;
                    }
                    return block.Body.Count == 1 ? block.Body[0] : block;
                }
                if (u == "SET")
                {
                    var v = Peek(1);
                    if (v != null && v.Kind == K.Var)
                    {
                        p += 2;
                        if (Peek() == null || !Peek().IsOp("=")) throw new SqlError(102, "Incorrect syntax near '" + v.Text + "'.");
                        p++;
                        return new SetVarStmt { Name = v.Text, Expr = Collect("SETVAR") };
                    }
                    p++;
                    var rest = Collect("SETOPT");
                    var opt = new SetOptionStmt { Option = rest.Count > 0 ? rest[0].Text.ToUpperInvariant() : "" };
                    opt.On = rest.Count > 1 && rest[rest.Count - 1].Is("ON");
                    return opt;
                }
                if (u == "EXEC" || u == "EXECUTE")
                {
                    p++;
                    var body = Collect("EXEC");
                    return ParseExec(body);
                }
                if (u == "USE" || u == "PRINT" || u == "GO")
                {
                    // USE, PRINT and GO are consumed without effect: the database is not switched,
                    // a PRINT's text is not sent, and GO is accepted. SQL Server switches the
                    // database on USE, sends PRINT text to the client as an informational message,
                    // and rejects GO inside a batch as a syntax error.
                    p++; Collect("NOOP");
                    return new NoopStmt();
                }
                if (u == "ELSE" || u == "END")
                    throw new SqlError(156, "Incorrect syntax near the keyword '" + u + "'.");
                // WHILE and RETURN count as statement starts in StartsStatement but get no
                // control-flow node of their own here, so they become plain SqlStmt text. SQL
                // Server runs them as a loop and an early exit.
                return new SqlStmt { Toks = Collect(u ?? "") };
            }

            void SkipTranName()
            {
                var x = Peek();
                if (x != null && (x.Kind == K.Var || ((x.Kind == K.Word || x.Kind == K.QIdent) && !StartsStatement(p, "IFCOND", null)))) p++;
            }

            // Collects the tokens of one statement (or an IF condition) up to where the next one starts.
            List<Tok> Collect(string kind)
            {
                var r = new List<Tok>();
                int depth = 0, caseDepth = 0;
                var state = new HashSet<string>();
                if (kind == "") kind = "OTHER";
                while (p < t.Count)
                {
                    var x = t[p];
                    if (depth == 0 && x.IsOp(";")) { p++; break; }
                    if (x.IsOp("(")) depth++;
                    else if (x.IsOp(")")) depth--;
                    else if (x.Is("CASE")) caseDepth++;
                    else if (x.Is("END") && caseDepth > 0) { caseDepth--; r.Add(x); p++; continue; }
                    if (depth == 0 && caseDepth == 0 && x.Kind == K.Word && r.Count > 0 && StartsStatement(p, kind, state)) break;
                    if (depth == 0 && x.Kind == K.Word && (kind == "INSERT") && (x.Is("VALUES") || x.Is("SELECT"))) state.Add("body");
                    r.Add(x); p++;
                }
                return r;
            }

            bool StartsStatement(int i, string kind, HashSet<string> state)
            {
                var x = t[i];
                string u = x.Upper;
                Tok prev = i > 0 ? t[i - 1] : null, next = i + 1 < t.Count ? t[i + 1] : null;
                switch (u)
                {
                    case "SELECT":
                        if (prev != null && (prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT"))) return false;
                        if (kind == "INSERT" && state != null && !state.Contains("body")) return false;
                        if (kind == "WITH" && state != null && !state.Contains("main")) { state.Add("main"); return false; }
                        return kind != "MERGE";
                    case "INSERT": case "UPDATE": case "DELETE":
                        if (kind == "MERGE") return false;
                        if (kind == "WITH" && state != null && !state.Contains("main")) { state.Add("main"); return false; }
                        return true;
                    case "SET":
                        return kind != "UPDATE" && kind != "MERGE";
                    case "IF":
                        return kind != "MERGE" && !(prev != null && (prev.Is("TABLE") || prev.Is("VIEW") || prev.Is("PROCEDURE") || prev.Is("PROC") || prev.Is("FUNCTION") || prev.Is("INDEX") || prev.Is("SCHEMA")));
                    case "CREATE": case "ALTER": case "DROP":
                        return kind != "MERGE" && next != null && ObjectWords.Contains(next.Text) && next.Kind == K.Word;
                    case "WITH":
                        return kind != "MERGE" && next != null && (next.Kind == K.Word || next.Kind == K.QIdent) && !next.IsGroup && i + 2 < t.Count && (t[i + 2].Is("AS") || t[i + 2].IsOp("("));
                    case "MERGE": case "ELSE": case "BEGIN": case "END": case "DECLARE": case "EXEC": case "EXECUTE":
                    case "WHILE": case "RETURN": case "PRINT": case "TRUNCATE": case "COMMIT": case "ROLLBACK": case "USE": case "GO":
                        return kind != "MERGE";
                }
                return false;
            }
        }

        public static List<Stmt> ParseBatch(string sql)
        {
            return new Parser(Tokenize(sql)).ParseAll();
        }

        // EXEC proc @a = 1, @b = 'x'   (or positional arguments)
        static Stmt ParseExec(List<Tok> body)
        {
            int i = 0;
            if (body.Count > 1 && body[0].Kind == K.Var && body[1].IsOp("=")) i = 2;   // EXEC @ret = proc
            var name = new StringBuilder();
            while (i < body.Count && (body[i].Kind == K.Word || body[i].Kind == K.QIdent || body[i].IsOp(".")))
            {
                name.Append(body[i].Kind == K.Op ? "." : body[i].Text); i++;
            }
            var e = new ExecStmt { Proc = name.ToString() };
            foreach (var arg in SplitTop(body.GetRange(i, body.Count - i), ","))
            {
                if (arg.Count == 0) continue;
                var a = arg;
                if (a[a.Count - 1].Is("OUTPUT") || a[a.Count - 1].Is("OUT")) a = a.GetRange(0, a.Count - 1);
                if (a.Count > 2 && a[0].Kind == K.Var && a[1].IsOp("="))
                    e.Args.Add(new KeyValuePair<string, List<Tok>>(a[0].Text.TrimStart('@'), a.GetRange(2, a.Count - 2)));
                else e.Args.Add(new KeyValuePair<string, List<Tok>>(null, a));
            }
            return e;
        }

        // Splits a flat or nested token list at top-level separators.
        public static List<List<Tok>> SplitTop(List<Tok> toks, string sep)
        {
            var r = new List<List<Tok>>();
            var cur = new List<Tok>();
            int depth = 0;
            foreach (var x in toks)
            {
                if (x.IsOp("(")) depth++;
                if (x.IsOp(")")) depth--;
                if (depth == 0 && x.IsOp(sep)) { r.Add(cur); cur = new List<Tok>(); continue; }
                cur.Add(x);
            }
            r.Add(cur);
            return r;
        }

        // ---------------------------------------------------------------- one statement -> PostgreSQL
        // varRef turns "@name" into the text to emit (normally "$n").
        // DDL may add follow-up statements to "after": COMMENT ON COLUMN keeps a column's spelling
        // (case, and the whole name where PostgreSQL cuts it at 63 bytes) for compat.sql's ss_colname.
        public static string Translate(List<Tok> flat, Func<string, string> varRef, List<string> after = null)
        {
            var toks = Nest(flat);
            after = after ?? new List<string>();
            if (toks.Count >= 2 && toks[0].Is("CREATE") && toks[1].Is("TABLE")) return CreateTable(toks, varRef, after);
            if (toks.Count >= 2 && toks[0].Is("ALTER") && toks[1].Is("TABLE")) return AlterTable(toks, varRef, after);
            if (toks.Count >= 1 && toks[0].Is("MERGE") && !(toks.Count > 1 && toks[1].Is("INTO")))
                toks.Insert(1, new Tok(K.Word, "INTO"));
            return Emit(X(toks, varRef));
        }

        static Tok W(string s) { return new Tok(K.Word, s); }
        static Tok Op(string s) { return new Tok(K.Op, s); }
        static Tok Group(List<Tok> kids) { return new Tok(K.Op, "()") { Kids = kids }; }

        static readonly HashSet<string> TableHints = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "NOLOCK", "READUNCOMMITTED", "ROWLOCK", "UPDLOCK", "HOLDLOCK", "NOWAIT", "PAGLOCK", "TABLOCK", "TABLOCKX", "READPAST", "XLOCK", "READCOMMITTED", "SERIALIZABLE", "REPEATABLEREAD" };
        static readonly HashSet<string> IndexOptions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "PAD_INDEX", "FILLFACTOR", "STATISTICS_NORECOMPUTE", "IGNORE_DUP_KEY", "ALLOW_ROW_LOCKS", "ALLOW_PAGE_LOCKS", "DATA_COMPRESSION", "SORT_IN_TEMPDB", "ONLINE", "OPTIMIZE_FOR_SEQUENTIAL_KEY", "DROP_EXISTING" };

        // The generic rewrite of one nesting level (groups are rewritten first).
        static List<Tok> X(List<Tok> xs, Func<string, string> varRef)
        {
            xs = NullsOrder(ForXmlPath(xs));
            foreach (var g in xs) if (g.IsGroup) g.Kids = X(g.Kids, varRef);
            var r = new List<Tok>();
            List<Tok> limit = null;
            for (int i = 0; i < xs.Count; i++)
            {
                var t = xs[i];
                Tok next = i + 1 < xs.Count ? xs[i + 1] : null;
                Tok prevOut = r.Count > 0 ? r[r.Count - 1] : null;

                if ((t.Is("dbo") || (t.Kind == K.QIdent && t.Text.Equals("dbo", StringComparison.OrdinalIgnoreCase))) && next != null && next.IsOp(".")) { i++; continue; }
                if ((t.Is("INFORMATION_SCHEMA") || (t.Kind == K.QIdent && t.Text.Equals("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase))) && next != null && next.IsOp("."))
                { r.Add(W("ss_information_schema")); continue; }
                if (t.Is("CLUSTERED") || t.Is("NONCLUSTERED")) continue;
                if (t.Is("ON") && next != null && (next.Is("PRIMARY") || (next.Kind == K.QIdent && next.Text.Equals("PRIMARY", StringComparison.OrdinalIgnoreCase)))) { i++; continue; }
                if (t.Is("TEXTIMAGE_ON") && next != null) { i++; continue; }
                // Table hints and index options in WITH (...) are dropped, so NOLOCK, HOLDLOCK and
                // the like do not change locking. IGNORE_DUP_KEY = ON does not make the index skip
                // duplicate keys as it does in SQL Server.
                if (t.Is("WITH") && next != null && next.IsGroup && next.Kids.Count > 0 && (TableHints.Contains(next.Kids[0].Text) || IndexOptions.Contains(next.Kids[0].Text))) { i++; continue; }
                if (t.IsGroup && t.Kids.Count == 1 && TableHints.Contains(t.Kids[0].Text) && prevOut != null && (prevOut.Kind == K.Word || prevOut.Kind == K.QIdent)) continue;

                if (t.Kind == K.Var) { r.Add(W(varRef(t.Text))); continue; }
                if (t.Is("CURRENT_TIMESTAMP")) { r.Add(W("localtimestamp")); continue; }

                // CONVERT(type, expr [, style]) -> CAST(expr AS type)
                if (t.Is("CONVERT") && next != null && next.IsGroup)
                {
                    var parts = SplitTop(next.Kids, ",");
                    if (parts.Count >= 2)
                    {
                        // The style argument of CONVERT, parts[2], is dropped, so the date and
                        // number formatting styles that SQL Server applies are ignored.
                        var kids = new List<Tok>(parts[1]) { W("AS"), W(MapType(parts[0])) };
                        r.Add(W("CAST")); r.Add(Group(kids)); i++; continue;
                    }
                }
                // CAST(expr AS type): map the type
                if ((t.Is("CAST") || t.Is("TRY_CAST")) && next != null && next.IsGroup)
                {
                    // TRY_CAST is emitted as a plain CAST, so a value that cannot be converted
                    // raises an error instead of giving NULL as in SQL Server.
                    int asAt = next.Kids.FindLastIndex(k => k.Is("AS"));
                    if (asAt > 0)
                    {
                        var kids = next.Kids.GetRange(0, asAt);
                        kids.Add(W("AS")); kids.Add(W(MapType(next.Kids.GetRange(asAt + 1, next.Kids.Count - asAt - 1))));
                        r.Add(W("CAST")); r.Add(Group(kids)); i++; continue;
                    }
                }
                // COUNT returns int in SQL Server, bigint in PostgreSQL.
                if (t.Is("COUNT") && next != null && next.IsGroup && !(i + 2 < xs.Count && xs[i + 2].Is("OVER")))
                {
                    // COUNT(...) OVER is left out of this cast and stays bigint, whereas SQL
                    // Server's COUNT gives int there as well.
                    r.Add(W("CAST")); r.Add(Group(new List<Tok> { W("COUNT"), next, W("AS"), W("integer") })); i++; continue;
                }
                // SELECT [ALL|DISTINCT] TOP (n) | TOP n [PERCENT] [WITH TIES]
                if (t.Is("SELECT"))
                {
                    r.Add(t);
                    int j = i + 1;
                    if (j < xs.Count && (xs[j].Is("DISTINCT") || xs[j].Is("ALL"))) { r.Add(xs[j]); j++; }
                    if (j < xs.Count && xs[j].Is("TOP") && j + 1 < xs.Count)
                    {
                        var n = xs[j + 1];
                        limit = n.IsGroup ? n.Kids : new List<Tok> { n };
                        j += 2;
                        // PERCENT and WITH TIES are skipped, so TOP 10 PERCENT becomes LIMIT 10
                        // rows, and tied rows past the limit are left out. SQL Server returns that
                        // share of the rows and includes the ties.
                        if (j < xs.Count && xs[j].Is("PERCENT")) j++;
                        if (j + 1 < xs.Count && xs[j].Is("WITH") && xs[j + 1].Is("TIES")) j += 2;
                    }
                    i = j - 1; continue;
                }
                if ((t.Is("CROSS") || t.Is("OUTER")) && next != null && next.Is("APPLY"))
                {
                    bool outer = t.Is("OUTER");
                    r.Add(W(outer ? "LEFT" : "CROSS")); r.Add(W("JOIN")); r.Add(W("LATERAL"));
                    i++;
                    if (outer)
                    {
                        // copy the derived table and its alias, then ON TRUE
                        int j = i + 1;
                        if (j < xs.Count) { r.Add(xs[j]); j++; }
                        if (j < xs.Count && xs[j].Is("AS")) { r.Add(xs[j]); j++; }
                        if (j < xs.Count && (xs[j].Kind == K.Word || xs[j].Kind == K.QIdent) && !IsClauseWord(xs[j])) { r.Add(xs[j]); j++; }
                        if (j < xs.Count && xs[j].IsGroup) { r.Add(xs[j]); j++; }
                        r.Add(W("ON")); r.Add(W("TRUE"));
                        i = j - 1;
                    }
                    continue;
                }
                // (...).value('.', 'nvarchar(max)') after FOR XML PATH(''), TYPE
                if (t.IsOp(".") && next != null && next.Is("value") && i + 2 < xs.Count && xs[i + 2].IsGroup && prevOut != null && prevOut.IsGroup) { i += 2; continue; }
                // AS 'alias'
                if (t.Kind == K.Str && prevOut != null && prevOut.Is("AS")) { r.Add(new Tok(K.QIdent, t.Text)); continue; }
                r.Add(t);
            }
            if (limit != null)
            {
                r.Add(W("LIMIT"));
                r.Add(Group(limit));
            }
            return r;
        }

        static bool IsClauseWord(Tok t)
        {
            switch (t.Upper)
            {
                case "WHERE": case "ON": case "JOIN": case "INNER": case "LEFT": case "RIGHT": case "CROSS": case "OUTER": case "GROUP": case "ORDER":
                case "FULL": case "UNION": case "HAVING": case "FOR": return true;
            }
            return false;
        }

        // ORDER BY a, b DESC -> ORDER BY a NULLS FIRST, b DESC NULLS LAST (SQL Server sorts NULL lowest)
        static List<Tok> NullsOrder(List<Tok> xs)
        {
            int at = -1;
            for (int i = 0; i + 1 < xs.Count; i++) if (xs[i].Is("ORDER") && xs[i + 1].Is("BY")) { at = i + 2; break; }
            if (at < 0) return xs;
            int end = at;
            while (end < xs.Count && !(xs[end].Is("OFFSET") || xs[end].Is("FOR") || xs[end].Is("LIMIT") || xs[end].Is("UNION") || xs[end].Is("EXCEPT") || xs[end].Is("INTERSECT") || xs[end].Is("OPTION"))) end++;
            var r = xs.GetRange(0, at);
            var items = SplitTop(xs.GetRange(at, end - at), ",");
            for (int k = 0; k < items.Count; k++)
            {
                var item = items[k];
                if (k > 0) r.Add(Op(","));
                r.AddRange(item);
                if (item.Count == 0 || item.Any(x => x.Is("NULLS"))) continue;
                bool desc = item[item.Count - 1].Is("DESC");
                r.Add(W("NULLS")); r.Add(W(desc ? "LAST" : "FIRST"));
            }
            r.AddRange(xs.GetRange(end, xs.Count - end));
            return r;
        }

        // (SELECT <expr> FROM ... [ORDER BY ...] FOR XML PATH('') [, TYPE])
        //   -> (SELECT string_agg(CAST(<expr> AS text), '' [ORDER BY ...]) FROM ...)
        static List<Tok> ForXmlPath(List<Tok> xs)
        {
            int forAt = -1;
            for (int i = 0; i + 2 < xs.Count; i++)
                if (xs[i].Is("FOR") && xs[i + 1].Is("XML") && xs[i + 2].Is("PATH")) { forAt = i; break; }
            if (forAt < 0) return xs;
            int sel = xs.FindIndex(x => x.Is("SELECT"));
            int from = xs.FindIndex(x => x.Is("FROM"));
            if (sel < 0 || sel > forAt) return xs;
            int listStart = sel + 1;
            if (listStart < xs.Count && (xs[listStart].Is("DISTINCT") || xs[listStart].Is("ALL"))) listStart++;
            var head = xs.GetRange(sel, listStart - sel);
            var top = new List<Tok>();
            if (listStart < xs.Count && xs[listStart].Is("TOP")) { top = xs.GetRange(listStart, 2); listStart += 2; }
            int listEnd = from >= 0 && from < forAt ? from : forAt;
            var expr = xs.GetRange(listStart, listEnd - listStart);
            // drop a trailing alias ("AS [text()]", "AS x")
            if (expr.Count > 2 && expr[expr.Count - 2].Is("AS")) expr = expr.GetRange(0, expr.Count - 2);
            int orderAt = -1;
            for (int i = listEnd; i + 1 < forAt; i++) if (xs[i].Is("ORDER") && xs[i + 1].Is("BY")) { orderAt = i; break; }
            var tail = xs.GetRange(listEnd, (orderAt >= 0 ? orderAt : forAt) - listEnd);
            // Values are joined without the XML escaping that SQL Server's FOR XML PATH applies,
            // such as & to &amp; and < to &lt;. Results therefore differ for such characters when
            // TYPE with .value(...) is not used.
            var agg = new List<Tok> { W("CAST"), Group(new List<Tok>(expr) { W("AS"), W("text") }), Op(","), new Tok(K.Str, "") };
            if (orderAt >= 0) agg.AddRange(xs.GetRange(orderAt, forAt - orderAt));
            var r = new List<Tok>(xs.GetRange(0, sel));
            r.AddRange(head); r.AddRange(top);
            r.Add(W("string_agg")); r.Add(Group(agg));
            r.AddRange(tail);
            // skip FOR XML PATH (..) [, TYPE]
            int k = forAt + 3;
            if (k < xs.Count && xs[k].IsGroup) k++;
            if (k + 1 < xs.Count && xs[k].IsOp(",") && xs[k + 1].Is("TYPE")) k += 2;
            r.AddRange(xs.GetRange(k, xs.Count - k));
            return r;
        }

        // ---------------------------------------------------------------- types and DDL
        // T-SQL type tokens ("nvarchar", "(", "max", ")" or nested) -> PostgreSQL type text.
        public static string MapType(List<Tok> type)
        {
            var toks = type.Any(x => x.IsGroup) ? type : Nest(type);
            if (toks.Count == 0) return "text";
            string name = toks[0].Text.ToLowerInvariant();
            var args = toks.Count > 1 && toks[1].IsGroup ? SplitTop(toks[1].Kids, ",").Select(a => Emit(a).ToLowerInvariant()).ToList() : new List<string>();
            string a0 = args.Count > 0 ? args[0] : null;
            switch (name)
            {
                case "int": case "integer": return "integer";
                case "bigint": return "bigint";
                // tinyint becomes smallint, which accepts negative values and values above 255
                // that SQL Server's tinyint rejects.
                case "smallint": case "tinyint": return "smallint";
                case "bit": return "boolean";
                case "decimal": case "numeric": case "dec":
                    return args.Count == 0 ? "numeric(18,0)" : "numeric(" + string.Join(",", args) + ")";
                case "money": return "numeric(19,4)";
                case "smallmoney": return "numeric(10,4)";
                case "float": return a0 != null && int.TryParse(a0, out int bits) && bits <= 24 ? "real" : "double precision";
                case "real": return "real";
                case "varchar": case "nvarchar": case "char": case "nchar": case "character": case "sysname":
                    if (name == "sysname") return "varchar(128)";
                    // A varchar or nvarchar with no length becomes unbounded varchar, and char(n)
                    // becomes varchar(n) without blank padding. SQL Server defaults the length to
                    // 1 (30 in CAST and CONVERT) and pads char values to their length.
                    return a0 == null || a0 == "max" ? (a0 == null && (name == "char" || name == "nchar") ? "varchar(1)" : (a0 == null ? "varchar" : "text")) : "varchar(" + a0 + ")";
                // xml becomes text, so malformed XML is stored without the check SQL Server makes,
                // and no XML methods apply. sql_variant keeps no base type.
                case "text": case "ntext": case "xml": case "sql_variant": return "text";
                case "datetime": case "smalldatetime": return "timestamp";
                case "datetime2": return a0 != null && int.TryParse(a0, out int sc) && sc < 6 ? "timestamp(" + sc + ")" : "timestamp";
                case "date": return "date";
                case "time": return "time";
                // timestamptz keeps the instant but not the offset that SQL Server's
                // datetimeoffset stores alongside it.
                case "datetimeoffset": return "timestamptz";
                case "uniqueidentifier": return "uuid";
                // rowversion and timestamp become plain bytea, which is not filled in on insert
                // and update as SQL Server fills it. binary(n) is not padded to n bytes.
                case "varbinary": case "binary": case "image": case "rowversion": case "timestamp": return "bytea";
            }
            return Emit(toks);
        }

        static string CreateTable(List<Tok> toks, Func<string, string> varRef, List<string> after)
        {
            int g = toks.FindIndex(x => x.IsGroup);
            if (g < 0) return Emit(X(toks, varRef));
            var name = Emit(X(toks.GetRange(2, g - 2), varRef));
            var defs = new List<string>();
            foreach (var el in SplitTop(toks[g].Kids, ","))
                if (el.Count > 0) { var d = ColumnOrConstraint(el, varRef); if (d != null) defs.Add(d); KeepSpelling(name, el, after); }
            return "CREATE TABLE " + name + " (" + string.Join(", ", defs) + ")";
        }

        static void KeepSpelling(string table, List<Tok> el, List<string> after)
        {
            var c = el[0];
            if ((c.Kind != K.Word && c.Kind != K.QIdent) || (c.Kind == K.Word && ConstraintWords.Contains(c.Text))) return;
            if (c.Text == c.Text.ToLowerInvariant() && c.Text.Length <= 63) return;
            after.Add("COMMENT ON COLUMN " + table + "." + Emit(new List<Tok> { c }) + " IS '" + c.Text.Replace("'", "''") + "'");
        }

        static readonly HashSet<string> ConstraintWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "CONSTRAINT", "PRIMARY", "UNIQUE", "FOREIGN", "CHECK", "INDEX" };

        static string ColumnOrConstraint(List<Tok> el, Func<string, string> varRef)
        {
            if (el[0].Kind == K.Word && ConstraintWords.Contains(el[0].Text)) return Constraint(el, varRef);
            var sb = new StringBuilder(Emit(new List<Tok> { el[0] }));
            int i = 1;
            var type = new List<Tok>();
            if (i < el.Count) { type.Add(el[i]); i++; }
            if (i < el.Count && el[i].IsGroup) { type.Add(el[i]); i++; }
            sb.Append(' ').Append(MapType(type));
            var rest = new List<Tok>();
            for (; i < el.Count; i++)
            {
                var t = el[i];
                if (t.Is("IDENTITY"))
                {
                    // GENERATED BY DEFAULT accepts explicit values in any insert. SQL Server
                    // refuses them unless IDENTITY_INSERT is ON.
                    rest.Add(W("GENERATED BY DEFAULT AS IDENTITY"));
                    if (i + 1 < el.Count && el[i + 1].IsGroup)
                    {
                        var seed = SplitTop(el[i + 1].Kids, ",");
                        if (seed.Count == 2) rest.Add(W("(START WITH " + Emit(seed[0]) + " INCREMENT BY " + Emit(seed[1]) + ")"));
                        i++;
                    }
                    continue;
                }
                // COLLATE and the collation name after it are dropped, so the column compares by
                // PostgreSQL's default rules instead of the collation SQL Server would use.
                if (t.Is("COLLATE")) { i++; continue; }
                if (t.Is("ROWGUIDCOL") || t.Is("SPARSE") || t.Is("FILESTREAM")) continue;
                if ((t.Is("PRIMARY") || t.Is("UNIQUE")) && i + 1 < el.Count)
                {
                    rest.Add(t);
                    if (t.Is("PRIMARY")) { rest.Add(el[i + 1]); i++; }
                    while (i + 1 < el.Count && (el[i + 1].Is("CLUSTERED") || el[i + 1].Is("NONCLUSTERED"))) i++;
                    continue;
                }
                rest.Add(t);
            }
            if (rest.Count > 0) sb.Append(' ').Append(Emit(X(rest, varRef)));
            return sb.ToString();
        }

        static string Constraint(List<Tok> el, Func<string, string> varRef)
        {
            var r = new List<Tok>();
            for (int i = 0; i < el.Count; i++)
            {
                var t = el[i];
                // A table element containing INDEX is dropped whole, so no index is created,
                // whereas SQL Server creates the inline index.
                if (t.Is("INDEX")) return null;
                if (t.IsGroup && i > 0 && (el[i - 1].Is("KEY") || el[i - 1].Is("UNIQUE") || el[i - 1].Is("CLUSTERED") || el[i - 1].Is("NONCLUSTERED")))
                {
                    // ASC and DESC on key columns are removed, so the key's index is always
                    // ascending.
                    r.Add(Group(t.Kids.Where(k => !k.Is("ASC") && !k.Is("DESC")).ToList()));
                    continue;
                }
                r.Add(t);
            }
            return Emit(X(r, varRef));
        }

        static string AlterTable(List<Tok> toks, Func<string, string> varRef, List<string> after)
        {
            // ALTER TABLE name ADD coldef[, coldef] | ALTER COLUMN c type [NULL|NOT NULL] | DROP COLUMN a[, b] | other
            int i = 2;
            var name = new List<Tok>();
            while (i < toks.Count && (toks[i].Kind == K.Word || toks[i].Kind == K.QIdent || toks[i].IsOp(".")) && !(toks[i].Is("ADD") || toks[i].Is("ALTER") || toks[i].Is("DROP")))
            { name.Add(toks[i]); i++; }
            string head = "ALTER TABLE " + Emit(X(name, varRef)) + " ";
            if (i >= toks.Count) return head;
            var rest = toks.GetRange(i + 1, toks.Count - i - 1);
            if (toks[i].Is("ADD"))
            {
                var parts = new List<string>();
                foreach (var el in SplitTop(rest, ","))
                {
                    if (el.Count == 0) continue;
                    if (el[0].Kind == K.Word && ConstraintWords.Contains(el[0].Text)) parts.Add("ADD " + Constraint(el, varRef));
                    else { parts.Add("ADD COLUMN " + ColumnOrConstraint(el, varRef)); KeepSpelling(Emit(X(name, varRef)), el, after); }
                }
                return head + string.Join(", ", parts);
            }
            if (toks[i].Is("ALTER") && rest.Count > 1 && rest[0].Is("COLUMN"))
            {
                var col = Emit(new List<Tok> { rest[1] });
                var type = new List<Tok>();
                int j = 2;
                if (j < rest.Count) { type.Add(rest[j]); j++; }
                if (j < rest.Count && rest[j].IsGroup) { type.Add(rest[j]); j++; }
                string s = head + "ALTER COLUMN " + col + " TYPE " + MapType(type);
                var tail = rest.GetRange(j, rest.Count - j);
                // Without NULL or NOT NULL, nullability is left as it was. SQL Server's ALTER
                // COLUMN then makes the column nullable under its default ANSI settings.
                if (tail.Count >= 2 && tail[0].Is("NOT") && tail[1].Is("NULL")) s += ", ALTER COLUMN " + col + " SET NOT NULL";
                else if (tail.Count >= 1 && tail[0].Is("NULL")) s += ", ALTER COLUMN " + col + " DROP NOT NULL";
                return s;
            }
            if (toks[i].Is("DROP") && rest.Count > 1 && rest[0].Is("COLUMN"))
            {
                var cols = SplitTop(rest.GetRange(1, rest.Count - 1), ",");
                return head + string.Join(", ", cols.Select(c => "DROP COLUMN " + Emit(X(c, varRef))));
            }
            return head + Emit(X(toks.GetRange(i, toks.Count - i), varRef));
        }
    }

    public class SqlError : Exception
    {
        public int Number;
        public SqlError(int number, string message) : base(message) { Number = number; }
    }
}
