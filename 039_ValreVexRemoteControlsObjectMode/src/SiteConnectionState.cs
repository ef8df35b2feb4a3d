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
    };
}
