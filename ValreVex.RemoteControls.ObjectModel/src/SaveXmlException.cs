using System;

using System.Runtime.Serialization;

namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// this is thrown when there is an error while writing  
    /// an xml stream.
    /// </summary>
    [Serializable]
    public class SaveXmlException : Exception
    {
        public SaveXmlException() { }
        public SaveXmlException(string message) : base(message) { }
        public SaveXmlException(string message, Exception innerException) : base(message, innerException) { }
        /// <summary>
        /// The message is fixed and the inner exception carries the cause.
        /// </summary>
        public SaveXmlException(Exception innerException)
            : this("XML error.", innerException) { }
        /// <summary>
        /// This constructor is required by [Serializable] exceptions for runtime deserialization.
        /// </summary>
        protected SaveXmlException(
          SerializationInfo info,
          StreamingContext context) : base(info, context) { }
    }
}
