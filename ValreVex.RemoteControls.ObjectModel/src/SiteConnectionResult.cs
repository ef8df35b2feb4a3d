namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// This enumeration is used when attempting to connect to a site. A SiteController can be connect to these states by TcpIp, RS-232 or modem. 
    /// </summary>
    public enum SiteConnectionResult
    {
        /// <summary>
        /// Success is zero; members are numbered in order, so new outcomes belong at the end.
        /// </summary>
        Success = 0,
        Failed,
        AccessDenied,
        Canceled,
        DownloadedAlarms,
        // Outcomes the ARC Plus and ARC Solo sites handle apart from the others: a connection made
        // only to read the site list, and a TCP-only connection.
        ConnectionForSiteList,
        TcpOnlyConnect,

        // The Gsc connector's name for a login whose access level is too low.
        InvalidSecurityLevel = AccessDenied
    };
}
