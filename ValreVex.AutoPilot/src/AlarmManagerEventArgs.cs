/*
 * Carries one alarm as the payload of an alarm manager event.
 */
using System;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot
{
    class AlarmManagerEventArgs : EventArgs
    {
        public IAlarm Alarm { get; private set; }

        public AlarmManagerEventArgs(IAlarm alarm)
        {
            Alarm = alarm;
        }
    }
}
