/*
 * Runs a TCP server that accepts socket connections, keeps the live connections in a shared list
 * and routes each incoming JSON envelope by its type: registration, client request or client
 * response. Outgoing messages are wrapped the same way, with the inner object serialized to a
 * string and placed in the envelope's Data. SendRequest is the blocking path: it records the
 * request in ClientRequests, sends it, then waits up to ten seconds on a ManualResetEvent that
 * ClientResponse sets once it matches an answer by request Id. Port must be set before Start, and
 * ConfigurationBal must be loaded for registration to report the monitoring status.
 */
using LORVAVEX.PROCNASA.BusinessLayer;
using LORVAVEX.PROCNASA.TcpSocket;
using ServerZeroCore.EntityObjects;
using ServerZeroCore.Global;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ServerZeroCore.BusinessLayer
{
    /// <summary>
    /// Administrador de las conexiones y comunicación con los clientes.
    /// </summary>
    public class CLS_SocketServer
    {
        #region Variables generales.
        /// <summary>
        /// Clientes conectados al servidor.
        /// </summary>
        public List<CLS_ConnectedClient> ConnectedClients = new List<CLS_ConnectedClient>();

        /// <summary>
        /// Peticiones pendientes por responder.
        /// </summary>
        public List<RequestInfo> ClientRequests { get; set; } = new List<RequestInfo>();

        /// <summary>
        /// Servidor Socket.
        /// </summary>
        public CLS_Server Server;

        /// <summary>
        /// Ocupada cuando ya se recibió correctamente una respuesta de una petición generada por el servidor.
        /// </summary>
        public ManualResetEvent ReceiveDone = new ManualResetEvent(true);

        /// <summary>
        /// Puerto
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// Separate answer event for monitoring requests, so a monitoring call and an ordinary call
        /// can wait at the same time without releasing each other. It starts signaled, and
        /// SendRequest also uses it as the lock object that makes monitoring requests go one at a
        /// time.
        /// </summary>
        public ManualResetEvent ReceiveDone_monitoring = new ManualResetEvent(true);

        /// <summary>
        /// Administración de Configuraciones.
        /// </summary>
        public CLS_Configuration_BAL ConfigurationBal { get; set; }
        #endregion

        #region Métodos públicos.
        /// <summary>
        /// Iniciar ejecución del servidor.
        /// </summary>
        public void Start()
        {
            // Exceptions are logged and not rethrown, so a failed start leaves the caller unaware
            // and Server may be assigned without listening.
            try
            {
                Server = new CLS_Server();
                // The handler is attached before Start so that no connection accepted right after
                // listening begins is missed.
                Server.SocketAccepted += new EventHandler<CLS_Server.SocketAcceptedEventHandler>(Server_SocketAccepted);
                Server.Start(Port);
            }
            catch (Exception Ex)
            {
                Funciones.Log(Ex.Message, System.Diagnostics.EventLogEntryType.Error, 0);
            }
        }

        /// <summary>
        /// Detener ejecución del servidor.
        /// </summary>
        public void Stop()
        {
            try
            {
                if (Server != null)
                {
                    // A new delegate instance removes the handler because delegates compare equal
                    // by target and method.
                    Server.SocketAccepted -= new EventHandler<CLS_Server.SocketAcceptedEventHandler>(Server_SocketAccepted);
                    Server.Stop();
                }

                if (ConnectedClients != null && ConnectedClients.Count > 0)
                {
                    // Each close is wrapped on its own so one failing socket does not stop the
                    // others from closing before the list is cleared.
                    lock (ConnectedClients)
                    {
                        foreach (CLS_ConnectedClient ClientInfo in ConnectedClients)
                        {
                            try
                            {
                                if (ClientInfo.ClientSocket != null)
                                    ClientInfo.Close();
                            }
                            catch { }
                        }

                        ConnectedClients.Clear();
                    }
                }
            }
            catch (Exception Ex)
            {
                Funciones.Log(Ex.Message, System.Diagnostics.EventLogEntryType.Error, 0);
            }
        }

        /// <summary>
        /// Registrar aplicación en la base de datos.
        /// </summary>
        /// <param name="ConnClientInfo"></param>
        /// <param name="Data"></param>
        public void RegisterApplication(CLS_ConnectedClient ConnClientInfo, string Data)
        {
            try
            {
                // With the as cast, a payload of another shape yields null, and nothing is
                // registered.
                CLS_ServerZeroClient.Client_Info ClientInfo = CLS_Json.DeserializeObject(Data, typeof(CLS_ServerZeroClient.Client_Info)) as CLS_ServerZeroClient.Client_Info;

                if (ConnClientInfo != null && ClientInfo != null && ConnClientInfo != null)
                {
                    // Copying the identity onto the live connection is what lets FindClientById
                    // and FindClientByName locate this socket later; until then its Id is blank.
                    ConnClientInfo.Id = ClientInfo.Id;
                    ConnClientInfo.Module = ClientInfo.Module;
                    ConnClientInfo.Name = ClientInfo.Name;
                    ConnClientInfo.Description = ClientInfo.Description;

                    // The GUI connection keeps its identity on the socket but is neither saved as
                    // an application nor sent a monitoring status.
                    if (ClientInfo.Id != GeneralProperties.ServerZeroGUI_ID)
                    {
                        CLS_LorvavexApplication_Info App = new CLS_LorvavexApplication_Info();
                        App.Id = ClientInfo.Id;
                        App.Module = ClientInfo.Module;
                        App.Name = ClientInfo.Name;
                        App.Description = ClientInfo.Description;

                        bool IsNew;
                        // IsNew is true only when the save created the record, so the information
                        // log is written once per application and not on each reconnect.
                        CLS_LorvavexApplication_BAL.SaveApplication(App, out IsNew);

                        if (IsNew)
                        {
                            Funciones.Log(string.Format("Aplicación registrada: {0}({1})", App.Module, App.Name), System.Diagnostics.EventLogEntryType.Information, 0);
                        }

                        // Tells the freshly registered application whether it must monitor, based
                        // on the stored configuration for its Id.
                        SendMonitoringStatusToClient(ConnClientInfo);
                    }
                }
            }
            catch (Exception Ex)
            {
                Funciones.Log("RegisterApplication: " + Ex.Message, System.Diagnostics.EventLogEntryType.Error, 0);
            }
        }

        /// <summary>
        /// Procesar petición de los clientes.
        /// </summary>
        /// <param name="ConnClientInfo"></param>
        /// <param name="Data"></param>
        public void ClientRequest(CLS_ConnectedClient ConnClientInfo, string Data)
        {
            try
            {
                // A payload that does not deserialize leaves Request null, and the switch throws;
                // the exception lands in the catch and is only logged.
                CLS_ServerZeroClient.Request Request = CLS_Json.DeserializeObject(Data, typeof(CLS_ServerZeroClient.Request)) as CLS_ServerZeroClient.Request;

                switch (Request.ResquestType)
                {
                    case CLS_ServerZeroClient.eRequestType.Operation:
                        switch (Request.Id)
                        {
                            // For these two operations the request's Data holds the Id of the
                            // target application, so one client can switch another application's
                            // monitoring on or off.
                            case "SEND_MONITORING_STATUS":
                                if (!string.IsNullOrWhiteSpace(Data))
                                    SendMonitoringStatusToClient(Request.Data,true);
                                break;
                            case "SEND_NOT_MONITORING_STATUS":
                                if (!string.IsNullOrWhiteSpace(Data))
                                    SendMonitoringStatusToClient(Request.Data, false);
                                break;

                        }
                        break;
                    // HelloWorld and configuration requests are accepted but trigger no action and
                    // no reply.
                    case CLS_ServerZeroClient.eRequestType.HelloWorld:
                        break;
                    case CLS_ServerZeroClient.eRequestType.ConfiguraiconInfo:

                        break;
                }
            }
            catch (Exception Ex)
            {
                Funciones.Log("ClientRequest: " + Ex.Message, System.Diagnostics.EventLogEntryType.Error, 0);
            }
        }

        /// <summary>
        /// Procesar respuesta de los clientes.
        /// </summary>
        /// <param name="ConnClientInfo"></param>
        /// <param name="Data"></param>
        public void ClientResponse(CLS_ConnectedClient ConnClientInfo, string Data)
        {
            try
            {
                CLS_ServerZeroClient.Response Response = CLS_Json.DeserializeObject(Data, typeof(CLS_ServerZeroClient.Response)) as CLS_ServerZeroClient.Response;

                // The count check skips locking when nothing is pending, so a response that
                // arrives with no request waiting is dropped.
                if (ClientRequests != null && ClientRequests.Count > 0)
                {
                    // Under the lock that SendRequest holds to take its request out, so no signal
                    // comes for a request that has already given up waiting.
                    lock (ClientRequests)
                    {
                        // Matching uses the response's RequestId, which must equal the Id of the
                        // request the server sent; an unknown or late Id finds nothing and the
                        // answer is ignored.
                        RequestInfo RequestInfo = FindRequestInfo(Response.RequestId);

                        if (RequestInfo!=null)
                        {
                            // The response is stored before the event is set, so the thread woken
                            // in SendRequest always finds it on its entry.
                            RequestInfo.response = Response;
                            
                            // The flag saved with the request picks the event, keeping monitoring
                            // answers from releasing an ordinary wait and the reverse.
                            if (RequestInfo.FromMonitoring)
                                ReceiveDone_monitoring.Set();
                            else
                                ReceiveDone.Set();
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                Funciones.Log("ClientResponse: " + Ex.Message, System.Diagnostics.EventLogEntryType.Error, 0);
            }
        }

        /// <summary>
        /// Enviar mensaje a un cliente de forma asincrona.
        /// </summary>
        /// <param name="ClientId"></param>
        /// <param name="Message"></param>
        /// <returns>Retorna true cuando encontró la sesión del cliente, false cuando no.</returns>
        public bool Send(string ClientId, string Message)
        {
            try
            {
                // The message goes out as given, without the envelope, so the caller must pass an
                // already formatted string; true means handed to the connection, not delivered.
                CLS_ConnectedClient ConnClientInfo = FindClientById(ClientId);

                if (ConnClientInfo != null && ConnClientInfo.ClientSocket != null)
                {
                    ConnClientInfo.Send(Message);
                    return true;
                }

                return false;
            }
            catch (Exception Ex)
            {
                Funciones.Log(string.Format("CLS_SocketServer.Send: {0}", Ex.Message), System.Diagnostics.EventLogEntryType.Error, 0);
                return false;
            }
        }

        /// <summary>
        /// Enviar una solicitud asíncrona a la aplicación GUI.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public bool SendRequestToGUI(CLS_ServerZeroClient.Request request)
        {
            try
            {
                CLS_ConnectedClient ConnClientInfo = FindClientById(GeneralProperties.ServerZeroGUI_ID);

                if (ConnClientInfo != null && ConnClientInfo.ClientSocket != null)
                {
                    // Double serialization: the request becomes a JSON string inside Data, and the
                    // envelope is serialized around it, matching how Client_OnReceive unwraps
                    // messages.
                    string FinalMessage = CLS_Json.SerializeObject(new CLS_ServerZeroClient.MessageType() {
                        Type = CLS_ServerZeroClient.eMessageType.Request,
                        Data = CLS_Json.SerializeObject(request)
                    });

                    ConnClientInfo.Send(FinalMessage);
                    return true;
                }

                return false;
            }
            catch (Exception Ex)
            {
                Funciones.Log(string.Format("SendRequestToGUI: {0}", Ex.Message), System.Diagnostics.EventLogEntryType.Error, 0);
                return false;
            }
        }

        /// <summary>
        /// Enviar una respuesta asíncrona a la aplicación GUI desde el servidor.
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        public bool SendResponseToGUI(CLS_ServerZeroClient.Response response)
        {
            try
            {
                // Same lookup and envelope as SendRequestToGUI but typed as Response; returns
                // false without error when the GUI is not connected.
                CLS_ConnectedClient ConnClientInfo = FindClientById(GeneralProperties.ServerZeroGUI_ID);

                if (ConnClientInfo != null && ConnClientInfo.ClientSocket != null)
                {
                    string FinalMessage = CLS_Json.SerializeObject(new CLS_ServerZeroClient.MessageType()
                    {
                        Type = CLS_ServerZeroClient.eMessageType.Response,
                        Data = CLS_Json.SerializeObject(response)
                    });

                    ConnClientInfo.Send(FinalMessage);
                    return true;
                }

                return false;
            }
            catch (Exception Ex)
            {
                Funciones.Log(string.Format("SendResponseToGUI: {0}", Ex.Message), System.Diagnostics.EventLogEntryType.Error, 0);
                return false;
            }
        }
       
        /// <summary>
        /// Pushes the current list of connected applications to the GUI as an unsolicited response
        /// with a fixed Id.
        /// </summary>
        public void SendConnectedClientsToGUI()
        {
            try
            {
                // If called before Start, Server is null and the property access throws; the catch
                // logs it and nothing is sent.
                if (Server.Listening && ConnectedClients != null && GUIIsConnected())
                {
                    List<CLS_Client_Info> Aux = new List<CLS_Client_Info>();
                    
                    // A snapshot is built under the lock and sent after releasing it, so the
                    // network write does not hold up accepts and disconnects.
                    lock (ConnectedClients)
                    {
                        foreach (CLS_ConnectedClient Client in ConnectedClients)
                        {
                            // The GUI is left out of its own list; connections that have not
                            // registered yet are included with a blank Id.
                            if (Client.Id != GeneralProperties.ServerZeroGUI_ID)
                            {
                                CLS_Client_Info Ci = new CLS_Client_Info();
                                Ci.Id = Client.Id;
                                Ci.EndPoint = Client.EndPoint.ToString();
                                Aux.Add(Ci);
                            }
                        }
                    }

                    CLS_ServerZeroClient.Response Response = new CLS_ServerZeroClient.Response();
                    // No RequestId is set, so the GUI has to recognise this message by its fixed
                    // Id rather than by a request it sent.
                    Response.Id = "CONNECTED_CLIENTS";
                    Response.Data = CLS_Json.SerializeObject(Aux);

                    SendResponseToGUI(Response);
                }
            }
            catch (Exception Ex)
            {
                Funciones.Log(string.Format("SendConnectedClients: {0}", Ex.Message), System.Diagnostics.EventLogEntryType.Error, 0);
            }
        }

        /// <summary>
        /// Enviar una petición a una aplicación y esperar su respuesta.
        /// </summary>
        /// <param name="ClientId"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        public CLS_ServerZeroClient.Response SendRequest(string ClientId, CLS_ServerZeroClient.Request request, bool isMonitoring = false)
        {
            // Each kind has one event for its answer, so its requests go one at a time: a second
            // waits here until the first has its answer or gives up.
            Monitor.Enter(isMonitoring ? ReceiveDone_monitoring : ReceiveDone);
            // The try starts right after the monitor is taken so that the finally always releases
            // it, even when validation throws.
            try
            {
                //Limpiar flag de respuesta recibida.
                if (isMonitoring)
                    ReceiveDone_monitoring.Reset();
                else
                    ReceiveDone.Reset();

                if (string.IsNullOrWhiteSpace(ClientId))
                    throw new Exception("No se recibió el Id de la aplicación.");

                if (request == null)
                    throw new Exception("No se recibió la petición que será enviada a la aplicación.");

                CLS_ConnectedClient ConnClientInfo = FindClientById(ClientId);

                // An unknown or not yet registered Id returns a failure without sending anything;
                // the finally still runs and finds no entry to remove.
                if (ConnClientInfo == null)
                {
                    return new CLS_ServerZeroClient.Response()
                    {
                        OK = false,
                        Description = "No fue posible ponerse en contacto con la aplicación. Verifique que la aplicación se encuentre en ejecución y que el host remoto se encuentre conectado."
                    };
                }

                string FinalMessage = CLS_Json.SerializeObject(new CLS_ServerZeroClient.MessageType()
                {
                    Type = CLS_ServerZeroClient.eMessageType.Request,
                    Data = CLS_Json.SerializeObject(request)
                });

                // The entry is added before sending so that a very fast answer already has
                // something to match; added afterwards, the answer would be dropped and the wait
                // would time out.
                lock (ClientRequests)
                    ClientRequests.Add(new RequestInfo() { request = request, FromMonitoring = isMonitoring  });

                ConnClientInfo.Send(FinalMessage);

                bool Received;
                
                // 10000 ms is a ten second limit; after it the caller gets a failure response even
                // if the answer arrives a moment later.
                if (isMonitoring)
                    Received = ReceiveDone_monitoring.WaitOne(10000);
                else
                    Received = ReceiveDone.WaitOne(10000);


                if (!Received)
                {
                    return new CLS_ServerZeroClient.Response()
                    {
                        OK = false,
                        Description = "La aplicación tardó mucho en responder, verifique que siga funcionando correctamente."
                    };
                }

                // Looked up by request.Id, so two pending requests with the same Id would both
                // resolve to the first entry in the list.
                RequestInfo RequestInfo = FindRequestInfo(request.Id);

                if (RequestInfo != null)
                    return RequestInfo.response;
                else
                {
                    // Fallback for when no entry matches after the event fired, returned as a
                    // failure instead of null.
                    return new CLS_ServerZeroClient.Response()
                    {
                        OK = false,
                        Description = "La aplicación se encuentra en ejecución pero no devolvió una respuesta válida."
                    };
                }
            }
            catch (Exception Ex)
            {
                Funciones.Log(string.Format("CLS_SocketServer.Send: {0}", Ex.Message), System.Diagnostics.EventLogEntryType.Error, 0);

                // Errors, including the two validation exceptions above, come back as an OK =
                // false response carrying the message rather than propagating.
                return new CLS_ServerZeroClient.Response()
                {
                    OK = false,
                    Description = string.Format("Ocurrió un problema inesperado: {0}", Ex.Message)
                };
            }
            finally
            {
                // Removing the entry under the same lock ClientResponse uses means an answer that
                // comes after the timeout finds nothing to update.
                if (request != null)
                {
                    lock (ClientRequests)
                    {
                        RequestInfo RequestInfo = FindRequestInfo(request.Id);
                        if (RequestInfo != null)
                            ClientRequests.Remove(RequestInfo);
                    }
                }
                // The lock object is chosen with the same flag as in Monitor.Enter, so the monitor
                // taken at the start is the one released.
                Monitor.Exit(isMonitoring ? ReceiveDone_monitoring : ReceiveDone);
            }
        }

        /// <summary>
        /// Envia mensaje para informar a cada aplicación que debe iniciar sus procesos de monitoreo.
        /// </summary>
        /// <param name="ConnClientInfo"></param>
        public void SendMonitoringStatusToClient(CLS_ConnectedClient ConnClientInfo)
        {
            try
            {
                // With no configuration loaded, nothing is sent and nothing is logged.
                if (ConnClientInfo != null && ConfigurationBal != null && ConfigurationBal.Configuration != null)
                {
                    CLS_ServerZeroClient.MonitoringStatus status = new CLS_ServerZeroClient.MonitoringStatus();
                    // The flag comes from the stored configuration for this connection's
                    // registered Id, so it must run after RegisterApplication has copied the Id.
                    status.IsMonitoring = ConfigurationBal.ApplicationIsMonitoring(ConnClientInfo.Id);

                    CLS_ServerZeroClient.MessageType MsgType = new CLS_ServerZeroClient.MessageType();
                    MsgType.Type = CLS_ServerZeroClient.eMessageType.MonitoringStatus;
                    MsgType.Data = CLS_Json.SerializeObject(status);
                    // Envelope typed MonitoringStatus with the status serialized into Data, the
                    // same two-level format as the other messages.
                    ConnClientInfo.Send(CLS_Json.SerializeObject(MsgType));
                }

            }
            catch (Exception Ex)
            {
                Funciones.Log(string.Format("SendMonitoringStatusToClient: {0}", Ex.Message), System.Diagnostics.EventLogEntryType.Error, 0);
            }
        }

        /// <summary>
        /// Envia mensaje para informar a una aplicación si debe monitorear o no.
        /// </summary>
        /// <param name="ClientId"></param>
        /// <param name="IsMonitoring"></param>
        public void SendMonitoringStatusToClient(string ClientId, bool IsMonitoring)
        {
            try
            {
                // Unlike the other overload, the value is given by the caller instead of read from
                // configuration; an unknown Id sends nothing and logs nothing.
                CLS_ConnectedClient ConnClientInfo = FindClientById(ClientId);
                if (ConnClientInfo != null )
                {
                    
                    CLS_ServerZeroClient.MonitoringStatus status = new CLS_ServerZeroClient.MonitoringStatus();
                    status.IsMonitoring = IsMonitoring;

                    CLS_ServerZeroClient.MessageType MsgType = new CLS_ServerZeroClient.MessageType();
                    MsgType.Type = CLS_ServerZeroClient.eMessageType.MonitoringStatus;
                    MsgType.Data = CLS_Json.SerializeObject(status);
                    ConnClientInfo.Send(CLS_Json.SerializeObject(MsgType));
                }


            }
            catch (Exception Ex)
            {
                Funciones.Log(string.Format("SendMonitoringStatusToClient: {0}", Ex.Message), System.Diagnostics.EventLogEntryType.Error, 0);
            }
        }
        #endregion

        #region Métodos para encontrar Clientes.
        /// <summary>
        /// Obtener cliente por nombre.
        /// </summary>
        /// <param name="ClientName"></param>
        /// <returns></returns>
        public CLS_ConnectedClient FindClientByName(string ClientName)
        {
            // The count is checked before taking the lock and the search runs inside it; an empty
            // or blank name returns null.
            if (!string.IsNullOrWhiteSpace(ClientName) && ConnectedClients!=null && ConnectedClients.Count > 0)
            {
                lock (ConnectedClients)
                    return ConnectedClients.Find(Client => !string.IsNullOrWhiteSpace(Client.Name) && 
                                                            Client.Name.ToUpper().Trim() == ClientName.ToUpper().Trim());
            }
            return null;
        }

        /// <summary>
        /// Obtener cliente mediante su Id.
        /// </summary>
        /// <param name="ClientId"></param>
        /// <returns></returns>
        public CLS_ConnectedClient FindClientById(string ClientId)
        {
            // Exact, case-sensitive match on the registered Id; connections with a blank Id, which
            // have not registered yet, are never returned.
            if (!string.IsNullOrWhiteSpace(ClientId) && ConnectedClients != null && ConnectedClients.Count > 0)
            {
                lock (ConnectedClients)
                    return ConnectedClients.Find(Client => !string.IsNullOrWhiteSpace(Client.Id) &&
                                                            Client.Id == ClientId);
            }
            return null;
        }

        /// <summary>
        /// Verificar si la aplicación de ServerZeroGUI se encuentra en ejecución.
        /// </summary>
        /// <returns></returns>
        public bool GUIIsConnected()
        {
            // True as soon as a connection registered with the GUI Id exists, whether or not its
            // socket is still open.
            return FindClientById(GeneralProperties.ServerZeroGUI_ID) != null;
        }

        /// <summary>
        /// Obtener información de la petición según su identificador.
        /// </summary>
        /// <param name="RequestId"></param>
        /// <returns></returns>
        public RequestInfo FindRequestInfo(string RequestId)
        {
            // A null or blank RequestId matches nothing, because entries with a blank request Id
            // are skipped and the rest need equality.
            if (ClientRequests != null && ClientRequests.Count > 0)
            {
                lock (ClientRequests)
                    return ClientRequests.Find(x => x.request != null && !string.IsNullOrWhiteSpace(x.request.Id) &&
                                            x.request.Id == RequestId);
            }
            return null;
        }

        /// <summary>
        /// Información de la petición enviada.
        /// </summary>
        public class RequestInfo
        {
            /// <summary>
            /// The request as sent; its Id is the key that ClientResponse and SendRequest look up.
            /// </summary>
            public CLS_ServerZeroClient.Request request { get; set; }
            /// <summary>
            /// Null until ClientResponse stores the matching answer.
            /// </summary>
            public CLS_ServerZeroClient.Response response { get; set; }
            /// <summary>
            /// Chooses which of the two answer events ClientResponse sets for this request.
            /// </summary>
            public bool FromMonitoring { get; set; }
        }
        #endregion

        #region Eventos del Servidor.
        /// <summary>
        /// Socket aceptado. Crear conexión con el cliente.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Server_SocketAccepted(object sender, CLS_Server.SocketAcceptedEventHandler e)
        {
            try
            {
                // Each accepted socket gets its own connection object; it has no Id until the
                // client sends a RegisterApp message.
                CLS_ConnectedClient ConnClientInfo = new CLS_ConnectedClient(e.AcceptedClient);

                // A socket already closed by the time it is wrapped is dropped with no handlers
                // attached and never enters the list.
                if (ConnClientInfo.ClientSocket.Connected)
                {
                    //Suscribirse a los eventos del cliente.
                    ConnClientInfo.OnReceive += new CLS_ConnectedClient.ClientReceiveHandler(Client_OnReceive);
                    // Handlers are attached before the connection is listed, so a registration
                    // received in between still updates the same object.
                    ConnClientInfo.OnDisconnected += new CLS_ConnectedClient.ClientDisconnectHandler(Client_OnDisconnected);
                    lock (ConnectedClients)
                        ConnectedClients.Add(ConnClientInfo);
                }
            }
            catch (Exception Ex)
            {
                Funciones.Log("Server_SocketAccepted: " + Ex.Message, System.Diagnostics.EventLogEntryType.Error, 0);
            }
        }

        /// <summary>
        /// Cliente desconectado.
        /// </summary>
        /// <param name="sender"></param>
        private void Client_OnDisconnected(CLS_ConnectedClient sender)
        {
            try
            {
                lock (ConnectedClients)
                {
                    // Matched by SocketId rather than by Id, because a client may disconnect
                    // before it ever registered and would have no Id.
                    CLS_ConnectedClient ConnClientInfo = ConnectedClients.Find(x => x.SocketId == sender.SocketId);
                    if (ConnClientInfo != null)
                        ConnectedClients.Remove(ConnClientInfo);
                }
            }
            catch (Exception Ex)
            {
                Funciones.Log("Client_OnDisconnected: " + Ex.Message, System.Diagnostics.EventLogEntryType.Error, 0);
            }
        }

        /// <summary>
        /// Procesar datos recibidos.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ReceivedMessage"></param>
        private void Client_OnReceive(CLS_ConnectedClient sender, string ReceivedMessage)
        {
            try
            {
                // An unparseable message leaves MessageType null, and the switch throws; the catch
                // logs it and the connection stays open.
                CLS_ServerZeroClient.MessageType MessageType = CLS_Json.DeserializeObject(ReceivedMessage, typeof(CLS_ServerZeroClient.MessageType)) as CLS_ServerZeroClient.MessageType;

                // Only registration, request and response envelopes are handled; any other type,
                // such as MonitoringStatus, is ignored.
                switch (MessageType.Type)
                {
                    case CLS_ServerZeroClient.eMessageType.RegisterApp:
                        // Each handler receives the inner Data string and deserializes it to its
                        // own type.
                        RegisterApplication(sender, MessageType.Data);
                        break;

                    case CLS_ServerZeroClient.eMessageType.Request:
                        ClientRequest(sender, MessageType.Data);
                        break;


                    case CLS_ServerZeroClient.eMessageType.Response:
                        ClientResponse(sender, MessageType.Data);
                        break;
                }
            }
            catch (Exception Ex)
            {
                Funciones.Log("Client_Received: " + Ex.Message, System.Diagnostics.EventLogEntryType.Error, 0);
            }
        }
        #endregion
    }
}
