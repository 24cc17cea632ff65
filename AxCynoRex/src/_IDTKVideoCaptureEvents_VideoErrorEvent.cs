namespace AxCynoRex
{
using System.Windows.Forms;
using System.Drawing.Design;

    /// <summary>
    /// Arguments of the event that occurs when VideoError occurs.
    /// </summary>
	public class _IDTKVideoCaptureEvents_VideoErrorEvent
	{

		/// <summary>
		/// The code is passed through exactly as the control reported it; this wrapper gives it no
		/// meaning.
		/// </summary>
		public int errorCode;
        /// <summary>
        /// _IDTKVideoCaptureEvents_VideoErrorEvent constructor.
        /// </summary>
		public _IDTKVideoCaptureEvents_VideoErrorEvent(int errorCode)
		{

			this.errorCode = errorCode;

		}//end of constructor _IDTKVideoCaptureEvents_VideoErrorEvent
		
	}//end of _IDTKVideoCaptureEvents_VideoErrorEvent

}//end of namespace AxCynoRex
