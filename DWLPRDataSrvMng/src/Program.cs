/*
 * Entry point with two modes. Any argument makes it a command-line controller for the Windows
 * service "MiveZo", which can stop it, start it, or stop and uninstall it. With no arguments, a
 * session-scoped named mutex decides whether this process shows the configuration form. If another
 * instance already holds the mutex, this process broadcasts a registered window message and exits
 * instead.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;

namespace DWLPRDataSrvMng
{
    static class Program
    {
        const int HWND_BROADCAST = 0xFFFF;

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "RegisterWindowMessage", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        internal static extern uint RegisterWindowMessage(string lpString);

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "PostMessageA", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        static extern uint PostMessage(Int32 hWnd, UInt32 Msg, Int32 wParam, Int32 lParam);

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessageA", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        static extern uint SendMessage(Int32 hWnd, UInt32 Msg, Int32 wParam, Int32 lParam);

        [STAThread]
        static void Main(string[] args)
        {
            // Any argument takes this path, even one that is not recognised; an unrecognised
            // command does nothing and exits with code 0 without showing the form.
            if ( args.Length >= 1 )
            {
                try
                {
                    // Only args[0] is read, and it must match exactly, case included.
                    if (args[0] == "STOP")
                    {   //如果服务正在运行，则停止服务
                        System.ServiceProcess.ServiceController service = new System.ServiceProcess.ServiceController("MiveZo");
                        // Stop is attempted only from Running or Paused, so a service that is
                        // already stopped or in a pending state is left alone rather than raising
                        // an exception.
                        if (service.Status == System.ServiceProcess.ServiceControllerStatus.Running ||                           
                            service.Status == System.ServiceProcess.ServiceControllerStatus.Paused)
                        {
                            service.Stop();
                            // WaitForStatus throws System.ServiceProcess.TimeoutException after 15
                            // seconds; the outer catch then sets the exit code.
                            service.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 0, 15));
                            service.Close();
                        }
                    }
                    if (args[0] == "START")
                    {   //如果服务停止，则启动服务
                        System.ServiceProcess.ServiceController service = new System.ServiceProcess.ServiceController("MiveZo");
                        // Start is attempted only from Stopped; the 60-second wait throws on
                        // timeout, which gives exit code 1.
                        if (service.Status == System.ServiceProcess.ServiceControllerStatus.Stopped)
                        {
                            service.Start();
                            service.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running, new TimeSpan(0, 0, 0, 60));
                            service.Close();
                        }
                    }
                    if ( args[0] == "STOP_AND_REMOVE" )
                    {   //停止服务，并删除服务
                        System.ServiceProcess.ServiceController service = new System.ServiceProcess.ServiceController("MiveZo");
                        if (service.Status == System.ServiceProcess.ServiceControllerStatus.Running ||
                            service.Status == System.ServiceProcess.ServiceControllerStatus.Paused)
                        {
                            service.Stop();
                            service.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 0, 15));
                            service.Close();
                        }

                        // Uninstall runs whether or not the stop step ran; the service name must
                        // match the one used by the controller above.
                        System.ServiceProcess.ServiceInstaller m_objInstall = new System.ServiceProcess.ServiceInstaller();
                        System.Configuration.Install.InstallContext Context = new System.Configuration.Install.InstallContext();
                        m_objInstall.Context = Context;
                        m_objInstall.ServiceName = "MiveZo";
                        m_objInstall.Uninstall(null);
                    }
                }
                catch ( Exception )
                {
                    // A failed command ends the tool with exit code 1.
                    Environment.ExitCode = 1;
                }
                Application.Exit();
                return;
            }

            bool newInstance = false;
            // The "Local\" prefix limits the mutex to the current logon session, so each session
            // can run its own instance.
            string mutexName = "Local\\DWLPRDataSrvMng";
            Mutex lockMutex = null;
            try
            {
                lockMutex = new Mutex(false, mutexName, out newInstance);
            }
            catch (Exception)
            {
                // If the mutex cannot be created, the process acts as a second instance and only
                // sends the broadcast.
                newInstance = false;
            }
            
            if ( newInstance )
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // Blocks until the form closes.
                Application.Run(new FormConfig());
                if ( lockMutex != null )
                {
                    try
                    {
                        lockMutex.ReleaseMutex();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            else
            {
                // The same string returns the same message id in every process, so a window that
                // registered "DWLPRDataServerMessage" can recognise the broadcast.
                uint WndMessage = RegisterWindowMessage("DWLPRDataServerMessage");
                // SendMessage to HWND_BROADCAST goes to all top-level windows and returns only
                // after they have handled it.
                SendMessage(HWND_BROADCAST, WndMessage, 0, 0);
            }            
        }
    }
}
