namespace AxCynoRex
{
    /// <summary>
    ///Represents the method that handles the VideoError event of <see cref='AxCynoRex.AxVALMENOVideoCapture'/>.
    /// </summary>
	public delegate void _IDTKVideoCaptureEvents_VideoErrorEventHandler(object sender, _IDTKVideoCaptureEvents_VideoErrorEvent e);
}//end of namespace AxCynoRex
