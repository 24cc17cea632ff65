namespace AxCynoRex
{
    /// <summary>
    ///Represents the method that handles the FrameReceived event of <see cref='AxCynoRex.AxVALMENOVideoCapture'/>.
    /// </summary>
	public delegate void _IDTKVideoCaptureEvents_FrameReceivedEventHandler(object sender, _IDTKVideoCaptureEvents_FrameReceivedEvent e);
}//end of namespace AxCynoRex
