/*
 * Loads the black-list client plug-in from its assembly file through the example host and hosts it
 * on one data-server connection with its events registered. A second connection then fires event
 * 10 carrying a serialized BlackListMessage. The test pumps the message loop for up to 10 seconds
 * until a NotificationForm opens, and it checks that form's plate text and photo through its
 * private fields.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BlackListClientPlugin;
using BlackListLib;
using ClientPluginHost;
using ObnoRel;
using Tests.BrabeBex;
using Xunit;

namespace Tests.BlackListClientPlugin
{
    /// <summary>
    /// The black-list client plug-in in the example client host, logged in to a data server.
    /// </summary>
    public class BlackListClientControlTests : IClassFixture<DataServerFixture>
    {
        private readonly DataServerFixture server;

        public BlackListClientControlTests(DataServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void ABlackListEventFiredAtTheDataServerOpensANotificationFormWithThePlateAndPhoto()
        {
            DataServerClient client = server.Connect();
            // This second connection does the LPR server's part, so the event reaches the plug-in
            // only by way of the data server.
            DataServerClient lprServer = server.Connect();
            BlackListClientControl plugin = (BlackListClientControl)HostForm.LoadPlugin(typeof(BlackListClientControl).Assembly.Location);
            using (HostForm host = new HostForm(client, plugin))
            {
                plugin.Init(host);
                Assert.True(client.RegisterServerEvents(plugin.RegisteredEvents));
                host.Show();

                BlackListMessage message = new BlackListMessage { Message = "AB123", PlateRecordID = 7 };
                using (Bitmap photo = new Bitmap(64, 48))
                using (MemoryStream ms = new MemoryStream())
                {
                    photo.Save(ms, ImageFormat.Jpeg);
                    message.PhotoFileData = ms.ToArray();
                }
                // The payload holds the plate, record ID 7 and a 64×48 JPEG.
                Assert.True(lprServer.FireServerEvent(10, BlackListMessage.SerializeMessage(message)));

                NotificationForm shown = null;
                int start = Environment.TickCount;
                // Application.DoEvents lets the UI thread run, so the plug-in can open its form
                // while the test loop waits.
                while (shown == null && Environment.TickCount - start < 10000)
                {
                    Application.DoEvents();
                    shown = Application.OpenForms.OfType<NotificationForm>().FirstOrDefault();
                    Thread.Sleep(10);
                }

                Assert.NotNull(shown);
                // This gives the form one more pass of the message loop before its fields are
                // read.
                Application.DoEvents();
                Assert.Equal("AB123", Get<TextBox>(shown, "tbNotificationMessage").Text);
                // A width of 64 shows that the JPEG bytes came through and decoded back to the
                // sent photo.
                Assert.Equal(64, Get<PictureBox>(shown, "pbLicenseImage").Image.Width);
                shown.Close();
            }
            lprServer.Disconnect();
            client.Disconnect();
        }

        private static T Get<T>(object owner, string field)
        {
            // Reads a private instance field by name, so renaming a field in the form or control
            // breaks this lookup.
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }
    }
}
