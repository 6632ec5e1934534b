/*
 * Holds general service settings: the listening port, a monitoring flag, and the client host and
 * port, with FieldName giving each property's name as a string constant.
 */
namespace ServerZeroCore.EntityObjects
{
    public class CLS_GeneralConfig_Info
    {
        /// <summary>
        /// Each constant equals its property's name, so renaming a property means updating its
        /// constant.
        /// </summary>
        public class FieldName
        {
            public const string ServicePort = "ServicePort";
            public const string IsMonitorable = "IsMonitorable";
            public const string ClientHostName = "ClientHostName";
            public const string ClientPort = "ClientPort";
        }

        /// <summary>
        /// Both ports default to 3578 when they are not set.
        /// </summary>
        public int ServicePort { get; set; } = GeneralProperties.DefaultPort;
        public bool IsMonitorable { get; set; }
        /// <summary>
        /// No default here, so this stays null until set.
        /// </summary>
        public string ClientHostName { get; set; }
        public int ClientPort { get; set; } = GeneralProperties.DefaultPort;
    }
}
