/*
 * Edits a barrier configuration object in place. The full constructor stores the configuration,
 * the camera list and the sensor board, then ShowData copies each setting into its control.
 * Because the change handlers are wired in InitializeComponent, every later edit, and ShowData's
 * own filling, writes straight back into that same object, whichever button closes the form. The
 * OK button closes with DialogResult.OK only after ValidatSettingValues finds every numeric box
 * holding a whole number; Cancel closes through the designer-set DialogResult.Cancel without
 * checking anything.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DWBarrierLib;
using DWLPRSrv;

namespace LPPASS
{
    public partial class LPConfigrationForm : Form
    {
        /// <summary>
        /// Object that every handler writes into. The parameterless constructor leaves it null, so
        /// ShowData skips all filling and the controls keep their designer defaults.
        /// </summary>
        LPConfiguration m_oLPConfiguration;
        /// <summary>
        /// Read only by the two camera-list methods. Null entries are skipped, but the list itself
        /// must be non-null whenever a configuration is given, since it is enumerated directly.
        /// </summary>
        List<ICamera> m_aoAvailableCameras;
        /// <summary>
        /// May be null; the sensor module box then reads "(not registered)".
        /// </summary>
        ISensor m_oSensorBoard;

        #region Constructors

        public LPConfigrationForm()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because ShowData writes into controls that it
            // creates.
            ShowData();
        }

        public LPConfigrationForm(LPConfiguration i_oCfgCopy, List<ICamera> i_aoCameras, ISensor i_oSensorBoard)
        {
            InitializeComponent();
            m_oLPConfiguration = i_oCfgCopy;
            m_aoAvailableCameras = i_aoCameras;
            m_oSensorBoard = i_oSensorBoard;
            ShowData();
        }

        #endregion

        #region ShowData

        /// <summary>
        /// Setting Text, Checked or SelectedIndex here raises the wired handlers, so each value is
        /// parsed and written back into the configuration unchanged.
        /// </summary>
        private void ShowData()
        {
            if (m_oLPConfiguration != null)
            {
                ShowSensorInformation();
                ShowConfiguredEntranceCameraName();
                ShowConfiguredExitCameraName();

                tbName.Text = m_oLPConfiguration.Name;
                lpPinCfgOpenOnSensorA.SetPinAssign(m_oLPConfiguration.PinOpenOnSensorDirA);
                lpPinCfgCloseOnSensorA.SetPinAssign(m_oLPConfiguration.PinCloseOnSensorDirA);
                lpPinCfgOpenOnSensorB.SetPinAssign(m_oLPConfiguration.PinOpenOnSensorDirB);
                lpPinCfgCloseOnSensorB.SetPinAssign(m_oLPConfiguration.PinCloseOnSensorDirB);

                lpPinCfgOpenGate.SetPinAssign(m_oLPConfiguration.DO_GateOpen);
                lpPinCfgCloseGate.SetPinAssign(m_oLPConfiguration.DO_GateClose);
                lpPinCfgGateOpenIndicator.SetPinAssign(m_oLPConfiguration.GateOpenedSensor);
                lpPinCfgGateCloseIndicator.SetPinAssign(m_oLPConfiguration.GateClosedSensor);

                cbAutoCloseAfter.Checked = m_oLPConfiguration.EnableGateAutocloseTimer;
                tbGateAutoCloseTimerMs.Text = m_oLPConfiguration.GateAutocloseTimerMs.ToString();
                cbSetGateCloseState.Checked = m_oLPConfiguration.EnableGateClosedOnTimer;
                cbSetGateOpenState.Checked = m_oLPConfiguration.EnableGateOpenedOnTimer;

                lpPinCfgProtectionSensor.SetPinAssign(m_oLPConfiguration.ProtectionSensor);
                tbGateCloseTimerMs.Text = m_oLPConfiguration.GateClosedTimerMs.ToString();
                tbGateOpenTimerMs.Text = m_oLPConfiguration.GateOpenedTimerMs.ToString();
                cbOpenOnCameraA.Checked = m_oLPConfiguration.OpenOnCameraDirA;
                cbOpenOnCameraB.Checked = m_oLPConfiguration.OpenOnCameraDirB;
                tbSensorID.Text = m_oLPConfiguration.SensorDeviceID.ToString();

                tbLicensePLateColdDownTime.Text = m_oLPConfiguration.LicensePlateColdDownTimeInSecs.ToString();
                cbStartAutomatically.Checked = m_oLPConfiguration.StartAutomatically;
            }
        }

        private void ShowSensorInformation()
        {
            if(m_oSensorBoard!=null)
            {
                tbSensorModule.Text = m_oSensorBoard.Name;
            }
            else
            {
                tbSensorModule.Text = "(not registered)";
            }
        }

        private void ShowConfiguredEntranceCameraName()
        {
            cbEntranceCameras.Items.Clear();

            // Stays -1, meaning no selection, when no camera's UID equals the configured GUID.
            int iIndex = -1;

            foreach (ICamera oCamRef in m_aoAvailableCameras)
            {
                if (oCamRef != null)
                {
                    // Item positions can differ from list positions because null cameras add no
                    // item. Example: list [null, X, Y] with the GUID equal to Y's UID gives items
                    // X at 0 and Y at 1, so index 1 is selected.
                    int iItemIndex = cbEntranceCameras.Items.Add(new LPCameraReflection(oCamRef));
                    // If several cameras share the UID, the last one added wins.
                    if (oCamRef.GetUID() == m_oLPConfiguration.EntranceCameraGUID)
                    {
                        iIndex = iItemIndex;
                    }
                }
            }

            // Raises cbEntranceCameras_SelectedIndexChanged. With -1 the selected item is null, so
            // the stored GUID is left as it was.
            cbEntranceCameras.SelectedIndex = iIndex;
        }

        private void ShowConfiguredExitCameraName()
        {
            cbExitCameras.Items.Clear();

            // Same matching as the entrance list, but against ExitCameraGUID.
            int iIndex = -1;

            foreach (ICamera oCamRef in m_aoAvailableCameras)
            {
                if (oCamRef != null)
                {
                    int iItemIndex = cbExitCameras.Items.Add(new LPCameraReflection(oCamRef));
                    if (oCamRef.GetUID() == m_oLPConfiguration.ExitCameraGUID)
                    {
                        iIndex = iItemIndex;
                    }
                }
            }

            cbExitCameras.SelectedIndex = iIndex;
        }

        #endregion

        #region GUI Handlers

        private void tbName_TextChanged(object sender, EventArgs e)
        {
            m_oLPConfiguration.Name = tbName.Text;
        }

        private void cbAutoCloseAfter_CheckedChanged(object sender, EventArgs e)
        {
            m_oLPConfiguration.EnableGateAutocloseTimer = cbAutoCloseAfter.Checked;
        }

        /// <summary>
        /// Empty, non-numeric or out-of-range text throws, and the exception is dropped, so the
        /// configuration keeps the last value that parsed. ValidatSettingValues stops OK while such
        /// text remains.
        /// </summary>
        private void tbGateAutoCloseTimerMs_TextChanged(object sender, EventArgs e)
        {
            try
            {
                m_oLPConfiguration.GateAutocloseTimerMs = Int32.Parse(tbGateAutoCloseTimerMs.Text);
            }
            catch (Exception)
            {
            }
        }

        private void tbSensorID_TextChanged(object sender, EventArgs e)
        {
            try
            {
                m_oLPConfiguration.SensorDeviceID = Int32.Parse(tbSensorID.Text);
            }
            catch (Exception)
            {
            }
        }

        private void cbSetGateCloseState_CheckedChanged(object sender, EventArgs e)
        {
            m_oLPConfiguration.EnableGateClosedOnTimer = cbSetGateCloseState.Checked;
        }

        private void cbSetGateOpenState_CheckedChanged(object sender, EventArgs e)
        {
            m_oLPConfiguration.EnableGateOpenedOnTimer = cbSetGateOpenState.Checked;
        }

        private void tbGateCloseTimerMs_TextChanged(object sender, EventArgs e)
        {
            try
            {
                m_oLPConfiguration.GateClosedTimerMs = Int32.Parse(tbGateCloseTimerMs.Text);
            }
            catch (Exception)
            {
            }
        }

        private void tbGateOpenTimerMs_TextChanged(object sender, EventArgs e)
        {
            try
            {
                m_oLPConfiguration.GateOpenedTimerMs = Int32.Parse(tbGateOpenTimerMs.Text);
            }
            catch (Exception)
            {
            }
        }

        private void cbEntranceCameras_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when nothing is selected, so the GUID can be changed here but
            // never cleared.
            LPCameraReflection oCamRef = (LPCameraReflection)cbEntranceCameras.SelectedItem;
            if (oCamRef != null)
            {
                m_oLPConfiguration.EntranceCameraGUID = oCamRef.Camera.GetUID();
            }
        }

        private void cbExitCameras_SelectedIndexChanged(object sender, EventArgs e)
        {
            LPCameraReflection oCamRef = (LPCameraReflection)cbExitCameras.SelectedItem;
            if (oCamRef != null)
            {
                m_oLPConfiguration.ExitCameraGUID = oCamRef.Camera.GetUID();
            }
        }

        private void cbOpenOnCameraA_CheckedChanged(object sender, EventArgs e)
        {
            m_oLPConfiguration.OpenOnCameraDirA = cbOpenOnCameraA.Checked;
        }

        private void cbOpenOnCameraB_CheckedChanged(object sender, EventArgs e)
        {
            m_oLPConfiguration.OpenOnCameraDirB = cbOpenOnCameraB.Checked;
        }

        private void btnSaveConfig_Click(object sender, EventArgs e)
        {
            // The form stays open when validation fails; the warning and focus are already handled
            // by ValidatSettingValues.
            if (ValidatSettingValues())
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }

        }
        #endregion

        /// <summary>
        /// A numeric box whose text does not parse has left its last parsed value in the
        /// configuration, so OK waits until it holds a whole number again.
        /// </summary>
        private bool ValidatSettingValues()
        {
            // Checking bRes first means only the first bad box gets the warning and focus; later
            // boxes are still looped over but ignored. Example: sensor ID "abc" and auto-close ""
            // give one warning, with focus on the sensor ID box.
            bool bRes = true;
            int iValue;
            // Lists the five boxes whose handlers parse with Int32.Parse; a box left out here
            // could pass OK while its last parsed value sits unnoticed in the configuration.
            foreach (TextBox oBox in new TextBox[] { tbSensorID, tbGateAutoCloseTimerMs, tbGateCloseTimerMs, tbGateOpenTimerMs, tbLicensePLateColdDownTime })
            {
                if (bRes && !Int32.TryParse(oBox.Text, out iValue))
                {
                    MessageBox.Show(this, "Please enter a whole number.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    oBox.Focus();
                    bRes = false;
                }
            }
            return bRes;
        }
     
        private void tbLicensePLateColdDownTime_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Stored in seconds, unlike the three gate timers, which are in milliseconds. A
                // failed parse keeps the previous value, as in the other numeric handlers.
                m_oLPConfiguration.LicensePlateColdDownTimeInSecs = Int32.Parse(tbLicensePLateColdDownTime.Text);
            }
            catch (Exception)
            {
            }
        }

        private void cbStartAutomatically_CheckedChanged(object sender, EventArgs e)
        {
            // Like the other check boxes, the flag is written immediately rather than when OK is
            // pressed.
            m_oLPConfiguration.StartAutomatically = cbStartAutomatically.Checked;
        }
    }
}
