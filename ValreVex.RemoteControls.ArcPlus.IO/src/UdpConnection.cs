/*
 * Runs an ArcPlus link over a UDP data processor without encryption or file transfer. Received
 * bytes feed a UdpPacketAssembler, and each assembled buffer is counted, parsed into a PacketUdp
 * and handed to the base class. Bad assembler output or an unreadable packet is logged in hex,
 * reported through BadPacketReceived and forces the connection down. Connect shows Connecting
 * during the base connect and Connected or Disconnected after it.
 */
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.Core.IO;
using System;
using System.Diagnostics;

namespace ValreVex.RemoteControls.ArcPlus.IO
{

    public class UdpConnection : Connection<UdpProcessor, Protocol.Packets.PacketUdp>
    {
        /// <summary>
        /// Inactivity rule used by RunInactivityTimer: more than 5 consecutive due checks, each
        /// finding over 60 seconds of silence after a send, drop the connection.
        /// </summary>
        private const int InactivityDetectionThreshold = 5;
        private static readonly TimeSpan InactivityTimeout = TimeSpan.FromSeconds(60);

        DateTime m_nextInactivityDetectionDue = DateTime.MinValue;

        int m_inactivityDetectionCount;

        SimpleTimer m_inactivityTimer;
        UdpPacketAssembler m_assembler;

        public string HostName { get { return DataProcessor.HostName; } }
        public int Port { get { return DataProcessor.Port; } }

        /// <summary>
        /// Stores the endpoint in the data processor and routes the assembler's assembled and
        /// bad-packet events to this connection's handlers.
        /// </summary>
        public UdpConnection(string hostName, int port)
        {
            DataProcessor.HostName = hostName;
            DataProcessor.Port = port;

            m_assembler = new UdpPacketAssembler();
            m_assembler.BadPacketReceived += new EventHandler<PacketAssembledEventArgs>(m_assembler_BadPacketReceived);
            m_assembler.PacketAssembled += new EventHandler<PacketAssembledEventArgs>(m_assembler_PacketAssembled);
        }

        public override ConnectionResult Connect()
        {
            State = ConnectionState.Connecting;
            ConnectionResult result = base.Connect();
            State = (result == ConnectionResult.Success) ? ConnectionState.Connected : ConnectionState.Disconnected;
            return result;
        }

        protected override void Dispose(bool disposing)
        {
            // The null check lets disposal go ahead when no timer has been assigned.
            if (disposing && m_inactivityTimer != null)
            {
                m_inactivityTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Any receive within the last 60 seconds clears the count. Otherwise, with timeouts
        /// enabled and the last send newer than the last receive, each due check increments the
        /// count and moves the next check KeepAliveRate ahead, and the sixth check forces the
        /// connection lost.
        /// </summary>
        private void RunInactivityTimer()
        {
            if (DateTime.Now - LastReceive > InactivityTimeout)
            {
                if (InactivityTimeoutEnabled && (LastSend > LastReceive) && (m_nextInactivityDetectionDue <= DateTime.Now))
                {
                    if (++m_inactivityDetectionCount > InactivityDetectionThreshold)
                    {
                        ForceLostConnection("Timeout");
                    }
                    else
                    {
                        m_nextInactivityDetectionDue = DateTime.Now.Add(KeepAliveRate);
                    }
                }
            }
            else
            {
                m_nextInactivityDetectionDue = DateTime.MinValue;
                m_inactivityDetectionCount = 0;
            }
        }

        /// <summary>
        /// Raw received bytes only feed the assembler; its events do all counting, parsing and
        /// error handling.
        /// </summary>
        protected override void DataProcessor_DataReceived(object sender, ValreVex.Core.IO.DataReceivedEventArgs e)
        {
            if (e == null) { throw new ArgumentNullException("e"); }
            m_assembler.ReadData(e.GetData());
        }
        /// <summary>
        /// Counts the packet and its bytes before parsing, so rejected packets also count in
        /// PacketsReceived and BytesReceived.
        /// </summary>
        void m_assembler_PacketAssembled(object sender, PacketAssembledEventArgs e)
        {
            ++PacketsReceived;
            LastReceive = DateTime.Now;
            byte[] buffer = e.GetBuffer();
            BytesReceived += buffer.Length;

            try
            {
                Protocol.Packets.PacketUdp packet;
                packet = new Protocol.Packets.PacketUdp(buffer);

                HandleReceivedPacket(packet, buffer.Length);
            }
            catch (Protocol.Packets.UnreadablePacketException ex)
            {
                // A parse or handling failure counts the whole buffer as bad, but reports the
                // exception's data.
                BadBytesReceived += buffer.Length;
                ++BadPacketsReceived;
                HandleUnreadableData(ex.UnreadableData);
            }
        }
        void m_assembler_BadPacketReceived(object sender, PacketAssembledEventArgs e)
        {
            HandleUnreadableData(e.GetBuffer());
        }

        /// <summary>
        /// Shared end of both bad-data paths: log, raise BadPacketReceived, then force the
        /// connection lost.
        /// </summary>
        private void HandleUnreadableData(byte[] data)
        {
            ApplicationLog.WriteEntry(EventLogEntryType.Warning, "Data stream corrupted on: " + HostName + ": " + BitConverter.ToString(data));
            OnBadPacketReceived(new BadPacketEventArgs(data, DateTime.Now));
            ForceLostConnection("Data stream corrupted");
        }
    }

}
