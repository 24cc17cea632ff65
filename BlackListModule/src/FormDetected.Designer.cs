namespace BlackListModule
{
    partial class FormDetected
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
            this.dgvDetected = new System.Windows.Forms.DataGridView();
            this.colDateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPlateNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCameraName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colComments = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDetected)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvDetected
            // 
            this.dgvDetected.AllowUserToAddRows = false;
            this.dgvDetected.AllowUserToDeleteRows = false;
            this.dgvDetected.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvDetected.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDateTime,
            this.colPlateNumber,
            this.colCameraName,
            this.colComments});
            this.dgvDetected.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvDetected.Location = new System.Drawing.Point(0, 0);
            this.dgvDetected.Name = "dgvDetected";
            this.dgvDetected.ReadOnly = true;
            this.dgvDetected.Size = new System.Drawing.Size(584, 321);
            this.dgvDetected.TabIndex = 0;
            // 
            // colDateTime
            // 
            this.colDateTime.HeaderText = "Date/Time";
            this.colDateTime.Name = "colDateTime";
            // 
            // colPlateNumber
            // 
            this.colPlateNumber.HeaderText = "Plate number";
            this.colPlateNumber.Name = "colPlateNumber";
            // 
            // colCameraName
            // 
            this.colCameraName.HeaderText = "Camera";
            this.colCameraName.Name = "colCameraName";
            // 
            // colComments
            // 
            this.colComments.FillWeight = 150F;
            this.colComments.HeaderText = "Comments";
            this.colComments.Name = "colComments";
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btnClose);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 321);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(584, 40);
            this.panelButtons.TabIndex = 1;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(497, 9);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // FormDetected
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(584, 361);
            this.Controls.Add(this.dgvDetected);
            this.Controls.Add(this.panelButtons);
            this.Name = "FormDetected";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Detected black-listed plates";
            ((System.ComponentModel.ISupportInitialize)(this.dgvDetected)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.DataGridView dgvDetected;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDateTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPlateNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCameraName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colComments;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button btnClose;
    }
}
