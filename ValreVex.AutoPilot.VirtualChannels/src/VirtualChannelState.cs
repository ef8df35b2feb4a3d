namespace ValreVex.AutoPilot.VirtualChannels
{
    /// <summary>
    /// Evaluation state of a channel; Error pairs with LastError.
    /// </summary>
    public enum VirtualChannelState
    {
        Uninitialized,

        OK,

        Error,

        // Other names the code uses for OK.
        Good = OK,
        Running = OK,
        Known = OK,
        Connected = OK
    }
}
