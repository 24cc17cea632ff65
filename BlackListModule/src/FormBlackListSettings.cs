using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BlackListModule
{
    /// <summary>
    /// The module's settings: the SMTP fields in text boxes (they are hidden from the property
    /// grid), the four alarm levels in the property grid.
    /// </summary>
    public partial class FormBlackListSettings : Form
    {
        Configuration config;

        public FormBlackListSettings(Configuration config)
        {
            InitializeComponent();
            this.config = config;
            tbSmtpServer.Text = config.SMTPServer;
            tbSmtpUser.Text = config.SmtpUser;
            tbSmtpPassword.Text = config.SmtpPassword;
            tbSenderEmail.Text = config.SenderEmail;
            propertyGrid.SelectedObject = config;
        }

        /// <summary>
        /// Sends one test e-mail, with the SMTP fields as entered, to the addresses the levels have.
        /// </summary>
        private void btnTestEmail_Click(object sender, EventArgs e)
        {
            List<string> recipients = new List<string>();
            foreach (EmailNotifyLevelCfg level in config.GetNotifyLevels())
            {
                if (!string.IsNullOrWhiteSpace(level.EmailAddress))
                {
                    recipients.Add(level.EmailAddress);
                }
            }
            BlackListControl.SendMail(string.Join(";", recipients), "Test e-mail", "Test e-mail from the black list module\n", null,
                tbSmtpUser.Text, tbSmtpPassword.Text, tbSenderEmail.Text, tbSmtpServer.Text, true, null);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            config.SMTPServer = tbSmtpServer.Text;
            config.SmtpUser = tbSmtpUser.Text;
            config.SmtpPassword = tbSmtpPassword.Text;
            config.SenderEmail = tbSenderEmail.Text;
            DialogResult = DialogResult.OK;
        }
    }
}
