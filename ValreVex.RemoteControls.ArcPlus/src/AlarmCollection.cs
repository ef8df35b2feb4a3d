/*
 * Keeps a unit's alarm list in step with its site. The constructor hooks the site's data-update
 * event, and the handler turns each alarm PID for this unit's site letter into an ArcPlusAlarm,
 * then inserts, clears or deactivates it. Subscribe asks the site to push new, cleared and
 * inactive alarms as they happen. RefreshData empties the list and requests every stored
 * system-alarm slot once, and the replies come back through the same handler. Changes to the list
 * contents take the Sync lock, and InsertSync keeps the list sorted by ListIndex.
 */
using System;
using System.Text;
using System.Threading;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
using ValreVex.RemoteControls.ObjectModel;
using StackExchange.Redis;
namespace ValreVex.RemoteControls.ArcPlus
{
    public class AlarmCollection : AlarmListBase, ISettings
    {
        public override bool CanClearAlarms
        {
            get
            {
                // The answer comes from the permissions the site currently reports, so it can
                // change while the collection lives.
                return MyUnit.MySite.ArcPlus.CurrentPermissions.GetPermission(UserPermissions.ClearLocalAlarms);
            }
        }

        public ushort PidChannelNumber { get { return 0; } }

        public new ArcUnit MyUnit
        {
            // The cast throws InvalidCastException if base.MyUnit holds a unit that is not an
            // ArcUnit.
            get { return (ArcUnit)base.MyUnit; }
            set { base.MyUnit = value; }
        }

        public PidDictionary ArcData { get { return MyUnit.ArcData; } }

        public override int NewAlarmCount
        {
            get
            {
                var count = 0;
                // Counting under Sync keeps the enumeration from racing with the handler's inserts
                // and removals.
                lock (Sync)
                {
                    foreach (var alarm in this)
                    {
                        if (alarm.IsNew)
                        {
                            count++;
                        }
                    }
                }
                return count;
            }
        }

        public AlarmCollection(ArcUnit myArc)
            : base(myArc)
        {
            // From here on, alarm PIDs from the site reach MyArcPlusSite_UnitDataUpdate on
            // whatever thread raises the event.
            MyUnit.MySite.UnitDataUpdate += MyArcPlusSite_UnitDataUpdate;
            CreateDummyAlarmHash();
        }

        public new ArcPlusAlarm this[int index]
        {
            get { return (ArcPlusAlarm)base[index]; }
        }

        public void Insert(ArcPlusAlarm newItem)
        {
            Exception exception = null;
            if (newItem == null)
            {
                throw new ArgumentNullException("newItem");
            }
            // An insert that throws is retried up to 100 times with a 1 ms pause between tries. If
            // every try fails, the last exception is logged and the alarm is dropped without
            // throwing to the caller.
            for (var tryCount = 0; tryCount < 100; tryCount++)
            {
                try
                {
                    InsertSync(newItem);
                }
                catch (Exception ex)
                {
                    exception = ex;
                    Thread.Sleep(1);
                    continue;
                }
                return;
            }
            ApplicationLog.WriteEntry(exception);
        }

        private void InsertSync(ArcPlusAlarm newItem)
        {
            lock (Sync)
            {
                // When the new ListIndex is above the last one, the alarm is appended and the scan
                // is skipped.
                if (Count == 0 || newItem.ListIndex > this[Count - 1].ListIndex)
                {
                    base.Add(newItem);
                }
                else
                {
                    for (var i = 0; i < Count; i++)
                    {
                        // The new alarm goes before the first item whose ListIndex is equal or
                        // greater, so on a tie it lands ahead of the existing one. For indexes [0,
                        // 2, 5] and a new 3, the loop stops at i = 2 and gives [0, 2, 3, 5].
                        // Reaching this branch means the last item already qualifies, so the loop
                        // always inserts.
                        if (this[i].ListIndex >= newItem.ListIndex)
                        {
                            Insert(i, newItem);
                            break;
                        }
                    }
                }
               SendAlarmToRedis(newItem);

            }
        }

        void SendAlarmToRedis(ArcPlusAlarm newAlarm)
        {
        }

        private void CreateDummyAlarmHash()
        {
        }
        public void PrepareData()
        {

        }

        public void RefreshDataWithoutClear()
        {
            lock (Sync)
            {
                // The list is emptied here too, before the requests go out.
                Clear();
            }
            // Update list of alarms
            for (ushort i = 0; i < AlarmData.MaxAlarms; i++)
            {
                // One one-shot request is queued per slot from 0 to MaxAlarms - 1, after the lock
                // is released. Each reply arrives as a SystemAlarm PID whose channel becomes the
                // alarm's ListIndex.
                MyUnit.MySite.Connection.QueueMessage(new MsgSubscribeOneShot(new Pid(PidParameter.SystemAlarm, i)),
                    MyUnit.SiteLetter);
            }
        }

        public void RefreshData()
        {
            lock (Sync)
            {
                Clear();
                RemoveRedisAlarms();
            }
            // Update list of alarms
            for (ushort i = 0; i < AlarmData.MaxAlarms; i++)
            {
                MyUnit.MySite.Connection.QueueMessage(new MsgSubscribeOneShot(new Pid(PidParameter.SystemAlarm, i)),
                    MyUnit.SiteLetter);
            }
        }

         public void CreateDefaultData()
        {
            lock (Sync)
            {
                Clear();
                RemoveRedisAlarms();
            }
        }

        private void RemoveRedisAlarms()
        {
        }

        internal void Subscribe()
        {
            // Subscribe to Alarms
            MyUnit.MySite.Connection.QueueMessage(new MsgSubscribeRealTime(new Pid(PidParameter.CurrentAlarmNew)),
                MyUnit.SiteLetter);
            // These real-time subscriptions feed the CurrentAlarmNew, CurrentAlarmClear and
            // CurrentInactiveAlarm cases of the handler.
            MyUnit.MySite.Connection.QueueMessage(new MsgSubscribeRealTime(new Pid(PidParameter.CurrentAlarmClear)),
                MyUnit.SiteLetter);
            MyUnit.MySite.Connection.QueueMessage(new MsgSubscribeRealTime(new Pid(PidParameter.CurrentInactiveAlarm)),
                MyUnit.SiteLetter);
        }

        public void RenumberList()
        {
            lock (Sync)
            {
                for (var i = 0; i < Count; i++)
                {
                    // ListIndex is set to each alarm's position, so afterwards the indexes run
                    // from 0 to Count - 1 with no gaps or ties.
                    this[i].ListIndex = i;
                }
            }
        }

        public override void ClearAllAlarms()
        {
            // The request goes out with an empty payload through SendCommand rather than being
            // queued on the connection. The local list is not changed here.
            MyUnit.SendCommand(new MsgSetParameter(new Pid(PidParameter.ClearAfter), new byte[0]));
        }

        public void SendNewAlarm(ArcPlusAlarm alarm)
        {
            if (alarm == null)
            {
                throw new ArgumentNullException("alarm");
            }
            // The alarm is serialized with CreateAlarmData, the same layout that is parsed when a
            // site alarm arrives.
            MyUnit.MySite.Connection.QueueMessage(
                new MsgSetParameter(new Pid(PidParameter.CurrentAlarmUpdate), alarm.CreateAlarmData().GetBytes()),
                MyUnit.SiteLetter);
        }

		void MyArcPlusSite_UnitDataUpdate(object sender, DataUpdateEventArgs e)
		{
			try
			{
				// PIDs from other blocks or from another site letter are ignored, so several units
				// can share one site's event.
				if (e.PidValue.Pid.BlockId == PidBlockID.Alarm && e.SiteLetter == MyUnit.SiteLetter)
				{
					switch (e.PidValue.Pid.Parameter)
					{
						case PidParameter.CurrentAlarmNew:
							// A new alarm gets ListIndex 0, so InsertSync puts it at the front,
							// ahead of any existing index 0. Trimming then drops items from the
							// end until Count is at most MaxAlarms, and renumbering shifts the
							// rest up by one. With a full list, the alarm at the end is discarded.
							var newAlarm = new ArcPlusAlarm(this, 0, e.PidValue.Data);
							newAlarm.IsNew = true;
							Insert(newAlarm);
							while (Count > AlarmData.MaxAlarms)
							{
								RemoveAt(Count - 1);
							}
							RenumberList();
							LastAlarmReceivedTime = DateTime.Now;
							OnNewAlarm(new AlarmEventArgs(newAlarm));
							break;

						case PidParameter.CurrentAlarmClear:
							var clearedAlarm = new ArcPlusAlarm(this, 0, e.PidValue.Data);
							// An AlarmId of 65534 clears every alarm in the list; any other id
							// clears only the matching alarm.
							if (clearedAlarm.AlarmId == 65534)
								MarkAllAsCleared();
							else
								MarkAsCleared(clearedAlarm);
							
							break;

						case PidParameter.CurrentInactiveAlarm:
							var inactiveAlarm = new ArcPlusAlarm(this, 0, e.PidValue.Data);
							MarkAsInactive(inactiveAlarm);
							break;

						case PidParameter.SystemAlarm:
							// A stored slot keeps its PID channel as ListIndex. System-type alarms
							// and alarms dated before the year 2000 are inserted already marked as
							// cleared.
							var alarm = new ArcPlusAlarm(this, e.PidValue.Pid.Channel, e.PidValue.Data);
							if (alarm.AlarmType == ObjectModel.AlarmType.System || alarm.AlarmUtcTime.Year < 2000)
							{
								alarm.Cleared = true;
							}
							Insert(alarm);
							break;

						case PidParameter.CurrentDeviationClear:
						// Deviation PIDs are accepted but change nothing in the list.
						case PidParameter.CurrentDeviationNew:
							break;
					}
					UpdateRedisAlarmCounts();
				}
			}
			catch (Exception ex)
			{
				// Failures are logged here, so an exception never propagates back to the code
				// raising the site's event.
				ApplicationLog.WriteEntry(ex);
			}
		}
				void UpdateRedisAlarmCounts()
        {
        }

        void RedisPublishClearAlarm(ArcPlusAlarm clearedAlarm)
        {
        }

        public override void MarkAsInactive(IAlarm alarm)
        {
            base.MarkAsInactive(alarm);
        }

        void RedisPublishInactiveAlarm(ArcPlusAlarm inactiveAlarm)
        {
        }
    }
}
