/*
 * Models one addressable unit on a remote site. It holds the unit's set files (configuration
 * blocks) and its meter, status, command and macro channels, and it sends protocol packets through
 * the owning site's connection using the address built by CreatePacketAddress. Download and Upload
 * serialize on one FTP lock and keep the active transfer in a field so CancelFileTransfer can stop
 * it. Change notices queue block names through HandleSetFileChange, and SynchronizeNextFile drains
 * that queue one file at a time, re-queuing a file whose download fails. Channel and macro counts
 * come from the alias's unit type, and InitializeChannels builds default set files and channel
 * objects for that type, while Save and the XML constructor round-trip the unit through a
 * cache-backed XML form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using ValreVex.Core;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.Gsc.Configuration;
using ValreVex.RemoteControls.Gsc.Protocol;
using ValreVex.RemoteControls.ObjectModel;
using Microsoft.Win32;

namespace ValreVex.RemoteControls.Gsc
{
    /// <summary>
    /// Each instance belongs to one GscSite (MySite) and relies on it for the connection,
    /// response-time limits, time zone, security level and all logging settings.
    /// </summary>
    public sealed class GscUnit : Unit<GscSite>, ISupportsMacros, IUnit, ISupportsSave, IFileUploader, IRefreshable, ILocalEvents, ISupportsEvents
    {
        // IO blocks CRCs are not supported before this version
        private static readonly Version MinimumIOCrcVersion = new Version("5.2");

        public const int MaxUnitNumber = 16;

        /// <summary>
        /// Set only while a Download or Upload call runs inside m_ftpLock, and cleared when that
        /// call completes normally, so CancelFileTransfer can reach the transfer in progress.
        /// </summary>
        private Downloader m_downloader;
        private Uploader m_uploader;

        /// <summary>
        /// Serializes every set-file transfer (Download, Upload and firmware upload), so at most
        /// one downloader or uploader is active per unit; the firmware path also holds it while it
        /// swaps the site's response-time settings.
        /// </summary>
        private readonly object m_ftpLock = new object();

        public event EventHandler<FileTransferProgressEventArgs> FileTransferProgress;
        public event EventHandler<FileTransferCompleteEventArgs> FileTransferComplete;

        /// <summary>
        /// Queue of blocks reported as changed and not yet re-downloaded; HandleSetFileChange adds
        /// a block name only if it is absent, so each name appears at most once, and
        /// SynchronizeNextFile always takes index 0 first.
        /// </summary>
        private BlockModificationDictionary m_changedFiles = new BlockModificationDictionary();
        /// <summary>
        /// Guards every read and write of m_changedFiles in this class.
        /// </summary>
        private readonly object m_changedFilesLock = new object();

        #region Constructors

        /// <summary>
        /// Shared setup for both public constructors: timestamps start at DateTime.MinValue so any
        /// real update compares as newer, and every collection starts empty.
        /// </summary>
        private GscUnit(GscSite mySite)
            : base(mySite)
        {
            this.LastFullUpdate = DateTime.MinValue;
            this.LastUpdate = DateTime.MinValue;
            this.AlarmList = new GscAlarmList(this);
            this.Macros = new List<IMacro>();
            this.BlockDirectoryListing = new List<BlockDirectoryItem>();
            this.SetFiles = new SetFileCollection();
            this.EventList = new EventList(this);
        }

        /// <summary>
        /// This constructor does not call InitializeChannels, unlike the XML constructor, so
        /// channels and default set files are created only once that method is called.
        /// </summary>
        public GscUnit(GscSite mySite, int unitNumber, GscAlias alias) : this(mySite)
        {
            this.UnitNumber = unitNumber;
            this.Alias = alias;
        }

        /// <summary>
        /// Restores a unit written by Save: it reads the number and alias, rebuilds the block
        /// directory from the SetFiles children, loads cached contents for each block by passing
        /// the item's modification time to the cache lookup, and builds channels last.
        /// </summary>
        public GscUnit(GscSite mySite, IXPathNavigable xml)
            : this(mySite)
        {
            if (xml == null)
            {
                throw new ArgumentNullException("xml");
            }

            // A missing UnitNumber falls back to 0.
            this.UnitNumber = XmlProcessor.ReadValue(xml, "UnitNumber", 0);
            // Alias defaults to an empty string, so a missing or non-numeric Alias makes
            // uint.Parse throw a FormatException.
            var aliasValue = 
                uint.Parse(XmlProcessor.ReadValue(xml, "Alias", ""));
            this.Alias = new GscAlias(aliasValue);
            // SetFiles is optional; without it the directory stays empty and only the defaults
            // added by InitializeChannels are present.
            var navigator = xml.CreateNavigator().SelectSingleNode("SetFiles");
            if (navigator != null)
            {
                // Each child element is one SetFile element in the form written by
                // SaveBlockDirectoryItem.
                var iterator = navigator.SelectChildren(XPathNodeType.Element);
                while (iterator.MoveNext())
                {
                    BlockDirectoryItem item = ReadBlockDirectoryItem(iterator.Current);
                    BlockDirectoryListing.Add(item);

                    // load SetFiles from cache when available
                    var setFile = CacheManager.Read(Alias, SetFile.GetSetFileName(item.BlockName), item.ModifiedTime);

                    if (setFile != null)
                    {
                        this.SetFiles.AddOrReplace(setFile);
                    }
                }
            }

            // Runs after the cache load, so default set files are added only for kinds the cache
            // did not supply, and channel counts follow the alias just read.
            this.InitializeChannels();
        }

        #endregion

        // call this every time we get connected to the site
        public override void ResetValueReceived(bool treatAsFirstUpdate)
        {
            base.ResetValueReceived(treatAsFirstUpdate);
            // Extends the base reset to the macro list, passing on the same first-update flag.
            UnitBase.ResetValueReceived(Macros, treatAsFirstUpdate);
        }

        /// <summary>
        /// Queues a changed block for a later download. A block that is already queued keeps its
        /// original entry and modification time, so repeated notices collapse into one download.
        /// </summary>
        internal void HandleSetFileChange(BlockModification blockMod)
        {
            // SetFileName #13 is an uploaded/downloaded file only - ignore it
            if (blockMod.BlockName == SetFile.FileNames[13]) return;

            lock (m_changedFilesLock)
            {
                if (!m_changedFiles.Contains(blockMod.BlockName))
                {
                    m_changedFiles.Add(blockMod);
                }
            }
        }

        /// <summary>
        /// True while at least one changed block is still queued.
        /// </summary>
        internal bool ConfigurationSyncRequired()
        {
            lock (m_changedFilesLock)
            {
                return m_changedFiles.Count > 0;
            }
        }

        /// <summary>
        /// Drops every queued change without downloading any of them.
        /// </summary>
        internal void ResetFileChanges()
        {
            lock (m_changedFilesLock)
            {
                m_changedFiles.Clear();
            }
        }

        /// <summary>
        /// Attempts to synchronize the next changed set file
        /// </summary>
        /// <returns>true on success, false otherwise</returns>
        internal bool SynchronizeNextFile()
        {
            BlockModification mod;
            bool synchronized = false;

            // release lock while file is transferring
            lock (m_changedFilesLock)
            {
                // An empty queue also returns false, the same result as a failed download.
                if (m_changedFiles.Count == 0) return false;

                // The oldest entry is removed before the lock is released. A notice for the same
                // block that arrives during the download is therefore queued again rather than
                // discarded as a duplicate.
                mod = m_changedFiles[0];
                m_changedFiles.RemoveAt(0);
            }

            // Download stores the file in SetFiles on success and returns null on failure. It
            // takes m_ftpLock, so this call waits for any other transfer on this unit.
            SetFile setFile = Download(SetFile.GetSetFileName(mod.BlockName));
            if (setFile != null)
            {
                SetFiles.AddOrReplace(setFile);
                // The cache entry is keyed by alias and stamped with the modification time carried
                // by the change notice, not the time of the download.
                CacheManager.Update(Alias, setFile, mod.ModificationTime);
                synchronized = true;
            }
            else
            {
                HandleSetFileChange(mod);   // synchronization failed - add back to the list to retry later
            }

            return synchronized;
        }


        /// <summary>
        /// Coarse logging defers to the base implementation. Otherwise snapshots come only from the
        /// unit's capture queue, one per requested channel per capture, and the list stays empty
        /// when no captures are pending.
        /// </summary>
        public override IList<TelemetrySnapshot> GetTelemetrySnapshots(DateTime timestamp, IList<int> channels)
        {
            if (channels == null)
            {
                throw new ArgumentNullException("channels");
            }

            IList<TelemetrySnapshot> snapshots;

            // if we are requesting only the current value of each channel
            if (MySite.LoggingMethod == LoggingMethod.Coarse)
            {
                snapshots = base.GetTelemetrySnapshots(timestamp, channels);
            }
            else
            {
                snapshots = new List<TelemetrySnapshot>();

                if (CapturesPending)
                {
                    // get the capture queue for calibration information
                    var captureQueue = Download(SetFileName.CaptureQueue) as CaptureQueue;
                    if (captureQueue == null)
                    {
                        throw new FileNotFoundException();
                    }

                    foreach (Capture capture in captureQueue.Captures)
                    {
                        // A value's position in the capture is its channel number. Unrequested
                        // positions are skipped, so requesting channels {0, 2} from a capture with
                        // 4 values gives two snapshots for that capture.
                        for (int index = 0; index < capture.Values.Count; index++)
                        {
                            if (!channels.Contains(index))
                            {
                                continue;
                            }

                            var snapshot = new TelemetrySnapshot();

                            // Capture timestamps are in site-local time and are converted to UTC
                            // using the site's time zone.
                            snapshot.Timestamp = TimeZoneConverter.SiteTimeToUtc(capture.Timestamp, MySite.TimeZoneName);
                            snapshot.ChannelNumber = index;

                            // fill in meter information
                            if (MeterChannels.Contains(index))
                            {
                                var meter = (GscMeterChannel)MeterChannels[index];
                                snapshot.MeterName = meter.Label;
                                snapshot.MeterValue = meter.GetCalibratedValue(capture.Values[index].RawMeterValue);
                                snapshot.MeterUnits = meter.Units;


                                // Precedence: muted is Normal, outside the Value2 limits is
                                // Critical, and outside the Value1 limits is Warning. With
                                // Value1L=10, Value1U=90, Value2L=0 and Value2U=100, a calibrated
                                // 95 is Warning and 105 is Critical. The comparisons are strict,
                                // so a value exactly on a limit stays in the inner band.
                                if (capture.Values[index].MeterMuted)
                                {
                                    snapshot.MeterAlarmState = AlarmState.Normal;
                                }
                                else if (snapshot.MeterValue > meter.Value2U || snapshot.MeterValue < meter.Value2L)
                                {
                                    snapshot.MeterAlarmState = AlarmState.Critical;
                                }
                                else if (snapshot.MeterValue > meter.Value1U || snapshot.MeterValue < meter.Value1L)
                                {
                                    snapshot.MeterAlarmState = AlarmState.Warning;
                                }
                                else
                                {
                                    snapshot.MeterAlarmState = AlarmState.Normal;
                                }
                            }

                            // fill in status information
                            if (StatusChannels.Contains(index))
                            {
                                var status = (GscStatusChannel)StatusChannels[index];
                                // StatusValue is true when the raw input is Low, so LabelOn is
                                // shown for a low input.
                                snapshot.StatusValue = capture.Values[index].StatusValue == StatusChannelValue.Low;
                                snapshot.StatusMessage = snapshot.StatusValue ? status.LabelOn : status.LabelOff;

                                // Muted channels are Normal. Otherwise AlarmSeverityHigh applies
                                // when StatusValue is true and AlarmSeverityLow when it is false,
                                // with Critical checked before Warning.
                                if (capture.Values[index].StatusMuted)
                                {
                                    snapshot.StatusAlarmState = AlarmState.Normal;
                                }
                                else if ((status.AlarmSeverityHigh == Configuration.AlarmSeverity.Critical && snapshot.StatusValue)
                                         || (status.AlarmSeverityLow == Configuration.AlarmSeverity.Critical && !snapshot.StatusValue))
                                {
                                    snapshot.StatusAlarmState = AlarmState.Critical;
                                }
                                else if ((status.AlarmSeverityHigh == Configuration.AlarmSeverity.Warning && snapshot.StatusValue)
                                         || (status.AlarmSeverityLow == Configuration.AlarmSeverity.Warning && !snapshot.StatusValue))
                                {
                                    snapshot.StatusAlarmState = AlarmState.Warning;
                                }
                                else
                                {
                                    snapshot.StatusAlarmState = AlarmState.Normal;
                                }
                            }

                            // add completed snapshot to returned list
                            snapshots.Add(snapshot);
                        }
                    }

                    // Once every capture has been converted, the site's ClearCaptures setting
                    // decides whether the unit is told to discard its captured data.
                    if (MySite.ClearCaptures)
                    {
                        MySite.Connection.SendPacket(new Packet(PacketType.ClearCapturedData, CreatePacketAddress()));
                    }
                }
            }

            return snapshots;
        }

        #region Time Synchronization
        /// <summary>
        /// Sends the unit the current time converted to site time, together with a DST flag. The
        /// flag starts from the host's settings and is replaced by the site zone's rule whenever a
        /// site time zone is named.
        /// </summary>
        public void SynchronizeTime()
        {
            bool useDst = false;

            // check if Windows is handling Daylight Saving Time for us
            CultureInfo.CurrentCulture.ClearCachedData();   // required to update TimeZone.Local.SupportsDaylightSavingTime

            // Reads the host's DynamicDaylightTimeDisabled registry value. If the value is absent,
            // the default 0 is returned, which counts as dynamic DST enabled.
            bool supportsDynamicDst =
                (int)Registry.GetValue(
                    @"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Control\TimeZoneInformation",
                    "DynamicDaylightTimeDisabled",
                    0) == 0;

            if (TimeZoneInfo.Local.SupportsDaylightSavingTime && supportsDynamicDst)
            {
                useDst = true;
            }

            // A named site time zone wins in both directions, so useDst can become false even when
            // the host observes DST.
            if (MySite.TimeZoneName != null)
            {
                useDst = TimeZoneConverter.UsesDst(MySite.TimeZoneName);
            }

            var dt = TimeZoneConverter.LocalTimeToSiteTime(DateTime.Now, MySite.TimeZoneName, useDst);
            MySite.Connection.SendPacket(
                new GetSetDateTime(CreatePacketAddress(), dt, (byte)(dt.DayOfWeek + 1), useDst));
        }
        #endregion
            
        /// <summary>
        /// Accepts 1 to 8 characters, encrypts the password with the site's LastEncryptionKey as it
        /// stands at call time, and sends it in a SetPassword packet.
        /// </summary>
        public void SetPassword(string password)
        {
            if (password == null)
            {
                throw new ArgumentNullException("password");
            }
            if (password.Length == 0 || password.Length > 8)
            {
                throw new ArgumentOutOfRangeException(
                    "password",
                    "Password must be between 1 and " + 8 + " characters long.");
            }

            MySite.Connection.SendPacket(
                new SetPassword(
                    CreatePacketAddress(),
                    GscSecurity.Encrypt(password, MySite.LastEncryptionKey)));
        }

        internal void PollMacroStatus()
        {
            this.MySite.Connection.SendPacket(
                new Packet(PacketType.MacroInformationRequest, this.CreatePacketAddress()));

            // The flag is cleared as soon as the request has been sent, not when a reply arrives.
            ForcePollMacros = false;
        }

        /// <summary>
        /// Replaces the directory with clones of the given items, leaving out names on the site's
        /// ignored list, so later changes to the caller's items do not reach this unit. For
        /// example, three items of which one is ignored leave two entries.
        /// </summary>
        internal void SetBlockDirectoryListing(ICollection<BlockDirectoryItem> listing)
        {
            BlockDirectoryListing.Clear();
            // exclude set files on the site's ignored list
            foreach (BlockDirectoryItem item in listing)
            {
                if (!MySite.IgnoredSetFiles.Contains(SetFile.GetSetFileName(item.BlockName)))
                {
                    BlockDirectoryListing.Add((BlockDirectoryItem)item.Clone());
                }
            }
        }

        public SetFile Download(SetFileName setFileName)
        {
            return Download(setFileName, true);
        }

        /// <summary>
        /// Returns null if the transfer fails. On success the file replaces any entry of the same
        /// name in SetFiles, and an alarm queue also reloads AlarmList; the cache is not written
        /// here.
        /// </summary>
        public SetFile Download(SetFileName setFileName, bool resetResponseTime)
        {
            SetFile setFile = null;

            lock (m_ftpLock)
            {
                // The limit is raised only in auto response-time mode and only when the caller
                // asks for it, and the raised limit stays in effect after this call.
                if (resetResponseTime && MySite.AutoSetResponseTime)
                {
                    this.MySite.MaxResponseTime = 5000; // 5s to handle FTP login
                }

                // Kept in a field so CancelFileTransfer can reach it while Download is blocked
                // inside the transfer.
                this.m_downloader = new Downloader(setFileName, this);

                if (this.m_downloader.Download())
                {
                    setFile = SetFile.CreateSetFile(setFileName, this.m_downloader.GetData());
                    this.SetFiles.AddOrReplace(setFile);

                    if (setFile.Name == SetFileName.AlarmQueue)
                    {
                        this.AlarmList.LoadAlarmList((AlarmQueue)setFile);
                    }
                }

                this.m_downloader = null;
            }

            return setFile;
        }

        /// <summary>
        /// Sends the in-memory copy of a set file, which must already be in SetFiles and implement
        /// IWritable. The whole call runs under the FTP lock.
        /// </summary>
        public void Upload(SetFileName setFileName)
        {
            lock (m_ftpLock)
            {
                if (!SetFiles.Contains(setFileName))
                {
                    throw new FileNotFoundException();
                }

                SetFile writingFile = SetFiles[setFileName];
                var writable = writingFile as IWritable;
                if (writable == null)
                {
                    throw new ArgumentException("Set file is not writable", "setFileName");
                }

                this.m_uploader = new Uploader(setFileName, writable, this);

                // this timestamp will be the cached modification time if upload successful
                DateTime fileTime = this.m_uploader.FileModifiedTime;

                // If Upload throws, the cache update and the field reset below it do not run.
                this.m_uploader.Upload();

                // update cached version on success
                CacheManager.Update(Alias, writingFile, fileTime);
                this.m_uploader = null;
            }
        }

        /// <summary>
        /// Runs the firmware upload on a thread-pool thread through the delegate's BeginInvoke,
        /// passing the delegate as state so the callback can call EndInvoke; EndInvoke rethrows any
        /// exception from the worker on the callback thread.
        /// </summary>
        public IAsyncResult BeginUploadGLinkFirmware(byte[] data)
        {
            UploadGLinkFirmwareHandler asyncWorker = UploadGLinkFirmware;

            return asyncWorker.BeginInvoke(data, EndUploadGLinkFirmware, asyncWorker);
        }

        private void EndUploadGLinkFirmware(IAsyncResult result)
        {
            ((UploadGLinkFirmwareHandler)result.AsyncState).EndInvoke(result);
        }

        /// <summary>
        /// Refuses the unit types for which IsGLink is false. For the transfer, the site is
        /// switched to a fixed 10-second manual response limit, and the old settings are restored
        /// in finally even when the upload throws.
        /// </summary>
        private void UploadGLinkFirmware(byte[] data)
        {
            // throw exception for!!! maintenance and hardware units
            if (!IsGLink())
            {
                throw new InvalidOperationException();
            }

            // The lock is taken after the type check, so a refused unit never waits for another
            // unit transfer to finish.
            lock (m_ftpLock)
            {
                bool oldAuto = this.MySite.AutoSetResponseTime;
                int oldTime = this.MySite.MaxResponseTime;
                this.MySite.AutoSetResponseTime = false;
                this.MySite.MaxResponseTime = 10000;    // firmware takes a long time to respond

                try
                {
                    this.m_uploader = new Uploader(SetFileName.ApplicationBlock, data, this);
                    this.m_uploader.Upload();
                    this.m_uploader = null;
                }
                finally
                {
                    this.MySite.MaxResponseTime = oldTime;
                    this.MySite.AutoSetResponseTime = oldAuto;
                }
            }
        }

        private delegate void UploadGLinkFirmwareHandler(byte[] data);

        /// <summary>
        /// Cancels whichever transfer is in progress. It reads the fields without taking m_ftpLock,
        /// because that lock is held for the whole transfer.
        /// </summary>
        public void CancelFileTransfer()
        {
            if (this.m_downloader != null)
            {
                this.m_downloader.Cancel();
            }

            if (this.m_uploader != null)
            {
                this.m_uploader.Cancel();
            }
        }

        /// <returns>the total amount of telemetry configuration for the unit</returns>
        public int GetTotalConfigurationSize()
        {
            // Sums BlockSize over every item in BlockDirectoryListing; an empty listing gives 0.
            int size = 0;
            foreach (BlockDirectoryItem item in BlockDirectoryListing)
            {
                size += item.BlockSize;
            }
            
            return size;
        }

        public override string ToString()
        {
            if (!string.IsNullOrEmpty(UnitName))
            {
                return UnitName;
            }

            return "Unit " + UnitNumber;
        }

        #region Accessors

        /// <summary>
        /// Set in the constructor and afterwards only through ChangeUnitNumber.
        /// </summary>
        public int UnitNumber { get; private set; }

        /// <summary>
        /// The alias decides the unit type behind every count and capability below, and it also
        /// supplies UnitId; assigning it does not rebuild channels until InitializeChannels runs.
        /// </summary>
        public GscAlias Alias { get; set; }

        public string FirmwareVersion { get; set; }

        public string ModemVersion { get; set; }

        public ICollection<BlockDirectoryItem> BlockDirectoryListing { get; private set; }

        public SetFileCollection SetFiles { get; private set; }

        /// <summary>
        /// Timestamp returned from RequestForAllDataPacket
        /// </summary>
        public DateTime LastFullUpdate { get; internal set; }

        /// <summary>
        /// Last time site was received for any packet
        /// </summary>
        public DateTime LastUpdate { get; internal set; }

        public IList<IMacro> Macros { get; private set; }

        internal bool PollMacros { get; set; }

        internal bool ForcePollMacros { get; set; }

        /// <summary>
        /// Set by TakeCapture; GetTelemetrySnapshots reads the capture queue only while this is
        /// true.
        /// </summary>
        public bool CapturesPending { get; internal set; }

        /// <summary>
        /// True only for Hardware or AnalogInput units whose firmware is at least 5.2.
        /// FirmwareVersion is parsed by System.Version, so "5.10" reads as minor 10 and compares
        /// above 5.2.
        /// </summary>
        public bool SupportsCrc
        {
            get
            {
                return (this.Alias.UnitType == UnitType.Hardware
                        || this.Alias.UnitType == UnitType.AnalogInput)
                        && new Version(this.FirmwareVersion) >= MinimumIOCrcVersion;
            }
        }

        /// <summary>
        /// Commands are refused only at the LocalReadOnly security level.
        /// </summary>
        public override bool CommandsAllowed
        {
            get
            {
                return MySite.ActiveUserLevel != SecurityLevel.LocalReadOnly;
            }
        }

        /// <summary>
        /// Every UnitType value other than the three listed counts as GLink.
        /// </summary>
        public bool IsGLink()
        {
            switch (this.Alias.UnitType)
            {
                case UnitType.AnalogInput:
                case UnitType.Maintenance:
                case UnitType.Hardware: 
                    return false;
                default: 
                    return true;
            }
        }

        /// <summary>
        /// Exposes the base AlarmList typed as GscAlarmList. The constructor sets it, and Download
        /// of the alarm queue reloads it.
        /// </summary>
        public GscAlarmList AlarmList
        {
            get { return (GscAlarmList)base.AlarmList; }

            private set { base.AlarmList = value; }
        }

        /// <summary>
        /// The getter derives the id from the alias value, while the setter forwards to the base.
        /// </summary>
        public override int UnitId
        {
            get
            {
                return (int)this.Alias.Value;
            }
            set
            {
                base.UnitId = value;
            }
        }

        /// <summary>
        /// Meter counts per unit type: AnalogInput has 8 meters and Hardware 16, while AnalogModem
        /// has 0 meters even though it has 8 status and 8 command channels.
        /// </summary>
        public int MeterChannelCount
        {
            get
            {
                switch (this.Alias.UnitType)
                {
                    case UnitType.DigitalInput:
                    case UnitType.DigitalModem:
                        return 4;

                    case UnitType.AnalogInput:
                        return 8;

                    case UnitType.AlarmPanel:
                    case UnitType.ComputerInterface:
                    case UnitType.Hardware:
                        return 16;

                    default:
                        return 0;
                }
            }
        }

        public int StatusChannelCount
        {
            get
            {
                switch (this.Alias.UnitType)
                {
                    case UnitType.DigitalInput:
                        return 4;

                    case UnitType.AnalogInput:
                    case UnitType.AnalogModem:
                        return 8;

                    case UnitType.AlarmPanel:
                    case UnitType.ComputerInterface:
                    case UnitType.Hardware:
                        return 16;

                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// Uses the same per-type counts as StatusChannelCount.
        /// </summary>
        public int CommandChannelCount
        {
            get
            {
                switch (this.Alias.UnitType)
                {
                    case UnitType.DigitalInput:
                        return 4;

                    case UnitType.AnalogInput:
                    case UnitType.AnalogModem:
                        return 8;

                    case UnitType.AlarmPanel:
                    case UnitType.ComputerInterface:
                    case UnitType.Hardware:
                        return 16;
                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// Only Hardware and AnalogInput units have macros, 32 each.
        /// </summary>
        public int MacroCount
        {
            get
            {
                switch (this.Alias.UnitType)
                {
                    case UnitType.Hardware:
                    case UnitType.AnalogInput:
                        return 32;

                    default:
                        return 0;
                }
            }
        }

        public override int ChannelCount
        {
            get
            {
                // Takes the largest of the three counts. For a DigitalModem this is max(0 status,
                // 4 meter, 0 command) = 4.
                return Math.Max(
                    Math.Max(
                        this.StatusChannelCount,
                        this.MeterChannelCount),
                    this.CommandChannelCount);
            }

            set
            {
                base.ChannelCount = value;
            }
        }

        public bool SupportsModem
        {
            get
            {
                switch (Alias.UnitType)
                {
                    case UnitType.Hardware:
                    case UnitType.AnalogInput:
                    case UnitType.Maintenance:
                        return true;
                    default:
                        return false;
                }
            }
        }

        // Set-File #0 unit name preferred to cached preferred name
        public override string UnitName
        {
            get
            {
                string name = SetFiles.Contains(SetFileName.UnitName)
                                  ? ((SiteUnitName)SetFiles[SetFileName.UnitName]).UnitName
                                  : base.UnitName;

                // Empty or missing names fall back to "Unit N", so this getter never returns null
                // or an empty string.
                if (!string.IsNullOrEmpty(name))
                {
                    return name;
                }
                
                return "Unit " + UnitNumber;
            }
            set
            {
                // Mirrors the getter: it edits the loaded UnitName set file when present and the
                // base name otherwise. The edit is not uploaded here.
                if (SetFiles.Contains(SetFileName.UnitName))
                {
                    ((SiteUnitName)SetFiles[SetFileName.UnitName]).UnitName = value;
                }
                else
                {
                    base.UnitName = value;
                }
            }
        }

        public override string NetworkName
        {
            get
            {
                return MySite.NetworkName;
            }
        }
        #endregion

        /// <summary>
        /// Any channel or macro list whose size differs from the count for the current unit type is
        /// cleared and refilled with index-numbered objects, and lists of the right size are kept.
        /// Default set files are added only for kinds this type uses and only when missing, so a
        /// second call changes nothing.
        /// </summary>
        public void InitializeChannels()
        {
            if (this.MeterChannelCount != this.MeterChannels.Count)
            {
                this.MeterChannels.Clear();
            }

            if (this.StatusChannelCount != this.StatusChannels.Count)
            {
                this.StatusChannels.Clear();
            }

            if (this.CommandChannelCount != this.CommandChannels.Count)
            {
                this.CommandChannels.Clear();
            }

            if (this.MacroCount != this.Macros.Count)
            {
                this.Macros.Clear();
            }

            // must have display settings to display meter and status values
            if ((this.MeterChannelCount + this.StatusChannelCount) > 0
                && !this.SetFiles.Contains(SetFileName.DisplaySettings))
            {
                this.SetFiles.AddOrReplace(DisplaySettings.CreateDefaultDisplaySettings());
            }

            // must have meter file to get any analog meter measurement
            if (this.MeterChannelCount > 0 
                && !this.SetFiles.Contains(SetFileName.Meters))
            {
                this.SetFiles.AddOrReplace(Meters.CreateDefaultMeters());
            }

            // add channels for meters
            if (this.MeterChannels.Count == 0)
            {
                for (int index = 0; index < this.MeterChannelCount; index++)
                {
                    this.MeterChannels.Add(new GscMeterChannel(this, index));
                }
            }

            // must have status channels to get any digital status
            if (this.StatusChannelCount > 0
                && !this.SetFiles.Contains(SetFileName.Status))
            {
                this.SetFiles.AddOrReplace(Status.CreateDefaultStatus());
            }

            // add channels for status
            if (this.StatusChannels.Count == 0)
            {
                for (int index = 0; index < this.StatusChannelCount; index++)
                {
                    this.StatusChannels.Add(new GscStatusChannel(this, index));
                }
            }

            // must have command channels to get any digital status
            if (this.CommandChannelCount > 0
                && !this.SetFiles.Contains(SetFileName.Command))
            {
                this.SetFiles.AddOrReplace(Commands.CreateDefaultCommands());
            }

            // add channels for commands
            if (this.CommandChannels.Count == 0)
            {
                for (int index = 0; index < this.CommandChannelCount; index++)
                {
                    this.CommandChannels.Add(new GscCommandChannel(this, index));
                }
            }

			// must have macros to run them
            if (this.MacroCount > 0
                && !this.SetFiles.Contains(SetFileName.Macros))
            {
                var macros = new Configuration.Macros(new byte[64]);
                this.SetFiles.AddOrReplace(macros);
            }

            // add channels for macros
			if (this.Macros.Count == 0)
			{
                for (int index = 0; index < this.MacroCount; index++)
                {
                    this.Macros.Add(new GscMacro(this, index));
                }
			}
        }

        /// <summary>
        /// Changes only the number. Packets addressed afterwards use it, but channels and set files
        /// are left as they are.
        /// </summary>
        internal void ChangeUnitNumber(int unitNumber)
        {
            this.UnitNumber = unitNumber;
        }

        #region Helper Functions

        public PacketAddress CreatePacketAddress()
        {
            // Every packet sent for this unit carries the site's network number and this unit's
            // number, plus the site's source network and node.
            return new PacketAddress(
                MySite.NetworkNumber,
                this.UnitNumber,
                MySite.SourceNetwork,
                MySite.SourceNode);
        }

        /// <summary>
        /// The event arguments carry the unit number with the set file name, so one handler can
        /// follow transfers on several units.
        /// </summary>
        public void OnFileTransferProgress(SetFileName setFile, double progress)
        {
            if (this.FileTransferProgress != null)
            {
                this.FileTransferProgress(this, new FileTransferProgressEventArgs(this.UnitNumber, setFile, progress));
            }
        }

        public void OnFileTransferComplete(SetFileName setFile, bool success)
        {
            if (this.FileTransferComplete != null)
            {
                this.FileTransferComplete(this, new FileTransferCompleteEventArgs(success, this.UnitNumber, setFile));
            }
        }

        #endregion

        #region ILoggedDevice<TelemetrySnapshot> Members

        /// <summary>
        /// Logging values live on the site, so all units on a site share one LastLog, NextLog,
        /// interval and enabled flag; setting one through any unit changes it for all of them.
        /// </summary>
        public override DateTime LastLog
        {
            get
            {
                return MySite.LastLog;
            }
            set
            {
                MySite.LastLog = value;
            }
        }

        public override bool LoggingEnabled
        {
            get
            {
                return MySite.LoggingEnabled;
            }
            set
            {
                MySite.LoggingEnabled = value;
            }
        }

        public override int LoggingInterval
        {
            get
            {
                return MySite.LoggingInterval;
            }
            set
            {
                MySite.LoggingInterval = value;
            }
        }

        public override DateTime NextLog
        {
            get
            {
                return MySite.NextLog;
            }
            set
            {
                MySite.NextLog = value;
            }
        }
        #endregion

        /// <summary>
        /// Does nothing unless the site is connected. When connected, it sends the capture command
        /// and marks captures pending immediately after sending.
        /// </summary>
        public void TakeCapture()
        {
            if (((RemoteControlSiteBase)MySite).SiteConnectionState == SiteConnectionState.Connected)
            {
                MySite.Connection.SendPacket(
                    new CommandRequest(CreatePacketAddress(), new GscCommand(GscCommandType.TakeCapture)));
                CapturesPending = true;
            }
        }

        /// <summary>
        /// Retries up to MaxPacketAttempts times, throwing TimeoutException if no attempt succeeds.
        /// Each attempt sends a refresh and waits until LastFullUpdate reaches the attempt's start
        /// time or MaxResponseTime passes, so 3 attempts at 2000 ms wait about 6 s at most, and 0
        /// attempts throw at once.
        /// </summary>
        public override void GetCurrentChannelValues()
        {
            bool succeeded = false;

            for(int attempt = 0; attempt < MySite.MaxPacketAttempts; attempt++)
            {
                var timeout = DateTime.Now.AddMilliseconds(MySite.MaxResponseTime);
                var startTime = DateTime.Now;

                RequestRefresh();

                // The loop polls without sleeping, so it ends before the timeout only if another
                // thread updates LastFullUpdate.
                while (LastFullUpdate < startTime)
                {
                    if (DateTime.Now > timeout) break;
                }

                if (LastFullUpdate >= startTime)
                {
                    succeeded = true;
                    break;
                }
            }

            if (!succeeded)
            {
                throw new TimeoutException();
            }
        }

        public void RequestRefresh()
        {
            MySite.Connection.SendPacket(
                new Packet(PacketType.RequestForAllData, this.CreatePacketAddress()));
        }

        #region ISupportsSave Members

        /// <summary>
        /// Writes one Unit element with Alias, UnitNumber and a SetFiles list of directory entries
        /// only. Set file contents are not written, which is why the XML constructor refills them
        /// from the cache.
        /// </summary>
        public void Save(XmlWriter xml)
        {
            if (xml == null)
            {
                throw new ArgumentNullException("xml");
            }

            xml.WriteStartElement("Unit");
            XmlProcessor.AddSetting(xml, "Alias", Alias.Value.ToString());
            XmlProcessor.AddSetting(xml, "UnitNumber", UnitNumber);

            xml.WriteStartElement("SetFiles");

            foreach (BlockDirectoryItem item in this.BlockDirectoryListing)
            {
                SaveBlockDirectoryItem(item, xml);
            }

            xml.WriteEndElement();
            xml.WriteEndElement();
        }

        private static void SaveBlockDirectoryItem(BlockDirectoryItem item, XmlWriter xml)
        {
            xml.WriteStartElement("SetFile");
            XmlProcessor.AddSetting(xml, "Name", item.BlockName);
            // Size is written as an int and read back as an int before being narrowed to ushort in
            // ReadBlockDirectoryItem.
            XmlProcessor.AddSetting(xml, "Size", (int)item.BlockSize);
            XmlProcessor.AddSetting(xml, "ModifiedDate", item.ModifiedTime);

            xml.WriteEndElement();
        }

        /// <summary>
        /// Missing fields default to an empty name, size 0 and DateTime.MinValue. The ushort cast
        /// keeps only the low 16 bits in the default unchecked context, so a size of 65536 becomes
        /// 0.
        /// </summary>
        private static BlockDirectoryItem ReadBlockDirectoryItem(IXPathNavigable xml)
        {
            var name = XmlProcessor.ReadValue(xml, "Name", "");
            var length = XmlProcessor.ReadValue(xml, "Size", 0);
            var date = XmlProcessor.ReadValue(xml, "ModifiedDate", DateTime.MinValue);

            return new BlockDirectoryItem(name, date, (ushort)length);
        }

        #endregion

        #region ISupportsEvents Members

        /// <summary>
        /// Created in the constructor, bound to this unit, and not replaced afterwards.
        /// </summary>
        public IEventList EventList { get; private set; }

        #endregion
    }
}
