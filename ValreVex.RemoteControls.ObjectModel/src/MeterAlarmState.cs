namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// State of the alarm for a meter channel.
    /// This setting is used to index Settled points, Inner Channel Enabled,
    /// Outer Channel Enabled, and Shading properties.
    /// </summary>
    public enum MeterAlarmState
    {
        /// <summary>
        /// Channel is operating at a normal level.
        /// No alarm.
        /// </summary>
        Normal = 0,
        /// <summary>
        /// Channel is in LowCritical alarm state.
        /// </summary>
        LowCritical,
        /// <summary>
        /// Channel is in LowWarning alarm state.
        /// </summary>
        LowWarning,
        /// <summary>
        /// Channel is in HighWarning alarm state.
        /// </summary>
        HighWarning,
        /// <summary>
        /// Channel is in HighCritical alarm state.
        /// </summary>
        HighCritical
    }
}
