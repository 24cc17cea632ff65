/*
 * Sets camera outputs by requesting a configured HTTP URL for each pin, and keeps the pin-to-URL
 * table in an XML file under the user profile. Init loads that file, and ShowConfiguration hands
 * the shared pins list to a dialog and saves it when the dialog returns OK. SetPin finds the pin,
 * picks its active or inactive URL and sends a GET, passing any user:password in the URL as
 * credentials. Pins cannot be read: GetPinCount reports zero and GetPin always returns false.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.IO;
using System.Net;
using System.Xml;
using DWLPRSrv;

using System.Xml.Serialization;

namespace CameraIO
{
    /// <summary>
    /// One pin's entry: its number and the URL requested for each state.
    /// </summary>
    public class PinInfo
    {
        public int PinNum { get; set; }
        public string URLSetActive { get; set; }
        public string URLSetInactive { get; set; }
    }

    public class CameraIO : ISensor
    {
        public int pinCount;
        public event DigitalInputStatusChangeHandler DigitalInputStatusChange;
        /// <summary>
        /// The dialog edits this list in place; it and pinCount are the public fields XmlSerializer
        /// writes and reads back.
        /// </summary>
        public List<PinInfo> pins = new List<PinInfo>();

        /// <summary>
        /// Empty until the first save or load, which fills in the default path under USERPROFILE.
        /// </summary>
        private string configFile = "";

        public CameraIO()
        {
        }

        public bool Init()
        {
            LoadConfig();
            return true;
        }

        public void ShowConfiguration()
        {		
			using (FormConfig oFormConfig = new FormConfig(pins))
            {
                if (oFormConfig.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    SaveConfig();
                }
            }
        }

        public string Name
        {
            get { return "IP Camera I/O events"; }
        }

        public int GetPinCount()
        {
            return 0;
        }

        public bool GetPin(int deviceID, int pin)
        {
            return false; // no ability to read
        }

        public bool SetPin(int deviceID, int pin, bool state)
        {
            // The first entry with a matching PinNum wins; with no match, false is returned and no
            // request is made.
            PinInfo pinInfo = null;
            for (int i = 0; i < pins.Count; i++)
            {
                if (pins[i].PinNum == pin)
                {
                    pinInfo = pins[i];
                    break;
                }
            }
            if (pinInfo == null)
                return false;

            try
            {
                using (WebClient wc = new WebClient())
                {
                    String url2call = "";

                    if (state)
                    {
                        url2call = pinInfo.URLSetActive;
                    }
                    else
                    {
                        url2call = pinInfo.URLSetInactive;
                    }

                    // An empty or malformed URL throws here, which the catch below turns into
                    // false.
                    System.Uri uri = new System.Uri(url2call);

                    if (uri.UserInfo.Length > 0)
                    {
                        string[] user_pass = uri.UserInfo.Split(':');
                        if (user_pass.Length == 2)
                        {
                            wc.UseDefaultCredentials = true;
                            wc.Credentials = new NetworkCredential(user_pass[0], user_pass[1]);
                        }
                    }

                    // The response body is ignored; any HTTP or network error makes the call
                    // return false.
                    wc.DownloadString(url2call);
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public override string ToString()
        {
            return Name;
        }

        public void SaveConfig()
        {
            try
            {
                if (configFile.Length == 0)
                {
                    configFile = System.Environment.GetEnvironmentVariable("USERPROFILE") + "\\DorraDor\\CameraIO.xml";
                }

                XmlSerializer ser = new XmlSerializer(typeof(CameraIO));

                if (File.Exists(configFile))
                {
                    try
                    {
                        // The previous file is kept as a .bak copy; failures here are ignored, and
                        // File.Create below overwrites anyway.
                        File.Copy(configFile, configFile + ".bak", true);
                        File.Delete(configFile);
                    } 
                    catch (Exception)
                    {
                    }
                }

                // The folder is made on the first save, on a profile that has none yet.
                Directory.CreateDirectory(Path.GetDirectoryName(configFile));
                FileStream fs = File.Create(configFile);
                ser.Serialize(fs, this);
                fs.Close();
            }
            catch (Exception ex)
            {
                // Save errors are shown to the user rather than thrown to the caller.
                System.Windows.Forms.MessageBox.Show("Cannot save the settings to " + configFile + ". " + ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        public void LoadConfig()
        {
            if (configFile.Length == 0)
            {
                configFile = System.Environment.GetEnvironmentVariable("USERPROFILE") + "\\DorraDor\\CameraIO.xml";
            }

            XmlSerializer ser = new XmlSerializer(typeof(CameraIO));

            // With no file, pins keep whatever they hold; read or parse errors are swallowed the
            // same way.
            if (File.Exists(configFile))
            {
                try
                {
                    using (FileStream fs = File.OpenRead(configFile))
                    {
                        if (fs != null)
                        {
                            // DTDs are refused and no resolver is set, so the file cannot pull in
                            // external entities.
                            XmlReaderSettings settings = new XmlReaderSettings();
                            settings.DtdProcessing = DtdProcessing.Prohibit;
                            settings.XmlResolver = null;

                            using (XmlReader reader = XmlReader.Create(fs, settings))
                            {
                                CopyFrom((CameraIO)ser.Deserialize(reader));
                            }

                            fs.Close();
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        private void CopyFrom(CameraIO from)
        {
            this.pinCount = from.pinCount;
            // Entries are appended, not replaced, so each load adds to any pins already in the
            // list.
            this.pins.AddRange(from.pins);
        }
    }
}
