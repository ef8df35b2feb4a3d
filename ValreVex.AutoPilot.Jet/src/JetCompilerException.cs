/*
 * Exception type with the usual four constructors; the parameterless one supplies a default
 * message.
 */
using System;
using System.Runtime.Serialization;

namespace ValreVex.AutoPilot.Jet
{
    [Serializable]
    public class JetCompilerException : Exception
    {
        public JetCompilerException() : base("Jet compiler error.") { }

        public JetCompilerException(string message) : base(message) { }

        public JetCompilerException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Rebuilds an instance from serialized data, and derived types can chain to it.
        /// </summary>
        protected JetCompilerException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
