using System.Net.Mail;

namespace BlackListModule
{
    /// <summary>
    /// The user state of one SendAsync: the message, and what the completion handler reports and deletes.
    /// </summary>
    class SendEmailParams
    {
        public bool mVerbose;
        public string mRecipients;
        public string mAttachmentFileName;
        public MailMessage message = new MailMessage();
    }
}
