/*
 * Shows an ArcherNetwork with all ArcSoloNetworkNode behaviour, which takes it as an
 * ArcSoloNetwork.
 */
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Navigator
{
    class ArcherNetworkNode : ArcSoloNetworkNode
    {
        public ArcherNetworkNode(ArcherNetwork network) : base(network)
        {
        }
    }
}
