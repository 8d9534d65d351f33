// Stands in for Microsoft SQL Server: the TDS 7.x wire codec (type infos, values, tokens) of the stand-in.
using System.Globalization;
using System.Numerics;
using System.Text;

// One TDS type as TYPE_INFO describes it: T is the (nullable) type byte, Len its length / max length.
class TdsType
{
    public byte T; public int Len; public byte Prec, Scale; public byte[] Coll; public bool Fixed; public List<TdsType> Cols;
    public bool Plp => T == 0xF1 || (T is 0xE7 or 0xA7 or 0xA5 or 0xEF or 0xAF or 0xAD && Len == 0xFFFF);
    public bool IsText => T is 0x22 or 0x23 or 0x63;
    public bool IsString => T is 0xE7 or 0xA7 or 0xEF or 0xAF or 0x23 or 0x63 or 0xF1;
    public static readonly byte[] Latin1Coll = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
    public static TdsType N(byte t, int len = 0, byte prec = 0, byte scale = 0) =>
        new TdsType { T = t, Len = len, Prec = prec, Scale = scale, Coll = t is 0xE7 or 0xA7 ? Latin1Coll : null };
    // Fixed-length types map to their nullable form with the length they imply.
    static readonly Dictionary<byte, (byte t, int len)> FixedTypes = new() {
        [0x30] = (0x26, 1), [0x32] = (0x68, 1), [0x34] = (0x26, 2), [0x38] = (0x26, 4), [0x7F] = (0x26, 8),
        [0x3B] = (0x6D, 4), [0x3E] = (0x6D, 8), [0x3C] = (0x6E, 8), [0x7A] = (0x6E, 4), [0x3D] = (0x6F, 8), [0x3A] = (0x6F, 4) };

    public static TdsType Read(R r)
    {
        byte t = r.U8();
        if (FixedTypes.TryGetValue(t, out var f)) return new TdsType { T = f.t, Len = f.len, Fixed = true };
        var ty = new TdsType { T = t };
        switch (t)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: ty.Len = r.U8(); break;
            case 0x6A: case 0x6C: ty.Len = r.U8(); ty.Prec = r.U8(); ty.Scale = r.U8(); break;
            case 0x28: break;
            case 0x29: case 0x2A: case 0x2B: ty.Scale = r.U8(); break;
            case 0xE7: case 0xA7: case 0xEF: case 0xAF: ty.Len = r.U16(); ty.Coll = r.Bytes(5); break;
            case 0xA5: case 0xAD: ty.Len = r.U16(); break;
            case 0x63: case 0x23: ty.Len = r.I32(); ty.Coll = r.Bytes(5); break;
            case 0x22: ty.Len = r.I32(); break;
            case 0xF1: if (r.U8() == 1) { r.BStr(); r.BStr(); r.UsStr(); } break;
            case 0xF3: // table-valued parameter: type name, column metadata (names are empty), optional tokens up to 0x00
                r.BStr(); r.BStr(); r.BStr(); ty.Cols = new();
                int nc = r.U16(); if (nc == 0xFFFF) nc = 0;
                for (int i = 0; i < nc; i++) { r.I32(); r.U16(); ty.Cols.Add(Read(r)); r.BStr(); }
                for (byte tok; (tok = r.U8()) != 0;) { int n = r.U16(); r.Bytes(tok == 0x11 ? n * 2 : n * 3); }
                break;
            default: throw new TdsError($"TDS type 0x{t:X2} is not supported by the SQL Server stand-in");
        }
        return ty;
    }

    public void Write(W w)
    {
        w.U8(T);
        switch (T)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: w.U8((byte)Len); break;
            case 0x6A: case 0x6C: w.U8((byte)Len); w.U8(Prec); w.U8(Scale); break;
            case 0x29: case 0x2A: case 0x2B: w.U8(Scale); break;
            case 0xE7: case 0xA7: case 0xEF: case 0xAF: w.U16(Len); w.Raw(Coll ?? Latin1Coll); break;
            case 0xA5: case 0xAD: w.U16(Len); break;
            case 0xF1: w.U8(0); break;
        }
    }

    // Reads one value in this type; inRow: text/ntext/image carry a text pointer in ROW tokens.
    public object ReadValue(R r, bool inRow)
    {
        if (Fixed) return Decode(r.Bytes(Len));
        if (T == 0xF3) // rows as a JSON array of arrays, in column order
        {
            var rows = new List<object[]>();
            while (r.U8() == 0x01) rows.Add(Cols.Select(c => c.ReadValue(r, false)).ToArray());
            return System.Text.Json.JsonSerializer.Serialize(rows);
        }
        byte[] b;
        if (Plp) b = r.Plp();
        else if (IsText)
        {
            if (inRow) { int tp = r.U8(); if (tp == 0) return null; r.Bytes(tp + 8); }
            int n = r.I32(); b = n < 0 ? null : r.Bytes(n);
        }
        else if (T is 0xE7 or 0xA7 or 0xEF or 0xAF or 0xA5 or 0xAD) { int n = r.U16(); b = n == 0xFFFF ? null : r.Bytes(n); }
        else { int n = r.U8(); b = n == 0 ? null : r.Bytes(n); }
        return b == null ? null : Decode(b);
    }

    static readonly DateTime D1900 = new(1900, 1, 1), D0001 = new(1, 1, 1);
    static long Le(byte[] b, int o, int n) { long v = 0; for (int i = n - 1; i >= 0; i--) v = (v << 8) | b[o + i]; return v; }
    static long Pow10(int n) { long p = 1; while (n-- > 0) p *= 10; return p; }

    object Decode(byte[] b)
    {
        switch (T)
        {
            case 0x26: return Len switch { 1 => (object)b[0], 2 => (object)BitConverter.ToInt16(b), 4 => (object)BitConverter.ToInt32(b), _ => (object)BitConverter.ToInt64(b) };
            case 0x68: return b[0] != 0;
            case 0x6D: return b.Length == 4 ? (object)BitConverter.ToSingle(b) : BitConverter.ToDouble(b);
            case 0x6E: return (b.Length == 4 ? BitConverter.ToInt32(b) : ((long)BitConverter.ToInt32(b, 0) << 32) | BitConverter.ToUInt32(b, 4)) / 10000m;
            case 0x6F: return b.Length == 4 ? D1900.AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2))
                                            : D1900.AddDays(BitConverter.ToInt32(b, 0)).AddTicks(BitConverter.ToUInt32(b, 4) * TimeSpan.TicksPerSecond / 300);
            case 0x24: return new Guid(b);
            case 0x6A: case 0x6C:
                var mag = new BigInteger(b.AsSpan(1), isUnsigned: true);
                var d = decimal.Parse(mag.ToString(), CultureInfo.InvariantCulture) / (decimal)Math.Pow(10, Scale);
                return b[0] == 1 ? d : -d;
            case 0x28: return D0001.AddDays(Le(b, 0, 3));
            case 0x29: return new TimeSpan(Le(b, 0, b.Length) * Pow10(7 - Scale));
            case 0x2A: return D0001.AddDays(Le(b, b.Length - 3, 3)).AddTicks(Le(b, 0, b.Length - 3) * Pow10(7 - Scale));
            case 0x2B:
                var utc = D0001.AddDays(Le(b, b.Length - 5, 3)).AddTicks(Le(b, 0, b.Length - 5) * Pow10(7 - Scale));
                return new DateTimeOffset(utc, TimeSpan.Zero).ToOffset(TimeSpan.FromMinutes(BitConverter.ToInt16(b, b.Length - 2)));
            case 0xE7: case 0xEF: case 0x63: case 0xF1: return Encoding.Unicode.GetString(b);
            case 0xA7: case 0xAF: case 0x23: return Encoding.Latin1.GetString(b);
            default: return b;
        }
    }

    public void WriteValue(W w, object v)
    {
        if (v is DBNull) v = null;
        if (Plp)
        {
            if (v == null) { w.U64(ulong.MaxValue); return; }
            var b = Encode(v); w.U64((ulong)b.Length);
            if (b.Length > 0) { w.U32((uint)b.Length); w.Raw(b); }
            w.U32(0);
        }
        else if (T is 0xE7 or 0xA7 or 0xEF or 0xAF or 0xA5 or 0xAD)
        {
            if (v == null) { w.U16(0xFFFF); return; }
            var b = Encode(v); w.U16(b.Length); w.Raw(b);
        }
        else
        {
            if (v == null) { w.U8(0); return; }
            var b = Encode(v); w.U8((byte)b.Length); w.Raw(b);
        }
    }

    static byte[] LeBytes(long v, int n) { var b = new byte[n]; for (int i = 0; i < n; i++) b[i] = (byte)(v >> (8 * i)); return b; }
    static int TimeLen(int scale) => scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
    static DateTime Dt(object v) => v is DateTimeOffset o ? o.DateTime : v is string s ? DateTime.Parse(s, CultureInfo.InvariantCulture) : Convert.ToDateTime(v);
    static string Str(object v) => v is DateTime d ? d.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture)
        : v is byte[] bb ? Convert.ToHexString(bb) : Convert.ToString(v, CultureInfo.InvariantCulture);

    byte[] Encode(object v)
    {
        var ci = CultureInfo.InvariantCulture;
        switch (T)
        {
            case 0x26: return Len == 1 ? new[] { Convert.ToByte(v, ci) } : Len == 2 ? BitConverter.GetBytes(Convert.ToInt16(v, ci))
                            : Len == 4 ? BitConverter.GetBytes(Convert.ToInt32(v, ci)) : BitConverter.GetBytes(Convert.ToInt64(v, ci));
            case 0x68: return new[] { (byte)(v is string s0 ? (s0 == "1" || s0.Equals("true", StringComparison.OrdinalIgnoreCase) ? 1 : 0) : Convert.ToBoolean(v, ci) ? 1 : 0) };
            case 0x6D: return Len == 4 ? BitConverter.GetBytes(Convert.ToSingle(v, ci)) : BitConverter.GetBytes(Convert.ToDouble(v, ci));
            case 0x6E:
                long m = (long)Math.Round(Convert.ToDecimal(v, ci) * 10000m);
                return Len == 4 ? BitConverter.GetBytes((int)m) : BitConverter.GetBytes((int)(m >> 32)).Concat(BitConverter.GetBytes((uint)m)).ToArray();
            case 0x6F:
                var d = Dt(v);
                if (Len == 4) return BitConverter.GetBytes((ushort)(d - D1900).Days).Concat(BitConverter.GetBytes((ushort)d.TimeOfDay.TotalMinutes)).ToArray();
                return BitConverter.GetBytes((d.Date - D1900).Days).Concat(BitConverter.GetBytes((uint)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond))).ToArray();
            case 0x24: return (v is Guid g ? g : Guid.Parse(Str(v))).ToByteArray();
            case 0x6A: case 0x6C:
                var dec = Math.Round(Convert.ToDecimal(v, ci), Scale);
                var mag = BigInteger.Parse(Math.Abs(dec).ToString("F" + Scale, ci).Replace(".", ""), ci);
                var res = new byte[Len]; res[0] = (byte)(dec >= 0 ? 1 : 0);
                mag.ToByteArray(isUnsigned: true).CopyTo(res, 1);
                return res;
            case 0x28: return LeBytes((Dt(v).Date - D0001).Days, 3);
            case 0x29: return LeBytes((v is TimeSpan ts ? ts : Dt(v).TimeOfDay).Ticks / Pow10(7 - Scale), TimeLen(Scale));
            case 0x2A:
                var d2 = Dt(v);
                return LeBytes(d2.TimeOfDay.Ticks / Pow10(7 - Scale), TimeLen(Scale)).Concat(LeBytes((d2.Date - D0001).Days, 3)).ToArray();
            case 0x2B:
                var o = v is DateTimeOffset dto ? dto : new DateTimeOffset(DateTime.SpecifyKind(Dt(v), DateTimeKind.Utc));
                var u = o.UtcDateTime;
                return LeBytes(u.TimeOfDay.Ticks / Pow10(7 - Scale), TimeLen(Scale)).Concat(LeBytes((u.Date - D0001).Days, 3))
                    .Concat(BitConverter.GetBytes((short)o.Offset.TotalMinutes)).ToArray();
            case 0xE7: case 0xEF: case 0x63: case 0xF1: return Encoding.Unicode.GetBytes(Str(v));
            case 0xA7: case 0xAF: case 0x23: return Encoding.Latin1.GetBytes(Str(v));
            default: return v as byte[] ?? Encoding.UTF8.GetBytes(Str(v));
        }
    }

    // The TDS column type for a PostgreSQL column type name (as Npgsql reports it).
    public static TdsType FromPg(string pg, IEnumerable<object> values)
    {
        pg = pg.ToLowerInvariant();
        if (pg == "boolean") return N(0x68, 1);
        if (pg == "smallint") return N(0x26, 2);
        if (pg == "integer") return N(0x26, 4);
        if (pg == "bigint" || pg == "oid") return N(0x26, 8);
        if (pg == "real") return N(0x6D, 4);
        if (pg == "double precision") return N(0x6D, 8);
        if (pg == "money") return N(0x6E, 8);
        if (pg == "date") return N(0x28);
        if (pg.StartsWith("timestamp")) return N(0x2A, 0, 0, 7);
        if (pg.StartsWith("time")) return N(0x29, 0, 0, 7);
        if (pg == "uuid") return N(0x24, 16);
        if (pg == "bytea") return N(0xA5, 0xFFFF);
        if (pg.StartsWith("numeric"))
        {
            var mm = System.Text.RegularExpressions.Regex.Match(pg, @"\((\d+),\s*(\d+)\)");
            int scale = mm.Success ? int.Parse(mm.Groups[2].Value)
                : values.OfType<decimal>().Select(x => (decimal.GetBits(x)[3] >> 16) & 0xFF).DefaultIfEmpty(0).Max();
            return N(0x6A, 17, 38, (byte)Math.Min(scale, 20));
        }
        return N(0xE7, 0xFFFF);
    }
}

class TdsError : Exception { public int Number; public TdsError(string m, int n = 50000) : base(m) { Number = n; } }

// Little-endian reader over a message.
class R
{
    public readonly byte[] B; public int P;
    public R(byte[] b, int p = 0) { B = b; P = p; }
    public bool More => P < B.Length;
    public byte U8() => B[P++];
    public byte Peek() => B[P];
    public ushort U16() { var v = BitConverter.ToUInt16(B, P); P += 2; return v; }
    public int I32() { var v = BitConverter.ToInt32(B, P); P += 4; return v; }
    public ulong U64() { var v = BitConverter.ToUInt64(B, P); P += 8; return v; }
    public byte[] Bytes(int n) { var v = B.AsSpan(P, n).ToArray(); P += n; return v; }
    public string Chars(int n) { var s = Encoding.Unicode.GetString(B, P, n * 2); P += n * 2; return s; }
    public string BStr() => Chars(U8());
    public string UsStr() => Chars(U16());
    public byte[] Plp()
    {
        ulong total = U64(); if (total == ulong.MaxValue) return null;
        var ms = new MemoryStream();
        for (int n; (n = I32()) != 0;) ms.Write(Bytes(n));
        return ms.ToArray();
    }
}

// Little-endian writer that builds token streams.
class W
{
    public readonly MemoryStream M = new();
    public void U8(byte v) => M.WriteByte(v);
    public void U16(int v) => M.Write(BitConverter.GetBytes((ushort)v));
    public void U32(uint v) => M.Write(BitConverter.GetBytes(v));
    public void I32(int v) => M.Write(BitConverter.GetBytes(v));
    public void U64(ulong v) => M.Write(BitConverter.GetBytes(v));
    public void Raw(byte[] b) => M.Write(b);
    public void BStr(string s) { U8((byte)(s ?? "").Length); Raw(Encoding.Unicode.GetBytes(s ?? "")); }
    public void UsStr(string s) { U16(s.Length); Raw(Encoding.Unicode.GetBytes(s)); }
    // A token with a USHORT length prefix.
    public void Sized(byte token, Action<W> body) { var w = new W(); body(w); U8(token); U16((int)w.M.Length); Raw(w.M.ToArray()); }

    public void Done(byte token, int status, long rows) { U8(token); U16(status); U16(0xC1); U64((ulong)Math.Max(rows, 0)); }
    public void Error(string msg, int number, string proc = "") => Sized(0xAA, w =>
    {
        w.I32(number); w.U8(1); w.U8(16); w.UsStr(msg.Length > 4000 ? msg[..4000] : msg); w.BStr("IXRIDOR-SQL"); w.BStr(proc); w.I32(1);
    });
    public void EnvChange(byte type, byte[] newV, byte[] oldV) => Sized(0xE3, w => { w.U8(type); w.U8((byte)newV.Length); w.Raw(newV); w.U8((byte)oldV.Length); w.Raw(oldV); });
    public void EnvChange(byte type, string newV, string oldV) => Sized(0xE3, w => { w.U8(type); w.BStr(newV); w.BStr(oldV); });

    public void ColMetadata(IList<(string name, TdsType ty)> cols)
    {
        U8(0x81); U16(cols.Count);
        foreach (var (name, ty) in cols) { U32(0); U16(0x0005); ty.Write(this); BStr(name); }
    }
    public void Row(IList<(string name, TdsType ty)> cols, object[] vals)
    {
        U8(0xD1);
        for (int i = 0; i < cols.Count; i++) cols[i].ty.WriteValue(this, vals[i]);
    }
}
