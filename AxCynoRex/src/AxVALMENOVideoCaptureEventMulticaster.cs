/*
 * Receives video capture callbacks through the event interface it implements and forwards each one
 * to the owning control's matching Raise method, wrapping any arguments in an event object. Every
 * forward passes the parent as sender, so handlers see the control rather than this relay.
 */
using System;
using System.Runtime.InteropServices;
namespace AxCynoRex

{
    /// <summary>
    /// With no generated class interface, COM clients reach this object only through the
    /// implemented event interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class AxVALMENOVideoCaptureEventMulticaster : CynoRex._IDTKVideoCaptureEvents
    {
        /// <summary>
        /// Set once by the constructor; every callback dereferences it.
        /// </summary>
        private AxCynoRex.AxVALMENOVideoCapture parent;
        public AxVALMENOVideoCaptureEventMulticaster(AxVALMENOVideoCapture parent)
        {
            this.parent = parent;
        }
        public virtual void FrameReceived(int hBitmap)
        {
            _IDTKVideoCaptureEvents_FrameReceivedEvent e = new _IDTKVideoCaptureEvents_FrameReceivedEvent(hBitmap);
            this.parent.RaiseOnFrameReceived(this.parent, e);
        }
        public virtual void VideoStarted()
        {
            // Start and stop carry no data, so a plain EventArgs is raised.
            System.EventArgs e = new System.EventArgs();
            this.parent.RaiseOnVideoStarted(this.parent, e);
        }
        public virtual void VideoStopped()
        {
            System.EventArgs e = new System.EventArgs();
            this.parent.RaiseOnVideoStopped(this.parent, e);
        }
        public virtual void VideoError(int errorCode)
        {
            _IDTKVideoCaptureEvents_VideoErrorEvent e = new _IDTKVideoCaptureEvents_VideoErrorEvent(errorCode);
            this.parent.RaiseOnVideoError(this.parent, e);
        }
        /// <summary>
        /// The buffer arrives as a long value rather than a pointer and is handed to the event
        /// object along with its size, stride, depth and format.
        /// </summary>
        public virtual void FrameReceivedBuffer(long buffer, int width, int height, int stride, int bpp, CynoRex.ImageBufferFormatEnum imageFormat)
        {
            _IDTKVideoCaptureEvents_FrameReceivedBufferEvent e = new _IDTKVideoCaptureEvents_FrameReceivedBufferEvent(buffer, width, height, stride, bpp, imageFormat);
            this.parent.RaiseOnFrameReceivedBuffer(this.parent, e);
        }
    }
}
