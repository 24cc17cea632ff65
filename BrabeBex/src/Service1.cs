/*
 * Windows service that runs one MyServer on a settings file beside the executable. On start, and
 * again on custom command 128, a BrabeBex.xml waiting in the common application data folder
 * replaces that file first. New settings are therefore applied by dropping in a file and
 * restarting.
 */
using ObnoRel;
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.ServiceProcess;

namespace BrabeBex
{
    public partial class Service1 : ServiceBase
    {
        private System.ComponentModel.IContainer components = null;
        private MyServer server;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ServiceName = "BrabeBex";
        }

        #endregion
        public Service1()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            string src = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\BrabeBex.xml";
            string dest = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\BrabeBex.xml";

            if (System.IO.File.Exists(src))
            {
                // File.Move fails if the destination exists, so the old file is removed first, and
                // deleting a missing file does not throw.
                System.IO.File.Delete(dest);
                System.IO.File.Move(src, dest);

            }

            server = new MyServer(dest);
            if (server.Ready)
            {
                server.Start();
            }
            else
            {
                // If the server is not Ready, the service stops itself instead of running on.
                Stop();
            }
        }

        protected override void OnStop()
        {
            server.Stop();
            server = null;
            GC.Collect();
            GC.WaitForFullGCComplete();
        }


        protected override void OnCustomCommand(int command)
        {
            base.OnCustomCommand(command);
            // Custom service commands use codes 128 to 255. Code 128 stops the server, swaps in
            // any waiting settings file and starts it again.
            if(command == 128)
            {
                OnStop();
                string src = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\BrabeBex.xml";
                string dest = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\BrabeBex.xml";
                // Without a new file waiting, the server starts again on the settings it has.
                if (System.IO.File.Exists(src))
                {
                    System.IO.File.Delete(dest);
                    System.IO.File.Move(src, dest);
                }
                // OnStart does not read its arguments, so null is passed.
                OnStart(null);
            }
        }
    }
}
