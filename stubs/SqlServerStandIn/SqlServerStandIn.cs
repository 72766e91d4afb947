// A plain stand-in for SQL Server, used only to test connections. It is not a database server:
// it answers the SQL Browser instance query and speaks just enough TDS (PRELOGIN, LOGIN7) for a
// client to log in with the one user name and password it was given. Anything after that gets
// an empty DONE.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    public sealed class SqlServerStandIn : IDisposable
    {
        private readonly string m_instanceName;
        private readonly string m_userName;
        private readonly string m_password;
        private readonly List<Socket> m_sockets = new List<Socket>();
        private readonly List<Thread> m_threads = new List<Thread>();
        private volatile bool m_stopped;

        public SqlServerStandIn(string instanceName, string userName, string password)
        {
            m_instanceName = instanceName;
            m_userName = userName;
            m_password = password;
        }

        public int Port { get; private set; }

        public void Start()
        {
            try
            {
                Socket tcp = Bind(IPAddress.Loopback, 0, SocketType.Stream);
                Port = ((IPEndPoint)tcp.LocalEndPoint).Port;
                Socket udp = Bind(IPAddress.Loopback, 1434, SocketType.Dgram);
                Spawn(() => AcceptLoop(tcp));
                Spawn(() => BrowserLoop(udp));

                // ::1 too, for clients that resolve localhost to it; skipped if it won't bind.
                try
                {
                    Socket tcp6 = Bind(IPAddress.IPv6Loopback, Port, SocketType.Stream);
                    Spawn(() => AcceptLoop(tcp6));
                    Socket udp6 = Bind(IPAddress.IPv6Loopback, 1434, SocketType.Dgram);
                    Spawn(() => BrowserLoop(udp6));
                }
                catch (SocketException)
                {
                }
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        public void Dispose()
        {
            m_stopped = true;
            Thread[] threads;
            lock (m_sockets)
            {
                m_sockets.ForEach(s => s.Close());
                m_sockets.Clear();
                threads = m_threads.ToArray();
            }
            foreach (Thread thread in threads)
            {
                thread.Join(2000);
            }
        }

        private Socket Bind(IPAddress address, int port, SocketType type)
        {
            var socket = new Socket(address.AddressFamily, type, type == SocketType.Stream ? ProtocolType.Tcp : ProtocolType.Udp);
            Track(socket, true);
            // Mono turns SO_REUSEADDR on by default, which would let a second bind on UDP 1434 succeed.
            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, false);
            socket.Bind(new IPEndPoint(address, port));
            if (type == SocketType.Stream)
            {
                socket.Listen(16);
            }
            return socket;
        }

        private void Track(Socket socket, bool add)
        {
            lock (m_sockets)
            {
                if (add)
                {
                    m_sockets.Add(socket);
                }
                else
                {
                    m_sockets.Remove(socket);
                }
            }
        }

        private void Spawn(ThreadStart body)
        {
            var thread = new Thread(body) { IsBackground = true };
            lock (m_sockets)
            {
                m_threads.RemoveAll(t => !t.IsAlive);
                m_threads.Add(thread);
            }
            thread.Start();
        }

        private void AcceptLoop(Socket listener)
        {
            while (!m_stopped)
            {
                try
                {
                    Socket client = listener.Accept();
                    Track(client, true);
                    Spawn(() => Serve(client));
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
                {
                }
            }
        }

        // SQL Browser: CLNT_UCAST_INST (0x04, instance name) for our instance gets SVR_RESP
        // (0x05, 2-byte length, text). Anything else gets no answer.
        private void BrowserLoop(Socket socket)
        {
            var buffer = new byte[1024];
            while (!m_stopped)
            {
                try
                {
                    EndPoint from = new IPEndPoint(socket.AddressFamily == AddressFamily.InterNetwork ? IPAddress.Any : IPAddress.IPv6Any, 0);
                    int count = socket.ReceiveFrom(buffer, ref from);
                    string name = Encoding.ASCII.GetString(buffer, 1, Math.Max(count - 1, 0)).TrimEnd('\0');
                    if (count > 1 && buffer[0] == 0x04 && string.Equals(name, m_instanceName, StringComparison.OrdinalIgnoreCase))
                    {
                        string text = string.Format("ServerName;{0};InstanceName;{1};IsClustered;No;Version;15.0.2000.5;tcp;{2};;", Environment.MachineName, m_instanceName, Port);
                        var reply = new BinaryWriter(new MemoryStream());
                        reply.Write((byte)0x05);
                        reply.Write((ushort)text.Length);
                        reply.Write(Encoding.ASCII.GetBytes(text));
                        socket.SendTo(((MemoryStream)reply.BaseStream).ToArray(), from);
                    }
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
                {
                }
            }
        }

        private void Serve(Socket client)
        {
            try
            {
                using (var stream = new NetworkStream(client, true))
                {
                    byte type;
                    byte[] body;
                    bool open = true;
                    while (open && ReadMessage(stream, out type, out body))
                    {
                        var reply = new BinaryWriter(new MemoryStream());
                        if (type == 0x12)
                        {
                            // PRELOGIN options VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS (off), then their values.
                            reply.Write(new byte[]
                            {
                                0x00, 0, 26, 0, 6, 0x01, 0, 32, 0, 1, 0x02, 0, 33, 0, 1, 0x03, 0, 34, 0, 4, 0x04, 0, 38, 0, 1, 0xFF,
                                15, 0, 0x07, 0xD0, 0, 0, 0x02, 0, 0, 0, 0, 0, 0,
                            });
                        }
                        else if (type == 0x10)
                        {
                            open = Login(body, reply);
                        }
                        else
                        {
                            // Attention gets DONE with the attention bit, anything else a plain DONE.
                            Done(reply, type == 0x06 ? 0x0020 : 0);
                        }
                        Send(stream, ((MemoryStream)reply.BaseStream).ToArray());
                    }
                }
            }
            catch (Exception)
            {
                // A dropped or garbled connection just ends.
            }
            Track(client, false);
        }

        // Reads one message: packets (8-byte header, big-endian length) up to the end-of-message bit.
        private static bool ReadMessage(Stream stream, out byte type, out byte[] body)
        {
            var message = new MemoryStream();
            var header = new byte[8];
            type = 0;
            body = null;
            do
            {
                if (!ReadFully(stream, header, 8))
                {
                    return false;
                }
                var data = new byte[((header[2] << 8) | header[3]) - 8];
                if (!ReadFully(stream, data, data.Length))
                {
                    return false;
                }
                message.Write(data, 0, data.Length);
            }
            while ((header[1] & 0x01) == 0);
            type = header[0];
            body = message.ToArray();
            return true;
        }

        private static bool ReadFully(Stream stream, byte[] buffer, int count)
        {
            for (int done = 0, n; done < count; done += n)
            {
                if ((n = stream.Read(buffer, done, count - done)) <= 0)
                {
                    return false;
                }
            }
            return true;
        }

        // Replies are small, so one tabular result packet (type 0x04, end of message) holds each.
        private static void Send(Stream stream, byte[] body)
        {
            int length = body.Length + 8;
            var packet = new byte[length];
            new byte[] { 0x04, 0x01, (byte)(length >> 8), (byte)length, 0, 0, 1, 0 }.CopyTo(packet, 0);
            body.CopyTo(packet, 8);
            stream.Write(packet, 0, length);
        }

        // Checks the LOGIN7 user name and password and writes LOGINACK or the login-failed error.
        private bool Login(byte[] body, BinaryWriter w)
        {
            string user = LoginField(body, 40, false);
            // Only the user name and password given to the constructor are accepted; unlike SQL
            // Server, this stub offers no integrated (Windows) sign-in, so a client asking for it
            // gets the login-failed error.
            if (user != m_userName || LoginField(body, 44, true) != m_password)
            {
                string message = string.Format("Login failed for user '{0}'.", user);
                Token(w, 0xAA, t =>
                {
                    t.Write(18456);
                    t.Write((byte)1);
                    t.Write((byte)14);
                    t.Write((ushort)message.Length);
                    t.Write(Encoding.Unicode.GetBytes(message));
                    BVarChar(t, Environment.MachineName);
                    BVarChar(t, "");
                    t.Write(1);
                });
                Done(w, 0x0002);
                return false;
            }
            // The requested database is not checked: it is reported back as current, or master
            // when none is named. SQL Server refuses the login when that database does not exist
            // or cannot be opened.
            string database = LoginField(body, 68, false);
            int requested = BitConverter.ToInt32(body, 8);
            string packetSize = (requested > 0 ? requested : 4096).ToString();
            Token(w, 0xAD, t =>
            {
                t.Write(new byte[] { 1, 0x74, 0, 0, 0x04 });
                BVarChar(t, "Microsoft SQL Server");
                t.Write(new byte[] { 15, 0, 0x07, 0xD0 });
            });
            Token(w, 0xE3, t => { t.Write((byte)1); BVarChar(t, database.Length > 0 ? database : "master"); BVarChar(t, "master"); });
            Token(w, 0xE3, t => { t.Write(new byte[] { 7, 5, 0x09, 0x04, 0xD0, 0x00, 0x34, 0 }); });
            Token(w, 0xE3, t => { t.Write((byte)4); BVarChar(t, packetSize); BVarChar(t, packetSize); });
            Done(w, 0);
            return true;
        }

        // A LOGIN7 string from its offset and length (in characters) in the fixed part. The password
        // comes obfuscated: each byte had its nibbles swapped and was then XORed with 0xA5.
        private static string LoginField(byte[] body, int at, bool password)
        {
            var bytes = new byte[BitConverter.ToUInt16(body, at + 2) * 2];
            Array.Copy(body, BitConverter.ToUInt16(body, at), bytes, 0, bytes.Length);
            for (int i = 0; password && i < bytes.Length; i++)
            {
                int b = bytes[i] ^ 0xA5;
                bytes[i] = (byte)((b << 4) | (b >> 4));
            }
            return Encoding.Unicode.GetString(bytes);
        }

        private static void Token(BinaryWriter w, byte type, Action<BinaryWriter> write)
        {
            var t = new BinaryWriter(new MemoryStream());
            write(t);
            byte[] data = ((MemoryStream)t.BaseStream).ToArray();
            w.Write(type);
            w.Write((ushort)data.Length);
            w.Write(data);
        }

        private static void BVarChar(BinaryWriter w, string value)
        {
            w.Write((byte)value.Length);
            w.Write(Encoding.Unicode.GetBytes(value));
        }

        private static void Done(BinaryWriter w, int status)
        {
            w.Write((byte)0xFD);
            w.Write((ushort)status);
            w.Write((ushort)0);
            w.Write(0L);
        }

        static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: SqlServerStandIn instanceName userName password");
                return 2;
            }
            using (var server = new SqlServerStandIn(args[0], args[1], args[2]))
            {
                server.Start();
                Console.WriteLine("listening on 127.0.0.1,{0} instance {1}", server.Port, args[0]);
                // Enter stops it. With stdin already at end (e.g. started with &) it runs until killed.
                if (Console.ReadLine() == null)
                {
                    Thread.Sleep(Timeout.Infinite);
                }
            }
            return 0;
        }
    }
}
