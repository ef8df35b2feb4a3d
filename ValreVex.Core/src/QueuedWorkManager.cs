/*
 * Runs queued delegates one after another on a single background worker at lowest thread priority.
 * Enqueue adds an item under a lock and starts a worker only when none is active. The worker
 * drains the queue in batches and logs and skips any delegate that throws. Under the same lock it
 * clears m_working and exits once the queue is empty, so a later Enqueue starts a new worker.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace ValreVex.Core
{
    /// <summary>
    /// Encapsulates a delegate that is being queued.
    /// </summary>
    class QueuedWorker
    {
        /// <summary>
        /// Called through DynamicInvoke, so the arguments are bound at run time and must match the
        /// delegate's parameters in count and type; a null array suits a parameterless delegate.
        /// </summary>
        private Delegate m_workerDelegate;
        private object[] m_params;

        public object Invoke()
        {
            return m_workerDelegate.DynamicInvoke(m_params);
        }

        public QueuedWorker(Delegate workerDelegate) : this(workerDelegate, null) { }

        public QueuedWorker(Delegate workerDelegate, object[] parameters)
        {
            m_workerDelegate = workerDelegate;
            m_params = parameters;
        }
    }

    /// <summary>
    /// Manages a queue of delegates that need processed in the background.
    /// </summary>
    public sealed class QueuedWorkManager
    {
        private Queue<QueuedWorker> m_workQueue = new Queue<QueuedWorker>();
        private bool m_working = false;
        private object m_lock = new object();

        /// <summary>
        /// Delegate to the working thread function.
        /// </summary>
        private delegate void RunQueuedWorkHandler();

        /// <summary>
        /// Starts the work thread via an observable delegate.
        /// </summary>
        /// <returns></returns>
        private IAsyncResult BeginRunQueuedWork()
        {
            RunQueuedWorkHandler worker = new RunQueuedWorkHandler(RunQueuedWork);
            // BeginInvoke runs RunQueuedWork on a thread-pool thread and passes the delegate
            // itself as state, so EndRunQueuedWork can call EndInvoke on it.
            return worker.BeginInvoke(EndRunQueuedWork, worker);
        }

        /// <summary>
        /// Placeholder function for neatness.
        /// </summary>
        /// <param name="result"></param>
        private void EndRunQueuedWork(IAsyncResult result)
        {
            ((RunQueuedWorkHandler)result.AsyncState).EndInvoke(result);
        }

        /// <summary>
        /// Function that runs on the work thread and handles executing delegates.
        /// </summary>
        private void RunQueuedWork()
        {
            try
            {
                Thread.CurrentThread.Priority = ThreadPriority.Lowest;

                while (true)
                {
                    // DequeueAll empties the queue into a list inside the lock, so delegates run
                    // without holding it and Enqueue can add more work in the meantime.
                    foreach (QueuedWorker q in DequeueAll())
                    {
                        try
                        {
                            q.Invoke();
                        }
                        catch (Exception ex)
                        {
                            ApplicationEvents.ApplicationLog.WriteEntry(ex);
                        }
                    }

                    lock (m_lock)
                    {
                        // Checking for an empty queue and clearing m_working under one lock means
                        // no item is left behind. An Enqueue that sees m_working true has its item
                        // caught by this check, and one that sees it false starts a new worker.
                        if (m_workQueue.Count == 0)
                        {
                            m_working = false;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationEvents.ApplicationLog.WriteEntry(ex);
                lock (m_lock)
                    m_working = false;
            }
        }

        public void Enqueue(Delegate worker)
        {
            Enqueue(new QueuedWorker(worker));
        }

        public void Enqueue(Delegate worker, params object[] parameters)
        {
            Enqueue(new QueuedWorker(worker, parameters));
        }

        private void Enqueue(QueuedWorker worker)
        {
            lock (m_lock)
            {
                m_workQueue.Enqueue(worker);

                if (!m_working)
                {
                    m_working = true;
                    BeginRunQueuedWork();
                }
            }
        }

        private IEnumerable<QueuedWorker> DequeueAll()
        {
            List<QueuedWorker> workers = new List<QueuedWorker>();

            lock (m_lock)
                while (m_workQueue.Count > 0)
                    workers.Add(m_workQueue.Dequeue());

            return workers;
        }
    }
}
