using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BlackListLib;
using ObnoRel;

namespace BlackListClientPlugin
{
    // The LPR client's plug-in for the black-list module's alarms: it registers server event 10
    // (a BlackListLib.BlackListMessage) and shows each one in a NotificationForm.
    public class BlackListClientControl : UserControl, IClientPlugin
    {
        public const int BlackListEventID = 10;

        public BlackListClientControl()
        {
            // It shows nothing in the client's window; it is the UI thread's handle for the notifications.
            Height = 0;
        }

        public string DispName { get { return "DorraDor Black List client Plugin"; } }

        public Control GetControl()
        {
            return this;
        }

        // It has no texts of its own.
        public void AdjustCulture()
        {
        }

        public void Init(IClientMaster master)
        {
            master.GetClient().OnServerEventReceived += client_OnServerEventReceived;
        }

        public List<int> RegisteredEvents
        {
            get { return new List<int> { BlackListEventID }; }
        }

        void client_OnServerEventReceived(object sender, int eventID, byte[] param)
        {
            // The event comes on the connection's thread; the window is made on the UI thread.
            if (eventID == BlackListEventID)
            {
                BeginInvoke(new Action<byte[]>(ShowNotification), param);
            }
        }

        void ShowNotification(byte[] param)
        {
            BlackListMessage message = BlackListMessage.DeserializeMessage(param);
            NotificationForm form = new NotificationForm();
            form.Message = message.Message;
            if (message.PhotoFileData != null && message.PhotoFileData.Length > 0)
            {
                form.Picture = Image.FromStream(new MemoryStream(message.PhotoFileData));
            }
            // Modeless, so that more alarms can open while one is shown.
            form.Show();
        }
    }
}
