// Stand-in for SQL Server: TDS data types - reading the parameter values the client sends and
// writing column metadata, row values and output values back.
using System;
using System.IO;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>A TDS type as it appears in TYPE_INFO.</summary>
    public class TdsType
    {
        /// <summary>
        /// Describes a TDS data type by its code, length, precision and scale. Parameters the
        /// client sends are decoded by ReadTypeInfo and then ReadValue, and a table-valued
        /// parameter becomes a JSON array of rows. Replies are encoded after ForColumn or ForOutput
        /// choose a type, with WriteTypeInfo and WriteValue writing the metadata and values. Only
        /// the types these write methods know can be sent back, so ForColumn and ForOutput map
        /// values onto that smaller set.
        /// </summary>
        public const byte IntN = 0x26, BitN = 0x68, FltN = 0x6D, MoneyN = 0x6E, DecimalN = 0x6A, NumericN = 0x6C,
            DateTimeN = 0x6F, Date = 0x28, Time = 0x29, DateTime2 = 0x2A, DateTimeOffset = 0x2B, Guid = 0x24,
            NVarChar = 0xE7, VarChar = 0xA7, NChar = 0xEF, Char = 0xAF, VarBinary = 0xA5, Binary = 0xAD,
            NText = 0x63, Text = 0x23, Image = 0x22, Xml = 0xF1,
            Int1 = 0x30, Bit = 0x32, Int2 = 0x34, Int4 = 0x38, Int8 = 0x7F, Flt4 = 0x3B, Flt8 = 0x3E,
            Money = 0x3C, DateTime = 0x3D, Money4 = 0x7A, DateTime4 = 0x3A, Table = 0xF3;

        /// <summary>
        /// One fixed collation is sent with every string column and with the login's environment
        /// change, whatever the database, where SQL Server sends each column's own collation.
        /// </summary>
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        public byte Code;
        public int Length;      // byte length (IntN, FltN...) or max length (strings, binary); 0xFFFF = MAX
        public byte Precision;
        public byte Scale;
        public System.Collections.Generic.List<TdsType> Columns;   // a table-valued parameter's columns
        public System.Collections.Generic.List<bool> Defaults;     // columns sent without values

        public TdsType(byte code, int length = 0, byte precision = 0, byte scale = 0)
        {
            Code = code;
            Length = length;
            Precision = precision;
            Scale = scale;
        }

        public bool IsPlp { get { return Length == 0xFFFF && (Code == NVarChar || Code == VarChar || Code == VarBinary) || Code == Xml; } }

        // ---- reading (RPC parameters) -------------------------------------------------------

        public static TdsType ReadTypeInfo(BinaryReader r)
        {
            byte code = r.ReadByte();
            switch (code)
            {
                case Int1: return new TdsType(code, 1);
                case Bit: return new TdsType(code, 1);
                case Int2: return new TdsType(code, 2);
                case Int4: return new TdsType(code, 4);
                case Int8: return new TdsType(code, 8);
                case Flt4: return new TdsType(code, 4);
                case Flt8: return new TdsType(code, 8);
                case Money: return new TdsType(code, 8);
                case Money4: return new TdsType(code, 4);
                case DateTime: return new TdsType(code, 8);
                case DateTime4: return new TdsType(code, 4);
                case IntN: case BitN: case FltN: case MoneyN: case DateTimeN: case Guid:
                    return new TdsType(code, r.ReadByte());
                case DecimalN: case NumericN:
                    {
                        byte len = r.ReadByte();
                        return new TdsType(code, len, r.ReadByte(), r.ReadByte());
                    }
                case Date: return new TdsType(code);
                case Time: case DateTime2: case DateTimeOffset:
                    return new TdsType(code, 0, 0, r.ReadByte());
                case NVarChar: case VarChar: case NChar: case Char:
                    {
                        int len = r.ReadUInt16();
                        // The five collation bytes of an incoming string are skipped. VarChar,
                        // Char and Text values are then decoded as Latin-1 in Decode, whereas SQL
                        // Server uses the code page of the collation that was sent.
                        r.ReadBytes(5);
                        return new TdsType(code, len);
                    }
                case VarBinary: case Binary:
                    return new TdsType(code, r.ReadUInt16());
                case NText: case Text:
                    {
                        int len = r.ReadInt32();
                        r.ReadBytes(5);
                        return new TdsType(code, len);
                    }
                case Image:
                    return new TdsType(code, r.ReadInt32());
                case Xml:
                    {
                        byte schemaPresent = r.ReadByte();
                        if (schemaPresent != 0)
                        {
                            ReadBVarChar(r);
                            ReadBVarChar(r);
                            r.ReadBytes(r.ReadUInt16() * 2);
                        }
                        return new TdsType(code, 0xFFFF);
                    }
                case Table:
                    {
                        // TVP_TYPENAME, TVP_COLMETADATA, optional ordering tokens, TVP_END_TOKEN
                        ReadBVarChar(r);
                        ReadBVarChar(r);
                        ReadBVarChar(r);
                        var tvp = new TdsType(code) { Columns = new System.Collections.Generic.List<TdsType>(), Defaults = new System.Collections.Generic.List<bool>() };
                        int count = r.ReadUInt16();
                        if (count == 0xFFFF)
                            count = 0;
                        for (int i = 0; i < count; i++)
                        {
                            r.ReadUInt32();
                            int flags = r.ReadUInt16();
                            tvp.Columns.Add(ReadTypeInfo(r));
                            tvp.Defaults.Add((flags & 0x0200) != 0);
                            ReadBVarChar(r);
                        }
                        while (true)
                        {
                            byte token = r.ReadByte();
                            if (token == 0x10)
                            {
                                int n = r.ReadUInt16();
                                r.ReadBytes(n * 3);
                            }
                            else if (token == 0x11)
                            {
                                int n = r.ReadUInt16();
                                r.ReadBytes(n * 2);
                            }
                            else
                                break;
                        }
                        return tvp;
                    }
                default:
                    throw new NotSupportedException("TDS type 0x" + code.ToString("X2") + " is not supported by the stand-in");
            }
        }

        /// <summary>A table-valued parameter's rows as JSON, an array of rows each an array of values.</summary>
        private string ReadTable(BinaryReader r)
        {
            var rows = new System.Collections.Generic.List<object[]>();
            while (r.ReadByte() == 0x01)
            {
                var row = new object[Columns.Count];
                for (int i = 0; i < Columns.Count; i++)
                {
                    object v = Defaults[i] ? null : Columns[i].ReadValue(r);
                    row[i] = v is DBNull ? null : v is System.DateTime d ? d.ToString("yyyy-MM-dd HH:mm:ss.fffffff") : v;
                }
                rows.Add(row);
            }
            return System.Text.Json.JsonSerializer.Serialize(rows);
        }

        /// <summary>Reads a value of this type; DBNull for NULL.</summary>
        public object ReadValue(BinaryReader r)
        {
            switch (Code)
            {
                case Table: return ReadTable(r);
                case Int1: return (short)r.ReadByte();
                case Bit: return r.ReadByte() != 0;
                case Int2: return r.ReadInt16();
                case Int4: return r.ReadInt32();
                case Int8: return r.ReadInt64();
                case Flt4: return (double)r.ReadSingle();
                case Flt8: return r.ReadDouble();
                case Money: return ReadMoney(r, 8);
                case Money4: return ReadMoney(r, 4);
                case DateTime: return ReadDateTime(r, 8);
                case DateTime4: return ReadDateTime(r, 4);
            }
            if (Code == NVarChar || Code == VarChar || Code == NChar || Code == Char || Code == VarBinary || Code == Binary || Code == Xml)
            {
                byte[] data;
                if (IsPlp)
                    data = ReadPlp(r);
                else
                {
                    int len = r.ReadUInt16();
                    data = len == 0xFFFF ? null : r.ReadBytes(len);
                }
                if (data == null)
                    return DBNull.Value;
                return Decode(data);
            }
            if (Code == NText || Code == Text || Code == Image)
            {
                int len = r.ReadInt32();
                if (len == -1)
                    return DBNull.Value;
                return Decode(r.ReadBytes(len));
            }
            int n = r.ReadByte();
            if (n == 0)
                return DBNull.Value;
            switch (Code)
            {
                case IntN:
                    switch (n)
                    {
                        case 1: return (short)r.ReadByte();
                        case 2: return r.ReadInt16();
                        case 4: return r.ReadInt32();
                        default: return r.ReadInt64();
                    }
                case BitN: return r.ReadByte() != 0;
                case FltN: return n == 4 ? (double)r.ReadSingle() : r.ReadDouble();
                case MoneyN: return ReadMoney(r, n);
                case DateTimeN: return ReadDateTime(r, n);
                case Guid: return new Guid(r.ReadBytes(16));
                case DecimalN: case NumericN:
                    {
                        byte sign = r.ReadByte();
                        byte[] mag = r.ReadBytes(n - 1);
                        var big = new BigInteger(mag, isUnsigned: true);
                        decimal d = (decimal)big;
                        for (int i = 0; i < Scale; i++)
                            d /= 10m;
                        return sign == 1 ? d : -d;
                    }
                case Date:
                    return new System.DateTime(1, 1, 1).AddDays(ReadUInt(r, 3));
                case Time:
                    return new TimeSpan(ReadTimeTicks(r, n));
                case DateTime2:
                    {
                        long ticks = ReadTimeTicks(r, n - 3);
                        return new System.DateTime(1, 1, 1).AddDays(ReadUInt(r, 3)).AddTicks(ticks);
                    }
                case DateTimeOffset:
                    {
                        long ticks = ReadTimeTicks(r, n - 5);
                        var utc = new System.DateTime(1, 1, 1).AddDays(ReadUInt(r, 3)).AddTicks(ticks);
                        short offset = r.ReadInt16();
                        return utc.AddMinutes(offset);
                    }
            }
            throw new NotSupportedException("TDS type 0x" + Code.ToString("X2"));
        }

        private object Decode(byte[] data)
        {
            switch (Code)
            {
                case NVarChar: case NChar: case NText: case Xml: return Encoding.Unicode.GetString(data);
                case VarChar: case Char: case Text: return Encoding.Latin1.GetString(data);
                default: return data;
            }
        }

        private long ReadTimeTicks(BinaryReader r, int len)
        {
            long v = (long)ReadUInt(r, len);
            for (int i = Scale; i < 7; i++)
                v *= 10;
            return v;
        }

        private static ulong ReadUInt(BinaryReader r, int len)
        {
            ulong v = 0;
            for (int i = 0; i < len; i++)
                v |= (ulong)r.ReadByte() << (8 * i);
            return v;
        }

        private static decimal ReadMoney(BinaryReader r, int len)
        {
            long v;
            if (len == 4)
                v = r.ReadInt32();
            else
            {
                long hi = r.ReadInt32();
                uint lo = r.ReadUInt32();
                v = (hi << 32) | lo;
            }
            return v / 10000m;
        }

        private static System.DateTime ReadDateTime(BinaryReader r, int len)
        {
            var start = new System.DateTime(1900, 1, 1);
            if (len == 4)
            {
                ushort days = r.ReadUInt16();
                ushort minutes = r.ReadUInt16();
                return start.AddDays(days).AddMinutes(minutes);
            }
            int d = r.ReadInt32();
            uint t = r.ReadUInt32();
            return start.AddDays(d).AddTicks((long)Math.Round(t * 10000000.0 / 300));
        }

        private static byte[] ReadPlp(BinaryReader r)
        {
            ulong total = r.ReadUInt64();
            if (total == 0xFFFFFFFFFFFFFFFF)
                return null;
            var ms = new MemoryStream();
            while (true)
            {
                int chunk = r.ReadInt32();
                if (chunk == 0)
                    break;
                ms.Write(r.ReadBytes(chunk));
            }
            return ms.ToArray();
        }

        public static string ReadBVarChar(BinaryReader r)
        {
            int n = r.ReadByte();
            return Encoding.Unicode.GetString(r.ReadBytes(n * 2));
        }

        // ---- writing ------------------------------------------------------------------------

        /// <summary>The type used to send back a value the client declared with this type.</summary>
        public TdsType ForOutput()
        {
            switch (Code)
            {
                case Int1: return new TdsType(IntN, 1);
                case Bit: return new TdsType(BitN, 1);
                case Int2: return new TdsType(IntN, 2);
                case Int4: return new TdsType(IntN, 4);
                case Int8: return new TdsType(IntN, 8);
                case Flt4: return new TdsType(FltN, 4);
                case Flt8: return new TdsType(FltN, 8);
                // Money values go back as decimal(19,4), not as the money type SQL Server would
                // return.
                case Money: case Money4: case MoneyN: return new TdsType(DecimalN, 17, 19, 4);
                case DateTime: case DateTime4: return new TdsType(DateTimeN, 8);
                case DateTimeN: return new TdsType(DateTimeN, 8);
                case NumericN: return new TdsType(DecimalN, 17, Precision, Scale);
                case DecimalN: return new TdsType(DecimalN, 17, Precision, Scale);
                case FltN: return new TdsType(FltN, 8);
                case VarChar: case NVarChar: case Char: case NChar:
                    return new TdsType(NVarChar, Length == 0xFFFF ? 0xFFFF : Math.Min(8000, Math.Max(2, Code == VarChar || Code == Char ? Length * 2 : Length)));
                case Text: case NText: case Xml: return new TdsType(NVarChar, 0xFFFF);
                case Binary: case Image: return new TdsType(VarBinary, 0xFFFF);
                default: return new TdsType(Code, Length, Precision, Scale);
            }
        }

        public void WriteTypeInfo(BinaryWriter w)
        {
            w.Write(Code);
            switch (Code)
            {
                case IntN: case BitN: case FltN: case MoneyN: case DateTimeN: case Guid:
                    w.Write((byte)Length);
                    break;
                case DecimalN: case NumericN:
                    // Decimal values are always sent in 17 bytes, where SQL Server uses 5, 9, 13
                    // or 17 bytes by precision.
                    w.Write((byte)17);
                    w.Write(Precision);
                    w.Write(Scale);
                    break;
                case Time: case DateTime2: case DateTimeOffset:
                    w.Write(Scale);
                    break;
                case NVarChar: case VarChar:
                    w.Write((ushort)Length);
                    w.Write(Collation);
                    break;
                case VarBinary:
                    w.Write((ushort)Length);
                    break;
                case Date:
                    break;
                default:
                    throw new NotSupportedException("Writing TDS type 0x" + Code.ToString("X2"));
            }
        }

        public void WriteValue(BinaryWriter w, object value)
        {
            bool isNull = value == null || value is DBNull;
            switch (Code)
            {
                case IntN:
                    if (isNull) { w.Write((byte)0); return; }
                    w.Write((byte)Length);
                    long l = Convert.ToInt64(value);
                    if (Length == 1) w.Write((byte)l);
                    else if (Length == 2) w.Write((short)l);
                    else if (Length == 4) w.Write((int)l);
                    else w.Write(l);
                    return;
                case BitN:
                    if (isNull) { w.Write((byte)0); return; }
                    w.Write((byte)1);
                    w.Write((byte)(Convert.ToBoolean(value) ? 1 : 0));
                    return;
                case FltN:
                    if (isNull) { w.Write((byte)0); return; }
                    w.Write((byte)Length);
                    if (Length == 4) w.Write(Convert.ToSingle(value)); else w.Write(Convert.ToDouble(value));
                    return;
                case DecimalN: case NumericN:
                    if (isNull) { w.Write((byte)0); return; }
                    WriteDecimal(w, Convert.ToDecimal(value));
                    return;
                case DateTimeN:
                    {
                        if (isNull) { w.Write((byte)0); return; }
                        var dt = ToDateTime(value);
                        var start = new System.DateTime(1900, 1, 1);
                        int days = (int)Math.Floor((dt - start).TotalDays);
                        long t300 = (long)Math.Round((dt - start.AddDays(days)).Ticks * 300.0 / 10000000);
                        if (t300 >= 300L * 86400) { days++; t300 = 0; }
                        w.Write((byte)8);
                        w.Write(days);
                        w.Write((uint)t300);
                        return;
                    }
                case Date:
                    {
                        if (isNull) { w.Write((byte)0); return; }
                        int days = (int)(ToDateTime(value).Date - new System.DateTime(1, 1, 1)).TotalDays;
                        w.Write((byte)3);
                        WriteUInt(w, (ulong)days, 3);
                        return;
                    }
                case Time:
                    {
                        if (isNull) { w.Write((byte)0); return; }
                        TimeSpan ts = value is TimeSpan span ? span : ToDateTime(value).TimeOfDay;
                        w.Write((byte)5);
                        WriteUInt(w, (ulong)ts.Ticks, 5);
                        return;
                    }
                case DateTime2:
                    {
                        if (isNull) { w.Write((byte)0); return; }
                        var dt = ToDateTime(value);
                        w.Write((byte)8);
                        WriteUInt(w, (ulong)dt.TimeOfDay.Ticks, 5);
                        WriteUInt(w, (ulong)(dt.Date - new System.DateTime(1, 1, 1)).TotalDays, 3);
                        return;
                    }
                case Guid:
                    if (isNull) { w.Write((byte)0); return; }
                    w.Write((byte)16);
                    w.Write((value is Guid g ? g : new Guid(value.ToString())).ToByteArray());
                    return;
                case NVarChar: case VarChar:
                    {
                        byte[] data = isNull ? null : Encoding.Unicode.GetBytes(ToText(value));
                        WriteBytes(w, data);
                        return;
                    }
                case VarBinary:
                    WriteBytes(w, isNull ? null : (byte[])value);
                    return;
            }
            throw new NotSupportedException("Writing a value of TDS type 0x" + Code.ToString("X2"));
        }

        private void WriteBytes(BinaryWriter w, byte[] data)
        {
            if (Length == 0xFFFF)
            {
                if (data == null)
                {
                    w.Write(0xFFFFFFFFFFFFFFFF);
                    return;
                }
                w.Write((ulong)data.Length);
                if (data.Length > 0)
                {
                    w.Write(data.Length);
                    w.Write(data);
                }
                w.Write(0);
                return;
            }
            if (data == null)
            {
                w.Write((ushort)0xFFFF);
                return;
            }
            w.Write((ushort)data.Length);
            w.Write(data);
        }

        private void WriteDecimal(BinaryWriter w, decimal d)
        {
            int[] bits = decimal.GetBits(d);
            int scale = (bits[3] >> 16) & 0xFF;
            bool negative = bits[3] < 0;
            var mag = new BigInteger((uint)bits[0]) | (new BigInteger((uint)bits[1]) << 32) | (new BigInteger((uint)bits[2]) << 64);
            if (scale < Scale)
                mag *= BigInteger.Pow(10, Scale - scale);
            else if (scale > Scale)
            {
                var div = BigInteger.Pow(10, scale - Scale);
                var rem = BigInteger.Remainder(mag, div);
                mag = BigInteger.Divide(mag, div);
                if (rem * 2 >= div)
                    mag += 1;
            }
            byte[] bytes = mag.ToByteArray(isUnsigned: true);
            w.Write((byte)17);
            w.Write((byte)(negative && !mag.IsZero ? 0 : 1));
            var buffer = new byte[16];
            Array.Copy(bytes, buffer, Math.Min(16, bytes.Length));
            w.Write(buffer);
        }

        private static void WriteUInt(BinaryWriter w, ulong v, int len)
        {
            for (int i = 0; i < len; i++)
                w.Write((byte)(v >> (8 * i)));
        }

        private static System.DateTime ToDateTime(object value)
        {
            if (value is System.DateTime dt) return dt.Kind == DateTimeKind.Utc ? dt.ToLocalTime() : dt;
            if (value is DateOnly d) return d.ToDateTime(TimeOnly.MinValue);
            if (value is DateTimeOffset o) return o.LocalDateTime;
            return Convert.ToDateTime(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        public static string ToText(object value)
        {
            if (value is string s) return s;
            if (value is bool b) return b ? "1" : "0";
            if (value is IFormattable f) return f.ToString(null, System.Globalization.CultureInfo.InvariantCulture);
            if (value is Array a)
            {
                var sb = new StringBuilder();
                foreach (object o in a)
                {
                    if (sb.Length > 0) sb.Append(',');
                    sb.Append(ToText(o));
                }
                return sb.ToString();
            }
            return value.ToString();
        }

        /// <summary>The TDS type for a PostgreSQL result column, given its values (for sizes).</summary>
        public static TdsType ForColumn(Type clrType, string pgTypeName, System.Collections.Generic.List<object[]> rows, int ordinal)
        {
            if (clrType == typeof(int)) return new TdsType(IntN, 4);
            if (clrType == typeof(long)) return new TdsType(IntN, 8);
            if (clrType == typeof(short)) return new TdsType(IntN, 2);
            if (clrType == typeof(byte)) return new TdsType(IntN, 1);
            if (clrType == typeof(bool)) return new TdsType(BitN, 1);
            if (clrType == typeof(double)) return new TdsType(FltN, 8);
            if (clrType == typeof(float)) return new TdsType(FltN, 4);
            if (clrType == typeof(Guid)) return new TdsType(Guid, 16);
            if (clrType == typeof(System.DateTime) || clrType == typeof(DateTimeOffset) || clrType == typeof(DateOnly))
                return pgTypeName == "date" ? new TdsType(Date) : new TdsType(DateTimeN, 8);
            if (clrType == typeof(TimeSpan) && pgTypeName.StartsWith("time"))
                return new TdsType(Time, 0, 0, 7);
            if (clrType == typeof(decimal))
            {
                int precision = 38, scale = -1;
                int open = pgTypeName.IndexOf('(');
                if (open > 0)
                {
                    string[] ps = pgTypeName.Substring(open + 1).TrimEnd(')').Split(',');
                    precision = int.Parse(ps[0]);
                    scale = ps.Length > 1 ? int.Parse(ps[1]) : 0;
                }
                if (scale < 0)
                {
                    scale = 0;
                    foreach (object[] row in rows)
                    {
                        if (row[ordinal] is decimal d)
                            scale = Math.Max(scale, (decimal.GetBits(d)[3] >> 16) & 0xFF);
                    }
                    precision = 38;
                }
                return new TdsType(DecimalN, 17, (byte)Math.Min(38, precision), (byte)Math.Min(scale, precision));
            }
            if (clrType == typeof(byte[]))
            {
                int max = 0;
                foreach (object[] row in rows)
                {
                    if (row[ordinal] is byte[] b)
                        max = Math.Max(max, b.Length);
                }
                // Binary columns are sent as varbinary(8000) or varbinary(max), chosen by the
                // longest value returned.
                return new TdsType(VarBinary, max > 8000 ? 0xFFFF : 8000);
            }
            int maxChars = 0;
            foreach (object[] row in rows)
            {
                if (row[ordinal] != null && !(row[ordinal] is DBNull))
                    maxChars = Math.Max(maxChars, ToText(row[ordinal]).Length);
            }
            // Every other column goes out as nvarchar(4000) or nvarchar(max), chosen by the
            // longest value in the rows, not by the declared length SQL Server would report.
            return new TdsType(NVarChar, maxChars > 4000 ? 0xFFFF : 8000);
        }
    }
}
