// Part of the SQL Server stand-in: reads the typed parameter values of an RPC request and turns them into text.
using System;
using System.Globalization;
using System.IO;
using System.Numerics;
using System.Text;

namespace SqlServer
{
    static class Values
    {
        static readonly DateTime SqlEpoch = new DateTime(1900, 1, 1);

        public static object Read(BinaryReader reader)
        {
            byte type = reader.ReadByte();
            switch (type)
            {
                case 0x30: return (long)reader.ReadByte();
                case 0x32: return reader.ReadByte() != 0;
                case 0x34: return (long)reader.ReadInt16();
                case 0x38: return (long)reader.ReadInt32();
                case 0x7F: return reader.ReadInt64();
                case 0x3B: return (double)reader.ReadSingle();
                case 0x3E: return reader.ReadDouble();
                case 0x3A: return DateTimeValue(reader, 4);
                case 0x3D: return DateTimeValue(reader, 8);
                case 0x24: case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F:
                {
                    reader.ReadByte();
                    int length = reader.ReadByte();
                    if (length == 0) return null;
                    switch (type)
                    {
                        case 0x24: return new Guid(reader.ReadBytes(16));
                        case 0x68: return reader.ReadByte() != 0;
                        case 0x6D: return length == 4 ? reader.ReadSingle() : reader.ReadDouble();
                        case 0x6E: return length == 4 ? reader.ReadInt32() / 10000m : (((long)reader.ReadInt32() << 32) | reader.ReadUInt32()) / 10000m;
                        case 0x6F: return DateTimeValue(reader, length);
                        default: return length == 1 ? reader.ReadByte() : length == 2 ? reader.ReadInt16() : length == 4 ? reader.ReadInt32() : reader.ReadInt64();
                    }
                }
                case 0x6A: case 0x6C:
                {
                    reader.ReadByte();
                    reader.ReadByte();
                    byte scale = reader.ReadByte();
                    int length = reader.ReadByte();
                    if (length == 0) return null;
                    bool positive = reader.ReadByte() == 1;
                    var magnitude = new BigInteger(reader.ReadBytes(length - 1), isUnsigned: true);
                    decimal value = (decimal)magnitude / (decimal)BigInteger.Pow(10, scale);
                    return positive ? value : -value;
                }
                case 0x28:
                    return reader.ReadByte() == 0 ? (object)null : Date(reader);
                case 0x29: case 0x2A: case 0x2B:
                {
                    byte scale = reader.ReadByte();
                    int length = reader.ReadByte();
                    if (length == 0) return null;
                    int timeLength = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                    byte[] time = new byte[8];
                    reader.Read(time, 0, timeLength);
                    var timeOfDay = TimeSpan.FromTicks(BitConverter.ToInt64(time, 0) * (long)Math.Pow(10, 7 - scale));
                    if (type == 0x29) return timeOfDay;
                    DateTime value = Date(reader) + timeOfDay;
                    if (type == 0x2B) return new DateTimeOffset(value, TimeSpan.Zero).ToOffset(TimeSpan.FromMinutes(reader.ReadInt16()));
                    return value;
                }
                case 0xA5: case 0xA7: case 0xAD: case 0xAF: case 0xE7: case 0xEF:
                {
                    ushort maxLength = reader.ReadUInt16();
                    bool unicode = type == 0xE7 || type == 0xEF, binary = type == 0xA5 || type == 0xAD;
                    // The collation sent with character data is skipped, so varchar text is always
                    // decoded as code page 1252, whatever collation the client named.
                    if (!binary) reader.ReadBytes(5);
                    byte[] data;
                    if (maxLength == 0xFFFF) data = ReadPlp(reader);
                    else
                    {
                        ushort length = reader.ReadUInt16();
                        data = length == 0xFFFF ? null : reader.ReadBytes(length);
                    }
                    if (data == null || binary) return data;
                    return unicode ? Encoding.Unicode.GetString(data) : Encoding.GetEncoding(1252).GetString(data);
                }
                default:
                    // Other types, such as text, ntext, image, xml or sql_variant, throw here,
                    // though SQL Server accepts them as RPC parameters.
                    throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
            }
        }

        static DateTime Date(BinaryReader reader)
        {
            byte[] days = reader.ReadBytes(3);
            return DateTime.MinValue.AddDays(days[0] | (days[1] << 8) | (days[2] << 16));
        }

        static DateTime DateTimeValue(BinaryReader reader, int length)
        {
            if (length == 4) return SqlEpoch.AddDays(reader.ReadUInt16()).AddMinutes(reader.ReadUInt16());
            return SqlEpoch.AddDays(reader.ReadInt32()).AddTicks(reader.ReadUInt32() * 100000L / 3);
        }

        static byte[] ReadPlp(BinaryReader reader)
        {
            ulong total = reader.ReadUInt64();
            if (total == ulong.MaxValue) return null;
            var data = new MemoryStream();
            for (uint chunk = reader.ReadUInt32(); chunk != 0; chunk = reader.ReadUInt32())
                data.Write(reader.ReadBytes((int)chunk), 0, (int)chunk);
            return data.ToArray();
        }

        public static string ToText(object value)
        {
            switch (value)
            {
                case null: return null;
                case bool b: return b ? "1" : "0";
                case DateTime d: return d.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture);
                case byte[] bytes: return "\\x" + Convert.ToHexString(bytes);
                default: return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }
}
