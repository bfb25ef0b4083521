// Stand-in for SQL Server for this project's tests: the TDS 7.4 wire format as Mono's
// System.Data.SqlClient speaks it (packets, PRELOGIN, LOGIN7, requests, response tokens).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    // One client connection: reads requests, hands them to the Session, writes the replies.
    public class TdsConnection
    {
        const int PacketSize = 4096;
        readonly Stream s;
        readonly Session session;
        byte packetId;

        public TdsConnection(TcpClient client, string pgConnectionString, bool log)
        {
            s = client.GetStream();
            session = new Session(pgConnectionString, log);
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    byte type, status;
                    byte[] msg = ReadMessage(out type, out status);
                    if (msg == null) break;
                    if ((status & 0x18) != 0) session.Reset((status & 0x08) == 0);
                    byte[] reply;
                    switch (type)
                    {
                        case 0x12: reply = PreloginReply(); break;
                        case 0x10: reply = session.Login(LoginDatabase(msg)); break;
                        case 0x01: reply = session.Batch(Encoding.Unicode.GetString(msg, SkipHeaders(msg), msg.Length - SkipHeaders(msg))); break;
                        case 0x03: reply = Rpc(msg); break;
                        case 0x0E: reply = Transaction(msg); break;
                        case 0x06:
                            var w = new TokenWriter(); w.Done(0xFD, 0x0020, 0, 0); reply = w.ToArray(); break;
                        default:
                            // Message types not handled above, bulk load data (0x07) among them,
                            // get error 50000 here. SQL Server accepts bulk load.
                            var e = new TokenWriter(); e.Error(50000, "Unsupported TDS message type " + type); e.Done(0xFD, 0x0002, 0, 0); reply = e.ToArray(); break;
                    }
                    Send(0x04, reply);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            catch (Exception e) { Console.Error.WriteLine("connection closed: " + e); }
            finally { session.Dispose(); s.Dispose(); }
        }

        byte[] ReadMessage(out byte type, out byte status)
        {
            type = 0; status = 0;
            var body = new MemoryStream();
            var header = new byte[8];
            bool first = true;
            while (true)
            {
                if (!ReadExact(header, 8)) return null;
                if (first) { type = header[0]; status = header[1]; first = false; }
                int len = (header[2] << 8) | header[3];
                var data = new byte[len - 8];
                if (!ReadExact(data, data.Length)) return null;
                body.Write(data, 0, data.Length);
                if ((header[1] & 0x01) != 0) break;
            }
            return body.ToArray();
        }

        bool ReadExact(byte[] buf, int n)
        {
            int got = 0;
            while (got < n)
            {
                int r = s.Read(buf, got, n - got);
                if (r <= 0) return false;
                got += r;
            }
            return true;
        }

        void Send(byte type, byte[] payload)
        {
            int pos = 0;
            do
            {
                int n = Math.Min(PacketSize - 8, payload.Length - pos);
                bool last = pos + n >= payload.Length;
                var packet = new byte[n + 8];
                packet[0] = type; packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((n + 8) >> 8); packet[3] = (byte)(n + 8);
                // Bytes 4 and 5 carry the same fixed SPID in every packet of every connection. SQL
                // Server writes the SPID of the session that the connection belongs to.
                packet[4] = 0; packet[5] = 0x34; packet[6] = ++packetId; packet[7] = 0;
                Buffer.BlockCopy(payload, pos, packet, 8, n);
                s.Write(packet, 0, packet.Length);
                pos += n;
            } while (pos < payload.Length);
            s.Flush();
        }

        static byte[] PreloginReply()
        {
            // VERSION 16.0.2000, ENCRYPTION 0x02 (not supported), INSTOPT 0, THREADID empty, MARS 0
            var opts = new[] { new byte[] { 0x10, 0x00, 0x07, 0xD0, 0x00, 0x00 }, new byte[] { 0x02 }, new byte[] { 0x00 }, new byte[0], new byte[] { 0x00 } };
            var ms = new MemoryStream();
            int offset = opts.Length * 5 + 1;
            for (int i = 0; i < opts.Length; i++)
            {
                ms.WriteByte((byte)i);
                ms.WriteByte((byte)(offset >> 8)); ms.WriteByte((byte)offset);
                ms.WriteByte((byte)(opts[i].Length >> 8)); ms.WriteByte((byte)opts[i].Length);
                offset += opts[i].Length;
            }
            ms.WriteByte(0xFF);
            foreach (var o in opts) ms.Write(o, 0, o.Length);
            return ms.ToArray();
        }

        static string LoginDatabase(byte[] msg)
        {
            // Only the database name is read, from the offset and length at bytes 68 and 70 of
            // LOGIN7. The user name and password in the same packet are not passed on, whereas SQL
            // Server checks them before accepting a login.
            if (msg.Length < 72) return "";
            int ib = BitConverter.ToUInt16(msg, 68), cch = BitConverter.ToUInt16(msg, 70);
            return ib + cch * 2 <= msg.Length ? Encoding.Unicode.GetString(msg, ib, cch * 2) : "";
        }

        static int SkipHeaders(byte[] msg)
        {
            return msg.Length >= 4 ? (int)BitConverter.ToUInt32(msg, 0) : 0;
        }

        byte[] Rpc(byte[] msg)
        {
            var r = new Reader(msg, SkipHeaders(msg));
            int nameLen = r.U16();
            string proc = null; int procId = 0;
            if (nameLen == 0xFFFF) procId = r.U16();
            else proc = r.Ucs2(nameLen);
            r.U16(); // option flags
            var ps = new List<KeyValuePair<string, Value>>();
            while (!r.End && r.Peek() != 0x80 && r.Peek() != 0xFF)
            {
                string name = r.Ucs2(r.U8());
                r.U8(); // status
                ps.Add(new KeyValuePair<string, Value>(name, r.TypedValue()));
            }
            return session.Rpc(proc, procId, ps);
        }

        byte[] Transaction(byte[] msg)
        {
            var r = new Reader(msg, SkipHeaders(msg));
            int request = r.U16();
            string name = "";
            bool beginAgain = false;
            switch (request)
            {
                case 5: r.U8(); if (!r.End) name = r.Ucs2(r.U8()); break;
                case 7: case 8:
                    if (!r.End) name = r.Ucs2(r.U8());
                    if (!r.End) beginAgain = (r.U8() & 0x01) != 0;
                    break;
                case 9: if (!r.End) name = r.Ucs2(r.U8()); break;
            }
            return session.Transaction(request, name, beginAgain);
        }
    }

    // A parameter value as it came over the wire, with the PostgreSQL type it should be sent as
    // (null type = untyped text, so PostgreSQL infers it as SQL Server's implicit conversion would).
    public class Value
    {
        public object V;
        public NpgsqlTypes.NpgsqlDbType? T;
        public Value(object v, NpgsqlTypes.NpgsqlDbType? t) { V = v; T = t; }
    }

    public class Reader
    {
        readonly byte[] b; int p;
        public Reader(byte[] buf, int pos) { b = buf; p = pos; }
        public bool End { get { return p >= b.Length; } }
        public byte Peek() { return b[p]; }
        public byte U8() { return b[p++]; }
        public int U16() { int v = BitConverter.ToUInt16(b, p); p += 2; return v; }
        public uint U32() { uint v = BitConverter.ToUInt32(b, p); p += 4; return v; }
        public ulong U64() { ulong v = BitConverter.ToUInt64(b, p); p += 8; return v; }
        public byte[] Bytes(int n) { var r = new byte[n]; Buffer.BlockCopy(b, p, r, 0, n); p += n; return r; }
        public string Ucs2(int chars) { var s = Encoding.Unicode.GetString(b, p, chars * 2); p += chars * 2; return s; }

        byte[] Plp()
        {
            ulong total = U64();
            if (total == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            while (true)
            {
                uint n = U32();
                if (n == 0) break;
                ms.Write(b, p, (int)n); p += (int)n;
            }
            return ms.ToArray();
        }

        static ulong LE(byte[] x, int from, int n) { ulong v = 0; for (int i = n - 1; i >= 0; i--) v = (v << 8) | x[from + i]; return v; }
        static readonly DateTime Base1900 = new DateTime(1900, 1, 1);

        // TYPE_INFO followed by the value (RPC parameters).
        public Value TypedValue()
        {
            byte type = U8();
            switch (type)
            {
                case 0x1F: return new Value(null, null);
                case 0x30: return new Value((short)U8(), NpgsqlTypes.NpgsqlDbType.Smallint);
                case 0x32: return new Value(U8() != 0, NpgsqlTypes.NpgsqlDbType.Boolean);
                case 0x34: return new Value((short)U16(), NpgsqlTypes.NpgsqlDbType.Smallint);
                case 0x38: return new Value((int)U32(), NpgsqlTypes.NpgsqlDbType.Integer);
                case 0x7F: return new Value((long)U64(), NpgsqlTypes.NpgsqlDbType.Bigint);
                case 0x3E: return new Value(BitConverter.Int64BitsToDouble((long)U64()), NpgsqlTypes.NpgsqlDbType.Double);
                case 0x3B: return new Value(BitConverter.Int32BitsToSingle((int)U32()), NpgsqlTypes.NpgsqlDbType.Real);
                case 0x3D: return new Value(DateTimeValue(Bytes(8)), NpgsqlTypes.NpgsqlDbType.Timestamp);
                case 0x3A: return new Value(DateTimeValue(Bytes(4)), NpgsqlTypes.NpgsqlDbType.Timestamp);
                case 0x3C: return new Value(MoneyValue(Bytes(8)), NpgsqlTypes.NpgsqlDbType.Numeric);
                case 0x7A: return new Value(MoneyValue(Bytes(4)), NpgsqlTypes.NpgsqlDbType.Numeric);
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
                    {
                        U8();
                        int len = U8();
                        var d = Bytes(len);
                        switch (type)
                        {
                            case 0x26:
                                if (len == 0) return new Value(null, NpgsqlTypes.NpgsqlDbType.Integer);
                                if (len == 1) return new Value((short)d[0], NpgsqlTypes.NpgsqlDbType.Smallint);
                                if (len == 2) return new Value(BitConverter.ToInt16(d, 0), NpgsqlTypes.NpgsqlDbType.Smallint);
                                if (len == 4) return new Value(BitConverter.ToInt32(d, 0), NpgsqlTypes.NpgsqlDbType.Integer);
                                return new Value(BitConverter.ToInt64(d, 0), NpgsqlTypes.NpgsqlDbType.Bigint);
                            case 0x68: return new Value(len == 0 ? null : (object)(d[0] != 0), NpgsqlTypes.NpgsqlDbType.Boolean);
                            case 0x6D:
                                if (len == 0) return new Value(null, NpgsqlTypes.NpgsqlDbType.Double);
                                if (len == 4) return new Value(BitConverter.ToSingle(d, 0), NpgsqlTypes.NpgsqlDbType.Real);
                                return new Value(BitConverter.ToDouble(d, 0), NpgsqlTypes.NpgsqlDbType.Double);
                            case 0x6E: return new Value(len == 0 ? null : (object)MoneyValue(d), NpgsqlTypes.NpgsqlDbType.Numeric);
                            case 0x6F: return new Value(len == 0 ? null : (object)DateTimeValue(d), NpgsqlTypes.NpgsqlDbType.Timestamp);
                            default: return new Value(len == 0 ? null : (object)new Guid(d), NpgsqlTypes.NpgsqlDbType.Uuid);
                        }
                    }
                case 0x6A: case 0x6C:
                    {
                        U8(); U8(); int scale = U8();
                        int len = U8();
                        if (len == 0) return new Value(null, NpgsqlTypes.NpgsqlDbType.Numeric);
                        bool positive = U8() == 1;
                        var mag = new BigInteger(Bytes(len - 1), isUnsigned: true);
                        return new Value(ToDecimal(positive ? mag : -mag, scale), NpgsqlTypes.NpgsqlDbType.Numeric);
                    }
                case 0x28:
                    {
                        int len = U8();
                        if (len == 0) return new Value(null, NpgsqlTypes.NpgsqlDbType.Date);
                        return new Value(DateTime.MinValue.AddDays(LE(Bytes(3), 0, 3)), NpgsqlTypes.NpgsqlDbType.Date);
                    }
                case 0x29: case 0x2A: case 0x2B:
                    {
                        int scale = U8();
                        int len = U8();
                        var t = type == 0x29 ? NpgsqlTypes.NpgsqlDbType.Time : type == 0x2A ? NpgsqlTypes.NpgsqlDbType.Timestamp : NpgsqlTypes.NpgsqlDbType.TimestampTz;
                        if (len == 0) return new Value(null, t);
                        var d = Bytes(len);
                        int timeLen = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                        long ticks = (long)LE(d, 0, timeLen);
                        for (int i = scale; i < 7; i++) ticks *= 10;
                        if (type == 0x29) return new Value(new TimeSpan(ticks), t);
                        var dt = new DateTime(DateTime.MinValue.AddDays(LE(d, timeLen, 3)).Ticks + ticks, DateTimeKind.Unspecified);
                        if (type == 0x2A) return new Value(dt, t);
                        return new Value(DateTime.SpecifyKind(dt, DateTimeKind.Utc), t);
                    }
                case 0xE7: case 0xEF: case 0xA7: case 0xAF:
                    {
                        int max = U16(); Bytes(5);
                        bool unicode = type == 0xE7 || type == 0xEF;
                        byte[] d;
                        if (max == 0xFFFF) d = Plp();
                        else { int len = U16(); d = len == 0xFFFF ? null : Bytes(len); }
                        if (d == null) return new Value(null, null);
                        // Non-Unicode text is decoded as Latin-1 whatever the collation bytes
                        // skipped above say. SQL Server converts it with the code page of the
                        // collation sent with the parameter.
                        return new Value(unicode ? Encoding.Unicode.GetString(d) : Encoding.Latin1.GetString(d), null);
                    }
                case 0xA5: case 0xAD:
                    {
                        int max = U16();
                        byte[] d;
                        if (max == 0xFFFF) d = Plp();
                        else { int len = U16(); d = len == 0xFFFF ? null : Bytes(len); }
                        return new Value(d, NpgsqlTypes.NpgsqlDbType.Bytea);
                    }
                case 0x63: case 0x23: case 0x22:
                    {
                        U32();
                        if (type != 0x22) Bytes(5);
                        uint len = U32();
                        if (len == 0xFFFFFFFF) return new Value(null, type == 0x22 ? NpgsqlTypes.NpgsqlDbType.Bytea : (NpgsqlTypes.NpgsqlDbType?)null);
                        var d = Bytes((int)len);
                        if (type == 0x22) return new Value(d, NpgsqlTypes.NpgsqlDbType.Bytea);
                        return new Value(type == 0x63 ? Encoding.Unicode.GetString(d) : Encoding.Latin1.GetString(d), null);
                    }
                case 0xF1:
                    {
                        if (U8() != 0) { Ucs2(U8()); Ucs2(U8()); Ucs2(U16()); }
                        var d = Plp();
                        return new Value(d == null ? null : Encoding.Unicode.GetString(d), null);
                    }
            }
            // Types not listed above, table-valued parameters among them, raise error 8009 here.
            // SQL Server accepts them.
            throw new SqlError(8009, "The stand-in does not support parameter TDS type 0x" + type.ToString("X2") + ".");
        }

        static DateTime DateTimeValue(byte[] d)
        {
            if (d.Length == 4) return Base1900.AddDays(BitConverter.ToUInt16(d, 0)).AddMinutes(BitConverter.ToUInt16(d, 2));
            int days = BitConverter.ToInt32(d, 0);
            uint t300 = BitConverter.ToUInt32(d, 4);
            return Base1900.AddDays(days).AddTicks((long)Math.Round(t300 * (10000000.0 / 300.0)));
        }

        static decimal MoneyValue(byte[] d)
        {
            long v = d.Length == 4 ? BitConverter.ToInt32(d, 0) : ((long)BitConverter.ToInt32(d, 0) << 32) | BitConverter.ToUInt32(d, 4);
            return v / 10000m;
        }

        public static decimal ToDecimal(BigInteger unscaled, int scale)
        {
            var mag = BigInteger.Abs(unscaled);
            while (mag.GetBitLength() > 96 && scale > 0) { mag = BigInteger.Divide(mag + 5, 10); scale--; }
            var bytes = new byte[12];
            var mb = mag.ToByteArray(isUnsigned: true);
            if (mb.Length > 12) throw new SqlError(8115, "Arithmetic overflow error converting numeric to data type numeric.");
            Buffer.BlockCopy(mb, 0, bytes, 0, mb.Length);
            return new decimal(BitConverter.ToInt32(bytes, 0), BitConverter.ToInt32(bytes, 4), BitConverter.ToInt32(bytes, 8), unscaled.Sign < 0, (byte)scale);
        }
    }

    // Result columns as sent in COLMETADATA.
    public class Col
    {
        public string Name;
        public byte Type;      // 0x26 INTN, 0x68 BITN, 0x6C NUMERICN, 0x6D FLTN, 0xE7 NVARCHAR, 0x2A DATETIME2N, 0x28 DATEN, 0x29 TIMEN, 0x24 GUID, 0xA5 BIGVARBINARY
        public int Size;       // INTN/FLTN byte size, NVARCHAR max bytes (0xFFFF = MAX)
        public byte Precision, Scale;
    }

    public class TokenWriter
    {
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };   // SQL_Latin1_General_CP1_CI_AS
        readonly MemoryStream ms = new MemoryStream();
        int lastDone = -1;

        public byte[] ToArray() { return ms.ToArray(); }
        public bool HasDone { get { return lastDone >= 0; } }
        public void U8(int v) { ms.WriteByte((byte)v); }
        public void U16(int v) { U8(v); U8(v >> 8); }
        public void U32(uint v) { ms.Write(BitConverter.GetBytes(v), 0, 4); }
        public void U64(ulong v) { ms.Write(BitConverter.GetBytes(v), 0, 8); }
        public void Raw(byte[] b) { ms.Write(b, 0, b.Length); }
        void BVarchar(string s) { U8(s.Length); Raw(Encoding.Unicode.GetBytes(s)); }
        void UsVarchar(string s) { U16(s.Length); Raw(Encoding.Unicode.GetBytes(s)); }

        public void Done(byte token, int status, int curCmd, long count)
        {
            U8(token);
            lastDone = (int)ms.Position;
            U16(status); U16(curCmd); U64((ulong)count);
        }

        // Clears the "more" bit of the last DONE written.
        public void FinishLastDone()
        {
            if (lastDone < 0) return;
            var buf = ms.GetBuffer();
            buf[lastDone] = (byte)(buf[lastDone] & ~0x01);
        }

        public void Error(int number, string message, byte cls = 16, byte token = 0xAA)
        {
            var body = new TokenWriter();
            body.U32((uint)number); body.U8(1); body.U8(cls);
            // The state is always 1, the server name always "standin", the procedure name empty
            // and the line number 1. SQL Server reports the real server, procedure and line.
            body.UsVarchar(message); body.BVarchar("standin"); body.BVarchar(""); body.U32(1);
            var b = body.ToArray();
            U8(token); U16(b.Length); Raw(b);
        }

        public void EnvChange(int type, byte[] newValue, byte[] oldValue)
        {
            U8(0xE3); U16(3 + newValue.Length + oldValue.Length);
            U8(type); U8(newValue.Length); Raw(newValue); U8(oldValue.Length); Raw(oldValue);
        }

        public void EnvChangeString(int type, string newValue, string oldValue)
        {
            var n = Encoding.Unicode.GetBytes(newValue); var o = Encoding.Unicode.GetBytes(oldValue);
            U8(0xE3); U16(3 + n.Length + o.Length);
            U8(type); U8(newValue.Length); Raw(n); U8(oldValue.Length); Raw(o);
        }

        public void Login(string database)
        {
            EnvChangeString(1, database == "" ? "master" : database, "master");
            EnvChange(7, Collation, new byte[0]);
            EnvChangeString(2, "us_english", "");
            var prog = Encoding.Unicode.GetBytes("Microsoft SQL Server");
            U8(0xAD); U16(1 + 4 + 1 + prog.Length + 4);
            U8(1); U8(0x74); U8(0x00); U8(0x00); U8(0x04);
            U8(prog.Length / 2); Raw(prog);
            U8(16); U8(0); U8(0x07); U8(0xD0);
            // The packet size is answered as 4096 whatever size LOGIN7 asked for, matching what
            // Send uses. SQL Server replies with the size it agreed to.
            EnvChangeString(4, "4096", "4096");
            Done(0xFD, 0, 0, 0);
        }

        public void ReturnStatus(int v) { U8(0x79); U32((uint)v); }

        public void ColMetadata(List<Col> cols)
        {
            U8(0x81); U16(cols.Count);
            foreach (var c in cols)
            {
                // Every column gets user type 0 and the nullable flag, whatever its real
                // nullability. SQL Server sets these from the column definition.
                U32(0); U16(0x0001 | 0x0008);
                U8(c.Type);
                switch (c.Type)
                {
                    case 0x26: case 0x6D: U8(c.Size); break;
                    case 0x68: U8(1); break;
                    // NUMERICN always gets length 17, which is room for the 16 mantissa bytes that
                    // Row writes. SQL Server picks 5, 9, 13 or 17 from the precision.
                    case 0x6C: U8(17); U8(c.Precision); U8(c.Scale); break;
                    case 0xE7: U16(c.Size); Raw(Collation); break;
                    // DATETIME2N and TIMEN always carry scale 7, so Row writes 5 time bytes. SQL
                    // Server sends the column's declared scale.
                    case 0x2A: case 0x29: U8(7); break;
                    case 0x28: break;
                    case 0x24: U8(16); break;
                    // Every varbinary column is declared varbinary(max) and sent as PLP by Row.
                    // SQL Server declares the column's own length and uses PLP only for max.
                    case 0xA5: U16(0xFFFF); break;
                }
                BVarchar(c.Name.Length > 128 ? c.Name.Substring(0, 128) : c.Name);
            }
        }

        public void Row(List<Col> cols, object[] vals)
        {
            U8(0xD1);
            for (int i = 0; i < cols.Count; i++)
            {
                var c = cols[i]; var v = vals[i];
                switch (c.Type)
                {
                    case 0x26:
                        if (v == null) { U8(0); break; }
                        U8(c.Size);
                        if (c.Size == 8) U64((ulong)Convert.ToInt64(v));
                        else if (c.Size == 4) U32((uint)Convert.ToInt32(v));
                        else if (c.Size == 2) U16(Convert.ToInt16(v));
                        else U8(Convert.ToByte(v));
                        break;
                    case 0x68:
                        if (v == null) { U8(0); break; }
                        U8(1); U8(Convert.ToBoolean(v) ? 1 : 0); break;
                    case 0x6D:
                        if (v == null) { U8(0); break; }
                        U8(8); Raw(BitConverter.GetBytes(Convert.ToDouble(v))); break;
                    case 0x6C:
                        if (v == null) { U8(0); break; }
                        U8(17); Numeric(Convert.ToDecimal(v), c.Scale); break;
                    case 0xE7:
                        {
                            string sv = v == null ? null : Session.AsString(v);
                            if (c.Size == 0xFFFF) { Plp(sv == null ? null : Encoding.Unicode.GetBytes(sv)); break; }
                            if (sv == null) { U16(0xFFFF); break; }
                            var b = Encoding.Unicode.GetBytes(sv);
                            U16(b.Length); Raw(b); break;
                        }
                    case 0xA5: Plp((byte[])v); break;
                    case 0x24:
                        if (v == null) { U8(0); break; }
                        U8(16); Raw(((Guid)v).ToByteArray()); break;
                    case 0x2A:
                        {
                            if (v == null) { U8(0); break; }
                            var dt = v is DateTimeOffset dto ? dto.LocalDateTime : v is DateTime d0 && d0.Kind == DateTimeKind.Utc ? d0.ToLocalTime() : (DateTime)v;
                            U8(8); Time5(dt.TimeOfDay.Ticks); Date3(dt); break;
                        }
                    case 0x28:
                        {
                            if (v == null) { U8(0); break; }
                            var dt = v is DateOnly dOnly ? dOnly.ToDateTime(TimeOnly.MinValue) : (DateTime)v;
                            U8(3); Date3(dt); break;
                        }
                    case 0x29:
                        {
                            if (v == null) { U8(0); break; }
                            long ticks = v is TimeOnly to ? to.Ticks : ((TimeSpan)v).Ticks;
                            U8(5); Time5(ticks); break;
                        }
                }
            }
        }

        void Time5(long ticks) { for (int i = 0; i < 5; i++) U8((int)((ticks >> (8 * i)) & 0xFF)); }
        void Date3(DateTime dt) { int days = (int)(dt.Date.Ticks / TimeSpan.TicksPerDay); U8(days); U8(days >> 8); U8(days >> 16); }

        void Plp(byte[] b)
        {
            if (b == null) { U64(ulong.MaxValue); return; }
            U64((ulong)b.Length);
            if (b.Length > 0) { U32((uint)b.Length); Raw(b); }
            U32(0);
        }

        void Numeric(decimal d, int scale)
        {
            int[] bits = decimal.GetBits(d);
            var mant = ((BigInteger)(uint)bits[2] << 64) | ((BigInteger)(uint)bits[1] << 32) | (uint)bits[0];
            int sc = (bits[3] >> 16) & 0xFF;
            if (sc < scale) mant *= BigInteger.Pow(10, scale - sc);
            else if (sc > scale)
            {
                var div = BigInteger.Pow(10, sc - scale);
                mant = BigInteger.Divide(mant + div / 2, div);
            }
            U8(bits[3] < 0 && !mant.IsZero ? 0 : 1);
            var mb = mant.ToByteArray(isUnsigned: true);
            var outb = new byte[16];
            Buffer.BlockCopy(mb, 0, outb, 0, Math.Min(16, mb.Length));
            Raw(outb);
        }

        public static int DecimalScale(decimal d) { return (decimal.GetBits(d)[3] >> 16) & 0xFF; }
    }
}
