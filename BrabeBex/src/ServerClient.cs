using System.Collections.Generic;
using Hik.Communication.Scs.Server;

namespace BrabeBex
{
    /// <summary>
    /// A connection to the data server and what its log-in gave it: user, permissions, whether it
    /// is an LPR server, and the ids of the events it registered for.
    /// </summary>
    class ServerClient
    {
        public ServerClient(IScsServerClient client)
        {
            Client = client;
            UserName = "";
            RegisteredEvents = new List<int>();
        }

        public IScsServerClient Client { get; private set; }

        public ObnoRel.UserPermissions Premissions { get; set; }

        /// <summary>
        /// Empty until the client logs in.
        /// </summary>
        public string UserName { get; set; }

        public bool IsServer { get; set; }

        public List<int> RegisteredEvents { get; private set; }
    }
}
