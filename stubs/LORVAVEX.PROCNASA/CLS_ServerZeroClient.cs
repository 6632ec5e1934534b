// Stand-in for the maker's shared library class CLS_ServerZeroClient: a small working replacement written from its callers.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LORVAVEX.PROCNASA.BusinessLayer
{
    /// <summary>
    /// Client of the ServerZero socket server. Keeps reconnecting until Disconnect, registers
    /// itself on each connection and exchanges requests and responses, one JSON message per line.
    /// Events are raised on the creating thread's synchronization context when it has one
    /// (a form), otherwise on a background thread.
    /// </summary>
    public class CLS_ServerZeroClient
    {
        public delegate void ServerConnectionHandler(ConnectionStatus e);
        public delegate void ServerZeroRequestHandler(CLS_ServerZeroClient sender, Request e);
        public delegate void ServerZeroResponseHandler(CLS_ServerZeroClient sender, Response e);

        private readonly Client_Info info;
        private readonly SynchronizationContext context = SynchronizationContext.Current;
        private readonly object sendLock = new object();
        private ManualResetEvent stop;
        private Thread worker;
        private TcpClient connection;

        public CLS_ServerZeroClient(Client_Info info)
        {
            this.info = info;
        }

        public event ServerConnectionHandler OnServerZeroConnection;
        public event ServerZeroRequestHandler OnResquest;
        public event ServerZeroResponseHandler OnResponse;

        /// <summary>Connects in the background, retrying every interval milliseconds until Disconnect.</summary>
        public void Connect(string host, int port, int interval)
        {
            Disconnect();
            ManualResetEvent signal = stop = new ManualResetEvent(false);
            worker = new Thread(() => Run(host, port, interval, signal)) { IsBackground = true };
            worker.Start();
        }

        public void Disconnect()
        {
            if (stop == null)
            {
                return;
            }
            stop.Set();
            stop = null;
            TcpClient current = connection;
            if (current != null)
            {
                try
                {
                    current.Client.Shutdown(SocketShutdown.Both);
                }
                catch (Exception)
                {
                }
                current.Close();
            }
            if (Thread.CurrentThread != worker)
            {
                worker.Join(5000);
            }
        }

        /// <summary>Sends a request; false when not connected.</summary>
        public bool SendRequest(Request request)
        {
            return Send(eMessageType.Request, request);
        }

        /// <summary>Sends a response; false when not connected.</summary>
        public bool SendResponse(Response response)
        {
            return Send(eMessageType.Response, response);
        }

        private bool Send(eMessageType type, object payload)
        {
            MessageType message = new MessageType { Type = type, Data = CLS_Json.SerializeObject(payload) };
            byte[] data = Encoding.UTF8.GetBytes(CLS_Json.SerializeObject(message) + "\n");
            lock (sendLock)
            {
                if (connection == null)
                {
                    return false;
                }
                try
                {
                    connection.GetStream().Write(data, 0, data.Length);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        private void Run(string host, int port, int interval, ManualResetEvent signal)
        {
            do
            {
                bool connected = false;
                try
                {
                    using (TcpClient client = new TcpClient())
                    {
                        client.Connect(host, port);
                        lock (sendLock)
                        {
                            if (signal.WaitOne(0))
                            {
                                break;
                            }
                            connection = client;
                        }
                        connected = true;
                        Send(eMessageType.RegisterApp, info);
                        Raise(() => OnServerZeroConnection?.Invoke(new ConnectionStatus { IsConnected = true }));
                        StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8);
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            Dispatch(line);
                        }
                    }
                }
                catch (Exception)
                {
                }
                lock (sendLock)
                {
                    connection = null;
                }
                if (connected)
                {
                    Raise(() => OnServerZeroConnection?.Invoke(new ConnectionStatus { IsConnected = false }));
                }
            }
            while (!signal.WaitOne(interval));
        }

        private void Dispatch(string line)
        {
            MessageType message = (MessageType)CLS_Json.DeserializeObject(line, typeof(MessageType));
            if (message.Type == eMessageType.Request)
            {
                Request request = (Request)CLS_Json.DeserializeObject(message.Data, typeof(Request));
                Raise(() => OnResquest?.Invoke(this, request));
            }
            else if (message.Type == eMessageType.Response)
            {
                Response response = (Response)CLS_Json.DeserializeObject(message.Data, typeof(Response));
                Raise(() => OnResponse?.Invoke(this, response));
            }
        }

        private void Raise(Action action)
        {
            if (context != null)
            {
                context.Post(state => action(), null);
            }
            else
            {
                action();
            }
        }

        public enum eMessageType
        {
            RegisterApp,
            Request,
            Response,
            MonitoringStatus
        }

        public enum eRequestType
        {
            Operation,
            HelloWorld,
            ConfiguraiconInfo,
            CheckModuleIsRunning,
            Text
        }

        /// <summary>Who the client is; sent to the server on each connection.</summary>
        public class Client_Info
        {
            public string Id { get; set; }
            public string Module { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
        }

        /// <summary>One message on the wire: its kind and the JSON of its payload.</summary>
        public class MessageType
        {
            public eMessageType Type { get; set; }
            public string Data { get; set; }
        }

        public class Request
        {
            public string Id { get; set; } = Guid.NewGuid().ToString();
            public eRequestType ResquestType { get; set; }
            public DateTime RequestDate { get; set; }
            public string Description { get; set; }
            public string Data { get; set; }
        }

        public class Response
        {
            public Response()
            {
            }

            public Response(string requestId)
            {
                RequestId = requestId;
            }

            public string Id { get; set; }
            public string RequestId { get; set; }
            public bool OK { get; set; }
            public string Description { get; set; }
            public string Data { get; set; }
        }

        public class ConnectionStatus
        {
            public bool IsConnected { get; set; }
        }

        public class MonitoringStatus
        {
            public bool IsMonitoring { get; set; }
        }
    }
}
