using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ElnoNo
{
    /// <summary>
    /// The LPR server's main window: one CamControl per enabled camera of the configuration, side by
    /// side or stacked (VerticalView), one of them full screen on request. The Settings menu adds and
    /// removes cameras and opens the general settings. The configuration is loaded here, written with
    /// its defaults on the first run, and saved when the window closes.
    /// </summary>
    public class Form1 : Form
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
            cam.SetAdminMode(adminModeToolStripMenuItem.Checked);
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
        /// The cameras show their admin-only log lines and their state while it is on.
        /// </summary>
        private void adminModeToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            foreach (CamControl cam in cameras)
            {
                cam.SetAdminMode(adminModeToolStripMenuItem.Checked);
            }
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
        }

        #region Windows Form Designer generated code

        private MenuStrip menuStrip1;
        private ToolStripMenuItem settingsToolStripMenuItem;
        private ToolStripMenuItem addCameraToolStripMenuItem;
        private ToolStripMenuItem removeCameraToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem generalToolStripMenuItem;
        private ToolStripMenuItem adminModeToolStripMenuItem;
        private TableLayoutPanel tableCameras;

        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addCameraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeCameraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.generalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.adminModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableCameras = new System.Windows.Forms.TableLayoutPanel();
            this.menuStrip1.SuspendLayout();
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
            this.adminModeToolStripMenuItem});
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
            // adminModeToolStripMenuItem
            // 
            this.adminModeToolStripMenuItem.CheckOnClick = true;
            this.adminModeToolStripMenuItem.Name = "adminModeToolStripMenuItem";
            this.adminModeToolStripMenuItem.Text = "Administrator mode";
            this.adminModeToolStripMenuItem.CheckedChanged += new System.EventHandler(this.adminModeToolStripMenuItem_CheckedChanged);
            // 
            // tableCameras
            // 
            this.tableCameras.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tableCameras.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableCameras.Location = new System.Drawing.Point(0, 24);
            this.tableCameras.Name = "tableCameras";
            this.tableCameras.Size = new System.Drawing.Size(1024, 720);
            this.tableCameras.TabIndex = 1;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 744);
            this.Controls.Add(this.tableCameras);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "LPR Server";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
