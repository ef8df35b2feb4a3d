using System;

namespace ValreVex.Core.IO
{
    /// <summary>
    /// Builds packets out of the byte chunks a connection receives.
    /// </summary>
    public interface IPacketAssembler
    {
        event EventHandler<PacketAssembledEventArgs> PacketAssembled;
        event EventHandler<PacketAssembledEventArgs> BadPacketReceived;

        void ReadData(byte[] data);
        void Reset();
    }
}
