/*
 * Event argument types that hand out cloned grid rows instead of the caller's own instances, so
 * handlers work on a snapshot.
 */
using System;
using System.Collections.Generic;

namespace ValreVex.AutoPilot
{
	internal class AlarmUpdateArgs : EventArgs
	{
		private AlarmGridRow m_alarm;
		public AlarmGridRow Alarm
		{
			get { return m_alarm; }
		}

		public AlarmUpdateArgs(AlarmGridRow alarm)
		{
			// Stores the result of Clone, not the row that was passed in. A null alarm throws
			// here.
			m_alarm = (AlarmGridRow)alarm.Clone();
		}
    }

    internal class AlarmListArgs : EventArgs
    {
        private ICollection<AlarmGridParentRow> m_alarms;
        public ICollection<AlarmGridParentRow> Alarms
        {
            get { return m_alarms; }
        }

        public AlarmListArgs(ICollection<AlarmGridParentRow> alarms)
        {
            // A new list is built from each row's Clone, so later adds to or removes from the
            // source collection do not affect Alarms.
            m_alarms = new List<AlarmGridParentRow>();

            foreach (AlarmGridParentRow row in alarms)
            {
                AlarmGridParentRow row2 = (AlarmGridParentRow)row.Clone();
                m_alarms.Add(row2);
            }
        }
    }
}
