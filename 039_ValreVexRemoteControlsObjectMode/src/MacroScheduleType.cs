namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// Determines how a macro's run is scheduled.
    /// </summary>
    public enum MacroScheduleType
    {
        Normal,
        Interval,
        Time,
        Calendar
    }
}
