/*
 * Brings a newly found unit into its site through a state machine that RunConnection starts at
 * QueryUnitStatus. Each send handler either sends one query over the site connection or, in some
 * states, completes at once without sending. The matching response handler fills in the unit from
 * the reply and then completes the state. Replies count only when they have the expected packet
 * type and come from this unit's node. The configuration state downloads each block in the unit's
 * BlockDirectoryListing while this processor's packet handler is unhooked, and the Connected state
 * adds the unit to the site's units.
 */
using System;
using System.Diagnostics;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.Gsc.Configuration;
using ValreVex.RemoteControls.Gsc.IO;
using ValreVex.RemoteControls.Gsc.Protocol;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.Gsc
{
    internal class AddedUnitProcessor : GscSiteStateMachineBase
    {
        private GscUnit m_unit;
        /// <summary>
        /// Built once from the site's network number, the unit number and the site's source network
        /// and node, and used for every query.
        /// </summary>
        private PacketAddress m_packetAddress;
        /// <summary>
        /// Running total of the BlockSize values of blocks whose download reported success.
        /// </summary>
        private int m_downloadedBytes;
        /// <summary>
        /// BlockSize of the block being downloaded, set before each download so the completion
        /// handler adds the right size.
        /// </summary>
        private int m_currentSetFileSize;

        public int UnitNetworkNumber { get; protected set; }

        public AddedUnitProcessor(GscUnit unit)
            : base(unit.MySite, typeof(AddedUnitState))
        {
            m_unit = unit;
            m_packetAddress = new PacketAddress(unit.MySite.NetworkNumber, unit.UnitNumber, unit.MySite.SourceNetwork, unit.MySite.SourceNode);
        }

        public void RunConnection()
        {
            Stopwatch connectionTimer;

            connectionTimer = new Stopwatch();
            connectionTimer.Start();

            SetState(AddedUnitState.QueryUnitStatus);
            RunStateMachine();

            connectionTimer.Stop();
        }

        /// <summary>
        /// When the site tunes its response time automatically, each state prepared with a nonzero
        /// TryCount raises the site's maximum response time once.
        /// </summary>
        protected override void PrepareState()
        {
            if (MySite.AutoSetResponseTime && TryCount > 0)
                MySite.IncreaseMaxResponseTime();
        }

        private void SetState(AddedUnitState state)
        {
            SetState((int)state);
        }

        #region Sending

        [GscStateHandler((int)AddedUnitState.QueryUnitStatus)]
        public void HandleQueryUnitStatus()
        {
            // The second argument is true only from the second try on, and every send in this
            // class follows this pattern.
            MySite.Connection.SendPacket(new Packet(PacketType.QueryUnitStatus, m_packetAddress), TryCount > 1);
        }

        [GscStateHandler((int)AddedUnitState.QueryMacroStatus)]
        public void HandleQueryMacroStatus()
        {
            // Units without macros skip the query and complete the state at once.
            if (m_unit.MacroCount > 0)
                MySite.Connection.SendPacket(new Packet(PacketType.QueryMacroStatus, m_packetAddress), TryCount > 1);
            else
                CompleteState();
        }

        [GscStateHandler((int)AddedUnitState.TakeCapture)]
        public void HandleTakeCapture()
        {
            // The capture is sent only on the first try and never for Mic300 units; any retry
            // completes the state without a capture.
            if (TryCount > 1 || m_unit.Alias.UnitType == UnitType.Mic300)
                CompleteState();
            else
                MySite.Connection.SendPacket(new Packet(PacketType.TakeCapture, m_packetAddress), TryCount > 1);
        }

        [GscStateHandler((int)AddedUnitState.QueryModemVersion)]
        public void HandleQueryModemVersion()
        {
            if (m_unit.SupportsModem)
                MySite.Connection.SendPacket(new Packet(PacketType.QueryModemVersion, m_packetAddress), TryCount > 1);
            else
                CompleteState();
        }

        [GscStateHandler((int)AddedUnitState.DirectoryListing)]
        public void HandleDirectoryListing()
        {
            MySite.Connection.SendPacket(new Packet(PacketType.QueryBlockDirectoryListing, m_packetAddress), TryCount > 1);
        }

        [GscStateHandler((int)AddedUnitState.DownloadConfiguration)]
        public void HandleDownloadConfiguration()
        {
            bool firstBlock;

            // Pushes NextTry to the latest possible time so that no retry falls due while the
            // downloads below run.
            NextTry = DateTime.MaxValue;
            // The packet handler is unhooked during the downloads and hooked back afterwards, so
            // the download's packets do not reach the response handlers.
            MyConnection.PacketReceived -= connection_PacketReceived;
            m_unit.FileTransferComplete += unit_FileTransferComplete;
            // Only the first Download call gets true; the flag is cleared after every block.
            firstBlock = true;

            foreach (BlockDirectoryItem file in m_unit.BlockDirectoryListing)
            {
                m_currentSetFileSize = file.BlockSize;

                try
                {
                    // A null result calls Fail and stops the loop, while a CorruptSetFileException
                    // is swallowed and the loop goes on to the next block.
                    if (m_unit.Download(SetFile.GetSetFileName(file.BlockName), firstBlock) == null)
                    {
                        Fail();
                        break;
                    }
                }
                catch (CorruptSetFileException)
                {
                }

                firstBlock = false;
            }

            m_unit.FileTransferComplete -= unit_FileTransferComplete;
            MyConnection.PacketReceived += connection_PacketReceived;
            CompleteState();
        }

        [GscStateHandler((int)AddedUnitState.Connected)]
        public void HandleConnected()
        {
            Done = true;
            // If this method gets called, it is safe to assume that m_unit.Alias has been initialized.
            MySite.Units.Add(m_unit);
        }

        #endregion

        #region Receiving

        [GscStateResponseHandler((int)AddedUnitState.QueryModemVersion)]
        public void HandleQueryModemVersionResponse(Packet response)
        {
            ModemVersionString modemVersionString;

            modemVersionString = response as ModemVersionString;

            // Only a ModemVersionString from this unit's node completes the state; any other
            // packet is ignored and leaves the state open.
            if (modemVersionString != null && response.Address.SourceNode == m_unit.UnitNumber)
            {
                m_unit.ModemVersion = modemVersionString.Version;
                CompleteState();
            }
        }

        [GscStateResponseHandler((int)AddedUnitState.QueryUnitStatus)]
        public void HandleQueryUnitStatusResponse(Packet response)
        {
            UnitStatus unitStatus;

            unitStatus = response as UnitStatus;

            if (unitStatus != null && response.Address.SourceNode == m_unit.UnitNumber)
            {
                // MaintenanceMode takes the status's LocalControl flag, and InitializeChannels
                // runs only after all these fields are copied.
                m_unit.Alias = unitStatus.Alias;
                m_unit.FirmwareVersion = unitStatus.FirmwareVersionString;
                m_unit.UnitName = unitStatus.UnitName;
                m_unit.MaintenanceMode = unitStatus.LocalControl;
                m_unit.InitializeChannels();
                CompleteState();
            }
        }

        [GscStateResponseHandler((int)AddedUnitState.QueryMacroStatus)]
        public void HandleQueryMacroStatusResponse(Packet response)
        {
            MacroExecutionList macroList;

            macroList = response as MacroExecutionList;

            if (macroList != null && response.Address.SourceNode == m_unit.UnitNumber)
            {
                // Each macro is marked running exactly when its number is in the reply's
                // RunningMacros, so macros absent from the reply are set to not running.
                foreach (GscMacro macro in m_unit.Macros)
                    macro.SetRunning(macroList.RunningMacros.Contains(macro.MacroNumber));

                CompleteState();
            }
        }

        [GscStateResponseHandler((int)AddedUnitState.TakeCapture)]
        public void HandleTakeCaptureResponse(Packet response)
        {
            IOUpdate ioUpdate;

            ioUpdate = response as IOUpdate;

            if (ioUpdate != null && response.Address.SourceNode == m_unit.UnitNumber)
            {
                PacketHandler.HandleCaptureData(m_unit, ioUpdate.Capture);
                CompleteState();
            }
        }

        [GscStateResponseHandler((int)AddedUnitState.DirectoryListing)]
        public void HandleDirectoryListingResponse(Packet response)
        {
            BlockDirectoryListing directoryListing;

            directoryListing = response as BlockDirectoryListing;

            if (directoryListing != null && response.Address.SourceNode == m_unit.UnitNumber)
            {
                // The listing stored here is what the DownloadConfiguration state walks.
                m_unit.SetBlockDirectoryListing(directoryListing.Items);
                CompleteState();
            }
        }

        #endregion

        #region File Download

        /// <summary>
        /// Subscribed only while DownloadConfiguration runs. For example, two successful blocks of
        /// 100 and 250 bytes add 350 to m_downloadedBytes, while a failed transfer adds nothing.
        /// </summary>
        public void unit_FileTransferComplete(object sender, FileTransferCompleteEventArgs e)
        {
            if (e.Success)
                m_downloadedBytes += m_currentSetFileSize;
        }

        #endregion
    }
}
