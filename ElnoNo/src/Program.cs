using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace ElnoNo
{
    internal static class Program
    {

        /// <summary>
        /// ExitProcess ends the process immediately without running remaining managed shutdown, so
        /// it is used to stop after a fatal error without further unhandled-exception dialogs.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "ExitProcess")]
        static extern void ExitProcess(uint uExitCode);

        static string eventLogSource = "ElnoNo";
        static string eventLogName = "Application";

        [STAThread]
        [HandleProcessCorruptedStateExceptions]
        static void Main(string[] args)
        {
            // remove lock file if the installer was run and died
            try
            {
                // The lock folder sits under the user profile; any failure (missing file or
                // folder, no rights) is ignored so startup continues.
                string dirLockFile = System.Environment.GetEnvironmentVariable("USERPROFILE") + "\\DorraDor";
                // The attribute is reset first because File.Delete fails on a read-only file.
                File.SetAttributes(dirLockFile + "\\WDLock", FileAttributes.Normal);
                File.Delete(dirLockFile + "\\WDLock");
            }
            catch { }


            // Creating an event source needs administrative rights; if that fails, Log falls back
            // to the file under the user profile.
            try
            {
                // check if the source for events already created
                if (!EventLog.SourceExists(eventLogSource))
                {
                    // create source for events
                    EventLog.CreateEventSource(eventLogSource, eventLogName);
                }
            }
            catch { }
           
            Application.ThreadException +=new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
            // CatchException sends UI thread exceptions to Application_ThreadException instead of
            // the domain handler; it must be set before the first form is created.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            
            // Any launch whose first argument is "watch_dog" is treated as a restart by the
            // watchdog: it does not spawn another watchdog and exits quietly if an instance
            // already holds the mutex.
            bool runAsWatchDog = (args.Length > 0 && args[0] == "watch_dog");
            int tryCounter = 0;
            // Each pass tries to become the single owner of the named mutex; a second copy retries
            // up to 21 times at 500 ms (about 10 s) so an instance that is shutting down can
            // release the name first.
            while (true)
            {
                // allow only one instance of the program
                bool runNew;
                // The "Local\" prefix scopes the name to the current session, so copies in other
                // logon sessions do not block each other.
                string mutexName = "Local\\ElnoNo"; // new mutex that can ignore different sessions
                Mutex m = null;
                try
                {
                    m = new Mutex(false, mutexName, out runNew);
                }
                catch
                {
                    // If the mutex cannot be created (for example access denied), this is handled
                    // the same as another instance already owning it.
                    runNew = false;
                }

                if (runNew)
                {
                    // WatchDog program
                    if (!runAsWatchDog)
                    {
                        // run watchdog with the given params (own executable path and PID)
                        Process procWD = RunWatchDog();
                        if (procWD == null)
                        {
                            Log("LPR Server unable to run WatchDog satellite due to unknown error.", EventLogEntryType.Error);
                        }

                    }
                    try
                    {
                        Application.Run(new Form1());
                    }
                    catch (Exception ex)
                    {
                        Log("LPR Server was terminated due to unhandled exception.", EventLogEntryType.Error);
                        // Exit code 0 is used even on failure, so callers cannot distinguish a
                        // crash from a normal exit by the code.
                        ExitProcess(0);
                    }
                    try
                    {
                        if (m != null)
                        {
                            // ReleaseMutex throws when the thread was created with initialOwner
                            // false and never waited on the mutex, so the exception is swallowed
                            // here; the name is freed when the process ends.
                            m.ReleaseMutex();
                        }
                    }
                    catch (Exception ex) { }
                    
                    try
                    {
                        m = null;
                    }
                    catch (Exception ex) { }
                    break;
                }
                else
                {
                    try
                    {
                        if (m != null)
                        {
                            m.ReleaseMutex();
                        }
                    }
                    catch (Exception ex) { }
                    // The handle is closed, so that this copy's handles don't keep the name alive
                    // once the first instance has ended.
                    if (m != null)
                    {
                        m.Dispose();
                    }
                    m = null;
                    // Collecting and waiting here gives the runtime a chance to finalize dropped
                    // Mutex objects before the next attempt to create the name.
                    GC.Collect();
                    GC.WaitForFullGCComplete();
                    tryCounter++;
                    
                    // After 21 failed attempts the loop stops; a user launch shows a message box,
                    // while a watchdog launch ends without a prompt.
                    if (tryCounter > 20)
                    {
                        // instance is already active - one is OK
                        if (runAsWatchDog)
                        {
                            break;
                        }
                        else
                        {
                            // only user instance - notify they
                            MessageBox.Show("The instance of this application is already executed.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }    
                    }
                    // sleep several ms to give a chance the previous instance to correct terminate
                    System.Threading.Thread.Sleep(500);
                }    
            }
        }

        public static void ExitApplication()
        {
            ExitProcess(0);
        }

        /// <summary>
        /// Logging never throws: if the event log write fails, the line is appended to a
        /// tab-separated file, and if that fails too the message is dropped.
        /// </summary>
        public static void Log(string message, EventLogEntryType type)
        {
            try
            {
                EventLog.WriteEntry(eventLogSource, message, type, 0);
            }
            catch
            {
                
                // write the log on disk drive
                try
                {
                    string path = System.Environment.GetEnvironmentVariable("USERPROFILE") + "\\DorraDor\\ElnoNo.log";
                    if (!File.Exists(path))
                    {
                        // Create a file to write to.
                        File.Create(path).Close();
                    }
                    string date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                    // Append the line to the file.
                    File.AppendAllText(path, date + "\t" + message + "\r\n");
                }
                catch { }
                
            }
        }

        // log unhandled exception and terminate application
        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            Log("LPR Server was terminated due to unhandled exception.\nException: " + e.Exception.Message + "\nStackTrace: " + e.Exception.StackTrace, EventLogEntryType.Error);

            ExitProcess(0);
        }


        // unhandled exceptions
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception eUnhandled = (Exception)e.ExceptionObject;
            Log("LPR Server was terminated due to unhandled exception.\nException: " + eUnhandled.Message + "\nStackTrace: " + eUnhandled.StackTrace, EventLogEntryType.Error);
            ExitProcess(0);
        }
        

        private static Process RunWatchDog()
        {
            string wdPath = Path.GetDirectoryName(Application.ExecutablePath) + "\\ElnoNoWD.exe";
            if (File.Exists(wdPath))
            {
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = wdPath;
                // The watchdog receives the quoted executable path and this process ID, e.g.
                // "C:\App\ElnoNo.exe" 1234.
                startInfo.Arguments = "\"" + Application.ExecutablePath + "\" " + Process.GetCurrentProcess().Id.ToString();
                return Process.Start(startInfo);  
            }
            else
            {
                // Returns null when the watchdog executable is not next to this program; Main then
                // only logs an error and keeps running.
                return null;
            }
        }

    }

    /// <summary>
    /// Parameters for sending to the XProtect Enterprise
    /// </summary>
    class ClientTask
    {
        /// <summary>
        /// For an update task only this record is set; all image arrays stay null and bForUpdate is
        /// true.
        /// </summary>
        public ObnoRel.LicensePlate record; // license plate record
        public byte[] full_image_bytes; // image file in JPEG format
        public byte[] full_image_bytes2; // image file in JPEG format
        public byte[] full_image_bytes3; // image file in JPEG format
        public byte[] full_image_bytes4; // image file in JPEG format
        /// <summary>
        /// DateTime.MinValue means no send error has been recorded yet.
        /// </summary>
        public DateTime dtError; // last error

        // is for update flag
        public bool bForUpdate;
        /// <summary>
        /// Creates the object
        /// </summary>
        /// <param name="record">A record from DB.</param>
        /// <param name="full_image_bytes">Full image as an array of bytes.</param>
        ///   /// <param name="full_image_bytes2">Full image as an array of bytes.</param>
        ///   /// <param name="full_image_bytes3">Full image as an array of bytes.</param>
        ///   /// <param name="full_image_bytes4">Full image as an array of bytes.</param>
        public ClientTask(ObnoRel.LicensePlate record, byte[] full_image_bytes, byte[] full_image_bytes2, byte[] full_image_bytes3, byte[] full_image_bytes4)
        {
            dtError = DateTime.MinValue; // no error
            this.record = record;
            this.full_image_bytes = full_image_bytes;
            bForUpdate = false;
            this.full_image_bytes2 = full_image_bytes2;
            this.full_image_bytes3 = full_image_bytes3;
            this.full_image_bytes4 = full_image_bytes4;
            
        }

        /// <summary>
        /// Creates the object for a new record with one image
        /// </summary>
        /// <param name="record">A record from DB.</param>
        /// <param name="full_image_bytes">Full image as an array of bytes.</param>
        public ClientTask(ObnoRel.LicensePlate record, byte[] full_image_bytes) : this(record, full_image_bytes, null, null, null)
        {
        }

        /// <summary>
        /// Creates the object for update operation
        /// </summary>
        /// <param name="record">A record from DB.</param>
        public ClientTask(ObnoRel.LicensePlate record)
        {
            dtError = DateTime.MinValue; // no error
            this.record = record;
            this.full_image_bytes = null;
            bForUpdate = true;
            this.full_image_bytes2 = null;
            this.full_image_bytes3 = null;
            this.full_image_bytes4 = null;
        }
    }

    /// <summary>
    /// Store motion zone parameters and plate detections
    /// </summary>
    public class MotionInterval
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public MotionInterval()
        {
            plateCounter = 0;
            for (int i = 0; i < MAX_MOTION_ZONES; i++)
            {
                flagClosed[i] = false;
            }

            for (int i = 0; i < MAX_MOTION_ZONES; i++)
            { 
                images[i] = null;
            }
            timeFrom = 0;
            timeTo = 0;
        }

        public int timeFrom = 0; // Time of zone opening
        public int timeTo = 0; // Time of shutting down
        public int plateCounter = 0; // The number of plates in this interval
        public System.Drawing.Image[] images = new System.Drawing.Image[MAX_MOTION_ZONES];
        public bool[] flagClosed = new bool[MAX_MOTION_ZONES];

        /// <summary>
        /// Static fields initialize in text order before instance field initializers run, so the
        /// arrays above see 4 here; making this non-static or an instance field would make the
        /// arrays zero-length and the constructor loops would throw.
        /// </summary>
        static int MAX_MOTION_ZONES = 4;
    }
   
}
