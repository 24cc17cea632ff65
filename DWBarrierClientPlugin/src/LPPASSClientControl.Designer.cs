namespace DWBarrierClientPlugin
{
    partial class LPPASSClientControl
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.butManageAccessTable = new System.Windows.Forms.Button();
            this.cbShowOnlyBarrierRecs = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbShowOnlyBarrierRecs);
            this.groupBox1.Controls.Add(this.butManageAccessTable);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(6, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(5, 0, 5, 5);
            this.groupBox1.Size = new System.Drawing.Size(473, 86);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // butManageAccessTable
            // 
            this.butManageAccessTable.Dock = System.Windows.Forms.DockStyle.Right;
            this.butManageAccessTable.Image = global::DWBarrierClientPlugin.Properties.Resources.LPPass_old;
            this.butManageAccessTable.Location = new System.Drawing.Point(353, 13);
            this.butManageAccessTable.Name = "butManageAccessTable";
            this.butManageAccessTable.Size = new System.Drawing.Size(115, 68);
            this.butManageAccessTable.TabIndex = 1;
            this.butManageAccessTable.Text = "Access Table ...";
            this.butManageAccessTable.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.butManageAccessTable.UseVisualStyleBackColor = true;
            this.butManageAccessTable.Click += new System.EventHandler(this.butManageAccessTable_Click);
            // 
            // cbShowOnlyBarrierRecs
            // 
            this.cbShowOnlyBarrierRecs.AutoSize = true;
            this.cbShowOnlyBarrierRecs.Location = new System.Drawing.Point(8, 16);
            this.cbShowOnlyBarrierRecs.Name = "cbShowOnlyBarrierRecs";
            this.cbShowOnlyBarrierRecs.Size = new System.Drawing.Size(153, 17);
            this.cbShowOnlyBarrierRecs.TabIndex = 2;
            this.cbShowOnlyBarrierRecs.Text = "Show Only Barrier Records";
            this.cbShowOnlyBarrierRecs.UseVisualStyleBackColor = true;
            this.cbShowOnlyBarrierRecs.CheckedChanged += new System.EventHandler(this.cbShowOnlyBarrierRecs_CheckedChanged);
            // 
            // LPPASSClientControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "LPPASSClientControl";
            this.Padding = new System.Windows.Forms.Padding(6);
            this.Size = new System.Drawing.Size(485, 98);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button butManageAccessTable;
        private System.Windows.Forms.CheckBox cbShowOnlyBarrierRecs;
    }
}
