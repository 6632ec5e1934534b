/*
 * A property bag with no logic, keyed by ScheduledTaskKey. LastExecution is a non-nullable
 * DateTime, and HasLastExecution is the separate flag stored beside it.
 */
using System;

namespace ServerZeroCore.EntityObjects
{
    public class CLS_Execution_Info
    {
        public string ScheduledTaskKey { get; set; }
        public DateTime LastExecution { get; set; }
        public DateTime NextExecution { get; set; }
        public int CurrentAttempt { get; set; }
        public bool IsTimeToExecute { get; set; }
        public int Ocurrences { get; set; }
        public bool HasLastExecution { get; set; }
        public string LastExecutionKey { get; set; }
    }
}
