/*
 * Declares the Arc16 connection contract, which adds a PacketReceived event to the shared
 * connection interfaces, and a generic base class that pairs a processor type T with
 * PacketAssembler and turns each assembled byte array into a Packet via Packet.CreatePacket.
 */
namespace ValreVex.RemoteControls.Arc16.IO
{
    using System;
    using ValreVex.Core.IO;
    using ValreVex.RemoteControls.Arc16.Protocol;

    public interface IArc16Connection
      : IConnection,
        IConnectionMetrics,
        IDisposable
    {
        event EventHandler<PacketEventArgs<Packet>> PacketReceived;
    }

    public abstract class Connection<T>
      : SerialStreamConnectionBase<T, PacketAssembler, CommandPacketBase, Packet>, IArc16Connection
        where T : ICommunicationsProcessor, new()
    {
        protected Connection()
        {
        }

        protected override Packet CreatePacket(byte[] buffer)
        {
            return Packet.CreatePacket(buffer);
        }

        public void ForceConnectionLoss()
        {
        }
    }
}
