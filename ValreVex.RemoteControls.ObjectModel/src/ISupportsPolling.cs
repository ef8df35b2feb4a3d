using System;
using System.Collections.ObjectModel;

namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// A unit that is polled on a schedule. The CompareTo method orders units for polling.
    /// </summary>
    public interface ISupportsPolling : IComparable<ISupportsPolling>, IUnit
    {
        DateTime LastPollTime { get; set; }
        bool PollEnabled { get; }
        int PollPort { get; }
        int PollPasswordHash { get; }
        TimeSpan PollRate { get; }
        TimeSpan ConfigPollRate { get; }
        /// <summary>
        /// Stored in UTC.
        /// </summary>
        DateTime LastConfigPoll { get; set; } //UTC Time of the last complete configuration update completed without errors.
        bool LastPollSucceeded { get; set; }
        Collection<int> MeterChannelsToPoll { get; } //collection of meter channels on this unit that will be updated regularly
        Collection<int> StatusChannelsToPoll { get; } //collection of status channels on this unit that will be updated regularly
        int CompareTo(ISupportsPolling other);
        bool DownloadAlarms { get; }
    }
}
