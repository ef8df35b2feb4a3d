#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using ValreVex.Core;
using ValreVex.RemoteControls.ArcPlus.IO;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;
using ValreVex.RemoteControls.ObjectModel;

#endregion


namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// This class models a collection of ARC Plus parameters.
    /// </summary>
    public class PidDictionary : ThreadSafeKeyedCollection<Pid, ArcParameter>
    {
        /// <summary>
        /// The handler returns true for each parameter whose state should be overwritten by
        /// SetAllStates.
        /// </summary>
        internal delegate bool SetAllStatesConditionHandler(ArcParameter parameter);

        // Excluded Pids contain volatile system information that is transient, or unnecessary.
        private static readonly Pid[] s_excludedPids = new Pid[]
                                                       {
                                                           new Pid(PidParameter.CurrentIdleState),
                                                           new Pid(PidParameter.Keepalive, 0),
                                                           new Pid(PidParameter.ProgramRunning, 0)
                                                       };

        // Excluded Pid parameters are Pid params that maintain the same state information as their main param mate
        private static readonly Pid[] s_excludedPidParams = new Pid[]
                                                            {
                                                                new Pid(PidParameter.RadioFsk, 0),
                                                                new Pid(PidParameter.AcinSchedule, 0),
                                                                new Pid(PidParameter.UserRunParameter, 0),
                                                                new Pid(PidParameter.BiTimeTot, 0),
                                                                new Pid(PidParameter.AutoCauseConfig, 0),
                                                                new Pid(PidParameter.AutoAffectConfig, 0),
                                                                new Pid(PidParameter.CrBoardId, 0),
                                                                new Pid(PidParameter.SpoofIOAddress, 0),
                                                                new Pid(PidParameter.SpoofFunctionType, 0),
                                                                new Pid(PidParameter.ExtendedAcinNonVol, 0),
                                                                new Pid(PidParameter.ChronyAuthorizedServers)
                                                            };

        /// <summary>
        /// Gets or sets the unit that the PID dictionary relates to.
        /// </summary>
        public ArcUnit MyUnit { get; private set; }

        /// <summary>
        /// Constructs an instance of a PID dictionary.
        /// </summary>
        public PidDictionary()
        {
        }

        /// <summary>
        /// Constructs an instance of a PID dictionary.
        /// </summary>
        public PidDictionary(ArcUnit unit)
        {
            MyUnit = unit;
        }

        /// <summary>
        /// This event is raised whenever a PID value changes.
        /// </summary>
        public event EventHandler<PidChangedEventArgs> PidChanged;

        /// <summary>
        /// Gets or sets the version of firmware the collection is citing.
        /// </summary>
        public Version FirmwareVersion { get; set; }

        /// <summary>
        /// Gets the specified PID from the collection that uses the supplied site.
        /// </summary>
        /// <param name="parameter">The specific site parameter to retrieve.</param>
        /// <param name="settings">Defines the source of the parameter.</param>
        /// <returns>The requested PID parameter.</returns>
        public ArcParameter this[PidParameter parameter, ISettings settings]
        {
            get
            {
                if (settings == null) throw new ArgumentNullException("settings");
                return this[new Pid(parameter, settings.PidChannelNumber)];
            }
        }

        /// <summary>
        /// Gets the specified PID from the collection.
        /// </summary>
        /// <param name="parameter">The specific site parameter to retrieve.</param>
        /// <returns>The requested PID parameter.</returns>
        public ArcParameter this[PidParameter parameter]
        {
            get
            {
                return this[new Pid(parameter)];
            }
        }

        #region Pid State Aggregation
        /// <summary>
        /// Indicates whether any PID within the collection has not yet been polled.
        /// </summary>
        public bool Uninitialized
        {
            get
            {
                bool retVal = false;
                using (CreateReaderLock())
                {
                    foreach (ArcParameter arcParameter in this)
                    {
                        if (arcParameter.State == PidState.Uninitialized ||
                            arcParameter.State == PidState.BulkInitialize)
                        {
                            retVal = true;
                            break;
                        }
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Indicates whether any PID within the collection has been modified and has not yet been sent
        /// to a unit.
        /// </summary>
        public bool Dirty
        {
            get
            {
                bool retVal = false;
                using (CreateReaderLock())
                {
                    foreach (ArcParameter arcParameter in this)
                    {
                        if (arcParameter.State == PidState.Dirty)
                        {
                            retVal = true;
                            break;
                        }
                    }
                }
                return retVal;
            }
        }

        internal ArcParameter FirstUninitialized()
        {
            using (CreateReaderLock())
            {
                foreach (ArcParameter arcParameter in this)
                {
                    if (arcParameter.State == PidState.Uninitialized ||
                        arcParameter.State == PidState.BulkInitialize)
                    {
                        return arcParameter;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the top N uninitialized PIDs to facilitate bulk reading of PIDs with a single subscription.
        /// </summary>
        /// <param name="count">Number of PIDs to retrieve</param>
        public IEnumerable<ArcParameter> TopUninitialized(int count)
        {
            List<ArcParameter> result = new List<ArcParameter>();

            using (CreateReaderLock())
            {
                foreach (ArcParameter arcParameter in this)
                {
                    if (arcParameter.State == PidState.Uninitialized ||
                        arcParameter.State == PidState.BulkInitialize)
                    {
                        result.Add(arcParameter);
                    }

                    // The limit is checked on every parameter, not only on matches, so the list
                    // holds at most count entries and an empty list comes back when count is zero
                    // or less.
                    if (result.Count >= count)
                    {
                        break;
                    }
                }
            }

            return result;
        }
        #endregion

        #region Pid Registration
        /// <summary>
        /// Converts a PID that has been received from an ARC back to the PID dictionary.
        /// </summary>
        /// <param name="pid">The Pid to convert.</param>
        /// <param name="data">The Pid's data.</param>
        public void SetDataOk(Pid pid, byte[] data)
        {
            SetPid(pid, data, PidState.Ok);
        }

        /// <summary>
        /// Converts a PID that has been received from an ARC back to the PID dictionary and enables polling for this data
        /// without actually sending a subscribe message (Valid after a SetParameter succeeded in order to indicate that
        /// flash, (if not previously) is now synched or as a convenience for an owner that wants to cause polling).
        /// </summary>
        /// <param name="pid">The Pid to convert.</param>
        /// <param name="data">The Pid's data.</param>
        public void ResetData(Pid pid, byte[] data)
        {
            SetPid(pid, data, PidState.Uninitialized);
        }

        /// <summary>
        /// Converts a PID that has been received from an ARC back to the PID dictionary and enables polling for this data
        /// without actually sending a subscribe message (Valid after a SetParameter succeeded in order to indicate that
        /// flash, (if not previously) is now synched or as a convenience for an owner that wants to cause polling).
        /// </summary>
        /// <param name="pid">The Pid to convert.</param>
        public void ResetData(Pid pid)
        {
            SetPid(pid, this[pid].Data, PidState.Uninitialized);
        }

        /// <summary>
        /// Registers a PID as a candidate for being polled from a connected ARC unit.
        /// </summary>
        public void RegisterPid(Pid pid)
        {
            RegisterPid(pid, null);
        }

        private void RegisterPid(Pid pid, List<VersionPair> minimumVersion)
        {
            ArcParameter arcParameter;
            if (!Contains(pid))
            {
                arcParameter = new ArcParameter(pid, this);
                Add(arcParameter);
            }
            else
            {
                arcParameter = this[pid];
            }
            arcParameter.AddMinimumVersion(minimumVersion);
            // A parameter the current firmware does not support is marked Ok straight away so that
            // it never counts as uninitialized and is never polled.
            arcParameter.State = arcParameter.IsValidFor(FirmwareVersion) ? PidState.Uninitialized : PidState.Ok;
        }

        /// <summary>
        /// Registers a PID as a candidate for being polled from a connected ARC unit by joining
        /// a bulk get.
        /// </summary>
        private void BulkRegisterPid(Pid pid, List<VersionPair> minimumVersion)
        {
            ArcParameter arcParameter;
            if (!Contains(pid))
            {
                arcParameter = new ArcParameter(pid, this);
                Add(arcParameter);
            }
            else
            {
                arcParameter = this[pid];
            }
            arcParameter.AddMinimumVersion(minimumVersion);
            // BulkInitialize still counts as uninitialized in Uninitialized and TopUninitialized,
            // but PollUninitialized skips it, so these PIDs are only fetched through a bulk read.
            arcParameter.State = arcParameter.IsValidFor(FirmwareVersion) ? PidState.BulkInitialize : PidState.Ok;
        }

        /// <summary>
        /// Registers a PID as a candidate for being polled from a connected ARC unit that
        /// has a default value that isn't best received from the ARC.
        /// </summary>
        public void RegisterInitializedPid(Pid pid, byte[] data)
        {
            RegisterInitializedPid(pid, data, null);
        }

        private void RegisterInitializedPid(Pid pid, byte[] data, List<VersionPair> minimumVersion)
        {
            ArcParameter arcParameter;
            if (!Contains(pid))
            {
                arcParameter = new ArcParameter(pid, this);
                Add(arcParameter);
            }
            else
            {
                arcParameter = this[pid];
            }

            PidState newState = PidState.Ok;

            // When the validator rejects or repairs the data, the parameter becomes Dirty so that
            // the corrected value is written back to the unit instead of being accepted as Ok.
            if (PidValidator.Validate(pid, ref data, "Corrupt data from an archive"))
            {
                newState = PidState.Dirty;
            }

            arcParameter.AddMinimumVersion(minimumVersion);
            arcParameter.Data = data;
            arcParameter.State = newState;
            // Data that comes from an archive or from defaults counts as received even though the
            // unit never sent it.
            arcParameter.DataReceived = true;
        }
        #endregion

        #region Poll for uninitialized PIDs

        /// <summary>
        /// This method polls an ARC unit for the uninitialized PIDs within the collection.
        /// </summary>
        public void PollUninitialized(IArcConnection connection, ArcUnitNumber siteLetter)
        {
            if (connection == null) throw new ArgumentNullException("connection");
            using (CreateReaderLock())
            {
                foreach (ArcParameter arcParameter in this)
                {
                    if (arcParameter.State == PidState.Uninitialized)
                    {
                        if (arcParameter.IsValidFor(FirmwareVersion))
                        {
                            // Each PID gets its own one-shot subscription, so N uninitialized PIDs
                            // queue N messages. The state stays Uninitialized until the reply
                            // arrives through SetDataOk.
                            connection.QueueMessage(new MsgSubscribeOneShot(arcParameter.Pid), siteLetter);
                        }
                        else
                        {
                            // A PID that the firmware does not support is settled here so that
                            // later polls do not keep retrying it.
                            arcParameter.State = PidState.Ok;
                        }
                    }
                }
            }
        }
        #endregion

        #region Write dirty PIDs
        /// <summary>
        /// This method writes all of the PIDs that are currently dirty to a connected ARC unit.
        /// </summary>
        public void WriteDirty(IArcConnection connection, ArcUnitNumber siteLetter)
        {
            if (connection == null) throw new ArgumentNullException("connection");
            using (CreateReaderLock())
            {
                // DataLogStatus is set to 1 before the writes and back to 0 in
                // CommitConfigurationToFlash. The writes have to sit between the two, and the
                // commit has to come last.
                connection.QueueMessage(new MsgSetParameter(new Pid(PidParameter.DataLogStatus), new byte[] { 1 }), siteLetter);
                foreach (ArcParameter arcParameter in this)
                {
                    if (arcParameter.State == PidState.Dirty)
                    {
                        connection.QueueMessage(new MsgSetParameter(arcParameter.Pid, arcParameter.Data), siteLetter);
                        // PendingFlashWrite keeps the parameter out of later WriteDirty calls
                        // until the unit confirms the value, which normally arrives through
                        // ResetData or SetDataOk.
                        arcParameter.State = PidState.PendingFlashWrite;
                    }
                }
                // This runs even when nothing was dirty, so an empty write still queues the start
                // and commit messages.
                CommitConfigurationToFlash(connection, siteLetter);
            }
        }

        /// <summary>
        /// This method commits the configuration to flash
        /// </summary>
        /// <param name="connection">The APS connection.</param>
        /// <param name="siteLetter">The APS site.</param>
        private static void CommitConfigurationToFlash(IArcConnection connection, ArcUnitNumber siteLetter)
        {
            // Setting the value back to 0 closes the write window that WriteDirty opened with 1.
            connection.QueueMessage(new MsgSetParameter(new Pid(PidParameter.DataLogStatus), new byte[] { 0 }), siteLetter);
            // Uses a oneshot request to stimulate a response from the APS that shows flash data saving is complete
            connection.QueueMessage(new MsgSubscribeOneShot(new Pid(PidParameter.DataLogStatus)), siteLetter);
        }
        #endregion

        #region Write dirty PIDs of the specified bank
        /// <summary>
        /// This method writes all of the PIDs that are currently dirty to a connected ARC unit.
        /// </summary>
        /// <remarks>Do not use this if the database is an XML database.  Specify memory layout of PidBlockID as enumerated in PidBlockID.cs.</remarks>
        public void WriteDirty(IArcConnection connection, PidBlockID block, ArcUnitNumber siteLetter)
        {
            if (connection == null) throw new ArgumentNullException("connection");
            using (CreateReaderLock())
            {
                connection.QueueMessage(new MsgSetParameter(new Pid(PidParameter.DataLogStatus), new byte[] { 1 }), siteLetter);
                foreach (ArcParameter arcParameter in this)
                {
                    if (arcParameter.State == PidState.Dirty)
                    {
                        // Dirty parameters in other blocks keep their Dirty state and go out on a
                        // later call.
                        if (arcParameter.Pid.BlockId == block)
                        {
                            connection.QueueMessage(new MsgSetParameter(arcParameter.Pid, arcParameter.Data), siteLetter);
                            arcParameter.State = PidState.PendingFlashWrite;
                        }
                    }
                }
                CommitConfigurationToFlash(connection, siteLetter);
            }
        }
        #endregion

        #region Write dirty Parameters of the specified type
        /// <summary>
        /// This method writes all of the PIDs that are currently matching the given parameter.
        /// </summary>
        public void WriteDirty(IArcConnection connection, PidParameter pid, ArcUnitNumber siteLetter)
        {
            if (connection == null) throw new ArgumentNullException("connection");
            using (CreateReaderLock())
            {
                connection.QueueMessage(new MsgSetParameter(new Pid(PidParameter.DataLogStatus), new byte[] { 1 }), siteLetter);
                foreach (ArcParameter arcParameter in this)
                {
                    // Every parameter that matches on every channel is sent here, whatever its
                    // state, including ones that are Ok or uninitialized.
                    if (arcParameter.Pid.Parameter == pid)
                    {
                        connection.QueueMessage(new MsgSetParameter(arcParameter.Pid, arcParameter.Data), siteLetter);
                        arcParameter.State = PidState.PendingFlashWrite;
                    }
                }
                CommitConfigurationToFlash(connection, siteLetter);
            }
        }
        #endregion

        #region Write dirty PID
        /// <summary>
        /// Writes one PID whatever its state. Unlike the other overloads it takes no reader lock,
        /// and the indexer throws when the pid is absent.
        /// </summary>
        public void WriteDirty(IArcConnection connection, Pid pid, ArcUnitNumber siteLetter)
        {
            if (connection == null) throw new ArgumentNullException("connection");
            connection.QueueMessage(new MsgSetParameter(new Pid(PidParameter.DataLogStatus), new byte[] { 1 }), siteLetter);
            // The indexer throws KeyNotFoundException before anything is sent past the start
            // message when the pid is not in the collection.
            connection.QueueMessage(new MsgSetParameter(pid, this[pid].Data), siteLetter);
            this[pid].State = PidState.PendingFlashWrite;
            CommitConfigurationToFlash(connection, siteLetter);
        }
        #endregion

        /// <summary>
        /// This method reverts all of the dirty Pids to Uninitialized so that latest values from the site will be requested.
        /// </summary>
        internal void RevertChanges()
        {
            using (CreateReaderLock())
            {
                foreach (ArcParameter arcParameter in this)
                {
                    if (arcParameter.State == PidState.Dirty)
                    {
                        // The local edit is thrown away. The next PollUninitialized fetches the
                        // unit's value again and overwrites the data.
                        arcParameter.State = PidState.Uninitialized;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the state for all PIDs with an optional criteria function (which selectively filters the set with the opportunity
        /// to execute arbitrary logic and within the function it allows access to every one of the criteria, but only returns the
        /// properties implied).
        /// </summary>
        internal void SetAllStates(PidState state, SetAllStatesConditionHandler condition)
        {
            using (CreateReaderLock())
            {
                foreach (ArcParameter arcParameter in this)
                {
                    // A null condition selects every parameter.
                    if (condition == null || condition(arcParameter))
                    {
                        arcParameter.State = state;
                    }
                }
            }
        }

        /// <summary>
        /// Synonym for SetAllStates(state, null); //catch all
        /// </summary>
        internal void SetAllStates(PidState state)
        {
            SetAllStates(state, null);
        }

        #region State accessors
        /// <summary>
        /// This method gets the count of PIDs in the specified state.
        /// </summary>
        public int GetCountByState(PidState state)
        {
            return GetCountByState(state, 0, true);
        }

        /// <summary>
        /// This method gets the count of PIDs in the specified state.
        /// </summary>
        public int GetCountByState(PidState state, PidBlockID blockId)
        {
            return GetCountByState(state, blockId, false);
        }

        /// <summary>
        /// This method gets the count of Pids in the specified state.
        /// </summary>
        /// <param name="state">The Pid state to count.</param>
        /// <param name="blockId">The blockid criteria, 0 means all blockIds match</param>
        /// <param name="allBlocks">When true, blockId is ignored and all matching state Pids are counted.</param>
        /// <returns></returns>
        protected int GetCountByState(PidState state, PidBlockID blockId, bool allBlocks)
        {
            int retVal = 0;

            using (CreateReaderLock())
            {
                foreach (ArcParameter arcParameter in this)
                {
                    // With allBlocks false, only parameters whose BlockId equals blockId are
                    // counted. A blockId of 0 matches only block 0 here, not all blocks.
                    if (!allBlocks && blockId != arcParameter.Pid.BlockId)
                    {
                        continue;
                    }

                    if (arcParameter.State == state)
                    {
                        retVal++;
                    }
                }
            }

            return retVal;
        }
        #endregion

        #region Calculate State Counts
        /// <summary>
        /// This method produces a count of how many parameters have been received from an
        /// ARC+ unit.
        /// </summary>
        public int CalculateReceivedCount()
        {
            int retVal = 0;
            using (CreateReaderLock())
            {
                foreach (ArcParameter arcParameter in this)
                {
                    if (arcParameter.DataReceived)
                    {
                        retVal++;
                    }
                }
            }
            return retVal;
        }
        #endregion

        #region Read and Write PIDs as a snapshot

        /// <summary>
        /// Copies the dictionary from a array.
        /// </summary>
        /// <param name="pids">The pids.</param>
        /// <param name="readDirty">if set to <c>true</c> [read dirty].</param>
        public void CopyFrom(PidDictionary pids, bool readDirty)
        {
            foreach (ArcParameter pid in pids)
            {
                if (readDirty)
                {
                    // A parameter that already exists gets only its data replaced through SetData,
                    // and its state is left to ArcParameter. A new one is forced to Dirty so that
                    // it gets written to the unit.
                    if (Contains(pid.Pid))
                    {
                        this[pid.Pid].SetData(pid.Data);
                    }
                    else
                    {
                        RegisterInitializedPid(pid.Pid, pid.CloneData());
                        this[pid.Pid].State = PidState.Dirty;
                    }
                }
                else
                {
                    // Without readDirty, every copied parameter goes through the archive
                    // validation, and its state ends up Ok, or Dirty if the data was corrected.
                    RegisterInitializedPid(pid.Pid, pid.CloneData());
                }
            }
        }

        /// <summary>
        /// This method writes a stream of bytes containing all of the PIDs that are within the collection
        /// to the file system.
        /// </summary>
        public void WriteToFile(string path)
        {
            using (CreateReaderLock())
            {
                try
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        using (BinaryWriter bw = new BinaryWriter(ms))
                        {
                            foreach (ArcParameter arcParameter in this)
                            {
                                // Parameters with no data are left out, so a file read back does
                                // not bring back PIDs that were never received.
                                if (arcParameter.Data != null)
                                {
                                    bw.Write(arcParameter.GetBytes());
                                }
                            }
                            // The whole snapshot is built in memory first, so a failed
                            // serialization never leaves a partly written file.
                            File.WriteAllBytes(path, ms.ToArray());
                        }
                    }
                }
                catch (IOException)
                {
                    // IOException is rethrown unchanged so that only other failures get wrapped.
                    throw;
                }
                catch (Exception ex)
                {
                    throw new IOException("Unable to write to file.", ex);
                }
            }
        }

        /// <summary>
        /// This method reads a stream of bytes in from the file system and converts them into PID structures
        /// which are then added into the container collection, skipping the default set of excluded PIDs.
        /// </summary>
        public void ReadFromFile(string path)
        {
            ReadFromFile(path, s_excludedPids, s_excludedPidParams);
        }

        /// <summary>
        /// This method reads a stream of bytes in from the file system and converts them into PID structures
        /// which are then added into the container collection.
        /// </summary>
        public void ReadFromFile(string path, IList<Pid> excludedPids, IList<Pid> excludedPidParams)
        {
            if (File.Exists(path))
            {
                // The file is read up to 100 times, 100 ms apart, while another process holds it.
                // If every try fails the last IOException is rethrown.
                int tryCount = 100;

                // Multiple access methods require that we retry on IO Exception on read
                while (tryCount > 0)
                {
                    try
                    {
                        using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(path)))
                        {
                            using (BinaryReader br = new BinaryReader(ms))
                            {
                                while (ms.Position < ms.Length)
                                {
                                    // Each record is a 4-byte Pid, a 1-byte length of 0 to 255,
                                    // and then that many data bytes. A truncated record throws
                                    // EndOfStreamException, which is wrapped as "File unreadable."
                                    Pid id = new Pid(br.ReadUInt32());
                                    byte dataLength = br.ReadByte();
                                    byte[] data = new byte[dataLength];

                                    if (dataLength > 0)
                                    {
                                        data = br.ReadBytes(dataLength);
                                    }

                                    // Excluded PIDs are matched by full Pid, parameter and
                                    // channel.
                                    bool bNoError = !excludedPids.Contains(id);

                                    // All pid params with channel zero are technically not PARAMETER safe so exclude them as a total set
                                    foreach (Pid excludedParam in excludedPidParams)
                                    {
                                        // Excluded parameters are matched by Parameter alone, so
                                        // every channel of those parameters is skipped.
                                        if (excludedParam.Parameter == id.Parameter)
                                        {
                                            bNoError = false;
                                        }
                                    }

                                    //If the pid is not excluded
                                    if (bNoError)
                                    {
                                        // Records are registered while the file is still being
                                        // read, so a read that fails halfway leaves the earlier
                                        // records registered and a retry registers them a second
                                        // time.
                                        RegisterInitializedPid(id, data);
                                    }
                                }
                            }
                        }

                        // Setting the count to zero ends the retry loop after a successful read.
                        tryCount = 0;
                    }
                    catch (EndOfStreamException ex)
                    {
                        throw new IOException("File unreadable.", ex);
                    }
                    catch (IOException)
                    {
                        tryCount--;
                        if (tryCount == 0)
                        {
                            throw;
                        }
                        Thread.Sleep(100);
                    }
                    catch (Exception ex)
                    {
                        throw new IOException("File unreadable.", ex);
                    }
                }
            }
        }
        #endregion

        #region Reset polling
        /// <summary>
        /// Only DataReceived is cleared and states are left alone, so CalculateReceivedCount falls
        /// to zero without starting a poll.
        /// </summary>
        public void MarkAllNotReceived()
        {
            // This method invalidates all PIDs so they will be refreshed
            using (CreateReaderLock())
            {
                foreach (ArcParameter parameter in this)
                {
                    parameter.DataReceived = false;
                }
            }
        }
        #endregion

        #region Pid Properties
        /// <summary>
        /// Registers the PIDs described by the properties of the specified settings type for channel zero.
        /// </summary>
        public void RefreshPidProperties(Type type)
        {
            RefreshPidProperties(type, 0, 1);
        }

        /// <summary>
        /// Registers the PIDs described by the properties of the specified settings type for channel zero
        /// using their default values.
        /// </summary>
        public void CreateDefaultPidProperties(Type type)
        {
            CreateDefaultPidProperties(type, 0, 1);
        }

        /// <summary>
        /// Registers the PIDs described by the properties of the supplied settings object for its channel.
        /// </summary>
        public void RefreshPidProperties(ISettings source)
        {
            if (source == null) throw new ArgumentNullException("source");
            RefreshPidProperties(source.GetType(), source.PidChannelNumber, 1);
        }

        /// <summary>
        /// Registers the PIDs described by the properties of the supplied settings object for its channel
        /// using their default values.
        /// </summary>
        public void CreateDefaultPidProperties(ISettings source)
        {
            if (source == null) throw new ArgumentNullException("source");
            CreateDefaultPidProperties(source.GetType(), source.PidChannelNumber, 1);
        }

        /// <summary>
        /// Registers the PIDs described by the properties of the specified settings type for a range of channels.
        /// </summary>
        public void RefreshPidProperties(Type type, int startChannel, int channelCount)
        {
            SetPidProperties(type, false, startChannel, channelCount);
        }

        /// <summary>
        /// Registers the PIDs described by the properties of the specified settings type for a range of channels
        /// using their default values.
        /// </summary>
        public void CreateDefaultPidProperties(Type type, int startChannel, int channelCount)
        {
            SetPidProperties(type, true, startChannel, channelCount);
        }

        private void SetPidProperties(Type type, bool useDefault, int startChannel, int channelCount)
        {
            foreach (PidPropertyInformation information in PidPropertyInformation.GetProperties(type))
            {
                // With startChannel 2 and channelCount 3, channels 2, 3 and 4 are registered.
                for (int channel = startChannel; channel < startChannel + channelCount; channel++)
                {
                    // Unless the site behavior asks for all PIDs, only properties marked required
                    // get registered.
                    if (ArcSite.Behavior.DownloadAllPids || information.IsRequired)
                    {
                        // The cast to ushort wraps channel numbers outside 0 to 65535.
                        Pid pid = new Pid(information.Parameter, (ushort)channel);
                        // The order sets the precedence. A default value wins over bulk
                        // registration, and bulk wins over single polling. IgnoreRegistration only
                        // affects the last case.
                        if (useDefault || information.RegisterInitialized)
                        {
                            RegisterInitializedPid(pid, information.GetDefaultValue(), information.MinimumVersion);
                        }
                        else if (information.IsBulk)
                        {
                            BulkRegisterPid(pid, information.MinimumVersion);
                        }
                        else if (!information.IgnoreRegistration)
                        {
                            RegisterPid(pid, information.MinimumVersion);
                        }
                    }
                }
            }
        }
        #endregion

        #region ArcParameter Accessors
        /// <summary>
        /// This method returns an ArcParameter within the collection.  If the specified pid
        /// does not exist within the collection, one will be created and added.
        /// </summary>
        public ArcParameter GetOrCreateArcParameter(Pid pid)
        {
            if (!Contains(pid))
            {
                Add(new ArcParameter(pid, this));
            }
            return this[pid];
        }
        #endregion

        /// <summary>
        /// Extracts the key of an ARC Plus parameter.
        /// </summary>
        protected override Pid GetKeyForItem(ArcParameter item)
        {
            return item.Pid;
        }

        private void SetPid(Pid pid, byte[] data, PidState state)
        {
            // Data for a PID that is not registered is dropped without notice.
            if (Contains(pid))
            {
                if (PidValidator.Validate(pid, ref data, "Corrupt data from an ARC Plus"))
                {
                    // Data that is corrupt or corrected is marked Dirty so that the repaired value
                    // is sent back, and DataReceived stays unchanged.
                    state = PidState.Dirty;
                }

                ArcParameter arcParameter = this[pid];
                arcParameter.Data = data;
                arcParameter.State = state;
                if (state == PidState.Ok)
                {
                    arcParameter.DataReceived = true;
                }
            }
        }

        internal void OnPidChanged(ArcParameter arcParameter)
        {
            // PidChanged is read twice, so a subscriber that detaches between the check and the
            // call can cause a NullReferenceException.
            if (PidChanged != null)
            {
                PidChanged(this, new PidChangedEventArgs(arcParameter));
            }
        }
    }
}
