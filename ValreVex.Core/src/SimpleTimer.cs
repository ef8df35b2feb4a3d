using System;
using System.Threading;
using System.Diagnostics;

namespace ValreVex.Core;

public sealed class SimpleTimer : IDisposable
{
	/// <summary>
	/// C.
	/// </summary>
	/// <param name="callback">A call back to fire on a specific interval.</param>
	/// <param name="period">Time between iterations of the callback.</param>
	public SimpleTimer(SimpleTimerCallback callback, TimeSpan dueTime, TimeSpan period)
		: this(callback, (int)dueTime.TotalMilliseconds, (int)period.TotalMilliseconds) { }

	/// <summary>
	/// C.
	/// </summary>
	/// <param name="callback">A call back to fire on a specific interval.</param>
	/// <param name="dueTime">Time to the first iteration of the callback.</param>
	/// <param name="period">Time between iterations of the callback.</param>
	public SimpleTimer(SimpleTimerCallback callback, int dueTime, int period)
		: this(callback, dueTime, period, true) { }

	/// <summary>
	/// C.
	/// </summary>
	/// <param name="callback">A call back to fire on a specific interval.</param>
	/// <param name="dueTime">Time to the first iteration of the callback.</param>
	/// <param name="period">Time between iterations of the callback.</param>
	/// <param name="enabled">True to enable the timer.</param>
	public SimpleTimer(SimpleTimerCallback callback, int dueTime, int period, bool enabled)
	{
		m_callback = callback;
		m_period = period;
		m_enabled = enabled;

		// The timer is created with both times infinite, so no tick can fire before the fields are
		// set. The period is never given to the Timer; Run re-arms it as one-shot, so callbacks
		// never overlap.
		m_timer = new Timer(Run, null, System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);

		if (enabled)
		{
			m_timer.Change(dueTime, System.Threading.Timeout.Infinite);
		}
	}

	/// <summary>
	/// C.
	/// </summary>
	/// <param name="callback">A call back to fire on a specific interval.</param>
	/// <returns>A disabled simple timer instance.</returns>
	public static SimpleTimer CreateDisabled(SimpleTimerCallback callback)
	{
		// -1 is Timeout.Infinite, so nothing is scheduled until Enable.
		return new SimpleTimer(callback, -1, -1, false);
	}

	public void Disable()
	{
		lock (m_lock)
		{
			m_enabled = false;

			// State may change after a call to dispose, so we need check for null.
			if (m_timer != null)
			{
				m_timer.Change(-1, -1);
			}
		}
	}

	/// <summary>
	/// C.
	/// </summary>
	/// <param name="period">Time between iterations of the callback.</param> 
	public void Enable(TimeSpan dueTime, TimeSpan period)
	{
		lock (m_lock)
		{
			m_enabled = true;
			m_period = (int)period.TotalMilliseconds;

			m_timer.Change((int)dueTime.TotalMilliseconds, System.Threading.Timeout.Infinite);
		}
	}

	private object m_lock = new();

	private void Run(object state)
	{
		var elapsed = new Stopwatch();

		// A tick already queued when Dispose ran finds the timer null and returns without calling
		// the callback.
		lock (m_lock)
		{
			if (m_timer == null)
			{
				return;
			}
		}

		try
		{
			elapsed.Start();

			m_callback();
		}
		catch (Exception e)
		{
			// The exception is logged and not rethrown, so a failing callback keeps its schedule.
			ApplicationEvents.ApplicationLog.WriteEntry(e);
		}
		finally
		{
			lock (m_lock)
			{
				if (m_enabled && m_timer != null)
				{
					// The next run is due one period after this run started, not after it
					// finished, and never less than zero. For example, with a 1000 ms period, a
					// 300 ms callback is followed by the next run 700 ms later, and a 1500 ms
					// callback is followed at once.
					m_timer.Change(Math.Max(0, m_period - elapsed.ElapsedMilliseconds), System.Threading.Timeout.Infinite);
				}
			}
		}
	}

	#region IDisposable Members

	public void Dispose()
	{
		// Clearing m_enabled first stops a Run in progress from re-arming the timer.
		Disable();

		lock (m_lock)
		{
			if (m_timer != null)
			{
				m_timer.Dispose();
				m_timer = null;
			}
		}
	}

	#endregion

	private Timer m_timer;
	private SimpleTimerCallback m_callback;
	private int m_period;

	private bool m_enabled;
}
