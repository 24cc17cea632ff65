using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DWLPRSrv;
using ElnoNo;
using Xunit;

namespace Tests.ElnoNo
{
    /// <summary>
    /// The camera jobs of the LPR server, each run in its main window on a USERPROFILE of its own,
    /// the data server pointed at a closed port.
    /// </summary>
    public class CamControlTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own folder,
        /// configuration and log.
        /// </summary>
        readonly string userFolder = Path.Combine(Path.GetTempPath(), "elnono-" + Guid.NewGuid().ToString("N"));
        readonly string configFile;
        readonly Configuration config;

        public CamControlTests()
        {
            Directory.CreateDirectory(Path.Combine(userFolder, "DetectWORKS"));
            // USERPROFILE is set before LoadConfiguration so that the configuration, the log and
            // the DVR files all stay under this folder.
            Environment.SetEnvironmentVariable("USERPROFILE", userFolder);
            configFile = userFolder + "\\DetectWORKS\\ElnoNo.xml";
            config = Form1.LoadConfiguration(configFile);
            config.server_host = "127.0.0.1";
            // The port is released as soon as it is found, so the data server address points at a
            // closed port.
            config.server_port = FreePort();
            config.DVRStoragePath = Path.Combine(userFolder, "dvr");
        }

        public void Dispose()
        {
            Directory.Delete(userFolder, true);
        }

        [Fact]
        public void SnapshotAndMilestoneCamerasShowLiveVideoAndAFailedStartIsRetried()
        {
            // The file sits beside the test binaries, which is where the Milestone camera's image
            // is looked up. It is deleted in finally so no other test sees it.
            string siteFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VideoOS.Site.txt");
            string images = Form1Tests.MakeImages(userFolder);
            byte[] jpeg;
            using (Image image = Image.FromFile(Directory.GetFiles(images)[0]))
            using (MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
                jpeg = stream.ToArray();
            }
            // The camera server refuses every request until the log shows "Cannot start video.".
            // Frames from the snapshot camera therefore prove that a failed start was retried.
            bool serving = false;
            using (CameraServer server = new CameraServer(IPAddress.Loopback, 0, (path, authorization) => serving ? jpeg : null))
            {
                CamProperties snapshot = AddCamera(CameraType.NetworkIpCamera);
                snapshot.IPCamIPAddress = "127.0.0.1";
                snapshot.IPCamPort = server.Port;
                snapshot.IPCamURL = "snapshot.jpg";
                CamProperties milestone = AddCamera(CameraType.MilestoneCamera);
                milestone.MilestoneServer = "localhost";
                milestone.MilestoneCameraID = Guid.NewGuid().ToString();
                // One line: the Milestone camera id, an image file and a name, separated by
                // semicolons.
                File.WriteAllText(siteFile, milestone.MilestoneCameraID + ";" + Directory.GetFiles(images)[1] + ";Yard");
                config.Save(true);
                int snapshotFrames = 0, milestoneFrames = 0;
                try
                {
                    Form1Tests.RunMainWindow(form =>
                    {
                        if (snapshotFrames + milestoneFrames == 0)
                        {
                            Running(snapshot).CamControl.FrameReceivedBuffer += (sender, buffer, width, height, stride, bpp, format) => Interlocked.Increment(ref snapshotFrames);
                            Running(milestone).CamControl.FrameReceivedBuffer += (sender, buffer, width, height, stride, bpp, format) => Interlocked.Increment(ref milestoneFrames);
                        }
                        serving = serving || (File.Exists(LogFile) && File.ReadAllText(LogFile).Contains("Cannot start video."));
                        // More than 3 frames from each camera count as live video.
                        return snapshotFrames > 3 && milestoneFrames > 3;
                    }, 20000);
                }
                finally
                {
                    File.Delete(siteFile);
                }
                Assert.True(serving);
                Assert.True(snapshotFrames > 3);
                Assert.True(milestoneFrames > 3);
            }
        }

        [Fact]
        public void CameraOptionsOfEachModelGoToTheCameraAsSetWithItsCredentials()
        {
            // The options go to port 80 of the camera's address, whatever port it names.
            string net = "127." + new Random().Next(100, 250) + "." + new Random().Next(1, 250) + ".";
            var requests = new List<string>();
            var servers = Enumerable.Range(1, 4).Select(i => new CameraServer(IPAddress.Parse(net + i), 80, (path, authorization) =>
            {
                // A request without credentials gets the 401 challenge, so every recorded request
                // carries the header.
                if (authorization == null)
                {
                    return null;
                }
                lock (requests)
                {
                    // Each entry is address, path, a space, then the header, e.g.
                    // "127.x.y.1/cgi-bin/... Basic " followed by the Base64 of "admin:secret".
                    requests.Add(net + i + path + " " + authorization);
                }
                return Encoding.ASCII.GetBytes("OK");
            })).ToList();
            try
            {
                CamProperties sanyo = AddOptionsCamera(CameraModelType.SANYO_VCC_HD4600P, net + "1:8008");
                sanyo.CamPresets[CamProperties.CAMOPT_PRESET_NIGHT].IrisValue = 7;
                AddOptionsCamera(CameraModelType.EVIDENCE_APIXBOX_M1, net + "2");
                AddOptionsCamera(CameraModelType.EVIDENCE_APIXBOX_M3, net + "3");
                config.Save(true);
                // All entries but the last are sent when the cameras start; the last is expected
                // only after the night preset is chosen.
                string[] expected =
                {
                    "1/cgi-bin/opecmd.cgi?ope=56&num=40", "1/cgi-bin/opecmd.cgi?ope=52&num=1", "1/cgi-bin/camera_quality.cgi?day_night_sw=0",
                    "2/cgi-bin/camctrl.cgi?brightness_num=30", "2/cgi-bin/camctrl.cgi?sharpness_num=150", "2/cgi-bin/camctrl.cgi?contrast_num=150",
                    "2/cgi-bin/ir.cgi?ir_choice=0", "2/cgi-bin/camctrl.cgi?backlight_num=0", "2/cgi-bin/set_wdr.cgi?wdr_choice=0",
                    "2/cgi-bin/camctrl.cgi?aemode=auto&aeautoshutterspeed=1_500&maxshuttergain=1",
                    "3/cgi-bin/camctrl.cgi?aemode=auto&aeautoshutterspeed=1", "3/cgi-bin/camctrl.cgi?brightness_num=128",
                    "3/cgi-bin/camctrl.cgi?sharpness_num=5", "3/cgi-bin/camctrl.cgi?contrast_num=64",
                    "3/cgi-bin/ptz_18x.cgi?autofocus=auto", "3/cgi-bin/ptz_18x.cgi?zoomratio=1",
                    "1/cgi-bin/opecmd.cgi?ope=56&num=80",
                };
                string credentials = " Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes("admin:secret"));
                int step = 0;
                Form1Tests.RunMainWindow(form =>
                {
                    CamProperties running = Running(sanyo);
                    // Step 0 waits until the camera has started and every start-up request has
                    // arrived.
                    if (step == 0 && running.CamControl.camStatus == CameraStatus.Started && Received(requests, expected.Take(expected.Length - 1).Select(r => net + r + credentials)))
                    {
                        // the night preset, as the GPS switch chooses it
                        Find<ComboBox>(running.CamControl, "cmbPreset").SelectedIndex = CamProperties.CAMOPT_PRESET_NIGHT;
                        step = 1;
                    }
                    else if (step == 1 && Received(requests, new[] { net + expected.Last() + credentials }))
                    {
                        // Moving the camera to address .4 and clearing the list leaves only
                        // requests sent after the move.
                        running.IPCamIPAddress = net + "4";
                        running.CamControl.ApplyConfig();
                        lock (requests)
                        {
                            requests.Clear();
                        }
                        // The second control named btnSecond raises the zoom.
                        Button zoomIn = (Button)Find<CamOptionsControl>(running.CamControl, "camOptionsControl1").Controls.Find("btnSecond", true)[1];
                        for (int i = 0; i < 5; i++)
                        {
                            zoomIn.PerformClick();
                        }
                        step = 2;
                    }
                    // Five clicks from zoom 1 give requests for zoom 2 to 6.
                    return step == 2 && Received(requests, Enumerable.Range(2, 5).Select(zoom => net + "4/cgi-bin/opecmd.cgi?ope=52&num=" + zoom + credentials));
                }, 15000);
                Assert.Equal(2, step);
                lock (requests)
                {
                    // "num=1 " with its trailing space matches zoom 1 only, not 10 or more; only
                    // the five clicked zoom steps are counted.
                    Assert.Equal(5, requests.Count(r => r.StartsWith(net + "4/cgi-bin/opecmd.cgi?ope=52&num=") && !r.Contains("num=1 ")));
                }
            }
            finally
            {
                servers.ForEach(server => server.Dispose());
            }
        }

        [Fact]
        public void ZoneEditorsSaveTheirZonesAndTheyLoadBack()
        {
            CamProperties camera = AddCamera(CameraType.VideoFile);
            config.Save(true);
            int step = 0;
            Form1Tests.RunMainWindow(form =>
            {
                CamControl cam = Running(camera).CamControl;
                PictureBox box = Find<PictureBox>(cam, "pictureBoxZoneMode");
                // Zone editing is switched on first; drawing waits for the picture to hold an
                // image.
                if (step == 0 && cam.CamProperties != null)
                {
                    Find<CheckBox>(cam, "cbDefineZone").Checked = true;
                    step = 1;
                }
                else if (step == 1 && box.Image != null)
                {
                    // A rectangle drag, a three-point polygon, a rotation, then a motion zone drag
                    // and its sensitivity.
                    Drag(box, 0.25, 0.3, 0.75, 0.7);
                    Find<RadioButton>(cam, "rbZonePoly").Checked = true;
                    foreach (var point in new[] { new[] { 0.2, 0.2 }, new[] { 0.8, 0.2 }, new[] { 0.5, 0.8 } })
                    {
                        Mouse(box, "OnMouseDown", point[0], point[1]);
                        Mouse(box, "OnMouseClick", point[0], point[1]);
                        Mouse(box, "OnMouseUp", point[0], point[1]);
                    }
                    Find<NumericUpDown>(cam, "numRotateAngle").Value = 10;
                    Find<CheckBox>(cam, "cbDefineMotionDetection").Checked = true;
                    Drag(box, 0.1, 0.1, 0.5, 0.5);
                    Find<NumericUpDown>(cam, "numSensitivity").Value = 70;
                    step = 2;
                }
                return step == 2;
            }, 10000);

            // Loading the file again shows that the editors saved their zones.
            CamProperties saved = Form1.LoadConfiguration(configFile).Cameras.Single();
            Assert.True(saved.ZoneRectangle && saved.ZoneWidth > 5 && saved.ZoneHeight > 5);
            Assert.True(saved.ZoneMaskBitmap);
            Assert.Equal(3, saved.MaskPoints.Count);
            // The stored path uses backslashes, which are turned into '/' before the mask is
            // opened.
            using (Image mask = Image.FromFile(saved.ZomeMaskBitmapFile.Replace('\\', '/')))
            {
                Assert.Equal(new Size(64, 48), mask.Size);
            }
            Assert.Equal(10, saved.RotateAngle);
            MotionZoneSettings zone = saved.MotionZones.First();
            Assert.True(zone.IsEnabled && zone.Rectangle.Width > 5 && zone.Rectangle.Height > 5);
            Assert.Equal(70, zone.Sensitivity);
        }

        [Fact]
        public void DvrRecordsToTheNextFreeFileAndRemovesTheOldestByAgeAndBySize()
        {
            CamProperties camera = AddCamera(CameraType.VideoFile);
            camera.DVREnabled = true;
            // The aged file, at 40 days, is past the 30-day limit. The 1 size limit should be met
            // by removing the oldest 600000-byte file, which leaves newer in place.
            camera.DVRDeleteOldFilesBySize = 1;
            camera.DVRDeleteOldFilesByDays = 30;
            config.Save(true);
            DateTime now = DateTime.Now;
            string folder = Path.Combine(config.DVRStoragePath, camera.Id);
            string aged = DvrFile(folder, now.AddDays(-40), 0, 10000);
            string oldest = DvrFile(folder, now.AddDays(-5), 0, 600000);
            string newer = DvrFile(folder, now.AddDays(-2), 0, 600000);
            string thisHour = DvrFile(folder, now, 0, 10000);
            // Index 0 of this hour exists already, so recording is expected to go to index 1; the
            // file is only named here, not created.
            string recording = DvrFile(folder, now, 1, -1);

            // Runs until the recording has data and the oldest file is gone, or until the time
            // runs out.
            Form1Tests.RunMainWindow(form => File.Exists(recording) && new FileInfo(recording).Length > 0 && !File.Exists(oldest), 10000);

            Assert.True(File.Exists(recording) && new FileInfo(recording).Length > 0);
            Assert.False(File.Exists(aged));
            Assert.False(File.Exists(oldest));
            Assert.True(File.Exists(newer));
            Assert.True(File.Exists(thisHour));
        }

        [Fact]
        public void FullScreenShowsOneCameraAndThenAllAgain()
        {
            CamProperties first = AddCamera(CameraType.VideoFile), second = AddCamera(CameraType.VideoFile);
            config.Save(true);
            bool alone = false, shared = false;
            Form1Tests.RunMainWindow(form =>
            {
                CamControl one = Running(first).CamControl, two = Running(second).CamControl;
                if (!alone && one.Width > 0)
                {
                    one.FullScreen = true;
                    // Full screen is one visible camera spanning the parent's width, with 10
                    // pixels of slack. Going back shows both, with widths within 1 pixel of each
                    // other.
                    alone = one.Visible && !two.Visible && one.Width >= one.Parent.Width - 10;
                    one.FullScreen = false;
                    shared = one.Visible && two.Visible && one.Width > 0 && Math.Abs(one.Width - two.Width) <= 1;
                }
                return alone;
            }, 5000);
            Assert.True(alone);
            Assert.True(shared);
        }

        [Fact]
        public void AdminOnlyLinesAreLoggedInAdministratorModeOnly()
        {
            CamProperties camera = AddCamera(CameraType.VideoFile);
            config.Save(true);
            string shown = null;
            Form1Tests.RunMainWindow(form =>
            {
                CamControl cam = Running(camera).CamControl;
                // The line before the administrator tab is selected must not reach the log; the
                // line after must.
                cam.Log("before admin mode", "", true);
                TabControl tabs = Find<TabControl>(form, "tabControl1");
                tabs.SelectedTab = tabs.TabPages["tabPageAdministrator"];
                cam.Log("in admin mode", "", true);
                // The grid's first row shows the line logged in administrator mode.
                shown = (string)Find<DataGridView>(cam, "dataGridView1").Rows[0].Cells[1].Value;
                return true;
            }, 5000);
            string log = File.ReadAllText(LogFile);
            Assert.DoesNotContain("before admin mode", log);
            Assert.Contains("in admin mode", log);
            Assert.Equal("in admin mode", shown);
        }

        [Fact]
        public void SunriseComesBeforeSunsetOfTheSunDayRunningOrNextEastWestAtTheDateLineAndNearThePoles()
        {
            // Longitudes on both sides of the date line; the east ones use a southern latitude and
            // the west ones a northern one.
            foreach (double longitude in new[] { 151.2, 139.7, 24.1, -0.1, -155.5, 179.9, -179.9 })
            {
                DateTime sunrise, sunset;
                Assert.True(GPSApi.CalculateSunriseSunsetTime(longitude > 0 ? -33.9 : 56.9, longitude, out sunrise, out sunset));
                Assert.True(sunrise < sunset, "at " + longitude);
                // A midpoint within 12.5 hours of now puts both times on the sun day running or
                // the next one.
                DateTime noon = sunrise.AddTicks((sunset - sunrise).Ticks / 2);
                Assert.True(Math.Abs((noon - DateTime.UtcNow).TotalHours) < 12.5, "at " + longitude);
            }
            // One of the two has polar night on most days of the year, when the sun's times are
            // the same; the other polar day.
            foreach (double latitude in new[] { 89.5, -89.5 })
            {
                DateTime sunrise, sunset;
                Assert.True(GPSApi.CalculateSunriseSunsetTime(latitude, 15.6, out sunrise, out sunset));
                // Equal times are allowed for polar night.
                Assert.True(sunrise <= sunset, "at " + latitude);
                DateTime noon = sunrise.AddTicks((sunset - sunrise).Ticks / 2);
                Assert.True(Math.Abs((noon - DateTime.UtcNow).TotalHours) < 12.5, "at " + latitude);
            }
        }

        string LogFile
        {
            get { return Path.Combine(userFolder, "DorraDor", "ElnoNo.log"); }
        }

        /// <summary>
        /// The camera as the running server loaded it from the configuration.
        /// </summary>
        static CamProperties Running(CamProperties camera)
        {
            // Form1.config is the configuration the running server loaded; cameras are matched by
            // Id.
            return Form1.config.Cameras.Single(c => c.Id == camera.Id);
        }

        CamProperties AddCamera(CameraType type)
        {
            CamProperties camera = new CamProperties();
            camera.Type = type;
            // All video-file cameras share one images folder, made once by MakeImages.
            camera.VideoFileName = Path.Combine(userFolder, "images");
            if (!Directory.Exists(camera.VideoFileName))
            {
                Form1Tests.MakeImages(userFolder);
            }
            config.Cameras.Add(camera);
            return camera;
        }

        CamProperties AddOptionsCamera(CameraModelType model, string address)
        {
            CamProperties camera = AddCamera(CameraType.VideoFile);
            camera.CameraModelType = model;
            camera.EnableCameraOptions = true;
            camera.IPCamIPAddress = address;
            camera.IPCamUser = "admin";
            camera.IPCamPassword = "secret";
            return camera;
        }

        /// <summary>
        /// A recording file as the server names it, of the given size and age; a size below 0 makes
        /// only the name.
        /// </summary>
        static string DvrFile(string folder, DateTime time, int index, int size)
        {
            // For 14:00 on 6 May 2024 with index 0 this gives "2024-05-06\2024-05-06-14-0000.avi".
            string file = Path.Combine(folder, time.ToString("yyyy-MM-dd"), time.ToString("yyyy-MM-dd-HH") + "-" + index.ToString("0000") + ".avi");
            if (size >= 0)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllBytes(file, new byte[size]);
                // The timestamps carry the file's age, which the server reads.
                File.SetLastWriteTime(file, time);
                File.SetLastAccessTime(file, time);
            }
            return file;
        }

        static bool Received(List<string> requests, IEnumerable<string> expected)
        {
            lock (requests)
            {
                // Passes when every expected request is present; order and any extra requests are
                // ignored.
                return expected.All(requests.Contains);
            }
        }

        static T Find<T>(Control parent, string name) where T : Control
        {
            // The search goes through nested controls and throws if no control has that name.
            return (T)parent.Controls.Find(name, true).First();
        }

        /// <summary>
        /// The mouse as the user moves it over the zone picture, at fractions of its size.
        /// </summary>
        static void Mouse(PictureBox box, string handler, double x, double y)
        {
            // The protected OnMouse methods raise the events without a real mouse. Coordinates are
            // truncated: 0.25 of a 200-pixel box is 50.
            MethodInfo raise = typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);
            raise.Invoke(box, new object[] { new MouseEventArgs(MouseButtons.Left, 1, (int)(box.Width * x), (int)(box.Height * y), 0) });
        }

        static void Drag(PictureBox box, double x1, double y1, double x2, double y2)
        {
            Mouse(box, "OnMouseDown", x1, y1);
            Mouse(box, "OnMouseMove", x2, y2);
            Mouse(box, "OnMouseUp", x2, y2);
        }

        static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
