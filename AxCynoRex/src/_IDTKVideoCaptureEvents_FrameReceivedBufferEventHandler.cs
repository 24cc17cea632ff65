namespace AxCynoRex
{
    /// <summary>
    ///Represents the method that handles the FrameReceivedBuffer event of <see cref='AxCynoRex.AxVALMENOVideoCapture'/>.
    /// </summary>
	public delegate void _IDTKVideoCaptureEvents_FrameReceivedBufferEventHandler(object sender, _IDTKVideoCaptureEvents_FrameReceivedBufferEvent e);
}//end of namespace AxCynoRex
