/*
 * Holds a named set of camera settings: a string name, a fixed group of integer values and a list
 * of extra key/value string pairs. The list class looks up pairs by key in order, skipping null
 * entries and acting on the first match only. Its setters update that match in place or append a
 * new pair. Integer values are kept as text in the pairs, so reading one back parses the stored
 * string.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;

namespace ElnoNo
{
    /// <summary>
    /// One extra setting as a pair of strings; neither part is checked, so either may be null.
    /// </summary>
    [Obfuscation(Feature = "renaming", Exclude = true)]
    [Serializable]
    public class CamOptPresetCustomValue
    {
        public string Key
        {
            get;
            set;
        }

        public string Value
        {
            get;
            set;
        }


    }

    /// <summary>
    /// Keys are compared with case-sensitive ordinal string equality, and nothing stops two records
    /// from having the same key.
    /// </summary>
    [Serializable]
    [Obfuscation(Feature = "renaming", Exclude = true)]
    public class CamOptionsCustomValuesList : List<CamOptPresetCustomValue>
    {
        /// <summary>
        /// Returns -1 when no record has the key. When one does but its text is not a whole number,
        /// int.TryParse sets the result to 0, so "abc" reads as 0 while a missing key reads as -1;
        /// a stored "-1" can't be told apart from a missing key.
        /// </summary>
        public int GetIntValueForKey(string key)
        {
            int val = -1;
            foreach (CamOptPresetCustomValue rec in this)
            {
                if (rec != null && rec.Key == key)
                {
                    int.TryParse(rec.Value, out val);
                    break;
                }
            }
            return val;
        }

        /// <summary>
        /// Returns an empty string when the key is absent, but null if the matching record's Value
        /// is null.
        /// </summary>
        public string GetValueForKey(string key)
        {
            string val = "";
            foreach (CamOptPresetCustomValue rec in this)
            {
                if (rec != null && rec.Key == key)
                {
                    val = rec.Value;
                    break;
                }
            }
            return val;
        }

        /// <summary>
        /// Changes only the first record with the key; if none matches, a new record is added at
        /// the end, so repeated calls with one key never add another record for it.
        /// </summary>
        public void SetValueForKey(string key, string val)
        {
            string value = val;
            bool bFound = false;
            foreach (CamOptPresetCustomValue rec in this)
            {
                if (rec != null && rec.Key == key)
                {
                    rec.Value = value;
                    bFound = true;
                    break;
                }
            }
            if ( !bFound)
            {
                CamOptPresetCustomValue newRec = new CamOptPresetCustomValue();
                newRec.Key = key;
                newRec.Value = value;
                this.Add(newRec);
            }
        }

        /// <summary>
        /// Same lookup as SetValueForKey, but the number is stored as text via ToString, which
        /// GetIntValueForKey parses back; for example, 42 is stored as "42".
        /// </summary>
        public void SetIntValueForKey(string key, int val)
        {
            string value = val.ToString();
            bool bFound = false;
            foreach (CamOptPresetCustomValue rec in this)
            {
                if (rec != null && rec.Key == key)
                {
                    rec.Value = value;
                    bFound = true;
                    break;
                }
            }
            if (!bFound)
            {
                CamOptPresetCustomValue newRec = new CamOptPresetCustomValue();
                newRec.Key = key;
                newRec.Value = value;
                this.Add(newRec);
            }
        }

    }

    [Obfuscation(Feature = "renaming", Exclude = true)]
    [Serializable]
    public class CamOptionsPreset
    {
        public string Name
        {
            get { return this.m_PresetName; }
            set { this.m_PresetName = value; }
        }
        /// <summary>
        /// Shows the preset by its name, so a new preset with no name gives an empty string.
        /// </summary>
        public override string ToString()
        {
            return this.m_PresetName;
        }
        private string m_PresetName = "";

        public int ZoomValue
        {
            get { return this.m_zoom_value; }
            set { this.m_zoom_value = value; }
        }
        /// <summary>
        /// Has no initializer, so a new preset starts with a zoom of 0, while every other numeric
        /// setting here starts at -1.
        /// </summary>
        private int m_zoom_value;

        public int IrisValue
        {
            get { return this.m_iris_value; }
            set { this.m_iris_value = value; }
        }
        public int ContrastValue
        {
            get { return this.m_contrast_value; }
            set { this.m_contrast_value = value; }
        }
        private int m_contrast_value = -1;

        public int FocusValue
        {
            get { return this.m_focus_value; }
            set { this.m_focus_value = value; }
        }
        private int m_focus_value = -1;

        public int AutoFocusValue
        {
            get { return this.m_auto_focus_value; }
            set { this.m_auto_focus_value = value; }
        }

        public int BrightnessValue
        {
            get { return this.m_brightness_value; }
            set { this.m_brightness_value = value; }
        }
        private int m_brightness_value = -1;


        public int ShutterValue
        {
            get { return this.m_shutter_value; }
            set { this.m_shutter_value = value; }
        }

        public int SharpnessValue
        {
            get { return this.m_sharpness_value; }
            set { this.m_sharpness_value = value; }
        }
        private int m_sharpness_value = -1;

        public int GainValue
        {
            get { return this.m_gain_value; }
            set { this.m_gain_value = value; }
        }
        public int IrValue
        {
            get { return this.m_ir_value; }
            set { this.m_ir_value = value; }
        }
        /// <summary>
        /// Starts as an empty list; the setter accepts null, after which calling the list methods
        /// through this property would throw.
        /// </summary>
        public CamOptionsCustomValuesList CustomParametersList
        {
            get { return this.m_CustomData; }
            set { this.m_CustomData = value; }
        }

        public int BacklightValue
        {
            get { return this.m_backlight_value; }
            set { this.m_backlight_value = value; }
        }
        public int WDRValue
        {
            get { return this.m_wdr_value; }
            set { this.m_wdr_value = value; }
        }

        private int m_shutter_value = -1;
        private int m_auto_focus_value = -1;
        private int m_iris_value = -1;
        private int m_gain_value = -1;
        private int m_ir_value = -1;
        private CamOptionsCustomValuesList m_CustomData = new CamOptionsCustomValuesList();
        private int m_backlight_value = -1;
        private int m_wdr_value = -1;
    }
}
