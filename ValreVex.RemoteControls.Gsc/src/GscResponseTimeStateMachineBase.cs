using System;
using ValreVex.RemoteControls.Gsc.IO;

namespace ValreVex.RemoteControls.Gsc
{
    /// <summary>
    /// Provides a state machine where response time is dictated by the specified response time
    /// object.
    /// </summary>
    public abstract class GscResponseTimeStateMachineBase : GscStateMachineBase
    {
        /// <summary>
        /// The object that retrieves the response time.
        /// </summary>
        public IAutoResponseTime ResponseTime { get; protected set; }

        /// <summary>
        /// Read live at every send, so changes to ResponseTime take effect on the next attempt. The
        /// value passed to the base constructor is not used here.
        /// </summary>
        protected override int MaxResponseTime
        {
            get
            {
                return ResponseTime.MaxResponseTime;
            }
        }

        /// <summary>
        /// responseTime must be non-null, because its try count and response time are read before
        /// the body runs.
        /// </summary>
        protected GscResponseTimeStateMachineBase(IAutoResponseTime responseTime,
            IGscConnection connection, Type enumType)
            : base(connection, responseTime.MaxPacketAttempts, responseTime.MaxResponseTime, enumType)
        {
            ResponseTime = responseTime;
        }
    }
}
