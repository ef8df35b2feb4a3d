using System;
using System.Runtime.Serialization;

namespace ValreVex.RemoteControls.Gsc.Configuration
{
    /// <summary>
    /// Thrown when an attempt is made to create a set file from an unreadable block of data.
    /// </summary>
    [Serializable]
    public class CorruptSetFileException : Exception
    {
        /// <summary>
        /// Creates a new instance of the CorruptSetFile class with inner exception.
        /// </summary>
        /// <param name="setFileName">The name of the set file.</param>
        /// <param name="innerException">The inner exception that is the cause of this exception</param>
        public CorruptSetFileException(String setFileName, Exception innerException)
            : base(
            "Unable to read " + setFileName + ". The file may be corrupt, or there may have been a communication error.",
            innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the CorruptSetFile class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public CorruptSetFileException(String message) : base(message)
        {
        }

        /// <summary>
        /// Creates a new instance of the CorruptSetFileException class.
        /// </summary>
        public CorruptSetFileException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the CorruptSetFileException class with serialized data.
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo that holds the serialized object data about the exception being thrown. </param>
        /// <param name="context">The System.Runtime.Serialization.StreamingContext that contains contextual information about the source or destination.</param>
        protected CorruptSetFileException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
