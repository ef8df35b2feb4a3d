namespace ValreVex.RemoteControls.Gsc.Configuration
{
    /// <summary>
    /// An enumeration of the possible types of status channels.
    /// </summary>
    public enum StatusChannelType
    {
        /// <summary>
        /// PullDown is 0 and PullUp is 1.
        /// </summary>
        PullDown,
        PullUp
    }
}
