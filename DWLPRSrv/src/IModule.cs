using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ObnoRel;

namespace DWLPRSrv
{
    /// <summary>
    /// A module has to provide a control and a display name (the display name is shown in module selection combo box).
    /// </summary>
    public interface IModule
    {
        /// <summary>
        /// Initialization.
        /// </summary>
        /// <param name="master">Object used to acces DWLPR server resources.</param>
        /// <param name="moduleID">ID of the module. Use this along with config folder for module settings that require writing back _singularly_ to a small file.
        /// Use the database for structured data for multiple modules.</param>
        void Init(IModuleMaster master, string moduleID);

        /// <summary>
        /// Module control to be added to the administrator tab page.
        /// </summary>
        /// <returns>Main control.</returns>
        Control GetControl();

        /// <summary>
        /// Displayed on the list at selection. Make if different from all the other modules.
        /// </summary>
        string DispName { get; }

        /// <summary>
        /// List of license IDs needed to run this module. ID is the index in the list of licenses in the security control. 
        /// The index start from 2. The first master license has index 0 and software decoding license has the index 1.
        /// </summary>
        /// <returns>The list of license IDs needed to run this module, or empty list if none.</returns>
        List<int> GetLicID();
    }
}
