using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.Xml;
using System.Diagnostics;
using System.IO;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using Hik.Communication.Scs.Server;
using Hik.Communication.Scs.Communication.Messages;
using Hik.Communication.Scs.Communication.Messengers;

namespace BrabeBex
{
    /// <summary>
    /// One instance owns the listener, the loaded configuration, the list of connected clients and
    /// the list of data files, and it serializes message handling with lock(this).
    /// </summary>
    public class MyServer
    {
        /// <summary>
        /// Listener made by ScsServerFactory for config.server_port. It stays null when the
        /// constructor returns before that step, which is why Stop tests it and why Start may only
        /// follow a true Ready.
        /// </summary>
        private IScsServer server;
        /// <summary>
        /// Becomes true only as the constructor's final statement, so either early return
        /// (unreadable config, failed InitializeServer) leaves Ready false.
        /// </summary>
        private bool bReady = false;
        /// <summary>
        /// Settings read from or written to the XML file at configPath. Once the constructor gets
        /// past loading, maxClients is 999 and queryMaxRows is at least 100.
        /// </summary>
        private ServerConfig config;
        private string exeDir;
        /// <summary>
        /// Bounds of the SQL datetime range. The access record handlers swap DateTime.MinValue and
        /// MaxValue for these before binding, because .NET's year-1 minimum is below what a
        /// datetime column accepts.
        /// </summary>
        public readonly DateTime SqlDateTimeMin = new DateTime(1753, 1, 1);
        public readonly DateTime SqlDateTimeMax = new DateTime(9999, 12, 31);

        /// <summary>
        /// Event source for Log; the constructor registers it under the Application log when it
        /// does not exist yet.
        /// </summary>
        private string eventLogSource = "BrabeBex";
        private string eventLogName = "Application";
        /// <summary>
        /// Root folder for PUT_FILE and GET_FILE, taken from config.atchivePath. Both handlers
        /// resolve the requested relative name under it and refuse any full path that does not
        /// start inside it.
        /// </summary>
        private string archivePath = "";
        /// <summary>
        /// One ServerClient per connected socket, holding its login name, permissions, server flag
        /// and event subscriptions. The connect handlers add and remove entries, and LOGIN and
        /// FIRE_EVENT read the list, each under lock(this).
        /// </summary>
        private List<ServerClient> clients = new List<ServerClient>();

        /// <summary>
        /// Connection string of the main data file. Every insert (journal, access, wagon, camera
        /// and server rows) and the size check in CheckDatabaseSize use only this file.
        /// </summary>
        private string connectionString = "";
        /// <summary>
        /// Connection strings for every .sdf in the data folder, the main file among them. Reads,
        /// updates and deletes loop over this list, so after a rotation the renamed older files are
        /// searched as well.
        /// </summary>
        private List<string> additionalConnectionStrings = new List<string>();

        /// <summary>
        /// Starts in this order: event source, configuration, main data file, file list, schema
        /// additions, listener, archive folder. A failure in reading the config or in
        /// InitializeServer returns at once with Ready false; other failures are only logged.
        /// </summary>
        public MyServer(string configPath)
        {
            // The event source is set up first so that Log can write any error met further down.
            if (!EventLog.SourceExists(eventLogSource))
            {
                EventLog.CreateEventSource(eventLogSource, eventLogName);
            }
            Trace("#1");
            // An existing config is patched and loaded here; a missing one is left to the defaults
            // block below, which creates it.
            if (File.Exists(configPath))
            {
                try
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(configPath);

                    // The query is made from the document node. A null result adds an empty
                    // licenseKey element under the root and saves the file before the serializer
                    // reads it again.
                    XmlNode currNode = xmlDoc.SelectSingleNode("licenseKey");

                    if (currNode == null)
                    {
                        XmlNode licNode = xmlDoc.CreateNode(XmlNodeType.Element, "licenseKey", "");
                        licNode.InnerText = "";
                        XmlElement root = xmlDoc.DocumentElement;
                        root.AppendChild(licNode);
                        xmlDoc.Save(configPath);
                    }

                    // The file is read a second time, this time through XmlSerializer into
                    // ServerConfig, so the saved licenseKey change is part of what gets loaded.
                    XmlSerializer ser = new XmlSerializer(typeof(ServerConfig));
                    TextReader reader = new StreamReader(configPath);
                    config = (ServerConfig)ser.Deserialize(reader);
                    // The configured limit is overwritten; LOGIN compares its count of logged-in
                    // non-server clients against this 999.
                    config.maxClients = 999;
                    reader.Close();
                    // Values below 100 are raised to 100. For example, a configured 20 becomes
                    // 100, so the TOP clause in GET_RECORDS is never below 100.
                    if (config.queryMaxRows < 100)
                    {
                        config.queryMaxRows = 100;
                    }
                    // With no accounts LOGIN could never succeed. An admin account with a fixed
                    // stored hash and Read plus Write is therefore added, and the config file is
                    // rewritten with it.
                    if (config.userAccounts.Count == 0)
                    {
                        config.userAccounts.Add(new ObnoRel.UserAccount("admin", "21232F297A57A5A743894A0E4A801FC3", ObnoRel.UserPermissions.Read | ObnoRel.UserPermissions.Write));

                        XmlSerializer ser1 = new XmlSerializer(typeof(ServerConfig));
                        TextWriter textWriter = new StreamWriter(configPath);
                        ser1.Serialize(textWriter, config);
                        textWriter.Close();
                    }
                }

                catch (Exception ex)
                {
                    config = null;
                    // The file is kept for the user to mend, and the server doesn't start.
                    Log("Unable to read configuration file. Error: " + ex.Message, EventLogEntryType.Error);
                    return;
                }
            }
            Trace("#2");
            // Reached when the file was absent. The defaults carry the same admin account; a
            // failure to write the new file is logged, and the in-memory defaults stay in use.
            if (config == null)
            {
                config = new ServerConfig();
                config.userAccounts.Add(new ObnoRel.UserAccount("admin", "21232F297A57A5A743894A0E4A801FC3", ObnoRel.UserPermissions.Read | ObnoRel.UserPermissions.Write));
                config.maxClients = 999;
                try
                {
                    XmlSerializer ser = new XmlSerializer(typeof(ServerConfig));
                    TextWriter textWriter = new StreamWriter(configPath);
                    ser.Serialize(textWriter, config);
                    textWriter.Close();

                    Log("New configuration file created.");
                }

                catch (Exception ex)
                {
                    Log("Unable to create configuration file. Error: " + ex.Message, EventLogEntryType.Error);
                }
            }
            // Set again so that both the loaded path and the default path end with the same limit.
            config.maxClients = 999;
            Trace("#3");
            if (config == null)
            {
                return;
            }
            Trace("#4");
            // Folder of the assembly holding MyServer; a shipped data file is looked for there.
            exeDir = Path.GetDirectoryName(Assembly.GetAssembly(typeof(MyServer)).Location);

            // Path of the main data file. CheckDatabaseSize builds the same name to find the file
            // it measures and replaces.
            string databaseFileName = config.databasePath + "\\" + "MELBEVIAData.sdf";
            // When no main file exists, one is produced in this order: move a file of that name
            // from the program folder, otherwise write out the copy embedded as a resource.
            if (!File.Exists(databaseFileName))
            {
                // CreateDirectory does nothing when the folder is already there, so this also
                // covers a first run with a new databasePath.
                Directory.CreateDirectory(Path.GetDirectoryName(databaseFileName));
                Trace("#4.1");
                string defaultDatabaseFilePath = exeDir + "\\MELBEVIAData.sdf";

                if (File.Exists(defaultDatabaseFilePath))
                {
                    try
                    {
                        Trace("#4.2");
                        // File.Move takes the file away from the program folder, so any later
                        // start that finds the main file missing falls through to the embedded
                        // copy.
                        File.Move(defaultDatabaseFilePath, databaseFileName);
                        Trace("#4.3");
                    }
                    catch
                    {
                        Log("Unable to move database file to new location.", EventLogEntryType.Error);
                    }
                }
                else
                {
                    try
                    {
                        Trace("#4.4");
                        Assembly assembly = Assembly.GetExecutingAssembly();
                        // The manifest resource is read in one Read call of its full length and
                        // written to the main path; CheckDatabaseSize uses the same steps when it
                        // starts a new file.
                        Stream resourceStream = assembly.GetManifestResourceStream("BrabeBex.MELBEVIAData.sdf");
                        byte[] bytes = new byte[resourceStream.Length];
                        resourceStream.Read(bytes, 0, (int)resourceStream.Length);
                        File.WriteAllBytes(databaseFileName, bytes);
                        Trace("#4.5");
                    }
                    catch
                    {
                        Log("Unable to create new database file from resources.", EventLogEntryType.Error);
                    }
                }
            }
            // Max Database Size is given in megabytes, so the engine lets the file grow to 4000
            // MB. The connection strings in the file list carry the same setting.
            connectionString = "Data Source = " + databaseFileName + ";Max Database Size=4000";
            // Runs after the main file has been put in place, so the file list includes it.
            LoadConnectionStrings();
            Trace("#5 cs=" + connectionString);
            // A file that cannot be opened stops construction here, with Ready false and no
            // listener created.
            if (!InitializeServer())
            {
                bReady = false;
                return;
            }
            Trace("#6");
            try
            {
                // Creating the TCP listener does not start it; Start does that. The handlers are
                // attached before any client can connect.
                server = ScsServerFactory.CreateServer(new Hik.Communication.Scs.Communication.EndPoints.Tcp.ScsTcpEndPoint(config.server_port));
                server.ClientConnected += new EventHandler<ServerClientEventArgs>(Server_ClientConnected);
                server.ClientDisconnected += new EventHandler<ServerClientEventArgs>(Server_ClientDisconnected);
            }
            catch (Exception ex)
            {
                Log("Unable to initialize server. Error: " + ex.Message, EventLogEntryType.Error);
            }
            Trace("#7");
            // The archive folder is created when missing, so PUT_FILE only has to create the
            // subfolders named in a file name.
            archivePath = config.atchivePath;
            if (!Directory.Exists(archivePath))
            {
                Directory.CreateDirectory(archivePath);
            }
            Trace("#8");
            // Errors caught and logged in the steps above do not stop this; only the two early
            // returns leave Ready false.
            bReady = true;
        }

        /// <summary>
        /// Rebuilds the file list from the .sdf files found in config.databasePath. It is called at
        /// start and again after CheckDatabaseSize has renamed the main file and created a new one.
        /// </summary>
        private void LoadConnectionStrings()
        {
            // Cleared first, so a rescan after rotation does not list a file twice.
            additionalConnectionStrings.Clear();

            string[] files = Directory.GetFiles(config.databasePath);
            foreach (string file in files)
            {
                // The extension test ignores case, so x.sdf and x.SDF are both added. The main
                // file is among them because it lies in the same folder.
                if (Path.GetExtension(file).ToUpper() == ".SDF")
                {
                    // Uses the same size setting as the main connection string, so every file
                    // opens with the same cap.
                    additionalConnectionStrings.Add("Data Source = " + file + ";Max Database Size=4000");
                }
            }
        }

        /// <summary>
        /// Hashes the key with ObnoRel.Password.GetPasswordHash and scans the 50 by 20
        /// Static.keyhash table row by row. It returns the row index of the first equal cell, or 0
        /// when no cell matches.
        /// </summary>
        int dlk(string key)
        {
            string realKeyHash = ObnoRel.Password.GetPasswordHash(key);
            for(int i=0; i<50; i++)
            {
                for(int j=0; j<20; j++)
                {
                    if(Static.keyhash[i, j] == realKeyHash)
                    {
                        return i;
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// True only when the constructor ran to its end. Start needs this, because the listener is
        /// not created on the early-return paths.
        /// </summary>
        public bool Ready { get { return bReady; } }

        /// <summary>
        /// The finalizer stops the listener through Stop, which also copes with a null listener.
        /// </summary>
        ~MyServer()
        {
            Stop();
        }

        /// <summary>
        /// Applies the list of schema additions to each data file in the file list, one statement
        /// at a time. It returns false as soon as a file cannot be opened, and true otherwise, even
        /// when every statement failed.
        /// </summary>
        private bool InitializeServer()
        {
            foreach (string connStr in additionalConnectionStrings)
            {
                try
                {
                    SqlCeConnection conn = new SqlCeConnection(connStr);
                    conn.Open();

                    // These statements add the columns and tables the handlers use: the journal
                    // edit, comment and access columns, the camera MILESTONE_ID, and the WAGON,
                    // WAGON_PHOTO, AccessGroup and AccessGroupAccess tables.
                    List<string> sqlList = new List<string>();
                    sqlList.Add("ALTER TABLE Journal ADD COLUMN EDITED NVARCHAR(1), DELETED NVARCHAR(1), EDIT_USER NVARCHAR(40), EDIT_DT DATETIME");
                    sqlList.Add("ALTER TABLE Journal ADD COLUMN COMMENTS NVARCHAR(128)");
                    sqlList.Add("ALTER TABLE Journal ADD COLUMN ACCESS_ID INT, ACCESS_DIR INT");
                    sqlList.Add("ALTER TABLE Camera ADD MILESTONE_ID NVARCHAR(100)");
                    sqlList.Add(@"CREATE TABLE WAGON (
                            ID int IDENTITY(1,1) NOT NULL,
                            DT DATETIME,
                            NUM NVARCHAR(20),
                            DIRECTION INT,
                            LANE INT,
                            MANUAL INT,
                            PROCESSOR_NR INT,
                            BACK_PROCESSOR_NR INT,   
                            CFG NVARCHAR(100),
                            SENSOR_ON DATETIME,
                            SENSOR_OFF DATETIME,
                            SENSOR_ON_MSEC INT,
                            SENSOR_OFF_MSEC INT,
                            CONFIRMED INT)");
                    sqlList.Add(@"CREATE TABLE WAGON_PHOTO (
                            ID int IDENTITY(1,1) NOT NULL,
                            WAGON_ID INT,
                            IMAGE_PATH NVARCHAR(255),
                            CAMERA_ID INT,
                            DT DATETIME)");
                    // Runs after the CREATE TABLE, so MSEC is added both to a table just made here
                    // and to one that already existed without it.
                    sqlList.Add("ALTER TABLE WAGON_PHOTO ADD MSEC INT");
                    sqlList.Add("ALTER TABLE Camera ALTER COLUMN CAMERA_GUID nvarchar(512)");
                    sqlList.Add("ALTER TABLE Camera ALTER COLUMN MILESTONE_ID nvarchar(512)");
                    sqlList.Add(@"CREATE TABLE AccessGroup (
                            ID int IDENTITY(1,1) NOT NULL,
                            NAME NVARCHAR(100),
                            DESCRIPTION NVARCHAR(1024))");
                    sqlList.Add(@"CREATE TABLE AccessGroupAccess (
                            ID int IDENTITY(1,1) NOT NULL,
                            ACCESS_ID INT,
                            ACCESSGROUP_ID INT)");

                    // Set by any failing statement. On a file already upgraded, the CREATE TABLE
                    // statements fail because the tables exist, so the success message is logged
                    // only when every statement went through.
                    bool errWasDuringDbUpgrade = false;
                    foreach (string strSQL in sqlList)
                    {
                        // Each statement has its own try, so a statement that was already applied
                        // does not stop the rest.
                        try
                        {
                            SqlCeCommand sqlComm = conn.CreateCommand();
                            sqlComm.CommandText = strSQL;
                            sqlComm.ExecuteNonQuery();
                        }
                        catch (Exception)
                        {
                            errWasDuringDbUpgrade = true;
                        }
                    }

                    if (!errWasDuringDbUpgrade)
                    {
                        Log("Database upgrade performed successfully", EventLogEntryType.Warning);
                    }

                    conn.Close();
                }
                catch (Exception)
                {
                    Log("Cannot initialize database.", EventLogEntryType.Error);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Starts accepting clients. This is valid only after a construction that left Ready true,
        /// because the listener is otherwise null.
        /// </summary>
        public void Start()
        {
            server.Start();
        }

        /// <summary>
        /// Called directly and from the finalizer.
        /// </summary>
        public void Stop()
        {
            // A server that never became ready has no listener to stop.
            if (server != null)
            {
                server.Stop();
            }
        }

        void Trace(string message)
        {
        }

        /// <summary>
        /// Writes one entry under eventLogSource; entries default to Information with event ID 0.
        /// </summary>
        void Log(string message, EventLogEntryType eventType = EventLogEntryType.Information, int eventID = 0)
        {
            EventLog.WriteEntry(eventLogSource, message, eventType, eventID);
        }

        /// <summary>
        /// Adds the wrapper to clients before subscribing to MessageReceived, so FindServerClient
        /// can find it for the first message handled.
        /// </summary>
        private void Server_ClientConnected(object sender, ServerClientEventArgs e)
        {
            // Uses the same lock as message handling, so clients is never changed while LOGIN
            // counts it or FIRE_EVENT walks it.
            lock (this)
            {
                ServerClient client = new ServerClient(e.Client);
                clients.Add(client);
                e.Client.MessageReceived += new EventHandler<MessageEventArgs>(Client_MessageReceived);
            }
        }

        /// <summary>
        /// Drops the wrapper of a closed connection; a connection that is not in the list is
        /// ignored.
        /// </summary>
        private void Server_ClientDisconnected(object sender, ServerClientEventArgs e)
        {
            lock (this)
            {
                ServerClient client = FindServerClient(e.Client);
                if (client != null)
                {
                    clients.Remove(client);
                }
            }
        }

        /// <summary>
        /// Linear search comparing the library's client objects by reference. It returns null when
        /// the connection has no wrapper, for example after it was removed on disconnect.
        /// </summary>
        private ServerClient FindServerClient(Hik.Communication.Scs.Server.IScsServerClient c)
        {
            foreach (ServerClient client in clients)
            {
                if (client.Client == c)
                {
                    return client;
                }
            }
            return null;
        }

        /// <summary>
        /// Counts Information_Schema.Tables rows with the given name. A closed connection is opened
        /// first, and any exception, including a failed open, gives false.
        /// </summary>
        private bool IsTableExists(SqlCeConnection conn, string _tablename)
        {
            try
            {
                //check connection status and reestablish if necessary
                if (conn.State == ConnectionState.Closed)
                    conn.Open();

                using (SqlCeCommand sqlComm = conn.CreateCommand())
                {
                    sqlComm.CommandType = CommandType.Text;
                    sqlComm.CommandText = "SELECT COUNT(*) FROM Information_Schema.Tables WHERE TABLE_NAME = @TABLE_NAME";
                    // A null name is bound as an empty string.
                    sqlComm.Parameters.Add("@TABLE_NAME", _tablename ?? "");
                    int result = Convert.ToInt32(sqlComm.ExecuteScalar());
                    return result > 0;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Follows the pattern of IsTableExists for one column name; any exception gives false.
        /// </summary>
        private bool IsTableFieldExists(SqlCeConnection conn, string _tablename, string _col_name)
        {
            try
            {
                //check connection status and reestablish if necessary
                if (conn.State == ConnectionState.Closed)
                    conn.Open();

                using (SqlCeCommand sqlComm = conn.CreateCommand())
                {
                    sqlComm.CommandType = CommandType.Text;
                    sqlComm.CommandText = "SELECT Name FROM Information_Schema.columns WHERE Name = @COL_NAME and TABLE_NAME  = @TABLE_NAME";
                    sqlComm.Parameters.Add("@COL_NAME", _col_name ?? "");
                    sqlComm.Parameters.Add("@TABLE_NAME", _tablename ?? "");
                    int result = Convert.ToInt32(sqlComm.ExecuteScalar());
                    return result > 0;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Turns a comma-separated id list into one that holds only parsed longs; for example " 12,
        /// x,7" becomes "12,7". Null, or nothing parseable, gives an empty string. Callers paste
        /// the result into an IN (...) clause.
        /// </summary>
        private string ToIdList(string ids)
        {
            List<string> result = new List<string>();
            if (ids != null)
            {
                foreach (string idS in ids.Split(','))
                {
                    long id;
                    // Trim lets spaces around commas pass. Anything TryParse rejects (letters,
                    // decimals, values beyond long's range) is dropped.
                    if (long.TryParse(idS.Trim(), out id))
                    {
                        result.Add(id.ToString());
                    }
                }
            }
            // Each kept value is written back with long.ToString, so "007" becomes "7".
            return string.Join(",", result.ToArray());
        }

        /// <summary>
        /// The filter text a client adds to a query, its quoted values made parameters of the
        /// commands; besides them it may hold only names, keywords, numbers, =, &lt;, &gt; and
        /// $$MAIN_FILTER$$.
        /// </summary>
        private string ToFilter(string filter, params SqlCeCommand[] commands)
        {
            // Parameter counter. It restarts at 0 on every call, so names run @FILTER0, @FILTER1
            // in the order the literals appear.
            int count = 0;
            // Matches each single-quoted literal, where two quotes inside stand for one. For
            // example, NUM = 'AB''C' becomes NUM = @FILTER0, bound to the value AB'C.
            string sql = Regex.Replace(filter, "'((?:[^']|'')*)'", value =>
            {
                string name = "@FILTER" + count++;
                foreach (SqlCeCommand sqlComm in commands)
                {
                    // The same name and value go to each given command. GET_RECORDS passes both
                    // its row query and its count query, which share the filter text.
                    sqlComm.Parameters.Add(name, value.Groups[1].Value.Replace("''", "'"));
                }
                return name;
            });
            // Once the literals are replaced, only letters, digits, underscore, whitespace, dot,
            // $, @, =, < and > may remain. Parentheses, commas, quotes, % or - make the whole
            // filter fail.
            if (!Regex.IsMatch(sql, @"^[\w\s.$@=<>]*$"))
            {
                // The exception reaches the catch in Client_MessageReceived, which logs it and
                // answers with the current error code.
                throw new Exception("Filter not allowed: " + filter);
            }
            return sql;
        }


        /// <summary>
        /// Entry point for every client message. It looks up the sender's wrapper, dispatches on
        /// the command word to one Process method, and makes sure a reply goes out when the handler
        /// sent none or threw.
        /// </summary>
        private void Client_MessageReceived(object sender, MessageEventArgs e)
        {
            // The whole dispatch runs under lock(this), so messages from all clients are handled
            // one after another and see a stable clients list.
            lock (this)
            {
                IScsServerClient client = (IScsServerClient)sender;
                if (client == null)
                {
                    return;
                }
                // A message from a connection without a wrapper is dropped without any reply.
                ServerClient serverClient = FindServerClient(client);
                if (serverClient == null)
                {
                    return;
                }

                // Handlers set bSentResponce once they have replied. errorCode starts at 1, the
                // generic failure. Handlers set 0 on success, 2 for a missing permission, 3 for
                // the client limit and 4 for an unknown login.
                bool bSentResponce = false;
                byte errorCode=1;
                // Set by handlers whose client expects raw data back. The fallback and the catch
                // then send the error code as a one-byte raw message instead of as text.
                bool bynaryResponseRequired=false;

                try
                {
                    if (e.Message is ScsTextMessage)
                    {
                        ScsTextMessage txtMsg = e.Message as ScsTextMessage;
                        if (txtMsg == null)
                        {
                            return;
                        }

                        // Text commands take the form COMMAND|argument[|argument...], for example
                        // EDIT|12@AB123@XX. With fewer than two fields the method returns with no
                        // reply and skips the size check.
                        string[] parameters = txtMsg.Text.Split('|');
                        if (parameters.Length < 2)
                        {
                            return;
                        }

                        // These are separate if statements, not else-if; the command words differ,
                        // so at most one handler runs.
                        if (parameters[0] == "LOGIN") // LOGIN
                        {
                            ProcessLogin(serverClient, ref bSentResponce, ref errorCode, txtMsg, parameters);
                        }
                        if (parameters[0] == "REGISTER_EVENTS") // REGISTER_EVENTS
                        {
                            ProcessRegisterEvents(serverClient, ref bSentResponce, ref errorCode, txtMsg, parameters);
                        }
                        if (parameters[0] == "GET_FILE") // GET_FILE
                        {
                            ProcessGetFile(serverClient, ref bSentResponce, ref errorCode, ref bynaryResponseRequired, txtMsg, parameters);
                        }
                        if (parameters[0] == "EDIT") // EDIT
                        {
                            bSentResponce = ProcessEdit(serverClient, bSentResponce,  txtMsg, parameters);
                        }
                        if (parameters[0] == "DELETE_ACCESS") // DELETE_ACCESS
                        {
                            bSentResponce = ProcessDeleteAccess(serverClient, bSentResponce, txtMsg, parameters);
                        }
                        if (parameters[0] == "DELETE") // DELETE
                        {
                            bSentResponce = ProcessDelete(serverClient, bSentResponce,  txtMsg, parameters);
                        }
                        if (parameters[0] == "DELETE2") // DELETE2
                        {
                            bSentResponce = ProcessDelete2(serverClient, bSentResponce, txtMsg, parameters);
                        }
                        if (parameters[0] == "GET_ACCESS_RECORDS") // GET_ACCESS_RECORDS
                        {
                            ProcessGetAccessRecords(serverClient, ref bSentResponce, ref errorCode, ref bynaryResponseRequired, txtMsg, parameters);
                        }
                        // Both words go to the same handler, which reads parameters[0] again to
                        // decide whether the row limit applies.
                        if (parameters[0] == "GET_RECORDS" || parameters[0] == "GET_RECORDS_NOLIMIT") // GET_RECORDS
                        {
                            ProcessGetRecords(serverClient, ref bSentResponce, ref errorCode, ref bynaryResponseRequired, txtMsg, parameters);
                        }
                        if (parameters[0] == "GET_CAMERAS") // GET_CAMERAS
                        {
                            ProcessGetCameras(serverClient, ref bSentResponce, ref errorCode, txtMsg);
                        }
                        if (parameters[0] == "GET_LPRSERVERS") // GET_LPRSERVERS
                        {
                            ProcessGetLPRServers(serverClient, ref bSentResponce, ref errorCode, txtMsg);
                        }
                    }
                    else if (e.Message is ScsRawDataMessage)
                    {
                        ScsRawDataMessage rawMsg = e.Message as ScsRawDataMessage;
                        // Raw messages carry a fixed 128-byte UTF-8 header, holding the command
                        // and its arguments split by '|', followed by the payload. Shorter
                        // messages match no command and get the fallback error reply.
                        if (rawMsg.MessageData.Length >= 128)
                        {
                            // All 128 bytes are decoded, so a command word matches only when a '|'
                            // follows it within the header, as in NEW_RECORD|. Trailing header
                            // bytes such as \0 end up in the last field, which is why handlers
                            // reading header arguments strip \0.
                            string[] parameters = Encoding.UTF8.GetString(rawMsg.MessageData, 0, 128).Split('|');
                            if (parameters.Length == 0)
                            {
                                return;
                            }

                            if (parameters[0] == "FIRE_EVENT") // FIRE_EVENT
                            {
                                bSentResponce = ProcessFireEvent(serverClient, bSentResponce, rawMsg, parameters);
                            }

                            if (parameters[0] == "PUT_FILE") // PUT_FILE
                            {
                                bSentResponce = ProcessPutFile(serverClient, bSentResponce, rawMsg, parameters);
                            }

                            if (parameters[0] == "NEW_ACCESS_RECORD") // NEW_ACCESS_RECORD
                            {
                                ProcessNewAccessRecord(serverClient, ref bSentResponce, ref errorCode, rawMsg);
                            }

                            if (parameters[0] == "UPDATE_ACCESS_RECORD") // UPDATE_ACCESS_RECORD
                            {
                                ProcessUpdateAccessRecord(serverClient, ref bSentResponce, ref errorCode, rawMsg);
                            }

                            if (parameters[0] == "NEW_RECORD2") // NEW_RECORD2
                            {
                                ProcessNewRecord2(serverClient, ref bSentResponce, ref errorCode, rawMsg);
                            }

                            if (parameters[0] == "UPDATE_RECORD2") // UPDATE_RECORD2
                            {
                                ProcessUpdateRecord2(serverClient, ref bSentResponce, ref errorCode, rawMsg);
                            }

                            if (parameters[0] == "NEW_RECORD") // NEW_RECORD
                            {
                                ProcessNewRecord(serverClient, ref bSentResponce, ref errorCode, rawMsg);
                            }

                            if (parameters[0] == "UPDATE_RECORD") // UPDATE_RECORD
                            {
                                ProcessUpdateRecord(serverClient, ref bSentResponce, ref errorCode, rawMsg);
                            }
                            if (parameters[0] == "GET_RECORDS2") // GET_RECORDS2
                            {
                                ProcessGetRecords2(serverClient, ref bSentResponce, ref  bynaryResponseRequired, ref errorCode, rawMsg);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception a handler lets through is logged and answered with the current
                    // errorCode, raw or text depending on bynaryResponseRequired. The return then
                    // skips CheckDatabaseSize.
                    Log(ex.Message, EventLogEntryType.Error);
                    if (bynaryResponseRequired)
                    {
                        byte[] bytes = { errorCode };
                        serverClient.Client.SendMessage(new ScsRawDataMessage(bytes, e.Message.MessageId));
                    }
                    else
                    {
                        serverClient.Client.SendMessage(new ScsTextMessage(errorCode.ToString(), e.Message.MessageId));
                    }
                    return;
                }
                // A handler that returned without replying gets the error code sent here. For
                // example, a failed Read check in GET_CAMERAS sends text "2", and GET_FILE finding
                // no file sends raw byte 1.
                if (!bSentResponce)
                {
                    if (e.Message is ScsTextMessage)
                    {
                        Log("Error sending response to client. TextMsg = " + ((ScsTextMessage)e.Message).Text, EventLogEntryType.Error);
                    }
                    else
                    {
                        Log("Error sending response to client.", EventLogEntryType.Error);
                    }

                    if (bynaryResponseRequired)
                    {
                        byte[] bytes = { errorCode };
                        serverClient.Client.SendMessage(new ScsRawDataMessage(bytes, e.Message.MessageId));
                    }
                    else
                    {
                        serverClient.Client.SendMessage(new ScsTextMessage(errorCode.ToString(), e.Message.MessageId));
                    }
                }
            }

            // Runs outside the lock taken above and takes its own, after any message that reached
            // the end of the dispatch.
            CheckDatabaseSize();
        }

        /// <summary>
        /// Inserts one wagon, wagon photo, access group or group membership record into the main
        /// file only. The exact runtime type of the deserialized record chooses the table and
        /// columns, and the reply is OK|newID.
        /// </summary>
        private void ProcessNewRecord2(ServerClient client, ref bool bSentResponce, ref byte errorCode, ScsRawDataMessage message)
        {
            // Without the Write flag the handler returns with errorCode 2, and the dispatcher
            // sends "2" as text.
            if ((client.Premissions & ObnoRel.UserPermissions.Write) != ObnoRel.UserPermissions.Write)
            {
                errorCode = 2;
                return;
            }
            // The record starts right after the 128-byte header.
            byte[] outMessageBytes = message.MessageData.Skip(128).ToArray();
            BinaryFormatter f = new BinaryFormatter();
            // Deserialized with ObnoRel.RecordBinder as the formatter's binder and cast to
            // IDWDataRecord. A payload of another type makes the cast throw, which the dispatcher
            // answers with code 1.
            f.Binder = new ObnoRel.RecordBinder();
            MemoryStream ms = new MemoryStream(outMessageBytes);
            ObnoRel.IDWDataRecord iRec = (ObnoRel.IDWDataRecord)f.Deserialize(ms);
            if (iRec == null)
            {
                Log("Unable to deserialize data record. Stream length = " + ms.Length, EventLogEntryType.Error);
            }

            ms.Close();
            // Uses the main file, not the file list: new rows land in the main file, which
            // CheckDatabaseSize later rotates out.
            SqlCeConnection conn = new SqlCeConnection(connectionString);
            conn.Open();

            SqlCeCommand sqlComm = conn.CreateCommand();

            // GetType() == typeof compares the exact type, so a subclass of WagonRecord matches
            // none of these branches.
            if(iRec.GetType() == typeof(ObnoRel.WagonRecord))
            {
                ObnoRel.WagonRecord wr = (ObnoRel.WagonRecord)iRec;
                sqlComm.CommandText = @"INSERT INTO WAGON (
                                    WAGON.DT, 
                                    WAGON.NUM, 
                                    WAGON.DIRECTION, 
                                    WAGON.LANE, 
                                    WAGON.MANUAL, 
                                    WAGON.PROCESSOR_NR, 
                                    WAGON.BACK_PROCESSOR_NR, 
                                    WAGON.CFG,             
                                    WAGON.SENSOR_ON,       
                                    WAGON.SENSOR_OFF,       
                                    WAGON.SENSOR_ON_MSEC,       
                                    WAGON.SENSOR_OFF_MSEC,       
                                    WAGON.CONFIRMED                             
                                    )
                                    VALUES
                                    (
                                    @DT, 
                                    @NUM, 
                                    @DIRECTION, 
                                    @LANE, 
                                    @MANUAL, 
                                    @PROCESSOR_NR, 
                                    @BACK_PROCESSOR_NR, 
                                    @CFG,             
                                    @SENSOR_ON,       
                                    @SENSOR_OFF,       
                                    @SENSOR_ON_MSEC,       
                                    @SENSOR_OFF_MSEC,       
                                    @CONFIRMED       
                                    )";
                sqlComm.Parameters.Add("@DT", wr.dt);
                sqlComm.Parameters.Add("@NUM", wr.number);
                sqlComm.Parameters.Add("@DIRECTION", wr.direction);
                sqlComm.Parameters.Add("@LANE", wr.lane);
                sqlComm.Parameters.Add("@MANUAL", wr.manual);
                sqlComm.Parameters.Add("@PROCESSOR_NR", wr.processor_nr);
                sqlComm.Parameters.Add("@BACK_PROCESSOR_NR", wr.back_processor_nr);
                sqlComm.Parameters.Add("@CFG", wr.cfg);
                sqlComm.Parameters.Add("@SENSOR_ON", wr.sensor_on);
                sqlComm.Parameters.Add("@SENSOR_OFF", wr.sensor_off);
                sqlComm.Parameters.Add("@SENSOR_ON_MSEC", wr.sensor_on_msec);
                sqlComm.Parameters.Add("@SENSOR_OFF_MSEC", wr.sensor_off_msec);
                sqlComm.Parameters.Add("@CONFIRMED", wr.confirmed);
            }
            if (iRec.GetType() == typeof(ObnoRel.WagonPhotoRecord))
            {
                ObnoRel.WagonPhotoRecord wr = (ObnoRel.WagonPhotoRecord)iRec;
                sqlComm.CommandText = @"INSERT INTO WAGON_PHOTO (
                                    WAGON_PHOTO.WAGON_ID, 
                                    WAGON_PHOTO.IMAGE_PATH, 
                                    WAGON_PHOTO.CAMERA_ID, 
                                    WAGON_PHOTO.DT, 
                                    WAGON_PHOTO.MSEC                                            
                                    )
                                    VALUES
                                    (
                                    @WAGON_ID, 
                                    @IMAGE_PATH, 
                                    @CAMERA_ID, 
                                    @DT, 
                                    @MSEC        
                                    )";
                sqlComm.Parameters.Add("@WAGON_ID", wr.wagon_id);
                sqlComm.Parameters.Add("@IMAGE_PATH", wr.image_path);
                sqlComm.Parameters.Add("@CAMERA_ID", wr.camera_id);
                sqlComm.Parameters.Add("@DT", wr.dt);
                sqlComm.Parameters.Add("@MSEC", wr.msec);
            }
            if (iRec.GetType() == typeof(ObnoRel.AccessGroupRecord))
            {
                ObnoRel.AccessGroupRecord agr = (ObnoRel.AccessGroupRecord)iRec;
                sqlComm.CommandText = @"INSERT INTO AccessGroup (NAME, DESCRIPTION) VALUES (@NAME, @DESCRIPTION)";
                sqlComm.Parameters.Add("@NAME", agr.Name);
                sqlComm.Parameters.Add("@DESCRIPTION", agr.Description);
            }
            if (iRec.GetType() == typeof(ObnoRel.AccessGroupAccessRecord))
            {
                ObnoRel.AccessGroupAccessRecord aga = (ObnoRel.AccessGroupAccessRecord)iRec;
                sqlComm.CommandText = @"INSERT INTO AccessGroupAccess (ACCESS_ID, ACCESSGROUP_ID) VALUES (@ACCESS_ID, @ACCESSGROUP_ID)";
                sqlComm.Parameters.Add("@ACCESS_ID", aga.AccessID);
                sqlComm.Parameters.Add("@ACCESSGROUP_ID", aga.AccessGroupID);
            }

            int recordID = 0;
            try
            {
                sqlComm.ExecuteNonQuery();

                // @@IDENTITY on the same connection returns the key made by the insert just run. A
                // value that does not parse leaves recordID at 0.
                sqlComm.CommandText = "SELECT  @@IDENTITY";
                string result = sqlComm.ExecuteScalar().ToString();
                int.TryParse(result, out recordID);
            }
            catch (Exception ex)
            {
                Log(ex.Message, EventLogEntryType.Error);
                // An insert error replies with errorCode (still 1) and the exception text, as in
                // "1|<message>", and the OK below is skipped.
                client.Client.SendMessage(new ScsTextMessage(errorCode.ToString() + "|" + ex.Message, message.MessageId));
                bSentResponce = true;
            }

            conn.Close();
            if (bSentResponce)
            {
                return;
            }
            // The success reply carries the new key, for example OK|42.
            errorCode = 0;
            client.Client.SendMessage(new ScsTextMessage("OK|" + recordID.ToString(), message.MessageId));
            bSentResponce = true;
        }


        /// <summary>
        /// Stores one recognized plate in the main file. It finds or creates the sending LPR server
        /// row and the camera row, keeps their names current, then inserts a Journal row pointing
        /// at both.
        /// </summary>
        private void ProcessNewRecord(ServerClient client, ref bool bSentResponce, ref byte errorCode, ScsRawDataMessage message)
        {
            if ((client.Premissions & ObnoRel.UserPermissions.Write) != ObnoRel.UserPermissions.Write)
            {
                errorCode = 2;
                return;
            }
            Trace("NewRec 1");
            byte[] outMessageBytes = message.MessageData.Skip(128).ToArray();
            BinaryFormatter f = new BinaryFormatter();
            f.Binder = new ObnoRel.RecordBinder();
            MemoryStream ms = new MemoryStream(outMessageBytes);
            // The payload must be an ObnoRel.LicensePlate; otherwise the cast throws and the
            // dispatcher replies with code 1.
            ObnoRel.LicensePlate lp = (ObnoRel.LicensePlate)f.Deserialize(ms);
            Trace("NewRec 2");
            if (lp == null)
            {
                Log("Unable to deserialize LicensePlate object. Stream length = " + ms.Length, EventLogEntryType.Error);
            }

            ms.Close();

            long serverID = 0;
            long cameraID = 0;
            Trace("NewRec 3");
            SqlCeConnection conn = new SqlCeConnection(connectionString);
            conn.Open();

            SqlCeCommand sqlComm = conn.CreateCommand();
            // Servers are matched on SERVER_HARDWARE_ID regardless of case: the column is
            // upper-cased in SQL and the parameter in C#.
            sqlComm.CommandText = "SELECT ID, NAME FROM Server WHERE UPPER(SERVER_HARDWARE_ID) = @SERVER_HARDWARE_ID";
            sqlComm.Parameters.Add("@SERVER_HARDWARE_ID", lp.ServerUID.ToUpper());

            SqlCeDataReader sqlReader = sqlComm.ExecuteReader();
            Trace("NewRec 4");
            if (sqlReader.Read())
            {
                // ID is read as text and parsed, so the column may be any integer type.
                serverID = int.Parse(sqlReader.GetValue(0).ToString());
                string serverName = sqlReader.GetString(1);
                // The reader is closed before the command is reused, because the update runs on
                // the same command object.
                sqlReader.Close();
                // Names are compared ignoring case, so a change only in letter case does not
                // trigger an update.
                if (serverName.ToUpper() != lp.LPRServerName.ToUpper())
                {
                    // The command still holds @SERVER_HARDWARE_ID from the lookup; only @NAME is
                    // added.
                    sqlComm.CommandText = "UPDATE Server SET NAME = @NAME WHERE UPPER(SERVER_HARDWARE_ID) = @SERVER_HARDWARE_ID";
                    sqlComm.Parameters.Add("@NAME", lp.LPRServerName ?? "");
                    sqlComm.ExecuteNonQuery();
                }
            }
            else
            {
                // For an unknown server, a fresh command inserts the row with the hardware ID
                // upper-cased so later lookups match, and @@IDENTITY gives its new ID.
                sqlReader.Close();
                sqlComm = conn.CreateCommand();
                sqlComm.CommandText = "INSERT INTO Server (NAME, SERVER_HARDWARE_ID) VALUES (@NAME, @SERVER_HARDWARE_ID)";
                sqlComm.Parameters.Add("@NAME", lp.LPRServerName ?? "");
                sqlComm.Parameters.Add("@SERVER_HARDWARE_ID", lp.ServerUID.ToUpper());
                sqlComm.ExecuteNonQuery();
                sqlComm.CommandText = "SELECT  @@IDENTITY";
                object runRes = sqlComm.ExecuteScalar();
                if (runRes != null)
                {
                    long.TryParse(runRes.ToString(), out serverID);
                }
            }
            Trace("NewRec 5");
            sqlComm = conn.CreateCommand();
            // Cameras are matched on CAMERA_GUID the same way, upper-cased on both sides.
            sqlComm.CommandText = "SELECT ID, NAME, MILESTONE_ID FROM Camera WHERE UPPER(CAMERA_GUID) = @CAMERA_GUID";
            sqlComm.Parameters.Add("@CAMERA_GUID", lp.CameraUID.ToUpper());
            sqlReader = sqlComm.ExecuteReader();
            if (sqlReader.Read())
            {
                cameraID = sqlReader.GetInt32(0);
                string cameraName = sqlReader.GetString(1);
                // A NULL MILESTONE_ID reads as empty, so it equals an empty CameraMilestoneUID and
                // causes no update.
                string cameraMilestoneUID = sqlReader.IsDBNull(2) ? "" : sqlReader.GetString(2);
                sqlReader.Close();
                // Unlike the server name, the camera name comparison is case-sensitive.
                if (cameraName != lp.CameraName)
                {
                    sqlComm.CommandText = "UPDATE Camera SET NAME = @NAME WHERE UPPER(CAMERA_GUID) = @CAMERA_GUID";
                    sqlComm.Parameters.Add("@NAME", lp.CameraName ?? "");
                    sqlComm.ExecuteNonQuery();
                }
                // Reuses the command again. It keeps @CAMERA_GUID, plus the @NAME added just above
                // when that branch ran.
                if (cameraMilestoneUID != lp.CameraMilestoneUID)
                {
                    sqlComm.CommandText = "UPDATE Camera SET MILESTONE_ID = @MILESTONE_ID WHERE UPPER(CAMERA_GUID) = @CAMERA_GUID";
                    sqlComm.Parameters.Add("@MILESTONE_ID", lp.CameraMilestoneUID ?? "");
                    sqlComm.ExecuteNonQuery();
                }
            }
            else
            {
                sqlReader.Close();
                sqlComm = conn.CreateCommand();
                // New cameras are stored with name, upper-cased GUID and MILESTONE_ID, which is
                // empty when the plate has none.
                sqlComm.CommandText = "INSERT INTO Camera (NAME, CAMERA_GUID, MILESTONE_ID) VALUES (@NAME, @CAMERA_GUID, @MILESTONE_ID)";
                sqlComm.Parameters.Add("@NAME", lp.CameraName ?? "");
                sqlComm.Parameters.Add("@CAMERA_GUID", lp.CameraUID.ToUpper());
                sqlComm.Parameters.Add("@MILESTONE_ID", lp.CameraMilestoneUID ?? "");
                sqlComm.ExecuteNonQuery();
                sqlComm.CommandText = "SELECT  @@IDENTITY";
                object runRes = sqlComm.ExecuteScalar();
                if (runRes != null)
                {
                    long.TryParse(runRes.ToString(), out cameraID);
                }
            }
            Trace("NewRec 6");
            sqlComm = conn.CreateCommand();
            // The Journal row holds the plate text, time, photo paths, plate box and corners,
            // confidence, trend, state, comment, access fields, and the camera and server IDs
            // found above.
            sqlComm.CommandText = @"INSERT INTO Journal (
                                    Journal.NUM, 
                                    Journal.DT, 
                                    Journal.PLATE_COUNTRY_CODE, 
                                    Journal.PLATE_PHOTO_PATH, 
                                    Journal.FULL_PHOTO_PATH, 
                                    Journal.PLEFT, 
                                    Journal.PRIGHT, 
                                    Journal.PTOP, 
                                    Journal.PBOTTOM, 
                                    Journal.CORNER1X, 
                                    Journal.CORNER1Y, 
                                    Journal.CORNER2X, 
                                    Journal.CORNER2Y, 
                                    Journal.CORNER3X, 
                                    Journal.CORNER3Y, 
                                    Journal.CORNER4X, 
                                    Journal.CORNER4Y, 
                                    Journal.CONF_LEVEL, 
                                    Journal.TRENDX,
                                    Journal.TRENDY, 
                                    Journal.STATE, 
                                    Journal.ID_CAMERA, 
                                    Journal.ID_SERVER,
                                    Journal.COMMENTS,
                                    Journal.ACCESS_ID,
                                    Journal.ACCESS_DIR
                                    )
                                    VALUES
                                    (
                                    @NUM, 
                                    @DT,
                                    @PLATE_COUNTRY_CODE ,
                                    @PLATE_PHOTO_PATH ,
                                    @FULL_PHOTO_PATH ,
                                    @PLEFT ,
                                    @PRIGHT ,
                                    @PTOP ,
                                    @PBOTTOM ,
                                    @CORNER1X , 
                                    @CORNER1Y ,
                                    @CORNER2X ,
                                    @CORNER2Y ,
                                    @CORNER3X ,
                                    @CORNER3Y ,
                                    @CORNER4X ,
                                    @CORNER4Y ,
                                    @CONF_LEVEL ,
                                    @TRENDX ,
                                    @TRENDY ,
                                    @STATE ,
                                    @ID_CAMERA ,
                                    @ID_SERVER,
                                    @COMMENTS,
                                    @ACCESS_ID,
                                    @ACCESS_DIR
                                    )";

            sqlComm.Parameters.Add("@ID", lp.ID);
            sqlComm.Parameters.Add("@NUM", lp.LicensePlateNumber);
            sqlComm.Parameters.Add("@DT", lp.RegDateTime);
            sqlComm.Parameters.Add("@PLATE_COUNTRY_CODE", lp.CountryCode);
            sqlComm.Parameters.Add("@PLATE_PHOTO_PATH", lp.PlatePhotoPath);
            sqlComm.Parameters.Add("@FULL_PHOTO_PATH", lp.PhotoPath);
            sqlComm.Parameters.Add("@PLEFT", lp.PlateRectangle.X);
            // The rectangle is stored as edges. X=100 with Width=120 gives PLEFT 100 and PRIGHT
            // 220, and GET_RECORDS rebuilds it with Rectangle.FromLTRB.
            sqlComm.Parameters.Add("@PRIGHT", lp.PlateRectangle.X + lp.PlateRectangle.Width);
            sqlComm.Parameters.Add("@PTOP", lp.PlateRectangle.Y);
            sqlComm.Parameters.Add("@PBOTTOM", lp.PlateRectangle.Y + lp.PlateRectangle.Height);
            sqlComm.Parameters.Add("@CORNER1X", lp.Corner1.X);
            sqlComm.Parameters.Add("@CORNER1Y", lp.Corner1.Y);
            sqlComm.Parameters.Add("@CORNER2X", lp.Corner2.X);
            sqlComm.Parameters.Add("@CORNER2Y", lp.Corner2.Y);
            sqlComm.Parameters.Add("@CORNER3X", lp.Corner3.X);
            sqlComm.Parameters.Add("@CORNER3Y", lp.Corner3.Y);
            sqlComm.Parameters.Add("@CORNER4X", lp.Corner4.X);
            sqlComm.Parameters.Add("@CORNER4Y", lp.Corner4.Y);
            // The ConfidenceLevel enum is stored as its integer value and cast back when read.
            sqlComm.Parameters.Add("@CONF_LEVEL", (int)lp.ConfLevel);
            sqlComm.Parameters.Add("@TRENDX", lp.TrendX);
            sqlComm.Parameters.Add("@TRENDY", lp.TrendY);
            sqlComm.Parameters.Add("@STATE", lp.State);
            sqlComm.Parameters.Add("@ID_CAMERA", cameraID);
            sqlComm.Parameters.Add("@ID_SERVER", serverID);
            sqlComm.Parameters.Add("@COMMENTS", lp.Comments);
            sqlComm.Parameters.Add("@ACCESS_ID", lp.AccessID);
            sqlComm.Parameters.Add("@ACCESS_DIR", lp.AccessDirection);

            Trace("NewRec 7, dt=" + lp.RegDateTime.ToString() + " sql=" + sqlComm.CommandText);
            int recordID = 0;
            try
            {
                sqlComm.ExecuteNonQuery();
                // The identity of the Journal insert on this connection becomes the ID in the
                // OK|id reply.
                sqlComm.CommandText = "SELECT  @@IDENTITY";
                string result = sqlComm.ExecuteScalar().ToString();
                int.TryParse(result, out recordID);
                errorCode = 0;
                client.Client.SendMessage(new ScsTextMessage("OK|" + recordID.ToString(), message.MessageId));
                bSentResponce = true;
            }
            catch (Exception ex)
            {
       
                Log(ex.Message, EventLogEntryType.Error);
                // The failure reply carries errorCode 1 and the exception text.
                client.Client.SendMessage(new ScsTextMessage(errorCode.ToString() + "|" + ex.Message, message.MessageId));
            }

            conn.Close();
        }

        /// <summary>
        /// Overwrites every stored field of an existing Journal row, found by lp.ID, in each data
        /// file. It replies OK when no file reported an error.
        /// </summary>
        private void ProcessUpdateRecord(ServerClient client, ref bool bSentResponce, ref byte errorCode, ScsRawDataMessage message)
        {
            if ((client.Premissions & ObnoRel.UserPermissions.Write) != ObnoRel.UserPermissions.Write)
            {
                errorCode = 2;
                return;
            }
            byte[] outMessageBytes = message.MessageData.Skip(128).ToArray();
            BinaryFormatter f = new BinaryFormatter();
            f.Binder = new ObnoRel.RecordBinder();
            MemoryStream ms = new MemoryStream(outMessageBytes);
            ObnoRel.LicensePlate lp = (ObnoRel.LicensePlate)f.Deserialize(ms);
            if (lp == null)
            {
                Log("Unable to deserialize LicensePlate object. Stream length = " + ms.Length, EventLogEntryType.Error);
            }

            ms.Close();


            // Runs the update against every file. Rotation starts each new file's Journal identity
            // after the old maximum, so an ID normally exists in one file and only that row
            // changes.
            foreach (string connStr in additionalConnectionStrings)
            {
                SqlCeConnection conn = new SqlCeConnection(connStr);
                conn.Open();

                SqlCeCommand sqlComm = conn.CreateCommand();
                sqlComm.CommandText = @"UPDATE Journal SET 
                                    Journal.NUM = @NUM, 
                                    Journal.DT = @DT, 
                                    Journal.PLATE_COUNTRY_CODE = @PLATE_COUNTRY_CODE, 
                                    Journal.PLATE_PHOTO_PATH = @PLATE_PHOTO_PATH, 
                                    Journal.FULL_PHOTO_PATH = @FULL_PHOTO_PATH, 
                                    Journal.PLEFT = @PLEFT, 
                                    Journal.PRIGHT = @PRIGHT, 
                                    Journal.PTOP = @PTOP, 
                                    Journal.PBOTTOM = @PBOTTOM, 
                                    Journal.CORNER1X = @CORNER1X, 
                                    Journal.CORNER1Y = @CORNER1Y, 
                                    Journal.CORNER2X = @CORNER2X, 
                                    Journal.CORNER2Y = @CORNER2Y, 
                                    Journal.CORNER3X = @CORNER3X, 
                                    Journal.CORNER3Y = @CORNER3Y, 
                                    Journal.CORNER4X = @CORNER4X, 
                                    Journal.CORNER4Y = @CORNER4Y, 
                                    Journal.CONF_LEVEL = @CONF_LEVEL, 
                                    Journal.TRENDX = @TRENDX,
                                    Journal.TRENDY = @TRENDY, 
                                    Journal.STATE = @STATE, 
                                    Journal.COMMENTS = @COMMENTS,
                                    Journal.ACCESS_ID = @ACCESS_ID,
                                    Journal.ACCESS_DIR = @ACCESS_DIR
                                    WHERE Journal.ID = @ID";
                sqlComm.Parameters.Add("@ID", lp.ID);
                // The plate text is cut to 20 characters and the photo paths to 100 before
                // binding. The cut is made on lp itself, so later files in the loop get the same
                // values.
                if (lp.LicensePlateNumber.Length > 20) lp.LicensePlateNumber = lp.LicensePlateNumber.Substring(0, 20);
                sqlComm.Parameters.Add("@NUM", lp.LicensePlateNumber);
                sqlComm.Parameters.Add("@DT", lp.RegDateTime);
                sqlComm.Parameters.Add("@PLATE_COUNTRY_CODE", lp.CountryCode);
                if (lp.PlatePhotoPath.Length > 100) lp.PlatePhotoPath = lp.PlatePhotoPath.Substring(0, 100);
                sqlComm.Parameters.Add("@PLATE_PHOTO_PATH", lp.PlatePhotoPath);
                if (lp.PhotoPath.Length > 100) lp.PhotoPath = lp.PhotoPath.Substring(0, 100);
                sqlComm.Parameters.Add("@FULL_PHOTO_PATH", lp.PhotoPath);
                sqlComm.Parameters.Add("@PLEFT", lp.PlateRectangle.X);
                sqlComm.Parameters.Add("@PRIGHT", lp.PlateRectangle.X + lp.PlateRectangle.Width);
                sqlComm.Parameters.Add("@PTOP", lp.PlateRectangle.Y);
                sqlComm.Parameters.Add("@PBOTTOM", lp.PlateRectangle.Y + lp.PlateRectangle.Height);
                sqlComm.Parameters.Add("@CORNER1X", lp.Corner1.X);
                sqlComm.Parameters.Add("@CORNER1Y", lp.Corner1.Y);
                sqlComm.Parameters.Add("@CORNER2X", lp.Corner2.X);
                sqlComm.Parameters.Add("@CORNER2Y", lp.Corner2.Y);
                sqlComm.Parameters.Add("@CORNER3X", lp.Corner3.X);
                sqlComm.Parameters.Add("@CORNER3Y", lp.Corner3.Y);
                sqlComm.Parameters.Add("@CORNER4X", lp.Corner4.X);
                sqlComm.Parameters.Add("@CORNER4Y", lp.Corner4.Y);
                sqlComm.Parameters.Add("@CONF_LEVEL", (int)lp.ConfLevel);
                sqlComm.Parameters.Add("@TRENDX", lp.TrendX);
                sqlComm.Parameters.Add("@TRENDY", lp.TrendY);
                sqlComm.Parameters.Add("@STATE", lp.State);
                sqlComm.Parameters.Add("@COMMENTS", lp.Comments);
                sqlComm.Parameters.Add("@ACCESS_ID", lp.AccessID);
                sqlComm.Parameters.Add("@ACCESS_DIR", lp.AccessDirection);
                // An error in any file is logged and answered with "1|message". The loop still
                // continues to the remaining files, and the final OK is then skipped.
                try
                {
                    sqlComm.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    Log(ex.Message, EventLogEntryType.Error);
                    client.Client.SendMessage(new ScsTextMessage(errorCode.ToString() + "|" + ex.Message, message.MessageId));
                    bSentResponce = true;
                }

                conn.Close();
            }

            if (bSentResponce)
            {
                return;
            }
            errorCode = 0;
            client.Client.SendMessage(new ScsTextMessage("OK", message.MessageId));
            bSentResponce = true;
        }

        /// <summary>
        /// Update counterpart of NEW_RECORD2: rewrites a wagon, wagon photo, access group or
        /// membership row by its ID in every data file.
        /// </summary>
        private void ProcessUpdateRecord2(ServerClient client, ref bool bSentResponce, ref byte errorCode, ScsRawDataMessage message)
        {
            if ((client.Premissions & ObnoRel.UserPermissions.Write) != ObnoRel.UserPermissions.Write)
            {
                errorCode = 2;
                return;
            }
            byte[] outMessageBytes = message.MessageData.Skip(128).ToArray();
            BinaryFormatter f = new BinaryFormatter();
            f.Binder = new ObnoRel.RecordBinder();
            MemoryStream ms = new MemoryStream(outMessageBytes);
            ObnoRel.IDWDataRecord iRec = (ObnoRel.IDWDataRecord)f.Deserialize(ms);
            if (iRec == null)
            {
                Log("Unable to deserialize IDWDataRecord object. Stream length = " + ms.Length, EventLogEntryType.Error);
            }
            ms.Close();

            foreach (string connStr in additionalConnectionStrings)
            {
                SqlCeConnection conn = new SqlCeConnection(connStr);
                conn.Open();
                SqlCeCommand sqlComm = conn.CreateCommand();

                // As in ProcessNewRecord2, the exact runtime type selects the table, and each
                // branch also binds the record's ID for the WHERE clause.
                if (iRec.GetType() == typeof(ObnoRel.WagonRecord))
                {
                    ObnoRel.WagonRecord wr = (ObnoRel.WagonRecord)iRec;
                    sqlComm.CommandText = @"UPDATE WAGON SET 
                                        WAGON.DT = @DT,
                                        WAGON.NUM = @NUM,
                                        WAGON.DIRECTION = @DIRECTION,
                                        WAGON.LANE = @LANE, 
                                        WAGON.MANUAL = @MANUAL,
                                        WAGON.PROCESSOR_NR = @PROCESSOR_NR, 
                                        WAGON.BACK_PROCESSOR_NR = @BACK_PROCESSOR_NR, 
                                        WAGON.CFG = @CFG,             
                                        WAGON.SENSOR_ON = @SENSOR_ON,       
                                        WAGON.SENSOR_OFF = @SENSOR_OFF,       
                                        WAGON.SENSOR_ON_MSEC = @SENSOR_ON_MSEC,       
                                        WAGON.SENSOR_OFF_MSEC = @SENSOR_OFF_MSEC,       
                                        WAGON.CONFIRMED = @CONFIRMED 
                                        WHERE WAGON.ID = @ID";
                    sqlComm.Parameters.Add("@ID", wr.ID);
                    sqlComm.Parameters.Add("@DT", wr.dt);
                    sqlComm.Parameters.Add("@NUM", wr.number);
                    sqlComm.Parameters.Add("@DIRECTION", wr.direction);
                    sqlComm.Parameters.Add("@LANE", wr.lane);
                    sqlComm.Parameters.Add("@MANUAL", wr.manual);
                    sqlComm.Parameters.Add("@PROCESSOR_NR", wr.processor_nr);
                    sqlComm.Parameters.Add("@BACK_PROCESSOR_NR", wr.back_processor_nr);
                    sqlComm.Parameters.Add("@CFG", wr.cfg);
                    sqlComm.Parameters.Add("@SENSOR_ON", wr.sensor_on);
                    sqlComm.Parameters.Add("@SENSOR_OFF", wr.sensor_off);
                    sqlComm.Parameters.Add("@SENSOR_ON_MSEC", wr.sensor_on_msec);
                    sqlComm.Parameters.Add("@SENSOR_OFF_MSEC", wr.sensor_off_msec);
                    sqlComm.Parameters.Add("@CONFIRMED", wr.confirmed);
                }
                if (iRec.GetType() == typeof(ObnoRel.WagonPhotoRecord))
                {
                    ObnoRel.WagonPhotoRecord wr = (ObnoRel.WagonPhotoRecord)iRec;
                    sqlComm.CommandText = @"UPDATE WAGON_PHOTO SET 
                                        WAGON_PHOTO.WAGON_ID = @WAGON_ID, 
                                        WAGON_PHOTO.IMAGE_PATH = @IMAGE_PATH,
                                        WAGON_PHOTO.CAMERA_ID = @CAMERA_ID,
                                        WAGON_PHOTO.DT = @DT, 
                                        WAGON_PHOTO.MSEC = @MSEC 
                                        WHERE WAGON_PHOTO.ID = @ID";
                    sqlComm.Parameters.Add("@ID", wr.ID);
                    sqlComm.Parameters.Add("@WAGON_ID", wr.wagon_id);
                    sqlComm.Parameters.Add("@IMAGE_PATH", wr.image_path);
                    sqlComm.Parameters.Add("@CAMERA_ID", wr.camera_id);
                    sqlComm.Parameters.Add("@DT", wr.dt);
                    sqlComm.Parameters.Add("@MSEC", wr.msec);
                }
                if (iRec.GetType() == typeof(ObnoRel.AccessGroupRecord))
                {
                    ObnoRel.AccessGroupRecord agr = (ObnoRel.AccessGroupRecord)iRec;
                    sqlComm.CommandText = @"UPDATE ACCESSGROUP SET 
                                        NAME = @NAME,
                                        DESCRIPTION = @DESCRIPTION
                                        WHERE ID = @ID";
                    sqlComm.Parameters.Add("@ID", agr.ID);
                    sqlComm.Parameters.Add("@NAME", agr.Name);
                    sqlComm.Parameters.Add("@DESCRIPTION", agr.Description);
                }
                if (iRec.GetType() == typeof(ObnoRel.AccessGroupAccessRecord))
                {
                    ObnoRel.AccessGroupAccessRecord aga = (ObnoRel.AccessGroupAccessRecord)iRec;
                    sqlComm.CommandText = @"UPDATE ACCESSGROUPACCESS SET 
                                        ACCESS_ID = @ACCESS_ID,
                                        ACCESSGROUP_ID = @ACCESSGROUP_ID
                                        WHERE ID = @ID";
                    sqlComm.Parameters.Add("@ID", aga.ID);
                    sqlComm.Parameters.Add("@ACCESS_ID", aga.AccessID);
                    sqlComm.Parameters.Add("@ACCESSGROUP_ID", aga.AccessGroupID);
                }
                try
                {
                    sqlComm.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    Log(ex.Message, EventLogEntryType.Error);
                    client.Client.SendMessage(new ScsTextMessage(errorCode.ToString() + "|" + ex.Message, message.MessageId));
                    bSentResponce = true;
                }

                conn.Close();
            }

            if (bSentResponce)
            {
                return;
            }
            errorCode = 0;
            client.Client.SendMessage(new ScsTextMessage("OK", message.MessageId));
            bSentResponce = true;
        }

        /// <summary>
        /// Reads the wagon, wagon photo, access group or membership records that match a
        /// deserialized filter from every data file. It replies with one raw BinaryFormatter stream
        /// holding the merged list.
        /// </summary>
        private void ProcessGetRecords2(ServerClient client, ref bool bSentResponce, ref bool theBynaryResponseRequired, ref byte errorCode, ScsRawDataMessage message)
        {
            // Set before anything else, so even a permission or parse failure is answered as a
            // one-byte raw message.
            theBynaryResponseRequired = true;
            if ((client.Premissions & ObnoRel.UserPermissions.Read) != ObnoRel.UserPermissions.Read)
            {
                errorCode = 2;
                return;
            }

            byte[] outMessageBytes = message.MessageData.Skip(128).ToArray();
            BinaryFormatter f = new BinaryFormatter();
            f.Binder = new ObnoRel.RecordBinder();
            MemoryStream ms = new MemoryStream(outMessageBytes);
            // The filter arrives after the 128-byte header and is deserialized with the same
            // RecordBinder; the formatter f is reused later to serialize the reply.
            ObnoRel.IDWDataRecordFilter rFlt = (ObnoRel.IDWDataRecordFilter)f.Deserialize(ms);
            if (rFlt == null)
            {
                Log("Unable to deserialize IDWDataRecordFilter object. Stream length = " + ms.Length, EventLogEntryType.Error);
                errorCode = 1;
                return;
            }
            ms.Close();

            List<ObnoRel.IDWDataRecord> retValue = new List<ObnoRel.IDWDataRecord>();

            // Each file gets its own query. Results are appended in file-list order, so the
            // requested ordering holds within each file only.
            foreach (string connStr in additionalConnectionStrings)
            {
                SqlCeConnection conn = new SqlCeConnection(connStr);
                conn.Open();

                SqlCeCommand sqlComm = conn.CreateCommand();

                if (rFlt.GetType() == typeof(ObnoRel.WagonRecordFilter))
                {
                    ObnoRel.WagonRecordFilter flt = (ObnoRel.WagonRecordFilter)rFlt;
                    // A Top above 0 adds TOP(n), applied per file; Top 10 over 3 files can return
                    // up to 30 records.
                    sqlComm.CommandText = "SELECT ";
                    if (flt.Top > 0)
                    {
                        sqlComm.CommandText += "TOP(" + flt.Top.ToString() + ") ";
                    }
                    // WHERE 1=1 lets every optional condition below begin with AND.
                    sqlComm.CommandText += @"ID, DT, NUM, DIRECTION, LANE, MANUAL, PROCESSOR_NR, BACK_PROCESSOR_NR, CFG, 
                                                SENSOR_ON, SENSOR_OFF, SENSOR_ON_MSEC, SENSOR_OFF_MSEC, CONFIRMED 
                                        FROM WAGON
                                        WHERE 1=1";

                    // The date range applies only when both ends are set away from
                    // DateTime.MinValue and MaxValue; one open end disables it.
                    if (flt.dateTimeFrom != DateTime.MinValue && flt.dateTimeTo != DateTime.MaxValue)
                    {
                        sqlComm.CommandText += " AND (DT BETWEEN @DT_FROM AND @DT_TO)";
                        sqlComm.Parameters.Add("@DT_FROM", flt.dateTimeFrom);
                        sqlComm.Parameters.Add("@DT_TO", flt.dateTimeTo);
                    }

                    // An empty or null Number adds no condition. likeNumber switches from equality
                    // to LIKE, so the client supplies any % wildcards.
                    if (flt.Number != null && flt.Number.Length > 0)
                    {
                        if (flt.likeNumber)
                        {
                            sqlComm.CommandText += " AND NUM LIKE @NUM";
                            sqlComm.Parameters.Add("@NUM", flt.Number);
                        }
                        else
                        {
                            sqlComm.CommandText += " AND NUM = @NUM";
                            sqlComm.Parameters.Add("@NUM", flt.Number);
                        }
                    }

                    bool order_by_addon_presents = false;
                    // addWhere passes through ToFilter, which binds its quoted values to this
                    // command and rejects other characters. For example, AND LANE = 2 ORDER BY NUM
                    // is appended as is.
                    if (flt.addWhere.Length > 0)
                    {
                        sqlComm.CommandText += " " + ToFilter(flt.addWhere, sqlComm);
                        // When addWhere holds ORDER BY in any letter case, the default order is
                        // left out, so the query does not end with two ORDER BY clauses.
                        if (flt.addWhere.ToUpper().Contains("ORDER BY"))
                        {
                            order_by_addon_presents = true;
                        }
                    }
                    if (!order_by_addon_presents)
                    {
                        sqlComm.CommandText += " ORDER BY DT, ID";
                    }

                    // Columns are read by position, in the order of the select list above. A NULL
                    // in any of them makes the typed getter throw, and the dispatcher answers with
                    // raw byte 1.
                    SqlCeDataReader sqlReader = sqlComm.ExecuteReader();
                    while (sqlReader.Read())
                    {
                        ObnoRel.WagonRecord rec = new ObnoRel.WagonRecord();
                        rec.ID = sqlReader.GetInt32(0);
                        rec.dt = sqlReader.GetDateTime(1);
                        rec.number = sqlReader.GetString(2);
                        rec.direction = sqlReader.GetInt32(3);
                        rec.lane = sqlReader.GetInt32(4);
                        rec.manual = sqlReader.GetInt32(5);
                        rec.processor_nr = sqlReader.GetInt32(6);
                        rec.back_processor_nr = sqlReader.GetInt32(7);
                        rec.cfg = sqlReader.GetString(8);
                        rec.sensor_on = sqlReader.GetDateTime(9);
                        rec.sensor_off = sqlReader.GetDateTime(10);
                        rec.sensor_on_msec = sqlReader.GetInt32(11);
                        rec.sensor_off_msec = sqlReader.GetInt32(12);
                        rec.confirmed = sqlReader.GetInt32(13);
                        retValue.Add(rec);
                    }
                    sqlReader.Close();
                }
                if (rFlt.GetType() == typeof(ObnoRel.WagonPhotoRecordFilter))
                {
                    ObnoRel.WagonPhotoRecordFilter flt = (ObnoRel.WagonPhotoRecordFilter)rFlt;
                    sqlComm.CommandText = "SELECT ";
                    if (flt.Top > 0)
                    {
                        sqlComm.CommandText += "TOP(" + flt.Top.ToString() + ") ";
                    }
                    sqlComm.CommandText += @"ID, WAGON_ID, IMAGE_PATH, CAMERA_ID, DT, MSEC 
                                        FROM WAGON_PHOTO
                                        WHERE 1=1";

                    // A wagonID of 0 means no wagon filter.
                    if (flt.wagonID != 0)
                    {
                        sqlComm.CommandText += " AND WAGON_ID = @WAGON_ID";
                        sqlComm.Parameters.Add("@WAGON_ID", flt.wagonID);
                    }

                    bool order_by_addon_presents = false;
                    if (flt.addWhere.Length > 0)
                    {
                        sqlComm.CommandText += " " + ToFilter(flt.addWhere, sqlComm);
                        if (flt.addWhere.ToUpper().Contains("ORDER BY"))
                        {
                            order_by_addon_presents = true;
                        }
                    }
                    if (!order_by_addon_presents)
                    {
                        sqlComm.CommandText += " ORDER BY DT, ID";
                    }

                    SqlCeDataReader sqlReader = sqlComm.ExecuteReader();
                    while (sqlReader.Read())
                    {
                        ObnoRel.WagonPhotoRecord rec = new ObnoRel.WagonPhotoRecord();
                        rec.ID = sqlReader.GetInt32(0);
                        rec.wagon_id = sqlReader.GetInt32(1);
                        rec.image_path = sqlReader.GetString(2);
                        rec.camera_id = sqlReader.GetInt32(3);
                        rec.dt = sqlReader.GetDateTime(4);
                        rec.msec = sqlReader.GetInt32(5);
                        retValue.Add(rec);
                    }
                    sqlReader.Close();
                }

                if (rFlt.GetType() == typeof(ObnoRel.AccessGroupRecordFilter))
                {
                    ObnoRel.AccessGroupRecordFilter flt = (ObnoRel.AccessGroupRecordFilter)rFlt;
                    sqlComm.CommandText = "SELECT ";
                    if (flt.Top > 0)
                    {
                        sqlComm.CommandText += "TOP(" + flt.Top.ToString() + ") ";
                    }
                    sqlComm.CommandText += @"ID, NAME, DESCRIPTION  
                                        FROM ACCESSGROUP
                                        WHERE 1=1";

                    // Name and Description each add a condition only when non-empty, each with its
                    // own LIKE switch.
                    if (flt.Name != null && flt.Name.Length>0)
                    {
                        if (flt.NameLike)
                        {
                            sqlComm.CommandText += " AND NAME LIKE @NAME";
                            sqlComm.Parameters.Add("@NAME", flt.Name);
                        }
                        else
                        {
                            sqlComm.CommandText += " AND NAME = @NAME";
                            sqlComm.Parameters.Add("@NAME", flt.Name);
                        }
                    }

                    if (flt.Description != null && flt.Description.Length > 0)
                    {
                        if (flt.DescriptionLike)
                        {
                            sqlComm.CommandText += " AND DESCRIPTION LIKE @DESCRIPTION";
                            sqlComm.Parameters.Add("@DESCRIPTION", flt.Description);
                        }
                        else
                        {
                            sqlComm.CommandText += " AND DESCRIPTION = @DESCRIPTION";
                            sqlComm.Parameters.Add("@DESCRIPTION", flt.Description);
                        }
                    }

                    bool order_by_addon_presents = false;
                    if (flt.addWhere.Length > 0)
                    {
                        sqlComm.CommandText += " " + ToFilter(flt.addWhere, sqlComm);
                        if (flt.addWhere.ToUpper().Contains("ORDER BY"))
                        {
                            order_by_addon_presents = true;
                        }
                    }
                    if (!order_by_addon_presents)
                    {
                        // Access group lists default to ID order, while wagon lists default to DT
                        // then ID.
                        sqlComm.CommandText += " ORDER BY ID";
                    }

                    SqlCeDataReader sqlReader = sqlComm.ExecuteReader();
                    while (sqlReader.Read())
                    {
                        ObnoRel.AccessGroupRecord rec = new ObnoRel.AccessGroupRecord();
                        rec.ID = sqlReader.GetInt32(0);
                        rec.Name = sqlReader.GetString(1);
                        rec.Description = sqlReader.GetString(2);
                        retValue.Add(rec);
                    }
                    sqlReader.Close();
                }

                if (rFlt.GetType() == typeof(ObnoRel.AccessGroupAccessRecordFilter))
                {
                    ObnoRel.AccessGroupAccessRecordFilter flt = (ObnoRel.AccessGroupAccessRecordFilter)rFlt;
                    sqlComm.CommandText = "SELECT ";
                    if (flt.Top > 0)
                    {
                        sqlComm.CommandText += "TOP(" + flt.Top.ToString() + ") ";
                    }
                    sqlComm.CommandText += @"ID, ACCESS_ID, ACCESSGROUP_ID  
                                        FROM ACCESSGROUPACCESS
                                        WHERE 1=1";

                    // A 0 in AccessID or AccessGroupID leaves that column unfiltered; with both
                    // set, only links between that access record and that group are returned.
                    if (flt.AccessID != 0)
                    {
                        sqlComm.CommandText += " AND ACCESS_ID = @ACCESS_ID";
                        sqlComm.Parameters.Add("@ACCESS_ID", flt.AccessID);
                    }

                    if (flt.AccessGroupID != 0)
                    {
                        sqlComm.CommandText += " AND ACCESSGROUP_ID = @ACCESSGROUP_ID";
                        sqlComm.Parameters.Add("@ACCESSGROUP_ID", flt.AccessGroupID);
                    }


                    bool order_by_addon_presents = false;
                    if (flt.addWhere.Length > 0)
                    {
                        sqlComm.CommandText += " " + ToFilter(flt.addWhere, sqlComm);
                        if (flt.addWhere.ToUpper().Contains("ORDER BY"))
                        {
                            order_by_addon_presents = true;
                        }
                    }
                    if (!order_by_addon_presents)
                    {
                        sqlComm.CommandText += " ORDER BY ID";
                    }

                    SqlCeDataReader sqlReader = sqlComm.ExecuteReader();
                    while (sqlReader.Read())
                    {
                        ObnoRel.AccessGroupAccessRecord rec = new ObnoRel.AccessGroupAccessRecord();
                        rec.ID = sqlReader.GetInt32(0);
                        rec.AccessID = sqlReader.GetInt32(1);
                        rec.AccessGroupID = sqlReader.GetInt32(2);
                        retValue.Add(rec);
                    }
                    sqlReader.Close();
                }

                conn.Close();
            }

            // The list is serialized with the formatter that carries the binder, and an unmatched
            // filter type sends an empty list. If this fails, the empty catch leaves bSentResponce
            // false and the dispatcher answers with raw byte 1.
            try
            {
                MemoryStream t = new MemoryStream();

                f.Serialize(t, retValue);

                client.Client.SendMessage(new ScsRawDataMessage(t.GetBuffer(), message.MessageId));
                t.Close();
                bSentResponce = true;
                errorCode = 0;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Inserts one access record into the main file and replies OK|newID.
        /// </summary>
        private void ProcessNewAccessRecord(ServerClient client, ref bool bSentResponce, ref byte errorCode, ScsRawDataMessage message)
        {
            if ((client.Premissions & ObnoRel.UserPermissions.Write) != ObnoRel.UserPermissions.Write)
            {
                errorCode = 2;
                return;
            }
            byte[] outMessageBytes = message.MessageData.Skip(128).ToArray();
            BinaryFormatter f = new BinaryFormatter();
            f.Binder = new ObnoRel.RecordBinder();
            MemoryStream ms = new MemoryStream(outMessageBytes);
            ObnoRel.AccessRecord ar = (ObnoRel.AccessRecord)f.Deserialize(ms);
            if (ar == null)
            {
                Log("Unable to deserialize AccessRecord object. Stream length = " + ms.Length, EventLogEntryType.Error);
            }

            ms.Close();

            SqlCeConnection conn = new SqlCeConnection(connectionString);
            conn.Open();

            SqlCeCommand sqlComm = conn.CreateCommand();
            sqlComm.CommandText = @"INSERT INTO Access (
                                    Access.NUM, 
                                    Access.DRIVER_NAME, 
                                    Access.DRIVER_INFO, 
                                    Access.UNIT_ID, 
                                    Access.STATUS, 
                                    Access.CONFIG, 
                                    Access.DT_VALID_FROM, 
                                    Access.DT_VALID_TO                                   
                                    )
                                    VALUES
                                    (
                                    @NUM, 
                                    @DRIVER_NAME,
                                    @DRIVER_INFO ,
                                    @UNIT_ID ,
                                    @STATUS ,
                                    @CONFIG ,
                                    @DT_VALID_FROM ,
                                    @DT_VALID_TO
                                    )";

            sqlComm.Parameters.Add("@ID", ar.ID);
            // The plate text is cut to 20 characters before binding.
            if (ar.LicensePlateNumber.Length > 20) ar.LicensePlateNumber = ar.LicensePlateNumber.Substring(0, 20);
            sqlComm.Parameters.Add("@NUM", ar.LicensePlateNumber);
            sqlComm.Parameters.Add("@DRIVER_NAME", ar.DriverName);
            sqlComm.Parameters.Add("@DRIVER_INFO", ar.DriverInfo);
            sqlComm.Parameters.Add("@UNIT_ID", ar.UnitID);
            sqlComm.Parameters.Add("@STATUS", ar.Status);
            sqlComm.Parameters.Add("@CONFIG", ar.Config);
            // DateTime.MinValue or MaxValue in either validity date is replaced with
            // SqlDateTimeMin or SqlDateTimeMax, so an open-ended range can be stored. For example,
            // ValidTo = DateTime.MaxValue is saved as SqlDateTimeMax.
            if (ar.ValidFrom == DateTime.MinValue) ar.ValidFrom = SqlDateTimeMin;
            if (ar.ValidFrom == DateTime.MaxValue) ar.ValidFrom = SqlDateTimeMax;
            if (ar.ValidTo == DateTime.MinValue) ar.ValidTo = SqlDateTimeMin;
            if (ar.ValidTo == DateTime.MaxValue) ar.ValidTo = SqlDateTimeMax;
            sqlComm.Parameters.Add("@DT_VALID_FROM", ar.ValidFrom);
            sqlComm.Parameters.Add("@DT_VALID_TO", ar.ValidTo);

            int recordID = 0;
            try
            {
                sqlComm.ExecuteNonQuery();

                // @@IDENTITY gives the new Access ID for the OK|id reply; an unparsable value
                // leaves 0.
                sqlComm.CommandText = "SELECT  @@IDENTITY";
                string result = sqlComm.ExecuteScalar().ToString();
                int.TryParse(result, out recordID);
            }
            catch (Exception ex)
            {
                Log(ex.Message, EventLogEntryType.Error);
                client.Client.SendMessage(new ScsTextMessage(errorCode.ToString() + "|" + ex.Message, message.MessageId));
                bSentResponce = true;
            }

            conn.Close();
            if (bSentResponce)
            {
                return;
            }
            errorCode = 0;
            client.Client.SendMessage(new ScsTextMessage("OK|" + recordID.ToString(), message.MessageId));
            bSentResponce = true;
        }

        /// <summary>
        /// Rewrites an access record by ID in every data file. Unlike the insert, it does not
        /// shorten the plate text.
        /// </summary>
        private void ProcessUpdateAccessRecord(ServerClient client, ref bool bSentResponce, ref byte errorCode, ScsRawDataMessage message)
        {
            if ((client.Premissions & ObnoRel.UserPermissions.Write) != ObnoRel.UserPermissions.Write)
            {
                errorCode = 2;
                return;
            }
            byte[] outMessageBytes = message.MessageData.Skip(128).ToArray();
            BinaryFormatter f = new BinaryFormatter();
            f.Binder = new ObnoRel.RecordBinder();
            MemoryStream ms = new MemoryStream(outMessageBytes);
            ObnoRel.AccessRecord ar = (ObnoRel.AccessRecord)f.Deserialize(ms);
            if (ar == null)
            {
                Log("Unable to deserialize AccessRecord object. Stream length = " + ms.Length, EventLogEntryType.Error);
            }

            ms.Close();

            foreach (string connStr in additionalConnectionStrings)
            {
                SqlCeConnection conn = new SqlCeConnection(connStr);
                conn.Open();

                SqlCeCommand sqlComm = conn.CreateCommand();
                sqlComm.CommandText = @"UPDATE Access SET 
                                Access.NUM = @NUM,
                                Access.DRIVER_NAME = @DRIVER_NAME,
                                Access.DRIVER_INFO = @DRIVER_INFO, 
                                Access.UNIT_ID = @UNIT_ID,
                                Access.STATUS = @STATUS,
                                Access.CONFIG =  @CONFIG,
                                Access.DT_VALID_FROM = @DT_VALID_FROM,
                                Access.DT_VALID_TO = @DT_VALID_TO 
                                WHERE Access.ID = @ID";

                sqlComm.Parameters.Add("@ID", ar.ID);
                sqlComm.Parameters.Add("@NUM", ar.LicensePlateNumber);
                sqlComm.Parameters.Add("@DRIVER_NAME", ar.DriverName);
                sqlComm.Parameters.Add("@DRIVER_INFO", ar.DriverInfo);
                sqlComm.Parameters.Add("@UNIT_ID", ar.UnitID);
                sqlComm.Parameters.Add("@STATUS", ar.Status);
                sqlComm.Parameters.Add("@CONFIG", ar.Config);
                // Applies the same mapping of .NET date extremes as the insert. Because it changes
                // ar, it takes effect on the first pass and has nothing left to change on later
                // passes.
                if (ar.ValidFrom == DateTime.MinValue) ar.ValidFrom = SqlDateTimeMin;
                if (ar.ValidFrom == DateTime.MaxValue) ar.ValidFrom = SqlDateTimeMax;
                if (ar.ValidTo == DateTime.MinValue) ar.ValidTo = SqlDateTimeMin;
                if (ar.ValidTo == DateTime.MaxValue) ar.ValidTo = SqlDateTimeMax;
                sqlComm.Parameters.Add("@DT_VALID_FROM", ar.ValidFrom);
                sqlComm.Parameters.Add("@DT_VALID_TO", ar.ValidTo);
                try
                {
                    sqlComm.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    Log(ex.Message, EventLogEntryType.Error);
                    client.Client.SendMessage(new ScsTextMessage(errorCode.ToString() + "|" + ex.Message, message.MessageId));
                    bSentResponce = true;
                }

                conn.Close();
            }

            if (bSentResponce)
            {
                return;
            }
            errorCode = 0;
            client.Client.SendMessage(new ScsTextMessage("OK", message.MessageId));
            bSentResponce = true;
        }

        /// <summary>
        /// Writes the payload after the header to a file under the archive folder, named by the
        /// header's second field. It returns true once it has replied OK.
        /// </summary>
        private bool ProcessPutFile(ServerClient client, bool bSentResponce, ScsRawDataMessage message, string[] parameters)
        {
            if ((client.Premissions & ObnoRel.UserPermissions.Write) != ObnoRel.UserPermissions.Write)
            {
                // Without the Write flag it returns with no reply and no error code, so the
                // dispatcher answers with text "1".
                return bSentResponce;
            }
            // \0 characters from the header are stripped from the name.
            string relPath = parameters[1].Replace("\0", "");
            byte[] outMessageBytes = message.MessageData.Skip(128).ToArray();

            // A name leading out of the archive is refused.
            string fName = Path.GetFullPath(archivePath + "\\" + relPath);
            // Example: with an archive folder A, the name sub\img.jpg resolves to A\sub\img.jpg
            // and is accepted, while ..\img.jpg resolves beside A and gets the fallback reply.
            if (!fName.StartsWith(Path.GetFullPath(archivePath + "\\")))
            {
                return bSentResponce;
            }
            string dirPath = Path.GetDirectoryName(fName);
            // Subfolders named in the path are created as needed.
            if (!Directory.Exists(dirPath)) Directory.CreateDirectory(dirPath);

            // An existing file of that name is overwritten.
            File.WriteAllBytes(fName, outMessageBytes);
            client.Client.SendMessage(new ScsTextMessage("OK", message.MessageId));
            bSentResponce = true;
            return bSentResponce;
        }

        /// <summary>
        /// Lists the LPR server rows of every data file as one text reply; without Read, the error
        /// code becomes 2.
        /// </summary>
        private void ProcessGetLPRServers(ServerClient client, ref bool bSentResponce, ref byte errorCode, ScsTextMessage message)
        {
            if ((client.Premissions & ObnoRel.UserPermissions.Read) == ObnoRel.UserPermissions.Read)
            {
                string responce = "";

                foreach (string connStr in additionalConnectionStrings)
                {
                    SqlCeConnection conn = new SqlCeConnection(connStr);
                    conn.Open();

                    SqlCeCommand sqlComm = conn.CreateCommand();
                    sqlComm.CommandText = "SELECT NAME, ID, SERVER_HARDWARE_ID FROM Server";
                    SqlCeDataReader sqlReader = sqlComm.ExecuteReader();
                    while (sqlReader.Read())
                    {
                        // Each row becomes NAME|ID|SERVER_HARDWARE_ID followed by a tab; a NULL
                        // hardware ID gives Gate|3| then a tab. The reply is empty when no file
                        // has rows, and a server present in several files appears once per file.
                        responce += sqlReader.GetString(0) + "|" + sqlReader.GetValue(1).ToString() + "|" + (sqlReader.IsDBNull(2) ? "" : sqlReader.GetString(2)) + "\t";
                    }
                    sqlReader.Close();
                    conn.Close();

                }

                client.Client.SendMessage(new ScsTextMessage(responce, message.MessageId));
                bSentResponce = true;
            }
            else
            {
                errorCode = 2;
            }
        }

        /// <summary>
        /// Lists the camera rows of every data file as text; a camera recorded in several files
        /// appears once per file.
        /// </summary>
        private void ProcessGetCameras(ServerClient client, ref bool bSentResponce, ref byte errorCode, ScsTextMessage message)
        {
            if ((client.Premissions & ObnoRel.UserPermissions.Read) == ObnoRel.UserPermissions.Read)
            {
                string responce = "";

                foreach (string connStr in additionalConnectionStrings)
                {
                    SqlCeConnection conn = new SqlCeConnection(connStr);
                    conn.Open();

                    SqlCeCommand sqlComm = conn.CreateCommand();
                    sqlComm.CommandText = "SELECT NAME, ID, SERVER_ID, CAMERA_GUID, MILESTONE_ID FROM Camera";
                    SqlCeDataReader sqlReader = sqlComm.ExecuteReader();
                    while (sqlReader.Read())
                    {
                        // Each row is NAME|ID|CAMERA_GUID|MILESTONE_ID followed by a tab, with a
                        // NULL GUID or MILESTONE_ID written as empty.
                        responce += sqlReader.GetString(0) + "|" + sqlReader.GetValue(1).ToString() + "|" + 
                            (sqlReader.IsDBNull(3) ? "" : sqlReader.GetString(3)) + "|"+ 
                            (sqlReader.IsDBNull(4) ? "" : sqlReader.GetString(4)) + "\t";
                    }
                    sqlReader.Close();
                    conn.Close();

                }

                client.Client.SendMessage(new ScsTextMessage(responce, message.MessageId));
                bSentResponce = true;
            }
            else
            {
                errorCode = 2;
            }
        }

        /// <summary>
        /// Replaces the client's event subscriptions with the '@'-separated numbers in the
        /// argument; for example, 3@x@7 leaves {3, 7}. It replies OK, or FAIL on an exception.
        /// </summary>
        private void ProcessRegisterEvents(ServerClient client, ref bool bSentResponce, ref byte errorCode, ScsTextMessage message, string[] parameters)
        {
            try
            {
                string[] idsS = parameters[1].Split('@');
                // Cleared first, so each call states the full set; an empty argument unsubscribes
                // from everything.
                client.RegisteredEvents.Clear();
                foreach (string idS in idsS)
                {
                    int id = 0;
                    if (int.TryParse(idS, out id))
                    {
                        client.RegisteredEvents.Add(id);
                    }
                }

                client.Client.SendMessage(new ScsTextMessage("OK", message.MessageId));
                bSentResponce = true;
            }

            catch (Exception)
            {
                client.Client.SendMessage(new ScsTextMessage("FAIL", message.MessageId));
                bSentResponce = true;
            }
        }

        private void ProcessLogin(ServerClient client, ref bool bSentResponce, ref byte errorCode, ScsTextMessage message, string[] parameters)
        {
            bool isServer = false;
            string userName = "";
            string userPwd = "";
            try
            {
                // Missing parts stay empty. A third part equal to Y marks the connection as a
                // server, which skips the client limit and excludes it from FIRE_EVENT forwarding.
                string[] logonParams = parameters[1].Split('@');
                if (logonParams.Length > 0)
                {
                    userName = logonParams[0];
                }
                if (logonParams.Length > 1)
                {
                    userPwd = logonParams[1];
                }

                if (logonParams.Length > 2)
                {
                    isServer = (logonParams[2] == "Y");
                }
                foreach (ObnoRel.UserAccount acc in config.userAccounts)
                {
                    // The user name is matched ignoring case and the password exactly as stored in
                    // UserPassword; the first matching account decides.
                    if (userName.ToUpper() == acc.UserName.ToUpper() && userPwd == acc.UserPassword)
                    {
                        bool bCanLogin = false;
                        if (!isServer)
                        {
                            int cnt = 0;
                            // Counts non-server clients that already have a user name, i.e. those
                            // logged in; a client logging in again counts itself.
                            foreach (ServerClient c in clients)
                            {
                                if (!c.IsServer && c.UserName.Length > 0)
                                {
                                    cnt++;
                                }
                            }

                            // Despite its name, bCanLogin set to true means refusal: at 999 or
                            // more such clients the reply is error code 3.
                            if (cnt >= config.maxClients)
                            {
                                bCanLogin = true;
                                errorCode = 3;
                            }
                        }

                        if (!bCanLogin)
                        {
                            client.Premissions = acc.Permissions;
                            client.UserName = acc.UserName;
                            client.IsServer = isServer;
                            // The reply is OK followed by the permission flags as an integer; for
                            // the default admin that is OK plus the value of Read | Write.
                            client.Client.SendMessage(new ScsTextMessage("OK" + ((int)client.Premissions).ToString(), message.MessageId));
                            bSentResponce = true;
                        }
                        else
                        {
                            client.Client.SendMessage(new ScsTextMessage(errorCode.ToString(), message.MessageId));
                            bSentResponce = true;
                        }
                        break;
                    }
                }

                // When no account matched, the reply is error code 4.
                if (!bSentResponce)
                {
                    errorCode = 4;
                    client.Client.SendMessage(new ScsTextMessage(errorCode.ToString(), message.MessageId));
                    bSentResponce = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged with the user name and stack trace and answered with 1.
                Log("Login error (user: " + userName + ". Error: " + ex.Message + "\n StackTrace: " + ex.StackTrace, EventLogEntryType.Error);
                byte errCode = 1;
                client.Client.SendMessage(new ScsTextMessage(errCode.ToString(), message.MessageId));
                bSentResponce = true;
            }
        }

        /// <summary>
        /// Reads journal rows, with their camera and server names, from every data file, filtered
        /// by the tab-separated fields of the argument and an optional filter text. It replies with
        /// one raw BinaryFormatter stream of a LicensePlateCollection whose totalCount sums the
        /// matches of every file.
        /// </summary>
        private void ProcessGetRecords(ServerClient client, ref bool bSentResponce, ref byte errorCode, ref bool theBynaryResponseRequired, ScsTextMessage message, string[] parameters)
        {
            // GET_RECORDS_NOLIMIT drops the TOP clause; GET_RECORDS caps each file at
            // config.queryMaxRows.
            bool queryMaxRowsRemoved = (parameters[0] == "GET_RECORDS_NOLIMIT");
            // Set first, so a permission or parse failure is answered as a one-byte raw message.
            theBynaryResponseRequired = true;
            if ((client.Premissions & ObnoRel.UserPermissions.Read) == ObnoRel.UserPermissions.Read)
            {
                // The fields, in order, are plate, country code, camera ID, server ID, from date,
                // to date, a record ID and a hide-deleted flag.
                string[] paramArray = parameters[1].Split('\t');
                // Fewer than 8 fields is only logged; reading paramArray[7] below then throws, and
                // the dispatcher sends raw byte 1.
                if (paramArray.Length < 8)
                {
                    Log("Error. Incorrect number of parameter for GetRecords.", EventLogEntryType.Error);
                }

                string extraFilter = "";
                // The optional third '|' field is the client filter text handed to ToFilter.
                if (parameters.Length > 2)
                {
                    extraFilter = parameters[2];
                }

                string num = paramArray[0];
                string country = paramArray[1];
                int cameraId = 0;
                int serverId = 0;
                // A field that does not parse leaves 0, which adds no camera or server condition.
                int.TryParse(paramArray[2], out cameraId);
                int.TryParse(paramArray[3], out serverId);
                DateTime fromDate = DateTime.MinValue;
                DateTime toDate = DateTime.MaxValue;
                // TryParse overwrites the defaults and yields DateTime.MinValue on failure, so an
                // unparsable from date, like an empty one, disables the date range below.
                DateTime.TryParse(paramArray[4], out fromDate);
                DateTime.TryParse(paramArray[5], out toDate);
                int recordID = 0;
                int.TryParse(paramArray[6], out recordID);
                // Only the exact value N adds the condition that hides rows with DELETED = 'Y'.
                string hideDeteted = paramArray[7];

                ObnoRel.LicensePlateCollection lpCollection = new ObnoRel.LicensePlateCollection();
                foreach (string connStr in additionalConnectionStrings)
                {
                    SqlCeConnection conn = new SqlCeConnection(connStr);
                    conn.Open();

                    SqlCeCommand sqlComm = conn.CreateCommand();
                    SqlCeCommand sqlComm2 = conn.CreateCommand();
                    // Example: a queryMaxRows of 100 over three files returns at most 300 rows,
                    // while totalCount can be larger.
                    if (queryMaxRowsRemoved)
                    {
                        sqlComm.CommandText = "SELECT ";
                    }
                    else
                    {
                        sqlComm.CommandText = "SELECT TOP (" + config.queryMaxRows + ")";
                    }

                    // INNER JOIN leaves out journal rows whose camera or server ID has no matching
                    // row in that file.
                    sqlComm.CommandText += @" 
Journal.ID,
Journal.NUM, 
Journal.DT, 
Journal.PLATE_COUNTRY_CODE, 
Journal.PLATE_PHOTO_PATH, 
Journal.FULL_PHOTO_PATH, 
Journal.PLEFT, 
Journal.PRIGHT, 
Journal.PTOP, 
Journal.PBOTTOM, 
Journal.CORNER1X, 
Journal.CORNER1Y, 
Journal.CORNER2X, 
Journal.CORNER2Y, 
Journal.CORNER3X, 
Journal.CORNER3Y, 
Journal.CORNER4X, 
Journal.CORNER4Y, 
Journal.CONF_LEVEL, 
Journal.TRENDX,
Journal.TRENDY, 
Journal.STATE, 
Journal.ID_CAMERA, 
Journal.ID_SERVER, 
Journal.EDITED, 
Journal.DELETED, 
Journal.EDIT_USER, 
Journal.EDIT_DT,
Camera.NAME AS CAMERA_NAME, 
Server.NAME AS SERVER_NAME,
Journal.COMMENTS,
Journal.ACCESS_ID,
Journal.ACCESS_DIR,
Camera.MILESTONE_ID AS MILESTONE_ID

FROM Journal INNER JOIN Camera ON Journal.ID_CAMERA = Camera.ID INNER JOIN Server ON Journal.ID_SERVER = Server.ID ";

                    string whereString = "";

                    // A % anywhere in the plate switches to LIKE, so AB% finds every plate
                    // starting with AB; otherwise the match is exact.
                    if (num.Length > 0)
                    {
                        if (whereString.Length > 0) whereString += " AND ";
                        if (num.Contains("%"))
                        {
                            whereString += "(NUM LIKE @NUM)";
                        }
                        else
                        {
                            whereString += "(NUM = @NUM)";
                        }
                        // Every parameter is bound to both the row query and the count query,
                        // because both use the same where text.
                        sqlComm.Parameters.Add("@NUM", num);
                        sqlComm2.Parameters.Add("@NUM", num);
                    }

                    if (fromDate != DateTime.MinValue && toDate != DateTime.MaxValue)
                    {
                        if (whereString.Length > 0) whereString += " AND ";
                        whereString += "(DT BETWEEN @DT_FROM AND @DT_TO)";
                        sqlComm.Parameters.Add("@DT_FROM", fromDate);
                        sqlComm.Parameters.Add("@DT_TO", toDate);
                        sqlComm2.Parameters.Add("@DT_FROM", fromDate);
                        sqlComm2.Parameters.Add("@DT_TO", toDate);

                    }

                    if (country.Length > 0)
                    {
                        if (whereString.Length > 0) whereString += " AND ";
                        whereString += "(PLATE_COUNTRY_CODE = @PLATE_COUNTRY_CODE)";
                        sqlComm.Parameters.Add("@PLATE_COUNTRY_CODE", country);
                        sqlComm2.Parameters.Add("@PLATE_COUNTRY_CODE", country);
                    }
                    if (cameraId > 0)
                    {
                        if (whereString.Length > 0) whereString += " AND ";
                        whereString += "(ID_CAMERA = @ID_CAMERA)";
                        sqlComm.Parameters.Add("@ID_CAMERA", cameraId);
                        sqlComm2.Parameters.Add("@ID_CAMERA", cameraId);

                    }
                    if (serverId > 0)
                    {
                        if (whereString.Length > 0) whereString += " AND ";
                        whereString += "(ID_SERVER = @ID_SERVER)";
                        sqlComm.Parameters.Add("@ID_SERVER", serverId);
                        sqlComm2.Parameters.Add("@ID_SERVER", serverId);


                    }
                    if (hideDeteted == "N")
                    {
                        if (whereString.Length > 0) whereString += " AND ";
                        whereString += "(DELETED IS NULL OR DELETED <> 'Y')";
                    }

                    // With no condition, the where text becomes 1 = 1, so the WHERE clause built
                    // below is always valid and the filter text can follow it.
                    if (whereString.Length == 0) whereString = "1 = 1";

                    // The client filter is checked and its literals bound first. Only then is
                    // $$MAIN_FILTER$$ replaced by the built where text, so that text, with its
                    // parentheses and quotes, is not subject to the character check.
                    string extraSql = ToFilter(extraFilter, sqlComm, sqlComm2).Replace("$$MAIN_FILTER$$", whereString);

                    if (whereString.Length > 0)
                    {
                        // The order is: fixed select, WHERE with the built conditions, the client
                        // filter, then ORDER BY DT.
                        sqlComm.CommandText = sqlComm.CommandText + "WHERE " + whereString + " " + extraSql + " ORDER BY DT";
                    }

                    // The count query uses the same joins and conditions but no TOP, giving the
                    // total number of matches in this file.
                    sqlComm2.CommandText = "SELECT COUNT(*) FROM Journal INNER JOIN Camera ON Journal.ID_CAMERA = Camera.ID INNER JOIN Server ON Journal.ID_SERVER = Server.ID ";
                    if (whereString.Length > 0)
                    {
                        sqlComm2.CommandText = sqlComm2.CommandText + "WHERE " + whereString + " " + extraSql;
                    }

                    object runRes2 = sqlComm2.ExecuteScalar();
                    int totalRecCnt = 0;
                    int.TryParse(runRes2.ToString(), out totalRecCnt);
                    // Summed over files, so the client sees the overall number of matches even
                    // when TOP cut the rows.
                    lpCollection.totalCount += totalRecCnt;

                    SqlCeDataReader sqlReader = sqlComm.ExecuteReader();
                    while (sqlReader.Read())
                    {
                        ObnoRel.LicensePlate lp = new ObnoRel.LicensePlate();
                        // Journal IDs are read as 64-bit values, matching the GetInt64 that
                        // CheckDatabaseSize uses for the Journal identity.
                        lp.ID = sqlReader.GetInt64(0);
                        lp.LicensePlateNumber = sqlReader.GetString(1);
                        lp.RegDateTime = sqlReader.GetDateTime(2);
                        lp.CountryCode = sqlReader.GetString(3);
                        lp.PlatePhotoPath = sqlReader.GetString(4);
                        lp.PhotoPath = sqlReader.GetString(5);
                        int left = sqlReader.GetInt32(6);
                        int right = sqlReader.GetInt32(7);
                        int top = sqlReader.GetInt32(8);
                        int bottom = sqlReader.GetInt32(9);
                        // The stored edges are turned back into a rectangle; left 100 and right
                        // 220 give Width 120.
                        lp.PlateRectangle = Rectangle.FromLTRB(left, top, right, bottom);
                        lp.Corner1 = new Point(sqlReader.GetInt32(10), sqlReader.GetInt32(11));
                        lp.Corner2 = new Point(sqlReader.GetInt32(12), sqlReader.GetInt32(13));
                        lp.Corner3 = new Point(sqlReader.GetInt32(14), sqlReader.GetInt32(15));
                        lp.Corner4 = new Point(sqlReader.GetInt32(16), sqlReader.GetInt32(17));
                        lp.ConfLevel = (ObnoRel.ConfidenceLevel)sqlReader.GetInt32(18);
                        lp.TrendX = sqlReader.GetInt32(19);
                        lp.TrendY = sqlReader.GetInt32(20);
                        lp.State = (sqlReader.IsDBNull(21) ? "" : sqlReader.GetString(21));
                        lp.CameraID = sqlReader.GetInt32(22);
                        lp.ServerID = sqlReader.GetInt32(23);
                        // EDITED and DELETED count as set only when they hold Y; NULL reads as
                        // false.
                        lp.Edited = !sqlReader.IsDBNull(24) && (sqlReader.GetString(24) == "Y");
                        lp.Deleted = !sqlReader.IsDBNull(25) && (sqlReader.GetString(25) == "Y");
                        lp.ModifyUserName = (sqlReader.IsDBNull(26) ? "" : sqlReader.GetString(26));
                        // A missing edit time reads as DateTime.MinValue.
                        lp.ModifyDateTime = (sqlReader.IsDBNull(27) ? DateTime.MinValue : sqlReader.GetDateTime(27));
                        lp.CameraName = sqlReader.GetString(28);
                        lp.LPRServerName = sqlReader.GetString(29);
                        lp.Comments = (sqlReader.IsDBNull(30) ? "" : sqlReader.GetString(30));
                        lp.AccessID = (sqlReader.IsDBNull(31) ? 0 : sqlReader.GetInt32(31));
                        lp.AccessDirection = (sqlReader.IsDBNull(32) ? 0 : sqlReader.GetInt32(32));
                        lp.CameraMilestoneUID = (sqlReader.IsDBNull(33) ? "" : sqlReader.GetString(33));
                        lpCollection.Add(lp);
                    }
                    sqlReader.Close();

                    conn.Close();
                }

                try
                {
                    MemoryStream ms = new MemoryStream();
                    // A new formatter without RecordBinder serializes the reply. Errors are
                    // swallowed, which leaves the dispatcher to send raw byte 1.
                    BinaryFormatter f = new BinaryFormatter();
                    f.Serialize(ms, lpCollection);
                    client.Client.SendMessage(new ScsRawDataMessage(ms.GetBuffer(), message.MessageId));
                    ms.Close();
                    bSentResponce = true;
                }
                catch (Exception) { }
            }
            else
            {
                errorCode = 2;
            }
        }

        /// <summary>
        /// Reads the access records that match an XML-serialized AccessRecordFilter from every data
        /// file and replies with them as one raw BinaryFormatter list.
        /// </summary>
        private void ProcessGetAccessRecords(ServerClient client, ref bool bSentResponce, ref byte errorCode, ref bool theBynaryResponseRequired, ScsTextMessage message, string[] parameters)
        {
            theBynaryResponseRequired = true;
            if ((client.Premissions & ObnoRel.UserPermissions.Read) == ObnoRel.UserPermissions.Read)
            {
                XmlSerializer XML = new XmlSerializer(typeof(ObnoRel.AccessRecordFilter));
                XmlReaderSettings xmlSettings = new XmlReaderSettings();
                // DTD processing is prohibited and no resolver is set, so the filter XML cannot
                // pull in a DTD or external resources.
                xmlSettings.DtdProcessing = DtdProcessing.Prohibit;
                xmlSettings.XmlResolver = null;
                // The XML is the second '|' field, so the filter text can hold no '|' of its own.
                ObnoRel.AccessRecordFilter filter = (ObnoRel.AccessRecordFilter)XML.Deserialize(XmlReader.Create(new StringReader(parameters[1]), xmlSettings));

                List<ObnoRel.AccessRecord> accessCollection = new List<ObnoRel.AccessRecord>();

                foreach (string connStr in additionalConnectionStrings)
                {
                    SqlCeConnection conn = new SqlCeConnection(connStr);
                    conn.Open();

                    SqlCeCommand sqlComm = conn.CreateCommand();
                    sqlComm.CommandText = "SELECT ID, DRIVER_NAME, DRIVER_INFO, NUM, UNIT_ID, STATUS, CONFIG, DT_VALID_FROM, DT_VALID_TO FROM ACCESS";


                    string whereString = "";

                    // Number, DriverName and DriverInfo each add a condition only when non-empty,
                    // each with its own LIKE switch; conditions are joined with AND.
                    if (filter.Number.Length > 0)
                    {
                        if (whereString.Length > 0) whereString += " AND ";
                        if (filter.NumberLike)
                        {
                            whereString += "(NUM LIKE @NUM)";
                        }
                        else
                        {
                            whereString += "(NUM = @NUM)";
                        }
                        sqlComm.Parameters.Add("@NUM", filter.Number);
                    }

                    if (filter.DriverName.Length > 0)
                    {
                        if (whereString.Length > 0) whereString += " AND ";
                        if (filter.DriverNameLike)
                        {
                            whereString += "(DRIVER_NAME LIKE @DRIVER_NAME)";
                        }
                        else
                        {
                            whereString += "(DRIVER_NAME = @DRIVER_NAME)";
                        }
                        sqlComm.Parameters.Add("@DRIVER_NAME", filter.DriverName);
                    }

                    if (filter.DriverInfo.Length > 0)
                    {
                        if (whereString.Length > 0) whereString += " AND ";
                        if (filter.DriverInfoLike)
                        {
                            whereString += "(DRIVER_INFO LIKE @DRIVER_INFO)";
                        }
                        else
                        {
                            whereString += "(DRIVER_INFO = @DRIVER_INFO)";
                        }
                        sqlComm.Parameters.Add("@DRIVER_INFO", filter.DriverInfo);
                    }

                    // A Status of 0 or below leaves the status unfiltered.
                    if (filter.Status > 0)
                    {
                        if (whereString.Length > 0) whereString += " AND ";
                        whereString += "(STATUS = @STATUS)";
                        sqlComm.Parameters.Add("@STATUS", filter.Status);
                    }

                    if (filter.UnitID.Length > 0)
                    {
                        if (whereString.Length > 0) whereString += " AND ";
                        // Records with an empty UNIT_ID match every unit ID asked for.
                        whereString += "(UNIT_ID = @UNIT_ID OR UNIT_ID = '')";
                        sqlComm.Parameters.Add("@UNIT_ID", filter.UnitID);
                    }

                    if(filter.ReturnCurrentlyValidRecords)
                    {
                        if (whereString.Length > 0) whereString += " AND ";
                        // GETDATE() takes the database engine's current time, so validity is
                        // judged by that clock.
                        whereString += "(GETDATE() BETWEEN DT_VALID_FROM AND DT_VALID_TO)";
                    }

                    if (filter.ValidFrom != DateTime.MinValue && filter.ValidTo != DateTime.MaxValue)
                    {
                        if (whereString.Length > 0) whereString += " AND ";
                        // A record is returned when its start or its end date falls inside the
                        // filter window. Both filter ends must be set away from DateTime.MinValue
                        // and MaxValue.
                        whereString += "((DT_VALID_FROM BETWEEN @DT_FROM AND @DT_TO) OR (DT_VALID_TO BETWEEN @DT_FROM AND @DT_TO))";
                        sqlComm.Parameters.Add("@DT_FROM", filter.ValidFrom);
                        sqlComm.Parameters.Add("@DT_TO", filter.ValidTo);
                    }

                    if (filter.GroupID>0)
                    {
                        if (whereString.Length > 0) whereString += " AND ";
                        // GroupID limits the result to access records linked to that group in
                        // AccessGroupAccess.
                        whereString += "(ID IN (SELECT AccessGroupAccess.ACCESS_ID FROM AccessGroupAccess WHERE AccessGroupAccess.ACCESSGROUP_ID = @GROUP_ID))";
                        sqlComm.Parameters.Add("@GROUP_ID", filter.GroupID);
                    }

                    if (whereString.Length > 0)
                    {
                        // ORDER BY ID is added only together with a WHERE clause.
                        sqlComm.CommandText = sqlComm.CommandText + " WHERE " + whereString + " ORDER BY ID";
                    }

                    SqlCeDataReader sqlReader = sqlComm.ExecuteReader();
                    while (sqlReader.Read())
                    {
                        ObnoRel.AccessRecord rec = new ObnoRel.AccessRecord();
                        rec.ID = sqlReader.GetInt32(0);
                        rec.DriverName = sqlReader.GetString(1);
                        rec.DriverInfo = sqlReader.GetString(2);
                        rec.LicensePlateNumber = sqlReader.GetString(3);
                        rec.UnitID = sqlReader.GetString(4);
                        rec.Status = sqlReader.GetInt32(5);
                        rec.Config = sqlReader.GetString(6);
                        rec.ValidFrom = sqlReader.GetDateTime(7);
                        rec.ValidTo = sqlReader.GetDateTime(8);

                        rec.GroupString = "";
                        // With GetGroupString, a second query per record collects the names of its
                        // groups into a comma-separated string, such as Staff, Night; otherwise
                        // the string stays empty.
                        if (filter.GetGroupString)
                        {
                            SqlCeCommand sqlComm2 = conn.CreateCommand();
                            // The ID pasted in is the integer just read, so only digits enter the
                            // SQL text.
                            sqlComm2.CommandText = "SELECT AccessGroup.NAME FROM ACCESSGROUP, AccessGroupAccess WHERE AccessGroupAccess.ACCESSGROUP_ID = AccessGroup.ID AND AccessGroupAccess.ACCESS_ID = " + rec.ID.ToString();
                            SqlCeDataReader sqlReader2 = sqlComm2.ExecuteReader();
                            while (sqlReader2.Read())
                            {
                                if (rec.GroupString.Length > 0) rec.GroupString += ", ";
                                rec.GroupString += sqlReader2.GetString(0);
                            }

                            sqlReader2.Close();
                        }

                        accessCollection.Add(rec);
                    }
                    sqlReader.Close();

                    conn.Close();
                }

                try
                {
                    MemoryStream ms = new MemoryStream();
                    BinaryFormatter f = new BinaryFormatter();
                    f.Serialize(ms, accessCollection);
                    client.Client.SendMessage(new ScsRawDataMessage(ms.GetBuffer(), message.MessageId));
                    ms.Close();
                    bSentResponce = true;
                }
                catch (Exception) { }
            }
            else
            {
                errorCode = 2;
            }
        }

        /// <summary>
        /// Hard-deletes records of the type named in the second field, by the comma-separated IDs
        /// in the third, in every data file. It replies OK when any row was removed and FAILED
        /// otherwise.
        /// </summary>
        private bool ProcessDelete2(ServerClient client, bool bSentResponce, ScsTextMessage message, string[] parameters)
        {
            if ((client.Premissions & ObnoRel.UserPermissions.Write) == ObnoRel.UserPermissions.Write)
            {
                // A message without the third field makes parameters[2] throw, and the dispatcher
                // answers with text 1.
                if (parameters.Length > 1)
                {
                    string strSQL = "";
                    string strSQL2 = "";

                    string typeName = parameters[1];

                    // Type names are matched against Type.ToString of the ObnoRel record types, so
                    // the client must send the full type name.
                    if (typeName == typeof(ObnoRel.WagonRecord).ToString())
                    {
                        strSQL = "DELETE FROM WAGON WHERE ID IN (" + ToIdList(parameters[2]) + ")";
                        // Deleting wagons also deletes their photos by WAGON_ID.
                        strSQL2 = "DELETE FROM WAGON_PHOTO WHERE WAGON_ID IN (" + ToIdList(parameters[2]) + ")";
                    }
                    if (typeName == typeof(ObnoRel.WagonPhotoRecord).ToString())
                    {
                        strSQL = "DELETE FROM WAGON_PHOTO WHERE ID IN (" + ToIdList(parameters[2]) + ")";
                    }
                    if (typeName == typeof(ObnoRel.AccessGroupRecord).ToString())
                    {
                        strSQL = "DELETE FROM AccessGroup WHERE ID IN (" + ToIdList(parameters[2]) + ")";
                    }
                    if (typeName == typeof(ObnoRel.AccessGroupAccessRecord).ToString())
                    {
                        strSQL = "DELETE FROM AccessGroupAccess WHERE ID IN (" + ToIdList(parameters[2]) + ")";
                    }

                    // Deleted rows are summed over all files; photo deletions are not counted.
                    int cnt = 0;
                    foreach (string connStr in additionalConnectionStrings)
                    {
                        SqlCeConnection conn = new SqlCeConnection(connStr);
                        conn.Open();

                        SqlCeCommand sqlComm = conn.CreateCommand();
                        sqlComm.CommandText = strSQL;
                        cnt += sqlComm.ExecuteNonQuery();
                        if (strSQL2.Length > 0)
                        {
                            sqlComm.CommandText = strSQL2;
                            sqlComm.ExecuteNonQuery();
                        }
                        conn.Close();
                    }

                    if (cnt == 0)
                    {
                        client.Client.SendMessage(new ScsTextMessage("FAILED", message.MessageId));
                    }
                    else
                    {
                        client.Client.SendMessage(new ScsTextMessage("OK", message.MessageId));
                    }

                    bSentResponce = true;
                }
            }
            return bSentResponce;
        }

        /// <summary>
        /// Marks journal rows as deleted instead of removing them, setting DELETED to Y and
        /// recording the editing user and time. GET_RECORDS hides such rows when its flag is N.
        /// </summary>
        private bool ProcessDelete(ServerClient client, bool bSentResponce, ScsTextMessage message, string[] parameters)
        {
            if ((client.Premissions & ObnoRel.UserPermissions.Write) == ObnoRel.UserPermissions.Write)
            {
                int ret = 0;
                foreach (string connStr in additionalConnectionStrings)
                {
                    SqlCeConnection conn = new SqlCeConnection(connStr);
                    conn.Open();

                    SqlCeCommand sqlComm = conn.CreateCommand();
                    // The IDs pass through ToIdList, so only numbers reach the IN list.
                    sqlComm.CommandText = @"UPDATE Journal SET
                                    DELETED = 'Y',
                                    EDIT_USER = @EDIT_USER,
                                    EDIT_DT = GETDATE()
                                    WHERE ID IN (" + ToIdList(parameters[1]) + ")";
                    sqlComm.Parameters.Add("@EDIT_USER", client.UserName);
                    // ret holds the count for the current file only; the loop stops at the first
                    // file that changed a row and replies OK.
                    ret = sqlComm.ExecuteNonQuery();
                    conn.Close();

                    if (ret > 0)
                    {
                        client.Client.SendMessage(new ScsTextMessage("OK", message.MessageId));
                        break;
                    }
                }

                // If no file changed a row, or the file list was empty, the reply is FAILED.
                if (ret == 0)
                {
                    client.Client.SendMessage(new ScsTextMessage("FAILED", message.MessageId));
                }
                bSentResponce = true;
            }
            return bSentResponce;
        }

        /// <summary>
        /// Removes access rows by the comma-separated IDs in the argument, stopping at the first
        /// data file where any row was removed.
        /// </summary>
        private bool ProcessDeleteAccess(ServerClient client, bool bSentResponce, ScsTextMessage message, string[] parameters)
        {
            if ((client.Premissions & ObnoRel.UserPermissions.Write) == ObnoRel.UserPermissions.Write)
            {
                int ret = 0;
                foreach (string connStr in additionalConnectionStrings)
                {
                    SqlCeConnection conn = new SqlCeConnection(connStr);
                    conn.Open();

                    SqlCeCommand sqlComm = conn.CreateCommand();
                    sqlComm.CommandText = "DELETE FROM Access WHERE ID IN (" + ToIdList(parameters[1]) + ")";
                    ret = sqlComm.ExecuteNonQuery();
                    conn.Close();


                    if (ret > 0)
                    {
                        client.Client.SendMessage(new ScsTextMessage("OK", message.MessageId));
                        break;
                    }
                }

                if (ret == 0)
                {
                    client.Client.SendMessage(new ScsTextMessage("FAILED", message.MessageId));
                }
                bSentResponce = true;
            }
            return bSentResponce;
        }

        private bool ProcessEdit(ServerClient client, bool bSentResponce, ScsTextMessage message, string[] parameters)
        {
            if ((client.Premissions & ObnoRel.UserPermissions.Write) == ObnoRel.UserPermissions.Write)
            {
                long id = 0;
                string num = "";
                string country = "";
                string comments = "";

                string[] paramsVal = parameters[1].Split('@');
                // Fewer than three parts is answered with FAILED; an unparsable id stays 0.
                if (paramsVal.Length >= 3)
                {
                    long.TryParse(paramsVal[0], out id);
                    num = paramsVal[1];
                    country = paramsVal[2];
                    if (paramsVal.Length > 3)
                    {
                        comments = paramsVal[3];
                    }

                    int ret = 0;
                    foreach (string connStr in additionalConnectionStrings)
                    {
                        SqlCeConnection conn = new SqlCeConnection(connStr);
                        conn.Open();

                        SqlCeCommand sqlComm = conn.CreateCommand();
                        sqlComm.CommandText = @"UPDATE Journal SET 
                                            NUM = @NUM, 
                                            PLATE_COUNTRY_CODE = @PLATE_COUNTRY_CODE,
                                            EDITED = 'Y',
                                            EDIT_USER = @EDIT_USER,
                                            COMMENTS = @COMMENTS,
                                            EDIT_DT = GETDATE() 
                                        WHERE ID = @ID";
                        // The plate text is cut to 20 characters, as in UPDATE_RECORD.
                        if (num.Length > 20) num = num.Substring(0, 20);
                        sqlComm.Parameters.Add("@NUM", num);
                        sqlComm.Parameters.Add("@PLATE_COUNTRY_CODE", country);
                        sqlComm.Parameters.Add("@ID", id);
                        sqlComm.Parameters.Add("@EDIT_USER", client.UserName);
                        sqlComm.Parameters.Add("@COMMENTS", comments);
                        ret = sqlComm.ExecuteNonQuery();
                        conn.Close();

                        if (ret > 0)
                        {
                            client.Client.SendMessage(new ScsTextMessage("OK", message.MessageId));
                            break;
                        }
                    }

                    if (ret == 0)
                    {
                        client.Client.SendMessage(new ScsTextMessage("FAILED", message.MessageId));
                    }
                    bSentResponce = true;
                }
                else
                {
                    client.Client.SendMessage(new ScsTextMessage("FAILED", message.MessageId));
                    bSentResponce = true;
                }
            }
            return bSentResponce;
        }

        /// <summary>
        /// Sends the bytes of a file under the archive folder as a raw reply. A name outside the
        /// folder, or a missing file, sends nothing here, so the dispatcher answers with raw byte
        /// 1.
        /// </summary>
        private void ProcessGetFile(ServerClient client, ref bool bSentResponce, ref byte errorCode, ref bool theBynaryResponseRequired, ScsTextMessage message, string[] parameters)
        {
            theBynaryResponseRequired = true;
            if ((client.Premissions & ObnoRel.UserPermissions.Read) == ObnoRel.UserPermissions.Read)
            {
                // Uses the same resolution as PUT_FILE: the full path must start with the archive
                // folder, and the file must exist.
                string fName = Path.GetFullPath(archivePath + "\\" + parameters[1]);
                if (fName.StartsWith(Path.GetFullPath(archivePath + "\\")) && File.Exists(fName))
                {
                    byte[] data = File.ReadAllBytes(fName);
                    client.Client.SendMessage(new ScsRawDataMessage(data, message.MessageId));
                    bSentResponce = true;
                }
            }
            else
            {
                errorCode = 2;
            }
        }

        /// <summary>
        /// Acknowledges the sender, then forwards the same raw message to every non-server client
        /// subscribed to the event number in the header's second field.
        /// </summary>
        private bool ProcessFireEvent(ServerClient client, bool bSentResponce, ScsRawDataMessage message, string[] parameters)
        {
            string eventIDS = parameters[1].Replace("\0", "");

            int eventID = 0;
            // A field that does not parse gives event 0, so the message reaches clients subscribed
            // to 0.
            int.TryParse(eventIDS, out eventID);

            // The sender gets OK before the forwarding loop runs.
            client.Client.SendMessage(new ScsTextMessage("OK", message.MessageId));
            bSentResponce = true;

            foreach (ServerClient c in clients)
            {
                // Connections logged in as servers never receive events; the sender itself gets a
                // copy when it is subscribed and not a server.
                if (!c.IsServer && c.RegisteredEvents.Contains(eventID))
                {
                    c.Client.SendMessage(message);
                }
            }
            return bSentResponce;
        }

        /// <summary>
        /// Rotates the main data file once it reaches config.maxDatabaseFileSize megabytes. It
        /// records the Journal date span and the last IDs, renames the file after that span, and
        /// writes a new file in its place whose identities continue from the old ones. It then
        /// rescans and upgrades the file list.
        /// </summary>
        void CheckDatabaseSize()
        {
            // Takes the same lock as message handling, so no handler uses the file while it is
            // renamed and replaced.
            lock (this)
            {
                try
                {
                    string fName = config.databasePath + "\\" + "MELBEVIAData.sdf";
                    FileInfo FI = new FileInfo(fName);
                    // 1024L makes the product a long; 4000 MB is 4,194,304,000 bytes, beyond int's
                    // maximum of 2,147,483,647.
                    if (FI.Length >= config.maxDatabaseFileSize * 1024L * 1024L)
                    {
                        Trace("CheckDatabaseSize: Maximum database file size exceeded");
                        SqlCeConnection conn = new SqlCeConnection(connectionString);
                        conn.Open();
                        Trace("CheckDatabaseSize: Connection opened");
                        DateTime min = DateTime.MinValue;
                        DateTime max = DateTime.MaxValue;
                        // These seeds start at 1 and become the old maximum plus one once read.
                        long lastID = 1;
                        long lastAccessID = 1;
                        long lastCameraID = 1;
                        long lastServerID = 1;
                        Trace("CheckDatabaseSize: select min(DT)");
                        SqlCeCommand sqlComm = conn.CreateCommand();
                        // MIN and MAX of Journal.DT give the span used in the archive file name.
                        sqlComm.CommandText = "SELECT MIN(DT) FROM Journal";
                        SqlCeDataReader sqlReader = sqlComm.ExecuteReader();
                        if (sqlReader.Read())
                        {
                            min = sqlReader.GetDateTime(0);

                        }
                        sqlReader.Close();

                        Trace("CheckDatabaseSize: select max(DT)");
                        sqlComm = conn.CreateCommand();
                        sqlComm.CommandText = "SELECT MAX(DT) FROM Journal";
                        sqlReader = sqlComm.ExecuteReader();
                        if (sqlReader.Read())
                        {
                            max = sqlReader.GetDateTime(0);

                        }
                        sqlReader.Close();

                        Trace("CheckDatabaseSize: SELECT max(ID) FROM Journal");
                        sqlComm = conn.CreateCommand();
                        sqlComm.CommandText = "SELECT max(ID) FROM Journal";
                        sqlReader = sqlComm.ExecuteReader();
                        if (sqlReader.Read())
                        {
                            // Each next seed is the old maximum plus one. A last Journal ID of
                            // 5000 seeds the new file at 5001, which keeps IDs unique across
                            // files.
                            lastID = sqlReader.GetInt64(0) + 1;
                        }
                        sqlReader.Close();

                        Trace("CheckDatabaseSize: SELECT max(ID) FROM Access");
                        // Errors around the Access table are swallowed here and in the re-seeding
                        // below, so rotation goes on without that table.
                        try
                        {
                            sqlComm = conn.CreateCommand();
                            sqlComm.CommandText = "SELECT max(ID) FROM Access";
                            sqlReader = sqlComm.ExecuteReader();
                            if (sqlReader.Read())
                            {
                                lastAccessID = sqlReader.GetInt32(0) + 1;
                            }
                            sqlReader.Close();
                        }
                        catch { }

                        Trace("CheckDatabaseSize: SELECT max(ID) FROM Camera");
                        sqlComm = conn.CreateCommand();
                        sqlComm.CommandText = "SELECT max(ID) FROM Camera";
                        sqlReader = sqlComm.ExecuteReader();
                        if (sqlReader.Read())
                        {
                            lastCameraID = sqlReader.GetInt32(0) + 1;
                        }
                        sqlReader.Close();

                        Trace("CheckDatabaseSize: SELECT max(ID) FROM Server");
                        sqlComm = conn.CreateCommand();
                        sqlComm.CommandText = "SELECT max(ID) FROM Server";
                        sqlReader = sqlComm.ExecuteReader();
                        if (sqlReader.Read())
                        {
                            lastServerID = sqlReader.GetInt32(0) + 1;
                        }
                        sqlReader.Close();

                        Trace("CheckDatabaseSize: cose connection");
                        conn.Close();

                        // The name is built from the first and last journal dates, each in
                        // yyyyMMdd form and joined by a hyphen, in the same folder, so
                        // LoadConnectionStrings picks it up as an older file.
                        string newFileName = config.databasePath + "\\" + min.ToString("yyyyMMdd") + "-" + max.ToString("yyyyMMdd") + ".sdf";
                        Trace("CheckDatabaseSize: newFileName = " + newFileName);

                        // If a file of that name already exists, Move throws and the error is
                        // logged. The main file then stays in place, so the check runs again after
                        // the next message.
                        File.Move(fName, newFileName);
                        Trace("CheckDatabaseSize: File moved");

                        Assembly assembly = Assembly.GetExecutingAssembly();
                        // The main path is filled with the embedded data file, as on first start.
                        Stream resourceStream = assembly.GetManifestResourceStream("BrabeBex.MELBEVIAData.sdf");
                        byte[] bytes = new byte[resourceStream.Length];
                        resourceStream.Read(bytes, 0, (int)resourceStream.Length);
                        File.WriteAllBytes(fName, bytes);

                        conn = new SqlCeConnection(connectionString);
                        conn.Open();
                        sqlComm = conn.CreateCommand();
                        // Seeds the identities of Journal, Access, Camera and Server; the WAGON,
                        // WAGON_PHOTO and access group tables are not re-seeded here.
                        sqlComm.CommandText = "ALTER TABLE Journal ALTER COLUMN ID IDENTITY (" + lastID + ", 1)";
                        sqlComm.ExecuteNonQuery();
                        try
                        {
                            sqlComm = conn.CreateCommand();
                            sqlComm.CommandText = "ALTER TABLE Access ALTER COLUMN ID IDENTITY (" + lastAccessID + ", 1)";
                            sqlComm.ExecuteNonQuery();
                        }
                        catch { }

                        sqlComm = conn.CreateCommand();
                        sqlComm.CommandText = "ALTER TABLE Camera ALTER COLUMN ID IDENTITY (" + lastCameraID + ", 1)";
                        sqlComm.ExecuteNonQuery();

                        sqlComm = conn.CreateCommand();
                        sqlComm.CommandText = "ALTER TABLE Server ALTER COLUMN ID IDENTITY (" + lastServerID + ", 1)";
                        sqlComm.ExecuteNonQuery();
                        conn.Close();
                        // Rescans the folder, so queries now include the renamed file as well as
                        // the new main one.
                        LoadConnectionStrings();
                        // The new file gets the tables and columns the server adds at start.
                        InitializeServer();
                    }
                }
                catch (Exception ex)
                {
                    Log("Error creating newdatabase file. Error: " + ex.Message, EventLogEntryType.Error);
                }
            }
        }
    }
}
