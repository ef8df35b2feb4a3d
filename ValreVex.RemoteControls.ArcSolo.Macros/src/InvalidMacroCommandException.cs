/*
 * Exception raised when a macro command cannot be rebuilt from bytes, with the underlying error
 * from CommandFactory kept as InnerException. The protected constructor lets it be deserialized.
 */
using System;
using System.Runtime.Serialization;

namespace ValreVex.RemoteControls.ArcSolo.Macros
{
    [Serializable]
    public class InvalidMacroCommandException : Exception
    {
        public InvalidMacroCommandException()
        {
        }

        public InvalidMacroCommandException(string message)
            : base(message)
        {
        }

        public InvalidMacroCommandException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected InvalidMacroCommandException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
