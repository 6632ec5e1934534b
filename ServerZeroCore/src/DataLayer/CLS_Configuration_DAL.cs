/*
 * Keeps the service's configuration in one typed DataSet that is loaded from an XML file in a
 * configuration folder and written back whole after every change. The configuration holds tasks
 * and their group members, a mail server setting, email templates, scheduled tasks with their
 * conditional tasks, and general settings. Reads map rows into the matching info objects and
 * decrypt the secret columns; inserts, updates and deletes edit the rows, encrypt secrets and then
 * call SaveConfiguration. Child-row helpers change only memory, so their callers save once
 * afterwards, and email template bodies live in separate HTML files. Most methods re-throw
 * failures as a plain Exception whose message starts with the method name.
 */
using LORVAVEX.PROCNASA;
using LORVAVEX.PROCNASA.BusinessLayer;
using ServerZeroCore.EntityObjects;
using ServerZeroCore.Global;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using static ServerZeroCore.Global.Enumeradores;

namespace ServerZeroCore.DataLayer
{
    /// <summary>
    /// One instance owns one DataSet, and every lookup runs against it in memory. Changes another
    /// instance writes to the file are seen here only after LoadConfiguration runs again, because
    /// nothing re-reads the file on each call.
    /// </summary>
    public class CLS_Configuration_DAL
    {
        #region Configuration

        //-------------------------------------------------------

        public DS_Configuration Configuration { get; private set; }

        /// <summary>
        /// By default the configuration folder is a CONFIG subfolder of the application's base
        /// directory. The public setter can change it after construction, but the DataSet already
        /// loaded is not reloaded.
        /// </summary>
        public String ConfigurationPath { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CONFIG");

        //-------------------------------------------------------

        public CLS_Configuration_DAL()
        {
            // Construction always loads the configuration, so Configuration is set before any
            // other member is used. A failure makes the constructor throw instead of returning a
            // half-ready object.
            try
            {
                LoadConfiguration();
            }
            catch (Exception ex)
            {
                // Messages nest one prefix per layer. A file that stays locked, for example,
                // surfaces as "CLS_Configuration_DAL: LoadConfiguration: ..." followed by the
                // original text.
                throw new Exception(String.Format("CLS_Configuration_DAL: {0}", ex.Message));
            }
        }

        public CLS_Configuration_DAL(String ConfigurationPath)
        {
            try
            {
                // A null or blank argument keeps the default CONFIG folder rather than clearing
                // the path, so this overload never starts with an empty path.
                if (!String.IsNullOrWhiteSpace(ConfigurationPath)) { this.ConfigurationPath = ConfigurationPath; }
                LoadConfiguration();
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("CLS_Configuration_DAL: {0}", ex.Message));
            }
        }

        //-------------------------------------------------------

        public void LoadConfiguration()
        {
            try
            {
                // The path can be blanked through the public setter, so it is checked again here
                // before it is combined into a file path.
                if (String.IsNullOrWhiteSpace(ConfigurationPath)) { throw new Exception("No se recibió la ruta de la configuración."); }

                // The file name comes from the project's resources, so the folder is the only part
                // of the location a caller can change.
                string ConfigurationFilePath = Path.Combine(ConfigurationPath, Properties.Resources.ConfigurationName);

                // A fresh DataSet replaces the old one before reading. Calling this again
                // therefore drops every row from the previous load and takes the file as it now
                // stands.
                Configuration = new DS_Configuration();

                if (File.Exists(ConfigurationFilePath))
                {
                    try
                    {
                        // The file is read whole into a string (waiting up to 10000 ms while it is
                        // locked) and parsed from memory.
                        String xml = Funciones.FileReadAllText(ConfigurationFilePath, 10000);
                        // ReadXml fills the typed tables from the in-memory text. A parse error
                        // reaches the general catch below, and a read error reaches the
                        // IOException catch.
                        Configuration.ReadXml(new StringReader(xml));
                    }
                    // A file that can't be read (still locked after the wait) fails the load: it
                    // is neither set aside nor taken for an empty configuration.
                    catch (IOException) { throw; }
                    catch (Exception)
                    {
                        // The file could not be parsed, so it is moved aside under a timestamped
                        // .BACKUP name and replaced with an empty configuration, without the rows
                        // read before the error. The service then starts with no tasks rather than
                        // failing, and the unreadable file is kept for inspection.
                        String configurationBackupFilePath = Path.Combine(ConfigurationPath, String.Format("{0}.BACKUP", DateTime.Now.ToString("yyyMMddHHmmssf")));
                        File.Move(ConfigurationFilePath, configurationBackupFilePath);
                        Configuration = new DS_Configuration();
                        Configuration.WriteXml(ConfigurationFilePath);
                    }
                }
                else
                {
                    // On first run neither the folder nor the file may exist. The folder is
                    // created and the empty DataSet is written out, so a file always exists after
                    // a successful load.
                    if (!Directory.Exists(ConfigurationPath)) { Directory.CreateDirectory(ConfigurationPath); }
                    Configuration.WriteXml(ConfigurationFilePath);
                }
            }
            catch (Exception ex)
            {
                // This also wraps the IOException re-thrown above, so callers receive a plain
                // Exception whose message starts with "LoadConfiguration:" rather than the
                // IOException itself.
                throw new Exception(String.Format("LoadConfiguration: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Writes the whole DataSet in place of the file, and recreates the folder if it was
        /// deleted.
        /// </summary>
        public void SaveConfiguration()
        {
            try
            {
                // The folder is created again on save because it may have been deleted since the
                // load. Without it, WriteXml on the temporary file would fail.
                if (String.IsNullOrWhiteSpace(ConfigurationPath)) { throw new Exception("No se recibió la ruta de la configuración."); }
                if (!Directory.Exists(ConfigurationPath)) { Directory.CreateDirectory(ConfigurationPath); }

                string ConfigurationFilePath = Path.Combine(ConfigurationPath, Properties.Resources.ConfigurationName);
                // The DataSet is written to a new file beside it that then takes its place in one
                // step, so a load meanwhile (the service loads it every second) finds the old file
                // or the new one whole, never half written.
                string newFilePath = Path.Combine(ConfigurationPath, Guid.NewGuid().ToString("N") + ".tmp");
                Configuration.WriteXml(newFilePath);
                // File.Replace is given no backup path, so no copy of the previous file is kept.
                // It needs an existing destination, so the first save moves the temporary file
                // into place instead.
                if (File.Exists(ConfigurationFilePath)) { File.Replace(newFilePath, ConfigurationFilePath, null); } else { File.Move(newFilePath, ConfigurationFilePath); }
            }
            catch (Exception ex)
            {
                // Every saving method calls this last, so a failed write reaches those callers as,
                // for example, "InsertTask: SaveConfiguration: ...".
                throw new Exception(String.Format("SaveConfiguration: {0}", ex.Message));
            }
        }

        //-------------------------------------------------------

        #endregion

        #region Task

        //-------------------------------------------------------

        public CLS_Task_Info GetEntityTask(DS_Configuration.TaskRow TaskRow)
        {
            try
            {
                // Key is copied without a null check, and every other column is copied only when
                // it is not null. Properties for null columns keep whatever value the new
                // CLS_Task_Info gives them.
                CLS_Task_Info TaskInfo = new CLS_Task_Info();
                TaskInfo.Key = TaskRow.Key;
                // TaskType is stored as an int and cast back to eTipoTarea. A null column leaves
                // the entity's default task type.
                if (!TaskRow.IsTaskTypeNull()) { TaskInfo.TaskType = (Enumeradores.eTipoTarea)TaskRow.TaskType; }
                if (!TaskRow.IsTaskDescriptionNull()) { TaskInfo.TaskDescription = TaskRow.TaskDescription; }
                if (!TaskRow.IsPathNull()) { TaskInfo.Path = TaskRow.Path; }
                if (!TaskRow.IsParametersNull()) { TaskInfo.Parameters = TaskRow.Parameters; }
                if (!TaskRow.IsServerNull()) { TaskInfo.Server = TaskRow.Server; }
                if (!TaskRow.IsUserNull()) { TaskInfo.User = TaskRow.User; }
                // Password, Authorization and AppId are stored encrypted. They are decrypted only
                // when the column is neither null nor blank, so an empty stored value never
                // reaches Decrypt.
                if (!TaskRow.IsPasswordNull() && !String.IsNullOrWhiteSpace(TaskRow.Password)) { TaskInfo.Password = CLS_Encryption.Decrypt(TaskRow.Password); }
                if (!TaskRow.IsDataBaseNull()) { TaskInfo.DataBase = TaskRow.DataBase; }
                if (!TaskRow.IsEmailTemplateKeyNull()) { TaskInfo.EmailTemplateKey = TaskRow.EmailTemplateKey; }
                if (!TaskRow.IsAuthorizationNull() && !String.IsNullOrWhiteSpace(TaskRow.Authorization)) { TaskInfo.Authorization = CLS_Encryption.Decrypt(TaskRow.Authorization); }
                if (!TaskRow.IsAppIdNull() && !String.IsNullOrWhiteSpace(TaskRow.AppId)) { TaskInfo.AppId = CLS_Encryption.Decrypt(TaskRow.AppId); }
                if (!TaskRow.IsTitleNull()) { TaskInfo.Title = TaskRow.Title; }
                if (!TaskRow.IsMessageNull()) { TaskInfo.Message = TaskRow.Message; }
                if (!TaskRow.IsDescriptionNull()) { TaskInfo.Description = TaskRow.Description; }
                if (!TaskRow.IsBackgroundAppNull()) { TaskInfo.BackgroundApp = TaskRow.BackgroundApp; }
                if (!TaskRow.IsIndexNull()) { TaskInfo.Index = TaskRow.Index; }
                if (!TaskRow.IsProjectIdNull()) { TaskInfo.ProjectId = TaskRow.ProjectId; }
                if (!TaskRow.IsPriorityNull()) { TaskInfo.Priority = TaskRow.Priority; }
                // Only list-type tasks get their members attached, read from TaskGroup under this
                // task's key. For every other type TasksList keeps its initial value.
                if (TaskInfo.TaskType == eTipoTarea.LISTA_DE_TAREAS) { TaskInfo.TasksList = GetEntityTaskList(TaskInfo.Key); }
                return TaskInfo;
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("GetEntityTask: {0}",ex.Message));
            }
        }

        public CLS_Task_Info GetEntityTask(String TaskKey)
        {
            try
            {
                // A null or empty key returns null at once. A whitespace-only key is not caught
                // here and goes on to the filter, where it normally matches nothing.
                if (String.IsNullOrEmpty(TaskKey)) { return null; }

                // The typed table's Select returns rows of the typed row class. If the cast yields
                // null, or no row matches, the method returns null. When several rows share a key,
                // only the first is used.
                DS_Configuration.TaskRow[] TaskRows = Configuration.Task.Select(String.Format("{0}='{1}'", CLS_Task_Info.FieldName.Key, TaskKey)) as DS_Configuration.TaskRow[];

                if (TaskRows != null && TaskRows.Length > 0) { return GetEntityTask(TaskRows[0]); }
                return null;
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("GetEntityTask: {0}", ex.Message));
            }
        }

        public CLS_Task_Info GetEntityTaskByScheduledTask(String ScheduledTaskKey)
        {
            try
            {
                // Two lookups are chained: the schedule by its key, then the task it points to.
                // The result is null if the schedule is missing, has a blank TaskKey, or points to
                // a task that no longer exists.
                CLS_ScheduledTask_Info ScheduledTask = GetEntityScheduledTask(ScheduledTaskKey);

                if (ScheduledTask != null && !String.IsNullOrWhiteSpace(ScheduledTask.TaskKey)) { return GetEntityTask(ScheduledTask.TaskKey); }
                return null;
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("GetEntityTaskByScheduledTask: {0}", ex.Message));
            }
        }

        public String InsertTask(CLS_Task_Info TaskInfo)
        {
            try
            {
                // NewRow only creates a detached row with the table's schema. The row joins the
                // table only at Rows.Add below, after every column has been set.
                DS_Configuration.TaskRow NewTaskRow = Configuration.Task.NewRow() as DS_Configuration.TaskRow;

                NewTaskRow.BeginEdit();

                // A fresh key is always generated, so any Key already set on the entity is
                // ignored. The new key is the method's return value.
                NewTaskRow.Key = Funciones.GenerateId();
                NewTaskRow.TaskType = (int)TaskInfo.TaskType;
                NewTaskRow.TaskDescription = TaskInfo.TaskDescription;
                NewTaskRow.Path = TaskInfo.Path;
                NewTaskRow.Parameters = TaskInfo.Parameters;
                NewTaskRow.Server = TaskInfo.Server;
                NewTaskRow.User = TaskInfo.User;
                // An empty secret leaves its column unset, and each non-empty secret is encrypted
                // before it is stored. The same rule holds for Authorization and AppId below.
                if (!String.IsNullOrEmpty(TaskInfo.Password)) { NewTaskRow.Password = CLS_Encryption.Encrypt(TaskInfo.Password); }
                NewTaskRow.DataBase = TaskInfo.DataBase;
                NewTaskRow.EmailTemplateKey = TaskInfo.EmailTemplateKey;
                if (!String.IsNullOrEmpty(TaskInfo.Authorization)) { NewTaskRow.Authorization = CLS_Encryption.Encrypt(TaskInfo.Authorization); }
                if (!String.IsNullOrEmpty(TaskInfo.AppId)) { NewTaskRow.AppId = CLS_Encryption.Encrypt(TaskInfo.AppId); }
                NewTaskRow.Title = TaskInfo.Title;
                NewTaskRow.Message = TaskInfo.Message;
                NewTaskRow.Description = TaskInfo.Description;
                NewTaskRow.BackgroundApp = TaskInfo.BackgroundApp;
                NewTaskRow.Index = TaskInfo.Index;
                NewTaskRow.ProjectId = TaskInfo.ProjectId;
                NewTaskRow.Priority = TaskInfo.Priority;

                NewTaskRow.EndEdit();

                Configuration.Task.Rows.Add(NewTaskRow);

                // The group membership is written from TasksList under the newly generated key, so
                // the caller's list items only need TaskKey set; a key the entity still carries is
                // another task's and its membership is left alone.
                if (TaskInfo.TaskType == eTipoTarea.LISTA_DE_TAREAS)
                {
                    InsertTaskList(NewTaskRow.Key, TaskInfo.TasksList);
                }

                // One save covers both the task row and its group rows, so the file never holds
                // the task without its members.
                SaveConfiguration();
                return NewTaskRow.Key;
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("InsertTask: {0}", ex.Message));
            }
        }

        public String UpdateTask(CLS_Task_Info TaskInfo)
        {
            try
            {
                // The task is found by the entity's Key. When no row matches, nothing is changed
                // or saved and the method returns null.
                DataRow[] TaskRows = Configuration.Task.Select(String.Format("{0}='{1}'", CLS_Task_Info.FieldName.Key, TaskInfo.Key));
                if (TaskRows != null && TaskRows.Length > 0)
                {
                    DS_Configuration.TaskRow TaskRow = TaskRows[0] as DS_Configuration.TaskRow;

                    TaskRow.BeginEdit();

                    TaskRow.TaskType = (int)TaskInfo.TaskType;
                    TaskRow.TaskDescription = TaskInfo.TaskDescription;
                    TaskRow.Path = TaskInfo.Path;
                    TaskRow.Parameters = TaskInfo.Parameters;
                    TaskRow.Server = TaskInfo.Server;
                    TaskRow.User = TaskInfo.User;
                    // An empty Password, Authorization or AppId keeps the value already stored. A
                    // caller that omits a secret leaves it unchanged, and this method cannot clear
                    // it.
                    if (!String.IsNullOrEmpty(TaskInfo.Password)) { TaskRow.Password = CLS_Encryption.Encrypt(TaskInfo.Password); }
                    TaskRow.DataBase = TaskInfo.DataBase;
                    TaskRow.EmailTemplateKey = TaskInfo.EmailTemplateKey;
                    if (!String.IsNullOrEmpty(TaskInfo.Authorization)) { TaskRow.Authorization = CLS_Encryption.Encrypt(TaskInfo.Authorization); }
                    if (!String.IsNullOrEmpty(TaskInfo.AppId)) { TaskRow.AppId = CLS_Encryption.Encrypt(TaskInfo.AppId); }
                    TaskRow.Title = TaskInfo.Title;
                    TaskRow.Message = TaskInfo.Message;
                    TaskRow.Description = TaskInfo.Description;
                    TaskRow.BackgroundApp = TaskInfo.BackgroundApp;
                    TaskRow.Index = TaskInfo.Index;
                    TaskRow.ProjectId = TaskInfo.ProjectId;
                    TaskRow.Priority = TaskInfo.Priority;

                    TaskRow.EndEdit();

                    if (TaskInfo.TaskType == eTipoTarea.LISTA_DE_TAREAS)
                    {
                        // Members are replaced, not merged: all old group rows are removed first,
                        // then the entity's list is inserted again. Group row keys are therefore
                        // new after every update, even when the member list is unchanged.
                        DeleteTaskList(TaskInfo.Key);
                        InsertTaskList(TaskInfo.Key, TaskInfo.TasksList);
                    }

                    SaveConfiguration();
                    return TaskRow.Key;
                }
                else { return null; }
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("UpdateTask: {0}", ex.Message));
            }
        }

        public bool DeleteTask(String TaskKey)
        {
            try
            {
                DataRow[] TaskRows = Configuration.Task.Select(String.Format("{0}='{1}'", CLS_Task_Info.FieldName.Key, TaskKey));

                if (TaskRows != null && TaskRows.Length > 0)
                {
                    DS_Configuration.TaskRow TaskRow = TaskRows[0] as DS_Configuration.TaskRow;

                    // The type is read while the row is still in the table. It decides whether the
                    // group rows stored under this key must be removed too.
                    int TaskType = TaskRow.TaskType;

                    Configuration.Task.RemoveTaskRow(TaskRow);
                    // Members are removed only for a list-type task, and both removals go out in
                    // the single save that follows.
                    if (TaskType == (int)eTipoTarea.LISTA_DE_TAREAS) { DeleteTaskList(TaskKey); }
                    SaveConfiguration();
                    return true;
                }
                else { return false; }
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("DeleteTask: {0}", ex.Message));
            }
        }

        //-------------------------------------------------------

        public List<CLS_Task_Info.CLS_TaskList_Info> GetEntityTaskList(String TaskKey)
        {
            try
            {
                List<CLS_Task_Info.CLS_TaskList_Info> TaskList = new List<CLS_Task_Info.CLS_TaskList_Info>();
                // The result is never null. A blank key or an empty TaskGroup table gives an empty
                // list, and the table is not filtered in those cases.
                if (!String.IsNullOrWhiteSpace(TaskKey) && Configuration.TaskGroup.Rows.Count > 0)
                {
                    // TaskGroup rows link a list task, in TaskListKey, to one member task, in
                    // TaskKey. The filter selects every member of the given list.
                    DS_Configuration.TaskGroupRow[] rows = Configuration.TaskGroup.Select(String.Format("{0}='{1}'", CLS_Task_Info.FieldName.TaskList.TaskListKey, TaskKey)) as DS_Configuration.TaskGroupRow[];
                    if (rows != null && rows.Count() > 0)
                    {
                        foreach (var row in rows)
                        {
                            // Each item carries the group row's own key and the member task's key.
                            // The member task itself is not loaded here.
                            CLS_Task_Info.CLS_TaskList_Info TaskListInfo = new CLS_Task_Info.CLS_TaskList_Info() { Key = row.Key, TaskKey = row.TaskKey };
                            TaskList.Add(TaskListInfo);
                        }
                    }
                }
                return TaskList;
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("GetEntityTaskList: {0}", ex.Message));

            }
        }

        public void InsertTaskList(String TaskKey, List<CLS_Task_Info.CLS_TaskList_Info> TaskList)
        {
            try
            {
                // A blank list key or a null or empty list adds nothing. This helper does not
                // save; InsertTask and UpdateTask save after calling it.
                if (!String.IsNullOrWhiteSpace(TaskKey) && TaskList != null && TaskList.Count > 0)
                {
                    foreach (var Task in TaskList)
                    {
                        DS_Configuration.TaskGroupRow NewRow = Configuration.TaskGroup.NewRow() as DS_Configuration.TaskGroupRow;

                        NewRow.BeginEdit();

                        // Each member row gets a newly generated key. Only TaskKey is read from
                        // the items, so their own Key values are ignored.
                        NewRow.Key = Funciones.GenerateId();
                        NewRow.TaskListKey = TaskKey;
                        NewRow.TaskKey = Task.TaskKey;

                        NewRow.EndEdit();

                        Configuration.TaskGroup.Rows.Add(NewRow);
                    }
                }

            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("InsertTaskList: {0}", ex.Message));

            }
        }

        public void DeleteTaskList(String TaskKey)
        {
            try
            {
                // An empty TaskGroup table skips the filter. Like InsertTaskList, this helper
                // changes only memory and leaves saving to its caller.
                if (!String.IsNullOrWhiteSpace(TaskKey) && Configuration.TaskGroup.Rows.Count > 0)
                {
                    DS_Configuration.TaskGroupRow[] rows = Configuration.TaskGroup.Select(String.Format("{0}='{1}'", CLS_Task_Info.FieldName.TaskList.TaskListKey, TaskKey)) as DS_Configuration.TaskGroupRow[];
                    if (rows != null && rows.Count() > 0)
                    {
                        foreach (var row in rows)
                        {
                            // Rows are removed from the array that Select returned, not while
                            // iterating the table's Rows collection, so each removal leaves the
                            // loop unaffected.
                            Configuration.TaskGroup.RemoveTaskGroupRow(row);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("DeleteTaskList: {0}", ex.Message));

            }
        }

        //-------------------------------------------------------

        #endregion

        #region EmailConfig

        //-------------------------------------------------------

        public CLS_EmailConfig_Info GetEntityMailConfig(DS_Configuration.EmailConfigRow EmailConfigRow)
        {
            try
            {
                // Key is copied as is, and the other columns are copied only when not null. Unlike
                // the task secrets, a non-null Password is decrypted even when it is blank.
                CLS_EmailConfig_Info MailConfigInfo = new CLS_EmailConfig_Info();
                MailConfigInfo.Key = EmailConfigRow.Key;
                if (!EmailConfigRow.IsServerNull()) { MailConfigInfo.Server = EmailConfigRow.Server; }
                if (!EmailConfigRow.IsPortNull()) { MailConfigInfo.Port = EmailConfigRow.Port; }
                if (!EmailConfigRow.IsLoginNull()) { MailConfigInfo.Login = EmailConfigRow.Login; }
                if (!EmailConfigRow.IsPasswordNull()) { MailConfigInfo.Password = CLS_Encryption.Decrypt(EmailConfigRow.Password); }
                if (!EmailConfigRow.IsEnableSSLNull()) { MailConfigInfo.EnableSSL = EmailConfigRow.EnableSSL; }
                return MailConfigInfo;
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("GetEntityMailConfig: {0}", ex.Message));
            }
        }

        public CLS_EmailConfig_Info GetEntityMailConfig()
        {
            try
            {
                // Only the first EmailConfig row is read. An empty table returns null, so callers
                // must handle a missing mail setting.
                if (Configuration.EmailConfig.Rows.Count <= 0) { return null; }
                DS_Configuration.EmailConfigRow EmailConfigRow = Configuration.EmailConfig.Rows[0] as DS_Configuration.EmailConfigRow;

                CLS_EmailConfig_Info MailConfigInfo = new CLS_EmailConfig_Info();
                MailConfigInfo.Key = EmailConfigRow.Key;
                if (!EmailConfigRow.IsServerNull()) { MailConfigInfo.Server = EmailConfigRow.Server; }
                if (!EmailConfigRow.IsPortNull()) { MailConfigInfo.Port = EmailConfigRow.Port; }
                if (!EmailConfigRow.IsLoginNull()) { MailConfigInfo.Login = EmailConfigRow.Login; }
                if (!EmailConfigRow.IsPasswordNull()) { MailConfigInfo.Password = CLS_Encryption.Decrypt(EmailConfigRow.Password); }
                if (!EmailConfigRow.IsEnableSSLNull()) { MailConfigInfo.EnableSSL = EmailConfigRow.EnableSSL; }
                return MailConfigInfo;
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("GetEntityMailConfig: {0}", ex.Message));
            }
        }

        public String InsertMailConfig(CLS_EmailConfig_Info EmailConfigInfo)
        {
            try
            {
                DS_Configuration.EmailConfigRow NewEmailConfigRow = Configuration.EmailConfig.NewRow() as DS_Configuration.EmailConfigRow;

                NewEmailConfigRow.BeginEdit();

                NewEmailConfigRow.Key = Funciones.GenerateId();
                NewEmailConfigRow.Server = EmailConfigInfo.Server;
                NewEmailConfigRow.Port = EmailConfigInfo.Port;
                NewEmailConfigRow.Login = EmailConfigInfo.Login;
                // The password is always encrypted on insert, with no check for an empty value.
                NewEmailConfigRow.Password = CLS_Encryption.Encrypt(EmailConfigInfo.Password);
                NewEmailConfigRow.EnableSSL = EmailConfigInfo.EnableSSL;

                NewEmailConfigRow.EndEdit();

                Configuration.EmailConfig.Rows.Add(NewEmailConfigRow);
                SaveConfiguration();
                return NewEmailConfigRow.Key;
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("InsertMailConfig: {0}", ex.Message));
            }
        }

        public String UpdateMailConfig(CLS_EmailConfig_Info EmailConfigInfo)
        {
            try
            {
                DataRow[] EmailConfigRows = Configuration.EmailConfig.Select(String.Format("{0}='{1}'", CLS_EmailConfig_Info.FieldName.Key, EmailConfigInfo.Key));
                if (EmailConfigRows != null && EmailConfigRows.Length > 0)
                {
                    DS_Configuration.EmailConfigRow EmailConfigRow = EmailConfigRows[0] as DS_Configuration.EmailConfigRow;

                    EmailConfigRow.BeginEdit();

                    EmailConfigRow.Server = EmailConfigInfo.Server;
                    EmailConfigRow.Port = EmailConfigInfo.Port;
                    EmailConfigRow.Login = EmailConfigInfo.Login;
                    // The password is overwritten on every update. To keep the stored password, a
                    // caller must send it again, unlike UpdateTask, which keeps a secret it is
                    // given as empty.
                    EmailConfigRow.Password = CLS_Encryption.Encrypt(EmailConfigInfo.Password);
                    EmailConfigRow.EnableSSL = EmailConfigInfo.EnableSSL;

                    EmailConfigRow.EndEdit();

                    SaveConfiguration();
                    return EmailConfigRow.Key;
                }
                else { return null; }
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("UpdateMailConfig: {0}", ex.Message));
            }
        }

        public bool DeleteMailConfig(String EmailConfigKey)
        {
            try
            {
                DataRow[] EmailConfigRows = Configuration.EmailConfig.Select(String.Format("{0}='{1}'", CLS_EmailConfig_Info.FieldName.Key, EmailConfigKey));

                if (EmailConfigRows != null && EmailConfigRows.Length > 0)
                {
                    DS_Configuration.EmailConfigRow EmailConfigRow = EmailConfigRows[0] as DS_Configuration.EmailConfigRow;
                    // The row is found by key and removed, then the file is saved. False means no
                    // row matched and nothing was written.
                    Configuration.EmailConfig.RemoveEmailConfigRow(EmailConfigRow);
                    SaveConfiguration();
                    return true;
                }
                else { return false; }
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("DeleteMailConfig: {0}", ex.Message));
            }
        }

        //-------------------------------------------------------

        #endregion

        #region EmailMessage

        //-------------------------------------------------------

        public CLS_EmailTemplate_Info GetEntityEmailTemplate(DS_Configuration.EmailTemplateRow EmailTemplateRow)
        {
            try
            {
                CLS_EmailTemplate_Info EmailTemplateInfo = new CLS_EmailTemplate_Info();
                EmailTemplateInfo.Key = EmailTemplateRow.Key;
                if (!EmailTemplateRow.IsReceiversNull()) { EmailTemplateInfo.Receivers = EmailTemplateRow.Receivers; }
                if (!EmailTemplateRow.IsCCNull()) { EmailTemplateInfo.CC = EmailTemplateRow.CC; }
                if (!EmailTemplateRow.IsSubjectNull()) { EmailTemplateInfo.Subject = EmailTemplateRow.Subject; }

                // The body is not a DataSet column. It is read from the template's HTML file, and
                // a missing file gives a null Body.
                EmailTemplateInfo.Body = LoadEmailBody(EmailTemplateRow.Key);

                return EmailTemplateInfo;
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("GetEntityEmailTemplate: {0}", ex.Message));
            }
        }

        public CLS_EmailTemplate_Info GetEntityEmailTemplate(String EmailTemplateKey)
        {
            try
            {
                // Only the first match is mapped, and no match returns null. Unlike
                // GetEntityTask(String), there is no early return for an empty key.
                DS_Configuration.EmailTemplateRow[] EmailTemplateRows = Configuration.EmailTemplate.Select(String.Format("{0}='{1}'", CLS_EmailTemplate_Info.FieldName.Key, EmailTemplateKey)) as DS_Configuration.EmailTemplateRow[];

                if (EmailTemplateRows != null && EmailTemplateRows.Length > 0) { return GetEntityEmailTemplate(EmailTemplateRows[0]); }
                return null;
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("GetEntityEmailTemplate: {0}", ex.Message));
            }
        }

        public String InsertEmailTemplate(CLS_EmailTemplate_Info EmailTemplateInfo)
        {
            try
            {
                DS_Configuration.EmailTemplateRow NewEmailTemplateRow = Configuration.EmailTemplate.NewRow() as DS_Configuration.EmailTemplateRow;

                NewEmailTemplateRow.BeginEdit();

                try
                {
                    NewEmailTemplateRow.Key = Funciones.GenerateId();
                    NewEmailTemplateRow.Receivers = EmailTemplateInfo.Receivers;
                    NewEmailTemplateRow.CC = EmailTemplateInfo.CC;
                    NewEmailTemplateRow.Subject = EmailTemplateInfo.Subject;
                    // The body file is written under the new key before the row is added to the
                    // table. If this write fails, the row never joins the table.
                    SaveEmailBody(NewEmailTemplateRow.Key, EmailTemplateInfo.Body);

                    NewEmailTemplateRow.EndEdit();

                    Configuration.EmailTemplate.Rows.Add(NewEmailTemplateRow);
                    SaveConfiguration();
                    return NewEmailTemplateRow.Key;
                }
                catch (Exception ex)
                {
                    // On any failure the pending edit is cancelled, and the exception goes to the
                    // outer catch, which adds the "InsertEmailTemplate:" prefix.
                    NewEmailTemplateRow.CancelEdit();
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("InsertEmailTemplate: {0}", ex.Message));
            }
        }

        public String UpdateEmailTemplate(CLS_EmailTemplate_Info EmailTemplateInfo)
        {
            try
            {
                DataRow[] EmailTemplateRows = Configuration.EmailTemplate.Select(String.Format("{0}='{1}'", CLS_EmailTemplate_Info.FieldName.Key, EmailTemplateInfo.Key));

                if (EmailTemplateRows != null && EmailTemplateRows.Length > 0)
                {
                    DS_Configuration.EmailTemplateRow EmailTemplateRow = EmailTemplateRows[0] as DS_Configuration.EmailTemplateRow;

                    EmailTemplateRow.BeginEdit();

                    try
                    {
                        EmailTemplateRow.Receivers = EmailTemplateInfo.Receivers;
                        EmailTemplateRow.CC = EmailTemplateInfo.CC;
                        EmailTemplateRow.Subject = EmailTemplateInfo.Subject;
                        // The body file is named after the entity's Key. That key is the one the
                        // row was found by, so it is the same file the template already uses.
                        SaveEmailBody(EmailTemplateInfo.Key, EmailTemplateInfo.Body);

                        EmailTemplateRow.EndEdit();

                        SaveConfiguration();
                        return EmailTemplateRow.Key;
                    }
                    catch (Exception ex)
                    {
                        EmailTemplateRow.CancelEdit();
                        throw ex;
                    }
                }
                else { return null; }
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("UpdateEmailTemplate: {0}", ex.Message));
            }
        }

        public bool DeletEmailTemplate(String EmailTemplateKey)
        {
            try
            {
                DataRow[] EmailTemplateRows = Configuration.EmailTemplate.Select(String.Format("{0}='{1}'", CLS_EmailTemplate_Info.FieldName.Key, EmailTemplateKey));

                if (EmailTemplateRows != null && EmailTemplateRows.Length > 0)
                {
                    DS_Configuration.EmailTemplateRow EmailTemplateRow = EmailTemplateRows[0] as DS_Configuration.EmailTemplateRow;

                    // Only the DataSet row is removed here before the save; the method does
                    // nothing with the template's body file.
                    Configuration.EmailTemplate.RemoveEmailTemplateRow(EmailTemplateRow);
                    SaveConfiguration();
                    return true;
                }
                else { return false; }
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("DeletEmailTemplate: {0}", ex.Message));
            }
        }

        //-------------------------------------------------------

        public void SaveEmailBody(String EmailTemplateKey, String EmailBody)
        {
            // A blank key returns without writing anything. A blank configuration path throws
            // instead, since the file location would be unknown.
            if (String.IsNullOrWhiteSpace(EmailTemplateKey)) { return; }
            if (String.IsNullOrWhiteSpace(ConfigurationPath)) { throw new Exception("No se recibió la ruta de la configuración."); }

            String EmailTemplateFolderPath = Path.Combine(ConfigurationPath, "EMAIL_TEMPLATES");
            if (!Directory.Exists(EmailTemplateFolderPath)) { Directory.CreateDirectory(EmailTemplateFolderPath); }

            // The key is trimmed to build the file name. For example, " ab " and "ab" both map to
            // EMAIL_TEMPLATES\ab.html.
            String EmailTemplateFilePath = Path.Combine(EmailTemplateFolderPath, String.Format("{0}.html", EmailTemplateKey.Trim()));
            // As with the configuration file, a locked file is waited on for up to 10000 ms before
            // the write fails.
            Funciones.FileWriteAllText(EmailTemplateFilePath, EmailBody, 10000);

        }

        public String LoadEmailBody(String EmailTemplateKey)
        {
            // A blank key gives null, just as a template with no body file does, so callers cannot
            // tell these cases apart.
            if (String.IsNullOrWhiteSpace(EmailTemplateKey)) { return null; }
            if (String.IsNullOrWhiteSpace(ConfigurationPath)) { throw new Exception("No se recibió la ruta de la configuración."); }

            String EmailTemplateFolderPath = Path.Combine(ConfigurationPath, "EMAIL_TEMPLATES");
            String EmailTemplateFilePath = Path.Combine(EmailTemplateFolderPath, String.Format("{0}.html", EmailTemplateKey.Trim()));
            // The folder is not created here. A missing folder simply means the file does not
            // exist, and the result is null.
            if (File.Exists(EmailTemplateFilePath))
            {
                return Funciones.FileReadAllText(EmailTemplateFilePath, 10000);
            }
            else { return null; }
        }

        //-------------------------------------------------------

        #endregion

        #region ScheduledTask

        //-------------------------------------------------------

        public CLS_ScheduledTask_Info GetEntityScheduledTask(DS_Configuration.ScheduledTaskRow ScheduledTaskRow)
        {
            try
            {
                CLS_ScheduledTask_Info ScheduledTaskInfo = new CLS_ScheduledTask_Info();
                ScheduledTaskInfo.Key = ScheduledTaskRow.Key;
                // Key and Enabled are copied without null checks. Every other column is copied
                // only when not null, and nulls leave the entity's defaults.
                ScheduledTaskInfo.Enabled = ScheduledTaskRow.Enabled;
                if (!ScheduledTaskRow.IsTaskKeyNull()) { ScheduledTaskInfo.TaskKey = ScheduledTaskRow.TaskKey; }
                // Periodicity and MonthRule are stored as ints and cast back to ePeriodicidad and
                // eReglasMensuales. InsertScheduledTask stores them with the reverse casts.
                if (!ScheduledTaskRow.IsPeriodicityNull()) { ScheduledTaskInfo.Periodicity = (Enumeradores.ePeriodicidad)ScheduledTaskRow.Periodicity; }
                if (!ScheduledTaskRow.IsFrequencyNull()) { ScheduledTaskInfo.Frequency = ScheduledTaskRow.Frequency; }
                if (!ScheduledTaskRow.IsOcurrencesNull()) { ScheduledTaskInfo.Ocurrences = ScheduledTaskRow.Ocurrences; }
                if (!ScheduledTaskRow.IsDateNull()) { ScheduledTaskInfo.Date = ScheduledTaskRow.Date; }
                if (!ScheduledTaskRow.IsTimeNull()) { ScheduledTaskInfo.Time = ScheduledTaskRow.Time; }
                if (!ScheduledTaskRow.IsRetriesNull()) { ScheduledTaskInfo.Retries = ScheduledTaskRow.Retries; }
                if (!ScheduledTaskRow.IsRetryTimeNull()) { ScheduledTaskInfo.RetryTime = ScheduledTaskRow.RetryTime; }
                if (!ScheduledTaskRow.IsMonitorTimeNull()) { ScheduledTaskInfo.MonitorTime = ScheduledTaskRow.MonitorTime; }
                if (!ScheduledTaskRow.IsDaysOfWeekNull()) { ScheduledTaskInfo.DaysOfWeek = ScheduledTaskRow.DaysOfWeek; }
                if (!ScheduledTaskRow.IsDaysOfMonthNull()) { ScheduledTaskInfo.DaysOfMonth = ScheduledTaskRow.DaysOfMonth; }
                if (!ScheduledTaskRow.IsMonthRuleNull()) { ScheduledTaskInfo.MonthRule = (Enumeradores.eReglasMensuales)ScheduledTaskRow.MonthRule; }

                // ConditionalTasks is always set, to an empty list when the schedule has no
                // conditional rows.
                ScheduledTaskInfo.ConditionalTasks = GetEntityConditionalTaskList(ScheduledTaskInfo.Key);

                return ScheduledTaskInfo;
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("GetEntityScheduledTask: {0}", ex.Message));
            }
        }

        public CLS_ScheduledTask_Info GetEntityScheduledTask(String ScheduledTaskKey)
        {
            try
            {
                // No early return for an empty key. String.Format turns a null key into an empty
                // string, so the filter compares the key column with ''.
                DS_Configuration.ScheduledTaskRow[] ScheduledTaskRows = Configuration.ScheduledTask.Select(String.Format("{0}='{1}'", CLS_ScheduledTask_Info.FieldName.Key, ScheduledTaskKey)) as DS_Configuration.ScheduledTaskRow[];

                if (ScheduledTaskRows != null && ScheduledTaskRows.Length > 0) { return GetEntityScheduledTask(ScheduledTaskRows[0]); }
                return null;
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("GetEntityScheduledTask: {0}", ex.Message));
            }
        }

        public String InsertScheduledTask(CLS_ScheduledTask_Info ScheduledTaskInfo)
        {
            try
            {
                DS_Configuration.ScheduledTaskRow NewScheduledTaskRow = Configuration.ScheduledTask.NewRow() as DS_Configuration.ScheduledTaskRow;

                NewScheduledTaskRow.BeginEdit();

                // The key is generated here. The caller's Key is ignored, and the conditional rows
                // below are linked to this new key.
                NewScheduledTaskRow.Key = Funciones.GenerateId();
                NewScheduledTaskRow.TaskKey = ScheduledTaskInfo.TaskKey;
                NewScheduledTaskRow.Periodicity = (int)ScheduledTaskInfo.Periodicity;
                NewScheduledTaskRow.Frequency = ScheduledTaskInfo.Frequency;
                NewScheduledTaskRow.Ocurrences = ScheduledTaskInfo.Ocurrences;
                NewScheduledTaskRow.Date = ScheduledTaskInfo.Date;
                NewScheduledTaskRow.Time = ScheduledTaskInfo.Time;
                NewScheduledTaskRow.Retries = ScheduledTaskInfo.Retries;
                NewScheduledTaskRow.RetryTime = ScheduledTaskInfo.RetryTime;
                NewScheduledTaskRow.MonitorTime = ScheduledTaskInfo.MonitorTime;
                NewScheduledTaskRow.DaysOfWeek = ScheduledTaskInfo.DaysOfWeek;
                NewScheduledTaskRow.DaysOfMonth = ScheduledTaskInfo.DaysOfMonth;
                NewScheduledTaskRow.MonthRule = (int)ScheduledTaskInfo.MonthRule;
                NewScheduledTaskRow.Enabled = ScheduledTaskInfo.Enabled;

                NewScheduledTaskRow.EndEdit();

                Configuration.ScheduledTask.Rows.Add(NewScheduledTaskRow);

                // The conditional rows are added under the new key before the single save, so both
                // reach the file together. A null list adds nothing.
                InsertConditionalTaskList(NewScheduledTaskRow.Key, ScheduledTaskInfo.ConditionalTasks);

                SaveConfiguration();
                return NewScheduledTaskRow.Key;
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("InsertScheduledTask: {0}", ex.Message));
            }
        }

        public String UpdateScheduledTask(CLS_ScheduledTask_Info ScheduledTaskInfo)
        {
            try
            {
                DS_Configuration.ScheduledTaskRow[] ScheduledTaskRows = Configuration.ScheduledTask.Select(String.Format("{0}='{1}'", CLS_ScheduledTask_Info.FieldName.Key, ScheduledTaskInfo.Key)) as DS_Configuration.ScheduledTaskRow[];
                if (ScheduledTaskRows != null && ScheduledTaskRows.Length > 0)
                {
                    DS_Configuration.ScheduledTaskRow ScheduledTaskRow = ScheduledTaskRows[0];

                    ScheduledTaskRow.BeginEdit();

                    ScheduledTaskRow.TaskKey = ScheduledTaskInfo.TaskKey;
                    ScheduledTaskRow.Periodicity = (int)ScheduledTaskInfo.Periodicity;
                    ScheduledTaskRow.Frequency = ScheduledTaskInfo.Frequency;
                    ScheduledTaskRow.Ocurrences = ScheduledTaskInfo.Ocurrences;
                    ScheduledTaskRow.Date = ScheduledTaskInfo.Date;
                    ScheduledTaskRow.Time = ScheduledTaskInfo.Time;
                    ScheduledTaskRow.Retries = ScheduledTaskInfo.Retries;
                    ScheduledTaskRow.RetryTime = ScheduledTaskInfo.RetryTime;
                    ScheduledTaskRow.MonitorTime = ScheduledTaskInfo.MonitorTime;
                    ScheduledTaskRow.DaysOfWeek = ScheduledTaskInfo.DaysOfWeek;
                    ScheduledTaskRow.DaysOfMonth = ScheduledTaskInfo.DaysOfMonth;
                    ScheduledTaskRow.MonthRule = (int)ScheduledTaskInfo.MonthRule;
                    ScheduledTaskRow.Enabled = ScheduledTaskInfo.Enabled;

                    ScheduledTaskRow.EndEdit();

                    // Conditional tasks are replaced, not merged: all existing rows for this
                    // schedule are removed, then the entity's list is inserted with new keys.
                    DeleteConditionalTasks(ScheduledTaskInfo.Key);
                    InsertConditionalTaskList(ScheduledTaskInfo.Key, ScheduledTaskInfo.ConditionalTasks);

                    SaveConfiguration();
                    return ScheduledTaskRow.Key;
                }
                else { return null; }
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("UpdateScheduledTask: {0}", ex.Message));
            }
        }

        public bool DeleteScheduledTask(String ScheduledTaskKey)
        {
            try
            {
                DS_Configuration.ScheduledTaskRow[] ScheduledTaskRows = Configuration.ScheduledTask.Select(String.Format("{0}='{1}'", CLS_ScheduledTask_Info.FieldName.Key, ScheduledTaskKey)) as DS_Configuration.ScheduledTaskRow[];

                if (ScheduledTaskRows != null && ScheduledTaskRows.Length > 0)
                {
                    Configuration.ScheduledTask.RemoveScheduledTaskRow(ScheduledTaskRows[0]);
                    // The schedule's conditional rows are removed along with it, and both changes
                    // are written in the same save.
                    DeleteConditionalTasks(ScheduledTaskKey);
                    SaveConfiguration();
                    return true;
                }
                else { return false; }
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("DeleteScheduledTask: {0}", ex.Message));
            }
        }

        public bool EnableScheduledTask(String ScheduledTaskKey, bool Enabled)
        {
            try
            {
                DS_Configuration.ScheduledTaskRow[] ScheduledTaskRows = Configuration.ScheduledTask.Select(String.Format("{0}='{1}'", CLS_ScheduledTask_Info.FieldName.Key, ScheduledTaskKey)) as DS_Configuration.ScheduledTaskRow[];

                if (ScheduledTaskRows != null && ScheduledTaskRows.Length > 0)
                {
                    DS_Configuration.ScheduledTaskRow ConfigurationTaskRow = ScheduledTaskRows[0];

                    ConfigurationTaskRow.BeginEdit();
                    // Only the Enabled column changes, so the rest of the schedule and its
                    // conditional tasks stay as they are.
                    ConfigurationTaskRow.Enabled = Enabled;
                    ConfigurationTaskRow.EndEdit();

                    SaveConfiguration();
                    return true;
                }
                else { return false; }
            }
            catch (Exception ex)
            {
                // Unlike the other methods, this one passes the message on without a method-name
                // prefix.
                throw new Exception(ex.Message);

            }
        }

        //-------------------------------------------------------

        public void InsertConditionalTaskList(String ScheduledTaskKey, List<CLS_ConditionalTask_Info> ConditionalTaskList)
        {
            try
            {
                // A blank schedule key or a null or empty list adds nothing. This helper does not
                // save; its callers save afterwards.
                if (!String.IsNullOrWhiteSpace(ScheduledTaskKey) && ConditionalTaskList != null && ConditionalTaskList.Count > 0)
                {
                    foreach (var ConditinalTask in ConditionalTaskList)
                    {
                        DS_Configuration.ConditionalTasksRow NewConditionalTaskRow = Configuration.ConditionalTasks.NewRow() as DS_Configuration.ConditionalTasksRow;
                        // Each row gets a new key, and its ScheduledTaskKey comes from the
                        // parameter. Only ConditionalTaskKey and Condition are read from the
                        // items.
                        NewConditionalTaskRow.Key = Funciones.GenerateId();
                        NewConditionalTaskRow.ScheduledTaskKey = ScheduledTaskKey;
                        NewConditionalTaskRow.ConditionalTaskKey = ConditinalTask.ConditionalTaskKey;
                        NewConditionalTaskRow.Condition = ConditinalTask.Condition;

                        // The row is added through the typed table's Add method without BeginEdit
                        // and EndEdit, since all columns are set before it joins the table.
                        Configuration.ConditionalTasks.AddConditionalTasksRow(NewConditionalTaskRow);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("InsertConditionalTaskList: {0}", ex.Message));
            }
        }

        public CLS_ConditionalTask_Info GetEntityConditionalTasks(DS_Configuration.ConditionalTasksRow ConditionalTaskRow)
        {
            try
            {
                // Key is copied as is, and the other three columns are copied only when not null.
                CLS_ConditionalTask_Info ConditionalTaskInfo = new CLS_ConditionalTask_Info();
                ConditionalTaskInfo.Key = ConditionalTaskRow.Key;
                if (!ConditionalTaskRow.IsScheduledTaskKeyNull()) { ConditionalTaskInfo.ScheduledTaskKey = ConditionalTaskRow.ScheduledTaskKey; }
                if (!ConditionalTaskRow.IsConditionalTaskKeyNull()) { ConditionalTaskInfo.ConditionalTaskKey = ConditionalTaskRow.ConditionalTaskKey; }
                if (!ConditionalTaskRow.IsConditionNull()) { ConditionalTaskInfo.Condition = ConditionalTaskRow.Condition; }

                return ConditionalTaskInfo;
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("GetEntityConditionalTasks: {0}", ex.Message));
            }
        }

        public List<CLS_ConditionalTask_Info> GetEntityConditionalTaskList(String ScheduledTaskKey)
        {
            try
            {
                // The result is never null: with no matching rows the method returns an empty
                // list. Each row is mapped by GetEntityConditionalTasks.
                DS_Configuration.ConditionalTasksRow[] ConditionalTaskRows = Configuration.ConditionalTasks.Select(String.Format("{0}='{1}'", CLS_ConditionalTask_Info.FieldName.ScheduledTaskKey, ScheduledTaskKey)) as DS_Configuration.ConditionalTasksRow[];
                List<CLS_ConditionalTask_Info> ConditionalTaskList = new List<CLS_ConditionalTask_Info>();

                if (ConditionalTaskRows != null && ConditionalTaskRows.Length > 0)
                {
                    foreach (var ConditionalTaskRow in ConditionalTaskRows)
                    {
                        ConditionalTaskList.Add(GetEntityConditionalTasks(ConditionalTaskRow));
                    }
                }

                return ConditionalTaskList;
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("GetEntityConditionalTaskList: {0}", ex.Message));
            }
        }

        //-------------------------------------------------------

        public bool DeleteConditionalTasks(String ScheduledTaskKey)
        {
            try
            {
                DS_Configuration.ConditionalTasksRow[] ConditionalTaskRows = Configuration.ConditionalTasks.Select(String.Format("{0}='{1}'", CLS_ConditionalTask_Info.FieldName.ScheduledTaskKey, ScheduledTaskKey)) as DS_Configuration.ConditionalTasksRow[];

                if (ConditionalTaskRows != null && ConditionalTaskRows.Length > 0)
                {
                    foreach (var ConditionalTaskRow in ConditionalTaskRows)
                    {
                        Configuration.ConditionalTasks.RemoveConditionalTasksRow(ConditionalTaskRow);
                    }
                }
                // Returns true whenever no exception occurs, including when no rows matched. It
                // does not save, and its callers save afterwards.
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("DeleteConditionalTasks: {0}", ex.Message));
            }
        }

        //-------------------------------------------------------

        #endregion

        #region General

        //-------------------------------------------------------

        public CLS_GeneralConfig_Info GetEntityGeneralConfig(DS_Configuration.GeneralConfigRow GeneralConfigRow)
        {
            try
            {
                // The four columns are read without null checks, unlike the other mappings in this
                // class.
                return new CLS_GeneralConfig_Info
                {
                    ServicePort = GeneralConfigRow.ServicePort,
                    ClientHostName = GeneralConfigRow.ClientHostName,
                    ClientPort = GeneralConfigRow.ClientPort,
                    IsMonitorable = GeneralConfigRow.IsMonitorable,
                };
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("GetEntityGeneralConfig: {0}", ex.Message));
            }
        }

        public CLS_GeneralConfig_Info GetEntityGeneralConfig()
        {
            try
            {
                // General settings use only the first row. An empty table returns null, and
                // SaveGeneralConfig creates the row on its first call.
                if (Configuration.GeneralConfig.Rows.Count <= 0) { return null; }
                return GetEntityGeneralConfig(Configuration.GeneralConfig[0]);
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("GetEntityGeneralConfig: {0}", ex.Message));
            }
        }

        public void SaveGeneralConfig(CLS_GeneralConfig_Info GeneralConfigInfo)
        {
            try
            {
                // A null argument returns without changing or saving anything.
                if (GeneralConfigInfo == null) { return; }

                // A null or blank host name is stored as an empty string. This change is also made
                // on the caller's object.
                if (String.IsNullOrWhiteSpace(GeneralConfigInfo.ClientHostName)) { GeneralConfigInfo.ClientHostName = String.Empty; }

                bool IsInsert = Configuration.GeneralConfig.Rows.Count <= 0;

                // The table is kept to one row: with no rows a new one is created and added after
                // editing; otherwise row 0 is edited in place.
                DS_Configuration.GeneralConfigRow ConfigurationRow = IsInsert ? Configuration.GeneralConfig.NewRow() as DS_Configuration.GeneralConfigRow : Configuration.GeneralConfig[0];

                ConfigurationRow.BeginEdit();

                ConfigurationRow.ServicePort = GeneralConfigInfo.ServicePort;
                ConfigurationRow.ClientHostName = GeneralConfigInfo.ClientHostName;
                ConfigurationRow.ClientPort = GeneralConfigInfo.ClientPort;
                ConfigurationRow.IsMonitorable = GeneralConfigInfo.IsMonitorable;

                ConfigurationRow.EndEdit();

                if (IsInsert) { Configuration.GeneralConfig.Rows.Add(ConfigurationRow); }

                SaveConfiguration();
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("SaveGeneralConfig: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Returns true as soon as any task whose AppId equals ApplicationId has at
        /// least one enabled schedule. It returns false when no task or no enabled schedule
        /// matches.
        /// </summary>
        public bool ApplicationIsMonitoring(String ApplicationId)
        {
            try
            {
                // The AppId column holds the encrypted value written by InsertTask, so the plain
                // Id is encrypted the same way before it is compared.
                DS_Configuration.TaskRow[] TaskRows = Configuration.Task.Select(String.Format("{0}='{1}'", CLS_Task_Info.FieldName.AppId, CLS_Encryption.Encrypt(ApplicationId))) as DS_Configuration.TaskRow[];

                if (TaskRows != null && TaskRows.Length > 0)
                {
                    // Tasks are checked in the order Select returns them. For example, if the
                    // first matching task has only disabled schedules and the second has one
                    // enabled schedule, the loop moves past the first and returns true at the
                    // second.
                    foreach (var TaskRow in TaskRows)
                    {
                        DS_Configuration.ScheduledTaskRow[] ScheduledTaskRows = Configuration.ScheduledTask.Select(String.Format("{0}='{1}'", CLS_ScheduledTask_Info.FieldName.TaskKey, TaskRow.Key)) as DS_Configuration.ScheduledTaskRow[];

                        if (ScheduledTaskRows != null && ScheduledTaskRows.Length > 0)
                        {
                            // Schedules are linked to the task through their TaskKey column.
                            // Disabled schedules are filtered out, and any enabled one ends the
                            // search.
                            var activeTasks = ScheduledTaskRows.Where(x => x.Enabled == true).ToList();
                            if (activeTasks != null && activeTasks.Count() > 0) { return true; }
                        }
                    }
                }

                // Reached when no task has the encrypted AppId, or when every matching task has no
                // schedules or only disabled ones.
                return false;
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("ApplicationIsMonitoring: {0}", ex.Message));
            }
        }

        //-------------------------------------------------------

        #endregion
    }
}
