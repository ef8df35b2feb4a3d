/*
 * Identifies which configured GSC site answered a dial-up call in three steps run by the base
 * class. IsCorrectType probes with an InitiateConversation packet until any packet comes back.
 * GetSiteId then sends an InitiateConversation to the network and node learned from an
 * EntryAddressAck and waits for the alias carried by the InitiateConversationAck. GetSite looks
 * that alias up among the units of every GscSite. Replies arrive through the PacketAssembler
 * event, which only sets fields, and the probing methods poll those fields every millisecond.
 */
using System;
using ValreVex.Core;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.Gsc;
using ValreVex.RemoteControls.Gsc.IO;
using ValreVex.RemoteControls.Gsc.Protocol;
using ValreVex.RemoteControls.ObjectModel;
using System.Threading;

namespace ValreVex.RemoteControls.Gsc
{
    /// <summary>
    /// Provides services for identifying a dial-up site.
    /// </summary>
    public sealed class GscSiteIdentifier : SiteIdentifierBase
    {
        /// <summary>
        /// Attempts per probe; with the 1000 ms and 3000 ms waits below, IsCorrectType gives up
        /// after about 10 s and GetSiteId after about 30 s.
        /// </summary>
        private const int MaxAttempts = 10;

        private bool m_packetReceived;
        /// <summary>
        /// Filled from an EntryAddressAck and used as the destination by GetSiteId; they stay 0,
        /// their default, if no such reply was received.
        /// </summary>
        private int m_network;
        private int m_node;
        private uint m_alias;
        /// <summary>
        /// Set together with m_alias, so GetSite can rely on m_alias once GetSiteId has returned
        /// true.
        /// </summary>
        private bool m_aliasReceived;

        public GscSiteIdentifier(NetworkCollection networks)
            : base(networks)
        {
            PacketAssembler = new IO.PacketAssembler();
            PacketAssembler.PacketAssembled += new EventHandler<PacketAssembledEventArgs>(PacketAssembler_PacketAssembled);
        }

        /// <summary>
        /// m_packetReceived is set only after the buffer parses, so a buffer that fails to parse
        /// leaves every flag unchanged and is only logged.
        /// </summary>
        private void PacketAssembler_PacketAssembled(object sender, PacketAssembledEventArgs e)
        {
            try
            {
                Packet packet = Packet.CreatePacket(e.GetBuffer());
                m_packetReceived = true;

                // Any parsed packet satisfies IsCorrectType, but only these two reply types carry
                // data used by the later steps.
                EntryAddressAck addressAck = packet as EntryAddressAck;
                if (addressAck != null)
                {
                    m_network = addressAck.NetworkNumber;
                    m_node = addressAck.NodeNumber;
                }
                else if (packet is InitiateConversationAck)
                {
                    InitiateConversationAck alias = packet as InitiateConversationAck;
                    m_aliasReceived = true;
                    m_alias = alias.Alias.Value;
                }
            }
            catch (PacketException ex)
            {
                ValreVex.Core.ApplicationEvents.ApplicationLog.WriteEntry(ex);
            }
        }

        protected override bool IsCorrectType()
        {
            Packet packet = new Packet(PacketType.InitiateConversation, new PacketAddress(0, 31, 198, 85));
            for (int i = 0; i < MaxAttempts; i++)
            {
                Modem.Write(packet);
                DateTime nextTry = DateTime.Now.AddMilliseconds(1000);
                // Polls in 1 ms steps until a reply arrives or the one-second deadline passes,
                // then the outer loop resends.
                while (!m_packetReceived)
                {
                    if (DateTime.Now >= nextTry) { break; }
                    Thread.Sleep(1);
                }
                if (m_packetReceived) { break; }
            }
            return m_packetReceived;
        }

        protected override bool GetSiteId()
        {
            // Addressed with the network and node captured from the EntryAddressAck, so this step
            // depends on IsCorrectType having received one.
            InitiateConversation newPacket = new InitiateConversation(new PacketAddress(m_network, m_node, 198, 85), new byte[9]);
            for (int i = 0; i < MaxAttempts; i++)
            {
                Modem.Write(newPacket);
                DateTime nextTry = DateTime.Now.AddMilliseconds(3000);
                while (!m_aliasReceived)
                {
                    if (DateTime.Now >= nextTry) { break; }
                    Thread.Sleep(1);
                }
                if (m_aliasReceived) { break; }
            }
            return m_aliasReceived;
        }

        /// <summary>
        /// Returns the first GscSite that has a unit whose alias equals m_alias, holding nested
        /// reader locks on networks, sites and units during the search; sites that are not GscSite
        /// are skipped, and null is returned when nothing matches.
        /// </summary>
        protected override ISupportsDialin GetSite()
        {
            using (Networks.CreateReaderLock())
            {
                foreach (INetwork network in Networks)
                {
                    using (network.Sites.CreateReaderLock())
                    {
                        foreach (IRemoteControlSite site in network.Sites)
                        {
                            if (site is GscSite)
                            {
                                using (site.Units.CreateReaderLock())
                                {
                                    foreach (IUnit unit in site.Units)
                                    {
                                        if (((GscUnit)unit).Alias.Value == m_alias)
                                        {
                                            return (site as ISupportsDialin);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }
    }
}
