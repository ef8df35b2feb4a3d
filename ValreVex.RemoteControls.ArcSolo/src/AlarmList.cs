/*
 * Holds the alarms of one ArcSolo unit. Add appends an alarm and raises the new-alarm event only
 * when the caller flags the alarm as new; it then passes the alarm and the updated counts to the
 * Redis methods. Clearing all alarms is handed to the unit's site, and ContainsAlarm finds an
 * alarm's position by AlarmId.
 */
using ValreVex.Core;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ArcSolo.Properties;

namespace ValreVex.RemoteControls.ArcSolo
{
	public class AlarmList : AlarmListBase
	{
		private ArcSoloBaseUnit m_Unit;

		public AlarmList(ArcSoloBaseUnit unit) : base(unit)
		{
			m_Unit = unit;
		}

		#region AlarmListBase Overrides

		public override void ClearAllAlarms()
		{
			ArcSoloSite site = MyUnit.MySite as ArcSoloSite;
			site.ClearAllAlarms();
			UpdateRedisAlarmCounts();
		}
		
		public override bool CanClearAlarms => true;
		#endregion

		public void Add(Alarm newItem, bool NewAlarm)
		{
            base.Add(newItem);
			// Passing false adds the alarm without raising OnNewAlarm, but it still goes through
			// the Redis send and the count update below.
			if (NewAlarm)
				OnNewAlarm(new AlarmEventArgs(newItem));
			// Send to Redis
			SendAlarmToRedis(newItem);
			UpdateRedisAlarmCounts();
		}
        #region Redis Interface

        public void UpdateRedisAlarmCounts()
        {
        }

		private string ConvertAlarmToRedisKey(int unitId)
		{
			// For unit id 7 this gives "7:Alarms".
			return $"{unitId}:Alarms";
		}

        public void RemoveRedisAlarms()
        {
        }

        private void SendAlarmToRedis(Alarm newAlarm)
        {

		}
		#endregion
		#region Inefficient Polling interface
		public int ContainsAlarm(Alarm alarm)
		{
			// Linear scan that returns the index of the first alarm with the same AlarmId, or -1
			// when none matches.
			for (int uAlarmIndex = 0; uAlarmIndex < Count; uAlarmIndex++)
				if (((Alarm)this[uAlarmIndex]).AlarmId == alarm.AlarmId)
					return uAlarmIndex;

			return -1;
		}
		#endregion
	}
}
