namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// This enumeration describes the state of a given site controller. 
    /// </summary>
    public enum SiteConnectionState
    {
        /// <summary>
        /// NotConnected is zero, so a default value means no connection; members follow in declared
        /// order.
        /// </summary>
        NotConnected = 0,
        Connecting,
        Connected,
        Disconnecting,
        PollConnected,

        // Names other versions of the program use for the states above (the ARC Plus code sets
        // Offline, ListDownloaded, ConnectionUp and ConnectionDown; readers test the others).
        // Not connected: the site is offline, down, disconnected, failed, or not connected here.
        Offline = NotConnected,
        ConnectionDown = NotConnected,
        Disconnected = NotConnected,
        Error = NotConnected,
        Remote = NotConnected,
        // A connection being made again or for a poll.
        Reconnecting = Connecting,
        RetryingConnection = Connecting,
        ConnectingForPoll = Connecting,
        // The ARC Plus poller leaves this state alone where the ARC Solo poller leaves Connecting.
        ConnectionDisabled = Connecting,
        // A full connection, whatever the link, login or work it is doing.
        Online = Connected,
        ConnectionInProcess = Connected,
        ConnectedPrimary = Connected,
        ConnectedBackup = Connected,
        ConnectedRequested = Connected,
        LoggedIn = Connected,
        Ready = Connected,
        Stable = Connected,
        Operational = Connected,
        Restricted = Connected,
        Capturing = Connected,
        CapturingWarning = Connected,
        UpdatingSettings = Connected,
        Faulted = Connected,
        InErrorButConnected = Connected,
        // Polled: the site answers polls and no full connection is open.
        Polling = PollConnected,
        ListDownloaded = PollConnected,
        Monitoring = PollConnected,
        ConnectionUp = PollConnected,
    };
}
