// Stand-in for the SCS TCP messaging library: the messages carried over a connection.
using System;

namespace Hik.Communication.Scs.Communication.Messages
{
    /// <summary>
    /// A message. MessageId is unique and given at construction; a reply carries the id of the
    /// message it answers in RepliedMessageId (null on a message that answers nothing).
    /// </summary>
    public interface IScsMessage
    {
        string MessageId { get; }
        string RepliedMessageId { get; }
    }

    public abstract class ScsMessage : IScsMessage
    {
        protected ScsMessage(string repliedMessageId)
        {
            MessageId = Guid.NewGuid().ToString();
            RepliedMessageId = repliedMessageId;
        }

        public string MessageId { get; internal set; }
        public string RepliedMessageId { get; private set; }
    }

    /// <summary>
    /// A message holding any string.
    /// </summary>
    public class ScsTextMessage : ScsMessage
    {
        public ScsTextMessage(string text) : this(text, null)
        {
        }

        public ScsTextMessage(string text, string repliedMessageId) : base(repliedMessageId)
        {
            Text = text;
        }

        public string Text { get; set; }
    }

    /// <summary>
    /// A message holding bytes of any length.
    /// </summary>
    public class ScsRawDataMessage : ScsMessage
    {
        public ScsRawDataMessage(byte[] messageData) : this(messageData, null)
        {
        }

        public ScsRawDataMessage(byte[] messageData, string repliedMessageId) : base(repliedMessageId)
        {
            MessageData = messageData;
        }

        public byte[] MessageData { get; set; }
    }

    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(IScsMessage message)
        {
            Message = message;
        }

        public IScsMessage Message { get; private set; }
    }
}
