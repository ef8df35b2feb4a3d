using System;
using System.Xml.Schema;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.Snmp
{
    /// <summary>
    /// Represents an alarm list for the SNMP protocol.
    /// </summary>
    public class SnmpAlarmList : AlarmListBase
    {
        /// <summary>
        /// Gets a value indicating whether the alarm list is capable of clearing all of its alarms.
        /// </summary>
        public override bool CanClearAlarms
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Clears all alarms.
        /// </summary>
        public override void ClearAllAlarms()
        {
            //NOTE: this just clears the local state of the alarms.  This is necessary
            //      since we have no manual way of clearing the alarms remotely.

            //Clear alarm(s)
            foreach (IAlarm alarm in this)
            {
                // Every alarm in the list is cleared, not only SNMP ones. No per-alarm cleared
                // event is raised; there is only the single event below.
                alarm.Cleared = true;
                alarm.ClearedTime = DateTime.UtcNow;
                alarm.IsNew = false;
            }

            //Tell everyone
            OnAllAlarmsCleared();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SnmpAlarmList"/> class.
        /// </summary>
        /// <param name="myUnit">The <see cref="SnmpUnit"/> that this alarmlist belongs to</param>
        public SnmpAlarmList(SnmpUnit myUnit)
            : base(myUnit)
        {
        }

        /// <summary>
        /// Called by SnmpAlarm.ClearAlarm after the alarm has set its own cleared state.
        /// </summary>
        internal void HandleClearAlarm(IAlarm alarm)
        {
            OnAlarmCleared(new AlarmEventArgs(alarm));
        }

        internal void HandleNewAlarm(IAlarm alarm)
        {
            // Set before the event is raised, so handlers read the new time.
            LastAlarmReceivedTime = DateTime.Now;
            OnNewAlarm(new AlarmEventArgs(alarm));
        }
    }
}
