/*
 * Defers a quick log of each unit until its alarms have gone quiet. Enqueue adds a unit once and
 * starts a repeating timer. On each tick, Work takes out the units whose time since their last
 * alarm has reached the alarm manager's log delay, logs the loggable ones, and stops the timer
 * once the list is empty. The list is shared by callers and the timer callback, so every access to
 * it goes through m_lock.
 */
using ValreVex.Core;
using ValreVex.RemoteControls.ObjectModel;
using System;
using System.Collections.Generic;

namespace ValreVex.AutoPilot
{
    class AlarmLoggerQueue : IDisposable
    {
        private List<IUnit> m_list = new List<IUnit>();
        private object m_lock = new object();
        private volatile bool m_working = false;

        private SimpleTimer m_timer;

        public AlarmLoggerQueue()
        {
            m_timer = SimpleTimer.CreateDisabled(Work);
        }

        public void Enqueue(IUnit unit)
        {
            lock (m_lock)
            {
                // A unit that is already waiting is not added again, so it gets one log.
                if (!m_list.Contains(unit))
                {
                    m_list.Add(unit);

                    if (!m_working)
                    {
                        m_timer.Enable(TimeSpan.Zero, TimeSpan.FromSeconds(1));
                    }
                }
            }
        }

        private IEnumerable<ILoggableUnit> GetReadyUnits()
        {
            List<ILoggableUnit> ready = new List<ILoggableUnit>();

            lock (m_lock)
            {
                // The loop runs backwards so RemoveAt does not shift entries it has not visited
                // yet. Units on a Remote site are dropped without a log.
                for (int i = m_list.Count - 1; i >= 0; i--)
                {
                    if (m_list[i].MySite.SiteConnectionState == SiteConnectionState.Remote)
                    {
                        m_list.RemoveAt(i);
                    }
                    else if (m_list[i].AlarmList.TimeSinceLastAlarm.TotalSeconds >= AlarmManager.Instance.AlarmLogDelay)
                    {
                        // With a 30-second delay, a unit quiet for 45 seconds is taken out here. A
                        // unit that is not an ILoggableUnit is still removed.
                        ILoggableUnit unit = m_list[i] as ILoggableUnit;

                        if (unit != null)
                        {
                            ready.Add(unit);
                        }

                        m_list.RemoveAt(i);
                    }
                }
            }

            return ready;
        }

        private void Work()
        {
            try
            {
                IEnumerable<ILoggableUnit> ready = GetReadyUnits();

                // Logging runs outside the lock, so Enqueue is not held up while logs are taken.
                foreach (ILoggableUnit unit in ready)
                {
                    new QuickLog().TakeQuickLog(unit);
                }

                lock (m_lock)
                {
                    if (m_list.Count == 0)
                    {
                        m_timer.Disable();
                    }
                }
            }
            catch (Exception err)
            {
                Core.ApplicationEvents.ApplicationLog.WriteEntry(err, "Error logging site after alarm.");
            }
        }

        public void Dispose()
        {
            m_timer.Dispose();
        }
    }
}
