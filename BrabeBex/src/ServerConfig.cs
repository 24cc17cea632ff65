/*
 * Server settings held as public fields for XML serialization, with each initializer as the
 * fallback when its element is absent.
 */
using ObnoRel;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BrabeBex
{
    public class ServerConfig
    {
        public string server_name = "New Server";
        public int server_port = 10085;
        /// <summary>
        /// Left out of the XML, so it stays 0 after loading.
        /// </summary>
        [XmlIgnore]
        public Int32 maxClients = 0;
        public Int32 queryMaxRows = 5000;
        public string atchivePath = "C:\\LPRArchive";
        public string databasePath = "C:\\LPRArchive\\DB";

        public List<UserAccount> userAccounts = new List<UserAccount>();

        public long maxDatabaseFileSize = 1024; //archive db file size in megabytes


    }
}
