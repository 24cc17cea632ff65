/*
 * Edits one camera's settings in a modal dialog. The constructor builds four tab pages of controls
 * and copies the camera's properties into them, and from then on the controls alone hold the edit.
 * OK copies every control back into the same properties object and saves the shared configuration;
 * when the camera has a running control, it also reapplies the settings to that control. Cancel
 * closes without touching the object. Numbers are clamped into each control's range on load, a
 * source-type list shows one of four overlapping panels, and AddRow also lays out the general
 * settings dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DWLPRSrv;
using MilestoneLib;

namespace ElnoNo
{
    /// <summary>
    /// The camera settings dialog, opened by the camera's Configure button and for a new camera. The
    /// controls hold the edit; OK writes it into the camera's properties, saves the configuration
    /// and applies it to the running camera, which restarts its video.
    /// </summary>
    public class FormCamProperties : Form
    {
        /// <summary>
        /// The camera's properties object, held by reference: the dialog reads it on open and
        /// writes into it only in btnOK_Click, so a cancelled dialog leaves it as the caller passed
        /// it.
        /// </summary>
        CamProperties mCamProp;

        /// <summary>
        /// Names of the source types, in the order of DWLPRSrv.CameraType.
        /// </summary>
        static readonly string[] sourceTypeNames = { "Local device", "IP camera", "Video file", "Milestone camera" };

        /// <summary>
        /// The controls and their ranges come from field initializers, which run before this body.
        /// InitializeComponent must still run before LoadProperties: it attaches the source-type
        /// handler, so setting cmbType's index while loading already shows the matching source
        /// panel.
        /// </summary>
        public FormCamProperties(CamProperties camProp)
        {
            mCamProp = camProp;
            InitializeComponent();
            LoadProperties();
        }

        /// <summary>
        /// Copies each property into its control. Enum-valued lists are selected by value, indexed
        /// lists by number, and numbers go through SetNumber so that an out-of-range stored value
        /// is pulled to the nearest limit instead of making NumericUpDown throw.
        /// </summary>
        void LoadProperties()
        {
            txtName.Text = mCamProp.Name;
            // The index relies on CameraType's numbering matching sourceTypeNames; moving from the
            // initial -1 to a valid index also fires cmbType_SelectedIndexChanged, which sets the
            // panels' visibility.
            cmbType.SelectedIndex = (int)mCamProp.Type;
            // cmbVideoSource keeps the default editable style, so the stored name shows as text
            // even when the list filled below does not contain it, and SaveProperties reads it
            // back from Text.
            cmbVideoSource.Text = mCamProp.VideoSourceName;
            // the sources a capture control of this server offers
            foreach (CamProperties camProp in Form1.config.Cameras)
            {
                // Cameras without a running control are skipped; the list comes from the first
                // camera that has one.
                if (camProp.CamControl != null)
                {
                    try
                    {
                        // Any exception here, such as the cast failing for a control of another
                        // type, is swallowed and leaves the names added so far; the user can still
                        // type a device name.
                        AxCynoRex.AxVALMENOVideoCapture video = (AxCynoRex.AxVALMENOVideoCapture)camProp.CamControl.GetVideoControl();
                        for (int i = 0; i < video.VideoSourceCount; i++)
                        {
                            cmbVideoSource.Items.Add(video.get_VideoSources(i));
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // The loop stops at the first camera with a control whether or not its sources
                    // were read, so names are never collected from several cameras.
                    break;
                }
            }
            txtVideoFile.Text = mCamProp.VideoFileName;
            // SelectedItem matches by value, so the stored protocol is selected only if it equals
            // one of the listed strings, HTTP or RTSP.
            cmbIPProtocol.SelectedItem = mCamProp.IPCamProtocol;
            txtIPAddress.Text = mCamProp.IPCamIPAddress;
            SetNumber(numIPPort, mCamProp.IPCamPort);
            txtIPURL.Text = mCamProp.IPCamURL;
            txtIPUser.Text = mCamProp.IPCamUser;
            txtIPPassword.Text = mCamProp.IPCamPassword;
            SetNumber(numIPFPS, mCamProp.IPCamFPS);
            txtMilestoneServer.Text = mCamProp.MilestoneServer;
            txtMilestoneUser.Text = mCamProp.MilestoneUser;
            txtMilestonePassword.Text = mCamProp.MilestonePassword;
            cmbMilestoneAuth.SelectedItem = mCamProp.MilestoneAuthMethod;
            txtMilestoneCameraID.Text = mCamProp.MilestoneCameraID;
            // The model is stored by its position in the list, which holds CAM_OPT_WRKS in order;
            // the same index picks the worker in IPDefaults_SelectionChangeCommitted.
            cmbCameraModel.SelectedIndex = (int)mCamProp.CameraModelType;
            chkEnableCameraOptions.Checked = mCamProp.EnableCameraOptions;

            chkLPREnabled.Checked = mCamProp.LPREnabled;
            SetNumber(numMinCharHeight, mCamProp.MinCharHeight);
            SetNumber(numMaxCharHeight, mCamProp.MaxCharHeight);
            txtCountryCodes.Text = mCamProp.ContryCodes;
            // The stored int is cast to the enum so that it equals one of the boxed enum values
            // Enum.GetValues put into the list; a boxed int would match none of them.
            cmbPlateColorSchema.SelectedItem = (DTKANPRLib.PlateColorSchemaEnum)mCamProp.PlateColorSchema;
            cmbContrastLevel.SelectedItem = (DTKANPRLib.ImageContrastLevelEnum)mCamProp.ContrastLevel;
            cmbAccuracyLevel.SelectedItem = mCamProp.AccuracyLevel;
            SetNumber(numPlateRepeatTimeout, mCamProp.PlateRepeatTimeout);
            SetNumber(numPlateLengthFrom, mCamProp.PlateLengthFrom);
            SetNumber(numPlateLengthTo, mCamProp.PlateLengthTo);
            chkSavePlatesWithCCOnly.Checked = mCamProp.SavePlatesWithCCOnly;
            SetNumber(numRecognitionFPSLimit, mCamProp.RecognitionFPSLimit);
            chkRecognitionOnMotion.Checked = mCamProp.RecognitionOnMotion;
            chkDeinterlace.Checked = mCamProp.Deinterlace;
            chkDeinterlacedSource.Checked = mCamProp.DeinterlacedSource;
            chkLimitRenderFPS.Checked = mCamProp.LimitRenderFPS;
            SetNumber(numRenderFPS, mCamProp.RenderFPS);

            chkDVREnabled.Checked = mCamProp.DVREnabled;
            chkDVRDeleteBySize.Checked = mCamProp.DVRDeleteOldFilesBySizeEnabled;
            SetNumber(numDVRDeleteBySize, mCamProp.DVRDeleteOldFilesBySize);
            chkDVRDeleteByDays.Checked = mCamProp.DVRDeleteOldFilesByDaysEnabled;
            SetNumber(numDVRDeleteByDays, mCamProp.DVRDeleteOldFilesByDays);

            // The double becomes a decimal for the control, which shows six decimal places;
            // latitude is clamped to -90..90 and longitude to -180..180.
            SetNumber(numGPSLattitude, (decimal)mCamProp.GPSLattitude);
            SetNumber(numGPSLongitude, (decimal)mCamProp.GPSLongitude);
            chkSwitchDayNightByGPS.Checked = mCamProp.SwitchDayNightByGPS;
            chkSwitchDayNightByGPSLPR.Checked = mCamProp.SwitchDayNightByGPSLPR;
        }

        /// <summary>
        /// Copies every control back into the properties object; it runs only from btnOK_Click,
        /// before the configuration is saved. Numbers are truncated from decimal to int, which is
        /// exact for the whole-number controls, and list choices are cast from SelectedItem, which
        /// expects an item to be selected.
        /// </summary>
        void SaveProperties()
        {
            mCamProp.Name = txtName.Text;
            // The reverse of the load: the list index maps back through CameraType's numbering.
            mCamProp.Type = (CameraType)cmbType.SelectedIndex;
            mCamProp.VideoSourceName = cmbVideoSource.Text;
            mCamProp.VideoFileName = txtVideoFile.Text;
            // A pick-only list's Text is the selected string, or empty when nothing is selected.
            mCamProp.IPCamProtocol = cmbIPProtocol.Text;
            mCamProp.IPCamIPAddress = txtIPAddress.Text;
            mCamProp.IPCamPort = (int)numIPPort.Value;
            mCamProp.IPCamURL = txtIPURL.Text;
            mCamProp.IPCamUser = txtIPUser.Text;
            mCamProp.IPCamPassword = txtIPPassword.Text;
            mCamProp.IPCamFPS = (int)numIPFPS.Value;
            mCamProp.MilestoneServer = txtMilestoneServer.Text;
            mCamProp.MilestoneUser = txtMilestoneUser.Text;
            mCamProp.MilestonePassword = txtMilestonePassword.Text;
            mCamProp.MilestoneAuthMethod = (MilestoneAuthMethod)cmbMilestoneAuth.SelectedItem;
            mCamProp.MilestoneCameraID = txtMilestoneCameraID.Text;
            mCamProp.CameraModelType = (CameraModelType)cmbCameraModel.SelectedIndex;
            mCamProp.EnableCameraOptions = chkEnableCameraOptions.Checked;

            mCamProp.LPREnabled = chkLPREnabled.Checked;
            mCamProp.MinCharHeight = (int)numMinCharHeight.Value;
            mCamProp.MaxCharHeight = (int)numMaxCharHeight.Value;
            mCamProp.ContryCodes = txtCountryCodes.Text;
            // The reverse of LoadProperties: the boxed enum is converted back to the int the
            // properties keep.
            mCamProp.PlateColorSchema = (int)(DTKANPRLib.PlateColorSchemaEnum)cmbPlateColorSchema.SelectedItem;
            mCamProp.ContrastLevel = (int)(DTKANPRLib.ImageContrastLevelEnum)cmbContrastLevel.SelectedItem;
            mCamProp.AccuracyLevel = (ObnoRel.AccuracyLevelEnum)cmbAccuracyLevel.SelectedItem;
            mCamProp.PlateRepeatTimeout = (int)numPlateRepeatTimeout.Value;
            mCamProp.PlateLengthFrom = (int)numPlateLengthFrom.Value;
            mCamProp.PlateLengthTo = (int)numPlateLengthTo.Value;
            mCamProp.SavePlatesWithCCOnly = chkSavePlatesWithCCOnly.Checked;
            mCamProp.RecognitionFPSLimit = (int)numRecognitionFPSLimit.Value;
            mCamProp.RecognitionOnMotion = chkRecognitionOnMotion.Checked;
            mCamProp.Deinterlace = chkDeinterlace.Checked;
            mCamProp.DeinterlacedSource = chkDeinterlacedSource.Checked;
            mCamProp.LimitRenderFPS = chkLimitRenderFPS.Checked;
            mCamProp.RenderFPS = (int)numRenderFPS.Value;

            mCamProp.DVREnabled = chkDVREnabled.Checked;
            mCamProp.DVRDeleteOldFilesBySizeEnabled = chkDVRDeleteBySize.Checked;
            mCamProp.DVRDeleteOldFilesBySize = (int)numDVRDeleteBySize.Value;
            mCamProp.DVRDeleteOldFilesByDaysEnabled = chkDVRDeleteByDays.Checked;
            mCamProp.DVRDeleteOldFilesByDays = (int)numDVRDeleteByDays.Value;

            // The decimal goes back to double with its six places, e.g. 51.507351 as entered.
            mCamProp.GPSLattitude = (double)numGPSLattitude.Value;
            mCamProp.GPSLongitude = (double)numGPSLongitude.Value;
            mCamProp.SwitchDayNightByGPS = chkSwitchDayNightByGPS.Checked;
            mCamProp.SwitchDayNightByGPSLPR = chkSwitchDayNightByGPSLPR.Checked;
        }

        /// <summary>
        /// Sets a control's value pulled into its range. With numIPFPS at 1..60, a stored 0 becomes
        /// 1 and 75 becomes 60. NumericUpDown throws on an out-of-range value, so every number that
        /// LoadProperties loads goes through here.
        /// </summary>
        static void SetNumber(NumericUpDown number, decimal value)
        {
            number.Value = Math.Max(number.Minimum, Math.Min(number.Maximum, value));
        }

        /// <summary>
        /// Writes the edit into the camera's properties, saves the configuration and applies the
        /// settings to the running camera: name, engine, source, DVR, then a restart of its video.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The edit goes into the properties object first, so the save and the running camera
            // both see the new values.
            SaveProperties();
            try
            {
                Form1.config.Save(true);
            }
            catch (Exception ex)
            {
                // A failed save is only reported: the running camera still gets the new settings
                // and the dialog still closes with OK.
                MessageBox.Show(this, "Unable to save the configuration. " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Null when the camera has no running control; then only the configuration object and
            // its saved copy change.
            CamControl cam = mCamProp.CamControl;
            if (cam != null)
            {
                // These steps run in this order on the camera control; the last one only sets
                // bNeedToRestartCamera instead of restarting here.
                cam.UpdateData();
                cam.CreateLPREngine();
                cam.ApplyConfig();
                cam.RestartDVR();
                cam.bNeedToRestartCamera = true;
            }
            // Setting DialogResult closes the modal dialog and reports OK to the caller.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The four panels lie on top of each other, so exactly one is visible for an index of 0 to
        /// 3 and none for -1.
        /// </summary>
        private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            panelDevice.Visible = (cmbType.SelectedIndex == (int)CameraType.LocalDevice);
            panelIPCamera.Visible = (cmbType.SelectedIndex == (int)CameraType.NetworkIpCamera);
            panelVideoFile.Visible = (cmbType.SelectedIndex == (int)CameraType.VideoFile);
            panelMilestone.Visible = (cmbType.SelectedIndex == (int)CameraType.MilestoneCamera);
        }

        /// <summary>
        /// A change of protocol or camera model by the user sets the model's default port and path.
        /// </summary>
        private void IPDefaults_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SelectionChangeCommitted fires only for the user's own choice, so setting the lists
            // in LoadProperties does not overwrite a stored port and path. The worker sits at the
            // model's index; a null worker leaves both fields as they are.
            CamOptionsControlWorker worker = CamOptionsControlWorker.CAM_OPT_WRKS[cmbCameraModel.SelectedIndex];
            if (worker != null)
            {
                // The default port is clamped like any loaded number.
                SetNumber(numIPPort, worker.GetDefaultIPRemotePort(cmbIPProtocol.Text));
                txtIPURL.Text = worker.GetDefaultIPRemotePath(cmbIPProtocol.Text);
            }
        }

        private void btnBrowseVideoFile_Click(object sender, EventArgs e)
        {
            // The current path is offered as the starting file name; cancelling the file dialog
            // leaves the field unchanged.
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.FileName = txtVideoFile.Text;
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                txtVideoFile.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// Connects to the Milestone site with the given account and lets the user pick a camera.
        /// </summary>
        private void btnSelectMilestoneCamera_Click(object sender, EventArgs e)
        {
            try
            {
                // The connection uses the values now in the fields, not the saved ones, so a
                // camera can be picked before OK. If ConnectSite returns false or the picker
                // returns null, the ID field is left alone; an exception is shown as a message.
                if (MilestoneSystem.ConnectSite(txtMilestoneServer.Text, txtMilestoneUser.Text, txtMilestonePassword.Text, (MilestoneAuthMethod)cmbMilestoneAuth.SelectedItem))
                {
                    MilestoneCamera camera = MilestoneSystem.ShowSelectCameraDialog();
                    if (camera != null)
                    {
                        txtMilestoneCameraID.Text = camera.CameraID;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Unable to connect to the Milestone server. " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region Layout

        /// <summary>
        /// These initializers build every control with its range and items before the constructor
        /// body runs; InitializeComponent only places them.
        /// </summary>
        TextBox txtName = new TextBox();
        /// <summary>
        /// sourceTypeNames is static, so it is filled before this instance field uses it.
        /// </summary>
        ComboBox cmbType = List(sourceTypeNames);
        Panel panelDevice = new Panel();
        ComboBox cmbVideoSource = new ComboBox();
        Panel panelVideoFile = new Panel();
        TextBox txtVideoFile = new TextBox();
        Panel panelIPCamera = new Panel();
        /// <summary>
        /// The same strings are what SaveProperties stores from Text and what the worker defaults
        /// are looked up by.
        /// </summary>
        ComboBox cmbIPProtocol = List(new object[] { "HTTP", "RTSP" });
        TextBox txtIPAddress = new TextBox();
        NumericUpDown numIPPort = Number(0, 65535);
        TextBox txtIPURL = new TextBox();
        TextBox txtIPUser = new TextBox();
        TextBox txtIPPassword = new TextBox();
        NumericUpDown numIPFPS = Number(1, 60);
        Panel panelMilestone = new Panel();
        TextBox txtMilestoneServer = new TextBox();
        TextBox txtMilestoneUser = new TextBox();
        TextBox txtMilestonePassword = new TextBox();
        ComboBox cmbMilestoneAuth = List(Enum.GetValues(typeof(MilestoneAuthMethod)));
        TextBox txtMilestoneCameraID = new TextBox();
        /// <summary>
        /// Holds the workers themselves, displayed through their ToString; what gets stored is the
        /// position.
        /// </summary>
        ComboBox cmbCameraModel = List(CamOptionsControlWorker.CAM_OPT_WRKS);
        CheckBox chkEnableCameraOptions = Check("Camera options panel");

        CheckBox chkLPREnabled = Check("Recognition enabled");
        NumericUpDown numMinCharHeight = Number(0, 128);
        NumericUpDown numMaxCharHeight = Number(0, 256);
        TextBox txtCountryCodes = new TextBox();
        ComboBox cmbPlateColorSchema = List(Enum.GetValues(typeof(DTKANPRLib.PlateColorSchemaEnum)));
        ComboBox cmbContrastLevel = List(Enum.GetValues(typeof(DTKANPRLib.ImageContrastLevelEnum)));
        ComboBox cmbAccuracyLevel = List(Enum.GetValues(typeof(ObnoRel.AccuracyLevelEnum)));
        NumericUpDown numPlateRepeatTimeout = Number(0, 3600);
        NumericUpDown numPlateLengthFrom = Number(1, 20);
        NumericUpDown numPlateLengthTo = Number(1, 20);
        CheckBox chkSavePlatesWithCCOnly = Check("Save only plates with a country code");
        NumericUpDown numRecognitionFPSLimit = Number(0, 50);
        CheckBox chkRecognitionOnMotion = Check("Recognition on motion");
        CheckBox chkDeinterlace = Check("Deinterlace");
        CheckBox chkDeinterlacedSource = Check("Deinterlaced source");
        CheckBox chkLimitRenderFPS = Check("Limit the display rate");
        NumericUpDown numRenderFPS = Number(0, 50);

        CheckBox chkDVREnabled = Check("Record video");
        CheckBox chkDVRDeleteBySize = Check("Delete the oldest files above this size");
        NumericUpDown numDVRDeleteBySize = Number(1, 10000000);
        CheckBox chkDVRDeleteByDays = Check("Delete files older than");
        NumericUpDown numDVRDeleteByDays = Number(1, 3650);

        NumericUpDown numGPSLattitude = Number(-90, 90, 6);
        NumericUpDown numGPSLongitude = Number(-180, 180, 6);
        CheckBox chkSwitchDayNightByGPS = Check("Switch day/night presets at sunrise and sunset");
        CheckBox chkSwitchDayNightByGPSLPR = Check("Recognise in night mode after sunset");

        /// <summary>
        /// Builds a pick-only list from any sequence. Items are added as the objects themselves, so
        /// enum values stay boxed enums and selecting by value works against them.
        /// </summary>
        static ComboBox List(System.Collections.IEnumerable items)
        {
            ComboBox combo = new ComboBox();
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (object item in items)
            {
                combo.Items.Add(item);
            }
            return combo;
        }

        /// <summary>
        /// decimals is 0 for whole numbers; only the GPS fields use 6.
        /// </summary>
        static NumericUpDown Number(decimal min, decimal max, int decimals = 0)
        {
            NumericUpDown number = new NumericUpDown();
            number.Minimum = min;
            number.Maximum = max;
            number.DecimalPlaces = decimals;
            return number;
        }

        static CheckBox Check(string text)
        {
            CheckBox check = new CheckBox();
            check.Text = text;
            return check;
        }

        /// <summary>
        /// Puts a caption and its control in the next row of a page; y is the top of the row.
        /// </summary>
        internal static void AddRow(Control parent, ref int y, string caption, Control control, int width = 200)
        {
            // With a caption, the label takes x 8 to 158 and the control starts at 160. Without
            // one, the control starts at 8 and is widened by 152 so its right edge matches: a
            // width of 200 ends at 360 either way.
            if (caption.Length > 0)
            {
                Label label = new Label();
                label.Text = caption;
                label.Location = new Point(8, y + 3);
                label.Size = new Size(150, 20);
                parent.Controls.Add(label);
                control.Location = new Point(160, y);
                control.Size = new Size(width, 20);
            }
            else
            {
                control.Location = new Point(8, y);
                control.Size = new Size(152 + width, 20);
            }
            parent.Controls.Add(control);
            // Each row is 26 pixels high, so the IP camera's seven rows fill 182 of a source
            // panel's 190.
            y += 26;
        }

        TabPage Page(TabControl tabs, string text)
        {
            TabPage page = new TabPage(text);
            tabs.TabPages.Add(page);
            return page;
        }

        /// <summary>
        /// Every source panel gets the same location and size, so they overlap and
        /// cmbType_SelectedIndexChanged decides which one is seen. The panel is returned so that a
        /// row can be added in the same call.
        /// </summary>
        Panel SourcePanel(TabPage page, Panel panel, int y)
        {
            panel.Location = new Point(0, y);
            panel.Size = new Size(400, 190);
            page.Controls.Add(panel);
            return panel;
        }

        /// <summary>
        /// Rows on a page start at y 8, while rows in a source panel start at 0 in the panel's own
        /// coordinates. ySource keeps the page position below the Source row where all panels
        /// begin. The event handlers are attached here, before LoadProperties runs.
        /// </summary>
        private void InitializeComponent()
        {
            TabControl tabs = new TabControl();
            tabs.Location = new Point(8, 8);
            tabs.Size = new Size(420, 400);
            int y = 8;
            TabPage page = Page(tabs, "Camera");
            AddRow(page, ref y, "Name:", txtName);
            AddRow(page, ref y, "Camera model:", cmbCameraModel);
            AddRow(page, ref y, "", chkEnableCameraOptions);
            AddRow(page, ref y, "Source:", cmbType);
            int ySource = y;
            y = 0;
            AddRow(SourcePanel(page, panelDevice, ySource), ref y, "Device:", cmbVideoSource);
            y = 0;
            AddRow(SourcePanel(page, panelVideoFile, ySource), ref y, "File or folder of images:", txtVideoFile, 170);
            Button btnBrowseVideoFile = new Button();
            btnBrowseVideoFile.Text = "...";
            btnBrowseVideoFile.Location = new Point(334, 0);
            btnBrowseVideoFile.Size = new Size(28, 23);
            btnBrowseVideoFile.Click += new EventHandler(btnBrowseVideoFile_Click);
            panelVideoFile.Controls.Add(btnBrowseVideoFile);
            y = 0;
            SourcePanel(page, panelIPCamera, ySource);
            AddRow(panelIPCamera, ref y, "Protocol:", cmbIPProtocol);
            AddRow(panelIPCamera, ref y, "Address:", txtIPAddress);
            AddRow(panelIPCamera, ref y, "Port:", numIPPort);
            AddRow(panelIPCamera, ref y, "Path:", txtIPURL);
            AddRow(panelIPCamera, ref y, "User:", txtIPUser);
            AddRow(panelIPCamera, ref y, "Password:", txtIPPassword);
            AddRow(panelIPCamera, ref y, "Frames per second:", numIPFPS);
            y = 0;
            SourcePanel(page, panelMilestone, ySource);
            AddRow(panelMilestone, ref y, "Server:", txtMilestoneServer);
            AddRow(panelMilestone, ref y, "User:", txtMilestoneUser);
            AddRow(panelMilestone, ref y, "Password:", txtMilestonePassword);
            AddRow(panelMilestone, ref y, "Authentication:", cmbMilestoneAuth);
            AddRow(panelMilestone, ref y, "Camera:", txtMilestoneCameraID);
            Button btnSelectMilestoneCamera = new Button();
            btnSelectMilestoneCamera.Text = "Select camera...";
            btnSelectMilestoneCamera.Location = new Point(160, y);
            btnSelectMilestoneCamera.Size = new Size(120, 23);
            btnSelectMilestoneCamera.Click += new EventHandler(btnSelectMilestoneCamera_Click);
            panelMilestone.Controls.Add(btnSelectMilestoneCamera);
            txtIPPassword.PasswordChar = '*';
            txtMilestonePassword.PasswordChar = '*';

            y = 8;
            page = Page(tabs, "Recognition");
            AddRow(page, ref y, "", chkLPREnabled);
            AddRow(page, ref y, "Min. plate height (px):", numMinCharHeight);
            AddRow(page, ref y, "Max. plate height (px):", numMaxCharHeight);
            AddRow(page, ref y, "Country codes:", txtCountryCodes);
            AddRow(page, ref y, "Plate colours:", cmbPlateColorSchema);
            AddRow(page, ref y, "Contrast:", cmbContrastLevel);
            AddRow(page, ref y, "Accuracy:", cmbAccuracyLevel);
            AddRow(page, ref y, "Repeat timeout (s):", numPlateRepeatTimeout);
            AddRow(page, ref y, "Plate length from:", numPlateLengthFrom);
            AddRow(page, ref y, "Plate length to:", numPlateLengthTo);
            AddRow(page, ref y, "", chkSavePlatesWithCCOnly);
            AddRow(page, ref y, "Frames read per second:", numRecognitionFPSLimit);
            AddRow(page, ref y, "", chkRecognitionOnMotion);
            AddRow(page, ref y, "", chkDeinterlace);

            y = 8;
            page = Page(tabs, "Video");
            AddRow(page, ref y, "", chkDeinterlacedSource);
            AddRow(page, ref y, "", chkLimitRenderFPS);
            AddRow(page, ref y, "Display rate (fps):", numRenderFPS);
            AddRow(page, ref y, "", chkDVREnabled);
            AddRow(page, ref y, "", chkDVRDeleteBySize);
            AddRow(page, ref y, "Size (MB):", numDVRDeleteBySize);
            AddRow(page, ref y, "", chkDVRDeleteByDays);
            AddRow(page, ref y, "Days:", numDVRDeleteByDays);

            y = 8;
            page = Page(tabs, "GPS");
            AddRow(page, ref y, "Latitude:", numGPSLattitude);
            AddRow(page, ref y, "Longitude:", numGPSLongitude);
            AddRow(page, ref y, "", chkSwitchDayNightByGPS);
            AddRow(page, ref y, "", chkSwitchDayNightByGPSLPR);

            cmbType.SelectedIndexChanged += new EventHandler(cmbType_SelectedIndexChanged);
            cmbIPProtocol.SelectionChangeCommitted += new EventHandler(IPDefaults_SelectionChangeCommitted);
            cmbCameraModel.SelectionChangeCommitted += new EventHandler(IPDefaults_SelectionChangeCommitted);

            Button btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.Location = new Point(272, 416);
            btnOK.Click += new EventHandler(btnOK_Click);
            Button btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.Location = new Point(353, 416);
            btnCancel.DialogResult = DialogResult.Cancel;

            this.Controls.Add(tabs);
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.ClientSize = new Size(436, 448);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Camera settings";
        }

        #endregion
    }
}
