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

        [PidProperty((PidParameter)0x1F71, 1, "5.0.2.4")]
        [RequiredPidProperty]
        public override byte DeviceAgent
        {
            get
            {
                return ArcData[(PidParameter)0x1F71, this].ToByte();
            }
            set
            {
                ArcData[(PidParameter)0x1F71, this].SetData(value);
            }
        }

        /// <summary>
        /// The OID tail field holds 16 bytes; OidLength says how many of them are used.
        /// </summary>
        [PidProperty((PidParameter)0x1F72, 16, "5.0.2.4")]
        [RequiredPidProperty]
        public override byte[] Oid
        {
            get
            {
                return ArcData[(PidParameter)0x1F72, this].Data;
            }
            set
            {
                ArcData[(PidParameter)0x1F72, this].SetData(value);
            }
        }

        /// <summary>
        /// The argument is 4 bytes wide, so it can carry an IP address or a 32-bit integer.
        /// </summary>
        [PidProperty((PidParameter)0x1F75, 4, "5.0.2.4")]
        [RequiredPidProperty]
        public override Int32 DataArgument
        {
            get
            {
                return ArcData[(PidParameter)0x1F75, this].ToInteger();
            }
            set
            {
                ArcData[(PidParameter)0x1F75, this].SetData(value);
            }
        }
        
        [PidProperty((PidParameter)0x1F74, 1, "5.0.2.4")]
        [RequiredPidProperty]
        public override SnmpCommandDataType DataType
        {
            get
            {
                return (SnmpCommandDataType)ArcData[(PidParameter)0x1F74, this].ToByte();
            }
            set
            {
                ArcData[(PidParameter)0x1F74, this].SetData((byte)value);
            }
        }

        [PidProperty((PidParameter)0x1F73, 1, "5.0.2.4")]
        [RequiredPidProperty]
        public override byte OidLength
        {
            get
            {
                return ArcData[(PidParameter)0x1F73, this].ToByte();
            }
            set
            {
                ArcData[(PidParameter)0x1F73, this].SetData(value);
            }
        }

        #endregion

        public SnmpAsManagerLowerOnSettings(ArcPlusUnit myArcPlus, UInt16 index) : base(myArcPlus, index)
        {

        }
    }
}
