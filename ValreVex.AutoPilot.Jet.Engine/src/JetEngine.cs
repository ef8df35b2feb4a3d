/*
 * Runs a single shared engine over the .jet flowchart files in the user Flowcharts folder,
 * building on EngineBase. Each file found by GetFiles becomes a FlowchartHost through
 * CreateComponent and is stored in the Components dictionary under its file name. Other internal
 * code reports flowchart activity by calling the On... methods, which raise the matching public
 * events. The two UpdateFlowchartSavedState overloads load a flowchart file, change one part of
 * it, save it back and refresh the cached timestamp, all while holding a reader lock on
 * Components.
 */
using System;

using ValreVex.Core.FastDirectory;
using ValreVex.Core;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Jet.ObjectModel;
using ValreVex.AutoPilot.Logging;

namespace ValreVex.AutoPilot.Jet.Engine
{
    
    public sealed class JetEngine : EngineBase<IFlowchartInformation>
    {
        #region event args
        public event EventHandler<FileProcessorEventArgs<IFlowchartInformation>> ActiveFlowchartStarted;
        public event EventHandler<FileProcessorEventArgs<IFlowchartInformation>> ActiveFlowchartStopped;
        public event EventHandler<FileProcessorEventArgs<IFlowchartInformation>> ActiveFlowchartStateChanged;
        public event EventHandler<ActiveFlowchartErrorEventArgs> ActiveFlowchartError;
        public event EventHandler<ActiveFlowchartDiagnosticsEventArgs> ActiveFlowchartDiagnostics;

        internal void OnActiveFlowchartDiagnostics(IFlowchartInformation flowchart, String message)
        {
            // The event is raised only when it has subscribers, which avoids a
            // NullReferenceException. Handlers run synchronously on the thread of the internal
            // caller, so a slow handler delays that caller.
            if (ActiveFlowchartDiagnostics != null) { ActiveFlowchartDiagnostics(this, new ActiveFlowchartDiagnosticsEventArgs(flowchart, message)); }
        }

        internal void OnActiveFlowchartStarted(IFlowchartInformation flowchart)
        {
            if (ActiveFlowchartStarted != null) { ActiveFlowchartStarted(this, new FileProcessorEventArgs<IFlowchartInformation>(flowchart)); }
        }

        internal void OnActiveFlowchartStopped(IFlowchartInformation flowchart)
        {
            if (ActiveFlowchartStopped != null) { ActiveFlowchartStopped(this, new FileProcessorEventArgs<IFlowchartInformation>(flowchart)); }
        }

        internal void OnActiveFlowchartError(IFlowchartInformation flowchart, String error)
        {
            if (ActiveFlowchartError != null) { ActiveFlowchartError(this, new ActiveFlowchartErrorEventArgs(flowchart, error)); }
        }

        internal void OnActiveFlowchartStateChanged(IFlowchartInformation flowchart)
        {
            if ( ActiveFlowchartStateChanged != null) { ActiveFlowchartStateChanged(this, new FileProcessorEventArgs<IFlowchartInformation>(flowchart)); }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// The values below are defaults for the timing properties. SyncRate of 3000 ms sets how
        /// often the base engine polls.
        /// </summary>
        private JetEngine()
        {
            // Components is assigned before anything else, because IsRunning, InUse and both save
            // methods index into it by file name.
            Components = new FlowchartHostDictionary();

            // StartupDelay and UnsubscribeDelay are not declared in this class, so they are
            // settable members inherited from EngineBase. This code does not show the units of
            // these values.
            DataTimeout = 10000;
            MaximumValueAge = 300;
            StartupDelay = 60;
            UnsubscribeDelay = 30;
            NewValueDelay = 2500;
        }
        #endregion

        #region Singleton instance and functions
        static readonly JetEngine s_instance; 
        /// <summary>
        /// The runtime runs this static constructor once, before Instance is first read, so the
        /// private constructor runs a single time and every caller shares the same engine.
        /// </summary>
        static JetEngine()
        {
            s_instance = new JetEngine();
        }

        public static JetEngine Instance { get { return s_instance; } }
        #endregion

        #region Timer operations and properties

        protected override int SyncRate
        {
            get { return 3000; }
        }

        protected override String ProcessName
        {
            get { return "Jet"; }
        }
        #endregion

        #region Properties
        public int DataTimeout { get; set; }

        public int MaximumValueAge { get; set; }

        public int NewValueDelay { get; set; }

        public IConnectionManager ConnectionManager { get; set; }

        public ICustomViewDisplayer CustomViewDisplayer { get; set; }

        #endregion

        #region Flowchart running

        public Boolean IsRunning(String fileName)
        {
            Boolean result = false;
            // Contains and the indexer both run under one reader lock, so the existence check and
            // the read of Running are made together.
            using (this.Components.CreateReaderLock())
            {
                if (this.Components.Contains(fileName))
                {
                    // An unknown file name leaves result false, so IsRunning("missing.jet")
                    // returns false and does not throw.
                    result = this.Components[fileName].Running;
                }
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Determines whether a process is still in use and its flowchart is running.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        protected override bool InUse(IFlowchartInformation item)
        {
            // The base check is combined with Running, so an idle flowchart does not count as in
            // use.
            return base.InUse(item) && this.Components[item.FileName].Running;
        }

        /// <summary>
        /// Updates the saved flowchart file with the last run time.
        /// </summary>
        /// <param name="flowchart"></param>
        public void UpdateFlowchartSavedState(IFlowchartInformation flowchart, DateTime lastRun)
        {
            // The null check comes before the lock, so a bad argument fails without touching
            // Components.
            if (flowchart == null) { throw new ArgumentNullException("flowchart"); }
            using (this.Components.CreateReaderLock())
            {
                try
                {
                    byte[] padding;
                    // Load returns the file's padding bytes separately, and Save is given them
                    // back unchanged, so the rewritten file keeps them. Only Schedule.LastRun is
                    // altered.
                    ActiveFlowchart fc = NativeCompiler.Load(flowchart.FileName, out padding);

                    fc.Schedule.LastRun = lastRun;
                    // After the save, FileTimestamp is set to the file's new last-write time, so
                    // the cached information matches the file on disk.
                    NativeCompiler.Save(fc, padding, flowchart.FileName);

                    //update timestamp
                    flowchart.FileTimestamp = new System.IO.FileInfo(flowchart.FileName).LastWriteTime;
                }
                catch (System.IO.FileNotFoundException)
                {

                }
            }
        }

        /// <summary>
        /// Updates the saved flowchart file with the last error and its time.
        /// </summary>
        /// <param name="flowchart"></param>
        public void UpdateFlowchartSavedState(IFlowchartInformation flowchart, DateTime lastErrorTime, String lastError)
        {
            if (flowchart == null) { throw new ArgumentNullException("flowchart"); }
            using (this.Components.CreateReaderLock())
            {
                try
                {
                    byte[] padding;
                    // Uses the same load, edit and save steps as the LastRun overload, but here
                    // only LastError and LastErrorTime change.
                    ActiveFlowchart fc = NativeCompiler.Load(flowchart.FileName, out padding);

                    fc.LastError = lastError;
                    fc.LastErrorTime = lastErrorTime;
                    NativeCompiler.Save(fc, padding, flowchart.FileName);

                    //update timestamp
                    flowchart.FileTimestamp = new System.IO.FileInfo(flowchart.FileName).LastWriteTime;
                }
                catch (System.IO.FileNotFoundException)
                {

                }
            }
        }

        protected override IFlowchartInformation CreateComponent(FileData info)
        {
            // Each FileData entry produced by GetFiles is wrapped in its own FlowchartHost and
            // handed back to the base as IFlowchartInformation.
            return new FlowchartHost(info);
        }

        protected override FileDataDictionary GetFiles()
        {
            // Only files with the .jet extension in the user Flowcharts folder become hosts.
            return FileDataDictionary.CreateFileInfoDictionary(APPaths.UserFolders[AutoPilotUserFolder.Flowcharts], "*.jet");
        }

        protected override string GetFileFolder()
        {
            // Returns the same folder that GetFiles searches, but without the *.jet filter.
            return APPaths.UserFolders[AutoPilotUserFolder.Flowcharts];
        }
    }//end JetEngine

    #region Event Args
    /// <summary>
    /// Carries the error text together with the flowchart for ActiveFlowchartError subscribers, and
    /// the text cannot be changed after construction.
    /// </summary>
    public class ActiveFlowchartErrorEventArgs : FileProcessorEventArgs<IFlowchartInformation>
    {
        public String Error { get; private set; }

        public ActiveFlowchartErrorEventArgs(IFlowchartInformation flowchart, String error)
            : base(flowchart)
        {
            this.Error = error;
        }
    }

    /// <summary>
    /// Carries a diagnostic message together with the flowchart for ActiveFlowchartDiagnostics
    /// subscribers. The message is read-only outside the class.
    /// </summary>
    public class ActiveFlowchartDiagnosticsEventArgs : FileProcessorEventArgs<IFlowchartInformation>
    {
        public String Message { get; private set; }

        public ActiveFlowchartDiagnosticsEventArgs(IFlowchartInformation flowchart, String message)
            : base(flowchart)
        {
            this.Message = message;
        }
    }
    #endregion
}
