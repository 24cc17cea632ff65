// Stand-in for the SCS TCP messaging library: what every end of a connection offers.
using System;
using Hik.Communication.Scs.Communication.Messages;

namespace Hik.Communication.Scs.Communication.Messengers
{
    public interface IMessenger
    {
        /// <summary>
        /// Raised on the connection's receive thread for every message that comes in, replies too.
        /// </summary>
        event EventHandler<MessageEventArgs> MessageReceived;

        void SendMessage(IScsMessage message);
    }
}
