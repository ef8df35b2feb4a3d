/*
 * Connects each override of SnmpAsManagerOutputOidSetting to the matching SnmpAsManagerLower PID
 * parameter, so this setting is a typed view over values held in ArcData. Each get reads the
 * current stored value and each set replaces it, with the setting passed along so its channel
 * index is known. The base class reads DeviceAgent, Oid and OidLength to assemble the full OID
 * string, and DataType with DataArgument to format the value text.
 */
#region Using Declarations
using ValreVex.RemoteControls.ObjectModel;
using System;
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;
#endregion

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// Output command sent when the lower action turns on. Each property maps to its own PID
    /// parameter.
    /// </summary>
    public class SnmpAsManagerLowerOnSettings : SnmpAsManagerOutputOidSetting
    {
        #region Public Properties

        /// <summary>
        /// This selects the device whose OID prefix starts the full OID. If no device entry exists
        /// for this value, the exception is caught in GetFullOidString, and ToString then shows
        /// nothing.
        /// </summary>
        [PidProperty(PidParameter.SnmpAsManagerLowerDevice, 1, "5.0.2.4")]
        [RequiredPidProperty]
        public override byte DeviceAgent
        {
            get
            {
                return ArcData[PidParameter.SnmpAsManagerLowerDevice, this].ToByte();
            }
            set
            {
                ArcData[PidParameter.SnmpAsManagerLowerDevice, this].SetData(value);
            }
        }

        /// <summary>
        /// The OID tail field holds 16 bytes; OidLength says how many of them are used.
        /// </summary>
        [PidProperty(PidParameter.SnmpAsManagerLowerOid, 16, "5.0.2.4")]
        [RequiredPidProperty]
        public override byte[] Oid
        {
            get
            {
                // Only the first OidLength bytes of this array are appended to the device prefix.
                // Any bytes after that in the 16-byte field are ignored.
                return ArcData[PidParameter.SnmpAsManagerLowerOid, this].Data;
            }
            set
            {
                ArcData[PidParameter.SnmpAsManagerLowerOid, this].SetData(value);
            }
        }

        /// <summary>
        /// The argument is 4 bytes wide, so it can carry an IP address or a 32-bit integer.
        /// </summary>
        [PidProperty(PidParameter.SnmpAsManagerLowerDataArgument, 4, "5.0.2.4")]
        [RequiredPidProperty]
        public override Int32 DataArgument
        {
            get
            {
                return ArcData[PidParameter.SnmpAsManagerLowerDataArgument, this].ToInteger();
            }
            set
            {
                ArcData[PidParameter.SnmpAsManagerLowerDataArgument, this].SetData(value);
            }
        }
        
        [PidProperty(PidParameter.SnmpAsManagerLowerDataType, 1, "5.0.2.4")]
        [RequiredPidProperty]
        public override SnmpCommandDataType DataType
        {
            get
            {
                // This is read back as one byte and cast to the enum. The setter narrows the enum
                // to a byte in the same way before storing it.
                return (SnmpCommandDataType)ArcData[PidParameter.SnmpAsManagerLowerDataType, this].ToByte();
            }
            set
            {
                ArcData[PidParameter.SnmpAsManagerLowerDataType, this].SetData((byte)value);
            }
        }

        [PidProperty(PidParameter.SnmpAsManagerLowerOidLength, 1, "5.0.2.4")]
        [RequiredPidProperty]
        public override byte OidLength
        {
            // For example, a prefix of 6 bytes with OidLength 4 gives a 10-byte full OID. A length
            // of 17 overruns the 16-byte tail, and the OID text becomes empty.
            get
            {
                return ArcData[PidParameter.SnmpAsManagerLowerOidLength, this].ToByte();
            }
            set
            {
                ArcData[PidParameter.SnmpAsManagerLowerOidLength, this].SetData(value);
            }
        }

        #endregion

        /// <summary>
        /// This only hands the unit and the channel index to the base, which keeps the index and
        /// reports it as PidChannelNumber.
        /// </summary>
        public SnmpAsManagerLowerOnSettings(ArcPlusUnit myArcPlus, UInt16 index) : base(myArcPlus, index)
        {

        }
    }
}
