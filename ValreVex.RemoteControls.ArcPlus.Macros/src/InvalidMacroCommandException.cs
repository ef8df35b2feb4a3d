/*
 * Raised by CommandFactory when a byte buffer cannot be decoded into a command. The actual
 * decoding error is carried as InnerException.
 */
using System;
namespace ValreVex.RemoteControls.ArcPlus.Macros
{
    [Serializable]
    public class InvalidMacroCommandException : Exception
    {
        public InvalidMacroCommandException() { }
        public InvalidMacroCommandException(string message) : base(message) { }
        public InvalidMacroCommandException(string message, Exception innerException) : base(message, innerException) { }
        /// <summary>
        /// Serialization constructor, needed so the [Serializable] exception can be rebuilt when it
        /// is deserialized.
        /// </summary>
        protected InvalidMacroCommandException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
