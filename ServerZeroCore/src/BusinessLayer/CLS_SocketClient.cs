/*
 * Connects the service as a client of a ServerZero monitoring server and answers its liveness
 * checks. The constructor fills in the service's identity and attaches two event handlers; callers
 * set HostName and Port, then call Connect. IsConnected follows the connection events, and
 * Disconnect also clears it directly.
 */
using LORVAVEX.PROCNASA.BusinessLayer;
using ServerZeroCore.Global;
using ServerZeroCore.Properties;
using System;
using System.Diagnostics;

namespace ServerZeroCore.BusinessLayer
{
    public class CLS_SocketClient
    {
        /// <summary>
        /// The one monitoring client, created and wired in the constructor and used by Connect,
        /// Disconnect and the request handler.
        /// </summary>
        private CLS_ServerZeroClient client;
        public bool IsConnected { get; private set; } = false;

        public int Port { get; set; } = 0;

        public string HostName { get; set; } = string.Empty;

        public CLS_SocketClient()
        {
            // CREAR CLIENTE //
            CLS_ServerZeroClient.Client_Info Info = new CLS_ServerZeroClient.Client_Info();
            Info.Id = GeneralProperties.ServerZeroService_ID;
            Info.Module = Resources.AssemblyName;
            Info.Name = "ServerZeroService";
            Info.Description = Resources.AssemblyDescription;

            // INICIALIZAR CLIENTE //
            client = new CLS_ServerZeroClient(Info);
            // The handlers are attached once here, so a later Connect after Disconnect still
            // reports through them.
            client.OnServerZeroConnection += new CLS_ServerZeroClient.ServerConnectionHandler(Client_OnServerZeroConnection);
            client.OnResquest += new CLS_ServerZeroClient.ServerZeroRequestHandler(Client_OnResquest);
        }

        public void Connect()
        {
            // Uses whatever HostName and Port hold at call time; if neither was set, an empty host
            // and port 0 are passed.
            client.Connect(HostName, Port, 1000);
        }

        public void Disconnect()
        {
            client.Disconnect();
            // Cleared here as well as in the connection handler, so IsConnected reads false as
            // soon as Disconnect returns.
            IsConnected = false;
        }

        #region Monitoreo

        private void Client_OnServerZeroConnection(CLS_ServerZeroClient.ConnectionStatus e)
        {
            IsConnected = e.IsConnected;

            // Conectado
            if (e.IsConnected)
            {
                Funciones.Log("Conectado para monitoreo.", EventLogEntryType.Information, 0);
            }
            // Desconectado
            else
            {
                Funciones.Log("Desconectado de monitoreo.", EventLogEntryType.Warning, 0);
            }
        }

        /// <summary>
        /// Responde a las solicitudes del servidor de monitoreo
        /// </summary>
        /// <param name="sender">Cliente que recibió la solicitud</param>
        /// <param name="e">Solicitud recibida</param>
        private void Client_OnResquest(CLS_ServerZeroClient sender, CLS_ServerZeroClient.Request e)
        {
            try
            {
                CLS_ServerZeroClient.Response Resp = new CLS_ServerZeroClient.Response(e.Id);
                // Only CheckModuleIsRunning is answered; any other request type gets no response.
                // The response is built with the request's Id.
                if (e.ResquestType == CLS_ServerZeroClient.eRequestType.CheckModuleIsRunning)
                {
                    Resp.OK = true;
                    Resp.Description = "El servicio de ServerZero se encuentra en ejecución";
                    client.SendResponse(Resp);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged at Information level and not rethrown, so a failed reply does
                // not reach the client's event source.
                Funciones.Log(string.Format("Monitoreo_OnRequest: {0}", ex.Message), EventLogEntryType.Information, 0);
            }
        }

        #endregion
    }
}
