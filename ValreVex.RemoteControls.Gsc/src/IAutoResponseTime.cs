/*
 * Defines a tunable response-time limit. Uploader raises it on retries and lowers it by each
 * completed step's measured time, but only when AutoSetResponseTime is true.
 */
using System;

namespace ValreVex.RemoteControls.Gsc
{
    public interface IAutoResponseTime
    {
        Boolean AutoSetResponseTime { get; }
        Int32 MaxResponseTime { get; }
        Int32 MaxPacketAttempts { get; }
        void IncreaseMaxResponseTime();
        void DecreaseMaxResponseTime(TimeSpan actualResponseTime);
    }
}
