/*
 * Exercises each kind of request the data server answers, with each test talking over TCP to the
 * one MyServer of DataServerFixture. Most tests go through DataServerClient; some use a bare SCS
 * messenger that sends the text protocol by hand. The server and its database are shared by all
 * tests in the class, so each test uses its own plate numbers and filters by them, and records
 * left by other tests do not change its counts. Reading builds sample plate records, Find queries
 * them by number, and Send pairs a text request with its reply.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using Hik.Communication.Scs.Client;
using Hik.Communication.Scs.Communication.EndPoints.Tcp;
using Hik.Communication.Scs.Communication.Messages;
using Hik.Communication.Scs.Communication.Messengers;
using Hik.Communication.Scs.Server;
using ObnoRel;
using Xunit;

namespace Tests.BrabeBex
{
    /// <summary>
    /// Each request of the data server, sent by DataServerClient over TCP to a running MyServer.
    /// </summary>
    public class DataServerTests : IClassFixture<DataServerFixture>
    {
        private readonly DataServerFixture server;

        public DataServerTests(DataServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// Derives every text field from the number, so a test can check that camera, LPR server
        /// and names round-trip for its own plate; for "CM700" the camera ID is "cam-cm700".
        /// </summary>
        private static LicensePlate Reading(string number, DateTime when)
        {
            LicensePlate plate = new LicensePlate();
            plate.LicensePlateNumber = number;
            plate.CountryCode = "DE";
            plate.RegDateTime = when;
            plate.CameraUID = "cam-" + number.ToLower();
            plate.CameraName = "Gate " + number;
            plate.ServerUID = "hw-" + number.ToLower();
            plate.LPRServerName = "LPR " + number;
            plate.PlateRectangle = new Rectangle(10, 20, 100, 30);
            plate.ConfLevel = ConfidenceLevel.High;
            return plate;
        }

        private static LicensePlateCollection Find(DataServerClient client, string number, bool showDeleted = false)
        {
            LicensePlateFilter filter = new LicensePlateFilter();
            filter.PlateNumber = number;
            // Deleted records are left out unless showDeleted is true.
            filter.ShowDeleted = showDeleted;
            return client.GetRecords(filter);
        }

        [Fact]
        public void LogInTakesTheRightPasswordOnly()
        {
            // Connect logs in as operator, whom the fixture gave Read and Write.
            DataServerClient client = server.Connect();
            Assert.Equal(UserPermissions.Read | UserPermissions.Write, client.Permissions);

            int errorCode;
            // The test expects the same error code 4 for a wrong password and for an unknown user.
            Assert.False(client.Login("operator", "wrong", out errorCode));
            Assert.Equal(4, errorCode);
            Assert.False(client.Login("nobody", DataServerFixture.OperatorPassword, out errorCode));
            Assert.Equal(4, errorCode);
            client.Disconnect();

            // Log-in is expected to match the user name regardless of case: "VIEWER" logs in as
            // viewer and gets Read only.
            DataServerClient viewer = server.Connect("VIEWER", DataServerFixture.ViewerPassword);
            Assert.Equal(UserPermissions.Read, viewer.Permissions);
            viewer.Disconnect();
        }

        [Fact]
        public void PlateRecordAndPhotoAreStoredAndFound()
        {
            DataServerClient client = server.Connect();
            // A fixed seed of 3 makes the photo bytes repeatable, so the downloaded copy can be
            // compared byte for byte.
            byte[] photo = new byte[300000];
            new Random(3).NextBytes(photo);
            // Photo paths are relative to the archive, with a backslash between the day folder and
            // the file name.
            string photoPath = "2024-05-01\\10-00-00-000_PH100(DE).jpg";
            Assert.True(client.PutRemoteFile(photo, photoPath));

            LicensePlate plate = Reading("PH100", new DateTime(2024, 5, 1, 10, 0, 0));
            plate.PhotoPath = photoPath;
            Assert.True(client.CreateRecord(plate));
            // CreateRecord writes the new ID back into the passed object.
            Assert.True(plate.ID > 0);
            Assert.True(client.CreateRecord(Reading("PH101", new DateTime(2024, 6, 1, 10, 0, 0))));

            LicensePlate found = Assert.Single(Find(client, "PH100"));
            Assert.Equal(plate.ID, found.ID);
            Assert.Equal("DE", found.CountryCode);
            Assert.Equal(plate.RegDateTime, found.RegDateTime);
            Assert.Equal("Gate PH100", found.CameraName);
            Assert.Equal("LPR PH100", found.LPRServerName);
            Assert.Equal(new Rectangle(10, 20, 100, 30), found.PlateRectangle);
            Assert.Equal(ConfidenceLevel.High, found.ConfLevel);
            // The record keeps the photo path, so the file is fetched through it; a path with no
            // file behind it returns null.
            Assert.Equal(photo, client.GetRemoteFile(found.PhotoPath));
            Assert.Null(client.GetRemoteFile("2024-05-01\\missing.jpg"));

            LicensePlateFilter byDate = new LicensePlateFilter();
            // % is a wildcard here, so the pattern matches both PH100 and PH101; the date range
            // set next lies between the two readings and keeps only PH101.
            byDate.PlateNumber = "PH10%";
            Assert.Equal(2, client.GetRecords(byDate).Count);
            byDate.DateFrom = new DateTime(2024, 5, 15);
            byDate.DateTo = new DateTime(2024, 6, 15);
            Assert.Equal("PH101", Assert.Single(client.GetRecords(byDate)).LicensePlateNumber);
            client.Disconnect();
        }

        [Fact]
        public void PlateRecordIsUpdated()
        {
            DataServerClient client = server.Connect();
            LicensePlate plate = Reading("UP200", new DateTime(2024, 5, 2, 8, 0, 0));
            Assert.True(client.CreateRecord(plate));

            plate.LicensePlateNumber = "UP201";
            plate.Comments = "[LPP] entry";
            plate.AccessID = 7;
            Assert.True(client.UpdateRecord(plate));

            // Updating changes the stored number in place, so the old number no longer finds
            // anything.
            Assert.Empty(Find(client, "UP200"));
            LicensePlate found = Assert.Single(Find(client, "UP201"));
            Assert.Equal("[LPP] entry", found.Comments);
            Assert.Equal(7, found.AccessID);
            client.Disconnect();
        }

        [Fact]
        public void DeletedPlateRecordIsHiddenAndNeedsWritePermission()
        {
            DataServerClient client = server.Connect();
            LicensePlate plate = Reading("DL300", new DateTime(2024, 5, 3, 8, 0, 0));
            Assert.True(client.CreateRecord(plate));

            DataServerClient viewer = server.Connect("viewer", DataServerFixture.ViewerPassword);
            // A Read-only account's delete is refused, and the record stays visible to it.
            Assert.False(viewer.DeleteRecords(new List<long> { plate.ID }));
            Assert.Single(Find(viewer, "DL300"));
            viewer.Disconnect();

            Assert.True(client.DeleteRecords(new List<long> { plate.ID }));
            Assert.Empty(Find(client, "DL300"));
            // Deleting only marks the record: it is still returned when ShowDeleted is set,
            // flagged Deleted and stamped with the deleting user's name.
            LicensePlate deleted = Assert.Single(Find(client, "DL300", true));
            Assert.True(deleted.Deleted);
            Assert.Equal("operator", deleted.ModifyUserName);
            client.Disconnect();
        }

        [Fact]
        public void WritesNeedALogInWithWritePermission()
        {
            DataServerClient client = server.Connect();
            LicensePlate plate = Reading("WP900", new DateTime(2024, 5, 7, 8, 0, 0));
            Assert.True(client.CreateRecord(plate));

            // loggedOut connects but never logs in, so each write below is tried once with Read
            // permission only and once with no log-in at all.
            DataServerClient loggedOut = new DataServerClient();
            loggedOut.Host = "127.0.0.1";
            loggedOut.Port = server.Port;
            string error;
            Assert.True(loggedOut.Connect(5000, out error), error);
            foreach (DataServerClient reader in new[] { server.Connect("viewer", DataServerFixture.ViewerPassword), loggedOut })
            {
                Assert.False(reader.CreateRecord(Reading("WP901", new DateTime(2024, 5, 7, 9, 0, 0))));
                // Only the local copy is renamed; the refused update must leave the stored WP900
                // as it is.
                plate.LicensePlateNumber = "WP902";
                Assert.False(reader.UpdateRecord(plate));
                Assert.False(reader.PutRemoteFile(new byte[] { 1 }, "2024-05-07\\WP900.jpg"));
                AccessRecord entry = new AccessRecord();
                entry.LicensePlateNumber = "WP903";
                Assert.False(reader.CreateAccessRecord(entry));
                WagonRecord wagon = new WagonRecord();
                wagon.number = "WP904";
                wagon.cfg = "";
                Assert.False(reader.CreateRecord2(wagon));
                reader.Disconnect();
            }

            // The operator then sees none of the five writes: the plate keeps its number, and no
            // file, access record or wagon was added.
            Assert.Equal("WP900", Assert.Single(Find(client, "WP90%")).LicensePlateNumber);
            Assert.Null(client.GetRemoteFile("2024-05-07\\WP900.jpg"));
            AccessRecordFilter entries = new AccessRecordFilter();
            entries.Number = "WP903";
            Assert.Empty(client.GetAccessRecords(entries));
            WagonRecordFilter wagons = new WagonRecordFilter();
            wagons.Number = "WP904";
            Assert.Empty(client.GetRecords2(wagons));
            client.Disconnect();
        }

        [Fact]
        public void FileNamesLeadingOutOfTheArchiveAreRefused()
        {
            DataServerClient client = server.Connect();
            // Both names climb one folder above the archive, to where the settings file lives, so
            // neither may be written or read.
            Assert.False(client.PutRemoteFile(new byte[] { 1 }, "..\\beside.jpg"));
            Assert.False(File.Exists(Path.Combine(server.Folder, "beside.jpg")));
            Assert.Null(client.GetRemoteFile("..\\BrabeBex.xml"));
            client.Disconnect();
        }

        /// <summary>
        /// Counts how often it is read from a stream; the data server's messages never carry it.
        /// </summary>
        [Serializable]
        public class NotARecord
        {
            /// <summary>
            /// Static so it counts across every deserialized instance; only
            /// MessageOfAnotherSerializableTypeIsNotRead uses it.
            /// </summary>
            public static int Read;

            /// <summary>
            /// The formatter calls this after it has read an instance, so any deserialization of
            /// the type raises Read.
            /// </summary>
            [OnDeserialized]
            private void OnDeserialized(StreamingContext context)
            {
                Read++;
            }
        }

        /// <summary>
        /// A message carrying another serializable type in place of a record is refused unread,
        /// by the data server and by DataServerClient.
        /// </summary>
        [Fact]
        public void MessageOfAnotherSerializableTypeIsNotRead()
        {
            MemoryStream stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, new NotARecord());
            // other holds a BinaryFormatter stream of NotARecord, the payload both halves of the
            // test put where a record would be.
            byte[] other = stream.ToArray();

            IScsClient raw = ScsClientFactory.CreateClient(new ScsTcpEndPoint("127.0.0.1", server.Port));
            SynchronizedMessenger<IScsClient> messenger = new SynchronizedMessenger<IScsClient>(raw);
            messenger.Start();
            raw.Connect();
            // The text log-in sends the user name and password hash separated by @, with a
            // trailing @.
            Assert.StartsWith("OK", Send(messenger, "LOGIN|operator@" + Password.GetPasswordHash(DataServerFixture.OperatorPassword) + "@"));
            // A raw request is the command text padded with zero bytes to a 128-byte header,
            // followed by the serialized payload.
            byte[] head = Encoding.UTF8.GetBytes("NEW_RECORD|");
            Array.Resize(ref head, 128);
            ScsRawDataMessage request = new ScsRawDataMessage(head.Concat(other).ToArray());
            messenger.SendMessage(request);
            // The server answers the refused payload with the text "1", paired to the request by
            // its message ID.
            Assert.Equal("1", messenger.ReceiveMessage<ScsTextMessage>(5000, request.MessageId).Text);
            raw.Disconnect();

            // For the client's side, a bare SCS server on another free port plays the data server
            // and answers any request with the foreign payload.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            IScsServer otherServer = ScsServerFactory.CreateServer(new ScsTcpEndPoint(port));
            // Giving the reply the request's message ID lets the client's synchronous wait take it
            // as the answer.
            otherServer.ClientConnected += (sender, e) => e.Client.MessageReceived +=
                (client, m) => e.Client.SendMessage(new ScsRawDataMessage(other, m.Message.MessageId));
            otherServer.Start();
            DataServerClient reader = new DataServerClient();
            reader.Host = "127.0.0.1";
            reader.Port = port;
            string error;
            Assert.True(reader.Connect(5000, out error), error);
            // DataServerClient is expected to throw exactly Exception instead of reading the
            // reply.
            Assert.Throws<Exception>(() => reader.GetRecords(new LicensePlateFilter()));
            reader.Disconnect();
            otherServer.Stop();

            // OnDeserialized never ran on the server or the client, so neither side read the
            // payload.
            Assert.Equal(0, NotARecord.Read);
        }

        [Fact]
        public void AccessRecordsAreCreatedQueriedUpdatedAndDeleted()
        {
            DataServerClient client = server.Connect();
            AccessRecord gate = new AccessRecord();
            gate.LicensePlateNumber = "AC400";
            gate.DriverName = "Ann";
            gate.UnitID = "gate-1";
            // gate is valid from a day ago to a day from now and bound to gate-1; anyUnit has no
            // unit and a period long past; otherUnit is bound to gate-2.
            gate.ValidFrom = DateTime.Now.AddDays(-1);
            gate.ValidTo = DateTime.Now.AddDays(1);
            AccessRecord anyUnit = new AccessRecord();
            anyUnit.LicensePlateNumber = "AC401";
            anyUnit.DriverName = "Ben";
            anyUnit.ValidFrom = new DateTime(2020, 1, 1);
            anyUnit.ValidTo = new DateTime(2020, 2, 1);
            AccessRecord otherUnit = new AccessRecord();
            otherUnit.LicensePlateNumber = "AC402";
            otherUnit.UnitID = "gate-2";
            Assert.True(client.CreateAccessRecord(gate));
            Assert.True(client.CreateAccessRecord(anyUnit));
            Assert.True(client.CreateAccessRecord(otherUnit));

            AccessRecordFilter filter = new AccessRecordFilter();
            filter.Number = "AC40%";
            // NumberLike makes the number a pattern with % as wildcard, matching all three.
            filter.NumberLike = true;
            Assert.Equal(3, client.GetAccessRecords(filter).Count);
            filter.UnitID = "gate-1";
            // A unit filter also returns records without a unit, but not those of another unit;
            // the expected order is AC400 then AC401.
            Assert.Equal(new[] { "AC400", "AC401" }, client.GetAccessRecords(filter).Select(r => r.LicensePlateNumber));
            // Only gate's period includes the current time.
            filter.ReturnCurrentlyValidRecords = true;
            Assert.Equal("AC400", Assert.Single(client.GetAccessRecords(filter)).LicensePlateNumber);
            filter = new AccessRecordFilter();
            // Only AC401 is expected, its period overlapping this range.
            filter.ValidFrom = new DateTime(2019, 12, 1);
            filter.ValidTo = new DateTime(2020, 1, 15);
            Assert.Equal("AC401", Assert.Single(client.GetAccessRecords(filter)).LicensePlateNumber);

            gate.DriverName = "Anna";
            // The update finds the record by the ID that CreateAccessRecord wrote into gate.
            Assert.True(client.UpdateAccessRecord(gate));
            filter = new AccessRecordFilter();
            filter.Number = "AC400";
            Assert.Equal("Anna", Assert.Single(client.GetAccessRecords(filter)).DriverName);

            Assert.True(client.DeleteAccessRecords(new List<long> { gate.ID }));
            Assert.Empty(client.GetAccessRecords(filter));
            client.Disconnect();
        }

        [Fact]
        public void WagonsPhotosGroupsAndMembershipsAreCreatedQueriedUpdatedAndDeleted()
        {
            DataServerClient client = server.Connect();
            WagonRecord wagon = new WagonRecord();
            wagon.number = "WG500";
            wagon.dt = new DateTime(2024, 5, 4, 9, 0, 0);
            wagon.sensor_on = wagon.dt;
            wagon.sensor_off = wagon.dt.AddSeconds(3);
            wagon.cfg = "";
            wagon.lane = 2;
            wagon.confirmed = 1;
            Assert.True(client.CreateRecord2(wagon));
            WagonPhotoRecord photo = new WagonPhotoRecord();
            // The photo links to the wagon through the ID that CreateRecord2 wrote into wagon.
            photo.wagon_id = (int)wagon.ID;
            photo.image_path = "wagons\\WG500.jpg";
            photo.dt = wagon.dt;
            Assert.True(client.CreateRecord2(photo));

            WagonRecordFilter wagonFilter = new WagonRecordFilter();
            wagonFilter.Number = "WG500";
            WagonRecord foundWagon = (WagonRecord)Assert.Single(client.GetRecords2(wagonFilter));
            Assert.Equal(2, foundWagon.lane);
            Assert.Equal(1, foundWagon.confirmed);
            wagon.lane = 3;
            Assert.True(client.UpdateRecord2(wagon));
            Assert.Equal(3, ((WagonRecord)Assert.Single(client.GetRecords2(wagonFilter))).lane);
            WagonPhotoRecordFilter photoFilter = new WagonPhotoRecordFilter();
            photoFilter.wagonID = (int)wagon.ID;
            Assert.Equal("wagons\\WG500.jpg", ((WagonPhotoRecord)Assert.Single(client.GetRecords2(photoFilter))).image_path);

            // Deleting records of the second kind needs the record type; deleting the wagon also
            // removes its photo, as the empty photo query shows.
            Assert.True(client.DeleteRecords2(new List<long> { wagon.ID }, typeof(WagonRecord)));
            Assert.Empty(client.GetRecords2(wagonFilter));
            Assert.Empty(client.GetRecords2(photoFilter));

            AccessRecord member = new AccessRecord();
            member.LicensePlateNumber = "GR600";
            Assert.True(client.CreateAccessRecord(member));
            AccessGroupRecord group = new AccessGroupRecord();
            group.Name = "Staff";
            group.Description = "";
            Assert.True(client.CreateRecord2(group));
            AccessGroupAccessRecord membership = new AccessGroupAccessRecord();
            membership.AccessID = (int)member.ID;
            membership.AccessGroupID = (int)group.ID;
            Assert.True(client.CreateRecord2(membership));

            group.Name = "Staff 2";
            Assert.True(client.UpdateRecord2(group));
            AccessGroupRecordFilter groupFilter = new AccessGroupRecordFilter();
            groupFilter.Name = "Staff 2";
            Assert.Equal(group.ID, Assert.Single(client.GetRecords2(groupFilter)).ID);
            // GroupID selects access records in that group, and GetGroupString fills GroupString
            // with the group's name, here the renamed one.
            AccessRecordFilter inGroup = new AccessRecordFilter();
            inGroup.GroupID = (int)group.ID;
            inGroup.GetGroupString = true;
            Assert.Equal("Staff 2", Assert.Single(client.GetAccessRecords(inGroup)).GroupString);

            AccessGroupAccessRecordFilter membershipFilter = new AccessGroupAccessRecordFilter();
            membershipFilter.AccessGroupID = (int)group.ID;
            Assert.Equal(membership.ID, Assert.Single(client.GetRecords2(membershipFilter)).ID);
            Assert.True(client.DeleteRecords2(new List<long> { membership.ID }, typeof(AccessGroupAccessRecord)));
            // With the membership gone, the access record no longer belongs to the group.
            Assert.Empty(client.GetAccessRecords(inGroup));
            Assert.True(client.DeleteRecords2(new List<long> { group.ID }, typeof(AccessGroupRecord)));
            Assert.Empty(client.GetRecords2(groupFilter));
            client.Disconnect();
        }

        [Fact]
        public void FiredEventReachesOnlyClientsThatRegisteredIt()
        {
            DataServerClient listener = server.Connect();
            DataServerClient other = server.Connect();
            // The operator password also logs in the "$operator" user name; this client fires the
            // event.
            DataServerClient lprServer = server.Connect("$operator");
            List<byte[]> heard = new List<byte[]>();
            List<byte[]> heardByOther = new List<byte[]>();
            ManualResetEvent arrived = new ManualResetEvent(false);
            // The handler may run on a thread other than the test's, so arrived signals the test
            // once event 10 has come in.
            listener.OnServerEventReceived += (sender, id, param) => { if (id == 10) { heard.Add(param); arrived.Set(); } };
            other.OnServerEventReceived += (sender, id, param) => heardByOther.Add(param);
            Assert.True(listener.RegisterServerEvents(new List<int> { 10 }));
            Assert.True(other.RegisterServerEvents(new List<int> { 11 }));

            // The server is expected to forward event 10 with its bytes only to clients that
            // registered that ID.
            Assert.True(lprServer.FireServerEvent(10, new byte[] { 1, 2, 3 }));

            Assert.True(arrived.WaitOne(5000));
            Assert.Equal(new byte[] { 1, 2, 3 }, heard.Single());
            // A further round trip on other's connection gives any event sent to it time to arrive
            // before heardByOther is checked to be empty.
            Assert.True(other.RegisterServerEvents(new List<int> { 11 }));
            Assert.Empty(heardByOther);
            listener.Disconnect();
            other.Disconnect();
            lprServer.Disconnect();
        }

        [Fact]
        public void CameraAndServerListsHoldWhatTheRecordsNamed()
        {
            DataServerClient client = server.Connect();
            LicensePlate plate = Reading("CM700", new DateTime(2024, 5, 5, 8, 0, 0));
            plate.CameraMilestoneUID = "ms-1";
            Assert.True(client.CreateRecord(plate));
            plate.CameraName = "Gate CM700 renamed";
            // Saving the same plate again with a new camera name must update the one camera entry,
            // not add a second.
            Assert.True(client.CreateRecord(plate));

            List<CameraInfo> cameras;
            Assert.True(client.GetCameras(out cameras));
            // The lists report the IDs upper-cased, so "cam-cm700" is found as "CAM-CM700".
            CameraInfo camera = Assert.Single(cameras, c => c.guid == "CAM-CM700");
            Assert.Equal("Gate CM700 renamed", camera.name);
            Assert.Equal("ms-1", camera.milestone_guid);
            List<ServerInfo> servers;
            Assert.True(client.GetLPRServers(out servers));
            Assert.Equal("LPR CM700", Assert.Single(servers, s => s.hardware_id == "HW-CM700").name);
            client.Disconnect();
        }

        [Fact]
        public void EditChangesNumberCountryAndComment()
        {
            DataServerClient client = server.Connect();
            LicensePlate plate = Reading("ED800", new DateTime(2024, 5, 6, 8, 0, 0));
            Assert.True(client.CreateRecord(plate));

            IScsClient raw = ScsClientFactory.CreateClient(new ScsTcpEndPoint("127.0.0.1", server.Port));
            SynchronizedMessenger<IScsClient> messenger = new SynchronizedMessenger<IScsClient>(raw);
            messenger.Start();
            raw.Connect();
            // EDIT takes the ID, new number, country and comment separated by @; sent before
            // log-in, the test expects the reply "1".
            Assert.Equal("1", Send(messenger, "EDIT|" + plate.ID + "@ED801@PL@read wrong"));
            Assert.StartsWith("OK", Send(messenger, "LOGIN|operator@" + Password.GetPasswordHash(DataServerFixture.OperatorPassword) + "@"));
            Assert.Equal("OK", Send(messenger, "EDIT|" + plate.ID + "@ED801@PL@read wrong"));
            // With ID 0 and without the comment part, the test expects FAILED.
            Assert.Equal("FAILED", Send(messenger, "EDIT|0@ED801@PL"));
            raw.Disconnect();

            LicensePlate edited = Assert.Single(Find(client, "ED801"));
            Assert.Equal("PL", edited.CountryCode);
            Assert.Equal("read wrong", edited.Comments);
            // An edit also sets the record's Edited flag.
            Assert.True(edited.Edited);
            client.Disconnect();
        }

        private static string Send(SynchronizedMessenger<IScsClient> messenger, string text)
        {
            // The reply is matched to the request by its message ID and waited for up to 5000 ms.
            ScsTextMessage request = new ScsTextMessage(text);
            messenger.SendMessage(request);
            return messenger.ReceiveMessage<ScsTextMessage>(5000, request.MessageId).Text;
        }
    }
}
