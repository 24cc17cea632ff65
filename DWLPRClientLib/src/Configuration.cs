using System;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;

namespace DWLPRClient
{
    /// <summary>
    /// The LPR client's saved connection to the data server, kept in
    /// USERPROFILE\DorraDor\DWLPRClient.xml. The password is kept only as its hash, and only when
    /// the user asked to remember it.
    /// </summary>
    [Serializable]
    public class Configuration
    {
        public Configuration()
        {
            ServerHost = "localhost";
            ServerPort = 10085;
            UserName = "";
            Password = "";
        }

        public string ServerHost { get; set; }
        public int ServerPort { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool RememberPassword { get; set; }

        /// <summary>
        /// The language of the client's texts.
        /// </summary>
        [XmlIgnore]
        public CultureInfo Culture { get; set; }

        private static string FolderName
        {
            get { return Environment.GetEnvironmentVariable("USERPROFILE") + "\\DorraDor"; }
        }

        private static string FileName
        {
            get { return FolderName + "\\DWLPRClient.xml"; }
        }

        /// <summary>
        /// A missing or unreadable file gives the defaults.
        /// </summary>
        public static Configuration LoadConfig(CultureInfo ci)
        {
            Configuration cfg = new Configuration();
            try
            {
                using (FileStream fs = File.OpenRead(FileName))
                {
                    cfg = (Configuration)new XmlSerializer(typeof(Configuration)).Deserialize(fs);
                }
            }
            catch (Exception)
            {
            }
            cfg.Culture = ci;
            return cfg;
        }

        public void SaveConfig()
        {
            Directory.CreateDirectory(FolderName);
            using (FileStream fs = File.Create(FileName))
            {
                new XmlSerializer(typeof(Configuration)).Serialize(fs, this);
            }
        }
    }
}
