using System;

namespace ValreVex.AutoPilot.CustomViews
{
	/// <summary>
	/// Holds the InAlarm and Connected flags of an <see cref="IAlarmWatcher" /> and raises the
	/// matching event when a derived watcher changes one of them.
	/// </summary>
	public abstract class AlarmWatcherBase : IAlarmWatcher
	{
		private bool m_inAlarm;
		private bool m_connected;

		public event EventHandler InAlarmChanged;
		public event EventHandler ConnectionStateChanged;

		public bool InAlarm
		{
			get { return m_inAlarm; }
			protected set
			{
				if (m_inAlarm != value)
				{
					m_inAlarm = value;
					InAlarmChanged?.Invoke(this, EventArgs.Empty);
				}
			}
		}

		public bool Connected
		{
			get { return m_connected; }
			protected set
			{
				if (m_connected != value)
				{
					m_connected = value;
					ConnectionStateChanged?.Invoke(this, EventArgs.Empty);
				}
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
		}
	}
}
