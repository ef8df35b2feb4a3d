using System;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;
using System.Collections.ObjectModel;
using System.Collections.Generic;


namespace ValreVex.RemoteControls.ArcPlus.IO
{
    /// <summary>
    /// Represents a set of statistics about a connection.
    /// </summary>
    public struct ConnectionStats
    {
        /// <summary>
        /// The exact moment the connection was first opened.
        /// </summary>
        public DateTime ConnectionTime { get; set; }

        /// <summary>
        /// The exact moment the last valid packet was received from the remote ARC+ unit.
        /// </summary>
        public DateTime LastReceiveTime { get; set; }

        /// <summary>
        /// The exact moment the last packet was sent to the remote ARC+ unit.
        /// </summary>
        public DateTime LastSendTime { get; set; }

        /// <summary>
        /// The number of bytes sent to the remote ARC+ unit.
        /// </summary>
        public long BytesSent { get; set; }

        /// <summary>
        /// The number of bytes received from the remote ARC+ unit, including invalid packets.
        /// </summary>
        public long BytesReceived { get; set; }

        /// <summary>
        /// Gets the number of packets sent to the remote ARC+ unit.
        /// </summary>
        public long PacketsSent { get; set; }

        /// <summary>
        /// Gets the number of packets received from the remote ARC+ unit.
        /// </summary>
        public long PacketsReceived { get; set; }

        /// <summary>
        /// Implements equality operator.
        /// </summary>
        /// <param name="cs1">The left side of the expression.</param>
        /// <param name="cs2">The right side of the expression.</param>
        /// <returns><c>true</c> if the two <see cref="ConnectionStats"/> objects are equal.</returns>
        public static bool operator ==(ConnectionStats cs1, ConnectionStats cs2)
        {
            // Every field takes part. Because DateTime equality compares ticks, two snapshots
            // taken at different moments almost never compare equal.
            return (cs1.ConnectionTime == cs2.ConnectionTime)
                && (cs1.LastReceiveTime == cs2.LastReceiveTime)
                && (cs1.LastSendTime == cs2.LastSendTime)
                && (cs1.BytesSent == cs2.BytesSent)
                && (cs1.BytesReceived == cs2.BytesReceived)
                && (cs1.PacketsSent == cs2.PacketsSent)
                && (cs1.PacketsReceived == cs2.PacketsReceived);
        }

        /// <summary>
        /// Implements inequality operator.
        /// </summary>
        /// <param name="cs1">The left side of the expression.</param>
        /// <param name="cs2">The right side of the expression.</param>
        /// <returns><c>true</c> if the two <see cref="ConnectionStats"/> objects are not equal.</returns>
        public static bool operator !=(ConnectionStats cs1, ConnectionStats cs2)
        {
            return !(cs1 == cs2);
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns><c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            return obj is ConnectionStats && this == (ConnectionStats)obj;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
        {
            // The hash XORs the field hashes, which is consistent with operator ==. Equal values
            // always hash equally.
            return ConnectionTime.GetHashCode()
                ^ LastReceiveTime.GetHashCode()
                ^ LastSendTime.GetHashCode()
                ^ BytesSent.GetHashCode()
                ^ BytesReceived.GetHashCode()
                ^ PacketsSent.GetHashCode()
                ^ PacketsReceived.GetHashCode();
        }
    }

    /// <summary>
    /// Represents a message and some simple inforamtion about it.
    /// </summary>
    public class MessageData
    {
        /// <summary>
        /// Gets or sets the ARC+ message.
        /// </summary>
        public IArcMessage Message { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the message has been acknowledged by the recipient.
        /// </summary>
        public bool Acked { get; set; }

        /// <summary>
        /// Gets or sets the last time the message was sent.
        /// </summary>
        public DateTime LastSendTime { get; set; }

        /// <summary>
        /// Gets or sets the behavior of what to do with the message when it has been acknowledged by the recipient.
        /// </summary>
        public MessageQueueBehavior Behavior { get; set; }

        /// <summary>
        /// Gets or sets the acknowledgment received from the recipient (for response-based messages).
        /// </summary>
        public AckResponse AckResponse { get; set; }

        /// <summary>
        /// Gets or sets the ARC+ unit that the message is to be routed to.
        /// </summary>
        public ArcUnitNumber ArcUnitNumber { get; set; }

        /// <summary>
        /// Gets or sets the send count.
        /// </summary>
        public int SendCount { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether attempts to send to the ARC+ unit have failed.
        /// </summary>
        public bool SendAttemptsFailed { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageData"/> class.
        /// </summary>
        /// <param name="message">The <see cref="IArcMessage"/> to queue.</param>
        /// <param name="arcUnitNumber">The ARC+ unit number that the message is to be routed to.</param>
        public MessageData(IArcMessage message, ArcUnitNumber arcUnitNumber) : this(message, arcUnitNumber, MessageQueueBehavior.PurgeOnSend)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageData"/> class.
        /// </summary>
        /// <param name="message">The <see cref="IArcMessage"/> to queue.</param>
        /// <param name="arcUnitNumber">The ARC+ unit number that the message is to be routed to.</param>
        /// <param name="behavior">The behavior of the message once acknowledged.</param>
        public MessageData(IArcMessage message, ArcUnitNumber arcUnitNumber, MessageQueueBehavior behavior)
        {
            AckResponse = new AckResponse();
            Message = message;
            ArcUnitNumber = arcUnitNumber;
            Behavior = behavior;
        }

        /// <summary>
        /// Determines if the message is ready to be sent.
        /// </summary>
        /// <param name="timeout">The <see cref="TimeSpan"/> to wait for an acknowledgement.</param>
        /// <returns><c>true</c> if the message needs to be sent again, <c>false</c> otherwise.</returns>
        public bool IsReadyToSend(TimeSpan timeout)
        {
            // An unsent message is always ready. A sent one becomes ready again only after the
            // timeout passes since its last send, and an acked one never is.
            return !Acked && (SendCount == 0 || DateTime.Now - LastSendTime > timeout);
        }
    }

    /// <summary>
    /// Represents the collection of messages to be sent or sent.
    /// </summary>
    public class MessageDataCollection : Collection<MessageData>
    {
        /// <summary>
        /// Removes the completed messages.
        /// </summary>
        public void RemoveCompletedMessages()
        {
            // Iterating backwards keeps the indexes valid while RemoveAt shifts the later items.
            for (int i = Count - 1; i >= 0; i--)
            {
                // A LeaveInQueue entry matches none of the rules except failed attempts. It stays
                // until removed by sequence.
                bool removeItem = (this[i].Acked && this[i].Behavior == MessageQueueBehavior.PurgeOnAck);
                removeItem |= (this[i].SendCount > 0 && this[i].Behavior == MessageQueueBehavior.PurgeOnSend);
                removeItem |= this[i].SendAttemptsFailed;

                if (removeItem)
                    RemoveAt(i);
            }
        }

        /// <summary>
        /// Removes a message from the collection.
        /// </summary>
        /// <param name="sequence">The sequence number of the message to remove.</param>
        public void Remove(ushort sequence)
        {
            // This removes every entry with the sequence, not just the first.
            for (int i = Count - 1; i >= 0; i--)
            {
                if (this[i].Message.Sequence == sequence)
                    RemoveAt(i);
            }
        }

        /// <summary>
        /// Flushes the current collection of messages and fills them into packets for transmission to the remote ARC+ unit.
        /// </summary>
        /// <typeparam name="T">The packet type to fill and return.</typeparam>
        /// <param name="maxResponseTime">The maximum amount of time to wait for a message acknowledgement before resending it.</param>
        /// <param name="maxMessageAttempts">The maximum number of times a message will be attempted to be sent to the remote ARC+ unit.</param>
        /// <param name="token">The <see cref="SecurityToken"/> to include in the packets.</param>
        /// <returns><see cref="UnflushedItems{T}"/> - The packets and messages that were unable to be sent.</returns>
        public UnflushedItems<T> Flush<T>(TimeSpan maxResponseTime, int maxMessageAttempts, SecurityToken token)
            where T : Packet, new()
        {
            if (token == null)
                throw new ArgumentNullException("token");

            var unFlushed = new UnflushedItems<T>();

            // Packets are built separately for each unit number, because a packet carries a single
            // ArcUnitNumber.
            var siteLetters = new List<ArcUnitNumber>();
            foreach (var message in this)
            {
                if (!siteLetters.Contains(message.ArcUnitNumber))
                    siteLetters.Add(message.ArcUnitNumber);
            }
            foreach (var siteLetter in siteLetters)
            {
                T packet = default(T);
                int remainingPayloadBytes = 0;
                foreach (var message in this)
                {
                    if (message.ArcUnitNumber == siteLetter && message.IsReadyToSend(maxResponseTime))
                    {
                        // Without a security key or nonce, only the secure-connection, user-key and
                        // ARC ping messages are sent. Other ready messages wait in the queue, and their
                        // SendCount is not increased.
                        if ((token.KeyValue != 0) || (token.Nonce != null) || (message.Message.MessageType == ArcMessageType.RequestSecureTcp) || (message.Message.MessageType == ArcMessageType.RequestUserKey) || (message.Message.MessageType == ArcMessageType.RequestArcPing) || (message.Message.MessageType == ArcMessageType.ArcPing))
                        {
                            // With the default of 2 attempts, a message goes out at most twice. On
                            // the next due flush it is marked failed and reported.
                            if (message.SendCount < maxMessageAttempts)
                            {
                                // The length is recalculated first because merging in QueueMessage
                                // can grow the data after queuing.
                                message.Message.CalculateDataLength();
                                int messageBytes = message.Message.MessageSize;
                                // A new packet starts when the message does not fit, or for the
                                // first message of a unit. A single message larger than one empty
                                // packet's payload is still added, and remainingPayloadBytes then
                                // goes negative.
                                if (messageBytes > remainingPayloadBytes || packet == null)
                                {
                                    packet = new T();
                                    packet.ArcUnitNumber = siteLetter;
                                    remainingPayloadBytes = packet.MaxSize - packet.OverheadSize;
                                    // Each packet gets a token taken from GetToken at build time.
                                    packet.SecurityToken = token.GetToken();
                                    unFlushed.PendingPackets.Add(packet);
                                }
                                packet.Messages.Add(message.Message);

                                message.LastSendTime = DateTime.Now;
                                message.SendCount++;
                                remainingPayloadBytes -= messageBytes;
                            }
                            else
                            {
                                message.SendAttemptsFailed = true;
                                unFlushed.ExpiredMessages.Add(message);
                            }
                        }
                    }
                }
            }
            // Removal happens after every packet is built. PurgeOnSend messages therefore leave
            // the queue as soon as they are packed, before SendPacket runs.
            RemoveCompletedMessages();

            return unFlushed;
        }

        /// <summary>
        /// Queues a message to be sent.
        /// </summary>
        /// <param name="message">The message to send.</param>
        /// <param name="sequenceNumber">The sequence number generator.</param>
        /// <param name="arcUnitNumber">The ARC+ unit number to route the message to.</param>
        /// <param name="behavior">Specifies what to do with the message once the remote ARC+ unit has acknowledged its receipt.</param>
        /// <returns>The sequence number of the queued message.</returns>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="message"/> or <paramref name="sequenceNumber"/> is null.</exception>
        public ushort QueueMessage(IArcMessage message, SequenceNumber sequenceNumber, ArcUnitNumber arcUnitNumber, MessageQueueBehavior behavior)
        {
            if (message == null)
                throw new ArgumentNullException("message");
            if (sequenceNumber == null)
                throw new ArgumentNullException("sequenceNumber");

            // A message that arrives with a nonzero sequence is queued as is. It keeps its
            // sequence and is never merged.
            if (message.Sequence.Equals(0))
            {
                if (message.Data.Count > 0)
                {
                    bool isMerged = false;
                    message.CalculateDataLength();
                    foreach (var queuedMessage in this)
                    {
                        // Merging applies only to unsent entries with the same type, behavior and
                        // unit number, so data is never added to a message already in flight.
                        if (queuedMessage.Message.MessageType == message.MessageType
                            && queuedMessage.Behavior == behavior
                            && queuedMessage.ArcUnitNumber == arcUnitNumber
                            && queuedMessage.SendCount == 0)
                        {
                            queuedMessage.Message.CalculateDataLength();
                            // Merged data must stay within a 255 byte data length. For example,
                            // 200 + 60 is not merged, and the message gets its own sequence.
                            if (queuedMessage.Message.DataLength + message.DataLength <= 255)
                            {
                                foreach (var item in message.Data)
                                {
                                    queuedMessage.Message.Data.Add(item);
                                }
                                // The caller's message takes the sequence of the message it merged
                                // into, so an ack for that sequence answers both. The caller's own
                                // object is not queued.
                                message.Sequence = queuedMessage.Message.Sequence;
                                isMerged = true;
                                break;
                            }
                        }
                    }
                    if (!isMerged)
                    {
                        message.Sequence = sequenceNumber.GetNext();
                        Add(new MessageData(message, arcUnitNumber, behavior));
                    }
                }
                else
                {
                    message.Sequence = sequenceNumber.GetNext();
                    Add(new MessageData(message, arcUnitNumber, behavior));
                }
            }
            else
            {
                Add(new MessageData(message, arcUnitNumber, behavior));
            }

            return message.Sequence;
        }

        /// <summary>
        /// Determines if a particular ARC+ message type exists in the collection.
        /// </summary>
        /// <param name="messageType">The message type to check for.</param>
        /// <returns><c>true</c> if the collection contains a message of the indicated type, <c>false</c> otherwise.</returns>
        public bool ContainsMessageType(ArcMessageType messageType)
        {
            bool contains = false;
            foreach (var messageData in this)
            {
                if (messageData.Message.MessageType == messageType)
                    contains = true;
            }
            return contains;
        }

        /// <summary>
        /// Determines if a particular ARC+ message causes a subscription conflict.
        /// </summary>
        /// <param name="newMessage">The new message.</param>
        /// <returns>bool - Returns <c>true</c> if the message causes a subscription conflict, <c>false</c> otherwise.</returns>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="newMessage"/> is null.</exception>
        public bool SubscriptionConflictExists(IArcMessage newMessage)
        {
            if (newMessage == null)
                throw new ArgumentNullException("newMessage");

            // Only a real-time subscribe and unsubscribe pair counts as a conflict, in either order. Two
            // subscriptions of the same type never do.
            return (newMessage.MessageType == ArcMessageType.UnsubscribeRealTime && ContainsMessageType(ArcMessageType.SubscribeRealTime))
                || (newMessage.MessageType == ArcMessageType.SubscribeRealTime && ContainsMessageType(ArcMessageType.UnsubscribeRealTime));
        }
    }

    /// <summary>
    /// Holds messages that were not pre-populated in a packet.
    /// </summary>
    public class UnflushedItems<T> where T : Packet, new()
    {
        /// <summary>
        /// Gets a list of the packets that were created for the messages.
        /// </summary>
        /// <value>The pending packets.</value>
        public IList<T> PendingPackets { get; private set; }

        /// <summary>
        /// Gets a list of the messages that were unable to be sent with the allotted attempts.
        /// </summary>
        /// <value>The expired messages.</value>
        public IList<MessageData> ExpiredMessages { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnflushedItems{T}"/> class.
        /// </summary>
        public UnflushedItems()
        {
            // Both lists start empty, so callers can enumerate them without null checks even when
            // nothing was flushed.
            PendingPackets = new List<T>();
            ExpiredMessages = new List<MessageData>();
        }
    }
}
