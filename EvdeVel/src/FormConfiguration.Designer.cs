namespace EvdeVel
{
    partial class FormConfiguration
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.labelSendEmailTo = new System.Windows.Forms.Label();
            this.tbSendEmailTo = new System.Windows.Forms.TextBox();
            this.labelServer = new System.Windows.Forms.Label();
            this.tbServer = new System.Windows.Forms.TextBox();
            this.labelPort = new System.Windows.Forms.Label();
            this.nudPort = new System.Windows.Forms.NumericUpDown();
            this.labelUserName = new System.Windows.Forms.Label();
            this.tbUserName = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.labelSenderEmail = new System.Windows.Forms.Label();
            this.tbSenderEmail = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudPort)).BeginInit();
            this.SuspendLayout();
            // 
            // labelSendEmailTo
            // 
            this.labelSendEmailTo.Location = new System.Drawing.Point(12, 15);
            this.labelSendEmailTo.Name = "labelSendEmailTo";
            this.labelSendEmailTo.Size = new System.Drawing.Size(100, 20);
            this.labelSendEmailTo.Text = "Send e-mail to:";
            // 
            // tbSendEmailTo
            // 
            this.tbSendEmailTo.Location = new System.Drawing.Point(118, 12);
            this.tbSendEmailTo.Name = "tbSendEmailTo";
            this.tbSendEmailTo.Size = new System.Drawing.Size(220, 20);
            this.tbSendEmailTo.TabIndex = 0;
            // 
            // labelServer
            // 
            this.labelServer.Location = new System.Drawing.Point(12, 41);
            this.labelServer.Name = "labelServer";
            this.labelServer.Size = new System.Drawing.Size(100, 20);
            this.labelServer.Text = "SMTP server:";
            // 
            // tbServer
            // 
            this.tbServer.Location = new System.Drawing.Point(118, 38);
            this.tbServer.Name = "tbServer";
            this.tbServer.Size = new System.Drawing.Size(220, 20);
            this.tbServer.TabIndex = 1;
            // 
            // labelPort
            // 
            this.labelPort.Location = new System.Drawing.Point(12, 67);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new System.Drawing.Size(100, 20);
            this.labelPort.Text = "Port:";
            // 
            // nudPort
            // 
            this.nudPort.Location = new System.Drawing.Point(118, 64);
            this.nudPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nudPort.Name = "nudPort";
            this.nudPort.Size = new System.Drawing.Size(80, 20);
            this.nudPort.TabIndex = 2;
            // 
            // labelUserName
            // 
            this.labelUserName.Location = new System.Drawing.Point(12, 93);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Size = new System.Drawing.Size(100, 20);
            this.labelUserName.Text = "User name:";
            // 
            // tbUserName
            // 
            this.tbUserName.Location = new System.Drawing.Point(118, 90);
            this.tbUserName.Name = "tbUserName";
            this.tbUserName.Size = new System.Drawing.Size(220, 20);
            this.tbUserName.TabIndex = 3;
            // 
            // labelPassword
            // 
            this.labelPassword.Location = new System.Drawing.Point(12, 119);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(100, 20);
            this.labelPassword.Text = "Password:";
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(118, 116);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.Size = new System.Drawing.Size(220, 20);
            this.tbPassword.TabIndex = 4;
            this.tbPassword.UseSystemPasswordChar = true;
            // 
            // labelSenderEmail
            // 
            this.labelSenderEmail.Location = new System.Drawing.Point(12, 145);
            this.labelSenderEmail.Name = "labelSenderEmail";
            this.labelSenderEmail.Size = new System.Drawing.Size(100, 20);
            this.labelSenderEmail.Text = "Sender e-mail:";
            // 
            // tbSenderEmail
            // 
            this.tbSenderEmail.Location = new System.Drawing.Point(118, 142);
            this.tbSenderEmail.Name = "tbSenderEmail";
            this.tbSenderEmail.Size = new System.Drawing.Size(220, 20);
            this.tbSenderEmail.TabIndex = 5;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(182, 176);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 26);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(263, 176);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 26);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FormConfiguration
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(350, 214);
            this.Controls.Add(this.labelSendEmailTo);
            this.Controls.Add(this.tbSendEmailTo);
            this.Controls.Add(this.labelServer);
            this.Controls.Add(this.tbServer);
            this.Controls.Add(this.labelPort);
            this.Controls.Add(this.nudPort);
            this.Controls.Add(this.labelUserName);
            this.Controls.Add(this.tbUserName);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.labelSenderEmail);
            this.Controls.Add(this.tbSenderEmail);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormConfiguration";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            ((System.ComponentModel.ISupportInitialize)(this.nudPort)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelSendEmailTo;
        private System.Windows.Forms.TextBox tbSendEmailTo;
        private System.Windows.Forms.Label labelServer;
        private System.Windows.Forms.TextBox tbServer;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.NumericUpDown nudPort;
        private System.Windows.Forms.Label labelUserName;
        private System.Windows.Forms.TextBox tbUserName;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.Label labelSenderEmail;
        private System.Windows.Forms.TextBox tbSenderEmail;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
