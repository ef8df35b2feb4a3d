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
        /// <summary>
        /// Alarm raised by a reset; counted with the critical ones.
        /// </summary>
        Reset,
        Information
    }
}
