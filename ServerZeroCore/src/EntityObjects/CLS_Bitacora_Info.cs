/*
 * Holds one record of a scheduled task's execution and its outcome, with no logic of its own. Each
 * of the eleven FielName constants equals the name of one scalar property, so every scalar
 * property has a matching column key.
 */
using System;
using System.Collections.Generic;

namespace ServerZeroCore.EntityObjects
{
    public class CLS_Bitacora_Info
    {
        public class FielName
        {
            public const string ScheduledTaskKey = "ScheduledTaskKey";
            public const string TaskKey = "TaskKey";
            public const string TaskType = "TaskType";
            public const string Description = "Description";
            public const string Periodicity = "Periodicity";
            public const string ExecutionDate = "ExecutionDate";
            public const string Status = "Status";
            public const string Success = "Success";
            public const string ExecutingMode = "ExecutingMode";
            public const string Message = "Message";
            public const string ExecutionKey = "ExecutionKey";
        }

        public string ScheduledTaskKey { get; set; }
        public string TaskKey { get; set; }
        public string TaskType { get; set; }
        public string Description { get; set; }
        public string Periodicity { get; set; }
        public DateTime ExecutionDate { get; set; }
        public string Status { get; set; }
        public bool Success { get; set; }
        public string ExecutingMode { get; set; }
        public string Message { get; set; }
        public string ExecutionKey { get; set; }

        /// <summary>
        /// Reintentos, Tareas and Condicional hold child records of this same type, so one record
        /// can be the root of a tree. All three are null until assigned.
        /// </summary>
        public List<CLS_Bitacora_Info> Reintentos { get; set; }
        public List<CLS_Bitacora_Info> Tareas { get; set; }
        public List<CLS_Bitacora_Info> Condicional { get; set; }
    }
}
