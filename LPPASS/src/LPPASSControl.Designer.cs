namespace LPPASS
{
    partial class LPPASSControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used; a running barrier stops first.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Stop();
            }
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
            this.panelTop = new System.Windows.Forms.Panel();
            this.labelState = new System.Windows.Forms.Label();
            this.btnAccessTable = new System.Windows.Forms.Button();
            this.btnSettings = new System.Windows.Forms.Button();
            this.btnStartStop = new System.Windows.Forms.Button();
            this.lbLog = new System.Windows.Forms.ListBox();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.labelState);
            this.panelTop.Controls.Add(this.btnAccessTable);
            this.panelTop.Controls.Add(this.btnSettings);
            this.panelTop.Controls.Add(this.btnStartStop);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(560, 40);
            this.panelTop.TabIndex = 0;
            // 
            // labelState
            // 
            this.labelState.AutoSize = true;
            this.labelState.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.labelState.Location = new System.Drawing.Point(340, 12);
            this.labelState.Name = "labelState";
            this.labelState.Size = new System.Drawing.Size(60, 16);
            this.labelState.TabIndex = 3;
            this.labelState.Text = "Stopped";
            // 
            // btnAccessTable
            // 
            this.btnAccessTable.Location = new System.Drawing.Point(214, 5);
            this.btnAccessTable.Name = "btnAccessTable";
            this.btnAccessTable.Size = new System.Drawing.Size(110, 30);
            this.btnAccessTable.TabIndex = 2;
            this.btnAccessTable.Text = "Access Table...";
            this.btnAccessTable.UseVisualStyleBackColor = true;
            this.btnAccessTable.Click += new System.EventHandler(this.btnAccessTable_Click);
            // 
            // btnSettings
            // 
            this.btnSettings.Location = new System.Drawing.Point(98, 5);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(110, 30);
            this.btnSettings.TabIndex = 1;
            this.btnSettings.Text = "Settings...";
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // btnStartStop
            // 
            this.btnStartStop.Location = new System.Drawing.Point(5, 5);
            this.btnStartStop.Name = "btnStartStop";
            this.btnStartStop.Size = new System.Drawing.Size(87, 30);
            this.btnStartStop.TabIndex = 0;
            this.btnStartStop.Text = "Start";
            this.btnStartStop.UseVisualStyleBackColor = true;
            this.btnStartStop.Click += new System.EventHandler(this.btnStartStop_Click);
            // 
            // lbLog
            // 
            this.lbLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbLog.IntegralHeight = false;
            this.lbLog.Location = new System.Drawing.Point(0, 40);
            this.lbLog.Name = "lbLog";
            this.lbLog.Size = new System.Drawing.Size(560, 260);
            this.lbLog.TabIndex = 1;
            // 
            // LPPASSControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbLog);
            this.Controls.Add(this.panelTop);
            this.Name = "LPPASSControl";
            this.Size = new System.Drawing.Size(560, 300);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Label labelState;
        private System.Windows.Forms.Button btnAccessTable;
        private System.Windows.Forms.Button btnSettings;
        private System.Windows.Forms.Button btnStartStop;
        private System.Windows.Forms.ListBox lbLog;
    }
}
