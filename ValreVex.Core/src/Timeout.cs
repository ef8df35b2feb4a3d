using System;
using System.Threading;

namespace ValreVex.Core;

public class Timeout
{
	public DateTime Expiration { get; private set; }

	public Timeout(TimeSpan duration)
	{
		// The deadline is measured against local wall-clock time, so a change to the system clock
		// moves it.
		Expiration = System.DateTime.Now.Add(duration);
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	public Timeout(System.DateTime expiration)
	{
		Expiration = expiration;
	}

	public bool Expired
	{
		get { return System.DateTime.Now >= Expiration; }
	}

	public void Check()
	{
		if (Expired)
		{
			throw new System.TimeoutException();
		}
	}

	public void Wait(IsDoneHandler isDone, TimeSpan sleep)
	{
		if (isDone == null)
		{
			throw new System.ArgumentNullException("isDone");
		}

		// isDone is tested before the deadline, so a condition that is already true returns even
		// after expiry. Otherwise TimeoutException is thrown on the first check past the deadline,
		// which can come up to one sleep late.
		while (!isDone())
		{
			this.Check();

			Thread.Sleep(sleep);
		}
	}

	public void Wait(IsDoneHandler isDone, int sleepMS)
	{
		this.Wait(isDone, TimeSpan.FromMilliseconds(sleepMS));
	}

	public void Wait(IsDoneHandler isDone)
	{
		// Polls every 1 ms.
		this.Wait(isDone, 1);
	}

	public static Timeout FromMilliseconds(int milliseconds)
	{
		return new Timeout(TimeSpan.FromMilliseconds(milliseconds));
	}

	/// <summary>
	/// Implements a simple retry delay for actions that rely on polling.
	/// </summary>
	/// <param name="timeout">Time to timeout.</param>
	/// <param name="isDone">A delegate that is called to test a condition.</param>
	/// <param name="sleep">Time to sleep between retries.</param>
	public static void Wait(TimeSpan timeout, IsDoneHandler isDone, TimeSpan sleep)
	{
		new Timeout(timeout).Wait(isDone, sleep);
	}

	public static void Wait(TimeSpan timeout, IsDoneHandler isDone, int sleepMS)
	{
		new Timeout(timeout).Wait(isDone, sleepMS);
	}

	public static void Wait(TimeSpan timeout, IsDoneHandler isDone)
	{
		new Timeout(timeout).Wait(isDone);
	}
}
