using ValreVex.Core;

using ValreVex.RemoteControls.ObjectModel;

using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// A collection of the sites connected through this driver.
    /// </summary>
    [NetworkTypeName("ArcPlus")]
    public class ArcPlusNetwork : NetworkBase
    {
        /// <summary>
        /// Specifies the required length for the network password.
        /// </summary>
        public const int NetworkPasswordLength = 8;

        /// <summary>
        /// Path of the folder where the cache files will be read from and saved to. If it is not initialized, caching won't work.
        /// </summary>
        public static string CachePath { get; private set; }

        /// <summary>
        /// Initializes the cache by setting the folder where cache files will be written to and read from.
        /// </summary>
        public static void InitializeCache(string path)
        {
            CachePath = path;
        }

        /// <summary>Initializes a new instance of the <see cref="ArcPlusNetwork"/> class.</summary>
        /// <param name="networkName">
        /// The name of the network this will use for identification. This network name is relative to the INetworkCollection
        /// this gets placed into.
        /// </param>
        public ArcPlusNetwork(string networkName) : base(networkName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ArcPlusNetwork"/> class.
        /// </summary>
        /// <param name="xml">
        /// The XML that contains the configuration for this object.
        /// </param>
        public ArcPlusNetwork(IXPathNavigable xml)
        {
            LoadXml(xml);
        }

        /// <summary>
        /// Loads XML data from the specified configuration data.
        /// </summary>
        /// <param name="xml">
        /// The XML data to load this object from.
        /// </param>
        public override void LoadXml(IXPathNavigable xml)
        {
            // The network name is an attribute; the other settings are child values with defaults.
            NetworkName = XmlProcessor.ReadAttribute(xml, "NetworkName");

            // One username and password, shared by every site's primary and backup connection.
            string username = XmlProcessor.ReadValue(xml, "Username", "");
            string password = XmlProcessor.ReadValue(xml, "Password", "");
            
            // Site List must be loaded first, as sites need to identify themselves.
            SiteListItemSerializerCollection siteList = new SiteListItemSerializerCollection(xml.CreateNavigator().SelectSingleNode("SiteList"));

            XPathNodeIterator sites = xml.CreateNavigator().SelectSingleNode("Sites").SelectChildren(XPathNodeType.Element);

            // The site letter zero sites must be loaded first, as the site letter nonzero sites refer to them.
            List<IXPathNavigable> siteLetterZeroSites = new List<IXPathNavigable>();
            // Unit1-letter entries are moved to the front (in reverse order) and the rest keep
            // their order after them, so hosts exist before their expansion units look them up.
            while (sites.MoveNext())
            {
                if (XmlProcessor.ReadValue(sites.Current, "SiteLetter", 0) == 0)
                {
                    // The navigator is cloned because the iterator's Current moves with MoveNext.
                    siteLetterZeroSites.Insert(0, sites.Current.Clone());
                }
                else
                {
                    siteLetterZeroSites.Add(sites.Current.Clone());
                }
            }

            foreach (IXPathNavigable siteXml in siteLetterZeroSites)
            {
                LoadSite(siteXml, username, password, siteList);
            }
        }

        private void LoadSite(IXPathNavigable xml, string username, string password, SiteListItemSerializerCollection siteList)
        {
            ArcSite site = null;

            // A missing or unparsable alias becomes 0.
            if (!ushort.TryParse(XmlProcessor.ReadAttribute(xml, "Alias"), out ushort alias))
            {
                alias = 0;
            }

            var siteName = XmlProcessor.ReadValue(xml, "SiteName", "");

            /* ConnectableSite properties */
            bool site_enabled = XmlProcessor.ReadValue(xml, "SiteEnabled", false);
            bool authorized = XmlProcessor.ReadValue(xml, "Authorized", false);

            bool keepConnected = XmlProcessor.ReadValue(xml, "KeepConnected", false);
            bool connectToBackupAutomatically = XmlProcessor.ReadValue(xml, "ConnectToBackupAutomatically", true);

            /* ArcSite properties */
            Protocol.Packets.ArcUnitNumber siteLetter = (Protocol.Packets.ArcUnitNumber)XmlProcessor.ReadValue(xml, "SiteLetter", 0);
            var hierarchy = XmlProcessor.ReadValue(xml, "Hierarchy", "");
            int retryPrimaryInterval = XmlProcessor.ReadValue(xml, "RetryPrimaryInterval", 0);
            int modemPollingTimeout = XmlProcessor.ReadValue(xml, "ModemPollingTimeout", 0);

            /* ConnectionSettings properties */
            ConnectionMethod connectionType = (ConnectionMethod)XmlProcessor.ReadValue(xml, "ConnectionType", 0);
            var ipAddress = XmlProcessor.ReadValue(xml, "IPAddress", "");
            // Ports default to 2000 and serial speeds to 57600 when absent.
            int port = XmlProcessor.ReadValue(xml, "Port", 2000);
            bool encrypted = XmlProcessor.ReadValue(xml, "Encrypted", false);
            var modemName = XmlProcessor.ReadValue(xml, "ModemName", "");
            var modemInitializationString = XmlProcessor.ReadValue(xml, "ModemInitializationString", "");
            var rs232PortName = XmlProcessor.ReadValue(xml, "Rs232PortName", "");
            int rs232PortSpeed = XmlProcessor.ReadValue(xml, "Rs232PortSpeed", 57600);
            var phoneNumber = XmlProcessor.ReadValue(xml, "PhoneNumber", "");
            int dialingPause = XmlProcessor.ReadValue(xml, "DialingPause", 0);
            bool lowSpeedSupport = XmlProcessor.ReadValue(xml, "LowSpeedSupportEnabled", false);

            /* Backup ConnectionSettings properties */
            bool backupConnectionEnabled = XmlProcessor.ReadValue(xml, "BackupConnectionEnabled", false);
            ConnectionMethod backupConnectionType = (ConnectionMethod)XmlProcessor.ReadValue(xml, "BackupConnectionType", 0);
            var backupIpAddress = XmlProcessor.ReadValue(xml, "BackupIPAddress", "");
            var backupPort = XmlProcessor.ReadValue(xml, "BackupPort", 2000);
            var backupEncrypted = XmlProcessor.ReadValue(xml, "BackupEncrypted", false);
            var backupModemName = XmlProcessor.ReadValue(xml, "BackupModemName", "");
            var backupModemInitializationString = XmlProcessor.ReadValue(xml, "BackupModemInitializationString", "");
            var backupPhoneNumber = XmlProcessor.ReadValue(xml, "BackupPhoneNumber", "");
            var backupDialingPause = XmlProcessor.ReadValue(xml, "BackupDialingPause", 0);
            bool backupLowSpeedSupport = XmlProcessor.ReadValue(xml, "BackupLowSpeedSupportEnabled", false);
            var backupRs232PortName = XmlProcessor.ReadValue(xml, "BackupRs232PortName", "");
            var backupRs232PortSpeed = XmlProcessor.ReadValue(xml, "BackupRs232PortSpeed", 57600);
            
            // Only a Unit1 entry creates or updates a site and its connection settings; other
            // letters attach to an existing site.
            if (siteLetter == Protocol.Packets.ArcUnitNumber.Unit1)
            {
                foreach (IRemoteControlSite ss in Sites)
                {
                    // Matches an existing site by the alias of its first unit, so reloading reuses
                    // the site; with several matches the last one wins.
                    if ((ss.Units[0] as ArcPlusUnit).Alias == alias)
                    {
                        site = ss as ArcSite;
                    }
                }

                //If the site was not found using alias, create a new site.
                if (site == null)
                {
                    site = new ArcSite(this);
                    Sites.Add(site);
                }

                site.PrimaryConnection = new ConnectionSettings();
                site.PrimaryConnection.HostName = ipAddress;
                site.PrimaryConnection.Port = port;
                site.PrimaryConnection.Encrypted = encrypted;
                site.PrimaryConnection.UserName = username;
                site.PrimaryConnection.EncryptedPassword = password;
                site.PrimaryConnection.ModemName = modemName;
                site.PrimaryConnection.ModemInitializationString = modemInitializationString;
                site.PrimaryConnection.Rs232PortName = rs232PortName;
                site.PrimaryConnection.Rs232PortSpeed = rs232PortSpeed;
                site.PrimaryConnection.PhoneNumber = phoneNumber;
                site.PrimaryConnection.DialingPause = dialingPause;
                site.PrimaryConnection.ConnectionMethod = connectionType;
                site.RetryPrimaryInterval = retryPrimaryInterval;
                // The backup connection is replaced only when enabled; otherwise any existing one
                // is left as it was.
                if (backupConnectionEnabled)
                {
                    site.BackupConnection = new ConnectionSettings();
                    site.BackupConnection.HostName = backupIpAddress;
                    site.BackupConnection.Port = backupPort;
                    site.BackupConnection.Encrypted = backupEncrypted;
                    site.BackupConnection.UserName = username;
                    site.BackupConnection.EncryptedPassword = password;
                    site.BackupConnection.ModemName = backupModemName;
                    site.BackupConnection.ModemInitializationString = backupModemInitializationString;
                    site.BackupConnection.Rs232PortName = backupRs232PortName;
                    site.BackupConnection.Rs232PortSpeed = backupRs232PortSpeed;
                    site.BackupConnection.PhoneNumber = backupPhoneNumber;
                    site.BackupConnection.DialingPause = backupDialingPause;
                    site.BackupConnection.ConnectionMethod = backupConnectionType;
                }
                site.KeepConnected = keepConnected;
                site.ConnectToBackupAutomatically = connectToBackupAutomatically;

                // Low-speed support is applied to the primary connection only; the backup setting
                // read above is not used here.
                site.PrimaryConnection.LowSpeedSupportEnabled = lowSpeedSupport;
                // The stored timeout is in milliseconds; 0 when absent.
                site.ModemPollingTimeout = System.TimeSpan.FromMilliseconds(modemPollingTimeout);
            }
            else
            {
                using (Sites.CreateReaderLock())
                {

                    foreach (ArcSite existing in Sites)
                    {
                        // An expansion unit finds its host by primary host name (case-insensitive)
                        // and port, so both must match the host's Unit1 entry.
                        if (existing.PrimaryConnection.HostName.Equals(ipAddress, System.StringComparison.InvariantCultureIgnoreCase)
                         && existing.PrimaryConnection.Port == port)
                        {
                            site = existing;
                            break;
                        }
                    }
                }
            }

            if (site == null)
            {
                // Thrown when no host site matches, for example when an expansion entry has no
                // Unit1 site with the same address.
                throw new ArcPlusNotFoundException();
            }

            // A new unit is built only when the site has no unit of that letter yet; a reused site
            // reloads its existing Unit1 instead.
            if (site.GetUnit(siteLetter) == null)
            {
                ArcUnit unit;

                if (siteLetter == Protocol.Packets.ArcUnitNumber.Unit1)
                {
                    unit = new ArcPlusUnit(xml, site, siteLetter);
                }
                else
                {
                    unit = new Arc16Unit(xml, site, siteLetter);
                }

                // The unit is added to the site before its defaults are created, since creating
                // them reads the site's Arc-Plus unit and site list.
                site.Units.Add(unit);

                var start = System.DateTime.Now;
                unit.CreateDefaultUnit(siteName, alias, hierarchy);
                var stop = System.DateTime.Now;

                System.Console.WriteLine("Arc Plus Created in " + (stop - start).ToString());

                // Copy the SiteList when the unit is loaded, not when the site is created so it doesn't get overwritten.
                if (siteLetter == Protocol.Packets.ArcUnitNumber.Unit1)
                {
                    ArcPlusUnit arcSite = (ArcPlusUnit)unit;
                    // The first one was already copied to the unit (created with default values). 
                    // The first item in the siteList was used to find "this" though, so start with the second one.
                    // Skip the one that is this arc site.
                    int index = 1;
                    foreach (SiteListItemSerializer item in siteList)
                    {
                        if (item.Alias != alias)
                        {
                            item.CopyTo(arcSite.SiteList[index++]);
                        }
                    }
                }

                start = System.DateTime.Now;
                // Cached values are read after defaults so they override them.
                unit.ReadFromCache();
                stop = System.DateTime.Now;

                System.Console.WriteLine("Loaded Cache in " + (stop - start).ToString() + " PIDs: " + ArcParameter.RedisCount.ToString());

            }
            else
            {
                if (siteLetter == Protocol.Packets.ArcUnitNumber.Unit1)
                {
                    (site.Units[0] as ArcPlusUnit).LoadXml(xml);
                    (site.Units[0] as ArcPlusUnit).ReadFromCache();
                }
            }
        }

        /// <summary>
        /// Saves configuration to the specified XmlTextWriter.
        /// </summary>
        /// <param name="xml">
        /// The XmlTextWriter to write the configuration data to.
        /// </param>
        public override void Save(XmlWriter xml)
        {
            if (xml == null)
            {
                throw new System.ArgumentNullException("xml");
            }

            string myNetworkName = NetworkName;
            string username = "";

            string password = "";

            using (Sites.CreateReaderLock())
            {

                foreach (ArcSite site in Sites)
                {
                    // The last site with a saved, non-empty username supplies the credentials
                    // written; with none, empty strings are saved.
                    if (!string.IsNullOrEmpty(site.PrimaryConnection.UserName) && site.PrimaryConnection.PasswordSaved)
                    {
                        username = site.PrimaryConnection.UserName;
                        password = site.PrimaryConnection.EncryptedPassword;
                    }
                }
            }

            xml.WriteStartElement("Network");

            XmlProcessor.AddAttribute(xml, "NetworkName", myNetworkName);
            XmlProcessor.AddAttribute(xml, "DeviceType", NetworkTypeNameAttribute.ReadNetworkTypeName(this));
            XmlProcessor.AddSetting(xml, "Username", username);
            XmlProcessor.AddSetting(xml, "Password", password);

            xml.WriteStartElement("SiteList");
            // The site list is taken from a reference site, so all sites are assumed to share it.
            new SiteListItemSerializerCollection(GetReferenceSite()).Save(xml);
            xml.WriteEndElement();

            xml.WriteStartElement("Sites");
            using (Sites.CreateReaderLock())
            {
                foreach (ArcSite site in Sites)
                {
                    // Every unit of a site is saved under its Arc-Plus unit's alias so loading can
                    // regroup them.
                    var alias = site.ArcPlus.Alias;
                    using (site.Units.CreateReaderLock())
                    {
                        foreach (ArcUnit unit in site.Units)
                        {
                            unit.Save(xml, alias);
                        }
                    }
                }
            }

            xml.WriteEndElement();

            xml.WriteEndElement();
        }

        private ArcSite GetReferenceSite()
        {
            ArcSite returnMe = null;
            using (Sites.CreateReaderLock())
            {
                foreach (ArcSite s in Sites)
                {
                    // A site connected over its primary link is preferred; otherwise the first
                    // site, or null when there are none.
                    if (s.SiteConnectionState == SiteConnectionState.ConnectedPrimary)
                    {
                        return s;
                    }
                    else if (returnMe == null)
                    {
                        returnMe = s;
                    }
                }
            }

            return returnMe;
        }

        /// <summary>
        /// Creates a map that allows for searching for an ArcPlusComm by its MAC address.
        /// </summary>
        /// <returns>
        /// A dictionary that uses MAC address as a key and the Arc-Plus telemetry site as a value.
        /// </returns>
        public IDictionary<MacAddress, ArcSite> CreateMacAddressMap()
        {
            var returnValue = new Dictionary<MacAddress, ArcSite>();

            using (Sites.CreateReaderLock())
            {
                foreach (ArcSite site in Sites)
                {
                    // When sites share a MAC address only the first is kept; sites without an
                    // Arc-Plus unit are left out.
                    if (site.ArcPlus != null && !returnValue.ContainsKey(site.ArcPlus.MacAddress))
                    {
                        returnValue.Add(site.ArcPlus.MacAddress, site);
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Sets the network password on all Arc-Plus sites.
        /// </summary>
        /// <param name="password">
        /// The new password. This string must be 8 characters or less.
        /// </param>
        /// <exception cref="System.ArgumentException">
        /// <paramref name="password"/> is <see langword="null"/>.
        ///
        /// The password was greater than 8 characters in length.
        /// </exception>
        public void SetNetworkPassword(string password)
        {
            // Accepts 1 to 8 characters; a null or empty password also throws ArgumentException.
            if (string.IsNullOrEmpty(password) || password.Length > NetworkPasswordLength)
            {
                throw new System.ArgumentException(string.Format("password must be between 1 and {0} characters long.", NetworkPasswordLength), "password");
            }

            using (Sites.CreateReaderLock())
            {
                foreach (ArcSite site in Sites)
                {
                    if (site.ArcPlus != null)
                    {
                        site.ArcPlus.NetworkPassword = password;
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether all sites have the same network password.
        /// </summary>
        /// <returns>
        /// <see langword="true"/> if all sites have the same password; <see langword="false"/> otherwise.
        /// </returns>
        public bool AreNetworkPasswordsEqual()
        {
            string currentPassword = null;
            bool equal = true;
            using (Sites.CreateReaderLock())
            {
                foreach (ArcSite site in Sites)
                {
                    if (site.ArcPlus == null)
                    {
                        continue;
                    }

                    // The first site with an Arc-Plus unit sets the reference value; with no such
                    // sites the result is true.
                    if (currentPassword == null)
                    {
                        currentPassword = site.ArcPlus.NetworkPassword;
                    }
                    else if (site.ArcPlus.NetworkPassword != currentPassword)
                    {
                        equal = false;
                        break;
                    }
                }
            }

            return equal;
        }

    }
}
