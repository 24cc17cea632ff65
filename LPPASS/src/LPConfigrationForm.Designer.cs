namespace LPPASS 
{
    partial class LPConfigrationForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Button btnSaveConfig;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TabControl tabConfigs;
        private System.Windows.Forms.TabPage tabPageGeneral;
        private System.Windows.Forms.TabPage tabPageEvents;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.GroupBox groupBox3;
        private LPPinConfigControl lpPinCfgCloseGate;
        private LPPinConfigControl lpPinCfgOpenGate;
        private System.Windows.Forms.GroupBox groupBox2;
        private LPPinConfigControl lpPinCfgCloseOnSensorB;
        private LPPinConfigControl lpPinCfgOpenOnSensorB;
        private System.Windows.Forms.GroupBox groupBox1;
        private LPPinConfigControl lpPinCfgCloseOnSensorA;
        private LPPinConfigControl lpPinCfgOpenOnSensorA;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbExitCameras;
        private System.Windows.Forms.CheckBox cbOpenOnCameraB;
        private System.Windows.Forms.ComboBox cbEntranceCameras;
        private System.Windows.Forms.CheckBox cbOpenOnCameraA;
        private System.Windows.Forms.TextBox tbGateAutoCloseTimerMs;
        private System.Windows.Forms.CheckBox cbAutoCloseAfter;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TextBox tbGateOpenTimerMs;
        private System.Windows.Forms.CheckBox cbSetGateOpenState;
        private System.Windows.Forms.TextBox tbGateCloseTimerMs;
        private System.Windows.Forms.CheckBox cbSetGateCloseState;
        private LPPinConfigControl lpPinCfgProtectionSensor;
        private LPPinConfigControl lpPinCfgGateOpenIndicator;
        private LPPinConfigControl lpPinCfgGateCloseIndicator;
        private System.Windows.Forms.TextBox tbSensorModule;
        private System.Windows.Forms.TextBox tbSensorID;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbLicensePLateColdDownTime;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox cbStartAutomatically;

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
            this.panelBottom = new System.Windows.Forms.Panel();
            this.btnSaveConfig = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.panelTop = new System.Windows.Forms.Panel();
            this.label14 = new System.Windows.Forms.Label();
            this.tabConfigs = new System.Windows.Forms.TabControl();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.cbStartAutomatically = new System.Windows.Forms.CheckBox();
            this.tbSensorModule = new System.Windows.Forms.TextBox();
            this.tbSensorID = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tbLicensePLateColdDownTime = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbGateAutoCloseTimerMs = new System.Windows.Forms.TextBox();
            this.cbAutoCloseAfter = new System.Windows.Forms.CheckBox();
            this.tbName = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.tabPageEvents = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.tbGateOpenTimerMs = new System.Windows.Forms.TextBox();
            this.cbSetGateOpenState = new System.Windows.Forms.CheckBox();
            this.tbGateCloseTimerMs = new System.Windows.Forms.TextBox();
            this.cbSetGateCloseState = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbExitCameras = new System.Windows.Forms.ComboBox();
            this.cbOpenOnCameraB = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbEntranceCameras = new System.Windows.Forms.ComboBox();
            this.cbOpenOnCameraA = new System.Windows.Forms.CheckBox();
            this.lpPinCfgCloseGate = new LPPinConfigControl();
            this.lpPinCfgOpenGate = new LPPinConfigControl();
            this.lpPinCfgProtectionSensor = new LPPinConfigControl();
            this.lpPinCfgGateOpenIndicator = new LPPinConfigControl();
            this.lpPinCfgGateCloseIndicator = new LPPinConfigControl();
            this.lpPinCfgCloseOnSensorB = new LPPinConfigControl();
            this.lpPinCfgOpenOnSensorB = new LPPinConfigControl();
            this.lpPinCfgCloseOnSensorA = new LPPinConfigControl();
            this.lpPinCfgOpenOnSensorA = new LPPinConfigControl();
            this.panelBottom.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.tabConfigs.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tabPageEvents.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.btnSaveConfig);
            this.panelBottom.Controls.Add(this.btnExit);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 409);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(629, 37);
            this.panelBottom.TabIndex = 4;
            // 
            // btnSaveConfig
            // 
            this.btnSaveConfig.Location = new System.Drawing.Point(518, 4);
            this.btnSaveConfig.Name = "btnSaveConfig";
            this.btnSaveConfig.Size = new System.Drawing.Size(104, 30);
            this.btnSaveConfig.TabIndex = 6;
            this.btnSaveConfig.Text = "OK";
            this.btnSaveConfig.UseVisualStyleBackColor = true;
            this.btnSaveConfig.Click += new System.EventHandler(this.btnSaveConfig_Click);
            // 
            // btnExit
            // 
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.Location = new System.Drawing.Point(7, 4);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(104, 30);
            this.btnExit.TabIndex = 5;
            this.btnExit.Text = "Cancel";
            this.btnExit.UseVisualStyleBackColor = true;
            // 
            // panelTop
            // 
            this.panelTop.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panelTop.Controls.Add(this.label14);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Padding = new System.Windows.Forms.Padding(5);
            this.panelTop.Size = new System.Drawing.Size(629, 26);
            this.panelTop.TabIndex = 3;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label14.ForeColor = System.Drawing.SystemColors.Info;
            this.label14.Location = new System.Drawing.Point(3, 3);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(300, 20);
            this.label14.TabIndex = 0;
            this.label14.Text = "DorraDor Barrier Configuration";
            // 
            // tabConfigs
            // 
            this.tabConfigs.Controls.Add(this.tabPageGeneral);
            this.tabConfigs.Controls.Add(this.tabPageEvents);
            this.tabConfigs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabConfigs.Location = new System.Drawing.Point(0, 26);
            this.tabConfigs.Name = "tabConfigs";
            this.tabConfigs.SelectedIndex = 0;
            this.tabConfigs.Size = new System.Drawing.Size(629, 383);
            this.tabConfigs.TabIndex = 5;
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.cbStartAutomatically);
            this.tabPageGeneral.Controls.Add(this.tbSensorModule);
            this.tabPageGeneral.Controls.Add(this.tbSensorID);
            this.tabPageGeneral.Controls.Add(this.label2);
            this.tabPageGeneral.Controls.Add(this.label1);
            this.tabPageGeneral.Controls.Add(this.groupBox3);
            this.tabPageGeneral.Controls.Add(this.tbName);
            this.tabPageGeneral.Controls.Add(this.labelName);
            this.tabPageGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGeneral.Size = new System.Drawing.Size(621, 357);
            this.tabPageGeneral.TabIndex = 0;
            this.tabPageGeneral.Text = "General";
            this.tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // cbStartAutomatically
            // 
            this.cbStartAutomatically.AutoSize = true;
            this.cbStartAutomatically.Location = new System.Drawing.Point(8, 205);
            this.cbStartAutomatically.Name = "cbStartAutomatically";
            this.cbStartAutomatically.Size = new System.Drawing.Size(113, 17);
            this.cbStartAutomatically.TabIndex = 11;
            this.cbStartAutomatically.Text = "Start Automatically";
            this.cbStartAutomatically.UseVisualStyleBackColor = true;
            this.cbStartAutomatically.CheckedChanged += new System.EventHandler(this.cbStartAutomatically_CheckedChanged);
            // 
            // tbSensorModule
            // 
            this.tbSensorModule.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.tbSensorModule.Location = new System.Drawing.Point(99, 41);
            this.tbSensorModule.Name = "tbSensorModule";
            this.tbSensorModule.ReadOnly = true;
            this.tbSensorModule.Size = new System.Drawing.Size(202, 20);
            this.tbSensorModule.TabIndex = 10;
            // 
            // tbSensorID
            // 
            this.tbSensorID.Location = new System.Drawing.Point(412, 41);
            this.tbSensorID.Name = "tbSensorID";
            this.tbSensorID.Size = new System.Drawing.Size(203, 20);
            this.tbSensorID.TabIndex = 9;
            this.tbSensorID.TextChanged += new System.EventHandler(this.tbSensorID_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(312, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(94, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Sensor Device ID:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Sensor module:";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.tbLicensePLateColdDownTime);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.tbGateAutoCloseTimerMs);
            this.groupBox3.Controls.Add(this.cbAutoCloseAfter);
            this.groupBox3.Controls.Add(this.lpPinCfgCloseGate);
            this.groupBox3.Controls.Add(this.lpPinCfgOpenGate);
            this.groupBox3.Location = new System.Drawing.Point(8, 67);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(613, 132);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Barrier Control";
            // 
            // tbLicensePLateColdDownTime
            // 
            this.tbLicensePLateColdDownTime.Location = new System.Drawing.Point(239, 99);
            this.tbLicensePLateColdDownTime.Name = "tbLicensePLateColdDownTime";
            this.tbLicensePLateColdDownTime.Size = new System.Drawing.Size(100, 20);
            this.tbLicensePLateColdDownTime.TabIndex = 5;
            this.tbLicensePLateColdDownTime.TextChanged += new System.EventHandler(this.tbLicensePLateColdDownTime_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 102);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(217, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Do not react on repeated license plate (sec):";
            // 
            // tbGateAutoCloseTimerMs
            // 
            this.tbGateAutoCloseTimerMs.Location = new System.Drawing.Point(239, 71);
            this.tbGateAutoCloseTimerMs.Name = "tbGateAutoCloseTimerMs";
            this.tbGateAutoCloseTimerMs.Size = new System.Drawing.Size(100, 20);
            this.tbGateAutoCloseTimerMs.TabIndex = 3;
            this.tbGateAutoCloseTimerMs.TextChanged += new System.EventHandler(this.tbGateAutoCloseTimerMs_TextChanged);
            // 
            // cbAutoCloseAfter
            // 
            this.cbAutoCloseAfter.AutoSize = true;
            this.cbAutoCloseAfter.Location = new System.Drawing.Point(19, 73);
            this.cbAutoCloseAfter.Name = "cbAutoCloseAfter";
            this.cbAutoCloseAfter.Size = new System.Drawing.Size(199, 17);
            this.cbAutoCloseAfter.TabIndex = 2;
            this.cbAutoCloseAfter.Text = "Automatically Close Barrier after (ms):";
            this.cbAutoCloseAfter.UseVisualStyleBackColor = true;
            this.cbAutoCloseAfter.CheckedChanged += new System.EventHandler(this.cbAutoCloseAfter_CheckedChanged);
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(52, 14);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(563, 20);
            this.tbName.TabIndex = 1;
            this.tbName.TextChanged += new System.EventHandler(this.tbName_TextChanged);
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(8, 17);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(38, 13);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name:";
            // 
            // tabPageEvents
            // 
            this.tabPageEvents.Controls.Add(this.groupBox4);
            this.tabPageEvents.Controls.Add(this.groupBox2);
            this.tabPageEvents.Controls.Add(this.groupBox1);
            this.tabPageEvents.Location = new System.Drawing.Point(4, 22);
            this.tabPageEvents.Name = "tabPageEvents";
            this.tabPageEvents.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageEvents.Size = new System.Drawing.Size(621, 357);
            this.tabPageEvents.TabIndex = 1;
            this.tabPageEvents.Text = "Events";
            this.tabPageEvents.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.tbGateOpenTimerMs);
            this.groupBox4.Controls.Add(this.cbSetGateOpenState);
            this.groupBox4.Controls.Add(this.tbGateCloseTimerMs);
            this.groupBox4.Controls.Add(this.cbSetGateCloseState);
            this.groupBox4.Controls.Add(this.lpPinCfgProtectionSensor);
            this.groupBox4.Controls.Add(this.lpPinCfgGateOpenIndicator);
            this.groupBox4.Controls.Add(this.lpPinCfgGateCloseIndicator);
            this.groupBox4.Location = new System.Drawing.Point(6, 207);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(605, 144);
            this.groupBox4.TabIndex = 6;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Additional";
            // 
            // tbGateOpenTimerMs
            // 
            this.tbGateOpenTimerMs.Location = new System.Drawing.Point(194, 112);
            this.tbGateOpenTimerMs.Name = "tbGateOpenTimerMs";
            this.tbGateOpenTimerMs.Size = new System.Drawing.Size(100, 20);
            this.tbGateOpenTimerMs.TabIndex = 8;
            this.tbGateOpenTimerMs.TextChanged += new System.EventHandler(this.tbGateOpenTimerMs_TextChanged);
            // 
            // cbSetGateOpenState
            // 
            this.cbSetGateOpenState.AutoSize = true;
            this.cbSetGateOpenState.Location = new System.Drawing.Point(19, 114);
            this.cbSetGateOpenState.Name = "cbSetGateOpenState";
            this.cbSetGateOpenState.Size = new System.Drawing.Size(174, 17);
            this.cbSetGateOpenState.TabIndex = 7;
            this.cbSetGateOpenState.Text = "Set Gate Open State after (ms):";
            this.cbSetGateOpenState.UseVisualStyleBackColor = true;
            this.cbSetGateOpenState.CheckedChanged += new System.EventHandler(this.cbSetGateOpenState_CheckedChanged);
            // 
            // tbGateCloseTimerMs
            // 
            this.tbGateCloseTimerMs.Location = new System.Drawing.Point(194, 89);
            this.tbGateCloseTimerMs.Name = "tbGateCloseTimerMs";
            this.tbGateCloseTimerMs.Size = new System.Drawing.Size(100, 20);
            this.tbGateCloseTimerMs.TabIndex = 6;
            this.tbGateCloseTimerMs.TextChanged += new System.EventHandler(this.tbGateCloseTimerMs_TextChanged);
            // 
            // cbSetGateCloseState
            // 
            this.cbSetGateCloseState.AutoSize = true;
            this.cbSetGateCloseState.Location = new System.Drawing.Point(19, 91);
            this.cbSetGateCloseState.Name = "cbSetGateCloseState";
            this.cbSetGateCloseState.Size = new System.Drawing.Size(174, 17);
            this.cbSetGateCloseState.TabIndex = 5;
            this.cbSetGateCloseState.Text = "Set Gate Close State after (ms):";
            this.cbSetGateCloseState.UseVisualStyleBackColor = true;
            this.cbSetGateCloseState.CheckedChanged += new System.EventHandler(this.cbSetGateCloseState_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbExitCameras);
            this.groupBox2.Controls.Add(this.cbOpenOnCameraB);
            this.groupBox2.Controls.Add(this.lpPinCfgCloseOnSensorB);
            this.groupBox2.Controls.Add(this.lpPinCfgOpenOnSensorB);
            this.groupBox2.Location = new System.Drawing.Point(6, 103);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(605, 98);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Direction B (Exit)";
            // 
            // cbExitCameras
            // 
            this.cbExitCameras.FormattingEnabled = true;
            this.cbExitCameras.Location = new System.Drawing.Point(137, 20);
            this.cbExitCameras.Name = "cbExitCameras";
            this.cbExitCameras.Size = new System.Drawing.Size(272, 21);
            this.cbExitCameras.TabIndex = 9;
            this.cbExitCameras.SelectedIndexChanged += new System.EventHandler(this.cbExitCameras_SelectedIndexChanged);
            // 
            // cbOpenOnCameraB
            // 
            this.cbOpenOnCameraB.AutoSize = true;
            this.cbOpenOnCameraB.Location = new System.Drawing.Point(19, 24);
            this.cbOpenOnCameraB.Name = "cbOpenOnCameraB";
            this.cbOpenOnCameraB.Size = new System.Drawing.Size(111, 17);
            this.cbOpenOnCameraB.TabIndex = 8;
            this.cbOpenOnCameraB.Text = "Open On Camera:";
            this.cbOpenOnCameraB.UseVisualStyleBackColor = true;
            this.cbOpenOnCameraB.CheckedChanged += new System.EventHandler(this.cbOpenOnCameraB_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbEntranceCameras);
            this.groupBox1.Controls.Add(this.cbOpenOnCameraA);
            this.groupBox1.Controls.Add(this.lpPinCfgCloseOnSensorA);
            this.groupBox1.Controls.Add(this.lpPinCfgOpenOnSensorA);
            this.groupBox1.Location = new System.Drawing.Point(6, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(605, 91);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Direction A (Entrance)";
            // 
            // cbEntranceCameras
            // 
            this.cbEntranceCameras.FormattingEnabled = true;
            this.cbEntranceCameras.Location = new System.Drawing.Point(137, 15);
            this.cbEntranceCameras.Name = "cbEntranceCameras";
            this.cbEntranceCameras.Size = new System.Drawing.Size(272, 21);
            this.cbEntranceCameras.TabIndex = 4;
            this.cbEntranceCameras.SelectedIndexChanged += new System.EventHandler(this.cbEntranceCameras_SelectedIndexChanged);
            // 
            // cbOpenOnCameraA
            // 
            this.cbOpenOnCameraA.AutoSize = true;
            this.cbOpenOnCameraA.Location = new System.Drawing.Point(19, 19);
            this.cbOpenOnCameraA.Name = "cbOpenOnCameraA";
            this.cbOpenOnCameraA.Size = new System.Drawing.Size(111, 17);
            this.cbOpenOnCameraA.TabIndex = 3;
            this.cbOpenOnCameraA.Text = "Open On Camera:";
            this.cbOpenOnCameraA.UseVisualStyleBackColor = true;
            this.cbOpenOnCameraA.CheckedChanged += new System.EventHandler(this.cbOpenOnCameraA_CheckedChanged);
            // 
            // lpPinCfgCloseGate
            // 
            this.lpPinCfgCloseGate.Description = "";
            this.lpPinCfgCloseGate.Location = new System.Drawing.Point(19, 41);
            this.lpPinCfgCloseGate.LogicalName = "Close Gate";
            this.lpPinCfgCloseGate.Margin = new System.Windows.Forms.Padding(0);
            this.lpPinCfgCloseGate.Name = "lpPinCfgCloseGate";
            this.lpPinCfgCloseGate.Size = new System.Drawing.Size(558, 22);
            this.lpPinCfgCloseGate.TabIndex = 1;
            // 
            // lpPinCfgOpenGate
            // 
            this.lpPinCfgOpenGate.Description = "";
            this.lpPinCfgOpenGate.Location = new System.Drawing.Point(19, 19);
            this.lpPinCfgOpenGate.LogicalName = "Open Gate";
            this.lpPinCfgOpenGate.Margin = new System.Windows.Forms.Padding(0);
            this.lpPinCfgOpenGate.Name = "lpPinCfgOpenGate";
            this.lpPinCfgOpenGate.Size = new System.Drawing.Size(558, 22);
            this.lpPinCfgOpenGate.TabIndex = 0;
            // 
            // lpPinCfgProtectionSensor
            // 
            this.lpPinCfgProtectionSensor.Description = "Barrier will Open/Close only if Protection sensor will be in the same state as co" +
                "nfigured.";
            this.lpPinCfgProtectionSensor.Location = new System.Drawing.Point(19, 60);
            this.lpPinCfgProtectionSensor.LogicalName = "Protection Sensor";
            this.lpPinCfgProtectionSensor.Margin = new System.Windows.Forms.Padding(0);
            this.lpPinCfgProtectionSensor.Name = "lpPinCfgProtectionSensor";
            this.lpPinCfgProtectionSensor.Size = new System.Drawing.Size(558, 22);
            this.lpPinCfgProtectionSensor.TabIndex = 4;
            // 
            // lpPinCfgGateOpenIndicator
            // 
            this.lpPinCfgGateOpenIndicator.Description = "";
            this.lpPinCfgGateOpenIndicator.Location = new System.Drawing.Point(19, 38);
            this.lpPinCfgGateOpenIndicator.LogicalName = "Open Indicator";
            this.lpPinCfgGateOpenIndicator.Margin = new System.Windows.Forms.Padding(0);
            this.lpPinCfgGateOpenIndicator.Name = "lpPinCfgGateOpenIndicator";
            this.lpPinCfgGateOpenIndicator.Size = new System.Drawing.Size(558, 22);
            this.lpPinCfgGateOpenIndicator.TabIndex = 3;
            // 
            // lpPinCfgGateCloseIndicator
            // 
            this.lpPinCfgGateCloseIndicator.Description = "";
            this.lpPinCfgGateCloseIndicator.Location = new System.Drawing.Point(19, 16);
            this.lpPinCfgGateCloseIndicator.LogicalName = "Close Indicator";
            this.lpPinCfgGateCloseIndicator.Margin = new System.Windows.Forms.Padding(0);
            this.lpPinCfgGateCloseIndicator.Name = "lpPinCfgGateCloseIndicator";
            this.lpPinCfgGateCloseIndicator.Size = new System.Drawing.Size(558, 22);
            this.lpPinCfgGateCloseIndicator.TabIndex = 2;
            // 
            // lpPinCfgCloseOnSensorB
            // 
            this.lpPinCfgCloseOnSensorB.Description = "";
            this.lpPinCfgCloseOnSensorB.Location = new System.Drawing.Point(19, 66);
            this.lpPinCfgCloseOnSensorB.LogicalName = "Close On Sensor";
            this.lpPinCfgCloseOnSensorB.Margin = new System.Windows.Forms.Padding(0);
            this.lpPinCfgCloseOnSensorB.Name = "lpPinCfgCloseOnSensorB";
            this.lpPinCfgCloseOnSensorB.Size = new System.Drawing.Size(558, 22);
            this.lpPinCfgCloseOnSensorB.TabIndex = 1;
            // 
            // lpPinCfgOpenOnSensorB
            // 
            this.lpPinCfgOpenOnSensorB.Description = "";
            this.lpPinCfgOpenOnSensorB.Location = new System.Drawing.Point(19, 44);
            this.lpPinCfgOpenOnSensorB.LogicalName = "Open On Sensor";
            this.lpPinCfgOpenOnSensorB.Margin = new System.Windows.Forms.Padding(0);
            this.lpPinCfgOpenOnSensorB.Name = "lpPinCfgOpenOnSensorB";
            this.lpPinCfgOpenOnSensorB.Size = new System.Drawing.Size(558, 22);
            this.lpPinCfgOpenOnSensorB.TabIndex = 0;
            // 
            // lpPinCfgCloseOnSensorA
            // 
            this.lpPinCfgCloseOnSensorA.Description = "";
            this.lpPinCfgCloseOnSensorA.Location = new System.Drawing.Point(19, 61);
            this.lpPinCfgCloseOnSensorA.LogicalName = "Close On Sensor";
            this.lpPinCfgCloseOnSensorA.Margin = new System.Windows.Forms.Padding(0);
            this.lpPinCfgCloseOnSensorA.Name = "lpPinCfgCloseOnSensorA";
            this.lpPinCfgCloseOnSensorA.Size = new System.Drawing.Size(558, 22);
            this.lpPinCfgCloseOnSensorA.TabIndex = 1;
            // 
            // lpPinCfgOpenOnSensorA
            // 
            this.lpPinCfgOpenOnSensorA.Description = "";
            this.lpPinCfgOpenOnSensorA.Location = new System.Drawing.Point(19, 39);
            this.lpPinCfgOpenOnSensorA.LogicalName = "Open On Sensor";
            this.lpPinCfgOpenOnSensorA.Margin = new System.Windows.Forms.Padding(0);
            this.lpPinCfgOpenOnSensorA.Name = "lpPinCfgOpenOnSensorA";
            this.lpPinCfgOpenOnSensorA.Size = new System.Drawing.Size(558, 22);
            this.lpPinCfgOpenOnSensorA.TabIndex = 0;
            // 
            // LPConfigrationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(629, 446);
            this.Controls.Add(this.tabConfigs);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "LPConfigrationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DorraDor Barrier Configuration";
            this.panelBottom.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.tabConfigs.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageGeneral.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tabPageEvents.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
