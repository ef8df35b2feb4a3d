/*
 * Wraps one flowchart loaded from a file, and is driven by repeated polling. RequiresProcessing
 * decides whether a tick is due (a pending run request, already running, an error restart delay
 * that has passed, or the schedule). Process then runs the current flowchart object once through
 * JetExecutive and moves, stays, stops or fails. Run and Stop only set request flags under m_lock;
 * Process acts on them and clears both at the end. Equality and hashing use FileName ignoring
 * case; ordering compares FileName.
 */
using System;
using System.IO;
using System.Diagnostics;

using ValreVex.AutoPilot.Jet.ObjectModel;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Framework.Smtp;

using ValreVex.Core;
using ValreVex.Core.FastDirectory;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.Core.ApplicationEvents;

namespace ValreVex.AutoPilot.Jet.Engine
{
	/// <summary>
	/// Acts as a container for an MXF.
	/// </summary>
	sealed class FlowchartHost : IFlowchartInformation, IComparable, IComparable<FlowchartHost>
	{
		#region "Properties"
        public DateTime LastErrorTime
        {
            get { return MyFlowchart.LastErrorTime; }
        }
        public String LastError
        {
            get { return MyFlowchart.LastError; }
        }

        public IFlowchartSchedule Schedule
        {
            get { return MyFlowchart.Schedule; }
        }

        public Boolean IsScheduled
        {
            // Manual and Startup flowcharts are not counted as scheduled; every other schedule
            // type is.
            get { return MyFlowchart.Schedule.Schedule != ScheduleType.Manual && MyFlowchart.Schedule.Schedule != ScheduleType.Startup; }
        }

        public String Name
        {
            get
            {
                // Stays empty when GetFileNameWithoutExtension throws ArgumentException; otherwise
                // "C:\flows\Backup.mxf" gives "Backup".
                String s = "";
                try { s = Path.GetFileNameWithoutExtension(FileName); }
                catch(ArgumentException) { }

                return s;
            }
        }
        public String FileName { get; private set; }
		
        ActiveFlowchartState m_state;
		public ActiveFlowchartState State
		{
            get { return m_state; }
			private set
			{
                // The engine is notified only on a real change, so Process can assign the same
                // state repeatedly without raising events.
                if (m_state != value)
                {
                    m_state = value;
                    JetEngine.Instance.OnActiveFlowchartStateChanged(this);
                }
			}
		}
		
        bool m_running;
		public bool Running
		{
            get { return m_running; }
			private set
			{
                // Start/stop notifications and StatusChanged fire only on a transition, never on a
                // repeated assignment.
                if (m_running != value)
                {
                    m_running = value;

                    //raise event.
                    if (m_running) { JetEngine.Instance.OnActiveFlowchartStarted(this); }
                    else { JetEngine.Instance.OnActiveFlowchartStopped(this); }

                    OnStatusChanged(m_running);
                }
			}
		}

		public DateTime FileTimestamp { get; set; }
        public IActiveFlowchart MyFlowchart { get; private set; }

		#endregion

		#region "File handling"

		public FlowchartHost(FileData file)
		{
			// The executive is created before the flowchart is loaded and is bound to this host
			// for its lifetime.
			m_executive = new JetExecutive(this);

            FileName = file.Path;
			FileTimestamp = file.LastWriteTime;

            MyFlowchart = NativeCompiler.Load(file.Path);
		}

        public override string ToString()
        {
            return Name;
        }
		#endregion
		
		#region "Flowchart handling"
		
        /// <summary>
        /// Guards the request flags, current object and state changes shared by RequiresProcessing,
        /// Process, Run and Stop.
        /// </summary>
        object m_lock = new object();

        bool m_runRequested;
        bool m_stopRequested;
        /// <summary>
        /// Set by the first HandleError and cleared only by ExecuteStop, so repeated errors between
        /// stops are logged and mailed once.
        /// </summary>
        bool m_lastRunFailed;

		JetExecutive m_executive;
		/// <summary>
		/// Object executed on the next Process; null means the search for a FlowchartStart runs
		/// again.
		/// </summary>
		IFlowchartObject m_currentObject;

        public bool RequiresProcessing()
        {
            lock (m_lock)
            {
                // A restart after an error needs a non-negative ErrorRestartDelay in seconds: with
                // 60 and an error at 10:00:00, processing resumes after 10:01:00; a negative delay
                // disables it.
                bool process = m_runRequested || Running;

                //run after an error
                if (!process &&
                    State == ActiveFlowchartState.Error &&
                    MyFlowchart.ErrorRestartDelay >= 0 &&
                    DateTime.Now > LastErrorTime.AddSeconds(MyFlowchart.ErrorRestartDelay))
                {  process = true;  }

                // Schedule checks wait until the engine's startup delay has expired.
                if (!process && JetEngine.Instance.StartupDelayExpired)
                {
                    switch (MyFlowchart.Schedule.Schedule)
                    {
                        //interval
                        case ScheduleType.Interval:
                            // Interval is in milliseconds: with 5000 and LastRun 10:00:00, the
                            // flowchart is due from 10:00:05.
                            process = (DateTime.Now - MyFlowchart.Schedule.LastRun).TotalMilliseconds >= MyFlowchart.Schedule.Interval;
                            break;

                        //daily
                        case ScheduleType.Daily:
                            // Interval is seconds past today's midnight here: 3600 targets 01:00
                            // today.
                            process = ShouldRunThisMinute(DateTime.Now.Date.AddSeconds(MyFlowchart.Schedule.Interval));
                            break;

                        //hourly
                        case ScheduleType.Hourly:
                            process = ShouldRunThisMinute(JetTime.GetCurrentCalendarTime(MyFlowchart.Schedule.Interval));
                            break;

                        //startup
                        case ScheduleType.Startup:
                            // Startup flowcharts are processed for as long as the engine reports
                            // FirstRun.
                            process = JetEngine.Instance.FirstRun;
                            break;
                    }
                }

                return process;
            }
		}

        bool ShouldRunThisMinute(DateTime targetTime)
        {
            DateTime curMinute = JetTime.GetMinuteTime(DateTime.Now);
            DateTime lastMinute = JetTime.GetMinuteTime(MyFlowchart.Schedule.LastRun);

            // The target must match the current minute and differ from the last run's minute;
            // since Process sets LastRun on start, a target is hit once even when polled several
            // times in that minute.
            return (targetTime != lastMinute && targetTime == curMinute);
        }
        public void Process()
        {
            lock (m_lock)
            {
                //stop first then
                if (m_stopRequested) { ExecuteStop(); }
                else
                {
                    //if not running, set variables
                    if (!Running)
                    {
                        // Starting sets Running before State, then records and saves LastRun,
                        // which the interval and minute checks read.
                        Running = true;
                        State = ActiveFlowchartState.Running;

                        JetEngine.Instance.OnActiveFlowchartDiagnostics(this, "Flowchart started.");

                        //update timestamp
                        MyFlowchart.Schedule.LastRun = DateTime.Now;

                        JetEngine.Instance.UpdateFlowchartSavedState(this, MyFlowchart.Schedule.LastRun);
                    }

                    //find the start
                    if (m_currentObject == null) { m_currentObject = FindStart(); }
                    // A flowchart with no FlowchartStart item goes straight to the error path.
                    if (m_currentObject == null) { HandleError("Start not found."); }
                    else
                    {
                        //run object
                        switch (m_executive.Run(m_currentObject))
                        {
                            // The object has not finished; the current object is kept so the next
                            // Process runs it again, and State mirrors the executive's.
                            case FlowchartObjectExecutionResult.Stay:
                                State = m_executive.MyState;
                                break;

                            case FlowchartObjectExecutionResult.Move:

                                //find next object and set it
                                if (MyFlowchart.Items.Contains(m_executive.NextObject))
                                {
                                    // Items is looked up by the executive's NextObject key,
                                    // checked with Contains first.
                                    m_currentObject = MyFlowchart.Items[m_executive.NextObject];
                                    State = ActiveFlowchartState.Running;

                                    JetEngine.Instance.OnActiveFlowchartDiagnostics(this, "Move to " + m_currentObject.ToString() + ".");
                                }
                                else
                                {
                                    HandleError("Flowchart object missing after " + m_currentObject.ToString());
                                }

                                break;

                            case FlowchartObjectExecutionResult.Error:
                                // A null executive error is reported as "(Unknown)".
                                HandleError(m_executive.LastError ?? "(Unknown)");
                                break;

                            case FlowchartObjectExecutionResult.Finished:
                                // Finishing resets the current object, so the next run begins at
                                // the start again.
                                ExecuteStop();
                                break;
                        }
                    }
                }

                // Requests are consumed by one Process; after that, processing continues only
                // because Running is true.
                m_runRequested = false;
                m_stopRequested = false;
            }
        }

        /// <summary>
        /// m_currentObject is left unchanged here, so a later Process (for example an error
        /// restart) resumes at the object that failed rather than at the start.
        /// </summary>
        void HandleError(String error)
        {
            m_executive.Stop();
            State = ActiveFlowchartState.Error;
            Running = false;

            JetEngine.Instance.OnActiveFlowchartDiagnostics(this, "ERROR: " + error);

            JetEngine.Instance.OnActiveFlowchartError(this, error);

            //update flowchart saved status
            this.MyFlowchart.LastErrorTime = DateTime.Now;
            this.MyFlowchart.LastError = error;
            // The saved error state is updated on every error, while logging and mail below happen
            // only for the first.
            JetEngine.Instance.UpdateFlowchartSavedState(this, LastErrorTime, LastError);

            //only log or notify first error
            if (!m_lastRunFailed)
            {
                ApplicationLog.WriteEntry(EventLogEntryType.Warning,
                        "Flowchart: " + this.Name + "\r\n" +
                        "Error: " + error + ".", "Jet Active Flowchart error.");

                //notify users if configured
                if (!String.IsNullOrEmpty(this.MyFlowchart.ErrorNotificationList) &&
                    SmtpManager.IsReady())
                {
                    // Mail is queued only when a notification list is set and SmtpManager reports
                    // ready.
                    SmtpManager.QueueMessage(new MailMessageSettings(
                        SmtpManager.SplitAddressList(this.MyFlowchart.ErrorNotificationList),
                        "Jet error on " + this.Name,
                        "Jet Active Flowchart Error\r\nFlowchart: " + this.Name + "\r\nError: " + error));
                }

                m_lastRunFailed = true;
            }
        }

        void ExecuteStop()
        {
            // Clearing the flag lets the next error after this stop be logged and mailed again.
            m_lastRunFailed = false;
            m_executive.Stop();
            Running = false;
            State = ActiveFlowchartState.Stopped;

            m_currentObject = null;

            JetEngine.Instance.OnActiveFlowchartDiagnostics(this, "Flowchart stopped.");
        }

        /// <summary>
        /// Returns the first FlowchartStart in Items order, or null when there is none.
        /// </summary>
        FlowchartStart FindStart()
        {
            FlowchartStart start = null;
            foreach (var item in this.MyFlowchart.Items)
            {
                start = item as FlowchartStart;
                if (start != null) { break; }
            }

            return start;
        }
		#endregion

		#region Commands
        public void Run()
        {
            lock (m_lock)
            {
                // Each command clears the opposite flag, so the last of Run and Stop before a
                // Process wins.
                m_runRequested = true; m_stopRequested = false;
            }
        }

        public void Stop()
        {
            lock (m_lock)
            {
                m_stopRequested = true; m_runRequested = false;
            }
        }

        #endregion

        #region Events
        public event EventHandler<StatusChangedEventArgs> StatusChanged;

        void OnStatusChanged(Boolean running)
        {
            if (StatusChanged != null)
            {
                StatusChanged(this, new StatusChangedEventArgs(running));
            }
        }
        #endregion

        #region Comparison functions
        public int CompareTo(object other)
        {
            return CompareTo(other as FlowchartHost);
        }

        /// <summary>
        /// A null or differently typed other returns int.MinValue; otherwise FileName is compared
        /// with the culture-sensitive String.CompareTo.
        /// </summary>
        public int CompareTo(FlowchartHost other)
        {
            //if other was null
            if ((object)other == null || other.GetType() != this.GetType()) { return int.MinValue; }

            //sort by name.
            return this.FileName.CompareTo(other.FileName);
        }

        public override bool Equals(object obj)
        {
            FlowchartHost other = obj as FlowchartHost;
            if (other == null) { return false; } //other was null

            // Equality ignores case under the current culture, so "A.mxf" and "a.mxf" hosts are
            // equal.
            return (this.FileName.Equals(other.FileName, StringComparison.CurrentCultureIgnoreCase));
        }

        public override int GetHashCode()
        {
            // Uses the same comparer as Equals so that equal hosts produce equal hash codes.
            return StringComparer.CurrentCultureIgnoreCase.GetHashCode(this.FileName);
        }

        //comparison operators
        public static bool operator ==(FlowchartHost a, FlowchartHost b)
        {
            // Same reference (including both null) is equal; exactly one null is unequal;
            // otherwise Equals decides.
            if (object.ReferenceEquals(a, b)) { return true; }
            if (((object)a == null) || ((object)b == null)) { return false; }

            return a.Equals(b);
        }

        public static bool operator !=(FlowchartHost a, FlowchartHost b) { return !(a == b); }

        public static bool operator <(FlowchartHost a, FlowchartHost b)
        {
            // A null left operand counts as less than anything, even another null.
            if ((object)a == null) { return true; }

            return a.CompareTo(b) < 0;
        }

        public static bool operator >(FlowchartHost a, FlowchartHost b)
        {
            // A null left operand is never greater.
            if ((object)a == null) { return false; }

            return a.CompareTo(b) > 0;
        }
        #endregion
    }//end FlowchartHost
}
