/*
 * Runs configured scheduled tasks. For each enabled scheduled-task row it reads a per-task JSON
 * state file to decide whether the task is due, performs the task by its type, saves the outcome
 * to that state file and to the bitácora log, and then starts conditional tasks. ExecutingTasks
 * handles date and daily schedules and MonitoringTasks handles monitoring schedules; both stop as
 * soon as the socket server is missing or not listening. PerformTask is called for scheduled runs,
 * for items of a task list and for conditional tasks, but only scheduled runs update retry
 * counters, occurrence counts and the execution key. CurrentExecutionKey and LastTaskResults are
 * instance state shared by one scheduled row's chain of calls, so a push notification sent inside
 * that chain carries the results gathered so far.
 */
#region USING

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

using LORVAVEX.PROCNASA.BusinessLayer;

using ServerZeroCore.DataLayer;
using ServerZeroCore.EntityObjects;
using ServerZeroCore.Global;
using static ServerZeroCore.Global.Enumeradores;

#endregion

#region NAMESPACE

namespace ServerZeroCore.BusinessLayer
{
    #region CLASS

    /// <summary>
    /// Server must be set before ExecutingTasks or MonitoringTasks do any work, since both return
    /// at once while it is null.
    /// </summary>
    public class CLS_Monitor_BAL
    {
        #region ATRIBUTOS

        public CLS_Configuration_BAL ConfigurationBal { get; set; }
        /// <summary>
        /// Its Server.Listening flag gates both scheduling loops, and MonitoringApplication sends
        /// its status request through it.
        /// </summary>
        public CLS_SocketServer Server { get; set; }
        /// <summary>
        /// Id that ties together the log entries of one scheduled run and everything that run sets
        /// off. It is reset to empty for each scheduled row and gets a new value only when that row
        /// is due.
        /// </summary>
        public string CurrentExecutionKey;
        /// <summary>
        /// Log entries written by PerformTask since the current scheduled row began. The list is
        /// cleared for each row and handed by reference to push notifications as their task list.
        /// </summary>
        public List<CLS_Bitacora_Info> LastTaskResults = new List<CLS_Bitacora_Info>();

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Creates its own configuration object, while the other constructor shares one supplied by
        /// the caller.
        /// </summary>
        public CLS_Monitor_BAL()
        {
            ConfigurationBal = new CLS_Configuration_BAL();
        }

        public CLS_Monitor_BAL(CLS_Configuration_BAL ConfigurationBal)
        {
            this.ConfigurationBal = ConfigurationBal;
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Persists one scheduled task's execution state as JSON in TEMP/TASKEXEC/&lt;trimmed
        /// key&gt;.date under the application base directory, creating the folder when needed.
        /// Returns false for a blank key or when any step throws, after writing the message to the
        /// console and the log.
        /// </summary>
        public static bool SaveLastScheduledTaskExecution(string ScheduledTaskKey, CLS_Execution_Info ExecInfo)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(ScheduledTaskKey))
                {
                    return false;
                }

                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TEMP", "TASKEXEC");

                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                string file = string.Format("{0}.date", ScheduledTaskKey.Trim());
                string fullpath = Path.Combine(path, file);
                // SpecifyKind only relabels the two dates as UTC without shifting their values;
                // LoadLastScheduledTaskExecution relabels them as Unspecified after reading.
                ExecInfo.LastExecution = DateTime.SpecifyKind(ExecInfo.LastExecution, DateTimeKind.Utc);
                ExecInfo.NextExecution = DateTime.SpecifyKind(ExecInfo.NextExecution, DateTimeKind.Utc);

                // This also changes the caller's object, so after saving, the ExecutionInfo passed
                // in reads as not due.
                ExecInfo.IsTimeToExecute = false; // nunca guardar esto en true
                string json = CLS_Json.SerializeObject(ExecInfo);
                Funciones.FileWriteAllText(fullpath, json);
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Funciones.Log(string.Format("LoadLastScheduledTaskExecution: {0}", ex.Message), EventLogEntryType.Error);
                return false;
            }
        }

        /// <summary>
        /// Reads the state saved by SaveLastScheduledTaskExecution for a key. With a blank key, a
        /// missing file or an exception before deserializing, it returns a default object whose
        /// LastExecution is DateTime.MinValue and CurrentAttempt is 0, which the IsTimeToExecute
        /// methods treat as never executed. A blank key also leaves ScheduledTaskKey unset.
        /// </summary>
        public static CLS_Execution_Info LoadLastScheduledTaskExecution(string ScheduledTaskKey)
        {
            CLS_Execution_Info result = new CLS_Execution_Info();
            try
            {
                result.LastExecution = DateTime.MinValue;
                result.CurrentAttempt = 0;

                if (string.IsNullOrWhiteSpace(ScheduledTaskKey))
                {
                    return result;
                }

                result.ScheduledTaskKey = ScheduledTaskKey;

                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TEMP", "TASKEXEC");

                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                string file = string.Format("{0}.date", ScheduledTaskKey.Trim());
                string fullpath = Path.Combine(path, file);

                if (!File.Exists(fullpath))
                {
                    return result;
                }

                string json = Funciones.FileReadAllText(fullpath);

                result = CLS_Json.DeserializeObject(json, typeof(CLS_Execution_Info)) as CLS_Execution_Info;

                // A JSON null deserializes to null, so a fresh object replaces it; that object
                // does not get the key assigned above.
                if (result == null)
                {
                    result = new CLS_Execution_Info();
                }
                // Relabels without converting, which undoes the Utc label applied by the save
                // step.
                result.LastExecution = DateTime.SpecifyKind(result.LastExecution, DateTimeKind.Unspecified);
                result.NextExecution = DateTime.SpecifyKind(result.NextExecution, DateTimeKind.Unspecified);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Funciones.Log(string.Format("LoadLastScheduledTaskExecution: {0}", ex.Message), EventLogEntryType.Error);
            }
            // Set after the catch so it holds even for the object returned on error.
            result.IsTimeToExecute = false; // nunca debe venir en true al cargar

            return result;
        }

        /// <summary>
        /// Runs every due non-monitoring scheduled task once, in configuration order. Exceptions
        /// from one row are logged and the loop moves on, while a missing or stopped server ends
        /// the whole pass and leaves later rows for the next call.
        /// </summary>
        public void ExecutingTasks()
        {
            foreach (DS_Configuration.ScheduledTaskRow ScheduledTask in ConfigurationBal.Configuration.ScheduledTask)
            {
                try
                {
                    if (Server == null)
                        return;

                    if (!Server.Server.Listening)
                        return;
                    // Cleared for each row so that a push notification in this row's chain reports
                    // only this row's results.
                    LastTaskResults.Clear();
                    CurrentExecutionKey = string.Empty;

                    if (!ScheduledTask.Enabled)
                        continue;

                    CLS_ScheduledTask_Info ScheduledTaskInfo = ConfigurationBal.GetEntityScheduledTask(ScheduledTask);

                    // Monitoring schedules belong to MonitoringTasks and are skipped here.
                    if (ScheduledTaskInfo.Periodicity == ePeriodicidad.MONITOREO)
                        continue;

                    // Weekly and monthly periodicities, and any unlisted value, give null and are
                    // skipped.
                    CLS_Execution_Info ExecutionInfo = IsTimeToExecuteTask(ScheduledTaskInfo);

                    if (ExecutionInfo == null)
                        continue;
                    if (ExecutionInfo.IsTimeToExecute)
                    {
                        // A fresh id for each due run. PerformTask may swap it for the key of an
                        // earlier failed attempt so that retries share one id.
                        CurrentExecutionKey = Funciones.GenerateId();

                        CLS_Task_Info TaskInfo = ConfigurationBal.GetEntityTask(ScheduledTask.TaskKey);
                        PerformTask(TaskInfo, ScheduledTaskInfo, ExecutionInfo, eModoEjecucion.PROGRAMADO);
                    }
                }
                catch (Exception ex)
                {
                    Funciones.Log(ex.Message, EventLogEntryType.Error);
                }
            }
        }

        /// <summary>
        /// Same pass as ExecutingTasks, but only for monitoring schedules that
        /// Funciones.IsMonitoringTask also accepts. The run is still recorded as PROGRAMADO, so
        /// retry bookkeeping and conditional tasks apply.
        /// </summary>
        public void MonitoringTasks()
        {
            foreach (DS_Configuration.ScheduledTaskRow ScheduledTask in ConfigurationBal.Configuration.ScheduledTask)
            {
                try
                {
                    if (Server == null)
                        return;

                    if (!Server.Server.Listening)
                        return;
                    LastTaskResults.Clear();
                    CurrentExecutionKey = string.Empty;

                    if (!ScheduledTask.Enabled)
                        continue;

                    CLS_ScheduledTask_Info ScheduledTaskInfo = ConfigurationBal.GetEntityScheduledTask(ScheduledTask);
                    if (ScheduledTaskInfo.Periodicity != ePeriodicidad.MONITOREO || !Funciones.IsMonitoringTask(ConfigurationBal, ScheduledTaskInfo))
                        continue;

                    CLS_Execution_Info ExecutionInfo = IsTimeToExecuteTask(ScheduledTaskInfo);

                    if (ExecutionInfo == null)
                        continue;
                    if (ExecutionInfo.IsTimeToExecute)
                    {
                        CurrentExecutionKey = Funciones.GenerateId();

                        CLS_Task_Info TaskInfo = ConfigurationBal.GetEntityTask(ScheduledTask.TaskKey);
                        PerformTask(TaskInfo, ScheduledTaskInfo, ExecutionInfo, eModoEjecucion.PROGRAMADO);
                    }
                }
                catch (Exception ex)
                {
                    Funciones.Log(ex.Message, EventLogEntryType.Error);
                }
            }
        }

        /// <summary>
        /// Dispatches on periodicity. SEMANAL and MENSUAL have no calculator and return null, which
        /// both scheduling loops treat as not due.
        /// </summary>
        public CLS_Execution_Info IsTimeToExecuteTask(CLS_ScheduledTask_Info ScheduledTask)
        {
            switch (ScheduledTask.Periodicity)
            {
                case ePeriodicidad.FECHA_ESPECIFICA:
                    return IsTimeToExecuteDateTask(ScheduledTask);
                case ePeriodicidad.DIARIO:
                    return IsTimeToExecuteDailyTask(ScheduledTask);
                case ePeriodicidad.SEMANAL:
                    return null;
                case ePeriodicidad.MENSUAL:
                    return null;
                case ePeriodicidad.MONITOREO:
                    return IsTimeToExecuteMonitoringTask(ScheduledTask);
            }
            return null;
        }

        /// <summary>
        /// One-shot schedule. With no pending retry it is due only while no execution has ever been
        /// saved, from the configured date and time on; after a successful run the saved
        /// LastExecution keeps it from running again. With a retry pending it is due |RetryTime|
        /// minutes after the last attempt, so a last attempt at 10:00 with RetryTime 5 gives 10:05.
        /// </summary>
        public static CLS_Execution_Info IsTimeToExecuteDateTask(CLS_ScheduledTask_Info ScheduledTask)
        {
            CLS_Execution_Info info = LoadLastScheduledTaskExecution(ScheduledTask.Key);
            if (info.CurrentAttempt <= 0)
            {
                if (info.LastExecution == DateTime.MinValue)
                {
                    info.HasLastExecution = false;
                    info.NextExecution = new DateTime(ScheduledTask.Date.Year, ScheduledTask.Date.Month, ScheduledTask.Date.Day, ScheduledTask.Time.Hour, ScheduledTask.Time.Minute, ScheduledTask.Time.Second);
                    if (DateTime.Now >= info.NextExecution)
                    {
                        info.IsTimeToExecute = true;
                    }
                }
            }
            else
            {
                // Math.Abs makes a negative retry time count forward as well.
                info.NextExecution = info.LastExecution.AddMinutes(Math.Abs(ScheduledTask.RetryTime));
                if (DateTime.Now >= info.NextExecution)
                {
                    info.IsTimeToExecute = true;
                }
            }
            return info;
        }

        /// <summary>
        /// Daily schedule that runs every Frequency days at ScheduledTask.Time, or every
        /// |RetryTime| minutes while a failed run is being retried. SaveDefaultExecution controls
        /// whether the seeded first LastExecution is written to disk.
        /// </summary>
        public static CLS_Execution_Info IsTimeToExecuteDailyTask(CLS_ScheduledTask_Info ScheduledTask, bool SaveDefaultExecution = true)
        {
            CLS_Execution_Info ExecInfo = LoadLastScheduledTaskExecution(ScheduledTask.Key);
            DateTime time_now = DateTime.Now;

            if (ExecInfo.CurrentAttempt <= 0)
            {
                if (ExecInfo.LastExecution == DateTime.MinValue)
                {
                    ExecInfo.HasLastExecution = false;
                    // On the first check, a time before today's slot moves the seed back Frequency
                    // days so that today's slot can still be reached; at or after the slot the
                    // seed is now, so the first run waits for the next slot. With Time 08:00 and
                    // Frequency 1, a first check at 07:00 on day D seeds D-1 07:00 and gives a
                    // next run of D 08:00, while a first check at 09:00 seeds D 09:00 and gives
                    // D+1 08:00.
                    int DaysToSubstract = time_now.TimeOfDay >= ScheduledTask.Time.TimeOfDay ? 0 : -Math.Abs(ScheduledTask.Frequency);
                    ExecInfo.LastExecution = time_now.AddDays(DaysToSubstract);
                    if (SaveDefaultExecution)
                        SaveLastScheduledTaskExecution(ScheduledTask.Key, ExecInfo);
                }

                // Starts from the scheduled time on the day of the last execution.
                ExecInfo.NextExecution = new DateTime(ExecInfo.LastExecution.Year, ExecInfo.LastExecution.Month, ExecInfo.LastExecution.Day,ScheduledTask.Time.Hour, ScheduledTask.Time.Minute, ScheduledTask.Time.Second);

                // Moves one period ahead unless the last execution was today and today's slot has
                // not come yet. After a run at D 08:00, a check at D 09:00 gives D+1 08:00; with a
                // last run at D-1 08:00, a check at D 07:30 gives D 08:00.
                if (ExecInfo.LastExecution.Date != time_now.Date || time_now.TimeOfDay >= ScheduledTask.Time.TimeOfDay)
                    ExecInfo.NextExecution = ExecInfo.NextExecution.AddDays(ScheduledTask.Frequency);

                ExecInfo.IsTimeToExecute = time_now >= ExecInfo.NextExecution;

                // si se asigno un numero de ocurrencias debe ser menor a este para poder ser ejecutado
                if (ScheduledTask.Ocurrences > 0)
                {
                    // ExecInfo.Ocurrences counts successful scheduled runs, incremented in
                    // PerformTask, so a limit of 3 stops the task after its third success. A
                    // pending retry takes the other branch and is not limited by this check.
                    if (ExecInfo.Ocurrences >= ScheduledTask.Ocurrences)
                        ExecInfo.IsTimeToExecute = false;
                }
            }
            else
            {
                // While retrying, the daily slot is ignored until a success resets the attempt
                // counter.
                ExecInfo.NextExecution = ExecInfo.LastExecution.AddMinutes(Math.Abs(ScheduledTask.RetryTime));
                ExecInfo.IsTimeToExecute = DateTime.Now >= ExecInfo.NextExecution;
            }
            return ExecInfo;
        }

        /// <summary>
        /// Interval schedule that runs every MonitorTime minutes after the last run. A task never
        /// run before is seeded with now, so its first run comes one interval later: MonitorTime 15
        /// seeded at 10:00 is due from 10:15. The attempt counter is not consulted, so failed runs
        /// repeat at the same interval.
        /// </summary>
        public static CLS_Execution_Info IsTimeToExecuteMonitoringTask(CLS_ScheduledTask_Info ScheduledTask, bool SaveDefaultExecution = true)
        {
            CLS_Execution_Info ExecInfo = LoadLastScheduledTaskExecution(ScheduledTask.Key);
            DateTime time_now = DateTime.Now;

            if (ExecInfo.LastExecution == DateTime.MinValue)
            {
                ExecInfo.HasLastExecution = false;
                ExecInfo.LastExecution = time_now;
                if (SaveDefaultExecution)
                    SaveLastScheduledTaskExecution(ScheduledTask.Key, ExecInfo);
            }

            ExecInfo.NextExecution = ExecInfo.LastExecution.AddMinutes(ScheduledTask.MonitorTime);
            ExecInfo.IsTimeToExecute = (time_now - ExecInfo.LastExecution).TotalMinutes >= ScheduledTask.MonitorTime;

            return ExecInfo;
        }

        /// <summary>
        /// Runs one task by its type. For scheduled runs only (PROGRAMADO with a scheduled task) it
        /// updates and saves the retry, occurrence and execution-key state. It then writes one log
        /// entry, adds it to LastTaskResults and returns it. Conditional tasks start only from
        /// PROGRAMADO or REINTENTO runs, so conditional runs and task-list items never start their
        /// own. ExecutionInfo is read whenever the mode is not PROGRAMADO, so callers pass the
        /// parent run's object.
        /// </summary>
        public CLS_Bitacora_Info PerformTask(CLS_Task_Info TaskInfo, CLS_ScheduledTask_Info ScheduledTaskInfo, CLS_Execution_Info ExecutionInfo, eModoEjecucion ModoEjecucion)
        {
            // Checked first because task lists, mail tasks and conditional lookups all read the
            // configuration.
            if (ConfigurationBal == null)
            {
                throw new Exception("No se recibió la configuración de tareas.");
            }
            DateTime execution_date = DateTime.Now;
            // Stays boxed int 0 when TaskInfo is null or the type is unmatched; the log entry
            // then shows that number as its status.
            object result = 0;
            string message = string.Empty;
            if (TaskInfo != null)
            {
                // Each branch stores an enum status boxed in result. The int casts below read its
                // number, and ExecutedSuccessfully treats 1 and 3 as success for every one of
                // these enums.
                switch (TaskInfo.TaskType)
                {
                    case eTipoTarea.EJECUTAR_APLICACION:
                        result = PerformExecuteApplication(TaskInfo, out message);
                        break;
                    case eTipoTarea.LISTA_DE_TAREAS:
                        result = PerformTaskList(TaskInfo, ExecutionInfo);
                        break;
                    case eTipoTarea.ENVIAR_CORREO:
                        result = PerformSendMail(TaskInfo, out message);
                        break;
                    case eTipoTarea.ENVIAR_NOTIFICACION_PUSH:
                        result = PerformPushNotification(TaskInfo, out message);
                        break;
                    case eTipoTarea.MONITOREAR_APLICACION:
                        result = MonitoringApplication(TaskInfo, out message);
                        break;
                    case eTipoTarea.MONITOREAR_BASE_DE_DATOS:
                        result = MonitoringDataBaseStatus(TaskInfo, out message);
                        break;
                    case eTipoTarea.MONITOREAR_EQUIPO_EN_RED:
                        result = MonitoringHostStatus(TaskInfo, out message);
                        break;
                    case eTipoTarea.EJECUTAR_PROCESO:
                        result = PerformExecuteProcess(TaskInfo, out message);
                        break;
                }
            }
            else
            {
                // A missing task still produces a log entry, under type NINGUNO with status 0.
                // That status counts as failure, so for a scheduled run it starts the retry count.
                TaskInfo = new CLS_Task_Info();
                TaskInfo.Key = string.Empty;
                TaskInfo.TaskType = eTipoTarea.NINGUNO;
                TaskInfo.TaskDescription = "Tarea no encontrada";
            }
            bool PerformConditionalTasks = false;
            if (ModoEjecucion == eModoEjecucion.PROGRAMADO && ScheduledTaskInfo != null)
            {
                // Recorded as the last attempt whether it succeeded or not; the retry and
                // monitoring intervals count from this value.
                ExecutionInfo.LastExecution = execution_date;

                if (ExecutedSuccessfully((int)result))
                {
                    // A success that comes after the retry budget was exceeded is reported as
                    // value 3 of the same status enum, which still counts as success. With Retries
                    // = 2, a success at CurrentAttempt 4 is rewritten and one at 3 is not.
                    if (ExecutionInfo.CurrentAttempt > ScheduledTaskInfo.Retries + 1)
                        result = Enum.Parse(result.GetType(), "3");

                    PerformConditionalTasks = true;
                    // Resetting the counter sends the next due-check back to the normal schedule.
                    ExecutionInfo.CurrentAttempt = 0;
                    ExecutionInfo.LastExecutionKey = CurrentExecutionKey;
                }
                else
                {
                    if (ExecutionInfo.CurrentAttempt > 0)
                    {
                        ModoEjecucion = eModoEjecucion.REINTENTO;
                        // Conditional tasks for a failure run only on every Retries-th consecutive
                        // failed attempt. For example, with Retries = 3 they run at attempts 3, 6,
                        // 9. With Retries = 0 they are not set off here.
                        if (ScheduledTaskInfo.Retries > 0 && ExecutionInfo.CurrentAttempt % ScheduledTaskInfo.Retries == 0)
                            PerformConditionalTasks = true;

                        // Retries keep the key of the first failed run, so all attempts share one
                        // id in the log, and the new key made by the caller is dropped here.
                        if (string.IsNullOrWhiteSpace(ExecutionInfo.LastExecutionKey))
                        {
                            ExecutionInfo.LastExecutionKey = CurrentExecutionKey;
                        }
                        else
                        {
                            CurrentExecutionKey = ExecutionInfo.LastExecutionKey;
                        }
                    }
                    else
                    {
                        // On the first failure, the new key is remembered for the retries that
                        // follow.
                        ExecutionInfo.LastExecutionKey = CurrentExecutionKey;
                    }

                    // Any failure switches the next due-check to retry mode: CurrentAttempt 0
                    // becomes 1, and date and daily schedules then wait |RetryTime| minutes.
                    ExecutionInfo.CurrentAttempt += 1;
                }

                if (ExecutedSuccessfully((int)result)) // Si Se ejecuto correctamente se deja un registro de ocurrencias realizadas
                    ExecutionInfo.Ocurrences += 1;

                ExecutionInfo.HasLastExecution = true;

                // Saved before the log entry is written, so the state is kept even if writing the
                // entry fails.
                SaveLastScheduledTaskExecution(ScheduledTaskInfo.Key, ExecutionInfo);
            }
            CLS_Bitacora_Info BitacoraInfo = new CLS_Bitacora_Info();
            try
            {
                if (ScheduledTaskInfo != null)
                {
                    BitacoraInfo.ScheduledTaskKey = ScheduledTaskInfo.Key;
                    BitacoraInfo.Periodicity = Enum.GetName(ScheduledTaskInfo.Periodicity.GetType(), ScheduledTaskInfo.Periodicity);
                }
                BitacoraInfo.ExecutingMode = Enum.GetName(ModoEjecucion.GetType(), ModoEjecucion);
                BitacoraInfo.TaskKey = TaskInfo.Key;
                BitacoraInfo.TaskType = Enum.GetName(TaskInfo.TaskType.GetType(), TaskInfo.TaskType);
                BitacoraInfo.Description = TaskInfo.TaskDescription;
                BitacoraInfo.ExecutionDate = execution_date;
                BitacoraInfo.Status = result is Enum ? Enum.GetName(result.GetType(), result) : result.ToString();
                BitacoraInfo.Success = ExecutedSuccessfully((int)result);
                BitacoraInfo.Message = message;
                // Retry, conditional and task-list runs take the key saved in ExecutionInfo, so
                // their entries join the scheduled run that set them off.
                if (ModoEjecucion != eModoEjecucion.PROGRAMADO)
                    if (!string.IsNullOrWhiteSpace(ExecutionInfo.LastExecutionKey))
                        CurrentExecutionKey = ExecutionInfo.LastExecutionKey;

                BitacoraInfo.ExecutionKey = CurrentExecutionKey;

                CLS_Bitacora_BAL.Save(BitacoraInfo);
            }
            catch (Exception ex)
            {
                Funciones.Log(string.Format("Error al guardar en bitácora. {0}", ex.Message), EventLogEntryType.Error);
            }
            // Added even when saving the entry failed, so later push notifications in the same
            // chain still see it.
            LastTaskResults.Add(BitacoraInfo);

            if (ModoEjecucion == eModoEjecucion.PROGRAMADO || ModoEjecucion == eModoEjecucion.REINTENTO)
            {
                if (ScheduledTaskInfo != null)
                {
                    foreach (CLS_ConditionalTask_Info ConditionalInfo in ScheduledTaskInfo.ConditionalTasks)
                    {
                        // Condition 0 runs after every scheduled or retry run, success or not. Any
                        // other condition must equal the status number and also needs
                        // PerformConditionalTasks, which is set on a success or on every
                        // Retries-th retry; for example, a condition of 1 runs after a success
                        // whose status is 1.
                        if (ConditionalInfo.Condition == 0 || (PerformConditionalTasks && (int)result == ConditionalInfo.Condition))
                            PerformConditionalTask(ConditionalInfo, (int)result, ExecutionInfo);
                    }
                }
            }
            return BitacoraInfo;
        }

        /// <summary>
        /// Status numbers 1 and 3 count as success for every status enum used here; anything else,
        /// including the 0 of an unknown task, is failure.
        /// </summary>
        public bool ExecutedSuccessfully(int status)
        {
            if(status == 1 || status == 3)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs the task named by a conditional entry in CONDICIONAL mode with no scheduled task,
        /// so no schedule state is saved and no further conditional tasks follow. A null entry or a
        /// blank key does nothing, and a key with no task found, like any other exception, is only
        /// logged.
        /// </summary>
        public void PerformConditionalTask(CLS_ConditionalTask_Info ConditionalTask, int TaskResult, CLS_Execution_Info ExecutionInfo)
        {
            try
            {
                if (ConditionalTask == null)
                    return;

                if (string.IsNullOrWhiteSpace(ConditionalTask.ConditionalTaskKey))
                    return;

                CLS_Task_Info TaskInfo = ConfigurationBal.GetEntityTask(ConditionalTask.ConditionalTaskKey);

                if (TaskInfo == null)
                    throw new Exception(string.Format("No se encontró la tarea condicional con la clave {0}", ConditionalTask.ConditionalTaskKey));

                PerformTask(TaskInfo, null, ExecutionInfo, eModoEjecucion.CONDICIONAL);

            }
            catch (Exception ex)
            {
                Funciones.Log(string.Format("Tarea condicional. {0}", ex.Message), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// With BackgroundApp the application is started directly through
        /// Funciones.ExecuteApplication. Otherwise the method makes sure a Windows Task Scheduler
        /// task for ServerZero.exe EXEC exists, writes a temporary task file under a new id and
        /// writes event 1000 to the event log, and success then means only that the event entry was
        /// written. Every failure, including a missing file, becomes
        /// APLICACION_NO_EJECUTADA_CORRECTAMENTE with the exception text in msg.
        /// </summary>
        public eEstatusEjecutarAplicacion PerformExecuteApplication(CLS_Task_Info TaskInfo, out string msg)
        {
            eEstatusEjecutarAplicacion EjecutarAplicacion;
            try
            {
                msg = string.Empty;

                FileInfo FileInfo = new FileInfo(TaskInfo.Path);

                if (!FileInfo.Exists)
                    throw new Exception("Aplicación no encontrada, verifique que la aplicación exista en la ruta indicada");

                if (TaskInfo.BackgroundApp)
                {
                    Funciones.ExecuteApplication(TaskInfo.Path, TaskInfo.Parameters);
                    msg = "Applicación ejecutada";
                    EjecutarAplicacion = eEstatusEjecutarAplicacion.APLICACION_EJECUTADA_CORRECTAMENTE;
                    return EjecutarAplicacion;
                }

                if (!CLS_WinTaskScheduler.ServerZeroTaskExists())
                {
                    // Obtener el usuario actual de Windows
                    string CurrentWinUser = Funciones.GetWindowsCurrentUserName();
                    // Obtener la lista de usuarios de Windows
                    List<string> UsersList = Funciones.GetWindowsUsersNames();

                    // por defecto la tarea se creará para el usuario actual
                    string WinUserTask = CurrentWinUser;
                    // obtener el nombre de usuario registrado, si existe y está en la lista de usaurios de windows, este se establece como nombre de usuario para la tarea
                    string RegedWinUser = Funciones.LoadCurrentWinUser();
                    // The registered user is used only when it matches a Windows user name,
                    // compared without regard to case; otherwise the current user is kept.
                    if (!string.IsNullOrWhiteSpace(RegedWinUser) && UsersList.Contains(RegedWinUser, StringComparer.OrdinalIgnoreCase))
                        WinUserTask = RegedWinUser;

                    CLS_WinTaskScheduler.CreateServerZeroTask(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServerZero.exe"), "EXEC", WinUserTask);
                }

                // Checked again because the creation step may not have produced the task.
                if (!CLS_WinTaskScheduler.ServerZeroTaskExists())
                {
                    throw new Exception(string.Format("No existe la tarea <{0}> o no pudo ser creada en el programador de tareas de Windows.", CLS_WinTaskScheduler.ServerZeroWinTask));
                }

                CLS_ExcuteApp_Info ExecuteApp_Info = new CLS_ExcuteApp_Info();
                ExecuteApp_Info.ApplicationPath = TaskInfo.Path;
                ExecuteApp_Info.Params = TaskInfo.Parameters;
                ExecuteApp_Info.TimeOut = 0;
                string guid = Funciones.GenerateId();
                Funciones.CreateTempTaskToExecute(guid, ExecuteApp_Info);

                if (Funciones.EventLogWriteEntry(string.Format("Ejecutar aplicación ({0}): {1} {2}", TaskInfo.TaskDescription, TaskInfo.Path, TaskInfo.Parameters), EventLogEntryType.Information, 1000))
                {
                    EjecutarAplicacion = eEstatusEjecutarAplicacion.APLICACION_EJECUTADA_CORRECTAMENTE;
                }
                else
                {
                    throw new Exception("No fue posible ejecutar la aplicación, no se pudo generar el registro de evento correspondiente");
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                EjecutarAplicacion = eEstatusEjecutarAplicacion.APLICACION_NO_EJECUTADA_CORRECTAMENTE;
            }
            return EjecutarAplicacion;
        }

        /// <summary>
        /// Runs each listed task through PerformTask in LISTA_DE_TAREAS mode and shares the
        /// caller's ExecutionInfo, so the entries carry the parent run's key. The result is failure
        /// if any returned log entry has Success false. An item whose run throws is logged and does
        /// not change the result, and a null list gives success. A listed task of list type runs
        /// its own list through the same path.
        /// </summary>
        public eEstatusEjecutarListaDeTareas PerformTaskList(CLS_Task_Info TaskInfo, CLS_Execution_Info ExecutionInfo)
        {
            bool success = true;
            if (TaskInfo.TasksList != null)
            {
                foreach (CLS_Task_Info.CLS_TaskList_Info TaskListInfo in TaskInfo.TasksList)
                {
                    try
                    {
                        CLS_Task_Info ConfigTaskInfo = ConfigurationBal.GetEntityTask(TaskListInfo.TaskKey);
                        CLS_Bitacora_Info BitacoraInfo = PerformTask(ConfigTaskInfo, null, ExecutionInfo, eModoEjecucion.LISTA_DE_TAREAS);

                        if (BitacoraInfo != null)
                            if (!BitacoraInfo.Success)
                                success = false;
                            
                    }
                    catch (Exception ex)
                    {
                        Funciones.Log(string.Format("Ejecutar lista de tareas. {0}. {1}", TaskInfo.TaskDescription, ex.Message), EventLogEntryType.Error);
                    }
                }
            }
            if (success)
                return eEstatusEjecutarListaDeTareas.TODAS_LAS_TAREAS_SE_EJECUTARON_CORRECTAMENTE;

            return eEstatusEjecutarListaDeTareas.NO_TODAS_LAS_TAREAS_SE_EJECUTARON_CORRECTAMENTE;
        }

        /// <summary>
        /// Loads the global mail settings and the template named by the task, then maps SendMail's
        /// bool to the status. msg stays empty when SendMail returns false and holds the exception
        /// text when a step throws.
        /// </summary>
        public eEstatusEnviarCorreo PerformSendMail(CLS_Task_Info TaskInfo, out string msg)
        {
            try
            {
                CLS_EmailConfig_Info EmailConfiguration = ConfigurationBal.GetEntityEmailConfig();
                CLS_EmailTemplate_Info EmailTemplate = ConfigurationBal.GetEntityEmailTemplate(TaskInfo.EmailTemplateKey);
                msg = string.Empty;
                if (Funciones.SendMail(EmailConfiguration, EmailTemplate))
                {
                    return eEstatusEnviarCorreo.CORREO_ENVIADO;
                }
                else
                {
                    return eEstatusEnviarCorreo.CORREO_NO_PUDO_SER_ENVIADO;
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                return eEstatusEnviarCorreo.CORREO_NO_PUDO_SER_ENVIADO;
            }
        }

        /// <summary>
        /// Builds one payload from the task and attaches LastTaskResults, the entries logged so far
        /// for the current scheduled row. Index selects the audience: 0 sends once per non-blank
        /// user line with a project user filter on the upper-cased name, 1 sends once with a
        /// project priority filter, and 2 sends once to the listed user tokens. An exception from
        /// any send returns the failure status, though earlier sends in the same call have already
        /// gone out.
        /// </summary>
        public eEstatusEnviarNotificacionPush PerformPushNotification(CLS_Task_Info TaskInfo, out string msg)
        {
            try
            {
                CLS_PushNotifications.PushNotificationInfo PushNotifications = new CLS_PushNotifications.PushNotificationInfo();

                PushNotifications.Authorization = TaskInfo.Authorization;
                PushNotifications.App_Id = TaskInfo.AppId;
                PushNotifications.Message = TaskInfo.Message;
                PushNotifications.DataInfo = new CLS_PushNotifications.PushNotificationDataInfo();
                PushNotifications.DataInfo.Title = TaskInfo.Title;
                PushNotifications.DataInfo.Description = TaskInfo.Description;
                PushNotifications.DataInfo.NotificationDate = DateTime.Now;
                PushNotifications.DataInfo.Priority = TaskInfo.Parameters;
                PushNotifications.DataInfo.Tasks = LastTaskResults;
               

                switch (TaskInfo.Index)
                {
                    case 0:
                        {
                            // User holds one entry per line, split on Environment.NewLine, with
                            // empty entries dropped.
                            foreach (string user in TaskInfo.User.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
                            {
                                if (string.IsNullOrWhiteSpace(user))
                                    continue;

                                PushNotifications.Filters = CLS_PushNotifications.GetProjectUserFilter(TaskInfo.ProjectId, user.Trim().ToUpper());
                                CLS_PushNotifications.SendPushNotification(PushNotifications);
                            }
                            break;
                        }
                    case 1:
                        {
                            PushNotifications.Filters = CLS_PushNotifications.GetProjectPriorityFilter(TaskInfo.ProjectId, TaskInfo.Priority);
                            CLS_PushNotifications.SendPushNotification(PushNotifications);
                            break;
                        }
                    case 2:
                        {
                            PushNotifications.UsersTokens = new List<string>();
                            // Tokens are trimmed and de-duplicated without regard to case, and the
                            // first spelling is kept.
                            foreach (string user in TaskInfo.User.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
                            {
                                if (!PushNotifications.UsersTokens.Contains(user.Trim(), StringComparer.OrdinalIgnoreCase))
                                    PushNotifications.UsersTokens.Add(user.Trim());
                            }

                            CLS_PushNotifications.SendPushNotification(PushNotifications);
                            break;
                        }
                }

                msg = string.Empty;
                return eEstatusEnviarNotificacionPush.NOTIFICACION_PUSH_ENVIADA;
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                return eEstatusEnviarNotificacionPush.NOTIFICACION_PUSH_NO_PUDO_SER_ENVIADA;
            }
        }

        /// <summary>
        /// Builds a SQL connection string from the task's server, user, password and database, and
        /// lets IsDataBaseAvailable set msg. A throw while building the string is also reported as
        /// inaccessible.
        /// </summary>
        public eEstatusMonitorearBaseDeDatos MonitoringDataBaseStatus(CLS_Task_Info TaskInfo, out string msg)
        {
            try
            {
                string connectionString = Funciones.BuildSQLConnectionString(TaskInfo.Server, TaskInfo.User, TaskInfo.Password, TaskInfo.DataBase);
                if (CLS_SqlConnection_DAL.IsDataBaseAvailable(connectionString, out msg))
                {
                    return eEstatusMonitorearBaseDeDatos.BASE_DE_DATOS_RESPONDE_CORRECTAMENTE;
                }
                else
                {
                    return eEstatusMonitorearBaseDeDatos.BASE_DE_DATOS_INACCESIBLE;
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                return eEstatusMonitorearBaseDeDatos.BASE_DE_DATOS_INACCESIBLE;
            }
        }

        /// <summary>
        /// There is no try/catch here, so an exception from IsHostAvailable propagates out of
        /// PerformTask before any schedule state or log entry is saved.
        /// </summary>
        public eEstatusMonitorearEquipoEnRed MonitoringHostStatus(CLS_Task_Info TaskInfo, out string msg)
        {
            if (Funciones.IsHostAvailable(TaskInfo.Server, out msg))
            {
                return eEstatusMonitorearEquipoEnRed.EQUIPO_EN_RED_RESPONDE_CORRECTAMENTE;
            }
            else
            {
                return eEstatusMonitorearEquipoEnRed.EQUIPO_EN_RED_INACCESIBLE;
            }
        }

        /// <summary>
        /// Asks the application registered under TaskInfo.AppId, through the socket server, whether
        /// it is running. No response means not responding; otherwise the response's OK flag
        /// decides and its Description becomes msg. A null Server throws inside the try and is
        /// reported as not responding.
        /// </summary>
        public eEstatusMonitorearAplicación MonitoringApplication(CLS_Task_Info TaskInfo, out string msg)
        {
            try
            {
                msg = string.Empty;

                CLS_ServerZeroClient.Request request = new CLS_ServerZeroClient.Request();
                request.ResquestType = CLS_ServerZeroClient.eRequestType.CheckModuleIsRunning;
                request.RequestDate = DateTime.Now;
                request.Description = "ServerZero está solicitando el estatus de la aplicación.";

                CLS_ServerZeroClient.Response response = Server.SendRequest(TaskInfo.AppId, request);
                if (response == null)
                {
                    msg = "La aplicación no respondió, verifique que se encuentre en ejecución.";
                    return eEstatusMonitorearAplicación.NO_RESPONDE_CORRECTAMENTE;
                }
                msg = response.Description;

                if (response.OK)
                {
                    return eEstatusMonitorearAplicación.RESPONDE_CORRECTAMENTE;
                }
                else
                {
                    return eEstatusMonitorearAplicación.NO_RESPONDE_CORRECTAMENTE;
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                return eEstatusMonitorearAplicación.NO_RESPONDE_CORRECTAMENTE;
            }
        }

        /// <summary>
        /// Loads a .dll, picks the newest versioned sibling, creates CLS_Execute with its
        /// parameterless constructor and calls ExecuteOption(Parameters, folder of the configured
        /// file). A null or blank return is success. Any other returned text, and every exception,
        /// becomes the failure status with that text in msg.
        /// </summary>
        public eEstatusEjecutarProceso PerformExecuteProcess(CLS_Task_Info TaskInfo, out string msg)
        {
            try
            {
                msg = string.Empty;

                FileInfo FileInfo = new FileInfo(TaskInfo.Path);
                if (FileInfo.Extension.ToLower() != ".dll")
                    throw new Exception("El archivo seleccionado no es un DLL");

                // Matches a version segment such as .v1.2 or .v1.2.3; a bare .v2 has no dotted
                // part and is not matched.
                Regex rx = new Regex(@"\.v\d+(\.\d+)+");

                // el nombre del servicio se obtiene sin la versión
                string dllname = rx.Replace(Path.GetFileNameWithoutExtension(FileInfo.Name.ToLower()), "");
                
                // tomando una lista de los dlls hermanos del servicio (mismo nombre sin la versión)
                // para ordenarlos por versión de forma desc y tomar el mas reciente; uno sin versión
                // queda al final
                var DLLFilePath = new DirectoryInfo(FileInfo.DirectoryName).GetFiles("*.dll")
                       .Where(x => rx.Replace(Path.GetFileNameWithoutExtension(x.Name.ToLower()), "") == dllname)
                       .OrderByDescending(x => Version.TryParse(rx.Match(x.Name.ToLower()).Value.TrimStart('.', 'v'), out Version DllVersion) ? DllVersion : new Version())
                       .ToArray();

                // With reports.v1.2.dll, reports.v1.10.dll and reports.dll in the folder, any of
                // them as the configured file gives the base name reports, and the sorted list
                // starts with reports.v1.10.dll because versions compare number by number. A
                // version that Version.TryParse rejects sorts like an unversioned file, as 0.0.
                string SelectedDllFilePath = string.Empty;
                if (DLLFilePath != null && DLLFilePath.Length > 0)
                    SelectedDllFilePath = DLLFilePath[0].FullName;

                // Used only when no sibling was found; the configured path is then taken as is.
                if (string.IsNullOrWhiteSpace(SelectedDllFilePath))
                    SelectedDllFilePath = FileInfo.FullName;

                if (!File.Exists(SelectedDllFilePath))
                    throw new Exception("El archivo DLL especificado no existe");

                if (string.IsNullOrEmpty(TaskInfo.Parameters))
                    throw new Exception("No se recbieron los parámetros para la ejecución");

                // Looks up CLS_Execute by its full name, so the class must sit outside any
                // namespace.
                Type Clase = Assembly.LoadFrom(SelectedDllFilePath).GetType("CLS_Execute");

                if (Clase == null)
                    throw new Exception("No existe la clase \"CLS_Execute\" en el DLL especificado");

                // A class without a public parameterless constructor makes GetConstructor return
                // null and the call throw, which ends in the failure status.
                object Objeto = Clase.GetConstructor(Type.EmptyTypes).Invoke(new object[] { });

                // Looking up the method by name alone throws AmbiguousMatchException when
                // ExecuteOption is overloaded, which also ends in the failure status.
                MethodInfo Metodo = Clase.GetMethod("ExecuteOption");

                if (Metodo == null)
                    throw new Exception("No existe la función \"ExecuteOption(System.String, System.String)\" en la clase \"CLS_Execute\" dentro del DLL especificado");

                // The second argument is the folder of the configured file, which is the same
                // folder the selected DLL was taken from.
                object valorRetorno = Metodo.Invoke(Objeto, new object[] { TaskInfo.Parameters, FileInfo.DirectoryName });

                if (valorRetorno == null || string.IsNullOrWhiteSpace(valorRetorno.ToString()))
                {
                    msg = string.Format("DLL ejecutado: {0}", Path.GetFileName(SelectedDllFilePath));
                    return eEstatusEjecutarProceso.PROCESO_EJECUTADO_CORRECTAMENTE;
                }
                else
                {
                    throw new Exception(valorRetorno.ToString());
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                return eEstatusEjecutarProceso.PROCESO_NO_EJECUTADO_CORRECTAMENTE;
            }
        }
        #endregion
    }

    #endregion
}
#endregion
