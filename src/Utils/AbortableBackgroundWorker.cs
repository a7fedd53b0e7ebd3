using System.ComponentModel;
using System.Threading;

namespace TorvoVo.Utils
{
    /// <summary>
    /// A BackgroundWorker that reports progress, supports cancellation and can also be stopped at
    /// once with Abort; an aborted run completes as cancelled.
    /// </summary>
    public class AbortableBackgroundWorker : BackgroundWorker, IBackgroundWorker
    {
        private Thread workerThread;

        public AbortableBackgroundWorker()
        {
            WorkerReportsProgress = true;
            WorkerSupportsCancellation = true;
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            workerThread = Thread.CurrentThread;
            try
            {
                base.OnDoWork(e);
            }
            catch (ThreadAbortException)
            {
                e.Cancel = true;
                Thread.ResetAbort();
            }
            finally
            {
                workerThread = null;
            }
        }

        /// <summary>Stops the running work at once (does nothing when no work runs).</summary>
        public void Abort()
        {
            Thread thread = workerThread;
            if (thread != null)
            {
                thread.Abort();
            }
        }
    }
}
