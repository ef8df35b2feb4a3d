/*
 * Binds the five abstract properties of SnmpAsManagerOutputOidSetting to the SnmpAsManagerLowerOff
 * PID parameters of one ArcPlus unit. Nothing is cached here: every getter reads the stored value
 * through the ArcData indexer and every setter writes it back, passing the setting itself so that
 * its Index goes with the parameter. The base class's GetFullOidString, GetDataFormat and ToString
 * read these overrides to build the display text, so a change made through a setter shows up there
 * on the next call.
 */
#region Using Declarations
using ValreVex.RemoteControls.ObjectModel;
using System;
using ValreVex.RemoteControls.ArcPlus.Protocol.Packets;
#endregion

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// Output command sent when the lower action turns off. Each property maps to its own PID
    /// parameter.
    /// </summary>
    public class SnmpAsManagerLowerOffSettings : SnmpAsManagerOutputOidSetting
    {
        #region Public Properties

        /// <summary>
        /// The byte is a key into SnmpAsManager.Devices, from which the base takes the OID prefix.
        /// A value with no matching device makes GetFullOidString return an empty string.
        /// </summary>
        [PidProperty(PidParameter.SnmpAsManagerLowerOffDevice, 1, "5.0.7.0")]
        [RequiredPidProperty]
        public override byte DeviceAgent
        {
            get
            {
                return ArcData[PidParameter.SnmpAsManagerLowerOffDevice, this].ToByte();
            }
            set
            {
                ArcData[PidParameter.SnmpAsManagerLowerOffDevice, this].SetData(value);
            }
        }

        /// <summary>
        /// The OID tail field holds 16 bytes; OidLength says how many of them are used.
        /// </summary>
        [PidProperty(PidParameter.SnmpAsManagerLowerOffOid, 16, "5.0.7.0")]
        [RequiredPidProperty]
        public override byte[] Oid
        {
            get
            {
                // Returns the array that ArcData holds. The base copies only the first OidLength
                // bytes of it, after the device prefix.
                return ArcData[PidParameter.SnmpAsManagerLowerOffOid, this].Data;
            }
            set
            {
                ArcData[PidParameter.SnmpAsManagerLowerOffOid, this].SetData(value);
            }
        }

        /// <summary>
        /// The argument is 4 bytes wide, so it can carry an IP address or a 32-bit integer.
        /// </summary>
        [PidProperty(PidParameter.SnmpAsManagerLowerOffDataArgument, 4, "5.0.7.0")]
        [RequiredPidProperty]
        public override Int32 DataArgument
        {
            get
            {
                return ArcData[PidParameter.SnmpAsManagerLowerOffDataArgument, this].ToInteger();
            }
            set
            {
                ArcData[PidParameter.SnmpAsManagerLowerOffDataArgument, this].SetData(value);
            }
        }

        [PidProperty(PidParameter.SnmpAsManagerLowerOffDataType, 1, "5.0.7.0")]
        [RequiredPidProperty]
        public override SnmpCommandDataType DataType
        {
            get
            {
                // The unit stores one byte, which is cast to the enum on read. A byte that matches
                // none of the cases in GetDataFormat shows as an unknown data type.
                return (SnmpCommandDataType)ArcData[PidParameter.SnmpAsManagerLowerOffDataType, this].ToByte();
            }
            set
            {
                ArcData[PidParameter.SnmpAsManagerLowerOffDataType, this].SetData((byte)value);
            }
        }

        /// <summary>
        /// The base sizes the full OID as the prefix length plus this value. A length beyond the
        /// Oid array makes Array.Copy throw, and the caught exception leaves the OID text empty.
        /// </summary>
        [PidProperty(PidParameter.SnmpAsManagerLowerOffOidLength, 1, "5.0.7.0")]
        [RequiredPidProperty]
        public override byte OidLength
        {
            get
            {
                return ArcData[PidParameter.SnmpAsManagerLowerOffOidLength, this].ToByte();
            }
            set
            {
                ArcData[PidParameter.SnmpAsManagerLowerOffOidLength, this].SetData(value);
            }
        }

        #endregion

        public SnmpAsManagerLowerOffSettings(ArcPlusUnit myArcPlus, UInt16 index) : base(myArcPlus, index)
        {

        }
    }
}
