using System;
using System.Windows.Forms;

namespace EvdeVel
{
    /// <summary>
    /// Edits where the export is e-mailed to and through which mail server. OK writes the values
    /// into the configuration it was given; the caller saves it.
    /// </summary>
    public partial class FormConfiguration : Form
    {
        private Configuration config;

        public FormConfiguration(Configuration cfg)
        {
            InitializeComponent();
            config = cfg;
            tbSendEmailTo.Text = cfg.SendEmailTo;
            tbServer.Text = cfg.SMTPSettings.Server;
            nudPort.Value = cfg.SMTPSettings.Port;
            tbUserName.Text = cfg.SMTPSettings.UserName;
            tbPassword.Text = cfg.SMTPSettings.Password;
            tbSenderEmail.Text = cfg.SMTPSettings.SenderEmail;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            config.SendEmailTo = tbSendEmailTo.Text;
            config.SMTPSettings.Server = tbServer.Text;
            config.SMTPSettings.Port = (int)nudPort.Value;
            config.SMTPSettings.UserName = tbUserName.Text;
            config.SMTPSettings.Password = tbPassword.Text;
            config.SMTPSettings.SenderEmail = tbSenderEmail.Text;
            DialogResult = DialogResult.OK;
        }
    }
}
