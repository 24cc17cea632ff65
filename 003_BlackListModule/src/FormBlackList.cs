using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace BlackListModule
{
    /// <summary>
    /// Edits the module's black list in place (the checker uses the edits at once) and saves it to
    /// the module's list file, one CSV row an entry.
    /// </summary>
    public partial class FormBlackList : Form
    {
        BlackListControl owner;
        SafeBindingList<BlackListItem> blackList;

        public FormBlackList(BlackListControl owner)
        {
            InitializeComponent();
            this.owner = owner;
        }

        public void SetBlackList(SafeBindingList<BlackListItem> list)
        {
            blackList = list;
            dgvBlackList.DataSource = list;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            dgvBlackList.EndEdit();
            List<string> lines = new List<string>();
            foreach (BlackListItem item in blackList)
            {
                lines.Add(item.ToCsvRowString());
            }
            try
            {
                File.WriteAllLines(owner.config.BlackListFileName, lines);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Cannot save the black list to " + owner.config.BlackListFileName + ". " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
