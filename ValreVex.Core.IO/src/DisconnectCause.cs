namespace ValreVex.Core.IO
{
    /// <summary>
    /// Why a connection was closed. Sites reconnect (or try their backup) only after a loss.
    /// </summary>
    public enum DisconnectCause
    {
        /// <summary>Nothing recorded yet.</summary>
        Unspecified,

        /// <summary>Closed on request, here.</summary>
        Requested,

        /// <summary>Lost or failed without being asked to close.</summary>
        ConnectionLost,

        AuthorizationFailed,
        ConfigurationChanged,
        SiteDisconnected,

        // Names the site classes use for the same causes.
        Normal = Requested,
        Forced = Requested,
        Local = Requested,
        UserRequest = Requested,
        UserRequested = Requested,
        Abnormal = ConnectionLost,
        Unforced = ConnectionLost,
        ConnectionFailed = ConnectionLost,
        ConnectionFailure = ConnectionLost,
        Abort = ConnectionLost,
    }
}
