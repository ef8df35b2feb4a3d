using ValreVex.Core;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ArcPlus.IO;
using ValreVex.RemoteControls.ObjectModel;

using System;
using System.Threading;
using Timeout = ValreVex.Core.Timeout;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// Helps determine whether a site on a Arc-Plus modem is one that the driver understands.
    /// </summary>
    /// <remarks>
    /// Ownership diagram: Smart Site Identifier owns this class references:
    /// | Modem -----------|
    /// | Networks --------|
    /// | PacketAssembler--|
    /// </remarks>
    internal sealed class ArcPlusSiteIdentifier : SiteIdentifierBase
    {
        const int MaxAttempts = 3;

        /// <summary>
        /// Each identify attempt waits up to 1.5 s, so identification can take about 4.5 s before
        /// giving up.
        /// </summary>
        private static readonly TimeSpan MaxResponseTime = TimeSpan.FromMilliseconds(1500);
        private volatile bool m_siteInfoReceived;
        private string m_serialNumber;
        private volatile bool m_dataReceived;

        public ArcPlusSiteIdentifier(NetworkCollection networks)
            : base(networks)
        {
            PacketAssembler = new SerialPacketAssembler();
            PacketAssembler.PacketAssembled += PacketAssembler_PacketAssembled;
        }
        
        /// <summary>
        /// Sends an identify packet and checks whether the site answers.
        /// </summary>
        protected override bool IsCorrectType()
        {
            // Both flags are reset before sending so answers from an earlier identification are
            // not counted.
            m_siteInfoReceived = false;
            m_dataReceived = false;
            Protocol.Packets.PacketSerial hostPacket = new Protocol.Packets.PacketSerial();
            hostPacket.Messages.Add(new Protocol.Messages.ArcMessage(Protocol.Messages.ArcMessageType.Identify));
            // The identify packet uses the serial-framing unit number rather than a site letter.
            hostPacket.ArcUnitNumber = Protocol.Packets.ArcUnitNumber.SerialFraming;

            for (int i = 0; i < MaxAttempts; i++)
            {
                WritePacket(hostPacket);
                Timeout timeout = new Timeout(MaxResponseTime);
                while (!m_dataReceived && !timeout.Expired)
                {
                    // Polls with a 1 ms sleep because the flags are set on the packet-assembler's
                    // thread; they are volatile so the change is seen.
                    Thread.Sleep(1); // Yield or sleep
                }
                // Any assembled packet counts as an answer, not only one with a serial number.
                if (m_dataReceived)
                    break;
            }

            return m_dataReceived;
        }


        /// <summary>
        /// Waits till a packet received, and checks 
        /// to see if this site is one that the driver can support.
        /// </summary>
        /// <returns>True if the device is supported, false otherwise.</returns>
        protected override bool GetSiteId()
        {
            // Waits separately for the serial number, which may arrive later than the first
            // packet.
            Timeout timeout = new Timeout(MaxResponseTime);
            while (!m_siteInfoReceived && !timeout.Expired)
            {
                Thread.Sleep(1); // Yield or sleep
            }
            return m_siteInfoReceived;
        }

        /// <summary>
        /// Retrieves the Arc site with the serial number we have read from the device.
        /// </summary>
        /// <returns>Arc site if one available or null otherwise.</returns>
        /// <remarks>
        /// Device -----------> Smart Site Identifier gets site from: | Networks
        /// </remarks>
        protected override ISupportsDialin GetSite()
        {
            using (Networks.CreateReaderLock())
            {
                foreach (INetwork network in Networks)
                {
                    using (network.Sites.CreateReaderLock())
                    {
                        foreach (var site in network.Sites)
                        {
                            ArcSite arcSite = site as ArcSite;
                            // Matches by the serial number last reported; the first matching site
                            // across all networks wins.
                            if (arcSite != null && arcSite.ArcPlus != null && arcSite.ArcPlus.SerialNumber == m_serialNumber)
                            {
                                return arcSite;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Sends a packet to a ConnectableSite.
        /// </summary>
        /// <param name="packet">The packet we would like to send.</param>
        private void WritePacket(Protocol.Packets.Packet packet)
        {
            foreach (Protocol.Messages.IArcMessage message in packet.Messages)
            {
                
            }

            Modem.Write(packet);
        }

        #region PacketAssemble event

        /// <summary>
        /// Event that is fired when a packet was assembled.
        /// </summary>
        /// <param name="sender">The object that triggered the assemble.</param>
        /// <param name="e">A PacketAssembledEventArgs that specifies which packet was assembled.</param>
        private void PacketAssembler_PacketAssembled(object sender,
            PacketAssembledEventArgs e)
        {
            try
            {
                Protocol.Packets.PacketSerial receivedPacket = new Protocol.Packets.PacketSerial(e.GetBuffer());
                foreach (Protocol.Messages.IArcMessage message in receivedPacket.Messages)
                {
                    
                }

                // Set before the messages are inspected, so a readable packet without a serial
                // number still ends the identify wait.
                m_dataReceived = true;

                // Check if packet contains an acknowledgement with the serial number
                foreach (Protocol.Messages.IArcMessage message in receivedPacket.Messages)
                {
                    if (message.MessageType == Protocol.Messages.ArcMessageType.Ack)
                    {
                        foreach (Protocol.IPayloadValue pidValues in message.Data)
                        {
                            Protocol.PidValue pid = pidValues as Protocol.PidValue;
                            if (pid != null)
                            {
                                if (pid.Pid.Parameter == ObjectModel.PidParameter.SerialNumber)
                                {
                                    // The serial number is written before the volatile flag, so a
                                    // reader that sees the flag also sees the number.
                                    m_serialNumber = pid.ToString();
                                    m_siteInfoReceived = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Protocol.Packets.UnreadablePacketException)
            {
                // SmartSiteIdentifier doesn't log or do anything with this.
            }
        }
        #endregion
    }
}
