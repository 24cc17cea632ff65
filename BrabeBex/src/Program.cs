/*
 * Lets this executable install or remove itself as a Windows service, or run as one. With
 * arguments, they form a command; with none, Service1 is handed to the service control manager.
 */
using System;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Configuration.Install;

namespace BrabeBex
{
    static class Program
    {
        static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                try
                {
                    // Arguments are joined with no separator, so any text other than the two cases
                    // below does nothing and exits normally.
                    string s = String.Concat(args);
                    switch (s)
                    {
                        case "--install":
                            ManagedInstallerClass.InstallHelper(new string[]{ Assembly.GetExecutingAssembly().Location});
                            break;
                        case "--uninstall":
                            ManagedInstallerClass.InstallHelper(new string[] {"/u", Assembly.GetExecutingAssembly().Location });
                            break;

                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    // Installer failures print only the message and report exit code 1.
                    Environment.ExitCode = 1;
                }
            }
            else
            {
                ServiceBase[] ServicesToRun;
                ServicesToRun = new ServiceBase[]
                {
                    new Service1()
                };

                ServiceBase.Run(ServicesToRun);
            }
        }
    }
}
