namespace ValreVex.Core.IO
{
    /// <summary>
    /// The outcome of opening a connection. ConnectionResultMessage holds the text of each.
    /// </summary>
    public enum ConnectionResult
    {
        Error,
        Connected,
        CallCanceled,
        AccessDenied,
        BadPhoneNumber,
        BusySignal,
        ConnectionResetByPeer,
        DnsError,
        HostDown,
        HostNotFound,
        HostUnreachable,
        InvalidHostName,
        InvalidPortNumber,
        ModemCommunicationError,
        ModemNotFound,
        ModemTimeout,
        NetworkDown,
        NetworkUnreachable,
        NoAnswer,
        NoCarrier,
        NoDialtone,
        PortAlreadyOpen,
        PortNotFound,
        Refused,
        SocketAlreadyConnected,
        TcpError,
        TcpTimeout,

        // Names some connections use for the same outcomes.
        Success = Connected,
        Failure = Error,
        Timeout = TcpTimeout,
    }
}
