using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// One of an ARC unit's status channels. Its values live in the unit's PID dictionary
    /// under the channel number.
    /// </summary>
    public class ArcPlusStatusChannel : StatusChannel<ArcUnit>, ISettings, ISupportsVirtualChannel, ISupportsSnmpChannel
    {
        public ArcPlusStatusChannel(ArcUnit myUnit)
            : base(myUnit)
        {
            m_updates = new PidSubscription(myUnit, () => new Pid(ValuePid, PidChannelNumber));
        }

        /// <summary>The channel number (ChannelBase) is the PID channel.</summary>
        public ushort PidChannelNumber
        {
            get { return (ushort)ChannelNumber; }
        }

        public PidDictionary ArcData
        {
            get { return MyUnit.ArcData; }
        }

        public void RefreshData()
        {
            ArcData.RefreshPidProperties(this);
        }

        public void CreateDefaultData()
        {
            ArcData.CreateDefaultPidProperties(this);
        }

        public void PrepareData()
        {
        }

        [PidProperty(PidParameter.StatusAlarmEnable, 1)]
        public bool AlarmEnable
        {
            get { return ArcData[PidParameter.StatusAlarmEnable, this].ToBool(); }
            set { ArcData[PidParameter.StatusAlarmEnable, this].SetData(value); }
        }

        /// <summary>True when the channel alarms in its on state, false when in its off state.</summary>
        [PidProperty(PidParameter.StatusAlarmWhenOn, 1)]
        public bool AlarmWhenOn
        {
            get { return ArcData[PidParameter.StatusAlarmWhenOn, this].ToBool(); }
            set { ArcData[PidParameter.StatusAlarmWhenOn, this].SetData(value); }
        }

        [PidProperty(PidParameter.StatusSeverity, 1)]
        public StatusSeverity AlarmSeverity
        {
            get { return (StatusSeverity)ArcData[PidParameter.StatusSeverity, this].ToByte(); }
            set { ArcData[PidParameter.StatusSeverity, this].SetData((byte)value); }
        }

        private bool InAlarm
        {
            get { return AlarmEnable && Value == AlarmWhenOn; }
        }

        public override bool CriticalAlarmStatus
        {
            get { return InAlarm && AlarmSeverity == StatusSeverity.Critical; }
        }

        public override bool WarningAlarmStatus
        {
            get { return InAlarm && AlarmSeverity == StatusSeverity.Warning; }
        }

        private readonly PidSubscription m_updates;

        public bool UpdatesEnabled
        {
            get { return m_updates.Enabled; }
            set { m_updates.Enabled = value; }
        }

        internal void Subscribe()
        {
            m_updates.Subscribe();
        }

        [PidProperty(PidParameter.StatusPlusXDeviceId, 1)]
        public byte PlusXDeviceId
        {
            get { return ArcData[PidParameter.StatusPlusXDeviceId, this].ToByte(); }
            set { ArcData[PidParameter.StatusPlusXDeviceId, this].SetData(value); }
        }

        [PidProperty(PidParameter.StatusPlusXDeviceChannel, 2)]
        public ushort PlusXDeviceChannel
        {
            get { return ArcData[PidParameter.StatusPlusXDeviceChannel, this].ToUInt16(); }
            set { ArcData[PidParameter.StatusPlusXDeviceChannel, this].SetData(value); }
        }

        public ArcPlusSettingsCollection<PlusXDevice> PlusXDevices
        {
            get { return ((ArcPlusUnit)MyUnit).PlusXDevices; }
        }

        public PlusXDevice FindPlusXDevice()
        {
            return ((ArcPlusUnit)MyUnit).FindPlusXDevice(PlusXDeviceId);
        }

        public void ClearPlusXBinding()
        {
            VirtualChannelMode = VirtualChannelMode.Normal;
            PlusXDeviceId = 0;
            PlusXDeviceChannel = 0;
        }

        /// <summary>Where the channel's value comes from: its own input, an equation, a PlusX or SNMP device...</summary>
        [PidProperty(PidParameter.StatusEnableVirtual, 1)]
        public VirtualChannelMode VirtualChannelMode
        {
            get { return (VirtualChannelMode)ArcData[PidParameter.StatusEnableVirtual, this].ToByte(); }
            set { ArcData[PidParameter.StatusEnableVirtual, this].SetData((byte)value); }
        }

        [PidProperty(PidParameter.StatusVirtualEquation, 1)]
        public byte[] VirtualChannelDefinition
        {
            get { return ArcData[PidParameter.StatusVirtualEquation, this].Data; }
            set { ArcData[PidParameter.StatusVirtualEquation, this].SetData(value); }
        }

        public bool PlusXInUse
        {
            get { return VirtualChannelMode == VirtualChannelMode.PlusX; }
        }

        public bool SnmpInUse
        {
            get { return VirtualChannelMode == VirtualChannelMode.Snmp; }
        }

        public ChannelState State { get; set; }

        public override bool Online
        {
            get { return State == ChannelState.Online; }
            set { State = value ? ChannelState.Online : ChannelState.Offline; }
        }

        /// <summary>Asks the unit for the value once, unless one has arrived already and force is false.</summary>
        public void RefreshValue(bool force)
        {
            if (force || !ArcData[ValuePid, this].DataReceived)
                m_updates.Poll();
        }

        /// <summary>Number of the list notified; 255 means none.</summary>
        [PidProperty(PidParameter.StatusAlarmEmailList, 1)]
        public byte AlarmEmailList
        {
            get { return ArcData[PidParameter.StatusAlarmEmailList, this].ToByte(); }
            set { ArcData[PidParameter.StatusAlarmEmailList, this].SetData(value); }
        }

        /// <summary>Number of the list notified; 255 means none.</summary>
        [PidProperty(PidParameter.StatusAlarmDialOutList, 1)]
        public byte AlarmDialoutList
        {
            get { return ArcData[PidParameter.StatusAlarmDialOutList, this].ToByte(); }
            set { ArcData[PidParameter.StatusAlarmDialOutList, this].SetData(value); }
        }

        private const PidParameter ValuePid = PidParameter.StatusStatus;

        /// <summary>Asks the unit for the channel's state once.</summary>
        public void PollStatusState()
        {
            m_updates.Poll();
        }

        private bool m_lastValue;
        private bool m_valueSeen;

        /// <summary>Tells listeners the state that the last poll brought.</summary>
        public void UpdateFromPollingData()
        {
            bool changed = !m_valueSeen || m_lastValue != Value;
            OnNewStatus(new NewStatusEventArgs(CurrentLabel, Value, changed, !m_valueSeen, AlarmState,
                ArcData[PidParameter.PidChannelMute, this].ToBool(), Online));
            m_lastValue = Value;
            m_valueSeen = true;
        }
    }
}
