/*
 * Keeps one ARC-16 dial-in site: its connection settings, its connection lifecycle and the units
 * that report through it. Connect or AcceptCall picks a connection and starts a Connector
 * handshake, and the Connector reports back through HandleConnectionResult. On success, packet and
 * disconnect handlers are attached, and incoming value and label packets are routed to a unit
 * chosen by the packet's source site letter. A one-second timer checks for silence on the
 * connection and removes units past their inactivity deadline. The Units collection is shared by
 * every method here and is read under its reader lock.
 */
using System;
using ValreVex.Core;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.Arc16.IO;
using ValreVex.RemoteControls.Arc16.Protocol;
using ValreVex.RemoteControls.ObjectModel;
using System.Xml;

namespace ValreVex.RemoteControls.Arc16
{
    public sealed class Arc16Site : DialinSiteBase<CommandPacketBase, Packet, ConnectionSettings>, ISupportsAuthCode, ISupportsSave, IDelayedLogging
    {
        /// <summary>
        /// Milliseconds without any received data before RunTimeout forces the connection down. For
        /// example, a last receive 12 s ago gives 12000 &gt; 10000 and the connection is dropped,
        /// while 4 s ago only prunes lost units.
        /// </summary>
        public const int InactivityTimeout = 10000;
        private System.Collections.Generic.Dictionary<SiteLetter, Arc16Unit> m_arc16Units = new System.Collections.Generic.Dictionary<SiteLetter, Arc16Unit>();

        private Connector m_connector;
        private SimpleTimer m_timeoutTimer;
        private string m_networkName;

        public new IArc16Connection Connection
        {
            get { return (IArc16Connection)base.Connection; }
            set { base.Connection = value; }
        }

        public bool SavePassword { get; set; }

        public SiteLetter LocalSiteLetter { get; set; }

        public INetwork MyNetwork { get; set; }

        public string SerialNumber { get; set; }

        /// <summary>
        /// Delegates to the owning network when one is attached, so the name set here and the
        /// network's name stay the same value; otherwise it uses the local field.
        /// </summary>
        public override string NetworkName
        {
            get
            {
                if (MyNetwork != null)
                {
                    return MyNetwork.NetworkName;
                }
                return m_networkName;
            }
            set
            {
                if (MyNetwork != null)
                {
                    MyNetwork.NetworkName = value;
                }
                else
                {
                    m_networkName = value;
                }
            }
        }

        /// <summary>
        /// Every other constructor chains down to this one, so each site gets its own RunTimeout
        /// timer, created with two one-second spans.
        /// </summary>
        public Arc16Site(string networkName)
        {
            m_networkName = networkName;
            m_timeoutTimer = new SimpleTimer(
                new SimpleTimerCallback(this.RunTimeout),
                TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// Chains through the parameterless constructor, so m_networkName starts as the default
        /// name, but NetworkName then reads from myNetwork.
        /// </summary>
        public Arc16Site(INetwork myNetwork)
            : this()
        {
            MyNetwork = myNetwork;
        }

        public Arc16Site()
            : this("ARC-16 Network")
        {
        }

        /// <summary>
        /// Rebuilds a site from its saved XML. Missing settings fall back to the defaults given
        /// here, for example RetryPrimaryInterval 0 and ConnectToBackupAutomatically true.
        /// </summary>
        public Arc16Site(INetwork myNetwork, XmlNode parentNode)
            : this(myNetwork)
        {
            if (parentNode == null)
            {
                throw new ArgumentNullException("parentNode");
            }

            // KeepConnected, ConnectToBackupAutomatically and RetryPrimaryInterval are not
            // declared in this class, so these assignments set values held by the base site.
            KeepConnected = XmlProcessor.ReadValue(parentNode, "KeepConnected", false);
            ConnectToBackupAutomatically = XmlProcessor.ReadValue(parentNode, "ConnectToBackupAutomatically", true);
            RetryPrimaryInterval = XmlProcessor.ReadValue(parentNode, "RetryPrimaryInterval", 0);
            LocalSiteLetter = (SiteLetter)XmlProcessor.ReadValue(parentNode, "LocalSiteLetter", 0);
            SavePassword = XmlProcessor.ReadValue(parentNode, "SavePassword", false);
            SerialNumber = XmlProcessor.ReadValue(parentNode, "SerialNumber", "");
            AuthCode = XmlProcessor.ReadValue(parentNode, "AuthCode", "");

            XmlNode primaryConnectionNode = parentNode.SelectSingleNode("PrimaryConnection");
            XmlNode backupConnectionNode = parentNode.SelectSingleNode("BackupConnection");

            PrimaryConnection = new ConnectionSettings(primaryConnectionNode);

            // A backup connection is optional; without its node BackupConnection is left as it
            // was.
            if (backupConnectionNode != null)
            {
                BackupConnection = new ConnectionSettings(backupConnectionNode);
            }

            // Stored passwords are read only when SavePassword was saved as true; otherwise the
            // passwords stay as the ConnectionSettings constructor left them.
            if (SavePassword)
            {
                PrimaryConnection.EncryptedPassword = XmlProcessor.ReadValue(primaryConnectionNode, "Password", "");

                if (backupConnectionNode != null)
                {
                    BackupConnection.EncryptedPassword = XmlProcessor.ReadValue(backupConnectionNode, "Password", "");
                }
            }

            // Expects a Sites child element; each of its child nodes becomes one Arc16Unit
            // attached to this site.
            foreach (XmlNode unitNode in parentNode.SelectSingleNode("Sites").ChildNodes)
            {
                Units.Add(new Arc16Unit(this, unitNode));
            }
        }

        /// <summary>
        /// Does nothing if no connection attempt has been started yet.
        /// </summary>
        public override void CancelConnection()
        {
            if (m_connector != null)
            {
                m_connector.Cancel();
            }
        }

        /// <summary>
        /// base.Connect runs first, and StartConnection then builds its Connector from
        /// ActiveConnection.Password.
        /// </summary>
        public override void Connect(ConnectionSettings settings)
        {
            base.Connect(settings);
            StartConnection();
        }

        /// <summary>
        /// Creates the transport that matches the active settings' connection type. A type not
        /// listed here leaves Connection unchanged.
        /// </summary>
        protected override void InitializeConnection()
        {
            switch (ActiveConnection.ConnectionType)
            {
                case ConnectionMethod.Modem:
                    Connection = new ModemConnection(
                        ActiveConnection.ModemName,
                        ActiveConnection.InitializationString,
                        ActiveConnection.PhoneNumber);
                    break;
                case ConnectionMethod.RawTcp:
                    Connection = new TcpConnection(
                        ActiveConnection.HostName,
                        ActiveConnection.Port);
                    break;
                case ConnectionMethod.Serial:
                    Connection = new SerialConnection(
                        ActiveConnection.Comport);
                    break;
                case ConnectionMethod.WebInterface:
                    Connection = new WebInterfaceConnection(
                        ActiveConnection.HostName,
                        ActiveConnection.Port);
                    break;
            }
        }

        #region Connection

        /// <summary>
        /// Serial-port connection.
        /// </summary>
        public void Connect(string password, string comport)
        {
            Connect(new ConnectionSettings(password, comport));
        }

        /// <summary>
        /// Dial-out modem connection.
        /// </summary>
        public void Connect(string password, string modemName, string initializationString, string phoneNumber)
        {
            Connect(new ConnectionSettings(password, modemName, initializationString, phoneNumber));
        }

        /// <summary>
        /// TCP connection to a host and port.
        /// </summary>
        public void Connect(string password, string hostName, int port)
        {
            Connect(new ConnectionSettings(password, hostName, port));
        }

        /// <summary>
        /// Each call replaces m_connector, so CancelConnection only reaches the most recent
        /// attempt.
        /// </summary>
        private void StartConnection()
        {
            m_connector = new Connector(this, ActiveConnection.Password);
            m_connector.BeginConnection();
        }

        #endregion

        #region Event Handlers

        #region Connection

        /// <summary>
        /// Callback from the Connector when the handshake ends. The state is set before the event
        /// is raised, so listeners see the new state.
        /// </summary>
        internal void HandleConnectionResult(SiteConnectionResult result, string message)
        {
            DisconnectionMessage = "";
            switch (result)
            {
                case ObjectModel.SiteConnectionResult.Canceled:
                    DisconnectionCause = DisconnectCause.UserRequest;
                    SiteConnectionState = SiteConnectionState.NotConnected;
                    break;
                case ObjectModel.SiteConnectionResult.Failed:
                    DisconnectionCause = DisconnectCause.ConnectionFailure;
                    SiteConnectionState = SiteConnectionState.NotConnected;
                    break;
                // The handlers attached here are removed again in Connection_Disconnected. This
                // pairing keeps one subscription per successful connection, so packets are not
                // handled twice after a reconnect.
                case ObjectModel.SiteConnectionResult.Success:
                    ConnectionTime = DateTime.Now;
                    Connection.Disconnected += new EventHandler<DisconnectedEventArgs>(this.Connection_Disconnected);
                    Connection.PacketReceived += new EventHandler<PacketEventArgs<Packet>>(this.Connection_PacketReceived);
                    SiteConnectionState = SiteConnectionState.Connected;
                    break;
            }
            OnSiteConnectionResult(new SiteConnectionResultEventArgs(result, message));
        }

        /// <summary>
        /// Overload for messages that have no progress value; it reports 0.0.
        /// </summary>
        internal void HandleConnectionProgress(string message)
        {
            HandleConnectionProgress(message, 0.0);
        }

        internal void HandleConnectionProgress(string message, double progress)
        {
            OnSiteConnectionProgress(new SiteConnectionProgressEventArgs(message, progress));
        }

        #endregion

        #region Units

        /// <summary>
        /// The first packet from an unknown site letter creates its unit. Cached data is read into
        /// the new unit before it is added to Units, so listeners of Units see a filled unit.
        /// </summary>
        private Arc16Unit GetOrCreateUnit(SiteLetter siteLetter)
        {
            Arc16Unit unit = GetUnit(siteLetter);
            if (unit == null)
            {
                unit = new Arc16Unit(this, siteLetter);
                Arc16CacheManager.Read(unit);
                Units.Add(unit);
            }

            return unit;
        }

        internal void HandleValuePacket(ValuePacket packet)
        {
            Arc16Unit unit = GetOrCreateUnit(packet.SourceSite);

            unit.HandleValuePacket(packet);
        }

        internal void HandleLabelPacket(LabelPacket packet)
        {
            Arc16Unit unit = GetOrCreateUnit(packet.SourceSite);

            unit.HandleLabelPacket(packet);
        }

        /// <summary>
        /// Scans the whole collection without stopping early, so if two units share a letter the
        /// last one wins. Returns null when no unit has that letter.
        /// </summary>
        public Arc16Unit GetUnit(SiteLetter siteLetter)
        {
            Arc16Unit unit = null;

            using(Units.CreateReaderLock())
            {
                foreach (Arc16Unit unitToTest in Units)
                {
                    if (unitToTest.SiteLetter == siteLetter)
                    {
                        unit = unitToTest;
                    }
                }
            }

            return unit;
        }

        public void ResetValueReceived(bool treatAsFirstUpdate)
        {
            using (Units.CreateReaderLock())
            {
                foreach (Arc16Unit unit in Units)
                {
                    unit.ResetValueReceived(treatAsFirstUpdate);
                }
            }
        }

        public void InitializeChannelReceivedData()
        {
            using (Units.CreateReaderLock())
            {
                foreach (Arc16Unit unit in Units)
                {
                    unit.InitializeChannelReceivedData();
                }
            }
        }

        /// <summary>
        /// Counts received values across all units. A unit that has every channel value counts as a
        /// full 32, and any other unit counts its received values. For example, if
        /// Arc16ChannelCount * 2 is 32, two units (one complete and one with 10 values) give 42 of
        /// 64, about 0.66. With no units, total is 0, so progress is NaN and the method returns
        /// true.
        /// </summary>
        public bool AllValuesReceived(out double progress)
        {
            bool allValuesReceived = false;
            using (Units.CreateReaderLock())
            {
                int count = 0;
                int total = Units.Count * Arc16Unit.Arc16ChannelCount * 2;
                foreach (Arc16Unit unit in Units)
                {
                    count += unit.AllChannelValuesReceived() ? 32 : unit.CountReceivedValues();
                }
                progress = (double)count / (double)total;
                allValuesReceived = count == total;
            }

            return allValuesReceived;
        }

        /// <summary>
        /// Units are gathered under the reader lock and removed only after the lock is released and
        /// the loop has ended. This is needed because Remove changes the collection being iterated.
        /// </summary>
        public void RemoveLostUnits()
        {
            var unitsToRemove = new System.Collections.Generic.List<Arc16Unit>();
            using (Units.CreateReaderLock())
            {
                foreach (Arc16Unit unit in Units)
                {
                    if (DateTime.Now > unit.InactivityDeadline)
                    {
                        unitsToRemove.Add(unit);
                    }
                }
            }

            foreach (Arc16Unit unit in unitsToRemove)
            {
                Units.Remove(unit);
            }
        }

        #endregion

        /// <summary>
        /// The timer is disposed only on an explicit Dispose, not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // need to dispose managed resources
                m_timeoutTimer.Dispose();
            }

            // now, call the base class implementation
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs only while connected. A silent connection is forced down rather than pruned, and
        /// unit pruning happens only while data is still arriving.
        /// </summary>
        private void RunTimeout()
        {
            if (Connection != null && SiteConnectionState == SiteConnectionState.Connected)
            {
                if ((DateTime.Now - Connection.LastReceive).TotalMilliseconds > InactivityTimeout)
                {
                    Connection.ForceLostConnection("Site unresponsive");
                }
                else
                {
                    RemoveLostUnits();
                }
            }
        }

        public override string ToString()
        {
            return NetworkName;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Dispatches by PacketType and casts to the matching packet class. Other packet types are
        /// ignored.
        /// </summary>
        private void Connection_PacketReceived(object sender, PacketEventArgs<Packet> e)
        {
            switch (e.Packet.PacketType)
            {
                case PacketType.Value:
                    HandleValuePacket((ValuePacket)e.Packet);
                    break;
                case PacketType.Label:
                    HandleLabelPacket((LabelPacket)e.Packet);
                    break;
            }
        }

        #region Connection

        /// <summary>
        /// Removing with a new delegate works because delegates compare equal when they have the
        /// same target and method. Cause and message are stored before the state changes, so
        /// state-change listeners can read them.
        /// </summary>
        private void Connection_Disconnected(object sender, DisconnectedEventArgs e)
        {
            Connection.Disconnected -= new EventHandler<DisconnectedEventArgs>(this.Connection_Disconnected);
            Connection.PacketReceived -= new EventHandler<PacketEventArgs<Packet>>(this.Connection_PacketReceived);
            DisconnectionCause = e.Cause;
            DisconnectionMessage = e.Message;

            SiteConnectionState = SiteConnectionState.NotConnected;
        }

        #endregion

        #endregion

        #region Authorization

        public string AuthCode { get; set; }

        public event EventHandler<AuthorizationRequiredEventArgs> AuthorizationRequired;

        private void OnAuthorizationRequired(AuthorizationRequiredEventArgs e)
        {
            if (AuthorizationRequired != null)
            {
                AuthorizationRequired(this, e);
            }
        }

        /// <summary>
        /// Asks subscribers to approve the serial number against the stored AuthCode. If no handler
        /// is attached, the result is whatever Authorized the event args start with.
        /// </summary>
        internal bool AuthorizeSite(string serialNumber)
        {
            var authEventArgs = new AuthorizationRequiredEventArgs(serialNumber, AuthCode);

            OnAuthorizationRequired(authEventArgs);

            return authEventArgs.Authorized;
        }

        /// <summary>
        /// Always throws; this site cannot write an auth code.
        /// </summary>
        public void WriteAuthCode(string authCode)
        {
            throw new NotSupportedException("Not Supported");
        }


        #endregion

        #region XML support

        /// <summary>
        /// Writes each unit's XML and refreshes that unit's cache entry in the same pass.
        /// </summary>
        public void Save(XmlWriter xml)
        {
            using (Units.CreateReaderLock())
            {
                foreach (Arc16Unit unit in Units)
                {
                    unit.Save(xml);
                    Arc16CacheManager.Update(unit);
                }
            }
        }

        #endregion

        public override ISiteIdentifier CreateSiteIdentifier(NetworkCollection networks)
        {
            return new Arc16SiteIdentifier(networks);
        }

        #region Modem

        /// <summary>
        /// Handles an incoming call on an already-answered modem. The settings reuse the primary
        /// password with "Remote caller" as the number. The connection is marked Connected without
        /// dialing, and then the same Connector handshake as an outgoing call runs.
        /// </summary>
        public override void AcceptCall(IModem modem)
        {
            if (modem == null)
            {
                throw new ArgumentNullException("modem");
            }
            base.AcceptCall(modem);

            ActiveConnection = new ConnectionSettings(
                PrimaryConnection.Password,
                modem.Name, modem.InitializationString, "Remote caller");

            Connection = new ModemConnection(modem);

            Connection.State = ConnectionState.Connected;

            SiteConnectionState = SiteConnectionState.Connecting;

            StartConnection();
        }

        #endregion

        private DateTime m_delayedLogStartTime;
        private const int MaxLogDelayTime = 180; //sec

        /// <summary>
        /// Logging may proceed when 180 s have passed since PrepareToLog or when every unit has all
        /// its channels. For example, at 200 s it returns true without checking units. Before any
        /// PrepareToLog the start time is DateTime.MinValue, so this is timed out at once. With no
        /// units it is also true.
        /// </summary>
        public bool ReadyToLog()
        {
            bool timedOut = (DateTime.Now - m_delayedLogStartTime).TotalSeconds >= MaxLogDelayTime;
            bool allChannelsReceived = false;

            if (!timedOut)
            {
                using (Units.CreateReaderLock())
                {
                    allChannelsReceived = true;
                    foreach (Arc16Unit unit in Units)
                    {
                        if (!unit.AllChannelsReceived())
                        {
                            allChannelsReceived = false;
                            break;
                        }
                    }
                }
            }

            return timedOut || allChannelsReceived;
        }

        /// <summary>
        /// Starts the delay window and zeroes every input channel's ValueReceivedCount, which each
        /// value packet then increments again.
        /// </summary>
        public void PrepareToLog()
        {
            m_delayedLogStartTime = DateTime.Now;
            using (Units.CreateReaderLock())
            {
                foreach (Arc16Unit unit in Units)
                {
                    foreach (IArc16InputChannel inputChannel in unit.GetInputChannels())
                    {
                        inputChannel.ValueReceivedCount = 0;
                    }
                }
            }
        }
    }
}
