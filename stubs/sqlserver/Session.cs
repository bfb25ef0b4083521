// Stand-in for SQL Server for this project's tests: one client session. Runs each T-SQL statement,
// translated, on its own PostgreSQL connection; carries out IF/BEGIN/END, DECLARE/SET, transactions
// and stored-procedure calls itself, and writes the results as TDS tokens.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn
{
    public class Session : IDisposable
    {
        readonly string pgConnectionString;
        readonly bool log;
        NpgsqlConnection pg;
        NpgsqlTransaction tx;
        ulong txId;
        bool fmtOnly, noCount;
        long rowCount;
        TokenWriter w;
        bool inProc;                           // RPC: statement DONEs are DONEINPROC
        Dictionary<string, Value> vars;        // @parameters and DECLAREd variables of the running request
        Dictionary<string, string> declaredTypes;

        public Session(string pgConnectionString, bool log)
        {
            this.pgConnectionString = pgConnectionString;
            this.log = log;
        }

        public void Dispose()
        {
            try { tx?.Dispose(); pg?.Dispose(); } catch { }
        }

        // Pooled connection reused (reset bit): roll back what the last user left open.
        public void Reset(bool keepTransaction)
        {
            if (tx != null && !keepTransaction) { try { tx.Rollback(); } catch { } tx.Dispose(); tx = null; }
            fmtOnly = false; noCount = false;
        }

        public byte[] Login(string database)
        {
            w = new TokenWriter();
            try
            {
                pg = new NpgsqlConnection(pgConnectionString);
                // The database always comes from the --pg connection string, whatever the client
                // asked for. The requested name only goes to w.Login, whereas SQL Server would
                // open that database or refuse the login.
                pg.Open();
                w.Login(database);
            }
            catch (Exception e)
            {
                w.Error(18456, "Login failed: " + e.Message, 14);
                w.Done(0xFD, 0x0002, 0, 0);
            }
            return w.ToArray();
        }

        // ------------------------------------------------------------------ requests
        public byte[] Batch(string sql)
        {
            Begin(false, new Dictionary<string, Value>(StringComparer.OrdinalIgnoreCase));
            Log("batch", sql);
            try
            {
                foreach (var s in Translator.ParseBatch(sql)) Exec(s);
                if (w.HasDone) w.FinishLastDone(); else w.Done(0xFD, 0, 0, 0);
            }
            catch (SqlError e) { Fail(e); w.Done(0xFD, 0x0002, 0, 0); }
            catch (Exception e) { Fail(new SqlError(50000, e.Message)); w.Done(0xFD, 0x0002, 0, 0); }
            return w.ToArray();
        }

        public byte[] Rpc(string proc, int procId, List<KeyValuePair<string, Value>> ps)
        {
            Begin(true, new Dictionary<string, Value>(StringComparer.OrdinalIgnoreCase));
            try
            {
                // Only the last dotted part of the name is kept, lower-cased, so any server,
                // database or schema in it is dropped, whereas SQL Server resolves those parts.
                string name = proc == null ? null : NormaliseProcName(proc);
                if (procId == 10 || name == "sp_executesql")
                {
                    string stmt = ps.Count > 0 ? ps[0].Value.V as string : "";
                    // The parameter definition list in the second argument is only logged, never
                    // parsed, so values keep the types they arrived with, whereas SQL Server
                    // declares each parameter from that list.
                    for (int i = 2; i < ps.Count; i++) vars[ps[i].Key] = ps[i].Value;
                    Log("sp_executesql", stmt + (ps.Count > 1 ? "  -- " + ps[1].Value.V : ""));
                    foreach (var s in Translator.ParseBatch(stmt ?? "")) Exec(s);
                }
                else if (name != null)
                {
                    var args = new List<string>();
                    var values = new List<Value>();
                    foreach (var p in ps)
                    {
                        // untyped text: PostgreSQL converts it to the function's parameter type, as
                        // SQL Server converts an argument to the procedure's parameter type
                        values.Add(p.Value.V is byte[] ? p.Value : new Value(p.Value.V == null ? null : AsString(p.Value.V is bool b ? (b ? 1 : 0) : p.Value.V), null));
                        string pn = p.Key.TrimStart('@').ToLowerInvariant();
                        args.Add((pn == "" ? "" : Quote(pn) + " => ") + "$" + values.Count);
                    }
                    string sql = "SELECT * FROM " + Quote(name) + "(" + string.Join(", ", args) + ")";
                    Log("proc " + proc, sql);
                    CallProc(sql, values);
                }
                else throw new SqlError(2812, "Could not find stored procedure id " + procId + ".");
                // The return status is always 0, whereas SQL Server sends the value the
                // procedure's RETURN gives.
                w.ReturnStatus(0);
                w.Done(0xFE, 0, 0, 0);
            }
            catch (SqlError e) { Fail(e); w.Done(0xFE, 0x0002, 0, 0); }
            catch (Exception e) { Fail(new SqlError(50000, e.Message)); w.Done(0xFE, 0x0002, 0, 0); }
            return w.ToArray();
        }

        public byte[] Transaction(int request, string name, bool beginAgain)
        {
            Begin(false, null);
            try
            {
                switch (request)
                {
                    case 5: BeginTransaction(); break;
                    case 7: EndTransaction(true); if (beginAgain) BeginTransaction(); break;
                    case 8:
                        if (name != "" && tx != null) { Pg("ROLLBACK TO SAVEPOINT " + Quote(name)); break; }
                        EndTransaction(false); if (beginAgain) BeginTransaction();
                        break;
                    case 9: if (tx == null) throw new SqlError(628, "Cannot issue SAVE TRANSACTION when there is no active transaction."); Pg("SAVEPOINT " + Quote(name)); break;
                }
                w.Done(0xFD, 0, 0, 0);
            }
            catch (SqlError e) { Fail(e); w.Done(0xFD, 0x0002, 0, 0); }
            catch (PostgresException e) { Fail(Map(e)); w.Done(0xFD, 0x0002, 0, 0); }
            catch (Exception e) { Fail(new SqlError(50000, e.Message)); w.Done(0xFD, 0x0002, 0, 0); }
            return w.ToArray();
        }

        void Begin(bool rpc, Dictionary<string, Value> v)
        {
            w = new TokenWriter();
            inProc = rpc;
            vars = v;
            declaredTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        void Fail(SqlError e)
        {
            Log("error", e.Number + " " + e.Message);
            w.Error(e.Number, e.Message);
        }

        void BeginTransaction()
        {
            // BEGIN inside an open transaction does nothing, so transactions never nest and
            // @@TRANCOUNT is only 0 or 1, and the first COMMIT ends everything. In SQL Server each
            // BEGIN raises the count and only the outermost COMMIT commits.
            if (tx != null) return;
            tx = pg.BeginTransaction();
            txId++;
            w.EnvChange(8, BitConverter.GetBytes(txId), new byte[0]);
        }

        void EndTransaction(bool commit)
        {
            if (tx == null)
                throw new SqlError(commit ? 3902 : 3903, "The " + (commit ? "COMMIT" : "ROLLBACK") + " TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            var t = tx; tx = null;
            try { if (commit) t.Commit(); else t.Rollback(); }
            finally { t.Dispose(); }
            w.EnvChange(commit ? 9 : 10, new byte[0], BitConverter.GetBytes(txId));
        }

        // ------------------------------------------------------------------ statements
        void Exec(Stmt s)
        {
            switch (s)
            {
                case SqlStmt q: RunSql(q.Toks); break;
                case BlockStmt b: foreach (var x in b.Body) Exec(x); break;
                case IfStmt i:
                    if (Condition(i.Cond)) Exec(i.Then);
                    else if (i.Else != null) Exec(i.Else);
                    break;
                case DeclareStmt d:
                    declaredTypes[d.Name] = Translator.MapType(d.Type);
                    vars[d.Name] = d.Init == null ? new Value(null, null) : Evaluate(d.Init, declaredTypes[d.Name]);
                    break;
                case SetVarStmt sv:
                    if (!vars.ContainsKey(sv.Name)) throw new SqlError(137, "Must declare the scalar variable \"" + sv.Name + "\".");
                    string type;
                    declaredTypes.TryGetValue(sv.Name, out type);
                    vars[sv.Name] = Evaluate(sv.Expr, type);
                    break;
                // Only FMTONLY and NOCOUNT are kept; any other SET option is accepted and ignored,
                // whereas SQL Server applies it.
                case SetOptionStmt o:
                    if (o.Option == "FMTONLY") fmtOnly = o.On;
                    if (o.Option == "NOCOUNT") noCount = o.On;
                    break;
                case TranStmt t:
                    if (t.Op == "BEGIN") BeginTransaction();
                    else if (t.Op == "COMMIT") EndTransaction(true);
                    else EndTransaction(false);
                    break;
                case ExecStmt e: CallExec(e); break;
            }
        }

        static List<Tok> Words(params string[] words) { return words.Select(x => new Tok(K.Word, x)).ToList(); }

        bool Condition(List<Tok> cond)
        {
            var toks = Words("SELECT", "CASE", "WHEN");
            toks.AddRange(cond);
            toks.AddRange(Words("THEN", "1", "ELSE", "0", "END"));
            object v = Scalar(toks);
            return v != null && Convert.ToInt32(v) == 1;
        }

        Value Evaluate(List<Tok> expr, string pgType)
        {
            var toks = Words("SELECT");
            if (pgType != null)
            {
                toks.Add(new Tok(K.Op, "(")); toks.AddRange(expr); toks.Add(new Tok(K.Op, ")"));
                toks.Add(new Tok(K.Op, "::")); toks.Add(new Tok(K.Word, pgType));
            }
            else toks.AddRange(expr);
            object v = Scalar(toks);
            return new Value(v, v == null || v is string ? (NpgsqlDbType?)null : TypeOf(v));
        }

        static NpgsqlDbType? TypeOf(object v)
        {
            switch (v)
            {
                case int _: return NpgsqlDbType.Integer;
                case long _: return NpgsqlDbType.Bigint;
                case short _: return NpgsqlDbType.Smallint;
                case bool _: return NpgsqlDbType.Boolean;
                case decimal _: return NpgsqlDbType.Numeric;
                case double _: return NpgsqlDbType.Double;
                case float _: return NpgsqlDbType.Real;
                case DateTime _: return NpgsqlDbType.Timestamp;
                case Guid _: return NpgsqlDbType.Uuid;
                case byte[] _: return NpgsqlDbType.Bytea;
            }
            return null;
        }

        object Scalar(List<Tok> toks)
        {
            var ps = new List<Value>();
            string sql = Translator.Translate(toks, n => VarRef(n, ps));
            Log("eval", sql);
            try
            {
                using (var cmd = new NpgsqlCommand(sql, pg, tx))
                {
                    AddParams(cmd.Parameters, ps);
                    var v = cmd.ExecuteScalar();
                    return v is DBNull ? null : v;
                }
            }
            catch (PostgresException e) { throw Map(e); }
        }

        string VarRef(string name, List<Value> ps)
        {
            if (name.StartsWith("@@"))
            {
                switch (name.ToUpperInvariant())
                {
                    case "@@IDENTITY": return "scope_identity()";
                    case "@@ROWCOUNT": return rowCount.ToString(CultureInfo.InvariantCulture);
                    case "@@TRANCOUNT": return tx == null ? "0" : "1";
                    // @@ERROR is always 0 here; in SQL Server it holds the error number of the
                    // last statement.
                    case "@@ERROR": return "0";
                    case "@@VERSION": return "version()";
                    case "@@SPID": return "pg_backend_pid()";
                }
                throw new SqlError(137, "The stand-in does not know " + name + ".");
            }
            Value v;
            if (!vars.TryGetValue(name, out v)) throw new SqlError(137, "Must declare the scalar variable \"" + name + "\".");
            int i = ps.IndexOf(v);
            if (i < 0) { ps.Add(v); i = ps.Count - 1; }
            return "$" + (i + 1);
        }

        static void AddParams(NpgsqlParameterCollection target, List<Value> ps)
        {
            foreach (var v in ps)
            {
                var p = new NpgsqlParameter();
                if (v.T == null) { p.NpgsqlDbType = NpgsqlDbType.Unknown; p.Value = v.V ?? DBNull.Value; }
                else { p.NpgsqlDbType = v.T.Value; p.Value = v.V ?? DBNull.Value; }
                target.Add(p);
            }
        }

        void RunSql(List<Tok> toks)
        {
            var ps = new List<Value>();
            var after = new List<string>();
            string sql = Translator.Translate(toks, n => VarRef(n, ps), after);
            bool query = toks.Count > 0 && (toks[0].Is("SELECT") || toks[0].Is("WITH") || toks[0].IsOp("("));
            if (toks.Count > 0 && (toks[0].Is("CREATE") || toks[0].Is("ALTER") || toks[0].Is("DROP"))) Spellings.Clear();
            if (fmtOnly && !query) return;
            Log("sql", sql);
            var names = NameCase(toks);
            Guarded(() =>
            {
                using (var batch = new NpgsqlBatch(pg, tx))
                {
                    var bc = new NpgsqlBatchCommand(sql);
                    AddParams(bc.Parameters, ps);
                    batch.BatchCommands.Add(bc);
                    var results = new List<Result>();
                    using (var rd = batch.ExecuteReader(fmtOnly ? CommandBehavior.SchemaOnly : CommandBehavior.Default))
                    {
                        do { if (rd.FieldCount > 0) results.Add(ReadResult(rd, names)); } while (rd.NextResult());
                        rd.Close();
                        foreach (var a in after) { Log("sql", a); Pg(a); }
                        foreach (var r in results) SendResult(r);
                        if (results.Count == 0)
                        {
                            int cmd = bc.StatementType == Npgsql.StatementType.Insert ? 0xC3 : bc.StatementType == Npgsql.StatementType.Delete ? 0xC4
                                : bc.StatementType == Npgsql.StatementType.Update ? 0xC5 : bc.StatementType == Npgsql.StatementType.Merge ? 0xC3 : 0;
                            if (cmd != 0) { rowCount = (long)bc.Rows; Done(noCount ? 0x01 : 0x11, cmd, rowCount); }
                            else Done(0x01, 0xC6, 0);
                        }
                    }
                }
            });
        }

        // EXEC proc @a = x, ... -> SELECT * FROM proc(a => x, ...)
        void CallExec(ExecStmt e)
        {
            var toks = Words("SELECT", "*", "FROM", Quote(NormaliseProcName(e.Proc)));
            toks.Add(new Tok(K.Op, "("));
            bool first = true;
            foreach (var a in e.Args)
            {
                if (!first) toks.Add(new Tok(K.Op, ","));
                first = false;
                if (a.Key != null) { toks.Add(new Tok(K.Word, Quote(a.Key.ToLowerInvariant()))); toks.Add(new Tok(K.Word, "=>")); }
                toks.AddRange(a.Value);
            }
            toks.Add(new Tok(K.Op, ")"));
            var ps = new List<Value>();
            string sql = Translator.Translate(toks, n => VarRef(n, ps));
            Log("exec", sql);
            CallProc(sql, ps);
        }

        // A stored procedure is a PL/pgSQL function: its rows are one result set; refcursors it
        // returns are fetched in turn, each its own result set.
        void CallProc(string sql, List<Value> ps)
        {
            if (fmtOnly) return;
            bool own = tx == null;
            if (own) tx = pg.BeginTransaction();
            try
            {
                Guarded(() =>
                {
                    var cursors = new List<string>();
                    Result first = null;
                    using (var cmd = new NpgsqlCommand(sql, pg, tx))
                    {
                        AddParams(cmd.Parameters, ps);
                        using (var rd = cmd.ExecuteReader())
                        {
                            var schema = rd.GetColumnSchema();
                            bool allCursors = schema.Count > 0 && schema.All(c => c.DataTypeName == "refcursor");
                            bool isVoid = schema.Count == 1 && schema[0].DataTypeName == "void";
                            if (allCursors)
                                while (rd.Read())
                                    for (int i = 0; i < rd.FieldCount; i++)
                                        if (!rd.IsDBNull(i)) cursors.Add(rd.GetString(i));
                            if (!allCursors && !isVoid && rd.FieldCount > 0) first = ReadResult(rd, null);
                        }
                    }
                    if (first != null) SendResult(first);
                    foreach (var c in cursors)
                    {
                        Result r;
                        using (var cmd = new NpgsqlCommand("FETCH ALL FROM \"" + c.Replace("\"", "\"\"") + "\"", pg, tx))
                        using (var rd = cmd.ExecuteReader())
                            r = ReadResult(rd, null);
                        SendResult(r);
                    }
                });
                if (own) { var t = tx; tx = null; t.Commit(); t.Dispose(); }
            }
            catch
            {
                if (own && tx != null) { var t = tx; tx = null; try { t.Rollback(); } catch { } t.Dispose(); }
                throw;
            }
        }

        // Inside a transaction a failed statement must not abort it (SQL Server carries on): savepoint.
        void Guarded(Action a)
        {
            if (tx != null) Pg("SAVEPOINT ss_statement");
            try
            {
                a();
                if (tx != null) Pg("RELEASE SAVEPOINT ss_statement");
            }
            catch (PostgresException e)
            {
                if (tx != null) { try { Pg("ROLLBACK TO SAVEPOINT ss_statement"); } catch { } }
                throw Map(e);
            }
            catch (NpgsqlException e)
            {
                throw new SqlError(50000, e.Message);
            }
            catch (InvalidCastException e)
            {
                if (tx != null) { try { Pg("ROLLBACK TO SAVEPOINT ss_statement"); } catch { } }
                throw new SqlError(50000, e.Message);
            }
        }

        void Pg(string sql)
        {
            using (var cmd = new NpgsqlCommand(sql, pg, tx)) cmd.ExecuteNonQuery();
        }

        void Done(int status, int cmd, long count)
        {
            w.Done(inProc ? (byte)0xFF : (byte)0xFD, status, cmd, count);
        }

        // ------------------------------------------------------------------ results
        // A result set read into memory; written once its reader is closed (spellings need a query).
        class Result { public List<Npgsql.Schema.NpgsqlDbColumn> Schema; public List<object[]> Rows = new List<object[]>(); public Dictionary<string, string> Names; }

        static Result ReadResult(NpgsqlDataReader rd, Dictionary<string, string> names)
        {
            var r = new Result { Schema = rd.GetColumnSchema().ToList(), Names = names };
            while (rd.Read())
            {
                var vals = new object[rd.FieldCount];
                for (int i = 0; i < vals.Length; i++)
                    if (!rd.IsDBNull(i)) vals[i] = rd.GetValue(i);
                r.Rows.Add(vals);
            }
            return r;
        }

        void SendResult(Result res)
        {
            var cols = new List<Col>();
            Dictionary<string, string> aliases = null;
            foreach (var c in res.Schema)
            {
                string n = c.ColumnName ?? "";
                string orig;
                if (res.Names != null && res.Names.TryGetValue(n, out orig)) n = orig;
                else if (c.TableOID != 0 && c.ColumnAttributeNumber > 0 && TableSpellings(c.TableOID).TryGetValue(c.ColumnAttributeNumber.Value, out orig)
                    && (Cut63(orig.ToLowerInvariant()) == n || Cut63(orig) == n)) n = orig;
                else if (System.Text.Encoding.UTF8.GetByteCount(n) == 63 && (aliases = aliases ?? AliasSpellings()).TryGetValue(n, out orig)) n = orig;
                if (n == "?column?") n = "";
                cols.Add(ColumnFor(c, n));
            }
            var rows = res.Rows;
            // numeric without a declared scale: the largest scale among the values keeps them exact
            for (int i = 0; i < cols.Count; i++)
                if (cols[i].Type == 0x6C && cols[i].Precision == 0)
                {
                    int scale = 0;
                    foreach (var r in rows) if (r[i] != null) scale = Math.Max(scale, TokenWriter.DecimalScale(Convert.ToDecimal(r[i])));
                    cols[i].Precision = 38; cols[i].Scale = (byte)scale;
                }
            w.ColMetadata(cols);
            foreach (var r in rows) w.Row(cols, r);
            rowCount = rows.Count;
            Done(0x11, 0xC1, rows.Count);
        }

        static Col ColumnFor(Npgsql.Schema.NpgsqlDbColumn c, string name)
        {
            string t = c.PostgresType is Npgsql.PostgresTypes.PostgresDomainType dom ? dom.BaseType.InternalName : c.PostgresType?.InternalName ?? c.DataTypeName;
            var col = new Col { Name = name };
            switch (t)
            {
                case "int4": col.Type = 0x26; col.Size = 4; break;
                case "int8": case "oid": col.Type = 0x26; col.Size = 8; break;
                case "int2": col.Type = 0x26; col.Size = 2; break;
                case "bool": col.Type = 0x68; col.Size = 1; break;
                case "numeric":
                    col.Type = 0x6C;
                    if (c.NumericPrecision.HasValue && c.NumericPrecision > 0) { col.Precision = (byte)Math.Min(38, c.NumericPrecision.Value); col.Scale = (byte)(c.NumericScale ?? 0); }
                    break;
                case "money": col.Type = 0x6C; col.Precision = 19; col.Scale = 4; break;
                // float4 goes out as an 8-byte float, so a real column arrives as float, unlike
                // SQL Server, which sends real in 4 bytes.
                case "float8": case "float4": col.Type = 0x6D; col.Size = 8; break;
                case "timestamp": case "timestamptz": col.Type = 0x2A; break;
                case "date": col.Type = 0x28; break;
                case "time": col.Type = 0x29; break;
                case "uuid": col.Type = 0x24; break;
                case "bytea": col.Type = 0xA5; break;
                case "varchar": case "bpchar":
                    col.Type = 0xE7;
                    col.Size = c.ColumnSize.HasValue && c.ColumnSize > 0 && c.ColumnSize <= 4000 ? c.ColumnSize.Value * 2 : 0xFFFF;
                    break;
                default: col.Type = 0xE7; col.Size = 0xFFFF; break;
            }
            return col;
        }

        public static string AsString(object v)
        {
            switch (v)
            {
                case string s: return s;
                case DateTime d: return d.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture);
                case double f8: return f8.ToString("R", CultureInfo.InvariantCulture);
                case float f4: return f4.ToString("R", CultureInfo.InvariantCulture);
                case Array a when !(v is byte[]): return "{" + string.Join(",", a.Cast<object>().Select(AsString)) + "}";
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
            }
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        // PostgreSQL folds unquoted names to lower case and cuts them at 63 bytes (a quoted alias keeps
        // its case but is cut too); give result columns back the spelling the statement used, else the
        // one kept in the column's comment, else the one a procedure kept for its alias (ss_as).
        static Dictionary<string, string> NameCase(List<Tok> toks)
        {
            var d = new Dictionary<string, string>();
            foreach (var t in toks)
                if ((t.Kind == K.Word || t.Kind == K.QIdent) && !d.ContainsKey(Cut63(t.Text.ToLowerInvariant())))
                    d[Cut63(t.Text.ToLowerInvariant())] = t.Text;
            return d;
        }

        static string Cut63(string s)
        {
            if (System.Text.Encoding.UTF8.GetByteCount(s) <= 63) return s;
            while (System.Text.Encoding.UTF8.GetByteCount(s) > 63) s = s.Substring(0, s.Length - 1);
            return s;
        }

        // table oid -> (column number -> comment); a comment is a spelling when it folds to the name
        static readonly System.Collections.Concurrent.ConcurrentDictionary<uint, Dictionary<int, string>> Spellings = new System.Collections.Concurrent.ConcurrentDictionary<uint, Dictionary<int, string>>();

        Dictionary<int, string> TableSpellings(uint table)
        {
            Dictionary<int, string> d;
            if (Spellings.TryGetValue(table, out d)) return d;
            d = new Dictionary<int, string>();
            using (var cmd = new NpgsqlCommand("SELECT objsubid, description FROM pg_catalog.pg_description WHERE classoid = 'pg_catalog.pg_class'::regclass AND objoid = $1 AND objsubid > 0", pg, tx))
            {
                cmd.Parameters.Add(new NpgsqlParameter { Value = table, NpgsqlDbType = NpgsqlDbType.Oid });
                using (var rd = cmd.ExecuteReader()) while (rd.Read()) d[rd.GetInt32(0)] = rd.GetString(1);
            }
            Spellings[table] = d;
            return d;
        }

        // alias -> name of the result columns that a procedure named through compat.sql's ss_as
        Dictionary<string, string> AliasSpellings()
        {
            var d = new Dictionary<string, string>();
            using (var cmd = new NpgsqlCommand("SELECT key, value FROM jsonb_each_text(coalesce(nullif(current_setting('ss.spellings', true), ''), '{}')::jsonb)", pg, tx))
            using (var rd = cmd.ExecuteReader()) while (rd.Read()) d[rd.GetString(0)] = rd.GetString(1);
            return d;
        }

        // ------------------------------------------------------------------ helpers
        static string NormaliseProcName(string proc)
        {
            var parts = proc.Split('.').Select(x => x.Trim().Trim('[', ']', '"')).Where(x => x != "").ToList();
            return parts.Count == 0 ? proc : parts[parts.Count - 1].ToLowerInvariant();
        }

        static string Quote(string name) { return "\"" + name.Replace("\"", "\"\"") + "\""; }

        /// <summary>
        /// Messages are PostgreSQL's own text, and any SQLSTATE not listed becomes 50000, so
        /// clients get neither SQL Server's wording nor its specific numbers for those errors.
        /// </summary>
        static SqlError Map(PostgresException e)
        {
            int n;
            switch (e.SqlState)
            {
                case "23505": n = 2627; break;
                case "23503": n = 547; break;
                case "23502": n = 515; break;
                case "42P01": n = 208; break;
                case "42703": n = 207; break;
                case "42883": n = 2812; break;
                case "42601": n = 102; break;
                case "22012": n = 8134; break;
                case "22P02": case "22007": case "22008": n = 245; break;
                case "22001": n = 8152; break;
                case "40P01": n = 1205; break;
                default: n = 50000; break;
            }
            return new SqlError(n, e.MessageText + (e.Detail != null ? " (" + e.Detail + ")" : ""));
        }

        void Log(string what, string text)
        {
            if (log) Console.WriteLine("[" + what + "] " + text);
        }
    }
}
