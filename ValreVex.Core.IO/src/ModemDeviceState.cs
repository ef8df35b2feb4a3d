namespace ValreVex.Core.IO
{
    /// <summary>
    /// The line state of a modem; a new modem is Closed.
    /// </summary>
    public enum ModemDeviceState
    {
        Closed,
        Listening,
        Dialing,
        Connected,
    }
}
