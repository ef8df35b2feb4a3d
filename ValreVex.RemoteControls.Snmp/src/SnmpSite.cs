/*
 * Site for SNMP devices that starts out Connected at the current time under the network's name.
 * MainUnit is its first unit, or null when it has none.
 */
using System;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.Snmp
{
    public class SnmpSite : RemoteControlSiteBase
    {
        public SnmpUnit MainUnit
        {
            get
            {
                if (Units.Count > 0)
                {
                    return (SnmpUnit)Units[0];
                }

                return null;
            }
        }

        public SnmpSite()
        {
            SiteConnectionState = SiteConnectionState.Connected;
            ConnectionTime = DateTime.Now;
            NetworkName = SnmpNetwork.SnmpNetworkName;
        }

        /// <summary>
        /// Lets outside code raise the protected configuration-changed notification.
        /// </summary>
        public void RaiseConfigurationChanged()
        {
            OnConfigurationChanged();
        }
    }
}
