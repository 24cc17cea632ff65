namespace BlackListModule
{
    partial class BlackListControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.btnSettings = new System.Windows.Forms.Button();
            this.btnDetected = new System.Windows.Forms.Button();
            this.btnBlackList = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(60, 32);
            this.panel1.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.Location = new System.Drawing.Point(1, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 21);
            this.label1.TabIndex = 2;
            this.label1.Text = "Black List";
            // 
            // timer1
            // 
            this.timer1.Interval = 250;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // btnSettings
            // 
            this.btnSettings.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSettings.Image = global::BlackListModule.Properties.Resources.Settings_icon_32x32;
            this.btnSettings.Location = new System.Drawing.Point(3, 193);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(50, 50);
            this.btnSettings.TabIndex = 11;
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // btnDetected
            // 
            this.btnDetected.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnDetected.Image = global::BlackListModule.Properties.Resources.black_list3;
            this.btnDetected.Location = new System.Drawing.Point(3, 94);
            this.btnDetected.Name = "btnDetected";
            this.btnDetected.Size = new System.Drawing.Size(50, 50);
            this.btnDetected.TabIndex = 10;
            this.btnDetected.UseVisualStyleBackColor = true;
            this.btnDetected.Click += new System.EventHandler(this.btnDetected_Click);
            // 
            // btnBlackList
            // 
            this.btnBlackList.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnBlackList.Image = global::BlackListModule.Properties.Resources.black_list;
            this.btnBlackList.Location = new System.Drawing.Point(3, 38);
            this.btnBlackList.Name = "btnBlackList";
            this.btnBlackList.Size = new System.Drawing.Size(50, 50);
            this.btnBlackList.TabIndex = 9;
            this.btnBlackList.UseVisualStyleBackColor = true;
            this.btnBlackList.Click += new System.EventHandler(this.btnBlackList_Click);
            // 
            // BlackListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlDark;
            this.Controls.Add(this.btnSettings);
            this.Controls.Add(this.btnDetected);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnBlackList);
            this.Controls.Add(this.panel1);
            this.Name = "BlackListControl";
            this.Size = new System.Drawing.Size(60, 246);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnBlackList;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button btnDetected;
        private System.Windows.Forms.Button btnSettings;


    }
}
