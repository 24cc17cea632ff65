/*
 * Runs BlackListControl against the data-server fixture with USERPROFILE pointed at a new temp
 * folder for each test, which the constructor sets and Dispose restores and deletes. The first
 * test writes a one-plate list, sends mail to a local SMTP listener and feeds two recognitions
 * through TestCamera. A second thread journals those plates late while the UI is pumped, and the
 * test then checks the mail, event 10, the record comments and FormDetected. The second test saves
 * the list through the editor, appends malformed rows and loads it back. The third raises plates
 * from four cameras on four threads and counts the GetClient calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BlackListLib;
using BlackListModule;
using DWLPRSrv;
using ObnoRel;
using Tests.BrabeBex;
using Xunit;

namespace Tests.BlackListModule
{
    /// <summary>
    /// The black-list module on a USERPROFILE of its own, with a master and a camera of the test's
    /// own doing the LPR server's part, against a data server.
    /// </summary>
    public class BlackListControlTests : IClassFixture<DataServerFixture>, IDisposable
    {
        readonly DataServerFixture server;
        /// <summary>
        /// xUnit builds the class once per test, so each test gets its own folder and name.
        /// </summary>
        readonly string userFolder = Path.Combine(Path.GetTempPath(), "blacklist-" + Guid.NewGuid().ToString("N"));
        readonly string oldProfile = Environment.GetEnvironmentVariable("USERPROFILE");

        public BlackListControlTests(DataServerFixture server)
        {
            this.server = server;
            Directory.CreateDirectory(userFolder);
            // This is set in the constructor, before any test body creates a BlackListControl.
            Environment.SetEnvironmentVariable("USERPROFILE", userFolder);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("USERPROFILE", oldProfile);
            Directory.Delete(userFolder, true);
        }

        [Fact]
        public void AListedPlateRaisesTheAlarmMailsTagsFiresEvent10AndIsDetectedAnUnlistedOneDoesNothing()
        {
            DataServerClient client = server.Connect();
            DataServerClient receiver = server.Connect();
            DataServerClient journal = server.Connect();
            List<BlackListMessage> events = new List<BlackListMessage>();
            // The handler runs on the receiving client's thread, so additions to the list are
            // taken under its lock.
            receiver.OnServerEventReceived += (sender, eventID, param) => { lock (events) events.Add(BlackListMessage.DeserializeMessage(param)); };
            Assert.True(receiver.RegisterServerEvents(new List<int> { 10 }));
            TestCamera camera = new TestCamera();
            using (ProcessSmtpListener smtp = new ProcessSmtpListener())
            using (Form form = new Form())
            {
                BlackListControl control = new BlackListControl();
                // The plate is stored as " ab123 " at level 2; the test expects it to match the
                // recognised "AB123" and so use NotifyLevel_2's mail settings.
                File.WriteAllLines(control.config.BlackListFileName, new[] { "\" ab123 \",\"Stolen car\",2" });
                control.config.SMTPServer = "127.0.0.1";
                control.config.NotifyLevel_2.EmailAddress = "guard@example.test";
                // ShowLPInSubject is what puts "[AB123]" into the subject that is asserted below.
                control.config.NotifyLevel_2.ShowLPInSubject = true;
                form.Controls.Add(control);
                form.Show();
                control.Init(new TestMaster(camera, client), "1");

                // Recognize raises PlateRecognized on this thread with a 64×48 photo; both plates
                // keep ID 0 until the journal thread creates their records.
                LicensePlate unlisted = camera.Recognize("XY999");
                LicensePlate listed = camera.Recognize("AB123");
                // The LPR server journals a plate after raising the event, on the camera's client
                // thread, so the plate's ID comes late; meanwhile the window keeps answering.
                Thread journalling = new Thread(() =>
                {
                    Thread.Sleep(1500);
                    journal.CreateRecord(unlisted);
                    journal.CreateRecord(listed);
                });
                journalling.Start();
                int start = Environment.TickCount;
                int longestStall = 0;
                // Waits until at least one event has arrived and one mail session has been
                // recorded, capped at 10 s, and tracks the longest single DoEvents call.
                while ((events.Count == 0 || smtp.Listener.Sessions.Count == 0) && Environment.TickCount - start < 10000)
                {
                    int before = Environment.TickCount;
                    Application.DoEvents();
                    longestStall = Math.Max(longestStall, Environment.TickCount - before);
                    Thread.Sleep(10);
                }
                journalling.Join();

                // A pass longer than 1 s would mean the UI thread had been held while it waited
                // for the journal, which arrives 1.5 s late.
                Assert.InRange(longestStall, 0, 1000);
                // timer1 running is taken as the alarm being raised.
                Assert.True(Get<System.Windows.Forms.Timer>(control, "timer1").Enabled);
                // Exactly one mail is expected, because the unlisted plate sends none.
                string mail = Assert.Single(smtp.Listener.Sessions);
                Assert.Contains("RCPT TO:<guard@example.test>", mail);
                Assert.Contains("Subject: Level 2 alarm[AB123]", mail);
                BlackListMessage message = Assert.Single(events);
                Assert.Equal("AB123", message.Message);
                // The event must carry the ID the journal thread gave the listed record, even
                // though that record was created after recognition.
                Assert.Equal(listed.ID, message.PlateRecordID);
                using (Image photo = Image.FromStream(new MemoryStream(message.PhotoFileData)))
                {
                    // 64 is the width of the photo that Recognize passed in.
                    Assert.Equal(64, photo.Width);
                }
                // The listed plate's record gets "[BL]" followed by the list's comment, while the
                // unlisted one keeps the empty comment Recognize set.
                Assert.Equal("[BL]Stolen car", Find(client, "AB123").Comments);
                Assert.Equal("", Find(client, "XY999").Comments);

                using (FormDetected detected = new FormDetected())
                {
                    // FormDetected reads from the data server, and only the listed plate is
                    // expected as a row.
                    detected.SetInfo(client);
                    DataGridViewRow row = Assert.Single(Get<DataGridView>(detected, "dgvDetected").Rows.Cast<DataGridViewRow>());
                    Assert.Equal("AB123", row.Cells["colPlateNumber"].Value);
                }
                control.Dispose();
            }
            journal.Disconnect();
            receiver.Disconnect();
            client.Disconnect();
        }

        [Fact]
        public void TheEditorSavesTheListAsCsvThatLoadsBackAndABadRowIsSkipped()
        {
            BlackListControl control = new BlackListControl();
            SafeBindingList<BlackListItem> list = new SafeBindingList<BlackListItem>();
            list.Add(new BlackListItem { PlateNumber = "AB123", Comments = "red car, \"fast\"", Level = 3 });
            using (FormBlackList editor = new FormBlackList(control))
            {
                editor.SetBlackList(list);
                editor.Show();
                // Adds a second row through the grid itself, with empty comments and level 1,
                // before Save is clicked.
                Get<DataGridView>(editor, "dgvBlackList").Rows.Add("CD456", "", 1);
                Get<Button>(editor, "btnSave").PerformClick();
            }
            // Saving also updates the bound list that was passed to the editor.
            Assert.Equal(new[] { "AB123", "CD456" }, list.Select(i => i.PlateNumber));
            // Appends a header line and three bad rows: one using semicolons, one with broken
            // quoting and one with an empty plate. The expected result below shows that all four
            // are skipped.
            File.AppendAllText(control.config.BlackListFileName, "PlateNumber,Comments,Level\nEF789;no commas;2\n\"GH\"1\",x,1\n,empty plate,1\n");

            BlackListControl loaded = new BlackListControl();
            // A master with no camera and no client, so Init only loads the list file.
            loaded.Init(new TestMaster(null, null), "1");
            List<BlackListItem> back = Get<SafeBindingList<BlackListItem>>(loaded, "blackList").ToList();
            loaded.Dispose();
            control.Dispose();

            // Each item is flattened as plate|comments|level; the quotes and comma in the first
            // comment must survive the CSV round trip.
            Assert.Equal(new[] { "AB123|red car, \"fast\"|3", "CD456||1" }, back.Select(i => i.PlateNumber + "|" + i.Comments + "|" + i.Level));
        }

        [Fact]
        public void PlatesFromSeveralCamerasAtOnceAreEachChecked()
        {
            TestMaster master = new TestMaster(null, null);
            // Four cameras each raise 10000 plates, so 4 × 10000 = 40000 GetClient calls are
            // expected.
            List<TestCamera> cameras = Enumerable.Range(0, 4).Select(i => new TestCamera()).ToList();
            master.GetCameras().AddRange(cameras);
            BlackListControl control = new BlackListControl();
            File.WriteAllLines(control.config.BlackListFileName, new[] { "\"AB123\",\"Stolen car\",1" });
            control.Init(master, "1");

            // Each camera reads the listed plate on its own thread; every match asks the master for its client.
            List<Thread> threads = cameras.Select(camera => new Thread(() =>
            {
                // The plates already carry ID 1 and have no images.
                for (int i = 0; i < 10000; i++) camera.Raise(new LicensePlate { LicensePlateNumber = "AB123", ID = 1 });
            })).ToList();
            threads.ForEach(t => t.Start());
            threads.ForEach(t => t.Join());
            int start = Environment.TickCount;
            // Calls may still be arriving after the threads return, so the count is polled for up
            // to 20 s.
            while (master.ClientRequests < 40000 && Environment.TickCount - start < 20000)
            {
                Thread.Sleep(10);
            }
            control.Dispose();

            Assert.Equal(40000, master.ClientRequests);
        }

        static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        static LicensePlate Find(DataServerClient client, string number)
        {
            // Assert.Single requires exactly one record for the plate number.
            return Assert.Single(client.GetRecords(new LicensePlateFilter { PlateNumber = number }));
        }

        /// <summary>
        /// The LPR server's part: its cameras, its data-server connection, events fired through it.
        /// </summary>
        class TestMaster : IModuleMaster
        {
            readonly List<ICamera> cameras = new List<ICamera>();
            readonly DataServerClient client;

            public TestMaster(ICamera camera, DataServerClient client)
            {
                // A null camera leaves the camera list empty.
                if (camera != null) cameras.Add(camera);
                this.client = client;
            }

            public List<ICamera> GetCameras() { return cameras; }
            public int ClientRequests;

            /// <summary>
            /// Every call is counted, and every call returns the same client, which may be null.
            /// </summary>
            public DataServerClient GetClient() { ClientRequests++; return client; }
            public ISensor GetSensor() { return null; }
            public string GetConfigFolder() { return null; }
            public bool CheckLic(IModule sender) { return false; }
            public void FireServerEvent(int eventID, byte[] param) { client.FireServerEvent(eventID, param); }
        }

        /// <summary>
        /// A camera that raises PlateRecognized with a plate not yet journalled (its ID comes when the record is created).
        /// </summary>
        class TestCamera : ICamera
        {
            public event FrameReceivedBitmapHandler FrameReceivedBitmap;
            public event FrameReceivedBufferHandler FrameReceivedBuffer;
            public event PlateRecognizedHandler PlateRecognized;

            public LicensePlate Recognize(string number)
            {
                LicensePlate plate = new LicensePlate();
                plate.LicensePlateNumber = number;
                plate.RegDateTime = DateTime.Now;
                plate.Comments = "";
                // PlateRecognized is invoked directly, so Init must already have subscribed to it.
                PlateRecognized(this, plate, new Bitmap(64, 48), new Bitmap(32, 8));
                return plate;
            }

            public void Raise(LicensePlate plate)
            {
                PlateRecognized(this, plate, null, null);
            }

            public string GetName() { return "Gate"; }
            public string GetUID() { return "gate"; }
            public bool LPREnabled { get { return true; } }
            public Control GetMainControl() { return null; }
            public Control GetVideoControl() { return null; }
            public void AddRecordForUpdate(LicensePlate plate) { }
            public void ClearCache() { }
        }

        /// <summary>
        /// The shared SMTP listener, made the process's SMTP port (as the program's .config would).
        /// </summary>
        sealed class ProcessSmtpListener : IDisposable
        {
            public readonly SmtpListener Listener = new SmtpListener();
            readonly object network;

            public ProcessSmtpListener()
            {
                // system.net/mailSettings/smtp, through reflection: the tests do not reference System.Configuration
                object section = Type.GetType("System.Configuration.ConfigurationManager, System.Configuration, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")
                    .GetMethod("GetSection", new[] { typeof(string) }).Invoke(null, new object[] { "system.net/mailSettings/smtp" });
                network = section.GetType().GetProperty("Network").GetValue(section);
                SetPort(Listener.Port);
            }

            void SetPort(int port)
            {
                network.GetType().GetProperty("Port").SetValue(network, port);
            }

            public void Dispose()
            {
                // Puts back 25, the standard SMTP port, before the listener is closed.
                SetPort(25);
                Listener.Dispose();
            }
        }
    }
}
