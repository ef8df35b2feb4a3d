using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using ValreVex.Core;
using ValreVex.Core.FastDirectory;
using ValreVex.AutoPilot.Framework;
using ValreVex.Core.ApplicationEvents;

namespace ValreVex.AutoPilot.Jet.ObjectModel
{
    /// <summary>
    /// Base for an engine that mirrors a folder of component files into Components and runs each
    /// one on a 10 ms timer. Subclasses supply the folder, the file list and the parser.
    /// </summary>
    public abstract class EngineBase<T> : IAutoPilotEngine where T : class, IEngineComponent
    {
        #region Private members

        // System
        private SimpleTimer m_timer;
        /// <summary>
        /// This is volatile because Running is read from other threads while Start and Stop write
        /// it.
        /// </summary>
        private volatile bool m_running;
        private DateTime m_startTime;
        private bool m_startupDelayExpired;
        /// <summary>
        /// This starts true so that the first failed sync is logged. Later failures stay quiet
        /// until a sync succeeds again.
        /// </summary>
        private bool m_lastSyncOK = true;

        // Metrics
        private DateTime m_lastRun;
        /// <summary>
        /// Once set, these flags stop the event from firing again until ResetMetrics clears them,
        /// so a slow engine raises each event at most once.
        /// </summary>
        private bool m_performanceWarningIssued;
        private bool m_performanceFailureIssued;
        private object m_metricsLock = new object();

        // Watcher
        private FileSystemWatcher fileSystemWatcher = new FileSystemWatcher();

        #endregion

        #region Constructors

        protected EngineBase()
        {
            // Subscriptions holds a reference back to this engine. Components is not set here, so
            // a subclass must assign it before Start or before any watcher event arrives.
            this.Subscriptions = new DataSubscriptionCollection<T>(this);
            // The warning limit is 6 seconds and the failure limit is 1 minute between runs.
            this.RunDelayWarningLimit = new TimeSpan(0, 0, 0, 6);
            this.RunDelayFailureLimit = new TimeSpan(0, 0, 1, 0);

            this.ResetMetrics();
            // The watcher is enabled inside the constructor, so file events can fire before Start.
            this.SetupFileSystemWathcher();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Starts the processor. Does nothing if already running.
        /// </summary>
        public void Start()
        {
            // Start is guarded by the flag but not locked, so two threads calling it at once can
            // both get through.
            if (!m_running)
            {
                m_running = true;
                // FirstRun stays true until the first run after the startup delay has passed.
                this.FirstRun = true;
                m_startTime = DateTime.Now;
                Initialize();
                // The first load happens on the calling thread before the timer starts, so the
                // first Tick already sees the loaded files.
                Synchronize();
                // With a zero due time the first run starts right away, then every 10 ms.
                m_timer = new SimpleTimer(Run, TimeSpan.Zero, TimeSpan.FromMilliseconds(10));
            }
        }

        /// <summary>
        /// Optionally override this method to do special initialization.
        /// </summary>
        protected virtual void Initialize()
        {
        }

        /// <summary>
        /// Stops the processor. Does nothing if not running.
        /// </summary>
        public void Stop()
        {
            if (m_running)
            {
                m_running = false;
                // The watcher keeps running after Stop, so file changes still resync Components.
                m_timer.Dispose();
            }
        }

        /// <summary>
        /// Deletes one or more files. This method handles deleting the actual files as well as removing
        /// them from the internal collection without having to reparse everything. Will generate an <see cref="IOException"/>
        /// or one of its descendants if a file cannot be removed. This method does not trap exceptions.
        /// </summary>
        /// <param name="flowcharts">The files to delete.</param>
        public void DeleteComponents(IList<T> flowcharts)
        {
            // The writer lock only holds off readers during the deletes. The watcher's Synchronize
            // call removes the entries afterwards.
            using (this.Components.CreateWriterLock())
            {
                foreach (var file in flowcharts)
                {
                    // A failure here throws out part way through the list, and the files already
                    // deleted stay deleted.
                    File.Delete(file.FileName);
                }
                // Our FileSystemWatcher will eventually notice the deletion and remove the file from the collection.
                // Don't remove it
            }
        }

        /// <summary>
        /// Returns a list of all of the currently loaded components.
        /// </summary>
        public IList<T> GetComponents()
        {
            // This returns a snapshot copy, so callers can enumerate it without holding the lock.
            // On error it returns what was copied so far, or an empty list.
            var result = new List<T>();
            try
            {
                using (this.Components.CreateReaderLock())
                {
                    foreach (var var in this.Components)
                    {
                        result.Add(var);
                    }
                }
            }
            catch (Exception e)
            {
                ApplicationLog.WriteEntry(e);
            }
            return result;
        }

        /// <summary>
        /// Returns the specifically named component.
        /// </summary>
        /// <param name="fileName">The name of the component to find. Does not include any directory information.</param>
        /// <returns>The specified component or null if it cannot be found.</returns>
        public T FindComponent(string fileName)
        {
            T result = null;
            try
            {
                using (this.Components.CreateReaderLock())
                {
                    if (this.Components.Contains(fileName))
                    {
                        result = this.Components[fileName];
                    }
                    // Try taking off the directory name and re-assigning to My Documents. Legacy issue...
                    else
                    {
                        // For a full path, this keeps only the part after the last backslash and
                        // looks it up under the user flowcharts folder. For example, "C:\a\x.fc"
                        // becomes the user folder combined with "x.fc".
                        int index = fileName.LastIndexOf("\\");
                        if (index >= 0)
                        {
                            // Substring(index) keeps the backslash and the next line removes it.
                            string safeFileName = fileName.Substring(index);
                            safeFileName = safeFileName.Substring(1);
                            string newPath = Path.Combine(APPaths.UserFolders[AutoPilotUserFolder.UserCustomFlowchartsFolder], safeFileName);

                            if (this.Components.Contains(newPath))
                            {
                                result = this.Components[newPath];
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ApplicationLog.WriteEntry(e);
            }
            return result;
        }

        #endregion

        #region Private methods

        private void SetupFileSystemWathcher()
        {
            this.fileSystemWatcher.Path = this.GetFileFolder();

            // Subdirectories are watched and every file type raises events. Each event runs a full
            // resync, so a burst of changes means many rescans.
            this.fileSystemWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite | NotifyFilters.CreationTime;
            this.fileSystemWatcher.IncludeSubdirectories = true;
            this.fileSystemWatcher.Filter = "*.*";

            this.fileSystemWatcher.Changed += FileSystemWatcher_Changed;
            this.fileSystemWatcher.Created += FileSystemWatcher_Changed;
            this.fileSystemWatcher.Deleted += FileSystemWatcher_Changed;
            this.fileSystemWatcher.Renamed += FileSystemWatcher_Changed;

            this.fileSystemWatcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Create, change, delete and rename all lead to the same full rescan of the folder.
        /// </summary>
        private void FileSystemWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            try
            {
                this.Synchronize();
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteEntry(ex);
            }
        }

        /// <summary>
        /// Components are keyed by full path. A component is removed if its file is gone or its
        /// write time changed, and is then added again, which reparses the file.
        /// </summary>
        private void Synchronize()
        {
            try
            {
                // The writer lock covers the whole scan, so Tick and readers wait until it
                // finishes.
                using (this.Components.CreateWriterLock())
                {
                    FileDataDictionary files = this.GetFiles();
                    // Stale entries are removed before adding, so a changed file is first removed
                    // and then recreated from its new contents in the same pass.
                    this.RemoveObsoleteComponents(files);
                    this.AddNewComponents(files);
                    m_lastSyncOK = true;
                }
            }
            catch (IOException ioe)
            {
                // An IOException is logged only when it follows a success, which keeps repeated
                // failures from filling the log.
                if (m_lastSyncOK)
                {
                    m_lastSyncOK = false;
                    ApplicationLog.WriteFormattedEntry(ioe, "Error synchronizing {0} files.", this.ProcessName);
                }
                // Just skip this batch of changes if there's an error and wait for the next change before
                // trying to synch again.
            }
        }

        private void RemoveObsoleteComponents(FileDataDictionary files)
        {
            // Keys are collected first because removing items while enumerating Components would
            // invalidate the enumerator.
            List<string> obsoleteKeys = new List<string>();

            foreach (var component in this.Components)
            {
                // The timestamp must match exactly. Any difference in write time counts as a
                // change.
                if (!files.Contains(component.FileName) || files[component.FileName].LastWriteTime != component.FileTimestamp)
                {
                    obsoleteKeys.Add(component.FileName);
                }
            }

            foreach (var key in obsoleteKeys)
            {
                var component = this.Components[key];
                this.Components.Remove(component);
                this.OnFileRemoved(component);
            }
        }

        private void AddNewComponents(FileDataDictionary files)
        {
            foreach (var file in files)
            {
                // If the file has been deleted, it won't exist, so don't try to parse it.
                if (File.Exists(file.Path) && !this.Components.Contains(file.Path))
                {
                    try
                    {
                        // If parsing fails, the file stays out of Components. It is retried on the
                        // next sync because it is still not contained.
                        var comp = this.CreateComponent(file);
                        this.Components.Add(comp);
                        this.OnFileAdded(comp);
                    }
                    catch
                    {
                        // It's ok for this to fail as we might read a file that is currently being downloaded,
                        // documented, etc. We'll catch it on the next try.
                    }
                }
            }
        }

        /// <summary>
        /// This processes every component that asks for it under one reader lock. An exception
        /// stops the rest of the loop for this run and is logged.
        /// </summary>
        protected void Tick()
        {
            try
            {
                using (this.Components.CreateReaderLock())
                {
                    foreach (var flowchart in this.Components)
                    {
                        if (flowchart.RequiresProcessing())
                        {
                            flowchart.Process();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ApplicationLog.WriteEntry(e);
            }
        }

        /// <summary>
        /// Optionally overridable to implement custom checks for usage. Used by the automatic subscription management framework to
        /// clean up subscriptions beyond just a simple removal from the collection.
        /// </summary>
        /// <param name="item">The item to check.</param>
        protected virtual bool InUse(T item)
        {
            return this.Components.Contains(item);
        }

        /// <summary>
        /// This runs under the Components reader lock taken by Cleanup.
        /// </summary>
        private void UpdateSubscriptions()
        {
            var removableSubscriptions = new List<DataSubscription<T>>();
            var removableSubs = new List<T>();

            foreach (var subscription in this.Subscriptions)
            {
                // If the target is obsolete, remove the whole subscription
                if (subscription.Target.IsObsolete())
                {
                    removableSubscriptions.Add(subscription);
                }
                else
                {
                    // The list is reused for each subscription, so it must be cleared each time.
                    removableSubs.Clear();

                    // Remove any individual subscriptions that are no longer in use
                    foreach (var sub in subscription.Subscribers)
                    {
                        if (!this.InUse(sub))
                        {
                            removableSubs.Add(sub);
                        }
                    }

                    foreach (var removable in removableSubs)
                    {
                        subscription.Subscribers.Remove(removable);
                    }
                }
            }

            // Now remove any subscriptions whose target is obsolete
            foreach (var subscription in removableSubscriptions)
            {
                // Removal uses the target's Key, which is the key of the subscription collection.
                this.Subscriptions.Remove(subscription.Target.Key);
            }
        }

        /// <summary>
        /// Performs a garbage collection for expired subscriptions.
        /// </summary>
        private void Cleanup()
        {
            try
            {
                using (this.Components.CreateReaderLock())
                {
                    UpdateSubscriptions();
                    List<ISubscriptionTarget> deadSubs = new List<ISubscriptionTarget>();

                    foreach (var subscription in this.Subscriptions)
                    {
                        if (subscription.Expired)
                        {
                            deadSubs.Add(subscription.Target);
                        }
                    }

                    foreach (var dead in deadSubs)
                    {
                        this.Subscriptions.Remove(dead.Key);
                        // Unsubscribe is called after the entry is removed from the collection.
                        dead.Unsubscribe();
                    }
                }
            }
            catch (Exception e)
            {
                ApplicationLog.WriteEntry(e);
            }
        }

        private void Run()
        {
            // The value is read once so that metrics and the FirstRun reset agree for this run,
            // even if the delay expires partway through.
            bool startupDelayExpired = this.StartupDelayExpired;
            if (startupDelayExpired) // Make sure callbacks to local methods are fully started
            {
                // Before the startup delay expires, intervals are not measured, so slow startup
                // runs raise no performance events.
                UpdateMetrics();
            }
            Tick();
            Cleanup();
            if (startupDelayExpired)
                this.FirstRun = false;
        }

        /// <summary>
        /// Should be called after the engine has been completely started to insure that the measured interval is an accurate representation
        /// of normal run operation.
        /// </summary>
        protected void UpdateMetrics()
        {
            lock (m_metricsLock)
            {
                DateTime now = DateTime.Now;
                // MinValue means there is no previous sample, which happens on the first call or
                // after a reset, so only the timestamp is recorded.
                if (m_lastRun != DateTime.MinValue)
                {
                    this.LastRunDelay = now - m_lastRun;

                    if (this.LastRunDelay > this.MaxRunDelay)
                    {
                        this.MaxRunDelay = this.LastRunDelay;
                    }
                    if (this.LastRunDelay < this.MinRunDelay)
                    {
                        this.MinRunDelay = this.LastRunDelay;
                    }

                    // Failure is checked first and also marks the warning as issued. A single
                    // 2-minute gap therefore raises only PerformanceFailure, not both events.
                    if (!m_performanceFailureIssued && this.LastRunDelay > this.RunDelayFailureLimit)
                    {
                        m_performanceFailureIssued = true;
                        m_performanceWarningIssued = true;
                        this.OnPerformanceFailure();
                    }
                    if (!m_performanceWarningIssued && this.LastRunDelay > this.RunDelayWarningLimit)
                    {
                        m_performanceWarningIssued = true;
                        this.OnPerformanceWarning();
                    }
                }
                m_lastRun = now;
            }
        }

        /// <summary>
        /// Resets the collected run metrics asynchronously.
        /// </summary>
        public IAsyncResult BeginResetMetrics()
        {
            ResetMetricsHandler del = new ResetMetricsHandler(this.ResetMetrics);
            // The callback calls EndInvoke so that exceptions are observed and the async resources
            // are released.
            return del.BeginInvoke(delegate (IAsyncResult result)
            {
                ResetMetricsHandler caller = (ResetMetricsHandler)result.AsyncState;
                caller.EndInvoke(result);
            }, del);
        }

        private delegate void ResetMetricsHandler();

        private void ResetMetrics()
        {
            lock (m_metricsLock)
            {
                m_lastRun = DateTime.MinValue;
                m_performanceWarningIssued = false;
                m_performanceFailureIssued = false;

                this.LastRunDelay = new TimeSpan(0);
                // Max starts at MinValue and Min at MaxValue so that the first real sample
                // replaces both.
                this.MaxRunDelay = TimeSpan.MinValue;
                this.MinRunDelay = TimeSpan.MaxValue;
            }
        }

        #endregion

        #region Event Name: FileAdded
        public event EventHandler<FileProcessorEventArgs<T>> FileAdded;
        #endregion

        #region Event Name: FileRemoved
        public event EventHandler<FileProcessorEventArgs<T>> FileRemoved;
        #endregion

        #region Event Name: PerformanceWarning
        /// <summary>
        /// Raised when performance might be starting to suffer.
        /// </summary>
        public event EventHandler PerformanceWarning;
        #endregion

        #region Event Name: PerformanceFailure
        /// <summary>
        /// Raised when performance is seriously impacting the responsiveness and accuracy of this engine.
        /// </summary>
        public event EventHandler PerformanceFailure;
        #endregion

        #region Method: OnFileAdded
        protected void OnFileAdded(T file)
        {
            if (this.FileAdded != null)
            {
                FileAdded(this, new FileProcessorEventArgs<T>(file));
            }
        }
        #endregion

        #region Method: OnFileRemoved
        protected void OnFileRemoved(T file)
        {
            if (this.FileRemoved != null)
            {
                FileRemoved(this, new FileProcessorEventArgs<T>(file));
            }
        }
        #endregion

        #region Method: OnPerformanceWarning
        protected void OnPerformanceWarning()
        {
            if (this.PerformanceWarning != null)
            {
                PerformanceWarning(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Method: OnPerformanceFailure
        protected void OnPerformanceFailure()
        {
            if (this.PerformanceFailure != null)
            {
                PerformanceFailure(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Properties

        public bool FirstRun { get; private set; }

        protected abstract int SyncRate { get; }

        public int StartupDelay { get; set; }

        /// <summary>
        /// Gets the collection of all scanned component files.
        /// </summary>
        protected ThreadSafeKeyedCollection<string, T> Components { get; set; }

        protected abstract string ProcessName { get; }

        /// <summary>
        /// Gets a value indicating whether this process is running.
        /// </summary>
        public bool Running
        {
            get { return m_running; }
        }

        public int UnsubscribeDelay { get; set; }

        public DataSubscriptionCollection<T> Subscriptions { get; private set; }

        /// <summary>
        /// Gets the amount of time since the last run.
        /// </summary>
        public TimeSpan LastRunDelay { get; private set; }
        /// <summary>
        /// Gets the maximum run time observed during the operation of this engine.
        /// </summary>
        public TimeSpan MaxRunDelay { get; private set; }
        /// <summary>
        /// Gets the minimum run time observed during the operation of this engine.
        /// </summary>
        public TimeSpan MinRunDelay { get; private set; }
        /// <summary>
        /// Gets the delay between runs above which the <see cref="PerformanceWarning"/> event will be fired. This is an observation,
        /// not a guarantee.
        /// </summary>
        public virtual TimeSpan RunDelayWarningLimit { get; protected set; }
        /// <summary>
        /// Gets the delay between runs above which the <see cref="PerformanceFailure"/> event will be fired. This is an observation,
        /// not a guarantee.
        /// </summary>
        public virtual TimeSpan RunDelayFailureLimit { get; protected set; }

        /// <summary>
        /// The result latches. Once it becomes true it is never computed again. StartupDelay is in
        /// seconds, so a delay of 5 expires 5 seconds after Start.
        /// </summary>
        public bool StartupDelayExpired
        {
            get
            {
                if (!m_startupDelayExpired)
                {
                    m_startupDelayExpired = DateTime.Now > m_startTime.AddSeconds(this.StartupDelay);
                }
                return m_startupDelayExpired;
            }
        }
        #endregion

        #region Helper methods

        protected abstract T CreateComponent(FileData info);

        protected abstract FileDataDictionary GetFiles();

        protected abstract string GetFileFolder();

        #endregion
    }

    public class FileProcessorEventArgs<T> : EventArgs where T : class, IEngineComponent
    {
        public T File { get; private set; }

        public FileProcessorEventArgs(T file)
        {
            this.File = file;
        }
    }

    /// <summary>
    /// Files are keyed by full path. Adding two FileData items with the same path throws an
    /// ArgumentException.
    /// </summary>
    public class FileDataDictionary : KeyedCollection<string, FileData>
    {
        protected override string GetKeyForItem(FileData item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            return item.Path;
        }

        public static FileDataDictionary CreateFileInfoDictionary(string path, string searchPattern)
        {
            FileDataDictionary result = new FileDataDictionary();
            foreach (var file in FastDirectoryEnumerator.EnumerateFiles(path, searchPattern))
            {
                result.Add(file);
            }

            return result;
        }
    }
}
