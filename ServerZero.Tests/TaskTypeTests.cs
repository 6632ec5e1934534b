using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Microsoft.CSharp;
using ServerZeroCore;
using ServerZeroCore.BusinessLayer;
using ServerZeroCore.EntityObjects;
using Xunit;
using static ServerZeroCore.Global.Enumeradores;

namespace ServerZero.Tests
{
    /// <summary>Each task type, scheduled once and run by CLS_Monitor_BAL as the service runs it, against a real peer or a stand-in.</summary>
    public class TaskTypeTests : IDisposable
    {
        /// <summary>
        /// Initialized before the constructor body runs, so the server starts against this
        /// configuration.
        /// </summary>
        private readonly CLS_Configuration_BAL configuration = TestEnv.NewConfiguration();

        private readonly CLS_SocketServer server;

        public TaskTypeTests()
        {
            server = TestEnv.StartServer(configuration);
        }

        public void Dispose()
        {
            server.Stop();
        }

        /// <summary>Saves the task, schedules it once and runs it; returns the scheduled run's bitácora line.</summary>
        private CLS_Bitacora_Info Run(CLS_Task_Info task)
        {
            string scheduled = TestEnv.ScheduleOnce(configuration, TestEnv.SaveTask(configuration, task));
            // Single requires exactly one PROGRAMADO line, so each call makes its own schedule.
            return TestEnv.RunDue(configuration, server, scheduled).Single(x => x.ExecutingMode == "PROGRAMADO");
        }

        [Fact]
        public void ExecuteApplicationInBackgroundStartsTheProgram()
        {
            string file = TestEnv.TempFile("creado.txt");
            // BackgroundApp true runs the program directly, so the file exists as soon as the run
            // returns.
            CLS_Bitacora_Info run = Run(new CLS_Task_Info { TaskType = eTipoTarea.EJECUTAR_APLICACION, Path = "/usr/bin/touch", Parameters = file, BackgroundApp = true });
            Assert.Equal("APLICACION_EJECUTADA_CORRECTAMENTE", run.Status);
            Assert.True(File.Exists(file));
        }

        [Fact]
        public void ExecuteApplicationThroughTheScheduledTaskQueuesItForServerZeroExec()
        {
            string queue = Path.Combine(TestEnv.Base, "TEMP", "APPEXEC");
            // Emptied first, so the final check shows that this run's queued .szt file was
            // consumed.
            if (Directory.Exists(queue)) Directory.Delete(queue, true);
            string file = TestEnv.TempFile("creado.txt");
            CLS_Bitacora_Info run = Run(new CLS_Task_Info { TaskType = eTipoTarea.EJECUTAR_APLICACION, Path = "/usr/bin/touch", Parameters = file, BackgroundApp = false });

            // The run already reports success once the program is queued, before it has actually
            // run.
            Assert.Equal("APLICACION_EJECUTADA_CORRECTAMENTE", run.Status);
            Assert.True(CLS_WinTaskScheduler.ServerZeroTaskExists());
            // The event written with InstanceID 1000 names the queued program's argument, the
            // file.
            Assert.Contains(Directory.GetFiles(TestEnv.EventLogFolder, "*.log", SearchOption.AllDirectories).Select(File.ReadAllText), x => x.Contains("InstanceID: 1000") && x.Contains(file));
            // Event 1000 starts the scheduled task, "ServerZero.exe EXEC", which runs the queued program.
            Assert.True(TestEnv.WaitFor(() => File.Exists(file), 30000));
            Assert.Empty(Directory.GetFiles(queue, "*.szt"));
        }

        [Fact]
        public void TaskListRunsEachMemberUnderTheListsExecutionKey()
        {
            // Each member touches its own file, so the two files prove that both members ran.
            string first = TestEnv.TempFile("uno.txt");
            string second = TestEnv.TempFile("dos.txt");
            List<CLS_Task_Info.CLS_TaskList_Info> members = new[] { first, second }
                .Select(file => new CLS_Task_Info.CLS_TaskList_Info { TaskKey = TestEnv.SaveTask(configuration, new CLS_Task_Info { TaskType = eTipoTarea.EJECUTAR_APLICACION, Path = "/usr/bin/touch", Parameters = file, BackgroundApp = true }) })
                .ToList();
            string scheduled = TestEnv.ScheduleOnce(configuration, TestEnv.SaveTask(configuration, new CLS_Task_Info { TaskType = eTipoTarea.LISTA_DE_TAREAS, TasksList = members }));

            List<CLS_Bitacora_Info> runs = TestEnv.RunDue(configuration, server, scheduled);
            // The members' lines come first, each in mode LISTA_DE_TAREAS, and the list's own
            // PROGRAMADO line comes last.
            Assert.Equal(new[] { "LISTA_DE_TAREAS", "LISTA_DE_TAREAS", "PROGRAMADO" }, runs.Select(x => x.ExecutingMode));
            Assert.Equal("TODAS_LAS_TAREAS_SE_EJECUTARON_CORRECTAMENTE", runs[2].Status);
            Assert.Single(runs.Select(x => x.ExecutionKey).Distinct());
            Assert.True(File.Exists(first) && File.Exists(second));
        }

        [Fact]
        public void SendMailSendsTheTemplateThroughTheSmtpServer()
        {
            int port = TestEnv.FreePort();
            // aiosmtpd prints what it receives, so the test reads the mail from the peer's Output.
            using (Peer smtp = new Peer("/usr/bin/python3", "-m aiosmtpd -n -l 127.0.0.1:" + port))
            {
                Assert.True(TestEnv.WaitFor(() => TestEnv.CanConnect(port)), smtp.Output);
                configuration.SaveEmailConfig(new CLS_EmailConfig_Info { Server = "127.0.0.1", Port = port, Login = "serverzero@example.com", Password = "Clave1" });
                // Receivers holds one valid address and one invalid one, separated by a semicolon.
                string template = configuration.SaveEmailTemplate(new CLS_EmailTemplate_Info { Receivers = "ops@example.com; no es correo", Subject = "Reporte diario", Body = "<p>Todo en orden</p>" });

                CLS_Bitacora_Info run = Run(new CLS_Task_Info { TaskType = eTipoTarea.ENVIAR_CORREO, EmailTemplateKey = template });
                Assert.Equal("CORREO_ENVIADO", run.Status);
                Assert.True(TestEnv.WaitFor(() => smtp.Output.Contains("Todo en orden")), smtp.Output);
                Assert.Contains("Subject: Reporte diario", smtp.Output);
                // Despite the invalid entry, the mail was sent and reached the valid receiver.
                Assert.Contains("ops@example.com", smtp.Output);

                // Reusing the saved Key updates the email configuration in place. With Login not a
                // valid address, the sender is refused before anything is sent.
                configuration.SaveEmailConfig(new CLS_EmailConfig_Info { Key = configuration.GetEntityEmailConfig().Key, Server = "127.0.0.1", Port = port, Login = "no es correo", Password = "Clave1" });
                CLS_Bitacora_Info refused = Run(new CLS_Task_Info { TaskType = eTipoTarea.ENVIAR_CORREO, EmailTemplateKey = template });
                Assert.Equal(new[] { "CORREO_NO_PUDO_SER_ENVIADO", "El correo de salida no es válido." }, new[] { refused.Status, refused.Message });
            }
        }

        [Fact]
        public void PushNotificationReachesThePushService()
        {
            string folder = Path.GetDirectoryName(TestEnv.TempFile("x"));
            using (Peer push = Peer.StandIn("PushServiceStandIn.exe", "18565 " + folder + " CLAVE"))
            {
                Assert.True(TestEnv.WaitFor(() => TestEnv.CanConnect(18565)), push.Output);
                // The message contains quotes and a backslash. User holds tokens one per line,
                // with token-a repeated in upper case.
                CLS_Bitacora_Info run = Run(new CLS_Task_Info { TaskType = eTipoTarea.ENVIAR_NOTIFICACION_PUSH, Authorization = "CLAVE", AppId = "app-1", Title = "Aviso", Message = "Servidor \"web\" caído en C:\\srv", Index = 2, User = "token-a" + Environment.NewLine + "token-b" + Environment.NewLine + "TOKEN-A" });
                Assert.Equal("NOTIFICACION_PUSH_ENVIADA", run.Status);
                string received = File.ReadAllText(Path.Combine(folder, "received.jsonl"));
                // Quotes and backslashes arrive JSON-escaped.
                Assert.Contains("Servidor \\\"web\\\" caído en C:\\\\srv", received);
                Assert.Contains("\"token-a\"", received);
                // The upper-case repeat of token-a is not sent.
                Assert.DoesNotContain("TOKEN-A", received);

                CLS_Bitacora_Info refused = Run(new CLS_Task_Info { TaskType = eTipoTarea.ENVIAR_NOTIFICACION_PUSH, Authorization = "OTRA", AppId = "app-1", Message = "x", Index = 1, ProjectId = 3, Priority = 1 });
                Assert.Equal("NOTIFICACION_PUSH_NO_PUDO_SER_ENVIADA", refused.Status);
            }
        }

        [Fact]
        public void MonitorApplicationAsksTheRegisteredApplication()
        {
            CLS_SocketClient application = new CLS_SocketClient { HostName = "127.0.0.1", Port = server.Port };
            // The connected client registers as ServerZeroService_ID, which the wait below relies
            // on.
            application.Connect();
            try
            {
                Assert.True(TestEnv.WaitFor(() => server.FindClientById(GeneralProperties.ServerZeroService_ID) != null));
                CLS_Bitacora_Info run = Run(new CLS_Task_Info { TaskType = eTipoTarea.MONITOREAR_APLICACION, AppId = GeneralProperties.ServerZeroService_ID });
                // The registered client answers the check with the service's running message.
                Assert.Equal(new[] { "RESPONDE_CORRECTAMENTE", "El servicio de ServerZero se encuentra en ejecución" }, new[] { run.Status, run.Message });
            }
            finally
            {
                application.Disconnect();
            }
            // Waits until the server has dropped the client, so the last run finds no application
            // to ask.
            Assert.True(TestEnv.WaitFor(() => server.FindClientById(GeneralProperties.ServerZeroService_ID) == null));
            Assert.Equal("NO_RESPONDE_CORRECTAMENTE", Run(new CLS_Task_Info { TaskType = eTipoTarea.MONITOREAR_APLICACION, AppId = GeneralProperties.ServerZeroService_ID }).Status);
        }

        [Fact]
        public void MonitorDatabaseLogsInToTheSqlServer()
        {
            int port = TestEnv.FreePort();
            using (Peer sql = Peer.StandIn("SqlServerStandIn.exe", port + " sa Secreto1 master Ventas"))
            {
                Assert.True(TestEnv.WaitFor(() => TestEnv.CanConnect(port)), sql.Output);
                // "host,port" is SQL Server's form for a non-default port.
                string server = "127.0.0.1," + port;
                Assert.Equal(new[] { "master", "Ventas" }, CLS_SqlConnection_BAL.GetDataBases(server, "sa", "Secreto1").Rows.Cast<DataRow>().Select(x => x[0].ToString()));

                Assert.Equal("BASE_DE_DATOS_RESPONDE_CORRECTAMENTE", Run(new CLS_Task_Info { TaskType = eTipoTarea.MONITOREAR_BASE_DE_DATOS, Server = server, User = "sa", Password = "Secreto1", DataBase = "Ventas" }).Status);
                // Mono repeats a login error's text on a second line, which the bitácora cannot hold: ask the DAL directly.
                string error;
                // A wrong password fails the login, and error carries the server's message.
                Assert.False(CLS_SqlConnection_BAL.IsDataBaseAvailable(ServerZeroCore.Global.Funciones.BuildSQLConnectionString(server, "sa", "Otra", "Ventas"), out error));
                Assert.StartsWith("Login failed for user 'sa'.", error);
                // With DataBase unset, the connection string cannot be built, and that error
                // becomes the run's Message.
                CLS_Bitacora_Info noDatabase = Run(new CLS_Task_Info { TaskType = eTipoTarea.MONITOREAR_BASE_DE_DATOS, Server = server, User = "sa", Password = "Secreto1" });
                Assert.Equal("BuildSQLConnectionString: No se recibió el nombre de la base de datos.", noDatabase.Message);
            }
        }

        [Fact]
        public void MonitorHostPingsIt()
        {
            Assert.Equal("EQUIPO_EN_RED_RESPONDE_CORRECTAMENTE", Run(new CLS_Task_Info { TaskType = eTipoTarea.MONITOREAR_EQUIPO_EN_RED, Server = "127.0.0.1" }).Status);
            // The .invalid top-level domain is reserved and never resolves, so the ping cannot
            // reach it.
            Assert.Equal("EQUIPO_EN_RED_INACCESIBLE", Run(new CLS_Task_Info { TaskType = eTipoTarea.MONITOREAR_EQUIPO_EN_RED, Server = "equipo-inexistente.invalid" }).Status);
        }

        [Fact]
        public void ExecuteProcessCallsTheNewestPluginDll()
        {
            string folder = Path.GetDirectoryName(TestEnv.TempFile("x"));
            // Version 10 is newer than 9, and ProcesoExtra is another plug-in.
            foreach (string name in new[] { "Proceso.v1.0", "Proceso.v9.0", "Proceso.v10.0", "ProcesoExtra" })
            {
                // Builds four plug-ins. Each has CLS_Execute.ExecuteOption, which writes its own
                // name and the parameters to hecho.txt, or returns an error text for "falla". A
                // null return means success.
                CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromSource(
                    new CompilerParameters(new[] { "System.dll" }, Path.Combine(folder, name + ".dll")),
                    "public class CLS_Execute { public string ExecuteOption(string parameters, string folder) { if (parameters == \"falla\") return \"Parámetro inválido\"; System.IO.File.WriteAllText(System.IO.Path.Combine(folder, \"hecho.txt\"), \"" + name + ":\" + parameters); return null; } }");
                Assert.False(built.Errors.HasErrors);
            }

            // Path names v1.0, yet v10.0 runs. The test shows the versions compared as numbers (10
            // over 9), with ProcesoExtra left out.
            CLS_Bitacora_Info run = Run(new CLS_Task_Info { TaskType = eTipoTarea.EJECUTAR_PROCESO, Path = Path.Combine(folder, "Proceso.v1.0.dll"), Parameters = "cierre" });
            Assert.Equal(new[] { "PROCESO_EJECUTADO_CORRECTAMENTE", "DLL ejecutado: Proceso.v10.0.dll" }, new[] { run.Status, run.Message });
            Assert.Equal("Proceso.v10.0:cierre", File.ReadAllText(Path.Combine(folder, "hecho.txt")));

            CLS_Bitacora_Info failed = Run(new CLS_Task_Info { TaskType = eTipoTarea.EJECUTAR_PROCESO, Path = Path.Combine(folder, "Proceso.v1.0.dll"), Parameters = "falla" });
            // The text the plug-in returns becomes the run's Message.
            Assert.Equal(new[] { "PROCESO_NO_EJECUTADO_CORRECTAMENTE", "Parámetro inválido" }, new[] { failed.Status, failed.Message });
        }
    }
}
