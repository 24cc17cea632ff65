namespace DWSensorEmulator
{
    partial class DwSensorEmulatorControl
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbDI4 = new System.Windows.Forms.CheckBox();
            this.cbDI0 = new System.Windows.Forms.CheckBox();
            this.cbDI3 = new System.Windows.Forms.CheckBox();
            this.cbDI2 = new System.Windows.Forms.CheckBox();
            this.cbDI1 = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbDO0 = new System.Windows.Forms.CheckBox();
            this.cbDO4 = new System.Windows.Forms.CheckBox();
            this.cbDO3 = new System.Windows.Forms.CheckBox();
            this.cbDO2 = new System.Windows.Forms.CheckBox();
            this.cbDO1 = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.labelNoSensorDll = new System.Windows.Forms.Label();
            this.timerValidateDO = new System.Windows.Forms.Timer(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbDI4);
            this.groupBox1.Controls.Add(this.cbDI0);
            this.groupBox1.Controls.Add(this.cbDI3);
            this.groupBox1.Controls.Add(this.cbDI2);
            this.groupBox1.Controls.Add(this.cbDI1);
            this.groupBox1.Location = new System.Drawing.Point(20, 24);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(76, 151);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Input";
            // 
            // cbDI4
            // 
            this.cbDI4.AutoSize = true;
            this.cbDI4.Location = new System.Drawing.Point(15, 120);
            this.cbDI4.Name = "cbDI4";
            this.cbDI4.Size = new System.Drawing.Size(50, 17);
            this.cbDI4.TabIndex = 3;
            this.cbDI4.Text = "Pin 4";
            this.cbDI4.UseVisualStyleBackColor = true;
            this.cbDI4.CheckedChanged += new System.EventHandler(this.cbDI4_CheckedChanged);
            // 
            // cbDI0
            // 
            this.cbDI0.AutoSize = true;
            this.cbDI0.Location = new System.Drawing.Point(15, 28);
            this.cbDI0.Name = "cbDI0";
            this.cbDI0.Size = new System.Drawing.Size(50, 17);
            this.cbDI0.TabIndex = 10;
            this.cbDI0.Text = "Pin 0";
            this.cbDI0.UseVisualStyleBackColor = true;
            this.cbDI0.CheckedChanged += new System.EventHandler(this.cbDI0_CheckedChanged);
            // 
            // cbDI3
            // 
            this.cbDI3.AutoSize = true;
            this.cbDI3.Location = new System.Drawing.Point(15, 97);
            this.cbDI3.Name = "cbDI3";
            this.cbDI3.Size = new System.Drawing.Size(50, 17);
            this.cbDI3.TabIndex = 2;
            this.cbDI3.Text = "Pin 3";
            this.cbDI3.UseVisualStyleBackColor = true;
            this.cbDI3.CheckedChanged += new System.EventHandler(this.cbDI3_CheckedChanged);
            // 
            // cbDI2
            // 
            this.cbDI2.AutoSize = true;
            this.cbDI2.Location = new System.Drawing.Point(15, 74);
            this.cbDI2.Name = "cbDI2";
            this.cbDI2.Size = new System.Drawing.Size(50, 17);
            this.cbDI2.TabIndex = 1;
            this.cbDI2.Text = "Pin 2";
            this.cbDI2.UseVisualStyleBackColor = true;
            this.cbDI2.CheckedChanged += new System.EventHandler(this.cbDI2_CheckedChanged);
            // 
            // cbDI1
            // 
            this.cbDI1.AutoSize = true;
            this.cbDI1.Location = new System.Drawing.Point(15, 51);
            this.cbDI1.Name = "cbDI1";
            this.cbDI1.Size = new System.Drawing.Size(50, 17);
            this.cbDI1.TabIndex = 0;
            this.cbDI1.Text = "Pin 1";
            this.cbDI1.UseVisualStyleBackColor = true;
            this.cbDI1.CheckedChanged += new System.EventHandler(this.cbDI1_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbDO0);
            this.groupBox2.Controls.Add(this.cbDO4);
            this.groupBox2.Controls.Add(this.cbDO3);
            this.groupBox2.Controls.Add(this.cbDO2);
            this.groupBox2.Controls.Add(this.cbDO1);
            this.groupBox2.Location = new System.Drawing.Point(102, 24);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(76, 151);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Output";
            // 
            // cbDO0
            // 
            this.cbDO0.AutoSize = true;
            this.cbDO0.Enabled = false;
            this.cbDO0.Location = new System.Drawing.Point(15, 28);
            this.cbDO0.Name = "cbDO0";
            this.cbDO0.Size = new System.Drawing.Size(50, 17);
            this.cbDO0.TabIndex = 11;
            this.cbDO0.Text = "Pin 0";
            this.cbDO0.UseVisualStyleBackColor = true;
            // 
            // cbDO4
            // 
            this.cbDO4.AutoSize = true;
            this.cbDO4.Enabled = false;
            this.cbDO4.Location = new System.Drawing.Point(15, 120);
            this.cbDO4.Name = "cbDO4";
            this.cbDO4.Size = new System.Drawing.Size(50, 17);
            this.cbDO4.TabIndex = 3;
            this.cbDO4.Text = "Pin 4";
            this.cbDO4.UseVisualStyleBackColor = true;
            // 
            // cbDO3
            // 
            this.cbDO3.AutoSize = true;
            this.cbDO3.Enabled = false;
            this.cbDO3.Location = new System.Drawing.Point(15, 97);
            this.cbDO3.Name = "cbDO3";
            this.cbDO3.Size = new System.Drawing.Size(50, 17);
            this.cbDO3.TabIndex = 2;
            this.cbDO3.Text = "Pin 3";
            this.cbDO3.UseVisualStyleBackColor = true;
            // 
            // cbDO2
            // 
            this.cbDO2.AutoSize = true;
            this.cbDO2.Enabled = false;
            this.cbDO2.Location = new System.Drawing.Point(15, 74);
            this.cbDO2.Name = "cbDO2";
            this.cbDO2.Size = new System.Drawing.Size(50, 17);
            this.cbDO2.TabIndex = 1;
            this.cbDO2.Text = "Pin 2";
            this.cbDO2.UseVisualStyleBackColor = true;
            // 
            // cbDO1
            // 
            this.cbDO1.AutoSize = true;
            this.cbDO1.Enabled = false;
            this.cbDO1.Location = new System.Drawing.Point(15, 51);
            this.cbDO1.Name = "cbDO1";
            this.cbDO1.Size = new System.Drawing.Size(50, 17);
            this.cbDO1.TabIndex = 0;
            this.cbDO1.Text = "Pin 1";
            this.cbDO1.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(360, 24);
            this.panel1.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Left;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(282, 24);
            this.label1.TabIndex = 2;
            this.label1.Text = "DorraDor Sensors Emulator.";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // labelNoSensorDll
            // 
            this.labelNoSensorDll.Location = new System.Drawing.Point(17, 168);
            this.labelNoSensorDll.Name = "labelNoSensorDll";
            this.labelNoSensorDll.Size = new System.Drawing.Size(311, 40);
            this.labelNoSensorDll.TabIndex = 9;
            this.labelNoSensorDll.Text = "Register DWSensorEmulator.dll as Sensor interface under Settings->Advanced";
            // 
            // timerValidateDO
            // 
            this.timerValidateDO.Tick += new System.EventHandler(this.timerValidateDO_Tick);
            // 
            // DwSensorEmulatorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelNoSensorDll);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "DwSensorEmulatorControl";
            this.Size = new System.Drawing.Size(360, 210);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox cbDI4;
        private System.Windows.Forms.CheckBox cbDI3;
        private System.Windows.Forms.CheckBox cbDI2;
        private System.Windows.Forms.CheckBox cbDI1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox cbDO4;
        private System.Windows.Forms.CheckBox cbDO3;
        private System.Windows.Forms.CheckBox cbDO2;
        private System.Windows.Forms.CheckBox cbDO1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelNoSensorDll;
        private System.Windows.Forms.Timer timerValidateDO;
        private System.Windows.Forms.CheckBox cbDI0;
        private System.Windows.Forms.CheckBox cbDO0;
    }
}
