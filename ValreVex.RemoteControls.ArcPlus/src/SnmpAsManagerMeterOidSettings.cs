/*
 * Meter-input form of SnmpAsManagerInput. Each abstract property reads or writes one PID parameter
 * in ArcData, keyed by the parameter and by this object, whose PidChannelNumber is its index. The
 * values are stored as a byte for the device, length and type, as a byte array for the OID, and as
 * a short for the argument. All five are marked as required PID properties.
 */
#region Using Declarations
using ValreVex.RemoteControls.ObjectModel;
using System;
#endregion

namespace ValreVex.RemoteControls.ArcPlus
{
    public class SnmpAsManagerMeterOidSettings : SnmpAsManagerInput
    {
        #region Constants
        public const int MaxSnmpOids = 0x100;
        #endregion

        #region Public Properties

        [PidProperty(PidParameter.SnmpAsManagerMeterDevice, 1, "5.0.2.4")]
        [RequiredPidProperty]
        public override byte DeviceAgent
        {
            get
            {
                // The device byte selects an entry in MyArcPlus.SnmpAsManager.Devices when the
                // full OID string is built.
                return ArcData[PidParameter.SnmpAsManagerMeterDevice, this].ToByte();
            }
            set
            {
                ArcData[PidParameter.SnmpAsManagerMeterDevice, this].SetData(value);
            }
        }

        [PidProperty(PidParameter.SnmpAsManagerMeterOidLength, 1, "5.0.2.4")]
        [RequiredPidProperty]
        public override byte OidLength
        {
            get
            {
                return ArcData[PidParameter.SnmpAsManagerMeterOidLength, this].ToByte();
            }
            set
            {
                ArcData[PidParameter.SnmpAsManagerMeterOidLength, this].SetData(value);
            }
        }

        [PidProperty(PidParameter.SnmpAsManagerMeterOid, 16, "5.0.2.4")]
        [RequiredPidProperty]
        public override byte[] Oid
        {
            get
            {
                // Only the first OidLength bytes of this data are used when the full OID is built.
                return ArcData[PidParameter.SnmpAsManagerMeterOid, this].Data;
            }
            set
            {
                ArcData[PidParameter.SnmpAsManagerMeterOid, this].SetData(value);
            }
        }

        [PidProperty(PidParameter.SnmpAsManagerMeterDataType, 1, "5.0.2.4")]
        [RequiredPidProperty]
        public override SnmpDataTypes DataType
        {
            get
            {
                // The stored byte is cast straight to the enum. A byte outside 0–3 therefore gives
                // an undefined value, which GetDataConversion reports as "Unknown Type: " followed
                // by the number.
                return (SnmpDataTypes)ArcData[PidParameter.SnmpAsManagerMeterDataType, this].ToByte();
            }
            set
            {
                ArcData[PidParameter.SnmpAsManagerMeterDataType, this].SetData((byte)value);
            }
        }

        [PidProperty(PidParameter.SnmpAsManagerMeterDataArgument, 2, "5.0.2.4")]
        [RequiredPidProperty]
        public override Int16 DataArgument
        {
            get
            {
                // ToShort yields a signed value. A negative scale index therefore reaches
                // ConvertScalarToString, which rejects it with empty text.
                return ArcData[PidParameter.SnmpAsManagerMeterDataArgument, this].ToShort();
            }
            set
            {
                ArcData[PidParameter.SnmpAsManagerMeterDataArgument, this].SetData(value);
            }
        }
        #endregion

        /// <summary>
        /// The index is passed to the base class, where it becomes the PID channel that every
        /// property above is addressed by.
        /// </summary>
        public SnmpAsManagerMeterOidSettings(ArcPlusUnit myArcPlus, UInt16 index) : base(myArcPlus, index)
        {

        }
    }
}
