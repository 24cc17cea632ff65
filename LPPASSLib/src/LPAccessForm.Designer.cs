namespace LPPASSLib
{
    partial class LPAccessForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lpAccessEditControl = new LPPASSLib.LPAccessEditControl();
            this.SuspendLayout();
            // 
            // lpAccessEditControl
            // 
            this.lpAccessEditControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lpAccessEditControl.Location = new System.Drawing.Point(0, 0);
            this.lpAccessEditControl.Name = "lpAccessEditControl";
            this.lpAccessEditControl.Size = new System.Drawing.Size(757, 645);
            this.lpAccessEditControl.TabIndex = 0;
            // 
            // LPAccessForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(757, 645);
            this.Controls.Add(this.lpAccessEditControl);
            this.Icon = global::LPPASSLib.Properties.Resources.LPPass;
            this.Name = "LPAccessForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Access Table";
            this.ResumeLayout(false);

        }

        #endregion

        private LPPASSLib.LPAccessEditControl lpAccessEditControl;
    }
}
