namespace AxCynoRex
{
using System.Windows.Forms;
using System.Drawing.Design;

    /// <summary>
    /// Arguments of the event that occurs when new Frame received.
    /// </summary>
	public class _IDTKVideoCaptureEvents_FrameReceivedEvent
	{

		/// <summary>
		/// A bitmap handle held as a 32-bit integer, exactly as the control passed it.
		/// </summary>
		public int hBitmap;
        /// <summary>
        /// _IDTKVideoCaptureEvents_FrameReceivedEvent constructor.
        /// </summary>
		public _IDTKVideoCaptureEvents_FrameReceivedEvent(int hBitmap)
		{

			this.hBitmap = hBitmap;

		}//end of constructor _IDTKVideoCaptureEvents_FrameReceivedEvent
		
	}//end of _IDTKVideoCaptureEvents_FrameReceivedEvent

}//end of namespace AxCynoRex
