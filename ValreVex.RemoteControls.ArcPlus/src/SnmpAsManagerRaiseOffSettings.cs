/*
 * Implements the SnmpAsManagerOutputOidSetting contract with the SnmpAsManagerRaiseOff PID
 * parameters, giving typed access to one output command's stored fields. The properties keep no
 * state of their own: reads go to ArcData at the time of the call, and writes go straight back to
 * it, indexed by this setting. GetFullOidString and GetDataFormat in the base class combine these
 * values with the unit's device and string tables to produce the text ToString returns.
 */
#region Using Declarations
using ValreVex.RemoteControls.ObjectModel;
using System;
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;
#endregion

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// Output command sent when the raise action turns off. Each property maps to its own PID
    /// parameter.
    /// </summary>
    public class SnmpAsManagerRaiseOffSettings : SnmpAsManagerOutputOidSetting
    {
        #region Public Properties

        /// <summary>
        /// The base uses this byte to find the device in SnmpAsManager.Devices. The device name and
        /// OID prefix come from that entry.
        /// </summary>
        [PidProperty(PidParameter.SnmpAsManagerRaiseOffDevice, 1, "5.0.7.0")]
        [RequiredPidProperty]
        public override byte DeviceAgent
        {
            get
            {
                return ArcData[PidParameter.SnmpAsManagerRaiseOffDevice, this].ToByte();
            }
            set
            {
                ArcData[PidParameter.SnmpAsManagerRaiseOffDevice, this].SetData(value);
            }
        }

        /// <summary>
        /// The OID tail field holds 16 bytes; OidLength says how many of them are used.
        /// </summary>
        [PidProperty(PidParameter.SnmpAsManagerRaiseOffOid, 16, "5.0.7.0")]
        [RequiredPidProperty]
        public override byte[] Oid
        {
            get
            {
                return ArcData[PidParameter.SnmpAsManagerRaiseOffOid, this].Data;
            }
            set
            {
                ArcData[PidParameter.SnmpAsManagerRaiseOffOid, this].SetData(value);
            }
        }

        /// <summary>
        /// The argument is 4 bytes wide, so it can carry an IP address or a 32-bit integer.
        /// </summary>
        [PidProperty(PidParameter.SnmpAsManagerRaiseOffDataArgument, 4, "5.0.7.0")]
        [RequiredPidProperty]
        public override Int32 DataArgument
        {
            get
            {
                // The integer is read from the 4-byte field. With the String data type, the base
                // uses it as an index into SnmpAsManager.Strings, and a lookup that throws makes
                // the format text empty.
                return ArcData[PidParameter.SnmpAsManagerRaiseOffDataArgument, this].ToInteger();
            }
            set
            {
                ArcData[PidParameter.SnmpAsManagerRaiseOffDataArgument, this].SetData(value);
            }
        }

        [PidProperty(PidParameter.SnmpAsManagerRaiseOffDataType, 1, "5.0.7.0")]
        [RequiredPidProperty]
        public override SnmpCommandDataType DataType
        {
            get
            {
                // The stored byte becomes the enum value that drives the switch in GetDataFormat.
                return (SnmpCommandDataType)ArcData[PidParameter.SnmpAsManagerRaiseOffDataType, this].ToByte();
            }
            set
            {
                ArcData[PidParameter.SnmpAsManagerRaiseOffDataType, this].SetData((byte)value);
            }
        }

        [PidProperty(PidParameter.SnmpAsManagerRaiseOffOidLength, 1, "5.0.7.0")]
        [RequiredPidProperty]
        public override byte OidLength
        {
            get
            {
                // This tells how many bytes of the Oid array belong to the command. If it is
                // larger than the array, the copy fails and the full OID string is returned empty.
                return ArcData[PidParameter.SnmpAsManagerRaiseOffOidLength, this].ToByte();
            }
            set
            {
                ArcData[PidParameter.SnmpAsManagerRaiseOffOidLength, this].SetData(value);
            }
        }

        #endregion

        /// <summary>
        /// This passes the unit and index to the base constructor, which stores the index as
        /// PidChannelNumber.
        /// </summary>
        public SnmpAsManagerRaiseOffSettings(ArcPlusUnit myArcPlus, UInt16 index) : base(myArcPlus, index)
        {

        }
    }
}
