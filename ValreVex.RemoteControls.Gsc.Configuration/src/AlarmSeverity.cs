namespace ValreVex.RemoteControls.Gsc.Configuration
{
    /// <summary>
    /// The severity of an alarm.
    /// </summary>
    public enum AlarmSeverity
    {
        /// <summary>
        /// Critical uses the maximum byte value rather than the next integer.
        /// </summary>
        None = 0,
        Warning = 1,
        Critical = 0xFF,
    }
}
