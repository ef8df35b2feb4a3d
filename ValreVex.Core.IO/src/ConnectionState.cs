namespace ValreVex.Core.IO
{
    /// <summary>
    /// The state of a connection.
    /// </summary>
    public enum ConnectionState
    {
        NotConnected,
        Connecting,
        Connected,

        // Names some connections use for the same states.
        Disconnected = NotConnected,
        Closed = NotConnected,
        Open = Connected,
        Ready = Connected,
    }
}
