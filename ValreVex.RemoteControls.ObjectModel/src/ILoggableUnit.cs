/*
 * A loggable unit that records whether its last log succeeded, refreshes current channel values
 * and yields telemetry snapshots for given channels at a timestamp.
 */
using System;
using System.Collections.Generic;

namespace ValreVex.RemoteControls.ObjectModel
{
    public interface ILoggableUnit : IUnit, ILoggable
    {
        bool LastLogSuccessful { get; set; }
        void GetCurrentChannelValues();
        IList<TelemetrySnapshot> GetTelemetrySnapshots(DateTime timestamp, IList<int> channels);
    }
}
