using System;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// A channel's real-time subscription to its value PID, counted by listener: the first
    /// listener subscribes and the last one unsubscribes; the count never goes below zero.
    /// </summary>
    internal sealed class PidSubscription
    {
        private readonly ArcUnit m_unit;
        private readonly Func<Pid> m_pid;
        private int m_listeners;

        public PidSubscription(ArcUnit unit, Func<Pid> pid)
        {
            m_unit = unit;
            m_pid = pid;
        }

        public bool Enabled
        {
            get { return m_listeners > 0; }
            set
            {
                if (value)
                {
                    if (++m_listeners == 1 && m_unit.MySite.Connection != null)
                        Subscribe();
                }
                else if (m_listeners > 0)
                {
                    if (--m_listeners == 0 && m_unit.MySite.Connection != null)
                        m_unit.SendCommand(new MsgUnsubscribe(m_pid()));
                }
            }
        }

        /// <summary>Asks the unit to report the value as it changes.</summary>
        public void Subscribe()
        {
            m_unit.MySite.Connection.QueueMessage(new MsgSubscribeRealTime(m_pid()), m_unit.SiteLetter);
        }

        /// <summary>Asks the unit for the value once.</summary>
        public void Poll()
        {
            m_unit.MySite.Connection.QueueMessage(new MsgSubscribeOneShot(m_pid()), m_unit.SiteLetter);
        }
    }
}
