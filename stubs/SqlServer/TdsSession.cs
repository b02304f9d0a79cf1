// Stand-in for SQL Server: one client connection - the TDS messages (PRELOGIN, LOGIN7, SQL batch,
// RPC, transaction manager, attention) and their answers, with the work done in PostgreSQL.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Npgsql;

namespace SqlServerStandIn
{
    /// <summary>
    /// Serves one client connection in the role of SQL Server over TDS. Run reads each message,
    /// joining its packets, and starts a fresh reply buffer through Begin. It then dispatches on
    /// the message type to login, batch, RPC, transaction or attention handling, and sends the
    /// reply split to the negotiated packet size. Statements run on a PostgreSQL connection opened
    /// at login, through an Executor that calls back into the public Write methods. Only one
    /// PostgreSQL transaction at a time is held in _tx.
    /// </summary>
    public class TdsSession
    {
        private const byte TokenColMetadata = 0x81, TokenRow = 0xD1, TokenDone = 0xFD, TokenDoneProc = 0xFE,
            TokenDoneInProc = 0xFF, TokenError = 0xAA, TokenEnvChange = 0xE3, TokenLoginAck = 0xAD,
            TokenReturnStatus = 0x79, TokenReturnValue = 0xAC;

        private readonly TcpClient _client;
        private readonly NetworkStream _stream;
        private readonly string _pgSettings;
        private NpgsqlConnection _pg;
        private NpgsqlTransaction _tx;
        private long _txDescriptor;
        private int _packetSize = 4096;
        private string _database = "master";
        private MemoryStream _out;
        private BinaryWriter _w;
        private Executor _executor;

        public TdsSession(TcpClient client, string pgSettings)
        {
            _client = client;
            _stream = client.GetStream();
            _pgSettings = pgSettings;
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    byte type, status;
                    byte[] payload = ReadMessage(out type, out status);
                    if (payload == null)
                        break;
                    // RESETCONNECTION (0x08) ends the session's transaction; RESETCONNECTIONSKIPTRAN
                    // (0x10) keeps it (a pooled connection still enlisted in a TransactionScope).
                    if ((status & 0x08) != 0 && (status & 0x10) == 0)
                        ResetConnection();
                    Begin();
                    try
                    {
                        Handle(type, payload);
                    }
                    catch (Exception ex)
                    {
                        Console.Error.WriteLine("stand-in: " + ex);
                        Begin();
                        // Every failure is reported as error 50000 at severity 16, whatever its
                        // cause, where SQL Server would send the number and severity of the actual
                        // error.
                        WriteError(50000, 16, ex.Message);
                        WriteDone(TokenDone, 0x0002, 0, null);
                    }
                    Send(0x04, _out.ToArray());
                }
            }
            catch (IOException)
            {
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("stand-in: connection ended: " + ex.Message);
            }
            finally
            {
                try { _tx?.Rollback(); } catch { }
                _pg?.Dispose();
                _client.Close();
            }
        }

        private void Handle(byte type, byte[] payload)
        {
            switch (type)
            {
                case 0x12: PreLogin(); break;
                case 0x10: Login(payload); break;
                case 0x01: Batch(payload); break;
                case 0x03: Rpc(payload); break;
                case 0x0E: TransactionRequest(payload); break;
                case 0x06: WriteDone(TokenDone, 0x0020, 0, null); break;
                default: throw new NotSupportedException("TDS message type 0x" + type.ToString("X2"));
            }
        }

        // ---- packets --------------------------------------------------------------------------

        private byte[] ReadMessage(out byte type, out byte status)
        {
            var message = new MemoryStream();
            type = 0;
            status = 0;
            byte firstStatus = 0;
            bool first = true;
            while (true)
            {
                byte[] header = ReadExactly(8);
                if (header == null)
                    return null;
                type = header[0];
                status = header[1];
                if (first)
                    firstStatus = status;
                first = false;
                int length = (header[2] << 8) | header[3];
                byte[] body = ReadExactly(length - 8);
                if (body == null)
                    return null;
                message.Write(body);
                if ((status & 0x01) != 0)
                    break;
            }
            status = firstStatus;
            return message.ToArray();
        }

        private byte[] ReadExactly(int count)
        {
            var buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = _stream.Read(buffer, read, count - read);
                if (n <= 0)
                    return null;
                read += n;
            }
            return buffer;
        }

        private void Send(byte type, byte[] data)
        {
            int max = _packetSize - 8;
            int offset = 0;
            byte packetId = 1;
            do
            {
                int n = Math.Min(max, data.Length - offset);
                bool last = offset + n >= data.Length;
                var packet = new byte[n + 8];
                packet[0] = type;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                packet[6] = packetId++;
                Array.Copy(data, offset, packet, 8, n);
                _stream.Write(packet, 0, packet.Length);
                offset += n;
            }
            while (offset < data.Length);
        }

        private void Begin()
        {
            _out = new MemoryStream();
            _w = new BinaryWriter(_out);
        }

        // ---- login ----------------------------------------------------------------------------

        private void PreLogin()
        {
            // Options: VERSION, ENCRYPTION (not supported: the session stays plain), INSTOPT,
            // THREADID, MARS (off).
            byte[][] data =
            {
                new byte[] { 15, 0, 0x07, 0xD0, 0, 0 },
                new byte[] { 0x02 },
                new byte[] { 0x00 },
                new byte[] { 0, 0, 0, 0 },
                new byte[] { 0x00 },
            };
            byte[] tokens = { 0, 1, 2, 3, 4 };
            int offset = tokens.Length * 5 + 1;
            for (int i = 0; i < tokens.Length; i++)
            {
                _w.Write(tokens[i]);
                _w.Write((byte)(offset >> 8));
                _w.Write((byte)offset);
                _w.Write((byte)0);
                _w.Write((byte)data[i].Length);
                offset += data[i].Length;
            }
            _w.Write((byte)0xFF);
            foreach (byte[] d in data)
                _w.Write(d);
        }

        /// <summary>
        /// The login name and password in LOGIN7 are never read, so any credentials are accepted as
        /// long as the PostgreSQL database opens, whereas SQL Server checks them.
        /// </summary>
        private void Login(byte[] p)
        {
            int packetSize = BitConverter.ToInt32(p, 8);
            string database = LoginString(p, 68);
            _database = string.IsNullOrEmpty(database) ? "master" : database;
            // A login without a catalog (SQL Server puts it in master) is served by the program's
            // one database, which PostgreSQL holds under the name NPOS_DB (default npos).
            string pgDatabase = _database.Equals("master", StringComparison.OrdinalIgnoreCase)
                ? (Environment.GetEnvironmentVariable("NPOS_DB") ?? "npos") : _database.ToLowerInvariant();
            _pg = new NpgsqlConnection(_pgSettings + ";Database=" + pgDatabase);
            try
            {
                _pg.Open();
            }
            catch (Exception ex)
            {
                _pg = null;
                WriteError(4060, 11, "Cannot open database \"" + _database + "\" requested by the login. The login failed. (" + ex.Message + ")");
                WriteDone(TokenDone, 0x0002, 0, null);
                return;
            }
            _executor = new Executor(this, _pg);
            using (var cmd = new NpgsqlCommand("SELECT set_config('tds.database', @db, false), set_config('tds.machine', @machine, false)", _pg))
            {
                cmd.Parameters.AddWithValue("db", _database);
                cmd.Parameters.AddWithValue("machine", Environment.MachineName);
                cmd.ExecuteNonQuery();
            }
            if (packetSize >= 512 && packetSize <= 32767)
                _packetSize = packetSize;

            WriteEnvChange(1, _database, "master");
            WriteEnvChangeBytes(7, TdsType.Collation, new byte[0]);
            WriteEnvChange(2, "us_english", "");
            // LOGINACK: interface SQL_TSQL, TDS 7.4, program name and version.
            var ack = new MemoryStream();
            var a = new BinaryWriter(ack);
            a.Write((byte)1);
            a.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            WriteBVarChar(a, "Microsoft SQL Server");
            a.Write(new byte[] { 15, 0, 0x07, 0xD0 });
            _w.Write(TokenLoginAck);
            _w.Write((ushort)ack.Length);
            _w.Write(ack.ToArray());
            WriteEnvChange(4, _packetSize.ToString(), "4096");
            WriteDone(TokenDone, 0, 0, null);
        }

        private static string LoginString(byte[] p, int at)
        {
            int offset = BitConverter.ToUInt16(p, at);
            int length = BitConverter.ToUInt16(p, at + 2);
            return Encoding.Unicode.GetString(p, offset, length * 2);
        }

        private void ResetConnection()
        {
            if (_tx != null)
            {
                try { _tx.Rollback(); } catch { }
                _tx = null;
            }
        }

        // ---- requests -------------------------------------------------------------------------

        private static int SkipAllHeaders(byte[] p)
        {
            if (p.Length < 4)
                return 0;
            int total = BitConverter.ToInt32(p, 0);
            // A request without ALL_HEADERS starts with text; its first four bytes read as a
            // large number.
            return total >= 4 && total <= p.Length && total < 1024 ? total : 0;
        }

        private void Batch(byte[] p)
        {
            int start = SkipAllHeaders(p);
            string sql = Encoding.Unicode.GetString(p, start, p.Length - start);
            _executor.RunBatch(sql, new List<RpcParameter>(), false);
        }

        private void Rpc(byte[] p)
        {
            int start = SkipAllHeaders(p);
            var r = new BinaryReader(new MemoryStream(p, start, p.Length - start));
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                string name;
                int nameLength = r.ReadUInt16();
                if (nameLength == 0xFFFF)
                {
                    int procId = r.ReadUInt16();
                    // Of the procedures sent by id, only 10 is run. SQL Server also runs the other
                    // numbered system procedures, such as sp_prepexec, which here end in
                    // NotSupportedException.
                    name = procId == 10 ? "sp_executesql" : "#" + procId;
                }
                else
                    name = Encoding.Unicode.GetString(r.ReadBytes(nameLength * 2));
                r.ReadUInt16(); // option flags
                var parameters = new List<RpcParameter>();
                while (r.BaseStream.Position < r.BaseStream.Length)
                {
                    byte next = p[start + (int)r.BaseStream.Position];
                    if (next == 0x80 || next == 0xFF || next == 0xFE)
                    {
                        r.ReadByte();
                        break;
                    }
                    var prm = new RpcParameter();
                    prm.Name = TdsType.ReadBVarChar(r);
                    prm.Status = r.ReadByte();
                    prm.Type = TdsType.ReadTypeInfo(r);
                    prm.Value = prm.Type.ReadValue(r);
                    parameters.Add(prm);
                }
                if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                {
                    string sql = parameters.Count > 0 ? parameters[0].Value as string : "";
                    // The second parameter, the declaration list of sp_executesql, is skipped
                    // without being parsed. Parameter types therefore come only from the TYPE_INFO
                    // each value is sent with, whereas SQL Server uses that list to declare the
                    // parameters.
                    var rest = parameters.Count > 2 ? parameters.GetRange(2, parameters.Count - 2) : new List<RpcParameter>();
                    if (!_executor.RunBatch(sql, rest, true))
                        return;
                    WriteReturnStatus(0);
                    WriteDone(TokenDoneProc, 0, 0, null);
                }
                else if (name.StartsWith("#"))
                    throw new NotSupportedException("RPC procedure id " + name.Substring(1) + " is not supported by the stand-in");
                else if (!_executor.RunProcedure(name, parameters))
                    return;
            }
        }

        private void TransactionRequest(byte[] p)
        {
            int start = SkipAllHeaders(p);
            var r = new BinaryReader(new MemoryStream(p, start, p.Length - start));
            int request = r.ReadUInt16();
            switch (request)
            {
                case 5: // begin
                    r.ReadByte();
                    BeginTransaction();
                    break;
                case 7: // commit
                    {
                        TdsType.ReadBVarChar(r);
                        byte flags = r.BaseStream.Position < r.BaseStream.Length ? r.ReadByte() : (byte)0;
                        CommitTransaction();
                        if ((flags & 1) != 0)
                            BeginTransaction();
                        break;
                    }
                case 8: // rollback (to a savepoint when named)
                    {
                        string savepoint = TdsType.ReadBVarChar(r);
                        byte flags = r.BaseStream.Position < r.BaseStream.Length ? r.ReadByte() : (byte)0;
                        if (savepoint.Length > 0 && _tx != null)
                            _tx.Rollback(savepoint);
                        else
                        {
                            RollbackTransaction();
                            if ((flags & 1) != 0)
                                BeginTransaction();
                        }
                        break;
                    }
                case 9: // save
                    {
                        string savepoint = TdsType.ReadBVarChar(r);
                        _tx?.Save(savepoint);
                        break;
                    }
                // Only begin, commit, rollback and save are handled. SQL Server also serves the
                // distributed-transaction requests of this message type.
                default:
                    throw new NotSupportedException("Distributed transactions are not supported by the stand-in (request " + request + ")");
            }
            WriteDone(TokenDone, 0, 0, null);
        }

        public NpgsqlTransaction Transaction { get { return _tx; } }

        public void BeginTransaction()
        {
            if (_tx != null)
                return;
            _tx = _pg.BeginTransaction();
            _txDescriptor++;
            WriteEnvChangeBytes(8, BitConverter.GetBytes(_txDescriptor), new byte[0]);
        }

        public void CommitTransaction()
        {
            if (_tx == null)
                return;
            var tx = _tx;
            _tx = null;
            WriteEnvChangeBytes(9, new byte[0], BitConverter.GetBytes(_txDescriptor));
            tx.Commit();
        }

        public void RollbackTransaction()
        {
            if (_tx == null)
                return;
            var tx = _tx;
            _tx = null;
            WriteEnvChangeBytes(10, new byte[0], BitConverter.GetBytes(_txDescriptor));
            try { tx.Rollback(); } catch { }
        }

        // ---- tokens ---------------------------------------------------------------------------

        private static void WriteBVarChar(BinaryWriter w, string s)
        {
            w.Write((byte)s.Length);
            w.Write(Encoding.Unicode.GetBytes(s));
        }

        private static void WriteUsVarChar(BinaryWriter w, string s)
        {
            w.Write((ushort)s.Length);
            w.Write(Encoding.Unicode.GetBytes(s));
        }

        private void WriteEnvChange(byte type, string newValue, string oldValue)
        {
            var ms = new MemoryStream();
            var b = new BinaryWriter(ms);
            b.Write(type);
            WriteBVarChar(b, newValue);
            WriteBVarChar(b, oldValue);
            _w.Write(TokenEnvChange);
            _w.Write((ushort)ms.Length);
            _w.Write(ms.ToArray());
        }

        private void WriteEnvChangeBytes(byte type, byte[] newValue, byte[] oldValue)
        {
            _w.Write(TokenEnvChange);
            _w.Write((ushort)(3 + newValue.Length + oldValue.Length));
            _w.Write(type);
            _w.Write((byte)newValue.Length);
            _w.Write(newValue);
            _w.Write((byte)oldValue.Length);
            _w.Write(oldValue);
        }

        public void WriteError(int number, byte severity, string message)
        {
            WriteMessage(TokenError, number, severity, message);
        }

        /// <summary>An INFO token: a message of severity 10 or less, such as a backup's progress.</summary>
        public void WriteInfo(int number, byte severity, string message)
        {
            WriteMessage(0xAB, number, severity, message);
        }

        private void WriteMessage(byte token, int number, byte severity, string message)
        {
            if (message.Length > 4000)
                message = message.Substring(0, 4000);
            var ms = new MemoryStream();
            var b = new BinaryWriter(ms);
            b.Write(number);
            b.Write((byte)1);
            b.Write(severity);
            WriteUsVarChar(b, message);
            WriteBVarChar(b, "localhost");
            WriteBVarChar(b, "");
            b.Write(1);
            _w.Write(token);
            _w.Write((ushort)ms.Length);
            _w.Write(ms.ToArray());
        }

        /// <summary>DONE, DONEPROC or DONEINPROC; status 0x10 (count valid) is added when rows is given.</summary>
        public void WriteDone(byte token, int status, int command, long? rows)
        {
            if (rows.HasValue)
                status |= 0x10;
            _w.Write(token);
            _w.Write((ushort)status);
            _w.Write((ushort)command);
            _w.Write(rows ?? 0L);
        }

        public void WriteColumns(IList<string> names, IList<TdsType> types)
        {
            _w.Write(TokenColMetadata);
            _w.Write((ushort)names.Count);
            for (int i = 0; i < names.Count; i++)
            {
                _w.Write(0);                // user type
                _w.Write((ushort)0x0009);   // nullable, updatable unknown
                types[i].WriteTypeInfo(_w);
                WriteBVarChar(_w, names[i]);
            }
        }

        public void WriteRow(IList<TdsType> types, object[] values)
        {
            _w.Write(TokenRow);
            for (int i = 0; i < types.Count; i++)
                types[i].WriteValue(_w, values[i]);
        }

        public void WriteReturnStatus(int value)
        {
            _w.Write(TokenReturnStatus);
            _w.Write(value);
        }

        public void WriteReturnValue(int ordinal, string name, TdsType type, object value)
        {
            _w.Write(TokenReturnValue);
            _w.Write((ushort)ordinal);
            WriteBVarChar(_w, name);
            _w.Write((byte)0x01);
            _w.Write(0);
            _w.Write((ushort)0x0009);
            type.WriteTypeInfo(_w);
            type.WriteValue(_w, value);
        }
    }

    /// <summary>A parameter of an RPC request.</summary>
    public class RpcParameter
    {
        public string Name;
        public byte Status;     // 0x01: output (by reference)
        public TdsType Type;
        public object Value;

        public bool IsOutput { get { return (Status & 0x01) != 0; } }

        /// <summary>The name without its '@', lower-cased.</summary>
        public string Key { get { return Name.TrimStart('@').ToLowerInvariant(); } }
    }
}
