using System;

namespace ValreVex.Core.IO
{
    /// <summary>
    /// A two-way connection to a remote unit.
    /// </summary>
    public interface IConnection : IDisposable
    {
        ConnectionState State { get; set; }

        event EventHandler<DisconnectedEventArgs> Disconnected;
        event EventHandler ConnectionStateChanged;
        event EventHandler<PacketEventArgs<object>> PacketSent;
        event EventHandler<BadPacketEventArgs> BadPacketReceived;

        ConnectionResult Connect();
        void Disconnect();
        void ForceLostConnection(string message);
        void SendPacket(IWritable packet);
    }
}
