using System.Drawing;

namespace MilestoneLib
{
    /// <summary>
    /// Bitmap formats supported by Milestone.
    /// </summary>
    public enum MilestoneBitmapFormat
    {
        Unknown,
        /// <summary>
        /// MilestoneCamera casts these values straight to the SDK's BitmapFormat, so their order
        /// must not change.
        /// </summary>
        RGB24,   // 3 bytes per pixel
        BGR24,
        RGB32,
        BGR32,
        YCbCr420_Planar,
        Bitmap_YV12 = YCbCr420_Planar,
        YCbCr422_Planar,
        YCbCr444_Planar,
        RGBA,
        BGRA,
        Gray
    };

    /// <summary>
    /// Camera and Server Statuses.
    /// </summary>
    public enum MilestoneCameraStatus
    {
        /// <summary>
        /// These are bit flags, so a status can combine several, e.g. 5 = LiveFeed | Recording.
        /// </summary>
        LiveFeed = 1,
        Open = LiveFeed,
        Motion = 2,
        Recording = 4,
        Notification = 8,
        CameraConnectionLost = 16,
        OpenFailed = CameraConnectionLost,
        DatabaseFail = 32,
        DiskFull = 64,
        ClientLiveStopped = 128,
        Close = ClientLiveStopped,
    }

}
