using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using ObnoRel;
using LPPASSLib;
using System.Resources;

namespace DWBarrierClientPlugin
{
    // Inherit ObnoRel.IClientPlugin in order to
    // Become member of LPR's plugin list
    public partial class LPPASSClientControl : UserControl, IClientPlugin
    {
        private string name = "DorraDor Barrier client Plugin";

        // host interface
        private IClientMaster mMaster;
        // access table
        private LPAccessForm mAccessForm;

        //Configuration
        private LPClientConfiguration m_oConfiguration = new LPClientConfiguration();

        // creates a client plug-in
        public LPPASSClientControl()
        {
            InitializeComponent();
        }

        //  Must return name of plugin to LPR Client
        public string DispName { get { return name; } }

        // Return GUI of the plugin
        public System.Windows.Forms.Control GetControl()
        {
            return this;
        }

        // Apply current LPR Client language to the GUI controls
        public void AdjustCulture()
        {
            // The base name must match the embedded resource name, and the lookup uses the
            // application's current culture.
            ResourceManager rm = new ResourceManager("DWBarrierClientPlugin.Language", this.GetType().Assembly);
            System.Globalization.CultureInfo ci = System.Windows.Forms.Application.CurrentCulture;

            this.butManageAccessTable.Text = rm.GetString("butManageAccessTable", ci);
            this.cbShowOnlyBarrierRecs.Text = rm.GetString("cbShowOnlyBarrierRecs", ci);
        }

        // Initilize LPR Client plugin
        public void Init(IClientMaster master)
        {
            // Load must run before the checkbox is set below, because setting Checked raises
            // CheckedChanged, which saves the configuration back.
            m_oConfiguration.Load();


            // Store parent interface
            mMaster = master;
            // Register event handler
            mMaster.OnSearchButtonClick += mMaster_OnSearchButtonClick;

            // init settings
            cbShowOnlyBarrierRecs.Checked = m_oConfiguration.ShowBarrierRecs;
        }

        /// <summary>
        /// This handler is called when when user click [Search] 
        /// button on LPR Client UI
        /// 
        /// There we query records from DB according to
        /// 'Plugin-specific filter' checbox (that forms additional SQL
        ///  condition) and push them to grid
        /// </summary>
        /// <param name="sender"></param>
        void mMaster_OnSearchButtonClick(object sender)
        {
            Cursor oldCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;

            try
            {
                // If the connection check fails, nothing is queried and the grid keeps its current
                // rows.
                if (mMaster.CheckConnection())
                {
                    // Checked adds an extra condition on the Comments column to the host's own
                    // search filter; unchecked passes an empty extra condition, so all matching
                    // records are listed.
                    if (cbShowOnlyBarrierRecs.Checked == true)
                    {
                        // obtain query filter from host
                        // this will return all settings user has entered
                        // into LPR client search area (date, partial name, 
                        // confidence, country and combo items)
                        LicensePlateFilter filter = mMaster.GetFilter();

                        // obtain records from the base
                        LicensePlateCollection records =
                            mMaster.GetClient().GetRecords(filter, true, "AND $$MAIN_FILTER$$ AND Comments LIKE '[LPP]%'");

                        // populate the grid with records
                        // in the LicensePlates Grid
                        mMaster.Populate(records);
                    }
                    else
                    {
                        // obtain query filter from host
                        // this will return all settings user has entered
                        // into LPR client search area (date, partial name, 
                        // confidence, country and combo items)
                        LicensePlateFilter filter = mMaster.GetFilter();

                        // obtain records from the base
                        LicensePlateCollection records =
                            mMaster.GetClient().GetRecords(filter, true, "");

                        // populate the grid with records
                        // in the LicensePlates Grid
                        mMaster.Populate(records);
                    }
                }
            }
            catch (Exception ex)
            {
                // The wait cursor is restored before the modal error box so it does not stay on
                // while the message is shown.
                this.Cursor = oldCursor;
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            this.Cursor = oldCursor;
        }

        /// <summary>
        /// Called when [Access Table ...] button is clicked.
        /// 
        /// Just shows the access table form and hosts it in
        /// LPR client. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void butManageAccessTable_Click(object sender, EventArgs e)
        {


            //  Bring your application access table
            if (mAccessForm != null && mAccessForm.Visible)
            {
                // Only one access form is kept while it is visible; a closed or hidden one is
                // replaced by a new instance below.
                mAccessForm.Activate();
                return;
            }

            mAccessForm = new LPPASSLib.LPAccessForm();
            // Theming is applied before Init and Show so the form appears already styled by the
            // host.
            mMaster.SetUIControlForAutoTheming(mAccessForm);

            // Retrieve LPClient interface from mMaster and init access form with
            // passed criteria
            mAccessForm.LPControl.Init(mMaster.GetClient(), "");
              
            try
            {
                //Show access table 
                mAccessForm.Show(this);
            }
            catch (Exception)
            {
            }
        }

        private void cbShowOnlyBarrierRecs_CheckedChanged(object sender, EventArgs e)
        {
            // This runs on every toggle, including the one raised from Init when the loaded value
            // differs from the default, so the setting persists at once.
            m_oConfiguration.ShowBarrierRecs = cbShowOnlyBarrierRecs.Checked;
            m_oConfiguration.Save();
        }

		// Register to event handlers for these plugin to handle
		// @return: local list of registered event names to register on host
		public System.Collections.Generic.List<int> RegisteredEvents
		{
			// A new empty list is returned on each read, so the host registers no events for this
			// plug-in.
			get {
				//the plugin works with local events only
				return new System.Collections.Generic.List<int>();
			}
		}

    }
}
