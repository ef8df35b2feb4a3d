/*
 * Keeps SNMP devices as a network of sites and saves them to, and loads them from, an XML file.
 * LoadFromFile passes each child of the root to LoadUnit, which builds one new site holding one
 * unit and that unit's meter, status, command and string channels. After loading, duplicate unit
 * IDs are renumbered, and files below version 2 get ".0" appended to every channel OID; each of
 * these steps saves the file again. SaveToFile walks sites and units under reader locks and has
 * each unit write its own element. FileName is shared state: both loading and saving set it, and
 * the parameterless save writes back to it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Xml;

using ValreVex.AutoPilot.Framework;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.Snmp
{
    [NetworkTypeName("Snmp", IncludeInNetworkFile = false)]
    public class SnmpNetwork : NetworkBase
    {
        /// <summary>
        /// Uses the same constant that SnmpSite assigns, so the network and every site it loads
        /// carry one name.
        /// </summary>
        public SnmpNetwork()
        {
            NetworkName = SnmpNetworkName;
        }

        public const string SnmpNetworkName = "Network Devices";

        /// <summary>
        /// Ceiling checked by FindDuplicateUnitIdsAndReallocate: if the highest kept ID is above
        /// it, an error is logged and no unit is renumbered.
        /// </summary>
        private const int MAX_UNIT_ID = 10000000;

        /// <summary>
        /// Set by LoadFromFile, before parsing, and by SaveToFile(string), before writing. It is
        /// the target of the parameterless save and of both rewrites done after a load.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Linear scan over every site and its units under reader locks, locking Sites first and
        /// then each site's Units. Returns the first unit whose address and port both match, or
        /// null. Each unit is cast to SnmpUnit, so a unit of another type here would throw
        /// InvalidCastException.
        /// </summary>
        private SnmpUnit GetUnit(IPAddress ip, int port)
        {
            using (Sites.CreateReaderLock())
            {
                foreach (var site in Sites)
                {
                    using (site.Units.CreateReaderLock())
                    {
                        foreach (SnmpUnit unit in site.Units)
                        {
                            if (unit.IPAddress.Equals(ip) && unit.Port == port)
                            {
                                return unit;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the channel.
        /// </summary>
        /// <param name="ip">The ip address of the unit on which the channel should be located.</param>
        /// <param name="port">The port of the snmp agent to which to connect.</param>
        /// <param name="oid">The oid that is assigned to the found channel.</param>
        /// <returns>Null if the specified channel couldn't be found, else the IOid.</returns>
        public IOid FindChannel(IPAddress ip, int port, string oid)
        {
            // Null is mapped to an empty string, so a null request matches only channels whose Oid
            // is empty, not channels whose Oid is null.
            if (oid == null)
            {
                oid = string.Empty;
            }

            var unit = GetUnit(ip, port);
            IOid result = null;

            if (unit != null)
            {
                // Only entries that implement IOid and are not obsolete are compared. The first
                // exact, case-sensitive Oid match wins, and null comes back when the unit is
                // unknown or nothing matches.
                foreach (var item in unit.AllInputChannels)
                {
                    var channel = item as IOid;
                    if (channel != null && !channel.Obsolete)
                    {
                        if (channel.Oid == oid)
                        {
                            result = channel;
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Saves the network to the file named by FileName.
        /// </summary>
        public void SaveToFile()
        {
            // Writes back to whatever file the last load or save named.
            SaveToFile(FileName);
        }

        /// <summary>
        /// Saves the network to the specified file and sets FileName to the specified file.
        /// </summary>
        /// <param name="fileName">The full name of the file in which the file should be saved.</param>
        public void SaveToFile(string fileName)
        {
            try
            {
                // We write the file to the buffer, then save that buffer off as an XML file.
                // This lets us use the whole set of XML functions without going to the memory stream first.
                using (var buffer = new BufferedXmlWriter())
                {
                    // FileName is updated before anything is written, so it already names the new
                    // file even if the write below throws.
                    FileName = fileName;
                    buffer.WriteStartElement("NetworkDevices");
                    // LoadFromFile appends ".0" to every OID when the version is missing or below
                    // 2. This number must therefore stay at least 2, or each later load would add
                    // another suffix.
                    buffer.WriteAttributeString("Version", "2");

                    using (Sites.CreateReaderLock())
                    {
                        foreach (SnmpSite site in Sites)
                        {
                            using (site.Units.CreateReaderLock())
                            {
                                foreach (SnmpUnit unit in site.Units)
                                {
                                    // Each unit writes its own element, and its channels, into the
                                    // buffer.
                                    unit.Save(buffer);
                                }
                            }
                        }
                    }

                    buffer.WriteEndElement();
                    // The file is written only here, after the whole tree has been built. An
                    // exception thrown by an earlier unit.Save jumps past this call.
                    buffer.Save(fileName);
                }
            }
            catch (SaveXmlException)
            {
                // A SaveXmlException raised by a unit or channel passes through unchanged. Any
                // other exception is wrapped below, so callers see a single exception type.
                throw;
            }
            catch (Exception e)
            {
                throw new SaveXmlException(e);
            }
        }

        public void LoadFromFile(string fileName)
        {
            try
            {
                if (!File.Exists(fileName))
                {
                    // A missing file is not an error. The method returns without setting FileName
                    // and without touching Sites.
                    return;
                }

                FileName = fileName;

                var xml = new XmlDocument();
                xml.Load(fileName);

                string sversion = xml.DocumentElement.GetAttribute("Version");
                // A missing or empty Version counts as 0. Non-numeric text makes int.Parse throw,
                // and the catch below wraps that as IOException.
                int xmlversion = string.IsNullOrEmpty(sversion) ? 0 : int.Parse(sversion);

                // Every child of the root must be an element. Loaded units are added on top of any
                // sites already in Sites, since nothing is cleared first.
                foreach (XmlElement unit in xml.DocumentElement)
                {
                    LoadUnit(unit);
                }

                // Renumbering runs before the OID upgrade. An old file that also has duplicate IDs
                // is therefore saved twice: first by the renumbering, then again after the OIDs
                // are suffixed.
                FindDuplicateUnitIdsAndReallocate();

                if (xmlversion < 2)
                {
                    foreach (SnmpSite site in Sites)
                    {
                        foreach (SnmpUnit unit in site.Units)
                        {
                            foreach (var channel in unit.AllInputChannels)
                            {
                                IOid ioidChannel = channel as IOid;
                                if (ioidChannel != null)
                                {
                                    // Every IOid channel gets the suffix, obsolete ones included.
                                    // For example "1.3.6.1.2.1.1.3" becomes "1.3.6.1.2.1.1.3.0".
                                    // Unlike SaveToFile, this loop takes no reader locks.
                                    ioidChannel.Oid = ioidChannel.Oid + ".0";
                                }
                            }
                        }
                    }

                    // Rewrites the file as version 2, so the suffix is not added again on the next
                    // load.
                    SaveToFile();
                }
            }
            catch (Exception e)
            {
                // Every failure is wrapped as IOException, including SaveXmlException thrown by
                // the saves above, so callers never see SaveXmlException from a load.
                throw new IOException("XML error.", e);
            }
        }

        /// <summary>
        /// The first unit seen with a given UnitId keeps it, in site order and then unit order.
        /// Each later unit with the same ID is queued for a new one. For example IDs 3, 7, 3, 7
        /// keep 3 and 7, and the two repeats become 8 and 9.
        /// </summary>
        private void FindDuplicateUnitIdsAndReallocate()
        {
            var finalList = new List<IUnit>();
            var uniqueList = new List<int>();

            foreach (IRemoteControlSite site in Sites)
            {
                foreach (IUnit unit in site.Units)
                {
                    if (uniqueList.Contains(unit.UnitId))
                    {
                        finalList.Add(unit);
                    }
                    else
                    {
                        uniqueList.Add(unit.UnitId);
                    }
                }
            }

            // Starting at 0 means that when every kept ID is negative, new IDs start at 1.
            int unitId = 0;

            foreach (int num in uniqueList)
            {
                if (unitId < num)
                {
                    unitId = num;
                }
            }

            // This check comes before the duplicate check, so an oversized ID logs an error even
            // when nothing is duplicated, and nothing is saved.
            if (unitId > MAX_UNIT_ID)
            {
                ApplicationLog.WriteEntry(EventLogEntryType.Error, "The unit ID for the network devices is too large.");
                return;
            }

            // With no duplicates the file is left as loaded and is not saved.
            if (finalList.Count == 0)
            {
                return;
            }

            foreach (var unit in finalList)
            {
                ++unitId;
                unit.UnitId = unitId;
                // One warning is logged per renumbered unit, naming that unit.
                ApplicationLog.WriteEntry(EventLogEntryType.Warning, $"Found duplicate Unit ID in {unit.UnitName}");
            }

            // Persists the new IDs at once, so the next load starts out without duplicates.
            SaveToFile();
        }

        private void LoadUnit(XmlElement node)
        {
            // Each unit element gets its own new site, so sites and units are one-to-one after a
            // load.
            var site = new SnmpSite();
            var unit = new SnmpUnit(site);
            // IPAddress and Port are required. A missing attribute reads as an empty string, which
            // both IPAddress.Parse and Convert.ToInt32 reject with FormatException.
            unit.IPAddress = IPAddress.Parse(node.GetAttribute("IPAddress"));
            unit.Port = Convert.ToInt32(node.GetAttribute("Port"));

            unit.UnitName = node.ReadValue("DeviceName", "");
            unit.CommunityString = node.ReadValue("CommunityString", "public");
            unit.PingRate = node.ReadValue("PingRate", 10);
            unit.Timeout = node.ReadValue("Timeout", 5);
            unit.UnitId = node.ReadValue<Int32>("UnitNumber", 0);
            // Stored as the integer value of the IPWorks SNMP version enum, with version 1 as the
            // fallback.
            unit.SnmpVersion = (nsoftware.IPWorksSNMP.SnmpmgrSNMPVersions)node.ReadValue<int>("SnmpVersion", (int)nsoftware.IPWorksSNMP.SnmpmgrSNMPVersions.snmpverV1);
            unit.UserName = node.ReadValue("Username", "");
            unit.EncryptedPassword = node.ReadValue("Password", "");
            unit.LoggingEnabled = node.ReadValue("LoggingEnabled", false);
            unit.LoggingInterval = node.ReadValue<Int32>("LoggingInterval", 0);
            unit.NextLog = node.ReadValue<DateTime>("NextLog", DateTime.MinValue);
            unit.LastLog = node.ReadValue<DateTime>("LastLog", DateTime.MaxValue);
            unit.TimeZoneName = node.ReadValue("TimeZoneName", string.Empty);
            unit.UtcOffset = node.ReadValue("UtcOffset", 0);

            // The MIBS element is required. SelectSingleNode returns null when it is absent, and
            // enumerating its ChildNodes would then throw.
            var mibTag = node.SelectSingleNode("MIBS");
            unit.Mibs.Clear();

            foreach (XmlElement mib in mibTag.ChildNodes)
            {
                string mibFile = mib.GetAttribute("FileName");

                // A path under the MIBs folder of the AP2010 program files folder is rebased when
                // that MIBs folder does not exist. With AP2010 folder A and current folder B,
                // "A\MIBs\x.mib" becomes "B\MIBs\x.mib". Every other path is kept as written.
                if (mibFile.StartsWith(APPaths.GetAP2010ProgramFilesFolder() + "\\MIBs"))
                {
                    if (!Directory.Exists(APPaths.GetAP2010ProgramFilesFolder() + "\\MIBs"))
                    {
                        var fname = new System.Text.StringBuilder(mibFile);
                        fname.Remove(0, APPaths.GetAP2010ProgramFilesFolder().Length);
                        fname.Insert(0, APPaths.GetProgramFilesFolder());
                        mibFile = fname.ToString();
                    }
                }

                unit.Mibs.Add(mibFile);
            }

            // All four channel groups are required elements. They are read in the order meter,
            // status, command, string.
            foreach (XmlElement channel in node.SelectSingleNode("MeterChannels").ChildNodes)
            {
                LoadMeterChannel(unit, channel);
            }

            foreach (XmlElement channel in node.SelectSingleNode("StatusChannels").ChildNodes)
            {
                LoadStatusChannel(unit, channel);
            }

            foreach (XmlElement channel in node.SelectSingleNode("CommandChannels").ChildNodes)
            {
                LoadCommandChannel(unit, channel);
            }

            foreach (XmlElement channel in node.SelectSingleNode("StringChannels").ChildNodes)
            {
                LoadStringChannel(unit, channel);
            }

            // The unit is attached to its site before the site is added to Sites, so the site
            // never appears in the network empty.
            site.Units.Add(unit);
            Sites.Add(site);
        }

        /// <summary>
        /// Every child read through SelectSingleNode must be present, since InnerText on a null
        /// node throws. Only Multiplier and OpaqueFloat are optional.
        /// </summary>
        private static void LoadMeterChannel(SnmpUnit unit, XmlElement node)
        {
            SnmpMeterChannel channel = new SnmpMeterChannel(unit);

            channel.ChannelNumber = Convert.ToInt32(node.GetAttribute("ChannelNumber"));
            channel.Label = node.SelectSingleNode("Label").InnerText;
            // Convert parses numbers with the current culture, so the decimal separator in the
            // file must match it.
            channel.Value2L = Convert.ToSingle(node.SelectSingleNode("Value2L").InnerText);
            channel.Value1L = Convert.ToSingle(node.SelectSingleNode("Value1L").InnerText);
            channel.Value1U = Convert.ToSingle(node.SelectSingleNode("Value1U").InnerText);
            channel.Value2U = Convert.ToSingle(node.SelectSingleNode("Value2U").InnerText);
            // Colors are stored as signed ARGB integers, the form Color.ToArgb produces on save.
            channel.ColorLow2 = Color.FromArgb(Convert.ToInt32(node.SelectSingleNode("ColorLow2").InnerText));
            channel.ColorLow1 = Color.FromArgb(Convert.ToInt32(node.SelectSingleNode("ColorLow1").InnerText));
            channel.ColorNormal = Color.FromArgb(Convert.ToInt32(node.SelectSingleNode("ColorNormal").InnerText));
            channel.ColorHigh1 = Color.FromArgb(Convert.ToInt32(node.SelectSingleNode("ColorHigh1").InnerText));
            channel.ColorHigh2 = Color.FromArgb(Convert.ToInt32(node.SelectSingleNode("ColorHigh2").InnerText));
            channel.Oid = node.SelectSingleNode("OID").InnerText;
            channel.OidName = node.SelectSingleNode("OIDName").InnerText;
            // Stored in minutes as a double. For example "0.5" becomes a 30-second polling rate.
            channel.PollingRate = TimeSpan.FromMinutes(Convert.ToDouble(node.SelectSingleNode("PollingRate").InnerText));
            channel.Units = node.SelectSingleNode("Units").InnerText;
            channel.DecimalPlaces = Convert.ToInt32(node.SelectSingleNode("DecimalPlaces").InnerText);
            channel.Obsolete = Convert.ToBoolean(node.SelectSingleNode("Obsolete").InnerText);
            channel.MaximumValue = Convert.ToSingle(node.SelectSingleNode("MaximumValue").InnerText);
            channel.MinimumValue = Convert.ToSingle(node.SelectSingleNode("MinimumValue").InnerText);
            channel.Multiplier = node.ReadValue("Multiplier", 1f);
            channel.OpaqueFloat = node.ReadValue("OpaqueFloat", false);

            unit.MeterChannels.Add(channel);
        }

        private static void LoadStatusChannel(SnmpUnit unit, XmlElement node)
        {
            SnmpStatusChannel channel = new SnmpStatusChannel(unit);

            channel.ChannelNumber = Convert.ToInt32(node.GetAttribute("ChannelNumber"));
            channel.LabelOn = node.SelectSingleNode("LabelOn").InnerText;
            channel.LabelOff = node.SelectSingleNode("LabelOff").InnerText;
            channel.ColorOn = Color.FromArgb(Convert.ToInt32(node.SelectSingleNode("ColorOn").InnerText));
            channel.ColorOff = Color.FromArgb(Convert.ToInt32(node.SelectSingleNode("ColorOff").InnerText));
            channel.Oid = node.SelectSingleNode("OID").InnerText;
            channel.OidName = node.SelectSingleNode("OIDName").InnerText;
            channel.PollingRate = TimeSpan.FromMinutes(Convert.ToDouble(node.SelectSingleNode("PollingRate").InnerText));
            channel.Obsolete = Convert.ToBoolean(node.SelectSingleNode("Obsolete").InnerText);
            // OnString is required here, so the constructor's default of "True" holds only for
            // channels that were not loaded from a file.
            channel.OnString = node.SelectSingleNode("OnString").InnerText;

            unit.StatusChannels.Add(channel);
        }

        private static void LoadStringChannel(SnmpUnit unit, XmlElement node)
        {
            SnmpStringChannel channel = new SnmpStringChannel(unit);

            channel.ChannelNumber = Convert.ToInt32(node.GetAttribute("ChannelNumber"));
            channel.Label = node.SelectSingleNode("Label").InnerText;
            channel.Oid = node.SelectSingleNode("OID").InnerText;
            channel.OidName = node.SelectSingleNode("OIDName").InnerText;
            channel.PollingRate = TimeSpan.FromMinutes(Convert.ToDouble(node.SelectSingleNode("PollingRate").InnerText));
            channel.Obsolete = Convert.ToBoolean(node.SelectSingleNode("Obsolete").InnerText);

            // This setting is optional for backwards compatibility
            var setting = node.SelectSingleNode("IsUptime");
            // A missing IsUptime element, or the text "false", leaves the flag false. Any text
            // other than true or false makes bool.Parse throw.
            if (setting != null)
            {
                if (bool.Parse(setting.InnerText))
                {
                    channel.IsUptime = true;
                }
            }

            unit.StringChannels.Add(channel);
        }

        private static void LoadCommandChannel(SnmpUnit unit, XmlElement node)
        {
            // Command channels carry raise and lower labels plus OID settings, with no colors or
            // limits.
            SnmpCommandChannel channel = new SnmpCommandChannel(unit);

            channel.ChannelNumber = Convert.ToInt32(node.GetAttribute("ChannelNumber"));
            channel.RaiseLabel = node.SelectSingleNode("RaiseLabel").InnerText;
            channel.LowerLabel = node.SelectSingleNode("LowerLabel").InnerText;
            channel.Oid = node.SelectSingleNode("OID").InnerText;
            channel.OidName = node.SelectSingleNode("OIDName").InnerText;
            channel.PollingRate = TimeSpan.FromMinutes(Convert.ToDouble(node.SelectSingleNode("PollingRate").InnerText));
            channel.Obsolete = Convert.ToBoolean(node.SelectSingleNode("Obsolete").InnerText);

            unit.CommandChannels.Add(channel);
        }
    }
}
