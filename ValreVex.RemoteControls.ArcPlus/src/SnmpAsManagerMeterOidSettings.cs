#region Using Declarations
using ValreVex.RemoteControls.ObjectModel;
using System;
#endregion

namespace ValreVex.RemoteControls.ArcPlus
{
    /// <summary>
    /// Meter input read through SNMP. Its argument is 2 bytes, unlike the 4-byte argument of the
    /// output commands.
    /// </summary>
    public class SnmpAsManagerMeterOidSettings : SnmpAsManagerInput
    {
        #region Constants
        /// <summary>
        /// Upper bound on the number of meter OID entries.
        /// </summary>
        public const int MaxSnmpOids = 0x100;
        #endregion

        #region Public Properties

        [PidProperty((PidParameter)0x1F41, 1, "5.0.2.4")]
        [RequiredPidProperty]
        public override byte DeviceAgent
        {
            get
            {
                return ArcData[(PidParameter)0x1F41, this].ToByte();
            }
            set
            {
                ArcData[(PidParameter)0x1F41, this].SetData(value);
            }
        }

        [PidProperty((PidParameter)0x1F43, 1, "5.0.2.4")]
        [RequiredPidProperty]
        public override byte OidLength
        {
            get
            {
                return ArcData[(PidParameter)0x1F43, this].ToByte();
            }
            set
            {
                ArcData[(PidParameter)0x1F43, this].SetData(value);
            }
        }

        /// <summary>
        /// The OID tail field holds 16 bytes; OidLength says how many of them are used.
        /// </summary>
        [PidProperty((PidParameter)0x1F42, 16, "5.0.2.4")]
        [RequiredPidProperty]
        public override byte[] Oid
        {
            get
            {
                return ArcData[(PidParameter)0x1F42, this].Data;
            }
            set
            {
                ArcData[(PidParameter)0x1F42, this].SetData(value);
            }
        }

        [PidProperty((PidParameter)0x1F44, 1, "5.0.2.4")]
        [RequiredPidProperty]
        public override SnmpDataTypes DataType
        {
            get
            {
                return (SnmpDataTypes)ArcData[(PidParameter)0x1F44, this].ToByte();
            }
            set
            {
                ArcData[(PidParameter)0x1F44, this].SetData((byte)value);
            }
        }

        /// <summary>
        /// The meaning depends on DataType: a scale index, a value to match, or an index into the
        /// string table.
        /// </summary>
        [PidProperty((PidParameter)0x1F45, 2, "5.0.2.4")]
        [RequiredPidProperty]
        public override Int16 DataArgument
        {
            get
            {
                return ArcData[(PidParameter)0x1F45, this].ToShort();
            }
            set
            {
                ArcData[(PidParameter)0x1F45, this].SetData(value);
            }
        }
        #endregion

        public SnmpAsManagerMeterOidSettings(ArcPlusUnit myArcPlus, UInt16 index) : base(myArcPlus, index)
        {

        }
    }
}
