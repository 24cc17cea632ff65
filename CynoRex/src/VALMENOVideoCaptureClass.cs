/*
 * Binds the native capture coclass to a managed class, so new VALMENOVideoCaptureClass() creates
 * the COM object identified by the Guid. Every member is extern. The runtime routes each method
 * and property call through the interface that member implements, and each event subscription
 * through the events interface named in ComSourceInterfaces. On the receiving side,
 * _IDTKVideoCaptureEvents_SinkHelper relays each native event call to the single delegate it
 * stores for that event. The class has no fields, so selections such as the current source, codec
 * and frame delivery type live only in the native object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Expando;

namespace CynoRex
{
    /// <summary>
    /// Type library flags 34 mark a creatable coclass; the events interface name ends in two nulls
    /// because the attribute expects a null-separated, double-null-terminated list.
    /// </summary>
    [TypeLibType(((short)(34)))]
    [Guid("4A85D6AC-F3A7-4892-807D-F453B0D153B1")]
    [ComSourceInterfaces("CynoRex._IDTKVideoCaptureEvents\0\0")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    public class VALMENOVideoCaptureClass : IDTKVideoCapture, VALMENOVideoCapture, CynoRex._IDTKVideoCaptureEvents_Event
    {

        /// <summary>
        /// DispIds must match the native type library; calls dispatch by these numbers, so
        /// renumbering breaks binding.
        /// </summary>
        [DispId(5)]
        public virtual extern void StartCapture();

        [DispId(6)]
        public virtual extern void StopCapture();

        [DispId(7)]
        public virtual extern void ShowDeviceProperties();

        [DispId(8)]
        public virtual extern void ShowOutputProperties();

        [DispId(9)]
        public virtual extern void StartCaptureFromFile([MarshalAs(UnmanagedType.BStr)] string fileName);

        /// <summary>
        /// SpecialName marks this as the getter of an indexed property, exposed as a method taking
        /// the index.
        /// </summary>
        [SpecialName]
        [DispId(10)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_VideoCodecs([In()] int index);

        [DispId(14)]
        public virtual extern void ShowVideoCodecProperties();

        [DispId(24)]
        public virtual extern void SetMotionDetectionZone(int zoneID, int left, int top, int right, int bottom, int sensitivity, int delay);

        [SpecialName]
        [DispId(25)]
        public virtual extern bool get_MotionZoneState([In()] int zoneID);

        /// <summary>
        /// Buffer arguments are raw addresses passed as long; the caller owns the memory and the
        /// output must fit width by height pixels.
        /// </summary>
        [DispId(26)]
        public virtual extern void ConvertYV12toRGB32(long yv12_buffer1, long yv12_buffer2, long yv12_buffer3, int width, int height, long outputBuffer);

        [DispId(-515)]
        public virtual extern int HWND { get; }

        [SpecialName]
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_VideoSources([In()] int index);

        /// <summary>
        /// Bounds the index passed to get_VideoSources.
        /// </summary>
        [DispId(2)]
        public virtual extern int VideoSourceCount { get; }

        [DispId(3)]
        public virtual extern string CurVideoSourceName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(4)]
        public virtual extern int CurVideoSourceIndex { get; set; }

        [DispId(11)]
        public virtual extern int VideoCodecCount { get; }

        [DispId(12)]
        public virtual extern string CurVideoCodecName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(13)]
        public virtual extern int CurVideoCodecIndex { get; set; }

        [DispId(15)]
        public virtual extern string OutputFileName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(16)]
        public virtual extern string IPCameraURL { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(17)]
        public virtual extern string IPCameraUser { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(18)]
        public virtual extern string IPCameraPassword { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(19)]
        public virtual extern int IPCameraFrameRate { get; set; }

        /// <summary>
        /// Marshaled as an interface pointer, which the runtime wraps so that LicManager calls also
        /// reach the native side.
        /// </summary>
        [DispId(20)]
        public virtual extern LicManager LicenseManager { [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// FrameReceivedTypeEnum gives FRT_HBitmap the value 0 and FRT_Buffer the value 1.
        /// valmenoFrameReceivedFast is an alias equal to FRT_Buffer, so setting either name sends
        /// the same value.
        /// </summary>
        [DispId(21)]
        public virtual extern FrameReceivedTypeEnum FrameReceivedType { get; set; }

        [DispId(22)]
        public virtual extern int RenderFPSLimit { get; set; }

        [DispId(23)]
        public virtual extern bool RenderDisable { get; set; }

        /// <summary>
        /// Each event is declared once per handler type and matches a method of the native events
        /// interface. The sink helper drops a native call whenever the delegate stored for that
        /// event is null.
        /// </summary>
        public virtual extern event _IDTKVideoCaptureEvents_FrameReceivedEventHandler FrameReceived;

        public virtual extern event _IDTKVideoCaptureEvents_VideoStartedEventHandler VideoStarted;

        public virtual extern event _IDTKVideoCaptureEvents_VideoStoppedEventHandler VideoStopped;

        public virtual extern event _IDTKVideoCaptureEvents_VideoErrorEventHandler VideoError;

        /// <summary>
        /// Delivers the frame as an address plus width, height, stride and bpp. Because stride can
        /// exceed width times bytes per pixel, row r starts at buffer + r × stride. For example, a
        /// 640-pixel row at 32 bpp needs at least 2,560 bytes, and IBF_Unknown (0) means no format
        /// was set.
        /// </summary>
        public virtual extern event _IDTKVideoCaptureEvents_FrameReceivedBufferEventHandler FrameReceivedBuffer;

    }
}
