// Stands in for Microsoft SQL Server: a small TDS 7.x listener (default 127.0.0.1:1433) for Mono's
// System.Data.SqlClient with Encrypt=False. Every statement is handed to PostgreSQL through Npgsql.
// Settings: SQLSERVER_STUB_PG (Npgsql connection string, or the first argument), SQLSERVER_STUB_PORT.
using System.Net;
using System.Net.Sockets;
using System.Text;
using Npgsql;

var pg = Environment.GetEnvironmentVariable("SQLSERVER_STUB_PG") ?? (args.Length > 0 ? args[0]
    : "Host=127.0.0.1;Port=5432;Database=ixridor;Username=ixridor;Password=ixridor");
int port = int.Parse(Environment.GetEnvironmentVariable("SQLSERVER_STUB_PORT") ?? "1433");
// Binds to the loopback address only, so clients on other hosts cannot connect, unlike SQL Server,
// which listens on the addresses it is configured for.
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
listener.Start();
Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}");
while (true)
{
    var client = listener.AcceptTcpClient();
    new Thread(() => new Session(client, pg).Run()) { IsBackground = true }.Start();
}

// One client connection, with its own PostgreSQL connection.
partial class Session
{
    readonly TcpClient client; readonly Stream net; readonly string pgcs;
    NpgsqlConnection db; NpgsqlTransaction tx; int packetSize = 4096; byte packetId;
    string bulkTable; // set by "insert bulk", used by the BULK LOAD message that follows
    public Session(TcpClient c, string pg) { client = c; net = c.GetStream(); pgcs = pg; }

    public static void Log(string s) { Console.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + (s.Length > 300 ? s[..300] + "..." : s).Replace('\n', ' ').Replace('\r', ' ')); }

    public void Run()
    {
        // Messages are read on their own thread so that an attention can cancel the running statement.
        var queue = new System.Collections.Concurrent.BlockingCollection<(byte, byte[], bool)>();
        new Thread(() =>
        {
            try { while (ReadMessage(out byte t, out bool reset) is byte[] m) { if (t == 0x06) { Log("attention" + (busy ? ": cancelling the running statement" : "")); if (busy) CancelBackend(); } queue.Add((t, m, reset)); } }
            catch (Exception) { }
            finally { queue.CompleteAdding(); }
        }) { IsBackground = true }.Start();
        try
        {
            foreach (var (type, msg, reset) in queue.GetConsumingEnumerable())
            {
                var w = new W(); busy = true;
                // A reset request only drops the open PostgreSQL transaction, whereas SQL Server's
                // connection reset also clears session state such as temporary tables and SET
                // options, which survive here.
                if (reset && tx != null) { tx.Dispose(); tx = null; } // a pooled connection handed out again
                try { Handle(type, msg, w); }
                catch (Exception e)
                {
                    Log("error: " + e.Message);
                    w = new W();
                    // Errors other than TdsError go out with number 50000 and PostgreSQL's own
                    // text, not the number and wording SQL Server would give.
                    w.Error(e is PostgresException pe ? pe.MessageText + (pe.Detail != null ? " (" + pe.Detail + ")" : "") : e.Message, (e as TdsError)?.Number ?? 50000);
                    w.Done(type == 3 ? (byte)0xFE : (byte)0xFD, 0x0002, 0);
                }
                // The reply is built in full before anything is sent, whereas SQL Server streams
                // rows to the client while the statement runs.
                busy = false; Send(w);
            }
        }
        catch (Exception e) when (e is IOException or SocketException or ObjectDisposedException) { }
        catch (Exception e) { Log("session ended: " + e); }
        finally { try { tx?.Dispose(); db?.Dispose(); client.Close(); } catch { } }
    }

    volatile bool busy;
    void CancelBackend()
    {
        try { using var c = new NpgsqlConnection(pgcs); c.Open(); using var cmd = new NpgsqlCommand($"select pg_cancel_backend({db.ProcessID})", c); cmd.ExecuteNonQuery(); }
        catch (Exception e) { Log("cancel: " + e.Message); }
    }

    byte[] ReadMessage(out byte type, out bool reset)
    {
        var ms = new MemoryStream(); type = 0; reset = false; var h = new byte[8];
        while (true)
        {
            if (!Fill(h)) return null;
            type = h[0]; reset |= (h[1] & 0x18) != 0;
            var body = new byte[((h[2] << 8) | h[3]) - 8];
            if (!Fill(body)) return null;
            ms.Write(body);
            if ((h[1] & 1) != 0) return ms.ToArray();
        }
    }
    bool Fill(byte[] b) { for (int o = 0, n; o < b.Length; o += n) if ((n = net.Read(b, o, b.Length - o)) <= 0) return false; return true; }

    void Send(W w)
    {
        var data = w.M.ToArray(); int max = packetSize - 8, off = 0;
        do
        {
            int n = Math.Min(max, data.Length - off); bool last = off + n >= data.Length;
            var p = new byte[n + 8];
            p[0] = 0x04; p[1] = (byte)(last ? 1 : 0); p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8); p[6] = ++packetId;
            Array.Copy(data, off, p, 8, n); net.Write(p); off += n;
        } while (off < data.Length);
        net.Flush();
    }

    void Handle(byte type, byte[] msg, W w)
    {
        switch (type)
        {
            case 0x12: PreLogin(w); break;
            case 0x10: Login(msg, w); break;
            case 0x01: { var r = SkipHeaders(msg); var sql = Encoding.Unicode.GetString(msg, r.P, msg.Length - r.P); Log("batch: " + sql); Batch(sql, null, w, false); w.Done(0xFD, 0, 0); break; }
            case 0x03: Rpc(SkipHeaders(msg), w); break;
            case 0x0E: Transaction(SkipHeaders(msg), w); break;
            case 0x06: w.Done(0xFD, 0x0020, 0); break; // attention: each request is already answered in full
            case 0x07: BulkLoad(new R(msg), w); break;
            default: throw new TdsError($"TDS packet type {type} is not supported by the SQL Server stand-in");
        }
    }

    static R SkipHeaders(byte[] msg) { var r = new R(msg); int total = r.I32(); r.P = total; return r; }

    static void PreLogin(W w)
    {
        // VERSION, ENCRYPTION (2 = not supported), INSTOPT, THREADID, MARS, then the terminator.
        var opts = new (byte tok, byte[] data)[] { (0, new byte[] { 16, 0, 0x0F, 0xA0, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (3, new byte[4]), (4, new byte[] { 0 }) };
        // Encryption is answered as not supported, so no TLS handshake follows, unlike SQL Server,
        // which can encrypt the login or the whole connection.
        int off = opts.Length * 5 + 1;
        foreach (var (tok, data) in opts) { w.U8(tok); w.U8((byte)(off >> 8)); w.U8((byte)off); w.U8(0); w.U8((byte)data.Length); off += data.Length; }
        w.U8(0xFF);
        foreach (var (_, data) in opts) w.Raw(data);
    }

    void Login(byte[] msg, W w)
    {
        var r = new R(msg);
        var version = msg.AsSpan(4, 4).ToArray(); Array.Reverse(version);
        int requested = BitConverter.ToInt32(msg, 8);
        // Only the database name is taken from the login record: the user name and password are
        // never checked, unlike SQL Server, which refuses bad credentials with error 18456.
        r.P = 68; int ib = r.U16(), cch = r.U16(); r.P = ib;
        var dbName = cch > 0 ? r.Chars(cch) : "ixridor";
        try
        {
            // The PostgreSQL database comes from the connection string alone, and the requested
            // database name is only echoed back in the ENVCHANGE.
            db = new NpgsqlConnection(pgcs); db.Open();
            using var cmd = new NpgsqlCommand("select string_agg(quote_ident(nspname), ',' order by nspname <> 'dbo', nspname) from pg_namespace where nspname !~ '^pg_' and nspname <> 'information_schema'", db);
            using var set = new NpgsqlCommand("set search_path to " + cmd.ExecuteScalar(), db); set.ExecuteNonQuery();
        }
        catch (Exception e) { Log("login: " + e.Message); w.Error("Login failed: " + e.Message, 18456); w.Done(0xFD, 0x0002, 0); return; }
        w.EnvChange(1, dbName, "master");
        w.EnvChange(7, TdsType.Latin1Coll, Array.Empty<byte>());
        w.Sized(0xAD, x => { x.U8(1); x.Raw(version); x.BStr("Microsoft SQL Server"); x.Raw(new byte[] { 16, 0, 0x0F, 0xA0 }); });
        if (requested >= 512 && requested <= 32767) { w.EnvChange(4, requested.ToString(), packetSize.ToString()); packetSize = requested; }
        w.Done(0xFD, 0, 0);
    }

    void Transaction(R r, W w)
    {
        int kind = r.U16(); var id = BitConverter.GetBytes(1L);
        // Only begin, commit and rollback are handled, savepoint and distributed-transaction
        // requests are refused, and the descriptor is always 1.
        if (kind == 5) { tx ??= db.BeginTransaction(); w.EnvChange(8, id, Array.Empty<byte>()); }
        else if (kind == 7 || kind == 8)
        {
            if (tx != null) { if (kind == 7) tx.Commit(); else tx.Rollback(); tx.Dispose(); tx = null; }
            w.EnvChange((byte)(kind == 7 ? 9 : 10), Array.Empty<byte>(), id);
            r.BStr(); if (r.More && (r.U8() & 1) != 0) { tx = db.BeginTransaction(); w.EnvChange(8, id, Array.Empty<byte>()); }
        }
        else throw new TdsError($"transaction request {kind} is not supported by the SQL Server stand-in");
        w.Done(0xFD, 0, 0);
    }

    public class Param { public string Name; public byte Status; public TdsType Ty; public object Value; public int Ordinal; public bool Out => (Status & 1) != 0; }

    void Rpc(R r, W w)
    {
        while (r.More)
        {
            int nl = r.U16();
            string name = nl == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : throw new TdsError("only sp_executesql is supported among the special procedures")) : r.Chars(nl);
            r.U16();
            var ps = new List<Param>();
            while (r.More && r.Peek() is not (0x80 or 0xFF or 0xFE))
            {
                var p = new Param { Name = r.BStr(), Status = r.U8(), Ordinal = ps.Count };
                p.Ty = TdsType.Read(r); p.Value = p.Ty.ReadValue(r, false); ps.Add(p);
            }
            Log("rpc: " + name + "(" + string.Join(", ", ps.Select(p => p.Name + "=" + (p.Value is string s && s.Length > 60 ? s[..60] + "..." : p.Value ?? "NULL"))) + ")");
            if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                var vars = ps.Skip(2).ToDictionary(p => p.Name.TrimStart('@').ToLowerInvariant(), p => p.Value);
                Batch((string)ps[0].Value, vars, w, true);
                w.U8(0x79); w.I32(0);
                foreach (var p in ps.Skip(2).Where(p => p.Out)) ReturnValue(w, p, p.Value);
            }
            else CallProc(name, ps, w, true);
            w.Done(0xFE, r.More ? 1 : 0, 0);
            if (r.More) r.U8();
        }
    }

    static void ReturnValue(W w, Param p, object v)
    {
        var ty = p.Ty.IsText ? TdsType.N(p.Ty.T == 0x22 ? (byte)0xA5 : p.Ty.T == 0x23 ? (byte)0xA7 : (byte)0xE7, 0xFFFF) : p.Ty;
        if (ty.Fixed) ty = TdsType.N(ty.T, ty.Len);
        w.U8(0xAC); w.U16(p.Ordinal); w.BStr(p.Name); w.U8(1); w.U32(0); w.U16(0x0001); ty.Write(w); ty.WriteValue(w, v);
    }

    void BulkLoad(R r, W w)
    {
        if (bulkTable == null) throw new TdsError("BULK LOAD without a preceding insert bulk");
        var cols = new List<(string name, TdsType ty)>(); var rows = new List<object[]>();
        while (r.More)
        {
            byte tok = r.U8();
            if (tok == 0x81)
            {
                int n = r.U16();
                for (int i = 0; i < n; i++)
                {
                    r.I32(); r.U16(); var ty = TdsType.Read(r);
                    if (ty.IsText) for (int parts = r.U8(); parts > 0; parts--) r.UsStr();
                    cols.Add((r.BStr(), ty));
                }
            }
            else if (tok == 0xD1) rows.Add(cols.Select(c => c.ty.ReadValue(r, true)).ToArray());
            else break;
        }
        Log($"bulk load: {rows.Count} rows into {bulkTable}");
        var types = ColumnTypes(bulkTable);
        var sql = $"insert into {bulkTable} ({string.Join(",", cols.Select(c => Quote(c.name)))}) values ({string.Join(",", cols.Select((c, i) => "$" + (i + 1) + "::" + types.GetValueOrDefault(c.name.ToLowerInvariant(), "text")))})";
        using var own = tx == null ? db.BeginTransaction() : null;
        foreach (var row in rows)
        {
            using var cmd = new NpgsqlCommand(sql, db);
            foreach (var v in row) cmd.Parameters.Add(new NpgsqlParameter { Value = PgValue(v) });
            cmd.ExecuteNonQuery();
        }
        own?.Commit();
        bulkTable = null;
        w.Done(0xFD, 0x0010, rows.Count);
    }

    Dictionary<string, string> ColumnTypes(string table)
    {
        using var cmd = new NpgsqlCommand("select lower(attname), format_type(atttypid, atttypmod) from pg_attribute where attrelid = $1::regclass and attnum > 0 and not attisdropped", db);
        cmd.Parameters.Add(new NpgsqlParameter { Value = table });
        using var rd = cmd.ExecuteReader();
        var d = new Dictionary<string, string>();
        while (rd.Read()) d[rd.GetString(0)] = rd.GetString(1);
        return d;
    }

    static string Quote(string id) => "\"" + id.Replace("\"", "\"\"") + "\"";
    static object PgValue(object v) => v switch { null => DBNull.Value, byte b => (short)b, DateTimeOffset o => o.UtcDateTime, _ => v };
}
