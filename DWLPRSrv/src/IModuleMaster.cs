using System.Collections.Generic;
using System.Windows.Forms;
using ObnoRel;

namespace DWLPRSrv
{
    /// <summary>
    /// Modules have access to the server throught this interface.
    /// </summary>
   public interface IModuleMaster
    {
        /// <summary>
        /// Get the connected cameras.
        /// </summary>
        /// <returns>List of cameras.</returns>
        List<ICamera> GetCameras();

        /// <summary>
        /// Client connection to database resides here.
        /// </summary>
        /// <returns>Client connection to database.</returns>
        DataServerClient GetClient();

        //get sensor
        ISensor GetSensor();

        /// <summary>
        /// Folder where server configuration is saved.
        /// </summary>
        /// <returns>Path of configuration.</returns>
        string GetConfigFolder();

        /// <summary>
        /// Every module MUST call this on start and stop. This doesn't start or stop the module.
        /// </summary>
        /// <param name="sender">Called by module.</param>
        /// <returns>True if license check passed.</returns>
        bool CheckLic(IModule sender);

        // special event that can be correlated with other recorded data
        void FireServerEvent(int eventID, byte[] param);
    }
}
