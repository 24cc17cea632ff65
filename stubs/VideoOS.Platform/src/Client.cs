// Stand-in (stubs/VideoOS.Platform) for the Smart Client's plug-in types: workspaces, the view
// items placed in a workspace's view, side panels, and the controls they hand to the host. The
// host (here examples/SmartClientHost) reads a workspace's view from its ViewAndLayoutItem.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace VideoOS.Platform.Client
{
    public abstract class WorkSpacePlugin
    {
        public abstract Guid Id { get; }
        public abstract string Name { get; }
        public abstract bool IsSetupStateSupported { get; }
        public abstract void Init();
        public abstract void Close();

        public ViewAndLayoutItem ViewAndLayoutItem { get; private set; }

        /// <summary>
        /// Gives the workspace its view; the stand-in keeps no saved layout, so the view starts empty.
        /// </summary>
        protected void LoadProperties(bool defaultLayout)
        {
            ViewAndLayoutItem = new ViewAndLayoutItem();
        }
    }

    /// <summary>
    /// A workspace's view: the view items in it, by position.
    /// </summary>
    public class ViewAndLayoutItem
    {
        public string Name { get; set; }

        public List<ViewItemPlugin> ViewItemPlugins { get; } = new List<ViewItemPlugin>();

        public void InsertViewItemPlugin(int index, ViewItemPlugin viewItemPlugin, Dictionary<string, string> properties)
        {
            ViewItemPlugins.Insert(index, viewItemPlugin);
        }
    }

    public abstract class ViewItemPlugin
    {
        public abstract Guid Id { get; }
        public abstract Image Icon { get; }
        public abstract string Name { get; }

        public virtual bool HideSetupItem
        {
            get { return false; }
        }

        public abstract ViewItemManager GenerateViewItemManager();
        public abstract void Init();
        public abstract void Close();
    }

    public abstract class ViewItemManager
    {
        protected ViewItemManager(string name)
        {
        }

        public abstract ViewItemUserControl GenerateViewItemUserControl();
        public abstract PropertiesUserControl GeneratePropertiesUserControl();
    }

    public class ViewItemUserControl : UserControl
    {
    }

    public class PropertiesUserControl : UserControl
    {
    }

    public enum WorkSpaceState
    {
        Normal
    }

    /// <summary>
    /// Where a side panel is shown: in the workspace with this Id, in these states.
    /// </summary>
    public class SidePanelPlaceDefinition
    {
        public Guid WorkSpaceId { get; set; }
        public List<WorkSpaceState> WorkSpaceStates { get; set; }
    }

    public abstract class SidePanelPlugin
    {
        public abstract Guid Id { get; }
        public abstract string Name { get; }
        public abstract void Init();
        public abstract void Close();
        public abstract SidePanelUserControl GenerateUserControl();
        public abstract List<SidePanelPlaceDefinition> SidePanelPlaceDefinitions { get; }
    }

    public class SidePanelUserControl : UserControl
    {
    }
}
