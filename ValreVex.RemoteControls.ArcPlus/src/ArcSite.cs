/*
 * Models a remote monitoring site as a set of units: one main unit, looked up by the Plus letter,
 * plus secondary units reached by letter or alias under the Units reader lock. Each Connect
 * variant calls base.Connect and then RunConnect, which subscribes to the current Connection and
 * starts a Connector in a chosen ConnectionMode. The Connector reports back through
 * HandleConnectionResult and HandleConnectionProgress, which set SiteConnectionState and raise the
 * site's events. Incoming packets are dispatched in Connection_PacketReceived, where security
 * tokens are updated, data becomes UnitDataUpdate events and subscriptions are renewed. Separate
 * paths send one-off UDP commands when only the site list is known and set authorization and
 * rescue codes by synchronous requests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;
using ValreVex.Core;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ArcPlus.IO;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;
using ValreVex.RemoteControls.ObjectModel;
using StackExchange.Redis;
using ApplicationLog = ValreVex.Core.ApplicationEvents.ApplicationLog;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// Facade for detailed modeling, communications and User Interface duties of ARC Plus remote monitoring sites
    /// </summary>
	public sealed class ArcSite : DialinSiteBase<Packet, Packet, ConnectionSettings>, ISupportsAuthCode, ISupportsTimeSync, IArcadiaSite
    {

        /// <summary>
        /// Initial value to be used for ModemPollingTimeout.
        /// </summary>
        private static readonly TimeSpan DefaultModemPollingTimeout = TimeSpan.FromSeconds(1);


		/// <summary>
		/// Shared by every instance and built once, with a fixed flag and the version 2.1.0.0.
		/// </summary>
		public static readonly GlobalSiteBehavior Behavior = new GlobalSiteBehavior(true, new Version("2.1.0.0"));
        public static readonly Version Version3 = new Version(3, 0, 0, 0);

        /// <summary>
        /// Holds the last text passed through OnSiteConnectionProgress, already prefixed with host
        /// and port. The progress-only overload of HandleConnectionProgress reuses it, so
        /// percentage updates keep the most recent message.
        /// </summary>
        private string m_currentConnectionProgressMessage;
        /// <summary>
        /// Connector for the current attempt. It is null until the first RunConnect, replaced by
        /// each later one, and cancelled by CancelConnection and Dispose.
        /// </summary>
        Connector m_connector;
        /// <summary>
        /// Casts the base connection on every read, so a base connection of any other type throws
        /// InvalidCastException here.
        /// </summary>
        public IArcConnection Connection
        {
            get => (IArcConnection)base.Connection;
            set => base.Connection = value;
        }

        /// <summary>
        /// Used only while MyNetwork is null. Once a network is attached, NetworkName reads and
        /// writes go to the network and this value is hidden.
        /// </summary>
        private string m_networkName = "";
        /// <summary>
        /// Reads and writes always target the same store: the attached network if there is one,
        /// otherwise m_networkName.
        /// </summary>
        public override string NetworkName
        {
            get
            {
                if (MyNetwork != null)
                {
                    return MyNetwork.NetworkName;
                }
                else
                {
                    return m_networkName;
                }
            }
            set
            {
                if (MyNetwork == null)
                {
                    m_networkName = value;
                }
                else
                {
                    MyNetwork.NetworkName = value;
                }
            }
        }

        /// <summary>
        /// Set to DefaultModemPollingTimeout (one second) by the constructor.
        /// </summary>
        public TimeSpan ModemPollingTimeout { get; set; }

        /// <summary>
        /// Looked up on each access through GetUnit, so it reflects the current Units. It returns
        /// null when no unit carries the Plus letter, and many members below dereference it without
        /// a check, so they need that unit to be present.
        /// </summary>
        public ArcPlusUnit ArcPlus
        {
            get
            {
                return (ArcPlusUnit)GetUnit(ArcUnitNumber.Plus);
            }
        }

        /// <summary>
        /// Each of these four properties searches Units by its letter on every access and returns
        /// null when that unit is absent.
        /// </summary>
        public Arc16Unit Arc16A
        {
            get
            {
                return (Arc16Unit)GetUnit(ArcUnitNumber.A);
            }
        }

        public Arc16Unit Arc16B
        {
            get
            {
                return (Arc16Unit)GetUnit(ArcUnitNumber.B);
            }
        }

        public Arc16Unit Arc16C
        {
            get
            {
                return (Arc16Unit)GetUnit(ArcUnitNumber.C);
            }
        }

        public Arc16Unit Arc16D
        {
            get
            {
                return (Arc16Unit)GetUnit(ArcUnitNumber.D);
            }
        }

        /// <summary>
        /// Raised once for each PidValue in data-bearing messages, tagged with the unit number of
        /// the packet that carried it.
        /// </summary>
        public event EventHandler<DataUpdateEventArgs> UnitDataUpdate;
        /// <summary>
        /// Raised by HandleSiteListReceived with the main unit's alias and its site list.
        /// </summary>
        public event EventHandler<SiteListReceivedEventArgs> SiteListReceived;
        public event EventHandler FullConfigurationDownloadRequired;
        public event EventHandler Arc16LinkStatusChanged;
        public event EventHandler<MissingPidsEventArgs> MissingPidsDetected;
        /// <summary>
        /// When set, NetworkName reads and writes pass through to this network instead of the local
        /// field.
        /// </summary>
        public INetwork MyNetwork { get; set; }
        /// <summary>
        /// Raised after a successful connection. Exceptions thrown while building the arguments or
        /// inside handlers are swallowed by HandleConnectionResult.
        /// </summary>
        public event EventHandler<RegisterArcadiaAuthCodeEventArgs> RegisterArcadiaAuthCode;
        /// <summary>
        /// Starts at DateTime.MinValue in the constructor, meaning no sync has been recorded.
        /// </summary>
        public DateTime LastTimeSync
        {
            get; set;
        }

        /// <summary>
        /// Created by the constructor with this site as its owner. Its ConfigurationChanged and
        /// ConfigurationChanging events are re-raised as the site's own, and Dispose disposes it.
        /// </summary>
        public ConfigurationSynchronizer ConfigurationSynchronizer { get; set; }
        /// <summary>
        /// Cleared whenever HandleConnectionResult receives Success.
        /// </summary>
        public bool ForceFullDownloadOnNext { get; set; }

        #region Constructors

        /// <summary>
        /// Every constructor ends up here. It sets the default polling timeout and the no-sync
        /// marker, then creates the synchronizer and forwards its two events.
        /// </summary>
        public ArcSite(string networkName)
        {
            m_networkName = networkName;
            ModemPollingTimeout = ArcSite.DefaultModemPollingTimeout;
            LastTimeSync = DateTime.MinValue;
            ConfigurationSynchronizer = new ConfigurationSynchronizer(this);
            ConfigurationSynchronizer.ConfigurationChanged += ConfigurationSynchronizer_ConfigurationChanged;
            ConfigurationSynchronizer.ConfigurationChanging += ConfigurationSynchronizer_ConfigurationChanging;
        }

        /// <summary>
        /// A null network gives an empty name. MyNetwork is assigned only after the chained
        /// constructor has run, so until then NetworkName reads the local field.
        /// </summary>
        public ArcSite(INetwork myNetwork)
            : this(myNetwork?.NetworkName ?? "")
        {
            MyNetwork = myNetwork;
        }

        /// <summary>
        /// Gives an empty network name and no attached network.
        /// </summary>
        public ArcSite()
            : this("")
        {
        }

        #endregion

        /// <summary>
        /// Units without the Plus letter are gathered under the reader lock and removed only after
        /// the lock is released, so Units is not changed while it is being enumerated. The main
        /// unit is always kept.
        /// </summary>
        public void RemoveAllArc16s()
        {
            var delList = new List<ArcUnit>();
            using (Units.CreateReaderLock())
            {
                foreach (var u in Units)
                {
                    if (((ArcUnit)u).SiteLetter != ArcUnitNumber.Plus)
                    {
                        delList.Add((ArcUnit)u);
                    }
                }
            }
            foreach (var ul in delList)
            {
                Units.Remove(ul);
            }
        }

        /// <summary>
        /// Each unit writes its own cache while the reader lock is held, so the set of units cannot
        /// change partway through.
        /// </summary>
        internal void WriteToCache()
        {
            using (Units.CreateReaderLock())
            {
                foreach (var u in Units)
                {
                    ((ArcUnit)u).WriteToCache();
                }
            }
        }

        /// <summary>
        /// Collects the list numbers in use from the main unit's email lists and dialout lists,
        /// then passes both sets to every unit so each can drop its assignments against them.
        /// </summary>
        public void CleanupNotificationAssignments()
        {
            var emailNumbers = AlarmNotificationList.GetUsedNumbers(ArcPlus.EmailSettings.EmailLists);
            var dialoutNumbers =
                AlarmNotificationList.GetUsedNumbers(ArcPlus.EsiSettings.DialoutLists);

            foreach (var u in Units)
            {
                ((ArcUnit)u).CleanupNotificationAssignments(emailNumbers, dialoutNumbers);
            }
        }

        /// <summary>
        /// Returns true only when the file holds a SiteList for this network that differs from the
        /// current site. A null or empty name, a missing file, no matching Network element, no
        /// SiteList child, or any load or parse error all give false; errors are also logged.
        /// </summary>
        public bool SiteListHasChanged(string fileName)
        {
            bool retVal;
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            if (!File.Exists(fileName))
            {
                return false;
            }

            try
            {
                var xml = new XmlDocument();
                xml.Load(fileName);
                // For NetworkName "North" the query is descendant::Network[@NetworkName='North'],
                // which takes the first match anywhere below the root element.
                var networkElement = xml.DocumentElement.SelectSingleNode(string.Format("descendant::Network[@NetworkName='{0}']", NetworkName)) as XmlElement;
                if (networkElement == null)
                {
                    return false;
                }

                var listElement = networkElement.SelectSingleNode("SiteList") as XmlElement;
                if (listElement == null)
                {
                    return false;
                }

                var savedList = new SiteListItemSerializerCollection(listElement);
                // IsEqualTo compares the saved list with this site, so the negation makes true
                // mean "changed".
                retVal = !savedList.IsEqualTo(this);
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteEntry(ex);
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Refreshes the unit's channel data, polls its uninitialized data, then blocks until no
        /// unit has pending data. It checks every 50 ms and throws TimeoutException once the
        /// connection's receive timeout expires.
        /// </summary>
        public void RevertChannelData(ArcUnit unit)
        {
            if (unit == null)
            {
                throw new ArgumentNullException(nameof(unit));
            }

            unit.RefreshChannelData();
            // Resetting LastReceive makes the receive timeout count from the start of this poll
            // instead of from earlier traffic.
            Connection.LastReceive = DateTime.Now;
            unit.ArcData.PollUninitialized(Connection, unit.SiteLetter);
            Connection.FlushQueue();
            // IsArcDataPending checks all units, so the wait also covers other units that are
            // still uninitialized, not only the one passed in.
            while (IsArcDataPending())
            {
                if (Connection.ReceiveTimeoutExpired())
                {
                    throw new TimeoutException();
                }

                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Passes the level as an int to the SecurityLevelRead handlers. allowConnections takes
        /// whatever AllowConnection holds after all handlers have run.
        /// </summary>
        internal void HandleSecurityLevelRead(ArcPermission level, out bool allowConnections)
        {
            var e = new SecurityLevelReadEventArgs((int)level);
            OnSecurityLevelRead(e);
            allowConnections = e.AllowConnection;
        }

        /// <summary>
        /// Returns true as soon as any unit's ArcData is uninitialized, and false when every unit
        /// is initialized or Units is empty.
        /// </summary>
        internal bool IsArcDataPending()
        {
            using (Units.CreateReaderLock())
            {
                foreach (var u in Units)
                {
                    if (((ArcUnit)u).ArcData.Uninitialized)
                    { return true; }
                }
            }

            return false;
        }

        public override SiteConnectionState SiteConnectionState
        {
            get { return base.SiteConnectionState; }
            set
            {
                base.SiteConnectionState = value;
            }
        }

        /// <summary>
        /// Writes five fields to the hash at key, one HashSetAsync call each. The returned tasks
        /// are not awaited, so the method returns before the server has applied the writes.
        /// </summary>
        private static void UpdateRedisNumberOfChannels(IDatabase db, string key)
        {
            HashEntry entry = new HashEntry("METER", 256);
            db.HashSetAsync(key, new[] { entry });
            HashEntry entry2 = new HashEntry("STATUS", 256);
            db.HashSetAsync(key, new[] { entry2 });
            HashEntry entry3 = new HashEntry("COMMAND", 256);
            db.HashSetAsync(key, new[] { entry3 });
            HashEntry entry4 = new HashEntry("MACROS", 256);
            db.HashSetAsync(key, new[] { entry4 });
            HashEntry entry5 = new HashEntry("TIMER", 64);
            db.HashSetAsync(key, new[] { entry5 });
        }

        /// <summary>
        /// Called by the connector with the outcome. It updates the state, handlers and
        /// disconnection details for that outcome, then raises the result event.
        /// </summary>
        internal void HandleConnectionResult(SiteConnectionResult result, string message)
        {
            switch (result)
            {
                // Records the connect time, marks the site Connected and clears the
                // forced-download flag before registering the authorization codes.
                case ObjectModel.SiteConnectionResult.Success:
                    {
                        ConnectionTime = DateTime.Now;
                        SiteConnectionState = SiteConnectionState.Connected;
                        ForceFullDownloadOnNext = false;

                        try
                        {
                            // An empty catch follows, so a failure here never stops the result
                            // event below.
                            OnRegisterArcadiaAuthCode(new RegisterArcadiaAuthCodeEventArgs(ArcPlus.SerialNumber, ArcPlus.Alias.ToString() ?? "", ArcPlus.ArcadiaAuthorizationCode, ArcPlus.NocAuthorizationCode));
                        }
                        catch (Exception)
                        {
                        }
                    }
                    break;

                // A site-list connection ends on purpose once the list is in. The handlers are
                // detached, the connection is marked Closed rather than disconnected, and the
                // cause is recorded as user-requested.
                case ObjectModel.SiteConnectionResult.ConnectionForSiteList:
                    SiteConnectionState = SiteConnectionState.ListDownloaded;
                    Connection.PacketReceived -= Connection_PacketReceived;
                    Connection.Disconnected -= Connection_Disconnected;
                    Connection.State = ConnectionState.Closed;
                    DisconnectionCause = DisconnectCause.UserRequested;
                    break;

                // Every other result detaches the handlers and marks the site not connected.
                // Canceled is treated as user-requested with no message; anything else records
                // ConnectionFailed along with the message.
                default:
                    SiteConnectionState = SiteConnectionState.NotConnected;
                    Connection.PacketReceived -= Connection_PacketReceived;
                    Connection.Disconnected -= Connection_Disconnected;
                    if (result == ObjectModel.SiteConnectionResult.Canceled)
                    {
                        DisconnectionCause = DisconnectCause.UserRequested;
                    }
                    else
                    {
                        DisconnectionCause = DisconnectCause.ConnectionFailed;
                        DisconnectionMessage = message;
                    }

                    break;
            }
	        
            // Raised on every path after the state has been updated, so handlers already see the
            // new state.
            OnSiteConnectionResult(new SiteConnectionResultEventArgs(result, message));
        }

        /// <summary>
        /// Prefixes host and port. For host "site1", port 4000 and message "Logging in", listeners
        /// receive "site1:4000: Logging in".
        /// </summary>
        internal void HandleConnectionProgress(string message)
        {
            message = ActiveConnection.HostName + ":" + ActiveConnection.Port + ": " + message;
            OnSiteConnectionProgress(new SiteConnectionProgressEventArgs(message));
        }

        /// <summary>
        /// Reuses the stored message, which is already prefixed because the prefixed text went
        /// through OnSiteConnectionProgress.
        /// </summary>
        internal void HandleConnectionProgress(double progress)
        {
            OnSiteConnectionProgress(new SiteConnectionProgressEventArgs(m_currentConnectionProgressMessage, progress));
        }

        internal void HandleConnectionProgress(string message, double progress)
        {
            message = ActiveConnection.HostName + ":" + ActiveConnection.Port + ": " + message;
            OnSiteConnectionProgress(new SiteConnectionProgressEventArgs(message, progress));
        }

        /// <summary>
        /// Forwards the connector's request to subscribers of FullConfigurationDownloadRequired.
        /// </summary>
        internal void HandleFullConfigurationDownloadRequired()
        {
            OnFullConfigurationDownloadRequired(EventArgs.Empty);
        }

        /// <summary>
        /// Reads the alias and site list from the main unit at the moment of the call.
        /// </summary>
        internal void HandleSiteListReceived()
        {
            OnSiteListReceived(new SiteListReceivedEventArgs(ArcPlus.Alias, ArcPlus.SiteList));
        }

        /// <summary>
        /// Delegates to the main unit's time settings.
        /// </summary>
        public void SynchronizeTime()
        {
            ArcPlus.TimeSettings.SetTime();
        }

        /// <summary>
        /// The code must be stored first so that WriteDirty sends the new value of the SiteAuthCode
        /// parameter to the main unit's letter.
        /// </summary>
        public void WriteAuthCode(string authCode)
        {
            ArcPlus.AutoPilotAuthorizationCode = authCode;
            ArcPlus.ArcData.WriteDirty(Connection, PidParameter.SiteAuthCode, ArcPlus.SiteLetter);
        }

        /// <summary>
        /// Does nothing when no connection attempt has started.
        /// </summary>
        public override void CancelConnection()
        {
            if (m_connector != null)
            {
                m_connector.Cancel();
            }
        }

        /// <summary>
        /// Uses Full mode through the parameterless RunConnect.
        /// </summary>
        public override void Connect(ConnectionSettings settings)
        {
            base.Connect(settings);
            RunConnect();
        }

        /// <overloads>Connects to the ARC Plus using the specified settings, user name, password.</overloads>
        /// <summary>Connects to the ARC Plus using the specified settings, user name, password.</summary>
        /// <param name="settings">A <see cref="ConnectionSettings">ConnectionSettings</see> object that identifies how to connect to the ARC Plus.</param>
        /// <param name="userName">The account name that identifies this user to the ARC Plus</param>
        /// <param name="password">The unencrypted password that authenticates this user to the ARC Plus</param>
        public void Connect(ConnectionSettings settings, string userName, string password, ConnectionCause cause)
        {
            // Unlike the other overloads, this one calls only base.Connect and does not start a
            // connector itself.
            ActiveConnection = settings;
            ActiveConnection.UserName = userName;
            ActiveConnection.Password = password;
            base.Connect(ActiveConnection, cause);
        }

        /// <summary>Connects to the ARC Plus using the specified Host Name, Port number, user name, and password.</summary>
        /// <param name="hostName">The TCP host name or IP address to connect to</param>
        /// <param name="port">The TCP port to us for communications</param>
        /// <param name="userName">The account name that identifies this user to the ARC Plus</param>
        /// <param name="password">The unencrypted password that authenticates this user to the ARC Plus</param>
        public void Connect(string hostName, int port, string userName, string password)
        {
            // Marks the connection as user-initiated before delegating to the Full-mode Connect.
            ConnectionCause = ConnectionCause.User;
            Connect(new ConnectionSettings(userName, password, hostName, port));
        }

        /// <summary>Connects to the ARC Plus using the specified Modem Name, initialization string, phone number, dialing pause, user name, and password.</summary>
        /// <param name="modemName">The name of the modem as it is enumerated by <see cref="System.IO.Ports.SerialPort.GetPortNames()">SerialPort.PortNames</see></param>
        /// <param name="initString">The AT command string that will initialize the specified modem before dialing. The default for many modems is AT.</param>
        /// <param name="phoneNumber">The number of the target modem to dial.</param>
        /// <param name="dialingPause">The delay in multiples of 500ms between dialing the phone number and sending data.</param>
        /// <param name="userName">The account name that identifies this user to the ARC Plus</param>
        /// <param name="password">The unencrypted password that authenticates this user to the ARC Plus</param>
        public void Connect(string modemName, string initString, string phoneNumber, int dialingPause, string userName, string password)
        {
            ConnectionCause = ConnectionCause.User;
            Connect(new ConnectionSettings(userName, password, modemName, initString, phoneNumber, dialingPause));
        }

        /// <summary>Connects to the ARC Plus using the specified Host Name, Port number, user name, and password.</summary>
        /// <param name="hostName">The TCP host name or IP address to connect to</param>
        /// <param name="port">The TCP port to us for communications</param>
        /// <param name="userName">The account name that identifies this user to the ARC Plus</param>
        /// <param name="password">The unencrypted password that authenticates this user to the ARC Plus</param>
        public void QuickConnect(string hostName, int port, string userName, string password, bool encrypted)
        {
            // Skips the full download by using Reconnect mode, and passes the encrypted flag into
            // the settings.
            base.Connect(new ConnectionSettings(userName, password, hostName, port, encrypted));
            RunConnect(ConnectionMode.Reconnect);
        }

        /// <summary>Connects to the ARC Plus using the specified Host Name, Port number, user name, and password.</summary>
        /// <param name="hostName">The TCP host name or IP address to connect to</param>
        /// <param name="port">The TCP port to us for communications</param>
        /// <param name="userName">The account name that identifies this user to the ARC Plus</param>
        /// <param name="password">The unencrypted password that authenticates this user to the ARC Plus</param>
        public void ConnectForSiteList(string hostName, int port, string userName, string password)
        {
            // In SiteList mode, HandleConnectionResult later closes the link and leaves the site
            // in ListDownloaded.
            base.Connect(new ConnectionSettings(userName, password, hostName, port));
            RunConnect(ConnectionMode.SiteList);
        }

        /// <summary>Connects to the ARC Plus using the specified Modem Name, initialization string, phone number, dialing pause, user name, and password.</summary>
        /// <param name="modemName">The name of the modem as it is enumerated by <see cref="System.IO.Ports.SerialPort.GetPortNames()">SerialPort.PortNames</see></param>
        /// <param name="initString">The AT command string that will initialize the specified modem before dialing. The default for many modems is AT.</param>
        /// <param name="phoneNumber">The number of the target modem to dial.</param>
        /// <param name="dialingPause">The delay in multiples of 500ms between dialing the phone number and sending data.</param>
        /// <param name="userName">The account name that identifies this user to the ARC Plus</param>
        /// <param name="password">The unencrypted password that authenticates this user to the ARC Plus</param>
        public void ConnectForSiteList(string modemName, string initString, string phoneNumber, int dialingPause, string userName, string password)
        {
            base.Connect(new ConnectionSettings(userName, password, modemName, initString, phoneNumber, dialingPause));
            RunConnect(ConnectionMode.SiteList);
        }

        public void ConnectForSiteList(ConnectionSettings settings)
        {
            base.Connect(settings);
            RunConnect(ConnectionMode.SiteList);
        }

        /// <summary>
        /// Used by VerifyConnection to reach the site before sending a rescue code.
        /// </summary>
        public void ConnectForTcpOnly(ConnectionSettings settings)
        {
            base.Connect(settings);
            RunConnect(ConnectionMode.TcpOnly);
        }

        /// <summary>
        /// Always uses the primary connection settings, not the active ones.
        /// </summary>
        public void ConnectForAlarms()
        {
            base.Connect(PrimaryConnection);
            RunConnect(ConnectionMode.DownloadAlarms);
        }

        /// <summary>
        /// The handler is attached after RunConnect returns. It raises ConfigurationChanged once
        /// the state reaches Connected.
        /// </summary>
        public void ConnectForConfiguration()
        {
            base.Connect(PrimaryConnection);
            RunConnect(ConnectionMode.DownloadConfiguration);
            ConnectionStateChanged += ArcSite_ConnectionStateChanged;
        }

        /// <summary>
        /// Detaches itself on Connected, ListDownloaded or NotConnected, so each subscription fires
        /// at most once. Intermediate states such as Connecting leave it attached.
        /// </summary>
        void ArcSite_ConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
        {
            if (e.NewState == SiteConnectionState.Connected)
            {
                ConnectionStateChanged -= ArcSite_ConnectionStateChanged;
                OnConfigurationChanged();
            }
            else if (e.NewState == SiteConnectionState.ListDownloaded || e.NewState == SiteConnectionState.NotConnected)
            {
                ConnectionStateChanged -= ArcSite_ConnectionStateChanged;
            }
        }

        /// <summary>
        /// Uses the primary settings in ReconnectForUpload mode.
        /// </summary>
        public void ConnectForUpload()
        {
            base.Connect(PrimaryConnection);
            RunConnect(ConnectionMode.ReconnectForUpload);
        }

        /// <summary>
        /// Reuses the current ActiveConnection rather than the primary settings.
        /// </summary>
        public void QuickReconnect()
        {
            base.Connect(ActiveConnection);
            RunConnect(ConnectionMode.Reconnect);
        }

        /// <summary>
        /// When disposing, the synchronizer is disposed and any attempt in progress is cancelled
        /// before the base releases its resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ConfigurationSynchronizer.Dispose();
                if (m_connector != null)
                {
                    m_connector.Cancel();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns the first unit with the given letter, found under the reader lock, or null when
        /// there is none.
        /// </summary>
        public ArcUnit GetUnit(ArcUnitNumber siteLetter)
        {
            using (Units.CreateReaderLock())
            {
                foreach (var u in Units)
                {
                    if (((ArcUnit)u).SiteLetter == siteLetter)
                    {
                        return (ArcUnit)u;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same search as above, matching the alias instead of the letter.
        /// </summary>
        public ArcUnit GetUnit(ushort alias)
        {
            using (Units.CreateReaderLock())
            {
                foreach (var u in Units)
                {
                    if (((ArcUnit)u).Alias == alias)
                    {
                        return (ArcUnit)u;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// With an open connection the message is queued for the given unit. When only the site
        /// list is downloaded it goes out over UDP. In any other state nothing is sent.
        /// </summary>
        public void SendCommand(IArcMessage msg, ArcUnitNumber siteLetter)
        {
            if (Connection != null && Connection.State == ConnectionState.Open)
            {
                Connection.QueueMessage(msg, siteLetter);
                return;
            }

            if (SiteConnectionState == SiteConnectionState.ListDownloaded)
            {
                SendUpdCommand(msg);
            }
        }

        /// <summary>
        /// Only ClearAlarms, IssueCommand and RunMacro are checked against the main unit's current
        /// permissions. Every other operation returns true, and channelNumber is not consulted.
        /// </summary>
        public override bool IsOperationAllowed(SecureOperation operation, int channelNumber)
        {
            var retVal = true;
            switch (operation)
            {
                case SecureOperation.ClearAlarms:
                    retVal = ArcPlus.CurrentPermissions.GetPermission(UserPermissions.ClearLocalAlarms);
                    break;

                case SecureOperation.IssueCommand:
                    retVal = ArcPlus.CurrentPermissions.GetPermission(UserPermissions.IssueCommands);
                    break;

                case SecureOperation.RunMacro:
                    retVal = ArcPlus.CurrentPermissions.GetPermission(UserPermissions.RunMacros);
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Falls back to the fixed text when no main unit exists.
        /// </summary>
        public override string ToString()
        {
            if (ArcPlus == null)
            {
                return "ARC Plus";
            }

            return ArcPlus.UnitName;
        }

        private void RunConnect()
        {
            RunConnect(ConnectionMode.Full);
        }

        /// <summary>
        /// Disconnects and disposes any previous connection, then builds a transport from
        /// ActiveConnection. For an unknown method Connection stays null, so the next RunConnect
        /// throws inside its try and the error is only logged.
        /// </summary>
        protected override void InitializeConnection()
        {
            if (Connection != null)
            {
                Connection.Disconnect();
                Connection.Dispose();
                Connection = null;
            }

            switch (ActiveConnection.ConnectionMethod)
            {
                case ConnectionMethod.Tcp:
                    // Only the TCP transport copies MaxResponseTime from the settings.
                    Connection = new TcpConnection(ActiveConnection.HostName, ActiveConnection.Port);
                    Connection.MaxResponseTime = ActiveConnection.MaxResponseTime;
                    break;

                case ConnectionMethod.Modem:
                    Connection = new ModemConnection(ActiveConnection.ModemName, ActiveConnection.ModemInitializationString, ActiveConnection.PhoneNumber, ActiveConnection.DialingPause);
                    break;

                case ConnectionMethod.Rs232:
                    Connection = new Rs232Connection(ActiveConnection.Rs232PortName, ActiveConnection.Rs232PortSpeed);
                    break;
                case ConnectionMethod.Arcadia:
                    // Needs the main unit to exist, because its alias is passed to the connection.
                    Connection = new RedisArcConnection(ActiveConnection.HostName, ActiveConnection.Port, ArcPlus.Alias);
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Handlers are attached before the connector starts, so no packet or disconnect from the
        /// new attempt is missed. A new connector replaces the previous reference, and exceptions
        /// are logged rather than rethrown.
        /// </summary>
        private void RunConnect(ConnectionMode mode)
        {
            try
            {
                Connection.Disconnected += Connection_Disconnected;
                Connection.PacketReceived += Connection_PacketReceived;

                m_connector = new Connector(this, ActiveConnection.Password, mode, ActiveConnection.Encrypted);
                m_connector.BeginConnect();
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteEntry(ex);
            }
        }

        /// <summary>
        /// On modem or serial links that are connected or connecting, a Close message carrying the
        /// current token is sent before the base disconnect. Afterwards, if polling is enabled and
        /// the last poll succeeded, the site is put in ListDownloaded.
        /// </summary>
        protected override void BeginRunDisconnect()
        {
            if ((SiteConnectionState == SiteConnectionState.Connected || SiteConnectionState == SiteConnectionState.Connecting || SiteConnectionState == SiteConnectionState.ConnectingForPoll) && (ActiveConnection.ConnectionMethod == ConnectionMethod.Modem || ActiveConnection.ConnectionMethod == ConnectionMethod.Rs232))
            {
                var packet = new PacketSerial();
                packet.SecurityToken = Connection.Token.GetToken();
                packet.Messages.Add(new ArcMessage(ArcMessageType.Close));
                Connection.SendPacket(packet);
                Thread.Sleep(350); // Give it time to send the packet before shutting down

            }

            base.BeginRunDisconnect();

            if (ArcPlus.LastPollSucceeded && ArcPlus.PollEnabled)
            {
                SiteConnectionState = SiteConnectionState.ListDownloaded;
            }
        }

        /// <summary>
        /// Detaches the handlers, records the cause and message, marks the site not connected and
        /// disposes the connection. Any exception is swallowed because this runs inside the
        /// connection's own event.
        /// </summary>
        private void Connection_Disconnected(object sender, DisconnectedEventArgs e)
        {
            try
            {
                Connection.PacketReceived -= Connection_PacketReceived;
                Connection.Disconnected -= Connection_Disconnected;

                DisconnectionCause = e.Cause;
                DisconnectionMessage = e.Message;

                SiteConnectionState = SiteConnectionState.NotConnected;

                Connection.Dispose();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Each message in the packet is handled in turn. Message types not listed below are
        /// ignored.
        /// </summary>
        private void Connection_PacketReceived(object sender, PacketEventArgs<Packet> e)
        {
            foreach (var msg in e.Packet.Messages)
            {
                switch (msg.MessageType)
                {
                    // The ping's key becomes the token's key value for later packets.
                    case ArcMessageType.ArcPing:
                        var pingMessage = (MsgArcPing)msg;
                        Connection.Token.KeyValue = pingMessage.Key;
                        break;

                    // Encryption is enabled from the password, nonce and salt, and the token keeps
                    // the nonce and salt.
                    case ArcMessageType.SecureNonce:
                        var nonceMessage = (MsgSecureNonce)msg;
                        Connection.EnableEncryption(ActiveConnection.Password, nonceMessage.Nonce, nonceMessage.Salt);
                        Connection.Token.Nonce = nonceMessage.Nonce;
                        Connection.Token.Salt = nonceMessage.Salt;
                        break;

                    // One event is raised per value, tagged with the packet's unit number.
                    case ArcMessageType.DataResponse:
                    case ArcMessageType.RealTimeUpdate: // the values of real-time subscriptions
                    case ArcMessageType.RequestPollingData:
                        foreach (PidValue p in msg.Data)
                        {
                            OnUnitDataUpdate(new DataUpdateEventArgs(p, e.Packet.ArcUnitNumber));
                        }

                        break;

                    // Each requested pid is renewed only when its channel or macro has updates
                    // enabled; ClosureCount is always renewed.
                    case ArcMessageType.SubscribeRequest:
                        // The flag carries over between pids: a parameter matched by none of the
                        // cases keeps the previous pid's decision, or false for the first pid.
                        var s = false;
                        foreach (Pid p in msg.Data)
                        {
                            switch (p.Parameter)
                            {
                                case PidParameter.MeterSetup:
                                case PidParameter.MeterStatus:
                                case PidParameter.MeterTimerStatus:
                                case PidParameter.TimerMacroIndex:
                                case PidParameter.FlowIndex:
                                case PidParameter.FlowStatus:
                                case PidParameter.FlowTotalizer:
                                    // Meter parameters look up the channel by number on the unit
                                    // that sent the packet.
                                    s = ((ArcPlusMeterChannel)GetUnit(e.Packet.ArcUnitNumber).MeterChannels[p.Channel]).UpdatesEnabled;
                                    break;

                                case PidParameter.AlarmStatus:
                                    s = ((ArcPlusStatusChannel)GetUnit(e.Packet.ArcUnitNumber).StatusChannels[p.Channel]).UpdatesEnabled;
                                    break;

                                case PidParameter.CompleteMacroSetup:
                                    // Macros are always read from the main unit, whatever unit
                                    // sent the packet.
                                    s = ((ArcPlusMacro)ArcPlus.Macros[(int)p.Channel]).UpdatesEnabled;
                                    break;

                                case PidParameter.ClosureCount:
                                    s = true;
                                    break;

                                case PidParameter.CommandIndex:
                                case PidParameter.ControlSetup:
                                    s = ((ArcPlusCommandChannel)GetUnit(e.Packet.ArcUnitNumber).CommandChannels[p.Channel]).UpdatesEnabled;
                                    break;
                            }

                            if (s)
                            {
                                // Each renewal goes in its own message, and it is queued only
                                // while the site is not NotConnected.
                                var v = new MsgSubscribeRenewal();
                                v.Data.Add(p);
                                if (SiteConnectionState != SiteConnectionState.NotConnected)
                                {
                                    Connection.QueueMessage(v, e.Packet.ArcUnitNumber);
                                }
                            }
                        }

                        break;

                    case ArcMessageType.SubscribeInitiate: // Doesn't need special processing
                        break;
                }
            }
        }

        /// <summary>
        /// Re-raises the synchronizer's change as the site's configuration change.
        /// </summary>
        private void ConfigurationSynchronizer_ConfigurationChanged(object sender, EventArgs e)
        {
            OnConfigurationChanged();
        }

        /// <summary>
        /// Re-raises the synchronizer's pending change as the site's own.
        /// </summary>
        private void ConfigurationSynchronizer_ConfigurationChanging(object sender, EventArgs e)
        {
            OnConfigurationChanging();
        }

        /// <summary>
        /// Rejects null, then stores the message before the base raises the event, so later
        /// progress-only updates reuse it.
        /// </summary>
        protected override void OnSiteConnectionProgress(SiteConnectionProgressEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException(nameof(e));
            }

            m_currentConnectionProgressMessage = e.Message;
            base.OnSiteConnectionProgress(e);
        }

        /// <summary>
        /// This and the raisers below take a snapshot of the delegate, so they do nothing when
        /// there are no subscribers.
        /// </summary>
        private void OnUnitDataUpdate(DataUpdateEventArgs e)
        {
            UnitDataUpdate?.Invoke(this, e);
        }

        private void OnSiteListReceived(SiteListReceivedEventArgs e)
        {
            SiteListReceived?.Invoke(this, e);
        }

        private void OnFullConfigurationDownloadRequired(EventArgs e)
        {
            FullConfigurationDownloadRequired?.Invoke(this, e);
        }

        internal void OnArc16LinkStatusChanged()
        {
            Arc16LinkStatusChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void OnMissingPidsDetected(MissingPidsEventArgs e)
        {
            MissingPidsDetected?.Invoke(this, e);
        }
        internal void OnRegisterArcadiaAuthCode(RegisterArcadiaAuthCodeEventArgs e)
        {
            RegisterArcadiaAuthCode?.Invoke(this, e);
        }
        /// <summary>
        /// Raised through OnAuthorizationRequired.
        /// </summary>
        public event EventHandler<AuthorizationRequiredEventArgs> AuthorizationRequired;

        internal void OnAuthorizationRequired(AuthorizationRequiredEventArgs e)
        {
            AuthorizationRequired?.Invoke(this, e);
        }

        /// <summary>
        /// Each call creates a new identifier over the given networks.
        /// </summary>
        public override ISiteIdentifier CreateSiteIdentifier(NetworkCollection networks)
        {
            return new ArcPlusSiteIdentifier(networks);
        }

        /// <summary>
        /// Accepts an inbound <see cref="IModem"/> connection. 
        /// </summary>
        /// <param name="modem">The modem which will receive the posting call for this site.</param>
        public override void AcceptCall(IModem modem)
        {
            if (modem == null)
            {
                throw new ArgumentNullException(nameof(modem));
            }

            // The base runs first, then the modem is wrapped and marked Open, since the call is
            // already answered.
            base.AcceptCall(modem);

            Connection = new ModemConnection(modem);
            Connection.State = ConnectionState.Open;

            // Built from the primary credentials with the modem's name and init string, a fixed
            // caller label and a zero dialing pause.
            ActiveConnection = new ConnectionSettings(PrimaryConnection.UserName, PrimaryConnection.Password, modem.Name, modem.InitializationString, "Remote caller", 0);

            // The site is set to Connecting before the connector starts in AnswerCall mode.
            SiteConnectionState = SiteConnectionState.Connecting;

            RunConnect(ConnectionMode.AnswerCall);
        }

        /// <summary>
        /// Uses the primary settings if they are TCP, otherwise the backup if that is TCP;
        /// otherwise nothing is sent. A short-lived UDP connection is opened to that host and port,
        /// and the message is sent under the main unit's network password.
        /// </summary>
        public void SendUpdCommand(IArcMessage msg)
        {
            ConnectionSettings settings;
            if (PrimaryConnection.ConnectionMethod == ConnectionMethod.Tcp)
            {
                settings = PrimaryConnection;
            }
            else if (BackupConnection.ConnectionMethod == ConnectionMethod.Tcp)
            {
                settings = BackupConnection;
            }
            else
            {
                return;
            }

            var connection = new UdpConnection(settings.HostName, settings.Port);
            connection.Connect();

            connection.Token.SetPassword(ArcPlus.NetworkPassword);
            connection.Token.KeyValue = 1;
            connection.QueueMessage(msg, ArcUnitNumber.Ef); // Send to site F
            connection.FlushQueue();
            connection.Disconnect();
        }


        /// <summary>
        /// Always returns true with the same fixed message.
        /// </summary>
        public bool IsArcadiaSupported(out string message)
        {
            message = "Arcadia is supported.";
            return true;
        }

        /// <summary>
        /// This and the two code properties below read and write straight through to the main unit.
        /// </summary>
        public string SerialNumber
        {
            get
            {
                return ArcPlus.SerialNumber;
            }
        }

        public string ArcadiaAuthCode
        {
            get
            {
                return ArcPlus.ArcadiaAuthorizationCode;
            }

            set
            {
                ArcPlus.ArcadiaAuthorizationCode = value;
            }

        }

        public string NocAuthCode
        {
            get
            {
                return ArcPlus.NocAuthorizationCode;
            }

            set
            {
                ArcPlus.NocAuthorizationCode = value;
            }
        }

        /// <summary>
        /// Sends the code as ASCII bytes with no terminator, waits up to 20 seconds and returns
        /// true only on Ack. Characters outside ASCII become '?'.
        /// </summary>
        public bool SetAuthCode(PidParameter pid, string authCode)
        {
            var encoder = System.Text.Encoding.ASCII;
            var valueBytes = encoder.GetBytes(authCode);

            var msg = new MsgSetParameter(new Pid(pid), valueBytes);
            var response = Connection.SendSynchronously(msg, new TimeSpan(0, 0, 20));
            return (response.State == AckState.Ack);
        }

        /// <summary>
        /// Sends current, the unit-separator character 31, the new code and a trailing NUL. For
        /// "old" and "new" that is 8 bytes. Any non-Ack response or exception shows a message box;
        /// nothing is returned.
        /// </summary>
        public void SetRescueCode(string current, string newRescueCode)
        {
            var separator = (char)31;
            var value = current + separator + newRescueCode + "\0";
            var encoder = System.Text.Encoding.ASCII;
            var valueBytes = encoder.GetBytes(value);

            var msg = new MsgSetParameter(new Pid(PidParameter.AdminRescueCode), valueBytes);
            try
            {
                var response = Connection.SendSynchronously(msg, new TimeSpan(0, 0, 20));
                if (response.State != AckState.Ack)
                {
                    System.Windows.Forms.MessageBox.Show("There was an error setting the Rescue Code to " + ArcPlus.UnitName);
                }
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("There was an error setting the Rescue Code to " + ArcPlus.UnitName);
            }
        }

        /// <summary>
        /// Sends the current code with a trailing NUL as an unauthenticated parameter once a
        /// connection is available. A connection this call opened is closed before the Ack is
        /// checked.
        /// </summary>
        public void UseRescueCode(string current)
        {
            var value = current + "\0";
            var encoder = System.Text.Encoding.ASCII;
            var valueBytes = encoder.GetBytes(value);

            bool madeConnection = false;
            try
            {
                if (VerifyConnection(out madeConnection))
                {
                    var msg = new MsgUnauthSetParameter(new Pid(PidParameter.UnauthRescueCodeResetAdmin), valueBytes);
                    var response = Connection.SendSynchronously(msg, new TimeSpan(0, 0, 20));
                    if(madeConnection == true)
                    {
                        Disconnect();
                    }

                    if (response.State != AckState.Ack)
                    {
                        ShowError();
                    }
                }
                else
                {
                    ShowError();
                }
            }
            catch
            {
                // Any exception disconnects, even when the connection existed before the call.
                Disconnect();
                ShowError();
            }
        }

        /// <summary>
        /// Shared by every failure path of UseRescueCode.
        /// </summary>
        private void ShowError()
        {
            System.Windows.Forms.MessageBox.Show("There was an error resetting the admin password on " + ArcPlus.UnitName);
        }

        /// <summary>
        /// Returns true at once when already connected. Otherwise it starts a TcpOnly connect on
        /// the primary settings and returns false if the state is still Connecting after 30
        /// seconds. It returns true whenever the state leaves Connecting, whatever state that is.
        /// </summary>
        private bool VerifyConnection(out bool madeConnection)
        {
            madeConnection = false;
            // If not connected
            if (SiteConnectionState != SiteConnectionState.Connected)
            {
                // Connect
                ConnectForTcpOnly(PrimaryConnection);
                var startTime = DateTime.Now;
                // Wait until connecting has finished
                while (SiteConnectionState == SiteConnectionState.Connecting)
                {
                    System.Threading.Thread.Sleep(1);
                    if ((DateTime.Now - startTime) > TimeSpan.FromSeconds(30.0))
                    {
                        return false;
                    }

                    continue;
                }

                madeConnection = true;
            }

            return true;
        }
	}
}
