/////////////////////////////////////////////////////////////////////
/// SCViewItemManager is an instance of a ViewItemManager - an  
/// object whose primary purpose is to generate ViewItemUserControl 
/// and related property controls which is the visual part of a 
/// view item.
/// 
/// The SCViewItemManager is delivered by SCViewPlugin (see SCViewPlugin.cs).
/// 

using System.Windows.Forms;

using VideoOS.Platform;
using VideoOS.Platform.Client;

namespace EvdeVel
{
    /// <summary>
    /// The standard design pattern for a view item manager
    /// </summary>
    public class SCViewItemManager : ViewItemManager
    {
        /// <summary>
        /// One control instance per manager, returned on every call below, so every view item this
        /// manager produces shows the same control.
        /// </summary>
        private SCViewControl viewControl = new SCViewControl();

        public SCViewItemManager()
            : base("SCViewItemManager")
        {
        }

        /// <summary>
        /// Create ViewItemUserControl for a SCViewItemManager
        /// </summary>
        public override ViewItemUserControl GenerateViewItemUserControl()
        {
            return viewControl;
        }

        /// <summary>
        /// Create PropertiesUserControl for a SCViewItemManager
        /// </summary>
        public override PropertiesUserControl GeneratePropertiesUserControl()
        {
            // A new, empty properties control on each call; it adds no settings of its own.
            return new PropertiesUserControl();
        }
    }
}
