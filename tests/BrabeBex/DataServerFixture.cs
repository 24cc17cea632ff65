/*
 * Starts one data server per test class on a loopback port the OS reports free. The server is
 * configured through a BrabeBex.xml that WriteSettings serializes into a fresh temporary folder
 * before MyServer is built from it. Connect gives each test a DataServerClient that is already
 * connected and logged in. Dispose stops the server and deletes the folder with everything the
 * server stored.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Xml.Serialization;
using BrabeBex;
using ObnoRel;
using Xunit;

namespace Tests.BrabeBex
{
    /// <summary>
    /// A data server (MyServer, as Service1 starts it) on a free loopback port, with its settings,
    /// database and archive in a temporary folder; accounts "operator" (Read, Write) and
    /// "viewer" (Read).
    /// </summary>
    public class DataServerFixture : IDisposable
    {
        public const string OperatorPassword = "gate-keeper";
        public const string ViewerPassword = "look-only";

        public readonly string Folder = Path.Combine(Path.GetTempPath(), "brabebex-" + Guid.NewGuid().ToString("N"));
        public readonly int Port;
        public readonly MyServer Server;

        public DataServerFixture() : this(1024)
        {
        }

        internal DataServerFixture(long maxDatabaseFileSize)
        {
            // Binding port 0 makes the OS pick a free port; the listener is stopped at once so the
            // server can bind the same port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            string configPath = WriteSettings(Folder, Port, maxDatabaseFileSize);
            // The settings file must exist before MyServer is built, since it is given only the
            // file's path; Start is called only once Ready holds.
            Server = new MyServer(configPath);
            Assert.True(Server.Ready);
            Server.Start();
        }

        /// <summary>
        /// Writes BrabeBex.xml into the folder, with the archive and database in it.
        /// </summary>
        internal static string WriteSettings(string folder, int port, long maxDatabaseFileSize)
        {
            Directory.CreateDirectory(folder);
            ServerConfig config = new ServerConfig();
            config.server_port = port;
            config.atchivePath = Path.Combine(folder, "archive");
            config.databasePath = Path.Combine(folder, "db");
            config.maxDatabaseFileSize = maxDatabaseFileSize;
            // Accounts hold the hash from Password.GetPasswordHash, the same value the raw LOGIN
            // requests in the tests send.
            config.userAccounts.Add(new UserAccount("operator", Password.GetPasswordHash(OperatorPassword), UserPermissions.Read | UserPermissions.Write));
            config.userAccounts.Add(new UserAccount("viewer", Password.GetPasswordHash(ViewerPassword), UserPermissions.Read));
            string configPath = Path.Combine(folder, "BrabeBex.xml");
            using (StreamWriter writer = new StreamWriter(configPath))
            {
                new XmlSerializer(typeof(ServerConfig)).Serialize(writer, config);
            }
            return configPath;
        }

        public DataServerClient Connect(string user = "operator", string password = OperatorPassword)
        {
            DataServerClient client = new DataServerClient();
            client.Host = "127.0.0.1";
            client.Port = Port;
            string error;
            Assert.True(client.Connect(5000, out error), error);
            int errorCode;
            // A refused log-in fails the test and shows the server's error code.
            Assert.True(client.Login(user, password, out errorCode), "log-in error " + errorCode);
            return client;
        }

        public void Dispose()
        {
            Server.Stop();
            Directory.Delete(Folder, true);
        }
    }
}
