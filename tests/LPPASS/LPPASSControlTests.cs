/*
 * Tests the barrier control on a shown form. Each test saves a configuration under a fresh module
 * name and stores access entries through its own client. It then calls Init with a master whose
 * cameras raise PlateRecognized and write journal records, and whose sensor is the emulator.
 * Results are read from the emulator's output pins, the control's lbLog list and labelState text,
 * and the server's journal and access records. Waiting goes through WaitFor, which pumps window
 * messages while polling, because the control's handlers and timers run on this same thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DWLPRSrv;
using DWSensorEmulator;
using LPPASS;
using LPPASSLib;
using ObnoRel;
using Tests.BrabeBex;
using Xunit;

namespace Tests.LPPASS
{
    /// <summary>
    /// The barrier module on a shown form, with a master of the test's own: two cameras that raise
    /// PlateRecognized and then create the journal record as the LPR server's cameras do, the sensor
    /// emulator as its sensor and a data server. Open gate is output 1, close gate output 2.
    /// </summary>
    public class LPPASSControlTests : IClassFixture<DataServerFixture>, IDisposable
    {
        class TestCamera : ICamera
        {
            /// <summary>
            /// A fresh GUID per camera gives the two cameras distinct UIDs, which Start writes into
            /// the configuration as the entrance and exit camera.
            /// </summary>
            readonly string uid = Guid.NewGuid().ToString();
            public string GetName() { return "Camera " + uid; }
            public string GetUID() { return uid; }
            public bool LPREnabled { get { return true; } }
            public Control GetMainControl() { return null; }
            public Control GetVideoControl() { return null; }
            public void AddRecordForUpdate(LicensePlate plate) { }
            public event FrameReceivedBitmapHandler FrameReceivedBitmap;
            public event FrameReceivedBufferHandler FrameReceivedBuffer;
            public event PlateRecognizedHandler PlateRecognized;
            public void ClearCache() { }

            /// <summary>
            /// PlateRecognized is raised before CreateRecord, so handlers run before the journal
            /// record exists. Anything the barrier later writes to that record arrives afterwards,
            /// which is why tests poll the journal with WaitFor. The plate is stamped with this
            /// camera's UID and the current time.
            /// </summary>
            public LicensePlate Read(string number, DataServerClient client)
            {
                LicensePlate plate = new LicensePlate();
                plate.LicensePlateNumber = number;
                plate.RegDateTime = DateTime.Now;
                plate.CameraUID = uid;
                // Null when nothing has subscribed; the record is then still created.
                if (PlateRecognized != null)
                    PlateRecognized(this, plate, new Bitmap(8, 8), null);
                Assert.True(client.CreateRecord(plate));
                return plate;
            }
        }

        /// <summary>
        /// The public fields let a test switch the licence off before Start and count how often the
        /// module asks for it.
        /// </summary>
        class TestMaster : IModuleMaster
        {
            public List<ICamera> Cameras = new List<ICamera> { new TestCamera(), new TestCamera() };
            public DataServerClient Client;
            public ISensor Sensor = new DWSensorEmulator.DWSensorEmulator();
            public bool Licensed = true;
            /// <summary>
            /// Each CheckLic call adds one. A started module shows 1 after Init and 2 after the
            /// barrier is disposed.
            /// </summary>
            public int LicenceChecks;
            public List<ICamera> GetCameras() { return Cameras; }
            public DataServerClient GetClient() { return Client; }
            public ISensor GetSensor() { return Sensor; }
            public string GetConfigFolder() { return ""; }
            public bool CheckLic(IModule sender) { LicenceChecks++; return Licensed; }
            public void FireServerEvent(int eventID, byte[] param) { }
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own temporary profile
        /// folder and module name.
        /// </summary>
        readonly string userFolder = Path.Combine(Path.GetTempPath(), "lppass-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The first 8 hex digits of a GUID. They serve as the settings file's module name and as
        /// UnitID on stored entries, so entries of other tests are not matched.
        /// </summary>
        readonly string module = Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// A connection of the test's own, kept apart from the master's, for storing entries and
        /// reading journal and access records.
        /// </summary>
        readonly DataServerClient client;
        readonly TestMaster master = new TestMaster();
        readonly Form form = new Form();
        readonly LPPASSControl barrier = new LPPASSControl();

        /// <summary>
        /// Index 0 and 1 of the master's list, which Start wires as the entrance and exit camera.
        /// </summary>
        TestCamera Entrance { get { return (TestCamera)master.Cameras[0]; } }
        TestCamera Exit { get { return (TestCamera)master.Cameras[1]; } }
        DWSensorEmulator.DWSensorEmulator Sensor { get { return (DWSensorEmulator.DWSensorEmulator)master.Sensor; } }

        public LPPASSControlTests(DataServerFixture server)
        {
            // The DorraDor folder must exist before anything saves into it; one test deletes it
            // again to check that Save creates it.
            Directory.CreateDirectory(Path.Combine(userFolder, "DorraDor"));
            // USERPROFILE is process-wide, so the settings and the emulator's file of this test
            // land under its own temporary folder.
            Environment.SetEnvironmentVariable("USERPROFILE", userFolder);
            client = server.Connect();
            master.Client = server.Connect();
            form.Controls.Add(barrier);
            // Showing the form creates the control's window handles, which its UI work and timers
            // need.
            form.Show();
        }

        public void Dispose()
        {
            // A pulse still running would write the emulator's file into the folder deleted here;
            // the emulator saves it just after the output drops, so a delete that meets that save
            // is tried again.
            WaitFor(() => !Output(1) && !Output(2));
            // Disposing the form also disposes the barrier as a child control, while both clients
            // are still connected.
            form.Dispose();
            client.Disconnect();
            master.Client.Disconnect();
            // Up to 20 IOExceptions are caught with a 50 ms pause each, about a second in all; the
            // 21st fails the filter and propagates.
            for (int i = 0; ; i++)
            {
                try
                {
                    Directory.Delete(userFolder, true);
                    break;
                }
                catch (IOException) when (i < 20)
                {
                    Thread.Sleep(50);
                }
            }
        }

        /// <summary>
        /// Saves the module's settings (both cameras open, 400 ms outputs, starting by itself),
        /// changed by the test, and initialises the module with the master.
        /// </summary>
        void Start(Action<LPConfiguration> change)
        {
            LPConfiguration config = new LPConfiguration();
            config.EntranceCameraGUID = Entrance.GetUID();
            config.OpenOnCameraDirA = true;
            config.ExitCameraGUID = Exit.GetUID();
            config.OpenOnCameraDirB = true;
            config.DO_GateOpen = new LPPinAssign { IsEnabled = true, Pin = 1, SignalLen = 400 };
            config.DO_GateClose = new LPPinAssign { IsEnabled = true, Pin = 2, SignalLen = 400 };
            config.StartAutomatically = true;
            // The change runs after the defaults so a test can override any of them, and before
            // Save so the saved file carries it.
            change(config);
            config.Save(module);
            // A successful Init shows exactly one licence check in the tests that assert it.
            barrier.Init(master, module);
        }

        /// <summary>
        /// The entry is valid from validFromDays to validToDays around now. The defaults −1 and +1
        /// make it valid today, and −2 and −1 make it expired since yesterday.
        /// </summary>
        void Store(string plate, LPAccessEntryRule rule, int validFromDays = -1, int validToDays = 1)
        {
            LPAccessEntry entry = new LPAccessEntry();
            entry.DBRecord.LicensePlateNumber = plate;
            entry.DBRecord.DriverName = "Driver " + plate;
            entry.DBRecord.UnitID = module;
            entry.DBRecord.ValidFrom = DateTime.Now.AddDays(validFromDays);
            entry.DBRecord.ValidTo = DateTime.Now.AddDays(validToDays);
            entry.Rule = rule;
            entry.Save(client);
        }

        static LPAccessEntryRule Both()
        {
            return new LPAccessEntryRule { AllowEntrance = true, AllowExit = true };
        }

        /// <summary>
        /// The condition is polled about every 5 ms, with DoEvents between polls so queued messages
        /// and WinForms timers run on this thread. After timeoutMs (5000 by default) the method
        /// returns false instead of throwing, and callers assert on the result.
        /// </summary>
        static bool WaitFor(Func<bool> condition, int timeoutMs = 5000)
        {
            DateTime until = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                if (DateTime.Now > until)
                    return false;
                Application.DoEvents();
                Thread.Sleep(5);
            }
            return true;
        }

        bool Logged(string text)
        {
            // lbLog is searched in all nested controls, and any line containing the text counts as
            // a match.
            return ((ListBox)barrier.Controls.Find("lbLog", true)[0]).Items.Cast<string>().Any(line => line.Contains(text));
        }

        string State
        {
            get { return barrier.Controls.Find("labelState", true)[0].Text; }
        }

        bool Output(int pin)
        {
            // Reads the emulator's displayed state of the digital output pin.
            return Sensor.GetDOPinToShowOnEmulator(pin);
        }

        /// <summary>
        /// Waits for the output's pulse and returns how long it was high.
        /// </summary>
        TimeSpan Pulse(int pin)
        {
            Assert.True(WaitFor(() => Output(pin)), "no pulse on output " + pin);
            // The time runs from the first poll that sees the output high to the first that sees
            // it low. Polling and DoEvents add some delay, so a 400 ms signal is checked against a
            // wide range.
            DateTime high = DateTime.Now;
            Assert.True(WaitFor(() => !Output(pin)));
            return DateTime.Now - high;
        }

        LicensePlate Journal(string number)
        {
            LicensePlateFilter filter = new LicensePlateFilter();
            filter.PlateNumber = number;
            // Assert.Single fails on zero or several matches, so each check relies on a single
            // journal record for that plate.
            return Assert.Single(client.GetRecords(filter));
        }

        [Fact]
        public void AnAllowedPlateOpensTheGateForItsSignalLengthAndItsRecordIsTagged()
        {
            Store("LP100", Both());
            Start(config => { });
            // Init asked for the licence once.
            Assert.Equal(1, master.LicenceChecks);

            Entrance.Read("LP100", client);
            // The 400 ms open signal is accepted between 300 and 3000 ms, and the close output was
            // not pulsed.
            Assert.InRange(Pulse(1).TotalMilliseconds, 300, 3000);
            Assert.False(Output(2));
            Assert.Equal("Gate: GATE_OPEN", State);

            // Exactly one access record exists for the plate; its ID must end up in the journal
            // record's AccessID.
            AccessRecord access = Assert.Single(client.GetAccessRecords(new AccessRecordFilter { Number = "LP100" }));
            // Read has already created the record, so Journal does not fail here; only the
            // barrier's tag, "[LPP]" followed by the driver name, is waited for.
            Assert.True(WaitFor(() => Journal("LP100").Comments == "[LPP]Driver LP100"));
            Assert.Equal((int)access.ID, Journal("LP100").AccessID);
            Assert.Equal(1, Journal("LP100").AccessDirection);   // entrance

            barrier.Dispose();
            // Disposing the barrier makes a second licence check.
            Assert.Equal(2, master.LicenceChecks);
        }

        [Fact]
        public void APlateWithoutAccessOrOutsideItsRulesDoesNotOpenTheGate()
        {
            // LP201's time window starts an hour from now, LP202 expired yesterday, LP203 may only
            // enter, and LP200 is never stored.
            Store("LP201", new LPAccessEntryRule { AllowEntrance = true, AllowExit = true, AdvancedRuleEnabled = true, UseTimeDiapason = true, TimeDiapasonFrom = DateTime.Now.AddHours(1), TimeDiapasonTo = DateTime.Now.AddHours(2) });
            Store("LP202", Both(), -2, -1);
            Store("LP203", new LPAccessEntryRule { AllowEntrance = true });
            Start(config => { });

            Entrance.Read("LP200", client);
            Entrance.Read("LP201", client);
            Entrance.Read("LP202", client);
            // LP203 is read on the exit camera, which its entrance-only rule refuses.
            Exit.Read("LP203", client);
            Assert.True(WaitFor(() => Logged("LP200: no access") && Logged("LP201: no access") && Logged("LP202: no access") && Logged("LP203: no access (EXIT)")));
            Assert.False(Output(1));
            // The refused plate still has a journal record, with null or empty comments, since the
            // barrier did not tag it.
            Assert.True(WaitFor(() => Journal("LP203").ID > 0));
            Assert.Equal("", Journal("LP203").Comments ?? "");
        }

        [Fact]
        public void ARepeatedPlateWithinTheCoolDownIsIgnored()
        {
            Store("LP300", Both());
            // With a 20 s cool-down, the same plate read again on the other camera within it must
            // be ignored.
            Start(config => config.LicensePlateColdDownTimeInSecs = 20);

            Entrance.Read("LP300", client);
            // Waiting for the first pulse to end ensures the later output check does not see it.
            Pulse(1);
            Exit.Read("LP300", client);
            Assert.True(WaitFor(() => Logged("LP300: repeated, ignored.")));
            Assert.False(Output(1));
        }

        [Fact]
        public void TheGateMovesOnlyWhileTheProtectionSensorIsInItsState()
        {
            Store("LP400", Both());
            Store("LP401", Both());
            // Input 3 is the protection sensor with IsSignalTypeOn false: driving it high blocks
            // opening and driving it low allows it.
            Start(config => config.ProtectionSensor = new LPPinAssign { IsEnabled = true, Pin = 3, IsSignalTypeOn = false });

            Sensor.EmulateDIPin(3, true);
            Entrance.Read("LP400", client);
            Assert.True(WaitFor(() => Logged("Protection sensor: the gate is not opened.")));
            Assert.False(Output(1));

            Sensor.EmulateDIPin(3, false);
            Entrance.Read("LP401", client);
            Pulse(1);
        }

        [Fact]
        public void TheGateOpenedOnAnInputIsOpenAtItsIndicatorAndClosesAfterTheAutoCloseTime()
        {
            // Input 0 opens the gate in direction B, input 4 reports the gate open, and the
            // auto-close time is 500 ms.
            Start(config =>
            {
                config.PinOpenOnSensorDirB = new LPPinAssign { IsEnabled = true, Pin = 0 };
                config.GateOpenedSensor = new LPPinAssign { IsEnabled = true, Pin = 4 };
                config.EnableGateAutocloseTimer = true;
                config.GateAutocloseTimerMs = 500;
            });

            Sensor.EmulateDIPin(0, true);
            Pulse(1);
            Assert.Equal("Gate: GATE_OPENING", State);
            // Sleeping 700 ms, longer than the auto-close time, without the open indicator must
            // not pulse the close output, so the timer does not start from the open pulse.
            Thread.Sleep(700);
            Assert.False(Output(2));

            Sensor.EmulateDIPin(4, true);
            DateTime open = DateTime.Now;
            Assert.True(WaitFor(() => Output(2)));
            // The close pulse comes 450 to 3000 ms after input 4 is set, in line with the 500 ms
            // auto-close time.
            Assert.InRange((DateTime.Now - open).TotalMilliseconds, 450, 3000);
            Assert.True(WaitFor(() => State == "Gate: GATE_CLOSE"));
        }

        [Fact]
        public void WithoutTheLicenceTheBarrierDoesNotStart()
        {
            Store("LP500", Both());
            master.Licensed = false;
            Start(config => { });

            // Without the licence, Init still asks once, leaves the state "Stopped" and logs "No
            // license".
            Assert.Equal(1, master.LicenceChecks);
            Assert.Equal("Stopped", State);
            Assert.True(Logged("No license"));
            Entrance.Read("LP500", client);
            Thread.Sleep(300);
            Assert.False(Output(1));
        }

        [Fact]
        public void TheSettingsFormEditsACopyThatIsKeptAndSavedOnOkOnly()
        {
            // The starting name "Gate" is what a discarded edit must leave in place.
            Start(config => { config.Name = "Gate"; config.StartAutomatically = false; });
            Button settings = (Button)barrier.Controls.Find("btnSettings", true)[0];

            // btnExit closes the dialog without applying the typed name.
            EditSettings(settings, "North", "btnExit");
            Assert.Equal("Gate", barrier.DispName);

            // btnSaveConfig applies the edit and writes it to the module's settings file,
            // including the second camera as the entrance camera.
            EditSettings(settings, "North", "btnSaveConfig");
            Assert.Equal("North", barrier.DispName);
            LPConfiguration saved = new LPConfiguration();
            saved.Load(module);
            Assert.Equal("North", saved.Name);
            Assert.Equal(Exit.GetUID(), saved.EntranceCameraGUID);
        }

        [Fact]
        public void TheSettingsAreWrittenWholeIntoAMissingFolderAndOverALongerFileWhoseBackupFails()
        {
            string folder = Path.Combine(userFolder, "DorraDor");
            // Directory.Delete without recursion only works because nothing has been saved into
            // the folder yet in this test.
            Directory.Delete(folder);
            new LPConfiguration { Name = "The north gate of the yard" }.Save(module);
            // A folder in the backup's place: the copy to it fails, so the file is not deleted first.
            Directory.CreateDirectory(Path.Combine(folder, "LPPASS" + module + ".xml.bak", "LPPASS" + module + ".xml"));
            // "North" is shorter than the first name, so reading back exactly "North" shows the
            // file was rewritten whole, with no tail of the longer content left behind.
            new LPConfiguration { Name = "North" }.Save(module);

            LPConfiguration saved = new LPConfiguration();
            saved.Load(module);
            Assert.Equal("North", saved.Name);
        }

        [Fact]
        public void APinBoxWithoutItsPinTakesEnableAndLevel()
        {
            // The pin box gets no pin assigned, and the test passes if ticking enable and both
            // level buttons throws nothing.
            LPPinConfigControl pin = new LPPinConfigControl();
            ((CheckBox)pin.Controls.Find("cbEnable", true)[0]).Checked = true;
            ((RadioButton)pin.Controls.Find("rbLow", true)[0]).Checked = true;
            ((RadioButton)pin.Controls.Find("rbHigh", true)[0]).Checked = true;
            pin.Dispose();
        }

        /// <summary>
        /// Clicks the settings button; in the form, types the name, picks the second camera as the
        /// entrance camera and clicks the button named.
        /// </summary>
        void EditSettings(Button settings, string name, string button)
        {
            // The settings click returns only once the dialog closes, so the dialog is driven from
            // WinForms timer ticks. These run inside the dialog's message loop on this thread.
            bool sawBoth = false;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                LPConfigrationForm dialog = Application.OpenForms.OfType<LPConfigrationForm>().FirstOrDefault();
                // Ticks before the dialog opens do nothing.
                if (dialog == null)
                    return;
                // Stopping first keeps further ticks from driving the dialog again while the
                // button click is still running.
                timer.Stop();
                ComboBox cameras = (ComboBox)dialog.Controls.Find("cbEntranceCameras", true)[0];
                // The check needs both cameras listed and the emulator shown as the sensor module;
                // it is asserted only after the dialog has closed.
                sawBoth = cameras.Items.Count == 2 && dialog.Controls.Find("tbSensorModule", true)[0].Text == "DorraDor Sensor Emulator";
                // Index 1 is the second camera in the master's list, the exit camera, as the
                // saved-settings check expects.
                cameras.SelectedIndex = 1;
                dialog.Controls.Find("tbName", true)[0].Text = name;
                ((Button)dialog.Controls.Find(button, true)[0]).PerformClick();
            };
            timer.Start();
            settings.PerformClick();
            timer.Dispose();
            Assert.True(sawBoth);
        }

        [Fact]
        public void TheAccessTableOpensForTheModule()
        {
            Store("LP700", Both());
            Start(config => { });

            ((Button)barrier.Controls.Find("btnAccessTable", true)[0]).PerformClick();
            // The button opened exactly one access table form.
            LPAccessForm table = Assert.Single(Application.OpenForms.OfType<LPAccessForm>());
            DataGridView grid = (DataGridView)table.Controls.Find("dataGridViewAccessRecs", true)[0];
            // The table shows only this module's single entry.
            Assert.Equal("LP700", (string)Assert.Single(grid.Rows.Cast<DataGridViewRow>()).Cells["colCarNumber"].Value);
            // Disposed here, since the test's Dispose only closes the barrier's form.
            table.Dispose();
        }
    }
}
