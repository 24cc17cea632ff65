// Stand-in for the SCS TCP messaging library: the server side.
using System;
using Hik.Communication.Scs.Communication.EndPoints;
using Hik.Communication.Scs.Communication.Messengers;

namespace Hik.Communication.Scs.Server
{
    public interface IScsServer
    {
        /// <summary>
        /// Raised for each new connection before any of its messages is read.
        /// </summary>
        event EventHandler<ServerClientEventArgs> ClientConnected;

        event EventHandler<ServerClientEventArgs> ClientDisconnected;

        void Start();

        /// <summary>
        /// Stops listening and closes every connection; may be called more than once.
        /// </summary>
        void Stop();
    }

    /// <summary>
    /// The server's end of one connection: the same object in ClientConnected, as the sender of
    /// its MessageReceived, and in ClientDisconnected.
    /// </summary>
    public interface IScsServerClient : IMessenger
    {
    }

    public class ServerClientEventArgs : EventArgs
    {
        public ServerClientEventArgs(IScsServerClient client)
        {
            Client = client;
        }

        public IScsServerClient Client { get; private set; }
    }

    public static class ScsServerFactory
    {
        public static IScsServer CreateServer(ScsEndPoint endPoint)
        {
            return endPoint.CreateServer();
        }
    }
}
