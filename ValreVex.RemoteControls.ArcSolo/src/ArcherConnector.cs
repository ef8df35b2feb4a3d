/*
 * Defines the connection sequence for an ArcSolo site by adding seven states in a fixed order:
 * open the connection, authenticate, then read info, channel config, e-mail config, alarms and
 * values.
 */
using ValreVex.Core;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ArcSolo.IO;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcSolo
{
    public class ArcherConnector : Connector
    {
        public ArcherConnector(ArcSoloSite site, string username, string password, ConnectionCause cause)
            : base(site, username, password, cause)
        {
        }

        /// <summary>
        /// Adds the same states in the same order whatever the cause is.
        /// </summary>
        protected override void AddStates(ConnectionCause cause)
        {
            this.m_states.Add(this.OpenConnection);
            this.m_states.Add(this.Authenticate);
            this.m_states.Add(this.GetInfo);
            this.m_states.Add(this.GetChannelConfig);
            this.m_states.Add(this.GetEmailConfig);
            this.m_states.Add(this.GetAlarms);
            this.m_states.Add(this.GetValues);
        }
    }
}
