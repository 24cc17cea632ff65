using System;
using System.IO;
using System.Linq;
using BrabeBex;
using ObnoRel;
using Xunit;

namespace Tests.BrabeBex
{
    public class DatabaseFileTests
    {
        private static LicensePlate Reading(string number, DateTime when)
        {
            LicensePlate plate = new LicensePlate();
            plate.LicensePlateNumber = number;
            plate.RegDateTime = when;
            plate.CameraUID = "cam-roll";
            plate.ServerUID = "hw-roll";
            return plate;
        }

        /// <summary>
        /// With a size limit of 0 every message finds the database file full: the server moves it
        /// aside under the dates of its journal and goes on in a new file, ids going on. It gets
        /// that limit once the journal holds a reading, as a file with an empty journal is not
        /// moved.
        /// </summary>
        [Fact]
        public void FullDatabaseFileRollsOverToANewOne()
        {
            using (DataServerFixture server = new DataServerFixture())
            {
                // As an LPR server stores readings, logged in as a user with Write permission.
                DataServerClient client = server.Connect();
                LicensePlate first = Reading("RO900", new DateTime(2020, 1, 1, 8, 0, 0));
                LicensePlate second = Reading("RO901", new DateTime(2021, 1, 1, 8, 0, 0));
                Assert.True(client.CreateRecord(first));
                server.Server.Stop();
                for (int i = 0; i < 50 && client.IsConnected(); i++)
                    System.Threading.Thread.Sleep(100);
                MyServer full = new MyServer(DataServerFixture.WriteSettings(server.Folder, server.Port, 0));
                full.Start();
                string error;
                Assert.True(client.CheckConnection(out error), error);
                Assert.True(client.CreateRecord(second));
                Assert.Equal(first.ID + 1, second.ID);
                WagonRecord wagon = new WagonRecord();
                wagon.number = "RO902";
                wagon.cfg = "";
                Assert.True(client.CreateRecord2(wagon));

                Assert.Equal(new[] { "20200101-20200101.sdf", "20210101-20210101.sdf", "MELBEVIAData.sdf" },
                    Directory.GetFiles(Path.Combine(server.Folder, "db"), "*.sdf").Select(Path.GetFileName).OrderBy(name => name));
                LicensePlateFilter filter = new LicensePlateFilter();
                filter.PlateNumber = "RO90%";
                Assert.Equal(new[] { first.ID, second.ID }, client.GetRecords(filter).Select(plate => plate.ID));
                WagonRecordFilter wagonFilter = new WagonRecordFilter();
                wagonFilter.Number = "RO902";
                Assert.Single(client.GetRecords2(wagonFilter));
                client.Disconnect();
                full.Stop();
            }
        }

        /// <summary>
        /// When the data server restarts, CheckConnection connects and logs in again with the
        /// password the client logged in with.
        /// </summary>
        [Fact]
        public void ClientLogsInAgainAfterTheServerRestarts()
        {
            using (DataServerFixture server = new DataServerFixture())
            {
                DataServerClient client = server.Connect();
                server.Server.Stop();
                for (int i = 0; i < 50 && client.IsConnected(); i++)
                    System.Threading.Thread.Sleep(100);
                MyServer restarted = new MyServer(Path.Combine(server.Folder, "BrabeBex.xml"));
                restarted.Start();
                try
                {
                    string error;
                    Assert.True(client.CheckConnection(out error), error);
                    Assert.True(client.IsConnected());
                    Assert.NotNull(client.GetRecords(new LicensePlateFilter()));
                }
                finally
                {
                    client.Disconnect();
                    restarted.Stop();
                }
            }
        }

        /// <summary>
        /// Settings the server can't read are kept as they are, and it doesn't start on defaults.
        /// </summary>
        [Fact]
        public void UnreadableSettingsFileIsKept()
        {
            string folder = Path.Combine(Path.GetTempPath(), "brabebex-" + Guid.NewGuid().ToString("N"));
            string configPath = DataServerFixture.WriteSettings(folder, 1, 1024);
            File.WriteAllText(configPath, File.ReadAllText(configPath).Replace("<maxDatabaseFileSize>1024<", "<maxDatabaseFileSize>1 GB<"));
            try
            {
                MyServer server = new MyServer(configPath);
                Assert.False(server.Ready);
                Assert.Contains("<maxDatabaseFileSize>1 GB<", File.ReadAllText(configPath));
                Assert.Contains("<UserName>operator</UserName>", File.ReadAllText(configPath));
                server.Stop();
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// A database file the server can't open keeps it from becoming ready; the service then
        /// stops it, and so does its finalizer.
        /// </summary>
        [Fact]
        public void ServerThatNeverBecameReadyStops()
        {
            string folder = Path.Combine(Path.GetTempPath(), "brabebex-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "db"));
            File.WriteAllText(Path.Combine(folder, "db", "broken.sdf"), "not a database file, only some text to fill it");
            try
            {
                MyServer server = new MyServer(DataServerFixture.WriteSettings(folder, 1, 1024));
                Assert.False(server.Ready);
                server.Stop();
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
