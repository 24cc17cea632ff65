using System.IO;
using System.Windows.Forms;
using BrabeBex;
using DWLPRDataSrvMng;
using ObnoRel;
using Tests.BrabeBex;
using Xunit;

namespace Tests.DWLPRDataSrvMng
{
    public class FormConfigTests
    {
        /// <summary>
        /// The window opens the settings a running data server uses, a user is added there, and
        /// the server started again on the saved file lets that user and the old ones log in.
        /// </summary>
        [Fact]
        public void UserAddedInTheWindowLogsInAfterTheServerRestarts()
        {
            using (DataServerFixture server = new DataServerFixture())
            using (FormConfig form = new FormConfig(Path.Combine(server.Folder, "BrabeBex.xml")))
            {
                form.Show();
                form.Controls.Find("tbUserName", true)[0].Text = "guard";
                form.Controls.Find("tbPassword", true)[0].Text = "night-shift";
                ((CheckBox)form.Controls.Find("cbWrite", true)[0]).Checked = true;
                ((Button)form.Controls.Find("btnSetUser", true)[0]).PerformClick();
                form.SaveSettings(Path.Combine(server.Folder, "BrabeBex.xml"));

                server.Server.Stop();
                MyServer restarted = new MyServer(Path.Combine(server.Folder, "BrabeBex.xml"));
                restarted.Start();
                try
                {
                    DataServerClient guard = server.Connect("guard", "night-shift");
                    Assert.Equal(UserPermissions.Read | UserPermissions.Write, guard.Permissions);
                    guard.Disconnect();
                    server.Connect("viewer", DataServerFixture.ViewerPassword).Disconnect();
                }
                finally
                {
                    restarted.Stop();
                }
            }
        }
    }
}
