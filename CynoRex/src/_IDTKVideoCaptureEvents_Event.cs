using System.Runtime.InteropServices;

namespace CynoRex
{
    /// <summary>
    /// The events of _IDTKVideoCaptureEvents as .NET events; the runtime connects their handlers
    /// through _IDTKVideoCaptureEvents_EventProvider.
    /// </summary>
    [ComEventInterface(typeof(_IDTKVideoCaptureEvents), typeof(_IDTKVideoCaptureEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _IDTKVideoCaptureEvents_Event
    {
        event _IDTKVideoCaptureEvents_FrameReceivedEventHandler FrameReceived;

        event _IDTKVideoCaptureEvents_VideoStartedEventHandler VideoStarted;

        event _IDTKVideoCaptureEvents_VideoStoppedEventHandler VideoStopped;

        event _IDTKVideoCaptureEvents_VideoErrorEventHandler VideoError;

        event _IDTKVideoCaptureEvents_FrameReceivedBufferEventHandler FrameReceivedBuffer;
    }
}
