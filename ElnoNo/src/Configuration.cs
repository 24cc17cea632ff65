using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using System.Security.Policy;
using System.Reflection;

namespace ElnoNo
{
    /// <summary>
    /// Saves information about the ElnoNo' configuration.
    /// Serializes to the config. file.
    /// </summary>
    [Serializable, Obfuscation(Feature = "renaming", Exclude = true)]
    public class Configuration
    {
        public const string defaultDVRStoragePath = @"C:\VideoStorage";

        public string server_host;
        public int server_port;
        public string server_user;
        public string server_password;
        public string serverName;
        private bool bVerticalView;
        private bool showInfoWindow;
        private int m_maxInfoItemsCount;
        private List<CamProperties> m_cameras = new List<CamProperties>();
        private List<string> m_sensorPlugins = new List<string>();
        private List<ModuleInfo> m_modules = new List<ModuleInfo>();

        // custom configuration file
        public string configFile = "";

        // was ElnoNo ran for the first time?
        public bool bRunFirstTime = true;

        private string mDVRStoragePath = "";

        /// <summary>
        /// Class' constructor makes the configuration
        /// save default values
        /// </summary>
        public Configuration()
        {
            // These defaults stay in effect until a saved file is deserialized over them.
            server_host = "localhost";
            server_port = 10085;
            server_user = "admin";
            server_password = "218F60A4646382DF68F2993D74C3FB8C";
            serverName = System.Environment.MachineName;
            m_maxInfoItemsCount = 30;
            bVerticalView = false;
            showInfoWindow = true;

            // default DVR storage path
            mDVRStoragePath = defaultDVRStoragePath;
        }

        /// <summary>
        /// DVR storage path
        /// </summary>
        public string DVRStoragePath
        {
            get
            {
                return mDVRStoragePath;
            }

            set
            {
                mDVRStoragePath = value;
            }
        }

        /// <summary>
        /// List of cameras configured
        /// </summary>
        public List<CamProperties> Cameras
        {
            get
            {
                return m_cameras;
            }
        }

        /// <summary>
        /// Sensor plugins can monitor ports to activate ANPR events
        /// </summary>
        public List<string> SensorPlugins
        {
            get { return m_sensorPlugins; }
        }

        /// <summary>
        /// Modules included in the ElnoNo distribution
        /// </summary>
        public List<ModuleInfo> Modules
        {
            get { return m_modules; }
        }

        /// <summary>
        /// Max number of items displayed in the log window
        /// </summary>
        public int MaxInfoItemsCount
        {
            get { return m_maxInfoItemsCount; }
            set { m_maxInfoItemsCount = value; }
        }

        /// <summary>
        /// Server will display the same image channels
        /// for multiple cameras in vertical mode
        /// </summary>
        public bool VerticalView
        {
            get { return bVerticalView; }
            set { bVerticalView = value; }
        }

        /// <summary>
        /// Should the GUI display the log window?
        /// </summary>
        public bool ShowInfoWindow
        {
            get { return showInfoWindow; }
            set { showInfoWindow = value; }
        }

        /// <summary>
        /// Saves the configuration information to the
        /// configuration file
        /// </summary>
        public void Save(bool bMakeBackupCopy = true)
        {
            if (configFile.Length == 0)
            {
                // When no custom file was set, the default path is kept in configFile, so later
                // saves go to the same place.
                configFile = Environment.GetEnvironmentVariable("USERPROFILE") + @"\DetectWORKS\ElnoNo.xml";
            }

            // XmlSerializer fills the camera, plugin and module lists through their getters, since
            // they have no setters, so the constructor defaults apply only to elements missing
            // from the file.
            XmlSerializer ser = new XmlSerializer(typeof(Configuration));
            if (bMakeBackupCopy && File.Exists(configFile))
            {
                // The backup is written before the original is deleted, so a failed serialization
                // still leaves the previous settings in the .bak file. Before the first save there
                // is nothing to back up.
                File.Copy(configFile, configFile + ".bak", true);
            }

            // File.OpenWrite does not truncate, so the old file is deleted first; otherwise a
            // shorter new document would leave trailing bytes of the old one.
            File.Delete(configFile);
            using (FileStream file = File.OpenWrite(configFile))
            {
                ser.Serialize(file, this);
                file.Close();
            }
        }
    }
}
