/*
 * Exception raised when a channel or macro index has no match on a unit. It derives from
 * FlowchartExecutionException, so ExecutionHelperBase.Run records its message in LastError and
 * returns Error rather than rethrowing.
 */
using System;
using System.Runtime.Serialization;
using ValreVex.AutoPilot.Jet.ObjectSettings;

namespace ValreVex.AutoPilot.Jet.Engine.ExecutionHelpers
{
    [Serializable]
    public class ChannelNotFoundException : FlowchartExecutionException
    {
        /// <summary>
        /// The index is zero-based but the message is one-based: channelType "Meter" with number 2
        /// gives "Meter 3 not found on ", followed by the unit's string form.
        /// </summary>
        public ChannelNotFoundException(RemoteControls.ObjectModel.IUnit unit, string channelType, int number)
            : this(channelType + " " + (number + 1) + " not found on " + unit + ".")
        {
        }

        public ChannelNotFoundException(string message)
            : base(message)
        {
        }

        public ChannelNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public ChannelNotFoundException()
        {
        }

        protected ChannelNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
