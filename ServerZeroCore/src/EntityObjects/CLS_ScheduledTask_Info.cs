/*
 * Holds the settings of one scheduled run of the task named by TaskKey. Every numeric setting is
 * clamped in its setter and again in its getter, so a value read back never falls below its floor:
 * Frequency, RetryTime and MonitorTime stay at 1 or more, and Ocurrences and Retries stay at 0 or
 * more. Defaults for Enabled, Periodicity, Date, Time and the counters are applied when an
 * instance is constructed.
 */
using System;
using System.Collections.Generic;
using static ServerZeroCore.Global.Enumeradores;

namespace ServerZeroCore.EntityObjects
{
    public class CLS_ScheduledTask_Info
    {
        /// <summary>
        /// Backing field of Ocurrences. It starts at 0, the lowest value the property allows.
        /// </summary>
        private int m_Ocurrences = 0;
        public class FieldName
        {
            public const string Key = "Key";
            public const string TaskKey = "TaskKey";
            public const string Periodicity = "Periodicity";
            public const string Frequency = "Frequency";
            public const string Ocurrences = "Ocurrences";
            /// <summary>
            /// Date and Time both hold the same column name, StartTime.
            /// </summary>
            public const string Date = "StartTime";
            public const string Time = "StartTime";
            public const string Retries = "Retries";
            public const string RetryTime = "RetryTime";
            public const string MonitorTime = "MonitorTime";
            public const string DaysOfWeek = "DaysOfWeek";
            public const string DaysOfMonth = "DaysOfMonth";
            public const string MonthRule = "MonthRule";
            public const string Enabled = "Enabled";
        }

        public string Key { get; set; }
        public string TaskKey { get; set; }
        public bool Enabled { get; set; } = true;
        public ePeriodicidad Periodicity { get; set; } = ePeriodicidad.DIARIO;
        private int m_Frequency = 1;
        public int Frequency
        {
            get
            {
                // Applies the floor on read as well. Combined with the setter's clamp, the field
                // itself never drops below 1.
                if (m_Frequency >= 1)
                {
                    return m_Frequency;
                }
                else { return 1; }
            }
            set
            {
                // Example: assigning 0 or -5 stores 1, and assigning 3 stores 3.
                m_Frequency = value < 1 ? 1 : value;
            }
        }
        public int Ocurrences
        {
            get
            {
                if (m_Ocurrences >= 0)
                {
                    return m_Ocurrences;
                }
                else { return 0; }
            }
            set
            {
                // Negative counts become 0; for example, -1 stores 0 while 0 stays a valid value.
                m_Ocurrences = value < 0 ? 0 : value;
            }
        }
        /// <summary>
        /// Today's date at midnight, taken when the object is constructed. Time defaults to the
        /// full current moment taken at the same point.
        /// </summary>
        public DateTime Date { get; set; } = DateTime.Now.Date;
        public DateTime Time { get; set; } = DateTime.Now;
        /// <summary>
        /// Defaults to 3. The setter turns negative values into 0, so 0 remains a valid setting.
        /// </summary>
        private int m_Retries = 3;
        public int Retries
        {
            get
            {
                if (m_Retries >= 0)
                {
                    return m_Retries;
                }
                else { return 0; }
            }
            set
            {
                m_Retries = value < 0 ? 0 : value;
            }
        }
        /// <summary>
        /// Defaults to 15, and the setter keeps it at 1 or above.
        /// </summary>
        private int m_RetryTime = 15;
        public int RetryTime
        {
            get
            {
                if (m_RetryTime >= 1)
                {
                    return m_RetryTime;
                }
                else { return 1; }
            }
            set
            {
                m_RetryTime = value < 1 ? 1 : value;
            }
        }
        /// <summary>
        /// Defaults to 1 with a floor of 1, following the same clamping pattern as RetryTime.
        /// </summary>
        private int m_MonitorTime = 1;
        public int MonitorTime
        {
            get
            {
                if (m_MonitorTime >= 1)
                {
                    return m_MonitorTime;
                }
                else { return 1; }
            }
            set
            {
                m_MonitorTime = value < 1 ? 1 : value;
            }
        }
        /// <summary>
        /// Null until assigned, because no initializer creates the list.
        /// </summary>
        public List<CLS_ConditionalTask_Info> ConditionalTasks { get; set; }

        /// <summary>
        /// DaysOfWeek and DaysOfMonth are free strings, and this class applies no format check to
        /// them.
        /// </summary>
        public string DaysOfWeek { get; set; }
        public string DaysOfMonth { get; set; }
        public eReglasMensuales MonthRule { get; set; }
    }
}
