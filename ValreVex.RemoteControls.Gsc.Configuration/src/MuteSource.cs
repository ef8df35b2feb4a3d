namespace ValreVex.RemoteControls.Gsc.Configuration
{
    /// <summary>
    /// An enumeration of the possible types of mute sources.
    /// </summary>
    public enum MuteSource : byte
    {
        /// <summary>
        /// Byte-backed, so the values match the single byte stored.
        /// </summary>
        None,
        Status,
        Command
    }
}
