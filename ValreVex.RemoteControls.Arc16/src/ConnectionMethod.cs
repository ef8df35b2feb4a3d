namespace ValreVex.RemoteControls.Arc16
{
    /// <summary>
    /// ConnectionSettings persists these values as integers, so existing members must keep their
    /// numeric values.
    /// </summary>
    public enum ConnectionMethod
    {
        /// <summary>
        /// This is an IPv4 connection using UDP packets.
        /// </summary>
        WebInterface = 0,
        /// <summary>
        /// This is TCP/IP using a telnet connection
        /// </summary>
        RawTcp,
        /// <summary>
        /// This is a physical connection to an Arc16 via a serial cable
        /// </summary>
        Serial,//COM port
        /// <summary>
        /// This is a dialup modem connection
        /// </summary>
        Modem
    }
}
