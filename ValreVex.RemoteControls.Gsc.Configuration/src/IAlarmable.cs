namespace ValreVex.RemoteControls.Gsc.Configuration
{
    /// <summary>
    /// Internal, so only this assembly can implement or use it.
    /// </summary>
    interface IAlarmable
    {
        /// <summary>
        /// Gets or sets the alarm configuration for a channel.
        /// </summary>
        AlarmConfiguration AlarmConfiguration { get; set; }
    }
}
