/*
 * Periodic logging settings: an on/off switch, an interval, last and next log times, and a UTC
 * offset.
 */
using System;

namespace ValreVex.RemoteControls.ObjectModel
{
    public interface ILoggable
    {
        bool LoggingEnabled { get; set; }
        int LoggingInterval { get; set; }
        DateTime LastLog { get; set; }
        DateTime NextLog { get; set; }
        int UtcOffset { get; set; }
    }
}
