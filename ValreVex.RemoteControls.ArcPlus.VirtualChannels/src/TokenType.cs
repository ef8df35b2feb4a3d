/*
 * Numeric token kinds, which each token class reports through its TokenType property.
 */
namespace ValreVex.RemoteControls.ArcPlus.VirtualChannels.Tokens
{
    public enum TokenType : int
    {
        /// <summary>
        /// The only negative kind; Terminator is 0, and all operators share 1.
        /// </summary>
        StartToken = -1,
        Terminator = 0,
        Operator = 1,
        StatusChannel = 2,
        MeterChannel = 3,
        ConstantValue = 4,
        MacroVariable = 5,
        RaiseRelayState = 6,
        LowerRelayState = 7,
        /// <summary>
        /// Timer operands take 8 to 15, in the same order as the timer prefixes listed in
        /// TimerChannelBase.
        /// </summary>
        TimerChannelSeconds = 8,
        TimerChannelMinutes = 9,
        TimerChannelHours = 10,
        TimerChannelDays = 11,
        TimerChannelTotalSeconds = 12,
        TimerChannelTotalMinutes = 13,
        TimerChannelTotalHours = 14,
        TimerChannelTotal1000Hours = 15,
        StatusWithStateChannel = 16,
        MeterWithStateChannel = 17,
    }
}
