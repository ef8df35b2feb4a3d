/*
 * Declares what an ArcPlus link exposes on top of the general connection, metrics and disposal
 * contracts. It has a PacketReceived event for incoming packets and a message queue that
 * QueueMessage fills per ArcUnitNumber, with a FlushQueue call. It also has synchronous sends that
 * take a maximum wait and return an AckResponse, encryption setup from a password, nonce and salt,
 * and keep-alive and response-time settings.
 */
using ValreVex.Core;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;
using System;
using System.Security.Cryptography;

namespace ValreVex.RemoteControls.ArcPlus.IO
{
    public enum MessageQueueBehavior
    {
        PurgeOnSend,
        PurgeOnAck,
        LeaveInQueue,
    }

    public interface IArcConnection : IConnection, IConnectionMetrics, IDisposable
    {
        event EventHandler<PacketEventArgs<Packet>> PacketReceived;
        MessageDataCollection MessageQueue { get; }
        SecurityToken Token { get; set; }
        void EnableEncryption(string password, byte[] nonce, byte[] salt);

        bool KeepAlive { get; set; }
        TimeSpan MaxResponseTime { get; set; }


        ushort QueueMessage(IArcMessage message, ArcUnitNumber arcUnitNumber);
        ushort QueueMessage(IArcMessage message, ArcUnitNumber arcUnitNumber, MessageQueueBehavior behavior);
        void FlushQueue();

        AckResponse SendSynchronously(IArcMessage message, TimeSpan maxWait);
        AckResponse SendSynchronously(IArcMessage message, ArcUnitNumber arcUnitNumber, TimeSpan maxWait);

        bool ReceiveTimeoutExpired();
    }

}
