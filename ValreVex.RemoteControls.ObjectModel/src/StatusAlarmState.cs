namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// This enumeration describes the state of a given status channel or the racked alarm state of a controller. 
    /// </summary>
    public enum StatusAlarmState
    {
        /// <summary>
        /// Ordered by rising severity from zero: Normal 0, Warning 1, Critical 2.
        /// </summary>
        Normal = 0,
        Warning,
        Critical,
    };
}
