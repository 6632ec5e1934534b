/*
 * Checks that what CLS_Configuration_BAL saves survives a reload from disk. Each test starts from
 * a fresh configuration directory, writes through one instance and asserts through a new instance
 * built on the same ConfigurationPath, so in-memory state cannot hide a lost write. The tests
 * cover tasks with secrets and list members, schedules with conditional tasks, the mail template
 * and account, and the single general-settings row. They also cover a locked or unparsable file,
 * loads racing saves, and the query that tells whether an application is being monitored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ServerZeroCore.BusinessLayer;
using ServerZeroCore.EntityObjects;
using Xunit;
using static ServerZeroCore.Global.Enumeradores;

namespace ServerZero.Tests
{
    /// <summary>The configuration file: what CLS_Configuration_BAL saves is what a new instance loads from it.</summary>
    public class ConfigurationTests
    {
        /// <summary>
        /// Builds a second instance on the same path, which loads the file as it now stands.
        /// </summary>
        private static CLS_Configuration_BAL Reload(CLS_Configuration_BAL configuration)
        {
            return new CLS_Configuration_BAL(configuration.ConfigurationPath);
        }

        [Fact]
        public void TasksRoundTripWithSecretsStoredEncryptedAndListMembers()
        {
            CLS_Configuration_BAL configuration = TestEnv.NewConfiguration();
            // SaveTask returns the key it assigned. The list task below refers to these two tasks
            // by those keys.
            string dbKey = configuration.SaveTask(new CLS_Task_Info { TaskType = eTipoTarea.MONITOREAR_BASE_DE_DATOS, TaskDescription = "Base", Server = "db1", User = "sa", Password = "Secreto1", DataBase = "Ventas" });
            string pushKey = configuration.SaveTask(new CLS_Task_Info { TaskType = eTipoTarea.ENVIAR_NOTIFICACION_PUSH, TaskDescription = "Push", Authorization = "clave", AppId = "app-1", Title = "T", Message = "M", Index = 1, ProjectId = 7, Priority = 2 });
            string listKey = configuration.SaveTask(new CLS_Task_Info { TaskType = eTipoTarea.LISTA_DE_TAREAS, TaskDescription = "Lista", TasksList = new List<CLS_Task_Info.CLS_TaskList_Info> { new CLS_Task_Info.CLS_TaskList_Info { TaskKey = dbKey }, new CLS_Task_Info.CLS_TaskList_Info { TaskKey = pushKey } } });

            // The directory holds exactly one XML file. Its raw text must not contain the password
            // or the push AppId as written.
            string file = File.ReadAllText(Directory.GetFiles(configuration.ConfigurationPath, "*.xml").Single());
            Assert.DoesNotContain("Secreto1", file);
            Assert.DoesNotContain("app-1", file);

            CLS_Configuration_BAL loaded = Reload(configuration);
            CLS_Task_Info db = loaded.GetEntityTask(dbKey);
            // After the reload the password reads back as "Secreto1" even though that text never
            // appears in the file.
            Assert.Equal(new[] { "Base", "db1", "sa", "Secreto1", "Ventas" }, new[] { db.TaskDescription, db.Server, db.User, db.Password, db.DataBase });
            CLS_Task_Info push = loaded.GetEntityTask(pushKey);
            Assert.Equal(eTipoTarea.ENVIAR_NOTIFICACION_PUSH, push.TaskType);
            Assert.Equal(new object[] { "clave", "app-1", 1, 7, 2 }, new object[] { push.Authorization, push.AppId, push.Index, push.ProjectId, push.Priority });
            // List members come back in the order they were given.
            Assert.Equal(new[] { dbKey, pushKey }, loaded.GetEntityTask(listKey).TasksList.Select(x => x.TaskKey));

            // A copy inserted with the original's key still on it gets members of its own; the original keeps its.
            CLS_Task_Info copy = loaded.GetEntityTask(listKey);
            // The copy still carries listKey. Inserting it through CLS_Configuration_DAL must
            // still give it a new key and member rows of its own, rather than touching the
            // original's.
            copy.TasksList.RemoveAt(1);
            string copyKey = new ServerZeroCore.DataLayer.CLS_Configuration_DAL(loaded.ConfigurationPath).InsertTask(copy);
            // Reloads before asserting, because the DAL wrote the file behind the BAL's back.
            loaded = Reload(loaded);
            Assert.Equal(new[] { dbKey, pushKey }, loaded.GetEntityTask(listKey).TasksList.Select(x => x.TaskKey));
            Assert.Equal(new[] { dbKey }, loaded.GetEntityTask(copyKey).TasksList.Select(x => x.TaskKey));

            // Editing a list replaces its members; deleting it removes them with it.
            CLS_Task_Info list = loaded.GetEntityTask(listKey);
            // Removing dbKey and saving leaves pushKey as the list's only member.
            list.TasksList.RemoveAt(0);
            loaded.SaveTask(list);
            Assert.Equal(new[] { pushKey }, Reload(loaded).GetEntityTask(listKey).TasksList.Select(x => x.TaskKey));
            Assert.True(loaded.DeleteTask(listKey));
            Assert.Null(Reload(loaded).GetEntityTask(listKey));
            // After the edit and the delete, the only rows left in TaskGroup are the copy's. The
            // list's own member rows went with it.
            Assert.Equal(new[] { copyKey }, Reload(loaded).Configuration.TaskGroup.Rows.Cast<System.Data.DataRow>().Select(x => (string)x["TaskListKey"]));
        }

        [Fact]
        public void SchedulesRoundTripWithTheirConditionalTasks()
        {
            CLS_Configuration_BAL configuration = TestEnv.NewConfiguration();
            // A fixed date with seconds, far in the future, so Date and Time can be compared
            // exactly after the round trip.
            DateTime when = new DateTime(2030, 5, 6, 7, 8, 9);
            string key = configuration.SaveScheduledTask(new CLS_ScheduledTask_Info
            {
                TaskKey = "T1", Periodicity = ePeriodicidad.DIARIO, Frequency = 2, Ocurrences = 5, Date = when.Date, Time = when,
                Retries = 4, RetryTime = 10, MonitorTime = 3,
                ConditionalTasks = new List<CLS_ConditionalTask_Info> { new CLS_ConditionalTask_Info { ConditionalTaskKey = "T2", Condition = 2 } }
            });

            CLS_ScheduledTask_Info loaded = Reload(configuration).GetEntityScheduledTask(key);
            // The trailing true shows a newly saved schedule comes back enabled.
            Assert.Equal(new object[] { "T1", ePeriodicidad.DIARIO, 2, 5, when.Date, when, 4, 10, 3, true },
                new object[] { loaded.TaskKey, loaded.Periodicity, loaded.Frequency, loaded.Ocurrences, loaded.Date, loaded.Time, loaded.Retries, loaded.RetryTime, loaded.MonitorTime, loaded.Enabled });
            CLS_ConditionalTask_Info condition = Assert.Single(loaded.ConditionalTasks);
            // The conditional task is stamped with the key of the schedule it was saved under.
            Assert.Equal(new object[] { key, "T2", 2 }, new object[] { condition.ScheduledTaskKey, condition.ConditionalTaskKey, condition.Condition });

            // Disabling keeps the schedule but persists Enabled as false. Deleting then removes it
            // together with its conditional rows.
            Assert.True(configuration.DisableScheduledTask(key));
            Assert.False(Reload(configuration).GetEntityScheduledTask(key).Enabled);
            Assert.True(configuration.DeleteScheduledTask(key));
            Assert.Null(Reload(configuration).GetEntityScheduledTask(key));
            Assert.Equal(0, Reload(configuration).Configuration.ConditionalTasks.Rows.Count);
        }

        [Fact]
        public void MailTemplateKeepsItsBodyInAnHtmlFileAndTheAccountItsPassword()
        {
            CLS_Configuration_BAL configuration = TestEnv.NewConfiguration();
            string key = configuration.SaveEmailTemplate(new CLS_EmailTemplate_Info { Receivers = "a@example.com;b@example.com", CC = "c@example.com", Subject = "Asunto", Body = "<b>Hola</b>" });
            configuration.SaveEmailConfig(new CLS_EmailConfig_Info { Server = "smtp.example.com", Port = 2525, Login = "yo@example.com", Password = "Clave1", EnableSSL = true });

            // The template body is kept as its own file, EMAIL_TEMPLATES/<key>.html under the
            // configuration path.
            Assert.Equal("<b>Hola</b>", File.ReadAllText(Path.Combine(configuration.ConfigurationPath, "EMAIL_TEMPLATES", key + ".html")));
            CLS_Configuration_BAL loaded = Reload(configuration);
            CLS_EmailTemplate_Info template = loaded.GetEntityEmailTemplate(key);
            Assert.Equal(new[] { "a@example.com;b@example.com", "c@example.com", "Asunto", "<b>Hola</b>" }, new[] { template.Receivers, template.CC, template.Subject, template.Body });
            CLS_EmailConfig_Info account = loaded.GetEntityEmailConfig();
            // The account password, like the task secrets, reads back in plain form after the
            // reload.
            Assert.Equal(new object[] { "smtp.example.com", 2525, "yo@example.com", "Clave1", true }, new object[] { account.Server, account.Port, account.Login, account.Password, account.EnableSSL });

            Assert.True(loaded.DeleteEmailTemplate(key));
            Assert.Null(Reload(loaded).GetEntityEmailTemplate(key));
        }

        [Fact]
        public void GeneralSettingsKeepOneRow()
        {
            CLS_Configuration_BAL configuration = TestEnv.NewConfiguration();
            // A fresh configuration has no general row, so the getter returns null.
            Assert.Null(configuration.GetEntityGeneralConfig());
            configuration.SaveGeneralConfig(new CLS_GeneralConfig_Info { ServicePort = 4000, IsMonitorable = true, ClientHostName = "monitor", ClientPort = 4001 });
            // The second save replaces the first row instead of adding one. Its whitespace-only
            // ClientHostName comes back as an empty string.
            configuration.SaveGeneralConfig(new CLS_GeneralConfig_Info { ServicePort = 4002, IsMonitorable = true, ClientHostName = " ", ClientPort = 4003 });

            CLS_Configuration_BAL loaded = Reload(configuration);
            CLS_GeneralConfig_Info info = loaded.GetEntityGeneralConfig();
            Assert.Equal(1, loaded.Configuration.GeneralConfig.Rows.Count);
            Assert.Equal(new object[] { 4002, true, string.Empty, 4003 }, new object[] { info.ServicePort, info.IsMonitorable, info.ClientHostName, info.ClientPort });
        }

        [Fact]
        public void ALockedFileFailsTheLoadAndAnUnparsableOneIsSetAsideForAnEmptyConfiguration()
        {
            CLS_Configuration_BAL configuration = TestEnv.NewConfiguration();
            string file = Directory.GetFiles(configuration.ConfigurationPath, "*.xml").Single();
            configuration.SaveTask(new CLS_Task_Info { TaskType = eTipoTarea.EJECUTAR_APLICACION, TaskDescription = "Tarea", Path = "/bin/true" });
            // FileShare.None keeps the file exclusively open, so a load must throw with "Sharing
            // violation" in its message rather than fall back to an empty configuration.
            using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                Assert.Contains("Sharing violation", Assert.ThrowsAny<Exception>(() => Reload(configuration)).Message);
            }
            // Once the handle is closed, the same file loads again with its one task.
            Assert.Single(Reload(configuration).Configuration.Task.Rows);

            // Truncated XML that cannot be parsed. Loading it gives an empty configuration and
            // sets the file aside as a single .BACKUP file.
            File.WriteAllText(file, "<DS_Configuration><Task>");
            CLS_Configuration_BAL loaded = Reload(configuration);
            Assert.Equal(0, loaded.Configuration.Task.Rows.Count);
            Assert.Single(Directory.GetFiles(configuration.ConfigurationPath, "*.BACKUP"));
        }

        [Fact]
        public void ALoadWhileTheFileIsSavedFindsItWhole()
        {
            // The service's tick loads the file every second while the GUI saves it.
            CLS_Configuration_BAL configuration = TestEnv.NewConfiguration();
            CLS_Task_Info task = new CLS_Task_Info { TaskType = eTipoTarea.EJECUTAR_APLICACION, TaskDescription = "Tarea", Path = "/bin/true" };
            // Setting Key makes each later SaveTask in the loop overwrite this task instead of
            // adding another.
            task.Key = configuration.SaveTask(task);
            DateTime until = DateTime.Now.AddSeconds(2);
            Exception saveError = null;
            // Saves the same task over and over for two seconds, while this thread keeps building
            // new instances that must each find it.
            System.Threading.Thread saver = new System.Threading.Thread(() =>
            {
                try { while (DateTime.Now < until) { configuration.SaveTask(task); } }
                catch (Exception ex) { saveError = ex; }
            });
            saver.Start();
            // Each iteration builds a new instance, so each one reads the file afresh while the
            // other thread may be writing it.
            while (DateTime.Now < until) { Assert.NotNull(new CLS_Configuration_BAL(configuration.ConfigurationPath).GetEntityTask(task.Key)); }
            // Join has a 30 s limit, so a stuck writer fails the test instead of hanging it.
            Assert.True(saver.Join(30000), "Las escrituras no terminaron en 30 s");

            Assert.Null(saveError);
            // No .BACKUP file means no load ever met a half-written file and set it aside.
            Assert.Empty(Directory.GetFiles(configuration.ConfigurationPath, "*.BACKUP"));
        }

        [Fact]
        public void ApplicationIsMonitoringWhileAnEnabledScheduleWatchesIt()
        {
            CLS_Configuration_BAL configuration = TestEnv.NewConfiguration();
            string task = configuration.SaveTask(new CLS_Task_Info { TaskType = eTipoTarea.MONITOREAR_APLICACION, TaskDescription = "App", AppId = "app-7" });
            // A monitoring task alone, with no schedule, does not count as monitoring.
            Assert.False(configuration.ApplicationIsMonitoring("app-7"));

            // An enabled MONITOREO schedule on the task turns monitoring on for its AppId only.
            string schedule = configuration.SaveScheduledTask(new CLS_ScheduledTask_Info { TaskKey = task, Periodicity = ePeriodicidad.MONITOREO });
            Assert.True(configuration.ApplicationIsMonitoring("app-7"));
            Assert.False(configuration.ApplicationIsMonitoring("app-8"));

            // Disabling the schedule is enough to turn monitoring off again.
            configuration.DisableScheduledTask(schedule);
            Assert.False(configuration.ApplicationIsMonitoring("app-7"));
        }
    }
}
