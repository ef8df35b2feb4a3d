namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// Determines the severity of the alarm. Alarms can either be a Warning or Critical.
    /// </summary>
    public enum EventSeverity
    {
        /// <summary>
        /// normal event.
        /// </summary>
        Normal = 0,
        /// <summary>
        /// A warning event.
        /// </summary>
        Warning = 1,
        /// <summary>
        /// Critical event.
        /// </summary>
        Critical = 2
    }
}
