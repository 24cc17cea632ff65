/*
 * Exercises the LPR server's main window and its configuration on a temporary user profile. Each
 * test gets a fresh folder under the temp path, set as USERPROFILE, so the configuration in
 * DetectWORKS\ElnoNo.xml and the DorraDor log and settings files are written there, and Dispose
 * deletes them. Most tests first write a configuration through PointAtClosedDataServer. They then
 * start Form1 on its own STA thread through RunMainWindow, which calls a check delegate on the
 * window's UI thread until it succeeds or times out, and then closes the window. The assertions
 * run after that thread has joined, on values the check captured.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using DWLPRSrv;
using ElnoNo;
using LPPASS;
using ObnoRel;
using Tests.BrabeBex;
using Xunit;

namespace Tests.ElnoNo
{
    /// <summary>
    /// The LPR server's main window on a USERPROFILE of its own. The data server it is pointed at is
    /// a closed port of this machine.
    /// </summary>
    public class Form1Tests : IDisposable
    {
        /// <summary>
        /// A unique name per test instance; xUnit creates a new instance of the class for each
        /// test, so tests do not share files.
        /// </summary>
        readonly string userFolder = Path.Combine(Path.GetTempPath(), "elnono-" + Guid.NewGuid().ToString("N"));
        readonly string configFile;

        public Form1Tests()
        {
            Directory.CreateDirectory(userFolder);
            // The variable is process-wide, and the tests expect the configuration, the log and
            // the module settings to land under it.
            Environment.SetEnvironmentVariable("USERPROFILE", userFolder);
            // This exact string is what the tests pass to Form1.LoadConfiguration; each test
            // creates the DetectWORKS folder itself before the first load.
            configFile = userFolder + "\\DetectWORKS\\ElnoNo.xml";
        }

        public void Dispose()
        {
            // The recursive delete also removes the images, logs and emulator settings the test
            // wrote.
            Directory.Delete(userFolder, true);
        }

        [Fact]
        public void FirstRunWritesTheDefaultsAndACameraAddedLoadsBack()
        {
            // Created first so that the first load can write the default file into it, as the next
            // assert checks.
            Directory.CreateDirectory(Path.Combine(userFolder, "DetectWORKS"));
            Configuration first = Form1.LoadConfiguration(configFile);
            Assert.True(File.Exists(Path.Combine(userFolder, "DetectWORKS", "ElnoNo.xml")));
            // Loading a missing file writes the defaults and returns them with bRunFirstTime
            // already cleared.
            Assert.False(first.bRunFirstTime);

            CamProperties camera = new CamProperties();
            camera.Name = "Gate";
            camera.Type = CameraType.NetworkIpCamera;
            camera.IPCamIPAddress = "127.0.0.1";
            first.Cameras.Add(camera);
            // Written back to configFile, from which it was loaded; the reload must round-trip Id,
            // Name, Type and address.
            first.Save(true);

            Configuration loaded = Form1.LoadConfiguration(configFile);
            // Assert.Single fails unless exactly one camera came back, so a camera written twice
            // would fail here as well.
            CamProperties back = Assert.Single(loaded.Cameras);
            Assert.Equal(camera.Id, back.Id);
            Assert.Equal("Gate", back.Name);
            Assert.Equal(CameraType.NetworkIpCamera, back.Type);
            Assert.Equal("127.0.0.1", back.IPCamIPAddress);

            // a configuration saved with the default backup before any file of it exists
            Configuration fresh = new Configuration();
            // The folder exists from the load above, so only the file itself is absent when Save
            // runs.
            fresh.configFile = Path.Combine(userFolder, "DetectWORKS", "Fresh.xml");
            fresh.Save();
            Assert.True(File.Exists(fresh.configFile));
        }

        [Fact]
        public void ADuplicatedCameraHasPresetsAndMotionZonesOfItsOwn()
        {
            CamProperties camera = new CamProperties();
            camera.CamPresets[CamProperties.CAMOPT_PRESET_NIGHT].IrisValue = 3;
            camera.CamPresets[CamProperties.CAMOPT_PRESET_DAY].CustomParametersList.SetValueForKey("wdr", "on");
            camera.MotionZones.Add(new MotionZoneSettings { Rectangle = new Rectangle(10, 10, 50, 40), Sensitivity = 60 });
            // Duplicate must copy deeply. The copy first has to carry the night iris, the day
            // custom parameter and the zone.
            CamProperties copy = camera.Duplicate();
            Assert.Equal(3, copy.CamPresets[CamProperties.CAMOPT_PRESET_NIGHT].IrisValue);
            Assert.Equal(new Rectangle(10, 10, 50, 40), copy.MotionZones[0].Rectangle);

            // Then the copy is changed, and the original must still hold 3, "on" and 60.
            copy.CamPresets[CamProperties.CAMOPT_PRESET_NIGHT].IrisValue = 7;
            copy.CamPresets[CamProperties.CAMOPT_PRESET_DAY].CustomParametersList.SetValueForKey("wdr", "off");
            copy.MotionZones[0].Sensitivity = 90;
            Assert.Equal(3, camera.CamPresets[CamProperties.CAMOPT_PRESET_NIGHT].IrisValue);
            Assert.Equal("on", camera.CamPresets[CamProperties.CAMOPT_PRESET_DAY].CustomParametersList.GetValueForKey("wdr"));
            Assert.Equal(60, camera.MotionZones[0].Sensitivity);
        }

        [Fact]
        public void ACameraAddedIsSavedAndShownAndARemovedOneIsGone()
        {
            // The window starts with a data server port where nothing listens.
            PointAtClosedDataServer();
            CamProperties camera = new CamProperties();
            camera.Name = "Gate";
            camera.Type = CameraType.VideoFile;
            // The folder of three PNG frames serves as the video file source.
            camera.VideoFileName = MakeImages(userFolder);
            // Each flag starts at the value its assert rejects, so a check that never ran, because
            // the run timed out first, fails the test.
            bool shownAfterAdd = false, savedAfterAdd = false, shownAfterRemove = true, savedAfterRemove = true;

            RunMainWindow(form =>
            {
                // Runs on the window's UI thread inside a timer tick. AddCamera must both place a
                // CamControl inside the form and save the camera, which the reload from disk
                // checks.
                form.AddCamera(camera);
                shownAfterAdd = camera.CamControl != null && IsIn(form, camera.CamControl);
                savedAfterAdd = Form1.LoadConfiguration(configFile).Cameras.Any(c => c.Id == camera.Id);
                // Kept before removal, so the same control can be checked afterwards whatever
                // RemoveCamera does to the camera's reference.
                CamControl control = camera.CamControl;
                form.RemoveCamera(camera);
                shownAfterRemove = IsIn(form, control);
                savedAfterRemove = Form1.LoadConfiguration(configFile).Cameras.Any(c => c.Id == camera.Id);
                // Returning true closes the window after this one tick; the 5000 ms limit applies
                // only if no tick succeeds.
                return true;
            }, 5000);

            Assert.True(shownAfterAdd);
            Assert.True(savedAfterAdd);
            Assert.False(shownAfterRemove);
            Assert.False(savedAfterRemove);
        }

        [Fact]
        public void WithoutALicenceACameraOnFramesSaysSoAndReadsNoPlate()
        {
            Configuration config = PointAtClosedDataServer();
            CamProperties camera = new CamProperties();
            camera.Type = CameraType.VideoFile;
            camera.VideoFileName = MakeImages(userFolder);
            config.Cameras.Add(camera);
            // Saved before the window starts, so Form1 loads this camera at startup rather than
            // through AddCamera.
            config.Save(true);
            // The tests expect the application log under DorraDor in the redirected profile.
            string log = Path.Combine(userFolder, "DorraDor", "ElnoNo.log");
            int frames = 0, plates = 0;
            // The handlers are attached only once, on the first tick, after the window has built
            // the camera's CamControl; subscribing again would double the counts.
            bool subscribed = false;

            RunMainWindow(form =>
            {
                if (!subscribed)
                {
                    CamControl cam = Form1.config.Cameras[0].CamControl;
                    // Interlocked keeps the counts correct if the events are raised on other
                    // threads than the tick.
                    cam.FrameReceivedBuffer += (sender, buffer, width, height, stride, bpp, format) => Interlocked.Increment(ref frames);
                    cam.PlateRecognized += (sender, plate, image, plateImage) => Interlocked.Increment(ref plates);
                    subscribed = true;
                }
                // The run ends once more than ten frames arrived and the log holds the no-licence
                // line, within 20 s. Frames must keep flowing while no plate is reported.
                return frames > 10 && File.Exists(log) && File.ReadAllText(log).Contains("No License. The LPR will be disabled.");
            }, 20000);

            Assert.True(frames > 10);
            Assert.Contains("No License. The LPR will be disabled.", File.ReadAllText(log));
            Assert.Equal(0, plates);
        }

        /// <summary>
        /// A module named in the settings is made and initialised with the window as its master,
        /// its control is on the administrator tab, its server events reach the data server's
        /// clients through the window's connection, and the licence it names is refused.
        /// </summary>
        [Fact]
        public void AModuleOfTheSettingsWorksThroughTheWindowAndItsLicenceIsRefused()
        {
            // This server lives only for this test; the window's settings are then changed from
            // the closed port to its port with the operator's log-in.
            using (DataServerFixture server = new DataServerFixture())
            {
                Configuration config = PointAtClosedDataServer();
                config.server_port = server.Port;
                config.server_user = "operator";
                // The configuration holds the hash made by the Password helper, not the clear
                // password.
                config.server_password = Password.GetPasswordHash(DataServerFixture.OperatorPassword);
                ModuleInfo info = new ModuleInfo();
                // The module is named by assembly path and full class name, here the nested
                // LicensedModule of this test assembly, with the id "7" it is to be initialised
                // with.
                info.modulePath = typeof(LicensedModule).Assembly.Location;
                info.className = typeof(LicensedModule).FullName;
                info.moduleID = "7";
                config.Modules.Add(info);
                config.Save(true);
                // A second client of the same server subscribes to event 10; what the module fires
                // through the window has to arrive here.
                DataServerClient listener = server.Connect();
                List<byte[]> heard = new List<byte[]>();
                listener.OnServerEventReceived += (sender, id, param) => heard.Add(param);
                listener.RegisterServerEvents(new List<int> { 10 });
                bool shown = false, licensed = true;

                RunMainWindow(form =>
                {
                    // LicensedModule.Init sets the static fields, so null means the window has not
                    // initialised the module yet. Returning true then closes the window at once
                    // and leaves the asserts below to report it.
                    if (LicensedModule.master == null)
                    {
                        return true;
                    }
                    // The checks and the event are done on one tick only; later ticks just wait
                    // for the listener to hear it.
                    if (!shown)
                    {
                        shown = IsIn(form, LicensedModule.control);
                        // LicensedModule names licence 2 in GetLicID, and CheckLic is expected to
                        // refuse it on this fresh profile.
                        licensed = form.CheckLic(Form1.config.Modules[0].module);
                        // Fired through the master, which is the window, so it has to travel over
                        // the window's own data-server connection.
                        LicensedModule.master.FireServerEvent(10, new byte[] { 1, 2, 3 });
                    }
                    return heard.Count > 0;
                }, 5000);

                Assert.IsType<Form1>(LicensedModule.master);
                Assert.Equal("7", LicensedModule.moduleID);
                Assert.True(shown);
                Assert.False(licensed);
                // Assert.Single also shows that the event was delivered exactly once, with its
                // bytes intact.
                Assert.Equal(new byte[] { 1, 2, 3 }, Assert.Single(heard));
            }
        }

        /// <summary>
        /// A module that needs licence 2 and keeps what it was initialised with.
        /// </summary>
        public class LicensedModule : IModule
        {
            /// <summary>
            /// Static, so the test can read what Init received without a reference to the instance
            /// the window creates from the module settings.
            /// </summary>
            public static IModuleMaster master;
            public static string moduleID;
            /// <summary>
            /// One shared Label; IsIn checks that the window placed this very control inside its
            /// form.
            /// </summary>
            public static Label control = new Label();

            public void Init(IModuleMaster master, string moduleID)
            {
                LicensedModule.master = master;
                LicensedModule.moduleID = moduleID;
            }

            public Control GetControl() { return control; }
            public string DispName { get { return "Licensed"; } }
            /// <summary>
            /// The licence list the host checks in CheckLic.
            /// </summary>
            public List<int> GetLicID() { return new List<int> { 2 }; }
        }

        /// <summary>
        /// The barrier module of the settings names no licence of its own, yet the server's licence,
        /// refused here, stops it from starting by itself and from its panel's Start.
        /// </summary>
        [Fact]
        public void TheBarrierModuleDoesNotStartWithoutTheServersLicence()
        {
            Configuration config = PointAtClosedDataServer();
            ModuleInfo info = new ModuleInfo();
            info.modulePath = typeof(LPPASSControl).Assembly.Location;
            info.className = typeof(LPPASSControl).FullName;
            info.moduleID = "3";
            config.Modules.Add(info);
            config.Save(true);
            // Created first so that LPConfiguration.Save has its folder.
            Directory.CreateDirectory(Path.Combine(userFolder, "DorraDor"));
            // The barrier's own settings are saved under the same id as the module, with
            // StartAutomatically on, so the module tries to start as soon as it is loaded.
            new LPConfiguration { StartAutomatically = true }.Save("3");
            ListBox log = null;

            RunMainWindow(form =>
            {
                // Everything runs in one tick: the log list box is captured, tab 1 is selected and
                // Start is clicked.
                Control panel = Form1.config.Modules[0].module.GetControl();
                log = (ListBox)panel.Controls.Find("lbLog", true)[0];
                ((TabControl)form.Controls.Find("tabControl1", true)[0]).SelectedIndex = 1;
                ((Button)panel.Controls.Find("btnStartStop", true)[0]).PerformClick();
                return true;
            }, 5000);

            // Exactly two refusals are expected, one from the automatic start and one from the
            // click, and the next line proves the log holds nothing else.
            Assert.Equal(2, log.Items.Cast<string>().Count(line => line.EndsWith("No license. The barrier is not started.")));
            Assert.Equal(2, log.Items.Count);
        }

        /// <summary>
        /// The emulator DLL named as sensor plug-in in the settings is loaded and reads its saved
        /// inputs; registered as module from the window, its panel is on the administrator tab,
        /// a toggled input reaches the sensor's subscribers and an output set shows on its own pin.
        /// </summary>
        [Fact]
        public void TheEmulatorAsSensorAndModuleDrivesItsPinsFromTheAdministratorTab()
        {
            Configuration config = PointAtClosedDataServer();
            string emulator = typeof(DWSensorEmulator.DWSensorEmulator).Assembly.Location;
            // Named as a sensor plug-in before the window starts, so Form1 loads the emulator as
            // its sensor at startup.
            config.SensorPlugins.Add(emulator);
            config.Save(true);
            Directory.CreateDirectory(Path.Combine(userFolder, "DorraDor"));
            // Three saved digital inputs with only the third on, which GetPin(0, 2) must read back
            // as true.
            File.WriteAllText(Path.Combine(userFolder, "DorraDor", "DWSensorEmulator.xml"),
                "<DWSensorEmulator><DIPins><boolean>false</boolean><boolean>false</boolean><boolean>true</boolean></DIPins></DWSensorEmulator>");
            // the first emulator made is the one its panel drives
            DWSensorEmulator.DWSensorEmulator.SENSOR = null;
            List<string> changes = new List<string>();
            Control panel = null;
            // output4 starts true and output3 false, so an unfinished run fails their asserts.
            bool savedInput = false, shown = false, output3 = false, output4 = true;
            int added = 0;

            RunMainWindow(form =>
            {
                // The first tick wires things up and acts; returning false keeps the window open
                // for later ticks that read the outputs.
                if (panel == null)
                {
                    ISensor sensor = form.GetSensor();
                    savedInput = sensor.GetPin(0, 2);
                    // Subscribed before cbDI1 is ticked, so the only change expected is device 0,
                    // pin 1, True.
                    sensor.DigitalInputStatusChange += (sender, device, pin, state) => changes.Add(device + ":" + pin + ":" + state);
                    // The same DLL is registered as a module. The call returns the number of
                    // modules added, 1 here, and the reload of configFile below shows that the
                    // configuration was saved with the panel's class name.
                    added = form.RegisterModule(emulator);
                    panel = Form1.config.Modules[0].module.GetControl();
                    ((TabControl)form.Controls.Find("tabControl1", true)[0]).SelectedIndex = 1;
                    ((CheckBox)panel.Controls.Find("cbDI1", true)[0]).Checked = true;
                    // Sets output pin 3 through the sensor; the panel's cbDO3 should follow, and
                    // cbDO4 should stay clear.
                    sensor.SetPin(0, 3, true);
                    return false;
                }
                // Later ticks only read the panel's state; the run ends once cbDO3 shows the
                // output.
                shown = panel.Visible && IsIn(form, panel);
                output3 = ((CheckBox)panel.Controls.Find("cbDO3", true)[0]).Checked;
                output4 = ((CheckBox)panel.Controls.Find("cbDO4", true)[0]).Checked;
                // the panel polls the outputs on a timer of its own
                return output3;
            }, 5000);

            Assert.True(savedInput);
            Assert.Equal(1, added);
            Assert.Equal("DWSensorEmulator.DwSensorEmulatorControl", Assert.Single(Form1.LoadConfiguration(configFile).Modules).className);
            Assert.True(shown);
            Assert.Equal(new[] { "0:1:True" }, changes);
            Assert.True(output3);
            Assert.False(output4);
        }

        /// <summary>
        /// Writes the first-run configuration with the data server on a port where nothing listens.
        /// </summary>
        Configuration PointAtClosedDataServer()
        {
            Directory.CreateDirectory(Path.Combine(userFolder, "DetectWORKS"));
            // Loads the configuration, or writes the defaults on first run, so there is a file to
            // save the port into.
            Configuration config = Form1.LoadConfiguration(configFile);
            // Binding port 0 lets the system choose a free port. Stopping the listener right away
            // leaves that port with nothing listening, so the window's connection attempts are
            // refused.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            config.server_port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            config.server_host = "127.0.0.1";
            config.Save(true);
            return config;
        }

        /// <summary>
        /// Writes three 64x48 PNGs, frame0 to frame2, with background red 0, 40 and 80 and a white
        /// bar at x 16, 17 and 18, so each frame differs from the last. Returns the folder, which
        /// serves as a video source.
        /// </summary>
        internal static string MakeImages(string userFolder)
        {
            string folder = Path.Combine(userFolder, "images");
            Directory.CreateDirectory(folder);
            for (int i = 0; i < 3; i++)
            {
                using (Bitmap frame = new Bitmap(64, 48))
                {
                    using (Graphics g = Graphics.FromImage(frame))
                    {
                        g.Clear(Color.FromArgb(40 * i, 80, 120));
                        g.FillRectangle(Brushes.White, 16 + i, 30, 32, 8);
                    }
                    frame.Save(Path.Combine(folder, "frame" + i + ".png"), System.Drawing.Imaging.ImageFormat.Png);
                }
            }
            return folder;
        }

        /// <summary>
        /// Starts at the control's parent, so a control does not count as inside itself; true when
        /// parent is an ancestor at any depth.
        /// </summary>
        static bool IsIn(Control parent, Control control)
        {
            for (Control c = control.Parent; c != null; c = c.Parent)
            {
                if (c == parent)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the main window with its message loop on a thread of its own and calls check every
        /// 200 ms until it returns true or the time is up; then the window is closed as the user
        /// closes it.
        /// </summary>
        internal static void RunMainWindow(Func<Form1, bool> check, int timeoutMs)
        {
            // The thread's lambdas write it, and it is read after Join, so a failure on the UI
            // thread is rethrown on the test thread.
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                // With a handler attached, exceptions Windows Forms routes to ThreadException
                // during Application.Run are recorded instead of raising its error dialog.
                ThreadExceptionEventHandler onError = (sender, e) => { error = e.Exception; };
                Application.ThreadException += onError;
                try
                {
                    Form1 form = new Form1();
                    // A Windows Forms timer ticks on the thread running the message loop, so check
                    // runs on the window's UI thread and can touch its controls.
                    System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                    timer.Interval = 200;
                    // The TickCount difference stays right across wrap-around, because int
                    // subtraction overflows unchecked.
                    int start = Environment.TickCount;
                    timer.Tick += (sender, e) =>
                    {
                        try
                        {
                            // A timeout closes the window without failing; the caller's asserts
                            // then decide the result.
                            if (check(form) || Environment.TickCount - start > timeoutMs)
                            {
                                timer.Stop();
                                form.Close();
                            }
                        }
                        catch (Exception e2)
                        {
                            // A failing check is recorded and the window is closed, so the test
                            // fails with that error instead of waiting.
                            error = e2;
                            timer.Stop();
                            form.Close();
                        }
                    };
                    timer.Start();
                    Application.Run(form);
                    // Disposed only after Application.Run has returned, once the window is closed.
                    timer.Dispose();
                }
                catch (Exception e)
                {
                    error = e;
                }
                finally
                {
                    Application.ThreadException -= onError;
                }
            });
            // Windows Forms controls need a single-threaded apartment, which the test runner's own
            // thread may not have.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Blocks the test until the window has closed and the thread has finished.
            thread.Join();
            if (error != null)
            {
                throw new Exception("The main window failed.", error);
            }
        }
    }
}
