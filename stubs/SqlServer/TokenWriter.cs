// Part of the SQL Server stand-in: writes the TDS tokens of a reply (login, result sets, done, errors).
using System;
using System.IO;
using System.Text;
using Npgsql;

namespace SqlServer
{
    class TokenWriter
    {
        // SQL_Latin1_General_CP1_CI_AS: varchar parameters arrive in code page 1252.
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        static readonly DateTime SqlEpoch = new DateTime(1900, 1, 1);

        readonly MemoryStream buffer = new MemoryStream();
        readonly BinaryWriter writer;
        char[] kinds;

        public TokenWriter()
        {
            writer = new BinaryWriter(buffer, Encoding.Unicode);
        }

        public byte[] ToArray()
        {
            writer.Flush();
            return buffer.ToArray();
        }

        public void LoginAck(int packetSize)
        {
            // The database is always reported as master, whatever database the login asked for,
            // unlike SQL Server, which switches to the requested database or fails the login.
            EnvChange(1, Text("quabeto"), Text("master"));
            EnvChange(7, Bytes(Collation), Bytes(new byte[0]));
            EnvChange(4, Text(packetSize.ToString()), Text("4096"));
            byte[] name = Encoding.Unicode.GetBytes("Microsoft SQL Server");
            writer.Write((byte)0xAD);
            writer.Write((ushort)(1 + 4 + 1 + name.Length + 4));
            writer.Write((byte)1);
            writer.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            writer.Write((byte)(name.Length / 2));
            writer.Write(name);
            writer.Write(new byte[] { 16, 0, 0x10, 0 });
            Done(0xFD, 0, 0, 0);
        }

        static byte[] Text(string value)
        {
            byte[] text = Encoding.Unicode.GetBytes(value);
            var result = new byte[text.Length + 1];
            result[0] = (byte)value.Length;
            text.CopyTo(result, 1);
            return result;
        }

        static byte[] Bytes(byte[] value)
        {
            var result = new byte[value.Length + 1];
            result[0] = (byte)value.Length;
            value.CopyTo(result, 1);
            return result;
        }

        void EnvChange(byte type, byte[] newValue, byte[] oldValue)
        {
            writer.Write((byte)0xE3);
            writer.Write((ushort)(1 + newValue.Length + oldValue.Length));
            writer.Write(type);
            writer.Write(newValue);
            writer.Write(oldValue);
        }

        // Integers -> int/bigint, numeric/real -> float, boolean -> bit, date/timestamp -> datetime, the rest -> nvarchar(max).
        public void ColumnMetadata(NpgsqlDataReader reader)
        {
            kinds = new char[reader.FieldCount];
            writer.Write((byte)0x81);
            writer.Write((ushort)reader.FieldCount);
            for (int i = 0; i < reader.FieldCount; i++)
            {
                writer.Write(0u);
                writer.Write((ushort)0x0001);
                switch (reader.GetDataTypeName(i))
                {
                    case "smallint": case "integer":
                        Type('i', i, 0x26, 4); break;
                    case "bigint":
                        Type('l', i, 0x26, 8); break;
                    // Numeric values go out as float, so any value with more than about 15
                    // significant digits loses precision, unlike SQL Server's decimal columns.
                    case "numeric": case "real": case "double precision":
                        Type('f', i, 0x6D, 8); break;
                    case "boolean":
                        Type('b', i, 0x68, 1); break;
                    case "date": case "timestamp without time zone": case "timestamp with time zone":
                        Type('d', i, 0x6F, 8); break;
                    default:
                        kinds[i] = 's';
                        writer.Write((byte)0xE7);
                        writer.Write((ushort)0xFFFF);
                        writer.Write(Collation);
                        break;
                }
                string name = reader.GetName(i);
                writer.Write((byte)name.Length);
                writer.Write(Encoding.Unicode.GetBytes(name));
            }
        }

        void Type(char kind, int column, byte type, byte length)
        {
            kinds[column] = kind;
            writer.Write(type);
            writer.Write(length);
        }

        public void Row(NpgsqlDataReader reader)
        {
            writer.Write((byte)0xD1);
            for (int i = 0; i < kinds.Length; i++)
            {
                bool isNull = reader.IsDBNull(i);
                switch (kinds[i])
                {
                    case 'i':
                        if (isNull) writer.Write((byte)0);
                        else { writer.Write((byte)4); writer.Write(Convert.ToInt32(reader.GetValue(i))); }
                        break;
                    case 'l':
                        if (isNull) writer.Write((byte)0);
                        else { writer.Write((byte)8); writer.Write(reader.GetInt64(i)); }
                        break;
                    case 'f':
                        if (isNull) writer.Write((byte)0);
                        else { writer.Write((byte)8); writer.Write(Convert.ToDouble(reader.GetValue(i))); }
                        break;
                    case 'b':
                        if (isNull) writer.Write((byte)0);
                        else { writer.Write((byte)1); writer.Write((byte)(reader.GetBoolean(i) ? 1 : 0)); }
                        break;
                    case 'd':
                        if (isNull) writer.Write((byte)0);
                        else DateTimeValue(reader.GetDateTime(i));
                        break;
                    default:
                        if (isNull) writer.Write(ulong.MaxValue);
                        else PlpText(Convert.ToString(reader.GetValue(i), System.Globalization.CultureInfo.InvariantCulture));
                        break;
                }
            }
        }

        void DateTimeValue(DateTime value)
        {
            writer.Write((byte)8);
            writer.Write((value.Date - SqlEpoch).Days);
            writer.Write((uint)Math.Min(value.TimeOfDay.Ticks * 3 / 100000, 25919999));
        }

        void PlpText(string value)
        {
            byte[] text = Encoding.Unicode.GetBytes(value);
            writer.Write((ulong)text.Length);
            if (text.Length > 0)
            {
                writer.Write((uint)text.Length);
                writer.Write(text);
            }
            writer.Write(0u);
        }

        public void Done(byte token, ushort status, ushort command, long rows)
        {
            writer.Write(token);
            writer.Write(status);
            writer.Write(command);
            writer.Write((ulong)rows);
        }

        public void ReturnStatus(int value)
        {
            writer.Write((byte)0x79);
            writer.Write(value);
        }

        public void Error(int number, string message)
        {
            byte[] text = Encoding.Unicode.GetBytes(message);
            byte[] server = Encoding.Unicode.GetBytes("quabeto");
            writer.Write((byte)0xAA);
            writer.Write((ushort)(4 + 1 + 1 + 2 + text.Length + 1 + server.Length + 1 + 4));
            writer.Write(number);
            writer.Write((byte)1);
            writer.Write((byte)16);
            writer.Write((ushort)(text.Length / 2));
            writer.Write(text);
            writer.Write((byte)(server.Length / 2));
            writer.Write(server);
            writer.Write((byte)0);
            writer.Write(0);
        }
    }
}
