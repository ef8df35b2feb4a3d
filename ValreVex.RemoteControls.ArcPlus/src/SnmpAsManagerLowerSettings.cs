using ValreVex.RemoteControls.ObjectModel;
namespace ValreVex.RemoteControls.ArcPlus
{
    using ValreVex.RemoteControls.ArcPlus.Protocol;

    /// <summary>
    /// The settings for the SNMP as manager lower output.
    /// </summary>
    public class SnmpAsManagerLowerSettings : SnmpAsManagerOutputOidSetting
    {
        /// <summary>
        /// Upper bound on the number of SNMP object identifiers; it is not used by the properties
        /// of this class.
        /// </summary>
        public const int MaxSnmpOids = 512;

        #region Properties

        /// <summary>
        /// Gets or sets the Device Agent address.
        /// </summary>
        /// <value>The Device Agent address.</value>
        [RequiredPidProperty]
        [PidProperty(PidParameter.SnmpAsManagerLowerDevice, 1, "5.0.2.4")]
        public override byte DeviceAgent
        {
            // Same layout as the raise settings, but reads parameter 0x1F71 so raise and lower
            // target their agents independently.
            get { return this.ArcData[PidParameter.SnmpAsManagerLowerDevice, this].ToByte(); }
            set { this.ArcData[PidParameter.SnmpAsManagerLowerDevice, this].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the Object Identifier of the variable to send.
        /// </summary>
        /// <value>The Object Identifier of the variable to send.</value>
        [RequiredPidProperty]
        [PidProperty(PidParameter.SnmpAsManagerLowerOid, 16, "5.0.2.4")]
        public override byte[] Oid
        {
            // Up to 16 bytes are declared; only the first OidLength bytes count as the identifier.
            get { return this.ArcData[PidParameter.SnmpAsManagerLowerOid, this].Data; }
            set { this.ArcData[PidParameter.SnmpAsManagerLowerOid, this].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the integer variable.
        /// </summary>
        /// <value>The integer variable.</value>
        [PidProperty(PidParameter.SnmpAsManagerLowerDataArgument, 4, "5.0.2.4")]
        [RequiredPidProperty]
        public override int DataArgument
        {
            // Stored in four bytes and read back through ToInteger.
            get { return this.ArcData[PidParameter.SnmpAsManagerLowerDataArgument, this].ToInteger(); }
            set { this.ArcData[PidParameter.SnmpAsManagerLowerDataArgument, this].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the type of the data.
        /// </summary>
        /// <value>The type of the data.</value>
        [RequiredPidProperty]
        [PidProperty(PidParameter.SnmpAsManagerLowerDataType, 1, "5.0.2.4")]
        public override SnmpCommandDataType DataType
        {
            // Written as a byte through an explicit cast, so the enum must keep values that fit in
            // one byte.
            get { return (SnmpCommandDataType)this.ArcData[PidParameter.SnmpAsManagerLowerDataType, this].ToByte(); }
            set { this.ArcData[PidParameter.SnmpAsManagerLowerDataType, this].SetData((byte)value); }
        }

        /// <summary>
        /// Gets or sets the Object Identifier length of the variable to send.
        /// </summary>
        /// <value>The Object Identifier length of the variable to send.</value>
        [RequiredPidProperty]
        [PidProperty(PidParameter.SnmpAsManagerLowerOidLength, 1, "5.0.2.4")]
        public override byte OidLength
        {
            // Must agree with the bytes actually held in Oid, since the two are stored as separate
            // parameters.
            get { return this.ArcData[PidParameter.SnmpAsManagerLowerOidLength, this].ToByte(); }
            set { this.ArcData[PidParameter.SnmpAsManagerLowerOidLength, this].SetData(value); }
        }

        #endregion // Properties

        /// <summary>
        /// The lower parameters are all in the 0x1F71 to 0x1F75 range; the index is passed to the
        /// base class unchanged.
        /// </summary>
        public SnmpAsManagerLowerSettings(ArcPlusUnit myArcPlus, ushort index)
            : base(myArcPlus, index)
        {
        }
    }
}
