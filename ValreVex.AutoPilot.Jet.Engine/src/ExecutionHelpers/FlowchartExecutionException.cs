/*
 * Base exception for expected flowchart failures, such as a missing flowchart, site or channel.
 * ExecutionHelperBase.Run catches this type and its subclasses, stores the message in LastError
 * and returns Error instead of rethrowing.
 */
using System;
using System.Runtime.Serialization;
using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
    [Serializable]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    public class FlowchartExecutionException : Exception
    {
        public FlowchartExecutionException(string message)
            : base(message)
        {
        }

        public FlowchartExecutionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public FlowchartExecutionException()
        {
        }

        protected FlowchartExecutionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
