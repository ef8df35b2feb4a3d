namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// This enumeration describes the state of a given macro.  
    /// </summary>
    public enum SimpleMacroStatus
    {
        /// <summary>
        /// Off is zero, so a default value reads as a macro that is not running.
        /// </summary>
        Off = 0,
        Running,
        Error,
    };
}
