using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ClientPluginHost;
using DWBarrierClientPlugin;
using ObnoRel;
using Tests.BrabeBex;
using Xunit;

namespace Tests.DWBarrierClientPlugin
{
    /// <summary>
    /// The barrier client plug-in in the example client host, logged in to a data server.
    /// </summary>
    public class LPPASSClientControlTests : IClassFixture<DataServerFixture>
    {
        private readonly DataServerFixture server;

        public LPPASSClientControlTests(DataServerFixture server)
        {
            this.server = server;
        }

        private static T Get<T>(object owner, string field)
        {
            // Reads a private instance field by reflection; the name must match the field exactly.
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        [Fact]
        public void SearchWithShowOnlyBarrierRecordsListsOnlyRecordsTaggedLPP()
        {
            // USERPROFILE points into the test folder so the plug-in's saved choice lands there.
            // It is restored in finally.
            string profile = Path.Combine(server.Folder, "profile");
            string oldProfile = Environment.GetEnvironmentVariable("USERPROFILE");
            Environment.SetEnvironmentVariable("USERPROFILE", profile);
            DataServerClient client = server.Connect();
            try
            {
                foreach (string comments in new[] { "[LPP] entrance", "Plate edited", "Lost ticket", "" })
                {
                    LicensePlate plate = new LicensePlate();
                    // The numbers come out BR14, BR12, BR11 and BR0, one for each comment length.
                    plate.LicensePlateNumber = "BR" + comments.Length;
                    plate.RegDateTime = DateTime.Now;
                    plate.Comments = comments;
                    Assert.True(client.CreateRecord(plate));
                }

                LPPASSClientControl plugin = (LPPASSClientControl)HostForm.LoadPlugin(typeof(LPPASSClientControl).Assembly.Location);
                plugin.AdjustCulture();
                using (HostForm host = new HostForm(client, plugin))
                {
                    plugin.Init(host);
                    host.Show();
                    Get<TextBox>(host, "textBoxPlate").Text = "BR%";
                    Button search = host.Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<Button>()).Single(b => b.Text == "Search");
                    DataGridView grid = Get<DataGridView>(host, "grid");

                    search.PerformClick();
                    // All four records match "BR%".
                    Assert.Equal(4, grid.Rows.Count);

                    Get<CheckBox>(plugin, "cbShowOnlyBarrierRecs").Checked = true;
                    search.PerformClick();
                    // Only the comment starting "[LPP]" counts as a barrier record.
                    Assert.Equal("[LPP] entrance", Assert.Single(grid.Rows.Cast<DataGridViewRow>()).Cells["colComments"].Value);

                    // The choice is kept for the next start.
                    LPPASSClientControl next = new LPPASSClientControl();
                    next.Init(host);
                    Assert.True(Get<CheckBox>(next, "cbShowOnlyBarrierRecs").Checked);
                }
            }
            finally
            {
                client.Disconnect();
                Environment.SetEnvironmentVariable("USERPROFILE", oldProfile);
            }
        }
    }
}
