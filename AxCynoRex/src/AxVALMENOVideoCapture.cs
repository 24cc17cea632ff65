namespace AxCynoRex
{
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.Runtime.InteropServices;

    /// <summary>
    ///This class contains the ActiveX control container class. This class hosts the
    ///ActiveX control and exposes it as .NET control. The main work done by this
    /// class is to manage the events coming directly from ActiveX control .
    /// </summary>
	[ DefaultEvent("FrameReceived")]
	[DesignTimeVisible(true)]
	[AxHost.ClsidAttribute("{4a85d6ac-f3a7-4892-807d-f453b0d153b1}")]
    public  class AxVALMENOVideoCapture : AxHost
	{
		/// <summary>
		/// Null until AttachInterfaces casts the hosted control; every member checks it and throws
		/// InvalidActiveXStateException rather than calling through a null reference.
		/// </summary>
		private CynoRex.IDTKVideoCapture ocx = null;
		/// <summary>
		/// Created in CreateSink and kept alive by this field so the connection point keeps a live
		/// sink that forwards COM events to the Raise methods.
		/// </summary>
		private AxVALMENOVideoCaptureEventMulticaster eventMulticaster = null;
		/// <summary>
		/// Set only when the sink connects; DetachSink disconnects through it, so a failed
		/// connection leaves it null and the disconnect throws inside its own catch.
		/// </summary>
		private AxHost.ConnectionPointCookie cookie;
		/// <summary>
		/// AxVALMENOVideoCapture Constructor.
		/// </summary>
		public AxVALMENOVideoCapture() : base("4a85d6ac-f3a7-4892-807d-f453b0d153b1")
		{
		}
		/// <summary>
		/// Gets the window handle of the control.	
		/// </summary>
		[ComAliasName("System.Int32"), BindableAttribute(true), BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(-515)]
		public virtual  System.Int32 HWND
		{
			get
			{
				// Before the control is created or after it is released there is no interface to
				// call, so the property reports an invalid state instead.
				if (ocx == null)
					throw new AxHost.InvalidActiveXStateException("HWND", AxHost.ActiveXInvokeKind.PropertyGet) ;

				// The window handle arrives as a 32-bit integer, matching the ComAliasName on this
				// property.
				return ocx.HWND;
			}
		}// end of property     	
		/// <summary>
		/// Gets an integer representing the number of video sources in the system.
		/// Read-Only.
		/// </summary>
		[ DispId(2), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual  System.Int32 VideoSourceCount
		{
			get
			{
				if (ocx == null)
					throw new AxHost.InvalidActiveXStateException("VideoSourceCount", AxHost.ActiveXInvokeKind.PropertyGet) ;

				// Valid source indexes run from 0 to this count minus 1; zero means there is
				// nothing to pass to get_VideoSources or CurVideoSourceIndex.
				return ocx.VideoSourceCount;
			}
		}// end of property  
		/// <summary>
		/// Gets or sets a string representing the current video source.
		/// </summary>
		[ DispId(3), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual  System.String CurVideoSourceName
		{
			get
			{
				if (ocx == null)
					throw new AxHost.InvalidActiveXStateException("CurVideoSourceName", AxHost.ActiveXInvokeKind.PropertyGet) ;

				return ocx.CurVideoSourceName;
			}
			set
			{
				if (ocx == null)
					throw new AxHost.InvalidActiveXStateException("CurVideoSourceName", AxHost.ActiveXInvokeKind.PropertySet) ;

				// The value goes to the control unchanged; this wrapper does not check it against
				// the names from get_VideoSources.
				ocx.CurVideoSourceName = value;
			}
		}// end of property 		
		/// <summary>
		/// Gets or sets an integer representing the current video source from list of available 
		/// video sources.
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(4)]
		public virtual  System.Int32 CurVideoSourceIndex
		{
			get
			{
				if (ocx == null)
					throw new AxHost.InvalidActiveXStateException("CurVideoSourceIndex", AxHost.ActiveXInvokeKind.PropertyGet) ;

				return ocx.CurVideoSourceIndex;
			}
			set
			{
				if (ocx == null)
					throw new AxHost.InvalidActiveXStateException("CurVideoSourceIndex", AxHost.ActiveXInvokeKind.PropertySet) ;

				// No range check happens here; the index is expected within 0 to VideoSourceCount
				// - 1.
				ocx.CurVideoSourceIndex = value;
			}
		}// end of property  
		/// <summary>
		/// Gets an integer representing the number of video codecs in the system.
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(11)]
		public virtual  System.Int32 VideoCodecCount
		{
			get
			{
				if (ocx == null)
					throw new AxHost.InvalidActiveXStateException("VideoCodecCount", AxHost.ActiveXInvokeKind.PropertyGet) ;

				// Valid codec indexes run from 0 to this count minus 1, matching get_VideoCodecs.
				return ocx.VideoCodecCount;
			}
		}// end of property 	
		/// <summary>
		/// Gets or sets a string representing the current video codec.
		/// </summary>
		[ DispId(12), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual  System.String CurVideoCodecName
		{
			get
			{
				if (ocx == null)
					throw new AxHost.InvalidActiveXStateException("CurVideoCodecName", AxHost.ActiveXInvokeKind.PropertyGet) ;

				return ocx.CurVideoCodecName;
			}
			set
			{
				if (ocx == null)
					throw new AxHost.InvalidActiveXStateException("CurVideoCodecName", AxHost.ActiveXInvokeKind.PropertySet) ;

				ocx.CurVideoCodecName = value;
			}
		}// end of property 	
		/// <summary>
		/// Gets or sets an integer representing the current video codec from list of available
		/// video codecs.
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(13)]
		public virtual  System.Int32 CurVideoCodecIndex
		{
			get
			{
				if (ocx == null)
					throw new AxHost.InvalidActiveXStateException("CurVideoCodecIndex", AxHost.ActiveXInvokeKind.PropertyGet) ;

				return ocx.CurVideoCodecIndex;
			}
			set
			{
				if (ocx == null)
					throw new AxHost.InvalidActiveXStateException("CurVideoCodecIndex", AxHost.ActiveXInvokeKind.PropertySet) ;

				// No range check happens here; the index is expected within 0 to VideoCodecCount -
				// 1.
				ocx.CurVideoCodecIndex = value;
			}
		}// end of property   
		/// <summary>
		/// Gets or sets a string representing the name of output video file.
		/// </summary>
		[ DispId(15), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual  System.String OutputFileName
		{
			get
			{
				if (ocx == null)
					throw new AxHost.InvalidActiveXStateException("OutputFileName", AxHost.ActiveXInvokeKind.PropertyGet) ;

				return ocx.OutputFileName;
			}
			set
			{
				if (ocx == null)
					throw new AxHost.InvalidActiveXStateException("OutputFileName", AxHost.ActiveXInvokeKind.PropertySet) ;

				// Passed through unchanged; this wrapper neither checks the path nor creates the
				// file.
				ocx.OutputFileName = value;
			}
		}// end of property   
		/// <summary>
		/// Gets or sets a string representing the IP camera URL.
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(16)]
		public virtual  System.String IPCameraURL
		{
			get
			{
				if (ocx == null)
					throw new AxHost.InvalidActiveXStateException("IPCameraURL", AxHost.ActiveXInvokeKind.PropertyGet) ;

				return ocx.IPCameraURL;
			}
			set
			{
				if (ocx == null)
					throw new AxHost.InvalidActiveXStateException("IPCameraURL", AxHost.ActiveXInvokeKind.PropertySet) ;

				ocx.IPCameraURL = value;
			}
		}// end of property 		
		/// <summary>
		/// Gets or sets a string representing the IP camera user.
		/// </summary>
		[ DispId(17), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual  System.String IPCameraUser
		{
			get
			{
				if (ocx == null)
					throw new AxHost.InvalidActiveXStateException("IPCameraUser", AxHost.ActiveXInvokeKind.PropertyGet) ;

				return ocx.IPCameraUser;
			}
			set
			{
				if (ocx == null)
					throw new AxHost.InvalidActiveXStateException("IPCameraUser", AxHost.ActiveXInvokeKind.PropertySet) ;

				ocx.IPCameraUser = value;
			}
		}// end of property 	
		/// <summary>
		/// Gets or sets a string representing the IP camera password.
		/// </summary>
		[ DispId(18), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual  System.String IPCameraPassword
		{
			get
			{
				if (ocx == null)
					throw new AxHost.InvalidActiveXStateException("IPCameraPassword", AxHost.ActiveXInvokeKind.PropertyGet) ;

				return ocx.IPCameraPassword;
			}
			set
			{
				if (ocx == null)
					throw new AxHost.InvalidActiveXStateException("IPCameraPassword", AxHost.ActiveXInvokeKind.PropertySet) ;

				// The password goes to the control as plain text with no handling of its own here.
				ocx.IPCameraPassword = value;
			}
		}// end of property 		

		/// <summary>
		/// Gets or sets an integer representing the max frame rate (in FPS) used to transfer 
		/// frames from IP camera.
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(19)]
		public virtual  System.Int32 IPCameraFrameRate
		{
			get
			{
				if (ocx == null)
					throw new AxHost.InvalidActiveXStateException("IPCameraFrameRate", AxHost.ActiveXInvokeKind.PropertyGet) ;

				return ocx.IPCameraFrameRate;
			}
			set
			{
				if (ocx == null)
					throw new AxHost.InvalidActiveXStateException("IPCameraFrameRate", AxHost.ActiveXInvokeKind.PropertySet) ;

				// Sets an upper limit on the frame rate for IP camera frames, not a guaranteed
				// rate.
				ocx.IPCameraFrameRate = value;
			}
		}// end of property      
		/// <summary>
		/// Gets the license manager of the control.
		/// </summary>
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(20)]
		public virtual  CynoRex.LicManager LicenseManager
		{
			get
			{
				if (ocx == null)
					throw new AxHost.InvalidActiveXStateException("LicenseManager", AxHost.ActiveXInvokeKind.PropertyGet) ;

				return (CynoRex.LicManager)(ocx.LicenseManager);
			}
		}// end of property
		/// <summary>
		/// Gets or sets a type of output for frames received event.
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(21)]
		public virtual  CynoRex.FrameReceivedTypeEnum FrameReceivedType
		{
			get
			{
				if (ocx == null)
					throw new AxHost.InvalidActiveXStateException("FrameReceivedType", AxHost.ActiveXInvokeKind.PropertyGet) ;

				return ocx.FrameReceivedType;
			}
			set
			{
				if (ocx == null)
					throw new AxHost.InvalidActiveXStateException("FrameReceivedType", AxHost.ActiveXInvokeKind.PropertySet) ;

				// The chosen type decides which output the frame events carry, so set it before
				// capture starts.
				ocx.FrameReceivedType = value;
			}
		}// end of property    
		/// <summary>
		/// Gets or sets an integer value representing max frame rate (in FPS)
		/// used while rendering.
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(22)]
		public virtual  System.Int32 RenderFPSLimit
		{
			get
			{
				if (ocx == null)
					throw new AxHost.InvalidActiveXStateException("RenderFPSLimit", AxHost.ActiveXInvokeKind.PropertyGet) ;

				return ocx.RenderFPSLimit;
			}
			set
			{
				if (ocx == null)
					throw new AxHost.InvalidActiveXStateException("RenderFPSLimit", AxHost.ActiveXInvokeKind.PropertySet) ;

				ocx.RenderFPSLimit = value;
			}
		}// end of property 		
		/// <summary>
		/// Gets or sets a Boolean value representing false to enable and true to disable
		/// rendering.
		/// </summary>
		[ DispId(23), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual  System.Boolean RenderDisable
		{
			get
			{
				if (ocx == null)
					throw new AxHost.InvalidActiveXStateException("RenderDisable", AxHost.ActiveXInvokeKind.PropertyGet) ;

				// True turns rendering off; the sense is inverted compared with a usual Enabled
				// flag.
				return ocx.RenderDisable;
			}
			set
			{
				if (ocx == null)
					throw new AxHost.InvalidActiveXStateException("RenderDisable", AxHost.ActiveXInvokeKind.PropertySet) ;

				ocx.RenderDisable = value;
			}
		}// end of property   
		/// <summary>
		/// Occurs when new Frame received.
		/// </summary>
		public event _IDTKVideoCaptureEvents_FrameReceivedEventHandler FrameReceived;
		/// <summary>
		/// Occurs when capture is started.
		/// </summary>
		public event System.EventHandler VideoStarted;
		/// <summary>
		/// Occurs when capture is stopped.
		/// </summary>
		public event System.EventHandler VideoStopped;
		/// <summary>
		/// Occurs when VideoError occurs.
		/// </summary>
		public event _IDTKVideoCaptureEvents_VideoErrorEventHandler VideoError;
		/// <summary>
		/// Occurs when new frame buffer is received.
		/// </summary>
		public event _IDTKVideoCaptureEvents_FrameReceivedBufferEventHandler FrameReceivedBuffer;

		/// <summary>
		///Gets a string representing the specified video source.
		/// </summary>
		/// <param name ='ind'>
		///a numeric value representing the index of target video source (range: 0 to VideoSourceCount - 1).
		/// </param>
		public virtual  System.String get_VideoSources(System.Int32 ind)
		{
			if (ocx == null)
				throw new AxHost.InvalidActiveXStateException("get_VideoSources", AxHost.ActiveXInvokeKind.MethodInvoke);
			// The index is passed through unchecked and is expected within 0 to VideoSourceCount -
			// 1.
			return ocx.get_VideoSources(ind);
		}//end of method get_VideoSources
		/// <summary>
		/// Starts capture.
		/// </summary>
		public virtual  void StartCapture()
		{
			if (ocx == null)
				throw new AxHost.InvalidActiveXStateException("StartCapture", AxHost.ActiveXInvokeKind.MethodInvoke);
			// Start and stop are reported back through VideoStarted and VideoStopped, which only
			// arrive once CreateSink has connected the sink.
			ocx.StartCapture();
		}//end of method StartCapture
		/// <summary>
		/// Stops capture.
		/// </summary>
		public virtual  void StopCapture()
		{
			if (ocx == null)
				throw new AxHost.InvalidActiveXStateException("StopCapture", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.StopCapture();
		}//end of method StopCapture
		/// <summary>
		/// Shows device properties dialog.
		/// </summary>
		public virtual  void ShowDeviceProperties()
		{
			if (ocx == null)
				throw new AxHost.InvalidActiveXStateException("ShowDeviceProperties", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.ShowDeviceProperties();
		}//end of method ShowDeviceProperties
		/// <summary>
		/// Shows output properties dialog.
		/// </summary>
		public virtual  void ShowOutputProperties()
		{
			if (ocx == null)
				throw new AxHost.InvalidActiveXStateException("ShowOutputProperties", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.ShowOutputProperties();
		}//end of method ShowOutputProperties
		/// <summary>
		/// Starts video capture from file.
		/// </summary>
		/// <param name ='fileName'>
		/// a string representing the file name used as source of input for video playback.
		/// </param>
		public virtual  void StartCaptureFromFile(System.String fileName)
		{
			if (ocx == null)
				throw new AxHost.InvalidActiveXStateException("StartCaptureFromFile", AxHost.ActiveXInvokeKind.MethodInvoke);
			// The file name is passed through unchanged and the file is not checked here.
			ocx.StartCaptureFromFile(fileName);
		}//end of method StartCaptureFromFile
		/// <summary>
		/// Gets a string representing the specified codec.
		/// </summary>
		/// <param name ='index'>
		/// a numeric value representing the index of target codec (range: 0 to VideoCodecCount - 1).
		/// </param>
		public virtual  System.String get_VideoCodecs(System.Int32 index)
		{
			if (ocx == null)
				throw new AxHost.InvalidActiveXStateException("get_VideoCodecs", AxHost.ActiveXInvokeKind.MethodInvoke);
			// The index is passed through unchecked and is expected within 0 to VideoCodecCount -
			// 1.
			return ocx.get_VideoCodecs(index);
		}//end of method get_VideoCodecs
		/// <summary>
		/// Show video codec properties.
		/// </summary>
		public virtual  void ShowVideoCodecProperties()
		{
			if (ocx == null)
				throw new AxHost.InvalidActiveXStateException("ShowVideoCodecProperties", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.ShowVideoCodecProperties();
		}//end of method ShowVideoCodecProperties
		/// <summary>
		/// Sets motion detection zone.
		/// </summary>
		public virtual  void SetMotionDetectionZone(System.Int32 zoneID, System.Int32 left, System.Int32 top, System.Int32 right, System.Int32 bottom, System.Int32 sensitivity, System.Int32 delay)
		{
			if (ocx == null)
				throw new AxHost.InvalidActiveXStateException("SetMotionDetectionZone", AxHost.ActiveXInvokeKind.MethodInvoke);
			// Coordinates, sensitivity and delay pass through unchecked; this wrapper does not
			// require left <= right or top <= bottom.
			ocx.SetMotionDetectionZone(zoneID, left, top, right, bottom, sensitivity, delay);
		}//end of method SetMotionDetectionZone
		/// <summary>
		/// Gets a Boolean value representing current state of zone: true=signaled, false=non-signaled.
		/// </summary>
		/// <param name ='zoneID'>
		/// ID of the zone (0-based). 
		/// </param>
		public virtual  System.Boolean get_MotionZoneState(System.Int32 zoneID)
		{
			if (ocx == null)
				throw new AxHost.InvalidActiveXStateException("get_MotionZoneState", AxHost.ActiveXInvokeKind.MethodInvoke);
			// The zone ID is 0-based and should match one set through SetMotionDetectionZone.
			return ocx.get_MotionZoneState(zoneID);
		}//end of method get_MotionZoneState
		/// <summary>
		/// Converts YV12 video buffer to RGB32.
		/// </summary>
		public virtual  void ConvertYV12toRGB32(System.Int64 yv12_buffer1, System.Int64 yv12_buffer2, System.Int64 yv12_buffer3, System.Int32 width, System.Int32 height, System.Int64 outputBuffer)
		{
			if (ocx == null)
				throw new AxHost.InvalidActiveXStateException("ConvertYV12toRGB32", AxHost.ActiveXInvokeKind.MethodInvoke);
			// The three input planes and the output are raw addresses held in 64-bit integers. The
			// output must hold width * height 32-bit pixels; for example, 640 x 480 needs
			// 1,228,800 bytes.
			ocx.ConvertYV12toRGB32(yv12_buffer1, yv12_buffer2, yv12_buffer3, width, height, outputBuffer);
		}//end of method ConvertYV12toRGB32
		/// <summary>
		/// Called by base class to create control sink.
		/// </summary>
		protected override  void CreateSink()
		{
			try
			{
				// The multicaster holds a reference back to this control so it can call the
				// internal Raise methods.
				eventMulticaster = new AxVALMENOVideoCaptureEventMulticaster(this);
				// If the connection fails, the catch swallows the error and events are never
				// raised, with no error reported to the caller.
				cookie = new AxHost.ConnectionPointCookie(ocx, eventMulticaster, typeof(CynoRex._IDTKVideoCaptureEvents));
			}
			catch(Exception)
			{
			}

		}// end of member function CreateSink
    		    
		/// <summary>
		/// Called by base class to detach control sink.
		/// </summary>
		protected override  void DetachSink()
		{
			try
			{
				// Any failure here, including a cookie that was never set, is swallowed so that
				// disposal of the host goes on.
				cookie.Disconnect();
			}
			catch(Exception)
			{
			}

		}// end of member function DetachSink

		/// <summary>
		/// Called by base class to attach and connect ActiveX control.
		/// </summary>
		protected override  void AttachInterfaces()
		{
			try
			{
				// If the cast fails, ocx stays null and every later member throws
				// InvalidActiveXStateException.
				ocx = (CynoRex.IDTKVideoCapture) this.GetOcx();
			}
			catch(Exception)
			{
			}

		}// end of member function AttachInterfaces
    		
		/// <summary>
		/// Raises the FrameReceived event.
		/// </summary>
		internal void RaiseOnFrameReceived(object sender, _IDTKVideoCaptureEvents_FrameReceivedEvent e)
		{
			// Handlers run synchronously on whatever thread the control raises the event from.
			if (FrameReceived != null)
				FrameReceived(sender,e);
		}// End of RaiseOnFrameReceived
		/// <summary>
		/// Raises the VideoStarted event.
		/// </summary>
		internal void RaiseOnVideoStarted(object sender, System.EventArgs e)
		{
			// With no subscribers the event is dropped without error.
			if (VideoStarted != null)
				VideoStarted(sender,e);
		}// End of RaiseOnVideoStarted
		/// <summary>
		/// Raises the VideoStopped event.
		/// </summary>
		internal void RaiseOnVideoStopped(object sender, System.EventArgs e)
		{
			// With no subscribers the event is dropped without error.
			if (VideoStopped != null)
				VideoStopped(sender,e);
		}// End of RaiseOnVideoStopped
		/// <summary>
		/// Raises the VideoError event.
		/// </summary>
		internal void RaiseOnVideoError(object sender, _IDTKVideoCaptureEvents_VideoErrorEvent e)
		{
			// With no subscribers the error is dropped without notice, because this wrapper does
			// not log it.
			if (VideoError != null)
				VideoError(sender,e);
		}// End of RaiseOnVideoError
		/// <summary>
		/// Raises the FrameReceivedBuffer event.
		/// </summary>
		internal void RaiseOnFrameReceivedBuffer(object sender, _IDTKVideoCaptureEvents_FrameReceivedBufferEvent e)
		{
			// Handlers run synchronously, so a slow handler holds up frame delivery from the
			// control.
			if (FrameReceivedBuffer != null)
				FrameReceivedBuffer(sender,e);
		}// End of RaiseOnFrameReceivedBuffer
	}// End of AxVALMENOVideoCapture Class

}// end of namespace AxCynoRex
