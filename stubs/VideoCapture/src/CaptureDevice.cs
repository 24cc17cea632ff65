// Stand-in (stubs/VideoCapture) for the video-capture ActiveX control behind 001/017: a plain
// managed capture device. StartCaptureFromFile plays an image file, or the images of a folder in
// name order, in a loop; StartCapture fetches JPEG snapshots from an http(s) IPCameraURL (with
// IPCameraUser/IPCameraPassword, at most IPCameraFrameRate a second). It has no local devices,
// codecs or rtsp. It shows the frames in its control, at most RenderFPSLimit a second (0: every
// frame), unless RenderDisable is set. A source it cannot open or read raises VideoError. Every
// frame goes to the joined sinks' FrameReceivedBuffer as 32-bit rows stored bottom-up; while
// OutputFileName is set, every frame is also appended to that file as a JPEG (a Motion-JPEG
// stream). Motion zones are signalled by the difference between consecutive frames.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace CynoRex
{
    public class CaptureDevice : IDTKVideoCapture
    {
        /// <summary>
        /// E_FAIL, reported by VideoError when a source cannot be opened or read.
        /// </summary>
        private const int SourceError = unchecked((int)0x80004005);
        private const int ImageFrameInterval = 40;
        private static readonly string[] ImageExtensions = { ".bmp", ".gif", ".jpeg", ".jpg", ".png", ".tif", ".tiff" };

        private readonly Control host;
        private readonly LicManager licenseManager = new CaptureLicenseManager();
        private readonly List<_IDTKVideoCaptureEvents> sinks = new List<_IDTKVideoCaptureEvents>();
        private readonly Dictionary<int, MotionZone> motionZones = new Dictionary<int, MotionZone>();
        private Capture running;
        private IntPtr frameBuffer = IntPtr.Zero;
        private int frameBufferSize;
        private Bitmap shownFrame;
        private int shownFrameTicks;

        public CaptureDevice(Control host)
        {
            this.host = host;
        }

        public int HWND { get { return host.Handle.ToInt32(); } }
        public int VideoSourceCount { get { return 0; } }
        public string CurVideoSourceName { get; set; }
        public int CurVideoSourceIndex { get; set; }
        public int VideoCodecCount { get { return 0; } }
        public string CurVideoCodecName { get; set; }
        public int CurVideoCodecIndex { get; set; }
        public string OutputFileName { get; set; }
        public string IPCameraURL { get; set; }
        public string IPCameraUser { get; set; }
        public string IPCameraPassword { get; set; }
        public int IPCameraFrameRate { get; set; }
        public LicManager LicenseManager { get { return licenseManager; } }
        public FrameReceivedTypeEnum FrameReceivedType { get; set; }
        public int RenderFPSLimit { get; set; }
        public bool RenderDisable { get; set; }

        public string get_VideoSources(int index)
        {
            throw new ArgumentOutOfRangeException("index");
        }

        public string get_VideoCodecs(int index)
        {
            throw new ArgumentOutOfRangeException("index");
        }

        public void ShowDeviceProperties()
        {
        }

        public void ShowOutputProperties()
        {
        }

        public void ShowVideoCodecProperties()
        {
        }

        public void StartCaptureFromFile(string fileName)
        {
            string[] files = null;
            int next = 0;
            Start(new Capture(ImageFrameInterval, () =>
            {
                if (files == null)
                {
                    files = Directory.Exists(fileName)
                        ? Directory.GetFiles(fileName).Where(f => ImageExtensions.Contains(Path.GetExtension(f).ToLowerInvariant())).OrderBy(f => f, StringComparer.Ordinal).ToArray()
                        : new[] { fileName };
                }
                using (Stream stream = File.OpenRead(files[next++ % files.Length]))
                {
                    return LoadImage(stream);
                }
            }));
        }

        public void StartCapture()
        {
            Uri url;
            bool http = Uri.TryCreate(IPCameraURL, UriKind.Absolute, out url) && (url.Scheme == Uri.UriSchemeHttp || url.Scheme == Uri.UriSchemeHttps);
            ICredentials credentials = new NetworkCredential(IPCameraUser, IPCameraPassword);
            Start(new Capture(IPCameraFrameRate > 0 ? 1000 / IPCameraFrameRate : 0, () =>
            {
                if (!http)
                {
                    throw new NotSupportedException("Only http(s) snapshot sources can be opened: " + IPCameraURL);
                }
                WebRequest request = WebRequest.Create(url);
                request.Credentials = credentials;
                using (WebResponse response = request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                {
                    return LoadImage(stream);
                }
            }));
        }

        public void StopCapture()
        {
            Capture capture = running;
            running = null;
            if (capture != null && !capture.Stopped)
            {
                capture.Stopped = true;
                RaiseOnHost(sink => sink.VideoStopped());
            }
        }

        /// <summary>
        /// A zone given as all zeros is removed. Right and bottom are inclusive image coordinates.
        /// </summary>
        public void SetMotionDetectionZone(int zoneID, int left, int top, int right, int bottom, int sensitivity, int delay)
        {
            lock (motionZones)
            {
                motionZones.Remove(zoneID);
                if (left != 0 || top != 0 || right != 0 || bottom != 0)
                {
                    motionZones[zoneID] = new MotionZone { Area = Rectangle.FromLTRB(left, top, right + 1, bottom + 1), Sensitivity = sensitivity, Delay = delay };
                }
            }
        }

        /// <summary>
        /// A zone is signalled for Delay ms after a frame in which it moved.
        /// </summary>
        public bool get_MotionZoneState(int zoneID)
        {
            lock (motionZones)
            {
                MotionZone zone;
                return motionZones.TryGetValue(zoneID, out zone) && zone.Moved && unchecked(Environment.TickCount - zone.LastMotionTicks) <= zone.Delay;
            }
        }

        /// <summary>
        /// Reads one contiguous YV12 buffer: the Y plane (width × height), then the V and the U
        /// plane (half width × half height each), with no padding; yv12_buffer2 and 3 are not read.
        /// Writes width × height 32-bit pixels (B, G, R, 255), top row first.
        /// </summary>
        public void ConvertYV12toRGB32(long yv12_buffer1, long yv12_buffer2, long yv12_buffer3, int width, int height, long outputBuffer)
        {
            int chromaWidth = (width + 1) / 2;
            int chromaSize = chromaWidth * ((height + 1) / 2);
            byte[] yv12 = new byte[width * height + 2 * chromaSize];
            Marshal.Copy((IntPtr)yv12_buffer1, yv12, 0, yv12.Length);
            byte[] rgb32 = new byte[width * height * 4];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int chroma = width * height + (y / 2) * chromaWidth + x / 2;
                    int c = 298 * (yv12[y * width + x] - 16) + 128;
                    int v = yv12[chroma] - 128;
                    int u = yv12[chroma + chromaSize] - 128;
                    int i = (y * width + x) * 4;
                    rgb32[i] = Clip((c + 516 * u) >> 8);
                    rgb32[i + 1] = Clip((c - 100 * u - 208 * v) >> 8);
                    rgb32[i + 2] = Clip((c + 409 * v) >> 8);
                    rgb32[i + 3] = 255;
                }
            }
            Marshal.Copy(rgb32, 0, (IntPtr)outputBuffer, rgb32.Length);
        }

        internal void Advise(_IDTKVideoCaptureEvents sink)
        {
            lock (sinks)
            {
                sinks.Add(sink);
            }
        }

        internal void Unadvise(_IDTKVideoCaptureEvents sink)
        {
            lock (sinks)
            {
                sinks.Remove(sink);
            }
        }

        /// <summary>
        /// Draws the last frame shown, scaled to fit the control with its aspect kept.
        /// </summary>
        internal void Paint(Graphics graphics, Rectangle area)
        {
            lock (host)
            {
                if (shownFrame != null && !RenderDisable)
                {
                    float scale = Math.Min((float)area.Width / shownFrame.Width, (float)area.Height / shownFrame.Height);
                    int width = (int)(shownFrame.Width * scale), height = (int)(shownFrame.Height * scale);
                    graphics.DrawImage(shownFrame, area.X + (area.Width - width) / 2, area.Y + (area.Height - height) / 2, width, height);
                }
            }
        }

        private void Show(Bitmap frame)
        {
            if (RenderDisable || (RenderFPSLimit > 0 && unchecked(Environment.TickCount - shownFrameTicks) < 1000 / RenderFPSLimit))
            {
                return;
            }
            shownFrameTicks = Environment.TickCount;
            lock (host)
            {
                shownFrame?.Dispose();
                shownFrame = new Bitmap(frame);
            }
            try
            {
                host.BeginInvoke(new MethodInvoker(host.Invalidate));
            }
            catch (InvalidOperationException)
            {
                // The control has no window (yet, or any more).
            }
        }

        private static byte Clip(int value)
        {
            return (byte)(value < 0 ? 0 : value > 255 ? 255 : value);
        }

        private static Bitmap LoadImage(Stream stream)
        {
            var copy = new MemoryStream();
            stream.CopyTo(copy);
            using (Image image = Image.FromStream(copy))
            {
                return new Bitmap(image);
            }
        }

        /// <summary>
        /// As with a COM event, an exception thrown by a sink goes back to the device and is
        /// dropped.
        /// </summary>
        private void Raise(Action<_IDTKVideoCaptureEvents> call)
        {
            _IDTKVideoCaptureEvents[] targets;
            lock (sinks)
            {
                targets = sinks.ToArray();
            }
            foreach (var sink in targets)
            {
                try
                {
                    call(sink);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Reported on the control's thread after the call that started or stopped the capture has
        /// returned, as an ActiveX control's events are.
        /// </summary>
        private void RaiseOnHost(Action<_IDTKVideoCaptureEvents> call)
        {
            try
            {
                host.BeginInvoke(new MethodInvoker(() => Raise(call)));
            }
            catch (InvalidOperationException)
            {
                Raise(call);
            }
        }

        /// <summary>
        /// A capture already running is ended without VideoStopped, so a restart is not reported
        /// as a stop.
        /// </summary>
        private void Start(Capture capture)
        {
            if (running != null)
            {
                running.Stopped = true;
            }
            running = capture;
            new Thread(() => Run(capture)) { IsBackground = true }.Start();
        }

        private void Run(Capture capture)
        {
            byte[] previousLuma = null;
            string recordingName = null;
            FileStream recording = null;
            try
            {
                bool started = false;
                while (!capture.Stopped)
                {
                    int frameTicks = Environment.TickCount;
                    using (Bitmap frame = capture.NextFrame())
                    {
                        if (capture.Stopped)
                        {
                            break;
                        }
                        if (!started)
                        {
                            started = true;
                            RaiseOnHost(sink => sink.VideoStarted());
                        }
                        int width = frame.Width, height = frame.Height, stride = width * 4;
                        byte[] pixels = new byte[stride * height];
                        BitmapData data = frame.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                        for (int y = 0; y < height; y++)
                        {
                            Marshal.Copy(data.Scan0 + y * data.Stride, pixels, y * stride, stride);
                        }
                        frame.UnlockBits(data);

                        previousLuma = DetectMotion(pixels, width, height, previousLuma);
                        Show(frame);

                        string outputFileName = OutputFileName;
                        try
                        {
                            // A recording that could not be opened yet (a capture before this one
                            // may still hold it) is tried again, and one deleted while open
                            // (Windows refuses that) starts anew.
                            if (outputFileName != recordingName || recording == null || !File.Exists(outputFileName))
                            {
                                recordingName = outputFileName;
                                recording?.Dispose();
                                recording = null;
                                recording = string.IsNullOrEmpty(outputFileName) ? null : new FileStream(outputFileName, FileMode.Append, FileAccess.Write);
                            }
                            if (recording != null)
                            {
                                frame.Save(recording, ImageFormat.Jpeg);
                            }
                        }
                        catch (Exception)
                        {
                            // A recording that cannot be written is skipped; the video goes on.
                        }

                        // The frame buffer stays where it is while frames fit it, as callers may
                        // keep bitmaps over it.
                        if (frameBufferSize < pixels.Length)
                        {
                            Marshal.FreeHGlobal(frameBuffer);
                            frameBuffer = Marshal.AllocHGlobal(pixels.Length);
                            frameBufferSize = pixels.Length;
                        }
                        for (int y = 0; y < height; y++)
                        {
                            Marshal.Copy(pixels, (height - 1 - y) * stride, frameBuffer + y * stride, stride);
                        }
                        long address = frameBuffer.ToInt64();
                        Raise(sink => sink.FrameReceivedBuffer(address, width, height, stride, 32, ImageBufferFormatEnum.IBF_RGB));
                    }
                    int wait = capture.Interval - unchecked(Environment.TickCount - frameTicks);
                    if (wait > 0)
                    {
                        Thread.Sleep(wait);
                    }
                }
            }
            catch (Exception)
            {
                if (!capture.Stopped)
                {
                    capture.Stopped = true;
                    Raise(sink => sink.VideoError(SourceError));
                }
            }
            finally
            {
                recording?.Dispose();
            }
        }

        /// <summary>
        /// A pixel moved when its luma changed by more than 25 since the previous frame; a zone
        /// moved when more than (100 - sensitivity) / 1000 of its pixels did, e.g. 5 % at
        /// sensitivity 50. Returns this frame's luma for the next comparison.
        /// </summary>
        private byte[] DetectMotion(byte[] pixels, int width, int height, byte[] previousLuma)
        {
            byte[] luma = new byte[width * height];
            for (int i = 0; i < luma.Length; i++)
            {
                luma[i] = (byte)((pixels[i * 4] * 29 + pixels[i * 4 + 1] * 150 + pixels[i * 4 + 2] * 77) >> 8);
            }
            if (previousLuma == null || previousLuma.Length != luma.Length)
            {
                return luma;
            }
            lock (motionZones)
            {
                foreach (MotionZone zone in motionZones.Values)
                {
                    Rectangle area = Rectangle.Intersect(zone.Area, new Rectangle(0, 0, width, height));
                    int moved = 0;
                    for (int y = area.Top; y < area.Bottom; y++)
                    {
                        for (int x = area.Left; x < area.Right; x++)
                        {
                            if (Math.Abs(luma[y * width + x] - previousLuma[y * width + x]) > 25)
                            {
                                moved++;
                            }
                        }
                    }
                    if (moved > 0 && moved * 1000L > (long)area.Width * area.Height * (100 - zone.Sensitivity))
                    {
                        zone.Moved = true;
                        zone.LastMotionTicks = Environment.TickCount;
                    }
                }
            }
            return luma;
        }

        private class Capture
        {
            public volatile bool Stopped;
            public readonly int Interval;
            public readonly Func<Bitmap> NextFrame;

            public Capture(int interval, Func<Bitmap> nextFrame)
            {
                Interval = interval;
                NextFrame = nextFrame;
            }
        }

        private class MotionZone
        {
            public Rectangle Area;
            public int Sensitivity;
            public int Delay;
            public bool Moved;
            public int LastMotionTicks;
        }
    }
}
