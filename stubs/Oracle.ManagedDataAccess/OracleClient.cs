// Stands in for Oracle.ManagedDataAccess (Oracle's managed ADO.NET client for .NET Framework), which is not
// served. Holds only the members this project's code calls, and hands every call on to PostgreSQL through Npgsql:
// - "Data Source=host:port/database;User Id=u;Password=p" becomes Npgsql's connection string, with the search path
//   "oracle,public,pg_catalog" so the Oracle-only functions of db/oracle/00_compat.sql come first;
// - SQL text is sent as written; each :name placeholder becomes an Npgsql parameter (by name when BindByName is set,
//   else by position, as Oracle binds); values go untyped so PostgreSQL converts them as Oracle would, and an
//   empty string goes as NULL (Oracle makes no difference between them);
//   "ROWNUM = 1" (the only ROWNUM form the code uses) becomes "LIMIT 1";
// - a stored procedure PROC or PKG.PROC is the PostgreSQL function proc or pkg.proc (schema pkg; names case-folded),
//   called with its Input/InputOutput parameters (by position, or "name => value" when BindByName is set); its result
//   columns fill the output parameters in order (or by name); a RefCursor output holding a cursor name is fetched
//   (FETCH ALL, in the same transaction) into a table; a function that returns plain rows gives those rows as the cursor;
// - result column names in lower case come back upper case, as Oracle gives unquoted names.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;
using Oracle.ManagedDataAccess.Types;

namespace Oracle.ManagedDataAccess.Client
{
    public enum OracleDbType { Char, Date, Decimal, Int32, NVarchar2, RefCursor, TimeStamp, Varchar2 }

    public sealed class OracleConnection : IDisposable
    {
        internal readonly NpgsqlConnection Pg = new NpgsqlConnection();
        internal OracleTransaction Tx;
        string connectionString;

        public OracleConnection() { }
        public OracleConnection(string connectionString) { ConnectionString = connectionString; }

        public string ConnectionString
        {
            get => connectionString;
            set { connectionString = value; Pg.ConnectionString = Translate(value); }
        }

        static string Translate(string s)
        {
            var b = new NpgsqlConnectionStringBuilder { SearchPath = "oracle,public,pg_catalog" };
            foreach (var part in (s ?? "").Split(';'))
            {
                int i = part.IndexOf('=');
                if (i < 0) continue;
                string k = part.Substring(0, i).Trim().ToLowerInvariant(), v = part.Substring(i + 1).Trim();
                if (k == "data source")
                {
                    var m = Regex.Match(v, @"^([^:/]+)(?::(\d+))?(?:/(.+))?$");
                    b.Host = m.Groups[1].Value;
                    if (m.Groups[2].Success) b.Port = int.Parse(m.Groups[2].Value);
                    if (m.Groups[3].Success) b.Database = m.Groups[3].Value;
                }
                else if (k == "user id") b.Username = v;
                else if (k == "password") b.Password = v;
            }
            return b.ConnectionString;
        }

        public ConnectionState State => Pg.State;
        public void Open() => Pg.Open();
        public void Close() { Tx = null; Pg.Close(); }
        public void Dispose() { Tx = null; Pg.Dispose(); }
        public OracleCommand CreateCommand() => new OracleCommand { Connection = this };
        public OracleTransaction BeginTransaction() => Tx = new OracleTransaction(Pg.BeginTransaction());
    }

    public sealed class OracleTransaction : IDisposable
    {
        readonly NpgsqlTransaction pg;
        internal bool Done;
        internal OracleTransaction(NpgsqlTransaction pg) { this.pg = pg; }
        public void Commit() { pg.Commit(); Done = true; }
        public void Rollback() { pg.Rollback(); Done = true; }
        public void Dispose() { pg.Dispose(); Done = true; }
    }

    public sealed class OracleParameter
    {
        public OracleParameter() { }
        public OracleParameter(string parameterName, object obj) { ParameterName = parameterName; Value = obj; }
        public OracleParameter(string parameterName, OracleDbType type, ParameterDirection direction)
        { ParameterName = parameterName; OracleDbType = type; Direction = direction; }
        public OracleParameter(string parameterName, OracleDbType type, object obj, ParameterDirection direction)
            : this(parameterName, type, direction) { Value = obj; }
        public OracleParameter(string parameterName, OracleDbType type, int size, object obj, ParameterDirection direction)
            : this(parameterName, type, obj, direction) { Size = size; }

        public string ParameterName { get; set; }
        public OracleDbType OracleDbType { get; set; } = OracleDbType.Varchar2;
        public ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public object Value { get; set; }
        public int Size { get; set; }

        // Strings longer than Size are cut to Size, in and out.
        internal object Cut(object v) => v is string s && Size > 0 && s.Length > Size ? s.Substring(0, Size) : v;

        internal NpgsqlParameter ToPg(string name)
        {
            object v = Value == null || Value is DBNull || Value as string == "" ? DBNull.Value
                : Cut(Value is DateTime d ? d.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture)
                    : Convert.ToString(Value, CultureInfo.InvariantCulture));
            return new NpgsqlParameter(name, NpgsqlDbType.Unknown) { Value = v };
        }
    }

    public sealed class OracleParameterCollection : List<OracleParameter>
    {
        public new OracleParameter Add(OracleParameter value) { base.Add(value); return value; }
        public OracleParameter this[string parameterName] =>
            this.FirstOrDefault(p => string.Equals((p.ParameterName ?? "").TrimStart(':'), parameterName.TrimStart(':'), StringComparison.OrdinalIgnoreCase))
            ?? throw new IndexOutOfRangeException(parameterName);
    }

    public sealed class OracleCommand : IDisposable
    {
        public OracleCommand() { }
        public OracleCommand(string cmdText, OracleConnection conn) { CommandText = cmdText; Connection = conn; }

        public string CommandText { get; set; }
        public CommandType CommandType { get; set; } = CommandType.Text;
        public int CommandTimeout { get; set; }
        public bool BindByName { get; set; }
        public OracleConnection Connection { get; set; }
        public OracleParameterCollection Parameters { get; } = new OracleParameterCollection();
        public void Dispose() { }

        bool Proc => CommandType == CommandType.StoredProcedure;

        public int ExecuteNonQuery()
        {
            if (Proc) { Call(); return -1; }
            using (var c = Text()) return c.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            if (Proc) { var t = Call().FirstOrDefault(); return t != null && t.Rows.Count > 0 ? t.Rows[0][0] : null; }
            using (var c = Text()) return c.ExecuteScalar();
        }

        // The result sets (text) or the fetched RefCursor outputs (stored procedure), as tables.
        internal List<DataTable> Tables()
        {
            if (Proc) return Call();
            var list = new List<DataTable>();
            using (var c = Text())
            using (var r = c.ExecuteReader())
                do list.Add(Load(r)); while (r.NextResult());
            return list;
        }

        NpgsqlCommand Pg(string text) => new NpgsqlCommand(text, Connection.Pg) { CommandTimeout = CommandTimeout };

        NpgsqlCommand Text()
        {
            var c = Pg(null);
            int n = 0;
            bool limit = false;
            c.CommandText = Regex.Replace(CommandText, @"'(?:[^']|'')*'|""[^""]*""|--[^\n]*|\brownum\s*=\s*'?1'?|:(\w+)", m =>
            {
                if (m.Groups[1].Success)
                {
                    var p = BindByName ? Parameters[m.Groups[1].Value] : Parameters[n];
                    c.Parameters.Add(p.ToPg("p" + n));
                    return "@p" + n++;
                }
                if (!m.Value.StartsWith("rownum", StringComparison.OrdinalIgnoreCase)) return m.Value;
                limit = true;
                return "1=1";
            }, RegexOptions.IgnoreCase);
            if (limit) c.CommandText += " LIMIT 1";
            return c;
        }

        List<DataTable> Call()
        {
            if (!Regex.IsMatch(CommandText ?? "", @"^\s*\w+(\.\w+)?\s*$")) throw new ArgumentException("Not a procedure name: " + CommandText);
            var ins = Parameters.Where(p => p.Direction == ParameterDirection.Input || p.Direction == ParameterDirection.InputOutput).ToList();
            var outs = Parameters.Where(p => p.Direction != ParameterDirection.Input).ToList();
            var tables = new List<DataTable>();
            bool own = Connection.Tx == null || Connection.Tx.Done;
            using (var tx = own ? Connection.Pg.BeginTransaction() : null)
            {
                DataTable res;
                bool rowsAreCursor;
                using (var c = Pg("select * from " + CommandText.Trim() + "(" + string.Join(", ",
                    ins.Select((p, i) => (BindByName ? p.ParameterName.TrimStart(':') + " => " : "") + "@p" + i)) + ")"))
                {
                    for (int i = 0; i < ins.Count; i++) c.Parameters.Add(ins[i].ToPg("p" + i));
                    using (var r = c.ExecuteReader())
                    {
                        rowsAreCursor = outs.Any(p => p.OracleDbType == OracleDbType.RefCursor)
                            && !Enumerable.Range(0, r.FieldCount).Any(i => r.GetDataTypeName(i) == "refcursor");
                        res = Load(r);
                    }
                }
                for (int i = 0; i < outs.Count; i++)
                {
                    var p = outs[i];
                    if (rowsAreCursor)
                    {
                        if (p.OracleDbType == OracleDbType.RefCursor) { tables.Add(res); p.Value = new OracleRefCursor(res); }
                        continue;
                    }
                    int col = BindByName ? res.Columns.IndexOf(p.ParameterName.TrimStart(':')) : i;
                    object v = res.Rows.Count > 0 && col >= 0 && col < res.Columns.Count ? res.Rows[0][col] : DBNull.Value;
                    if (p.OracleDbType == OracleDbType.RefCursor && v is string cursor)
                        using (var f = Pg("fetch all in \"" + cursor.Replace("\"", "\"\"") + "\""))
                        using (var r = f.ExecuteReader())
                        {
                            var t = Load(r);
                            tables.Add(t);
                            p.Value = new OracleRefCursor(t);
                        }
                    else p.Value = p.Cut(v);
                }
                tx?.Commit();
            }
            return tables;
        }

        static DataTable Load(DbDataReader r)
        {
            var t = new DataTable();
            for (int i = 0; i < r.FieldCount; i++)
            {
                string name = r.GetName(i);
                if (name == name.ToLowerInvariant()) name = name.ToUpperInvariant();
                while (t.Columns.Contains(name)) name += i;
                t.Columns.Add(name, r.GetFieldType(i));
            }
            while (r.Read())
            {
                var v = new object[r.FieldCount];
                r.GetValues(v);
                t.Rows.Add(v);
            }
            t.AcceptChanges();
            return t;
        }
    }

    public sealed class OracleDataAdapter : IDisposable
    {
        public OracleDataAdapter() { }
        public OracleDataAdapter(OracleCommand selectCommand) { SelectCommand = selectCommand; }
        public OracleCommand SelectCommand { get; set; }
        public void Dispose() { }

        // As ADO.NET adapters do: opens a closed connection for the call and closes it again; a result set without
        // columns adds no table; the tables are named Table, Table1, ...
        List<DataTable> Run()
        {
            var con = SelectCommand.Connection;
            bool open = con.State != ConnectionState.Open;
            if (open) con.Open();
            try { return SelectCommand.Tables().Where(t => t.Columns.Count > 0).ToList(); }
            finally { if (open) con.Close(); }
        }

        public int Fill(DataSet dataSet)
        {
            var list = Run();
            for (int i = 0; i < list.Count; i++)
            {
                list[i].TableName = i == 0 ? "Table" : "Table" + i;
                dataSet.Merge(list[i]);
            }
            return list.Sum(t => t.Rows.Count);
        }

        public int Fill(DataTable dataTable)
        {
            var t = Run().FirstOrDefault();
            if (t == null) return 0;
            dataTable.Merge(t);
            return t.Rows.Count;
        }
    }
}

namespace Oracle.ManagedDataAccess.Types
{
    // The value a RefCursor output parameter holds after the call: the fetched rows.
    public sealed class OracleRefCursor
    {
        internal readonly System.Data.DataTable Rows;
        internal OracleRefCursor(System.Data.DataTable rows) { Rows = rows; }
    }
}
