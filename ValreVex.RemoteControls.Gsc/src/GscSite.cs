/*
 * Manages a site made of numbered units that is reached over a serial, TCP or dial-up link, or by
 * accepting an incoming modem call. The constructors set defaults and create two timers: a 100 ms
 * polling tick and a 1 s configuration-sync tick. Both callbacks do nothing until the site state
 * is Connected. Connect and AcceptCall build a connection and hand it to a Connector. The
 * Connector reports back through HandleConnectionResult, which subscribes the connection's events
 * so every incoming packet reaches the PacketHandler. While connected, polling sends an AskNodes
 * packet to one unit per tick, and configuration sync pulls one file per tick. MaxResponseTime is
 * tuned between 250 and 5000 ms. Access to the shared Units collection is taken under its reader
 * or writer lock.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.XPath;
using ValreVex.Core;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.Gsc.IO;
using ValreVex.RemoteControls.Gsc.Protocol;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.Gsc.Configuration;

namespace ValreVex.RemoteControls.Gsc
{
    /// <summary>
    /// Adds XML persistence, time zone, time sync, custom view, authorization code, adaptive
    /// response time and hierarchy support to the base dial-in site.
    /// </summary>
    public class GscSite : DialinSiteBase<Packet, Packet, ConnectionSettings>, ILoggable, ISupportsSave, IDefinesTimeZone, ISupportsTimeSync, ISupportsCustomView, ISupportsAuthCode, IAutoResponseTime, ISupportsHierarchy
    {
        /// <summary>
        /// Upper and lower bounds, in milliseconds, for every automatic change to MaxResponseTime.
        /// The lower bound also serves as the minimum gap between two unit polls.
        /// </summary>
        public const int MaxAutoSetResponseTime = 5000;
        public const int MinAutoSetResponseTime = 250;

        /// <summary>
        /// Seconds without any received data before RunPolling declares the link lost.
        /// </summary>
        public const int InactivityTimeout = 180;
        public const int MinUnitStatusPollingWait = 1000;

        /// <summary>
        /// Source addresses that the parameterless constructor uses as SourceNetwork and
        /// SourceNode.
        /// </summary>
        public const int DefaultNetworkAddress = 198;
        public const int DefaultNodeAddress = 85;

        /// <summary>
        /// Drives RunPolling every 100 ms.
        /// </summary>
        private SimpleTimer m_pollingTimer;
        /// <summary>
        /// Drives RunConfigurationSync every second.
        /// </summary>
        private SimpleTimer m_configSyncTimer;

        /// <summary>
        /// Kept so that CancelConnection can stop the handshake that is in progress.
        /// </summary>
        private Connector m_connector;
        private PacketHandler m_packetHandler;

        public int NetworkNumber { get; set; }
        public int SourceNetwork { get; set; }
        public int SourceNode { get; set; }
        public int MaxPacketAttempts { get; set; }
        public int MaxResponseTime { get; set; }
        public bool AutoSetResponseTime { get; set; }
        public SecurityLevel ActiveUserLevel { get; internal set; }
        public int LocalUnit {get;internal set;}
        public int UnitStatusPollingFrequency { get; set; }
        public SecurityLevel MinimumSecurityLevel { get; set; }
        public IList<SetFileName> IgnoredSetFiles { get; private set; }
        
        internal ushort LastEncryptionKey { get; set; }

        public bool LoggingEnabled { get; set; }
        public int LoggingInterval { get; set; }
        public DateTime LastLog { get; set; }
        public DateTime NextLog { get; set; }

        public int UtcOffset { get; set; }

        public string TimeZoneName { get; set; }

        public bool SavePassword { get; set; }

        public string CustomView { get; set; }

        public DateTime LastTimeSync { get; set; }
        
        public LoggingMethod LoggingMethod { get; set; }
        public bool ClearCaptures { get; set; }
        public string AuthCode { get; set; }
        public bool UseSerialNumber { get; set; }
        public bool EnableSynchronization { get; set; }
        public string Hierarchy { get; set; }

        /// <summary>
        /// Hides the base property with a typed view. Reading it casts, so the base value must be
        /// null or an IGscConnection.
        /// </summary>
        public new IGscConnection Connection
        {
            get { return (IGscConnection)base.Connection; }
            set { base.Connection = value; }
        }

        /// <summary>
        /// Scans the units under the reader lock and stops at the first unit with an uncleared
        /// alarm. The result is false when there are no units.
        /// </summary>
        public bool AlarmsPending
        {
            get
            {
                bool ret = false;
                using (Units.CreateReaderLock())
                {
                    foreach (IUnit unit in Units)
                    {
                        if (unit.AlarmList.UnclearedAlarmCount > 0)
                        {
                            ret = true;
                            break;
                        }
                    }
                }
                return ret;
            }
        }
        
        /// <summary>
        /// Returns true as soon as any one unit reports maintenance mode, and false when there are
        /// no units.
        /// </summary>
        public bool MaintenanceMode
        {
            get
            {
                bool ret = false;
                using (Units.CreateReaderLock())
                {
                    foreach (IUnit unit in Units)
                    {
                        if (unit.MaintenanceMode)
                        {
                            ret = true;
                            break;
                        }
                    }
                }
                return ret;
            }
        }


        /// <summary>
        /// Raised from AuthorizeSite so that listeners can decide whether a unit's serial number is
        /// allowed.
        /// </summary>
        public event EventHandler<AuthorizationRequiredEventArgs> AuthorizationRequired;

        public GscSite()
            : this(DefaultNetworkAddress, DefaultNodeAddress)
        { }
        
/// <summary>
/// Sets the defaults, including a 30 s full polling cycle, and creates both timers. The timer
/// callbacks check the connection state themselves, so creating the timers before any connection
/// exists is harmless.
/// </summary>
public GscSite(int sourceNetwork, int sourceNode)
{
    EnableSynchronization = true;
    UseSerialNumber = true;
    IgnoredSetFiles = new List<SetFileName>();

    MinimumSecurityLevel = SecurityLevel.Brain;
    UnitStatusPollingFrequency = 30000;

    SourceNetwork = sourceNetwork;
    SourceNode = sourceNode;
    MaxPacketAttempts = 10;
    // Starts at the 5000 ms ceiling, so early exchanges get the most time until the measured
    // response time narrows it.
    MaxResponseTime = GscSite.MaxAutoSetResponseTime;
    AutoSetResponseTime = true;
    LastTimeSync = DateTime.MinValue;

    m_packetHandler = new PacketHandler(this);

    m_pollingTimer = new SimpleTimer(
        new SimpleTimerCallback(RunPolling),
        TimeSpan.Zero,
        TimeSpan.FromMilliseconds(100));

    m_configSyncTimer = new SimpleTimer(
        new SimpleTimerCallback(RunConfigurationSync),
        TimeSpan.Zero,
        TimeSpan.FromSeconds(1));
}

/// <summary>
/// Loads a saved site. Every setting falls back to the default given to ReadValue when its element
/// is absent. The navigator is expected to hold PrimaryConnection and Units elements.
/// </summary>
public GscSite(IXPathNavigable xml)
    : this()
{
    if (xml == null)
    {
        throw new ArgumentNullException("xml");
    }

    NetworkName = XmlProcessor.ReadValue(xml, "SiteName", "");


    KeepConnected = XmlProcessor.ReadValue(xml, "KeepConnected", false);
    ConnectToBackupAutomatically =
        XmlProcessor.ReadValue(xml, "ConnectToBackupAutomatically", true);
        
    SavePassword = XmlProcessor.ReadValue(xml, "SavePassword", false);

    RetryPrimaryInterval = XmlProcessor.ReadValue(xml, "RetryPrimaryInterval", 0);

    TimeZoneName = XmlProcessor.ReadValue(xml, "TimeZoneName", "");
    // The logging method is stored as its integer value, matching what Save writes.
    LoggingMethod = (LoggingMethod)XmlProcessor.ReadValue(xml, "LoggingMethod", 0);

    CustomView = XmlProcessor.ReadValue(xml, "CustomView", "");
    ClearCaptures = XmlProcessor.ReadValue(xml, "ClearCaptures", false);
    AuthCode = XmlProcessor.ReadValue(xml, "AuthCode", "");
    Hierarchy = XmlProcessor.ReadValue(xml, "Hierarchy", "");

    // Reads the logging settings, which Save writes with LoggableSiteXmlProcessor.AddSetting.
    LoggableSiteXmlProcessor.ReadValue(xml, this);

    PrimaryConnection = new ConnectionSettings(
        xml.CreateNavigator().SelectSingleNode("PrimaryConnection"));

    // A backup connection is optional. When it is absent, BackupConnection stays null and Save
    // omits the element.
    XPathNavigator backup = xml.CreateNavigator().SelectSingleNode("BackupConnection");
    if (backup != null)
    {
        BackupConnection = new ConnectionSettings(backup);
    }

    // Each child element of Units becomes one GscUnit, added in document order. That order is the
    // one later used for polling and sync.
    XPathNodeIterator units =
        xml.CreateNavigator().SelectSingleNode("Units").SelectChildren(XPathNodeType.Element);
    while (units.MoveNext())
    {
        Units.Add(new GscUnit(this, units.Current));
    }
}

        /// <summary>
        /// The timers are managed resources, so they are disposed only on an explicit Dispose,
        /// before the base class cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_pollingTimer.Dispose();
                m_configSyncTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Asks each unit in turn to sync its time while the reader lock is held.
        /// </summary>
        public void SynchronizeTime()
        {
            using (Units.CreateReaderLock())
            {
                foreach (GscUnit unit in Units)
                {
                    unit.SynchronizeTime();
                }
            }
        }

        /// <summary>
        /// Each tick handles at most one file of one unit. ConfigurationChanging is raised before
        /// the attempt, and ConfigurationChanged only when SynchronizeNextFile reports true.
        /// </summary>
        private void RunConfigurationSync()
        {
            if (SiteConnectionState == SiteConnectionState.Connected)
            {
                GscUnit unit = FindNextUnsynchronizedUnit();
                if (unit != null)
                {
                    OnConfigurationChanging();

                    if (unit.SynchronizeNextFile())
                    {
                        OnConfigurationChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Picks the first unit in collection order that needs sync, so earlier units finish before
        /// later ones start. Returns null when none need it.
        /// </summary>
        private GscUnit FindNextUnsynchronizedUnit()
        {
            GscUnit unit = null;
            using (Units.CreateReaderLock())
            {
                foreach (GscUnit u in Units)
                {
                    if (u.ConfigurationSyncRequired())
                    {
                        unit = u;
                        break;
                    }
                }
            }
            return unit;
        }

        /// <summary>
        /// Snapshot of unit numbers for the current polling cycle. m_pollingDue holds the time of
        /// the next allowed poll.
        /// </summary>
        private List<int> m_pollingUnits = new List<int>();
        private DateTime m_pollingDue = DateTime.MinValue;

        /// <summary>
        /// The inactivity check runs before any poll. For example, if the last receive was 181 s
        /// ago, 181 &gt; 180 and the link is forced down instead of being polled.
        /// </summary>
        private void RunPolling()
        {
            if (SiteConnectionState == SiteConnectionState.Connected && Units.Count > 0)
            {
                if ((DateTime.Now - Connection.LastReceive).TotalSeconds >
                    InactivityTimeout)
                {
                    Connection.ForceLostConnection("Site unresponsive");
                }
                else if (DateTime.Now >= m_pollingDue)
                {
                    // Pushing the due time to MaxValue keeps later ticks from polling again until
                    // PollNextUnit sets the real next due time.
                    m_pollingDue = DateTime.MaxValue;
                    PollNextUnit();
                }
            }
        }

        /// <summary>
        /// Cursor into m_pollingUnits and the gap in milliseconds between polls within the cycle.
        /// </summary>
        int m_pollingCurrentIndex = 0;
        int m_pollingSleepTime = 0;

        /// <summary>
        /// When the cursor passes the end of the snapshot, the snapshot is rebuilt from Units.
        /// Units that are added or removed are therefore picked up only at the start of a cycle.
        /// The gap is the polling frequency divided by the unit count, with a floor of 250 ms. For
        /// example, 30000 ms across 4 units gives 7500 ms per unit, while 200 units give 150, which
        /// is raised to 250.
        /// </summary>
        private void PollNextUnit()
        {
            if (m_pollingCurrentIndex >= m_pollingUnits.Count)
            {
                m_pollingUnits.Clear();
                m_pollingCurrentIndex = 0;
                using (Units.CreateReaderLock())
                {
                    foreach (GscUnit unit in Units)
                    {
                        m_pollingUnits.Add(unit.UnitNumber);
                    }
                }
                if (m_pollingUnits.Count > 0)
                {
                    m_pollingSleepTime = Math.Max(
                        UnitStatusPollingFrequency / m_pollingUnits.Count,
                        MinAutoSetResponseTime);
                }
            }
            if (m_pollingUnits.Count > 0)
            {
                // The next due time is set before the state check, so a poll skipped because of a
                // disconnect still reschedules itself.
                m_pollingDue = DateTime.Now.AddMilliseconds(m_pollingSleepTime);

                if (SiteConnectionState != SiteConnectionState.Connected)
                {
                    return;
                }

                // The post-increment moves the cursor to the next unit for the following tick.
                int nodeAddress = m_pollingUnits[m_pollingCurrentIndex++];

                // Addressed to the unit's node on the site network, from this side's source
                // network and node.
                PacketAddress address = new PacketAddress(NetworkNumber,
                    nodeAddress, SourceNetwork, SourceNode);
                Connection.SendPacket(new Packet(PacketType.AskNodes, address));

                // The unit may have been removed since the snapshot was taken, hence the null
                // check before polling its macros.
                GscUnit unit = GetUnit(nodeAddress);

                if (unit != null && (unit.PollMacros || unit.ForcePollMacros))
                {
                    unit.PollMacroStatus();
                }
            }
            else
            {
                // With an empty snapshot, a due time of MinValue lets the next tick rebuild the
                // snapshot at once.
                m_pollingDue = DateTime.MinValue;
            }
        }

        /// <summary>
        /// The base class records the settings first, and StartConnection then runs the handshake.
        /// </summary>
        public override void Connect(ConnectionSettings settings)
        {
            base.Connect(settings);
            StartConnection();
        }

        /// <summary>
        /// Picks the transport from the active settings. A method not listed here leaves Connection
        /// unchanged. When auto response time is off, the fixed timing values are copied from the
        /// settings. When it is on, they are kept until InitializeAutoResponseTime runs.
        /// </summary>
        protected override void InitializeConnection()
        {
            switch (ActiveConnection.Method)
            {
                case ConnectionMethod.Direct:
                    Connection = new SerialConnection(ActiveConnection.Comport);
                    break;
                case ConnectionMethod.Tcp:
                    Connection = new TcpConnection(
                        ActiveConnection.HostName, ActiveConnection.Port);
                    break;
                case ConnectionMethod.Dialup:
                    Connection = new ModemConnection(ActiveConnection.ModemName,
                        ActiveConnection.InitializationString, ActiveConnection.PhoneNumber);
                    break;
            }

            AutoSetResponseTime = ActiveConnection.AutoSetResponseTime;
            if (!ActiveConnection.AutoSetResponseTime)
            {
                MaxResponseTime = ActiveConnection.MaxResponseTime;
                MaxPacketAttempts = ActiveConnection.MaxPacketAttempts;
            }
        }

        /// <summary>
        /// Builds TCP settings and connects.
        /// </summary>
        public void Connect(string password, string hostName, int port)
        {
            Connect(new ConnectionSettings(password, hostName, port));
        }

        /// <summary>
        /// Builds serial-port settings and connects.
        /// </summary>
        public void Connect(string password, string comport)
        {
            Connect(new ConnectionSettings(password, comport));
        }

        /// <summary>
        /// Builds dial-up modem settings and connects.
        /// </summary>
        public void Connect(string password, string modem,
            string initializationString, string phoneNumber)
        {
            Connect(new ConnectionSettings(password, modem,
                initializationString, phoneNumber));
        }

        /// <summary>
        /// Calls ResetValueReceived(true) on every unit, then starts a new Connector that runs the
        /// handshake through BeginRunConnection.
        /// </summary>
        private void StartConnection()
        {
            using (Units.CreateReaderLock())
            {
                foreach (IUnit unit in Units)
                {
                    unit.ResetValueReceived(true);
                }
            }

            m_connector = new Connector(this, ActiveConnection.Password);
            m_connector.BeginRunConnection();
        }

        internal void HandleConnectionProgress(string message, double progress)
        {
            OnSiteConnectionProgress(new SiteConnectionProgressEventArgs(message, progress));
        }

        /// <summary>
        /// File-change tracking is reset on every unit whatever the result. Only Success subscribes
        /// the connection events, and it does so before the state becomes Connected, so packets
        /// that arrive right after are not missed. Results not listed leave the state untouched.
        /// The result event is raised in every case.
        /// </summary>
        internal void HandleConnectionResult(SiteConnectionResult result, string message)
        {
            ConnectionTime = DateTime.Now;
            DisconnectionMessage = "";

            using (Units.CreateReaderLock())
            {
                foreach (GscUnit unit in Units)
                {
                    unit.ResetFileChanges();
                }
            }

            switch (result)
            {
                case ObjectModel.SiteConnectionResult.AccessDenied:
                    DisconnectionCause = DisconnectCause.AuthorizationFailed;
                    SiteConnectionState = SiteConnectionState.NotConnected;
                    break;
                case ObjectModel.SiteConnectionResult.Canceled:
                    DisconnectionCause = DisconnectCause.SiteDisconnected;
                    SiteConnectionState = SiteConnectionState.NotConnected;
                    break;
                case ObjectModel.SiteConnectionResult.Success:
                    Connection.Disconnected += Connection_Disconnected;
                    Connection.PacketReceived += Connection_PacketReceived;
                    Connection.RealTimeUpdate += Connection_RealTimeUpdate;
                    SiteConnectionState = SiteConnectionState.Connected;
                    break;
            }

            OnSiteConnectionResult(new SiteConnectionResultEventArgs(result, message));
        }

        /// <summary>
        /// Passes the level to listeners as an int. The listeners' AllowConnection answer decides
        /// whether the handshake may continue.
        /// </summary>
        internal void HandleSecurityLevelRead(SecurityLevel level,
            out bool allowConnections)
        {
            SecurityLevelReadEventArgs e = new SecurityLevelReadEventArgs((int)level);

            OnSecurityLevelRead(e);
            allowConnections = e.AllowConnection;
        }

        /// <summary>
        /// Real-time updates and ordinary packets both go to the same PacketHandler.
        /// </summary>
        void Connection_RealTimeUpdate(object sender, RealTimeUpdateEventArgs e)
        {
            m_packetHandler.HandlePacket(e.Packet);
        }

        void Connection_PacketReceived(object sender, PacketEventArgs<Packet> e)
        {
            m_packetHandler.HandlePacket(e.Packet);
        }

        /// <summary>
        /// Unsubscribing here keeps a later connection from handling each packet twice. The next
        /// successful result subscribes again.
        /// </summary>
        void Connection_Disconnected(object sender, DisconnectedEventArgs e)
        {
            Connection.Disconnected -= Connection_Disconnected;
            Connection.PacketReceived -= Connection_PacketReceived;
            Connection.RealTimeUpdate -= Connection_RealTimeUpdate;

            DisconnectionCause = e.Cause;
            DisconnectionMessage = e.Message;
            SiteConnectionState = SiteConnectionState.NotConnected;
        }

        /// <summary>
        /// Does nothing when no handshake has been started.
        /// </summary>
        public override void CancelConnection()
        {
            if (m_connector != null)
            {
                m_connector.Cancel();
            }
        }

        /// <summary>
        /// Tells the site, from the local unit's address, that this side is leaving, then continues
        /// the base disconnect. Each byte cast keeps only the low 8 bits, so 300 would become 44.
        /// </summary>
        protected override void BeginRunDisconnect()
        {
            if (Connection != null)
            {
                Connection.SendPacket(new Packet(PacketType.NotReady,
                    new PacketAddress((byte)NetworkNumber, (byte)LocalUnit,
                    (byte)SourceNetwork, (byte)SourceNode)));
            }

            base.BeginRunDisconnect();
        }

        /// <summary>
        /// Linear search under the reader lock. Returns the first unit with that number, or null.
        /// </summary>
        public GscUnit GetUnit(int unitNumber)
        {
            GscUnit unit = null;
            using (Units.CreateReaderLock())
            {
                foreach (GscUnit u in Units)
                {
                    if (u.UnitNumber == unitNumber)
                    {
                        unit = u;
                        break;
                    }
                }
            }
            return unit;
        }

        /// <summary>
        /// Sums every unit's configuration size.
        /// </summary>
        public int GetTotalConfigurationSize()
        {
            int totalSize = 0;
            using (Units.CreateReaderLock())
            {
                foreach (GscUnit unit in Units)
                {
                    totalSize += unit.GetTotalConfigurationSize();
                }
            }
            return totalSize;
        }

        /// <summary>
        /// Sets the limit to twice the measured response time, clamped to 250–5000 ms. For example,
        /// 80 ms gives 160, raised to 250. 1200 ms gives 2400. 3000 ms gives 6000, capped at 5000.
        /// </summary>
        internal void InitializeAutoResponseTime(TimeSpan responseTime)
        {
            int maxResponseTime = (int)(responseTime.TotalMilliseconds * 2);
            if (maxResponseTime > MaxAutoSetResponseTime)
            {
                maxResponseTime = MaxAutoSetResponseTime;
            }
            if (maxResponseTime < MinAutoSetResponseTime)
            {
                maxResponseTime = MinAutoSetResponseTime;
            }

            MaxResponseTime = maxResponseTime;
        }

        /// <summary>
        /// Doubles the limit with a cap of 5000 and never lowers it. For example, 3000 becomes
        /// 6000, which is capped to 5000. At 5000 it stays the same.
        /// </summary>
        public void IncreaseMaxResponseTime()
        {
            int newResponseTime = MaxResponseTime * 2;
            if (newResponseTime > MaxAutoSetResponseTime)
            {
                newResponseTime = MaxAutoSetResponseTime;
            }

            if (newResponseTime > MaxResponseTime)
            {
                MaxResponseTime = newResponseTime;
            }
        }

        /// <summary>
        /// Moves toward twice the actual response time but drops at most 10% per call and never
        /// below 250 ms. For example, with a 1000 ms limit and 100 ms actual, the target of 200 is
        /// below the floor of 900, so the limit becomes 900. With 460 ms actual, it becomes 920.
        /// </summary>
        public void DecreaseMaxResponseTime(TimeSpan actualResponseTime)
        {
            int newResponseTime = (int)(actualResponseTime.TotalMilliseconds * 2);
            if (newResponseTime < MaxResponseTime)
            {
                int minResponseTime = (int)(MaxResponseTime * 0.9);
                if (newResponseTime > minResponseTime)
                {
                    minResponseTime = newResponseTime;
                }

                if (minResponseTime < MinAutoSetResponseTime)
                {
                    minResponseTime = MinAutoSetResponseTime;
                }

                if (minResponseTime < MaxResponseTime)
                {
                    MaxResponseTime = minResponseTime;
                }
            }
        }

        /// <summary>
        /// Queued on the thread pool, so the caller is not blocked while each new unit runs its own
        /// connection.
        /// </summary>
        internal void AddFoundUnits(IList<int> units)
        {
            ThreadPool.QueueUserWorkItem(new WaitCallback(RunAddFoundUnits), units);
        }

        /// <summary>
        /// Handles each number in turn. A number is skipped if the site is no longer connected or a
        /// unit with that number already exists. A new unit starts with alias 0.
        /// </summary>
        private void RunAddFoundUnits(object units)
        {
            IList<int> addedUnits = units as IList<int>;
            if (addedUnits != null)
            {
                foreach (int nodeAddress in addedUnits)
                {
                    if (SiteConnectionState == SiteConnectionState.Connected
                        && GetUnit(nodeAddress) == null)
                    {
                        AddedUnitProcessor processor = new AddedUnitProcessor(
                            new GscUnit(this, nodeAddress, new GscAlias(0)));
                        processor.RunConnection();
                    }
                }
            }
        }

        /// <summary>
        /// Takes the writer lock separately for each number. Breaking right after Remove keeps
        /// enumeration off the modified collection. Numbers with no matching unit are ignored.
        /// </summary>
        internal void RemoveLostUnits(IList<int> units)
        {
            foreach (int nodeAddress in units)
            {
                using (Units.CreateWriterLock())
                {
                    foreach (GscUnit unit in Units)
                    {
                        if (unit.UnitNumber == nodeAddress)
                        {
                            Units.Remove(unit);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing while disconnected. The checks run in this order: new number free, new
        /// number within 0–16, old number present. The unit is updated locally before SetNode is
        /// sent to its old address.
        /// </summary>
        public void ChangeUnitNumber(int oldNumber, int newNumber)
        {
            if (SiteConnectionState != SiteConnectionState.Connected)
            {
                return;
            }

            if (GetUnit(newNumber) != null)
            {
                throw new ArgumentException("Unit number already in use.", "newNumber");
            }

            if (newNumber < 0
                || newNumber > 16)
            {
                throw new ArgumentException("Unit number is out of range.", "newNumber");
            }

            GscUnit unit = GetUnit(oldNumber);
            if (unit != null)
            {
                unit.ChangeUnitNumber(newNumber);
                Connection.SendPacket(new SetNode(new PacketAddress(
                    NetworkNumber, oldNumber, SourceNetwork, SourceNode),
                    (byte)NetworkNumber, (byte)newNumber, unit.Alias));
            }
            else
            {
                throw new ArgumentException("Unit number not found",
                    "oldNumber");
            }
        }

        /// <summary>
        /// Displays the site by its network name.
        /// </summary>
        public override string ToString()
        {
            return NetworkName;
        }

        /// <summary>
        /// The element names written here match the ones the XML constructor reads, wrapped in a
        /// Site element. Units are written in collection order under the reader lock.
        /// </summary>
        public void Save(XmlWriter xml)
        {
            if (xml == null)
            {
                throw new ArgumentNullException("xml");
            }

            xml.WriteStartElement("Site");

            XmlProcessor.AddSetting(xml, "SiteName", NetworkName);

            XmlProcessor.AddSetting(xml, "KeepConnected", KeepConnected);
            XmlProcessor.AddSetting(xml, "ConnectToBackupAutomatically",
                ConnectToBackupAutomatically);
            XmlProcessor.AddSetting(xml, "SavePassword", SavePassword);
            
            XmlProcessor.AddSetting(xml, "RetryPrimaryInterval", RetryPrimaryInterval);

            XmlProcessor.AddSetting(xml, "TimeZoneName", TimeZoneName);
            XmlProcessor.AddSetting(xml, "LoggingMethod", (int)LoggingMethod);

            XmlProcessor.AddSetting(xml, "ClearCaptures", ClearCaptures);
            XmlProcessor.AddSetting(xml, "CustomView", CustomView);
            XmlProcessor.AddSetting(xml, "AuthCode", AuthCode);
            XmlProcessor.AddSetting(xml, "Hierarchy", Hierarchy);
            
            LoggableSiteXmlProcessor.AddSetting(xml, this);

            xml.WriteStartElement("PrimaryConnection");
            PrimaryConnection.Save(xml);
            xml.WriteEndElement();

            if (BackupConnection != null)
            {
                xml.WriteStartElement("BackupConnection");
                BackupConnection.Save(xml);
                xml.WriteEndElement();
            }

            xml.WriteStartElement("Units");
            using (Units.CreateReaderLock())
            {
                foreach (GscUnit unit in Units)
                {
                    unit.Save(xml);
                }
            }
            xml.WriteEndElement();

            xml.WriteEndElement();
        }

        /// <summary>
        /// Creates a site identifier bound to the given networks.
        /// </summary>
        public override ISiteIdentifier CreateSiteIdentifier(NetworkCollection networks)
        {
            return new GscSiteIdentifier(networks);
        }

        /// <summary>
        /// For an incoming call, the active settings combine the primary password with the modem's
        /// own name and initialization string. The connection is already up, so the state moves to
        /// Connecting and the same handshake as for an outgoing connection follows.
        /// </summary>
        public override void AcceptCall(IModem modem)
        {
            if (modem == null)
            {
                throw new ArgumentNullException("modem");
            }

            base.AcceptCall(modem);

            ActiveConnection = new ConnectionSettings(PrimaryConnection.Password,
                modem.Name, modem.InitializationString, "Remote caller");

            Connection = new ModemConnection(modem);
            Connection.State = ConnectionState.Connected;
            SiteConnectionState = SiteConnectionState.Connecting;

            StartConnection();
        }

        /// <summary>
        /// Raised synchronously, so listeners have set Authorized by the time AuthorizeSite reads
        /// it.
        /// </summary>
        private void OnAuthorizationRequired(AuthorizationRequiredEventArgs e)
        {
            if (AuthorizationRequired != null)
            {
                AuthorizationRequired(this, e);
            }
        }

        /// <summary>
        /// Always throws NotSupportedException. Authorization codes are only checked through
        /// AuthorizeSite.
        /// </summary>
        public void WriteAuthCode(string authCode)
        {
            throw new NotSupportedException("Not Supported");
        }

        /// <summary>
        /// Hands the serial number and the stored AuthCode to listeners and returns whatever
        /// Authorized value they leave in the event args.
        /// </summary>
        internal bool AuthorizeSite(string serialNumber)
        {
            AuthorizationRequiredEventArgs e =
                new AuthorizationRequiredEventArgs(serialNumber, AuthCode);
            OnAuthorizationRequired(e);
            return e.Authorized;
        }
    }
}
