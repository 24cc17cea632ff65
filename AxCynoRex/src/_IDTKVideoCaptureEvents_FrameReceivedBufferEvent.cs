namespace AxCynoRex
{
using System.Windows.Forms;
using System.Drawing.Design;

    /// <summary>
    /// Arguments of the event that occurs when new frame buffer is received.
    /// </summary>
	public class _IDTKVideoCaptureEvents_FrameReceivedBufferEvent
	{

		/// <summary>
		/// A raw address held in a 64-bit integer, exactly as the control passed it.
		/// </summary>
		public long buffer;
		public int width;
		public int height;
		/// <summary>
		/// Bytes per row, which can be more than width times bytes per pixel. The row at index y
		/// starts at buffer + y * stride.
		/// </summary>
		public int stride;
		/// <summary>
		/// Bits per pixel; for example, 32 gives 4 bytes per pixel, so 640 pixels need 2,560 bytes
		/// of each row.
		/// </summary>
		public int bpp;
		public CynoRex.ImageBufferFormatEnum imageFormat;
        /// <summary>
        /// _IDTKVideoCaptureEvents_FrameReceivedBufferEvent constructor.
        /// </summary>
		public _IDTKVideoCaptureEvents_FrameReceivedBufferEvent(long buffer, int width, int height, int stride, int bpp, CynoRex.ImageBufferFormatEnum imageFormat)
		{

			this.buffer = buffer;
			this.width = width;
			this.height = height;
			this.stride = stride;
			this.bpp = bpp;
			this.imageFormat = imageFormat;

		}//end of constructor _IDTKVideoCaptureEvents_FrameReceivedBufferEvent
		
	}//end of _IDTKVideoCaptureEvents_FrameReceivedBufferEvent

}//end of namespace AxCynoRex
