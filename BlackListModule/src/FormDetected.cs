/*
 * Fills a read-only grid with the journal records the data server returns for a fixed comment
 * condition.
 */
using System;
using System.Windows.Forms;
using ObnoRel;

namespace BlackListModule
{
    /// <summary>
    /// The journal records this module has tagged "[BL]", read from the data server.
    /// </summary>
    public partial class FormDetected : Form
    {
        public FormDetected()
        {
            InitializeComponent();
        }

        public void SetInfo(DataServerClient client)
        {
            // Clearing first keeps repeated calls from duplicating rows.
            dgvDetected.Rows.Clear();
            try
            {
                // An error from this read leaves the grid empty and is shown to the user.
                LicensePlateCollection records = client.GetRecords(new LicensePlateFilter(), true, "AND $$MAIN_FILTER$$ AND Comments LIKE '[BL]%'");
                foreach (LicensePlate lp in records)
                {
                    dgvDetected.Rows.Add(lp.RegDateTime, lp.LicensePlateNumber, lp.CameraName, lp.Comments);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Cannot read the detected plates. " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
