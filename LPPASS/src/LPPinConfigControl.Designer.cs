namespace LPPASS
{
    partial class LPPinConfigControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LPPinConfigControl));
            this.cbEnable = new System.Windows.Forms.CheckBox();
            this.labelPin = new System.Windows.Forms.Label();
            this.tbPinID = new System.Windows.Forms.TextBox();
            this.labelLength = new System.Windows.Forms.Label();
            this.tbSignalLength = new System.Windows.Forms.TextBox();
            this.imgListOnOff = new System.Windows.Forms.ImageList(this.components);
            this.labelLevel = new System.Windows.Forms.Label();
            this.rbLow = new System.Windows.Forms.RadioButton();
            this.rbHigh = new System.Windows.Forms.RadioButton();
            this.lPPinAssignBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.lPPinAssignBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // cbEnable
            // 
            this.cbEnable.AutoSize = true;
            this.cbEnable.Location = new System.Drawing.Point(0, 4);
            this.cbEnable.Name = "cbEnable";
            this.cbEnable.Size = new System.Drawing.Size(88, 17);
            this.cbEnable.TabIndex = 0;
            this.cbEnable.Text = "LogicalName";
            this.cbEnable.UseVisualStyleBackColor = true;
            this.cbEnable.CheckedChanged += new System.EventHandler(this.cbEnable_CheckedChanged);
            // 
            // labelPin
            // 
            this.labelPin.AutoSize = true;
            this.labelPin.Location = new System.Drawing.Point(108, 5);
            this.labelPin.Name = "labelPin";
            this.labelPin.Size = new System.Drawing.Size(38, 13);
            this.labelPin.TabIndex = 1;
            this.labelPin.Text = "DI pin:";
            // 
            // tbPinID
            // 
            this.tbPinID.Location = new System.Drawing.Point(152, 2);
            this.tbPinID.Name = "tbPinID";
            this.tbPinID.Size = new System.Drawing.Size(50, 20);
            this.tbPinID.TabIndex = 2;
            this.tbPinID.TextChanged += new System.EventHandler(this.tbPinID_TextChanged);
            // 
            // labelLength
            // 
            this.labelLength.AutoSize = true;
            this.labelLength.Location = new System.Drawing.Point(406, 5);
            this.labelLength.Name = "labelLength";
            this.labelLength.Size = new System.Drawing.Size(65, 13);
            this.labelLength.TabIndex = 4;
            this.labelLength.Text = "Length (ms):";
            // 
            // tbSignalLength
            // 
            this.tbSignalLength.Location = new System.Drawing.Point(478, 2);
            this.tbSignalLength.Name = "tbSignalLength";
            this.tbSignalLength.Size = new System.Drawing.Size(69, 20);
            this.tbSignalLength.TabIndex = 5;
            this.tbSignalLength.TextChanged += new System.EventHandler(this.tbSignalLength_TextChanged);
            // 
            // imgListOnOff
            // 
            this.imgListOnOff.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListOnOff.ImageStream")));
            this.imgListOnOff.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListOnOff.Images.SetKeyName(0, "On.png");
            this.imgListOnOff.Images.SetKeyName(1, "Off.png");
            // 
            // labelLevel
            // 
            this.labelLevel.AutoSize = true;
            this.labelLevel.Location = new System.Drawing.Point(224, 5);
            this.labelLevel.Name = "labelLevel";
            this.labelLevel.Size = new System.Drawing.Size(36, 13);
            this.labelLevel.TabIndex = 6;
            this.labelLevel.Text = "Level:";
            // 
            // rbLow
            // 
            this.rbLow.AutoSize = true;
            this.rbLow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.rbLow.Image = global::LPPASS.Properties.Resources.Off;
            this.rbLow.Location = new System.Drawing.Point(335, 3);
            this.rbLow.Name = "rbLow";
            this.rbLow.Size = new System.Drawing.Size(61, 17);
            this.rbLow.TabIndex = 8;
            this.rbLow.Text = "Low";
            this.rbLow.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.rbLow.UseVisualStyleBackColor = true;
            this.rbLow.CheckedChanged += new System.EventHandler(this.rbLow_CheckedChanged);
            // 
            // rbHigh
            // 
            this.rbHigh.AutoSize = true;
            this.rbHigh.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.rbHigh.Checked = true;
            this.rbHigh.Image = global::LPPASS.Properties.Resources.On;
            this.rbHigh.Location = new System.Drawing.Point(268, 3);
            this.rbHigh.Name = "rbHigh";
            this.rbHigh.Size = new System.Drawing.Size(63, 17);
            this.rbHigh.TabIndex = 7;
            this.rbHigh.TabStop = true;
            this.rbHigh.Text = "High";
            this.rbHigh.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.rbHigh.UseVisualStyleBackColor = true;
            this.rbHigh.CheckedChanged += new System.EventHandler(this.rbHigh_CheckedChanged);
            // 
            // lPPinAssignBindingSource
            // 
            this.lPPinAssignBindingSource.DataSource = typeof(LPPASS.LPPinAssign);
            // 
            // LPPinConfigControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            // Inherit: the form that holds the control scales it and its fields together (a control
            // scaling itself keeps, under Mono, the smaller size the form then gives it).
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.rbLow);
            this.Controls.Add(this.rbHigh);
            this.Controls.Add(this.labelLevel);
            this.Controls.Add(this.tbSignalLength);
            this.Controls.Add(this.labelLength);
            this.Controls.Add(this.tbPinID);
            this.Controls.Add(this.labelPin);
            this.Controls.Add(this.cbEnable);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "LPPinConfigControl";
            this.Size = new System.Drawing.Size(550, 25);
            ((System.ComponentModel.ISupportInitialize)(this.lPPinAssignBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox cbEnable;
        private System.Windows.Forms.Label labelPin;
        private System.Windows.Forms.TextBox tbPinID;
        private System.Windows.Forms.Label labelLength;
        private System.Windows.Forms.TextBox tbSignalLength;
        private System.Windows.Forms.ImageList imgListOnOff;
        private System.Windows.Forms.Label labelLevel;
        private System.Windows.Forms.RadioButton rbHigh;
        private System.Windows.Forms.RadioButton rbLow;
        private System.Windows.Forms.BindingSource lPPinAssignBindingSource;
    }
}
