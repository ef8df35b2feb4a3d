namespace ValreVex.AutoPilot.CustomViews
{
    /// <summary>
    /// The result of pinging a device for the Ping command.
    /// </summary>
    public enum PingDeviceState
    {
        On,
        Offline,
        /// <summary>
        /// A reply came back, but later than allowed.
        /// </summary>
        ResponseTooLong,
        MissingResponse,
        // The names the navigator's SnmpUnitNode reads for the same states.
        Online = On,
        Late = ResponseTooLong,
        MissedResponse = MissingResponse
    }
}
