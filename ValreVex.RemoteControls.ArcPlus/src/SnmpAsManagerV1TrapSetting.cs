/*
 * Models one SNMP version 1 trap definition of an ArcPlus master as a set of properties, each
 * backed by a single PID parameter in ArcData and looked up with this instance together with its
 * Index. The constructor stores the index and PidChannelNumber returns it as the channel number.
 * Every getter and setter then converts between the stored PID value and a .NET type: a byte for
 * the device, generic trap and list numbers, a string for the alarm message, an enum for severity
 * and an int for the specific trap.
 */
using ValreVex.RemoteControls.ObjectModel;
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
        /// Index is assigned only after the base constructor has returned, so any code inside the
        /// base constructor that reads PidChannelNumber sees 0 rather than the given index.
        /// </summary>
        public SnmpAsManagerV1TrapSetting(ArcPlusUnit myArcPlus, ushort index) : base(myArcPlus) {
            Index = index;
        }

        #region NonVolatilePidValues
        /// <summary>
        /// Exposes Index unchanged as the channel number, so index 5 becomes channel 5.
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
        [PidProperty(PidParameter.SnmpAsManagerV1TrapDevice, 1, "5.0.9.0")]
        [RequiredPidProperty]
        public override byte Device
        {
            get
            {
                return ArcData[PidParameter.SnmpAsManagerV1TrapDevice, this].ToByte();
            }

            set
            {
                ArcData[PidParameter.SnmpAsManagerV1TrapDevice, this].SetData(value);
            }
        }

        /// <summary>
        /// The following fields constitute a SNMP V1 Trap Definition
        /// </summary>
        [PidProperty(PidParameter.SnmpAsManagerV1TrapGeneric, 1, "5.0.9.0")]
        [RequiredPidProperty]
        public byte GenericTrap
        {
            get
            {
                return ArcData[PidParameter.SnmpAsManagerV1TrapGeneric, this].ToByte();

            }

            set
            {
                ArcData[PidParameter.SnmpAsManagerV1TrapGeneric, this].SetData(value);
            }
        }

        [PidProperty(PidParameter.SnmpAsManagerV1TrapSpecific, 4, "5.0.9.0")]
        [RequiredPidProperty]
        public int SpecificTrap
        {
            get
            {
                // The PID is read as an unsigned 32-bit value and cast unchecked to int, so a
                // stored 0xFFFFFFFF comes back as -1 and any value above int.MaxValue turns
                // negative.
                return (int)ArcData[PidParameter.SnmpAsManagerV1TrapSpecific, this].ToUInt32();

            }

            set
            {
                ArcData[PidParameter.SnmpAsManagerV1TrapSpecific, this].SetData(value);
            }
        }

        [PidProperty(PidParameter.SnmpAsManagerV1TrapAlarmMessage, 22, "5.0.9.0")]
        [RequiredPidProperty]
        public override string AlarmMessage
        {
            get
            {
                return ArcData[PidParameter.SnmpAsManagerV1TrapAlarmMessage, this].ToString();

            }

            set
            {
                ArcData[PidParameter.SnmpAsManagerV1TrapAlarmMessage, this].SetData(value);
            }
        }

        [PidProperty(PidParameter.SnmpAsManagerV1TrapAlarmSeverity, 1, "5.0.9.0")]
        [RequiredPidProperty]
        public override Protocol.ArcPlusAlarmSeverity Severity
        {
            get
            {
                // The single stored byte is cast straight to the enum with no range check, so a
                // byte that matches no named severity still comes back as an enum value holding
                // that number.
                return (Protocol.ArcPlusAlarmSeverity)ArcData[PidParameter.SnmpAsManagerV1TrapAlarmSeverity, this].ToByte();

            }

            set
            {
                // The enum is narrowed to a byte before storing, matching the one-byte read in the
                // getter.
                ArcData[PidParameter.SnmpAsManagerV1TrapAlarmSeverity, this].SetData((byte)value);
            }
        }

        [PidProperty(PidParameter.SnmpAsManagerV1TrapDialOutList, 1, "5.0.9.0")]
        [RequiredPidProperty]
        public override byte DialOutList
        {
            get
            {
                return ArcData[PidParameter.SnmpAsManagerV1TrapDialOutList, this].ToByte();

            }

            set
            {
                ArcData[PidParameter.SnmpAsManagerV1TrapDialOutList, this].SetData(value);
            }
        }

        [PidProperty(PidParameter.SnmpAsManagerV1TrapEmailList, 1, "5.0.9.0")]
        [RequiredPidProperty]
        public override byte EmailList
        {
            get
            {
                return ArcData[PidParameter.SnmpAsManagerV1TrapEmailList, this].ToByte();

            }

            set
            {
                ArcData[PidParameter.SnmpAsManagerV1TrapEmailList, this].SetData(value);
            }
        }
        #endregion
    }
}
