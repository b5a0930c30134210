// A stand-in for SQL Server used by the tests: speaks TDS to the unmodified System.Data.SqlClient
// and runs each statement on an in-memory SQLite database (Microsoft.Data.Sqlite) created from
// Database/Dravitec.sql. It rewrites only the T-SQL forms the program and its schema use:
// TOP n, GETDATE(), INT IDENTITY(1,1) PRIMARY KEY, NVARCHAR(MAX), case-insensitive text columns.
// Usage: dotnet SqlServer.dll <port> <path to Dravitec.sql>; runs until killed or stdin closes.

using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

static class Program
{
    /// <summary>
    /// All data lives in this one in-memory SQLite connection, shared by every session and lost
    /// when the process ends. SQL Server keeps databases on disk and gives each connection its own
    /// session.
    /// </summary>
    static readonly SqliteConnection Db = new SqliteConnection("Data Source=:memory:");
    static readonly object DbLock = new object();
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
    const int PacketSize = 4096;

    static int Main(string[] args)
    {
        if (args.Length != 2)
        {
            Console.Error.WriteLine("usage: SqlServer <port> <path to Dravitec.sql>");
            return 2;
        }
        int port = int.Parse(args[0]);
        Db.Open();
        Db.CreateFunction<object, object>("tsql_datetime", ToDateTimeText);
        NonQuery("PRAGMA foreign_keys = ON");
        foreach (string batch in Regex.Split(File.ReadAllText(args[1]), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            foreach (string statement in SplitStatements(batch))
            {
                using var cmd = new SqliteCommand(Rewrite(statement), Db);
                cmd.ExecuteNonQuery();
                AfterStatement(statement);
            }

        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("listening on 127.0.0.1:" + port);
        Console.Out.Flush();

        // Stop when the parent closes our stdin (not when stdin is /dev/null or a terminal).
        if (Console.IsInputRedirected && new FileInfo("/proc/self/fd/0").LinkTarget != "/dev/null")
            new Thread(() => { while (Console.In.ReadLine() != null) { } Environment.Exit(0); }) { IsBackground = true }.Start();

        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    #region Session

    static void Serve(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            try
            {
                while (true)
                {
                    (byte type, byte[] data) = ReadMessage(stream);
                    byte[] reply;
                    try
                    {
                        // The login packet is never parsed, so any credentials and requested
                        // database are accepted, unlike SQL Server, which authenticates them.
                        // Other request types, including the transaction-manager requests that
                        // SqlTransaction sends, get an error reply.
                        reply = type switch
                        {
                            0x12 => PreloginReply(),
                            0x10 => LoginReply(),
                            0x01 => Execute(Encoding.Unicode.GetString(data.AsSpan(AllHeadersLength(data))), new()),
                            0x03 => Rpc(data),
                            0x06 => Done(0x20, 0, 0),
                            _ => ErrorReply("unsupported TDS packet type " + type)
                        };
                    }
                    catch (Exception ex) when (ex is not IOException)
                    {
                        reply = ErrorReply(ex.Message);
                    }
                    WriteMessage(stream, reply);
                }
            }
            catch (IOException) { } // client gone
        }
    }

    static (byte, byte[]) ReadMessage(Stream stream)
    {
        var data = new MemoryStream();
        byte[] header = new byte[8];
        while (true)
        {
            stream.ReadExactly(header);
            byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
            stream.ReadExactly(body);
            data.Write(body);
            if ((header[1] & 0x01) != 0)
                return (header[0], data.ToArray());
        }
    }

    static void WriteMessage(Stream stream, byte[] reply)
    {
        int offset = 0;
        byte packetId = 1;
        do
        {
            int size = Math.Min(PacketSize - 8, reply.Length - offset);
            bool last = offset + size == reply.Length;
            int length = size + 8;
            stream.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)(length >> 8), (byte)length, 0, 0, packetId++, 0 });
            stream.Write(reply, offset, size);
            offset += size;
        } while (offset < reply.Length);
        stream.Flush();
    }

    static int AllHeadersLength(byte[] data) => BitConverter.ToInt32(data, 0);

    static byte[] PreloginReply() =>
        new byte[] { 0x00, 0x00, 0x0B, 0x00, 0x06, 0x01, 0x00, 0x11, 0x00, 0x01, 0xFF, 0x10, 0x00, 0x07, 0xD0, 0x00, 0x00, 0x02 };

    static byte[] LoginReply()
    {
        var w = new BinaryWriter(new MemoryStream());
        // ENVCHANGE database, ENVCHANGE collation (required by the client), LOGINACK, DONE
        byte[] db = Encoding.Unicode.GetBytes("Dravitec"), master = Encoding.Unicode.GetBytes("master");
        w.Write((byte)0xE3); w.Write((ushort)(3 + db.Length + master.Length));
        w.Write((byte)1); w.Write((byte)8); w.Write(db); w.Write((byte)6); w.Write(master);
        w.Write((byte)0xE3); w.Write((ushort)8); w.Write((byte)7); w.Write((byte)5); w.Write(Collation); w.Write((byte)0);
        byte[] prog = Encoding.Unicode.GetBytes("Microsoft SQL Server");
        w.Write((byte)0xAD); w.Write((ushort)(10 + prog.Length));
        w.Write((byte)1); w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }); w.Write((byte)20); w.Write(prog); w.Write(new byte[] { 16, 0, 0x07, 0xD0 });
        w.Write(Done(0, 0, 0));
        return ((MemoryStream)w.BaseStream).ToArray();
    }

    #endregion

    #region Requests

    /// <summary>RPC request: only sp_executesql (what SqlCommand sends for a text command with parameters).</summary>
    static byte[] Rpc(byte[] data)
    {
        var r = new BinaryReader(new MemoryStream(data));
        r.BaseStream.Position = AllHeadersLength(data);
        ushort nameLength = r.ReadUInt16();
        if (nameLength != 0xFFFF || r.ReadUInt16() != 10)
            return ErrorReply("only sp_executesql is supported");
        r.ReadUInt16(); // option flags
        var values = new List<(string Name, object Value)>();
        while (r.BaseStream.Position < r.BaseStream.Length)
        {
            string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
            r.ReadByte(); // status
            values.Add((name, ReadParameterValue(r)));
        }
        // The second parameter, the declaration list, is skipped, so declared parameter types are
        // ignored and each value is bound as read from the wire. SQL Server converts values to the
        // declared types.
        return Execute((string)values[0].Value, values.Skip(2).ToList());
    }

    static object ReadParameterValue(BinaryReader r)
    {
        byte type = r.ReadByte();
        switch (type)
        {
            case 0x26: // INTN
            case 0x68: // BITN
                r.ReadByte();
                return r.ReadByte() switch
                {
                    0 => DBNull.Value,
                    1 => (long)r.ReadByte(),
                    2 => (long)r.ReadInt16(),
                    4 => (long)r.ReadInt32(),
                    _ => r.ReadInt64()
                };
            case 0x6D: // FLTN
                r.ReadByte();
                return r.ReadByte() switch { 0 => DBNull.Value, 4 => (double)r.ReadSingle(), _ => r.ReadDouble() };
            case 0x6A: // DECIMALN
            case 0x6C: // NUMERICN
            {
                r.ReadByte(); r.ReadByte();
                byte scale = r.ReadByte();
                byte length = r.ReadByte();
                if (length == 0) return DBNull.Value;
                bool positive = r.ReadByte() == 1;
                var mantissa = new BigInteger(r.ReadBytes(length - 1), isUnsigned: true);
                decimal value = (decimal)mantissa / (decimal)BigInteger.Pow(10, scale);
                // DECIMAL and NUMERIC parameters reach SQLite as double, so digits beyond double
                // precision are lost, unlike SQL Server's exact decimals.
                return (double)(positive ? value : -value);
            }
            case 0x6F: // DATETIMN
            {
                r.ReadByte();
                byte length = r.ReadByte();
                if (length == 0) return DBNull.Value;
                DateTime value = length == 4
                    ? new DateTime(1900, 1, 1).AddDays(r.ReadUInt16()).AddMinutes(r.ReadUInt16())
                    : new DateTime(1900, 1, 1).AddDays(r.ReadInt32()).AddMilliseconds(Math.Round(r.ReadUInt32() / 0.3));
                return value.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            }
            case 0xE7: // NVARCHAR
            case 0xEF: // NCHAR
            case 0xA7: // VARCHAR
            case 0xAF: // CHAR
            {
                ushort maxLength = r.ReadUInt16();
                r.ReadBytes(5); // collation
                Encoding encoding = type == 0xE7 || type == 0xEF ? Encoding.Unicode : Encoding.Latin1;
                if (maxLength != 0xFFFF)
                {
                    ushort length = r.ReadUInt16();
                    return length == 0xFFFF ? DBNull.Value : encoding.GetString(r.ReadBytes(length));
                }
                if (r.ReadUInt64() == ulong.MaxValue) return DBNull.Value; // PLP
                var bytes = new MemoryStream();
                for (uint chunk = r.ReadUInt32(); chunk != 0; chunk = r.ReadUInt32())
                    bytes.Write(r.ReadBytes((int)chunk));
                return encoding.GetString(bytes.ToArray());
            }
            default:
                throw new NotSupportedException("unsupported parameter type 0x" + type.ToString("X2"));
        }
    }

    /// <summary>Runs a batch statement by statement; one result set or row count per statement.</summary>
    static byte[] Execute(string sql, List<(string Name, object Value)> parameters)
    {
        var w = new BinaryWriter(new MemoryStream());
        // One lock serialises every statement of every session, with no per-session transaction
        // state, whereas SQL Server runs sessions concurrently under its own locking.
        lock (DbLock)
        {
            foreach (string statement in SplitStatements(sql))
            {
                try
                {
                    using var cmd = new SqliteCommand(Rewrite(statement), Db);
                    cmd.Parameters.AddRange(parameters.Select(p => new SqliteParameter(p.Name, p.Value)));
                    using (SqliteDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.FieldCount > 0)
                        {
                            WriteResultSet(w, reader);
                            continue;
                        }
                        string verb = Regex.Match(statement, @"^\s*(\w+)").Groups[1].Value.ToUpperInvariant();
                        ushort curCmd = verb switch { "INSERT" => 0xC3, "DELETE" => 0xC4, "UPDATE" => 0xC5, _ => 0 };
                        w.Write(curCmd == 0 ? Done(0x01, 0, 0) : Done(0x11, curCmd, reader.RecordsAffected));
                    }
                    AfterStatement(statement);
                }
                catch (Exception ex)
                {
                    WriteError(w, ex.Message);
                    // The first failing statement ends the batch. SQL Server by default goes on
                    // with later statements after errors such as constraint violations.
                    break;
                }
            }
        }
        w.Write(Done(0, 0, 0));
        return ((MemoryStream)w.BaseStream).ToArray();
    }

    static byte[] ErrorReply(string message)
    {
        var w = new BinaryWriter(new MemoryStream());
        WriteError(w, message);
        w.Write(Done(0, 0, 0));
        return ((MemoryStream)w.BaseStream).ToArray();
    }

    static byte[] Done(ushort status, ushort curCmd, long count)
    {
        var bytes = new byte[13];
        bytes[0] = 0xFD;
        BitConverter.TryWriteBytes(bytes.AsSpan(1), status);
        BitConverter.TryWriteBytes(bytes.AsSpan(3), curCmd);
        BitConverter.TryWriteBytes(bytes.AsSpan(5), count);
        return bytes;
    }

    static void WriteError(BinaryWriter w, string message)
    {
        // Error numbers are guessed from SQLite's message text, with 50000 for anything else, and
        // the text is SQLite's wording. Severity is always 16 and state 1, where SQL Server
        // reports its own numbers, messages and severities.
        int number = message.Contains("UNIQUE constraint") ? 2627
            : message.Contains("NOT NULL constraint") ? 515
            : message.Contains("FOREIGN KEY constraint") ? 547
            : message.Contains("no such table") ? 208
            : message.Contains("no such column") ? 207
            : message.Contains("syntax error") ? 102
            : 50000;
        byte[] text = Encoding.Unicode.GetBytes(message.Length > 4000 ? message[..4000] : message);
        byte[] server = Encoding.Unicode.GetBytes("SqlServerStub");
        w.Write((byte)0xAA);
        w.Write((ushort)(4 + 1 + 1 + 2 + text.Length + 1 + server.Length + 1 + 4));
        w.Write(number); w.Write((byte)1); w.Write((byte)16);
        w.Write((ushort)(text.Length / 2)); w.Write(text);
        w.Write((byte)(server.Length / 2)); w.Write(server);
        w.Write((byte)0); w.Write(1);
        w.Write(Done(0x02, 0, 0));
    }

    #endregion

    #region Result sets

    enum Kind { Int, BigInt, Bit, Float, Decimal, DateTime, NVarChar }

    static void WriteResultSet(BinaryWriter w, SqliteDataReader reader)
    {
        int n = reader.FieldCount;
        string[] declared = Enumerable.Range(0, n).Select(i => reader.GetDataTypeName(i).ToUpperInvariant()).ToArray();
        var rows = new List<object[]>();
        while (reader.Read())
        {
            var row = new object[n];
            reader.GetValues(row);
            rows.Add(row);
        }

        var kinds = new Kind[n];
        var scales = new byte[n];
        var plp = new bool[n];
        w.Write((byte)0x81); w.Write((ushort)n);
        for (int i = 0; i < n; i++)
        {
            var values = rows.Select(row => row[i]).Where(v => v is not DBNull).ToList();
            kinds[i] = ColumnKind(declared[i], values);
            w.Write(0); w.Write((ushort)0x0001); // user type, flags: nullable
            switch (kinds[i])
            {
                case Kind.Int: w.Write(new byte[] { 0x26, 4 }); break;
                case Kind.BigInt: w.Write(new byte[] { 0x26, 8 }); break;
                case Kind.Bit: w.Write(new byte[] { 0x68, 1 }); break;
                case Kind.Float: w.Write(new byte[] { 0x6D, 8 }); break;
                case Kind.DateTime: w.Write(new byte[] { 0x6F, 8 }); break;
                case Kind.Decimal:
                    scales[i] = (byte)values.Select(v => (decimal.GetBits(ToDecimal(v))[3] >> 16) & 0xFF).DefaultIfEmpty(0).Max();
                    w.Write(new byte[] { 0x6A, 17, 38, scales[i] });
                    break;
                default:
                    // A single value over 4000 characters turns the whole column into
                    // NVARCHAR(MAX), whereas in SQL Server the type depends only on the column or
                    // expression.
                    plp[i] = values.Any(v => Convert.ToString(v, CultureInfo.InvariantCulture).Length > 4000);
                    w.Write((byte)0xE7); w.Write(plp[i] ? (ushort)0xFFFF : (ushort)8000); w.Write(Collation);
                    break;
            }
            string name = reader.GetName(i);
            w.Write((byte)name.Length); w.Write(Encoding.Unicode.GetBytes(name));
        }

        foreach (object[] row in rows)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < n; i++)
                WriteValue(w, kinds[i], scales[i], plp[i], row[i]);
        }
        w.Write(Done(0x11, 0xC1, rows.Count));
    }

    /// <summary>The TDS type of a column: its declared type, or (for expressions) one inferred from its values.</summary>
    static Kind ColumnKind(string declared, List<object> values)
    {
        // Types come from SQLite's declared type plus the values actually returned, so an
        // expression column can change type between queries: all-integer rows become INT, and an
        // all-NULL column becomes NVARCHAR. SQL Server derives column types from the schema and
        // the expression alone.
        bool allIntegers = values.All(v => v is long);
        bool allNumbers = values.All(v => v is long || v is double);
        bool allDates = values.All(v => v is string s && IsoDate.IsMatch(s));
        bool fitsInt = values.All(v => v is long l && l >= int.MinValue && l <= int.MaxValue);
        switch (declared)
        {
            case "INT": case "SMALLINT": case "TINYINT": if (allIntegers) return fitsInt ? Kind.Int : Kind.BigInt; break;
            case "BIGINT": if (allIntegers) return Kind.BigInt; break;
            case "BIT": if (allIntegers) return Kind.Bit; break;
            case "FLOAT": if (allNumbers) return Kind.Float; break;
            case "DECIMAL": case "NUMERIC": case "MONEY": if (allNumbers) return Kind.Decimal; break;
            case "DATETIME": case "DATETIME2": case "DATE": if (values.All(v => v is string s && TryParseDate(s, out _))) return Kind.DateTime; break;
            case "NVARCHAR": case "VARCHAR": case "NCHAR": case "CHAR": return Kind.NVarChar;
        }
        // No declared type (expression, INTEGER PRIMARY KEY) or values that do not fit it.
        if (values.Count == 0) return declared == "INTEGER" ? Kind.Int : Kind.NVarChar;
        if (allIntegers) return fitsInt ? Kind.Int : Kind.BigInt;
        if (allNumbers) return Kind.Float;
        if (allDates) return Kind.DateTime;
        return Kind.NVarChar;
    }

    static void WriteValue(BinaryWriter w, Kind kind, byte scale, bool plp, object value)
    {
        if (value is DBNull)
        {
            if (kind != Kind.NVarChar) w.Write((byte)0);
            else if (plp) w.Write(ulong.MaxValue);
            else w.Write((ushort)0xFFFF);
            return;
        }
        switch (kind)
        {
            case Kind.Int: w.Write((byte)4); w.Write(Convert.ToInt32(value)); break;
            case Kind.BigInt: w.Write((byte)8); w.Write(Convert.ToInt64(value)); break;
            case Kind.Bit: w.Write((byte)1); w.Write((byte)(Convert.ToInt64(value) != 0 ? 1 : 0)); break;
            case Kind.Float: w.Write((byte)8); w.Write(Convert.ToDouble(value)); break;
            case Kind.Decimal:
            {
                decimal d = ToDecimal(value);
                int[] bits = decimal.GetBits(decimal.Truncate(Math.Abs(d) * (decimal)Math.Pow(10, scale)));
                w.Write((byte)17); w.Write((byte)(d < 0 ? 0 : 1));
                w.Write(bits[0]); w.Write(bits[1]); w.Write(bits[2]); w.Write(0);
                break;
            }
            case Kind.DateTime:
            {
                TryParseDate((string)value, out DateTime dt);
                w.Write((byte)8);
                w.Write((dt.Date - new DateTime(1900, 1, 1)).Days);
                w.Write((uint)Math.Round(dt.TimeOfDay.TotalMilliseconds * 0.3));
                break;
            }
            default:
            {
                byte[] bytes = Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
                if (!plp) { w.Write((ushort)bytes.Length); w.Write(bytes); break; }
                w.Write((ulong)bytes.Length);
                if (bytes.Length > 0) { w.Write(bytes.Length); w.Write(bytes); }
                w.Write(0);
                break;
            }
        }
    }

    static decimal ToDecimal(object value) => value is double d ? (decimal)d : Convert.ToDecimal(value, CultureInfo.InvariantCulture);

    #endregion

    #region T-SQL to SQLite

    static readonly Regex IsoDate = new Regex(@"^\d{4}-\d{2}-\d{2}( \d{1,2}:\d{2}(:\d{2}(\.\d+)?)?)?$");

    static bool TryParseDate(string s, out DateTime value) =>
        DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out value);

    /// <summary>
    /// SQL Server converts text written to a DATETIME column (e.g. '2015-03-14' or DateTime.Now.ToString())
    /// to a date; here triggers call this function so that stored dates are one sortable text form.
    /// </summary>
    static object ToDateTimeText(object value)
    {
        if (value is not string s) return value;
        if (!TryParseDate(s, out DateTime dt))
            throw new FormatException("Conversion failed when converting date and/or time from character string.");
        return dt.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
    }

    /// <summary>Splits a batch into statements at ';' outside literals, dropping comments.</summary>
    static List<string> SplitStatements(string sql)
    {
        var statements = new List<string>();
        var current = new StringBuilder();
        for (int i = 0; i < sql.Length; i++)
        {
            char c = sql[i];
            if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
            {
                while (i < sql.Length && sql[i] != '\n') i++;
                current.Append('\n');
            }
            else if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
            {
                int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                i = end < 0 ? sql.Length : end + 1;
                current.Append(' ');
            }
            else if (c == '\'' || c == '"' || c == '[')
            {
                char close = c == '[' ? ']' : c;
                int start = i;
                for (i++; i < sql.Length; i++)
                    if (sql[i] == close)
                    {
                        if (i + 1 < sql.Length && sql[i + 1] == close) i++; // doubled quote
                        else break;
                    }
                current.Append(sql, start, Math.Min(i, sql.Length - 1) - start + 1);
            }
            else if (c == ';')
            {
                statements.Add(current.ToString());
                current.Clear();
            }
            else current.Append(c);
        }
        statements.Add(current.ToString());
        return statements.Where(s => s.Trim().Length > 0).ToList();
    }

    static readonly Regex Literal = new Regex(@"(?<![\w@#])N?'(?:[^']|'')*'");
    static readonly Regex Top = new Regex(@"^(\s*SELECT\s+(?:DISTINCT\s+)?)TOP\s*\(?\s*(\d+)\s*\)?", RegexOptions.IgnoreCase);
    static readonly Regex Identity = new Regex(@"\bINT\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)\s*(?:NOT\s+NULL\s+)?PRIMARY\s+KEY", RegexOptions.IgnoreCase);
    /// <summary>
    /// Text columns get COLLATE NOCASE, which folds only ASCII letters, so non-ASCII letters still
    /// compare case-sensitively, unlike SQL_Latin1_General_CP1_CI_AS.
    /// </summary>
    static readonly Regex TextType = new Regex(@"\b(N?VARCHAR|N?CHAR)\b(\s*\(\s*(?:\d+|MAX)\s*\))?", RegexOptions.IgnoreCase);
    static readonly Regex DefaultGetDate = new Regex(@"\bDEFAULT\s+GETDATE\s*\(\s*\)", RegexOptions.IgnoreCase);
    static readonly Regex GetDate = new Regex(@"\bGETDATE\s*\(\s*\)", RegexOptions.IgnoreCase);
    const string Now = "strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime')";

    /// <summary>Rewrites the T-SQL forms this program uses into SQLite; string literals are left alone.</summary>
    static string Rewrite(string statement)
    {
        var literals = new List<string>();
        string sql = Literal.Replace(statement, m =>
        {
            literals.Add(m.Value.TrimStart('N'));
            return "\u0001" + (literals.Count - 1) + "\u0001";
        });

        Match top = Top.Match(sql);
        if (top.Success)
            sql = top.Groups[1].Value + sql.Substring(top.Length) + " LIMIT " + top.Groups[2].Value;
        if (Regex.IsMatch(sql, @"^\s*CREATE\s+TABLE\b", RegexOptions.IgnoreCase))
        {
            sql = Identity.Replace(sql, "INTEGER PRIMARY KEY AUTOINCREMENT");
            sql = TextType.Replace(sql, m => m.Groups[2].Value.Contains("MAX", StringComparison.OrdinalIgnoreCase)
                ? m.Groups[1].Value + " COLLATE NOCASE"
                : m.Value + " COLLATE NOCASE");
            sql = DefaultGetDate.Replace(sql, "DEFAULT (" + Now + ")");
        }
        sql = GetDate.Replace(sql, Now);

        return Regex.Replace(sql, "\u0001(\\d+)\u0001", m => literals[int.Parse(m.Groups[1].Value)]);
    }

    /// <summary>After CREATE TABLE: triggers that store its DATETIME columns in one text form.</summary>
    static void AfterStatement(string statement)
    {
        Match create = Regex.Match(statement, @"^\s*CREATE\s+TABLE\s+(?:\[?dbo\]?\.)?\[?(\w+)\]?", RegexOptions.IgnoreCase);
        if (!create.Success) return;
        string table = create.Groups[1].Value;
        var columns = new List<string>();
        using (var cmd = new SqliteCommand("SELECT name FROM pragma_table_info($t) WHERE upper(type) IN ('DATETIME', 'DATETIME2', 'DATE')", Db))
        {
            cmd.Parameters.AddWithValue("$t", table);
            using var reader = cmd.ExecuteReader();
            while (reader.Read()) columns.Add("\"" + reader.GetString(0) + "\"");
        }
        if (columns.Count == 0) return;
        string set = string.Join(", ", columns.Select(c => c + " = tsql_datetime(" + c + ")"));
        NonQuery($"CREATE TRIGGER \"{table}_dates_insert\" AFTER INSERT ON \"{table}\" BEGIN UPDATE \"{table}\" SET {set} WHERE rowid = NEW.rowid; END");
        NonQuery($"CREATE TRIGGER \"{table}_dates_update\" AFTER UPDATE OF {string.Join(", ", columns)} ON \"{table}\" BEGIN UPDATE \"{table}\" SET {set} WHERE rowid = NEW.rowid; END");
    }

    static void NonQuery(string sql)
    {
        using var cmd = new SqliteCommand(sql, Db);
        cmd.ExecuteNonQuery();
    }

    #endregion
}
