using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace BlackListClientPlugin {
    public partial class NotificationForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NotificationForm));
            this.panelControls = new Panel();
            this.btnClose = new Button();
            this.pbLicenseImage = new PictureBox();
            this.tbNotificationMessage = new TextBox();
            this.panelControls.SuspendLayout();
            ((ISupportInitialize)(this.pbLicenseImage)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControls
            // 
            this.panelControls.Controls.Add(this.btnClose);
            this.panelControls.Dock = DockStyle.Bottom;
            this.panelControls.Location = new Point(0, 476);
            this.panelControls.Name = "panelControls";
            this.panelControls.Size = new Size(759, 40);
            this.panelControls.TabIndex = 4;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(327, 9);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // pbLicenseImage
            // 
            this.pbLicenseImage.Dock = DockStyle.Fill;
            this.pbLicenseImage.Location = new Point(0, 31);
            this.pbLicenseImage.Name = "pbLicenseImage";
            this.pbLicenseImage.Size = new Size(759, 445);
            this.pbLicenseImage.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pbLicenseImage.TabIndex = 5;
            this.pbLicenseImage.TabStop = false;
            // 
            // tbNotificationMessage
            // 
            this.tbNotificationMessage.BackColor = SystemColors.Control;
            this.tbNotificationMessage.BorderStyle = BorderStyle.None;
            this.tbNotificationMessage.Dock = DockStyle.Top;
            this.tbNotificationMessage.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(186)));
            this.tbNotificationMessage.Location = new Point(0, 0);
            this.tbNotificationMessage.Name = "tbNotificationMessage";
            this.tbNotificationMessage.Size = new Size(759, 31);
            this.tbNotificationMessage.TabIndex = 2;
            this.tbNotificationMessage.TabStop = false;
            // 
            // NotificationForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(759, 516);
            this.Controls.Add(this.pbLicenseImage);
            this.Controls.Add(this.panelControls);
            this.Controls.Add(this.tbNotificationMessage);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "NotificationForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Black List Notification";
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.NotificationForm_Shown);
            this.panelControls.ResumeLayout(false);
            ((ISupportInitialize)(this.pbLicenseImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private Panel panelControls;
        private Button btnClose;
        private PictureBox pbLicenseImage;
        private TextBox tbNotificationMessage;
    }
}
