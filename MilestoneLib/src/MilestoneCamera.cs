using System;
using VideoOS.Platform.Live;

namespace MilestoneLib
{
    /// <summary>
    ///   Delegate called when bitmap images are received from the video source.
    /// </summary>
    /// <param name="sender">The object that sent the bitmap</param>
    /// <param name="width">Pixel column count</param>
    /// <param name="height">Pixel row count</param>
    /// <param name="stride">Row length with padding</param>
    /// <param name="plane0">Pointer to the bitmap data</param>
    /// <param name="time">Camera timestamp in local time</param>
    public delegate void MilestoneBitmapReceivedHandler(object sender, int width, int height, int stride, IntPtr plane0, DateTime time);

    /// <summary>
    ///   Delegate for status change events
    /// </summary>
    /// <param name="sender">The object that sent the event</param>
    /// <param name="status">the new status</param>
    public delegate void MilestoneStatusChangedHandler(object sender, MilestoneCameraStatus status);

    /// <summary>
    /// A wrapper class for the Milestone VideoOS.Item (camera) class
    /// </summary>
    public class MilestoneCamera
    {

        // Events raised for received bitmaps and status changes.
        public event MilestoneBitmapReceivedHandler MilestoneBitmapReceived;
        public event MilestoneStatusChangedHandler MilestoneStatusChanged;
     
          
        #region MilestoneCamera Construction
        public MilestoneCamera()
        {
        }

        /// <summary>
        /// MilestoneCamera construction
        /// </summary>
        /// <param name="cam"></param>
        public MilestoneCamera(VideoOS.Platform.Item cam)
        {
            _camera = cam;
        }

        ~MilestoneCamera()
        {
            System.Runtime.InteropServices.Marshal.FreeHGlobal(_imageBuffer);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// User defined tag
        /// </summary>
        public object Tag
        {
            get;
            set;
        }

        /// <summary>
        /// Another user defined tag
        /// </summary>
        public object Tag2
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the camera name.
        /// </summary>
        public string Name
        {
            get
            {
                if (_camera != null)
                    return _camera.Name;
                else
                    return "";
            }
        }

        /// <summary>
        /// Returns the camera's object id (GUID).
        /// </summary>
        public string CameraID
        {
            get
            {
                if (_camera != null)
                    return _camera.FQID.ObjectId.ToString();
                else
                    return "";
            }
        }
         #endregion


        /// <summary>
        ///   Stops captures.
        /// </summary>
        public void StopCapture()
        {
            // Handlers are removed before Close so no frame or status event reaches this object
            // once capture is stopped. Calling this twice is harmless.
            if (_bitmapLiveSource != null)
            {
                _bitmapLiveSource.LiveContentEvent -= new System.EventHandler(_bitmapLiveSource_LiveContentEvent);
                _bitmapLiveSource.LiveStatusEvent -= new System.EventHandler(_bitmapLiveSource_LiveStatusEvent);
                _bitmapLiveSource.LiveModeStart = false;
                _bitmapLiveSource.Close();
                _bitmapLiveSource = null;
            }
        }

        /// <summary>
        ///   Starts the camera bitmap capture using the specified format.
        /// </summary>
        /// <param name="bitmapFormat">Format.</param>
        public void StartCaptureBitmap(MilestoneBitmapFormat bitmapFormat)
        {
            if (_bitmapLiveSource != null)
            {
                _bitmapLiveSource.LiveModeStart = false;
                _bitmapLiveSource.LiveContentEvent -= new System.EventHandler(_bitmapLiveSource_LiveContentEvent);
                _bitmapLiveSource.LiveStatusEvent -= new System.EventHandler(_bitmapLiveSource_LiveStatusEvent);
                _bitmapLiveSource.Close();
                _bitmapLiveSource = null;
            }

            // Any previous source was closed above, so only one live source feeds this camera at a
            // time. The cast relies on MilestoneBitmapFormat listing its values in the same order
            // as the SDK's BitmapFormat.
            _bitmapLiveSource = new BitmapLiveSource(_camera, (BitmapFormat)bitmapFormat);

            _bitmapLiveSource.LiveContentEvent += new System.EventHandler(_bitmapLiveSource_LiveContentEvent);
            _bitmapLiveSource.LiveStatusEvent += new System.EventHandler(_bitmapLiveSource_LiveStatusEvent);

            try
            {

                // A width and height of zero are passed to SetWidthHeight below in place of
                // explicit dimensions; FPS is requested at 25.
                _bitmapLiveSource.Width = 0;
                _bitmapLiveSource.FPS = 25;
                _bitmapLiveSource.Height = 0;

                _bitmapLiveSource.SetWidthHeight();
                _bitmapLiveSource.SetKeepAspectRatio(true, true);

                // Both event handlers are attached before Init and LiveModeStart, so the earliest
                // content and status events are not missed.
                _bitmapLiveSource.Init();
                _bitmapLiveSource.LiveModeStart = true;
            }
            catch (Exception)
            {
                // On failure the source is closed with its handlers removed, and the caller gets
                // the exception.
                StopCapture();
                throw;
            }
        }

        void _bitmapLiveSource_LiveStatusEvent(object sender, EventArgs e)
        {
            var args = e as LiveStatusEventArgs;
            if (args != null && this.MilestoneStatusChanged != null)
            {
                // CurrentStatusFlags is cast directly, so the flag values in MilestoneCameraStatus
                // must stay equal to the SDK's bit values.
                this.MilestoneStatusChanged(this, (MilestoneCameraStatus)args.CurrentStatusFlags);
            }
        }

        void _bitmapLiveSource_LiveContentEvent(object sender, EventArgs e)
        {
            LiveContentEventArgs args = e as LiveContentEventArgs;
            if (args == null || args.LiveContent == null)
            {
                return;
            }

            LiveSourceBitmapContent content = args.LiveContent as LiveSourceBitmapContent;
            if (content == null)
            {
                return;
            }

            try
            {
                int planeWidth = content.GetPlaneWidth(0);
                int planeHeight = content.GetPlaneHeight(0);

                //Luma/Chroma
                IntPtr plane0Ptr = content.GetPlanePointer(0);	//pointer to plane 0
                IntPtr plane1Ptr = content.GetPlanePointer(1);	//pointer to plane 1
                IntPtr plane2Ptr = content.GetPlanePointer(2);	//pointer to plane 2

                int strideInBytes = content.GetPlaneStride(0);
                int strideInBytes1 = content.GetPlaneStride(1);
                int strideInBytes2 = content.GetPlaneStride(2);

                int plane0Count = strideInBytes * planeHeight;
                // Chroma planes are taken as half the luma height, which matches a 4:2:0 layout;
                // for 4:2:2 or 4:4:4 this copies only the top half of each chroma plane. Example:
                // a 1920x1080 frame with strides 1920, 960, 960 gives 2073600 + 518400 + 518400 =
                // 3110400 bytes.
                int plane1Count = strideInBytes1 * (planeHeight / 2);
                int plane2Count = strideInBytes2 * (planeHeight / 2);

                // Build a contiguous Plane0/Plane1/Plane2 buffer
                int totalBufferSize = plane0Count + plane1Count + plane2Count;
                // The buffer only grows and is reused across frames, so a subscriber must finish
                // with the pointer before the next frame overwrites it.
                if (_imageBuffer == IntPtr.Zero)
                {
                    _imageBufferSize = totalBufferSize;
                    _imageBuffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(_imageBufferSize);
                }
                else if (_imageBufferSize < totalBufferSize)
                {
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(_imageBuffer);
                    _imageBufferSize = totalBufferSize;
                    _imageBuffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(_imageBufferSize);
                }
                CopyMemory(_imageBuffer, plane0Ptr, (uint)plane0Count);
                // The second and third planes are written in reverse order, so the buffer holds
                // plane 0, then plane 2, then plane 1. Each size is that plane's own stride times
                // its rows.
                CopyMemory(_imageBuffer + plane0Count, plane2Ptr, (uint)plane2Count); // Swapped for BGR
                CopyMemory(_imageBuffer + plane0Count + plane2Count, plane1Ptr, (uint)plane1Count); // Swapped for BGR

                // Timestamps are passed on in local time; Unspecified and Local values are left
                // unchanged.
                DateTime timestamp = content.BeginTime;
                if (content.BeginTime.Kind == DateTimeKind.Utc)
                    timestamp = content.BeginTime.ToLocalTime();

                if (this.MilestoneBitmapReceived != null)
                {
                    this.MilestoneBitmapReceived(this, planeWidth, planeHeight, strideInBytes, _imageBuffer, timestamp);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Content is disposed only after subscribers return, because the plane pointers
                // copied above belong to it; also when an exception was thrown and swallowed.
                content.Dispose();
            }
        }


        #region WinAPI functions to copy bitmap data into an unmanaged buffer
        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "CopyMemory", SetLastError = false)]
        static extern
            void CopyMemory(IntPtr destination, IntPtr source, uint length);
        #endregion

        #region Private Members
        /// <summary>
        /// Allocated with AllocHGlobal and replaced with FreeHGlobal when a larger frame arrives;
        /// freed when the camera is finalized.
        /// </summary>
        IntPtr _imageBuffer = IntPtr.Zero;

        private VideoOS.Platform.Item _camera;
        private BitmapLiveSource _bitmapLiveSource;
        private int _imageBufferSize;
        #endregion
    }
}
