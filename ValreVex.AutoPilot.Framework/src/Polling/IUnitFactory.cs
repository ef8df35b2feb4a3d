/*
 * Builds an IUnitPoller for a given ISupportsPolling unit.
 */
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Framework.Polling
{
    public interface IUnitFactory
    {
        IUnitPoller Create(ISupportsPolling unit);
    }
}
