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

        [PidProperty((PidParameter)0x1F61, 1, "5.0.2.4")]
        [RequiredPidProperty]
        public override byte DeviceAgent
        {
            get
            {
                return ArcData[(PidParameter)0x1F61, this].ToByte();
            }
            set
            {
                ArcData[(PidParameter)0x1F61, this].SetData(value);
            }
        }

        /// <summary>
        /// The OID tail field holds 16 bytes; OidLength says how many of them are used.
        /// </summary>
        [PidProperty((PidParameter)0x1F62, 16, "5.0.2.4")]
        [RequiredPidProperty]
        public override byte[] Oid
        {
            get
            {
                return ArcData[(PidParameter)0x1F62, this].Data;
            }
            set
            {
                ArcData[(PidParameter)0x1F62, this].SetData(value);
            }
        }

        /// <summary>
        /// The argument is 4 bytes wide, so it can carry an IP address or a 32-bit integer.
        /// </summary>
        [PidProperty((PidParameter)0x1F65, 4, "5.0.2.4")]
        [RequiredPidProperty]
        public override Int32 DataArgument
        {
            get
            {
                return ArcData[(PidParameter)0x1F65, this].ToInteger();
            }
            set
            {
                ArcData[(PidParameter)0x1F65, this].SetData(value);
            }
        }

        [PidProperty((PidParameter)0x1F64, 1, "5.0.2.4")]
        [RequiredPidProperty]
        public override SnmpCommandDataType DataType
        {
            get
            {
                return (SnmpCommandDataType)ArcData[(PidParameter)0x1F64, this].ToByte();
            }
            set
            {
                ArcData[(PidParameter)0x1F64, this].SetData((byte)value);
            }
        }

        [PidProperty((PidParameter)0x1F63, 1, "5.0.2.4")]
        [RequiredPidProperty]
        public override byte OidLength
        {
            get
            {
                return ArcData[(PidParameter)0x1F63, this].ToByte();
            }
            set
            {
                ArcData[(PidParameter)0x1F63, this].SetData(value);
            }
        }

        #endregion

        public SnmpAsManagerRaiseOnSettings(ArcPlusUnit myArcPlus, UInt16 index) : base(myArcPlus, index)
        {

        }
    }
}
