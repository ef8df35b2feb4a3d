using System;
using ValreVex.Core.IO;

namespace ValreVex.AutoPilot.Framework.Polling
{
    /// <summary>
    /// Disposal comes from IDisposable. Finished reports completion, and CheckTimeout is called
    /// separately.
    /// </summary>
    public interface IUnitPoller: IDisposable
    {
        /// <summary>
        /// Unit Polling slot is used by the Poller to pull the proper polling requests
        /// </summary>
        void Start(int slotNumber);
        /// <summary>
        /// Notifies when polling is complete
        /// </summary>
        event EventHandler Finished;
        void CheckTimeout();
    }
}
