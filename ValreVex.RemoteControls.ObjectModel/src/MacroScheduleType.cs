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
        Calendar,

        // Names the Jet designer and the macro schedule dialog use for the schedules above: no
        // schedule runs on demand; a fixed rate or a run every so many seconds is the interval; a
        // daily run is at a time; an hourly run is at a calendar time (as the Jet engine runs it).
        OnDemand = Normal,
        None = Normal,
        Manual = Normal,
        FixedRate = Interval,
        Second = Interval,
        Daily = Time,
        Hourly = Calendar,

        // Schedules the Jet designer sets and reads that none above stands for. The unit's run
        // condition is cast to this type, so they take a range apart from its numbers.
        FixedDelay = 0x70,
        Weekly = 0x71,
        Minute = 0x72,
        Once = 0x73
    }
}
