using System;
using System.Threading;
using ValreVex.Core;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;


namespace ValreVex.RemoteControls.ArcPlus.IO
{
    /// <summary>
    /// An ARCPlus connection class used for communicationg with remote ARC+ units.
    /// </summary>
    /// <typeparam name="TProcessor">The communications processor type to use in establishing the connection.</typeparam>
    /// <typeparam name="TPacket">The packet type to use to communicate with the remote ARC+ unit.</typeparam>
    public abstract class Connection<TProcessor, TPacket> : ConnectionBase<TProcessor, TPacket, Packet>, IArcConnection
        where TProcessor : ICommunicationsProcessor, new()
        where TPacket : Packet, new()
    {
        #region Fields

        /// <summary>
        /// The time span that is the max rate we'll send keep alive messages.
        /// </summary>
        protected static readonly TimeSpan KeepAliveRate = TimeSpan.FromSeconds(5);

        /// <summary>
        /// The time span that defines how fast we flush the message queue.
        /// </summary>
        protected static readonly TimeSpan FlushRate = TimeSpan.FromMilliseconds(250);

        /// <summary>
        /// Guards the message queue. Every read or change of MessageQueue from the flush timer, the
        /// keep-alive timer, the receive path and callers of SendSynchronously takes this lock.
        /// </summary>
        private readonly object m_syncQueue = new object();

        private SimpleTimer m_flushTimer;
        private SimpleTimer m_keepAlive;

        #endregion
        #region Events

        /// <summary>
        /// Occurs when a packet is received from a remote ARC+ unit. This is the same as the <see cref="ConnectionBase{TProcessor,TPacket,BaseType}.PacketReceived"/> event.
        /// </summary>
        event EventHandler<PacketEventArgs<Packet>> IArcConnection.PacketReceived
        {
            add { PacketReceived += value; }
            remove { PacketReceived -= value; }
        }

        /// <summary>
        /// Occurs when a message has been refused by the recipient.
        /// </summary>
        /// <remarks>
        /// This event is not fired in the case of security or gender errors. Those are considered major errors that cause the
        /// connection to be terminated.
        /// </remarks>
        public event EventHandler<MessageRefusedEventArgs> MessageRefused;

        /// <summary>
        /// Occurs when a message from the queue cannot be acknowledged in the alotted time/number of times.
        /// </summary>
        public event EventHandler<MessageNotAcknowledgedEventArgs> MessageNotAcknowledged;

        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets whether or not the connection is automatically disconnected after a period of inactivity.
        /// </summary>
        public bool InactivityTimeoutEnabled { get; set; }

        /// <summary>
        /// Gets or sets the security token to be sent in each packet.
        /// </summary>
        public SecurityToken Token { get; set; }

        /// <summary>
        /// Gets or sets whether or not encryption of packets is enabled.
        /// </summary>
        public virtual bool Encrypted { get; set; }

        /// <summary>
        /// Gets the collection of messages to be sent.
        /// </summary>
        public MessageDataCollection MessageQueue { get; private set; }

        /// <summary>
        /// Gets or sets object that determines subsequent sequence numbers.
        /// </summary>
        public SequenceNumber SequenceNumber { get; set; }

        /// <summary>
        /// Gets or sets the maximum amount of time to wait for a message acknowledgement before resending it.
        /// </summary>
        public TimeSpan MaxResponseTime { get; set; }

        /// <summary>
        /// Gets or sets the maximum number of times a message will be sent before giving up.
        /// </summary>
        public int MaxMessageAttempts { get; set; }

        /// <summary>
        /// Gets or sets whether or not keep alive messages are automatically sent when nothing else has been sent to the ARC+.
        /// </summary>
        public bool KeepAlive { get; set; }

        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="Connection{TProcessor, TPacket}"/> class.
        /// </summary>
        protected Connection()
        {
            Token = new SecurityToken();
            MessageQueue = new MessageDataCollection();
            SequenceNumber = new SequenceNumber();
            MaxResponseTime = TimeSpan.FromSeconds(30);
            MaxMessageAttempts = 2;
            InactivityTimeoutEnabled = true;

            // The flush timer runs every 250 ms. It both sends newly queued messages and resends
            // any whose acknowledgement is overdue, so retries depend on it running.
            m_flushTimer = new SimpleTimer(RunFlush, FlushRate, FlushRate);
            // The keep-alive timer is checked every 5 seconds. A null message is queued only when
            // KeepAlive is set, nothing is queued, and nothing has been sent for longer than
            // KeepAliveRate.
            m_keepAlive = new SimpleTimer(ServiceKeepAlive, KeepAliveRate, KeepAliveRate);
        }

        /// <summary>
        /// Enables encryption of packet data.
        /// </summary>
        /// <param name="password">The password that derives the security key.</param>
        /// <param name="nonce">A randomly generated nonce value.</param>
        /// <param name="salt">The salt used to derive the security key.</param>
        /// <remarks>
        /// This method is used to enable encryption of packet data when a key exchange takes place. The nonce value,
        /// the salt, and the user's password are used to determine the security key, which will be used from this point forward
        /// to encrypt and decrypt packet data. The nonce and salt values are sent from one connection to the other in order to generate
        /// a common decryption key.
        /// </remarks>
        public virtual void EnableEncryption(string password, byte[] nonce, byte[] salt)
        {
        }

        /// <summary>
        /// Determines if the time period for the next incoming message expected based on expected acknowledgments has expired.
        /// </summary>
        /// <returns><c>true</c> if too much time has elapsed waiting for the next acknowledgment, <c>false</c> if the connection is still in a valid state.</returns>
        /// <remarks>
        /// This method is mainly used by controlling interfaces that need to determine whether or not too much time has elapsed waiting for an expected response from the
        /// remote ARC+ unit. If the ARC+ unit is encrypted or has security enabled, too much time elapsing could result in security timeouts at the ARC+ unit.
        /// </remarks>
        public bool ReceiveTimeoutExpired()
        {
            // This compares against LastReceive, which is the last packet from the remote unit.
            // Outgoing traffic does not count. With the 30 second default, the method returns true
            // 30 seconds after the last receive, even if sends continue.
            return DateTime.Now - LastReceive > MaxResponseTime;
        }

        /// <summary>
        /// Handles the received packet.
        /// </summary>
        /// <param name="packet">The packet to handle.</param>
        /// <param name="size">The number of bytes in the received packet.</param>
        protected void HandleReceivedPacket(Packet packet, int size)
        {
            MarkMessageAsAcked(packet);
            OnPacketReceived(new PacketEventArgs<Packet>(packet, size, DateTime.Now));
        }

        /// <summary>
        /// Sends an ARC+ message to the remote unit and waits for the AckNak response. Does not return until the AckNak response is received or the timeout expires.
        /// </summary>
        /// <param name="message">The message to send.</param>
        /// <param name="maxWait">The maximum amount of time to wait for a response.</param>
        /// <returns>The response to the ARC+ message sent.</returns>
        /// <exception cref="TimeoutException">Thrown if the <paramref name="maxWait"/> occurs and no response has been received.</exception>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="message"/> is null.</exception>
        /// <exception cref="NotConnectedException">Thrown if the <see cref="ConnectionBase{TProcessor,TPacket,BaseType}.State"/> is not <see cref="ConnectionState.Connected"/> when the message is attempted to be queued.</exception>
        public AckResponse SendSynchronously(IArcMessage message, TimeSpan maxWait)
        {
            return SendSynchronously(message, ArcUnitNumber.Plus, maxWait);
        }

        /// <summary>
        /// Sends an ARC+ message to the remote unit and waits for the AckNak response. Does not return until the AckNak response is received or the timeout expires.
        /// </summary>
        /// <param name="message">The message to send.</param>
        /// <param name="arcUnitNumber">The ARC+ unit number of the message to be sent to when routed.</param>
        /// <param name="maxWait">The maximum amount of time to wait for a response.</param>
        /// <returns>The response to the ARC+ message sent.</returns>
        /// <exception cref="TimeoutException">Thrown if the <paramref name="maxWait"/> occurs and no response has been received.</exception>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="message"/> is null.</exception>
        /// <exception cref="NotConnectedException">Thrown if the <see cref="ConnectionBase{TProcessor,TPacket,BaseType}.State"/> is not <see cref="ConnectionState.Connected"/> when the message is attempted to be queued.</exception>
        public AckResponse SendSynchronously(IArcMessage message, ArcUnitNumber arcUnitNumber, TimeSpan maxWait)
        {
            var timeout = new ValreVex.Core.Timeout(maxWait);
            MessageData data;

            // LeaveInQueue keeps the entry in the queue after its ack arrives. MarkMessageAsAcked
            // then only sets Acked and AckResponse, which is what this polling loop reads. Any
            // other behavior could remove the entry before it is seen, and the call would time
            // out.
            var sequence = QueueMessage(message, arcUnitNumber, MessageQueueBehavior.LeaveInQueue);
            // The message is flushed now instead of waiting up to 250 ms for the flush timer.
            FlushQueue();

            AckResponse response = null;

            // The loop polls every 10 ms until the ack is seen or maxWait runs out. The entry can
            // also leave the queue because its attempts ran out during a flush. In that case
            // FindMessageBySequence returns null until the timeout fires.
            while (!timeout.Expired)
            {
                data = FindMessageBySequence(sequence);
                if (data != null && data.Acked)
                {
                    response = data.AckResponse;
                    lock (m_syncQueue)
                    {
                        // A LeaveInQueue entry is never purged by RemoveCompletedMessages, so this
                        // is the only place it leaves the queue after an ack. On a timeout,
                        // it is removed after the loop.
                        MessageQueue.Remove(sequence);
                    }
                    break;
                }
                Thread.Sleep(10);
            }

            // The response is non-null only when an acked entry was found. MessageData always
            // starts with a non-null AckResponse, although MarkMessageAsAcked may later replace
            // it.
            if (response != null)
                return response;

            lock (m_syncQueue)
            {
                if (FindMessageBySequence(sequence) != null)
                    MessageQueue.Remove(sequence);
            }

            throw new TimeoutException("Timeout waiting for ack");
        }

        /// <summary>
        /// Queues the message to be sent.
        /// </summary>
        /// <param name="message">The message to be sent.</param>
        /// <param name="arcUnitNumber">The ARC+ unit number of the message to be sent to when routed.</param>
        /// <returns><see cref="ushort"/> - The sequence number associated with the message.</returns>
        /// <remarks>If this message is a non-acknowledged message, it will be queued with a behavior of <see cref="MessageQueueBehavior.PurgeOnSend"/>. Otherwise, a behavior of <see cref="MessageQueueBehavior.PurgeOnAck"/> will be used.</remarks>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="message"/> is null.</exception>
        /// <exception cref="NotConnectedException">Thrown if the <see cref="ConnectionBase{TProcessor,TPacket,BaseType}.State"/> is not <see cref="ConnectionState.Connected"/>.</exception>
        public ushort QueueMessage(IArcMessage message, ArcUnitNumber arcUnitNumber)
        {
            if (message == null)
                throw new ArgumentNullException("message");

            MessageQueueBehavior behavior;
            // Only SetParameter messages wait for an ack before being dropped. All others are
            // removed after their first send.
            if (message.MessageType == ArcMessageType.SetParameter)
                behavior = MessageQueueBehavior.PurgeOnAck;
            else
                behavior = MessageQueueBehavior.PurgeOnSend;

            return QueueMessage(message, arcUnitNumber, behavior);
        }

        /// <summary>
        /// Queues the message to be sent.
        /// </summary>
        /// <param name="message">The message to be sent.</param>
        /// <param name="arcUnitNumber">The ARC+ unit number of the message to be sent to when routed.</param>
        /// <param name="behavior">Defines what to do with the message once it has been acknowledged by the remote ARC+ unit.</param>
        /// <returns><see cref="ushort"/> - The sequence number associated with the message.</returns>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="message"/> is null.</exception>
        /// <exception cref="NotConnectedException">Thrown if the <see cref="ConnectionBase{TProcessor,TPacket,BaseType}.State"/> is not <see cref="ConnectionState.Connected"/>.</exception>
        public virtual ushort QueueMessage(IArcMessage message, ArcUnitNumber arcUnitNumber, MessageQueueBehavior behavior)
        {
            if (message == null)
                throw new ArgumentNullException("message");

            if (State != ConnectionState.Connected)
                throw new NotConnectedException();

            lock (m_syncQueue)
            {
                // If Inputs and Outputs subscriptions are queued together, the queue is flushed
                // first. This sends the earlier subscription before the new one is added, so the
                // two are not merged or packed together.
                if (MessageQueue.SubscriptionConflictExists(message))
                {
                    FlushQueue();
                }
            }

            // The lock is taken a second time because FlushQueue takes the same lock again. This
            // works only because Monitor locks are reentrant on one thread.
            lock (m_syncQueue)
            {
                MessageQueue.QueueMessage(message, SequenceNumber, arcUnitNumber, behavior);
            }
            // The sequence may belong to an existing queued message if the new message's data was
            // merged into it.
            return message.Sequence;
        }

        /// <summary>
        /// Flushes the current message queue out to the connection.
        /// </summary>
        public void FlushQueue()
        {
            UnflushedItems<TPacket> unflushed;
            lock (m_syncQueue)
            {
                // Only packet building happens under the lock. Events and sends run outside it, so
                // handlers may queue messages without blocking the timers.
                unflushed = MessageQueue.Flush<TPacket>(MaxResponseTime, MaxMessageAttempts, Token);
            }
            foreach (MessageData data in unflushed.ExpiredMessages)
            {
                // Expired messages are marked SendAttemptsFailed, and they are already gone from
                // the queue when this event fires.
                OnMessageNotAcknowledged(new MessageNotAcknowledgedEventArgs(data.Message.MessageType, data.ArcUnitNumber));
            }
            foreach (TPacket packet in unflushed.PendingPackets)
            {
                SendPacket(packet);
                Thread.Sleep(1); // Give other threads a chance to run before sending the next packet
            }
        }


        /// <summary>
        /// Frees resources used by the <see cref="Connection{TProcessor, TPacket}"/>.
        /// </summary>
        /// <param name="disposing">Indicates if managed resources should be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the timers are disposed here. The base class releases the connection
                // itself.
                m_flushTimer.Dispose();
                m_keepAlive.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Private methods

        private void ServiceKeepAlive()
        {
            if (State != ConnectionState.Connected)
                return;

            try
            {
                // A non-empty queue suppresses keep-alives, because pending messages and resends
                // already count as traffic.
                if (DateTime.Now - LastSend > KeepAliveRate && MessageQueue.Count == 0 && KeepAlive)
                {
                    QueueMessage(new ArcMessage(ArcMessageType.NoOP), ArcUnitNumber.Plus);
                }
            }
            catch (NotConnectedException)
            {
            }
        }

        private void RunFlush()
        {
            if (State == ConnectionState.Connected)
            {
                try
                {
                    // An I/O failure during a timer-driven flush is swallowed so that the timer
                    // thread does not stop. Packets built in that flush still have their SendCount
                    // raised.
                    FlushQueue();
                }
                catch (System.IO.IOException)
                {
                }
            }
        }

        private MessageData FindMessageBySequence(ushort Sequence)
        {
            lock (m_syncQueue)
            {
                foreach (MessageData data in MessageQueue)
                {
                    // This returns the first match only. A message's sequence is shared by any
                    // data merged into it.
                    if (data.Message.Sequence == Sequence)
                        return data;
                }
            }
            return null;
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Marks a queued message as acknowledged by looking up its associated sequence number.
        /// </summary>
        /// <param name="packet">The packet to inspect.</param>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="packet"/> is null.</exception>
        protected void MarkMessageAsAcked(Packet packet)
        {
            if (packet == null)
                throw new ArgumentNullException("packet");

            // This is a cheap early exit. When nothing is queued, no ack can match.
            if (MessageQueue.Count > 0)
            {
                MessageData data;

                foreach (IArcMessage message in packet.Messages)
                {
                    if (message.MessageType == ArcMessageType.Ack)
                    {
                        foreach (AckValue value in ((MsgAck)message).Data)
                        {
                            data = FindMessageBySequence(value.AckSequence);
                            // Acks for sequences no longer queued are ignored. This covers purged,
                            // expired, or duplicate acks.
                            if ((data != null))
                            {
                                // Refusals are reported for every behavior. A refused LeaveInQueue
                                // message is still marked Acked, so SendSynchronously returns the
                                // refusal response instead of throwing.
                                if (value.AckResponse.Code != AckCode.NoError)
                                    OnMessageRefused(new MessageRefusedEventArgs(value.AckResponse.Code, data.Message.MessageType, data.ArcUnitNumber));

                                if (data.Behavior == MessageQueueBehavior.LeaveInQueue)
                                {
                                    // These writes happen outside m_syncQueue. SendSynchronously
                                    // reads them from another thread while polling.
                                    data.Acked = true;
                                    data.AckResponse = value.AckResponse;
                                }
                                else
                                {
                                    lock (m_syncQueue)
                                    {
                                        MessageQueue.Remove(value.AckSequence);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="MessageRefused"/> event.
        /// </summary>
        /// <param name="e">The <see cref="MessageRefusedEventArgs"/> instance containing the event data.</param>
        protected void OnMessageRefused(MessageRefusedEventArgs e)
        {
            // Handlers run on whichever thread handled the ack, which is usually the receive path.
            if (MessageRefused != null)
                MessageRefused(this, e);
        }

        /// <summary>
        /// Raises the <see cref="MessageNotAcknowledged"/> event.
        /// </summary>
        /// <param name="e">The <see cref="MessageNotAcknowledgedEventArgs"/> instance containing the event data.</param>
        protected void OnMessageNotAcknowledged(MessageNotAcknowledgedEventArgs e)
        {
            if (MessageNotAcknowledged != null)
                MessageNotAcknowledged(this, e);
        }

        #endregion
    }
}
