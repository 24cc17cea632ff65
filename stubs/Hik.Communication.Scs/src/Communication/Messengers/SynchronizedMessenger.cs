// Stand-in for the SCS TCP messaging library: request/reply on top of a messenger.
using System;
using System.Collections.Generic;
using Hik.Communication.Scs.Communication.Messages;

namespace Hik.Communication.Scs.Communication.Messengers
{
    /// <summary>
    /// Sends through a messenger and waits for the reply whose RepliedMessageId names the request.
    /// Replies that come before anyone waits for them are kept; several threads may wait at once.
    /// Messages that answer nothing are not kept.
    /// </summary>
    public class SynchronizedMessenger<T> where T : IMessenger
    {
        // Replies nobody takes (a late one after a timeout, a second reply) are dropped past this.
        private const int MaxKeptReplies = 100;

        private readonly T messenger;
        private readonly List<IScsMessage> replies = new List<IScsMessage>();
        private bool running;

        public SynchronizedMessenger(T messenger)
        {
            this.messenger = messenger;
            Timeout = 60000;
        }

        /// <summary>
        /// Milliseconds ReceiveMessage waits when no timeout is given.
        /// </summary>
        public int Timeout { get; set; }

        public void Start()
        {
            lock (replies)
            {
                if (running) return;
                running = true;
            }
            messenger.MessageReceived += Messenger_MessageReceived;
        }

        /// <summary>
        /// Ends every wait with an exception.
        /// </summary>
        public void Stop()
        {
            messenger.MessageReceived -= Messenger_MessageReceived;
            lock (replies)
            {
                running = false;
                replies.Clear();
                System.Threading.Monitor.PulseAll(replies);
            }
        }

        public void SendMessage(IScsMessage message)
        {
            messenger.SendMessage(message);
        }

        public TMessage ReceiveMessage<TMessage>(string repliedMessageId) where TMessage : IScsMessage
        {
            return ReceiveMessage<TMessage>(Timeout, repliedMessageId);
        }

        public TMessage ReceiveMessage<TMessage>(int timeout, string repliedMessageId) where TMessage : IScsMessage
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(timeout);
            lock (replies)
            {
                while (true)
                {
                    if (!running)
                        throw new InvalidOperationException("The messenger is stopped.");

                    IScsMessage reply = replies.Find(m => m.RepliedMessageId == repliedMessageId);
                    if (reply != null)
                    {
                        replies.Remove(reply);
                        if (!(reply is TMessage))
                            throw new InvalidCastException("Reply is a " + reply.GetType().Name + ", not a " + typeof(TMessage).Name + ".");
                        return (TMessage)reply;
                    }

                    int left = (int)(end - DateTime.UtcNow).TotalMilliseconds;
                    if (left <= 0)
                        throw new TimeoutException("No reply in " + timeout + " ms.");
                    System.Threading.Monitor.Wait(replies, left);
                }
            }
        }

        private void Messenger_MessageReceived(object sender, MessageEventArgs e)
        {
            if (e.Message.RepliedMessageId == null)
                return;

            lock (replies)
            {
                if (!running) return;
                replies.Add(e.Message);
                if (replies.Count > MaxKeptReplies)
                    replies.RemoveAt(0);
                System.Threading.Monitor.PulseAll(replies);
            }
        }
    }
}
