// Stand-in for the maker's shared library class CLS_Server: a small working replacement written from its callers.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace LORVAVEX.PROCNASA.TcpSocket
{
    /// <summary>Listens on a TCP port and reports each accepted connection.</summary>
    public class CLS_Server
    {
        private TcpListener listener;

        public bool Listening { get; private set; }

        /// <summary>Raised on a background thread for each accepted connection.</summary>
        public event EventHandler<SocketAcceptedEventHandler> SocketAccepted;

        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Any, port);
            listener.Start();
            Listening = true;
            TcpListener current = listener;
            new Thread(() => Accept(current)) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            Listening = false;
            listener?.Stop();
        }

        private void Accept(TcpListener current)
        {
            try
            {
                while (true)
                {
                    Socket socket = current.AcceptSocket();
                    lock (CLS_ConnectedClient.Dispatch)
                    {
                        SocketAccepted?.Invoke(this, new SocketAcceptedEventHandler(socket));
                    }
                }
            }
            catch (Exception)
            {
                if (current == listener)
                {
                    Listening = false;
                }
            }
        }

        /// <summary>Arguments of SocketAccepted.</summary>
        public class SocketAcceptedEventHandler : EventArgs
        {
            public SocketAcceptedEventHandler(Socket acceptedClient)
            {
                AcceptedClient = acceptedClient;
            }

            public Socket AcceptedClient { get; }
        }
    }
}
