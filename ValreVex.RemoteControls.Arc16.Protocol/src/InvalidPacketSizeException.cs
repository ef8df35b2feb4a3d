/*
 * Raised when a buffer is shorter than the minimum, lacks header id 7 in its top three bits, or
 * has the wrong length for its packet type.
 */
using System;
using System.Runtime.Serialization;

namespace ValreVex.RemoteControls.Arc16.Protocol
{
    [Serializable]
    public class InvalidPacketSizeException : InvalidPacketException
    {
        public InvalidPacketSizeException()
            : base("Invalid packet size")
        {
        }

        public InvalidPacketSizeException(string message)
            : base(message)
        {
        }

        public InvalidPacketSizeException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected InvalidPacketSizeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
