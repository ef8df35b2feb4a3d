/*
 * Exception the chart cache throws when a cache file read or write fails, with the original
 * exception kept as InnerException. The parameterless constructor uses an empty message, and the
 * protected constructor supports serialization.
 */
using System;
using System.Runtime.Serialization;

namespace ValreVex.AutoPilot.Charts
{
    [Serializable]
    public class ChartCacheIOException : Exception
    {
        public ChartCacheIOException()
			: this("")
        {
        }

        public ChartCacheIOException(string message)
            : base(message)
        {
        }

        public ChartCacheIOException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected ChartCacheIOException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
