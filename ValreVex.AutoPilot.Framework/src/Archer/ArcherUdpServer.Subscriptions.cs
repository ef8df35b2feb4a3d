using System;
using System.Net;
using ValreVex.Core.ApplicationEvents;
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Framework.Archer
{
    public partial class ArcherUdpServer
    {
        /// <summary>The port Archer units send their data packets from (FindArcherSite takes no others).</summary>
        private const int ArcherPort = 44444;

        /// <summary>
        /// The subscription message. Its format is nowhere in the code, so this is the plainest
        /// message the receive side expects back: the packet protocol version byte (0x55) that
        /// starts every data packet ProcessArcherPacket reads. The unit answers to the port the
        /// message came from, the one this server receives on.
        /// </summary>
        private static readonly byte[] s_subscription = { 0x55 };

        /// <summary>
        /// Runs every 10 s on the subscription timer: asks every Archer unit whose packets the
        /// receive side takes (the poll-connected Archer sites with a connection) to keep sending
        /// them to this server.
        /// </summary>
        private void SendSubscriptions()
        {
            try
            {
                using (SiteManager.Networks.CreateReaderLock())
                {
                    foreach (INetwork network in SiteManager.Networks)
                    {
                        ArcherSite site = network is ArcherNetwork && network.Sites.Count > 0 ? network.Sites[0] as ArcherSite : null;
                        if (site != null && site.SiteConnectionState == SiteConnectionState.PollConnected
                            && site.Connection != null && site.Connection.MyIPEndPoint != null)
                        {
                            m_udp.Send(s_subscription, s_subscription.Length, new IPEndPoint(site.Connection.MyIPEndPoint.Address, ArcherPort));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteEntry(ex);
            }
        }
    }
}
