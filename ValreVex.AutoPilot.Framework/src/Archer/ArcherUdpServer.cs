/*
 * Receives UDP packets from Archer devices, matches each sender to a poll-connected Archer site,
 * and decodes the packet into analog, status, relay-state and PTT arrays that go to that site's
 * first unit. For each set PTT flag it reads the base station channel's configured analog and
 * status indexes and raises NewPttData with the values found there. Receiving is a chain of
 * asynchronous reads in which each callback handles one packet and then starts the next read, so
 * packets are processed one at a time. A SimpleTimer created in the constructor drives
 * SendSubscriptions.
 */
using System;
using System.Linq;
using System.Net;
using ValreVex.Core;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.Core.ApplicationEvents;
using ValreVex.AutoPilot.Framework.Polling;

namespace ValreVex.AutoPilot.Framework.Archer
{
    public partial class ArcherUdpServer
    {
        #region Fields

        private IUdpClient m_udp;

        SimpleTimer m_subscriptionThread;

        #endregion Fields

        #region Events

        public event EventHandler<NewPttDataEventArgs> NewPttData;

        public event EventHandler<NewArcherDataEventArgs> NewArcherData;

        #endregion Events

        #region Constructors and Destructors

        public ArcherUdpServer(IUdpClient udpClient)
        {
            m_udp = udpClient;
            // This starts the receive chain, and ReceivePacketHandler re-arms it, so this is the
            // only explicit start.
            m_udp.BeginReceive(ReceivePacketHandler, null);


            m_subscriptionThread = new SimpleTimer(SendSubscriptions, 0, 10000, true);
        }

        #endregion Constructors and Destructors

        #region Methods

        /// <summary>
        /// Runs each time a BeginReceive completes. A disposed client ends the chain by returning
        /// without a new read. Any other error is logged, and the next read is started only after
        /// processing, which keeps packets sequential.
        /// </summary>
        private void ReceivePacketHandler(IAsyncResult Result)
        {
            // EndReceive overwrites this placeholder with the sender's address and port, which
            // FindArcherSite then matches.
            IPEndPoint remoteEP = new IPEndPoint(System.Net.IPAddress.Any, 0);
            try
            {
                byte[] packet = m_udp.EndReceive(Result, ref remoteEP);
                ProcessArcherPacket(remoteEP, packet);
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteEntry(ex);
            }
            m_udp.BeginReceive(ReceivePacketHandler, null);
        }

        /// <summary>
        /// Quickly validates IP address and reads packet to populate updates
        /// The assumed packet order is known per device.
        /// Packet Protocol:
        ///     Byte.    (u8) 0x55 (Packet Protocol Version Num)
        ///     Byte[4]  (u32) Packet# (sysClock from device)
        ///     Byte     (u8) A: Number of Analog Values
        ///     Byte[A]  (f32) Analog Value data (varies)
        ///     Byte     (u8) B: Number of Status Values
        ///     Byte[B]  (u8) Status Value data as Binary 1 or 0 (varies)
        ///     Byte     (u8) C: Number of Tri-State Values
        ///     Byte[C]  (u8) Status Value data as Values -1, 0, 1 (varies)
        /// </summary>
        public void ProcessArcherPacket(IPEndPoint remoteEP, byte[] data)
        {
            // Packets from a sender that matches no connected site are dropped before any parsing.
            ArcherSite archer = FindArcherSite(remoteEP);
            if (archer == null) return;

            int analogCount;
            float[] newAnalogs;
            int statusCount;
            bool[] newStatus;
            int triStateCount;
            CommandRelayState[] CommandValues;
            int pttCount;
            bool[] PttValues;

            // idx walks the packet from front to back, and each section is a count byte followed
            // by its items. Example with 2 analogs, 3 status, 1 relay and 2 PTT values: version at
            // 0, packet number at 1-4, analog count at 5, floats at 6-13, status count at 14,
            // status at 15-17, relay count at 18, relay at 19, PTT count at 20, PTT at 21-22, for
            // 23 bytes in all.
            int idx = 0;
            // A packet shorter than its counts claim throws while indexing and is only logged; if
            // that happens before Update, the unit keeps its old values.
            try
            {
                if (data[idx++] != 0x55)
                    return; // Protocol built into data

                uint packetNumber = BitConverter.ToUInt32(data, idx);
                idx += 4;

                analogCount = data[idx++];
                newAnalogs = new float[analogCount];
                for (int i = 0; i < analogCount; ++i)
                {
                    // Each analog value takes four bytes read as a float in the machine's byte
                    // order, which is why idx advances by four per value below.
                    newAnalogs[i] = BitConverter.ToSingle(data, idx + (
                        i * 4));
                }

                idx += (analogCount * 4);

                statusCount = data[idx++];
                newStatus = new bool[statusCount];
                for (int i = 0; i < statusCount; ++i)
                {
                    newStatus[i] = BitConverter.ToBoolean(data, idx + i);
                }

                idx += statusCount;

                triStateCount = data[idx++];
                CommandValues = new CommandRelayState[triStateCount];
                for (int i = 0; i < triStateCount; ++i)
                {
                    CommandValues[i] = (CommandRelayState)data[idx + i];
                }

                idx += triStateCount;

                // This fourth section holds one PTT flag per position, and each position indexes
                // um.BaseStationChannels in the loop below.
                pttCount = data[idx++];
                PttValues = new bool[pttCount];
                for (int i = 0; i < pttCount; ++i)
                {
                    PttValues[i] = BitConverter.ToBoolean(data, idx + i);
                }

                idx += pttCount;

                // The site's first unit receives the decoded arrays before any PTT event is
                // raised.
                ArcherUnit um = archer.Units[0] as ArcherUnit;
                um.Update(packetNumber, newAnalogs, newStatus, CommandValues, PttValues);

                for (int pttIdx = 0; pttIdx < PttValues.Length; pttIdx++)
                {
                    if (PttValues[pttIdx])
                    {
                        // A set flag beyond the configured channels is logged and skipped, and
                        // later flags are still checked.
                        if (pttIdx >= um.BaseStationChannels.Count) // shouldn't have ptt values if we don't have any channels configured
                        {
                            ApplicationLog.WriteEntry(System.Diagnostics.EventLogEntryType.Warning,
                                "Unknown Basestation Index.");
                            continue;
                        }

                        // Get analog and status values from the PttArrays
                        int fwdPowerChanNbr = um.BaseStationChannels[pttIdx].Config.PttFwdPowerChannel;
                        int refPowerChanNbr = um.BaseStationChannels[pttIdx].Config.PttRefPowerChannel;
                        int statusChanNbr = um.BaseStationChannels[pttIdx].Config.PttStatusChannel;

                        // A channel number of 0xFF leaves these defaults; any other number is used
                        // as an index, so a forward-power channel of 3 reads newAnalogs[3].
                        float fwdPowerValue = -1;
                        float refPowerValue = -1;
                        bool pttStatusValue = false;

                        if (fwdPowerChanNbr != 0xFF)
                        {
                            // An index past the decoded arrays throws, and the outer catch logs
                            // it, which ends PTT handling for this packet.
                            fwdPowerValue = newAnalogs[fwdPowerChanNbr];
                        }
                        if (refPowerChanNbr != 0xFF)
                        {
                            refPowerValue = newAnalogs[refPowerChanNbr];
                        }
                        if (statusChanNbr != 0xFF)
                        {
                            pttStatusValue = newStatus[statusChanNbr];
                        }

                        OnNewPttData(um, pttIdx, fwdPowerValue, refPowerValue, pttStatusValue);
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteEntry(ex);
            }
        }

        /// <summary>
        /// Stamps the event with the current UTC time; i is the base station channel index.
        /// </summary>
        private void OnNewPttData(ArcherUnit archerUnit, int i, float fwdPowerValue, float refPowerValue, bool pttStatusValue)
        {
            if (NewPttData != null)
            {
                NewPttData(this, new NewPttDataEventArgs(DateTime.UtcNow, archerUnit, i, fwdPowerValue, refPowerValue, pttStatusValue));
            }
        }

        /// <summary>
        /// Wraps the arrays in NewArcherDataEventArgs and raises NewArcherData when it has
        /// subscribers.
        /// </summary>
        private void OnNewArcherData(ArcherUnit archerUnit, float[] meterValues, bool[] statusValues, CommandRelayState[] commandValues, bool[] pttValues)
        {
            if (NewArcherData != null)
            {
                NewArcherData(this, new NewArcherDataEventArgs(archerUnit, meterValues, statusValues, pttValues));
            }
        }

        /// <summary>
        /// Takes an IP EndPoint and finds a matching connected archer site by searching all networks.
        /// Used currently only for re-indexing archer instrument PTT bank to arrays of PTTFwd, PTTRef, PTTStatus
        /// </summary>
        /// <remarks>ADP-1322</remarks>
        private static ArcherSite FindArcherSite(IPEndPoint remoteEP)
        {
            // Scans under the reader lock and looks only at the first site of each ArcherNetwork.
            // That site must be PollConnected, its connection's address bytes must equal the
            // sender's, and the sender's port must equal ArcherPort. The first match wins, and any
            // exception yields null, so the packet is dropped.
            ArcherSite site = null;
            try
            {
                using (SiteManager.Networks.CreateReaderLock())
                {
                    foreach (INetwork network in SiteManager.Networks)
                    {
                        if (network.Sites != null && network.Sites.Count > 0 && network is ArcherNetwork)
                        {
                            if (network.Sites[0].SiteConnectionState == SiteConnectionState.PollConnected)
                            {
                                ArcherSite archerSite = network.Sites[0] as ArcherSite;

                                if (archerSite.Connection != null)
                                {
                                    if (archerSite.Connection.MyIPEndPoint.Address.GetAddressBytes().SequenceEqual(remoteEP.Address.GetAddressBytes()))
                                    {
                                        if (ArcherPort == remoteEP.Port)
                                        {
                                            site = archerSite;
                                            break;
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }////BareExceptionOK
            catch { }
            return site;
        }

        #endregion Methods
    }

    #region Events

    /// <summary>
    /// When PTT data comes in we seek it out and send it up to any who are listening, like the archer trender for example
    /// </summary>
    public class NewPttDataEventArgs : System.EventArgs
    {
        #region Fields

        public ArcherUnit Unit;

        /// <summary>
        /// Index into the unit's BaseStationChannels of the PTT flag that raised this event.
        /// </summary>
        public int BaseStationChannelNumber;

        /// <summary>
        /// -1 when the channel's forward-power index is 0xFF; RefPowerValue follows the same rule.
        /// </summary>
        public float FwdPowerValue;

        public float RefPowerValue;

        public bool PttStatusValue;

        public DateTime TimeStamp;

        #endregion Fields

        #region Constructors and Destructors

        public NewPttDataEventArgs(DateTime utc, ArcherUnit unit, int channel, float f, float r, bool p)
        {
            TimeStamp = utc;
            Unit = unit;
            BaseStationChannelNumber = channel;

            FwdPowerValue = f;
            RefPowerValue = r;
            PttStatusValue = p;
        }

        #endregion Constructors and Destructors
    }

    #endregion Events

}
