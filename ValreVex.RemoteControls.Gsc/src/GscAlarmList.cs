/*
 * Keeps a Gsc unit's alarm list in step with the device. A notification with alarms adds one alarm
 * if none with the same hash code is listed and raises the new-alarm event, while a notification
 * with a zero count empties the list. LoadAlarmList reconciles the list against a full queue by
 * marking, matching and removing. ClearAllAlarms sends a clear request to the unit and marks the
 * local alarms cleared.
 */
using System;
using System.Collections.Generic;

using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.Gsc.Protocol;
using ValreVex.RemoteControls.Gsc.Configuration;

namespace ValreVex.RemoteControls.Gsc
{
    public class GscAlarmList
        : AlarmListBase
    {
        public GscAlarmList(GscUnit myUnit)
            : base(myUnit) { }

        /// <summary>
        /// Users at SecurityLevel.FourthLevel cannot clear alarms; any other active level can.
        /// </summary>
        public override bool CanClearAlarms
        {
            get
            {
                return (MyUnit.MySite.ActiveUserLevel != SecurityLevel.FourthLevel);
            }
        }

        /// <summary>
        /// Hides the base property with a GscUnit-typed view; the getter's cast throws if the base
        /// holds a unit of another type.
        /// </summary>
        public new GscUnit MyUnit
        {
            get
            {
                return (GscUnit)base.MyUnit;
            }
            set
            {
                base.MyUnit = value;
            }
        }

        /// <summary>
        /// Local alarms are marked cleared right after the packet is sent, without waiting for a
        /// reply, and stay in the list with Cleared set rather than being removed.
        /// </summary>
        public override void ClearAllAlarms()
        {
            var packet = new Packet(PacketType.ClearAlarm, MyUnit.CreatePacketAddress());
            MyUnit.MySite.Connection.SendPacket(packet);

            foreach (var alarm in this)
            {
                alarm.Cleared = true;
                alarm.ClearedTime = DateTime.UtcNow;
                alarm.IsNew = false;
            }

            OnAllAlarmsCleared();
        }

        public new GscAlarm this[int index]
        {
            get
            {
                return (GscAlarm)base[index];
            }
        }

        /// <summary>
        /// Duplicates are found by hash code, so a repeated notification for an alarm already
        /// listed neither adds it nor raises the new-alarm event.
        /// </summary>
        internal void HandleAlarmNotification(AlarmNotification packet)
        {
            if (packet.AlarmCount > 0)
            {
                GscAlarm alarm = GscAlarm.CreateAlarm(this, packet.Alarm);

                if (FindByHashCode(alarm.GetHashCode()) == null)
                {
                    alarm.IsNew = true;
                    LastAlarmReceivedTime = DateTime.Now;

                    Add(alarm);

                    if (alarm.IsNew)
                    {
                        OnNewAlarm(new AlarmEventArgs(alarm));
                    }
                }
            }
            else  // No active alarms.
            {
                Clear();
                OnAllAlarmsCleared();
            }
        }

        /// <summary>
        /// Mark-and-sweep reconciliation: mark all, unmark those found in the queue, add unmatched
        /// queue entries, then remove the still-marked ones. For a list A, B and a queue B, C, A is
        /// removed, B kept and C added. Alarms added here raise no new-alarm event.
        /// </summary>
        internal void LoadAlarmList(AlarmQueue alarms)
        {
            // An empty queue against a non-empty list takes this short path, which also raises the
            // all-cleared event; an empty queue against an empty list falls through and the loops
            // do nothing.
            if ((alarms.Alarms.Length == 0) && (this.Count > 0))
            {
                Clear();
                OnAllAlarmsCleared();

                return;
            }

            foreach (var item in this)
            {
                ((GscAlarm)item).PendingRemoval = true;
            }

            foreach (var item in alarms.Alarms)
            {
                var alarm = GscAlarm.CreateAlarm(this, item);
                var existing = (GscAlarm)FindByHashCode(alarm.GetHashCode());

                if (existing == null)
                {
                    // A newly created alarm starts with PendingRemoval false, so it survives the
                    // sweep below.
                    Add(alarm);
                }
                else
                {
                    existing.PendingRemoval = false;
                }
            }

            // Removals are gathered first and done after the loop, so the list is not changed
            // while it is being enumerated.
            var itemsForRemoval = new List<GscAlarm>();

            foreach (var item in this)
            {
                var alarm = (GscAlarm)item;

                if (alarm.PendingRemoval)
                {
                    itemsForRemoval.Add(alarm);
                }
            }

            foreach (var alarm in itemsForRemoval)
            {
                Remove(alarm);
            }
        }
    }
}
