namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// Adds muting control. The duration overload mutes for the given time.
    /// </summary>
    public interface ISupportsMuting : ISupportsBasicMuting
    {
        /// <summary>
        /// Starts the mute procedure
        /// </summary>
        void Mute();
        void Mute(uint duration);
        /// <summary>
        /// Unmute all ISupportsMuting Channels
        /// </summary>
        void Unmute();
    }
}
