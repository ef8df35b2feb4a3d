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

        // Names other versions use for the dispositions above: the ARC Plus alarm data's clear
        // condition is the incidental one (as its protocol enum has it); a new alarm not yet
        // cleared is active; the reports' names; the ARC Solo Redis names (an alarm with an
        // inactive time, one without, and a channel alarm).
        Clear = Incidental,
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
