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

        [PidProperty((PidParameter)0x1F76, 1, "5.0.7.0")]
        [RequiredPidProperty]
        public override byte DeviceAgent
        {
            get
            {
                return ArcData[(PidParameter)0x1F76, this].ToByte();
            }
            set
            {
                ArcData[(PidParameter)0x1F76, this].SetData(value);
            }
        }

        /// <summary>
        /// The OID tail field holds 16 bytes; OidLength says how many of them are used.
        /// </summary>
        [PidProperty((PidParameter)0x1F77, 16, "5.0.7.0")]
        [RequiredPidProperty]
        public override byte[] Oid
        {
            get
            {
                return ArcData[(PidParameter)0x1F77, this].Data;
            }
            set
            {
                ArcData[(PidParameter)0x1F77, this].SetData(value);
            }
        }

        /// <summary>
        /// The argument is 4 bytes wide, so it can carry an IP address or a 32-bit integer.
        /// </summary>
        [PidProperty((PidParameter)0x1F7A, 4, "5.0.7.0")]
        [RequiredPidProperty]
        public override Int32 DataArgument
        {
            get
            {
                return ArcData[(PidParameter)0x1F7A, this].ToInteger();
            }
            set
            {
                ArcData[(PidParameter)0x1F7A, this].SetData(value);
            }
        }

        [PidProperty((PidParameter)0x1F79, 1, "5.0.7.0")]
        [RequiredPidProperty]
        public override SnmpCommandDataType DataType
        {
            get
            {
                return (SnmpCommandDataType)ArcData[(PidParameter)0x1F79, this].ToByte();
            }
            set
            {
                ArcData[(PidParameter)0x1F79, this].SetData((byte)value);
            }
        }

        [PidProperty((PidParameter)0x1F78, 1, "5.0.7.0")]
        [RequiredPidProperty]
        public override byte OidLength
        {
            get
            {
                return ArcData[(PidParameter)0x1F78, this].ToByte();
            }
            set
            {
                ArcData[(PidParameter)0x1F78, this].SetData(value);
            }
        }

        #endregion

        public SnmpAsManagerLowerOffSettings(ArcPlusUnit myArcPlus, UInt16 index) : base(myArcPlus, index)
        {

        }
    }
}
