using System;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Logging
{
    /// <summary>The unit being logged.</summary>
    public class LoggingEventArgs : EventArgs
    {
        public LoggingEventArgs(IUnit unit)
        {
            Unit = unit;
        }

        public IUnit Unit { get; private set; }
    }

    /// <summary>The unit whose captures are being downloaded.</summary>
    public class CaptureDownloadEventArgs : LoggingEventArgs
    {
        public CaptureDownloadEventArgs(IUnit unit)
            : base(unit)
        {
        }
    }
}
