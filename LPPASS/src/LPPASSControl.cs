/*
 * Runs a barrier gate from plate reads and digital inputs. Start subscribes to the sensor's input
 * changes and to the configured entrance and exit cameras. Each plate read moves to a background
 * task that applies a per-plate cool-down, looks up an access record through the master's client,
 * opens the gate and tags the journal record. Gate commands pulse outputs and drive mState, whose
 * timer tasks are guarded by mLock. Log and ShowStatus hand their work to the UI thread, and Init
 * must run before Start.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DWLPRSrv;
using LPPASSLib;
using ObnoRel;

namespace LPPASS
{
    /// <summary>
    /// The barrier module. A plate read by the entrance (direction A) or exit (direction B) camera
    /// opens the gate when a currently valid access record of this module allows that direction; the
    /// gate outputs are pulsed on the sensor, the gate state follows its indicator inputs or timers,
    /// and the journal record of the plate is tagged "[LPP]" with the access record and direction.
    /// </summary>
    public partial class LPPASSControl : UserControl, IModule
    {
        private IModuleMaster mMaster;
        private string mModuleID = "";
        private LPConfiguration mConfig = new LPConfiguration();
        private ISensor mSensor;
        private List<ICamera> mCameras = new List<ICamera>();
        /// <summary>
        /// Read on camera, sensor and timer threads, hence volatile; Stop clears it before
        /// cancelling tasks so a callback already under way sees it and does nothing.
        /// </summary>
        private volatile bool mIsRunning = false;
        private LPPASSControlState mState = LPPASSControlState.UNDEFINED;
        private LPScheduledTask mStateTask;
        private LPScheduledTask mAutoCloseTask;
        /// <summary>
        /// Guards mState, mStateTask and mAutoCloseTask; the cool-down map is locked on itself
        /// instead.
        /// </summary>
        private readonly object mLock = new object();
        // Plate number -> when it was last handled, for the cool-down.
        private Dictionary<string, DateTime> mLastPlates = new Dictionary<string, DateTime>();
        private LPAccessForm mAccessForm;

        public LPPASSControl()
        {
            InitializeComponent();
        }

        public void Init(IModuleMaster master, string moduleID)
        {
            mMaster = master;
            mModuleID = moduleID;
            // The configuration is loaded before Start because Start reads pins, cameras and
            // timers from it.
            mConfig.Load(moduleID);
            ShowStatus();
            if (mConfig.StartAutomatically)
                Start();
        }

        public Control GetControl() { return this; }

        public string DispName
        {
            // An empty configured name falls back to a fixed prefix followed by the module ID.
            get { return mConfig.Name.Length > 0 ? mConfig.Name : "DorraDor Barrier " + mModuleID; }
        }

        public List<int> GetLicID()
        {
            return new List<int>();
        }

        public void Start()
        {
            if (mIsRunning)
                return;
            if (!mMaster.CheckLic(this))
            {
                Log("No license. The barrier is not started.");
                return;
            }
            mSensor = mMaster.GetSensor();
            if (mSensor == null)
            {
                Log("No sensor registered. The barrier is not started.");
                return;
            }
            // The outputs rest at the opposite of their signal level.
            SetIdle(mConfig.DO_GateOpen);
            SetIdle(mConfig.DO_GateClose);
            mSensor.DigitalInputStatusChange += sensor_DigitalInputStatusChange;
            foreach (ICamera cam in mMaster.GetCameras())
            {
                // A camera is kept only when its UID matches a configured camera whose direction
                // is enabled; unmatched cameras are never subscribed.
                if (cam != null && (IsEntrance(cam) || IsExit(cam)))
                {
                    cam.PlateRecognized += cam_PlateRecognized;
                    mCameras.Add(cam);
                }
            }
            mIsRunning = true;
            Log("Started.");
            // The opened indicator is checked first, so if both indicators read active the state
            // starts as GATE_OPEN; with neither active (or both disabled) it is UNDEFINED.
            SetState(IsActive(mConfig.GateOpenedSensor) ? LPPASSControlState.GATE_OPEN : IsActive(mConfig.GateClosedSensor) ? LPPASSControlState.GATE_CLOSE : LPPASSControlState.UNDEFINED, LPPASSControlDirection.NONE);
        }

        public void Stop()
        {
            if (!mIsRunning)
                return;
            mMaster.CheckLic(this);
            mIsRunning = false;
            mSensor.DigitalInputStatusChange -= sensor_DigitalInputStatusChange;
            foreach (ICamera cam in mCameras)
                cam.PlateRecognized -= cam_PlateRecognized;
            // Subscriptions are undone on the exact list built in Start, so cameras the master
            // adds later are not touched.
            mCameras.Clear();
            lock (mLock)
            {
                // Pending pulse-reset tasks are not stored and so not cancelled, which lets an
                // output pulse already started still return to idle.
                CancelTask(ref mStateTask);
                CancelTask(ref mAutoCloseTask);
            }
            Log("Stopped.");
            ShowStatus();
        }

        private bool IsEntrance(ICamera cam)
        {
            return mConfig.OpenOnCameraDirA && cam.GetUID() == mConfig.EntranceCameraGUID;
        }

        private bool IsExit(ICamera cam)
        {
            return mConfig.OpenOnCameraDirB && cam.GetUID() == mConfig.ExitCameraGUID;
        }

        private bool IsActive(LPPinAssign input)
        {
            // Active means enabled and the pin currently reads the configured signal level; a
            // disabled input is never active.
            return input.IsEnabled && mSensor.GetPin(mConfig.SensorDeviceID, input.Pin) == input.IsSignalTypeOn;
        }

        private void SetIdle(LPPinAssign output)
        {
            if (output.IsEnabled)
                mSensor.SetPin(mConfig.SensorDeviceID, output.Pin, !output.IsSignalTypeOn);
        }

        private static void CancelTask(ref LPScheduledTask task)
        {
            if (task != null)
                task.Cancel();
            // The field is cleared through ref so later ForState checks see no task.
            task = null;
        }

        #region plates

        private void cam_PlateRecognized(object sender, LicensePlate plate, Image frameImage, Image plateImage)
        {
            // The access list is asked off the camera thread.
            new LPTask(ProcessPlate, 0, new CameraControlParams((ICamera)sender, plate, frameImage, plateImage)).Run();
        }

        private void ProcessPlate(object param)
        {
            CameraControlParams read = (CameraControlParams)param;
            // Only entrance or exit cameras are subscribed, so anything not matching the entrance
            // is treated as exit; a camera matching both counts as entrance.
            LPPASSControlDirection direction = IsEntrance(read.Camera) ? LPPASSControlDirection.ENTRANCE : LPPASSControlDirection.EXIT;
            string number = read.Plate.LicensePlateNumber;
            lock (mLastPlates)
            {
                DateTime last;
                // With a 10 s cool-down, reads at 0 s and 6 s leave the second ignored; because an
                // ignored read does not refresh the time, a read at 11 s passes.
                if (mLastPlates.TryGetValue(number, out last) && (DateTime.Now - last).TotalSeconds < mConfig.LicensePlateColdDownTimeInSecs)
                {
                    Log(number + ": repeated, ignored.");
                    return;
                }
                // The time is stored before the access check, so denied reads are also held back
                // for the cool-down.
                mLastPlates[number] = DateTime.Now;
            }
            AccessRecord access = FindAccess(number, direction);
            if (access == null)
            {
                Log(number + ": no access (" + direction + ").");
                return;
            }
            Log(number + ": access of " + access.DriverName + " (" + direction + ").");
            // The gate opens before tagging, so the wait for the journal record ID does not delay
            // it.
            ExecuteCommand(LPPASSControlCommand.GATE_OPEN, direction);
            TagRecord(read.Plate, access, direction);
        }

        /// <summary>
        /// The first currently valid access record of this module (or of all modules) for the plate
        /// that allows the direction, or null.
        /// </summary>
        private AccessRecord FindAccess(string number, LPPASSControlDirection direction)
        {
            AccessRecordFilter filter = new AccessRecordFilter();
            filter.Number = number;
            filter.UnitID = mModuleID;
            filter.ReturnCurrentlyValidRecords = true;
            try
            {
                // Records come back in the client's order; the first whose direction is allowed
                // wins. A lookup failure is logged and counted as no access.
                foreach (AccessRecord record in mMaster.GetClient().GetAccessRecords(filter))
                {
                    LPAccessEntry entry = new LPAccessEntry(record);
                    if (direction == LPPASSControlDirection.ENTRANCE ? entry.IsEntranceAllowed() : entry.IsExitAllowed())
                        return record;
                }
            }
            catch (Exception ex)
            {
                Log(number + ": " + ex.Message);
            }
            return null;
        }

        private void TagRecord(LicensePlate plate, AccessRecord access, LPPASSControlDirection direction)
        {
            plate.Comments = "[LPP]" + access.DriverName;
            // AccessDirection stores the enum value of the direction used.
            plate.AccessID = (int)access.ID;
            plate.AccessDirection = (int)direction;
            // The camera creates the journal record after raising the plate, and the record's ID
            // comes back in the plate.
            for (int i = 0; i < 300 && plate.ID <= 0; i++)
                Thread.Sleep(10);
            // The wait above allows up to 300 × 10 ms = 3 s for the ID; it blocks only this task's
            // thread. A missing ID or a failed update leaves the record untagged and is logged.
            if (plate.ID <= 0 || !mMaster.GetClient().UpdateRecord(plate))
                Log(plate.LicensePlateNumber + ": the journal record is not tagged.");
        }

        #endregion

        #region gate

        /// <summary>
        /// Pulses the gate output of the command, if the protection sensor allows, and moves the gate
        /// state: to its end state at once when neither an indicator nor a timer reports it.
        /// </summary>
        private void ExecuteCommand(LPPASSControlCommand command, LPPASSControlDirection direction)
        {
            bool open = command == LPPASSControlCommand.GATE_OPEN;
            // An enabled protection sensor must read active for any command to act; a disabled one
            // never blocks.
            if (mConfig.ProtectionSensor.IsEnabled && !IsActive(mConfig.ProtectionSensor))
            {
                Log("Protection sensor: the gate is not " + (open ? "opened." : "closed."));
                return;
            }
            Log((open ? "Open" : "Close") + " gate (" + direction + ").");
            LPPinAssign output = open ? mConfig.DO_GateOpen : mConfig.DO_GateClose;
            if (output.IsEnabled)
            {
                // Device, pin and level are copied to locals so the reset delegate uses this
                // call's values even if the configuration changes later; it restores the idle
                // level to end the pulse.
                int device = mConfig.SensorDeviceID, pin = output.Pin;
                bool level = output.IsSignalTypeOn;
                mSensor.SetPin(device, pin, level);
                new LPTask(delegate { mSensor.SetPin(device, pin, !level); }, output.SignalLen, null).Run();
            }
            LPPASSControlState moving = open ? LPPASSControlState.GATE_OPENING : LPPASSControlState.GATE_CLOSING;
            lock (mLock)
            {
                SetState(moving, direction);
                // A new command replaces any pending movement timer, so an open interrupted by a
                // close never completes as GATE_OPEN.
                CancelTask(ref mStateTask);
                if (open ? mConfig.EnableGateOpenedOnTimer : mConfig.EnableGateClosedOnTimer)
                {
                    mStateTask = new LPScheduledTask(StateTimerElapsed, open ? mConfig.GateOpenedTimerMs : mConfig.GateClosedTimerMs, new BarrierControlParams(direction), moving);
                    mStateTask.Run();
                }
                else if (!(open ? mConfig.GateOpenedSensor : mConfig.GateClosedSensor).IsEnabled)
                {
                    SetState(open ? LPPASSControlState.GATE_OPEN : LPPASSControlState.GATE_CLOSE, direction);
                }
            }
        }

        private void StateTimerElapsed(object param)
        {
            lock (mLock)
            {
                // The timer ends only the movement it was started for.
                if (mIsRunning && mStateTask != null && mState == mStateTask.ForState)
                    SetState(mState == LPPASSControlState.GATE_OPENING ? LPPASSControlState.GATE_OPEN : LPPASSControlState.GATE_CLOSE, ((BarrierControlParams)param).Direction);
            }
        }

        /// <summary>
        /// An open gate closes after the auto-close time, unless its state changes before.
        /// </summary>
        private void SetState(LPPASSControlState state, LPPASSControlDirection direction)
        {
            lock (mLock)
            {
                mState = state;
                // Every state change, including a repeated GATE_OPEN from an indicator, cancels
                // and restarts the auto-close countdown.
                CancelTask(ref mAutoCloseTask);
                if (state == LPPASSControlState.GATE_OPEN && mConfig.EnableGateAutocloseTimer)
                {
                    mAutoCloseTask = new LPScheduledTask(AutoClose, mConfig.GateAutocloseTimerMs, new BarrierControlParams(direction), state);
                    mAutoCloseTask.Run();
                }
            }
            ShowStatus();
        }

        private void AutoClose(object param)
        {
            lock (mLock)
            {
                // ExecuteCommand locks mLock again on this thread, which the reentrant C# lock
                // allows.
                if (mIsRunning && mAutoCloseTask != null && mState == mAutoCloseTask.ForState)
                {
                    Log("Auto-close.");
                    ExecuteCommand(LPPASSControlCommand.GATE_CLOSE, ((BarrierControlParams)param).Direction);
                }
            }
        }

        private void sensor_DigitalInputStatusChange(object sender, int deviceID, int pin, bool status)
        {
            // Inputs of other devices, and any input while stopped, are ignored.
            if (!mIsRunning || deviceID != mConfig.SensorDeviceID)
                return;
            // The checks are independent, so a pin assigned to several roles triggers each of them
            // in this order.
            if (IsInput(mConfig.GateOpenedSensor, pin, status))
                SetState(LPPASSControlState.GATE_OPEN, LPPASSControlDirection.NONE);
            if (IsInput(mConfig.GateClosedSensor, pin, status))
                SetState(LPPASSControlState.GATE_CLOSE, LPPASSControlDirection.NONE);
            if (IsInput(mConfig.PinOpenOnSensorDirA, pin, status))
                ExecuteCommand(LPPASSControlCommand.GATE_OPEN, LPPASSControlDirection.ENTRANCE);
            if (IsInput(mConfig.PinOpenOnSensorDirB, pin, status))
                ExecuteCommand(LPPASSControlCommand.GATE_OPEN, LPPASSControlDirection.EXIT);
            if (IsInput(mConfig.PinCloseOnSensorDirA, pin, status))
                ExecuteCommand(LPPASSControlCommand.GATE_CLOSE, LPPASSControlDirection.ENTRANCE);
            if (IsInput(mConfig.PinCloseOnSensorDirB, pin, status))
                ExecuteCommand(LPPASSControlCommand.GATE_CLOSE, LPPASSControlDirection.EXIT);
        }

        private static bool IsInput(LPPinAssign input, int pin, bool status)
        {
            // Matches only a change to the configured signal level, so releasing a pin does
            // nothing.
            return input.IsEnabled && input.Pin == pin && input.IsSignalTypeOn == status;
        }

        #endregion

        #region panel

        private void Log(string messageToLog)
        {
            if (InvokeRequired)
            {
                // BeginInvoke does not wait for the UI thread, so workers holding mLock are not
                // blocked by it.
                BeginInvoke(new LPPASSLogMessageDelegate(Log), messageToLog);
                return;
            }
            lbLog.Items.Insert(0, DateTime.Now.ToString("HH:mm:ss  ") + messageToLog);
            // Newest lines are on top; the 1001st entry, the oldest, is dropped, keeping at most
            // 1000.
            if (lbLog.Items.Count > 1000)
                lbLog.Items.RemoveAt(1000);
        }

        private void ShowStatus()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new LPPASSUpdateStatusDelegate(ShowStatus));
                return;
            }
            // The label shows the enum name of mState while running.
            labelState.Text = mIsRunning ? "Gate: " + mState : "Stopped";
            btnStartStop.Text = mIsRunning ? "Stop" : "Start";
        }

        private void btnStartStop_Click(object sender, EventArgs e)
        {
            if (mIsRunning)
                Stop();
            else
                Start();
        }

        /// <summary>
        /// The form edits a copy; on OK the copy is kept and saved, and a running barrier restarts
        /// with it.
        /// </summary>
        private void btnSettings_Click(object sender, EventArgs e)
        {
            LPConfiguration copy = new LPConfiguration();
            copy.CopyFrom(mConfig);
            using (LPConfigrationForm form = new LPConfigrationForm(copy, mMaster.GetCameras(), mMaster.GetSensor()))
            {
                if (form.ShowDialog(this) != DialogResult.OK)
                    return;
            }
            bool wasRunning = mIsRunning;
            // Stopping before copying keeps handlers from reading a half-changed configuration;
            // Start then subscribes cameras and inputs anew from the new settings.
            Stop();
            mConfig.CopyFrom(copy);
            try
            {
                mConfig.Save(mModuleID);
                Log("Settings saved.");
            }
            catch (Exception ex)
            {
                Log("Settings not saved: " + ex.Message);
            }
            // The new settings stay in use and the barrier restarts even when saving fails.
            if (wasRunning)
                Start();
        }

        private void btnAccessTable_Click(object sender, EventArgs e)
        {
            // A visible form is brought to front instead of opening a second one; a closed form is
            // replaced.
            if (mAccessForm != null && mAccessForm.Visible)
            {
                mAccessForm.Activate();
                return;
            }
            mAccessForm = new LPAccessForm();
            mAccessForm.LPControl.Init(mMaster.GetClient(), mModuleID);
            mAccessForm.Show(this);
        }

        #endregion
    }
}
