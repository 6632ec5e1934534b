/*
 * Manages one Windows scheduled task, registered in the root folder under the ServerZeroWinTask
 * name, that starts the ServerZero executable with the EXEC argument whenever a given event is
 * logged. The parameterless CreateServerZeroTask first asks ServerZeroTaskExists, which returns
 * true only for a task that points at this installation's executable and otherwise deletes it, and
 * then registers the task anew when needed. Each method opens its own TaskService, looks the task
 * up by name, and rethrows any failure as a plain Exception whose message is prefixed with the
 * method name.
 */
using ServerZeroCore.Global;
using Microsoft.Win32.TaskScheduler;
using System;
using System.IO;

namespace ServerZeroCore.BusinessLayer
{
    public class CLS_WinTaskScheduler
    {
        /// <summary>
        /// The single key by which every method finds, replaces, deletes or runs the task.
        /// </summary>
        public const string ServerZeroWinTask = "ServerZeroExecuteTask";

        /// <summary>
        /// Registers or rewrites the task. An existing definition is edited in place, otherwise a
        /// new one is made, and RegisterTaskDefinition stores it under the same name.
        /// </summary>
        public static void CreateServerZeroTask(string AppPath, string Params, string UserName)
        {
            try
            {
                using (TaskService ts = new TaskService())
                {
                    Task task = ts.GetTask(ServerZeroWinTask);
                    TaskDefinition td = null;

                    try
                    {
                        if (task == null)
                        {
                            td = ts.NewTask();
                        }
                        else
                        {
                            td = task.Definition;
                        }

                        td.Principal.UserId = UserName;
                        td.Principal.RunLevel = TaskRunLevel.Highest;

                        td.RegistrationInfo.Description = "Ejecutar aplicación";

                        // Queue makes a second trigger wait for the running instance to end
                        // instead of starting alongside it.
                        td.Settings.MultipleInstances = TaskInstancesPolicy.Queue;

                        EventTrigger eventTrigger = new EventTrigger();
                        eventTrigger.Enabled = true;
                        // Fires on event ID 1000 written by the configured source into the
                        // configured log. Both names come from the resources, so the code that
                        // writes that event must use the same ones.
                        eventTrigger.Subscription = $"<QueryList><Query Id=\"0\" Path=\"{Properties.Resources.EventRegisterName}\"><Select Path=\"{Properties.Resources.EventRegisterName}\">*[System[Provider[@Name='{Properties.Resources.EventSource}'] and EventID=1000]]</Select></Query></QueryList>";

                        // Triggers and actions are cleared before adding, so rewriting an existing
                        // task replaces them instead of piling up duplicates.
                        td.Triggers.Clear();

                        td.Triggers.Add(eventTrigger);

                        td.Actions.Clear();

                        // The working directory is the executable's folder, so relative paths in
                        // the started program resolve there.
                        td.Actions.Add(new ExecAction(AppPath, Params, Path.GetDirectoryName(AppPath)));

                        ts.RootFolder.RegisterTaskDefinition(ServerZeroWinTask, td);
                    }
                    finally
                    {
                        // td stays null only when obtaining a definition failed, so the finally
                        // block disposes whatever was obtained.
                        if (td != null)
                        {
                            td.Dispose();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is kept; the original exception type and stack trace do not
                // travel with the new one.
                throw new Exception($"CreateServerZeroTask: {ex.Message}");
            }
        }
        /// <summary>
        /// Creates the task for the current Windows user only when no matching one exists. Because
        /// ServerZeroTaskExists deletes a mismatched task, a stale task is replaced here.
        /// </summary>
        public static void CreateServerZeroTask()
        {
            if (!ServerZeroTaskExists())
            {
                string UserName = Funciones.GetWindowsCurrentUserName();

                CreateServerZeroTask(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServerZero.exe"), "EXEC", UserName);
            }
        }
        public static bool ServerZeroTaskExists()
        {
            try
            {
                using (TaskService ts = new TaskService())
                {
                    Task task = ts.GetTask(ServerZeroWinTask);

                    if (task != null)
                    {
                        /// Bool que indica que si el path tiene el mismo valor del ejecutable de ServerZero se regresa true en caso contrario el path es diferente y se realizar el borrado de la tarea programada de Windows y el método regresará false.
                        bool EqualPath = false;

                        foreach (Microsoft.Win32.TaskScheduler.Action action in task.Definition.Actions)
                        {
                            if (action.ActionType == TaskActionType.Execute)
                            {
                                if (action is ExecAction ea)
                                {
                                    string CurrentPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServerZero.exe");

                                    // The path is compared trimmed and case-insensitively, but the
                                    // arguments exactly, so "exec" would not count as a match.
                                    if (!string.IsNullOrWhiteSpace(ea.Path) && ea.Path.Trim().Equals(CurrentPath, StringComparison.OrdinalIgnoreCase) && ea.Arguments.Equals("EXEC"))
                                    {
                                        EqualPath = true;
                                    }
                                }
                            }
                        }

                        // A task whose actions do not start this executable with EXEC is removed,
                        // so this method changes state as well as reporting it.
                        if (!EqualPath)
                        {
                            DeleteServerZeroTask();
                        }

                        return EqualPath;
                    }

                    return false;
                }
            }
            catch (Exception ex)
            {
                throw new Exception($"ServerZeroTaskExists: {ex.Message}");
            }
        }
        public static void DeleteServerZeroTask()
        {
            try
            {
                using (TaskService ts = new TaskService())
                {
                    Task task = ts.GetTask(ServerZeroWinTask);

                    if (task != null)
                    {
                        ts.RootFolder.DeleteTask(ServerZeroWinTask, true);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception($"DeleteServerZeroTask: {ex.Message}");
            }
        }
        /// <summary>
        /// Starts the task on demand regardless of its trigger. Nothing happens when the task is
        /// not registered.
        /// </summary>
        public static void RunServerZeroTask()
        {
            try
            {
                using (TaskService ts = new TaskService())
                {
                    Task task = ts.GetTask(ServerZeroWinTask);

                    if (task != null)
                    {
                        task.Run();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception($"RunServerZeroTask: {ex.Message}");
            }
        }
    }
}
