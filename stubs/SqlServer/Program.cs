// Stand-in for the factory's SQL Server (database renvetoProductCheckDb), which can't be had here: a console program
// that listens on 127.0.0.1:1433 (or the address:port of its first argument; port 0 takes a free one, printed at the
// start) and speaks the part of TDS 7.4 that Mono's SqlClient sends: PRELOGIN (answered "encryption not supported",
// so no TLS), LOGIN7 (any user and password), SQL batches, RPC sp_executesql with int, bigint, nvarchar and NULL
// parameters, and transaction begin/commit/rollback requests. The statements run on SQLite (Mono.Data.Sqlite) in a
// database file (second argument, default renvetoProductCheckDb.db beside the exe) created from
// renvetoProductCheckDb.sql; only what SQLite does not take is rewritten. A failing statement is answered with an
// ERROR token, so the caller gets a SqlException.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServer
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            string[] at = (args.Length > 0 ? args[0] : "127.0.0.1:1433").Split(':');
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string file = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(dir, "renvetoProductCheckDb.db"));
            string connectionString = "Data Source=" + file;
            if (!File.Exists(file))
                using (var db = new SqliteConnection(connectionString))
                using (var create = new SqliteCommand(File.ReadAllText(Path.Combine(dir, "renvetoProductCheckDb.sql")), db))
                {
                    db.Open();
                    create.ExecuteNonQuery();
                }
            var listener = new TcpListener(IPAddress.Parse(at[0]), int.Parse(at[1]));
            listener.Start();
            Console.WriteLine("listening on " + listener.LocalEndpoint + ", database " + file);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => new Session(client.GetStream(), connectionString).Run()) { IsBackground = true }.Start();
            }
        }
    }

    /// <summary>
    /// One client connection with its own SQLite connection, so a transaction lasts as long as the client's.
    /// </summary>
    internal class Session
    {
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private readonly Stream net;
        private readonly SqliteConnection db;
        private byte[] transaction;
        private long transactions;
        private byte packetId;

        public Session(Stream net, string connectionString)
        {
            this.net = net;
            db = new SqliteConnection(connectionString);
        }

        public void Run()
        {
            try
            {
                db.Open();
                byte type, status;
                byte[] message;
                while ((message = Receive(out type, out status)) != null)
                {
                    var reply = new MemoryStream();
                    var w = new BinaryWriter(reply);
                    // A connection taken again from the client's pool comes with "reset connection".
                    if ((status & 0x08) != 0 && transaction != null) EndTransaction(new BinaryWriter(new MemoryStream()), 8);
                    try
                    {
                        var r = new BinaryReader(new MemoryStream(message));
                        if (type == 1 || type == 3 || type == 14)
                            r.BaseStream.Position = r.ReadInt32(); // ALL_HEADERS
                        if (type == 18) PreLogin(w);
                        else if (type == 16) Login(w);
                        else if (type == 1) Execute(w, Encoding.Unicode.GetString(r.ReadBytes(message.Length)), new List<SqliteParameter>());
                        else if (type == 3) Rpc(w, r);
                        else if (type == 14) TransactionRequest(w, r);
                        else throw new NotSupportedException("TDS packet type " + type);
                    }
                    catch (Exception ex)
                    {
                        reply.SetLength(0);
                        Error(w, ex.Message);
                    }
                    Send(reply.ToArray());
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                db.Dispose();
                net.Dispose();
            }
        }

        private byte[] Receive(out byte type, out byte status)
        {
            var message = new MemoryStream();
            byte[] header = new byte[8];
            type = status = 0;
            do
            {
                if (!ReadFull(header)) return null;
                if (message.Length == 0) status = header[1];
                type = header[0];
                byte[] data = new byte[(header[2] << 8 | header[3]) - 8];
                if (!ReadFull(data)) return null;
                message.Write(data, 0, data.Length);
            } while ((header[1] & 0x01) == 0);
            return message.ToArray();
        }

        private bool ReadFull(byte[] buffer)
        {
            for (int at = 0, n; at < buffer.Length; at += n)
                if ((n = net.Read(buffer, at, buffer.Length - at)) == 0) return false;
            return true;
        }

        /// <summary>Sends a reply as tabular-result packets of at most 4096 bytes, the size before login.</summary>
        private void Send(byte[] data)
        {
            int at = 0;
            do
            {
                int n = Math.Min(4088, data.Length - at);
                byte[] header = { 4, (byte)(at + n == data.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, ++packetId, 0 };
                net.Write(header, 0, 8);
                net.Write(data, at, n);
                at += n;
            } while (at < data.Length);
        }

        /// <summary>VERSION 11.0, ENCRYPTION 2 (not supported), INSTOPT 0 (instance matches), MARS 0.</summary>
        private static void PreLogin(BinaryWriter w)
        {
            w.Write(new byte[] { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF, 11, 0, 0, 0, 0, 0, 2, 0, 0 });
        }

        private static void Login(BinaryWriter w)
        {
            EnvChange(w, 7, Collation, new byte[0]);
            Token(w, 0xAD, b =>
            {
                b.Write((byte)1); // SQL_TSQL
                b.Write(new byte[] { 0x74, 0, 0, 4 }); // TDS 7.4
                BVarChar(b, "SqlServer stand-in");
                b.Write(new byte[] { 11, 0, 0, 0 });
            });
            Done(w, 0, 0, 0);
        }

        /// <summary>sp_executesql (procedure id 10): the statement, the parameter declarations, then the values.</summary>
        private void Rpc(BinaryWriter w, BinaryReader r)
        {
            int nameLength = r.ReadUInt16();
            string procedure = nameLength == 0xFFFF ? "#" + r.ReadUInt16() : Encoding.Unicode.GetString(r.ReadBytes(nameLength * 2));
            if (procedure != "#10" && !procedure.EndsWith("sp_executesql", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("procedure " + procedure);
            r.ReadUInt16(); // option flags
            string sql = null;
            var parameters = new List<SqliteParameter>();
            for (int i = 0; r.BaseStream.Position < r.BaseStream.Length; i++)
            {
                string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
                r.ReadByte(); // status flags
                object value = ReadValue(r);
                if (i == 0) sql = (string)value;
                else if (i > 1) parameters.Add(new SqliteParameter(name, value));
            }
            Execute(w, sql, parameters);
        }

        private static object ReadValue(BinaryReader r)
        {
            byte type = r.ReadByte();
            switch (type)
            {
                case 0x26: // INTN
                    r.ReadByte();
                    int length = r.ReadByte();
                    return length == 0 ? DBNull.Value : length == 8 ? r.ReadInt64() : (object)r.ReadInt32();
                case 0xE7: // NVARCHAR
                    r.ReadBytes(7); // max length, collation
                    int size = r.ReadUInt16();
                    return size == 0xFFFF ? DBNull.Value : (object)Encoding.Unicode.GetString(r.ReadBytes(size));
                default:
                    throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
            }
        }

        /// <summary>Begin (5) gets a new transaction descriptor; commit (7) and rollback (8) end it.</summary>
        private void TransactionRequest(BinaryWriter w, BinaryReader r)
        {
            int request = r.ReadUInt16();
            if (request == 5)
            {
                Sql("BEGIN");
                transaction = BitConverter.GetBytes(++transactions);
                EnvChange(w, 8, transaction, new byte[0]);
            }
            else if (request == 7 || request == 8) EndTransaction(w, request);
            else throw new NotSupportedException("transaction request " + request);
            Done(w, 0, 0, 0);
        }

        private void EndTransaction(BinaryWriter w, int request)
        {
            if (transaction == null) throw new InvalidOperationException("no transaction is open");
            Sql(request == 7 ? "COMMIT" : "ROLLBACK");
            EnvChange(w, (byte)(request + 2), new byte[0], transaction);
            transaction = null;
        }

        private void Sql(string text)
        {
            using (var command = new SqliteCommand(text, db)) command.ExecuteNonQuery();
        }

        private void Execute(BinaryWriter w, string sql, List<SqliteParameter> parameters)
        {
            using (var command = new SqliteCommand(Rewrite(sql), db))
            {
                command.Parameters.AddRange(parameters.ToArray());
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    bool results = false;
                    do
                    {
                        if (reader.FieldCount == 0) continue;
                        results = true;
                        ResultSet(w, reader);
                    } while (reader.NextResult());
                    if (results) Done(w, 0, 0xC1, 0);
                    else Done(w, 0x10, 0xC5, reader.RecordsAffected);
                }
            }
        }

        /// <summary>
        /// Only what SQLite does not take: the database and schema prefix, IF NOT EXISTS (query) INSERT ... VALUES (...)
        /// as INSERT ... SELECT ... WHERE NOT EXISTS (query), and top n as LIMIT n at the end of its query.
        /// </summary>
        private static string Rewrite(string sql)
        {
            sql = Regex.Replace(sql, @"renvetoProductCheckDb\.dbo\.", "", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"^\s*IF\s+NOT\s+EXISTS\s*(\([^()]*\))\s*(INSERT\s+INTO\s+[^(]*\([^)]*\))\s*VALUES\s*\(([^)]*)\)",
                "$2 SELECT $3 WHERE NOT EXISTS $1", RegexOptions.IgnoreCase);
            return Regex.Replace(sql, @"\btop\s*\(?\s*(\d+)\s*\)?([^();]*)", "$2 LIMIT $1 ", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// COLMETADATA, ROWs and DONE. Columns declared int go out as 4-byte ints and COUNT as int, as SQL Server
        /// types them; other whole numbers as 8-byte ints, the rest as nvarchar.
        /// </summary>
        private static void ResultSet(BinaryWriter w, SqliteDataReader reader)
        {
            int n = reader.FieldCount;
            char[] kinds = new char[n];
            w.Write((byte)0x81);
            w.Write((ushort)n);
            for (int i = 0; i < n; i++)
            {
                Type type = reader.GetFieldType(i);
                kinds[i] = type == typeof(int) || reader.GetName(i).StartsWith("count(", StringComparison.OrdinalIgnoreCase) ? 'i'
                    : type == typeof(long) || type == typeof(short) || type == typeof(byte) || type == typeof(bool) ? 'l' : 's';
                w.Write(0u); // user type
                w.Write((ushort)0x0001); // nullable
                if (kinds[i] == 'i' || kinds[i] == 'l') w.Write(new byte[] { 0x26, (byte)(kinds[i] == 'i' ? 4 : 8) });
                else
                {
                    w.Write(new byte[] { 0xE7, 0x40, 0x1F });
                    w.Write(Collation);
                }
                BVarChar(w, reader.GetName(i));
            }
            long rows = 0;
            for (; reader.Read(); rows++)
            {
                w.Write((byte)0xD1);
                for (int i = 0; i < n; i++)
                {
                    object value = reader.GetValue(i);
                    if (value is DBNull)
                        w.Write(kinds[i] == 's' ? new byte[] { 0xFF, 0xFF } : new byte[] { 0 });
                    else if (kinds[i] == 'i') { w.Write((byte)4); w.Write(Convert.ToInt32(value)); }
                    else if (kinds[i] == 'l') { w.Write((byte)8); w.Write(Convert.ToInt64(value)); }
                    else
                    {
                        byte[] data = Encoding.Unicode.GetBytes(Convert.ToString(value));
                        w.Write((ushort)data.Length);
                        w.Write(data);
                    }
                }
            }
            Done(w, 0x11, 0xC1, rows); // more, count
        }

        private static void Done(BinaryWriter w, ushort status, ushort command, long count)
        {
            w.Write((byte)0xFD);
            w.Write(status);
            w.Write(command);
            w.Write(count);
        }

        private static void Error(BinaryWriter w, string message)
        {
            Token(w, 0xAA, b =>
            {
                b.Write(50000); // number
                b.Write((byte)1); // state
                b.Write((byte)16); // class: a statement error, the connection stays
                b.Write((ushort)message.Length);
                b.Write(Encoding.Unicode.GetBytes(message));
                BVarChar(b, "SqlServer stand-in");
                BVarChar(b, "");
                b.Write(1); // line
            });
            Done(w, 0x02, 0, 0);
        }

        private static void EnvChange(BinaryWriter w, byte type, byte[] newValue, byte[] oldValue)
        {
            Token(w, 0xE3, b =>
            {
                b.Write(type);
                b.Write((byte)newValue.Length);
                b.Write(newValue);
                b.Write((byte)oldValue.Length);
                b.Write(oldValue);
            });
        }

        /// <summary>A token with a two-byte length before its body.</summary>
        private static void Token(BinaryWriter w, byte token, Action<BinaryWriter> body)
        {
            var data = new MemoryStream();
            body(new BinaryWriter(data));
            w.Write(token);
            w.Write((ushort)data.Length);
            w.Write(data.ToArray());
        }

        private static void BVarChar(BinaryWriter w, string text)
        {
            w.Write((byte)text.Length);
            w.Write(Encoding.Unicode.GetBytes(text));
        }
    }
}
