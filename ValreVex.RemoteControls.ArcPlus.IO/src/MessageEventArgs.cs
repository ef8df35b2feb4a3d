using System;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;

namespace ValreVex.RemoteControls.ArcPlus.IO
{
    /// <summary>
    /// Provides data for events that indicate a message has been rejected.
    /// </summary>
    public class MessageRefusedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the <see cref="AckCode"/> value that describes the issue.
        /// </summary>
        /// <value>The <see cref="AckCode"/> value that describes the issue.</value>
        public AckCode AckCode { get; protected set; }

        /// <summary>
        /// Gets the <see cref="ArcMessageType"/> of the message that has been refused.
        /// </summary>
        /// <value>The <see cref="ArcMessageType"/> that was refused.</value>
        public ArcMessageType MessageType { get; protected set; }

        /// <summary>
        /// Gets the ARC+ unit the message that was refused was intended for.
        /// </summary>
        /// <value>The ARC+ unit the message that was refused was intended for.</value>
        public ArcUnitNumber SiteLetter { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageRefusedEventArgs"/> class.
        /// </summary>
        /// <param name="ackCode">The <see cref="AckCode"/> value that describes the issue.</param>
        /// <param name="messageType">The <see cref="ArcMessageType"/> of the message that has been refused.</param>
        /// <param name="siteLetter">The ARC+ unit the message that was refused was intended for.</param>
        public MessageRefusedEventArgs(AckCode ackCode, ArcMessageType messageType, ArcUnitNumber siteLetter)
        {
            // The ack code reported here is never Success. OnMessageRefused is raised only for
            // non-success codes.
            AckCode = ackCode;
            MessageType = messageType;
            SiteLetter = siteLetter;
        }
    }


    /// <summary>
    /// Provides data for events that indicate a message could not be not acknowledged within the allowed amount of time.
    /// </summary>
    public class MessageNotAcknowledgedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the <see cref="ArcMessageType"/> of the message that was not acknowledged.
        /// </summary>
        /// <value>The <see cref="ArcMessageType"/> that was not acknowledged.</value>
        public ArcMessageType MessageType { get; protected set; }

        /// <summary>
        /// Gets the ARC+ unit the message that was not acknowledged was intended for.
        /// </summary>
        /// <value>The ARC+ unit the message that was not acknowledged was intended for.</value>
        public ArcUnitNumber SiteLetter { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageNotAcknowledgedEventArgs"/> class.
        /// </summary>
        /// <param name="messageType">The <see cref="ArcMessageType"/> of the message that was not acknowledged.</param>
        /// <param name="siteLetter">The ARC+ unit the message that was not acknowledged was intended for.</param>
        public MessageNotAcknowledgedEventArgs(ArcMessageType messageType, ArcUnitNumber siteLetter)
        {
            // Raised once per expired message, after it has already been removed from the queue.
            MessageType = messageType;
            SiteLetter = siteLetter;
        }
    }
}
