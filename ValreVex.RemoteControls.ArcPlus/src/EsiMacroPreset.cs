namespace ValreVex.RemoteControls.ArcPlus
{
    using ValreVex.RemoteControls.ObjectModel;

    /// <summary>
    /// This class acts as a representation of a single macro preset (601-698).
    /// It mostly exists to facilitate redis synchronization since macro presets
    /// are read-only.
    /// </summary>
    public class EsiMacroPreset :
        ArcPlusSettings
    {
        /// <summary>
        /// Preset N is stored at ListIndex N minus FirstPresetNumber, so 601 maps to index 0 and
        /// 698 to index 97.
        /// </summary>
        public const int FirstPresetNumber = 601;

        public const int MaxPresets = 98;

        /// <summary>
        /// The channel is the zero-based list position alone, so ListIndex must stay below
        /// MaxPresets.
        /// </summary>
        public override ushort PidChannelNumber => this.ListIndex;

        /// <summary>
        /// Gets or sets the preset value.
        /// </summary>
        /// <value>The preset value.</value>
        [PidProperty(PidParameter.EsiConfigMacroPreset, 2)]
        public byte Value
        {
            // Macro preset values are read as a single byte from the shared PID store.
            get { return this.ArcData[PidParameter.EsiConfigMacroPreset, this].ToByte(); }
            set { this.ArcData[PidParameter.EsiConfigMacroPreset, this].SetData(value); }
        }

        public byte ListIndex
        {
            get;
            set;
        }

        public EsiMacroPreset(ArcPlusUnit myArcPlus)
            : base(myArcPlus)
        {
        }
    }
}
