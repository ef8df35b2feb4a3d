using ValreVex.Core;
using ValreVex.RemoteControls.Arc16.Protocol;
using ValreVex.RemoteControls.ObjectModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.XPath;

namespace ValreVex.RemoteControls.Arc16
{
    /// <summary>
    /// One Arc16 unit, identified by its site letter within an Arc16Site. It owns 16 meter, 16
    /// status and 16 command channels and tracks when the unit was last heard from.
    /// </summary>
    public class Arc16Unit : Unit<Arc16Site>, ISupportsSave, IDefinesTimeZone, ISupportsCustomView, ILocalEvents, ISupportsEvents
    {
        /// <summary>
        /// The default amount of time a unit can go silent before we send a 'who is this'
        /// </summary>
        public const int InactivityTimeout = 180;

        /// <summary>
        /// The number of input channels supported by the Arc16.  This is the same for both single and dual site units.
        /// </summary>
        public const int Arc16ChannelCount = 16;

        /// <summary>
        /// In most sites packets are sent roughly every 15 seconds.  2 values is enough to guard against having
        /// missed values from before we connected.
        /// </summary>
        private const int MinChannelReceiveCount = 2;


        #region Public Properties

        public new Arc16AlarmList AlarmList
        {
            get { return (Arc16AlarmList)base.AlarmList; }
            protected set { base.AlarmList = value; }
        }

        public bool IsActive
        {
            // This compares against local time, so InactivityDeadline must also be set from
            // DateTime.Now.
            get { return InactivityDeadline > DateTime.Now; }
        }

        /// <summary>
        /// Site letter is A, B, etc. to identify the unit.  This is what is sent on the radio to
        /// send the message to the proper unit.
        /// </summary>
        public SiteLetter SiteLetter { get; protected set; }

        /// <summary>
        /// Updated any time we receive a value from the unit.  This can be used to determine how recently the
        /// site sent us data, and is handy for determining if the site has gone inactive
        /// </summary>
        public DateTime LastUpdate { get; protected set; }

        /// <summary>
        /// If we don't hear from the site before the inactivity deadline we will send a 'who is this'
        /// query.  If the site doesn't respond within a short period it will be marked as inactive
        /// and removed from the list of sites.  Any value from the site will enable the 'who is this
        /// timer again.
        /// 
        /// Note that this gets updated to the next day in the case that we're
        /// waiting for the site to respond.  In that case, any value received from the site
        /// will eventually bring this back.
        /// </summary>
        public DateTime InactivityDeadline { get; internal set; }

        /// <summary>
        /// This is only reset to false at the start of a communication session and only set
        /// to true when a label is actually received.
        /// </summary>
        public bool LabelReceived { get; set; }

        public string TimeZoneName { get; set; }

        /// <summary>
        /// This one we'll allow to be writable because it can be calculated.  We don't
        /// have anything else that can be the unit ID (for the site ID business)
        /// </summary>
        public override int UnitId
        {
            get
            {
                if (!String.IsNullOrEmpty(MySite.SerialNumber))
                {
                    // The serial number is shifted left two bits and the site letter value is
                    // added. For example, serial "25" with letter value 1 gives 25 * 4 + 1 = 101.
                    // Two bits hold letter values 0–3 before they overlap the next serial.
                    // int.Parse throws if the serial is not numeric.
                    return (int.Parse(MySite.SerialNumber) << 2) + (int)SiteLetter;
                }
                return 0;
            }
            set
            {
                base.UnitId = value; 
            }
        }

        public override string NetworkName
        {
            get { return MySite.NetworkName; }
        }

        public override string UnitName
        {
            get
            {
                if (!String.IsNullOrEmpty(base.UnitName))
                {
                    return base.UnitName;
                }
                // Falls back to "Site " plus the letter, so a unit without a stored or received
                // name still has a display name.
                return "Site " + SiteLetter.ToString();
            }
            set { base.UnitName = value; }
        }

        #endregion Public Properties

        #region Public Constructors

        /// <summary>
        /// This constructor is for a unit that didn't exist in the system before.
        /// It creates the channels.
        /// </summary>
        /// <param name="mySite"></param>
        /// <param name="siteLetter"></param>
        public Arc16Unit(Arc16Site mySite, SiteLetter siteLetter)
            : this(mySite)
        {
            SiteLetter = siteLetter;
        }

        /// <summary>
        /// This constructor is for a unit that was already part of the system, and reads the
        /// saved status
        /// </summary>
        /// <param name="mySite"></param>
        /// <param name="xml"></param>
        public Arc16Unit(Arc16Site mySite, IXPathNavigable xml)
            : this(mySite)
        {
            LoadXmlData(xml);
        }

        #endregion Public Constructors

        #region Protected Methods

        /// <summary>
        /// Fills existing channels from the saved XML and never creates channels. Channels with no
        /// matching entry keep the state the constructor gave them.
        /// </summary>
        private static void LoadChannels<T>(IXPathNavigable xml, string name, ChannelCollection<T> channels) where T : IChannel
        {
            // The named element must exist under the unit node, because SelectSingleNode returns
            // null when nothing matches.
            XPathNodeIterator iterator = xml.CreateNavigator().SelectSingleNode(name).SelectChildren(XPathNodeType.Element);

            while (iterator.MoveNext())
            {
                int channelNumber;

                // Entries without a numeric ChannelNumber are skipped. A number must fall within
                // the 0–15 range the constructor created.
                if (Int32.TryParse(XmlProcessor.ReadAttribute(iterator.Current, "ChannelNumber"), out channelNumber))
                {
                    ((ISupportsLoad)channels[channelNumber]).Load(iterator.Current);
                }
            }
        }

        /// <summary>
        /// Raw maintenance flags from value packets pass through this before MaintenanceMode
        /// changes. It starts as false.
        /// </summary>
        private Arc16FlagStabilizer m_maintModeStabilizer = new Arc16FlagStabilizer(false, 3);

        #endregion Protected Methods

        #region Protected Constructors

        /// <summary>
        /// Every public constructor chains here first, so all channels exist before a site letter
        /// is set or LoadXmlData fills them. Channels are indexed 0–15, so packet.Channel and
        /// ChannelNumber index the collections directly.
        /// </summary>
        protected Arc16Unit(Arc16Site mySite)
            : base(mySite)
        {
            ChannelCount = Arc16ChannelCount;
            for (int i = 0; i < Arc16ChannelCount; i++)
            {
                Arc16MeterChannel meteringChannel = new Arc16MeterChannel(this, i);
                Arc16StatusChannel statusChannel = new Arc16StatusChannel(this, i);
                Arc16CommandChannel commandChannel = new Arc16CommandChannel(this, i);
                MeterChannels.Add(meteringChannel);
                StatusChannels.Add(statusChannel);
                CommandChannels.Add(commandChannel);
            }
            AlarmList = new Arc16AlarmList(this);
            EventList = new EventList(this);
        }

        #endregion Protected Constructors

        #region Internal Methods

        /// <summary>
        /// Meter channels come first, then status channels. All received-value counts cover both
        /// lists, so a fully reported unit has 32 values.
        /// </summary>
        internal IEnumerable<IArc16InputChannel> GetInputChannels()
        {
            List<IArc16InputChannel> inputs = new List<IArc16InputChannel>();

            foreach (IArc16InputChannel channel in MeterChannels)
            {
                inputs.Add(channel);
            }
            foreach (IArc16InputChannel channel in StatusChannels)
            {
                inputs.Add(channel);
            }
            return inputs;
        }
        internal void LoadXmlData(IXPathNavigable xml)
        {
            if (xml == null)
            {
                throw new ArgumentNullException("xml");
            }

            // SiteLetter is read first because the UnitName default is built from it. The
            // attribute must hold the integer that Save writes, or int.Parse throws.
            SiteLetter = (SiteLetter)int.Parse(XmlProcessor.ReadAttribute(xml, "SiteLetter"));
            UnitName = XmlProcessor.ReadValue(xml, "UnitName", "Site " + SiteLetter.ToString());
            TimeZoneName = XmlProcessor.ReadValue(xml, "TimeZoneName", "");
            CustomView = XmlProcessor.ReadValue(xml, "CustomView", "");

            LoggableSiteXmlProcessor.ReadValue(xml, this);
            LoadChannels(xml, "MeterChannels", MeterChannels);
            LoadChannels(xml, "StatusChannels", StatusChannels);
            LoadChannels(xml, "CommandChannels", CommandChannels);
        }

        internal void ClearAlarms()
        {
            MySite.Connection.SendPacket(new ClearAlarmsPacket(MySite.LocalSiteLetter, SiteLetter));
        }

        #endregion Internal Methods

        #region Public Methods

        /// <summary>
        /// Resets the received state of the channel values and waits for up to a timeout
        /// until all values are received.
        /// </summary>
        /// <exception cref="TimeoutException">Thrown if the timeout occurred before all values were obtained</exception>
        public override void GetCurrentChannelValues()
        {
            // Passing false keeps LabelReceived, so only the value flags are cleared.
            ResetValueReceived(false);

            // The wait is bounded by InactivityTimeout, which is 180 seconds.
            DateTime timeoutDeadline = DateTime.Now.AddSeconds(InactivityTimeout);

            while (!AllChannelValuesReceived())
            {
                // Values are marked received by HandleValuePacket on another thread. This thread
                // only polls until the check passes or the deadline expires.
                Thread.Sleep(1);
                if (DateTime.Now > timeoutDeadline)
                {
                    throw new TimeoutException();
                }
            }
        }

        public override void ResetValueReceived(bool treatAsFirstUpdate)
        {
            if (treatAsFirstUpdate)
            {
                LabelReceived = false;
            }
            base.ResetValueReceived(treatAsFirstUpdate);
        }

        internal void HandleValuePacket(ValuePacket packet)
        {
            // Each value packet pushes the deadline forward. A packet at 12:00:00 moves it to
            // 12:03:00.
            LastUpdate = DateTime.Now;

            //
            // We don't want to receive 'who is this' from this site until we haven't heard from it for a while
            //
            InactivityDeadline = LastUpdate.AddSeconds(Arc16Unit.InactivityTimeout);

            //
            // Site sync update
            //
            m_maintModeStabilizer.HandleValue(packet.MaintenanceMode);

            // MaintenanceMode is assigned only when the stabilized value differs from the current
            // one.
            if (MaintenanceMode != m_maintModeStabilizer.Value)
            {
                MaintenanceMode = m_maintModeStabilizer.Value;
            }

            //
            // Hand it off to the proper channel
            //
            ((Arc16MeterChannel)MeterChannels[packet.Channel]).HandleValuePacket(packet);
            ((Arc16StatusChannel)StatusChannels[packet.Channel]).HandleValuePacket(packet);
        }

        internal void HandleLabelPacket(LabelPacket packet)
        {
            // Only site labels rename the unit. Labels of other types are ignored here.
            if (packet.LabelType == LabelType.Site)
            {
                LabelReceived = true;
                UnitName = packet.Label;
            }
        }

        public bool AllChannelValuesReceived()
        {
            // True when every reporting channel has at least MinChannelReceiveCount values, or
            // when all 32 input channels have reported at least once.
            return (AllChannelsReceived() || (CountReceivedValues() == (MeterChannels.Count + StatusChannels.Count)));
        }

        public int CountReceivedValues()
        {
            int valuesReceived = 0;
            foreach (IArc16InputChannel channel in GetInputChannels())
            {
                if (channel.ValueReceived)
                {
                    valuesReceived++;
                }
            }

            return valuesReceived;
        }

        /// <summary>
        /// Counts drop to zero, so AllChannelsReceived again needs MinChannelReceiveCount fresh
        /// values from every reporting channel.
        /// </summary>
        public void InitializeChannelReceivedData()
        {
            foreach (IArc16InputChannel channel in GetInputChannels())
            {
                channel.ValueReceivedCount = 0;
                channel.InitializeValue();
            }
        }

        #endregion Public Methods

        #region Internal Methods

        /// <summary>
        /// Channels that have never reported are ignored. With 5 channels reporting counts 2, 3, 2,
        /// 2 and 4, this returns true even though 27 are silent. It returns false when no channel
        /// has reported.
        /// </summary>
        internal bool AllChannelsReceived()
        {
            bool receivedEnoughValues = true;
            bool oneReceived = false;
            foreach (IArc16InputChannel channel in GetInputChannels())
            {
                if (channel.ValueReceived)
                {
                    oneReceived = true;
                }
                if (channel.ValueReceived && channel.ValueReceivedCount < MinChannelReceiveCount)
                {
                    receivedEnoughValues = false;
                    break;
                }
            }
            return (receivedEnoughValues && oneReceived);
        }

        #endregion Internal Methods

        #region ISupportsMaintMode Methods

        protected override void OnMaintenanceModeChanged()
        {
            string message = this.MaintenanceMode ? "Site is in maintenance mode." : "Site is no longer in maintenance mode.";

            EventList.AddNewEvent(message, EventSeverity.Normal, EventCategory.General);

            base.OnMaintenanceModeChanged();
        }

        #endregion ISupportsMaintMode Methods

        #region Public Methods

        public override string ToString()
        {
            if (!String.IsNullOrEmpty(UnitName))
            {
                return UnitName;
            }

            return "Site " + SiteLetter.ToString();
        }

        #endregion Public Methods

        #region ISupportsSave Members

        /// <summary>
        /// The element and attribute names must match what LoadXmlData and LoadChannels read.
        /// SiteLetter is written as an integer because loading parses it with int.Parse.
        /// </summary>
        public void Save(XmlWriter xml)
        {
            if (xml == null)
            {
                throw new ArgumentNullException("xml");
            }

            xml.WriteStartElement("Site");
            XmlProcessor.AddAttribute(xml, "SiteLetter", ((int)SiteLetter).ToString());
            XmlProcessor.AddSetting(xml, "UnitName", UnitName);
            LoggableSiteXmlProcessor.AddSetting(xml, this);
            XmlProcessor.AddSetting(xml, "TimeZoneName", TimeZoneName);
            XmlProcessor.AddSetting(xml, "CustomView", CustomView);
            xml.WriteStartElement("MeterChannels");
            Save(xml, MeterChannels);
            xml.WriteEndElement();
            xml.WriteStartElement("StatusChannels");
            Save(xml, StatusChannels);
            xml.WriteEndElement();
            xml.WriteStartElement("CommandChannels");
            Save(xml, CommandChannels);
            xml.WriteEndElement();
            xml.WriteEndElement();
        }

        private static void Save<T>(XmlWriter xml, ChannelCollection<T> channels) where T : IChannel
        {
            foreach (var channel in channels)
            {
                ((ISupportsSave)channel).Save(xml);
            }
        }

        #endregion

        #region ISupportsCustomView

        public string CustomView { get; set; }

        #endregion

        #region ILocalEvents

        public IEventList EventList { get; private set; }

        #endregion

    }
}
