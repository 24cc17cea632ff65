using System;
using System.Windows.Forms;
using DWLPRClientLib;
using ObnoRel;

namespace DWLPRClient
{
    /// <summary>
    /// Lets the host apply its theme to a control the client library shows.
    /// </summary>
    public delegate void RegisterUIControlForAutoThemingHandler(object sender, Control ctrl);

    /// <summary>
    /// Logs the client in to the data server: connects to the configured host and port and sends
    /// the user's name and password hash. On success the settings hold the server and user, and
    /// the password hash when "Remember password" is ticked; the caller saves them.
    /// </summary>
    public partial class FormLogin : Form
    {
        private const int connectTimeout = 5000;

        // Data server answers to LOGIN other than OK.
        private const int errorClientsLimit = 3;
        private const int errorWrongUserPassword = 4;

        private Configuration config;
        private DataServerClient client;

        public event RegisterUIControlForAutoThemingHandler RegisterUIControlForAutoTheming;

        public FormLogin(Configuration cfg, DataServerClient client)
        {
            InitializeComponent();
            config = cfg;
            this.client = client;

            Language.Culture = cfg.Culture;
            groupBoxConnection.Text = Language.FormLogin_groupBoxConnection;
            labelServer.Text = Language.FormLogin_labelServer;
            labelUserName.Text = Language.FormLogin_labelUserName;
            labelPassword.Text = Language.FormLogin_labelPassword;
            cbRemember.Text = Language.FormLogin_cbRemember;
            btnOK.Text = Language.FormLogin_btnOK;
            btnCancel.Text = Language.FormLogin_btnCancel;

            tbServer.Text = cfg.ServerHost;
            tbUserName.Text = cfg.UserName;
            cbRemember.Checked = cfg.RememberPassword;
        }

        /// <summary>
        /// Logs in with the remembered user and password hash, without showing the form. False
        /// when nothing is remembered or the server refuses.
        /// </summary>
        public bool AutoLogin()
        {
            if (!config.RememberPassword || config.UserName.Length == 0)
                return false;

            string errorMessage;
            int errorCode;
            return Login(config.ServerHost, config.UserName, config.Password, true, out errorMessage, out errorCode);
        }

        /// <summary>
        /// Connects unless the client is connected to this server already; a refused log-in keeps
        /// the connection for the next try.
        /// </summary>
        private bool Login(string host, string userName, string password, bool passwordHashed, out string errorMessage, out int errorCode)
        {
            errorCode = 0;
            errorMessage = "";
            if (!client.IsConnected() || client.Host != host || client.Port != config.ServerPort)
            {
                if (client.IsConnected())
                    client.Disconnect();
                client.Host = host;
                client.Port = config.ServerPort;
                if (!client.Connect(connectTimeout, out errorMessage))
                    return false;
            }
            client.UserName = userName;
            return client.Login(userName, password, out errorCode, passwordHashed);
        }

        private void FormLogin_Load(object sender, EventArgs e)
        {
            if (RegisterUIControlForAutoTheming != null)
            {
                foreach (Control ctrl in Controls)
                    RegisterUIControlForAutoTheming(this, ctrl);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (tbServer.Text.Trim().Length == 0)
            {
                MessageBox.Show(Language.msgPleaseEnterHostName, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string errorMessage;
            int errorCode;
            if (!Login(tbServer.Text.Trim(), tbUserName.Text, tbPassword.Text, false, out errorMessage, out errorCode))
            {
                string message = Language.msgUnableToAuthenticate;
                if (errorMessage.Length > 0)
                    message = Language.msgCannotConnect + " " + errorMessage;
                else if (errorCode == errorWrongUserPassword)
                    message = Language.msgWrongUserPasword;
                else if (errorCode == errorClientsLimit)
                    message = Language.msgClientsLimit;
                MessageBox.Show(message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            config.ServerHost = tbServer.Text.Trim();
            config.UserName = tbUserName.Text;
            config.RememberPassword = cbRemember.Checked;
            config.Password = cbRemember.Checked ? ObnoRel.Password.GetPasswordHash(tbPassword.Text) : "";
            DialogResult = DialogResult.OK;
        }
    }
}
