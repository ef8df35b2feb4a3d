/*
 * Exception raised when a received buffer's checksum byte does not match the value computed from
 * its other bytes; because it derives from InvalidPacketException, handlers for invalid packets
 * catch it too.
 */
using System;
using System.Runtime.Serialization;

namespace ValreVex.RemoteControls.Arc16.Protocol
{
    [Serializable]
    public class BadChecksumException : InvalidPacketException
    {
        public BadChecksumException()
            : base("Bad checksum")
        {
        }

        public BadChecksumException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public BadChecksumException(string message)
            : base(message)
        {
        }

        protected BadChecksumException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
