namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// Describes whether an alarm is momentary, currently asserted or no longer asserted.
    /// </summary>
    public enum AlarmDisposition
    {
        Incidental,
        Active,
        Inactive,
        Initial,
        // The ARC Plus alarm's own disposition, carried to and from the unit's alarm data.
        Clear,

        // Names other versions use for the dispositions above: a new alarm not yet cleared is
        // active; the reports' names; the ARC Solo Redis names (an alarm with an inactive time,
        // one without, and a channel alarm).
        Unclear = Active,
        ActiveIncident = Active,
        Incident = Incidental,
        ActiveIdle = Inactive,
        AlarmInactive = Inactive,
        Required = Inactive,
        Reset = Active,
        Client = Active
    }
}
