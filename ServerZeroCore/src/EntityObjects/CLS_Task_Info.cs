/*
 * Holds one task definition, with properties for several kinds of task gathered in one flat class.
 * TaskType is what Funciones.IsMonitoringTask switches on. The Server, User, Password and DataBase
 * group matches the arguments of Funciones.BuildSQLConnectionString, and Path and Parameters match
 * those of Funciones.ExecuteApplication. The FieldName constants equal the property names, and the
 * nested TaskList names the columns of the TaskGroup rows that tie a list task to its members.
 */
using System;
using System.Collections.Generic;
using static ServerZeroCore.Global.Enumeradores;

namespace ServerZeroCore.EntityObjects
{
    public class CLS_Task_Info
    {
        public class FieldName
        {
            public const string Key = "Key";
            public const string TaskType = "TaskType";
            public const string TaskDescription = "TaskDescription";
            public const string Path = "Path";
            public const string Parameters = "Parameters";

            public const string Server = "Server";
            public const string User = "User";
            public const string Password = "Password";
            public const string DataBase = "DataBase";

            public const string EmailTemplateKey = "EmailTemplateKey";

            public const string Authorization = "Authorization";
            public const string AppId = "AppId";
            public const string Title = "Title";
            public const string Message = "Message";

            public const string Description = "Description";
            public const string BackgroundApp = "BackgroundApp";

            public const string Index = "Index";
            public const string ProjectId = "ProjectId";
            public const string Priority = "Priority";

            /// <summary>
            /// Funciones.IsMonitoringTask filters TaskGroup rows on TaskListKey to find a list's
            /// members, and TaskKey in each row names one member.
            /// </summary>
            public class TaskList
            {
                public const string Key = "Key";
                public const string TaskListKey = "TaskListKey";
                public const string TaskKey = "TaskKey";
            }
        }

        public string Key { get; set; }
        public eTipoTarea TaskType { get; set; }
        public string TaskDescription { get; set; }
        public string Path { get; set; }
        public string Parameters { get; set; }

        public string Server { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public string DataBase { get; set; }

        public string EmailTemplateKey { get; set; }


        public string Authorization { get; set; }
        public string AppId { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }


        public string Description { get; set; }
        public bool BackgroundApp { get; set; }

        public int Index { get; set; }
        public int ProjectId { get; set; }
        public int Priority { get; set; }

        /// <summary>
        /// Null until assigned. Each entry pairs its own Key with the TaskKey of one member task.
        /// </summary>
        public List<CLS_TaskList_Info> TasksList { get; set; }

        public class CLS_TaskList_Info
        {
            public string Key { get; set; }
            public string TaskKey { get; set; }
        }
    }
}
