using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using System.Xml;
using System.Xml.XPath;

using ValreVex.Core;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ArcPlus.IO;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;
using ValreVex.Core.ApplicationEvents;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// A running instance of an Arc Plus Remote Control.
    /// </summary>
    public sealed class ArcPlusUnit : ArcUnit, ISupportsPolling, ICaptureable, ISupportsMacros, ISupportsEvents
    {
        #region Variables

        /// <summary>
        /// Signature shared by every cell of alarmGrid, so each action receives the unit, the
        /// channel and both regions.
        /// </summary>
        delegate void MeterAlarmAction(ArcPlusUnit unit, ArcPlusMeterChannel chan, MeterAlarmRegion oldRegion, MeterAlarmRegion newRegion);

        delegate void StatusAlarmAction(ArcPlusUnit unit, ArcPlusStatusChannel chan, StatusAlarmRegion oldRegion, StatusAlarmRegion newRegion);

        private bool m_macrosCreated;

        private bool m_timersCreated;

        /// <summary>
        /// Only holds data while GetCaptureSnapshots runs; CaptureDataUpdate writes into it and
        /// needs it to exist.
        /// </summary>
        private PidDictionary m_CaptureData;

        private bool m_downloadAlarmsRequired;

        public bool m_downloadingAlarms;

        public static Version CustomVocabularyVersion = new Version(5, 0, 1, 15);

        public static Version CloudServiceEmailVersion = new Version(5, 0, 2, 0);

        public static Version AlarmOnLostPlusXVersion = new Version(5, 0, 3, 0);

        public static Version LongLabelVersion = new Version(5, 0, 4, 0);

        public static Version AlarmActionsVersion = new Version(5, 0, 10, 0);

        public static Version OnlineActionsVersion = new Version(5, 0, 14, 0);

        public static Version CapturePartialSeconds = new Version(5, 0, 16, 6);

        public static Version IncreaseChannelBanksVersion = new Version(5, 0, 17, 0);

        public static Version ArcadiaLicenseVersion = new Version(5, 0, 19, 5);

        public static Version FullSerialNumberVersion = new Version(5, 0, 19, 2);

        /// <summary>
        /// Length of the no-progress window in PollCaptureLogs, not a cap on the whole download.
        /// </summary>
        private static int CaptureDownloadTimeoutSeconds = 20;

        /// <summary>
        /// Timers are numbered 0-63.
        /// </summary>
        private static int TimerCount = 64;

        /// <summary>
        /// Static, so it is shared by every unit instance in the process.
        /// </summary>
        private static object sync = new object();

        private const int SizeOfAuthorization = 19;

        private const string CaptureAuthMinimumVersion = "5.0.8.0";

        private const int SizeOfUInt32 = 4;

        private const int SizeOfUInt16 = 2;

        private const int SizeOfByte = 1;

        private const int SizeOfBool = 1;

        private const string CaptureMinimumVersion = "5.0.6.0";

        /// <summary>
        /// Channels per capture block. The block offsets in GetCaptureSnapshots are 0, 87 and 174.
        /// </summary>
        private const int MaxChannelsInLogDownload = 87;

        #endregion

        #region Class Members

        #region Hardware Specific
        // LED's, VFD
        /// <summary>
        /// value to turn VFD off
        /// </summary>
        public const int VfdOff = 16;

        /// <summary>
        /// value to dim VFD
        /// </summary>
        public const int VfdDim = 11;

        /// <summary>
        /// value to turn VFD on
        /// </summary>
        public const int VfdFullOn = 0x00;

        /// <summary>
        /// Gets or sets the front panel LEDs.
        /// </summary>
        /// <value>The front panel LEDs.</value>
        public ArcPlusSettingsCollection<Led> FrontPanelLeds { get; private set; }

        // The Esi maintains contact information and settings for the EMUs
        /// <summary>
        /// Gets or sets the esi settings.
        /// </summary>
        /// <value>The esi settings.</value>
        public EsiSettings EsiSettings { get; set; }

        /// <summary>
        /// Gets or sets the snmp settings.
        /// </summary>
        /// <value>The snmp settings.</value>
        public SnmpSettings SnmpSettings { get; set; }

        /// <summary>
        /// Gets or sets the snmp manager.
        /// </summary>
        /// <value>The snmp manager.</value>
        public SnmpAsManagerSettings SnmpAsManager { get; set; }

        public ArcPlusSettingsCollection<ApiSettings> ApiSetting { get; private set; }

        public JetStorage Jet { get; set; }

        /// <summary>
        /// Gets or sets the email settings.
        /// </summary>
        /// <value>The email settings.</value>
        public EmailSettings EmailSettings { get; set; }

        /// <summary>
        /// Gets or sets the time settings.
        /// </summary>
        /// <value>The time settings.</value>
        public TimeSettings TimeSettings { get; set; }
        #endregion

        #region Operational Settings
        // User settings
        /// <summary>
        /// Gets or sets the user list.
        /// </summary>
        /// <value>The user list.</value>
        public ArcPlusSettingsCollection<User> UserList { get; private set; }

        /// <summary>
        /// Gets or sets the macro messages.
        /// </summary>
        /// <value>The macro messages.</value>
        public UserMessageCollection<MacroMessage> MacroMessages { get; private set; }

        // User defined Names
        /// <summary>
        /// Gets or sets the macro variable names.
        /// </summary>
        /// <value>The macro variable names.</value>
        public ArcPlusSettingsCollection<MacroVariableName> MacroVariableNames { get; private set; }

        // Alarm Templates
        /// <summary>
        /// Gets or sets the alarm user messages.
        /// </summary>
        /// <value>The alarm user messages.</value>
        public UserMessageCollection<UserMessage> AlarmUserMessages { get; private set; }

        /// <summary>
        /// Gets or sets the plus X devices.
        /// </summary>
        /// <value>The plus X devices.</value>
        public ArcPlusSettingsCollection<PlusXDevice> PlusXDevices { get; private set; }

        /// <summary>The PLUS-X device with that index, or null; channels find the device they are bound to.</summary>
        public PlusXDevice FindPlusXDevice(byte deviceIndex)
        {
            foreach (PlusXDevice device in PlusXDevices)
            {
                if (device.DeviceIndex == deviceIndex)
                    return device;
            }
            return null;
        }
        #endregion

        #region Macro Calendar
        /// <summary>
        /// Gets or sets the macro calendar.
        /// </summary>
        /// <value>The macro calendar.</value>
        public MacroCalendar MacroCalendar { get; set; }
        #endregion

        #region Network Settings
        /// <summary>
        /// Gets or sets the network settings.
        /// </summary>
        /// <value>The network settings.</value>
        public NetworkSettings NetworkSettings { get; set; }
        #endregion

        #region Email/dialout Controls
        /// <summary>
        /// Gets or sets the email templates.
        /// </summary>
        /// <value>The email templates.</value>
        public ArcPlusSettingsCollection<EmailTemplate> EmailTemplates { get; private set; }

        /// <summary>
        /// Gets or sets the channel banks.
        /// </summary>
        /// <value>The channel banks.</value>
        public ChannelBankCollection ChannelBanks { get; private set; }
        #endregion

        /// <summary>
        /// Gets or sets the timer channels.
        /// </summary>
        /// <value>The timer channels.</value>
        public ArcPlusSettingsCollection<ArcPlusTimerChannel> TimerChannels { get; private set; }

        /// <summary>
        /// With an unreadable firmware PID this is true, since FirmwareVersion then returns
        /// 5.0.19.5.
        /// </summary>
        public bool SupportsJet { get { return FirmwareVersion >= new Version(2, 2, 0, 0); } }
        #endregion

        /// <summary>
        /// Gets or sets the capture auth.
        /// </summary>
        /// <value>The capture auth.</value>
        [PidProperty(PidParameter.CaptureAuthorization, SizeOfAuthorization, CaptureAuthMinimumVersion)]
        [RequiredPidProperty]
        public string CaptureAuthorization
        {
            get { return ArcData[PidParameter.CaptureAuthorization].ToString(); }
            set { ArcData[PidParameter.CaptureAuthorization].SetData(value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [capture enable].
        /// </summary>
        /// <value><c>true</c> if [capture enable]; otherwise, <c>false</c>.</value>
        [PidProperty(PidParameter.CaptureEnable, SizeOfBool, CaptureMinimumVersion)]
        [RequiredPidProperty]
        public bool CaptureEnable
        {
            get { return ArcData[PidParameter.CaptureEnable].ToBool(); }
            set { ArcData[PidParameter.CaptureEnable].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the capture period.
        /// </summary>
        /// <value>The capture period.</value>
        [PidProperty(PidParameter.CapturePeriod, SizeOfUInt16, CaptureMinimumVersion)]
        [RequiredPidProperty]
        public UInt16 CapturePeriod
        {
            get { return ArcData[PidParameter.CapturePeriod].ToUInt16(); }
            set { ArcData[PidParameter.CapturePeriod].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the capture highest channel.
        /// </summary>
        /// <value>The capture highest channel.</value>
        [PidProperty(PidParameter.CaptureHighestChannel, SizeOfByte, CaptureMinimumVersion)]
        [RequiredPidProperty]
        public byte CaptureHighestChannel
        {
            get { return ArcData[PidParameter.CaptureHighestChannel].ToByte(); }
            set { ArcData[PidParameter.CaptureHighestChannel].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the event list filter.
        /// </summary>
        /// <value>The event list filter.</value>
        [PidProperty(PidParameter.EventListFilter, SizeOfUInt32)]
        public uint EventListFilter
        {
            get { return ArcData[PidParameter.EventListFilter].ToUInt32(); }
            set { ArcData[PidParameter.EventListFilter].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the master email list.
        /// </summary>
        /// <value>The master email list.</value>
        [PidProperty(PidParameter.MasterEmailList, SizeOfByte)]
        public byte MasterEmailList
        {
            get { return ArcData[PidParameter.MasterEmailList].ToByte(); }
            set { ArcData[PidParameter.MasterEmailList].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the VFD on brightness.
        /// </summary>
        /// <value>The VFD on brightness.</value>
        [PidProperty(PidParameter.MenuVfdOn, SizeOfByte)]
        public byte VfdOnBrightness
        {
            get { return ArcData[PidParameter.MenuVfdOn].ToByte(); }
            set { ArcData[PidParameter.MenuVfdOn].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the VFD off brightness.
        /// </summary>
        /// <value>The VFD off brightness.</value>
        [PidProperty(PidParameter.MenuVfdOff, SizeOfByte)]
        public byte VfdOffBrightness
        {
            get { return ArcData[PidParameter.MenuVfdOff].ToByte(); }
            set { ArcData[PidParameter.MenuVfdOff].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the VFD timeout.
        /// </summary>
        /// <value>The VFD timeout.</value>
        [PidProperty(PidParameter.MenuVfdWaitTime, SizeOfUInt32)]
        public uint VfdTimeout
        {
            get { return ArcData[PidParameter.MenuVfdWaitTime].ToUInt32(); }
            set { ArcData[PidParameter.MenuVfdWaitTime].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the front panel LED mode.
        /// </summary>
        /// <value>The front panel LED mode.</value>
        [PidProperty(PidParameter.LedFpLedMode, SizeOfByte)]
        public byte FrontPanelLedMode
        {
            get { return ArcData[PidParameter.LedFpLedMode].ToByte(); }
            set { ArcData[PidParameter.LedFpLedMode].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the alarm mute.
        /// </summary>
        /// <value>The alarm mute.</value>
        [PidProperty(PidParameter.AlarmMute, SizeOfBool)]
        [RequiredPidProperty]
        public bool AlarmMute
        {
            get { return ArcData[PidParameter.AlarmMute].ToBool(); }
            set { ArcData[PidParameter.AlarmMute].SetData(value); }
        }

        public IList<IMacro> Macros { get; } = new List<IMacro>();

        public new EventCollection EventList { get { return (EventCollection)base.EventList; } private set { base.EventList = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether [alarm when peripheral missing].
        /// </summary>
        /// <value><c>true</c> if [alarm when peripheral missing]; otherwise, <c>false</c>.</value>
        [PidProperty(PidParameter.PeripheralMissingAlarm, SizeOfBool)]
        public bool AlarmWhenPeripheralMissing
        {
            get { return ArcData[PidParameter.PeripheralMissingAlarm].ToBool(); }
            set { ArcData[PidParameter.PeripheralMissingAlarm].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the peripheral alarm email list.
        /// </summary>
        /// <value>The peripheral alarm email list.</value>
        [PidProperty(PidParameter.PeripheralMissingAlarmEmailList, SizeOfByte)]
        public byte PeripheralAlarmEmailList
        {
            get { return ArcData[PidParameter.PeripheralMissingAlarmEmailList].ToByte(); }
            set { ArcData[PidParameter.PeripheralMissingAlarmEmailList].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the peripheral alarm dialout list.
        /// </summary>
        /// <value>The peripheral alarm dialout list.</value>
        [PidProperty(PidParameter.PeripheralMissingAlarmDialOutList, SizeOfByte)]
        public byte PeripheralAlarmDialoutList
        {
            get { return ArcData[PidParameter.PeripheralMissingAlarmDialOutList].ToByte(); }
            set { ArcData[PidParameter.PeripheralMissingAlarmDialOutList].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the peripheral missing timeout.
        /// </summary>
        /// <value>The peripheral missing timeout.</value>
        [PidProperty(PidParameter.PeripheralMissingUnitTimeout, SizeOfUInt16)]
        public UInt16 PeripheralMissingTimeout
        {
            get { return ArcData[PidParameter.PeripheralMissingUnitTimeout].ToUInt16(); }
            set { ArcData[PidParameter.PeripheralMissingUnitTimeout].SetData(value); }
        }

        /// <summary>
        /// Gets the integrated input units.
        /// </summary>
        /// <value>The integrated input units.</value>
        public ArcPlusSettingsCollection<Iiu> IntegratedInputUnits { get; private set; }

        /// <summary>
        /// Gets the integrated command relays.
        /// </summary>
        /// <value>The integrated command relays.</value>
        public ArcPlusSettingsCollection<Icru> IntegratedCommandRelays { get; private set; }

        /// <summary>
        /// Gets the MAC address.
        /// </summary>
        /// <value>The MAC address.</value>
        [PidProperty(PidParameter.CommunicationsMacAddress, 6)]
        [RequiredPidProperty]
        public MacAddress MacAddress { get { return ArcData[PidParameter.CommunicationsMacAddress].ToMacAddress(); } }

        /// <summary>
        /// Gets the site list.
        /// </summary>
        /// <value>The site list.</value>
        public SiteListItemCollection SiteList { get; private set; }

        /// <summary>
        /// Gets or sets the hidden channels.
        /// </summary>
        /// <value>The hidden channels.</value>
        [PidProperty(PidParameter.ChannelVisibilityStatus, 32)]
        [RequiredPidProperty]
        public byte[] HiddenChannels
        {
            get { return ArcData[PidParameter.ChannelVisibilityStatus].Data; }
            set { ArcData[PidParameter.ChannelVisibilityStatus].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the network bitmask.
        /// </summary>
        /// <value>The network bitmask.</value>
        /// <remarks>This is the mask the unit uses to connect to the network. It is created not randomly, but
        /// in a way that guarantees all the units in a network have a unique, non-zero mask.</remarks>
        [PidProperty(PidParameter.SiteNetworkBitmask, 128)]
        [RequiredPidProperty]
        public byte[] NetworkBitmask
        {
            get { return ArcData[PidParameter.SiteNetworkBitmask].Data; }
            set { ArcData[PidParameter.SiteNetworkBitmask].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the network password.
        /// </summary>
        /// <value>The network password.</value>
        /// <remarks>This is an amplified 64 bit version of the current SysKey. It is extended to
        /// avoid issues when regeneration the SysKey and also to increase security. It is read-
        /// only for normal operational command mode.</remarks>
        [PidProperty(PidParameter.CommunicationsNetworkPassword, 8)]
        [AlwaysRegisterPidInitialized]
        [RequiredPidProperty]
        public string NetworkPassword
        {
            get { return ArcData[PidParameter.CommunicationsNetworkPassword].ToString(); }
            set { ArcData[PidParameter.CommunicationsNetworkPassword].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the TCP settings flag.
        /// </summary>
        /// <value>The TCP settings flag.</value>
        [PidProperty(PidParameter.CommunicationsTcpSettingsFlag, 1, new string[] { "3.0.3.0-3.999", "4.0.3.0-4.999", "5.0.5.0" })]
        public bool TcpSettingsFlag
        {
            get { return ArcData[PidParameter.CommunicationsTcpSettingsFlag].ToBool(); }
            set { ArcData[PidParameter.CommunicationsTcpSettingsFlag].SetData(value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [allow unencrypted].
        /// </summary>
        /// <value><c>true</c> if [allow unencrypted]; otherwise, <c>false</c>.</value>
        [PidProperty(PidParameter.CommunicationsAllowUnencrypted, 1, new string[] { "5.1.1.0" })]
        public bool AllowUnencrypted
        {
            get { return ArcData[PidParameter.CommunicationsAllowUnencrypted].ToBool(); }
            set { ArcData[PidParameter.CommunicationsAllowUnencrypted].SetData(value); }
        }

        /// <summary>
        /// Gets the current permissions.
        /// </summary>
        /// <value>The current permissions.</value>
        [PidProperty(PidParameter.ArcPlusPermissions, 8)]
        [RequiredPidProperty]
        public ArcPermissions CurrentPermissions
        {
            get { return new ArcPermissions(ArcData[PidParameter.ArcPlusPermissions].Data); }
        }

        /// <summary>
        /// Gets a value indicating whether [esi installed].
        /// </summary>
        /// <value><c>true</c> if [esi installed]; otherwise, <c>false</c>.</value>
        [PidProperty(PidParameter.ArcPlusEsiInstalled, SizeOfBool)]
        public bool EsiInstalled { get { return ArcData[PidParameter.ArcPlusEsiInstalled].ToBool(); } }

        /// <summary>
        /// Gets the custom speech signature.
        /// </summary>
        /// <value>The custom speech signature.</value>
        public uint CustomSpeechSignature { get { return ArcData[PidParameter.EsiConfigCustomSpeechSignature].ToUInt32(); } }

        /// <summary>
        /// Gets the firmware version.
        /// </summary>
        /// <value>The firmware version.</value>
        public Version FirmwareVersion
        {
            get
            {
                try
                {
                    return ParseVersion(ArcData[PidParameter.ArcPlusFirmwareVersion].ToUInt32());
                }
                catch
                {
                    return ArcadiaLicenseVersion;
                }
            }
        }

        /// <summary>
        /// Gets the device configuration size.
        /// </summary>
        /// <value>The device configuration size.</value>
        [PidProperty(PidParameter.ArcPlusSize, SizeOfUInt32)]
        public uint ConfigSize { get { return ArcData[PidParameter.ArcPlusSize].ToUInt32(); } }

        /// <summary>
        /// Gets the serial number.
        /// </summary>
        /// <value>The serial number.</value>
        public string SerialNumber
        {
            get
            {
                if ( FirmwareVersion < FullSerialNumberVersion )
                    return ArcData[PidParameter.ArcPlusSerialNumber].ToString();

                // 5.0.19.2 and later
                return ArcData[PidParameter.ArcPlusSerialNumberFull].ToString();
            }
        }

        /// <summary>
        /// Gets the serial number.
        /// </summary>
        /// <value>The serial number.</value>
        public string SerialNumberDigits
        {
            get
            {
                if ( FirmwareVersion < FullSerialNumberVersion )
                    return ArcData[PidParameter.ArcPlusSerialNumber].ToString();
                
                // 5.0.19.2 and later
                return ArcData[PidParameter.ArcPlusSerialNumberFull].ToString().Substring(2);
            }
        }

        private string BcdToString(byte v)
        {
            // Convert from BCD hex to string
            //	e.g.  Ver 5.34.0.0 displayed as 5 34 00 00
            var p = (v & 0xF0) >> 4;
            var s = v & 0x0F;
            // Each nibble is one decimal digit. Example: 0x34 gives 3 × 10 + 4 = 34, formatted as
            // "34"; 0x05 gives "05".
            return ((p * 10) + s).ToString("00");
        }

        /// <summary>
        /// Gets or sets the ARC16 baud rate.
        /// </summary>
        /// <value>The ARC16 baud rate.</value>
        [PidProperty(PidParameter.Arc16Baud, SizeOfUInt32, new string[] { "1.0-4.999" })]
        public uint Arc16BaudRate
        {
            get { return ArcData[PidParameter.Arc16Baud].ToUInt32(); }
            set { ArcData[PidParameter.Arc16Baud].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the ARC16 parity.
        /// </summary>
        /// <value>The ARC16 parity.</value>
        [PidProperty(PidParameter.Arc16Parity, SizeOfByte, new string[] { "1.0-4.999" })]
        public Arc16Parity Arc16Parity
        {
            get { return (Arc16Parity)ArcData[PidParameter.Arc16Parity].ToByte(); }
            set { ArcData[PidParameter.Arc16Parity].SetData((byte)value); }
        }

        /// <summary>
        /// Gets or sets the ARC16 stop bits.
        /// </summary>
        /// <value>The ARC16 stop bits.</value>
        [PidProperty(PidParameter.Arc16StopBits, SizeOfByte, new string[] { "1.0-4.999" })]
        public Arc16StopBits Arc16StopBits
        {
            get { return (Arc16StopBits)ArcData[PidParameter.Arc16StopBits].ToByte(); }
            set { ArcData[PidParameter.Arc16StopBits].SetData((byte)value); }
        }

        /// <summary>
        /// Gets the ARC16 sites.
        /// </summary>
        /// <value>The ARC16 sites.</value>
        [PidProperty(PidParameter.Arc16Sites, SizeOfByte, new string[] { "1.0-4.999" })]
        [RequiredPidProperty]
        public byte Arc16Sites { get { return ArcData[PidParameter.Arc16Sites].ToByte(); } }

        /// <summary>
        /// Gets the configuration CRC.
        /// </summary>
        /// <value>The configuration CRC.</value>
        [PidProperty(PidParameter.ConfigCrc, 4)]
        [RequiredPidProperty]
        [IgnorePidRegistration]
        internal uint ConfigCrc
        {
            get
            {
                // A missing PID returns 0 instead of throwing, so callers can't tell an absent CRC
                // from a CRC of 0.
                var val = 0U;
                Pid pid = new Pid(PidParameter.ConfigCrc);
                if (ArcData.Contains(pid))
                {
                    val = ArcData[pid].ToUInt32();
                }
                return val;
            }
        }

        /// <summary>
        /// Gets or sets the mute alarms on startup.
        /// </summary>
        /// <value>The mute alarms on startup.</value>
        [PidProperty(PidParameter.ArcPlusMuteAlarmsOnStartup, SizeOfUInt32)]
        public uint MuteAlarmsOnStartup
        {
            get { return ArcData[PidParameter.ArcPlusMuteAlarmsOnStartup].ToUInt32(); }
            set { ArcData[PidParameter.ArcPlusMuteAlarmsOnStartup].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the front panel passcode.
        /// </summary>
        /// <value>The front panel passcode.</value>
        [PidProperty(PidParameter.ConfigFrontPanelPasscode, 8, "5.0.0.30")]
        public string FrontPanelPasscode
        {
            get { return ArcData[PidParameter.ConfigFrontPanelPasscode].ToString(); }
            set { ArcData[PidParameter.ConfigFrontPanelPasscode].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the delay startup macro.
        /// </summary>
        /// <value>The delay startup macro.</value>
        [PidProperty(PidParameter.ArcPlusDelayStartupMacro, SizeOfUInt32)]
        public uint DelayMacrosOnStartup
        {
            get { return ArcData[PidParameter.ArcPlusDelayStartupMacro].ToUInt32(); }
            set { ArcData[PidParameter.ArcPlusDelayStartupMacro].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the restore relay states on startup.
        /// </summary>
        /// <value>The restore relay states on startup.</value>
        [PidProperty(PidParameter.SiteRestoreOutputsOnPowerUp, SizeOfBool)]
        public bool RestoreRelayStatesOnStartup
        {
            get { return ArcData[PidParameter.SiteRestoreOutputsOnPowerUp].ToBool(); }
            set { ArcData[PidParameter.SiteRestoreOutputsOnPowerUp].SetData(value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show cleared alarms].
        /// </summary>
        /// <value><c>true</c> if [show cleared alarms]; otherwise, <c>false</c>.</value>
        [PidProperty(PidParameter.ConfigViewClearedAlarms, SizeOfBool)]
        public bool ShowClearedAlarms
        {
            get { return ArcData[PidParameter.ConfigViewClearedAlarms].ToBool(); }
            set { ArcData[PidParameter.ConfigViewClearedAlarms].SetData(value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show only on status].
        /// </summary>
        /// <value><c>true</c> if [show only on status]; otherwise, <c>false</c>.</value>
        [PidProperty(PidParameter.ConfigViewOnlyOnStatus, SizeOfBool)]
        public bool ShowOnlyOnStatus
        {
            get { return ArcData[PidParameter.ConfigViewOnlyOnStatus].ToBool(); }
            set { ArcData[PidParameter.ConfigViewOnlyOnStatus].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the linkloss timeout.
        /// </summary>
        /// <value>The linkloss timeout.</value>
        [PidProperty(PidParameter.CommunicationsLinkLossTimeout, SizeOfUInt32)]
        public uint LinklossTimeout
        {
            get { return ArcData[PidParameter.CommunicationsLinkLossTimeout].ToUInt32(); }
            set { ArcData[PidParameter.CommunicationsLinkLossTimeout].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the TCP timeout.
        /// </summary>
        /// <value>The TCP timeout.</value>
        [PidProperty(PidParameter.CommunicationsTcpConnectionTimeout, SizeOfUInt32)]
        public uint TcpTimeout
        {
            get { return ArcData[PidParameter.CommunicationsTcpConnectionTimeout].ToUInt32(); }
            set { ArcData[PidParameter.CommunicationsTcpConnectionTimeout].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the web interface timeout.
        /// </summary>
        /// <value>The web interface timeout.</value>
        [PidProperty(PidParameter.WebInterfaceTimeout, SizeOfUInt32, "3.0.0.33")]
        public uint WebInterfaceTimeout
        {
            get { return ArcData[PidParameter.WebInterfaceTimeout].ToUInt32(); }
            set { ArcData[PidParameter.WebInterfaceTimeout].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the firmware upload timeout.
        /// </summary>
        /// <value>The firmware upload timeout.</value>
        [PidProperty(PidParameter.CommunicationsFirmwareUploadTimeout, SizeOfUInt32)]
        public uint FirmwareUploadTimeout
        {
            get { return ArcData[PidParameter.CommunicationsFirmwareUploadTimeout].ToUInt32(); }
            set { ArcData[PidParameter.CommunicationsFirmwareUploadTimeout].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the plus bus timeout.
        /// </summary>
        /// <value>The plus bus timeout.</value>
        [PidProperty(PidParameter.ArcPlusPlusBusTimeout, SizeOfUInt16)]
        public UInt16 PlusBusTimeout
        {
            get { return ArcData[PidParameter.ArcPlusPlusBusTimeout].ToUInt16(); }
            set { ArcData[PidParameter.ArcPlusPlusBusTimeout].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the modem init string.
        /// </summary>
        /// <value>The modem init string.</value>
        [PidProperty(PidParameter.ModemInitString, 1)]
        public string ModemInitString
        {
            get { return ArcData[PidParameter.ModemInitString].ToString(); }
            set { ArcData[PidParameter.ModemInitString].SetData(value, 64); }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [enable dialout].
        /// </summary>
        /// <value><c>true</c> if [enable dialout]; otherwise, <c>false</c>.</value>
        [PidProperty(PidParameter.ModemEnableDialOut, SizeOfBool)]
        public bool EnableDialout
        {
            get { return ArcData[PidParameter.ModemEnableDialOut].ToBool(); }
            set { ArcData[PidParameter.ModemEnableDialOut].SetData(value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable dialin].
        /// </summary>
        /// <value><c>true</c> if [enable dialin]; otherwise, <c>false</c>.</value>
        [PidProperty(PidParameter.ModemEnableDialIn, SizeOfBool)]
        public bool EnableDialin
        {
            get { return ArcData[PidParameter.ModemEnableDialIn].ToBool(); }
            set { ArcData[PidParameter.ModemEnableDialIn].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the modem timeout.
        /// </summary>
        /// <value>The modem timeout.</value>
        [PidProperty(PidParameter.ModemInactivityTimeout, SizeOfUInt32)]
        public uint ModemTimeout
        {
            get { return ArcData[PidParameter.ModemInactivityTimeout].ToUInt32(); }
            set { ArcData[PidParameter.ModemInactivityTimeout].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the serial baud.
        /// </summary>
        /// <value>The serial baud.</value>
        [PidProperty(PidParameter.ModemSerialBaudRate, SizeOfUInt32)]
        public uint ModemSerialBaudRate
        {
            get { return ArcData[PidParameter.ModemSerialBaudRate].ToUInt32(); }
            set { ArcData[PidParameter.ModemSerialBaudRate].SetData(value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [serial port is RS232].
        /// </summary>
        /// <value><c>true</c> if [serial port is RS232]; otherwise, <c>false</c>.</value>
        [PidProperty(PidParameter.ModemSerialRs232, SizeOfBool, new string[] { "3.0.1-3.999", "4.0.1-999.999" })]
        public bool SerialPortIsRs232
        {
            get { return ArcData[PidParameter.ModemSerialRs232].ToBool(); }
            set { ArcData[PidParameter.ModemSerialRs232].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the esi contact timeout.
        /// </summary>
        /// <value>The esi contact timeout.</value>
        [PidProperty(PidParameter.AlarmEsiContactTimeout, SizeOfUInt16 )]
        public UInt16 EsiContactTimeout 
        {
            get { return ArcData[PidParameter.AlarmEsiContactTimeout].ToUInt16(); }
            set { ArcData[PidParameter.AlarmEsiContactTimeout].SetData( value ); }
        }

        /// <summary>
        /// Gets or sets the esi retries.
        /// </summary>
        /// <value>The esi retries.</value>
        [PidProperty(PidParameter.ArcPlusEsiContactRetries, SizeOfByte)]
        public byte EsiContactRetry
        {
            get { return ArcData[PidParameter.ArcPlusEsiContactRetries].ToByte(); }
            set { ArcData[PidParameter.ArcPlusEsiContactRetries].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the primary esi site.
        /// </summary>
        /// <value>The primary esi site.</value>
        [PidProperty(PidParameter.AlarmEsiPrimarySite, SizeOfUInt16)]
        public UInt16 PrimaryEsiSite
        {
            get { return ArcData[PidParameter.AlarmEsiPrimarySite].ToUInt16(); }
            set { ArcData[PidParameter.AlarmEsiPrimarySite].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the backup esi site.
        /// </summary>
        /// <value>The backup esi site.</value>
        [PidProperty(PidParameter.AlarmEsiBackupSite, SizeOfUInt16)]
        public UInt16 BackupEsiSite
        {
            get { return ArcData[PidParameter.AlarmEsiBackupSite].ToUInt16(); }
            set { ArcData[PidParameter.AlarmEsiBackupSite].SetData(value); }
        }

        /// <summary>
        /// Gets the auto pilot authorization code.
        /// </summary>
        /// <value>The auto pilot authorization code.</value>
        [PidProperty(PidParameter.SiteAutoPilotAuthCode, 0)]
        [RequiredPidProperty]
        public string AutoPilotAuthorizationCode
        {
            get { return ArcData[PidParameter.SiteAutoPilotAuthCode].ToString(); }
            set { ArcData[PidParameter.SiteAutoPilotAuthCode].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the SNMP as agent authorization code.
        /// </summary>
        /// <value>The SNMP as agent authorization code.</value>
        [PidProperty(PidParameter.SiteSnmpAsAgentAuthCode, 16, "5.0.16.4")]
        public string SnmpAsAgentAuthorizationCode
        {
            get { return ArcData[PidParameter.SiteSnmpAsAgentAuthCode].ToString(); }
            set { ArcData[PidParameter.SiteSnmpAsAgentAuthCode].SetData(value); }
        }

        /// <summary>
        /// Gets the arcadia authorization code.
        /// </summary>
        /// <value>The arcadia authorization code.</value>
        [PidProperty(PidParameter.SiteArcadiaAuthCode, 20, "5.0.19.2")]
        [RequiredPidProperty]
        public string ArcadiaAuthorizationCode
        {
            get { return ArcData[PidParameter.SiteArcadiaAuthCode].ToString(); }
            set { ArcData[PidParameter.SiteArcadiaAuthCode].SetData(value); }
        }

        /// <summary>
        /// Gets the noc authorization code.
        /// </summary>
        /// <value>The noc authorization code.</value>
        [PidProperty( PidParameter.SiteNocAuthCode, 20, "5.0.19.2" )]
        [RequiredPidProperty]
        public string NocAuthorizationCode
        {
            get { return ArcData[PidParameter.SiteNocAuthCode].ToString(); }
            set { ArcData[PidParameter.SiteNocAuthCode].SetData(value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [alarm led shows all alarms].
        /// </summary>
        /// <value><c>true</c> if [alarm led shows all alarms]; otherwise, <c>false</c>.</value>
        [PidProperty(PidParameter.AlarmLedConfig, SizeOfBool)]
        public bool AlarmLedShowsAllAlarms
        {
            get { return ArcData[PidParameter.AlarmLedConfig].ToBool(); }
            set { ArcData[PidParameter.AlarmLedConfig].SetData(value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [alarm relay for all alarms].
        /// </summary>
        /// <value><c>true</c> if [alarm relay for all alarms]; otherwise, <c>false</c>.</value>
        [PidProperty(PidParameter.ArcPlusAssignSummary, SizeOfBool)]
        public bool AlarmRelayForAllAlarms
        {
            get { return ArcData[PidParameter.ArcPlusAssignSummary].ToBool(); }
            set { ArcData[PidParameter.ArcPlusAssignSummary].SetData(value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [alarm on lost plus X flag].
        /// </summary>
        /// <value><c>true</c> if [alarm on lost plus X flag]; otherwise, <c>false</c>.</value>
        [PidProperty(PidParameter.ArcPlusAssignLostPlusXToSummary, SizeOfBool, new string[] { "3.0.2.0-3.999", "4.0.2-4.999", "5.0.3.0-999.999" }, true)]
        public bool AlarmOnLostPlusXFlag
        {
            get { return ArcData[PidParameter.ArcPlusAssignLostPlusXToSummary].ToBool(); }
            set { ArcData[PidParameter.ArcPlusAssignLostPlusXToSummary].SetData(value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [alarm email on inactive].
        /// </summary>
        /// <value><c>true</c> if [alarm email on inactive]; otherwise, <c>false</c>.</value>
        [PidProperty(PidParameter.ArcPlusNocEmailPolicy, SizeOfBool, new string[] { "5.0.19.3-999.999" }, true)]
        public bool AlarmEmailOnInactive
        {
            get { return ArcData[PidParameter.ArcPlusNocEmailPolicy].ToBool(); }
            set { ArcData[PidParameter.ArcPlusNocEmailPolicy].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the web interface welcome message.
        /// </summary>
        /// <value>The web interface welcome message.</value>
        [PidProperty(PidParameter.WebInterfaceWelcome, 1, "3.0")]
        public string WebInterfaceWelcomeMessage
        {
            get { return ArcData[PidParameter.WebInterfaceWelcome].ToString(); }
            set { ArcData[PidParameter.WebInterfaceWelcome].SetData(value); }
        }

        public override int UnhiddenChannelCount
        {
            get
            {
                var hiddenCount = 0;
                foreach (var b in HiddenChannels)
                {
                    for (int i = 0; i < 8; i++)
                    {
                        if (((b >> i) & 0x01) == 0x01)
                        {
                            ++hiddenCount;
                        }
                    }
                }
                // HiddenChannels is 32 bytes, one bit per channel, 256 bits in all. Example: first
                // byte 0x03 and the rest 0 means 2 hidden channels and a result of 254. The clamp
                // keeps the result at 0 when more bits are set than ChannelCount.
                var count = ChannelCount - hiddenCount;
                if (count < 0) count = 0;
                return count;
            }
        }

        public override int ChannelCount
        {
            get
            {
                // Fixed at 256, the number of bits in the 32-byte visibility bitmap. The setter
                // ignores every assignment, including the one in CreateDefaultUnit.
                return 256;
            }
            set
            {
            }
        }

        #region IUnit Members

        #region Private Variables
        private Collection<int> m_MeterChannelsToPoll = new Collection<int>();

        private Collection<int> m_StatusChannelsToPoll = new Collection<int>();

        /// <summary>
        /// Rows are the new region and columns the current one, matching ProcessWarpEngineStatus.
        /// Only two kinds of cell act. Row 2 adds an alarm when coming from column 0 or 1. Row 1
        /// clears the old alarm when coming from column 2. Every other move, including staying in
        /// place, does nothing.
        /// </summary>
        private readonly StatusAlarmAction[,] statusAlarmGrid = 
                new StatusAlarmAction[,] { { S_DoNothing______, S_DoNothing______, S_DoNothing______ }, 

                    { S_DoNothing______, S_DoNothing______, S_ClearOldAlarm__ }, 

                    { S_AddNewAlarm____, S_AddNewAlarm____, S_DoNothing______ } };

        /// <summary>
        /// Rows are the new region and columns the current one. The diagonal is DoNothing, so an
        /// unchanged region never raises or clears anything. Row 0 never acts, and row 3 only
        /// clears. Moving in from columns 0 or 3 adds without clearing, since those columns have no
        /// alarm to clear; every other move clears the old alarm and then adds the new one.
        /// </summary>
        private readonly MeterAlarmAction[,] alarmGrid = 
                new MeterAlarmAction[,] { { DoNothing______, DoNothing______, DoNothing______, DoNothing______, DoNothing______, DoNothing______ }, 

                    { AddNewAlarm____, DoNothing______, ClearOld_AddNew, AddNewAlarm____, ClearOld_AddNew, ClearOld_AddNew }, 

                    { AddNewAlarm____, ClearOld_AddNew, DoNothing______, AddNewAlarm____, ClearOld_AddNew, ClearOld_AddNew }, 

                    { DoNothing______, ClearOldAlarm__, ClearOldAlarm__, DoNothing______, ClearOldAlarm__, ClearOldAlarm__ }, 

                    { AddNewAlarm____, ClearOld_AddNew, ClearOld_AddNew, AddNewAlarm____, DoNothing______, ClearOld_AddNew }, 

                    { AddNewAlarm____, ClearOld_AddNew, ClearOld_AddNew, AddNewAlarm____, ClearOld_AddNew, DoNothing______ } };
        #endregion


        /// <summary>
        /// Initializes a new instance of the <see cref="ArcPlusUnit"/> class.
        /// </summary>
        /// <param name="mySite">My site.</param>
        public ArcPlusUnit( ArcSite mySite )
            : base( mySite, ArcUnitNumber.Plus )
        {
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ArcPlusUnit"/> class.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <param name="mySite">My site.</param>
        /// <param name="siteLetter">The site letter.</param>
        public ArcPlusUnit( IXPathNavigable xml, ArcSite mySite, ArcUnitNumber siteLetter )
            : base( xml, mySite, siteLetter )
        {
            // Initialize must run first. It creates the collections and default poll rates that
            // LoadXml then overwrites from the file.
            Initialize();
            LoadXml( xml );
        }

        /// <summary>
        /// Each pair of hex digits becomes one byte, in either case. Example: "0A1f" gives { 0x0A,
        /// 0x1F }. An odd length makes the last Substring throw, and a null string throws before
        /// the loop.
        /// </summary>
        public static byte[] StringToByteArray( String hex )
        {
            int NumberChars = hex.Length;
            byte[] bytes = new byte[NumberChars / 2];
            for ( int i = 0; i < NumberChars; i += 2 )
                bytes[i / 2] = Convert.ToByte( hex.Substring( i, 2 ), 16 );
            return bytes;
        }

        private void InitializeHiddenChannels( byte[] channels )
        {
            PidValue val = new PidValue( new Pid( PidParameter.ChannelVisibilityStatus ), channels );
            ArcParameter HiddenChannelsBitmap = new ArcParameter( new Pid( PidParameter.ChannelVisibilityStatus ), ArcData );
            HiddenChannelsBitmap.SetData( channels );
            try
            {
                // Any exception from Add is swallowed. A call on a dictionary that already holds
                // this PID goes on to the per-channel loop instead of failing.
                ArcData.Add( HiddenChannelsBitmap );
            }
            catch { }
            for ( int i = 0; i < channels.Length * 8; i++ )
            {
                int key = 0x01 << (i % 8);
                bool value = false;
                if ( (channels[i / 8] & key) != 0 )
                {
                    value = true;
                }
                    
                SetChannelHidden( i, value );

            }
        }

        /// <summary>
        /// Loads the XML.
        /// </summary>
        /// <param name="xml">The XML.</param>
        public void LoadXml( IXPathNavigable xml )
        {
            DownloadCapturesEnabled = XmlProcessor.ReadValue( xml, "DownloadCapturesEnabled", false );
            DownloadCapturesInterval = XmlProcessor.ReadValue( xml, "DownloadCapturesInterval", 3600 );
            NextCaptureDownloadTime = XmlProcessor.ReadValue( xml, "NextCaptureDownloadTime", ArcTime.ZeroDate );
            LastCaptureDownloadTime = XmlProcessor.ReadValue( xml, "LastCaptureDownloadTime", ArcTime.ZeroDate );
            LastCaptureDownloadSucceeded = XmlProcessor.ReadValue( xml, "LastCaptureDownloadSucceeded", true );

            // The default is all zeros, so a file without this element starts with every channel
            // visible.
            byte[] HiddenChannels = StringToByteArray( XmlProcessor.ReadValue( xml, "HiddenChannels", "0000000000000000000000000000000000000000000000000000000000000000" ) );

            InitializeHiddenChannels( HiddenChannels );

            // The PollEnabled setter can change the site's connection state, so loading a file
            // with polling off can drop a polling site to Offline.
            PollEnabled = XmlProcessor.ReadValue( xml, "PollEnabled", false );
            DownloadAlarms = XmlProcessor.ReadValue( xml, "DownloadAlarms", true );
            PollRate = XmlProcessor.ReadValue( xml, "PollRate", new TimeSpan( 0, 0, 1 ) );
            ConfigPollRate = XmlProcessor.ReadValue( xml, "ConfigPollRate", new TimeSpan( 0, 1, 0 ) );
            LastConfigPoll = XmlProcessor.ReadValue( xml, "LastConfigPoll", new DateTime() );
            PollPasswordHash = XmlProcessor.ReadValue( xml, "PollPasswordHash", 0 );
            // The poll lists are only cleared when a PollChannels element exists, so a file
            // without it keeps the current lists. Unknown child elements are ignored, and a
            // non-numeric value makes Int32.Parse throw.
            XPathNavigator meterChannels = xml.CreateNavigator().SelectSingleNode( "PollChannels" );
            if ( meterChannels != null )
            {
                XPathNodeIterator children = meterChannels.SelectChildren( XPathNodeType.Element );
                MeterChannelsToPoll.Clear();
                StatusChannelsToPoll.Clear();
                while ( children.MoveNext() )
                {
                    if ( children.Current.Name == "MeterChannel" )
                    {
                        MeterChannelsToPoll.Add( Int32.Parse( children.Current.Value ) );
                    }

                    if ( children.Current.Name == "StatusChannel" )
                    {
                        StatusChannelsToPoll.Add( Int32.Parse( children.Current.Value ) );
                    }
                }
            }
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            EventList = new EventCollection( this );
            SiteList = new SiteListItemCollection();
            IntegratedInputUnits = new ArcPlusSettingsCollection<Iiu>();
            IntegratedCommandRelays = new ArcPlusSettingsCollection<Icru>();
            UserList = new ArcPlusSettingsCollection<User>();
            FrontPanelLeds = new ArcPlusSettingsCollection<Led>();
            TimerChannels = new ArcPlusSettingsCollection<ArcPlusTimerChannel>();
            MacroMessages = new UserMessageCollection<MacroMessage>( 256, MacroMessage.MessageLength );
            MacroVariableNames = new ArcPlusSettingsCollection<MacroVariableName>();
            AlarmUserMessages = new UserMessageCollection<UserMessage>( UserMessage.MaxMessages, UserMessage.MessageLength );
            PlusXDevices = new ArcPlusSettingsCollection<PlusXDevice>();
            EmailTemplates = new ArcPlusSettingsCollection<EmailTemplate>();
            ChannelBanks = new ChannelBankCollection( this );
            ApiSetting = new ArcPlusSettingsCollection<ApiSettings>();


            PollRate = new TimeSpan( 0, 0, 1 );
            ConfigPollRate = new TimeSpan( 0, 1, 0 );

            // MinValue makes the unit due at once when ordered by CompareTo; adding PollRate to it
            // does not overflow.
            LastPollTime = DateTime.MinValue;
        }

        /// <summary>
        /// Parses the version.
        /// </summary>
        /// <param name="version">The version.</param>
        /// <returns></returns>
        public static Version ParseVersion( uint version )
        {
            // major version uses 6 bits 
            uint major = (version >> (8 + 8 + 8 + 2));

            // minor version uses 8 bits
            uint minor = (version >> (8 + 8 + 2)) & 0xff;

            // build uses 8 bits
            uint build = (version >> (8 + 2)) & 0xff;

            // revision uses the low 8 bits
            uint revision = version & 0xff;

            return new Version( (int)major, (int)minor, (int)build, (int)revision );
        }

        /// <summary>
        /// Sends the front panel refresh.
        /// </summary>
        public void SendFrontPanelRefresh()
        {
            // Send SET_PARAMETER with PID_DUMMY_SET_PARAM to refresh the front panel.
            MsgSetParameter refreshMsg = new MsgSetParameter( new Pid( PidParameter.PidDummySetParam ), new byte[] { } );
            // The message is only queued, not flushed; it goes out with the next flush on this
            // connection.
            MySite.Connection.QueueMessage( refreshMsg, SiteLetter );
        }

        /// <summary>
        /// Writes the network settings.
        /// </summary>
        /// <remarks>The entire network configuration needs to be atomic. Otherwise
        /// the unit can get in a weird state until it powers up later.</remarks>
        public void WriteNetworkSettings()
        {
            // Write the network settings
            ArcData.WriteDirty( MySite.Connection, new Pid( PidParameter.PrivateIp ), SiteLetter );
            ArcData.WriteDirty( MySite.Connection, new Pid( PidParameter.PublicIp ), SiteLetter );
            ArcData.WriteDirty( MySite.Connection, new Pid( PidParameter.PublicPort ), SiteLetter );
            // These flags are only written when the firmware falls inside their declared version
            // ranges. Other firmware never receives them.
            if ( ArcData[PidParameter.CommunicationsTcpSettingsFlag].IsValidFor( FirmwareVersion ) )
            {
                // tcp settings flag
                ArcData.WriteDirty( MySite.Connection, new Pid( PidParameter.CommunicationsTcpSettingsFlag ), SiteLetter );
            }
            if ( ArcData[PidParameter.CommunicationsAllowUnencrypted].IsValidFor( FirmwareVersion ) )
            {
                // Allow unencrypted commands flag
                ArcData.WriteDirty( MySite.Connection, new Pid( PidParameter.CommunicationsAllowUnencrypted ), SiteLetter );
            }
            ArcData.WriteDirty( MySite.Connection, PidParameter.ArcPlusMuteAlarmsOnStartup, SiteLetter );
            // Everything queued above goes out in one flush, so the unit receives the whole
            // network change together, as the remarks require.
            MySite.Connection.FlushQueue();

            // The Arc 16 needs to restart after updating it's network settings. Wait a
            // second to make sure the Arc 16 has the change to restart before the app
            // reconnects.
            Thread.Sleep( 1000 );
        }

        /// <summary>
        /// Refreshes the user list.
        /// </summary>
        public void RefreshUserList()
        {
            foreach (User user in UserList)
            {
                user.RefreshData();
            }
        }

        /// <summary>
        /// Refreshes the network password.
        /// </summary>
        public void RefreshNetworkPassword()
        {
            // Only the cached state is reset; nothing is sent. The value is read again on the next
            // refresh.
            ArcData[PidParameter.CommunicationsNetworkPassword].State = PidState.Uninitialized;
        }

        /// <summary>
        /// Determines whether [is channel in use] [the specified channel].
        /// </summary>
        /// <param name="channel">The channel.</param>
        /// <returns>
        /// 	<c>true</c> if [is channel in use] [the specified channel]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsChannelInUse( int channel )
        {
            // The Count checks return null for channels past the end of each collection, so such a
            // channel is not in use rather than an error. Negative numbers are not guarded.
            ArcPlusStatusChannel statusChannel = StatusChannels != null && channel < StatusChannels.Count ? (ArcPlusStatusChannel)StatusChannels[channel] : null;
            ArcPlusMeterChannel meterChannel = MeterChannels != null && channel < MeterChannels.Count ? (ArcPlusMeterChannel)MeterChannels[channel] : null;
            ArcPlusCommandChannel commandChannel = CommandChannels != null && channel < CommandChannels.Count ? (ArcPlusCommandChannel)CommandChannels[channel] : null;

            // Is the associated input module installed?
            bool inputInstalled = IsInputChannelInstalled( channel );
            bool commandInputInstalled = IsCommandChannelInstalled( channel );

            // A channel in a non-normal virtual or override mode counts as in use even when no
            // hardware module is installed for it.
            bool statusChannelInUse = statusChannel != null && ((inputInstalled ||
                                        statusChannel.VirtualChannelMode != VirtualChannelMode.Normal) );
            bool meterChannelInUse = meterChannel != null && ((inputInstalled ||
                                        meterChannel.VirtualChannelMode != VirtualChannelMode.Normal) );
            bool commandChannelInUse = commandChannel != null && ((commandInputInstalled ||
                                        commandChannel.OverrideMode != CommandOverrideMode.Normal) );

            return statusChannelInUse || meterChannelInUse || commandChannelInUse;
        }

        /// <summary>
        /// Determines whether the Arc 16 is in any of the sites.
        /// </summary>
        /// <param name="siteLetter">The site letter.</param>
        /// <returns></returns>
        public bool Arc16InSiteList( ArcUnitNumber siteLetter )
        {
            bool ret = false;

            foreach (var item in SiteList)
            {
                if (item.SiteExists && item.SiteLetter == siteLetter)
                {
                    if ( item.PrivateIPAddress.Equals( NetworkSettings.PrivateIP )
                        && item.PublicIPAddress.Equals( NetworkSettings.PublicIP )
                        && item.PortNumber == NetworkSettings.Port )
                    {
                        ret = true;
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Refreshes the macros.
        /// </summary>
        public void RefreshMacros()
        {
            foreach (ArcPlusMacro macro in Macros)
            {
                // Macros with no lines are given default data instead of being read from the unit.
                if (macro.LineCount > 0 )
                {
                    macro.RefreshData();
                }
                else
                {
                    macro.CreateDefaultData();
                }
            }
        }

        public void RefreshApiSettings()
        {
            foreach ( var api in ApiSetting )
            {
                api.RefreshData();
            }
        }

        /// <summary>
        /// Refreshes the timers.
        /// </summary>
        public void RefreshTimers()
        {
            foreach ( ArcPlusTimerChannel timerChannel in TimerChannels )
            {
                timerChannel.RefreshData();
            }
        }

        /// <summary>
        /// Prepares the macro data.
        /// </summary>
        public void PrepareMacroData()
        {
            // Only the first call builds the 256 macros; later calls keep the existing objects and
            // their data. Nothing in this class lowers the flag again.
            if ( !m_macrosCreated )
            {
                Macros.Clear();

                // Macros
                for ( var i = 0; i < 256; i++ )
                {
                    var macro = new ArcPlusMacro( this );
                    macro.MacroNumber = i;
                    Macros.Add( macro );
                }

                m_macrosCreated = true;
            }
        }

        /// <summary>
        /// Prepares the data.
        /// </summary>
        public override void PrepareData()
        {
            EmailSettings = new EmailSettings( this );
            NetworkSettings = new NetworkSettings( this );
            MacroCalendar = new MacroCalendar( this );
            EsiSettings = new EsiSettings( this );
            SnmpSettings = new SnmpSettings( this );
            SnmpAsManager = new SnmpAsManagerSettings( this );
            Jet = new JetStorage( this );

            // TimeSettings survives repeated calls. Every other settings object and collection
            // here is rebuilt, discarding data loaded earlier.
            if (TimeSettings == null)
            {
                TimeSettings = new TimeSettings( this );
            }

            ChannelBanks.PrepareData();

            PreparePeripherals();
            PrepareUsers();
            PrepareLeds();
            PrepareMacroMessages();
            PrepareMacroVariableNames();
            PrepareAlarmUserMessages();
            PreparePlusXDevices();
            PrepareEmailTemplates();
            PrepareApiSettings();
        }

        /// <summary>
        /// Refreshes the data.
        /// </summary>
        public override void RefreshData()
        {
            base.RefreshData();

            // PrepareData recreates the settings objects, so it must run before their RefreshData
            // calls below. Otherwise those calls would refresh objects that are about to be
            // replaced.
            PrepareData();

            // Latitude is registered under four indexes, 0-3; the other location PIDs have one
            // entry each.
            ArcData.RegisterPid( new Pid( PidParameter.Latitude, 0 ) );
            ArcData.RegisterPid( new Pid( PidParameter.Latitude, 1 ) );
            ArcData.RegisterPid( new Pid( PidParameter.Latitude, 2 ) );
            ArcData.RegisterPid( new Pid( PidParameter.Latitude, 3 ) );
            ArcData.RegisterPid( new Pid( PidParameter.Longitude ) );
            ArcData.RegisterPid( new Pid( PidParameter.Elevation ) );
            ArcData.RegisterPid( new Pid( PidParameter.TimezoneIndex ) );

            if ( FirmwareVersion >= new Version( 3, 0, 0, 25 ) )
            {
                // Send flag for whether passcode has been set
                ArcData.RegisterPid( new Pid( PidParameter.ArcPlusFrontPanelPasscodeSet ) );
            }
            
            EmailSettings.RefreshData();
            NetworkSettings.RefreshData();
            MacroCalendar.RefreshData();
            EsiSettings.RefreshData();
            SnmpSettings.RefreshData();
            TimeSettings.RefreshData();
            FrontPanelLeds.RefreshData();
            MacroMessages.RefreshData();
            MacroVariableNames.RefreshData();
            AlarmUserMessages.RefreshData();
            PlusXDevices.RefreshData();
            RefreshPeripherals();
            EmailTemplates.RefreshData();
            ChannelBanks.RefreshData();
            SnmpAsManager.RefreshData();
            ApiSetting.RefreshData();

            TimerChannels.RefreshData();

            UserList.CreateDefaultData();   // user list gets created whenever Arc is offline

            if (ArcSite.Behavior.DownloadAllPids)
                MySite.Connection.QueueMessage( new MsgSubscribeOneShot( new Pid( PidParameter.PidMapTable ) ), SiteLetter );
        }

        /// <summary>
        /// Refreshes the peripherals.
        /// </summary>
        public void RefreshPeripherals()
        {
            foreach (var iiu in IntegratedInputUnits)
            {
                iiu.RefreshData();
            }

            foreach (var icru in IntegratedCommandRelays)
            {
                icru.RefreshData();
            }
        }

        /// <summary>
        /// Creates the default data.
        /// </summary>
        public override void CreateDefaultData()
        {
            base.CreateDefaultData();

            PrepareData();

            EmailSettings.CreateDefaultData();
            NetworkSettings.CreateDefaultData();
            MacroCalendar.CreateDefaultData();
            EsiSettings.CreateDefaultData();
            SnmpSettings.CreateDefaultData();
            IntegratedInputUnits.CreateDefaultData();
            IntegratedCommandRelays.CreateDefaultData();
            UserList.CreateDefaultData();
            FrontPanelLeds.CreateDefaultData();
            MacroMessages.CreateDefaultData();
            MacroVariableNames.CreateDefaultData();
            AlarmUserMessages.CreateDefaultData();
            PlusXDevices.CreateDefaultData();
            TimeSettings.CreateDefaultData();
            EmailTemplates.CreateDefaultData();
            ChannelBanks.CreateDefaultData();
            SnmpAsManager.CreateDefaultData();
            ApiSetting.CreateDefaultData();

            TimerChannels.CreateDefaultData();
        }

        /// <summary>
        /// Refreshes the site list.
        /// </summary>
        public void RefreshSiteList()
        {
            SiteListItemCollection list = new SiteListItemCollection();

            // The 1024 entries are built in a separate list and swapped in at the end, so SiteList
            // is never seen half-filled.
            for ( int i = 0; i < SiteListItem.MaxSites; i++ )
            {
                SiteListItem item = new SiteListItem( this );
                item.SiteListIndex = i;
                list.Add( item );

                if ( item.SiteExists )
                {
                    item.RefreshData();
                }
                else
                {
                    item.CreateDefaultData();
                }
            }

            SiteList = list;
        }

        /// <summary>
        /// Determines whether [is input channel installed] [the specified channel number].
        /// </summary>
        /// <param name="channelNumber">The channel number.</param>
        /// <returns></returns>
        public override bool IsInputChannelInstalled( int channelNumber )
        {
            // Each input unit serves 16 channels. Example: channel 37 maps to unit 2. The 16 units
            // prepared in PreparePeripherals cover channels 0-255.
            return IntegratedInputUnits[(int)Math.Floor( (double)channelNumber / 16 )].CurrentState != PeripheralCurrentState.NotInstalled;
        }

        public override bool IsCommandChannelInstalled( int channelNumber )
        {
            // Each command relay unit serves 8 channels. Example: channel 37 maps to unit 4. The
            // 32 units prepared cover channels 0-255.
            return IntegratedCommandRelays[(int)Math.Floor( (double)channelNumber / 8 )].CurrentState != PeripheralCurrentState.NotInstalled;
        }

        /// <summary>
        /// Determines whether [is channel hidden] [the specified channel number].
        /// </summary>
        /// <param name="channelNumber">The channel number.</param>
        /// <returns>
        /// 	<c>true</c> if [is channel hidden] [the specified channel number]; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsChannelHidden( int channelNumber )
        {
            int pos = channelNumber / 8;
            
            // A channel whose byte lies past the end of the bitmap reads as visible instead of
            // throwing. Example: channel 10 is byte 1, bit 2.
            return (((HiddenChannels.Length > pos ? HiddenChannels[pos] >> channelNumber % 8 : 0) & 0x01) == 0x01);
        }

        /// <summary>
        /// Changes the hidden flag for a channel.
        /// </summary>
        /// <param name="channelNumber">Arc channel index</param>
        /// <param name="hide">Hide if true, show if false</param>
        public void SetChannelHidden(int channelNumber, bool hide)
        {
            int pos = channelNumber / 8;
            int bit = channelNumber % 8;
            // Unlike IsChannelHidden, this has no bounds check. A channel number at or beyond 256
            // throws IndexOutOfRangeException.
            int val = HiddenChannels[pos];
            if ( hide )
            {
                val |= (1 << bit);
            }
            else
            {
                val &= ~(1 << bit);
            }

            HiddenChannels[pos] = (byte)val;

            // The cached PID value is set above so it will be acted upon
            // when next written.
            ArcData[PidParameter.ChannelVisibilityStatus].State = PidState.Dirty;
        }

        /// <summary>
        /// Restores factory defaults.
        /// </summary>
        public void RestoreDefaults()
        {
            // The empty payload is sent and flushed at once, unlike SendFrontPanelRefresh, which
            // only queues.
            MySite.Connection.QueueMessage( new MsgSetParameter( new Pid( PidParameter.ArcPlusWriteDefaults ), new byte[] { } ), SiteLetter );
            MySite.Connection.FlushQueue();
        }

        /// <summary>
        /// Creates the default unit.
        /// </summary>
        /// <param name="unitName">Name of the unit.</param>
        /// <param name="alias">The alias.</param>
        /// <param name="hierarchy">The hierarchy.</param>
        public override void CreateDefaultUnit( string unitName, ushort alias, string hierarchy )
        {
            CreateDefaultData();

            RefreshSiteList();

            // Index 0 is this unit's own entry, the same one FindMySiteListItem returns.
            foreach (var item in SiteList)
            {
                if ( item.SiteListIndex == 0 )
                {
                    item.Alias = alias;
                    item.SiteExists = true;
                    break;
                }
            }

            Alias = alias;
            UnitName = unitName;
            Hierarchy = hierarchy;
            ChannelCount = 256;
            CreateChannels();
            RefreshChannelDefaultData();

            // PrepareMacroData must run before the loop so Macros holds the 256 entries that
            // receive defaults.
            PrepareMacroData();

            foreach (var macro in Macros)
            {
                ((ArcPlusMacro)macro).CreateDefaultData();
            }

            
            EventList.Clear();
            EventList.CreateDefaultData();
            AlarmList.Clear();
            AlarmList.CreateDefaultData();

            CreateTimers();
        }

        /// <summary>
        /// Creates the timers.
        /// </summary>
        /// <returns></returns>
        public void CreateTimers()
        {
            // As with macros, the 64 timers are only built once; later calls keep the existing
            // channels.
            if ( !m_timersCreated )
            {
                TimerChannels.Clear();
                for (int i = 0; i < TimerCount; i++)
                {
                    var tc = new ArcPlusTimerChannel( this );
                    tc.ChannelNumber = i;
                    TimerChannels.Add(tc);
                }
            }

            m_timersCreated = true;
        }

        /// <summary>
        /// Subscribes to events on this object.
        /// </summary>
        internal override void Subscribe()
        {
            base.Subscribe();

            foreach (var macro in Macros)
            {
                // Only macros with updates enabled are subscribed; the others get no live data.
                if ( ((ArcPlusMacro)macro).UpdatesEnabled )
                {
                    ((ArcPlusMacro)macro).Subscribe();
                }
            }

            EventList.Subscribe();

            foreach ( var timerChannel in TimerChannels )
            {
                timerChannel.Subscribe();
            }

            // These real-time subscriptions feed UnitDataUpdate, which reacts to installed-input
            // changes by updating link status.
            MySite.Connection.QueueMessage( new MsgSubscribeRealTime( new Pid( PidParameter.ArcPlusInstalledInputs ) ), SiteLetter );

            MySite.Connection.QueueMessage( new MsgSubscribeRealTime( new Pid( PidParameter.PlusBusStatus ) ), SiteLetter );
        }

        /// <summary>
        /// Copies the SiteList of the speciifed unit to this instance.
        /// </summary>
        /// <param name="target">ArcPlusUnit instance we are copying to.</param>
        /// <param name="firstAlias">The first alias.</param>
        public void CopySiteListTo( ArcPlusUnit target, ushort firstAlias )
        {
            // validate parameters
            if ( target == null )
                throw new ArgumentNullException( "target" );

            // save the unit name
            var unitName = target.UnitName;

            //loop over the SiteList
            foreach (var item in SiteList)
            {
                // copy the data from the current item to the target's at the same site number
                item.CopyTo( target.SiteList[item.SiteListIndex] );
                //if the target unit's alias is the same as the item's alias...
                if ( target.Alias == item.Alias )
                    // ... set the target unit's name to this instance's name
                    target.SiteList[firstAlias].SiteName = unitName;
            }
        }

        /// <summary>
        /// Finds my site list item.
        /// </summary>
        /// <returns></returns>
        public override SiteListItem FindMySiteListItem()
        {
            SiteListItem ret = null; 
            foreach (var item in SiteList)
            {
                if ( item.SiteListIndex == 0 )
                {
                    ret = item;
                    break;
                }
            }
            return ret;
        }

        public IEnumerable<ISupportsPlusX> GetPlusXChannels( int deviceIndex )
        {
            var channels = new List<ISupportsPlusX>();
            channels.AddRange( GetPlusXChannels( deviceIndex, MeterChannels ) );
            channels.AddRange( GetPlusXChannels( deviceIndex, StatusChannels ) );
            channels.AddRange( GetPlusXChannels( deviceIndex, CommandChannels ) );
            return channels;
        }

        public IEnumerable<ISupportsSnmpChannel> GetSnmpChannels( int deviceIndex )
        {
            var channels = new List<ISupportsSnmpChannel>();
            foreach (var chanInput in SnmpAsManager.MeterOids)
            {
                if ( chanInput.DeviceAgent == deviceIndex )
                {
                    // Only channels actually set to SNMP mode are returned. An OID entry pointing
                    // at a channel in another mode is skipped. A command channel listed under
                    // several OID lists appears once per list.
                    var am = MeterChannels[(int)(chanInput.Index)] as ArcPlusMeterChannel;
                    if ( am.VirtualChannelMode == VirtualChannelMode.Snmp )
                    {
                        channels.Add( am );
                    }
                }
            }

            foreach ( var chanInput in SnmpAsManager.StatusOids )
            {
                if ( chanInput.DeviceAgent == deviceIndex )
                {
                    var am = StatusChannels[(int)(chanInput.Index)] as ArcPlusStatusChannel;
                    if ( am.VirtualChannelMode == VirtualChannelMode.Snmp )
                    {
                        channels.Add( am );
                    }
                }
            }

            foreach ( var chanInput in SnmpAsManager.RaiseOnOids )
            {
                if ( chanInput.DeviceAgent == deviceIndex )
                {
                    var am = CommandChannels[(int)(chanInput.Index)] as ArcPlusCommandChannel;
                    if ( am.OverrideMode == CommandOverrideMode.Snmp )
                    {
                        channels.Add( am );
                    }
                }
            }

            foreach ( var chanInput in SnmpAsManager.RaiseOffOids )
            {
                if ( chanInput.DeviceAgent == deviceIndex )
                {
                    var am = CommandChannels[(int)(chanInput.Index)] as ArcPlusCommandChannel;
                    if ( am.OverrideMode == CommandOverrideMode.Snmp )
                    {
                        channels.Add( am );
                    }
                }
            }

            foreach ( var chanInput in SnmpAsManager.LowerOnOids )
            {
                if ( chanInput.DeviceAgent == deviceIndex )
                {
                    var am = CommandChannels[(int)(chanInput.Index)] as ArcPlusCommandChannel;
                    if ( am.OverrideMode == CommandOverrideMode.Snmp )
                    {
                        channels.Add( am );
                    }
                }
            }

            foreach ( var chanInput in SnmpAsManager.LowerOffOids )
            {
                if ( chanInput.DeviceAgent == deviceIndex )
                {
                    var am = CommandChannels[(int)(chanInput.Index)] as ArcPlusCommandChannel;
                    if ( am.OverrideMode == CommandOverrideMode.Snmp )
                    {
                        channels.Add( am );
                    }
                }
            }

            return channels;
        }

        private IEnumerable<ISupportsPlusX> GetPlusXChannels<T>( int deviceIndex, ChannelCollection<T> channels ) where T : IChannel
        {
            var ret = new List<ISupportsPlusX>();
            foreach (var channel in channels)
            {
                ISupportsPlusX plusxChan = channel as ISupportsPlusX;
                // A channel is returned only when PlusX is in use and its device id matches; each
                // collection is scanned in full.
                if ( plusxChan.PlusXInUse == true && plusxChan.PlusXDeviceId == deviceIndex )
                {
                    ret.Add( plusxChan );
                }
            }
            return ret;
        }

        private IEnumerable<ISupportsSnmpChannel> GetSnmpChannels<T>( int deviceIndex, ChannelCollection<T> channels ) where T : IChannel
        {
            var ret = new List<ISupportsSnmpChannel>();
            foreach ( var channel in channels )
            {
                ISupportsSnmpChannel plusxChan = channel as ISupportsSnmpChannel;
                if ( plusxChan.SnmpInUse == true && plusxChan.PlusXDeviceId == deviceIndex )
                {
                    ret.Add( plusxChan );
                }
            }
            return ret;
        }

        protected override void SaveExtra( XmlWriter xml, ushort hostSiteAlias )
        {
            // Element names here must stay in step with LoadXml, which only recognises
            // "MeterChannel" and "StatusChannel" under "PollChannels".
            xml.WriteStartElement( "PollChannels" );
            foreach (int channel in MeterChannelsToPoll)
            {
                XmlProcessor.AddSetting( xml, "MeterChannel", channel );
            }

            foreach (int channel in StatusChannelsToPoll)
            {
                XmlProcessor.AddSetting( xml, "StatusChannel", channel );
            }
            xml.WriteEndElement();

            XmlProcessor.AddSetting( xml, "PollEnabled", PollEnabled );
            XmlProcessor.AddSetting( xml, "DownloadAlarms", DownloadAlarms );
            XmlProcessor.AddSetting( xml, "PollRate", PollRate );
            XmlProcessor.AddSetting( xml, "ConfigPollRate", ConfigPollRate );
            XmlProcessor.AddSetting( xml, "LastConfigPoll", LastConfigPoll );
            XmlProcessor.AddSetting( xml, "PollPasswordHash", PollPasswordHash );
            
            XmlProcessor.AddSetting( xml, "DownloadCapturesEnabled", DownloadCapturesEnabled );
            XmlProcessor.AddSetting( xml, "DownloadCapturesInterval", DownloadCapturesInterval );
            XmlProcessor.AddSetting( xml, "NextCaptureDownloadTime", NextCaptureDownloadTime ); 
            XmlProcessor.AddSetting( xml, "LastCaptureDownloadTime", LastCaptureDownloadTime );
            XmlProcessor.AddSetting( xml, "LastCaptureDownloadSucceeded", LastCaptureDownloadSucceeded );

            // Writes uppercase hex with the dashes removed, so StringToByteArray in LoadXml reads
            // it back byte for byte. The element name must match the one LoadXml reads.
            XmlProcessor.AddSetting( xml, "HiddenChannels", BitConverter.ToString( HiddenChannels ).Replace( "-", "" ) );

        }
            #endregion

        #region Additional Functionality

        /// <summary>
        /// Prepares the peripherals.
        /// </summary>
        private void PreparePeripherals()
        {
            IntegratedCommandRelays.Clear();
            IntegratedInputUnits.Clear();

            // 16 input units of 16 channels and 32 relay units of 8 channels each cover the 256
            // channels.
            for (int i = 0; i < 16; i++)
            {
                var iiu = new Iiu( this );
                iiu.Id = (byte)i;
                IntegratedInputUnits.Add(iiu);
            }

            for (int i = 0; i < 32; i++)
            {
                var icru = new Icru( this );
                icru.Id = (byte)i;
                IntegratedCommandRelays.Add(icru);
            }
        }

        /// <summary>
        /// Prepares the users.
        /// </summary>
        private void PrepareUsers()
        {
            UserList.Clear();

            // if this is an old a new arc16 (assume one cannot talk to a newer one),
            // then loop through and only allocate the users of the version
            Version vers = ArcSite.Version3;
            Pid verspid = new Pid( PidParameter.ArcPlusFirmwareVersion );
            if ( ArcData.Contains( verspid ) )
            {
                vers = FirmwareVersion;
            }

            for ( var i = 0; i < User.GetMaxUsers(vers); i++ )
            {
                var user = new User( this );
                user.UserNumber = i;
                user.PrepareData();
                UserList.Add( user );
            }
        }

        /// <summary>
        /// Prepares the leds.
        /// </summary>
        private void PrepareLeds()
        {
            FrontPanelLeds.Clear();

            // add the leds...
            for (int i = 0; i < Led.FrontPanelLeds; i++)
            {
                var led = new Led( this );
                led.LedIndex = (ushort)i;
                FrontPanelLeds.Add(led);
            }
        }

        /// <summary>
        /// Prepares the macro messages.
        /// </summary>
        private void PrepareMacroMessages()
        {
            MacroMessages.Clear();

            var maxMacroMessages = GetMaxMacroMessages();
            for ( var i = 0; i < maxMacroMessages; i++ )
            {
                var mm = new MacroMessage( this );
                mm.ListIndex = (byte)i;
                MacroMessages.Add( mm );
            }
        }

        private int GetMaxMacroMessages()
        {
            var ret = 50;
            try
            {
                if ( null == ArcData[PidParameter.ArcPlusFirmwareVersion] )
                {
                    ret = 256;
                }
                else
                {
                    var version = FirmwareVersion;
                    var v4 = new Version( 4, 0, 0, 16 );
                    var v3 = new Version( 3, 0, 0, 43 );
                    if ( (version.Major >= 4 && version.CompareTo( v4 ) > 0 ) || (version.Major == 3 && version.CompareTo( v3 ) > 0) )
                        ret = 256;
                }
            }
            catch ( Exception )
            {
                // just use 50
            }
            return ret;
        }

        private void PrepareEmailTemplates()
        {
            EmailTemplates.Clear();

            for (int i = 0; i < EmailTemplate.MaxTemplates; i++)
            {
                var tvm = new EmailTemplate( this );
                tvm.Index = i;
                EmailTemplates.Add(tvm);
            }
        }

        private void PrepareApiSettings()
        {
            ApiSetting.Clear();

            // The index is a UInt16 because ApiSettings takes it in its constructor as the
            // setting's number.
            for ( UInt16 i = 0; i < ApiSettings.MaxApiTokens; i++ )
            {
                var api = new ApiSettings( this, i );
                ApiSetting.Add( api );
            }
        }

        /// <summary>
        /// Prepares the macro variable names.
        /// </summary>
        private void PrepareMacroVariableNames()
        {
            MacroVariableNames.Clear();

            for (int i = 0; i < 256; i++)
            {
                var mvn = new MacroVariableName( this );
                mvn.Index = (byte)i;
                MacroVariableNames.Add(mvn);
            }
        }

        /// <summary>
        /// Prepares the alarm user messages.
        /// </summary>
        private void PrepareAlarmUserMessages()
        {
            AlarmUserMessages.Clear();

            for (int i = 0; i < UserMessage.MaxMessages; i++)
            {
                var um = new UserMessage( this );
                um.ListIndex = (byte)i;
                AlarmUserMessages.Add(um);
            }
        }

        /// <summary>
        /// Preparse the Plus X Devices
        /// </summary>
        private void PreparePlusXDevices()
        {
            PlusXDevices.Clear();

            for (int i = 0; i < PlusXDevice.MaxDevices; i++)
            {
                var xDevice = new PlusXDevice( this );
                xDevice.DeviceIndex = (byte)i;
                PlusXDevices.Add(xDevice);
            }
        }

        protected internal override void UnitDataUpdate( object sender, DataUpdateEventArgs e )
        {
            if ( e == null )
                throw new ArgumentNullException( "e" );

            // The base handler runs first, so base state is current before the reactions below.
            base.UnitDataUpdate( sender, e );

            if ( e.SiteLetter == SiteLetter )
            {
                // Only updates for this unit's own site letter are acted on here.
                if ( e.PidValue.Pid.Parameter == PidParameter.ArcPlusInstalledInputs )
                {
                    // Update the Arc16 connectivity
                    MySite.OnArc16LinkStatusChanged();
                }
            }

            if ( e.SiteLetter == SiteLetter )
            {
                // Once we know the arc16 has received the passcode update, we can
                // clear them from the buffer because we know the unit retains the
                // values now.
                if (e.PidValue.Pid.Parameter == PidParameter.ArcRsaPassphrase)
                {
                    ArcData.SetAllStates(PidState.Ok, p => p.State == PidState.PendingFlashWrite);
                }
            }
        }
        #endregion

        #region ISupportsPolling

        public DateTime LastPollTime { get; set; }

        private bool m_PollEnabled;

        public bool PollEnabled
        {
            get
            {
                return m_PollEnabled;
            }
            set
            {
                m_PollEnabled = value;
                // Turning polling off while the site is in the Polling state drops it to Offline.
                // Other connection states are left alone. Turning polling on changes nothing here.
                if ( !m_PollEnabled )
                {
                    // reset site to offline if needed
                    if ( MySite.SiteConnectionState == SiteConnectionState.Polling )
                    {
                        MySite.SiteConnectionState = SiteConnectionState.Offline;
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

        public int PollRetryCount { get; set; }

        public Collection<int> MeterChannelsToPoll { get { return m_MeterChannelsToPoll; } }

        public Collection<int> StatusChannelsToPoll { get { return m_StatusChannelsToPoll; } }
        #region CompareTo
        /// <summary>
        /// Compares to.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns></returns>
        public int CompareTo( ISupportsPolling other )
        {
            // A null other sorts this item after it by returning 1, so comparing against null
            // never throws.
            if ( null == other )
            {
                // This item is greater if other is null
                return 1;
            }
            // We are the next item to poll if our next time to poll
            // is greater or equal to the other's next time to poll
            if ( (LastPollTime + PollRate) == (other.LastPollTime + other.PollRate) )
            {
                return 0;
            }

            // Poll this item is after the other item.
            if ( (LastPollTime + PollRate) > (other.LastPollTime + other.PollRate) )
            {
                return 1;
            }

            // Poll this item first, it's before the other item.
            return -1;
        }
        #endregion

        public uint LastPollToken { get; set; }

        /// <summary>
        /// Answers on UdpConn packet received events so we get poll data.
        /// </summary>
        /// <param name="UdpConn"></param>
        public void StartReceivingPollData( UdpConnection UdpConn )
        {
            // Every call adds another handler. Calling it twice on the same connection processes
            // each packet twice, and each StopReceivingPolldata removes only one.
            UdpConn.PacketReceived += UdpConn_PacketReceived;
        }

        /// <summary>
        /// Stops answering to UdpConn packet received events.
        /// </summary>
        /// <param name="UdpConn"></param>
        public void StopReceivingPolldata( UdpConnection UdpConn )
        {
            UdpConn.PacketReceived -= UdpConn_PacketReceived;
        }

        void UdpConn_PacketReceived( object sender, PacketEventArgs<Packet> e )
        {
            foreach (var Msg in e.Packet.Messages)
            {
                // Only poll data responses are handled; every other message type in the packet is
                // ignored.
                if ( Msg.MessageType == ArcMessageType.ResponsePollingData )
                {
                    ProcessPollingData( Msg as MsgPollingDataResponse );
                }
            }
        }

        // Processes both the meter channels and status channels
        private void ProcessPollingData( MsgPollingDataResponse Msg )
        {
            foreach (var val in Msg.Data)
            {
                // Every entry must be a PollChannelValue; any other type throws
                // InvalidCastException and stops the rest of the message.
                PollChannelValue channel = (PollChannelValue)val;
                switch ( channel.Type )
                {
                    case PollChannelType.Meter:
                        ProcessPollMeterUpdate( channel );
                        break;
                    case PollChannelType.Status:
                        ProcessPollStatusUpdate( channel );
                        break;
                    case PollChannelType.System:
                        ProcessPollSystemUpdate( channel );
                        break;
                    case PollChannelType.NOCAlarmChannel:
                        // not supported by us
                        break;
                    default:
                        break;
                }
            }

            // This runs once after the whole message is applied, so any count change anywhere in
            // the message has already set the download flag.
            ConnectForAlarms();
        }

        private void ProcessPollSystemUpdate( PollChannelValue val )
        {
            switch ( val.GetSystemChannel() )
            {
                case SystemChannels.ConfigUpdated:
                    // A ConfigDateTime of 0 means no value has been seen yet. The first report is
                    // only recorded and does not trigger a configuration download.
                    if ( ConfigDateTime != 0 && ConfigDateTime != val.GetCount() )
                    {
                        // config changed
                        MySite.ConnectForConfiguration();
                        // The handler stays attached until the site reaches Offline or Polling. A
                        // second change reported before then attaches it again, and each Offline
                        // or Polling event removes only one copy.
                        MySite.ConnectionStateChanged += DownloadConfig_ConnectionStateChanged;
                    }
                    ConfigDateTime = val.GetCount();
                    break;
                case SystemChannels.ActiveAlarmChanged:
                    // The counts are always updated. The download flag is only raised when
                    // DownloadAlarms is on, so with it off the counts track the unit but the alarm
                    // list is not fetched.
                    if ( UnclearedAlarmCount != val.GetCount() )
                    {
                        if ( DownloadAlarms )
                            m_downloadAlarmsRequired = true;
                        UnclearedAlarmCount = val.GetCount();
                        AlarmList.UnclearedCriticalAlarmCount = val.GetCount();
                    }
                    break;
                case SystemChannels.WarningAlarmChanged:
                    if ( ActiveWarningAlarmCount != val.GetCount() )
                    {
                        if ( DownloadAlarms )
                            m_downloadAlarmsRequired = true;
                        ActiveWarningAlarmCount = val.GetCount();
                        AlarmList.ActiveWarningAlarmCount = ActiveWarningAlarmCount;
                    }
                    break;
                case SystemChannels.CriticalAlarmChanged:
                    if ( ActiveCriticalAlarmCount != val.GetCount() )
                    {
                        if ( DownloadAlarms )
                            m_downloadAlarmsRequired = true;
                        ActiveCriticalAlarmCount = val.GetCount();
                        AlarmList.ActiveCriticalAlarmCount = ActiveCriticalAlarmCount;
                    }
                    break;
                default:
                    break;
            }
        }

        private void ProcessPollStatusUpdate( PollChannelValue val )
        {
            ChannelState state = val.GetOnlineState() ? ChannelState.Online : ChannelState.Offline;
            bool hidden = val.GetHiddenState();
            bool muted = val.GetMutedState();
            StatusAlarmRegion currentregion = val.GetStatusAlarmRegion();
            // val.Channel is used directly as an index; a channel number outside the collection
            // throws.
            ArcPlusStatusChannel statusChannel = (ArcPlusStatusChannel)StatusChannels[val.Channel];

            //  Set the ZC muted state
            statusChannel.ArcData[PidParameter.PidChannelMute, statusChannel].SetData( muted );

            // Update the statusChannel state
            statusChannel.State = state;

            // always update the vis state, they need to be inert if hidden, and
            // they are only loaded during the main refresh data, not here, so it
            // will just stay the same unless we save it into is own Channel
            MySite.ArcPlus.SetChannelHidden( val.Channel, hidden );

            // Try not using alarm bits we are getting from unit. This should simplify things.

            statusChannel.Value = val.GetStatus();
            // The alarm bits from the unit are not used; channels work out their own alarm state
            // from the polled values.
            statusChannel.UpdateFromPollingData();
        }

        private void ProcessWarpEngineStatus( ArcPlusStatusChannel arcStatus, StatusAlarmRegion currentRegion, StatusAlarmRegion newRegion )
        {
            // The grid is indexed [new region, current region], with the enum values used directly
            // as array indexes. StatusAlarmRegion values must therefore stay within 0-2, or this
            // throws IndexOutOfRangeException.
            statusAlarmGrid[(int)newRegion, (int)currentRegion]( this, arcStatus, currentRegion,
                    newRegion );
        }

        // Process the alarm bit in the meter channels
        private void ProcessPollMeterUpdate( PollChannelValue val )
        {
            ChannelState state = val.GetOnlineState() ? ChannelState.Online : ChannelState.Offline;
            bool hidden = val.GetHiddenState();
            bool muted = val.GetMutedState();
            MeterAlarmRegion currentregion = val.GetMeterAlarmRegion();
            ArcPlusMeterChannel meterChannel = (ArcPlusMeterChannel)MeterChannels[val.Channel];

            // Update the meterChannel state
            meterChannel.State = state;

            // always update the vis state, they need to be inert if hidden, and
            // they are only loaded during the main refresh data, not here, so it
            // will just stay the same unless we save it into is own Channel
            MySite.ArcPlus.SetChannelHidden( val.Channel, hidden );

            //  Set the ZC muted state
            meterChannel.ArcData[PidParameter.PidMeterMute, meterChannel].SetData( muted );

            // The decimal places come with every poll, so the value's scaling follows the unit
            // rather than cached configuration.
            meterChannel.DecimalPlaces = val.GetDecimalPlaces();
            meterChannel.ScaledValue = val.GetScaledValue();
            
            // Try not using alarm bits we are getting from unit. This should simplify things.

            meterChannel.UpdateFromPollingData();
        }

        private void ProcessWarpEngineMeter( ArcPlusMeterChannel arcMeter, MeterAlarmRegion currentRegion, MeterAlarmRegion newRegion )
        {
            // Same indexing as the status grid: [new, current]. MeterAlarmRegion values must stay
            // within 0-5.
            alarmGrid[(int)newRegion, (int)currentRegion]( this, arcMeter, currentRegion,
                    newRegion );
        }
        #region Aler actions
        private static void DoNothing______( ArcPlusUnit unit, ArcPlusMeterChannel chan,
                        MeterAlarmRegion oldRegion, MeterAlarmRegion newRegion )
        {
        }

        /// <summary>
        /// S_s the do nothing_.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <param name="chan">The chan.</param>
        /// <param name="oldRegion">The old region.</param>
        /// <param name="newRegion">The new region.</param>
        private static void S_DoNothing______( ArcPlusUnit unit, ArcPlusStatusChannel chan,
                        StatusAlarmRegion oldRegion, StatusAlarmRegion newRegion )
        {
        }

        /// <summary>
        /// Clears the old_ add new.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <param name="chan">The chan.</param>
        /// <param name="oldRegion">The old region.</param>
        /// <param name="newRegion">The new region.</param>
        private static void ClearOld_AddNew( ArcPlusUnit unit, ArcPlusMeterChannel chan,
                    MeterAlarmRegion oldRegion, MeterAlarmRegion newRegion )
        {
            // Clearing must run first. If the order were swapped, the still-active old alarm on
            // this channel would make the duplicate check in AddNewAlarm____ skip the new alarm.
            ClearOldAlarm__( unit, chan, oldRegion, newRegion );
            AddNewAlarm____( unit, chan, oldRegion, newRegion );
        }

        /// <summary>
        /// Adds the new alarm_.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <param name="chan">The chan.</param>
        /// <param name="oldRegion">The old region.</param>
        /// <param name="newRegion">The new region.</param>
        private static void AddNewAlarm____( ArcPlusUnit unit, ArcPlusMeterChannel chan,
            MeterAlarmRegion oldRegion, MeterAlarmRegion newRegion )
        {
            // sync is static, so alarm creation for every ArcPlusUnit in the process is serialized
            // on one lock, not per unit.
            lock ( sync )
            {
                // Get/Create new Meter Alarm
                ArcPlusAlarm newAlarm = new ArcPlusAlarm( unit.AlarmList, 0 );
                // Limit3 and Linkloss are raised as Critical, Limit1 and Limit2 as Warning. Any
                // other region gets Warning with the default type and class.
                switch ( newRegion )
                {
                    case MeterAlarmRegion.Limit3:
                        newAlarm.Severity = AlarmSeverity.Critical;
                        newAlarm.AlarmType = AlarmType.AnalogInputChannelAlarm;
                        newAlarm.AlarmClass = 0x10;
                        break;
                    case MeterAlarmRegion.Linkloss:
                        newAlarm.Severity = AlarmSeverity.Critical;
                        newAlarm.AlarmType = AlarmType.Device;
                        newAlarm.AlarmClass = 0x13;
                        break;
                    case MeterAlarmRegion.Limit1:
                        newAlarm.Severity = AlarmSeverity.Warning;
                        newAlarm.AlarmType = AlarmType.AnalogInputChannelAlarm;
                        newAlarm.AlarmClass = 0x11;
                        break;
                    case MeterAlarmRegion.Limit2:
                        newAlarm.Severity = AlarmSeverity.Warning;
                        newAlarm.AlarmType = AlarmType.Device;
                        newAlarm.AlarmClass = 0x12;
                        break;
                    default:
                        newAlarm.Severity = AlarmSeverity.Warning;
                        break;
                }
                //  Alarm Message: label, value and units
                newAlarm.Message = string.Format( "{0} {1} {2}", chan.Label, chan.Value, chan.Units );
                newAlarm.RawMessage = newAlarm.Message;

                //  Time alarm occurred
                newAlarm.AlarmUtcTime = DateTime.UtcNow;

                //  Time Alarm Cleared; zero time while the alarm is not cleared
                newAlarm.ClearedTime = ArcTime.ZeroDate;

                // Alarm Cleared / not Cleared
                newAlarm.Cleared = false;

                // Asc to whom this alarm belogs to
                newAlarm.Alias = unit.Alias;

                // Disposition; Unclear
                newAlarm.Disposition = AlarmDisposition.Unclear;

                //   Point the channel
                newAlarm.Channel = chan.ChannelNumber;

                //  Channel Name
                newAlarm.ChannelName = chan.Label;

                // Decimal Place
                newAlarm.DecimalPlaces = (byte)chan.DecimalPlaces;

                // Priority
                newAlarm.Priority = 100;

                // Scaled Value
                newAlarm.ScaledValue = chan.ScaledValue;

                // Alarm list index
                newAlarm.ListIndex = unit.AlarmList.Count;

                // Add the alarm to the units alarm list. 
                if ( null == unit.AlarmList.FindExistingActiveAlarm( chan.ChannelNumber, true ) as ArcPlusAlarm )
                {
                    unit.AlarmList.Insert( newAlarm );
                    // Fire the alarm event
                    unit.AlarmList.OnNewAlarm( new AlarmEventArgs( newAlarm ) );
                }
            }
        }

        private static void S_AddNewAlarm____( ArcPlusUnit unit, ArcPlusStatusChannel chan,
            StatusAlarmRegion oldRegion, StatusAlarmRegion newRegion )
        {
            lock ( sync )
            {
                // Get/Create new Status Alarm
                ArcPlusAlarm newAlarm = new ArcPlusAlarm( unit.AlarmList, 0 );
                if ( newRegion == StatusAlarmRegion.Alarm )
                {
                    // Severity comes from the channel's own setting only when entering the alarm
                    // region. Any other new region falls back to Warning with no type or class
                    // set.
                    newAlarm.Severity = (chan.AlarmSeverity == StatusSeverity.Critical ? AlarmSeverity.Critical : AlarmSeverity.Warning);
                    newAlarm.AlarmType = AlarmType.BinaryInputChannelAlarm;
                    newAlarm.AlarmClass = 0x20;
                }
                else
                {
                    newAlarm.Severity = AlarmSeverity.Warning;
                }

                // Set Alarm Message
                // Grab the appropriate string based on the state
                newAlarm.Message = (chan.AlarmWhenOn ? chan.LabelOn : chan.LabelOff);
                newAlarm.RawMessage = newAlarm.Message;

                // Set time Alarm occurred
                newAlarm.AlarmUtcTime = DateTime.UtcNow;

                // Set Time Alarm Cleared; zero time while the alarm is not cleared
                newAlarm.ClearedTime = ArcTime.ZeroDate;

                // point to the right site
                newAlarm.Alias = unit.Alias;

                // Set Disposition; Unclear
                newAlarm.Disposition = AlarmDisposition.Unclear;

                // Set Status Channel Number
                newAlarm.Channel = chan.ChannelNumber;

                // Set Channel Name
                // Grab the appropriate string based on the state
                newAlarm.ChannelName = (chan.Value ? chan.LabelOn : chan.LabelOff);

                // Set alarm list index
                newAlarm.ListIndex = unit.AlarmList.Count;

                // Add the alarm to the units alarm list. 
                if ( null == unit.AlarmList.FindExistingActiveAlarm( chan.ChannelNumber, false ) as ArcPlusAlarm )
                {
                    unit.AlarmList.Insert( newAlarm );
                    // Fire the alarm event
                    unit.AlarmList.OnNewAlarm( new AlarmEventArgs( newAlarm ) );
                }
            }
        }

        private static void ClearOldAlarm__( ArcPlusUnit unit, IChannel chan, MeterAlarmRegion oldRegion, MeterAlarmRegion newRegion )
        {
            // Clear the old alarms
            ArcPlusAlarm reaper = unit.AlarmList.FindExistingActiveAlarm( chan.ChannelNumber, true ) as ArcPlusAlarm;
            // No active alarm for the channel means nothing to clear; the call is then a no-op.
            // InactiveTime is stamped before the list is told, so it is already set when
            // MarkAsInactive runs.
            if ( null != reaper )
            {
                // Clear it
                reaper.InactiveTime = DateTime.UtcNow;
                unit.AlarmList.MarkAsInactive( reaper );
            }
        }

        private static void S_ClearOldAlarm__( ArcPlusUnit unit, IChannel chan,
            StatusAlarmRegion oldRegion, StatusAlarmRegion newRegion )
        {
            // Clear the old alarms
            ArcPlusAlarm reaper = unit.AlarmList.FindExistingActiveAlarm( chan.ChannelNumber, false ) as ArcPlusAlarm;
            if ( null != reaper )
            {
                // Clear it
                reaper.InactiveTime = DateTime.UtcNow;
                unit.AlarmList.MarkAsInactive( reaper );
            }
        }
        #endregion

        private void DownloadConfig_ConnectionStateChanged( object sender, ConnectionStateChangedEventArgs e )
        {
            switch ( e.NewState )
            {
                case SiteConnectionState.Offline:
                case SiteConnectionState.Polling:
                    // Offline or Polling ends the configuration download, so the handler removes
                    // itself. Online keeps it attached until the disconnect below produces one of
                    // those states.
                    MySite.ConnectionStateChanged -= DownloadConfig_ConnectionStateChanged;
                    break;
                case SiteConnectionState.Online:
                    try
                    {
                        // As in the alarm download, the disconnect is delayed by a second and run
                        // off the event thread. Failures are only logged.
                        Task.Factory.StartNew( () =>
                            {
                                try
                                {
                                    System.Threading.Thread.Sleep( 1000 );
                                    MySite.Disconnect();
                                }
                                catch ( Exception ex )
                                {
                                    ApplicationLog.WriteEntry( ex );
                                }
                            } );
                    }
                    catch ( Exception ex )
                    {
                        ApplicationLog.WriteEntry( ex );
                    }
                    break;
            }
        }

        #endregion

        #region Aux
        private short ConvertToShort( float value, int decimalPoint )
        {
            // Divides by 10^decimalPoint and truncates toward zero. Example: 1234.0 with 2 decimal
            // places gives 12.
            return (short)(value / Math.Pow( 10, decimalPoint ));
        }
        #endregion

        #region Alarms
        private int ActiveWarningAlarmCount = 0;

        private int ActiveCriticalAlarmCount = 0;

        private int UnclearedAlarmCount = 0;

        /// <summary>
        /// Create a new connection with the arc16 to get the current list of alarms
        /// so we're up to date with any alarm changes that occurrred while we were offline
        /// </summary>
        private void ConnectForAlarms()
        {    
            // All three conditions are needed. Without m_downloadingAlarms, each poll message
            // arriving during the download would open another alarm connection. The flag is
            // lowered before connecting, so a later count change can request a fresh download.
            if ( m_downloadAlarmsRequired && !m_downloadingAlarms && MySite.SiteConnectionState == SiteConnectionState.Polling )
            {
                m_downloadAlarmsRequired = false;
                m_downloadingAlarms = true;
                // This will prevent the site polling until we get the alarms
                MySite.ConnectForAlarms();

                // The handler is removed in MySite_ConnectionStateChanged once the site reaches
                // Offline or Polling. This is also when m_downloadingAlarms is lowered, allowing
                // the next download.
                MySite.ConnectionStateChanged += MySite_ConnectionStateChanged;
            }
        }

        void MySite_ConnectionStateChanged( object sender, ConnectionStateChangedEventArgs e )
        {
            if ( m_downloadingAlarms )
            {
                if ( e.NewState == SiteConnectionState.Online )
                {
                    // Close this connection in a little bit...
                    try
                    {
                        // The disconnect runs a second later on a pool thread, not inside the
                        // event raise. Exceptions there are only logged, never rethrown to the
                        // caller.
                        Task.Factory.StartNew( () =>
                        {
                            try
                            {
                                System.Threading.Thread.Sleep( 1000 );
                                MySite.Disconnect();
                            }
                            catch ( Exception ex )
                            {
                                ApplicationLog.WriteEntry( ex );
                            }
                        } );
                    }
                    catch ( Exception ex )
                    {
                        ApplicationLog.WriteEntry( ex );
                    }
                }

                // Update our site connection state when we go offline if we are currently downloading alarms
                if ( e.NewState == SiteConnectionState.Offline || e.NewState == SiteConnectionState.Polling )
                {
                    MySite.ConnectionStateChanged -= MySite_ConnectionStateChanged;

                    m_downloadingAlarms = false;
                }
            }
        }
        #endregion

        #region Captures 
        /// <summary>
        /// Takes the current Capture Data and converts it to a list of snapshot objects
        /// </summary>
        /// <returns></returns>
        public List<TelemetrySnapshot> GetCaptureSnapshots()
        {
            List<TelemetrySnapshot> list = new List<TelemetrySnapshot>();
            // Units that can't capture get an empty list without any traffic to the unit.
            if (AbleToCapture != AbleToCaptureEnum.Able)
            {
                return list;
            }

            try
            {
                m_CaptureData = new PidDictionary();
                // create pids for all captures
                for (UInt16 i = 0; i < 0xffff; i++)
                {
                    m_CaptureData.RegisterPid( new Pid( PidParameter.CaptureThreeChannel, i ) );
                    m_CaptureData.RegisterPid( new Pid( PidParameter.CaptureThreeChannel2, i ) );
                    m_CaptureData.RegisterPid( new Pid( PidParameter.CaptureThreeChannel3, i ) );
                }
                m_CaptureData.RegisterPid( new Pid( PidParameter.CapturesInfoResponse ) );

                // The handler must be attached before PollCaptureLogs flushes the request.
                // Otherwise blocks arriving during the flush would not be stored.
                MySite.UnitDataUpdate += CaptureDataUpdate;

                PollCaptureLogs();

                // second, turn the captures (bunch of hex into snapshots
                // C3CE - first channel block
                DecodeCaptureLog( list, PidParameter.CaptureThreeChannel, 0 );
                // C3CE2 - second channel block
                DecodeCaptureLog( list, PidParameter.CaptureThreeChannel2, MaxChannelsInLogDownload );
                // C3CE3 - channels 174+
                DecodeCaptureLog( list, PidParameter.CaptureThreeChannel3, 174 );

                // third, put the array in the correct order (it gets returned newest first).
                list.Reverse();

                m_CaptureData.Clear();
            }
            finally
            {
                // The handler is detached even when PollCaptureLogs throws TimeoutException. The
                // exception still propagates to the caller. m_CaptureData is only cleared on
                // success.
                MySite.UnitDataUpdate -= CaptureDataUpdate;
            }

            return list;
        }

        /// <summary>
        /// Handles the update to capture data events
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event args</param>
        internal void CaptureDataUpdate(object sender, DataUpdateEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            // store it
            m_CaptureData.SetDataOk( e.PidValue.Pid, e.PidValue.Data );
        }

        /// <summary>
        /// Queue the request to get the capture logs, wait as long as needed until the
        /// capture data is all in. Throws an exception if the connection cannot get the
        /// captures within a reasonable amount of time.
        /// </summary>
        private void PollCaptureLogs()
        {
            // The request uses LastCaptureDownloadTime in unit time, not NextCaptureDownloadTime.
            // The unit is asked for captures since that moment.
            uint seconds = ArcTime.GetArcTime( LastCaptureDownloadTime.ToUniversalTime() );

            // start capture download process.
            // request C3CE parameter, with timestamp value LastCaptureDownloadTime
            MySite.Connection.QueueMessage( 
                new MsgSetParameter( new Pid( PidParameter.CaptureThreeChannelInfoRequest ), BitConverter.GetBytes( seconds ) ),
                SiteLetter );

            // wait for the response (which indicates it's complete)
            MySite.Connection.FlushQueue();

            // wait as long as is reasonable. This downloads the rest of the logs also.
            TimeSpan patience = new TimeSpan( 0, 0, CaptureDownloadTimeoutSeconds );
            var pid = new Pid( PidParameter.CapturesInfoResponse );
            var waitStart = DateTime.Now;

            // we can wait a lot of time on a full set of captures if we have a lot every five minutes or so
            int hasPendingData = m_CaptureData.GetCountByState( PidState.Uninitialized, PidBlockID.Capture );
            // The timeout is a rolling window, not a total limit. Each pass sleeps 100 ms. The
            // method throws only when 20 seconds pass with no drop in the count of uninitialized
            // capture PIDs. Example: if blocks keep arriving every 5 seconds, the download can run
            // for minutes without timing out.
            do
            {
                System.Threading.Thread.Sleep( 100 );
                if ( DateTime.Now - waitStart > patience )
                {
                    throw new TimeoutException( "Timeout downloading captures." );
                }

                var newHasPendingData = m_CaptureData.GetCountByState( PidState.Uninitialized, PidBlockID.Capture );
                if ( hasPendingData > newHasPendingData )
                {
                    // Any progress resets the window. The count is only lowered here, never
                    // raised, so PIDs going back to uninitialized would not extend the wait.
                    hasPendingData = newHasPendingData;
                    waitStart = DateTime.Now; // get more time to load data because we got some
                }
            } while ( m_CaptureData[pid].State != PidState.Ok && MySite.SiteConnectionState == SiteConnectionState.Online );
        }

        /// <summary>
        /// Iterates the cached data taking information from each pid containing captures and adding it to the data collection
        /// </summary>
        /// <param name="list">Collection being added to</param>
        /// <param name="pidParameter">Parameter that holds captures</param>
        /// <param name="channelOffset">Offset from 0th channel for captures</param>
        /// <remarks>All 65535 pids are scanned for data</remarks>
        private void DecodeCaptureLog(IList<TelemetrySnapshot> list, PidParameter pidParameter, int channelOffset)
        {
            // The scan covers the same 0-65534 range that GetCaptureSnapshots registered. Only
            // PIDs that reached Ok are decoded, so missing blocks are skipped silently.
            for (UInt16 i = 0; i < 0xffff; i++)
            {
                var pid = new Pid( pidParameter, i );
                if ( m_CaptureData.Contains( pid ) && m_CaptureData[pid].State == PidState.Ok )
                {
                    DecodeCaptureToSnapshot( list, m_CaptureData[pid], channelOffset );
                }
            }
        }

        /// <summary>
        /// Takes a single capture pid's data and decodes it to snapshot objects
        /// </summary>
        /// <param name="list">List for resulting snapshots</param>
        /// <param name="Capture">Capture to decode</param>
        /// <param name="channelOffset">Offset from 0, as channel Index not number</param>
        private void DecodeCaptureToSnapshot(IList<TelemetrySnapshot> list, ArcParameter Capture, int channelOffset)
        {
            var partialSeconds = MySite.ArcPlus.FirmwareVersion >= CapturePartialSeconds;
            var newList = new TelemetrySnapshotCollection( Capture.Data, channelOffset, partialSeconds );
            // fill in the details that aren't part of the log
            foreach (TelemetrySnapshot snapshot in newList)
            {
                // ChannelNumber from the capture is used directly as an index into the channel
                // collections. It must be below the channel count, or this throws.
                snapshot.MeterName = MeterChannels[snapshot.ChannelNumber].Label;
                snapshot.MeterUnits = MeterChannels[snapshot.ChannelNumber].Units;
                snapshot.StatusMessage = snapshot.StatusValue ? ((ArcPlusStatusChannel)StatusChannels[snapshot.ChannelNumber]).LabelOn
                    : ((ArcPlusStatusChannel)StatusChannels[snapshot.ChannelNumber]).LabelOff;
                list.Add( snapshot );
            }
        }

        /// <summary>
        /// Firmware version needed to support captures feature at all.
        /// </summary>
        public Version MinimumVersion
        {
            // This takes the start of the first range on CaptureEnable's PidProperty, i.e.
            // CaptureMinimumVersion. It throws if no range is declared.
            get { return ArcData[PidParameter.CaptureEnable].MinimumVersion[0].StartVersion; }
        }

        /// <summary>
        /// Property to tell if the arc16 supports captures and is able to provide any.
        /// </summary>
        public AbleToCaptureEnum AbleToCapture
        {
            get
            {
                try
                {
                    if ( ArcData[PidParameter.CaptureEnable].IsValidFor( FirmwareVersion ) )
                    {
                        return AbleToCaptureEnum.Able;
                    }
                    else if ( FirmwareVersion.CompareTo( new Version( 5, 0 ) ) >= 0 )
                    {
                        return AbleToCaptureEnum.NotSet;
                    }
                    else
                    {
                        return AbleToCaptureEnum.FirmwareNotSupported;
                    }
                }
                catch
                {
                    return AbleToCaptureEnum.FirmwareNotSupported;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether we should collect captures.
        /// </summary>
        public bool DownloadCapturesEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the last time requested logs came in successfully, and is then saved to the settings file.
        /// </summary>
        public bool LastCaptureDownloadSucceeded
        {
            get;
            set;
        }

        /// <summary>
        /// The number of seconds between requests to download capture logs.
        /// This can be changed at any time, and will routinely get download requests stored in it's xml file.
        /// </summary>
        public int DownloadCapturesInterval
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the last time requested logs came in successfully, and is then saved to the settings file.
        /// </summary>
        public DateTime LastCaptureDownloadTime
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the next time to send to the unit as our last contact time for capture
        /// logs.  This lets us take into account the latency between sending the request and
        /// getting it all back.  Setting it to the time we sent the request causes us to miss
        /// some capture logs.  This is converted to unit arc time after it has been uploaded
        /// and downloaded.
        /// </summary>
        public DateTime NextCaptureDownloadTime
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the config date and time.
        /// </summary>
        /// <value>The config date and time.</value>
        public int ConfigDateTime { get; private set; }

        /// <summary>
        /// Takes a capture snapshot on the unit and sets its arc-based capture download time to equal it.
        /// </summary>
        public void TakeCapture()
        {
            // request an immediate capture
            MySite.Connection.QueueMessage(
                new MsgSetParameter( new Pid( PidParameter.CaptureNow ), new byte[0] ),
                SiteLetter );

            // The capture request is sent immediately rather than waiting for another flush.
            MySite.Connection.FlushQueue();
        }
        #endregion
    }
}
