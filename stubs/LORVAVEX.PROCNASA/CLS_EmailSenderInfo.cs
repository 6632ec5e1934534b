// Stand-in for the maker's shared library class CLS_EmailSenderInfo: a small working replacement written from its callers.
using System.Collections.Specialized;

namespace LORVAVEX.PROCNASA.EntityObjects
{
    /// <summary>Server, account and content of one e-mail to send.</summary>
    public class CLS_EmailSenderInfo
    {
        public string SmtpServer { get; set; }
        public int SmtpPort { get; set; }
        public string SmtpLogin { get; set; }
        public string SmtpPassword { get; set; }
        public bool EnableSSL { get; set; }
        public string Sender { get; set; }
        public string DisplayName { get; set; }
        public StringCollection ReceiverList { get; set; } = new StringCollection();
        public string Subject { get; set; }
        public string Body { get; set; }
        public bool UseHtml { get; set; }
    }
}
