/*
 * Turns meter and status flags reported for an ARC-16 unit into alarm records, and retires them
 * when the flags drop. HandleMeterAlarm and HandleStatusAlarm either create a new active alarm
 * through the private Add, or walk the list under the Sync lock and mark matching active alarms
 * inactive with a UTC timestamp. Clearing all alarms first marks the list's records cleared, then
 * asks the unit to clear its own.
 */
using System;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.Arc16
{
    // *****This class should not have a default (empty) constructor*****
    public class Arc16AlarmList : AlarmListBase
    {
        // Public constructor

        public Arc16AlarmList(Arc16Unit myUnit)
            : base(myUnit)
        {
            // Nothing here
        }

        // *****Public properties*****

        public override bool CanClearAlarms
        {
            get { return true; }
        }

        /// <summary>
        /// Hides the base property with the ARC-16 type; the setter passes straight through, so
        /// both views read the same stored unit.
        /// </summary>
        public new Arc16Unit MyUnit
        {
            get { return (Arc16Unit)base.MyUnit; }
            protected set { base.MyUnit = value; }
        }

        // *****Public methods*****

        public override void ClearAllAlarms()
        {
            base.MarkAllAsCleared();
            MyUnit.ClearAlarms();
        }

        // *****Internal methods*****

        internal void HandleMeterAlarm(int channel, string label, bool high, bool low)
        {
            if (high || low)
            {
                // High wins when both flags are set: one HighLimit alarm is created and the low
                // condition is not recorded.
                string msg = high ? "Meter high alarm on " : "Meter low alarm on ";
                msg += label;
                Add(channel, label, high ? AlarmType.HighLimit : AlarmType.LowLimit, msg);
            }
            else
            {
                // Holding Sync while enumerating keeps other code that locks the same object from
                // changing the list mid-walk.
                lock (Sync)
                {
                    foreach (IAlarm a in this)
                    {
                        if (a.Channel == channel && a.Disposition == AlarmDisposition.Active)
                        {
                            // In this branch both flags are false, so every active high- or
                            // low-limit alarm on the channel is retired, while a Status alarm on
                            // that channel is left alone.
                            if ((a.AlarmType == AlarmType.HighLimit && !high) || (a.AlarmType == AlarmType.LowLimit && !low))
                                MarkAsInactive(a);
                        }
                    }
                }
            }
        }

        internal void HandleStatusAlarm(int channel, string label, bool inAlarm)
        {
            if (inAlarm)
            {
                // The label serves as both the channel name and the whole message.
                Add(channel, label, AlarmType.Status, label);
            }
            else
            {
                lock (Sync)
                {
                    foreach (IAlarm a in this)
                    {
                        if (a.Channel == channel && a.AlarmType == AlarmType.Status &&
                            a.Disposition == AlarmDisposition.Active)
                            MarkAsInactive(a);
                    }
                }
            }
        }

        public override void MarkAsInactive(IAlarm alarm)
        {
            if (alarm == null) throw new ArgumentNullException("alarm");
            // InactiveTime is stamped in UTC before the base class handles the change.
            alarm.InactiveTime = DateTime.UtcNow;
            base.MarkAsInactive(alarm);
        }

        // *****Private methods*****

        private void Add(int channel, string label, AlarmType alarmType, string message)
        {
            Arc16Alarm alarm = new Arc16Alarm(this);
            alarm.Channel = channel;
            alarm.ChannelName = label;
            alarm.AlarmUtcTime = DateTime.UtcNow;
            alarm.AlarmType = alarmType;
            alarm.Disposition = AlarmDisposition.Active;
            // Alarms raised while the site is not connected are stored but do not update
            // LastAlarmReceivedTime or raise NewAlarm.
            alarm.IsNew = MyUnit.MySite.SiteConnectionState == SiteConnectionState.Connected;
            alarm.Severity = AlarmSeverity.Warning;
            alarm.Message = message;
            // Packs the alarm type above the low eight bits: an AlarmType of value 2 on channel 5
            // gives (2 << 8) + 5 = 517.
            alarm.SourceIndex = (((int)alarmType) << 8) + channel;
            Add(alarm);
            if (alarm.IsNew)
            {
                LastAlarmReceivedTime = DateTime.Now;
                OnNewAlarm(new AlarmEventArgs(alarm));
            }
        }
    }
}
