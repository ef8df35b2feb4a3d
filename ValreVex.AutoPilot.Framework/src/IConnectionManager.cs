/*
 * Declares one call that takes a user-connectable site and returns a bool.
 */
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Framework
{
    public interface IConnectionManager
    {
        bool ConnectAutomaticallyIfNeeded(IUserConnectable site);
    }
}
