/*
 * Delegate matching VideoError, passing the integer error code; hidden from COM.
 */
namespace CynoRex
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void _IDTKVideoCaptureEvents_VideoErrorEventHandler([In] int errorCode);
}
