/*
 * Shows one pin assignment as a single row: a check box enables it, and beside it are a pin
 * number, a high or low level and a signal length in milliseconds. SetPinAssign stores an
 * LPPinAssign object and copies its values into the controls through ShowData. ShowControls then
 * enables or greys out the fields. After that, each control event writes its new value straight
 * back into that same object, so the row and the object stay in step with no separate save.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace LPPASS
{
    public partial class LPPinConfigControl : UserControl
    {
        private string m_sDescription = "";
        private LPPinAssign m_oAssignedPin;

        /// <summary>
        /// There is no assignment yet, so ShowData leaves the designer defaults. The check box
        /// starts unchecked, so ShowControls greys out every field.
        /// </summary>
        public LPPinConfigControl()
        {
            InitializeComponent();
            ShowData();
            ShowControls();
        }

        /// <summary>
        /// The row's name is the caption of its enable check box.
        /// </summary>
        public string LogicalName
        {
            get { return this.cbEnable.Text; }
            set { this.cbEnable.Text = value; }
        }

        public string Description
        {
            get { return m_sDescription; }
            set { m_sDescription = value; }
        }

        public void SetPinAssign(LPPinAssign i_poAssignedPin)
        {
            // The field must be set before ShowData runs, because filling the controls fires their
            // change handlers, which write the same values back into this object.
            m_oAssignedPin = i_poAssignedPin;
            ShowData();
            ShowControls();
        }

        private void cbEnable_CheckedChanged(object sender, EventArgs e)
        {
            ShowControls();
            // Without an assigned pin, only the enabled state of the fields changes.
            if (m_oAssignedPin != null)
                m_oAssignedPin.IsEnabled = cbEnable.Checked;
        }

        private void ShowControls()
        {
            if (cbEnable.Checked)
            {
                labelPin.Enabled = true;
                tbPinID.Enabled = true;
                labelLevel.Enabled = true;
                rbHigh.Enabled = true;
                rbLow.Enabled = true;
                labelLength.Enabled = true;
                tbSignalLength.Enabled = true;
            }
            else
            {
                labelPin.Enabled = false;
                tbPinID.Enabled = false;
                labelLevel.Enabled = false;
                rbHigh.Enabled = false;
                rbLow.Enabled = false;
                labelLength.Enabled = false;
                tbSignalLength.Enabled = false;
            }

        }

        private void ShowData()
        {
            if (m_oAssignedPin != null)
            {
                cbEnable.Checked = m_oAssignedPin.IsEnabled;
                tbPinID.Text = m_oAssignedPin.Pin.ToString();
                rbHigh.Checked = m_oAssignedPin.IsSignalTypeOn;
                rbLow.Checked = !m_oAssignedPin.IsSignalTypeOn;
                tbSignalLength.Text = m_oAssignedPin.SignalLen.ToString();
            }
        }

        private void tbPinID_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Text that is not a whole number, such as "" or "1a", throws and is caught, so
                // the object keeps its last parsed pin. With no assigned pin, the null access
                // throws into the same catch.
                m_oAssignedPin.Pin = int.Parse(tbPinID.Text);
            }
            catch (Exception)
            {
            }
        }

        private void rbHigh_CheckedChanged(object sender, EventArgs e)
        {
            if (m_oAssignedPin != null)
                m_oAssignedPin.IsSignalTypeOn = rbHigh.Checked;
        }

        private void rbLow_CheckedChanged(object sender, EventArgs e)
        {
            // Both level handlers store rbHigh.Checked: picking Low clears High, so the stored
            // value becomes false.
            if (m_oAssignedPin != null)
                m_oAssignedPin.IsSignalTypeOn = rbHigh.Checked;
        }

        private void tbSignalLength_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // As with the pin, text such as "ten" leaves SignalLen at its previous value.
                m_oAssignedPin.SignalLen = int.Parse(tbSignalLength.Text);
            }
            catch (Exception)
            {
            }
        }
    }
}
