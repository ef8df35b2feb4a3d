/*
 * Holds one ArcSolo unit's state: its channel collections, alarm, event and e-mail lists, and its
 * logging and polling settings. ReadXml restores settings and per-channel data from an XML node.
 * Save writes the same kind of data under a Site element, so the element names in the two methods
 * must stay in step. ReadXml finds each channel by position in a collection that must already be
 * filled, and ArcSoloUnit fills it before calling ReadXml. The polling members let units be
 * ordered by when their next poll is due, and switching polling off takes a monitoring site back
 * to not connected.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.XPath;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.Core;
namespace ValreVex.RemoteControls.ArcSolo
{
    public class ArcSoloBaseUnit : Unit<ArcSoloSite>, ISupportsCustomView, ISupportsEvents, ISupportsPolling, IComparable<ISupportsPolling>, IUnit
    {
        public override int ChannelCount { get; set; }

        public Collection<string> AlarmUserMessages { get; protected set; }

        public Collection<string> EmailList { get; protected set; }

        public IEventList EventList { get; protected set; }

        /// <summary>
        /// Hides the base AlarmList with a typed view that casts whatever the base holds.
        /// InitializeUnit stores an AlarmList there, so the cast holds unless another type is
        /// assigned through the base.
        /// </summary>
        public new AlarmList AlarmList
        {
            get { return (AlarmList)base.AlarmList; }
            protected set { base.AlarmList = value; }
        }
        public ArcSoloBaseUnit(ArcSoloSite mySite)
            : base(mySite)
        {
            InitializeUnit();
        }

        /// <summary>
        /// Only initializes and does not read the XML. ArcSoloUnit calls ReadXml itself after it
        /// has created its channels.
        /// </summary>
        public ArcSoloBaseUnit(IXPathNavigable xml, ArcSoloSite site)
            : base(site)
        {
            InitializeUnit();
        }

        /// <summary>
        /// Applies scalar settings first, then loads each meter, status and command channel by the
        /// index in its own Channel element, then rebuilds the poll lists. Disabling polling here
        /// reads MySite, so the unit needs a site.
        /// </summary>
        public virtual void ReadXml(IXPathNavigable xml, ArcSoloSite site)
        {
            UnitName = XmlProcessor.ReadValue(xml, "SiteName", "Localsite");
            LoggingEnabled = XmlProcessor.ReadValue(xml, "LoggingEnabled", false);
            LoggingInterval = XmlProcessor.ReadValue(xml, "LoggingInterval", 0);
            NextLog = XmlProcessor.ReadValue(xml, "NextLog", DateTime.MinValue);
            LastLog = XmlProcessor.ReadValue(xml, "LastLog", DateTime.MinValue);
            CustomView = XmlProcessor.ReadValue(xml, "CustomView", "");

            PollEnabled = XmlProcessor.ReadValue(xml, "PollEnabled", false);
            DownloadAlarms = XmlProcessor.ReadValue(xml, "DownloadAlarms", true);
            // These fallback rates match the ones InitializeUnit sets: one second for PollRate and
            // one minute for ConfigPollRate.
            PollRate = XmlProcessor.ReadValue(xml, "PollRate", new TimeSpan(0, 0, 1));
            ConfigPollRate = XmlProcessor.ReadValue(xml, "ConfigPollRate", new TimeSpan(0, 1, 0));
            LastConfigPoll = XmlProcessor.ReadValue(xml, "LastConfigPoll", new DateTime());
            PollPort = XmlProcessor.ReadValue(xml, "PollPort", 4095);
            PollPasswordHash = XmlProcessor.ReadValue(xml, "PollPasswordHash", 0);

            // License codes are kept on the site, not the unit, so every unit of that site shares
            // them.
            MySite.ArcadiaAuthCode = XmlProcessor.ReadValue(xml, "ArcadiaLicense", "Not Licensed");
            MySite.NocAuthCode = XmlProcessor.ReadValue(xml, "NocLicense", "Not Licensed");

            XPathNavigator meterChannels = xml.CreateNavigator().SelectSingleNode("MeterChannels");
            if (meterChannels != null)
            {
                IXPathNavigable child;
                XPathNodeIterator children = meterChannels.SelectChildren(XPathNodeType.Element);
                while (children.MoveNext())
                {
                    child = children.Current;
                    // The child's Channel value picks the existing channel to load, so it must be
                    // a valid index into the collection; channels are never added here.
                    int index = XmlProcessor.ReadValue(child, "Channel", 0);
                    ((ArcSoloMeterChannel)MeterChannels[index]).Load(children.Current);
                }
            }

            XPathNavigator statusChannels = xml.CreateNavigator().SelectSingleNode("StatusChannels");
            if (statusChannels != null)
            {
                IXPathNavigable child;
                XPathNodeIterator children = statusChannels.SelectChildren(XPathNodeType.Element);
                while (children.MoveNext())
                {
                    child = children.Current;
                    int index = XmlProcessor.ReadValue(child, "Channel", 0);
                    ((ArcSoloStatusChannel)StatusChannels[index]).Load(children.Current);
                }
            }

            XPathNavigator commandChannels = xml.CreateNavigator().SelectSingleNode("CommandChannels");
            if (commandChannels != null)
            {
                IXPathNavigable child;
                XPathNodeIterator children = commandChannels.SelectChildren(XPathNodeType.Element);
                while (children.MoveNext())
                {
                    child = children.Current;
                    int index = XmlProcessor.ReadValue(child, "Channel", 0);
                    ((ArcSoloCommandChannel)CommandChannels[index]).Load(children.Current);
                }
            }

            XPathNavigator pollChannels = xml.CreateNavigator().SelectSingleNode("PollChannels");
            if (pollChannels != null)
            {
                XPathNodeIterator children = pollChannels.SelectChildren(XPathNodeType.Element);
                // The lists are cleared only when a PollChannels element exists, so XML without
                // one keeps the current poll selection.
                MeterChannelsToPoll.Clear();
                StatusChannelsToPoll.Clear();
                while (children.MoveNext())
                {
                    if (children.Current.Name == "MeterChannel")
                    {
                        // Each entry's text must be a whole number, or int.Parse throws and the
                        // remaining entries are not read.
                        MeterChannelsToPoll.Add(int.Parse(children.Current.Value));
                    }
                    if (children.Current.Name == "StatusChannel")
                    {
                        StatusChannelsToPoll.Add(int.Parse(children.Current.Value));
                    }
                }
            }
        }

        /// <summary>
        /// Sets defaults that do not depend on the unit's channel layout; derived classes build the
        /// channels themselves.
        /// </summary>
        private void InitializeUnit()
        {
            AlarmList = new AlarmList(this);
            AlarmUserMessages = new Collection<string>();
            EmailList = new Collection<string>();
            EventList = new EventList(this);
            PollRate = new TimeSpan(0, 0, 1);
            ConfigPollRate = new TimeSpan(0, 1, 0);

            // With MinValue, a unit that was never polled has the earliest due time in CompareTo,
            // so it sorts first.
            LastPollTime = DateTime.MinValue;
        }

        /// <summary>
        /// Only meter and status channels get handlers; command channels are not touched.
        /// </summary>
        public void InitializeHandlers()
        {
            foreach (ArcSoloMeterChannel channel in MeterChannels)
            {
                channel.InitializeHandlers();
            }
            foreach (ArcSoloStatusChannel channel in StatusChannels)
            {
                channel.InitializeHandlers();
            }
        }

        /// <summary>
        /// The as cast means a channel at that index that is not an ArcSoloMeterChannel is left
        /// unchanged without error; the same applies to the other setters below.
        /// </summary>
        public void SetMeterVisible(int Channel, bool Visible)
        {
            ArcSoloMeterChannel channel = MeterChannels[Channel] as ArcSoloMeterChannel;
            if (channel != null)
            {
                channel.SetVisible(Visible);
            }
        }

        public void SetStatusVisible(int Channel, bool Visible)
        {
            ArcSoloStatusChannel channel = StatusChannels[Channel] as ArcSoloStatusChannel;
            if (channel != null)
            {
                channel.SetVisible(Visible);
            }
        }

        public void SetCommandVisible(int Channel, bool Visible)
        {
            ArcSoloCommandChannel channel = CommandChannels[Channel] as ArcSoloCommandChannel;
            if (channel != null)
            {
                channel.SetVisible(Visible);
            }
        }

        public void SetCommandPaired(int Channel, bool Paired)
        {
            ArcSoloCommandChannel channel = CommandChannels[Channel] as ArcSoloCommandChannel;
            if (channel != null)
            {
                channel.SetPaired(Paired);
            }
        }

        #region custom logic
        public override void GetCurrentChannelValues()
        {

        }

        public override string NetworkName
        {
            get
            {
                // Has no network name of its own; it takes the site's, or null when no site is
                // attached.
                return MySite != null
                    ? MySite.NetworkName
                    : null;
            }
        }
        #endregion

        /// <summary>
        /// Writes a Site element in a fixed order, with settings, poll lists, polling settings,
        /// then each channel group, and closes it at the end. Connection details come from
        /// MySite.PrimaryConnection, so a site must be attached.
        /// </summary>
        public virtual void Save(XmlWriter xml)
        {
            if (xml == null)
            {
                throw new ArgumentNullException("xml");
            }

            xml.WriteStartElement("Site");

            xml.AddSetting("SiteName", UnitName);
            xml.AddSetting("SiteEnabled", true); // this setting is ignored
            xml.AddSetting("Authorized", true); // this setting is ignored
            xml.AddSetting("IPAddress", MySite.PrimaryConnection.HostName);
            xml.AddSetting("Port", MySite.PrimaryConnection.Port);
            xml.AddSetting("UseSSL", MySite.PrimaryConnection.UseSsl);
            xml.AddSetting("ConnectionMethod", (int)MySite.PrimaryConnection.ConnectionMethod);
            xml.AddSetting("SerialNumber", MySite.SerialNumber);
            xml.AddSetting("LoggingEnabled", LoggingEnabled);
            xml.AddSetting("LoggingInterval", LoggingInterval);
            xml.AddSetting("NextLog", NextLog);
            xml.AddSetting("LastLog", LastLog);
            xml.AddSetting("KeepConnected", MySite.KeepConnected);

            xml.AddSetting("CustomView", CustomView);
            xml.AddSetting("PromptForPassword", MySite.PromptForPassword);
            xml.AddSetting("ArcadiaLicense", MySite.ArcadiaAuthCode);
            xml.AddSetting("NocLicense", MySite.NocAuthCode);

            // Each poll entry is written as a MeterChannel or StatusChannel element holding the
            // channel number, which ReadXml tells apart by element name.
            xml.WriteStartElement("PollChannels");
            foreach (int channel in MeterChannelsToPoll)
            {
                xml.AddSetting("MeterChannel", channel);
            }
            foreach (int channel in StatusChannelsToPoll)
            {
                xml.AddSetting("StatusChannel", channel);
            }
            xml.WriteEndElement();

            xml.AddSetting("PollEnabled", PollEnabled);
            xml.AddSetting("DownloadAlarms", DownloadAlarms);
            xml.AddSetting("PollRate", PollRate);
            xml.AddSetting("ConfigPollRate", ConfigPollRate);
            xml.AddSetting("LastConfigPoll", LastConfigPoll);
            xml.AddSetting("PollPort", PollPort);
            xml.AddSetting("PollPasswordHash", PollPasswordHash);

            // Channels are written in collection order, but ReadXml places each one by its own
            // Channel value, not by position.
            xml.WriteStartElement("MeterChannels");
            foreach (ArcSoloMeterChannel channel in MeterChannels)
            {
                channel.Save(xml);
            }
            xml.WriteEndElement();
            xml.WriteStartElement("StatusChannels");
            foreach (ArcSoloStatusChannel channel in StatusChannels)
            {
                channel.Save(xml);
            }
            xml.WriteEndElement();
            xml.WriteStartElement("CommandChannels");
            foreach (ArcSoloCommandChannel channel in CommandChannels)
            {
                channel.Save(xml);
            }
            xml.WriteEndElement();

            xml.WriteEndElement();
        }

        public string CustomView { get; set; }

        #region ISupportsCommands Members

        /// <summary>
        /// Any exception while checking the site or connection is swallowed and yields false.
        /// </summary>
        public override bool CommandsAllowed
        {
            get
            {
                try
                {
                    if (MySite != null)
                    {
                        // && binds tighter than ||, so this is true either while monitoring or
                        // when a connection exists and is admin or operator.
                        if (MySite.SiteConnectionState == SiteConnectionState.Monitoring ||
                            MySite.Connection != null && (MySite.Connection.IsAdmin || MySite.Connection.IsOperator))
                        {
                            return true;
                        }
                    }
                }
                catch (Exception)
                { }
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Skips the first two characters of the serial number and parses the rest: "AB1234" gives
        /// 1234. Empty, shorter or non-numeric serials, and a missing site, all give 0 through the
        /// catch.
        /// </summary>
        public override int UnitId
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(MySite.SerialNumber))
                    {
                        return 0;
                    }
                    return int.Parse(MySite.SerialNumber.Substring(2));
                }
                catch
                {
                    return 0;
                }
            }
        }

        #region ISupportsPolling Members

        public DateTime LastPollTime { get; set; }

        private bool m_PollEnabled;
        /// <summary>
        /// Setting false while the site is Monitoring moves the site to NotConnected; setting true
        /// leaves the connection state alone.
        /// </summary>
        public bool PollEnabled
        {
            get { return m_PollEnabled; }
            set {
                m_PollEnabled = value;
                if (!m_PollEnabled) {
                    if (MySite.SiteConnectionState == SiteConnectionState.Monitoring) {
                        MySite.SiteConnectionState = SiteConnectionState.NotConnected;
                    }
                }
            }
        }

        public bool DownloadAlarms { get; set; }

        public int PollPort { get; set; }

        public int PollPasswordHash { get; set; }

        public TimeSpan PollRate { get; set; }

        public TimeSpan ConfigPollRate { get; set; }

        public DateTime LastConfigPoll { get; set; }

        public bool LastPollSucceeded { get; set; }

        /// <summary>
        /// The lists are created once and exposed without setters, so callers and ReadXml change
        /// them in place.
        /// </summary>
        private Collection<int> m_MeterChannelsToPoll = new Collection<int>();
        public Collection<int> MeterChannelsToPoll
        {
            get { return m_MeterChannelsToPoll; }
            
        }

        private Collection<int> m_StatusChannelsToPoll = new Collection<int>();
        public Collection<int> StatusChannelsToPoll
        {
            get { return m_StatusChannelsToPoll; }

        }
        /// <summary>
        /// Orders units by next due poll, LastPollTime plus PollRate. With A last polled at
        /// 10:00:00 at a 1 s rate (due 10:00:01) and B at 10:00:00 at 60 s (due 10:01:00),
        /// A.CompareTo(B) is -1, so A sorts first. A null other sorts before this unit.
        /// </summary>
        public int CompareTo(ISupportsPolling other)
        {
            if (other == null)
            {
                return 1;
            }

            if (LastPollTime + PollRate == other.LastPollTime + other.PollRate)
            {
                return 0;
            }

            if (LastPollTime + PollRate > other.LastPollTime + other.PollRate)
            {
                return 1;
            }

            return -1;
        }

        #endregion
    }
}
