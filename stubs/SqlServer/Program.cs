// Stand-in for Microsoft SQL Server: a small TDS server that lets SqlClient log in with SQL
// authentication and run the one query the project sends (the list of databases).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    /// <summary>
    /// Arguments: port, user, password, database names. Listens on 127.0.0.1 with one thread per
    /// connection and runs until killed.
    /// </summary>
    internal static class Program
    {
        const string DatabasesQuery = "SELECT NAME FROM SYS.DATABASES ORDER BY DATABASE_ID";
        static string user, password;
        static string[] databases;

        static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: SqlServerStandIn port user password [database ...]");
                Environment.Exit(2);
            }
            user = args[1];
            password = args[2];
            databases = args.Skip(3).ToArray();
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine($"SqlServerStandIn listening on 127.0.0.1:{args[0]}");
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        /// <summary>Answers the messages of one connection until the client closes it.</summary>
        static void Serve(TcpClient client)
        {
            int packetSize = 4096;
            try
            {
                using (client)
                {
                    NetworkStream stream = client.GetStream();
                    byte[] data;
                    while ((data = ReadMessage(stream, out byte type)) != null)
                    {
                        var reply = new BinaryWriter(new MemoryStream());
                        int newPacketSize = packetSize;
                        if (type == 0x12)
                        {
                            WritePreLogin(reply);
                        }
                        else if (type == 0x10)
                        {
                            Login(data, reply, ref newPacketSize);
                        }
                        else if (type == 0x06)
                        {
                            WriteDone(reply, 0x20, 0, 0);
                        }
                        else
                        {
                            Execute(type == 0x01 ? BatchText(data) : null, reply);
                        }
                        Send(stream, ((MemoryStream)reply.BaseStream).ToArray(), packetSize);
                        packetSize = newPacketSize;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine($"connection ended: {ex.Message}");
            }
        }

        /// <summary>Reads packets up to the end-of-message one; null when the client has closed.</summary>
        static byte[] ReadMessage(Stream stream, out byte type)
        {
            var message = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            do
            {
                if (!ReadFully(stream, header, 8))
                {
                    return null;
                }
                type = header[0];
                byte[] body = new byte[((header[2] << 8) | header[3]) - 8];
                if (!ReadFully(stream, body, body.Length))
                {
                    return null;
                }
                message.Write(body, 0, body.Length);
            }
            while ((header[1] & 0x01) == 0);
            return message.ToArray();
        }

        static bool ReadFully(Stream stream, byte[] buffer, int count)
        {
            for (int read = 0, n; read < count; read += n)
            {
                if ((n = stream.Read(buffer, read, count - read)) == 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>Sends a tabular result message split into packets of the negotiated size.</summary>
        static void Send(Stream stream, byte[] data, int packetSize)
        {
            int offset = 0;
            byte id = 1;
            do
            {
                int count = Math.Min(packetSize - 8, data.Length - offset);
                bool last = offset + count == data.Length;
                byte[] packet = new byte[count + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 1 : 0);
                packet[2] = (byte)(packet.Length >> 8);
                packet[3] = (byte)packet.Length;
                packet[5] = 51;
                packet[6] = id++;
                Array.Copy(data, offset, packet, 8, count);
                stream.Write(packet, 0, packet.Length);
                offset += count;
            }
            while (offset < data.Length);
        }

        /// <summary>PRELOGIN answer: version, encryption not supported, instance ok, thread id, no MARS.</summary>
        static void WritePreLogin(BinaryWriter w)
        {
            // Encryption is always answered as not supported, unlike SQL Server, which can
            // negotiate TLS. A client whose connection string requires encryption is therefore
            // refused by SqlClient before login.
            byte[][] options = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                w.Write(new[] { (byte)i, (byte)(offset >> 8), (byte)offset, (byte)0, (byte)options[i].Length });
                offset += options[i].Length;
            }
            w.Write((byte)0xFF);
            foreach (byte[] option in options)
            {
                w.Write(option);
            }
        }

        /// <summary>Checks LOGIN7 user, password and database, then writes the login result.</summary>
        static void Login(byte[] d, BinaryWriter w, ref int packetSize)
        {
            string Field(int at, bool obfuscated = false)
            {
                byte[] bytes = new byte[BitConverter.ToUInt16(d, at + 2) * 2];
                Array.Copy(d, BitConverter.ToUInt16(d, at), bytes, 0, bytes.Length);
                if (obfuscated)
                {
                    for (int i = 0; i < bytes.Length; i++)
                    {
                        int b = bytes[i] ^ 0xA5;
                        bytes[i] = (byte)((b << 4) | (b >> 4));
                    }
                }
                return Encoding.Unicode.GetString(bytes);
            }

            string login = Field(40), requested = Field(68);
            // Only the names passed as arguments exist here. An empty requested database is still
            // accepted as master, but unlike SQL Server, whose database list always includes
            // master, the list query returns master only when it was passed as an argument.
            string database = requested.Length == 0 ? "master" : databases.FirstOrDefault(n => string.Equals(n, requested, StringComparison.OrdinalIgnoreCase));
            if (!string.Equals(login, user, StringComparison.OrdinalIgnoreCase) || Field(44, true) != password)
            {
                WriteError(w, 18456, 14, $"Login failed for user '{login}'.");
                return;
            }
            if (database == null)
            {
                WriteError(w, 4060, 11, $"Cannot open database \"{requested}\" requested by the login. The login failed.");
                return;
            }
            int asked = BitConverter.ToInt32(d, 8);
            packetSize = asked < 512 ? 4096 : Math.Min(asked, 32767);
            WriteEnvChange(w, 1, database, "master");
            w.Write(new byte[] { 0xE3, 8, 0, 7, 5, 0x09, 0x04, 0xD0, 0x00, 0x34, 0 });
            WriteEnvChange(w, 4, packetSize.ToString(), "4096");
            uint version = BitConverter.ToUInt32(d, 4);
            WriteToken(w, 0xAD, t =>
            {
                t.Write((byte)1);
                t.Write(new[] { (byte)(version >> 24), (byte)(version >> 16), (byte)(version >> 8), (byte)version });
                WriteBVarChar(t, "Microsoft SQL Server");
                t.Write(new byte[] { 15, 0, 0x07, 0xD0 });
            });
            WriteDone(w, 0, 0, 0);
        }

        /// <summary>SQL text of a batch, after the ALL_HEADERS block that TDS 7.2 and later put first.</summary>
        static string BatchText(byte[] d)
        {
            int skip = d.Length >= 4 ? BitConverter.ToInt32(d, 0) : 0;
            if (skip < 4 || skip > d.Length)
            {
                skip = 0;
            }
            return Encoding.Unicode.GetString(d, skip, d.Length - skip);
        }

        /// <summary>Answers the database list query with one row per database; anything else gets an error.</summary>
        static void Execute(string sql, BinaryWriter w)
        {
            string text = sql == null ? "" : string.Join(" ", sql.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)).TrimEnd(';', ' ');
            // Unlike SQL Server, which runs any statement, this stub answers only the database
            // list query. The text is compared after collapsing whitespace and trailing
            // semicolons, ignoring case. Every other batch, and every request that is not a batch
            // (such as an RPC call), gets error 50000 instead of results.
            if (!string.Equals(text, DatabasesQuery, StringComparison.OrdinalIgnoreCase))
            {
                WriteError(w, 50000, 16, "This server only answers: " + DatabasesQuery);
                return;
            }
            w.Write(new byte[] { 0x81, 1, 0, 0, 0, 0, 0, 0, 0, 0xE7, 0, 1, 0x09, 0x04, 0xD0, 0x00, 0x34 });
            WriteBVarChar(w, "name");
            foreach (string name in databases)
            {
                w.Write((byte)0xD1);
                w.Write((ushort)(name.Length * 2));
                w.Write(Encoding.Unicode.GetBytes(name));
            }
            WriteDone(w, 0x10, 0xC1, databases.Length);
        }

        static void WriteError(BinaryWriter w, int number, byte severity, string message)
        {
            WriteToken(w, 0xAA, t =>
            {
                t.Write(number);
                t.Write((byte)1);
                t.Write(severity);
                t.Write((ushort)message.Length);
                t.Write(Encoding.Unicode.GetBytes(message));
                WriteBVarChar(t, Environment.MachineName);
                WriteBVarChar(t, "");
                t.Write(1);
            });
            WriteDone(w, 0x02, 0, 0);
        }

        static void WriteEnvChange(BinaryWriter w, byte type, string newValue, string oldValue)
        {
            WriteToken(w, 0xE3, t =>
            {
                t.Write(type);
                WriteBVarChar(t, newValue);
                WriteBVarChar(t, oldValue);
            });
        }

        static void WriteDone(BinaryWriter w, ushort status, ushort command, long rows)
        {
            w.Write((byte)0xFD);
            w.Write(status);
            w.Write(command);
            w.Write(rows);
        }

        /// <summary>Writes a token with a two-byte length before its body.</summary>
        static void WriteToken(BinaryWriter w, byte token, Action<BinaryWriter> body)
        {
            var t = new BinaryWriter(new MemoryStream());
            body(t);
            byte[] bytes = ((MemoryStream)t.BaseStream).ToArray();
            w.Write(token);
            w.Write((ushort)bytes.Length);
            w.Write(bytes);
        }

        static void WriteBVarChar(BinaryWriter w, string value)
        {
            w.Write((byte)value.Length);
            w.Write(Encoding.Unicode.GetBytes(value));
        }
    }
}
