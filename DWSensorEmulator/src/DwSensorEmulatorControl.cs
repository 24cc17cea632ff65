/*
 * Shows the emulator's pins as checkboxes in a host module panel. Input checkboxes push their
 * state into the shared DWSensorEmulator.SENSOR instance through EmulateDIPin, which saves it and
 * raises the digital-input event. Output pins flow the other way: a timer polls them into
 * read-only checkboxes. Init must run before the input handlers act, and it does little unless a
 * sensor instance already exists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DWLPRSrv;

namespace DWSensorEmulator
{
    public partial class DwSensorEmulatorControl : UserControl, DWLPRSrv.IModule
    {
        private string mName = "DorraDor Sensor Emulator";
        private DWLPRSrv.IModuleMaster mMaster;
        private bool mInitComplete = false;

        public DwSensorEmulatorControl()
        {
            InitializeComponent();
            timerValidateDO.Start();
        }

        public void Init(DWLPRSrv.IModuleMaster master, string moduleID)
        {
            mMaster = master;

            // SENSOR is set by the first DWSensorEmulator constructed, so it is null if no sensor
            // was created. The pin groups are then hidden and mInitComplete stays false, which
            // leaves every input handler inert.
            if (DWSensorEmulator.SENSOR == null)
            {
                groupBox1.Visible = false;
                groupBox2.Visible = false;
                labelNoSensorDll.Visible = true;
                return;
            }
            groupBox1.Visible = true;
            groupBox2.Visible = true;
            labelNoSensorDll.Visible = false;

            // Reads the saved input states from the XML file before copying them to the
            // checkboxes; indices 0 to 4 match the five pins the sensor allocates.
            DWSensorEmulator.SENSOR.Load();
            cbDI0.Checked = DWSensorEmulator.SENSOR.DIPins[0];
            cbDI1.Checked = DWSensorEmulator.SENSOR.DIPins[1];
            cbDI2.Checked = DWSensorEmulator.SENSOR.DIPins[2];
            cbDI3.Checked = DWSensorEmulator.SENSOR.DIPins[3];
            cbDI4.Checked = DWSensorEmulator.SENSOR.DIPins[4];

            // Set only after the checkboxes are filled, because assigning Checked can fire
            // CheckedChanged; setting it earlier would resave and re-raise an input event for each
            // restored pin.
            mInitComplete = true;

        }

        public System.Windows.Forms.Control GetControl() { return this; }
        public string DispName { get { return mName; } }

        /// <summary>
        /// Runs from construction, even before Init; output states are polled here because SetPin
        /// raises no event.
        /// </summary>
        private void timerValidateDO_Tick(object sender, EventArgs e)
        {
            if (DWSensorEmulator.SENSOR != null)
            {
                cbDO0.Checked = DWSensorEmulator.SENSOR.GetDOPinToShowOnEmulator(0);
                cbDO1.Checked = DWSensorEmulator.SENSOR.GetDOPinToShowOnEmulator(1);
                cbDO2.Checked = DWSensorEmulator.SENSOR.GetDOPinToShowOnEmulator(2);
                cbDO3.Checked = DWSensorEmulator.SENSOR.GetDOPinToShowOnEmulator(3);
                cbDO4.Checked = DWSensorEmulator.SENSOR.GetDOPinToShowOnEmulator(4);
            }
        }

        public List<int> GetLicID()
        {
            return new List<int>();
        }

        private void cbDI1_CheckedChanged(object sender, EventArgs e)
        {
            // Ignores changes made while Init restores saved states.
            if (DWSensorEmulator.SENSOR != null && mInitComplete)
            {
                DWSensorEmulator.SENSOR.EmulateDIPin(1, cbDI1.Checked);
            }
        }

        private void cbDI2_CheckedChanged(object sender, EventArgs e)
        {
            if (DWSensorEmulator.SENSOR != null && mInitComplete)
            {
                DWSensorEmulator.SENSOR.EmulateDIPin(2, cbDI2.Checked);
            }
        }

        private void cbDI3_CheckedChanged(object sender, EventArgs e)
        {
            if (DWSensorEmulator.SENSOR != null && mInitComplete)
            {
                DWSensorEmulator.SENSOR.EmulateDIPin(3, cbDI3.Checked);
            }
        }

        private void cbDI4_CheckedChanged(object sender, EventArgs e)
        {
            if (DWSensorEmulator.SENSOR != null && mInitComplete)
            {
                DWSensorEmulator.SENSOR.EmulateDIPin(4, cbDI4.Checked);
            }
        }

        private void cbDI0_CheckedChanged(object sender, EventArgs e)
        {
            if (DWSensorEmulator.SENSOR != null && mInitComplete)
            {
                DWSensorEmulator.SENSOR.EmulateDIPin(0, cbDI0.Checked);
            }
        }

        private void label1_Click(object sender, EventArgs e)
        {

        }
    }
}
