namespace ValreVex.RemoteControls.Gsc.Configuration
{
    /// <summary>
    /// An enumeration of the modes available to command channels.
    /// </summary>
    public enum CommandMode
    {
        /// <summary>
        /// Momentary is 0 and Latching is 1.
        /// </summary>
        Momentary,
        Latching
    }
}
