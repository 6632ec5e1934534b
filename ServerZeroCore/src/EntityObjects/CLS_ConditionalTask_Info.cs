/*
 * Links a ScheduledTaskKey to a ConditionalTaskKey with an integer Condition.
 * CLS_ScheduledTask_Info.ConditionalTasks holds a list of these, and the FieldName constants equal
 * the property names.
 */
namespace ServerZeroCore.EntityObjects
{
    public class CLS_ConditionalTask_Info
    {
        public class FieldName
        {
            public const string Key = "Key";
            public const string ScheduledTaskKey = "ScheduledTaskKey";
            public const string ConditionalTaskKey = "ConditionalTaskKey";
            public const string Condition = "Condition";
        }

        public string Key { get; set; }
        public string ScheduledTaskKey { get; set; }
        public string ConditionalTaskKey { get; set; }
        public int Condition { get; set; }

    }
}
