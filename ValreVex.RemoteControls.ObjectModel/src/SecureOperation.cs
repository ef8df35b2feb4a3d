namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// This enumeration describes the operations that are protected by a site's User Password
    /// when a local user attempts these actions.
    /// </summary>
    public enum SecureOperation
    {
        /// <summary>
        /// Starts at zero, with the later members following in order, so reordering changes the
        /// stored numbers.
        /// </summary>
        ClearAlarms = 0,
        IssueCommand,
        RunMacro,
    };
}
