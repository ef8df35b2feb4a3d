/*
 * Adds the Archer flex type name to ArcSoloFlexNode; both constructors pass straight through, so
 * loading, saving and deleting are the ArcSolo ones.
 */
using ValreVex.RemoteControls.ObjectModel.FlexDock;

using System.Xml;
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.AutoPilot.Navigator
{
    [FlexTypeName("Archer")]
    class ArcherFlexNode : ArcSoloFlexNode
	{
        public ArcherFlexNode(XmlNode parentNode) : base(parentNode)
        {
        }

        public ArcherFlexNode(ArcSoloNode Node) : base(Node)
        {
        }
	}
}
