using System;
using ValreVex.RemoteControls.ObjectModel.FlexDock;

using System.Xml;
using ValreVex.Core;
using ValreVex.AutoPilot.VirtualChannels;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Framework.Navigator;
using ValreVex.RemoteControls.ArcSolo;
using ValreVex.RemoteControls.ObjectModel;


namespace ValreVex.AutoPilot.Navigator
{
    [FlexTypeName("ArcSolo")]
    class ArcSoloFlexNode : ArcSoloNode, IFlexNode, ISupportsSave, IDeletableNode
    {    

        /// <summary>
        /// Rebuilds a favourite from saved XML. It starts with a placeholder unit on a site and
        /// network of its own (named as saved, so an unbound favourite saves the same link again)
        /// so the base has data, then binds to the first unit of the first ArcSolo site in the
        /// saved network.
        /// </summary>
        public ArcSoloFlexNode(XmlNode parentNode) 
            : base(new ArcSoloUnit(new ArcSoloSite(new ArcSoloNetwork(XmlProcessor.ReadValue(parentNode, "Network", "")))))        
        {
            
            // A missing Network value falls back to empty, which matches no network and keeps the
            // placeholder.
            string network = XmlProcessor.ReadValue(parentNode, "Network", "");
            
            this.Text = XmlProcessor.ReadValue(parentNode, "UnitName", "Localsite");
            // A new Guid is used only when the saved entry has none.
            this.Tag = XmlProcessor.ReadValue(parentNode, "Guid", Guid.NewGuid().ToString());

            // Child favourites are loaded before the unit is bound.
            FlexManager.LoadNodes(this, parentNode);
            
            if(SiteManager.Networks.Contains(network))
            {
                INetwork packetNetwork = SiteManager.Networks[network];

                if (packetNetwork is ArcSoloNetwork)
                {

                    foreach (IRemoteControlSite site in (packetNetwork as ArcSoloNetwork).Sites)
                    {
                        if (site is ArcSoloSite)
                        {
                            ArcSoloSite packetSite = site as ArcSoloSite;
                            // Assumes the site has at least one unit. Later sites are ignored.
                            this.NodeData = (ArcSoloBaseUnit)packetSite.Units[0];
                            break;
                        }
                    }
                }
            }

   
        }

        /// <summary>
        /// Makes a favourite from an existing tree node. It shares that node's unit and gets a
        /// fresh Guid.
        /// </summary>
        public ArcSoloFlexNode(ArcSoloNode Node)
            : base(Node.NodeData)
        {
            this.Tag = Guid.NewGuid().ToString();
            this.SetIcon();
        }

        public void Delete(MainForm form)
        {
            form.DeleteFromFlex(this);
        }
        public void Save(XmlWriter xml)
        {
            if (xml == null)
                throw new ArgumentNullException("xml");

            // Setting names written here must match those the XML constructor reads back.
            xml.WriteStartElement("Node");
            XmlProcessor.AddAttribute(xml, "Type", FlexTypeNameAttribute.ReadFlexTypeName(this));
            XmlProcessor.AddSetting(xml, "Network", this.NodeData.NetworkName);
            XmlProcessor.AddSetting(xml, "UnitName", this.Text);
            XmlProcessor.AddSetting(xml, "Guid", (string)this.Tag);
            FlexManager.SaveNodes(this, xml);
            xml.WriteEndElement();

        }
 

    }
}
