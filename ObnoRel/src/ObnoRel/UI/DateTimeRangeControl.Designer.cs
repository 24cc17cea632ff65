namespace ObnoRel.UI
{
    partial class DateTimeRangeControl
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
            this.labelTimePeriod = new System.Windows.Forms.Label();
            this.cmbTimePeriod = new System.Windows.Forms.ComboBox();
            this.labelFrom = new System.Windows.Forms.Label();
            this.dtpFrom = new System.Windows.Forms.DateTimePicker();
            this.labelTo = new System.Windows.Forms.Label();
            this.dtpTo = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            // 
            // labelTimePeriod
            // 
            this.labelTimePeriod.Location = new System.Drawing.Point(0, 6);
            this.labelTimePeriod.Name = "labelTimePeriod";
            this.labelTimePeriod.Size = new System.Drawing.Size(80, 20);
            this.labelTimePeriod.Text = "Time period:";
            // 
            // cmbTimePeriod
            // 
            this.cmbTimePeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTimePeriod.Items.AddRange(new object[] {
            "All time",
            "Today",
            "Yesterday",
            "This week",
            "Last week",
            "This month",
            "Last month",
            "Custom"});
            this.cmbTimePeriod.Location = new System.Drawing.Point(84, 3);
            this.cmbTimePeriod.Name = "cmbTimePeriod";
            this.cmbTimePeriod.Size = new System.Drawing.Size(180, 21);
            this.cmbTimePeriod.TabIndex = 0;
            this.cmbTimePeriod.SelectedIndexChanged += new System.EventHandler(this.cmbTimePeriod_SelectedIndexChanged);
            // 
            // labelFrom
            // 
            this.labelFrom.Location = new System.Drawing.Point(0, 32);
            this.labelFrom.Name = "labelFrom";
            this.labelFrom.Size = new System.Drawing.Size(80, 20);
            this.labelFrom.Text = "From:";
            // 
            // dtpFrom
            // 
            this.dtpFrom.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dtpFrom.Enabled = false;
            this.dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpFrom.Location = new System.Drawing.Point(84, 29);
            this.dtpFrom.Name = "dtpFrom";
            this.dtpFrom.Size = new System.Drawing.Size(180, 20);
            this.dtpFrom.TabIndex = 1;
            // 
            // labelTo
            // 
            this.labelTo.Location = new System.Drawing.Point(0, 58);
            this.labelTo.Name = "labelTo";
            this.labelTo.Size = new System.Drawing.Size(80, 20);
            this.labelTo.Text = "To:";
            // 
            // dtpTo
            // 
            this.dtpTo.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dtpTo.Enabled = false;
            this.dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpTo.Location = new System.Drawing.Point(84, 55);
            this.dtpTo.Name = "dtpTo";
            this.dtpTo.Size = new System.Drawing.Size(180, 20);
            this.dtpTo.TabIndex = 2;
            // 
            // DateTimeRangeControl
            // 
            this.Controls.Add(this.labelTimePeriod);
            this.Controls.Add(this.cmbTimePeriod);
            this.Controls.Add(this.labelFrom);
            this.Controls.Add(this.dtpFrom);
            this.Controls.Add(this.labelTo);
            this.Controls.Add(this.dtpTo);
            this.Name = "DateTimeRangeControl";
            this.Size = new System.Drawing.Size(268, 78);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label labelTimePeriod;
        private System.Windows.Forms.ComboBox cmbTimePeriod;
        private System.Windows.Forms.Label labelFrom;
        private System.Windows.Forms.DateTimePicker dtpFrom;
        private System.Windows.Forms.Label labelTo;
        private System.Windows.Forms.DateTimePicker dtpTo;
    }
}
