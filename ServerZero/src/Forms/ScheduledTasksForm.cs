/*
 * Shows the scheduled tasks stored in the configuration data and keeps them current by polling
 * once a second, while a client connection to the local service reports whether it is reachable
 * and which applications are connected. Load opens the connection, builds the grid's backing table
 * and the connected-apps table, then starts the timer. Each tick drops grid rows whose key is gone
 * from the configuration, then adds or updates a row for every scheduled task, deriving last run,
 * next run, occurrences and retries from the monitor layer. Ribbon commands open editing dialogs,
 * toggle or delete the selected task, and share one flag so only one command runs at a time. Row
 * events on the configuration table push the monitoring status of application-monitoring tasks
 * through the same client.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using LORVAVEX.PROCNASA.BusinessLayer;
using ServerZero.Forms.BaseForms;
using ServerZero.Global;
using ServerZeroCore;
using ServerZeroCore.BusinessLayer;
using ServerZeroCore.EntityObjects;
using ServerZeroCore.Global;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Funciones = ServerZero.Global.Funciones;


namespace ServerZero.Forms
{
    /// <summary>
    /// Classname:  ScheduledTasksForm
    /// Descripción: Formulario principal de la aplicación
    /// </summary>
    public partial class ScheduledTasksForm : BaseForms.xDefaulForm
    {
        /// <summary>
        /// Connection to the local service; created in Load, reconnected when the port changes in
        /// general settings, and disconnected when the form closes.
        /// </summary>
        private CLS_ServerZeroClient Client;
        /// <summary>
        /// Shared configuration access; handed to every editing dialog so they all work on the same
        /// data that the timer reads.
        /// </summary>
        private CLS_Configuration_BAL ConfigurationBal;
        /// <summary>
        /// Starts at the default port and is replaced by the stored service port when general
        /// settings exist; compared after the settings dialog to decide whether to reconnect.
        /// </summary>
        private int Port = GeneralProperties.DefaultPort;
        /// <summary>
        /// Backing table for the grid; its column names match the grid columns' field names, so
        /// renaming one side breaks the binding.
        /// </summary>
        private DataTable dtScheduledTasks;
        /// <summary>
        /// Set by the connection callback; the timer only asks the monitor layer for execution
        /// details while this is true.
        /// </summary>
        private bool ConnectedWithService = false;
        /// <summary>
        /// Last list of clients reported by the service, replaced on every connected-clients
        /// response.
        /// </summary>
        private List<CLS_Client_Info> ClientsList;
        /// <summary>
        /// One row per connected endpoint, kept in step with the service's list and shown by the
        /// connected-apps dialog.
        /// </summary>
        private DataTable ConnectedApps;



        /// <summary>
        /// Subscribes to configuration row events here rather than in Load, so changes made by any
        /// dialog trigger the monitoring-status notifications.
        /// </summary>
        public ScheduledTasksForm()
        {
            // If anything in setup fails, the user is told and the form closes instead of running
            // half built.
            try
            {
                InitializeComponent();
                // Shows the form's Name in a caption item that this form uses but does not
                // declare.
                FormNamebarStaticItem.Caption = Name;
                ConfigurationBal = new CLS_Configuration_BAL();
                // Added and changed rows are handled by the row-changed handler; deleted rows are
                // handled by the row-deleting handler.
                ConfigurationBal.Configuration.ScheduledTask.ScheduledTaskRowChanged += ScheduledTask_ScheduledTaskRowChanged;
                ConfigurationBal.Configuration.ScheduledTask.ScheduledTaskRowDeleting += ScheduledTask_ScheduledTaskRowDeleting;
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("ScheduledTasksForm: {0}", ex.Message), "Información",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Closing here stops the form from running with a missing configuration object.
                Close();
            }
        }

        /// <summary>
        /// Order matters: the client and port come first, then the tables, and the timer starts
        /// last because each tick reads both tables.
        /// </summary>
        private void ScheduledTasksForm_Load(object sender, EventArgs e)
        {
            try
            {

                // Identifies this window to the service so it can appear in the service's list of
                // connected clients.
                CLS_ServerZeroClient.Client_Info c = new CLS_ServerZeroClient.Client_Info()
                {
                    Id = GeneralProperties.ServerZeroGUI_ID,
                    Module = "ServerZero",
                    Name = "ServerZeroGUI",
                    Description = "Sistema disparador de tareas y monitoreo"
                };
                Client = new CLS_ServerZeroClient(c);
                Client.OnServerZeroConnection += Client_OnServerZeroConnection;
                Client.OnResquest += Client_OnResquest;
                Client.OnResponse += Client_OnResponse;
                // The stored service port overrides the default only when a general configuration
                // record exists; otherwise the default port is kept.
                CLS_GeneralConfig_Info generalConfig = ConfigurationBal.GetEntityGeneralConfig();
                if (generalConfig != null)
                {
                    Port = generalConfig.ServicePort;
                }
                // Connects over loopback, so the service is expected on the same machine.
                Client.Connect("127.0.0.1", Port, 1000);

                dtScheduledTasks = new DataTable();
                dtScheduledTasks.Columns.Add("Key", typeof(string));
                // TaskType is stored as an int so the image combo editor assigned below can map
                // each value to its picture and text.
                dtScheduledTasks.Columns.Add("TaskType", typeof(int));
                dtScheduledTasks.Columns.Add("TaskDescription", typeof(string));
                dtScheduledTasks.Columns.Add("Periodicity", typeof(string));
                // Enabled is a real bool because the row style handler and the grid click handler
                // cast this value straight to bool.
                dtScheduledTasks.Columns.Add("Enabled", typeof(bool));
                // The date and counter columns are strings because the tick writes both formatted
                // text and labels such as "N/A", "Finalizado" or "...".
                dtScheduledTasks.Columns.Add("LastExecDate", typeof(string));
                dtScheduledTasks.Columns.Add("NextExecDate", typeof(string));
                dtScheduledTasks.Columns.Add("Retries", typeof(string));
                dtScheduledTasks.Columns.Add("Ocurrences", typeof(string));
                ScheduledTasksgridControl.DataSource = dtScheduledTasks;
                TaskTypegridColumn.ColumnEdit = Funciones.GetTaskTypesrepositoryItemImageComboBox();
                InitializeConnectedApps();
                ServerZeroCore.Global.Funciones.SaveCurrentWinUser();
                // A short first interval makes the grid fill almost at once; the tick raises it to
                // one second after the first run.
                MonitorTimer.Interval = 100;
                MonitorTimer.Start();

            }
            catch (Exception ex)
            {
                // Load failures are shown but the form stays open, possibly with a partly set up
                // client or tables.
                MessageBox.Show(string.Format("ScheduledTasksForm_Load: {0}", ex.Message), "Información",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// Runs whenever the client reports a connection change and updates the status item in the
        /// page header.
        /// </summary>
        private void Client_OnServerZeroConnection(CLS_ServerZeroClient.ConnectionStatus e)
        {
            // Stored for the timer, which shows execution details only while the service is
            // reachable.
            ConnectedWithService = e.IsConnected;
            if (e.IsConnected)
            {
                // Index 1 is the connected icon and index 0 the disconnected one in the small
                // image list; comparing first means the tooltip is rebuilt only when the state
                // actually flips.
                if (ServiceConnectionbarButtonItem.ImageIndex != 1)
                {
                    ServiceConnectionbarButtonItem.ImageIndex = 1;
                    SuperToolTip sTooltip = new SuperToolTip();
                    sTooltip.Items.Add("ServerZero Service");
                    sTooltip.Items.Add("Conectado con el servicio");
                    ServiceConnectionbarButtonItem.SuperTip = sTooltip;
                }
            }
            else
            {
                if (ServiceConnectionbarButtonItem.ImageIndex != 0)
                {
                    ServiceConnectionbarButtonItem.ImageIndex = 0;
                    SuperToolTip sTooltip = new SuperToolTip();
                    sTooltip.Items.Add("ServerZero Service");
                    sTooltip.Items.Add("Sin conexión con el servicio");
                    ServiceConnectionbarButtonItem.SuperTip = sTooltip;
                }
            }
        }

        private void Client_OnResquest(CLS_ServerZeroClient sender, CLS_ServerZeroClient.Request e)
        {

        }

        /// <summary>
        /// Only the connected-clients reply is handled; it updates ConnectedApps in place so the
        /// table keeps its identity for the dialog.
        /// </summary>
        private void Client_OnResponse(CLS_ServerZeroClient sender, CLS_ServerZeroClient.Response e)
        {
            try
            {
                if (e.Id == "CONNECTED_CLIENTS")
                {
                    // A null result makes the loop below throw, which the outer catch writes to
                    // the console, leaving ConnectedApps unchanged.
                    ClientsList = CLS_Json.DeserializeObject(e.Data, typeof(List<CLS_Client_Info>)) as List<CLS_Client_Info>;
                    StringBuilder sBuilder = new StringBuilder();
                   
                    // Builds a quoted, comma separated list of every reported endpoint for the
                    // removal query after the loop, and adds or updates one row per endpoint.
                    foreach (CLS_Client_Info ci in ClientsList)
                    {
                        // A comma is placed only before the second and later items, so two clients
                        // "a" and "b" produce 'a','b'.
                        if (!string.IsNullOrWhiteSpace(sBuilder.ToString()))
                        {
                            sBuilder.Append(",");
                        }
                        // An empty endpoint is still added as '', which makes the list non-empty,
                        // so the clear-all branch below is skipped.
                        sBuilder.AppendFormat("'{0}'", ci.EndPoint);

                        if (!string.IsNullOrWhiteSpace(ci.EndPoint))
                        {
                            // The endpoint is the key of ConnectedApps; a quote inside an endpoint
                            // would break this filter expression.
                            DataRow[] rows = ConnectedApps.Select(string.Format("EndPoint='{0}'", ci.EndPoint));
                            bool exist = rows != null && rows.Length > 0;

                            DataRow row = exist ? rows[0] : ConnectedApps.NewRow();

                            CLS_LorvavexApplication_Info applicationInfo = null;
                            // The application lookup runs only for new endpoints or rows whose Id
                            // is still empty, so a row already identified is left as it is on
                            // later replies.
                            if (!exist || string.IsNullOrWhiteSpace(row["Id"].ToString()))
                            {
                                if (!string.IsNullOrWhiteSpace(ci.Id))
                                {
                                    applicationInfo = CLS_LorvavexApplication_BAL.GetLorvavexApplication(ci.Id);
                                }

                                // Clients that send no Id, or whose Id is not found, get a
                                // placeholder row marked "Sin identificar".
                                if (applicationInfo == null)
                                {
                                    applicationInfo = new CLS_LorvavexApplication_Info()
                                    {
                                        Name = "...",
                                        Module = "...",
                                        Description = "Sin identificar"
                                    };
                                }
                            }

                            // applicationInfo stays null for rows already identified, which skips
                            // rewriting them.
                            if (applicationInfo != null)
                            {
                                row.BeginEdit();
                                row["Id"] = applicationInfo.Id;
                                row["Module"] = applicationInfo.Module;
                                row["Name"] = applicationInfo.Name;
                                row["Description"] = applicationInfo.Description;
                                row["EndPoint"] = ci.EndPoint;
                                row.EndEdit();
                                // NewRow only creates a detached row; it has to be added for it to
                                // appear in the table.
                                if (!exist)
                                {
                                    ConnectedApps.Rows.Add(row);
                                }
                            }
                        }
                    }

                    // Removes rows for endpoints the service no longer reports; for example, with
                    // 'a','b' the query is [EndPoint] NOT IN ('a','b').
                    if (!string.IsNullOrWhiteSpace(sBuilder.ToString()))
                    {
                        string query = string.Format("[EndPoint] NOT IN ({0})", sBuilder.ToString());
                        DataRow[] oldRows = ConnectedApps.Select(query);
                        foreach (DataRow dr in oldRows)
                        {
                            ConnectedApps.Rows.Remove(dr);
                        }
                    }
                    else
                    {
                        // An empty client list means nothing is connected, so every row is
                        // dropped.
                        ConnectedApps.Rows.Clear();
                    }

                }

            }
            catch (Exception err)
            {
                // Response errors are only written to the console, so a bad message never raises a
                // dialog.
                Console.WriteLine(err.Message);
            }
        }

        /// <summary>
        /// MonitorTimer_Tick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MonitorTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first keeps ticks from piling up while a slow refresh runs; the finally
            // block restarts the timer even when the refresh throws.
            MonitorTimer.Stop();
            // Turns the fast first interval set in Load into the normal one-second polling period.
            if (MonitorTimer.Interval < 1000)
            {
                MonitorTimer.Interval = 1000;
            }
            try
            {

                // Rows to remove are gathered first because removing rows from a DataRowCollection
                // while enumerating it throws.
                List<DataRow> toDelete = new List<DataRow>();
                foreach (DataRow dr in dtScheduledTasks.Rows)
                {
                    // A grid row whose key no longer resolves to a scheduled task is removed, for
                    // example after a task was deleted.
                    CLS_ScheduledTask_Info onlinerow = ConfigurationBal.GetEntityScheduledTask(dr["Key"].ToString());
                    if (onlinerow == null)
                    {
                        toDelete.Add(dr);
                    }
                }
                foreach (DataRow dr in toDelete)
                {
                    dtScheduledTasks.Rows.Remove(dr);
                }



                // Each row of the configuration table is merged into the grid by key: the existing
                // row is updated, otherwise a new one is added.
                foreach (DS_Configuration.ScheduledTaskRow dr in ConfigurationBal.Configuration.ScheduledTask)
                {
                    // A failing task is logged and skipped so one bad row does not stop the others
                    // from refreshing.
                    try
                    {
                        CLS_ScheduledTask_Info sTaskInfo = ConfigurationBal.GetEntityScheduledTask(dr.Key);
                        CLS_Task_Info taskInfo = ConfigurationBal.GetEntityTask(dr.TaskKey);

                        // Scheduled tasks whose task definition cannot be found are not shown.
                        if (taskInfo != null)
                        {
                            DataRow[] existingRows = dtScheduledTasks.Select(string.Format("Key='{0}'", dr.Key));
                            bool newRow = existingRows.Length == 0;
                            DataRow row = newRow ? dtScheduledTasks.NewRow() : existingRows[0];
                            // All fields are set inside one edit, and the status columns are
                            // cleared first so stale values never remain when no execution info is
                            // computed.
                            row.BeginEdit();
                            row["LastExecDate"] = string.Empty;
                            row["NextExecDate"] = string.Empty;
                            row["Ocurrences"] = string.Empty;
                            row["Retries"] = string.Empty;


                            String strPeriodicity = string.Empty;
                            bool showOcurrences = false;
                            CLS_Execution_Info executionInfo = null;
                            // Execution details are computed only while the service is connected
                            // and the task is enabled; otherwise the status columns stay empty.
                            bool serviceAndTaskEnabled = ConnectedWithService && sTaskInfo.Enabled;

                            // Picks the display text and the monitor check for the periodicity;
                            // weekly and monthly tasks get no execution info here, so their status
                            // columns remain empty.
                            switch ((Enumeradores.ePeriodicidad)dr.Periodicity)
                            {
                                case Enumeradores.ePeriodicidad.INDEFINIDO:
                                    strPeriodicity = "Sin definir";
                                    break;
                                case Enumeradores.ePeriodicidad.FECHA_ESPECIFICA:
                                    strPeriodicity = "Fecha específica";
                                    if (serviceAndTaskEnabled)
                                    {
                                        executionInfo = CLS_Monitor_BAL.IsTimeToExecuteDateTask(sTaskInfo);
                                    }
                                    break;
                                case Enumeradores.ePeriodicidad.DIARIO:
                                    strPeriodicity = "Diario";
                                    if (serviceAndTaskEnabled)
                                    {
                                        // The false argument is passed to the daily check; the
                                        // same is passed to the monitoring check below.
                                        executionInfo = CLS_Monitor_BAL.IsTimeToExecuteDailyTask(sTaskInfo, false);
                                    }
                                    showOcurrences = true;
                                    break;
                                case Enumeradores.ePeriodicidad.SEMANAL:
                                    strPeriodicity = "Semanal";
                                    showOcurrences = true;
                                    break;
                                case Enumeradores.ePeriodicidad.MENSUAL:
                                    strPeriodicity = "Mensual";
                                    showOcurrences = true;
                                    break;
                                case Enumeradores.ePeriodicidad.MONITOREO:
                                    strPeriodicity = "Monitoreo";
                                    if (serviceAndTaskEnabled)
                                    {
                                        executionInfo = CLS_Monitor_BAL.IsTimeToExecuteMonitoringTask(sTaskInfo, false);
                                    }
                                    break;
                            }

                            if (serviceAndTaskEnabled && executionInfo != null)
                            {
                                if (executionInfo.HasLastExecution)
                                {
                                    row["LastExecDate"] = executionInfo.LastExecution;
                                }
                                else
                                {
                                    row["LastExecDate"] = string.Empty;
                                }

                                // Occurrence counts are shown as done/limit, for example 3/5, only
                                // for periodicities that use them and when a limit above zero is
                                // set.
                                if (showOcurrences && sTaskInfo.Ocurrences > 0)
                                {
                                    row["Ocurrences"] = string.Format("{0}/{1}",
                                      executionInfo.Ocurrences, sTaskInfo.Ocurrences);
                                }
                                else
                                {
                                    row["Ocurrences"] = "N/A";
                                }


                                // Maps the running attempt count onto the retry cycle: with 3
                                // retries, attempt 5 gives ((5-1)%3)+1 = 2, shown as 2/3; with no
                                // retries it is 0.
                                int currAttemp = sTaskInfo.Retries > 0 ? ((executionInfo.CurrentAttempt - 1) % sTaskInfo.Retries) + 1 : 0;
                                if (sTaskInfo.Retries > 0 && executionInfo.CurrentAttempt > 0)
                                {
                                    row["Retries"] = string.Format("{0}/{1}", Math.Max(0, currAttemp), sTaskInfo.Retries);
                                }
                                else
                                {
                                    row["Retries"] = 0;
                                }


                                // Once the executed count reaches the limit, for example 5 of 5,
                                // the next run is replaced by "Ocurrencias finalizadas".
                                if (showOcurrences && sTaskInfo.Ocurrences > 0 && executionInfo.Ocurrences >= sTaskInfo.Ocurrences)
                                {
                                    row["NextExecDate"] = "Ocurrencias finalizadas";
                                }
                                else
                                {
                                    StringBuilder sB = new StringBuilder();
                                    // The countdown is the next execution time minus the current
                                    // time, so it shrinks every tick.
                                    TimeSpan nextTimeSpan = executionInfo.NextExecution - DateTime.Now;

                                    // Whole days are prefixed only when non-zero, so 1 day 2 h 3
                                    // min 4 s becomes "Días 1, Horas 02:03:04" and 5 minutes
                                    // becomes "00:05:00".
                                    if (nextTimeSpan.Days != 0)
                                    {
                                        sB.AppendFormat("Días {0}, Horas ", nextTimeSpan.Days);
                                    }

                                    // The sign is taken from the total span and each part is
                                    // padded to two digits from its absolute value, so the parts
                                    // carry no signs of their own.
                                    sB.AppendFormat("{0}{1}:{2}:{3}",
                                                  nextTimeSpan.TotalSeconds < 0 ? "-" : "",
                                                  NumberTostring(Math.Abs(nextTimeSpan.Hours), 2),
                                                  NumberTostring(Math.Abs(nextTimeSpan.Minutes), 2),
                                                  NumberTostring(Math.Abs(nextTimeSpan.Seconds), 2));

                                    // A due time already in the past is not shown as a countdown:
                                    // a one-off dated task shows "Finalizado", and the others show
                                    // "..." until the next time is worked out.
                                    if (nextTimeSpan.TotalSeconds < 0)
                                    {
                                        if (dr.Periodicity == (int)Enumeradores.ePeriodicidad.FECHA_ESPECIFICA)
                                        {
                                            row["NextExecDate"] = "Finalizado";
                                        }
                                        else
                                        {
                                            row["NextExecDate"] = "...";
                                        }

                                    }
                                    else
                                    {
                                        row["NextExecDate"] = sB;
                                    }
                                }
                            }

                            // Identity fields are written on every tick, so changes to the task
                            // description or the enabled flag appear within a second.
                            row["Key"] = dr.Key;
                            row["TaskType"] = (int)taskInfo.TaskType;
                            row["TaskDescription"] = taskInfo.TaskDescription;
                            row["Periodicity"] = strPeriodicity;
                            row["Enabled"] = dr.Enabled;
                            row.EndEdit();
                            if (newRow)
                            {
                                dtScheduledTasks.Rows.Add(row);
                            }

                        }
                    }
                    catch (Exception err)
                    {
                        Console.WriteLine(err.Message);
                    }
                }

                // Keeps the start/stop button in step with the selected row after its values may
                // have changed.
                ChangeStartStopButtonApparence();
            }
            catch
            {

            }
            finally
            {
                // Restarting in finally keeps polling alive whatever happened above.
                MonitorTimer.Start();
            }
        }

        /// <summary>
        /// TasksbarButtonItem_ItemClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TasksbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {


            // bEnableEvents acts as a one-at-a-time guard: it is cleared while a dialog is open
            // and restored in finally, so a second click meanwhile is ignored.
            if (bEnableEvents)
            {
                bEnableEvents = false;
                try
                {
                    // The dialog edits the shared configuration object; the timer picks up its
                    // changes on the next tick.
                    using (TaskListForm form = new TaskListForm(ConfigurationBal))
                    {
                        form.ShowDialog();
                    }

                }
                catch (Exception err)
                {
                    MessageBox.Show(string.Format("TasksbarButtonItem_ItemClick: {0}", err.Message), "Información",
                           MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    bEnableEvents = true;
                }
            }
        }

        /// <summary>
        /// MailConfigbarButtonItem_ItemClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MailConfigbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

            if (bEnableEvents)
            {
                bEnableEvents = false;
                try
                {
                    using (MailTemplatesForm form = new MailTemplatesForm(ConfigurationBal))
                    {
                        form.ShowDialog();
                    }

                }
                catch (Exception err)
                {
                    MessageBox.Show(string.Format("MailConfigbarButtonItem_ItemClick: {0}", err.Message), "Información",
                           MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    bEnableEvents = true;
                }
            }
        }

        /// <summary>
        /// ScheduleTaskbarButtonItem_ItemClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScheduleTaskbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (bEnableEvents)
            {
                bEnableEvents = false;
                try
                {
                    // With no task definitions there is nothing to schedule, so the user is
                    // offered the task list instead.
                    if (ConfigurationBal.Configuration.Task.Rows.Count <= 0)
                    {
                        if (MessageBox.Show("No existen tareas para programar, ¿Abrir la captura de tareas?", "Información",
                           MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                        {
                            // The guard is reopened before the simulated click, otherwise the task
                            // list handler would see it cleared and do nothing.
                            bEnableEvents = true;
                            TasksbarButtonItem.PerformClick();
                        }
                    }
                    else
                    {
                        using (ScheduleTaskForm form = new ScheduleTaskForm(ConfigurationBal))
                        {
                            // The scheduling dialog is given the live client.
                            form.Client = Client;
                            form.ShowDialog();
                        }
                    }

                }
                catch (Exception err)
                {
                    MessageBox.Show(string.Format("ScheduleTaskbarButtonItem_ItemClick: {0}", err.Message), "Información",
                           MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    bEnableEvents = true;
                }
            }
        }

        /// <summary>
        /// ReprogrambarButtonItem_ItemClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReprogrambarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (bEnableEvents)
            {
                bEnableEvents = false;
                try
                {
                    // Returns null when no grid row is selected, which is reported to the user.
                    DataRow currentRow = Funciones.GetSelectedRow(ScheduledTasksgridView);
                    if (currentRow == null)
                    {
                        MessageBox.Show("No ha seleccionado una tarea programada.", "Información",
                           MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        using (ScheduleTaskForm form = new ScheduleTaskForm(ConfigurationBal))
                        {
                            // The dialog is loaded with the stored scheduled task found by the
                            // selected row's key.
                            form.ScheduledTaskInfo = ConfigurationBal.GetEntityScheduledTask(currentRow["Key"].ToString());
                            form.ShowDialog();
                        }
                    }



                }
                catch (Exception err)
                {
                    MessageBox.Show(string.Format("ReprogrambarButtonItem_ItemClick: {0}", err.Message), "Información",
                           MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    bEnableEvents = true;
                }
            }
        }

        /// <summary>
        /// UnprogrambarButtonItem_ItemClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UnprogrambarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (bEnableEvents)
            {
                bEnableEvents = false;
                try
                {
                    DataRow currentRow = Funciones.GetSelectedRow(ScheduledTasksgridView);
                    if (currentRow == null)
                    {
                        MessageBox.Show("No ha seleccionado una tarea programada.", "Información",
                           MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        if (MessageBox.Show(string.Format("¿Desprogramar la tarea \"{0}\"?",
                        currentRow["TaskDescription"].ToString()), "Información", MessageBoxButtons.YesNo,
                        MessageBoxIcon.Information) == DialogResult.Yes)
                        {
                            // The confirmation shows the task description; after deletion the grid
                            // row disappears on the next tick, when its key no longer resolves.
                            ConfigurationBal.DeleteScheduledTask(currentRow["Key"].ToString());

                            // Files in TEMP\TASKEXEC under the application folder are named after
                            // scheduled task keys; any file whose key no longer exists is deleted,
                            // not only the one just removed.
                            string tempFolderPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TEMP", "TASKEXEC");
                            if (Directory.Exists(tempFolderPath))
                            {
                                var fileEntries = Directory.GetFiles(tempFolderPath);
                                foreach (string execFilePath in fileEntries)
                                {
                                    // Each file is handled on its own so a locked or unreadable
                                    // file does not stop the cleanup of the rest.
                                    try
                                    {
                                        string scheduledTaskKey = Path.GetFileNameWithoutExtension(execFilePath);
                                        if (ConfigurationBal.GetEntityScheduledTask(scheduledTaskKey) == null)
                                        {
                                            File.Delete(execFilePath);
                                        }
                                    }
                                    catch
                                    {

                                    }
                                }
                            }


                        }
                    }



                }
                catch (Exception err)
                {
                    MessageBox.Show(string.Format("ReprogrambarButtonItem_ItemClick: {0}", err.Message), "Información",
                           MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    bEnableEvents = true;
                }
            }
        }

        /// <summary>
        /// TasksLogbarButtonItem_ItemClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TasksLogbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (bEnableEvents)
            {
                bEnableEvents = false;
                try
                {
                    // The log dialog is opened without the configuration object.
                    using (TaskLogForm form = new TaskLogForm())
                    {
                        form.ShowDialog();
                    }

                }
                catch (Exception err)
                {
                    MessageBox.Show(string.Format("TasksLogbarButtonItem_ItemClick: {0}", err.Message), "Información",
                           MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    bEnableEvents = true;
                }
            }
        }

        /// <summary>
        /// StartSchedulebarButtonItem_ItemClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StartSchedulebarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (bEnableEvents)
            {
                bEnableEvents = false;
                try
                {
                    DataRow currentRow = Funciones.GetSelectedRow(ScheduledTasksgridView);
                    if (currentRow == null)
                    {
                        MessageBox.Show("No ha seleccionado ninguna tarea programada.", "Información",
                           MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        string scheduleTaskKey = currentRow["Key"].ToString();
                        // Reads the selected row's current state; the toggle below flips it, so an
                        // enabled task gets disabled and a disabled one enabled.
                        object objCurrentStatus = currentRow["Enabled"].ToString();
                        bool enabledStatus = false;
                        if (objCurrentStatus != null)
                        {
                            enabledStatus = Convert.ToBoolean(objCurrentStatus);
                        }
                        StartStopButton(enabledStatus);

                        if (enabledStatus)
                        {
                            ConfigurationBal.DisableScheduledTask(scheduleTaskKey);
                            // Disabling also stores a reset execution record with attempt 0 and
                            // the minimum date, so the task's counters start over when it is
                            // enabled again.
                            CLS_Monitor_BAL.SaveLastScheduledTaskExecution(scheduleTaskKey, new CLS_Execution_Info() {
                                CurrentAttempt=0,
                                LastExecution= DateTime.MinValue
                            });
                        }
                        else
                        {
                            ConfigurationBal.EnableScheduledTask(scheduleTaskKey);
                        }
                        // Runs a refresh right away instead of waiting for the next tick, so the
                        // grid and the button show the new state at once.
                        MonitorTimer_Tick(MonitorTimer, null);

                    }
                }
                catch (Exception err)
                {
                    MessageBox.Show(string.Format("StartSchedulebarButtonItem_ItemClick: {0}", err.Message), "Información",
                           MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    bEnableEvents = true;
                }
            }
        }

        /// <summary>
        /// ScheduledTasksgridView_RowStyle
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScheduledTasksgridView_RowStyle(object sender, RowStyleEventArgs e)
        {
            try
            {
                // A null value, such as for a handle with no data row, is treated as disabled.
                object objCurrentStatus = ScheduledTasksgridView.GetRowCellValue(e.RowHandle, "Enabled");

                bool enabledStatus = false;
                if (objCurrentStatus != null)
                {
                    enabledStatus = (bool)objCurrentStatus;
                }

                GridView View = sender as GridView;
                if (View.IsRowSelected(e.RowHandle) || View.FocusedRowHandle == e.RowHandle)
                {
                    if(enabledStatus)
                    {
                        e.Appearance.BackColor = Color.FromArgb(220, 220, 255);
                    }
                    else
                    {
                        e.Appearance.BackColor = Color.FromArgb(255, 180, 180);
                    }
                    
                    e.Appearance.ForeColor = Color.Black;
                    // High priority makes these colours win over the grid's own selection
                    // appearance.
                    e.HighPriority = true;
                }
                else
                {
                    if (!enabledStatus)
                    {
                        e.Appearance.BackColor = Color.FromArgb(255, 220, 220);
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// ScheduledTasksgridView_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScheduledTasksgridView_Click(object sender, EventArgs e)
        {
            try
            {
                // Uses the first selected row to set the start/stop button to match that task's
                // state.
                int[] rows = Funciones.GetSelectedRows(ScheduledTasksgridView);
                if (rows != null && rows.Length > 0 && ScheduledTasksgridView.GetRow(rows[0]) is DataRowView)
                {
                    DataRowView thisrow = ScheduledTasksgridView.GetRow(rows[0]) as DataRowView;
                    if (thisrow != null)
                    {
                        StartStopButton((bool)thisrow.Row["Enabled"]);
                    }
                }

            }
            catch (Exception err)
            {
                MessageBox.Show(string.Format("ScheduledTasksgridView_Click: {0}", err.Message), "Información",
                                  MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void ScheduledTasksgridView_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // A double click on a data row is treated as the reprogram command, so it goes
                // through the same guard and selection checks.
                if (Funciones.IsRow(ScheduledTasksgridView))
                {
                    ReprogrambarButtonItem.PerformClick();
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(string.Format("ScheduledTasksgridView_DoubleClick: {0}", err.Message), "Información",
                                  MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void ScheduledTasksForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Closing the connection lets the service drop this window from its client list.
                Client.Disconnect();
            }
            catch (Exception err)
            {
                MessageBox.Show(string.Format("ScheduledTasksForm_FormClosed: {0}", err.Message), "Información",
                                  MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// GeneralConfigbarButtonItem_ItemClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GeneralConfigbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (bEnableEvents)
            {
                bEnableEvents = false;
                try
                {
                    using (GeneralConfigForm form = new GeneralConfigForm(ConfigurationBal))
                    {
                        form.ShowDialog();
                    }
                    // The service port is read again after the dialog; the client reconnects only
                    // when the stored port differs from the one in use.
                    CLS_GeneralConfig_Info generalConfig = ConfigurationBal.GetEntityGeneralConfig();
                    if (generalConfig != null && Port != generalConfig.ServicePort)
                    {
                        Port = generalConfig.ServicePort;
                        Client.Disconnect();
                        Client.Connect("127.0.0.1", Port, 1000);
                    }
                }
                catch (Exception err)
                {
                    MessageBox.Show(string.Format("GeneralConfigbarButtonItem_ItemClick: {0}", err.Message), "Información",
                           MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    bEnableEvents = true;
                }
            }
        }

        /// <summary>
        /// ConnectedAppsbarButtonItem_ItemClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ConnectedAppsbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (bEnableEvents)
            {
                bEnableEvents = false;
                try
                {
                    using (ConnectedAppsForm form = new ConnectedAppsForm())
                    {
                        // The dialog is given the same ConnectedApps table that the response
                        // handler keeps updated.
                        form.ConnectedApps = ConnectedApps;
                        form.ShowDialog();
                    }
                }
                catch (Exception err)
                {
                    MessageBox.Show(string.Format("GeneralConfigbarButtonItem_ItemClick: {0}", err.Message), "Información",
                           MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    bEnableEvents = true;
                }
            }
        }

        /// <summary>
        /// Handles rows about to be deleted; the row is still readable here, so its TaskKey can be
        /// used to tell the service that monitoring of that application stops.
        /// </summary>
        private void ScheduledTask_ScheduledTaskRowDeleting(object sender, DS_Configuration.ScheduledTaskRowChangeEvent e)
        {
            try
            {
                if (e.Action == DataRowAction.Delete)
                {
                    CLS_Task_Info tInfo = ConfigurationBal.GetEntityTask(e.Row.TaskKey);
                    // Only tasks of the application-monitoring type notify the service.
                    if (tInfo.TaskType == Enumeradores.eTipoTarea.MONITOREAR_APLICACION)
                    {
                        // The final false tells SendMonitoringStatus that monitoring is being
                        // switched off, unlike the row-changed handler, which omits it.
                        Funciones.SendMonitoringStatus(ConfigurationBal, Client, tInfo, false);
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(string.Format("ScheduledTask_ScheduledTaskRowDeleted: {0}", err.Message), "Información",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void ScheduledTask_ScheduledTaskRowChanged(object sender, DS_Configuration.ScheduledTaskRowChangeEvent e)
        {
            try
            {
                // New and edited scheduled tasks resend the monitoring status; other row actions
                // are ignored.
                if (e.Action == DataRowAction.Add || e.Action == DataRowAction.Change)
                {
                    CLS_Task_Info tInfo = ConfigurationBal.GetEntityTask(e.Row.TaskKey);
                    if (tInfo.TaskType == Enumeradores.eTipoTarea.MONITOREAR_APLICACION)
                    {
                        Funciones.SendMonitoringStatus(ConfigurationBal, Client, tInfo);
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(string.Format("ScheduledTask_ScheduledTaskRowChanged: {0}", err.Message), "Información",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Left-pads the absolute value with zeros to the given length and puts the sign in front:
        /// (5,2) gives "05", (-7,2) gives "-07", and (123,2) stays "123".
        /// </summary>
        private string NumberTostring(int num, int length)
        {
            string strRes = Math.Abs(num).ToString();
            while (strRes.Length < length)
            {
                strRes = string.Format("0{0}", strRes);
            }
            return string.Format("{0}{1}", num < 0 ? "-" : string.Empty, strRes);
        }

        /// <summary>
        /// Sets the start/stop button from the selected row's Enabled value and does nothing when
        /// no row is selected.
        /// </summary>
        private void ChangeStartStopButtonApparence()
        {
            DataRow currentRow = Funciones.GetSelectedRow(ScheduledTasksgridView);
            if (currentRow == null)
            {
                return;
            }
            object objCurrentStatus = currentRow["Enabled"].ToString();
            bool enabledStatus = false;
            if (objCurrentStatus != null)
            {
                enabledStatus = Convert.ToBoolean(objCurrentStatus);
            }
            StartStopButton(enabledStatus);
        }

        /// <summary>
        /// A true argument means the task is running, so the button offers to stop it with image 0;
        /// false shows image 1 and the start caption; the index check avoids reassigning on every
        /// tick.
        /// </summary>
        private void StartStopButton(bool start)
        {
            if (start)
            {
                if (StartSchedulebarButtonItem.LargeImageIndex == 1)
                {
                    StartSchedulebarButtonItem.LargeImageIndex = 0;
                    StartSchedulebarButtonItem.Caption = "Detener tarea programada";
                }
            }
            else
            {
                if (StartSchedulebarButtonItem.LargeImageIndex == 0)
                {
                    StartSchedulebarButtonItem.LargeImageIndex = 1;
                    StartSchedulebarButtonItem.Caption = "Iniciar tarea programada";
                }
            }
        }

        /// <summary>
        /// Columns are added without a type, so they hold strings; EndPoint is the key the response
        /// handler matches and removes by.
        /// </summary>
        private void InitializeConnectedApps()
        {
            ConnectedApps = new DataTable();
            ConnectedApps.Columns.Add("Id");
            ConnectedApps.Columns.Add("Module");
            ConnectedApps.Columns.Add("Name");
            ConnectedApps.Columns.Add("Description");
            ConnectedApps.Columns.Add("EndPoint");
        }
    }
}
