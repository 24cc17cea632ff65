using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using DWLPRSrv;
using ObnoRel;

namespace ElnoNo
{
    /// <summary>
    /// The LPR server's main window: one CamControl per enabled camera of the configuration, side by
    /// side or stacked (VerticalView), one of them full screen on request. The Settings menu adds and
    /// removes cameras and opens the general settings. The configuration is loaded here, written with
    /// its defaults on the first run, and saved when the window closes.
    /// It hosts the sensor plug-ins and modules of the configuration (Settings → Advanced registers
    /// more): modules reach the server through it (IModuleMaster) and show their controls on the
    /// administrator tab, chosen in its combo box.
    /// </summary>
    public class Form1 : Form, IModuleMaster
    {
        /// <summary>
        /// The running configuration, %USERPROFILE%\DetectWORKS\ElnoNo.xml.
        /// </summary>
        public static Configuration config = null;
        /// <summary>
        /// Licence of the recognition engine.
        /// </summary>
        public static DTKANPRLib.ILicManager licenseManager = null;
        /// <summary>
        /// Identifies this LPR server's machine in the records sent to the data server.
        /// </summary>
        public static string hardwareID = "";
        public static Form1 mainForm = null;

        /// <summary>
        /// Set when the window starts closing; the camera options threads stop on it.
        /// </summary>
        public volatile bool bClosingStarted = false;

        List<CamControl> cameras = new List<CamControl>();
        CamControl fullScreenCamera = null;
        List<ISensor> sensors = new List<ISensor>();
        DataServerClient client = new DataServerClient();

        /// <summary>
        /// mainForm, config and licenseManager are set before the first camera: its threads read
        /// them at once.
        /// </summary>
        public Form1()
        {
            mainForm = this;
            InitializeComponent();

            string userFolder = Environment.GetEnvironmentVariable("USERPROFILE");
            // the camera log and the zone masks are written there
            Directory.CreateDirectory(userFolder + "\\DorraDor");
            Directory.CreateDirectory(userFolder + "\\DetectWORKS");
            config = LoadConfiguration(userFolder + "\\DetectWORKS\\ElnoNo.xml");
            licenseManager = new DTKANPRLib.LicManager();
            hardwareID = GetHardwareID();

            CamOptionsControlWorker.InitCamOptionsControlWorkers();
            foreach (CamProperties camProp in config.Cameras)
            {
                if (camProp.Enabled)
                {
                    CreateCameraControl(camProp);
                }
            }
            LayoutCameras();

            // the modules find the cameras and the sensor ready when they are initialised
            foreach (string path in config.SensorPlugins)
            {
                LoadSensor(path);
            }
            foreach (ModuleInfo info in config.Modules)
            {
                LoadModule(info);
            }
        }

        /// <summary>
        /// Reads the configuration file. On the first run its defaults are written, so that later
        /// saves can keep a backup copy of it.
        /// </summary>
        public static Configuration LoadConfiguration(string fileName)
        {
            Configuration configuration = new Configuration();
            if (File.Exists(fileName))
            {
                using (FileStream file = File.OpenRead(fileName))
                {
                    configuration = (Configuration)new XmlSerializer(typeof(Configuration)).Deserialize(file);
                }
            }
            if (configuration.configFile.Length == 0)
            {
                configuration.configFile = fileName;
            }
            if (configuration.bRunFirstTime)
            {
                configuration.bRunFirstTime = false;
                configuration.Save(false);
            }
            return configuration;
        }

        /// <summary>
        /// The address of the first network adapter that has one, else the machine's name.
        /// </summary>
        static string GetHardwareID()
        {
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                string address = adapter.GetPhysicalAddress().ToString();
                if (adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback && address.Length > 0 && address.Trim('0').Length > 0)
                {
                    return address;
                }
            }
            return Environment.MachineName;
        }

        /// <summary>
        /// Adds a camera to the configuration, saves it and starts the camera.
        /// </summary>
        public void AddCamera(CamProperties camProp)
        {
            config.Cameras.Add(camProp);
            config.Save(true);
            CreateCameraControl(camProp);
            LayoutCameras();
        }

        /// <summary>
        /// Stops the camera and removes it from the configuration and the window.
        /// </summary>
        public void RemoveCamera(CamProperties camProp)
        {
            config.Cameras.Remove(camProp);
            config.Save(true);
            CamControl cam = camProp.CamControl;
            if (cam != null)
            {
                if (fullScreenCamera == cam)
                {
                    fullScreenCamera = null;
                }
                cam.DestroyCameraControl();
                cameras.Remove(cam);
                tableCameras.Controls.Remove(cam);
                cam.Dispose();
                camProp.CamControl = null;
            }
            LayoutCameras();
        }

        void CreateCameraControl(CamProperties camProp)
        {
            CamControl cam = new CamControl(camProp);
            camProp.CamControl = cam;
            cam.ShowInfoWindow = config.ShowInfoWindow;
            cam.SetAdminMode(tabControl1.SelectedTab == tabPageAdministrator);
            cameras.Add(cam);
            tableCameras.Controls.Add(cam);
        }

        /// <summary>
        /// Shows only this camera, over the whole camera area.
        /// </summary>
        public void SetFullScreenControl(CamControl cam)
        {
            fullScreenCamera = cam;
            UncheckFullScreen(cam);
            LayoutCameras();
        }

        /// <summary>
        /// Shows all cameras again.
        /// </summary>
        public void UnsetFullScreenControls()
        {
            fullScreenCamera = null;
            UncheckFullScreen(null);
            LayoutCameras();
        }

        void UncheckFullScreen(CamControl except)
        {
            foreach (CamControl cam in cameras)
            {
                if (cam != except)
                {
                    cam.bIgnore_cbFullScreen_CheckedChanged = true;
                    cam.FullScreen = false;
                    cam.bIgnore_cbFullScreen_CheckedChanged = false;
                }
            }
        }

        /// <summary>
        /// Cameras share the area in equal parts: one above the other with VerticalView, else side by
        /// side. Hidden cameras keep running.
        /// </summary>
        void LayoutCameras()
        {
            int shownCount = (fullScreenCamera == null) ? cameras.Count : 1;
            tableCameras.SuspendLayout();
            tableCameras.ColumnStyles.Clear();
            tableCameras.RowStyles.Clear();
            tableCameras.ColumnCount = config.VerticalView ? 1 : Math.Max(cameras.Count, 1);
            tableCameras.RowCount = config.VerticalView ? Math.Max(cameras.Count, 1) : 1;
            for (int i = 0; i < cameras.Count; i++)
            {
                CamControl cam = cameras[i];
                // Visible reads false while the window is not shown yet, so it is not read back.
                bool shown = (fullScreenCamera == null || cam == fullScreenCamera);
                cam.Visible = shown;
                cam.FullScreenButtonVisible = cameras.Count > 1;
                float share = shown ? 100f / shownCount : 0;
                if (config.VerticalView)
                {
                    tableCameras.RowStyles.Add(new RowStyle(SizeType.Percent, share));
                    tableCameras.SetCellPosition(cam, new TableLayoutPanelCellPosition(0, i));
                }
                else
                {
                    tableCameras.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, share));
                    tableCameras.SetCellPosition(cam, new TableLayoutPanelCellPosition(i, 0));
                }
            }
            // the other direction's single row or column; Mono shares the width and height among
            // all styles, also those past the counts
            if (config.VerticalView)
            {
                tableCameras.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            }
            else
            {
                tableCameras.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            }
            tableCameras.ResumeLayout();
        }

        private void addCameraToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CamProperties camProp = new CamProperties();
            if (new FormCamProperties(camProp).ShowDialog(this) == DialogResult.OK)
            {
                AddCamera(camProp);
            }
        }

        /// <summary>
        /// Lists every configured camera, disabled ones too.
        /// </summary>
        private void removeCameraToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            removeCameraToolStripMenuItem.DropDownItems.Clear();
            foreach (CamProperties camProp in config.Cameras)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(camProp.Name);
                item.Tag = camProp;
                item.Click += new EventHandler(removeCameraItem_Click);
                removeCameraToolStripMenuItem.DropDownItems.Add(item);
            }
        }

        private void removeCameraItem_Click(object sender, EventArgs e)
        {
            CamProperties camProp = (CamProperties)((ToolStripMenuItem)sender).Tag;
            if (MessageBox.Show(this, "Remove camera \"" + camProp.Name + "\"?", "Remove camera", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                RemoveCamera(camProp);
            }
        }

        private void generalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (new FormSettings(config).ShowDialog(this) == DialogResult.OK)
            {
                ApplySettings();
            }
        }

        /// <summary>
        /// Applies the view options and the DVR storage path to the running cameras. The data
        /// server connection is taken by each camera when it starts.
        /// </summary>
        public void ApplySettings()
        {
            foreach (CamControl cam in cameras)
            {
                cam.ShowInfoWindow = config.ShowInfoWindow;
                cam.RestartDVR();
            }
            LayoutCameras();
        }

        /// <summary>
        /// Loads a sensor plug-in DLL (an absolute path) and initialises it; false when it is none.
        /// </summary>
        bool LoadSensor(string path)
        {
            ISensor sensor = Plugin.GetSensorPlugin(path);
            if (sensor == null || !sensor.Init())
            {
                Program.Log("LPR Server could not load the sensor plug-in " + path + ".", EventLogEntryType.Warning);
                return false;
            }
            sensors.Add(sensor);
            return true;
        }

        /// <summary>
        /// Creates the module's class from its DLL, initialises it with this window as its master
        /// and puts its control on the administrator tab, listed in the combo box by DispName.
        /// </summary>
        bool LoadModule(ModuleInfo info)
        {
            try
            {
                info.module = (IModule)Assembly.LoadFile(info.modulePath).CreateInstance(info.className);
                info.module.Init(this, info.moduleID);
            }
            catch (Exception ex)
            {
                Program.Log("LPR Server could not load the module " + info.className + " of " + info.modulePath + ". " + ex.Message, EventLogEntryType.Warning);
                return false;
            }
            Control control = info.module.GetControl();
            control.Dock = DockStyle.Fill;
            control.Visible = false;
            panelModules.Controls.Add(control);
            comboModules.Items.Add(info);
            if (comboModules.SelectedIndex < 0)
            {
                comboModules.SelectedIndex = 0;
            }
            return true;
        }

        /// <summary>
        /// Adds a sensor plug-in DLL to the configuration and loads it; false when it is none.
        /// </summary>
        public bool RegisterSensor(string path)
        {
            if (!LoadSensor(path))
            {
                return false;
            }
            config.SensorPlugins.Add(path);
            config.Save(true);
            return true;
        }

        /// <summary>
        /// Adds every module class of the DLL to the configuration, each under a module ID of its
        /// own, and loads it. Returns how many were added.
        /// </summary>
        public int RegisterModule(string path)
        {
            List<Type> types;
            try
            {
                // A class whose libraries can't be found throws here too.
                types = Assembly.LoadFile(path).GetTypes().Where(type => type.IsClass && !type.IsAbstract && typeof(IModule).IsAssignableFrom(type)).ToList();
            }
            catch (Exception)
            {
                return 0;
            }
            int added = 0;
            foreach (Type type in types)
            {
                int id = 1;
                while (config.Modules.Exists(m => m.moduleID == id.ToString()))
                {
                    id++;
                }
                ModuleInfo info = new ModuleInfo();
                info.modulePath = path;
                info.className = type.FullName;
                info.moduleID = id.ToString();
                if (LoadModule(info))
                {
                    config.Modules.Add(info);
                    added++;
                }
            }
            if (added > 0)
            {
                config.Save(true);
            }
            return added;
        }

        public List<ICamera> GetCameras()
        {
            return new List<ICamera>(cameras);
        }

        /// <summary>
        /// The modules' connection to the data server, logged in as this LPR server's user the way
        /// the cameras log in; made again when it is not connected.
        /// </summary>
        public DataServerClient GetClient()
        {
            lock (client)
            {
                if (!client.IsConnected())
                {
                    client.Host = config.server_host;
                    client.Port = config.server_port;
                    client.UserName = "$" + config.server_user;
                    client.Password = config.server_password;
                    string error;
                    int loginError;
                    if (!client.Connect(5000, out error) || !client.Login(out loginError))
                    {
                        client.Disconnect();
                        Program.Log("Modules cannot use LPR Data Server. " + error, EventLogEntryType.Warning);
                    }
                }
            }
            return client;
        }

        /// <summary>
        /// The first sensor plug-in loaded, or null.
        /// </summary>
        public ISensor GetSensor()
        {
            return sensors.Count > 0 ? sensors[0] : null;
        }

        public string GetConfigFolder()
        {
            return Path.GetDirectoryName(config.configFile);
        }

        /// <summary>
        /// Every module needs the server's licence from the engine's licence manager; the licences
        /// a module names come on top of it.
        /// </summary>
        public bool CheckLic(IModule sender)
        {
            return licenseManager.IsLicensed;
        }

        public void FireServerEvent(int eventID, byte[] param)
        {
            GetClient().FireServerEvent(eventID, param);
        }

        private void comboModules_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (ModuleInfo info in comboModules.Items)
            {
                info.module.GetControl().Visible = (info == comboModules.SelectedItem);
            }
        }

        /// <summary>
        /// The cameras are in admin mode while the administrator tab is shown.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (CamControl cam in cameras)
            {
                cam.SetAdminMode(tabControl1.SelectedTab == tabPageAdministrator);
            }
        }

        private void registerSensorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Plug-ins (*.dll)|*.dll";
            if (dialog.ShowDialog(this) == DialogResult.OK && !RegisterSensor(dialog.FileName))
            {
                MessageBox.Show(this, dialog.FileName + " is not a sensor plug-in.", "Register sensor plug-in", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void registerModuleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Modules (*.dll)|*.dll";
            if (dialog.ShowDialog(this) == DialogResult.OK && RegisterModule(dialog.FileName) == 0)
            {
                MessageBox.Show(this, dialog.FileName + " holds no module.", "Register module", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void sensorConfigurationToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            sensorConfigurationToolStripMenuItem.DropDownItems.Clear();
            foreach (ISensor sensor in sensors)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(sensor.Name);
                item.Tag = sensor;
                item.Click += new EventHandler(sensorItem_Click);
                sensorConfigurationToolStripMenuItem.DropDownItems.Add(item);
            }
        }

        private void sensorItem_Click(object sender, EventArgs e)
        {
            ((ISensor)((ToolStripMenuItem)sender).Tag).ShowConfiguration();
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            bClosingStarted = true;
            foreach (CamControl cam in cameras)
            {
                cam.DestroyCameraControl();
            }
            try
            {
                config.Save(true);
            }
            catch (Exception ex)
            {
                Program.Log("LPR Server could not save its configuration. " + ex.Message, System.Diagnostics.EventLogEntryType.Error);
            }
            MilestoneLib.MilestoneSystem.Logout();
            client.Disconnect();
        }

        #region Windows Form Designer generated code

        private MenuStrip menuStrip1;
        private ToolStripMenuItem settingsToolStripMenuItem;
        private ToolStripMenuItem addCameraToolStripMenuItem;
        private ToolStripMenuItem removeCameraToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem generalToolStripMenuItem;
        private ToolStripMenuItem advancedToolStripMenuItem;
        private ToolStripMenuItem registerSensorToolStripMenuItem;
        private ToolStripMenuItem registerModuleToolStripMenuItem;
        private ToolStripMenuItem sensorConfigurationToolStripMenuItem;
        private TabControl tabControl1;
        private TabPage tabPageCameras;
        private TabPage tabPageAdministrator;
        private TableLayoutPanel tableCameras;
        private ComboBox comboModules;
        private Panel panelModules;

        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addCameraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeCameraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.generalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.advancedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.registerSensorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.registerModuleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sensorConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageCameras = new System.Windows.Forms.TabPage();
            this.tabPageAdministrator = new System.Windows.Forms.TabPage();
            this.tableCameras = new System.Windows.Forms.TableLayoutPanel();
            this.comboModules = new System.Windows.Forms.ComboBox();
            this.panelModules = new System.Windows.Forms.Panel();
            this.menuStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageCameras.SuspendLayout();
            this.tabPageAdministrator.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.settingsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1024, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addCameraToolStripMenuItem,
            this.removeCameraToolStripMenuItem,
            this.toolStripSeparator1,
            this.generalToolStripMenuItem,
            this.advancedToolStripMenuItem});
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Text = "Settings";
            // 
            // addCameraToolStripMenuItem
            // 
            this.addCameraToolStripMenuItem.Name = "addCameraToolStripMenuItem";
            this.addCameraToolStripMenuItem.Text = "Add camera...";
            this.addCameraToolStripMenuItem.Click += new System.EventHandler(this.addCameraToolStripMenuItem_Click);
            // 
            // removeCameraToolStripMenuItem
            // 
            this.removeCameraToolStripMenuItem.Name = "removeCameraToolStripMenuItem";
            this.removeCameraToolStripMenuItem.Text = "Remove camera";
            this.removeCameraToolStripMenuItem.DropDownItems.Add(new System.Windows.Forms.ToolStripMenuItem());
            this.removeCameraToolStripMenuItem.DropDownOpening += new System.EventHandler(this.removeCameraToolStripMenuItem_DropDownOpening);
            // 
            // generalToolStripMenuItem
            // 
            this.generalToolStripMenuItem.Name = "generalToolStripMenuItem";
            this.generalToolStripMenuItem.Text = "General...";
            this.generalToolStripMenuItem.Click += new System.EventHandler(this.generalToolStripMenuItem_Click);
            // 
            // advancedToolStripMenuItem
            // 
            this.advancedToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.registerSensorToolStripMenuItem,
            this.registerModuleToolStripMenuItem,
            this.sensorConfigurationToolStripMenuItem});
            this.advancedToolStripMenuItem.Name = "advancedToolStripMenuItem";
            this.advancedToolStripMenuItem.Text = "Advanced";
            // 
            // registerSensorToolStripMenuItem
            // 
            this.registerSensorToolStripMenuItem.Name = "registerSensorToolStripMenuItem";
            this.registerSensorToolStripMenuItem.Text = "Register sensor plug-in...";
            this.registerSensorToolStripMenuItem.Click += new System.EventHandler(this.registerSensorToolStripMenuItem_Click);
            // 
            // registerModuleToolStripMenuItem
            // 
            this.registerModuleToolStripMenuItem.Name = "registerModuleToolStripMenuItem";
            this.registerModuleToolStripMenuItem.Text = "Register module...";
            this.registerModuleToolStripMenuItem.Click += new System.EventHandler(this.registerModuleToolStripMenuItem_Click);
            // 
            // sensorConfigurationToolStripMenuItem
            // 
            this.sensorConfigurationToolStripMenuItem.Name = "sensorConfigurationToolStripMenuItem";
            this.sensorConfigurationToolStripMenuItem.Text = "Sensor configuration";
            this.sensorConfigurationToolStripMenuItem.DropDownItems.Add(new System.Windows.Forms.ToolStripMenuItem());
            this.sensorConfigurationToolStripMenuItem.DropDownOpening += new System.EventHandler(this.sensorConfigurationToolStripMenuItem_DropDownOpening);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageCameras);
            this.tabControl1.Controls.Add(this.tabPageAdministrator);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 24);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1024, 720);
            this.tabControl1.TabIndex = 1;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPageCameras
            // 
            this.tabPageCameras.Controls.Add(this.tableCameras);
            this.tabPageCameras.Name = "tabPageCameras";
            this.tabPageCameras.Text = "Cameras";
            // 
            // tabPageAdministrator
            // 
            this.tabPageAdministrator.Controls.Add(this.panelModules);
            this.tabPageAdministrator.Controls.Add(this.comboModules);
            this.tabPageAdministrator.Name = "tabPageAdministrator";
            this.tabPageAdministrator.Text = "Administrator";
            // 
            // tableCameras
            // 
            this.tableCameras.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tableCameras.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableCameras.Name = "tableCameras";
            this.tableCameras.TabIndex = 0;
            // 
            // comboModules
            // 
            this.comboModules.Dock = System.Windows.Forms.DockStyle.Top;
            this.comboModules.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboModules.Name = "comboModules";
            this.comboModules.TabIndex = 0;
            this.comboModules.SelectedIndexChanged += new System.EventHandler(this.comboModules_SelectedIndexChanged);
            // 
            // panelModules
            // 
            this.panelModules.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelModules.Name = "panelModules";
            this.panelModules.TabIndex = 1;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 744);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "LPR Server";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tabPageCameras.ResumeLayout(false);
            this.tabPageAdministrator.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
