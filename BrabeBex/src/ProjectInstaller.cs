using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace BrabeBex
{
    /// <summary>
    /// Run by "BrabeBex.exe --install" and "--uninstall": registers the data server as a service
    /// under the name that the settings tool (DWLPRDataSrvMng) stops and starts.
    /// </summary>
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            ServiceProcessInstaller processInstaller = new ServiceProcessInstaller();
            processInstaller.Account = ServiceAccount.LocalSystem;

            ServiceInstaller serviceInstaller = new ServiceInstaller();
            serviceInstaller.ServiceName = "MiveZo";

            Installers.Add(processInstaller);
            Installers.Add(serviceInstaller);
        }
    }
}
