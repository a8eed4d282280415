// Part of the SQL Server stand-in: one client connection. TDS packets in, PostgreSQL statements out, TDS tokens back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Npgsql;
using NpgsqlTypes;

namespace SqlServer
{
    class Session : IDisposable
    {
        const byte SqlBatch = 0x01, Rpc = 0x03, Reply = 0x04, Attention = 0x06, Login7 = 0x10, PreLogin = 0x12;
        const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
        const byte TokenDone = 0xFD, TokenDoneProc = 0xFE, TokenDoneInProc = 0xFF;

        readonly Stream stream;
        readonly string postgres;
        NpgsqlConnection connection;
        int packetSize = 4096;
        readonly Dictionary<string, char> routineKinds = new Dictionary<string, char>();

        public Session(Stream stream, string postgres)
        {
            this.stream = stream;
            this.postgres = postgres;
        }

        public void Run()
        {
            while (true)
            {
                byte[] message = ReadMessage(out byte type);
                if (message == null) return;
                var reply = new TokenWriter();
                switch (type)
                {
                    case PreLogin:
                        SendPreLogin();
                        continue;
                    case Login7:
                        // Any login is acknowledged without checking the user name or password,
                        // unlike SQL Server; only the packet size at offset 8 is used, held to the
                        // 512 to 32767 range that SQL Server allows.
                        packetSize = Math.Clamp(BitConverter.ToInt32(message, 8), 512, 32767);
                        reply.LoginAck(packetSize);
                        break;
                    case SqlBatch:
                        string sql = Encoding.Unicode.GetString(message, SkipHeaders(message), message.Length - SkipHeaders(message));
                        Execute(reply, Translator.Translate(sql), new List<NpgsqlParameter>(), false);
                        break;
                    case Rpc:
                        RunRpc(reply, message);
                        break;
                    case Attention:
                        reply.Done(TokenDone, DoneAttention, 0, 0);
                        break;
                    default:
                        reply.Done(TokenDone, 0, 0, 0);
                        break;
                }
                Send(reply.ToArray());
            }
        }

        static int SkipHeaders(byte[] message)
        {
            return BitConverter.ToInt32(message, 0);
        }

        void RunRpc(TokenWriter reply, byte[] message)
        {
            var reader = new BinaryReader(new MemoryStream(message, SkipHeaders(message), message.Length - SkipHeaders(message)));
            ushort nameLength = reader.ReadUInt16();
            string procedure = nameLength == 0xFFFF ? ProcedureById(reader.ReadUInt16()) : ReadUnicode(reader, nameLength);
            reader.ReadUInt16();
            var parameters = new List<(string name, object value)>();
            while (reader.BaseStream.Position < reader.BaseStream.Length)
            {
                byte length = reader.ReadByte();
                // A batch separator stops reading, so when several requests are batched in one RPC
                // message only the first runs, where SQL Server runs each in turn.
                if (length == 0xFF || length == 0x80) break;
                string name = ReadUnicode(reader, length);
                reader.ReadByte();
                parameters.Add((name, Values.Read(reader)));
            }
            if (procedure == "sp_executesql")
            {
                var sqlParameters = parameters.Skip(2).Select(p => Parameter(p.name.TrimStart('@'), p.value)).ToList();
                Execute(reply, Translator.Translate((string)parameters[0].value), sqlParameters, true);
                return;
            }
            string routine = procedure.Split('.').Last().Trim('[', ']').ToLowerInvariant();
            char kind = RoutineKind(routine);
            if (kind == ' ')
            {
                reply.Error(2812, "Could not find stored procedure '" + procedure + "'.");
                reply.Done(TokenDoneProc, DoneError, 0, 0);
                return;
            }
            var arguments = parameters.Select((p, i) => p.name.TrimStart('@').ToLowerInvariant() + " => @p" + i);
            string call = (kind == 'p' ? "call " : "select * from ") + routine + "(" + string.Join(", ", arguments) + ")";
            Execute(reply, call, parameters.Select((p, i) => Parameter("p" + i, p.value)).ToList(), true);
        }

        static string ProcedureById(ushort id)
        {
            if (id == 10) return "sp_executesql";
            // Only procedure id 10 is known here; SQL Server also accepts the other special
            // procedure ids, such as those of sp_prepare and sp_execute.
            throw new NotSupportedException("RPC procedure id " + id);
        }

        char RoutineKind(string routine)
        {
            if (!routineKinds.TryGetValue(routine, out char kind))
            {
                using (var command = new NpgsqlCommand("select prokind from pg_proc where proname = @name limit 1", Connection()))
                {
                    command.Parameters.AddWithValue("name", routine);
                    object found = command.ExecuteScalar();
                    kind = found == null ? ' ' : (char)found;
                }
                routineKinds[routine] = kind;
            }
            return kind;
        }

        // Parameters go untyped (as text, or NULL): PostgreSQL infers their type from the statement.
        static NpgsqlParameter Parameter(string name, object value)
        {
            return new NpgsqlParameter(name, NpgsqlDbType.Unknown) { Value = (object)Values.ToText(value) ?? DBNull.Value };
        }

        void Execute(TokenWriter reply, string sql, List<NpgsqlParameter> parameters, bool rpc)
        {
            byte done = rpc ? TokenDoneInProc : TokenDone;
            try
            {
                using (var command = new NpgsqlCommand(sql, Connection()))
                {
                    command.Parameters.AddRange(parameters.ToArray());
                    NpgsqlDataReader reader;
                    try
                    {
                        reader = command.ExecuteReader();
                    }
                    catch (PostgresException e) when (e.SqlState == "42883" && Translator.ComparesTextWithNumber(e.MessageText))
                    {
                        command.CommandText = Translator.ConvertTextCompared(sql);
                        reader = command.ExecuteReader();
                    }
                    using (reader)
                    {
                        do
                        {
                            if (reader.FieldCount == 0) continue;
                            reply.ColumnMetadata(reader);
                            long rows = 0;
                            while (reader.Read())
                            {
                                reply.Row(reader);
                                rows++;
                            }
                            reply.Done(done, DoneMore | DoneCount, 0xC1, rows);
                        } while (reader.NextResult());
                        int affected = reader.RecordsAffected;
                        ushort status = affected >= 0 ? DoneCount : (ushort)0;
                        if (rpc)
                        {
                            // The return status is always 0 and output parameters are never sent
                            // back, whereas SQL Server returns the procedure's RETURN value and a
                            // value token for each output parameter.
                            reply.ReturnStatus(0);
                            reply.Done(TokenDoneProc, status, 0, Math.Max(affected, 0));
                        }
                        else reply.Done(TokenDone, status, 0, Math.Max(affected, 0));
                    }
                }
            }
            catch (PostgresException e)
            {
                // Every PostgreSQL error goes out as number 50000 with severity 16, not with the
                // number and severity SQL Server would give the same failure.
                reply.Error(50000, e.MessageText);
                reply.Done(rpc ? TokenDoneProc : TokenDone, DoneError, 0, 0);
            }
        }

        NpgsqlConnection Connection()
        {
            if (connection == null || connection.State != System.Data.ConnectionState.Open)
            {
                connection?.Dispose();
                connection = new NpgsqlConnection(postgres);
                connection.Open();
            }
            return connection;
        }

        static string ReadUnicode(BinaryReader reader, int chars)
        {
            return Encoding.Unicode.GetString(reader.ReadBytes(chars * 2));
        }

        void SendPreLogin()
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS (off), terminator; then the option data.
            byte[] data = { 16, 0, 0x10, 0, 0, 0x02, 0, 0, 0, 0, 0, 0 };
            var options = new MemoryStream();
            int offset = 5 * 5 + 1;
            foreach (var (token, length) in new (byte, int)[] { (0, 6), (1, 1), (2, 1), (3, 4), (4, 1) })
            {
                options.WriteByte(token);
                options.WriteByte((byte)(offset >> 8));
                options.WriteByte((byte)offset);
                options.WriteByte(0);
                options.WriteByte((byte)length);
                offset += length;
            }
            options.WriteByte(0xFF);
            options.Write(data, 0, 6);
            options.WriteByte(0x02);
            options.WriteByte(0);
            options.Write(new byte[4], 0, 4);
            options.WriteByte(0);
            Send(options.ToArray());
        }

        byte[] ReadMessage(out byte type)
        {
            type = 0;
            var message = new MemoryStream();
            byte[] header = new byte[8];
            while (true)
            {
                if (!ReadExactly(header)) return null;
                type = header[0];
                int length = (header[2] << 8) | header[3];
                byte[] body = new byte[length - 8];
                if (!ReadExactly(body)) return null;
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0) return message.ToArray();
            }
        }

        bool ReadExactly(byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = stream.Read(buffer, read, buffer.Length - read);
                if (n == 0) return false;
                read += n;
            }
            return true;
        }

        void Send(byte[] data)
        {
            int chunk = packetSize - 8, offset = 0;
            byte packet = 1;
            do
            {
                int length = Math.Min(chunk, data.Length - offset);
                bool last = offset + length >= data.Length;
                var header = new byte[] { Reply, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packet++, 0 };
                stream.Write(header, 0, 8);
                stream.Write(data, offset, length);
                offset += length;
            } while (offset < data.Length);
            stream.Flush();
        }

        public void Dispose()
        {
            connection?.Dispose();
        }
    }
}
