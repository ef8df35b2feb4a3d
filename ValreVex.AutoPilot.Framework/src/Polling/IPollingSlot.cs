/*
 * Contract for a named slot that is started with a polling unit, reports whether it is idle,
 * checks timeouts and raises Empty.
 */
using System;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Framework.Polling
{
    public interface IPollingSlot
    {
        event EventHandler Empty;
        string Name { get; }
        ISupportsPolling Unit { get; }
        bool IsIdle();
        void Start(ISupportsPolling Unit);
        void CheckTimeouts();
    }
}
