using System;
using System.Runtime.Serialization;

namespace ValreVex.Core
{
    /// <summary>
    /// Thrown when bytes received from a unit make no valid packet (every unit family).
    /// </summary>
    [Serializable]
    public class PacketException : Exception
    {
        public PacketException()
            : base("Invalid packet")
        {
        }

        public PacketException(string message)
            : base(message)
        {
        }

        public PacketException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected PacketException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
