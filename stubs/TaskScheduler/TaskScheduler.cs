// Stand-in for the Windows Task Scheduler wrapper library: a small working replacement written from its callers.
// Each registered task is an XML file under the program folder's TaskScheduler subfolder; Run() starts its
// ExecActions, and an EventTrigger fires when a matching entry reaches Mono's file-based event log.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Serialization;

namespace Microsoft.Win32.TaskScheduler
{
    /// <summary>
    /// Keeps tasks as XML written and read by one XmlSerializer, so each Trigger and Action
    /// subclass must be named in an XmlInclude to survive a round trip. Creating a TaskService
    /// starts at most one event-log timer per process, and only when MONO_EVENTLOG_TYPE begins with
    /// local:. For each new entry, the watcher reloads every task file, so tasks registered or
    /// deleted later are seen without a restart. Queue runs of the same task name, compared
    /// case-insensitively, take turns on a shared lock from background threads.
    /// </summary>
    public enum TaskRunLevel
    {
        LUA,
        Highest
    }

    public enum TaskInstancesPolicy
    {
        Parallel,
        Queue
    }

    public enum TaskActionType
    {
        Execute
    }

    /// <summary>Access to the task store; creating one starts this process's event-log watcher.</summary>
    public class TaskService : IDisposable
    {
        public TaskService()
        {
            EventLogWatcher.Start();
        }

        public TaskFolder RootFolder { get; } = new TaskFolder();

        /// <summary>Returns the registered task, or null when there is none.</summary>
        public Task GetTask(string taskPath)
        {
            string file = TaskFolder.FileOf(taskPath);
            return File.Exists(file) ? TaskFolder.Load(file) : null;
        }

        public TaskDefinition NewTask()
        {
            return new TaskDefinition();
        }

        /// <summary>
        /// Releases nothing in this stub, unlike the library's TaskService, which releases its
        /// connection to the Windows Task Scheduler.
        /// </summary>
        public void Dispose()
        {
        }
    }

    /// <summary>The root folder of the store: one XML file per task.</summary>
    public class TaskFolder
    {
        internal static readonly string Store = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TaskScheduler");
        private static readonly XmlSerializer s_Serializer = new XmlSerializer(typeof(TaskDefinition));

        internal static string FileOf(string name)
        {
            return Path.Combine(Store, name.TrimStart('\\') + ".xml");
        }

        internal static Task Load(string file)
        {
            using (FileStream fs = File.OpenRead(file))
            {
                return new Task(Path.GetFileNameWithoutExtension(file), (TaskDefinition)s_Serializer.Deserialize(fs));
            }
        }

        /// <summary>Creates or replaces the task.</summary>
        public Task RegisterTaskDefinition(string path, TaskDefinition definition)
        {
            Directory.CreateDirectory(Store);
            using (FileStream fs = File.Create(FileOf(path)))
            {
                s_Serializer.Serialize(fs, definition);
            }
            return new Task(path, definition);
        }

        public void DeleteTask(string name, bool exceptionOnNotExists = true)
        {
            string file = FileOf(name);
            if (File.Exists(file))
            {
                File.Delete(file);
            }
            else if (exceptionOnNotExists)
            {
                throw new FileNotFoundException("The task does not exist.", name);
            }
        }
    }

    /// <summary>A registered task.</summary>
    public class Task
    {
        private static readonly ConcurrentDictionary<string, object> s_Queues = new ConcurrentDictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal Task(string name, TaskDefinition definition)
        {
            Name = name;
            Definition = definition;
        }

        public string Name { get; }

        public TaskDefinition Definition { get; }

        /// <summary>Starts the task's programs; with Queue, a run waits for the previous run's programs to exit.</summary>
        public void Run()
        {
            TaskDefinition td = Definition;
            if (td.Settings.MultipleInstances != TaskInstancesPolicy.Queue)
            {
                StartActions(td, false);
                return;
            }
            object queue = s_Queues.GetOrAdd(Name, n => new object());
            new Thread(() =>
            {
                lock (queue)
                {
                    StartActions(td, true);
                }
            }) { IsBackground = true }.Start();
        }

        private static void StartActions(TaskDefinition td, bool wait)
        {
            foreach (ExecAction action in td.Actions.OfType<ExecAction>())
            {
                try
                {
                    // Mono's Process starts a managed .exe through the runtime itself, so ServerZero.exe needs no binfmt.
                    ProcessStartInfo psi = new ProcessStartInfo(action.Path, action.Arguments ?? "") { WorkingDirectory = action.WorkingDirectory ?? "", UseShellExecute = false };
                    using (Process p = Process.Start(psi))
                    {
                        if (wait)
                        {
                            p.WaitForExit();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.TraceError("Task action {0}: {1}", action.Path, ex.Message);
                }
            }
        }
    }

    public class TaskDefinition : IDisposable
    {
        public TaskPrincipal Principal { get; set; } = new TaskPrincipal();

        public TaskRegistrationInfo RegistrationInfo { get; set; } = new TaskRegistrationInfo();

        public TaskSettings Settings { get; set; } = new TaskSettings();

        public List<Trigger> Triggers { get; } = new List<Trigger>();

        public List<Action> Actions { get; } = new List<Action>();

        public void Dispose()
        {
        }
    }

    /// <summary>Kept with the task; programs run as the service's own user.</summary>
    public class TaskPrincipal
    {
        public string UserId { get; set; }

        public TaskRunLevel RunLevel { get; set; }
    }

    public class TaskRegistrationInfo
    {
        public string Description { get; set; }
    }

    public class TaskSettings
    {
        public TaskInstancesPolicy MultipleInstances { get; set; }
    }

    [XmlInclude(typeof(EventTrigger))]
    public abstract class Trigger
    {
        public bool Enabled { get; set; } = true;
    }

    /// <summary>Fires for event-log entries that match the provider, event id and log of its query.</summary>
    public class EventTrigger : Trigger
    {
        public string Subscription { get; set; }

        internal bool Matches(string log, string source, long id)
        {
            string query = Subscription ?? "";
            // Only the Select Path, Provider Name and EventID parts of the query are compared, and
            // a part the query lacks counts as a match, so a query with no EventID fires for every
            // id from that provider; Windows evaluates the whole XPath subscription instead.
            return Enabled && Is(query, "<Select Path=\"([^\"]*)\"", log) && Is(query, @"Provider\[@Name='([^']*)'\]", source) && Is(query, @"EventID=(\d+)", id.ToString());
        }

        private static bool Is(string query, string pattern, string value)
        {
            Match m = Regex.Match(query, pattern);
            return !m.Success || string.Equals(m.Groups[1].Value, value, StringComparison.OrdinalIgnoreCase);
        }
    }

    [XmlInclude(typeof(ExecAction))]
    public abstract class Action
    {
        public abstract TaskActionType ActionType { get; }
    }

    public class ExecAction : Action
    {
        public ExecAction()
        {
        }

        public ExecAction(string path, string arguments = null, string workingDirectory = null)
        {
            Path = path;
            Arguments = arguments;
            WorkingDirectory = workingDirectory;
        }

        public override TaskActionType ActionType => TaskActionType.Execute;

        public string Path { get; set; }

        public string Arguments { get; set; }

        public string WorkingDirectory { get; set; }
    }

    /// <summary>
    /// Polls the folder of MONO_EVENTLOG_TYPE=local:&lt;folder&gt;, where Mono writes each entry as
    /// &lt;folder&gt;/&lt;log&gt;/&lt;n&gt;.log with "Source: " and "InstanceID: " lines, and runs the tasks whose
    /// event triggers match each entry written after the watcher started.
    /// </summary>
    internal static class EventLogWatcher
    {
        private static readonly Dictionary<string, int> s_Last = new Dictionary<string, int>();
        private static Timer s_Timer;
        private static string s_Root;

        internal static void Start()
        {
            string type = Environment.GetEnvironmentVariable("MONO_EVENTLOG_TYPE") ?? "";
            lock (s_Last)
            {
                if (s_Timer != null || !type.StartsWith("local:"))
                {
                    return;
                }
                s_Root = type.Substring(6);
                foreach (string log in Logs())
                {
                    s_Last[log] = Numbers(log).DefaultIfEmpty().Max();
                }
                s_Timer = new Timer(Poll, null, 1000, Timeout.Infinite);
            }
        }

        private static IEnumerable<string> Logs()
        {
            return Directory.Exists(s_Root) ? Directory.GetDirectories(s_Root) : new string[0];
        }

        private static IEnumerable<int> Numbers(string log)
        {
            foreach (string file in Directory.GetFiles(log, "*.log"))
            {
                if (int.TryParse(Path.GetFileNameWithoutExtension(file), out int n))
                {
                    yield return n;
                }
            }
        }

        private static void Poll(object state)
        {
            try
            {
                foreach (string log in Logs())
                {
                    s_Last.TryGetValue(log, out int last);
                    foreach (int n in Numbers(log).Where(n => n > last).OrderBy(n => n))
                    {
                        string[] lines = File.ReadAllLines(Path.Combine(log, n + ".log"));
                        string source = Field(lines, "Source"), id = Field(lines, "InstanceID");
                        if (source == null || id == null)
                        {
                            break; // still being written: read again on the next poll
                        }
                        s_Last[log] = n;
                        Fire(Path.GetFileName(log), source, long.Parse(id));
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError("Event log watcher: {0}", ex.Message);
            }
            s_Timer.Change(1000, Timeout.Infinite);
        }

        private static string Field(string[] lines, string name)
        {
            return lines.Where(l => l.StartsWith(name + ": ")).Select(l => l.Substring(name.Length + 2).Trim()).FirstOrDefault();
        }

        private static void Fire(string log, string source, long id)
        {
            foreach (string file in Directory.Exists(TaskFolder.Store) ? Directory.GetFiles(TaskFolder.Store, "*.xml") : new string[0])
            {
                try
                {
                    Task task = TaskFolder.Load(file);
                    if (task.Definition.Triggers.OfType<EventTrigger>().Any(t => t.Matches(log, source, id)))
                    {
                        task.Run();
                    }
                }
                catch (Exception ex)
                {
                    Trace.TraceError("Task {0}: {1}", file, ex.Message);
                }
            }
        }
    }
}
