/*
 * Drives a connection to a remote site through a fixed sequence of states: opening the port,
 * locating the local unit, exchanging an encryption key and password, optional licence
 * authorization, finding which units are on the network, querying each unit, and loading each
 * unit's configuration blocks from cache or by download. State handlers either send a request or
 * act directly. The matching response handlers take the reply and call CompleteState to move on.
 * Per-unit states share m_currentUnit and m_units: each reply calls NextUnit, and CompleteState
 * repeats the state until no present unit remains. Failures go through Fail, which tears down the
 * connection and reports to the site, and progress is reported as each state starts and as
 * configuration bytes arrive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.Gsc.Protocol;
using ValreVex.RemoteControls.Gsc;
using System.IO;
using ValreVex.Core;
using ValreVex.RemoteControls.Gsc.Configuration;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.Gsc.IO;
using ValreVex.Core.ApplicationEvents;
using System.Threading;

namespace ValreVex.RemoteControls.Gsc
{
    internal class Connector : GscSiteStateMachineBase
    {
        /// <summary>
        /// Member order matters: PrepareState compares State against FindLocalUnit, and SetState
        /// reports full progress for Connected and any later member.
        /// </summary>
        private enum GscConnectionState
        {
            OpenPort,
            NodeAssignment,
            FindLocalUnit,
            RequestEncryptionKey,
            Login,
            CheckPassword,
            RequestSerialNumber,
            Authorize,
            DetermineNetworkConfiguration,
            QueryUnitStatus,
            QueryMacroStatus,
            QueryModemVersion,
            DirectoryListing,
            DownloadConfiguration,
            TakeCapture,
            Connected
        }

        /// <summary>
        /// Progress text for each state, built on first use under m_stateStringLock and shared by
        /// all instances.
        /// </summary>
        private static Dictionary<GscConnectionState, string> s_gscConnectionStateStrings = null;
        private static object m_stateStringLock = new object();

        private int m_sourceNode;
        private int m_sourceNetwork;
        private string m_password;
        private TcpConnection m_tcpConnection;
        private PacketAddress m_packetAddress;
        /// <summary>
        /// Unit handled by the current per-unit state. It is -1 before the network configuration is
        /// known and goes past 16 once all units have been visited. Declared volatile so reads on
        /// other threads see the latest write.
        /// </summary>
        private volatile int m_currentUnit;
        /// <summary>
        /// Set by NextUnit when no present unit remains. Together with m_multiUnitOperation, which
        /// a per-unit handler sets when it sends, it decides in CompleteState whether the state
        /// repeats.
        /// </summary>
        private bool m_allUnitsComplete;
        private bool m_multiUnitOperation;
        /// <summary>
        /// Download progress counters: the total across all units, the bytes finished so far from
        /// cache hits and completed transfers, and the size of the block now downloading.
        /// </summary>
        private int m_totalDownloadBytes;
        private int m_downloadedBytes;
        private int m_currentSetFileSize;
        /// <summary>
        /// Unit whose transfer is running, kept so Cancel can abort it. It is null outside the
        /// download loop.
        /// </summary>
        private GscUnit m_fileTransferUnit;
        /// <summary>
        /// Start time of the current state, used to measure the first reply round trip when the
        /// site auto-sets its response time.
        /// </summary>
        private DateTime m_autoSetTimestamp;
        private string m_serialNumber;
        private bool m_loginSuccess;
        private ushort m_encryptionKey;
        /// <summary>
        /// Presence flags indexed by unit number, filled from the network configuration reply.
        /// Until then the array is null, which makes NextUnit do nothing.
        /// </summary>
        private bool[] m_units;

        public int UnitNetworkNumber { get; protected set; }
        
        public Connector(GscSite site, string password) 
            :base(site, typeof(GscConnectionState))
        {
            m_password = password;
            m_sourceNode = site.SourceNode;
            m_sourceNetwork = site.SourceNetwork;
            // The cast yields null for any connection that is not a TcpConnection, and
            // HandleNodeAssignment then completes without waiting.
            m_tcpConnection = site.Connection as TcpConnection;
        }

        public void RunConnection()
        {
            // An authorization connection starts at FindLocalUnit and skips OpenPort and
            // NodeAssignment.
            if (MySite.ConnectionCause != ConnectionCause.Authorization)
            {
                SetState(GscConnectionState.OpenPort);
            }
            else
            {
                SetState(GscConnectionState.FindLocalUnit);
            }
            RunStateMachine();
        }

        public void BeginRunConnection()
        {
            // Runs RunConnection on a thread pool thread through the delegate's asynchronous
            // invoke. The callback calls EndInvoke, which ends the call and rethrows any exception
            // RunConnection threw.
            RunConnectionHandler dlg = new RunConnectionHandler(RunConnection);
            dlg.BeginInvoke(result =>
            {
                dlg.EndInvoke(result);
            }, dlg);
        }

        protected override void PrepareState()
        {
            // Stamped at every state start, so HandleFindLocalUnitResponse measures from the
            // latest send of the entry address request.
            m_autoSetTimestamp = DateTime.Now;
            // On a retry of any state after FindLocalUnit, the site's maximum response time is
            // raised. Retries up to and including FindLocalUnit leave it alone; the FindLocalUnit
            // reply is where InitializeAutoResponseTime sets it.
            if (MySite.AutoSetResponseTime 
                && TryCount > 0
                && State > (Int32)GscConnectionState.FindLocalUnit)
            {
                MySite.IncreaseMaxResponseTime();
            }
        }

        protected override void CompleteState()
        {
            // While a per-unit state has sent a request and units remain, the same state restarts
            // for the unit NextUnit chose; otherwise the base advances. Example: units 1 and 3 are
            // present. Unit 1's reply moves to 3 and restarts the state. Unit 3's reply scans 4
            // through 16, goes past 16, sets m_allUnitsComplete, and the machine advances.
            if (m_multiUnitOperation
                && !m_allUnitsComplete)
            {
                RestartState();
            }
            else
            {
                base.CompleteState();
            }
        }

        public override void Cancel()
        {
            Fail(SiteConnectionResult.Canceled, "Cancelled");
            // The failure is reported first, and then any running file transfer is aborted.
            if (m_fileTransferUnit != null)
            {
                m_fileTransferUnit.CancelFileTransfer();
            }
        }

        protected override void Timeout()
        {
            Fail(SiteConnectionResult.Failed, "Timeout");
        }

        /// <summary>
        /// Converts the integer back to the enum, so the per-state reset below also runs when the
        /// base sets a state by number.
        /// </summary>
        protected override void SetState(Int32 state)
        {
            SetState((GscConnectionState)state);
        }

        private void SetState(GscConnectionState state)
        {
            base.SetState((int)state);
            // Resets unit iteration for the new state. Starting from -1, NextUnit lands on the
            // lowest present unit; flags set at 2 and 5 give m_currentUnit 2. While m_units is
            // null, m_currentUnit stays -1.
            m_currentUnit = -1;
            NextUnit();
            // Both flags are cleared after NextUnit, so every state starts with them false
            // whatever NextUnit computed.
            m_allUnitsComplete = false;
            m_multiUnitOperation = false;
            // The progress fraction is 1.0 only from Connected on; earlier states report 0.0.
            MySite.HandleConnectionProgress(GetStatusMessage(state), 
                state >= GscConnectionState.Connected ? 1.0 : 0.0);
        }

        private void NextUnit()
        {
            if (m_units != null)
            {
                // Steps to the next index whose flag is set. The bound is tested before indexing,
                // so the highest index read is 16, and m_units needs at least 17 entries. Passing
                // 16 marks all units complete.
                do
                {
                    m_currentUnit++;
                } while (m_currentUnit <= 16
                    && !m_units[m_currentUnit]);
                m_allUnitsComplete = m_currentUnit > 16;
            }
        }

        #region Connection State Handlers

        private void Fail(SiteConnectionResult result, ConnectionResult portResult)
        {
            Fail(result, ConnectionResultMessage.GetStatusMessage(portResult));
        }

        private void Fail(SiteConnectionResult result, String message)
        {
            // The handler is detached before Dispose, so a Disconnected event raised during
            // teardown does not reach connection_Disconnected and call Fail again. Removing it
            // with a new delegate works because delegates compare equal by target and method.
            MySite.Connection.Disconnected -= new EventHandler<DisconnectedEventArgs>(connection_Disconnected);
            MySite.Connection.Dispose();
            Fail();
            MySite.HandleConnectionResult(result, message);
        }

        [GscStateHandler((Int32)GscConnectionState.OpenPort)]
        public void HandleOpenPort()
        {
            ConnectionResult result;
            try
            {
                result = MySite.Connection.Connect();
            }
            catch (IOException)
            {
                // An IOException from Connect is treated like any other unsuccessful result and
                // reported through the ConnectionResult overload of Fail.
                result = ConnectionResult.Failure;
            }
            if (result != ConnectionResult.Success)
            {
                Fail(SiteConnectionResult.Failed, result);
            }
            else
            {
                CompleteState();
            }
        }

        [GscStateHandler((Int32)GscConnectionState.NodeAssignment)]
        public void HandleNodeAssignment()
        {
            // Only TCP connections wait for a node assignment; other connections complete at once
            // with the configured source node.
            if(m_tcpConnection != null)
            {
                // Polls every millisecond until a node is assigned or MaxResponseTime milliseconds
                // pass. On timeout the configured source node is kept and the state still
                // completes.
                DateTime endTime = DateTime.Now.AddMilliseconds(MySite.MaxResponseTime);

                while (!m_tcpConnection.NodeAssigned
                    && DateTime.Now < endTime)
                {
                    Thread.Sleep(1);
                }

                if (m_tcpConnection.NodeAssigned)
                {
                    // The assigned node replaces the source node both here and on the site, so
                    // later packet addresses built from m_sourceNode use it.
                    m_sourceNode = m_tcpConnection.NodeNumber;
                    MySite.SourceNode = m_sourceNode;
                }
            }
            CompleteState();
        }

        [GscStateHandler((Int32)GscConnectionState.FindLocalUnit)]
        public void HandleFindLocalUnit()
        {
            // Later requests reuse this address. Its destination net and node are overwritten from
            // the entry address reply, and per-unit states overwrite the destination node.
            m_packetAddress = new PacketAddress(0, 31, m_sourceNetwork, m_sourceNode);
            // Nothing completes here; HandleFindLocalUnitResponse does. As in the other requests,
            // the second argument is true only when TryCount exceeds 1.
            MySite.Connection.SendPacket(new Packet(PacketType.EntryAddress, m_packetAddress),
                TryCount > 1);
        }

        [GscStateHandler((Int32)GscConnectionState.RequestEncryptionKey)]
        public void HandleRequestEncryptionKey()
        {
            MySite.Connection.SendPacket(new Packet(PacketType.RequestEncryptionKey, m_packetAddress),
                TryCount > 1);
        }

        [GscStateHandler((Int32)GscConnectionState.Login)]
        public void HandleLogin()
        {
            // Uses the key stored by HandleRequestEncryptionKeyResponse, so this state must follow
            // RequestEncryptionKey.
            Byte[] encPassword = GscSecurity.Encrypt(m_password, m_encryptionKey);
            MySite.Connection.SendPacket(new InitiateConversation(m_packetAddress, encPassword), 
            TryCount > 1);
        }

        [GscStateHandler((Int32)GscConnectionState.CheckPassword)]
        public void HandleCheckPassword()
        {
            // HandleLoginResponse completes Login whether or not the password was accepted, so a
            // rejected login fails here.
            if (m_loginSuccess)
            {
                CompleteState();
            }
            else
            {
                Fail(SiteConnectionResult.Failed, "Incorrect username or password");
            }
        }

        [GscStateHandler((Int32)GscConnectionState.RequestSerialNumber)]
        public void HandleRequestSerialNumber()
        {
            // Cleared so Authorize receives null when UseSerialNumber is off.
            m_serialNumber = null;
            if (MySite.UseSerialNumber)
            {
                // The license request goes to node 0xff on the destination network. Unlike the
                // other requests, it passes no retry flag.
                MySite.Connection.SendPacket(new Packet(PacketType.ReadSetLicense, 
                    new PacketAddress(m_packetAddress.DestinationNet, 0xff, 
                        m_sourceNetwork, m_sourceNode)));
            }
            else
            {
                CompleteState();
            }
        }

        [GscStateHandler((Int32)GscConnectionState.Authorize)]
        public void HandleAuthorize()
        {
            // AuthorizeSite receives the serial number read in RequestSerialNumber, or null when
            // serial numbers are not used.
            if (MySite.AuthorizeSite(m_serialNumber))
            {
                CompleteState();
            }
            else
            {
                Fail(SiteConnectionResult.Failed, "Invalid authorization code");
            }
        }

        [GscStateHandler((Int32)GscConnectionState.DetermineNetworkConfiguration)]
        public void HandleDetermineNetworkConfiguration()
        {
            MySite.Connection.SendPacket(new Packet(PacketType.QueryNetworkConfiguration, m_packetAddress),
                TryCount > 1);
        }

        [GscStateHandler((Int32)GscConnectionState.QueryModemVersion)]
        public void HandleQueryModemVersion()
        {
            // Units without modem support are skipped by moving to the next unit and completing.
            // CompleteState repeats the state only if an earlier unit in this state already sent a
            // request; otherwise the machine advances.
            if (MySite.GetUnit(m_currentUnit).SupportsModem)
            {
                m_multiUnitOperation = true;
                // Targets the current unit; the response handler ignores replies from any other
                // node.
                m_packetAddress.DestinationNode = (Byte)m_currentUnit;
                MySite.Connection.SendPacket(new Packet(PacketType.QueryModemVersion, m_packetAddress),
                        TryCount > 1);
            }
            else
            {
                NextUnit();
                CompleteState();
            }
        }

        [GscStateHandler((Int32)GscConnectionState.QueryUnitStatus)]
        public void HandleQueryUnitStatus()
        {
            // Every present unit is queried, and the reply creates the unit object that later
            // per-unit states look up through GetUnit.
            m_multiUnitOperation = true;
            m_packetAddress.DestinationNode = (Byte)m_currentUnit;
            MySite.Connection.SendPacket(new Packet(PacketType.QueryUnitStatus, m_packetAddress),
                    TryCount > 1);
        }

        [GscStateHandler((Int32)GscConnectionState.QueryMacroStatus)]
        public void HandleQueryMacroStatus()
        {
            // Only units with macros are queried; the rest take the same skip path as in
            // HandleQueryModemVersion.
            if (MySite.GetUnit(m_currentUnit).MacroCount > 0)
            {
                m_multiUnitOperation = true;
                m_packetAddress.DestinationNode = (Byte)m_currentUnit;
                MySite.Connection.SendPacket(new Packet(PacketType.RequestMacroExecutionStatus, m_packetAddress),
                        TryCount > 1);
            }
            else
            {
                NextUnit();
                CompleteState();
            }
        }

        [GscStateHandler((Int32)GscConnectionState.TakeCapture)]
        public void HandleTakeCapture()
        {
            GscUnit unit = MySite.GetUnit(m_currentUnit);

            // The capture is requested only on the first try. On a retry the unit is skipped, and
            // icon projection units are always skipped.
            if (TryCount <= 1
                && unit.Alias.UnitType != UnitType.IconProjectionUnit)
            {
                m_multiUnitOperation = true;
                m_packetAddress.DestinationNode = (Byte)m_currentUnit;
                MySite.Connection.SendPacket(new Packet(PacketType.RequestIOUpdate, m_packetAddress),
                        TryCount > 1);
            }
            else
            {
                NextUnit();
                CompleteState();
            }
        }

        [GscStateHandler((Int32)GscConnectionState.DirectoryListing)]
        public void HandleDirectoryListing()
        {
            // Every present unit is asked for its block directory, which
            // HandleDownloadConfiguration walks afterwards.
            m_multiUnitOperation = true;
            m_packetAddress.DestinationNode = (Byte)m_currentUnit;
            MySite.Connection.SendPacket(new Packet(PacketType.BlockDirectoryListingRequest, m_packetAddress),
                    TryCount > 1);
        }

        [GscStateHandler((Int32)GscConnectionState.DownloadConfiguration)]
        public void HandleDownloadConfiguration()
        {
            try
            {
                // Pushes the next retry time to the latest possible value while the downloads run
                // inside this call.
                NextTry = DateTime.MaxValue;

                Boolean loadingFailed = false;
                m_totalDownloadBytes = MySite.GetTotalConfigurationSize();
                // Packet dispatch to this machine is detached for the downloads and reattached
                // after the unit loop.
                MyConnection.PacketReceived -= new EventHandler<PacketEventArgs<Packet>>(connection_PacketReceived);

                // Units are walked under the collection's reader lock. Done is checked before each
                // unit and each block, so a cancel ends the loops with an early return.
                using (MySite.Units.CreateReaderLock())
                {
                    foreach (GscUnit unit in MySite.Units)
                    {
                        // Exit condition 
                        if (Done)
                        {
                            return;
                        }

                        // Recorded so Cancel can abort this unit's transfer. The two transfer
                        // events are attached for this unit and removed after its blocks.
                        m_fileTransferUnit = unit;
                        unit.FileTransferProgress += new EventHandler<FileTransferProgressEventArgs>(unit_FileTransferProgress);
                        unit.FileTransferComplete += new EventHandler<FileTransferCompleteEventArgs>(unit_FileTransferComplete);
                        // True only for a unit's first directory item and cleared after every
                        // item, cached or downloaded. If the first block comes from cache, no
                        // download in that unit passes true.
                        Boolean openFile = true;

                        foreach (BlockDirectoryItem item in unit.BlockDirectoryListing)
                        {
                            // Exit condition 
                            if (Done)
                            {
                                return;
                            }

                            SetFileName setFile = SetFile.GetSetFileName(item.BlockName);
                            // A cached copy matching the block's modified time is used instead of
                            // downloading, and its size counts as downloaded at once: 3000 of
                            // 12000 bytes gives progress 0.25.
                            SetFile download = CacheManager.Read(unit.Alias,
                                setFile, item.ModifiedTime);

                            if (download != null)
                            {
                                unit.SetFiles.AddOrReplace(download);
                                m_downloadedBytes += item.BlockSize;
                                Double downloadProgress = m_downloadedBytes * 1.0 / m_totalDownloadBytes;
                                MySite.HandleConnectionProgress(GetStatusMessage(setFile, unit.UnitNumber),
                                    downloadProgress);
                            }
                            else
                            {
                                // Stored for the transfer event handlers, which weight in-block
                                // progress by this size.
                                m_currentSetFileSize = item.BlockSize;
                                try
                                {
                                    SetFile file = unit.Download(setFile, openFile);

                                    // A null file means the download did not finish. It is
                                    // reported as Canceled if Done is already set and as Failed
                                    // otherwise, and both loops stop.
                                    if (file == null)
                                    {
                                        if(Done)
                                        {
                                            Fail(SiteConnectionResult.Canceled, "Cancelled");
                                        }
                                        else
                                        {
                                            Fail(SiteConnectionResult.Failed, "Unable to download configuration");
                                        }
                                        loadingFailed = true;
                                        break;
                                    }
                                    // Cached under the block's modified time, so a later Read with
                                    // the same time finds it.
                                    CacheManager.Update(unit.Alias, file, item.ModifiedTime);
                                }
                                catch (CorruptSetFileException)
                                {
                                }                                
                            }
                            openFile = false;
                        }
                        unit.FileTransferProgress -= new EventHandler<FileTransferProgressEventArgs>(unit_FileTransferProgress);
                        unit.FileTransferComplete -= new EventHandler<FileTransferCompleteEventArgs>(unit_FileTransferComplete);
                        if (loadingFailed)
                        {
                            break;
                        }
                    }
                }

                // After the loop, the transfer unit is cleared and packet handling restored before
                // the state completes.
                m_fileTransferUnit = null;
                MyConnection.PacketReceived += new EventHandler<PacketEventArgs<Packet>>(connection_PacketReceived);
                CompleteState();
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteEntry(ex);
                // Exceptions are logged and reported as a failure unless the machine has already
                // finished.
                if (!Done)
                {
                    Fail(SiteConnectionResult.Failed, "Unable to download configuration");
                }
            }
        }

        [GscStateHandler((Int32)GscConnectionState.Connected)]
        public void HandleConnected()
        {
            // Marks the machine finished before reporting success.
            Done = true;
            MySite.HandleConnectionResult(SiteConnectionResult.Success, "Connected");
        }
        #endregion

        #region Response Handlers

        [GscStateResponseHandler((Int32)GscConnectionState.FindLocalUnit)]
        public void HandleFindLocalUnitResponse(Packet response)
        {
            // A packet of another type is ignored and the state keeps waiting; the other response
            // handlers follow the same rule.
            EntryAddressAck entryAck = response as EntryAddressAck;
            if (entryAck != null)
            {
                if (MySite.AutoSetResponseTime)
                {
                    // The time since PrepareState stamped this state is the round trip that seeds
                    // the site's response time.
                    MySite.InitializeAutoResponseTime(DateTime.Now - m_autoSetTimestamp);
                }

                UnitNetworkNumber = entryAck.NetworkNumber;
                MySite.NetworkNumber = UnitNetworkNumber;
                MySite.LocalUnit = entryAck.NodeNumber;
                // Later requests are addressed to the local unit found here.
                m_packetAddress.DestinationNet = (Byte)UnitNetworkNumber;
                m_packetAddress.DestinationNode = (Byte)MySite.LocalUnit;
                CompleteState();
            }
        }

        [GscStateResponseHandler((Int32)GscConnectionState.RequestEncryptionKey)]
        public void HandleRequestEncryptionKeyResponse(Packet response)
        {
            RequestEncryptionKeyAck encryptionKeyAck = response as RequestEncryptionKeyAck;
            if (encryptionKeyAck != null)
            {
                // Kept for HandleLogin, which encrypts the password with it.
                m_encryptionKey = encryptionKeyAck.EncryptionKey;
                MySite.LastEncryptionKey = encryptionKeyAck.EncryptionKey;
                CompleteState();
            }
        }

        [GscStateResponseHandler((Int32)GscConnectionState.Login)]
        public void HandleLoginResponse(Packet response)
        {
            InitiateConversationAck loginResponse = response as InitiateConversationAck;
            if (loginResponse != null)
            {
                // Stored for CheckPassword, and the state completes whether or not login
                // succeeded.
                m_loginSuccess = loginResponse.Success;

                if (loginResponse.Success)
                {
                    MySite.ActiveUserLevel = loginResponse.SecurityLevel;
                    Boolean reset;
                    // If HandleSecurityLevelRead returns reset as false, the connection fails for
                    // insufficient access level; CompleteState is still called afterwards.
                    MySite.HandleSecurityLevelRead(loginResponse.SecurityLevel, out reset);
                    if (!reset)
                    {
                        Fail(SiteConnectionResult.InvalidSecurityLevel, 
                            "Insufficient access level to connect to the remote site");
                    }
                }
                CompleteState();
            }
        }

        [GscStateResponseHandler((Int32)GscConnectionState.RequestSerialNumber)]
        public void HandleRequestSerialNumberResponse(Packet response)
        {
            LicenseReport licenseResponse = response as LicenseReport;
            if (licenseResponse != null)
            {
                m_serialNumber = licenseResponse.SerialNumber;
                CompleteState();
            }
        }

        [GscStateResponseHandler((Int32)GscConnectionState.DetermineNetworkConfiguration)]
        public void HandleDetermineNetworkConfigurationResponse(Packet response)
        {
            NetworkConfiguration networkConfiguration =
                response as NetworkConfiguration;
            if (networkConfiguration != null)
            {
                // Flags come from the reply, and the node that sent it is also marked present when
                // its number is within the array.
                m_units = FastArray.Clone(networkConfiguration.Units);

                if (networkConfiguration.Address.SourceNode < m_units.Length)
                {
                    m_units[networkConfiguration.Address.SourceNode] = true;
                }

                // Set files, listings and alarms are cleared for every existing unit before later
                // states fetch them again.
                using (MySite.Units.CreateReaderLock())
                {
                    // Clear set files, directory listings and alarms for all units.
                    foreach (GscUnit unit in MySite.Units)
                    {
                        unit.SetFiles.Clear();
                        unit.BlockDirectoryListing.Clear();
                        unit.AlarmList.Clear();
                    }
                }

                // Remove units that do not exist in the network
                for (int index = 0; index < m_units.Length; index++)
                {
                    if (!m_units[index])
                    {
                        GscUnit unit = MySite.GetUnit(index);

                        if (unit != null)
                        {
                            MySite.Units.Remove(unit);

                        }
                    }
                }
                CompleteState();
            }
        }

        [GscStateResponseHandler((Int32)GscConnectionState.QueryModemVersion)]
        public void HandleQueryModemVersionResponse(Packet response)
        {
            ModemVersionString modemVersion = response as ModemVersionString;
            // Replies are accepted only from the unit currently queried, so a late reply from an
            // earlier unit cannot advance the iteration. If the unit is missing, the state keeps
            // waiting.
            if (modemVersion != null
                && response.Address.SourceNode == m_currentUnit)
            {
                GscUnit unit = MySite.GetUnit(m_currentUnit);
                if (unit != null)
                {
                    unit.ModemVersion = modemVersion.Version;
                    NextUnit();
                    CompleteState();
                }
            }
        }

        [GscStateResponseHandler((Int32)GscConnectionState.QueryUnitStatus)]
        public void HandleQueryUnitStatusResponse(Packet response)
        {
            UnitStatus unitStatus = response as UnitStatus;
            if (unitStatus != null
                && response.Address.SourceNode == m_currentUnit)
            {
                GscUnit unit = MySite.GetUnit(m_currentUnit);
                if (unit == null)
                {
                    // A unit seen for the first time is created with the reported alias; a known
                    // unit has its alias updated.
                    unit = new GscUnit(MySite, m_currentUnit, unitStatus.Alias);
                    MySite.Units.Add(unit);
                }
                else
                {
                    unit.Alias = unitStatus.Alias;
                }
                unit.FirmwareVersion = unitStatus.FirmwareVersionString;
                unit.UnitName = unitStatus.UnitName;
                // MaintenanceMode takes the reported LocalControl flag, and channels are rebuilt
                // only after the alias and other fields are set.
                unit.MaintenanceMode = unitStatus.LocalControl;
                unit.InitializeChannels();
                NextUnit();
                CompleteState();
            }
        }

        [GscStateResponseHandler((Int32)GscConnectionState.QueryMacroStatus)]
        public void HandleQueryMacroStatusResponse(Packet response)
        {
            MacroExecutionList macroExecutionList = response as MacroExecutionList;
            if (macroExecutionList != null
                && response.Address.SourceNode == m_currentUnit)
            {
                GscUnit unit = MySite.GetUnit(m_currentUnit);
                if (unit != null)
                {
                    foreach (GscMacro Macro in unit.Macros)
                    {
                        // A macro is marked running exactly when its number is in the reply's
                        // running list; all others are marked not running.
                        Macro.SetRunning(macroExecutionList.RunningMacros.Contains(Macro.MacroNumber));
                    }
                    NextUnit();
                    CompleteState();
                }
            }
        }

        [GscStateResponseHandler((Int32)GscConnectionState.TakeCapture)]
        public void HandleTakeCaptureResponse(Packet response)
        {
            IOUpdate ioUpdate = response as IOUpdate;
            if (ioUpdate != null
                && response.Address.SourceNode == m_currentUnit)
            {
                GscUnit unit = MySite.GetUnit(m_currentUnit);
                if (unit != null)
                {
                    PacketHandler.HandleCaptureData(unit, ioUpdate.Capture);                
                    NextUnit();
                    CompleteState();
                }
            }
        }

        [GscStateResponseHandler((Int32)GscConnectionState.DirectoryListing)]
        public void HandleDirectoryListingResponse(Packet response)
        {
            BlockDirectoryListing directoryListing = response as BlockDirectoryListing;
            if (directoryListing != null
                && response.Address.SourceNode == m_currentUnit)
            {
                GscUnit unit = MySite.GetUnit(m_currentUnit);
                if (unit != null)
                {
                    // The listing stored here is what HandleDownloadConfiguration iterates for
                    // this unit.
                    unit.SetBlockDirectoryListing(directoryListing.Items);
                    NextUnit();
                    CompleteState();
                }
            }
        }
        #endregion

        protected override void connection_Disconnected(object sender, DisconnectedEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException(nameof(e));
            }

            // A disconnect fails the connection with the event's message.
            Fail(SiteConnectionResult.Failed, e.Message);
        }

        delegate void RunConnectionHandler();

        public void unit_FileTransferComplete(Object sender, FileTransferCompleteEventArgs e)
        {
            // Adds the finished block's size only on success: 3000 bytes done plus a 2000-byte
            // block out of 12000 gives about 0.42.
            if (e.Success)
            {
                m_downloadedBytes += m_currentSetFileSize;
                Double downloadProgress = m_downloadedBytes * 1.0 / m_totalDownloadBytes;
                MySite.HandleConnectionProgress(GetStatusMessage(e.SetFile, e.UnitNumber),
                    downloadProgress);
            }
        }
        public void unit_FileTransferProgress(Object sender, FileTransferProgressEventArgs e)
        {

            // Progress within the current block is scaled by its size and added to the finished
            // bytes. With e.Progress 0.5 on a 2000-byte block after 3000 of 12000 bytes, this
            // gives (1000 + 3000) / 12000, about 0.33.
            Double downloadProgress = (e.Progress * m_currentSetFileSize + m_downloadedBytes) / m_totalDownloadBytes;
            MySite.HandleConnectionProgress(GetStatusMessage(e.File, e.Unit),
                downloadProgress);

        }

        private static string GetStatusMessage(GscConnectionState state)
        {
            // Built once under the lock, with all sixteen states given an entry. A state without
            // one falls back to its enum name.
            lock (m_stateStringLock)
            {
                if (s_gscConnectionStateStrings == null)
                {
                    s_gscConnectionStateStrings = new Dictionary<GscConnectionState, string>();
                    s_gscConnectionStateStrings.Add(GscConnectionState.CheckPassword, "Logging on");
                    s_gscConnectionStateStrings.Add(GscConnectionState.Connected, "Connected");
                    s_gscConnectionStateStrings.Add(GscConnectionState.DetermineNetworkConfiguration, "Querying units");
                    s_gscConnectionStateStrings.Add(GscConnectionState.DirectoryListing, "Querying units");
                    s_gscConnectionStateStrings.Add(GscConnectionState.DownloadConfiguration, "Downloading configuration");
                    s_gscConnectionStateStrings.Add(GscConnectionState.FindLocalUnit, "Finding local unit");
                    s_gscConnectionStateStrings.Add(GscConnectionState.Login, "Logging on");
                    s_gscConnectionStateStrings.Add(GscConnectionState.NodeAssignment, "Connecting");
                    s_gscConnectionStateStrings.Add(GscConnectionState.OpenPort, "Connecting");
                    s_gscConnectionStateStrings.Add(GscConnectionState.QueryModemVersion, "Querying units");
                    s_gscConnectionStateStrings.Add(GscConnectionState.QueryMacroStatus, "Querying units");
                    s_gscConnectionStateStrings.Add(GscConnectionState.QueryUnitStatus, "Querying units");
                    s_gscConnectionStateStrings.Add(GscConnectionState.TakeCapture, "Querying units");
                    s_gscConnectionStateStrings.Add(GscConnectionState.RequestEncryptionKey, "Logging on");
                    s_gscConnectionStateStrings.Add(GscConnectionState.RequestSerialNumber, "Querying units");
                    s_gscConnectionStateStrings.Add(GscConnectionState.Authorize, "Authorizing");
                }
            }
            if (!s_gscConnectionStateStrings.ContainsKey(state))
            {
                return state.ToString();
            }
            else
            {
                return s_gscConnectionStateStrings[state];
            }
        }

        private static String GetStatusMessage(GscConnectionState state, Int32 unitNumber)
        {
            // Appends the unit number, for example "Querying units on unit 3".
            return GetStatusMessage(state) + " on unit " + unitNumber;
        }

        private static String GetStatusMessage(SetFileName setFile, Int32 unitNumber)
        {
            // The friendly block name is lower-cased and followed by the unit number.
            return "Downloading " + SetFile.GetSetFileFriendlyName(setFile).ToLower() + " from unit " + unitNumber;
        }
    }
}
