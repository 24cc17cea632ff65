/*
 * Runs a delegate once on its own thread after a delay unless canceled first: Run starts the
 * thread, DoWork sleeps and then invokes, and Cancel sets a flag checked after the sleep and tries
 * to abort.
 */
using System;

namespace LPPASS
{
  public delegate void LPDelayedTaskDelegate(object param);

  public class LPTask
  {
    public LPDelayedTaskDelegate DelayedAction = null;
    public int mDelayMs = 0;
    public object mParam = 0;

    private volatile bool mIsCanceled = false; // It may be modified by different threads.
    private System.Threading.Thread mWorkThread = null;

    public LPTask(LPDelayedTaskDelegate actionToInvoke, int delayMs, object param)
    {
      this.DelayedAction = actionToInvoke;
      this.mDelayMs = delayMs;
      this.mParam = param;

      // The thread is created but not started; calling Run a second time throws
      // ThreadStateException.
      this.mWorkThread = new System.Threading.Thread(new System.Threading.ThreadStart(DoWork));
    }

    public void Run()
    {
      mWorkThread.Start();
    }

    public void DoWork()
    {
      System.Threading.Thread.Sleep(mDelayMs);

      // Execute the task if it was not canceled
      if(!mIsCanceled && DelayedAction != null) 
        DelayedAction(mParam);

      // Cleanup
      DelayedAction = null;
      mParam = null;
      GC.Collect();
    }

    public void Cancel()
    {
      mIsCanceled = true;

      // Skips the abort when called from inside DelayedAction, since the thread would abort
      // itself; the flag then cannot stop the call already running.
      if (mWorkThread != System.Threading.Thread.CurrentThread)
      {
        try
        {
          mWorkThread.Abort();
        }
        catch (Exception)
        {
        }
      }
    }
  }
}
