/*
 * Checks when CLS_Monitor_BAL considers a schedule due, and what it does with retries, occurrences
 * and conditional tasks. The rule tests build a schedule in memory, store a last-execution state
 * under its Key with SaveLastScheduledTaskExecution, and then ask one of the IsTimeToExecute
 * methods. Each schedule gets a new Guid key, so tests never read each other's saved state. The
 * end-to-end tests save tasks through a configuration and start a socket server, then let
 * TestEnv.RunDue run whatever is due. They read back the bitácora lines and the stored attempt and
 * occurrence counters, which only change while that server is listening.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ServerZeroCore.BusinessLayer;
using ServerZeroCore.EntityObjects;
using Xunit;
using static ServerZeroCore.Global.Enumeradores;

namespace ServerZero.Tests
{
    /// <summary>The schedule rules of CLS_Monitor_BAL: when a schedule is due, retries, occurrences and conditional tasks.</summary>
    public class MonitorRulesTests
    {
        /// <summary>
        /// Date keeps only the day of time, and Time keeps the full value. RetryTime 5 and
        /// MonitorTime 2 are the figures the rule tests count against in minutes: a pending retry
        /// is due once more than 5 minutes have passed, and a monitoring run once 2 have.
        /// </summary>
        private static CLS_ScheduledTask_Info Schedule(ePeriodicidad periodicity, DateTime time)
        {
            // The "N" format gives 32 hex digits without hyphens, so every call stores its state
            // under a key no other schedule uses.
            return new CLS_ScheduledTask_Info { Key = Guid.NewGuid().ToString("N"), Periodicity = periodicity, Date = time.Date, Time = time, RetryTime = 5, MonitorTime = 2 };
        }

        /// <summary>
        /// Each call replaces the state saved for the schedule's key, so successive calls in one
        /// test can move the same schedule between due and not due. attempt and ocurrences default
        /// to 0: a run with no retry pending and nothing counted.
        /// </summary>
        private static void SaveState(CLS_ScheduledTask_Info schedule, DateTime last, int attempt = 0, int ocurrences = 0)
        {
            CLS_Monitor_BAL.SaveLastScheduledTaskExecution(schedule.Key, new CLS_Execution_Info { LastExecution = last, CurrentAttempt = attempt, Ocurrences = ocurrences });
        }

        /// <summary>
        /// Keeps CurrentAttempt and Ocurrences exactly as the monitor left them and only moves
        /// LastExecution two minutes back. The next RunDue call then finds the pending retry due
        /// without the test having to wait.
        /// </summary>
        private static void RetryTimePassed(string scheduled)
        {
            CLS_Execution_Info state = CLS_Monitor_BAL.LoadLastScheduledTaskExecution(scheduled);
            state.LastExecution = DateTime.Now.AddMinutes(-2);
            CLS_Monitor_BAL.SaveLastScheduledTaskExecution(scheduled, state);
        }

        [Fact]
        public void DatedTaskIsDueOnceItsDateComesThenOnlyForRetries()
        {
            // A dated schedule two minutes in the future is not due, even though nothing has been
            // saved for its key.
            Assert.False(CLS_Monitor_BAL.IsTimeToExecuteDateTask(Schedule(ePeriodicidad.FECHA_ESPECIFICA, DateTime.Now.AddMinutes(2))).IsTimeToExecute);
            CLS_ScheduledTask_Info schedule = Schedule(ePeriodicidad.FECHA_ESPECIFICA, DateTime.Now.AddMinutes(-2));
            // Two minutes past with no saved state: the date has come and it has never run, so it
            // is due.
            Assert.True(CLS_Monitor_BAL.IsTimeToExecuteDateTask(schedule).IsTimeToExecute);

            // A run one minute ago with attempt 0 means it already ran with no retry pending, so
            // it is not run again.
            SaveState(schedule, DateTime.Now.AddMinutes(-1));
            Assert.False(CLS_Monitor_BAL.IsTimeToExecuteDateTask(schedule).IsTimeToExecute);

            // Attempt 1 marks a pending retry. One minute is less than RetryTime 5, so it is not
            // due yet.
            SaveState(schedule, DateTime.Now.AddMinutes(-1), attempt: 1);
            Assert.False(CLS_Monitor_BAL.IsTimeToExecuteDateTask(schedule).IsTimeToExecute);
            // Six minutes exceeds RetryTime 5, so the retry is due.
            SaveState(schedule, DateTime.Now.AddMinutes(-6), attempt: 1);
            Assert.True(CLS_Monitor_BAL.IsTimeToExecuteDateTask(schedule).IsTimeToExecute);
        }

        [Fact]
        public void DailyTaskRunsEveryFrequencyDaysUntilItsOcurrencesAreSpent()
        {
            CLS_ScheduledTask_Info schedule = Schedule(ePeriodicidad.DIARIO, DateTime.Now.AddMinutes(-30));
            // Frequency is counted in days here: one run, then the next one two days later.
            schedule.Frequency = 2;
            // At most three runs in all. The saved state's Ocurrences counts those already made.
            schedule.Ocurrences = 3;

            // Ran two days ago: due again today at its time.
            SaveState(schedule, DateTime.Now.AddDays(-2), ocurrences: 2);
            CLS_Execution_Info due = CLS_Monitor_BAL.IsTimeToExecuteDailyTask(schedule, false);
            Assert.True(due.IsTimeToExecute);
            // Compared in the "g" format (short date and time, to the minute), so the seconds lost
            // by taking TimeOfDay onto Today do not matter.
            Assert.Equal(DateTime.Today.Add(schedule.Time.TimeOfDay).ToString("g"), due.NextExecution.ToString("g"));

            // Ran yesterday: not before tomorrow.
            SaveState(schedule, DateTime.Now.AddDays(-1), ocurrences: 2);
            Assert.False(CLS_Monitor_BAL.IsTimeToExecuteDailyTask(schedule, false).IsTimeToExecute);

            // Its three occurrences are spent.
            SaveState(schedule, DateTime.Now.AddDays(-2), ocurrences: 3);
            Assert.False(CLS_Monitor_BAL.IsTimeToExecuteDailyTask(schedule, false).IsTimeToExecute);
        }

        [Fact]
        public void DailyTaskFirstRunsAtItsTimeOfDay()
        {
            // Due in 30 minutes and never run: not due yet, but NextExecution already reports
            // today's run time.
            CLS_ScheduledTask_Info later = Schedule(ePeriodicidad.DIARIO, DateTime.Now.AddMinutes(30));
            CLS_Execution_Info info = CLS_Monitor_BAL.IsTimeToExecuteDailyTask(later);
            Assert.False(info.IsTimeToExecute);
            Assert.Equal(DateTime.Today.Add(later.Time.TimeOfDay).ToString("g"), info.NextExecution.ToString("g"));
        }

        [Fact]
        public void MonitoringTaskWaitsItsMonitorTimeBetweenRuns()
        {
            // Unlike a dated task, a monitoring schedule with no saved state is not due.
            CLS_ScheduledTask_Info schedule = Schedule(ePeriodicidad.MONITOREO, DateTime.Now);
            Assert.False(CLS_Monitor_BAL.IsTimeToExecuteMonitoringTask(schedule).IsTimeToExecute);
            SaveState(schedule, DateTime.Now.AddMinutes(-1));
            Assert.False(CLS_Monitor_BAL.IsTimeToExecuteMonitoringTask(schedule).IsTimeToExecute);
            // Two minutes, equal to MonitorTime, are enough.
            SaveState(schedule, DateTime.Now.AddMinutes(-2));
            Assert.True(CLS_Monitor_BAL.IsTimeToExecuteMonitoringTask(schedule).IsTimeToExecute);
        }

        [Fact]
        public void WeeklyAndMonthlySchedulesNeverRun()
        {
            // IsTimeToExecuteTask is an instance method, so it needs a monitor built on a
            // configuration, unlike the static per-periodicity checks above.
            CLS_Monitor_BAL monitor = new CLS_Monitor_BAL(TestEnv.NewConfiguration());
            // Null rather than a CLS_Execution_Info, even though each of these schedules is a day
            // overdue.
            Assert.Null(monitor.IsTimeToExecuteTask(Schedule(ePeriodicidad.SEMANAL, DateTime.Now.AddDays(-1))));
            Assert.Null(monitor.IsTimeToExecuteTask(Schedule(ePeriodicidad.MENSUAL, DateTime.Now.AddDays(-1))));
        }

        [Fact]
        public void FailedRunRetriesUnderItsKeyAndRunsTheFailureTaskOnItsRetry()
        {
            CLS_Configuration_BAL configuration = TestEnv.NewConfiguration();
            // A path to a file that does not exist makes the program fail to start, which produces
            // the failure status.
            string missing = TestEnv.SaveTask(configuration, new CLS_Task_Info { TaskType = eTipoTarea.EJECUTAR_APLICACION, Path = TestEnv.TempFile("no-existe"), BackgroundApp = true });
            string always = TestEnv.SaveTask(configuration, new CLS_Task_Info { TaskType = eTipoTarea.MONITOREAR_EQUIPO_EN_RED, Server = "127.0.0.1" });
            string onFailure = TestEnv.SaveTask(configuration, new CLS_Task_Info { TaskType = eTipoTarea.MONITOREAR_EQUIPO_EN_RED, Server = "127.0.0.1", TaskDescription = "Si falla" });
            // Condition 0 and a failure status are the two conditions used. The test shows the
            // Condition 0 task running after the first run, while the failure-status task appears
            // only after the retry.
            string scheduled = TestEnv.ScheduleOnce(configuration, missing,
                new CLS_ConditionalTask_Info { ConditionalTaskKey = always, Condition = 0 },
                new CLS_ConditionalTask_Info { ConditionalTaskKey = onFailure, Condition = (int)eEstatusEjecutarAplicacion.APLICACION_NO_EJECUTADA_CORRECTAMENTE });
            CLS_SocketServer server = TestEnv.StartServer(configuration);
            try
            {
                // RunDue returns all lines of the schedule so far, oldest first, so the later
                // lists repeat these two at their start.
                List<CLS_Bitacora_Info> first = TestEnv.RunDue(configuration, server, scheduled);
                Assert.Equal(new[] { "PROGRAMADO", "CONDICIONAL" }, first.Select(x => x.ExecutingMode));
                Assert.Equal("APLICACION_NO_EJECUTADA_CORRECTAMENTE", first[0].Status);
                // The failed first run leaves CurrentAttempt at 1, which makes the next due check
                // a retry check.
                Assert.Equal(1, CLS_Monitor_BAL.LoadLastScheduledTaskExecution(scheduled).CurrentAttempt);

                // Not again before RetryTime has passed.
                Assert.Equal(2, TestEnv.RunDue(configuration, server, scheduled).Count);

                RetryTimePassed(scheduled);
                List<CLS_Bitacora_Info> retried = TestEnv.RunDue(configuration, server, scheduled);
                Assert.Equal(new[] { "PROGRAMADO", "CONDICIONAL", "REINTENTO", "CONDICIONAL", "CONDICIONAL" }, retried.Select(x => x.ExecutingMode));
                // The first run, the retry and all their conditional tasks share one ExecutionKey.
                Assert.Single(retried.Select(x => x.ExecutionKey).Distinct());
                Assert.Equal("Si falla", retried[4].Description);
                // The retry raises CurrentAttempt to 2.
                Assert.Equal(2, CLS_Monitor_BAL.LoadLastScheduledTaskExecution(scheduled).CurrentAttempt);
            }
            finally
            {
                // Stopped in finally, so a failed assertion does not leave the listener running
                // for later tests.
                server.Stop();
            }
        }

        [Fact]
        public void FailedRunWithNoRetriesRequestedIsRetriedOnceEachRetryTime()
        {
            CLS_Configuration_BAL configuration = TestEnv.NewConfiguration();
            string missing = TestEnv.SaveTask(configuration, new CLS_Task_Info { TaskType = eTipoTarea.EJECUTAR_APLICACION, Path = TestEnv.TempFile("no-existe"), BackgroundApp = true });
            CLS_ScheduledTask_Info schedule = configuration.GetEntityScheduledTask(TestEnv.ScheduleOnce(configuration, missing));
            // Saved back under the same schedule so that the runs below use Retries 0.
            schedule.Retries = 0;
            string scheduled = configuration.SaveScheduledTask(schedule);
            CLS_SocketServer server = TestEnv.StartServer(configuration);
            try
            {
                // One line only: this schedule has no conditional tasks.
                Assert.Single(TestEnv.RunDue(configuration, server, scheduled));
                RetryTimePassed(scheduled);
                List<CLS_Bitacora_Info> retried = TestEnv.RunDue(configuration, server, scheduled);
                Assert.Equal(new[] { "PROGRAMADO", "REINTENTO" }, retried.Select(x => x.ExecutingMode));
                Assert.Single(retried.Select(x => x.ExecutionKey).Distinct());
                // Even with Retries 0, the failure was retried once and CurrentAttempt reached 2.
                Assert.Equal(2, CLS_Monitor_BAL.LoadLastScheduledTaskExecution(scheduled).CurrentAttempt);
                // Without moving LastExecution back again, nothing new runs: still the two lines.
                Assert.Equal(2, TestEnv.RunDue(configuration, server, scheduled).Count);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void RunThatSucceedsOnlyAfterItsRetriesIsLoggedWithTheAfterRetriesStatus()
        {
            CLS_Configuration_BAL configuration = TestEnv.NewConfiguration();
            // Nothing exists at this path until the copy below, so every run before the copy
            // fails.
            string program = TestEnv.TempFile("aparece");
            string scheduled = TestEnv.ScheduleOnce(configuration, TestEnv.SaveTask(configuration, new CLS_Task_Info { TaskType = eTipoTarea.EJECUTAR_APLICACION, Path = program, BackgroundApp = true }));
            CLS_SocketServer server = TestEnv.StartServer(configuration);
            try
            {
                // Retries 1: the first run and two retries fail, the third retry succeeds.
                TestEnv.RunDue(configuration, server, scheduled);
                // Two more failures, each made due by moving LastExecution back.
                for (int retry = 0; retry < 2; retry++)
                {
                    RetryTimePassed(scheduled);
                    TestEnv.RunDue(configuration, server, scheduled);
                }
                // The program now exists and exits successfully, so the next retry succeeds.
                System.IO.File.Copy("/bin/true", program);
                RetryTimePassed(scheduled);
                // The list is cumulative, so its last line belongs to the final retry.
                CLS_Bitacora_Info last = TestEnv.RunDue(configuration, server, scheduled).Last();
                Assert.Equal("APLICACION_EJECUTADA_CORRECTAMENTE_DESPUES_DE_REINTENTOS", last.Status);
                Assert.True(last.Success);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void DatedTaskThatSucceedsRunsOnce()
        {
            CLS_Configuration_BAL configuration = TestEnv.NewConfiguration();
            string ping = TestEnv.SaveTask(configuration, new CLS_Task_Info { TaskType = eTipoTarea.MONITOREAR_EQUIPO_EN_RED, Server = "127.0.0.1" });
            string scheduled = TestEnv.ScheduleOnce(configuration, ping);
            CLS_SocketServer server = TestEnv.StartServer(configuration);
            try
            {
                // Pinging the local host succeeds, so one line is written and no retry is pending.
                CLS_Bitacora_Info run = Assert.Single(TestEnv.RunDue(configuration, server, scheduled));
                Assert.True(run.Success);
                // The successful run is counted as one occurrence.
                Assert.Equal(1, CLS_Monitor_BAL.LoadLastScheduledTaskExecution(scheduled).Ocurrences);
                // A second pass adds nothing, because a dated task that succeeded is not due
                // again.
                Assert.Single(TestEnv.RunDue(configuration, server, scheduled));
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void NothingRunsWhileTheServerIsNotListeningOrTheScheduleIsDisabled()
        {
            CLS_Configuration_BAL configuration = TestEnv.NewConfiguration();
            string ping = TestEnv.SaveTask(configuration, new CLS_Task_Info { TaskType = eTipoTarea.MONITOREAR_EQUIPO_EN_RED, Server = "127.0.0.1" });
            string scheduled = TestEnv.ScheduleOnce(configuration, ping);
            CLS_SocketServer server = TestEnv.StartServer(configuration);
            // The server passed to RunDue is stopped, so the due schedule is skipped.
            server.Stop();
            Assert.Empty(TestEnv.RunDue(configuration, server, scheduled));

            // The same server is listening again, so from here on only the disabled schedule keeps
            // the task from running.
            server.Start();
            try
            {
                configuration.DisableScheduledTask(scheduled);
                Assert.Empty(TestEnv.RunDue(configuration, server, scheduled));
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void MonitoringSchedulesRunOnlyTheTaskTypesThatMayBeMonitored()
        {
            CLS_Configuration_BAL configuration = TestEnv.NewConfiguration();
            string app = TestEnv.SaveTask(configuration, new CLS_Task_Info { TaskType = eTipoTarea.EJECUTAR_APLICACION, Path = "/bin/true", BackgroundApp = true });
            string ping = TestEnv.SaveTask(configuration, new CLS_Task_Info { TaskType = eTipoTarea.MONITOREAR_EQUIPO_EN_RED, Server = "127.0.0.1" });
            string list = TestEnv.SaveTask(configuration, new CLS_Task_Info { TaskType = eTipoTarea.LISTA_DE_TAREAS, TasksList = new List<CLS_Task_Info.CLS_TaskList_Info> { new CLS_Task_Info.CLS_TaskList_Info { TaskKey = ping } } });
            // Each task gets its own monitoring schedule. The keys stay in the same order as app,
            // ping, list, which the assertions below index.
            string[] schedules = new[] { app, ping, list }.Select(task => configuration.SaveScheduledTask(new CLS_ScheduledTask_Info { TaskKey = task, Periodicity = ePeriodicidad.MONITOREO })).ToArray();
            foreach (string key in schedules)
                CLS_Monitor_BAL.SaveLastScheduledTaskExecution(key, new CLS_Execution_Info { LastExecution = DateTime.Now.AddMinutes(-5) });
            CLS_SocketServer server = TestEnv.StartServer(configuration);
            try
            {
                // One pass over all monitoring schedules. Server is set because runs use the
                // listening server.
                new CLS_Monitor_BAL(configuration) { Server = server }.MonitoringTasks();
                // Only the EJECUTAR_APLICACION schedule ran, once and successfully.
                Assert.Equal("APLICACION_EJECUTADA_CORRECTAMENTE", Assert.Single(TestEnv.Runs(schedules[0])).Status);
                // The ping and task-list schedules logged nothing, although they were just as
                // overdue.
                Assert.Empty(TestEnv.Runs(schedules[1]));
                Assert.Empty(TestEnv.Runs(schedules[2]));
            }
            finally
            {
                server.Stop();
            }
        }
    }
}
