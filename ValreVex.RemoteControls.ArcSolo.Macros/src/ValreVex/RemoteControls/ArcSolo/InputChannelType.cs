namespace ValreVex.RemoteControls.ArcSolo.Macros
{
    /// <summary>
    /// Represents a type of physical input channel.
    /// </summary>
    public enum InputChannelType
    {
        /// <summary>
        /// The value is not valid.
        /// </summary>
        Invalid,

        /// <summary>
        /// Represents a relay contact status.
        /// </summary>
        Status,

        /// <summary>
        /// Represents an analog input.
        /// </summary>
        Meter
    }
}
