/*
 * Runs a Windows service that, once started, reloads its configuration every second and drives
 * four steps in order: keeping the socket server listening on the configured port, connecting or
 * disconnecting the socket client, and running the monitoring and executing tasks through
 * CLS_Monitor_BAL. OnStart creates the Server and Client objects that every step shares. Each step
 * has its own busy flag, checked and set under StepsLock, so an overlapping tick skips only the
 * steps still running. OnStop stops the timer, blocks new server and client steps, waits for
 * running ones, then shuts both down.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceProcess;
using System.Timers;
using ServerZeroCore;
using ServerZeroCore.BusinessLayer;
using ServerZeroCore.EntityObjects;
using ServerZeroCore.Global;

namespace ServerZeroService
{
    internal class ServerZero : ServiceBase
    {
        /// <summary>
        /// Created in OnStart; StartAsServer sets its port and configuration each tick, and both
        /// monitor steps are given this same instance.
        /// </summary>
        private CLS_SocketServer Server;

        /// <summary>
        /// Created in OnStart; ConnectAsClient changes its host and port only when the
        /// configuration differs from them.
        /// </summary>
        private CLS_SocketClient Client;

        private Timer ProcessTimer;

        /// <summary>
        /// True while MonitoringTasks runs; set under StepsLock and cleared in its finally block.
        /// </summary>
        private bool bMonitoringTask;

        /// <summary>
        /// True while ExecutingTasks runs; set under StepsLock and cleared in its finally block.
        /// </summary>
        private bool bExecutingTask;

        private bool bConnectingAsClient;

        private bool bStartingServer;

        /// <summary>
        /// Set by OnStop: the server and client steps start no more.
        /// </summary>
        private bool bStopped;

        /// <summary>
        /// Taken to check and set the b* flags, so two ticks never both take the same step.
        /// </summary>
        private readonly object StepsLock = new object();

        private IContainer components;

        public ServerZero()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs the same start logic outside the service control manager; OnStart does not read its
        /// arguments, so null is fine.
        /// </summary>
        public void OnDebug()
        {
            OnStart(null);
        }

        protected override void OnStart(string[] args)
        {
            try
            {
#region <<--- Cargar parámetros de inicialización -->>
                Funciones.Log("Inicia servicio de ServerZero.",EventLogEntryType.Information,0);
#endregion

#region <<--- Configuraciones globales -->>
                Server = new CLS_SocketServer();
                Client = new CLS_SocketClient();
                bStopped = false;
#endregion
                
#region <<--- Iniciar timer para el proceso -->>
                // Elapsed fires on thread-pool threads, so a new tick can begin while an earlier
                // one is still running; the b* flags (under StepsLock) skip any step that is still
                // in progress.
                ProcessTimer               = new Timer();
                ProcessTimer.Interval      = 1000;
                ProcessTimer.Elapsed       += ProcessTimer_Elapsed;
                ProcessTimer.Enabled       = true;
                ProcessTimer.Start();
#endregion
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the start call still returns
                // normally.
                Funciones.Log(string.Format("ServiceOnStart: {0} ", ex.Message),EventLogEntryType.Error,0);
            }
        }

        protected override void OnStop()
        {
            try
            {
                Funciones.Log("El servicio de ServerZero se ha detenido.",EventLogEntryType.Warning,0);
                // The timer stops first so a new tick cannot restart the server or reconnect the
                // client after they are shut down; a server or client step still running ends
                // before they are.
                ProcessTimer.Stop();
                lock (StepsLock) bStopped = true;
                // Because bStopped is set under the same lock, no new server or client step can
                // set its flag afterwards, so once both flags read false they stay false; the wait
                // has no timeout.
                System.Threading.SpinWait.SpinUntil(() => { lock (StepsLock) return !bStartingServer && !bConnectingAsClient; });
                Server.Stop();
                Client.Disconnect();
            }
            catch (Exception ex)
            {
                Funciones.Log(string.Format("ServiceOnStop: {0} ", ex.Message),EventLogEntryType.Error,0);
            }
        }

        /// <summary>
        /// The same configuration object from a single load is passed to all four steps of a tick.
        /// </summary>
        private void ProcessTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            CLS_Configuration_BAL configurationBal = LoadConfiguration();
            StartAsServer(configurationBal);
            ConnectAsClient(configurationBal);
            MonitoringTasks(configurationBal);
            ExecutingTasks(configurationBal);
        }

        /// <summary>
        /// A new configuration object is built on every tick; if construction throws, null is
        /// returned, which makes StartAsServer fall back to the default port and the other three
        /// steps return at once.
        /// </summary>
        private CLS_Configuration_BAL LoadConfiguration()
        {
            try
            {
                return new CLS_Configuration_BAL();
            }
            catch 
            {
                return null;
            }
        }

        private void StartAsServer(CLS_Configuration_BAL ConfigurationBal)
        {
            // The check and the set happen in one lock, so two ticks cannot both enter; bStopped
            // keeps the server from restarting after OnStop.
            lock (StepsLock) { if (bStopped || bStartingServer) return; bStartingServer = true; }
            
            try
            {
                // The port is derived from the configuration: with a configured ServicePort of
                // 8080 the port becomes 8080, while a port of -1 or 70000, missing configuration,
                // or a load error keeps the default.
                int port = GeneralProperties.DefaultPort;
                try
                {
                    if (ConfigurationBal != null && ConfigurationBal.Configuration != null)
                    {
                        Server.ConfigurationBal     = ConfigurationBal;
                        CLS_GeneralConfig_Info info = ConfigurationBal.GetEntityGeneralConfig();
                        if (info != null && (info.ServicePort >= 0 && info.ServicePort <= 65535))
                        {
                            port = info.ServicePort;
                        }
                    }
                }
                catch (Exception loadingError)
                {
                    Funciones.Log(string.Format("LoadingServerPort: {0}", loadingError.Message),EventLogEntryType.Error,0);
                }

                // The listener is restarted when the port changes, or when it is not listening (a
                // start that failed, e.g. on a busy port, is tried again the next tick).
                if (Server.Port != port || Server.Server?.Listening != true)
                {
                    Server.Port  = port;
                    Server.Stop();
                    Server.Start();
                }

                // Runs on every tick, whether or not the listener was restarted.
                Server.SendConnectedClientsToGUI();
            }
            catch (Exception ex)
            {
                Funciones.Log(string.Format("StartAsServer: {0}", ex.Message),EventLogEntryType.Error,0);
            } 
            finally
            {
                bStartingServer = false;
            }
        }
        
        private void ConnectAsClient(CLS_Configuration_BAL ConfigurationBal)
        {
            lock (StepsLock) { if (bStopped || bConnectingAsClient) return; bConnectingAsClient = true; }

            try
            {
                // Returning inside the try still runs the finally block, so the busy flag is
                // cleared.
                if (ConfigurationBal == null || ConfigurationBal.Configuration == null) return;
                CLS_GeneralConfig_Info info = ConfigurationBal.GetEntityGeneralConfig();
                if (info != null && info.IsMonitorable)
                {
#region <<--- Conectar -->>
                    // Null or blank host names are turned into empty strings so the Trim and
                    // ToUpper comparison below cannot hit null.
                    if (info.ClientHostName == null || info.ClientHostName.Trim() == string.Empty) info.ClientHostName = string.Empty;
                    if (Client.HostName == null || Client.HostName.Trim() == string.Empty) Client.HostName             = string.Empty;
                    // The host comparison ignores case and surrounding spaces: "srv " and "SRV"
                    // count as equal, so no reconnect happens. If the stored host is empty and the
                    // configured host is "srv" on port 5000, the client disconnects, takes "srv"
                    // and 5000, and connects.
                    if (Client.HostName.Trim().ToUpper() != info.ClientHostName.Trim().ToUpper() || Client.Port != info.ClientPort)
                    {
                        Client.Disconnect();
                        Client.HostName = info.ClientHostName.Trim();
                        Client.Port     = info.ClientPort;
                        Client.Connect();
                    }
#endregion
                }
                else
                {
#region <<--- Desconectar -->>
                    if (Client.IsConnected)
                        Client.Disconnect();
                    // Resetting the port means that, once monitoring is turned back on, the port
                    // comparison above sees a change and reconnects, unless the configured port is
                    // itself -1.
                    Client.Port = -1;
#endregion
                }
            }
            catch (Exception ex)
            {
                Funciones.Log(string.Format("ConnectAsClient: {0}", ex.Message),EventLogEntryType.Error,0);
            }
            finally
            {
                bConnectingAsClient = false;
            }
        }
        
        private void MonitoringTasks(CLS_Configuration_BAL ConfigurationBal)
        {
            lock (StepsLock) { if (bMonitoringTask) return; bMonitoringTask = true; }

            try
            {
                if (ConfigurationBal == null || ConfigurationBal.Configuration == null) return;
                // A separate monitor object is built for each run and is handed the shared Server.
                CLS_Monitor_BAL monitorBal = new CLS_Monitor_BAL(ConfigurationBal);
                monitorBal.Server          = Server;
                monitorBal.MonitoringTasks();
                monitorBal.ConfigurationBal.Configuration.Dispose();
            }
            catch (Exception ex)
            {
                Funciones.Log(string.Format("Monitoreo: {0} ", ex.Message),EventLogEntryType.Error,0);
            }
            finally
            {
                bMonitoringTask = false;
            }
        }

        private void ExecutingTasks(CLS_Configuration_BAL ConfigurationBal)
        {
            lock (StepsLock) { if (bExecutingTask) return; bExecutingTask = true; }

            try
            {
                if (ConfigurationBal == null || ConfigurationBal.Configuration == null) return;
                // Same pattern as the monitoring step, but it calls ExecutingTasks and uses its
                // own busy flag.
                CLS_Monitor_BAL monitorBal = new CLS_Monitor_BAL(ConfigurationBal);
                monitorBal.Server          = Server;
                monitorBal.ExecutingTasks();
                monitorBal.ConfigurationBal.Configuration.Dispose();
            }
            catch (Exception ex)
            {
                Funciones.Log(string.Format("Ejecución: {0} ", ex.Message),EventLogEntryType.Error,0);
            }
            finally
            {
                bExecutingTask = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Turning AutoLog off stops ServiceBase from writing its own start and stop event-log
        /// entries; the service logs through Funciones.Log instead.
        /// </summary>
        private void InitializeComponent()
        {
            AutoLog = false;
            ServiceName = "ServerZero";
        }
    }
}
