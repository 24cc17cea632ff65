// Stand-in (stubs/VideoOS.Platform) for the video-management SDK's UI helpers: a plain picker
// that lists the items it is given. Util is one class for all its callers, which import it with
// VideoOS.Platform.UI.
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;

namespace VideoOS.Platform.UI
{
    public static partial class Util
    {
        public static CredentialCache BuildCredentialCache(Uri serverUri, string user, string password, string authType)
        {
            var cache = new CredentialCache();
            cache.Add(serverUri, authType, new NetworkCredential(user, password));
            return cache;
        }
    }

    public class ItemPickerForm : Form
    {
        private readonly ListBox list = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Name" };

        public ItemPickerForm()
        {
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            list.DoubleClick += (sender, e) => DialogResult = DialogResult.OK;
            Controls.Add(list);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            Text = "Select an item";
        }

        /// <summary>
        /// Only items of this kind are listed; Guid.Empty lists all.
        /// </summary>
        public Guid KindFilter { get; set; }

        /// <summary>
        /// Kept only; the picker always waits for the user.
        /// </summary>
        public bool AutoAccept { get; set; }

        public Item SelectedItem
        {
            get { return list.SelectedItem as Item; }
        }

        public void Init(List<Item> items)
        {
            list.Items.Clear();
            foreach (Item item in items)
            {
                if (KindFilter == Guid.Empty || item.FQID.Kind == KindFilter)
                {
                    list.Items.Add(item);
                }
            }
        }
    }
}
