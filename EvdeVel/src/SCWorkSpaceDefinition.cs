/////////////////////////////////////////////////////////////////////
/// SCWorkSpaceDefinition - this is the single entry point for your plugin 
/// - one and only one plugin definition is allowed in each plugin dll.
/// 
/// A plugin definition deliver ViewItemPlugin and WorkSpacePlugin 
/// implementations depending on the client's current context.
/// The Init() method is called when the class has been instantiated
/// and all collections collected in the Init() method are returned to 
/// the caller as needed (in the ViewItemPlugins or WorkSpacePlugins 
/// properties defined in the VideoOS.Platform.PluginDefinition 
/// base class).
/// 

using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using VideoOS.Platform;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Client;
using VideoOS.Platform.UI;


namespace EvdeVel
{
    /// <summary>
    /// Enables a Plugin mechanism - a SupportControl.
    /// </summary>
    public class SCWorkSpaceDefinition : PluginDefinition
    {
        /// <summary>
        /// The lists are created once and handed out by reference through the overriding
        /// properties, so the client sees whatever Init adds and Close clears.
        /// </summary>
        List<WorkSpacePlugin> _workSpacePlugins = new List<WorkSpacePlugin>();
        List<ViewItemPlugin> _workSpaceViewItemPlugins = new List<ViewItemPlugin>();
        List<SidePanelPlugin> _workSpaceSidePanelPlugins = new List<SidePanelPlugin>();

        /// <summary>
        /// Init() is the very first thing called on a plugin before any other methods. Init() is called when the 
        /// PluginDefinition have been instantiated.
        /// </summary>
        public override void Init()
        {
            // Populate these collections only when running inside the Smart Client:
            if (EnvironmentManager.Instance.EnvironmentType == EnvironmentType.SmartClient)
            {
                // Outside the Smart Client the lists stay empty, so no workspace, view item or side
                // panel is offered there.
                _workSpacePlugins.Add(new SCPlugin());
                _workSpaceViewItemPlugins.Add(new SCViewPlugin());
                _workSpaceSidePanelPlugins.Add(new SCSidePanelPlugin());
            }
        }

        /// <summary>
        /// Opposite to Init() this method is called when we close the plugin and shuts down.
        /// </summary>
        public override void Close()
        {
            // Clearing rather than replacing keeps the same list instances the properties return.
            _workSpacePlugins.Clear();
            _workSpaceViewItemPlugins.Clear();
            _workSpaceSidePanelPlugins.Clear();
        }

        /// <summary>
        /// The Id associated with the 'Setup Position' in the client.
        /// </summary>
        public override System.Guid Id
        {
            // A new Guid is built from the same literal on every read, so the value stays fixed
            // across calls and runs; changing it changes this plugin's identity in the client.
            get { return new System.Guid("DE5ADC19-3CB9-4B98-8253-9510BE16FDD3"); }
        }

        /// <summary>
        /// If plugin supports shared environments, specify the Id of the parent node
        /// If the plugin does not support a shared environment, simply return Guid.Empty.
        /// </summary>
        public override System.Guid SharedNodeId
        {
            get { return System.Guid.Empty; }
        }

        /// <summary>
        /// The Name associated with the 'Setup Position' in the client.
        /// If the string is empty or null, the name will not be changed.
        /// </summary>
        public override string Name
        {
            get { return ""; }
        }

        /// <summary>
        /// Get the Icon associated with the 'Setup Position' in the client.
        /// </summary>
        public override Image Icon
        {
            get { return Util.ImageList.Images[Util.SDK_VSIx]; }
        }

        /// <summary>
        /// The manufacturer is displayed in the setup mode for a given plugin.
        /// </summary>
        public override string Manufacturer
        {
            get { return "DorraDor"; }
        }

        /// <summary>
        /// The version is displayed in the setup mode for a given plugin.
        /// </summary>
        public override string VersionString
        {
            get { return "1.0.0.0"; }
        }

        /// <summary>
        /// Collection of WorkSpace plugins which defines new work spaces.
        /// </summary>
        public override List<WorkSpacePlugin> WorkSpacePlugins
        {
            get { return _workSpacePlugins; }
        }

        /// <summary>
        /// Collections of View Item plugins which defines new view item types.
        /// </summary>
        public override List<ViewItemPlugin> ViewItemPlugins
        {
            get { return _workSpaceViewItemPlugins; }
        }

        /// <summary>
        /// Collections of Side Panel plugins which defines new task side panel types.
        /// </summary>
        public override List<SidePanelPlugin> SidePanelPlugins
        {
            get { return _workSpaceSidePanelPlugins; }
        }

        /// <summary>
        /// Generate user control that will appear when the plugin is selected in setup mode.
        /// </summary>
        /// <returns>No user control is provided</returns>
        public override UserControl GenerateUserControl()
        {
            return null;
        }

        /// <summary>
        /// List of setup items for this plugin.
        /// </summary>
        public override List<ItemNode> ItemNodes
        {
            get
            {
                // A new empty list on every read, so no setup items appear, and anything a caller
                // adds to the returned list is gone on the next read.
                return new List<ItemNode>();
            }
        }
    }
}
