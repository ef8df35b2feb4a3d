/*
 * Keeps two flags, InAlarm and Connected, covering every network in SiteManager. Subscriptions fan
 * out downward: the network collection, then each network's sites, each site's units and
 * connection state, and each unit's alarm list. Add and remove events attach or detach the same
 * handlers for items that come or go. Relevant events recompute a flag from scratch by walking the
 * whole tree under reader locks; no counts are kept. Dispose detaches through the networks present
 * at that time.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.AutoPilot.Framework;

namespace ValreVex.AutoPilot.CustomViews
{
	/// <summary>
	/// Class to watch and report on alarms for all SiteManager sites
	/// </summary>
	public class AlarmWatcher : AlarmWatcherBase
	{
		/// <summary>
		/// Initializes a new instance of the AlarmWatcher class.
		/// </summary>
		public AlarmWatcher()
		{
			SiteManager.Networks.ItemAdded += NetworkAdded;
			SiteManager.Networks.ItemRemoved += Networks_ItemRemoved;
			using (SiteManager.Networks.CreateReaderLock())
			{
				
				foreach (INetwork network in SiteManager.Networks)
				{
					AddNetworkEvents(network);
				}
				
			}
			// Both flags are computed once after hooking, so state that already exists at
			// construction shows up before any event arrives.
			this.UpdateAlarmStatus();
			this.UpdateConnectionState();
		}

		/// <summary>
		/// Each add method attaches at its own level and then descends, and each remove method
		/// mirrors it step for step. An item must pass through its remove method, or the watcher
		/// keeps receiving its events.
		/// </summary>
		private void AddNetworkEvents(INetwork network)
		{
			network.Sites.ItemAdded += SiteAdded;
			network.Sites.ItemRemoved += Sites_ItemRemoved;
			using (network.Sites.CreateReaderLock())
			{
				foreach (IRemoteControlSite site in network.Sites)
				{
					AddSiteEvents(site);
				}
			}
		}
		
		private void RemoveNetworkEvents(INetwork network)
		{
			network.Sites.ItemAdded -= SiteAdded;
			network.Sites.ItemRemoved -= Sites_ItemRemoved;
			using (network.Sites.CreateReaderLock())
			{
				foreach (IRemoteControlSite site in network.Sites)
				{
					RemoveSiteEvents(site);
				}
			}
		}

		private void AddSiteEvents(IRemoteControlSite site)
		{
			site.Units.ItemAdded += UnitAdded;
			site.Units.ItemRemoved += Units_ItemRemoved;
			site.ConnectionStateChanged += site_ConnectionStateChanged;
			using (site.Units.CreateReaderLock())
			{
				foreach (IUnit unit in site.Units)
				{
					this.AddUnitEvents(unit);
				}
			}
		}

		private void RemoveSiteEvents(IRemoteControlSite  site)
		{
			site.Units.ItemAdded -= UnitAdded;
			site.Units.ItemRemoved -= Units_ItemRemoved;
			site.ConnectionStateChanged -= site_ConnectionStateChanged;
			using (site.Units.CreateReaderLock())
			{
				foreach (IUnit unit in site.Units)
				{
					this.RemoveUnitEvents(unit);
				}
			}
		}

		/// <summary>
		/// All four alarm-list events lead to the same full rescan in UpdateAlarmStatus.
		/// </summary>
		private void AddUnitEvents(IUnit unit)
		{
			unit.AlarmList.NewAlarm += this.NewAlarm;
			unit.AlarmList.AlarmCleared += this.AlarmCleared;
			unit.AlarmList.AlarmRemoved += this.AlarmRemoved;
			unit.AlarmList.AllAlarmsCleared += this.AllAlarmsCleared;
		}

		private void RemoveUnitEvents(IUnit unit)
		{
			unit.AlarmList.NewAlarm -= this.NewAlarm;
			unit.AlarmList.AlarmCleared -= this.AlarmCleared;
			unit.AlarmList.AlarmRemoved -= this.AlarmRemoved;
			unit.AlarmList.AllAlarmsCleared -= this.AllAlarmsCleared;
		}

		private void UpdateConnectionState()
		{
            bool isConnected = false;
		
			using (SiteManager.Networks.CreateReaderLock())
			{
				foreach (INetwork network in SiteManager.Networks)
				{
					using (network.Sites.CreateReaderLock())
					{
						foreach (IRemoteControlSite site in network.Sites)
						{
							// A site counts only if it is IUserConnectable and is getting channel
							// data. One such site anywhere makes Connected true.
							if (site is IUserConnectable && site.IsSiteGettingChannelData())
							{
								isConnected = true;
								// This break leaves only the site loop; the network loop keeps
								// walking, although the result can no longer change.
								break;
							}
						}
					}
				}
			}

			this.Connected = isConnected;
		}

		private void UpdateAlarmStatus()
		{
			bool isInAlarm = false;
			
			using (SiteManager.Networks.CreateReaderLock())
			{
				foreach (INetwork network in SiteManager.Networks)
				{
					using (network.Sites.CreateReaderLock())
					{
						foreach (IRemoteControlSite site in network.Sites)
						{
							using (site.Units.CreateReaderLock())
							{
								foreach (IUnit unit in site.Units)
								{
									// For example, a single unit with UnclearedAlarmCount 1 in any
									// site makes InAlarm true.
									if (unit.AlarmList.UnclearedAlarmCount > 0)
									{
										isInAlarm = true;
										// As above, this break exits only the unit loop, and the
										// remaining sites and networks are still scanned under
										// their locks.
										break;
									}
								}
							}
						}
					}
				}
			}

			this.InAlarm = isInAlarm;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Detaching walks down from each network, through RemoveNetworkEvents, to its sites
			// and units.
			if( disposing )
			{
				SiteManager.Networks.ItemAdded -= NetworkAdded;
				SiteManager.Networks.ItemRemoved -= Networks_ItemRemoved;
				using (SiteManager.Networks.CreateReaderLock())
				{
					foreach (INetwork network in SiteManager.Networks)
					{
						this.RemoveNetworkEvents(network);
					}
				}
			}
		}

		/// <summary>
		/// This handler only attaches; neither flag is recomputed when a network or unit is added.
		/// </summary>
		private void NetworkAdded(object sender, ValreVex.Core.CollectionChangeEventArgs<INetwork> e)
		{
			AddNetworkEvents(e.Item);
		}

		private void Networks_ItemRemoved(object sender, ValreVex.Core.CollectionChangeEventArgs<INetwork> e)
		{
			RemoveNetworkEvents(e.Item);
		}

		private void SiteAdded(object sender, ValreVex.Core.CollectionChangeEventArgs<IRemoteControlSite> e)
		{
			this.AddSiteEvents(e.Item);
			this.UpdateConnectionState();
			this.UpdateAlarmStatus();
		}

		private void Sites_ItemRemoved(object sender, ValreVex.Core.CollectionChangeEventArgs<IRemoteControlSite> e)
		{
			// A site feeds both scans, so adding or removing one recomputes both flags.
			this.RemoveSiteEvents(e.Item);
			this.UpdateConnectionState();
			this.UpdateAlarmStatus();
		}

		private void site_ConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
		{
			this.UpdateConnectionState();
			this.UpdateAlarmStatus();
		}

		private void UnitAdded(object sender, ValreVex.Core.CollectionChangeEventArgs<IUnit> e)
		{
			this.AddUnitEvents(e.Item);
		}

		private void Units_ItemRemoved(object sender, ValreVex.Core.CollectionChangeEventArgs<IUnit> e)
		{
			// Removing a unit changes only the alarm scan; Connected depends on sites alone, so it
			// is left as is.
			this.RemoveUnitEvents(e.Item);
			this.UpdateAlarmStatus();
		}

		/// <summary>
		/// These handlers ignore the event details and rescan every unit.
		/// </summary>
		private void NewAlarm(object sender, AlarmEventArgs e)
		{
			this.UpdateAlarmStatus();
		}

		private void AlarmCleared(object sender, AlarmEventArgs e)
		{
			this.UpdateAlarmStatus();
		}

		private void AlarmRemoved(object sender, AlarmEventArgs e)
		{
			this.UpdateAlarmStatus();
		}

		private void AllAlarmsCleared(object sender, EventArgs e)
		{
			this.UpdateAlarmStatus();
		}
	}
}
