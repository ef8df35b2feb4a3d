namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// Determines the severity of the alarm. Alarms can either be a Warning or Critical.
    /// </summary>
    public enum AlarmSeverity
    {
        /// <summary>
        /// Alarm is a warning.
        /// </summary>
        Warning,
        /// <summary>
        /// Alarm is critical.
        /// </summary>
        Critical,
        Information,
        Reset
    }
}
