namespace ValreVex.RemoteControls.ArcPlus.IO
{
    /// <summary>
    /// Loading and Complete each have a second name below with the same value, so a switch cannot
    /// have case labels for both a name and its alias.
    /// </summary>
    public enum FirmwareLoadState
    {
        Loading,
        Complete,
        FileError,
        TcpError,

        // Names of another version: a data frame went out (progress); the closing frame went out.
        SentDataFrame = Loading,
        SentConfigFrame = Complete,
    }

}
