/*
 * Exception raised when a phrase word is not in the vocabulary. The single-string constructor
 * builds the message, e.g. "Unrecognized word: FOO.", while the two-argument constructor takes its
 * message as given.
 */
using System;
using System.Runtime.Serialization;

namespace ValreVex.RemoteControls.ArcSolo.Macros
{
    [Serializable]
    public class InvalidWordException : Exception
    {
        public InvalidWordException()
            : base("Unrecognized word.")
        {
        }

        public InvalidWordException(string word)
            : base("Unrecognized word: " + word + ".")
        {
        }

        public InvalidWordException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected InvalidWordException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
