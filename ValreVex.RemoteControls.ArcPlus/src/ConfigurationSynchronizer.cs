/*
 * Watches for configuration-revision updates from the site and re-reads the affected configuration
 * blocks from every unit until none of their parameters are left uninitialized. Each update
 * carries a bitmask, and every set bit marks that block as unsynchronized. In an interactive
 * session a delay dialog is shown first, and the timer starts only when the dialog raises
 * DelayDone; otherwise the timer starts at once. Each timer tick moves blocks from NotSynchronized
 * to Synchronizing to Synchronized. When every block is done, the timer stops, the site writes its
 * cache and ConfigurationChanged fires.
 */
using System;
using System.Windows.Forms;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.Core;

namespace ValreVex.RemoteControls.ArcPlus
{
	public sealed class ConfigurationSynchronizer : IDisposable
	{
		/// <summary>
		/// Static, so it is shared by every instance; while true, a revision update starts the
		/// timer directly instead of opening the delay dialog.
		/// </summary>
		public static bool SkipConfigurationSync = false;

		private static readonly TimeSpan SyncRate = TimeSpan.FromMilliseconds(1500);

		/// <summary>
		/// Created disabled; it is enabled by revision updates or DelayDone, and disabled once all
		/// blocks are synchronized.
		/// </summary>
		private SimpleTimer m_timer = null;

		public ArcSite MySite {get; set;}

		/// <summary>
		/// Makes ConfigurationChanging fire once per sync round; it is reset after
		/// ConfigurationChanged.
		/// </summary>
		private bool m_eventRaised = false;

		private ConfigurationBlockCollection m_blocks = new ConfigurationBlockCollection();

		public event EventHandler ConfigurationChangeDetected;
		public event EventHandler ConfigurationChanging;
		public event EventHandler ConfigurationChanged;

		/// <summary>
		/// Non-null while a dialog is pending, which stops a second dialog from opening; DelayDone
		/// clears it.
		/// </summary>
		private ConfigSyncDelayDialog m_DelayDialog = null;

		public ConfigurationSynchronizer(ArcSite mySite)
		{
			MySite = mySite;
			if (mySite != null)
			{
				mySite.UnitDataUpdate +=new EventHandler<DataUpdateEventArgs>(mySite_UnitDataUpdate);
			}

			// One block per id from 0 to 254, the same range as the bits scanned in
			// mySite_UnitDataUpdate, so m_blocks can be indexed by any of those ids.
			for (int i = 0; i < 255; i++)
			{
				m_blocks.Add(new ConfigurationBlock((PidBlockID) i));
			}

			m_timer = SimpleTimer.CreateDisabled(RunSynchronizer);
		}

		/// <summary>
		/// Feeds one synthetic ConfigRevision update per defined block id with only that id's bit
		/// set; for example, id 10 sets data[1] to 1&lt;&lt;2, which is 0x04. Then it starts the
		/// timer through the DelayDone handler.
		/// </summary>
		public void ResyncConfiguration()
		{
			SkipConfigurationSync = true;
			foreach (PidBlockID id in Enum.GetValues(typeof(PidBlockID)))
			{
				// 32 bytes give 256 bits, enough for ids 0 to 254.
				byte[] data = new byte[32];
				int idValue = (int)id;
				data[idValue/8] = (byte)(1 << (idValue%8));
				mySite_UnitDataUpdate(null, new DataUpdateEventArgs(new PidValue(new Pid(PidParameter.ConfigRevision), data), 0));
			}
			SkipConfigurationSync = false;
			m_DelayDialog_DelayDone(null, null);
		}

		/// <summary>
		/// Runs on each timer tick and does nothing unless the site is logged in.
		/// </summary>
		private void RunSynchronizer()
		{
			if(MySite.SiteConnectionState == SiteConnectionState.LoggedIn)
			{
				foreach (ConfigurationBlock block in m_blocks)
				{
					// The block's state is read and changed while its lock is held.
					lock (block)
					{
						switch (block.State)
						{
							case ConfigurationBlockState.NotSynchronized:
								if (block.IsDoneWaiting())
								{
									SynchronizeBlock(block.BlockID);
									// The state moves to Synchronizing even if SynchronizeBlock
									// polled nothing or swallowed a disconnect.
									block.State = ConfigurationBlockState.Synchronizing;
									if (!m_eventRaised)
									{
										OnConfigurationChanging();
										m_eventRaised = true;
									}
								}
								break;

							case ConfigurationBlockState.Synchronizing:
								if (IsBlockSynchronized(block.BlockID))
								{
									block.State = ConfigurationBlockState.Synchronized;
									// Checks all blocks, so only the last block to finish stops
									// the timer and raises ConfigurationChanged.
									if (m_blocks.AllBlocksSynchronized())
									{
										m_timer.Disable();
										MySite.WriteToCache();
										OnConfigurationChanged();
										m_eventRaised = false;
									}
								}
								break;
						}
					}
				}
			}
		}
        
		/// <summary>
		/// If the behavior flag is set, marks the site-level NumUninitializedPids value
		/// uninitialized so IsBlockSynchronized reads false until a fresh value arrives. Under the
		/// units' reader lock, it then marks each unit's parameters in this block uninitialized and
		/// polls them, and finally flushes the queue.
		/// </summary>
		private void SynchronizeBlock(PidBlockID blockId)
		{
			if (ArcSite.Behavior.SynchronizeConfiguration)
			{
				try
				{
					MySite.ArcPlus.ArcData[PidParameter.NumUninitializedPids].State = PidState.Uninitialized;
					using (MySite.Units.CreateReaderLock())
					{
						foreach (ArcUnit unit in MySite.Units)
						{
							unit.ArcData.SetAllStates(PidState.Uninitialized, delegate(ArcParameter p) { return p.Pid.BlockId == blockId; });
							unit.ArcData.PollUninitialized(MySite.Connection, unit.SiteLetter);
						}
					}
					MySite.Connection.FlushQueue();
				}
				catch (IO.NotConnectedException)
				{
					// do nothing
				}
			}
		}

		/// <summary>
		/// True only when the site's NumUninitializedPids state is Ok and no unit still has an
		/// uninitialized parameter in this block; the scan stops at the first such unit.
		/// </summary>
		private bool IsBlockSynchronized(PidBlockID blockId)
		{
			bool isSynchronized = (MySite.ArcPlus.ArcData[PidParameter.NumUninitializedPids].State == PidState.Ok);

			if (isSynchronized)
			{
				using (MySite.Units.CreateReaderLock())
				{
					foreach (ArcUnit unit in MySite.Units)
					{
						if (unit.ArcData.GetCountByState(PidState.Uninitialized, blockId) > 0)
						{
							isSynchronized = false;
							break;
						}
					}
				}
			}

			return isSynchronized;
		}

		private void OnConfigurationChanged()
		{
			if (ConfigurationChanged != null)
			{
				ConfigurationChanged(this, EventArgs.Empty);
			}
		}

		private void OnConfigurationChanging()
		{
			if (ConfigurationChanging != null)
			{
				ConfigurationChanging(this, EventArgs.Empty);
			}
		}

		private void OnConfigurationChangeDetected()
		{
			if (ConfigurationChangeDetected != null)
			{
				ConfigurationChangeDetected (this, EventArgs.Empty);
			}
		}

		public void Dispose()
		{
			m_timer.Dispose();
		}

		/// <summary>
		/// Only ConfigRevision updates are handled. Bit i is read from byte i/8 at bit i%8, lowest
		/// bit first; for example, block 9 is byte 1, bit 1.
		/// </summary>
		private void mySite_UnitDataUpdate(object sender, DataUpdateEventArgs e)
		{
			if (e.PidValue.Pid.Parameter == PidParameter.ConfigRevision)
			{
				bool newBlockChanged = false;
				for (int i = 0; i < 255; i++)
				{
					if (((e.PidValue.Data[i/8] >> (i % 8)) & 1) != 0)
					{
						PidBlockID id = (PidBlockID) i;
						m_blocks[id].Unsynchronize();
						newBlockChanged = true;
					}
				}

				//Make sure that we are not currently synching and that there is not already a shtick popped up for the user.
				
				if (!SkipConfigurationSync && newBlockChanged)
				{
					//Pop and only start timer after user has acknowledged popup
					if (m_DelayDialog == null)
					{
						if (SystemInformation.UserInteractive)
						{
							m_DelayDialog = new ConfigSyncDelayDialog(MySite);
							m_DelayDialog.DelayDone += m_DelayDialog_DelayDone;
							m_DelayDialog.StartDialog();
						}
						else
						{
							m_timer.Enable(TimeSpan.Zero, SyncRate);
						}
					}
				}
				else
				{
					m_timer.Enable(TimeSpan.Zero, SyncRate);
				}
				// Fires for every ConfigRevision update, even one with no bits set.
				OnConfigurationChangeDetected();
			}
		}

		/// <summary>
		/// Starts the timer with an immediate first tick and a 1.5-second period, then clears the
		/// dialog reference so the next change can open a new dialog.
		/// </summary>
		void m_DelayDialog_DelayDone(object sender, EventArgs e)
		{
			if(m_timer != null)
				m_timer.Enable(TimeSpan.Zero, SyncRate);

			m_DelayDialog = null;
		}
	}
}
