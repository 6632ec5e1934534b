/*
 * Message content for Funciones.SendMail. Receivers is one semicolon-separated string whose
 * invalid pieces are dropped, and Subject and Body are passed on as they are.
 */
namespace ServerZeroCore.EntityObjects
{
    public class CLS_EmailTemplate_Info
    {
        public class FieldName
        {
            public const string Key = "Key";
            public const string Receivers = "Receivers";
            public const string CC = "CC";
            public const string Subject = "Subject";
            public const string Body = "Body";
        }

        public string Key { get; set; }
        public string Receivers { get; set; }
        public string CC { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
    }
}
