namespace ElnoNo
{
    partial class CamOptionControlCust_EVIDENCE_M1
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
            this.label1 = new System.Windows.Forms.Label();
            this.rbExposureFullAuto = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.cbFullAutoMinShutter = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbFullAutoMaxGain = new System.Windows.Forms.ComboBox();
            this.rbManual = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.cbManualShutter = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cbManualGain = new System.Windows.Forms.ComboBox();
            this.cmbTVSystem = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.timerRebooter = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.label1.Location = new System.Drawing.Point(-3, 49);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Exposure";
            // 
            // rbExposureFullAuto
            // 
            this.rbExposureFullAuto.AutoSize = true;
            this.rbExposureFullAuto.Checked = true;
            this.rbExposureFullAuto.Location = new System.Drawing.Point(3, 64);
            this.rbExposureFullAuto.Name = "rbExposureFullAuto";
            this.rbExposureFullAuto.Size = new System.Drawing.Size(66, 17);
            this.rbExposureFullAuto.TabIndex = 3;
            this.rbExposureFullAuto.TabStop = true;
            this.rbExposureFullAuto.Text = "Full Auto";
            this.rbExposureFullAuto.UseVisualStyleBackColor = true;
            this.rbExposureFullAuto.CheckedChanged += new System.EventHandler(this.rbExposureFullAuto_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 84);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(61, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Min Shutter";
            // 
            // cbFullAutoMinShutter
            // 
            this.cbFullAutoMinShutter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbFullAutoMinShutter.FormattingEnabled = true;
            this.cbFullAutoMinShutter.Location = new System.Drawing.Point(20, 100);
            this.cbFullAutoMinShutter.Name = "cbFullAutoMinShutter";
            this.cbFullAutoMinShutter.Size = new System.Drawing.Size(63, 21);
            this.cbFullAutoMinShutter.TabIndex = 5;
            this.cbFullAutoMinShutter.SelectedIndexChanged += new System.EventHandler(this.cbFullAutoMinShutter_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 124);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Max Gain";
            // 
            // cbFullAutoMaxGain
            // 
            this.cbFullAutoMaxGain.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbFullAutoMaxGain.FormattingEnabled = true;
            this.cbFullAutoMaxGain.Location = new System.Drawing.Point(20, 140);
            this.cbFullAutoMaxGain.Name = "cbFullAutoMaxGain";
            this.cbFullAutoMaxGain.Size = new System.Drawing.Size(63, 21);
            this.cbFullAutoMaxGain.TabIndex = 7;
            this.cbFullAutoMaxGain.SelectedIndexChanged += new System.EventHandler(this.cbFullAutoMaxGain_SelectedIndexChanged);
            // 
            // rbManual
            // 
            this.rbManual.AutoSize = true;
            this.rbManual.Location = new System.Drawing.Point(3, 167);
            this.rbManual.Name = "rbManual";
            this.rbManual.Size = new System.Drawing.Size(60, 17);
            this.rbManual.TabIndex = 8;
            this.rbManual.Text = "Manual";
            this.rbManual.UseVisualStyleBackColor = true;
            this.rbManual.CheckedChanged += new System.EventHandler(this.rbManual_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(11, 187);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Shutter";
            // 
            // cbManualShutter
            // 
            this.cbManualShutter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbManualShutter.FormattingEnabled = true;
            this.cbManualShutter.Location = new System.Drawing.Point(20, 203);
            this.cbManualShutter.Name = "cbManualShutter";
            this.cbManualShutter.Size = new System.Drawing.Size(63, 21);
            this.cbManualShutter.TabIndex = 10;
            this.cbManualShutter.SelectedIndexChanged += new System.EventHandler(this.cbManualShutter_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(11, 227);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 13);
            this.label5.TabIndex = 11;
            this.label5.Text = "Gain";
            // 
            // cbManualGain
            // 
            this.cbManualGain.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbManualGain.FormattingEnabled = true;
            this.cbManualGain.Location = new System.Drawing.Point(20, 243);
            this.cbManualGain.Name = "cbManualGain";
            this.cbManualGain.Size = new System.Drawing.Size(63, 21);
            this.cbManualGain.TabIndex = 12;
            this.cbManualGain.SelectedIndexChanged += new System.EventHandler(this.cbManualGain_SelectedIndexChanged);
            // 
            // cmbTVSystem
            // 
            this.cmbTVSystem.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbTVSystem.FormattingEnabled = true;
            this.cmbTVSystem.Location = new System.Drawing.Point(6, 16);
            this.cmbTVSystem.Name = "cmbTVSystem";
            this.cmbTVSystem.Size = new System.Drawing.Size(77, 21);
            this.cmbTVSystem.TabIndex = 1;
            this.cmbTVSystem.SelectedIndexChanged += new System.EventHandler(this.cmbTVSystem_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.label6.Location = new System.Drawing.Point(0, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(67, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "TV System";
            // 
            // timerRebooter
            // 
            this.timerRebooter.Enabled = true;
            this.timerRebooter.Interval = 60000;
            this.timerRebooter.Tick += new System.EventHandler(this.timerRebooter_Tick);
            // 
            // CamOptionControlCust_EVIDENCE_M1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label6);
            this.Controls.Add(this.cmbTVSystem);
            this.Controls.Add(this.cbManualGain);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cbManualShutter);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.rbManual);
            this.Controls.Add(this.cbFullAutoMaxGain);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbFullAutoMinShutter);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.rbExposureFullAuto);
            this.Controls.Add(this.label1);
            this.Name = "CamOptionControlCust_EVIDENCE_M1";
            this.Size = new System.Drawing.Size(83, 270);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rbExposureFullAuto;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbFullAutoMinShutter;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbFullAutoMaxGain;
        private System.Windows.Forms.RadioButton rbManual;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cbManualShutter;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cbManualGain;
        private System.Windows.Forms.ComboBox cmbTVSystem;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Timer timerRebooter;

    }
}
