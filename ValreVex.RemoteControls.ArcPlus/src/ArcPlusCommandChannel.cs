using ValreVex.RemoteControls.ArcPlus.Protocol;
using ValreVex.RemoteControls.ArcPlus.Protocol.Messages;
using ValreVex.RemoteControls.ObjectModel;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// One of an ARC unit's command (relay output) channels. Its values live in the unit's PID
    /// dictionary under the channel number.
    /// </summary>
    public class ArcPlusCommandChannel : CommandChannelBase<ArcUnit>, ISettings, ISupportsSnmpChannel
    {
        public ArcPlusCommandChannel(ArcUnit myUnit)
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

        public override void Raise()
        {
            SendCommand(PidParameter.OutputRaise);
        }

        public override void Lower()
        {
            SendCommand(PidParameter.OutputLower);
        }

        private void SendCommand(PidParameter command)
        {
            MyUnit.SendCommand(new MsgSetParameter(new Pid(command, PidChannelNumber), new byte[0]));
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

        [PidProperty(PidParameter.OutputPlusXDeviceId, 1)]
        public byte PlusXDeviceId
        {
            get { return ArcData[PidParameter.OutputPlusXDeviceId, this].ToByte(); }
            set { ArcData[PidParameter.OutputPlusXDeviceId, this].SetData(value); }
        }

        [PidProperty(PidParameter.OutputPlusXDeviceChannel, 2)]
        public ushort PlusXDeviceChannel
        {
            get { return ArcData[PidParameter.OutputPlusXDeviceChannel, this].ToUInt16(); }
            set { ArcData[PidParameter.OutputPlusXDeviceChannel, this].SetData(value); }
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
            OverrideMode = CommandOverrideMode.Normal;
            PlusXDeviceId = 0;
            PlusXDeviceChannel = 0;
        }

        /// <summary>Where the channel's value comes from: its own input, an equation, a PlusX or SNMP device...</summary>
        [PidProperty(PidParameter.OutputEnableVirtual, 1)]
        public CommandOverrideMode OverrideMode
        {
            get { return (CommandOverrideMode)ArcData[PidParameter.OutputEnableVirtual, this].ToByte(); }
            set { ArcData[PidParameter.OutputEnableVirtual, this].SetData((byte)value); }
        }

        [PidProperty(PidParameter.OutputVirtualChannel, 1)]
        public byte[] VirtualChannelDefinition
        {
            get { return ArcData[PidParameter.OutputVirtualChannel, this].Data; }
            set { ArcData[PidParameter.OutputVirtualChannel, this].SetData(value); }
        }

        public bool PlusXInUse
        {
            get { return OverrideMode == CommandOverrideMode.PlusX; }
        }

        public bool SnmpInUse
        {
            get { return OverrideMode == CommandOverrideMode.Snmp; }
        }

        private const PidParameter ValuePid = PidParameter.OutputRelayState;
    }
}
