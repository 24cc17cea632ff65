// Stand-in (stubs/VideoOS.Platform) for the Smart Client's side of the video-management SDK: the
// plug-in definition a Smart Client plug-in derives from, and the environment, which always
// reports a Smart Client. There is no theming renderer, so a control registered for auto-theming
// keeps its own colours.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Client;

namespace VideoOS.Platform
{
    /// <summary>
    /// The one entry point of a plug-in: the host creates it, calls Init and then reads the lists.
    /// </summary>
    public abstract class PluginDefinition
    {
        public abstract void Init();
        public abstract void Close();
        public abstract Guid Id { get; }
        public abstract Guid SharedNodeId { get; }
        public abstract string Name { get; }
        public abstract Image Icon { get; }
        public abstract string Manufacturer { get; }
        public abstract string VersionString { get; }
        public abstract List<WorkSpacePlugin> WorkSpacePlugins { get; }
        public abstract List<ViewItemPlugin> ViewItemPlugins { get; }
        public abstract List<SidePanelPlugin> SidePanelPlugins { get; }
        public abstract UserControl GenerateUserControl();
        public abstract List<ItemNode> ItemNodes { get; }
    }

    public enum EnvironmentType
    {
        SmartClient
    }

    public enum Mode
    {
        RemoteClient
    }

    public class EnvironmentManager
    {
        public static readonly EnvironmentManager Instance = new EnvironmentManager();

        public EnvironmentType EnvironmentType
        {
            get { return EnvironmentType.SmartClient; }
        }

        public Mode Mode { get; set; }
    }

    public class ClientControl
    {
        public static readonly ClientControl Instance = new ClientControl();

        public void RegisterUIControlForAutoTheming(Control control)
        {
        }
    }
}

namespace VideoOS.Platform.Admin
{
    /// <summary>
    /// A setup item of a plug-in.
    /// </summary>
    public class ItemNode
    {
    }
}

namespace VideoOS.Platform.UI
{
    public static partial class Util
    {
        /// <summary>
        /// The SDK's icons; the stand-in has one blank icon, at SDK_VSIx.
        /// </summary>
        public static readonly ImageList ImageList = new ImageList { Images = { new Bitmap(16, 16) } };

        public static readonly int SDK_VSIx = 0;
    }
}

// Namespaces a plug-in imports without using a type of them.
namespace VideoOS.Platform.Messaging { internal class NamespaceMarker { } }
namespace VideoOS.Platform.ConfigurationItems { internal class NamespaceMarker { } }
namespace VideoOS.Platform.Data { internal class NamespaceMarker { } }
