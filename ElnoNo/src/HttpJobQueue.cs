using System.Collections.Generic;

namespace ElnoNo
{
    /// <summary>
    /// Requests waiting to be sent to a camera: root-relative CGI paths with their query, such as
    /// "/cgi-bin/camctrl.cgi?contrast_num=150". The workers and the custom panels add them, and
    /// CamOptionsControl's thread takes them out in order under a lock on the queue.
    /// </summary>
    public class HttpJobQueue : Queue<string>
    {
        public void EnqueueString(string job)
        {
            lock (this)
            {
                Enqueue(job);
            }
        }
    }
}
