/*
 * Pairs a read-only flag with a call that returns the ILoggable target.
 */
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Framework.Navigator
{
    public interface INodeSupportsLogging
    {
        bool CanConfigureLogging { get; }
        ILoggable GetTarget();
    }
}
