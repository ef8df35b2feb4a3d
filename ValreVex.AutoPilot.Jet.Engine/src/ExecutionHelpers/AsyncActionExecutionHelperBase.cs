/*
 * Runs a flowchart action on a background worker while the step polls for it to finish. On the
 * first tick, Tick asks the subclass for a worker, wraps it with the settings in an AsyncWorkState
 * and starts it with BeginInvoke. CompleteBackgroundWork runs when the worker ends, stores its
 * result or error and sets Done. Later ticks return Stay until Done is seen, then hand back the
 * worker's result and error.
 */
using System;
using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers {
    public abstract class AsyncActionExecutionHelperBase<T> : ExecutionHelperBase<T>
        where T : IFlowchartObjectSettings {

        /// <summary>
        /// Handle returned by BeginInvoke; its AsyncState is the work state shared with the
        /// completion callback.
        /// </summary>
        private IAsyncResult m_result;

        protected AsyncActionExecutionHelperBase(T mySettings)
            : base(mySettings) {
        }

        protected abstract AsyncWorkHandler<T> CreateWorker();

        protected override ActionExecutionResult Tick() {
            var result = ActionExecutionResult.Stay;
            if (FirstTick) {
                var work = new AsyncWorkState<T>(MySettings, CreateWorker());
                m_result = work.Worker.BeginInvoke(work, CompleteBackgroundWork, work);
            } else if (((AsyncWorkState<T>) m_result.AsyncState).Done) {
                var work = (AsyncWorkState<T>) m_result.AsyncState;
                LastError = work.LastError;
                result = work.Result;
            }
            return result;
        }

        private static void CompleteBackgroundWork(IAsyncResult result) {
            var work = (AsyncWorkState<T>) result.AsyncState;
            // EndInvoke rethrows any exception from the worker, which ends the step as an error.
            try {
                work.Result = work.Worker.EndInvoke(result);
            } catch (Exception ex) {
                work.LastError = ex.Message;
                work.Result = ActionExecutionResult.Error;
            } finally {
                // Done is set last and inside finally, so a tick that sees it true also sees
                // Result and LastError, even after a failure.
                work.Done = true;
            }
        }
    }

    public class AsyncWorkState<T> where T : IFlowchartObjectSettings {
        private volatile bool m_done;
        public bool Done {
            get { return m_done; }
            set { m_done = value; }
        }

        public T Settings { get; private set; }

        public string LastError { get; set; }

        public ActionExecutionResult Result { get; set; }

        public AsyncWorkHandler<T> Worker { get; private set; }

        public AsyncWorkState(T settings, AsyncWorkHandler<T> worker) {
            Settings = settings;
            Worker = worker;
        }
    }
}
