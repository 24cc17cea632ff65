/*
 * A side panel that shows one row of camera option controls for the selected Day or Night preset
 * and passes changes made there on to the camera over HTTP. SetCamProperties stores the camera
 * properties, picks the worker for the camera model, empties the job queue, starts a sender thread
 * and then selects the preset, which rebuilds the rows through InitPresetValues. Each row's
 * ValueChanged handler stores the new index in the selected preset, saves the configuration, and
 * hands the change together with jobQueue to the worker. ThreadProc takes strings off jobQueue on
 * its own thread and sends each one as a GET to the camera host. jobQueue is therefore shared
 * between the UI thread and the sender thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;
using ObnoRel;
using System.Net;

namespace ElnoNo
{
    public class CamOptionsControl : UserControl
    {
        /// <summary>
        /// Left strip holding the collapse button; btnHideShow_Click uses its width as the
        /// collapsed width of the parent.
        /// </summary>
        Panel panelShowHide;
        Button btnHideShow;
        Panel panelTopSpacer;
        /// <summary>
        /// Scrolling container whose content InitPresetValues disposes and rebuilds on every camera
        /// or preset change.
        /// </summary>
        Panel panelControls;
        /// <summary>
        /// Its items are Day and Night, and the selected index is written straight into
        /// SelCamPreset.
        /// </summary>
        ComboBox cmbPreset;
        /// <summary>
        /// Null until SetCamProperties runs. GetPreset, ThreadProc and the preset combo handler
        /// dereference it, so SetCamProperties has to come first.
        /// </summary>
        CamProperties mCamProp = null;
        /// <summary>
        /// The one sender thread allowed to keep running. ThreadProc leaves its loop as soon as
        /// this field refers to another thread.
        /// </summary>
        System.Threading.Thread thread = null;
        /// <summary>
        /// Strings waiting to be sent. The worker and the custom UI control get this queue from the
        /// UI thread, and ThreadProc drains it.
        /// </summary>
        HttpJobQueue jobQueue = new HttpJobQueue();
        /// <summary>
        /// Kept as a field, unlike the other rows. It starts with no selection instead of a value
        /// from the preset.
        /// </summary>
        CamOpCtrl focusControl;
        /// <summary>
        /// Chosen from CAM_OPT_WRKS by model type. If the model type is out of range, the previous
        /// worker (or null) stays in place.
        /// </summary>
        CamOptionsControlWorker mOptCtrlWorker = null;

        /// <summary>
        /// Builds only the layout. No sender thread runs until SetCamProperties starts one.
        /// </summary>
        public CamOptionsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Background consumer of jobQueue. Each job is sent as an HTTP GET to the camera and the
        /// response body is ignored. It runs until the main form starts closing or the next
        /// SetCamProperties starts another.
        /// </summary>
        public void ThreadProc(Object state)
        {
            // state is the control that SetCamProperties passes in, so camOptCtrl.thread is the
            // field the loop condition compares with the current thread.
            CamOptionsControl camOptCtrl = (CamOptionsControl)state;
            // A single client is reused for every job of this thread, so an Authorization header
            // set during a 401 retry stays on all later requests.
            WebClient client = new WebClient();
            client.UseDefaultCredentials = true;
            // The user name and password are read once, at thread start. Changed credentials reach
            // this credential object only through a new thread from SetCamProperties.
            client.Credentials = new NetworkCredential(mCamProp.IPCamUser, mCamProp.IPCamPassword);

            // Stays empty if the address cannot be parsed, and then the loop condition ends the
            // thread at once without sending anything.
            string host = "";
            try
            {
                // Only the host part of the setting is kept. For example, cam:8080/live yields
                // cam, so the port and path are not carried into the job URLs.
                Uri uri = new Uri("http://" + mCamProp.IPCamIPAddress);
                host = uri.Host;
            }
            catch (Exception)
            {
                
            }
            // Log-once flag for the whole life of this thread. After the first logged failure it
            // is never reset, so later failures are not logged.
            bool isLogState = false;
            // A thread started by an earlier SetCamProperties stops, so jobs go to the camera as
            // it is set now.
            while (!Form1.mainForm.bClosingStarted && host.Length > 0 && camOptCtrl.thread == System.Threading.Thread.CurrentThread)
            {
                // This unlocked check avoids taking the lock while the queue is empty. The check
                // is repeated under the lock because SetCamProperties can empty the queue in
                // between.
                if (jobQueue.Count > 0)
                {
                    string job = "";
                    lock (jobQueue)
                    {
                        if (jobQueue.Count > 0)
                        {
                            job = jobQueue.Dequeue();
                        }
                    }

                    // An empty job means nothing was dequeued. An empty string that was queued is
                    // skipped in the same way.
                    if (job.Length > 0)
                    {
                        string url = "http://" + host + job;

                        try
                        {
                            // The response body is discarded; only whether the request fails
                            // matters here.
                            client.DownloadString(url);
                        }
                        catch (WebException we) when (we.Response is HttpWebResponse && ((HttpWebResponse)we.Response).StatusCode == HttpStatusCode.Unauthorized)
                        {
                            // The exception filter has already ensured an HttpWebResponse with
                            // status 401 at this point.
                            if (we.Response != null && we.Response is HttpWebResponse)
                            {
                                HttpStatusCode statuscode = ((HttpWebResponse)we.Response).StatusCode;
                                // Only a 401 comes here and is retried. Any other failure
                                // leaves the job unsent and is logged below.
                                if (statuscode == HttpStatusCode.Unauthorized)
                                {
                                    try
                                    {
                                        if (isLogState == false)
                                        {
                                            if (camOptCtrl.mCamProp != null)
                                            {
                                                if (camOptCtrl.mCamProp.CamControl != null)
                                                {
                                                    // On the first failure only, logs the message
                                                    // together with the response headers and the full
                                                    // URL.
                                                    camOptCtrl.mCamProp.CamControl.Log(we.Message, "{" + we.Response.Headers.ToString() +"}http://"+ host+job, false);
                                                }
                                            }
                                            isLogState = true;
                                        }
                                        // Builds an explicit Basic header from the current
                                        // user:password as ASCII Base64. For example, user a with
                                        // password b gives "Basic YTpi".
                                        client.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(mCamProp.IPCamUser + ":" + mCamProp.IPCamPassword));
                                        // The job is retried only once. If the retry fails, the
                                        // exception goes to the handler below and the job is
                                        // dropped.
                                        client.DownloadString(url);
                                    }
                                    catch (Exception be)
                                    {
                                        if (isLogState == false)
                                        {
                                            if (camOptCtrl.mCamProp != null)
                                            {
                                                if (camOptCtrl.mCamProp.CamControl != null)
                                                {
                                                    camOptCtrl.mCamProp.CamControl.Log(be.Message, url, false);
                                                }
                                            }
                                            isLogState = true;
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Other failures, also a WebException without a 401 (no answer,
                            // time-out, another HTTP error), follow the same log-once rule.
                            if (isLogState == false)
                            {
                                if (camOptCtrl.mCamProp != null)
                                {
                                    if (camOptCtrl.mCamProp.CamControl != null)
                                    {
                                        camOptCtrl.mCamProp.CamControl.Log(e.Message, "http://" + host + job, false);
                                    }
                                }
                                isLogState = true;
                            }
                        }
                    }
                }
                else
                {
                    // Idle poll. The loop condition is checked again after each 10 ms sleep, so an
                    // idle thread ends within about one sleep once the form closes or the thread
                    // is replaced.
                    System.Threading.Thread.Sleep(10);
                }
            }
        }

        /// <summary>
        /// The order matters. mCamProp and the worker must be set before the rebuild, because
        /// InitPresetValues and GetPreset read both. The queue is cleared so that jobs meant for
        /// the previous camera are not sent. The new thread is stored in the field before it
        /// starts, so any older thread sees the mismatch and exits.
        /// </summary>
        public void SetCamProperties(CamProperties camProp)
        {
            this.mCamProp = camProp;
            CameraModelType modelType = camProp.CameraModelType;
            // The model type is used as an index into CAM_OPT_WRKS, so values outside the array
            // leave the worker unchanged.
            if ((int)modelType >= 0 && (int)modelType < CamOptionsControlWorker.CAM_OPT_WRKS.Length)
            {
                this.mOptCtrlWorker = CamOptionsControlWorker.CAM_OPT_WRKS[(int)modelType];
            }            
            
            this.jobQueue.Clear();
            this.thread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(this.ThreadProc));

            // Passes this control as state; ThreadProc compares its thread field on every pass.
            this.thread.Start(this);

            // This fires cmbPreset_SelectedIndexChanged_1 only if the index actually changes. A
            // value other than -1 or a valid item index makes ComboBox throw
            // ArgumentOutOfRangeException.
            this.cmbPreset.SelectedIndex = camProp.SelCamPreset;
            // Rebuilds even when the index was unchanged and no event fired. When the index did
            // change, the rows are built twice.
            this.InitPresetValues(camProp);
        }

        /// <summary>
        /// Builds the rows in a fixed order: shutter, brightness, sharpness, contrast, iris, focus,
        /// autofocus, zoom, gain, IR, backlight, WDR, then an optional custom panel. The worker
        /// returns null values for an option the model lacks, and that row is skipped. A preset
        /// value of -1 marks an unset option and is replaced by the worker's default index.
        /// </summary>
        private void InitPresetValues(CamProperties camProp)
        {
            // The controls of the last build are not used again.
            Control[] oldControls = new Control[this.panelControls.Controls.Count];
            // Copied into an array so the old rows can be disposed after Clear. Clear only
            // detaches them, so without Dispose their handles and handler subscriptions would stay
            // alive.
            this.panelControls.Controls.CopyTo(oldControls, 0);
            this.panelControls.Controls.Clear();
            foreach (Control oldControl in oldControls)
            {
                oldControl.Dispose();
            }
            object[] options;            
            object[] optionTexts;

            int defaultSelectedIndex;
            CamOpCtrlType retCamOpCtrlType;
            // Captions come from the Language resources for the current culture. A missing key
            // gives null, which leaves a caption of just ": ".
            ResourceManager rm = new ResourceManager("ElnoNo.Language", this.GetType().Assembly);
            CultureInfo ci = System.Windows.Forms.Application.CurrentCulture;

            CamOptionsPreset camOptPreset = this.GetPreset();
            // With no preset (SelCamPreset out of range) or no worker, the panel is left empty
            // after the clear.
            if (camOptPreset != null)
            {
                if (mOptCtrlWorker != null)
                {
                    // defaultSelectedIndex fills unset preset values, and optionTexts and
                    // retCamOpCtrlType are passed on unchanged to SetInfo.
                    options = mOptCtrlWorker.GetOptionValues(camProp.CameraModelType, CameraControlOptions.SHUTTER, out optionTexts, out defaultSelectedIndex, out retCamOpCtrlType);
                    if (options != null)
                    {
                        CamOpCtrl shutterControl;
                        shutterControl = new CamOpCtrl();
                        shutterControl.CaptionText = rm.GetString("txtShutter", ci) + ": ";

                        // -1 means unset. For example, with ShutterValue -1 and a default of 3,
                        // the preset becomes 3 and the row shows index 3; the preset keeps that
                        // value for the next config save.
                        if (camOptPreset.ShutterValue == -1)
                        {
                            camOptPreset.ShutterValue = defaultSelectedIndex;
                        }
                        // The shutter row gets no button images, unlike the rows after it.
                        shutterControl.SetInfo(null, null, options, optionTexts, retCamOpCtrlType);
                        shutterControl.CurrentValueIndex = camOptPreset.ShutterValue;
                        shutterControl.ValueChanged += new ValueChangedHandler(shutterControl_ValueChanged);

                        this.panelControls.Controls.Add(shutterControl);
                        shutterControl.FireCurrentState(1);
                    }
                   
                    options = mOptCtrlWorker.GetOptionValues(camProp.CameraModelType, CameraControlOptions.BRIGHTNESS, out optionTexts, out defaultSelectedIndex, out retCamOpCtrlType);
                    if (options != null)
                    {
                        CamOpCtrl brightnessControl;
                        brightnessControl = new CamOpCtrl();
                        brightnessControl.CaptionText = rm.GetString("txtBrightness", ci) + ": ";

                        if (camOptPreset.BrightnessValue == -1)
                        {
                            camOptPreset.BrightnessValue = defaultSelectedIndex;
                        }
                        // Uses the minus and plus images, as the sharpness, contrast and iris rows
                        // do.
                        brightnessControl.SetInfo(ElnoNo.Properties.Resources.minus, ElnoNo.Properties.Resources.plus, options, optionTexts, retCamOpCtrlType);
                        brightnessControl.CurrentValueIndex = camOptPreset.BrightnessValue;
                        brightnessControl.ValueChanged += new ValueChangedHandler(brightnessControl_ValueChanged);
                        this.panelControls.Controls.Add(brightnessControl);
                        brightnessControl.FireCurrentState(1);
                    }

                    options = mOptCtrlWorker.GetOptionValues(camProp.CameraModelType, CameraControlOptions.SHARPNESS, out optionTexts, out defaultSelectedIndex, out retCamOpCtrlType);
                    if (options != null)
                    {
                        CamOpCtrl sharpnessControl;
                        sharpnessControl = new CamOpCtrl();
                        sharpnessControl.CaptionText = rm.GetString("txtSharpness", ci) + ": ";

                        if (camOptPreset.SharpnessValue == -1)
                        {
                            camOptPreset.SharpnessValue = defaultSelectedIndex;
                        }
                        sharpnessControl.SetInfo(ElnoNo.Properties.Resources.minus, ElnoNo.Properties.Resources.plus, options, optionTexts, retCamOpCtrlType);
                        sharpnessControl.CurrentValueIndex = camOptPreset.SharpnessValue;
                        sharpnessControl.ValueChanged += new ValueChangedHandler(sharpnessControl_ValueChanged);
                        this.panelControls.Controls.Add(sharpnessControl);
                        sharpnessControl.FireCurrentState(1);
                    }

                    options = mOptCtrlWorker.GetOptionValues(camProp.CameraModelType, CameraControlOptions.CONTRAST, out optionTexts, out defaultSelectedIndex, out retCamOpCtrlType);
                    if (options != null)
                    {
                        CamOpCtrl contrastControl;
                        contrastControl = new CamOpCtrl();
                        contrastControl.CaptionText = rm.GetString("txtContrast", ci) + ": ";

                        if (camOptPreset.ContrastValue == -1)
                        {
                            camOptPreset.ContrastValue = defaultSelectedIndex;
                        }
                        contrastControl.SetInfo(ElnoNo.Properties.Resources.minus, ElnoNo.Properties.Resources.plus, options, optionTexts, retCamOpCtrlType);
                        contrastControl.CurrentValueIndex = camOptPreset.ContrastValue;
                        contrastControl.ValueChanged += new ValueChangedHandler(contrastControl_ValueChanged);
                        this.panelControls.Controls.Add(contrastControl);
                        contrastControl.FireCurrentState(1);
                    }
                    options = mOptCtrlWorker.GetOptionValues(camProp.CameraModelType, CameraControlOptions.IRIS, out optionTexts, out defaultSelectedIndex, out retCamOpCtrlType);
                    if (options != null)
                    {
                        CamOpCtrl irisControl;
                        irisControl = new CamOpCtrl();
                        // The iris row calls SetInfo before setting its caption and index.
                        irisControl.SetInfo(ElnoNo.Properties.Resources.minus, ElnoNo.Properties.Resources.plus, options, optionTexts, retCamOpCtrlType);

                        irisControl.CaptionText = rm.GetString("txtIris", ci) + ": ";
                        if (camOptPreset.IrisValue == -1)
                        {
                            camOptPreset.IrisValue = defaultSelectedIndex;
                        }
                        irisControl.CurrentValueIndex = camOptPreset.IrisValue;
                        irisControl.ValueChanged += new ValueChangedHandler(irisControl_ValueChanged);
                        this.panelControls.Controls.Add(irisControl);
                        irisControl.FireCurrentState(1);
                    }
                    options = mOptCtrlWorker.GetOptionValues(camProp.CameraModelType, CameraControlOptions.FOCUS, out optionTexts, out defaultSelectedIndex, out retCamOpCtrlType);
                    if (options != null)
                    {
                        // The preset's FocusValue is not read here, so the focus row always starts
                        // at index -1. The focus handler still writes FocusValue.
                        focusControl = new CamOpCtrl();
                        focusControl.CaptionText = rm.GetString("txtFocus", ci) + ": ";
                        focusControl.CurrentValueIndex = -1;
                        focusControl.SetInfo(ElnoNo.Properties.Resources.minus, ElnoNo.Properties.Resources.plus, options, optionTexts, retCamOpCtrlType);
                        focusControl.ValueChanged += new ValueChangedHandler(focusControl_ValueChanged);
                        this.panelControls.Controls.Add(focusControl);
                        focusControl.FireCurrentState(1);
                    }

                    options = mOptCtrlWorker.GetOptionValues(camProp.CameraModelType, CameraControlOptions.AUTOFOCUS, out optionTexts, out defaultSelectedIndex, out retCamOpCtrlType);
                    if (options != null)
                    {
                        CamOpCtrl autoFocusControl;
                        autoFocusControl = new CamOpCtrl();
                        // The autofocus row uses the auto_focus and auto_focus_on images for its
                        // two states.
                        autoFocusControl.SetInfo(ElnoNo.Properties.Resources.auto_focus, ElnoNo.Properties.Resources.auto_focus_on, options, optionTexts, retCamOpCtrlType);

                        autoFocusControl.CaptionText = rm.GetString("txtAutoFocus", ci) + ": ";
                        if (camOptPreset.AutoFocusValue == -1)
                        {
                            camOptPreset.AutoFocusValue = defaultSelectedIndex;
                        }
                        autoFocusControl.CurrentValueIndex = camOptPreset.AutoFocusValue;
                        autoFocusControl.ValueChanged += new ValueChangedHandler(autoFocusControl_ValueChanged);
                        this.panelControls.Controls.Add(autoFocusControl);
                        autoFocusControl.FireCurrentState(1);
                    }

                    options = mOptCtrlWorker.GetOptionValues(camProp.CameraModelType, CameraControlOptions.ZOOM, out optionTexts, out defaultSelectedIndex, out retCamOpCtrlType);
                    if (options != null)
                    {
                        CamOpCtrl zoomControl;
                        zoomControl = new CamOpCtrl();
                        zoomControl.CaptionText = rm.GetString("txtZoom", ci) + ": ";

                        if (camOptPreset.ZoomValue == -1)
                        {
                            camOptPreset.ZoomValue = defaultSelectedIndex;
                        }
                        zoomControl.CurrentValueIndex = camOptPreset.ZoomValue;
                        zoomControl.SetInfo(ElnoNo.Properties.Resources.zoom_out, ElnoNo.Properties.Resources.zoom_in, options, optionTexts, retCamOpCtrlType);
                        zoomControl.ValueChanged += new ValueChangedHandler(zoomControl_ValueChanged);
                        this.panelControls.Controls.Add(zoomControl);
                        zoomControl.FireCurrentState(1);
                    }

                    options = mOptCtrlWorker.GetOptionValues(camProp.CameraModelType, CameraControlOptions.GAIN, out optionTexts, out defaultSelectedIndex, out retCamOpCtrlType);
                    if (options != null)
                    {
                        CamOpCtrl gainControl;
                        gainControl = new CamOpCtrl();
                        gainControl.CaptionText = rm.GetString("txtGain", ci) + ": ";
                        if (camOptPreset.GainValue == -1)
                        {
                            camOptPreset.GainValue = defaultSelectedIndex;
                        }
                        // The gain, IR, backlight and WDR rows reuse the zoom_out and zoom_in
                        // images.
                        gainControl.SetInfo(ElnoNo.Properties.Resources.zoom_out, ElnoNo.Properties.Resources.zoom_in, options, optionTexts, retCamOpCtrlType);
                        gainControl.CurrentValueIndex = camOptPreset.GainValue;
                        gainControl.ValueChanged += new ValueChangedHandler(gainControl_ValueChanged);
                        this.panelControls.Controls.Add(gainControl);
                        gainControl.FireCurrentState(1);
                    }

                    
                    options = mOptCtrlWorker.GetOptionValues(camProp.CameraModelType, CameraControlOptions.IR, out optionTexts, out defaultSelectedIndex, out retCamOpCtrlType);
                    if (options != null)
                    {
                        CamOpCtrl irControl;
                        irControl = new CamOpCtrl();
                        irControl.CaptionText = rm.GetString("txtIR", ci) + ": ";
                        if (camOptPreset.IrValue == -1)
                        {
                            camOptPreset.IrValue = defaultSelectedIndex;
                        }
                        irControl.SetInfo(ElnoNo.Properties.Resources.zoom_out, ElnoNo.Properties.Resources.zoom_in, options, optionTexts, retCamOpCtrlType);
                        irControl.CurrentValueIndex = camOptPreset.IrValue;
                        irControl.ValueChanged += new ValueChangedHandler(irControl_ValueChanged);
                        this.panelControls.Controls.Add(irControl);
                        irControl.FireCurrentState(1);
                    }

                    
                    options = mOptCtrlWorker.GetOptionValues(camProp.CameraModelType, CameraControlOptions.BACKLIGHT, out optionTexts, out defaultSelectedIndex, out retCamOpCtrlType);
                    if (options != null)
                    {
                        CamOpCtrl backlightControl;
                        backlightControl = new CamOpCtrl();
                        backlightControl.CaptionText = rm.GetString("txtBacklight", ci) + ": ";
                        if (camOptPreset.BacklightValue == -1)
                        {
                            camOptPreset.BacklightValue = defaultSelectedIndex;
                        }
                        backlightControl.SetInfo(ElnoNo.Properties.Resources.zoom_out, ElnoNo.Properties.Resources.zoom_in, options, optionTexts, retCamOpCtrlType);
                        backlightControl.CurrentValueIndex = camOptPreset.BacklightValue;
                        backlightControl.ValueChanged += new ValueChangedHandler(backlightControl_ValueChanged);
                        this.panelControls.Controls.Add(backlightControl);
                        backlightControl.FireCurrentState(1);
                    }

                    options = mOptCtrlWorker.GetOptionValues(camProp.CameraModelType, CameraControlOptions.WDR, out optionTexts, out defaultSelectedIndex, out retCamOpCtrlType);
                    if (options != null)
                    {
                        CamOpCtrl wdrControl;
                        wdrControl = new CamOpCtrl();
                        wdrControl.CaptionText = rm.GetString("txtWDR", ci) + ": ";

                        if (camOptPreset.WDRValue == -1)
                        {
                            camOptPreset.WDRValue = defaultSelectedIndex;
                        }
                        wdrControl.SetInfo(ElnoNo.Properties.Resources.zoom_out, ElnoNo.Properties.Resources.zoom_in, options, optionTexts, retCamOpCtrlType);
                        wdrControl.CurrentValueIndex = camOptPreset.WDRValue;
                        wdrControl.ValueChanged += new ValueChangedHandler(wdrControl_ValueChanged);
                        this.panelControls.Controls.Add(wdrControl);
                        wdrControl.FireCurrentState(1);
                    }

                    // Gets the same jobQueue and the preset's custom parameter list, and is told
                    // to push its parameters at once on every rebuild. Docking it to the top
                    // places it at the top of the panel.
                    CamOptionsCustomUIControl customUIControl = this.mOptCtrlWorker.GetCustomUIControl();
                    if (customUIControl != null)
                    {
                        customUIControl.SetHttpJobQueue(this.jobQueue);
                        customUIControl.SetCustomParametersList(camOptPreset.CustomParametersList);
                        customUIControl.PushParametersToCameraNow();
                        customUIControl.Dock = DockStyle.Top;
                        this.panelControls.Controls.Add(customUIControl);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the selected preset, or null when SelCamPreset is outside CamPresets (for
        /// example -1, or a value equal to the length). It needs mCamProp to be set.
        /// </summary>
        CamOptionsPreset GetPreset()
        {
            CamOptionsPreset camOptPreset = null;
            if (mCamProp.SelCamPreset >= 0 && mCamProp.SelCamPreset < mCamProp.CamPresets.Length)
            {
                camOptPreset = mCamProp.CamPresets[mCamProp.SelCamPreset];
            }
            return camOptPreset;
        }

        /// <summary>
        /// Every row handler follows the same pattern: store the index in the preset if one exists,
        /// save the whole configuration even when no preset exists, and then let the worker act on
        /// the change with the shared jobQueue.
        /// </summary>
        private void shutterControl_ValueChanged(CamOpCtrl ctrl, int newIndex, Object newVal, Object newDisplayVal, int bottonNo)
        {
            if (this.GetPreset() != null) {
                this.GetPreset().ShutterValue = newIndex;
            }
            Form1.config.Save(true);


            if (this.mOptCtrlWorker != null)
            {
                this.mOptCtrlWorker.OnShutterValueChanged(ctrl, newIndex, newVal, newDisplayVal, bottonNo, this.jobQueue);
            }
        }

        /// <summary>
        /// Same pattern as the other row handlers, writing SharpnessValue.
        /// </summary>
        private void sharpnessControl_ValueChanged(CamOpCtrl ctrl, int newIndex, Object newVal, Object newDisplayVal, int bottonNo)
        {
            if (this.GetPreset() != null)
            {
                this.GetPreset().SharpnessValue = newIndex;
            }
            Form1.config.Save(true);


            if (this.mOptCtrlWorker != null)
            {
                this.mOptCtrlWorker.OnSharpnessValueChanged(ctrl, newIndex, newVal, newDisplayVal, bottonNo, this.jobQueue);
            }
        }

        /// <summary>
        /// Same pattern as the other row handlers, writing BrightnessValue.
        /// </summary>
        private void brightnessControl_ValueChanged(CamOpCtrl ctrl, int newIndex, Object newVal, Object newDisplayVal, int bottonNo)
        {
            if (this.GetPreset() != null)
            {
                this.GetPreset().BrightnessValue = newIndex;
            }
            Form1.config.Save(true);


            if (this.mOptCtrlWorker != null)
            {
                this.mOptCtrlWorker.OnBrightnessValueChanged(ctrl, newIndex, newVal, newDisplayVal, bottonNo, this.jobQueue);
            }
        }

        /// <summary>
        /// Same pattern as the other row handlers, writing ContrastValue.
        /// </summary>
        private void contrastControl_ValueChanged(CamOpCtrl ctrl, int newIndex, Object newVal, Object newDisplayVal, int bottonNo)
        {
            if (this.GetPreset() != null)
            {
                this.GetPreset().ContrastValue = newIndex;
            }
            Form1.config.Save(true);


            if (this.mOptCtrlWorker != null)
            {
                 this.mOptCtrlWorker.OnContrastValueChanged(ctrl, newIndex, newVal, newDisplayVal, bottonNo, this.jobQueue);
            }
        }

        /// <summary>
        /// Same pattern as the other row handlers, writing IrisValue.
        /// </summary>
        private void irisControl_ValueChanged(CamOpCtrl ctrl, int newIndex, Object newVal, Object newDisplayVal, int bottonNo)
        {
            if (this.GetPreset() != null)
            {
                this.GetPreset().IrisValue = newIndex;
            }
            Form1.config.Save(true);


            if (this.mOptCtrlWorker != null)
            {
                this.mOptCtrlWorker.OnIrisValueChanged(ctrl, newIndex, newVal, newDisplayVal, bottonNo, this.jobQueue);
            }
        }

        /// <summary>
        /// Writes FocusValue even though the focus row is never set back from it on rebuild.
        /// </summary>
        private void focusControl_ValueChanged(CamOpCtrl ctrl, int newIndex, Object newVal, Object newDisplayVal, int bottonNo)
        {
            if (this.GetPreset() != null)
            {
                this.GetPreset().FocusValue = newIndex;
            }
            Form1.config.Save(true);


            if (this.mOptCtrlWorker != null)
            {
                this.mOptCtrlWorker.OnFocusValueChanged(ctrl, newIndex, newVal, newDisplayVal, bottonNo, this.jobQueue);
            }
        }

        /// <summary>
        /// Same pattern as the other row handlers, writing AutoFocusValue.
        /// </summary>
        private void autoFocusControl_ValueChanged(CamOpCtrl ctrl, int newIndex, Object newVal, Object newDisplayVal, int bottonNo)
        {
            if (this.GetPreset() != null)
            {
                this.GetPreset().AutoFocusValue = newIndex;
            }
            Form1.config.Save(true);


            if (this.mOptCtrlWorker != null)
            {
                this.mOptCtrlWorker.OnAutoFocusValueChanged(ctrl, newIndex, newVal, newDisplayVal, bottonNo, this.jobQueue);
            }
        }

        /// <summary>
        /// Same pattern as the other row handlers, writing ZoomValue.
        /// </summary>
        private void zoomControl_ValueChanged(CamOpCtrl ctrl, int newIndex, Object newVal, Object newDisplayVal, int bottonNo)
        {
            if (this.GetPreset() != null)
            {
                this.GetPreset().ZoomValue = newIndex;
            }
            Form1.config.Save(true);


            if (this.mOptCtrlWorker != null)
            {
                this.mOptCtrlWorker.OnZoomValueChanged(ctrl, newIndex, newVal, newDisplayVal, bottonNo, this.jobQueue);
            }
        }

        /// <summary>
        /// Same pattern as the other row handlers, writing GainValue.
        /// </summary>
        private void gainControl_ValueChanged(CamOpCtrl ctrl, int newIndex, Object newVal, Object newDisplayVal, int bottonNo)
        {
            if (this.GetPreset() != null)
            {
                this.GetPreset().GainValue = newIndex;
            }
            Form1.config.Save(true);


            if (this.mOptCtrlWorker != null)
            {
                this.mOptCtrlWorker.OnGainValueChanged(ctrl, newIndex, newVal, newDisplayVal, bottonNo, this.jobQueue);
            }
        }

        /// <summary>
        /// Same pattern as the other row handlers, writing IrValue.
        /// </summary>
        private void irControl_ValueChanged(CamOpCtrl ctrl, int newIndex, Object newVal, Object newDisplayVal, int bottonNo)
        {
            if (this.GetPreset() != null)
            {
                this.GetPreset().IrValue = newIndex;
            }
            Form1.config.Save(true);


            if (this.mOptCtrlWorker != null)
            {
                this.mOptCtrlWorker.OnIrValueChanged(ctrl, newIndex, newVal, newDisplayVal, bottonNo, this.jobQueue);
            }
        }

        /// <summary>
        /// Same pattern as the other row handlers, writing BacklightValue.
        /// </summary>
        private void backlightControl_ValueChanged(CamOpCtrl ctrl, int newIndex, Object newVal, Object newDisplayVal, int bottonNo)
        {
            if (this.GetPreset() != null)
            {
                this.GetPreset().BacklightValue = newIndex;
            }
            Form1.config.Save(true);


            if (this.mOptCtrlWorker != null)
            {
                this.mOptCtrlWorker.OnBacklightValueChanged(ctrl, newIndex, newVal, newDisplayVal, bottonNo, this.jobQueue);
            }
        }

        /// <summary>
        /// Same pattern as the other row handlers, writing WDRValue.
        /// </summary>
        private void wdrControl_ValueChanged(CamOpCtrl ctrl, int newIndex, Object newVal, Object newDisplayVal, int bottonNo)
        {
            if (this.GetPreset() != null)
            {
                this.GetPreset().WDRValue = newIndex;
            }
            Form1.config.Save(true);


            if (this.mOptCtrlWorker != null)
            {
                this.mOptCtrlWorker.OnWDRValueChanged(ctrl, newIndex, newVal, newDisplayVal, bottonNo, this.jobQueue);
            }
        }

        /// <summary>
        /// Toggles the parent's width between the strip alone and the strip plus the 117-pixel
        /// panels. With the designed 15-pixel strip, the width goes from 15 to 132, which is the
        /// control's designed width. Any width other than exactly the strip width counts as
        /// expanded and collapses. Parent must be non-null.
        /// </summary>
        private void btnHideShow_Click(object sender, EventArgs e)
        {
            if (this.Parent.Width == this.panelShowHide.Width)
            {
                this.Parent.Width = this.panelShowHide.Width + 117;
                this.btnHideShow.Text = ">";
            }
            else {
                this.Parent.Width = this.panelShowHide.Width;
                this.btnHideShow.Text = "<";
            }
        }

        /// <summary>
        /// Also fires for the SelectedIndex assignments in SetCamProperties, SwitchToNightMode and
        /// SwitchToDayMode, so every preset switch goes through this write and rebuild.
        /// </summary>
        private void cmbPreset_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            mCamProp.SelCamPreset = cmbPreset.SelectedIndex;
            this.InitPresetValues(mCamProp);
        }

        /// <summary>
        /// Selects the night preset through the combo, so the switch happens in the
        /// SelectedIndexChanged handler. Nothing happens if that preset is already selected. As a
        /// control property, the combo must be set on the UI thread.
        /// </summary>
        internal void SwitchToNightMode()
        {
            cmbPreset.SelectedIndex = CamProperties.CAMOPT_PRESET_NIGHT;
        }

        /// <summary>
        /// Mirrors SwitchToNightMode, selecting the day preset.
        /// </summary>
        internal void SwitchToDayMode()
        {
            cmbPreset.SelectedIndex = CamProperties.CAMOPT_PRESET_DAY;
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer container. It is null here, so Dispose only reaches the base call.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The base call also disposes the child controls, including the rows currently in
        /// panelControls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls are added fill first and the left strip last. Docking works in reverse order,
        /// so the strip takes the full height, the top panel with the preset combo sits beside it,
        /// and the scrolling row panel fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelShowHide = new System.Windows.Forms.Panel();
            this.btnHideShow = new System.Windows.Forms.Button();
            this.panelTopSpacer = new System.Windows.Forms.Panel();
            this.cmbPreset = new System.Windows.Forms.ComboBox();
            this.panelControls = new System.Windows.Forms.Panel();
            panelShowHide.SuspendLayout();
            panelTopSpacer.SuspendLayout();
            SuspendLayout();
            // 
            // panelShowHide
            // 
            this.panelShowHide.Controls.Add(this.btnHideShow);
            this.panelShowHide.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelShowHide.Location = new System.Drawing.Point(0, 0);
            this.panelShowHide.Name = "panelShowHide";
            this.panelShowHide.Size = new System.Drawing.Size(15, 466);
            this.panelShowHide.TabIndex = 5;
            // 
            // btnHideShow
            // 
            this.btnHideShow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnHideShow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnHideShow.FlatAppearance.BorderSize = 0;
            this.btnHideShow.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this.btnHideShow.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.btnHideShow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHideShow.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnHideShow.Location = new System.Drawing.Point(0, 0);
            this.btnHideShow.Margin = new System.Windows.Forms.Padding(0);
            this.btnHideShow.Name = "btnHideShow";
            this.btnHideShow.Size = new System.Drawing.Size(15, 466);
            this.btnHideShow.TabIndex = 0;
            this.btnHideShow.Text = ">";
            this.btnHideShow.UseVisualStyleBackColor = true;
            this.btnHideShow.Click += new System.EventHandler(this.btnHideShow_Click);
            // 
            // panelTopSpacer
            // 
            this.panelTopSpacer.Controls.Add(this.cmbPreset);
            this.panelTopSpacer.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTopSpacer.Location = new System.Drawing.Point(15, 0);
            this.panelTopSpacer.Name = "panelTopSpacer";
            this.panelTopSpacer.Size = new System.Drawing.Size(117, 32);
            this.panelTopSpacer.TabIndex = 6;
            // 
            // cmbPreset
            // 
            this.cmbPreset.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.cmbPreset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbPreset.FormattingEnabled = true;
            this.cmbPreset.Items.AddRange(new object[] {
            "Day",
            "Night"});
            this.cmbPreset.Location = new System.Drawing.Point(0, 5);
            this.cmbPreset.Name = "cmbPreset";
            this.cmbPreset.Size = new System.Drawing.Size(114, 21);
            this.cmbPreset.TabIndex = 9;
            this.cmbPreset.SelectedIndexChanged += new System.EventHandler(this.cmbPreset_SelectedIndexChanged_1);
            // 
            // panelControls
            // 
            this.panelControls.AutoScroll = true;
            this.panelControls.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelControls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControls.Location = new System.Drawing.Point(15, 32);
            this.panelControls.Name = "panelControls";
            this.panelControls.Size = new System.Drawing.Size(117, 434);
            this.panelControls.TabIndex = 7;
            // 
            // CamOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlDark;
            this.Controls.Add(this.panelControls);
            this.Controls.Add(this.panelTopSpacer);
            this.Controls.Add(this.panelShowHide);
            this.Name = "CamOptionsControl";
            this.Size = new System.Drawing.Size(132, 466);
            panelShowHide.ResumeLayout(false);
            panelTopSpacer.ResumeLayout(false);
            ResumeLayout(false);

        }

        #endregion
    }
}
