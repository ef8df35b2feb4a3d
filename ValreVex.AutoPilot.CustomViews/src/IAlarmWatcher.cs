/*
 * Disposable watcher that exposes alarm and connection flags, each with a change event.
 */
using System;

namespace ValreVex.AutoPilot.CustomViews
{
    interface IAlarmWatcher : IDisposable
    {
        bool InAlarm { get; }
        bool Connected { get; }
        event EventHandler InAlarmChanged;
        event EventHandler ConnectionStateChanged;
    }
}
