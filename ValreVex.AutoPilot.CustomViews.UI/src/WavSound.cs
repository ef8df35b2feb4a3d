using System;
using System.Media;
using System.Threading;

namespace ValreVex.Core.UI.Audio
{
	/// <summary>
	/// Plays a .wav file once, or in a loop with a delay between plays until stopped or until a
	/// maximum time has passed. Playing is true until the sound ends or is stopped.
	/// </summary>
	public class WavSound : IDisposable
	{
		private readonly object m_sync = new object();
		private SoundPlayer m_player;
		private Thread m_thread;
		private volatile bool m_stop;

		public bool Playing
		{
			get
			{
				Thread thread = m_thread;
				return thread != null && thread.IsAlive;
			}
		}

		public void Play(string fileName)
		{
			Play(fileName, false, 0, 0);
		}

		/// <summary>
		/// Plays the file; with loop set it plays again after delay milliseconds until Stop, or
		/// until maxLoopMinutes have passed (0 loops until Stop). A sound already playing stops first.
		/// </summary>
		public void Play(string fileName, bool loop, int delay, int maxLoopMinutes)
		{
			Stop();
			lock (m_sync)
			{
				m_stop = false;
				m_player = new SoundPlayer(fileName);
				SoundPlayer player = m_player;
				DateTime end = maxLoopMinutes > 0 ? DateTime.Now.AddMinutes(maxLoopMinutes) : DateTime.MaxValue;
				m_thread = new Thread(() => Run(player, loop, Math.Max(0, delay), end));
				m_thread.IsBackground = true;
				m_thread.Start();
			}
		}

		private void Run(SoundPlayer player, bool loop, int delay, DateTime end)
		{
			try
			{
				do
				{
					player.PlaySync();
					if (!loop || m_stop)
					{
						break;
					}
					Thread.Sleep(delay);
				}
				while (!m_stop && DateTime.Now < end);
			}
			catch (Exception)
			{
				// A missing or unreadable file, or no sound device, plays nothing.
			}
		}

		public void Stop()
		{
			Thread thread;
			lock (m_sync)
			{
				m_stop = true;
				if (m_player != null)
				{
					m_player.Stop();
				}
				thread = m_thread;
			}
			if (thread != null && thread != Thread.CurrentThread)
			{
				thread.Join(1000);
			}
		}

		public void Dispose()
		{
			Stop();
			lock (m_sync)
			{
				if (m_player != null)
				{
					m_player.Dispose();
					m_player = null;
				}
			}
		}
	}
}
