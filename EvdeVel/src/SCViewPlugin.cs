using System.Drawing;
using System.Reflection;
using VideoOS.Platform.Client;

namespace EvdeVel
{
	/// <summary>
	/// SCViewPlugin - a view plugin - is a metadata object that describes a ViewItem manager (it's UserControl types) and its capabilities.
    /// 
    /// This object is registered as a ViewItemPlugin and describes relevant information like Name and Icon. The ViewItemManager
    /// and its related classes (property classes and ViewItemUserControl) implements the actual functionality.
	/// </summary>
	public class SCViewPlugin : ViewItemPlugin
    {
        /// <summary>
        /// The icon defined for the view item.
        /// </summary>
        protected internal static Image _treeNodeImage;
        
        public SCViewPlugin()
        {
            // Load a image as icon presented in various places in the Client:
            Assembly tempAssembly = Assembly.GetExecutingAssembly();
            string _baseName = tempAssembly.GetName().Name;
            // The resource name is the assembly name plus ".Resources.WorkSpace.ico"; renaming the
            // assembly or moving the icon makes GetManifestResourceStream return null and
            // Image.FromStream throw. Each construction overwrites the static field, so all
            // instances report the most recently loaded image.
            _treeNodeImage = Image.FromStream(tempAssembly.GetManifestResourceStream(_baseName + ".Resources.WorkSpace.ico"));
        }

		/// <summary>
        /// The Id of the view item plugin.
        /// </summary>
        public override System.Guid Id
        {
            get { return new System.Guid("820A3F78-EF3C-4B23-8A6D-D9291F4E3CBD"); }
        }

        /// <summary>
        /// The icon for a view (the icon is loaded in the constructor and stored in a static field).
        /// </summary>
        public override Image Icon
        {
            get { return _treeNodeImage; }
        }

        /// <summary>
        /// The name of the view item in a logical sense - this is also the name of the view pane inside the work space.
        /// </summary>
        public override string Name
        {
            get { return "WorkSpace Plugin View Item"; }
        }

        /// <summary>
        /// Setup item is hidden.
        /// </summary>
        public override bool HideSetupItem
        {
            // Hidden from setup lists; SCPlugin.Init places the view item itself.
            get { return true; }
        }

        /// <summary>
        /// Deliver a new SCViewItemManager: the client asks for one for each view item
        /// </summary>
        /// <returns>The SCViewItemManager</returns>
        public override ViewItemManager GenerateViewItemManager()
        {
            return new SCViewItemManager();
        }
        
        /// <summary>
        /// Event after class construction.
        /// </summary>
        public override void Init()
        {
        }
        
        /// <summary>
        /// Event before class destruction.
        /// </summary>        
        public override void Close()
        {
        }
    }
}
