namespace ValreVex.AutoPilot.VirtualChannels
{
    /// <summary>
    /// Evaluation state of a channel; Error pairs with LastError.
    /// </summary>
    public enum VirtualChannelState
    {
        Uninitialized,

        OK,

        Error
    }
}
