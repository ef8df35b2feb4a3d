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
        Initial
    }
}
