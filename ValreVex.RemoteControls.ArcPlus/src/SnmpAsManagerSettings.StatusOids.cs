/*
 * Binds one status-forward OID slot to its device parameters. Each override reads or writes that
 * slot's value in the owning unit's ArcData, keyed by a SnmpAsManagerStatusForward parameter and
 * by this object, so setting a property changes the shared store rather than a field.
 */
namespace ValreVex.RemoteControls.ArcPlus
{
    using ValreVex.RemoteControls.ObjectModel;

    public class SnmpAsManagerStatusSettings : SnmpAsManagerInput
    {
        /// <summary>
        /// 256 slots. SnmpAsManagerSettings builds its StatusOids table with MaxOids, which has the
        /// same value.
        /// </summary>
        public const int MaxSnmpOids = 0x100;

        /// <summary>
        /// index is the slot number, and SnmpAsManagerSettings also uses it as the slot's position
        /// in StatusOids.
        /// </summary>
        public SnmpAsManagerStatusSettings(ArcPlusUnit myArcPlus, ushort index) : base(myArcPlus, index)
        {
        }

        [PidProperty(PidParameter.SnmpAsManagerStatusForwardAgent, 1, "5.0.2.4"), RequiredPidProperty]
        public override byte DeviceAgent
        {
            get
            {
                return base.ArcData[PidParameter.SnmpAsManagerStatusForwardAgent, this].ToByte();
            }
            set
            {
                base.ArcData[PidParameter.SnmpAsManagerStatusForwardAgent, this].SetData(value);
            }
        }

        /// <summary>
        /// Counts how many bytes of Oid are in use. SnmpAsManagerSettings writes it together with
        /// Oid, with the length first.
        /// </summary>
        [RequiredPidProperty, PidProperty(PidParameter.SnmpAsManagerStatusForwardOidLength, 1, "5.0.2.4")]
        public override byte OidLength
        {
            get
            {
                return base.ArcData[PidParameter.SnmpAsManagerStatusForwardOidLength, this].ToByte();
            }
            set
            {
                base.ArcData[PidParameter.SnmpAsManagerStatusForwardOidLength, this].SetData(value);
            }
        }

        /// <summary>
        /// Holds either the whole OID or only the suffix after the device prefix, depending on how
        /// NormalizeOid or CreateDuplicateDevice last stored it.
        /// </summary>
        [RequiredPidProperty, PidProperty(PidParameter.SnmpAsManagerStatusForwardOid, 0x10, "5.0.2.4")]
        public override byte[] Oid
        {
            get
            {
                return base.ArcData[PidParameter.SnmpAsManagerStatusForwardOid, this].Data;
            }
            set
            {
                base.ArcData[PidParameter.SnmpAsManagerStatusForwardOid, this].SetData(value);
            }
        }

        [PidProperty(PidParameter.SnmpAsManagerStatusForwardDataType, 1, "5.0.2.4"), RequiredPidProperty]
        public override SnmpAsManagerInput.SnmpDataTypes DataType
        {
            get
            {
                // Stored as one byte and cast back unchecked, so a byte outside the enum comes
                // through as an unnamed value.
                return (SnmpAsManagerInput.SnmpDataTypes) base.ArcData[PidParameter.SnmpAsManagerStatusForwardDataType, this].ToByte();
            }
            set
            {
                base.ArcData[PidParameter.SnmpAsManagerStatusForwardDataType, this].SetData((byte) value);
            }
        }

        /// <summary>
        /// When DataType is MatchByString, AddStringToTable treats this value as an index into the
        /// string table that is in use.
        /// </summary>
        [PidProperty(PidParameter.SnmpAsManagerStatusForwardDataArg, 2, "5.0.2.4"), RequiredPidProperty]
        public override short DataArgument
        {
            get
            {
                return base.ArcData[PidParameter.SnmpAsManagerStatusForwardDataArg, this].ToShort();
            }
            set
            {
                base.ArcData[PidParameter.SnmpAsManagerStatusForwardDataArg, this].SetData(value);
            }
        }
    }
}
