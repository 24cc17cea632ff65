/*
 * Keeps a shared table of per-camera-model option workers and defines the default behaviour that
 * model-specific subclasses override. InitCamOptionsControlWorkers must run before CAM_OPT_WRKS is
 * read. It sizes the table from the number of CameraModelType values, creates the base worker and
 * three subclasses, and stores each one in the slot given by the model it reports. The virtual
 * methods describe a model's selectable option values, custom UI and default network endpoints,
 * and react to option changes through an HttpJobQueue. The base versions return neutral results
 * and do nothing.
 */
using System;

namespace ElnoNo
{
    public class CamOptionsControlWorker
    {
        /// <summary>
        /// Stays null until InitCamOptionsControlWorkers runs. After that, the slot index is
        /// (int)GetModelType(), and any model that no registered worker reports keeps a null slot.
        /// </summary>
        public static CamOptionsControlWorker[] CAM_OPT_WRKS = null;
        public static void InitCamOptionsControlWorkers()
        {
            // The null check makes every later call a no-op, so the table is built once and
            // existing workers are never replaced.
            if (CAM_OPT_WRKS == null)
            {
                int nLenMdl = Enum.GetValues(typeof(CameraModelType)).Length;
                CAM_OPT_WRKS = new CamOptionsControlWorker[nLenMdl];
                CamOptionsControlWorker newCamOptWrk = null;

                // The base worker reports OTHER and fills that slot. If two workers report the
                // same model, the one registered later overwrites the earlier one.
                newCamOptWrk = new CamOptionsControlWorker();
                if (newCamOptWrk != null)
                {
                    // Skips any worker whose model value falls outside the array sized from the
                    // enum count, so storing it cannot throw.
                    if ((int)newCamOptWrk.GetModelType() < nLenMdl)
                    {
                        CAM_OPT_WRKS[(int)newCamOptWrk.GetModelType()] = newCamOptWrk;
                    }
                }

                newCamOptWrk = new CamOptionsControlWorker_SANYO_HD4600P();
                if (newCamOptWrk != null)
                {
                    if ((int)newCamOptWrk.GetModelType() < nLenMdl)
                    {
                        CAM_OPT_WRKS[(int)newCamOptWrk.GetModelType()] = newCamOptWrk;
                    }
                }
                
                newCamOptWrk = new CamOptionsControlWorker_EVIDENCE_M1();
                if (newCamOptWrk != null)
                {
                    if ((int)newCamOptWrk.GetModelType() < nLenMdl)
                    {
                        CAM_OPT_WRKS[(int)newCamOptWrk.GetModelType()] = newCamOptWrk;
                    }
                }
                
                newCamOptWrk = new CamOptionsControlWorker_EVIDENCE_M3();
                if (newCamOptWrk != null)
                {
                    if ((int)newCamOptWrk.GetModelType() < nLenMdl)
                    {
                        CAM_OPT_WRKS[(int)newCamOptWrk.GetModelType()] = newCamOptWrk;
                    }
                }                
            }
        }
        /// <summary>
        /// Subclasses override this, and the returned value decides which table slot the instance
        /// occupies.
        /// </summary>
        public virtual CameraModelType GetModelType()
        {
            return CameraModelType.OTHER;
        }
        public override string ToString()
        {
            return "Other";
        }
        /// <summary>
        /// The base version offers no values: it returns null, an empty display array, index 0 and
        /// TwoButtons.
        /// </summary>
        public virtual object[] GetOptionValues(CameraModelType camModel, CameraControlOptions option, out object[] displayValues, out int defaultValIndex, out CamOpCtrlType ctrlType)
        {
            defaultValIndex = 0;
            displayValues = new object[0];
            ctrlType = CamOpCtrlType.TwoButtons;
            return null;
        }
        /// <summary>
        /// A null result means the model supplies no custom options control.
        /// </summary>
        public virtual CamOptionsCustomUIControl GetCustomUIControl()
        {
            return null;
        }
        public virtual bool CanAdjustCameraProperties()
        {
            return false;
        }
        /// <summary>
        /// Matching is exact and case-sensitive. "HTTP" gives 80, "RTSP" gives 554, and anything
        /// else, including "http", gives 0.
        /// </summary>
        public virtual int GetDefaultIPRemotePort(string protocol)
        {
            int nRet = 0;
            if (protocol == "HTTP")
            {
                nRet = 80;
            }
            if (protocol == "RTSP")
            {
                nRet = 554;
            }
            return nRet;
        }
        /// <summary>
        /// Uses the same exact, case-sensitive protocol matching as GetDefaultIPRemotePort;
        /// subclasses override it to give a protocol-specific path.
        /// </summary>
        public virtual string GetDefaultIPRemotePath(string protocol)
        {
            string sRet = "";
            if (protocol == "HTTP")
            {
                sRet = "";
            }
            if (protocol == "RTSP")
            {
                sRet = "";
            }
            return sRet;
        }
        /// <summary>
        /// All change handlers in the base class are empty, so a model that does not override one
        /// ignores that option's changes.
        /// </summary>
        public virtual void OnShutterValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo, HttpJobQueue jobQueue)
        {
        }
        public virtual void OnBrightnessValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo, HttpJobQueue jobQueue)
        {
        }
        public virtual void OnSharpnessValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo, HttpJobQueue jobQueue)
        {
        }
        public virtual void OnContrastValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo, HttpJobQueue jobQueue)
        {
        }
        public virtual void OnIrisValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo, HttpJobQueue jobQueue)
        {
        }
        public virtual void OnFocusValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo, HttpJobQueue jobQueue)
        {
        }
        public virtual void OnAutoFocusValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo, HttpJobQueue jobQueue)
        {
        }
        public virtual void OnZoomValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo, HttpJobQueue jobQueue)
        {
        }
        public virtual void OnGainValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo, HttpJobQueue jobQueue)
        {
        }
        public virtual void OnIrValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo, HttpJobQueue jobQueue)
        {
        }
        public virtual void OnBacklightValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo, HttpJobQueue jobQueue)
        {
        }
        public virtual void OnWDRValueChanged(CamOpCtrl ctrl, int newIndex, object newVal, object newDisplayVal, int bottonNo, HttpJobQueue jobQueue)
        {
        }
    }
}
