/*
 * A two-state input channel: a boolean value with on and off labels and colours, a current label,
 * warning and critical alarm flags, a status alarm state and an event for new statuses.
 */
using System;
using System.Drawing;

namespace ValreVex.RemoteControls.ObjectModel
{
    public interface IStatusChannel : IInputChannel, IChannel, IUnitValueProvider
    {
        string LabelOn { get; set; }

        string LabelOff { get; set; }

        bool Value { get; set; }

        Color ColorOn { get; set; }

        Color ColorOff { get; set; }

        bool CriticalAlarmStatus { get; }

        bool WarningAlarmStatus { get; }

        string CurrentLabel { get; }

		StatusAlarmState AlarmState { get; }
		
        event EventHandler<NewStatusEventArgs> NewStatus;
    }
}
