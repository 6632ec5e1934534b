// Stand-in for the maker's shared library class CLS_Email: a small working replacement written from its callers.
using System.Net;
using System.Net.Mail;
using System.Text.RegularExpressions;
using LORVAVEX.PROCNASA.EntityObjects;

namespace LORVAVEX.PROCNASA.BusinessLayer
{
    /// <summary>Checks and sends e-mail through an SMTP server.</summary>
    public class CLS_Email
    {
        private static readonly Regex Address = new Regex(@"^[^@\s;,<>]+@[^@\s;,<>]+\.[^@\s;,<>]+$");

        public static bool IsValidEmailAddress(string address)
        {
            return address != null && Address.IsMatch(address.Trim());
        }

        /// <summary>True when server, port, sender and every receiver are usable.</summary>
        public bool IsValidForSend(CLS_EmailSenderInfo info)
        {
            if (info == null || string.IsNullOrWhiteSpace(info.SmtpServer) || info.SmtpPort <= 0 || info.SmtpPort > 65535
                || !IsValidEmailAddress(info.Sender) || info.ReceiverList == null || info.ReceiverList.Count == 0)
            {
                return false;
            }
            foreach (string receiver in info.ReceiverList)
            {
                if (!IsValidEmailAddress(receiver))
                {
                    return false;
                }
            }
            return true;
        }

        public void SendEmailMessage(CLS_EmailSenderInfo info)
        {
            using (MailMessage message = new MailMessage())
            using (SmtpClient smtp = new SmtpClient(info.SmtpServer, info.SmtpPort))
            {
                message.From = new MailAddress(info.Sender.Trim(), info.DisplayName);
                foreach (string receiver in info.ReceiverList)
                {
                    message.To.Add(receiver.Trim());
                }
                message.Subject = info.Subject;
                message.Body = info.Body;
                message.IsBodyHtml = info.UseHtml;
                smtp.EnableSsl = info.EnableSSL;
                if (!string.IsNullOrEmpty(info.SmtpLogin))
                {
                    smtp.Credentials = new NetworkCredential(info.SmtpLogin, info.SmtpPassword);
                }
                smtp.Send(message);
            }
        }
    }
}
