/*
 * Runs a complete Service in each test and drives it the way outside programs do. xUnit builds a
 * new instance for each test, so every test gets a fresh service, and Dispose stops it. The tests
 * check the start and stop lines in the daily LOG file and the event-log folder. They check that
 * saving general configuration moves the listener's port and turns the service's monitoring client
 * on and off. They also check the socket protocol: an application registers with newline-ended
 * JSON and receives MonitoringStatus messages, and the GUI client receives client lists and
 * requests. The service reacts asynchronously, so the checks poll with TestEnv.WaitFor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using LORVAVEX.PROCNASA.BusinessLayer;
using ServerZeroCore;
using ServerZeroCore.BusinessLayer;
using ServerZeroCore.EntityObjects;
using Xunit;
using static ServerZeroCore.Global.Enumeradores;

namespace ServerZero.Tests
{
    /// <summary>The service's jobs: start and stop, the socket server, the monitoring client.</summary>
    public class ServiceTests : IDisposable
    {
        /// <summary>
        /// Created with the test class instance, so the service is already running when each test
        /// starts.
        /// </summary>
        private readonly Service service = new Service();

        private CLS_Configuration_BAL configuration => service.Configuration;

        private int port => service.Port;

        public void Dispose()
        {
            service.Dispose();
        }

        private static string TodaysLog()
        {
            // One log file per day, named yyyyMMdd.txt under LOG. Tests that need only new lines
            // take Substring from the length read earlier.
            return File.ReadAllText(Path.Combine(TestEnv.Base, "LOG", DateTime.Now.ToString("yyyyMMdd") + ".txt"));
        }

        private static string EventLog()
        {
            // All .log files in every subfolder are joined, so a test can search every event entry
            // at once.
            return string.Join("\n", Directory.GetFiles(TestEnv.EventLogFolder, "*.log", SearchOption.AllDirectories).Select(File.ReadAllText));
        }

        /// <summary>An application connected as the maker's library connects, reading the server's messages one a line.</summary>
        internal sealed class RawApp : IDisposable
        {
            private readonly TcpClient tcp = new TcpClient();

            private readonly StreamReader reader;

            /// <summary>
            /// Connecting also registers the application: the RegisterApp message goes out before
            /// the constructor returns, so the server knows id from the start.
            /// </summary>
            public RawApp(int port, string id)
            {
                tcp.Connect("127.0.0.1", port);
                reader = new StreamReader(tcp.GetStream());
                Send(CLS_ServerZeroClient.eMessageType.RegisterApp, new CLS_ServerZeroClient.Client_Info { Id = id, Module = "Ventas", Name = "Caja", Description = "Punto de venta" });
            }

            public void Send(CLS_ServerZeroClient.eMessageType type, object data)
            {
                // The payload is serialized twice: MessageType.Data holds the payload's JSON as a
                // string, and the whole message ends with "\n" in UTF-8, one message per line.
                byte[] line = System.Text.Encoding.UTF8.GetBytes(CLS_Json.SerializeObject(new CLS_ServerZeroClient.MessageType { Type = type, Data = CLS_Json.SerializeObject(data) }) + "\n");
                tcp.GetStream().Write(line, 0, line.Length);
            }

            public bool ReadMonitoringStatus()
            {
                // A read that waits more than 10 s fails instead of hanging the test.
                tcp.ReceiveTimeout = 10000;
                // Each call consumes exactly one line, so status messages are read in the order
                // the server sent them.
                CLS_ServerZeroClient.MessageType message = (CLS_ServerZeroClient.MessageType)CLS_Json.DeserializeObject(reader.ReadLine(), typeof(CLS_ServerZeroClient.MessageType));
                Assert.Equal(CLS_ServerZeroClient.eMessageType.MonitoringStatus, message.Type);
                // Data is decoded a second time, matching the nested encoding used in Send.
                return ((CLS_ServerZeroClient.MonitoringStatus)CLS_Json.DeserializeObject(message.Data, typeof(CLS_ServerZeroClient.MonitoringStatus))).IsMonitoring;
            }

            public void Dispose()
            {
                tcp.Close();
            }
        }

        [Fact]
        public void StartsLogsMovesItsListenerWithServicePortAndStops()
        {
            // The start message is written both to the daily log and to the event log.
            Assert.Contains("Inicia servicio de ServerZero.", TodaysLog());
            Assert.Contains("Inicia servicio de ServerZero.", EventLog());

            int newPort = TestEnv.FreePort();
            // Saving a new ServicePort is enough. The service moves its listener on its own, so
            // the test waits for the new port and then checks that the old one is closed.
            configuration.SaveGeneralConfig(new CLS_GeneralConfig_Info { ServicePort = newPort });
            Assert.True(TestEnv.WaitFor(() => TestEnv.CanConnect(newPort)));
            Assert.False(TestEnv.CanConnect(port));

            // A port that is busy when the listener moves to it is taken once it is free.
            int busyPort = TestEnv.FreePort();
            // Holds busyPort so that the service's attempt to bind it fails.
            TcpListener holder = new TcpListener(System.Net.IPAddress.Any, busyPort);
            holder.Start();
            string logBefore = TodaysLog();
            configuration.SaveGeneralConfig(new CLS_GeneralConfig_Info { ServicePort = busyPort });
            // Only text logged after the save counts, so an older bind error cannot satisfy the
            // check.
            Assert.True(TestEnv.WaitFor(() => TodaysLog().Substring(logBefore.Length).Contains("Address already in use")));
            holder.Stop();
            // Once the holder releases the port, the listener takes it without another
            // configuration save.
            Assert.True(TestEnv.WaitFor(() => TestEnv.CanConnect(busyPort)));

            service.Dispose();
            Assert.Contains("El servicio de ServerZero se ha detenido.", TodaysLog());
            // Disposing stops the listener on the port it last moved to.
            Assert.False(TestEnv.CanConnect(busyPort));
        }

        [Fact]
        public void RegistersApplicationsSendsTheirStatusAndListsThemToTheGui()
        {
            string appId = Guid.NewGuid().ToString();
            // A monitoring task and its schedule for appId are saved before the app connects.
            string task = configuration.SaveTask(new CLS_Task_Info { TaskType = eTipoTarea.MONITOREAR_APLICACION, TaskDescription = "Caja", AppId = appId });
            configuration.SaveScheduledTask(new CLS_ScheduledTask_Info { TaskKey = task, Periodicity = ePeriodicidad.MONITOREO });
            // The service reloads its configuration every second.
            System.Threading.Thread.Sleep(2000);

            List<CLS_Client_Info> listed = null;
            // The GUI client connects with GeneralProperties.ServerZeroGUI_ID, the id this test
            // gives the GUI.
            CLS_ServerZeroClient gui = new CLS_ServerZeroClient(new CLS_ServerZeroClient.Client_Info { Id = GeneralProperties.ServerZeroGUI_ID, Module = "ServerZero", Name = "ServerZero" });
            gui.OnResponse += (sender, response) =>
            {
                // Only the CONNECTED_CLIENTS response is decoded, as the list of connected
                // clients.
                if (response.Id == "CONNECTED_CLIENTS") listed = (List<CLS_Client_Info>)CLS_Json.DeserializeObject(response.Data, typeof(List<CLS_Client_Info>));
            };
            using (RawApp app = new RawApp(port, appId))
            {
                // The first line the registered application receives is a MonitoringStatus saying
                // it is monitored.
                Assert.True(app.ReadMonitoringStatus());
                CLS_LorvavexApplication_Info registered = CLS_LorvavexApplication_BAL.GetLorvavexApplication(appId);
                // The module, name and description sent at registration are stored for the
                // application.
                Assert.Equal(new[] { "Ventas", "Caja", "Punto de venta" }, new[] { registered.Module, registered.Name, registered.Description });

                CLS_ServerZeroClient.Request toGui = null;
                // Subscribed before Connect, so no request sent right after connecting is missed.
                gui.OnResquest += (sender, request) => toGui = request;
                gui.Connect("127.0.0.1", port, 500);
                try
                {
                    Assert.True(TestEnv.WaitFor(() => listed != null && listed.Any(x => x.Id == appId)));
                    // A request to the GUI reaches it as a request.
                    CLS_ServerZeroClient.Request hello = new CLS_ServerZeroClient.Request { ResquestType = CLS_ServerZeroClient.eRequestType.HelloWorld };
                    Assert.True(service.Server.SendRequestToGUI(hello));
                    // Matched by Id, so it is the same request that reached the GUI and not some
                    // other one.
                    Assert.True(TestEnv.WaitFor(() => toGui != null && toGui.Id == hello.Id));

                    // Connections that come and go while the clients are looked up and listed leave both whole.
                    string logBefore = TodaysLog();
                    DateTime until = DateTime.Now.AddSeconds(2);
                    // A second thread opens and closes connections for two seconds, while the loop
                    // below lists and looks up clients over the same period.
                    System.Threading.Thread churn = new System.Threading.Thread(() => { while (DateTime.Now < until) using (new TcpClient("127.0.0.1", port)) { } });
                    churn.Start();
                    while (DateTime.Now < until)
                    {
                        service.Server.SendConnectedClientsToGUI();
                        // The registered application stays findable throughout the churn.
                        Assert.NotNull(service.Server.FindClientById(appId));
                    }
                    // Waits up to 30 s for the churn thread, so that its connections are not still
                    // open when the log is read.
                    Assert.True(churn.Join(30000), "Las conexiones no terminaron en 30 s");
                    // No line with this prefix may appear in the log written during the churn.
                    Assert.DoesNotContain("SendConnectedClients:", TodaysLog().Substring(logBefore.Length));
                    // Each GUI operation makes the server send the application one
                    // MonitoringStatus line, read here in order: first off, then on.
                    gui.SendRequest(new CLS_ServerZeroClient.Request { Id = "SEND_NOT_MONITORING_STATUS", ResquestType = CLS_ServerZeroClient.eRequestType.Operation, Data = appId });
                    Assert.False(app.ReadMonitoringStatus());
                    gui.SendRequest(new CLS_ServerZeroClient.Request { Id = "SEND_MONITORING_STATUS", ResquestType = CLS_ServerZeroClient.eRequestType.Operation, Data = appId });
                    Assert.True(app.ReadMonitoringStatus());
                }
                finally
                {
                    gui.Disconnect();
                }
            }
        }

        [Fact]
        public void MonitoringClientRegistersWithTheMonitorAndAnswersItsCheck()
        {
            // A second configuration and server play the monitor that the service will connect to
            // as a client.
            CLS_Configuration_BAL monitorConfiguration = TestEnv.NewConfiguration();
            CLS_SocketServer monitor = TestEnv.StartServer(monitorConfiguration);
            try
            {
                // ServicePort is kept at the current port, so the listener does not move.
                // IsMonitorable, with host and port, makes the service connect to the monitor and
                // register as ServerZeroService_ID.
                configuration.SaveGeneralConfig(new CLS_GeneralConfig_Info { ServicePort = port, IsMonitorable = true, ClientHostName = "127.0.0.1", ClientPort = monitor.Port });
                Assert.True(TestEnv.WaitFor(() => monitor.FindClientById(GeneralProperties.ServerZeroService_ID) != null));

                // Two checks at once each get their own answer.
                CLS_ServerZeroClient.Response[] responses = new CLS_ServerZeroClient.Response[2];
                // Each thread writes only its own slot of responses, so the two answers cannot
                // overwrite each other.
                System.Threading.Thread[] checks = Enumerable.Range(0, 2).Select(i => new System.Threading.Thread(() => responses[i] = monitor.SendRequest(GeneralProperties.ServerZeroService_ID, new CLS_ServerZeroClient.Request { ResquestType = CLS_ServerZeroClient.eRequestType.CheckModuleIsRunning }))).ToArray();
                foreach (System.Threading.Thread check in checks) check.Start();
                Assert.All(checks, check => Assert.True(check.Join(30000), "La consulta no terminó en 30 s"));
                // A response's Description serves as the failure message when it is not OK.
                Assert.All(responses, response => Assert.True(response != null && response.OK, response?.Description));

                configuration.SaveGeneralConfig(new CLS_GeneralConfig_Info { ServicePort = port, IsMonitorable = false });
                // Turning IsMonitorable off removes the service from the monitor's clients.
                Assert.True(TestEnv.WaitFor(() => monitor.FindClientById(GeneralProperties.ServerZeroService_ID) == null));
            }
            finally
            {
                monitor.Stop();
            }
        }
    }
}
