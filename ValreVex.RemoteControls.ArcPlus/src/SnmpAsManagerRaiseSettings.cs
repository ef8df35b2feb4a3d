using ValreVex.RemoteControls.ObjectModel;
namespace ValreVex.RemoteControls.ArcPlus
{
    using ValreVex.RemoteControls.ArcPlus.Protocol;

    /// <summary>
    /// The settings for the SNMP as manager raise output.
    /// </summary>
    public class SnmpAsManagerRaiseSettings : SnmpAsManagerOutputOidSetting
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
        [PidProperty(PidParameter.SnmpAsManagerRaiseDevice, 1, "5.0.2.4")]
        [RequiredPidProperty]
        public override byte DeviceAgent
        {
            // The stored value is read back through ToByte, matching the one-byte size declared
            // for this parameter.
            get { return this.ArcData[PidParameter.SnmpAsManagerRaiseDevice, this].ToByte(); }
            set { this.ArcData[PidParameter.SnmpAsManagerRaiseDevice, this].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the Object Identifier of the variable to send.
        /// </summary>
        /// <value>The Object Identifier of the variable to send.</value>
        [PidProperty(PidParameter.SnmpAsManagerRaiseOid, 16, "5.0.2.4")]
        [RequiredPidProperty]
        public override byte[] Oid
        {
            // Returns the raw stored data; OidLength, not the array length,
            // says how many of the up to 16 declared bytes are in use.
            get { return this.ArcData[PidParameter.SnmpAsManagerRaiseOid, this].Data; }
            set { this.ArcData[PidParameter.SnmpAsManagerRaiseOid, this].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the integer variable.
        /// </summary>
        /// <value>The integer variable.</value>
        [RequiredPidProperty]
        [PidProperty(PidParameter.SnmpAsManagerRaiseDataArgument, 4, "5.0.2.4")]
        public override int DataArgument
        {
            // The integer sent to the agent; its four-byte size matches the width of an Int32.
            get { return this.ArcData[PidParameter.SnmpAsManagerRaiseDataArgument, this].ToInteger(); }
            set { this.ArcData[PidParameter.SnmpAsManagerRaiseDataArgument, this].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the type of the data.
        /// </summary>
        /// <value>The type of the data.</value>
        [RequiredPidProperty]
        [PidProperty(PidParameter.SnmpAsManagerRaiseDataType, 1, "5.0.2.4")]
        public override SnmpCommandDataType DataType
        {
            // The type is kept as one byte, so any byte value casts to SnmpCommandDataType even if
            // it names no defined member.
            get { return (SnmpCommandDataType)this.ArcData[PidParameter.SnmpAsManagerRaiseDataType, this].ToByte(); }
            set { this.ArcData[PidParameter.SnmpAsManagerRaiseDataType, this].SetData((byte)value); }
        }

        /// <summary>
        /// Gets or sets the Object Identifier length of the variable to send.
        /// </summary>
        /// <value>The Object Identifier length of the variable to send.</value>
        [RequiredPidProperty]
        [PidProperty(PidParameter.SnmpAsManagerRaiseOidLength, 1, "5.0.2.4")]
        public override byte OidLength
        {
            // Kept separately from Oid so the unit knows how many bytes of the fixed 16-byte field
            // to send.
            get { return this.ArcData[PidParameter.SnmpAsManagerRaiseOidLength, this].ToByte(); }
            set { this.ArcData[PidParameter.SnmpAsManagerRaiseOidLength, this].SetData(value); }
        }

        #endregion // Properties

        /// <summary>
        /// The raise parameters are all in the 0x1F61 to 0x1F65 range; the index is passed to the
        /// base class unchanged.
        /// </summary>
        public SnmpAsManagerRaiseSettings(ArcPlusUnit myArcPlus, ushort index)
            : base(myArcPlus, index)
        {
        }
    }
}
