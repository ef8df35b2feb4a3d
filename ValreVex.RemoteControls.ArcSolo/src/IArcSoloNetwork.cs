/*
 * Exposes a network's remote control sites through a getter-only collection property.
 */
using ValreVex.Core;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcSolo
{
    public interface IArcSoloNetwork
    {
        ThreadSafeCollection<IRemoteControlSite> Sites { get;  }
    }
}
