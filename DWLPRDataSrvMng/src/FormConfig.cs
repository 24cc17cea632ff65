using System;
using System.IO;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Xml.Serialization;
using BrabeBex;
using ObnoRel;

namespace DWLPRDataSrvMng
{
    /// <summary>
    /// Edits the data server's settings (BrabeBex.xml) and hands them to the service.
    /// </summary>
    public partial class FormConfig : Form
    {
        ServerConfig config = null;
        uint showWindowMessage = 0;

        /// <summary>
        /// Opens the settings the service uses now: the BrabeBex.xml beside BrabeBex.exe, which is
        /// installed in this tool's folder.
        /// </summary>
        public FormConfig()
            : this(Path.GetDirectoryName(typeof(ServerConfig).Assembly.Location) + "\\BrabeBex.xml")
        {
        }

        public FormConfig(string settingsPath)
        {
            InitializeComponent();
            try
            {
                using (TextReader reader = new StreamReader(settingsPath))
                {
                    config = (ServerConfig)new XmlSerializer(typeof(ServerConfig)).Deserialize(reader);
                }
            }
            catch (Exception)
            {
                // Without a readable file the server starts with these defaults too.
                config = new ServerConfig();
            }
            ShowData();

            try
            {
                // A second start of the tool broadcasts this message instead of opening a window.
                showWindowMessage = Program.RegisterWindowMessage("DWLPRDataServerMessage");
            }
            catch (Exception)
            {
                // No user32 here, so no second start can send it either.
            }
        }

        private void ShowData()
        {
            tbServerName.Text = config.server_name;
            numPort.Value = InRange(numPort, config.server_port);
            tbArchivePath.Text = config.atchivePath;
            tbDatabasePath.Text = config.databasePath;
            numQueryMaxRows.Value = InRange(numQueryMaxRows, config.queryMaxRows);
            numMaxDatabaseFileSize.Value = InRange(numMaxDatabaseFileSize, config.maxDatabaseFileSize);
            ShowUsers();
        }

        /// <summary>
        /// Assigning a value outside a spinner's range throws, so a stored value outside it is
        /// shown at the nearer end.
        /// </summary>
        private static decimal InRange(NumericUpDown num, long value)
        {
            return Math.Min(num.Maximum, Math.Max(num.Minimum, value));
        }

        private void ShowUsers()
        {
            lbUsers.Items.Clear();
            foreach (UserAccount account in config.userAccounts)
            {
                lbUsers.Items.Add(account);
            }
        }

        private void lbUsers_SelectedIndexChanged(object sender, EventArgs e)
        {
            UserAccount account = lbUsers.SelectedItem as UserAccount;
            if (account != null)
            {
                tbUserName.Text = account.UserName;
                tbPassword.Text = "";
                cbRead.Checked = (account.Permissions & UserPermissions.Read) != 0;
                cbWrite.Checked = (account.Permissions & UserPermissions.Write) != 0;
            }
        }

        /// <summary>
        /// Adds the user, or changes the one of that name (the server compares names without
        /// regard to case). An empty password box keeps an existing user's password.
        /// </summary>
        private void btnSetUser_Click(object sender, EventArgs e)
        {
            string userName = tbUserName.Text.Trim();
            if (userName.Length == 0)
            {
                return;
            }
            UserAccount account = config.userAccounts.Find(a => a.UserName.ToUpper() == userName.ToUpper());
            if (account == null)
            {
                account = new UserAccount();
                config.userAccounts.Add(account);
            }
            account.UserName = userName;
            if (tbPassword.Text.Length > 0 || account.UserPassword == null)
            {
                // The server keeps and compares only the hash of a password.
                account.UserPassword = Password.GetPasswordHash(tbPassword.Text);
            }
            account.Permissions = (cbRead.Checked ? UserPermissions.Read : 0) | (cbWrite.Checked ? UserPermissions.Write : 0);
            tbPassword.Text = "";
            ShowUsers();
        }

        private void btnRemoveUser_Click(object sender, EventArgs e)
        {
            UserAccount account = lbUsers.SelectedItem as UserAccount;
            if (account != null)
            {
                config.userAccounts.Remove(account);
                ShowUsers();
            }
        }

        /// <summary>
        /// Writes the settings shown as a BrabeBex.xml file.
        /// </summary>
        public void SaveSettings(string path)
        {
            config.server_name = tbServerName.Text;
            config.server_port = (int)numPort.Value;
            config.atchivePath = tbArchivePath.Text;
            config.databasePath = tbDatabasePath.Text;
            config.queryMaxRows = (int)numQueryMaxRows.Value;
            config.maxDatabaseFileSize = (long)numMaxDatabaseFileSize.Value;
            using (TextWriter writer = new StreamWriter(path))
            {
                new XmlSerializer(typeof(ServerConfig)).Serialize(writer, config);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The service takes this file in place of its own when it starts and on command
                // 128, so it is written before the command is sent.
                SaveSettings(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\BrabeBex.xml");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to save the settings. Error: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                using (ServiceController service = new ServiceController("MiveZo"))
                {
                    service.ExecuteCommand(128);
                }
                MessageBox.Show("The settings are saved and the data server has been asked to reload them.", Text);
            }
            catch (Exception)
            {
                // The service is not running, or it can't be reached from here (as on Mono).
                MessageBox.Show("The settings are saved. Restart the data server service to apply them.", Text);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void WndProc(ref Message m)
        {
            if (showWindowMessage != 0 && m.Msg == (int)showWindowMessage)
            {
                if (WindowState == FormWindowState.Minimized)
                {
                    WindowState = FormWindowState.Normal;
                }
                Activate();
            }
            base.WndProc(ref m);
        }
    }
}
