/*
 * Lists the access records of one module from a data server in a read-only grid, and lets the user
 * add, edit and delete them through a bottom panel. Init stores the client and module, localizes
 * the captions and calls RefreshView, which builds a filter from the search boxes, fetches the
 * records and keeps each record's LPAccessEntry in the Tag of its grid row. A row click or Add
 * fills mSelectedEntires, and ShowSelectedEntries loads the form: a flag the entries disagree on
 * shows as an Indeterminate box, and a date or time they disagree on is recorded in mMixedPickers.
 * Save runs saveSelectedEntries, which writes back every value except the mixed ones the user left
 * untouched, then sets each UnitID, saves each entry through the client, reloads the grid and
 * hides the panel. ShowSelectedEntries must run on the current selection before
 * saveSelectedEntries, because saving reads the check states and the mMixedPickers it left.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Resources;

namespace LPPASSLib
{
    /// <summary>
    /// Lists the access records of one module and edits one or several of them at once through the
    /// bottom panel. Init connects it to the data server.
    /// </summary>
    public class LPAccessEditControl : UserControl
    {
        private IContainer components = null;
        /// <summary>
        /// The bottom edit panel. HideEditPanel and ShowEditPanel are the only shown code that
        /// changes its visibility, and it holds every control that saveSelectedEntries reads.
        /// </summary>
        private Panel panelLPEntryEdit;
        private Label labelCarNum;
        private TextBox tbCarNumber;
        private CheckBox cbAdvancedRules;
        /// <summary>
        /// The entrance and exit boxes are three-state in the designer. ShowSelectedEntries turns
        /// ThreeState off and back on for each selection, so the user can reach Indeterminate only
        /// when the selected entries differ.
        /// </summary>
        private CheckBox cbAllowExit;
        private CheckBox cbAllowEntrance;
        private TextBox tbDriverName;
        private Label labelDirverName2;
        private GroupBox groupBoxAdvancedRules;
        private CheckBox cbSat;
        private CheckBox cbFri;
        private CheckBox cbThu;
        private CheckBox cbWed;
        private CheckBox cbTue;
        private CheckBox cbMon;
        /// <summary>
        /// Turns the weekly schedule on. The seven day boxes are written on save only while this
        /// box is Checked or Indeterminate.
        /// </summary>
        private CheckBox cbUseWeeklyChedule;
        /// <summary>
        /// The time-window pickers use Format Time with ShowUpDown, so they show and edit only the
        /// time of day, while Value still carries a full date.
        /// </summary>
        private DateTimePicker dtpTimeDiapasonTo;
        private Label labelTimeDiapazonTo;
        private DateTimePicker dtpTimeDiapasonFrom;
        private CheckBox cbUseTimeDiapason;
        private Panel panel2;
        private Panel panel3;
        private Button buttonSave;
        private Panel panelSearch;
        private CheckBox cbSun;
        private Button buttonCancel;
        private Button buttonDelete;
        private Button buttonAdd;
        private GroupBox groupBoxSearchFilter;
        private Label labelDriverName;
        private Label labelPlateNumber;
        private TextBox tbSearchDriver;
        private TextBox tbSearchCarNum;
        /// <summary>
        /// Sits in the edit panel, not in the search filter. Only buttonSave_Click reads it, to
        /// choose each saved entry's UnitID.
        /// </summary>
        private CheckBox cbAllModules;
        private Button btnClearFilter;
        private Button buttonSearch;
        private Panel panel1;
        /// <summary>
        /// A read-only grid with full-row selection. Every row carries its LPAccessEntry in Tag,
        /// and the Click handler rebuilds the selection from SelectedRows.
        /// </summary>
        private DataGridView dataGridViewAccessRecs;
        private DataGridViewTextBoxColumn colCarNumber;
        private DataGridViewCheckBoxColumn colAllowEnter;
        private DataGridViewCheckBoxColumn colAllowExit;
        private DataGridViewTextBoxColumn colDriver;
        /// <summary>
        /// Shows the text from GetAdvancedRulesAsString and fills the width the other columns
        /// leave.
        /// </summary>
        private DataGridViewTextBoxColumn colAdvanced;
        private Label labelValidTo;
        /// <summary>
        /// The validity pickers use the custom format dd/MM/yyyy HH:mm, so seconds in a loaded
        /// value are kept in Value but not shown.
        /// </summary>
        private DateTimePicker dateTimePickerValidTo;
        private Label labelValidFrom;
        private DateTimePicker dateTimePickerValidFrom;

        /// <summary>
        /// Null until Init. Every server call is skipped while it is null.
        /// </summary>
        private ObnoRel.DataServerClient mDataClient;

        /// <summary>
        /// One filter object is reused for every search. Each refresh rewrites its number, driver
        /// and unit fields.
        /// </summary>
        private ObnoRel.AccessRecordFilter mAccessRecFilter = new ObnoRel.AccessRecordFilter();

        /// <summary>
        /// Entries the edit panel works on: one for Add or a single row, several for a multi-row
        /// edit. The list is empty while the panel is hidden after Save or Cancel.
        /// </summary>
        private List<LPAccessEntry> mSelectedEntires = new List<LPAccessEntry>();
        /// <summary>
        /// The pickers of a date or time that differs among the selected entries, with what they
        /// show; saving keeps each entry's own value unless the user sets the picker.
        /// </summary>
        private Dictionary<DateTimePicker, DateTime> mMixedPickers = new Dictionary<DateTimePicker, DateTime>();

        /// <summary>
        /// The edit panel starts hidden and appears only after a row click or Add.
        /// </summary>
        public LPAccessEditControl()
        {
            // InitializeComponent must run first, because HideEditPanel uses the panel and the
            // grid it creates.
            InitializeComponent();
            HideEditPanel();
        }

        protected override void Dispose(bool disposing)
        {
            // Only the disposing path releases the designer container; base.Dispose runs either
            // way.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the search panel and button panel are docked at the top, the edit
        /// panel at the bottom, and the grid fills the rest. The grid is added to Controls first,
        /// which puts it at the front of the z-order, so docking places it last and it takes only
        /// the space left over. The grid is read-only with EditMode EditProgrammatically, so its
        /// rows change only through RefreshView and buttonDelete_Click.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LPAccessEditControl));
            this.panelLPEntryEdit = new Panel();
            this.cbAllModules = new CheckBox();
            this.panel2 = new Panel();
            this.panel3 = new Panel();
            this.buttonCancel = new Button();
            this.buttonSave = new Button();
            this.tbDriverName = new TextBox();
            this.labelDirverName2 = new Label();
            this.groupBoxAdvancedRules = new GroupBox();
            this.cbSun = new CheckBox();
            this.cbSat = new CheckBox();
            this.cbFri = new CheckBox();
            this.cbThu = new CheckBox();
            this.cbWed = new CheckBox();
            this.cbTue = new CheckBox();
            this.cbMon = new CheckBox();
            this.cbUseWeeklyChedule = new CheckBox();
            this.dtpTimeDiapasonTo = new DateTimePicker();
            this.labelTimeDiapazonTo = new Label();
            this.dtpTimeDiapasonFrom = new DateTimePicker();
            this.cbUseTimeDiapason = new CheckBox();
            this.cbAdvancedRules = new CheckBox();
            this.cbAllowExit = new CheckBox();
            this.cbAllowEntrance = new CheckBox();
            this.tbCarNumber = new TextBox();
            this.labelCarNum = new Label();
            this.panelSearch = new Panel();
            this.btnClearFilter = new Button();
            this.buttonSearch = new Button();
            this.groupBoxSearchFilter = new GroupBox();
            this.labelDriverName = new Label();
            this.labelPlateNumber = new Label();
            this.tbSearchCarNum = new TextBox();
            this.tbSearchDriver = new TextBox();
            this.panel1 = new Panel();
            this.buttonDelete = new Button();
            this.buttonAdd = new Button();
            this.dataGridViewAccessRecs = new DataGridView();
            this.colCarNumber = new DataGridViewTextBoxColumn();
            this.colAllowEnter = new DataGridViewCheckBoxColumn();
            this.colAllowExit = new DataGridViewCheckBoxColumn();
            this.colDriver = new DataGridViewTextBoxColumn();
            this.colAdvanced = new DataGridViewTextBoxColumn();
            this.dateTimePickerValidFrom = new DateTimePicker();
            this.labelValidFrom = new Label();
            this.labelValidTo = new Label();
            this.dateTimePickerValidTo = new DateTimePicker();
            this.panelLPEntryEdit.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBoxAdvancedRules.SuspendLayout();
            this.panelSearch.SuspendLayout();
            this.groupBoxSearchFilter.SuspendLayout();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.dataGridViewAccessRecs)).BeginInit();
            this.SuspendLayout();
            // 
            // panelLPEntryEdit
            // 
            this.panelLPEntryEdit.BackColor = SystemColors.Control;
            this.panelLPEntryEdit.BorderStyle = BorderStyle.FixedSingle;
            this.panelLPEntryEdit.Controls.Add(this.labelValidTo);
            this.panelLPEntryEdit.Controls.Add(this.dateTimePickerValidTo);
            this.panelLPEntryEdit.Controls.Add(this.labelValidFrom);
            this.panelLPEntryEdit.Controls.Add(this.dateTimePickerValidFrom);
            this.panelLPEntryEdit.Controls.Add(this.cbAllModules);
            this.panelLPEntryEdit.Controls.Add(this.panel2);
            this.panelLPEntryEdit.Controls.Add(this.tbDriverName);
            this.panelLPEntryEdit.Controls.Add(this.labelDirverName2);
            this.panelLPEntryEdit.Controls.Add(this.groupBoxAdvancedRules);
            this.panelLPEntryEdit.Controls.Add(this.cbAdvancedRules);
            this.panelLPEntryEdit.Controls.Add(this.cbAllowExit);
            this.panelLPEntryEdit.Controls.Add(this.cbAllowEntrance);
            this.panelLPEntryEdit.Controls.Add(this.tbCarNumber);
            this.panelLPEntryEdit.Controls.Add(this.labelCarNum);
            this.panelLPEntryEdit.Dock = DockStyle.Bottom;
            this.panelLPEntryEdit.Location = new Point(0, 428);
            this.panelLPEntryEdit.Name = "panelLPEntryEdit";
            this.panelLPEntryEdit.Size = new Size(757, 217);
            this.panelLPEntryEdit.TabIndex = 1;
            // 
            // cbAllModules
            // 
            this.cbAllModules.AutoSize = true;
            this.cbAllModules.Location = new Point(266, 27);
            this.cbAllModules.Name = "cbAllModules";
            this.cbAllModules.Size = new Size(122, 17);
            this.cbAllModules.TabIndex = 6;
            this.cbAllModules.Text = "Visible in all modules";
            this.cbAllModules.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(0, 159);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(755, 56);
            this.panel2.TabIndex = 9;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.buttonCancel);
            this.panel3.Controls.Add(this.buttonSave);
            this.panel3.Dock = DockStyle.Right;
            this.panel3.Location = new Point(497, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(258, 56);
            this.panel3.TabIndex = 0;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Image = ((Image)(resources.GetObject("buttonCancel.Image")));
            this.buttonCancel.Location = new Point(6, 5);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(121, 46);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Image = LPPASSLib.Properties.Resources.FloppyDisk;
            this.buttonSave.Location = new Point(131, 5);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new Size(121, 46);
            this.buttonSave.TabIndex = 1;
            this.buttonSave.Text = "&Save";
            this.buttonSave.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
            // 
            // tbDriverName
            // 
            this.tbDriverName.Location = new Point(344, 3);
            this.tbDriverName.Name = "tbDriverName";
            this.tbDriverName.Size = new Size(406, 20);
            this.tbDriverName.TabIndex = 3;
            // 
            // labelDirverName2
            // 
            this.labelDirverName2.AutoSize = true;
            this.labelDirverName2.Location = new Point(263, 6);
            this.labelDirverName2.Name = "labelDirverName2";
            this.labelDirverName2.Size = new Size(67, 13);
            this.labelDirverName2.TabIndex = 2;
            this.labelDirverName2.Text = "Driver name:";
            this.labelDirverName2.TextAlign = ContentAlignment.TopRight;
            // 
            // groupBoxAdvancedRules
            // 
            this.groupBoxAdvancedRules.Controls.Add(this.cbSun);
            this.groupBoxAdvancedRules.Controls.Add(this.cbSat);
            this.groupBoxAdvancedRules.Controls.Add(this.cbFri);
            this.groupBoxAdvancedRules.Controls.Add(this.cbThu);
            this.groupBoxAdvancedRules.Controls.Add(this.cbWed);
            this.groupBoxAdvancedRules.Controls.Add(this.cbTue);
            this.groupBoxAdvancedRules.Controls.Add(this.cbMon);
            this.groupBoxAdvancedRules.Controls.Add(this.cbUseWeeklyChedule);
            this.groupBoxAdvancedRules.Controls.Add(this.dtpTimeDiapasonTo);
            this.groupBoxAdvancedRules.Controls.Add(this.labelTimeDiapazonTo);
            this.groupBoxAdvancedRules.Controls.Add(this.dtpTimeDiapasonFrom);
            this.groupBoxAdvancedRules.Controls.Add(this.cbUseTimeDiapason);
            this.groupBoxAdvancedRules.Location = new Point(3, 78);
            this.groupBoxAdvancedRules.Name = "groupBoxAdvancedRules";
            this.groupBoxAdvancedRules.Size = new Size(747, 76);
            this.groupBoxAdvancedRules.TabIndex = 8;
            this.groupBoxAdvancedRules.TabStop = false;
            this.groupBoxAdvancedRules.Text = "Advanced Rules";
            // 
            // cbSun
            // 
            this.cbSun.AutoSize = true;
            this.cbSun.Location = new Point(673, 48);
            this.cbSun.Name = "cbSun";
            this.cbSun.Size = new Size(62, 17);
            this.cbSun.TabIndex = 11;
            this.cbSun.Text = "Sunday";
            this.cbSun.UseVisualStyleBackColor = true;
            // 
            // cbSat
            // 
            this.cbSat.AutoSize = true;
            this.cbSat.Location = new Point(591, 48);
            this.cbSat.Name = "cbSat";
            this.cbSat.Size = new Size(68, 17);
            this.cbSat.TabIndex = 10;
            this.cbSat.Text = "Saturday";
            this.cbSat.UseVisualStyleBackColor = true;
            // 
            // cbFri
            // 
            this.cbFri.AutoSize = true;
            this.cbFri.Location = new Point(523, 48);
            this.cbFri.Name = "cbFri";
            this.cbFri.Size = new Size(54, 17);
            this.cbFri.TabIndex = 9;
            this.cbFri.Text = "Friday";
            this.cbFri.UseVisualStyleBackColor = true;
            // 
            // cbThu
            // 
            this.cbThu.AutoSize = true;
            this.cbThu.Location = new Point(439, 48);
            this.cbThu.Name = "cbThu";
            this.cbThu.Size = new Size(70, 17);
            this.cbThu.TabIndex = 8;
            this.cbThu.Text = "Thursday";
            this.cbThu.UseVisualStyleBackColor = true;
            // 
            // cbWed
            // 
            this.cbWed.AutoSize = true;
            this.cbWed.Location = new Point(342, 48);
            this.cbWed.Name = "cbWed";
            this.cbWed.Size = new Size(83, 17);
            this.cbWed.TabIndex = 7;
            this.cbWed.Text = "Wednesday";
            this.cbWed.UseVisualStyleBackColor = true;
            // 
            // cbTue
            // 
            this.cbTue.AutoSize = true;
            this.cbTue.Location = new Point(261, 48);
            this.cbTue.Name = "cbTue";
            this.cbTue.Size = new Size(67, 17);
            this.cbTue.TabIndex = 6;
            this.cbTue.Text = "Tuesday";
            this.cbTue.UseVisualStyleBackColor = true;
            // 
            // cbMon
            // 
            this.cbMon.AutoSize = true;
            this.cbMon.Location = new Point(183, 48);
            this.cbMon.Name = "cbMon";
            this.cbMon.Size = new Size(64, 17);
            this.cbMon.TabIndex = 5;
            this.cbMon.Text = "Monday";
            this.cbMon.UseVisualStyleBackColor = true;
            // 
            // cbUseWeeklyChedule
            // 
            this.cbUseWeeklyChedule.AutoSize = true;
            this.cbUseWeeklyChedule.Location = new Point(16, 48);
            this.cbUseWeeklyChedule.Name = "cbUseWeeklyChedule";
            this.cbUseWeeklyChedule.Size = new Size(122, 17);
            this.cbUseWeeklyChedule.TabIndex = 4;
            this.cbUseWeeklyChedule.Text = "Schedule weekly at:";
            this.cbUseWeeklyChedule.UseVisualStyleBackColor = true;
            this.cbUseWeeklyChedule.CheckedChanged += new EventHandler(this.cbUseWeeklyChedule_CheckedChanged);
            // 
            // dtpTimeDiapasonTo
            // 
            this.dtpTimeDiapasonTo.Format = DateTimePickerFormat.Time;
            this.dtpTimeDiapasonTo.Location = new Point(341, 16);
            this.dtpTimeDiapasonTo.Name = "dtpTimeDiapasonTo";
            this.dtpTimeDiapasonTo.ShowUpDown = true;
            this.dtpTimeDiapasonTo.Size = new Size(92, 20);
            this.dtpTimeDiapasonTo.TabIndex = 3;
            // 
            // labelTimeDiapazonTo
            // 
            this.labelTimeDiapazonTo.AutoSize = true;
            this.labelTimeDiapazonTo.Location = new Point(316, 19);
            this.labelTimeDiapazonTo.Name = "labelTimeDiapazonTo";
            this.labelTimeDiapazonTo.Size = new Size(19, 13);
            this.labelTimeDiapazonTo.TabIndex = 2;
            this.labelTimeDiapazonTo.Text = "to:";
            // 
            // dtpTimeDiapasonFrom
            // 
            this.dtpTimeDiapasonFrom.CustomFormat = "";
            this.dtpTimeDiapasonFrom.Format = DateTimePickerFormat.Time;
            this.dtpTimeDiapasonFrom.Location = new Point(182, 16);
            this.dtpTimeDiapasonFrom.Name = "dtpTimeDiapasonFrom";
            this.dtpTimeDiapasonFrom.ShowUpDown = true;
            this.dtpTimeDiapasonFrom.Size = new Size(95, 20);
            this.dtpTimeDiapasonFrom.TabIndex = 1;
            // 
            // cbUseTimeDiapason
            // 
            this.cbUseTimeDiapason.AutoSize = true;
            this.cbUseTimeDiapason.Location = new Point(16, 19);
            this.cbUseTimeDiapason.Name = "cbUseTimeDiapason";
            this.cbUseTimeDiapason.Size = new Size(112, 17);
            this.cbUseTimeDiapason.TabIndex = 0;
            this.cbUseTimeDiapason.Text = "Time interval from:";
            this.cbUseTimeDiapason.UseVisualStyleBackColor = true;
            // 
            // cbAdvancedRules
            // 
            this.cbAdvancedRules.AutoSize = true;
            this.cbAdvancedRules.Location = new Point(426, 27);
            this.cbAdvancedRules.Name = "cbAdvancedRules";
            this.cbAdvancedRules.Size = new Size(121, 17);
            this.cbAdvancedRules.TabIndex = 7;
            this.cbAdvancedRules.Text = "Use advanced rules";
            this.cbAdvancedRules.ThreeState = true;
            this.cbAdvancedRules.UseVisualStyleBackColor = true;
            this.cbAdvancedRules.CheckedChanged += new EventHandler(this.cbAdvancedRules_CheckedChanged);
            // 
            // cbAllowExit
            // 
            this.cbAllowExit.AutoSize = true;
            this.cbAllowExit.Location = new Point(130, 27);
            this.cbAllowExit.Name = "cbAllowExit";
            this.cbAllowExit.Size = new Size(43, 17);
            this.cbAllowExit.TabIndex = 5;
            this.cbAllowExit.Text = "Exit";
            this.cbAllowExit.ThreeState = true;
            this.cbAllowExit.UseVisualStyleBackColor = true;
            // 
            // cbAllowEntrance
            // 
            this.cbAllowEntrance.AutoSize = true;
            this.cbAllowEntrance.Location = new Point(6, 27);
            this.cbAllowEntrance.Name = "cbAllowEntrance";
            this.cbAllowEntrance.Size = new Size(69, 17);
            this.cbAllowEntrance.TabIndex = 4;
            this.cbAllowEntrance.Text = "Entrance";
            this.cbAllowEntrance.ThreeState = true;
            this.cbAllowEntrance.UseVisualStyleBackColor = true;
            // 
            // tbCarNumber
            // 
            this.tbCarNumber.CharacterCasing = CharacterCasing.Upper;
            this.tbCarNumber.Location = new Point(83, 3);
            this.tbCarNumber.Name = "tbCarNumber";
            this.tbCarNumber.Size = new Size(152, 20);
            this.tbCarNumber.TabIndex = 1;
            // 
            // labelCarNum
            // 
            this.labelCarNum.AutoSize = true;
            this.labelCarNum.Location = new Point(3, 6);
            this.labelCarNum.Name = "labelCarNum";
            this.labelCarNum.Size = new Size(72, 13);
            this.labelCarNum.TabIndex = 0;
            this.labelCarNum.Text = "Plate number:";
            this.labelCarNum.TextAlign = ContentAlignment.TopRight;
            // 
            // panelSearch
            // 
            this.panelSearch.Controls.Add(this.btnClearFilter);
            this.panelSearch.Controls.Add(this.buttonSearch);
            this.panelSearch.Controls.Add(this.groupBoxSearchFilter);
            this.panelSearch.Dock = DockStyle.Top;
            this.panelSearch.Location = new Point(0, 0);
            this.panelSearch.Name = "panelSearch";
            this.panelSearch.Size = new Size(757, 72);
            this.panelSearch.TabIndex = 5;
            // 
            // btnClearFilter
            // 
            this.btnClearFilter.Image = LPPASSLib.Properties.Resources.Rename;
            this.btnClearFilter.Location = new Point(655, 8);
            this.btnClearFilter.Name = "btnClearFilter";
            this.btnClearFilter.Size = new Size(95, 58);
            this.btnClearFilter.TabIndex = 2;
            this.btnClearFilter.Text = "Clear Filter";
            this.btnClearFilter.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnClearFilter.UseVisualStyleBackColor = true;
            this.btnClearFilter.Click += new EventHandler(this.btnClearFilter_Click);
            // 
            // buttonSearch
            // 
            this.buttonSearch.Image = LPPASSLib.Properties.Resources.search;
            this.buttonSearch.Location = new Point(554, 8);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new Size(95, 58);
            this.buttonSearch.TabIndex = 1;
            this.buttonSearch.Text = "Search";
            this.buttonSearch.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new EventHandler(this.buttonSearch_Click);
            // 
            // groupBoxSearchFilter
            // 
            this.groupBoxSearchFilter.Controls.Add(this.labelDriverName);
            this.groupBoxSearchFilter.Controls.Add(this.labelPlateNumber);
            this.groupBoxSearchFilter.Controls.Add(this.tbSearchCarNum);
            this.groupBoxSearchFilter.Controls.Add(this.tbSearchDriver);
            this.groupBoxSearchFilter.Location = new Point(0, 3);
            this.groupBoxSearchFilter.Name = "groupBoxSearchFilter";
            this.groupBoxSearchFilter.Size = new Size(548, 63);
            this.groupBoxSearchFilter.TabIndex = 0;
            this.groupBoxSearchFilter.TabStop = false;
            this.groupBoxSearchFilter.Text = "Search Filter";
            // 
            // labelDriverName
            // 
            this.labelDriverName.Location = new Point(14, 40);
            this.labelDriverName.Name = "labelDriverName";
            this.labelDriverName.Size = new Size(67, 13);
            this.labelDriverName.TabIndex = 2;
            this.labelDriverName.Text = "Driver name:";
            this.labelDriverName.TextAlign = ContentAlignment.TopRight;
            // 
            // labelPlateNumber
            // 
            this.labelPlateNumber.AutoSize = true;
            this.labelPlateNumber.Location = new Point(9, 19);
            this.labelPlateNumber.Name = "labelPlateNumber";
            this.labelPlateNumber.Size = new Size(72, 13);
            this.labelPlateNumber.TabIndex = 0;
            this.labelPlateNumber.Text = "Plate number:";
            this.labelPlateNumber.TextAlign = ContentAlignment.TopRight;
            // 
            // tbSearchCarNum
            // 
            this.tbSearchCarNum.CharacterCasing = CharacterCasing.Upper;
            this.tbSearchCarNum.Location = new Point(87, 16);
            this.tbSearchCarNum.Name = "tbSearchCarNum";
            this.tbSearchCarNum.Size = new Size(273, 20);
            this.tbSearchCarNum.TabIndex = 1;
            // 
            // tbSearchDriver
            // 
            this.tbSearchDriver.Location = new Point(87, 37);
            this.tbSearchDriver.Name = "tbSearchDriver";
            this.tbSearchDriver.Size = new Size(273, 20);
            this.tbSearchDriver.TabIndex = 3;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonDelete);
            this.panel1.Controls.Add(this.buttonAdd);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 72);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(757, 56);
            this.panel1.TabIndex = 0;
            // 
            // buttonDelete
            // 
            this.buttonDelete.Image = LPPASSLib.Properties.Resources.delete;
            this.buttonDelete.Location = new Point(131, 4);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new Size(122, 46);
            this.buttonDelete.TabIndex = 1;
            this.buttonDelete.Text = "&Delete";
            this.buttonDelete.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new EventHandler(this.buttonDelete_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Image = LPPASSLib.Properties.Resources.addFile;
            this.buttonAdd.Location = new Point(4, 4);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new Size(121, 46);
            this.buttonAdd.TabIndex = 0;
            this.buttonAdd.Text = "&Add";
            this.buttonAdd.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new EventHandler(this.buttonAdd_Click);
            // 
            // dataGridViewAccessRecs
            // 
            this.dataGridViewAccessRecs.AllowUserToAddRows = false;
            this.dataGridViewAccessRecs.AllowUserToDeleteRows = false;
            this.dataGridViewAccessRecs.BackgroundColor = SystemColors.Window;
            this.dataGridViewAccessRecs.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewAccessRecs.Columns.AddRange(new DataGridViewColumn[] {
                this.colCarNumber,
                this.colAllowEnter,
                this.colAllowExit,
                this.colDriver,
                this.colAdvanced});
            this.dataGridViewAccessRecs.Dock = DockStyle.Fill;
            this.dataGridViewAccessRecs.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.dataGridViewAccessRecs.Location = new Point(0, 128);
            this.dataGridViewAccessRecs.Name = "dataGridViewAccessRecs";
            this.dataGridViewAccessRecs.ReadOnly = true;
            this.dataGridViewAccessRecs.RowHeadersWidth = 20;
            this.dataGridViewAccessRecs.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewAccessRecs.Size = new Size(757, 300);
            this.dataGridViewAccessRecs.TabIndex = 1;
            this.dataGridViewAccessRecs.Click += new EventHandler(this.dataGridViewAccessRecs_Click);
            // 
            // colCarNumber
            // 
            this.colCarNumber.HeaderText = "Plate Number";
            this.colCarNumber.Name = "colCarNumber";
            this.colCarNumber.ReadOnly = true;
            this.colCarNumber.Width = 120;
            // 
            // colAllowEnter
            // 
            this.colAllowEnter.HeaderText = "Allow Enter";
            this.colAllowEnter.Name = "colAllowEnter";
            this.colAllowEnter.ReadOnly = true;
            this.colAllowEnter.Width = 70;
            // 
            // colAllowExit
            // 
            this.colAllowExit.HeaderText = "Allow Exit";
            this.colAllowExit.Name = "colAllowExit";
            this.colAllowExit.ReadOnly = true;
            this.colAllowExit.Width = 70;
            // 
            // colDriver
            // 
            this.colDriver.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.colDriver.FillWeight = 150F;
            this.colDriver.HeaderText = "Driver";
            this.colDriver.Name = "colDriver";
            this.colDriver.ReadOnly = true;
            this.colDriver.Width = 222;
            // 
            // colAdvanced
            // 
            this.colAdvanced.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colAdvanced.HeaderText = "Advanced Rules";
            this.colAdvanced.Name = "colAdvanced";
            this.colAdvanced.ReadOnly = true;
            // 
            // dateTimePickerValidFrom
            // 
            this.dateTimePickerValidFrom.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dateTimePickerValidFrom.Format = DateTimePickerFormat.Custom;
            this.dateTimePickerValidFrom.Location = new Point(83, 50);
            this.dateTimePickerValidFrom.Name = "dateTimePickerValidFrom";
            this.dateTimePickerValidFrom.Size = new Size(137, 20);
            this.dateTimePickerValidFrom.TabIndex = 10;
            // 
            // labelValidFrom
            // 
            this.labelValidFrom.AutoSize = true;
            this.labelValidFrom.Location = new Point(16, 52);
            this.labelValidFrom.Name = "labelValidFrom";
            this.labelValidFrom.Size = new Size(56, 13);
            this.labelValidFrom.TabIndex = 11;
            this.labelValidFrom.Text = "Valid from:";
            // 
            // labelValidTo
            // 
            this.labelValidTo.AutoSize = true;
            this.labelValidTo.Location = new Point(233, 54);
            this.labelValidTo.Name = "labelValidTo";
            this.labelValidTo.Size = new Size(19, 13);
            this.labelValidTo.TabIndex = 13;
            this.labelValidTo.Text = "to:";
            // 
            // dateTimePickerValidTo
            // 
            this.dateTimePickerValidTo.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dateTimePickerValidTo.Format = DateTimePickerFormat.Custom;
            this.dateTimePickerValidTo.Location = new Point(264, 50);
            this.dateTimePickerValidTo.Name = "dateTimePickerValidTo";
            this.dateTimePickerValidTo.Size = new Size(142, 20);
            this.dateTimePickerValidTo.TabIndex = 12;
            // 
            // LPAccessEditControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.dataGridViewAccessRecs);
            this.Controls.Add(this.panelLPEntryEdit);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelSearch);
            this.Name = "LPAccessEditControl";
            this.Size = new Size(757, 645);
            this.panelLPEntryEdit.ResumeLayout(false);
            this.panelLPEntryEdit.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.groupBoxAdvancedRules.ResumeLayout(false);
            this.groupBoxAdvancedRules.PerformLayout();
            this.panelSearch.ResumeLayout(false);
            this.groupBoxSearchFilter.ResumeLayout(false);
            this.groupBoxSearchFilter.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridViewAccessRecs)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Must be called before any data appears. Until then mDataClient is null and RefreshView
        /// leaves the grid empty. moduleID is both the search filter and the UnitID given to new
        /// entries and to saved ones taken out of all modules.
        /// </summary>
        public void Init(ObnoRel.DataServerClient client, string moduleID)
        {
            // Both fields are set before RefreshView, which skips the server when there is no
            // client and copies mModuleID into the filter.
            mDataClient = client;
            mModuleID = moduleID;
            AdjustCulture();
            // Each call reloads from the server, so calling Init again switches to the new client
            // and module and shows their records.
            RefreshView();
        }

        /// <summary>
        /// Replaces the designer captions with strings from the LPPASSLib.Language resources for
        /// Application.CurrentCulture. One key, such as txtPlateNumber, feeds the search label, the
        /// grid header and the edit label alike.
        /// </summary>
        public void AdjustCulture()
        {
            // A new ResourceManager is built on each call. It reads the LPPASSLib.Language
            // resources embedded in this assembly and falls back from the requested culture to the
            // neutral one.
            System.Resources.ResourceManager resManager = new System.Resources.ResourceManager("LPPASSLib.Language",
                                                          this.GetType().Assembly);
            // Application.CurrentCulture is the current thread's culture, so the captions follow a
            // later culture change only after another AdjustCulture call.
            CultureInfo ci = Application.CurrentCulture;
            
            // Only the captions listed here change; the Save and Cancel buttons keep their
            // designer texts.
            buttonAdd.Text = resManager.GetString("txtAdd", ci);

            groupBoxSearchFilter.Text = resManager.GetString("txtSearchFilter", ci);
            labelPlateNumber.Text = resManager.GetString("txtPlateNumber", ci);
            labelDriverName.Text = resManager.GetString("txtDriverName", ci);
            buttonSearch.Text = resManager.GetString("txtSearch", ci);
            btnClearFilter.Text = resManager.GetString("txtClearFilter", ci);

            buttonDelete.Text = resManager.GetString("txtDelete", ci);

            // The grid headers reuse the same keys as the search and edit labels, so one
            // translation covers all three places.
            colCarNumber.HeaderText = resManager.GetString("txtPlateNumber", ci);
            colDriver.HeaderText = resManager.GetString("txtDriverName", ci);
            colAllowExit.HeaderText = resManager.GetString("txtAllowExit", ci);
            colAllowEnter.HeaderText = resManager.GetString("txtAllowEnter", ci);
            colAdvanced.HeaderText = resManager.GetString("txtAdvanced", ci);

            labelCarNum.Text = resManager.GetString("txtPlateNumber", ci);
            labelDirverName2.Text = resManager.GetString("txtDriverName", ci);
            cbAllowEntrance.Text = resManager.GetString("txtAllowEnter", ci);
            cbAllowExit.Text = resManager.GetString("txtAllowExit", ci);
            cbAllModules.Text = resManager.GetString("txtAllModules", ci);

            cbAdvancedRules.Text = resManager.GetString("txtUseAdvancedRules", ci);
            groupBoxAdvancedRules.Text = resManager.GetString("txtAdvancedRules", ci);

            cbUseTimeDiapason.Text = resManager.GetString("txtUseTimeDiapasonFrom", ci);
            labelTimeDiapazonTo.Text = resManager.GetString("txtTimeDiapazonTo", ci);

            cbUseWeeklyChedule.Text = resManager.GetString("txtUseWeeklyChedule", ci);

            cbMon.Text = resManager.GetString("txtMon", ci);
            cbTue.Text = resManager.GetString("txtTue", ci);
            cbWed.Text = resManager.GetString("txtWed", ci);
            cbThu.Text = resManager.GetString("txtThu", ci);
            cbFri.Text = resManager.GetString("txtFri", ci);
            cbSat.Text = resManager.GetString("txtSat", ci);
            cbSun.Text = resManager.GetString("txtSun", ci);

            // These two keys carry the label names instead of the txt prefix the other keys use.
            labelValidFrom.Text = resManager.GetString("labelValidFrom", ci);
            labelValidTo.Text = resManager.GetString("labelValidTo", ci);
        }

        /// <summary>
        /// Refresh the list of dbrs from the DB
        /// </summary>
        private void RefreshView()
        {
            // Rows and selection are cleared together so no entry from the previous load stays
            // selected.
            dataGridViewAccessRecs.Rows.Clear();
            //unselect all
            mSelectedEntires.Clear();
            // Without a client the grid stays empty; only the clears above and the ClearSelection
            // below run.
            if (mDataClient != null)
            {
                // A failure while loading is shown; the grid keeps whatever rows were added
                // before it.
                try
                {
                    if (mDataClient != null)
                    {
                        // Trim makes a box holding only spaces count as empty, and the trimmed
                        // text is what gets wrapped in wildcards.
                        if (tbSearchCarNum.Text.Trim().Length > 0)
                        {
                            // The search text is wrapped in % wildcards and flagged as a
                            // like-match, so it matches anywhere in the field. For example, "AB1"
                            // becomes "%AB1%".
                            mAccessRecFilter.Number = "%" + tbSearchCarNum.Text.Trim() + "%";
                            mAccessRecFilter.NumberLike = true;
                        }
                        else
                        {
                            // Only Number is emptied here. NumberLike keeps whatever the last
                            // non-empty search set, because the filter object is reused.
                            mAccessRecFilter.Number = "";
                        }
                        if (tbSearchDriver.Text.Trim().Length > 0)
                        {
                            // The driver search works the same way: "ann" becomes "%ann%" with
                            // DriverNameLike set.
                            mAccessRecFilter.DriverName = "%" + tbSearchDriver.Text.Trim() + "%";
                            mAccessRecFilter.DriverNameLike = true;
                        }
                        else
                        {
                            mAccessRecFilter.DriverName = "";
                        }

                        // The module filter is applied on every search; it is the module given to
                        // Init.
                        mAccessRecFilter.UnitID = mModuleID;
                        // A null result adds no rows. An exception here goes to the catch below.
                        List<ObnoRel.AccessRecord> res = mDataClient.GetAccessRecords(mAccessRecFilter);
                        if (res != null)
                        {
                            foreach (ObnoRel.AccessRecord dbRec in res)
                            {
                                // LPAccessEntry wraps the record. The row takes the plate and
                                // driver from DBRecord and the two flags from the entry's Rule.
                                LPAccessEntry entry = new LPAccessEntry(dbRec);

                                // Rows.Add() returns the new row's index. Cells are addressed by
                                // column Name, so reordering the columns does not move values into
                                // the wrong column.
                                int index = dataGridViewAccessRecs.Rows.Add();
                                dataGridViewAccessRecs.Rows[index].Cells[colCarNumber.Name].Value = entry.DBRecord.LicensePlateNumber;
                                dataGridViewAccessRecs.Rows[index].Cells[colAllowEnter.Name].Value = entry.Rule.AllowEntrance;
                                dataGridViewAccessRecs.Rows[index].Cells[colAllowExit.Name].Value = entry.Rule.AllowExit;
                                dataGridViewAccessRecs.Rows[index].Cells[colDriver.Name].Value = entry.DBRecord.DriverName;
                                dataGridViewAccessRecs.Rows[index].Cells[colAdvanced.Name].Value = entry.GetAdvancedRulesAsString();

                                // The entry is kept in the row Tag. dataGridViewAccessRecs_Click
                                // casts it back to build the selection, so every row added here
                                // must carry one.
                                dataGridViewAccessRecs.Rows[index].Tag = entry;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Only the exception message is shown; the method then goes on to clear the
                    // grid selection.
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // The grid starts with nothing selected, matching the emptied mSelectedEntires.
            dataGridViewAccessRecs.ClearSelection();
        }

        /// <summary>
        /// Clearing the grid selection keeps it in line with an empty mSelectedEntires.
        /// </summary>
        private void HideEditPanel()
        {
            // Called at construction and after Save, Cancel or a click that selects nothing. Those
            // callers empty mSelectedEntires themselves; this method does not.
            panelLPEntryEdit.Hide();
            dataGridViewAccessRecs.ClearSelection();
        }

        private void ShowEditPanel()
        {
            // The panel is shown before ShowSelectedEntries and Focus, because a control inside a
            // hidden panel cannot take focus.
            panelLPEntryEdit.Show();

            ShowSelectedEntries();

            // The plate text is selected so typing replaces it.
            tbCarNumber.Focus();
            tbCarNumber.SelectAll();
        }

        /// <summary>
        /// The module this control serves. Only Init sets it, and it is null until then.
        /// </summary>
        private string mModuleID;

        /// <summary>
        /// Loads the form from mSelectedEntires. It first resets every box to plain Unchecked and
        /// the time pickers to now, then sets each field: one entry shows its own value, and
        /// several show the value they share. A flag that differs among several entries goes
        /// Indeterminate, and a date or time that differs gets an entry in mMixedPickers. The plate
        /// and driver are shown only for a single entry. The time window and weekly schedule are
        /// loaded only when the advanced box ends up Checked or Indeterminate.
        /// </summary>
        private void ShowSelectedEntries()
        {
            // The shown callers reach this with at least one entry. With none, the whole block is
            // skipped and the panel keeps its previous values.
            if (mSelectedEntires.Count > 0)
            {
                // Cleared each time, so a picker that was mixed in an earlier selection is not
                // treated as mixed now.
                mMixedPickers.Clear();

                // ThreeState is turned off first so that Checked = false gives a plain Unchecked
                // box. It is turned back on below only for a flag whose value differs across the
                // selection, so Indeterminate always means mixed.
                cbAllModules.ThreeState = false;
                cbAllowEntrance.ThreeState = false;
                cbAllowExit.ThreeState = false;
                cbAdvancedRules.ThreeState = false;
                cbUseTimeDiapason.ThreeState = false;
                cbUseWeeklyChedule.ThreeState = false;
                cbMon.ThreeState = false;
                cbTue.ThreeState = false;
                cbWed.ThreeState = false;
                cbThu.ThreeState = false;
                cbFri.ThreeState = false;
                cbSat.ThreeState = false;
                cbSun.ThreeState = false;

                cbAllModules.Checked = false;

                cbAllowEntrance.Checked = false;
                cbAllowExit.Checked = false;
                cbAdvancedRules.Checked = false;
                cbUseTimeDiapason.Checked = false;
                cbUseWeeklyChedule.Checked = false;
                cbMon.Checked = false;
                cbTue.Checked = false;
                cbWed.Checked = false;
                cbThu.Checked = false;
                cbFri.Checked = false;
                cbSat.Checked = false;
                cbSun.Checked = false;

                cbAllModules.Checked = false;

                // Both time pickers start at the current time. Further down, a single entry's
                // window or a time the entries share replaces it, and a differing time keeps it.
                dtpTimeDiapasonFrom.Value = DateTime.Now;
                dtpTimeDiapasonTo.Value = DateTime.Now;

                // One selection shows that entry's values. Several leave the text boxes empty, and
                // a validity date that differs among them at MinDate or MaxDate; saveSelectedEntries
                // treats the empty texts and those untouched dates as keep.
                if (Shared(item => item.DBRecord.UnitID.Length == 0))
                {
                    // Shared compares the booleans, not the ids. Entries with UnitIDs "" and "M1"
                    // give true and false, so the box goes Indeterminate. Entries with "M1" and
                    // "M2" both give false, so the box shows plain Unchecked.
                    if (mSelectedEntires[0].DBRecord != null)
                    {
                        try
                        {
                            // An empty UnitID is how a record visible in all modules is stored.
                            // Entries that differ in it show Indeterminate, and saving keeps
                            // each one's own.
                            cbAllModules.Checked = mSelectedEntires[0].DBRecord.UnitID.Length == 0;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else
                {
                    // ThreeState is set before Indeterminate so that the user's clicks can return
                    // to Indeterminate, which buttonSave_Click treats as keeping each entry's
                    // UnitID.
                    cbAllModules.ThreeState = true;
                    cbAllModules.CheckState = CheckState.Indeterminate;
                }

                if (mSelectedEntires.Count == 1)
                {
                    if (mSelectedEntires[0].DBRecord != null)
                    {
                        try
                        {
                            // A single entry's plate is shown as stored; the box upper-cases only
                            // what the user types into it.
                            tbCarNumber.Text = mSelectedEntires[0].DBRecord.LicensePlateNumber;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else
                {
                    tbCarNumber.Text = "";
                }

                if (Shared(item => item.DBRecord.ValidFrom))
                {
                    // Shared here is exact DateTime equality, so two entries one second apart
                    // count as different and take the else branch.
                    if (mSelectedEntires[0].DBRecord != null)
                    {
                        try
                        {
                            dateTimePickerValidFrom.Value = mSelectedEntires[0].DBRecord.ValidFrom;
                        }
                        catch (Exception)
                        {
                            // A ValidFrom below the picker's MinDate, such as DateTime.MinValue,
                            // throws and falls back to the earliest date the picker accepts.
                            dateTimePickerValidFrom.Value = dateTimePickerValidTo.MinDate;
                        }
                    }
                }
                else
                {
                    // The To picker's MinDate is used here. No shown code changes either picker's
                    // MinDate, so it equals this picker's own.
                    dateTimePickerValidFrom.Value = dateTimePickerValidTo.MinDate;
                    // The shown value is recorded so that IsSet can tell whether the user moved
                    // the picker. Example: two entries with different ValidFrom dates. Leaving the
                    // picker at MinDate keeps each entry's own date, and picking a date writes
                    // that date to both. Setting the picker back to exactly MinDate counts as
                    // untouched.
                    mMixedPickers[dateTimePickerValidFrom] = dateTimePickerValidFrom.Value;
                }

                if (Shared(item => item.DBRecord.ValidTo))
                {
                    if (mSelectedEntires[0].DBRecord != null)
                    {
                        try
                        {
                            dateTimePickerValidTo.Value = mSelectedEntires[0].DBRecord.ValidTo;
                        }
                        catch (Exception)
                        {
                            // A value past the picker's MaxDate throws
                            // ArgumentOutOfRangeException. A new entry from buttonAdd_Click
                            // carries DateTime.MaxValue, which is past MaxDate, so it lands here
                            // and the picker shows MaxDate instead.
                            dateTimePickerValidTo.Value = dateTimePickerValidTo.MaxDate;
                        }
                    }
                }
                else
                {
                    // A differing ValidTo is shown as MaxDate and recorded in the same way.
                    dateTimePickerValidTo.Value = dateTimePickerValidTo.MaxDate;
                    mMixedPickers[dateTimePickerValidTo] = dateTimePickerValidTo.Value;
                }

                if (mSelectedEntires.Count == 1)
                {
                    if (mSelectedEntires[0].DBRecord != null)
                    {
                        try
                        {
                            // The driver name is shown only for a single entry, as the plate is.
                            tbDriverName.Text = mSelectedEntires[0].DBRecord.DriverName;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else
                {
                    tbDriverName.Text = "";
                }

                // полета entrance
                if (mSelectedEntires.Count == 1)
                {
                    if (mSelectedEntires[0].DBRecord != null)
                    {
                        try
                        {
                            // A single entry's flag is shown directly. ThreeState stays off, so
                            // the user can pick only Checked or Unchecked.
                            cbAllowEntrance.CheckState = mSelectedEntires[0].Rule.AllowEntrance ? CheckState.Checked : CheckState.Unchecked;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else if (mSelectedEntires[0].DBRecord != null)
                {
                    // The first entry is the reference; a single mismatch is enough to show
                    // Indeterminate.
                    bool allEqual = true;
                    // Example: AllowEntrance values true, true, false. The loop starts by
                    // comparing entry 0 with itself, matches the second entry, breaks on the
                    // third, and the box goes Indeterminate.
                    bool val = mSelectedEntires[0].Rule.AllowEntrance;
                    foreach (LPAccessEntry item in mSelectedEntires)
                    {
                        if (val != item.Rule.AllowEntrance)
                        {
                            allEqual = false;
                            break;
                        }
                    }
                    try
                    {
                        if (allEqual)
                        {
                            // With ThreeState off this gives plain Checked or Unchecked, and
                            // saving then applies that value to every selected entry.
                            cbAllowEntrance.Checked = val;
                        }
                        else
                        {
                            // ThreeState is turned on only for a mixed flag, so the user's clicks
                            // can come back to Indeterminate and restore "keep each entry's
                            // value".
                            cbAllowEntrance.ThreeState = true;
                            cbAllowEntrance.CheckState = CheckState.Indeterminate;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // allow exit
                if (mSelectedEntires.Count == 1)
                {
                    if (mSelectedEntires[0].DBRecord != null)
                    {
                        try
                        {
                            // The exit flag follows the same rules as the entrance flag.
                            cbAllowExit.CheckState = mSelectedEntires[0].Rule.AllowExit ? CheckState.Checked : CheckState.Unchecked;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else if (mSelectedEntires[0].DBRecord != null)
                {
                    bool allEqual = true;
                    bool val = mSelectedEntires[0].Rule.AllowExit;
                    foreach (LPAccessEntry item in mSelectedEntires)
                    {
                        if (val != item.Rule.AllowExit)
                        {
                            allEqual = false;
                            break;
                        }
                    }
                    try
                    {
                        if (allEqual)
                        {
                            cbAllowExit.Checked = val;
                        }
                        else
                        {
                            cbAllowExit.ThreeState = true;
                            cbAllowExit.CheckState = CheckState.Indeterminate;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }


                // AdvancedRulesEnabled
                if (mSelectedEntires.Count == 1)
                {
                    if (mSelectedEntires[0].DBRecord != null)
                    {
                        try
                        {
                            // Setting this box raises cbAdvancedRules_CheckedChanged, which
                            // enables or disables the group at once.
                            cbAdvancedRules.CheckState = mSelectedEntires[0].Rule.AdvancedRuleEnabled ? CheckState.Checked : CheckState.Unchecked;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else if (mSelectedEntires[0].DBRecord != null)
                {
                    bool allEqual = true;
                    bool val = mSelectedEntires[0].Rule.AdvancedRuleEnabled;
                    foreach (LPAccessEntry item in mSelectedEntires)
                    {
                        if (val != item.Rule.AdvancedRuleEnabled)
                        {
                            allEqual = false;
                            break;
                        }
                    }
                    try
                    {
                        if (allEqual)
                        {
                            cbAdvancedRules.Checked = val;
                        }
                        else
                        {
                            cbAdvancedRules.ThreeState = true;
                            cbAdvancedRules.CheckState = CheckState.Indeterminate;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

            }

            // CheckBox.Checked is true for both Checked and Indeterminate. A mixed advanced flag
            // therefore still enables this group, and its sub-rules are loaded below.
            groupBoxAdvancedRules.Enabled = cbAdvancedRules.Checked;

            // While the group is disabled, the sub-rule boxes keep their reset state.
            // saveSelectedEntries does not read them then, because the advanced box is unchecked.
            if (groupBoxAdvancedRules.Enabled)
            {
                // UseTimeDiapason
                if (mSelectedEntires.Count == 1)
                {
                    if (mSelectedEntires[0].DBRecord != null)
                    {
                        try
                        {
                            cbUseTimeDiapason.CheckState = mSelectedEntires[0].Rule.UseTimeDiapason ? CheckState.Checked : CheckState.Unchecked;
                        }
                        catch (Exception)
                        {
                        }

                        // When the window is off, the pickers keep DateTime.Now from the reset
                        // above.
                        if (mSelectedEntires[0].Rule.UseTimeDiapason)
                        {
                            // The rule's full DateTimes are assigned, and the pickers show only
                            // their time of day.
                            dtpTimeDiapasonFrom.Value = mSelectedEntires[0].Rule.TimeDiapasonFrom;
                            dtpTimeDiapasonTo.Value = mSelectedEntires[0].Rule.TimeDiapasonTo;
                        }
                    }
                }
                else if (mSelectedEntires[0].DBRecord != null)
                {
                    bool allEqual = true;
                    bool val = mSelectedEntires[0].Rule.UseTimeDiapason;
                    foreach (LPAccessEntry item in mSelectedEntires)
                    {
                        if (val != item.Rule.UseTimeDiapason)
                        {
                            allEqual = false;
                            break;
                        }
                    }

                    try
                    {
                        // A time the entries share is shown; one that differs keeps the time of
                        // the reset above, also when the use flag differs.
                        if (Shared(item => item.Rule.TimeDiapasonFrom.TimeOfDay))
                        {
                            // Shared compares only TimeOfDay, so 08:00 stored on different dates
                            // counts as shared. The picker takes entry 0's full DateTime, and on
                            // save that date goes to every entry.
                            dtpTimeDiapasonFrom.Value = mSelectedEntires[0].Rule.TimeDiapasonFrom;
                        }
                        else
                        {
                            // The picker keeps the current time from the reset. Recording it lets
                            // saving leave each entry's own time unless the user changes it.
                            mMixedPickers[dtpTimeDiapasonFrom] = dtpTimeDiapasonFrom.Value;
                        }
                        if (Shared(item => item.Rule.TimeDiapasonTo.TimeOfDay))
                        {
                            dtpTimeDiapasonTo.Value = mSelectedEntires[0].Rule.TimeDiapasonTo;
                        }
                        else
                        {
                            mMixedPickers[dtpTimeDiapasonTo] = dtpTimeDiapasonTo.Value;
                        }

                        // The use flag is settled after the times, so a mixed flag still shows the
                        // times the entries share.
                        if (allEqual)
                        {
                            cbUseTimeDiapason.Checked = val;
                        }
                        else
                        {
                            cbUseTimeDiapason.ThreeState = true;
                            cbUseTimeDiapason.CheckState = CheckState.Indeterminate;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // UseWeekSchedule
                if (mSelectedEntires.Count == 1)
                {
                    if (mSelectedEntires[0].DBRecord != null)
                    {
                        try
                        {
                            cbUseWeeklyChedule.CheckState = mSelectedEntires[0].Rule.UseWeekSchedule ? CheckState.Checked : CheckState.Unchecked;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else
                {
                    // The weekly flag is compared across the entries in the same way as the flags
                    // above.
                    bool allEqual = true;
                    bool val = mSelectedEntires[0].Rule.UseWeekSchedule;
                    foreach (LPAccessEntry item in mSelectedEntires)
                    {
                        if (val != item.Rule.UseWeekSchedule)
                        {
                            allEqual = false;
                            break;
                        }
                    }
                    try
                    {
                        if (allEqual)
                        {
                            cbUseWeeklyChedule.Checked = val;
                        }
                        else
                        {
                            cbUseWeeklyChedule.ThreeState = true;
                            cbUseWeeklyChedule.CheckState = CheckState.Indeterminate;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // ScheduleOnMonday
                if (mSelectedEntires.Count == 1)
                {
                    // The box is set only when the weekly schedule is on and this day is true, so
                    // the ternary always yields Checked. In every other case the box stays
                    // Unchecked from the reset at the top. The other six days work the same way.
                    if (mSelectedEntires[0].Rule.UseWeekSchedule && mSelectedEntires[0].Rule.ScheduleOnMonday)
                    {
                        try
                        {
                            cbMon.CheckState = mSelectedEntires[0].Rule.ScheduleOnMonday ? CheckState.Checked : CheckState.Unchecked;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else
                {
                    // For several entries, the raw day flags are compared whatever UseWeekSchedule
                    // holds. Two entries with Monday true, one of them with the weekly schedule
                    // off, still show Monday as Checked.
                    bool allEqual = true;
                    bool val = mSelectedEntires[0].Rule.ScheduleOnMonday;
                    foreach (LPAccessEntry item in mSelectedEntires)
                    {
                        if (val != item.Rule.ScheduleOnMonday)
                        {
                            allEqual = false;
                            break;
                        }
                    }
                    try
                    {
                        if (allEqual)
                        {
                            cbMon.Checked = val;
                        }
                        else
                        {
                            cbMon.ThreeState = true;
                            cbMon.CheckState = CheckState.Indeterminate;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // ScheduleOnTuesday
                if (mSelectedEntires.Count == 1)
                {
                    // Tuesday through Sunday repeat Monday's rules exactly, for both one entry and
                    // several.
                    if (mSelectedEntires[0].Rule.UseWeekSchedule && mSelectedEntires[0].Rule.ScheduleOnTuesday)
                    {
                        try
                        {
                            cbTue.CheckState = mSelectedEntires[0].Rule.ScheduleOnTuesday ? CheckState.Checked : CheckState.Unchecked;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else
                {
                    bool allEqual = true;
                    bool val = mSelectedEntires[0].Rule.ScheduleOnTuesday;
                    foreach (LPAccessEntry item in mSelectedEntires)
                    {
                        if (val != item.Rule.ScheduleOnTuesday)
                        {
                            allEqual = false;
                            break;
                        }
                    }
                    try
                    {
                        if (allEqual)
                        {
                            cbTue.Checked = val;
                        }
                        else
                        {
                            cbTue.ThreeState = true;
                            cbTue.CheckState = CheckState.Indeterminate;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // ScheduleOnWednesday
                if (mSelectedEntires.Count == 1)
                {
                    if (mSelectedEntires[0].Rule.UseWeekSchedule && mSelectedEntires[0].Rule.ScheduleOnWednesday)
                    {
                        try
                        {
                            cbWed.CheckState = mSelectedEntires[0].Rule.ScheduleOnWednesday ? CheckState.Checked : CheckState.Unchecked;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else
                {
                    bool allEqual = true;
                    bool val = mSelectedEntires[0].Rule.ScheduleOnWednesday;
                    foreach (LPAccessEntry item in mSelectedEntires)
                    {
                        if (val != item.Rule.ScheduleOnWednesday)
                        {
                            allEqual = false;
                            break;
                        }
                    }
                    try
                    {
                        if (allEqual)
                        {
                            cbWed.Checked = val;
                        }
                        else
                        {
                            cbWed.ThreeState = true;
                            cbWed.CheckState = CheckState.Indeterminate;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }


                // ScheduleOnThursday
                if (mSelectedEntires.Count == 1)
                {
                    if (mSelectedEntires[0].Rule.UseWeekSchedule && mSelectedEntires[0].Rule.ScheduleOnThursday)
                    {
                        try
                        {
                            cbThu.CheckState = mSelectedEntires[0].Rule.ScheduleOnThursday ? CheckState.Checked : CheckState.Unchecked;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else
                {
                    bool allEqual = true;
                    bool val = mSelectedEntires[0].Rule.ScheduleOnThursday;
                    foreach (LPAccessEntry item in mSelectedEntires)
                    {
                        if (val != item.Rule.ScheduleOnThursday)
                        {
                            allEqual = false;
                            break;
                        }
                    }
                    try
                    {
                        if (allEqual)
                        {
                            cbThu.Checked = val;
                        }
                        else
                        {
                            cbThu.ThreeState = true;
                            cbThu.CheckState = CheckState.Indeterminate;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // ScheduleOnFriday
                if (mSelectedEntires.Count == 1)
                {
                    if (mSelectedEntires[0].Rule.UseWeekSchedule && mSelectedEntires[0].Rule.ScheduleOnFriday)
                    {
                        try
                        {
                            cbFri.CheckState = mSelectedEntires[0].Rule.ScheduleOnFriday ? CheckState.Checked : CheckState.Unchecked;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else
                {
                    bool allEqual = true;
                    bool val = mSelectedEntires[0].Rule.ScheduleOnFriday;
                    foreach (LPAccessEntry item in mSelectedEntires)
                    {
                        if (val != item.Rule.ScheduleOnFriday)
                        {
                            allEqual = false;
                            break;
                        }
                    }
                    try
                    {
                        if (allEqual)
                        {
                            cbFri.Checked = val;
                        }
                        else
                        {
                            cbFri.ThreeState = true;
                            cbFri.CheckState = CheckState.Indeterminate;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // ScheduleOnSaturday
                if (mSelectedEntires.Count == 1)
                {
                    if (mSelectedEntires[0].Rule.UseWeekSchedule && mSelectedEntires[0].Rule.ScheduleOnSaturday)
                    {
                        try
                        {
                            cbSat.CheckState = mSelectedEntires[0].Rule.ScheduleOnSaturday ? CheckState.Checked : CheckState.Unchecked;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else
                {
                    bool allEqual = true;
                    bool val = mSelectedEntires[0].Rule.ScheduleOnSaturday;
                    foreach (LPAccessEntry item in mSelectedEntires)
                    {
                        if (val != item.Rule.ScheduleOnSaturday)
                        {
                            allEqual = false;
                            break;
                        }
                    }
                    try
                    {
                        if (allEqual)
                        {
                            cbSat.Checked = val;
                        }
                        else
                        {
                            cbSat.ThreeState = true;
                            cbSat.CheckState = CheckState.Indeterminate;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // ScheduleOnSunday
                if (mSelectedEntires.Count == 1)
                {
                    if (mSelectedEntires[0].Rule.UseWeekSchedule && mSelectedEntires[0].Rule.ScheduleOnSunday)
                    {
                        try
                        {
                            cbSun.CheckState = mSelectedEntires[0].Rule.ScheduleOnSunday ? CheckState.Checked : CheckState.Unchecked;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else
                {
                    bool allEqual = true;
                    bool val = mSelectedEntires[0].Rule.ScheduleOnSunday;
                    foreach (LPAccessEntry item in mSelectedEntires)
                    {
                        if (val != item.Rule.ScheduleOnSunday)
                        {
                            allEqual = false;
                            break;
                        }
                    }
                    try
                    {
                        if (allEqual)
                        {
                            cbSun.Checked = val;
                        }
                        else
                        {
                            cbSun.ThreeState = true;
                            cbSun.CheckState = CheckState.Indeterminate;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

            }
            
        }

        /// <summary>
        /// The new entry takes this control's module as its UnitID, so the all-modules box shows
        /// Checked only when that id is empty.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // Add replaces any selection with one new entry, prefilled from the search boxes. The
            // plate search box upper-cases its text, so the plate arrives upper-case.
            mSelectedEntires.Clear();
            LPAccessEntry newEnry = new LPAccessEntry();
            newEnry.DBRecord.UnitID = mModuleID;
            // The plate and driver are prefilled from the search boxes as they stand, without
            // trimming.
            newEnry.DBRecord.LicensePlateNumber = tbSearchCarNum.Text;
            newEnry.DBRecord.DriverName = tbSearchDriver.Text;
            // The current time includes seconds, which the custom picker format does not show;
            // saving writes the picker's Value back.
            newEnry.DBRecord.ValidFrom = DateTime.Now;
            // This is past the picker's MaxDate. ShowSelectedEntries catches that and shows
            // MaxDate, and saving then stores MaxDate.
            newEnry.DBRecord.ValidTo = DateTime.MaxValue;
            // The entry exists only in mSelectedEntires. It reaches the grid after Save stores it
            // and RefreshView reloads.
            mSelectedEntires.Add(newEnry);
            ShowEditPanel();
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // The form is copied into the entries before saving. With no client, the edited
            // entries are never sent and are dropped by the Clear below.
            saveSelectedEntries();

            if (mDataClient != null)
            {
                //save to DB
                foreach (LPAccessEntry item in mSelectedEntires)
                {
                    // UnitID is set after saveSelectedEntries: "" (all modules) when the box is
                    // checked; when it is unchecked, this control's module for an entry visible
                    // in all modules, while an entry of a module keeps it. Indeterminate keeps
                    // each entry's own.
                    if (cbAllModules.CheckState == CheckState.Checked)
                    {
                        item.DBRecord.UnitID = "";
                    }
                    else if (cbAllModules.CheckState == CheckState.Unchecked && item.DBRecord.UnitID.Length == 0)
                    {
                        item.DBRecord.UnitID = mModuleID;
                    }
                    // Entries are saved one at a time. An exception from Save leaves this handler
                    // before the Clear, so the panel stays open with the copied values.
                    item.Save(mDataClient);
                }
            }

            mSelectedEntires.Clear();
            // Reloads from the server so the grid shows what was stored, and empties the selection
            // again.
            RefreshView();
            // Hidden after the reload, so the grid already shows the stored rows when the panel
            // disappears.
            HideEditPanel();
        }

        /// <summary>
        /// Whether every selected entry has the same value of this field.
        /// </summary>
        private bool Shared<T>(Func<LPAccessEntry, T> field)
        {
            // Entry 0 is the reference and is compared with itself. Example: ValidFrom values t,
            // t, u give false at the third entry. Values are compared with Equals, so DateTime and
            // TimeSpan compare exactly and bools compare by value. On an empty list TrueForAll
            // returns true without calling field.
            return mSelectedEntires.TrueForAll(item => field(item).Equals(field(mSelectedEntires[0])));
        }

        /// <summary>
        /// False for a picker of a date or time that differs among the selected entries and that
        /// still shows what ShowSelectedEntries put there.
        /// </summary>
        private bool IsSet(DateTimePicker picker)
        {
            DateTime shown;
            // A picker that is not in the map always counts as set, so a value all entries share
            // is written back even when unchanged. A mixed picker counts as set only once its
            // Value differs from the recorded one.
            return !mMixedPickers.TryGetValue(picker, out shown) || picker.Value != shown;
        }

        /// <summary>
        /// Saves the visible data to the (possibly multiple) selected LPEntry-s
        /// </summary>
        private void saveSelectedEntries()
        {
            // An empty box means keep each entry's own plate. ShowSelectedEntries blanks this box
            // when several entries are selected, so saving without typing leaves their plates as
            // they were. The driver name below follows the same rule.
            if (tbCarNumber.Text != "")
            {
                // This holds for a single entry too: an emptied box keeps the stored plate, so no
                // plate can be set to empty here.
                foreach (LPAccessEntry item in mSelectedEntires)
                {
                    item.DBRecord.LicensePlateNumber = tbCarNumber.Text;
                }
            }

            // A validity date is written to every selected entry, unless it differs among them
            // and the user left its picker as ShowSelectedEntries put it.
            DateTime val = dateTimePickerValidFrom.Value;
            // Example: two entries with the same ValidFrom. The picker is not in mMixedPickers, so
            // IsSet is true and its Value is written to both entries, including seconds the format
            // hides.
            if (IsSet(dateTimePickerValidFrom))
            {
                foreach (LPAccessEntry item in mSelectedEntires)
                {
                    item.DBRecord.ValidFrom = val;
                }
            }

            // The same variable now carries the To value, and ValidTo follows the same rule.
            val = dateTimePickerValidTo.Value;
            if (IsSet(dateTimePickerValidTo))
            {
                foreach (LPAccessEntry item in mSelectedEntires)
                {
                    item.DBRecord.ValidTo = val;
                }
            }

            // As with the plate, an empty driver box cannot clear a stored name.
            if (tbDriverName.Text != "")
            {
                foreach (LPAccessEntry item in mSelectedEntires)
                {
                    item.DBRecord.DriverName = tbDriverName.Text;
                }
            }

            // Indeterminate appears only when the selected entries disagree, and means leave this
            // flag as each entry has it. Checked or Unchecked is applied to all of them.
            if (cbAllowEntrance.CheckState != CheckState.Indeterminate)
            {
                foreach (LPAccessEntry item in mSelectedEntires)
                {
                    // Checked is true for Checked and false for Unchecked, the only two states
                    // that reach this line.
                    item.Rule.AllowEntrance = cbAllowEntrance.Checked;
                }
            }

            if (cbAllowExit.CheckState != CheckState.Indeterminate)
            {
                foreach (LPAccessEntry item in mSelectedEntires)
                {
                    item.Rule.AllowExit = cbAllowExit.Checked;
                }
            }

            if (cbAdvancedRules.CheckState != CheckState.Indeterminate)
            {
                foreach (LPAccessEntry item in mSelectedEntires)
                {
                    // This is written before the sub-rules, but the block below reads the box, not
                    // the entries.
                    item.Rule.AdvancedRuleEnabled = cbAdvancedRules.Checked;
                }
            }

            // Checked is also true when cbAdvancedRules is Indeterminate. With a mixed advanced
            // flag, the time window and weekly fields below are still written to every selected
            // entry.
            if (cbAdvancedRules.Checked)
            {
                // An Indeterminate use flag skips both the flag and the times, even a time the
                // user changed.
                if (cbUseTimeDiapason.CheckState != CheckState.Indeterminate)
                {
                    foreach (LPAccessEntry item in mSelectedEntires)
                    {
                        item.Rule.UseTimeDiapason = cbUseTimeDiapason.Checked;
                        // Both times are copied whenever the use flag is not Indeterminate, even
                        // when it is unchecked, so the stored window follows the pickers; a time
                        // that differs among the entries is copied only once the user sets it.
                        if (IsSet(dtpTimeDiapasonFrom))
                        {
                            item.Rule.TimeDiapasonFrom = dtpTimeDiapasonFrom.Value;
                        }
                        if (IsSet(dtpTimeDiapasonTo))
                        {
                            item.Rule.TimeDiapasonTo = dtpTimeDiapasonTo.Value;
                        }
                    }
                }

                // The weekly flag is written only when it is not mixed.
                if (cbUseWeeklyChedule.CheckState != CheckState.Indeterminate)
                {
                    foreach (LPAccessEntry item in mSelectedEntires)
                    {
                        item.Rule.UseWeekSchedule = cbUseWeeklyChedule.Checked;
                    }
                }

                // Day flags are written only while the weekly box is Checked or Indeterminate.
                // Unchecking it turns UseWeekSchedule off but keeps each entry's stored days.
                if (cbUseWeeklyChedule.Checked)
                {

                    // Example: three entries, two of them with Monday true. The box shows
                    // Indeterminate. Leaving it keeps each entry's value, and clicking it to
                    // Checked sets all three to true.
                    if (cbMon.CheckState != CheckState.Indeterminate)
                    {
                        foreach (LPAccessEntry item in mSelectedEntires)
                        {
                            item.Rule.ScheduleOnMonday = cbMon.Checked;
                        }
                    }

                    if (cbTue.CheckState != CheckState.Indeterminate)
                    {
                        foreach (LPAccessEntry item in mSelectedEntires)
                        {
                            item.Rule.ScheduleOnTuesday = cbTue.Checked;
                        }
                    }

                    if (cbWed.CheckState != CheckState.Indeterminate)
                    {
                        foreach (LPAccessEntry item in mSelectedEntires)
                        {
                            item.Rule.ScheduleOnWednesday = cbWed.Checked;
                        }
                    }

                    if (cbThu.CheckState != CheckState.Indeterminate)
                    {
                        foreach (LPAccessEntry item in mSelectedEntires)
                        {
                            item.Rule.ScheduleOnThursday = cbThu.Checked;
                        }
                    }

                    if (cbFri.CheckState != CheckState.Indeterminate)
                    {
                        foreach (LPAccessEntry item in mSelectedEntires)
                        {
                            item.Rule.ScheduleOnFriday = cbFri.Checked;
                        }
                    }

                    if (cbSat.CheckState != CheckState.Indeterminate)
                    {
                        foreach (LPAccessEntry item in mSelectedEntires)
                        {
                            item.Rule.ScheduleOnSaturday = cbSat.Checked;
                        }
                    }

                    if (cbSun.CheckState != CheckState.Indeterminate)
                    {
                        foreach (LPAccessEntry item in mSelectedEntires)
                        {
                            item.Rule.ScheduleOnSunday = cbSun.Checked;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The form values stay in the controls until the next ShowSelectedEntries overwrites them.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Nothing has been copied into the entries yet, so dropping the selection discards the
            // edits.
            mSelectedEntires.Clear();
            HideEditPanel();
        }

        private void dataGridViewAccessRecs_Click(object sender, EventArgs e)
        {
            // The selection is rebuilt from the grid on every click. A click that leaves no row
            // selected hides the panel and drops the unsaved form values.
            mSelectedEntires.Clear();

            for (int i = 0; i < dataGridViewAccessRecs.SelectedRows.Count; ++i)
            {
                // The SelectedRows order decides which entry is entry 0, the reference for Shared
                // and for the multi-row display. Every row from RefreshView has a Tag, so the cast
                // yields an entry.
                mSelectedEntires.Add((LPAccessEntry)dataGridViewAccessRecs.SelectedRows[i].Tag);
            }

            if (mSelectedEntires.Count > 0)
            {
                // ShowEditPanel reloads the form and discards the unsaved values of the previous
                // selection.
                ShowEditPanel();
            }
            else
            {
                HideEditPanel();
            }
        }

        private void cbUseWeeklyChedule_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            // Deletes the entries of the selected rows, then removes those rows from the grid
            // without reloading. A row whose entry the server did not delete is unselected first,
            // so it stays.
            if (MessageBox.Show("Are you sure you want to delete selected record(s)?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                // Delete returns an int, and only a result of 1 keeps the row selected. With no
                // client, the rows are not touched and stay selected.
                foreach (DataGridViewRow row in dataGridViewAccessRecs.SelectedRows)
                {
                    if (mDataClient != null)
                    {
                        row.Selected = ((LPAccessEntry)row.Tag).Delete(mDataClient) == 1;
                    }
                }

                // SelectedRows is built anew on this read, so it holds only the rows still
                // selected after the loop above, and removing rows does not disturb it.
                // mSelectedEntires and the edit panel are not changed here.
                foreach (DataGridViewRow row in dataGridViewAccessRecs.SelectedRows)
                {
                    // The grid is edited in place instead of calling RefreshView, so the other
                    // search results stay as shown.
                    dataGridViewAccessRecs.Rows.RemoveAt(row.Index);
                }
            }
        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
            // Reloads with the current search boxes. RefreshView empties the selection, while the
            // edit panel stays shown or hidden as it was.
            RefreshView();
        }

        /// <summary>
        /// Keeps the group in step with the box. Checked is true for Indeterminate too, so the
        /// group stays enabled for a mixed selection.
        /// </summary>
        private void cbAdvancedRules_CheckedChanged(object sender, EventArgs e)
        {
            groupBoxAdvancedRules.Enabled = cbAdvancedRules.Checked;
        }

        /// <summary>
        /// This only clears the boxes. The grid keeps its rows until Search runs RefreshView with
        /// the empty filter.
        /// </summary>
        private void btnClearFilter_Click(object sender, EventArgs e)
        {
            // Add also prefills from these boxes, so clearing them also leaves the next new
            // entry's plate and driver empty.
            tbSearchCarNum.Text = "";
            tbSearchDriver.Text = "";
        }

    }
}
