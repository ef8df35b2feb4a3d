/*
 * Pairs a log timestamp with its float readings. Only the constructor sets them, and the list is
 * kept by reference, not copied.
 */
using System;
using System.Collections.Generic;

namespace ValreVex.AutoPilot.DefaultViews.LogViewer
{
    internal class LogViewerTelemetryItem
    {
        public DateTime Timestamp { get; private set; }
        public IList<float> Values { get; private set; }

        public LogViewerTelemetryItem(DateTime timestamp, IList<float> values)
        {
            Timestamp = timestamp;
            Values = values;
        }
    }
}
