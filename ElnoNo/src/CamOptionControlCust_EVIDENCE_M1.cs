/*
 * A WinForms user control for choosing a camera's TV system (NTSC or PAL) and its exposure mode:
 * full auto with a minimum shutter and maximum gain, or manual shutter and gain.
 * SetCustomParametersList fills the TV system combo and restores its stored index, then
 * LoadCombosContent fills the four exposure combos from the NTSC or PAL tables and restores the
 * stored indices and mode. Selection handlers route to SetupFullAuto or SetupManual, depending on
 * which radio button is checked. These store combo indices, not keys, in mCustomParametersList,
 * save Form1.config, and pass the selected keys to mWorker together with mJobQueue. A timer set up
 * in the designer ticks every 60000 ms and asks the worker to reboot the camera at most once a
 * day, after 04:00.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ElnoNo
{
    public partial class CamOptionControlCust_EVIDENCE_M1 : CamOptionsCustomUIControl
    {
        #region Test Const
        /// <summary>
        /// TV system values are positions in mTvSystemVals and cmbTVSystem; LoadCombosContent uses
        /// the NTSC tables only for 0 and the PAL tables for any other value.
        /// </summary>
        private static int TV_SYSTEM_NTSC = 0;
        private static int TV_SYSTEM_PAL = 1;
        /// <summary>
        /// AeMode values are written to the stored parameters; on load, any stored value other than
        /// these two is coerced to full auto.
        /// </summary>
        private static int AEMODE_FULLAUTO = 0;
        private static int AEMODE_MANUAL = 3;
        #endregion

        #region Test Class/Structs

        /// <summary>
        /// Pairs the key passed to the worker with the text shown to the user; items are added to
        /// the combos as objects, so ToString supplies the visible text.
        /// </summary>
        private class CamOptKeyDsipKey
        {
            public CamOptKeyDsipKey(string key,string dispKey)
            {
                Key = key;
                DispKey = dispKey;
            }
            public string Key { get; set; }
            public string DispKey { get; set; }

            public override string ToString()
            {
                return DispKey;
            }
        }
        #endregion

        #region Test member variables

        /// <summary>
        /// NTSC tables; the saved setting is the combo index into these lists, so reordering or
        /// inserting entries changes what an already stored index selects.
        /// </summary>
        private List<CamOptKeyDsipKey> mFullAutoMinShutterNTSCVals = new List<CamOptKeyDsipKey>();
        private List<CamOptKeyDsipKey> mFullAutoMaxGainNTSCVals = new List<CamOptKeyDsipKey>();
        private List<CamOptKeyDsipKey> mManualShutterNTSCVals = new List<CamOptKeyDsipKey>();
        private List<CamOptKeyDsipKey> mManualGainNTSCVals = new List<CamOptKeyDsipKey>();
        /// <summary>
        /// PAL tables, used for every TV system index other than 0; each has the same length as its
        /// NTSC counterpart (14, 6, 22 and 11 entries), so a stored index stays in range when the
        /// TV system changes.
        /// </summary>
        private List<CamOptKeyDsipKey> mFullAutoMinShutterVals = new List<CamOptKeyDsipKey>();
        private List<CamOptKeyDsipKey> mFullAutoMaxGainVals = new List<CamOptKeyDsipKey>();
        private List<CamOptKeyDsipKey> mManualShutterVals = new List<CamOptKeyDsipKey>();
        private List<CamOptKeyDsipKey> mManualGainVals = new List<CamOptKeyDsipKey>();
        private List<CamOptKeyDsipKey> mTvSystemVals = new List<CamOptKeyDsipKey>();
        /// <summary>
        /// Only assigned while restoring in LoadCombosContent; the handlers decide the mode from
        /// the radio buttons instead.
        /// </summary>
        private int m_iAeMode = AEMODE_FULLAUTO;

        #endregion
        private Boolean mIsNTSC = false;
        public CamOptionControlCust_EVIDENCE_M1() : base()
        {
            // InitializeComponent also starts timerRebooter (Enabled in the designer), so a tick
            // can arrive before SetCustomParametersList; the tick handler checks
            // mCustomParametersList for null first.
            InitializeComponent();

            mTvSystemVals.Clear();
            mTvSystemVals.Add(new CamOptKeyDsipKey("0", "NTSC"));
            mTvSystemVals.Add(new CamOptKeyDsipKey("1", "PAL"));

            mFullAutoMinShutterNTSCVals.Clear();
            // Min shutter keys use an underscore form such as "1_500" for the display "1/500"; the
            // order runs from the shortest to the longest exposure.
            mFullAutoMinShutterNTSCVals.Add(new CamOptKeyDsipKey("1_500", "1/500"));
            mFullAutoMinShutterNTSCVals.Add(new CamOptKeyDsipKey("1_350", "1/350"));
            mFullAutoMinShutterNTSCVals.Add(new CamOptKeyDsipKey("1_250", "1/250"));
            mFullAutoMinShutterNTSCVals.Add(new CamOptKeyDsipKey("1_180", "1/180"));
            mFullAutoMinShutterNTSCVals.Add(new CamOptKeyDsipKey("1_120", "1/120"));
            mFullAutoMinShutterNTSCVals.Add(new CamOptKeyDsipKey("1_100", "1/100"));
            mFullAutoMinShutterNTSCVals.Add(new CamOptKeyDsipKey("1_90", "1/90"));
            mFullAutoMinShutterNTSCVals.Add(new CamOptKeyDsipKey("1_60", "1/60"));
            mFullAutoMinShutterNTSCVals.Add(new CamOptKeyDsipKey("1_30", "1/30"));
            mFullAutoMinShutterNTSCVals.Add(new CamOptKeyDsipKey("1_15", "1/15"));
            mFullAutoMinShutterNTSCVals.Add(new CamOptKeyDsipKey("1_8", "1/8"));
            mFullAutoMinShutterNTSCVals.Add(new CamOptKeyDsipKey("1_4", "1/4"));
            mFullAutoMinShutterNTSCVals.Add(new CamOptKeyDsipKey("1_2", "1/2"));
            mFullAutoMinShutterNTSCVals.Add(new CamOptKeyDsipKey("1_1", "1"));

            mFullAutoMaxGainNTSCVals.Clear();
            mFullAutoMaxGainNTSCVals.Add(new CamOptKeyDsipKey("1", "1"));
            mFullAutoMaxGainNTSCVals.Add(new CamOptKeyDsipKey("2", "2"));
            mFullAutoMaxGainNTSCVals.Add(new CamOptKeyDsipKey("3", "3"));
            mFullAutoMaxGainNTSCVals.Add(new CamOptKeyDsipKey("4", "4"));
            mFullAutoMaxGainNTSCVals.Add(new CamOptKeyDsipKey("5", "5"));
            mFullAutoMaxGainNTSCVals.Add(new CamOptKeyDsipKey("6", "6"));

            mManualShutterNTSCVals.Clear();
            // Manual shutter keys are not contiguous ("3" is followed by "5"), so index and key
            // differ: under NTSC, stored index 4 selects key "5", shown as 1/2000.
            mManualShutterNTSCVals.Add(new CamOptKeyDsipKey("0", "1/100000"));
            mManualShutterNTSCVals.Add(new CamOptKeyDsipKey("1", "1/10000"));
            mManualShutterNTSCVals.Add(new CamOptKeyDsipKey("2", "1/4000"));
            mManualShutterNTSCVals.Add(new CamOptKeyDsipKey("3", "1/3000"));
            mManualShutterNTSCVals.Add(new CamOptKeyDsipKey("5", "1/2000"));
            mManualShutterNTSCVals.Add(new CamOptKeyDsipKey("6", "1/1500"));
            mManualShutterNTSCVals.Add(new CamOptKeyDsipKey("10", "1/1000"));
            mManualShutterNTSCVals.Add(new CamOptKeyDsipKey("13", "1/725"));
            mManualShutterNTSCVals.Add(new CamOptKeyDsipKey("20", "1/500"));
            mManualShutterNTSCVals.Add(new CamOptKeyDsipKey("28", "1/350"));
            mManualShutterNTSCVals.Add(new CamOptKeyDsipKey("40", "1/250"));
            mManualShutterNTSCVals.Add(new CamOptKeyDsipKey("56", "1/180"));
            mManualShutterNTSCVals.Add(new CamOptKeyDsipKey("80", "1/125"));
            mManualShutterNTSCVals.Add(new CamOptKeyDsipKey("100", "1/100"));
            mManualShutterNTSCVals.Add(new CamOptKeyDsipKey("111", "1/90"));
            mManualShutterNTSCVals.Add(new CamOptKeyDsipKey("167", "1/60"));
            mManualShutterNTSCVals.Add(new CamOptKeyDsipKey("333", "1/30"));
            mManualShutterNTSCVals.Add(new CamOptKeyDsipKey("667", "1/15"));
            mManualShutterNTSCVals.Add(new CamOptKeyDsipKey("1250", "1/8"));
            mManualShutterNTSCVals.Add(new CamOptKeyDsipKey("2500", "1/4"));
            mManualShutterNTSCVals.Add(new CamOptKeyDsipKey("5000", "1/2"));
            mManualShutterNTSCVals.Add(new CamOptKeyDsipKey("10000", "1"));

            mManualGainNTSCVals.Clear();
            // The same gain keys and labels appear in the PAL gain table, so switching TV system
            // leaves a stored gain index with the same key.
            mManualGainNTSCVals.Add(new CamOptKeyDsipKey("0", "0db"));
            mManualGainNTSCVals.Add(new CamOptKeyDsipKey("340", "2db"));
            mManualGainNTSCVals.Add(new CamOptKeyDsipKey("680", "4db"));
            mManualGainNTSCVals.Add(new CamOptKeyDsipKey("1020", "6db"));
            mManualGainNTSCVals.Add(new CamOptKeyDsipKey("1360", "8db"));
            mManualGainNTSCVals.Add(new CamOptKeyDsipKey("1700", "10db"));
            mManualGainNTSCVals.Add(new CamOptKeyDsipKey("2041", "12db"));
            mManualGainNTSCVals.Add(new CamOptKeyDsipKey("2381", "14db"));
            mManualGainNTSCVals.Add(new CamOptKeyDsipKey("2721", "16db"));
            mManualGainNTSCVals.Add(new CamOptKeyDsipKey("3061", "18db"));
            mManualGainNTSCVals.Add(new CamOptKeyDsipKey("3401", "20db"));

            mFullAutoMinShutterVals.Clear();
            // At the same index, PAL values differ from NTSC ones: index 0 sends "1_500" under
            // NTSC but "1_425" here.
            mFullAutoMinShutterVals.Add(new CamOptKeyDsipKey("1_425", "1/425"));
            mFullAutoMinShutterVals.Add(new CamOptKeyDsipKey("1_300", "1/300"));
            mFullAutoMinShutterVals.Add(new CamOptKeyDsipKey("1_215", "1/215"));
            mFullAutoMinShutterVals.Add(new CamOptKeyDsipKey("1_150", "1/150"));
            mFullAutoMinShutterVals.Add(new CamOptKeyDsipKey("1_120", "1/120"));
            mFullAutoMinShutterVals.Add(new CamOptKeyDsipKey("1_100", "1/100"));
            mFullAutoMinShutterVals.Add(new CamOptKeyDsipKey("1_75", "1/75"));
            mFullAutoMinShutterVals.Add(new CamOptKeyDsipKey("1_50", "1/50"));
            mFullAutoMinShutterVals.Add(new CamOptKeyDsipKey("1_25", "1/25"));
            mFullAutoMinShutterVals.Add(new CamOptKeyDsipKey("1_12", "1/12"));
            mFullAutoMinShutterVals.Add(new CamOptKeyDsipKey("1_6", "1/6"));
            mFullAutoMinShutterVals.Add(new CamOptKeyDsipKey("1_3", "1/3"));
            // This key contains a decimal point, unlike the other min shutter keys.
            mFullAutoMinShutterVals.Add(new CamOptKeyDsipKey("1_1.5", "1/1.5"));
            mFullAutoMinShutterVals.Add(new CamOptKeyDsipKey("1_1", "1"));

            mFullAutoMaxGainVals.Clear();
            mFullAutoMaxGainVals.Add(new CamOptKeyDsipKey("1", "1"));
            mFullAutoMaxGainVals.Add(new CamOptKeyDsipKey("2", "2"));
            mFullAutoMaxGainVals.Add(new CamOptKeyDsipKey("3", "3"));
            mFullAutoMaxGainVals.Add(new CamOptKeyDsipKey("4", "4"));
            mFullAutoMaxGainVals.Add(new CamOptKeyDsipKey("5", "5"));
            mFullAutoMaxGainVals.Add(new CamOptKeyDsipKey("6", "6"));

            mManualShutterVals.Clear();
            mManualShutterVals.Add(new CamOptKeyDsipKey("0", "1/100000"));
            mManualShutterVals.Add(new CamOptKeyDsipKey("1", "1/10000"));
            mManualShutterVals.Add(new CamOptKeyDsipKey("2", "1/3500"));
            mManualShutterVals.Add(new CamOptKeyDsipKey("4", "1/2500"));
            mManualShutterVals.Add(new CamOptKeyDsipKey("6", "1/1750"));
            mManualShutterVals.Add(new CamOptKeyDsipKey("8", "1/1250"));
            mManualShutterVals.Add(new CamOptKeyDsipKey("10", "1/1000"));
            mManualShutterVals.Add(new CamOptKeyDsipKey("16", "1/600"));
            mManualShutterVals.Add(new CamOptKeyDsipKey("24", "1/425"));
            mManualShutterVals.Add(new CamOptKeyDsipKey("33", "1/300"));
            mManualShutterVals.Add(new CamOptKeyDsipKey("47", "1/215"));
            mManualShutterVals.Add(new CamOptKeyDsipKey("67", "1/150"));
            mManualShutterVals.Add(new CamOptKeyDsipKey("83", "1/120"));
            mManualShutterVals.Add(new CamOptKeyDsipKey("100", "1/100"));
            mManualShutterVals.Add(new CamOptKeyDsipKey("133", "1/75"));
            mManualShutterVals.Add(new CamOptKeyDsipKey("200", "1/50"));
            mManualShutterVals.Add(new CamOptKeyDsipKey("400", "1/25"));
            mManualShutterVals.Add(new CamOptKeyDsipKey("833", "1/12"));
            mManualShutterVals.Add(new CamOptKeyDsipKey("1667", "1/6"));
            mManualShutterVals.Add(new CamOptKeyDsipKey("3333", "1/3"));
            mManualShutterVals.Add(new CamOptKeyDsipKey("6666", "1/1.5"));
            mManualShutterVals.Add(new CamOptKeyDsipKey("10000", "1"));

            mManualGainVals.Clear();
            mManualGainVals.Add(new CamOptKeyDsipKey("0", "0db"));
            mManualGainVals.Add(new CamOptKeyDsipKey("340", "2db"));
            mManualGainVals.Add(new CamOptKeyDsipKey("680", "4db"));
            mManualGainVals.Add(new CamOptKeyDsipKey("1020", "6db"));
            mManualGainVals.Add(new CamOptKeyDsipKey("1360", "8db"));
            mManualGainVals.Add(new CamOptKeyDsipKey("1700", "10db"));
            mManualGainVals.Add(new CamOptKeyDsipKey("2041", "12db"));
            mManualGainVals.Add(new CamOptKeyDsipKey("2381", "14db"));
            mManualGainVals.Add(new CamOptKeyDsipKey("2721", "16db"));
            mManualGainVals.Add(new CamOptKeyDsipKey("3061", "18db"));
            mManualGainVals.Add(new CamOptKeyDsipKey("3401", "20db"));
        }

        /// <summary>
        /// Must be called for anything to reach the camera; SetupFullAuto and SetupManual skip both
        /// storing and sending while mWorker is null.
        /// </summary>
        public void SetWorker(CamOptionsControlWorker_EVIDENCE_M1 worker)
        {
            mWorker = worker;
        }

        /// <summary>
        /// The base call runs before any combo is filled; the rest of the method tolerates
        /// mCustomParametersList being null.
        /// </summary>
        public override void SetCustomParametersList(CamOptionsCustomValuesList customParametersList)
        {
            base.SetCustomParametersList(customParametersList);

            #region tvsystem

            int l_iTVSystem = 0;
            // The items are rebuilt on each call so a repeated call does not duplicate entries.
            cmbTVSystem.Items.Clear();
            foreach (CamOptKeyDsipKey l_Tmp in mTvSystemVals)
            {
                if (l_Tmp.Key != null)
                {
                    cmbTVSystem.Items.Add(l_Tmp);
                }
            }
            if (mCustomParametersList != null)
            {

                // -1 is treated as "not stored" and becomes NTSC; any other value goes straight to
                // SelectedIndex, so it must be 0 or 1, because the combo holds two items.
                l_iTVSystem = mCustomParametersList.GetIntValueForKey("TVSystem");
                if (l_iTVSystem == -1)
                {
                    l_iTVSystem = 0;
                }
                // Clearing the items left SelectedIndex at -1, so this assignment raises
                // cmbTVSystem_SelectedIndexChanged. That handler stores the index, notifies the
                // worker, saves and calls LoadCombosContent itself, so the combos are loaded once
                // there and again by the call below.
                cmbTVSystem.SelectedIndex = l_iTVSystem;
            }

            #endregion tvsystem
            // With no parameter list, l_iTVSystem stays 0, so the NTSC tables are loaded and no
            // selection is restored.
            LoadCombosContent(l_iTVSystem);
           
        }

        private void LoadCombosContent(int l_iTVSystem)
        {
           
            // After clearing, the combos have no selected item, so SetupFullAuto and SetupManual
            // find null SelectedItem and do nothing until indices are assigned below.
            cbFullAutoMinShutter.Items.Clear();
            cbFullAutoMaxGain.Items.Clear();
            cbManualShutter.Items.Clear();
            cbManualGain.Items.Clear();
            // load content
            if (l_iTVSystem == TV_SYSTEM_NTSC) // NTSC
            {
                // Fullauto Min Shutter
                foreach (CamOptKeyDsipKey l_Tmp in mFullAutoMinShutterNTSCVals)
                {
                    // Entries with a null key are never offered; every entry built in the
                    // constructor has a key.
                    if (l_Tmp.Key != null)
                    {
                        cbFullAutoMinShutter.Items.Add(l_Tmp);
                    }
                }

                // Fullauto Max Gain
                foreach (CamOptKeyDsipKey l_Tmp in mFullAutoMaxGainNTSCVals)
                {
                    if (l_Tmp.Key != null)
                    {
                        cbFullAutoMaxGain.Items.Add(l_Tmp);
                    }
                }

                // Manual Shutter
                foreach (CamOptKeyDsipKey l_Tmp in mManualShutterNTSCVals)
                {
                    if (l_Tmp.Key != null)
                    {
                        cbManualShutter.Items.Add(l_Tmp);
                    }
                }

                // Manual Gain
                foreach (CamOptKeyDsipKey l_Tmp in mManualGainNTSCVals)
                {
                    if (l_Tmp.Key != null)
                    {
                        cbManualGain.Items.Add(l_Tmp);
                    }
                }
            }
            else // PAL
            {
                // Fullauto Min Shutter
                foreach (CamOptKeyDsipKey l_Tmp in mFullAutoMinShutterVals)
                {
                    if (l_Tmp.Key != null)
                    {
                        cbFullAutoMinShutter.Items.Add(l_Tmp);
                    }
                }

                // Fullauto Max Gain
                foreach (CamOptKeyDsipKey l_Tmp in mFullAutoMaxGainVals)
                {
                    if (l_Tmp.Key != null)
                    {
                        cbFullAutoMaxGain.Items.Add(l_Tmp);
                    }
                }

                // Manual Shutter
                foreach (CamOptKeyDsipKey l_Tmp in mManualShutterVals)
                {
                    if (l_Tmp.Key != null)
                    {
                        cbManualShutter.Items.Add(l_Tmp);
                    }
                }

                // Manual Gain
                foreach (CamOptKeyDsipKey l_Tmp in mManualGainVals)
                {
                    if (l_Tmp.Key != null)
                    {
                        cbManualGain.Items.Add(l_Tmp);
                    }
                }
            }

            #region  AeMode (FULLAUTO=0 / MANUAL=3)
            if (mCustomParametersList != null)
            {
                m_iAeMode = mCustomParametersList.GetIntValueForKey("AeMode");
                // Example: a stored AeMode of 1, 2 or -1 is neither 0 nor 3, so the control
                // restores full auto.
                if (m_iAeMode != AEMODE_FULLAUTO && m_iAeMode != AEMODE_MANUAL)
                {
                    m_iAeMode = AEMODE_FULLAUTO;
                }
                if (m_iAeMode == AEMODE_FULLAUTO)
                {
                    // Assigning Checked raises CheckedChanged only when the value changes; the
                    // Setup call it triggers does nothing yet, because the combos have no
                    // selection at this point.
                    rbExposureFullAuto.Checked = true;
                    rbManual.Checked = false;
                }
                else if (m_iAeMode == AEMODE_MANUAL)
                {
                    rbExposureFullAuto.Checked = false;
                    rbManual.Checked = true;
                }

                // The order of these assignments drives the events: in full auto, setting the min
                // shutter index runs SetupFullAuto, which stops because max gain is still
                // unselected. Setting max gain then stores and sends both values, so every reload
                // resends the active mode's settings with the current TV system's keys.
                int l_iFullAutoMinShutter = mCustomParametersList.GetIntValueForKey("FullAutoMinShutter");
                if (l_iFullAutoMinShutter == -1)
                {
                    l_iFullAutoMinShutter = 0;
                }
                // An index beyond the item count makes SelectedIndex throw; indices saved by this
                // control come from SelectedIndex over tables of equal length, so they stay in
                // range.
                cbFullAutoMinShutter.SelectedIndex = l_iFullAutoMinShutter;

                int l_iFullAutoMaxGain = mCustomParametersList.GetIntValueForKey("FullAutoMaxGain");
                if (l_iFullAutoMaxGain == -1)
                {
                    l_iFullAutoMaxGain = 0;
                }
                cbFullAutoMaxGain.SelectedIndex = l_iFullAutoMaxGain;

                int l_iManualShutter = mCustomParametersList.GetIntValueForKey("ManualShutter");
                if (l_iManualShutter == -1)
                {
                    l_iManualShutter = 0;
                }
                cbManualShutter.SelectedIndex = l_iManualShutter;

                int l_iManualGain = mCustomParametersList.GetIntValueForKey("ManualGain");
                if (l_iManualGain == -1)
                {
                    l_iManualGain = 0;
                }
                cbManualGain.SelectedIndex = l_iManualGain;
            }
            #endregion  AeMode (FULLAUTO=0 / MANUAL=3)
        }


        public override void PushParametersToCameraNow()
        {
        }
        #region UI
        /// <summary>
        /// Acts only in full auto mode; changing a full auto combo while manual is checked neither
        /// stores the value nor sends it.
        /// </summary>
        private void cbFullAutoMinShutter_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (rbExposureFullAuto.Checked)
            {
                SetupFullAuto();
            }
        }

        /// <summary>
        /// Stores the new index, tells the worker the key ("0" or "1"), saves, and then reloads the
        /// exposure combos. The reload resends the active mode: switching to PAL with min shutter
        /// index 0 sends "1_425" in place of "1_500".
        /// </summary>
        private void cmbTVSystem_SelectedIndexChanged(object sender, EventArgs e)
        {
            int l_iTVSystem = cmbTVSystem.SelectedIndex;
            mCustomParametersList.SetIntValueForKey("TVSystem", l_iTVSystem);

            CamOptKeyDsipKey l_TVSystem = (CamOptKeyDsipKey)cmbTVSystem.SelectedItem;
            if (l_TVSystem != null && mWorker != null)
            {
                mWorker.OnTVSystemValueChange(mJobQueue, l_iTVSystem, l_TVSystem.Key);
            }
            Form1.config.Save(true);
            this.LoadCombosContent(l_iTVSystem);
            
        }

        /// <summary>
        /// Needs both manual combos selected. Example under NTSC: shutter index 6 and gain index 3
        /// store 6, 3 and AeMode 3, save the config, then send keys "10" and "1020" to the worker.
        /// </summary>
        private void SetupManual()
        {
            if (mWorker != null)
            {
                CamOptKeyDsipKey l_ManualShutter = (CamOptKeyDsipKey)cbManualShutter.SelectedItem;
                CamOptKeyDsipKey l_ManualGain = (CamOptKeyDsipKey)cbManualGain.SelectedItem;
                int l_iManualShutter = cbManualShutter.SelectedIndex;
                int l_iManualGain = cbManualGain.SelectedIndex;
                if (l_ManualShutter != null && l_ManualGain != null)
                {
                    mCustomParametersList.SetIntValueForKey("ManualShutter", l_iManualShutter);
                    mCustomParametersList.SetIntValueForKey("ManualGain", l_iManualGain);
                    mCustomParametersList.SetIntValueForKey("AeMode", AEMODE_MANUAL);
                    
                    Form1.config.Save(true);
                    mWorker.SetManualModeParameters(mJobQueue, l_ManualShutter.Key, l_ManualGain.Key);
                }
            }
        }

        /// <summary>
        /// Mirror of SetupManual for full auto. Example under NTSC: min shutter index 2 and max
        /// gain index 1 store 2, 1 and AeMode 0, then send "1_250" and "2".
        /// </summary>
        private void SetupFullAuto()
        {
            if (mWorker != null)
            {
                CamOptKeyDsipKey l_FullAutoMinShutter = (CamOptKeyDsipKey)cbFullAutoMinShutter.SelectedItem;
                CamOptKeyDsipKey l_FullAutoMaxGain = (CamOptKeyDsipKey)cbFullAutoMaxGain.SelectedItem;
                int l_iFullAutoMinShutter = cbFullAutoMinShutter.SelectedIndex;
                int l_iFullAutoMaxGain = cbFullAutoMaxGain.SelectedIndex;
                if (l_FullAutoMinShutter != null && l_FullAutoMaxGain != null)
                {
                    // save the setups
                    mCustomParametersList.SetIntValueForKey("FullAutoMinShutter", l_iFullAutoMinShutter);
                    mCustomParametersList.SetIntValueForKey("FullAutoMaxGain", l_iFullAutoMaxGain);
                    mCustomParametersList.SetIntValueForKey("AeMode", AEMODE_FULLAUTO);
                    
                    Form1.config.Save(true);

                    // apply the setup
                    mWorker.SetFullAutoModeParameters(mJobQueue, l_FullAutoMinShutter.Key, l_FullAutoMaxGain.Key);
                }
            }
        }

        /// <summary>
        /// CheckedChanged also fires on the button that becomes unchecked; the Checked test lets
        /// only the newly selected mode push its settings.
        /// </summary>
        private void rbExposureFullAuto_CheckedChanged(object sender, EventArgs e)
        {
            if (rbExposureFullAuto.Checked)
            {
                SetupFullAuto();
            }
        }

        private void rbManual_CheckedChanged(object sender, EventArgs e)
        {
            if (rbManual.Checked)
            {
                SetupManual();
            }
        }

        private void cbFullAutoMaxGain_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (rbExposureFullAuto.Checked)
            {
                SetupFullAuto();
            }
        }

        private void cbManualShutter_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (rbManual.Checked)
            {
                SetupManual();
            }
        }

        private void cbManualGain_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (rbManual.Checked)
            {
                SetupManual();
            }
        }

        /// <summary>
        /// Daily reboot check. A reboot happens when the last stored reboot time is at or before
        /// today's 04:00 and the current time is later than that. Example: stored yesterday 04:05
        /// and now 04:01 today, so the camera reboots and 04:01 is stored; later ticks see a stored
        /// time after 04:00 and wait until the next day.
        /// </summary>
        private void timerRebooter_Tick(object sender, EventArgs e)
        {
            if (mCustomParametersList != null)
            {
                string l_StoredValue = "";
                try
                {
                    l_StoredValue = mCustomParametersList.GetValueForKey("LastCameraRebootTime");
                    // A missing value becomes "", which DateTime.Parse rejects below, so the time
                    // falls back to MinValue and counts as never rebooted.
                    if (l_StoredValue == null) { l_StoredValue = ""; }
                }
                catch (Exception)
                {
                    // If reading fails, the current time is used, which either is not yet past
                    // 04:00 or is already after it, so no reboot happens on that tick.
                    DateTime l_DefaultDateTime = DateTime.Now;
                    l_StoredValue = l_DefaultDateTime.ToString();
                }

                if (l_StoredValue != null)
                {
                    DateTime l_CurrentStoredTime = DateTime.MinValue;
                    try
                    {
                        // The value written below with DateTime.ToString is read back with the
                        // current culture, so both ends use the same format.
                        l_CurrentStoredTime = DateTime.Parse(l_StoredValue);
                    }
                    catch (Exception)
                    {
                        l_CurrentStoredTime = DateTime.MinValue;
                    }

                    DateTime l_CurrentTime = DateTime.Now;
                    // The boundary is 04:00:00 on today's date; l_CurrentTime must be strictly
                    // later than it.
                    DateTime l_TimeToCompare = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 4, 0, 0);
                    if (l_CurrentStoredTime.CompareTo(l_TimeToCompare) <= 0)
                    {
                        if (l_CurrentTime.CompareTo(l_TimeToCompare) > 0) // it is 4 passed yet, get the camera object to reset it
                        {
                            mWorker.RebootCamera(mJobQueue);
                            l_CurrentStoredTime = l_CurrentTime;
                            mCustomParametersList.SetValueForKey("LastCameraRebootTime", l_CurrentStoredTime.ToString());
                            Form1.config.Save(true);
                        }
                    }
                }

            }
        }
        #endregion UI


        #region Static CamOptionControlWorker
        /// <summary>
        /// Null until SetWorker is called.
        /// </summary>
        private CamOptionsControlWorker_EVIDENCE_M1 mWorker;
        #endregion

    }
}
