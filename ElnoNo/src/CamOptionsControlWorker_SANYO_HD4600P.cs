namespace ElnoNo
{
    class CamOptionsControlWorker_SANYO_HD4600P : CamOptionsControlWorker
    {
        public CamOptionsControlWorker_SANYO_HD4600P()
        {

        }

        /// <summary>
        /// Returns the camera model this worker can manage
        /// </summary>
        override public CameraModelType GetModelType()
        {
            return CameraModelType.SANYO_VCC_HD4600P;
        }

        /// <summary>
        /// Returns the name for this worker
        /// </summary>
        override public string ToString()
        {
            return "Sanyo - VCC-HD4600P";
        }

        /// <summary>
        /// If user modifies the IRIS value, try to set it using the
        /// camera's HTTP API protocol.
        /// </summary>
        override public void OnIrisValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo,HttpJobQueue jobQueue)
        {
            // send http request to change IRIS, example: "cgi-bin/opecmd.cgi?ope=56&num=40"
            // newVal is the raw iris value, not the display string. For example, 40 sends
            // ope=56&num=40.
            jobQueue.EnqueueString("/cgi-bin/opecmd.cgi?ope=56&num=" + newVal.ToString());
        }

        /// <summary>
        /// If user modifies the ZOOM value, try to set it using the
        /// camera's HTTP API protocol.
        /// </summary>
        override public void OnZoomValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo,HttpJobQueue jobQueue)
        {
            // send http request to change ZOOM, example: "cgi-bin/opecmd.cgi?ope=52&num=1"
            jobQueue.EnqueueString("/cgi-bin/opecmd.cgi?ope=52&num=" + newVal.ToString());
        }

        /// <summary>
        /// If user modifies the IR value, try to set it using the
        /// camera's HTTP API protocol.
        /// </summary>
        override public void OnIrValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo,HttpJobQueue jobQueue)
        {
            // send http request to change IR led, example: "/cgi-bin/camera_quality.cgi?day_night_sw=2"
            // newVal comes from the IR value array, so "On" sends day_night_sw=2.
            jobQueue.EnqueueString("/cgi-bin/camera_quality.cgi?day_night_sw=" + newVal.ToString());
        }

        /// <summary>
        /// Gets the values for a specific camera option
        /// </summary>
        override public object[] GetOptionValues(CameraModelType camModel, CameraControlOptions option, out object[] displayValues, out int defaultValIndex, out CamOpCtrlType ctrlType)
        {
            defaultValIndex = 0;
            // Options with no display names return an empty array, not null, so callers can check
            // its Length. For ZOOM the raw values 1 to 10 are used as they are.
            displayValues = new object[0];
            object[] retVal = null;
            ctrlType = CamOpCtrlType.TwoButtons;

            switch (option)
            {
                // zoom values: 1,2,3,4,5,6,7,8,9,10
                case CameraControlOptions.ZOOM:
                    defaultValIndex = 0;
                    retVal = new object[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
                    ctrlType = CamOpCtrlType.TwoButtons;
                    break;

                // iris values: "10,20,30,40,50,60,70,80,90,100"
                case CameraControlOptions.IRIS:
                    // Index 3 makes 40 the initial iris value.
                    defaultValIndex = 3;
                    displayValues = new object[] { "10", "20", "30", "40", "50", "60", "70", "80", "90", "100" };
                    retVal = new object[] { 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 };
                    ctrlType = CamOpCtrlType.Combobox;
                    break;

                // IR values: "Auto, On, Off"
                case CameraControlOptions.IR:
                    defaultValIndex = 0;
                    displayValues = new object[] { "Auto", "On", "Off" };
                    // The values are in a different order from the display names: Auto sends "0",
                    // On sends "2" and Off sends "1". Keep the two arrays aligned by index.
                    retVal = new object[] { "0", "2", "1" };
                    ctrlType = CamOpCtrlType.Combobox;
                    break;

                // GAIN not supported
                case CameraControlOptions.GAIN:
                default:
                        // GAIN and any unknown option return null. Callers should treat this as
                        // the option not being supported.
                        retVal = null;
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Returns the path to return live JPEG images (http protocol)
        /// </summary>
        override public string GetDefaultIPRemotePath(string protocol)
        {
            string path = "";
            // Any protocol other than "HTTP" or "RTSP" returns an empty path. The HTTP path has no
            // leading slash, while the RTSP path does.
            if (protocol == "HTTP")
            {
                path = "liveimg.cgi";
            }
            if (protocol == "RTSP")
            {
                path = "/VideoInput/1/h264/1";
            }

            return path;
        }

        /// <summary>
        /// Does this camera support camera properties modifications?
        /// </summary>
        public override bool CanAdjustCameraProperties()
        {
            return true;
        }
    }
}
