namespace EvdeVel
{
    partial class SCViewControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnConfig = new System.Windows.Forms.Button();
            this.panelToolboxSeparator1 = new System.Windows.Forms.Panel();
            this.btnLogin = new System.Windows.Forms.Button();
            this.panelControls = new System.Windows.Forms.Panel();
            this.btnExport = new System.Windows.Forms.Button();
            this.dateTimeRangeControl1 = new ObnoRel.UI.DateTimeRangeControl();
            this.cbShowImage = new System.Windows.Forms.CheckBox();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.openFileDialogExport = new System.Windows.Forms.OpenFileDialog();
            this.colNumber = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colComments = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colCountry = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDuration = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAllowEntrance = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colAllowExit = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colDateTimeArrived = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAllow = new System.Windows.Forms.DataGridViewButtonColumn();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panelControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1053, 38);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnConfig);
            this.panel2.Controls.Add(this.panelToolboxSeparator1);
            this.panel2.Controls.Add(this.btnLogin);
            this.panel2.Location = new System.Drawing.Point(9, 8);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(441, 26);
            this.panel2.TabIndex = 1;
            // 
            // btnConfig
            // 
            this.btnConfig.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnConfig.Location = new System.Drawing.Point(168, 0);
            this.btnConfig.Name = "btnConfig";
            this.btnConfig.Size = new System.Drawing.Size(160, 26);
            this.btnConfig.TabIndex = 4;
            this.btnConfig.Text = "Settings";
            this.btnConfig.UseVisualStyleBackColor = true;
            this.btnConfig.Click += new System.EventHandler(this.btnConfig_Click);
            // 
            // panelToolboxSeparator1
            // 
            this.panelToolboxSeparator1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelToolboxSeparator1.Location = new System.Drawing.Point(160, 0);
            this.panelToolboxSeparator1.Name = "panelToolboxSeparator1";
            this.panelToolboxSeparator1.Size = new System.Drawing.Size(8, 26);
            this.panelToolboxSeparator1.TabIndex = 3;
            // 
            // btnLogin
            // 
            this.btnLogin.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnLogin.Location = new System.Drawing.Point(0, 0);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(160, 26);
            this.btnLogin.TabIndex = 2;
            this.btnLogin.Text = "Login to Data Server";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // panelControls
            // 
            this.panelControls.Controls.Add(this.btnExport);
            this.panelControls.Controls.Add(this.dateTimeRangeControl1);
            this.panelControls.Controls.Add(this.cbShowImage);
            this.panelControls.Controls.Add(this.btnRefresh);
            this.panelControls.Controls.Add(this.btnDelete);
            this.panelControls.Controls.Add(this.btnAdd);
            this.panelControls.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControls.Location = new System.Drawing.Point(0, 38);
            this.panelControls.Name = "panelControls";
            this.panelControls.Size = new System.Drawing.Size(1053, 91);
            this.panelControls.TabIndex = 1;
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(627, 44);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(112, 35);
            this.btnExport.TabIndex = 57;
            this.btnExport.Text = "Send Export ";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // dateTimeRangeControl1
            // 
            this.dateTimeRangeControl1.Location = new System.Drawing.Point(177, 6);
            this.dateTimeRangeControl1.Name = "dateTimeRangeControl1";
            this.dateTimeRangeControl1.Size = new System.Drawing.Size(268, 78);
            this.dateTimeRangeControl1.TabIndex = 56;
            // 
            // cbShowImage
            // 
            this.cbShowImage.AutoSize = true;
            this.cbShowImage.Checked = true;
            this.cbShowImage.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbShowImage.Dock = System.Windows.Forms.DockStyle.Right;
            this.cbShowImage.Location = new System.Drawing.Point(968, 0);
            this.cbShowImage.Name = "cbShowImage";
            this.cbShowImage.Size = new System.Drawing.Size(85, 91);
            this.cbShowImage.TabIndex = 3;
            this.cbShowImage.Text = "Show Image";
            this.cbShowImage.UseVisualStyleBackColor = true;
            this.cbShowImage.CheckedChanged += new System.EventHandler(this.cbShowImage_CheckedChanged);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(451, 44);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(78, 35);
            this.btnRefresh.TabIndex = 2;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(93, 44);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(78, 35);
            this.btnDelete.TabIndex = 1;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(9, 44);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(78, 35);
            this.btnAdd.TabIndex = 0;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 129);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.dataGridView1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.pictureBox1);
            this.splitContainer1.Size = new System.Drawing.Size(1053, 409);
            this.splitContainer1.SplitterDistance = 748;
            this.splitContainer1.TabIndex = 5;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colNumber,
            this.colComments,
            this.colCountry,
            this.colDuration,
            this.colAllowEntrance,
            this.colAllowExit,
            this.colDateTimeArrived,
            this.colAllow});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.HotTrack;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(748, 409);
            this.dataGridView1.TabIndex = 5;
            this.dataGridView1.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridView1_CellBeginEdit);
            this.dataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellClick_1);
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(301, 240);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.SizeChanged += new System.EventHandler(this.pictureBox1_SizeChanged);
            // 
            // openFileDialogExport
            // 
            this.openFileDialogExport.CheckFileExists = false;
            this.openFileDialogExport.Filter = "CSV files|*.csv|All files|*.*";
            // 
            // colNumber
            // 
            this.colNumber.HeaderText = "Number";
            this.colNumber.Name = "colNumber";
            this.colNumber.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colNumber.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // colComments
            // 
            this.colComments.HeaderText = "Company";
            this.colComments.Name = "colComments";
            this.colComments.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colComments.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colComments.Width = 180;
            // 
            // colCountry
            // 
            this.colCountry.HeaderText = "Country";
            this.colCountry.Name = "colCountry";
            this.colCountry.Width = 80;
            // 
            // colDuration
            // 
            this.colDuration.HeaderText = "Duration (minutes)";
            this.colDuration.Name = "colDuration";
            this.colDuration.Width = 80;
            // 
            // colAllowEntrance
            // 
            this.colAllowEntrance.HeaderText = "Entrance";
            this.colAllowEntrance.Name = "colAllowEntrance";
            this.colAllowEntrance.TrueValue = true;
            this.colAllowEntrance.FalseValue = false;
            this.colAllowEntrance.Width = 60;
            // 
            // colAllowExit
            // 
            this.colAllowExit.HeaderText = "Exit";
            this.colAllowExit.Name = "colAllowExit";
            this.colAllowExit.TrueValue = true;
            this.colAllowExit.FalseValue = false;
            this.colAllowExit.Width = 60;
            // 
            // colDateTimeArrived
            // 
            this.colDateTimeArrived.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colDateTimeArrived.HeaderText = "Date/Time Arrived";
            this.colDateTimeArrived.MinimumWidth = 150;
            this.colDateTimeArrived.Name = "colDateTimeArrived";
            this.colDateTimeArrived.ReadOnly = true;
            // 
            // colAllow
            // 
            this.colAllow.HeaderText = "Allow";
            this.colAllow.MinimumWidth = 60;
            this.colAllow.Name = "colAllow";
            this.colAllow.Text = "Allow";
            this.colAllow.Width = 60;
            // 
            // SCViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panelControls);
            this.Controls.Add(this.panel1);
            this.Name = "SCViewControl";
            this.Size = new System.Drawing.Size(1053, 538);
            this.Load += new System.EventHandler(this.SCViewControl_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panelControls.ResumeLayout(false);
            this.panelControls.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.Button btnConfig;
        private System.Windows.Forms.Panel panelToolboxSeparator1;
        private System.Windows.Forms.Panel panelControls;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.CheckBox cbShowImage;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private ObnoRel.UI.DateTimeRangeControl dateTimeRangeControl1;
        private System.Windows.Forms.OpenFileDialog openFileDialogExport;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.DataGridViewComboBoxColumn colNumber;
        private System.Windows.Forms.DataGridViewComboBoxColumn colComments;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCountry;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDuration;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colAllowEntrance;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colAllowExit;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDateTimeArrived;
        private System.Windows.Forms.DataGridViewButtonColumn colAllow;
    }
}
