/*
 * Delegate matching FrameReceived, taking the bitmap handle as an int; hidden from COM.
 */
namespace CynoRex
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void _IDTKVideoCaptureEvents_FrameReceivedEventHandler([ComAliasName("stdole.OLE_HANDLE")] [In] int hBitmap);
}
