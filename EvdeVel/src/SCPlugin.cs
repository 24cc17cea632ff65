using System;
using System.Collections.Generic;
using System.Drawing;
using VideoOS.Platform;
using VideoOS.Platform.Client;
using VideoOS.Platform.Messaging;
using VideoOS.Platform.ConfigurationItems;
using VideoOS.Platform.Data;

namespace EvdeVel
{
    /// <summary>
    /// SCPlugin represents a work space plugin.
    /// It is instantiated in the PluginDefinition's Init()
    /// </summary>
    public class SCPlugin : WorkSpacePlugin
    {
        /// <summary>
        /// Id for this WorkSpacePlugin.
        /// </summary>
        public static Guid SCPluginId = new Guid("7A4B0042-0A32-4F97-B0B7-4736D0401308");

        /// <summary>
        /// Id for this WorkSpacePlugin.
        /// </summary>
        public override Guid Id
        {
            // The same static Guid that SCSidePanelPlugin uses as its WorkSpaceId, so both move
            // together if it changes.
            get { return SCPluginId; }
        }

        /// <summary>
        /// Name the plugin instance - it will also be the name of the view and the work space.
        /// </summary>
        public override string Name
        {
            get { return "DorraDor Barrier"; }
        }


        /// <summary>
        /// Indicate that we support Normal mode only.
        /// </summary>
        public override bool IsSetupStateSupported
        {
            // Only Normal mode, which matches the side panel placement that lists
            // WorkSpaceState.Normal alone.
            get { return false; }
        }

        /// <summary>
        /// Use this function to populate the view with the default view item.
        /// </summary>
        public override void Init()
        {
            // Called first so ViewAndLayoutItem is set up before it is named and filled below.
            LoadProperties(true);

            // The view takes the workspace name, "DorraDor Barrier".
            ViewAndLayoutItem.Name = Name;

            // insert view item at position 0:
            ViewAndLayoutItem.InsertViewItemPlugin(0, new SCViewPlugin(), new Dictionary<string, string>());
        }
        
        /// <summary>
        /// Nothing to be done in here.
        /// </summary>
        public override void Close()
        {
        }
    }

    class SCSidePanelPlugin : SidePanelPlugin
    {
        private List<SidePanelPlaceDefinition> _sidePanelPlaceDefinitions;

        public override Guid Id
        {
            get { return new Guid("3EE1E012-7997-4ACE-B193-520272239523"); }
        }

        public override string Name
        {
            get { return "Settings"; }
        }

        public override void Init()
        {
            // Ties the panel to this workspace's Id in Normal state only.
            _sidePanelPlaceDefinitions = new List<SidePanelPlaceDefinition> { new SidePanelPlaceDefinition { WorkSpaceId = SCPlugin.SCPluginId, WorkSpaceStates = new List<WorkSpaceState>{WorkSpaceState.Normal}}};
        }

        public override void Close()
        {
        }

        public override SidePanelUserControl GenerateUserControl()
        {
            // A new plain panel on each call, with only its background set.
            return new SidePanelUserControl() { BackColor = Color.Azure };
        }
        public override List<SidePanelPlaceDefinition> SidePanelPlaceDefinitions
        {
            // Stays null until Init has run.
            get { return _sidePanelPlaceDefinitions; }
        }
    }
}
