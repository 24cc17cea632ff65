/*
 * Sends one e-mail through the server in the given SMTPSettings: the recipient string is split
 * into addresses, a non-empty attachment path is attached, and credentials are set only when a
 * user name is given.
 */
using System.Net;
using System.Net.Mail;
using EvdeVel;

namespace DWBarrierMilestone
{
    public static class Utils
    {
        /// <summary>
        /// Sends the mail and returns when the server has taken it; any failure throws.
        /// Recipients may be separated by ';' or ','.
        /// </summary>
        public static void SendMail(string to, string subject, string body, string attachmentPath, SMTPSettings smtp)
        {
            // Both using blocks dispose the client and the message (with its attachments) even
            // when Send throws.
            using (MailMessage message = new MailMessage())
            using (SmtpClient smtpClient = new SmtpClient(smtp.Server, smtp.Port))
            {
                message.From = new MailAddress(smtp.SenderEmail);
                foreach (string address in to.Split(new char[] { ';', ',' }))
                {
                    if (address.Trim().Length > 0)
                        message.To.Add(address.Trim());
                }
                message.Subject = subject;
                message.Body = body;
                if (attachmentPath != null && attachmentPath.Length > 0)
                    message.Attachments.Add(new Attachment(attachmentPath));

                // An empty user name sends without credentials.
                if (smtp.UserName.Length > 0)
                    smtpClient.Credentials = new NetworkCredential(smtp.UserName, smtp.Password);
                smtpClient.Send(message);
            }
        }
    }
}
