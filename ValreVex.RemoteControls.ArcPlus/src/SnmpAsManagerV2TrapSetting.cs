/*
 * Models one SNMP version 2 trap definition of an ArcPlus master, with each property stored as a
 * single PID parameter in ArcData and looked up with this instance together with its Index. The
 * constructor stores the index and PidChannelNumber returns it, after which the getters and
 * setters convert between stored PID values and .NET types. In place of the V1 generic and
 * specific codes, it carries the trap OID as a raw byte array plus a separate OID length byte.
 * These sit alongside the device, alarm message, severity, dial-out list and email list declared
 * by the base class.
 */
using ValreVex.RemoteControls.ObjectModel;
using System;

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// Represents the SNMP AsManager Traps that an ArcPlus master unit shares with its subunits.
    /// </summary>
    public class SnmpAsManagerV2TrapSetting : SnmpAsManagerTrapSettingBase
    {
        /// <summary>
        /// The max number of traps for a +SNMP AsManager
        /// </summary>
        public const int MaxV2Traps = 32;

        /// <summary>
        /// Index is assigned only after the base constructor has returned, so any code inside the
        /// base constructor that reads PidChannelNumber sees 0 rather than the given index.
        /// </summary>
        public SnmpAsManagerV2TrapSetting(ArcPlusUnit myArcPlus, ushort index) : base(myArcPlus) {
            Index = index;
        }

        #region NonVolatilePidValues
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
        [PidProperty(PidParameter.SnmpAsManagerV2TrapDevice, 1, "5.0.9.0")]
        [RequiredPidProperty]
        public override byte Device
        {
            get
            {
                return ArcData[PidParameter.SnmpAsManagerV2TrapDevice, this].ToByte();
            }

            set
            {
                ArcData[PidParameter.SnmpAsManagerV2TrapDevice, this].SetData(value);
            }
        }

        /// <summary>
        /// The following fields constitute a SNMP V2 Trap Definition
        /// </summary>
        [PidProperty(PidParameter.SnmpAsManagerV2TrapOidLength, 1, "5.0.9.0")]
        [RequiredPidProperty]
        public byte OidLength
        {
            get
            {
                return ArcData[PidParameter.SnmpAsManagerV2TrapOidLength, this].ToByte();

            }

            set
            {
                ArcData[PidParameter.SnmpAsManagerV2TrapOidLength, this].SetData(value);
            }
        }

        [PidProperty(PidParameter.SnmpAsManagerV2TrapOid, 32, "5.0.9.0")]
        [RequiredPidProperty]
        public byte[] Oid
        {
            get
            {
                // Returns the PID value's Data buffer as it is, without decoding it into a dotted
                // OID.
                return ArcData[PidParameter.SnmpAsManagerV2TrapOid, this].Data;

            }

            // OidLength and Oid live in separate PIDs and neither setter touches the other, so a
            // caller that changes Oid must set OidLength itself.
            set
            {
                ArcData[PidParameter.SnmpAsManagerV2TrapOid, this].SetData(value);
            }
        }

        [PidProperty(PidParameter.SnmpAsManagerV2TrapAlarmMessage, 22, "5.0.9.0")]
        [RequiredPidProperty]
        public override string AlarmMessage
        {
            get
            {
                return ArcData[PidParameter.SnmpAsManagerV2TrapAlarmMessage, this].ToString();

            }

            set
            {
                ArcData[PidParameter.SnmpAsManagerV2TrapAlarmMessage, this].SetData(value);
            }
        }

        [PidProperty(PidParameter.SnmpAsManagerV2TrapAlarmSeverity, 1, "5.0.9.0")]
        [RequiredPidProperty]
        public override Protocol.ArcPlusAlarmSeverity Severity
        {
            get
            {
                // The stored byte is cast straight to the enum with no range check, so an unnamed
                // byte value comes back as an enum holding that number.
                return (Protocol.ArcPlusAlarmSeverity)ArcData[PidParameter.SnmpAsManagerV2TrapAlarmSeverity, this].ToByte();

            }

            set
            {
                ArcData[PidParameter.SnmpAsManagerV2TrapAlarmSeverity, this].SetData((byte)value);
            }
        }

        [PidProperty(PidParameter.SnmpAsManagerV2TrapDialOutList, 1, "5.0.9.0")]
        [RequiredPidProperty]
        public override byte DialOutList
        {
            get
            {
                return ArcData[PidParameter.SnmpAsManagerV2TrapDialOutList, this].ToByte();

            }

            set
            {
                ArcData[PidParameter.SnmpAsManagerV2TrapDialOutList, this].SetData(value);
            }
        }

        [PidProperty(PidParameter.SnmpAsManagerV2TrapEmailList, 1, "5.0.9.0")]
        [RequiredPidProperty]
        public override byte EmailList
        {
            get
            {
                return ArcData[PidParameter.SnmpAsManagerV2TrapEmailList, this].ToByte();

            }

            set
            {
                ArcData[PidParameter.SnmpAsManagerV2TrapEmailList, this].SetData(value);
            }
        }
        #endregion
    }
}
