using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CameraIO
{
    /// <summary>
    /// The output pins of the camera I/O plug-in: one row a pin, with the URL called to set it
    /// active and the one to set it inactive (credentials may go in the URL, http://user:pass@host/...).
    /// OK writes the rows into the plug-in's list, which the plug-in then saves.
    /// </summary>
    public class FormConfig : Form
    {
        List<PinInfo> mPins;

        public FormConfig(List<PinInfo> pins)
        {
            mPins = pins;
            InitializeComponent();
            foreach (PinInfo pin in pins)
            {
                gridPins.Rows.Add(pin.PinNum, pin.URLSetActive, pin.URLSetInactive);
            }
        }

        /// <summary>
        /// A row whose pin number is not a number is left out.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            gridPins.EndEdit();
            mPins.Clear();
            foreach (DataGridViewRow row in gridPins.Rows)
            {
                int pinNum;
                if (!row.IsNewRow && int.TryParse(Convert.ToString(row.Cells[0].Value), out pinNum))
                {
                    PinInfo pin = new PinInfo();
                    pin.PinNum = pinNum;
                    pin.URLSetActive = Convert.ToString(row.Cells[1].Value);
                    pin.URLSetInactive = Convert.ToString(row.Cells[2].Value);
                    mPins.Add(pin);
                }
            }
        }

        #region Windows Form Designer generated code

        private DataGridView gridPins;
        private Button btnOK;
        private Button btnCancel;

        private void InitializeComponent()
        {
            this.gridPins = new System.Windows.Forms.DataGridView();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridPins)).BeginInit();
            this.SuspendLayout();
            // 
            // gridPins
            // 
            this.gridPins.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridPins.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gridPins.Columns.Add("PinNum", "Pin");
            this.gridPins.Columns.Add("URLSetActive", "URL to set active");
            this.gridPins.Columns.Add("URLSetInactive", "URL to set inactive");
            this.gridPins.Location = new System.Drawing.Point(12, 12);
            this.gridPins.Name = "gridPins";
            this.gridPins.Size = new System.Drawing.Size(560, 200);
            this.gridPins.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(416, 222);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(497, 222);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // FormConfig
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(584, 257);
            this.Controls.Add(this.gridPins);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Name = "FormConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "IP Camera I/O events";
            ((System.ComponentModel.ISupportInitialize)(this.gridPins)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
