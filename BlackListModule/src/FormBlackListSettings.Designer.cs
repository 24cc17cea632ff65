namespace BlackListModule
{
    partial class FormBlackListSettings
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
            this.gbSmtp = new System.Windows.Forms.GroupBox();
            this.tbSenderEmail = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbSmtpPassword = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbSmtpUser = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbSmtpServer = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.btnTestEmail = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbSmtp.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSmtp
            // 
            this.gbSmtp.Controls.Add(this.tbSenderEmail);
            this.gbSmtp.Controls.Add(this.label4);
            this.gbSmtp.Controls.Add(this.tbSmtpPassword);
            this.gbSmtp.Controls.Add(this.label3);
            this.gbSmtp.Controls.Add(this.tbSmtpUser);
            this.gbSmtp.Controls.Add(this.label2);
            this.gbSmtp.Controls.Add(this.tbSmtpServer);
            this.gbSmtp.Controls.Add(this.label1);
            this.gbSmtp.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSmtp.Location = new System.Drawing.Point(0, 0);
            this.gbSmtp.Name = "gbSmtp";
            this.gbSmtp.Size = new System.Drawing.Size(434, 130);
            this.gbSmtp.TabIndex = 0;
            this.gbSmtp.TabStop = false;
            this.gbSmtp.Text = "E-mail (SMTP)";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "SMTP server:";
            // 
            // tbSmtpServer
            // 
            this.tbSmtpServer.Location = new System.Drawing.Point(140, 19);
            this.tbSmtpServer.Name = "tbSmtpServer";
            this.tbSmtpServer.Size = new System.Drawing.Size(280, 20);
            this.tbSmtpServer.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(120, 20);
            this.label2.TabIndex = 2;
            this.label2.Text = "User:";
            // 
            // tbSmtpUser
            // 
            this.tbSmtpUser.Location = new System.Drawing.Point(140, 45);
            this.tbSmtpUser.Name = "tbSmtpUser";
            this.tbSmtpUser.Size = new System.Drawing.Size(280, 20);
            this.tbSmtpUser.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 74);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(120, 20);
            this.label3.TabIndex = 4;
            this.label3.Text = "Password:";
            // 
            // tbSmtpPassword
            // 
            this.tbSmtpPassword.Location = new System.Drawing.Point(140, 71);
            this.tbSmtpPassword.Name = "tbSmtpPassword";
            this.tbSmtpPassword.PasswordChar = '*';
            this.tbSmtpPassword.Size = new System.Drawing.Size(280, 20);
            this.tbSmtpPassword.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(12, 100);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(120, 20);
            this.label4.TabIndex = 6;
            this.label4.Text = "Sender e-mail:";
            // 
            // tbSenderEmail
            // 
            this.tbSenderEmail.Location = new System.Drawing.Point(140, 97);
            this.tbSenderEmail.Name = "tbSenderEmail";
            this.tbSenderEmail.Size = new System.Drawing.Size(280, 20);
            this.tbSenderEmail.TabIndex = 7;
            // 
            // propertyGrid
            // 
            this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid.Location = new System.Drawing.Point(0, 130);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.Size = new System.Drawing.Size(434, 291);
            this.propertyGrid.TabIndex = 1;
            this.propertyGrid.ToolbarVisible = false;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btnTestEmail);
            this.panelButtons.Controls.Add(this.btnOK);
            this.panelButtons.Controls.Add(this.btnCancel);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 421);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(434, 40);
            this.panelButtons.TabIndex = 2;
            // 
            // btnTestEmail
            // 
            this.btnTestEmail.Location = new System.Drawing.Point(12, 9);
            this.btnTestEmail.Name = "btnTestEmail";
            this.btnTestEmail.Size = new System.Drawing.Size(110, 23);
            this.btnTestEmail.TabIndex = 0;
            this.btnTestEmail.Text = "Send test e-mail";
            this.btnTestEmail.UseVisualStyleBackColor = true;
            this.btnTestEmail.Click += new System.EventHandler(this.btnTestEmail_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(266, 9);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(347, 9);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FormBlackListSettings
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(434, 461);
            this.Controls.Add(this.propertyGrid);
            this.Controls.Add(this.gbSmtp);
            this.Controls.Add(this.panelButtons);
            this.Name = "FormBlackListSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Black List Settings";
            this.gbSmtp.ResumeLayout(false);
            this.gbSmtp.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox gbSmtp;
        private System.Windows.Forms.TextBox tbSenderEmail;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbSmtpPassword;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbSmtpUser;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbSmtpServer;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PropertyGrid propertyGrid;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button btnTestEmail;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
