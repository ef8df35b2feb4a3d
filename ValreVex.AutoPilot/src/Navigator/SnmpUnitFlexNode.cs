/*
 * Keeps an SNMP unit as a saveable node in a flex tree and binds it again to a live unit when the
 * tree is reloaded. The XML constructor reads the Network, UnitName and Guid settings that Save
 * writes, and it searches that network's SNMP sites for a unit with the saved name. Save nests the
 * child nodes inside the node's own element, and the XML constructor passes the same element to
 * FlexManager.LoadNodes.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using Infragistics.Documents.Excel;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using ValreVex.AutoPilot.CustomViews;
using ValreVex.AutoPilot.DefaultViews;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Framework.Navigator;
using ValreVex.AutoPilot.Jet;
using ValreVex.AutoPilot.Jet.Engine;
using ValreVex.AutoPilot.Logging;
using ValreVex.AutoPilot.VirtualChannels;
using ValreVex.Core;
using ValreVex.Core.UI;
using ValreVex.Core.UI.Toolbars;
using ValreVex.RemoteControls.Gsc;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ObjectModel.FlexDock;
using ValreVex.RemoteControls.Snmp;

namespace ValreVex.AutoPilot.Navigator
{
    /// <summary>
    /// Save writes this name into the node's Type attribute through ReadFlexTypeName.
    /// </summary>
    [FlexTypeName("SnmpUnit")]
    class SnmpUnitFlexNode : SnmpUnitNode, IFlexNode, ISupportsSave, IDeletableNode
    {
        /// <summary>
        /// Until a matching unit is found, the node keeps a placeholder unit on a site of its own,
        /// so a missing network or unit name leaves it unbound but still loaded. The placeholder
        /// takes the saved unit name, so an unbound node saves the same link again.
        /// </summary>
        public SnmpUnitFlexNode(XmlNode parentNode)
            : base(new SnmpUnit(new SnmpSite()))
        {
            string network = XmlProcessor.ReadValue(parentNode, "Network", "");
            string unitName = XmlProcessor.ReadValue(parentNode, "UnitName", "");
            NodeData.UnitName = unitName;

            // An element with no Guid gets a new one, and Save writes it back as the Tag.
            this.Tag = XmlProcessor.ReadValue(parentNode, "Guid", Guid.NewGuid().ToString());

            FlexManager.LoadNodes(this, parentNode);

            // If the network name is not registered or is not an SnmpNetwork, the node keeps its
            // placeholder unit.
            if (SiteManager.Networks.Contains(network))
            {
                INetwork ConnectedNetwork = SiteManager.Networks[network];
                if (ConnectedNetwork is SnmpNetwork)
                {
                    foreach (IRemoteControlSite Site in (ConnectedNetwork as SnmpNetwork).Sites)
                    {
                        if (Site is SnmpSite)
                        {
                            SnmpSite ConnectedSite = Site as SnmpSite;
                            // Only the first unit of each site is compared. The break stops at the
                            // first site whose unit name matches.
                            if (ConnectedSite.Units[0].UnitName == unitName)
                            {
                                this.NodeData = (SnmpUnit)ConnectedSite.Units[0];
                                this.Text = ConnectedSite.Units[0].UnitName;
                                break;
                            }
                        }
                    }
                }
            }

            // This runs after the search so that the icon is set from the final NodeData.
            this.SetIcon();
        }

        /// <summary>
        /// The new node shares the given node's unit object but gets a fresh Guid, so two copies of
        /// one node still have different Tags.
        /// </summary>
        public SnmpUnitFlexNode(SnmpUnitNode Node)
            : base(Node.NodeData)
        {
            this.Tag = Guid.NewGuid().ToString();

            this.SetIcon();
        }

        #region IDeletableNode Members

        /// <summary>
        /// The node is removed through the form's flex handling, not by deleting the unit itself.
        /// </summary>
        public override void Delete(MainForm form)
        {
            form.DeleteFromFlex(this);
        }

        #endregion

        #region ISupportsSave Members

        public void Save(XmlWriter xml)
        {
            if (xml == null)
            {
                throw new ArgumentNullException("xml");
            }

            xml.WriteStartElement("Node");
            XmlProcessor.AddAttribute(xml, "Type", FlexTypeNameAttribute.ReadFlexTypeName(this));
            XmlProcessor.AddSetting(xml, "Network", NodeData.NetworkName);
            XmlProcessor.AddSetting(xml, "UnitName", NodeData.UnitName);
            // Both constructors set Tag to a string, so this cast expects it to still hold one.
            XmlProcessor.AddSetting(xml, "Guid", (string)Tag);

            FlexManager.SaveNodes(this, xml);
            xml.WriteEndElement();
        }

        #endregion
    }
}
