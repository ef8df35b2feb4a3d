/*
 * Represents an alarm that belongs to an AlarmList and can be cleared or made inactive. Clearing
 * first asks the unit's site to clear the alarm's id, then marks it cleared in the list.
 * Inactivation stays inside the list and refreshes its Redis counts.
 */
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcSolo
{
	public class Alarm : UniqueAlarm<AlarmList>, IClearableAlarm
	{
		public Alarm(AlarmList list): base(list)
		{
			ChannelName = "";
			Message = "";
		}

		public override void ClearAlarm()
		{
			ArcSoloSite site = MyAlarmList.MyUnit.MySite as ArcSoloSite;
			site.ClearAlarm(AlarmId);
			MyAlarmList.MarkAsCleared(this);
			RedisPublishClearAlarm(this);
		}

		public void InactiveateAlarm()
		{
			MyAlarmList.MarkAsInactive(this);
			MyAlarmList.UpdateRedisAlarmCounts();
			RedisPublishInactiveAlarm(this);
		}

		/// <summary>
		/// Two alarms are equal when their AlarmId values match; ChannelName and Message are
		/// ignored, and a null argument throws.
		/// </summary>
		public bool Equals(Alarm other)
		{
			return (AlarmId == other.AlarmId);
		}

		protected override byte[] GetBytes()
		{
			return new byte[10];
		}

		#region RedisPublish Interface
		private void RedisPublishClearAlarm(Alarm clearedAlarm)
		{
		}

		private void RedisPublishInactiveAlarm(Alarm inactiveAlarm)
		{
		}
		#endregion
	}
}
