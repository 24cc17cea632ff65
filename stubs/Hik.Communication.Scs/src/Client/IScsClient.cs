// Stand-in for the SCS TCP messaging library: the client end of a connection.
using System;
using Hik.Communication.Scs.Communication;
using Hik.Communication.Scs.Communication.Messengers;

namespace Hik.Communication.Scs.Client
{
    public interface IScsClient : IMessenger
    {
        /// <summary>
        /// Raised when the connection closes, from either end.
        /// </summary>
        event EventHandler Disconnected;

        /// <summary>
        /// Milliseconds Connect waits for the server.
        /// </summary>
        int ConnectTimeout { get; set; }

        CommunicationStates CommunicationState { get; }

        /// <summary>
        /// Connects to the server; throws when it can't.
        /// </summary>
        void Connect();

        void Disconnect();
    }
}
