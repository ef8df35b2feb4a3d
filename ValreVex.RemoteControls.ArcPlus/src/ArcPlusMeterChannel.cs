using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// One of an ARC unit's meter (analog) channels. Its values live in the unit's PID dictionary
    /// under the channel number.
    /// </summary>
    public class ArcPlusMeterChannel : MeterChannel<ArcUnit>, ISettings, ISupportsVirtualChannel, ISupportsSnmpChannel
    {
        public ArcPlusMeterChannel(ArcUnit myUnit)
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

        [PidProperty(PidParameter.AnalogPlusXDeviceId, 1)]
        public byte PlusXDeviceId
        {
            get { return ArcData[PidParameter.AnalogPlusXDeviceId, this].ToByte(); }
            set { ArcData[PidParameter.AnalogPlusXDeviceId, this].SetData(value); }
        }

        [PidProperty(PidParameter.AnalogPlusXDeviceChannel, 2)]
        public ushort PlusXDeviceChannel
        {
            get { return ArcData[PidParameter.AnalogPlusXDeviceChannel, this].ToUInt16(); }
            set { ArcData[PidParameter.AnalogPlusXDeviceChannel, this].SetData(value); }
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
        [PidProperty(PidParameter.AnalogEnableVirtual, 1)]
        public VirtualChannelMode VirtualChannelMode
        {
            get { return (VirtualChannelMode)ArcData[PidParameter.AnalogEnableVirtual, this].ToByte(); }
            set { ArcData[PidParameter.AnalogEnableVirtual, this].SetData((byte)value); }
        }

        [PidProperty(PidParameter.AnalogVirtualEquation, 1)]
        public byte[] VirtualChannelDefinition
        {
            get { return ArcData[PidParameter.AnalogVirtualEquation, this].Data; }
            set { ArcData[PidParameter.AnalogVirtualEquation, this].SetData(value); }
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
        [PidProperty(PidParameter.AnalogCriticalEmailList, 1)]
        public byte CriticalEmailList
        {
            get { return ArcData[PidParameter.AnalogCriticalEmailList, this].ToByte(); }
            set { ArcData[PidParameter.AnalogCriticalEmailList, this].SetData(value); }
        }

        /// <summary>Number of the list notified; 255 means none.</summary>
        [PidProperty(PidParameter.AnalogWarningEmailList, 1)]
        public byte WarningEmailList
        {
            get { return ArcData[PidParameter.AnalogWarningEmailList, this].ToByte(); }
            set { ArcData[PidParameter.AnalogWarningEmailList, this].SetData(value); }
        }

        /// <summary>Number of the list notified; 255 means none.</summary>
        [PidProperty(PidParameter.AnalogCriticalDialOutList, 1)]
        public byte CriticalDialoutList
        {
            get { return ArcData[PidParameter.AnalogCriticalDialOutList, this].ToByte(); }
            set { ArcData[PidParameter.AnalogCriticalDialOutList, this].SetData(value); }
        }

        /// <summary>Number of the list notified; 255 means none.</summary>
        [PidProperty(PidParameter.AnalogWarningDialOutList, 1)]
        public byte WarningDialoutList
        {
            get { return ArcData[PidParameter.AnalogWarningDialOutList, this].ToByte(); }
            set { ArcData[PidParameter.AnalogWarningDialOutList, this].SetData(value); }
        }

        private const PidParameter ValuePid = PidParameter.AnalogScaled;

        /// <summary>The scaled reading; Value follows it at the channel's decimal places.</summary>
        public short ScaledValue
        {
            get { return (short)ArcData[ValuePid, this].ToUInt16(); }
            set
            {
                ArcData[ValuePid, this].SetData((ushort)value);
                Value = (float)(value / System.Math.Pow(10, DecimalPlaces));
            }
        }

        /// <summary>Tells listeners the value that the last poll brought.</summary>
        public void UpdateFromPollingData()
        {
            OnNewValue(new NewValueEventArgs(ScaledValue, ScaledValue, Value, HighCriticalStatus, LowCriticalStatus,
                HighWarningStatus, LowWarningStatus, AlarmState, ArcData[PidParameter.PidMeterMute, this].ToBool(), Online));
        }
    }
}
