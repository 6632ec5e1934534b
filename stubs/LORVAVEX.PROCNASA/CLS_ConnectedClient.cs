// Stand-in for the maker's shared library class CLS_ConnectedClient: a small working replacement written from its callers.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LORVAVEX.PROCNASA.TcpSocket
{
    /// <summary>
    /// One accepted connection. Messages are lines of UTF-8 text, one message per line.
    /// </summary>
    public class CLS_ConnectedClient
    {
        public delegate void ClientReceiveHandler(CLS_ConnectedClient sender, string message);
        public delegate void ClientDisconnectHandler(CLS_ConnectedClient sender);

        /// <summary>
        /// Held by CLS_Server while SocketAccepted's handlers run and here while OnDisconnected's run: a peer that
        /// closes before the accepting handler has attached OnDisconnected and listed the client is reported after
        /// that, and the handlers that list and unlist clients never run at once.
        /// </summary>
        internal static readonly object Dispatch = new object();

        private readonly object sendLock = new object();
        private ClientReceiveHandler receive;
        private int reading;
        private volatile bool closed;

        public CLS_ConnectedClient(Socket socket)
        {
            ClientSocket = socket;
            EndPoint = socket.RemoteEndPoint;
        }

        public Socket ClientSocket { get; }
        public string SocketId { get; } = Guid.NewGuid().ToString();
        public EndPoint EndPoint { get; }
        public string Id { get; set; }
        public string Module { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Raised on a background thread with each message. Reading starts when the first handler
        /// is attached, so no message is lost before that.
        /// </summary>
        public event ClientReceiveHandler OnReceive
        {
            add
            {
                receive += value;
                if (Interlocked.Exchange(ref reading, 1) == 0)
                {
                    new Thread(Read) { IsBackground = true }.Start();
                }
            }
            remove { receive -= value; }
        }

        /// <summary>Raised when the peer closes the connection or it fails (not on Close).</summary>
        public event ClientDisconnectHandler OnDisconnected;

        public void Send(string message)
        {
            byte[] data = Encoding.UTF8.GetBytes(message + "\n");
            lock (sendLock)
            {
                ClientSocket.Send(data);
            }
        }

        public void Close()
        {
            if (closed)
            {
                return;
            }
            closed = true;
            try
            {
                ClientSocket.Shutdown(SocketShutdown.Both);
            }
            catch (SocketException)
            {
            }
            ClientSocket.Close();
        }

        private void Read()
        {
            try
            {
                using (StreamReader reader = new StreamReader(new NetworkStream(ClientSocket, false), Encoding.UTF8))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (line.Length > 0)
                        {
                            receive?.Invoke(this, line);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            bool lost = !closed;
            Close();
            if (lost)
            {
                lock (Dispatch)
                {
                    OnDisconnected?.Invoke(this);
                }
            }
        }
    }
}
