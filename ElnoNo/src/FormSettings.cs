/*
 * Edits the server-wide settings in a modal dialog. The constructor lays out one page and fills it
 * from the given configuration, and OK writes the fields back into that same object and saves it.
 * Rows are placed with FormCamProperties.AddRow.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ElnoNo
{
    /// <summary>
    /// The LPR server's general settings: the data server it sends its records to, where the video
    /// recordings go, and how the cameras are shown. OK writes them into the configuration and
    /// saves it.
    /// </summary>
    public class FormSettings : Form
    {
        Configuration mConfig;

        /// <summary>
        /// InitializeComponent runs first because it sets the port and log-line ranges that the
        /// clamping below uses; the password field starts empty.
        /// </summary>
        public FormSettings(Configuration config)
        {
            mConfig = config;
            InitializeComponent();
            txtServerHost.Text = config.server_host;
            // Pulled into 0..65535, e.g. a stored 70000 shows as 65535, so that NumericUpDown does
            // not throw.
            numServerPort.Value = Math.Max(numServerPort.Minimum, Math.Min(numServerPort.Maximum, config.server_port));
            txtServerUser.Text = config.server_user;
            txtDVRStoragePath.Text = config.DVRStoragePath;
            chkVerticalView.Checked = config.VerticalView;
            chkShowInfoWindow.Checked = config.ShowInfoWindow;
            numMaxInfoItemsCount.Value = Math.Max(numMaxInfoItemsCount.Minimum, Math.Min(numMaxInfoItemsCount.Maximum, config.MaxInfoItemsCount));
        }

        /// <summary>
        /// The configuration keeps the password's hash; an empty password field keeps the one set.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            mConfig.server_host = txtServerHost.Text;
            mConfig.server_port = (int)numServerPort.Value;
            mConfig.server_user = txtServerUser.Text;
            if (txtServerPassword.Text.Length > 0)
            {
                // The typed text is not kept; only its hash goes into the configuration.
                mConfig.server_password = ObnoRel.Password.GetPasswordHash(txtServerPassword.Text);
            }
            mConfig.DVRStoragePath = txtDVRStoragePath.Text;
            mConfig.VerticalView = chkVerticalView.Checked;
            mConfig.ShowInfoWindow = chkShowInfoWindow.Checked;
            mConfig.MaxInfoItemsCount = (int)numMaxInfoItemsCount.Value;
            // A failed save is reported, and the dialog still closes with OK, leaving the edited
            // values in the configuration object.
            try
            {
                mConfig.Save(true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Unable to save the configuration. " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            DialogResult = DialogResult.OK;
        }

        private void btnBrowseDVRStoragePath_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.SelectedPath = txtDVRStoragePath.Text;
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                txtDVRStoragePath.Text = dialog.SelectedPath;
            }
        }

        #region Layout

        TextBox txtServerHost = new TextBox();
        NumericUpDown numServerPort = new NumericUpDown();
        TextBox txtServerUser = new TextBox();
        TextBox txtServerPassword = new TextBox();
        TextBox txtDVRStoragePath = new TextBox();
        CheckBox chkVerticalView = new CheckBox();
        CheckBox chkShowInfoWindow = new CheckBox();
        NumericUpDown numMaxInfoItemsCount = new NumericUpDown();

        /// <summary>
        /// The browse button goes at y - 28 because AddRow has already moved y 26 past the storage
        /// row. That places it 2 pixels above the row, to the right of the 170-wide field, which
        /// ends at 330.
        /// </summary>
        private void InitializeComponent()
        {
            TabControl tabs = new TabControl();
            tabs.Location = new Point(8, 8);
            tabs.Size = new Size(420, 300);
            TabPage page = new TabPage("General");
            tabs.TabPages.Add(page);
            numServerPort.Maximum = 65535;
            txtServerPassword.PasswordChar = '*';
            chkVerticalView.Text = "Cameras one above the other";
            chkShowInfoWindow.Text = "Show the camera log";
            numMaxInfoItemsCount.Minimum = 1;
            numMaxInfoItemsCount.Maximum = 10000;
            int y = 8;
            FormCamProperties.AddRow(page, ref y, "Data server:", txtServerHost);
            FormCamProperties.AddRow(page, ref y, "Port:", numServerPort);
            FormCamProperties.AddRow(page, ref y, "User:", txtServerUser);
            FormCamProperties.AddRow(page, ref y, "New password:", txtServerPassword);
            Label labelServer = new Label();
            labelServer.Text = "The cameras connect with these at the next start.";
            FormCamProperties.AddRow(page, ref y, "", labelServer);
            FormCamProperties.AddRow(page, ref y, "Video storage folder:", txtDVRStoragePath, 170);
            Button btnBrowseDVRStoragePath = new Button();
            btnBrowseDVRStoragePath.Text = "...";
            btnBrowseDVRStoragePath.Location = new Point(334, y - 28);
            btnBrowseDVRStoragePath.Size = new Size(28, 23);
            btnBrowseDVRStoragePath.Click += new EventHandler(btnBrowseDVRStoragePath_Click);
            page.Controls.Add(btnBrowseDVRStoragePath);
            FormCamProperties.AddRow(page, ref y, "", chkVerticalView);
            FormCamProperties.AddRow(page, ref y, "", chkShowInfoWindow);
            FormCamProperties.AddRow(page, ref y, "Camera log lines:", numMaxInfoItemsCount);

            Button btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.Location = new Point(272, 316);
            btnOK.Click += new EventHandler(btnOK_Click);
            Button btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.Location = new Point(353, 316);
            btnCancel.DialogResult = DialogResult.Cancel;

            this.Controls.Add(tabs);
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.ClientSize = new Size(436, 348);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Settings";
        }

        #endregion
    }
}
