/*
 * Delegate with the same parameters as FrameReceivedBuffer, so .NET handlers can receive buffer
 * frames; ComVisible(false) hides it from COM.
 */
namespace CynoRex
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void _IDTKVideoCaptureEvents_FrameReceivedBufferEventHandler([In] long buffer, [In] int width, [In] int height, [In] int stride, [In] int bpp, [In] ImageBufferFormatEnum imageFormat);
}
