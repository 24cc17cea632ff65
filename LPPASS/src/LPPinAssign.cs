/*
 * Holds one pin assignment's settings as plain mutable properties, which default to a disabled pin
 * 0 with an on signal of 1000 ms, and can take over every setting from another instance.
 */
namespace LPPASS
{
  public class LPPinAssign
  {
    // Pin is assigned
    private bool m_bEnabled;
    public bool IsEnabled
    {
      get
      {
        return m_bEnabled;
      }
      set
      {
        m_bEnabled = value;
      }
    }

    // Pin assigned
    private int m_iPin;
    public int Pin
    {
      get
      {
        return m_iPin;
      }
      set
      {
        m_iPin = value;
      }
    }

    // On or off signal type
    private bool m_bIsOn = true;
    public bool IsSignalTypeOn
    {
      get
      {
        return m_bIsOn;
      }
      set
      {
        m_bIsOn = value;
      }
    }

    // Length of signal in ms
    private int m_iSignalLen = 1000;
    public int SignalLen
    {
      get
      {
        return m_iSignalLen;
      }
      set
      {
        m_iSignalLen = value;
      }
    }

    /// <summary>
    /// Copies each value through the public setters; a null source is ignored, so the current
    /// values stay as they are rather than being reset to defaults.
    /// </summary>
    public void CopyFrom(LPPinAssign i_poSrc)
    {
      if (i_poSrc != null)
      {
        IsEnabled     = i_poSrc.IsEnabled;
        Pin           = i_poSrc.Pin;
        IsSignalTypeOn= i_poSrc.IsSignalTypeOn;
        SignalLen     = i_poSrc.SignalLen;
      }
    }
  }
}
