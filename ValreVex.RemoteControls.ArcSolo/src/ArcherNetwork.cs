/*
 * Registers the network type under the name "Archer". It inherits ArcSoloNetwork and overrides
 * only the factory methods, so its sites are built as ArcherSite and its units as ArcherUnit.
 */
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.Core;
using System.Xml.XPath;

namespace ValreVex.RemoteControls.ArcSolo
{
	[NetworkTypeNameAttribute("Archer")]
	public class ArcherNetwork : ArcSoloNetwork
	{
		public ArcherNetwork()
		{
		}

		public ArcherNetwork(IXPathNavigable xml) : base(xml)
		{
		}

		protected override ArcSoloSite CreateSiteObject(ArcSoloNetwork net)
		{
			ArcherSite s = new ArcherSite(net);
			return s;
		}

		protected override ArcSoloBaseUnit CreateUnitObject(IXPathNavigable xml, ArcSoloSite site)
		{
			ArcherUnit u = new ArcherUnit(xml, site);
			return u;
		}
	}
}
