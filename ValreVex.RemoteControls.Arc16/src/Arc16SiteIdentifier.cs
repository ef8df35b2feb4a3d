/*
 * Works out which configured ARC-16 site an unknown modem caller is. A PacketAssembler callback
 * parses assembled bytes and sets two shared fields: a flag for any valid packet and the chassis
 * serial number. IsCorrectType waits up to 3 s for that flag. GetSiteId polls site letters 0 to 3
 * with WhoIsThis packets until a serial arrives. GetSite, which depends on that serial, returns
 * the first Arc16Site whose SerialNumber matches it.
 */
using System;
using System.Security.Cryptography;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.Arc16.IO;
using ValreVex.RemoteControls.Arc16.Protocol;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.Arc16
{

        public sealed class Arc16SiteIdentifier : SiteIdentifierBase
        {

            private const int ReceiveDataTimeout = 3000;
            private bool m_packetReceived;
            private string m_serialNumber;
            private int m_encryptionKey;


            public Arc16SiteIdentifier(NetworkCollection networks)
                : base(networks)
            {
                PacketAssembler = new PacketAssembler();
                PacketAssembler.PacketAssembled += new EventHandler<PacketAssembledEventArgs>(this.PacketAssembler_PacketAssembled);
            }

            /// <summary>
            /// Packets that fail to parse throw before the flag is set, so only a valid packet
            /// counts as proof of the device type. Only a ChassisIdPacket supplies the serial
            /// number.
            /// </summary>
            void PacketAssembler_PacketAssembled(object sender, PacketAssembledEventArgs e)
            {
                try
                {
                    var packet = Packet.CreatePacket(e.GetBuffer());
                    m_packetReceived = true;
                    var chassisIdPacket = packet as ChassisIdPacket;
                    if (chassisIdPacket != null)
                    {
                        m_serialNumber = chassisIdPacket.SerialNumber;
                    }
                }
                catch (InvalidPacketException)
                {
                    //Ignored
                }
            }

            /// <summary>
            /// Polls the flag every millisecond until the 3000 ms deadline passes.
            /// </summary>
            protected override bool IsCorrectType()
            {
                DateTime deadline = DateTime.Now.AddMilliseconds(ReceiveDataTimeout);
                while (DateTime.Now < deadline)
                {
                    if (m_packetReceived)
                    {
                        return true;
                    }
                    System.Threading.Thread.Sleep(1);
                }

                return false;
            }

            /// <summary>
            /// Makes up to 3 rounds of 4 letters, waiting up to 500 ms per letter, so at most about
            /// 6 s. One key is made per call and used for every poll. Once a serial arrives, the
            /// remaining letters in that round are still sent but not waited on, and then the outer
            /// loop stops.
            /// </summary>
            protected override bool GetSiteId()
            {
                const int numRetries = 3;
                const int maxSite = 4;
                const int pollTimeout = 500;

                m_encryptionKey = CreateEncryptionKey();

                for (int retry = 0; retry < numRetries; retry++)
                {
                    for (var siteLetter = 0; siteLetter < maxSite; siteLetter++)
                    {
                        DateTime deadline = DateTime.Now.AddMilliseconds(pollTimeout);
                        Modem.Write(new WhoIsThisPacket((SiteLetter)siteLetter, (SiteLetter)siteLetter, m_encryptionKey));
                        while (string.IsNullOrEmpty(m_serialNumber))
                        {
                            if (DateTime.Now >= deadline)
                            {
                                break;
                            }
                            System.Threading.Thread.Sleep(1);
                        }
                    }
                    if (!string.IsNullOrEmpty(m_serialNumber))
                    {
                        break;
                    }
                }
                return !string.IsNullOrEmpty(m_serialNumber);
            }

            /// <summary>
            /// Rejects bytes 254 and 255 so that the 254 accepted values map evenly onto 0 to 126,
            /// two values for each key. For example, 200 gives 200 % 127 = 73.
            /// </summary>
            private static int CreateEncryptionKey()
            {
                var keyBytes = new byte[1];
                using (var generator = RandomNumberGenerator.Create())
                {
                    do
                    {
                        generator.GetBytes(keyBytes);
                    }
                    while (keyBytes[0] >= 254);
                }
                return keyBytes[0] % 127;
            }

            /// <summary>
            /// Holds each collection's reader lock while searching. Returns null when no ARC-16
            /// site in any network has the serial.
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
                                var arc16Site = site as Arc16Site;
                                if (arc16Site != null)
                                {
                                    if (arc16Site.SerialNumber == m_serialNumber)
                                    {
                                        return arc16Site;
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
