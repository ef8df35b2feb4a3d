/*
 * Base for one step of an upload sequence. Each step does its work in BackgroundTask on a
 * BackgroundWorker and reports through its Progress, Complete and Error events, which UploadThread
 * uses to chain steps. Run starts the worker, and Cancel only requests cancellation, which the
 * helpers below check whenever the task reports.
 */
using System.ComponentModel;

namespace ZaltaTra
{
    public abstract class UploadStateBase
    {
        protected BackgroundWorker m_Worker;

        public UploadStateBase()
        {
            m_Worker = new BackgroundWorker();
            m_Worker.WorkerSupportsCancellation = true;
            m_Worker.WorkerReportsProgress = true;
            m_Worker.DoWork += BackgroundTask;
        }

        public virtual void Cancel()
        {
            m_Worker.CancelAsync();
        }

        public void Run()
        {
            m_Worker.RunWorkerAsync();
        }

        public event System.EventHandler<PrimitiveEventArgs<float>> Progress;

        public event System.EventHandler Complete;

        public event System.EventHandler<PrimitiveEventArgs<string>> Error;

        /// <summary>
        /// These helpers are called from inside BackgroundTask, so handlers run on the worker
        /// thread. While a cancellation is pending, a report becomes an Error with "Cancelled"
        /// instead of Progress.
        /// </summary>
        protected void OnProgress(float e)
        {

            if (m_Worker.CancellationPending)
            {
                Cancel();
                OnError("Cancelled");
                return;
            }

            if (Progress != null)
            {
                Progress(this, new PrimitiveEventArgs<float>(e));
            }
        }

        protected void OnComplete()
        {
            // A step that is cancelled after its last progress report still ends with Error, not
            // Complete.
            if (m_Worker.CancellationPending)
            {
                OnError("Cancelled");
                return;
            }

            if (Complete != null)
            {
                Complete(this, null);
            }
        }

        protected void OnError(string e)
        {
            if (Error != null)
            {
                Error(this, new PrimitiveEventArgs<string>(e));
            }
        }

        protected abstract void BackgroundTask(object sender, DoWorkEventArgs e);

        public abstract string Name { get; }
    }
}
