namespace ValreVex.RemoteControls.ArcPlus
{
    using ValreVex.RemoteControls.ObjectModel;

    /// <summary>
    /// This class acts as a representation of a single site preset (401-498).
    /// It mostly exists to facilitate redis synchronization since site presets
    /// are read-only.
    /// </summary>
    public class EsiSitePreset :
        ArcPlusSettings
    {
        /// <summary>
        /// Preset N is stored at ListIndex N minus FirstPresetNumber, so 401 maps to index 0 and
        /// 498 to index 97.
        /// </summary>
        public const int FirstPresetNumber = 401;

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
        [PidProperty(PidParameter.EsiConfigSitePreset, 2)]
        public ushort Value
        {
            // Unlike macro presets, site preset values take two bytes.
            get { return this.ArcData[PidParameter.EsiConfigSitePreset, this].ToUInt16(); }
            set { this.ArcData[PidParameter.EsiConfigSitePreset, this].SetData(value); }
        }

        public byte ListIndex
        {
            get;
            set;
        }

        public EsiSitePreset(ArcPlusUnit myArcPlus)
            : base(myArcPlus)
        {
        }
    }
}
