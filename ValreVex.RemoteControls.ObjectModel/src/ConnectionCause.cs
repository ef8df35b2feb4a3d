namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// The values are distinct but not numbered explicitly. Inserting a member shifts every later
    /// value, which matters anywhere the numbers are stored or compared.
    /// </summary>
    public enum ConnectionCause
    {
        /// <summary>
        /// We really shouldn't get this but it's here for completeness
        /// </summary>
        Uninitialized,
        /// <summary>
        /// A User initiated connection
        /// </summary>
        User,
        /// <summary>
        /// Move data between sites, for the time requesting to transmit date
        /// </summary>
        AutomaticConnection,
        /// <summary>
        /// Move data between sites, for the reason of logging
        /// </summary>
        Logging,
        /// <summary>
        /// Move data between sites for reason other than loggin/time/unapproved dialin
        /// </summary>
        AutomaticFunction,
        /// <summary>
        /// Automatically Initiated reconnection due to a dropped conneciton
        /// </summary>
        ConnectionRecovery,
        /// <summary>
        /// A User Initiated Reconnection operation
        /// </summary>
        Reconnect,
        /// <summary>
        /// Answering a call from this site
        /// </summary>
        AnsweredCall,
        /// <summary>
        /// Automatically forces a download of urgent data
        /// </summary>
        DownloadConfiguration,
        /// <summary>
        /// Whenever an ASYNC response brings to bear the new alarms associated with the new alarm notification
        /// </summary>
        DownloadAlarms,
        /// <summary>
        /// Refreshing configuration and channel data bolstered by TCP connection option.
        /// </summary>
        TcpOnly,
        // A connection made while searching for sites (the ARC-16 connector then skips opening its port).
        UserSearch,
        // Connections the ARC Solo code makes: to save a macro's Jet data, to open the link for a
        // custom command only, and to authorize Arcadia.
        StatusRead,
        CustomCommand,
        AuthorizeForArcadia,

        // Names other versions use for causes above: the Gsc connector's authorization connection
        // answers a call whose port is already open; the ARC Solo connector's configuration-only
        // connection.
        Authorization = AnsweredCall,
        WriteConfig = DownloadConfiguration
	}
}
