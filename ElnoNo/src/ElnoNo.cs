/*
 * Shared enumerations and delegate types for camera control: control kinds, option names, camera
 * models and run states, plus the callback signature used when a control's value changes.
 */
using System;


namespace ElnoNo
{
    public enum CamOpCtrlType
    {
        /// <summary>
        /// Starting at 0, the later kinds take the values 1, 2 and 3 by position.
        /// </summary>
        TwoButtons = 0,
        SingleButton,
        SingleButtonTwoState,
        Combobox
    }

    // If the camera options in this enumeration is modified, the Language.resx in the server project should be updated with new string entries!

    [Serializable()]
    [global::System.Reflection.ObfuscationAttribute(Feature = "renaming", Exclude = true)]
    public enum CameraControlOptions
    {
        SHUTTER = 0,
        BRIGHTNESS,
        SHARPNESS,
        CONTRAST,
        IRIS,
        FOCUS,
        AUTOFOCUS,
        ZOOM,
        GAIN,
        IR,
        BACKLIGHT,
        WDR
    }

    [Serializable()]
    [global::System.Reflection.ObfuscationAttribute(Feature = "renaming", Exclude = true)]
    public enum CameraModelType
    {
        OTHER = 0,
        SANYO_VCC_HD4600P = 1,
        EVIDENCE_APIXBOX_M1 = 2,
        EVIDENCE_APIXBOX_M3 = 3
    }

    public enum CameraStatus
    {
        Started = 0,
        Stopped = 1,
        Starting,
        Stopping
    }

    public delegate void NameChangedEventHandler(Object sender, EventArgs e);
    /// <summary>
    /// Matches the On...ValueChanged overrides of the camera workers, minus their HttpJobQueue
    /// argument.
    /// </summary>
    public delegate void ValueChangedHandler(CamOpCtrl ctrl, int newIndex, Object newVal, Object newDisplayVal, int bottonNo);
}
