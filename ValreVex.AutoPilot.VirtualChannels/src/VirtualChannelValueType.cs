namespace ValreVex.AutoPilot.VirtualChannels
{
    /// <summary>
    /// Selects whether a channel produces a meter reading or a status value.
    /// </summary>
    public enum VirtualChannelValueType
    {
        Meter,
        Status,

        // Other names the code uses for the types above.
        Double = Meter,
        StatusApp = Status,
        // The report wizard's name for a meter channel, whose values go to the telemetry tables.
        Telemetry = Meter
    }
}
