using System;

namespace ValreVex.Core.IO
{
    /// <summary>
    /// Contains packet information.
    /// </summary>
    public class PacketEventArgs<T> : EventArgs
    {
        #region Properties (3) 

        /// <summary>
        /// Gets the packet.
        /// </summary>
        public T Packet { get; protected set; }

        /// <summary>
        /// Gets the size.
        /// </summary>
        public int Size { get; protected set; }

        /// <summary>
        /// Gets the timestamp.
        /// </summary>
        public DateTime Timestamp { get; protected set; }

        #endregion Properties 

        #region Constructors (1) 

        /// <summary>
        /// Initializes an instance of the <see cref="PacketEventArgs&lt;T&gt;" /> class.
        /// </summary>
        /// <param name="packet">The packet.</param>
        /// <param name="size">The size.</param>
        /// <param name="timestamp">The timestamp.</param>
        public PacketEventArgs(T packet, int size, DateTime timestamp)
        {
            // Values are stored as given, without checks. ConnectionBase passes the byte count it
            // wrote, not a size taken from the packet object.
            Packet = packet;
            Size = size;
            Timestamp = timestamp;
        }

        #endregion Constructors 
    }
}
