/*
 * Describes one application event: a message, an event-log severity, timestamp and version, plus
 * optional extended data in three read forms.
 */
using System;
using System.Diagnostics;

namespace ValreVex.Core.ApplicationEvents {
    public interface IApplicationEvent {
        string Message { get; }
        EventLogEntryType EntryType { get; }
        bool HasExtendedData { get; }
        DateTime Timestamp { get; }
        string Version { get; }
        byte[] ReadExtendedData();
        string ReadExtendedDataAsString();
        string ReadExtendedDataAsBase64();
    }
}
