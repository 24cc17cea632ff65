/*
 * Adapts the options worker to one camera model. It turns option changes into CGI request paths
 * added to an HttpJobQueue and publishes the value lists offered for each option. GetOptionValues
 * supplies the parallel device-value and display-label arrays, the default index and the control
 * type. The On...ValueChanged handlers then format the chosen device value into a query string. It
 * also builds a custom UI control linked back to this worker, overrides the default HTTP port and
 * RTSP path, and adds helpers for exposure modes and restarting the device. Requests are queued in
 * the order the methods are called.
 */
using System.Windows.Forms;

namespace ElnoNo
{
    public class CamOptionsControlWorker_EVIDENCE_M1 : CamOptionsControlWorker
    {
        public CamOptionsControlWorker_EVIDENCE_M1()
        {
        }
        public override CameraModelType GetModelType()
        {
            return CameraModelType.EVIDENCE_APIXBOX_M1;
        }

        public override string ToString()
        {
            return "Evidence - Apixbox M1";
        }
        /// <summary>
        /// Each call creates a new control, and SetWorker(this) links it to this instance before it
        /// is returned.
        /// </summary>
        public override CamOptionsCustomUIControl GetCustomUIControl()
        {
            CamOptionControlCust_EVIDENCE_M1 camOpCtrlCust = null;            
            camOpCtrlCust = new CamOptionControlCust_EVIDENCE_M1();
            camOpCtrlCust.SetWorker(this);
            return camOpCtrlCust;
        }
        /// <summary>
        /// newVal is appended via ToString(). With the sharpness list from GetOptionValues, index 6
        /// gives 150 and the request "...sharpness_num=150".
        /// </summary>
        public override void OnSharpnessValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo, HttpJobQueue jobQueue)
        {
            jobQueue.EnqueueString("/cgi-bin/camctrl.cgi?sharpness_num=" + newVal.ToString());
        }
        /// <summary>
        /// The string "0" selects automatic exposure. Any other value switches to fixed-shutter
        /// mode, for example "5" gives "aemode=fixshutter&amp;shutter_num=5".
        /// </summary>
        public override void OnShutterValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo, HttpJobQueue jobQueue)
        {
            string newValStr = newVal.ToString();
            if(newValStr == "0")
            {
                jobQueue.EnqueueString("/cgi-bin/camctrl.cgi?aemode=auto&aeautoshutterspeed=1");
            }
            else
            {
                jobQueue.EnqueueString("/cgi-bin/camctrl.cgi?aemode=fixshutter&shutter_num=" + newValStr);
            }
        }
        /// <summary>
        /// With the brightness list below, index 9 sends "brightness_num=50".
        /// </summary>
        public override void OnBrightnessValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo, HttpJobQueue jobQueue)
        {
            jobQueue.EnqueueString("/cgi-bin/camctrl.cgi?brightness_num=" + newVal.ToString());
        }
        public override void OnContrastValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo, HttpJobQueue jobQueue)
        {
            jobQueue.EnqueueString("/cgi-bin/camctrl.cgi?contrast_num=" + newVal.ToString());
        }

        /// <summary>
        /// newVal is ignored. bottonNo 2 moves focus at -3 and any other button at +3. The stop
        /// request is queued right after the move, so each press is a short nudge that relies on
        /// the queue keeping order.
        /// </summary>
        public override void OnFocusValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo, HttpJobQueue jobQueue)
        {
            int l_iStep = 3;
            if (bottonNo == 2)
                l_iStep = -3;
            jobQueue.EnqueueString("/cgi-bin/ptz_18x.cgi?continuousfocusmove=" + l_iStep.ToString());            
            //Stop the focus motor
            jobQueue.EnqueueString("/cgi-bin/ptz_18x.cgi?continuousfocusmove=0");
        }
        /// <summary>
        /// Nothing is sent when ctrl is null. A boolean true turns autofocus on and disables the
        /// control. Any other value, including a non-boolean, turns autofocus off and re-enables
        /// it.
        /// </summary>
        public override void OnAutoFocusValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo, HttpJobQueue jobQueue)
        {
            if (ctrl != null)
            {
                if (newVal is bool && (bool)newVal)
                {
                    jobQueue.EnqueueString("/cgi-bin/ptz_18x.cgi?autofocus=auto");
                    if (ctrl != null)
                        ctrl.Enabled = false;
                }
                else
                {
                    jobQueue.EnqueueString("/cgi-bin/ptz_18x.cgi?autofocus=off");
                    if (ctrl != null)
                        ctrl.Enabled = true;
                }
            }
        }
        
        /// <summary>
        /// The zoom ratio comes straight from newVal. GetOptionValues has no zoom list, so the
        /// value range is set by the caller.
        /// </summary>
        public override void OnZoomValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo, HttpJobQueue jobQueue)
        {
            jobQueue.EnqueueString("/cgi-bin/ptz_18x.cgi?zoomratio=" + newVal.ToString());
        }
        /// <summary>
        /// Any option not listed falls through to the initial values: null device values, an empty
        /// display array, index 0 and TwoButtons.
        /// </summary>
        public override object[] GetOptionValues(CameraModelType camModel, CameraControlOptions option, out object[] displayValues, out int defaultValIndex, out CamOpCtrlType ctrlType)
        {
            defaultValIndex = 0;
            displayValues = new object[0];
            object[] retVal = null;
            ctrlType = CamOpCtrlType.TwoButtons;
            switch (option)
            {
                case CameraControlOptions.BACKLIGHT:
                    defaultValIndex = 0;
                    displayValues = new object[] { "Off",
                                        "On"
                                    };
                    // Combobox options use string device values and two-button options use ints.
                    // The handlers call ToString() on both, so either type works.
                    retVal = new object[] { "0",
                                        "1"
                                    };
                    ctrlType = CamOpCtrlType.Combobox;
                    break;
                case CameraControlOptions.CONTRAST:
                    // The display and value arrays are parallel with 11 entries each, so indexes
                    // stay in 0..10. The default index 6 shows "7" and sends 150.
                    defaultValIndex = 6;
                    displayValues = new object[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11" };
                                   
                    retVal = new object[] { 0, 25, 50, 75 , 100, 128, 150, 175, 200, 225, 250 };
                    ctrlType = CamOpCtrlType.TwoButtons;
                    break;
                case CameraControlOptions.BRIGHTNESS:
                    // Steps are 5 up to 40 and then 10. The default index 6 shows "7" and sends
                    // 30.
                    defaultValIndex = 6;
                    displayValues = new object[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11"
                                    };
                    retVal = new object[] { 0, 5, 10, 15, 20, 25, 30, 35, 40, 50, 60
                                    };
                    ctrlType = CamOpCtrlType.TwoButtons;
                    break;
                case CameraControlOptions.SHARPNESS:
                    // Uses the same 0..250 scale and default (150) as contrast.
                    defaultValIndex = 6;
                    displayValues = new object[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11"
                                    };
                    retVal = new object[] { 0, 25, 50, 75, 100, 128, 150, 175, 200, 225, 250
                                    };
                    ctrlType = CamOpCtrlType.TwoButtons;
                    break;
                case CameraControlOptions.IR:
                    // "Auto", "On" and "Off" pair with "0", "1" and "2", which OnIrValueChanged
                    // sends as ir_choice.
                    defaultValIndex = 0;
                    displayValues = new object[] { "Auto",
                                        "On", 
                                        "Off",                                        
                                    };
                    retVal = new object[] { "0",
                                        "1", 
                                        "2"   
                                    };
                    ctrlType = CamOpCtrlType.Combobox;
                    break;
                case CameraControlOptions.WDR:
                    // "Off" pairs with "0"; levels "1" to "4" pass through unchanged to
                    // set_wdr.cgi.
                    defaultValIndex = 0;
                    displayValues = new object[] {"Off",
                                        "1", 
                                        "2",
                                        "3",
                                        "4"
                                    };
                    retVal = new object[] { "0",
                                        "1", 
                                        "2",   
                                        "3",
                                        "4"
                                    };
                    ctrlType = CamOpCtrlType.Combobox;
                    break;
            }
            return retVal;
        }
        /// <summary>
        /// Only "RTSP" gets a path, "h264"; any other protocol keeps the initial value.
        /// </summary>
        public override string GetDefaultIPRemotePath(string protocol)
        {
            string sRet = "";
            if (protocol == "HTTP")
            {
                sRet = "";
            }
            if(protocol == "RTSP")
            {
                sRet = "h264";
            }
            return sRet;
        }
        /// <summary>
        /// HTTP uses 8008 instead of the base class's 80. RTSP stays 554, and other protocols give
        /// 0.
        /// </summary>
        public override int GetDefaultIPRemotePort(string protocol)
        {
            int nRet = 0;
            if (protocol == "HTTP")
            {
                nRet = 8008;
            }
            if (protocol == "RTSP")
            {
                nRet = 554;
            }
            return nRet;
        }
        /// <summary>
        /// Returns true, unlike the base class, marking this model as accepting property
        /// adjustments.
        /// </summary>
        public override bool CanAdjustCameraProperties()
        {
            return true;
        }
        public void OnTVSystemValueChange(HttpJobQueue jobQueue, int l_iSelTVSystem, string httpKey)
        {

        }
        /// <summary>
        /// Both keys are inserted verbatim. For example, "1" and "2" give
        /// "aemode=auto&amp;aeautoshutterspeed=1&amp;maxshuttergain=2".
        /// </summary>
        public void SetFullAutoModeParameters(HttpJobQueue jobQueue, string httpShutterKey, string httpGainKey)
        {
            jobQueue.EnqueueString("/cgi-bin/camctrl.cgi?aemode=auto&aeautoshutterspeed=" + httpShutterKey + "&maxshuttergain=" + httpGainKey);
        }
        /// <summary>
        /// Manual mode sets shutter and gain in one request, so both keys must be supplied
        /// together.
        /// </summary>
        public void SetManualModeParameters(HttpJobQueue jobQueue, string httpShutterKey, string httpGainKey)
        {
            jobQueue.EnqueueString("/cgi-bin/camctrl.cgi?aemode=manual&shutter_num=" + httpShutterKey + "&gain_num=" + httpGainKey);
        }
        /// <summary>
        /// Sends "0" or "1" from the backlight Off/On list as backlight_num.
        /// </summary>
        public override void OnBacklightValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo, HttpJobQueue jobQueue)
        {
            jobQueue.EnqueueString("/cgi-bin/camctrl.cgi?backlight_num=" + newVal.ToString());
        }
        public override void OnIrValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo, HttpJobQueue jobQueue)
        {
            jobQueue.EnqueueString("/cgi-bin/ir.cgi?ir_choice=" + newVal.ToString());
        }
        public override void OnWDRValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo, HttpJobQueue jobQueue)
        {
            jobQueue.EnqueueString("/cgi-bin/set_wdr.cgi?wdr_choice=" + newVal.ToString());
        }
        /// <summary>
        /// The restart request joins the same queue, so requests queued earlier are sent before it.
        /// </summary>
        public void RebootCamera(HttpJobQueue jobQueue)
        {
            jobQueue.EnqueueString("/cgi-bin/admin/restart.cgi");
        }
    }
}
