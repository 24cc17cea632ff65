/*
 * Parameterless delegate matching the VideoStarted callback; ComVisible(false) hides it from COM.
 */
namespace CynoRex
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void _IDTKVideoCaptureEvents_VideoStartedEventHandler();
}
