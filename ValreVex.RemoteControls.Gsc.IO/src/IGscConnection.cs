/*
 * Declares what callers get from a GSC connection: download transfer counters, packet sending, the
 * last-receive time, and events for real-time updates and received packets.
 */
using System;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc.IO
{
    public interface IGscConnection : IConnection
    {
        FileTransferMetrics DownlaodFtpMetrics { get; }

        /// <summary>
        /// Connection copies isResend onto the packet and sends it only while connected; otherwise
        /// the packet is dropped without error.
        /// </summary>
        void SendPacket(Packet packet, bool isResend);

        /// <summary>
        /// When the last packet (standard or real-time) arrived.
        /// </summary>
        DateTime LastReceive { get; }

        event EventHandler<RealTimeUpdateEventArgs> RealTimeUpdate;
        event EventHandler<PacketEventArgs<Packet>> PacketReceived;
    }
}
