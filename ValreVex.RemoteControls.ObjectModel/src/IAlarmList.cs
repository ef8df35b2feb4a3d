using ValreVex.Core;
using System;
using System.Collections;
using System.Collections.Generic;

namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// The alarms of one unit, together with the events raised as alarms change state and the
    /// counts shown for them.
    /// </summary>
    public interface IAlarmList : ICollection<IAlarm>, 
        IEnumerable<IAlarm>, 
        IEnumerable
    {
        /// <summary>
        /// Raised whenever an alarm exited the inactive state before being cleared.
        /// </summary>
        event EventHandler<AlarmEventArgs> AlarmInactivated;

        /// <summary>
        /// Raised whenever an alarm has been cleared.
        /// </summary>
        event EventHandler<AlarmEventArgs> AlarmCleared;

        /// <summary>
        /// Raised whenever a New alarm has been generated from the unit.
        /// </summary>
        event EventHandler<AlarmEventArgs> NewAlarm;

        /// <summary>
        /// Raised whenever an alarm has been removed altogether.
        /// </summary>
        event EventHandler<AlarmEventArgs> AlarmRemoved;

        /// <summary>
        /// Raised whenever all alarms are cleared for this unit.
        /// </summary>
        event EventHandler AllAlarmsCleared;

        /// <summary>
        /// Raised whenever a change is made to the unit's alarms.
        /// </summary>
        event EventHandler ActiveAlarmCountChanged;

        /// <summary>
        /// The amount of time since the last alarm
        /// </summary>
        TimeSpan TimeSinceLastAlarm { get; }

        /// <summary>
        /// New, uncleared and active counts are tracked separately because a cleared alarm can
        /// still be active and an inactive one can still be uncleared.
        /// </summary>
        int NewAlarmCount { get; }

        IUnit MyUnit { get; }

        int UnclearedAlarmCount { get; }

        /// <summary>
        /// The critical and warning counts have setters, so the implementation is expected to keep
        /// them consistent with the list contents.
        /// </summary>
        int UnclearedCriticalAlarmCount { get; set; }

        int UnclearedWarningAlarmCount { get; set; }

        int ActiveCriticalAlarmCount { get; set; }

        int ActiveWarningAlarmCount { get; set; }

        bool CanClearAlarms { get; }

        /// <summary>
        /// Removes an alarm from the list.
        /// </summary>
        /// <param name="index">zero based index of the item to remove.</param>
        void Remove(int index);
        /// <summary>
        /// Clears all alarms from the unit.
        /// </summary>
        void ClearAllAlarms();
        /// <summary>
        /// <para>Marks an alarm as cleared.</para>
        /// <para>Cleared alarms will be hidden until they are inactivated</para>
        /// </summary>
        void MarkAsCleared(IAlarm alarm);
        /// <summary>
        /// Marks an alarm as inactive.
        /// Typically this is invoked as a result of a change of state
        /// on a meter or status channel.
        /// </summary>
        /// <param name="alarm">The alarm that has inactivated.</param>
        void MarkAsInactive(IAlarm alarm);
        /// <summary>
        /// Sets all alarms in the list to Cleared/True.
        /// </summary>
        void MarkAllAsCleared();
        /// <summary>
        /// Looks up an alarm by the hash code of a stored alarm.
        /// </summary>
        IAlarm FindByHashCode(int hashCode);
        /// <summary>
        /// Copy returns a separate collection so callers can enumerate it while the list itself
        /// changes.
        /// </summary>
        ICollection<IAlarm> Copy();
        void SetAlarmUpdateTime();
    }
}
