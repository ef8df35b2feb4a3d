namespace ValreVex.AutoPilot.CustomViews
{
    /// <summary>
    /// Specifies the type of channel represented in a channel adaptor.
    /// </summary>
    public enum ChannelAdaptorType
    {
        /// <summary>
        /// The kind of channel that an adaptor is bound to.
        /// </summary>
        Meter,
        Status,
        Raise,
        Lower,
        String,
        BaseStation
    }
}
