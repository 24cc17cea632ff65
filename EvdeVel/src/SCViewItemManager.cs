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
        public SCViewItemManager()
            : base("SCViewItemManager")
        {
        }

        /// <summary>
        /// Create ViewItemUserControl for a SCViewItemManager: a new one each time the view item is
        /// shown, as the client disposes the one it had
        /// </summary>
        public override ViewItemUserControl GenerateViewItemUserControl()
        {
            return new SCViewControl();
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
