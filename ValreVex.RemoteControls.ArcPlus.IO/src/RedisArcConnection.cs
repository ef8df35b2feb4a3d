using System;
using System.Collections.Generic;
using StackExchange.Redis;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;

namespace ValreVex.RemoteControls.ArcPlus.IO
{
    /// <summary>
    /// An ARC Plus reached through the cache server (Redis) that mirrors its PIDs. Each value is the
    /// field named after its parameter in the hash {Alias}:{Block}:{Channel} (the keys of
    /// ArcParameter), and a changed value is published on RT:{hash}:{parameter}, as the ARC Solo's
    /// cache does. The messages sent are served from the cache: subscriptions read the values (and,
    /// for real-time ones, follow their channels), set-parameter messages write them; each message
    /// served is acknowledged. The cache holds no login, so nothing answers the key request.
    /// </summary>
    public sealed class RedisArcConnection : Connection<RedisProcessor, PacketRedis>
    {
        private readonly ushort m_alias;
        private readonly object m_subscriptionsLock = new object();
        private readonly List<RedisChannel> m_subscriptions = new List<RedisChannel>();

        public RedisArcConnection(string hostName, int port, ushort alias)
        {
            DataProcessor.HostName = hostName;
            DataProcessor.Port = port;
            m_alias = alias;
        }

        public override void SendPacket(IWritable packet)
        {
            if (packet == null)
            {
                throw new ArgumentNullException("packet");
            }
            // Dropped while not connected, as the other connections do.
            if (State != ConnectionState.Connected)
            {
                return;
            }

            var sent = (Packet)packet;
            var reply = new PacketRedis { ArcUnitNumber = sent.ArcUnitNumber };
            foreach (IArcMessage message in sent.Messages)
            {
                if (Serve(message, reply.Messages))
                {
                    reply.Messages.Add(((ArcMessage)message).CreateAck());
                }
            }

            int size = packet.GetBytes().Length;
            PacketsSent++;
            BytesSent += size;
            LastSend = DateTime.Now;
            OnPacketSent(new PacketEventArgs<object>(packet, size, LastSend));

            if (reply.Messages.Count > 0)
            {
                Receive(reply);
            }
        }

        protected override void DataProcessor_DataReceived(object sender, DataReceivedEventArgs e)
        {
            // The cache sends no byte stream; values come through Serve and the subscriptions.
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                lock (m_subscriptionsLock)
                {
                    foreach (RedisChannel channel in m_subscriptions)
                    {
                        TryUnsubscribe(channel);
                    }
                    m_subscriptions.Clear();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Does what the message asks of the cache and adds the values it reads to the reply.
        /// Returns whether the cache served it.
        /// </summary>
        private bool Serve(IArcMessage message, MessageCollection reply)
        {
            switch (message.MessageType)
            {
                case ArcMessageType.SubscribeOneShot:
                case ArcMessageType.SubscribeRealTime:
                case ArcMessageType.SubscribeRenewal:
                    var update = new MsgUpdate();
                    foreach (Pid pid in message.Data)
                    {
                        byte[] value = DataProcessor.Database.HashGet(GetHashKey(pid), pid.Parameter.ToString());
                        if (value != null)
                        {
                            update.Data.Add(new PidValue(pid, value));
                        }
                        if (message.MessageType == ArcMessageType.SubscribeRealTime)
                        {
                            Subscribe(pid);
                        }
                    }
                    if (update.Data.Count > 0)
                    {
                        reply.Add(update);
                    }
                    return true;

                case ArcMessageType.UnsubscribeRealTime:
                    foreach (Pid pid in message.Data)
                    {
                        RedisChannel channel = GetChannel(pid);
                        lock (m_subscriptionsLock)
                        {
                            m_subscriptions.Remove(channel);
                        }
                        TryUnsubscribe(channel);
                    }
                    return true;

                case ArcMessageType.SetParameter:
                case ArcMessageType.UnauthSetParameter:
                    foreach (PidValue value in message.Data)
                    {
                        DataProcessor.Database.HashSet(GetHashKey(value.Pid), value.Pid.Parameter.ToString(), value.Data);
                    }
                    return true;

                default:
                    return false;
            }
        }

        private void Subscribe(Pid pid)
        {
            RedisChannel channel = GetChannel(pid);
            lock (m_subscriptionsLock)
            {
                if (m_subscriptions.Contains(channel))
                {
                    return;
                }
                m_subscriptions.Add(channel);
            }
            DataProcessor.Subscriber.Subscribe(channel, (ch, message) =>
            {
                var update = new MsgUpdate();
                update.Data.Add(new PidValue(pid, (byte[])message));
                var packet = new PacketRedis();
                packet.Messages.Add(update);
                Receive(packet);
            });
        }

        private void TryUnsubscribe(RedisChannel channel)
        {
            try
            {
                DataProcessor.Subscriber.Unsubscribe(channel);
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteEntry(ex);
            }
        }

        private void Receive(PacketRedis packet)
        {
            int size = packet.GetBytes().Length;
            BytesReceived += size;
            PacketsReceived++;
            LastReceive = DateTime.Now;
            HandleReceivedPacket(packet, size);
        }

        private string GetHashKey(Pid pid)
        {
            return m_alias + ":" + pid.BlockId + ":" + pid.Channel;
        }

        private RedisChannel GetChannel(Pid pid)
        {
            return new RedisChannel("RT:" + GetHashKey(pid) + ":" + pid.Parameter, RedisChannel.PatternMode.Literal);
        }
    }
}
