using System.Windows.Forms;

namespace ElnoNo
{
    /// <summary>
    /// Base of the panels a camera model adds below its standard setting controls. The panel keeps
    /// its settings in the preset's custom parameter list and sends its requests through the
    /// camera's job queue.
    /// </summary>
    public class CamOptionsCustomUIControl : UserControl
    {
        protected HttpJobQueue mJobQueue = null;
        protected CamOptionsCustomValuesList mCustomParametersList = null;

        public CamOptionsCustomUIControl()
        {
        }

        public void SetHttpJobQueue(HttpJobQueue jobQueue)
        {
            mJobQueue = jobQueue;
        }

        /// <summary>
        /// Derived panels call this first, then show the stored values.
        /// </summary>
        public virtual void SetCustomParametersList(CamOptionsCustomValuesList customParametersList)
        {
            mCustomParametersList = customParametersList;
        }

        /// <summary>
        /// Sends the stored settings to the camera; the base panel has none.
        /// </summary>
        public virtual void PushParametersToCameraNow()
        {
        }
    }
}
