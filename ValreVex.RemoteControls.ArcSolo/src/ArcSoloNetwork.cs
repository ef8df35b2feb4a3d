namespace ValreVex.RemoteControls.ArcSolo {
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.XPath;
    using ValreVex.Core;
    using ValreVex.RemoteControls.ObjectModel;

    /// <summary>
    /// The root level network object
    /// </summary>
    [NetworkTypeName("ArcSolo")]
    public class ArcSoloNetwork : NetworkBase, IArcSoloNetwork {
        /// <summary>
        /// No parameter constructor.
        /// </summary>
        public ArcSoloNetwork() {
        }

        /// <summary>
        /// Constructor that takes an xml node with network details as it input.
        /// </summary>
        /// <param name="xml">xml to define network</param>
        public ArcSoloNetwork(IXPathNavigable xml) {
            // Builds the site and unit straight away from the given XML.
            this.LoadXml(xml);
        }

        #region INetwork Members

        /// <summary>
        /// Loads a network from an XML definition.
        /// </summary>
        /// <param name="xml"></param>
        public override void LoadXml(IXPathNavigable xml) {
            this.NetworkName = XmlProcessor.ReadAttribute(xml, "NetworkName");

            string username = XmlProcessor.ReadValue(xml, "Username", "");
            string password = XmlProcessor.ReadValue(xml, "Password", "");

            // Throws when the Sites element is missing, since SelectSingleNode then returns null.
            XPathNodeIterator it = xml.CreateNavigator().SelectSingleNode("Sites").SelectChildren(XPathNodeType.Element);

            List<IXPathNavigable> slist = new List<IXPathNavigable>();
            // Inserting at the front loads the site nodes in reverse document order.
            while (it.MoveNext()) {
                slist.Insert(0, it.Current.Clone());
            }

            // All sites share the network-level username and password.
            foreach (IXPathNavigable x in slist) {
                LoadSite(x, username, password);
            };
        }

        #endregion

        /// <summary>
        /// Creates a new Arc Solo network object.
        /// </summary>
        /// <param name="name"></param>
        public ArcSoloNetwork(string name) {
            this.NetworkName = name;
        }

        /// <summary>
        /// Creates a new Solo/Archer site that is connected to the specified network.  Override this function to 
        /// create a subclass.
        /// </summary>
        /// <param name="net">Network to create the site in</param>
        /// <returns>The ArcSoloSite object</returns>
        protected virtual ArcSoloSite CreateSiteObject(ArcSoloNetwork net) {
            return new ArcSoloSite(net);
        }

        /// <summary>
        /// Creates an Arc Solo unit object that is attached to a specific site.  Override this function to
        /// create a subclass.
        /// </summary>
        /// <param name="xml">Xml info to create the unit from</param>
        /// <param name="site">Site to create the unit in</param>
        /// <returns>Solo unit object</returns>
        protected virtual ArcSoloBaseUnit CreateUnitObject(IXPathNavigable xml, ArcSoloSite site) {
            return new ArcSoloUnit(xml, site);
        }

        /// <summary>
        /// Loads the site based upon the given configuration node.
        /// </summary>
        /// <param name="xml">Xml configuration node to load the site from</param>
        /// <param name="username">Username to use</param>
        /// <param name="password">Password to use</param>
        private void LoadSite(IXPathNavigable xml, string username, string password) {
            // Only one site and one unit are kept: once a site exists, each further site node is
            // read into that same unit and rewrites its connection settings, so the node loaded
            // last, the first in the document, wins.
            ArcSoloSite site = null;
            IUnit unit = null;

            //load fundamental settings
            XmlProcessor.ReadValue(xml, "SiteName", "");
            // These values are read but not stored.
            XmlProcessor.ReadValue(xml, "SiteEnabled", false);
            bool keepConnected = XmlProcessor.ReadValue(xml, "KeepConnected", false);
            bool usePrompt = XmlProcessor.ReadValue(xml, "PromptForPassword", false);
            int retryPrimaryInterval = XmlProcessor.ReadValue(xml, "RetryPrimaryInterval", 0);
            string arcadiaLicense = XmlProcessor.ReadValue(xml, "ArcadiaLicense", "Not Licensed");

            //Load primary site settings
            string ipad = XmlProcessor.ReadValue(xml, "IPAddress", "");
            // Port defaults to 2000 when missing.
            int port = XmlProcessor.ReadValue(xml, "Port", 2000);
            bool useSSL = XmlProcessor.ReadValue(xml, "UseSSL", false);
            // Stored as an integer and cast without checking that it names a ConnectionMethod
            // member.
            ConnectionMethod method = (ConnectionMethod)XmlProcessor.ReadValue(xml, "ConnectionMethod", 0);

            string serialNumber = XmlProcessor.ReadValue(xml, "SerialNumber", "");

            // Assumes an existing first site holds at least one unit.
            if (this.Sites.Count != 0) {
                site = this.Sites[0] as ArcSoloSite;
                unit = site.Units[0];
            }

            if (site == null) {
                site = this.CreateSiteObject(this);
                this.Sites.Add(site);
                unit = this.CreateUnitObject(xml, site);
                site.Units.Add(unit);
            }
            else {
                ((site.Units[0]) as ArcSoloUnit).ReadXml(xml, site);
            }

            // A new ConnectionSettings replaces the old one on every load, so no earlier host,
            // port or credentials survive.
            site.PrimaryConnection = new ConnectionSettings();
            site.PrimaryConnection.HostName = ipad;
            site.PrimaryConnection.Port = port;
            site.PrimaryConnection.Username = username;
            // The saved password goes in as the encrypted form, unchanged.
            site.PrimaryConnection.EncryptedPassword = password;
            site.PrimaryConnection.UseSsl = useSSL;
            site.PrimaryConnection.ConnectionMethod = method;

            site.RetryPrimaryInterval = retryPrimaryInterval;
            site.KeepConnected = keepConnected;
            site.PromptForPassword = usePrompt;
            site.ArcadiaAuthCode = arcadiaLicense;

            site.SerialNumber = serialNumber;
        }

        /// <summary>
        /// Saves a network to an XML definition.
        /// </summary>
        /// <param name="xml">Xml element defining the network</param>
        public override void Save(XmlWriter xml) {
            // Credentials come from the first site only and throw if there is no site; LoadXml
            // reads them back as network-level values.
            xml.WriteStartElement("Network");

            XmlProcessor.AddAttribute(xml, "NetworkName", this.NetworkName);
            XmlProcessor.AddAttribute(xml, "DeviceType", NetworkTypeNameAttribute.ReadNetworkTypeName(this));
            ArcSoloSite site = this.Sites[0] as ArcSoloSite;
            XmlProcessor.AddSetting(xml, "Username", site.PrimaryConnection.Username);
            XmlProcessor.AddSetting(xml, "Password", site.PrimaryConnection.EncryptedPassword);

            //write out the sites
            xml.WriteStartElement("Sites");
            // Holds the site list and each unit list under reader locks so they cannot change
            // mid-write; only units are written, not site elements.
            using (this.Sites.CreateReaderLock()) {
                foreach (ArcSoloSite ss in this.Sites) {
                    using (ss.Units.CreateReaderLock()) {
                        foreach (ArcSoloBaseUnit us in ss.Units) {
                            us.Save(xml);
                        }
                    }
                }
            }
            xml.WriteEndElement();

            xml.WriteEndElement();
        }
    }
}
