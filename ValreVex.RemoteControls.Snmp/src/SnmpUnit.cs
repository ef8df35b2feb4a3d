/*
 * Represents one network device that is watched by ICMP ping and by SNMP polling and traps. Ping
 * takes a pool thread whose result goes through RegisterPingResponse into a three-entry window,
 * guarded by m_pingResponseLock and shared with AnalyzePings. That same step updates the ping
 * meter channel and marks SNMP channels offline on a miss. FindDueChannels and
 * GetCurrentChannelValues read LastUpdate and PollingRate from IOid channels, but neither sends
 * any requests. HandleTrap turns a trap OID into an alarm described from the loaded MIBs, and Save
 * writes settings, MIB list and all channel groups as one XML element.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using ValreVex.Core;
using ValreVex.RemoteControls.ObjectModel;
using nsoftware.IPWorksSNMP;

namespace ValreVex.RemoteControls.Snmp {
    
    [global::System.Reflection.ObfuscationAttribute(ApplyToMembers=true, Exclude=true)]
    [global::ValreVex.RemoteControls.ObjectModel.KnownUnit("Network Device")]
    public sealed class SnmpUnit : Unit<SnmpSite>, IPingable, ISupportsStringChannels, IDefinesTimeZone, ISupportsSave {
        
        /// <summary>
        /// Size of the rolling ping window; with four responses recorded, the oldest is dropped so
        /// only the latest three remain.
        /// </summary>
        private const int PingResponseCount = 3;
        
        /// <summary>
        /// Sentinel response time for a failed ping; AnalyzePings counts it as missed rather than
        /// late, and RegisterPingResponse reacts to it by marking SNMP channels offline.
        /// </summary>
        public const int NoResponsePing = 999999;
        
        public event global::System.EventHandler PingResponse;
        
        public ChannelCollection<IStringChannel> StringChannels { get; private set; }
        
        [System.ComponentModel.BrowsableAttribute(true)]
        public global::System.Net.IPAddress IPAddress { get; set; }
        
        [System.ComponentModel.BrowsableAttribute(true)]
        public int Port { get; set; }
        
        [System.ComponentModel.BrowsableAttribute(true)]
        public string CommunityString { get; set; }
        
        public PingResponseMeterChannel PingResponseChannel { get; private set; }
        
        [System.ComponentModel.BrowsableAttribute(true)]
        public SnmpmgrSNMPVersions SnmpVersion { get; set; }
        
        [System.ComponentModel.BrowsableAttribute(true)]
        public string UserName { get; set; }
        
        [System.ComponentModel.BrowsableAttribute(true)]
        public string EncryptedPassword { get; set; }
        
        /// <summary>
        /// Reports the longest of the three input lists, not their sum, and ignores assignment; 4
        /// meters, 2 status and 7 string channels give 7, and command channels are not counted.
        /// </summary>
        public override int ChannelCount {
            get {
                return Math.Max(Math.Max(MeterChannels.Count, StatusChannels.Count), StringChannels.Count);
            }
            set {
            }
        }
        
        public override string NetworkName {
            get {
                return SnmpNetwork.SnmpNetworkName;
            }
        }
        
        /// <summary>
        /// Builds a fresh list on every read, in the order meters, status, strings, so callers can
        /// change it without touching the unit; command channels are left out.
        /// </summary>
        public ICollection<IChannel> AllInputChannels {
            get {
                var channels = new List<IChannel>();
                foreach (IMeterChannel meter in MeterChannels) {
                    channels.Add(meter);
                }
                foreach (IStatusChannel status in StatusChannels) {
                    channels.Add(status);
                }
                foreach (IStringChannel text in StringChannels) {
                    channels.Add(text);
                }
                return channels;
            }
        }
        
        /// <summary>
        /// A channel is due only if it implements IOid, is not obsolete, has a numeric OID and
        /// strictly more than PollingRate has passed since LastUpdate; with a 30 s rate, 31 s
        /// qualifies and exactly 30 s does not.
        /// </summary>
        public ICollection<IChannel> FindDueChannels() {
            var dueChannels = new List<IChannel>();
            foreach (IChannel channel in AllInputChannels) {
                IOid oidChannel = channel as IOid;
                if (oidChannel != null && !oidChannel.Obsolete && IsValidOid(oidChannel.Oid) && DateTime.Now - oidChannel.LastUpdate > oidChannel.PollingRate) {
                    dueChannels.Add(channel);
                }
            }
            return dueChannels;
        }
        
        /// <summary>
        /// Checks characters only, not structure: "1.2.3" and "..1" both pass, while an empty
        /// string or a name such as "sysName" fails.
        /// </summary>
        private static bool IsValidOid(string oid) {
            if (string.IsNullOrEmpty(oid)) {
                return false;
            }
            foreach (char character in oid) {
                if ((character < '0' || character > '9') && character != '.') {
                    return false;
                }
            }
            return true;
        }
        
        public IList<int> PingResponses { get; private set; }
        
        public DateTime LastPing { get; set; }
        
        public int PingRate { get; set; }
        
        [System.ComponentModel.BrowsableAttribute(true)]
        public int Timeout { get; set; }
        
        public ICollection<string> Mibs { get; private set; }
        
        public SnmpAlarmList AlarmList {
            get {
                return (SnmpAlarmList)base.AlarmList;
            }
            private set {
                base.AlarmList = value;
            }
        }
        
        private object m_pingResponseLock = new object();
        
        /// <summary>
        /// The ping channel is added to MeterChannels first, so it shows up in AllInputChannels and
        /// ChannelCount; Timeout is in seconds, which RunPing turns into milliseconds.
        /// </summary>
        public SnmpUnit(SnmpSite mySite) : base(mySite) {
            PingResponseChannel = new PingResponseMeterChannel(this);
            MeterChannels.Add(PingResponseChannel);
            StringChannels = new ChannelCollection<IStringChannel>();
            Port = 161;
            CommunityString = "public";
            SnmpVersion = SnmpmgrSNMPVersions.snmpverV1;
            PingResponses = new List<int>();
            LastPing = DateTime.MinValue;
            PingRate = 10;
            Timeout = 5;
            Mibs = new List<string>();
            AlarmList = new SnmpAlarmList(this);
        }
        
        public void HandleTrap(string oid) {
            var browser = new Mibbrowser();
            string description;
            foreach (string mib in Mibs) {
                browser.LoadMib(mib);
            }
            browser.SelectNode(oid);
            // The description is taken only when the selected node's OID equals the requested one;
            // any other node counts as a miss.
            if (browser.NodeOid == oid) {
                description = browser.NodeDescription;
            } else if (oid.EndsWith(".0")) {
                string parentOid = oid.Substring(0, oid.Length - 2);
                browser.SelectNode(parentOid);
                if (browser.NodeOid == parentOid) {
                    description = browser.NodeDescription;
                } else {
                    description = "Unknown (" + oid + ")";
                }
            } else {
                description = "Unknown (" + oid + ")";
            }
            // The alarm is flagged new, stored in the list, then handed to HandleNewAlarm, in that
            // order.
            var alarm = new SnmpAlarm(AlarmList, description, oid);
            alarm.IsNew = true;
            AlarmList.Add(alarm);
            AlarmList.HandleNewAlarm(alarm);
        }
        
        /// <summary>
        /// LastPing is set outside the lock; adding, updating the ping channel and trimming happen
        /// together under the lock so AnalyzePings never sees more than three entries.
        /// </summary>
        public void RegisterPingResponse(int responseTime) {
            LastPing = DateTime.Now;
            lock (m_pingResponseLock) {
                PingResponses.Add(responseTime);
                PingResponseChannel.Value = responseTime;
                while (PingResponses.Count > PingResponseCount) {
                    PingResponses.RemoveAt(0);
                }
            }
            // On a miss, each SNMP string, meter and status channel is set again to its own
            // current value with Online false, so readings stay but are flagged offline. String
            // channels are first set to "" and then restored, so they pass through a real change.
            if (responseTime == NoResponsePing) {
                foreach (IStringChannel channel in StringChannels) {
                    SnmpStringChannel stringChannel = channel as SnmpStringChannel;
                    if (stringChannel != null) {
                        string value = stringChannel.Value;
                        stringChannel.SetValue("", false);
                        stringChannel.SetValue(value, false);
                    }
                }
                foreach (IMeterChannel channel in MeterChannels) {
                    SnmpMeterChannel meterChannel = channel as SnmpMeterChannel;
                    if (meterChannel != null) {
                        meterChannel.SetValue(meterChannel.Value, false);
                    }
                }
                foreach (IStatusChannel channel in StatusChannels) {
                    SnmpStatusChannel statusChannel = channel as SnmpStatusChannel;
                    if (statusChannel != null) {
                        statusChannel.SetValue(statusChannel.Value, false);
                    }
                }
            }
            // Raised after the lock is released and after offline marking, so handlers see the
            // updated window and channel states.
            OnPingResponse();
        }
        
        /// <summary>
        /// Returns at once; the result lands later on a pool thread through RegisterPingResponse.
        /// </summary>
        public void Ping() {
            ThreadPool.QueueUserWorkItem(RunPing);
        }
        
        private void RunPing(object state) {
            using (var pinger = new global::System.Net.NetworkInformation.Ping()) {
                try {
                    // Timeout 5 becomes 5000 ms; a non-success status and a PingException both
                    // record NoResponsePing.
                    global::System.Net.NetworkInformation.PingReply reply = pinger.Send(IPAddress, Timeout * 1000);
                    LastPing = DateTime.Now;
                    if (reply.Status == global::System.Net.NetworkInformation.IPStatus.Success) {
                        RegisterPingResponse((int)reply.RoundtripTime);
                    } else {
                        RegisterPingResponse(NoResponsePing);
                    }
                } catch (global::System.Net.NetworkInformation.PingException) {
                    RegisterPingResponse(NoResponsePing);
                }
            }
        }
        
        /// <summary>
        /// An empty window leaves all three flags false. If the latest entry is on time, only
        /// responded is set, whatever older entries hold. Otherwise every entry is scanned: with
        /// max 500 and window [120, 999999, 600], missed, late and responded all end true.
        /// </summary>
        public void AnalyzePings(ref bool missed, ref bool responded, ref bool late, int maxResponseTime) {
            missed = false;
            late = false;
            responded = false;
            lock (m_pingResponseLock) {
                if (PingResponses.Count > 0) {
                    int lastResponse = PingResponses[PingResponses.Count - 1];
                    if (lastResponse == NoResponsePing || lastResponse > maxResponseTime) {
                        foreach (int response in PingResponses) {
                            if (response == NoResponsePing) {
                                missed = true;
                            } else if (response > maxResponseTime) {
                                late = true;
                                responded = true;
                            } else {
                                responded = true;
                            }
                        }
                        return;
                    }
                    missed = false;
                    late = false;
                    responded = true;
                }
            }
        }
        
        /// <summary>
        /// String channels belong to this class, so they are reset here after the base reset.
        /// </summary>
        public override void ResetValueReceived(bool treatAsFirstUpdate) {
            base.ResetValueReceived(treatAsFirstUpdate);
            UnitBase.ResetValueReceived<IStringChannel>(StringChannels, treatAsFirstUpdate);
        }
        
        /// <summary>
        /// Polls every 1 ms for up to 10 s and returns silently at the deadline. LastPing is
        /// cleared first so only a ping after start counts. The wait ends early only when PingRate
        /// is above zero, a ping has landed since start and every non-obsolete IOid channel has
        /// updated since start; with PingRate 0 it always runs the full 10 s.
        /// </summary>
        public override void GetCurrentChannelValues() {
            DateTime start = DateTime.Now;
            DateTime deadline = start.AddSeconds(10);
            LastPing = DateTime.MinValue;
            ResetValueReceived(false);
            bool allUpdated = false;
            while (!allUpdated) {
                if (PingRate > 0 && LastPing >= start) {
                    allUpdated = true;
                    foreach (IChannel channel in AllInputChannels) {
                        IOid oidChannel = channel as IOid;
                        if (oidChannel != null && oidChannel.LastUpdate < start && !oidChannel.Obsolete) {
                            allUpdated = false;
                            break;
                        }
                    }
                }
                if (DateTime.Now >= deadline) {
                    break;
                }
                Thread.Sleep(1);
            }
        }
        
        private void OnPingResponse() {
            if (PingResponse != null) {
                PingResponse(this, EventArgs.Empty);
            }
        }
        
        public string TimeZoneName { get; set; }
        
        /// <summary>
        /// IP address and port are written as attributes, the rest as settings, then the MIB file
        /// list and the four channel groups in a fixed order. A SaveXmlException passes through
        /// unchanged, and any other failure, such as a null IPAddress, is wrapped in one.
        /// </summary>
        public void Save(XmlWriter xml) {
            try {
                xml.WriteStartElement("NetworkDevice");
                XmlProcessor.AddAttribute(xml, "IPAddress", IPAddress.ToString());
                XmlProcessor.AddAttribute(xml, "Port", Port.ToString());
                XmlProcessor.AddSetting(xml, "DeviceName", UnitName);
                XmlProcessor.AddSetting(xml, "CommunityString", CommunityString);
                XmlProcessor.AddSetting(xml, "PingRate", PingRate);
                XmlProcessor.AddSetting(xml, "Timeout", Timeout);
                XmlProcessor.AddSetting(xml, "UnitNumber", UnitId);
                XmlProcessor.AddSetting(xml, "SnmpVersion", (int)SnmpVersion);
                XmlProcessor.AddSetting(xml, "Username", UserName);
                XmlProcessor.AddSetting(xml, "Password", EncryptedPassword);
                XmlProcessor.AddSetting(xml, "LoggingEnabled", LoggingEnabled);
                XmlProcessor.AddSetting(xml, "LoggingInterval", LoggingInterval);
                XmlProcessor.AddSetting(xml, "NextLog", NextLog);
                XmlProcessor.AddSetting(xml, "LastLog", LastLog);
                XmlProcessor.AddSetting(xml, "TimeZoneName", TimeZoneName);
                XmlProcessor.AddSetting(xml, "UtcOffset", UtcOffset);
                xml.WriteStartElement("MIBS");
                foreach (string mib in Mibs) {
                    xml.WriteStartElement("MIB");
                    XmlProcessor.AddAttribute(xml, "FileName", mib);
                    xml.WriteEndElement();
                }
                xml.WriteEndElement();
                SaveChannels<IMeterChannel>(xml, "MeterChannels", MeterChannels);
                SaveChannels<IStatusChannel>(xml, "StatusChannels", StatusChannels);
                SaveChannels<ICommandChannel>(xml, "CommandChannels", CommandChannels);
                SaveChannels<IStringChannel>(xml, "StringChannels", StringChannels);
                xml.WriteEndElement();
            } catch (SaveXmlException) {
                throw;
            } catch (Exception ex) {
                throw new SaveXmlException(ex);
            }
        }
        
        /// <summary>
        /// The wrapper element is written even for an empty group, and channels that don't
        /// implement ISupportsSave are skipped without notice.
        /// </summary>
        private static void SaveChannels<T>(XmlWriter xml, string name, ICollection<T> channels) where T : IChannel {
            xml.WriteStartElement(name);
            foreach (T channel in channels) {
                ISupportsSave savable = channel as ISupportsSave;
                if (savable != null) {
                    savable.Save(xml);
                }
            }
            xml.WriteEndElement();
        }
    }
}

#pragma warning restore 1591
