/*
 * Exception raised when a parsed phrase needs more words than the allowed maximum;
 * EsiParser.TryParse catches it and reports failure.
 */
using System;
using System.Runtime.Serialization;

namespace ValreVex.RemoteControls.ArcSolo.Macros
{
    [Serializable]
    public class PhraseLengthException : Exception
    {
        public PhraseLengthException()
            : this("Phrase is too long.")
        {
        }

        /// <summary>
        /// Builds the message from the limit, so 4 gives "Phrase must be 4 words or less."
        /// </summary>
        public PhraseLengthException(int maxLength)
            : this("Phrase must be " + maxLength + " words or less.")
        {
        }

        public PhraseLengthException(string message)
            : base(message)
        {
        }

        public PhraseLengthException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected PhraseLengthException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
