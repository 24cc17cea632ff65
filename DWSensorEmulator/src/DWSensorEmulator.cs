using System;
using System.Windows.Forms;
using System.IO;

namespace DWSensorEmulator
{
    // Sample implementation for DWSensor driver

    public class DWSensorEmulator : DWLPRSrv.ISensor
    {
        /// <summary>
        /// The first instance constructed becomes the shared one that the panel reads and drives.
        /// Later instances, including the ones the serializer creates in Load, never replace it.
        /// </summary>
        public static DWSensorEmulator SENSOR = null;
        // put a constant value and increment this value as your sensors increase.. hard coded now...
        private static int MAX_SENSORS_COUNT = 5;

        private volatile Boolean[] mDIPins = new Boolean[MAX_SENSORS_COUNT];
        private volatile Boolean[] mDOPins = new Boolean[MAX_SENSORS_COUNT];

        string configFile = "";

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor, because it builds a new
        /// instance on every Load.
        /// </summary>
        public DWSensorEmulator() // need default constructor for serialize to work
        {
            if (SENSOR == null)
                SENSOR = this;
        }
        ~DWSensorEmulator()
        {
        }

        public void ShowConfiguration()
        {

        }

        //Initializes plugin module and returns TRUE on success
        public bool Init()
        {
            Load();
            return true;
        }

        //This string is used to display the name in "Dorrador Configuration"
        public string Name
        {
            get { return "DorraDor Sensor Emulator"; }
        }

        //Queries how many pins are connected 
        public int GetPinCount()
        {
            return MAX_SENSORS_COUNT;
        }

        public bool GetPin(int deviceID, int pin)
        {
            bool b = false;

            // A pin at or past the array length reads as false instead of throwing.
            if (pin < mDIPins.Length)
                b = mDIPins[pin];

            return b;
        }

        public bool SetPin(int deviceID, int pin, bool state)
        {
            mDOPins[pin] = state;

            Save();

            return true;
        }

        public void EmulateDIPin(int pin, bool state)
        {
            mDIPins[pin] = state;
            Save();
            // The event fires only after the state is stored and saved, so a handler calling
            // GetPin sees the new value. The device ID is always 0.
            if (DigitalInputStatusChange != null)
                DigitalInputStatusChange(this, 0, pin, state);
        }

        public bool GetDOPinToShowOnEmulator(int pin)
        {
            return mDOPins[pin];
        }

        //Interface method - called when digital pin on a sensor device changes
        public event DWLPRSrv.DigitalInputStatusChangeHandler DigitalInputStatusChange;

        public bool[] DIPins
        {
            get { return mDIPins; }
            set
            {
                // Values are copied into the existing array, so the pin count never changes. Extra
                // saved values are dropped, and missing ones keep their current state.
                for (int i = 0; i < value.Length && i < mDIPins.Length; ++i)
                    mDIPins[i] = value[i];
            }
        }

        /// <summary>
        /// Only DIPins is a public read/write member, so only input states reach the file. Output
        /// states live in memory only.
        /// </summary>
        public void Save()
        {
            // Any failure, such as a missing DorraDor folder, is swallowed and the state stays in
            // memory only.
            try
            {
                // The path is resolved once per instance, as
                // %USERPROFILE%\DorraDor\DWSensorEmulator.xml.
                if (configFile.Length == 0)
                    configFile = Environment.GetEnvironmentVariable("USERPROFILE") + System.IO.Path.DirectorySeparatorChar + "DorraDor" + System.IO.Path.DirectorySeparatorChar + "DWSensorEmulator.xml";

                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(DWSensorEmulator));
                if (System.IO.File.Exists(configFile))
                {
                    try
                    {
                        // The previous file is kept as .bak before it is deleted. A failure here
                        // is ignored and the write still goes ahead.
                        System.IO.File.Copy(configFile, configFile + ".bak", true);
                        System.IO.File.Delete(configFile);
                    }
                    catch (Exception)
                    {
                    }
                }
                FileStream tw = System.IO.File.Create(configFile);
                serializer.Serialize(tw, this);
                tw.Close();
            }
            catch (Exception)
            {
            }
        }

        public void Load()
        {
            if (configFile.Length == 0)
                configFile = Environment.GetEnvironmentVariable("USERPROFILE") + System.IO.Path.DirectorySeparatorChar + "DorraDor" + System.IO.Path.DirectorySeparatorChar + "DWSensorEmulator.xml";

            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(DWSensorEmulator));
            if (System.IO.File.Exists(configFile))
            {
                try
                {
                    using (FileStream tr = System.IO.File.OpenRead(configFile))
                    {
                        if (tr != null)
                        {
                            // The deserialized copy is a separate object; only its input pins are
                            // taken over.
                            CopyFrom((DWSensorEmulator)serializer.Deserialize(tr));
                            tr.Close();
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        private void CopyFrom(DWSensorEmulator newObj)
        {
            // Going through the setter keeps this instance's own array rather than adopting the
            // copy's.
            this.DIPins = newObj.mDIPins;
        }
    }
}
