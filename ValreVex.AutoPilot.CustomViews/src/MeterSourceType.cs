namespace ValreVex.AutoPilot.CustomViews
{
    /// <summary>
    /// Specifies the meter source type.
    /// </summary>
    public enum MeterSourceType
    {
        /// <summary>
        /// Specifies a meter belonging to a real channel.
        /// </summary>
        RealChannel,
        /// <summary>
        /// Specifies a meter belonging to a virtual channel.
        /// </summary>
        VirtualChannel
    }
}
