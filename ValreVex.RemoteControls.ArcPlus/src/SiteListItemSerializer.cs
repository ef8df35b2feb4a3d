/*
 * Holds a snapshot of one site list entry in plain types so that it can be compared, written to
 * XML and read back. A snapshot is built either from a live SiteListItem or from a SiteListItem
 * XML element. CopyTo pushes the values back into a SiteListItem, and Save writes the element
 * shape that the XML constructor reads. The MAC address is kept as text and is parsed only in
 * CopyTo.
 */
#region Using Declarations
using System;
using System.Net;
using System.Xml;
using System.Xml.XPath;

using ValreVex.Core;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ArcPlus.IO;
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;

#endregion

namespace ValreVex.RemoteControls.ArcPlus
{
    public class SiteListItemSerializer : ISupportsSave
    {

        #region Properties
        public UInt16 Alias { get; private set; }
        public string MacAddress { get; private set; }
        public IPAddress PublicIPAddress { get; private set; }
        public IPAddress PrivateIPAddress { get; private set; }
        public Int32 Port { get; private set; }
        public string Name { get; private set; }
        public string Hierarchy { get; private set; }
        public ArcUnitNumber SiteLetter { get; private set; }
        public bool SiteExists { get; private set; }
        #endregion

        #region From Site List Item Constructor
        public SiteListItemSerializer(SiteListItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            Alias = item.Alias;
            // The MAC address is stored as its string form, so equality and saving work on text.
            MacAddress = item.MacAddress.ToString();
            PublicIPAddress = item.PublicIPAddress;
            PrivateIPAddress = item.PrivateIPAddress;
            Port = item.PortNumber;
            Name = item.SiteName;
            Hierarchy = item.Hierarchy;
            SiteLetter = item.SiteLetter;
            SiteExists = item.SiteExists;
        }
        #endregion

        #region From File Constructor
        public SiteListItemSerializer(IXPathNavigable xml)
        {
            if (xml == null)
            {
                throw new ArgumentNullException("xml");

            }

            // When the attribute is missing or is not a valid UInt16, TryParse writes 0 to
            // myAlias, so the alias becomes 0. For example, "70000" gives 0.
            UInt16 myAlias = Alias;
            UInt16.TryParse(XmlProcessor.ReadAttribute(xml, "Alias"), out myAlias);
            Alias = myAlias;

            // Each ReadValue call supplies a typed default: empty strings, IPAddress.None, or 0.
            // SiteLetter is read as an int and cast to ArcUnitNumber.
            MacAddress = XmlProcessor.ReadValue(xml, "MacAddress", "");
            PublicIPAddress = XmlProcessor.ReadValue(xml, "PublicIPAddress", IPAddress.None);
            PrivateIPAddress = XmlProcessor.ReadValue(xml, "PrivateIPAddress", IPAddress.None);
            Port = XmlProcessor.ReadValue(xml, "Port", 0);
            Name = XmlProcessor.ReadValue(xml, "Name", "");
            Hierarchy = XmlProcessor.ReadValue(xml, "Hierarchy", "");
            SiteLetter = (ArcUnitNumber)XmlProcessor.ReadValue(xml, "SiteLetter", 0);
            // SiteExists is not stored in the XML, so every entry read back counts as existing.
            // This matches the collection's Save, which writes only existing sites.
            SiteExists = true;
        }
        #endregion

        #region Comparisons
        /// <summary>
        /// Null or an object of another type is never equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var value = obj as SiteListItemSerializer;
            if (value == null)
            {
                return false;
            }

            // MAC text is compared ignoring case, so "0a" and "0A" match. IP addresses are
            // compared by their string form. Name and Hierarchy are compared case-sensitively.
            return ((Alias == value.Alias)
                && (MacAddress.Equals(value.MacAddress, StringComparison.CurrentCultureIgnoreCase))
                && (PublicIPAddress.ToString().Equals(value.PublicIPAddress.ToString(), StringComparison.InvariantCultureIgnoreCase))
                && (PrivateIPAddress.ToString().Equals(value.PrivateIPAddress.ToString(), StringComparison.InvariantCultureIgnoreCase))
                && (Port == value.Port)
                && (Name.Equals(value.Name, StringComparison.CurrentCulture))
                && (Hierarchy.Equals(value.Hierarchy, StringComparison.CurrentCulture))
                && (SiteLetter == value.SiteLetter)
                && (SiteExists == value.SiteExists)

                );

        }

        public override int GetHashCode()
        {
            // Combines every field with XOR. Alias and Port go in as plain integers, and
            // SiteLetter goes in as its numeric enum value.
            return (Alias
                ^ MacAddress.GetHashCode()
                ^ PublicIPAddress.GetHashCode()
                ^ PrivateIPAddress.GetHashCode()
                ^ Port
                ^ Name.GetHashCode()
                ^ Hierarchy.GetHashCode()
                ^ (int)SiteLetter
                ^ SiteExists.GetHashCode()
                );
        }
        #endregion

        #region Public Method
        public void CopyTo(SiteListItem siteListItem)
        {
            if (siteListItem == null)
            {
                throw new ArgumentNullException("siteListItem");
            }

            siteListItem.Alias = Alias;

            MacAddress myMacAddress;
            // The result of TryParse is ignored. Text that fails to parse does not throw; the item
            // receives whatever value TryParse put in its out parameter.
            ValreVex.Core.MacAddress.TryParse(MacAddress, out myMacAddress);

            siteListItem.MacAddress = myMacAddress;
            siteListItem.PublicIPAddress = PublicIPAddress;
            siteListItem.PrivateIPAddress = PrivateIPAddress;
            // Port is narrowed to UInt16. Unless overflow checking is on, a value read above 65535
            // wraps, so 65536 becomes 0.
            siteListItem.PortNumber = (UInt16)Port;
            siteListItem.SiteName = Name;
            siteListItem.Hierarchy = Hierarchy;
            siteListItem.SiteLetter = SiteLetter;
            siteListItem.SiteExists = SiteExists;
        }
        #endregion

        #region ISupportsSave
        public void Save(XmlWriter xml)
        {
            if (xml == null)
            {
                throw new ArgumentNullException("xml");
            }

            // Alias is written as an attribute and the other values as settings through
            // XmlProcessor. SiteExists is not written.
            xml.WriteStartElement("SiteListItem");
            XmlProcessor.AddAttribute(xml, "Alias", Alias.ToString());
            XmlProcessor.AddSetting(xml, "MacAddress", MacAddress);
            XmlProcessor.AddSetting(xml, "PublicIPAddress", PublicIPAddress);
            XmlProcessor.AddSetting(xml, "PrivateIPAddress", PrivateIPAddress);
            XmlProcessor.AddSetting(xml, "Port", Port);
            XmlProcessor.AddSetting(xml, "Name", Name);
            XmlProcessor.AddSetting(xml, "Hierarchy", Hierarchy);
            XmlProcessor.AddSetting(xml, "SiteLetter", (int)SiteLetter);
            xml.WriteEndElement();
        }
        #endregion
    }
}
