/*
 * Base exception for received buffers that fail decoding; the checksum and size exceptions derive
 * from it, and the parameterless constructor uses the message "Invalid packet".
 */
using System;
using System.Runtime.Serialization;
using ValreVex.Core;

namespace ValreVex.RemoteControls.Arc16.Protocol
{
    [Serializable]
    public class InvalidPacketException : PacketException
    {
        public InvalidPacketException()
            : this("Invalid packet")
        {
        }

        public InvalidPacketException(string message)
            : base(message)
        {
        }

        public InvalidPacketException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected InvalidPacketException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
