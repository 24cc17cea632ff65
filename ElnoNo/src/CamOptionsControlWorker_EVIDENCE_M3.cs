/*
 * Adapts the generic camera-options worker to one camera model. It reports the model, the default
 * HTTP and RTSP paths and ports, and the value lists each control shows. Each control change
 * becomes a CGI request string placed on the supplied HttpJobQueue. GetOptionValues gives, per
 * option, a raw value array, a matching display array and a default index, and the
 * On...ValueChanged handlers append the chosen raw value to the query string. The handlers only
 * enqueue requests and never send them themselves.
 */
using System;

namespace ElnoNo
{
    public class CamOptionsControlWorker_EVIDENCE_M3 : CamOptionsControlWorker
    {
        public CamOptionsControlWorker_EVIDENCE_M3()
            : base()
        {

        }

        public override CameraModelType GetModelType()
        {
            return CameraModelType.EVIDENCE_APIXBOX_M3;
        }

        public override string ToString()
        {
            return "Evidence - Apixbox M3";
        }

        /// <summary>
        /// Protocol names are matched case-sensitively; RTSP yields the stream path h264, while
        /// HTTP or any other string yields an empty path.
        /// </summary>
        public override String GetDefaultIPRemotePath(string protocol)
        {
            String path = "";
            if (protocol == "HTTP")
            { path = ""; }
            if (protocol == "RTSP")
            { path = "h264"; }
            return path;
        }

        
        /// <summary>
        /// Returns 8008 for HTTP, 554 for RTSP and 0 for any protocol that matches neither, so an
        /// unknown protocol gives a plain zero rather than an error.
        /// </summary>
        public override int GetDefaultIPRemotePort(string protocol)
        {
            int port = 0;
            if (protocol == "HTTP")
            {
                port = 8008;
            }
            if (protocol == "RTSP")
            {
                port = 554;
            }
            return port;
        }

        public override bool CanAdjustCameraProperties()
        {
            return true;
        }
        
        public override void OnSharpnessValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo, HttpJobQueue jobQueue)
        {
            // The raw value is appended as is; with the SHARPNESS list from GetOptionValues,
            // default index 4 sends sharpness_num=5.
            jobQueue.EnqueueString("/cgi-bin/camctrl.cgi?sharpness_num=" + newVal.ToString());
        }

        public override void OnShutterValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo, HttpJobQueue jobQueue)
        {
            // The raw value "0" is the entry listed against "Auto", so it switches the camera to
            // automatic exposure; every other value selects a fixed shutter.
            if (newVal.ToString() == "0")
            { jobQueue.EnqueueString("/cgi-bin/camctrl.cgi?aemode=auto&aeautoshutterspeed=1"); }
            else 
            {
                // Example: index 5 in the SHUTTER lists pairs "16" with "1/600", giving
                // aemode=fixshutter&shutter_num=16.
                jobQueue.EnqueueString("/cgi-bin/camctrl.cgi?aemode=fixshutter&shutter_num=" + newVal.ToString());
            }            
        }

        public override void OnBrightnessValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo, HttpJobQueue jobQueue)
        {
            // Brightness raw values run from 0 to 250; default index 12 sends brightness_num=128,
            // which is displayed as 0.
            jobQueue.EnqueueString("/cgi-bin/camctrl.cgi?brightness_num=" + newVal.ToString());
        }

        public override void OnContrastValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo, HttpJobQueue jobQueue)
        {
            // Contrast follows the same pattern; default index 6 sends contrast_num=64, which is
            // displayed as 0.
            jobQueue.EnqueueString("/cgi-bin/camctrl.cgi?contrast_num=" + newVal.ToString());
        }

        /// <summary>
        /// The value arguments are ignored here; only the button number decides the direction.
        /// </summary>
        public override void OnFocusValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo, HttpJobQueue jobQueue)
        {            
            // Button 2 moves focus with -3, and any other button number moves it with +3.
            int start = 3;
            if (bottonNo == 2)
            { start = -3; }
            jobQueue.EnqueueString("/cgi-bin/ptz_18x.cgi?continuousfocusmove=" + start.ToString());
            // A stop command is queued straight after the move, so the next job ends the
            // continuous focus movement instead of leaving it running.
            jobQueue.EnqueueString("/cgi-bin/ptz_18x.cgi?continuousfocusmove=0");
        }

        public override void OnAutoFocusValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo, HttpJobQueue jobQueue)
        {
            // With a null ctrl nothing is queued at all, so the autofocus mode is sent only when a
            // control is supplied.
            if (ctrl != null)
            {

                // Only a boxed true selects auto; false, null or any non-Boolean value turns
                // autofocus off, and both branches leave the control enabled.
                if ((newVal is Boolean) && ((bool)newVal))
                {
                    jobQueue.EnqueueString("/cgi-bin/ptz_18x.cgi?autofocus=auto");
                    if (ctrl != null)
                    {
                        ctrl.Enabled = true;
                    }                                    
                }
                else
                {
                    jobQueue.EnqueueString("/cgi-bin/ptz_18x.cgi?autofocus=off");
                    if (ctrl != null)
                    {
                        ctrl.Enabled = true;
                    }                    
                }                            
            }
            
        }

        public override void OnZoomValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo, HttpJobQueue jobQueue)
        {
            // With the ZOOM list below, newVal is a ratio from 1 to 18; for example, 5 sends
            // zoomratio=5.
            jobQueue.EnqueueString("/cgi-bin/ptz_18x.cgi?zoomratio=" + newVal.ToString());
        }
               
        /// <summary>
        /// Fills three out parameters and returns the raw values for one option; the raw and
        /// display arrays line up index for index, and defaultValIndex points into both.
        /// </summary>
        public override object[] GetOptionValues(CameraModelType camModel, CameraControlOptions option, [System.Runtime.InteropServices.Out] out object[] displayValues, out int defaultValIndex, out CamOpCtrlType ctrlType)
        {
            // These defaults stand for options the switch does not handle (IRIS, GAIN, IR,
            // BACKLIGHT, WDR), which get a null value array, an empty display array, index 0 and
            // two buttons.
            defaultValIndex = 0;
            displayValues = new object[0];

            object[] retArrays = null;
            ctrlType = CamOpCtrlType.TwoButtons;
            switch (option)
            {
                case CameraControlOptions.ZOOM:
                    defaultValIndex = 0;
                    // Zoom has no display array, so the 18 raw ratios are its only values, and
                    // default index 0 starts at ratio 1.
                    retArrays = new object[] { 1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18 };
                    ctrlType = CamOpCtrlType.TwoButtons;
                    break;
                case CameraControlOptions.AUTOFOCUS:
                    defaultValIndex = 1;
                    // Autofocus is a two-state button with no value list; OnAutoFocusValueChanged
                    // handles its state as a Boolean.
                    retArrays = new object[] {  };
                    ctrlType = CamOpCtrlType.SingleButtonTwoState;
                    break;
                case CameraControlOptions.CONTRAST:
                    // Both contrast arrays have 26 entries; index 6 pairs display "0" with raw 64,
                    // the one value that breaks the steps of ten.
                    defaultValIndex = 6;
                    displayValues = new object[] { "-6", "-5", "-4", "-3", "-2", "-1", "0", "+1", "+2", "+3","+4","+5","+6","+7","+8","+9","+10",
                                                 "+11","+12","+13","+14","+15","+16","+17","+18","+19" };
                    retArrays = new object[] { 0, 10, 20, 30, 40, 50, 64, 70, 80, 90, 100, 110, 120, 130, 140, 150, 160,
                                              170, 180, 190, 200, 210, 220, 230, 240, 250 };
                    ctrlType = CamOpCtrlType.TwoButtons;
                    break;
                case CameraControlOptions.BRIGHTNESS:
                    // Both brightness arrays have 26 entries; index 12 pairs display "0" with raw
                    // 128.
                    defaultValIndex = 12;
                    displayValues = new object[] { "-12", "-11", "-10", "-9", "-8", "-7", "-6", "-5", "-4", "-3", "-2", "-1", "0",
                                                 "+1","+2","+3","+4","+5","+6","+7","+8","+9","+10","+11","+12","+13" };
                    retArrays = new object[] { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100, 110, 128, 130, 140, 150, 160,
                                               170, 180, 190, 200, 210, 220, 230, 240, 250, };
                    ctrlType = CamOpCtrlType.TwoButtons;
                    break;
                case CameraControlOptions.SHARPNESS:
                    // Index 4 selects display "+5" with raw value 5.
                    defaultValIndex = 4;
                    displayValues = new object[] { "+1","+2","+3","+4","+5","+6","+7","+8","+9","+10","+11","+12","+13","+14","+15" };
                    retArrays = new object[] {1,2,3,4,5,6,7,8,9,10,11,12,13,14,15};
                    ctrlType = CamOpCtrlType.TwoButtons;
                    break;
                case CameraControlOptions.SHUTTER:
                    defaultValIndex = 0;
                    displayValues = new object[] { "Auto", "1/10000", "1/3500", "1/2500", "1/1250", "1/600", "1/425", "1/300",
                                   "1/215", "1/150", "1/120", "1/100", "1/75", "1/50", "1/25", "1/12", "1/6", "1/3", "1/1.5" };
                    // Shutter raw values are strings, unlike the integer arrays of the other
                    // options, and OnShutterValueChanged compares them with "0" as text.
                    retArrays = new object[] { "0", "1", "2", "4", "8", "16","23","33","46","66","83","100", 
                                               "133", "200", "400", "833", "1666", "3333", "6666" };
                    // A combobox lets any of the 19 speeds be picked directly instead of stepping
                    // through them with two buttons.
                    ctrlType = CamOpCtrlType.Combobox;
                    break;
                case CameraControlOptions.FOCUS:                    
                    // Focus has no value list, because OnFocusValueChanged works from the button
                    // number alone.
                    retArrays = new object[] {  };
                    ctrlType = CamOpCtrlType.TwoButtons;
                    break;
            }
            return retArrays;
        }
    }
}
