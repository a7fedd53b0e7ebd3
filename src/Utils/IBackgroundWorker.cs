/*
 * Abstracts a background worker with the same events and members as
 * System.ComponentModel.BackgroundWorker, plus Abort. DoWork runs the job, and ProgressChanged and
 * RunWorkerCompleted report back to the caller.
 */
using System.ComponentModel;

namespace TorvoVo.Utils
{
    public interface IBackgroundWorker
    {
        event DoWorkEventHandler DoWork;
        event RunWorkerCompletedEventHandler RunWorkerCompleted;
        event ProgressChangedEventHandler ProgressChanged;

        void RunWorkerAsync();
        void RunWorkerAsync(object args);
        void CancelAsync();
        bool CancellationPending { get;  }
        bool IsBusy { get;}
        void Abort();
        void ReportProgress(int percent);
        void ReportProgress(int percent, object userstate);
    }
}
