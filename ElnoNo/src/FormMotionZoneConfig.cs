/*
 * A dialog that edits one motion zone. The constructor copies its sensitivity and delay into spin
 * boxes, and OK writes them back into the settings object it was given.
 */
using System;
using System.Windows.Forms;

namespace ElnoNo
{
    public partial class FormMotionZoneConfig : Form
    {
        MotionZoneSettings zoneSettings = null;

        public FormMotionZoneConfig(MotionZoneSettings zoneSettings, string name)
        {
            InitializeComponent();
            this.zoneSettings = zoneSettings;

            this.numSensitivity.Value = zoneSettings.Sensitivity;
            // Delays below the box minimum are shown as 100. For example, 40 is shown as 100 and
            // becomes 100 when OK is pressed.
            numDelay.Value = zoneSettings.Delay < 100 ? 100 : zoneSettings.Delay;
            this.groupBox1.Text = name;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.zoneSettings.Sensitivity = (int)this.numSensitivity.Value;
            this.zoneSettings.Delay = (int)numDelay.Value;
        }
    }
}
