/*
 * Maps the SnmpAsManagerRaise PID parameters onto the abstract members of
 * SnmpAsManagerOutputOidSetting, one parameter per property. Every access goes through ArcData
 * with this setting as the second key, so two instances with different indexes read and write
 * separate stored values. The base class turns these values into a readable OID and data
 * description, returning blank text when the device or lengths do not fit.
 */
#region Using Declarations
using ValreVex.RemoteControls.ObjectModel;
using System;
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;
#endregion

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// Output command sent when the raise action turns on. Each property maps to its own PID
    /// parameter.
    /// </summary>
    public class SnmpAsManagerRaiseOnSettings : SnmpAsManagerOutputOidSetting
    {
        #region Public Properties

        /// <summary>
        /// The base looks this value up in SnmpAsManager.Devices twice, once for the prefix and
        /// once for the name. An unknown device therefore yields an empty ToString result.
        /// </summary>
        [PidProperty(PidParameter.SnmpAsManagerRaiseDevice, 1, "5.0.2.4")]
        [RequiredPidProperty]
        public override byte DeviceAgent
        {
            get
            {
                return ArcData[PidParameter.SnmpAsManagerRaiseDevice, this].ToByte();
            }
            set
            {
                ArcData[PidParameter.SnmpAsManagerRaiseDevice, this].SetData(value);
            }
        }

        /// <summary>
        /// The OID tail field holds 16 bytes; OidLength says how many of them are used.
        /// </summary>
        [PidProperty(PidParameter.SnmpAsManagerRaiseOid, 16, "5.0.2.4")]
        [RequiredPidProperty]
        public override byte[] Oid
        {
            get
            {
                // The full OID is the device prefix followed by these bytes, cut to OidLength.
                return ArcData[PidParameter.SnmpAsManagerRaiseOid, this].Data;
            }
            set
            {
                ArcData[PidParameter.SnmpAsManagerRaiseOid, this].SetData(value);
            }
        }

        /// <summary>
        /// The argument is 4 bytes wide, so it can carry an IP address or a 32-bit integer.
        /// </summary>
        [PidProperty(PidParameter.SnmpAsManagerRaiseDataArgument, 4, "5.0.2.4")]
        [RequiredPidProperty]
        public override Int32 DataArgument
        {
            get
            {
                return ArcData[PidParameter.SnmpAsManagerRaiseDataArgument, this].ToInteger();
            }
            set
            {
                ArcData[PidParameter.SnmpAsManagerRaiseDataArgument, this].SetData(value);
            }
        }

        /// <summary>
        /// This is a single stored byte, cast to and from the enum. Its value decides how
        /// GetDataFormat reads DataArgument.
        /// </summary>
        [PidProperty(PidParameter.SnmpAsManagerRaiseDataType, 1, "5.0.2.4")]
        [RequiredPidProperty]
        public override SnmpCommandDataType DataType
        {
            get
            {
                return (SnmpCommandDataType)ArcData[PidParameter.SnmpAsManagerRaiseDataType, this].ToByte();
            }
            set
            {
                ArcData[PidParameter.SnmpAsManagerRaiseDataType, this].SetData((byte)value);
            }
        }

        /// <summary>
        /// The prefix length plus this value sets the size of the assembled OID. Zero leaves only
        /// the device prefix to be formatted.
        /// </summary>
        [PidProperty(PidParameter.SnmpAsManagerRaiseOidLength, 1, "5.0.2.4")]
        [RequiredPidProperty]
        public override byte OidLength
        {
            get
            {
                return ArcData[PidParameter.SnmpAsManagerRaiseOidLength, this].ToByte();
            }
            set
            {
                ArcData[PidParameter.SnmpAsManagerRaiseOidLength, this].SetData(value);
            }
        }

        #endregion

        /// <summary>
        /// The unit and index go straight to the base, which stores the index as PidChannelNumber.
        /// </summary>
        public SnmpAsManagerRaiseOnSettings(ArcPlusUnit myArcPlus, UInt16 index) : base(myArcPlus, index)
        {

        }
    }
}
