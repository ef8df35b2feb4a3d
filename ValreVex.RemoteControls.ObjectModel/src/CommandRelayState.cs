namespace ValreVex.RemoteControls.ObjectModel
{
    /// <summary>
    /// The current output of a command relay. Off means neither Raised nor Lowered is applied.
    /// </summary>
    public enum CommandRelayState
    {
        Off,
        Raised,
        Lowered,
        // A relay state the ARC Solo over Redis reports as neither on nor off.
        Unknown,

        // Names other versions use: the Gsc and ARC Solo relays raise and lower; an ARC Solo relay
        // is on when raised (Raise sends true).
        Raise = Raised,
        Lower = Lowered,
        On = Raised
    }
}
