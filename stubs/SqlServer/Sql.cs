// Stands in for Microsoft SQL Server: runs T-SQL batches and stored-procedure calls on PostgreSQL.
// [Schema].[Proc] -> function schema.proc (case folded, no schema -> dbo first, then the search path),
// @Param -> the function's parameter of that name, OUTPUT parameters <-> the function's OUT columns,
// SETOF refcursor -> several result sets. T-SQL text is translated only as far as the code needs.
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

partial class Session
{
    const RegexOptions I = RegexOptions.IgnoreCase | RegexOptions.Singleline;

    void Batch(string sql, Dictionary<string, object> vars, W w, bool inProc)
    {
        var m = Regex.Match(sql, @"SET\s+FMTONLY\s+ON\s+select\s+\*\s+from\s+(.+?)\s+SET\s+FMTONLY\s+OFF", I);
        if (m.Success) { BulkMetadata(Translate(m.Groups[1].Value, null, null), w); return; }
        m = Regex.Match(sql, @"^\s*insert\s+bulk\s+(.+?)\s*\(", I);
        if (m.Success) { bulkTable = Translate(m.Groups[1].Value, null, null).Trim(); return; }
        if (TryProcCall(sql, vars, w)) return;
        // The entity batch (DECLARE @entity … QUOTENAME(PARSENAME(@entityName, n)) …; EXEC @entity @a, @b): that procedure with those values.
        m = Regex.Match(sql, @"^\s*DECLARE\s+@entity\b.*?QUOTENAME\s*\(\s*PARSENAME\s*\(\s*@entityName\b.*;\s*EXEC\s+@entity\s+(?<a>@\w+(?:\s*,\s*@\w+)*)\s*;?\s*$", I);
        if (m.Success && vars != null && vars.TryGetValue("entityname", out var entity))
        {
            CallProc((string)entity, m.Groups["a"].Value.Split(',').Select((a, k) => new Param { Ordinal = k, Value = vars[a.Trim()[1..].ToLowerInvariant()] }).ToList(), w, false);
            return;
        }
        var pars = new List<object>();
        using var cmd = new NpgsqlCommand(Translate(sql, vars, pars), db);
        foreach (var v in pars) cmd.Parameters.Add(new NpgsqlParameter { Value = PgValue(v) });
        Emit(cmd, w, inProc);
    }

    // Runs a command and writes every result set it gives; without one, the rows it touched.
    void Emit(NpgsqlCommand cmd, W w, bool inProc)
    {
        byte done = inProc ? (byte)0xFF : (byte)0xFD; bool sets = false;
        using var rd = cmd.ExecuteReader();
        do
        {
            if (rd.FieldCount == 0) continue;
            sets = true;
            var rows = new List<object[]>();
            while (rd.Read())
            {
                var a = new object[rd.FieldCount];
                for (int i = 0; i < a.Length; i++) a[i] = rd.IsDBNull(i) ? null : Norm(rd.GetValue(i));
                rows.Add(a);
            }
            var cols = Enumerable.Range(0, rd.FieldCount).Select(i => (rd.GetName(i) == "?column?" ? "" : rd.GetName(i), TdsType.FromPg(rd.GetDataTypeName(i), rows.Select(r => r[i])))).ToList();
            WriteSet(w, cols, rows, done);
        } while (rd.NextResult());
        if (!sets && rd.RecordsAffected >= 0) { w.U8(done); w.U16(0x11); w.U16(0xC3); w.U64((ulong)rd.RecordsAffected); }
    }

    static object Norm(object v) => v switch { DateOnly d => d.ToDateTime(TimeOnly.MinValue), TimeOnly t => t.ToTimeSpan(), _ => v };

    static void WriteSet(W w, List<(string, TdsType)> cols, List<object[]> rows, byte done)
    {
        w.ColMetadata(cols);
        foreach (var r in rows) w.Row(cols, r);
        w.Done(done, 0x11, rows.Count);
    }

    // SqlBulkCopy's first batch: @@trancount, the target's columns (no rows), sp_tablecollations_100.
    void BulkMetadata(string table, W w)
    {
        // @@trancount is reported as 0 or 1 only.
        WriteSet(w, new() { ("", TdsType.N(0x26, 4)) }, new() { new object[] { tx == null ? 0 : 1 } }, 0xFD);
        using var cmd = new NpgsqlCommand($"select * from {table} limit 0", db);
        List<(string name, TdsType ty)> cols;
        using (var rd = cmd.ExecuteReader())
            cols = Enumerable.Range(0, rd.FieldCount).Select(i => (rd.GetName(i), TdsType.FromPg(rd.GetDataTypeName(i), Array.Empty<object>()))).ToList();
        WriteSet(w, cols, new(), 0xFD);
        var collCols = new List<(string, TdsType)> { ("colid", TdsType.N(0x26, 4)), ("name", TdsType.N(0xE7, 256)), ("tds_collation", TdsType.N(0xA5, 5)), ("collation_name", TdsType.N(0xE7, 256)) };
        // Every string column is described with the SQL_Latin1_General_CP1_CI_AS collation,
        // whatever the PostgreSQL column's collation is.
        WriteSet(w, collCols, cols.Select((c, i) => new object[] { i + 1, c.name, c.ty.IsString ? TdsType.Latin1Coll : null, c.ty.IsString ? "SQL_Latin1_General_CP1_CI_AS" : null }).ToList(), 0xFD);
    }

    // "[Schema].[Proc] 'a', @b, @c = 1 OUTPUT" (with or without EXEC) as one procedure call.
    bool TryProcCall(string sql, Dictionary<string, object> vars, W w)
    {
        var toks = Regex.Matches(sql.Trim().TrimEnd(';'), @"\s*(?:(?<s>(?:(?<!\w)N)?'(?:[^']|'')*')|(?<n>-?\d+(?:\.\d+)?(?![\w.]))|(?<w>\[[^\]]+\]|[@#\w$]+)|(?<p>\S))")
            .Select(t => (kind: t.Groups["s"].Success ? 's' : t.Groups["n"].Success ? 'n' : t.Groups["w"].Success ? 'w' : 'p', text: t.Value.Trim())).ToList();
        int i = 0; bool exec = false;
        (char kind, string text) At(int k) => k < toks.Count ? toks[k] : ('e', "");
        if (At(0).kind == 'w' && Regex.IsMatch(At(0).text, "^exec(ute)?$", RegexOptions.IgnoreCase)) { exec = true; i++; }
        if (At(i).text.StartsWith("@") && At(i + 1).text == "=") i += 2;
        var name = new StringBuilder();
        while (true)
        {
            if (At(i).kind == 'w' && !At(i).text.StartsWith("@")) name.Append(toks[i++].text);
            if (At(i).text != ".") break;
            name.Append(toks[i++].text);
        }
        if (name.Length == 0) return false;
        var ps = new List<Param>();
        while (At(i).kind != 'e')
        {
            var p = new Param { Ordinal = ps.Count, Ty = TdsType.N(0xE7, 0xFFFF) };
            if (At(i).text.StartsWith("@") && At(i + 1).text == "=") { p.Name = At(i).text; i += 2; }
            var (k, t) = At(i++);
            if (k == 's') p.Value = t.TrimStart('N')[1..^1].Replace("''", "'");
            else if (k == 'n') p.Value = t.Contains('.') ? decimal.Parse(t, System.Globalization.CultureInfo.InvariantCulture) : long.Parse(t);
            else if (k == 'w' && t.Equals("null", StringComparison.OrdinalIgnoreCase)) p.Value = null;
            else if (k == 'w' && t.Equals("default", StringComparison.OrdinalIgnoreCase)) p.Status = 2;
            else if (k == 'w' && t.StartsWith("@") && vars != null && vars.TryGetValue(t[1..].ToLowerInvariant(), out var v)) p.Value = v;
            else return exec ? throw new TdsError($"Incorrect syntax near '{t}'.", 102) : false;
            if (At(i).kind == 'w' && Regex.IsMatch(At(i).text, "^out(put)?$", RegexOptions.IgnoreCase)) i++;
            ps.Add(p);
            if (At(i).text == ",") i++; else if (At(i).kind != 'e') return exec ? throw new TdsError($"Incorrect syntax near '{At(i).text}'.", 102) : false;
        }
        if (!exec && FindProc(name.ToString()) == null) return false;
        CallProc(name.ToString(), ps, w, false);
        return true;
    }

    record Proc(string Schema, string Name, bool RetSet, string RetType, string[] ArgNames, string[] ArgTypes, string[] Modes);

    Proc FindProc(string name)
    {
        var parts = name.Split('.').Select(p => p.Trim().Trim('[', ']', '"')).ToArray();
        string schema = parts.Length > 1 && parts[^2] != "" ? parts[^2] : null;
        using var cmd = new NpgsqlCommand(@"select n.nspname, p.proname, p.proretset, p.prorettype::regtype::text, coalesce(p.proargnames, '{}'),
              coalesce(p.proallargtypes, p.proargtypes::oid[])::regtype[]::text[], coalesce(p.proargmodes::text[], '{}')
            from pg_proc p join pg_namespace n on n.oid = p.pronamespace
            where lower(p.proname) = lower($1) and (lower(n.nspname) = lower($2) or ($2 is null and n.nspname = any(current_schemas(false))))
            order by n.nspname <> 'dbo', array_position(current_schemas(false), n.nspname) limit 1", db);
        cmd.Parameters.Add(new NpgsqlParameter { Value = parts[^1], NpgsqlDbType = NpgsqlDbType.Text });
        cmd.Parameters.Add(new NpgsqlParameter { Value = (object)schema ?? DBNull.Value, NpgsqlDbType = NpgsqlDbType.Text });
        using var rd = cmd.ExecuteReader();
        if (!rd.Read()) return null;
        var types = rd.GetFieldValue<string[]>(5); var names = rd.GetFieldValue<string[]>(4); var modes = rd.GetFieldValue<string[]>(6);
        return new Proc(rd.GetString(0), rd.GetString(1), rd.GetBoolean(2), rd.GetString(3),
            names.Length == types.Length ? names : types.Select(_ => "").ToArray(), types, modes.Length == types.Length ? modes : types.Select(_ => "i").ToArray());
    }

    void CallProc(string name, List<Param> ps, W w, bool rpc)
    {
        var f = FindProc(name) ?? throw new TdsError($"Could not find stored procedure '{name}'.", 2812);
        var ins = Enumerable.Range(0, f.ArgTypes.Length).Where(k => f.Modes[k] is "i" or "b" or "v").ToList();
        var outCols = Enumerable.Range(0, f.ArgTypes.Length).Where(k => f.Modes[k] is "o" or "b").Select(k => f.ArgNames[k].ToLowerInvariant()).ToHashSet();
        var args = new List<string>(); var vals = new List<object>(); int pos = 0;
        foreach (var p in ps)
        {
            string pn = p.Name?.TrimStart('@').ToLowerInvariant();
            if (!string.IsNullOrEmpty(pn) && p.Out && outCols.Contains(pn) && !ins.Any(k => f.ArgNames[k].ToLowerInvariant() == pn)) continue;
            int k = string.IsNullOrEmpty(pn) ? (pos < ins.Count ? ins[pos++] : throw new TdsError($"Procedure or function {name} has too many arguments specified.", 8144))
                : ins.FirstOrDefault(x => f.ArgNames[x].ToLowerInvariant() == pn, -1);
            if (k < 0) throw new TdsError($"Procedure or function {name} has no parameter named @{pn}.", 8145);
            if ((p.Status & 2) != 0) continue; // the client asked for the default
            vals.Add(p.Value);
            args.Add((string.IsNullOrEmpty(pn) ? "" : Quote(f.ArgNames[k]) + " => ") + "$" + vals.Count + (f.ArgTypes[k].StartsWith("any") ? "" : "::" + f.ArgTypes[k]));
        }
        var call = $"{Quote(f.Schema)}.{Quote(f.Name)}({string.Join(", ", args)})";
        NpgsqlCommand Cmd(string sql) { var c = new NpgsqlCommand(sql, db); foreach (var v in vals) c.Parameters.Add(new NpgsqlParameter { Value = PgValue(v) }); return c; }
        var outs = ps.Where(p => p.Out && p.Name != null).ToList();
        var outVals = new Dictionary<string, object>();
        if (f.RetType == "void") { using var c = Cmd("select " + call); c.ExecuteNonQuery(); }
        else if (f.RetSet && f.RetType == "refcursor")
        {
            using var own = tx == null ? db.BeginTransaction() : null;
            var cursors = new List<string>();
            using (var c = Cmd("select * from " + call)) using (var rd = c.ExecuteReader()) while (rd.Read()) cursors.Add(rd.GetString(0));
            foreach (var cur in cursors) { using var c = new NpgsqlCommand("fetch all from " + Quote(cur), db); Emit(c, w, rpc); }
            own?.Commit();
        }
        else if (!f.RetSet && outCols.Count > 0 && outs.Any(p => outCols.Contains(p.Name.TrimStart('@').ToLowerInvariant())))
        {
            using var c = Cmd("select * from " + call); using var rd = c.ExecuteReader();
            // Only the first row of the function's result supplies OUTPUT values, and no result
            // set is sent on this path, whereas a SQL Server procedure can return result sets
            // alongside its OUTPUT parameters.
            if (rd.Read()) for (int i = 0; i < rd.FieldCount; i++) outVals[rd.GetName(i).ToLowerInvariant()] = rd.IsDBNull(i) ? null : Norm(rd.GetValue(i));
        }
        else { using var c = Cmd("select * from " + call); Emit(c, w, rpc); }
        if (!rpc) return;
        w.U8(0x79); w.I32(0);
        foreach (var p in outs) ReturnValue(w, p, outVals.TryGetValue(p.Name.TrimStart('@').ToLowerInvariant(), out var v) ? v : p.Value);
    }

    // T-SQL -> PostgreSQL, as far as the code's statements need; @name -> $n from the sp_executesql values.
    string Translate(string sql, Dictionary<string, object> vars, List<object> pars)
    {
        int limit = -1; var index = new Dictionary<string, int>();
        var text = Regex.Replace(sql, @"(?<s>(?<!\w)N?'(?:[^']|'')*')|\[(?<b>[^\]]+)\]|(?<nolock>\bwith\s*\(\s*nolock\s*\)|\(\s*nolock\s*\))|(?<now>\bgetdate\s*\(\s*\))|(?<isnull>\bisnull\s*\()|(?<len>\blen\s*\()|(?<ident>\bscope_identity\s*\(\s*\)|@@identity\b)|(?<tran>@@trancount\b)|(?<nocount>\bset\s+nocount\s+(?:on|off)\b\s*;?)|(?<top>\btop\s*\(?\s*(?<n>\d+)\s*\)?)|(?<cat>(?<='\s*)\+|\+(?=\s*N?'))|(?<flag>\bisactive\s*=\s*(?<fv>\d)(?![\w.]))|@(?<v>\w+)", m =>
        {
            if (m.Groups["s"].Success) return m.Value.StartsWith("N") ? m.Value[1..] : m.Value;
            if (m.Groups["b"].Success) return Regex.IsMatch(m.Groups["b"].Value, @"^[A-Za-z_]\w*$") ? m.Groups["b"].Value : Quote(m.Groups["b"].Value);
            if (m.Groups["nolock"].Success || m.Groups["nocount"].Success) return "";
            // PostgreSQL's localtimestamp is the start time of the current transaction, so
            // repeated calls inside one transaction return the same value, unlike GETDATE, which
            // gives the time of each statement.
            if (m.Groups["now"].Success) return "localtimestamp";
            if (m.Groups["isnull"].Success) return "coalesce(";
            // LEN ignores trailing spaces but PostgreSQL's length on text counts them, so 'ab  '
            // gives 4 here instead of 2.
            if (m.Groups["len"].Success) return "length(";
            // lastval() is the last sequence value taken in the session, including by triggers,
            // and raises an error if none has been taken yet, whereas SCOPE_IDENTITY gives NULL
            // then and ignores other scopes.
            if (m.Groups["ident"].Success) return "lastval()";
            if (m.Groups["tran"].Success) return tx == null ? "0" : "1";
            if (m.Groups["cat"].Success) return "||"; // string concatenation next to a literal
            // Every TOP n is removed and the last n read becomes one LIMIT appended to the end of
            // the text, so the result matches SQL Server only for a single statement whose TOP is
            // on its outer query.
            if (m.Groups["top"].Success) { limit = int.Parse(m.Groups["n"].Value); return ""; }
            // T-SQL converts a text flag column compared with a number (lms.tbl_source.isactive = 1); PostgreSQL compares the text.
            if (m.Groups["flag"].Success) return "isactive::text = '" + m.Groups["fv"].Value + "'";
            var name = m.Groups["v"].Value.ToLowerInvariant();
            if (vars == null || !vars.ContainsKey(name)) throw new TdsError($"Must declare the scalar variable \"@{m.Groups["v"].Value}\".", 137);
            if (!index.TryGetValue(name, out int n)) { pars.Add(vars[name]); index[name] = n = pars.Count; }
            return "$" + n;
        }, I);
        return limit < 0 ? text : text.TrimEnd().TrimEnd(';') + " limit " + limit;
    }
}
