using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace DWBarrierClientPlugin
{
    /// <summary>
    /// Settings of the barrier client plug-in, kept per user in
    /// %USERPROFILE%\DorraDor\DWBarrierClientPlugin.xml and written with XmlSerializer.
    /// </summary>
    [Serializable]
    public class LPClientConfiguration
    {
        private bool m_bShowBarrierRecs = false;

        public bool ShowBarrierRecs
        {
            get { return m_bShowBarrierRecs; }
            set { m_bShowBarrierRecs = value; }
        }

        private static string ConfigFile
        {
            get { return Environment.GetEnvironmentVariable("USERPROFILE") + Path.DirectorySeparatorChar + "DorraDor" + Path.DirectorySeparatorChar + "DWBarrierClientPlugin.xml"; }
        }

        /// <summary>
        /// Any failure is swallowed and the setting stays in memory only.
        /// </summary>
        public void Save()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(ConfigFile));
                if (File.Exists(ConfigFile))
                {
                    File.Copy(ConfigFile, ConfigFile + ".bak", true);
                    File.Delete(ConfigFile);
                }
                XmlSerializer serializer = new XmlSerializer(typeof(LPClientConfiguration));
                FileStream fs = File.OpenWrite(ConfigFile);
                serializer.Serialize(fs, this);
                fs.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Leaves the current values untouched when the file does not exist or cannot be read.
        /// </summary>
        public void Load()
        {
            if (File.Exists(ConfigFile))
            {
                try
                {
                    XmlReaderSettings readerSettings = new XmlReaderSettings();
                    readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                    readerSettings.XmlResolver = null;
                    using (XmlReader reader = XmlReader.Create(ConfigFile, readerSettings))
                    {
                        LPClientConfiguration loaded = (LPClientConfiguration)new XmlSerializer(typeof(LPClientConfiguration)).Deserialize(reader);
                        ShowBarrierRecs = loaded.ShowBarrierRecs;
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
