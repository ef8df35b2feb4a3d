namespace ValreVex.RemoteControls.ArcPlus
{
    using ValreVex.RemoteControls.ArcPlus.Protocol;
    using ValreVex.RemoteControls.ObjectModel;

    /// <summary>
    /// A single LED, either in the LED panel or accessible remotely.
    /// </summary>
    public class Led :
        ArcPlusSettings
    {
        /// <summary>
        /// Number of LEDs on the front panel.
        /// </summary>
        public const int FrontPanelLeds = 16;

        /// <summary>
        /// LedIndex is used directly as the PID channel, so each LED reads and writes its own
        /// entries in the shared store.
        /// </summary>
        public override ushort PidChannelNumber => this.LedIndex;

        /// <summary>
        /// Gets or sets the index to this LED.
        /// </summary>
        /// <value>The index.</value>
        public ushort LedIndex
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the LED alias.  This is not used for the front panel LEDs.
        /// </summary>
        /// <value>The alias.</value>
        [PidProperty(PidParameter.EsisPropertyManagerLed, 2)]
        public ushort Alias
        {
            get { return this.ArcData[PidParameter.EsisPropertyManagerLed, this].ToUInt16(); }
            set { this.ArcData[PidParameter.EsisPropertyManagerLed, this].SetData(value); }
        }

        /// <summary>
        /// Gets or sets the PID that will control this LED.
        /// </summary>
        /// <value>The pid.</value>
        [PidProperty(PidParameter.EsisPropertyManagerPropertyPid, 4)]
        public Pid Pid
        {
            // The controlling PID is stored as one four-byte value and rebuilt from it on every
            // read.
            get { return new Pid(this.ArcData[PidParameter.EsisPropertyManagerPropertyPid, this].ToUInt32()); }
            set { this.ArcData[PidParameter.EsisPropertyManagerPropertyPid, this].SetData(value.Value); }
        }

        /// <summary>
        /// Gets or sets the color to use when the LED is active.
        /// </summary>
        /// <value>The color of the on.</value>
        [PidProperty(PidParameter.EsisPropertyManagerOnColor, 1)]
        public LedColor OnColor
        {
            // Colors are stored as one byte and cast to LedColor, so a byte outside the enum still
            // comes back as a value.
            get { return (LedColor)this.ArcData[PidParameter.EsisPropertyManagerOnColor, this].ToByte(); }
            set { this.ArcData[PidParameter.EsisPropertyManagerOnColor, this].SetData((byte)value); }
        }

        /// <summary>
        /// Gets or sets the color to use when the LED is not active.
        /// </summary>
        /// <value>The color of the off.</value>
        [PidProperty(PidParameter.EsisPropertyManagerOffColor, 1)]
        public LedColor OffColor
        {
            get { return (LedColor)this.ArcData[PidParameter.EsisPropertyManagerOffColor, this].ToByte(); }
            set { this.ArcData[PidParameter.EsisPropertyManagerOffColor, this].SetData((byte)value); }
        }

        public Led(ArcPlusUnit myArcPlus)
            : base(myArcPlus)
        {
        }
    }
}
