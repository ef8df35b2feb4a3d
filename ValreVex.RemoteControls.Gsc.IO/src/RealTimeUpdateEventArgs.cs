using System;
using ValreVex.RemoteControls.Gsc.Protocol;

namespace ValreVex.RemoteControls.Gsc.IO
{
    /// <summary>
    /// Represents the event argument for the <see cref="Connection.RealTimeUpdate"/> event.
    /// </summary>
    public class RealTimeUpdateEventArgs : EventArgs
    {
        /// <summary>
        /// The parsed real-time update, set only by the constructor or a subclass.
        /// </summary>
        public RealTimeUpdate Packet { get; protected set; }

        /// <summary>
        /// Gets the timestamp.
        /// </summary>
        /// <value>The timestamp.</value>
        public DateTime Timestamp { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RealTimeUpdateEventArgs"/> class.
        /// </summary>
        /// <param name="packet">The packet.</param>
        /// <param name="timestamp">The timestamp.</param>
        public RealTimeUpdateEventArgs(RealTimeUpdate packet, DateTime timestamp)
        {
            Packet = packet;
            // The connection passes DateTime.Now (local time) at the moment the event is raised,
            // not the time the bytes arrived.
            Timestamp = timestamp;
        }
    }
}
