using System;
using System.Drawing;
using System.Windows.Forms;

namespace BlackListClientPlugin {
    public partial class NotificationForm : Form {
        public NotificationForm()
        {
            InitializeComponent();

        }
        /// <summary>
        /// The notification Message.
        /// </summary>
        public String Message { get; set; }
        /// <summary>
        /// The image shown with the notification.
        /// </summary>
        public Image Picture { get; set; }

        /// <summary>
        /// Called on clicking Close.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
                // Needed when shown modelessly, where the button's Cancel result does not close
                // the form.
                Close();
        }
        /// <summary>
        /// Upon showing the dialog, intialize the display area with the details of the hit.
        /// </summary>
        private void NotificationForm_Shown(object sender, EventArgs e)
        {
            // Read only once, when the form is first shown, so setting Message or Picture later
            // does not change the display; null keeps the designer's empty value.
            if (Message != null)
                tbNotificationMessage.Text = Message;
            if (Picture != null)
                pbLicenseImage.Image = Picture;
        }
    }
}
