/*
 * Static helpers for IDs, logging, mail, SQL connection strings, ping checks, launching processes,
 * Windows user lookups and task classification. Logging writes to a dated text file under LOG and
 * then to the Windows event log. A per-thread flag stops the two paths from recursing into each
 * other when the event log fails. The TEMP\APPEXEC folder acts as a hand-off queue:
 * CreateTempTaskToExecute writes one JSON file per key, and ExecuteTaskApplication runs and
 * deletes the oldest file. Every file read and write goes through the three retry helpers at the
 * end, which keep trying until a timeout in milliseconds passes.
 */
using LORVAVEX.PROCNASA.DataAccess;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Data;
using System.IO;
using System.Net.NetworkInformation;
using System.Threading;
using LORVAVEX.PROCNASA.BusinessLayer;
using System.Linq;
using System.Configuration;
using System.Management;
using System.Security.Principal;
using LORVAVEX;
using LORVAVEX.PROCNASA.EntityObjects;
using static ServerZeroCore.Global.Enumeradores;

namespace ServerZeroCore.Global
{
    public class Funciones
    {
        /// <summary>
        /// Set while EventLogWriteEntry reports its own failure through Log. Because it is
        /// [ThreadStatic], a failure on one thread does not mute a report from another thread.
        /// </summary>
        [ThreadStatic]
        private static bool m_InEventLogError;

        /// <summary>
        /// Builds a fresh generator from Seed on every call, so a given seed always yields the same
        /// letter, including its case.
        /// </summary>
        public static char GetRandomLetter(int Seed = 0)
        {
            return GetRandomLetter(new Random(Seed));

        }

        public static char GetRandomLetter(Random rnd)
        {
            // Converts 65 plus a value from 0 to 25 to a char, which gives an uppercase letter
            // from A to Z.
            char RandomLetter = System.Convert.ToChar(65 + rnd.Next(26));
            // Next(100) returns 0 to 99, so the letter keeps its upper case for 50 of the 100
            // values and is lowercased for the other 50.
            return System.Convert.ToChar(rnd.Next(100) >= 50 ? RandomLetter.ToString() : RandomLetter.ToString().ToLower());
        }

        public static string GenerateId()
        {
            // The 1 ms pause happens before both the seed and the timestamp are read, so
            // back-to-back calls on one thread can land on different milliseconds.
            Thread.Sleep(1);
            // Seeding with the current millisecond allows only 1000 distinct seeds, so calls that
            // read the same millisecond value produce the same three letters.
            Random rnd = new Random(DateTime.Now.Millisecond);
            // The result is three letters followed by the 17-digit yyyyMMddHHmmssfff timestamp, 20
            // characters in all. ToUpper undoes the random lowercasing of the letters.
            return String.Format("{0}{1}{2}{3}", GetRandomLetter(rnd), GetRandomLetter(rnd), GetRandomLetter(rnd), DateTime.Now.ToString("yyyyMMddHHmmssfff")).ToUpper();
        }

        public static void Log(string msg, EventLogEntryType EntryType, int EventId = 0)
        {
            try
            {
                // Line layout: the timestamp, " - ", the entry type name, the event id in
                // parentheses, ": ", then the trimmed message and a newline. For example, an error
                // with id 0 produces "Error(0): " after the time.
                string LineMsg = string.Format("{0} - {1}({2}): {3}{4}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), Enum.GetName(EntryType.GetType(), EntryType), EventId, msg.Trim(), Environment.NewLine);

                // One file per day, LOG\yyyyMMdd.txt under the application base directory. The
                // folder is created on first use.
                string BasePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LOG");
                string FileName = String.Format("{0}.txt", DateTime.Now.ToString("yyyyMMdd"));
                string FilePath = Path.Combine(BasePath, FileName);
                if (!Directory.Exists(BasePath))
                {
                    Directory.CreateDirectory(BasePath);
                }

                // Keeps retrying for up to 10000 ms, so a file that is briefly held open elsewhere
                // does not lose the line.
                FileAppendAllText(FilePath, LineMsg, 10000d);
            }
            catch (Exception ex)
            {
                // A failed file write is only echoed to the console. The event-log write in the
                // finally block still runs.
                Console.WriteLine(ex.Message);
            }
            finally
            {
                // Runs whether or not the file write succeeded, so every Log call also tries the
                // Windows event log.
                Funciones.EventLogWriteEntry(msg, EntryType, EventId);
            }
        }

        /// <summary>
        /// Registers the event source under the configured log name the first time it is missing,
        /// then writes the entry. Any failure makes it return false instead of throwing.
        /// </summary>
        public static bool EventLogWriteEntry(string msg, EventLogEntryType EntryType, int EventId = 0)
        {
            try
            {
                if (!System.Diagnostics.EventLog.SourceExists(Properties.Resources.EventSource))
                {
                    System.Diagnostics.EventLog.CreateEventSource(Properties.Resources.EventSource, Properties.Resources.EventRegisterName);
                }
                using (EventLog objEvent = new EventLog(Properties.Resources.EventRegisterName))
                {
                    objEvent.Source = Properties.Resources.EventSource;
                    objEvent.Log = Properties.Resources.EventRegisterName;
                    objEvent.WriteEntry(msg, EntryType, EventId);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Log calls back into this method from its finally block, so without this guard a
                // failing event log would recurse without end. Trace: the first failure sets the
                // flag and calls Log, and Log writes the file and calls back here. That second
                // failure sees the flag set, skips Log and returns false.
                if (!m_InEventLogError)
                {
                    m_InEventLogError = true;
                    try
                    {
                        Log(String.Format("Error al escribir en registro de eventos de windows. {0}", ex.Message), EntryType);
                    }
                    finally
                    {
                        // Cleared in finally so that the next, unrelated failure on this thread is
                        // reported again.
                        m_InEventLogError = false;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Sends a fixed test subject and body to Receivers. It reaches return true only when
        /// SendMail completes, because any SendMail error propagates out.
        /// </summary>
        public static bool SendMailTest(EntityObjects.CLS_EmailConfig_Info EmailConfigInfo, string Receivers)
        {
            EntityObjects.CLS_EmailTemplate_Info MailTemplateInfo = new EntityObjects.CLS_EmailTemplate_Info();
            MailTemplateInfo.Subject = "ServerZero - correo de prueba";
            MailTemplateInfo.Receivers = Receivers;
            MailTemplateInfo.Body = "Correo de prueba.";
            Funciones.SendMail(EmailConfigInfo, MailTemplateInfo);
            return true;
        }

        /// <summary>
        /// Checks the settings and the template in order and throws an Exception whose message
        /// names the first problem found. When it succeeds it returns true; it never returns false.
        /// </summary>
        public static bool SendMail(EntityObjects.CLS_EmailConfig_Info EmailConfigInfo, EntityObjects.CLS_EmailTemplate_Info MailTemplateInfo)
        {
            try
            {
                if (EmailConfigInfo == null) throw new Exception("No se recibió la configuración de correo.");
                if (MailTemplateInfo == null) throw new Exception("No se recibió la plantilla de correo.");
                if (string.IsNullOrWhiteSpace(EmailConfigInfo.Server)) throw new Exception("No se recibió el servidor de correo.");
                // Port 0 passes this check. Only values outside 0 to 65535 are rejected.
                if (EmailConfigInfo.Port < 0 || EmailConfigInfo.Port > 65535) throw new Exception("El puerto está fuera del rango [0-65535].");
                if (string.IsNullOrWhiteSpace(EmailConfigInfo.Login)) throw new Exception("No se recibió una cuenta de correo.");
                if (!LORVAVEX.PROCNASA.BusinessLayer.CLS_Email.IsValidEmailAddress(EmailConfigInfo.Login)) throw new Exception("El correo de salida no es válido.");
                if (string.IsNullOrWhiteSpace(EmailConfigInfo.Password)) throw new Exception("No se recibió la contraseña de la cuenta de correo.");

                if (string.IsNullOrWhiteSpace(MailTemplateInfo.Receivers)) throw new Exception("Sin destinatarios.");

                // Splits Receivers on ';', trims each piece and keeps only non-empty valid
                // addresses, dropping bad pieces silently. Example: a valid address, a malformed
                // one and a trailing ';' yield one receiver.
                StringCollection Receivers = new StringCollection();
                foreach (string rec in MailTemplateInfo.Receivers.Split(';'))
                {
                    if (!string.IsNullOrEmpty(rec.Trim()) && LORVAVEX.PROCNASA.BusinessLayer.CLS_Email.IsValidEmailAddress(rec.Trim()))
                    {
                        Receivers.Add(rec.Trim());
                    }
                }

                // Throws only when no piece survived the filter above.
                if (Receivers.Count <= 0) throw new Exception("Los destinatarios no son válidos.");

                LORVAVEX.PROCNASA.BusinessLayer.CLS_Email objEmail = new LORVAVEX.PROCNASA.BusinessLayer.CLS_Email();
                LORVAVEX.PROCNASA.EntityObjects.CLS_EmailSenderInfo EmailSenderInfo = new LORVAVEX.PROCNASA.EntityObjects.CLS_EmailSenderInfo();
                EmailSenderInfo.SmtpServer = EmailConfigInfo.Server;
                EmailSenderInfo.SmtpPort = EmailConfigInfo.Port;
                EmailSenderInfo.SmtpLogin = EmailConfigInfo.Login;
                EmailSenderInfo.SmtpPassword = EmailConfigInfo.Password;
                // The login account doubles as the From address, next to the fixed display name.
                EmailSenderInfo.Sender = EmailConfigInfo.Login;
                EmailSenderInfo.ReceiverList = Receivers;
                EmailSenderInfo.EnableSSL = EmailConfigInfo.EnableSSL;
                EmailSenderInfo.UseHtml = true;
                EmailSenderInfo.Subject = MailTemplateInfo.Subject;
                EmailSenderInfo.DisplayName = "ServerZero";
                EmailSenderInfo.Body = MailTemplateInfo.Body;
                // A second validity check made by the mail library itself. A rejection here
                // becomes an exception rather than a false return.
                if (objEmail.IsValidForSend(EmailSenderInfo))
                {
                    objEmail.SendEmailMessage(EmailSenderInfo);
                    return true;
                }
                else
                {
                    throw new Exception("El correo no es válido para ser enviado.");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Validation errors are rethrown with a "BuildSQLConnectionString: " prefix. The SqlHelper
        /// call sits outside the try, so its own exceptions pass through without the prefix.
        /// </summary>
        public static string BuildSQLConnectionString(string Server, string User, string Password, string DataBase)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(Server)) throw new Exception("No se recibió el servidor.");
                if (string.IsNullOrWhiteSpace(User)) throw new Exception("No se recibió el usuario.");
                if (string.IsNullOrWhiteSpace(Password)) throw new Exception("No se recibió la contraseña");
                if (string.IsNullOrWhiteSpace(DataBase)) throw new Exception("No se recibió el nombre de la base de datos.");
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("BuildSQLConnectionString: {0}", ex.Message));
            }
            return SqlHelper.BuildSQLConnectionString(Server, User, Password, DataBase);
        }

        /// <summary>
        /// Pings ip once and waits up to timeout ms, 5000 by default. Any failure, including an
        /// exception thrown by Send, returns false with the reason in ErrorMessage. Success leaves
        /// ErrorMessage empty.
        /// </summary>
        public static bool IsHostAvailable(string ip, out string ErrorMessage, int timeout = 5000)
        {
            try
            {
                ErrorMessage = string.Empty;
                using (var p = new System.Net.NetworkInformation.Ping())
                {
                    PingReply reply = p.Send(ip, timeout);
                    if (reply == null)
                    {
                        throw new Exception("No se pudo evaluar la conexión.");
                    }
                    else if (reply.Status != IPStatus.Success)
                    {
                        // The reason given is the IPStatus member name, for example TimedOut.
                        throw new Exception(Enum.GetName(typeof(IPStatus), reply.Status));
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Maps each enum value, as an int, to its name. When several names share one value, the
        /// first name that Enum.GetNames returns is kept and later aliases are skipped.
        /// </summary>
        public static Dictionary<int, string> EnumToDictionary(Type enumType)
        {
            Dictionary<int, string> dict = new Dictionary<int, string>();
            foreach (string name in Enum.GetNames(enumType))
            {
                Object val = Enum.Parse(enumType, name);
                if (!dict.ContainsKey((int)val))
                {
                    dict.Add((int)val, name);
                }
            }
            return dict;
        }

        /// <summary>
        /// Starts AppPath with Params and blocks until the process exits. TimeOut is in minutes,
        /// and 0 or less waits without limit. Example: TimeOut 2 waits up to 120000 ms, then kills
        /// the process and reports failure. Errors, including a missing file, are logged and
        /// returned as the failure status, not thrown.
        /// </summary>
        public static eEstatusEjecutarAplicacion ExecuteApplication(string AppPath, string Params, int TimeOut = 0)
        {
            try
            {
                FileInfo FInfo = new FileInfo(AppPath);
                if (!FInfo.Exists) throw new Exception(String.Format("No se encontró la aplicación: {0}", AppPath));
                ProcessStartInfo PStartInfo = new ProcessStartInfo();
                using (Process proc = new Process())
                {
                    PStartInfo.FileName = FInfo.FullName;
                    // The working directory is the executable's own folder, so relative paths used
                    // by the launched program resolve from there.
                    PStartInfo.WorkingDirectory = FInfo.DirectoryName;
                    PStartInfo.Arguments = Params;
                    proc.StartInfo = PStartInfo;
                    proc.Start();
                    if (TimeOut > 0)
                    {
                        if (!proc.WaitForExit(TimeOut * 60000))
                        {
                            proc.Kill();
                            throw new Exception("La aplicación ´tardó en responder, por lo que se cerró forzadamente");
                        }
                    }
                    else
                    {
                        proc.WaitForExit();
                    }
                }
                return eEstatusEjecutarAplicacion.APLICACION_EJECUTADA_CORRECTAMENTE;
            }
            catch (Exception ex)
            {
                Funciones.Log("Ejecutar aplicación. " + ex.Message, EventLogEntryType.Error);
                return eEstatusEjecutarAplicacion.APLICACION_NO_EJECUTADA_CORRECTAMENTE;
            }
        }

        /// <summary>
        /// Queues one run of an application by serializing ExecAppInfo to JSON in
        /// TEMP\APPEXEC\&lt;ScheduledKey&gt;.szt, where ExecuteTaskApplication picks it up. A blank
        /// key or null info does nothing. Writing again with the same key overwrites the earlier
        /// file, so each key has at most one pending entry.
        /// </summary>
        public static void CreateTempTaskToExecute(string ScheduledKey, EntityObjects.CLS_ExcuteApp_Info ExecAppInfo)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(ScheduledKey))
                {
                    if (ExecAppInfo != null)
                    {
                        string BasePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TEMP", "APPEXEC");
                        if (!Directory.Exists(BasePath))
                        {
                            Directory.CreateDirectory(BasePath);
                        }
                        string FilePath = Path.Combine(BasePath, String.Format("{0}.szt", ScheduledKey)); //ServerZero Task
                        string FileContent = LORVAVEX.PROCNASA.BusinessLayer.CLS_Json.SerializeObject(ExecAppInfo);

                        Funciones.FileWriteAllText(FilePath, FileContent, 10000d);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including the write helper giving up after its 10000 ms of retries,
                // is rethrown with the method name as a prefix.
                throw new Exception(String.Format("CreateTempTaskToExecute: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Handles at most one queued file per call, the oldest by creation time, and waits for the
        /// program it starts. Draining several entries takes several calls. Outer failures are
        /// logged, not thrown.
        /// </summary>
        public static void ExecuteTaskApplication()
        {
            try
            {
                DirectoryInfo DirBase = new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TEMP", "APPEXEC"));
                if (!DirBase.Exists) return;

                // Ordering by CreationTime makes the queue run in order of file creation, oldest
                // first.
                FileInfo[] Files = DirBase.GetFiles("*.szt").OrderBy(p => p.CreationTime).ToArray();
                if (Files.Length <= 0) return;
                EntityObjects.CLS_ExcuteApp_Info ExecAppInfo = null;
                try
                {
                    string FileContent = Funciones.FileReadAllText(Files[0].FullName, 10000d);
                    // The file is deleted before parsing, so content that fails to deserialize is
                    // not tried again. If the read or the delete itself fails, the exception is
                    // swallowed, ExecAppInfo stays null and the file remains for a later call.
                    File.Delete(Files[0].FullName);
                    ExecAppInfo = LORVAVEX.PROCNASA.BusinessLayer.CLS_Json.DeserializeObject(FileContent, typeof(EntityObjects.CLS_ExcuteApp_Info)) as EntityObjects.CLS_ExcuteApp_Info;
                }
                catch (Exception)
                {
                }

                if (ExecAppInfo != null)
                {
                    if (!string.IsNullOrWhiteSpace(ExecAppInfo.ApplicationPath))
                    {
                        FileInfo FInfo = new FileInfo(ExecAppInfo.ApplicationPath);
                        // A missing executable ends the call quietly. The queue file is already
                        // gone, so that run is dropped.
                        if (!FInfo.Exists) return;
                        ProcessStartInfo PStartInfo = new ProcessStartInfo();

                        PStartInfo.FileName = FInfo.FullName;
                        PStartInfo.WorkingDirectory = FInfo.DirectoryName;
                        PStartInfo.Arguments = ExecAppInfo.Params;

                        // Redirecting the standard streams requires UseShellExecute to be false.
                        PStartInfo.UseShellExecute = false;
                        PStartInfo.RedirectStandardInput = true;
                        PStartInfo.RedirectStandardOutput = true;
                        PStartInfo.RedirectStandardError = true;

                        using (Process proc = new Process())
                        {
                            proc.StartInfo = PStartInfo;
                            proc.Start();
                            // Both outputs are read while the program runs, so one that fills a
                            // redirect buffer is not blocked until it is killed, or for ever when
                            // TimeOut is 0.
                            System.Threading.Tasks.Task<string> StandardErrorTask = proc.StandardError.ReadToEndAsync();
                            System.Threading.Tasks.Task<string> StandardOutputTask = proc.StandardOutput.ReadToEndAsync();

                            if (ExecAppInfo.TimeOut > 0)
                            {
                                // TimeOut is in minutes, so 5 becomes 300000 ms. When it expires,
                                // the process is killed and the method carries on without logging.
                                if (!proc.WaitForExit(ExecAppInfo.TimeOut * 60000))
                                {
                                    proc.Kill();
                                }
                            }
                            else
                            {
                                proc.WaitForExit();
                            }

                            // After the process exits or is killed its pipes close, so both reads
                            // complete and these Result calls return the full captured text.
                            string StandardError = StandardErrorTask.Result;
                            string StandardOutput = StandardOutputTask.Result;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Funciones.Log(String.Format("ExecuteTaskApplication: {0}", ex.Message), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Lists the accounts that the WMI class Win32_UserAccount returns, each formatted as
        /// Domain\Name. Any WMI error is rethrown with the method name as a prefix.
        /// </summary>
        public static List<String> GetWindowsUsersNames()
        {
            try
            {
                List<String> Users = new List<string>();

                ObjectQuery distroQuery
                = new SelectQuery("Win32_UserAccount");
                ManagementObjectSearcher searcherDistro
                   = new ManagementObjectSearcher(distroQuery);

                foreach (ManagementObject distro in searcherDistro.Get())
                {
                    Users.Add(string.Format("{0}\\{1}", distro["Domain"].ToString(), distro["Name"].ToString())); // this is the full system name (domain\user)
                }
                return Users;
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("GetWindowsUsersNames: {0}", ex.Message));
            }
        }

        public static string GetWindowsCurrentUserName()
        {
            try
            {
                // WindowsIdentity.Name is in Domain\User form, the same shape that
                // GetWindowsUsersNames produces.
                return WindowsIdentity.GetCurrent().Name;
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("GetWindowsCurrentUserName: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Stores the current Windows user name in TEMP\UserToExecApps.txt, replacing any earlier
        /// contents. LoadCurrentWinUser reads the same file back.
        /// </summary>
        public static void SaveCurrentWinUser()
        {
            try
            {
                string BasePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TEMP");
                if (!Directory.Exists(BasePath))
                {
                    Directory.CreateDirectory(BasePath);
                }
                string FilePath = Path.Combine(BasePath, "UserToExecApps.txt");
                Funciones.FileWriteAllText(FilePath, Funciones.GetWindowsCurrentUserName(), 10000d);
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("SaveCurrentWinUser: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Returns the trimmed name saved by SaveCurrentWinUser, or null when the TEMP folder is
        /// missing or reading fails. If TEMP exists but the file does not, FileReadAllText keeps
        /// retrying for about 10 seconds before null comes back.
        /// </summary>
        public static string LoadCurrentWinUser()
        {
            try
            {
                //Determinar cuál fue el último usuario con el que se inicio sesión (el que abrió ServerZero)
                string BasePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TEMP");
                if (!Directory.Exists(BasePath))
                {
                    return null;
                }
                string FilePath = Path.Combine(BasePath, "UserToExecApps.txt");
                return Funciones.FileReadAllText(FilePath, 10000d).Trim();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// For a task list, every member row in TaskGroup must pass the single-task check, and one
        /// failing member or a list with no rows makes the result false. Members are checked with
        /// the one-argument overload, so a nested list counts as monitoring without its own members
        /// being examined. Any other type goes straight to that type check.
        /// </summary>
        public static bool IsMonitoringTask(BusinessLayer.CLS_Configuration_BAL ConfigurationBal, EntityObjects.CLS_Task_Info TaskInfo)
        {
            if (TaskInfo.TaskType == eTipoTarea.LISTA_DE_TAREAS)
            {
                // Builds a DataTable filter of the form TaskListKey = '<key>' to fetch the list's
                // member rows.
                DS_Configuration.TaskGroupRow[] TaskListDetailRow = ConfigurationBal.Configuration.TaskGroup.Select(String.Format("{0} = '{1}'", EntityObjects.CLS_Task_Info.FieldName.TaskList.TaskListKey, TaskInfo.Key)) as DS_Configuration.TaskGroupRow[];
                if (TaskListDetailRow != null && TaskListDetailRow.Length > 0)
                {
                    foreach (DS_Configuration.TaskGroupRow DetailRow in TaskListDetailRow)
                    {
                        if (!IsMonitoringTask(ConfigurationBal.GetEntityTask(DetailRow.TaskKey))) return false;
                    }
                }
                else { return false; }//Ninguna tarea registrada
            }
            // A list that gets this far returns true here, because LISTA_DE_TAREAS is one of the
            // switch cases below.
            return IsMonitoringTask(TaskInfo);
        }

        /// <summary>
        /// Looks up the task named by the scheduled task's TaskKey and applies the list-aware check
        /// above.
        /// </summary>
        public static bool IsMonitoringTask(BusinessLayer.CLS_Configuration_BAL ConfigurationBal, EntityObjects.CLS_ScheduledTask_Info ScheduledTaskInfo)
        {
            EntityObjects.CLS_Task_Info TaskInfo = ConfigurationBal.GetEntityTask(ScheduledTaskInfo.TaskKey);
            return IsMonitoringTask(ConfigurationBal, TaskInfo);
        }

        /// <summary>
        /// Returns true for exactly the five task types listed below and false for every other
        /// eTipoTarea value.
        /// </summary>
        public static bool IsMonitoringTask(EntityObjects.CLS_Task_Info TaskInfo)
        {
            switch (TaskInfo.TaskType)
            {
                case eTipoTarea.LISTA_DE_TAREAS:
                case eTipoTarea.EJECUTAR_APLICACION:
                case eTipoTarea.EJECUTAR_COMANDO_SQL:
                case eTipoTarea.ENVIAR_CORREO:
                case eTipoTarea.ENVIAR_NOTIFICACION_PUSH:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Retries File.AppendAllText, sleeping 1 ms after each failure, until it succeeds or more
        /// than TimeOut ms have passed, then throws the last error caught. ElapsedTime starts at 0
        /// and TimeOut is clamped to 0 or more, so at least one attempt is always made. Example:
        /// with the default 10000, a file locked for 30 ms is written on a later try, while one
        /// locked for 15 s ends with the lock exception.
        /// </summary>
        public static void FileAppendAllText(string FilePath, string Content, double TimeOut = 10000d)
        {
            double ElapsedTime = 0d;
            if (TimeOut < 0d) TimeOut = 0d;
            DateTime Ini = DateTime.Now;
            // Replaced by the real exception after the first failed try, so callers see the
            // underlying IO error.
            Exception Ex = new Exception(String.Format("No fue posible escribir en el archivo: {0}", FilePath));
            while (ElapsedTime <= TimeOut)
            {
                try
                {
                    File.AppendAllText(FilePath, Content);
                    return;
                }
                catch (Exception ex)
                {
                    Ex = ex;
                    Thread.Sleep(1);
                }
                finally
                {
                    // Elapsed time is measured from the start and includes the sleeps, so the
                    // deadline counts waiting as well as the attempts.
                    ElapsedTime = (DateTime.Now - Ini).TotalMilliseconds;
                }
            }
            throw Ex;
        }

        /// <summary>
        /// Uses the same retry loop as FileAppendAllText, but each try replaces the whole file with
        /// Content.
        /// </summary>
        public static void FileWriteAllText(string FilePath, string Content, double TimeOut = 10000d)
        {
            double ElapsedTime = 0d;
            if (TimeOut < 0d) TimeOut = 0d;
            DateTime Ini = DateTime.Now;
            // Replaced by the real exception after the first failed try.
            Exception Ex = new Exception(String.Format("No fue posible leer el archivo: {0}", FilePath));
            while (ElapsedTime <= TimeOut)
            {
                try
                {
                    File.WriteAllText(FilePath, Content);
                    return;
                }
                catch (Exception ex)
                {
                    Ex = ex;
                    Thread.Sleep(1);
                }
                finally
                {
                    ElapsedTime = (DateTime.Now - Ini).TotalMilliseconds;
                }
            }
            throw Ex;
        }

        /// <summary>
        /// Uses the same retry loop and returns the file's text. A missing file is retried too, so
        /// the call uses up the full TimeOut before it throws.
        /// </summary>
        public static string FileReadAllText(string FilePath, double TimeOut = 10000d)
        {
            double ElapsedTime = 0d;
            if (TimeOut < 0d) TimeOut = 0d;
            DateTime Ini = DateTime.Now;
            Exception Ex = new Exception(String.Format("No fue posible leer el archivo: {0}", FilePath));
            while (ElapsedTime <= TimeOut)
            {
                try
                {
                    return File.ReadAllText(FilePath);
                }
                catch (Exception ex)
                {
                    Ex = ex;
                    Thread.Sleep(1);
                }
                finally
                {
                    ElapsedTime = (DateTime.Now - Ini).TotalMilliseconds;
                }
            }
            throw Ex;
        }
    }
}
