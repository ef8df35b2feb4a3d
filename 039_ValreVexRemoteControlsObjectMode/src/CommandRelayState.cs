namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// The current output of a command relay. Off means neither Raised nor Lowered is applied.
    /// </summary>
    public enum CommandRelayState
    {
        Off,
        Raised,
        Lowered
    }
}
