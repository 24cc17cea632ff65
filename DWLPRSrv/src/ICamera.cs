using System;
using System.Windows.Forms;
using System.Drawing;
using ObnoRel;

namespace DWLPRSrv
{
    // rise a bitmap received event - use with software decoding
    public delegate void FrameReceivedBitmapHandler(object sender, Bitmap bitmap);
    // rise a frame received event - use with hardware decoding
    public delegate void FrameReceivedBufferHandler(object sender, Int64 buffer, int width, int height, int stride, int bpp, int imageFormat);

    /// <summary>
    /// Contract for camera plug-ins. Frames arrive either as a Bitmap for software decoding or as a
    /// raw buffer with width, height, stride, bits per pixel and format for hardware decoding;
    /// recognized plates come through PlateRecognized, whose plate image may be null when the frame
    /// holds no plate.
    /// </summary>
    public interface ICamera
    {
        // get model name
        string GetName();
        // get UID
        string GetUID();
        // get LPR enabled
        bool LPREnabled { get; }
        // get the camera control
        Control GetMainControl();
        // get the video control
        Control GetVideoControl();
        // update a license plate reading operation - if the camera uses a license plate database or has an capture ticket generator
        void AddRecordForUpdate(LicensePlate plate);
        // event used when bitmap - not buffer is received from camera
        event FrameReceivedBitmapHandler FrameReceivedBitmap;
        // event used when a frame is received from camera - note the lock/unlock observation
        event FrameReceivedBufferHandler FrameReceivedBuffer;
        // event used to signal that the camera detected a plate
        event PlateRecognizedHandler PlateRecognized;
        // convert to string
        string ToString();
        // clear cache
        void ClearCache();
    }
}
