/*
 * Reads a saved navigator entry for an ArcPlus unit from XML and binds it to a live unit when it
 * can. It starts from a placeholder unit, then searches the network of the same name in
 * SiteManager for the ArcSite whose ArcPlus alias equals the saved one. Save writes the Network,
 * Alias and Guid settings back, along with any child nodes, through FlexManager. The second
 * constructor wraps the unit of an existing ArcPlusNode and gives it a new Guid.
 */
using System;
using System.Windows.Forms;
using System.Xml;

using ValreVex.Core;
using ValreVex.RemoteControls.ArcPlus;
using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Framework.Navigator;
using ValreVex.AutoPilot.Logging;
using ValreVex.Core.UI;
using ValreVex.RemoteControls;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ObjectModel.FlexDock;
using ValreVex.AutoPilot.Dialogs;
using ValreVex.AutoPilot.Properties;

namespace ValreVex.AutoPilot.Navigator
{
    /// <summary>
    /// A Flex Node for an ArcPlus
    /// </summary>
    [FlexTypeName("ArcPlus")]
    class ArcPlusFlexNode : ArcPlusNode, IFlexNode, ISupportsSave, IDeletableNode
    {
        /// <summary>
        /// Alias read from the XML at load time. Save writes it when NodeData.Alias cannot be read,
        /// and it stays 0 for nodes made by the copy constructor.
        /// </summary>
        private ushort m_loadedAlias;

        public ArcPlusFlexNode(XmlNode parentNode)
            : base(new ArcPlusUnit(new ArcSite(""))) // Temporary in order to fill base
        {
            string network = XmlProcessor.ReadValue(parentNode, "Network", "");
            int alias = XmlProcessor.ReadValue(parentNode, "Alias", 0);
            // The placeholder keeps the saved network, and Save the saved alias, so an unbound node
            // saves the same link again.
            NodeData.MySite.NetworkName = network;
            m_loadedAlias = (ushort)alias;

            // Tag holds the node's identity string. A saved Guid is reused so the node keeps its
            // identity across save and load, and a new one is made only when the setting is
            // absent.
            Tag = XmlProcessor.ReadValue(parentNode, "Guid", Guid.NewGuid().ToString());
            // Child nodes are read from the same XML element before this node is bound to a unit.
            FlexManager.LoadNodes(this, parentNode);

            // Binding happens only when the network exists and is an ArcPlusNetwork. Otherwise the
            // node keeps the placeholder unit holding the saved network name, and Text is not set
            // from a unit.
            if (SiteManager.Networks.Contains(network))
            {
                INetwork temp = SiteManager.Networks[network];
                if (temp is ArcPlusNetwork)
                {
                    foreach (IRemoteControlSite site in (temp as ArcPlusNetwork).Sites)
                    {
                        if (site is ArcSite)
                        {
                            ArcSite aSite = site as ArcSite;
                            // The first ArcSite whose alias matches wins. The break stops the
                            // search, and NodeData and Text are replaced with that unit and its
                            // name.
                            if (aSite.ArcPlus.Alias == alias)
                            {
                                NodeData = aSite.ArcPlus;
                                Text = aSite.ArcPlus.UnitName;
                                break;
                            }
                        }
                    }
                }
            }

            // Called last, so the icon is built from the final NodeData, whether bound or
            // placeholder.
            SetIcon();
        }

        /// <summary>
        /// Reuses the source node's unit object as its own NodeData but gives this node a new Guid,
        /// so it is saved as a separate entry.
        /// </summary>
        public ArcPlusFlexNode(ArcPlusNode source)
            : base(source.NodeData)
        {
            Tag = Guid.NewGuid().ToString();
            SetIcon();
        }

        #region IDeletableNode Members

        public void Delete(MainForm form)
        {
            form.DeleteFromFlex(this);
        }

        #endregion IDeletableNode Members

        #region SupportsSave Members

        /// <summary>
        /// Opens one Node element, writes the Type attribute and the settings, then nests the child
        /// nodes inside it before closing it. This is the layout the XmlNode constructor reads
        /// back.
        /// </summary>
        public void Save(XmlWriter xml)
        {
            if (xml == null)
            {
                throw new ArgumentNullException("xml");
            }

            xml.WriteStartElement("Node");
            XmlProcessor.AddAttribute(xml, "Type", FlexTypeNameAttribute.ReadFlexTypeName(this));

            // Falls back to the alias the node was loaded with (0 for a copied node) when reading
            // the alias throws, as it does on the placeholder of an unbound node.
            ushort alias = m_loadedAlias;

            try
            {
                alias = NodeData.Alias;
            }
            catch (Exception ex)
            {
            }

            XmlProcessor.AddSetting(xml, "Network", NodeData.NetworkName);
            XmlProcessor.AddSetting(xml, "Alias", alias);
            XmlProcessor.AddSetting(xml, "Guid", (string)Tag);

            FlexManager.SaveNodes(this, xml);

            xml.WriteEndElement();
        }

        #endregion SupportsSave Members
    }
}
