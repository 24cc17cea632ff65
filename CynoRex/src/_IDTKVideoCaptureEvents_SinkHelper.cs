/*
 * Receives _IDTKVideoCaptureEvents callbacks and hands each one to the delegate stored for that
 * event. A field left null makes its event a no-op, and a set field gets the event's arguments
 * unchanged. The fields are public so the object that owns the helper can assign handlers and keep
 * m_dwCookie.
 */
using System.Runtime.InteropServices;

namespace CynoRex
{
    /// <summary>
    /// FHidden hides the class in type library browsers. ClassInterfaceType.None exposes it to COM
    /// only through the event interface.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class _IDTKVideoCaptureEvents_SinkHelper : _IDTKVideoCaptureEvents
    {

        public _IDTKVideoCaptureEvents_FrameReceivedEventHandler m_FrameReceivedDelegate;
        public _IDTKVideoCaptureEvents_VideoStartedEventHandler m_VideoStartedDelegate;
        public _IDTKVideoCaptureEvents_VideoStoppedEventHandler m_VideoStoppedDelegate;
        public _IDTKVideoCaptureEvents_VideoErrorEventHandler m_VideoErrorDelegate;
        public _IDTKVideoCaptureEvents_FrameReceivedBufferEventHandler m_FrameReceivedBufferDelegate;
        /// <summary>
        /// Starts at 0 and is never changed inside this class.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// The frame arrives as an int handle, and the null check skips the call when no handler is
        /// set.
        /// </summary>
        public void FrameReceived(int frameHandle) {
            if (m_FrameReceivedDelegate != null) {
                m_FrameReceivedDelegate.Invoke(frameHandle);
                return;
            }
        }

        public void VideoStarted() {
            if (m_VideoStartedDelegate != null) {
                m_VideoStartedDelegate.Invoke();
                return;
            }
        }

        public void VideoStopped() {
            if (m_VideoStoppedDelegate != null) {
                m_VideoStoppedDelegate.Invoke();
                return;
            }
        }

        public void VideoError(int errorCode) {
            if (m_VideoErrorDelegate != null) {
                m_VideoErrorDelegate.Invoke(errorCode);
                return;
            }
        }

        /// <summary>
        /// The buffer value is a 64-bit integer, not a managed array, and is passed on as is.
        /// Width, height, stride, bits per pixel and format say how its contents are laid out.
        /// </summary>
        public void FrameReceivedBuffer(long buffer, int width, int height, int stride, int bpp, CynoRex.ImageBufferFormatEnum imageFormat) {
            if (m_FrameReceivedBufferDelegate != null) {
                m_FrameReceivedBufferDelegate.Invoke(buffer, width, height, stride, bpp, imageFormat);
                return;
            }
        }

        /// <summary>
        /// Internal, so only this assembly can create the helper. Each field starts empty, with no
        /// handlers attached.
        /// </summary>
        internal _IDTKVideoCaptureEvents_SinkHelper() {
            m_dwCookie = 0;
            m_FrameReceivedDelegate = null;
            m_VideoStartedDelegate = null;
            m_VideoStoppedDelegate = null;
            m_VideoErrorDelegate = null;
            m_FrameReceivedBufferDelegate = null;
        }
    }
}
