/*
 * Loads the shared black list into an editable grid. On Save, it rebuilds that same list from the
 * grid's rows and writes one CSV row per entry, overwriting the file named in the owner's
 * configuration. SetBlackList must be called before Save, because Save clears and refills the list
 * it was given.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace BlackListModule
{
    /// <summary>
    /// Edits the module's black list: Save puts the rows in the list the checker uses and writes
    /// them to the module's list file, one CSV row an entry. Rows without a plate number are left out.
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
            // Only the reference is kept, so Save changes the caller's list in place rather than a
            // copy.
            blackList = list;
            foreach (BlackListItem item in list)
            {
                dgvBlackList.Rows.Add(item.PlateNumber, item.Comments, item.Level);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Commits the cell still being edited, so its value is read below.
            dgvBlackList.EndEdit();
            List<BlackListItem> items = new List<BlackListItem>();
            List<string> lines = new List<string>();
            foreach (DataGridViewRow row in dgvBlackList.Rows)
            {
                BlackListItem item = new BlackListItem();
                item.PlateNumber = Convert.ToString(row.Cells[colPlateNumber.Index].Value).Trim();
                item.Comments = Convert.ToString(row.Cells[colComments.Index].Value);
                // An empty level cell holds null, which Convert.ToInt32 turns into 0.
                item.Level = Convert.ToInt32(row.Cells[colLevel.Index].Value);
                // The grid's blank new-row placeholder and rows whose trimmed plate is empty are
                // dropped; for example, a plate of "  " trims to "" and is skipped.
                if (!row.IsNewRow && item.PlateNumber.Length > 0)
                {
                    items.Add(item);
                    lines.Add(item.ToCsvRowString());
                }
            }
            // The list is refilled before the file is written, so a failed write still leaves the
            // new entries in use until restart.
            blackList.Clear();
            foreach (BlackListItem item in items)
            {
                blackList.Add(item);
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
