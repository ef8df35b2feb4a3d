/*
 * Runs a list of upload steps one after another. Start runs the current step, that step's Complete
 * handler moves the index on and starts the next step, and the last Complete raises this object's
 * Complete. Step progress is scaled into an overall fraction. A step error shows a message box and
 * raises Error, and no later step is started after it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZaltaTra
{
    public class UploadThread
    {
        private List<UploadStateBase> m_States;
        /// <summary>
        /// Index of the running step, whose events are attached and which Cancel targets.
        /// </summary>
        private int m_CurrentStateIndex;

        public UploadThread(List<UploadStateBase> List)
        {
            m_States = List;
            m_CurrentStateIndex = 0;
        }

        public void Start()
        {
            AttachEventHandlers();
            // Handlers are attached before the worker starts, so the step's first report is not
            // missed.
            m_States[m_CurrentStateIndex].Run();
        }

        private void AttachEventHandlers()
        {
            m_States[m_CurrentStateIndex].Complete += new System.EventHandler(UploadThread_Complete);
            m_States[m_CurrentStateIndex].Progress += new System.EventHandler<PrimitiveEventArgs<float>>(UploadThread_Progress);
            m_States[m_CurrentStateIndex].Error += UploadThread_Error;
        }

        private void DetachEventHandlers()
        {
            m_States[m_CurrentStateIndex].Complete -= new System.EventHandler(UploadThread_Complete);
            m_States[m_CurrentStateIndex].Progress -= new System.EventHandler<PrimitiveEventArgs<float>>(UploadThread_Progress);
            m_States[m_CurrentStateIndex].Error -= UploadThread_Error;
        }

        void UploadThread_Error(object sender, PrimitiveEventArgs<string> e)
        {
            MessageBox.Show(e.Data);
            OnError();
        }

        void UploadThread_Progress(object sender, PrimitiveEventArgs<float> e)
        {
            OnProgress(e.Data);
        }

        void UploadThread_Complete(object sender, EventArgs e)
        {
            // Handlers must be detached before the increment, because DetachEventHandlers uses
            // m_CurrentStateIndex to find the step.
            DetachEventHandlers();
            m_CurrentStateIndex++;
            if (m_CurrentStateIndex >= m_States.Count)
            {
                OnComplete();
            }
            else
            {
                // Each step starts only after the previous one has completed.
                Start();                
            }
        }

        public class ProgressEventArgs : EventArgs
        {
            public ProgressEventArgs(string stateName, float stateProgress, float overallProgress)
            {
                StateProgress = stateProgress;
                OverallProgress = overallProgress;
                StateName = stateName;
            }

            public float StateProgress { get; set; }

            public float OverallProgress { get; set; }

            public string StateName { get; set; }
        }

        public event EventHandler<ProgressEventArgs> Progress;

        public event EventHandler Complete;

        public event EventHandler Error;

        protected void OnComplete()
        {
            if (Complete != null)
            {
                Complete(this, null);
            }
        }

        protected void OnError()
        {
            if (Error != null)
            {
                Error(this, null);
            }
        }

        protected void OnProgress(float stateProgress)
        {
            // Each step gets an equal share of the whole. For example, with 4 steps, step index 2
            // reporting 0.5 gives 2/4 + 0.5/4 = 0.625.
            float overallProgress = (float)m_CurrentStateIndex / (float)m_States.Count;
            overallProgress += stateProgress / m_States.Count;
            string stateName = m_States[m_CurrentStateIndex].Name;
            if (Progress != null)
            {
                Progress(this,new ProgressEventArgs(stateName, stateProgress, overallProgress));
            }
        }

        /// <summary>
        /// Only the running step is asked to cancel. Its next report then becomes an Error, which
        /// ends the sequence.
        /// </summary>
        internal void Cancel()
        {
            m_States[m_CurrentStateIndex].Cancel();
        }
    }
}
