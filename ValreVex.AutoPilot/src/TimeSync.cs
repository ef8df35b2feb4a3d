/*
 * Keeps device clocks in step: after Initialize receives a status bar host, a timer with a zero
 * due time and a one-minute period calls RunTimeSync. Each run, when the setting is on, finds
 * connected sites that support time sync and whose last sync is old enough. It shows a status icon
 * and then synchronizes and stamps each of those sites. Initialize must come before Shutdown,
 * which disposes the timer.
 */
using System;
using System.Collections.Generic;

using ValreVex.Core;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Properties;

namespace ValreVex.AutoPilot
{
    sealed class TimeSync
    {
        /// <summary>
        /// Created eagerly, and the private constructor means this is the only instance.
        /// </summary>
        static readonly TimeSync s_instance = new TimeSync();
        public static TimeSync Instance
        {
            get
            {
                return s_instance;
            }
        }

        TimeSync()
        {
        }

        SimpleTimer m_timer;
        IStatusbarHost m_myHost;
        public void Initialize(IStatusbarHost myHost)
        {
            m_myHost = myHost;

            m_timer = new SimpleTimer(
                new SimpleTimerCallback(RunTimeSync),
                dueTime: TimeSpan.Zero,
                period: TimeSpan.FromMinutes(1));
        }

        void RunTimeSync()
        {
            if (Settings.Default.TimeSyncEnabled)
            {
                int timeSyncFrequency = (int)Settings.Default.TimeSyncFrequency;

                // Due sites are gathered first so that SynchronizeTime runs after both reader
                // locks are released.
                List<ISupportsTimeSync> sitesToSync = new List<ISupportsTimeSync>(); ;
                using (SiteManager.Networks.CreateReaderLock())
                {
                    foreach (INetwork network in SiteManager.Networks)
                    {
                        using (network.Sites.CreateReaderLock())
                        {
                            foreach (IRemoteControlSite site in network.Sites)
                            {
                                ISupportsTimeSync timeSyncSite = site as ISupportsTimeSync;
                                if (timeSyncSite != null && site.SiteConnectionState == SiteConnectionState.Connected)
                                {
                                    // The frequency is in hours: with 24, a site last synced at
                                    // 08:00 becomes due at 08:00 the next day.
                                    if (timeSyncSite.LastTimeSync.AddHours(timeSyncFrequency) <= DateTime.Now)
                                    {
                                        sitesToSync.Add(timeSyncSite);
                                    }
                                }   // end if (timeSyncSite != null && site ...
                            }   // end foreach (site in network.Sites)
                        }   // end using (network.Sites.CreateReaderLock())
                    }   // end foreach (INetwork network in SiteManager.Networks)
                }   // end using (SiteManager.Networks.CreateReaderLock())

                if (sitesToSync.Count > 0)
                {
                    m_myHost.ShowStatusIcon("TimeSync", "Synchronizing time...", 5000);
                }

                foreach (ISupportsTimeSync timeSyncSite in sitesToSync)
                {
                    timeSyncSite.SynchronizeTime();
                    // The stamp is taken after the sync, so the next due time counts from when the
                    // sync finished.
                    timeSyncSite.LastTimeSync = DateTime.Now;
                }
            }   // end if (Settings.Default.TimeSyncEnabled)
        }

        /// <summary>
        /// This throws if Initialize was never called, because m_timer is still null.
        /// </summary>
        public void Shutdown()
        {
            m_timer.Dispose();
        }
    }
}
