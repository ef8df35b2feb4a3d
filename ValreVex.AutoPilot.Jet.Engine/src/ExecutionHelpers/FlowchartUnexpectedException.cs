/*
 * Exception that Run throws for any failure outside the FlowchartExecutionException hierarchy,
 * with the original exception as InnerException. It derives directly from Exception, so Run's
 * flowchart catch never converts it into an Error result.
 */
using System;
using System.Runtime.Serialization;
using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
    [Serializable]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    public class FlowchartUnexpectedException : Exception
    {
        public FlowchartUnexpectedException(string message)
            : base(message)
        {
        }

        public FlowchartUnexpectedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public FlowchartUnexpectedException()
        {
        }

        protected FlowchartUnexpectedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
