using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using DWLPRSrv;

namespace ElnoNo
{
    /// <summary>
    /// One instance per camera. The constructor starts two foreground threads that keep running
    /// until DestroyCameraControl clears their flags, so every instance has to be destroyed through
    /// that method before the process can end.
    /// </summary>
    public class CamControl : System.Windows.Forms.UserControl, ICamera
    {
        private const uint SB_HORZ = 0;
        private const uint SB_VERT = 1;
        private const uint ESB_DISABLE_BOTH = 3;
        private const uint ESB_ENABLE_BOTH = 0;

        /// <summary>
        /// Settings shared with the rest of the program. Editor handlers write into this object and
        /// then call Form1.config.Save, so changes made here are persisted through the global
        /// configuration.
        /// </summary>
        private CamProperties m_camProp = null;
        public event FrameReceivedBufferHandler FrameReceivedBuffer;
        public event FrameReceivedBitmapHandler FrameReceivedBitmap;
        public event PlateRecognizedHandler PlateRecognized;
        private System.Threading.Thread m_clientThread;
        private Thread m_stillModeThread;
        /// <summary>
        /// One "?" record waiting to be read again, together with up to four JPEG snapshots. The
        /// snapshots keep the motion-zone slot order of the MotionInterval they came from.
        /// </summary>
        class StillModeTask
        {
            public ObnoRel.LicensePlate plate = null;
            public byte[] imageBuffer = null;
            public byte[] imageBuffer2 = null;
            public byte[] imageBuffer3 = null;
            public byte[] imageBuffer4 = null;
        }
        /// <summary>
        /// Records waiting for the data server, first in, first out. Only the client thread removes
        /// items, and only after the server has accepted them. Guarded by locking the queue itself:
        /// the frame, still-image and module threads add to it.
        /// </summary>
        Queue<ClientTask> clientTaskQueue = new Queue<ClientTask>();
        /// <summary>
        /// Guarded by locking the list itself. ClientThreadProc appends a task after the server has
        /// created a "?" record, and StillModeThreadProc takes the oldest task at most once per
        /// second.
        /// </summary>
        List<StillModeTask> stillModeTasks = new List<StillModeTask>();
        /// <summary>
        /// The same list object is handed to the live engine and to the still-mode engine.
        /// ClearCache empties it under a lock on the list.
        /// </summary>
        List<DWLPREngine.LPRPlate> ricentlyDetectedPlates = new List<DWLPREngine.LPRPlate>();
        /// <summary>
        /// Both flags are volatile because background threads poll them in their loops.
        /// DestroyCameraControl clears them, and each loop stops at its next check.
        /// </summary>
        private volatile bool m_StillImageThreadWorking = true;
        private volatile bool bClientRunning = true;
        private DWLPREngine.LPREngine m_engine = null;
        System.Drawing.SolidBrush brush30 = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(60, 128, 128, 128));
        System.Drawing.SolidBrush brush40 = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(80, 128, 128, 128));
        System.Drawing.SolidBrush brush50 = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(100, 128, 128, 128));
        /// <summary>
        /// Camera state machine. START and STOP set Starting and Stopping, the video events set
        /// Started and Stopped, and timerCamera_Tick forces Stopped after 60 s stuck in a
        /// transition.
        /// </summary>
        public CameraStatus camStatus = CameraStatus.Stopped;
        /// <summary>
        /// Tick of the last interaction with the zone editor. It is set to Int32.MaxValue when the
        /// editor panel is hidden. timerZoneConfigCheck_Tick unchecks cbDefineZone once 60 s pass
        /// without an update.
        /// </summary>
        private int lastZoneConfigTime = Int32.MaxValue;
        private int lastZonesBitmapCreationTime = System.Environment.TickCount;
        /// <summary>
        /// -1 means no handle is being dragged. For rectangles, 0–3 are the corners in the order
        /// left-top, left-bottom, right-bottom, right-top. For the polygon it is an index into
        /// m_camProp.MaskPoints.
        /// </summary>
        private int pointDragIndex = -1;
        /// <summary>
        /// Time the current DVR file was started. DateTime.MinValue makes the next timerDVR_Tick
        /// open a new file.
        /// </summary>
        private DateTime dtDVRStartTime = DateTime.MinValue;
        Bitmap m_LastFrameBitmap = null;
        /// <summary>
        /// Guards mFrameImg. The frame callbacks write the latest frame into it, and
        /// timerZoneAnimation_Tick copies it into mFrameImgCopy, which is what pictureBoxZoneMode
        /// shows and what the overlay is drawn onto.
        /// </summary>
        Object mFrameImgLock = new Object();
        private Bitmap mFrameImg = null;
        private Bitmap mFrameImgCopy = null;
        /// <summary>
        /// Transparent overlay at imageSize, created on the first animation tick. Each tick clears
        /// it and draws the zones on it before it is blended onto the frame copy.
        /// </summary>
        private Bitmap mMaskImage = null;
        /// <summary>
        /// Counts animation ticks. Every fifth tick blikPan switches between red and yellow, which
        /// makes the edited zone blink.
        /// </summary>
        private long mColorBlikCnter = 0;
        /// <summary>
        /// Size in bytes of rgb32buffer, the unmanaged YV12-to-RGB32 scratch area. The area grows
        /// when a larger frame arrives and is never shrunk.
        /// </summary>
        private int rgb32buffer_size = 0;
        /// <summary>
        /// Set by timerSunriseSunsetCheck_Tick. StillModeThreadProc reads it before each task to
        /// choose the engine's PreciseMode.
        /// </summary>
        private bool m_bForceLPRToRunInNightMode = false;
        /// <summary>
        /// Set when the runtime license has expired. No member of this class clears it, so
        /// recognition stays off for this instance.
        /// </summary>
        private bool bDisableLPRProcessing = false;
        /// <summary>
        /// Motion flag taken from the MilestoneLib status. For Milestone cameras it stands in for
        /// the state of every motion zone in ProcessFrameBuffer.
        /// </summary>
        private bool bMilestoneMotion = false;
        /// <summary>
        /// The interval that is open while any motion zone moves. It is null between bursts of
        /// motion.
        /// </summary>
        private MotionInterval currentMotionInterval = null;
        /// <summary>
        /// Guards milestomeFrame. cam_MilestoneBitmapReceived writes it, timerMilestoneCamera_Tick
        /// and the frame processor read it, and StopMilestoneCamera clears it.
        /// </summary>
        Object milestomeFrameLock = new Object();
        private Bitmap milestomeFrame = null;
        private int milestoneLatBitmapCreationTime = System.Environment.TickCount;
        MilestoneLib.MilestoneCamera milestoneCamera = null;
        /// <summary>
        /// Last status seen. milestoneCamera_MilestoneStatusChanged uses it so SetVideoStarted runs
        /// only on the change into Open.
        /// </summary>
        MilestoneLib.MilestoneCameraStatus milestone_previous_status;
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);
        [DllImport("user32.dll")]
        public static extern bool ShowScrollBar(IntPtr hWnd, int wBar, bool bShow);
        /// <summary>
        /// Tick of each received frame, guarded by a lock on the queue. CalculateCurrentFPS drops
        /// entries older than 10 s and counts the rest.
        /// </summary>
        Queue<long> framesTickList = new Queue<long>();
        System.Drawing.Pen blikPan = Pens.Red;
        /// <summary>
        /// Size of the last frame drawn in the editor. pictureBoxZoneMode_MouseUp clamps released
        /// coordinates to it.
        /// </summary>
        Size lastFrameSize = Size.Empty;
        /// <summary>
        /// Size of the first frame after START, which resets it to Size.Empty. Zone rasterizing and
        /// the editor overlays depend on it.
        /// </summary>
        Size imageSize = Size.Empty;



        /// <summary>
        /// Tick of the last non-empty frame. timerCamera_Tick restarts a Started camera after 20 s
        /// without one.
        /// </summary>
        int lastFrameTicks = Int32.MaxValue;
        /// <summary>
        /// Tick of the last frame passed to recognition. It enforces m_camProp.RecognitionFPSLimit.
        /// </summary>
        int lastProcessingFrameTicks = Environment.TickCount;
        IntPtr rgb32buffer = IntPtr.Zero;
        /// <summary>
        /// Closed intervals that counted no plate. Each waits for a late plate whose frame time
        /// falls inside it, or is sent as a "?" record 10 s after it closed.
        /// </summary>
        List<MotionInterval> motionIntervals = new List<MotionInterval>();
        /// <summary>
        /// DateTime.MaxValue means no timing is running. The first timer tick in Starting or
        /// Stopping stamps the time, and a later tick more than 60 s after it forces Stopped.
        /// </summary>
        DateTime camFirstStartingTime = DateTime.MaxValue;
        DateTime camFirstStoppingTime = DateTime.MaxValue;
        DateTime lastGCCollectTime = DateTime.Now;
        DateTime lastStartTime = DateTime.Now;
        /// <summary>
        /// Seconds to wait between restart attempts. SetVideoError doubles it up to 300 (2, 4, 8 …
        /// 256, 300), and a successful start or a watchdog stop resets it to 2.
        /// </summary>
        int minRestartInterval = 2;
        /// <summary>
        /// Refreshed from Form1.licenseManager every timer tick. When false, frames are processed
        /// only while licenseExpDate is in the future.
        /// </summary>
        volatile bool bIsLicensed = true;
        DateTime licenseExpDate = DateTime.Now;
        /// <summary>
        /// Guards licenseExpDate, which the UI timer writes and the frame path reads.
        /// </summary>
        Object licenseExpDateLock = new object();
        private System.Drawing.SolidBrush txtBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(255, 0, 255));
        private System.Drawing.SolidBrush shadowBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(95, 0, 0, 0));
        private System.Drawing.SolidBrush DeviationBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(31, 0, 0, 255));
        private System.Drawing.SolidBrush txtBlueBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(0, 0, 255));
        private System.Drawing.Pen lRotatePen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(95, 255, 0, 255));
        System.Drawing.Font charsFont = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 10f, System.Drawing.FontStyle.Regular);


        /// <summary>
        /// Designer constructor. It leaves m_camProp null and starts no threads; all real setup is
        /// in the CamProperties overload.
        /// </summary>
        public CamControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order matters: the engine is created after m_camProp is set, and the threads start
        /// after the engine exists. The initial checkbox and zone handlers run before the first
        /// START, which comes from timerCamera_Tick.
        /// </summary>
        public CamControl(CamProperties camProp)
        {
            try
            {
                InitializeComponent();
            }
            catch (System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show("Unable to create camera control. Error: " + e.ToString(), "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }

            // The last two characters of this literal are cut off before it is joined to the first
            // key part.
            string key = "<VALMENO_LICENSE_KEY_PART2>00";
            key = key.Substring(0, key.Length - 2);
            ((CynoRex.ILicManager)axVideoCapture1.LicenseManager).AddLicenseKey("<VALMENO_LICENSE_KEY_PART1>" + key);
            ((CynoRex.ILicManager)axVideoCapture1.LicenseManager).AddLicenseKey("<VALMENO_LICENSE_KEY_2>");

            this.axVideoCapture1.FrameReceivedType = CynoRex.FrameReceivedTypeEnum.valmenoFrameReceivedFast;

            this.Dock = DockStyle.Fill;

            m_camProp = camProp;
            UpdateData();
            CreateLPREngine();

            CheckClearZoneState();

            // Setting Checked to false when it is already false raises no CheckedChanged event, so
            // the handler is called directly to set up visibility and the numeric controls.
            cbDefineZone.Checked = false;
            cbDefineZone_CheckedChanged(null, null);


            dataGridView1.RowTemplate.DefaultCellStyle.SelectionBackColor = Color.FromArgb(SystemColors.ControlDark.R - 7, SystemColors.ControlDark.G - 7, SystemColors.ControlDark.B - 7);

            // Both threads get this instance as their state. They are foreground threads, so the
            // process waits for their loops to end.
            m_clientThread = new System.Threading.Thread(new ParameterizedThreadStart(ClientThreadProc));
            m_clientThread.Start(this);

            m_stillModeThread = new System.Threading.Thread(new ParameterizedThreadStart(StillModeThreadProc));
            m_stillModeThread.Start(this);

            ShowCameraControl = false;

            camOptionsControl1.SetCamProperties(m_camProp);


            // Makes zone 1 the edited zone. ShowSelectedMotionZoneProps loads nothing while the
            // motion editor is unchecked.
            cmbMotionZones.SelectedIndex = 0;
            ShowSelectedMotionZoneProps();
            if (m_camProp.DVREnabled)
            {
                // Opens the first DVR file now instead of waiting up to 10 s for the first
                // timerDVR tick.
                timerDVR_Tick(null, null);
            }

            // Seeds the license flag before the first timer tick, because frames may arrive before
            // it.
            bIsLicensed = Form1.licenseManager.IsLicensed;
        }

        ~CamControl()
        {
        }
        public Control GetMainControl()
        {
            return this;
        }
        public Control GetVideoControl()
        {
            return axVideoCapture1;
        }

        public CamProperties CamProp
        {
            get { return m_camProp; }
            set { m_camProp = value; }
        }

        public bool ShowCameraControl
        {
            get
            {
                return panelCameraControl.Visible;
            }
            set
            {
                panelCameraControl.Visible = value;
            }
        }

        public bool ShowInfoWindow
        {
            get
            {
                return panelInfoWindow.Visible;
            }
            set
            {
                panelInfoWindow.Visible = value;
            }
        }

        public string GetUID()
        {
            return m_camProp.Id;
        }

        public string GetName()
        {
            return m_camProp.Name;
        }

        public bool LPREnabled
        {
            get
            {
                return m_camProp.LPREnabled;
            }
        }

        public Bitmap LastFrameBitmap
        {
            get
            {
                return m_LastFrameBitmap;
            }
        }

        /// <summary>
        /// Replaces any existing engine. On failure m_engine stays null, and
        /// axVideoCapture1_FrameReceivedBufferProcessor then returns at once for every frame, FPS
        /// counting included.
        /// </summary>
        public void CreateLPREngine()
        {
            try
            {
                if (m_engine != null)
                {
                    m_engine.Dispose();
                    m_engine = null;
                }

                // One engine worker for every four logical processors, clamped to 1..6. Examples:
                // 2 cores give 0, raised to 1; 8 give 2; 32 give 8, capped at 6.
                int CPUnumber = Environment.ProcessorCount / 4;
                if (CPUnumber <= 0)
                {
                    CPUnumber = 1;
                }
                if (CPUnumber > 6)
                {
                    CPUnumber = 6;
                }

                m_engine = new DWLPREngine.LPREngine(true, CPUnumber, ricentlyDetectedPlates);
                ApplyANPREngineSettings(m_engine);
            }
            catch (System.Exception e)
            {
                m_engine = null;
                // This COM error code is handled as a missing license; every other failure is only
                // logged.
                if (e is System.Runtime.InteropServices.COMException && (e as System.Runtime.InteropServices.COMException).ErrorCode == 0x7109)
                {
                    Log("No License. The LPR will be disabled.", e.Message);
                    bIsLicensed = false;
                }
                else
                {
                    Log("Unable to create LPR engine.", e.Message);
                }
            }
        }

        public void DestoryLPREngine()
        {
            if (m_engine != null)
            {
                m_engine.Dispose();
                m_engine = null;
            }
        }

        /// <summary>
        /// Copies the camera settings onto any engine, live or still-mode. A null engine is
        /// ignored, so the numeric handlers can call this when engine creation has failed.
        /// </summary>
        void ApplyANPREngineSettings(DWLPREngine.LPREngine engine)
        {
            if (engine != null)
            {
                engine.PlateRepeatTimeout = m_camProp.PlateRepeatTimeout;
                engine.MaxCharHeight = m_camProp.MaxCharHeight;
                engine.MinCharHeight = m_camProp.MinCharHeight;
                engine.SetCountryCode(m_camProp.ContryCodes);
                engine.PlateColorSchema = (DWLPREngine.PlateColorSchemaEnum)m_camProp.PlateColorSchema;
                engine.ContrastLevel = (DWLPREngine.ImageContrastLevelEnum)m_camProp.ContrastLevel;
                engine.DeviationAngle = m_camProp.DeviationAngle;
                engine.RotateAngle = m_camProp.RotateAngle;
                engine.Deinterlace = m_camProp.Deinterlace;
                engine.DeinterlacedSource = m_camProp.DeinterlacedSource;

                // Each accuracy level sets its own engine Fps (20, 16, 12, 8 or 4), lower for the
                // stricter levels. A level not listed leaves the engine's current Fps unchanged.
                if (m_camProp.AccuracyLevel == ObnoRel.AccuracyLevelEnum.als80)
                {
                    engine.Fps = 20;
                }
                if (m_camProp.AccuracyLevel == ObnoRel.AccuracyLevelEnum.als95)
                {
                    engine.Fps = 16;
                }
                if (m_camProp.AccuracyLevel == ObnoRel.AccuracyLevelEnum.als99)
                {
                    engine.Fps = 12;
                }
                if (m_camProp.AccuracyLevel == ObnoRel.AccuracyLevelEnum.als101)
                {
                    engine.Fps = 8;
                }
                if (m_camProp.AccuracyLevel == ObnoRel.AccuracyLevelEnum.als104)
                {
                    engine.Fps = 4;
                }

                // The engine takes corner coordinates, so width and height are converted to right
                // and bottom. For example, ZoneX 100 with ZoneWidth 200 gives right 300. All zeros
                // clear the rectangle.
                if (m_camProp.ZoneRectangle)
                {
                    engine.SetScanRectangle(m_camProp.ZoneX, m_camProp.ZoneY, m_camProp.ZoneX + m_camProp.ZoneWidth, m_camProp.ZoneY + m_camProp.ZoneHeight);
                }
                else
                {
                    engine.SetScanRectangle(0, 0, 0, 0);
                }

                // The mask file is used only when the flag is set and the file exists. Otherwise
                // an empty file name clears any mask the engine holds.
                if (m_camProp.ZoneMaskBitmap && System.IO.File.Exists(m_camProp.ZomeMaskBitmapFile))
                {
                    if (System.IO.File.Exists(m_camProp.ZomeMaskBitmapFile))
                    {
                        engine.SetMaskFromFile(m_camProp.ZomeMaskBitmapFile);
                    }
                    else
                    {
                        m_camProp.MaskPoints.Clear();
                        m_camProp.ZoneMaskBitmap = false;
                    }
                }
                else
                {
                    engine.SetMaskFromFile("");
                }
            }
        }

        /// <summary>
        /// Returns a crop of the plate, or null, and through the out values gives the whole frame
        /// as JPEG bytes plus a relative photo path. The path uses the current time, not the frame
        /// time.
        /// </summary>
        Bitmap SavePlateImage(DWLPREngine.LPRPlate plate, Bitmap frameImage, out string full_image_path, out byte[] full_image_bytes)
        {
            full_image_bytes = null;
            full_image_path = "";
            try
            {
                Bitmap img = frameImage;
                int l = plate.Left;
                int t = plate.Top;
                int w = (plate.Right - plate.Left);
                int h = (plate.Bottom - plate.Top);
                // Widens the crop by a tenth of the plate width on each side and leaves the height
                // as is. Example: Left 100, Right 200, Top 50, Bottom 80 give the rectangle (90,
                // 50, 120, 30).
                int w_ext = w / 10;
                l -= w_ext;
                if (l < 0) l = 0;
                w += 2 * w_ext;
                // Clamps each edge so the crop stays inside the image, one pixel short of the
                // right and bottom borders.
                if (l + w >= img.Width) w = img.Width - l - 1;
                Rectangle croprect = new Rectangle(l, t, w, h);
                if (croprect.X < 0) croprect.X = 0;
                if (croprect.X >= img.Width) croprect.X = img.Width - 1;
                if (croprect.Y < 0) croprect.Y = 0;
                if (croprect.Y >= img.Height) croprect.Y = img.Height - 1;
                if (croprect.X + croprect.Width >= img.Width) croprect.Width = img.Width - croprect.X - 1;
                if (croprect.Y + croprect.Height >= img.Height) croprect.Height = img.Height - croprect.Y - 1;
                
                Bitmap cropped = null;
                try
                {
                    // A rectangle that clamping left empty makes Clone throw. The crop is then
                    // null while the path and the JPEG bytes are still produced.
                    cropped = img.Clone(croprect, img.PixelFormat);
                }
                catch(System.Exception)
                {

                }

                DateTime dt_now = DateTime.Now;
                string folder = dt_now.ToString("yyyy-MM-dd");
                // The date becomes the folder, and '?' becomes '#' in the file name. At
                // 14:03:07.045 the plate "A?12" with country "DE" becomes
                // folder\14-03-07-045_A#12(DE).jpg.
                string lic_plate = plate.Text.Replace('?', '#');
                if (plate.CountryCode.Length > 0)
                {
                    lic_plate += "(" + plate.CountryCode + ")";
                }

                full_image_path = (folder + "\\" + dt_now.ToString("HH-mm-ss-fff") + "_" + lic_plate + ".jpg");
                if (img != null)
                {
                    System.IO.MemoryStream ms = new System.IO.MemoryStream();
                    img.Save(ms, ImageFormat.Jpeg);
                    full_image_bytes = ms.GetBuffer();
                    ms.Close();
                }
                return cropped;
            }
            catch (System.Exception e)
            {
                // On failure the crop and the bytes are null. full_image_path keeps whatever value
                // it had reached.
                Log(e.Message, e.StackTrace);
                full_image_bytes = null;
                return null;
            }
        }

        /// <summary>
        /// Runs on the thread that delivers frames. In motion mode it first flushes expired
        /// intervals, then updates the open interval from the zone states, then calls the engine
        /// and publishes every plate that passes the filters.
        /// </summary>
        void ProcessFrameBuffer(AxCynoRex._IDTKVideoCaptureEvents_FrameReceivedBufferEvent e, DateTime milestoneTime)
        {
            try
            {
                if (e.buffer == 0)
                {
                    return;
                }
                // Without RecognitionOnMotion every frame goes to the engine. In motion mode this
                // is reset below and set again only by a moving zone.
                bool motionDetected = true;
                if (m_camProp.RecognitionOnMotion)
                {
                    bool intervalClosed;//Интервал закрыт таймаутом или не была получена картинка со сдвинутым боксом - поэтому
                                        //плейт не был распознан ни разу, плейт совсем не считался,
                    do
                    {
                        intervalClosed = false;
                        // Removing an item from motionIntervals would invalidate the foreach
                        // enumerator, so the scan stops after each removal and the do-while starts
                        // it again, until a full scan removes nothing.
                        foreach (var interval in motionIntervals)
                        {
                            // An interval that closed more than 10 s ago without a matching plate
                            // is sent as a "?" record with its snapshots. Example: one closed at
                            // tick 50 000 is flushed by the first frame after tick 60 000.
                            if (Environment.TickCount - interval.timeTo > 10000)
                            {
                                //Create plate with symbol ? (Question Mark)
                                var plate = new ObnoRel.LicensePlate();
                                plate.LicensePlateNumber = "?";
                                plate.CameraUID = m_camProp.Id;
                                plate.CameraName = m_camProp.Name;
                                plate.ServerUID = Form1.hardwareID;
                                plate.LPRServerName = Form1.config.serverName;
                                // Moves RegDateTime back by the time elapsed since the interval
                                // opened. An interval opened 12 s ago shifts it back by 12 000 ms.
                                plate.RegDateTime = plate.RegDateTime.AddMilliseconds(-(Environment.TickCount - interval.timeFrom));

                                var now = DateTime.Now;
                                string folder = now.ToString("yyyy-MM-dd");

                                byte[] buf = null;
                                byte[] buf2 = null;
                                byte[] buf3 = null;
                                byte[] buf4 = null;

                                // Each snapshot slot that is filled is encoded on its own as JPEG.
                                // ClientThreadProc later tiles them into one image for upload and
                                // hands them on separately to the still-mode task.
                                if (interval.images[0] != null)
                                {
                                    System.IO.MemoryStream ms = new System.IO.MemoryStream();
                                    interval.images[0].Save(ms, ImageFormat.Jpeg);
                                    buf = ms.GetBuffer();
                                    ms.Close();

                                }
                                if (interval.images[1] != null)
                                {
                                    System.IO.MemoryStream ms = new System.IO.MemoryStream();
                                    interval.images[1].Save(ms, ImageFormat.Jpeg);
                                    buf2 = ms.GetBuffer();
                                    ms.Close();
                                }
                                if (interval.images[2] != null)
                                {
                                    System.IO.MemoryStream ms = new System.IO.MemoryStream();
                                    interval.images[2].Save(ms, ImageFormat.Jpeg);
                                    buf3 = ms.GetBuffer();
                                    ms.Close();
                                }
                                if (interval.images[3] != null)
                                {
                                    System.IO.MemoryStream ms = new System.IO.MemoryStream();
                                    interval.images[3].Save(ms, ImageFormat.Jpeg);
                                    buf4 = ms.GetBuffer();
                                    ms.Close();
                                }

                                // The "?" record has no plate text in its photo name and no plate
                                // crop.
                                plate.PhotoPath = folder + "\\" + now.ToString("HH-mm-ss-fff") + "_.jpg";
                                plate.PlatePhotoPath = "";

                                lock (clientTaskQueue)
                                {
                                    clientTaskQueue.Enqueue(new ClientTask(plate, buf, buf2, buf3, buf4));
                                }

                                motionIntervals.Remove(interval);
                                intervalClosed = true;
                                break;
                            }
                            if (intervalClosed) break;
                        }
                    }
                    while (intervalClosed);

                    // From here on, a frame reaches the engine only when at least one zone reports
                    // motion.
                    motionDetected = false;

                    int mzone_index = 0;

                    // A Milestone camera without zones gets one default zone, so the loop runs
                    // once and uses bMilestoneMotion as its state.
                    if (m_camProp.Type == CameraType.MilestoneCamera && m_camProp.MotionZones.Count == 0)
                    {
                        m_camProp.MotionZones.Add(new MotionZoneSettings());
                    }

                    // mzone_index is the zone's position in the list. It selects both the SDK motion
                    // zone and the snapshot slot in the interval.
                    foreach (var mzone in m_camProp.MotionZones)
                    {
                        bool mz_state = false;
                        if (m_camProp.Type == CameraType.MilestoneCamera)
                        {
                            mz_state = bMilestoneMotion;
                        }
                        else
                        {
                            // The capture control reports motion for each zone index set by
                            // ApplyMotionZoneSettings.
                            mz_state = axVideoCapture1.get_MotionZoneState(mzone_index);
                        }

                        // The loop stops at the first moving zone that takes a snapshot, so at
                        // most one snapshot is taken per frame.
                        if (mz_state)
                        {
                            motionDetected = true;
                            // The first moving zone opens an interval and fills its own snapshot
                            // slot. Clone copies the pixels out, so the snapshot outlives the
                            // frame buffer and the shared rgb32buffer.
                            if (currentMotionInterval == null)
                            {
                                currentMotionInterval = new MotionInterval();
                                currentMotionInterval.timeFrom = Environment.TickCount;
                                currentMotionInterval.timeTo = 0;
                                currentMotionInterval.plateCounter = 0;
                                currentMotionInterval.images[mzone_index] = GetImageFromBuffer(e.buffer, e.width, e.height, e.stride, e.bpp, e.imageFormat).Clone(new Rectangle(0, 0, e.width, e.height), System.Drawing.Imaging.PixelFormat.Format32bppRgb);
                                break;
                            }
                            else
                            {
                                // A new burst of motion in a zone that already has a snapshot
                                // counts as a new passage only after that zone has gone quiet
                                // (flagClosed). Until then the frame adds nothing here, and the
                                // next zone is checked at its own index.
                                if (currentMotionInterval.images[mzone_index] != null)
                                {
                                    if (!currentMotionInterval.flagClosed[mzone_index])
                                    {
                                        mzone_index++;
                                        continue;
                                    }

                                    // The zone had gone quiet and moves again, which counts as a
                                    // new passage: the current interval closes and a fresh one
                                    // opens, and the snapshot below goes into the fresh interval.
                                    currentMotionInterval.timeTo = Environment.TickCount;
                                    if (currentMotionInterval.plateCounter == 0)
                                    {
                                        // An interval that already produced a plate is dropped.
                                        // Only intervals without a plate wait in motionIntervals
                                        // for a late match or the 10 s flush.
                                        motionIntervals.Add(currentMotionInterval);
                                    }
                                    currentMotionInterval = new MotionInterval();
                                    currentMotionInterval.timeFrom = Environment.TickCount;
                                    currentMotionInterval.timeTo = 0;
                                    currentMotionInterval.plateCounter = 0;
                                }
                                currentMotionInterval.images[mzone_index] = GetImageFromBuffer(e.buffer, e.width, e.height, e.stride, e.bpp, e.imageFormat).Clone(new Rectangle(0, 0, e.width, e.height), System.Drawing.Imaging.PixelFormat.Format32bppRgb);
                            }

                            break;
                        }
                        else
                        {
                            // A quiet zone that already holds a snapshot is marked closed. Its
                            // next motion then starts a new interval instead of being ignored.
                            if (currentMotionInterval != null && currentMotionInterval.images[mzone_index] != null)
                            {
                                currentMotionInterval.flagClosed[mzone_index] = true;
                            }
                        }
                        mzone_index++;
                    }
                    // No zone moved in this frame, so the open interval ends here. Example: motion
                    // from tick 1 000 to 4 000 with no plate puts an interval of 1 000..4 000 into
                    // motionIntervals.
                    if (!motionDetected && currentMotionInterval != null)
                    {
                        currentMotionInterval.timeTo = Environment.TickCount;
                        if (currentMotionInterval.plateCounter == 0)
                        {
                            motionIntervals.Add(currentMotionInterval);
                        }
                        currentMotionInterval = null;
                    }

                }

                {
                    DateTime customDataTime = DateTime.Now;
                    // Milestone frames carry their own timestamp. VALMENO frames pass
                    // DateTime.MinValue and use local time.
                    if (milestoneTime != DateTime.MinValue)
                    {
                        customDataTime = milestoneTime;
                    }

                    // A timestamp a minute or more older than local time is replaced by the
                    // current time, so record times never lag the local clock by a minute or more.
                    if ((DateTime.Now - customDataTime).TotalMinutes >= 1)
                    {
                        customDataTime = DateTime.Now;
                    }

                    List<DWLPREngine.LPRPlate> plates = null;
                    if (motionDetected)
                    {
                        // The frame time travels with the frame as CustomData, and each returned
                        // plate carries it back, which lets records and interval matching use the
                        // time the frame was taken.
                        plates = m_engine.ReadFromBuffer2(e.buffer, e.width, e.height, e.stride, e.bpp, e.imageFormat, customDataTime.ToBinary());
                    }
                    else
                    {
                        // Frames without motion are not passed. The engine is still called with
                        // all-zero arguments, and any plates it returns go through the same
                        // handling.
                        plates = m_engine.ReadFromBuffer2(0, 0, 0, 0, 0, 0, 0);
                    }

                    {
                        if (plates != null)
                        {
                            for (int p = 0; p < plates.Count; p++)
                            {
                                var plate = plates[p];
                                var reg_confLevel = plate.ConfidenceLevel;
                                // Only these four confidence levels are published. Plates at any
                                // other level are skipped.
                                if (reg_confLevel == DWLPREngine.ConfidenceLevelEnum.Moderate || reg_confLevel == DWLPREngine.ConfidenceLevelEnum.High || reg_confLevel == DWLPREngine.ConfidenceLevelEnum.Certified || reg_confLevel == DWLPREngine.ConfidenceLevelEnum.Recommended)
                                {
                                    // Both vertical plate edges, corner 1 to 4 and corner 2 to 3,
                                    // must be shorter than 1.2 × MaxCharHeight. With MaxCharHeight
                                    // 40, spans up to 47 px pass and 48 px is rejected.
                                    if (Math.Abs(plate.Corner1Y - plate.Corner4Y) < m_camProp.MaxCharHeight * 1.2 && Math.Abs(plate.Corner2Y - plate.Corner3Y) < m_camProp.MaxCharHeight * 1.2)
                                    {
                                        // The plate text length must lie within
                                        // PlateLengthFrom..PlateLengthTo, both inclusive.
                                        if (plate.Text.Length >= m_camProp.PlateLengthFrom && plate.Text.Length <= m_camProp.PlateLengthTo)
                                        {
                                            MotionInterval closestInterval = null;
                                            if (m_camProp.RecognitionOnMotion)
                                            {
                                                // The intervals are timed in tick counts, the plate
                                                // by its frame's time (CustomData).
                                                int plateTicks = Environment.TickCount - (int)(DateTime.Now - DateTime.FromBinary(plate.CustomData)).TotalMilliseconds;
                                                // The plate is matched to the first waiting interval
                                                // whose tick span contains its frame tick, and that
                                                // interval is removed so it is not flushed as "?".
                                                // Example: a frame taken 3 s ago at tick 100 000
                                                // gives 97 000, which falls inside 95 000..99 000.
                                                foreach (var interval in motionIntervals)
                                                {
                                                    if (plateTicks >= interval.timeFrom && plateTicks <= interval.timeTo)
                                                    {
                                                        closestInterval = interval;
                                                        motionIntervals.Remove(interval);
                                                        break;
                                                    }
                                                }
                                            }


                                            // Plates the engine marks as recently detected are
                                            // neither logged nor published nor queued.
                                            if (!plate.IsRicentlyDetected)
                                            {
                                                Log(plate.Text);

                                                // A plate read during an open interval, with no
                                                // waiting interval matched, is counted against that
                                                // interval, so the interval is dropped rather than
                                                // queued as "?" when it closes.
                                                if (currentMotionInterval != null && closestInterval == null)
                                                {
                                                    currentMotionInterval.plateCounter++;
                                                }
                                                ObnoRel.LicensePlate lp = new ObnoRel.LicensePlate();
                                                // The record time is the frame time decoded from
                                                // CustomData, not the time of processing.
                                                lp.RegDateTime = DateTime.FromBinary(plate.CustomData);
                                                lp.CameraUID = m_camProp.Id;
                                                lp.CameraName = m_camProp.Name;
                                                lp.ServerUID = Form1.hardwareID;
                                                lp.CameraMilestoneUID = m_camProp.Type == CameraType.MilestoneCamera ? m_camProp.MilestoneCameraID : "";
                                                lp.LPRServerName = Form1.config.serverName;

                                                ApplyPlateInfo(lp, plate);
                                                Bitmap bitmapFF = plate.Bitmap;
                                                string full_image_path = "";
                                                byte[] full_image_bytes = null;
                                                Bitmap cropped = SavePlateImage(plate, bitmapFF, out full_image_path, out full_image_bytes);
                                                lp.PhotoPath = full_image_path;
                                                lp.PlatePhotoPath = "";
                                                if (PlateRecognized != null)
                                                {

                                                    PlateRecognized(this, lp, bitmapFF, cropped);
                                                }
                                                // With SavePlatesWithCCOnly set, plates without a
                                                // country code are not sent to the server, but they
                                                // still raise PlateRecognized and appear in the
                                                // grid.
                                                if (!m_camProp.SavePlatesWithCCOnly || plate.CountryCode.Length > 0)
                                                {
                                                    lock (clientTaskQueue)
                                                    {
                                                        clientTaskQueue.Enqueue(new ClientTask(lp, full_image_bytes));
                                                    }
                                                }

                                                // SetPlate switches to the UI thread with Invoke, so
                                                // this thread waits until the row has been added.
                                                SetPlate(plate, cropped);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }
            catch (System.Exception exc)
            {
                if (exc is System.Runtime.InteropServices.COMException && (exc as System.Runtime.InteropServices.COMException).ErrorCode == unchecked((int)0x80070012))//ERROR_NO_MORE_FILES
                {
                    Log("No License. The LPR will be disabled.", exc.Message);
                    bIsLicensed = false;
                }
                else
                {
                    Log(exc.Message);
                }
            }
        }

        /// <summary>
        /// Copies the engine result into the record. A plate with zero or negative width or height
        /// gets Rectangle.Empty, and the confidence level is converted by numeric value.
        /// </summary>
        void ApplyPlateInfo(ObnoRel.LicensePlate rec, DWLPREngine.LPRPlate plate)
        {
            rec.LicensePlateNumber = plate.Text;
            rec.CountryCode = plate.CountryCode;
            if (plate.Bottom - plate.Top > 0 && plate.Right - plate.Left > 0)
            {
                rec.PlateRectangle = new Rectangle(plate.Left, plate.Top, plate.Right - plate.Left, plate.Bottom - plate.Top);
            }
            else
            {
                rec.PlateRectangle = Rectangle.Empty;
            }
            rec.Corner1 = new Point(plate.Corner1X, plate.Corner1Y);
            rec.Corner2 = new Point(plate.Corner2X, plate.Corner2Y);
            rec.Corner3 = new Point(plate.Corner3X, plate.Corner3Y);
            rec.Corner4 = new Point(plate.Corner4X, plate.Corner4Y);
            rec.ConfLevel = (ObnoRel.ConfidenceLevel)plate.ConfidenceLevel;
            rec.State = plate.State;
            rec.TrendX = plate.TrendX;
            rec.TrendY = plate.TrendY;
        }


        /// <summary>
        /// Stamps the Milestone camera id, or an empty string for other camera types, and queues
        /// the record with no image under the queue lock.
        /// </summary>
        public void AddRecordForUpdate(ObnoRel.LicensePlate plate)
        {
            plate.CameraMilestoneUID = m_camProp.Type == CameraType.MilestoneCamera ? m_camProp.MilestoneCameraID : "";
            lock (clientTaskQueue)
            {
                clientTaskQueue.Enqueue(new ClientTask(plate));
            }
        }

        /// <summary>
        /// Like AddRecordForUpdate, but with image bytes. If ClientThreadProc takes the bForUpdate
        /// branch for the task, the bytes are uploaded to the record's PhotoPath before
        /// UpdateRecord is called.
        /// </summary>
        public void AddRecordForUpdateWithImage(ObnoRel.LicensePlate plate, byte[] image_bytes)
        {
            plate.CameraMilestoneUID = m_camProp.Type == CameraType.MilestoneCamera ? m_camProp.MilestoneCameraID : "";
            ClientTask task = new ClientTask(plate);
            task.full_image_bytes = image_bytes;
            lock (clientTaskQueue)
            {
                clientTaskQueue.Enqueue(task);
            }
        }


        /// <summary>
        /// Uses its own single-worker engine over the shared recently-detected list. Settings are
        /// applied again before each task, so zone and angle edits reach this engine too.
        /// </summary>
        public void StillModeThreadProc(Object state)
        {
            DWLPREngine.LPREngine stillMode_engine = new DWLPREngine.LPREngine(false, 1, ricentlyDetectedPlates);
            ApplyANPREngineSettings(stillMode_engine);
            while (m_StillImageThreadWorking)
            {
                StillModeTask task = null;
                lock (stillModeTasks)
                {
                    if (stillModeTasks.Count > 0)
                    {
                        task = stillModeTasks[0];
                        stillModeTasks.Remove(task);
                    }
                }
                if (task != null)
                {
                    ApplyANPREngineSettings(stillMode_engine);
                    if (m_bForceLPRToRunInNightMode)
                    {
                        stillMode_engine.PreciseMode = DWLPREngine.PreciseModeEnum.Night;
                    }
                    else
                    {
                        stillMode_engine.PreciseMode = DWLPREngine.PreciseModeEnum.Day;
                    }

                    List<string> recognized_plates = new List<string>();
                    bool bFirstPlateFound = false;
                    // index is where extra plates start in the snapshot's result. It is 1 while
                    // plates[0] may still be taken for the record, and 0 once the first plate is
                    // found. Example: snapshot 1 gives [A, B], so A fills the record and B becomes
                    // a new record; snapshot 2 gives [C], and C becomes a new record.
                    int index = 1;

                    for (int i = 0; i < 4; i++)
                    {
                        byte[] buffer = null;
                        // Slot 0 is taken even when it is null. Every null slot is skipped by the
                        // check below.
                        if (i == 0)
                        {
                            buffer = task.imageBuffer;
                        }
                        if (i == 1 && task.imageBuffer2 != null)
                        {
                            buffer = task.imageBuffer2;
                        }
                        if (i == 2 && task.imageBuffer3 != null)
                        {
                            buffer = task.imageBuffer3;
                        }
                        if (i == 3 && task.imageBuffer4 != null)
                        {
                            buffer = task.imageBuffer4;
                        }
                        if (buffer != null)
                        {
                            // The record time goes in as custom data, the same way live frames
                            // pass their frame time.
                            var plates = stillMode_engine.ReadFromMemFile(buffer, buffer.Length, task.plate.RegDateTime.ToBinary());
                            if (plates != null && plates.Count > 0 && !bFirstPlateFound)
                            {
                                var plate = plates[0];

                                // The first plate found fills the "?" record itself, is marked
                                // with "*", and is sent back with the snapshot it came from.
                                ApplyPlateInfo(task.plate, plate);
                                task.plate.Comments += "*";

                                AddRecordForUpdateWithImage(task.plate, buffer);
                                recognized_plates.Add(task.plate.LicensePlateNumber);
                                bFirstPlateFound = true;
                            }
                            if (plates != null && plates.Count > index)
                            {
                                for (int p = index; p < plates.Count; p++)
                                {
                                    var plate = plates[p];
                                    // Extra plates need a country code, must not be marked
                                    // recently detected, and must not repeat a text already taken
                                    // from this task.
                                    if (plate != null && plate.CountryCode.Length > 0 && !plate.IsRicentlyDetected && !recognized_plates.Contains(plate.Text))
                                    {
                                        recognized_plates.Add(plate.Text);
                                        var new_plate_rec = new ObnoRel.LicensePlate();
                                        // Starts from a copy of the "?" record and then overwrites
                                        // the identity fields and the plate data. The new record
                                        // is marked "**".
                                        new_plate_rec.CopyFrom(task.plate);
                                        new_plate_rec.CameraUID = m_camProp.Id;
                                        new_plate_rec.CameraName = m_camProp.Name;
                                        new_plate_rec.ServerUID = Form1.hardwareID;

                                        new_plate_rec.CameraMilestoneUID = m_camProp.Type == CameraType.MilestoneCamera ? m_camProp.MilestoneCameraID : "";
                                        new_plate_rec.LPRServerName = Form1.config.serverName;

                                        ApplyPlateInfo(new_plate_rec, plate);

                                        // Decodes the JPEG snapshot so SavePlateImage can crop the
                                        // plate and encode the full image again.
                                        Bitmap plate_full_image = new Bitmap(Image.FromStream(new System.IO.MemoryStream(buffer)));


                                        string full_image_path = "";
                                        byte[] full_image_bytes = null;
                                        Bitmap cropped = SavePlateImage(plate, plate_full_image, out full_image_path, out full_image_bytes);

                                        new_plate_rec.PhotoPath = full_image_path;
                                        new_plate_rec.PlatePhotoPath = "";
                                        if (PlateRecognized != null)
                                        {
                                            PlateRecognized(this, new_plate_rec, plate_full_image, cropped);
                                        }

                                        new_plate_rec.Comments += "**";

                                        lock (clientTaskQueue)
                                        {
                                            clientTaskQueue.Enqueue(new ClientTask(new_plate_rec, full_image_bytes));
                                        }


                                        SetPlate(plate, cropped);
                                    }
                                }
                            }

                            if (bFirstPlateFound)
                            {
                                index = 0;
                            }
                        }
                    }
                }

                // The pause follows every pass, task or not, so at most one task is handled per
                // second.
                Thread.Sleep(1000);

            }

            stillMode_engine.Dispose();
        }


        /// <summary>
        /// Connects and logs in once at start, with up to 10 attempts of a 5 s connect plus a 1 s
        /// pause. Then it sends the head of clientTaskQueue until the server accepts it, keeping
        /// records in the order they were queued.
        /// </summary>
        public void ClientThreadProc(Object state)
        {
            ObnoRel.DataServerClient client = new ObnoRel.DataServerClient();
            client.Host = Form1.config.server_host;
            client.Port = Form1.config.server_port;
            // The user name is sent with a "$" in front of the configured name.
            client.UserName = "$" + Form1.config.server_user;
            client.Password = Form1.config.server_password;
            string errMessage = "";

            {
                bool bConnected = false;
                for (int connect_trial = 0; connect_trial < 10; connect_trial++)
                {
                    if (!client.Connect(5000, out errMessage))
                    {
                        errMessage = "Cannot connect to LPR Data Server. " + errMessage;
                    }
                    else
                    {
                        int login_error = 0;
                        if (!client.Login(out login_error))
                        {
                            errMessage = "Unable to authenticate user on LPR Data Server.";
                        }
                        else
                        {
                            bConnected = true;
                            break;
                        }
                    }
                    Thread.Sleep(1000);
                }

                if (!bConnected)
                {
                    Log(errMessage);
                }
            }

            // A camera destroyed during the connection attempts (about a minute when the server
            // cannot be reached: 10 × (5 s + 1 s)) has cleared bClientRunning, and the loop ends.
            while (bClientRunning && !Form1.mainForm.IsDisposed)
            {
                while (clientTaskQueue.Count > 0 && !Form1.mainForm.IsDisposed)
                {
                    if (!bClientRunning)
                    {
                        break;
                    }

                    ClientTask task;
                    lock (clientTaskQueue)
                    {
                        // The head is only peeked. It leaves the queue after the server accepts
                        // it, so a failing record holds back every record behind it.
                        task = clientTaskQueue.Peek();
                    }
                    bool bRemoveTask = false;
                    // A task that failed less than 60 s ago is not retried yet. The thread sleeps
                    // one second at a time and checks again, and it still notices bClientRunning
                    // at the top of the loop.
                    if (task.dtError != DateTime.MinValue)
                    {
                        if ((DateTime.Now - task.dtError).TotalSeconds < 60)
                        {
                            Thread.Sleep(1000);
                            continue;
                        }
                    }

                    var connCheckErr = "";
                    // When the connection check fails, the error is logged only for a task that
                    // has not failed before. The stamp below then starts another 60 s wait.
                    if (!client.CheckConnection(out connCheckErr))
                    {
                        if (task.dtError == DateTime.MinValue)
                        {
                            Log(connCheckErr);
                        }
                    }
                    else
                    {

                        try
                        {
                            if (task.bForUpdate)
                            {
                                if (task.full_image_bytes != null)
                                {
                                    client.PutRemoteFile(task.full_image_bytes, task.record.PhotoPath);
                                }

                                if (client.UpdateRecord(task.record))
                                {
                                    lock (clientTaskQueue)
                                    {
                                        clientTaskQueue.Dequeue();
                                    }
                                    bRemoveTask = true;
                                }
                                else
                                {
                                    Log("Cannot update record on LPR Data Server.");
                                }
                            }
                            else
                            {
                                // The snapshots are tiled into one JPEG and uploaded before the
                                // record is created.
                                var image_buffer_to_save = GetImageBufferToSave(task);
                                client.PutRemoteFile(image_buffer_to_save, task.record.PhotoPath);
                                // The plate number is cut to 20 characters after the upload, so
                                // PhotoPath keeps the full text. A 23-character number keeps its
                                // first 20.
                                if (task.record.LicensePlateNumber.Length > 20)
                                {
                                    task.record.LicensePlateNumber = task.record.LicensePlateNumber.Substring(0, 20);
                                }
                                if (client.CreateRecord(task.record))
                                {
                                    lock (clientTaskQueue)
                                    {
                                        clientTaskQueue.Dequeue();
                                    }
                                    bRemoveTask = true;


                                    // A "?" record, from an interval with no plate, goes to the
                                    // still-mode thread with its separate snapshots once the
                                    // server has created it.
                                    if (task.record.LicensePlateNumber == "?")
                                    {
                                        //Add task to Still Mode
                                        lock (stillModeTasks)
                                        {
                                            StillModeTask newTask = new StillModeTask();
                                            newTask.plate = task.record;
                                            newTask.imageBuffer = task.full_image_bytes;
                                            newTask.imageBuffer2 = task.full_image_bytes2;
                                            newTask.imageBuffer3 = task.full_image_bytes3;
                                            newTask.imageBuffer4 = task.full_image_bytes4;

                                            stillModeTasks.Add(newTask);
                                        }
                                    }
                                }
                                else
                                {
                                    Log("Cannot cerate record on LPR Data Server.");
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Log("Cannot cerate record on LPR Data Server. Error: " + e.Message);
                        }

                    }

                    // Any path that did not dequeue the task, whether no connection, a refusal or
                    // an exception, stamps the failure time, which delays the next attempt by 60
                    // s.
                    if (!bRemoveTask)
                    {
                        task.dtError = DateTime.Now;
                    }
                }

                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Returns null when no snapshot is present, and the single snapshot unchanged when there
        /// is one. Several snapshots are tiled into a new JPEG in slot order.
        /// </summary>
        static byte[] GetImageBufferToSave(ClientTask task)
        {
            byte[] buffer_to_save = null;

            List<byte[]> image_buffers = new List<byte[]>();
            if (task.full_image_bytes != null)
            {
                image_buffers.Add(task.full_image_bytes);
            }
            if (task.full_image_bytes2 != null)
            {
                image_buffers.Add(task.full_image_bytes2);
            }
            if (task.full_image_bytes3 != null)
            {
                image_buffers.Add(task.full_image_bytes3);
            }
            if (task.full_image_bytes4 != null)
            {
                image_buffers.Add(task.full_image_bytes4);
            }

            // The count decides the layout. Two images sit side by side; three or four form a 2×2
            // grid, with the bottom-right cell empty when there are three.
            if (image_buffers.Count == 1)
            {
                buffer_to_save = image_buffers[0];
            }
            else if (image_buffers.Count == 2)
            {
                Image image1 = new Bitmap(new System.IO.MemoryStream(image_buffers[0]));
                Image image2 = new Bitmap(new System.IO.MemoryStream(image_buffers[1]));

                // The canvas width is the sum of both widths and its height the larger height. For
                // 640×480 and 320×240 that is 960×480.
                Bitmap bmp = new Bitmap(image1.Width + image2.Width, Math.Max(image1.Height, image2.Height));
                Graphics g = Graphics.FromImage(bmp);
                g.DrawImage(image1, 0, 0);
                g.DrawImage(image2, image1.Width, 0);
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                bmp.Save(ms, ImageFormat.Jpeg);
                buffer_to_save = ms.GetBuffer();
                g.Dispose();
                bmp.Dispose();
                image1.Dispose();
                image2.Dispose();
            }
            else if (image_buffers.Count == 3)
            {
                Image image1 = new Bitmap(new System.IO.MemoryStream(image_buffers[0]));
                Image image2 = new Bitmap(new System.IO.MemoryStream(image_buffers[1]));
                Image image3 = new Bitmap(new System.IO.MemoryStream(image_buffers[2]));

                // The grid is sized from the first image's width and height plus the second's
                // width and the third's height. Four 640×480 snapshots give 1280×960.
                Bitmap bmp = new Bitmap(image1.Width + image2.Width, image1.Height + image3.Height);
                Graphics g = Graphics.FromImage(bmp);
                g.DrawImage(image1, 0, 0);
                g.DrawImage(image2, image1.Width, 0);
                g.DrawImage(image3, 0, image1.Height);
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                bmp.Save(ms, ImageFormat.Jpeg);
                buffer_to_save = ms.GetBuffer();
                g.Dispose();
                bmp.Dispose();
                image1.Dispose();
                image2.Dispose();
                image3.Dispose();
            }
            else if (image_buffers.Count == 4)
            {
                Image image1 = new Bitmap(new System.IO.MemoryStream(image_buffers[0]));
                Image image2 = new Bitmap(new System.IO.MemoryStream(image_buffers[1]));
                Image image3 = new Bitmap(new System.IO.MemoryStream(image_buffers[2]));
                Image image4 = new Bitmap(new System.IO.MemoryStream(image_buffers[3]));

                Bitmap bmp = new Bitmap(image1.Width + image2.Width, image1.Height + image3.Height);
                Graphics g = Graphics.FromImage(bmp);
                g.DrawImage(image1, 0, 0);
                g.DrawImage(image2, image1.Width, 0);
                g.DrawImage(image3, 0, image1.Height);
                g.DrawImage(image4, image1.Width, image1.Height);
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                bmp.Save(ms, ImageFormat.Jpeg);
                buffer_to_save = ms.GetBuffer();
                g.Dispose();
                bmp.Dispose();
                image1.Dispose();
                image2.Dispose();
                image3.Dispose();
                image4.Dispose();
            }

            return buffer_to_save;
        }

        public CamProperties CamProperties
        {
            get
            {
                return m_camProp;
            }
        }


        /// <summary>
        /// Pushes the source settings to the capture control on the UI thread. Invoke runs the call
        /// again there and waits for it to finish.
        /// </summary>
        public void ApplyConfig()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    ApplyConfig();
                }));
                return;
            }
            if (m_camProp.Type == CameraType.LocalDevice)
            {
                axVideoCapture1.CurVideoSourceName = m_camProp.VideoSourceName;
                axVideoCapture1.IPCameraURL = "";
                axVideoCapture1.IPCameraUser = "";
                axVideoCapture1.IPCameraPassword = "";
            }
            else if (m_camProp.Type == CameraType.NetworkIpCamera)
            {
                // A full URL is split into protocol, host, port and path-and-query, and these are
                // stored back into the settings. IPCamURL then holds only the path, so later calls
                // rebuild the URL from its parts.
                if (m_camProp.IPCamURL.ToUpper().StartsWith("HTTP://") || m_camProp.IPCamURL.ToUpper().StartsWith("RTSP://"))
                {
                    var uri = new Uri(m_camProp.IPCamURL);
                    m_camProp.IPCamProtocol = uri.Scheme.ToUpper();
                    m_camProp.IPCamIPAddress = uri.Host;
                    m_camProp.IPCamURL = uri.PathAndQuery;
                    if (uri.Port > 0)
                    {
                        m_camProp.IPCamPort = uri.Port;
                    }
                    else
                    {
                        // When Uri reports no port, 554 is used for RTSP and 80 for anything else.
                        m_camProp.IPCamPort = m_camProp.IPCamProtocol == "RTSP" ? 554 : 80;
                    }
                }
                string url = "";
                if (m_camProp.IPCamProtocol == "HTTP")
                {
                    url += "http://";
                }
                else if (m_camProp.IPCamProtocol == "RTSP")
                {
                    url += "rtsp://";
                }
                url += m_camProp.IPCamIPAddress;
                if (m_camProp.IPCamPort > 0)
                {
                    url += ":" + m_camProp.IPCamPort.ToString();
                }
                // A slash is added between host and path unless the stored path already starts
                // with '/' or '\'.
                if (m_camProp.IPCamURL.Length > 0)
                {
                    if (!(m_camProp.IPCamURL.StartsWith("\\") || m_camProp.IPCamURL.StartsWith("/")))
                    {
                        url += "/";
                    }
                    url += m_camProp.IPCamURL;
                }
                axVideoCapture1.IPCameraURL = url;
                axVideoCapture1.IPCameraUser = m_camProp.IPCamUser;
                axVideoCapture1.IPCameraPassword = m_camProp.IPCamPassword;
                axVideoCapture1.IPCameraFrameRate = m_camProp.IPCamFPS;

            }
            else if (m_camProp.Type == CameraType.VideoFile)
            {
                axVideoCapture1.IPCameraURL = "";
                axVideoCapture1.IPCameraUser = "";
                axVideoCapture1.IPCameraPassword = "";
                axVideoCapture1.IPCameraFrameRate = 0;
            }

            // These steps run for every camera type. The motion-zone step also saves the
            // configuration.
            ApplyCameraControl();
            ApplyRenderingOptions();
            ApplyMotionZoneSettings();
        }

        /// <summary>
        /// Clearing the start time makes timerDVR_Tick open a new file at once.
        /// </summary>
        public void RestartDVR()
        {
            dtDVRStartTime = DateTime.MinValue;
            timerDVR_Tick(null, null);
        }
        /// <summary>
        /// Builds storage\&lt;camera id&gt;\yyyy-MM-dd\yyyy-MM-dd-HH-NNNN.avi with the lowest
        /// unused NNNN, creating the folder if needed. With -0000 and -0001 present for this hour,
        /// it returns -0002.
        /// </summary>
        string GetDVRNewFileName()
        {
            DateTime now = DateTime.Now;
            string dir = "";
            while (true)
            {
                try
                {
                    dir = Form1.config.DVRStoragePath;
                    dir += "\\";
                    dir += m_camProp.Id;
                    dir += "\\";
                    dir += now.ToString("yyyy-MM-dd");
                    dir += "\\";
                    if (!System.IO.Directory.Exists(dir))
                    {
                        System.IO.Directory.CreateDirectory(dir);
                    }
                }
                catch(System.Exception)
                {
                    // If the configured storage path fails, the global configuration is switched
                    // to the default path and the attempt is repeated. If the default fails too,
                    // an error box is shown and "" is returned.
                    if(Form1.config.DVRStoragePath == Configuration.defaultDVRStoragePath)
                    {
                        MessageBox.Show("Unable to create video storage directory", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return "";
                    }
                    else
                    {
                        Form1.config.DVRStoragePath = Configuration.defaultDVRStoragePath;
                        continue;
                    }
                }
                break;
            }
            

            dir += now.ToString("yyyy-MM-dd-HH");
            

            int index = 0;
            while (System.IO.File.Exists(dir + "-" + index.ToString("0000") + ".avi"))
            {
                index++;
            }
            dir = dir + "-" + index.ToString("0000") + ".avi";

            return dir;
        }

        private void ApplyCameraControl()
        {
            bool bShowCameraControl = false;
            // Index 0 and indexes outside CAM_OPT_WRKS leave the camera-options panel hidden.
            if ((int)m_camProp.CameraModelType > 0 && (int)m_camProp.CameraModelType < CamOptionsControlWorker.CAM_OPT_WRKS.Length)
            {
                var worker = CamOptionsControlWorker.CAM_OPT_WRKS[(int)m_camProp.CameraModelType];
                if (worker != null && worker.CanAdjustCameraProperties() && m_camProp.EnableCameraOptions)
                {
                    bShowCameraControl = true;
                }
            }
            ShowCameraControl = bShowCameraControl;
            if (ShowCameraControl)
            {
                camOptionsControl1.SetCamProperties(m_camProp);
            }
        }

        /// <summary>
        /// With the limit enabled, a RenderFPS of 0 turns rendering off. Without the limit,
        /// rendering is on and unlimited.
        /// </summary>
        public void ApplyRenderingOptions()
        {
            if (m_camProp.LimitRenderFPS)
            {
                axVideoCapture1.RenderFPSLimit = m_camProp.RenderFPS;
                axVideoCapture1.RenderDisable = (m_camProp.RenderFPS == 0);
            }
            else
            {
                axVideoCapture1.RenderFPSLimit = 0;
                axVideoCapture1.RenderDisable = false;
            }
        }

        /// <summary>
        /// Keeps the box height and scales its width to the image's aspect ratio. A 300×100 crop in
        /// a 45-pixel-high box gives a width of 135.
        /// </summary>
        public void SetPlateImage(Bitmap plateImage)
        {
            pictureBox1.Image = plateImage;
            float scale = (float)pictureBox1.Height / (float)plateImage.Height;
            pictureBox1.Size = new System.Drawing.Size((int)(plateImage.Width * scale), pictureBox1.Height);
        }

        /// <summary>
        /// The label is measured once with AutoSize, then fixed at that width plus 3 pixels.
        /// </summary>
        public void UpdateData()
        {
            labelCameraName.AutoSize = true;
            labelCameraName.Text = m_camProp.Name;
            var labelSize = labelCameraName.Size;
            labelCameraName.AutoSize = false;
            labelCameraName.Size = new System.Drawing.Size(labelSize.Width + 3, labelSize.Height);
        }

        /// <summary>
        /// New rows are inserted at the top, so the oldest rows are removed from the bottom. With a
        /// maximum of 100 and 103 rows, the last 3 go.
        /// </summary>
        void ReduceListCount()
        {
            try
            {
                if (dataGridView1.RowCount > Form1.config.MaxInfoItemsCount)
                {
                    int extraCount = dataGridView1.RowCount - Form1.config.MaxInfoItemsCount;
                    for (int i = 0; i < extraCount; i++)
                    {
                        dataGridView1.Rows.RemoveAt(dataGridView1.RowCount - 1);
                    }
                }
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Called from frame and still-mode threads. Invoke moves the call to the UI thread and
        /// blocks the caller until it is done.
        /// </summary>
        public void SetPlate(DWLPREngine.LPRPlate plate, Bitmap plate_image)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<DWLPREngine.LPRPlate, Bitmap>(SetPlate), plate, plate_image);
                return;
            }
            try
            {
                string recString = plate.Text;
                if (plate.CountryCode.Length > 0)
                {
                    recString += " [" + plate.CountryCode + "]";
                }
                dataGridView1.Rows.Insert(0, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), recString);
                // The crop is stored in the row's Tag, so selecting the row later shows it again
                // through dataGridView1_SelectionChanged.
                dataGridView1.Rows[0].Tag = plate_image;

                dataGridView1.FirstDisplayedScrollingRowIndex = dataGridView1.Rows[0].Index;
                dataGridView1.Rows[0].Selected = true;
                if (dataGridView1.RowCount == 1)
                {
                    dataGridView1_SelectionChanged(null, null);
                }


                ReduceListCount();
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Marshals to the UI thread and appends a line to the log file under the user profile.
        /// Non-empty messages also get a grid row. Every exception is swallowed, so logging never
        /// throws back into frame or worker threads.
        /// </summary>
        public void Log(string message, string addMessage = "", bool bAdminOnly = false)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new Action<string, string, bool>(Log), message, addMessage, bAdminOnly);
                    return;

                }
                try
                {
                    // Admin-only messages are dropped unless SetAdminMode(true) was called.
                    if (bAdminOnly && !bAdminMode)
                    {
                        return;
                    }

                    DateTime dtNow = DateTime.Now;
                    string dateTime = dtNow.ToString("yyyy-MM-dd HH:mm:ss");
                    // The file is created if it is missing. If it cannot be written, the grid row
                    // is skipped too, because both steps share one try.
                    string logFileName = System.Environment.GetEnvironmentVariable("USERPROFILE") + "\\DorraDor\\ElnoNo.log";
                    if (!System.IO.File.Exists(logFileName))
                    {
                        System.IO.File.Create(logFileName).Close();
                    }
                    System.IO.File.AppendAllText(logFileName, dateTime + "\t" + message + "\t" + addMessage + "\r\n");
                    if (message.Length > 0)
                    {
                        dataGridView1.Rows.Insert(0, dateTime, message);
                        dataGridView1.FirstDisplayedScrollingRowIndex = dataGridView1.Rows[0].Index;
                        dataGridView1.Rows[0].Selected = true;
                        if (dataGridView1.RowCount == 1)
                        {
                            dataGridView1_SelectionChanged(null, null);
                        }
                        ReduceListCount();
                    }
                }
                catch (System.Exception)
                {

                }
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Uses BeginInvoke, so the timer or caller does not wait for the label to update.
        /// </summary>
        public void SetCameraInfoText(string message)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<string>(SetCameraInfoText), message);
                return;
            }
            labelInfo.Text = message;
        }
        /// <summary>
        /// Reports the frame rate over the last 10 s of frame ticks and adds the image size and, in
        /// admin mode, the camera status, giving for example "[Started] [1920x1080] FPS:25".
        /// </summary>
        void CalculateCurrentFPS()
        {
            int fps = 0;
            lock (framesTickList)
            {
                if (framesTickList.Count > 3)
                {
                    long now = Environment.TickCount;
                    // Ticks older than 10 s are dropped from the front. Four or more entries are
                    // needed before any rate is computed.
                    var ticksDif = now - framesTickList.First();
                    while (ticksDif > 10000)
                    {
                        framesTickList.Dequeue();
                        if (framesTickList.Count > 0)
                        {
                            ticksDif = now - framesTickList.First();
                        }
                        else
                        {
                            ticksDif = 0;
                        }

                    }
                    if (ticksDif > 0)
                    {
                        // Example: 250 ticks spanning 9 800 ms give 25.5, rounded to 26. A
                        // negative span means the tick counter went backwards, and the list is
                        // cleared.
                        fps = (int)Math.Round(framesTickList.Count * 1000F / ticksDif);
                    }
                    else if (ticksDif < 0)
                    {
                        framesTickList.Clear();
                    }
                }

                // A rate above 50 is reported as 0 and the history is cleared.
                if (fps > 50)
                {
                    fps = 0;
                    framesTickList.Clear();
                }
            }
            string info = "FPS:" + fps.ToString();
            if (imageSize != Size.Empty)
            {
                info = "[" + imageSize.Width.ToString() + "x" + imageSize.Height.ToString() + "] " + info;
            }

            if (bAdminMode)
            {
                info = "[" + camStatus.ToString() + "] " + info;
            }

            SetCameraInfoText(info);
        }


        /// <summary>
        /// Returns a Bitmap that shares memory with the frame or the scratch buffer instead of
        /// holding its own pixels, so callers that keep it must Clone it.
        /// </summary>
        Bitmap GetImageFromBuffer(long buffer, int width, int height, int stride, int bpp, CynoRex.ImageBufferFormatEnum imageFormat)
        {
            if (imageFormat == CynoRex.ImageBufferFormatEnum.valmenoImageBufferYV12)
            {
                if (rgb32buffer == IntPtr.Zero)
                {
                    // The YV12 scratch takes 4 bytes per pixel and only grows. A 1920×1080 frame
                    // needs 8 294 400 bytes.
                    rgb32buffer_size = width * height * 4;
                    rgb32buffer = Marshal.AllocHGlobal(rgb32buffer_size);
                }
                else
                {
                    if (rgb32buffer_size < (width * height * 4))
                    {
                        Marshal.FreeHGlobal(rgb32buffer);
                        rgb32buffer_size = width * height * 4;
                        rgb32buffer = Marshal.AllocHGlobal(rgb32buffer_size);
                    }
                }
                axVideoCapture1.ConvertYV12toRGB32(buffer, 0, 0, width, height, (long)rgb32buffer);
                // The result wraps rgb32buffer, so the next YV12 conversion overwrites it.
                return new Bitmap(width, height, width * 4, PixelFormat.Format32bppArgb, rgb32buffer);
            }
            else
            {
                Bitmap bitmapF = new Bitmap(width, height, width * 4, PixelFormat.Format32bppArgb, (IntPtr)buffer);
                // Other formats are wrapped at 4 bytes per pixel. A positive stride means rows
                // arrive bottom-up, and Rotate180FlipX turns the image upright.
                if (stride > 0)
                {
                    bitmapF.RotateFlip(RotateFlipType.Rotate180FlipX);
                }

                return bitmapF;
            }
        }

        /// <summary>
        /// Returns image pixels per box pixel under Zoom, the larger of the two axis ratios. A
        /// 1920×1080 image in a 516×247 box gives max(3.72, 4.37) = 4.37. It is used to keep editor
        /// handles about 8 screen pixels wide.
        /// </summary>
        float GetTransformFactorBoxToImage()
        {
            float factor = 1;
            if (pictureBoxZoneMode != null)
            {
                if (!pictureBoxZoneMode.Size.IsEmpty && !imageSize.IsEmpty)
                {
                    var pictureBoxZoneModeSize = pictureBoxZoneMode.Size;
                    if (pictureBoxZoneModeSize.Width != 0 && pictureBoxZoneModeSize.Height != 0)
                    {
                        float fx = (float)imageSize.Width / (float)pictureBoxZoneModeSize.Width;
                        float fy = (float)imageSize.Height / (float)pictureBoxZoneModeSize.Height;
                        if (fy > fx)
                        {
                            factor = fy;
                        }
                        else
                        {
                            factor = fx;
                        }
                    }
                }
            }
            return factor;
        }

        /// <summary>
        /// Copies raw pixel memory only when size and pixel format match; otherwise it does
        /// nothing. Errors are swallowed.
        /// </summary>
        public void CopyBitmapToBitmap(Bitmap dstBmp, Bitmap srcBmp)
        {
            if (dstBmp.Width != srcBmp.Width || dstBmp.Height != srcBmp.Height || dstBmp.PixelFormat != srcBmp.PixelFormat)
            {
                return;
            }

            //Lock the bits for fast pixel copy.
            try
            {
                System.Drawing.Imaging.BitmapData bmpData1 = dstBmp.LockBits(new Rectangle(0, 0, dstBmp.Width, dstBmp.Height), ImageLockMode.ReadWrite, dstBmp.PixelFormat);
                System.Drawing.Imaging.BitmapData bmpData2 = srcBmp.LockBits(new Rectangle(0, 0, srcBmp.Width, srcBmp.Height), ImageLockMode.ReadWrite, srcBmp.PixelFormat);

                // Copies Height × Stride bytes, taking the stride from the destination, which
                // matches the source because the formats and sizes are equal.
                CopyMemory(bmpData1.Scan0, bmpData2.Scan0, (uint)(bmpData1.Height * bmpData1.Stride));
                dstBmp.UnlockBits(bmpData1);
                srcBmp.UnlockBits(bmpData2);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Copies the buffer row by row in reverse order, so source row 0 becomes destination row
        /// height−1. The row length is |stride| and is assumed to match the destination stride.
        /// </summary>
        public void CopyBitmapPixels(Bitmap dstBmp, long buffer, int width, int height, int stride, int bpp)
        {
            var bmpData = dstBmp.LockBits(new Rectangle(0, 0, dstBmp.Width, dstBmp.Height), ImageLockMode.ReadWrite, dstBmp.PixelFormat);
            int linesize = Math.Abs(stride);
            IntPtr src = (IntPtr)buffer;
            // Starts at the last row of the destination and moves up one row per step while the
            // source moves down.
            IntPtr dst = bmpData.Scan0 + linesize * (height - 1);
            for (int h = 0; h < height; h++)
            {
                CopyMemory(dst, src, (uint)linesize);
                dst -= linesize;
                src += linesize;
            }

            dstBmp.UnlockBits(bmpData);
        }

        /// <summary>
        /// Converts YV12 straight into the destination's locked pixels, with no intermediate
        /// buffer.
        /// </summary>
        private void CopyBitmapPixelsFromYUV(Bitmap dstBmp, long buffer, int width, int height, int stride, int bp)
        {
            var bmpData = dstBmp.LockBits(new Rectangle(0, 0, dstBmp.Width, dstBmp.Height), ImageLockMode.ReadWrite, dstBmp.PixelFormat);
            axVideoCapture1.ConvertYV12toRGB32(buffer, 0, 0, width, height, (long)bmpData.Scan0);
            dstBmp.UnlockBits(bmpData);
        }

        [DllImport("kernel32.dll")]
        private static extern void CopyMemory(IntPtr destination, IntPtr source, uint length);




        /// <summary>
        /// VALMENO frames enter the shared processor without a Milestone timestamp.
        /// </summary>
        private void axVideoCapture1_FrameReceivedBuffer(object sender, AxCynoRex._IDTKVideoCaptureEvents_FrameReceivedBufferEvent e)
        {
            axVideoCapture1_FrameReceivedBufferProcessor(sender, e, false, DateTime.MinValue);
        }

        /// <summary>
        /// This is the common path for VALMENO and Milestone frames. It counts FPS, raises the frame
        /// events, refreshes the zone-editor frame and runs recognition. Until an engine exists
        /// none of this runs, not even the FPS count.
        /// </summary>
        private void axVideoCapture1_FrameReceivedBufferProcessor(object sender, AxCynoRex._IDTKVideoCaptureEvents_FrameReceivedBufferEvent e, bool isFromMilestone, DateTime milestoneTime)
        {
            if (m_engine == null)
            {
                return;
            }

            if (e.buffer == 0 || e.height == 0 || e.width == 0)//NULL frame came - camera failed
            {
                return;
            }

            // Updated before anything else, so the 20 s watchdog in timerCamera_Tick sees frames
            // even when recognition is skipped.
            lastFrameTicks = Environment.TickCount;
            lock (framesTickList)
            {
                framesTickList.Enqueue(lastFrameTicks);
            }

            if (FrameReceivedBuffer != null)
            {
                FrameReceivedBuffer(this, e.buffer, e.width, e.height, e.stride, e.bpp, (int)e.imageFormat);
            }

            if (FrameReceivedBitmap != null)
            {
                // The Bitmap handed to subscribers shares memory with the frame or rgb32buffer, so
                // it is valid only during the handler.
                FrameReceivedBitmap(this, GetImageFromBuffer(e.buffer, e.width, e.height, e.stride, e.bpp, e.imageFormat));
            }

            // Taken from the first frame after START. Later frames of another size do not change
            // it until the next START.
            if (imageSize == Size.Empty)
            {
                imageSize = new Size(e.width, e.height);
            }

            // The editor frame is refreshed no faster than the animation timer's interval, and
            // only while the editor picture is shown.
            if (pictureBoxZoneMode.Visible && Environment.TickCount - lastZonesBitmapCreationTime >= timerZoneAnimation.Interval)
            {
                try
                {
                    lock (mFrameImgLock)
                    {
                        // For Milestone frames the RGB image already converted in
                        // cam_MilestoneBitmapReceived is copied, so the conversion is not done
                        // twice.
                        if (isFromMilestone)
                        {
                            if (mFrameImg != null)
                            {
                                if (mFrameImg.Width != e.width || mFrameImg.Height != e.height)
                                {
                                    mFrameImg.Dispose();
                                    mFrameImg = null;
                                }
                            }
                            if (mFrameImg == null)
                            {
                                mFrameImg = new Bitmap(e.width, e.height, PixelFormat.Format32bppArgb);
                            }
                            lock (milestomeFrameLock)
                            {
                                if (milestomeFrame != null)
                                {
                                    CopyBitmapToBitmap(mFrameImg, milestomeFrame);
                                }
                            }
                        }
                        else
                        {
                            if (mFrameImg != null)
                            {
                                if (mFrameImg.Width != e.width || mFrameImg.Height != e.height)
                                {
                                    mFrameImg.Dispose();
                                    mFrameImg = null;
                                }
                            }
                            if (mFrameImg == null)
                            {
                                // A copy: the frame memory is the capture control's, and the
                                // copies below would read and write the same rows.
                                mFrameImg = (Bitmap)GetImageFromBuffer(e.buffer, e.width, e.height, e.stride, e.bpp, e.imageFormat).Clone();
                            }
                            else
                            {
                                // The existing editor bitmap is reused: YV12 is converted into it
                                // directly, and other formats are copied with their rows reversed.
                                if (e.imageFormat == CynoRex.ImageBufferFormatEnum.valmenoImageBufferYV12)
                                {
                                    CopyBitmapPixelsFromYUV(mFrameImg, e.buffer, e.width, e.height, e.stride, e.bpp);
                                }
                                else
                                {
                                    CopyBitmapPixels(mFrameImg, e.buffer, e.width, e.height, e.stride, e.bpp);
                                }
                            }
                        }
                    }
                    lastZonesBitmapCreationTime = Environment.TickCount;

                }
                catch (System.Exception exc)
                {
                    Log("Error drawing zone", exc.Message + "\tStackTrace: " + exc.StackTrace, false);
                }
            }

            if (m_camProp.LPREnabled && !bDisableLPRProcessing)
            {
                // A limit of 5 allows one processed frame every 200 ms. A limit of 0 processes
                // every frame, and limits above 1000 give a 0 ms gap.
                if (m_camProp.RecognitionFPSLimit == 0 ||
                    Environment.TickCount - lastProcessingFrameTicks >= (1000 / m_camProp.RecognitionFPSLimit))
                {
                    lastProcessingFrameTicks = Environment.TickCount;
                    if (m_engine != null && bIsLicensed)
                    {
                        ProcessFrameBuffer(e, milestoneTime);
                    }
                    else
                    {
                        // Without a full license, frames are processed until the runtime license
                        // expiry date passes. After that recognition is turned off for good
                        // through bDisableLPRProcessing.
                        bool bIsRuntimeLicense = true;
                        lock (licenseExpDateLock)
                        {
                            bIsRuntimeLicense = licenseExpDate > DateTime.Now;
                        }
                        if (bIsRuntimeLicense)
                        {
                            ProcessFrameBuffer(e, milestoneTime);
                        }
                        else
                        {
                            bDisableLPRProcessing = true;
                            Log("No License. The LPR will be disabled.");
                        }
                    }

                }
            }
        }

        public bool FullScreen
        {
            get
            {
                return cbFullScreen.Checked;
            }
            set
            {
                cbFullScreen.Checked = value;
            }
        }

        private void btnConfigure_Click(object sender, EventArgs e)
        {
            new FormCamProperties(this.m_camProp).ShowDialog();
        }

        private void btnFullScreen_Click(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Lets callers change cbFullScreen.Checked without triggering the full-screen switch.
        /// </summary>
        public bool bIgnore_cbFullScreen_CheckedChanged = false;
        private void cbFullScreen_CheckedChanged(object sender, EventArgs e)
        {
            if (bIgnore_cbFullScreen_CheckedChanged)
            {
                return;
            }
            Form1 mainForm = null;
            Control control = this;
            // Walks up the parent chain to the first Form1. If there is none, the checkbox changes
            // but nothing else happens.
            while (control.Parent != null)
            {
                if (control.Parent is Form1)
                {
                    mainForm = (Form1)control.Parent;
                    break;
                }
                control = control.Parent;
            }
            if (mainForm != null)
            {
                if (!cbFullScreen.Checked)
                {
                    mainForm.UnsetFullScreenControls();
                }
                else
                {
                    mainForm.SetFullScreenControl(this);
                }
            }
        }




        /// <summary>
        /// Anchor in image pixels for drawing a new rectangle, set on mouse down when no handle is
        /// hit.
        /// </summary>
        int dragX = 0;
        int dragY = 0;

        /// <summary>
        /// True between mouse down and mouse up in the editor. MouseMove reshapes zones only while
        /// it is set.
        /// </summary>
        bool mPaintInProgress = false;

        /// <summary>
        /// The two editors share panelZone and exclude each other. Unchecking the other box runs
        /// its handler first, and this handler then sets the panel state it needs.
        /// </summary>
        private void cbDefineMotionDetection_CheckedChanged(object sender, EventArgs e)
        {
            if (cbDefineMotionDetection.Checked)
            {
                cbDefineZone.Checked = false;
            }
            panelZone.Visible = cbDefineMotionDetection.Checked;
            panelZone.Height = groupBoxMotionZone.Height;
            groupBoxMotionZone.Visible = true;
            groupBoxVisualParameters.Visible = false;
            if (panelZone.Visible)
            {
                lastZoneConfigTime = Environment.TickCount;
            }
            else
            {
                lastZoneConfigTime = Int32.MaxValue;
            }

            CheckVideoContorlVisibility();
            ShowSelectedMotionZoneProps();
        }

        /// <summary>
        /// Zone editing replaces the live view with pictureBoxZoneMode. Outside it, VALMENO sources
        /// show axVideoCapture1 and Milestone sources show pictureBoxMilestone.
        /// </summary>
        private void CheckVideoContorlVisibility()
        {
            bool bShowPicture = cbDefineZone.Checked || cbDefineMotionDetection.Checked;

            pictureBoxZoneMode.Visible = bShowPicture;
            pictureBoxZoneMode.BringToFront();
            axVideoCapture1.Visible = (!bShowPicture) && m_camProp.Type != CameraType.MilestoneCamera;
            if (axVideoCapture1.Visible)
            {
                // Re-docking makes the capture control fill its area again after it was hidden.
                axVideoCapture1.Dock = DockStyle.None;
                axVideoCapture1.Dock = DockStyle.Fill;
            }
            pictureBoxMilestone.Visible = (!(bShowPicture)) && m_camProp.Type == CameraType.MilestoneCamera;
        }

        /// <summary>
        /// Opens or closes the recognition-zone editor and loads the current values into its
        /// controls. Setting those Values runs their ValueChanged handlers, which apply the
        /// settings to the engine.
        /// </summary>
        private void cbDefineZone_CheckedChanged(object sender, EventArgs e)
        {
            if (cbDefineZone.Checked)
            {
                cbDefineMotionDetection.Checked = false;
            }
            panelZone.Visible = cbDefineZone.Checked;
            panelZone.Height = groupBoxVisualParameters.Height;
            groupBoxVisualParameters.Visible = true;
            groupBoxMotionZone.Visible = false;
            if (panelZone.Visible)
            {
                lastZoneConfigTime = Environment.TickCount;
            }
            else
            {
                lastZoneConfigTime = Int32.MaxValue;
            }

            CheckVideoContorlVisibility();

            if (m_camProp.ZoneRectangle)
            {
                rbZoneRect.Checked = true;
            }
            else if (m_camProp.ZoneMaskBitmap)
            {
                rbZonePoly.Checked = true;
            }

            numMinCharHeight.Value = m_camProp.MinCharHeight;
            numMaxCharHeight.Value = m_camProp.MaxCharHeight;
            // NumericUpDown throws on a Value above Maximum, so stored angles above the control
            // limits (30 and 180) are lowered to the limit first and saved that way.
            if (m_camProp.DeviationAngle > numDeviationAngle.Maximum)
            {
                m_camProp.DeviationAngle = (int)numDeviationAngle.Maximum;
            }

            numDeviationAngle.Value = m_camProp.DeviationAngle;

            if (m_camProp.RotateAngle > numRotateAngle.Maximum)
            {
                m_camProp.RotateAngle = (int)numRotateAngle.Maximum;
            }

            numRotateAngle.Value = m_camProp.RotateAngle;
        }

        /// <summary>
        /// Maps a point in the box to image pixels under Zoom, using the smaller scale and
        /// subtracting the letterbox margin. For a 1920×1080 image in 516×247, the scale is 0.2287
        /// and the margin dX is 38.4, so (258, 123) maps to about (959, 537). Points outside the
        /// picture give negative or too-large values. Without an image the result is (0, 0).
        /// </summary>
        void TransformCoordinates(int x, int y, out int new_x, out int new_y)
        {
            new_x = 0;
            new_y = 0;

            if (pictureBoxZoneMode.Image == null)
            {
                return;
            }

            var boxSize = pictureBoxZoneMode.Size;
            var imageSize = pictureBoxZoneMode.Image.Size;

            //original aspect ratios
            float wRatios = (float)boxSize.Width / (float)imageSize.Width;
            float hRatios = (float)boxSize.Height / (float)imageSize.Height;

            float dX = 0;
            float dY = 0;
            float m = 1;

            // The axis with the smaller ratio fills the box, and the other axis is centered with
            // an equal margin on both sides.
            if (hRatios < wRatios)
            {
                m = hRatios;
                dX = (boxSize.Width - imageSize.Width * m) / 2;

            }
            else
            {
                m = wRatios;
                dY = (boxSize.Height - imageSize.Height * m) / 2;
            }

            new_x = (int)((x - dX) / m);
            new_y = (int)((y - dY) / m);

        }

        /// <summary>
        /// The remove button is shown only when the selected zone kind currently exists in the
        /// settings.
        /// </summary>
        private void CheckClearZoneState()
        {
            if (rbZoneRect.Checked)
            {
                btnClearZone.Visible = m_camProp.ZoneRectangle;
            }
            if (rbZonePoly.Checked)
            {
                btnClearZone.Visible = m_camProp.ZoneMaskBitmap;
            }
        }

        private void rbZoneRect_CheckedChanged(object sender, EventArgs e)
        {
            lastZoneConfigTime = Environment.TickCount;
            btnClearZone.Text = "Remove Rectangle";
            CheckClearZoneState();
        }

        private void rbZonePoly_CheckedChanged(object sender, EventArgs e)
        {
            lastZoneConfigTime = Environment.TickCount;
            btnClearZone.Text = "Remove Polygon";
            CheckClearZoneState();
        }

        /// <summary>
        /// Adds a polygon point on a plain click. WinForms raises MouseClick before MouseUp, so a
        /// press that grabbed an existing point still has pointDragIndex set, and no new point is
        /// added.
        /// </summary>
        private void pictureBoxZoneMode_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                lastZoneConfigTime = Environment.TickCount;
                if (groupBoxVisualParameters.Visible)
                {
                    if (rbZonePoly.Checked && pointDragIndex == -1)
                    {
                        int new_x, new_y;
                        TransformCoordinates(e.X, e.Y, out new_x, out new_y);
                        m_camProp.MaskPoints.Add(new Point(new_x, new_y));
                        AppyZoneSettings();
                    }
                }
            }
            catch (System.Exception exc)
            {
                Log("Unexpected Error", "pictureBoxZoneMode_MouseClick, " + exc.Message + ", StackTrace: " + exc.StackTrace);
            }
        }

        /// <summary>
        /// Returns the first enabled zone whose rectangle contains the point, edges included, or
        /// -1.
        /// </summary>
        int GetMotionZoneAtPointIndex(int new_x, int new_y)
        {
            int retMzoneIndex = -1;

            for (int i = 0; i < m_camProp.MotionZones.Count; i++)
            {
                if (m_camProp.MotionZones[i].IsEnabled)
                {
                    if (m_camProp.MotionZones[i].Rectangle.Left <= new_x && m_camProp.MotionZones[i].Rectangle.Right >= new_x && m_camProp.MotionZones[i].Rectangle.Top <= new_y && m_camProp.MotionZones[i].Rectangle.Bottom >= new_y)
                    {
                        retMzoneIndex = i;
                        break;
                    }
                }
            }

            return retMzoneIndex;
        }

        /// <summary>
        /// Returns the first point within 8 image pixels of the cursor on both axes, or -1.
        /// </summary>
        int GetDragPointIndex(int x, int y, List<Point> points)
        {
            for (int i = 0; i < points.Count; i++)
            {
                var pt = points[i];
                int new_x, new_y;
                TransformCoordinates(x, y, out new_x, out new_y);
                if (Math.Abs(pt.X - new_x) <= 8 && Math.Abs(pt.Y - new_y) <= 8)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Starts a drag. A hit on a handle sets pointDragIndex; otherwise the press point becomes
        /// the anchor for a new rectangle. In the motion editor a press also enables the selected
        /// zone and may switch to the zone under the cursor.
        /// </summary>
        private void pictureBoxZoneMode_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (groupBoxVisualParameters.Visible)
                {
                    if (rbZonePoly.Checked)
                    {
                        mPaintInProgress = true;
                        pointDragIndex = GetDragPointIndex(e.X, e.Y, m_camProp.MaskPoints);
                    }
                    if (rbZoneRect.Checked)
                    {
                        mPaintInProgress = true;
                        // The corner list follows the index order UpdateZonePaintedRect expects:
                        // left-top, left-bottom, right-bottom, right-top.
                        if (m_camProp.ZoneWidth > 0 && m_camProp.ZoneHeight > 0)
                        {
                            List<Point> points = new List<Point>();
                            points.Add(new Point(m_camProp.ZoneX, m_camProp.ZoneY));
                            points.Add(new Point(m_camProp.ZoneX, m_camProp.ZoneY + m_camProp.ZoneHeight));
                            points.Add(new Point(m_camProp.ZoneX + m_camProp.ZoneWidth, m_camProp.ZoneY + m_camProp.ZoneHeight));
                            points.Add(new Point(m_camProp.ZoneX + m_camProp.ZoneWidth, m_camProp.ZoneY));
                            pointDragIndex = GetDragPointIndex(e.X, e.Y, points);
                        }
                        if (pointDragIndex == -1)
                        {
                            int new_x, new_y;
                            TransformCoordinates(e.X, e.Y, out new_x, out new_y);
                            dragX = new_x;
                            dragY = new_y;
                        }
                    }
                }

                if (groupBoxMotionZone.Visible)
                {
                    int new_x, new_y;
                    TransformCoordinates(e.X, e.Y, out new_x, out new_y);
                    int mzoneAtPointIndex = GetMotionZoneAtPointIndex(new_x, new_y);

                    mPaintInProgress = true;
                    var mzone = GetSelectedMotionZone();
                    // Pressing on the picture enables a disabled selected zone and ticks its
                    // checkbox.
                    if (mzone != null && !mzone.IsEnabled)
                    {
                        mzone.SetEnabled(true);
                        cbMotionZoneEnabled.Checked = true;
                    }

                    var rect = GetSelectedMotionZoneRect();

                    if (rect.Width > 0 && rect.Height > 0)
                    {
                        List<Point> points = new List<Point>();
                        points.Add(new Point(rect.Left, rect.Top));
                        points.Add(new Point(rect.Left, rect.Bottom));
                        points.Add(new Point(rect.Right, rect.Bottom));
                        points.Add(new Point(rect.Right, rect.Top));
                        pointDragIndex = GetDragPointIndex(e.X, e.Y, points);
                    }
                    if (pointDragIndex == -1)
                    {
                        int new_crd_x, new_crd_y;
                        TransformCoordinates(e.X, e.Y, out new_crd_x, out new_crd_y);
                        dragX = new_crd_x;
                        dragY = new_crd_y;
                    }

                    // A press inside another zone, not on a handle, saves the current zone's
                    // values and then selects that zone.
                    if (pointDragIndex == -1 && mzoneAtPointIndex >= 0)
                    {
                        SaveCurrentMotionZoneSettings();
                        cmbMotionZones.SelectedIndex = mzoneAtPointIndex;
                    }

                }
            }
            catch (System.Exception exc)
            {
                Log("Unexpected Error", "pictureBoxZoneMode_MouseDown, " + exc.Message + ", StackTrace: " + exc.StackTrace);
            }
        }

        void SaveCurrentMotionZoneSettings()
        {
            if (cbDefineMotionDetection.Checked)
            {
                var mzone = GetSelectedMotionZone();
                if (mzone != null)
                {
                    mzone.Delay = (int)numDelay.Value;
                    numDelay.Value = numDelay.Value;

                    mzone.SetEnabled(cbMotionZoneEnabled.Checked);

                    mzone.Sensitivity = (int)numSensitivity.Value;
                    numSensitivity.Value = numSensitivity.Value;
                }
            }
        }

   

        /// <summary>
        /// Grows the zone list with default zones up to the selected index, so selecting zone 4
        /// with one zone stored adds three.
        /// </summary>
        private MotionZoneSettings GetSelectedMotionZone()
        {
            int mzone_index = cmbMotionZones.SelectedIndex;
            while (mzone_index >= m_camProp.MotionZones.Count)
            {
                m_camProp.MotionZones.Add(new MotionZoneSettings());
            }
            return m_camProp.MotionZones[mzone_index];
        }
        private void SetSelectedMotionZone(MotionZoneSettings mzone)
        {
            int mzone_index = cmbMotionZones.SelectedIndex;
            while (mzone_index >= m_camProp.MotionZones.Count)
            {
                m_camProp.MotionZones.Add(new MotionZoneSettings());
            }
            m_camProp.MotionZones[mzone_index] = mzone;
        }
        private Rectangle GetSelectedMotionZoneRect()
        {
            return GetSelectedMotionZone().Rectangle;
        }
        /// <summary>
        /// Rectangle is a value type, so an edited copy has to be written back through this setter
        /// to take effect.
        /// </summary>
        private void SetSelectedMotionZoneRect(Rectangle rect)
        {
            GetSelectedMotionZone().Rectangle = rect;
        }
        private void btnClearMotionZone_Click(object sender, EventArgs e)
        {
            this.SetSelectedMotionZone(new MotionZoneSettings());
        }



        /// <summary>
        /// Reshapes the recognition rectangle from a drag point in image pixels. New rectangles can
        /// only be drawn from top-left to bottom-right.
        /// </summary>
        void UpdateZonePaintedRect(int e_x, int e_y)
        {
            if (pointDragIndex == -1)
            {
                // A new rectangle needs more than 5 pixels in each direction from the anchor.
                // Smaller drags leave the old rectangle in place.
                if (e_x - dragX > 5 && e_y - dragY > 5)
                {
                    m_camProp.ZoneX = dragX;
                    m_camProp.ZoneY = dragY;
                    m_camProp.ZoneWidth = e_x - dragX;
                    m_camProp.ZoneHeight = e_y - dragY;
                }
            }
            else if (pointDragIndex == 0)//left top
            {
                // A corner drag keeps the opposite corner fixed and needs more than 3 pixels of
                // size left. Example: X 100, width 200, dragging left-top to x 150 gives X 150,
                // width 150.
                if (m_camProp.ZoneWidth + m_camProp.ZoneX - e_x > 3 && m_camProp.ZoneHeight + m_camProp.ZoneY - e_y > 3)
                {
                    m_camProp.ZoneWidth += (m_camProp.ZoneX - e_x);
                    m_camProp.ZoneHeight += (m_camProp.ZoneY - e_y);
                    m_camProp.ZoneX = e_x;
                    m_camProp.ZoneY = e_y;
                }
            }
            else if (pointDragIndex == 1)//left bottom
            {
                if (m_camProp.ZoneWidth + m_camProp.ZoneX - e_x > 3 && e_y - m_camProp.ZoneY > 3)
                {
                    m_camProp.ZoneWidth += (m_camProp.ZoneX - e_x);
                    m_camProp.ZoneX = e_x;
                    m_camProp.ZoneHeight = e_y - m_camProp.ZoneY;
                }
            }
            else if (pointDragIndex == 2)//right bottom
            {
                if (e_x - m_camProp.ZoneX > 3 && e_y - m_camProp.ZoneY > 3)
                {
                    m_camProp.ZoneWidth = e_x - m_camProp.ZoneX;
                    m_camProp.ZoneHeight = e_y - m_camProp.ZoneY;
                }
            }
            else if (pointDragIndex == 3)//right top
            {
                if (m_camProp.ZoneHeight + m_camProp.ZoneY - e_y > 3 && e_x - m_camProp.ZoneX > 3)
                {
                    m_camProp.ZoneHeight += m_camProp.ZoneY - e_y;
                    m_camProp.ZoneY = e_y;
                    m_camProp.ZoneWidth = e_x - m_camProp.ZoneX;
                }
            }
        }

        /// <summary>
        /// Works like UpdateZonePaintedRect, but on the selected motion zone's rectangle, and
        /// writes the copy back on each accepted change.
        /// </summary>
        void UpdateMotionZonePaintedRect(int e_x, int e_y)
        {
            var rect = GetSelectedMotionZoneRect();
            if (pointDragIndex == -1)
            {
                if (e_x - dragX > 5 && e_y - dragY > 5)
                {
                    rect.X = dragX;
                    rect.Y = dragY;
                    rect.Width = e_x - dragX;
                    rect.Height = e_y - dragY;
                    this.SetSelectedMotionZoneRect(rect);
                    return;
                }
            }
            else if (pointDragIndex == 0)//left top
            {
                if (rect.Width + rect.X - e_x > 3 && rect.Height + rect.Y - e_y > 3)
                {
                    rect.Width += (rect.X - e_x);
                    rect.Height += (rect.Y - e_y);
                    rect.X = e_x;
                    rect.Y = e_y;
                    this.SetSelectedMotionZoneRect(rect);
                    return;
                }
            }
            else if (pointDragIndex == 1)//left bottom
            {
                if (rect.Width + rect.X - e_x > 3 && e_y - rect.Y > 3)
                {
                    rect.Width += (rect.X - e_x);
                    rect.X = e_x;
                    rect.Height = e_y - rect.Y;
                    this.SetSelectedMotionZoneRect(rect);
                    return;
                }
            }
            else if (pointDragIndex == 2)//right bottom
            {
                if (e_x - rect.X > 3 && e_y - rect.Y > 3)
                {
                    rect.Width = e_x - rect.X;
                    rect.Height = e_y - rect.Y;
                    this.SetSelectedMotionZoneRect(rect);
                    return;
                }
            }
            else if (pointDragIndex == 3)//right top
            {
                if (rect.Height + rect.Y - e_y > 3 && e_x - rect.X > 3)
                {
                    rect.Height += rect.Y - e_y;
                    rect.Y = e_y;
                    rect.Width = e_x - rect.X;
                    this.SetSelectedMotionZoneRect(rect);
                }
            }
        }

        /// <summary>
        /// Ends the drag: the release point is clamped into the last frame, the final shape is
        /// applied, and the settings are saved. Intermediate MouseMove positions are not clamped.
        /// </summary>
        private void pictureBoxZoneMode_MouseUp(object sender, MouseEventArgs e)
        {
            mPaintInProgress = false;
            try
            {
                int new_x, new_y;
                TransformCoordinates(e.X, e.Y, out new_x, out new_y);

                // Coordinates are clamped to 0..size−1; a release at x 2000 on a 1920-wide frame
                // becomes 1919.
                if (new_x < 0)
                {
                    new_x = 0;
                }

                if (new_y < 0)
                {
                    new_y = 0;
                }

                if (lastFrameSize != Size.Empty)
                {
                    if (new_x >= lastFrameSize.Width)
                    {
                        new_x = lastFrameSize.Width - 1;
                    }

                    if (new_y >= lastFrameSize.Height)
                    {
                        new_y = lastFrameSize.Height - 1;
                    }
                }

                if (groupBoxVisualParameters.Visible)
                {
                    if (rbZonePoly.Checked)
                    {
                        if (pointDragIndex >= 0 && pointDragIndex < m_camProp.MaskPoints.Count)
                        {
                            m_camProp.MaskPoints[pointDragIndex] = new Point(new_x, new_y);
                            pointDragIndex = -1;
                            AppyZoneSettings();
                        }
                    }
                    if (rbZoneRect.Checked)
                    {
                        UpdateZonePaintedRect(new_x, new_y);
                        AppyZoneSettings();
                        pointDragIndex = -1;
                    }
                }

                if (groupBoxMotionZone.Visible)
                {
                    UpdateMotionZonePaintedRect(new_x, new_y);
                    ApplyMotionZoneSettings();
                    pointDragIndex = -1;
                }
            }
            catch (System.Exception exc)
            {
                Log("Unexpected Error", "pictureBoxZoneMode_MouseUp, " + exc.Message + ", StackTrace: " + exc.StackTrace);
            }
        }

        /// <summary>
        /// Removes the first polygon point within 7 pixels on both axes. The check is strict,
        /// unlike the 8-pixel grab distance.
        /// </summary>
        private void pictureBoxZoneMode_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                lastZoneConfigTime = Environment.TickCount;
                if (groupBoxVisualParameters.Visible)
                {
                    if (rbZonePoly.Checked)
                    {
                        int new_x, new_y;
                        foreach (var pt in m_camProp.MaskPoints)
                        {
                            TransformCoordinates(e.X, e.Y, out new_x, out new_y);
                            if (Math.Abs(pt.X - new_x) < 8 && Math.Abs(pt.Y - new_y) < 8)
                            {
                                m_camProp.MaskPoints.Remove(pt);
                                AppyZoneSettings();
                                break;
                            }
                        }

                    }
                }
            }
            catch (System.Exception exc)
            {
                Log("Unexpected Error", "pictureBoxZoneMode_MouseDoubleClick, " + exc.Message + ", StackTrace: " + exc.StackTrace);
            }
        }

        /// <summary>
        /// Sends every zone to the capture control by list index and saves the configuration. An
        /// empty rectangle sends zeros.
        /// </summary>
        void ApplyMotionZoneSettings()
        {
            try
            {
                int mzone_index = 0;
                foreach (var mzone in m_camProp.MotionZones)
                {
                    if (mzone.Rectangle.IsEmpty)
                    {
                        axVideoCapture1.SetMotionDetectionZone(mzone_index, 0, 0, 0, 0, 0, 0);
                    }
                    else
                    {
                        // The capture control takes inclusive bounds: X 10 with width 100 becomes
                        // 10..109.
                        axVideoCapture1.SetMotionDetectionZone(mzone_index, mzone.Rectangle.X, mzone.Rectangle.Y, mzone.Rectangle.X + mzone.Rectangle.Width - 1, mzone.Rectangle.Y + mzone.Rectangle.Height - 1, mzone.Sensitivity, mzone.Delay);
                    }
                    mzone_index++;
                }
                Form1.config.Save(true);
            }
            catch (System.Exception exc)
            {
                Log("Unexpected Error", "AppyMotionZoneSettings, " + exc.Message + ", StackTrace: " + exc.StackTrace);
            }
        }
        /// <summary>
        /// Applies both recognition zones to the live engine and saves. A polygon and a rectangle
        /// can be active at the same time. If m_engine is null, the exception is caught and logged.
        /// </summary>
        void AppyZoneSettings()
        {
            try
            {
                // The polygon needs at least three points and a known frame size. It is drawn
                // white on black at frame size and loaded from a PNG file.
                if (m_camProp.MaskPoints.Count >= 3 && imageSize != Size.Empty)
                {
                    m_camProp.ZoneMaskBitmap = true;

                    Bitmap img = new Bitmap(imageSize.Width, imageSize.Height);
                    Graphics g = Graphics.FromImage(img);
                    g.FillRectangle(Brushes.Black, new Rectangle(0, 0, img.Width, img.Height));
                    g.FillPolygon(Brushes.White, m_camProp.MaskPoints.ToArray());

                    m_camProp.ZoneMaskBitmap = true;
                    // One mask file per camera id under the user profile, overwritten on each
                    // change.
                    m_camProp.ZomeMaskBitmapFile = System.Environment.GetEnvironmentVariable("USERPROFILE") + "\\DorraDor\\" + m_camProp.Id + "_mask.png";

                    // Through a stream, as Mono's Image.Save(string) takes the '\' path as a file name.
                    using (System.IO.FileStream maskFile = System.IO.File.Create(m_camProp.ZomeMaskBitmapFile))
                    {
                        img.Save(maskFile, ImageFormat.Png);
                    }
                    m_engine.SetMaskFromFile(m_camProp.ZomeMaskBitmapFile);
                }
                else
                {
                    m_camProp.ZoneMaskBitmap = false;
                    m_engine.SetMaskFromFile("");
                }

                // A rectangle without positive size is reset to zeros and turned off.
                if (m_camProp.ZoneWidth > 0 && m_camProp.ZoneHeight > 0)
                {
                    m_camProp.ZoneRectangle = true;
                    m_engine.SetScanRectangle(m_camProp.ZoneX, m_camProp.ZoneY, m_camProp.ZoneX + m_camProp.ZoneWidth, m_camProp.ZoneY + m_camProp.ZoneHeight);
                }
                else
                {
                    m_camProp.ZoneX = 0;
                    m_camProp.ZoneY = 0;
                    m_camProp.ZoneWidth = 0;
                    m_camProp.ZoneHeight = 0;
                    m_camProp.ZoneRectangle = false;
                    m_engine.SetScanRectangle(0, 0, 0, 0);
                }

                Form1.config.Save(true);
                CheckClearZoneState();
            }
            catch (System.Exception exc)
            {
                Log("Unexpected Error", "AppyZoneSettings, " + exc.Message + ", StackTrace: " + exc.StackTrace);
            }
        }

        private void pictureBoxZoneMode_Click(object sender, EventArgs e)
        {
            lastZoneConfigTime = Environment.TickCount;
        }

        /// <summary>
        /// Clears only the zone kind chosen by the radio buttons, then applies and saves.
        /// </summary>
        private void btnClearZone_Click(object sender, EventArgs e)
        {
            lastZoneConfigTime = Environment.TickCount;
            if (groupBoxVisualParameters.Visible)
            {
                if (rbZonePoly.Checked)
                {
                    m_camProp.MaskPoints.Clear();
                    AppyZoneSettings();
                }

                if (rbZoneRect.Checked)
                {
                    m_camProp.ZoneX = 0;
                    m_camProp.ZoneY = 0;
                    m_camProp.ZoneWidth = 0;
                    m_camProp.ZoneHeight = 0;
                    m_camProp.ZoneRectangle = false;
                    AppyZoneSettings();
                }
            }
        }

        /// <summary>
        /// Moves the dragged polygon point or reshapes the rectangle live while a button is held,
        /// and shows a cross cursor over any handle.
        /// </summary>
        private void pictureBoxZoneMode_MouseMove(object sender, MouseEventArgs e)
        {
            int new_point_drag_index = -1;

            int new_x, new_y;
            TransformCoordinates(e.X, e.Y, out new_x, out new_y);

            if (groupBoxVisualParameters.Visible)
            {
                if (rbZonePoly.Checked)
                {
                    new_point_drag_index = GetDragPointIndex(e.X, e.Y, m_camProp.MaskPoints);
                    if (mPaintInProgress && pointDragIndex >= 0 && pointDragIndex < m_camProp.MaskPoints.Count)
                    {
                        m_camProp.MaskPoints[pointDragIndex] = new Point(new_x, new_y);
                    }

                }
                if (rbZoneRect.Checked)
                {
                    List<Point> points = new List<Point>();
                    points.Add(new Point(m_camProp.ZoneX, m_camProp.ZoneY));
                    points.Add(new Point(m_camProp.ZoneX, m_camProp.ZoneY + m_camProp.ZoneHeight));
                    points.Add(new Point(m_camProp.ZoneX + m_camProp.ZoneWidth, m_camProp.ZoneY + m_camProp.ZoneHeight));
                    points.Add(new Point(m_camProp.ZoneX + m_camProp.ZoneWidth, m_camProp.ZoneY));
                    new_point_drag_index = GetDragPointIndex(e.X, e.Y, points);

                    if (mPaintInProgress)
                    {
                        UpdateZonePaintedRect(new_x, new_y);
                    }
                }
            }

            if (groupBoxMotionZone.Visible)
            {
                var rect = GetSelectedMotionZoneRect();
                List<Point> points = new List<Point>();
                points.Add(new Point(rect.Left, rect.Top));
                points.Add(new Point(rect.Left, rect.Bottom));
                points.Add(new Point(rect.Right, rect.Bottom));
                points.Add(new Point(rect.Right, rect.Top));
                new_point_drag_index = GetDragPointIndex(e.X, e.Y, points);

                if (mPaintInProgress)
                {
                    UpdateMotionZonePaintedRect(new_x, new_y);
                }
            }

            // The cross cursor stays while a drag is active, even after the pointer leaves the
            // handle.
            if (pointDragIndex != -1 || new_point_drag_index != -1)
            {
                this.Cursor = Cursors.Cross;
            }
            else
            {
                this.Cursor = Cursors.Default;
            }
        }

        bool bAdminMode = false;
        public void SetAdminMode(bool bSet)
        {
            bAdminMode = bSet;
        }

        /// <summary>
        /// Runs under the frame lock, so no frame callback writes milestomeFrame while it is
        /// cleared. The picture gets a 1×1 placeholder so it does not keep the old frame.
        /// </summary>
        private void StopMilestoneCamera()
        {
            lock (milestomeFrameLock)
            {
                milestomeFrame = null;
                pictureBoxMilestone.Image = new Bitmap(1, 1);

                if (milestoneCamera != null)
                {
                    milestoneCamera.StopCapture();
                    milestoneCamera.MilestoneBitmapReceived -= cam_MilestoneBitmapReceived;
                    milestoneCamera.MilestoneStatusChanged -= milestoneCamera_MilestoneStatusChanged;
                    milestoneCamera = null;
                }
            }
        }

        /// <summary>
        /// A failed site connection is reported, but the camera lookup still runs. Every failure
        /// ends in SetVideoError, which sets Stopped so timerCamera_Tick retries after the backoff.
        /// </summary>
        private void StartMilestoneCamera()
        {
            try
            {
                if (!MilestoneLib.MilestoneSystem.ConnectSite(m_camProp.MilestoneServer, m_camProp.MilestoneUser, m_camProp.MilestonePassword, m_camProp.MilestoneAuthMethod))
                {
                    SetVideoError(-1, "Unable to connect Milestone server");
                }

                if (milestoneCamera != null)
                {
                    StopMilestoneCamera();
                }

                milestoneCamera = MilestoneLib.MilestoneSystem.FindCameraByID(m_camProp.MilestoneCameraID);

                if (milestoneCamera != null)
                {

                    milestoneCamera.MilestoneBitmapReceived += new MilestoneLib.MilestoneBitmapReceivedHandler(cam_MilestoneBitmapReceived);
                    milestoneCamera.MilestoneStatusChanged += new MilestoneLib.MilestoneStatusChangedHandler(milestoneCamera_MilestoneStatusChanged);

                    milestoneCamera.StartCaptureBitmap(MilestoneLib.MilestoneBitmapFormat.Bitmap_YV12);
                }
                else
                {
                    SetVideoError(-1, "Unable to find Milestone camera.");
                }
            }
            catch (System.Exception e)
            {
                SetVideoError(-1, e.Message);
            }
        }

        private void milestoneCamera_MilestoneStatusChanged(object sender, MilestoneLib.MilestoneCameraStatus status)
        {
            if((status & MilestoneLib.MilestoneCameraStatus.Motion) != 0)
            {
                bMilestoneMotion = ((status & MilestoneLib.MilestoneCameraStatus.Motion) != 0);
            }

            // SetVideoStarted runs only when Open appears after a status that was not exactly
            // Open.
            if ((status & MilestoneLib.MilestoneCameraStatus.Open) == MilestoneLib.MilestoneCameraStatus.Open && milestone_previous_status != MilestoneLib.MilestoneCameraStatus.Open)
            {
                SetVideoStarted();
            }

            // A failed open stops capture and reports an error, which leads to a restart after the
            // backoff.
            if ((status & MilestoneLib.MilestoneCameraStatus.OpenFailed) == MilestoneLib.MilestoneCameraStatus.OpenFailed)
            {
                if (milestoneCamera != null)
                {
                    milestoneCamera.StopCapture();
                }
                SetVideoError(-1, "Camera connection lost");
            }

            if ((status & MilestoneLib.MilestoneCameraStatus.Close) == MilestoneLib.MilestoneCameraStatus.Close)
            {
                SetVideoStopped();
            }
            milestone_previous_status = status;
        }

        /// <summary>
        /// Called for every Milestone frame. The RGB copy for display is refreshed at most once per
        /// timerMilestoneCamera interval, and every frame goes on to the shared processor.
        /// </summary>
        private void cam_MilestoneBitmapReceived(object sender, int width, int height, int stride, IntPtr plane0, DateTime time)
        {
            // The timer has no Interval set in InitializeComponent, so the WinForms default of 100
            // ms applies.
            if (Environment.TickCount - milestoneLatBitmapCreationTime >= timerMilestoneCamera.Interval)
            {
                lock (milestomeFrameLock)
                {
                    if (milestomeFrame == null)
                    {
                        milestomeFrame = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                    }
                    else
                    {
                        if (milestomeFrame.Width != width || milestomeFrame.Height != height)
                        {
                            milestomeFrame.Dispose();
                            milestomeFrame = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                        }
                    }

                    System.Drawing.Imaging.BitmapData bmpData3 = milestomeFrame.LockBits(new Rectangle(0, 0, milestomeFrame.Width, milestomeFrame.Height), ImageLockMode.ReadWrite, milestomeFrame.PixelFormat);
                    axVideoCapture1.ConvertYV12toRGB32((long)plane0, 0, 0, width, height, (long)bmpData3.Scan0);
                    milestomeFrame.UnlockBits(bmpData3);
                }
                milestoneLatBitmapCreationTime = Environment.TickCount;
            }

            // The frame is passed as YV12 with 12 bits per pixel, together with its own timestamp.
            axVideoCapture1_FrameReceivedBufferProcessor(null, new AxCynoRex._IDTKVideoCaptureEvents_FrameReceivedBufferEvent((long)plane0, width, height, stride, 12, CynoRex.ImageBufferFormatEnum.valmenoImageBufferYV12), true, time);
        }



        Bitmap milestomeFrameCopy = null;
        /// <summary>
        /// Shows a private copy, so the PictureBox never paints the bitmap the callback is
        /// overwriting. The copy is allocated once and then refreshed in place; while the zone
        /// editor is open nothing is shown here.
        /// </summary>
        private void timerMilestoneCamera_Tick(object sender, EventArgs e)
        {
            if (m_camProp.Type != CameraType.MilestoneCamera)
            {
                return;
            }

            if (!pictureBoxZoneMode.Visible)
            {
                if (camStatus == CameraStatus.Starting)
                {
                    return;
                }

                lock (milestomeFrameLock)
                {
                    if (milestomeFrame != null)
                    {
                        if (milestomeFrameCopy == null)
                        {
                            milestomeFrameCopy = new Bitmap(milestomeFrame);
                        }
                        else
                        {
                            CopyBitmapToBitmap(milestomeFrameCopy, milestomeFrame);
                        }
                    }
                }

                pictureBoxMilestone.Image = milestomeFrameCopy;
            }
        }

        /// <summary>
        /// Set from outside to request a restart. The next timerCamera_Tick stops the camera and
        /// clears the flag.
        /// </summary>
        public bool bNeedToRestartCamera = false;
        /// <summary>
        /// Queued to the UI thread with BeginInvoke. The status moves to Starting, and a video
        /// event or the 60 s timeout ends that state.
        /// </summary>
        public void START(int dummy = 0)
        {
            if (this.InvokeRequired)
            {
                try
                {
                    this.BeginInvoke(new Action<int>(START), dummy);
                }
                catch (System.Exception)
                {
                }
                return;
            }
            try
            {
                CheckVideoContorlVisibility();

                // Reset so that the first frame of this session sets the size again.
                imageSize = Size.Empty;

                if (m_camProp.Type == CameraType.MilestoneCamera)
                {
                    camStatus = CameraStatus.Starting;
                    StartMilestoneCamera();
                }
                else
                {
                    if (m_camProp.Type == CameraType.VideoFile)
                    {
                        axVideoCapture1.StartCaptureFromFile(m_camProp.VideoFileName);
                    }
                    else
                    {
                        axVideoCapture1.StartCapture();
                    }
                    camStatus = CameraStatus.Starting;
                }
            }
            catch (System.Exception e)
            {
                Log("Cannot start video. Exception: " + e.Message, e.StackTrace, true);
                // For this COM error code, or for that message text, the whole application exits
                // instead of retrying.
                if ((e is System.Runtime.InteropServices.COMException && unchecked((UInt32)(e as System.Runtime.InteropServices.COMException).ErrorCode) == 0x80007001) ||
                    (e.Message != null && e.Message.Contains("The instance of capture control not initialized")))
                {
                    Log("LPR Server reset. " + e.ToString());
                    Program.ExitApplication();
                }
            }
        }
        /// <summary>
        /// Stops both kinds of source whatever the camera type. The status stays Stopping until a
        /// stop event or the 60 s timeout.
        /// </summary>
        public void STOP(int dummy = 0)
        {
            if (this.InvokeRequired)
            {
                try
                {
                    this.BeginInvoke(new Action<int>(STOP), dummy);
                }
                catch (System.Exception)
                {
                }
                return;
            }
            try
            {
                StopMilestoneCamera();
                axVideoCapture1.StopCapture();
                camStatus = CameraStatus.Stopping;
            }
            catch (System.Exception)
            {
            }
        }

        private void axVALMENOVideoCapture1_VideoError(object sender, AxCynoRex._IDTKVideoCaptureEvents_VideoErrorEvent e)
        {
            SetVideoError(e.errorCode);
        }

        void axVALMENOVideoCapture1_VideoStarted(object sender, EventArgs e)
        {
            SetVideoStarted();
        }

        void axVALMENOVideoCapture1_VideoStopped(object sender, EventArgs e)
        {
            SetVideoStopped();
        }
        /// <summary>
        /// Runs on the UI thread. It doubles the backoff, marks the camera Stopped and logs the
        /// error; the code is shown as 8 hex digits, so 255 becomes 000000FF, and -1 leaves it out.
        /// </summary>
        void SetVideoError(int errorCode, string message = "")
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<int, string>(SetVideoError), errorCode, message);
                return;
            }

            // The backoff doubles from its current value: the first error after a start gives 4 s,
            // and repeated errors reach the 300 s cap.
            minRestartInterval *= 2;
            if (minRestartInterval > 300)
            {
                minRestartInterval = 300;
            }

            camFirstStartingTime = DateTime.MaxValue;
            camFirstStoppingTime = DateTime.MaxValue;
            camStatus = CameraStatus.Stopped;

            string str = "Cannot start video.";
            if (message.Length > 0)
            {
                str += " " + message;
            }
            if (errorCode != -1)
            {
                str += " Error code: " + errorCode.ToString("X8");
            }
            Log(str);
        }

        /// <summary>
        /// A successful start resets the backoff and restarts the no-frame watchdog.
        /// </summary>
        void SetVideoStarted()
        {
            minRestartInterval = 2;

            camStatus = CameraStatus.Started;
            Log("Video started", "", true);
            lastFrameTicks = Environment.TickCount;
        }

        /// <summary>
        /// A video file is started again from the beginning instead of being marked stopped, so
        /// files play in a loop.
        /// </summary>
        void SetVideoStopped()
        {
            if (m_camProp.Type == CameraType.VideoFile)
            {
                axVideoCapture1.StartCaptureFromFile(m_camProp.VideoFileName);
                return;
            }


            camFirstStartingTime = DateTime.MaxValue;
            camFirstStoppingTime = DateTime.MaxValue;
            camStatus = CameraStatus.Stopped;
            Log("Video stopped", "", true);
        }

        private void clearListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataGridView1.Rows.Clear();
        }

        /// <summary>
        /// Each second the motion-zone button is hidden for Milestone cameras, and the
        /// recognition-zone editor is closed after 60 s without use.
        /// </summary>
        private void timerZoneConfigCheck_Tick(object sender, EventArgs e)
        {
            if (m_camProp.Type == CameraType.MilestoneCamera)
            {
                cbDefineMotionDetection.Visible = false;
            }
            if (Environment.TickCount - lastZoneConfigTime > 60000)
            {
                cbDefineZone.Checked = false;
            }
        }

        public bool FullScreenButtonVisible
        {
            get
            {
                return cbFullScreen.Visible;
            }
            set
            {
                cbFullScreen.Visible = value;
            }
        }
        /// <summary>
        /// Timers stop first so the watchdog cannot start the camera again. The thread flags are
        /// only cleared, not joined, and STOP may run later through BeginInvoke.
        /// </summary>
        public void DestroyCameraControl()
        {
            timerCamera.Stop();
            timerDVR.Stop();
            timerMilestoneCamera.Stop();
            timerSunriseSunsetCheck.Stop();
            timerZoneAnimation.Stop();
            timerZoneConfigCheck.Stop();

            // The client thread sees the flag within about a second. The still-mode thread sees it
            // after its current task and pause.
            bClientRunning = false;
            m_StillImageThreadWorking = false;

            STOP();
            DestoryLPREngine();
        }

        /// <summary>
        /// Runs every 2 s on the UI thread: it updates the FPS label, refreshes the license state
        /// and drives the restart state machine.
        /// </summary>
        private void timerCamera_Tick(object sender, EventArgs e)
        {
            CalculateCurrentFPS();

            bIsLicensed = Form1.licenseManager.IsLicensed;
            if (!bIsLicensed)
            {
                lock (licenseExpDateLock)
                {
                    licenseExpDate = Form1.licenseManager.GetRuntimeLicenseExpDate();
                }
            }

            int ticksFromLastFrame = Environment.TickCount - lastFrameTicks;

            // A stopped camera is reconfigured and started once the backoff has passed since the
            // last attempt. With a 2 s backoff, that is the next tick or the one after.
            if (camStatus == CameraStatus.Stopped)
            {
                if ((DateTime.Now - lastStartTime).TotalSeconds >= minRestartInterval)
                {
                    ApplyConfig();
                    lastStartTime = DateTime.Now;
                    START();
                }
            }
            else if (camStatus == CameraStatus.Starting)
            {
                // The first tick in Starting stamps the time, and a tick more than 60 s later
                // gives up and marks Stopped. The Stopping branch below works the same way.
                if (camFirstStartingTime == DateTime.MaxValue)
                {
                    camFirstStartingTime = DateTime.Now;
                }
                else if ((DateTime.Now - camFirstStartingTime).TotalSeconds > 60)
                {
                    camStatus = CameraStatus.Stopped;
                    camFirstStartingTime = DateTime.MaxValue;
                }
            }
            else if (camStatus == CameraStatus.Stopping)
            {
                if (camFirstStoppingTime == DateTime.MaxValue)
                {
                    camFirstStoppingTime = DateTime.Now;
                }
                else if ((DateTime.Now - camFirstStoppingTime).TotalSeconds > 60)
                {
                    camStatus = CameraStatus.Stopped;
                    camFirstStoppingTime = DateTime.MaxValue;
                }
            }
            else
            {
                // A started camera with no frame for 20 s, or with a restart requested, is stopped
                // with the backoff reset to 2. The stop event and the next ticks then start it
                // again.
                if (ticksFromLastFrame > 20000 || bNeedToRestartCamera)
                {
                    if (camStatus == CameraStatus.Started)
                    {
                        minRestartInterval = 2;
                        STOP();
                    }
                    bNeedToRestartCamera = false;
                    return;
                }

                camFirstStartingTime = DateTime.MaxValue;
                camFirstStoppingTime = DateTime.MaxValue;
            }
        }

        /// <summary>
        /// Adds up file sizes recursively. Unreadable paths throw, and the caller turns that into
        /// 0.
        /// </summary>
        long GetDirectorySize(string path)
        {
            long size = 0;

            foreach (var subDir in System.IO.Directory.GetDirectories(path))
            {
                size += GetDirectorySize(subDir);
            }

            foreach (var subFile in System.IO.Directory.GetFiles(path))
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(subFile);
                size += fi.Length;
            }

            return size;
        }

        /// <summary>
        /// Returns 0 when the camera's DVR folder is missing or cannot be read.
        /// </summary>
        long GetDVRArchiveSize()
        {
            try
            {
                return GetDirectorySize(Form1.config.DVRStoragePath + "\\" + m_camProp.Id);
            }
            catch (System.Exception)
            {

            }
            return 0;
        }
        /// <summary>
        /// Takes the first character of the storage path as the drive letter and returns -1 when no
        /// ready drive matches.
        /// </summary>
        long GetDVRFreeDiskSpace()
        {
            string drive_letter = Form1.config.DVRStoragePath[0] + ":\\";
            foreach (var drive in System.IO.DriveInfo.GetDrives())
            {
                if (drive.IsReady && drive.Name == drive_letter)
                {
                    return drive.TotalFreeSpace;
                }
            }
            return -1;
        }
        /// <summary>
        /// Runs every 10 s. It starts a new file when the hour changes and deletes at most one file
        /// by age and one by size per tick, so an oversized archive shrinks over several ticks.
        /// </summary>
        private void timerDVR_Tick(object sender, EventArgs e)
        {
            if (!m_camProp.DVREnabled)
            {
                return;
            }

            var now = DateTime.Now;
            // A new file starts whenever the current hour differs from the hour of the last
            // switch, also at the first tick between midnight and one o'clock.
            if (now > dtDVRStartTime && (now.Hour != dtDVRStartTime.Hour || now.Date != dtDVRStartTime.Date))
            {
                dtDVRStartTime = DateTime.Now;
                axVideoCapture1.OutputFileName = GetDVRNewFileName();
            }


            DateTime dvrMinDateTime = DateTime.MaxValue;
            string dvrOldestFileName = "";
            // With age pruning on, only the single oldest file is checked. For a limit of 7 days,
            // a file created 8 days ago is deleted.
            if (m_camProp.DVRDeleteOldFilesByDaysEnabled)
            {
                DVRFindOldestFile(ref dvrMinDateTime, ref dvrOldestFileName, Form1.config.DVRStoragePath + "\\" + m_camProp.Id);
                if (dvrMinDateTime < DateTime.Now.AddDays(-m_camProp.DVRDeleteOldFilesByDays) && System.IO.File.Exists(dvrOldestFileName))
                {
                    try
                    {
                        System.IO.File.Delete(dvrOldestFileName);
                    }
                    catch (System.Exception)
                    {
                        axVideoCapture1.OutputFileName = GetDVRNewFileName();
                    }
                }
            }

            // If the archive is over its byte limit, the oldest file is deleted. If deleting
            // fails, a new output file is started.
            if (m_camProp.DVRDeleteOldFilesBySizeEnabled)
            {
                var currentArchiveSize = GetDVRArchiveSize();
                if (currentArchiveSize > m_camProp.DVRDeleteOldFilesBySizeBytes)
                {
                    dvrMinDateTime = DateTime.MaxValue;
                    dvrOldestFileName = "";
                    DVRFindOldestFile(ref dvrMinDateTime, ref dvrOldestFileName, Form1.config.DVRStoragePath + "\\" + m_camProp.Id);
                    if (System.IO.File.Exists(dvrOldestFileName))
                    {
                        try
                        {
                            System.IO.FileInfo fi = new System.IO.FileInfo(dvrOldestFileName);
                            currentArchiveSize -= fi.Length;
                            System.IO.File.Delete(dvrOldestFileName);
                        }
                        catch (System.Exception)
                        {
                            axVideoCapture1.OutputFileName = GetDVRNewFileName();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Searches recursively for the file with the earliest creation time. On equal times the
        /// file found first wins.
        /// </summary>
        void DVRFindOldestFile(ref DateTime dvrMinDateTime, ref string dvrOldestFileName, string path)
        {
            if (System.IO.Directory.Exists(path))
            {
                foreach (var subdir in System.IO.Directory.GetDirectories(path))
                {
                    DVRFindOldestFile(ref dvrMinDateTime, ref dvrOldestFileName, subdir);
                }

                foreach (var file in System.IO.Directory.GetFiles(path))
                {
                    var fileDateTime = System.IO.File.GetCreationTime(file);
                    if (fileDateTime < dvrMinDateTime)
                    {
                        dvrMinDateTime = fileDateTime;
                        dvrOldestFileName = file;
                    }
                }
            }
        }

        /// <summary>
        /// Only rows whose Tag holds a Bitmap, which are plate rows, change the picture. Log rows
        /// leave it as it was.
        /// </summary>
        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            if (dataGridView1.SelectedRows.Count > 0)
            {
                if (dataGridView1.SelectedRows[0].Tag is Bitmap)
                {
                    SetPlateImage((Bitmap)dataGridView1.SelectedRows[0].Tag);
                }
            }
        }

        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        /// <summary>
        /// Lets any list that shows this control display the camera name.
        /// </summary>
        public override string ToString()
        {
            return GetName();
        }

        public void ClearCache()
        {
            lock (ricentlyDetectedPlates)
            {
                ricentlyDetectedPlates.Clear();
            }
        }

        private void btnMotionZoneConfig_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns an 8-bit indexed bitmap with a 256-step gray palette. The Palette getter returns
        /// a copy, so the edited palette must be assigned back.
        /// </summary>
        System.Drawing.Bitmap CreateGrayBitmap(int width, int height)
        {
            System.Drawing.Bitmap bitmap1 = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
            // получаем палитру
            System.Drawing.Imaging.ColorPalette pal1 = bitmap1.Palette;
            // изменяем ее
            System.Drawing.Color[] entr1 = pal1.Entries;
            for (int i = 0; i < 256; ++i)
            {
                entr1[i] = System.Drawing.Color.FromArgb((byte)i, (byte)i, (byte)i);
            }
            // записываем обратно
            bitmap1.Palette = pal1;

            return bitmap1;
        }

        /// <summary>
        /// Redraws the editor about every 100 ms, the default interval because none is set. It
        /// copies the latest frame under the lock, draws the zones onto the overlay, blends the
        /// overlay onto the copy and shows it.
        /// </summary>
        private void timerZoneAnimation_Tick(object sender, EventArgs e)
        {
            if (pictureBoxZoneMode.Visible)
            {
                if (!imageSize.IsEmpty)
                {
                    lock (mFrameImgLock)
                    {
                        if (mFrameImg != null)
                        {
                            if (mFrameImgCopy != null)
                            {
                                if (mFrameImgCopy.Width != mFrameImg.Width || mFrameImgCopy.Height != mFrameImg.Height)
                                {
                                    mFrameImgCopy.Dispose();
                                    mFrameImgCopy = null;
                                }
                            }
                            if (mFrameImgCopy == null)
                            {
                                // An 8-bit indexed frame gets a copy with a gray palette, so
                                // CopyBitmapToBitmap can copy its raw pixels.
                                if (mFrameImg.PixelFormat == System.Drawing.Imaging.PixelFormat.Format8bppIndexed)
                                {
                                    mFrameImgCopy = CreateGrayBitmap(mFrameImg.Width, mFrameImg.Height);
                                }
                                else
                                {
                                    mFrameImgCopy = new Bitmap(mFrameImg);
                                }
                            }
                            if (mFrameImgCopy != null)
                            {
                                CopyBitmapToBitmap(mFrameImgCopy, mFrameImg);
                            }
                        }
                    }
                    if (mFrameImgCopy != null)
                    {
                        // Switching color every 5 ticks makes the edited zone blink about twice a
                        // second at the default interval.
                        mColorBlikCnter++;
                        if (mColorBlikCnter >= 5)
                        {
                            if (blikPan == Pens.Red)
                            {
                                blikPan = Pens.Yellow;
                            }
                            else
                            {
                                blikPan = Pens.Red;
                            }


                            mColorBlikCnter = 0;
                        }

                        lastFrameSize = new Size(imageSize.Width, imageSize.Height);

                        // Created once at the size of the first frame.
                        if (mMaskImage == null)
                        {
                            mMaskImage = new Bitmap(imageSize.Width, imageSize.Height);
                            mMaskImage.MakeTransparent();
                        }

                        Graphics gmask = Graphics.FromImage(mMaskImage);
                        gmask.Clear(System.Drawing.Color.Transparent);
                        bool bMaskDrawn = false;
                        if (groupBoxVisualParameters.Visible)
                        {
                            float imageScaleFactor = GetTransformFactorBoxToImage();
                            // The handle size is scaled to image pixels so it appears about 8
                            // pixels wide on screen. A factor of 4.37 gives 34 image pixels.
                            int iSize = 8;
                            iSize = (int)(imageScaleFactor * iSize);
                            int iHalfSize = iSize / 2;
                            var brushRed = new System.Drawing.SolidBrush(Color.FromArgb(0x7F800000));
                            // The polygon is filled from two points up. The dark red line marks
                            // the closing edge from the last point back to the first.
                            if (m_camProp.MaskPoints.Count > 1)
                            {
                                gmask.FillPolygon(brush50, m_camProp.MaskPoints.ToArray());
                                gmask.DrawPolygon(rbZonePoly.Checked ? blikPan : Pens.Red, m_camProp.MaskPoints.ToArray());

                                gmask.DrawLine(Pens.DarkRed, m_camProp.MaskPoints[0], m_camProp.MaskPoints[m_camProp.MaskPoints.Count - 1]);
                                bMaskDrawn = true;
                            }
                            if (m_camProp.ZoneHeight > 0 && m_camProp.ZoneWidth > 0)
                            {
                                gmask.FillRectangle(brush50, m_camProp.ZoneX, m_camProp.ZoneY, m_camProp.ZoneWidth, m_camProp.ZoneHeight);
                                gmask.DrawRectangle(rbZoneRect.Checked ? blikPan : Pens.Red, m_camProp.ZoneX, m_camProp.ZoneY, m_camProp.ZoneWidth, m_camProp.ZoneHeight);
                                gmask.FillEllipse(brushRed, m_camProp.ZoneX - iHalfSize, m_camProp.ZoneY - iHalfSize, iSize, iSize);
                                gmask.FillEllipse(brushRed, m_camProp.ZoneX - iHalfSize, m_camProp.ZoneY + m_camProp.ZoneHeight - iHalfSize, iSize, iSize);
                                gmask.FillEllipse(brushRed, m_camProp.ZoneX + m_camProp.ZoneWidth - iHalfSize, m_camProp.ZoneY + m_camProp.ZoneHeight - iHalfSize, iSize, iSize);
                                gmask.FillEllipse(brushRed, m_camProp.ZoneX + m_camProp.ZoneWidth - iHalfSize, m_camProp.ZoneY - iHalfSize, iSize, iSize);
                                bMaskDrawn = true;
                            }
                            if (m_camProp.MaskPoints.Count > 0)
                            {
                                foreach (var pt in m_camProp.MaskPoints)
                                {
                                    gmask.FillEllipse(brushRed, pt.X - iHalfSize, pt.Y - iHalfSize, iSize, iSize);
                                }
                                bMaskDrawn = true;
                            }

                            ShowMinMaxCharHeights(gmask);
                            ShowRotateAndDeviationAngle(gmask);
                            bMaskDrawn = true;
                            brushRed.Dispose();
                        }

                        if (groupBoxMotionZone.Visible)
                        {
                            float imageScaleFactor = GetTransformFactorBoxToImage();
                            int iSize = 8;
                            iSize = (int)(imageScaleFactor * iSize);
                            int iHalfSize = iSize / 2;
                            var brushRed = new System.Drawing.SolidBrush(Color.FromArgb(0x7F800000));

                            int mzone_index = 0;

                            var selectedMZoneRect = GetSelectedMotionZoneRect();
                            var brushDarkGreen = new System.Drawing.SolidBrush(Color.FromArgb(0x60008000));
                            foreach (var mzone in m_camProp.MotionZones)
                            {
                                var rect = mzone.Rectangle;

                                if (rect.Height > 0 && rect.Width > 0)
                                {
                                    gmask.DrawString("Zone " + (mzone_index + 1).ToString(), charsFont, Brushes.Red, rect.X + 5, rect.Y + 5);
                                    // While the camera is not stopped and bMilestoneMotion is set,
                                    // every zone is filled green.
                                    if(camStatus != CameraStatus.Stopped && bMilestoneMotion)
                                    {
                                        gmask.FillRectangle(brushDarkGreen, rect.X, rect.Y, rect.Width, rect.Height);
                                    }
                                    else
                                    {
                                        gmask.FillRectangle(brush50, rect.X, rect.Y, rect.Width, rect.Height);
                                    }

                                    // Rectangles are compared by value, so the selected zone
                                    // blinks, as does any other zone with the same rectangle.
                                    gmask.DrawRectangle(selectedMZoneRect == rect ? blikPan : Pens.Red, rect.X, rect.Y, rect.Width, rect.Height);
                                    gmask.FillEllipse(brushRed, rect.X - iHalfSize, rect.Y - iHalfSize, iSize, iSize);
                                    gmask.FillEllipse(brushRed, rect.X - iHalfSize, rect.Y + rect.Height - iHalfSize, iSize, iSize);
                                    gmask.FillEllipse(brushRed, rect.X + rect.Width - iHalfSize, rect.Y + rect.Height - iHalfSize, iSize, iSize);
                                    gmask.FillEllipse(brushRed, rect.X + rect.Width - iHalfSize, rect.Y - iHalfSize, iSize, iSize);
                                    bMaskDrawn = true;
                                }

                                mzone_index++;
                            }
                            brushRed.Dispose();
                            brushDarkGreen.Dispose();
                        }

                        // The overlay is drawn onto the frame copy, which the next tick overwrites
                        // with a fresh frame.
                        if (bMaskDrawn)
                        {
                            Graphics gimg = Graphics.FromImage(mFrameImgCopy);
                            gimg.DrawImage(mMaskImage, 0, 0, mMaskImage.Width, mMaskImage.Height);
                            gimg.Dispose();
                        }

                        gmask.Dispose();

                        pictureBoxZoneMode.Image = mFrameImgCopy;
                    }
                }
            }
        }

        /// <summary>
        /// Draws the rotate line through the image center and a band around it that is
        /// DeviationAngle wider on each side. All offsets are tan(angle) × half the width.
        /// </summary>
        private void ShowRotateAndDeviationAngle(Graphics gmask)
        {
            if (gmask != null && !imageSize.IsEmpty)
            {
                Point ptStart = new Point(0, imageSize.Height / 2);
                Point ptEnd = new Point(imageSize.Width, imageSize.Height / 2);


                double rotateAngleRad = Math.PI * m_camProp.RotateAngle / 180;
                double deviationAngleRad = Math.PI * m_camProp.DeviationAngle / 180;

                List<Point> polyPoints = new List<Point>();

                // Example at width 1280 with rotate 10° and deviation 5°: tan 15° × 640 ≈ 171 and
                // tan 5° × 640 ≈ 56.
                int YDelta1 = (int)(Math.Tan(rotateAngleRad + deviationAngleRad) * (imageSize.Width / 2));
                int YDelta2 = (int)(Math.Tan(rotateAngleRad - deviationAngleRad) * (imageSize.Width / 2));

                // Near 90° the tangent is too large for an int; a conversion that produced
                // Int32.MinValue is replaced by 0.
                if (YDelta1 == Int32.MinValue)
                {
                    YDelta1 = 0;
                }

                if (YDelta2 == Int32.MinValue)
                {
                    YDelta2 = 0;
                }


                Point p1 = new Point(0, imageSize.Height / 2 + YDelta1);
                polyPoints.Add(p1);
                Point p2 = new Point(imageSize.Width, imageSize.Height / 2 - YDelta1);
                polyPoints.Add(p2);
                Point p3 = new Point(imageSize.Width, imageSize.Height / 2 - YDelta2);
                polyPoints.Add(p3);
                Point p4 = new Point(0, imageSize.Height / 2 + YDelta2);
                polyPoints.Add(p4);
                polyPoints.Add(p4);

                gmask.FillPolygon(DeviationBrush, polyPoints.ToArray());

                string txtString = "Deviation Angle";
                SizeF textSize = gmask.MeasureString(txtString, charsFont);
                int startTxtY = p2.Y + 5;
                if (startTxtY < 0) startTxtY = 0;
                // Keeps the label's top edge inside the image.
                if (startTxtY > imageSize.Height) startTxtY = (int)(imageSize.Height - textSize.Height - 5);
                gmask.FillRectangle(shadowBrush, ptEnd.X - textSize.Width - 20, startTxtY, textSize.Width, textSize.Height);
                gmask.DrawString(txtString, charsFont, txtBlueBrush, ptEnd.X - textSize.Width - 20, startTxtY);



                // The rotate line itself is drawn on top of the band.
                int YDelta = (int)(Math.Tan(rotateAngleRad) * (imageSize.Width / 2));

                ptStart.Y = (int)((float)ptStart.Y + YDelta);
                ptEnd.Y = (int)((float)ptEnd.Y - YDelta);

                gmask.DrawLine(lRotatePen, ptStart, ptEnd);
                txtString = "Rotate Angle";
                textSize = gmask.MeasureString(txtString, charsFont);
                gmask.FillRectangle(shadowBrush, ptStart.X + 20, ptStart.Y + 5, textSize.Width, textSize.Height);
                gmask.DrawString(txtString, charsFont, txtBrush, ptStart.X + 20, ptStart.Y + 5);
            }
        }

        /// <summary>
        /// Draws two 10-pixel-wide bars in image pixels whose heights equal the minimum and maximum
        /// character heights, standing 40 pixels above the bottom edge, so they can be compared
        /// with plates in the frame.
        /// </summary>
        private void ShowMinMaxCharHeights(Graphics gmask)
        {
            int startY = imageSize.Height - 40;
            int startX = 40;
            SolidBrush brush_for_min_max = new SolidBrush(Color.FromArgb(0x7F00FF00));
            SolidBrush brush_for_text = new SolidBrush(Color.FromArgb(00, 0xFF, 00));
            SolidBrush txtbackbrush = new SolidBrush(Color.FromArgb(0x5F000000));
            System.Drawing.Font f = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 10, System.Drawing.FontStyle.Regular);

            gmask.FillRectangle(brush_for_min_max, startX, startY - m_camProp.MinCharHeight, 10, m_camProp.MinCharHeight);
            startX += 15;
            string txt = "Min Char Height";
            SizeF txtSize = gmask.MeasureString(txt, f);
            gmask.FillRectangle(txtbackbrush, startX, startY, txtSize.Width, txtSize.Height);
            gmask.DrawString(txt, f, brush_for_text, startX, startY);

            startY = imageSize.Height - 40;
            startX += (int)txtSize.Width + 5;
            txt = "Max Char Height";
            gmask.FillRectangle(brush_for_min_max, startX, startY - m_camProp.MaxCharHeight, 10, m_camProp.MaxCharHeight);
            startX += 15;
            txtSize = gmask.MeasureString(txt, f);
            gmask.FillRectangle(txtbackbrush, startX, startY, txtSize.Width, txtSize.Height);
            gmask.DrawString(txt, f, brush_for_text, startX, startY);
            brush_for_min_max.Dispose();
            brush_for_text.Dispose();
            txtbackbrush.Dispose();
            f.Dispose();
        }

        /// <summary>
        /// Each change reaches the live engine at once. Unlike the angle handlers, this one does
        /// not save the configuration.
        /// </summary>
        private void numMinCharHeight_ValueChanged(object sender, EventArgs e)
        {
            m_camProp.MinCharHeight = (int)numMinCharHeight.Value;
            ApplyANPREngineSettings(m_engine);
        }

        private void numMaxCharHeight_ValueChanged(object sender, EventArgs e)
        {
            m_camProp.MaxCharHeight = (int)numMaxCharHeight.Value;
            ApplyANPREngineSettings(m_engine);
        }

        /// <summary>
        /// Loads the selected zone into the controls. Delay is clamped to the control range of
        /// 100..10000 first, because NumericUpDown throws on values outside it. The ValueChanged
        /// handlers then push the zone back to the capture control.
        /// </summary>
        private void ShowSelectedMotionZoneProps()
        {
            if (cbDefineMotionDetection.Checked)
            {
                var mzone = GetSelectedMotionZone();
                if (mzone != null)
                {
                    if (mzone.Delay < numDelay.Minimum)
                    {
                        mzone.Delay = (int)numDelay.Minimum;
                    }
                    if (mzone.Delay > numDelay.Maximum)
                    {
                        mzone.Delay = (int)numDelay.Maximum;
                    }
                    cbMotionZoneEnabled.Checked = mzone.IsEnabled;
                    numDelay.Value = mzone.Delay;
                    numSensitivity.Value = mzone.Sensitivity;
                    EnableMotionZoneControls(mzone.IsEnabled);
                }
            }
        }

        private void cmbMotionZones_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowSelectedMotionZoneProps();
        }

        /// <summary>
        /// Enabling or disabling a zone greys its controls and sends all zones to the capture
        /// control again.
        /// </summary>
        private void cbMotionZoneEnabled_CheckedChanged(object sender, EventArgs e)
        {
            if (cbDefineMotionDetection.Checked)
            {
                var mzone = GetSelectedMotionZone();
                if (mzone != null)
                {
                    mzone.SetEnabled(cbMotionZoneEnabled.Checked);
                    EnableMotionZoneControls(cbMotionZoneEnabled.Checked);
                    ApplyMotionZoneSettings();
                }
            }
        }

        void EnableMotionZoneControls(bool enable)
        {
            labelSensitivity.Enabled = enable;
            numSensitivity.Enabled = enable;

            labelDelay.Enabled = enable;
            numDelay.Enabled = enable;
        }

        private void numSensitivity_ValueChanged(object sender, EventArgs e)
        {
            if (cbDefineMotionDetection.Checked)
            {
                var mzone = GetSelectedMotionZone();
                if (mzone != null)
                {
                    mzone.Sensitivity = (int)numSensitivity.Value;
                    ApplyMotionZoneSettings();
                }
            }
        }

        private void numDelay_ValueChanged(object sender, EventArgs e)
        {
            if (cbDefineMotionDetection.Checked)
            {
                var mzone = GetSelectedMotionZone();
                if (mzone != null)
                {
                    mzone.Delay = (int)numDelay.Value;
                    ApplyMotionZoneSettings();
                }
            }
        }

        /// <summary>
        /// Checks once a minute whether the current time is in the daytime window, then switches
        /// camera presets and the still-mode precise mode when the matching options are on.
        /// </summary>
        private void timerSunriseSunsetCheck_Tick(object sender, EventArgs e)
        {

            // A latitude or longitude of exactly 0 turns the check off.
            if (m_camProp.GPSLattitude != 0 && m_camProp.GPSLongitude != 0)
            {
                DateTime sunriseTime = DateTime.Today;
                DateTime sunsetTime = DateTime.Today;

                bool bSun = GPSApi.CalculateSunriseSunsetTime(m_camProp.GPSLattitude, m_camProp.GPSLongitude, out sunriseTime, out sunsetTime);
                if (bSun)
                {
                    // Daytime is narrowed by one hour at each end: sunrise 06:00 and sunset 20:00
                    // give 07:00..19:00.
                    sunriseTime = sunriseTime.AddHours(1);
                    sunsetTime = sunsetTime.AddHours(-1);

                    // The sunrise and sunset results are compared with the current UTC time. A
                    // time exactly on a boundary matches neither branch.
                    var universalTime = TimeZone.CurrentTimeZone.ToUniversalTime(DateTime.Now);

                    var compRiseResult = universalTime.CompareTo(sunriseTime);
                    var compSetResult = universalTime.CompareTo(sunsetTime);

                        
                    if (compRiseResult > 0 && compSetResult < 0)
                    {
                        // Presets are switched only when the camera-options panel is shown, since
                        // SwitchToDayMode and SwitchToNightMode check ShowCameraControl.
                        if (m_camProp.SelCamPreset != CamProperties.CAMOPT_PRESET_DAY && m_camProp.SwitchDayNightByGPS)
                        {
                            SwitchToDayMode();
                        }
                        if (m_camProp.SwitchDayNightByGPSLPR == true)
                        {
                            m_bForceLPRToRunInNightMode = false;
                        }
                    }
                    else if (compRiseResult < 0 || compSetResult > 0)
                    {
                        if (m_camProp.SelCamPreset != CamProperties.CAMOPT_PRESET_NIGHT && m_camProp.SwitchDayNightByGPS)
                        {
                            SwitchToNightMode();
                        }
                        if (m_camProp.SwitchDayNightByGPSLPR == true)
                        {
                            m_bForceLPRToRunInNightMode = true;
                        }
                    }

                }
            }
        }

        void SwitchToNightMode()
        {
            if (ShowCameraControl)
            {
                camOptionsControl1.SwitchToNightMode();
                m_camProp.SelCamPreset = CamProperties.CAMOPT_PRESET_NIGHT;
            }
        }

        void SwitchToDayMode()
        {
            if (ShowCameraControl)
            {
                camOptionsControl1.SwitchToDayMode();
                m_camProp.SelCamPreset = CamProperties.CAMOPT_PRESET_DAY;
            }
        }

        /// <summary>
        /// Angle changes reach the live engine and are saved at once. Errors are swallowed.
        /// </summary>
        private void numDeviationAngle_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                m_camProp.DeviationAngle = (int)numDeviationAngle.Value;
                ApplyANPREngineSettings(m_engine);
                Form1.config.Save(true);
            }
            catch (System.Exception)
            {

            }
        }

        private void numRotateAngle_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                m_camProp.RotateAngle = (int)numRotateAngle.Value;
                ApplyANPREngineSettings(m_engine);
                Form1.config.Save(true);
            }
            catch (System.Exception)
            {

            }
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// timerZoneAnimation and timerMilestoneCamera get no Interval here and run at the WinForms
        /// default of 100 ms; the other timers run at 1 s, 10 s, 2 s and 60 s.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CamControl));
            this.panelInfoWindow = new System.Windows.Forms.Panel();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.clearListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panelTools = new System.Windows.Forms.Panel();
            this.panelInfo = new System.Windows.Forms.Panel();
            this.labelInfo = new System.Windows.Forms.Label();
            this.cbDefineMotionDetection = new System.Windows.Forms.CheckBox();
            this.cbDefineZone = new System.Windows.Forms.CheckBox();
            this.labelCameraName = new System.Windows.Forms.Label();
            this.btnConfigure = new System.Windows.Forms.Button();
            this.cbFullScreen = new System.Windows.Forms.CheckBox();
            this.panelZone = new System.Windows.Forms.Panel();
            this.groupBoxMotionZone = new System.Windows.Forms.GroupBox();
            this.numDelay = new System.Windows.Forms.NumericUpDown();
            this.labelDelay = new System.Windows.Forms.Label();
            this.numSensitivity = new System.Windows.Forms.NumericUpDown();
            this.labelSensitivity = new System.Windows.Forms.Label();
            this.cbMotionZoneEnabled = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbMotionZones = new System.Windows.Forms.ComboBox();
            this.groupBoxVisualParameters = new System.Windows.Forms.GroupBox();
            this.numRotateAngle = new System.Windows.Forms.NumericUpDown();
            this.numDeviationAngle = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.numMaxCharHeight = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.numMinCharHeight = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnClearZone = new System.Windows.Forms.Button();
            this.rbZonePoly = new System.Windows.Forms.RadioButton();
            this.rbZoneRect = new System.Windows.Forms.RadioButton();
            this.timerZoneConfigCheck = new System.Windows.Forms.Timer(this.components);
            this.timerDVR = new System.Windows.Forms.Timer(this.components);
            this.timerCamera = new System.Windows.Forms.Timer(this.components);
            this.panelCameraControl = new System.Windows.Forms.Panel();
            this.camOptionsControl1 = new CamOptionsControl();
            this.pictureBoxZoneMode = new System.Windows.Forms.PictureBox();
            this.axVideoCapture1 = new AxCynoRex.AxVALMENOVideoCapture();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.timerZoneAnimation = new System.Windows.Forms.Timer(this.components);
            this.timerSunriseSunsetCheck = new System.Windows.Forms.Timer(this.components);
            this.pictureBoxMilestone = new System.Windows.Forms.PictureBox();
            this.timerMilestoneCamera = new System.Windows.Forms.Timer(this.components);
            this.panelInfoWindow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelTools.SuspendLayout();
            this.panelInfo.SuspendLayout();
            this.panelZone.SuspendLayout();
            this.groupBoxMotionZone.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSensitivity)).BeginInit();
            this.groupBoxVisualParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRotateAngle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDeviationAngle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxCharHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinCharHeight)).BeginInit();
            this.panelCameraControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxZoneMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axVideoCapture1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMilestone)).BeginInit();
            this.SuspendLayout();
            // 
            // panelInfoWindow
            // 
            this.panelInfoWindow.Controls.Add(this.dataGridView1);
            this.panelInfoWindow.Controls.Add(this.pictureBox1);
            this.panelInfoWindow.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelInfoWindow.Location = new System.Drawing.Point(0, 414);
            this.panelInfoWindow.Name = "panelInfoWindow";
            this.panelInfoWindow.Size = new System.Drawing.Size(648, 45);
            this.panelInfoWindow.TabIndex = 0;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeColumns = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlDark;
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.ControlDark;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView1.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dataGridView1.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.ColumnHeadersVisible = false;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2});
            this.dataGridView1.ContextMenuStrip = this.contextMenuStrip1;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.ControlDark;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.EnableHeadersVisualStyles = false;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.ControlDark;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.RowHeadersVisible = false;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.ControlDark;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView1.RowTemplate.DefaultCellStyle.BackColor = System.Drawing.SystemColors.ControlDark;
            this.dataGridView1.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridView1.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.ControlDark;
            this.dataGridView1.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            // Mono draws no text in a cell lower than 15 px at this font.
            this.dataGridView1.RowTemplate.Height = 15;
            this.dataGridView1.RowTemplate.ReadOnly = true;
            this.dataGridView1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.ShowCellErrors = false;
            this.dataGridView1.ShowCellToolTips = false;
            this.dataGridView1.ShowEditingIcon = false;
            this.dataGridView1.ShowRowErrors = false;
            this.dataGridView1.Size = new System.Drawing.Size(502, 45);
            this.dataGridView1.TabIndex = 2;
            this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.ControlDark;
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.Column1.DefaultCellStyle = dataGridViewCellStyle5;
            this.Column1.HeaderText = "DateTime";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column1.Width = 5;
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.ControlDark;
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.Column2.DefaultCellStyle = dataGridViewCellStyle6;
            this.Column2.HeaderText = "Information";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearListToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(119, 26);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // clearListToolStripMenuItem
            // 
            this.clearListToolStripMenuItem.Name = "clearListToolStripMenuItem";
            this.clearListToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
            this.clearListToolStripMenuItem.Text = "Clear List";
            this.clearListToolStripMenuItem.Click += new System.EventHandler(this.clearListToolStripMenuItem_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureBox1.Location = new System.Drawing.Point(502, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(146, 45);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // panelTools
            // 
            this.panelTools.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panelTools.Controls.Add(this.panelInfo);
            this.panelTools.Controls.Add(this.cbDefineMotionDetection);
            this.panelTools.Controls.Add(this.cbDefineZone);
            this.panelTools.Controls.Add(this.labelCameraName);
            this.panelTools.Controls.Add(this.btnConfigure);
            this.panelTools.Controls.Add(this.cbFullScreen);
            this.panelTools.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTools.Location = new System.Drawing.Point(0, 0);
            this.panelTools.Margin = new System.Windows.Forms.Padding(0);
            this.panelTools.Name = "panelTools";
            this.panelTools.Size = new System.Drawing.Size(648, 20);
            this.panelTools.TabIndex = 1;
            // 
            // panelInfo
            // 
            this.panelInfo.Controls.Add(this.labelInfo);
            this.panelInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelInfo.Location = new System.Drawing.Point(56, 0);
            this.panelInfo.Margin = new System.Windows.Forms.Padding(0);
            this.panelInfo.Name = "panelInfo";
            this.panelInfo.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.panelInfo.Size = new System.Drawing.Size(504, 20);
            this.panelInfo.TabIndex = 17;
            // 
            // labelInfo
            // 
            this.labelInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelInfo.Location = new System.Drawing.Point(0, 0);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(494, 20);
            this.labelInfo.TabIndex = 0;
            this.labelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbDefineMotionDetection
            // 
            this.cbDefineMotionDetection.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbDefineMotionDetection.BackColor = System.Drawing.SystemColors.ControlDark;
            this.cbDefineMotionDetection.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.cbDefineMotionDetection.Dock = System.Windows.Forms.DockStyle.Right;
            this.cbDefineMotionDetection.FlatAppearance.BorderSize = 0;
            this.cbDefineMotionDetection.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbDefineMotionDetection.Image = ((System.Drawing.Image)(resources.GetObject("cbDefineMotionDetection.Image")));
            this.cbDefineMotionDetection.Location = new System.Drawing.Point(560, 0);
            this.cbDefineMotionDetection.Name = "cbDefineMotionDetection";
            this.cbDefineMotionDetection.Size = new System.Drawing.Size(22, 20);
            this.cbDefineMotionDetection.TabIndex = 16;
            this.cbDefineMotionDetection.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.cbDefineMotionDetection, "Motion zones");
            this.cbDefineMotionDetection.UseVisualStyleBackColor = false;
            this.cbDefineMotionDetection.CheckedChanged += new System.EventHandler(this.cbDefineMotionDetection_CheckedChanged);
            // 
            // cbDefineZone
            // 
            this.cbDefineZone.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbDefineZone.BackColor = System.Drawing.SystemColors.ControlDark;
            this.cbDefineZone.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.cbDefineZone.Dock = System.Windows.Forms.DockStyle.Right;
            this.cbDefineZone.FlatAppearance.BorderSize = 0;
            this.cbDefineZone.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbDefineZone.Image = ((System.Drawing.Image)(resources.GetObject("cbDefineZone.Image")));
            this.cbDefineZone.Location = new System.Drawing.Point(582, 0);
            this.cbDefineZone.Name = "cbDefineZone";
            this.cbDefineZone.Size = new System.Drawing.Size(22, 20);
            this.cbDefineZone.TabIndex = 10;
            this.cbDefineZone.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.cbDefineZone, "Visual LPR Parameters");
            this.cbDefineZone.UseVisualStyleBackColor = false;
            this.cbDefineZone.CheckedChanged += new System.EventHandler(this.cbDefineZone_CheckedChanged);
            // 
            // labelCameraName
            // 
            this.labelCameraName.AutoSize = true;
            this.labelCameraName.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelCameraName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelCameraName.Location = new System.Drawing.Point(0, 0);
            this.labelCameraName.Name = "labelCameraName";
            this.labelCameraName.Size = new System.Drawing.Size(56, 13);
            this.labelCameraName.TabIndex = 5;
            this.labelCameraName.Text = "Camera1";
            this.labelCameraName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnConfigure
            // 
            this.btnConfigure.BackColor = System.Drawing.SystemColors.ControlDark;
            this.btnConfigure.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnConfigure.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnConfigure.FlatAppearance.BorderSize = 0;
            this.btnConfigure.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConfigure.Image = ((System.Drawing.Image)(resources.GetObject("btnConfigure.Image")));
            this.btnConfigure.Location = new System.Drawing.Point(604, 0);
            this.btnConfigure.Name = "btnConfigure";
            this.btnConfigure.Size = new System.Drawing.Size(22, 20);
            this.btnConfigure.TabIndex = 0;
            this.toolTip1.SetToolTip(this.btnConfigure, "Configuration");
            this.btnConfigure.UseVisualStyleBackColor = false;
            this.btnConfigure.Click += new System.EventHandler(this.btnConfigure_Click);
            // 
            // cbFullScreen
            // 
            this.cbFullScreen.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbFullScreen.BackColor = System.Drawing.SystemColors.ControlDark;
            this.cbFullScreen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.cbFullScreen.Dock = System.Windows.Forms.DockStyle.Right;
            this.cbFullScreen.FlatAppearance.BorderSize = 0;
            this.cbFullScreen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbFullScreen.Image = global::ElnoNo.Properties.Resources.fullscreen;
            this.cbFullScreen.Location = new System.Drawing.Point(626, 0);
            this.cbFullScreen.Name = "cbFullScreen";
            this.cbFullScreen.Size = new System.Drawing.Size(22, 20);
            this.cbFullScreen.TabIndex = 7;
            this.toolTip1.SetToolTip(this.cbFullScreen, "Full screen");
            this.cbFullScreen.UseVisualStyleBackColor = false;
            this.cbFullScreen.CheckedChanged += new System.EventHandler(this.cbFullScreen_CheckedChanged);
            // 
            // panelZone
            // 
            this.panelZone.Controls.Add(this.groupBoxMotionZone);
            this.panelZone.Controls.Add(this.groupBoxVisualParameters);
            this.panelZone.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelZone.Location = new System.Drawing.Point(0, 20);
            this.panelZone.Name = "panelZone";
            this.panelZone.Size = new System.Drawing.Size(648, 147);
            this.panelZone.TabIndex = 3;
            // 
            // groupBoxMotionZone
            // 
            this.groupBoxMotionZone.BackColor = System.Drawing.SystemColors.ControlDark;
            this.groupBoxMotionZone.Controls.Add(this.numDelay);
            this.groupBoxMotionZone.Controls.Add(this.labelDelay);
            this.groupBoxMotionZone.Controls.Add(this.numSensitivity);
            this.groupBoxMotionZone.Controls.Add(this.labelSensitivity);
            this.groupBoxMotionZone.Controls.Add(this.cbMotionZoneEnabled);
            this.groupBoxMotionZone.Controls.Add(this.label1);
            this.groupBoxMotionZone.Controls.Add(this.cmbMotionZones);
            this.groupBoxMotionZone.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxMotionZone.Location = new System.Drawing.Point(0, 74);
            this.groupBoxMotionZone.Name = "groupBoxMotionZone";
            this.groupBoxMotionZone.Size = new System.Drawing.Size(648, 44);
            this.groupBoxMotionZone.TabIndex = 36;
            this.groupBoxMotionZone.TabStop = false;
            this.groupBoxMotionZone.Text = "Motion detection zones";
            // 
            // numDelay
            // 
            this.numDelay.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numDelay.Location = new System.Drawing.Point(424, 17);
            this.numDelay.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numDelay.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numDelay.Name = "numDelay";
            this.numDelay.Size = new System.Drawing.Size(75, 20);
            this.numDelay.TabIndex = 9;
            this.numDelay.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numDelay.ValueChanged += new System.EventHandler(this.numDelay_ValueChanged);
            // 
            // labelDelay
            // 
            this.labelDelay.AutoSize = true;
            this.labelDelay.Location = new System.Drawing.Point(381, 19);
            this.labelDelay.Name = "labelDelay";
            this.labelDelay.Size = new System.Drawing.Size(37, 13);
            this.labelDelay.TabIndex = 8;
            this.labelDelay.Text = "Delay:";
            // 
            // numSensitivity
            // 
            this.numSensitivity.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numSensitivity.Location = new System.Drawing.Point(300, 17);
            this.numSensitivity.Name = "numSensitivity";
            this.numSensitivity.Size = new System.Drawing.Size(75, 20);
            this.numSensitivity.TabIndex = 7;
            this.numSensitivity.ValueChanged += new System.EventHandler(this.numSensitivity_ValueChanged);
            // 
            // labelSensitivity
            // 
            this.labelSensitivity.AutoSize = true;
            this.labelSensitivity.Location = new System.Drawing.Point(237, 19);
            this.labelSensitivity.Name = "labelSensitivity";
            this.labelSensitivity.Size = new System.Drawing.Size(57, 13);
            this.labelSensitivity.TabIndex = 6;
            this.labelSensitivity.Text = "Sensitivity:";
            // 
            // cbMotionZoneEnabled
            // 
            this.cbMotionZoneEnabled.AutoSize = true;
            this.cbMotionZoneEnabled.Location = new System.Drawing.Point(166, 18);
            this.cbMotionZoneEnabled.Name = "cbMotionZoneEnabled";
            this.cbMotionZoneEnabled.Size = new System.Drawing.Size(65, 17);
            this.cbMotionZoneEnabled.TabIndex = 5;
            this.cbMotionZoneEnabled.Text = "Enabled";
            this.cbMotionZoneEnabled.UseVisualStyleBackColor = true;
            this.cbMotionZoneEnabled.CheckedChanged += new System.EventHandler(this.cbMotionZoneEnabled_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Zone:";
            // 
            // cmbMotionZones
            // 
            this.cmbMotionZones.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMotionZones.FormattingEnabled = true;
            this.cmbMotionZones.Items.AddRange(new object[] {
            "Zone 1",
            "Zone 2",
            "Zone 3",
            "Zone 4"});
            this.cmbMotionZones.Location = new System.Drawing.Point(44, 16);
            this.cmbMotionZones.Name = "cmbMotionZones";
            this.cmbMotionZones.Size = new System.Drawing.Size(116, 21);
            this.cmbMotionZones.TabIndex = 0;
            this.cmbMotionZones.SelectedIndexChanged += new System.EventHandler(this.cmbMotionZones_SelectedIndexChanged);
            // 
            // groupBoxVisualParameters
            // 
            this.groupBoxVisualParameters.BackColor = System.Drawing.SystemColors.ControlDark;
            this.groupBoxVisualParameters.Controls.Add(this.numRotateAngle);
            this.groupBoxVisualParameters.Controls.Add(this.numDeviationAngle);
            this.groupBoxVisualParameters.Controls.Add(this.label12);
            this.groupBoxVisualParameters.Controls.Add(this.label11);
            this.groupBoxVisualParameters.Controls.Add(this.numMaxCharHeight);
            this.groupBoxVisualParameters.Controls.Add(this.label4);
            this.groupBoxVisualParameters.Controls.Add(this.numMinCharHeight);
            this.groupBoxVisualParameters.Controls.Add(this.label3);
            this.groupBoxVisualParameters.Controls.Add(this.label2);
            this.groupBoxVisualParameters.Controls.Add(this.btnClearZone);
            this.groupBoxVisualParameters.Controls.Add(this.rbZonePoly);
            this.groupBoxVisualParameters.Controls.Add(this.rbZoneRect);
            this.groupBoxVisualParameters.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxVisualParameters.Location = new System.Drawing.Point(0, 0);
            this.groupBoxVisualParameters.Name = "groupBoxVisualParameters";
            this.groupBoxVisualParameters.Size = new System.Drawing.Size(648, 74);
            this.groupBoxVisualParameters.TabIndex = 0;
            this.groupBoxVisualParameters.TabStop = false;
            this.groupBoxVisualParameters.Text = "Visual LPR Parameters";
            // 
            // numRotateAngle
            // 
            this.numRotateAngle.Location = new System.Drawing.Point(421, 46);
            this.numRotateAngle.Maximum = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.numRotateAngle.Name = "numRotateAngle";
            this.numRotateAngle.Size = new System.Drawing.Size(53, 20);
            this.numRotateAngle.TabIndex = 24;
            this.numRotateAngle.ValueChanged += new System.EventHandler(this.numRotateAngle_ValueChanged);
            // 
            // numDeviationAngle
            // 
            this.numDeviationAngle.Location = new System.Drawing.Point(581, 46);
            this.numDeviationAngle.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numDeviationAngle.Name = "numDeviationAngle";
            this.numDeviationAngle.Size = new System.Drawing.Size(53, 20);
            this.numDeviationAngle.TabIndex = 23;
            this.numDeviationAngle.ValueChanged += new System.EventHandler(this.numDeviationAngle_ValueChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(346, 49);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(72, 13);
            this.label12.TabIndex = 22;
            this.label12.Text = "Rotate Angle:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(491, 49);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(85, 13);
            this.label11.TabIndex = 20;
            this.label11.Text = "Deviation Angle:";
            // 
            // numMaxCharHeight
            // 
            this.numMaxCharHeight.Location = new System.Drawing.Point(278, 47);
            this.numMaxCharHeight.Maximum = new decimal(new int[] {
            256,
            0,
            0,
            0});
            this.numMaxCharHeight.Name = "numMaxCharHeight";
            this.numMaxCharHeight.Size = new System.Drawing.Size(53, 20);
            this.numMaxCharHeight.TabIndex = 13;
            this.numMaxCharHeight.ValueChanged += new System.EventHandler(this.numMaxCharHeight_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(256, 50);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(16, 13);
            this.label4.TabIndex = 14;
            this.label4.Text = "to";
            // 
            // numMinCharHeight
            // 
            this.numMinCharHeight.Location = new System.Drawing.Point(201, 47);
            this.numMinCharHeight.Maximum = new decimal(new int[] {
            128,
            0,
            0,
            0});
            this.numMinCharHeight.Name = "numMinCharHeight";
            this.numMinCharHeight.Size = new System.Drawing.Size(52, 20);
            this.numMinCharHeight.TabIndex = 11;
            this.numMinCharHeight.ValueChanged += new System.EventHandler(this.numMinCharHeight_ValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(23, 50);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(173, 13);
            this.label3.TabIndex = 12;
            this.label3.Text = "Expected plate height in pixels from";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(23, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(95, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Recognition Zone:";
            // 
            // btnClearZone
            // 
            this.btnClearZone.Location = new System.Drawing.Point(278, 16);
            this.btnClearZone.Name = "btnClearZone";
            this.btnClearZone.Size = new System.Drawing.Size(111, 22);
            this.btnClearZone.TabIndex = 4;
            this.btnClearZone.Text = "Clear Rectangle";
            this.btnClearZone.UseVisualStyleBackColor = true;
            this.btnClearZone.Click += new System.EventHandler(this.btnClearZone_Click);
            // 
            // rbZonePoly
            // 
            this.rbZonePoly.AutoSize = true;
            this.rbZonePoly.Location = new System.Drawing.Point(209, 19);
            this.rbZonePoly.Name = "rbZonePoly";
            this.rbZonePoly.Size = new System.Drawing.Size(63, 17);
            this.rbZonePoly.TabIndex = 3;
            this.rbZonePoly.Text = "Polygon";
            this.rbZonePoly.UseVisualStyleBackColor = true;
            this.rbZonePoly.CheckedChanged += new System.EventHandler(this.rbZonePoly_CheckedChanged);
            // 
            // rbZoneRect
            // 
            this.rbZoneRect.AutoSize = true;
            this.rbZoneRect.Checked = true;
            this.rbZoneRect.Location = new System.Drawing.Point(124, 19);
            this.rbZoneRect.Name = "rbZoneRect";
            this.rbZoneRect.Size = new System.Drawing.Size(74, 17);
            this.rbZoneRect.TabIndex = 2;
            this.rbZoneRect.TabStop = true;
            this.rbZoneRect.Text = "Rectangle";
            this.rbZoneRect.UseVisualStyleBackColor = true;
            this.rbZoneRect.CheckedChanged += new System.EventHandler(this.rbZoneRect_CheckedChanged);
            // 
            // timerZoneConfigCheck
            // 
            this.timerZoneConfigCheck.Enabled = true;
            this.timerZoneConfigCheck.Interval = 1000;
            this.timerZoneConfigCheck.Tick += new System.EventHandler(this.timerZoneConfigCheck_Tick);
            // 
            // timerDVR
            // 
            this.timerDVR.Enabled = true;
            this.timerDVR.Interval = 10000;
            this.timerDVR.Tick += new System.EventHandler(this.timerDVR_Tick);
            // 
            // timerCamera
            // 
            this.timerCamera.Enabled = true;
            this.timerCamera.Interval = 2000;
            this.timerCamera.Tick += new System.EventHandler(this.timerCamera_Tick);
            // 
            // panelCameraControl
            // 
            this.panelCameraControl.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panelCameraControl.Controls.Add(this.camOptionsControl1);
            this.panelCameraControl.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelCameraControl.Location = new System.Drawing.Point(516, 167);
            this.panelCameraControl.Margin = new System.Windows.Forms.Padding(0);
            this.panelCameraControl.Name = "panelCameraControl";
            this.panelCameraControl.Size = new System.Drawing.Size(132, 247);
            this.panelCameraControl.TabIndex = 9;
            // 
            // camOptionsControl1
            // 
            this.camOptionsControl1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.camOptionsControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.camOptionsControl1.Location = new System.Drawing.Point(0, 0);
            this.camOptionsControl1.Name = "camOptionsControl1";
            this.camOptionsControl1.Size = new System.Drawing.Size(132, 247);
            this.camOptionsControl1.TabIndex = 0;
            // 
            // pictureBoxZoneMode
            // 
            this.pictureBoxZoneMode.BackColor = System.Drawing.Color.Black;
            this.pictureBoxZoneMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxZoneMode.Location = new System.Drawing.Point(0, 167);
            this.pictureBoxZoneMode.Name = "pictureBoxZoneMode";
            this.pictureBoxZoneMode.Size = new System.Drawing.Size(516, 247);
            this.pictureBoxZoneMode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxZoneMode.TabIndex = 5;
            this.pictureBoxZoneMode.TabStop = false;
            this.pictureBoxZoneMode.Click += new System.EventHandler(this.pictureBoxZoneMode_Click);
            this.pictureBoxZoneMode.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBoxZoneMode_MouseClick);
            this.pictureBoxZoneMode.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pictureBoxZoneMode_MouseDoubleClick);
            this.pictureBoxZoneMode.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxZoneMode_MouseDown);
            this.pictureBoxZoneMode.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBoxZoneMode_MouseMove);
            this.pictureBoxZoneMode.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxZoneMode_MouseUp);
            // 
            // axVideoCapture1
            // 
            this.axVideoCapture1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axVideoCapture1.Enabled = true;
            this.axVideoCapture1.Location = new System.Drawing.Point(0, 167);
            this.axVideoCapture1.Name = "axVideoCapture1";
            this.axVideoCapture1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axVideoCapture1.OcxState")));
            this.axVideoCapture1.Size = new System.Drawing.Size(516, 247);
            this.axVideoCapture1.TabIndex = 6;
            this.axVideoCapture1.VideoStarted += new System.EventHandler(this.axVALMENOVideoCapture1_VideoStarted);
            this.axVideoCapture1.VideoStopped += new System.EventHandler(this.axVALMENOVideoCapture1_VideoStopped);
            this.axVideoCapture1.VideoError += new AxCynoRex._IDTKVideoCaptureEvents_VideoErrorEventHandler(this.axVALMENOVideoCapture1_VideoError);
            this.axVideoCapture1.FrameReceivedBuffer += new AxCynoRex._IDTKVideoCaptureEvents_FrameReceivedBufferEventHandler(this.axVideoCapture1_FrameReceivedBuffer);
            // 
            // timerZoneAnimation
            // 
            this.timerZoneAnimation.Enabled = true;
            this.timerZoneAnimation.Tick += new System.EventHandler(this.timerZoneAnimation_Tick);
            // 
            // timerSunriseSunsetCheck
            // 
            this.timerSunriseSunsetCheck.Enabled = true;
            this.timerSunriseSunsetCheck.Interval = 60000;
            this.timerSunriseSunsetCheck.Tick += new System.EventHandler(this.timerSunriseSunsetCheck_Tick);
            // 
            // pictureBoxMilestone
            // 
            this.pictureBoxMilestone.BackColor = System.Drawing.Color.Black;
            this.pictureBoxMilestone.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxMilestone.Location = new System.Drawing.Point(0, 167);
            this.pictureBoxMilestone.Name = "pictureBoxMilestone";
            this.pictureBoxMilestone.Size = new System.Drawing.Size(516, 247);
            this.pictureBoxMilestone.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxMilestone.TabIndex = 12;
            this.pictureBoxMilestone.TabStop = false;
            // 
            // timerMilestoneCamera
            // 
            this.timerMilestoneCamera.Enabled = true;
            this.timerMilestoneCamera.Tick += new System.EventHandler(this.timerMilestoneCamera_Tick);
            // 
            // CamControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBoxMilestone);
            this.Controls.Add(this.axVideoCapture1);
            this.Controls.Add(this.pictureBoxZoneMode);
            this.Controls.Add(this.panelCameraControl);
            this.Controls.Add(this.panelZone);
            this.Controls.Add(this.panelTools);
            this.Controls.Add(this.panelInfoWindow);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "CamControl";
            this.Size = new System.Drawing.Size(648, 459);
            this.panelInfoWindow.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelTools.ResumeLayout(false);
            this.panelTools.PerformLayout();
            this.panelInfo.ResumeLayout(false);
            this.panelZone.ResumeLayout(false);
            this.groupBoxMotionZone.ResumeLayout(false);
            this.groupBoxMotionZone.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSensitivity)).EndInit();
            this.groupBoxVisualParameters.ResumeLayout(false);
            this.groupBoxVisualParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRotateAngle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDeviationAngle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxCharHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinCharHeight)).EndInit();
            this.panelCameraControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxZoneMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axVideoCapture1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMilestone)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panelInfoWindow;
        private System.Windows.Forms.Panel panelTools;
        private System.Windows.Forms.Button btnConfigure;
        private System.Windows.Forms.Label labelCameraName;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.CheckBox cbFullScreen;
        private System.Windows.Forms.CheckBox cbDefineZone;
        private System.Windows.Forms.Panel panelZone;
        private System.Windows.Forms.GroupBox groupBoxVisualParameters;
        private System.Windows.Forms.PictureBox pictureBoxZoneMode;
        private System.Windows.Forms.RadioButton rbZonePoly;
        private System.Windows.Forms.RadioButton rbZoneRect;
        private System.Windows.Forms.Button btnClearZone;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem clearListToolStripMenuItem;
        private System.Windows.Forms.Timer timerZoneConfigCheck;
        private System.Windows.Forms.Timer timerDVR;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.Timer timerCamera;
        private AxCynoRex.AxVALMENOVideoCapture axVideoCapture1;
        private System.Windows.Forms.Panel panelCameraControl;
        private CamOptionsControl camOptionsControl1;
        private System.Windows.Forms.CheckBox cbDefineMotionDetection;
        private System.Windows.Forms.GroupBox groupBoxMotionZone;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbMotionZones;
        private System.Windows.Forms.Panel panelInfo;
        private System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Timer timerZoneAnimation;
        private System.Windows.Forms.NumericUpDown numMaxCharHeight;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown numMinCharHeight;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.CheckBox cbMotionZoneEnabled;
        private System.Windows.Forms.NumericUpDown numSensitivity;
        private System.Windows.Forms.Label labelSensitivity;
        private System.Windows.Forms.NumericUpDown numDelay;
        private System.Windows.Forms.Label labelDelay;
        private System.Windows.Forms.Timer timerSunriseSunsetCheck;
        private System.Windows.Forms.PictureBox pictureBoxMilestone;
        private System.Windows.Forms.Timer timerMilestoneCamera;
        private System.Windows.Forms.NumericUpDown numRotateAngle;
        private System.Windows.Forms.NumericUpDown numDeviationAngle;

        #endregion
    }
}
