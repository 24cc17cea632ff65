/*
 * Implements a client for a remote data server over the SCS TCP library. Connect resolves the
 * host, creates the client and a SynchronizedMessenger, and starts both; every request method then
 * sends one message through that messenger and blocks for a reply tied to the request's MessageId.
 * Short commands go as text of the form COMMAND|args. Object and file uploads go as raw bytes: a
 * 128-byte zero-padded UTF-8 header holding the command, then a BinaryFormatter payload or the
 * file bytes. Text replies signal success with "OK", while raw replies are deserialized through
 * RecordBinder or carry a one-byte error code. Login stores the stripped user name and the
 * password hash that CheckConnection reuses to reconnect, and raw FIRE_EVENT messages pushed to
 * the client surface through OnServerEventReceived.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Hik.Communication.Scs.Client;
using Hik.Communication.Scs.Communication.Messages;
using Hik.Communication.Scs.Communication.EndPoints.Tcp;
using Hik.Communication.Scs.Communication.EndPoints;
using Hik.Communication.Scs.Communication.Messengers;
using Hik.Communication.Scs.Communication;
using System.Xml.Serialization;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;

namespace ObnoRel
{
    /// <summary>
    /// Holds one connection, the logged-in identity and the permissions the server granted. All
    /// request methods share synchronizedMessenger, so Connect has to succeed before any of them
    /// can send.
    /// </summary>
    [Serializable]
    public class DataServerClient
    {
        /// <summary>
        /// Replaced on each Connect call. IsConnected and Disconnect read it, and it stays null
        /// until the first Connect.
        /// </summary>
        IScsClient client;

        /// <summary>
        /// Wraps client so that a send can be followed by a blocking receive of the matching reply.
        /// It is created and started in Connect and stopped when the client reports a disconnect.
        /// </summary>
        SynchronizedMessenger<IScsClient> synchronizedMessenger;
        IScsClient client_event;

        /// <summary>
        /// Set only by a successful Login, from the number that follows "OK" in the reply, or
        /// directly through the Permissions setter.
        /// </summary>
        UserPermissions permissions;

        /// <summary>
        /// After a successful Login these hold the user name without any leading '$' and the
        /// password hash that was sent. CheckConnection and Login(out int) reuse both to log in
        /// again.
        /// </summary>
        string m_userName = "";
        string m_password = "";
        string m_host = "";
        /// <summary>
        /// Default TCP port for the endpoint Connect builds, used unless Port is set first.
        /// </summary>
        int m_port = 10085;

        /// <summary>
        /// Set to true when a user name starts with '$', either through the UserName setter or in
        /// Login. It then adds a "Y" flag to the LOGIN message. Nothing in this class sets it back
        /// to false.
        /// </summary>
        bool bServer = false;

        /// <summary>
        /// Raised from client_MessageReceived with this client, the parsed event ID and the bytes
        /// after the 128-byte header.
        /// </summary>
        public event ServerEventReceived OnServerEventReceived;

        public DataServerClient()
        { 
        }

        /// <summary>
        /// Returns false before the first Connect, because client is still null.
        /// </summary>
        public bool IsConnected()
        {
            return client != null && client.CommunicationState == CommunicationStates.Connected;
        }

        public string UserName
        {
            get
            { 
                return m_userName; 
            }
            set
            {
                // The length check keeps an empty name from throwing. For example, "$node" is
                // stored as "node" and sets bServer, while "node" is stored unchanged.
                if (value.Length > 0 && value[0] == '$')
                {
                    m_userName = value.Substring(1, value.Length - 1);
                    bServer = true;
                }
                else
                {
                    m_userName = value;
                }
            }
        }

        /// <summary>
        /// Write-only. Login(out int) and CheckConnection send the stored value as if it were
        /// already hashed, so it should hold the hash rather than plain text when those are used.
        /// </summary>
        public string Password
        {
            set 
            {
                m_password = value;
            }
        }
        
        public string Host
        {
            get 
            { 
                return m_host; 
            }
            set
            {
                m_host = value;
            }
        }
        public int Port
        {
            get
            {
                return m_port; 
            }
            set 
            { 
                m_port = value; 
            }
        }

        public UserPermissions Permissions
        {
            get { return permissions; }
            set { permissions = value; }
        }

        /// <summary>
        /// Returns true once client.Connect does not throw. Any exception is caught, its message
        /// goes to errorMessage, and the method returns false. timeOut is used both as the connect
        /// timeout and as the messenger's reply timeout.
        /// </summary>
        public bool Connect(int timeOut, out string errorMessage)
        {
            try
            {
                errorMessage = "";
                // Starts with the host as given, so that a failed DNS lookup in the inner try
                // still leaves a name to connect to.
                string hostToConnect = m_host;
                try
                {
                    IPHostEntry ipE;
                    IPAddress[] IpA;

                    ipE = Dns.GetHostEntry(m_host);
                    IpA = ipE.AddressList;
                    hostToConnect = m_host;
                    // Takes the first IPv4 address in the DNS result. If the result has none,
                    // hostToConnect stays the original host string.
                    foreach (IPAddress ipAddress in IpA)
                    {
                        if (ipAddress.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        {
                            hostToConnect = ipAddress.ToString();
                            break;
                        }
                    }
                }
                catch (Exception)
                {

                }

                // Each call builds a new client and a new messenger, replacing the fields from any
                // earlier call.
                client = ScsClientFactory.CreateClient(new ScsTcpEndPoint(hostToConnect, m_port));

                client.ConnectTimeout = timeOut;
                client.Disconnected += new EventHandler(client_Disconnected);
                client.MessageReceived+=new EventHandler<MessageEventArgs>(client_MessageReceived);
                // The messenger is created and started before client.Connect, so it is already
                // attached when replies start arriving.
                synchronizedMessenger = new SynchronizedMessenger<IScsClient>(client);
                synchronizedMessenger.Start();
                synchronizedMessenger.Timeout = timeOut;
                client.Connect();
                return true;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }

        //event messages
        private void client_MessageReceived(object sender, MessageEventArgs e)
        {            
            // Only raw messages of at least 128 bytes are examined; text messages and shorter raw
            // messages are ignored. This parses the same header layout that FireServerEvent
            // builds.
            if (e.Message is ScsRawDataMessage)
            { 
                ScsRawDataMessage m = e.Message as ScsRawDataMessage;

                if (m.MessageData.Length >= 128)
                { 
                    // Decodes the fixed header as UTF-8. For example, a header "FIRE_EVENT|42"
                    // padded with zeros splits into "FIRE_EVENT" and "42" followed by NUL
                    // characters.
                    string head = ASCIIEncoding.UTF8.GetString(m.MessageData, 0, 128);

                    string[] headerInfo = head.Split(new char[] { '|' });

                    if (headerInfo.Length > 1 && headerInfo[0] == "FIRE_EVENT")
                    {
                        // Strips the NUL padding so that "42\0\0..." becomes "42". If parsing
                        // still fails, TryParse leaves eventID at 0.
                        string eventID_str = headerInfo[1].Replace("\0", "");
                        int eventID = 0;
                        int.TryParse(eventID_str, out eventID);
                        // The event parameter is every byte from offset 128 on. It is empty when
                        // the message is exactly 128 bytes long.
                        byte[] evnt_param = m.MessageData.Skip(128).ToArray();

                        if (OnServerEventReceived != null)
                            OnServerEventReceived(this, eventID, evnt_param);
                    }
                }
            }
        }


        /// <summary>
        /// When already connected, returns true at once with an empty errorMessage. Otherwise it
        /// reconnects and logs in again with the stored credentials, writing a fixed error text
        /// when either step fails.
        /// </summary>
        public bool CheckConnection(out string errorMessage)
        {
            errorMessage = "";
            try
            {
                if (!IsConnected())
                {
                    string errorMsg;
                    // Reconnects with a fixed 5000 ms timeout, which also becomes the new
                    // messenger's reply timeout.
                    if (Connect(5000, out errorMsg))
                    {
                        int ErrorCode=0;
                        // Passes true because m_password already holds the hash that a previous
                        // successful Login stored.
                        if (Login(m_userName, m_password, out ErrorCode,true))
                            return true;
                        else
                            errorMessage = "Unable to authenticate user on LPR Data Server.";
                    }
                    else
                    {
                        errorMessage = "Cannot connect to LPR Data Server.";
                    }
                }
            }
            catch(Exception e)
            { 
                errorMessage = e.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Stops the messenger for this connection. A later Connect creates and starts a new one.
        /// </summary>
        private void client_Disconnected(object sender, EventArgs e)
        {
            synchronizedMessenger.Stop();
        }

        /// <summary>
        /// Does nothing when Connect has never been called. Otherwise the client's Disconnected
        /// event then runs client_Disconnected.
        /// </summary>
        public void Disconnect()
        {
            if(client!=null)
                client.Disconnect();
        }

        /// <summary>
        /// Sends "GET_FILE|&lt;name&gt;" and waits up to 10000 ms for a raw reply. A reply of zero
        /// or one byte yields null, and so does any exception, a timeout included.
        /// </summary>
        public byte[] GetRemoteFile(string fileName)
        { 
            try
            {
                ScsTextMessage message = new ScsTextMessage("GET_FILE" + "|" + fileName);
                //send get remote file message
                synchronizedMessenger.SendMessage(message);

                ScsRawDataMessage recv_message = synchronizedMessenger.ReceiveMessage<ScsRawDataMessage>(10000, message.MessageId);
                if (recv_message.MessageData.Length <= 1)
                    return null;

                return recv_message.MessageData;
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// Rejects any type not assignable to IDWDataRecord before sending anything. The type's
        /// ToString, its full name, travels as the second field.
        /// </summary>
        public bool DeleteRecords2(List<Int64> recordIDs,Type recordType)
        {
            try
            {
                string IDs="";
                
                if (!typeof(IDWDataRecord).IsAssignableFrom(recordType))
                    return false;

                // Joins the IDs with commas: [5, 9, 12] becomes "5,9,12". An empty list sends an
                // empty third field.
                foreach(Int64 recID in recordIDs)
                {
                    if(IDs.Length>0) 
                        IDs+=",";
                    IDs+=recID.ToString();
                }
                ScsTextMessage message = new ScsTextMessage("DELETE2" + "|" + recordType.ToString() + "|" + IDs);
                //send delete message
                synchronizedMessenger.SendMessage(message);

                ScsTextMessage recv_message = synchronizedMessenger.ReceiveMessage<ScsTextMessage>(10000, message.MessageId);
                // Success means the reply starts with "OK". A reply shorter than two characters
                // makes Substring throw, and the catch then returns false.
                if (recv_message.Text.Substring(0,2)=="OK")
                    return true;
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Same comma-joined ID list as DeleteRecords2, sent as "DELETE|&lt;ids&gt;" with no type
        /// field. It waits up to 10000 ms and treats an "OK" prefix as success.
        /// </summary>
        public bool DeleteRecords(List<Int64> recordIDs)
        {
            try
            {
                string IDs="";
                foreach(Int64 recID in recordIDs)
                {
                    if(IDs.Length>0) 
                        IDs+=",";
                    IDs+=recID.ToString();
                }
                ScsTextMessage message = new ScsTextMessage("DELETE"+"|"+IDs);
                //send delete message
                synchronizedMessenger.SendMessage(message);

                ScsTextMessage recv_message = synchronizedMessenger.ReceiveMessage<ScsTextMessage>(10000, message.MessageId);
                if (recv_message.Text.Substring(0,2)=="OK")
                    return true;
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }

        }


        /// <summary>
        /// bLimit picks the command name: true sends GET_RECORDS and false sends
        /// GET_RECORDS_NOLIMIT. The filter string and reserved are sent as the second and third '|'
        /// fields, and reserved may be empty.
        /// </summary>
        public LicensePlateCollection GetRecords(LicensePlateFilter filter,bool bLimit=true,string reserved="")
        {
            try
            {
                ScsTextMessage message;

                string flt = filter.GetFilterString();

                LicensePlateCollection collection = new LicensePlateCollection();

                if (bLimit)
                    message = new ScsTextMessage("GET_RECORDS" + "|" + flt + "|" + reserved);
                else
                    message = new ScsTextMessage("GET_RECORDS_NOLIMIT" + "|" + flt + "|" + reserved);

                //send get records message
                synchronizedMessenger.SendMessage(message);

                // Uses the ReceiveMessage overload with no explicit timeout, unlike the 10000 ms
                // calls elsewhere.
                ScsRawDataMessage recv_message = synchronizedMessenger.ReceiveMessage<ScsRawDataMessage>(message.MessageId);

                BinaryFormatter bf = new BinaryFormatter();
                // RecordBinder decides how type names in the reply map to local types during
                // deserialization.
                bf.Binder = new RecordBinder();
                MemoryStream ms = new MemoryStream(recv_message.MessageData);

                // A reply longer than one byte is the serialized collection. Exactly one byte is
                // an error code, where 2 means permission denied. Any other code, or an empty
                // reply, gives the generic server error.
                if (recv_message.MessageData.Length > 1)
                    collection=(LicensePlateCollection) bf.Deserialize(ms);
                else
                {
                    if (recv_message.MessageData.Length == 1)
                    {
                        int ErrorCode = recv_message.MessageData[0];
                        if (ErrorCode == 2)//permission denied
                            throw new Exception("Permission to perform this operation was denied.");
                    }
                    throw new Exception("Data Server Error. Please contact with your software vendor.");
                }

                ms.Close();

                return collection;
                    
            }
            catch (Exception e)
            { 
                // Every failure, including the ones thrown above, reaches the caller as a plain
                // Exception that carries only the original message.
                throw new Exception(e.Message);
            }

        }


        /// <summary>
        /// Writes top into the caller's filter before serializing it, so the filter object keeps
        /// that value afterwards. The default 0 is sent unless the caller passes another value.
        /// </summary>
        public List<IDWDataRecord> GetRecords2(IDWDataRecordFilter filter,int top=0)
        {
            filter.Top = top;
            List<IDWDataRecord> collection = new List<IDWDataRecord>();

            byte[] buffer = null;
            // "GET_RECORDS2|" is 13 UTF-8 bytes. Resizing to 128 pads it with 115 zero bytes, so
            // the payload starts at offset 128.
            buffer = ASCIIEncoding.UTF8.GetBytes("GET_RECORDS2|");
            Array.Resize<byte>(ref buffer, 128);

            MemoryStream ms = new MemoryStream();
            BinaryFormatter bf = new BinaryFormatter();
            // The filter travels as BinaryFormatter bytes, so its type must be serializable.
            bf.Serialize(ms, filter);

            // Appends the stream's whole internal buffer, as returned by GetBuffer, after the
            // header.
            byte[] data = new byte[buffer.Length + ms.GetBuffer().Length];
            System.Buffer.BlockCopy(buffer, 0, data, 0, buffer.Length);
            System.Buffer.BlockCopy(ms.GetBuffer(), 0, data, buffer.Length, ms.GetBuffer().Length);

            ScsRawDataMessage message = new ScsRawDataMessage(data);
            synchronizedMessenger.SendMessage(message);

            ScsRawDataMessage recv_message = synchronizedMessenger.ReceiveMessage<ScsRawDataMessage>(message.MessageId);

            MemoryStream reply_ms = new MemoryStream(recv_message.MessageData);
            // The same formatter that serialized the request gets RecordBinder here, before it
            // deserializes the reply.
            bf.Binder = new RecordBinder();

            // Reply rules match GetRecords: more than one byte is the list, a single 2 means
            // permission denied, and anything else is a generic error. Because there is no
            // try/catch, exceptions from sending, receiving or deserializing reach the caller
            // unchanged.
            if (recv_message.MessageData.Length > 1)
                collection = (List<IDWDataRecord>)bf.Deserialize(reply_ms);
            else
            {
                if (recv_message.MessageData.Length == 1)
                {
                    int ErrorCode = recv_message.MessageData[0];
                    if (ErrorCode == 2)//permission denied
                        throw new Exception("Permission to perform this operation was denied.");
                }
                throw new Exception("Data Server Error. Please contact with your software vendor.");
            }

            reply_ms.Close();

            return collection;
        }

        /// <summary>
        /// Sends the record as a raw message under "UPDATE_RECORD|", a 14-byte command padded to
        /// 128 bytes. Only a reply text exactly equal to "OK" counts as success; any exception
        /// returns false.
        /// </summary>
        public bool UpdateRecord(LicensePlate record)
        {
            try
            {
                byte[] buffer = null;
                buffer = ASCIIEncoding.UTF8.GetBytes("UPDATE_RECORD|");
                Array.Resize<byte>(ref buffer, 128);

                MemoryStream ms = new MemoryStream();
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(ms, record);

                byte[] data = new byte[buffer.Length+ ms.GetBuffer().Length];
                System.Buffer.BlockCopy(buffer, 0, data, 0, buffer.Length);
                System.Buffer.BlockCopy(ms.GetBuffer(), 0, data, buffer.Length, ms.GetBuffer().Length);

                

               


                ScsRawDataMessage message = new ScsRawDataMessage(data);

                
                synchronizedMessenger.SendMessage(message);

                ScsTextMessage recv_message = synchronizedMessenger.ReceiveMessage<ScsTextMessage>(message.MessageId);
                if(recv_message.Text=="OK")
                    return true;
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
        }



        /// <summary>
        /// Same framing as UpdateRecord under the command "UPDATE_ACCESS_RECORD|". Success needs
        /// the reply text to be exactly "OK".
        /// </summary>
        public bool UpdateAccessRecord(AccessRecord record)
        {
            try
            {
                byte[] buffer = null;
                buffer = ASCIIEncoding.UTF8.GetBytes("UPDATE_ACCESS_RECORD|");
                Array.Resize<byte>(ref buffer, 128);

                MemoryStream ms = new MemoryStream();
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(ms, record);

                byte[] data = new byte[buffer.Length + ms.GetBuffer().Length];
                System.Buffer.BlockCopy(buffer, 0, data, 0, buffer.Length);
                System.Buffer.BlockCopy(ms.GetBuffer(), 0, data, buffer.Length, ms.GetBuffer().Length);

                ScsRawDataMessage message = new ScsRawDataMessage(data);


                synchronizedMessenger.SendMessage(message);

                ScsTextMessage recv_message = synchronizedMessenger.ReceiveMessage<ScsTextMessage>(message.MessageId);
                if (recv_message.Text == "OK")
                    return true;
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Comma-joined IDs sent as "DELETE_ACCESS|&lt;ids&gt;". It waits up to 10000 ms, and an
        /// "OK" prefix means success.
        /// </summary>
        public bool DeleteAccessRecords(List<Int64> recordIDs)
        {
            try
            {
                string IDs = "";
                foreach (Int64 recID in recordIDs)
                {
                    if (IDs.Length > 0)
                        IDs += ",";
                    IDs += recID.ToString();
                }
                ScsTextMessage message = new ScsTextMessage("DELETE_ACCESS" + "|" + IDs);
                //send delete message
                synchronizedMessenger.SendMessage(message);

                ScsTextMessage recv_message = synchronizedMessenger.ReceiveMessage<ScsTextMessage>(10000, message.MessageId);
                if (recv_message.Text.Substring(0, 2) == "OK")
                    return true;
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }

        }


        /// <summary>
        /// Unlike the other queries, the filter goes out as XML text through XmlSerializer inside a
        /// text message. The reply is still decoded as BinaryFormatter bytes.
        /// </summary>
        public List<AccessRecord> GetAccessRecords(AccessRecordFilter filter)
        {
            try
            {
                // XmlSerializer works only with public members, so the filter fields it writes are
                // its public ones.
                XmlSerializer serializer = new XmlSerializer(typeof(AccessRecordFilter));
                StringWriter sw = new StringWriter();
                serializer.Serialize(sw, filter);

                string s = sw.ToString();
                List<AccessRecord> collection = new List<AccessRecord>();

                ScsTextMessage message = new ScsTextMessage("GET_ACCESS_RECORDS" + "|" + s);

                //send get access records message
                synchronizedMessenger.SendMessage(message);

                ScsRawDataMessage recv_message = synchronizedMessenger.ReceiveMessage<ScsRawDataMessage>(message.MessageId);

                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new RecordBinder();
                MemoryStream ms = new MemoryStream(recv_message.MessageData);

                // Same reply rules as GetRecords: more than one byte is the list, a single 2 means
                // permission denied, and anything else is a generic error. Every failure is
                // rethrown with only its message.
                if (recv_message.MessageData.Length > 1)
                    collection = (List<AccessRecord>)bf.Deserialize(ms);
                else
                {
                    if (recv_message.MessageData.Length == 1)
                    {
                        int ErrorCode = recv_message.MessageData[0];
                        if (ErrorCode == 2)//permission denied
                            throw new Exception("Permission to perform this operation was denied.");
                    }
                    throw new Exception("Data Server Error. Please contact with your software vendor.");
                }

                ms.Close();

                return collection;

            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

        }


        /// <summary>
        /// Logs in again with the stored name and the stored hash, passing passwordHashed as true
        /// so the hash is not hashed a second time.
        /// </summary>
        public bool Login(out int errorCode)
        {
            return Login(m_userName,m_password,out errorCode,true);
        }

        /// <summary>
        /// With the default passwordHashed false, the password is hashed before it is sent. On
        /// success the stripped name and the hash sent are kept for later reconnects, and
        /// permissions is set from the reply.
        /// </summary>
        public bool Login(string userName,string password,out int errorCode,bool passwordHashed=false)
        {
            errorCode = 0;
            try
            {
                // Handles a leading '$' the same way the UserName setter does: it strips the
                // character and sets bServer. For example, "$gate" becomes "gate".
                if (userName.Length > 0 && userName[0]=='$' ) 
                {
                    userName  = userName.Substring(1, userName.Length - 1);
                    bServer = true;
                }
                string pass = "";
                if (passwordHashed)
                    pass = password;
                else
                    pass = ObnoRel.Password.GetPasswordHash(password);

                // The user name, hash and server flag are joined with '@'. For example,
                // "LOGIN|gate@<hash>@Y" when bServer is set, or "LOGIN|gate@<hash>@" otherwise.
                ScsTextMessage message=new ScsTextMessage("LOGIN" + "|" + userName + "@"+ pass+"@"+(bServer?"Y":""));

                //send login message
                synchronizedMessenger.SendMessage(message);

                ScsTextMessage recv_message = synchronizedMessenger.ReceiveMessage<ScsTextMessage>(10000, message.MessageId);
                // The length check stops Substring from throwing on replies shorter than two
                // characters; those are handled as failures.
                if (recv_message.Text.Length >= 2 && recv_message.Text.Substring(0, 2) == "OK")
                {
                    // Whatever follows "OK" is read as a number. "OK37" gives permissions 37, and
                    // a bare "OK" or a non-numeric tail gives 0.
                    string permissions_str = recv_message.Text.Substring(2, recv_message.Text.Length - 2);

                    int n_perm = 0;

                    int.TryParse(permissions_str,out n_perm);

                    permissions = (UserPermissions)n_perm;

                    m_userName = userName;
                    m_password = pass;

                    return true;
                }
                else
                {
                    // On failure the whole reply is parsed as the error code. "3" gives 3, and
                    // non-numeric text leaves errorCode at 0.
                    int.TryParse(recv_message.Text, out errorCode);
                }

                return false;
            }
            catch (Exception)
            {
                // Exceptions, a reply timeout among them, return false with errorCode still 0.
                return false;
            }
        }


        /// <summary>
        /// result is created before the request, so the caller gets a list even on failure. Entries
        /// added before a failure stay in it.
        /// </summary>
        public bool GetCameras(out List<CameraInfo> result)
        { 
            result = new List<CameraInfo>();

            try
            {
                ScsTextMessage message_cam = new ScsTextMessage("GET_CAMERAS" + "|");

                //send get cameras message
                synchronizedMessenger.SendMessage(message_cam);

                ScsTextMessage recv_message_cam = synchronizedMessenger.ReceiveMessage<ScsTextMessage>(message_cam.MessageId);

                // Entries are separated by tabs, and each is trimmed and split on '|'. An entry
                // such as "North|3|x|y" yields name "North", id 3, guid "x" and milestone_guid
                // "y".
                string[] arr_cams = recv_message_cam.Text.Split(new char[] {'\t'});
                foreach (string nextLine in arr_cams)
                {
                    string newLine = nextLine.Trim();
                    string[] arr = newLine.Split(new char[]{'|'});
                    // Entries without exactly four fields, such as an empty trailing entry, are
                    // skipped. A non-numeric id makes int.Parse throw, and the method then returns
                    // false.
                    if(arr.Length==4)
                    {
                        CameraInfo camInfo=new CameraInfo();
                        camInfo.name=arr[0];
                        camInfo.id=int.Parse(arr[1]);
                        camInfo.guid=arr[2];
                        camInfo.milestone_guid=arr[3];

                        result.Add(camInfo);
                    }

                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Same tab-and-pipe reply format as GetCameras, but each entry needs exactly three fields:
        /// name, numeric id and hardware_id.
        /// </summary>
        public bool GetLPRServers(out List<ServerInfo> result)
        {
            result = new List<ServerInfo>();

            try
            {
                ScsTextMessage message_servers = new ScsTextMessage("GET_LPRSERVERS" + "|");

                //send get servers message
                synchronizedMessenger.SendMessage(message_servers);

                ScsTextMessage recv_message_servers = synchronizedMessenger.ReceiveMessage<ScsTextMessage>(message_servers.MessageId);

                string[] arr_servers = recv_message_servers.Text.Split(new char[] { '\t' });
                foreach (string nextLine in arr_servers)
                {
                    string newLine = nextLine.Trim();
                    string[] arr = newLine.Split(new char[] { '|' });
                    if (arr.Length == 3)
                    {
                        ServerInfo serverInfo = new ServerInfo();
                        serverInfo.name = arr[0];
                        serverInfo.id = int.Parse(arr[1]);
                        serverInfo.hardware_id = arr[2];
                        

                        result.Add(serverInfo);
                    }

                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Sends the record under "NEW_ACCESS_RECORD|". On an "OK|&lt;id&gt;" reply it writes the
        /// new ID into the caller's record.
        /// </summary>
        public bool CreateAccessRecord(AccessRecord record)
        {
            try
            {
                byte[] buffer = null;
                buffer = ASCIIEncoding.UTF8.GetBytes("NEW_ACCESS_RECORD|");
                Array.Resize<byte>(ref buffer, 128);

                MemoryStream ms = new MemoryStream();
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(ms, record);

                byte[] data = new byte[buffer.Length + ms.GetBuffer().Length];
                System.Buffer.BlockCopy(buffer, 0, data, 0, buffer.Length);
                System.Buffer.BlockCopy(ms.GetBuffer(), 0, data, buffer.Length, ms.GetBuffer().Length);

                ScsRawDataMessage message = new ScsRawDataMessage(data);


                synchronizedMessenger.SendMessage(message);

                ScsTextMessage recv_message = synchronizedMessenger.ReceiveMessage<ScsTextMessage>(message.MessageId);
                    
                // A reply shorter than two characters throws in Substring, and the catch returns
                // false.
                if (recv_message.Text.Substring(0, 2) == "OK")
                {
                    string[] buff = recv_message.Text.Split(new char[] { '|' });

                    // "OK|1502" splits into "OK" and "1502", so record.ID becomes 1502 and the
                    // method returns true. A bare "OK", or an ID that does not parse, returns
                    // false and leaves record unchanged.
                    if (buff.Length > 1)
                    {
                        int newID = 0;
                        if (int.TryParse(buff[1], out newID))
                        {
                            record.ID = newID;
                            return true;
                        }
                    }
                    return false;
                    
                }
                else
                    return false;

            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Same flow as CreateAccessRecord under "NEW_RECORD|". record.ID is set only when the
        /// reply has the form "OK|&lt;id&gt;" with an integer ID.
        /// </summary>
        public bool CreateRecord(LicensePlate record)
        {
            try
            {
                byte[] buffer = null;
                buffer = ASCIIEncoding.UTF8.GetBytes("NEW_RECORD|");
                Array.Resize<byte>(ref buffer, 128);

                MemoryStream ms = new MemoryStream();
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(ms, record);

                byte[] data = new byte[buffer.Length + ms.GetBuffer().Length];
                System.Buffer.BlockCopy(buffer, 0, data, 0, buffer.Length);
                System.Buffer.BlockCopy(ms.GetBuffer(), 0, data, buffer.Length, ms.GetBuffer().Length);

                ScsRawDataMessage message = new ScsRawDataMessage(data);


                synchronizedMessenger.SendMessage(message);

                ScsTextMessage recv_message = synchronizedMessenger.ReceiveMessage<ScsTextMessage>(message.MessageId);
                
                    
                if (recv_message.Text.Substring(0, 2) == "OK")
                {
                    string[] buff = recv_message.Text.Split(new char[] { '|' });

                    if (buff.Length > 1)
                    {
                        int newID = 0;
                        if (int.TryParse(buff[1], out newID))
                        {
                            record.ID = newID;
                            return true;
                        }
                    }
                    return false;
                    
                }
                else
                    return false;

            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Same flow under "NEW_RECORD2|" for IDWDataRecord. The record's ID is updated from an
        /// "OK|&lt;id&gt;" reply.
        /// </summary>
        public bool CreateRecord2(IDWDataRecord record)
        {
            try
            {
                byte[] buffer = null;
                buffer = ASCIIEncoding.UTF8.GetBytes("NEW_RECORD2|");
                Array.Resize<byte>(ref buffer, 128);

                MemoryStream ms = new MemoryStream();
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(ms, record);

                byte[] data = new byte[buffer.Length + ms.GetBuffer().Length];
                System.Buffer.BlockCopy(buffer, 0, data, 0, buffer.Length);
                System.Buffer.BlockCopy(ms.GetBuffer(), 0, data, buffer.Length, ms.GetBuffer().Length);

                ScsRawDataMessage message = new ScsRawDataMessage(data);


                synchronizedMessenger.SendMessage(message);

                ScsTextMessage recv_message = synchronizedMessenger.ReceiveMessage<ScsTextMessage>(message.MessageId);

                if (recv_message.Text.Substring(0, 2) == "OK")
                {
                    string[] buff = recv_message.Text.Split(new char[] { '|' });

                    if (buff.Length > 1)
                    {
                        int newID = 0;
                        if (int.TryParse(buff[1], out newID))
                        {
                            record.ID = newID;
                            return true;
                        }
                    }
                    return false;

                }
                else
                    return false;

            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Same framing under "UPDATE_RECORD2|". Success needs the reply text to be exactly "OK".
        /// </summary>
        public bool UpdateRecord2(IDWDataRecord record)
        {
            
            try
            {
                byte[] buffer = null;
                buffer = ASCIIEncoding.UTF8.GetBytes("UPDATE_RECORD2|");
                Array.Resize<byte>(ref buffer, 128);

                MemoryStream ms = new MemoryStream();
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(ms, record);

                byte[] data = new byte[buffer.Length + ms.GetBuffer().Length];
                System.Buffer.BlockCopy(buffer, 0, data, 0, buffer.Length);
                System.Buffer.BlockCopy(ms.GetBuffer(), 0, data, buffer.Length, ms.GetBuffer().Length);

                

               


                ScsRawDataMessage message = new ScsRawDataMessage(data);

                
                synchronizedMessenger.SendMessage(message);

                ScsTextMessage recv_message = synchronizedMessenger.ReceiveMessage<ScsTextMessage>(message.MessageId);
                if(recv_message.Text=="OK")
                    return true;
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// The header is "PUT_FILE|" plus the file name, so the name shares the 128-byte header.
        /// Array.Resize cuts a longer UTF-8 header at 128 bytes and pads a shorter one with zeros.
        /// </summary>
        public bool PutRemoteFile(byte[] fileData, string fileName)
        {
            try
            {
                //строим сообщение
                byte[] head = ASCIIEncoding.UTF8.GetBytes("PUT_FILE" + "|" + fileName);
                Array.Resize<byte>(ref head, 128);
                // File bytes start at offset 128. A null fileData throws here, and the catch
                // returns false.
                byte[] data = new byte[head.Length + fileData.Length];
                System.Buffer.BlockCopy(head, 0, data, 0, head.Length);
                System.Buffer.BlockCopy(fileData, 0, data, head.Length, fileData.Length);

                ScsRawDataMessage message = new ScsRawDataMessage(data);


                synchronizedMessenger.SendMessage(message);

                ScsTextMessage recv_message = synchronizedMessenger.ReceiveMessage<ScsTextMessage>(message.MessageId);
                if (recv_message.Text == "OK")
                    return true;
            }
            catch (Exception)
            {
                return false;
            }
            return false;

        }

        /// <summary>
        /// The IDs are joined with '@', not commas: [1, 4] is sent as "REGISTER_EVENTS|1@4".
        /// Success needs the reply to be exactly "OK".
        /// </summary>
        public bool RegisterServerEvents(List<Int32> eventsIDList)
        { 
               try
                {
                    string IDs="";
                    foreach(Int32 eventID in eventsIDList)
                    {
                        if(IDs.Length>0) 
                            IDs+="@";
                        IDs+=eventID.ToString();
                    }
                    ScsTextMessage message = new ScsTextMessage("REGISTER_EVENTS" + "|" + IDs);
                    synchronizedMessenger.SendMessage(message);

                    ScsTextMessage recv_message = synchronizedMessenger.ReceiveMessage<ScsTextMessage>(message.MessageId);
                    if (recv_message.Text == "OK")
                        return true;
                    
                }
                catch (Exception)
                {
                    return false;
                }
               return false;
        }

        /// <summary>
        /// Builds the same layout that client_MessageReceived parses: "FIRE_EVENT|&lt;id&gt;"
        /// zero-padded to 128 bytes, followed by param. A null param throws, and the method then
        /// returns false.
        /// </summary>
        public bool FireServerEvent(Int32 eventID,byte[] param)
        { 
             try
            {
                //строим сообщение
                byte[] head = ASCIIEncoding.UTF8.GetBytes("FIRE_EVENT" + "|" + eventID.ToString());
                Array.Resize<byte>(ref head, 128);
                byte[] data = new byte[head.Length + param.Length];
                System.Buffer.BlockCopy(head, 0, data, 0, head.Length);
                System.Buffer.BlockCopy(param, 0, data, head.Length, param.Length);

                ScsRawDataMessage message = new ScsRawDataMessage(data);


                synchronizedMessenger.SendMessage(message);

                // Unlike incoming FIRE_EVENT messages, which go to the event handler, this request
                // expects an exact "OK" text reply matched to its MessageId.
                ScsTextMessage recv_message = synchronizedMessenger.ReceiveMessage<ScsTextMessage>(message.MessageId);
                if (recv_message.Text == "OK")
                    return true;
            }
            catch (Exception)
            {
                return false;
            }
            return false;
        }
    }
}
