/*
 * Declares the dispatch-only COM event interface through which a video capture source reports
 * frames, start, stop and errors; calls arrive through IDispatch by DispId, so these numbers must
 * match the source's.
 */
namespace CynoRex
{
    using System.Runtime.InteropServices;

    [ComImport]
    [Guid("DC826BE0-E835-41DA-BB82-F3ABBAADC5E6")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _IDTKVideoCaptureEvents
    {
        [DispId(1)]
        [PreserveSig]
        void FrameReceived([ComAliasName("stdole.OLE_HANDLE")] [In] int hBitmap);

        [DispId(2)]
        [PreserveSig]
        void VideoStarted();

        [DispId(3)]
        [PreserveSig]
        void VideoStopped();

        [DispId(4)]
        [PreserveSig]
        void VideoError([In] int errorCode);

        [DispId(5)]
        [PreserveSig]
        void FrameReceivedBuffer([In] long buffer, [In] int width, [In] int height, [In] int stride, [In] int bpp, [In] ImageBufferFormatEnum imageFormat);
    }
}
