/*
 * Drives the plug-in's access-list view against a data server shared by the class through a
 * fixture. The constructor points USERPROFILE at a fresh profile folder, saves the client
 * library's log-in for that server there, and opens a separate client. The tests use that client
 * to create and read access records and plate records. ShowView builds the view as the host does,
 * from the workspace definition down to the view item's control, and shows it in a plain form. The
 * helpers find the view's controls by name and act on them, and each test checks the grid or reads
 * the stored records back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using EvdeVel;
using LPPASSLib;
using ObnoRel;
using Tests.BrabeBex;
using VideoOS.Platform.Client;
using Xunit;
using ClientConfiguration = DWLPRClient.Configuration;
using ViewConfiguration = EvdeVel.Configuration;

namespace Tests.EvdeVel
{
    /// <summary>
    /// The Smart Client plug-in's view, taken from its workspace as examples/SmartClientHost does and
    /// shown in a window, logged in to a data server with the saved log-in of the client library.
    /// </summary>
    public class SCViewControlTests : IClassFixture<DataServerFixture>, IDisposable
    {
        /// <summary>
        /// IClassFixture gives all tests of the class one server, and records created by one test
        /// stay in it. Each test therefore uses its own plate numbers and dates.
        /// </summary>
        private readonly DataServerFixture server;
        private readonly DataServerClient client;
        private readonly string profile;
        /// <summary>
        /// Read at construction so that Dispose can restore it for other test classes.
        /// </summary>
        private readonly string oldProfile = Environment.GetEnvironmentVariable("USERPROFILE");

        public SCViewControlTests(DataServerFixture server)
        {
            this.server = server;
            // A new profile per test instance, so each test's saved log-in and view settings are
            // its own.
            profile = Path.Combine(server.Folder, "profile-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("USERPROFILE", profile);
            ClientConfiguration login = new ClientConfiguration();
            login.ServerHost = "127.0.0.1";
            login.ServerPort = server.Port;
            login.UserName = "operator";
            login.Password = Password.GetPasswordHash(DataServerFixture.OperatorPassword);
            // The hashed password, remembered, is the saved log-in the view uses to log in on its
            // own.
            login.RememberPassword = true;
            login.SaveConfig();
            client = server.Connect();
        }

        public void Dispose()
        {
            client.Disconnect();
            Environment.SetEnvironmentVariable("USERPROFILE", oldProfile);
        }

        private static T Find<T>(Control owner, string name) where T : Control
        {
            // Searches nested controls too; Single throws if the name is missing or occurs more
            // than once.
            return (T)owner.Controls.Find(name, true).Single();
        }

        private Form ShowView(out SCViewControl view)
        {
            SCWorkSpaceDefinition definition = new SCWorkSpaceDefinition();
            // Same order as the host uses: definition, then its first workspace, then that
            // workspace's first view item's manager and control.
            definition.Init();
            WorkSpacePlugin workSpace = definition.WorkSpacePlugins[0];
            workSpace.Init();
            view = (SCViewControl)workSpace.ViewAndLayoutItem.ViewItemPlugins[0].GenerateViewItemManager().GenerateViewItemUserControl();
            Form form = new Form();
            form.Controls.Add(view);
            form.Show();
            // Lets pending messages from showing the form be handled before the test reads the
            // view.
            Application.DoEvents();
            return form;
        }

        private static void ChooseRange(SCViewControl view, DateTime from, DateTime to)
        {
            // Entry 7 of the period box is chosen before both pickers are set, and only the
            // refresh click reloads the grid.
            Find<ComboBox>(view, "cmbTimePeriod").SelectedIndex = 7;
            Find<DateTimePicker>(view, "dtpFrom").Value = from;
            Find<DateTimePicker>(view, "dtpTo").Value = to;
            Find<Button>(view, "btnRefresh").PerformClick();
        }

        private static DataGridViewRow Row(SCViewControl view, string number)
        {
            // Fails if the number is missing from the grid or shown twice.
            return Find<DataGridView>(view, "dataGridView1").Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["colNumber"].Value == number);
        }

        private AccessRecord Entry(string number, string company, DateTime from, DateTime to, bool entrance, bool exit)
        {
            // The rights are stored as LPAccessEntryRule XML in the record's Config, and Rule
            // reads them back with the same serializer.
            LPAccessEntryRule rule = new LPAccessEntryRule();
            rule.AllowEntrance = entrance;
            rule.AllowExit = exit;
            StringWriter config = new StringWriter();
            new XmlSerializer(typeof(LPAccessEntryRule)).Serialize(config, rule);

            AccessRecord record = new AccessRecord();
            record.LicensePlateNumber = number;
            // The grid's company column and the export's Company field show DriverName, and the
            // Country field shows DriverInfo, as the assertions below check.
            record.DriverName = company;
            record.DriverInfo = "DE";
            record.ValidFrom = from;
            record.ValidTo = to;
            record.Config = config.ToString();
            // Creation must succeed on the server, or the test stops here.
            Assert.True(client.CreateAccessRecord(record));
            return record;
        }

        private AccessRecord Stored(string number)
        {
            AccessRecordFilter filter = new AccessRecordFilter();
            filter.Number = number;
            return Assert.Single(client.GetAccessRecords(filter));
        }

        private static LPAccessEntryRule Rule(AccessRecord record)
        {
            return (LPAccessEntryRule)new XmlSerializer(typeof(LPAccessEntryRule)).Deserialize(new StringReader(record.Config));
        }

        [Fact]
        public void ViewListsTheEntriesInTheChosenRangeWithTheirRightsAndArrival()
        {
            // Thirty days ahead at 09:00, away from the dates the other tests use.
            DateTime day = DateTime.Today.AddDays(30).AddHours(9);
            Entry("EV1", "Alpha", day, day.AddHours(2), true, false);
            Entry("EV2", "Beta", day.AddMinutes(30), day.AddHours(1), false, true);
            // EV3 lies five days later and EV4 has no end; the grid is expected to list neither of
            // them.
            Entry("EV3", "Later", day.AddDays(5), day.AddDays(5).AddHours(1), true, true);
            Entry("EV4", "Staff", day, DateTime.MaxValue, true, true);
            LicensePlate arrival = new LicensePlate();
            arrival.LicensePlateNumber = "EV1";
            arrival.RegDateTime = day.AddMinutes(10);
            // A plate read for EV1 ten minutes after its start, with this comment, is what the
            // view shows as EV1's arrival.
            arrival.Comments = "[LPP] Entrance";
            Assert.True(client.CreateRecord(arrival));

            SCViewControl view;
            using (ShowView(out view))
            {
                // From 08:00 to 12:00 of that day.
                ChooseRange(view, day.AddHours(-1), day.AddHours(3));

                DataGridView grid = Find<DataGridView>(view, "dataGridView1");
                Assert.Equal(new[] { "EV1", "EV2" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["colNumber"].Value));

                DataGridViewRow arrived = Row(view, "EV1");
                Assert.Equal("Alpha", arrived.Cells["colComments"].Value);
                // The duration is text in minutes: ValidTo minus ValidFrom, 2 hours = 120.
                Assert.Equal("120", arrived.Cells["colDuration"].Value);
                Assert.Equal(true, arrived.Cells["colAllowEntrance"].Value);
                Assert.Equal(false, arrived.Cells["colAllowExit"].Value);
                Assert.Equal(day.AddMinutes(10), arrived.Cells["colDateTimeArrived"].Value);
                // An arrived entry shows no Allow text, while EV2, which has not arrived, shows
                // "Allow".
                Assert.Equal("", arrived.Cells["colAllow"].Value);

                DataGridViewRow waiting = Row(view, "EV2");
                Assert.Equal(false, waiting.Cells["colAllowEntrance"].Value);
                Assert.Equal(true, waiting.Cells["colAllowExit"].Value);
                Assert.Equal("", waiting.Cells["colDateTimeArrived"].Value);
                Assert.Equal("Allow", waiting.Cells["colAllow"].Value);
            }
        }

        [Fact]
        public void EachViewItemShowsItsOwnViewAndAViewShownAgainIsANewOne()
        {
            SCWorkSpaceDefinition definition = new SCWorkSpaceDefinition();
            definition.Init();
            ViewItemPlugin plugin = definition.ViewItemPlugins[0];
            plugin.Init();
            // The client asks the plug-in for a manager for each view item of its type, and each
            // manager for a control whenever its view item is shown.
            ViewItemManager first = plugin.GenerateViewItemManager();
            ViewItemManager second = plugin.GenerateViewItemManager();
            using (Form form = new Form())
            {
                Panel left = new Panel { Dock = DockStyle.Left, Width = 600 };
                Panel right = new Panel { Dock = DockStyle.Fill };
                // Left docks to the side at 600 pixels and right fills the rest, so each view has
                // a container of its own.
                form.Controls.AddRange(new Control[] { right, left });
                left.Controls.Add(first.GenerateViewItemUserControl());
                right.Controls.Add(second.GenerateViewItemUserControl());
                form.Show();
                Application.DoEvents();

                // Two managers from one plug-in give two separate controls, one per panel.
                Assert.Single(left.Controls.OfType<SCViewControl>());
                Assert.Single(right.Controls.OfType<SCViewControl>());
            }

            // The form closed with its views, as the client disposes a view item's control when
            // another workspace is chosen; coming back shows the view item again.
            using (Form form = new Form())
            {
                form.Controls.Add(first.GenerateViewItemUserControl());
                form.Show();
                Application.DoEvents();

                Assert.Single(form.Controls.OfType<SCViewControl>());
            }
        }

        [Fact]
        public void WithoutADataServerTheViewOpensEmptyWhenTheLogInIsCancelled()
        {
            // A free port is found by binding port 0 and then closed, so the saved log-in points
            // at nothing.
            TcpListener unused = new TcpListener(IPAddress.Loopback, 0);
            unused.Start();
            // Reloads the log-in the constructor saved and changes only its port.
            ClientConfiguration login = ClientConfiguration.LoadConfig(CultureInfo.CurrentUICulture);
            login.ServerPort = ((IPEndPoint)unused.LocalEndpoint).Port;
            unused.Stop();
            login.SaveConfig();

            // What reaches the window's message loop would end the host's Application.Run.
            List<Exception> unhandled = new List<Exception>();
            ThreadExceptionEventHandler handler = (sender, e) => unhandled.Add(e.Exception);
            Application.ThreadException += handler;
            SCViewControl view;
            try
            {
                using (System.Windows.Forms.Timer canceller = new System.Windows.Forms.Timer())
                {
                    // Cancels the log-in dialog that the failed automatic log-in opens.
                    canceller.Interval = 100;
                    // A Windows Forms timer also ticks inside a dialog's modal loop on this
                    // thread, so this closes the log-in dialog while ShowView is still waiting on
                    // it.
                    canceller.Tick += (sender, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => f.Close());
                    canceller.Start();
                    using (ShowView(out view))
                    {
                        // With the log-in cancelled, the grid is empty, and the later check shows
                        // that nothing reached ThreadException.
                        Assert.Empty(Find<DataGridView>(view, "dataGridView1").Rows);
                    }
                }
            }
            finally
            {
                Application.ThreadException -= handler;
            }
            Assert.Empty(unhandled);
        }

        [Fact]
        public void AnAddedRowIsStoredWithTheRightsTicked()
        {
            SCViewControl view;
            using (ShowView(out view))
            {
                DataGridView grid = Find<DataGridView>(view, "dataGridView1");
                // Add appends the new row at the end of the grid.
                Find<Button>(view, "btnAdd").PerformClick();
                DataGridViewRow row = grid.Rows[grid.Rows.Count - 1];

                grid.CurrentCell = row.Cells["colNumber"];
                // Typed into the cell's editing control, as a user would, rather than set as the
                // cell value.
                grid.EditingControl.Text = "EVNEW";
                // Mono's grid refuses the first try to leave a combo box cell whose text the view
                // has just added to the suggestions, and takes the second, as a second click does.
                grid.CurrentCell = row.Cells["colCountry"];
                grid.CurrentCell = row.Cells["colCountry"];
            }

            // The new row is expected on the server with a 60-minute validity and both rights on,
            // without any rights being ticked here.
            AccessRecord stored = Stored("EVNEW");
            Assert.Equal(60, (stored.ValidTo - stored.ValidFrom).TotalMinutes);
            LPAccessEntryRule rule = Rule(stored);
            Assert.True(rule.AllowEntrance);
            Assert.True(rule.AllowExit);
        }

        [Fact]
        public void AllowMovesTheEndOfValidityToFiveMinutesFromNow()
        {
            // The entry started 30 minutes ago and its validity ended 20 minutes ago.
            DateTime from = DateTime.Now.AddMinutes(-30);
            Entry("EVGO", "Courier", from, from.AddMinutes(10), true, true);

            SCViewControl view;
            using (ShowView(out view))
            {
                ChooseRange(view, from.AddHours(-1), from.AddHours(1));
                DataGridView grid = Find<DataGridView>(view, "dataGridView1");
                DataGridViewRow row = Row(view, "EVGO");
                DateTime before = DateTime.Now;
                // OnCellContentClick is protected, so reflection calls it to raise
                // CellContentClick on the Allow cell, as a click on its content would.
                typeof(DataGridView).GetMethod("OnCellContentClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(grid, new object[] { new DataGridViewCellEventArgs(grid.Columns["colAllow"].Index, row.Index) });
                DateTime after = DateTime.Now;

                // ValidTo must be five minutes after the click, within a second either side of the
                // times taken around it.
                Assert.InRange(Stored("EVGO").ValidTo, before.AddMinutes(5).AddSeconds(-1), after.AddMinutes(5).AddSeconds(1));
                // The duration then reads 35 minutes: from 30 minutes ago to five minutes ahead.
                Assert.Equal("35", row.Cells["colDuration"].Value);
            }
        }

        [Fact]
        public void SendExportMailsTheListAsCsvWithOneQuotedRowPerEntry()
        {
            // A local SMTP receiver, whose port goes into the view's settings.
            SmtpListener smtp = new SmtpListener();

            ViewConfiguration settings = new ViewConfiguration();
            settings.SendEmailTo = "gate@example.org";
            settings.SMTPSettings.Server = "127.0.0.1";
            settings.SMTPSettings.Port = smtp.Port;
            settings.SMTPSettings.SenderEmail = "visitors@example.org";
            // The view reads its settings from DorraDor\EvdeVel.xml in the profile, so the file is
            // written before the view is created.
            Directory.CreateDirectory(profile + "\\DorraDor");
            using (FileStream file = File.Create(profile + "\\DorraDor\\EvdeVel.xml"))
            {
                new XmlSerializer(typeof(ViewConfiguration)).Serialize(file, settings);
            }

            DateTime day = DateTime.Today.AddDays(60).AddHours(9);
            // The company contains the separator ";", so the export has to quote it, and 45
            // minutes is the duration checked below.
            Entry("EVX1", "Smith; Sons", day, day.AddMinutes(45), true, true);
            Entry("EVX2", "Plain", day.AddHours(1), day.AddHours(2), true, true);

            SCViewControl view;
            using (ShowView(out view))
            {
                ChooseRange(view, day.AddHours(-1), day.AddHours(3));
                using (System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer())
                {
                    // Closes the message box that reports the mail as sent.
                    closer.Interval = 100;
                    // Closes the message box from inside its modal loop, which lets PerformClick
                    // return.
                    closer.Tick += (sender, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => f.Close());
                    closer.Start();
                    Find<Button>(view, "btnExport").PerformClick();
                }
            }
            // Waits up to 10 s for the text of the SMTP session.
            string mail = smtp.WaitForSession(10000);
            smtp.Dispose();

            Assert.Contains("To: gate@example.org", mail);
            // Captures the attachment's file name and its base64 body, which ends at the first
            // character outside the base64 alphabet and line breaks.
            Match attachment = Regex.Match(mail, "filename=(\\S+)\r\n\r\n([A-Za-z0-9+/=\r\n]+)");
            // The export leaves its file in the temp folder under the attachment's name, and the
            // test removes it.
            File.Delete(Path.Combine(Path.GetTempPath(), attachment.Groups[1].Value));
            // Decoded as UTF-8 and split into lines; Trim drops the trailing line break, so a
            // header and two rows give 3 lines.
            string[] lines = Encoding.UTF8.GetString(Convert.FromBase64String(attachment.Groups[2].Value)).Trim().Split('\n');
            Assert.Equal("Number;Company;Country;Date;Duration (minutes);Date/Time Arrived", lines[0]);
            Assert.Equal(3, lines.Length);
            Assert.StartsWith("EVX1;\"Smith; Sons\";DE;", lines[1]);
            // EVX1's row ends with its 45-minute duration and an empty arrival field, because no
            // plate was read for it.
            Assert.EndsWith(";45;", lines[1]);
            Assert.StartsWith("EVX2;Plain;DE;", lines[2]);
        }
    }
}
