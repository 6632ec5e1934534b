/*
 * SMTP settings read by Funciones.SendMail, which requires Server, Login and Password to be
 * non-blank, Port to be within 0 to 65535, and Login to be a valid address. Login is also used as
 * the sender.
 */
namespace ServerZeroCore.EntityObjects
{
    public class CLS_EmailConfig_Info
    {
        public class FieldName
        {
            public const string Key = "Key";
            public const string Server = "Server";
            public const string Port = "Port";
            public const string Login = "Login";
            public const string Password = "Password";
            public const string EnableSSL = "EnableSSL";
        }

        public string Key { get; set; }
        public string Server { get; set; }
        public int Port { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public bool EnableSSL { get; set; }
    }
}
