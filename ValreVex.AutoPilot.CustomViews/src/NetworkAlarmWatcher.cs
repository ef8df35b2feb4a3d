/*
 * Keeps two network-wide flags current: InAlarm, true when any unit on any site has uncleared
 * alarms, and Connected, true when any site is connected or in error but connected. The
 * constructor hooks the site collection, then each site's unit collection and connection events,
 * then each unit's alarm list, so that sites and units added later are hooked too. Every handler
 * rebuilds a flag by scanning the whole network under reader locks. Dispose unhooks the network
 * and each current site and unit.
 */
using System;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.CustomViews
{
    public class NetworkAlarmWatcher : AlarmWatcherBase
    {
        /// <summary>
        /// Kept for the full rescans and for unhooking in Dispose.
        /// </summary>
        private INetwork m_network;

        /// <summary>
        /// Collection events are hooked before the existing sites are walked under the reader lock,
        /// and both flags are computed once at the end so they are valid before any event arrives.
        /// </summary>
        public NetworkAlarmWatcher(INetwork network)
        {
            m_network = network;

            network.Sites.ItemAdded += new EventHandler<Core.CollectionChangeEventArgs<IRemoteControlSite>>(SiteAdded);
            network.Sites.ItemRemoved += new EventHandler<Core.CollectionChangeEventArgs<IRemoteControlSite>>(SiteRemoved);

            using (network.Sites.CreateReaderLock())
            {
                foreach (IRemoteControlSite site in m_network.Sites)
                    AddSiteEvents(site);
            }
            UpdateConnectionState();
            UpdateNetworkAlarmStatus();
        }



        /// <summary>
        /// Hooks the site's unit collection and connection state, then every unit already on it.
        /// </summary>
        private void AddSiteEvents(IRemoteControlSite site)
        {
            site.Units.ItemAdded += new EventHandler<Core.CollectionChangeEventArgs<IUnit>>(UnitAdded);
            site.Units.ItemRemoved += new EventHandler<Core.CollectionChangeEventArgs<IUnit>>(UnitRemoved);
            site.ConnectionStateChanged += new EventHandler<ConnectionStateChangedEventArgs>(site_BasicConnectionStateChanged);
            using (site.Units.CreateReaderLock())
            {
                foreach (IUnit unit in site.Units)
                {
                    AddUnitEvents(unit);
                }
            }


        }

        /// <summary>
        /// Mirrors AddSiteEvents, unhooking each unit still on the site.
        /// </summary>
        private void RemoveSiteEvents(IRemoteControlSite site)
        {
            site.Units.ItemAdded -= new EventHandler<Core.CollectionChangeEventArgs<IUnit>>(UnitAdded);
            site.Units.ItemRemoved -= new EventHandler<Core.CollectionChangeEventArgs<IUnit>>(UnitRemoved);
            site.ConnectionStateChanged -= new EventHandler<ConnectionStateChangedEventArgs>(site_BasicConnectionStateChanged);
            using (site.Units.CreateReaderLock())
            {
                foreach (IUnit unit in site.Units)
                {
                    RemoveUnitEvents(unit);
                }
            }
        }

        private void AddUnitEvents(IUnit unit)
        {
            unit.AlarmList.NewAlarm += new EventHandler<AlarmEventArgs>(NewAlarm);
            unit.AlarmList.AlarmCleared += new EventHandler<AlarmEventArgs>(AlarmCleared);
            unit.AlarmList.AlarmRemoved += new EventHandler<AlarmEventArgs>(AlarmRemoved);
            unit.AlarmList.AllAlarmsCleared += new EventHandler(AllAlarmsCleared);
        }

        private void RemoveUnitEvents(IUnit unit)
        {
            unit.AlarmList.NewAlarm -= new EventHandler<AlarmEventArgs>(NewAlarm);
            unit.AlarmList.AlarmCleared -= new EventHandler<AlarmEventArgs>(AlarmCleared);
            unit.AlarmList.AlarmRemoved -= new EventHandler<AlarmEventArgs>(AlarmRemoved);
            unit.AlarmList.AllAlarmsCleared -= new EventHandler(AllAlarmsCleared);
        }



        /// <summary>
        /// Stops at the first unit with an uncleared alarm, breaking out of the inner loop and then
        /// the outer one; an empty network gives false.
        /// </summary>
        private void UpdateNetworkAlarmStatus()
        {

            bool anyAlarms = false;
            using (m_network.Sites.CreateReaderLock())
            {
                foreach (IRemoteControlSite site in m_network.Sites)
                {
                    using (site.Units.CreateReaderLock())
                    {
                        foreach (IUnit unit in site.Units)
                        {
                            if (unit.AlarmList.UnclearedAlarmCount > 0)
                            {
                                anyAlarms = true;
                                break;
                            }
                        }
                    }
                    if (anyAlarms == true)
                        break;
                }
            }

            InAlarm = anyAlarms;
        }


        /// <summary>
        /// Stops at the first site in either connected state; no sites gives false.
        /// </summary>
        private void UpdateConnectionState()
        {
            bool anyConnections = false;

            using (m_network.Sites.CreateReaderLock())
            {
                foreach (IRemoteControlSite site in m_network.Sites)
                {
                    if (site.SiteConnectionState == SiteConnectionState.Connected || site.SiteConnectionState == SiteConnectionState.InErrorButConnected)
                    {
                        anyConnections = true;
                        break;
                    }
                }
            }

            Connected = anyConnections;
        }


        #region event handlers


        private void SiteAdded(object sender, Core.CollectionChangeEventArgs<IRemoteControlSite> e)
        {
            AddSiteEvents(e.Item);
            UpdateConnectionState();
            UpdateNetworkAlarmStatus();
        }

        private void SiteRemoved(object sender, Core.CollectionChangeEventArgs<IRemoteControlSite> e)
        {
            RemoveSiteEvents(e.Item);
            UpdateConnectionState();
            UpdateNetworkAlarmStatus();
        }

        /// <summary>
        /// Only hooks the unit's alarms; InAlarm is recomputed on the next alarm, site or unit
        /// removal event.
        /// </summary>
        private void UnitAdded(object sender, Core.CollectionChangeEventArgs<IUnit> e)
        {
            AddUnitEvents(e.Item);
        }

        private void UnitRemoved(object sender, Core.CollectionChangeEventArgs<IUnit> e)
        {
            RemoveUnitEvents(e.Item);
            UpdateNetworkAlarmStatus();
        }

        private void NewAlarm(object sender, AlarmEventArgs e)
        {
            UpdateNetworkAlarmStatus();
        }

        private void AlarmCleared(object sender, AlarmEventArgs e)
        {
            UpdateNetworkAlarmStatus();
        }

        private void AlarmRemoved(object sender, AlarmEventArgs e)
        {
            UpdateNetworkAlarmStatus();
        }

        private void AllAlarmsCleared(object sender, EventArgs e)
        {
            UpdateNetworkAlarmStatus();
        }


        /// <summary>
        /// Rebuilds both flags, since a site's connection change goes through this handler.
        /// </summary>
        private void site_BasicConnectionStateChanged(object sender, EventArgs e)
        {
            UpdateConnectionState();
            UpdateNetworkAlarmStatus();
        }
        #endregion

        /// <summary>
        /// Unhooks the network first so no site added during the walk gets hooked again.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_network.Sites.ItemAdded -= new EventHandler<Core.CollectionChangeEventArgs<IRemoteControlSite>>(SiteAdded);
                m_network.Sites.ItemRemoved -= new EventHandler<Core.CollectionChangeEventArgs<IRemoteControlSite>>(SiteRemoved);
                using (m_network.Sites.CreateReaderLock())
                {
                    foreach (IRemoteControlSite site in m_network.Sites)
                        RemoveSiteEvents(site);
                }

            }
        }
    }
}
