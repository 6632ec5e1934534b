/*
 * Drives the program's windows end to end beside a Service created for each test. The tests cover
 * the main scheduled-tasks window and the task list with its type selector and task forms. They
 * also cover scheduling with a conditional task, mail templates with a test mail to a local SMTP
 * listener, general settings that move the service to another port, application monitoring, and
 * the EXEC command-line option run as a separate mono process. Steps reach controls by their field
 * names. Outcomes are checked through a fresh CLS_Configuration_BAL, the service, the log, or
 * outside processes.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using ServerZero.Forms;
using ServerZero.Forms.Tasks;
using ServerZeroCore;
using ServerZeroCore.BusinessLayer;
using ServerZeroCore.EntityObjects;
using Xunit;
using static ServerZeroCore.Global.Enumeradores;

namespace ServerZero.Tests
{
    /// <summary>The program's jobs, through its windows as the program opens them, beside the service.</summary>
    public class GuiTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new GuiTests for each test and calls Dispose after it, so each test gets
        /// its own Service.
        /// </summary>
        private readonly Service service = new Service();

        public void Dispose()
        {
            service.Dispose();
        }

        /// <summary>
        /// Returns a new instance on every call, so asserts see what has been saved by then rather
        /// than a window's copy.
        /// </summary>
        private static CLS_Configuration_BAL Saved()
        {
            return new CLS_Configuration_BAL();
        }

        /// <summary>
        /// Clears the selection first so that only the focused row counts when a toolbar button
        /// acts on the selection.
        /// </summary>
        private static void Select(GridView view, int row)
        {
            view.ClearSelection();
            view.FocusedRowHandle = row;
        }

        [Fact]
        public void MainWindowCountsDownTheSelectedScheduleStopsReprogramsAndUnprogramsIt()
        {
            // Local host address, so the monitoring task needs no outside machine.
            string task = service.Configuration.SaveTask(new CLS_Task_Info { TaskType = eTipoTarea.MONITOREAR_EQUIPO_EN_RED, TaskDescription = "Equipo local", Server = "127.0.0.1" });
            // Due two days ahead at the current time. When the window shows it, the countdown is
            // just under 48 hours, reading "Días 1, Horas 23:59:" followed by the seconds.
            string scheduled = service.Configuration.SaveScheduledTask(new CLS_ScheduledTask_Info { TaskKey = task, Periodicity = ePeriodicidad.FECHA_ESPECIFICA, Date = DateTime.Today.AddDays(2), Time = DateTime.Now });
            string countdown = null;
            // Text of NextExecDate in the first row of the window's table, or empty when the table
            // has no rows.
            Func<ScheduledTasksForm, string> next = f => Ui.Field<DataTable>(f, "dtScheduledTasks").Rows.Cast<DataRow>().Select(r => r["NextExecDate"].ToString()).FirstOrDefault() ?? string.Empty;
            Ui ui = new Ui();
            // The first step waits for ImageIndex 1 on the connection button and a countdown in
            // that range, then records it. The second step runs only once the countdown text has
            // changed, which shows it is ticking.
            ui.When<ScheduledTasksForm>(f => Ui.Field<BarButtonItem>(f, "ServiceConnectionbarButtonItem").ImageIndex == 1 && next(f).StartsWith("Días 1, Horas 23:59:"), f => countdown = next(f))
                .When<ScheduledTasksForm>(f => next(f) != countdown, f =>
                {
                    DataRow row = Ui.Field<DataTable>(f, "dtScheduledTasks").Rows[0];
                    // TaskType sits in the table as its int value, not as the enum.
                    Assert.Equal(new object[] { (int)eTipoTarea.MONITOREAR_EQUIPO_EN_RED, "Equipo local", true }, new object[] { row["TaskType"], row["TaskDescription"], row["Enabled"] });
                    Select(Ui.Field<GridView>(f, "ScheduledTasksgridView"), 0);
                    // On an enabled schedule the button disables it in the saved file and switches
                    // its caption to "Iniciar tarea programada".
                    Ui.Click(f, "StartSchedulebarButtonItem");
                    Assert.False(Saved().GetEntityScheduledTask(scheduled).Enabled);
                    Assert.Equal("Iniciar tarea programada", Ui.Field<BarButtonItem>(f, "StartSchedulebarButtonItem").Caption);
                    // Opens ScheduleTaskForm on this schedule, which the next step cancels.
                    Ui.Click(f, "ReprogrambarButtonItem");
                })
                .When<ScheduleTaskForm>(f => f.ScheduledTaskInfo != null && f.ScheduledTaskInfo.Key == scheduled, f => Ui.Click(f, "CancelarsimpleButton"))
                .When<ScheduledTasksForm>(f => Ui.Click(f, "UnprogrambarButtonItem"))
                .Message(DialogResult.Yes)
                .When<ScheduledTasksForm>(f => Ui.Field<DataTable>(f, "dtScheduledTasks").Rows.Count == 0, f => f.Close())
                .Run(() => new ScheduledTasksForm().ShowDialog());

            // The only message shown is the confirmation for unprogramming, naming the task by its
            // description.
            Assert.Equal("¿Desprogramar la tarea \"Equipo local\"?", ui.Messages.Single());
            // Answering Yes deleted the schedule from the saved configuration.
            Assert.Null(Saved().GetEntityScheduledTask(scheduled));
        }

        [Fact]
        public void TaskListAddsThroughTheTypeSelectorEditsDeletesAndRefusesAnEmptyDescription()
        {
            CLS_Configuration_BAL configuration = Saved();
            Ui ui = new Ui();
            ui.When<TaskListForm>(f => Ui.Click(f, "AgregarbarButtonItem"))
                .When<TaskTypeSelectorForm>(f =>
                {
                    ListView types = Ui.Field<ListView>(f, "TaskTypeslistView");
                    // The selector offers eight task types. Position 6 leads to
                    // MonitorHostTaskForm.
                    Assert.Equal(8, types.Items.Count);
                    types.Items[6].Selected = true;
                    Ui.Click(f, "AceptarsimpleButton");
                })
                .When<MonitorHostTaskForm>(f =>
                {
                    // Accepting with a host but no description is refused with a message, and the
                    // form stays open for the next step.
                    Ui.Field<TextBox>(f, "EquipotextBox").Text = "127.0.0.1";
                    Ui.Click(f, "AceptarsimpleButton");
                })
                .Message()
                .When<MonitorHostTaskForm>(f =>
                {
                    Ui.Field<TextBox>(f, "TaskDescriptiontextBox").Text = "Equipo local";
                    Ui.Click(f, "AceptarsimpleButton");
                })
                .When<TaskListForm>(f => configuration.Configuration.Task.Rows.Count == 1, f =>
                {
                    // The condition reads the same instance the window was given, so it sees the
                    // window's save at once.
                    Select(Ui.Field<GridView>(f, "TareasgridView"), 0);
                    Ui.Click(f, "EditarbarButtonItem");
                })
                .When<MonitorHostTaskForm>(f =>
                {
                    // Editing reopens the form with the host that was saved.
                    Assert.Equal("127.0.0.1", Ui.Field<TextBox>(f, "EquipotextBox").Text);
                    Ui.Field<TextBox>(f, "EquipotextBox").Text = "localhost";
                    Ui.Click(f, "AceptarsimpleButton");
                })
                .When<TaskListForm>(f =>
                {
                    // Description, type and edited host are read back from disk, not from the
                    // window.
                    CLS_Task_Info saved = Saved().GetEntityTask(configuration.Configuration.Task[0].Key);
                    Assert.Equal(new object[] { eTipoTarea.MONITOREAR_EQUIPO_EN_RED, "Equipo local", "localhost" }, new object[] { saved.TaskType, saved.TaskDescription, saved.Server });
                    Select(Ui.Field<GridView>(f, "TareasgridView"), 0);
                    // Deletion asks for confirmation. The Yes answer lets the next step wait until
                    // the table is empty.
                    Ui.Click(f, "EliminarbarButtonItem");
                })
                .Message(DialogResult.Yes)
                .When<TaskListForm>(f => configuration.Configuration.Task.Rows.Count == 0, f => Ui.Click(f, "AgregarbarButtonItem"))
                .When<TaskTypeSelectorForm>(f =>
                {
                    ListView types = Ui.Field<ListView>(f, "TaskTypeslistView");
                    // Picks ENVIAR_CORREO by the item's Tag rather than its position. Cancelling
                    // its form must leave nothing saved.
                    types.Items.Cast<ListViewItem>().Single(i => (eTipoTarea)i.Tag == eTipoTarea.ENVIAR_CORREO).Selected = true;
                    Ui.Click(f, "AceptarsimpleButton");
                })
                .When<SendMailTaskForm>(f => Ui.Click(f, "CancelarsimpleButton"))
                .When<TaskListForm>(f => f.Close())
                .Run(() => new TaskListForm(configuration).ShowDialog());

            // The first message is the refusal of the empty description.
            Assert.Equal("No se recibió la descripción de la tarea.", ui.Messages[0]);
            // One task was deleted and the second add was cancelled, so no task remains.
            Assert.Equal(0, Saved().Configuration.Task.Rows.Count);
        }

        [Fact]
        public void ScheduleTaskRefusesAPastDateThenSchedulesItDailyWithAConditionalTask()
        {
            CLS_Configuration_BAL configuration = Saved();
            string task = configuration.SaveTask(new CLS_Task_Info { TaskType = eTipoTarea.EJECUTAR_APLICACION, TaskDescription = "Respaldo", Path = "/bin/true", BackgroundApp = true });
            string onFailure = configuration.SaveTask(new CLS_Task_Info { TaskType = eTipoTarea.MONITOREAR_EQUIPO_EN_RED, TaskDescription = "Avisar", Server = "127.0.0.1" });
            Ui ui = new Ui();
            ui.When<TaskListForm>(f =>
                {
                    // Row 0 holds the first saved task, "Respaldo", which the assert below expects
                    // as the schedule's task.
                    Select(Ui.Field<GridView>(f, "TareasgridView"), 0);
                    Ui.Click(f, "ScheduleTaskbarButtonItem");
                })
                .When<ScheduleTaskForm>(f =>
                {
                    // Option 0 with yesterday's date is refused with a message, the only one of
                    // the test.
                    Ui.Field<DevExpress.XtraEditors.RadioGroup>(f, "radioGroup1").SelectedIndex = 0;
                    f.ScheduledTaskInfo.Date = DateTime.Today.AddDays(-1);
                    Ui.Click(f, "AceptarsimpleButton");
                })
                .Message()
                .When<ScheduleTaskForm>(f =>
                {
                    // Option 1 saves as DIARIO, every 2 units and 5 occurrences, as the assert
                    // below checks.
                    Ui.Field<DevExpress.XtraEditors.RadioGroup>(f, "radioGroup1").SelectedIndex = 1;
                    Ui.Field<DevExpress.XtraEditors.SpinEdit>(f, "FrequencyspinEdit").Value = 2;
                    Ui.Field<DevExpress.XtraEditors.SpinEdit>(f, "OcurrencesspinEdit").Value = 5;
                    Ui.Click(f, "AgregarTareaCondsimpleButton");
                })
                .When<ConditionalTaskForm>(f =>
                {
                    // The chosen task's row is clicked again in the popup, by the mouse.
                    ServerZero.Controls.CTRL_Tasks tasks = Ui.Field<ServerZero.Controls.CTRL_Tasks>(f, "TareasctrL_Tasks");
                    // The key is set and the popup is opened. The row is then clicked with a real
                    // mouse at the screen centre of its first cell, and the next step waits for
                    // the popup's grid to hide before accepting.
                    tasks.SetSelectedTaskKey(onFailure);
                    tasks.ShowPopup();
                    DataGridView grid = Ui.Field<Control>(tasks, "TareasgridControl").Controls.OfType<DataGridView>().Single();
                    System.Drawing.Rectangle cell = grid.GetCellDisplayRectangle(0, grid.Rows.Cast<DataGridViewRow>().Single(r => ((DataRowView)r.DataBoundItem)["Key"].Equals(onFailure)).Index, false);
                    System.Drawing.Point point = grid.PointToScreen(new System.Drawing.Point(cell.X + cell.Width / 2, cell.Y + cell.Height / 2));
                    // xdotool moves the pointer, waits for it to arrive, then clicks button 1. The
                    // process is not awaited, and Dispose only releases its handle.
                    Process.Start(new ProcessStartInfo("xdotool", "mousemove --sync " + point.X + " " + point.Y + " click 1") { UseShellExecute = false }).Dispose();
                    // Condition index 1 is saved as APLICACION_NO_EJECUTADA_CORRECTAMENTE.
                    Ui.Field<ComboBox>(f, "CondicioncomboBox").SelectedIndex = 1;
                })
                .When<ConditionalTaskForm>(f => !Ui.Field<Control>(Ui.Field<ServerZero.Controls.CTRL_Tasks>(f, "TareasctrL_Tasks"), "TareasgridControl").Visible, f => Ui.Click(f, "AceptarsimpleButton"))
                .When<ScheduleTaskForm>(f => f.dtConditionalTasks.Rows.Count == 1, f => Ui.Click(f, "AceptarsimpleButton"))
                .When<TaskListForm>(f => f.Close())
                .Run(() => new TaskListForm(configuration).ShowDialog());

            // Only the past-date refusal was shown. The daily schedule and its condition went
            // through without a message.
            Assert.Single(ui.Messages);
            Assert.Equal(1, Saved().Configuration.ScheduledTask.Rows.Count);
            // Exactly one schedule exists, so its key is taken from the first row.
            CLS_ScheduledTask_Info saved = Saved().GetEntityScheduledTask(Saved().Configuration.ScheduledTask[0].Key);
            Assert.Equal(new object[] { task, ePeriodicidad.DIARIO, 2, 5 }, new object[] { saved.TaskKey, saved.Periodicity, saved.Frequency, saved.Ocurrences });
            CLS_ConditionalTask_Info condition = saved.ConditionalTasks.Single();
            Assert.Equal(new object[] { onFailure, (int)eEstatusEjecutarAplicacion.APLICACION_NO_EJECUTADA_CORRECTAMENTE }, new object[] { condition.ConditionalTaskKey, condition.Condition });
        }

        [Fact]
        public void MailTemplatesAddAndDeleteATemplateAndTheAccountSendsATestMail()
        {
            // aiosmtpd runs with -n so it does not try to change user, and with -l to listen on a
            // free local port. Its output is where the test mail is looked for.
            int port = TestEnv.FreePort();
            using (Peer smtp = new Peer("/usr/bin/python3", "-m aiosmtpd -n -l 127.0.0.1:" + port))
            {
                // Waits until the listener accepts connections, and shows its output if it never
                // does.
                Assert.True(TestEnv.WaitFor(() => TestEnv.CanConnect(port)), smtp.Output);
                CLS_Configuration_BAL configuration = Saved();
                Ui ui = new Ui();
                ui.When<MailTemplatesForm>(f => Ui.Click(f, "AgregarbarButtonItem"))
                    .When<xSZC160010>(f =>
                    {
                        // Fills the receivers, subject and body of xSZC160010. The next step waits
                        // for the template row to appear.
                        Ui.Field<TextBox>(f, "ReceiverstextBox").Text = "ops@example.com";
                        Ui.Field<TextBox>(f, "SubjecttextBox").Text = "Reporte";
                        Ui.Field<TextBox>(f, "BodytextBox").Text = "<p>Hola</p>";
                        Ui.Click(f, "AceptarsimpleButton");
                    })
                    .When<MailTemplatesForm>(f => configuration.Configuration.EmailTemplate.Rows.Count == 1, f => Ui.Click(f, "ConfigbarButtonItem"))
                    .When<xSZC150010>(f =>
                    {
                        // Points the account at the local listener. The test button sends a mail
                        // to the address in PruebatextBox and reports "Correo de prueba enviado.".
                        Ui.Field<TextBox>(f, "ServertextBox").Text = "127.0.0.1";
                        Ui.Field<DevExpress.XtraEditors.SpinEdit>(f, "PortspinEdit").Value = port;
                        Ui.Field<TextBox>(f, "LogintextBox").Text = "serverzero@example.com";
                        Ui.Field<TextBox>(f, "PasswordtextBox").Text = "Clave1";
                        Ui.Field<TextBox>(f, "PruebatextBox").Text = "ops@example.com";
                        Ui.Click(f, "PruebasimpleButton");
                    })
                    .Message()
                    .When<xSZC150010>(f => Ui.Click(f, "AceptarsimpleButton"))
                    .When<MailTemplatesForm>(f =>
                    {
                        // The saved template is the only row, so row 0 is the one deleted.
                        Select(Ui.Field<GridView>(f, "EmailgridView"), 0);
                        Ui.Click(f, "EliminarbarButtonItem");
                    })
                    .Message(DialogResult.Yes)
                    .When<MailTemplatesForm>(f => configuration.Configuration.EmailTemplate.Rows.Count == 0, f => f.Close())
                    .Run(() => new MailTemplatesForm(configuration).ShowDialog());

                Assert.Equal("Correo de prueba enviado.", ui.Messages[0]);
                // The sent mail reached the listener, found by the subject text in its output.
                Assert.True(TestEnv.WaitFor(() => smtp.Output.Contains("ServerZero - correo de prueba")), smtp.Output);
                // The account was kept with the listener's address and port and reads back its
                // password.
                Assert.Equal(new object[] { "127.0.0.1", port, "Clave1" }, new object[] { Saved().GetEntityEmailConfig().Server, Saved().GetEntityEmailConfig().Port, Saved().GetEntityEmailConfig().Password });
                Assert.Equal(0, Saved().Configuration.EmailTemplate.Rows.Count);
            }
        }

        /// <summary>The application's row in the connected applications, once the service has registered it.</summary>
        private static DataRow Registered(DataTable connectedApps)
        {
            // Compares against GeneralProperties.ServerZeroService_ID and returns null until that
            // row exists.
            return connectedApps.Rows.Cast<DataRow>().FirstOrDefault(r => r["Id"].Equals(GeneralProperties.ServerZeroService_ID));
        }

        [Fact]
        public void GeneralSettingsMoveTheServiceAndTheMainWindowFollowsListingConnectedAppsAndTheLog()
        {
            // A fresh value used only as the log line's ExecutionKey. The log window finds the
            // line by its description.
            string appId = Guid.NewGuid().ToString();
            CLS_Bitacora_BAL.Save(new CLS_Bitacora_Info { ScheduledTaskKey = "S1", TaskKey = "T1", TaskType = "ENVIAR_CORREO", Description = "Correo del día", Periodicity = "DIARIO", ExecutionDate = DateTime.Now, Status = "CORREO_ENVIADO", Success = true, ExecutingMode = "PROGRAMADO", ExecutionKey = appId });
            int newPort = TestEnv.FreePort();
            // Aimed at the service's current port. It is moved to the new port before connecting.
            CLS_SocketClient application = new CLS_SocketClient { HostName = "127.0.0.1", Port = service.Port };
            Ui ui = new Ui();
            ui.When<ScheduledTasksForm>(f => Ui.Click(f, "GeneralConfigbarButtonItem"))
                .When<GeneralConfigForm>(f =>
                {
                    // Saving a free port moves the service. The next step waits until that port
                    // accepts connections and the window's connection button shows ImageIndex 1
                    // again.
                    Ui.Field<DevExpress.XtraEditors.SpinEdit>(f, "ServicePortspinEdit").Value = newPort;
                    Ui.Click(f, "AceptarsimpleButton");
                })
                .When<ScheduledTasksForm>(f => TestEnv.CanConnect(newPort) && Ui.Field<BarButtonItem>(f, "ServiceConnectionbarButtonItem").ImageIndex == 1, f =>
                {
                    application.Port = newPort;
                    // Connecting to the service on its new port is what makes the registered row
                    // appear in the window's ConnectedApps.
                    application.Connect();
                })
                .When<ScheduledTasksForm>(f => Registered(Ui.Field<DataTable>(f, "ConnectedApps")) != null, f => Ui.Click(f, "ConnectedAppsbarButtonItem"))
                .When<ConnectedAppsForm>(f =>
                {
                    // After the check the client disconnects, and the next step waits for the list
                    // to empty before closing.
                    Assert.Equal("ServerZeroService", Registered(f.ConnectedApps)["Name"]);
                    application.Disconnect();
                })
                .When<ConnectedAppsForm>(f => f.ConnectedApps.Rows.Count == 0, f => Ui.Click(f, "CerrarsimpleButton"))
                .When<ScheduledTasksForm>(f => Ui.Click(f, "TasksLogbarButtonItem"))
                .When<TaskLogForm>(f =>
                {
                    // The query's range takes in today, so the log line written above is among the
                    // rows.
                    Ui.Click(f, "ConsultarsimpleButton");
                    Assert.Contains(Ui.Field<DataSet>(f, "BitacoradataSet").Tables[0].Rows.Cast<DataRow>(), r => r.ItemArray.Contains("Correo del día"));
                    f.Close();
                })
                .When<ScheduledTasksForm>(f => f.Close())
                .Run(() => new ScheduledTasksForm().ShowDialog());

            // The new service port was saved to the configuration.
            Assert.Equal(newPort, Saved().GetEntityGeneralConfig().ServicePort);
        }

        [Fact]
        public void MonitoringScheduleTellsTheServiceToMonitorTheApplicationUntilItIsUnprogrammed()
        {
            string appId = Guid.NewGuid().ToString();
            // A monitoring task for a fresh AppId, so no other schedule can already be monitoring
            // it.
            string task = service.Configuration.SaveTask(new CLS_Task_Info { TaskType = eTipoTarea.MONITOREAR_APLICACION, TaskDescription = "Caja", AppId = appId });
            bool? monitoring = null;
            using (ServiceTests.RawApp app = new ServiceTests.RawApp(service.Port, appId))
            {
                // Before any schedule the service reports no monitoring for this application.
                Assert.False(app.ReadMonitoringStatus());
                Ui ui = new Ui();
                ui.When<ScheduledTasksForm>(f => Ui.Field<BarButtonItem>(f, "ServiceConnectionbarButtonItem").ImageIndex == 1, f =>
                    {
                        // Saves the schedule through the window's own ConfigurationBal, then reads
                        // the status the service now sends.
                        Ui.Field<CLS_Configuration_BAL>(f, "ConfigurationBal").SaveScheduledTask(new CLS_ScheduledTask_Info { TaskKey = task, Periodicity = ePeriodicidad.MONITOREO });
                        monitoring = app.ReadMonitoringStatus();
                    })
                    .When<ScheduledTasksForm>(f => Ui.Field<DataTable>(f, "dtScheduledTasks").Rows.Count == 1, f =>
                    {
                        Select(Ui.Field<GridView>(f, "ScheduledTasksgridView"), 0);
                        Ui.Click(f, "UnprogrambarButtonItem");
                    })
                    .Message(DialogResult.Yes)
                    .When<ScheduledTasksForm>(f => Ui.Field<DataTable>(f, "dtScheduledTasks").Rows.Count == 0, f => f.Close())
                    .Run(() => new ScheduledTasksForm().ShowDialog());

                // Monitoring was on while the schedule existed and off once it was unprogrammed.
                Assert.True(monitoring);
                Assert.False(app.ReadMonitoringStatus());
            }
        }

        [Fact]
        public void ExecOptionRunsTheOldestQueuedProgramWithoutAWindowAndAnUnknownOptionSaysSo()
        {
            // The queue directory is emptied first, so the EXEC run finds only the entry queued
            // below.
            string file = TestEnv.TempFile("exec.txt");
            string queue = Path.Combine(TestEnv.Base, "TEMP", "APPEXEC");
            if (Directory.Exists(queue)) Directory.Delete(queue, true);
            // The program writes more than a pipe holds before it touches the file.
            ServerZeroCore.Global.Funciones.CreateTempTaskToExecute(Guid.NewGuid().ToString("N"), new CLS_ExcuteApp_Info { ApplicationPath = "/bin/sh", Params = "-c \"seq 100000; touch " + file + "\"" });
            // Runs the built program with the EXEC option. It must finish within 30 s after
            // running the queued program.
            using (Process exec = Process.Start(new ProcessStartInfo("mono", Path.Combine(TestEnv.Base, "ServerZero.exe") + " EXEC") { UseShellExecute = false }))
            {
                Assert.True(exec.WaitForExit(30000));
            }
            // The file exists only if the shell got past its 100000 lines of output, so that
            // output did not block it.
            Assert.True(File.Exists(file));
            // The entry it ran was taken out of the queue.
            Assert.Empty(Directory.GetFiles(queue));

            // An unknown option opens a window whose title matches "Informaci" and keeps the
            // process alive until Return is pressed in it.
            using (Process unknown = Process.Start(new ProcessStartInfo("mono", Path.Combine(TestEnv.Base, "ServerZero.exe") + " OTRA") { UseShellExecute = false }))
            {
                Assert.True(TestEnv.WaitFor(() => Run("xdotool", "search --onlyvisible --name Informaci").Length > 0));
                Assert.False(unknown.HasExited);
                // Focuses that window, waits for the focus, then sends Return. After that the
                // process must exit within 15 s.
                Run("xdotool", "search --onlyvisible --name Informaci windowfocus --sync key Return");
                Assert.True(unknown.WaitForExit(15000));
            }
        }

        private static string Run(string file, string arguments)
        {
            // Standard output is read asynchronously before waiting, so a full pipe cannot stall
            // the child. The 30 s limit fails the test instead of hanging it.
            using (Process process = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                System.Threading.Tasks.Task<string> output = process.StandardOutput.ReadToEndAsync();
                Assert.True(process.WaitForExit(30000), file + " " + arguments + ": sin terminar en 30 s");
                // Trimmed output. For xdotool search this is empty when no window matches.
                return output.Result.Trim();
            }
        }
    }
}
