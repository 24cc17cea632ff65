/*
 * Declares the gate command, gate state and travel direction enumerations, two callback delegate
 * types, and LPScheduledTask, an LPTask that also records in ForState the gate state it was
 * created for.
 */
namespace LPPASS
{
  internal enum LPPASSControlCommand
  {
    NONE = 0,
    GATE_OPEN,
    GATE_CLOSE,
  }
  internal enum LPPASSControlState
  {
    /// <summary>
    /// Numbering starts at 1 here, so GATE_CLOSE is 2 and GATE_OPENING is 5.
    /// </summary>
    UNDEFINED = 1,
    GATE_CLOSE,
    GATE_CLOSING,
    GATE_OPEN,
    GATE_OPENING
  }
  internal enum LPPASSControlDirection
  {
    NONE = 0,
    ENTRANCE,
    EXIT,
  }

  public delegate void LPPASSLogMessageDelegate(string messageToLog);
  public delegate void LPPASSUpdateStatusDelegate();

  internal class LPScheduledTask : LPTask
  {
    private LPPASSControlState mForState = LPPASSControlState.UNDEFINED;

    public LPScheduledTask(LPDelayedTaskDelegate actionToInvoke, int delayMs, object param, LPPASSControlState forState) : base(actionToInvoke, delayMs, param)
    {
      mForState = forState;
    }

    public LPPASSControlState ForState
    {
      get { return mForState; }
      set { mForState = value; }
    }
  }
}
