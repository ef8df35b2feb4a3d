/*
 * Carries the alarm an alarm-list event concerns; AlarmListBase's count setters raise NewAlarm
 * with a null Alarm.
 */
using System;

namespace ValreVex.RemoteControls.ObjectModel
{
    public class AlarmEventArgs : EventArgs
    {
        public IAlarm Alarm { get; private set; }

        public AlarmEventArgs(IAlarm alarm)
        {
            this.Alarm = alarm;
        }        
    }
}
