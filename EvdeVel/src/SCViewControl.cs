/*
 * Shows and edits timed vehicle access records held on a data server in a grid, with a photo of
 * the matching plate read beside it. On load it logs in, then Populate fetches the records for the
 * chosen date range, fills the combo box suggestions from the full history, and looks up, for each
 * record, a plate read whose comments contain "[LPP]" to show as the arrival. Ending a cell edit
 * writes the row back as a create or an update. The row's Tag holds its AccessRecord and the
 * arrival cell's Tag holds its LicensePlate, and these tags decide what can be edited, deleted,
 * exported or shown as an image. A local settings file under the user profile is loaded at
 * construction and supplies the mail settings for the CSV export.
 */
using DWBarrierMilestone;
using DWLPRClient;
using ObnoRel;
using ObnoRel.UI;
using LPPASSLib;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using VideoOS.Platform.Client;

namespace EvdeVel
{
    public partial class SCViewControl : ViewItemUserControl
    {
        /// <summary>
        /// Data server connection settings, loaded in SCViewControl_Load and handed to every login
        /// form.
        /// </summary>
        private DWLPRClient.Configuration clientConfig;
        /// <summary>
        /// Created in SCViewControl_Load; every server call (Populate, edits, delete, Allow, image
        /// fetch) goes through it, so none of them can run before Load.
        /// </summary>
        private DataServerClient client;

        /// <summary>
        /// Distinct plate numbers and driver names from the whole history, rebuilt by
        /// GetHistoryValues on each Populate and copied into the two combo box columns.
        /// </summary>
        private List<string> listNumbers = new List<string>();
        private List<string> listDrivers = new List<string>();
        /// <summary>
        /// Local settings kept in EvdeVel.xml; FormConfiguration edits this instance in place and
        /// btnExport_Click reads its mail address and SMTP settings.
        /// </summary>
        private Configuration config = new Configuration();

        /// <summary>
        /// Folder and full path of EvdeVel.xml, set in the constructor before LoadConfig reads
        /// them.
        /// </summary>
        private string configFilePath;
        private string configFileName;

        public SCViewControl()
        {
            // Inserted at index 3, after Number, Company and Country, so the date column sits just
            // before Duration; the name "colDateTime" is the key Populate, CellEndEdit and the
            // export use to reach it.
            InitializeComponent();
            VideoOS.Platform.ClientControl.Instance.RegisterUIControlForAutoTheming(this);

            VideoOS.Platform.EnvironmentManager.Instance.Mode = VideoOS.Platform.Mode.RemoteClient;

			CalendarColumn colDateTimeVeh = new CalendarColumn();
			colDateTimeVeh.HeaderText = "Date";
			colDateTimeVeh.Width = 150;
			colDateTimeVeh.Name = "colDateTime";
			colDateTimeVeh.SortMode = DataGridViewColumnSortMode.Automatic;
			dataGridView1.Columns.Insert(3, colDateTimeVeh);
			// Reset runs here so that Populate, which reads DateTimeFrom and DateTimeTo, has a
			// range before the first load.
			dateTimeRangeControl1.Reset();

			AdjustCulture();

			// A failure to create the folder is only reported; loading the settings still goes
			// ahead with the same path.
			configFilePath = Environment.GetEnvironmentVariable("USERPROFILE") + "\\DorraDor";
            if (!Directory.Exists(configFilePath))
            {
                try
                {
                    Directory.CreateDirectory(configFilePath);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Cannot create disrecory " + configFilePath + ". " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            configFileName = configFilePath + "\\EvdeVel.xml";
            LoadConfig();
        }

        #region Config

        /// <summary>
        /// Reads EvdeVel.xml into config. A missing file is created with default settings, and a
        /// file that fails to deserialize is deleted and replaced with defaults, so config is never
        /// left null.
        /// </summary>
        private void LoadConfig()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Configuration));
            if (!File.Exists(configFileName))
            {
                config = new Configuration();

                FileStream fs = File.OpenWrite(configFileName);
                serializer.Serialize(fs, config);
                fs.Close();
            }
            else
            {
                FileStream fs = File.OpenRead(configFileName);
                try
                {
                    config = (Configuration)serializer.Deserialize(fs);
                    fs.Close();
                }
                catch (Exception)
                {
                    fs.Close();
                    // Deleting first matters because File.OpenWrite does not truncate; writing the
                    // shorter default XML over the old bytes would leave trailing garbage.
                    File.Delete(configFileName);

                    config = new Configuration();

                    fs = File.OpenWrite(configFileName);
                    serializer.Serialize(fs, config);
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// Keeps the previous file as EvdeVel.xml.bak (overwritten each time), then deletes and
        /// rewrites the file so that no bytes of a longer old version remain after the new XML. Any
        /// failure is ignored and the settings are kept only in memory.
        /// </summary>
        private void SaveConfig()
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Configuration));
                File.Copy(configFileName, configFileName + ".bak", true);
                File.Delete(configFileName);
                FileStream fs = File.OpenWrite(configFileName);
                serializer.Serialize(fs, config);
                fs.Close();
            }
            catch (Exception)
            {
            }
        }

        #endregion

        private void AdjustCulture()
        {
			// The text is looked up in the current UI culture's resources under
			// "EvdeVel.Language".
			System.Resources.ResourceManager rm = new System.Resources.ResourceManager("EvdeVel.Language", typeof(SCViewControl).Assembly);
			System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CurrentUICulture;

			btnLogin.Text = rm.GetString("SCViewControl_btnLogin", ci);
			btnConfig.Text = rm.GetString("SCViewControl_btnConfig", ci);
        }

        /// <summary>
        /// Passes a control reported by a child to the platform so it follows the client's theme.
        /// </summary>
        private void clientControl1_RegisterUIControlForAutoTheming(object sender, Control ctrl)
        {
            VideoOS.Platform.ClientControl.Instance.RegisterUIControlForAutoTheming(ctrl);
        }

        private void SCViewControl_Load(object sender, EventArgs e)
        {
            // The login is tried silently first; the dialog appears only when that fails, and the
            // connection settings are saved only when the user confirms it with OK.
            clientConfig = DWLPRClient.Configuration.LoadConfig(System.Globalization.CultureInfo.CurrentUICulture);
            client = new DataServerClient();

            FormLogin frmLogin = new FormLogin(clientConfig, client);
            frmLogin.RegisterUIControlForAutoTheming+=new DWLPRClient.RegisterUIControlForAutoThemingHandler(frmLogin_RegisterUIControlForAutoTheming);
            VideoOS.Platform.ClientControl.Instance.RegisterUIControlForAutoTheming(frmLogin);
            if (!frmLogin.AutoLogin())
            {
                if (frmLogin.ShowDialog() == DialogResult.OK)
                {
                    clientConfig.SaveConfig();
                }
            }

            // These two handlers are attached here rather than in the designer; together they let
            // the user type free text into the combo box cells.
            dataGridView1.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(dataGridView1_EditingControlShowing);
            dataGridView1.CellValidating+=new DataGridViewCellValidatingEventHandler(dataGridView1_CellValidating);

            ((DataGridViewButtonColumn)dataGridView1.Columns["colAllow"]).FlatStyle = FlatStyle.Flat;
            ((DataGridViewButtonColumn)dataGridView1.Columns["colAllow"]).DefaultCellStyle.ForeColor = Color.White;
            ((DataGridViewButtonColumn)dataGridView1.Columns["colAllow"]).DefaultCellStyle.BackColor = dataGridView1.BackgroundColor;

            // The second call applies the checkbox's initial state to the image panel; the null
            // arguments are fine because that handler ignores them.
            Populate();
            cbShowImage_CheckedChanged(null, null);
        }

        /// <summary>
        /// A typed value is added to its combo column's Items before it is stored, because a combo
        /// box cell whose value is not in Items raises DataError. The column is matched by
        /// DisplayIndex against the edited ColumnIndex, which only holds while the Number and
        /// Company columns stay in front of the inserted date column.
        /// </summary>
        private void dataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridViewComboBoxColumn combo = (DataGridViewComboBoxColumn)dataGridView1.Columns["colNumber"];
            if (e.ColumnIndex == combo.DisplayIndex)
            {
                if (!combo.Items.Contains(e.FormattedValue))
                    combo.Items.Add(e.FormattedValue);

                dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = e.FormattedValue;
            }

            combo = (DataGridViewComboBoxColumn)dataGridView1.Columns["colComments"];
            if (e.ColumnIndex == combo.DisplayIndex)
            {
                if (!combo.Items.Contains(e.FormattedValue))
                    combo.Items.Add(e.FormattedValue);

                dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = e.FormattedValue;
            }
        }

        /// <summary>
        /// The grid's editor for a combo box cell is a ComboBox limited to its list; switching it
        /// to DropDown lets the user type a new plate or company, which CellValidating then
        /// accepts.
        /// </summary>
        private void dataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            ComboBox combo = e.Control as ComboBox;
            if (combo != null)
            {
                if (combo.DropDownStyle != ComboBoxStyle.DropDown)
                {
                    combo.DropDownStyle = ComboBoxStyle.DropDown;
                    combo.FlatStyle = FlatStyle.Flat;
                }
            }
        }

        /// <summary>
        /// An empty filter fetches every access record, so the suggestions cover the whole history
        /// and not only the shown range. Duplicates are dropped while collecting; for example
        /// plates A, B, A give the list A, B.
        /// </summary>
        private void GetHistoryValues()
        {
            listNumbers.Clear();
            listDrivers.Clear();

            AccessRecordFilter filter = new AccessRecordFilter();
            List<AccessRecord> values = client.GetAccessRecords(filter);
            foreach (AccessRecord ar in values)
            {
                if (!listNumbers.Contains(ar.LicensePlateNumber))
                    listNumbers.Add(ar.LicensePlateNumber);

                if (!listDrivers.Contains(ar.DriverName))
                    listDrivers.Add(ar.DriverName);
            }

            ((DataGridViewComboBoxColumn)dataGridView1.Columns["colNumber"]).DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            ((DataGridViewComboBoxColumn)dataGridView1.Columns["colComments"]).DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;

            ((DataGridViewComboBoxColumn)dataGridView1.Columns["colNumber"]).Items.Clear();
            ((DataGridViewComboBoxColumn)dataGridView1.Columns["colNumber"]).Items.AddRange(listNumbers.ToArray());

            ((DataGridViewComboBoxColumn)dataGridView1.Columns["colComments"]).Items.Clear();
            ((DataGridViewComboBoxColumn)dataGridView1.Columns["colComments"]).Items.AddRange(listDrivers.ToArray());
        }

        private void Populate()
        {
            // Suggestion lists are filled before any row gets a value. A combo box cell whose
            // value is not in its column's Items raises DataError when it is shown. A cell still
            // being edited is finished first: Mono's grid fails when the Items of a combo box
            // column change under an open editor. Without a connection to the data server the
            // grid is left empty.
            dataGridView1.EndEdit();
            dataGridView1.Rows.Clear();
            dataGridView1.SuspendLayout();
            // One serializer is reused for every row's rule XML.
            XmlSerializer ser = new XmlSerializer(typeof(LPAccessEntryRule));

            try
            {
                GetHistoryValues();
                // Only records in the range picked in the date control are shown, while the
                // suggestion lists were filled from the whole history just above.
                AccessRecordFilter filter = new AccessRecordFilter();
                filter.ValidFrom = dateTimeRangeControl1.DateTimeFrom;
                filter.ValidTo = dateTimeRangeControl1.DateTimeTo;

                List<AccessRecord> values = client.GetAccessRecords(filter);
                foreach (AccessRecord ar in values)
                {
                    // Records whose ValidTo year is 9000 or later are left out of the grid
                    // altogether.
                    if (ar.ValidTo.Year < 9000)
                    {
                        DataGridViewRow row = dataGridView1.Rows[dataGridView1.Rows.Add()];
                        row.Cells["colNumber"].Value = ar.LicensePlateNumber;
                        row.Cells["colComments"].Value = ar.DriverName;
                        row.Cells["colDateTime"].Value = ar.ValidFrom;
                        // The duration is the validity span in whole minutes, truncated by the
                        // cast; ValidFrom 10:00 and ValidTo 11:30 give "90".
                        int minutes = (int)(ar.ValidTo - ar.ValidFrom).TotalMinutes;
                        row.Cells["colDuration"].Value = minutes.ToString();
                        row.Cells["colCountry"].Value = ar.DriverInfo;

                        // Plate reads of this plate within the record's validity window are
                        // searched, and the first whose Comments contain "[LPP]" counts as the
                        // arrival.
                        LicensePlateFilter lfilter = new LicensePlateFilter();
                        lfilter.PlateNumber = ar.LicensePlateNumber;
                        lfilter.DateFrom = ar.ValidFrom;
                        lfilter.DateTo = ar.ValidTo;
                        List<LicensePlate> result = client.GetRecords(lfilter, true, "");
                        LicensePlate lp = null;
                        foreach (LicensePlate record in result)
                        {
                            if (record.Comments.Contains("[LPP]"))
                            {
                                lp = record;
                                break;
                            }
                        }
                        if (lp != null)
                        {
                            // With an arrival, the row is locked by IsRowEditable, the
                            // LicensePlate kept in the cell Tag lets SelectionChanged load its
                            // photo, and the empty Allow value makes the button do nothing.
                            row.Cells["colDateTimeArrived"].Value = lp.RegDateTime;
                            row.Cells["colDateTimeArrived"].Tag = lp;
                            row.Cells["colAllow"].Value = "";
                        }
                        else
                        {
                            row.Cells["colDateTimeArrived"].Value = "";
                            row.Cells["colAllow"].Value = "Allow";
                        }

                        // The record's Config holds an LPAccessEntryRule as XML; it drives the two
                        // checkboxes, using the columns' own TrueValue and FalseValue.
                        StringReader sr = new StringReader(ar.Config);
                        LPAccessEntryRule entry = (LPAccessEntryRule)ser.Deserialize(sr);
                        if (entry.AllowEntrance)
                        {
                            ((DataGridViewCheckBoxCell)row.Cells["colAllowEntrance"]).Value = ((DataGridViewCheckBoxCell)row.Cells["colAllowEntrance"]).TrueValue;
                        }
                        else
                        {
                            ((DataGridViewCheckBoxCell)row.Cells["colAllowEntrance"]).Value = ((DataGridViewCheckBoxCell)row.Cells["colAllowEntrance"]).FalseValue;
                        }
                        if (entry.AllowExit)
                        {
                            ((DataGridViewCheckBoxCell)row.Cells["colAllowExit"]).Value = ((DataGridViewCheckBoxCell)row.Cells["colAllowExit"]).TrueValue;
                        }
                        else
                        {
                            ((DataGridViewCheckBoxCell)row.Cells["colAllowExit"]).Value = ((DataGridViewCheckBoxCell)row.Cells["colAllowExit"]).FalseValue;
                        }
                        // The Tag marks the row as stored on the server: CellEndEdit updates
                        // instead of creating, and delete, export and Allow act only on tagged
                        // rows.
                        row.Tag = ar;
                    }
                }
            }
            catch (Exception)
            {
            }

            dataGridView1.ResumeLayout();
            // Mono's grid opens its editor on the first row as soon as it is added, still empty;
            // it is given the row's values, or ending the edit would store the empty text.
            dataGridView1.RefreshEdit();

            // Called directly so the picture matches the new rows, even when the selection event
            // did not fire.
            dataGridView1_SelectionChanged(null, null);
        }

        /// <summary>
        /// Themes the controls the login form reports through its event.
        /// </summary>
        private void frmLogin_RegisterUIControlForAutoTheming(object sender, Control ctrl)
        {
            VideoOS.Platform.ClientControl.Instance.RegisterUIControlForAutoTheming(ctrl);
        }

        private void btnConfig_Click(object sender, EventArgs e)
        {
            // The form works on the shared config object, so its changes are in memory even on
            // Cancel; only OK writes them to disk.
            FormConfiguration frm = new FormConfiguration(config);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                SaveConfig();
            }
        }

        /// <summary>
        /// Shows the login form again so the user can change the data server connection; the result
        /// is not checked and the grid is not refreshed.
        /// </summary>
        private void btnLogin_Click(object sender, EventArgs e)
        {
            FormLogin frmLogin = new FormLogin(clientConfig, client);
            frmLogin.RegisterUIControlForAutoTheming +=new DWLPRClient.RegisterUIControlForAutoThemingHandler(frmLogin_RegisterUIControlForAutoTheming);
            VideoOS.Platform.ClientControl.Instance.RegisterUIControlForAutoTheming(frmLogin);
            frmLogin.ShowDialog();
        }

        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
        }

        /// <summary>
        /// Formats the hour and minute of a DateTime as "HH:mm".
        /// </summary>
        private string GetTimeString(DateTime dt)
        {
            return GetTimeString(dt.Hour, dt.Minute);
        }

        /// <summary>
        /// Pads each part to two digits; 7 and 5 give "07:05", while 14 and 30 give "14:30".
        /// </summary>
        private string GetTimeString(int h, int m)
        {
            return (h.ToString().Length < 2 ? "0" + h.ToString() : h.ToString()) + ":" + (m.ToString().Length < 2 ? "0" + m.ToString() : m.ToString());
        }

        /// <summary>
        /// The new row has no Tag and is saved on the server only when a cell edit ends; it starts
        /// at the current time, runs 60 minutes and allows both entrance and exit. Its Allow cell
        /// stays null, so the Allow button does nothing for it.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            DataGridViewRow row = dataGridView1.Rows[dataGridView1.Rows.Add()];
            row.Cells["colNumber"].Value = "";
            row.Cells["colDateTime"].Value = DateTime.Now;
            row.Cells["colDuration"].Value = "60";
            row.Cells["colComments"].Value = "";
            row.Cells["colCountry"].Value = "";
            row.Cells["colDateTimeArrived"].Value = "";
            row.Cells["colAllowEntrance"].Value = true;
            row.Cells["colAllowExit"].Value = true;
            dataGridView1.ClearSelection();
            row.Selected = true;
        }

        /// <summary>
        /// Splits "h:m" and falls back to zero for any part that is missing, not a number or out of
        /// range. For example, "9" gives 9 and 0, "25:70" gives 0 and 0, and "ab:12" gives 0 and
        /// 12.
        /// </summary>
        private void ParseTimeString(string sTime, out int hours, out int minutes)
        {
            string[] strings = sTime.Trim().Split(":".ToCharArray());

            int h = 0;
            if (!int.TryParse(strings[0], out h))
                h = 0;
            if (h >= 24) h = 0;

            int m = 0;
            if (strings.Count() > 1)
            {
                if (!int.TryParse(strings[1], out m))
                    m = 0;
                if (m >= 60) m = 0;
            }

            minutes = m;
            hours = h;
        }

        /// <summary>
        /// Writes the whole row back after any cell edit. A row without a Tag is created and then
        /// tagged, so later edits update the same record. A non-numeric duration or an empty plate
        /// throws, and the exception is shown in a message box without saving anything.
        /// </summary>
        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                DataGridViewRow row = dataGridView1.Rows[e.RowIndex];
                AccessRecord ar = row.Tag == null ? new AccessRecord() : (AccessRecord)row.Tag;
                ar.LicensePlateNumber = row.Cells["colNumber"].Value.ToString();

                int minutes = row.Cells["colDuration"].Value == null ? 0 : int.Parse(row.Cells["colDuration"].Value.ToString());

                ar.ValidFrom = (DateTime)row.Cells["colDateTime"].Value;
                // ValidTo is derived from the start and the duration; a start of 14:00 with "45"
                // gives 14:45.
                ar.ValidTo = ar.ValidFrom.AddMinutes(minutes);
                ar.DriverName = row.Cells["colComments"].Value == null ? "" : row.Cells["colComments"].Value.ToString();
                ar.DriverInfo = row.Cells["colCountry"].Value == null ? "" : row.Cells["colCountry"].Value.ToString();

                LPAccessEntryRule rule = new LPAccessEntryRule();
                // The rule is rebuilt from both checkboxes and stored as XML in Config, the same
                // form Populate reads back.
                rule.AllowEntrance = Equals(((DataGridViewCheckBoxCell)row.Cells["colAllowEntrance"]).Value, ((DataGridViewCheckBoxCell)row.Cells["colAllowEntrance"]).TrueValue);
                rule.AllowExit = Equals(((DataGridViewCheckBoxCell)row.Cells["colAllowExit"]).Value, ((DataGridViewCheckBoxCell)row.Cells["colAllowExit"]).TrueValue);

                XmlSerializer ser = new XmlSerializer(typeof(LPAccessEntryRule));
                StringBuilder sb = new StringBuilder();
                StringWriter sw = new StringWriter(sb);
                ser.Serialize(sw, rule);

                ar.Config = sb.ToString();
                if (row.Tag == null)
                {
                    client.CreateAccessRecord(ar);
                    row.Tag = ar;
                }
                else
                {
                    client.UpdateAccessRecord(ar);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            Populate();
        }

        /// <summary>
        /// Rows with an arrival cannot be deleted unless Ctrl is held while clicking. Only tagged
        /// rows, meaning rows already on the server, supply IDs; untagged new rows simply disappear
        /// when Populate rebuilds the grid.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (dataGridView1.SelectedRows.Count == 0)
                return;

            if ((Control.ModifierKeys & Keys.Control) != Keys.Control)
            {
                bool FoundArrived = false;
                foreach (DataGridViewRow row in dataGridView1.SelectedRows)
                {
                    if (row.Cells["colDateTimeArrived"].Value !=null&&row.Cells["colDateTimeArrived"].Value.ToString() != "")
                    {
                        FoundArrived = true;
                        break;
                    }
                }
                if (FoundArrived)
                {
                    MessageBox.Show("Cannot delete one of selected records. The Date/Time Arrived column not empty.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            List<long> ids = new List<long>();
            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {
                if (row.Tag is AccessRecord)
                    ids.Add(((AccessRecord)row.Tag).ID);
            }

            // Nothing is deleted and the grid is left as it is unless the user answers Yes.
            if (MessageBox.Show("Are you sure you want to delete selected records?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                client.DeleteAccessRecords(ids);
                Populate();
            }
        }

        /// <summary>
        /// A row can be edited only while its arrival cell is empty, so a record with a matched
        /// plate read is read-only in the grid.
        /// </summary>
        private bool IsRowEditable(DataGridViewRow row)
        {
            if (row.Cells["colDateTimeArrived"].Value !=null&&row.Cells["colDateTimeArrived"].Value.ToString().Length > 0)
                return false;

            return true;
        }

        /// <summary>
        /// Cancelling here stops every cell of a locked row from entering edit mode, checkboxes
        /// included.
        /// </summary>
        private void dataGridView1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            DataGridViewRow row = dataGridView1.Rows[e.RowIndex];
            if (!IsRowEditable(row))
                e.Cancel = true;
        }

        /// <summary>
        /// Takes no action when a cell is clicked.
        /// </summary>
        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Loads the arrival photo only when images are shown and exactly one row is selected; any
        /// other selection clears the picture. While the checkbox is off the picture is left as it
        /// was. Errors while fetching or decoding are ignored.
        /// </summary>
        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (cbShowImage.Checked)
                {
                    if (dataGridView1.SelectedRows.Count != 1)
                    {
                        pictureBox1.Image = null;
                        return;
                    }
                    if (dataGridView1.SelectedRows[0].Cells["colDateTimeArrived"].Tag is LicensePlate)
                    {
                        LicensePlate lp = (LicensePlate)dataGridView1.SelectedRows[0].Cells["colDateTimeArrived"].Tag;
                        // The photo bytes come from the data server using the path stored on the
                        // matched plate read.
                        byte[] buffer = client.GetRemoteFile(lp.PhotoPath);
                        if (buffer != null)
                        {
                            MemoryStream ms = new MemoryStream(buffer);
                            // The picture box gets a copy: an image read from a stream needs the
                            // stream for as long as it lives.
                            using (Image image = Image.FromStream(ms))
                            {
                                pictureBox1.Image = new Bitmap(image);
                            }
                            ms.Close();
                        }
                    }
                    else
                    {
                        pictureBox1.Image = null;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Unchecking collapses the right panel, so the grid takes the full width; checking it
        /// restores the panel.
        /// </summary>
        private void cbShowImage_CheckedChanged(object sender, EventArgs e)
        {
            pictureBox1.Visible = cbShowImage.Checked;
            if (!cbShowImage.Checked)
            {
                this.splitContainer1.Panel2Collapsed = true;
                this.splitContainer1.Panel2.Hide();
            }
            else
            {
                this.splitContainer1.Panel2Collapsed = false;
                this.splitContainer1.Panel2.Show();
            }
        }

        /// <summary>
        /// Keeps a 4:3 shape as the width changes; a width of 301 gives 301 * 960 / 1280 = 225
        /// after integer division.
        /// </summary>
        private void pictureBox1_SizeChanged(object sender, EventArgs e)
        {
            this.pictureBox1.Height = this.pictureBox1.Width * 960 / 1280;
        }

        /// <summary>
        /// The Allow button extends a record still waiting for its arrival to five minutes from now
        /// and saves it. Rows with an arrival, or new rows, carry an empty or null Allow value and
        /// are ignored.
        /// </summary>
        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            
            if (dgv.Columns[e.ColumnIndex] is DataGridViewButtonColumn && e.RowIndex >= 0)
            {
                object allowValue = dataGridView1.Rows[e.RowIndex].Cells["colAllow"].Value;
                if (allowValue == null || allowValue.ToString() == "")
                    return;
                if (dataGridView1.Rows[e.RowIndex].Tag is AccessRecord)
                {
                    AccessRecord ar = (AccessRecord)dataGridView1.Rows[e.RowIndex].Tag;
                    // The duration cell is recomputed from the new end; ValidFrom 09:00 clicked at
                    // 09:40 gives ValidTo 09:45 and a duration of 45.
                    ar.ValidTo = DateTime.Now + new TimeSpan(0, 5, 0);
                    client.UpdateAccessRecord(ar);

                    int minutes = (int)(ar.ValidTo - ar.ValidFrom).TotalMinutes;
                    dataGridView1.Rows[e.RowIndex].Cells["colDuration"].Value = minutes.ToString();
                }
            }
        }

        /// <summary>
        /// Wired to the grid's CellClick event in the designer; takes no action.
        /// </summary>
        private void dataGridView1_CellClick_1(object sender, DataGridViewCellEventArgs e)
        {
        }

		/// <summary>
		/// A value containing the field separator ";" or a quote is wrapped in quotes, with inner
		/// quotes doubled. For example, say "x" becomes "say ""x""". Null becomes an empty field.
		/// </summary>
		private string MakeValueCsvFriendly(object value)
		{
			if (value == null) return "";
			string returnValue = value.ToString();
			if (returnValue.Contains(";") || returnValue.Contains("\""))
				returnValue = '"' + returnValue.Replace("\"", "\"\"") + '"';

			return returnValue;
		}

		/// <summary>
		/// Writes the grid as ";"-separated text to a temporary file and mails it to the address in
		/// the settings. The wait cursor is restored on every path out.
		/// </summary>
		private void btnExport_Click(object sender, EventArgs e)
		{
			if (dataGridView1.Rows.Count == 0)
			{
				MessageBox.Show("No records to export", "Export", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			Cursor cursor = Cursor;
			Cursor = Cursors.WaitCursor;

			// GetTempFileName already creates an empty file; it is deleted and created again as a
			// text writer.
			string exportFile = Path.GetTempFileName();
			StreamWriter sw;
			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(exportFile));
				File.Delete(exportFile);
				sw = File.CreateText(exportFile);
			}
			catch (Exception)
			{
				MessageBox.Show("Cannot create export file " + exportFile, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Cursor = cursor;
				return;
			}

			// Six columns are written: Entrance, Exit and Allow are left out, and the header and
			// each row must list the same columns in the same order.
			sw.WriteLine(MakeValueCsvFriendly(dataGridView1.Columns["colNumber"].HeaderText) + ";" +
					MakeValueCsvFriendly(dataGridView1.Columns["colComments"].HeaderText) + ";" +
					MakeValueCsvFriendly(dataGridView1.Columns["colCountry"].HeaderText) + ";" +
					MakeValueCsvFriendly(dataGridView1.Columns["colDateTime"].HeaderText) + ";" +
					MakeValueCsvFriendly(dataGridView1.Columns["colDuration"].HeaderText) + ";" + 
					MakeValueCsvFriendly(dataGridView1.Columns["colDateTimeArrived"].HeaderText));

			foreach (DataGridViewRow row in dataGridView1.Rows)
			{
				// Only rows already saved on the server are exported; a new row with no Tag is
				// skipped.
				if (row.Tag is AccessRecord)
				{
                    sw.WriteLine(MakeValueCsvFriendly(row.Cells["colNumber"].Value) + ";" +
                        MakeValueCsvFriendly(row.Cells["colComments"].Value) + ";" +
                        MakeValueCsvFriendly(row.Cells["colCountry"].Value) + ";" +
                        MakeValueCsvFriendly(row.Cells["colDateTime"].Value) + ";" +
                        MakeValueCsvFriendly(row.Cells["colDuration"].Value) + ";" +
                        MakeValueCsvFriendly(row.Cells["colDateTimeArrived"].Value));
				}
            }
            sw.Close();

			try
            {
				// A send failure is reported but the temporary file stays on disk either way.
				Utils.SendMail(config.SendEmailTo, "Export", "", exportFile, config.SMTPSettings);
				MessageBox.Show("The e-mail with export file has been sent to the following e-mail address. \r\n" + config.SendEmailTo, "Send E-Mail", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Unable to send E-Mail. Error: " + ex.Message, "Send E-Mail", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}


			Cursor = cursor;
		}
    }
}
