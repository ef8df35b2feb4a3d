using ValreVex.RemoteControls.ObjectModel;

using System.Collections.Generic;
using System;



namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// This class is a base for the alarm list class in any remote
    /// control site object model. Basically it makes the alarm list thread
    /// safe and also provides events for when alarms get added or cleared.
    /// Additional functionality available in a specific implementation of
    /// a remote control site, such as the rv site, may be provided in
    /// its own concrete object implementation. Specifically, this object
    /// behaves like a generic collection, and does not provide any disk
    /// access of any kind; A remote control site that needs to store and
    /// retrieve its alarms from disk would need a separate implementation
    /// to accomplish that task. The goal here is to provide a base class
    /// that includes as much code as possible, but still only provides
    /// code that is relevant to all or most site object models.
    /// </summary>
    public abstract class AlarmListBase : System.Collections.ObjectModel.Collection<IAlarm>, IAlarmList
    {
        #region Events ****************************************************

        /// <summary>
        /// This event get fired when an alarm is marked as inactive.
        /// </summary>
        public event EventHandler<AlarmEventArgs> AlarmInactivated;
        public event EventHandler<AlarmEventArgs> AlarmCleared;
        public event EventHandler<AlarmEventArgs> NewAlarm;
        public event EventHandler<AlarmEventArgs> AlarmRemoved;
        public event EventHandler AllAlarmsCleared;
        public event EventHandler ActiveAlarmCountChanged;

        #endregion

        /// <summary>
        /// These cached counts are returned instead of scanning the list while the site is
        /// PollConnected, because the setters are then the source of the counts.
        /// </summary>
        private int m_UnclearedCriticalAlarmCount;
        private int m_UnclearedWarningAlarmCount;
        private int m_ActiveCriticalAlarmCount;
        private int m_ActiveWarningAlarmCount;

        #region Properties ************************************************

        /// <summary>
        /// This starts at DateTime.MaxValue, so TimeSinceLastAlarm is a large negative span until a
        /// derived class sets a real time.
        /// </summary>
        protected DateTime LastAlarmReceivedTime { get; set; }

        /// <summary>
        /// This gets the amount of time that has ellapsed since the last
        /// alarm was received. Derived objects should try to make this
        /// accurate, even if SetAlarmUpdateTime isn't being managed. This
        /// will then allow for use of alarm time, if alarm append time is
        /// not being reported by the remote site.
        /// </summary>
        public TimeSpan TimeSinceLastAlarm
        {
            get
            {
                return (DateTime.Now - LastAlarmReceivedTime);
            }
        }


        /// <summary>
        /// This counts the number of new alarms and returns the result.
        /// </summary>
        public virtual int NewAlarmCount
        {
            get
            {
                int newAlarmCount = 0;
                // The list is locked so the count is not taken while another thread adds or
                // removes alarms.
                lock (Sync)
                {
                    foreach (IAlarm alarm in this)
                    {
                        // Just count the new ones. 
                        if (alarm.IsNew)
                        {
                            newAlarmCount++;
                        }
                    }
                }
                return newAlarmCount;
            }
        }


        /// <summary>
        /// This is a reference to the IUnit that owns this alarm list. Useful
        /// for interrogating the containing site, or otherwise monkeying with
        /// things.
        /// </summary>
        public IUnit MyUnit { get; protected set; }

        /// <summary>
        /// This returns the number of alarms in this list that have not yet
        /// been cleared.
        /// </summary>
        public int UnclearedAlarmCount
        {
            get
            {
                int unclearedNonControllingAlarmCount = 0;

                // While PollConnected, the total comes from the two cached counts rather than from
                // the list.
                if( MyUnit.MySite.SiteConnectionState == SiteConnectionState.PollConnected)
                    return UnclearedCriticalAlarmCount + UnclearedWarningAlarmCount;



                lock (Sync)
                {
                    foreach (IAlarm alarm in this)
                    {
                        // The list is walked without holding the lock, but Sync is a plain Monitor
                        // lock, so this is reentrant on the same thread.
                        if (alarm.AlarmType != AlarmType.Invalid)
                        {                            
                            // just count the uncleared ones
                            if (!alarm.Cleared)
                            {
                                DateTime timeCheck = alarm.AlarmUtcTime;
                                // Alarms whose time falls outside the years 2001 to 2099 are not
                                // counted. Single & is used, so both sides are always evaluated.
                                if (timeCheck.Year > 2000 & timeCheck.Year < 2100)
                                {
                                    unclearedNonControllingAlarmCount++;
                                }
                            }
                        }
                    }
                }
                return unclearedNonControllingAlarmCount;
            }
        }


        /// <summary>
        /// This returns the number of critical alarms in this list that have
        /// not yet been cleared.
        /// </summary>
        public int UnclearedCriticalAlarmCount
        {
            get
            {
                int unclearedCriticalAlarmCount = 0;
                lock (Sync)
                {
                    if (MyUnit.MySite.SiteConnectionState == SiteConnectionState.PollConnected)
                        return m_UnclearedCriticalAlarmCount;                   


                    foreach (IAlarm alarm in this)
                    {
                        if (alarm.AlarmType != AlarmType.Invalid)
                        {
                            // just count the uncleared ones
                            if (!alarm.Cleared)
                            {
                                // Reset-severity alarms are counted together with critical ones.
                                if (alarm.Severity == AlarmSeverity.Critical || alarm.Severity == AlarmSeverity.Reset)
                                    unclearedCriticalAlarmCount++;
                            }
                        }
                    }

                    // A full scan refreshes the cache, so a later PollConnected read starts from
                    // the last scanned value.
                    m_UnclearedCriticalAlarmCount = unclearedCriticalAlarmCount;
                }
                return unclearedCriticalAlarmCount;
            }
            set
            {
                if (m_UnclearedCriticalAlarmCount != value)
                {
                    m_UnclearedCriticalAlarmCount = value;
                    // Changing a cached count raises NewAlarm with a null alarm, so handlers must
                    // accept a null Alarm.
                    OnNewAlarm(new AlarmEventArgs(null));
                }
            }
        }

        /// <summary>
        /// This returns the number of warning alarms in this list that have
        /// not yet been cleared.
        /// </summary>
        public int UnclearedWarningAlarmCount
        {
            get
            {
                int unclearedWarningAlarmCount = 0;
                lock (Sync)
                {
                    if (MyUnit.MySite.SiteConnectionState == SiteConnectionState.PollConnected)
                        return m_UnclearedWarningAlarmCount;                    

                    foreach (IAlarm alarm in this)
                    {
                        if (alarm.AlarmType != AlarmType.Invalid)
                        {
                            // just count the uncleared ones
                            if (!alarm.Cleared && alarm.Severity == AlarmSeverity.Warning)
                            {
                                unclearedWarningAlarmCount++;
                            }
                        }
                    }
                    m_UnclearedWarningAlarmCount = unclearedWarningAlarmCount;
                }
                return unclearedWarningAlarmCount;
            }
            set
            {
                if (m_UnclearedWarningAlarmCount != value)
                {
                    m_UnclearedWarningAlarmCount = value;
                    OnNewAlarm(new AlarmEventArgs(null));
                }
            }
        }


        protected object Sync { get; private set; }

        #endregion


        #region Methods ***************************************************


        public abstract bool CanClearAlarms { get; }
        public abstract void ClearAllAlarms();


        private int CountAlarmDisposition(int Count, AlarmDisposition disposition, AlarmSeverity severity)
        {
            int global = 0;
            lock (Sync)
            {
                // While PollConnected, the passed cached value is returned unchanged. Otherwise
                // the cached value is ignored and the list is counted.
                if (MyUnit.MySite.SiteConnectionState == SiteConnectionState.PollConnected)
                    return Count;

                // get the current count from all meter channels, regardless of cleared 
                // or not cleared, and calculate the active critical alarems...
                foreach (IAlarm alarm in this)
                {
                    if (alarm.AlarmType != AlarmType.Invalid
                            && alarm.Disposition == disposition
                            && alarm.Severity == severity)
                    {
                        global++;
                    }
                }
            }
            return global;
        }

        /// <summary>        
        /// This is a count of the number of critical alarms that are
        /// currently active. An active alarm is one whose condition has not yet
        /// passed. Note that an alarm that is not cleared may have passed
        /// and be considered 'inactive'.
        /// </summary>
        public int ActiveCriticalAlarmCount
        {
            get
            {
                return CountAlarmDisposition(m_ActiveCriticalAlarmCount, AlarmDisposition.Active, AlarmSeverity.Critical);
            }
            set
            {
                // This setter raises the event even when the value is unchanged, unlike the
                // uncleared-count setters.
                m_ActiveCriticalAlarmCount = value;
                OnAlarmActiveCountChanged();
            }
        }


        /// <summary>        
        /// This is a count of the number of warning alarms that are
        /// currently active. An active alarm is one whose condition has not yet
        /// passed. Note that an alarm that is not cleared may have passed
        /// and be considered 'inactive'.
        /// </summary>
        public int ActiveWarningAlarmCount
        {
            get
            {
                return CountAlarmDisposition(m_ActiveWarningAlarmCount, AlarmDisposition.Active, AlarmSeverity.Warning);
            }
            set
            {
                m_ActiveWarningAlarmCount = value;
                OnAlarmActiveCountChanged();
            }
        }


        /// <summary>
        /// Makes the alarm list and thread safe.
        /// </summary>
        protected AlarmListBase(IUnit myUnit)
        {
            // Sync must exist before any locked member runs, so it is created first.
            Sync = new object();
            MyUnit = myUnit;
            LastAlarmReceivedTime = DateTime.MaxValue;
        }


        /// <summary>
        /// This indexer is read-only under the lock and hides the base indexer; a setter reached
        /// through the base type bypasses the lock.
        /// </summary>
        public IAlarm this[int index]
        {

            get
            {
                lock (Sync)
                {
                    return (base[index]);
                }
            }
        }


        /// <summary>
        /// This adds an alarm to the list. This is thread-safe.
        /// </summary>
        /// <param name="newItem"> </param>
        public void Add(IAlarm newItem)
        {
            lock (Sync)
            {
                base.Add(newItem);
            }
        }


        /// <summary>
        /// This removes an alarm, if it exists, at the specified index.
        /// </summary>
        /// <param name="index"> </param>
        public void Remove(int index)
        {
            // The bounds check and the event both run outside the lock. The event fires before
            // removal, so handlers still see the alarm in the list.
            if ((index >= 0) && (index < this.Count))
            {
                OnAlarmRemoved(new AlarmEventArgs(this[index]));
                lock (Sync)
                {
                    RemoveAt(index);
                }
            }
        }


        /// <summary>
        /// This changes a given alarm from current to past in this list. This
        /// does nothing if there is no matching alarm in this list. This is
        /// thread-safe.
        /// </summary>
        /// <param name="alarm">the alarm to be marked as cleared.</param>
        public void MarkAsCleared(IAlarm alarm)
        {
            if (alarm == null)
            {
                throw new ArgumentNullException("alarm");
            }

            lock (Sync)
            {
                int index = this.IndexOf(alarm);
                if (index >= 0)
                {

                    // Only cleared times in the years 2001 to 2099 are applied. Any other time
                    // leaves the alarm uncleared with no event.
                    if (alarm.ClearedTime.Year > 2000)
                    {
                        if (alarm.ClearedTime.Year < 2100)
                        {

                            // The update is written through the stored element found by IndexOf
                            // (so by Equals), which may be a different instance from the argument.
                            this[index].Cleared = true;
                            this[index].ClearedTime = alarm.ClearedTime;
                            this[index].IsNew = false;

                            // AlarmCleared is raised while Sync is held, so handlers that block
                            // can stall other threads using the list.
                            OnAlarmCleared(new AlarmEventArgs(this[index]));
                        }
                    }
                }

            }
        }


        /// <summary>
        /// This currently does nothing; the last alarm received time is not
        /// updated here.
        /// </summary>
        public void SetAlarmUpdateTime()
        {
        }


        public virtual void MarkAsInactive(IAlarm alarm)
        {
            if (alarm == null)
                throw new ArgumentNullException("alarm");

            lock (Sync)
            {
                int index = this.IndexOf(alarm);
                if (index >= 0)
                {
                    this[index].Disposition = AlarmDisposition.Inactive;
                    this[index].InactiveTime = alarm.InactiveTime;
                    OnAlarmInactivated(new AlarmEventArgs(this[index]));
                }
            }
        }



        /// <summary>
        /// This method marks all alarms as cleared and clears the NewAlarm
        /// property.
        /// </summary>
        public void MarkAllAsCleared()
        {
            lock (Sync)
            {
                foreach (IAlarm alarm in this)
                {
                    alarm.Cleared = true;
                    // Every alarm gets the same local time, including alarms that were already
                    // cleared.
                    alarm.ClearedTime = DateTime.Now;
                    alarm.IsNew = false;
                }
            }

            // The event is raised after the lock is released.
            OnAllAlarmsCleared();
        }


        /// <summary>
        /// This returns the alarm with the given hash code, or null if there
        /// is none.
        /// </summary>
        public IAlarm FindByHashCode(int hashCode)
        {
            lock (Sync)
            {
                foreach (IAlarm alarm in this)
                {
                    // This returns the first match. Hash codes can collide, so this may return a
                    // different alarm with the same hash.
                    if (alarm.GetHashCode() == hashCode)
                    {
                        return alarm;
                    }
                }
            }

            return null;

        }


        public System.Collections.Generic.ICollection<IAlarm> Copy()
        {
            // This is a snapshot: the list is new, but the alarm objects are shared with this
            // collection.
            List<IAlarm> alarmsCopy = new List<IAlarm>();
            lock (Sync)
            {
                foreach (IAlarm alarm in this)
                {
                    alarmsCopy.Add(alarm);
                }
            }

            return alarmsCopy;
        }


        /// <summary>
        /// This attempts to find an existing alarm of the same meter type,
        /// and returns a reference to it if found. If not found, it returns
        /// null.
        /// </summary>
        /// <param name="chan"></param>
        /// <param name="meterAlarm"> </param>
        /// <returns></returns>
        public IAlarm FindExistingActiveAlarm(int chan, bool meterAlarm)
        {
            lock (Sync)
            {
                for (int i = 0; i < this.Count; i++)
                {

                    // Meter (high and low limit) alarms match a meter lookup, and status alarms
                    // match a status lookup. Other types never match.
                    DateTime inactivetime = this[i].InactiveTime;
                    int ptr = this[i].Channel;
                    bool isMeterAlarm = false;
                    bool isStatusAlarm = false;
                    AlarmType alarmtype = this[i].AlarmType;
                    switch (alarmtype)
                    {
                        case AlarmType.HighLimit:
                        case AlarmType.LowLimit:
                            isMeterAlarm = true;
                            break;
                        case AlarmType.Status:
                            isStatusAlarm = true;
                            break;
                    }

                    if (ptr == chan)
                    {
                        bool sameType = false;
                        if (meterAlarm && isMeterAlarm) sameType = true;
                        if (!meterAlarm && isStatusAlarm) sameType = true;

                        if (sameType)
                        {
                            // An inactive time outside the years 2000 to 2100 means the alarm is
                            // still active, so the first such match is returned.
                            if (inactivetime.Year < 2000 || inactivetime.Year > 2100)
                            {
                                return this[i];
                            }
                        }
                    }
                }
            }

            return null;
        }
        #endregion


        #region Event wrappers *******************************************

        protected void OnAlarmCleared(AlarmEventArgs e)
        {
            if (AlarmCleared != null)
                AlarmCleared(this, e);
        }


        /// <summary>
        /// This is public so that code outside the list can signal count changes.
        /// </summary>
        public void OnNewAlarm(AlarmEventArgs e)
        {
            if (NewAlarm != null)
                NewAlarm(this, e);
        }


        protected void OnAlarmRemoved(AlarmEventArgs e)
        {
            if (AlarmRemoved != null)
                AlarmRemoved(this, e);
        }


        protected void OnAllAlarmsCleared()
        {
            if (AllAlarmsCleared != null)
                AllAlarmsCleared(this, new EventArgs());
        }


        public void OnAlarmInactivated(AlarmEventArgs e)
        {
            if (AlarmInactivated != null)
                AlarmInactivated(this, e);
        }


        protected void OnAlarmActiveCountChanged()
        {
            if (ActiveAlarmCountChanged != null)
                ActiveAlarmCountChanged(this, new EventArgs());
        }

        #endregion
    }
}
