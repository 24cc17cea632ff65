// Stand-in (stubs/VideoOS.Platform) for the video-management SDK's live bitmap source: a camera's
// live source reads the camera's image file once and delivers its pixels, FPS times a second, as
// 4:2:0 planes (Y, Cb, Cr; BT.601 studio range; the image cut to even width and height). It
// keeps the image's size (Width, Height and the aspect settings are kept only). Status flags: 1
// when live delivery starts, 16 (connection lost) when the image cannot be read.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace VideoOS.Platform.Live
{
    /// <summary>
    /// The one format the stand-in delivers, numbered as MilestoneLib's MilestoneBitmapFormat.
    /// </summary>
    public enum BitmapFormat
    {
        YCbCr420_Planar = 5
    }

    public class LiveContentEventArgs : EventArgs
    {
        public LiveContentEventArgs(object liveContent)
        {
            LiveContent = liveContent;
        }

        public object LiveContent { get; }
    }

    public class LiveStatusEventArgs : EventArgs
    {
        public LiveStatusEventArgs(int currentStatusFlags)
        {
            CurrentStatusFlags = currentStatusFlags;
        }

        public int CurrentStatusFlags { get; }
    }

    /// <summary>
    /// One frame's planes in unmanaged memory, freed by Dispose.
    /// </summary>
    public class LiveSourceBitmapContent : IDisposable
    {
        private readonly IntPtr[] planes = new IntPtr[3];
        private readonly int width;
        private readonly int height;

        public LiveSourceBitmapContent(byte[][] planeBytes, int width, int height)
        {
            this.width = width;
            this.height = height;
            for (int i = 0; i < planes.Length; i++)
            {
                planes[i] = Marshal.AllocHGlobal(planeBytes[i].Length);
                Marshal.Copy(planeBytes[i], 0, planes[i], planeBytes[i].Length);
            }
            BeginTime = DateTime.UtcNow;
        }

        public DateTime BeginTime { get; }

        public int GetPlaneWidth(int plane)
        {
            return plane == 0 ? width : width / 2;
        }

        public int GetPlaneHeight(int plane)
        {
            return plane == 0 ? height : height / 2;
        }

        public int GetPlaneStride(int plane)
        {
            return GetPlaneWidth(plane);
        }

        public IntPtr GetPlanePointer(int plane)
        {
            return planes[plane];
        }

        public void Dispose()
        {
            for (int i = 0; i < planes.Length; i++)
            {
                Marshal.FreeHGlobal(planes[i]);
                planes[i] = IntPtr.Zero;
            }
        }
    }

    public class BitmapLiveSource
    {
        private const int LiveFeed = 1;
        private const int CameraConnectionLost = 16;

        private readonly Item camera;
        private readonly BitmapFormat format;
        /// <summary>
        /// The token of the running delivery; null while live mode is off.
        /// </summary>
        private volatile object live;

        public BitmapLiveSource(Item camera, BitmapFormat format)
        {
            this.camera = camera;
            this.format = format;
        }

        public event EventHandler LiveContentEvent;
        public event EventHandler LiveStatusEvent;

        public int Width { get; set; }
        public int Height { get; set; }
        public int FPS { get; set; }

        public bool LiveModeStart
        {
            get { return live != null; }
            set
            {
                if (value != (live != null))
                {
                    object token = value ? new object() : null;
                    live = token;
                    if (token != null)
                    {
                        new Thread(() => Deliver(token)) { IsBackground = true }.Start();
                    }
                }
            }
        }

        public void SetWidthHeight()
        {
        }

        public void SetKeepAspectRatio(bool keepAspectRatio, bool fill)
        {
        }

        public void Init()
        {
            if (format != BitmapFormat.YCbCr420_Planar)
            {
                throw new NotSupportedException("Only YCbCr420_Planar frames are delivered.");
            }
        }

        public void Close()
        {
            live = null;
        }

        private void Deliver(object token)
        {
            byte[][] planes;
            int width, height;
            try
            {
                planes = ReadPlanes(camera.ImageFile, out width, out height);
            }
            catch (Exception)
            {
                LiveStatusEvent?.Invoke(this, new LiveStatusEventArgs(CameraConnectionLost));
                return;
            }
            LiveStatusEvent?.Invoke(this, new LiveStatusEventArgs(LiveFeed));
            while (live == token)
            {
                int ticks = System.Environment.TickCount;
                EventHandler handler = LiveContentEvent;
                if (handler != null)
                {
                    handler(this, new LiveContentEventArgs(new LiveSourceBitmapContent(planes, width, height)));
                }
                int wait = 1000 / Math.Max(FPS, 1) - unchecked(System.Environment.TickCount - ticks);
                if (wait > 0)
                {
                    Thread.Sleep(wait);
                }
            }
        }

        private static byte[][] ReadPlanes(string imageFile, out int width, out int height)
        {
            using (var bitmap = new Bitmap(new MemoryStream(File.ReadAllBytes(imageFile))))
            {
                width = bitmap.Width & ~1;
                height = bitmap.Height & ~1;
                if (width == 0 || height == 0)
                {
                    throw new InvalidDataException("The image is too small: " + imageFile);
                }
                byte[] pixels = new byte[width * height * 4];
                BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                for (int y = 0; y < height; y++)
                {
                    Marshal.Copy(data.Scan0 + y * data.Stride, pixels, y * width * 4, width * 4);
                }
                bitmap.UnlockBits(data);

                byte[] luma = new byte[width * height];
                byte[] cb = new byte[width / 2 * (height / 2)];
                byte[] cr = new byte[cb.Length];
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        int i = (y * width + x) * 4;
                        int b = pixels[i], g = pixels[i + 1], r = pixels[i + 2];
                        luma[y * width + x] = (byte)(((66 * r + 129 * g + 25 * b + 128) >> 8) + 16);
                        if (x % 2 == 0 && y % 2 == 0)
                        {
                            int c = y / 2 * (width / 2) + x / 2;
                            cb[c] = (byte)(((-38 * r - 74 * g + 112 * b + 128) >> 8) + 128);
                            cr[c] = (byte)(((112 * r - 94 * g - 18 * b + 128) >> 8) + 128);
                        }
                    }
                }
                return new[] { luma, cb, cr };
            }
        }
    }
}
