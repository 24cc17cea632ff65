// Stand-in for the SCS TCP messaging library: one end of a TCP connection that carries whole
// messages. A frame is a 4-byte length, then: kind (0 text, 1 raw), MessageId, whether a
// RepliedMessageId follows, the RepliedMessageId, and the text or the length and bytes of the data.
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Hik.Communication.Scs.Communication.Messages;
using Hik.Communication.Scs.Communication.Messengers;

namespace Hik.Communication.Scs.Communication
{
    internal abstract class TcpMessenger : IMessenger
    {
        private readonly object sendLock = new object();
        private Socket socket;
        private NetworkStream stream;
        private bool connected;

        public event EventHandler<MessageEventArgs> MessageReceived;

        /// <summary>
        /// Raised once when the connection closes, from either end.
        /// </summary>
        public event EventHandler Disconnected;

        public CommunicationStates CommunicationState
        {
            get { return connected ? CommunicationStates.Connected : CommunicationStates.Disconnected; }
        }

        /// <summary>
        /// Takes over a connected socket and starts reading messages from it.
        /// </summary>
        protected void StartReceiving(Socket connectedSocket)
        {
            connectedSocket.NoDelay = true;
            lock (sendLock)
            {
                socket = connectedSocket;
                stream = new NetworkStream(connectedSocket, true);
                connected = true;
            }
            Thread receiver = new Thread(ReceiveLoop);
            receiver.IsBackground = true;
            receiver.Start(stream);
        }

        public void SendMessage(IScsMessage message)
        {
            byte[] frame = WriteFrame(message);
            lock (sendLock)
            {
                if (!connected)
                    throw new InvalidOperationException("Not connected.");
                stream.Write(frame, 0, frame.Length);
            }
        }

        public void Disconnect()
        {
            lock (sendLock)
            {
                if (socket != null)
                    socket.Close();
            }
        }

        private void ReceiveLoop(object state)
        {
            BinaryReader reader = new BinaryReader((Stream)state);
            try
            {
                while (true)
                {
                    int length = reader.ReadInt32();
                    byte[] body = reader.ReadBytes(length);
                    if (body.Length < length)
                        break;
                    EventHandler<MessageEventArgs> handler = MessageReceived;
                    if (handler != null)
                        handler(this, new MessageEventArgs(ReadFrame(body)));
                }
            }
            catch (Exception)
            {
                // A closed or broken connection ends the loop.
            }

            lock (sendLock)
            {
                connected = false;
                socket.Close();
            }
            EventHandler disconnected = Disconnected;
            if (disconnected != null)
                disconnected(this, EventArgs.Empty);
        }

        /// <summary>
        /// The real SCS library's default protocol sends .NET binary-serialized message objects,
        /// while this stub writes its own field layout, so the two cannot read each other's frames.
        /// </summary>
        private static byte[] WriteFrame(IScsMessage message)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(ms);
            writer.Write(0);
            ScsRawDataMessage raw = message as ScsRawDataMessage;
            writer.Write((byte)(raw != null ? 1 : 0));
            writer.Write(message.MessageId);
            writer.Write(message.RepliedMessageId != null);
            if (message.RepliedMessageId != null)
                writer.Write(message.RepliedMessageId);
            if (raw != null)
            {
                byte[] data = raw.MessageData ?? new byte[0];
                writer.Write(data.Length);
                writer.Write(data);
            }
            else
            {
                writer.Write(((ScsTextMessage)message).Text ?? "");
            }
            writer.Flush();
            byte[] frame = ms.ToArray();
            BitConverter.GetBytes(frame.Length - 4).CopyTo(frame, 0);
            return frame;
        }

        private static IScsMessage ReadFrame(byte[] body)
        {
            BinaryReader reader = new BinaryReader(new MemoryStream(body));
            byte kind = reader.ReadByte();
            string messageId = reader.ReadString();
            string repliedMessageId = reader.ReadBoolean() ? reader.ReadString() : null;
            ScsMessage message;
            if (kind == 1)
                message = new ScsRawDataMessage(reader.ReadBytes(reader.ReadInt32()), repliedMessageId);
            else
                message = new ScsTextMessage(reader.ReadString(), repliedMessageId);
            message.MessageId = messageId;
            return message;
        }
    }
}
