using ValreVex.RemoteControls.ArcPlus.Protocol;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// Represents the SNMP AsManager Traps that an ArcPlus master unit shares with its subunits.
    /// </summary>
    public class SnmpAsManagerV1TrapSetting : SnmpAsManagerTrapSettingBase
    {
        /// <summary>
        /// The max number of traps for a +SNMP AsManager
        /// </summary>
        public const ushort MaxV1Traps = 128;

        /// <summary>
        /// The index is also the parameter channel; it should be below MaxV1Traps so it addresses a
        /// real trap slot.
        /// </summary>
        public SnmpAsManagerV1TrapSetting(ArcPlusUnit myArcPlus, ushort index) : base(myArcPlus) {
            Index = index;
        }

        #region NonVolatilePidValues
        /// <summary>
        /// All fields of this trap share one channel, so one instance maps to one trap definition
        /// on the unit.
        /// </summary>
        public override ushort PidChannelNumber => Index;

        /// <summary>
        /// The index of the item in a collection.
        /// </summary>
        public ushort Index { get; private set; }

        /// <summary>
        /// If present, this particular SNMP AC unit will be sending SNMP AsManager traps
        /// to a configured +SNMP Manager for this Host 
        /// +SNMP ISA Master Unit0-256
        /// </summary>
        [PidProperty(ArcParameter.SnmpAsManagerV1TrapPidDevice, 1, "5.0.9.0")]
        [RequiredPidProperty]
        public override byte Device
        {
            get
            {
                // The 1 in the attribute is the stored width in bytes, which matches the byte type
                // here.
                return ArcData[ArcParameter.SnmpAsManagerV1TrapPidDevice, this].ToByte();
            }

            set
            {
                ArcData[ArcParameter.SnmpAsManagerV1TrapPidDevice, this].SetData(value);
            }
        }

        /// <summary>
        /// The following fields constitute a SNMP V1 Trap Definition
        /// </summary>
        [PidProperty(ArcParameter.SnmpAsManagerV1TrapPidGenericTrap, 1, "5.0.9.0")]
        [RequiredPidProperty]
        public byte GenericTrap
        {
            get
            {
                // Generic and specific trap numbers together identify the V1 trap sent to the
                // manager.
                return ArcData[ArcParameter.SnmpAsManagerV1TrapPidGenericTrap, this].ToByte();

            }

            set
            {
                ArcData[ArcParameter.SnmpAsManagerV1TrapPidGenericTrap, this].SetData(value);
            }
        }

        /// <summary>
        /// Stored as 4 bytes, so values beyond the signed range become negative when read back
        /// through the int cast.
        /// </summary>
        [PidProperty(ArcParameter.SnmpAsManagerV1TrapPidSpecificTrap, 4, "5.0.9.0")]
        [RequiredPidProperty]
        public int SpecificTrap
        {
            get
            {
                // The cast from an unsigned value reinterprets the bits, so 0xFFFFFFFF reads back
                // as -1.
                return (int)ArcData[ArcParameter.SnmpAsManagerV1TrapPidSpecificTrap, this].ToUInt32();

            }

            set
            {
                ArcData[ArcParameter.SnmpAsManagerV1TrapPidSpecificTrap, this].SetData(value);
            }
        }

        /// <summary>
        /// Stored in 22 bytes; longer messages cannot be held in full by the unit.
        /// </summary>
        [PidProperty(ArcParameter.SnmpAsManagerV1TrapPidAlarmMessage, 22, "5.0.9.0")]
        [RequiredPidProperty]
        public override string AlarmMessage
        {
            get
            {
                return ArcData[ArcParameter.SnmpAsManagerV1TrapPidAlarmMessage, this].ToString();

            }

            set
            {
                ArcData[ArcParameter.SnmpAsManagerV1TrapPidAlarmMessage, this].SetData(value);
            }
        }

        [PidProperty(ArcParameter.SnmpAsManagerV1TrapPidSeverity, 1, "5.0.9.0")]
        [RequiredPidProperty]
        public override Protocol.ArcPlusAlarmSeverity Severity
        {
            get
            {
                // The raw byte is cast straight to the enum, so an unknown byte yields an
                // undefined enum value rather than an error.
                return (Protocol.ArcPlusAlarmSeverity)ArcData[ArcParameter.SnmpAsManagerV1TrapPidSeverity, this].ToByte();

            }

            set
            {
                // Written as one byte, so severity values must fit in 0 to 255.
                ArcData[ArcParameter.SnmpAsManagerV1TrapPidSeverity, this].SetData((byte)value);
            }
        }

        [PidProperty(ArcParameter.SnmpAsManagerV1TrapPidDialOutList, 1, "5.0.9.0")]
        [RequiredPidProperty]
        public override byte DialOutList
        {
            get
            {
                return ArcData[ArcParameter.SnmpAsManagerV1TrapPidDialOutList, this].ToByte();

            }

            set
            {
                ArcData[ArcParameter.SnmpAsManagerV1TrapPidDialOutList, this].SetData(value);
            }
        }

        [PidProperty(ArcParameter.SnmpAsManagerV1TrapPidEmailList, 1, "5.0.9.0")]
        [RequiredPidProperty]
        public override byte EmailList
        {
            get
            {
                return ArcData[ArcParameter.SnmpAsManagerV1TrapPidEmailList, this].ToByte();

            }

            set
            {
                ArcData[ArcParameter.SnmpAsManagerV1TrapPidEmailList, this].SetData(value);
            }
        }
        #endregion
    }
}
