/*
 * Tests drive the access table editor through its private controls, reached by reflection, and
 * call its grid click handler directly. Each test stores entries under its own UnitID, clicks
 * search to fill the grid, then selects rows, changes boxes and clicks save or delete. The results
 * are read back from the server with Stored. Stored and GridPlates both sort by plate, so
 * assertions index results in alphabetical order. Several tests check edits of several rows at
 * once: a field changed in the editor goes to every selected entry, while untouched fields keep
 * each entry's own value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LPPASSLib;
using ObnoRel;
using Tests.BrabeBex;
using Xunit;

namespace Tests.LPPASSLib
{
    /// <summary>
    /// The access table editor on a shown form, logged in to a data server, driven through its own
    /// buttons, boxes and grid; each test works in a module of its own.
    /// </summary>
    public class LPAccessEditControlTests : IClassFixture<DataServerFixture>, IDisposable
    {
        /// <summary>
        /// A full GUID as module name; Stored filters on it, so each test sees its own entries and
        /// entries of all modules only.
        /// </summary>
        private readonly string module = Guid.NewGuid().ToString("N");
        /// <summary>
        /// Kept for opening a second, read-only connection in the delete test.
        /// </summary>
        private readonly DataServerFixture server;
        private readonly DataServerClient client;
        private readonly LPAccessForm form = new LPAccessForm();

        public LPAccessEditControlTests(DataServerFixture server)
        {
            this.server = server;
            client = server.Connect();
            form.Show();
            // Init binds the editor to a client and module; tests call it again to switch to the
            // no-module table or to a read-only user.
            form.LPControl.Init(client, module);
        }

        public void Dispose()
        {
            form.Dispose();
            client.Disconnect();
        }

        private T Get<T>(string field)
        {
            // A misnamed field makes GetField return null, and the call then fails with a
            // NullReferenceException.
            return (T)typeof(LPAccessEditControl).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form.LPControl);
        }

        private DataGridView Grid
        {
            get { return Get<DataGridView>("dataGridViewAccessRecs"); }
        }

        private IEnumerable<string> GridPlates
        {
            // Values come from the colCarNumber cell of every grid row, sorted so comparisons do
            // not depend on the grid's order.
            get { return Grid.Rows.Cast<DataGridViewRow>().Select(row => (string)row.Cells["colCarNumber"].Value).OrderBy(p => p); }
        }

        /// <summary>
        /// Selects the rows of these plates and clicks the grid, as the mouse does.
        /// </summary>
        private void ClickRows(params string[] plates)
        {
            Grid.ClearSelection();
            foreach (DataGridViewRow row in Grid.Rows)
                row.Selected = plates.Contains((string)row.Cells["colCarNumber"].Value);
            // Selecting rows from code raises no Click, so the handler is invoked directly to make
            // the editor load the selected entries.
            typeof(LPAccessEditControl).GetMethod("dataGridViewAccessRecs_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form.LPControl, new object[] { Grid, EventArgs.Empty });
        }

        private List<LPAccessEntry> Stored()
        {
            AccessRecordFilter filter = new AccessRecordFilter();
            filter.UnitID = module;
            // The server's records for this module are wrapped as entries and sorted by plate,
            // e.g. MX1 before MX2.
            return client.GetAccessRecords(filter).Select(r => new LPAccessEntry(r)).OrderBy(e => e.DBRecord.LicensePlateNumber).ToList();
        }

        /// <summary>
        /// A null unit means this test's module, while "" makes an entry of all modules.
        /// </summary>
        private void Store(string plate, string driver, LPAccessEntryRule rule, int validFromYear = 2024, string unit = null)
        {
            LPAccessEntry entry = new LPAccessEntry();
            entry.DBRecord.LicensePlateNumber = plate;
            entry.DBRecord.DriverName = driver;
            entry.DBRecord.UnitID = unit ?? module;
            entry.DBRecord.ValidFrom = new DateTime(validFromYear, 1, 1);
            // ValidTo is six years after ValidFrom: 2024 gives 2030 and 2025 gives 2031.
            entry.DBRecord.ValidTo = new DateTime(validFromYear + 6, 1, 1);
            entry.Rule = rule;
            entry.Save(client);
        }

        [Fact]
        public void EntrySavedInTheEditorIsStoredAndFoundByItsPlate()
        {
            Get<Button>("buttonAdd").PerformClick();
            Get<TextBox>("tbCarNumber").Text = "AB123CD";
            Get<TextBox>("tbDriverName").Text = "Ann Driver";
            Get<CheckBox>("cbAllowEntrance").Checked = true;
            Get<CheckBox>("cbAdvancedRules").Checked = true;
            Get<CheckBox>("cbUseTimeDiapason").Checked = true;
            Get<DateTimePicker>("dtpTimeDiapasonFrom").Value = DateTime.Today.AddHours(8);
            Get<DateTimePicker>("dtpTimeDiapasonTo").Value = DateTime.Today.AddHours(18);
            Get<CheckBox>("cbUseWeeklyChedule").Checked = true;
            Get<CheckBox>("cbMon").Checked = true;
            Get<Button>("buttonSave").PerformClick();

            LPAccessEntry stored = Assert.Single(Stored());
            Assert.Equal("AB123CD", stored.DBRecord.LicensePlateNumber);
            Assert.Equal("Ann Driver", stored.DBRecord.DriverName);
            Assert.True(stored.Rule.AllowEntrance);
            Assert.False(stored.Rule.AllowExit);
            // Today at 8 and 18 hours with Monday ticked appears as "[08:00:00 - 18:00:00];
            // [Mon]".
            Assert.Equal("[08:00:00 - 18:00:00]; [Mon]", stored.GetAdvancedRulesAsString());

            Store("XY999", "Other", new LPAccessEntryRule());
            // The search matches part of a plate, so "123C" finds AB123CD but not XY999.
            Get<TextBox>("tbSearchCarNum").Text = "123C";
            Get<Button>("buttonSearch").PerformClick();
            Assert.Equal(new[] { "AB123CD" }, GridPlates);
        }

        [Fact]
        public void SeveralEntriesEditedAtOnceKeepTheirMixedFields()
        {
            // MX1 and MX2 differ in entrance, time window and days. Only exit is changed in the
            // editor, so MX1 keeps its entrance and window, and MX2 shows "[All Time]".
            Store("MX1", "Ann", new LPAccessEntryRule { AllowEntrance = true, AdvancedRuleEnabled = true, UseTimeDiapason = true, TimeDiapasonFrom = DateTime.Today.AddHours(8), TimeDiapasonTo = DateTime.Today.AddHours(18), UseWeekSchedule = true, ScheduleOnMonday = true });
            Store("MX2", "Bob", new LPAccessEntryRule { AdvancedRuleEnabled = true, UseWeekSchedule = true, ScheduleOnTuesday = true });
            Get<Button>("buttonSearch").PerformClick();

            ClickRows("MX1", "MX2");
            Get<CheckBox>("cbAllowExit").Checked = true;
            Get<Button>("buttonSave").PerformClick();

            List<LPAccessEntry> stored = Stored();
            Assert.Equal(new[] { "MX1", "MX2" }, stored.Select(e => e.DBRecord.LicensePlateNumber));
            Assert.Equal(new[] { "Ann", "Bob" }, stored.Select(e => e.DBRecord.DriverName));
            Assert.Equal(new[] { true, false }, stored.Select(e => e.Rule.AllowEntrance));
            Assert.Equal(new[] { true, true }, stored.Select(e => e.Rule.AllowExit));
            Assert.Equal(new[] { "[08:00:00 - 18:00:00]; [Mon]", "[All Time]; [Tue]" }, stored.Select(e => e.GetAdvancedRulesAsString()));

            // After the mixed edit, one click on a single entry's time window box turns it on.
            ClickRows("MX2");
            CheckBox useTimeWindow = Get<CheckBox>("cbUseTimeDiapason");
            // OnClick runs the box's own click handling as a user's click does, which setting
            // Checked would bypass.
            typeof(CheckBox).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(useTimeWindow, new object[] { EventArgs.Empty });
            Get<Button>("buttonSave").PerformClick();
            // Index 1 is MX2 in plate order.
            Assert.True(Stored()[1].Rule.UseTimeDiapason);
        }

        [Fact]
        public void SeveralEntriesEditedAtOnceKeepTheirOwnTimeWindowsAndValidityDates()
        {
            Store("QR222ST", "Ann", new LPAccessEntryRule { AllowEntrance = true, AdvancedRuleEnabled = true, UseTimeDiapason = true, TimeDiapasonFrom = DateTime.Today.AddHours(7), TimeDiapasonTo = DateTime.Today.AddHours(9) });
            // XY987ZT's window runs from 22:00 past midnight to 06:00, and its validity starts in
            // 2025.
            Store("XY987ZT", "Bob", new LPAccessEntryRule { AllowEntrance = true, AdvancedRuleEnabled = true, UseTimeDiapason = true, TimeDiapasonFrom = DateTime.Today.AddHours(22), TimeDiapasonTo = DateTime.Today.AddHours(6) }, 2025);
            Get<Button>("buttonSearch").PerformClick();

            ClickRows("QR222ST", "XY987ZT");
            Get<CheckBox>("cbAllowEntrance").Checked = false;
            Get<Button>("buttonSave").PerformClick();

            List<LPAccessEntry> stored = Stored();
            Assert.Equal(new[] { false, false }, stored.Select(e => e.Rule.AllowEntrance));
            // Neither entry has a week schedule, which appears as "[All week days]".
            Assert.Equal(new[] { "[07:00:00 - 09:00:00]; [All week days]", "[22:00:00 - 06:00:00]; [All week days]" }, stored.Select(e => e.GetAdvancedRulesAsString()));
            Assert.Equal(new[] { new DateTime(2024, 1, 1), new DateTime(2025, 1, 1) }, stored.Select(e => e.DBRecord.ValidFrom));
            Assert.Equal(new[] { new DateTime(2030, 1, 1), new DateTime(2031, 1, 1) }, stored.Select(e => e.DBRecord.ValidTo));

            // With the window on for one and off for the other, turning it on for both keeps each one's times.
            Store("NW333", "Cy", new LPAccessEntryRule { AdvancedRuleEnabled = true, TimeDiapasonFrom = DateTime.Today.AddHours(12), TimeDiapasonTo = DateTime.Today.AddHours(13) });
            Get<Button>("buttonSearch").PerformClick();
            ClickRows("NW333", "QR222ST");
            Get<CheckBox>("cbUseTimeDiapason").Checked = true;
            Get<Button>("buttonSave").PerformClick();
            // In plate order NW333 and QR222ST are the first two. NW333 gets its own 12 to 13
            // window and QR222ST keeps 7 to 9.
            Assert.Equal(new[] { "[12:00:00 - 13:00:00]; [All week days]", "[07:00:00 - 09:00:00]; [All week days]" }, Stored().Take(2).Select(e => e.GetAdvancedRulesAsString()));
        }

        [Fact]
        public void SavedEntriesKeepWhetherTheyAreVisibleInAllModulesOrInTheirOwn()
        {
            Store("AM1", "Ann", new LPAccessEntryRule());
            Store("AM2", "Bob", new LPAccessEntryRule(), unit: "");
            try
            {
                Get<Button>("buttonSearch").PerformClick();
                ClickRows("AM1", "AM2");
                // One entry of the module and one of all modules leave cbAllModules undecided.
                Assert.Equal(CheckState.Indeterminate, Get<CheckBox>("cbAllModules").CheckState);
                Get<CheckBox>("cbAllowExit").Checked = true;
                Get<Button>("buttonSave").PerformClick();
                // The filter on this module also returns the all-modules entry, and saving leaves
                // each entry's UnitID as it was.
                Assert.Equal(new[] { module, "" }, Stored().Select(e => e.DBRecord.UnitID));

                // The client's table (no module) leaves an entry of a module in it.
                form.LPControl.Init(client, "");
                ClickRows("AM1");
                Get<CheckBox>("cbAllowExit").Checked = false;
                Get<Button>("buttonSave").PerformClick();
                Assert.Equal(module, Stored()[0].DBRecord.UnitID);
            }
            finally
            {
                // An entry of all modules would show in the other tests' modules.
                client.DeleteAccessRecords(Stored().Where(e => e.DBRecord.UnitID == "").Select(e => e.DBRecord.ID).ToList());
            }
        }

        [Fact]
        public void AnEntryReportsItsSaveAndDeleteWhenTheServerDidThem()
        {
            LPAccessEntry entry = new LPAccessEntry();
            entry.DBRecord.LicensePlateNumber = "SV1";
            entry.DBRecord.UnitID = module;
            // Save reports 1 for creating the entry and again for updating it.
            Assert.Equal(1, entry.Save(client));
            entry.Rule.AllowExit = true;
            Assert.Equal(1, entry.Save(client));
            Assert.True(Assert.Single(Stored()).Rule.AllowExit);
            Assert.Equal(1, entry.Delete(client));
        }

        [Fact]
        public void DeleteRemovesWhatTheGridShowsRemoved()
        {
            foreach (string plate in new[] { "DL1", "DL2", "DL3" })
                Store(plate, "", new LPAccessEntryRule());
            Get<Button>("buttonSearch").PerformClick();

            // A click on DL1, then the selection moves to DL2 without a click (keyboard).
            ClickRows("DL1");
            Grid.ClearSelection();
            Grid.Rows.Cast<DataGridViewRow>().Single(row => (string)row.Cells["colCarNumber"].Value == "DL2").Selected = true;

            // The delete asks for confirmation. A timer tick finds a "Yes" button among the open
            // forms' direct controls, clicks it once and stops.
            Timer confirm = new Timer { Interval = 50 };
            confirm.Tick += (sender, e) =>
            {
                foreach (Form open in Application.OpenForms)
                    foreach (Control control in open.Controls)
                        if (control is Button && control.Text == "Yes")
                        {
                            confirm.Stop();
                            ((Button)control).PerformClick();
                            return;
                        }
            };
            confirm.Start();
            Get<Button>("buttonDelete").PerformClick();

            // DL2, selected without a click, is removed and DL1 is kept, so the delete acts on the
            // current selection, not the last clicked row.
            Assert.Equal(new[] { "DL1", "DL3" }, GridPlates);
            Assert.Equal(new[] { "DL1", "DL3" }, Stored().Select(e => e.DBRecord.LicensePlateNumber));

            // A delete the server refuses (the user may only read) leaves the row.
            DataServerClient viewer = server.Connect("viewer", DataServerFixture.ViewerPassword);
            // The same module opened by a user who may only read; the same timer answers the
            // confirmation again.
            form.LPControl.Init(viewer, module);
            ClickRows("DL3");
            confirm.Start();
            Get<Button>("buttonDelete").PerformClick();
            confirm.Dispose();
            viewer.Disconnect();
            // The refused delete leaves DL3 in the grid.
            Assert.Equal(new[] { "DL1", "DL3" }, GridPlates);
        }
    }
}
